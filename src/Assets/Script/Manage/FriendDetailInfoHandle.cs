/*
 * Shows another player's company details in a panel. In the editor it loads the panel and a
 * game-row template from Resources; otherwise a coroutine downloads both from asset bundles first.
 * Both paths then send the player ID over the game TCP client, point the panel's buttons at the
 * tab and close handlers by method name, and open on the information tab. updateCompanyPanel and
 * updateCompanyGames fill labels and list rows from whatever
 * ClientSocketData.rankData.playerInfo_Read holds when they are called. Closing destroys the panel
 * and calls FriendInfoHandle.OpenFriendInfoHandle.
 */
using UnityEngine;
using System.Collections;

public   class FriendDetailInfoHandle : MonoBehaviour {

	
	/// <summary>
	/// Panel instance that every handler and both update methods look up children under. The editor
	/// path reuses it while it is non-null, but the bundle path replaces it on every open.
	/// </summary>
	private GameObject m_friendDetailInfoPanel;

    /// <summary>
    /// The Record/ItemListPanel child, whose UIScrollView holds the game rows. updateCompanyPanel
    /// treats a non-null value as a sign that a panel has been opened.
    /// </summary>
    private GameObject m_dataList;
    /// <summary>
    /// Row template cloned once per game. The editor path sets it to a prefab from Resources, while
    /// the bundle path sets it to an instance created in the scene with no parent.
    /// </summary>
    private GameObject GradeObj;



    private int rankPanelIndex = 0;

    void Start()
    {
    }

	void Update () {
	
	}

    #region 资源加载
    public void OpenFriendDetailInfoViewHandle(int playerID,int panelIndex)
		{


            // MainScripts.isEditor alone chooses between loading at once and loading through the
            // coroutine. panelIndex is not read on either path.
            if(MainScripts.isEditor)
            {
                if(m_friendDetailInfoPanel == null)
                {

                    // Loaded only when no panel is held yet, so a panel still referenced by the
                    // field is kept and reused.
                    LoadingResourceType.GetResourceLoad(out m_friendDetailInfoPanel, "Windows/CompanyView/CompanyPanel", MainScripts.GetAnchor.transform);
                   
                }
                GradeObj = Resources.Load("Windows/CompanyView/GameItem") as GameObject;
                m_dataList = m_friendDetailInfoPanel.transform.Find("Record/ItemListPanel").gameObject;

                // Sends playerID through rankData's player-info writer into the game TCP client's
                // write cache. The two numeric arguments are passed as given.
                ClientSocketData.rankData.playerInfo_Write.Send(19, 3, ClientSocketData.clientTcp_Game.clientTcp.writeCache, playerID);
                // Each string names one of the private methods below. Renaming those methods
                // without changing these strings breaks the link from the buttons.
                m_friendDetailInfoPanel.transform.FindChild("Button/ChooseButton/CompanyInformtion").GetComponent<UIGameButtonMessage>().functionName = "ChooseFriendCompany";
                m_friendDetailInfoPanel.transform.FindChild("Button/ChooseButton/Record").GetComponent<UIGameButtonMessage>().functionName = "ChooseFriendRecord";
                m_friendDetailInfoPanel.transform.FindChild("Button/Close").GetComponent<UIGameButtonMessage>().functionName = "CloseFriendCompanyView";

                // Opening always lands on the information tab, whichever tab was showing before.
                ChooseFriendCompany();
            
            }else
            {
                    StartCoroutine(LoadFriendDetailWindows(playerID));
            }
	      

				
		}



