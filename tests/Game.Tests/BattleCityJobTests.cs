/*
 * Drives the game end to end through the static GameRun helpers. AtMainView starts at the main
 * view with the named reply sets, Send issues a command, and Until waits for a condition within a
 * bound. Active, Label and Screen read the scene. run.Sent() lists the (main, sub) pair of each
 * request, and LastSent returns the payload of the latest one. The battlefield tests read under
 * the Battle prefix and the city-conquest tests under City. The small helpers at the end prefix
 * paths and decode requests.
 */
using System;
using UnityEngine;
using Xunit;
using static GameRun;

///<summary>
/// the battlefield (UIBattleHandle, Battle_Data 26). replies/battle_city.txt brings the battlefield on opening:
/// PixelCo and 对手公司, skill 100001 ready and 100002 cooling, the 大咖 bonus to claim.
/// The city conquest (InvasionCity, Copy_City_Data 28): replies/city.txt opens the map at 望京 (中关村 beaten),
/// 五道口 held by 对手公司
///</summary>
[Collection("Engine")]
public class BattleCityJobTests
{
    /// <summary>
    /// Text prepends this prefix, so battlefield asserts give paths relative to the panel.
    /// </summary>
    const string Battle = "Anchor/BattlePanel/BattlePanel/";

    [Fact]
    public void EnterUseSkillsOnARivalClaimTheStarBonusAndLeave()
    {
        using GameRun run = AtMainView("battle_city");
        Send("send OpenBattlePanle");
        // The panel fills from the reply after it opens. The test waits for the rival slot area2
        // before reading any labels.
        Assert.True(Until(() => Active(Battle + "area/area2/player"), 300));
        Assert.Equal("PixelCo", Text("area/area1/player/vaule/company/name"));
        Assert.Equal("对手公司", Text("area/area2/player/vaule/company/name"));
        Assert.Equal("1.5", Text("area/area1/player/vaule/hot/Label"));
        Assert.Equal("5", Text("area/area1/player/vaule/info/attractPlayer/num"));
        Assert.Equal("降价促销", Text("Skill/Skill/skillItem1/name"));

        //资金使用：选对手
        Send("send ClickPvpSkill 100001");
        // A ready skill shows the normal cost tip. Confirming it shows the target buttons instead
        // of sending at once.
        Assert.Equal("1000", Text("UseSkillTips/normal/cost/cost"));
        Send("send AffirmUseSkill");
        Assert.True(Active(Battle + "skillUseButton/Button2"));
        // Picking slot 2 is what sends request (26, 1). LastSkill decodes it as skill 100001,
        // target 2 and isUseFund 0.
        Send("send ClickUseSkillTarget 2");
        Assert.True(Until(() => run.Sent().Contains((26, 1)), 300));
        Assert.Equal((100001, 2, 0), LastSkill(run));

        //冷却中：花钻石直接使用
        Send("send ClickPvpSkill 100002");
        // A cooling skill shows the isCd tip with a diamond cost of 60. Confirming asks through
        // the choose-tip window, whose text contains that cost.
        Assert.Equal("60", Text("UseSkillTips/isCd/cost/cost"));
        Send("send AffirmUseSkill");
        Assert.Contains("60", GameObject.Find("Anchor/ChooseTipPanel/ChooseTipPanel_Label").GetComponent<UILabel>().text);
        Send("send ChooseTipWindow_Yes 0");
        Send("send ClickUseSkillTarget 2");
        Assert.True(Until(() => LastSkill(run).Item1 == 100002, 300));
        // After paying through the tip and picking target 2, the request carries isUseFund 1.
        Assert.Equal((100002, 2, 1), LastSkill(run));

        Assert.True(Active(Battle + "getStartRew"));
        Send("send GetStartFansRew");
        Assert.True(Until(() => !Active(Battle + "getStartRew"), 300));
        // Claiming the star bonus sends (26, 4) and hides its button.
        Assert.Contains((26, 4), run.Sent());

        Send("send CloseBattlePanel");
        // Closing sends (26, 8). Reopening afterwards must fill the rival slot again.
        Assert.True(Until(() => !Active("Anchor/BattlePanel") && run.Sent().Contains((26, 8)), 300));
        //再次进入
        Send("send OpenBattlePanle");
        Assert.True(Until(() => Active(Battle + "area/area2/player"), 300));
    }

