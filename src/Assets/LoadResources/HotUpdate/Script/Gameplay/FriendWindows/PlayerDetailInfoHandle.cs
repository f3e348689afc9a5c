/*
 * Shows another player's company details in a pop-up panel and later returns to the screen that
 * opened it. OpenPlayerDetailInfoViewHandle loads the panel from Resources in the editor, or
 * through asset bundles in the LoadWindows coroutine otherwise. It then sends a player-info
 * request for the given id and wires the panel's buttons by method name. updateCompanyPanel and
 * updateCompanyGames fill the panel from ClientSocketData.rankData.playerInfo_Read, while
 * ChoosePlayerCompany and ChoosePlayerRecord switch between the Information and Record sections.
 * ClosePlayerCompanyView destroys the panel and uses the stored caller index to restore the
 * previous view.
 */
using UnityEngine;
using System.Collections;

public class PlayerDetailInfoHandle : MonoBehaviour {

    /// <summary>
    /// The instantiated detail panel; while it is not null it is reused, so the panel is loaded
    /// only when no instance exists yet.
    /// </summary>
    GameObject m_playerDetailInfoPanel = null;
    /// <summary>
    /// The parent under which updateCompanyGames places product rows; updateCompanyPanel fills its
    /// labels only after an open call has set this.
    /// </summary>
    GameObject m_dataList = null;
    /// <summary>
    /// The template that each product row is cloned from.
    /// </summary>
    GameObject GradeObj = null;
    /// <summary>
    /// The caller's index given on open; ClosePlayerCompanyView compares it with TALK_INDEX values
    /// to pick which view to restore, and otherwise passes it to RankViewHandle.RecovertyRankPanel.
    /// </summary>
    int RankPanelIndex;
    #region function
    void Start()
    {

    }

    void Update()
    {

    }

