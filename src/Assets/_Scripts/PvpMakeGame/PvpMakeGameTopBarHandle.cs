/*
 * Drives the PvP game-making top bar in Unity: it loads the bar, shows each side's fun, art,
 * stability, bug and attention values, animates stage progress, and in the sales phase runs a
 * tug-of-war bar between the two totals. An outside caller first runs showMakeGameTopBarHandle,
 * which creates the bar and then calls initViewData and initRoleList; after that it calls
 * changeProgressValue once per progress node. Each node resets the shared counters, and
 * showAppearPoint schedules Invoke and InvokeRepeating loops that fill the stage bar, pop or
 * resolve bug points and spread value pops across staff by grade. When the stage timer ends,
 * showPvpBreakOutStaffEffect plays any break-out bonus, and noShowBreakOutEffect hands control to
 * CreateGameEventHandle one second later. Pauses go through stopMakeGameTime, which keeps passTime
 * so that resumed timers wait only for the time that is left.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PvpMakeGameTopBarHandle : MonoBehaviour {
	private const float POP_GAP_POINT_TIME = 1f;
	/// <summary>
	/// Number of ticks changePvpBarValue runs for one stage bar; each tick adds one, and the sprite
	/// fill is addBarWidth divided by this value.
	/// </summary>
	private const float LITTLE_BAR_MAX_WIDTH = 100f;
	/// <summary>
	/// Pixel width of the whole VS bar: freshTopVsTotalValue sizes my half as this times my share
	/// of the combined total, and ShowTopPvpEff starts the opponent's fly effect at this x.
	/// </summary>
	private const float VS_BAR_MAX_WIDTH = 414f;
	private const int MAKE_GAME_STATE_NUM = 4;
	private const int COMPANY_NUM = 2;
	private const int COUNT_IDX = 1;
	/// <summary>
	/// Divisor for the first delay of every InvokeRepeating loop, so a loop first fires after one
	/// fifth of its repeat rate (for example 0.132 / 5 = 0.0264 s).
	/// </summary>
	private const int INTERVAL_TIME = 5;
	/// <summary>
	/// Bugs per company level: initViewData sets allBugNum to this times my level and pvpAllBugNum
	/// to this times the opponent's derived level.
	/// </summary>
	private const int BUG_NUM = 2;
	private const float Fly_TO_CENTER_BAR_TIME = 0.5f;
	public GameObject m_pvpMakeGameTopBar;
	public GameObject m_ProgressBar;

	/// <summary>
	/// Found on the SceneRoot object by initRoleList; every value and bug icon that flies from a
	/// staff member to a label goes through its SetUpspringShow.
	/// </summary>
	private ScencShow scencShow;
	private BaseCopyCityTemplate currenCity;
	private byte BattleStyle;

	/// <summary>
	/// Pause flag set only through stopMakeGameTime and cleared in initViewData; showAppearPoint,
	/// showBarChangeHandle and showAppearBugHandle return at once while it is true.
	/// </summary>
	private bool isStopNow = false;
	/// <summary>
	/// True while the current stage is animating; countNode1 through countNode4_1 only distribute
	/// staff pops when it is set, and showAppearPoint only schedules the break-out check when it is
	/// set.
	/// </summary>
	private bool isMakeGame = false;
	/// <summary>
	/// My side's fun, art, stability and attention targets; freshCurStateData writes them into the
	/// Value0, Value1, Value2 and Value4 labels of playerValueList[0], and break-out bonuses are
	/// added to them directly.
	/// </summary>
	public int changeDataFun = 0;
	public int changeDataArt = 0;
	public int changeDataStability = 0;
	public int changeDataAttention = 0;
	/// <summary>
	/// Running VS totals for me and the opponent. They are rebuilt from the four values in
	/// freshCurStateData, and in the sales phase they grow through changeTopVsValue.
	/// </summary>
	private int myTatalValue;
	public int changePvpDataFun = 0;
	public int changePvpDataArt = 0;
	public int changePvpDataStability = 0;
	public int changePvpDataAttention = 0;
	private int pvpTatalValue;
	/// <summary>
	/// Set once the break-out step of the current stage has run, so a second scheduled call only
	/// advances the stage; changeProgressValue clears it for each new node.
	/// </summary>
	private  bool isBreakOut = false;
	/// <summary>
	/// Current progress node; every branch compares it with the ConfigurationChange.CONST_NODE_*
	/// values, and nodes above CONST_NODE_5 all count as the marketing stage.
	/// </summary>
	public int barValue = 0;

	/// <summary>
	/// Attention still to be handed out to my staff in the stage after CONST_NODE_5: the target
	/// minus what the label already shows.
	/// </summary>
	private int addDataAttention;
	/// <summary>
	/// Tick counter of changePvpBarValue; it goes from 0 to LITTLE_BAR_MAX_WIDTH and is reset to 0
	/// at every node.
	/// </summary>
	private int addBarWidth = 0;
	/// <summary>
	/// Per-staff pop amounts for my designers, artists and programmers; distributionPopPointHandle
	/// reads them only while progressNum is CONST_NODE_1.
	/// </summary>
	private int changeFun = 0;
	private int changeArt = 0;
	private int changeStability = 0;
	private int pvpChangeFun = 0;
	private int pvpChangeArt = 0;
	private int pvpChangeStability = 0;
	/// <summary>
	/// beginTime marks when the current run started, and passTime adds up the seconds already run,
	/// so after a pause the break-out Invoke waits only for the rest of the stage.
	/// </summary>
	private float beginTime = 0;
	private float passTime = 0;
	/// <summary>
	/// Repeat rate of changePvpBarValue: 0.132 s × 100 ticks fills a bar in 13.2 s, matching the
	/// 13.2 s break-out delay; the debug stage uses 0.05 s, so the bar fills in 5 s.
	/// </summary>
	private float barTime = 0;
	/// <summary>
	/// Seconds between bug pops on each side; 0 means showAppearPoint starts no pop loop.
	/// </summary>
	private float popBugTime = 0f;
	private float pvpPopBugTime = 0f;
	/// <summary>
	/// Seconds between bug resolutions on each side, set to 5 divided by the bug count so all bugs
	/// clear within the 5 s debug stage; for example 10 bugs gives one every 0.5 s.
	/// </summary>
	private float resoleBugTime = 0f;
	private float pvpResoleBugTime = 0f;
	//所有数据
	private CreateGame_Data.NewGameDataManager gameData;
	private CreateGame_Data.ProgressDetailHandle_Read progressDetail;
	private CreateGame_Data.BreakOutList_Read breakOutList_Read;

	/// <summary>
	/// Filled by freshColorBarState: curGameState picks the VS icon and the finished attribute
	/// frames, and curbarState is how many stage bars are drawn full.
	/// </summary>
	private int curGameState = 0;
	private int curbarState = 0;
	//球员的信息
	public List<Transform> playerValueList;

	/// <summary>
	/// Sum of staffTemplate.m_grade over my scene staff, built in initRoleList and used as the
	/// denominator when attention is split by grade.
	/// </summary>
	private int myTotalSceneGrade = 0;
	public List<Role> mySceneStaffList;
	private int pvpTotalSceneGrade = 0;
	private List<Role> pvpSceneStaffList;
	private int curCompanyLv;
	private int pvpCompanyLv;

	/// <summary>
	/// changeDataBug is the bug count shown on my label; addDataBug counts bugs popped so far, and
	/// the pop loop stops once it reaches changeDataBug.
	/// </summary>
	private int changeDataBug = 0;
	private int pvpChangeDataBug = 0;
	private int addDataBug = 0;
	private int pvpAddDataBug = 0;
	/// <summary>
	/// Sum of all seven columns of my BUG_POP_CASE row; used as the denominator that scales a
	/// column share up to allBugNum.
	/// </summary>
	private int allBugIdx = 0;
	private int pvpBugIdx = 0;
	/// <summary>
	/// Row of ConfigurationChange.BUG_POP_CASE picked at random for each side in initViewData.
	/// </summary>
	private int bugCaseIdx = 0;
	private int pvpBugCaseIdx = 0;
	/// <summary>
	/// Total bugs a side can produce over the whole game, given as BUG_NUM times that side's
	/// company level.
	/// </summary>
	private int allBugNum = 0;
	private int pvpAllBugNum = 0;

	/// <summary>
	/// Set by EnterPvpSellGameState; distributionPopPointHandle then pops the sale number, and
	/// ShowTopPvpEff checks for the sale event.
	/// </summary>
	private bool isSalesState = false;
	private int myResultSellNum = 0;
	private int pvpResultSellNum = 0;
	//适配
	private float m_uiHeight;
	private float m_uiHeightCoefficient;
	private float m_uiWidth;
	private int yetAddValue = 0;
	private int barIdx = 0;
	/// <summary>
	/// Fill ratio of the current stage bar, and that bar's pixel width used to place boostEff at
	/// its front.
	/// </summary>
	private float curBarRatio = 0;
	private int curBarWidth = 0;

	/// <summary>
	/// boostEff rides the front of the filling stage bar; topCenterEff sits on the border between
	/// the two VS halves and is where the sales fly effects end.
	/// </summary>
	private GameObject boostEff;
	private GameObject topCenterEff;
	/// <summary>
	/// Staff whose break-out bonus plays in the current stage, taken from one of the id lists in
	/// breakOutList_Read.
	/// </summary>
	private List<CreateGame_Data.BreakOutList_Read.BreakOutStaff> breakOutStaffList;
	private Role curRole;
	/// <summary>
	/// Number of break-out animations still running; CutBreakOutNum counts it down and stops the
	/// break-out when it reaches zero.
	/// </summary>
	private int breakOutStaffCount = 0;
	private GameObject bugObject;
	private int popBugIdx = 0;
	private int pvpPopBugIdx = 0;
	private int popResolveBugIdx = 0;
	/// <summary>
	/// Set when the resolve loop finds no staff; initRoleList then restarts the resolve loops if
	/// the debug state is still on.
	/// </summary>
	private bool isNeedEffect = false;
	private GameObject bugPvpObject;
	private int popPvpResolveBugIdx = 0;
	/// <summary>
	/// Sales total at which the sale incident opens, given by showSaleEvent; isShowEvent makes it
	/// open only once.
	/// </summary>
	private int saleEventNum = 0;
	private bool isShowEvent = false;
	private List<GameObject> myPlayerList;
	private List<GameObject> pvpPlayerList;
	private string bugName = "bugBreakEff";
	private float myValueRatio = 0;
	private int totalValue = 0;
	private int curMyWidth = 0;
	/// <summary>
	/// Local scale, position and rotation given to every effect1014 instance that the two resolve
	/// handlers attach to a staff member.
	/// </summary>
	private Vector3 BUG_EFF_SIZE = new Vector3(0.02f, 0.02f, 0.02f);
	private Vector3 BUG_EFF_POS = new Vector3(-0.0003f, 0.22f, 0.016f);
	private Quaternion BUG_EFF_ROTATE = new Quaternion (0f, 211.8741f, 0f, 0f);





	/// <summary>
	/// Turns the 640 px reference height into UI scaling, for example a 720 px high, 1280 px wide
	/// screen gives a coefficient of about 0.889 and a width of about 1138.
	/// </summary>
	void Awake(){
		m_uiHeight = 640f;
		m_uiHeightCoefficient = m_uiHeight / Screen.height;
		m_uiWidth = Screen.width * m_uiHeightCoefficient;
	}

	/// <summary>
	/// Pauses or resumes all stage timers. A call with the same state returns early, because
	/// hideAppearPoint adds Time.time minus beginTime to passTime on every call and a second stop
	/// would count that time twice.
	/// </summary>
	public void stopMakeGameTime(bool isStop){
		if (isStopNow == isStop) {
			return;
		}
		isStopNow = isStop;
		if (isStop) {
			//停止减值
			hideAppearPoint ();
		} else {
			//重新开始增量
			if(MainScripts.GetAnchor.GetComponent<AdjustSchemeHandleNew>().m_AdjustSchemePane == null){
				showAppearPoint ();
			}
		}
	}

	/// <summary>
	/// Entry point for each progress node. idx picks the stage; isOff shows that stage as already
	/// finished, with values filled in and no timers started. Nodes 3 to 5 first run the previous
	/// node's count and freshCurStateData(false), so the labels show the finished stage before the
	/// new one starts.
	/// </summary>
	public void changeProgressValue(int idx,bool isOff=false){
		Debug.LogError ("PvpMakeGameTopBarHandle 未刷新idx：" + idx+"isOff:"+isOff);
		MainScripts.GetAnchor.GetComponent<PvpMakeGamePane> ().isWaitIngRival = false;
		// Does nothing until the bar exists and both info panels are found.
		if (m_pvpMakeGameTopBar == null || playerValueList.Count < 2) {
			return;
		}
		if(MainScripts.GetAnchor.GetComponent<AdjustSchemeHandleNew>().m_AdjustSchemePane == null){
			MainScripts.GetAnchor.GetComponent<CreateGameEventHandle> ().MakeGameSpeenUpHandle();
		}
		if (ClientSocketData.createGameData.progressDetailHandle_Read.gameType == 8) {
			StartCoroutine (MainScripts.GetAnchor.GetComponent<AdjustSchemeHandleNew> ().CloseAdjustSchemeShow ());
		}
		if (idx == 101) {
			Debug.Log ("idx" + idx + "开始");
			MainScripts.GetAnchor.GetComponent<PopularizeSelectHandle> ().ClosePopularizeSelect ();
		}

		Debug.LogError ("PvpMakeGameTopBarHandle 修改制作游戏的进度idx：" + idx+"isOff:"+isOff);

		// Cancels every loop of the previous stage before the shared counters are replaced below.
		hideAppearPoint ();
		isBreakOut = false;
		isMakeGame = false;
		// The data references are read again from ClientSocketData on every call.
		gameData = ClientSocketData.createGameData.newGameDataManager;
		progressDetail = ClientSocketData.createGameData.progressDetailHandle_Read;
		breakOutList_Read = ClientSocketData.createGameData.breakOutList_Read;

		if (boostEff != null) {
			boostEff.SetActive (false);
		}
		// Design stage: 0.132 s per tick gives a 13.2 s bar; when isOff is set, the values are
		// shown with the bar already full.
		if (idx == ConfigurationChange.CONST_NODE_1) {
			barValue = idx;
			isMakeGame = !isOff;
			addBarWidth = 0;
			barTime = 0.132f;
			countNode1 ();
			passTime = 0f;
			if (isOff) {
				freshCurStateData (true);
			} else {
				beginTime = Time.time;
				showAppearPoint ();
			}
		} else if (idx == ConfigurationChange.CONST_NODE_2) {
			isMakeGame = !isOff;
			barValue = idx;
			addBarWidth = 0;
			barTime = 0.132f;
			countNode2_1 ();
			passTime = 0f;
			if (isOff) {
				freshCurStateData (true);
			} else {
				showAppearPoint ();
			}
		} else if (idx == ConfigurationChange.CONST_NODE_3) {
			barValue = idx;
			countNode2_1 ();
			freshCurStateData (false);
			isMakeGame = !isOff;
			addBarWidth = 0;
			barTime = 0.132f;
			countNode3_1 ();
			passTime = 0f;
			if (isOff) {
				freshCurStateData (true);
			} else {
				showAppearPoint ();
			}
		} else if (idx == ConfigurationChange.CONST_NODE_4) {
			barValue = idx;
			countNode3_1 ();
			freshCurStateData (false);
			isMakeGame = !isOff;
			addBarWidth = 0;
			barTime = 0.132f;
			countNode4_1 ();
			passTime = 0f;
			if (isOff) {
				freshCurStateData (true);
			} else {
				showAppearPoint ();
			}
		} else if (idx == ConfigurationChange.CONST_NODE_5) {
			barValue = idx;
			countNode4_1 ();
			freshCurStateData (false);
			changeDataFun = progressDetail.funNum;
			changeDataArt = progressDetail.artNum;
			changeDataStability = progressDetail.stabilityNum;
			changePvpDataFun=ClientSocketData.CopyCity_Data.copycitypvppush_Read.allFun;
			changePvpDataArt=ClientSocketData.CopyCity_Data.copycitypvppush_Read.allArt;
			changePvpDataStability=ClientSocketData.CopyCity_Data.copycitypvppush_Read.allStability;
			changePvpDataAttention = 0;
			if (ClientSocketData.createGameData.createGame_Write.theme > 0 && breakOutList_Read.breakOutType == 2) {
				changeDataAttention = progressDetail.attentionNum - breakOutList_Read.breakOutAttention;
			} else {
				changeDataAttention = progressDetail.attentionNum;
			}
			freshCurStateData (true);
			// Runs a debug phase only while bugs remain and the finish panel has not opened: the
			// bar fills in 5 s (0.05 × 100) and bugs clear over 5 s. The 5 s Invoke then reaches
			// showPvpBreakOutStaffEffect_IE, which at this node only advances the stage.
			if (!ClientSocketData.createGameData.newGameDataManager.isOpenFinish && changeDataBug > 0) {
				ClientSocketData.createGameData.newGameDataManager.isDebugState = true;
				showRiseStateEffect (3);
				isMakeGame = true;
				addBarWidth = 0;
				barTime = 0.05f;
				resoleBugTime = ((float)5) / changeDataBug;
				if (pvpChangeDataBug > 0) {
					pvpResoleBugTime = ((float)5) / pvpChangeDataBug;
				}
				showAppearBugHandle ();
				passTime = 0f;
				Invoke ("showPvpBreakOutStaffEffect", 5f - passTime);
			} else {
				ClientSocketData.createGameData.newGameDataManager.isDebugState = false;
			}
		} else if (idx > ConfigurationChange.CONST_NODE_5) {
			ClientSocketData.createGameData.newGameDataManager.isDebugState = false;
			barValue = idx;
			changeDataFun = progressDetail.funNum;
			changeDataArt = progressDetail.artNum;
			changeDataStability = progressDetail.stabilityNum;
			// int.Parse throws if the label text is not a plain integer.
			changeDataAttention = int.Parse(playerValueList[0].Find("Value4").GetComponent<UILabel>().text);
			changePvpDataFun=ClientSocketData.CopyCity_Data.copycitypvppush_Read.allFun;
			changePvpDataArt=ClientSocketData.CopyCity_Data.copycitypvppush_Read.allArt;
			changePvpDataStability=ClientSocketData.CopyCity_Data.copycitypvppush_Read.allStability;
			changePvpDataAttention = 0;
			freshCurStateData (true);
			if (!isOff) {
				isMakeGame = true;
				showRiseStateEffect(4);
				// Example: the label shows 40 and the target is 100, so addDataAttention becomes
				// 60, which is split among my staff over 12 s.
				addDataAttention=int.Parse(playerValueList[0].Find("Value4").GetComponent<UILabel>().text);
				if (ClientSocketData.createGameData.createGame_Write.theme > 0 && breakOutList_Read.breakOutType == 2) {
					changeDataAttention = progressDetail.attentionNum - breakOutList_Read.breakOutAttention;
				} else {
					changeDataAttention = progressDetail.attentionNum;
				}
				changePvpDataAttention=ClientSocketData.CopyCity_Data.copycitypvppush_Read.allAttention;
				addDataAttention=changeDataAttention-addDataAttention;
				distributionPopPointHandle (12);
				barTime = 0.132f;
				passTime = 0f;
				addBarWidth = 0;
				showAppearPoint ();
			}

		}
	}

	/// <summary>
	/// Works out each staff member's pop amount for the current progressNum and passes it to
	/// Role.popDataHandle with side 1 for me and 2 for the opponent. Design pops by staff type, my
	/// nodes 2 to 4 use the per-staff values from designGame_Read, attention and the opponent's
	/// node totals are split by grade, and sales give each staff the full sale number.
	/// </summary>
	private void distributionPopPointHandle(float totalTime){
		yetAddValue = 0;
		Role staffInfo = null;
		int popValue = 0;
		for(int i = 0;i < mySceneStaffList.Count;i++){
			staffInfo = mySceneStaffList[i];
			if (staffInfo != null) {
				if (progressDetail.progressNum == ConfigurationChange.CONST_NODE_1) {
					if (staffInfo.staff.staffType == StaffType.Designer) {
						popValue = changeFun;
					} else if (staffInfo.staff.staffType == StaffType.Artist) {
						popValue = changeArt;
					} else if (staffInfo.staff.staffType == StaffType.Programmer) {
						popValue = changeStability;
					} else {
						popValue = 0;
					}
				} else if (progressDetail.progressNum > ConfigurationChange.CONST_NODE_1 && progressDetail.progressNum < ConfigurationChange.CONST_NODE_5) {
					// A staff member missing from staffDic pops 0 and is logged.
					if(ClientSocketData.createGameData.designGame_Read.staffDic.ContainsKey(staffInfo.staff.m_SerialId)){
						popValue = ClientSocketData.createGameData.designGame_Read.staffDic[staffInfo.staff.m_SerialId].allValue;
					}else{
						Debug.LogError("pvp后端都不给这个人冒值的...........staffInfo.staff.m_SerialId:"+staffInfo.staff.m_SerialId+"staffInfo.staff.m_Name:"+staffInfo.staff.m_Name);
						popValue = 0;
					}
				} else if (progressDetail.progressNum == ConfigurationChange.CONST_NODE_5 && !isSalesState) {
					if (i == mySceneStaffList.Count - 1) {
						popValue = addDataAttention - yetAddValue;
					} else {
						popValue = (int)(addDataAttention * (float)staffInfo.staff.grade / myTotalSceneGrade);
						yetAddValue += popValue;
					}
				} else if (progressDetail.progressNum == ConfigurationChange.CONST_NODE_5 && isSalesState) {
					popValue = myResultSellNum;
				} else {
					// Stages not covered above pop nothing, and totalTime is set to 0.
					popValue = 0;
					totalTime = 0f;
				}
				staffInfo.popDataHandle (popValue, totalTime, 1);
			}
		}
		// The same share counter is reset before the opponent loop so my shares do not leak into
		// it.
		yetAddValue = 0;
		staffInfo = null;
		popValue = 0;
		for(int i = 0;i < pvpSceneStaffList.Count;i++){
			staffInfo = pvpSceneStaffList[i];
			if (staffInfo != null) {
				if (progressDetail.progressNum == ConfigurationChange.CONST_NODE_1) {
					if (staffInfo.staff.staffType == StaffType.Designer) {
						popValue = ClientSocketData.CopyCity_Data.copycitypvppush_Read.funStart;
					} else if (staffInfo.staff.staffType == StaffType.Artist) {
						popValue = ClientSocketData.CopyCity_Data.copycitypvppush_Read.artStart;
					} else if (staffInfo.staff.staffType == StaffType.Programmer) {
						popValue = ClientSocketData.CopyCity_Data.copycitypvppush_Read.stabilityStart;
					} else {
						popValue = 0;
					}
				} else if (progressDetail.progressNum == ConfigurationChange.CONST_NODE_2) {
					// outNum is the opponent fun already shown, so only the increase is split:
					// allFun 300 with 120 shown spreads 180 across the staff by grade.
					int outNum=int.Parse(playerValueList[1].Find("Value0").GetComponent<UILabel>().text);
					if (i == pvpSceneStaffList.Count - 1) {
						popValue = ClientSocketData.CopyCity_Data.copycitypvppush_Read.allFun -  outNum- yetAddValue;
					} else {
						popValue =(int)((ClientSocketData.CopyCity_Data.copycitypvppush_Read.allFun -outNum) * (float)staffInfo.staff.grade / pvpTotalSceneGrade);
						yetAddValue += popValue;
					}
				} else if (progressDetail.progressNum == ConfigurationChange.CONST_NODE_3) {
					int outNum=int.Parse(playerValueList[1].Find("Value1").GetComponent<UILabel>().text);
					if (i == pvpSceneStaffList.Count - 1) {
						popValue = ClientSocketData.CopyCity_Data.copycitypvppush_Read.allArt - outNum - yetAddValue;
					} else {
						popValue =(int)((ClientSocketData.CopyCity_Data.copycitypvppush_Read.allArt - outNum) * (float)staffInfo.staff.grade / pvpTotalSceneGrade);
						yetAddValue += popValue;
					}
				} else if (progressDetail.progressNum == ConfigurationChange.CONST_NODE_4) {
					int outNum=int.Parse(playerValueList[1].Find("Value2").GetComponent<UILabel>().text);
					if (i == pvpSceneStaffList.Count - 1) {
						popValue = ClientSocketData.CopyCity_Data.copycitypvppush_Read.allStability - outNum - yetAddValue;
					} else {
						popValue =(int)((ClientSocketData.CopyCity_Data.copycitypvppush_Read.allStability - outNum) * (float)staffInfo.staff.grade / pvpTotalSceneGrade);
						yetAddValue += popValue;
					}
				} else if (progressDetail.progressNum == ConfigurationChange.CONST_NODE_5 && !isSalesState) {
					int outNum=int.Parse(playerValueList[1].Find("Value4").GetComponent<UILabel>().text);
					if (i == pvpSceneStaffList.Count - 1) {
						popValue = ClientSocketData.CopyCity_Data.copycitypvppush_Read.allAttention - yetAddValue;
					} else {
						popValue = (int)(ClientSocketData.CopyCity_Data.copycitypvppush_Read.allAttention * (float)staffInfo.staff.grade / pvpTotalSceneGrade);
						yetAddValue += popValue;
					}
				} else if (progressDetail.progressNum == ConfigurationChange.CONST_NODE_5 && isSalesState) {
					popValue = pvpResultSellNum;
				} else {
					popValue = 0;
					totalTime = 0f;
				}
				Debug.LogError("我要分配了给对手的了。。。。popDataHandle。。。。。popValue："+popValue+"totalTime:"+totalTime+"isSalesState:"+isSalesState+"progressDetail.progressNum"+progressDetail.progressNum);
				staffInfo.popDataHandle (popValue, totalTime, 2);
			}
		}
	}

	/// <summary>
	/// Design stage values. With a theme, each attribute is company level × (6 − m_rank1), for
	/// example level 3 and rank 2 give 12 each; otherwise the server numbers are used. The bugs for
	/// column 0 are spread over 12 s, so 4 bugs pop every 3 s.
	/// </summary>
	private void countNode1(){
		if (ClientSocketData.createGameData.createGame_Write.theme > 0) {
			changeDataFun = curCompanyLv * (6 - ClientSocketData.createGameData.newGameDataManager.curThemeAndChanel.m_rank1);
			changeDataArt = changeDataFun;
			changeDataStability = changeDataFun;
		} else {
			changeDataFun = progressDetail.funNum;
			changeDataArt = progressDetail.artNum;
			changeDataStability = progressDetail.stabilityNum;
		}
		changeFun = changeDataFun;
		changeArt = changeDataArt;
		changeStability = changeDataStability;
		changeDataBug = countTotalBugNumHandle (0);
		popBugTime = 12f / changeDataBug;
		pvpChangeDataBug=countPvpTotalBugNumHandle(0);
		pvpPopBugTime=12f/pvpChangeDataBug;
		changePvpDataFun=ClientSocketData.CopyCity_Data.copycitypvppush_Read.funStart;
		changePvpDataArt=ClientSocketData.CopyCity_Data.copycitypvppush_Read.artStart;
		changePvpDataStability=ClientSocketData.CopyCity_Data.copycitypvppush_Read.stabilityStart;
		changePvpDataAttention = 0;
		if (isMakeGame) {
			distributionPopPointHandle (12);
		}
	}

	/// <summary>
	/// Values once design is done. When the bar is past node 2 this stage counts as finished and
	/// its adjustArt is removed from art. With a type 2 break-out the bonus amounts are taken off,
	/// because playing the break-out adds them back to the changeData fields.
	/// </summary>
	private void countNode2_1(){
		changeFun = ClientSocketData.createGameData.designGame_Read.allValue;
		changeArt = 0;
		changeStability = 0;
		changeDataBug = countTotalBugNumHandle (2);
		pvpChangeDataBug = countPvpTotalBugNumHandle (2);
		if (ClientSocketData.createGameData.createGame_Write.theme > 0 && breakOutList_Read.breakOutType == 2) {
			if (barValue < ConfigurationChange.CONST_NODE_3) {
				changeDataFun = progressDetail.funNum - breakOutList_Read.breakOutFun;
				changeDataArt = progressDetail.artNum - breakOutList_Read.breakOutArt;
			} else {
				changeDataFun = progressDetail.funNum;
				changeDataArt = progressDetail.artNum - breakOutList_Read.breakOutArt - progressDetail.adjustArt;
			}
			changeDataStability = progressDetail.stabilityNum - breakOutList_Read.breakOutStability;
			changeDataAttention = progressDetail.attentionNum - breakOutList_Read.breakOutAttention;
		} else {
			changeDataFun = progressDetail.funNum;
			if (barValue < ConfigurationChange.CONST_NODE_3) {
				changeDataArt = progressDetail.artNum;
			} else {
				changeDataArt = progressDetail.artNum - progressDetail.adjustArt;
			}
			changeDataStability = progressDetail.stabilityNum;
			changeDataAttention = progressDetail.attentionNum;
		}
		changePvpDataFun=ClientSocketData.CopyCity_Data.copycitypvppush_Read.allFun;
		changePvpDataArt=ClientSocketData.CopyCity_Data.copycitypvppush_Read.artStart;
		changePvpDataStability=ClientSocketData.CopyCity_Data.copycitypvppush_Read.stabilityStart;
		changePvpDataAttention = 0;
		// Stage bar timing only applies while node 2 is live: a column of 6 bugs pops one every
		// 2.2 s across the 13.2 s bar, and an empty column leaves the timer at 0 so no loop
		// starts.
		if (barValue == ConfigurationChange.CONST_NODE_2) {
			if (countBugNumHandle (2) != 0) {
				popBugTime = 13.2f / countBugNumHandle (2);
			} else {
				popBugTime = 0f;
			}
			if (countPvpBugNumHandle (2) != 0) {
				pvpPopBugTime = 13.2f / countPvpBugNumHandle (2);
			} else {
				pvpPopBugTime = 0f;
			}
			if(isMakeGame){
				distributionPopPointHandle (12);
			}
		}
	}

	/// <summary>
	/// Values for the art stage. It follows the same pattern as countNode2_1, but with art as the
	/// live attribute and adjustStability removed once the bar has moved past node 3.
	/// </summary>
	private void countNode3_1(){
		changeFun = 0;
		changeArt = ClientSocketData.createGameData.designGame_Read.allValue;
		changeStability = 0;
		changeDataFun = progressDetail.funNum;
		if (ClientSocketData.createGameData.createGame_Write.theme > 0 && breakOutList_Read.breakOutType == 2) {
			if (barValue < ConfigurationChange.CONST_NODE_4) {
				changeDataArt = progressDetail.artNum - breakOutList_Read.breakOutArt;
				changeDataStability = progressDetail.stabilityNum - breakOutList_Read.breakOutStability;
			} else {
				changeDataArt = progressDetail.artNum;
				changeDataStability = progressDetail.stabilityNum - breakOutList_Read.breakOutStability - progressDetail.adjustStability;
			}
			changeDataAttention = progressDetail.attentionNum - breakOutList_Read.breakOutAttention;
		} else {
			changeDataArt = progressDetail.artNum;
			if (barValue < ConfigurationChange.CONST_NODE_4) {
				changeDataStability = progressDetail.stabilityNum; 
			} else {
				changeDataStability = progressDetail.stabilityNum - progressDetail.adjustStability;
			}
			changeDataAttention = progressDetail.attentionNum;
		}
		changePvpDataFun=ClientSocketData.CopyCity_Data.copycitypvppush_Read.allFun;
		changePvpDataArt=ClientSocketData.CopyCity_Data.copycitypvppush_Read.allArt;
		changePvpDataStability=ClientSocketData.CopyCity_Data.copycitypvppush_Read.stabilityStart;
		changePvpDataAttention = 0;
		// Bug totals and pop rates for column 4 are only set while node 3 is the live stage.
		if (barValue == ConfigurationChange.CONST_NODE_3) {
			changeDataBug = countTotalBugNumHandle (4);
			if (countBugNumHandle (4) != 0) {
				popBugTime = 13.2f / countBugNumHandle (4);
			} else {
				popBugTime = 0f;
			}
			pvpChangeDataBug=countPvpTotalBugNumHandle(4);
			if (countPvpBugNumHandle (4) != 0) {
				pvpPopBugTime = 13.2f / countPvpBugNumHandle (4);
			} else {
				pvpPopBugTime = 0f;
			}
			if(isMakeGame){
				distributionPopPointHandle (12);
			}
		}
	}

	/// <summary>
	/// Values for the stability stage. Bug totals come from column 6, and a type 2 break-out's
	/// stability bonus is only taken off while node 4 is live.
	/// </summary>
	private void countNode4_1(){
		changeFun = 0;
		changeArt = 0;
		changeStability = ClientSocketData.createGameData.designGame_Read.allValue;
		changeDataBug = countTotalBugNumHandle (6);
		pvpChangeDataBug=countPvpTotalBugNumHandle (6);
		changeDataFun = progressDetail.funNum;
		changeDataArt = progressDetail.artNum;
		if (ClientSocketData.createGameData.createGame_Write.theme > 0 && breakOutList_Read.breakOutType == 2) {
			if (barValue < ConfigurationChange.CONST_NODE_5) {
				changeDataStability = progressDetail.stabilityNum - breakOutList_Read.breakOutStability;
			} else {
				changeDataStability = progressDetail.stabilityNum;
			}
			changeDataAttention = progressDetail.attentionNum - breakOutList_Read.breakOutAttention;
		} else {
			changeDataStability = progressDetail.stabilityNum;
			changeDataAttention = progressDetail.attentionNum;
		}
		changePvpDataFun=ClientSocketData.CopyCity_Data.copycitypvppush_Read.allFun;
		changePvpDataArt=ClientSocketData.CopyCity_Data.copycitypvppush_Read.allArt;
		changePvpDataStability=ClientSocketData.CopyCity_Data.copycitypvppush_Read.allStability;
		changePvpDataAttention = 0;
		if (countBugNumHandle (6) != 0) {
			popBugTime = 13.2f / countBugNumHandle (6);
		} else {
			popBugTime = 0f;
		}
		if (countPvpBugNumHandle(6) != 0) {
			pvpPopBugTime = 13.2f / countPvpBugNumHandle (6);
		} else {
			pvpPopBugTime = 0f;
		}
		if(isMakeGame){
			distributionPopPointHandle (12);
		}
	}

	/// <summary>
	/// Total bugs up to and including column bugIdx of my row, scaled to allBugNum and truncated;
	/// for example, if those columns sum to 6 out of a row total of 12 and allBugNum is 10, the
	/// result is 5.
	/// </summary>
	private int countTotalBugNumHandle(int bugIdx){
		int allCount=0;
		for (int i = 0; i <= bugIdx; i++) {
			allCount+=ConfigurationChange.BUG_POP_CASE[bugCaseIdx,i];
		}
		allCount= (int)(allBugNum * (float)allCount / allBugIdx);
		return allCount;
	}

	/// <summary>
	/// Bugs for one column alone, scaled the same way as countTotalBugNumHandle.
	/// </summary>
	private int countBugNumHandle(int bugIdx){
		int allCount = (int)(allBugNum * (float)ConfigurationChange.BUG_POP_CASE [bugCaseIdx, bugIdx] / allBugIdx);
		return allCount;
	}

	/// <summary>
	/// Opponent version of countTotalBugNumHandle, using pvpBugCaseIdx, pvpAllBugNum and pvpBugIdx.
	/// </summary>
	private int countPvpTotalBugNumHandle(int bugIdx){
		int allCount=0;
		for (int i = 0; i <= bugIdx; i++) {
			allCount+=ConfigurationChange.BUG_POP_CASE[pvpBugCaseIdx,i];
		}
		allCount= (int)(pvpAllBugNum * (float)allCount / pvpBugIdx);
		return allCount;
	}

	private int countPvpBugNumHandle(int bugIdx){
		int allCount = (int)(pvpAllBugNum * (float)ConfigurationChange.BUG_POP_CASE [pvpBugCaseIdx, bugIdx] / pvpBugIdx);
		return allCount;
	}
	//停止冒点
	private void hideAppearPoint(){
		// Cancels every stage loop by name, hides the centre effect and stops all staff animations
		// before it adds the elapsed run time to passTime.
		CancelInvoke ("showMyPopBugHandle");
		CancelInvoke ("showPvpPopBugHandle");
		CancelInvoke ("resolveMyBugShowHandle");
		CancelInvoke ("resolvePvpMyBugShowHandle");
		CancelInvoke ("changePvpBarValue");
		CancelInvoke ("showPvpBreakOutStaffEffect");
		if (topCenterEff != null) {
			topCenterEff.SetActive (false);
		}
		if (mySceneStaffList != null && mySceneStaffList.Count>0) {
			foreach(Role staffInfo in mySceneStaffList){
				if(staffInfo){
					staffInfo.isBeginPlay(false);
				}
			}
		}
		if (pvpSceneStaffList != null && pvpSceneStaffList.Count>0) {
			foreach(Role staffInfo in pvpSceneStaffList){
				if(staffInfo){
					staffInfo.isBeginPlay(false);
				}
			}
		}
		// Adds Time.time − beginTime to passTime; showAppearPoint sets beginTime just before
		// calling here, so that call adds almost nothing.
		passTime = passTime + Time.time - beginTime;
	}

	/// <summary>
	/// One bar tick, repeated by showBarChangeHandle; it cancels itself after LITTLE_BAR_MAX_WIDTH
	/// ticks. Nodes 1 to 5 map to bars 0 to 4, and every later node maps to bar 5.
	/// </summary>
	private void changePvpBarValue(){
		if (addBarWidth >= (int)LITTLE_BAR_MAX_WIDTH) {
			CancelInvoke("changePvpBarValue");
			return;
		}
		if(m_pvpMakeGameTopBar!=null){
			addBarWidth++;
			if (barValue == ConfigurationChange.CONST_NODE_1) {
				barIdx = 0;
			} else if (barValue == ConfigurationChange.CONST_NODE_2) {
				barIdx = 1;
			} else if (barValue == ConfigurationChange.CONST_NODE_3) {
				barIdx = 2;
			} else if (barValue == ConfigurationChange.CONST_NODE_4) {
				barIdx = 3;
			} else if (barValue == ConfigurationChange.CONST_NODE_5) {
				barIdx = 4;
			} else if (barValue > ConfigurationChange.CONST_NODE_5) {
				barIdx = 5;
			}
			if (barIdx > -1) {
				(m_ProgressBar.transform.Find ("bars/progress_" + barIdx)).gameObject.SetActive (true);
				// Example: tick 50 on bar 2 gives a ratio of 0.5, so boostEff sits at the bar's x
				// plus 0.5 × 142 = 71; the first bar is 124 px wide and the others 142.
				curBarRatio = addBarWidth/LITTLE_BAR_MAX_WIDTH;
				(m_ProgressBar.transform.Find ("bars/progress_" + barIdx)).GetComponent<UISprite> ().fillAmount =curBarRatio;
				if (barIdx == 0) {
					curBarWidth = 124;
				} else {
					curBarWidth = 142;
				}
				if (boostEff != null) {
					if (curBarRatio < 1) {
						boostEff.SetActive (true);
						boostEff.transform.localPosition = new Vector3 (m_ProgressBar.transform.Find ("bars/progress_" + barIdx).localPosition.x+curBarRatio*curBarWidth, 0, 0);
					} else {
						boostEff.SetActive (false);
					}
				}
			}
		}
	}

	/// <summary>
	/// Downloads the five effect bundles one after another before instantiating, so InstanceObject
	/// can find them. It then places the boost effect on the stage bars and the centre effect at
	/// the current VS border.
	/// </summary>
	IEnumerator loadResultBugEff(){
		yield return StartCoroutine (MainScripts.GetAnchor.GetComponent<LoadingAssetBundle> ().DownLoadBundle ("Effect/Object/", "effect1035_01", Resource_Type.Resource_Effect));
		yield return StartCoroutine (MainScripts.GetAnchor.GetComponent<LoadingAssetBundle> ().DownLoadBundle ("Effect/Object/", "effect1077_1", Resource_Type.Resource_Effect));
		yield return StartCoroutine (MainScripts.GetAnchor.GetComponent<LoadingAssetBundle> ().DownLoadBundle ("Effect/Object/", "effect1077_2", Resource_Type.Resource_Effect));
		yield return StartCoroutine (MainScripts.GetAnchor.GetComponent<LoadingAssetBundle> ().DownLoadBundle ("Effect/Object/", "effect1014", Resource_Type.Resource_Effect));
		yield return StartCoroutine (MainScripts.GetAnchor.GetComponent<LoadingAssetBundle> ().DownLoadBundle ("Effect/Object/", "effect1008", Resource_Type.Resource_Effect));
		boostEff = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1035_01", m_ProgressBar.transform.FindChild("bars"), Resource_Type.Resource_Effect,true);
		boostEff.SetActive(false);
		topCenterEff = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1077_1", m_pvpMakeGameTopBar.transform.FindChild("torInfo/bars/bar0"), Resource_Type.Resource_Effect,true);
		topCenterEff.transform.localPosition = new Vector3 (curMyWidth, 0, 0);
		if (!isStopNow && isMakeGame) {
			topCenterEff.SetActive (true);
		} else {
			topCenterEff.SetActive (false);
		}
	}
	//显示冒点
	private void showAppearPoint(){
		if (isStopNow) {
			return;
		}
		beginTime = Time.time;
		hideAppearPoint ();
		CancelInvoke ("showPvpBreakOutStaffEffect");
		if (!isBreakOut && isMakeGame) {
			if (barValue == ConfigurationChange.CONST_NODE_1 || barValue == ConfigurationChange.CONST_NODE_2 || barValue == ConfigurationChange.CONST_NODE_3 || barValue == ConfigurationChange.CONST_NODE_4 || barValue > ConfigurationChange.CONST_NODE_5) {
				// Example: a stage paused after 4 s has passTime 4, so the check runs 9.2 s after
				// resuming; the debug node uses 5 s instead of 13.2 s.
				Invoke ("showPvpBreakOutStaffEffect", 13.2f - passTime);
			} else {
				Invoke ("showPvpBreakOutStaffEffect", 5f - passTime);
			}
		}
		if (topCenterEff != null) {
			// The centre effect stays hidden once the finish panel is open, except in the
			// marketing stage.
			if (!ClientSocketData.createGameData.newGameDataManager.isOpenFinish || barValue > ConfigurationChange.CONST_NODE_5) {
				topCenterEff.SetActive (true);
			}
		}
		if (barValue == ConfigurationChange.CONST_NODE_5) {
			showAppearBugHandle ();
		} else {
			if (popBugTime > 0) {
				InvokeRepeating ("showMyPopBugHandle",popBugTime/INTERVAL_TIME,popBugTime);
			}
			if (pvpPopBugTime > 0) {
				InvokeRepeating ("showPvpPopBugHandle",pvpPopBugTime/INTERVAL_TIME,pvpPopBugTime);
			}
			if (mySceneStaffList != null && mySceneStaffList.Count>0) {
				foreach(Role staffInfo in mySceneStaffList){
					if(staffInfo){
						staffInfo.isBeginPlay(true);
					}
				}
			}
			if (pvpSceneStaffList != null && pvpSceneStaffList.Count>0) {
				foreach(Role staffInfo in pvpSceneStaffList){
					if(staffInfo){
						staffInfo.isBeginPlay(true);
					}
				}
			}
			showBarChangeHandle ();
		}
	}
	//延时改变进度条的值
	private void showBarChangeHandle(){
		if (isStopNow) {
			return;
		}
		InvokeRepeating ("changePvpBarValue",barTime/INTERVAL_TIME,barTime);
	}
	//不展示破冰界面
	private void noShowBreakOutEffect(){
		isMakeGame = false;
		Invoke("beginNextStage",1f);
	}
	private void beginNextStage(){
		// Cancelling here drops any further queued beginNextStage calls, so several
		// noShowBreakOutEffect calls in the same second still advance only once.
		CancelInvoke ("beginNextStage");
		MainScripts.GetAnchor.GetComponent<CreateGameEventHandle> ().BeforeOpenAdjustPanel ();
	}
	//PVP人全体展示破冰
	private void showPvpBreakOutStaffEffect(){
		StartCoroutine (showPvpBreakOutStaffEffect_IE());
	}
	/// <summary>
	/// Chooses the break-out for the current stage. A type 1 (whole team) break-out only plays at
	/// node 1; nodes 2 to 4 and marketing need a type other than 1 and a non-empty id list for
	/// their attribute; without a theme nothing plays. Any case that does not play goes straight to
	/// noShowBreakOutEffect.
	/// </summary>
	IEnumerator showPvpBreakOutStaffEffect_IE(){
		if (isBreakOut) {
			noShowBreakOutEffect ();
			yield break;
		}
		if (barValue == ConfigurationChange.CONST_NODE_5) {
			isBreakOut = true;
			noShowBreakOutEffect ();
			yield break;
		}
		CreateGame_Data.BreakOutList_Read breakOutList_Read = ClientSocketData.createGameData.breakOutList_Read;
		if (ClientSocketData.createGameData.createGame_Write.theme > 0) {
			//1
			if (barValue == ConfigurationChange.CONST_NODE_1) {
				if (breakOutList_Read.breakOutType != 1) {
					noShowBreakOutEffect ();
					yield break;
				} else {
					breakOutStaffList = breakOutList_Read.staffIdList;
				}
			//2
			}else if (barValue == ConfigurationChange.CONST_NODE_2) {
				if (breakOutList_Read.breakOutType == 1) {
					noShowBreakOutEffect ();
					yield break;
				}
				if (breakOutList_Read.funIdList.Count == 0) {
					noShowBreakOutEffect ();
					yield break;
				} else {
					breakOutStaffList = breakOutList_Read.funIdList;
				}
			//3
			} else if (barValue == ConfigurationChange.CONST_NODE_3) {
				if (breakOutList_Read.breakOutType == 1) {
					noShowBreakOutEffect ();
					yield break;
				}
				if (breakOutList_Read.artIdList.Count == 0) {
					noShowBreakOutEffect ();
					yield break;
				} else {
					breakOutStaffList = breakOutList_Read.artIdList;
				}
			//4
			}else if (barValue == ConfigurationChange.CONST_NODE_4) {
				if (breakOutList_Read.breakOutType == 1) {
					noShowBreakOutEffect ();
					yield break;
				}
				if (breakOutList_Read.stabilitIdList.Count == 0) {
					noShowBreakOutEffect ();
					yield break;
				} else {
					breakOutStaffList = breakOutList_Read.stabilitIdList;
				}
			//5
			}else if (barValue > ConfigurationChange.CONST_NODE_5) {
				if (breakOutList_Read.breakOutType == 1) {
					noShowBreakOutEffect ();
					yield break;
				}
				if (breakOutList_Read.marketIdList.Count == 0) {
					noShowBreakOutEffect ();
					yield break;
				} else {
					breakOutStaffList = breakOutList_Read.marketIdList;
				}
			}
		}else {
			noShowBreakOutEffect ();
			yield break;
		}
		// Set before any yield, so a second scheduled call only advances the stage.
		isBreakOut = true;
		GameObject tmpObject = null;
		GameObject tempPointTag = null;
		ScencBugShowType scencType = ScencBugShowType.icon1124;
		MainScripts.musicManage.LowerBackVolume (true);
		MainScripts.musicManage.PlaySingleMusic (eMusicState.music1031);
		if (breakOutList_Read.breakOutType == 1) {
			//玩家全体破冰 
			//在列表里面把玩家不存在的去掉
			foreach (Role staffInfo in MainScripts.playDataManage.company.sceneStaffList.Values) {
				curRole = mySceneStaffList.Find (item => item.staff.m_SerialId == staffInfo.staff.m_SerialId);
				if (curRole == null) {
					CreateGame_Data.BreakOutList_Read.BreakOutStaff tmpI = breakOutStaffList.Find (item2 => item2.staffId == staffInfo.staff.m_SerialId);
					if (tmpI != null) {
						breakOutStaffList.Remove (tmpI);
					}
				}
			}
			yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<PvpSkillHandle>().PvpPlayAllOutBreak());
		}
		// Passed to SetUpspringShow in the same argument slot where the whole-team branch passes
		// 3f and PvpRolePlayBreakOut passes playTime.
		float perAddValue = 2.5f;
		foreach (CreateGame_Data.BreakOutList_Read.BreakOutStaff tmpStaff in breakOutStaffList) {
			if (MainScripts.playDataManage.company.sceneStaffList.ContainsKey (tmpStaff.staffId)) {
				curRole = mySceneStaffList.Find(item => item.staff.m_SerialId == tmpStaff.staffId);
				if (curRole != null) {
					if (curRole.gameObject.transform.Find (ConfigurationChange.breakOutName) != null) {
						UnityEngine.Object.Destroy (curRole.gameObject.transform.Find (ConfigurationChange.breakOutName).gameObject);
					}
					GameObject tempObject = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1008", curRole.gameObject.transform,Resource_Type.Resource_Effect,true);
					if (tempObject != null) {
						tempObject.name = ConfigurationChange.breakOutName;
						tempObject.transform.localPosition = new Vector3 (-0.0002114955f, -0.01250718f, 0.0005558034f);
						tempObject.transform.localScale = new Vector3 (0.01f, 0.01f, 0.01f);
						tempObject.transform.Find("1008/73_star04").localPosition = new Vector3(0f,0f,-6000f);
					}
					curRole.Play("act1006", WrapMode.Loop, 1f);
					tempPointTag = curRole.gameObject.transform.Find ("pointPos").gameObject;
					// type 1 to 4 selects fun, art, stability or attention. A whole-team break-out
					// adds the shared amount from breakOutList_Read, and any other type adds this
					// staff member's addValue.
					if (tmpStaff.type == 1) {
						if (breakOutList_Read.breakOutType == 1) {
							changeDataFun += breakOutList_Read.breakOutFun;
						} else {
							changeDataFun += tmpStaff.addValue;
						}
						tmpObject = playerValueList [0].Find ("Value0").gameObject;
						scencType = ScencBugShowType.icon1124;
					} else if (tmpStaff.type == 2) {
						if (breakOutList_Read.breakOutType == 1) {
							changeDataArt += breakOutList_Read.breakOutArt;
						} else {
							changeDataArt += tmpStaff.addValue;
						}
						tmpObject = playerValueList[0].Find ("Value1").gameObject;
						scencType = ScencBugShowType.icon1125;
					}else if (tmpStaff.type == 3) {
						if (breakOutList_Read.breakOutType == 1) {
							changeDataStability += breakOutList_Read.breakOutStability;
						} else {
							changeDataStability += tmpStaff.addValue;
						}
						tmpObject = playerValueList[0].Find ("Value2").gameObject;
						scencType = ScencBugShowType.icon1126;
					}else if (tmpStaff.type == 4) {
						if (breakOutList_Read.breakOutType == 1) {
							changeDataAttention += breakOutList_Read.breakOutAttention;
						} else {
							changeDataAttention += tmpStaff.addValue;
						}
						tmpObject = playerValueList[0].Find ("Value4").gameObject;
						scencType = ScencBugShowType.icon1127;
					}
					if (tempPointTag != null && tmpObject != null) {
						if (breakOutList_Read.breakOutType == 1) {
							//玩家全体破冰
							if (curRole.staff.staffType == StaffType.Designer) {
								scencShow.SetUpspringShow(scencType, tempPointTag, tmpObject, breakOutList_Read.breakOutFun, 3f,1,1);
							} else if (curRole.staff.staffType == StaffType.Artist) {
								scencShow.SetUpspringShow(scencType, tempPointTag, tmpObject, breakOutList_Read.breakOutArt, 3f,1,1);
							} else if (curRole.staff.staffType == StaffType.Programmer) {
								scencShow.SetUpspringShow(scencType, tempPointTag, tmpObject, breakOutList_Read.breakOutStability, 3f,1,1);
							} else if (curRole.staff.staffType == StaffType.Market) {
								scencShow.SetUpspringShow(scencType, tempPointTag, tmpObject, breakOutList_Read.breakOutAttention, 3f,1,1);
							}
						} else {
							scencShow.SetUpspringShow(scencType, tempPointTag, tmpObject, tmpStaff.addValue, perAddValue,1,1);
						}
					}
				}
			}
		}
		// The count is later reduced by CutBreakOutNum; if no staff were listed, the stage
		// advances at once.
		if (breakOutStaffList.Count > 0) {
			breakOutStaffCount = breakOutStaffList.Count;
		} else {
			noShowBreakOutEffect ();
		}
	}

	/// <summary>
	/// Called once per finished break-out animation; when the count reaches exactly zero, the staff
	/// are reset and the stage advances.
	/// </summary>
	public void CutBreakOutNum(){
		breakOutStaffCount--;
		if (breakOutStaffCount == 0) {
			stopBreakOutState ();
		}
	}

	/// <summary>
	/// Plays one staff member's break-out: the effect, the cheer animation, the value added to the
	/// matching changeData field and a flying icon. The role is reset playTime + 0.5 s later, which
	/// is 4.5 s with the default.
	/// </summary>
	public void PvpRolePlayBreakOut(Role curRole,CreateGame_Data.BreakOutList_Read.BreakOutStaff breakOutStaff,float playTime = 4){
		if (curRole != null) {
			if (curRole.gameObject.transform.Find (ConfigurationChange.breakOutName) != null) {
				UnityEngine.Object.Destroy (curRole.gameObject.transform.Find (ConfigurationChange.breakOutName).gameObject);
			}
			GameObject tempObject = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1008", curRole.gameObject.transform,Resource_Type.Resource_Effect,true);
			if (tempObject != null) {
				tempObject.name = ConfigurationChange.breakOutName;
				tempObject.transform.localPosition = ConfigurationChange.BREAK_OUT_EFF_POS;
				tempObject.transform.localScale = ConfigurationChange.BREAK_OUT_EFF_SIZE;
			}
			curRole.Play("act1006", WrapMode.Loop, 1f);
			GameObject tmpObject = null;
			GameObject tempPointTag = null;
			ScencBugShowType scencType = ScencBugShowType.icon1124;
			tempPointTag = curRole.gameObject.transform.Find ("pointPos").gameObject;
			if (breakOutStaff.type == 1) {
				if (breakOutList_Read.breakOutType == 1) {
					changeDataFun += breakOutList_Read.breakOutFun;
				} else {
					changeDataFun += breakOutStaff.addValue;
				}
				tmpObject = playerValueList [0].Find ("Value0").gameObject;
				scencType = ScencBugShowType.icon1124;
			} else if (breakOutStaff.type == 2) {
				if (breakOutList_Read.breakOutType == 1) {
					changeDataArt += breakOutList_Read.breakOutArt;
				} else {
					changeDataArt += breakOutStaff.addValue;
				}
				tmpObject = playerValueList[0].Find ("Value1").gameObject;
				scencType = ScencBugShowType.icon1125;
			}else if (breakOutStaff.type == 3) {
				if (breakOutList_Read.breakOutType == 1) {
					changeDataStability += breakOutList_Read.breakOutStability;
				} else {
					changeDataStability += breakOutStaff.addValue;
				}
				tmpObject = playerValueList[0].Find ("Value2").gameObject;
				scencType = ScencBugShowType.icon1126;
			}else if (breakOutStaff.type == 4) {
				if (breakOutList_Read.breakOutType == 1) {
					changeDataAttention += breakOutList_Read.breakOutAttention;
				} else {
					changeDataAttention += breakOutStaff.addValue;
				}
				tmpObject = playerValueList[0].Find ("Value4").gameObject;
				scencType = ScencBugShowType.icon1127;
			}
			if (tempPointTag != null && tmpObject != null) {
				scencShow.SetUpspringShow (scencType, tempPointTag, tmpObject, breakOutStaff.addValue,playTime,1,1);
				StartCoroutine (ResetBreakOut (curRole,playTime+0.5f));
			} else {
				Debug.LogError ("startObject == null && targetObject == null");
			}
		}
	}

	/// <summary>
	/// After the wait it restores the background volume, the idle animation and removes the
	/// break-out effect if the role still exists.
	/// </summary>
	IEnumerator ResetBreakOut(Role curRole,float waitTime){
		yield return new WaitForSeconds (waitTime);
		MainScripts.musicManage.LowerBackVolume (false);
		if (curRole != null) {
			curRole.Play ("act1004", WrapMode.Loop, 1f);
			if (curRole.gameObject.transform.Find (ConfigurationChange.breakOutName) != null) {
				UnityEngine.Object.Destroy (curRole.gameObject.transform.Find (ConfigurationChange.breakOutName).gameObject);
			}
		}
	}

	//停止爆发状态
	private void stopBreakOutState(){
		CancelInvoke ("stopBreakOutState");
		MainScripts.musicManage.LowerBackVolume (false);
		if (mySceneStaffList != null && mySceneStaffList.Count > 0) {
			foreach(CreateGame_Data.BreakOutList_Read.BreakOutStaff tmpStaff in breakOutStaffList){
				curRole = mySceneStaffList.Find(item => item.staff.m_SerialId == tmpStaff.staffId);
				if (curRole != null) {
					curRole.Play ("act1004", WrapMode.Loop, 1f);
					if (curRole.gameObject.transform.Find (ConfigurationChange.breakOutName) != null) {
						UnityEngine.Object.Destroy (curRole.gameObject.transform.Find (ConfigurationChange.breakOutName).gameObject);
					}
				}
			}
		}
		noShowBreakOutEffect ();
	}
	//显示BUG   演示开始的时候调用的是这个
	private void showAppearBugHandle(){
		if (isStopNow) {
			return ;
		}
		if (resoleBugTime > 0) {
			InvokeRepeating("resolveMyBugShowHandle",resoleBugTime/INTERVAL_TIME,resoleBugTime);
		}
		if (pvpResoleBugTime > 0) {
			InvokeRepeating("resolvePvpMyBugShowHandle",pvpResoleBugTime/INTERVAL_TIME,pvpResoleBugTime);
		}
		if (barTime > 0) {
			showBarChangeHandle();
		}
	}
	//显示冒bug点
	private void showMyPopBugHandle(){
		if (mySceneStaffList == null || mySceneStaffList.Count == 0) {
			CancelInvoke ("showMyPopBugHandle");
			return ;
		}
		if (barValue < ConfigurationChange.CONST_NODE_5) {
			popBugIdx = (int)(UnityEngine.Random.value * mySceneStaffList.Count);
			if (mySceneStaffList [popBugIdx].staff.workState == 1) {
				return;
			}
			if ((mySceneStaffList[popBugIdx].gameObject.transform.Find("pointPos")) != null
				&& playerValueList[0].Find("Value3") != null) {
				if (addDataBug >= changeDataBug) {
					CancelInvoke ("showMyPopBugHandle");
					return;
				}
				addDataBug++;
				scencShow.SetUpspringShow(ScencBugShowType.icon1128, mySceneStaffList[popBugIdx].gameObject.transform.Find("pointPos").gameObject, playerValueList[0].Find("Value3").gameObject,1,0,0,1);
			}
		}
	}
	//bug 显示
	public void AddBugHandle(int addBug){
		changeDataBug += addBug;
		playerValueList[0].Find("Value3").GetComponent<UILabel>().text = changeDataBug.ToString();
	}
	//显示冒bug点
	private void showPvpPopBugHandle(){
		if (pvpSceneStaffList == null || pvpSceneStaffList.Count == 0) {
			CancelInvoke ("showPvpPopBugHandle");
			return ;
		}
		if (barValue < ConfigurationChange.CONST_NODE_5) {
			pvpPopBugIdx = (int)(UnityEngine.Random.value * pvpSceneStaffList.Count);
			if ((pvpSceneStaffList[pvpPopBugIdx].gameObject.transform.Find("pointPos")) != null
				&& playerValueList[1].Find("Value3") != null) {
				if (pvpAddDataBug >= pvpChangeDataBug) {
					CancelInvoke ("showPvpPopBugHandle");
					return;
				}
				pvpAddDataBug++;
				scencShow.SetUpspringShow(ScencBugShowType.icon1128, pvpSceneStaffList[pvpPopBugIdx].gameObject.transform.Find("pointPos").gameObject, playerValueList[1].Find("Value3").gameObject,1,0,0,2);
			}
		}
	}
	//Bug消除
	private void resolveMyBugShowHandle(){
		//计算减去bug
		if (mySceneStaffList == null || mySceneStaffList.Count == 0) {
			// With no staff the loop stops, and this flag lets initRoleList restart it once staff
			// are back.
			isNeedEffect = true;
			CancelInvoke ("resolveMyBugShowHandle");
			return ;
		}
		changeDataBug--;
		if (changeDataBug <= 0) {
			changeDataBug = 0;
			CancelInvoke ("resolveMyBugShowHandle");
			playerValueList[0].Find("Value3").GetComponent<UILabel>().text = "0";
			return;
		}
		playerValueList[0].Find("Value3").GetComponent<UILabel>().text = changeDataBug + "";
		//发射消除光效
		popResolveBugIdx = (int)(UnityEngine.Random.value * mySceneStaffList.Count);
		if (mySceneStaffList [popResolveBugIdx].staff.workState == 1) {
			return;
		}
		bugObject = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1014", mySceneStaffList[popResolveBugIdx].gameObject.transform,Resource_Type.Resource_Effect,true);
		if ( bugObject!= null) {
			MainScripts.musicManage.PlaySingleMusic (eMusicState.music1006);
			bugObject.name = bugName;
			bugObject.transform.localRotation = BUG_EFF_ROTATE;
			bugObject.transform.localPosition = BUG_EFF_POS;
			bugObject.transform.localScale = BUG_EFF_SIZE;
		}
	}

	//显示对手的bug
	private void resolvePvpMyBugShowHandle(){
		//计算减去bug
		if (pvpSceneStaffList == null || pvpSceneStaffList.Count == 0) {
			CancelInvoke ("resolvePvpMyBugShowHandle");
			return ;
		}
		pvpChangeDataBug--;
		if (pvpChangeDataBug <= 0) {
			pvpChangeDataBug = 0;
			CancelInvoke ("resolvePvpMyBugShowHandle");
			playerValueList[1].Find("Value3").GetComponent<UILabel>().text = "0";
			return;
		}
		playerValueList[1].Find("Value3").GetComponent<UILabel>().text = pvpChangeDataBug + "";
		//发射消除光效
		popPvpResolveBugIdx = (int)(UnityEngine.Random.value * pvpSceneStaffList.Count);
		bugPvpObject = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1014", pvpSceneStaffList[popPvpResolveBugIdx].gameObject.transform,Resource_Type.Resource_Effect,true);
		if ( bugPvpObject!= null) {
			MainScripts.musicManage.PlaySingleMusic (eMusicState.music1006);
			bugPvpObject.name = bugName;
			bugPvpObject.transform.localRotation = BUG_EFF_ROTATE;
			bugPvpObject.transform.localPosition = BUG_EFF_POS;
			bugPvpObject.transform.localScale = BUG_EFF_SIZE;
		}
	}
	//显示顶部栏
	public void showMakeGameTopBarHandle(){
		if (m_pvpMakeGameTopBar == null) {
			if (MainScripts.isEditor==true) {
				PvpMakeGameTopBar_editor ();
			} else {
				StartCoroutine(PvpMakeGameTopBar_Ie());
			}
		}
	}

	private void PvpMakeGameTopBar_editor(){
		LoadingResourceType.GetResourceLoad(out m_pvpMakeGameTopBar, "Windows/PvpMakeGame/PvpMakeGameTopBar",new Vector3(0,0,0), Vector3.one,"MakeGameTopBar",MainScripts.GetAnchor.transform);
		initViewData();
	}

	IEnumerator PvpMakeGameTopBar_Ie(){
		yield return StartCoroutine (MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle ("", "PvpMakeGameTopBar",Resource_Type.Resource_Windows));
		m_pvpMakeGameTopBar = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle> ().InstanceObject ("PvpMakeGameTopBar", MainScripts.GetAnchor.transform, Resource_Type.Resource_Windows,true);
		initViewData();
	}
	//进入pvp销售阶段
	public void EnterPvpSellGameState(){
		if (m_pvpMakeGameTopBar != null) {
			MainScripts.GetAnchor.GetComponent<PvpMakeGamePane> ().initScenePlayer ();
			isSalesState = true;
			m_pvpMakeGameTopBar.transform.Find ("vs_bg").gameObject.SetActive(false);
			m_pvpMakeGameTopBar.transform.Find ("ProgressBar").gameObject.SetActive(false);
			m_pvpMakeGameTopBar.transform.Find ("torInfo/bars/vs/icon").gameObject.SetActive(false);
			m_pvpMakeGameTopBar.transform.Find ("torInfo/bars/vs/vs").gameObject.SetActive(true);
			m_pvpMakeGameTopBar.transform.Find ("torInfo/bars/vs/vs").GetComponent<UISprite>().spriteName = "g-xl";
			m_pvpMakeGameTopBar.transform.Find ("torInfo/bars/vs/vs").GetComponent<UISprite>().SetDimensions(44,26);
			m_pvpMakeGameTopBar.transform.Find ("torInfo/bars/vs/vs").localPosition = new Vector3(0f,-6f,0f);
			myTatalValue = 0;
			pvpTatalValue = 0;
			m_pvpMakeGameTopBar.transform.Find ("torInfo/values/value0").GetComponent<UILabel>().text = myTatalValue+"";
			m_pvpMakeGameTopBar.transform.Find ("torInfo/values/value1").GetComponent<UILabel>().text = pvpTatalValue+"";
			myResultSellNum = ClientSocketData.createGameData.saleGame_Read.saleNum;
			pvpResultSellNum = ClientSocketData.CopyCity_Data.copycitypvppush_Read.allsales;
			initPvpSellButtomGameView ();
		}
	}
	//初始化底部栏
	private void initPvpSellButtomGameView(){
		if(m_pvpMakeGameTopBar!=null){
			distributionPopPointHandle (12);
			passTime = 0f;
			showAppearPoint ();
		}
	}
	//显示广告事件
	public void showSaleEvent(int theSale){
		saleEventNum = theSale;
	}
	//触发网络结果
	public void OpenPvpResultSalesPanel() {
		if (m_pvpMakeGameTopBar != null) {
			StartCoroutine (ShowPvpResultAnimation ());
		}
	}
	/// <summary>
	/// Plays the win or lose animations on each side's first staff member; a tie counts as a loss
	/// for me. After 0.8 s the centre effect is hidden and the result panel opens, and 0.2 s later
	/// the VS block is hidden.
	/// </summary>
	IEnumerator ShowPvpResultAnimation(){
		MainScripts.musicManage.PlayBackMusic (eMusicState.music1002, true);
		if (myResultSellNum > pvpResultSellNum) {
			MainScripts.musicManage.PlaySingleMusic (eMusicState.music1041);
			if (mySceneStaffList != null && mySceneStaffList.Count>0) {
				mySceneStaffList[0].Play("act1007",WrapMode.Loop,1f);
			}
			if (pvpSceneStaffList != null && pvpSceneStaffList.Count>0) {
				pvpSceneStaffList[0].Play("act1003",WrapMode.Once,1f);
			}
		}else {
			MainScripts.musicManage.PlaySingleMusic (eMusicState.music1042);
			if (mySceneStaffList != null && mySceneStaffList.Count>0) {
				mySceneStaffList[0].Play("act1003",WrapMode.Once,1f);
			}
			if (pvpSceneStaffList != null && pvpSceneStaffList.Count>0) {
				pvpSceneStaffList[0].Play("act1007",WrapMode.Loop,1f);
			}
		}
		if (m_pvpMakeGameTopBar != null) {
			m_pvpMakeGameTopBar.transform.Find ("torInfo").GetComponent<TweenAlpha> ().enabled = true;
		}
		yield return new WaitForSeconds (0.8f);
		if (topCenterEff != null) {
			topCenterEff.SetActive (false);
		}
		MainScripts.GetAnchor.GetComponent<PvpResultSellGamePanel> ().OpenPvpResultSellGameHandle ();
		yield return new WaitForSeconds (0.2f);
		if (m_pvpMakeGameTopBar != null) {
			m_pvpMakeGameTopBar.transform.Find ("torInfo").gameObject.SetActive(false);
		}
	}
	//隐藏顶部栏
	public void hideMakeGameTopBarHandle(){
		CancelInvoke ("showMyPopBugHandle");
		CancelInvoke ("showPvpPopBugHandle");
		CancelInvoke ("resolveMyBugShowHandle");
		CancelInvoke ("resolvePvpMyBugShowHandle");
		if (m_pvpMakeGameTopBar == null) {
			return;
		}
		barValue = 0;
		isMakeGame = false;
		isNeedEffect = false;
		changeDataFun = 0;
		changeDataArt = 0;
		changeDataStability = 0;
		changeDataBug = 0;
		changeDataAttention = 0;
		addDataBug = 0;
		addDataAttention = 0;
		myTatalValue = 0;
		changePvpDataFun = 0;
		changePvpDataArt = 0;
		changePvpDataStability = 0;
		changePvpDataAttention = 0;
		pvpChangeDataBug = 0;
		pvpAddDataBug = 0;
		pvpTatalValue = 0;
		mySceneStaffList.Clear ();
		pvpSceneStaffList.Clear ();
		saleEventNum = 0;
		isSalesState = false;
		isShowEvent = false;
		LoadingResourceType.DestoryObject(m_pvpMakeGameTopBar);
		m_pvpMakeGameTopBar = null;
		MainScripts.GetAnchor.GetComponent<MainViewHandle> ().setMainPanelVisible (true);
	}
	//初始化界面数据
	private void initViewData(){
		ClientSocketData.createGameData.newGameDataManager.isMakeGame = true;
		MainScripts.GetAnchor.GetComponent<MainViewHandle> ().setMainPanelVisible (false);
		MainScripts.GetAnchor.GetComponent<PvpMakeGamePane> ().hidePvpVsPanel ();
		if (m_pvpMakeGameTopBar != null) {
			m_ProgressBar=m_pvpMakeGameTopBar.transform.Find("ProgressBar").gameObject;
			StartCoroutine (loadResultBugEff());
			if (playerValueList == null) {
				playerValueList = new List<Transform>();
			}
			playerValueList.Clear();
			playerValueList.Add(m_pvpMakeGameTopBar.transform.Find("vs_bg/player0"));
			playerValueList.Add(m_pvpMakeGameTopBar.transform.Find("vs_bg/player1/info"));
			if(ClientSocketData.createGameData.hasGameDetail_Read.gameNum==1 && ClientSocketData.createGameData.createGame_Write.theme>0){
				SetStopBtnVisible(false);
			}else{
				SetStopBtnVisible(true);
			}
				
			m_pvpMakeGameTopBar.name="pvpMakeGameTopBar";
			//bug
			bugCaseIdx=  (int)(UnityEngine.Random.value * 3);
			if (bugCaseIdx > 0) {
				pvpBugCaseIdx = bugCaseIdx - 1;
			} else {
				pvpBugCaseIdx = bugCaseIdx + 1;
			}
			allBugIdx = 0;
			for (int i = 0; i < 7; i++) {
				allBugIdx += ConfigurationChange.BUG_POP_CASE [bugCaseIdx, i];
			}
			pvpBugIdx = 0;
			for (int i = 0; i < 7; i++) {
				pvpBugIdx += ConfigurationChange.BUG_POP_CASE [pvpBugCaseIdx, i];
			}
			curCompanyLv = MainScripts.playDataManage.company.companyInfo.m_CompanyLevel;
			allBugNum = BUG_NUM * curCompanyLv;
			// Reverses countNode1's theme formula to get the opponent's level, for example
			// funStart 12 and m_rank1 2 give 12 / 4 = 3 and 6 bugs; integer division drops any
			// remainder.
			pvpCompanyLv=ClientSocketData.CopyCity_Data.copycitypvppush_Read.funStart/(6-ClientSocketData.createGameData.newGameDataManager.curThemeAndChanel.m_rank1);
			pvpAllBugNum= BUG_NUM * pvpCompanyLv;
			isStopNow = false;
			showGameDetail ();
			changeDataFun = 0;
			changeDataArt = 0;
			changeDataStability = 0;
			changeDataBug = 0;
			changeDataAttention = 0;
			myTatalValue = 0;
			changePvpDataFun = 0;
			changePvpDataArt = 0;
			changePvpDataStability = 0;
			pvpChangeDataBug = 0;
			changePvpDataAttention = 0;
			pvpTatalValue = 0;
			freshCurStateData ();
		}
		initRoleList ();
	}

	/// <summary>
	/// Writes both players' names and icons. The city name comes from the checkpoint id when it is
	/// positive, otherwise from the offline city id.
	/// </summary>
	private void showGameDetail(){
		if(m_pvpMakeGameTopBar!=null){
			m_pvpMakeGameTopBar.transform.Find("vs_bg/player0/playerName").GetComponent<UILabel>().text=MainScripts.playDataManage.company.companyInfo.m_CompanyName;
			m_pvpMakeGameTopBar.transform.Find("torInfo/names/name0").GetComponent<UILabel>().text=MainScripts.playDataManage.company.companyInfo.m_CompanyName;
			m_pvpMakeGameTopBar.transform.Find("torInfo/icons/icon0").GetComponent<UISprite>().spriteName=MainScripts.playDataManage.company.companyInfo.m_CompanyIcon+"";
			int cityIdx;
			if (ClientSocketData.CopyCity_Data.copycityrequestChectPoint_Write.checkpointId > 0) {
				cityIdx = ClientSocketData.CopyCity_Data.copycityrequestChectPoint_Write.checkpointId;
			} else {
				cityIdx = ClientSocketData.CopyCity_Data.offOnline_CityInfo_Read.cityId;
			}
			if (cityIdx > 0) {
				currenCity = MainScripts.GetDataBase.copycity [cityIdx];
				if (currenCity != null) {
					m_ProgressBar.transform.Find ("gameNameTxt").GetComponent<UILabel> ().text = currenCity.m_placename;
					progressDetail = ClientSocketData.createGameData.progressDetailHandle_Read; 
				}
			}
			m_pvpMakeGameTopBar.transform.Find("vs_bg/player1/info/playerName").GetComponent<UILabel>().text=ClientSocketData.CopyCity_Data.copycitypvppush_Read.cityPlayerName;
			m_pvpMakeGameTopBar.transform.Find("torInfo/names/name1").GetComponent<UILabel>().text=ClientSocketData.CopyCity_Data.copycitypvppush_Read.cityPlayerName;
			m_pvpMakeGameTopBar.transform.Find("torInfo/icons/icon1").GetComponent<UISprite>().spriteName=ClientSocketData.CopyCity_Data.copycitypvppush_Read.icon+"";
		}
	}

	/// <summary>
	/// Rewrites the opponent's name and icon labels the same way showGameDetail does.
	/// </summary>
	public void UpdateEnemyHandle(){
		m_pvpMakeGameTopBar.transform.Find("vs_bg/player1/info/playerName").GetComponent<UILabel>().text=ClientSocketData.CopyCity_Data.copycitypvppush_Read.cityPlayerName;
		m_pvpMakeGameTopBar.transform.Find("torInfo/names/name1").GetComponent<UILabel>().text=ClientSocketData.CopyCity_Data.copycitypvppush_Read.cityPlayerName;
		m_pvpMakeGameTopBar.transform.Find("torInfo/icons/icon1").GetComponent<UISprite>().spriteName=ClientSocketData.CopyCity_Data.copycitypvppush_Read.icon+"";
	}

	//显示升值特效
	private void showRiseStateEffect(int idx){
		if (m_ProgressBar != null) {
			m_ProgressBar.transform.Find ("AllValue" + idx + "/Icon").GetComponent<Animator>().enabled = true;
		}
	}

	/// <summary>
	/// Rebuilds both staff lists from the player objects held by PvpMakeGamePane, keeping each
	/// player/role Role and adding up their template grades for the weighted splits.
	/// </summary>
	public void initRoleList(){
		if (m_pvpMakeGameTopBar == null) {
			return;
		}
		if (mySceneStaffList == null) {
			mySceneStaffList = new List<Role> ();
		}
		mySceneStaffList.Clear ();
		myTotalSceneGrade = 0;
		Role staffInfo = null;
		myPlayerList=MainScripts.GetAnchor.GetComponent<PvpMakeGamePane>().myPlayerList;
		if (myPlayerList != null) {
			foreach (GameObject gObject in myPlayerList) {
				staffInfo = gObject.transform.Find("player/role").GetComponent<Role>();
				if (staffInfo != null) {
					mySceneStaffList.Add (staffInfo);
					myTotalSceneGrade+=staffInfo.staff.staffTemplate.m_grade;
				}
			}
		}
		if (pvpSceneStaffList == null) {
			pvpSceneStaffList = new List<Role> ();
		}
		pvpSceneStaffList.Clear ();
		pvpTotalSceneGrade = 0;
		pvpPlayerList=MainScripts.GetAnchor.GetComponent<PvpMakeGamePane>().pvpPlayerList;
		if (pvpPlayerList != null) {
			foreach (GameObject gObject in pvpPlayerList) {
				staffInfo = gObject.transform.Find("player/role").GetComponent<Role>();
				if (staffInfo != null) {
					pvpSceneStaffList.Add (staffInfo);
					pvpTotalSceneGrade+=staffInfo.staff.staffTemplate.m_grade;
				}
			}
		}
		if (scencShow == null) {
			scencShow = GameObject.Find ("SceneRoot").transform.GetComponent<ScencShow> ();				
		}
		// Restarts the bug resolution if the debug stage was waiting for staff.
		if (ClientSocketData.createGameData.newGameDataManager.isDebugState && isNeedEffect) {
			showAppearBugHandle ();
		}
	}
	//刷新颜色条状态
	private void freshColorBarState(int curValue){
		curGameState = 0;
		curbarState = 0;
		if (curValue > ConfigurationChange.CONST_NODE_5) {
			curGameState = 5;
			curbarState = curGameState;
		}
		else if (curValue == ConfigurationChange.CONST_NODE_1) {
			curGameState = 0;
			curbarState = 1;
		}else if (curValue == ConfigurationChange.CONST_NODE_2 - ConfigurationChange.DEDUCT_NODE_VALUE) {
			curGameState = 1;
			curbarState = 1;
		}else if (curValue == ConfigurationChange.CONST_NODE_2) {
			curGameState = 1;
			curbarState = 2;
		}else if (curValue == ConfigurationChange.CONST_NODE_3 - ConfigurationChange.DEDUCT_NODE_VALUE) {
			curGameState = 2;
			curbarState = 3;
		} else if (curValue == ConfigurationChange.CONST_NODE_3) {
			curGameState = 2;
			curbarState = 3;
		}else if (curValue == ConfigurationChange.CONST_NODE_4 - ConfigurationChange.DEDUCT_NODE_VALUE) {
			curGameState = 3;
			curbarState = 3;
		}else if (curValue == ConfigurationChange.CONST_NODE_4) {
			curGameState = 3;
			curbarState = 3;
		}else if (curValue == ConfigurationChange.CONST_NODE_5) {
			curGameState = 4;
			if (changeDataBug <= 0) {
				curbarState = 5;
			} else {
				curbarState = 4;
			}
		}
		if (m_ProgressBar == null) {
			return ;
		}
		if (curGameState < 1) {
			m_pvpMakeGameTopBar.transform.Find ("torInfo/bars/vs/icon").gameObject.SetActive(false);
			m_pvpMakeGameTopBar.transform.Find ("torInfo/bars/vs/vs").gameObject.SetActive(true);
			m_pvpMakeGameTopBar.transform.Find ("torInfo/bars/vs/vs").GetComponent<UISprite>().spriteName = "g-vs1";
			m_pvpMakeGameTopBar.transform.Find ("torInfo/bars/vs/vs").GetComponent<UISprite>().SetDimensions(72,30);
			m_pvpMakeGameTopBar.transform.Find ("torInfo/bars/vs/vs").localPosition = new Vector3(3f,-6f,0f);
		} else if (curGameState < 4) {
			// States 1 to 3 show icon1124 to icon1126, state 4 shows icon1128 and state 5 shows
			// icon1127.
			changeTopVsIcon ("icon"	+ (1124 + curGameState - 1));
		} else if (curGameState == 4) {
			changeTopVsIcon ("icon"	+ (1124 + curGameState));
		}else if (curGameState == 5) {
			changeTopVsIcon ("icon"	+ (1124 + curGameState - 2));
		}
		// Marks each finished attribute frame; for example state 2 sets icon1124 and icon1125 on
		// AllValue0 and AllValue1.
		for (int i = 0; i < curGameState; i++) {
			(m_ProgressBar.transform.Find ("AllValue" + i + "/Icon/colorState_" + i)).GetComponent<UISprite> ().spriteName = "y_frame_a";
			if (i < 3) {
				(m_ProgressBar.transform.Find ("AllValue" + i + "/Icon/desTxt")).GetComponent<UISprite> ().spriteName = "icon"	+ (1124 + i);
			} else if (i == 3) {
				(m_ProgressBar.transform.Find ("AllValue" + i + "/Icon/desTxt")).GetComponent<UISprite> ().spriteName = "icon1128";
			} else if (i == 4) {
				(m_ProgressBar.transform.Find ("AllValue" + i + "/Icon/desTxt")).GetComponent<UISprite> ().spriteName = "icon1127";
			}
		}
		for (int i = 0; i < curbarState; i++) {
			(m_ProgressBar.transform.Find ("bars/progress_" + i)).gameObject.SetActive(true);
			(m_ProgressBar.transform.Find ("bars/progress_" + i)).GetComponent<UISprite> ().fillAmount = 1;
		}
	}

	/// <summary>
	/// Replaces the VS text with the given icon sprite and hides the centre effect.
	/// </summary>
	public void changeTopVsIcon(string newIcon){
		if (m_pvpMakeGameTopBar != null) {
			m_pvpMakeGameTopBar.transform.Find ("torInfo/bars/vs/icon").gameObject.SetActive(true);
			m_pvpMakeGameTopBar.transform.Find ("torInfo/bars/vs/vs").gameObject.SetActive(false);
			m_pvpMakeGameTopBar.transform.Find ("torInfo/bars/vs/icon").GetComponent<UISprite>().spriteName = newIcon;
			if (topCenterEff != null) {
				topCenterEff.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Adds to my total when whoValue is 1 and to the opponent's otherwise, then plays the label
	/// bounce and fly effect for index whoValue − 1.
	/// </summary>
	public void changeTopVsValue(int newAdd,int whoValue,int type=0){
		if (whoValue == 1) {
			myTatalValue += newAdd;
		} else {
			pvpTatalValue += newAdd;
		}
		StartCoroutine (ShowTopValueBounceEff (whoValue - 1));
		StartCoroutine (ShowTopPvpEff (type,whoValue-1));
	}

	/// <summary>
	/// Replays the label's position tween, then after 0.3 s sets its y back to 0.
	/// </summary>
	IEnumerator ShowTopValueBounceEff(int whoValue){
		if (m_pvpMakeGameTopBar != null && m_pvpMakeGameTopBar.transform.Find ("torInfo/values/value" + whoValue) != null) {
			m_pvpMakeGameTopBar.transform.Find ("torInfo/values/value" + whoValue).GetComponent<TweenPosition> ().ResetToBeginning ();
			m_pvpMakeGameTopBar.transform.Find ("torInfo/values/value" + whoValue).GetComponent<TweenPosition> ().enabled = true;
			m_pvpMakeGameTopBar.transform.Find ("torInfo/values/value" + whoValue).GetComponent<TweenPosition> ().PlayForward ();
			yield return new WaitForSeconds (0.3f);
			if (m_pvpMakeGameTopBar != null) {
				m_pvpMakeGameTopBar.transform.Find ("torInfo/values/value" + whoValue).localPosition = new Vector3 (m_pvpMakeGameTopBar.transform.Find ("torInfo/values/value" + whoValue).localPosition.x, 0, 0);
			}
		}
	}

	/// <summary>
	/// Flies an effect from my end or the opponent's end of the VS bar to the centre effect in 0.5
	/// s; type 0 grows it from 0.1 to 1, and any other type grows it from 1 to 2. The totals only
	/// refresh when it arrives.
	/// </summary>
	IEnumerator ShowTopPvpEff(int type,int whoValue){
		if (m_pvpMakeGameTopBar != null) {
			GameObject topPvpEff = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle> ().InstanceObject("effect1077_2", m_pvpMakeGameTopBar.transform.FindChild("torInfo/bars/bar0"), Resource_Type.Resource_Effect,true);
			if (type == 0) {
				topPvpEff.transform.localScale = new Vector3 (0.1f, 0.1f, 0.1f);
				TweenScale.Begin (topPvpEff, 0.5f, Vector3.one);
			} else {
				topPvpEff.transform.localScale = Vector3.one;
				TweenScale.Begin (topPvpEff, 0.5f, new Vector3(2f,2f,2f));
			}
			topPvpEff.SetActive (true);
			if (whoValue == 0) {
				topPvpEff.transform.localRotation = new Quaternion (0f, 180f, 0f, 0f);
				topPvpEff.transform.localPosition = Vector3.one;
			} else {
				topPvpEff.transform.localPosition = new Vector3 (VS_BAR_MAX_WIDTH, 0f, 0f);
			}
			TweenPosition.Begin(topPvpEff, 0.5f, topCenterEff.transform.localPosition);
			topPvpEff.name = "flyEff";
			yield return new WaitForSeconds (0.5f);
			freshTopVsTotalValue ();
			// In the sales phase the incident opens once my total reaches saleEventNum, and the
			// game timer is paused first.
			if (isSalesState && saleEventNum > 0 && myTatalValue>=saleEventNum && !isShowEvent) {
				isShowEvent = true;
				MainScripts.GetAnchor.GetComponent<CreateGameEventHandle> ().stopMakeGameTime (true);
				StartCoroutine (MainScripts.GetAnchor.GetComponent<UIIncidentHandle> ().OpenIncident (0f, UIIncidentHandle.incidentStage.flag3));
			}
			UnityEngine.Object.Destroy (topPvpEff);

		}
	}
	//刷新顶部vs的值
	private void freshTopVsTotalValue(){
		if (m_pvpMakeGameTopBar != null) {
			m_pvpMakeGameTopBar.transform.Find ("torInfo/values/value0").GetComponent<UILabel> ().text = myTatalValue + "";
			m_pvpMakeGameTopBar.transform.Find ("torInfo/values/value1").GetComponent<UILabel> ().text = pvpTatalValue + "";
			totalValue = myTatalValue + pvpTatalValue;
			if (myTatalValue == 0 && pvpTatalValue == 0) {
				myValueRatio = 0.5f;
			} else {
				myValueRatio = (float)myTatalValue / totalValue ;
			}
			curMyWidth = (int)(VS_BAR_MAX_WIDTH * myValueRatio);
			m_pvpMakeGameTopBar.transform.Find ("torInfo/bars/bar0").GetComponent<UISprite> ().SetDimensions (curMyWidth, 22);
			TweenPosition.Begin (m_pvpMakeGameTopBar.transform.Find ("torInfo/bars/vs").gameObject, 0.3f, new Vector3 (-246 + curMyWidth, -3.2f, 0f));
			if (topCenterEff != null) {
				TweenPosition.Begin (topCenterEff, 0.3f, new Vector3(curMyWidth, 0f, 0f));
			}
		}
	}
	//刷新当前的阶段数据
	public void freshCurStateData(bool isFreshBar=true){
		if (m_pvpMakeGameTopBar != null && playerValueList!=null && playerValueList.Count > 0) {
			addDataBug = changeDataBug;
			pvpAddDataBug = pvpChangeDataBug;
			addDataAttention = changeDataAttention;
			playerValueList[0].Find("Value0").GetComponent<UILabel>().text = changeDataFun + "";
			playerValueList[0].Find("Value1").GetComponent<UILabel>().text =  changeDataArt + "";
			playerValueList[0].Find("Value2").GetComponent<UILabel>().text = changeDataStability + "";
			playerValueList[0].Find("Value4").GetComponent<UILabel>().text = changeDataAttention + "";
			//pvp
			playerValueList[1].Find("Value0").GetComponent<UILabel>().text = changePvpDataFun + "";
			playerValueList[1].Find("Value1").GetComponent<UILabel>().text = changePvpDataArt + "";
			playerValueList[1].Find("Value2").GetComponent<UILabel>().text = changePvpDataStability + "";
			playerValueList[1].Find("Value4").GetComponent<UILabel>().text = changePvpDataAttention + "";
			myTatalValue=changeDataFun+changeDataArt+changeDataStability+int.Parse(playerValueList[0].Find("Value4").GetComponent<UILabel>().text);
			pvpTatalValue=changePvpDataFun+changePvpDataArt+changePvpDataStability+changePvpDataAttention;
			freshTopVsTotalValue ();
			if (isFreshBar) {
				freshColorBarState (barValue);
			}
			playerValueList[0].Find("Value3").GetComponent<UILabel>().text = changeDataBug + "";
			playerValueList[1].Find("Value3").GetComponent<UILabel>().text = pvpChangeDataBug + "";
		}
	}
	//刷新内部指针数值变化
	public void freshMakeGameValue(int type,int addValue,bool afterAdd = true){
		if ( playerValueList != null && playerValueList.Count > 0) {
			if (type == 0) {
				if (afterAdd) {
					changeDataFun += addValue;
					progressDetail.funNum += addValue;
				}
				if (int.Parse (playerValueList [0].Find ("Value0").GetComponent<UILabel> ().text) < progressDetail.funNum) {
					playerValueList[0].Find("Value0").GetComponent<UILabel>().text = int.Parse(playerValueList[0].Find("Value0").GetComponent<UILabel>().text)+addValue + "";
					changeTopVsValue (addValue, 1);
				}
			} else if (type == 1) {
				if (afterAdd) {
					changeDataArt += addValue;
					progressDetail.artNum += addValue;
				}
				if (int.Parse (playerValueList [0].Find ("Value1").GetComponent<UILabel> ().text) < progressDetail.artNum) {
					playerValueList[0].Find("Value1").GetComponent<UILabel>().text = int.Parse(playerValueList[0].Find("Value1").GetComponent<UILabel>().text)+addValue + "";
					changeTopVsValue (addValue, 1);
				}
			} else if (type == 2) {
				if (afterAdd) {
					changeDataStability += addValue;
					progressDetail.stabilityNum += addValue;
				}
				if (int.Parse (playerValueList [0].Find ("Value2").GetComponent<UILabel> ().text) < progressDetail.stabilityNum) {
					playerValueList[0].Find("Value2").GetComponent<UILabel>().text = int.Parse(playerValueList[0].Find("Value2").GetComponent<UILabel>().text)+addValue + "";
					changeTopVsValue (addValue, 1);
				}
			} else if (type == 3) {
				Debug.LogError("changeDataAttention:"+changeDataAttention+"AllValue4/Value:"+playerValueList [0].Find ("Value4").GetComponent<UILabel>().text);
				if (afterAdd) {
					changeDataAttention += addValue;
					progressDetail.attentionNum += addValue;
				}
				if (int.Parse (playerValueList [0].Find ("Value4").GetComponent<UILabel> ().text) < progressDetail.attentionNum) {
					playerValueList[0].Find("Value4").GetComponent<UILabel>().text = int.Parse(playerValueList[0].Find("Value4").GetComponent<UILabel>().text)+addValue + "";
					changeTopVsValue (addValue, 1);
				}
			}
		}
	}

	/// <summary>
	/// Game types 7 and 8 always hide the stop button; other types follow isVisible.
	/// </summary>
	public void SetStopBtnVisible(bool isVisible){
		if (m_ProgressBar != null) {
			if (ClientSocketData.createGameData.progressDetailHandle_Read.gameType == 8 || ClientSocketData.createGameData.progressDetailHandle_Read.gameType == 7) {
				m_ProgressBar.transform.Find ("StopGameBtn").gameObject.SetActive (false);
			} else {
				m_ProgressBar.transform.Find ("StopGameBtn").gameObject.SetActive (isVisible);
			}
		}
	}
}
