/*
 * Star-rating popup toggled by "E_GoodComment". Showing it lights every star and defaults the
 * rating to five; choosing a star lights that many. OK with five stars hides the popup and calls
 * Saver.GotoMarket. Any lower rating shows a thanks tip, calls Saver.SetIsComment(3), sends
 * "ES_IsComment" and hides. Hiding shrinks the panel over 0.2 s in a coroutine, then restores its
 * scale and deactivates it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIGoodComment : View
{
    public GameObject[] tog_types;
    public GameObject[] img_light;//正常状态
    public GameObject plane;
    public GameObject box;

    private int selectNum;

    public override string Name
    {
        get
        {
            return "V_UIGoodComment";
        }
    }

    void Start()
    {

    }

    /// <summary>
    /// img_light needs at least tog_types.Length entries, and num can be at most that count.
    /// Example: num 3 turns every star off, then lights indices 0 to 2.
    /// </summary>
    public void OnClickStar(int num)
    {
        selectNum = num;
        for (int i = 0; i < tog_types.Length; i++)
        {
            img_light[i].SetActive(false);
        }
        for (int i = 0; i < num; i++)
        {
            img_light[i].SetActive(true);
        }

    }
    public void OnClickOk()
    {
        if (selectNum == 5)
        {
            Hide();
            Saver.GotoMarket();
        }
        else
        {
            GetResAnimArgs data = new GetResAnimArgs();
            data.tipsInfo = "感谢您的反馈，我们会更加努力做得更好";
            SendEvent("E_TipsAnim", data);
            Saver.SetIsComment(3);
            SendEvent("ES_IsComment");
            Hide();
        }
    }
    /// <summary>
    /// 显示UI界面函数
    /// </summary>
    void Show()
    {
        this.gameObject.SetActive(true);
        // With every star lit, pressing OK without choosing counts as five stars.
        selectNum = 5;
        plane.transform.DOScale(Vector2.zero, 0.4f).From().SetEase(Ease.OutBack);
        for (int i = 0; i < tog_types.Length; i++)
        {
            img_light[i].SetActive(true);
        }

        for (int i = 0; i < box.transform.childCount; i++)
        {
            // Each child pops in 0.2 s after the one before it.
            box.transform.GetChild(i).DOScale(new Vector2(0f, 0f), 0.4f).From().SetEase(Ease.OutBack).SetDelay(0.2f * i);
        }
    }
    /// <summary>
    /// 隐藏UI界面函数
    /// </summary>
    void Hide()
    {
        StartCoroutine(HideAnim());
    }

    IEnumerator HideAnim(bool IsGoTo = false, int viewType = 0)
    {
        plane.transform.DOScale(new Vector2(0f, 0f), 0.2f);
        yield return new WaitForSeconds(0.2f);
        // The scale is restored so the next Show's From() tween grows the panel back to full size.
        plane.transform.localScale = Vector3.one;
        this.gameObject.SetActive(false);
    }

    public override void UnRegisterEvents()
    {
        AttentionEvents.Remove("E_GoodComment");
    }

    public override void RegisterEvents()
    {
        AttentionEvents.Add("E_GoodComment");
    }

    public override void HandleEvent(string eventName, object data)
    {
        switch (eventName)
        {
            case "E_GoodComment":
                {
                    if (gameObject.activeSelf)
                    {
                        Hide();
                    }
                    else
                    {
                        Show();
                    }
                    break;
                }

        }
    }

    public void OnClickClose()
    {
        Hide();
    }
}
