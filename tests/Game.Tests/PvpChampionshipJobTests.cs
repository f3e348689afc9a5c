/*
 * Drives the running game through the championship screens by sending commands and waiting on
 * scene paths, then checks labels, sprites, active flags and the requests the client sent. Each
 * test starts a fresh GameRun from a list of reply scripts, and that list decides what the server
 * answers: it is what puts one test in the semi-finals, another in an early round or in the heats.
 * The path constants are joined with bracket slot names such as 4_2 or item0 to reach one
 * fighter's widgets. Text, Sprite and StateShown read the scene through GameObject.Find, and the
 * xUnit collection keeps these tests from running in parallel with others in "Engine".
 */
using UnityEngine;
using Xunit;
using static GameRun;

///<summary>
/// the championship (ChampionshipsHandle, ChampionshipMatchHandle, Championships_Data 31) and its PvP duel
/// (PvpMakeGamePane, PvpMakeGameTopBarHandle, PvpResultSellGamePanel). replies/championship.txt: the semi-finals' bracket
/// (PixelCo against 对手公司, 星火游戏 against 绿叶工作室) and the match played on 武侠+动作; championship_round.txt: the quarter-finals' bracket; sell.txt: the staff (boss, 陈策划, 刘画师, 孙架构)
///</summary>
[Collection("Engine")]
public class PvpChampionshipJobTests
{
    /// <summary>
    /// Root of the championship match window; Final and Early build on it.
    /// </summary>
    const string Match = "Anchor/championships_match/";
    /// <summary>
    /// Final is the bracket used from the semi-finals on, with slot names like 4_1 and 4_2 for the
    /// pairings; Early is the item0 to item15 list that earlier rounds use while mainpanelFinal is
    /// hidden.
    /// </summary>
    const string Final = Match + "mainpanelFinal/fightList/list/";
    const string Early = Match + "mainpanel/fightList/list/";
    const string Bar = "Anchor/pvpMakeGameTopBar/";
    /// <summary>
    /// Each side of the duel, my and pvp, has slots player0, player1 and so on, and a slot that
    /// isn't used is inactive.
    /// </summary>
    const string Players = "Anchor/PvpPlayerPanel/";
    const string Result = "Anchor/PvpResultSellGamePanel/";
    const string NewGame = "Anchor/CreateNewGamePanel/contents/";

    /// <summary>
    /// The replies leave the semi-final open with the player not yet entered, so the window offers
    /// the play button and no bet button.
    /// </summary>
    [Fact]
    public void TheOpenedMatchIsPlayedAgainstTheRivalsStaff()
    {
        using GameRun run = AtMainView("sell", "championship", "championship_play", "pvp_duel");
        //半决赛开赛、未参赛：提示，入口图标
        Assert.True(Until(() => Screen().Contains("TipsPanel/Info: 锦标赛已开启，请于2分钟内前往参赛"), 300));
        // The entry icon's sprite name follows the championship state pushed on entering; here it
        // is expected to be 6.
        Assert.Equal("6", Sprite("Anchor/MainPane/Left-Btns/championshios/bg"));

        Send("send OpenChamPionShipActive");
        // Waiting on the second fighter of slot 4_2 ensures the whole pairing is filled in before
        // its texts are read.
        Assert.True(Until(() => Active(Final + "4_2/fight2/info/name"), 300));
        Assert.Equal("锦标赛-半决赛", Text(Match + "bg/Title"));
        Assert.Equal("PixelCo", Text(Final + "4_2/fight1/info/name"));
        Assert.Equal("对手公司", Text(Final + "4_2/fight2/info/name"));
        Assert.Equal("参赛", Text(Match + "btn/play/Label"));
        Assert.False(Active(Match + "btn/guess"));

        Send("send SendChampionshipsEntry_Write");
        // Entering sends the create-game request (14, 1); the test waits for it before reading any
        // request bodies.
        Assert.True(Until(() => run.Sent().Contains((14, 1)), 300));
        // The entry also goes out as (31, 4), and the first byte of its body must be 9.
        Assert.Equal(9, run.LastSent(31, 4).ReadByte());
        Assert.False(Active("Anchor/championships_match"));
        //锦标赛的游戏：第3款游戏，武侠+动作，gameStyle 8
        Read_Cache create = run.LastSent(14, 1);
        Assert.Equal("第3款游戏", create.ReadString());
        Assert.Equal(101, create.ReadInt());
        Assert.Equal(1, create.ReadInt());
        Assert.Equal(ConfigurationChange.CHAM_STYLE, create.ReadByte());

        //对阵界面，然后双方本阶段的员工上场(策划、美术、程序；对手的运营不上)
        Assert.True(Until(() => Active("Anchor/PvpVsPanel/player1/name"), 300));
        Assert.Equal("PixelCo", Text("Anchor/PvpVsPanel/player0/name"));
        Assert.Equal("对手公司", Text("Anchor/PvpVsPanel/player1/name"));
        Assert.Equal("对手公司", Text(Bar + "torInfo/names/name1"));
        // The vs panel has to be gone before the player panel is checked. The rival's player2
        // shows that three staff are up on that side, and player3 stays inactive on both sides.
        Assert.True(Until(() => !Active("Anchor/PvpVsPanel") && Active(Players + "pvp/player2/player/role"), 300));
        Assert.True(Active(Players + "my/player2/player/role"));
        Assert.False(Active(Players + "my/player3"));
        Assert.False(Active(Players + "pvp/player3"));
        // Slot player0 is read through its Role component, which fixes the staff type that leads
        // the line-up.
        Assert.Equal(StaffType.Designer, GameObject.Find(Players + "my/player0/player/role").GetComponent<Role>().staff.staffType);
        Assert.True(Active(Bar + "ProgressBar"));
    }

