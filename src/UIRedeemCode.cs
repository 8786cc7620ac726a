using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Redeem code screen, toggled by "E_RedeemCode". The code goes to the SDK, which answers with
/// "ES_RedeemCode" or "ES_RedeemCodeErr".
/// </summary>
public class UIRedeemCode : View
{
    public InputField input;

    public override string Name
    {
        get
        {
            return "V_UIRedeemCode";
        }
    }

    public void OnClickOk()
    {
        // An empty field only gets a tip; nothing is sent.
        if (string.IsNullOrEmpty(input.text))
        {
            ShowTips("请输入兑换码");
            return;
        }
        Saver.DoRedeemCode(input.text);
    }

    /// <summary>
    /// 返回设置界面
    /// </summary>
    public void OnClickBack()
    {
        Hide();
        SendEvent("E_Setting");
    }

    private void ShowTips(string info)
    {
        GetResAnimArgs data = new GetResAnimArgs();
        data.tipsInfo = info;
        SendEvent("E_TipsAnim", data);
    }

    private void Show()
    {
        gameObject.SetActive(true);
    }

    private void Hide()
    {
        gameObject.SetActive(false);
    }

    public override void RegisterEvents()
    {
        AttentionEvents.Add("E_RedeemCode");
        AttentionEvents.Add("ES_RedeemCode");
        AttentionEvents.Add("ES_RedeemCodeErr");
    }

    public override void UnRegisterEvents()
    {
        AttentionEvents.Remove("E_RedeemCode");
        AttentionEvents.Remove("ES_RedeemCode");
        AttentionEvents.Remove("ES_RedeemCodeErr");
    }

    public override void HandleEvent(string eventName, object data)
    {
        switch (eventName)
        {
            case "E_RedeemCode":
                if (gameObject.activeSelf)
                {
                    Hide();
                }
                else
                {
                    Show();
                }
                break;
            case "ES_RedeemCode":
                // A good code opens the share award panel, whose close gives the coins.
                Hide();
                SendEvent("E_ShareAwardPlane");
                break;
            case "ES_RedeemCodeErr":
                ShowTips(data.ToString());
                break;
        }
    }
}
