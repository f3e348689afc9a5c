/*
 * Exercises outsourcing, the game contest, the expo, the staff auction and the Spring Festival
 * panels end to end through GameRun. Each test starts at the main view with the named reply
 * scripts and waits until the server-pushed activity state is in. It then drives the UI either by
 * SendMessage on the anchor or by "send" console commands. Checks read the screen dump, where each
 * label appears as its object path, a colon and its text, along with which objects are active and
 * which (service, command) pairs the client has sent. Refusal tests let a fixed number of frames
 * pass before asserting that a pair is absent, so a late send would still be caught.
 */
using UnityEngine;
using Xunit;
using static GameRun;

///<summary>outsourcing, the game contest, the game expo, the staff auction, the Spring Festival (replies/contest_expo*.txt)</summary>
[Collection("Engine")]
public class ContestExpoJobTests
{
    /// <summary>
    /// Prefix of the outsourcing panel's object paths; every outsourcing check appends an item path
    /// to it.
    /// </summary>
    const string Out = "Anchor/outScourcingPanel/";

    /// <summary>
    /// Takes the second contract and waits for its request and the work panel, then for the
    /// finishing request and the payout.
    /// </summary>
    [Fact]
    public void AnOutsourcingContractIsTakenWorkedAndPaid()
    {
        using GameRun run = AtMainView("office", "contest_expo");
        //任务的前往按钮：外包界面
        OpenOutsourcing();
        // One snapshot serves all three checks, so they all read the same frame.
        string screen = Screen();
        Assert.Contains(Out + "outSourcingList/outSourcingItem1/companyName: 早教中心", screen);
        Assert.Contains(Out + "outSourcingList/outSourcingItem0/outSourcingInfo: 做一款简单的小游戏", screen);
        Assert.Contains(Out + "refreshBtn/cost: X5", screen);
        // Index 1 is the list's second row, 早教中心 in this script, and that is the contract the work
        // panel then tracks at 0/50.
        MainScripts.GetAnchor.SendMessage("OutSourcingStart", 1);
        Assert.True(Until(() => run.Sent().Contains((17, 10)) && Active("Anchor/MainPane/OutSourcingDown"), 100));
        Assert.Contains("Anchor/MainPane/OutSourcingDown/Fun/Value: 0/50", Screen());
        //全部员工做完：领奖，界面重开，资金按回包刷新
        Assert.True(Until(() => run.Sent().Contains((17, 9)), 20000));
        // The fund figure comes from the server's reply, and the contract list must be shown
        // again, not only the money updated.
        Assert.True(Until(() => Screen().Contains("Top-Left-Btns/gold-btn/num: 8000") && Active(Out + "outSourcingList"), 200));
    }

    ///<summary>the outsourcing panel opened from the task's goto button once the list has come</summary>
    static void OpenOutsourcing()
    {
        // Waits out the loading panel and then 30 more frames before the goto, giving the pushed
        // contract list time to arrive.
        Assert.True(Until(() => !Active("SystemRoot/Camera/Anchor/LoadingPanel"), 300));
        // Until with a condition that never holds simply spends its whole frame budget; the result
        // is ignored on purpose.
        Until(() => false, 30);
        // 100007 is the task whose goto button the summary above refers to; GoToEvent with that id
        // brings up the outsourcing panel.
        MainScripts.GetAnchor.SendMessage("GoToEvent", 100007);
        // The second item being active shows the list holds at least two contracts.
        Assert.True(Until(() => Active(Out + "outSourcingList/outSourcingItem1"), 50));
    }

