/*
 * Daily sign-in panel. Slots before the saved day count are greyed as claimed, and the claim
 * button is enabled only while Saver reports that a claim is due. The button normally pays a
 * single reward through GetSignOk(1). Once an ES_HasVideo event names the signin ad, the button
 * instead opens a prompt whose DoubleGetSign plays that ad, and the matching ES_VideoBack pays
 * double. Each frame, Update either re-enables the button or shows the countdown, and E_Sign
 * toggles the panel open and closed.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UISign : View
{
    public GameObject box;
    public GameObject[] img_Signs;
    public Button btn_get;

    public GameObject showVideoPlaneMask;
    public GameObject img_videoPlane;
    public Text txt_timer;

    public Color m_colMask;
    /// <summary>
    /// Stored next-claim time, read from Saver when the panel opens and compared with the game
    /// clock in Update.
    /// </summary>
    private long updateTime;
    /// <summary>
    /// Number of days already claimed; it is also the index of the slot that the next claim fills.
    /// </summary>
    private int m_day;

    //确定双倍领取
    public void DoubleGetSign()
    {
        // Marks the pending ad as the sign-in one, so that ES_VideoBack, which checks adsType,
        // pays the double reward.
        Singleton<Game>.Instance.adsType = AdsType.SignIn;

        showVideoPlaneMask.SetActive(false);
        Saver.ShowVideo("signin");      //签到专用广告标识，看最后是否领取双倍签到金币
    }

    public void OnClickBack()
    {
        SendEvent("E_Sign",null);
    }
    // 签到提示框
    private void ShowVideoPlane()
    {
        showVideoPlaneMask.SetActive(true);
        img_videoPlane.transform.localScale = Vector3.one;
        img_videoPlane.transform.DOScale(Vector2.zero, .4f).From().SetEase(Ease.OutBack);
    }
    public void CloseVideoPlane()
    {
        showVideoPlaneMask.SetActive(false);
        img_videoPlane.transform.DOScale(Vector2.zero, .2f);
    }

    public override string Name
    {
        get
        {
            return "V_UISign";
        }
    }

    void LoadingSign()
    {
        // long.Parse throws FormatException if Saver returns a non-numeric string.
        updateTime =long.Parse(Saver.GetUpdateTime());          //更新签到的时间

        btn_get.GetComponent<Image>().color = Color.gray;
        // Listeners are cleared before adding, so repeated opens don't stack several claim
        // handlers.
        btn_get.onClick.RemoveAllListeners();
        btn_get.onClick.AddListener(()=> {
            GetSignOk(1);
        });
        btn_get.enabled = false;

        m_day = Saver.GetSignIn();
        for (int i = 0; i < img_Signs.Length; i++)
        {
            if (m_day <= i)
            {
                img_Signs[i].GetComponent<Image>().color = Color.white;
                // Only the slot at index m_day can be claimable, and only while a claim is due;
                // for that slot it also calls Saver.CheckHasAwardAds with the signin ad name.
                if (m_day==i && Saver.GetSignIsTime())          //  1 可以领取
                {
                    Saver.CheckHasAwardAds("signin");
                    img_Signs[i].GetComponent<Image>().color = Color.white;
                    btn_get.GetComponent<Image>().color = Color.white;
                    btn_get.enabled = true;
                }
            }
            else
            {
                img_Signs[i].GetComponent<Image>().color = Color.gray;
            }
        }
    }


    public void GetSignOk(int count)
    {
        // The reward depends on the claim number: days 1 to 3 give 50, 4 to 6 give 100 and 7 gives
        // 200, times count. For example, m_day 3 with a watched ad gives dayset 4 and 100 * 2 =
        // 200 coins. A dayset above 7 gives 0.
        int dayset = m_day + 1;
        int coinEX=0;
        switch (dayset)
        {
            case 1:
            case 2:
            case 3:
                coinEX = 50*count;
                break;
            case 4:
            case 5:
            case 6:
                coinEX = 100 *count;
                break;
            case 7:
                coinEX = 200 *count;
                break;
        }

        GetResAnimArgs coinAnimData = new GetResAnimArgs();
        coinAnimData.resCount = coinEX.ToString() ;
        SendEvent("E_TipsAnim", coinAnimData);
        Singleton<Utilities>.Instance.UptateCoin(coinEX);
        // m_day must still be a valid slot index here, so the slot is greyed before m_day is
        // incremented and saved.
        img_Signs[m_day].GetComponent<Image>().color = Color.gray;
        btn_get.GetComponent<Image>().color = Color.gray;
        btn_get.enabled = false;
        m_day++;
        Saver.SetSignIn(m_day);
        // Clearing the due flag keeps Update from re-enabling the button straight after the claim.
        Saver.SetSignIsTime(0);
    }

    private void Show()
    {
        // Scales go back to one before the From() tweens, since Hide leaves them at zero and
        // From() ends at the current scale.
        for (int i = 0; i < box.transform.childCount; i++)
        {
            box.transform.GetChild(i).localScale = Vector2.one;
        }
        btn_get.transform.localScale = Vector2.one;

        gameObject.SetActive(true);
        for (int i = 0; i < box.transform.childCount; i++)
        {
            box.transform.GetChild(i).DOScale(new Vector2(0f,0f), .4f).From().SetEase(Ease.OutBack).SetDelay(.05f*i);
        }
        btn_get.transform.DOScale(new Vector2(0, 0), .4f).From().SetEase(Ease.OutBack).SetDelay(.5f);

        LoadingSign();
    }

    private void Hide()
    {
        // The screen goes when the last shrink ends: the button's at 0.6 s, or a later child's.
        float dur = .6f;
        for (int i = 0; i < box.transform.childCount; i++)
        {
            float delay = 0.02f * i;
            // For example, with 20 children the last one starts at 0.38 s and ends at 0.68 s, so
            // dur becomes 0.68.
            dur = Mathf.Max(dur, delay + 0.3f);
            box.transform.GetChild(i).DOScale(new Vector2(0f, 0f), 0.3f).SetEase(Ease.InBack).SetDelay(delay);
        }
        btn_get.transform.DOScale(new Vector2(0f, 0f), .3f).SetEase(Ease.InBack).SetDelay(.3f);
        StartCoroutine(IEEndHide(dur));
    }

    private IEnumerator IEEndHide(float dur)
    {
        yield return new WaitForSeconds(dur);
        gameObject.SetActive(false);
    }

    private void Update()
    {
        if (Saver.GetSignIsTime())
        {
            txt_timer.text = "当前可以领取";

            btn_get.GetComponent<Image>().color = Color.white;
            btn_get.enabled = true;
            return;
        }

        // Update runs only while the panel is active; the remaining time is the stored next-claim
        // time minus the game clock, formatted by Saver.TimeCycle.
        long timerShow = updateTime - Singleton<Game>.Instance.Timer.GameTime;

        string time = Saver.TimeCycle(timerShow);
        txt_timer.text = ("下一次领取：" + time);
    }

    public override void UnRegisterEvents()
    {
        AttentionEvents.Remove("E_Sign");
        AttentionEvents.Remove("E_End");
        AttentionEvents.Remove("ES_HasVideo");
        AttentionEvents.Remove("ES_VideoBack");
    }

    public override void RegisterEvents()
    {
        AttentionEvents.Add("E_Sign");
        AttentionEvents.Add("E_End");
        AttentionEvents.Add("ES_HasVideo");
        AttentionEvents.Add("ES_VideoBack");
    }

    public override void HandleEvent(string eventName, object data)
    {
        switch (eventName)
        {
            case "E_Sign":
                if (gameObject.activeSelf)
                    Hide();
                else
                    Show();
                break;
            case "ES_HasVideo":
                string adsname = data.ToString();

                Debug.Log("-----------------ES_HasVideo   " + adsname);
                // Ad availability for other screens is ignored, so only the signin ad switches the
                // claim button over to the video prompt.
                if (adsname != "signin")         //区分不同界面需要的广告表示，和显示 SingletonGame.adsType差不多
                    return;

                btn_get.onClick.RemoveAllListeners();
                btn_get.onClick.AddListener(() =>
                {
                    ShowVideoPlane();
                });
                break;
            case "ES_VideoBack":
                if (Singleton<Game>.Instance.adsType != AdsType.SignIn)
                    return;

                Debug.Log("-----------------Sign VideoBack   " + Singleton<Game>.Instance.adsType);
                GetSignOk(2);           // 广告播放成功看 领取双倍金币
                break;
        }
    }
}
