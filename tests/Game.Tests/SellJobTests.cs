/*
 * Plays a game from its last development stage through review, channel choice, promotion and sale,
 * and checks the company profile. Each step sends commands to a fresh GameRun whose reply scripts
 * fix the server's answers. Reviewed moves through the result card and the critics in the order
 * those panels need, and later tests start from it to reach the channel and promotion panels. Find
 * and Label put Anchor/ in front of paths, Digits rebuilds numbers drawn as sprites, and LastSent
 * waits for a request before handing over its body for field-by-field reads.
 */
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;
using static GameRun;

///<summary>finish, review, publish, promote and sell a game, and the company's record: CreateGame_Data (14), Company_Data (13), Rank_Data (19)</summary>
[Collection("Engine")]
public class SellJobTests
{
    [Fact]
    public void TheLastStageEndsOnTheResultCard()
    {
        //进入时游戏在第四阶段(70)：发14-8结束设计，服务器回到最后阶段(100)，除bug后弹出完成卡片
        using GameRun run = AtMainView("sell", "sell_finish");
        // Waiting on Item3 ensures all three rated items are on the card before their values are
        // read.
        Assert.True(Until(() => Active("Anchor/FinishGameDevelopPanel/contents/Items/Item3"), 1500));
        Assert.Contains((14, 8), run.Sent());
        Assert.Equal("— 侠客行 —", Label("FinishGameDevelopPanel/contents/gameNameTxt"));
        Assert.Equal("武侠", Label("FinishGameDevelopPanel/contents/themeTxt"));
        Assert.Equal("动作", Label("FinishGameDevelopPanel/contents/styleTxt"));
        // Digits reads these values from digit sprites, giving the reply's 120, 80 and 60.
        Assert.Equal("120", Digits("FinishGameDevelopPanel/contents/Items/Item1/quwenValue"));
        Assert.Equal("80", Digits("FinishGameDevelopPanel/contents/Items/Item2/huamianValue"));
        Assert.Equal("60", Digits("FinishGameDevelopPanel/contents/Items/Item3/wendingxingValue"));
        Assert.True(Find("FinishGameDevelopPanel/contents/okBtn").GetComponent<BoxCollider>().enabled);
    }

    [Fact]
    public void FourCriticsScoreTheGameByTheStaffsStarsAndAMiddleScorePublishes()
    {
        //策划2星、美术2星、程序3星，全体(老板1星)平均2星；公司2级每星3分：6+6+9+6=27，17~34直接去发布
        using GameRun run = AtMainView("sell", "sell_finish");
        Reviewed();
        Assert.Equal(27, ClientSocketData.createGameData.newGameDataManager.gamePoint);
        Assert.False(Active("Anchor/CommentGamePanel/contents/SharePanel"));
        string[] critics = { "游戏评测君", "画面党", "技术宅", "业内人士" };
        // points holds each critic's share in the order of the critics, and each value becomes the
        // suffix of that critic's score sprite; the third critic's 9 gives t_36pdi_9.
        int[] points = { 6, 6, 9, 6 };
        for (int i = 0; i < 4; i++)
        {
            Assert.Equal(critics[i], Label("CommentGamePanel/contents/comments/comment-" + i + "/commentName"));
            Assert.Equal("t_36pdi_" + points[i], Find("CommentGamePanel/contents/comments/comment-" + i + "/commentPoint").GetComponent<UISprite>().spriteName);
            Assert.NotEmpty(Label("CommentGamePanel/contents/comments/comment-" + i + "/commentDes"));
        }
        // The third critic's 9 gets the frame number3a, and the first critic's 6 gets number2b.
        Assert.Equal("y_frame_number3a", Find("CommentGamePanel/contents/comments/comment-2/pointBg").GetComponent<UISprite>().spriteName);
        Assert.Equal("y_frame_number2b", Find("CommentGamePanel/contents/comments/comment-0/pointBg").GetComponent<UISprite>().spriteName);

        // 27 lies inside 17 to 34, so OK goes straight to the channel panel with no incident
        // first, unlike the 12-point and 39-point tests below.
        Send("send CommentGameOkBtnClick");
        Assert.True(Until(() => !Active("Anchor/CommentGamePanel"), 5));
        Assert.True(Active("Anchor/SelectChannelPanel"));
    }