    /// <summary>
    /// Checks the confirm panel's price, then the refresh request, then the redrawn list with a
    /// higher price.
    /// </summary>
    [Fact]
    public void RefreshingTheContractsCostsDiamondsAndBringsNewOnes()
    {
        using GameRun run = AtMainView("office", "contest_expo");
        OpenOutsourcing();
        // ShowRefreshPanel only opens the confirm panel. SendRefreshEvent is what sends the pair,
        // after which the confirm panel must close.
        MainScripts.GetAnchor.SendMessage("ShowRefreshPanel");
        Assert.Contains(Out + "UpdateSure/cost: X5", Screen());
        MainScripts.GetAnchor.SendMessage("SendRefreshEvent");
        Assert.True(Until(() => run.Sent().Contains((17, 11)) && !Active(Out + "UpdateSure"), 100));
        //新列单：第二次刷新要10钻
        Assert.True(Until(() => Screen().Contains(Out + "outSourcingList/outSourcingItem1/companyName: 汽车厂商"), 100));
        string screen = Screen();
        Assert.Contains(Out + "outSourcingList/outSourcingItem0/companyName: 早教中心", screen);
        // After one refresh the price goes from X5 to X10.
        Assert.Contains(Out + "refreshBtn/cost: X10", screen);
    }

    [Fact]
    public void WithoutDiamondsOrOnADoneContractNothingIsSent()
    {
        using GameRun run = AtMainView("office", "contest_expo", "contest_expo_poor");
        OpenOutsourcing();
        //完成的外包排在后面，打上完成标志
        string screen = Screen();
        Assert.Contains(Out + "outSourcingList/outSourcingItem0/companyName: 早教中心", screen);
        Assert.Contains(Out + "outSourcingList/outSourcingItem1/companyName: 街机厅", screen);
        // Row 1 is the finished 街机厅 contract, so the start message on index 1 below targets a done
        // contract.
        Assert.True(Active(Out + "outSourcingList/outSourcingItem1/isFinish"));
        MainScripts.GetAnchor.SendMessage("OutSourcingStart", 1);
        MainScripts.GetAnchor.SendMessage("ShowRefreshPanel");
        // Without enough diamonds, asking to refresh opens the shortage prompt instead of the
        // confirm panel.
        Assert.True(Until(() => Screen().Contains("你的钻石不足，是否前往购买"), 30));
        Assert.False(Active(Out + "UpdateSure"));
        // Firing the send event directly, with no confirm panel open, must still not refresh.
        MainScripts.GetAnchor.SendMessage("SendRefreshEvent");
        // Spends 30 frames so that any request triggered above would already be recorded before
        // the absence checks.
        Until(() => false, 30);
        Assert.DoesNotContain((17, 10), run.Sent());
        Assert.DoesNotContain((17, 11), run.Sent());
    }

    /// <summary>
    /// Prefix of the contest panel's object paths.
    /// </summary>
    const string Match = "Anchor/GameMatchPanel/";

    [Fact]
    public void TheContestShowsItsThemeCountdownEntrantsAndWinners()
    {
        using GameRun run = AtMainView("contest_expo_match");
        //比赛开启：主界面的活动按钮通往比赛
        Assert.True(Until(() => ClientSocketData.gameMatch_Data.isOpenNow, 100));
        Until(() => false, 5);
        Assert.Equal("ActivityGameMatchBtnClick", GameObject.Find("Anchor/MainPane/Right-Btns/ActivityBtn").GetComponent<UIGameButtonMessage>().functionName);
        Send("send ActivityGameMatchBtnClick");
        // Both conditions must hold together: the opening request has been sent, and the panel has
        // been filled from its reply with 12 entrants.
        Assert.True(Until(() => run.Sent().Contains((23, 0)) && Screen().Contains(Match + "ShowPanel/nowTheme/joinNum: 12"), 100));
        string screen = Screen();
        Assert.Contains(Match + "title/num: 5", screen);
        Assert.Contains(Match + "ShowPanel/nowTheme/theme: 武侠", screen);
        // Only the label's prefix is checked, because the countdown text changes every second.
        Assert.Contains(Match + "ShowPanel/nowTheme/surTime: ", screen);
        // The history entry's name is followed by its types in brackets, so only the opening
        // bracket is matched.
        Assert.Contains(Match + "historyTop/top0/info/gameName: 剑侠行(", screen);
        Assert.Contains(Match + "nowTop/top0/Topplayer/companyName: 蓝鲸游戏", screen);
        // With one recorded leader, the second slot shows its empty marker and the play button is
        // offered.
        Assert.True(Active(Match + "nowTop/top1/noPlayer") && Active(Match + "btn/play"));
        // The contest panel replaces the main view while it is open.
        Assert.False(Active("Anchor/MainPane"));
    }