    [Fact]
    public void TheResultShowsTheRankingAndItsRewardIsClaimed()
    {
        using GameRun run = AtMainView("battle_city", "battle_city_end");
        Send("send OpenBattlePanle");
        Assert.True(Until(() => Active(Battle + "battleResult/endPanel"), 300));
        Send("send ShowResult");
        // The end reply set opens the result panel. ShowResult shows the fan grade and the
        // ranking.
        Assert.Equal("C级", Text("battleResult/resultPanel/fans/level"));
        Assert.Equal("9个", Text("battleResult/resultPanel/fans/fans"));
        Assert.Equal("对手公司", Text("battleResult/resultPanel/rank/rank0/name"));
        Assert.Equal("PixelCo", Text("battleResult/resultPanel/rank/rank1/name"));
        // Only two companies are ranked, so the third rank row stays inactive.
        Assert.False(Active(Battle + "battleResult/resultPanel/rank/rank2"));
        Assert.Equal("B级", Text("battleResult/resultPanel/grade/grade/Label"));
        Send("send SendGetRew");
        Assert.True(Until(() => !Active(Battle + "battleResult/resultPanel/getRew"), 300));
        // Claiming hides the getRew button and shows messages with the fund and diamond amounts.
        Assert.True(Until(() => Screen().Contains("获得资金6000") && Screen().Contains("获得钻石30"), 300));
    }

    [Fact]
    public void LiveGainsFansMovingTheAlertAndTheFanGainOnTheMainView()
    {
        using GameRun run = AtMainView("battle_city", "battle_city_live");
        Send("send OpenBattlePanle");
        Assert.True(Until(() => Screen().Contains("得到30个粉丝"), 300));
        //战场刷新：PixelCo 流失两个普通粉丝，三秒后对手公司吸引两个
        Assert.True(Until(() => Screen().Contains("area/area1/info(Clone)/Label: 流失了2个玩家"), 300));
        // Once the loss is shown, the rival's total fans read 90 and the warning on the main
        // view's battle button becomes active.
        Assert.True(Until(() => Text("area/area2/player/vaule/info/totalFuns/num") == "90", 300));
        Assert.True(Active("Anchor/MainPane/Right-Btns/BattleBtn/warning"));
        Assert.True(Until(() => Screen().Contains("area/area2/info(Clone)/Label: 吸引了2个玩家"), 300));
        // Both companies end with 3 attracted fans, and the rival's heat label changes to 2.
        Assert.True(Until(() => Text("area/area1/player/vaule/info/attractPlayer/num") == "3" && Text("area/area2/player/vaule/info/attractPlayer/num") == "3", 300));
        Assert.Equal("2", Text("area/area2/player/vaule/hot/Label"));
        Assert.Equal(2, Array.FindAll(Fans(), f => f.pos == 2 && f.state == FanType.FanState.common).Length);
        //中间等着的名星粉丝被对手公司得到；中间的一个普通粉丝变成休闲粉丝
        FanType changed = Array.Find(Fans(), f => f.pos == 0 && f.type == 3);
        // The fan at position 0 with type 3 now shows role2001_2 in the special state.
        Assert.Equal(("role2001_2", FanType.FanState.special), (changed.headName, changed.state));
        FanType star = Array.Find(Fans(), f => f.state == FanType.FanState.mingxing);
        // The star fan is found by its mingxing state and now sits at the rival's position 2.
        Assert.Equal(("role2003_3", 2), (star.headName, star.pos));
        Assert.True(Until(() => Screen().Contains("area/area3/player/vaule/company/name: 新来公司"), 300));
        Assert.True(Until(() => Screen().Contains("BattleBtn/fansPan/info: 人气积累:30/2分钟"), 300));
        // Changes on the main view are checked through the Screen dump, with a longer bound for
        // the fan counter.
        Assert.True(Until(() => Screen().Contains("Top-Left-Btns/fans-btn/num: 150"), 1000));
    }