    /// <summary>
    /// 打开玩家资料详情，指定面板回到指定索引
    /// </summary>
    public void OpenPlayerDetailInfoViewHandle(int index,int playerID)
    {
        // Editor builds load the panel synchronously from Resources; other builds go through asset
        // bundles in LoadWindows, which makes the open asynchronous.
        if (MainScripts.isEditor)
        {
            RankPanelIndex = index;
            //打开资料界面
            if (m_playerDetailInfoPanel == null)
            {
                // Runs only when no panel exists yet, so reopening reuses the current instance.
                LoadingResourceType.GetResourceLoad(out m_playerDetailInfoPanel, "Windows/CompanyView/CompanyPanel", MainScripts.GetAnchor.transform, true);
            }
            m_dataList = m_playerDetailInfoPanel.transform.Find("Record/ItemListPanel").gameObject;
            // Adds the TweenScale component when it is missing; this branch does not start the
            // tween, unlike LoadWindows.
            TweenScale scale = m_playerDetailInfoPanel.GetComponent<TweenScale>();
            if (scale == null)
            {
                m_playerDetailInfoPanel.AddComponent<TweenScale>();
            }
            Debug.Log("playerID =" + playerID);
            // Asks the server for the info of playerID; the labels are filled later from
            // playerInfo_Read by updateCompanyPanel.
            ClientSocketData.rankData.playerInfo_Write.Send((int)CLIENT_TO_SERVER.C2C_RANK,
                         (int)Unit_Rank.EWRITE_PLAYERINFO,
                         ClientSocketData.clientTcp_Game.clientTcp.writeCache, playerID);
            // The button component dispatches by these strings, which match private methods of
            // this class, so renaming those methods means changing these strings too.
            m_playerDetailInfoPanel.transform.FindChild("Button/ChooseButton/CompanyInformtion").GetComponent<UIGameButtonMessage>().functionName = "ChoosePlayerCompany";
            m_playerDetailInfoPanel.transform.FindChild("Button/ChooseButton/Record").GetComponent<UIGameButtonMessage>().functionName = "ChoosePlayerRecord";
            m_playerDetailInfoPanel.transform.FindChild("Button/Close").GetComponent<UIGameButtonMessage>().functionName = "ClosePlayerCompanyView";
            // Loaded on every editor open, while the bundle path instantiates the item template
            // only when the panel is first created.
            GradeObj = Resources.Load("Windows/CompanyView/GameItem") as GameObject;
            // Starts on the company tab, so Information is shown and Record is hidden.
            ChoosePlayerCompany();


        }else
        {
            StartCoroutine(LoadWindows(index, playerID));
        }

        
        
    }
    /// <summary>
    /// 打开玩家资料详情，指定面板回到指定索引
    /// </summary>
    IEnumerator LoadWindows(int index, int playerID)
    {
        RankPanelIndex = index;
        //打开资料界面
        if (m_playerDetailInfoPanel == null)
        {
            // Both bundles are downloaded before either object is instantiated; each yield makes
            // the next step wait for its download to finish.
            yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("", "CompanyPanel", Resource_Type.Resource_Windows));
            yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("", "GameItem", Resource_Type.Resource_Windows));
            m_playerDetailInfoPanel = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("CompanyPanel", MainScripts.GetAnchor.transform, Resource_Type.Resource_Windows, true);
            // Instantiated with no parent, so this template object stays outside the panel
            // hierarchy.
            GradeObj = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("GameItem", null, Resource_Type.Resource_Windows, true);
        }
        m_dataList = m_playerDetailInfoPanel.transform.Find("Record/ItemListPanel").gameObject;
        TweenScale scale = m_playerDetailInfoPanel.GetComponent<TweenScale>();
        if (scale == null)
        {
            m_playerDetailInfoPanel.AddComponent<TweenScale>();
        }
        // Scales the panel up to full size over half a second as the opening animation.
        TweenScale.Begin(m_playerDetailInfoPanel, 0.5f, Vector3.one);
        ClientSocketData.rankData.playerInfo_Write.Send((int)CLIENT_TO_SERVER.C2C_RANK,
                     (int)Unit_Rank.EWRITE_PLAYERINFO,
                     ClientSocketData.clientTcp_Game.clientTcp.writeCache, playerID);

        m_playerDetailInfoPanel.transform.FindChild("Button/ChooseButton/CompanyInformtion").GetComponent<UIGameButtonMessage>().functionName = "ChoosePlayerCompany";
        m_playerDetailInfoPanel.transform.FindChild("Button/ChooseButton/Record").GetComponent<UIGameButtonMessage>().functionName = "ChoosePlayerRecord";
        m_playerDetailInfoPanel.transform.FindChild("Button/Close").GetComponent<UIGameButtonMessage>().functionName = "ClosePlayerCompanyView";
        ChoosePlayerCompany();
    }
    /// <summary>
    /// 刷新公司信息界面
    /// </summary>
    public void updateCompanyPanel()
    {
        if (m_dataList != null)
        {
            // The stat labels live under Information/data; the record labels further down sit
            // under Information/record.
            Transform info = m_playerDetailInfoPanel.transform.FindChild("Information/data");
            int lv = ClientSocketData.rankData.playerInfo_Read.companyLv;
            info.FindChild("lv").gameObject.GetComponent<UILabel>().text = lv.ToString();
            // The fund value is passed through ToolSet.RegularizationValue, with 2 as the second
            // argument, before it is shown.
            string fundNum = ToolSet.RegularizationValue(ClientSocketData.rankData.playerInfo_Read.companyFund , 2);
            info.FindChild("fund").gameObject.GetComponent<UILabel>().text = fundNum.ToString();

            Debug.Log("lv =" + lv);
            // Level 0 is treated as level 1, so the lvup lookups below use a level of at least 1.
            if(lv == 0)
            {
                lv = 1;
            }
            // The bar's fill is current experience divided by the experience the level requires;
            // for example, 150 against an m_exp of 300 gives 0.5.
            info.FindChild("experiencePan/pan").gameObject.GetComponent<UISprite>().fillAmount = (float)ClientSocketData.rankData.playerInfo_Read.companyExprience / (float)MainScripts.GetDataBase.lvup[lv].m_exp;
            info.FindChild("games").gameObject.GetComponent<UILabel>().text = ClientSocketData.rankData.playerInfo_Read.companyGameCount.ToString();
            info.FindChild("kind").gameObject.GetComponent<UILabel>().text = ClientSocketData.rankData.playerInfo_Read.companyTypeCount.ToString();
            info.FindChild("theme").gameObject.GetComponent<UILabel>().text = ClientSocketData.rankData.playerInfo_Read.companyThemeCount.ToString();
            info.FindChild("rewards").gameObject.GetComponent<UILabel>().text = ClientSocketData.rankData.playerInfo_Read.companyAwardCount.ToString();
            info.FindChild("channel").gameObject.GetComponent<UILabel>().text = ClientSocketData.rankData.playerInfo_Read.companyChannelCount.ToString();
            info.FindChild("experiencePan/numLabel").gameObject.GetComponent<UILabel>().text = ClientSocketData.rankData.playerInfo_Read.companyExprience + "/" + MainScripts.GetDataBase.lvup[lv].m_exp;
            m_playerDetailInfoPanel.transform.FindChild("Information/record/salas").gameObject.GetComponent<UILabel>().text = ClientSocketData.rankData.playerInfo_Read.highestSalas.ToString() + "套";
            m_playerDetailInfoPanel.transform.FindChild("Information/record/visits").gameObject.GetComponent<UILabel>().text = ClientSocketData.rankData.playerInfo_Read.visitorCounts.ToString() + "人";
        }
        // Runs whether or not the labels above were filled.
        updateCompanyGames();
    }
    /// <summary>
    /// 刷新公司近期产品列表
    /// </summary>
    public void updateCompanyGames()
    {
        GameObject itemObj = null;

        int i = 0;
        // i is declared outside the loop, so afterwards it holds the number of games for the check
        // below.
        for (; i < ClientSocketData.rankData.playerInfo_Read.gameList.Count; i++)
        {
            itemObj = GameObject.Instantiate(GradeObj) as GameObject;
            itemObj.transform.parent = m_dataList.transform;
            // Rows step 60 units down from y -190; the third row (i = 2) lands at y -310.
            itemObj.transform.localPosition = new Vector3(16, -190 + i * -60, 0);
            itemObj.transform.name = "ResearchLabelItem" + i;
            itemObj.transform.FindChild("rank").gameObject.GetComponent<UILabel>().text = (i + 1) + ".";
            itemObj.transform.FindChild("gameNameTxt").gameObject.GetComponent<UILabel>().text = ClientSocketData.rankData.playerInfo_Read.gameList[i].name;
            itemObj.transform.FindChild("salas").gameObject.GetComponent<UILabel>().text = ClientSocketData.rankData.playerInfo_Read.gameList[i].salas.ToString();
            itemObj.transform.localScale = Vector3.one;
            // Turns off the button behaviour on each row, so list items don't react to clicks.
            itemObj.transform.GetComponent<UIGameButtonMessage>().enabled = false;
        }
        // With one to three games, one extra clone is added at y -410 with zero scale, so it is
        // not visible; with no games, or four or more, no extra item is added.
        if (i < 4 && i > 0)
        {
            itemObj = GameObject.Instantiate(GradeObj) as GameObject;
            itemObj.transform.parent = m_dataList.transform;
            itemObj.transform.localPosition = new Vector3(0, -410, 0);
            itemObj.transform.localScale = Vector3.zero;
        }

    }
    /// <summary>
    /// 选中公司按钮
    /// </summary>
    void ChoosePlayerCompany()
    {

        MainScripts.musicManage.PlaySingleMusic("music1003");
        Debug.Log("ChooseCompany");
        if (m_playerDetailInfoPanel == null)
        {
            Debug.Log("m_companyPanel == null");
        }

        Transform bg = m_playerDetailInfoPanel.transform.FindChild("Button/ChooseButton");
        // The two tab labels swap colours between this method and ChoosePlayerRecord to mark the
        // selected tab.
        bg.Find("CompanyInformtion/name").GetComponent<UILabel>().color = new Color(0xea / 255f, 0xf6 / 255f, 0xfd / 255f);
        bg.Find("Record/name").GetComponent<UILabel>().color = new Color(0 / 255f, 0x43 / 255f, 0x74 / 255f);
        UIToggle toggle = bg.Find("CompanyInformtion/CompanyInformtion").GetComponent<UIToggle>();
        toggle.isChecked = true;

        // Shows the Information section and hides Record, the reverse of ChoosePlayerRecord.
        Transform comPan = m_playerDetailInfoPanel.transform.FindChild("Information");
        comPan.gameObject.SetActive(true);
        //隐藏窗口
        Transform ePan = m_playerDetailInfoPanel.transform.FindChild("Record");
        ePan.gameObject.SetActive(false);
    }
    /// <summary>
    /// 选中记录按钮
    /// </summary>
    void ChoosePlayerRecord()
    {

        MainScripts.musicManage.PlaySingleMusic("music1003");
        Debug.Log("ChooseRecord");
        if (m_playerDetailInfoPanel == null)
        {
            Debug.Log("m_companyPanel == null");
        }

        Transform bg = m_playerDetailInfoPanel.transform.FindChild("Button/ChooseButton");
        bg.Find("CompanyInformtion/name").GetComponent<UILabel>().color = new Color(0 / 255f, 0x43 / 255f, 0x74 / 255f);
        bg.Find("Record/name").GetComponent<UILabel>().color = new Color(0xea / 255f, 0xf6 / 255f, 0xfd / 255f);
        // Checks the Record toggle, the counterpart of the company toggle in ChoosePlayerCompany.
        UIToggle toggle = bg.Find("Record/Record").GetComponent<UIToggle>();
        toggle.isChecked = true;




        Transform comPan = m_playerDetailInfoPanel.transform.FindChild("Information");
        comPan.gameObject.SetActive(false);
        Transform ePan = m_playerDetailInfoPanel.transform.FindChild("Record");
        ePan.gameObject.SetActive(true);
    }
    /// <summary>
    /// 关闭玩家信息面板
    /// </summary>
    void ClosePlayerCompanyView()
    {

        MainScripts.musicManage.PlaySingleMusic("music1003");
        LoadingResourceType.DestoryObject(m_playerDetailInfoPanel);
        // The chat, day-rank and friend callers each have their own restore call; any other index
        // is treated as a rank panel index and handed back to RankViewHandle.
        if (RankPanelIndex == (int)TALK_INDEX.INDEX_CHAT_PLAYERINFO)
        {
            MainScripts.GetAnchor.GetComponent<UITalkHandle>().ShowAndHideTalk(true);
        }
        else if(RankPanelIndex == (int)TALK_INDEX.INDEX_DAYRANK_PLAYERINFO)
        {
            // ShowDayRank reactivates the day-rank panel that DayRankClick hid before opening this
            // one.
            MainScripts.GetAnchor.GetComponent<DayRankHandle>().ShowDayRank();
        }else if(RankPanelIndex == (int)TALK_INDEX.INDEX_FRIEND_PLAYERINFO)
        {
            MainScripts.GetAnchor.GetComponent<FriendInfoHandle>().RecoveryFriendInfoPanel();
        }else
        {
            MainScripts.GetAnchor.GetComponent<RankViewHandle>().RecovertyRankPanel(RankPanelIndex);
        }

    }
    #endregion
}