    [Fact]
    public void TheContestCountdownAndEntrantsFollowTheServer()
    {
        using GameRun run = AtMainView("contest_expo_match", "contest_expo_surtime");
        Assert.True(Until(() => ClientSocketData.gameMatch_Data.isOpenNow, 100));
        Send("send ActivityGameMatchBtnClick");
        //面板打开后请求的23 1，在面板数据(12人，还剩1小时)之后到：20人，还剩2小时
        Assert.True(Until(() => Screen().Contains(Match + "ShowPanel/nowTheme/joinNum: 20"), 100));
        // FindAll keeps the send order, so this proves exactly one 23 0 followed by one 23 1, and
        // nothing else on service 23.
        Assert.Equal(new[] { (23, 0), (23, 1) }, run.Sent().FindAll(s => s.Item1 == 23));
        // The prefix 01:59:5 accepts 01:59:50 through 01:59:59, allowing for a few seconds of
        // frames after the two-hour value arrives.
        Assert.True(Until(() => Screen().Contains(Match + "ShowPanel/nowTheme/surTime: 01:59:5"), 100));
    }

    [Fact]
    public void TakingPartOpensANewGameOnTheContestTheme()
    {
        using GameRun run = AtMainView("contest_expo_match");
        Assert.True(Until(() => ClientSocketData.gameMatch_Data.isOpenNow, 100));
        Send("send ActivityGameMatchBtnClick");
        Assert.True(Until(() => Active(Match + "btn/play"), 100));
        Send("send GoToMakeGame");
        //退出比赛界面(再发一次23 0，状态1)，主界面回来，新游戏界面的题材是比赛主题
        Assert.True(Until(() => !Active("Anchor/GameMatchPanel") && Active("Anchor/MainPane"), 10));
        Assert.Equal(2, run.Sent().FindAll(s => s == (23, 0)).Count);
        //比赛的游戏不花钱，主题武侠在列
        Assert.True(Until(() => Screen().Contains("Anchor/CreateNewGamePanel/contents/ThemePanel/testPanel/ThemeListPanel/101/nameTxt: 武侠"), 300));
        Assert.False(Active("Anchor/CreateNewGamePanel/contents/ConsumePanel"));
    }

    [Fact]
    public void WhenTheContestEndsTheCeremonyRevealsTheWinner()
    {
        using GameRun run = AtMainView("contest_expo_match", "contest_expo_prize");
        Assert.True(Until(() => ClientSocketData.gameMatch_Data.isOpenNow, 100));
        Send("send ActivityGameMatchBtnClick");
        // The ceremony text replaces the theme view. Each later stage gets its own wait because
        // the prize, the winner and the final sales figure appear in turn.
        Assert.True(Until(() => Screen().Contains(Match + "ShowPanel/show/info: 本次的冠军获得者究竟会花落谁家呢，请看大屏幕"), 100));
        Assert.False(Active(Match + "ShowPanel/nowTheme"));
        //先翻出奖品(1级公司冠军45万)，再翻出得主
        Assert.True(Until(() => Screen().Contains(Match + "prize/noPlayer/rewMoney: 45万"), 100));
        Assert.True(Until(() => Screen().Contains(Match + "prize/playerInfo/companyName: 蓝鲸游戏"), 300));
        Assert.True(Until(() => Screen().Contains(Match + "nowTop/top0/Topplayer/salesVolume: 9900"), 300));
    }

