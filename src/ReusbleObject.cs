using UnityEngine;

/// <summary>
/// 抽象类 ，复用对象的属性
/// </summary>
public abstract class ReusbleObject : MonoBehaviour, IReusable {
    /// <summary>
    /// 子父类的属性重载行为
    /// </summary>
    public abstract void OnSpawn();

    /// <summary>
    /// Subclasses reset per-use state here, as Item does with Dead.
    /// </summary>
    public abstract void OnUnspawn();
}
