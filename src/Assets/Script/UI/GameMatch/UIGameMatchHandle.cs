/*
 * Drives the game-competition window. Opening it loads the panel, from Resources in the editor or
 * from an asset bundle otherwise, sends an open request (state 0) and a remaining-time request to
 * the server, and hides the main panel; closing reverses these and sends state 1. Server data is
 * applied by UpdateGameMatch and UpdateSurTimeAndPeople, and a self-restarting CountDown coroutine
 * lowers surTime once a second. When the match data's isEnd flag is set, ShowPrizeHandle starts
 * ShowPrize, which reveals the places from last to first through PlayRotate's tween sequence and
 * writes each one into its current-top slot.
 */
using UnityEngine;
using System.Collections;
using System;

public class UIGameMatchHandle : MonoBehaviour 
{
    private GameObject m_GameMatch;   //整个比赛UI
    /// <summary>
    /// Remaining time, lowered by one on each CountDown tick and shown through
    /// ToolSet.RegularizationTime; it can be overwritten at any moment by server data.
    /// </summary>
    private int surTime;
    /// <summary>
    /// Set when the prize reveal starts and cleared when ShowPrize finishes or the window closes;
    /// ShowPrizeHandle checks it so two reveals never overlap.
    /// </summary>
    private bool ifShowPrize;
    /// <summary>
    /// Indexed by place minus one: entry 0 introduces first place, 1 second, 2 third; ShowPrize
    /// walks it backwards.
    /// </summary>
    private string[] prizeInfo = new string[]
    { 
        "本次的冠军获得者究竟会花落谁家呢，请看大屏幕",
        "接下来，让我们揭晓第2名的获得者",
        "本次游戏大赛第3名的获得者是："
    };
    // Use this for initialization
    void Start() 
    {

    }
    //打开比赛界面
    public void OpenGameMatch()
    {
        // Wraps the coroutine so callers without a coroutine context can start the
        // load-then-request sequence.
        StartCoroutine(OpenGameMatch_IE());
    }
    IEnumerator OpenGameMatch_IE()
    {
        // The panel is built only once; later calls reuse it but still resend both requests and
        // hide the main panel again.
        if (m_GameMatch == null)
        {
            if (MainScripts.isEditor)
            {
                LoadingResourceType.GetResourceLoad(out m_GameMatch, "Windows/GameMatch/GameMatchPanel", MainScripts.GetAnchor.transform, true);
            }
            else
            {
                // The bundle download must finish before InstanceObject can create the panel from
                // it, hence the yield.
                yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(String.Empty, "GameMatchPanel", Resource_Type.Resource_Windows));
                m_GameMatch = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("GameMatchPanel", MainScripts.GetAnchor.transform, Resource_Type.Resource_Windows, true);
            }
        }

