/*
 * Drives the decision centre, market intelligence, tips, story and chapter tasks, daily activity,
 * achievements and the tutorial through GameRun. InGame starts the main view with the
 * decision_tasks script, plus an optional extra one, and waits until the task list has arrived.
 * AtDecision then opens the decision pane and one tab of the centre. Tests click with "send"
 * commands or SendMessage, read labels and the screen dump, and check which pairs were sent.
 * Several tests replace one scripted reply with run.Server.Replace before the click that triggers
 * it, so the reply carries the id that test is about.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static GameRun;

///<summary>the decision centre, market intelligence and the tips; tasks, daily activity, achievements and the tutorial</summary>
[Collection("Engine")]
public class DecisionTasksJobTests
{
    const string Research = "Anchor/DecisionPanel/ResearchPanel/ItemListPanel/";
    const string Engine = "Anchor/DecisionPanel/engineUpgradePanel/Content/labels/";
    const string Channel = "Anchor/DecisionPanel/AuthorizeChannelPanelHandle/";
    const string Market = "Anchor/IntelligencePanel/MaketIntelligencePanel/";

    /// <summary>
    /// Polls the screen dump for the substring for up to the given number of frames, 200 by
    /// default.
    /// </summary>
    static bool Shows(string text, int frames = 200)
    {
        return Until(() => Screen().Contains(text), frames);
    }

    static long Fund
    {
        // Writes the fund straight into the company's resources, so a test can make an action
        // unaffordable without any server reply.
        set { MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyFund] = value; }
    }

    ///<summary>the main view, once what the server pushes on entering the game (tasks, channels, market, mails, seats) is in</summary>
    static GameRun InGame(string more = null)
    {
        GameRun run = more == null ? AtMainView("decision_tasks") : AtMainView("decision_tasks", more);
        // The first task arriving is the sign that the login pushes have started. Ten more frames
        // give the rest time to land before a test acts.
        Assert.True(Until(() => MainScripts.playDataManage.taskManage.taskList.Count > 0, 300));
        Until(() => false, 10);
        return run;
    }

    ///<summary>the main view's decision button, then the centre on that tab</summary>
    static GameRun AtDecision(int tab, string more = null)
    {
        GameRun run = InGame(more);
        Send("send decisionBtnClick");
        // The decision button must first open its pane. OpenDecisionView then takes the tab index,
        // which the tests below use as 0 for research, 1 for channels and 2 for the engine.
        Assert.True(Active("Anchor/MainPane/Buttom-Left-Btns/Btns/DecisionPane"));
        Send("send OpenDecisionView " + tab);
        return run;
    }

    [Fact]
    public void DecisionCentreOpensOnItsTabsWithTheServersListsAndItsHelp()
    {
        using GameRun run = AtDecision(0);
        Assert.True(Shows(Research + "ResearchLabelItem1/nameTxt: 策略"));
        Assert.Equal("三国", Label(Research + "ResearchLabelItem0/nameTxt"));
        Assert.Equal("2万", Label(Research + "ResearchLabelItem1/pointTxt"));
        // Locked entries are separate LockedResearchLabelItem rows that carry their unlock
        // condition.
        Assert.Equal("（公司等级达到3级解锁）", Label(Research + "LockedResearchLabelItem2/coditionTxt"));
        Assert.Contains((16, 0), run.Sent());

        Send("send ChooseDecison 2");
        Assert.True(Shows(Engine + "totalEngine: 5"));
        Assert.Equal("x2000", Label(Engine + "coinCost"));
        // Reading the help button's index from the button itself keeps the test independent of
        // which explain page that number picks.
        int help = GameObject.Find("Anchor/DecisionPanel/ExplainBtn").GetComponent<UIGameButtonMessage>().index;
        Send("send FuncitonExplain_Open_Event " + help);
        Assert.Equal("引擎升级", Label("Anchor/FunctionExplainPanel/contents/TitleTxt"));
    }

    [Fact]
    public void ResearchingAThemeSendsItsIdAndTheCentreReportsItGained()
    {
        using GameRun run = AtDecision(0);
        Assert.True(Shows(Research + "ResearchLabelItem0/nameTxt: 三国"));
        // Selects item 0 and sends the research, then selects item 1 before the reply arrives.
        Send("send SelectThemeItemClick 0");
        Send("send ResearchTypeOrThemeClick");
        //回复到来之前选了另一项：研究完去掉的仍是送去研究的那一项
        Send("send SelectThemeItemClick 1");

        // After the reply, theme 102 is in the usable list and has left the centre, so 策略 moves up
        // to item 0.
        Assert.True(Shows("[三国]主题获得"));
        Assert.Contains(102, ClientSocketData.decisionData.canUseTypeOrThemeResearch_Read.ThemeList);
        Assert.Equal("策略", Label(Research + "ResearchLabelItem0/nameTxt"));
        // Picks the last frame whose eighth and twelfth bytes match. The frame ends in 102, the
        // theme sent before the second selection, not the one selected afterwards.
        byte[] request = run.Server.Requests.Last(f => f[7] == 16 && f[11] == 4);
        Assert.Equal(new byte[] { 0, 0, 0, 16, 0, 0, 0, 16, 0, 0, 0, 4, 0, 0, 0, 102 }, request);
    }

    [Fact]
    public void EngineUpgradesNormallyAndAtOnceForDiamonds()
    {
        using GameRun run = AtDecision(2);
        Assert.True(Shows(Engine + "totalEngine: 5"));
        Send("send upgradeBtnClick");
        // A normal upgrade raises the total from 5 to 10 and is written with upLevelType 0.
        Assert.True(Shows(Engine + "totalEngine: 10"));
        Assert.Equal(0, ClientSocketData.decisionData.engineyUpgrade_Write.upLevelType);
        //跳过填充动画：升级按钮回来
        Send("send skipUpgradeEffect");
        Assert.True(Until(() => Active("Anchor/DecisionPanel/engineUpgradePanel/btns/fastupgradeBtn"), 200));

        //立即升级：服务器升级后重新取引擎信息，总分按新的引擎重算
        run.Server.Replace("16 2 -> 16 2 int:3");
        Send("send FastUpgradeBtnClick");
        Assert.True(Shows(Engine + "totalEngine: 15"));
        Assert.Equal(1, ClientSocketData.decisionData.engineyUpgrade_Write.upLevelType);
    }

    [Fact]
    public void AChannelIsAuthorizedFromTheCentreAndLeavesTheList()
    {
        using GameRun run = AtDecision(1);
        // Paging, traced below: right from page 1 goes to page 4, left from page 4 wraps to page
        // 1, and left from page 1 goes to page 2.
        Assert.True(Shows(Channel + "pageNum: (1/4）"));
        //右按钮从第一页转到最后一页
        Send("send AuthorizeChannelRightBtnClick");
        Assert.True(Shows(Channel + "pageNum: (4/4）"));
        Assert.Equal(" - 电视广告 - ", Label(Channel + "ChannelList/ChannelItem2/Label"));
        Assert.True(Active(Channel + "ChannelList/ChannelItem2/lock"));
        Assert.Equal("解锁条件:销量达到2万", Label(Channel + "condition"));
        Send("send AuthorizeChannelLeftBtnClick");
        Assert.True(Shows(Channel + "pageNum: (1/4）"));
        Send("send AuthorizeChannelLeftBtnClick");
        Assert.True(Shows(Channel + "pageNum: (2/4）"));
        Assert.Equal(" - 游戏论坛 - ", Label(Channel + "ChannelList/ChannelItem2/Label"));
        Assert.Equal("解锁条件:销量达到3000", Label(Channel + "condition"));
        // Page 2's channel is unlocked and affordable, so OK sends 14 9. The authorized channel
        // leaves the list, which drops the pages from four to three.
        Send("send AuthorizeChannelOkBtnClick");

        Assert.True(Shows("渠道授权成功"));
        Assert.True(Shows(Channel + "pageNum: (1/3）"));
        Assert.Contains((14, 9), run.Sent());
    }

    [Fact]
    public void ClosingTheChannelsWhileTheyMoveLeavesTheArrowsWorkingOnReopening()
    {
        using GameRun run = AtDecision(1);
        Assert.True(Shows(Channel + "pageNum: (1/4）"));
        Send("send AuthorizeChannelRightBtnClick");
        // Closes right after the right click, while the page is still moving. The 60 idle frames
        // let that motion end with the panel shut.
        Send("send AuthorizeChannelCloseBtnClick");
        Until(() => false, 60);
        Send("send ChooseDecison 1");
        // Reopening tab 1 starts again at page 1, and the right arrow must still reach page 4.
        Assert.True(Shows(Channel + "pageNum: (1/4）"));
        Send("send AuthorizeChannelRightBtnClick");
        Assert.True(Shows(Channel + "pageNum: (4/4）"));
    }

    [Fact]
    public void TheCentreRefusesWhatTheCompanyCannotPayOrHasNotUnlocked()
    {
        using GameRun run = AtDecision(0);
        Assert.True(Shows(Research + "ResearchLabelItem1/nameTxt: 策略"));
        Send("send SelectThemeItemClick 1");
        // Item 1, 策略, costs more than the fund, so research brings up the recharge prompt.
        Send("send ResearchTypeOrThemeClick");
        Assert.Equal("资金不足，是否前往充值？", Label("Anchor/ResourceTips/ChooseTipPanel_Label"));

        Send("send ChooseDecison 1");
        Assert.True(Shows(Channel + "pageNum: (1/4）"));
        // Page 1's channel is locked, so OK only shows 渠道未解锁.
        Send("send AuthorizeChannelOkBtnClick");
        Assert.True(Shows("渠道未解锁"));
        Send("send AuthorizeChannelLeftBtnClick");
        Until(() => false, 30);
        // With a wait between them, two left clicks move from page 1 to page 3, one page each.
        // There the refusal is about money, not locking.
        Send("send AuthorizeChannelLeftBtnClick");
        Assert.True(Shows(Channel + "pageNum: (3/4）"));
        Send("send AuthorizeChannelOkBtnClick");
        Assert.True(Shows("资金不足"));

        Send("send ChooseDecison 2");
        Assert.True(Shows(Engine + "coinCost: x2000"));
        // 1000 is below the 2000 coin cost shown, so the upgrade click must send nothing.
        Fund = 1000;
        Send("send upgradeBtnClick");
        Until(() => false, 30);
        Assert.DoesNotContain((16, 3), run.Sent());
        Assert.DoesNotContain((16, 4), run.Sent());
        Assert.DoesNotContain((14, 9), run.Sent());

        //新手任务还没做到决策：按钮只提示
        MainScripts.playDataManage.taskManage.taskList = new Dictionary<int, Task> { { 100001, new Task { taskId = 100001, taskType = TaskType.TASK } } };
        Send("send CloseDecisionView");
        // The count of 16 2 requests is taken after closing and must not grow when the view is
        // asked for, so the locked centre neither opens nor fetches.
        int asked = run.Sent().Count(s => s == (16, 2));
        Send("send OpenDecisionView 0");
        Assert.True(Shows(MainScripts.GetDataBase.cues[10203].m_text));
        Assert.Equal(asked, run.Sent().Count(s => s == (16, 2)));
    }

    [Fact]
    public void MarketIntelligenceShowsChannelHeatThemeAndTypeSharesAndTheUnreadMailBadge()
    {
        using GameRun run = InGame();
        // Tab 1 opens market intelligence on channel heat. ClickChooseMarketIntelligence 1 and 2
        // switch to theme shares and type shares.
        Send("send OpenIntelligenceView 1");
        Assert.Equal("应用商店", Label(Market + "ChannelView/channel0/chanelName"));
        Assert.Equal("50%", Label(Market + "ChannelView/channel0/name"));
        Assert.Equal("30%", Label(Market + "ChannelView/channel1/name"));
        // NoSeePic on the mail tab marks unread mail.
        Assert.True(Active("Anchor/IntelligencePanel/ChooseButton/Mail/Mail/NoSeePic"));
        Send("send ClickChooseMarketIntelligence 1");
        Assert.Equal("三国", Label(Market + "ThemeView/theme0/themeName"));
        Assert.Equal("60%", Label(Market + "ThemeView/theme0/name"));
        Send("send ClickChooseMarketIntelligence 2");
        Assert.Equal("动作", Label(Market + "ThemeView/theme0/themeName"));
        // The type shares reuse the ThemeView rows. With only one type share, the second row stays
        // hidden.
        Assert.False(Active(Market + "ThemeView/theme1"));
    }

    [Fact]
    public void PromoteTipsSendThePlayerToTheEngineUpgrade()
    {
        using GameRun run = InGame();
        Send("send ShowPromoteTips");
        Assert.True(Active("Anchor/PromoteTips"));
        // GoToPromote 3 closes the tips and opens the engine tab, whose total of 5 then shows.
        Send("send GoToPromote 3");
        Assert.True(Until(() => !Active("Anchor/PromoteTips"), 5));
        Assert.True(Shows(Engine + "totalEngine: 5"));
    }

    const string RatingTip = "Anchor/TiShengPingJiTips";

    [Fact]
    public void TheRatingTipShowsTheGiftsStateAndItsButtonsLeadToTheirWindows()
    {
        using GameRun run = InGame("rating_tip");
        //销售结果上的提升评级按钮；窗口的预制体带着它的脚本，按钮发给窗口自己
        Send("send UpGradeLevel");
        // Find returns null until the window exists, so the ?. makes the check false rather than
        // throwing while it waits. The super gift animates as bought, the mystery gift as not
        // bought.
        Assert.True(Until(() => GameObject.Find(RatingTip + "/_超级礼包")?.GetComponent<Animator>().playing == "isBuy", 5));
        Assert.Equal("noBuy", GameObject.Find(RatingTip + "/_神秘礼包").GetComponent<Animator>().playing);
        // The @TiShengPingJiTips target sends the click to the window's own script. Its recruit
        // button with 0 closes the tips and opens recruitment.
        Send("send TiShenPingji_ClickButton @TiShengPingJiTips/recruit 0");
        Assert.True(Until(() => !Active(RatingTip), 5));
        Assert.True(Active("Anchor/StaffRecruitment/StaffRecruitment"));
    }

    const string Story = "Anchor/TaskPanel_new/taskPanel/";

    [Fact]
    public void TheStoryTaskIsClaimedTheCompanyLevelsUpAndTheNextTaskLeadsToTheDecisionCentre()
    {
        using GameRun run = InGame();
        Send("send OpenTaskBtn");
        Assert.True(Shows(Story + "taskInfo: 接个外包，赚点外快。"));
        Assert.Equal("/1", Label(Story + "schedule/scheduleMax"));
        Assert.Equal("x3000", Label(Story + "rew/rew0/num"));
        // The claim button's index is the task id passed to StoryGetRew. Goto is hidden because
        // the task can be claimed.
        GameObject claim = GameObject.Find(Story + "button/rew");
        Assert.False(Active(Story + "button/goto"));
        Send("send StoryGetRew " + claim.GetComponent<UIGameButtonMessage>().index);

        // Claiming shows a level reward of +5000, levels the company to 2, and removes 100007 from
        // the list.
        Assert.True(Shows("Anchor/LevelUpPanel/rewPanel/rew/rew0/rewNum: +5000"));
        Assert.Equal("2", Label("Anchor/MainPane/Top-Left-Btns/Center-logo/lv"));
        Assert.False(MainScripts.playDataManage.taskManage.taskList.ContainsKey(100007));
        Send("send CloseLevelPanel");
        // The fund reads 8000 once the level panel is closed, and the next story task follows.
        Assert.True(Shows("Anchor/MainPane/Top-Left-Btns/gold-btn/num: 8000"));
        Assert.True(Shows(Story + "taskInfo: 好的引擎能做出更好的游戏。"));
        // The next task's goto index leads to the research tab of the decision centre.
        Send("send GoToEvent " + GameObject.Find(Story + "button/goto").GetComponent<UIGameButtonMessage>().index);
        Assert.True(Shows(Research + "ResearchLabelItem0/nameTxt: 三国"));
    }

    const string FinishTips = "Anchor/MainPane/Left-Btns/strategyBtn/finishTips";

    [Fact]
    public void TheServerPushesAStoryTasksProgressAndThatItIsDoneAndTheTaskTurnsClaimable()
    {
        using GameRun run = InGame("decision_tasks_progress");
        // The progress script must first push task 100007 into the list.
        Assert.True(Until(() => MainScripts.playDataManage.taskManage.taskList.ContainsKey(100007), 100));
        Send("send OpenTaskBtn");
        Assert.True(Shows(Story + "taskInfo: 接个外包，赚点外快。"));
        Assert.Equal("0", Label(Story + "schedule/schedule"));
        Assert.Equal("/1", Label(Story + "schedule/scheduleMax"));
        Assert.False(Active(Story + "button/rew"));
        // finishTips on the strategy button stays off while nothing can be claimed.
        Assert.False(Active(FinishTips));

        //到决策中心升级引擎：服务器推送任务进度(17 3)，再推送任务达成(17 1)
        Send("send CloseTaskPanel");
        Send("send OpenDecisionView 2");
        Assert.True(Shows(Engine + "totalEngine: 5"));
        Send("send upgradeBtnClick");
        Assert.True(Until(() => Active(FinishTips), 200));
        // The two pushes leave the stored task at schedule 1 with state COMPLETE.
        Task task = MainScripts.playDataManage.taskManage.taskList[100007];
        Assert.Equal(1, task.schedule);
        Assert.Equal(TaskState.COMPLETE, task.taskState);

        Send("send CloseDecisionView");
        Send("send OpenTaskBtn");
        Assert.True(Shows(Story + "schedule/schedule: 1"));
        Assert.True(Active(Story + "button/rew"));
        Assert.False(Active(Story + "button/goto"));
        // The claim button's index is now 100007.
        Assert.Equal(100007, GameObject.Find(Story + "button/rew").GetComponent<UIGameButtonMessage>().index);
    }

    [Fact]
    public void AStoryTaskNotDoneIsNotClaimedAndTheTaskButtonStillOpens()
    {
        using GameRun run = InGame();
        // Forcing WAIT makes the claim refused: no 17 2 goes out, and the panel still opens with
        // goto showing.
        MainScripts.playDataManage.taskManage.taskList[100007].taskState = TaskState.WAIT;
        Send("send StoryGetRew 100007");
        Send("send OpenTaskBtn");
        Assert.True(Until(() => Active(Story + "button/goto"), 30));
        Assert.DoesNotContain((17, 2), run.Sent());
    }

    [Fact]
    public void TheStrategyButtonStaysShutBeforeTheTutorialsTaskAndSaysWhy()
    {
        using GameRun run = AtMainView();
        Send("send OpenTaskBtn");
        // With no scripts, the tutorial's task is not done, so the button only shows a notice and
        // the task panel stays closed.
        Assert.True(Shows("WindWorlds(Clone): 完成新手任务后开启主线任务"));
        Assert.False(Active("Anchor/TaskPanel_new"));
    }

    const string Daily = "Anchor/ActivePanel/";

    [Fact]
    public void DailyTasksAreClaimedAndLeadToTheirWorkAndAnActivityChestIsOpened()
    {
        using GameRun run = InGame("decision_tasks_daily");
        // The claim reply is scripted to id 4, the task claimed below.
        run.Server.Replace("17 2 -> 17 2 byte:0 int:4");
        Send("send OpenActivePanel");
        Assert.True(Shows(Daily + "task/taskList/taskItem4/taskInfo: 登录游戏"));
        // Item 4 can be claimed (get), while item 5 still needs doing (goto).
        Assert.True(Active(Daily + "task/taskList/taskItem4/get"));
        Assert.True(Active(Daily + "task/taskList/taskItem5/goto"));
        Send("send SendFinishDailyTask 4");
        Assert.True(Shows("体力+10"));
        Assert.True(Active(Daily + "task/taskList/taskItem4/isFinish"));

        Send("send ShowRewTips 1");
        Assert.Equal("X2000", Label(Daily + "rewTips/rewItem1/num"));
        // Box 0 is the chest whose rewards ShowRewTips 1 listed. After the claim, boxList[0] holds
        // 2.
        Send("send GetBoxRew 0");
        Assert.True(Shows("研究点+100"));
        Assert.Equal(2, MainScripts.GetAnchor.GetComponent<UIActiveHandle>().boxList[0]);

        // GotoGetActiveView 5 closes the task list and leads to the new-game panel.
        Send("send GotoGetActiveView 5");
        Assert.True(Until(() => !Active(Daily + "task"), 5));
        Assert.True(Shows("Anchor/CreateNewGamePanel/"));
    }

    const string Achieve = "Anchor/AchievePanel/ItemListPanel/AchieveItem0/";

    [Fact]
    public void AnAchievementsRewardIsClaimedAndTheSeriesGoesOn()
    {
        using GameRun run = InGame();
        Send("send OpenAchieveVieHandle");
        Assert.True(Shows(Achieve + "Description: 制作1款游戏"));
        //10001可领：类别1(id/10000)亮起标记，20001未完成：类别2不亮
        Assert.True(Active("Anchor/AchievePanel/Button/Scroll View/Resource/flag"));
        Assert.False(Active("Anchor/AchievePanel/Button/Scroll View/Staff/flag"));
        // Claiming row 0 sends 20 1, and the series moves on to its next step, 制作5款游戏, at 1/5.
        Send("send ClickGetAward 0");
        Assert.True(Shows(Achieve + "Progress: 1/5"));
        Assert.Equal("制作5款游戏", Label(Achieve + "Description"));
        Assert.Contains((20, 1), run.Sent());
    }

    [Fact]
    public void ANewAchievementIsAnnouncedAndItsNoticeOpensItsCategory()
    {
        using GameRun run = InGame("decision_tasks_achieved");
        Assert.True(Shows("Anchor/AchieveIncidentPanel/AchieveItem/Description: 拥有5名员工"));
        Send("send ClickedAchieveIncident");
        // The announcement closes on click, and 20 0 is then sent within 30 frames.
        Assert.True(Until(() => !Active("Anchor/AchieveIncidentPanel"), 5));
        Assert.True(Until(() => run.Sent().Contains((20, 0)), 30));
    }

    const string Chapter = "Anchor/TaskPanel/TaskPanel/";

    [Fact]
    public void TheChaptersLastChestIsClaimedItsStoryPlaysAndTheNextChapterIsAskedFor()
    {
        using GameRun run = InGame("decision_tasks_chapter");
        // The chest claim reply is scripted to 100006.
        run.Server.Replace("17 2 -> 17 2 byte:0 int:100006");
        Send("send OpenTaskBtn_Old");
        Assert.True(Shows(Chapter + "label/title2: 第1章"));
        Assert.Equal("进度：3/3", Label(Chapter + "taskPanel/tasklist/taskItem1/schedule/schedule"));
        Assert.Equal("6000", Label(Chapter + "taskPanel/tasklist/taskItem1/rew/rewItem0/num"));
        Send("send Click_Rew 100005");
        // Both Click_Rew 100005 and the chest button's own index are sent, yet only one 17 2 goes
        // out.
        Send("send Click_Rew " + GameObject.Find(Chapter + "taskPanel/tasklist/taskItem1/rew/box/box").GetComponent<UIGameButtonMessage>().index);

        Assert.True(Shows("资金+6000"));
        // Claiming the chest starts the chapter's story.
        Assert.True(Shows("Anchor/StoryPanel/right/talk: 终于有了自己的游戏公司！"));
        Assert.Single(run.Sent(), s => s == (17, 2));
        // Three NextStory steps end the story; the second speaker is 林小策.
        Send("send NextStory");
        Assert.Equal("林小策", Label("Anchor/StoryPanel/right/name"));
        Send("send NextStory");
        Send("send NextStory");
        Assert.True(Until(() => !Active("Anchor/StoryPanel"), 5));

        // The next chapter's reply starts with short 2, which the client keeps as section 2.
        run.Server.Replace("17 0 -> 17 0 short:2 short:1 int:100004 byte:2 int:0 byte:0 short:0");
        Send("send ShowNextSection");
        Assert.True(Until(() => MainScripts.playDataManage.taskManage.section == 2, 60));
        Send("send CloseTaskPanel_Old");
        Send("send OpenTaskBtn_Old");
        Assert.True(Shows(Chapter + "label/title2: 第2章"));
    }

    [Fact]
    public void TheNextChapterIsAskedForAndItsListIsDrawnOnTheOpenPanel()
    {
        using GameRun run = InGame("decision_tasks_chapter");
        // This reply differs from the previous test's in one field, which the first item then
        // shows as progress 1/2.
        run.Server.Replace("17 0 -> 17 0 short:2 short:1 int:100004 byte:2 int:1 byte:0 short:0");
        int asked = run.Sent().Count(s => s == (17, 0));
        Send("send ShowNextSection");
        // The open panel first still shows chapter 1. It is redrawn as chapter 2 once the reply
        // lands, after exactly one more 17 0.
        Assert.True(Shows(Chapter + "label/title2: 第1章"));
        Assert.Equal("目标：公司等级", Label(Chapter + "taskPanel/tasklist/taskItem0/target/target"));

        Assert.True(Shows(Chapter + "label/title2: 第2章", 100));
        Assert.Equal(asked + 1, run.Sent().Count(s => s == (17, 0)));
        Assert.Equal("目标：升级引擎", Label(Chapter + "taskPanel/tasklist/taskItem0/target/target"));
        Assert.Equal("进度：1/2", Label(Chapter + "taskPanel/tasklist/taskItem0/schedule/schedule"));
    }

    [Fact]
    public void TheTutorialTalksPointsAtTheRecruitButtonRunsItAndClaimsItsTask()
    {
        using GameRun run = InGame("decision_tasks_guide");
        // The claim reply is scripted to the tutorial task 100001.
        run.Server.Replace("17 2 -> 17 2 byte:0 int:100001");
        Assert.True(Shows("Anchor/GuidePanel/guidePanel/Talk/Talk/Label/info: [004374]欢迎来到游戏公司！先招聘第一名员工吧。"));
        Send("send ClickGuide");
        Assert.True(Shows("Anchor/GuidePanel/guidePanel/Guide/GuideArrow/GuideInfo: 点击这里招聘员工"));
        // The second ClickGuide, on the recruit arrow, runs the recruit, hides the guide and sends
        // the claim.
        Send("send ClickGuide");

        Assert.True(Until(() => run.Sent().Contains((17, 2)), 60));
        Assert.False(Active("Anchor/GuidePanel"));
        // The task turns FINISH once the claim reply is handled.
        Assert.True(Until(() => MainScripts.playDataManage.taskManage.taskList[100001].taskState == TaskState.FINISH, 60));
    }

    const string Guide = "Anchor/GuidePanel/guidePanel/";
    const string DecisionBtn = "Anchor/MainPane/Buttom-Left-Btns/Btns/decisionBtn";

    static string Sprite(string path)
    {
        // Returns the name of the UISprite on the object at that path. The decision button's
        // background ends in _0 while it is locked.
        return GameObject.Find(path).GetComponent<UISprite>().spriteName;
    }

    [Fact]
    public void TheTutorialUnlocksTheDecisionButtonOnTheMainView()
    {
        using GameRun run = AtMainView("decision_tasks_unlock");
        Assert.True(Until(() => Active(Guide + "unLock/unlock"), 60));
        Assert.Equal("unlock7", Sprite(Guide + "unLock/unlock/bg"));
        Assert.EndsWith("_0", Sprite(DecisionBtn + "/bg"));

        // The unlock animation shows sprite unlock7 and then hides. Afterwards the button's
        // background no longer ends in _0, and the centre opens.
        Assert.True(Until(() => !Active(Guide + "unLock"), 200));
        Assert.False(Sprite(DecisionBtn + "/bg").EndsWith("_0"));
        Send("send OpenDecisionView 0");
        Assert.True(Active("Anchor/DecisionPanel"));
    }

    [Fact]
    public void AGuideStepWaitingOnAButtonGoesOnOnlyWhenThatButtonIsClicked()
    {
        using GameRun run = AtMainView("decision_tasks_unlock");
        // The claim reply is scripted to id 100005, the step that waits on the research button.
        run.Server.Replace("17 2 -> 17 2 byte:0 int:100005");
        Assert.True(Shows(Guide + "Guide/GuideArrow/GuideInfo: 点击这里打开决策", 300));
        Send("send ClickGuide");
        // This guide step opens the decision pane and hides the guide, then waits for one specific
        // button.
        Assert.True(Active("Anchor/MainPane/Buttom-Left-Btns/Btns/DecisionPane"));
        Assert.False(Active("Anchor/GuidePanel"));

        //引导等研究按钮：点别的按钮不往下走
        const string Pane = "MainPane/Buttom-Left-Btns/Btns/DecisionPane/";
        // A click on channelBtn leaves waitGuideButton at researchBtn and sends no claim.
        Send("click " + Pane + "channelBtn");
        Until(() => false, 30);
        Assert.DoesNotContain((17, 2), run.Sent());
        Assert.Equal("researchBtn", MainScripts.GetAnchor.GetComponent<UIGuideHandle>().waitGuideButton);

        Send("click " + Pane + "researchBtn");
        Assert.True(Until(() => run.Sent().Contains((17, 2)), 60));
        // Clicking researchBtn sends the claim with id 100005, and waitGuideButton is then cleared
        // to empty.
        Assert.Equal(100005, run.LastSent(17, 2).ReadInt());
        Assert.True(Until(() => MainScripts.playDataManage.taskManage.taskList[100005].taskState == TaskState.FINISH, 60));
        Assert.Empty(MainScripts.GetAnchor.GetComponent<UIGuideHandle>().waitGuideButton);
    }

    [Fact]
    public void EveryDailyTaskIsListedAndTheFifthChestOpens()
    {
        using GameRun run = InGame("tables_daily");
        // The chest claim reply is scripted with a 5.
        run.Server.Replace("17 6 -> 17 6 byte:0 byte:5");
        Send("send OpenActivePanel");
        Assert.True(Shows(Daily + "task/taskList/taskItem3/taskInfo: 招聘1名员工"));
        Send("send ShowRewTips 5");
        Assert.Equal("X50", Label(Daily + "rewTips/rewItem0/num"));
        // GetBoxRew takes a zero-based index (4 for the fifth chest) while ShowRewTips took 5,
        // just as the earlier test paired ShowRewTips 1 with GetBoxRew 0.
        Send("send GetBoxRew 4");
        Assert.True(Shows("钻石+50"));
    }

    [Fact]
    public void TheEngineAsksForTheDiamondsItShows()
    {
        using GameRun run = AtDecision(2, "tables_engine");
        // tables_engine prices the upgrade at 10 diamonds, which the player lacks, so the click
        // shows the shortage and 16 3 is never sent.
        Assert.True(Shows(Engine + "diamonCost: x10"));
        Send("send upgradeBtnClick");
        Assert.True(Shows("钻石不足"));
        Assert.DoesNotContain((16, 3), run.Sent());
    }
}
