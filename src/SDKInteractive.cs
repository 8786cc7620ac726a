/*
 * Exposes public callback methods, grouped by region into ads, payments, redeem codes, quitting,
 * comments, sharing and version info. Each one logs its argument, and most forward a value or null
 * as an ES_-prefixed event through SendEvent. HasInterstitial, ShowQQQun and TimeBack only log.
 * Its event hooks are empty, so this view sends events but never handles any.
 */
using UnityEngine;
using qy;
using System;

public class SDKInteractive : View
{

   

    public override string Name
    {
        get
        {
            return "V_SDKInteractive";
        }
    }

    private void Start()
    {
        // Keeps this object alive across scene loads, so the callbacks below can still be called
        // after the scene changes.
        DontDestroyOnLoad(this.gameObject);
    }


    #region 普通广告回调（展示和失败） C#->Java  (无具体奖励) C#没有回调Java方法
    public void HasVideo(String sAresAdEventStr)
    {
        Debug.Log("----------------------------Has Video" + sAresAdEventStr);
        // Forwards the ad event string unchanged. VideoBack, by contrast, drops its string and
        // sends null.
        SendEvent("ES_HasVideo", sAresAdEventStr);
    }

    public void HasInterstitial(String sAresAdEventStr)
    {
        Debug.Log("----------------------------Has Interstitial" + sAresAdEventStr);
    }

    public void NoAwardAds(String sAresAdEventStr)
    {
        SendEvent("ES_NoAwardAds", sAresAdEventStr);
        Debug.Log("----------------------------No AwardAds" + sAresAdEventStr);
    }

    public void VideoBack(string sAresAdEventStr)
    {
        Debug.Log("----------------------------Video  Back   :" + sAresAdEventStr);
        SendEvent("ES_VideoBack", null);
    }

    #endregion

    #region 购买钻石回调 C#->Java  C#没有回调Java方法
    public void BuyDiams(string TempPayKey)
    {
        Debug.Log("----------------------------BuyDiams back    :" + TempPayKey);
        // The key arrives as text and is sent as an int, so "3" becomes 3. A non-numeric key makes
        // int.Parse throw FormatException after the log line, and then no event is sent.
        SendEvent("ES_BuyDiams", int.Parse(TempPayKey));
    }

    public void PayError()
    {
        Debug.Log("----------------------------PayError   :");
        SendEvent("ES_PayError", null);
    }
    #endregion

    #region 购买卸载兑换码回调  C#->Java
    /// <summary>
    /// 获取兑换码
    /// </summary>
    /// <param name="resId"></param>
    public void GetRedeemCode(string resId)
    {
        Debug.Log("----------------------------GetResId   :" + resId);
        // Parsed the same way as BuyDiams, so listeners receive an int. The error callback below
        // passes its string through unparsed.
        SendEvent("ES_RedeemCode", int.Parse(resId));
    }

    /// <summary>
    /// 获取兑换码失败的回调
    /// </summary>
    /// <param name="str"></param>
    public void GetRedeemCodeErr(string str)
    {
        Debug.Log("----------------------------GetResIdErr  :" + str);
        SendEvent("ES_RedeemCodeErr", str);
    }
    #endregion

    #region 退出弹框回调 C#->Java  C#没有回调Java方法
    /// <summary>
    /// 真・退出弹框
    /// </summary>
    public void OpenQuit()
    {
        Debug.Log("---------- OpenQuit");
        // Application.Quit has no effect in the Unity editor, so this only closes a built player.
        Application.Quit();
    }
    #endregion

    #region 删除广告
    public void ShowAdTip()
    {
        SendEvent("ES_RemoveadAds", null);
        Debug.Log("-----------ShowAdTip");
    }

    #endregion

    #region 评价回调   C#->Java
    /// <summary>
    /// 展示五星好评窗口
    /// </summary>
    public void ShowComment()
    {
        SendEvent("ES_ShowComment", null);
        Debug.Log("-----------Show good Comment");
    }

    public void CommentBack()
    {
        Debug.Log("-----------Comment Back ,good Comment Award  :");
        SendEvent("ES_CommentBack", null);
    }
    #endregion


    #region  支付关闭  C#->Java
    public void PayClose()
    {
        Debug.Log("-------------Can not Pay");
        SendEvent("ES_PayClose", null);
    }
    #endregion
    #region 关于我们 C#->Java
    /// <summary>
    /// 打开关于我们的回调
    /// </summary>
    public void OpenAboutUs()
    {
        Debug.Log("-------------Open About Us");
        SendEvent("ES_OpenAboutUs", null);
    }
    #endregion
    #region 好友推荐

    public void OpenShare()
    {
        Debug.Log("-------------ES_Open  Share" );
        SendEvent("ES_OpenShare", null);
    }

    #endregion
    #region 显示连接QQ群
    public void ShowQQQun()
    {
        Debug.Log("------------------------show QQ qun");
    }
    #endregion





    /// <summary>
    /// Adds no event names, and HandleEvent below does nothing, so this view never reacts to
    /// events.
    /// </summary>
    public override void RegisterEvents()
    {
        
    }

    public override void UnRegisterEvents()
    {
        
    }

    public override void HandleEvent(string eventName, object data)
    {
        
    }


    #region 时间和版本信息
    /// <summary>
    /// Only logs. Unlike VersionName and ChannelName, the time string is not forwarded.
    /// </summary>
    public void TimeBack(string time)
    {
        Debug.Log("-----TimeBack  :"+ time);
    }


    public void VersionName(string version)
    {
        Debug.Log("-----VersionName  :" + version);
        // UIAboutUs listens for ES_VersionName and ES_ChannelName to build its version label.
        SendEvent("ES_VersionName", version);
    }
    public void ChannelName(string channel)
    {
        Debug.Log("-----ChannelName  :" + channel);
        SendEvent("ES_ChannelName", channel);
    }

    #endregion

}