    [Fact]
    public void TheWholeTeamsBreakoutInTheDuelShowsItsSkillPanel()
    {
        //服务器给出全体暴走(14 10 类型0)：第一阶段的冒点之后，技能面板亮出第一位上场的员工
        using GameRun run = AtMainView("sell", "championship", "championship_play", "pvp_duel", "pvp_breakout");
        Send("send OpenChamPionShipActive");
        Assert.True(Until(() => Active(Final + "4_2/fight2/info/name"), 300));
        Send("send SendChampionshipsEntry_Write");
        // The bound covers the vs panel and the staff entering; the next wait is longer because
        // the skill panel only opens after the first stage's point pop-ups.
        Assert.True(Until(() => Active(Players + "my/player0/player/role"), 600));
        Assert.True(Until(() => Active("Anchor/pvpSkillPanel/skillPanel/skillInfo/name"), 900));
        Assert.Equal("全体暴走", Text("Anchor/pvpSkillPanel/skillPanel/skillInfo/name"));
        Assert.Equal("陈策划", Text("Anchor/pvpSkillPanel/skillPanel/staffInfo/name"));
        // The skill panel closes by itself within this shorter bound, with no command sent.
        Assert.True(Until(() => !Active("Anchor/pvpSkillPanel"), 120));
    }

