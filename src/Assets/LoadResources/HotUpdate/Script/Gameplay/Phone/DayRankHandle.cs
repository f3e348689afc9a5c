/*
 * Manages the daily ranking panel. OpenRankDay loads the panel once, shows the main view mask and
 * sends a day-rank request to the server. UpdateDayRankPanel builds the list rows, the player's
 * own row and the top entries from ClientSocketData.rankData.playerRankDay_Read, looking up each
 * rank's rewards in the dailyrank table. DayRankClick hides the panel and opens
 * PlayerDetailInfoHandle with the day-rank index; closing that view calls ShowDayRank to bring
 * this panel back. CloseDayRank destroys the panel and clears the field, so the next open loads it
 * again.
 */
using UnityEngine;
using System.Collections;

public class DayRankHandle : MonoBehaviour {

    /// <summary>
    /// The loaded panel, or null when none is open; UpdateDayRankPanel and ShowDayRank do nothing
    /// while it is null.
    /// </summary>
    private GameObject m_dayRank;

    #region function
    void Start()
    {
    }
    /// <summary>
    /// Runs as a coroutine because the bundle path waits for the download before instantiating the
    /// panel.
    /// </summary>
    public IEnumerator OpenRankDay()
    {
        if (m_dayRank == null)
        {
            if (MainScripts.isEditor)
            {
                LoadingResourceType.GetResourceLoad(out m_dayRank, "Windows/DayRank/DayRankPanel", MainScripts.GetAnchor.transform, true);
            }
            else
            {
                yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("", "DayRankPanel", Resource_Type.Resource_Windows));
                m_dayRank = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("DayRankPanel", MainScripts.GetAnchor.transform, Resource_Type.Resource_Windows, true);
            }

        }
        // The mask is shown on every open; CloseDayRank removes it.
        MainScripts.GetAnchor.GetComponent<MainViewHandle>().ShowMask();
        ClientSocketData.rankData.playerRankDay_Write.Send((int)CLIENT_TO_SERVER.C2C_RANK,
                            (int)Unit_Rank.EWRITE_PLAYER_RANK_DAY,
                            ClientSocketData.clientTcp_Game.clientTcp.writeCache);
    }

    public void UpdateDayRankPanel()
    {
        // Returns early when the panel is closed or no rank list has been read, so a call at those
        // times has no effect.
        if (m_dayRank == null) return;
        Rank_Data.PlayerRankDay_Read read = ClientSocketData.rankData.playerRankDay_Read;
        if (read.playerRankDayList == null) return;
        // Every row is a clone of this prefab, loaded from Resources on both editor and bundle
        // builds.
        GameObject itemModel = Resources.Load("Windows/DayRank/dayRankItem") as GameObject;
        Transform rankList = m_dayRank.transform.FindChild("rankList");
        int len = read.playerRankDayList.Count;
        int myRank = -1;
        // Used only to highlight the player's own row in the list.
        int myPlayId = MainScripts.GetAnchor.GetComponent<UIGameLoginHandle>().playerInfo.nRoleId;
        myRank = read.myRank;

        int beginRank = 0;
        int allRank = read.allRank;
        // beginRank offsets the displayed rank numbers. A myRank of 0 with sales uses allRank
        // minus 50, a rank above 50 uses myRank minus 50, and otherwise numbering starts at 1. For
        // example, myRank 73 gives beginRank 23, so the first row shows rank 24.
        if (myRank == 0)
        {
            if (read.myGameScale > 0)
            {
                beginRank = allRank - 50;
            }
            else
            {
                beginRank = 0;
            }
        }
        else if (myRank > 50)
        {
            beginRank = myRank - 50;
        }
        else
        {
            beginRank = 0;
        }

        for (int i = 0; i < len; i++)
        {

            Rank_Data.PlayerRankDayTemplate template = read.playerRankDayList[i];
            GameObject tempObj = GameObject.Instantiate(itemModel) as GameObject;
            tempObj.transform.parent = rankList;
            // Rows step 62 units down from y -110.
            tempObj.transform.localPosition = new Vector3(0, i * -62 - 110, 0);
            tempObj.transform.localScale = Vector3.one;
            int thisRank = i + 1 + beginRank;
            //排名


            string rank = thisRank < 10 ? "0" + thisRank : thisRank.ToString();
            // Ranks below 10 get a leading zero, so rank 7 shows as "07".
            tempObj.transform.FindChild("rank/rank").GetComponent<UILabel>().text = rank.ToString();

            // The first three ranks show a medal icon whose sprite name ends in the rank number.
            if (thisRank <= 3)
            {
                tempObj.transform.FindChild("rank/topIcon").gameObject.SetActive(true);
                tempObj.transform.FindChild("rank/topIcon").GetComponent<UISprite>().spriteName = "7_icon_no." + (thisRank);
            }
            //名字
            tempObj.transform.FindChild("gameName/gameName").GetComponent<UILabel>().text = template.gameName;

            //奖励
            int cash = 0;
            int diamond = 0;
            // Ranks missing from the dailyrank table show zero rewards.
            if (MainScripts.GetDataBase.dailyrank.ContainsKey(thisRank))
            {
                cash = MainScripts.GetDataBase.dailyrank[thisRank].m_cash;
                diamond = MainScripts.GetDataBase.dailyrank[thisRank].m_diamond;
            }
            tempObj.transform.FindChild("rew/rew1/num").GetComponent<UILabel>().text = "X" + diamond;
            tempObj.transform.FindChild("rew/rew2/num").GetComponent<UILabel>().text = "X" + CommonFunction.ResourceToStr(cash);
            //公司
            tempObj.transform.FindChild("companyName/companyName").GetComponent<UILabel>().text = template.companyName;

            //销量
            tempObj.transform.FindChild("sales/sales").GetComponent<UILabel>().text = template.salas.ToString();

            string pingji = string.Empty;
            // Grades other than S, A, B and C leave the grade label empty.
            switch ((SelectChannelHandle.ChannelGrade)template.grade)
            {
                case SelectChannelHandle.ChannelGrade.Grade_S:
                    pingji = "S级";
                    break;
                case SelectChannelHandle.ChannelGrade.Grade_A:
                    pingji = "A级";
                    break;
                case SelectChannelHandle.ChannelGrade.Grade_B:
                    pingji = "B级";
                    break;
                case SelectChannelHandle.ChannelGrade.Grade_C:
                    pingji = "C级";
                    break;

            }
            tempObj.transform.FindChild("sales/pingji").GetComponent<UILabel>().text = pingji;

            //是否会员
            bool isVip = template.isVip > 0 ? true : false;
            // Any positive isVip value shows the icon, but only 12, 30 and 45 pick a sprite; other
            // positive values leave the sprite name empty.
            tempObj.transform.FindChild("isVip").gameObject.SetActive(isVip);
            int isVipNum = 0;
            string spVip = string.Empty;
            switch (template.isVip)
            {
                case 12:
                    spVip = "icon9031";
                    break;
                case 30:
                    spVip = "icon9032";
                    break;
                case 45:
                    spVip = "icon9033";
                    break;
            }
            tempObj.transform.FindChild("isVip").GetComponent<UISprite>().spriteName = spVip;

            //指定ID
            tempObj.GetComponent<UIGameButtonMessage>().index = template.playId;
            // Each row's button index holds that row's player id, and the row matching the
            // logged-in player's role id gets a different background.
            if (template.playId == myPlayId)
            {
                tempObj.transform.FindChild("bg").GetComponent<UISprite>().spriteName = "y_frame_title3";
                
            }
            
        }
        #region
        myRank = read.myRank;
        //自己的排名
        Transform myData = m_dayRank.transform.FindChild("mySale");
        // With no sales, the own row shows the unranked text, dashes for name, sales and company,
        // and hides the reward group.
        if (read.myGameScale > 0)
        {
            string comName = MainScripts.playDataManage.company.companyInfo.m_CompanyName;
            // A positive rank shows the rank, rewards and company name; a rank of 0 with sales
            // shows the unranked text and hides the rewards.
            if (myRank > 0)
            {
                if (myRank <= 3)
                {
                    myData.transform.FindChild("rank/topIcon").gameObject.SetActive(true);
                    myData.transform.FindChild("rank/topIcon").GetComponent<UISprite>().spriteName = "7_icon_no." + myRank;
                }
                string rank1 = myRank < 10 ? "0" + myRank : myRank.ToString();
                myData.transform.FindChild("rank/rank").GetComponent<UILabel>().text = rank1.ToString();
                int myCash = 0;
                int myDiamond = 0;
                if (MainScripts.GetDataBase.dailyrank.ContainsKey(myRank))
                {
                    myCash = MainScripts.GetDataBase.dailyrank[myRank].m_cash;
                    myDiamond = MainScripts.GetDataBase.dailyrank[myRank].m_diamond;
                }
                // Unlike the list rows, the diamond count here also goes through ResourceToStr.
                myData.transform.FindChild("rew/rew1/num").GetComponent<UILabel>().text = "X" + CommonFunction.ResourceToStr(myDiamond);
                myData.transform.FindChild("rew/rew2/num").GetComponent<UILabel>().text = "X" + CommonFunction.ResourceToStr(myCash);
                myData.transform.FindChild("companyName/companyName").GetComponent<UILabel>().text = comName;
            }
            else
            {
                myData.transform.FindChild("rank/rank").GetComponent<UILabel>().text = "未入榜";
                myData.transform.FindChild("rew").gameObject.SetActive(false);
            }
            myData.FindChild("gameName/gameName").GetComponent<UILabel>().text = read.myGameName;
            myData.FindChild("sales/sales").GetComponent<UILabel>().text = read.myGameScale.ToString();
        }
        else
        {
            myData.transform.FindChild("rank/rank").GetComponent<UILabel>().text = "未入榜";
            myData.FindChild("gameName/gameName").GetComponent<UILabel>().text = "-";
            myData.FindChild("sales/sales").GetComponent<UILabel>().text = "-";
            myData.transform.FindChild("rew").gameObject.SetActive(false);
            myData.transform.FindChild("companyName/companyName").GetComponent<UILabel>().text = "-";
        }
        #endregion
        #region Top3
        // Fills topRanklen entries into the children named top0, top1 and so on under TopThree,
        // activating each one.
        int topRankLen = read.topRanklen;
        for (int i = 0; i < topRankLen; i++)
        {
            Rank_Data.PlayerRankDayTopTemplate read1 = read.playerRankDayTopList[i];
            Transform rankTra = m_dayRank.transform.FindChild("TopThree/top" + i);
          
            rankTra.gameObject.SetActive(true);
            rankTra.FindChild("companyName").GetComponent<UILabel>().text = read1.companyName;
            // The VIP icon is activated for positive values; this loop does not deactivate it for
            // other values.
            if(read1.isVip > 0)
            {
                rankTra.FindChild("isVip").gameObject.SetActive(true);
            }
            string spVip = string.Empty;
            switch (read1.isVip)
            {
                case 12:
                    spVip = "icon9031";
                    break;
                case 30:
                    spVip = "icon9032";
                    break;
                case 45:
                    spVip = "icon9033";
                    break;
            }
            rankTra.FindChild("isVip").GetComponent<UISprite>().spriteName = spVip;
            // The company icon's sprite name is the icon number.
            rankTra.FindChild("companyIcon").GetComponent<UISprite>().spriteName = read1.icon.ToString();
            rankTra.FindChild("level/level").GetComponent<UILabel>().text = read1.lv.ToString();
        }
        #endregion
    }


    /// <summary>
    /// 公司查看点击
    /// </summary>
    /// <param name="playId"></param>
    void DayRankClick(int playId)
    {
        // The panel is hidden rather than destroyed, so ShowDayRank can bring it back with its
        // rows intact when the detail view closes.
        m_dayRank.gameObject.SetActive(false);
        // The day-rank index makes PlayerDetailInfoHandle return to this panel on close.
        MainScripts.GetAnchor.GetComponent<PlayerDetailInfoHandle>().OpenPlayerDetailInfoViewHandle((int)TALK_INDEX.INDEX_DAYRANK_PLAYERINFO, playId);
    }

    public void ShowDayRank()
    {
        if(m_dayRank != null)
        {
            m_dayRank.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// 关闭日排行面板
    /// </summary>
    void CloseDayRank()
    {
        if (m_dayRank != null)
        {
            // Destroys the panel, removes the mask shown by OpenRankDay and clears the field, so a
            // later OpenRankDay loads the panel again.
            LoadingResourceType.DestoryObject(m_dayRank);
            MainScripts.GetAnchor.GetComponent<MainViewHandle>().closeMask();
            m_dayRank = null;
        }
    }
    #endregion
}