    [Fact]
    public void AnEnteredOrFinishedContestHidesThePlayButton()
    {
        using GameRun run = AtMainView("contest_expo_match", "contest_expo_entered");
        Assert.True(Until(() => ClientSocketData.gameMatch_Data.isOpenNow, 100));
        Send("send ActivityGameMatchBtnClick");
        // myWork is filled from the player's own entry; the wait covers the panel's first draw.
        Assert.True(Until(() => Screen().Contains(Match + "myWork/gameName: 我的武侠"), 100));
        string screen = Screen();
        Assert.Contains(Match + "myWork/themeType: (武侠+动作)", screen);
        Assert.Contains(Match + "ShowPanel/nowTheme/surTime: 已结束", screen);
        //没有历届冠军、当前三甲：显示空位和名次奖励
        Assert.True(Active(Match + "historyTop/top0/non") && !Active(Match + "historyTop/top0/info"));
        Assert.Contains(Match + "nowTop/top2/noPlayer/rewMoney: 15万", screen);
        // An entered or finished contest offers no play button.
        Assert.False(Active(Match + "btn/play"));
    }

    /// <summary>
    /// The expo has two panels: the exhibition itself, and the game picker used both for exhibiting
    /// and for pre-booking.
    /// </summary>
    const string Show = "Anchor/GameShowPanel/contents/";
    const string ShowList = "Anchor/GameShowListPanel/contents/";

    [Fact]
    public void AtTheExpoAGameIsExhibitedAndBoothGirlsHired()
    {
        using GameRun run = AtMainView("contest_expo_show");
        Assert.True(Until(() => ClientSocketData.gameShow_Data.isOpenNow, 100));
        // Five frames let the activity button switch to the expo handler before its functionName
        // is read.
        Until(() => false, 5);
        Assert.Equal("ActivityGameShowBtnClick", GameObject.Find("Anchor/MainPane/Right-Btns/ActivityBtn").GetComponent<UIGameButtonMessage>().functionName);
        Send("send ActivityGameShowBtnClick");
        //排名按名次排，未参展：参展费(1级公司 0.2^3*5000=40)
        Assert.True(Until(() => Screen().Contains(Show + "centerStaffPanel/beforeGame/players/playerNumTxt: 6000"), 100));
        string screen = Screen();
        // The rank entry is a cloned prefab row whose name carries the game's types in brackets.
        Assert.Contains(Show + "rankPanel/RankListPanel/gameShowRankInfo(Clone)/gameName: 剑侠行(动作+武侠)", screen);
        Assert.Contains(Show + "GameShowDetail/moneyTxt: 40", screen);
        Assert.Contains(Show + "centerStaffPanel/CountDown/timeTxt: 截止时间：", screen);
        Send("send GameShowBtnClickHandle");
        //按销量排：侠客行已参展过，选第二款
        Assert.True(Until(() => Screen().Contains(ShowList + "GameListPanel/gameShowRankInfo(Clone)/gameName: 赵云传"), 100));
        // Selects row 1 of the picker before the confirm command.
        MainScripts.GetAnchor.SendMessage("GameShowSlectGameClickHandle", 1);
        Send("send GameShowSlectClickHandle");
        //参展：列表关闭，展会显示自己的游戏、名次和粉丝
        Assert.True(Until(() => run.Sent().Contains((22, 3)) && Screen().Contains(Show + "centerStaffPanel/Gameing/games/gameName: 赵云传"), 100));
        Assert.True(Until(() => !Active("Anchor/GameShowListPanel"), 10));
        Assert.Contains(Show + "centerStaffPanel/Gameing/gameNum/num: 3", Screen());
        // Succeeds as soon as the fans label no longer reads 120, so the count must change within
        // 60 frames.
        Assert.True(Until(() => !Screen().Contains("Gameing/fans/FansNumTxt: 120"), 60));
        Send("send HireGirlBtnClickHandle");
        // Hiring puts the girl's role object on stage, and the moneyTxt label directly under
        // contents reads 98.
        Assert.True(Until(() => Active(Show + "Girls/role1001_1") && Screen().Contains(Show + "moneyTxt: 98"), 100));
    }

