// Stand-in for the Android platform bridges (AndroidAgent: 91/360 pay, 360 id, Weibo/WeChat share; AndroidTool: Yijie pay) and their order book (AndroidOrderManger, AndroidOrder): no payment goes through, so no order is ever held.
using UnityEngine;

public class AndroidAgent
{
    ///<summary>would open the 91/360 pay screen; here no purchase goes through and nothing calls back</summary>
    public static void startPay(int idx, int price, string goodName, string orderId, string userId)
    {
        Debug.Log("AndroidAgent.startPay " + idx + " " + price + " " + goodName + " " + orderId + " " + userId + ": unpaid");
    }

    public static void Set360Id(string qid, string buyCallBack) { Debug.Log("AndroidAgent.Set360Id " + qid + " " + buyCallBack); }

    ///<summary>the last share handed to the platform ("WeiBo: text" or "Weixin: text url"); the SDK's answer, ShareResult "1" (shared), comes back at once</summary>
    public static string lastShare;

    public static void ShareWeiBo(string description) { lastShare = "WeiBo: " + description; Debug.Log("AndroidAgent.ShareWeiBo " + description); Shared(); }

    public static void ShareWeixin(string description, string url) { lastShare = "Weixin: " + description + " " + url; Debug.Log("AndroidAgent.ShareWeixin " + description + " " + url); Shared(); }

    ///<summary>the platform's answer once shared: UnitySendMessage("Anchor", "ShareResult", "1") to the object that holds Share</summary>
    static void Shared() { GameObject.Find("Anchor").SendMessage("ShareResult", "1", SendMessageOptions.DontRequireReceiver); }
}

public class AndroidTool
{
    ///<summary>the last purchase handed to the pay screen ("goodId goodName price orderId")</summary>
    public static string lastPay;

    ///<summary>would open the Yijie pay screen; here no purchase goes through and nothing calls back</summary>
    public static void Pay(int idx, string goodId, string goodName, int price, string orderId)
    {
        lastPay = goodId + " " + goodName + " " + price + " " + orderId;
        Debug.Log("AndroidTool.Pay " + idx + " " + goodId + " " + goodName + " " + price + " " + orderId + ": unpaid");
    }

    ///<summary>tells the SDK that the goods of a paid order were handed out</summary>
    public static void NotificationgGetGood(string order, string goodId) { Debug.Log("AndroidTool.NotificationgGetGood " + order + " " + goodId); }
}

public class AndroidOrder
{
    ///<summary>a paid order whose goods are still to be handed out</summary>
    public class AndroidOrderUnit
    {
        public string _order;
        public string _goodId;
    }
}

///<summary>the paid orders kept until the server has credited them; nothing is paid here, so it holds none</summary>
public class AndroidOrderManger
{
    public static readonly AndroidOrderManger Instance = new AndroidOrderManger();

    ///<summary>the paid order of that company still to be credited: none</summary>
    public AndroidOrder.AndroidOrderUnit GetUnitByName(string name) { return null; }

    public void Remove(string order) { }
}