    static FanType[] Fans()
    {
        // Fans collects every FanType component under the battlefield's fans node so tests can
        // count them by pos, state and type.
        return GameObject.Find(Battle + "fans").GetComponentsInChildren<FanType>();
    }

    [Fact]
    public void ALockedSkillAndASkillWithNoRivalToAimAt()
    {
        using GameRun run = AtMainView("battle_city_alone");
        Send("send OpenBattlePanle");
        // With the alone reply set only area1 is filled. The star bonus button stays hidden.
        Assert.True(Until(() => Active(Battle + "area/area1/player"), 300));
        Assert.False(Active(Battle + "getStartRew"));
        Send("send ClickPvpSkill 100001");
        // A locked skill shows its unlock condition, and the normal cost tip stays inactive.
        Assert.Equal("全场总发布游戏数达到1款", Text("UseSkillTips/lock/info"));
        Assert.False(Active(Battle + "UseSkillTips/normal"));
        Send("send ClickPvpSkill 100002");
        Send("send AffirmUseSkill");
        // Confirming a usable skill with no rival shows a message. No target buttons appear and
        // request (26, 1) is never sent.
        Assert.True(Until(() => Screen().Contains("技能无法使用，没有目标可以选择"), 300));
        Assert.False(Active(Battle + "skillUseButton"));
        Assert.DoesNotContain((26, 1), run.Sent());
    }

    /// <summary>
    /// CityText prepends this prefix for the conquest panel.
    /// </summary>
    const string City = "Anchor/CopyPanel/";

    [Fact]
    public void TheMapShowsTheOpenAreaAndACheckpointsDetails()
    {
        using GameRun run = AtMainView("city");
        Send("send OpenCopyCityBtn");
        // The wait is on area 3 because it exists even while locked. Opening the panel sends (28,
        // 1).
        Assert.True(Until(() => Active(City + "SmallMap/bantuInfo/3"), 300));
        Assert.Contains((28, 1), run.Sent());
        Assert.Equal("[0073cf]北京[-]", CityText("MainPane/Letf/LeftList/UIGrid/1/Label"));
        Assert.Equal("[393b3c]上海[-]", CityText("MainPane/Letf/LeftList/UIGrid/4/Label"));
        //已通过 1，当前 2，未开启 3
        Assert.Equal("[e24911]1[-]", CityText("SmallMap/bantuInfo/1/title/Label"));
        // Checkpoint 1 and checkpoint 2 titles carry different colour tags. Checkpoint 3 shows its
        // lock instead of a title.
        Assert.Equal("[018d9d]2[-]", CityText("SmallMap/bantuInfo/2/title/Label"));
        Assert.False(Active(City + "SmallMap/bantuInfo/3/title"));
        Assert.True(Active(City + "SmallMap/bantuInfo/3/suo"));

        Send("send ClickPanelSelected @CopyPanel/MainPane/Letf/LeftList/UIGrid/1");
        // Checkpoint 1 fills DesOne with its name, type, sales target, reward and an item.
        Send("send ClickPanelSelDesOne 1");
        Assert.Equal("中关村", CityText("MainPane/Des/DesOne/name"));
        Assert.Equal("动作+武侠", CityText("MainPane/Des/DesOne/type"));
        Assert.Equal("5000", CityText("MainPane/Des/DesOne/salesNum"));
        Assert.Equal("2000", CityText("MainPane/Des/DesOne/rewardNum"));
        Assert.True(Active(City + "MainPane/Des/DesOne/item0"));

        //PVP 关卡：向服务器要占领者
        Send("send ClickPanelSelDesOne 3");
        Assert.True(Until(() => Screen().Contains("DesOnePVP/occupiersName: 对手公司"), 300));
        // The occupier request (28, 3) carries the selected checkpoint id, 3, as its first int.
        Assert.Equal(3, run.LastSent(28, 3).ReadInt());
        Assert.Equal("8000", CityText("MainPane/Des/DesOnePVP/salesNum"));
        Assert.Equal("10", CityText("MainPane/Des/DesOnePVP/resourceNum"));
    }