    [Fact]
    public void AGameIsPreBookedForTheNextExpoWithItsBoothGirls()
    {
        using GameRun run = AtMainView("contest_expo_show");
        Assert.True(Until(() => ClientSocketData.gameShow_Data.isOpenNow, 100));
        Send("send ActivityGameShowBtnClick");
        // PreinstallShowBtn opens the same picker in its pre-book mode, where the preinstall group
        // is active.
        Send("send PreinstallShowBtn");
        Assert.True(Until(() => Active(ShowList + "preinstall") && Screen().Contains(ShowList + "GameListPanel/gameShowRankInfo(Clone)/gameName: 赵云传"), 100));
        Send("send AddShowGilrBtn");
        string screen = Screen();
        // After one AddShowGilrBtn the count reads 1 and the second cost reads 2.
        Assert.Contains(ShowList + "preinstall/Button/showGirlNum: 1", screen);
        Assert.Contains(ShowList + "preinstall/cost/cost2: 2", screen);
        MainScripts.GetAnchor.SendMessage("GameShowSlectGameClickHandle", 1);
        Send("send GameShowSlectClickHandle");
        // The button text turns to 已经预设 once the 22 6 reply is handled, and a 预设成功 notice is on
        // screen.
        Assert.True(Until(() => run.Sent().Contains((22, 6)) && Screen().Contains(ShowList + "GameShowBtn/txt: 已经预设"), 100));
        Assert.Contains("预设成功", Screen());
    }

    [Fact]
    public void AnExhibitedGameOrTooFewDiamondsBookNothing()
    {
        using GameRun run = AtMainView("contest_expo_show", "contest_expo_showpoor");
        Assert.True(Until(() => ClientSocketData.gameShow_Data.isOpenNow, 100));
        Send("send ActivityGameShowBtnClick");
        Send("send PreinstallShowBtn");
        Assert.True(Until(() => Screen().Contains(ShowList + "GameListPanel/gameShowRankInfo(Clone)/gameName: 赵云传"), 100));
        Send("send AddShowGilrBtn");
        Assert.True(Until(() => Screen().Contains("钻石不足"), 30));
        Assert.DoesNotContain(ShowList + "preinstall/Button/showGirlNum: 1", Screen());
        //已参展过的游戏选不上，不选就不发
        MainScripts.GetAnchor.SendMessage("GameShowSlectGameClickHandle", 0);
        Send("send GameShowSlectClickHandle");
        // Spends 30 frames so that a late 22 6 would be recorded before the check.
        Until(() => false, 30);
        Assert.DoesNotContain((22, 6), run.Sent());
    }

    /// <summary>
    /// Prefix of the auction panel's object paths.
    /// </summary>
    const string Sell = "Anchor/StaffSellPanel/contents/";

