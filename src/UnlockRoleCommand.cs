using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 解锁角色命令：解锁指定角色，或随机一个未拥有的角色
/// </summary>
public class UnlockRoleCommand : Controller
{
    public override void Execute(object data)
    {
        UnlockArgs args = (UnlockArgs)data;
        int id = args.id;
        if (args.isRandom)
        {
            List<int> locked = new List<int>();
            foreach (PlayerInfo info in Singleton<Game>.Instance.StaticData.PlayerInfo.Values)
            {
                if (!Saver.GetRoleOwn(info.id, info.name))
                {
                    locked.Add(info.id);
                }
            }
            // Every role is owned already: nothing to unlock and no coins spent.
            if (locked.Count == 0)
            {
                return;
            }
            id = locked[Random.Range(0, locked.Count)];
        }

        // Reading HaveEnoughCoin spends the coins, or sends the no-money tip.
        GameModel gm = GetModel<GameModel>();
        if (gm.HaveEnoughCoin)
        {
            gm.NewRole = id;
        }
    }
}