    [Fact]
    public void ACompanyWithNoCityYetSeesEveryAreaLocked()
    {
        using GameRun run = AtMainView("city_new");
        Send("send OpenCopyCityBtn");
        // The wait is on the last area entry. Both areas then carry the same tag, and checkpoint 1
        // is not shown on the map.
        Assert.True(Until(() => Active(City + "MainPane/Letf/LeftList/UIGrid/4"), 300));
        Assert.Equal("[393b3c]北京[-]", CityText("MainPane/Letf/LeftList/UIGrid/1/Label"));
        Assert.Equal("[393b3c]上海[-]", CityText("MainPane/Letf/LeftList/UIGrid/4/Label"));
        Assert.False(Active(City + "SmallMap/bantuInfo/1"));
    }

    [Fact]
    public void ChallengeTheOpenCheckpointAndRobAHeldCity()
    {
        using GameRun run = AtMainView("city");
        Send("send OpenCopyCityBtn");
        Assert.True(Until(() => Active(City + "SmallMap/bantuInfo/2"), 300));
        Send("send ClickPanelSelDesOne 2");
        // Checkpoint 2 is not beaten, so its sweep button is hidden.
        Assert.False(Active(City + "MainPane/Des/DesOne/cleanBtn"));
        Send("send ClickPanelSendChectPoint");
        Assert.True(Until(() => !Active("Anchor/CopyPanel"), 30));
        Assert.True(Until(() => run.LastSent(28, 10) != null, 300));
        // The challenge closes the panel and sends (28, 10) with checkpoint 2. The match panel
        // then opens.
        Assert.Equal(2, run.LastSent(28, 10).ReadInt());
        Assert.True(Until(() => Active("Anchor/PvpVsPanel"), 300));
        // A checkpoint challenge creates its game in the PVE style.
        Assert.Equal(ConfigurationChange.PVE_STYLE, CreatedStyle(run));

        //再次打开，在占领列表里抢占五道口
        Send("send OpenCopyCityBtn");
        Assert.True(Until(() => Active(City + "SmallMap/bantuInfo/2"), 300));
        Send("send ClickCopyPanelPVPE 0");
        Assert.True(Until(() => Active(City + "MainPane/Des/DesPVP/DesList/UIGrid/3"), 300));
        Send("send ClickCopyPanelRobList 3");
        // Robbing city 3 from the list sends (28, 10) with 3, and the match it starts uses the PVP
        // style.
        Assert.True(Until(() => run.LastSent(28, 10).ReadInt() == 3, 300));
        Assert.True(Until(() => !Active("Anchor/CopyPanel"), 30));
        //抢占的是PVP城市：和占领它的公司对决
        Assert.Equal(ConfigurationChange.PVP_STYLE, CreatedStyle(run));
    }

    ///<summary>the match's new-game window confirmed: the gameStyle of the game it creates (14 1)</summary>
    static byte CreatedStyle(GameRun run)
    {
        // The (14, 1) requests are counted before confirming. When CreatedStyle is called a second
        // time in one test, the wait then needs a new request rather than an earlier one.
        int created = run.Sent().FindAll(s => s == (14, 1)).Count;
        Assert.True(Until(() => Active("Anchor/CreateNewGamePanel/contents/ThemePanel/testPanel/ThemeListPanel/101"), 300));
        Send("send newGameOkBtnClick");
        Assert.True(Until(() => run.Sent().FindAll(s => s == (14, 1)).Count > created, 300));
        Read_Cache create = run.LastSent(14, 1);
        // The payload is skipped in order: one string, then two ints, so the next byte read is the
        // gameStyle.
        create.ReadString();
        create.ReadInt();
        create.ReadInt();
        return create.ReadByte();
    }