    [Fact]
    public void AtTheAuctionABidWinsTheStaffMember()
    {
        using GameRun run = AtMainView("contest_expo_auction");
        Assert.True(Until(() => ClientSocketData.sellStaffData.isOpenNow, 100));
        Until(() => false, 5);
        Assert.Equal("ActivitySellStaffBtnClick", GameObject.Find("Anchor/MainPane/Right-Btns/ActivityBtn").GetComponent<UIGameButtonMessage>().functionName);
        Send("send ActivitySellStaffBtnClick");
        Assert.True(Until(() => Screen().Contains(Sell + "centerStaffPanel/nameTxt: 吴大神"), 100));
        string screen = Screen();
        Assert.Contains(Sell + "SellInfoPanel/startMoney: 888", screen);
        Assert.Contains(Sell + "rankPanel/RankListPanel/排名0/companeName: 星火工作室", screen);
        Assert.True(Active(Sell + "beginBuyBtn"));
        // The info button opens the staff file for the member being auctioned.
        Send("send SellStaffInfoBtnClick");
        Assert.True(Until(() => Screen().Contains("Anchor/staffFiles/StaffFiles/staffinfo/name/name: 吴大神"), 30));
        // Bid button 0 places the opening bid, which shows as the starting price of 888.
        MainScripts.GetAnchor.SendMessage("addMoneyBuyStaffBtnClickHandle", 0);
        Assert.True(Until(() => run.Sent().Contains((21, 1)) && Screen().Contains(Sell + "SellInfoPanel/myMoney: 888"), 100));
        //出价后可以追加(第二个按钮+200)；结算：本公司赢得竞拍
        Assert.Contains(Sell + "addBtns/addBuyMoneyBtn1/txt: 追加200", Screen());
        // Scripts the next 21 1 reply with the total 1088 and follows it with a 21 3 naming
        // PixelCo, so the following bid ends the auction with that result.
        run.Server.Replace("21 1 -> 21 1 byte:0 long:1088\n21 1 -> 21 3 string:\"PixelCo\"");
        MainScripts.GetAnchor.SendMessage("addMoneyBuyStaffBtnClickHandle", 2);
        Assert.True(Until(() => Screen().Contains(Sell + "SellResultShow/ResultTxt/companyName: PixelCo"), 100));
        // The bid request carries the clicked button's index as its first byte, here 2.
        Assert.Equal(2, run.LastSent(21, 1).ReadByte());
        // myMoney shows the 1088 from the scripted reply.
        Assert.Contains(Sell + "SellInfoPanel/myMoney: 1088", Screen());
    }

    [Fact]
    public void ABidBeyondTheDiamondsIsNotSent()
    {
        using GameRun run = AtMainView("contest_expo_auction", "contest_expo_poor");
        Assert.True(Until(() => ClientSocketData.sellStaffData.isOpenNow, 100));
        Send("send ActivitySellStaffBtnClick");
        Assert.True(Until(() => Active(Sell + "beginBuyBtn"), 100));
        MainScripts.GetAnchor.SendMessage("addMoneyBuyStaffBtnClickHandle", 0);
        // Cue 10070 is looked up in the loaded tables, so the check follows whatever text that row
        // holds.
        Assert.True(Until(() => Screen().Contains(MainScripts.GetDataBase.cues[10070].m_text), 30));
        Assert.DoesNotContain((21, 1), run.Sent());
    }

    [Fact]
    public void BetweenActivitiesTheButtonCountsDownToTheNextOne()
    {
        using GameRun run = AtMainView("contest_expo_auction");
        Assert.True(Until(() => ClientSocketData.sellStaffData.isOpenNow, 100));
        //重连：服务器时间是本地11:30(拍卖11:00之后，比赛12:00之前)，拍卖已结束
        long halfPastEleven = new System.DateTimeOffset(System.DateTime.Today.AddHours(11.5)).ToUnixTimeSeconds();
        // Replaces the three replies to 10 4, so the reconnect delivers halfPastEleven as the
        // server time, followed by 10 4 and 21 4 replies.
        run.Server.Replace($"10 4 -> 13 1 int:1001 string:\"PixelCo\" int:1 int:0 int:5 short:1 int:{halfPastEleven} byte:0 byte:0\n10 4 -> 10 4 short:1\n10 4 -> 21 4");
        // Dropping the connection makes the client reconnect and receive the replaced replies.
        run.Server.Drop();
        //按钮通往12:00的比赛，倒计时约30分钟
        const string Btn = "Anchor/MainPane/Right-Btns/ActivityBtn";
        // The regex accepts 00:29:5x or 00:30:0x, a window around thirty minutes that allows for
        // the frames spent reconnecting.
        Assert.True(Until(() => System.Text.RegularExpressions.Regex.IsMatch(Screen(), Btn + "/leftTime: 00:(29:5|30:0)"), 300));
        Assert.Equal("ActivityGameMatchBtnClick", GameObject.Find(Btn).GetComponent<UIGameButtonMessage>().functionName);
        //未开始：说明活动时间，不打开比赛
        Send("send ActivityGameMatchBtnClick");
        Assert.True(Until(() => Screen().Contains("Anchor/FunctionExplainPanel/contents/TitleTxt: 运营活动"), 30));
        // Outside the contest's hours the button shows the explanation and never asks for the
        // contest.
        Assert.DoesNotContain((23, 0), run.Sent());
    }

