/*
 * Base for scene singletons. Awake stores the object in a static slot, so Instance is null before
 * the first Awake and points at the last object that ran it.
 */
using UnityEngine;
/// <summary>
/// 单例模式基类
/// </summary>
/// <typeparam name="T"></typeparam>
public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour {
    #region 对象定义
    /// <summary>
    /// ## 单例
    /// </summary>
    private static T m_instance;
    #endregion

    #region 属性包装器
    public static T Instance {
        get {
            return m_instance;
        }
    }
    #endregion

    #region 函数定义
    protected virtual void Awake() {
        m_instance = this as T;
    }
    #endregion
}
