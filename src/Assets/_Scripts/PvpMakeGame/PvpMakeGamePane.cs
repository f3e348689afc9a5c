/*
 * Shows the versus panel and both sides' staff models for PVP game making, then starts or resumes
 * the making stage. Entry comes by city or boss exam (a type number), by championship (a pane
 * type), or by reconnect. Each path shows the versus panel and may run StartPvpMakeGame. That
 * coroutine waits out the panel, waits for the top bar to exist, then lays out players and sets
 * progress. The championship path defers the start while isWaitIngRival is set, until
 * ChampionShipRivalHandle clears it. QuitPvpMakeGameScene destroys everything this component
 * created.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// PVP做游戏（城市争夺、老板考试、锦标赛）：对阵界面，双方参与当前阶段的员工，进入和退出PVP做游戏
/// </summary>
public class PvpMakeGamePane : MonoBehaviour
{
    /// <summary>
    /// StartPvpMakeGame waits this long only when the versus panel exists, then hides it.
    /// </summary>
    private const float VS_SHOW_TIME = 2f;      //对阵界面显示的时间
    /// <summary>
    /// Horizontal spacing of staff models, so the third one added sits at x = 240.
    /// </summary>
    private const float PLAYER_GAP = 120f;      //员工之间的间隔

    /// <summary>
    /// While true, the rival side of the versus panel shows a waiting text, and the championship
    /// entry does not start the coroutine.
    /// </summary>
    public bool isWaitIngRival = false;         //锦标赛等待对手同步
    public List<GameObject> myPlayerList;
    public List<GameObject> pvpPlayerList;

    /// <summary>
    /// Loaded on demand by ShowPvpVsPanel and nulled by hidePvpVsPanel, so null also means no panel
    /// to wait for.
    /// </summary>
    private GameObject m_PvpVsPanel;
    private GameObject m_PvpPlayerPanel;

    /// <summary>
    /// 进入PVP做游戏：1城市争夺，2老板考试；显示对阵后打开创建游戏
    /// </summary>
    public void WantEnterPvpGameScene(int type)
    {
        byte gameStyle;
        if (type == 1)
        {
            //请求的关卡：PVP城市(type 1)是抢占，其余是PVE挑战(关卡界面发送后已关闭，n_CopyPanelPVPID已复位)
            int checkpointId = ClientSocketData.CopyCity_Data.copycityrequestChectPoint_Write.checkpointId;
            gameStyle = MainScripts.GetDataBase.copycity[checkpointId].m_type == 1 ? ConfigurationChange.PVP_STYLE : ConfigurationChange.PVE_STYLE;
        }
        else
        {
            // Types other than 1 take the game style from the boss exam handler.
            gameStyle = MainScripts.GetAnchor.GetComponent<UIBossFosterHandle>().ExamType();
        }
        ShowPvpVsPanel();
        MainScripts.GetAnchor.GetComponent<MakeNewGameHandle>().OpenCreateNewGameInMatch(gameStyle);
    }

    /// <summary>
    /// 锦标赛准备：显示对阵，对手已到就开始，否则等对手(ChampionShipRivalHandle)
    /// </summary>
    public void WantEnterPvpGameScene(CommonDefineManage.PvpPaneType paneType)
    {
        ShowPvpVsPanel();
        // A rival not yet known leaves the start to ChampionShipRivalHandle.
        if (!isWaitIngRival)
        {
            StartCoroutine(StartPvpMakeGame(CurProgress(), false));
        }
    }

    /// <summary>
    /// 锦标赛对手信息到达
    /// </summary>
    public void ChampionShipRivalHandle()
    {
        // The old flag is kept because the panel refresh below must already see it cleared, yet
        // the start decision depends on it.
        bool wasWaitingRival = isWaitIngRival;
        isWaitIngRival = false;
        if (m_PvpVsPanel != null)
        {
            ShowPvpVsPanel();
        }
        // With no deferred start, a late rival only refreshes the panel's name.
        if (!wasWaitingRival)
        {
            return;
        }
        PvpMakeGameTopBarHandle topBar = MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>();
        // No top bar means making has not begun, so the full start runs; otherwise the existing
        // bar is updated and players are rebuilt in place.
        if (topBar.m_pvpMakeGameTopBar == null)
        {
            StartCoroutine(StartPvpMakeGame(CurProgress(), false));
        }
        else
        {
            topBar.UpdateEnemyHandle();
            initScenePlayer();
            topBar.changeProgressValue(CurProgress(), false);
        }
    }

    /// <summary>
    /// 断线重连回到PVP做游戏
    /// </summary>
    public void PvpMakeGameLostConnection(int progressNum)
    {
        // isOff true sets progress without calling beginMakeGameHandle; below CONST_NODE_5 the
        // scheme adjustment window also reopens.
        StartCoroutine(StartPvpMakeGame(progressNum, true));
        if (progressNum < ConfigurationChange.CONST_NODE_5)
        {
            MainScripts.GetAnchor.GetComponent<CreateGameEventHandle>().OpenAdjustOtherSchemeHandle();
        }
    }

    IEnumerator StartPvpMakeGame(int progressNum, bool isOff)
    {
        if (m_PvpVsPanel != null)
        {
            yield return new WaitForSeconds(VS_SHOW_TIME);
            hidePvpVsPanel();
        }
        PvpMakeGameTopBarHandle topBar = MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>();
        topBar.showMakeGameTopBarHandle();
        // initScenePlayer ends by calling initRoleList on the bar, so this loop yields each frame
        // until the bar object exists.
        while (topBar.m_pvpMakeGameTopBar == null)
        {
            yield return null;
        }
        initScenePlayer();
        topBar.changeProgressValue(progressNum, isOff);
        if (!isOff)
        {
            MainScripts.GetAnchor.GetComponent<CreateGameEventHandle>().beginMakeGameHandle();
        }
    }

    //销售后的进度按101算
    int CurProgress()
    {
        CreateGame_Data.ProgressDetailHandle_Read progress = ClientSocketData.createGameData.progressDetailHandle_Read;
        // A positive channel marks the sale stage, so channel 3 with progressNum 4 still yields
        // CONST_NODE_6.
        return progress.channel > 0 ? ConfigurationChange.CONST_NODE_6 : progress.progressNum;
    }

    void ShowPvpVsPanel()
    {
        // Later calls reuse the loaded panel and only rewrite its names and icons.
        if (m_PvpVsPanel == null)
        {
            LoadingResourceType.GetResourceLoad(out m_PvpVsPanel, "Windows/PvpMakeGame/PvpVsPanel", MainScripts.GetAnchor.transform, true);
        }
        CompanyInfo companyInfo = MainScripts.playDataManage.company.companyInfo;
        m_PvpVsPanel.transform.FindChild("player0/name").GetComponent<UILabel>().text = companyInfo.m_CompanyName;
        m_PvpVsPanel.transform.FindChild("player0/icon").GetComponent<UISprite>().spriteName = companyInfo.m_CompanyIcon.ToString();
        Copy_City_Data.Copy_City_Pvp_Push_Read rival = ClientSocketData.CopyCity_Data.copycitypvppush_Read;
        m_PvpVsPanel.transform.FindChild("player1/name").GetComponent<UILabel>().text = isWaitIngRival ? "等待对手..." : rival.cityPlayerName;
        m_PvpVsPanel.transform.FindChild("player1/icon").GetComponent<UISprite>().spriteName = rival.icon.ToString();
    }

    public void hidePvpVsPanel()
    {
        if (m_PvpVsPanel != null)
        {
            LoadingResourceType.DestoryObject(m_PvpVsPanel);
            m_PvpVsPanel = null;
        }
    }

    /// <summary>
    /// 摆出双方参与当前阶段的员工，再让顶部栏取员工列表
    /// </summary>
    public void initScenePlayer()
    {
        if (m_PvpPlayerPanel == null)
        {
            LoadingResourceType.GetResourceLoad(out m_PvpPlayerPanel, "Windows/PvpMakeGame/PvpPlayerPanel", MainScripts.GetAnchor.transform, true);
        }
        // Old models are destroyed first so that repeated calls, such as a rival arriving
        // mid-game, do not stack players.
        ClearPlayers();
        List<StaffType> stageTypes = StageStaffTypes();

        myPlayerList = new List<GameObject>();
        foreach (Staff staff in MainScripts.playDataManage.company.staffList.Values)
        {
            // A Boss passes the state check on any state but is shown only when the stage list
            // holds Boss, that is, during the sale stage.
            if ((staff.state == 1 || staff.staffType == StaffType.Boss) && stageTypes.Contains(staff.staffType))
            {
                Role role = AddPlayer(myPlayerList, m_PvpPlayerPanel.transform.FindChild("my"), staff.staffTemplate);
                role.staff = staff;
            }
        }

        pvpPlayerList = new List<GameObject>();
        // Championship rivals come from the championship data, all others from the city push; a
        // null list shows no rival models.
        List<int> rivalStaffIds = ClientSocketData.createGameData.progressDetailHandle_Read.gameType == ConfigurationChange.CHAM_STYLE
            ? ClientSocketData.championships_Data.championshipsRival_Read.rivalStaffList
            : ClientSocketData.CopyCity_Data.copycitypvppush_Read.employeesList;
        if (rivalStaffIds != null)
        {
            foreach (int staffId in rivalStaffIds)
            {
                BaseStaffTemplate staffTemplate = MainScripts.GetDataBase.staff[staffId];
                if (stageTypes.Contains((StaffType)staffTemplate.m_type))
                {
                    Role role = AddPlayer(pvpPlayerList, m_PvpPlayerPanel.transform.FindChild("pvp"), staffTemplate);
                    // Rival roles get template data, while own roles above get their live Staff.
                    role.SetPvPDate(staffTemplate);
                }
            }
        }
        // The top bar reads the lists, so this call must come after both are built.
        MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().initRoleList();
    }

    //当前阶段出值的员工：开始阶段策划美术程序，各调整阶段对应的一类，推广阶段市场，销售阶段老板
    List<StaffType> StageStaffTypes()
    {
        CreateGame_Data.ProgressDetailHandle_Read progress = ClientSocketData.createGameData.progressDetailHandle_Read;
        List<StaffType> types = new List<StaffType>();
        // The channel is checked first, so the sale stage overrides progressNum. At or below
        // CONST_NODE_1 three types appear. CONST_NODE_2 to 4 give one type each, and any other
        // progress gives Market.
        if (progress.channel > 0)
        {
            types.Add(StaffType.Boss);
        }
        else if (progress.progressNum <= ConfigurationChange.CONST_NODE_1)
        {
            types.Add(StaffType.Designer);
            types.Add(StaffType.Artist);
            types.Add(StaffType.Programmer);
        }
        else if (progress.progressNum == ConfigurationChange.CONST_NODE_2)
        {
            types.Add(StaffType.Designer);
        }
        else if (progress.progressNum == ConfigurationChange.CONST_NODE_3)
        {
            types.Add(StaffType.Artist);
        }
        else if (progress.progressNum == ConfigurationChange.CONST_NODE_4)
        {
            types.Add(StaffType.Programmer);
        }
        else
        {
            types.Add(StaffType.Market);
        }
        return types;
    }

    //加一个员工：player{i}/player/role，role上有Role
    Role AddPlayer(List<GameObject> playerList, Transform parent, BaseStaffTemplate staffTemplate)
    {
        // The new index is the list's current count, so models are named player0, player1 and so
        // on, spaced along x.
        GameObject player = new GameObject("player" + playerList.Count);
        player.transform.parent = parent;
        player.transform.localPosition = new Vector3(playerList.Count * PLAYER_GAP, 0, 0);
        GameObject playerNode = new GameObject("player");
        playerNode.transform.parent = player.transform;
        playerNode.transform.localPosition = Vector3.zero;

        GameObject prefab = Resources.Load("Model/Role/" + staffTemplate.m_model) as GameObject;
        if (prefab == null)
        {
            // A missing model falls back to the type's default, so type 3 loads
            // Model/Role/role3001.
            prefab = Resources.Load("Model/Role/role" + staffTemplate.m_type + "001") as GameObject;
        }
        GameObject roleObj = Instantiate(prefab) as GameObject;
        roleObj.name = "role";
        roleObj.transform.parent = playerNode.transform;
        roleObj.transform.localPosition = Vector3.zero;
        Role role = roleObj.AddComponent<Role>();
        roleObj.transform.localScale = role.MODELSTANDARDSIZE;
        // Play needs m_Animation, so it is assigned first.
        role.m_Animation = roleObj.GetComponent<Animation>();
        role.Play(ActionIndex.m_work, WrapMode.Loop);
        playerList.Add(player);
        return role;
    }

    void ClearPlayers()
    {
        foreach (List<GameObject> playerList in new List<GameObject>[] { myPlayerList, pvpPlayerList })
        {
            if (playerList != null)
            {
                foreach (GameObject player in playerList)
                {
                    Destroy(player);
                }
            }
        }
    }

    /// <summary>
    /// 退出PVP做游戏
    /// </summary>
    public void QuitPvpMakeGameScene()
    {
        // Lists and flag are reset and both panels nulled, so the next entry reloads panels and
        // starts from no waiting.
        ClearPlayers();
        myPlayerList = null;
        pvpPlayerList = null;
        isWaitIngRival = false;
        hidePvpVsPanel();
        if (m_PvpPlayerPanel != null)
        {
            LoadingResourceType.DestoryObject(m_PvpPlayerPanel);
            m_PvpPlayerPanel = null;
        }
    }
}
