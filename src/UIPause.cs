/*
 * Pause overlay. "E_Pause" shows it and sets Time.timeScale to 0; "E_Resume", sent by the resume
 * button, hides it and sets the scale back to 1. The sound button reads PlayerPrefs
 * "EFFECT_ISOPEN", where a missing key counts as 1 (on), and swaps its sprite between two textures
 * loaded from Resources; Start sets the initial sprite the same way.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIPause : View
{
    public GameObject but_sound;//音乐按钮

    public override string Name
    {
        get
        {
            return "V_UIPause";
        }
    }

    void Start()
    {
        if (PlayerPrefs.GetInt("EFFECT_ISOPEN", 1) == 1)
        {
            but_sound.GetComponent<Image>().overrideSprite = Resources.Load("Texture/sound", typeof(Sprite)) as Sprite;
        }
        else
        {
            but_sound.GetComponent<Image>().overrideSprite = Resources.Load("Texture/closeSound", typeof(Sprite)) as Sprite;
        }
    }

    public void Show()
    {
        // A time scale of 0 halts scaled-time motion while the overlay is up; Hide restores it to
        // 1.
        Time.timeScale = 0f;
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        Time.timeScale = 1f;
    }

    //按钮响应-----------------------------------
    public void OnClickResume()
    {
        Singleton<Sound>.Instance.PlayEffect("button");
        SendEvent("E_Resume");
    }
    //事件机制---------------------------------------------------
    public override void UnRegisterEvents()
    {
        AttentionEvents.Remove("E_Pause");
        AttentionEvents.Remove("E_Resume");
    }
    /// <summary>
    /// 注册要监听的事件
    /// </summary>
    public override void RegisterEvents()
    {
        AttentionEvents.Add("E_Pause");
        AttentionEvents.Add("E_Resume");
    }
    /// <summary>
    /// 事件处理
    /// </summary>
    /// <param name="eventName">Event name.</param>
    /// <param name="data">Data.</param>
    public override void HandleEvent(string eventName, object data)
    {
        switch (eventName)
        {

            case "E_Resume":
                {
                    Hide();
                    break;
                }
            case "E_Pause":
                {
                    Show();
                    break;
                }

        }
    }

    public void controlSound()
    {
        Singleton<Sound>.Instance.PlayEffect("button");
        // The click is played before the change, and the branch is chosen from the stored value as
        // it was before the toggle.
        if (PlayerPrefs.GetInt("EFFECT_ISOPEN", 1) == 1)
        {
            Singleton<Sound>.Instance.SetEffect(0);
            but_sound.GetComponent<Image>().overrideSprite = Resources.Load("Texture/closeSound", typeof(Sprite)) as Sprite;
        }
        else
        {
            Singleton<Sound>.Instance.SetEffect(1);
            but_sound.GetComponent<Image>().overrideSprite = Resources.Load("Texture/sound", typeof(Sprite)) as Sprite;
        }
    }
}