    [Fact]
    public void AReviewAbove34OffersItsShareAndTheShareButtonSharesTheGrade()
    {
        //策划5星、美术4星、程序5星各10分(封顶)，全体平均3.75星也10分：40分，神作
        using GameRun run = AtMainView("sell", "sell_finish", "sell_great");
        Reviewed();
        Assert.Equal(40, ClientSocketData.createGameData.newGameDataManager.gamePoint);
        Assert.True(Active("Anchor/CommentGamePanel/contents/SharePanel"));
        // lastShare is cleared first, so the assertion only sees what this command shares.
        AndroidAgent.lastShare = null;
        Send("send ShareWeiXinGrade");
        // The WeChat text ends with the download link, and the share panel closes after this first
        // share; the Weibo command still shares afterwards.
        Assert.Equal("Weixin: 我的游戏被评委评为神作！ " + ClientSocketData.downLoadLink, AndroidAgent.lastShare);
        Assert.False(Active("Anchor/CommentGamePanel/contents/SharePanel"));
        Send("send ShareWeiBoGrade");
        Assert.Equal("WeiBo: 快来看看我的神作！", AndroidAgent.lastShare);
    }

    [Fact]
    public void AReviewBelow17OffersNoShareEither()
    {
        //全是1星：每位评委3分，12分(低于17)：差评的特效，没有可分享的评价
        using GameRun run = AtMainView("sell", "sell_finish", "sell_weak");
        Reviewed();
        Assert.Equal(12, ClientSocketData.createGameData.newGameDataManager.gamePoint);
        Assert.False(Active("Anchor/CommentGamePanel/contents/SharePanel"));
    }

    [Fact]
    public void TheChannelPanelRatesTheGameAndPublishesOnTheChosenChannel()
    {
        using GameRun run = AtMainView("sell", "sell_finish");
        Reviewed();
        Send("send CommentGameOkBtnClick");
        //评级：0.3×27/40 + 0.3×2星/1 + 0.4×0.5 封顶1：S级
        Assert.Equal(SelectChannelHandle.ChannelGrade.Grade_S, MainScripts.GetAnchor.GetComponent<SelectChannelHandle>().m_channelGrade);
        // The first of two pages is shown, with ChannelItem2 and ChannelItem3 named.
        Assert.Equal("(1/2）", Label("SelectChannelPanel/contents/pageNum"));
        Assert.Equal("— 街边网吧 —", Label("SelectChannelPanel/contents/ChannelPanel_AllFrame/ChannelItem2/channelName"));
        Assert.Equal("— 游戏论坛 —", Label("SelectChannelPanel/contents/ChannelPanel_AllFrame/ChannelItem3/channelName"));
        // The buy panel gives the selected channel's portion of 10% and profit of 20%, along with
        // the type it fits.
        Assert.Equal("10%", Label("SelectChannelPanel/contents/isBuyPanel/portionNum"));
        Assert.Equal("20%", Label("SelectChannelPanel/contents/isBuyPanel/profitNum"));
        Assert.Equal("契合类型(休闲)", Label("SelectChannelPanel/contents/isBuyPanel/sytle/txt"));
        Assert.False(Active("Anchor/SelectChannelPanel/contents/isBuyPanel/sytle/flag"));

        Send("send SlectChannelOkBtnClick");
        // Confirming sends (14, 2) with the channel id 10001 followed by the grade as one byte,
        // and the promotion panel then shows the 27 points.
        Read_Cache sent = LastSent(run, 14, 2);
        Assert.Equal(10001, sent.ReadInt());
        Assert.Equal((byte)SelectChannelHandle.ChannelGrade.Grade_S, sent.ReadByte());
        Assert.True(Until(() => !Active("Anchor/SelectChannelPanel") && Active("Anchor/PopularizeSelectPanel"), 300));
        Assert.Equal("27分", Label("PopularizeSelectPanel/contents/commentValue"));
    }