    /// <summary>
    /// Runs the two DownLoadBundle coroutines one after the other. Nothing is instantiated until
    /// both have finished, so the panel and the template exist before any lookups.
    /// </summary>
    IEnumerator LoadFriendDetailWindows(int playerID)
    {

        
        yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty, "CompanyPanel", Resource_Type.Resource_Windows));
        yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty, "GameItem", Resource_Type.Resource_Windows));
        m_friendDetailInfoPanel = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("CompanyPanel", MainScripts.GetAnchor.transform, Resource_Type.Resource_Windows);
        GradeObj = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("GameItem", null, Resource_Type.Resource_Windows);
        m_dataList = m_friendDetailInfoPanel.transform.Find("Record/ItemListPanel").gameObject;

        ClientSocketData.rankData.playerInfo_Write.Send(19, 3, ClientSocketData.clientTcp_Game.clientTcp.writeCache, playerID);
        m_friendDetailInfoPanel.transform.FindChild("Button/ChooseButton/CompanyInformtion").GetComponent<UIGameButtonMessage>().functionName = "ChooseFriendCompany";
        m_friendDetailInfoPanel.transform.FindChild("Button/ChooseButton/Record").GetComponent<UIGameButtonMessage>().functionName = "ChooseFriendRecord";
        m_friendDetailInfoPanel.transform.FindChild("Button/Close").GetComponent<UIGameButtonMessage>().functionName = "CloseFriendCompanyView";

        ChooseFriendCompany();
    }


    /// <summary>
    /// 更新工作室的信息
    /// </summary>
    public  void updateCompanyPanel()
    {
        // Without this guard, calling the method before any panel has opened would fail on the
        // Find calls that follow.
        if(m_dataList != null)
        {
             Rank_Data.PlayerInfo_Read friendInfo = ClientSocketData.rankData.playerInfo_Read;
             Transform information = m_friendDetailInfoPanel.transform.FindChild("Information/data");
             int companyLevel = friendInfo.companyLv;
             information.FindChild("lv").gameObject.GetComponent<UILabel>().text = companyLevel.ToString();
             information.FindChild("fund").gameObject.GetComponent<UILabel>().text = friendInfo.companyFund.ToString();
             // The fill is current experience divided by the requirement stored at lvup[level +
             // 1]. For example, 300 of 1200 gives 0.25. The float casts stop integer division from
             // rounding the ratio to 0, and lvup must contain an entry at level + 1.
             information.FindChild("experiencePan/pan").gameObject.GetComponent<UISprite>().fillAmount = (float)friendInfo.companyExprience / (float)MainScripts.GetDataBase.lvup[companyLevel + 1].m_exp;
             information.FindChild("games").gameObject.GetComponent<UILabel>().text = friendInfo.companyGameCount.ToString();
             information.FindChild("kind").gameObject.GetComponent<UILabel>().text = friendInfo.companyTypeCount.ToString();
             information.FindChild("theme").gameObject.GetComponent<UILabel>().text = friendInfo.companyThemeCount.ToString();
             information.FindChild("rewards").gameObject.GetComponent<UILabel>().text = friendInfo.companyAwardCount.ToString();
             information.FindChild("channel").gameObject.GetComponent<UILabel>().text = friendInfo.companyChannelCount.ToString();
             information.FindChild("experiencePan/numLabel").gameObject.GetComponent<UILabel>().text = friendInfo.companyExprience + "/" + MainScripts.GetDataBase.lvup[companyLevel + 1].m_exp;
             m_friendDetailInfoPanel.transform.FindChild("Information/record/salas").gameObject.GetComponent<UILabel>().text = friendInfo.highestSalas.ToString() + "套";
				m_friendDetailInfoPanel.transform.FindChild("Information/record/visits").gameObject.GetComponent<UILabel>().text = friendInfo.visitorCounts.ToString() + "人";
        }
    }

    /// <summary>
    /// 更新工作室的游戏
    /// </summary>
    /// 
    public void updateCompanyGames()
    {
		// Creates one row per entry in the received game list, in list order.
		System.Collections.Generic.List<Rank_Data.CompanyGamesTemplate> friendGames = ClientSocketData.rankData.playerInfo_Read.gameList;
        GameObject Grade = null;
        // The scroll view is reset both before and after the rows are added, so the list starts
        // from its reset position.
        m_dataList.gameObject.GetComponent<UIScrollView>().ResetPosition();
        for(int i = 0;i < friendGames.Count;i++ )
        {
            Grade = Object.Instantiate(GradeObj) as GameObject;
            Grade.transform.parent = m_dataList.transform;
            // Rows sit 90 units apart, starting at y = -190: i = 0 gives -190, i = 1 gives -280, i
            // = 2 gives -370.
            Grade.transform.localPosition = new Vector3(0f, (float)(i * -90 - 190), 0f);
            Grade.transform.name = "ResearchLabelItem" + i;
            // Displayed ranks are 1-based, so row 0 shows "1.".
            Grade.transform.FindChild("rank").gameObject.GetComponent<UILabel>().text = (i + 1) + ".";
            Grade.transform.FindChild("gameNameTxt").gameObject.GetComponent<UILabel>().text = friendGames[i].name;
            Grade.transform.FindChild("salas").gameObject.GetComponent<UILabel>().text = friendGames[i].salas.ToString();
            // Assigning transform.parent keeps the clone's world scale, so local scale is set back
            // to one afterward.
            Grade.transform.localScale = Vector3.one;
            // Stores the row's 0-based list position on its button component.
            Grade.transform.GetComponent<UIGameButtonMessage>().index = i;
        }
        m_dataList.gameObject.GetComponent<UIScrollView>().ResetPosition();
    }


    private void ChooseFriendCompany()
    {
      
        MainScripts.musicManage.PlaySingleMusic("music1003");
        Debug.Log("ChooseCompany");
        Transform chooseButton = m_friendDetailInfoPanel.transform.FindChild("Button/ChooseButton");
        // tab0_0 and tab1_1 mark the information tab as active. ChooseFriendRecord sets the
        // opposite pair.
        chooseButton.Find("CompanyInformtion/name").GetComponent<UISprite>().spriteName = "tab0_0";
        chooseButton.Find("Record/name").GetComponent<UISprite>().spriteName = "tab1_1";
        UIToggle chooseButtonCompanyInfo = chooseButton.Find("CompanyInformtion/CompanyInformtion").GetComponent<UIToggle>();
        chooseButtonCompanyInfo.isChecked = true;
        // Only one of the Information and Record children is active at a time. This method shows
        // Information, and ChooseFriendRecord does the reverse.
        Transform companyInformtionPanel = m_friendDetailInfoPanel.transform.FindChild("Information");
        companyInformtionPanel.gameObject.SetActive(true);
        Transform recordPanel = m_friendDetailInfoPanel.transform.FindChild("Record");
        recordPanel.gameObject.SetActive(false);
    }
    private void ChooseFriendRecord()
    {
        MainScripts.musicManage.PlaySingleMusic("music1003");
        Debug.Log("ChooseRecord");
        Transform chooseButton = m_friendDetailInfoPanel.transform.FindChild("Button/ChooseButton");
        chooseButton.Find("CompanyInformtion/name").GetComponent<UISprite>().spriteName = "tab0_1";
        chooseButton.Find("Record/name").GetComponent<UISprite>().spriteName = "tab1_0";
        UIToggle chooseButtonRecord = chooseButton.Find("Record/Record").GetComponent<UIToggle>();
        chooseButtonRecord.isChecked = true;
        Transform companyInformtionPanel = m_friendDetailInfoPanel.transform.FindChild("Information");
        companyInformtionPanel.gameObject.SetActive(false);
        Transform recordPanel = m_friendDetailInfoPanel.transform.FindChild("Record");
        recordPanel.gameObject.SetActive(true);
    }


    private void CloseFriendCompanyView()
    {

      MainScripts.musicManage.PlaySingleMusic("music1003");
      // The field keeps its reference after this call, and m_dataList and GradeObj are left as
      // they are.
      LoadingResourceType.DestoryObject(m_friendDetailInfoPanel);
      // Control returns to the friend-info view handled by the FriendInfoHandle on the same anchor
      // object.
      MainScripts.GetAnchor.GetComponent<FriendInfoHandle>().OpenFriendInfoHandle();
    }
    #endregion
}
