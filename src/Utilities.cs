using UnityEngine;

/// <summary>
/// 工具：把分数、金币和生成物体的请求转成事件
/// </summary>
public class Utilities : Singleton<Utilities> {
	/// <summary>
	/// True until the first run starts; after that a reloaded scene starts the game by itself.
	/// </summary>
	public static bool Is_First = true;

	public void UpdateScore(int num){
		MVC.SendEvent ("E_UpdateScore", num);
	}

	public void UptateCoin(int num){
		MVC.SendEvent ("E_UpdateCoin", num);
	}

	public void AddGameObject(string eventName, object args){
		MVC.SendEvent (eventName, args);
	}
}
