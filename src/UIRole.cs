using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Role choice screen, opened by "E_Role" and closed by "EB_RoleClose". Each role shows its sprite
/// when owned and the lock sprite when not.
/// </summary>
public class UIRole : View
{
    public Transform roleBox;
    public GameObject roleItem;//角色模板，不激活

    private List<GameObject> m_items = new List<GameObject>();
    private int m_curRoleIndex;

    public override string Name
    {
        get
        {
            return "V_UIRole";
        }
    }

    /// <summary>
    /// The role id last picked; the player's role when the screen opens.
    /// </summary>
    public int CurRoleIndex
    {
        get
        {
            return m_curRoleIndex;
        }
    }

    /// <summary>
    /// True when the picked role is owned already, so unlocking takes a random locked one.
    /// </summary>
    public bool IsRandom
    {
        get
        {
            PlayerInfo info = Singleton<Game>.Instance.StaticData.PlayerInfo[m_curRoleIndex];
            return Saver.GetRoleOwn(info.id, info.name);
        }
    }

    private void Show()
    {
        gameObject.SetActive(true);
        m_curRoleIndex = Saver.GetRole();
        ShowRoles();
    }

    private void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Drops the old copies and makes one copy of roleItem per role, named "role" + id.
    /// </summary>
    private void ShowRoles()
    {
        foreach (GameObject item in m_items)
        {
            Destroy(item);
        }
        m_items.Clear();

        foreach (PlayerInfo info in Singleton<Game>.Instance.StaticData.PlayerInfo.Values)
        {
            string spriteName = Saver.GetRoleOwn(info.id, info.name) ? info.name : Singleton<Game>.Instance.StaticData.GetPlayerLock().name;
            GameObject item = Instantiate(roleItem);
            item.transform.SetParent(roleBox, false);
            item.name = "role" + info.id;
            item.SetActive(true);
            item.GetComponent<Image>().sprite = Singleton<Game>.Instance.Atlas.UIRolesSprites[spriteName];
            int id = info.id;
            item.GetComponent<Button>().onClick.AddListener(() => OnClickRole(id));
            m_items.Add(item);
        }
    }

    /// <summary>
    /// An owned role becomes the player's role from the next run; a locked one waits for unlock.
    /// </summary>
    private void OnClickRole(int id)
    {
        m_curRoleIndex = id;
        if (IsRandom)
        {
            Saver.SetRole(id);
        }
    }

    public override void RegisterEvents()
    {
        AttentionEvents.Add("E_Role");
        AttentionEvents.Add("EB_RoleClose");
        AttentionEvents.Add("EV_Unlock");
    }

    public override void UnRegisterEvents()
    {
        AttentionEvents.Remove("E_Role");
        AttentionEvents.Remove("EB_RoleClose");
        AttentionEvents.Remove("EV_Unlock");
    }

    public override void HandleEvent(string eventName, object data)
    {
        switch (eventName)
        {
            case "E_Role":
                Show();
                break;
            case "EB_RoleClose":
                Hide();
                break;
            case "EV_Unlock":
                ShowRoles();
                break;
        }
    }
}
