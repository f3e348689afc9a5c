using UnityEngine;
using System.Collections;
using System.Runtime.InteropServices;
/// <summary>
/// 分享
/// </summary>
public class Share : MonoBehaviour {

    public enum ShareType{
        InviteFriend=0,//邀请好友
        SeniorStaff=1,//金牌员工招聘
        GoldStaff=2,//白金员工招聘
        PlatinicStaff = 3,//砖石招聘员工
        HalfMillionSalas = 4,//收入达到50万
        OneMillionSalas = 5,//收入达到100万
        FiveMillionSalas = 6,//收入达到500万
        TenMillionSalas = 7,//收入达到1000万

        Competetion = 8,//游戏竞赛
        PlatinicGame = 9,//白金主厨游戏
        ChefGame = 10,//主厨游戏
        GodGame = 11,//大厨游戏

        Queue = 12,//厨具制造队列
        Rank = 13,//龙虎榜
    }

	//非分享弹窗
	GameObject m_invitePanel;

    //分享
    [DllImport("__Internal")]
    private static extern void _SinaShare(string description);

    [DllImport("__Internal")]
    private static extern void _WeChatShare(string title, string description, string url);


    // Use this for initialization
    void Start() {

    }


	public void OpenShareView(int id)
	{
		if (m_invitePanel == null)
		{
			LoadingResourceType.GetResourceLoad(out m_invitePanel, "Windows/Share/SharePanel", MainScripts.GetAnchor.transform, true);
		}
		//微信、微博按钮分享这一条(WeChateShareById、SinaShareById)
		m_invitePanel.transform.FindChild("WeChat").GetComponent<UIGameButtonMessage>().index = id;
		m_invitePanel.transform.FindChild("Sina").GetComponent<UIGameButtonMessage>().index = id;
	}


    int shareType;
  
    //分享到新浪
    private void SinaShare() 
    {
        string temp = MainScripts.GetDataBase.share[shareType].m_description2;
        if (shareType == 1)
        {
            temp = temp.Replace("%C", ClientSocketData.friend_Data.inviteCode_Read.inviteCode.ToString());
        }
        
        string description = temp;
        Debug.Log("description = " + description);
        string url = ClientSocketData.downLoadLink;//现在先不做处理
#if UNITY_IPHONE
            _SinaShare(description);
#endif
#if UNITY_ANDROID
		AndroidAgent.ShareWeiBo (description);
#endif
    }
    /// <summary>
    /// 分享到微信
    /// </summary>
    private void WeChatShare() 
    {
        string temp = MainScripts.GetDataBase.share[shareType].m_description1;
        if (shareType == 1)
        {
            temp = temp.Replace("%C", ClientSocketData.friend_Data.inviteCode_Read.inviteCode.ToString());
        }

        string description = temp;
        Debug.Log("description = " + description);
        string url = ClientSocketData.downLoadLink;
#if UNITY_IPHONE      
        _WeChatShare("", description, url);
#endif
#if UNITY_ANDROID
		AndroidAgent.ShareWeixin (description,url);
#endif
    }

    public  void WeChateShareById( int id)
    {
        shareType = id;
        WeChatShare();     
    }
    public  void SinaShareById(int id)
    {
        shareType = id;
        SinaShare();     
    }
    public void CloseShareView() {
		if (m_invitePanel != null) {
			LoadingResourceType.DestoryObject(m_invitePanel);
		}
	}


    //获取分享文件结果,status为0失败,1成功
    private void ShareResult(string status)
    {
        if (status == "0")
        {
            print("share fail :");
        }
        else  if (status == "1")
        {
            MainScripts.GetAnchor.GetComponent<RewardShareHandle>().ShareSuccess();
            print("share succuss :");
        }
    }
}
