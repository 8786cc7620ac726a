using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 视图基类：关注事件名，由 MVC 分发事件
/// </summary>
public abstract class View : MonoBehaviour {
    private List<string> m_attentionEvents = new List<string>();

    /// <summary>
    /// MVC registers the view under this key, and a later view with the same name replaces it.
    /// </summary>
    public abstract string Name {
        get;
    }

    /// <summary>
    /// The event names MVC.SendEvent hands to HandleEvent.
    /// </summary>
    public List<string> AttentionEvents {
        get {
            return m_attentionEvents;
        }
    }

    public virtual void RegisterEvents() {
    }

    /// <summary>
    /// Drops every attended name unless a view removes its own names instead.
    /// </summary>
    public virtual void UnRegisterEvents() {
        m_attentionEvents.Clear();
    }

    public abstract void HandleEvent(string eventName, object data);

    protected void SendEvent(string eventName, object data = null) {
        MVC.SendEvent(eventName, data);
    }

    protected T GetModel<T>() where T : Model {
        return MVC.GetModel<T>();
    }
}
