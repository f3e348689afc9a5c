/*
 * End-to-end tests of developing a new game, driven through the running client by named button
 * events and UI hierarchy paths. Each test logs in with server fixtures through AtOffice, clicks
 * through the new-game panel, the stage split panel and the incident or helper panels, then checks
 * three things: the labels on screen, the packets recorded by run.Sent and run.LastSent (read back
 * field by field in send order), and the client data in ClientSocketData and MainScripts.
 * StartFirstStage and SplitFirstStage chain onto each other, so a test picks up at the first split
 * or just after it. The tests depend on timing: Until polls with a budget, and Until(() => false,
 * n) is used to spend the whole budget as a plain wait.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static GameRun;

///<summary>develop a game: CreateGame_Data (14) and Incident_Data (15), from the main view's new-game button</summary>
[Collection("Engine")]
public class DevelopJobTests
{
    /// <summary>
    /// Prefixes of UI hierarchy paths under the scene anchor; a test appends a child path and
    /// passes the full string to Active, Label or GameObject.Find, or matches it against the "path:
    /// text" lines returned by Screen.
    /// </summary>
    const string NewGame = "Anchor/CreateNewGamePanel/contents/";
    const string Bar = "Anchor/MakeGameTopBar/";
    const string Adjust = "Anchor/AdjustSchemePanelNew/contents/";
    const string Outside = "Anchor/OutsideSelectPanel/contents/OutSideListPanel/";
    const string Show = "Anchor/OutSideShowPanel/contents/";
    const string Super = "Anchor/superIncidentPanel/upAblity/";
    const string Ability = "Anchor/incidentPanel/upAblity/";

    [Fact]
    public void NewGameWithItsNameThemeTypeAndCostRunsItsFirstStageAndSplitsIt()
    {
        using GameRun run = AtOffice("develop_nosuit");
        Send("send newGameBtnClick");
        //默认回复(新公司)先到，再是这家公司的：做过2款
        Assert.True(Until(() => Label(NewGame + "NameItem/InputTxt/contentTxt") == "第3款游戏", 300));
        string screen = Screen();
        //第3款游戏(已做过2款)；研发费 ceil(1/4)*500*(没在干活的老板1+陈策划2)^1.3
        Assert.Contains(NewGame + "NameItem/InputTxt/contentTxt: 第3款游戏", screen);
        Assert.Contains(NewGame + "ConsumePanel/moneyTxt: 2085", screen);
        Assert.Contains(NewGame + "ThemePanel/testPanel/ThemeListPanel/102/nameTxt: 三国", screen);
        Assert.Contains(NewGame + "StylePanel/testPanel/StyleListPanel/2/nameTxt: 角色扮演", screen);

        // Types a name longer than the name limit, so the packet checked below shows the cut-off.
        Send("type CreateNewGamePanel/contents/NameItem/InputTxt 像素大战");
        Send("send newGameOkBtnClick");
        Assert.True(Until(() => Active(Bar + "gameNameTxt"), 300));
        // Fields are read in the order the client wrote them: name string, theme id, type id, then
        // one byte; reading out of order would misalign every later field.
        Read_Cache create = run.LastSent(14, 1);
        //名字最多10个字节(UTF-8)：多的截掉
        Assert.Equal("像素大", create.ReadString());
        Assert.Equal(102, create.ReadInt());
        Assert.Equal(2, create.ReadInt());
        Assert.Equal(0, create.ReadByte());
        // The create panel must already be closed once the top bar is up.
        Assert.False(Active(NewGame + "okBtn"));
        //第一阶段(策划)走完，三条分配的窗口
        Assert.True(Until(() => Active(Adjust + "AdjustStage/bars/Bar2"), 1500));
        screen = Screen();
        Assert.Contains(Adjust + "Commons/themeAndStyle: 三国+角色扮演", screen);
        Assert.Contains(Adjust + "Commons/staticTxt0: 玩法", screen);
        // The condition never holds, so this spends the whole budget of 90 and gives the split
        // panel time to settle before the sliders are written.
        Until(() => false, 90);
        Slide(0, 30);
        Slide(1, 30);
        // With only 60 of the 100 points placed, the confirm button's collider is still off, so it
        // cannot be clicked.
        Assert.False(GameObject.Find(Adjust + "AdjustStage/okBtn").GetComponent<BoxCollider>().enabled);
        // Asks for 70 on the third bar; the panel clamps it, as checked next.
        Slide(2, 70);
        //只剩40可分：第三条最多到40
        Assert.Contains(Adjust + "AdjustStage/bars/Bar2/value2: 40", Screen());
        Assert.True(GameObject.Find(Adjust + "AdjustStage/okBtn").GetComponent<BoxCollider>().enabled);
        Send("send AdjustSchemeOkBtnClick");
        Assert.True(Until(() => run.Sent().Contains((14, 5)), 100));
        // The split packet carries a byte and then the three bar values as shorts, in bar order 0,
        // 1, 2, matching the 30/30/40 set above.
        Read_Cache design = run.LastSent(14, 5);
        Assert.Equal(1, design.ReadByte());
        Assert.Equal(new short[] { 30, 30, 40 }, new[] { design.ReadShort(), design.ReadShort(), design.ReadShort() });
        //服务器推下一阶段(美术)：顶栏显示各项点数，阶段走完再开美术的分配
        Assert.True(Until(() => Screen().Contains(Adjust + "Commons/staticTxt0: 原画"), 1500));
        screen = Screen();
        // The top bar now shows whole-stage points per value, not the split percentages.
        Assert.Contains(Bar + "AllValue0/Value: 60", screen);
        Assert.Contains(Bar + "AllValue1/Value: 20", screen);
        Assert.Equal(30, ClientSocketData.createGameData.designGame_Read.staffDic[1].allValue);
    }

    [Fact]
    public void DraggingTheThemeAndTypeListsChoosesTheNewGamesThemeAndType()
    {
        using GameRun run = AtOffice();
        Send("send newGameBtnClick");
        //默认回复(新公司)先到，再是这家公司的：做过2款
        Assert.True(Until(() => Label(NewGame + "NameItem/InputTxt/contentTxt") == "第3款游戏", 300));
        //开在三国+角色扮演：没做过这个搭配，不显示匹配度
        Assert.Equal("h-？", GameObject.Find(NewGame + "match").GetComponent<UISprite>().spriteName);
        //两个列表各往下拖一格(60像素)：选中上面的武侠(101)、动作(1)
        Send("drag " + NewGame + "ThemePanel/testPanel/ThemeListPanel/102 0 -60 6");
        Send("drag " + NewGame + "StylePanel/testPanel/StyleListPanel/2 0 -60 6");
        // Selection is read from label font size: the centred entry grows to 24 and the others
        // stay at 20. Waiting on the style list's label also covers the theme drag sent just
        // before.
        Assert.True(Until(() => GameObject.Find(NewGame + "StylePanel/testPanel/StyleListPanel/1/nameTxt").GetComponent<UILabel>().fontSize == 24, 30));
        Assert.Equal(24, GameObject.Find(NewGame + "ThemePanel/testPanel/ThemeListPanel/101/nameTxt").GetComponent<UILabel>().fontSize);
        Assert.Equal(20, GameObject.Find(NewGame + "ThemePanel/testPanel/ThemeListPanel/102/nameTxt").GetComponent<UILabel>().fontSize);
        //做过的动作+武侠(1101)：匹配度是它的rank1
        Assert.Equal("y_icon01", GameObject.Find(NewGame + "match").GetComponent<UISprite>().spriteName);
        Send("send newGameOkBtnClick");
        Assert.True(Until(() => run.Sent().Contains((14, 1)), 300));
        Read_Cache create = run.LastSent(14, 1);
        // No name was typed, so the default name is sent unchanged with the two dragged ids.
        Assert.Equal("第3款游戏", create.ReadString());
        Assert.Equal(101, create.ReadInt());
        Assert.Equal(1, create.ReadInt());
    }

    [Fact]
    public void StoppingTheGameInDevelopmentAsksThenClosesItsBar()
    {
        using GameRun run = AtOffice();
        Send("send newGameBtnClick");
        Assert.True(Until(() => Active(NewGame + "okBtn"), 300));
        Send("send newGameOkBtnClick");
        Assert.True(Until(() => Active(Bar + "StopGameBtn"), 300));
        Send("send stopMakeGameBtnClick");
        // The first click only opens the confirm prompt; nothing is sent yet.
        Assert.Contains("暂停制作会打断员工的灵感，确定暂停吗？", Screen());
        //取消：继续做
        Send("send ChooseTipWindow_No");
        // Declining must not send the stop packet (14, 16).
        Assert.DoesNotContain((14, 16), run.Sent());
        Send("send stopMakeGameBtnClick");
        // Confirming sends (14, 16), clears the isMakeGame flag, hides the game bar and shows the
        // main view's logo again.
        Send("send ChooseTipWindow_Yes 0");
        Assert.True(Until(() => !Active(Bar + "gameNameTxt"), 300));
        Assert.Contains((14, 16), run.Sent());
        Assert.False(ClientSocketData.createGameData.newGameDataManager.isMakeGame);
        Assert.True(Active("Anchor/MainPane/Top-Left-Btns/Center-logo/name"));
    }

    [Fact]
    public void ANewGameNeedsEnergyAndItsCostInFunds()
    {
        // Two separate using blocks, so the first run is disposed before the second fixture set
        // logs in.
        using (GameRun run = AtOffice("develop_poor"))
        {
            //资金1000 < 研发费2085：提示充值，不发创建
            Send("send newGameBtnClick");
            Assert.True(Until(() => Active(NewGame + "okBtn"), 300));
            Send("send newGameOkBtnClick");
            Assert.Contains("资金不足，是否前往充值？", Screen());
            // The funds check happens on the client, before any create packet.
            Assert.DoesNotContain((14, 1), run.Sent());
        }
        using (GameRun run = AtOffice("develop_tired"))
        {
            //体力0：不开窗口
            Send("send newGameBtnClick");
            Assert.Contains("体力不足，无法制作游戏", Screen());
            // With no energy the create panel does not open at all.
            Assert.False(Active(NewGame + "okBtn"));
            //比赛的游戏不要体力，也不花研发费
            MainScripts.GetAnchor.GetComponent<MakeNewGameHandle>().OpenCreateNewGameInMatch(1, 101);
            Assert.True(Until(() => Active(NewGame + "okBtn"), 300));
            // The cost panel is hidden for this entry.
            Assert.False(Active(NewGame + "ConsumePanel"));
            Send("send newGameCloseBtnClick");
            // Closing is checked with a short budget of 10.
            Assert.True(Until(() => !Active(NewGame + "okBtn"), 10));
        }
    }

    [Fact]
    public void AnOutsideHelperHiredForAStageAddsTheirPointsAfterIt()
    {
        using GameRun run = AtOffice("develop_nosuit");
        StartFirstStage();
        // The add-helper button is shown during the split because fewer than two helpers are on
        // this game; compare the last-but-one test.
        Assert.True(Active(Adjust + "Commons/AddOutSideBtn"));
        Send("send AddOutSideBtnClickHandle");
        Assert.True(Until(() => Active(Outside + "外包1/name"), 300));
        string screen = Screen();
        Assert.Contains(Outside + "外包0/name: 陈策划", screen);
        Assert.Contains(Outside + "外包0/CompanyName: (像素工坊)", screen);
        Assert.Contains(Outside + "外包0/txt: 好友", screen);
        Assert.Contains(Outside + "外包1/txt: 陌生人", screen);
        // Helpers are listed in order with their value shown per ability slot.
        Assert.Contains(Outside + "外包1/Valiue0: 90", screen);
        // Opening the helper list sent (14, 12) with a leading byte 0.
        Assert.Equal(0, run.LastSent(14, 12).ReadByte());
        Send("send slectOutSideSchemeClick 0");
        // Choosing one puts the helper's name on the add button at once, before the hire packet is
        // checked.
        Assert.Contains(Adjust + "Commons/AddOutSideBtn/txt: 陈策划", Screen());
        Assert.True(Until(() => run.Sent().Contains((14, 13)), 100));
        Read_Cache hire = run.LastSent(14, 13);
        // The hire packet holds an int and then a short, in that order.
        Assert.Equal(2002, hire.ReadInt());
        Assert.Equal(10, hire.ReadShort());
        // The list closes after the pick.
        Assert.True(Until(() => !Active(Outside + "外包0/name"), 10));
        Slide(0, 30);
        Slide(1, 30);
        Slide(2, 40);
        Send("send AdjustSchemeOkBtnClick");
        //下一阶段走完，外援出场：干完把自己的点数(服务器算在阶段点数里的30)加到顶栏的趣味上
        Assert.True(Until(() => Active(Show + "title2"), 1500));
        screen = Screen();
        Assert.Contains(Show + "title2: 正常制作中......", screen);
        Assert.Contains(Show + "staffShow/nameLabel: 陈策划", screen);
        // During the helper's show the fun value first reads 3; when the helper's 30 points land
        // it becomes 33 (3 + 30), and the show panel's number label confirms the 30.
        Assert.Contains(Bar + "AllValue0/Value: 3", screen);
        Assert.True(Until(() => Screen().Contains(Bar + "AllValue0/Value: 33"), 400));
        Assert.Contains(Show + "playshow/numLabel: 30", Screen());
        //关掉：开美术阶段的分配，顶栏是这阶段的全部点数
        Send("send outSideShowPanelCloseBtnClick");
        Assert.True(Until(() => Screen().Contains(Adjust + "Commons/staticTxt0: 原画"), 300));
        // After closing, the bar switches to the whole stage's total for fun.
        Assert.Contains(Bar + "AllValue0/Value: 60", Screen());
    }

    [Fact]
    public void AnIncidentWhileDevelopingStopsTheStageAndAddsItsValue()
    {
        using GameRun run = AtOffice("develop_incident");
        Send("send newGameBtnClick");
        Assert.True(Until(() => Active(NewGame + "okBtn"), 300));
        Send("send newGameOkBtnClick");
        //阶段开始2秒：灵感爆发(关注+200)，阶段停下
        Assert.True(Until(() => Screen().Contains(Bar + "AllValue4/Value: 200"), 300));
        string screen = Screen();
        Assert.Contains("Anchor/incidentPanel/otherIncident/title: 灵感爆发", screen);
        Assert.Contains("Anchor/incidentPanel/otherIncident/info: 员工灵感爆发，游戏品质提升。", screen);
        // The attention value is also stored in the client's progress data, not only in the label.
        Assert.Equal(200, ClientSocketData.createGameData.progressDetailHandle_Read.attentionNum);
        // Waits 450 with the incident panel still open; the split must not appear, which shows the
        // stage is held while the panel is up.
        Until(() => false, 450);
        Assert.False(Active(Adjust + "AdjustStage/bars/Bar2"));
        //关掉：阶段接着走完，开分配
        Send("send CloseIncident");
        Assert.True(Until(() => !Active("Anchor/incidentPanel/otherIncident/title"), 10));
        // After closing, the stage finishes and the split opens within 600.
        Assert.True(Until(() => Active(Adjust + "AdjustStage/bars/Bar2"), 600));
    }

    [Fact]
    public void SuitSkillsAtAStagesEndPlayTheHaloTheSupportAndTheSuperChallenge()
    {
        using GameRun run = AtOffice("develop_suit");
        // Before the stage the boss's special type is 0; the halo sets it to 1, as checked after
        // the stage.
        Assert.Equal(0, MainScripts.playDataManage.company.staffList[1].SpecilaType);
        StartFirstStage();
        Slide(0, 30);
        Slide(1, 30);
        Slide(2, 40);
        Send("send AdjustSchemeOkBtnClick");
        //美术阶段走完：问套装(29 5 阶段1)；光环：林小策给老板天使buff，支援：趣味+15
        Assert.True(Until(() => Screen().Contains(Bar + "AllValue0/Value: 18"), 900));
        // The suit query sent at the stage's end carries byte 1.
        Assert.Equal(1, run.LastSent(29, 5).ReadByte());
        Assert.Equal(1, MainScripts.playDataManage.company.staffList[1].SpecilaType);
        //超级元素增强挑战：林小策走到老板面前
        Assert.True(Until(() => Active(Super + "talkpanel/name"), 600));
        string screen = Screen();
        Assert.Contains(Super + "talkpanel/name: 林小策", screen);
        Assert.Contains("我想尝试提高游戏的[420949]趣味性[-]，能让我试试吗？", screen);
        Send("send SuperTalkButton_Event 0");
        screen = Screen();
        Assert.Contains(Super + "IfUpAblity/title2/Label: 趣味性增强挑战", screen);
        Assert.Contains(Super + "IfUpAblity/staffInfo/info/infoText0: 玩法", screen);
        //套装1的花费[1，1000]×公司等级1
        Assert.Contains(Super + "IfUpAblity/staffInfo/chooseIfUp/yes/cost: 1000", screen);
        // Accepting sends (29, 10); the int it carries is checked next.
        Send("send IfBeignSuperUpAblity 1");
        Assert.True(Until(() => run.Sent().Contains((29, 10)), 100));
        Assert.Equal(11, run.LastSent(29, 10).ReadInt());
        //成功：趣味再+25，飞到顶栏
        Assert.True(Until(() => Screen().Contains(Bar + "AllValue0/Value: 43"), 600));
        Assert.Contains(Super + "IfUpAblity/playshow/numLabel: 25", Screen());
        Send("send SuperExitButton_Event");
        // Leaving the result panel moves the talk panel to its closing line.
        Assert.Contains(Super + "talkpanel/info: 游戏的趣味性增加了，", Screen());
        //谈完：回座位，继续做，开美术的分配
        Send("send SuperTalkButton_Event 1");
        Assert.True(Until(() => Screen().Contains(Adjust + "Commons/staticTxt0: 原画"), 300));
    }

    [Fact]
    public void TheHaloPushedAtAStagesEndAddsToThreeValuesThenAReturnedHaloShowsOverTheHead()
    {
        using GameRun run = AtOffice("develop_nosuit");
        //第一阶段走完问派吃(14 17)：有1个，服务器推光环(12 8)：林小策 specialType 0，剩余时间0
        run.Server.Replace("14 17 -> 14 17 byte:1\n14 17 -> 12 8 short:1 int:11 byte:0 int:0");
        Send("send newGameBtnClick");
        Assert.True(Until(() => Active(NewGame + "okBtn"), 300));
        Send("send newGameOkBtnClick");
        //光环：林小策头上的特效，再给趣味、画面、稳定各+公司等级1*[4，5]的5，飞到顶栏
        Assert.True(Until(() => OverHead(11, "effect1070_1"), 1500));
        // Reads fun before the halo's points land, so the check below is relative: fun + 5.
        int fun = int.Parse(Label(Bar + "AllValue0/Value"));
        // Waits for the third value's float label, the last of the three, so all three additions
        // have arrived before the screen is read.
        Assert.True(Until(() => Active(Bar + "AllValue2/Icon/desTxt/upAblity(Clone)/Label"), 300));
        string screen = Screen();
        Assert.Contains(Bar + "AllValue0/Value: " + (fun + 5), screen);
        Assert.Contains(Bar + "AllValue0/Icon/desTxt/upAblity(Clone)/Label: 5", screen);
        Assert.Contains(Bar + "AllValue1/Icon/desTxt/upAblity(Clone)/Label: 5", screen);
        // A halo pushed with special type 0 leaves staff 11 at 0.
        Assert.Equal(0, MainScripts.playDataManage.company.staffList[11].SpecilaType);
        //光环放完：接着开分配
        Assert.True(Until(() => Active(Adjust + "AdjustStage/bars/Bar2"), 600));
        // The restored halo's effect is not on the head yet.
        Assert.False(OverHead(11, "effect1070_3"));
        //分配之后服务器推光环恢复(specialType 1)：不加点数，头上重新挂光环
        run.Server.Replace("14 5 -> 12 8 short:1 int:11 byte:1 int:0");
        Until(() => false, 90);
        Slide(0, 30);
        Slide(1, 30);
        Slide(2, 40);
        Send("send AdjustSchemeOkBtnClick");
        // The restore adds no points; the only sign of it is the effect under HeadPos and the
        // staff's special type becoming 1.
        Assert.True(Until(() => OverHead(11, "effect1070_3"), 300));
        Assert.Equal(1, MainScripts.playDataManage.company.staffList[11].SpecilaType);
    }

    [Fact]
    public void TheTeamSkillOfFourSeriesStaffAddsToEveryValueBeforeTheFirstSplit()
    {
        using GameRun run = AtOffice("develop_team");
        Send("send newGameBtnClick");
        Assert.True(Until(() => Active(NewGame + "okBtn"), 300));
        Send("send newGameOkBtnClick");
        //第一阶段走完：暴走系四人(策划、美术、程序、市场都在干活)的团队技能，每项+公司等级*10，再开分配
        Assert.True(Until(() => Active(Adjust + "AdjustStage/bars/Bar2"), 1500));
        string screen = Screen();
        Assert.Contains(Bar + "AllValue0/Value: 13", screen);
        Assert.Contains(Bar + "AllValue2/Value: 13", screen);
        // Value 4 shows exactly the 10 from the team skill, as does its float label.
        Assert.Contains(Bar + "AllValue4/Value: 10", screen);
        Assert.Contains(Bar + "AllValue4/Icon/desTxt/upAblity(Clone)/Label: 10", screen);
        // The client's progress data holds the same 10 as the top bar.
        Assert.Equal(10, ClientSocketData.createGameData.progressDetailHandle_Read.funNum);
    }

    [Fact]
    public void AfterASplitTheDesignerAsksForAnAbilityChallengeThatAddsFun()
    {
        using GameRun run = AtOffice("develop_nosuit", "develop_challenge");
        SplitFirstStage();
        //分配的返回(14 5)：林小策走到老板面前，问能不能挑战
        Assert.True(Until(() => Active(Ability + "talkpanel/name"), 600));
        string screen = Screen();
        Assert.Contains(Ability + "talkpanel/name: 林小策", screen);
        Assert.Contains("我想尝试提高游戏的[420949]趣味性[-]，能让我试试吗？", screen);
        Send("send TalkButton_Event 0");
        screen = Screen();
        Assert.Contains(Ability + "IfUpAblity/title2/Label: 趣味性增强挑战", screen);
        Assert.Contains(Ability + "IfUpAblity/staffInfo/info/infoText0: 玩法", screen);
        //花费[1，1000]×公司等级1
        Assert.Contains(Ability + "IfUpAblity/staffInfo/chooseIfUp/yes/cost: 1000", screen);
        Send("send IfBeignUpAblity 1");
        Assert.True(Until(() => run.Sent().Contains((15, 1)), 100));
        // Accepting sends (15, 1) with byte 0; declining, in the next test, sends byte 1.
        Assert.Equal(0, run.LastSent(15, 1).ReadByte());
        //成功：趣味+25，飞到顶栏
        Assert.True(Until(() => Screen().Contains(Ability + "IfUpAblity/playshow/numLabel: 25"), 600));
        Assert.True(Until(() => Screen().Contains(Bar + "AllValue0/Value: 28"), 300));
        Send("send ExitButton_Event");
        Assert.Contains(Ability + "talkpanel/info: 游戏的趣味性增加了，", Screen());
        //谈完：回座位，继续做，开美术的分配
        Send("send TalkButton_Event 1");
        // Option 1 ends the talk and closes the talk panel before the art split opens.
        Assert.True(Until(() => !Active(Ability + "talkpanel/name"), 10));
        Assert.True(Until(() => Screen().Contains(Adjust + "Commons/staticTxt0: 原画"), 900));
    }

    [Fact]
    public void AnAbilityChallengeNeedsItsCostInFundsAndCanBeDeclined()
    {
        using GameRun run = AtOffice("develop_nosuit", "develop_challenge", "develop_challenge_poor");
        SplitFirstStage();
        Assert.True(Until(() => Active(Ability + "talkpanel/name"), 600));
        Send("send TalkButton_Event 0");
        //资金500 < 1000：提示，不发15 1
        Send("send IfBeignUpAblity 1");
        // The funds check is on the client: a message is shown and no packet goes out.
        Assert.Contains(": 资金不足，无法提升", Screen());
        // Waits 10 so that a packet, if one were queued, would have been recorded before the
        // check.
        Until(() => false, 10);
        Assert.DoesNotContain((15, 1), run.Sent());
        //放弃：发15 1(1)，关掉，接着做
        Send("send IfBeignUpAblity 0");
        Assert.True(Until(() => run.Sent().Contains((15, 1)), 100));
        Assert.Equal(1, run.LastSent(15, 1).ReadByte());
        // Declining closes the whole incident panel, not only the challenge view.
        Assert.True(Until(() => !Active("Anchor/incidentPanel"), 10));
        Assert.True(Until(() => Screen().Contains(Adjust + "Commons/staticTxt0: 原画"), 900));
    }

    [Fact]
    public void NoMoreThanTwoOutsideHelpersOnAGame()
    {
        using GameRun run = AtOffice("develop_outsidefull");
        StartFirstStage();
        // With two helpers already on the game, the add button is hidden during the split.
        Assert.Equal(2, ClientSocketData.createGameData.progressDetailHandle_Read.outSideNum);
        Assert.False(Active(Adjust + "Commons/AddOutSideBtn"));
    }

    ///<summary>logged in at the main view, with the company's resources and its staff in</summary>
    static GameRun AtOffice(params string[] more)
    {
        // The base "develop" fixture always comes first, so fixtures passed later can layer on top
        // of it.
        GameRun run = AtMainView(new[] { "develop" }.Concat(more).ToArray());
        // Ready means the gold label is on screen and all 7 staff have loaded; a test that reads
        // staff before both hold could see partial data.
        Assert.True(Until(() => Screen().Contains("gold-btn/num: ") && MainScripts.playDataManage.company.staffList.Count == 7, 1000));
        // A short extra wait lets the main view settle before the first click.
        Until(() => false, 10);
        return run;
    }

    ///<summary>a new game made with the panel's choices, its first stage run, its split open</summary>
    static void StartFirstStage()
    {
        Send("send newGameBtnClick");
        Assert.True(Until(() => Active(NewGame + "okBtn"), 300));
        Send("send newGameOkBtnClick");
        // The first stage runs by itself on server pushes; 1500 is the budget for it to end and
        // open the split.
        Assert.True(Until(() => Active(Adjust + "AdjustStage/bars/Bar2"), 1500));
        // Same settling wait as in the first test, so callers can slide the bars straight away.
        Until(() => false, 90);
    }

    ///<summary>the first stage run and split 30/30/40</summary>
    static void SplitFirstStage()
    {
        StartFirstStage();
        Slide(0, 30);
        Slide(1, 30);
        Slide(2, 40);
        // Callers then wait for the reply to (14, 5), which leads either to a challenge talk or to
        // the next stage.
        Send("send AdjustSchemeOkBtnClick");
    }

    ///<summary>that effect is on the staff's head (HeadPos) in the office</summary>
    static bool OverHead(int staffId, string effect)
    {
        // Walks only the direct children of the staff's scene object, looking for the one named
        // HeadPos.
        foreach (Transform part in MainScripts.playDataManage.company.sceneStaffList[staffId].transform)
        {
            // Effects are matched by exact name among HeadPos's direct children only, so an effect
            // nested deeper is not found.
            if (part.name == "HeadPos" && part.Cast<Transform>().Any(e => e.name == effect))
            {
                return true;
            }
        }
        return false;
    }

    ///<summary>drags a scheme bar to value percent</summary>
    static void Slide(int bar, int value)
    {
        // Writes the slider value directly, so percent 30 becomes 0.3; the panel's own clamping
        // and button logic then react to it.
        GameObject.Find(Adjust + "AdjustStage/bars/Bar" + bar).GetComponent<UISlider>().value = value * 0.01f;
    }

    [Fact]
    public void AnOvertimeIncidentLetsTheStageGoOn()
    {
        using GameRun run = AtOffice("tables_overtime");
        Send("send newGameBtnClick");
        Assert.True(Until(() => Active(NewGame + "okBtn"), 300));
        Send("send newGameOkBtnClick");
        Assert.True(Until(() => Active(Adjust + "AdjustStage/bars/Bar2"), 1500));
        // The overtime fixture's incident opens no incident panel; the stage runs on to the split.
        Assert.False(Active("Anchor/incidentPanel/otherIncident/title"));
    }
}