    [Fact]
    public void TheSaleShowdownWinsTheMatchAndReturnsToTheChampionship()
    {
        //带着锦标赛的游戏进入：已到销售，对手卖了20000，我们30000
        using GameRun run = AtMainView("sell", "championship", "championship_play", "pvp_sale");
        //销售阶段：对阵条换成销量
        Assert.True(Until(() => Active(Bar + "torInfo/bars/vs/vs") && Sprite(Bar + "torInfo/bars/vs/vs") == "g-xl", 300));
        // In the sale stage the vs background is hidden, and the waited-for sprite g-xl marks the
        // bar as counting sales.
        Assert.False(Active(Bar + "vs_bg"));
        //销售阶段只有老板上场
        Assert.Equal(StaffType.Boss, GameObject.Find(Players + "my/player0/player/role").GetComponent<Role>().staff.staffType);
        Assert.False(Active(Players + "my/player1"));

        // The rival's side also opens with its boss in player0, which shows that each side fields
        // one staff member for the sale.
        Assert.Equal(StaffType.Boss, GameObject.Find(Players + "pvp/player0/player/role").GetComponent<Role>().staff.staffType);
        //双方老板冒出销量，顶栏累计
        Assert.True(Until(() => Text(Bar + "torInfo/values/value0") == "30000" && Text(Bar + "torInfo/values/value1") == "20000", 600));
        Assert.True(Until(() => Active(Result + "ResultReward/info/okBtn"), 900));
        Assert.Equal("30000", Text(Result + "ButtomBar/info/myInfo/sellNum"));
        Assert.Equal("20000", Text(Result + "ButtomBar/info/pvpInfo/sellNum"));
        // With 30000 above 20000 our side gets j-jj and the rival j-tt; the losing test below
        // expects the same two sprites swapped.
        Assert.Equal("j-jj", Sprite(Result + "myResultIcon"));
        Assert.Equal("j-tt", Sprite(Result + "pvpResultIcon"));
        Assert.Equal("成功晋级锦标赛。", Text(Result + "ResultReward/info/succesTxt"));
        Assert.False(Active("Anchor/pvpMakeGameTopBar"));

        // Hiding the result closes both the result and player panels and reopens the match window.
        // There the play button reads 已参赛 and its collider is disabled, so it can't be pressed a
        // second time.
        Send("send HidePvpResultSellGameHandle");
        Assert.True(Until(() => !Active("Anchor/PvpResultSellGamePanel") && !Active("Anchor/PvpPlayerPanel"), 5));
        Assert.True(Until(() => Active(Final + "4_2/fight1/info/name"), 300));
        Assert.Equal("已参赛", Text(Match + "btn/play/Label"));
        Assert.False(GameObject.Find(Match + "btn/play").GetComponent<BoxCollider>().enabled);
    }

    /// <summary>
    /// pvp_lost replaces pvp_sale and gives the rival a sale of 40000, which beats ours, so the
    /// icons and the reward text flip.
    /// </summary>
    [Fact]
    public void ASaleBelowTheRivalsLosesTheMatch()
    {
        using GameRun run = AtMainView("sell", "championship", "championship_play", "pvp_lost");
        Assert.True(Until(() => Active(Result + "ResultReward/info/okBtn"), 900));
        Assert.Equal("40000", Text(Result + "ButtomBar/info/pvpInfo/sellNum"));
        Assert.Equal("j-tt", Sprite(Result + "myResultIcon"));
        Assert.Equal("j-jj", Sprite(Result + "pvpResultIcon"));
        Assert.Equal("晋级失败。", Text(Result + "ResultReward/info/succesTxt"));
    }

    [Fact]
    public void ABetOnASemiFinalistAndTheRoundsReward()
    {
        using GameRun run = AtMainView("sell", "championship", "championship_bet");
        // The test waits for icon 8 before opening, so the window opens in the bet state.
        StateShown("8");
        Send("send OpenChamPionShipActive");
        Assert.True(Until(() => Active(Final + "4_1/fight1/info/name"), 300));
        // Opening the window sends (31, 2) with first byte 0. The bet is later confirmed by a
        // second (31, 2), and after closing, the last one carries 1.
        Assert.Equal(0, run.LastSent(31, 2).ReadByte());
        Assert.True(Active(Match + "btn/guess/guess"));
        Assert.False(Active(Match + "btn/play"));
        Assert.Equal("星火游戏", Text(Final + "4_1/fight1/info/name"));
        Assert.Equal("8", Text(Final + "4_1/fight1/info/Label"));

        // ClickFight_Event takes a fighter's id. Here 2003 is 星火游戏 in fight1 of 4_1, and only that
        // side's check mark lights.
        Send("send ClickFight_Event 2003");
        Assert.True(Active(Final + "4_1/fight1/check"));
        Assert.False(Active(Final + "4_1/fight2/check"));
        Send("send ChampionshipsGuess_Click");
        Assert.True(Until(() => run.Sent().FindAll(s => s == (31, 2)).Count == 2, 300));
        // The bet body is a byte followed by the chosen id, read in that order. playerState
        // becomes 1 once the bet is accepted; in the refused case it stays 0.
        Read_Cache bet = run.LastSent(31, 3);
        Assert.Equal(8, bet.ReadByte());
        Assert.Equal(2003, bet.ReadInt());
        Assert.Equal(1, ClientSocketData.championships_Data.championships_Read.playerState);

        Send("send OpenRewPanel");
        Assert.Equal("半决赛晋级奖励", Text(Match + "RewPanel/title"));
        // Screen lists each label as "path: text", so the two reward items under the same path are
        // told apart by their texts X5万 and X50.
        Assert.Contains(Match + "RewPanel/rew/rewItem/res/num: X5万", Screen());
        Assert.Contains(Match + "RewPanel/rew/rewItem/res/num: X50", Screen());
        Send("send CloseRewPanel");
        Assert.False(Active(Match + "RewPanel"));
        Send("send CloseChampionships_Match");
        Assert.True(Until(() => !Active("Anchor/championships_match"), 5));
        Assert.Equal(1, run.LastSent(31, 2).ReadByte());
    }

