/*
 * Handles UI button clicks, mostly by playing a click sound and sending named events for other
 * code to act on. It derives from View with an empty Name and ignores every incoming event, so it
 * only sends events. Some handlers do more: OnClickPause sends E_Pause only while the game state
 * is Run. OnClickUnlock reads the role index and random flag from the UIRole under the UI-tagged
 * object. The score, coin and block handlers call Utilities directly instead of sending events.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Notification : View{
	public override string Name {
		get{ return string.Empty;}
	}

	/// <summary>
	/// Incoming events are ignored; this view only emits them.
	/// </summary>
	public override void HandleEvent(string eventName, object data){
	}

	public Button but_sound;
	public void OnClickStart(){
		Singleton<Sound>.Instance.PlayEffect ("button");
		// The guide is closed before the game start event is sent.
		SendEvent ("E_CloseGuide");
		SendEvent ("E_GameStart");
	}
	public void OnClickStartGuide(){
		Singleton<Sound>.Instance.PlayEffect ("button");
		SendEvent ("E_ShowGuide");
	}
	public void OnClickResume(){
		Singleton<Sound>.Instance.PlayEffect ("button");
		SendEvent ("E_Resume");
	}

	public void OnClickEnd(){
		SendEvent ("E_GameOver");
	}

	public void OnClickPause(){
		Singleton<Sound>.Instance.PlayEffect ("button");
		// Pausing only happens while running, but clicks in other states still play the sound.
		if(Singleton<Game>.Instance.state ==GameState.Run)
			SendEvent ("E_Pause");
	}

	public void OnClickAddScore(){
		Singleton<Utilities>.Instance.UpdateScore (1);
	}
	public void OnClickAddCoin(){
		Singleton<Utilities>.Instance.UptateCoin (1);
	}

	public void OnClickAddBlock(){
		// Random.Range with int bounds excludes the maximum, so BlockID is 0 to 4.
		int r = UnityEngine.Random.Range (0, 5);
		SpawnItemArgs arg = new SpawnItemArgs ()
		{
			BlockID = r
		};
		Singleton<Utilities>.Instance.AddGameObject ("E_SpawnAddBlock", arg);
	}

	public void OnClickRestart(){
		Singleton<Sound>.Instance.PlayEffect ("button");
		SendEvent ("E_Restart");
	}
	public void OnClickSound(){
		Singleton<Sound>.Instance.PlayEffect ("button");
		SendEvent ("E_Setting");
	}
	public void OnClickShare(){
		Singleton<Sound>.Instance.PlayEffect ("button");
		Debug.Log("-----share");
		// Stores 3 in the click-share flag, which GetIsClickShare reads as true because it is
		// non-zero.
		Saver.SetIsClickShare(3);
		Saver.Share("小动物大逃亡");
	}
	public void OnClickRank(){
		Singleton<Sound>.Instance.PlayEffect ("button");
		SendEvent ("E_Sign");
	}
	public void OnClickRate(){
		Singleton<Sound>.Instance.PlayEffect ("button");

		SendEvent ("E_GoodComment");
	}
	public void OnClickRole(){
		Singleton<Sound>.Instance.PlayEffect ("button");
		SendEvent ("E_Role");
	}
	public void OnClickNoAd(){
		SendEvent ("EB_NoAd");
	}
	public void OnClickShop(){
		SendEvent ("E_Shop");
	}
	public void OnClickVideo(){
		Singleton<Game>.Instance.Sound.PlayEffect ("button");
		SendEvent ("EB_Video");
	}
	public void OnClickGift(){
		Singleton<Game>.Instance.Sound.PlayEffect ("chest_open");
		SendEvent ("EB_Gift");
	}
	public void OnClickShopBack(){
		SendEvent ("EB_ShopClose");
	}
	public void OnClickRestore(){
		SendEvent ("EB_Restore");
	}
	public void OnClickRoleBack(){
		Singleton<Game>.Instance.Sound.PlayEffect ("button");
		SendEvent ("EB_RoleClose");
	}

	public void OnClickUnlock(){
		Singleton<Sound>.Instance.PlayEffect ("button");
		// Both values come from the same UIRole component, which is looked up twice through the
		// UI-tagged object.
		int index= GameObject.FindGameObjectWithTag("UI").transform.Find("Role").GetComponent<UIRole>().CurRoleIndex;
		bool israndom = GameObject.FindGameObjectWithTag ("UI").transform.Find ("Role").GetComponent<UIRole> ().IsRandom;
		UnlockArgs arg = new UnlockArgs ()
		{
			id = index,
			isRandom = israndom
		};
		SendEvent ("E_Unlock", arg);
	}
	public void OnClickUnlockGet(){
		Singleton<Sound>.Instance.PlayEffect ("unlock_role");
		SendEvent ("EV_UnlockGet");
	}

}
