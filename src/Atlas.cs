/*
 * Loads every role sprite once at startup and hands them out by sprite name through the singleton.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 图集
/// </summary>
public class Atlas : Singleton<Atlas> {
    /// <summary>
    /// 图集存储
    /// 
    /// 图集命名规则：
    /// ui_xx_xxx_xxx_xxx
    /// 
    /// </summary>
    private string path = "Atlas/";
    /// <summary>
    /// UI角色精灵图对象
    /// </summary>
    public Dictionary<string, Sprite> m_roles = new Dictionary<string, Sprite>();

    protected override void Awake() {
        base.Awake();
        // Loads all sprites under the Resources folder "Atlas/ui_role". Dictionary.Add throws if
        // two sprites share a name, so the names there must be unique.
        Sprite[] sprs = Resources.LoadAll<Sprite>(this.path + "ui_role");
        for(int i = 0; i < sprs.Length; i++) {
            this.m_roles.Add(sprs[i].name, sprs[i]);
        }
        sprs = null;
    }

    public Dictionary<string, Sprite> UIRolesSprites {
        get {
            return m_roles;
        }
    }
}
