/*
 * Shop panel that shows the coin balance, starts coin purchases and credits coins once a purchase
 * result comes back. E_Shop refreshes the balance, resets every animated element and plays From()
 * entrance tweens; EB_ShopClose shrinks and fades the panel before deactivating it. Coins are
 * added only when an ES_BuyDiams event carries the pack number back. The pay-blocking overlay is
 * hidden on each show and raised by the ES_PayClose and ES_RemoveadAds handlers with their tip
 * text.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIShop : View
{
    public Text texCoin;
    public Image mask;
    public Transform box;
    public Image imgBox;
    public Image imgBtnBack;
    public Image imgBtnRestore;

    public GameObject switchPay;         //控制ios审核计费关闭
    public Text txt_AdTiP;               //ios审核隐藏计费按钮的提示关闭

    public Color m_colMask;
    private Color m_colBox;

    private int buyDiamsNum;
    private int buyDiamsPrice;

    /// <summary>
    /// Both pack tables are indexed by pack number minus one, so valid pack numbers are 1 to 3;
    /// coinsNum[i] coins cost coinsPrice[i].
    /// </summary>
    int[] coinsNum = new int[3] { 600, 1320, 4320 };
    int[] coinsPrice = new int[3] { 6, 12, 36 };
    string productId = string.Empty;
    string productName = string.Empty;
    string productDesc = string.Empty;

    /// <summary>
    /// 用于测试
    /// </summary>
    public void DoPay()
    {
        // Credits 1000 coins directly and refreshes the label, without going through Saver.DoPay.
        Singleton<Utilities>.Instance.UptateCoin(1000);
        UpdateCoin();
    }

    public void OnClickBuy(int num)
    {
        Debug.Log("OnClickBuy   :"+num);

        // For num 2 this picks 1320 coins at price 12; a num outside 1 to 3 throws
        // IndexOutOfRangeException. Coins are not added here but in BuyGoldsDiams.
        buyDiamsNum = coinsNum[num-1];
        buyDiamsPrice = coinsPrice[num - 1];

        productId = num.ToString();
        productName = buyDiamsNum + "金币";
        productDesc = "购买" + buyDiamsNum + "金币";
        Saver.DoPay(buyDiamsPrice,productId,productName,productDesc);
    }

    public override string Name
    {
        get
        {
            return "E_Shop";
        }
    }

    /// <summary>
    /// Undoes Hide's end state, which leaves the items and buttons at zero scale and the images
    /// faded, so that Show's From() tweens have the right targets to return to.
    /// </summary>
    private void Reset()
    {
        mask.color = m_colMask;
        imgBox.color = Color.white;

        for (int i = 0; i < box.childCount; i++)
        {
            box.GetChild(i).localScale = Vector2.one;
        }

        imgBtnBack.rectTransform.localScale = Vector2.one * .5f;
        imgBtnRestore.rectTransform.localScale = Vector2.one * .5f;
    }

    private void Show()
    {
        gameObject.SetActive(true);
        switchPay.SetActive(false);             // ios审核关闭计费
        Saver.IsShowAdTip();                    // ios审核隐藏计费按钮的提示关闭
        Saver.IsCanPay();

        // From() animates from the given value to the current one, so this fades the mask in from
        // transparent.
        mask.DOFade(0, .3f).From();
        imgBox.DOFade(0, .2f).From();
        for (int i = 0; i < box.childCount; i++)
        {
            box.GetChild(i).DOScale(new Vector2(0f,0f), .4f).From().SetEase(Ease.OutBack).SetDelay(.1f * i);
        }
        imgBtnBack.rectTransform.DOScale(Vector2.zero, .3f).From().SetEase(Ease.OutBack);
        imgBtnRestore.rectTransform.DOScale(Vector2.zero, .3f).From().SetEase(Ease.OutBack);
    }

    private void Hide()
    {
        // dur is the sum of all item delays: with three children it is 0 + 0.04 + 0.08 = 0.12 s,
        // which IEEndHide waits before fading the box and mask.
        float dur = 0;
        for (int i = 0; i < box.childCount; i++)
        {
            float delay = 0.04f * i;
            dur += delay;
            box.GetChild(i).DOScale(new Vector2(0f,0f), 0.4f).SetEase(Ease.InBack).SetDelay(delay);
        }
        imgBtnBack.rectTransform.DOScale(Vector2.zero, .3f).SetEase(Ease.OutBack);
        imgBtnRestore.rectTransform.DOScale(Vector2.zero, .3f).SetEase(Ease.OutBack);
        StartCoroutine(IEEndHide(dur));
    }

    private IEnumerator IEEndHide(float dur)
    {
        yield return new WaitForSeconds(dur);
        imgBox.DOFade(0, .2f);
        mask.DOFade(0, .2f);
        yield return new WaitForSeconds(.2f);
        // The panel is deactivated only after the 0.2 s fade, so it disappears once it is
        // transparent.
        gameObject.SetActive(false);
    }

    public void UpdateCoin()
    {
        texCoin.text = Saver.GetCoin().ToString();
    }

    public void BuyGoldsDiams(int payKey)
    {
        // payKey uses the same 1-to-3 numbering as OnClickBuy. Here the pack is shown in a tip
        // animation, credited, shown on the label and reported to Saver.StatisticsPay with its
        // price.
        buyDiamsNum = coinsNum[payKey - 1];
        buyDiamsPrice = coinsPrice[payKey - 1];

        Debug.Log("---------------fahuo  :"+ buyDiamsNum);
        GetResAnimArgs buygoldsAnimData = new GetResAnimArgs();
        buygoldsAnimData.resCount = buyDiamsNum.ToString();
        SendEvent("E_TipsAnim", buygoldsAnimData);
        Singleton<Utilities>.Instance.UptateCoin(buyDiamsNum);
        UpdateCoin();       
        Saver.StatisticsPay(buyDiamsPrice, payKey.ToString(), 1, 0);
    }

    public override void RegisterEvents()
    {
        AttentionEvents.Add("E_Shop");
        AttentionEvents.Add("EB_ShopClose");
        AttentionEvents.Add("ES_PayClose");
        AttentionEvents.Add("ES_RemoveadAds");
        AttentionEvents.Add("ES_BuyDiams");
    }

    public override void UnRegisterEvents()
    {
        AttentionEvents.Remove("E_Shop");
        AttentionEvents.Remove("EB_ShopClose");
        AttentionEvents.Remove("ES_PayClose");
        AttentionEvents.Remove("ES_RemoveadAds");
        AttentionEvents.Remove("ES_BuyDiams");
    }

    public override void HandleEvent(string eventName, object data)
    {
        switch (eventName)
        {
            case "E_Shop":
                UpdateCoin();
                Reset();
                Show();
                break;
            case "EB_ShopClose":
                Hide();
                break;
            case "ES_BuyDiams":
                // data must be a boxed int; anything else makes the unboxing cast throw
                // InvalidCastException.
                int key = (int)data;
                Debug.Log("----------------------------BuyDiams back    :"+key);
                BuyGoldsDiams(key);
                break;
            case "ES_PayClose":
                switchPay.SetActive(true);
                txt_AdTiP.text = "计费暂时不可用";
                break;
            case "ES_RemoveadAds":
                switchPay.SetActive(true);
                txt_AdTiP.text = "累计消费六元永久去除广告";
                break;
        }
    }
}
