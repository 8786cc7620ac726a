/*
 * End-of-round screen. On "E_End" it fills the coin and score texts, adjusts the Android-only
 * buttons and then shows itself with staggered pop-in tweens. A rewarded-video button is gated by
 * videoCountDown, an absolute game time stored through Saver. RemainSec holds the seconds left and
 * writes them to texVideo on every set; when it reaches zero it sets IsVideoAvailable, whose
 * setter calls CanClickVideo to enable and pulse the button and stop the once-per-second
 * VideoCountDown invoke. A granted video pays videoAward coins and starts a new 180-second wait.
 * OnApplicationPause times the stay in background to decide whether a share click earns a reward.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIEnd : View
{
    public Transform transCoin;//金币的transform
    public Text texScore;//本局分数
    public Text texHiScore;//最高分数
    public Text texCoin;//金币数量
    public Image imgBtnRestart;//重玩按钮
    public Image imgBtnSound;//音乐按钮
    public Image imgBtnShare;//分享按钮
    public Image imgBtnRate;//好评按钮
    public Image imgBtnRank;//排行按钮
    public Image imgBtnNoAd;//不打开
    public Image imgBtnRole;//不打开
    public Image imgBtnVideo;//看视频复活
    public Image mask;//遮罩
    public GameObject videoPlane;
    public Button btn_video;//视频按钮
    public Text texVideo;//看视频时间
    
    [Range(0, 1)]
    public float maskFadeTime = 0.5f;//遮罩变暗时间

    /// <summary>
    /// Used twice in the "ES_VideoBack" handler: as the count in the tip animation and as the coins
    /// added.
    /// </summary>
    private int videoAward = 20;//观看视频奖励金币数量

    /// <summary>
    /// Absolute Timer.GameTime at which the video may be watched again. It stays 0 until
    /// "ES_HasVideo" loads it from Saver, and "ES_VideoBack" sets it to now plus 180.
    /// </summary>
    private long videoCountDown = 0;//视频可看时间
    private bool m_isVideoAvailable;
    /// <summary>
    /// When the flag is false, the getter recomputes RemainSec from the deadline, which also
    /// rewrites texVideo. Example: videoCountDown 1000 and GameTime 940 give RemainSec 60, so it
    /// returns false.
    /// </summary>
    public bool IsVideoAvailable
    {
        get
        {
            if (m_isVideoAvailable)
            {
                return true;
            }

            RemainSec = videoCountDown - Singleton<Game>.Instance.Timer.GameTime;
            if (m_remainSec <= 0)
            {
                m_isVideoAvailable = true;
                return true;
            }
            else
            {
                return false;
            }

        }
        // Only true triggers CanClickVideo; setting false just clears the flag and leaves the
        // button as it is.
        set
        {
            m_isVideoAvailable = value;
            if (m_isVideoAvailable)
            {
                CanClickVideo();
            }
        }
    }
    private long m_remainSec = 0;
    /// <summary>
    /// Every write, including each VideoCountDown decrement, reformats texVideo through
    /// Saver.TimeCycle. A value of 0 or below switches to the available state, which clears the
    /// text and cancels the tick.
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
            texVideo.text = Saver.TimeCycle(m_remainSec);
            if (m_remainSec <= 0)
            {
                IsVideoAvailable = true;
            }
        }
    }


    private bool m_IsBackstage;//后台
    private long exitAppTime;
    private long enterAppTime;
    /// <summary>
    /// Both times come from Saver.GetNowTime in OnApplicationPause; a gap of 6 units or more counts
    /// as a real visit to the background.
    /// </summary>
    public bool IsBackstage
    {
        get
        {
            if (enterAppTime - exitAppTime >= 6) { return true; } else { return false; }
        }
    }

    /// <summary>
    /// Does nothing off Android. On Android it hides the rate, video and share parts and queries
    /// Saver; only the "ES_HasVideo", "ES_OpenShare" and "ES_ShowComment" handlers below make these
    /// parts visible again.
    /// </summary>
    void LoadingSDKInfo()
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }

        imgBtnRate.gameObject.SetActive(false);
        videoPlane.SetActive(false);
        imgBtnShare.gameObject.SetActive(false);
        Saver.CheckHasAwardAds("end");
        Saver.SwitchShare();
        if (!Saver.GetIsComment()) { Saver.IsShowComment(); }
    }

    public override string Name
    {
        get
        {
            return "V_UIEnd";
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);
        //浏览器兆底按钮动画--------------------------------------------
        float t_time = 0.5f;
        float dt = 0.2f;
        Ease t_ease = Ease.OutBack;
        // From() tweens run from the given value to the current one, so the mask fades in from
        // transparent and each button grows from zero to its layout scale.
        mask.DOFade(0, maskFadeTime).From();
        // With dt 0.2 the delays are: rate at 0 s, share and rank at 0.2 s, sound and no-ad at 0.4
        // s, restart and role at 0.6 s.
        imgBtnRestart.rectTransform.DOScale(Vector2.zero, t_time).From().SetEase(t_ease).SetDelay(dt * 3);
        imgBtnSound.rectTransform.DOScale(Vector2.zero, t_time).From().SetEase(t_ease).SetDelay(dt * 2);
        imgBtnShare.rectTransform.DOScale(Vector2.zero, t_time).From().SetEase(t_ease).SetDelay(dt * 1);
        imgBtnRate.rectTransform.DOScale(Vector2.zero, t_time).From().SetEase(t_ease).SetDelay(dt * 0);
        imgBtnRank.rectTransform.DOScale(Vector2.zero, t_time).From().SetEase(t_ease).SetDelay(dt * 1);
        imgBtnNoAd.rectTransform.DOScale(Vector2.zero, t_time).From().SetEase(t_ease).SetDelay(dt * 2);
        imgBtnRole.rectTransform.DOScale(Vector2.zero, t_time).From().SetEase(t_ease).SetDelay(dt * 3);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
    public void UpdateScore(int score, int hiScore)
    {
        texScore.text = score.ToString();
        texHiScore.text = "最佳:" + hiScore.ToString();
        // Only a score strictly above the stored best is reported, and only on iPhone.
        if (score > hiScore)
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                GameCenterManager.GetInstance().ReportScore("elvovia.monsterschasingme.highscore", score);
            }
        }

    }
    public void UpdateCoin(int c)
    {
        texCoin.text = c.ToString();
    }
    /// <summary>
    /// Reads the coin total from Saver, where UpdateCoin takes it as an argument.
    /// </summary>
    public void upCoin()
    {
        texCoin.text = Saver.GetCoin().ToString();
    }

    private void ScaleUpCoin()
    {
        // Completes any running pulse first, so quick repeated coin updates do not stack scales.
        // Two yoyo loops go to 1.1 and back in 0.16 s.
        transCoin.DOComplete();
        transCoin.DOScale(new Vector2(1.1f, 1.1f), 0.08f).SetLoops(2, LoopType.Yoyo);
    }

    //按钮响应函数---------------------------------------
    public void OnClickRestart()
    {
        Singleton<Sound>.Instance.PlayEffect("button");
        SendEvent("E_Restart");//重玩
    }

    /// <summary>
    /// Enables the button, starts an endless 1.2x pulse (killing an earlier one) and stops the
    /// per-second countdown.
    /// </summary>
    private void CanClickVideo() {
        btn_video.enabled = true;
        btn_video.transform.DOKill();
        btn_video.transform.DOScale(new Vector2(1.2f, 1.2f), 1.8f).SetEase(Ease.Linear) .SetLoops(-1, LoopType.Yoyo);
        
        // Clears the countdown text, since there is no wait left to display.
        texVideo.text = string.Empty;
        CancelInvoke("VideoCountDown");
    }


    public void OnClickVideo()
    {
        Singleton<Game>.Instance.Sound.PlayEffect("button");
        // The "ES_VideoBack" handler returns early unless adsType is Award, so this marks the
        // callback as this button's reward.
        Singleton<Game>.Instance.adsType = AdsType.Award;
        Saver.ShowVideo("end");
    }

    /// <summary>
    /// 视频倒计时
    /// </summary>
    private void VideoCountDown()
    {
        if (m_isVideoAvailable)
        {
            return;
        }
        RemainSec--;
    }


    public void OnClickShare()
    {
        Debug.Log("-----share");
        Saver.Share("小动物大逃亡");//进入分享页面
    }

    /// <summary>
    /// Unity passes true when the app is paused, so exitAppTime records leaving and enterAppTime
    /// records returning. The reward check only runs on return.
    /// </summary>
    void OnApplicationPause(bool focus)
    {
        if (focus)
        {
            exitAppTime = Saver.GetNowTime();
        }
        else
        {
            enterAppTime = Saver.GetNowTime();
            if (Saver.GetIsClickShare())
            {
                if (IsBackstage)
                {
                    // The first share pays Consts.ShareAward coins with a tip and calls
                    // SetFirstShare(1); any later share only shows a thank-you tip.
                    if (Saver.GetFirstShare())
                    {
                        Saver.SetFirstShare(1);
                        GetResAnimArgs data = new GetResAnimArgs();
                        data.resCount = Consts.ShareAward.ToString();
                        data.tipsInfo = "每日首次分享获得奖励";
                        SendEvent("E_TipsAnim", data);
                        Singleton<Utilities>.Instance.UptateCoin(Consts.ShareAward);

                    }
                    else
                    {
                        GetResAnimArgs data = new GetResAnimArgs();
                        data.tipsInfo = "感谢您的分享";
                        SendEvent("E_TipsAnim", data);

                    }

                }
                // Cleared whether or not the stay was long enough, so a later pause cannot reward
                // the same click.
                Saver.SetIsClickShare(0);
            }

            if (Application.platform == RuntimePlatform.Android)
            {
                Saver.GetTime();
            }

        }
    }

    //事件机制---------------------------------------------------
    public override void RegisterEvents()
    {
        // These names must match the cases in HandleEvent and the removals in UnRegisterEvents.
        AttentionEvents.Add("EV_UpdateCoin");
        AttentionEvents.Add("E_End");

        AttentionEvents.Add("ES_HasVideo");
        AttentionEvents.Add("ES_VideoBack");
        AttentionEvents.Add("ES_ShowComment");
        AttentionEvents.Add("ES_CommentBack");
        AttentionEvents.Add("ES_OpenShare");
        
    }
    /// <summary>
    /// 不注册事件
    /// </summary>
    public override void UnRegisterEvents()
    {
        AttentionEvents.Remove("EV_UpdateCoin");
        AttentionEvents.Remove("E_End");
        AttentionEvents.Remove("ES_HasVideo");
        AttentionEvents.Remove("ES_VideoBack");
        AttentionEvents.Remove("ES_ShowComment");
        AttentionEvents.Remove("ES_CommentBack");
        AttentionEvents.Remove("ES_OpenShare");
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
                    // data must be a ScoreArgs. The texts are filled before LoadingSDKInfo hides
                    // parts, and Show runs last so the tweens see the final layout.
                    ScoreArgs args = (ScoreArgs)data;
                    UpdateCoin(Saver.GetCoin());
                    UpdateScore(args.Score, args.HiScore);

                    LoadingSDKInfo();//判断加载项
                    Show();

                    break;
                }
            case "EV_UpdateCoin"://金币文本
                {
                    // data must be a boxed int coin total.
                    int c = (int)data;
                    UpdateCoin(c);
                    ScaleUpCoin();
                    break;
                }
            case "ES_HasVideo"://启用视频
                {
                    string info = data.ToString();
                    Debug.Log("-----------------ES_HasVideo   " + info);
                    // Only the "end" placement, the same tag passed to CheckHasAwardAds and
                    // ShowVideo, is handled here.
                    if (info != "end")
                    {
                        return;
                    }
                    videoPlane.SetActive(true);
                    videoCountDown = long.Parse(Saver.GetVideoCountDown());
                    // Example: a saved deadline of 1200 with GameTime 1150 goes to the else
                    // branch. RemainSec becomes 50 and a fresh once-per-second tick starts;
                    // cancelling first keeps only one tick running.
                    if (videoCountDown < Singleton<Game>.Instance.Timer.GameTime)
                    {
                        m_isVideoAvailable = true;
                        CanClickVideo();
                    }
                    else
                    {
                        btn_video.enabled = false;
                        btn_video.transform.DOKill();
                        RemainSec = videoCountDown - Singleton<Game>.Instance.Timer.GameTime;
                        CancelInvoke("VideoCountDown");
                        InvokeRepeating("VideoCountDown", 0f, 1f);
                    }
                    if (Saver.GetSignIsTime()) { SendEvent("E_Sign"); }
                    break;
                }
            case "ES_VideoBack"://视频广告回调
                {
                    if (Singleton<Game>.Instance.adsType != AdsType.Award) { return; }
                    Debug.Log("-----------------award VideoBack   " + Singleton<Game>.Instance.adsType);

                    GetResAnimArgs animData = new GetResAnimArgs();
                    animData.resCount = videoAward.ToString();
                    SendEvent("E_TipsAnim", animData);

                    Singleton<Utilities>.Instance.UptateCoin(videoAward);
                    
                    // The new deadline is stored through Saver, so the 180-second wait is restored
                    // by the next "ES_HasVideo".
                    videoCountDown = Singleton<Game>.Instance.Timer.GameTime + 180;
                    Saver.SetVideoCountDown(videoCountDown.ToString());
                    RemainSec = videoCountDown - Singleton<Game>.Instance.Timer.GameTime;
                    btn_video.enabled = false;
                    btn_video.transform.DOKill();
                    // The field is set directly rather than through the setter, so CanClickVideo
                    // is not run and the button stays disabled.
                    m_isVideoAvailable = false;
                    InvokeRepeating("VideoCountDown", 0f, 1f);
                    break;
                }


            case "ES_ShowComment"://显示好评
                {
                    Debug.Log("-----------------ES_ShowComment end");
                    imgBtnRate.gameObject.SetActive(true);
                    var gameModel = GetModel<GameModel>();
                    // The rating popup is requested only when ChallengeNum is exactly 3.
                    if (gameModel.ChallengeNum==3)
                    {
                        SendEvent("E_GoodComment");
                    }
                    break;
                }
            case "ES_CommentBack"://评论回调
                {

                    Debug.Log("---------------------ES_CommentBack" );

                    GetResAnimArgs animData = new GetResAnimArgs();
                    animData.resCount = Consts.CommentAward.ToString();
                    animData.tipsInfo = "好评成功获得奖励";
                    SendEvent("E_TipsAnim", animData);

                    Singleton<Utilities>.Instance.UptateCoin(Consts.CommentAward);
                    // The rate button is hidden once its reward has been paid.
                    imgBtnRate.gameObject.SetActive(false);
                    break;
                }
            case "ES_OpenShare":
                {
                    Debug.Log("---------------   ES_OpenShare end");
                    imgBtnShare.gameObject.SetActive(true);
                    break;
                }
        }
    }
}
