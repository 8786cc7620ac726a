/*
 * Timed free-coin gift on the end screen. giftCountDown is an absolute game time stored through
 * Saver. On "E_End" it is loaded, Reset chooses between the claim button and a countdown text, and
 * GiftCountDown ticks RemainSec once a second. "EB_Gift" claims the gift: it stores a deadline
 * GiftNeedMin later and adds 20 to 49 coins; ShowReward animates "+N" rising, and when that tween
 * completes HideTextGift moves the text back, calls Reset and restarts the tick. RemainSec's
 * setter writes the text and at zero sets IsGiftAvailable, whose setter calls ShowGift.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class UIGift : View
{
    public Text texGift;//领取后的倒计时
    public Image imgBtnGift;//结束页面领取按钮
    public GameObject image_coin;

    private bool m_isGiftAvailable;
    /// <summary>
    /// Same pattern as the end screen's video gate: while the flag is false, reading this
    /// recomputes RemainSec and so rewrites texGift.
    /// </summary>
    public bool IsGiftAvailable
    {
        get
        {
            if (m_isGiftAvailable)
            {
                return true;
            }

            RemainSec = giftCountDown - Singleton<Game>.Instance.Timer.GameTime;
            if (m_remainSec <= 0)
            {
                m_isGiftAvailable = true;
                return true;
            }
            else
            {
                return false;
            }

        }
        set
        {
            m_isGiftAvailable = value;
            if (m_isGiftAvailable)
            {
                ShowGift();
            }
        }
    }


    private long m_remainSec = 0;
    /// <summary>
    /// Each write reformats texGift. At 0 or below it sets IsGiftAvailable true, which runs
    /// ShowGift.
    /// </summary>
    public long RemainSec
    {
        get
        {
            return m_remainSec;
        }
        set
        {
            m_remainSec = value;
            texGift.text = Saver.TimeCycle(m_remainSec);
            if (m_remainSec <= 0)
            {
                IsGiftAvailable = true;
            }
        }
    }

    private int addAmount;
    private long giftCountDown;
    /// <summary>
    /// Added to Timer.GameTime to form the next deadline, so it is in the same units as GameTime.
    /// </summary>
    private int m_giftNeedMin = 1800;//领取所需时间
    public int GiftNeedMin
    {
        get
        {
            return m_giftNeedMin;
        }
        set
        {
            m_giftNeedMin = value;
        }
    }

    //否则显示倒计时
    private void Reset()
    {
        // The getter can reach ShowGift through the RemainSec setter before this branch calls it
        // again. The available branch hides the text; the other branch pops it from scale 0 to 1
        // over 0.3 s.
        if (IsGiftAvailable)
        {
            ShowGift();
            texGift.gameObject.SetActive(false);
        }
        else
        {
            imgBtnGift.gameObject.SetActive(false);
            texGift.rectTransform.localScale = Vector2.zero;
            texGift.rectTransform.DOScale(Vector2.one, 0.3f);
            texGift.gameObject.SetActive(true);
        }
    }
    //可获得时启用领取按钮
    private void ShowGift()
    {
        // Kills the pulse of an earlier call, so only one endless pulse ever runs on the button.
        imgBtnGift.transform.DOKill();
        imgBtnGift.gameObject.SetActive(true);
        texGift.rectTransform.DOScale(Vector2.zero, 0.3f).SetEase(Ease.InBack);
        imgBtnGift.rectTransform.localScale = new Vector2(0.5f, 0.5f);
        imgBtnGift.rectTransform.DOScale(new Vector2(0.5f, 0.5f), 0.3f).From().SetEase(Ease.OutBack).SetDelay(0.3f);
        // After a 0.8 s delay the button pulses between 0.5 and 0.58 scale, each half-cycle taking
        // 1.5 s, with no end.
        imgBtnGift.transform.DOScale(new Vector2(0.58f, 0.58f), 1.5f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo).SetDelay(0.8f);
    }
    /// <summary>
    /// 领取奖励
    /// </summary>
    private void GetGift()
    {
        Singleton<Sound>.Instance.PlayEffect("button");
        // The deadline is stored before the coins are granted, so it is saved as soon as the gift
        // is claimed.
        giftCountDown = Singleton<Game>.Instance.Timer.GameTime + GiftNeedMin;
        Saver.SetGiftCountDown(giftCountDown.ToString());
        // The tick is stopped for the length of the reward animation; HideTextGift restarts it.
        CancelInvoke("GiftCountDown");

        // UnityEngine's int Random.Range excludes the maximum, so the gift is 20 to 49 coins.
        addAmount = Random.Range(20, 50);
        Singleton<Utilities>.Instance.UptateCoin(addAmount);

        // Setting false only clears the flag, so ShowGift is not run here.
        IsGiftAvailable = false;
        ShowReward(addAmount);
    }

    /// <summary>
    /// 显示领取的金币数量
    /// </summary>
    private void ShowReward(int amount)
    {
        imgBtnGift.gameObject.SetActive(false);
        texGift.rectTransform.localScale = Vector2.zero;
        texGift.rectTransform.DOScale(new Vector3(1.5f, 1.5f, 0), 0.5f).SetEase(Ease.OutBack);
        // The text rises 100 units over 1 s; its completion callback starts the hide-and-reset
        // step.
        texGift.rectTransform.DOMoveY(texGift.rectTransform.position.y + 100, 1f).SetEase(Ease.OutQuart).OnComplete(HideTextGift);
        texGift.gameObject.SetActive(true);
        image_coin.SetActive(true);
        texGift.text = "+" + amount;
    }

    private void HideTextGift()
    {
        // A zero-length tween snaps the text back down the 100 units it rose.
        texGift.rectTransform.DOMoveY(texGift.rectTransform.position.y - 100, 0f);
        image_coin.SetActive(false);
        Reset();
        InvokeRepeating("GiftCountDown", 0f, 1f);
    }


    void Start()
    {
    }
    private void GiftCountDown()
    {
        if (m_isGiftAvailable)
        {
            return;
        }
        RemainSec--;
    }


    public override string Name
    {
        get
        {
            return "V_UIGift";
        }
    }
    //事件机制---------------------------------------------------
    public override void RegisterEvents()
    {
        AttentionEvents.Add("E_End");
        AttentionEvents.Add("EB_Gift");

    }
    /// <summary>
    /// 不注册事件
    /// </summary>
    public override void UnRegisterEvents()
    {
        AttentionEvents.Remove("E_End");
        AttentionEvents.Remove("EB_Gift");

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
            case "E_End":
                {
                    // A saved deadline strictly before the current GameTime makes the gift
                    // available at once. Otherwise Reset shows the countdown and the tick carries
                    // on from the saved deadline.
                    giftCountDown = long.Parse(Saver.GetGiftCountDown());
                    if (giftCountDown < Singleton<Game>.Instance.Timer.GameTime)
                    {
                        m_isGiftAvailable = true;
                    }
                    Reset();
                    CancelInvoke("GiftCountDown");
                    InvokeRepeating("GiftCountDown", 0f, 1f);
                    break;
                }
            case "EB_Gift":
                {
                    GetGift();
                    break;
                }

        }
    }
}
