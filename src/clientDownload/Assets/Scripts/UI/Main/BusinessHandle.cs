/*
 * Shows the business-tax notice and runs two paid gift panels that follow one pattern. Open loads
 * the panel under the Anchor once, keeps it in a field, and fills in the price and the buy state.
 * A button sends the purchase through PurchaseJewelHandle. The result handler reads
 * springFestival_Data, announces the reward, closes the panel if it is open and refreshes
 * resources. Closing destroys the panel and clears the field, so the next Open loads it again.
 */
using UnityEngine;

/// <summary>
/// 营业税和限时礼包（神秘礼包、超级礼包）
/// </summary>
public class BusinessHandle : MonoBehaviour
{
    private GameObject m_SecretGiftPanel;
    private GameObject m_SuperGiftPanel;

    /// <summary>
    /// 收到营业税：提示扣除的资金并刷新资源
    /// </summary>
    public void OpenBusinessTax()
    {
        SpringFestival_Data.Businesstax_Read tax = ClientSocketData.springFestival_Data.businesstax_Read;
        MainScripts.GetAnchor.GetComponent<NewsHandle>().ShowPrompt("营业税", "公司已经营" + tax.day + "天，缴纳营业税" + ToolSet.RegularizationValue(tax.costGold, 2) + "资金");
        // The resource display is refreshed so it shows the balance after the tax.
        MainScripts.GetAnchor.GetComponent<MainViewHandle>().UpdateResourceInfo();
    }

    #region 神秘礼包
    public void OpenSecretGift()
    {
        if (m_SecretGiftPanel == null)
        {
            // The panel is loaded only while the field is null, so opening twice reuses the same
            // panel instead of building a second copy.
            LoadingResourceType.GetResourceLoad(out m_SecretGiftPanel, "Windows/Business/SecretGiftPanel", MainScripts.GetAnchor.transform, true);
        }
        m_SecretGiftPanel.transform.FindChild("price").GetComponent<UILabel>().text = "￥" + PurchaseJewelHandle.Android_Price_secretGift;
        // The buy state is applied on every open, so a change made while the panel was closed
        // shows up.
        UpdateSecretGiftBtn();
    }

    //[UI事件]购买神秘礼包
    void BuySecretGift()
    {
        MainScripts.GetAnchor.GetComponent<PurchaseJewelHandle>().PurchaseJewelBtnClick((int)PurchaseJewelHandle.payProductName.secretGift);
    }

    /// <summary>
    /// 购买神秘礼包的返回：获得员工和钻石
    /// </summary>
    public void BuySecretHandle()
    {
        SpringFestival_Data.MysteriousGift_Read gift = ClientSocketData.springFestival_Data.mysteriousGift_Read;
        MainScripts.GetAnchor.GetComponent<NewsHandle>().PlayWindWorlds("获得神秘员工，钻石+" + gift.gold);
        // The panel is closed only if it exists; the message and the resource refresh happen
        // either way.
        if (m_SecretGiftPanel != null)
        {
            CloseSecretGift();
        }
        MainScripts.GetAnchor.GetComponent<MainViewHandle>().UpdateResourceInfo();
    }

    /// <summary>
    /// 神秘礼包的可购买状态变化，state为0可购买
    /// </summary>
    public void UpdateSecretGiftBtn()
    {
        // While the panel is closed this changes nothing on screen, because ShowBuyState ignores a
        // null panel; the next open reads the state again.
        ShowBuyState(m_SecretGiftPanel, ClientSocketData.springFestival_Data.mysteriousGiftState_Read.state);
    }

    void CloseSecretGift()
    {
        LoadingResourceType.DestoryObject(m_SecretGiftPanel);
        // Clearing the field is what makes the next OpenSecretGift load a fresh panel.
        m_SecretGiftPanel = null;
    }
    #endregion

    #region 超级礼包
    public void OpenSuperGift()
    {
        if (m_SuperGiftPanel == null)
        {
            // Same lazy load as the secret gift, kept in its own field, so both panels can be open
            // at once.
            LoadingResourceType.GetResourceLoad(out m_SuperGiftPanel, "Windows/Business/SuperGiftPanel", MainScripts.GetAnchor.transform, true);
        }
        m_SuperGiftPanel.transform.FindChild("price").GetComponent<UILabel>().text = "￥" + PurchaseJewelHandle.Android_Price_superGift;
        UpdateSuperGiftBtn();
    }

    //[UI事件]购买超级礼包
    void BuySuperGift()
    {
        MainScripts.GetAnchor.GetComponent<PurchaseJewelHandle>().PurchaseJewelBtnClick((int)PurchaseJewelHandle.payProductName.superGift);
    }

    /// <summary>
    /// 购买超级礼包的返回：获得若干员工和钻石
    /// </summary>
    public void BuySuperHandle()
    {
        SpringFestival_Data.SGiftBuy_Read gift = ClientSocketData.springFestival_Data.sGiftBuy_Read;
        MainScripts.GetAnchor.GetComponent<NewsHandle>().PlayWindWorlds("获得" + gift.len + "名员工，钻石+" + gift.gold);
        if (m_SuperGiftPanel != null)
        {
            CloseSuperGift();
        }
        MainScripts.GetAnchor.GetComponent<MainViewHandle>().UpdateResourceInfo();
    }

    /// <summary>
    /// 超级礼包的可购买状态变化（购买次数达到上限后不能再买），state为0可购买
    /// </summary>
    public void UpdateSuperGiftBtn()
    {
        ShowBuyState(m_SuperGiftPanel, ClientSocketData.springFestival_Data.sGiftState_Read.state);
    }

    void CloseSuperGift()
    {
        LoadingResourceType.DestoryObject(m_SuperGiftPanel);
        // Clearing the field is what makes the next OpenSuperGift load a fresh panel.
        m_SuperGiftPanel = null;
    }
    #endregion

    //礼包界面的可购买状态：0可购买(显示购买按钮)
    static void ShowBuyState(GameObject giftPanel, byte state)
    {
        if (giftPanel != null)
        {
            // State 0 plays the "noBuy" effect and shows buyBtn; any other value plays "isBuy" and
            // hides it.
            giftPanel.GetComponent<StateEffectManager>().Play(state == 0 ? "noBuy" : "isBuy");
            giftPanel.transform.FindChild("buyBtn").gameObject.SetActive(state == 0);
        }
    }
}