    [Fact]
    public void WhoHoldsWhichCityAndBackToTheMap()
    {
        using GameRun run = AtMainView("city");
        Send("send OpenCopyCityBtn");
        Assert.True(Until(() => Active(City + "SmallMap/bantuInfo/2"), 300));
        Send("send ClickCopyPanelPVPE 0");
        Assert.True(Until(() => Active(City + "MainPane/Des/DesPVP/DesList/UIGrid/4"), 300));
        // Opening the occupied list sends (28, 2) and swaps SmallMap for BigMap.
        Assert.Contains((28, 2), run.Sent());
        Assert.True(Active(City + "BigMap"));
        Assert.False(Active(City + "SmallMap"));
        Assert.Equal("五道口", CityText("MainPane/Des/DesPVP/DesList/UIGrid/3/name"));
        Assert.Equal("对手公司", CityText("MainPane/Des/DesPVP/DesList/UIGrid/3/occupiersName"));
        Assert.Equal("8000", CityText("MainPane/Des/DesPVP/DesList/UIGrid/3/salesNum"));
        //没人占领：由城市的队守着
        Assert.Equal("上海队", CityText("MainPane/Des/DesPVP/DesList/UIGrid/4/occupiersName"));
        // A city nobody holds lists its defending team, with its own sales target.
        Assert.Equal("40000", CityText("MainPane/Des/DesPVP/DesList/UIGrid/4/salesNum"));

        // The first Return leaves the list for the area list. The second one closes the panel.
        Send("send ClickCopyPanelReturn @CopyPanel/MainPane/Return");
        Assert.True(Until(() => !Active(City + "MainPane/Des/DesPVP") && Active(City + "MainPane/Letf"), 300));
        Send("send ClickCopyPanelReturn @CopyPanel/MainPane/Return");
        Assert.True(Until(() => !Active("Anchor/CopyPanel"), 30));
    }

    [Fact]
    public void SweepABeatenCheckpoint()
    {
        using GameRun run = AtMainView("city", "city_ticket");
        Send("send OpenCopyCityBtn");
        Assert.True(Until(() => Active(City + "SmallMap/bantuInfo/2"), 300));
        Send("send ClickPanelSelDesOne 1");
        Assert.True(Active(City + "MainPane/Des/DesOne/cleanBtn"));
        Send("send CleanCity_Click");
        // With the ticket reply set the sweep panel shows two tickets, and the sweep button is
        // enabled.
        Assert.Equal("X2", CityText("MainPane/CleanPanel/info/item/Label"));
        Assert.True(Active(City + "MainPane/CleanPanel/btn/clean/canClean"));
        Send("send CleanCitySend");
        Assert.True(Until(() => Screen().Contains("textItemItem(Clone)/info: 机械键盘"), 500));
        // The sweep sends (28, 14) with checkpoint 1. The result lists the item, the city and 2000
        // resources, and the count drops to X1.
        Assert.Equal(1, run.LastSent(28, 14).ReadInt());
        Assert.Contains("textItemCity(Clone)/info: 中关村", Screen());
        Assert.Contains("textItemRes(Clone)/info: 2000", Screen());
        Assert.Equal("X1", CityText("MainPane/CleanPanel/info/item/Label"));
    }

    [Fact]
    public void BuySweepTickets()
    {
        using GameRun run = AtMainView("city", "city_buy");
        Send("send OpenCopyCityBtn");
        Assert.True(Until(() => Active(City + "SmallMap/bantuInfo/2"), 300));
        Send("send ClickPanelSelDesOne 1");
        Send("send CleanCity_Click");
        Assert.Equal("X0", CityText("MainPane/CleanPanel/info/item/Label"));
        // With no tickets only the buy button shows.
        Assert.True(Active(City + "MainPane/CleanPanel/btn/clean/BuyClean"));
        Send("send OpenBuyCleanPanel");
        Assert.Equal("10", CityText("MainPane/CleanPanel/BuyCleanPanel/cost"));
        Send("send ChangeBuyCleanCount 1");
        // Raising the count by 1 doubles the cost from 10 to 20. After buying, the label reads X2.
        Assert.Equal("20", CityText("MainPane/CleanPanel/BuyCleanPanel/cost"));
        Send("send BuyCleanItem_Click");
        Assert.True(Until(() => CityText("MainPane/CleanPanel/info/item/Label") == "X2", 300));
        Read_Cache buy = run.LastSent(29, 13);
        // The purchase request (29, 13) carries the ints 1 and 2. The second one matches the two
        // tickets bought.
        Assert.Equal((1, 2), (buy.ReadInt(), buy.ReadInt()));
        Assert.True(Active(City + "MainPane/CleanPanel/btn/clean/canClean"));
    }

