using UnityEngine;

/// <summary>
/// Settings screen, toggled by "E_Setting"; leads to about us and redeem code.
/// </summary>
public class UISetting : View
{
    public override string Name
    {
        get
        {
            return "V_UISetting";
        }
    }

    public void OnClickAboutUs()
    {
        Hide();
        SendEvent("E_AboutUs");
    }

    public void OnClickRedeemCode()
    {
        Hide();
        SendEvent("E_RedeemCode");
    }

    public void OnClickBack()
    {
        Hide();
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
        AttentionEvents.Add("E_Setting");
    }

    public override void UnRegisterEvents()
    {
        AttentionEvents.Remove("E_Setting");
    }

    public override void HandleEvent(string eventName, object data)
    {
        switch (eventName)
        {
            case "E_Setting":
                // The same event opens the screen when closed and closes it when open.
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