    [Fact]
    public void AnEarlyRoundShowsItsBracketAndHidesTheUnusedItems()
    {
        using GameRun run = AtMainView("championship_round");
        //预设的对阵表最多16场(32进16)：没有item16
        GameObject prefab = Resources.Load("Windows/Championships/championships_match", typeof(GameObject)) as GameObject;
        // The prefab is changed before the window opens, which caps the list at item0 to item15.
        // DestroyImmediate needs true as its second argument to destroy a loaded asset rather than
        // a scene object.
        Object.DestroyImmediate(prefab.transform.FindChild("mainpanel/fightList/list/item16").gameObject, true);
        StateShown("5");
        Send("send OpenChamPionShipActive");
        Assert.True(Until(() => Active(Early + "item3/fight2/info/name"), 300));
        Assert.Equal("锦标赛-8进4", Text(Match + "bg/Title"));
        //PixelCo已胜对手公司
        Assert.Equal("PixelCo", Text(Early + "item0/fight1/info/name"));
        Assert.Equal("对手公司", Text(Early + "item0/fight2/info/name"));
        // A decided pairing shows the winner's name and lights the line on the winner's side (win1
        // for fight1). An undecided one shows ?????? and lights no line.
        Assert.Equal("PixelCo", Text(Early + "item0/winPlayer/info/name"));
        Assert.True(Active(Early + "item0/xian/win1"));
        Assert.False(Active(Early + "item0/xian/win2"));
        //未决的比赛
        Assert.Equal("星火游戏", Text(Early + "item1/fight1/info/name"));
        Assert.Equal("绿叶工作室", Text(Early + "item1/fight2/info/name"));
        Assert.Equal("??????", Text(Early + "item1/winPlayer/info/name"));
        Assert.False(Active(Early + "item1/xian/win1"));
        Assert.Equal("银河软件", Text(Early + "item3/fight1/info/name"));
        Assert.Equal("北风游戏", Text(Early + "item3/fight2/info/name"));
        //用不到的场次隐藏
        Assert.False(Active(Early + "item4"));
        Assert.False(Active(Early + "item15"));
        Assert.False(Active(Match + "mainpanelFinal"));
        Assert.Equal("已参赛", Text(Match + "btn/play/Label"));
    }

