/*
 * Runs the share-for-reward panel: the player shares, the server confirms, and a free draw then
 * reveals a staff card. OpenRewardShare loads the panel when none is held, shows the mask and sets
 * the buttons from the server's share state: 0 shows share, 1 shows lottery, and any other value
 * hides both. ClickShare sets isShare, so ShareSuccess sends share event 1 at most once per click,
 * while the lottery button sends event 2. ShareEventHandle reacts to the server result: 1 switches
 * to the lottery button, and values above 2 are used as a staff id for the card-flip reveal.
 */
using UnityEngine;
using System.Collections;

public class RewardShareHandle : MonoBehaviour {
    GameObject RewardShare;
    /// <summary>
    /// Set by ClickShare and cleared by ShareSuccess, so only a share started from this panel
    /// triggers the reward request.
    /// </summary>
    public bool isShare = false;		        // 是否分享
	
	// Update is called once per frame
	void Update () {
	}

    //===============分享奖励==============//
    public void OpenRewardShare()
    {
        if (RewardShare == null)
        {
            LoadingResourceType.GetResourceLoad(out RewardShare, "Windows/Welfare/RewardShare", MainScripts.GetAnchor.transform, true);
        }
        MainScripts.GetAnchor.GetComponent<MainViewHandle>().ShowMask();
        UpdateRewardSharePanel();
    }
    void UpdateRewardSharePanel()     //更新界面
    {
        Transform share = RewardShare.transform.FindChild("Button/share");
        Transform lottery = RewardShare.transform.FindChild("Button/lottery");
        if (ClientSocketData.welfare_Data.shareState_Read.m_state == 0)
        {
            share.gameObject.SetActive(true);
            lottery.gameObject.SetActive(false);
        }
        else if (ClientSocketData.welfare_Data.shareState_Read.m_state == 1)
        {
            share.gameObject.SetActive(false);
            lottery.gameObject.SetActive(true);
        }
        else
        {
            share.gameObject.SetActive(false);
            lottery.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Pairs with OpenRewardShare: destroys the panel and removes the mask that was shown on
    /// opening.
    /// </summary>
    void CloseRewardShare()
    {
        LoadingResourceType.DestoryObject(RewardShare);
        MainScripts.GetAnchor.GetComponent<MainViewHandle>().closeMask();
    }
    void ClickShare()                               //点击分享
    {
        isShare = true;
        MainScripts.GetAnchor.GetComponent<Share>().OpenShareView(17);
    }
    //分享成功
    public void ShareSuccess()
    {
        // Resetting isShare before handling means repeated success callbacks after a single click
        // send event 1 only once.
        if (isShare)
        {
            isShare = false;
            ShareSuccessHandle();
        }
    }
    void ClickLottery()                            //点击免费抽奖
    {
        SendShareEvent(2);
    }
    void ShareSuccessHandle()
    {
            MainScripts.GetAnchor.GetComponent<Share>().CloseShareView();
            SendShareEvent(1);
    }
    void SendShareEvent(byte type)
    {
        ClientSocketData.welfare_Data.shareEvent_Write.type = type;
        ClientSocketData.welfare_Data.shareEvent_Write.Send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);
    }

    /// <summary>
    /// The same reslut value that passed the check above 2 is read as the staff id. The card back
    /// spins for two seconds, then is hidden and the card shown, and only after that is the effect
    /// loaded under the card.
    /// </summary>
    IEnumerator PlayLettoryCard()
    {
        int staffid = ClientSocketData.welfare_Data.shareEvent_Read.reslut;
        Transform staffTran = RewardShare.transform.FindChild("staff/staff");
        MainScripts.GetAnchor.GetComponent<StaffRecruitment>().UpdateStaffCard(staffid, staffTran);
        RewardShare.transform.FindChild("staff/bg").GetComponent<TweenRotation>().enabled = true;
        yield return new WaitForSeconds(2);
        RewardShare.transform.FindChild("staff/bg").gameObject.SetActive(false);
        staffTran.gameObject.SetActive(true);
        StartCoroutine(LoadStaffEffect("effect1023", Vector3.zero,staffTran.transform));

    }

    IEnumerator LoadStaffEffect(string name, Vector3 pos, Transform  parter)
    {
        yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", name, Resource_Type.Resource_Effect));
        GameObject ChickEffect = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject(name, parter, Resource_Type.Resource_Effect, true);
        ChickEffect.transform.localPosition = pos;
        ChickEffect.transform.localScale = new Vector3(1, 1, 1);
    }
    // 读取数据 ---分享状态
    public void ShareStateHandle()
    {
    }
    // 读取数据 ---分享结果
    public void ShareEventHandle()
    {
        // Result 0 is ignored, and so is 2, which matches neither branch. 1 means the share was
        // accepted, and anything above 2 is a staff id to reveal; for example, reslut 1005 flips
        // to that staff card. Nothing happens while no panel is held.
        if (ClientSocketData.welfare_Data.shareEvent_Read.reslut == 0)
        {
            return;
        }
        if (RewardShare == null)
        {
            return;
        }
        Transform share = RewardShare.transform.FindChild("Button/share");
        Transform lottery = RewardShare.transform.FindChild("Button/lottery");
        if (ClientSocketData.welfare_Data.shareEvent_Read.reslut == 1)
        {
            share.gameObject.SetActive(false);
            lottery.gameObject.SetActive(true);
        }
        else if (ClientSocketData.welfare_Data.shareEvent_Read.reslut > 2)
        {
            share.gameObject.SetActive(false);
            lottery.gameObject.SetActive(false);
            StartCoroutine(PlayLettoryCard());
        }
    }
}
