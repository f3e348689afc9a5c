/*
 * Fetches the announcement over HTTP and parses the reply. GetNoticeDate starts
 * ClientAsyncHttp.Post as a coroutine on the anchor's LoadingAssetBundle component. It posts the
 * form that GetKeyValueDate builds from the channel id, a time value and an MD5 sign over both.
 * The callback's string can then be turned into a NoticeCallBack by GetNoticeCallBack.
 */
using System;
using System.Text;
using System.IO;
using System.Security.Cryptography;

using UnityEngine;


public class NoticeHandle : MonoBehaviour
{
    /// <summary>
    /// The notice form is posted here; being public and static, it can be changed before
    /// GetNoticeDate runs.
    /// </summary>
    public static string url = "http://203.0.113.10/api.php";

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }




   


    /// <summary>
    /// 获取公告数据
    /// </summary>
    public static void GetNoticeDate(Action<ClientAsyncHttp.callBackState, string> callBack)
    {

        NoticePostDate noticePostDate = new NoticePostDate(1);
        string date = JsonUtility.ToJson(noticePostDate);
        //把表单POST到公告地址，完成后回调(Anchor上下载资源的脚本跑这个协程)
        MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().StartCoroutine(ClientAsyncHttp.Post(url, GetKeyValueDate(), callBack));
    }

    public static WWWForm GetKeyValueDate()
    {

        string date = JsonUtility.ToJson(new NoticeCallBack());
        Debug.Log(date);
        HttpKeyVauleList httpKeyVauleList = new HttpKeyVauleList();

        int channelId = 1;
        // APPSTORE and any unlisted channel keep the initial 1, the same id as XIAOMI_Net; OPPO,
        // for example, gives 2 and Change_360 gives 9.
        switch (ClientSocketData.channel)
        {
            case Channel.APPSTORE:
                break;
            case Channel.XIAOMI_Net:
                channelId = 1;
                break;
            case Channel.OPPO:
                channelId = 2;
                break;
            case Channel.VIVO:
                channelId = 3;
                break;
            case Channel.JINLI:
                channelId = 4;
                break;
            case Channel.UC:
                channelId = 5;
                break;
            case Channel.XIAOMI_SINGEL:
                channelId = 6;
                break;
            case Channel.HUAWEI:
                channelId = 7;
                break;
            case Channel.Change_4399:
                channelId = 8;
                break;
            case Channel.Change_360:
                channelId = 9;
                break;
            default:
                break;
        }

        int time = (int)CommonFunction.ConvertDateTimeToInt(DateTime.Now);
        httpKeyVauleList.Add("channel_id", channelId);
        httpKeyVauleList.Add("func", "getNotice");
        httpKeyVauleList.Add("time", time);

        // The signed string follows whatever order SortByKey leaves in keyValueList, so every pair
        // must be added before this call.
        httpKeyVauleList.SortByKey();

        string messageLink = string.Empty;

        for (int i = 0; i < httpKeyVauleList.keyValueList.Count; i++)
        {
            messageLink += httpKeyVauleList.keyValueList[i].key + "=" + httpKeyVauleList.keyValueList[i].value + "&";
        }
        // The key follows the final & with no name of its own, so pairs a=1 and b=2 with key K
        // hash as a=1&b=2&K.
        messageLink += (ClientAsyncHttp.key);

        messageLink = MD5Encrypt32(messageLink);

        Debug.Log("md5:" + messageLink);

        // The form repeats the three signed values; changing one here but not in the list above
        // leaves sign computed over other values.
        WWWForm form = new WWWForm();
                               
        form.AddField("channel_id",channelId );
        form.AddField("func","getNotice");
        form.AddField("time", time);
        form.AddField("sign", messageLink);

        return form;
    }

    /// <summary>
    /// Writes each of the 16 MD5 digest bytes as two lowercase hex digits, so the result is always
    /// 32 characters.
    /// </summary>
    public static string MD5Encrypt32(string password)
    {
        string cl = password;
        string pwd = string.Empty;
        System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create();//实例化一个md5对像
        // 加密后是一个字节类型的数组，这里要注意编码UTF8/Unicode等的选择　
        byte[] s = md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(cl));
        for (int i = 0; i < s.Length; i++)
        {
            // 将得到的字符串使用十六进制类型格式。格式后的字符是小写的字母，如果使用大写（X）则格式后的字符是大写字符 
            pwd = pwd + s[i].ToString("x2");

        }
        Debug.Log(pwd.Length);
        return pwd;

    }



    /// <summary>
    /// 解析公告的回调
    /// </summary>
    public static NoticeCallBack GetNoticeCallBack(string json)
    {
       // JsonUtility matches fields by name, and the nested result is filled only because Result
       // is marked Serializable.
       NoticeCallBack postDate = JsonUtility.FromJson<NoticeCallBack>(json);
       
        return postDate;
    }

    public class NoticePostDate
    {
        public int channel_id;
        public string func = "getNotice";
        public int time = 1497980533;
        public string sign = "YOUR_SIGN";

        public NoticePostDate(int channelId)
        {
            channel_id = channelId;
        }
    }
}




public class NoticeCallBack
{
    public string func;
    public int code;
    public int time;
    public Result result = new Result();

    [Serializable]
    public class Result
    {
        public string content;
        public string status;
    }
}
