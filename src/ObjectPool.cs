using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 对象池：按预制体名复用 Resources/Prefabs 下的物体
/// </summary>
public class ObjectPool : Singleton<ObjectPool> {
    /// <summary>
    /// Every copy made, by prefab name. A copy is free while it is inactive.
    /// </summary>
    private Dictionary<string, List<GameObject>> m_pools = new Dictionary<string, List<GameObject>>();

    /// <summary>
    /// Returns a free copy of Prefabs/name, or a new one, active and after OnSpawn.
    /// </summary>
    public GameObject Spawn(string name) {
        if(!m_pools.ContainsKey(name)) {
            m_pools[name] = new List<GameObject>();
        }
        List<GameObject> pool = m_pools[name];
        // Copies destroyed elsewhere compare equal to null and are dropped.
        pool.RemoveAll(o => o == null);
        GameObject go = pool.Find(o => !o.activeSelf);
        if(go == null) {
            go = Instantiate(Resources.Load<GameObject>("Prefabs/" + name));
            pool.Add(go);
        }
        go.SetActive(true);
        foreach(IReusable r in go.GetComponents<IReusable>()) {
            r.OnSpawn();
        }
        return go;
    }

    /// <summary>
    /// Takes every spawned copy back under the pool's object, which outlives scene loads.
    /// </summary>
    public void UnspawnAll() {
        foreach(List<GameObject> pool in m_pools.Values) {
            pool.RemoveAll(o => o == null);
            foreach(GameObject go in pool) {
                if(!go.activeSelf) {
                    continue;
                }
                foreach(IReusable r in go.GetComponents<IReusable>()) {
                    r.OnUnspawn();
                }
                go.SetActive(false);
                go.transform.SetParent(transform);
            }
        }
    }
}
