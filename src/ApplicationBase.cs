/*
 * Base for a game's entry singleton: registering controllers for event names and sending events
 * both pass straight to MVC.
 */
using System;
using UnityEngine;

/// <summary>
/// 游戏入口基类：注册命令并发送事件
/// </summary>
public abstract class ApplicationBase<T> : Singleton<T> where T : MonoBehaviour {
    protected void RegisterController(string eventName, Type controllerType) {
        MVC.RegisterController(eventName, controllerType);
    }

    protected void SendEvent(string eventName, object data = null) {
        MVC.SendEvent(eventName, data);
    }
}
