/*
 * Runs the in-game recharge screen and starts purchases through whichever payment route the
 * client's platform uses. Opening the panel first makes sure a region number is set, because that
 * number picks the currency and price list shown on the three jewel items. A button index goes to
 * a per-platform starter, which builds an order id and a product name from the shared constants
 * and the player's login info, then hands off to a native payment call. Server replies for
 * completed App Store or Android purchases clear the locally kept order and show a success message
 * when the result is 0.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PurchaseJewelHandle : MonoBehaviour
{
    #region 名称
    /// <summary>
    /// These ids become the last segment of the Yijie order id and the product id passed to
    /// AndroidTool.Pay.
    /// </summary>
    public const string diamond1 = "diamond1";
    public const string diamond2 = "diamond2";
    public const string diamond3 = "diamond3";
    public const string vip1 = "vip1";
    public const string vip2 = "vip2";
    public const string vip3 = "vip3";
    public const string superGift = "superGift";
    public const string secretGift = "secretGift";
    #endregion
    #region ANDROID
    /// <summary>
    /// 充值钻石 100
    /// </summary>
    public const int Android_Price_Diamond1 = 10;

    /// <summary>
    /// 充值钻石 1100
    /// </summary>
    public const int Android_Price_diamond2 = 100;
    /// <summary>
    /// 充值钻石 6000
    /// </summary>
    public const int Android_Price_diamond3 = 500;
    /// <summary>
    /// VIP 1
    /// </summary>
    public const int Android_Price_vip1 = 12;
    /// <summary>
    /// VIP 2
    /// </summary>
    public const int Android_Price_vip2 = 30;
    /// <summary>
    /// VIP 3
    /// </summary>
    public const int Android_Price_vip3 = 45;
    /// <summary>
    /// 超级大礼包
    /// </summary>
    public const int Android_Price_superGift = 12;
    /// <summary>
    /// 神秘大礼物
    /// </summary>
    public const int Android_Price_secretGift = 16;
    #endregion

    /// <summary>
    /// The loaded panel instance; null means closed, so OpenPurchaseJewelHandle loads a new one and
    /// the close handler resets it.
    /// </summary>
    private GameObject m_PurchaseJewelPane = null;

    /// <summary>
    /// 200钻  6人民币  200+65钻 98人民币  500+263 258人民币
    /// </summary>
    private int[] ChinaPurCost = new int[] { 6, 98, 258 };

    /// <summary>
    /// 台湾 30新台币  450新台币 1190新台币
    /// </summary>
    private int[] TaiWanPurCost = new int[] { 30, 450, 1190 };

    /// <summary>
    /// 香港 200钻 8香港币  200+65钻 香港币 500+263 香港币
    /// </summary>
    private int[] HongKongPurCost = new int[] { 8, 118, 318 };

    /// <summary>
    /// 新加坡
    /// </summary>
    private float[] SingPurCost = new float[] { 1.28f, 18.98f, 51.98f };

    /// <summary>
    /// Member order matters: StartPay_Android_Yijie casts the raw button index to this enum, so
    /// index 0 is diamond1 and index 7 is secretGift.
    /// </summary>
    public enum payProductName
    {
        diamond1,
        diamond2,
        diamond3,
        vip1,
        vip2,
        vip3,
        superGift,
        secretGift
    }

    #region
    private static string _receipent = string.Empty;
    public static string Receipent
    {
        get { return _receipent; }
    }
    #endregion
    void Start()
    {

    }

    /// <summary>
    /// Test shortcut: while F3 is held, every frame starts ten purchases of index 6, which the
    /// Yijie route maps to superGift; on the 91 and 360 routes index 6 matches no case.
    /// </summary>
    void Update()
    {
        if (Input.GetKey(KeyCode.F3))
        {
            for (int i = 0; i < 10; i++)
                PurchaseJewelBtnClick(6);
        }
    }
    //打开充值界面
    public void OpenPurchaseJewelHandle()
    {
        // Runs before loading so the region number is set before anything reads it for prices.
        OpenPayCheckArea();
        // A panel that is already open is reused instead of being loaded a second time.
        if (m_PurchaseJewelPane == null)
        {
            LoadingResourceType.GetResourceLoad(out m_PurchaseJewelPane, "Windows/PurchaseRelated/PurchaseJewelPanel_Android", MainScripts.GetAnchor.transform, true);
        }
        // Hides the role effect while the recharge panel is up; closing the panel decides whether
        // to show it again.
        MainScripts.GetAnchor.GetComponent<WelfareViewHandle>().showPayRoleEffect(false);
        LoadingResourceType.DestoryObjectClear();
    }
    /// <summary>
    /// 更新Panle价格
    /// </summary>
    private void UpdatePurchasejewelPanle()
    {
        // Fills in three items, JewelItem0 to JewelItem2, so each regional price array needs at
        // least three entries; it also needs the panel to be loaded.
        for (int i = 0; i < 3; i++)
        {
            // The "fund" node holds the digit images drawn for the price, under a "fundNum" child
            // that is kept.
            Transform tmpTransToOptBtn = m_PurchaseJewelPane.transform.FindChild("contents/items/JewelItem" + i + "/buyPowerBtn/fund");
            //删除  img
            for (int j = 0; j < tmpTransToOptBtn.childCount; j++)
            {
                // Unity's Destroy takes effect at the end of the frame, so childCount and GetChild
                // stay stable during this loop.
                GameObject tmpChild = tmpTransToOptBtn.GetChild(j).gameObject;
                if (tmpChild.name != "fundNum")
                    GameObject.Destroy(tmpChild);
            }

            Transform tmpgold = tmpTransToOptBtn.FindChild("fundNum");
            // Region number: 0 or 1 uses the first price list in rmb, 2 uses NT$, 3 uses HK$, 4
            // uses S$, and any other value keeps the defaults from the next two lines. For
            // example, region 3 and item 1 show 118 with the HK$ sprite.
            int cost = MainScripts.playDataManage.company.companyInfo.area;

            string showPalyMoney = ChinaPurCost[i].ToString();
            string showPalyForm = "rmb";
            if (cost <= 1)
            {
                showPalyMoney = ChinaPurCost[i].ToString();
                showPalyForm = "rmb";
            }
            else if (cost == 2)
            {
                showPalyMoney = TaiWanPurCost[i].ToString();
                showPalyForm = "NT$";
            }
            else if (cost == 3)
            {
                showPalyMoney = HongKongPurCost[i].ToString();
                showPalyForm = "HK$";
            }
            else if (cost == 4)
            {
                showPalyMoney = SingPurCost[i].ToString();
                showPalyForm = "S$";
            }
            // The currency label is a sprite whose name is the currency code, resized to its
            // native size and then scaled to 0.8.
            m_PurchaseJewelPane.transform.FindChild("contents/items/JewelItem" + i + "/buyPowerBtn/num1").GetComponent<UISprite>().spriteName = showPalyForm;
            m_PurchaseJewelPane.transform.FindChild("contents/items/JewelItem" + i + "/buyPowerBtn/num1").GetComponent<UISprite>().MakePixelPerfect();
            m_PurchaseJewelPane.transform.FindChild("contents/items/JewelItem" + i + "/buyPowerBtn/num1").transform.localScale = new Vector3(0.8f, 0.8f, 0);
            // Draws the price string as number images; the float prices turn into strings such as
            // "18.98".
            ToolSet.setTextNumToPicture(tmpgold.gameObject, showPalyMoney, 15);
        }
    }

    /// <summary>
    /// 打开区域检查
    /// </summary>
    public void OpenPayCheckArea()
    {
        // Region 0 means the server has not sent a region. Outside the App Store platform, the
        // client sets region 1 in both the read data and the player's company data, then reports
        // it. The App Store platform keeps 0, which the price display treats like 1.
        if (ClientSocketData.companyData.companyInfo_Read.area == 0)
        {
            if (ClientSocketData.platform != PlatformType.APPSTORE)
            {
                int tmpArea = 1;
                ClientSocketData.companyData.companyInfo_Read.area = (byte)tmpArea;
                MainScripts.playDataManage.company.companyInfo.area = (byte)tmpArea;
                Debug.Log("area:" + tmpArea);
                SendDowanLoad((byte)tmpArea);
            }
        }
    }
    /// <summary>
    /// 服务器未下发地区号  检查  并重新发送
    /// </summary>
    public void CheckArea()
    {
        if (ClientSocketData.companyData.companyInfo_Read.area == 0)
        {
            if (ClientSocketData.platform != PlatformType.APPSTORE)
            {
                ClientSocketData.companyData.companyInfo_Read.area = 1;
                MainScripts.playDataManage.company.companyInfo.area = 1;
                SendDowanLoad(1);
            }
        }
    }

    /// <summary>
    /// Stores the region in the outgoing download-address message and sends it on the game TCP
    /// connection. Values of 5 and up are sent as 1, so an area of 7 goes out as 1.
    /// </summary>
    public void SendDowanLoad(byte area)
    {
        if (area >= 5)
            area = 1;
        ClientSocketData.companyData.downloadAddress_Write.area = area;
        ClientSocketData.companyData.downloadAddress_Write.send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);
    }

    //充值钻石
    public void PurchaseJewelBtnClick(int idx)
    {
        // Platforms without a case here start no purchase.
        switch (ClientSocketData.platform)
        {
            case PlatformType.APPSTORE:
                AppStore.SetBuyAppstore(idx);
                break;
            case PlatformType.Android_91:
                StartPay_91(idx);
                break;
            case PlatformType.Android_360:
                StartPay_360(idx);
                break;
            case PlatformType.Android_Yijie:   //易接 SDK
                StartPay_Android_Yijie(idx);
                break;
        }
    }
    /// <summary>
    /// Sends an order id, and the button index as wingNum, to the server through the store-purchase
    /// message.
    /// </summary>
    public void SendPayStrOrderId(string strOrderId, int wingNum)
    {
        Company_Data.BuyAppstore_Write buyAppstorewrite = ClientSocketData.companyData.appstreBuy_Write;
        buyAppstorewrite.orderNumber = strOrderId;
        Debug.Log("strOrderId:" + strOrderId);
        buyAppstorewrite.wingNum = wingNum;
        Debug.Log("wingNum:" + wingNum);
        buyAppstorewrite.send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);
    }
    /// <summary>
    /// Counts the seconds from 1970-01-01, converted to local time, up to the given time, truncated
    /// to int. A time equal to that local midnight gives 0.
    /// </summary>
    public static int ConvertDateTimeInt(System.DateTime time)
    {
        System.DateTime currentTime = new System.DateTime();
        currentTime = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        return (int)(time - currentTime).TotalSeconds;
    }
    //关闭购买钻石界面
    public void PurchaseJewelPanelCloseClick()
    {
        // Setting the field to null makes the next open load a fresh panel.
        LoadingResourceType.DestoryObject(m_PurchaseJewelPane);
        m_PurchaseJewelPane = null;
         // The role effect comes back only while the first-pay result is below 2.
         MainScripts.GetAnchor.GetComponent<WelfareViewHandle>().showPayRoleEffect(ClientSocketData.welfare_Data.firstPay_Read.result < 2);
       
    }
    //随便出发到一个按钮关闭
    private void PurchasePowerBtnClick(int idx)
    {
        PurchaseJewelPanelCloseClick();
    }
    #region Appstore
    /// <summary>
    /// 购买成功
    /// </summary>
    public void BuyAppstoreComplate()
    {
        // The stored order is removed whatever the result, and the success window only appears for
        // result 0.
        AppstroeOrderManger.Instance.Remove(AppStore.Receipent);
        if (ClientSocketData.companyData.appstreBuy_Read.result == 0)
        {
            StartCoroutine(MainScripts.GetAnchor.GetComponent<NewsHandle>().CreateWindWorlds("充值成功", true, null, null));
        }
    }

    public void BuyAndroidComplate()
    {
        // The server echoes the order string, which is the key used to drop the matching locally
        // kept Android order.
        string order = ClientSocketData.companyData.buyAndroidPay_Read.order;
        AndroidOrderManger.Instance.Remove(order);
        if (ClientSocketData.companyData.buyAndroidPay_Read.result == 0)
        {
            StartCoroutine(MainScripts.GetAnchor.GetComponent<NewsHandle>().CreateWindWorlds("充值成功", true, null, null));
        }
    }
    /// <summary>
    /// 补发用
    /// </summary>
    public void SupplementReceipent()
    {
        // Finds a kept order by the company name; when one is found, it asks the native side again
        // to deliver its goods.
        AndroidOrder.AndroidOrderUnit unit = AndroidOrderManger.Instance.GetUnitByName(ClientSocketData.companyData.companyInfo_Read.companyName);
        if (unit != null)
        {
            AndroidTool.NotificationgGetGood(unit._order, unit._goodId);
        }
    }

    public void ReturnPPsdkPayResult()
    {
        string strRechargeId = ClientSocketData.companyData.ppSDKRecharge_Read.payNOId.ToString();
        int iServerId = ClientSocketData.companyData.ppSDKRecharge_Read.serverId;
        int iPayNum = ClientSocketData.companyData.ppSDKRecharge_Read.payNum;

        string goodName = "钻石";
        // Only the six diamond and VIP price values are matched; any other pay amount keeps the
        // generic name. The result is only written to the log.
        switch (iPayNum)
        {
            case Android_Price_Diamond1:
                goodName = "钻石100";
                break;
            case Android_Price_diamond2:
                goodName = "钻石1100";
                break;
            case Android_Price_diamond3:
                goodName = "钻石6000";
                break;
            case Android_Price_vip1:
                goodName = "VIP1";
                break;
            case Android_Price_vip2:
                goodName = "VIP2";
                break;
            case Android_Price_vip3:
                goodName = "VIP3";
                break;
        }
        Debug.LogError("payNum:" + iPayNum + "payNOId:" + strRechargeId + "goodName:" + goodName + "MainScripts.playDataManage.company.companyInfo.m_CompanyId:" + MainScripts.playDataManage.company.companyInfo.m_CompanyId + "serverId:" + iServerId);
    }
    #endregion

    #region 360
    private void StartPay_360(int idx)
    {
        string goodName = "钻石";
        // The button index is matched against the price constants, so 10 gives "钻石100", 100 gives
        // "钻石1100", and any unlisted index keeps "钻石".
        switch (idx)
        {
            case Android_Price_Diamond1:
                goodName = "钻石100";
                break;
            case Android_Price_diamond2:
                goodName = "钻石1100";
                break;
            case Android_Price_diamond3:
                goodName = "钻石6000";
                break;
            case Android_Price_vip1:
                goodName = "Vip1";
                break;
            case Android_Price_vip2:
                goodName = "Vip2";
                break;
            case Android_Price_vip3:
                goodName = "Vip3";
                break;
        }
        int iUseId = MainScripts.GetAnchor.GetComponent<UIGameLoginHandle>().playerInfo.serverId;
        // Order id: index, route tag, then seconds from ConvertDateTimeInt. For example, index 10
        // gives "10_Android360_" followed by the seconds.
        string orderId = idx + "_Android360_" + ConvertDateTimeInt(DateTime.Now);
        // The player's serverId is passed as the last argument.
        AndroidAgent.startPay(idx, Android_Price_Diamond1, goodName, orderId, iUseId.ToString());
    }
    #endregion
    #region Android_Yijie SDK
    private void StartPay_Android_Yijie(int idx)
    {
        // Indexes outside 0 to 7 match no case, so the name stays "钻石", the product id stays empty
        // and the price stays 0.
        PurchaseJewelHandle.payProductName name = (PurchaseJewelHandle.payProductName)idx;
        string goodName = "钻石";
        string goodNameAndId = string.Empty;
        int price = 0;
        switch (name)
        {
            case PurchaseJewelHandle.payProductName.diamond1:
                goodName = "钻石100";
                goodNameAndId = diamond1;
                price = Android_Price_Diamond1;
                break;
            case PurchaseJewelHandle.payProductName.diamond2:
                goodName = "钻石1100";
                goodNameAndId = diamond2;
                price = Android_Price_diamond2;
                break;
            case PurchaseJewelHandle.payProductName.diamond3:
                goodName = "钻石6000";
                goodNameAndId = diamond3;
                price = Android_Price_diamond3;
                break;
            case PurchaseJewelHandle.payProductName.vip1:
                goodName = "Vip1";
                goodNameAndId = vip1;
                price = Android_Price_vip1;
                break;
            case PurchaseJewelHandle.payProductName.vip2:
                goodName = "Vip2";
                goodNameAndId = vip2;
                price = Android_Price_vip2;
                break;
            case PurchaseJewelHandle.payProductName.vip3:
                goodName = "Vip3";
                goodNameAndId = vip3;
                price = Android_Price_vip3;
                break;
            case PurchaseJewelHandle.payProductName.superGift:
                goodName = "超级大礼包";
                goodNameAndId = superGift;
                price = Android_Price_vip1;
                break;
            case PurchaseJewelHandle.payProductName.secretGift:
                goodName = "神秘大礼包";
                goodNameAndId = secretGift;
                price = Android_Price_secretGift;
                break;
        }
        PlayerInfo playerInfo = MainScripts.GetAnchor.GetComponent<UIGameLoginHandle>().playerInfo;
        // Default order id is Sdk_serverId_productId; for instance, serverId 3 and index 3 end in
        // "_3_vip1".
        string orderId = playerInfo.Sdk + "_" + playerInfo.serverId+"_"+ goodNameAndId;
        // One channel case rebuilds the same default; the other uses playAccount in place of Sdk.
        switch (ClientSocketData.channel)
        {
            case Channel.XIAOMI_Net:
                orderId = playerInfo.Sdk + "_" + playerInfo.serverId + "_" + goodNameAndId;
                break;
            case Channel.HUAWEI:
                orderId = playerInfo.playAccount + "_" + playerInfo.serverId + "_" + goodNameAndId;
                break;
        }
        Debug.LogError("pay orderId :" + orderId);
        // The raw index, product id, display name, price and order id all go to the native pay
        // call.
        AndroidTool.Pay(idx, goodNameAndId, goodName, price, orderId);
    }
    #endregion
    #region 91
    private void StartPay_91(int idx)
    {
        string goodName = "钻石";
        // As on the 360 route, the index is matched against the price constants to choose the
        // display name.
        switch (idx)
        {
            case Android_Price_Diamond1:
                goodName = "钻石100";
                break;
            case Android_Price_diamond2:
                goodName = "钻石1100";
                break;
            case Android_Price_diamond3:
                goodName = "钻石6000";
                break;
            case Android_Price_vip1:
                goodName = "Vip1";
                break;
            case Android_Price_vip2:
                goodName = "Vip2";
                break;
            case Android_Price_vip3:
                goodName = "Vip3";
                break;
        }
        // Order id format is index, "_Android91_", then seconds since the local epoch.
        string orderId = idx + "_Android91_" + ConvertDateTimeInt(DateTime.Now);
        AndroidAgent.startPay(idx, Android_Price_Diamond1, goodName, orderId, "none");
        // Unlike the 360 route, this route also reports the order id to the server right away,
        // with the index as wingNum.
        SendPayStrOrderId(orderId, idx);
    }
    #endregion
}
