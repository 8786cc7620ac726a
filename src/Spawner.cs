/*
 * Listens for E_SpawnAddBlock and turns the BlockID in its SpawnItemArgs into a pooled prefab. The
 * prefab is parented under m_itemMgr and initialised through its Block component.
 */
using UnityEngine;
using qy;

public class Spawner : View
{
    public Transform m_itemMgr;

    public override string Name
    {
        get { return "V_Spawner"; }
    }

    public void SpawnBlock(int id)
    {
        // For example, id 3 requests the prefab "Block3" from the object pool.
        var prefabName = "Block" + id;
        var go = Singleton<Game>.Instance.ObjectPool.Spawn(prefabName);
        go.transform.SetParent(m_itemMgr);

        var script = go.GetComponent<Block>();
        script.Init();

        Debug.Log("产生了一个物体,类型是:"+ id);
    }

    public override void RegisterEvents()
    {
        AttentionEvents.Add("E_SpawnAddBlock");
    }

    public override void HandleEvent(string eventName, object data)
    {
        switch (eventName)
        {
            case "E_SpawnAddBlock":
                var args = (SpawnItemArgs)data;
                SpawnBlock(args.BlockID);
                break;
        }
    }
}
