/*
 * Drives an animated sales leaderboard shown after a game goes on sale.
 * OpenStaffSellPaneHandleHandle loads the pane, and initViewData splits the sale total into a fan
 * part, an engine part and a remaining part. initRankListHandle then runs, either directly or
 * later through FreshGameSaleRankHandle once ranking data arrives. It merges the server ranking
 * with the player's games, friends' records and filler entries, fills 50 pooled rows and starts
 * playRiseEffect. That coroutine scrolls the rows while the player's counter rises, pausing for
 * promotion, events and the bonus pane, then settles the final rank. SaleGamePanelCloseClickHandle
 * resets everything.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Most state lives in fields because playRiseEffect can stop at a pause and be started again by
/// continueShowSales; every field it reads must keep its value across those restarts.
/// </summary>
public class SaleGamePaneHandle : MonoBehaviour {

	public GameObject m_SaleGamePane;//销售排行榜面板

	/// <summary>
	/// Offset added to MOVE_GAME_NUM that sets how many scroll steps playRiseEffect takes: the loop
	/// runs while the step index is below MOVE_GAME_NUM + moveGameNum2 - 1. For example, a
	/// first-place game with 10 listed entries gets -1, which gives 53 steps. The fields above hold
	/// maxGameNum, the merged list length that the steps index back from, and trueGameRank, the
	/// player's 1-based place, which is 51 while the player is not found.
	/// </summary>
	private int moveGameNum2;

	//滚动时抵达的最后的一个的位置
	private int maxGameNum;

	//玩家游戏(自己)展示的名次
	private int trueGameRank;

	//模板中最后一个游戏
	private int leastSales;//最后一个模板数据的游戏销量
	/// <summary>
	/// leastSales and leastRank copy the last entry of the merged list before fillers are appended.
	/// Filler ranks continue from leastRank, and filler sales are leastSales split into even steps.
	/// With an empty list they fall back to saleNum and 0.
	/// </summary>
	private int leastRank;//最后一个模板数据的游戏排名
	private Rank_Data.PlayerRankDayTemplate leastGameItem;
	/// <summary>
	/// Base number of entries the player's row scrolls past; filler entries are added until the
	/// scroll reaches about this many.
	/// </summary>
	private const int MOVE_GAME_NUM = 55; //55个游戏
	/// <summary>
	/// Number of rows in the pool and the highest rank printed; entries beyond it are labelled
	/// "...".
	/// </summary>
	private const int MAX_RANK_NUM = 50;//实际最大50名
	/// <summary>
	/// Row of the alternative table that supplies a filler's game and company names.
	/// </summary>
	private BaseAlternativeTemplate temObj;

	/// <summary>
	/// Template row inside the pane. Every pooled row is cloned from it, and its local y is the
	/// base that all row positions are measured from.
	/// </summary>
	private GameObject rankObj;
	/// <summary>
	/// Vertical distance between rows; each scroll step moves every row down by this much.
	/// </summary>
	private const float ITEM_HEIGHT = 66f;
	/// <summary>
	/// Pool of row objects reused between steps. m_ItemYList holds the tracked target y of the row
	/// at the same index.
	/// </summary>
	private List<GameObject> m_ClearList;
	private List<GameObject> m_effList;
	private List<float> m_ItemYList;
	/// <summary>
	/// The Now/Up/Down lists are filled after scrolling ends. Rows at or above a boundary go to the
	/// Up lists and rows below it to the Down lists, each with its current y and its target y, so
	/// the lower part can shift down one row and open the player's slot.
	/// </summary>
	private List<float> m_NowUpItemYList;
	private List<float> m_UpItemYList;
	private List<float> m_NowDownItemYList;
	private List<float> m_DownItemYList;
	private List<GameObject> m_UpAdjustList;
	private List<GameObject> m_DownAdjustList;
	/// <summary>
	/// Rows whose target y reaches this value or lower are moved to the top of the stack and
	/// relabelled instead of tweened. This is how 50 objects cover a list of any length.
	/// </summary>
	private const float ITEM_LAST_Y = -340f;
	/// <summary>
	/// Together with ITEM_LAST_Y it bounds the band of target y values collected after the final
	/// shift.
	/// </summary>
	private const float ITEM_FIRST_Y = -30f;
	/// <summary>
	/// x of the player's own row while it floats over the list.
	/// </summary>
	private const float MY_ITEM_X = 16f;

	/// <summary>
	/// True while friends' records above the player remain to be beaten.
	/// </summary>
	private bool hasNextRecord;//是否还有下一条新纪录
	/// <summary>
	/// Pointer into recordList. During the merge it counts the records already placed; afterwards
	/// it indexes the record shown as the next one to beat, or holds -1 when there is none.
	/// </summary>
	private int curUseRecordIdx;
	/// <summary>
	/// Money shown per unit sold: the money label shows sales × 5. It is also the minimum number of
	/// extra scroll steps when the player's remaining sales are below every listed entry.
	/// </summary>
	private const int RATIO_SALE_NUM = 5;
	/// <summary>
	/// Sales the player's row has counted up to so far; compared with saleEventNum to pause for an
	/// event.
	/// </summary>
	private int nowGameSale;//当前实际的游戏的销量
	private int oldGameSale;

	private int fansNum;
	/// <summary>
	/// fansSaleNum, engineSaleNum and pureSaleNum split saleNum as pure = saleNum - fans - engine.
	/// For example, 1000 sold with 2000 fans (giving 200) and engine scores summing to 4 (giving
	/// 200) leave 600 pure sales. The scroll first counts up to the pure part, and the bonus pane
	/// then adds the rest.
	/// </summary>
	private int fansSaleNum;//粉丝*0.1
	private int engineSaleNum;//引擎分数*50
	private int pureSaleNum;

	/// <summary>
	/// Sales of the entry directly below the player's slot after the player is taken out of the
	/// list, or 0 if there is none. The last bonus-pane check reads it.
	/// </summary>
	private int afterRankSale;
	private int saleNum;
	private int saleMoney;

	/// <summary>
	/// Set by FreshGameSaleRankHandle when ranking data has arrived. initViewData builds the list
	/// only when this is already set.
	/// </summary>
	private bool isHasData;

	/// <summary>
	/// pureSaleIdx is the first merged-list index whose sales are at or below pureSaleNum, or -1 if
	/// none; some filler cases later move it into the filler block. pureSaleRank is the same search
	/// run on the final list, and scroll step gameList.Count - pureSaleRank is where the bonus pane
	/// appears.
	/// </summary>
	private int pureSaleIdx;
	private int pureSaleRank;

	private float itemMoveTime = 0.01f;

	/// <summary>
	/// Digit sprites of the money label, passed back into ToolSet.setTextNumToPictureQuickly so it
	/// can reuse them.
	/// </summary>
	private List<GameObject> moneyPicList;
	/// <summary>
	/// myGameInfo is the player's current game entry. It is kept out of gameList while scrolling
	/// and inserted back at rank - 1 at the end. myMaxGameInfo is the player's best-selling game,
	/// marked as a record.
	/// </summary>
	private Rank_Data.PlayerRankDayTemplate myGameInfo;
	private Rank_Data.PlayerRankDayTemplate myMaxGameInfo;

	/// <summary>
	/// Merged ranking from highest sales to lowest: server entries, the player's best game,
	/// records, then fillers. After the filler loops its count equals maxGameNum.
	/// </summary>
	private List<Rank_Data.PlayerRankDayTemplate> gameList;
	/// <summary>
	/// Holds the player's best game plus friends' records above it, sorted by sales descending, so
	/// the last element is the lowest record still to beat.
	/// </summary>
	private List<CreateGame_Data.SaleRecordDatail> recordList = new List<CreateGame_Data.SaleRecordDatail>();
	private List<float> gameGapTimeList;

	//当显示销量增加的界面时，需要播放的速度
	private float itemMoveTime1;
	/// <summary>
	/// Step durations. itemMoveTime1 is used before the promotion point. itemMoveTime2 and
	/// itemMoveTime3 serve as the fast step and the slow-down increment, and their roles swap
	/// depending on whether a promotion style is set. itemMoveTime4 is used for steps after the
	/// remaining-sales point.
	/// </summary>
	private float itemMoveTime2;
	private float itemMoveTime3;
	private float itemMoveTime4;
	/// <summary>
	/// While true, Update copies the counter tween's value into the labels each frame. It is
	/// cleared whenever the coroutine pauses or the bonus pane freezes the label.
	/// </summary>
	private bool isShowAnimation;

	/// <summary>
	/// Set once every record has been passed. NextRecordItem then shows the player's own game and
	/// follows its rank.
	/// </summary>
	private bool isNewRecord;
	/// <summary>
	/// Row x, read from the template row so pooled rows line up with it.
	/// </summary>
	private float itemStartX = 2f;
	private int curTaoNum;
	/// <summary>
	/// The TweenHeight serves only as a number animator: its value is the counter that Update
	/// prints.
	/// </summary>
	private TweenHeight tweenHeight;
	private UILabel taoNum;
	private GameObject picNum;
	private UILabel nextTaoNum;
	/// <summary>
	/// The player's floating row. The coroutine checks it for null after several waits and stops if
	/// it is gone.
	/// </summary>
	private GameObject myGame;
	/// <summary>
	/// Sales level at which an event is shown, with 0 meaning none. It is set through showSaleEvent
	/// and cleared on close.
	/// </summary>
	private int saleEventNum;

	/// <summary>
	/// Added to every step's wait. No code in this class assigns it, so each step waits just
	/// everyMoveTime.
	/// </summary>
	private float everyWaitTime;
	/// <summary>
	/// Duration of the current step, chosen per step from the itemMoveTime values.
	/// </summary>
	private float everyMoveTime = 0.1f;
	/// <summary>
	/// Counts slowed steps; each one adds one more increment to the step time.
	/// </summary>
	private float slowTime = 0f;
	private Rank_Data.PlayerRankDayTemplate info;
	/// <summary>
	/// Index in gameList of the next entry to paint onto a row that wraps to the top. It starts at
	/// maxGameNum - 51, the entry just above the 50 pre-filled rows, and counts down.
	/// </summary>
	private int curUseIdx;
	/// <summary>
	/// One-shot flags for the current run: event shown, report rocket still to create, promotion
	/// point passed, bonus pane shown. Once isShowFans is set, the per-step counter tweens are
	/// skipped.
	/// </summary>
	private bool isShowEvent;
	private bool isShowReport;
	private bool isShowOpularize;
	private bool isNeedRocket;
	private bool isShowFans;
	/// <summary>
	/// Step index where playRiseEffect resumes after a pause; the paused step runs again from its
	/// start.
	/// </summary>
	private int yetMoveIdx;
	/// <summary>
	/// Step of the promotion pause. It is 10 with a promotion style; otherwise it is 45, where the
	/// step only marks a point and nothing pauses.
	/// </summary>
	private int showOpularizeIdx;

	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		// The counter tween drives the number on the player's row and the money picture (value ×
		// 5); while a new record is held, the next-record label follows it too.
		if(isShowAnimation && myGame != null)
		{
			curTaoNum = tweenHeight.value;
			taoNum.text = curTaoNum.ToString();
			moneyPicList = ToolSet.setTextNumToPictureQuickly(picNum, 
			                                                  (curTaoNum * RATIO_SALE_NUM).ToString(), 
			                                                  moneyPicList);
			if(isNewRecord)
			{
				nextTaoNum.text = curTaoNum.ToString();
			}
		}
	}

	/// <summary>
	/// Entry point. It starts the music and loads the pane only when it is not already open: from
	/// resources in the editor, otherwise through an asset-bundle coroutine. Both paths end in
	/// initViewData.
	/// </summary>
	public void OpenStaffSellPaneHandleHandle()
	{
		ToolSet.RestoreSpeen();
		MainScripts.musicManage.PlayBackMusic(eMusicState.music1023, true);
		isShowAnimation = false;
		if(m_SaleGamePane == null)
		{
			if(MainScripts.isEditor)
			{
				SaleGamePane_editor();
			}else
			{
				StartCoroutine(SaleGamePane_Ie());
			}
		}
	}
	
	void SaleGamePane_editor()
	{
		LoadingResourceType.GetResourceLoad(out m_SaleGamePane, 
		                                    "Windows/MakeGameView/SaleGamePane", 
		                                    MainScripts.GetAnchor.transform, 
		                                    true);
		initViewData();
	}

	/// <summary>
	/// Waits for the bundle download before creating the instance, so initViewData never runs
	/// without the pane.
	/// </summary>
	IEnumerator SaleGamePane_Ie()
	{
		yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>()
		                            .DownLoadBundle(string.Empty, "SaleGamePane", Resource_Type.Resource_Windows));
		m_SaleGamePane = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>()
			.InstanceObject("SaleGamePane", MainScripts.GetAnchor.transform, Resource_Type.Resource_Windows, true);
		initViewData();
	}
	
	void initViewData()
	{
		// The template row must exist at this path; its x becomes the x of every pooled row.
		rankObj = m_SaleGamePane.transform.Find("contents/SaleGameListPanel/SaleGameItem").gameObject;
		itemStartX = rankObj.transform.localPosition.x;

		// Lists are created once and reused. The position lists are cleared on each open, while
		// the row lists are emptied on close.
		if(m_ClearList == null)
		{
			m_ClearList = new List<GameObject>();
		}
		if(m_effList == null)
		{
			m_effList = new List<GameObject>();
		}

		if(m_UpAdjustList == null)
		{
			m_UpAdjustList = new List<GameObject>();
		}
		if(m_DownAdjustList == null)
		{
			m_DownAdjustList = new List<GameObject>();
		}

		if(m_UpItemYList == null)
		{
			m_UpItemYList = new List<float>();
		}
		m_UpItemYList.Clear();
		if(m_DownItemYList == null)
		{
			m_DownItemYList = new List<float>();
		}
		m_DownItemYList.Clear();
		
		if(m_NowUpItemYList == null)
		{
			m_NowUpItemYList = new List<float>();
		}
		m_NowUpItemYList.Clear();
		if(m_NowDownItemYList == null)
		{
			m_NowDownItemYList = new List<float>();
		}
		m_NowDownItemYList.Clear();
		
		if(m_ItemYList == null)
		{
			m_ItemYList = new List<float>();
		}
		m_ItemYList.Clear();
		if(gameGapTimeList == null)
		{
			gameGapTimeList = new List<float>();
		}
		gameGapTimeList.Clear();
		saleNum = ClientSocketData.createGameData.saleGame_Read.saleNum;
		saleMoney = ClientSocketData.createGameData.saleGame_Read.profitNum;
		// Engine bonus: the m_score values of engine templates 1 through CurrentEnergyId inclusive
		// (the bound is raised by one), multiplied by 50. With CurrentEnergyId 3 and scores 1, 2
		// and 3, the bonus is 300. Without engine info, engineSaleNum keeps its last value.
		if(ClientSocketData.decisionData.engineInfo_Read != null)
		{
			int engineLen = ClientSocketData.decisionData.engineInfo_Read.CurrentEnergyId;
			BaseEngineTemplate engineTemp = null;
			engineSaleNum = 0;
			int allEngineFen = 0;
			engineLen = engineLen + 1;
			for(int i = 1; i < engineLen; i++)
			{
				engineTemp = MainScripts.GetDataBase.engine[i];
				allEngineFen = allEngineFen + engineTemp.m_score;
			}
			engineSaleNum = allEngineFen * 50;
		}

		// Fan bonus is 10% of fans, cut to an int and kept at 0 or above. When sales exceed the
		// event threshold and the remaining sales still reach it, the fan count comes from
		// MainViewHandle; otherwise it comes from the stored company resource. For example,
		// saleNum 1000, saleEventNum 0, 2000 fans and a 200 engine bonus leave 600 ≥ 0, so the
		// MainViewHandle count is used.
		if(saleNum > saleEventNum)
		{
			fansSaleNum = (int)(MainScripts.GetAnchor.GetComponent<MainViewHandle>().companyFans * 0.1f);
			if(fansSaleNum < 0)
			{
				fansSaleNum = 0;
			}
			pureSaleNum = saleNum - fansSaleNum - engineSaleNum;
			if(pureSaleNum >= saleEventNum)
			{
				fansSaleNum = (int)(MainScripts.GetAnchor.GetComponent<MainViewHandle>().companyFans * 0.1f);
			}else
			{
				fansSaleNum = (int)(MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyFans] * 0.1f);
			}
		}else
		{
			fansSaleNum = (int)(MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyFans] * 0.1f);
		}

		if(fansSaleNum < 0)
		{
			fansSaleNum = 0;
		}
		// Recomputed with the final fan bonus; it goes negative when the two bonuses add up to
		// more than saleNum.
		pureSaleNum = saleNum - fansSaleNum - engineSaleNum;
		// Without ranking data yet, the list waits for FreshGameSaleRankHandle. The 2-second timer
		// starts the gold count and shows the profit button only if data has arrived by then.
		if(isHasData)
		{
			initRankListHandle();
		}else
		{
			Invoke("afterTimeNoSaleList", 2);
		}
	}

	void afterTimeNoSaleList()
	{
		if(m_SaleGamePane != null && isHasData)
		{
			StartCoroutine(MainScripts.GetAnchor.GetComponent<MainViewHandle>()
			               .changeGoldEveryTime(saleMoney));
			m_SaleGamePane.transform.Find("contents/GameProfitBtn").gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Builds the whole scroll. It merges the entries, decides how many fillers and extra steps the
	/// player's rank needs, fills the rows, sets up the player's row and the next-record panel,
	/// then starts playRiseEffect. It does nothing while the pane is closed.
	/// </summary>
	void initRankListHandle()
	{
		if(m_SaleGamePane != null)
		{
			if(gameList == null)
			{
				gameList = new List<Rank_Data.PlayerRankDayTemplate>();
			}
			gameList.Clear();
			recordList.Clear();
			int rankIdx = 1;
			myGameInfo = null;
			trueGameRank = 0;
			afterRankSale = 0;
			// Matches the current game on the server list by company, game name and exact sales.
			// If found, the game is already ranked and is not inserted again below.
			myGameInfo = ClientSocketData.rankData.playerRankDay_Read.playerRankDayList.Find
				(delegate (Rank_Data.PlayerRankDayTemplate item) {
					return item.companyName == MainScripts.playDataManage.company.companyInfo.m_CompanyName &&
						item.gameName == ClientSocketData.createGameData.newGameDataManager.curGameName &&
							item.salas == saleNum;});


			CreateGame_Data.SaleRecordDatail saleRecord = null;

			int rankLen = gameList.Count;
			hasNextRecord = true;
			// maxProfitNum is the sales of the player's best game. Its entry is looked up the same
			// way, so it is added only when missing.
			int maxProfitNum = ClientSocketData.createGameData.saleGame_Read.maxProfitNum;
			myMaxGameInfo = ClientSocketData.rankData.playerRankDay_Read.playerRankDayList.Find
				(delegate (Rank_Data.PlayerRankDayTemplate item) {
					return item.companyName == MainScripts.playDataManage.company.companyInfo.m_CompanyName &&
						item.gameName == ClientSocketData.createGameData.saleGame_Read.gameName &&
							item.salas == maxProfitNum;});
			Rank_Data.PlayerRankDayTemplate myRankTem = null;
			// Ranks are renumbered by position, so the server list's order decides them. The
			// player's current game goes before the first entry its sales meet or beat, and a
			// missing best game does the same. For example, sales [900, 500, 300] and saleNum 600
			// rank 900 first, the player second, 500 third and 300 fourth. A game below every
			// entry is not inserted here.
			foreach(Rank_Data.PlayerRankDayTemplate item in ClientSocketData.rankData.playerRankDay_Read.playerRankDayList)
			{
				if(saleNum >= item.salas && trueGameRank == 0 && myGameInfo == null)
				{
					trueGameRank = rankIdx;
					//添加玩家游戏到排行榜
					myRankTem = new Rank_Data.PlayerRankDayTemplate();
					myRankTem.salas = saleNum;
					myRankTem.gameName = ClientSocketData.createGameData.newGameDataManager.curGameName;
					myRankTem.companyName = MainScripts.playDataManage.company.companyInfo.m_CompanyName;
					myRankTem.rank = trueGameRank;
					myRankTem.playId = MainScripts.playDataManage.company.companyInfo.m_CompanyId;
					gameList.Add(myRankTem);
					rankIdx = rankIdx + 1;
				}

				//玩家的最高销量的游戏
				if(myMaxGameInfo == null && maxProfitNum >= item.salas)
				{
					myMaxGameInfo = new Rank_Data.PlayerRankDayTemplate();
					myMaxGameInfo.companyName = MainScripts.playDataManage.company.companyInfo.m_CompanyName;
					myMaxGameInfo.gameName = ClientSocketData.createGameData.saleGame_Read.gameName;
					myMaxGameInfo.salas = maxProfitNum ;
					myMaxGameInfo.relation = 1;
					myMaxGameInfo.rank = rankIdx;
					gameList.Add(myMaxGameInfo);
					rankIdx = rankIdx + 1;
				}
				item.rank = rankIdx;
				rankIdx = rankIdx + 1;
				gameList.Add(item);
			}
			// Searches again by company and game name only, so it finds either a server entry or
			// the one inserted above.
			myGameInfo = null;
			if(gameList != null)
			{
				myGameInfo = gameList.Find
					(delegate (Rank_Data.PlayerRankDayTemplate item) {
						return item.companyName == MainScripts.playDataManage.company.companyInfo.m_CompanyName &&
							item.gameName == ClientSocketData.createGameData.newGameDataManager.curGameName;});
			}
			if(gameList.Count > 0 && gameList.Count >= 50)
			{
				leastGameItem = gameList[gameList.Count - 1];
				leastSales = leastGameItem.salas;
				leastRank = leastGameItem.rank;
			}else
			if(gameList.Count > 0)
			{
				leastGameItem = gameList[gameList.Count - 1];
				leastSales = leastGameItem.salas;
				leastRank = leastGameItem.rank;
			}else
			{
				leastGameItem = null;
				leastSales = saleNum;
				leastRank = 0;
			}
			// The player's place is its 1-based index. The entry is then removed so gameList holds
			// only the others, and afterRankSale becomes the entry that moved into that index.
			// Continuing the example, index 1 gives rank 2 and afterRankSale 500. When nothing is
			// found the player sits below the whole list, and 51 is replaced further down.
			if(myGameInfo != null)
			{
				trueGameRank = gameList.IndexOf(myGameInfo) + 1;
				gameList.Remove(myGameInfo);

				if(trueGameRank - 1 < gameList.Count)
				{
					afterRankSale = gameList[trueGameRank - 1].salas;
				}
			}else
			{
				trueGameRank = 51;
			}
			// The best game is added when it has sales, then friends' records above it, sorted by
			// sales descending. For example, a best of 400 and friends at 700, 300 and 550 give
			// [700, 550, 400].
			if(ClientSocketData.createGameData.saleGame_Read.maxProfitNum > 0)
			{
				saleRecord = new CreateGame_Data.SaleRecordDatail();
				saleRecord.companyName = MainScripts.playDataManage.company.companyInfo.m_CompanyName;
				saleRecord.gameName = ClientSocketData.createGameData.saleGame_Read.gameName;
				saleRecord.sale = maxProfitNum;
				saleRecord.relation = 1;
				recordList.Add(saleRecord);
			}

			foreach(CreateGame_Data.SaleRecordDatail item in ClientSocketData.createGameData.friendSaleRecord_Read.recordList)
			{
				if(item.sale > maxProfitNum)
				{
					recordList.Add(item);
				}
			}
			recordList.Sort(
				delegate(CreateGame_Data.SaleRecordDatail x,
				         CreateGame_Data.SaleRecordDatail y)
				{
					return  y.sale.CompareTo(x.sale);
				}
			);
			if(recordList.Count > 0)
			{
				hasNextRecord = true;
			}else
			{
				hasNextRecord = false;
			}

			// Marks list entries that are records, matched by company and game name, copying the
			// relation and giving the record the entry's rank. curUseRecordIdx counts the matches
			// and is then used as the index of the first record still to place. The same pass
			// finds pureSaleIdx: sales [900, 500, 300] with pure 400 give index 2.
			curUseRecordIdx = 0;
			pureSaleIdx = -1;
			bool inited = false;
			CreateGame_Data.SaleRecordDatail saleRtemp = null;
			rankLen = gameList.Count;
			for(int i = 0; i < rankLen; i ++)
			{
				if(recordList.Count > 0)
				{
					saleRtemp = recordList.Find(delegate(CreateGame_Data.SaleRecordDatail item) 
					                            {return item.companyName == gameList[i].companyName && item.gameName == gameList[i].gameName;});
					if(saleRtemp != null)
					{
						saleRtemp.rank = gameList[i].rank;
						gameList[i].relation = saleRtemp.relation;
						curUseRecordIdx = curUseRecordIdx + 1;
					}
				}
				if(!inited)
				{
					if(gameList[i].salas <= pureSaleNum)
					{
						pureSaleIdx = i;
						inited = true;
					}
				}
			}
			// Player below everyone: records whose sales beat saleNum and are not on the list are
			// appended with the next ranks after leastRank. The player entry then takes leastRank
			// + 1, after them. Its grade comes from the chosen channel.
			if(myGameInfo == null)
			{
				for(int i = curUseRecordIdx; i < recordList.Count; i ++)
				{
					if(recordList[curUseRecordIdx].sale > saleNum)
					{
						//如果存在游戏
						myRankTem = gameList.Find(delegate (Rank_Data.PlayerRankDayTemplate item) {
							return item.companyName == recordList[curUseRecordIdx].companyName &&
								item.gameName == recordList[curUseRecordIdx].gameName &&
									item.salas == recordList[curUseRecordIdx].sale;});
						if(myRankTem != null)
						{
							myRankTem.relation = recordList[curUseRecordIdx].relation;
						}else
						{
							myRankTem = new Rank_Data.PlayerRankDayTemplate();
							myRankTem.salas = recordList[curUseRecordIdx].sale;
							myRankTem.relation = recordList[curUseRecordIdx].relation;
							myRankTem.companyName = recordList[curUseRecordIdx].companyName;
							myRankTem.gameName = recordList[curUseRecordIdx].gameName;
							myRankTem.rank = leastRank + 1;
							recordList[curUseRecordIdx].rank = myRankTem.rank;
							leastRank = leastRank + 1;
							gameList.Add(myRankTem);
						}
						
						curUseRecordIdx = curUseRecordIdx + 1;
					}else
					{
						break;
					}
				}
				//玩家游戏
				myGameInfo = new Rank_Data.PlayerRankDayTemplate();
				myGameInfo.gameName = ClientSocketData.createGameData.newGameDataManager.curGameName;
				myGameInfo.companyName = MainScripts.playDataManage.company.companyInfo.m_CompanyName;
				myGameInfo.grade = (byte)(int)MainScripts.GetAnchor.GetComponent<SelectChannelHandle>().m_channelGrade;
				myGameInfo.salas = saleNum;
				myGameInfo.rank = leastRank + 1;
				trueGameRank = myGameInfo.rank;
			}
			//数据初始化和模板游戏个数规范
			int newGameNum = 0;
			// Filler plan. newGameNum is the count of evenly spaced fillers and pureSaleGame their
			// sales step (leastSales / newGameNum). pureSaleY is the count of fillers between the
			// remaining and total sales, and fansSaleGame is their step. moveGameNum2 sets the
			// extra scroll steps. The branch depends on the player's rank and on where the
			// remaining sales fall.
			int pureSaleY = 0;
			int pureSaleGame = 0;
			int fansSaleGame = 0;
			// Rank 1 or 2 with remaining sales inside the top three: fillers bring the list up to
			// 55, one more for rank 2. For example, 10 entries at rank 1 give 45 fillers and
			// moveGameNum2 -1.
			if(trueGameRank < 3 && trueGameRank > 0)
			{
				if(pureSaleIdx < 3 && pureSaleIdx > -1)
				{
					if(trueGameRank == 2)
					{
						newGameNum = MOVE_GAME_NUM - gameList.Count + 1;
						moveGameNum2 = 0;
					}else
					{
						newGameNum = MOVE_GAME_NUM - gameList.Count;
						moveGameNum2 = -1;
					}
					pureSaleGame = (int)((float)leastSales / (float)newGameNum);
					pureSaleY = 0;
					fansSaleGame = 0;
				}else
				{
					// Remaining sales lower down: the further down pureSaleIdx is, the fewer
					// fillers and the more steps. For example, 10 entries with pureSaleIdx 6 give
					// 55 - (10 - 4) = 49 fillers and moveGameNum2 3.
					newGameNum = MOVE_GAME_NUM - (gameList.Count - (pureSaleIdx - 2));
					pureSaleGame = (int)((float)leastSales / (float)newGameNum);
					pureSaleY = 0;
					fansSaleGame = 0;
					moveGameNum2 = pureSaleIdx - 3;
				}
			}else
			if(trueGameRank >= 3 && trueGameRank < 51)
			{
				// Rank 3 to 50 with remaining sales inside the list. For example, 20 entries,
				// pureSaleIdx 12 and rank 5 give 55 - (20 - 13) - 3 = 45 fillers and moveGameNum2
				// 13 - 5 - 2 = 6.
				if(pureSaleIdx > -1)
				{
					newGameNum = MOVE_GAME_NUM - (gameList.Count - (pureSaleIdx + 1)) - 3;
					pureSaleGame = (int)((float)leastSales / (float)newGameNum);
					pureSaleY = 0;
					fansSaleGame = 0;
					moveGameNum2 = (pureSaleIdx + 1) - trueGameRank - 2;
				}else
				{
					// Remaining sales below every entry: pureSaleY starts as the number of entries
					// below the player. If there are more than 5, that count becomes the extra
					// steps. Otherwise the steps are 5, and the gap is topped up with fillers
					// between leastSales and pureSaleNum. For example, 20 entries at rank 18 leave
					// 3 below, so 2 fillers step by (leastSales - pureSaleNum) / 2. pureSaleIdx
					// then points at the last of them.
					newGameNum = MOVE_GAME_NUM - 1;
					pureSaleGame = (int)((float)leastSales / (float)newGameNum);
					pureSaleY = gameList.Count - (trueGameRank - 1);
					if(pureSaleY > RATIO_SALE_NUM)
					{
						moveGameNum2 = pureSaleY;
						pureSaleY = 0;
					}else
					{
						moveGameNum2 = RATIO_SALE_NUM;
						pureSaleY = moveGameNum2 - pureSaleY;
						fansSaleGame = (int)((float)(leastSales - pureSaleNum) / (float)pureSaleY);
					}
					pureSaleIdx = gameList.Count + pureSaleY - 1;
				}
			}else
			{
				// Player off the board: 54 even fillers plus 6 fillers stepping down from saleNum
				// towards the remaining sales. For example, a fan-plus-engine bonus of 600 gives
				// steps of 100, so those fillers read pure+600, pure+500 … pure+100.
				newGameNum = MOVE_GAME_NUM - 1;
				pureSaleGame = (int)((float)leastSales / (float)newGameNum);
				moveGameNum2 = RATIO_SALE_NUM;
				pureSaleY = moveGameNum2 + 1;
				fansSaleGame = (int)((float)(saleNum - pureSaleNum) / (float)pureSaleY);
				pureSaleIdx = gameList.Count + pureSaleY - 1;
			}
			
			// Records above the player's sales that are still unplaced go after leastRank in
			// order, each taking ++leastRank, so they sit above the fillers.
			if(curUseRecordIdx < recordList.Count && saleNum < recordList[curUseRecordIdx].sale)
			{
				for(int i = curUseRecordIdx; i < recordList.Count; i ++)
				{
					if(saleNum < recordList[curUseRecordIdx].sale)
					{
						//如果存在游戏
						myRankTem = gameList.Find(delegate (Rank_Data.PlayerRankDayTemplate item) {
							return item.companyName == recordList[curUseRecordIdx].companyName &&
								item.gameName == recordList[curUseRecordIdx].gameName &&
									item.salas == recordList[curUseRecordIdx].sale;});
						if(myRankTem != null)
						{
							myRankTem.relation = recordList[curUseRecordIdx].relation;
						}else
						{
							myRankTem = new Rank_Data.PlayerRankDayTemplate();
							myRankTem.salas = recordList[curUseRecordIdx].sale;
							myRankTem.relation = recordList[curUseRecordIdx].relation;
							myRankTem.companyName = recordList[curUseRecordIdx].companyName;
							myRankTem.gameName = recordList[curUseRecordIdx].gameName;
							myRankTem.rank = ++leastRank;
							recordList[curUseRecordIdx].rank = myRankTem.rank;
							gameList.Add(myRankTem);
						}
						
						curUseRecordIdx = curUseRecordIdx + 1;
					}else
					{
						break;
					}
				}
			}
			// Length the list reaches once both filler loops run; the scroll indexes entries back
			// from this end.
			maxGameNum = newGameNum + pureSaleY + gameList.Count;
			// Gap fillers take their names from alternative templates 10 onwards. When the
			// player's rank is 50 or more, or beyond leastRank, their ranks skip leastRank + 1 and
			// leave that place to the player.
			for(int i = 0; i < pureSaleY; i ++)
			{
				myRankTem = new Rank_Data.PlayerRankDayTemplate();
				temObj = MainScripts.GetDataBase.alternative[10 + i];
				myRankTem.gameName = temObj.m_game;
				myRankTem.companyName = temObj.m_company;
				myRankTem.salas = pureSaleNum + (pureSaleY - i) * fansSaleGame;
				if(myGameInfo.rank >= MAX_RANK_NUM || myGameInfo.rank > leastRank)
				{
					myRankTem.rank = leastRank + (i + 2);
				}else
				{
					myRankTem.rank = leastRank + (i + 1);
				}
				//记住游戏的名称，销量，排名即可
				if(curUseRecordIdx < recordList.Count &&  myRankTem.salas <= recordList[curUseRecordIdx].sale)
				{
					// A filler whose sales drop to or below the next unplaced record is replaced
					// by that record, which keeps the filler's rank; records therefore land in
					// sales order among the fillers.
					myRankTem.salas = recordList[curUseRecordIdx].sale;
					myRankTem.relation = recordList[curUseRecordIdx].relation;
					myRankTem.companyName = recordList[curUseRecordIdx].companyName;
					myRankTem.gameName = recordList[curUseRecordIdx].gameName;
					recordList[curUseRecordIdx].rank = myRankTem.rank;
					curUseRecordIdx = curUseRecordIdx + 1;
				}
				gameList.Add(myRankTem);
			}
			// Even fillers cycle through the names of templates 1 to 30, and their sales fall
			// linearly: 45 fillers with step 20 read 900, 880 … 20. Their grade is random from 0
			// to 3, since Random.Range on ints excludes the upper bound.
			for(int i = 0; i < newGameNum; i ++)
			{
				myRankTem = new Rank_Data.PlayerRankDayTemplate();
				temObj = MainScripts.GetDataBase.alternative[i%30 + 1];
				myRankTem.gameName = temObj.m_game;
				myRankTem.companyName = temObj.m_company;
				myRankTem.salas = (newGameNum - i) * pureSaleGame;

				if(myGameInfo.rank >= MAX_RANK_NUM || myGameInfo.rank > leastRank)
				{
					myRankTem.rank = leastRank + pureSaleY + (i + 2);
				}else
				{
					myRankTem.rank = leastRank + pureSaleY + (i + 1);
				}
				myRankTem.grade = (byte)Random.Range(0, 4);
				//记住游戏的名称，销量，排名即可
				if(curUseRecordIdx < recordList.Count && myRankTem.salas <= recordList[curUseRecordIdx].sale)
				{
					// Same record substitution as for the gap fillers.
					myRankTem.salas = recordList[curUseRecordIdx].sale;
					myRankTem.relation = recordList[curUseRecordIdx].relation;
					myRankTem.companyName = recordList[curUseRecordIdx].companyName;
					myRankTem.gameName = recordList[curUseRecordIdx].gameName;
					recordList[curUseRecordIdx].rank = myRankTem.rank;
					curUseRecordIdx = curUseRecordIdx + 1;
				}

				gameList.Add(myRankTem);
			}
			// Records whose rank is still -1 did not get one while merging. Each is looked up by
			// company, game and sales to copy its rank, and an error is logged if it is nowhere in
			// the list.
			List<CreateGame_Data.SaleRecordDatail> recordListTem = recordList.FindAll(delegate (CreateGame_Data.SaleRecordDatail item) { return item.rank == 
				                                                                           -1;});
			rankLen = gameList.Count;
			recordListTem.Sort(
				delegate(CreateGame_Data.SaleRecordDatail x,
				         CreateGame_Data.SaleRecordDatail y)
				{
					return x.sale.CompareTo(y.sale);
				}
			);
			if(recordListTem.Count > 0)
			{
				foreach(CreateGame_Data.SaleRecordDatail item in recordListTem)
				{
					saleRecord = item;
					myRankTem = gameList.Find(delegate(Rank_Data.PlayerRankDayTemplate gamaitem) {
						                                     return gamaitem.companyName == saleRecord.companyName && 
							                                     		gamaitem.gameName == saleRecord.gameName &&
																		gamaitem.salas == saleRecord.sale;}
					                                     );
					if(myRankTem != null)
					{
						saleRecord.rank = myRankTem.rank;
					}else
					{
						Debug.LogError("没名没份的家伙rDatail.companyName ：" + saleRecord.companyName + "rDatail.gameName:" + saleRecord.gameName);
					}
				}
			}

			// Fills 50 rows with the last 50 list entries, lowest last. Row i sits at base y - (i
			// - 48) × 66, so row 48 is on the template's y, row 49 one row below and the rest
			// stacked above. Rows from an earlier run keep their positions. Entries with an index
			// above 50 show "...", and the top three get a medal icon. A row's name stores the
			// entry's rank, which the final shift reads back.
			GameObject clearObj = null;
			for(int i = 0; i < MAX_RANK_NUM; i++)
			{
				if(i < m_ClearList.Count)
				{
					clearObj = m_ClearList[i];
				}else
				{
					clearObj = GameObject.Instantiate(rankObj);
					clearObj.transform.parent = rankObj.transform.parent;
					clearObj.transform.localPosition = new Vector3(itemStartX, -(i - MAX_RANK_NUM + 2) * ITEM_HEIGHT + rankObj.transform.localPosition.y, 0);
					clearObj.transform.localScale = Vector3.one;
					m_ItemYList.Add(-(i - MAX_RANK_NUM + 2) * ITEM_HEIGHT + rankObj.transform.localPosition.y);
					m_ClearList.Add(clearObj);
				}
				clearObj.SetActive(true);
				myRankTem = gameList[maxGameNum - MAX_RANK_NUM + i];
				if(maxGameNum - MAX_RANK_NUM + i > MAX_RANK_NUM)
				{
					clearObj.transform.FindChild("rank").GetComponent<UILabel>().text = "...";
					clearObj.transform.FindChild("rankIcon").gameObject.SetActive(false);
				}else
				{
					clearObj.transform.FindChild("rank").GetComponent<UILabel>().text = 
						(maxGameNum - MAX_RANK_NUM + i + 1) + "";
					if(maxGameNum - MAX_RANK_NUM + i >= 3)
					{
						clearObj.transform.FindChild("rankIcon").gameObject.SetActive(false);
					}else
					{
						clearObj.transform.FindChild("rankIcon").GetComponent<UISprite>().spriteName = 
							"7_icon_no." + (maxGameNum - MAX_RANK_NUM + i + 1);
						clearObj.transform.FindChild("rankIcon").gameObject.SetActive(true);
					}
				}
				// Records (relation > 0) use the highlighted frame, and first place gets its own
				// number frame on top of that.
				if(myRankTem.relation > 0)
				{
					clearObj.transform.FindChild("bg").GetComponent<UISprite>().spriteName = "y_frame_title3";
					clearObj.transform.FindChild("taoBg").GetComponent<UISprite>().spriteName = "y_frame_number2a";
				}else
				{
					clearObj.transform.FindChild("bg").GetComponent<UISprite>().spriteName = "y_frame_title1";
					clearObj.transform.FindChild("taoBg").GetComponent<UISprite>().spriteName = "y_frame_number2";
				}
				if(maxGameNum - MAX_RANK_NUM + i + 1 == 1)
				{
					clearObj.transform.FindChild("taoBg").GetComponent<UISprite>().spriteName = "y_frame_number3a";
				}
				clearObj.transform.FindChild("gameName").GetComponent<UILabel>().text = myRankTem.gameName + 
							"(" + myRankTem.companyName + ")";
				clearObj.transform.FindChild("taoNum").GetComponent<UILabel>().text = myRankTem.salas.ToString();
				clearObj.transform.FindChild("grade").GetComponent<UILabel>().text = GradeToStr(myRankTem.grade);
				clearObj.name = myRankTem.rank + "";
			}

			// The player's row floats over the list at a fixed y, starting at 0 sales and "...";
			// it stays put while the other rows scroll past it.
			myGame = m_SaleGamePane.transform.Find("contents/SaleGameListPanel/MySaleGameItem").gameObject;
			myGame.transform.localPosition = new Vector3(MY_ITEM_X, -147.3633f, -1f);
			myGame.transform.localScale = Vector3.one;
			myGame.transform.FindChild("rank").GetComponent<UILabel>().text = "...";
			myGame.transform.FindChild("rank").gameObject.SetActive(true);
			myGame.transform.FindChild("rankIcon").gameObject.SetActive(false);
			myGame.transform.FindChild("gameName").GetComponent<UILabel>().text = 
				ClientSocketData.createGameData.newGameDataManager.curGameName + 
					"(" + MainScripts.playDataManage.company.companyInfo.m_CompanyName + ")";
			int grad = (int)MainScripts.GetAnchor.GetComponent<SelectChannelHandle>().m_channelGrade;
			myGame.transform.FindChild("grade").GetComponent<UILabel>().text = GradeToStr(grad);
			myGame.transform.FindChild("taoNum").GetComponent<UILabel>().text = "0";
			myGame.name = "0";

			myGame.transform.FindChild("bg").GetComponent<UISprite>().spriteName = "y_frame_title3";
			myGame.transform.FindChild("taoBg").GetComponent<UISprite>().spriteName = "y_frame_number2a";
			myGame.SetActive(true);
			if(tweenHeight == null)
			{
				tweenHeight = myGame.transform.FindChild("tween").GetComponent<TweenHeight>();
			}
			taoNum = myGame.transform.FindChild("taoNum").GetComponent<UILabel>();
			picNum = m_SaleGamePane.transform.Find("contents/xiaoshoue/moneyTxt/picNum").gameObject;
			nextTaoNum = m_SaleGamePane.transform.Find("contents/NextRecordItem/taoNum").GetComponent<UILabel>();
			// Promotion styles 1 and 2 each have their own icon; every other value uses the third
			// one.
			if(ClientSocketData.createGameData.newGameDataManager.isNeedPopularizeStyle == 1)
			{
				m_SaleGamePane.transform.FindChild("contents/Rockets/styleIcon").GetComponent<UISprite>().spriteName = "y-mt";
			}else
			if(ClientSocketData.createGameData.newGameDataManager.isNeedPopularizeStyle == 2)
			{
				m_SaleGamePane.transform.FindChild("contents/Rockets/styleIcon").GetComponent<UISprite>().spriteName = "y-hd";
			}else
			{
				m_SaleGamePane.transform.FindChild("contents/Rockets/styleIcon").GetComponent<UISprite>().spriteName = "y-dy";
			}
			moneyPicList = ToolSet.setTextNumToPictureQuickly(m_SaleGamePane.transform.Find("contents/xiaoshoue/moneyTxt/picNum").gameObject, 
			                                                  "0", 
			                                                  moneyPicList);
			// Scroll position and one-shot flags are reset here so a fresh run starts at step 0.
			curUseIdx = maxGameNum - MAX_RANK_NUM - 1;
			yetMoveIdx = 0;
			//第几个游戏展示完毕时，开启推广展示
			if(ClientSocketData.createGameData.newGameDataManager.isNeedPopularizeStyle > 0)
			{
				// With a promotion style the scroll pauses at step 10. Steps take 0.2 s before the
				// pause and 0.075 s after it, and each slowed step adds 0.045 s ((0.3 - 0.075) /
				// 5).
				showOpularizeIdx = 10;
				itemMoveTime1 = 0.2f;
				itemMoveTime2 = 0.075f;
				itemMoveTime3 = (0.3f - itemMoveTime2) / 5f;
			}else
			{
				// Without one, steps take 1/9 s, and each slowed step adds about 0.026 s ((0.5 -
				// 1/9) / 15).
				showOpularizeIdx = 45;
				itemMoveTime1 = 0.11111111f;
				itemMoveTime3 = 0.5f;
				itemMoveTime2 = (itemMoveTime3 - itemMoveTime1) / 15f;
			}

			// Steps after the remaining-sales point take 0.15 s.
			itemMoveTime4 = 0.15f;
			continueType = 0;
			slowTime = 0;
			yetMoveIdx = 0;
			isShowEvent = false;
			isShowReport = true;
			isShowOpularize = false;
			isShowFans = false;
			// The next record to beat is the last, lowest one in recordList. Above 50 its rank
			// shows "...". Ranks 4 to 50 show as text, minus one when below the player's rank,
			// because that rank was counted among them. Top ranks set the icon sprite name to the
			// number. Without records the panel is hidden.
			if(hasNextRecord && recordList != null && recordList.Count > 0)
			{
				curUseRecordIdx = recordList.Count - 1;
				m_SaleGamePane.transform.Find("contents/NextRecordItem").gameObject.SetActive(true);
				m_SaleGamePane.transform.Find("contents/NewRecordTxt").gameObject.SetActive(false);
				if(recordList[curUseRecordIdx].rank > MAX_RANK_NUM || 
				   (recordList[curUseRecordIdx].rank > myGameInfo.rank && recordList[curUseRecordIdx].rank > 51))
				{
					m_SaleGamePane.transform.Find("contents/NextRecordItem/rank").GetComponent<UILabel>().text = "...";
					m_SaleGamePane.transform.Find("contents/NextRecordItem/rank").gameObject.SetActive(true);
					m_SaleGamePane.transform.Find("contents/NextRecordItem/rankIcon").gameObject.SetActive(false);
				}else
				if(recordList[curUseRecordIdx].rank > 3 || 
				   (recordList[curUseRecordIdx].rank > myGameInfo.rank && recordList[curUseRecordIdx].rank > 4))
				{
					if(recordList[curUseRecordIdx].rank > myGameInfo.rank)
					{
						m_SaleGamePane.transform.Find("contents/NextRecordItem/rank").GetComponent<UILabel>().text = 
							(recordList[curUseRecordIdx].rank - 1) + "";
					}else
					{
						m_SaleGamePane.transform.Find("contents/NextRecordItem/rank").GetComponent<UILabel>().text = recordList[curUseRecordIdx].rank + "";
					}
					m_SaleGamePane.transform.Find("contents/NextRecordItem/rank").gameObject.SetActive(true);
					m_SaleGamePane.transform.Find("contents/NextRecordItem/rankIcon").gameObject.SetActive(false);
				}else
				{
					if(recordList[curUseRecordIdx].rank > myGameInfo.rank)
					{
						m_SaleGamePane.transform.Find("contents/NextRecordItem/rankIcon").GetComponent<UISprite>().spriteName = 
							(recordList[curUseRecordIdx].rank - 1) + "";
					}else
					{
						m_SaleGamePane.transform.Find("contents/NextRecordItem/rankIcon").GetComponent<UISprite>().spriteName = 
							recordList[curUseRecordIdx].rank + "";
					}
					m_SaleGamePane.transform.Find("contents/NextRecordItem/rank").gameObject.SetActive(false);
					m_SaleGamePane.transform.Find("contents/NextRecordItem/rankIcon").gameObject.SetActive(true);
				}
				m_SaleGamePane.transform.Find("contents/NextRecordItem/gameName").GetComponent<UILabel>().text = 
					recordList[curUseRecordIdx].gameName + 
						"(" + recordList[curUseRecordIdx].companyName + ")";
				m_SaleGamePane.transform.Find("contents/NextRecordItem/taoNum").GetComponent<UILabel>().text = 
					recordList[curUseRecordIdx].sale.ToString();
			}else
			{
				curUseRecordIdx = -1;
				m_SaleGamePane.transform.Find("contents/NextRecordItem").gameObject.SetActive(false);
				m_SaleGamePane.transform.Find("contents/NewRecordTxt").gameObject.SetActive(false);
			}

			isNewRecord = false;
			m_effList.Clear();
			// First index whose sales are at or below the remaining sales; if none qualifies,
			// pureSaleRank keeps its earlier value.
			for(int i = 0; i < gameList.Count; i ++)
			{
				if(pureSaleNum >= gameList[i].salas)
				{
					pureSaleRank = i;
					break;
				}
			}
			// Started by name so SaleGamePanelCloseClickHandle can stop it with
			// StopCoroutine("playRiseEffect").
			StartCoroutine("playRiseEffect");
		}
	}

	/// <summary>
	/// Why playRiseEffect stopped: 0 means running or finished, 1 the promotion pause, 2 an event
	/// during the scroll and 3 an event after it. continueShowSales resumes only for a non-zero
	/// value, and with 3 the resumed run skips straight to the gold count and profit button.
	/// </summary>
	int continueType;
	/// <summary>
	/// Resumes the scroll after the popup that paused it closes.
	/// </summary>
	public void continueShowSales()
	{
		if(m_SaleGamePane != null && continueType > 0)
		{
			StartCoroutine("playRiseEffect");
		}
	}
	/// <summary>
	/// Sets the event threshold. initViewData also reads it when choosing the fan source, so a
	/// value set after the pane opens affects only the pause.
	/// </summary>
	public void showSaleEvent(int theSale)
	{
		saleEventNum = theSale;
	}

	GameObject eff;
	/// <summary>
	/// One call runs from yetMoveIdx to the end or to the next pause. Each step picks a step time,
	/// tweens the player's counter to the passed entry's sales and moves every row down one slot,
	/// wrapping the lowest. After the wait it updates the records and the player's rank. When the
	/// steps end it places the player, shows the bonus pane if still due and starts the gold count.
	/// </summary>
	IEnumerator playRiseEffect()
	{
		if(continueType == 3)
		{
			MainScripts.GetScencRoot.GetComponent<ScencShow>().SetCurvePos(
				m_SaleGamePane.transform.Find("contents/xiaoshoue/Panel/icon").gameObject, 
					m_SaleGamePane, 6);
			yield return new WaitForSeconds(0.9f);
			StartCoroutine(MainScripts.GetAnchor.GetComponent<MainViewHandle>()
			               .changeGoldEveryTime(saleMoney));
			m_SaleGamePane.transform.Find("contents/GameProfitBtn").gameObject.SetActive(true);
			yield break;
		}
		// All steps done and no final event pending: nothing is left to resume.
		if(yetMoveIdx >= MOVE_GAME_NUM + moveGameNum2 - 1)
		{
			yield break;
		}
		GameObject ooNow = null;
		// The report rocket effect is created once per run; initRankListHandle sets isShowReport
		// again.
		if(isShowReport && ClientSocketData.createGameData.newGameDataManager.isReport)
		{
			yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>()
			                            .DownLoadBundle("Effect/Object/", "effect1043", Resource_Type.Resource_Effect));
			if(myGame == null)
			{
				yield break;
			}
			GameObject effRockets = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>()
				.InstanceObject("effect1043", m_SaleGamePane.transform.FindChild("contents/Rockets1/styleIcon"),
				                Resource_Type.Resource_Effect, true);
			effRockets.transform.localPosition = new Vector3(0, -43, 0);
			m_effList.Add(effRockets);
			isShowReport = false;
		}
		if(ClientSocketData.createGameData.newGameDataManager.isReport)
		{
			m_SaleGamePane.transform.FindChild("contents/Rockets1").gameObject.SetActive(true);
		}
		// After resuming from the promotion pause, the second rocket and its effect are added;
		// while eff exists this is not repeated.
		if(yetMoveIdx > 0 && eff == null && continueType == 1)
		{
			if(ClientSocketData.createGameData.newGameDataManager.isReport)
			{
				m_SaleGamePane.transform.FindChild("contents/Rockets").localPosition = new Vector3(-187.332f, -21f, 0);
				m_SaleGamePane.transform.FindChild("contents/Rockets1").localPosition = new Vector3(179.9141f, -21f, 0);
			}
			yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>()
			                            .DownLoadBundle("Effect/Object/", "effect1043", Resource_Type.Resource_Effect));
			if(myGame == null)
			{
				yield break;
			}
			eff = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>()
				.InstanceObject("effect1043", m_SaleGamePane.transform.FindChild("contents/Rockets/styleIcon"),
				                Resource_Type.Resource_Effect, true);
			eff.transform.localPosition = new Vector3(0, -43, 0);
			m_effList.Add(eff);
			m_SaleGamePane.transform.FindChild("contents/Rockets").gameObject.SetActive(true);
		}
		continueType = 0;
		for(int i = yetMoveIdx; i < MOVE_GAME_NUM + moveGameNum2 - 1; i++)
		{
			yetMoveIdx = i;
			// Promotion pause: the flags are set before stopping so the resumed run passes this
			// step. Without a promotion style it only marks the point and goes on.
			if(!isShowOpularize && i == showOpularizeIdx)
			{
				continueType = 1;
				isShowOpularize = true;
				if(ClientSocketData.createGameData.newGameDataManager.isNeedPopularizeStyle > 0)
				{
					isShowAnimation = false;
					MainScripts.GetAnchor.GetComponent<PopularizeResultHandle>().OpenPopularizeResultHandle();
					m_SaleGamePane.transform.FindChild("contents/Rockets1").gameObject.SetActive(false);
					yield break;
				}
			}
			// Event pause once the counted sales reach the threshold; continueType 2 lets
			// continueShowSales resume from here.
			if(saleEventNum > 0 && nowGameSale >= saleEventNum && !isShowEvent)
			{
				continueType = 2;
				isShowEvent = true;
				isShowAnimation = false;
				StartCoroutine(MainScripts.GetAnchor.GetComponent<UIIncidentHandle>().OpenIncident(0f,
			                                                                                       UIIncidentHandle.incidentStage.flag3));
				yield break;
			}
			//出现额外销售的地方
			if(!isShowFans && i == gameList.Count - pureSaleRank)
			{
				// Bonus pane at the remaining-sales point. Afterwards the counter tweens from
				// nowGameSale to saleNum in 1 s and the label is set to saleNum.
				// SetAdditionPaneVisible sets isShowFans, so this runs once and later counter
				// tweens are skipped.
				if(m_SaleGamePane != null && myGame != null)
				{
					SetAdditionPaneVisible(true);
					yield return new WaitForSeconds(0.5f);

					m_SaleGamePane.transform.FindChild("contents/AdditionPane/saleContent").GetComponent<TweenScale>().enabled = true;
					m_SaleGamePane.transform.FindChild("contents/AdditionPane/saleContent").GetComponent<TweenScale>().PlayForward();
				}
				yield return new WaitForSeconds(2.8f);
				if(m_SaleGamePane != null && myGame != null)
				{
					SetAdditionPaneVisible(false);
					yield return new WaitForSeconds(0.4f);
					m_SaleGamePane.transform.FindChild("contents/AdditionPane").GetComponent<TweenAlpha>().enabled = true;
					myGame.transform.FindChild("tween").GetComponent<TweenHeight>().enabled = true;
					myGame.transform.FindChild("tween").GetComponent<TweenHeight>().ResetToBeginning();
					myGame.transform.FindChild("tween").GetComponent<TweenHeight>().from = nowGameSale;
					myGame.transform.FindChild("tween").GetComponent<TweenHeight>().to = saleNum;
					myGame.transform.FindChild("tween").GetComponent<TweenHeight>().duration = 1f;
					myGame.transform.FindChild("tween").GetComponent<TweenHeight>().PlayForward();
					isShowAnimation = true;
					yield return new WaitForSeconds(1.5f);
					myGame.transform.FindChild("taoNum").GetComponent<UILabel>().text = saleNum.ToString();
					m_SaleGamePane.transform.FindChild("contents/AdditionPane").gameObject.SetActive(false);
				}
			}
			// Step time before the remaining-sales point. With a promotion style, steps run at 0.2
			// s until the pause, then fast, and the last 15 before the point slow down while the
			// rocket effects are removed. Without one, the steps among those last 15 that come at
			// or after showOpularizeIdx slow down. After the point every step takes itemMoveTime4.
			if(i < gameList.Count - pureSaleRank)
			{
				if(ClientSocketData.createGameData.newGameDataManager.isNeedPopularizeStyle > 0)
				{
					if(!isShowOpularize)
					{
						everyMoveTime = itemMoveTime1;
					}else
					if(i < gameList.Count - pureSaleRank - 15)
					{
						isNeedRocket = true;
						everyMoveTime = itemMoveTime2;
					}else
					{
						isNeedRocket = false;
						//最后的游戏逐渐变慢展示
						everyMoveTime = itemMoveTime2 + slowTime * itemMoveTime3;
						slowTime++;
						if(m_effList != null && m_effList.Count > 0)
						{
							foreach(GameObject objOld in m_effList)
							{
								Destroy(objOld);
							}
							m_effList.Clear();
							ClientSocketData.createGameData.newGameDataManager.isReport = false;
							m_SaleGamePane.transform.FindChild("contents/Rockets1").gameObject.SetActive(false);
							m_SaleGamePane.transform.FindChild("contents/Rockets").gameObject.SetActive(false);
						}
					}
				}else
				{
					if(i < showOpularizeIdx)
					{
						everyMoveTime = itemMoveTime1;
					}else
					if(i >= gameList.Count - pureSaleRank - 15)
					{
						if(m_effList != null && m_effList.Count > 0)
						{
							foreach(GameObject objOld in m_effList)
							{
								Destroy(objOld);
							}
							m_effList.Clear();
							ClientSocketData.createGameData.newGameDataManager.isReport = false;
							m_SaleGamePane.transform.FindChild("contents/Rockets1").gameObject.SetActive(false);
							m_SaleGamePane.transform.FindChild("contents/Rockets").gameObject.SetActive(false);
						}
						//最后的游戏逐渐变慢展示
						everyMoveTime = itemMoveTime1 + slowTime * itemMoveTime2;
						slowTime++;
					}else
					{
						everyMoveTime = itemMoveTime1;
					}
				}
			}else
			{
				everyMoveTime = itemMoveTime4;
			}
			// nowGameSale is the sales of the entry passed at this step, gameList[maxGameNum - i].
			// Step 0 uses maxGameNum - 1 because maxGameNum equals the list length. With
			// maxGameNum 60, steps 0 and 1 both read index 59 and step 2 reads 58. The step just
			// before the point shows pureSaleNum, and the value never exceeds saleNum.
			oldGameSale = nowGameSale;
			if(i > 0)
			{
				nowGameSale = gameList[maxGameNum - i].salas;
			}else
			{
				nowGameSale = gameList[maxGameNum - (i + 1)].salas;
			}
			if(i == gameList.Count - pureSaleRank - 1)
			{
				nowGameSale = pureSaleNum;
			}
			if(nowGameSale > saleNum)
			{
				nowGameSale = saleNum;
			}
			if(!isShowFans)
			{
				myGame.transform.FindChild("tween").GetComponent<TweenHeight>().enabled = true;
				myGame.transform.FindChild("tween").GetComponent<TweenHeight>().ResetToBeginning();
				myGame.transform.FindChild("tween").GetComponent<TweenHeight>().from = oldGameSale;
				myGame.transform.FindChild("tween").GetComponent<TweenHeight>().to = nowGameSale;
				myGame.transform.FindChild("tween").GetComponent<TweenHeight>().duration = everyMoveTime;
				myGame.transform.FindChild("tween").GetComponent<TweenHeight>().PlayForward();
				isShowAnimation = true;
			}

			// Each step first snaps every row to its tracked y, so all rows start the step from
			// exact positions. Rows at or below ITEM_LAST_Y jump 2904 (44 rows × 66) above the
			// base without a tween and get gameList[curUseIdx] painted on. All other rows tween 66
			// down over everyMoveTime.
			for(int j = 0; j < MAX_RANK_NUM; j++)
			{
				ooNow = m_ClearList[j];
				ooNow.transform.localPosition = new Vector3(itemStartX, m_ItemYList[j] , 0);
				ooNow.transform.GetComponent<TweenPosition>().enabled = false;
				ooNow.transform.GetComponent<TweenPosition>().ResetToBeginning();
				ooNow.transform.GetComponent<TweenPosition>().enabled = false;
				ooNow.transform.localPosition = new Vector3(itemStartX, m_ItemYList[j] , 0);
				ooNow.transform.GetComponent<TweenPosition>().from = ooNow.transform.localPosition;
				ooNow.transform.GetComponent<TweenPosition>().duration = everyMoveTime;

				if(m_ItemYList[j] <= ITEM_LAST_Y)
				{
					ooNow.transform.GetComponent<TweenPosition>().to = new Vector3(itemStartX, 2904f + rankObj.transform.localPosition.y , 0);
					ooNow.transform.GetComponent<TweenPosition>().from = ooNow.transform.GetComponent<TweenPosition>().to;
					m_ItemYList[j] = 2904f + rankObj.transform.localPosition.y;
					ooNow.transform.localPosition = new Vector3(itemStartX, m_ItemYList[j] , 0);
					ooNow.transform.GetComponent<TweenPosition>().enabled = false;

					// Once curUseIdx goes below 0, a wrapped row keeps its old text.
					if(curUseIdx >= 0)//移动到底部的item，换成另外一个排名
					{
						info = gameList[curUseIdx];
						if(curUseIdx < MAX_RANK_NUM)
						{
							ooNow.transform.FindChild("rank").GetComponent<UILabel>().text = (curUseIdx + 1).ToString();
							if(curUseIdx >= 3)
							{
								ooNow.transform.FindChild("rankIcon").gameObject.SetActive(false);
							}else
							{
								ooNow.transform.FindChild("rankIcon").GetComponent<UISprite>().spriteName = "7_icon_no." + 
									(curUseIdx + 1);
								ooNow.transform.FindChild("rankIcon").gameObject.SetActive(true);
							}
						}else
						{
							ooNow.transform.FindChild("rank").GetComponent<UILabel>().text = "...";
							ooNow.transform.FindChild("rank").gameObject.SetActive(true);
							ooNow.transform.FindChild("rankIcon").gameObject.SetActive(false);
						}
						if(info.relation > 0)
						{
							ooNow.transform.FindChild("bg").GetComponent<UISprite>().spriteName = "y_frame_title3";
							ooNow.transform.FindChild("taoBg").GetComponent<UISprite>().spriteName = "y_frame_number2a";
						}else
						{
							ooNow.transform.FindChild("bg").GetComponent<UISprite>().spriteName = "y_frame_title1";
							ooNow.transform.FindChild("taoBg").GetComponent<UISprite>().spriteName = "y_frame_number2";
						}
						if(curUseIdx + 1 == 1)
						{
							ooNow.transform.FindChild("taoBg").GetComponent<UISprite>().spriteName = "y_frame_number3a";
						}
						ooNow.name = (curUseIdx + 1) + "";
						ooNow.transform.FindChild("gameName").GetComponent<UILabel>().text = 
							info.gameName + "(" + info.companyName + ")";
						ooNow.transform.FindChild("taoNum").GetComponent<UILabel>().text = 
							info.salas.ToString();
						ooNow.transform.FindChild("grade").GetComponent<UILabel>().text = 
							GradeToStr(info.grade);
						curUseIdx--;
					}
				}else
				{
					ooNow.transform.GetComponent<TweenPosition>().to = new Vector3(itemStartX, 
				                                                       m_ItemYList[j] - ITEM_HEIGHT, 0);
					m_ItemYList[j] = m_ItemYList[j] - ITEM_HEIGHT;
					ooNow.transform.GetComponent<TweenPosition>().PlayForward();
					ooNow.transform.GetComponent<TweenPosition>().enabled = true;
				}
			}
			// Every step except the last waits, writes the counter and checks the entry just
			// passed. If that entry is a record, each record with sales at or below it is removed,
			// and a sound and an effect play. The panel then moves to the next lowest record, or
			// to the player's own game when none remain, which sets isNewRecord.
			if(i < MOVE_GAME_NUM + moveGameNum2 - 2)
			{
				yield return new WaitForSeconds(everyWaitTime + everyMoveTime);
				isShowAnimation = false;
				if(myGame == null)
				{
					yield break;
				}
				if(!isShowFans)
				{
					myGame.transform.FindChild("taoNum").GetComponent<UILabel>().text = nowGameSale + "";
				}
				if((maxGameNum - (i + 1)) < gameList.Count && gameList.Count > 0 && gameList[maxGameNum - (i + 1)].relation > 0)
				{
					recordList.RemoveAll( delegate(CreateGame_Data.SaleRecordDatail item) {
									return item.sale <= gameList[maxGameNum - (i + 1)].salas;});
					MainScripts.musicManage.PlaySingleMusic(eMusicState.music1033);
					StartCoroutine(ShowSurpassEffect());
					if(recordList.Count > 0)
					{
						curUseRecordIdx = recordList.Count - 1;
						m_SaleGamePane.transform.Find("contents/NextRecordItem").gameObject.SetActive(true);
						m_SaleGamePane.transform.Find("contents/NewRecordTxt").gameObject.SetActive(false);
						if(recordList[curUseRecordIdx].rank > MAX_RANK_NUM || 
						   (recordList[curUseRecordIdx].rank > myGameInfo.rank && recordList[curUseRecordIdx].rank > 51))
						{
							m_SaleGamePane.transform.Find("contents/NextRecordItem/rank").GetComponent<UILabel>().text = "...";
							m_SaleGamePane.transform.Find("contents/NextRecordItem/rank").gameObject.SetActive(true);
							m_SaleGamePane.transform.Find("contents/NextRecordItem/rankIcon").gameObject.SetActive(false);
						}else
						if(recordList[curUseRecordIdx].rank > 3 || 
						   (recordList[curUseRecordIdx].rank > myGameInfo.rank && recordList[curUseRecordIdx].rank > 4))
						{
							if(recordList[curUseRecordIdx].rank > myGameInfo.rank)
							{
								m_SaleGamePane.transform.Find("contents/NextRecordItem/rank").GetComponent<UILabel>().text = 
									(recordList[curUseRecordIdx].rank - 1) + "";
							}else
							{
								m_SaleGamePane.transform.Find("contents/NextRecordItem/rank").GetComponent<UILabel>().text = recordList[curUseRecordIdx].rank + "";
							}
							m_SaleGamePane.transform.Find("contents/NextRecordItem/rank").gameObject.SetActive(true);
							m_SaleGamePane.transform.Find("contents/NextRecordItem/rankIcon").gameObject.SetActive(false);
						}else
						{
							if(recordList[curUseRecordIdx].rank > myGameInfo.rank)
							{
								m_SaleGamePane.transform.Find("contents/NextRecordItem/rankIcon").GetComponent<UISprite>().spriteName = 
									(recordList[curUseRecordIdx].rank - 1) + "";
							}else
							{
								m_SaleGamePane.transform.Find("contents/NextRecordItem/rankIcon").GetComponent<UISprite>().spriteName = 
									recordList[curUseRecordIdx].rank + "";
							}
							m_SaleGamePane.transform.Find("contents/NextRecordItem/rank").gameObject.SetActive(false);
							m_SaleGamePane.transform.Find("contents/NextRecordItem/rankIcon").gameObject.SetActive(true);
						}
						m_SaleGamePane.transform.Find("contents/NextRecordItem/gameName").GetComponent<UILabel>().text = 
							recordList[curUseRecordIdx].gameName + 
								"(" + recordList[curUseRecordIdx].companyName + ")";
						m_SaleGamePane.transform.Find("contents/NextRecordItem/taoNum").GetComponent<UILabel>().text = 
							recordList[curUseRecordIdx].sale.ToString();
					}else
					{
						isNewRecord = true;
						m_SaleGamePane.transform.Find("contents/NextRecordItem").gameObject.SetActive(true);
						m_SaleGamePane.transform.Find("contents/NewRecordTxt").gameObject.SetActive(true);
						m_SaleGamePane.transform.Find("contents/NextRecordItem/gameName").GetComponent<UILabel>().text = 
							myGameInfo.gameName + 
								"(" + myGameInfo.companyName + ")";
						m_SaleGamePane.transform.Find("contents/NextRecordItem/taoNum").GetComponent<UILabel>().text = 
							myGame.transform.FindChild("taoNum").GetComponent<UILabel>().text;
					}
				}
				// The player's shown rank is the passed entry's index + 1, or "..." from index 50
				// on. The medal shows when that entry's rank is below 3, and the panel follows
				// while isNewRecord is set.
				if((maxGameNum - (i + 1)) >= MAX_RANK_NUM)
				{
					myGame.transform.FindChild("rank").GetComponent<UILabel>().text = "...";
					myGame.transform.FindChild("rank").gameObject.SetActive(true);
					myGame.transform.FindChild("rankIcon").gameObject.SetActive(false);
					if(isNewRecord)
					{
						m_SaleGamePane.transform.Find("contents/NextRecordItem/rank").GetComponent<UILabel>().text = "...";
						m_SaleGamePane.transform.Find("contents/NextRecordItem/rank").gameObject.SetActive(true);
						m_SaleGamePane.transform.Find("contents/NextRecordItem/rankIcon").gameObject.SetActive(false);
					}
				}else
				{
					myGame.transform.FindChild("rank").GetComponent<UILabel>().text = (maxGameNum - (i + 1) + 1).ToString();
					if((gameList[maxGameNum - (i + 1)]).rank >= 3)
					{
						myGame.transform.FindChild("rankIcon").gameObject.SetActive(false);
						if(isNewRecord)
						{
							m_SaleGamePane.transform.Find("contents/NextRecordItem/rank").GetComponent<UILabel>().text = (maxGameNum - (i + 1) + 1).ToString();
							m_SaleGamePane.transform.Find("contents/NextRecordItem/rank").gameObject.SetActive(true);
							m_SaleGamePane.transform.Find("contents/NextRecordItem/rankIcon").gameObject.SetActive(false);
						}
					}else
					{
						myGame.transform.FindChild("rankIcon").GetComponent<UISprite>().spriteName = 
							"7_icon_no." + (maxGameNum - (i + 1) + 1).ToString();
						myGame.transform.FindChild("rankIcon").gameObject.SetActive(true);
						if((gameList[maxGameNum - (i + 1)]).rank == 1)
						{
							myGame.transform.FindChild("taoBg").GetComponent<UISprite>().spriteName = "y_frame_number3a";
						}
						if(isNewRecord)
						{
							m_SaleGamePane.transform.Find("contents/NextRecordItem/rank").GetComponent<UILabel>().text = (maxGameNum - (i + 1) + 1).ToString();
							m_SaleGamePane.transform.Find("contents/NextRecordItem/rank").gameObject.SetActive(true);
							m_SaleGamePane.transform.Find("contents/NextRecordItem/rankIcon").gameObject.SetActive(true);
							m_SaleGamePane.transform.Find("contents/NextRecordItem/rankIcon").GetComponent<UISprite>().spriteName = 
								"7_icon_no." + (maxGameNum - (i + 1) + 1).ToString();
							if((gameList[maxGameNum - (i + 1)]).rank == 1)
							{
								myGame.transform.FindChild("taoBg").GetComponent<UISprite>().spriteName = "y_frame_number3a";
							}
						}
					}
				}
			}else
			{
				// Last step: row tweens are stopped and a short pause follows.
				foreach(GameObject oo in m_ClearList)
				{
					oo.transform.GetComponent<TweenPosition>().enabled = false;
				}
				yield return new WaitForSeconds(0.2f);
			}
		}
		// First place: the bonus pane may show here. The player's row then moves up from -169.85
		// to -123.85 labelled 3, and its counter runs to gameList[1]'s sales.
		if(trueGameRank == 1)
		{
			if(!isShowFans && pureSaleIdx >= 2 && m_SaleGamePane != null && myGame != null)
			{
				SetAdditionPaneVisible(true);
				yield return new WaitForSeconds(0.5f);

				m_SaleGamePane.transform.FindChild("contents/AdditionPane/saleContent").GetComponent<TweenScale>().enabled = true;
				m_SaleGamePane.transform.FindChild("contents/AdditionPane/saleContent").GetComponent<TweenScale>().PlayForward();
				yield return new WaitForSeconds(2.8f);
				if(m_SaleGamePane != null && myGame != null)
				{
					SetAdditionPaneVisible(false);
					yield return new WaitForSeconds(0.4f);
					m_SaleGamePane.transform.FindChild("contents/AdditionPane").GetComponent<TweenAlpha>().enabled = true;
					myGame.transform.FindChild("tween").GetComponent<TweenHeight>().enabled = true;
					myGame.transform.FindChild("tween").GetComponent<TweenHeight>().ResetToBeginning();
					myGame.transform.FindChild("tween").GetComponent<TweenHeight>().from = nowGameSale;
					myGame.transform.FindChild("tween").GetComponent<TweenHeight>().to = saleNum;
					myGame.transform.FindChild("tween").GetComponent<TweenHeight>().duration = 1f;
					myGame.transform.FindChild("tween").GetComponent<TweenHeight>().PlayForward();
					isShowAnimation = true;
					yield return new WaitForSeconds(1.5f);
					myGame.transform.FindChild("taoNum").GetComponent<UILabel>().text = saleNum.ToString();
					m_SaleGamePane.transform.FindChild("contents/AdditionPane").gameObject.SetActive(false);
				}
			}
			myGame.transform.GetComponent<TweenPosition>().ResetToBeginning();
			myGame.transform.GetComponent<TweenPosition>().from = new Vector3(MY_ITEM_X,
			                                                                  -169.8516f, -1);
			myGame.transform.GetComponent<TweenPosition>().to = new Vector3(MY_ITEM_X, 
			                                                               -123.8516f, -1);
			myGame.transform.GetComponent<TweenPosition>().enabled = true;
			myGame.transform.GetComponent<TweenPosition>().PlayForward();
			myGame.transform.FindChild("rank").GetComponent<UILabel>().text = 3.ToString();
			myGame.transform.FindChild("rankIcon").GetComponent<UISprite>().spriteName = "7_icon_no." + (3).ToString();
			myGame.transform.FindChild("rankIcon").gameObject.SetActive(true);
			if(isNewRecord)
			{
				m_SaleGamePane.transform.Find("contents/NextRecordItem/rank").GetComponent<UILabel>().text = 3.ToString();
				m_SaleGamePane.transform.Find("contents/NextRecordItem/rank").gameObject.SetActive(true);
				m_SaleGamePane.transform.Find("contents/NextRecordItem/rankIcon").gameObject.SetActive(true);
				m_SaleGamePane.transform.Find("contents/NextRecordItem/rankIcon").GetComponent<UISprite>().spriteName = 
					"7_icon_no." + (3).ToString();
			}
			if(!isShowFans)
			{
				myGame.transform.FindChild("tween").GetComponent<TweenHeight>().enabled = true;
				myGame.transform.FindChild("tween").GetComponent<TweenHeight>().ResetToBeginning();
				myGame.transform.FindChild("tween").GetComponent<TweenHeight>().from = nowGameSale;
				nowGameSale = gameList[1].salas;
				myGame.transform.FindChild("tween").GetComponent<TweenHeight>().to = nowGameSale;
				myGame.transform.FindChild("tween").GetComponent<TweenHeight>().duration = 0.5f;
				myGame.transform.FindChild("tween").GetComponent<TweenHeight>().PlayForward();
				isShowAnimation = true;
			}
		}
		// Shows the bonus pane if it has not shown yet and the remaining sales fall short of the
		// entry below the player's slot, or there is no such entry.
		if(!isShowFans && m_SaleGamePane != null && myGame != null)
		{
			if(pureSaleNum < afterRankSale || afterRankSale == 0)
			{
				SetAdditionPaneVisible(true);
				yield return new WaitForSeconds(0.5f);
				
				m_SaleGamePane.transform.FindChild("contents/AdditionPane/saleContent").GetComponent<TweenScale>().enabled = true;
				m_SaleGamePane.transform.FindChild("contents/AdditionPane/saleContent").GetComponent<TweenScale>().PlayForward();
				yield return new WaitForSeconds(2.8f);
				if(m_SaleGamePane != null && myGame != null)
				{
					SetAdditionPaneVisible(false);
					yield return new WaitForSeconds(0.4f);
					m_SaleGamePane.transform.FindChild("contents/AdditionPane").GetComponent<TweenAlpha>().enabled = true;
					myGame.transform.FindChild("tween").GetComponent<TweenHeight>().enabled = true;
					myGame.transform.FindChild("tween").GetComponent<TweenHeight>().ResetToBeginning();
					myGame.transform.FindChild("tween").GetComponent<TweenHeight>().from = nowGameSale;
					myGame.transform.FindChild("tween").GetComponent<TweenHeight>().to = saleNum;
					myGame.transform.FindChild("tween").GetComponent<TweenHeight>().duration = 1f;
					myGame.transform.FindChild("tween").GetComponent<TweenHeight>().PlayForward();
					isShowAnimation = true;
				}
				yield return new WaitForSeconds(1.5f);
				myGame.transform.FindChild("taoNum").GetComponent<UILabel>().text = saleNum.ToString();
				m_SaleGamePane.transform.FindChild("contents/AdditionPane").gameObject.SetActive(false);
			}
		}
		// Final shift: rows whose tracked y is at or above the boundary (-100, or 110 for first
		// place) stay, and rows below it move down one row to open the player's slot. Each group
		// records its current and target y.
		float changeIdx = -100;
		if(trueGameRank == 1)
		{
			changeIdx = 110f;
		}else
		if(trueGameRank == 2)
		{
			changeIdx = -100f;
		}
		for(int i = 0; i < m_ClearList.Count; i++)
		{
			ooNow = m_ClearList[i];
			if(m_ItemYList[i] >= changeIdx)
			{
				m_UpAdjustList.Add(ooNow);
				m_NowUpItemYList.Add(ooNow.transform.localPosition.y);
				m_UpItemYList.Add(m_ItemYList[i]);
			}
			if(m_ItemYList[i] < changeIdx)
			{
				m_DownAdjustList.Add(ooNow);
				m_NowDownItemYList.Add(ooNow.transform.localPosition.y);
				m_DownItemYList.Add(m_ItemYList[i] - ITEM_HEIGHT);
			}
		}
		// Upper rows still short of their target tween up over 0.5 s, but the tween stays enabled
		// only when the gap is under 100. Rows already at or past their target snap to it.
		for(int i = 0; i < m_UpAdjustList.Count; i ++)
		{
			ooNow = m_UpAdjustList[i];
			if(m_NowUpItemYList[i] < m_UpItemYList[i])
			{
				ooNow.transform.localPosition = new Vector3(itemStartX, m_NowUpItemYList[i], 0);
				ooNow.transform.GetComponent<TweenPosition>().enabled = false;
				ooNow.transform.GetComponent<TweenPosition>().ResetToBeginning();
				ooNow.transform.GetComponent<TweenPosition>().enabled = false;
				ooNow.transform.localPosition = new Vector3(itemStartX, m_NowUpItemYList[i], 0);
				ooNow.transform.GetComponent<TweenPosition>().from = ooNow.transform.localPosition;
				ooNow.transform.GetComponent<TweenPosition>().to = new Vector3(itemStartX, m_UpItemYList[i], 0);
				ooNow.transform.GetComponent<TweenPosition>().duration = 0.5f;
				ooNow.transform.GetComponent<TweenPosition>().PlayForward();
				if(m_UpItemYList[i] > ooNow.transform.localPosition.y)
				{
					if((m_UpItemYList[i] - ooNow.transform.localPosition.y) < 100)
					{
						ooNow.transform.GetComponent<TweenPosition>().enabled = true;
					}else
					{
						ooNow.transform.GetComponent<TweenPosition>().enabled = false;
					}
				}else
				{
					ooNow.transform.GetComponent<TweenPosition>().enabled = false;
				}
			}else
			{
				ooNow.transform.localPosition = new Vector3(itemStartX, m_UpItemYList[i], 0);
			}
		}
		// Lower rows tween down 66 and their rank rises by one, read from the row name. Above 50
		// the label stays "...", above 3 it becomes name + 1, and a medal row moves to the next
		// medal, with rank 3 becoming a plain "4".
		for(int i = 0; i < m_DownAdjustList.Count; i ++)
		{
			ooNow = m_DownAdjustList[i];
			if(m_DownItemYList[i] < m_NowDownItemYList[i])
			{
				if(m_DownItemYList[i] < ooNow.transform.localPosition.y)
				{
					ooNow.transform.localPosition = new Vector3(itemStartX, m_NowDownItemYList[i], 0);
					ooNow.transform.GetComponent<TweenPosition>().enabled = false;
					ooNow.transform.GetComponent<TweenPosition>().ResetToBeginning();
					ooNow.transform.GetComponent<TweenPosition>().enabled = false;
					ooNow.transform.localPosition = new Vector3(itemStartX, m_NowDownItemYList[i], 0);
					ooNow.transform.GetComponent<TweenPosition>().from = ooNow.transform.localPosition;
					ooNow.transform.GetComponent<TweenPosition>().to = new Vector3(itemStartX, m_DownItemYList[i], 0);
					ooNow.transform.GetComponent<TweenPosition>().duration = 0.5f;
					ooNow.transform.GetComponent<TweenPosition>().PlayForward();
					ooNow.transform.GetComponent<TweenPosition>().enabled = true;
					if(int.Parse(ooNow.name) > MAX_RANK_NUM)
					{
						ooNow.transform.FindChild("rank").GetComponent<UILabel>().text = "...";
						ooNow.transform.FindChild("rank").gameObject.SetActive(true);
						ooNow.transform.FindChild("rankIcon").gameObject.SetActive(false);
						
					}else if(int.Parse(ooNow.name) > 3){
						ooNow.transform.FindChild("rank").GetComponent<UILabel>().text = 
							(int.Parse(ooNow.name) + 1) + "";
						ooNow.transform.FindChild("rank").gameObject.SetActive(true);
						ooNow.transform.FindChild("rankIcon").gameObject.SetActive(false);
					}else if(ooNow.transform.FindChild("rankIcon").gameObject.activeSelf)
					{
						ooNow.transform.FindChild("rank").GetComponent<UILabel>().text = 
							(int.Parse(ooNow.name) + 1) + "";
						//如果改动的游戏对象是第3名对象
						if(int.Parse(ooNow.name) == 3)
						{
							ooNow.transform.FindChild("rank").GetComponent<UILabel>().text = 
								(int.Parse(ooNow.name) + 1) + "";
							ooNow.transform.FindChild("rankIcon").gameObject.SetActive(false);
						}else{
							ooNow.transform.FindChild("rankIcon").GetComponent<UISprite>().spriteName = 
								"7_icon_no." + (int.Parse(ooNow.name) + 1) + "";
							ooNow.transform.FindChild("rankIcon").gameObject.SetActive(true);
						}
					}
				}else{
					ooNow.transform.localPosition = new Vector3(itemStartX, m_DownItemYList[i], 0);
				}
			}else{
				ooNow.transform.localPosition = new Vector3(itemStartX, m_DownItemYList[i], 0);
			}
		}

		// First and second place: the player's row slides to x 2 and into its final slot.
		if(trueGameRank < 3 && trueGameRank > 0)
		{
			myGame.transform.GetComponent<TweenPosition>().ResetToBeginning();
			if(trueGameRank == 1)
			{
				myGame.transform.GetComponent<TweenPosition>().from = new Vector3(MY_ITEM_X,
				                                                                  -123.8516f, -1);
				myGame.transform.GetComponent<TweenPosition>().to = new Vector3(2,
				                                                                -57.85156f, -1);
			}else{
				myGame.transform.GetComponent<TweenPosition>().from = new Vector3(MY_ITEM_X,
				                                                                  -169.8516f, -1);
				myGame.transform.FindChild("rank").GetComponent<UILabel>().text = 3.ToString();
				myGame.transform.GetComponent<TweenPosition>().to = new Vector3(2, 
				                                                                -123.8516f, -1);
			}
		}
		// The counter tweens to the remaining sales, since the bonus pane adds the rest
		// afterwards.
		myGame.transform.GetComponent<TweenPosition>().enabled = true;
		myGame.transform.GetComponent<TweenPosition>().PlayForward();
		if(!isShowFans)
		{
			myGame.transform.FindChild("tween").GetComponent<TweenHeight>().enabled = true;
			myGame.transform.FindChild("tween").GetComponent<TweenHeight>().ResetToBeginning();
			myGame.transform.FindChild("tween").GetComponent<TweenHeight>().from = nowGameSale;
			nowGameSale = pureSaleNum;
			myGame.transform.FindChild("tween").GetComponent<TweenHeight>().to = nowGameSale;
			myGame.transform.FindChild("tween").GetComponent<TweenHeight>().duration = 1;
			myGame.transform.FindChild("tween").GetComponent<TweenHeight>().PlayForward();
			isShowAnimation = true;
		}
		yield return new WaitForSeconds(0.5f);
		// Final rank on the player's row: "..." above 50 and a medal below 4, mirrored on the
		// panel while isNewRecord is set.
		if(myGameInfo != null)
		{
			if(myGameInfo.rank > MAX_RANK_NUM)
			{
				myGame.transform.FindChild("rank").GetComponent<UILabel>().text = "...";
				myGame.transform.FindChild("rank").gameObject.SetActive(true);
				myGame.transform.FindChild("rankIcon").gameObject.SetActive(false);
				if(isNewRecord)
				{
					m_SaleGamePane.transform.Find("contents/NextRecordItem/rank").GetComponent<UILabel>().text = "...";
					m_SaleGamePane.transform.Find("contents/NextRecordItem/rank").gameObject.SetActive(true);
					m_SaleGamePane.transform.Find("contents/NextRecordItem/rankIcon").gameObject.SetActive(false);
				}
			}else{
				myGame.transform.FindChild("rank").GetComponent<UILabel>().text = 
					myGameInfo.rank + "";
				myGame.transform.FindChild("rank").gameObject.SetActive(true);
				if(myGameInfo.rank < 4)
				{
					myGame.transform.FindChild("rankIcon").GetComponent<UISprite>().spriteName = 
						"7_icon_no." + myGameInfo.rank + "";
					myGame.transform.FindChild("rankIcon").gameObject.SetActive(true);
					if(isNewRecord)
					{
						m_SaleGamePane.transform.Find("contents/NextRecordItem/rank").GetComponent<UILabel>().text = myGameInfo.rank.ToString();
						m_SaleGamePane.transform.Find("contents/NextRecordItem/rank").gameObject.SetActive(true);
						m_SaleGamePane.transform.Find("contents/NextRecordItem/rankIcon").gameObject.SetActive(true);
						m_SaleGamePane.transform.Find("contents/NextRecordItem/rankIcon").GetComponent<UISprite>().spriteName = 
							"7_icon_no." + myGameInfo.rank.ToString();
					}
				}
			}
		}
		yield return new WaitForSeconds(0.5f);
		// Last chance for the bonus pane; after it the counter and the money (saleNum × 5) are set
		// to their totals.
		if(m_SaleGamePane != null)
		{
			if(!isShowFans)
			{
				SetAdditionPaneVisible(true);
				yield return new WaitForSeconds(0.5f);
				
				m_SaleGamePane.transform.FindChild("contents/AdditionPane/saleContent").GetComponent<TweenScale>().enabled = true;
				m_SaleGamePane.transform.FindChild("contents/AdditionPane/saleContent").GetComponent<TweenScale>().PlayForward();
				yield return new WaitForSeconds(2.8f);
				if(m_SaleGamePane != null && myGame != null)
				{
					SetAdditionPaneVisible(false);
					yield return new WaitForSeconds(0.4f);
					m_SaleGamePane.transform.FindChild("contents/AdditionPane").GetComponent<TweenAlpha>().enabled = true;
					myGame.transform.FindChild("tween").GetComponent<TweenHeight>().enabled = true;
					myGame.transform.FindChild("tween").GetComponent<TweenHeight>().ResetToBeginning();
					myGame.transform.FindChild("tween").GetComponent<TweenHeight>().from = nowGameSale;
					myGame.transform.FindChild("tween").GetComponent<TweenHeight>().to = saleNum;
					myGame.transform.FindChild("tween").GetComponent<TweenHeight>().duration = 1f;
					myGame.transform.FindChild("tween").GetComponent<TweenHeight>().PlayForward();
					isShowAnimation = true;
				}
				yield return new WaitForSeconds(1.5f);
				m_SaleGamePane.transform.FindChild("contents/AdditionPane").gameObject.SetActive(false);
			}
			myGame.transform.FindChild("taoNum").GetComponent<UILabel>().text = saleNum.ToString();
			moneyPicList = ToolSet.setTextNumToPictureQuickly(
				m_SaleGamePane.transform.Find("contents/xiaoshoue/moneyTxt/picNum").gameObject, 
				(saleNum * RATIO_SALE_NUM).ToString(), 
				moneyPicList);
			// The player's entry goes back into gameList at rank - 1, and rows are repainted from
			// gameList[0..lastLen-1] at base y - (i - idxY) × 66. This puts index rank - 2 on the
			// base y and the player one row below it; rank 10, for example, gives idxY 8 and 50
			// rows. From rank 48 on, rank + 2 rows are needed, so the pool grows with new clones.
			if(myGameInfo != null)
			{
				// Collects the target y values inside the visible band plus the player's row,
				// sorted from top to bottom.
				m_ItemYList.Clear();
				foreach(float valueY in m_UpItemYList)
				{
					if(valueY < ITEM_FIRST_Y && valueY > ITEM_LAST_Y)
					{
						m_ItemYList.Add(valueY);
					}
				}
				foreach(float valueY in m_DownItemYList)
				{
					if(valueY < ITEM_FIRST_Y && valueY > ITEM_LAST_Y)
					{
						m_ItemYList.Add(valueY);
					}
				}
				m_ItemYList.Add(myGame.transform.localPosition.y);

				m_ItemYList.Sort();
				m_ItemYList.Reverse();
				gameList.Insert(myGameInfo.rank - 1, myGameInfo);
				int idxY = 0;
				int lastLen = 0;
				int fixY = 0;
				if(myGameInfo.rank >= 3)
				{
					idxY = myGameInfo.rank - 2;
					if(myGameInfo.rank >= 48)
					{
						lastLen = myGameInfo.rank + 2;
						fixY = lastLen - 5;
					}else
					{
						lastLen = MAX_RANK_NUM;
						fixY = lastLen - (MAX_RANK_NUM - myGameInfo.rank  + 3);
					}
				}else
				{
					idxY = 0;
					lastLen = MAX_RANK_NUM;
					fixY = 0;
				}
				for(int i = 0; i < lastLen; i++)
				{
					if(i >= m_ClearList.Count)
					{
						ooNow = GameObject.Instantiate(rankObj);
						ooNow.transform.parent = rankObj.transform.parent;
						ooNow.transform.localScale = Vector3.one;
						ooNow.SetActive(true);
						m_ClearList.Add(ooNow);
					}else
					{
						ooNow = m_ClearList[i];
					}
					ooNow.name = i.ToString();
					info = gameList[i];
					ooNow.transform.GetComponent<TweenPosition>().enabled = false;
					ooNow.transform.GetComponent<BoxCollider>().enabled = true;
					ooNow.transform.localPosition = new Vector3(itemStartX,
					                                               -(i - idxY) * ITEM_HEIGHT + rankObj.transform.localPosition.y, 0);
					if(info.rank - 1 < MAX_RANK_NUM)
					{
						ooNow.transform.FindChild("rank").GetComponent<UILabel>().text = info.rank.ToString();
						if(info.rank > 3)
						{
							ooNow.transform.FindChild("rankIcon").gameObject.SetActive(false);
						}else
						{
							ooNow.transform.FindChild("rankIcon").GetComponent<UISprite>().spriteName = 
								"7_icon_no." + info.rank;
							ooNow.transform.FindChild("rankIcon").gameObject.SetActive(true);
						}
					}else
					{
						ooNow.transform.FindChild("rank").GetComponent<UILabel>().text = "...";
						ooNow.transform.FindChild("rank").gameObject.SetActive(true);
						ooNow.transform.FindChild("rankIcon").gameObject.SetActive(false);
					}
					if(info != null)
					{
						ooNow.transform.FindChild("gameName").GetComponent<UILabel>().text = 
							info.gameName + "(" + info.companyName + ")";
						ooNow.transform.FindChild("taoNum").GetComponent<UILabel>().text = 
							info.salas.ToString();
					}else
					{
						Debug.LogError("数组i:" + i + "\n gameList.Count 的个数:" + gameList.Count);
					}
					// The player's entry gets the highlighted frame, yellow text and font size 26.
					if(info.rank == myGameInfo.rank && info.gameName == myGameInfo.gameName && 
					   info.companyName == myGameInfo.companyName)
					{
						ooNow.transform.FindChild("bg").GetComponent<UISprite>().spriteName = "y_frame_title3";
						ooNow.transform.FindChild("taoBg").GetComponent<UISprite>().spriteName = "y_frame_number2a";
						ooNow.transform.FindChild("rank").GetComponent<UILabel>().fontSize = 26;
						ooNow.transform.FindChild("taoNum").GetComponent<UILabel>().fontSize = 26;
						ooNow.transform.FindChild("taoStatic").GetComponent<UILabel>().fontSize = 26;
						ooNow.transform.FindChild("rank").GetComponent<UILabel>().color = new Color(1, 1, 0, 1);
						ooNow.transform.FindChild("taoNum").GetComponent<UILabel>().color = new Color(1, 1, 0, 1);
						ooNow.transform.FindChild("taoStatic").GetComponent<UILabel>().color =new Color(1, 1, 0, 1);
						ooNow.transform.FindChild("gameName").GetComponent<UILabel>().fontSize = 26;
						ooNow.transform.FindChild("gameName").GetComponent<UILabel>().text = info.gameName + 
							"(" + info.companyName + ")";
						ooNow.transform.FindChild("grade").GetComponent<UILabel>().text = GradeToStr(info.grade);
					}else if (info.relation > 0)
					{
						ooNow.transform.FindChild("bg").GetComponent<UISprite>().spriteName = "y_frame_title3";
						ooNow.transform.FindChild("taoBg").GetComponent<UISprite>().spriteName = "y_frame_number2a";
					}else
					{
						ooNow.transform.FindChild("bg").GetComponent<UISprite>().spriteName = "y_frame_title1";
						ooNow.transform.FindChild("taoBg").GetComponent<UISprite>().spriteName = "y_frame_number2";
					}

					if(info.rank == 1)
					{
						ooNow.transform.FindChild("taoBg").GetComponent<UISprite>().spriteName = "y_frame_number3a";
					}
				}
				// The floating row is hidden, because the player's entry is now drawn in the list.
				myGame.SetActive(false);
				if(isNewRecord && myGameInfo.rank < 51)
				{
					m_SaleGamePane.transform.Find("contents/NextRecordItem/rank").GetComponent<UILabel>().text = myGameInfo.rank.ToString();
					if(myGameInfo.rank < 4)
					{
						m_SaleGamePane.transform.Find("contents/NextRecordItem/rankIcon").GetComponent<UISprite>().spriteName = 
							"7_icon_no." + myGameInfo.rank;
						m_SaleGamePane.transform.Find("contents/NextRecordItem/rankIcon").gameObject.SetActive(true);
					}
					if(myGameInfo.rank == 1)
					{
						myGame.transform.FindChild("taoBg").GetComponent<UISprite>().spriteName = "y_frame_number3a";
					}
				}
			}
			yield return new WaitForSeconds(0.55f);
			// Event reached by the final total: pause with continueType 3.
			if(saleEventNum > 0 && saleNum >= saleEventNum && !isShowEvent)
			{
				continueType = 3;
				isShowEvent = true;
				isShowAnimation = false;
				StartCoroutine(MainScripts.GetAnchor.GetComponent<UIIncidentHandle>().OpenIncident(0f,
			                                                                                       UIIncidentHandle.incidentStage.flag3));
				yield break;
			}
			// The gold icon flies along a curve; after 0.9 s the gold total counts up and the
			// profit button appears.
			MainScripts.GetScencRoot.GetComponent<ScencShow>().SetCurvePos(
				m_SaleGamePane.transform.Find("contents/xiaoshoue/Panel/icon").gameObject, 
				              		m_SaleGamePane, 6);
			yield return new WaitForSeconds(0.9f);
			StartCoroutine(MainScripts.GetAnchor.GetComponent<MainViewHandle>()
			                         .changeGoldEveryTime(saleMoney));
			m_SaleGamePane.transform.Find("contents/GameProfitBtn").gameObject.SetActive(true);
		}
		yield break;
	}
	/// <summary>
	/// Showing sets isShowFans, stops the Update mirroring and freezes the counter at nowGameSale.
	/// It then fills in the fan and engine numbers and slides the pane from y 500 to above the
	/// player's row (260 units for first place, 200 otherwise). Hiding starts the move and fade
	/// tweens of the two numbers.
	/// </summary>
	void SetAdditionPaneVisible(bool isVisible)
	{
		if(m_SaleGamePane != null)
		{
			if(isVisible)
			{
				isShowFans = true;
				isShowAnimation = false;
				myGame.transform.FindChild("taoNum").GetComponent<UILabel>().text = nowGameSale + "";
				m_SaleGamePane.transform.FindChild("contents/AdditionPane").gameObject.SetActive(true);
				m_SaleGamePane.transform.FindChild("contents/AdditionPane/saleContent/fansNum").GetComponent<UILabel>().text = fansSaleNum + "";
				m_SaleGamePane.transform.FindChild("contents/AdditionPane/saleContent/yinqingNum").GetComponent<UILabel>().text = engineSaleNum + "";
				m_SaleGamePane.transform.FindChild("contents/AdditionPane").GetComponent<TweenPosition>().enabled = true;
				m_SaleGamePane.transform.FindChild("contents/AdditionPane").GetComponent<TweenPosition>().from = new Vector3(0, 500, 0);
				if(trueGameRank == 1)
				{
					m_SaleGamePane.transform.FindChild("contents/AdditionPane").GetComponent<TweenPosition>().to = new Vector3(
						0, myGame.transform.transform.localPosition.y + 260, 0);
				}else
				{
					m_SaleGamePane.transform.FindChild("contents/AdditionPane").GetComponent<TweenPosition>().to = new Vector3(
						0, myGame.transform.transform.localPosition.y + 200, 0);
				}
			}else
			{
				m_SaleGamePane.transform.FindChild("contents/AdditionPane/saleContent/fansNum").GetComponent<TweenPosition>().enabled = true;
				m_SaleGamePane.transform.FindChild("contents/AdditionPane/saleContent/yinqingNum").GetComponent<TweenPosition>().enabled = true;
				m_SaleGamePane.transform.FindChild("contents/AdditionPane/saleContent/fansNum").GetComponent<TweenAlpha>().enabled = true;
				m_SaleGamePane.transform.FindChild("contents/AdditionPane/saleContent/yinqingNum").GetComponent<TweenAlpha>().enabled = true;
			}
		}
	}
	/// <summary>
	/// Overtake effect at a fixed spot on the pane; skipped if the pane is gone.
	/// </summary>
	IEnumerator ShowSurpassEffect()
	{
		if(m_SaleGamePane == null)
		{
			yield break;
		}
		yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>()
		                            .DownLoadBundle("Effect/Object/", "effect1053", Resource_Type.Resource_Effect));
		GameObject m_Effect = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>()
			.InstanceObject("effect1053", m_SaleGamePane.transform, 
			                Resource_Type.Resource_Effect, true);
		m_Effect.transform.localPosition = new Vector3(-417, 120, 0);
	}

	/// <summary>
	/// Called when ranking data arrives. It builds at once if the pane is open; otherwise the flag
	/// makes initViewData build once the pane opens.
	/// </summary>
	public void FreshGameSaleRankHandle()
	{
		isHasData = true;
		initRankListHandle();
	}

	/// <summary>
	/// The profit button closes the pane.
	/// </summary>
	void GameProfitBtnClickHandle()
	{
		SaleGamePanelCloseClickHandle();
	}

	/// <summary>
	/// Stops the scroll, resets this run's state, destroys the pooled rows and the pane, and opens
	/// ResultSalesHandle.
	/// </summary>
	void SaleGamePanelCloseClickHandle()
	{
		StopCoroutine("playRiseEffect");
		ClientSocketData.createGameData.newGameDataManager.isMakeGame = false;
			MainScripts.GetAnchor.GetComponent<MainViewHandle>().setMainButtomBarVisible(true);
			MainScripts.GetAnchor.GetComponent<ResultSalesHandle>().OpenResultSalesHandle();
			saleEventNum = 0;
			continueType = 0;
			isNewRecord = false;
			isShowEvent = false;
			isShowReport = false;
			isShowOpularize = false;
			isShowAnimation = false;
			isShowFans = false;
			isNeedRocket = false;
			isHasData = false;
			trueGameRank = 0;
			nowGameSale = 0;
			oldGameSale = 0;
			recordList.Clear();
			saleNum = 0;
			saleMoney = 0;
			hasNextRecord = false;
			if(m_ClearList != null)
			{
				foreach(GameObject item in m_ClearList)
				{
					Destroy(item);
				}
				m_ClearList.Clear();
			}
			if(m_UpAdjustList != null)
			{
				foreach(GameObject item in m_UpAdjustList)
				{
					Destroy(item);
				}
				m_UpAdjustList.Clear();
			}
			if(m_DownAdjustList != null)
			{
				foreach(GameObject item in m_DownAdjustList)
				{
					Destroy(item);
				}
				m_DownAdjustList.Clear();
			}
			LoadingResourceType.DestoryObject(m_SaleGamePane);
			m_SaleGamePane = null;
	}
	/// <summary>
	/// Maps a grade to its S/A/B/C label; values outside those four give an empty string.
	/// </summary>
	public string GradeToStr(int grade)
	{
		string str = string.Empty;
		switch((SelectChannelHandle.ChannelGrade)grade)
		{
			case SelectChannelHandle.ChannelGrade.Grade_S :
			{
				str = "S级";
			}break;
			case SelectChannelHandle.ChannelGrade.Grade_A :
			{
				str = "A级";
			}break;
			case SelectChannelHandle.ChannelGrade.Grade_B :
			{
				str = "B级";
			}break;
			case SelectChannelHandle.ChannelGrade.Grade_C :
			{
				str = "C级";
			}break;
		}
		return str;
	}
}