    [Fact]
    public void ALockedChannelIsBoughtAndTheGameCanStopBeforeItsSale()
    {
        using GameRun run = AtMainView("sell", "sell_finish", "sell_locked");
        Assert.True(Until(() => Active("Anchor/MakeGameTopBar"), 300));
        // The channel panel opens from the top bar during development. Because this channel isn't
        // owned, noBuyPanel shows its price of 5000 and no diamond cost.
        Send("send changeGamePublishCilck");
        Assert.True(Active("Anchor/SelectChannelPanel/contents/noBuyPanel"));
        Assert.Equal("5000", Digits("SelectChannelPanel/contents/noBuyPanel/MoneyTxt"));
        Assert.False(Active("Anchor/SelectChannelPanel/contents/noBuyPanel/Dimon"));

        //5000的资金正好够：14-9买下，资金扣到0，渠道刷新为已购
        Send("send BuyChannelOkBtnClick");
        // The purchase request carries channel 10002. After the refresh, isBuyPanel shows this
        // channel's 5% portion.
        Assert.Equal(10002, LastSent(run, 14, 9).ReadInt());
        Assert.True(Until(() => Active("Anchor/SelectChannelPanel/contents/isBuyPanel"), 300));
        Assert.Equal("5%", Label("SelectChannelPanel/contents/isBuyPanel/portionNum"));
        Assert.Equal(0, MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyFund]);