    [Fact]
    public void NoTicketsNotBeatenYetNotEnoughDiamondsNotResearched()
    {
        using GameRun run = AtMainView("city", "city_poor");
        Send("send OpenCopyCityBtn");
        Assert.True(Until(() => Active(City + "SmallMap/bantuInfo/2"), 300));
        //未通过：不能扫荡
        Send("send ClickPanelSelDesOne 2");
        Assert.False(Active(City + "MainPane/Des/DesOne/cleanBtn"));
        Send("send DoNotCleanCity_Click");
        // Tapping the disabled sweep on an unbeaten checkpoint only shows the tip.
        Assert.Equal("挑战成功后才可进行扫荡", GameObject.Find("Anchor/TipsPanel/Info").GetComponent<UILabel>().text);
        //没有扫荡券：只能购买；钻石不足：服务器拒绝，仍然没有
        Send("send ClickPanelSelDesOne 1");
        Send("send CleanCity_Click");
        Assert.False(Active(City + "MainPane/CleanPanel/btn/clean/canClean"));
        Send("send OpenBuyCleanPanel");
        Send("send BuyCleanItem_Click");
        // The wait is for the shop reply to report result 1. The ticket count stays X0, the buy
        // button stays, and no sweep request is sent.
        Assert.True(Until(() => ClientSocketData.equip_Data.buyShopItem_Read.result == 1, 300));
        Assert.Equal("X0", CityText("MainPane/CleanPanel/info/item/Label"));
        Assert.True(Active(City + "MainPane/CleanPanel/btn/clean/BuyClean"));
        Assert.DoesNotContain((28, 14), run.Sent());
        //没研发张江的类型和题材：不能抢占
        Send("send HideCleanPanel");
        Send("send ClickCopyPanelPVPE 0");
        Assert.True(Until(() => Active(City + "MainPane/Des/DesPVP/DesList/UIGrid/4"), 300));
        Send("send ClickCopyPanelRobList 4");
        Assert.True(Until(() => Screen().Contains("请先研发该城市的类型和题材"), 300));
        Assert.True(Active("Anchor/CopyPanel"));
        // Without the city's genre and theme researched, the panel stays open and (28, 10) is
        // never sent.
        Assert.DoesNotContain((28, 10), run.Sent());
    }

    [Fact]
    public void AHeldCityProducesOnTheMainView()
    {
        using GameRun run = AtMainView("city_held");
        const string Copy = "Anchor/MainPane/Buttom-Left-Btns/Btns/Copy/";
        // A held city shows its output of 500 on the main view's Copy button with the new-message
        // mark. The gold counter later reads 5500.
        Assert.True(Until(() => Screen().Contains("Copy/fanRes/icon/num: 500"), 300));
        Assert.True(Active(Copy + "newMessage"));
        Assert.Equal("资金:500/10分钟", GameObject.Find(Copy + "fansPan/info").GetComponent<UILabel>().text);
        Assert.True(Until(() => Screen().Contains("Top-Left-Btns/gold-btn/num: 5500"), 1000));
    }

    [Fact]
    public void BackFromAWonMatchTheNextCheckpointOpens()
    {
        using GameRun run = AtMainView("city");
        Send("send OpenCopyCityBtn");
        Assert.True(Until(() => Active(City + "SmallMap/bantuInfo/2"), 300));
        Send("send ClickPanelSelDesOne 2");
        Send("send ClickPanelSendChectPoint");
        Assert.True(Until(() => !Active("Anchor/CopyPanel"), 30));
        //比赛赢了：服务器的当前关卡变成五道口；比赛结果界面关闭时这样回到城市
        run.Server.Replace("28 1 -> 28 1 int:3 byte:0");
        MainScripts.GetAnchor.GetComponent<InvasionCity>().InvasionCity_PVP_Return(2, true);
        Assert.True(Until(() => Active(City + "SmallMap/bantuInfo/3/title"), 500));
        // Returning sends (28, 1) again. Checkpoint 2 takes the beaten tag and checkpoint 3 loses
        // its lock.
        Assert.Equal(2, run.Sent().FindAll(s => s == (28, 1)).Count);
        Assert.Equal("[e24911]2[-]", CityText("SmallMap/bantuInfo/2/title/Label"));
        Assert.False(Active(City + "SmallMap/bantuInfo/3/suo"));
    }

