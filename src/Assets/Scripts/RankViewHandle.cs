/*
 * Drives a ranking window with four tabs: staff, company, game and awards. Opening the window
 * loads the panel and its row templates, from Resources in the editor or from asset bundles
 * otherwise, then resets state and selects the staff tab. ClickChooseRank switches tabs and either
 * requests that tab's data over the game socket or, if it is cached in ClientSocketData.rankData,
 * calls ClickChooseDetailRank. That method fills the player's own row (userItem) first and then
 * builds the list rows. Each row's rank text is compared with the userItem rank label to highlight
 * the player's entry. Row button indices encode tab times 100 plus position, and ClickRankItemAt
 * decodes them to open a detail view.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using static Rank_Data;

public class RankViewHandle : MonoBehaviour
{
    /// <summary>
    /// Values equal the tab number (index / 100) used by ClickChooseRank and ClickRankItemAt. For
    /// the first three tabs, this value is also the second argument of the data request.
    /// </summary>
    private enum RankType
    {
        Staff = 0,//名人堂
        Company,//公司堂
        Game,
        Awards,
    }
    /// <summary>
    /// Values are the sub-list indices passed to ClickChooseDetailRank. 0 to 3 are staff lists, 4
    /// to 6 are company lists, and 7 to 8 are game lists. The numbering runs straight across tabs,
    /// so a company sub-list is 4 to 6, not 0 to 2.
    /// </summary>
    private enum RankDetailType
    {
        Cehua = 0,
        Art,
        Program,
        Market,
        Fans,//粉丝值
        Fund,
        Competetion,//竞赛点
        Salas,//销量
        Profit
    }
    /// <summary>
    /// Root of the instantiated window. It stays null until first loaded. Both loaders and
    /// ClickChooseDetailRank test it before touching children.
    /// </summary>
    public GameObject m_rankPanel;

    /// <summary>
    /// The player's own row, shown below the list. ClickChooseRank destroys and re-instantiates it
    /// on each tab switch, using that tab's row template. Its "rank" label text is read back by the
    /// list builders to find which row to highlight.
    /// </summary>
    private GameObject userItem;
    /// <summary>
    /// These hold references to lists owned by ClientSocketData.rankData.rankInfo_Read, not copies.
    /// ClickRankItemAt indexes them by row position.
    /// </summary>
    private List<StaffInfoTemplate> staffList;
    private List<CompanyInfoTemplate> companyList;
    private List<GameInfoTemplate> gameList;
    /// <summary>
    /// Both start at -1 after opening so the first ClickChooseRank is never skipped.
    /// currentSubPanelIndex is what the public Get*Info callbacks rebuild from.
    /// </summary>
    private int currentPanelIndex, currentSubPanelIndex;
    /// <summary>
    /// The sub-list currently on screen. ClickChooseDetailRank returns early when asked for the
    /// same value. The awards tab resets it to -1 so the next detail selection is not skipped.
    /// </summary>
    private int subIndex;
    /// <summary>
    /// Suppresses the click sound for the first sub-list shown after opening. ClickChooseDetailRank
    /// clears it on its first call.
    /// </summary>
    private bool isFirstOpen;
    /// <summary>
    /// Row templates: ClickChooseRank clones userItem from them, and the Update*List builders clone
    /// every list row from them.
    /// </summary>
    private GameObject staffItem, gameItem, awardItem, companyItem;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// 打开窗口（名人堂）
    /// </summary>
    public void OpenRankViewHandle(int panelIndex = 0)
    {
        // Editor path. It loads synchronously, then runs the same reset and finish steps as
        // LoadWindows. Unlike the bundle path, it always reloads the four row templates even when
        // the panel already exists.
        if (MainScripts.isEditor)
        {
            // Only the first open creates the panel. Later opens reuse it and just reset state.
            if (m_rankPanel == null)
                LoadingResourceType.GetResourceLoad(out m_rankPanel, "Windows/RankView/RankPanel", MainScripts.GetAnchor.transform.FindChild("IntelligencePanel"));
            // Date heading built from the local clock. For example, 5 March gives "3月5日" followed
            // by the suffix text.
            m_rankPanel.transform.FindChild("AwardBar/text1").gameObject.GetComponent<UILabel>().text = DateTime.Now.Month + "月" + DateTime.Now.Day + "日颁奖大会结果";
            staffItem = Resources.Load("Windows/RankView/RankStaffItem") as GameObject;
            gameItem = Resources.Load("Windows/RankView/RankGameItem") as GameObject;
            awardItem = Resources.Load("Windows/RankView/RankAwardItem") as GameObject;
            companyItem = Resources.Load("Windows/RankView/RankCompanyItem") as GameObject;
            // The -1 sentinels make the next ClickChooseRank and ClickChooseDetailRank calls pass
            // their "same index" guards.
            currentPanelIndex = -1;
            currentSubPanelIndex = -1;
            subIndex = -1;
            isFirstOpen = true;
            LoadWindowsOnfinished();
        }
        else
            StartCoroutine(LoadWindows(panelIndex));
    }

    /// <summary>
    /// Bundle path. Each download is awaited in turn before anything is instantiated, so the
    /// templates exist before the panel that uses them. The index argument is not read here.
    /// </summary>
    IEnumerator LoadWindows(int index)
    {
        if (m_rankPanel == null)
        {
            // The bundle name argument is empty. The asset name and Resource_Type select what to
            // fetch.
            yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("", "RankPanel", Resource_Type.Resource_Windows));
            yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("", "RankStaffItem", Resource_Type.Resource_Windows));
            yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("", "RankGameItem", Resource_Type.Resource_Windows));
            yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("", "RankCompanyItem", Resource_Type.Resource_Windows));
            yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("", "RankAwardItem", Resource_Type.Resource_Windows));
            // The templates are created with no parent. Later Instantiate calls clone them into
            // ItemListPanel or AwardItemListPanel.
            staffItem = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("RankStaffItem",null);
            gameItem = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("RankGameItem", null);
            awardItem = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("RankAwardItem", null);
            companyItem = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("RankCompanyItem", null);
            // The panel is created last and parented under the IntelligencePanel child of the
            // anchor.
            m_rankPanel = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("RankPanel", MainScripts.GetAnchor.transform.FindChild("IntelligencePanel"));
        }
        // Unlike the editor path, this heading is only month and day, for example "3月5日".
        m_rankPanel.transform.FindChild("AwardBar/text1").gameObject.GetComponent<UILabel>().text = DateTime.Now.Month + "月" + DateTime.Now.Day + "日";
        // Same reset as the editor path, so reopening an existing panel starts again from the
        // staff tab.
        currentPanelIndex = -1;
        currentSubPanelIndex = -1;
        subIndex = -1;
        isFirstOpen = true;
        LoadWindowsOnfinished();
    }

    /// <summary>
    /// Always selects the staff tab with sub-list 0. Because currentPanelIndex is -1 at this point,
    /// the tab guard in ClickChooseRank does not fire.
    /// </summary>
    void LoadWindowsOnfinished()
    {
        // 0 encodes tab 0, sub-list 0.
        ClickChooseRank(0);
    }

    //选择排行榜类型
    void ClickChooseRank(int index)
    {
        // The argument packs tab and sub-list as tab * 100 + sub. For example, 104 means the
        // company tab with sub-list 4 (Fans).
        Debug.Log("currentSubPanelIndex"+currentSubPanelIndex);
        // Clicking the tab that is already open does nothing, even if the sub part differs.
        if (currentPanelIndex == index / 100)
            return;
        // The sub part is saved before index is reduced to the tab number. The cached-data
        // branches below pass it on to ClickChooseDetailRank.
        currentSubPanelIndex = index % 100;
        currentPanelIndex = index / 100;
        index = index / 100;
     
        // Clears the previous list rows. Destroy is deferred to the end of the frame, so
        // childCount does not shrink during the loop and every child is visited.
        Transform subTrans = m_rankPanel.transform.FindChild("ItemListPanel");
        for (int i = 0; i < subTrans.childCount; i++)
        {
            GameObject o = subTrans.GetChild(i).gameObject;
            Destroy(o);
        }


        // Parent of the four tab buttons. The name, icon and toggle of each button are restyled
        // below.
        Transform panelTrans = m_rankPanel.transform.FindChild("Button/ChooseButton");
       
        // Exactly one of the four filter bars is active, the one matching the tab.
        m_rankPanel.transform.FindChild("StaffBar").gameObject.SetActive((index == 0) ? true : false); 
        m_rankPanel.transform.FindChild("CompanyBar").gameObject.SetActive((index == 1) ? true : false);
        m_rankPanel.transform.FindChild("GameBar").gameObject.SetActive((index == 2) ? true : false); 
        m_rankPanel.transform.FindChild("AwardBar").gameObject.SetActive((index == 3) ? true : false);

        // The selected tab label is white. The others use the dark blue (0, 67, 116)/255 also used
        // for unselected sub-list labels.
        panelTrans.FindChild("Staff/name").gameObject.GetComponent<UILabel>().color = (index == 0) ? new Color(1, 1, 1) : new Color(0 / 255f, 67 / 255f, 116 / 255f);
        panelTrans.FindChild("Company/name").gameObject.GetComponent<UILabel>().color = (index == 1) ? new Color(1, 1, 1) : new Color(0 / 255f, 67 / 255f, 116 / 255f);
        panelTrans.FindChild("Game/name").gameObject.GetComponent<UILabel>().color = (index == 2) ? new Color(1, 1, 1) : new Color(0 / 255f, 67 / 255f, 116 / 255f);
        panelTrans.FindChild("Awards/name").gameObject.GetComponent<UILabel>().color = (index == 3) ? new Color(1, 1, 1) : new Color(0 / 255f, 67 / 255f, 116 / 255f);

        // Each icon swaps between its selected and unselected sprite.
        panelTrans.FindChild("Staff/icon").gameObject.GetComponent<UISprite>().spriteName = (index == 0) ? "p_icon_yg2" : "p_icon_yg";
        panelTrans.FindChild("Company/icon").gameObject.GetComponent<UISprite>().spriteName = (index == 1) ? "p_icon_gs2" : "p_icon_gs1";
        panelTrans.FindChild("Game/icon").gameObject.GetComponent<UISprite>().spriteName = (index == 2) ? "p_icon_yx2" : "p_icon_yx1";
        panelTrans.FindChild("Awards/icon").gameObject.GetComponent<UISprite>().spriteName = (index == 3) ? "p_icon_pj" : "p_icon_pj2";
        // The previous tab's own-row object is removed before a new one is cloned from the current
        // tab's template.
        if (userItem != null)
            Destroy(userItem);

        // Turned on here for every tab. The awards case turns it off again.
        m_rankPanel.transform.FindChild("bg/userInfoBg").gameObject.SetActive(true);

        // The awards tab uses its own scroll panel. The other three share ItemListPanel, so the
        // two are toggled opposite each other.
        Transform subAwardItemListPanel = m_rankPanel.transform.FindChild("AwardItemListPanel");
        subTrans.gameObject.SetActive(true);
        subAwardItemListPanel.gameObject.SetActive(false);
        switch ((RankType)index)
        {
            // For each list tab, the pattern is the same. Clone a hidden own-row, then either
            // request data when the tab's key list is null or build the sub-list from the cached
            // data. The hidden row is shown by the set-user method once data is available.
            case RankType.Staff:
                panelTrans.FindChild("Staff/Staff").gameObject.GetComponent<UIToggle>().isChecked = true;
                userItem = Instantiate(staffItem) as GameObject;
                userItem.SetActive(false);
                // Only cehuaList is checked, although the staff tab also uses artList, programList
                // and marketList. CloseRankView nulls cehuaList, fansList and salasList, so
                // reopening the window forces a new request for each of these three tabs.
                if (ClientSocketData.rankData.rankInfo_Read.cehuaList == null)
                    ClientSocketData.rankData.rankInfo_Write.Send(19, 0, ClientSocketData.clientTcp_Game.clientTcp.writeCache);
                else
                    ClickChooseDetailRank(currentSubPanelIndex);
                break;
            case RankType.Company:
                panelTrans.FindChild("Company/Company").gameObject.GetComponent<UIToggle>().isChecked = true;
                userItem = Instantiate(companyItem) as GameObject;
                userItem.SetActive(false);
                // Same cache test for the company tab, keyed on fansList.
                if (ClientSocketData.rankData.rankInfo_Read.fansList == null)
                    ClientSocketData.rankData.rankInfo_Write.Send(19, 1, ClientSocketData.clientTcp_Game.clientTcp.writeCache);
                else
                    ClickChooseDetailRank(currentSubPanelIndex);
                break;
            case RankType.Game:
                panelTrans.FindChild("Game/Game").gameObject.GetComponent<UIToggle>().isChecked = true;
                userItem = Instantiate(gameItem) as GameObject;
                userItem.SetActive(false);
                // Same cache test for the game tab, keyed on salasList.
                if (ClientSocketData.rankData.rankInfo_Read.salasList == null)
                    ClientSocketData.rankData.rankInfo_Write.Send(19, 2, ClientSocketData.clientTcp_Game.clientTcp.writeCache);
                else
                    ClickChooseDetailRank(currentSubPanelIndex);
                break;
            case RankType.Awards:
                // The awards tab plays the click sound itself, because it does not go through
                // ClickChooseDetailRank.
                MainScripts.musicManage.PlaySingleMusic("music1003");
                panelTrans.FindChild("Awards/Awards").gameObject.GetComponent<UIToggle>().isChecked = true;
                m_rankPanel.transform.FindChild("bg/userInfoBg").gameObject.SetActive(false);
                subTrans.gameObject.SetActive(false);
                subAwardItemListPanel.gameObject.SetActive(true);
                // awardList is not cleared by CloseRankView, so once loaded it is reused on later
                // opens. The request for this tab uses 4 as its second argument rather than the
                // tab number 3.
                if (ClientSocketData.rankData.presatationAward_Read.awardList == null)
                    ClientSocketData.rankData.rankInfo_Write.Send(19, 4, ClientSocketData.clientTcp_Game.clientTcp.writeCache);
                else
                    UpdateAwardList();
                // Reset so that returning to a list tab rebuilds its sub-list instead of hitting
                // the same-index guard.
                subIndex = -1;
                break;
        }
        // Awards has no userItem (it was destroyed above and not re-created), so only list tabs
        // position it.
        if (index != 3)
        {
            // The own-row is reparented under the panel and placed at a fixed local position. Its
            // bg and line children are hidden so it does not look like a list row.
            userItem.transform.parent = m_rankPanel.transform;
            userItem.transform.localScale = Vector3.one;
            userItem.transform.localPosition = new Vector3(103, -205, 0);
            userItem.transform.FindChild("bg").gameObject.SetActive(false);
            userItem.transform.FindChild("line").gameObject.SetActive(false);
            m_rankPanel.transform.FindChild("bg/Sprite2").gameObject.SetActive(true);
            m_rankPanel.transform.FindChild("bg/Sprite5").gameObject.SetActive(true);
            // The scroll arrows move with the layout. The list tabs reserve space for the own-row,
            // so the arrows sit higher above it (93 and -190). Awards has no own-row, so they
            // stretch to 129 and -223.2.
            m_rankPanel.transform.FindChild("bg/upArraw").localPosition = new Vector3(91.1f,93);
            m_rankPanel.transform.FindChild("bg/DownArraw").localPosition = new Vector3(91.1f,-190);
        }
        else 
        {
            m_rankPanel.transform.FindChild("bg/Sprite2").gameObject.SetActive(false);
            m_rankPanel.transform.FindChild("bg/Sprite5").gameObject.SetActive(false); 
            m_rankPanel.transform.FindChild("bg/upArraw").localPosition = new Vector3(91.1f,129);
            m_rankPanel.transform.FindChild("bg/DownArraw").localPosition = new Vector3(91.1f,-223.2f);
        }
    }

    /// <summary>
    /// Recolors the given row's text labels yellow, (1, 1, 0), according to tab type. Each tab has
    /// its own set of label names. The Awards value matches no case, so it leaves the item
    /// unchanged.
    /// </summary>
    void SetUserItem(int type, GameObject item)
    {
        switch ((RankType)type)
        {
            case RankType.Staff:
                item.transform.FindChild("company").GetComponent<UILabel>().color = new Color(1, 1, 0);
                item.transform.FindChild("property").GetComponent<UILabel>().color = new Color(1, 1, 0);
                item.transform.FindChild("staff").GetComponent<UILabel>().color = new Color(1, 1, 0);
                break;
            case RankType.Company:
                item.transform.FindChild("company").GetComponent<UILabel>().color = new Color(1, 1, 0);
                item.transform.FindChild("points").GetComponent<UILabel>().color = new Color(1, 1, 0);
                break;
            case RankType.Game:
                item.transform.FindChild("company").GetComponent<UILabel>().color = new Color(1, 1, 0);
                item.transform.FindChild("game").GetComponent<UILabel>().color = new Color(1, 1, 0);
                item.transform.FindChild("salas").GetComponent<UILabel>().color = new Color(1, 1, 0);
                break;
        }
    }

    /// <summary>
    /// Builds one sub-list. It plays the click sound (except on first open), clears ItemListPanel,
    /// highlights the chosen filter, picks the matching list from rankInfo_Read, fills userItem and
    /// then the rows. The user row must be filled before the rows, because the row builders read
    /// userItem's rank label to decide which row to highlight.
    /// </summary>
    void ClickChooseDetailRank(int index)
    {
        // Requesting the sub-list already shown is ignored.
        if (subIndex == index)
            return;
        // The sound and the flag are handled before the null-panel check, so a call with no panel
        // still uses up the first-open silence.
        if (!isFirstOpen)
        {
            MainScripts.musicManage.PlaySingleMusic("music1003");
        }
        else
            isFirstOpen = false;
        if (m_rankPanel == null)
            return;
        // Same deferred-destroy clearing as in ClickChooseRank, needed here because sub-lists can
        // change without a tab switch.
        Transform subTrans = m_rankPanel.transform.FindChild("ItemListPanel");
        for (int i = 0; i < subTrans.childCount; i++)
        {
            GameObject o = subTrans.GetChild(i).gameObject;
            Destroy(o);
        }
        switch ((RankDetailType)index)
        {
            // The staff cases differ only in which of the four labels is white, which toggle is
            // checked, which list is used and which staffs[] slot feeds the own-row.
            case RankDetailType.Cehua:
                m_rankPanel.transform.FindChild("StaffBar/Designer/name").GetComponent<UILabel>().color = new Color(1,1,1);
                m_rankPanel.transform.FindChild("StaffBar/Art/name").GetComponent<UILabel>().color = new Color(0 / 255f, 67 / 255f, 116 / 255f);
                m_rankPanel.transform.FindChild("StaffBar/Program/name").GetComponent<UILabel>().color = new Color(0 / 255f, 67 / 255f, 116 / 255f);
                m_rankPanel.transform.FindChild("StaffBar/Market/name").GetComponent<UILabel>().color = new Color(0 / 255f, 67 / 255f, 116 / 255f);
			    m_rankPanel.transform.FindChild("StaffBar/Designer/Designer").gameObject.GetComponent<UIToggle>().isChecked = true;
                // The staffs[] index passed to setUserStaffItem equals the enum value: Cehua 0,
                // Art 1, Program 2, Market 3.
                staffList = ClientSocketData.rankData.rankInfo_Read.cehuaList;
                setUserStaffItem(0);
                UpdateStaffList();
                break;
            case RankDetailType.Art:
				m_rankPanel.transform.FindChild("StaffBar/Art/name").GetComponent<UILabel>().color =new Color(1,1,1);
				m_rankPanel.transform.FindChild("StaffBar/Market/name").GetComponent<UILabel>().color =new Color(0 / 255f, 67 / 255f, 116 / 255f);
				m_rankPanel.transform.FindChild("StaffBar/Program/name").GetComponent<UILabel>().color =new Color(0 / 255f, 67 / 255f, 116 / 255f);
				m_rankPanel.transform.FindChild("StaffBar/Designer/name").GetComponent<UILabel>().color =new Color(0 / 255f, 67 / 255f, 116 / 255f);
                m_rankPanel.transform.FindChild("StaffBar/Art/Art").gameObject.GetComponent<UIToggle>().isChecked = true;
                staffList = ClientSocketData.rankData.rankInfo_Read.artList;
                setUserStaffItem(1);
                UpdateStaffList();
                break;
            case RankDetailType.Program:
				m_rankPanel.transform.FindChild("StaffBar/Program/name").GetComponent<UILabel>().color =new Color(1,1,1);
				m_rankPanel.transform.FindChild("StaffBar/Art/name").GetComponent<UILabel>().color =new Color(0 / 255f, 67 / 255f, 116 / 255f);
				m_rankPanel.transform.FindChild("StaffBar/Market/name").GetComponent<UILabel>().color =new Color(0 / 255f, 67 / 255f, 116 / 255f);
				m_rankPanel.transform.FindChild("StaffBar/Designer/name").GetComponent<UILabel>().color =new Color(0 / 255f, 67 / 255f, 116 / 255f);
                m_rankPanel.transform.FindChild("StaffBar/Program/Program").gameObject.GetComponent<UIToggle>().isChecked = true;
                staffList = ClientSocketData.rankData.rankInfo_Read.programList;
                setUserStaffItem(2);
                UpdateStaffList();
                 break;
            case RankDetailType.Market:
				m_rankPanel.transform.FindChild("StaffBar/Market/name").GetComponent<UILabel>().color =new Color(1,1,1);
				m_rankPanel.transform.FindChild("StaffBar/Art/name").GetComponent<UILabel>().color =new Color(0 / 255f, 67 / 255f, 116 / 255f);
				m_rankPanel.transform.FindChild("StaffBar/Program/name").GetComponent<UILabel>().color =new Color(0 / 255f, 67 / 255f, 116 / 255f);
				m_rankPanel.transform.FindChild("StaffBar/Designer/name").GetComponent<UILabel>().color =new Color(0 / 255f, 67 / 255f, 116 / 255f);
                m_rankPanel.transform.FindChild("StaffBar/Market/Market").gameObject.GetComponent<UIToggle>().isChecked = true;
                staffList = ClientSocketData.rankData.rankInfo_Read.marketList;
                setUserStaffItem(3);
                UpdateStaffList();
                break;
            // The company cases also swap the award icon and the column header text, for example
            // "粉丝数" for fans. The own-row and list builders receive 0, 1 or 2, which is the enum
            // value minus 4.
            case RankDetailType.Fans:
				m_rankPanel.transform.FindChild("CompanyBar/Fans/name").GetComponent<UILabel>().color =new Color(1,1,1);
				m_rankPanel.transform.FindChild("CompanyBar/Competition/name").GetComponent<UILabel>().color =new Color(0 / 255f, 67 / 255f, 116 / 255f);
				m_rankPanel.transform.FindChild("CompanyBar/Fund/name").GetComponent<UILabel>().color =new Color(0 / 255f, 67 / 255f, 116 / 255f);
                m_rankPanel.transform.FindChild("CompanyBar/Fans/Fans").gameObject.GetComponent<UIToggle>().isChecked = true;
                m_rankPanel.transform.FindChild("CompanyBar/award").gameObject.GetComponent<UISprite>().spriteName = "z_ico_Fans";
                companyList = ClientSocketData.rankData.rankInfo_Read.fansList;
                // Column header for the value column.
                m_rankPanel.transform.FindChild("CompanyBar/text3").gameObject.GetComponent<UILabel>().text = "粉丝数";
                setUserCompanyItem(0);
                UpdateCompanyList(0);
                break;
            case RankDetailType.Fund:
				m_rankPanel.transform.FindChild("CompanyBar/Fund/name").GetComponent<UILabel>().color =new Color(1,1,1);
				m_rankPanel.transform.FindChild("CompanyBar/Competition/name").GetComponent<UILabel>().color =new Color(0 / 255f, 67 / 255f, 116 / 255f);
				m_rankPanel.transform.FindChild("CompanyBar/Fans/name").GetComponent<UILabel>().color =new Color(0 / 255f, 67 / 255f, 116 / 255f);
                m_rankPanel.transform.FindChild("CompanyBar/Fund/Fund").gameObject.GetComponent<UIToggle>().isChecked = true;
                m_rankPanel.transform.FindChild("CompanyBar/award").gameObject.GetComponent<UISprite>().spriteName = "z_ico_gold";
                companyList = ClientSocketData.rankData.rankInfo_Read.fundList;
                m_rankPanel.transform.FindChild("CompanyBar/text3").gameObject.GetComponent<UILabel>().text = "资金数";
                setUserCompanyItem(1);
                UpdateCompanyList(1);
                break;
            case RankDetailType.Competetion:
				m_rankPanel.transform.FindChild("CompanyBar/Competition/name").GetComponent<UILabel>().color =new Color(1,1,1);
				m_rankPanel.transform.FindChild("CompanyBar/Fans/name").GetComponent<UILabel>().color =new Color(0 / 255f, 67 / 255f, 116 / 255f);
				m_rankPanel.transform.FindChild("CompanyBar/Fund/name").GetComponent<UILabel>().color =new Color(0 / 255f, 67 / 255f, 116 / 255f);
               m_rankPanel.transform.FindChild("CompanyBar/Competition/Competition").gameObject.GetComponent<UIToggle>().isChecked = true;
               m_rankPanel.transform.FindChild("CompanyBar/award").gameObject.GetComponent<UISprite>().spriteName = "z_ico_Diamonds";
               companyList = ClientSocketData.rankData.rankInfo_Read.competetionPointsList;
               m_rankPanel.transform.FindChild("CompanyBar/text3").gameObject.GetComponent<UILabel>().text = "竞赛点数";
                setUserCompanyItem(2);
                UpdateCompanyList(2);
                break;
            // The game cases pass 0 for sales and 1 for profit, which selects both the value shown
            // and the userGames[] slot.
            case RankDetailType.Salas:
				m_rankPanel.transform.FindChild("GameBar/Salas/name").GetComponent<UILabel>().color =new Color(1,1,1);
				m_rankPanel.transform.FindChild("GameBar/Profit/name").GetComponent<UILabel>().color =new Color(0 / 255f, 67 / 255f, 116 / 255f);
                m_rankPanel.transform.FindChild("GameBar/Salas/Salas").gameObject.GetComponent<UIToggle>().isChecked = true;
                // The coin icon is shown only on the profit list.
                m_rankPanel.transform.FindChild("GameBar/goldCoin").gameObject.SetActive(false);
                gameList = ClientSocketData.rankData.rankInfo_Read.salasList;
                m_rankPanel.transform.FindChild("GameBar/text4").gameObject.GetComponent<UILabel>().text = "销量";
                setUserGame(0);
                UpdateGameList(0);
                break;
            case RankDetailType.Profit:
				m_rankPanel.transform.FindChild("GameBar/Profit/name").GetComponent<UILabel>().color =new Color(1,1,1);
				m_rankPanel.transform.FindChild("GameBar/Salas/name").GetComponent<UILabel>().color =new Color(0 / 255f, 67 / 255f, 116 / 255f);
                m_rankPanel.transform.FindChild("GameBar/Profit/Profit").gameObject.GetComponent<UIToggle>().isChecked = true;
                m_rankPanel.transform.FindChild("GameBar/goldCoin").gameObject.SetActive(true);
                gameList = ClientSocketData.rankData.rankInfo_Read.profitList;
                m_rankPanel.transform.FindChild("GameBar/text4").gameObject.GetComponent<UILabel>().text = "利润";
                setUserGame(1);
                UpdateGameList(1);
                break;
        }
        // Recorded last, so the same-index guard only applies to sub-lists that were fully built.
        subIndex = index;
        // Kept in step so that the public Get*Info callbacks rebuild this same sub-list.
        currentSubPanelIndex = index;
    }

    /// <summary>
    /// Nulls exactly the three lists that ClickChooseRank tests, so the next open re-requests
    /// staff, company and game data. It also hides the main mask, plays the sound and destroys the
    /// panel through LoadingResourceType.
    /// </summary>
    void CloseRankView()
    {
        ClientSocketData.rankData.rankInfo_Read.cehuaList = null;
        ClientSocketData.rankData.rankInfo_Read.fansList = null;
        ClientSocketData.rankData.rankInfo_Read.salasList = null;
        MainScripts.GetAnchor.transform.FindChild("MainPane/maskBg").gameObject.SetActive(false);
        MainScripts.musicManage.PlaySingleMusic("music1003");
        LoadingResourceType.DestoryObject(m_rankPanel);
    }

    /// <summary>
    /// Fills the player's own staff row from userRankInfo.staffs[index]. If id is 0 or less, the
    /// row shows a placeholder and hides its stars. Otherwise it shows staff and company names, the
    /// value, and either a "wsb" marker (rank 0) or a two-digit rank with stars. The rank label
    /// text it leaves behind is what UpdateStaffList parses.
    /// </summary>
    void setUserStaffItem(int index)
    {
        // index is the staff sub-list number 0 to 3.
        int id = ClientSocketData.rankData.rankInfo_Read.userRankInfo.staffs[index].id;
        int rank = ClientSocketData.rankData.rankInfo_Read.userRankInfo.staffs[index].rank;
        int property = ClientSocketData.rankData.rankInfo_Read.userRankInfo.staffs[index].property;
        Debug.Log("id3 = " + id);
        if (id > 0)
        {
            // The name is looked up in the local company's staffList by the server-supplied id.
            userItem.transform.FindChild("staff").gameObject.GetComponent<UILabel>().text = MainScripts.playDataManage.company.staffList[id].m_Name;
            userItem.transform.FindChild("company").gameObject.GetComponent<UILabel>().text = MainScripts.playDataManage.company.companyInfo.m_CompanyName;
            // Rank 0 is treated as "not ranked". The rank label is emptied so that UpdateStaffList
            // parses it as 0 and highlights no row.
            if (rank == 0)
            {
                userItem.transform.FindChild("rank").gameObject.SetActive(false);
                userItem.transform.FindChild("rank").gameObject.GetComponent<UILabel>().text = string.Empty;
                userItem.transform.FindChild("wsb").gameObject.SetActive(true);
            }
            else
            {
                userItem.transform.FindChild("rankbg").gameObject.SetActive(false);
                userItem.transform.FindChild("wsb").gameObject.SetActive(false);
                // "D2" pads to two digits. For example, rank 7 becomes "07", which Convert.ToInt32
                // later reads back as 7.
                userItem.transform.FindChild("rank").gameObject.GetComponent<UILabel>().text = rank.ToString("D2");
                userItem.transform.FindChild("rank").gameObject.SetActive(true);
                // Star count comes from the staff's base grade in the game database. With grade 3,
                // stars 0 to 2 get g_Stars1 and stars 3 to 4 get g_Stars2.
                for (int i = 0; i < 5; i++)
                {
                    if (i < MainScripts.GetDataBase.staff[MainScripts.playDataManage.company.staffList[id].m_BaseId].m_grade)
                        userItem.transform.FindChild("start" + i).gameObject.GetComponent<UISprite>().spriteName = "g_Stars1";
                    else
                        userItem.transform.FindChild("start" + i).gameObject.GetComponent<UISprite>().spriteName = "g_Stars2";
                }
            }
            // Written whenever id is positive, whether or not the staff is ranked.
            userItem.transform.FindChild("property").gameObject.GetComponent<UILabel>().text = property.ToString();
        }
       else
            {
                // Placeholder state: the rank is emptied (so no list row is highlighted), names
                // and value are cleared, and the staff label reads "请等待整点刷新".
                userItem.transform.FindChild("rank").gameObject.GetComponent<UILabel>().text = string.Empty;
                userItem.transform.FindChild("rankbg").gameObject.SetActive(false);
                userItem.transform.FindChild("staff").gameObject.GetComponent<UILabel>().text = "请等待整点刷新";
                userItem.transform.FindChild("company").gameObject.GetComponent<UILabel>().text = string.Empty;
                userItem.transform.FindChild("property").gameObject.GetComponent<UILabel>().text = string.Empty;
                for (int i = 0; i < 5; i++)
                        userItem.transform.FindChild("start" + i).gameObject.SetActive(false);
            }
        // The row was cloned inactive in ClickChooseRank. It becomes visible only here, after it
        // is filled.
        userItem.SetActive(true);
    }

    /// <summary>
    /// Own-row for the company tab. index 0, 1 or 2 picks fans, fund or competetion, together with
    /// the matching rank field. The value is shown through ToolSet.RegularizationValue with 2 as
    /// its second argument. Any other index leaves rank at 0 and points unchanged.
    /// </summary>
    void setUserCompanyItem(int index)
    {
        int rank = 0;
        if (index == 0)
        {
            rank = ClientSocketData.rankData.rankInfo_Read.userRankInfo.fansRank;
            userItem.transform.FindChild("points").gameObject.GetComponent<UILabel>().text = ToolSet.RegularizationValue(ClientSocketData.rankData.rankInfo_Read.userRankInfo.fans, 2);
        }
        else if (index == 1)
        {
            rank = ClientSocketData.rankData.rankInfo_Read.userRankInfo.fundRank;
            userItem.transform.FindChild("points").gameObject.GetComponent<UILabel>().text = ToolSet.RegularizationValue(ClientSocketData.rankData.rankInfo_Read.userRankInfo.fund, 2);
        }
        else if (index == 2)
        {
            rank = ClientSocketData.rankData.rankInfo_Read.userRankInfo.competetionRank;
            userItem.transform.FindChild("points").gameObject.GetComponent<UILabel>().text = ToolSet.RegularizationValue(ClientSocketData.rankData.rankInfo_Read.userRankInfo.competetion, 2);
        }
        // Same rank display rule as the staff row, with one difference: rankbg is also hidden in
        // the rank 0 branch.
        if (rank == 0)
        {
            userItem.transform.FindChild("rank").gameObject.SetActive(false);
            userItem.transform.FindChild("rank").gameObject.GetComponent<UILabel>().text = string.Empty;
            userItem.transform.FindChild("wsb").gameObject.SetActive(true);
            userItem.transform.FindChild("rankbg").gameObject.SetActive(false);
        }
        else
        {
            userItem.transform.FindChild("rankbg").gameObject.SetActive(false);
            userItem.transform.FindChild("wsb").gameObject.SetActive(false);
            // Two-digit rank text. UpdateCompanyList reads this text back to highlight the
            // player's row.
            userItem.transform.FindChild("rank").gameObject.GetComponent<UILabel>().text = rank.ToString("D2");
            userItem.transform.FindChild("rank").gameObject.SetActive(true);
        }
        Debug.LogError("companyrank =" + rank);
        // The company label is always the local player's company name, whatever the rank.
        userItem.transform.FindChild("company").gameObject.GetComponent<UILabel>().text = MainScripts.playDataManage.company.companyInfo.m_CompanyName;
        userItem.SetActive(true);
    }

    /// <summary>
    /// Own-row for the game tab. index 0 shows userGames[0].salas with salasRank, and 1 shows
    /// userGames[1].profit with profitRank. This assumes userGames holds at least index + 1
    /// entries.
    /// </summary>
    void setUserGame(int index)
    {
        int rank = 0;
        if (index == 0)
        {
            rank = ClientSocketData.rankData.rankInfo_Read.userRankInfo.salasRank;
            userItem.transform.FindChild("salas").gameObject.GetComponent<UILabel>().text = ClientSocketData.rankData.rankInfo_Read.userRankInfo.userGames[0].salas.ToString();
        }
        else if (index == 1)
        {
            rank = ClientSocketData.rankData.rankInfo_Read.userRankInfo.profitRank;
            userItem.transform.FindChild("salas").gameObject.GetComponent<UILabel>().text = ClientSocketData.rankData.rankInfo_Read.userRankInfo.userGames[1].profit.ToString();
        }
        // Same rank display rule as the company own-row.
        if (rank == 0)
        {
            userItem.transform.FindChild("rank").gameObject.SetActive(false);
            userItem.transform.FindChild("rank").gameObject.GetComponent<UILabel>().text = string.Empty;
            userItem.transform.FindChild("wsb").gameObject.SetActive(true);
            userItem.transform.FindChild("rankbg").gameObject.SetActive(false);
        }
        else
        {
            userItem.transform.FindChild("rankbg").gameObject.SetActive(false);
            userItem.transform.FindChild("wsb").gameObject.SetActive(false);
            userItem.transform.FindChild("rank").gameObject.GetComponent<UILabel>().text = rank.ToString("D2");
            userItem.transform.FindChild("rank").gameObject.SetActive(true);
        }
        // The game name comes from the same userGames slot as the value.
        string gameName = ClientSocketData.rankData.rankInfo_Read.userRankInfo.userGames[index].gameName;
        Debug.Log("gameName = "+gameName);
        // An empty name means no game data yet, so the placeholder text "请等待整点刷新" is shown
        // instead.
        if (gameName.Length<1)
            userItem.transform.FindChild("game").gameObject.GetComponent<UILabel>().text = "请等待整点刷新";
        else
            userItem.transform.FindChild("game").gameObject.GetComponent<UILabel>().text = gameName;
        userItem.transform.FindChild("company").gameObject.GetComponent<UILabel>().text = MainScripts.playDataManage.company.companyInfo.m_CompanyName;
        userItem.SetActive(true);
    }

    /// <summary>
    /// Public entry points for the list tabs. Each rebuilds the sub-list stored in
    /// currentSubPanelIndex and relies on rankInfo_Read already holding the lists for it. If that
    /// sub-list is already on screen, the same-index guard makes this a no-op.
    /// </summary>
    public void GetRankGameInfo()
    {
       ClickChooseDetailRank(currentSubPanelIndex);
    }

    public void GetRankCompanyInfo()
    {
        ClickChooseDetailRank(currentSubPanelIndex);
    }

    public void GetRankStaffInfo()
    {
       ClickChooseDetailRank(currentSubPanelIndex);
    }

    /// <summary>
    /// Public entry point for the awards tab. It rebuilds the award rows from
    /// presatationAward_Read.
    /// </summary>
    public void GetRankAwardInfo() 
    {
        Debug.Log("GetRankAwardInfo");
        UpdateAwardList();
    }

    /// <summary>
    /// Moves the local player's entry within templist, changing the caller's list in place. It
    /// scans from the end for the first entry whose id equals the login playerId, copies its fields
    /// into a new template and removes it. The copy is then inserted before the first remaining
    /// entry whose property equals value. For example, with ids [5, 9, 12], properties [300, 200,
    /// 100], player 9 and value 100, the list becomes [5, copy of 9, 12].
    /// </summary>
    public void SortStaffList(List<StaffInfoTemplate> templist, int value)
    {
        StaffInfoTemplate olderSelft = new StaffInfoTemplate();
        // An empty list is left untouched.
        if (templist.Count > 0)
        {
            for (int i = templist.Count - 1; i >= 0; i--)
            {
                StaffInfoTemplate temp2 = templist[i];

                // Only the first match from the end is moved, because the loop breaks after
                // removing it.
                if (temp2.id == MainScripts.GetAnchor.GetComponent<UIGameLoginHandle>().playerId)
                {
                    olderSelft.rank = temp2.rank;
                    olderSelft.id = temp2.id;
                    olderSelft.staffName = temp2.staffName;
                    olderSelft.companyName = temp2.companyName;
                    olderSelft.quality = temp2.quality;
                    olderSelft.property = temp2.property;
                    templist.Remove(temp2);

                    break;
                }
            }


            // If no remaining entry has a property equal to value, the removed entry is not
            // re-inserted.
            for (int i = 0; i < templist.Count; i++)
            {
                StaffInfoTemplate temp = templist[i];
                if (temp.property == value)
                {
                    templist.Insert(i, olderSelft);
                    break;
                }


            }
        }

    }
    /// <summary>
    /// Builds one row per entry of staffList into ItemListPanel, then resets the scroll view. Rows
    /// are spaced 64 units apart starting at y = -190, so row 2 sits at -318. The row whose rank
    /// equals the own-row's parsed rank gets the y_frame_title3 frame.
    /// </summary>
    void UpdateStaffList()
    {
        for (int i = 0; i < staffList.Count; i++)
        {
            GameObject selfObj = null;

            StaffInfoTemplate temp = null;
            temp = staffList[i];
            selfObj = Instantiate(staffItem) as GameObject;

            // Parenting happens before the local position and scale are set, so both are relative
            // to the list panel.
            selfObj.transform.parent = m_rankPanel.transform.FindChild("ItemListPanel");


            selfObj.transform.localPosition = new Vector3(25, i * -64 - 190f);
            selfObj.transform.FindChild("staff").gameObject.GetComponent<UILabel>().text = temp.staffName;
            selfObj.transform.FindChild("company").gameObject.GetComponent<UILabel>().text = temp.companyName;
            // The VIP icon is shown only for a positive isVip value. Its sprite comes from
            // ToolSet.VipIconByCost.
            bool isVipShow = temp.isVip > 0 ? true : false;
            selfObj.transform.FindChild("isVip").gameObject.SetActive(isVipShow);
            string isvip = ToolSet.VipIconByCost(temp.isVip);
            selfObj.transform.FindChild("isVip").GetComponent<UISprite>().spriteName = isvip;

            // Ranks below 4 get a badge sprite named by the rank number. For example, rank 2 uses
            // "7_icon_no.2".
            if (temp.rank < 4)
            {
                selfObj.transform.FindChild("rankbg").gameObject.SetActive(true);
                selfObj.transform.FindChild("rankbg").gameObject.GetComponent<UISprite>().spriteName = "7_icon_no." + temp.rank;
            }
            else
                selfObj.transform.FindChild("rankbg").gameObject.SetActive(false);
            selfObj.transform.FindChild("rank").gameObject.GetComponent<UILabel>().text = temp.rank.ToString("D2");
            selfObj.transform.FindChild("property").gameObject.GetComponent<UILabel>().text = temp.property.ToString();

            selfObj.transform.localScale = Vector3.one;
            // The own-row's rank label is parsed on every iteration. "未入榜" or empty becomes 0, and
            // text such as "07" becomes 7. Any other non-numeric text would make Convert.ToInt32
            // throw.
            string str = userItem.transform.FindChild("rank").gameObject.GetComponent<UILabel>().text;
            int self = str == "未入榜" || str == string.Empty ? 0 : Convert.ToInt32(str);

            // Matching is by rank value, not by row position.
            if (temp.rank == self)
            {
                selfObj.transform.FindChild("bg").gameObject.GetComponent<UISprite>().spriteName = "y_frame_title3";
            }


            // Staff rows use button index i (tab 0), which ClickRankItemAt maps back to
            // staffList[i].
            selfObj.transform.GetComponent<UIGameButtonMessage>().index = i;

            // Quality text maps to 1 to 5 stars. Any other text gives 0, so all five stars use
            // g_Stars2.
            int quality = 0;
            if (temp.quality == "菜鸟")
                quality = 1;
            else if (temp.quality == "普通")
                quality = 2;
            else if (temp.quality == "资深")
                quality = 3;
            else if (temp.quality == "金牌")
                quality = 4;
            else if (temp.quality == "神级")
                quality = 5;

            for (int j = 0; j < 5; j++)
            {
                if (j < quality)
                    selfObj.transform.FindChild("start" + j).gameObject.GetComponent<UISprite>().spriteName = "g_Stars1";
                else
                    selfObj.transform.FindChild("start" + j).gameObject.GetComponent<UISprite>().spriteName = "g_Stars2";
            }

        }
        
        // Resets the scroll view after all rows are added, so it starts at the top of the new
        // content.
        m_rankPanel.transform.FindChild("ItemListPanel").gameObject.GetComponent<UIScrollView>().ResetPosition();
    }

    /// <summary>
    /// Builds the company rows the same way as UpdateStaffList: same spacing, rank badge, VIP icon
    /// and own-rank highlight. index 0, 1 or 2 chooses whether the value column shows fans, fund or
    /// competetionPoints.
    /// </summary>
    void UpdateCompanyList(int index)
    {
        Debug.Log("achieveList.Count = " + companyList.Count);
        for (int i = 0; i < companyList.Count; i++)
        {
            CompanyInfoTemplate temp = null;

            temp = companyList[i];
            GameObject selfObj = null;
            selfObj = Instantiate(companyItem) as GameObject;

            selfObj.transform.parent = m_rankPanel.transform.FindChild("ItemListPanel");

            selfObj.transform.localPosition = new Vector3(25, i * -64 - 190f);
            if (temp.rank < 4)
            {
                selfObj.transform.FindChild("rankbg").gameObject.SetActive(true);
                selfObj.transform.FindChild("rankbg").gameObject.GetComponent<UISprite>().spriteName = "7_icon_no." + temp.rank;
            }
            else
                selfObj.transform.FindChild("rankbg").gameObject.SetActive(false);
            selfObj.transform.FindChild("rank").gameObject.GetComponent<UILabel>().text = temp.rank.ToString("D2");
            selfObj.transform.FindChild("company").gameObject.GetComponent<UILabel>().text = temp.companyName;

            bool isVipShow = temp.isVip > 0 ? true : false;
            selfObj.transform.FindChild("isVip").gameObject.SetActive(isVipShow);
            selfObj.transform.FindChild("isVip").GetComponent<UISprite>().spriteName = ToolSet.VipIconByCost(temp.isVip);

            selfObj.transform.localScale = Vector3.one;
            string str = userItem.transform.FindChild("rank").gameObject.GetComponent<UILabel>().text;
            int self = str == "未入榜" || str == string.Empty ? 0 : Convert.ToInt32(str);

            if (temp.rank == self)
            {
                selfObj.transform.FindChild("bg").gameObject.GetComponent<UISprite>().spriteName = "y_frame_title3";
            }


            // 100 + i encodes tab 1. ClickRankItemAt takes index % 100 as the position, so the
            // encoding holds for fewer than 100 rows.
            selfObj.transform.GetComponent<UIGameButtonMessage>().index = 100 + i;
            // The value goes through ToolSet.RegularizationValue with 2, like the company own-row.
            if (index == 0)
                selfObj.transform.FindChild("points").gameObject.GetComponent<UILabel>().text = ToolSet.RegularizationValue(temp.fans, 2);
            else if (index == 1)
                selfObj.transform.FindChild("points").gameObject.GetComponent<UILabel>().text = ToolSet.RegularizationValue(temp.fund, 2);
            else if (index == 2)
                selfObj.transform.FindChild("points").gameObject.GetComponent<UILabel>().text = ToolSet.RegularizationValue(temp.competetionPoints, 2);
        }
        m_rankPanel.transform.FindChild("ItemListPanel").gameObject.GetComponent<UIScrollView>().ResetPosition();
    }

    /// <summary>
    /// Builds the game rows. index 0 shows sales and 1 shows profit. The highlight here compares
    /// row position with the own-row rank, not the entry's rank field: an own rank of 3 highlights
    /// the third row (i = 2).
    /// </summary>
    void UpdateGameList(int index)
    {
        for (int i = 0; i < gameList.Count; i++)
        {
            GameObject selfObj = null;

            selfObj = Instantiate(gameItem) as GameObject;
            selfObj.transform.parent = m_rankPanel.transform.FindChild("ItemListPanel");
            selfObj.transform.localPosition = new Vector3(25, i * -64 - 190f);
            // Same top-three badge rule as the other lists.
            if (gameList[i].rank < 4)
            {
                selfObj.transform.FindChild("rankbg").gameObject.SetActive(true);
                selfObj.transform.FindChild("rankbg").gameObject.GetComponent<UISprite>().spriteName = "7_icon_no." + gameList[i].rank;
            }
            else
                selfObj.transform.FindChild("rankbg").gameObject.SetActive(false);
            selfObj.transform.FindChild("rank").gameObject.GetComponent<UILabel>().text = gameList[i].rank.ToString("D2");
            selfObj.transform.FindChild("game").gameObject.GetComponent<UILabel>().text = gameList[i].gameName;
            selfObj.transform.FindChild("company").gameObject.GetComponent<UILabel>().text = gameList[i].companyName;
            selfObj.transform.localScale = Vector3.one;

            bool isVipShow = gameList[i].isVip > 0 ? true : false;
            selfObj.transform.FindChild("isVip").gameObject.SetActive(isVipShow);
            selfObj.transform.FindChild("isVip").GetComponent<UISprite>().spriteName = ToolSet.VipIconByCost(gameList[i].isVip);

            if (index == 0)
                selfObj.transform.FindChild("salas").gameObject.GetComponent<UILabel>().text = gameList[i].salas.ToString();
            else if (index == 1)
                selfObj.transform.FindChild("salas").gameObject.GetComponent<UILabel>().text = gameList[i].profit.ToString();

            // Same parse of the own-row rank text as the other builders. An empty label or "未入榜"
            // gives 0, which matches no row, because i + 1 is at least 1.
            string str = userItem.transform.FindChild("rank").gameObject.GetComponent<UILabel>().text;
            int self = str == "未入榜" || str == string.Empty ? 0 : Convert.ToInt32(str);

            if (i + 1 == self)
            {
                selfObj.transform.FindChild("bg").gameObject.GetComponent<UISprite>().spriteName = "y_frame_title3";
            }


            // 200 + i encodes tab 2, so ClickRankItemAt reads gameList[i].
            selfObj.transform.GetComponent<UIGameButtonMessage>().index = 200 + i;



        }
        m_rankPanel.transform.FindChild("ItemListPanel").gameObject.GetComponent<UIScrollView>().ResetPosition();
    }

    /// <summary>
    /// Rebuilds the awards rows. After clearing the panel, the start j is 0 when
    /// presatationAward_Read.flag is 0 and 1 otherwise. j and i advance together, so j equals i on
    /// every pass. A non-zero flag therefore drops the j = 0 row and shifts the layout up so the
    /// first row still sits at y = -190.
    /// </summary>
    void UpdateAwardList()
    {
        Transform subAwardItemListPanel = m_rankPanel.transform.FindChild("AwardItemListPanel");
        int j = 0;
        // Deferred destroy, as in the other lists. This loop reuses j, which is then overwritten
        // with the start value.
        if (subAwardItemListPanel.childCount > 0)
        {
            for (j = 0; j < subAwardItemListPanel.childCount; j++)
            {
                GameObject o = subAwardItemListPanel.GetChild(j).gameObject;
                Destroy(o);
            }
        }

        if (ClientSocketData.rankData.presatationAward_Read.flag == 0)
            j = 0;
        else
            j = 1;
        // Runs over the remaining entries of GetDataBase.rank, one row each.
        for (int i = j; i < MainScripts.GetDataBase.rank.Count; i++)
        {
            GameObject selfObj = null;
            selfObj = Instantiate(awardItem) as GameObject;
            selfObj.transform.parent = subAwardItemListPanel;
            // Rows are 110 units apart. With flag 0, j = 1 sits at -300; with flag 1, the same j
            // sits at -190.
            if (ClientSocketData.rankData.presatationAward_Read.flag == 0)
                selfObj.transform.localPosition = new Vector3(25, j * -110 - 190f);
            else
                selfObj.transform.localPosition = new Vector3(25, (j - 1) * -110 - 190f);
            // The row title uses database rank entry j + 1.
            selfObj.transform.FindChild("nameText").gameObject.GetComponent<UILabel>().text = MainScripts.GetDataBase.rank[j + 1].m_name;
            selfObj.transform.localScale = Vector3.one;
            // If fewer than five awards arrived, the method logs and stops. The row just created
            // keeps only its title, and the scroll view is not reset.
            if (ClientSocketData.rankData.presatationAward_Read.awardList.Count < 5)
            {
                Debug.Log("get data error");
                return;
            }
            // Rows 4 and 5 show a winning game from awardList[3] or awardList[4], together with
            // its company (name2).
            if (j == 4 || j == 5)
            {
                selfObj.transform.FindChild("top").gameObject.GetComponent<UILabel>().text = "获奖游戏:";
                selfObj.transform.FindChild("topText").gameObject.GetComponent<UILabel>().text = "<" + ClientSocketData.rankData.presatationAward_Read.awardList[j - 1].name + ">";
                selfObj.transform.FindChild("bottomText").gameObject.GetComponent<UILabel>().text = "所属公司:" + ClientSocketData.rankData.presatationAward_Read.awardList[j - 1].name2;
            }
            // Row 1 shows the winning staff member from awardList[0], with the company.
            if (j == 1)
            {
                selfObj.transform.FindChild("top").gameObject.GetComponent<UILabel>().text = "获奖员工:";
                selfObj.transform.FindChild("topText").gameObject.GetComponent<UILabel>().text = "<" + ClientSocketData.rankData.presatationAward_Read.awardList[0].name + ">";
                selfObj.transform.FindChild("bottomText").gameObject.GetComponent<UILabel>().text = "所属公司:" + ClientSocketData.rankData.presatationAward_Read.awardList[0].name2;
            }
            // Rows 2 and 3 show a winning company from awardList[1] or awardList[2]. The company
            // line is hidden because the name already is the company.
            if (j == 2 || j == 3)
            {
                selfObj.transform.FindChild("top").gameObject.GetComponent<UILabel>().text = "获奖公司:";
                selfObj.transform.FindChild("bottomText").gameObject.SetActive(false);
                selfObj.transform.FindChild("topText").gameObject.GetComponent<UILabel>().text = "<" + ClientSocketData.rankData.presatationAward_Read.awardList[j - 1].name + ">";
            }

            // Row 0 shows the local player's own company name rather than an entry from awardList.
            if (j == 0)
            {
                selfObj.transform.FindChild("top").gameObject.GetComponent<UILabel>().text = "获奖公司:";
                selfObj.transform.FindChild("bottomText").gameObject.SetActive(false);
                selfObj.transform.FindChild("topText").gameObject.GetComponent<UILabel>().text = "<" + MainScripts.playDataManage.company.companyInfo.m_CompanyName + ">";
            }
            // 300 + j encodes tab 3. ClickRankItemAt treats j = 0 as the player's own company and
            // any other j as awardList[j - 1].
            selfObj.transform.GetComponent<UIGameButtonMessage>().index = 300 + j;
            j++;
        }
        subAwardItemListPanel.gameObject.GetComponent<UIScrollView>().ResetPosition();


    }


    /// <summary>
    /// Rechecks the given tab's toggle and restores the window's parent scale to one. This undoes
    /// the zero scale ClickRankItemAt applies when it opens a detail view.
    /// </summary>
    public void RecovertyRankPanel(int index)
    {
        Transform panelTrans = m_rankPanel.transform.FindChild("Button/ChooseButton");
        switch ((RankType)index)
        {
            case RankType.Staff:
                panelTrans.FindChild("Staff/Staff").gameObject.GetComponent<UIToggle>().isChecked = true;
                break;
            case RankType.Company:
                panelTrans.FindChild("Company/Company").gameObject.GetComponent<UIToggle>().isChecked = true;
                break;
            case RankType.Game:
                panelTrans.FindChild("Game/Game").gameObject.GetComponent<UIToggle>().isChecked = true;
                break;
            case RankType.Awards:
                panelTrans.FindChild("Awards/Awards").gameObject.GetComponent<UIToggle>().isChecked = true;
                break;

        }
        // The window is hidden and shown by scaling its parent rather than deactivating it, so its
        // state and rows are kept.
        m_rankPanel.transform.parent.localScale = Vector3.one;

    }

    /// <summary>
    /// Decodes a row button index into tab (index / 100) and position (index % 100), then looks up
    /// a player id. For example, 203 reads gameList[3].id. It hides the rank window by zeroing its
    /// parent's scale and opens PlayerDetailInfoHandle with the tab number and that id.
    /// </summary>
    void ClickRankItemAt(int index)
    {
        Debug.LogError("index = " + index);
        int playerID = 0;
        switch (index / 100)
        {
            // Positions index the same list fields the rows were built from, so these fields must
            // not change between building the rows and the click.
            case 0:
                playerID = staffList[index % 100].id;
                break;
            case 1:
                playerID = companyList[index % 100].id;
                break;
            case 2:
                playerID = gameList[index % 100].id;
                break;
            case 3:
                {
                    // Award row 0 shows the player's own company. It opens CompanyViewHanle with
                    // argument 0 and returns before the player-detail view.
                    if (index %100 == 0)
                    {
                        MainScripts.GetAnchor.GetComponent<CompanyViewHanle>().OpenCompanyViewHandle(index %100);
                        m_rankPanel.transform.parent.localScale = Vector3.zero;
                        return;
                    }
                    else
                    {
                        // The other award rows are offset by one into awardList. For example,
                        // button 302 reads awardList[1].playerId.
                        playerID = ClientSocketData.rankData.presatationAward_Read.awardList[index % 100 - 1].playerId;
                        break;
                    }
                }               
        }
        Debug.LogError("playerID =" + playerID);
        // Hidden here, and restored by RecovertyRankPanel.
        m_rankPanel.transform.parent.localScale = Vector3.zero;
        // The tab number tells the detail view which kind of entry the id came from.
        MainScripts.GetAnchor.GetComponent<PlayerDetailInfoHandle>().OpenPlayerDetailInfoViewHandle(index / 100,playerID);
    }
}