        // State 0 marks the window as open; ExitGameMatch sends the same message with state 1.
        ClientSocketData.gameMatch_Data.gameMatchOpen_Write.m_state = 0;
        ClientSocketData.gameMatch_Data.gameMatchOpen_Write.Send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);
        // Asks for the remaining time and entrant count, which UpdateSurTimeAndPeople reads from
        // gameMatchSurTime_Read.
        ClientSocketData.gameMatch_Data.gameMatchSurTime_Write.Send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);

        //打开该界面时，并未主界面隐藏
        if (MainScripts.GetAnchor.GetComponent<MainViewHandle>().m_mainPane != null)
        {
            MainScripts.GetAnchor.GetComponent<MainViewHandle>().m_mainPane.SetActive(false);
        }

        // Passes false while the window is open; ExitGameMatch passes true.
        MainScripts.GetAnchor.GetComponent<NewsHandle>().changeMarqueeDepth(false);
    }
    //关闭清除
    public void ExitGameMatch()
    {
        // Both reveal coroutines were started by name, so they can be stopped by name here.
        // CountDown is not stopped, but it ends itself once it finds m_GameMatch gone.
        StopCoroutine("ShowPrize");
        StopCoroutine("PlayRotate");
        // Cleared so a later opening can run the reveal again.
        ifShowPrize = false;
        if (m_GameMatch != null)
        {
            LoadingResourceType.DestoryObject(m_GameMatch);
        }
        ClientSocketData.gameMatch_Data.gameMatchOpen_Write.m_state = 1;
        ClientSocketData.gameMatch_Data.gameMatchOpen_Write.Send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);

        if (MainScripts.GetAnchor.GetComponent<MainViewHandle>().m_mainPane != null)
        {
            MainScripts.GetAnchor.GetComponent<MainViewHandle>().m_mainPane.SetActive(true);
        }

        MainScripts.GetAnchor.GetComponent<NewsHandle>().changeMarqueeDepth(true);

    }
    /// <summary>
    /// 倒计时
    /// </summary>
    /// <returns></returns>
    IEnumerator CountDown()
    {
        // Each run is a single tick that restarts itself by name instead of looping, so
        // StopCoroutine("CountDown") can cut the chain. With surTime 2: after 1 s it becomes 1 and
        // the coroutine restarts; after another second it becomes 0, the play button is hidden and
        // no restart follows.
        yield return new WaitForSeconds(1);
        surTime--;
        if (m_GameMatch != null)
        {
            Transform surTimePanel = m_GameMatch.transform.FindChild("ShowPanel/nowTheme/surTime");
            surTimePanel.GetComponent<UILabel>().text = ToolSet.RegularizationTime(surTime, 0);
        }
        // The panel may have been destroyed during the wait; the chain then ends without touching
        // it.
        if (m_GameMatch == null)
        {
            StopCoroutine("CountDown");
            yield break;
        }
        // Clamped at 0 so the label and later checks never see a negative time.
        if (surTime <= 0)
        {
            surTime = 0;
            m_GameMatch.transform.FindChild("btn/play").gameObject.SetActive(false);
        }
        else
        {
            StartCoroutine("CountDown");
        }
    }
    /// <summary>
    /// 更新倒计时及报名人数
    /// </summary>
    public void UpdateSurTimeAndPeople()
    {
        GameMatch_Data.GameMatchSurTime_Read read = ClientSocketData.gameMatch_Data.gameMatchSurTime_Read;
        // Only the stored time changes here; the running CountDown shows the new value on its next
        // tick.
        surTime = read.SurTime;
        Transform joinNum = m_GameMatch.transform.FindChild("ShowPanel/nowTheme/joinNum");
        joinNum.GetComponent<UILabel>().text = read.AllPeopleNum.ToString();

    }
    /// <summary>
    /// 更新比赛内容
    /// </summary>
    public void UpdateGameMatch()
    {
        // Server data that arrives while the window is closed is ignored.
        if (m_GameMatch == null)
            return;
        GameMatch_Data.GameMatchOpen_Read gameMatchOpen_Read = ClientSocketData.gameMatch_Data.gameMatchOpen_Read;
        //标题-比赛期数
        Transform title = m_GameMatch.transform.FindChild("title");
        title.FindChild("num").GetComponent<UILabel>().text = gameMatchOpen_Read.period.ToString();

        //我要推荐
        //我的作品简介
        Transform myWork = m_GameMatch.transform.FindChild("myWork");
        // A theme of 0 means the player has no entry this period: the entry card is hidden and the
        // play button is offered.
        if (gameMatchOpen_Read.m_myGameTheme == 0)
        {
            myWork.gameObject.SetActive(false);
            m_GameMatch.transform.FindChild("btn/play").gameObject.SetActive(true);
        }
        else
        {
            m_GameMatch.transform.FindChild("btn/play").gameObject.SetActive(false);
            myWork.gameObject.SetActive(true);
            myWork.FindChild("companyIcon").GetComponent<UISprite>().spriteName
                    = MainScripts.playDataManage.company.companyInfo.m_CompanyIcon.ToString();
            myWork.FindChild("gameName").GetComponent<UILabel>().text = gameMatchOpen_Read.m_myGameName;
            myWork.FindChild("saleNum").GetComponent<UILabel>().text = gameMatchOpen_Read.m_mySeleNum.ToString();
            // Theme and type ids both index typeexpand, and the label reads "(theme+type)".
            string themeType = "(" + MainScripts.GetDataBase.typeexpand[gameMatchOpen_Read.m_myGameTheme].m_name
                + "+" + MainScripts.GetDataBase.typeexpand[gameMatchOpen_Read.m_myGameType].m_name + ")";
            myWork.FindChild("themeType").GetComponent<UILabel>().text = themeType;
        }
        //比赛主题及时间
        Transform ShowPanel = m_GameMatch.transform.FindChild("ShowPanel");
        Transform nowTheme = ShowPanel.FindChild("nowTheme");
        string theme = MainScripts.GetDataBase.typeexpand[gameMatchOpen_Read.nowTheme].m_name;
        nowTheme.FindChild("theme").GetComponent<UILabel>().text = theme;
        nowTheme.FindChild("joinNum").GetComponent<UILabel>().text = gameMatchOpen_Read.AllPeopleNum.ToString();

        //倒计时
        surTime = gameMatchOpen_Read.SurTime;
        // A time of 0 or less shows the fixed "ended" text and blocks entry. Otherwise any running
        // chain is stopped before a new one starts, so repeated updates never make the time fall
        // twice per second.
        if (surTime <= 0)
        {
            nowTheme.FindChild("surTime").GetComponent<UILabel>().text = "已结束";
            m_GameMatch.transform.FindChild("btn/play").gameObject.SetActive(false);
        }
        else
        {
            nowTheme.FindChild("surTime").GetComponent<UILabel>().text = ToolSet.RegularizationTime(surTime, 0);
            StopCoroutine("CountDown");
            StartCoroutine("CountDown");
        }


        //历届冠军
        Transform historyTop = m_GameMatch.transform.FindChild("historyTop");
        // There are always three slots, top0 to top2. Slots at or past m_historyTopLen show the
        // "non" placeholder; with a length of 1, only top0 is filled.
        for (int i = 0; i < 3; i++)
        {
            if (gameMatchOpen_Read.m_historyTopLen <= i)
            {
                historyTop.FindChild("top" + i + "/non").gameObject.SetActive(true);
                historyTop.FindChild("top" + i + "/info").gameObject.SetActive(false);
            }
            else
            {
                GameMatch_Data.HistoryTop historyTopInfo = gameMatchOpen_Read.historyTopList[i];
                historyTop.FindChild("top" + i + "/non").gameObject.SetActive(false);
                Transform info = historyTop.FindChild("top" + i + "/info");
                info.gameObject.SetActive(true);
                info.transform.FindChild("companyIcon").GetComponent<UISprite>().spriteName = historyTopInfo.CompanyLogo.ToString();
                info.transform.FindChild("companyTitle").GetComponent<UILabel>().text = historyTopInfo.CompanyName;
                string name = historyTopInfo.GameName;
                name += "(" + MainScripts.GetDataBase.typeexpand[historyTopInfo.theme].m_name
                    + "+" + MainScripts.GetDataBase.typeexpand[historyTopInfo.type].m_name + ")";
                info.transform.FindChild("gameName").GetComponent<UILabel>().text = name;
                info.transform.FindChild("periodNum").GetComponent<UILabel>().text = historyTopInfo.period.ToString();
                info.transform.FindChild("salesVolume").GetComponent<UILabel>().text = historyTopInfo.saleNum.ToString();
            }
        }
        //当前三甲
        Transform nowTop = m_GameMatch.transform.FindChild("nowTop");
        // After the match ends, every slot is reset to its reward placeholder, and the reveal then
        // fills the slots one by one.
        if (ClientSocketData.gameMatch_Data.isEnd)
        {
            Debug.Log("ClientSocketData.gameMatch_Data.isEnd");
            for (int i = 0; i < 3; i++)
            {
                Transform noPlayer = nowTop.FindChild("top" + i + "/noPlayer");
                noPlayer.gameObject.SetActive(true);
                nowTop.FindChild("top" + i + "/Topplayer").gameObject.SetActive(false);
                // Slots are 0-based while ranks start at 1.
                noPlayer.FindChild("rewMoney").GetComponent<UILabel>().text = TopThreeRewVaule(i + 1, 0);
                noPlayer.FindChild("rewStudy").GetComponent<UILabel>().text = TopThreeRewVaule(i + 1, 1);
            }
            ShowPrizeHandle();
        }
        else
        {
            for (int i = 0; i < 3; i++)
            {
                // Same fill-or-placeholder rule as the history slots, driven by topLen.
                if (gameMatchOpen_Read.topLen > i)
                {
                    GameMatch_Data.TopThree topThree = gameMatchOpen_Read.topThreeList[i];
                    Transform Topplayer = nowTop.FindChild("top" + i + "/Topplayer");

                    nowTop.FindChild("top" + i + "/noPlayer").gameObject.SetActive(false);
                    Topplayer.gameObject.SetActive(true);
                    Topplayer.FindChild("companyName").GetComponent<UILabel>().text = topThree.CompanyName;
                    Topplayer.FindChild("ranking").GetComponent<UILabel>().text = topThree.rank.ToString();
                    Topplayer.FindChild("salesVolume").GetComponent<UILabel>().text = topThree.saleNum.ToString();
                    Topplayer.FindChild("companyIcon").GetComponent<UISprite>().spriteName = topThree.CompanyLogo.ToString();
                    string name = topThree.GameName;
                    name += "(" + MainScripts.GetDataBase.typeexpand[topThree.theme].m_name
                        + "+" + MainScripts.GetDataBase.typeexpand[topThree.type].m_name + ")";
                    Topplayer.FindChild("gameName").GetComponent<UILabel>().text = name;
                }
                else
                {
                    Transform noPlayer = nowTop.FindChild("top" + i + "/noPlayer");
                    noPlayer.gameObject.SetActive(true);
                    nowTop.FindChild("top" + i + "/Topplayer").gameObject.SetActive(false);
                    noPlayer.FindChild("rewMoney").GetComponent<UILabel>().text = TopThreeRewVaule(i + 1, 0);
                    noPlayer.FindChild("rewStudy").GetComponent<UILabel>().text = TopThreeRewVaule(i + 1, 1);
                }
            }
        }


    }
    /// <summary>
    /// 获取排行榜数据
    /// </summary>
    /// <param name="rank"></param>
    /// <param name="flag">0为金钱数,1为学分数</param>
    /// <returns></returns>
    string TopThreeRewVaule(int rank, int flag)
    {
        // Rewards scale linearly with company level. At level 2, first place gives 900000 money
        // (flag 0) or 900 credits (any other flag), and third place gives 300000 or 300. Ranks
        // outside 1–3 yield 0.
        string vaule;
        int retData = 0;
        int studio = MainScripts.playDataManage.company.companyInfo.m_CompanyLevel;
        switch (rank)
        {
            case 1:
                if (flag == 0)
                {
                    retData = studio * 450000;
                }
                else
                {
                    retData = studio * 450;
                }
                break;
            case 2:
                if (flag == 0)
                {
                    retData = studio * 300000;
                }
                else
                {
                    retData = studio * 300;
                }
                break;
            case 3:
                if (flag == 0)
                {
                    retData = studio * 150000;
                }
                else
                {
                    retData = studio * 150;
                }
                break;
        }
        vaule = CommonFunction.ResourceToStr(retData);
        return vaule;
    }

    //去参赛
    void GoToMakeGame()
    {
        // Closing first sends the close state and restores the main panel before the creation
        // window opens with the current match theme.
        ExitGameMatch();
        int theme = ClientSocketData.gameMatch_Data.gameMatchOpen_Read.nowTheme;
        MainScripts.GetAnchor.GetComponent<MakeNewGameHandle>().OpenCreateNewGameInMatch(1, theme, 0);
    }
    //比赛游戏制作完成后处理
    public void MakeGameFinishHandle()
    {
        ToolSet.RestoreSpeen();

        // Game type 7 also opens the championship window, independent of the flag check below.
        if (ClientSocketData.createGameData.progressDetailHandle_Read.gameType == 7)
        {
            MainScripts.GetAnchor.GetComponent<ChampionshipsHandle>().OpenChamPionShipActive();
        }

        // A flag of 1 reopens the match window. It is reset first so one finished game triggers
        // only one reopening.
        int returnData = ClientSocketData.gameMatch_Data.gameMakeFinish_Read.m_flag;
        if (returnData == 1)
        {
            ClientSocketData.gameMatch_Data.gameMakeFinish_Read.m_flag = 0;
            OpenGameMatch();
        }
    }
    //比赛结束后显示奖品
    IEnumerator ShowPrize()
    {
        //将当前三甲数据全部改为当前奖品数据
        GameMatch_Data.GameMatchTopThree_Read gameMatchTopThree_Read = ClientSocketData.gameMatch_Data.gameMatchTopThree_Read;

        // The theme and time panel is swapped for the show panel that carries the announcement
        // text.
        Transform ShowPanel = m_GameMatch.transform.FindChild("ShowPanel");
        ShowPanel.FindChild("nowTheme").gameObject.SetActive(false);
        Transform show = ShowPanel.FindChild("show");
        show.gameObject.SetActive(true);
        Transform info = show.FindChild("info");
        int topLen = gameMatchTopThree_Read.topLen;
        for (int i = 0; i < topLen; i++)
        {
            // Places are revealed in reverse. With topLen 3, i = 0 gives index 2 (third place),
            // then 1, then 0. With topLen 2, the reveal starts with the second-place text.
            int flagInfo = topLen - 1 - i;
            //界面上显示的文字介绍
            info.GetComponent<UILabel>().text = prizeInfo[flagInfo];
            yield return new WaitForSeconds(1);
            //显示奖品的旋转
            yield return StartCoroutine("PlayRotate", gameMatchTopThree_Read.topThreeList[flagInfo]);
            yield return new WaitForSeconds(2);
        }
        // Reached only when every place has been shown; ExitGameMatch clears the flag if the
        // reveal is cut short.
        ifShowPrize = false;
    }
    //显示奖品信息
    IEnumerator PlayRotate(GameMatch_Data.TopThree top)
    {
        // Timeline of about 8 s: the card scales in (0.3 s), holds 3 s, turns to 90° (0.5 s),
        // swaps faces, turns to 180° (0.5 s), holds 3 s, then shrinks while moving to (346,105)
        // (0.5 s). The winner is then written into that rank's current-top slot.
        Transform prize = m_GameMatch.transform.FindChild("prize");
        Transform noPlayer = prize.FindChild("noPlayer");
        Transform playerInfo = prize.FindChild("playerInfo");
        int rank = top.rank;
        noPlayer.FindChild("grade").GetComponent<UISprite>().spriteName = "Competition" + rank;
        noPlayer.FindChild("rewMoney").GetComponent<UILabel>().text = TopThreeRewVaule(rank, 0);
        noPlayer.FindChild("studyNum").GetComponent<UILabel>().text = TopThreeRewVaule(rank, 1);
        playerInfo.FindChild("companyIcon").GetComponent<UISprite>().spriteName = top.CompanyLogo.ToString();
        playerInfo.FindChild("companyName").GetComponent<UILabel>().text = top.CompanyName;
        string gameNameAndTheme = top.GameName;
        playerInfo.FindChild("gameName").GetComponent<UILabel>().text = gameNameAndTheme;
        playerInfo.FindChild("rank").GetComponent<UILabel>().text = top.rank.ToString();
        playerInfo.FindChild("saleNum").GetComponent<UILabel>().text = top.saleNum.ToString();
        // A previous reveal left the card shrunk, rotated and moved, so its position and rotation
        // are reset before each place.
        prize.localPosition = new Vector3(0, 0, 0);
        prize.localEulerAngles = new Vector3(0, 0, 0);
        prize.gameObject.SetActive(true);
        noPlayer.gameObject.SetActive(true);
        playerInfo.gameObject.SetActive(false);
        TweenScale ts = prize.GetComponent<TweenScale>();
        // Each tween is rewound before its from and to values change, so it replays from the new
        // start rather than from where it last stopped.
        ts.ResetToBeginning();
        ts.from = new Vector3(0, 0, 0);
        ts.to = new Vector3(1, 1, 1);
        ts.duration = 0.3f;
        ts.Play(true);
        yield return new WaitForSeconds(3);
        TweenRotation tr = prize.GetComponent<TweenRotation>();
        tr.ResetToBeginning();
        tr.from = new Vector3(0, 0, 0);
        tr.to = new Vector3(0, 90, 0);
        tr.duration = 0.5f;
        tr.Play(true);
        yield return new WaitForSeconds(0.5f);
        // The faces are swapped at 90°, while the card is edge-on, so the change is not visible.
        prize.FindChild("noPlayer").gameObject.SetActive(false);
        prize.FindChild("playerInfo").gameObject.SetActive(true);
        tr.ResetToBeginning();
        tr.from = new Vector3(0, 90, 0);
        tr.to = new Vector3(0, 180, 0);
        tr.duration = 0.5f;
        tr.Play(true);
        yield return new WaitForSeconds(3);
        ts.ResetToBeginning();
        ts.from = new Vector3(1, 1, 1);
        ts.to = new Vector3(0, 0, 0);
        ts.duration = 0.5f;
        ts.Play(true);
        TweenPosition tp = prize.GetComponent<TweenPosition>();
        tp.ResetToBeginning();
        tp.from = new Vector3(0, 0, 0);
        tp.to = new Vector3(346, 105, 0);
        tp.duration = 0.5f;
        tp.Play(true);
        yield return new WaitForSeconds(0.5f);
        // rank is 1-based and the slot names are 0-based: rank 1 goes to top0.
        Transform topPanel = m_GameMatch.transform.FindChild("nowTop/top" + (rank - 1));
        topPanel.FindChild("noPlayer").gameObject.SetActive(false);

        Transform topPlayer = topPanel.FindChild("Topplayer");
        topPlayer.gameObject.SetActive(true);
        topPlayer.FindChild("companyName").GetComponent<UILabel>().text = top.CompanyName;
        topPlayer.FindChild("ranking").GetComponent<UILabel>().text = top.rank.ToString();
        topPlayer.FindChild("salesVolume").GetComponent<UILabel>().text = top.saleNum.ToString();
        topPlayer.FindChild("companyIcon").GetComponent<UISprite>().spriteName = top.CompanyLogo.ToString();
        string gameNameAndTheme1 = top.GameName;
        gameNameAndTheme1 += "(" + MainScripts.GetDataBase.typeexpand[top.theme].m_name
            + "+" + MainScripts.GetDataBase.typeexpand[top.type].m_name + ")";
        topPlayer.FindChild("gameName").GetComponent<UILabel>().text = gameNameAndTheme1;
    }

    public void ShowPrizeHandle()
    {
        // With no panel, this call only opens the window and does not start the reveal itself.
        if (m_GameMatch == null)
        {
            OpenGameMatch();
            return;
        }
        if (ClientSocketData.gameMatch_Data.isEnd && !ifShowPrize)
        {
            ifShowPrize = true;
            StartCoroutine("ShowPrize");
            // Clearing isEnd makes later UpdateGameMatch calls draw the normal top-three view
            // instead of placeholders.
            ClientSocketData.gameMatch_Data.isEnd = false;
        }
    }
}