    const string Spring = "Anchor/SpringFestival/";

    [Fact]
    public void TheSpringFestivalGivesTheRedPacketAndTheRechargeReward()
    {
        using GameRun run = AtMainView("contest_expo_spring");
        // The newMessage badge on the festival button shows while a reward is unclaimed.
        Assert.True(Until(() => Active("Anchor/MainPane/Right-Btns/springFestivalBtn/newMessage"), 100));
        MainScripts.GetAnchor.SendMessage("OpenSpringFestival", 0);
        Assert.True(Until(() => Screen().Contains(Spring + "rechargeReapck/bg/total: 60"), 100));
        Assert.Contains(Spring + "rechargeReapck/packList/rechargeItem1/vaule: 6", Screen());
        Assert.True(Active(Spring + "rechargeReapck/packList/rechargeItem1/button/get"));
        Assert.True(Active(Spring + "mainpanel/left/chooseButton/redPacked/flag"));
        // Claims recharge tier 1, the tier worth 6 shown above. The reply gives 钻石+100, and the
        // tier's button turns to geted.
        MainScripts.GetAnchor.SendMessage("SendGetRechargeRew", 1);
        Assert.True(Until(() => Active(Spring + "rechargeReapck/packList/rechargeItem1/button/geted") && Screen().Contains("钻石+100"), 100));
        // Tab 0 is the red packet list.
        MainScripts.GetAnchor.SendMessage("ChooseSpringTab", 0);
        Assert.Contains(Spring + "redRepack/packList/RedPackItem1/dayname: 除夕", Screen());
        MainScripts.GetAnchor.SendMessage("SendRedPackRew", 1);
        //都领完：标记和图标上的提示收起
        Assert.True(Until(() => Active(Spring + "redRepack/packList/RedPackItem1/button/geted") && Screen().Contains("资金+8888"), 100));
        // Only when both rewards are claimed do the panel flag and the main-view badge clear.
        Assert.False(Active(Spring + "mainpanel/left/chooseButton/redPacked/flag"));
        Assert.False(Active("Anchor/MainPane/Right-Btns/springFestivalBtn/newMessage"));
    }

    [Fact]
    public void EveryDaysRedPacketAndEveryRechargeTierIsDrawnAndTheSecondPacketIsTaken()
    {
        using GameRun run = AtMainView("tables_spring");
        Assert.True(Until(() => Active("Anchor/MainPane/Right-Btns/springFestivalBtn/newMessage"), 100));
        MainScripts.GetAnchor.SendMessage("OpenSpringFestival", 0);
        Assert.True(Until(() => Screen().Contains(Spring + "rechargeReapck/bg/total: 300"), 100));
        Assert.Contains(Spring + "rechargeReapck/packList/rechargeItem4/vaule: 198", Screen());
        MainScripts.GetAnchor.SendMessage("ChooseSpringTab", 0);
        Assert.Contains(Spring + "redRepack/packList/RedPackItem8/dayname: 初七", Screen());
        // Index 2 claims the second packet. Its row turns geted, and the fund gain shown is 6666.
        MainScripts.GetAnchor.SendMessage("SendRedPackRew", 2);
        Assert.True(Until(() => Active(Spring + "redRepack/packList/RedPackItem2/button/geted") && Screen().Contains("资金+6666"), 100));
    }
}
