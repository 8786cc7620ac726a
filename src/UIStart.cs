using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Start screen, shown on "E_ShowStart" and hidden when "E_GameStart" begins play.
/// </summary>
public class UIStart : View
{
    public Image imgLogo;
    public Image imgBtnStart;

    public GameObject txt_Info;     //开始游戏按钮上面的游戏玩法标题

    [Range(0, 5)]
    public float FadeInTime = 1f;
    [Range(0, 1)]
    public float FadeOutTime = .5f;

    public override string Name
    {
        get
        {
            return "V_UIStart";
        }
    }

    /// <summary>
    /// The logo drops in from 500 units higher and fades in over FadeInTime. The start button stays
    /// hidden until that time has passed. Both are made opaque first, since Hide fades them out and
    /// the From() fade ends at the current alpha.
    /// </summary>
    public void Show()
    {
        gameObject.SetActive(true);
        imgLogo.color = new Color(imgLogo.color.r, imgLogo.color.g, imgLogo.color.b, 1);
        imgBtnStart.color = new Color(imgBtnStart.color.r, imgBtnStart.color.g, imgBtnStart.color.b, 1);
        imgLogo.DOFade(0,FadeInTime).From();
        imgLogo.transform.DOLocalMoveY(500, FadeInTime).From();
        imgBtnStart.gameObject.SetActive(false);
        StartCoroutine(ShowPlayBtn());
    }

    IEnumerator ShowPlayBtn()
    {
        // This is a realtime wait, so the button still appears while Time.timeScale is zero.
        yield return new WaitForSecondsRealtime(FadeInTime);
        imgBtnStart.gameObject.SetActive(true);
    }

    public void Hide()
    {
        imgLogo.DOFade(0, FadeOutTime);
        // Only the button fade deactivates the screen. Both fades share FadeOutTime, so they end
        // together.
        imgBtnStart.DOFade(0, FadeOutTime).OnComplete(EndHide);
    }

    private void EndHide()
    {
        gameObject.SetActive(false);
    }

    public override void RegisterEvents()
    {
        AttentionEvents.Add("E_GameStart");
        AttentionEvents.Add("E_ShowStart");
    }

    public override void UnRegisterEvents()
    {
        AttentionEvents.Remove("E_GameStart");
        AttentionEvents.Remove("E_ShowStart");
    }

    public override void HandleEvent(string eventName, object data)
    {
        switch (eventName)
        {
            case "E_ShowStart":
                Show();
                break;
            case "E_GameStart":
                Hide();
                break;
        }
    }
}
