/*
 * Calls Saver.ShowBanner on Start and spawns floating tip animations on E_TipsAnim. It also shows
 * or hides the share-award and guide panels on their events. Closing the share-award panel raises
 * an E_TipsAnim coin tip and credits Consts.ShareAward coins, so that tip goes through the same
 * handler as other senders, such as GameModel's low-coin message.
 */
using UnityEngine;
using qy;

public class UICanvas : View
{
    public GameObject tipsAnimPre;
    public GameObject shareAwardTipsPlane;
    public GameObject guidePlane;
    
    bool IsShowEnergyTime = false;
    float touchTime = 0.0f;

    public void CloseAwardTips()
    {
        shareAwardTipsPlane.SetActive(false);

        //给玩家奖励
        var data = new GetResAnimArgs();
        // Resources.Load returns null if the sprite is missing from that path, and the icon then
        // stays null.
        data.img_resIcon = Resources.Load("Res/img_coin", typeof(Sprite)) as Sprite;
        data.resCount = Consts.ShareAward.ToString();
        SendEvent ("E_TipsAnim", data);
     

        Singleton<Utilities>.Instance.UptateCoin(Consts.ShareAward);
    }

    public override string Name
    {
        get
        {
            return "V_UICanvas";
        }
    }

    private void Start()
    {
        
        Saver.ShowBanner("main");
    }

    public override void UnRegisterEvents()
    {
        AttentionEvents.Remove("E_TipsAnim");
        AttentionEvents.Remove("E_ShareAwardPlane");
        AttentionEvents.Remove("E_ShowGuide");
        AttentionEvents.Remove("E_CloseGuide");
    }

    public override void RegisterEvents()
    {
        AttentionEvents.Add("E_TipsAnim");
        AttentionEvents.Add("E_ShareAwardPlane");
        AttentionEvents.Add("E_ShowGuide");
        AttentionEvents.Add("E_CloseGuide");
    }

    public override void HandleEvent(string eventName, object data)
    {
        switch (eventName)
        {
            case "E_TipsAnim":
                var sendData = (GetResAnimArgs)data;
                // Each tip is a new instance that is destroyed after 2 s, so several tips can
                // exist at once.
                GameObject m_tips = Instantiate(tipsAnimPre);
                m_tips.GetComponent<GetResAnim>().Init(sendData);
                // SetParent keeps the world transform by default, so local position and scale are
                // set afterwards. This places the tip 200 units above this view's origin at unit
                // scale.
                m_tips.transform.SetParent(this.transform);
                m_tips.transform.localPosition = new Vector3(0, 200,0);
                m_tips.transform.localScale   = Vector3.one;
                Destroy(m_tips, 2.0f);
                break;
            case "E_ShareAwardPlane":
                shareAwardTipsPlane.SetActive(true);
                break;
            case "E_ShowGuide":
                guidePlane.SetActive(true);
                break;
            case "E_CloseGuide":
                guidePlane.SetActive(false);
                break;
        }
    }
}
