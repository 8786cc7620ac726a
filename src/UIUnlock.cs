/*
 * Role-unlock popup. EV_Unlock shows it, stores the unlocked role index, hides the play button and
 * shakes the new-role button for 2 s. When the shake ends, that button gets the role's sprite and
 * the play button scales back in. Tapping get plays a sound and sends EV_UnlockGet, which this
 * view handles by hiding itself.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIUnlock : View
{
    public Image m_mask;
    public Transform transBtnNewRole;
    public Transform transBtnPlay;

    /// <summary>
    /// Set from UnlockArgs before Unlock starts the shake, and read only when the shake completes.
    /// </summary>
    private int m_unlockIndex;

    public Color m_colMask;

    public void OnClickUnlockGet()
    {
        Singleton<Sound>.Instance.PlayEffect("unlock_role");
        SendEvent("EV_UnlockGet", null);
    }

    public override string Name
    {
        get
        {
            return "V_UIUnlock";
        }
    }

    public void Show()
    {
        m_mask.DOFade(0,.3f).From();
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void Unlock()
    {
        transBtnPlay.gameObject.SetActive(false);
        transBtnNewRole.DOShakePosition(2f, 20f, 20, 90f).OnComplete(EndShake);
    }

    void EndShake()
    {
        Debug.Log("Unlock: " + m_unlockIndex);
        // The role's name in PlayerInfo is the key into the UI role sprite atlas, so both must use
        // the same name.
        string spriteName = Singleton<Game>.Instance.StaticData.PlayerInfo[m_unlockIndex].name;
        transBtnNewRole.GetComponent<Image>().sprite = Singleton<Game>.Instance.Atlas.UIRolesSprites[spriteName];
        transBtnPlay.gameObject.SetActive(true);
        transBtnPlay.DOScale(Vector2.zero, .3f).From();
    }

    public override void RegisterEvents()
    {
        AttentionEvents.Add("EV_Unlock");
        AttentionEvents.Add("EV_UnlockGet");
    }

    public override void UnRegisterEvents()
    {
        AttentionEvents.Remove("EV_Unlock");
        AttentionEvents.Remove("EV_UnlockGet");
    }

    public override void HandleEvent(string eventName, object data)
    {
        switch (eventName)
        {
            case "EV_Unlock":
                Show();
                // data must be an UnlockArgs; the cast throws InvalidCastException otherwise.
                UnlockArgs ua = (UnlockArgs)data;
                m_unlockIndex = ua.id;
                Unlock();
                break;
            case "EV_UnlockGet":
                Hide();
                break;
        }
    }
}