        //到此为止：14-16停止，关掉渠道，出没有销量的结果
        Send("send FinishClick");
        Assert.True(Until(() => Active("Anchor/ResultSalesPane") && !Active("Anchor/SelectChannelPanel"), 300));
        Assert.Equal("侠客行", Label("ResultSalesPane/contents/gameNameTxt"));
        // With no copies sold, the profit starts with a minus sign.
        Assert.StartsWith("-", Label("ResultSalesPane/contents/Items/Item4/profitValue"));
        Assert.Equal("0", Digits("ResultSalesPane/contents/salesNum"));
    }

    [Fact]
    public void APromotionCostsByTheCompanysLevelAndTheFittingOneShowsItsResult()
    {
        //进入时游戏在最后阶段、已选渠道：直接推广
        using GameRun run = AtMainView("sell", "sell_promote");
        Assert.True(Until(() => Active("Anchor/PopularizeSelectPanel") && run.Sent().Contains((16, 2)), 300));
        Assert.Equal("— 侠客行 —", Label("PopularizeSelectPanel/contents/gameNameTxt"));
        string sub = Label("PopularizeSelectPanel/contents/Popularizes/PopularizeItem0/Subname");
        // The first item's subname is looked up in the database table to get its type, coefficient
        // and id; First throws if no entry matches.
        BasePopularizeextend chosen = MainScripts.GetDataBase._popularizeextend.First(p => p.m_name == sub);
        Assert.Equal(1, chosen.m_type);

        //2级公司推广1000，乘这一项的系数，向上取整
        Send("send PopularizeItemSelectClick 1");
        // The cost is the ceiling of 1000 times the coefficient; a coefficient of 1.25, for
        // example, gives 1250.
        Assert.Equal(((int)System.Math.Ceiling(1000 * chosen.m_coefficient)).ToString(), Digits("PopularizeSelectPanel/contents/popularizeMoneyValue"));
        Send("send PopularizeSelectOkBtnClick");
        Read_Cache sent = LastSent(run, 14, 6);
        // The body is read in written order: a short 3, an int 1 and the chosen item's id.
        Assert.Equal(3, sent.ReadShort());
        Assert.Equal(1, sent.ReadInt());
        Assert.Equal(chosen.m_Id, sent.ReadInt());
        Assert.True(Until(() => !Active("Anchor/PopularizeSelectPanel"), 5));

        //侠客行最看重媒体推广(第一项)：销售榜中途播推广结果
        Assert.True(Until(() => Active("Anchor/ResultPopularizePanel"), 1500));
        // The title sprite y_title_Media shows the media promotion's result.
        Assert.Equal("y_title_Media", Find("ResultPopularizePanel/contents/title").GetComponent<UISprite>().spriteName);
        Send("send PopularizeResultOkBtnClick");
        Assert.True(Until(() => !Active("Anchor/ResultPopularizePanel"), 5));
    }

    [Fact]
    public void TheSaleRanksTheGameOnTheDaysChartAndItsProfitIsCollected()
    {
        using GameRun run = AtMainView("sell", "sell_promote");
        Assert.True(Until(() => Active("Anchor/PopularizeSelectPanel"), 300));
        // Item 2 doesn't match the game's favoured promotion, so no promotion result plays during
        // the sale.
        Send("send PopularizeItemSelectClick 2");
        Send("send PopularizeSelectOkBtnClick");

        //14-7销量30000、利润150000，19-5当日榜，14-14好友纪录40000
        Assert.True(Until(() => Active("Anchor/SaleGamePane/contents/GameProfitBtn"), 3000));
        Assert.Contains((19, 5), run.Sent());
        // Screen matches "path: text", so the chart's first row has to show the game with the
        // company in brackets.
        Assert.Contains("SaleGamePane/contents/SaleGameListPanel/0/gameName: 侠客行(PixelCo)", Screen());
        Assert.Equal("好友的游戏(好友工作室)", Label("SaleGamePane/contents/NextRecordItem/gameName"));
        Assert.Equal("40000", Label("SaleGamePane/contents/NextRecordItem/taoNum"));
        //不合最看重的推广方式：不播推广结果
        Assert.False(Active("Anchor/ResultPopularizePanel"));

        Send("send GameProfitBtnClickHandle");
        Assert.True(Until(() => !Active("Anchor/SaleGamePane"), 5));
        // Collecting the profit ends the game in progress, so isMakeGame becomes false.
        Assert.False(ClientSocketData.createGameData.newGameDataManager.isMakeGame);
        Assert.Equal("侠客行", Label("ResultSalesPane/contents/gameNameTxt"));
        Assert.Equal("(武侠+动作)", Label("ResultSalesPane/contents/themeAndStyleValue"));
        // The profit of 150000 is shown as 15万.
        Assert.Equal("15万", Label("ResultSalesPane/contents/Items/Item4/profitValue"));
        Assert.Equal("1000", Label("ResultSalesPane/contents/Items/Item3/popuValue"));
        Assert.Equal(155000, MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyFund]);
        // The gold button shows the fund in tens of thousands, so 155000 starts with 15.5.
        Assert.True(Until(() => Label("MainPane/Top-Left-Btns/gold-btn/num").StartsWith("15.5"), 300));
    }

    [Fact]
    public void TheCompanysProfileListsItsGamesAndOpensAPastGamesSummary()
    {
        using GameRun run = AtMainView("sell");
        Send("send centerBtnClick");
        // Waiting until games reads 2 ensures the (13, 5) reply has filled the profile.
        Assert.True(Until(() => Label("CompanyPanel/Information/data/games") == "2", 300));
        Assert.Contains((13, 5), run.Sent());
        Assert.Equal("2", Label("CompanyPanel/Information/data/lv"));
        Assert.Equal("1", Label("CompanyPanel/Information/data/rewards"));
        Assert.Equal("42000套", Label("CompanyPanel/Information/record/salas"));
        Assert.Equal("9000人", Label("CompanyPanel/Information/record/visits"));

        Send("send ChooseRecord");
        Assert.True(Until(() => Label("CompanyPanel/Record/ItemListPanel/ResearchLabelItem0/gameNameTxt") != null, 30));
        //最近的游戏在前
        Assert.Equal("侠客行", Label("CompanyPanel/Record/ItemListPanel/ResearchLabelItem0/gameNameTxt"));
        Assert.False(Active("Anchor/CompanyPanel/Information"));
        // The second row is the older game, ranked 02 with 12000 sold.
        Assert.Equal("02", Label("CompanyPanel/Record/ItemListPanel/ResearchLabelItem1/rank"));
        Assert.Equal("12000", Label("CompanyPanel/Record/ItemListPanel/ResearchLabelItem1/salas"));

        Send("send SelectGameItemClick 1");
        // Choosing a row opens that game's summary; the company panel is hidden by scaling it to
        // zero, so the test checks localScale.
        Assert.Equal(Vector3.zero, Find("CompanyPanel").transform.localScale);
        Assert.Equal("赵云传", Label("GameSummaryPanel/gameNameTxt"));
        Assert.Equal("(三国+动作)", Label("GameSummaryPanel/themeAndStyleValue"));
        Assert.Equal("1万", Digits("GameSummaryPanel/salas/salesNum"));
    }

    [Fact]
    public void PurchasesAndPromotionsCheckFundsDiamondsAndAnEmptyChoice()
    {
        //电视广告要50000资金、50钻石
        using (GameRun run = AtMainView("sell", "sell_finish", "sell_dear"))
        {
            Assert.True(Until(() => Active("Anchor/MakeGameTopBar"), 300));
        Send("send changeGamePublishCilck");
            Assert.Equal("5万", Digits("SelectChannelPanel/contents/noBuyPanel/MoneyTxt"));
            Assert.Equal("50", Digits("SelectChannelPanel/contents/noBuyPanel/Dimon/DimonTxt"));
            // Funds are checked before diamonds. With too little money the tip reads 资金不足 and no
            // (14, 9) goes out; adding sell_rich gets past the fund check and stops at diamonds
            // instead.
            Send("send BuyChannelOkBtnClick");
            Assert.True(Until(() => Screen().Contains(": 资金不足"), 30));
            Assert.DoesNotContain((14, 9), run.Sent());
        }
        using (GameRun run = AtMainView("sell", "sell_finish", "sell_dear", "sell_rich"))
        {
            Assert.True(Until(() => Active("Anchor/MakeGameTopBar"), 300));
        Send("send changeGamePublishCilck");
            Send("send BuyChannelOkBtnClick");
            Assert.True(Until(() => Screen().Contains(": 钻石不足"), 30));
            Assert.DoesNotContain((14, 9), run.Sent());
        }
        //没选推广方式：提示，不发14-6
        using (GameRun run = AtMainView("sell", "sell_promote"))
        {
            Assert.True(Until(() => Active("Anchor/PopularizeSelectPanel"), 300));
            Send("send PopularizeSelectOkBtnClick");
            Assert.Contains(": 还没有选择推广方式，确定不推广吗？", Screen());
            Assert.DoesNotContain((14, 6), run.Sent());
            // The panel stays open after the tip, so the player can still choose a promotion.
            Assert.True(Active("Anchor/PopularizeSelectPanel"));
        }
    }

    ///<summary>the result card's OK, then the four critics to the end</summary>
    static void Reviewed()
    {
        // Item3 on the card shows it is complete. The critics panel is only ready once its own OK
        // collider is enabled.
        Assert.True(Until(() => Active("Anchor/FinishGameDevelopPanel/contents/Items/Item3"), 1500));
        Send("send FinishGameDevelopOkBtnClick");
        Assert.True(Until(() => !Active("Anchor/FinishGameDevelopPanel"), 5));
        Assert.True(Until(() => Active("Anchor/CommentGamePanel") && Find("CommentGamePanel/contents/okBtn").GetComponent<BoxCollider>().enabled, 900));
    }

    static GameObject Find(string path)
    {
        return GameObject.Find("Anchor/" + path);
    }

    static string Label(string path)
    {
        return GameRun.Label("Anchor/" + path);
    }

    ///<summary>a number shown as pictures (ToolSet.setTextNumToPicture): the last letter of the sprites of template0, template1...</summary>
    static string Digits(string template)
    {
        // Splits the template at its last slash: the left part is the parent holding the digit
        // sprites, the right part the name prefix, e.g. MoneyTxt for children MoneyTxt0,
        // MoneyTxt1.
        Transform parent = Find(template.Substring(0, template.LastIndexOf('/'))).transform;
        string name = template.Substring(template.LastIndexOf('/') + 1);
        StringBuilder digits = new StringBuilder();
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform digit = parent.GetChild(i);
            // Only active children named with the prefix plus a number count, so hidden digit
            // slots and siblings like Dimon are skipped; digits are read in sibling order.
            if (digit.gameObject.activeSelf && digit.name.StartsWith(name) && int.TryParse(digit.name.Substring(name.Length), out _))
            {
                // ^1 takes the last character of the sprite name; sprites ending 5, 0, 0, 0 give
                // "5000".
                digits.Append(digit.GetComponent<UISprite>().spriteName[^1]);
            }
        }
        return digits.ToString();
    }

    ///<summary>the body of the last (main, sub) request the client sent</summary>
    static Read_Cache LastSent(GameRun run, int main, int sub)
    {
        // Waits for the request before reading it, and fails the test if it never shows up within
        // the bound.
        Assert.True(Until(() => run.Sent().Contains((main, sub)), 100));
        return run.LastSent(main, sub);
    }

    [Fact]
    public void AReviewBelow17ShowsItsIncidentAndClosingItGoesOnToPublish()
    {
        //12分：差评如潮(41)，关注-100；关掉后必须发布
        using GameRun run = AtMainView("sell", "sell_finish", "sell_weak");
        Reviewed();
        Send("send CommentGameOkBtnClick");
        Assert.True(Until(() => Label("incidentPanel/otherIncident/title") == "差评如潮", 300));
        Assert.Equal("游戏差评如潮，玩家纷纷取消关注。", Label("incidentPanel/otherIncident/info"));
        // The incident's attention button shows the change of -100.
        Assert.True(Until(() => Label("incidentPanel/otherIncident/btn/guangzhu/up/num") == "-100", 300));
        Send("send CloseIncident");
        // Closing the incident leads on to the channel panel.
        Assert.True(Until(() => Active("Anchor/SelectChannelPanel"), 300));
    }

    [Fact]
    public void AnAGradeGameIsPublishedOnABasicChannel()
    {
        //公司12级：每星2.5分，39分(大作问世)，评级A：基础渠道10001-10005可用
        using GameRun run = AtMainView("sell", "sell_finish", "sell_great", "tables_level");
        Reviewed();
        Send("send CommentGameOkBtnClick");
        Assert.True(Until(() => Label("incidentPanel/otherIncident/title") == "大作问世", 300));
        Send("send CloseIncident");
        Assert.True(Until(() => Active("Anchor/SelectChannelPanel"), 300));
        // At grade A the basic channel 10001 shows as owned, so confirming sends (14, 2) for it.
        Assert.Equal(SelectChannelHandle.ChannelGrade.Grade_A, MainScripts.GetAnchor.GetComponent<SelectChannelHandle>().m_channelGrade);
        Assert.True(Active("Anchor/SelectChannelPanel/contents/isBuyPanel"));
        Send("send SlectChannelOkBtnClick");
        Assert.Equal(10001, LastSent(run, 14, 2).ReadInt());
    }
}
