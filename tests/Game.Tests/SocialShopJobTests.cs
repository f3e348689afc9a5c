/*
 * Drives the running game through its social, shop, welfare and VIP screens the way a player
 * would, with one xUnit fact per flow. Each fact gets a GameRun from AtMainView with named
 * scenarios, or from the constructor, and disposes it when the fact ends. Each step sends a UI
 * message or types into an input with Send. It then waits with Until for the label, active state,
 * data-model value or outgoing message pair that the step should cause, and asserts on it. Some
 * facts swap the scripted server reply mid-run with Server.Replace to reach refusals and other
 * answers. The path constants and small lookup helpers at the bottom hold the panel prefixes that
 * the facts join to their relative paths.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static GameRun;

///<summary>friends, invitations, chat, news, mail, rankings; welfare, the shop, purchases, VIP, settings, sharing, the announcement: as a player runs them from the start</summary>
[Collection("Engine")]
public class SocialShopJobTests
{
    /// <summary>
    /// Runs one friend-screen session in order: claim the lend reward, delete Bob, search and add
    /// Dave, accept Carol, then open Alice's details and close them again.
    /// </summary>
    [Fact]
    public void FriendsListSearchAddDeleteAcceptGiftAndDetails()
    {
        using GameRun run = AtMainView("social_shop_friend");
        // Floating messages such as the claim success only show up in the Screen text, which lists
        // path: label entries, so they are matched by substring inside it.
        Assert.True(Until(() => Text("LendFriendPanel/lendCount") == "3", 300));
        Send("send ClickGetLendFriendReward");
        Assert.True(Until(() => Screen().Contains("Anchor/WindWorlds(Clone): 领取成功!!"), 300));

        Send("send OpenFriendView");
        // With two of thirty friends, Alice is row 0 and Bob row 1. That is why deleting index 1
        // removes Bob, and why row 1 is the one expected to disappear afterwards.
        Assert.True(Until(() => Text(Info + "MyFriend/MyFriendTxt") == "2/30", 300));
        Assert.Equal("Alice", Text(Info + "list/ItemListPanel/0/name"));
        Assert.Equal("1", Text(Info + "newMessage/newMessageLabel"));
        //删除Bob
        Send("send FriendBtn2Click 1");
        // FriendBtn2Click only opens the confirm box. Nothing goes to the server until
        // FriendItemBtn1Click is delivered with the box's btn1 path after the @, and only then
        // must (24, 5) appear among the sent messages.
        Assert.Equal("确认删除此好友？", Text(Info + "messagePanel/Label"));
        Send("send FriendItemBtn1Click @" + Info + "messagePanel/btn1");
        Assert.True(Until(() => run.Sent().Contains((24, 5)), 300));
        // The short wait of 10 shows that the list is rebuilt as soon as the delete is answered.
        Assert.True(Until(() => !Active("Anchor/" + Info + "list/ItemListPanel/1"), 10));
        //搜索：空的，再Dave
        Send("send ClickChooseFriend 1");
        // An empty search is refused locally with a message in the friend panel's own message box,
        // before Dave is typed into the MakeFriend input.
        Send("send SearchUserInfo");
        Assert.Equal("输入字符不能为空", Text(Info + "messagePanel/Label"));
        Send("type " + Info + "MakeFriend/Input Dave");
        Send("send SearchUserInfo");
        // Waiting on Dave's level label, 8, makes sure the search reply has been drawn. Adding
        // from result row 0 then has to send (24, 2).
        Assert.True(Until(() => Text(Info + "MakeFriend/ItemListPanel/0/lv") == "8", 300));
        Assert.Equal("Dave", Text(Info + "MakeFriend/ItemListPanel/0/name"));
        Send("send FriendBtn2Click 0");
        Send("send FriendItemBtn1Click @" + Info + "messagePanel/btn1");
        Assert.True(Until(() => run.Sent().Contains((24, 2)), 300));
        //通过Carol的申请
        Send("send ClickChooseFriend 2");
        Assert.True(Until(() => Text(Info + "list/ItemListPanel/0/name") == "Carol", 10));
        Send("send FriendBtn1Click 0");
        Assert.Equal("确认通过此好友请求？", Text(Info + "messagePanel/Label"));
        Send("send FriendItemBtn1Click @" + Info + "messagePanel/btn1");
        // Exactly two (24, 1) messages must exist in total, so one sent earlier in the run counts
        // toward this check.
        Assert.True(Until(() => run.Sent().Count(s => s == (24, 1)) == 2, 300));
        // Reads the client data model directly: accepting Carol must bring the pending invitation
        // count to 0.
        Assert.Equal(0, ClientSocketData.friend_Data.addFriend_Read.friendInvitationCount);
        //好友的资料
        Send("send ClickChooseFriend 0");
        Assert.True(Until(() => Text(Info + "list/ItemListPanel/0/name") == "Alice", 300));
        Send("send FriendBtn1Click 0");
        // Opening a friend's details shrinks FriendPanel to scale zero instead of deactivating it,
        // and closing the company view sets it back to one. Because of this, both checks compare
        // localScale rather than using Active.
        Assert.True(Until(() => Text("CompanyPanel/Information/data/games") == "6", 300));
        Assert.Equal(Vector3.zero, GameObject.Find("Anchor/FriendPanel").transform.localScale);
        Send("send ChoosePlayerRecord");
        // ChoosePlayerRecord switches the company page to its record tab, whose first row names
        // Pong.
        Assert.Equal("Pong", Text("CompanyPanel/Record/ItemListPanel/ResearchLabelItem0/gameNameTxt"));
        //关上回到好友列表
        Send("send ClosePlayerCompanyView");
        Assert.True(Until(() => !Active("Anchor/CompanyPanel"), 10));
        Assert.Equal(Vector3.one, GameObject.Find("Anchor/FriendPanel").transform.localScale);
    }

    /// <summary>
    /// Checks the invite panel against a scenario whose own invite code is 88888: the list, the
    /// local refusals, a server refusal and the claim of the first milestone.
    /// </summary>
    [Fact]
    public void InviteFriendsShowsMyCodeRedeemsACodeAndClaimsAMilestone()
    {
        using GameRun run = AtMainView("social_shop_invite");
        // The code arrives in ClientSocketData before any panel opens, so the wait reads the data
        // model rather than a label.
        Assert.True(Until(() => ClientSocketData.friend_Data.inviteCode_Read.inviteCode == 88888, 300));
        Send("send friendBtnClick");
        Assert.Equal("1", Text("MainPane/Buttom-Left-Btns/Btns/FriendPanel/inviteFriendBtn/newMessage/newMessageLabel"));
        Send("send OpenFriendView 1");
        Assert.True(Until(() => Text(Invite + "inviteCode") == "88888", 300));
        Assert.Equal("Alice", Text(Invite + "ItemListPanel/0/FriendName"));
        // A milestone friend not yet reached is drawn as ?????, and rew2 shows its reward count as
        // X50.
        Assert.Equal("?????", Text(Invite + "ItemListPanel/1/FriendName"));
        Assert.Equal("X50", Text(Invite + "Rewards/rew2/Label"));
        //兑换邀请码：空的、不是数字的不发；服务器答码不存在
        Send("send GetReward");
        // An empty code is refused locally through the TipsPanel prompt, and nothing is sent.
        Assert.Equal("邀请码输入有误", Prompt());
        Send("type GetRewardsPanel/Input 12a");
        Send("send GetReward");
        // The non-numeric 12a is never sent, since no (24, 9) is in the sent list. Only 12345 goes
        // out, and the scripted reply turns the prompt into the code-not-found message.
        Assert.DoesNotContain((24, 9), run.Sent());
        Send("type GetRewardsPanel/Input 12345");
        Send("send GetReward");
        Assert.True(Until(() => Prompt() == "邀请码不存在!", 300));
        //领第一档
        Send("send GetRewards @" + Invite + "ItemListPanel/0/Rewards1/getRew 0");
        Assert.True(Until(() => Screen().Contains("WindWorlds(Clone): 获得钻石20"), 300));
        Assert.True(Active("Anchor/" + Invite + "ItemListPanel/0/Rewards1/finished"));
    }

    /// <summary>
    /// One chat session covers the marquee news, the funds tip, an empty world line, a real world
    /// line with its cooldown, a private line, adding a friend and checking the speaker's page.
    /// </summary>
    [Fact]
    public void ChatReadsSendsToTheWorldAndToOnePlayerAndShowsTheNews()
    {
        using GameRun run = AtMainView("social_shop_chat");
        //新闻：跑马灯，资金不足的提示
        Assert.True(Until(() => Text("Marquee/panel/Label") == "EveSoft的《Pong》登上了销量榜首", 300));
        // FundOkButton being active marks the tip as the funds variant (the pay fact below sees
        // JupOkButton instead). Answering No closes it before the chat opens.
        Assert.True(Until(() => Text("ResourceTips/ChooseTipPanel_Label") == "资金不足，是否前往充值？", 300));
        Assert.True(Active("Anchor/ResourceTips/button/FundOkButton"));
        Send("send ChooseResTipWindow_No");
        Send("send OpenTalkPanel");
        // A single Screen snapshot is taken, so the stored line hello and the news line are both
        // checked against the same state.
        string screen = Screen();
        Assert.Contains("talkPanel/Label: hello", screen);
        Assert.Contains("Label: EveSoft的《Pong》登上了销量榜首", screen);
        //世界：空的不发
        Send("send SendTalk");
        Assert.True(Until(() => Screen().Contains("WindWorlds(Clone): 请说点东西啦"), 100));
        Send("type TalkPanel/Talkpanel/input/Input hi all");
        Send("send SendTalk");
        Assert.True(Until(() => Screen().Contains("talkPanel/Label: hi all"), 300));
        // A sent world line starts the send button's cooldown, shown as (10).
        Assert.Equal("(10)", Text("TalkPanel/Talkpanel/btn/send/cd"));
        //私聊EveSoft
        Send("send ClickCompany 0");
        Assert.True(Active("Anchor/TalkPanel/Talkpanel/click/click/friend"));
        Send("send PrivateTalk_Click");
        // The private prefix is built from colour tags around <你> and the target's name. The sent
        // line is then echoed with <我> and the name underlined.
        Assert.Equal("[fe3210]<你>[004374]对[410364]<EveSoft>[004374]说：", Text("TalkPanel/Talkpanel/input/private"));
        Send("type TalkPanel/Talkpanel/input/Input psst");
        Send("send SendTalk");
        Assert.True(Until(() => Screen().Contains("talkName/Label: [fe3210]<我>[004374]对[410364]<[u]EveSoft[/u]>[004374]说:"), 300));
        //加好友，看资料
        Send("send ClickCompany 0");
        Send("send TalkClick_AddFriend");
        // Adding from the chat menu sends the same (24, 2) request as adding from a search result.
        Assert.True(Until(() => run.Sent().Contains((24, 2)), 300));
        Send("send ClickCompany 0");
        Send("send TalkClick_Check");
        // Checking a speaker hides the chat panel at once, before the page loads. Closing that
        // page must bring the chat back, as the last assert shows.
        Assert.False(Active("Anchor/TalkPanel"));
        Assert.True(Until(() => Text("CompanyPanel/Information/data/games") == "6", 300));
        //关上回到聊天
        Send("send ClosePlayerCompanyView");
        Assert.True(Active("Anchor/TalkPanel"));
    }

    /// <summary>
    /// Checks how the chat list is capped and when it auto-scrolls, using a scroll bar the test
    /// wires up itself so bar.value can be read.
    /// </summary>
    [Fact]
    public void ChatKeepsTheLast25LinesAndOnlyMyLineScrollsToTheBottom()
    {
        using GameRun run = AtMainView("social_shop_chat");
        Send("send OpenTalkPanel");
        //预设里滚动视图连着它的滚动条；玩家往上翻看
        Transform talk = MainScripts.GetAnchor.transform.Find("TalkPanel/Talkpanel/talk");
        UIScrollBar bar = talk.Find("Scroll_Bar").GetComponent<UIScrollBar>();
        talk.Find("list").GetComponent<UIScrollView>().verticalScrollBar = bar;
        // Until is given a predicate that never holds, so it cannot end early and acts as a fixed
        // wait of 10. Setting 0.5 afterwards stands for a player who has scrolled up.
        Until(() => false, 10);//记录载完，0.1秒后滚到底
        bar.value = 0.5f;
        //别人的26句：不跳到底
        run.Server.Replace(string.Join("\n", Enumerable.Range(1, 26).Select(i => "11 1 -> 11 1 byte:0 int:3001 byte:0 string:\"EveSoft\" string:\"line" + i + "\"")));
        Send("type TalkPanel/Talkpanel/input/Input hi all");
        Send("send SendTalk");
        Assert.True(Until(() => Screen().Contains("talkPanel/Label: line26"), 300));
        // Lines from others leave the bar at the 0.5 the player set.
        Assert.Equal(0.5f, bar.value);
        //自己的一句：跳到底
        run.Server.Replace("11 1 -> 11 1 byte:0 int:1001 byte:0 string:\"PixelCo\" string:\"hi all\"");
        Send("send SendTalk");
        Assert.True(Until(() => Screen().Contains("talkPanel/Label: hi all"), 300));
        Assert.Equal(1f, bar.value);
        //重开：只留最后25句
        Send("send CloseTalkPanel");
        Assert.True(Until(() => !Active("Anchor/TalkPanel"), 10));
        Send("send OpenTalkPanel");
        // This step adds 27 lines (26 from others plus the own line) to what the chat already
        // held. Keeping the last 25 leaves line3 to line26 plus hi all, which drops line1, line2
        // and hello. The line2 check ends in a newline so it cannot match line20 to line26, and
        // the row count of UIGameButtonMessage confirms 25.
        string screen = Screen();
        Assert.Contains("talkPanel/Label: line3", screen);
        Assert.DoesNotContain("talkPanel/Label: line2\n", screen);
        Assert.DoesNotContain("talkPanel/Label: hello", screen);
        Assert.Equal(25, MainScripts.GetAnchor.transform.Find("TalkPanel/Talkpanel/talk/list").GetComponentsInChildren<UIGameButtonMessage>().Length);
    }

    [Fact]
    public void ChatFlagsAPrivateLineWhileClosedAndShowsTheServersRefusals()
    {
        using GameRun run = AtMainView("social_shop_chat", "social_shop_chat_private");
        // The second scenario delivers a private line while the chat is closed. This lights the
        // talk button's newMessage dot, and opening the chat clears it.
        Assert.True(Until(() => Active("Anchor/MainPane/Left-Btns/talkBtn/newMessage"), 300));
        Send("send OpenTalkPanel");
        Assert.False(Active("Anchor/MainPane/Left-Btns/talkBtn/newMessage"));
        Assert.Contains("talkPanel/Label: psst back", Screen());
        //世界：太频繁
        run.Server.Replace("11 1 -> 11 1 byte:3 int:1001 byte:0 string:\"PixelCo\" string:\"\"");
        Send("type TalkPanel/Talkpanel/input/Input hi all");
        Send("send SendTalk");
        Assert.True(Until(() => Screen().Contains("WindWorlds(Clone): CD时间未到"), 300));
        Assert.DoesNotContain("talkPanel/Label: hi all", Screen());
        //私聊：对方不在线，回到世界
        run.Server.Replace("11 2 -> 11 2 byte:3 int:1001 byte:0 string:\"PixelCo\" int:3001 byte:0 string:\"EveSoft\" string:\"\"");
        Send("send ClickCompany 0");
        Send("send PrivateTalk_Click");
        Assert.Equal("[ff5a00][私聊]:", Text("TalkPanel/Talkpanel/input/Type"));
        Send("type TalkPanel/Talkpanel/input/Input psst");
        Send("send SendTalk");
        Assert.True(Until(() => Screen().Contains("WindWorlds(Clone): 对方不在线"), 300));
        Assert.Equal("[C80082][世界]:", Text("TalkPanel/Talkpanel/input/Type"));
        Assert.False(Active("Anchor/TalkPanel/Talkpanel/input/private"));
    }

    /// <summary>
    /// Opens mail, reads the first mail, claims its attachment, and tries deletion with nothing
    /// selected and with mail 502 selected.
    /// </summary>
    [Fact]
    public void MailOpensReadsClaimsAndDeletes()
    {
        using GameRun run = AtMainView("social_shop_mail");
        Send("send mailBtnClick");
        Assert.True(Until(() => Text(Mail + "styleTitle") == "系统补偿", 300));
        // The four leading spaces belong to the expected content text, and the claim label
        // likewise has spaces between its two characters.
        Assert.Equal("    服务器维护，送上补偿请查收。", Text(Mail + "contentTxt"));
        Assert.Equal("欢迎信", Text(Mail + "MailListPanel/502/titleStyle"));
        // (25, 4) goes out once the mail is shown, and the NoSee object is inactive afterwards.
        Assert.True(Until(() => run.Sent().Contains((25, 4)), 300));
        Assert.False(Active("Anchor/IntelligencePanel/MailPanel/contents/NoSee"));
        Assert.Equal(" 领 取", Text(Mail + "getBtn/txt"));
        Send("send getMailRewardClickHandle");
        // After the claim the button text changes to the claimed wording, and the reward arrives
        // as a floating 100-diamond message.
        Assert.True(Until(() => Text(Mail + "getBtn/txt") == "已领取", 300));
        Assert.True(Until(() => Screen().Contains("WindWorlds(Clone): 钻石+100"), 100));
        //删除：没选的提示；选了有没领附件的要确认；502直接删
        Send("send DeleteMailClickHandle");
        Assert.Equal("请选择要删除的邮件", Prompt());
        Send("send SelectMailClickHandle 502");
        Send("send DeleteMailClickHandle");
        // Mail 502 is deleted with no confirm step, and mail 501 stays in the list.
        Assert.True(Until(() => !Active("Anchor/" + Mail + "MailListPanel/502"), 300));
        Assert.Equal("系统补偿", Text(Mail + "MailListPanel/501/titleStyle"));
    }

    /// <summary>
    /// Walks the staff, company, game and award boards by their ids, one company row's page, and
    /// the previous day's sales chart.
    /// </summary>
    [Fact]
    public void RankingsOfStaffCompaniesGamesAwardsADaysSalesAndARowsPlayer()
    {
        using GameRun run = AtMainView("social_shop_rank");
        Send("send OpenRankViewHandle");
        Assert.True(Until(() => Text(Rank + "ItemListPanel/RankStaffItem(Clone)/staff") == "Ann", 300));
        // The RankStaffItem(Clone) placed directly under RankPanel is a separate row outside
        // ItemListPanel. Here it reads the wait-for-refresh text.
        Assert.Equal("请等待整点刷新", Text(Rank + "RankStaffItem(Clone)/staff"));
        // ClickChooseRank takes board ids. Here 104, 207 and 300 bring up company, game and award
        // items, as the clone names show.
        Send("send ClickChooseRank 104");
        Assert.True(Until(() => Text(Rank + "ItemListPanel/RankCompanyItem(Clone)/company") == "EveSoft", 300));
        // Ranks are zero-padded to two digits, so second place reads 02.
        Assert.Equal("02", Text(Rank + "RankCompanyItem(Clone)/rank"));
        //资金榜未上榜，回到粉丝榜又是第2
        Send("send ClickChooseDetailRank 5");
        // On sub-board 5 the separate row's rank label is hidden rather than blanked, so the check
        // uses Active.
        Assert.False(Active("Anchor/" + Rank + "RankCompanyItem(Clone)/rank"));
        Send("send ClickChooseDetailRank 4");
        Assert.Equal("02", Text(Rank + "RankCompanyItem(Clone)/rank"));
        Send("send ClickChooseRank 207");
        Assert.True(Until(() => Text(Rank + "ItemListPanel/RankGameItem(Clone)/game") == "Pong", 300));
        Send("send ClickChooseRank 300");
        Assert.True(Until(() => Screen().Contains("RankAwardItem(Clone)/topText: <Zap>"), 300));
        Assert.Contains("RankAwardItem(Clone)/topText: <PixelCo>", Screen());
        //一行的公司：玩家资料
        Send("send ClickChooseRank 104");
        // ClickRankItemAt 100 opens that row company's page. This sends (19, 3) and loads the same
        // 6-games page as a friend's details.
        Send("send ClickRankItemAt 100");
        Assert.True(Until(() => Text("CompanyPanel/Information/data/games") == "6", 300));
        Assert.True(run.Sent().Contains((19, 3)));
        //昨日销量榜
        Send("send DayRankBtnClick");
        Assert.True(Until(() => Text("DayRankPanel/rankList/dayRankItem(Clone)/gameName/gameName") == "Pong", 300));
        // The first day-chart row shows Pong with X100 as its first reward. The player's row reads
        // the not-ranked text, and top0 is EveSoft.
        Assert.Equal("X100", Text("DayRankPanel/rankList/dayRankItem(Clone)/rew/rew1/num"));
        Assert.Equal("未入榜", Text("DayRankPanel/mySale/rank/rank"));
        Assert.Equal("EveSoft", Text("DayRankPanel/TopThree/top0/companyName"));
        // Passing EveSoft's id, 3001, closes the day chart.
        Send("send DayRankClick 3001");
        Assert.False(Active("Anchor/DayRankPanel"));
    }

    /// <summary>
    /// Steps through the award ceremony one click at a time, then waits for the closing summary.
    /// </summary>
    [Fact]
    public void AwardCeremonyAnnouncesEachPrizeAndSumsUpMine()
    {
        using GameRun run = AtMainView("social_shop_prize");
        // The ceremony notice appears on its own, and OpenPresentationHandle replaces it with the
        // presentation panel.
        Assert.True(Until(() => Text("RankIncidentPanel/Content") == "又到了游戏颁奖大会的时间了，这次你获得了1个奖项的提名哦，快去会场看看吧", 300));
        Send("send OpenPresentationHandle");
        Assert.True(Until(() => !Active("Anchor/RankIncidentPanel"), 10));
        Assert.Equal("年度最佳游戏", Text("PrizePresentationPanel/content/prizeName"));
        // Each ClikedAtPresentation moves one step. Two steps reach the first winner's line, and
        // three more reach the second prize, whose company label reads PixelCo.
        Send("send ClikedAtPresentation");
        Send("send ClikedAtPresentation");
        Assert.Equal("今年的最佳游戏是PixelCo!", Text("PrizePresentationPanel/content/word"));
        Send("send ClikedAtPresentation");
        Send("send ClikedAtPresentation");
        Send("send ClikedAtPresentation");
        Assert.Equal("今年画面最好的游戏是Ann!", Text("PrizePresentationPanel/content/word"));
        Assert.Equal("PixelCo", Text("PrizePresentationPanel/content/company"));
        // Thirteen more clicks, eighteen in all, run past the last prize. The summary then reuses
        // RankIncidentPanel's Content, and the presentation panel closes.
        for (int i = 0; i < 13; i++)
        {
            Send("send ClikedAtPresentation");
        }
        Assert.True(Until(() => Text("RankIncidentPanel/Content") == "恭喜进入本周前十！", 10));
        Assert.True(Until(() => !Active("Anchor/PrizePresentationPanel"), 10));
    }

    /// <summary>
    /// Checks the settings panel: the music switch, fast mode locked behind VIP1, and the contact
    /// form.
    /// </summary>
    [Fact]
    public void SettingsTurnMusicOffAskVipForFastModeAndContactUs()
    {
        using GameRun run = AtMainView("social_shop_settings");
        Send("send OpenUserCenterPanel");
        Assert.True(Active("Anchor/UserCenterPanel/contents/music/close"));
        Assert.True(Active("Anchor/UserCenterPanel/contents/upSpeed/normal"));
        Send("send OpenMusic 1");
        // OpenMusic 1 clears musicManage.isOpenMusic and swaps the visible button from close to
        // open.
        Assert.False(MainScripts.musicManage.isOpenMusic);
        Assert.True(Active("Anchor/UserCenterPanel/contents/music/open"));
        //快速模式要VIP1：提示开通，前往开通打开VIP
        Send("send OpenSpeed_Click 0");
        // Without VIP1, OpenSpeed_Click 0 raises VipTips showing info6_1 and the go-and-open
        // label, and upspeed stays off.
        Assert.Equal("前往开通", Text("VipTips/button/Button/Label"));
        Assert.True(Active("Anchor/VipTips/InfoText/info6_1"));
        Assert.False(Active("Anchor/UserCenterPanel/contents/upSpeed/upspeed"));
        // Following that button opens the VIP panel, where vip2 costs ￥30 and the info is still
        // locked.
        Send("send VipTips_BtnClick 1");
        Assert.Equal("￥30", Text("VipBuyPanel/VipBuy/btn/vip2/Label"));
        Assert.True(Active("Anchor/VipBuyPanel/VipBuy/info/Lock"));
        //联系我们：空的不能发
        Send("send ContactUsButtonClickHandle");
        Transform input = MainScripts.GetAnchor.transform.Find("ContactUsPanel/contents/Panel/InputTxt");
        Send("type ContactUsPanel/contents/Panel/InputTxt 游戏很好玩");
        // The OK button's BoxCollider follows the input: it is enabled with text and disabled
        // after an empty type.
        Assert.True(input.parent.parent.Find("okBtn").GetComponent<BoxCollider>().enabled);
        Send("type ContactUsPanel/contents/Panel/InputTxt");
        Assert.False(input.parent.parent.Find("okBtn").GetComponent<BoxCollider>().enabled);
        Send("type ContactUsPanel/contents/Panel/InputTxt 游戏很好玩");
        Send("send SendToContactUsClickHandle");
        Assert.True(Until(() => !Active("Anchor/ContactUsPanel"), 300));
        // After sending, the panel closes, and the last (25, 5) message carries the typed text as
        // its string.
        Assert.Equal("游戏很好玩", run.LastSent(25, 5).ReadString());
    }

    /// <summary>
    /// Opens the shop, buys one item and pays for a refresh.
    /// </summary>
    [Fact]
    public void ShopShowsTheStockSellsAnItemAndRefreshes()
    {
        using GameRun run = AtMainView("social_shop_shop");
        // A stock length of 6 reaches the data model before the panel is opened.
        Assert.True(Until(() => ClientSocketData.equip_Data.equipShopList_Read.len == 6, 300));
        Send("send OpenShopPanel");
        Assert.True(Until(() => Text(Shop + "shopGoodsItem0/goods/name") == "机械键盘", 300));
        Assert.Equal("500", Text(Shop + "shopGoodsItem0/goods/cost/num"));
        Assert.True(Active("Anchor/" + Shop + "shopGoodsItem0/goods/discount"));
        // Item 0 shows a discount, item 4 is already sold out, and a refresh costs X50.
        Assert.True(Active("Anchor/" + Shop + "shopGoodsItem4/goods/sellout"));
        Assert.Equal("X50", Text("shopPanel/refreshButton/num"));
        // ShopItemClick 1 opens the tips for the keyboard shown in shopGoodsItem0, so the click
        // index is one higher than the row number.
        Send("send ShopItemClick 1");
        Assert.Equal("机械键盘", Text("shopPanel/Tips/equipTips/equipInfo/name"));
        Send("send ClickBuyShopItem");
        // After the purchase, row 0 turns sold out and the tips close.
        Assert.True(Until(() => Active("Anchor/" + Shop + "shopGoodsItem0/goods/sellout"), 300));
        Assert.False(Active("Anchor/shopPanel/Tips/equipTips"));
        Send("send RefreshShopClick");
        // After a refresh the cost rises from X50 to X100, and row 0 holds a new item.
        Assert.True(Until(() => Text("shopPanel/refreshButton/num") == "X100", 300));
        Assert.True(Until(() => Text(Shop + "shopGoodsItem0/goods/name") == "数位板", 100));
    }

    [Fact]
    public void AnnouncementIsPostedForAndShownUntilClosed()
    {
        //进入游戏时请求一次公告
        using GameRun run = AtMainView("social_shop_notice");
        // The notice window opens on its own after the main view, and its label is read from the
        // gonggao(Clone) instance.
        Assert.True(Until(() => Text("gonggao(Clone)/label") == "今晚十点维护", 300));
        //公告窗口的关闭按钮
        Send("send CloseBtn @gonggao(Clone)/closeBtn");
        Assert.True(Until(() => !Active("Anchor/gonggao(Clone)"), 10));
    }

    /// <summary>
    /// Shares an invite to Weibo with the invite code, then shares to WeChat for the share reward
    /// and draws a free staff member.
    /// </summary>
    [Fact]
    public void ShareToWeChatOrWeiboAndTheShareRewardsFreeDraw()
    {
        using GameRun run = AtMainView("social_shop_share", "tables_share");
        Assert.True(Until(() => ClientSocketData.friend_Data.inviteCode_Read.inviteCode == 52013, 300));
        //邀请好友：分享邀请到微博，带上邀请码
        Send("send OpenInvitePanel");
        // The Sina button's index is 1, the same argument SinaShareById receives.
        Assert.Equal(1, GameObject.Find("Anchor/SharePanel/Sina").GetComponent<UIGameButtonMessage>().index);
        Send("send SinaShareById 1");
        // AndroidAgent.lastShare records the share as platform: text, with the invite code 52013
        // appended to the invite text.
        Assert.Equal("WeiBo: 快来和我一起开游戏公司吧！邀请码：52013", AndroidAgent.lastShare);
        Send("send CloseShareView");
        //分享有礼：分享到微信，SDK回成功，再免费抽一名员工
        Send("send OpenRewardShare");
        Assert.True(Active("Anchor/RewardShare/Button/share"));
        Send("send ClickShare");
        Assert.True(Until(() => Active("Anchor/SharePanel"), 10));
        // WeChat share 17 records the reward text. The reported success swaps the share button for
        // the lottery button and closes SharePanel.
        Send("send WeChateShareById 17");
        Assert.Equal("Weixin: 我在《游戏公司》领到了分享奖励！ ", AndroidAgent.lastShare);
        Assert.True(Until(() => Active("Anchor/RewardShare/Button/lottery"), 300));
        Assert.False(Active("Anchor/RewardShare/Button/share"));
        Assert.True(Until(() => !Active("Anchor/SharePanel"), 10));
        // The 27 11 reply is set to int:3 before the draw. The drawn staff member appears, and the
        // lottery button goes away.
        run.Server.Replace("27 11 -> 27 11 int:3");
        Send("send ClickLottery");
        Assert.True(Until(() => Active("Anchor/RewardShare/staff/staff"), 300));
        Assert.False(Active("Anchor/RewardShare/Button/lottery"));
    }

    /// <summary>
    /// Claims the second online reward on welfare page 1, then buys funds with diamonds twice, the
    /// second time refused.
    /// </summary>
    [Fact]
    public void WelfareSevenDayRewardIsClaimed()
    {
        using GameRun run = AtMainView("social_shop_welfare");
        Send("send OpenWelfareViewHandle 1");
        Assert.True(Until(() => Text(Welfare + "Rewards2/name") == "领取", 300));
        Assert.Equal("2000", Text(Welfare + "Rewards2/num"));
        Assert.Equal("在线5分钟", Text(Welfare + "Rewards1/name"));
        // Rewards1 shows its condition, and its ylq sprite is enabled.
        Assert.True(MainScripts.GetAnchor.transform.Find("WelfarePanel/bg/Welfare1/Rewards1/ylq").GetComponent<UISprite>().enabled);
        Send("send ClickGetWelfareReward 2");
        // After claiming reward 2, its label moves on to the next condition and its ylq is
        // enabled. The panel then closes itself within 200.
        Assert.True(Until(() => Text(Welfare + "Rewards2/name") == "在线10分钟", 300));
        Assert.True(MainScripts.GetAnchor.transform.Find("WelfarePanel/bg/Welfare1/Rewards2/ylq").GetComponent<UISprite>().enabled);
        Assert.True(Until(() => !Active("Anchor/WelfarePanel"), 200));
        //钻石买资金：每买一次价钱加2钻；服务器拒绝(钻石不够)的不算
        Send("send OpenBuyMoneyPanel");
        // Worked numbers: the first purchase costs 2 diamonds, and once it succeeds the shown cost
        // becomes 4.
        Assert.Equal("2", Text("buyMoneyPanel/cost"));
        Send("send SendBuyMoneyMessage");
        Assert.True(Until(() => Text("buyMoneyPanel/cost") == "4", 300));
        // The 27 14 reply becomes byte:1, a refusal.
        run.Server.Replace("27 14 -> 27 14 byte:1");
        Send("send SendBuyMoneyMessage");
        // A result of 1 in the data model shows the refusal was read. The fixed wait of 5 lets any
        // late update land before the cost is checked to still be 4.
        Assert.True(Until(() => ClientSocketData.welfare_Data.buyMoney_Read.result == 1, 300));
        Until(() => false, 5);
        Assert.Equal("4", Text("buyMoneyPanel/cost"));
    }

    /// <summary>
    /// Claims the first-recharge reward on welfare page 0.
    /// </summary>
    [Fact]
    public void WelfareFirstRechargeRewardIsClaimed()
    {
        using GameRun run = AtMainView("social_shop_welfare_firstpay");
        Send("send OpenWelfareViewHandle 0");
        Assert.True(Until(() => Text("WelfarePanel/bg/Welfare0/okBtn/Label") == "领取奖励", 300));
        // Opening page 0 sends (27, 2). Claiming sends (27, 3), after which the button reads
        // claimed and its collider is off.
        Assert.True(run.Sent().Contains((27, 2)));
        Send("send GetFirstPayReward");
        Assert.True(Until(() => Text("WelfarePanel/bg/Welfare0/okBtn/Label") == "已领取", 300));
        Assert.True(run.Sent().Contains((27, 3)));
        Assert.Equal("乔帮主", Text("WelfarePanel/bg/choose/Name"));
        Assert.False(MainScripts.GetAnchor.transform.Find("WelfarePanel/bg/Welfare0/okBtn").GetComponent<BoxCollider>().enabled);
    }

    /// <summary>
    /// Signs in on welfare page 2, then spends the spin that signing gives on the dial.
    /// </summary>
    [Fact]
    public void WelfareSignInThenSpinTheDial()
    {
        using GameRun run = AtMainView("social_shop_welfare_signin");
        Send("send OpenWelfareViewHandle 2");
        // Opening page 2 sends (27, 4). The wait holds until the sign button is also active, since
        // both are needed before reading the page.
        Assert.True(Until(() => run.Sent().Contains((27, 4)) && Active("Anchor/WelfarePanel/bg/Welfare2/button/sigin"), 300));
        Assert.Equal("2", Text("WelfarePanel/bg/Welfare2/Label/DayNum"));
        Assert.Equal("获得1000资金", Text(Dial + "item1/Label"));
        Assert.Equal("获得两份奖励", Text(Dial + "item2/Label"));
        Assert.True(Active("Anchor/WelfarePanel/bg/Welfare2/zhizhen/zhizhen2"));
        //签到：服务器再发签到信息，得到一次转盘
        run.Server.Replace("27 4 -> 27 4 byte:1 byte:1 byte:3 short:8 byte:1 byte:1 byte:2 byte:1 byte:3 byte:1 byte:4 byte:1 byte:5 byte:1 byte:6 byte:1 byte:7 byte:1 byte:8 byte:1");
        Send("send SendSiginIn");
        Assert.True(Until(() => Active("Anchor/WelfarePanel/bg/Welfare2/button/donsigin"), 300));
        Assert.True(run.Sent().Contains((27, 5)));
        // After (27, 5) the done button shows, the day count goes from 2 to 3, and one spin is
        // offered as X1.
        Assert.Equal("3", Text("WelfarePanel/bg/Welfare2/Label/DayNum"));
        Assert.True(Until(() => Text("WelfarePanel/bg/Welfare2/zhizhen/zhizhen1/count") == "X1", 100));
        //转盘：停在资金格，奖励升一级
        Send("send SendLottery");
        // The spin pays the 1000 funds of grid 1. The spin count drops to 0, and grid 1 then rises
        // to 2000.
        Assert.True(Until(() => Screen().Contains("WindWorlds(Clone): 获得1000资金"), 300));
        Assert.Equal("0", Text("WelfarePanel/bg/Welfare2/Label/CountNum"));
        Assert.True(Until(() => Text(Dial + "item1/Label") == "获得2000资金", 200));
        Assert.True(MainScripts.GetAnchor.transform.Find("WelfarePanel/bg/Welfare2/button/sigin").GetComponent<BoxCollider>().enabled);
    }

    [Fact]
    public void WelfareVipLoginRewardIsCollected()
    {
        using GameRun run = AtMainView("social_shop_welfare_viplogin");
        // The VIP login panel opens on its own. Collecting sends (27, 8), shows the 500万 funds and
        // closes the panel.
        Assert.True(Until(() => Active("Anchor/VipLoginRewPanel"), 300));
        Send("send SendGetLoginRew");
        Assert.True(Until(() => Screen().Contains("WindWorlds(Clone): 资金*500万"), 300));
        Assert.False(Active("Anchor/VipLoginRewPanel"));
        Assert.True(run.Sent().Contains((27, 8)));
    }

    [Fact]
    public void WelfareGiftCodeIsRedeemed()
    {
        using GameRun run = AtMainView("social_shop_welfare_code");
        Send("send OpenWelfareViewHandle 3");
        // A code of this form enables the get button's collider before anything is sent.
        Send("type WelfarePanel/bg/Welfare3/input/Input dg0123456789abcdef");
        Assert.True(MainScripts.GetAnchor.transform.Find("WelfarePanel/bg/Welfare3/getBtn").GetComponent<BoxCollider>().enabled);
        Send("send ClickGetAcitveRew");
        Assert.True(Until(() => Screen().Contains("WindWorlds(Clone): 获得50钻石"), 300));
        // The last (27, 9) message carries the typed code as its string. The button label then
        // shows (9) in parentheses.
        Assert.Equal("dg0123456789abcdef", run.LastSent(27, 9).ReadString());
        Assert.True(Until(() => Text("WelfarePanel/bg/Welfare3/getBtn/Label") == "[004375]领取[fe3210](9)", 100));
    }

    /// <summary>
    /// Claims reward 2 of the cumulative recharge list.
    /// </summary>
    [Fact]
    public void WelfareCumulativeRechargeRewardIsClaimed()
    {
        using GameRun run = AtMainView("social_shop_welfare_recharge");
        // stateLen 2 in the data model means two reward rows have states before the page opens.
        Assert.True(Until(() => ClientSocketData.welfare_Data.rechargeInfo_Read.stateLen == 2, 300));
        Send("send OpenWelfareViewHandle 4");
        Assert.Equal("36", Text("WelfarePanel/bg/Welfare4/info/pay"));
        // 36 paid against item2's 30 matches item2 being claimable, while item1 already shows
        // finished and the tab badge is on.
        Assert.Equal("30", Text(Recharge + "item2/pay"));
        Assert.Equal("首次充值任意金额", Text(Recharge + "item1/text/Label"));
        Assert.True(Active("Anchor/" + Recharge + "item1/btn/getFinish"));
        Assert.True(Active("Anchor/" + Recharge + "item2/btn/get"));
        Assert.True(Active("Anchor/WelfarePanel/bg/Button/ChooseButton/welfare4/message"));
        Send("send SendRechaegeRew 2");
        Assert.True(Until(() => Screen().Contains("WindWorlds(Clone): 钻石+300"), 300));
        // Claiming sends (27, 13) with the row number 2 as its byte. Item2 then shows finished and
        // the tab badge goes off.
        Assert.Equal(2, run.LastSent(27, 13).ReadByte());
        Assert.True(Active("Anchor/" + Recharge + "item2/btn/getFinish"));
        Assert.False(Active("Anchor/WelfarePanel/bg/Button/ChooseButton/welfare4/message"));
    }

    /// <summary>
    /// Covers the welfare refusals: a refused login reward, first recharge with no payment, an
    /// already-signed day, a malformed or refused gift code, and an unmet recharge row.
    /// </summary>
    [Fact]
    public void WelfareRefusesWhatIsNotDueAndShowsWhy()
    {
        using GameRun run = AtMainView("social_shop_welfare_refused");
        //登录奖励：服务器拒绝，不提示
        Assert.True(Until(() => Active("Anchor/VipLoginRewPanel"), 300));
        Send("send SendGetLoginRew");
        Assert.True(Until(() => run.Sent().Contains((27, 8)) && !Active("Anchor/VipLoginRewPanel"), 300));
        // Waits a fixed 20 so that a late reward message would have time to appear before the
        // screen is checked.
        Until(() => false, 20);
        Assert.DoesNotContain("资金*500万", Screen());
        //没有充值：首充按钮去买钻石，不领
        Send("send OpenWelfareViewHandle 0");
        Assert.True(Until(() => Text("WelfarePanel/bg/Welfare0/okBtn/Label") == "购买钻石", 300));
        // With no recharge, the button reads buy-diamonds. Pressing it opens the Android jewel
        // panel and never sends (27, 3).
        Send("send GetFirstPayReward");
        Assert.True(Active("Anchor/PurchaseJewelPanel_Android"));
        Assert.DoesNotContain((27, 3), run.Sent());
        Send("send PurchaseJewelPanelCloseClick");
        //今天已签到，没有转盘次数
        Send("send ChooseWelfareView 2");
        // Already signed today: done is shown instead of sign, and zhizhen2 instead of zhizhen1.
        Assert.True(Active("Anchor/WelfarePanel/bg/Welfare2/button/donsigin"));
        Assert.False(Active("Anchor/WelfarePanel/bg/Welfare2/button/sigin"));
        Assert.True(Active("Anchor/WelfarePanel/bg/Welfare2/zhizhen/zhizhen2"));
        Assert.False(Active("Anchor/WelfarePanel/bg/Welfare2/zhizhen/zhizhen1"));
        //兑换码：格式不对的不发；服务器拒绝的不给
        Send("send ChooseWelfareView 3");
        Send("type WelfarePanel/bg/Welfare3/input/Input dg123");
        Send("send ClickGetAcitveRew");
        // dg123 fails the local format check, so no (27, 9) is sent. The button label returns to
        // its plain text within 400.
        Assert.True(Until(() => Screen().Contains("WindWorlds(Clone): 兑换码格式不正确"), 100));
        Assert.DoesNotContain((27, 9), run.Sent());
        Assert.True(Until(() => Text("WelfarePanel/bg/Welfare3/getBtn/Label") == "[004375]领  取", 400));
        Send("type WelfarePanel/bg/Welfare3/input/Input dg0123456789abcdef");
        Send("send ClickGetAcitveRew");
        // The well-formed code does go out as (27, 9), but the refused reply shows no reward
        // message.
        Assert.True(Until(() => run.Sent().Contains((27, 9)), 300));
        Until(() => false, 20);
        Assert.DoesNotContain("WindWorlds(Clone): 获得", Screen());
        //累计充值：没有达到的不能领
        Send("send ChooseWelfareView 4");
        // An unmet row shows canNotGet instead of get, and the tab badge stays off.
        Assert.True(Active("Anchor/" + Recharge + "item2/btn/canNotGet"));
        Assert.False(Active("Anchor/" + Recharge + "item2/btn/get"));
        Assert.False(Active("Anchor/WelfarePanel/bg/Button/ChooseButton/welfare4/message"));
    }

    /// <summary>
    /// Buys VIP2, checks which tips it covers, then raises to VIP3 from a tip's button.
    /// </summary>
    [Fact]
    public void VipIsBoughtThenRaisedAndUnlocksWhatItsTierGives()
    {
        using GameRun run = AtMainView("social_shop_welfare_vip");
        Send("send OpenVip");
        Assert.True(Active("Anchor/VipBuyPanel/VipBuy/info/Lock"));
        Send("send BuyVipClick 2");
        Assert.True(Until(() => Text("VipBuyPanel/VipBuy/info/surInfo/surDay") == "30", 300));
        // BuyVipClick 2 sends (13, 10) with the tier as a short, 2. The reply gives 30 days and
        // unlocks the info.
        Assert.Equal(2, run.LastSent(13, 10).ReadShort());
        Assert.False(Active("Anchor/VipBuyPanel/VipBuy/info/Lock"));
        Assert.Equal("icon9032", Sprite("VipBuyPanel/VipBuy/info/surInfo/vipIcon"));
        // After VIP2 the vip1 button's collider is off. After VIP3 the vip2 button's collider is
        // off. The main view's vip icon follows the tier.
        Assert.False(GameObject.Find("Anchor/VipBuyPanel/VipBuy/btn/vip1").GetComponent<BoxCollider>().enabled);
        Assert.Equal("icon9032", Sprite("MainPane/Left-Btns/vip/bg"));
        Send("send ExitVipPanle");
        //VIP2：快速模式(要VIP1)已开通；info5要VIP3，前往开通
        Send("send ShowVipTips 6");
        // Tip 6 is covered by VIP2, so it shows the confirm label and info6_0, and button 0 closes
        // it. Tip 5 still asks to open VIP and shows info5_1.
        Assert.Equal("确定", Text("VipTips/button/Button/Label"));
        Assert.True(Active("Anchor/VipTips/InfoText/info6_0"));
        Send("send VipTips_BtnClick 0");
        Assert.True(Until(() => !Active("Anchor/VipTips"), 10));
        Send("send ShowVipTips 5");
        Assert.Equal("前往开通", Text("VipTips/button/Button/Label"));
        Assert.True(Active("Anchor/VipTips/InfoText/info5_1"));
        //升到VIP3
        Send("send VipTips_BtnClick 1");
        Assert.True(Until(() => Active("Anchor/VipBuyPanel") && !Active("Anchor/VipTips"), 10));
        // The 13 10 request is now answered with a 13 16 reply holding 60 and 45, and 60 is shown
        // as the remaining days.
        run.Server.Replace("13 10 -> 13 16 int:60 int:45");
        Send("send BuyVipClick 3");
        Assert.True(Until(() => Text("VipBuyPanel/VipBuy/info/surInfo/surDay") == "60", 300));
        Assert.False(GameObject.Find("Anchor/VipBuyPanel/VipBuy/btn/vip2").GetComponent<BoxCollider>().enabled);
        Assert.Equal("icon9033", Sprite("MainPane/Left-Btns/vip/bg"));
        Send("send ExitVipPanle");
        Send("send ShowVipTips 5");
        Assert.Equal("确定", Text("VipTips/button/Button/Label"));
    }

    /// <summary>
    /// Opens the gifts from the improve-rating tips: a super gift at its limit, and a paid secret
    /// gift.
    /// </summary>
    [Fact]
    public void ImproveRatingTipsOpenTheGiftsAndTheSecretOneGoesToThePayScreen()
    {
        using GameRun run = AtMainView("social_shop_welfare_gift");
        // The gift state must reach 1 in the data model before the tips are opened.
        Assert.True(Until(() => ClientSocketData.springFestival_Data.sGiftState_Read.state == 1, 300));
        //超级礼包已到购买上限：不能买
        Send("send UpGradeLevel");
        // The @ path names the superGift button that the message comes from. At the limit the
        // price ￥12 shows with no buy button, and the tips close.
        Send("send TiShenPingji_ClickButton @TiShengPingJiTips/superGift 2");
        Assert.Equal("￥12", Text("SuperGiftPanel/price"));
        Assert.False(Active("Anchor/SuperGiftPanel/buyBtn"));
        Assert.True(Until(() => !Active("Anchor/TiShengPingJiTips"), 10));
        Send("send CloseSuperGift");
        //神秘礼包：买下，得到员工和钻石
        Send("send UpGradeLevel");
        Send("send TiShenPingji_ClickButton @TiShengPingJiTips/secretGift 3");
        Assert.Equal("￥16", Text("SecretGiftPanel/price"));
        Assert.True(Active("Anchor/SecretGiftPanel/buyBtn"));
        Send("send BuySecretGift");
        //付费商品：交给支付；没有付款就不发购买，也不到账
        PlayerInfo player = MainScripts.GetAnchor.GetComponent<UIGameLoginHandle>().playerInfo;
        // The pay request reads product id, name, price, then an order tag built from the player's
        // Sdk and serverId plus the product id, joined by underscores.
        Assert.Equal("secretGift 神秘大礼包 16 " + player.Sdk + "_" + player.serverId + "_secretGift", AndroidTool.lastPay);
        Until(() => false, 20);
        // Without a payment, 20 of waiting sends no (30, 6), and the panel stays open.
        Assert.DoesNotContain((30, 6), run.Sent());
        Assert.True(Active("Anchor/SecretGiftPanel"));
        //服务器的到账(随下一个心跳的回包)：员工和钻石
        Assert.True(Until(() => Screen().Contains("WindWorlds(Clone): 获得神秘员工，钻石+88"), 4000));
        Assert.True(Until(() => !Active("Anchor/SecretGiftPanel"), 10));
        Assert.True(Until(() => ClientSocketData.springFestival_Data.mysteriousGiftState_Read.state == 1, 300));
    }

    /// <summary>
    /// Starts with no scenario, so every screen here shows what the default replies give.
    /// </summary>
    [Fact]
    public void FromAPlainStartTheFosterViewAndWelfareOpenOnTheDefaultReplies()
    {
        using GameRun run = AtMainView();
        //培训：还没有策划，窗口开完选中策划的页签
        Send("send GoToPromote 2");
        // GoToPromote 2 opens the foster view, and within 30 the Designer toggle is selected. With
        // no designer on staff, NoStaffPanel shows.
        Assert.True(Until(() => GameObject.Find("Anchor/StaffFosterPanel/ChooseButton/Designer/Designer").GetComponent<UIToggle>().value, 30));
        Assert.True(Active("Anchor/StaffFosterPanel/NoStaffPanel"));
        Send("send OpenWelfareViewHandle 2");
        // Defaults give day 0 on the sign-in page, the dial's base 1000 on grid 1, and 0 paid on
        // the recharge page.
        Assert.Equal("0", Text("WelfarePanel/bg/Welfare2/Label/DayNum"));
        Assert.Equal("获得1000资金", Text(Dial + "item1/Label"));
        Send("send ChooseWelfareView 4");
        Assert.Equal("0", Text("WelfarePanel/bg/Welfare4/info/pay"));
    }

    /// <summary>
    /// Spins once on a dial whose spin lands on the double grid and pays two grids.
    /// </summary>
    [Fact]
    public void TheDialsDoubleGridShowsBothWinsAndLevelsThemUp()
    {
        using GameRun run = AtMainView("social_shop_welfare_double");
        Send("send OpenWelfareViewHandle 2");
        Assert.True(Until(() => Text("WelfarePanel/bg/Welfare2/zhizhen/zhizhen1/count") == "X1", 300));
        Send("send SendLottery");
        //两格同中：指针转到第2格(两份奖励)，再依次给第1格和第5格
        Assert.True(Until(() => Screen().Contains("WindWorlds(Clone): 获得1000资金"), 600));
        Assert.True(Until(() => Text(Dial + "item5/Label") == "获得6000资金", 600));
        Assert.Equal("获得2000资金", Text(Dial + "item1/Label"));
        Assert.Equal("获得两份奖励", Text(Dial + "item2/Label"));
    }

    /// <summary>
    /// Typing one's own code, 1001 by default, is refused locally, and 30 of waiting shows no (24,
    /// 9).
    /// </summary>
    [Fact]
    public void OnesOwnInviteCodeIsRefusedAndNotSent()
    {
        using GameRun run = AtMainView();
        Send("send OpenFriendView 1");
        Assert.True(Until(() => Text(Invite + "inviteCode") == "1001", 300));
        Send("type GetRewardsPanel/Input 1001");
        Send("send GetReward");
        Assert.True(Until(() => Screen().Contains("WindWorlds(Clone): 不能填写自己的邀请码"), 100));
        Until(() => false, 30);
        Assert.DoesNotContain((24, 9), run.Sent());
    }

    /// <summary>
    /// Prefix for the dial grids item1 to item8 on welfare page 2.
    /// </summary>
    const string Dial = "WelfarePanel/bg/Welfare2/dial/";

    /// <summary>
    /// Prefix for the rows of the cumulative recharge list on welfare page 4.
    /// </summary>
    const string Recharge = "WelfarePanel/bg/Welfare4/rewList/list/";

    /// <summary>
    /// Follows the diamond tip to the Android pay screen and checks that nothing is credited
    /// without a payment.
    /// </summary>
    [Fact]
    public void BuyingDiamondsFromTheTipGoesToThePayScreenAndCreditsNothingUnpaid()
    {
        using GameRun run = AtMainView("social_shop_pay");
        // This tip is the diamond variant, marked by JupOkButton.
        Assert.True(Until(() => Text("ResourceTips/ChooseTipPanel_Label") == "资源不足，是否前往购买钻石？", 300));
        Assert.True(Active("Anchor/ResourceTips/button/JupOkButton"));
        Send("send ChooseResTipWindow_Yes");
        Assert.True(Active("Anchor/PurchaseJewelPanel_Android"));
        Send("send PurchaseJewelBtnClick 1");
        PlayerInfo player = MainScripts.GetAnchor.GetComponent<UIGameLoginHandle>().playerInfo;
        // Button 1 hands product diamond2 to AndroidTool.lastPay, named for 1100 diamonds at price
        // 100, with the same order-tag form as the secret gift.
        Assert.Equal("diamond2 钻石1100 100 " + player.Sdk + "_" + player.serverId + "_diamond2", AndroidTool.lastPay);
        //没有付款：钻石不变
        Until(() => false, 20);
        // After waiting a fixed 20 with no payment, the diamond count is still 100.
        Assert.Equal("100", Text("MainPane/Top-Right-Btns/jewel-btn/num"));
    }

    /// <summary>
    /// Buys stamina with diamonds from the purchase panel.
    /// </summary>
    [Fact]
    public void StaminaIsBoughtWithDiamondsUpToThePool()
    {
        using GameRun run = AtMainView("social_shop_power");
        Assert.True(Until(() => Text("MainPane/Top-Right-Btns/powerBtns/powerNun") == "2", 300));
        Send("send OpenPurchasePowerHandle");
        Assert.Equal("z_Physical", Sprite(Power + "体力1"));
        // Starting at 2 points, slot 1 is full, slot 3 empty and slot 4 locked.
        Assert.Equal("t_Physical_not", Sprite(Power + "体力3"));
        Assert.Equal("t_lock", Sprite(Power + "体力4"));
        Send("send PurchasePowerBtnClick 4");
        // Button 4 offers 2 points for X10. After OK, slot 3 shows full, and the buy button sprite
        // changes.
        Assert.Equal("X10快速补充2点体力", Text("IfBuyPowerPanel/contents/powerNum"));
        Send("send PurchasePowerOkBtnClick");
        Assert.True(Until(() => Sprite(Power + "体力3") == "z_Physical", 300));
        Assert.Equal("g_Button2", Sprite("PurchasePowerPanel/contents/buyPowerBtn"));
    }

    /// <summary>
    /// Prefix for the stamina slots, which are named with a word and a number.
    /// </summary>
    const string Power = "PurchasePowerPanel/contents/items/";

    /// <summary>
    /// GameObject.Find only finds active objects, so a hidden path throws a NullReferenceException
    /// here instead of returning null.
    /// </summary>
    static string Sprite(string path)
    {
        return GameObject.Find("Anchor/" + path).GetComponent<UISprite>().spriteName;
    }

    /// <summary>
    /// Prefix for welfare page 1, the online rewards.
    /// </summary>
    const string Welfare = "WelfarePanel/bg/Welfare1/";

    const string Shop = "shopPanel/goodsList/";

    const string Rank = "IntelligencePanel/RankPanel/";

    /// <summary>
    /// Prefix for the mail contents, whose list rows are named after mail ids such as 501 and 502.
    /// </summary>
    const string Mail = "IntelligencePanel/MailPanel/contents/";

    const string Invite = "FriendPanel/InviteFriendPanel/";

    /// <summary>
    /// TipsPanel/Info is where local refusals like input errors are shown.
    /// </summary>
    static string Prompt()
    {
        return Text("TipsPanel/Info");
    }

    const string Info = "FriendPanel/FriendInfoPanel/";

    ///<summary>the text of the label at that path under the Anchor (null if it is not shown)</summary>
    static string Text(string path)
    {
        // Label is called unqualified, so it resolves through the static import of GameRun, and it
        // gets the full path including Anchor/.
        return Label("Anchor/" + path);
    }

    /// <summary>
    /// Loads the rank scenario with tables_level. The company is level 12 at 120000/230000
    /// experience, and EveSoft's page shows level 25 at 900000/4000000.
    /// </summary>
    [Fact]
    public void ACompanyAboveLevel10ShowsItsExperienceAndSoDoesAnotherPlayersPage()
    {
        using GameRun run = AtMainView("social_shop_rank", "tables_level");
        Assert.True(Until(() => Text("MainPane/Top-Left-Btns/Center-logo/lv") == "12", 300));
        Assert.Equal("120000/230000", Text("MainPane/Top-Left-Btns/Center-logo/companyExp"));
        Send("send OpenRankViewHandle");
        Send("send ClickChooseRank 104");
        Assert.True(Until(() => Text(Rank + "ItemListPanel/RankCompanyItem(Clone)/company") == "EveSoft", 300));
        Send("send ClickRankItemAt 100");
        Assert.True(Until(() => Text("CompanyPanel/Information/data/lv") == "25", 300));
        Assert.Equal("900000/4000000", Text("CompanyPanel/Information/data/experiencePan/numLabel"));
    }

    /// <summary>
    /// Starts through the constructor at company registration rather than at the main view, and
    /// allows 3000 for the boss panel.
    /// </summary>
    [Fact]
    public void ANameOfTheWrongLengthIsRefusedAndAGiftCodesStaffIsNamed()
    {
        using GameRun run = new GameRun(0, "tables_gift");
        Assert.True(Until(() => Active("Anchor/RegisterCompany/ChooseBossPanel"), 3000));
        Send("send VerifyBoss_Click");
        Send("type RegisterCompany/CompanyNamePanel/nameInput AB");
        // AB is two letters, below the four to eight the message asks for, so it is refused and
        // (10, 3) is never sent. PixelCo has seven and passes.
        Send("send CreatCompany_Event");
        Assert.Contains(": 公司名称需为2-4个汉字或4-8个字母", Screen());
        Assert.DoesNotContain((10, 3), run.Sent());
        Send("type RegisterCompany/CompanyNamePanel/nameInput PixelCo");
        Send("send CreatCompany_Event");
        Assert.True(Until(() => Text("MainPane/Top-Left-Btns/Center-logo/name") == "PixelCo", 1000));
        Send("send OpenWelfareViewHandle 3");
        Send("type WelfarePanel/bg/Welfare3/input/Input dg0123456789abcdef");
        Send("send ClickGetAcitveRew");
        // With tables_gift, the gift code pays a named staff member instead of diamonds.
        Assert.True(Until(() => Screen().Contains("WindWorlds(Clone): 获得员工林小策"), 300));
    }

    [Fact]
    public void TheDialShowsEachOfItsEightGridsAtItsLevel()
    {
        using GameRun run = AtMainView("tables_dial");
        Send("send OpenWelfareViewHandle 2");
        // Waits on item8, the last grid, before reading the others at their table levels.
        Assert.True(Until(() => Text(Dial + "item8/Label") == "获得10000资金", 300));
        Assert.Equal("获得1000资金", Text(Dial + "item1/Label"));
        Assert.Equal("获得20体力", Text(Dial + "item4/Label"));
        Assert.Equal("获得6000资金", Text(Dial + "item5/Label"));
    }

    [Fact]
    public void TheDayChartShowsTheRewardAtMyRank()
    {
        using GameRun run = AtMainView("tables_dayrank");
        Send("send DayRankBtnClick");
        // With tables_dayrank the player is 12th, which pays X3 and X2000.
        Assert.True(Until(() => Text("DayRankPanel/mySale/rank/rank") == "12", 300));
        Assert.Equal("X3", Text("DayRankPanel/mySale/rew/rew1/num"));
        Assert.Equal("X2000", Text("DayRankPanel/mySale/rew/rew2/num"));
    }

    /// <summary>
    /// Uses default replies but swaps the day chart reply so that the player's own row falls
    /// outside the rewarded ranks.
    /// </summary>
    [Fact]
    public void TheDayChartBeyondTheRewardedRanksShowsMyRowWithoutRewardAndTheTopThree()
    {
        using GameRun run = AtMainView();
        //第55名：奖励表只到第50名
        run.Server.Replace("19 5 -> 19 5 string:\"侠客行\" int:3000 short:55 int:60 short:1 int:3001 string:\"EveSoft\" int:9000 byte:0 int:2 int:5 short:1 int:3001 string:\"Pong\" string:\"EveSoft\" int:9000 byte:0 byte:0");
        Send("send DayRankBtnClick");
        // The player's row shows rank 55 with X0 and the company PixelCo, and top0 still shows
        // EveSoft from the same reply.
        Assert.True(Until(() => Text("DayRankPanel/mySale/rank/rank") == "55", 300));
        Assert.Equal("X0", Text("DayRankPanel/mySale/rew/rew1/num"));
        Assert.Equal("PixelCo", Text("DayRankPanel/mySale/companyName/companyName"));
        Assert.Equal("EveSoft", Text("DayRankPanel/TopThree/top0/companyName"));
    }
}