    [Fact]
    public void TheHeatsMakeAGameOfLastYearsThemeAndType()
    {
        using GameRun run = AtMainView("championship", "championship_pre");
        StateShown("1");
        Send("send OpenChamPionShipActive");
        Assert.True(Until(() => Active("Anchor/Championships_Pre/Championships/rankList/list/item1/info/companyName"), 300));
        // The heats panel gives the required theme and type with the reply's figure 40. The rank
        // list is read from item0 down, and shangbang stays hidden while the player isn't on it.
        Assert.Equal("武侠+动作", Text("Anchor/Championships_Pre/Championships/info/type/typeandtheme"));
        Assert.Equal("40", Text("Anchor/Championships_Pre/Championships/info/info/num"));
        Assert.Equal("星火游戏", Text("Anchor/Championships_Pre/Championships/rankList/list/item0/info/companyName"));
        Assert.Equal("绿叶工作室", Text("Anchor/Championships_Pre/Championships/rankList/list/item1/info/companyName"));
        Assert.False(Active("Anchor/Championships_Pre/Championships/shangbang"));

        // Entering the heats closes the pre panel and opens the new-game panel for the
        // championship game.
        Send("send EnterChampionshipsData_Click");
        Assert.True(Until(() => !Active("Anchor/Championships_Pre"), 5));
        //比赛的游戏：没做过的武侠、动作也排进可选的主题和类型
        Assert.True(Until(() => Active(NewGame + "ThemePanel/testPanel/ThemeListPanel/101/nameTxt"), 300));
        Assert.Equal("武侠", Text(NewGame + "ThemePanel/testPanel/ThemeListPanel/101/nameTxt"));
        Assert.Equal("动作", Text(NewGame + "StylePanel/testPanel/StyleListPanel/1/nameTxt"));
        Assert.Equal("三国", Text(NewGame + "ThemePanel/testPanel/ThemeListPanel/102/nameTxt"));
    }

    [Fact]
    public void ClosedUnchosenUnpaidAndAlreadyEntered()
    {
        // Each run sits in its own using block, so every GameRun is disposed before the next one
        // starts. With only the championship replies the event is closed: a tip shows, no window
        // opens, and no (31, 2) goes out.
        using (GameRun run = AtMainView("championship"))
        {
            Send("send OpenChamPionShipActive");
            Assert.True(Until(() => Screen().Contains("锦标赛尚未开启"), 300));
            Assert.False(Active("Anchor/championships_match"));
            Assert.DoesNotContain((31, 2), run.Sent());
        }
        using (GameRun run = AtMainView("sell", "championship", "championship_refused"))
        {
            StateShown("8");
            Send("send OpenChamPionShipActive");
            Assert.True(Until(() => Active(Final + "4_1/fight1/info/name"), 300));
            // Betting with nothing chosen shows a tip and sends no (31, 3). After 2003 is chosen,
            // the reply refuses the bet for lack of funds and playerState stays 0.
            Send("send ChampionshipsGuess_Click");
            Assert.True(Until(() => Screen().Contains("请先选择要竞猜的公司"), 300));
            Assert.DoesNotContain((31, 3), run.Sent());
            Send("send ClickFight_Event 2003");
            Send("send ChampionshipsGuess_Click");
            Assert.True(Until(() => Screen().Contains("资金不足"), 300));
            Assert.Equal(0, ClientSocketData.championships_Data.championships_Read.playerState);
        }
        // With championship_entered, the heats panel names the player on shangbang and disables
        // its button's collider.
        using (GameRun run = AtMainView("championship", "championship_entered"))
        {
            StateShown("1");
            Send("send OpenChamPionShipActive");
            Assert.True(Until(() => Active("Anchor/Championships_Pre/Championships/shangbang/Label"), 300));
            Assert.Equal("PixelCo", Text("Anchor/Championships_Pre/Championships/shangbang/Label"));
            Assert.Equal("已参赛", Text("Anchor/Championships_Pre/Championships/info/btn/Button/Label"));
            Assert.False(GameObject.Find("Anchor/Championships_Pre/Championships/info/btn/Button").GetComponent<BoxCollider>().enabled);
        }
    }

    ///<summary>the state pushed on entering (31 0) has reached the main view's entry icon</summary>
    static void StateShown(string icon)
    {
        // Both conditions are checked together, so the icon must be active and show the given
        // sprite name within the bound.
        Assert.True(Until(() => Active("Anchor/MainPane/Left-Btns/championshios/bg") && Sprite("Anchor/MainPane/Left-Btns/championshios/bg") == icon, 300));
    }

    static string Text(string path)
    {
        // GameObject.Find doesn't find inactive objects, so Text and Sprite throw on hidden
        // widgets; tests check Active first wherever a widget may be hidden.
        return GameObject.Find(path).GetComponent<UILabel>().text;
    }

    static string Sprite(string path)
    {
        return GameObject.Find(path).GetComponent<UISprite>().spriteName;
    }
}