    [Fact]
    public void BackFromALostMatchResumedOnEnteringTheMapOpensWithItsBar()
    {
        //进入时接着打五道口的比赛(地图还没打开过)：输了
        using GameRun run = AtMainView("city", "city_lost");
        // The lost-match reply set shows the result panel on entry, without the map being opened.
        // Hiding it opens the map.
        Assert.True(Until(() => Active("Anchor/PvpResultSellGamePanel/ResultReward/info/okBtn"), 900));
        Assert.Equal("挑战失败，老板请再接再厉。", Label("Anchor/PvpResultSellGamePanel/ResultReward/info/succesTxt"));
        Send("send HidePvpResultSellGameHandle");
        Assert.True(Until(() => Active(City + "SmallMap/bantuInfo/2/name"), 300));
        Assert.Equal("PixelCo", CityText("MainPane/Top-Left-Btns/Center-logo/name"));
        Assert.Equal("5000", CityText("MainPane/Top-Left-Btns/gold-btn/num"));
    }

    [Fact]
    public void BackFromAWonMatchResumedOnEnteringTheMapOpensOnTheNextArea()
    {
        //进入时接着打五道口的比赛(地图还没打开过)：赢了，上海的张江开启
        using GameRun run = AtMainView("city_won");
        // After the won match the map also opens once the result panel is hidden. The company name
        // shows in its top bar.
        Assert.True(Until(() => Active("Anchor/PvpResultSellGamePanel/ResultReward/info/okBtn"), 900));
        Send("send HidePvpResultSellGameHandle");
        Assert.True(Until(() => Active(City + "MainPane/Top-Left-Btns/Center-logo/name"), 300));
        Assert.Equal("PixelCo", CityText("MainPane/Top-Left-Btns/Center-logo/name"));
    }

    static string CityText(string path)
    {
        return Label(City + path);
    }

    static string Text(string path)
    {
        return Label(Battle + path);
    }

    ///<summary>the last skill request sent: skillId, pos, isUseFund</summary>
    static (int, int, int) LastSkill(GameRun run)
    {
        (int, int, int) last = default;
        // The list lock is held while scanning, so the request list is not read while it is being
        // changed elsewhere.
        lock (run.Server.Requests)
        {
            foreach (byte[] frame in run.Server.Requests)
            {
                Read_Cache cache = new Read_Cache { m_Buffer = frame };
                cache.BeginRead(out int main, out int sub);
                if (main == 26 && sub == 1)
                {
                    // Each frame is read on a new cache. Only a (26, 1) frame is decoded as an int
                    // and two bytes, and a later one overwrites an earlier one.
                    last = (cache.ReadInt(), cache.ReadByte(), cache.ReadByte());
                }
            }
        }
        // If no skill request was sent, the result stays the default (0, 0, 0).
        return last;
    }

    [Fact]
    public void AnSGradeResultRewardsItsFirstPlace()
    {
        using GameRun run = AtMainView("battle_city", "tables_battle");
        Send("send OpenBattlePanle");
        Assert.True(Until(() => Active(Battle + "battleResult/endPanel"), 300));
        Send("send ShowResult");
        // The tables_battle reply set yields an S grade. Its reward is 25000 fund and 50 diamonds.
        Assert.Equal("S级", Text("battleResult/resultPanel/fans/level"));
        Send("send SendGetRew");
        Assert.True(Until(() => Screen().Contains("获得资金25000") && Screen().Contains("获得钻石50"), 300));
    }
}
