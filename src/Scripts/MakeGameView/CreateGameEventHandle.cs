/*
 * Drives the client side of making a game from server progress records.
 * MakeGameProgressDetailHandle reads the latest record from ClientSocketData. If no
 * theme-and-channel pairing is set locally, it rebuilds that selection from the record and hands
 * control to MakeGameProgressOffLineHandle or the PvP pane. Otherwise it advances the top bar for
 * the reported stage, branching on MakeGameType() between single-player (1) and PvP. Later steps
 * are scheduled with Unity Invoke by the method name held in stopFuncitonName, and
 * stopMakeGameTime pauses and resumes that call using startTime and passTime. Each of the six
 * scheduled handlers clears stopFuncitonName when it runs, and server replies such as
 * ReturnShaloEffect update the shared progress record.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CreateGameEventHandle : MonoBehaviour
{

    /// <summary>
    /// Last progress record read from ClientSocketData; stopMakeGameTime only forwards pause and
    /// resume to a top bar once this is non-null.
    /// </summary>
    private CreateGame_Data.ProgressDetailHandle_Read ProgressDetail = null;
    /// <summary>
    /// Stage number stored when a progress pass reaches its end, and after a single-player
    /// CONST_NODE_5 replay.
    /// </summary>
    private int oldProgress = 0;
    private bool isMakeGame = false;
    private bool isOpen = false;
    /// <summary>
    /// Time.time when the pending Invoke was last started or resumed; stopMakeGameTime subtracts it
    /// from the pause time to measure elapsed time.
    /// </summary>
    private float startTime;
    /// <summary>
    /// Seconds already spent on the pending Invoke before pauses; on resume it is subtracted from
    /// the base delay, e.g. a 4s call paused after 1.5s is rescheduled for 2.5s.
    /// </summary>
    private float passTime;
    /// <summary>
    /// True while the flow is paused; beginMakeGameHandle resets it to false, and stopMakeGameTime
    /// returns early when asked for the state it already has.
    /// </summary>
    public bool isStopNow = false;


    /// <summary>
    /// Set when a record arrives while paused before any theme is known; stopMakeGameTime(false)
    /// clears it and reruns MakeGameProgressDetailHandle.
    /// </summary>
    private bool isFreshYet = false;
    /// <summary>
    /// Name of the method currently pending through Invoke, so a pause can CancelInvoke it and a
    /// resume can reschedule it; empty when nothing is pending.
    /// </summary>
    private string stopFuncitonName = string.Empty;

    void Start()
    {

    }

    void Update()
    {

    }

    public IEnumerator MakeGameProgressDetailHandle()//接收游戏进度数据
    {
        // Read once per pass; a null record skips both blocks, so oldProgress is left unchanged.
        ProgressDetail = ClientSocketData.createGameData.progressDetailHandle_Read;

        if (ProgressDetail != null)
        {
            // With no pairing set locally, the selection is rebuilt from the record before any
            // stage handling, and every path in this block ends with yield break.
            if (ClientSocketData.createGameData.newGameDataManager.curThemeAndChanel == null)
            {
                // While paused, the whole rebuild is deferred; isFreshYet makes the resume start
                // this coroutine again.
                if (isStopNow)
                {
                    isFreshYet = true;
                    yield break;
                }

                // 主题和玩法类型
                if (ProgressDetail.theme > 0 && ProgressDetail.gameStlye > 0)
                {
                    // Both ids index the typeexpand table, and the pairing is the first
                    // typeemphasisList entry matching both theme and style, which Find returns as
                    // null if none matches.
                    BaseTypeexpandTemplate curTheme = MainScripts.GetDataBase.typeexpand[ProgressDetail.theme];
                    BaseTypeexpandTemplate curStyle = MainScripts.GetDataBase.typeexpand[ProgressDetail.gameStlye];
                    BaseTypeemphasisTemplate curThemeAndChanel = MainScripts.GetDataBase.typeemphasisList.Find(item => item.m_theme == ProgressDetail.theme && item.m_type == ProgressDetail.gameStlye);

                    ClientSocketData.createGameData.newGameDataManager.curGameName = ProgressDetail.gameName;
                    ClientSocketData.createGameData.newGameDataManager.curThemeAndChanel = curThemeAndChanel;
                    ClientSocketData.createGameData.newGameDataManager.curStyle = curStyle;
                    ClientSocketData.createGameData.newGameDataManager.curTheme = curTheme;
                }

                // Single-player shows the top bar and replays the stage offline; PvP passes the
                // pane CONST_NODE_6 whenever a channel is already set, otherwise the reported
                // stage.
                if (CommonFunction.MakeGameType() == 1)
                {
                    MainScripts.GetAnchor.GetComponent<MakeGameTopBarHandle>().showMakeGameTopBarHandle();
                    MakeGameProgressOffLineHandle();
                }
                else
                {
                    Debug.LogError("ProgressDetail.channel :" + ProgressDetail.channel + "ProgressDetail.progressNum:" + ProgressDetail.progressNum);
                    if (ProgressDetail.channel > 0)
                    {
                        MainScripts.GetAnchor.GetComponent<PvpMakeGamePane>().PvpMakeGameLostConnection(ConfigurationChange.CONST_NODE_6);
                    }
                    else
                    {
                        MainScripts.GetAnchor.GetComponent<PvpMakeGamePane>().PvpMakeGameLostConnection(ProgressDetail.progressNum);
                    }
                }

                // The channel is stored after the calls above, so those handlers still see the
                // curChanel held before this record.
                if (ProgressDetail.channel > 0)
                {
                    BaseChanelTemplate curChanel = MainScripts.GetDataBase.channel[ProgressDetail.channel];
                    ClientSocketData.createGameData.newGameDataManager.curChanel = curChanel;
                }
                yield break;
            }


            //进入游戏进度处理界面
            Debug.LogError("ProgressDetail.progressNum" + ProgressDetail.progressNum);
            // At CONST_NODE_1, gameType 8 enters the PvP PrepareSpeed pane after a 0.1s wait; any
            // other type sets the top bar and starts the incident timer.
            if (ProgressDetail.progressNum == ConfigurationChange.CONST_NODE_1)
            {
                Debug.LogError("ProgressDetail.gameStlye" + ProgressDetail.gameType);
                if (ProgressDetail.gameType == 8)
                {
                    yield return new WaitForSeconds(.1f);

                    // An empty rival company name flags the pane as waiting for a rival; both
                    // branches then enter the same PrepareSpeed pane.
                    if (ClientSocketData.championships_Data.championshipsRival_Read.m_RivalcompanyName == string.Empty)
                    {
                        MainScripts.GetAnchor.GetComponent<PvpMakeGamePane>().isWaitIngRival = true;
                        Debug.LogError("ZHUNEBI");  // 进入准备
                        MainScripts.GetAnchor.GetComponent<PvpMakeGamePane>().WantEnterPvpGameScene(CommonDefineManage.PvpPaneType.PrepareSpeed);
                    }
                    else
                    {
                        Debug.LogError("gameStlye");
                        MainScripts.GetAnchor.GetComponent<PvpMakeGamePane>().WantEnterPvpGameScene(CommonDefineManage.PvpPaneType.PrepareSpeed);
                    }
                }
                else
                {
                    if (CommonFunction.MakeGameType() == 1)
                    {
                        MainScripts.GetAnchor.GetComponent<MakeGameTopBarHandle>().showMakeGameTopBarHandle();
                        MainScripts.GetAnchor.GetComponent<MakeGameTopBarHandle>().changeProgressValue(ProgressDetail.progressNum, false);
                    }
                    else
                    {
                        MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().changeProgressValue(ProgressDetail.progressNum, false);
                    }

                    beginMakeGameHandle();
                }

            }
            else if (ProgressDetail.progressNum < ConfigurationChange.CONST_NODE_5)
            {
                // Stages below CONST_NODE_5, other than CONST_NODE_1, only move the progress bar.
                if (CommonFunction.MakeGameType() == 1)
                {
                    MainScripts.GetAnchor.GetComponent<MakeGameTopBarHandle>().changeProgressValue(ProgressDetail.progressNum, false);
                }
                else
                {
                    if (ProgressDetail.gameType == 8)
                    {
                        // For gameType 8 the bar is held while this side is ahead of the rival's
                        // m_plan and the rival's m_type is 0. The pane is flagged as waiting and
                        // the coroutine stops before oldProgress is written, e.g. own stage 3
                        // against rival plan 2 waits.
                        if (ClientSocketData.createGameData.progressDetailHandle_Read.progressNum > ClientSocketData.championships_Data.championshipsRival_Read.m_plan &&
                           ClientSocketData.championships_Data.championshipsRival_Read.m_type == 0)
                        {
                            MainScripts.GetAnchor.GetComponent<PvpMakeGamePane>().isWaitIngRival = true;
                            Debug.LogError("不同步，先不开始我：" + ClientSocketData.createGameData.progressDetailHandle_Read.progressNum + "他" + ClientSocketData.championships_Data.championshipsRival_Read.m_plan);
                            Debug.LogError("MainScripts.GetAnchor.GetComponent<PvpMakeGamePane>().isWaitIngRival" + MainScripts.GetAnchor.GetComponent<PvpMakeGamePane>().isWaitIngRival);
                            yield break;
                        }

                        MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().changeProgressValue(ProgressDetail.progressNum, false);
                    }
                    else
                    {
                        MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().changeProgressValue(ProgressDetail.progressNum, false);
                    }
                }
            }
            else if (ProgressDetail.progressNum == ConfigurationChange.CONST_NODE_5)
            {
                Debug.LogError("ProgressDetail.progressNum == ConfigurationChange.CONST_NODE_5");
                // At CONST_NODE_5, a set channel moves the bar straight to CONST_NODE_6; without
                // one, the debug guide starts and the bar shows the reported stage.
                if (ProgressDetail.channel > 0)
                {
                    Debug.LogError("ProgressDetail.channel > 0");
                    if (CommonFunction.MakeGameType() == 1)
                    {
                        MainScripts.GetAnchor.GetComponent<MakeGameTopBarHandle>().changeProgressValue(ConfigurationChange.CONST_NODE_6, false);
                    }
                    else
                    {
                        Debug.LogError("1111");
                        // In PvP with gameType 8 and the rival's m_sales and m_type both 0, the
                        // bar is not advanced and the pane waits instead.
                        if (ProgressDetail.gameType == 8 &&
                            ClientSocketData.championships_Data.championshipsRival_Read.m_sales == 0 && ClientSocketData.championships_Data.championshipsRival_Read.m_type == 0)
                        {
                            MainScripts.GetAnchor.GetComponent<PvpMakeGamePane>().isWaitIngRival = true;
                            Debug.LogError("ClientSocketData.championships_Data.championshipsRival_Read.m_sales == 0");
                        }
                        else
                        {
                            Debug.LogError("1111");
                            MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().changeProgressValue(ConfigurationChange.CONST_NODE_6, false);
                        }
                    }
                }
                else
                {


                    Debug.LogError("1111");

                    beginDebugGameHandle();
                    if (CommonFunction.MakeGameType() == 1)
                    {
                        MainScripts.GetAnchor.GetComponent<MakeGameTopBarHandle>().changeProgressValue(ProgressDetail.progressNum, false);
                    }
                    else
                    {
                        MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().changeProgressValue(ProgressDetail.progressNum, false);
                    }

                }
            }
        }
        // Reached only when no yield break fired above.
        if (ProgressDetail != null)
        {
            oldProgress = ProgressDetail.progressNum;
        }
    }

    /// <summary>
    /// Replays a stage in single-player after the selection is rebuilt. CONST_NODE_2 and
    /// CONST_NODE_3 set isAdjustStyle to 1 and 2 before opening the next scheme. CONST_NODE_4 sends
    /// the finish message, and CONST_NODE_5 opens PopularizeSelectHandle or the debug guide
    /// depending on the channel.
    /// </summary>
    public void MakeGameProgressOffLineHandle()//游戏进度思索
    {
        ProgressDetail = ClientSocketData.createGameData.progressDetailHandle_Read;

        if (ProgressDetail.progressNum == ConfigurationChange.CONST_NODE_1)
        {
            //正常调整方案
            OpenAdjustOtherSchemeHandle();
        }
        else if (ProgressDetail.progressNum == ConfigurationChange.CONST_NODE_5)
        {
            ClientSocketData.createGameData.newGameDataManager.isAdjustStyle = 4;
            if (ProgressDetail.channel > 0)
            {
                MainScripts.GetAnchor.GetComponent<PopularizeSelectHandle>().OpenPopularizeSelectHandle();
            }
            else
            {
                beginDebugGameHandle();
            }
            oldProgress = ProgressDetail.progressNum;
        }
        else if (ProgressDetail.progressNum == ConfigurationChange.CONST_NODE_2)
        {
            //拿第二次调整数据
            ClientSocketData.createGameData.newGameDataManager.isAdjustStyle = 1;
            OpenAdjustOtherSchemeHandle();
        }
        else if (ProgressDetail.progressNum == ConfigurationChange.CONST_NODE_3)
        {
            ClientSocketData.createGameData.newGameDataManager.isAdjustStyle = 2;
            OpenAdjustOtherSchemeHandle();
        }
        else if (ProgressDetail.progressNum == ConfigurationChange.CONST_NODE_4)
        {
            ClientSocketData.createGameData.newGameDataManager.isAdjustStyle = 4;
            // Send(14, 8, ...) is the same message gameFinishHandle sends when no outside work is
            // selected.
            ClientSocketData.createGameData.finishGame_Write.Send(14,
               8, ClientSocketData.clientTcp_Game.clientTcp.writeCache);
        }

        // Here the second argument is true, unlike the false used in MakeGameProgressDetailHandle;
        // the bar goes to CONST_NODE_6 whenever a channel exists.
        if (ProgressDetail.channel > 0)
        {
            MainScripts.GetAnchor.GetComponent<MakeGameTopBarHandle>().changeProgressValue(ConfigurationChange.CONST_NODE_6, true);
        }
        else
        {
            MainScripts.GetAnchor.GetComponent<MakeGameTopBarHandle>().changeProgressValue(ProgressDetail.progressNum, true);
        }
    }

    //如果进入调整状态或者弹窗消息或弹窗弹出时，就调用这个暂停调整状态
    public void stopMakeGameTime(bool isStop)
    {
        //判断是否在游戏状态中
        if (!ClientSocketData.createGameData.newGameDataManager.isMakeGame) { return; }

        // Returning early on a repeated state keeps one pause from adding its elapsed time to
        // passTime twice.
        if (isStopNow == isStop)
        {
            return; // 防止多次执行相同代码
        }
        // Top-bar timers are toggled only once a progress record has been seen; the pause flag and
        // Invoke bookkeeping below run either way.
        if (ProgressDetail != null)//停止其时间流动
        {
            if (CommonFunction.MakeGameType() == 1)
            {
                MainScripts.GetAnchor.GetComponent<MakeGameTopBarHandle>().stopMakeGameTime(isStop);
            }
            else
            {
                MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().stopMakeGameTime(isStop);
            }
        }
        isStopNow = isStop;
        if (isStop)
        {
            // Accumulate the time spent on the pending call before cancelling it, e.g. started at
            // 10.0s and paused at 10.15s adds 0.15s, leaving 0.05s of a 0.2s delay.
            passTime += Time.time - startTime;
            CancelInvoke(stopFuncitonName);

        }
        else
        {
            // On resume the pending call is rescheduled with its original base delay (0.2s, 4s or
            // 13.2s) minus elapsed time; an empty or unlisted name matches no branch, so nothing
            // is rescheduled.
            CancelInvoke(stopFuncitonName);
            startTime = Time.time;
            if (stopFuncitonName == "OpenAdjustOtherSchemeHandle")
            {
                Invoke(stopFuncitonName, .2f - passTime);
            }
            else if (stopFuncitonName == "OpenFinishGameDevelopHandle")
            {
                Invoke(stopFuncitonName, .2f - passTime);
            }
            else if (stopFuncitonName == "OpenPopularizeResultHandle")
            {
                Invoke(stopFuncitonName, 4f - passTime);
            }
            else if (stopFuncitonName == "OpenSalesGameHandle")
            {
                Invoke(stopFuncitonName, .2f - passTime);
            }
            else if (stopFuncitonName == "gameFinishHandle")
            {
                Invoke(stopFuncitonName, .2f - passTime);
            }
            else if (stopFuncitonName == "OpenPvpResultSalesHandle")
            {
                Invoke(stopFuncitonName, 13.2f - passTime);
            }

            // A rebuild deferred while paused runs now, after the pending call has been
            // rescheduled.
            if (isFreshYet)
            {
                isFreshYet = false;
                StartCoroutine(MakeGameProgressDetailHandle());
            }
        }


    }

    public void MakeGameSpeenUpHandle()
    {
        // Speeds up only when VipLevle() is above zero and the user-centre ifUpSpeed flag is set.
        if (MainScripts.GetAnchor.GetComponent<VipHandle>().VipLevle() > 0 && MainScripts.GetAnchor.GetComponent<UserCenterPanelHandle>().ifUpSpeed)
        {
            ToolSet.UpSpeen();
        }
    }

    //开启制作阶段和突发事件组合流程
    public void beginMakeGameHandle()
    {
        // Unpauses and opens the flag2 incident stage after 2s; this Invoke is not recorded in
        // stopFuncitonName, so stopMakeGameTime does not cancel or delay it.
        isStopNow = false;
        Invoke("ShowIncidentFlag2", 2f);
    }

    private void ShowIncidentFlag2()
    {
        Debug.LogError("ShowIncidentFlag2进去突发事件。。。。。。");
        StartCoroutine(MainScripts.GetAnchor.GetComponent<UIIncidentHandle>().OpenIncident(0, UIIncidentHandle.incidentStage.flag2));
    }

    private void gameFinishHandle()
    {
        stopFuncitonName = string.Empty;
        // With outside work selected and selectOutSide_Read.result above 0, that panel is shown;
        // otherwise isAdjustStyle becomes 4 and the finish message is sent.
        if (ClientSocketData.createGameData.selectOutSide_Read.result > 0 && ClientSocketData.createGameData.selectOutSide_Write.curSlectItem != null)
        {
            MainScripts.GetAnchor.GetComponent<OutSideShowPanelHandle>().showOutSideWorkHandle();
        }
        else
        {
            ClientSocketData.createGameData.newGameDataManager.isAdjustStyle = 4;
            ClientSocketData.createGameData.finishGame_Write.Send(14,
               8, ClientSocketData.clientTcp_Game.clientTcp.writeCache);
        }
    }

    //debug状态的开始
    void beginDebugGameHandle()
    {
        MainScripts.GetAnchor.GetComponent<UIGuideHandle>().PlayMakeGameGapGuide(1);
    }

    //开始游戏结果计算
    void beginCalculatePopularizeHandle()
    {
        // Both branches reset passTime; when paused, only the name is stored, so the 4s call is
        // first scheduled on resume.
        if (!isStopNow)
        {
            passTime = 0;
            startTime = Time.time;
            stopFuncitonName = "OpenPopularizeResultHandle";
            Invoke(stopFuncitonName, 4f);
        }
        else
        {
            passTime = 0;
            stopFuncitonName = "OpenPopularizeResultHandle";
        }
    }

    //游戏结果界面
    void beginCalculatePopularizeResultHandle()
    {
        // Schedules OpenPopularizeResultHandle the same way beginCalculatePopularizeHandle does.
        if (!isStopNow)
        {
            passTime = 0;
            startTime = Time.time;
            stopFuncitonName = "OpenPopularizeResultHandle";
            Invoke(stopFuncitonName, 4f);
        }
        else
        {
            passTime = 0;
            stopFuncitonName = "OpenPopularizeResultHandle";
        }
    }

    /// <summary>
    /// Opens the flag8 incident and cancels any pending call, then picks the next step. Debug state
    /// goes to OpenFinishGameDevelopHandle; otherwise isAdjustStyle 3 goes to gameFinishHandle,
    /// values below 4 to OpenAdjustOtherSchemeHandle, and anything else to OpenSalesGameHandle.
    /// E.g. isAdjustStyle 2 outside debug schedules OpenAdjustOtherSchemeHandle in 0.2s.
    /// </summary>
    public void BeforeOpenAdjustPanel()
    {
        StartCoroutine(MainScripts.GetAnchor.GetComponent<UIIncidentHandle>().OpenIncident(0, UIIncidentHandle.incidentStage.flag8));
        CancelInvoke(stopFuncitonName);
        if (!ClientSocketData.createGameData.newGameDataManager.isDebugState)
        {
            if (ClientSocketData.createGameData.newGameDataManager.isAdjustStyle == 3)
            {
                stopFuncitonName = "gameFinishHandle";
            }
            else
            {
                if (ClientSocketData.createGameData.newGameDataManager.isAdjustStyle < 4)
                {
                    stopFuncitonName = "OpenAdjustOtherSchemeHandle";
                }
                else
                {
                    stopFuncitonName = "OpenSalesGameHandle";
                }
            }
        }
        else
        {
            stopFuncitonName = "OpenFinishGameDevelopHandle";
        }

        if (!string.IsNullOrEmpty(stopFuncitonName))
        {
            // When paused, the name is kept with passTime 0, so the resume waits the full 0.2s.
            if (!isStopNow)
            {
                passTime = 0;
                startTime = Time.time;
                Invoke(stopFuncitonName, .2f);
            }
            else
            {
                passTime = 0;
            }
        }
    }

    //拿到下一阶段数据
    public void OpenAdjustOtherSchemeHandle()
    {
        // Cleared first, so a pause while the opened panel is showing finds no pending call to
        // cancel.
        stopFuncitonName = string.Empty;
        if (ClientSocketData.createGameData.selectOutSide_Read.result > 0 && ClientSocketData.createGameData.selectOutSide_Write.curSlectItem != null)
        {
            MainScripts.GetAnchor.GetComponent<OutSideShowPanelHandle>().showOutSideWorkHandle();
        }
        else if (ClientSocketData.createGameData.newGameDataManager.isAdjustStyle == 0)
        {
            // isAdjustStyle 0 asks the server for the shalo effect, and the reply is handled in
            // ReturnShaloEffect.
            QuestShaloEffect();
        }
        else
        {
            //调试状态
            MainScripts.GetAnchor.GetComponent<AdjustSchemeHandleNew>().OpenAdjustSchemeHandle(ClientSocketData.createGameData.newGameDataManager.isAdjustStyle);
        }
    }

    private void OpenFinishGameDevelopHandle()
    {
        stopFuncitonName = string.Empty;
        MainScripts.GetAnchor.GetComponent<FinishGameDevelopHandle>().OpenFinishGameDevelopHandle();
    }

    private void OpenPopularizeResultHandle()
    {
        stopFuncitonName = string.Empty;
    }

    /// <summary>
    /// Single-player opens the sell pane. PvP enters the sell state and schedules the result panel
    /// after 13.2s, tracked in stopFuncitonName so it can be paused.
    /// </summary>
    public void OpenSalesGameHandle()
    {
        stopFuncitonName = string.Empty;
        if (CommonFunction.MakeGameType() == 1)
        {
            MainScripts.GetAnchor.GetComponent<SaleGamePaneHandle>().OpenStaffSellPaneHandleHandle();
        }
        else
        {
            MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().EnterPvpSellGameState();
            stopFuncitonName = "OpenPvpResultSalesHandle";
            passTime = 0;
            startTime = Time.time;
            Invoke(stopFuncitonName, 13.2f);
        }
    }

    void OpenPvpResultSalesHandle()
    {
        stopFuncitonName = string.Empty;
        MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().OpenPvpResultSalesPanel();
    }

    // 询问服务器是否有派吃
    public void QuestShaloEffect()
    {
        ClientSocketData.createGameData.shaloEffect_Write.Send(14, 17,
                                                                    ClientSocketData.clientTcp_Game.clientTcp.writeCache);
    }

    // 服务器返回
    public void ReturnShaloEffect()
    {
        // A value of 0 starts the team-skill playback. A positive value adds effectNum × company
        // level × the second number parsed from incident 58's m_parameter2 to fun, art and
        // stability, e.g. effect 2, level 5 and a parsed 10 adds 100 to each. Negative values
        // change nothing.
        int effectNum = ClientSocketData.createGameData.shaloEffect_Read.effectNum;
        // 0是没有，大于零是特效数值。 也和开始拿进度一并进入
        if (effectNum == 0)
        {
            StartCoroutine(MainScripts.GetAnchor.GetComponent<StaffTeamSkillHandle>().StartPlayTeamSkill());
        }
        else if (effectNum > 0)
        {
            // 有派吃特效
            string shalo_Str = MainScripts.GetDataBase.incident[58].m_parameter2;
            int[] shalo = CommonFunction.StringToIntArray2(shalo_Str);
            int backNum = effectNum * MainScripts.playDataManage.company.companyInfo.m_CompanyLevel * shalo[1];

            ClientSocketData.createGameData.progressDetailHandle_Read.funNum += backNum;
            ClientSocketData.createGameData.progressDetailHandle_Read.artNum += backNum;
            ClientSocketData.createGameData.progressDetailHandle_Read.stabilityNum += backNum;
        }
    }

}
