/*
 * Plays a level-1 company's first game from the new-game button to its sale through UI messages,
 * checking at each step that the guide's talk or arrow appears and that clicking it lets the game
 * go on. Said waits for a talk line and clicks it away. The three allocation rounds set the
 * sliders by hand and replace the server's reply before each confirm. The second test starts two
 * runs, one per reply file, and checks that a company past its first game or past level 1 gets no
 * guide and sees the incident panel instead.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static GameRun;

///<summary>a level-1 company's first game plays the guide (base_teach 1006-1015) at each point, from the new game to its sale</summary>
[Collection("Engine")]
public class FirstGameJobTests
{
    const string Talk = "Anchor/GuidePanel/guidePanel/Talk/Talk/Label/info";
    const string Arrow = "Anchor/GuidePanel/guidePanel/Guide/GuideArrow/GuideInfo";
    const string Adjust = "Anchor/AdjustSchemePanelNew/contents/";
    /// <summary>
    /// Reply rule for the allocation request (14, 5), with {0} filled in each round by
    /// string.Format: 30 + 20 * i gives 30, 50 and 70 for rounds 0, 1 and 2.
    /// </summary>
    const string Stage = "14 5 -> 14 5 byte:0 short:1 int:11 int:20 int:5 int:5\n14 5 -> 14 0 string:\"第1款游戏\" int:2 int:101 int:0 int:20 int:5 int:5 int:0 int:{0} int:30 int:30 int:40 int:0 int:0 byte:0";

    [Fact]
    public void ALevelOneCompanysFirstGameRunsToItsSaleWithTheGuideGoingOnAtEachPoint()
    {
        using GameRun run = AtMainView("first_game");
        // Four staff loaded means the new company is ready to start a game.
        Assert.True(Until(() => MainScripts.playDataManage.company.staffList.Count == 4, 1000));
        Send("send newGameBtnClick");
        Assert.True(Until(() => Screen().Contains("NameItem/InputTxt/contentTxt: 第1款游戏"), 300));
        Send("send newGameOkBtnClick");
        //做出来：指引讲制作进度；第一款游戏不弹突发事件(灵感爆发)
        Said("第一款游戏开始制作了！", 300);
        // (14, 1) has been sent by the time the guide talks, and no incident panel shows.
        Assert.Contains((14, 1), run.Sent());
        Assert.False(Active("Anchor/incidentPanel/otherIncident/title"));
        //三次分配：箭头指着确定，等它被点
        string[] bars = { "玩法、关卡和剧情", "原画、动作和特效", "画面渲染、人工智能和数据交互" };
        for (int i = 0; i < 3; i++)
        {
            // The lambda reads bars[i] when Until calls it, which is still inside the same
            // iteration, so it sees the current round.
            Assert.True(Until(() => Label(Arrow) == "拖动滑块分配" + bars[i] + "，再点这里确定", 1500));
            Assert.Equal(bars[i].Split('、')[0], Label(Adjust + "Commons/staticTxt0"));
            // Clicking the guide frame closes the guide and leaves it waiting for okBtn; the 90
            // idle frames pass before the sliders are set.
            Send("send ClickGuide @GuidePanel/guidePanel/Guide/GuideFrame");
            Assert.False(Active("Anchor/GuidePanel"));
            Assert.Equal("okBtn", MainScripts.GetAnchor.GetComponent<UIGuideHandle>().waitGuideButton);
            Until(() => false, 90);
            // The three bars are set to 0.3, 0.3 and 0.4, a total of 1.
            foreach ((int bar, float value) in new[] { (0, 0.3f), (1, 0.3f), (2, 0.4f) })
            {
                GameObject.Find(Adjust + "AdjustStage/bars/Bar" + bar).GetComponent<UISlider>().value = value;
            }
            run.Server.Replace(string.Format(Stage, 30 + 20 * i));
            // A click on okBtn clears the guide's awaited button. The request itself goes out on
            // AdjustSchemeOkBtnClick, so after round i the count of (14, 5) is i + 1.
            Send("click AdjustSchemePanelNew/contents/AdjustStage/okBtn");
            Assert.Equal(string.Empty, MainScripts.GetAnchor.GetComponent<UIGuideHandle>().waitGuideButton);
            Send("send AdjustSchemeOkBtnClick");
            Assert.True(Until(() => run.Sent().Count(s => s == (14, 5)) == i + 1, 100));
        }
        //设计完(14 8)，除bug；完成卡片
        Said("程序员正在修复最后的bug", 1500);
        Assert.Contains((14, 8), run.Sent());
        Said("恭喜完成了第一款游戏！", 1500);
        // The wait covers both the fourth item and an enabled collider on the OK button, so the
        // following click can take effect.
        Assert.True(Until(() => Active("Anchor/FinishGameDevelopPanel/contents/Items/Item3") && GameObject.Find("Anchor/FinishGameDevelopPanel/contents/okBtn").GetComponent<BoxCollider>().enabled, 1500));
        Send("send FinishGameDevelopOkBtnClick");
        //评测27分：直接去选渠道
        Assert.True(Until(() => Active("Anchor/CommentGamePanel") && GameObject.Find("Anchor/CommentGamePanel/contents/okBtn").GetComponent<BoxCollider>().enabled, 900));
        Send("send CommentGameOkBtnClick");
        Said("选择一个渠道发布游戏吧", 300);
        Assert.Equal("— 街边网吧 —", Label("Anchor/SelectChannelPanel/contents/ChannelPanel_AllFrame/ChannelItem2/channelName"));
        Send("send SlectChannelOkBtnClick");
        Assert.True(Until(() => Active("Anchor/PopularizeSelectPanel"), 300));
        // LastSent positions after the header, so ReadInt gives the first int of the latest (14,
        // 2) request.
        Assert.Equal(10001, run.LastSent(14, 2).ReadInt());
        Send("send PopularizeItemSelectClick 2");
        Send("send PopularizeSelectOkBtnClick");
        //卖完领收益：最终成绩和它的指引
        Assert.True(Until(() => Active("Anchor/SaleGamePane/contents/GameProfitBtn"), 3000));
        Send("send GameProfitBtnClickHandle");
        Said("这是游戏的最终成绩", 100);
        Assert.Equal("2万", Label("Anchor/ResultSalesPane/contents/Items/Item4/profitValue"));
        Send("send ResultSalesOkBtnClick");
        Assert.True(Until(() => !Active("Anchor/ResultSalesPane"), 30));
        Assert.False(ClientSocketData.createGameData.newGameDataManager.isMakeGame);
        Said("第一款游戏大功告成！", 100);
        // After the result closes, funds are read from the company's resource table.
        Assert.Equal(25000, MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyFund]);
    }

    [Fact]
    public void ACompanyPastItsFirstGameOrPastLevelOneGetsNoGuide()
    {
        //做过一款游戏：没有指引，突发事件照常弹出
        using (GameRun run = AtMainView("first_game", "first_game_second"))
        {
            Assert.True(Until(() => MainScripts.playDataManage.company.staffList.Count == 4, 1000));
            Send("send newGameBtnClick");
            Assert.True(Until(() => Screen().Contains("NameItem/InputTxt/contentTxt: 第2款游戏"), 300));
            Send("send newGameOkBtnClick");
            Assert.True(Until(() => Label("Anchor/incidentPanel/otherIncident/title") == "灵感爆发", 300));
            Assert.False(Active("Anchor/GuidePanel"));
        }
        //公司2级：第一款游戏也没有指引，分配直接开
        using (GameRun run = AtMainView("first_game", "first_game_level"))
        {
            Assert.True(Until(() => MainScripts.playDataManage.company.staffList.Count == 4, 1000));
            Send("send newGameBtnClick");
            Assert.True(Until(() => Screen().Contains("NameItem/InputTxt/contentTxt: 第1款游戏"), 300));
            Send("send newGameOkBtnClick");
            Assert.True(Until(() => Active("Anchor/incidentPanel/otherIncident/title"), 300));
            Send("send CloseIncident");
            Assert.True(Until(() => Active(Adjust + "AdjustStage/bars/Bar2"), 1500));
            Assert.False(Active("Anchor/GuidePanel"));
        }
    }

    ///<summary>the guide's talk says that; a click on it goes on (the guide closes, the game goes on)</summary>
    static void Said(string text, int frames)
    {
        // Label returns null while the guide is hidden; the ?. and == true treat that as not yet
        // said.
        Assert.True(Until(() => Label(Talk)?.Contains(text) == true, frames));
        // Clicking the talk background ends the line, and the guide must close within 30 frames.
        Send("send ClickGuide @GuidePanel/guidePanel/Talk/Talk/bg");
        Assert.True(Until(() => !Active("Anchor/GuidePanel"), 30));
    }
}
