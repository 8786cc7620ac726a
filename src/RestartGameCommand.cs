/*
 * Restarts a round by returning all pooled objects, then reloading scene index 1.
 */
using UnityEngine;

/// <summary>
/// 重新开始游戏命令
/// </summary>
public class RestartGameCommand : Controller
{
    public override void Execute(object data)
    {
        // 回收所有在游戏中使用过的对象
        Singleton<ObjectPool>.Instance.UnspawnAll();
        // 重新加载场景
        Singleton<Game>.Instance.LoadScene(1);
    }
}
