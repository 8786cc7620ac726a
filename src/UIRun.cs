using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// In-run HUD showing the score and the coins.
/// </summary>
public class UIRun : View
{
    public Text texScore;
    public Text texCoin;

    public override string Name
    {
        get
        {
            return "V_UIRun";
        }
    }

    /// <summary>
    /// The model is set before the views are registered, so its first values are read here.
    /// </summary>
    void Start()
    {
        texScore.text = GetModel<GameModel>().Score.ToString();
        texCoin.text = GetModel<GameModel>().Coin.ToString();
    }

    public override void RegisterEvents()
    {
        AttentionEvents.Add("EV_UpdateScore");
        AttentionEvents.Add("EV_UpdateCoin");
    }

    public override void UnRegisterEvents()
    {
        AttentionEvents.Remove("EV_UpdateScore");
        AttentionEvents.Remove("EV_UpdateCoin");
    }

    public override void HandleEvent(string eventName, object data)
    {
        switch (eventName)
        {
            case "EV_UpdateScore":
                texScore.text = data.ToString();
                break;
            case "EV_UpdateCoin":
                texCoin.text = data.ToString();
                break;
        }
    }
}
