/*
 * Drives the game show panel: opening sends a state-0 request to the server and loads the panel
 * prefab, directly in the editor or through an asset bundle coroutine, and initViewData then hides
 * the main pane and starts repeating comment bubbles and music. Server replies come in through the
 * public handlers, which rebuild the rank list, switch the panel between not-entered (0), entered
 * (1) and ended (2) layouts, and re-arm timers. Shared fields carry the state between calls:
 * isShowState, oldGirl, leftTime, curFanNum, the pooled rank rows in m_ClearList and the spawned
 * models in m_GirlList. Timers are started by InvokeRepeating with method names as strings, so
 * renaming those methods silently stops them. GameShowPanelCloseClickHandle cancels most timers,
 * destroys pooled objects and resets state so the next open starts fresh.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using static GameShow_Data;
using System;

/// <summary>
/// 游戏展会面板.
/// </summary>
public class GameShowPanelHandle : MonoBehaviour {
    private const int OPEN_GAMESHOW_TIME = 72600;
	/// <summary>
	/// showGameComments reads its cue from this base index plus a random offset scaled by
	/// COMMENT_CUE_LARGEST.
	/// </summary>
	private const int COMMENT_CUE_IDX = 30001;
	private const int COMMENT_CUE_LARGEST = 10;
	private const int DIALOG_FAREST_X = 974;//文本框离屏幕左侧近横坐标
	private const int DIALOG_FAREST_Y = 70;//文本框离屏幕最上近纵坐标
	/// <summary>
	/// The LOWEST values start the random bubble range and the FAREST values give its width, so x
	/// spans -516 to 458 and y spans -250 to -180.
	/// </summary>
	private const float DIALOG_LOWEST_Y = -250f;
	private const float DIALOG_LOWEST_X = -516f;
	/// <summary>
	/// At this many hired girls or more, the hire button is disabled in state 1 and after each
	/// model rebuild.
	/// </summary>
	private const int MAX_GIRL_NUM = 10;
	/// <summary>
	/// This is the prefix for the countdown label. When it is empty, freshViewTimeData blanks the
	/// label and cancels the countdown.
	/// </summary>
	private string timeStaticStr = string.Empty;
	private GameObject m_GameShowPanel;
	private GameObject rankObj;
	/// <summary>
	/// Rank rows are cloned from rankObj and reused on every refresh. Surplus rows are hidden, and
	/// all of them are destroyed on close.
	/// </summary>
	private List<GameObject> m_ClearList;
	private List<GameObject> m_GirlList;
	private ScencShow scencShow;
	/// <summary>
	/// Seconds left on the countdown. It is set from the server reply or computed in the ended
	/// state, then decremented once per second.
	/// </summary>
	private int leftTime;
	/// <summary>
	/// Holds the fund value when no game has been entered, or the masonry value once one has (see
	/// freshGoldNum).
	/// </summary>
	private long companyFund;
	private OpenGameShowPanel_Read openGameShowPanel_Read;
	/// <summary>
	/// rankInfo, gameTyle, gameStr, len and oo are scratch values for FreshRankPanel's row loop and
	/// carry nothing between calls.
	/// </summary>
	private OpenGameShowPanel_Read.GameShowRankInfo rankInfo;
	private BaseTypeexpandTemplate gameTyle;
	private string gameStr;
	private int len;
	private GameObject oo;
	/// <summary>
	/// Last girl count received from the server. A change triggers initGirlModle, and it is reset
	/// to 0 on close.
	/// </summary>
	private byte oldGirl;
	/// <summary>
	/// Fans added per second in state 1. It also sets the changeFansNumHandle tick interval.
	/// </summary>
	private int addFanPerSecond;
	private int curFanNum;
	/// <summary>
	/// -1 means no layout has been applied yet. This forces the first FreshRankPanel to call
	/// setGameShowState even though it only switches on change.
	/// </summary>
	private int isShowState = -1;
	private int gameGrade;
	/// <summary>
	/// Row of the player's own company, found by name in FreshRankPanel, so changeFansNumHandle can
	/// update its count.
	/// </summary>
	private GameObject myRankInfo;
	/// <summary>
	/// Entry cost computed in state 0. GameShowReturnHandle also reports it to analytics.
	/// </summary>
	private double showGameMoney;
	private string comStr = string.Empty;
	private int comIdx;
	private int rodamNum;
	private Vector3 dialogPos;
 


    /// <summary>
    /// 初始化.
    /// </summary>
    void Start() {

    }

    void Update() {

    }

	/// <summary>
	/// 打开游戏展会窗口.
	/// </summary>
	public void OpenGameShowPaneHandle() {
		// Acts only while no panel exists, so repeat clicks neither resend the request nor create
		// a second panel.
		if (m_GameShowPanel == null) {
			// State 0 is sent on open, and GameShowPanelCloseClickHandle sends 1 on close.
			openGameShowQuest (0);
			if (MainScripts.isEditor) {
				GameShowPanel_editor ();
			} else {
				StartCoroutine (GameShowPanel_Ie ());
			}
		}
	}
	/// <summary>
	/// 加载预制编辑功能.
	/// </summary>
	/// 
    private void GameShowPanel_editor() {
        LoadingResourceType.GetResourceLoad(out m_GameShowPanel, "Windows/TimingActivity/GameShow/GameShowPanel", MainScripts.GetAnchor.transform, true);
        initViewData();
    }
	/// <summary>
	/// 加载游戏展会预制.
	/// </summary>
	/// 
	private IEnumerator GameShowPanel_Ie(){
		// Waits for the bundle download to finish, so initViewData only runs after m_GameShowPanel
		// has been instanced.
		yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty,"GameShowPanel", Resource_Type.Resource_Windows));
		m_GameShowPanel = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("GameShowPanel", MainScripts.GetAnchor.transform,  Resource_Type.Resource_Windows,true);
		initViewData ();
	}
	/// <summary>
	/// 初始化界面数据
	/// </summary>
	/// 
	private void initViewData(){
		// Hiding the main pane and lowering the marquee are both undone in
		// GameShowPanelCloseClickHandle.
		if (MainScripts.GetAnchor.GetComponent<MainViewHandle>().m_mainPane != null) {
			MainScripts.GetAnchor.GetComponent<MainViewHandle>().m_mainPane.SetActive (false);
		}
		MainScripts.GetAnchor.GetComponent<NewsHandle>().changeMarqueeDepth(false);
		if (m_ClearList == null) {
			m_ClearList = new List<GameObject>();
		}
		// This hidden template row is what every rank row is cloned from and positioned against.
		rankObj = m_GameShowPanel.transform.Find("contents/rankPanel/RankListPanel/gameShowRankInfo").gameObject;
		// scencShow plays the fly-to-icon animations in GameShowReturnHandle and
		// HireGirlReturnHandle.
		scencShow = GameObject.Find ("SceneRoot").transform.GetComponent<ScencShow> ();
		m_GameShowPanel.transform.Find("contents/centerStaffPanel/companyInfo/companyIcon").GetComponent<UISprite>().spriteName = MainScripts.playDataManage.company.companyInfo.m_CompanyIcon.ToString();
		m_GameShowPanel.transform.Find("contents/centerStaffPanel/companyInfo/Companyname").GetComponent<UILabel>().text = MainScripts.playDataManage.company.companyInfo.m_CompanyName;
		freshGoldNum ();
		// Resetting to -1 makes the next FreshRankPanel reapply the layout for whatever state the
		// server reports.
		isShowState = -1;
		// Comment bubbles start after 3 s and repeat every 6 s; music starts after 5 s and repeats
		// every 20 s. The bubbles stop in the ended state or on close, and the music only on
		// close.
		InvokeRepeating ("showCommentHandle",3f,6f);
		InvokeRepeating ("playGameShowMusicEff",5f,20f);
	}
	/// <summary>
	/// 播放展会打开时的背景
	/// </summary>
	private void playGameShowMusicEff(){
		MainScripts.musicManage.PlaySingleMusic (eMusicState.music1016);
	}
	/// <summary>
	/// 刷新钱或者是零钱
	/// </summary>
	public void freshGoldNum(){
		if (m_GameShowPanel != null) {
			// Until data exists and a game name is set, the fund is shown with icon1129. After
			// entering, masonry is shown with icon1131.
			if (openGameShowPanel_Read == null || string.IsNullOrEmpty (openGameShowPanel_Read.myGameName)) {
				companyFund = MainScripts.playDataManage.company.companyInfo.companyResource [CompanyResource.CompanyFund] ;
				m_GameShowPanel.transform.Find("contents/moneyIcon").GetComponent<UISprite>().spriteName = "icon1129";
			} else {
				m_GameShowPanel.transform.Find("contents/moneyIcon").GetComponent<UISprite>().spriteName = "icon1131";
				companyFund =  MainScripts.playDataManage.company.companyInfo.companyResource [CompanyResource.CompanyMasonry];
			}
			m_GameShowPanel.transform.FindChild ("contents/moneyTxt").GetComponent<UILabel> ().text = ToolSet.RegularizationValue (companyFund, 2);
		}
	}
	/// <summary>
	/// 向服务器发送游戏展会的请求
	/// </summary>
	/// <param name="value">Value.</param>
	private void openGameShowQuest(int value){
		// The value is narrowed to a byte before sending.
		ClientSocketData.gameShow_Data.openGameShowPanel_Write.state = (Byte)value;
		ClientSocketData.gameShow_Data.openGameShowPanel_Write.Send(22,0,ClientSocketData.clientTcp_Game.clientTcp.writeCache);
	}
	/// <summary>
	/// 更新排名面板信息.
	/// </summary>
	public void FreshRankPanel() {
		// The reply is cached here because freshGoldNum, setGameShowState(2) and
		// HireGirlReturnHandle read this field, so it must be set before they run.
		openGameShowPanel_Read = ClientSocketData.gameShow_Data.openGameShowPanel_Read;
		if (m_GameShowPanel != null) {
			// Models are rebuilt only when the count changes. Since oldGirl starts at 0, a zero
			// count spawns nothing.
			if(oldGirl != openGameShowPanel_Read.myGirlNum){
				oldGirl = openGameShowPanel_Read.myGirlNum;
				initGirlModle();
			}
			// An empty game name means the company has not entered. The layout is switched only on
			// a change of state, not on every refresh.
			if(string.IsNullOrEmpty(openGameShowPanel_Read.myGameName)){
				if(isShowState != 0){
					setGameShowState(0);
				}
				m_GameShowPanel.transform.Find("contents/centerStaffPanel/beforeGame/games/gameName").GetComponent<UILabel>().text = "无";
				m_GameShowPanel.transform.Find("contents/centerStaffPanel/beforeGame/players/playerNumTxt").GetComponent<UILabel>().text = ToolSet.RegularizationIntValue(openGameShowPanel_Read.allWatchNum);
			}else {
				if(isShowState != 1){
					setGameShowState(1);
				}
				m_GameShowPanel.transform.Find("contents/centerStaffPanel/Gameing/games/gameName").GetComponent<UILabel>().text = openGameShowPanel_Read.myGameName;
				m_GameShowPanel.transform.Find("contents/centerStaffPanel/Gameing/fans/FansNumTxt").GetComponent<UILabel>().text = ToolSet.RegularizationIntValue(openGameShowPanel_Read.gameWatchNum);
				// Ranks above 20 are shown as "20+".
				if(openGameShowPanel_Read.myRank >20){
					m_GameShowPanel.transform.Find("contents/centerStaffPanel/Gameing/gameNum/num").GetComponent<UILabel>().text = "20+";
				}else {
					m_GameShowPanel.transform.Find("contents/centerStaffPanel/Gameing/gameNum/num").GetComponent<UILabel>().text = openGameShowPanel_Read.myRank.ToString();
				}
				m_GameShowPanel.transform.Find("contents/centerStaffPanel/Gameing/players/playerNumTxt").GetComponent<UILabel>().text = ToolSet.RegularizationIntValue(openGameShowPanel_Read.allWatchNum);
			}
			// Rate is ceil(gameGrade/20) times (1 + 0.1 per girl), truncated. For example, grade
			// 45 with 3 girls gives ceil(2.25)=3, and 3*1.3=3.9 truncates to 3. Grade 100 with no
			// girls gives 5.
			addFanPerSecond = (int)((int)System.Math.Ceiling(openGameShowPanel_Read.gameGrade/20.0) * (float)(1+oldGirl * 0.1));
			curFanNum = openGameShowPanel_Read.gameWatchNum;
			// Cancelling before re-arming keeps repeated refreshes from stacking timers. The
			// interval is 1/rate, so 5 fans per second ticks every 0.2 s and adds one each tick.
			CancelInvoke("changeFansNumHandle");
			if(isShowState == 1 && addFanPerSecond >0){
				InvokeRepeating("changeFansNumHandle",0.2f,1.0f/addFanPerSecond);
			}
			freshGoldNum();
			// A positive server value restarts the countdown from it. Zero or less goes straight
			// to the ended state.
			if(openGameShowPanel_Read.leftTime > 0){
				this.CancelInvoke("ShowCountDownHandle");
				leftTime = openGameShowPanel_Read.leftTime;
				freshViewTimeData ();
				InvokeRepeating("ShowCountDownHandle",1,1);
			}else {
				GameshowCloseHandle ();
			}
			len = openGameShowPanel_Read.gameRankList.Count;
			myRankInfo = null;
			for (int i = 0; i < len; i++) {
				// Existing pooled rows are reused. New clones go under the template's parent, and
				// their initial 50-spaced y is replaced below by the 90-spaced rank slot or tween.
				if (i < m_ClearList.Count) {
					oo = m_ClearList [i];
				} else {
					oo = Instantiate (rankObj) as GameObject;
					oo.transform.parent = rankObj.transform.parent;
					oo.transform.localPosition = new Vector3 (rankObj.transform.localPosition.x, -i * 50 + rankObj.transform.localPosition.y, 0);
					oo.transform.localScale = Vector3.one;
					m_ClearList.Add (oo);
				}
				oo.SetActive (true);
				rankInfo = openGameShowPanel_Read.gameRankList [i];
				gameStr = rankInfo.gameName+"(";
				// Type and theme ids index typeexpand, and each name is added only if an entry
				// exists. For example, "Name(Type+Theme)". The closing bracket comes only with the
				// theme.
				gameTyle = MainScripts.GetDataBase.typeexpand[(int)rankInfo.type];
				if(gameTyle != null){
					gameStr += gameTyle.m_name;
				}
				gameTyle = MainScripts.GetDataBase.typeexpand[(int)rankInfo.theme];
				if(gameTyle != null){
					gameStr = gameStr+"+"+gameTyle.m_name+")";
				}
				oo.transform.FindChild("rankNumBg/num").GetComponent<UILabel>().text = rankInfo.rank.ToString();
				oo.transform.FindChild("gameName").GetComponent<UILabel>().text = gameStr;
				oo.transform.FindChild("companyName").GetComponent<UILabel>().text = rankInfo.companyName;
				oo.transform.FindChild ("companyIcon").GetComponent<UISprite>().spriteName = rankInfo.companyIcon.ToString ();
				oo.transform.FindChild ("showNum").GetComponent<UILabel>().text = rankInfo.watchNum.ToString ();
				// If the rank changed and a previous rank is known, the row tweens over 1 s
				// between slots at template y minus (rank-1)*90. For example, moving from 5 to 3
				// goes from y-360 to y-180. Otherwise the row snaps to its slot.
				if (rankInfo.rank != rankInfo.lastRank && rankInfo.lastRank > 0) {
					oo.transform.GetComponent<TweenPosition> ().enabled = true;
					oo.transform.GetComponent<TweenPosition> ().ResetToBeginning ();
					oo.transform.GetComponent<TweenPosition> ().from = new Vector3 (rankObj.transform.localPosition.x, -(rankInfo.lastRank -1)*90 + rankObj.transform.localPosition.y, 0);
					oo.transform.GetComponent<TweenPosition> ().to = new Vector3 (rankObj.transform.localPosition.x, -(rankInfo.rank -1)*90+ rankObj.transform.localPosition.y, 0);
					oo.transform.GetComponent<TweenPosition> ().duration = 1f;
					oo.transform.GetComponent<TweenPosition> ().PlayForward ();
				} else {
					oo.transform.GetComponent<TweenPosition> ().enabled = false;
					oo.transform.localPosition = new Vector3 (rankObj.transform.localPosition.x, -(rankInfo.rank -1)*90 + rankObj.transform.localPosition.y, 0);
				}
				// A larger rank number than before (with a known last rank) shows y_Tips1, and a
				// smaller one shows y_Tips3. An equal rank or a lastRank of 0 shows y_Tips2.
				if (rankInfo.rank > rankInfo.lastRank && rankInfo.lastRank != 0) {
					oo.transform.FindChild ("tendencyIcon").GetComponent<UISprite> ().spriteName = "y_Tips1";
				} else if (rankInfo.rank < rankInfo.lastRank) {
					oo.transform.FindChild ("tendencyIcon").GetComponent<UISprite> ().spriteName = "y_Tips3";
                }
				else {
					oo.transform.FindChild ("tendencyIcon").GetComponent<UISprite> ().spriteName = "y_Tips2";
				}
				// The own row is matched by company name. If several rows match, the last one is
				// kept in myRankInfo.
				if(rankInfo.companyName == MainScripts.playDataManage.company.companyInfo.m_CompanyName){
					oo.transform.FindChild("companyName").GetComponent<UILabel>().color = new Color(255,255,0,1);
					myRankInfo = oo;
				}else {
					oo.transform.FindChild("companyName").GetComponent<UILabel>().color = new Color(255,255,255,1);
				}
			}
			// Rows beyond this refresh's count stay pooled but hidden. With no entries at all,
			// every row is hidden.
			if (len == 0) {
				for (int i = 0; i < m_ClearList.Count; i++) {
					m_ClearList [i].SetActive (false);
				}
			}else if (len > 0 && len < m_ClearList.Count) {
				for (int i = len; i < m_ClearList.Count; i++) {
					m_ClearList [i].SetActive (false);
				}
			}
		}
	}
	/// <summary>
	/// 设置游戏展会状态
	/// </summary>
	/// <param name="state">State.</param>
	private void setGameShowState(int state){
		// The state is stored before the null check, so it is tracked even without a panel.
		isShowState = state;
		if (m_GameShowPanel == null) {
			return;
		}
		if (isShowState == 0) {//没有参加
			m_GameShowPanel.transform.Find("contents/centerStaffPanel/NewFansPanel").gameObject.SetActive(false);
			m_GameShowPanel.transform.Find("contents/GameShowDetail").gameObject.SetActive(true);
			// Cost is ceil(level*10/5)/10, cubed, times 5000. For example, level 3 gives 0.6, then
			// 0.216*5000 = 1080; level 5 gives 1.0, then 5000.
			showGameMoney = Math.Ceiling(MainScripts.playDataManage.company.companyInfo.m_CompanyLevel *10.0/5)/10;
			showGameMoney = Math.Pow(showGameMoney,3) *5000;
			m_GameShowPanel.transform.Find("contents/GameShowDetail/moneyTxt").GetComponent<UILabel>().text = showGameMoney.ToString();
			m_GameShowPanel.transform.Find("contents/Girls").gameObject.SetActive(false);
			m_GameShowPanel.transform.Find("contents/centerStaffPanel/beforeGame").gameObject.SetActive(true);
			m_GameShowPanel.transform.Find("contents/centerStaffPanel/Gameing").gameObject.SetActive(false);
			m_GameShowPanel.transform.Find("contents/centerStaffPanel/companyInfo").transform.localPosition = new Vector3(0,0,0);
			timeStaticStr = "截止时间：";
			m_GameShowPanel.transform.Find("contents/centerStaffPanel/CountDown/timeTxt").GetComponent<UILabel>().color = new Color(1.0f,0.9764706f,0.5529412f,1.0f);
			hideHireGirlBtnHandle(false);
		}else if (isShowState == 1) {//参加
			m_GameShowPanel.transform.Find("contents/centerStaffPanel/companyInfo").transform.localPosition = new Vector3(0,28,0);
			m_GameShowPanel.transform.Find("contents/centerStaffPanel/NewFansPanel").gameObject.SetActive(false);
			m_GameShowPanel.transform.Find("contents/GameShowDetail").gameObject.SetActive(false);
			m_GameShowPanel.transform.Find("contents/Girls").gameObject.SetActive(true);
			m_GameShowPanel.transform.Find("contents/centerStaffPanel/beforeGame").gameObject.SetActive(false);
			m_GameShowPanel.transform.Find("contents/centerStaffPanel/Gameing").gameObject.SetActive(true);
			timeStaticStr = "截止时间：";
			m_GameShowPanel.transform.Find("contents/centerStaffPanel/CountDown/timeTxt").GetComponent<UILabel>().color = new Color(1.0f,0.9764706f,0.5529412f,1.0f);
			// Hiring stays possible only below MAX_GIRL_NUM.
			if(oldGirl >= MAX_GIRL_NUM){
				hideHireGirlBtnHandle(false);
			}else {
				hideHireGirlBtnHandle(true);
			}
		} else {//说明已经结束啦
			// Any state other than 0 or 1 is treated as ended.
			hideHireGirlBtnHandle(false);
			// Without cached data, only the hire button is disabled.
			if(m_GameShowPanel != null && openGameShowPanel_Read != null){
				CancelInvoke("ShowCountDownHandle");
				CancelInvoke("changeFansNumHandle");
				System.DateTime serverTime = ToolSet.FROM_UNIXTIME (ClientSocketData.companyData.companyInfo_Read.nowTime);
				int nowTime = serverTime.Hour * 3600 + serverTime.Minute * 60 + serverTime.Second + (int)(Time.time - ClientSocketData.companyData.companyInfo_Read.nowTime);
				//参展时间到，刷新时间关闭计时器
				for (int i = 0; i < 3; i++) {
					// leftTime becomes the seconds until the first GAME_SHOW_TIME entry later than
					// nowTime.
					if (nowTime < MainViewHandle.GAME_SHOW_TIME [i]) {
						leftTime =(int) MainViewHandle.GAME_SHOW_TIME [i] - nowTime;
						break;
					}
				}
				// Past the last entry, the count targets that entry on the next day. For example,
				// with an entry of 72000 and nowTime 80000, the result is 72000+86400-80000 =
				// 78400.
				if (nowTime > MainViewHandle.GAME_SHOW_TIME [2]) {
	                leftTime =(int) MainViewHandle.GAME_SHOW_TIME [2] + 24*3600 - nowTime;
				}
				InvokeRepeating("ShowCountDownHandle",1,1);
				// With this prefix empty, the next ShowCountDownHandle tick reaches
				// freshViewTimeData, which blanks the timer label.
				timeStaticStr = string.Empty;
				m_GameShowPanel.transform.Find("contents/Girls").gameObject.SetActive(false);
				m_GameShowPanel.transform.Find("contents/GameShowDetail").gameObject.SetActive(false);
				// The game-entered or not-entered section stays visible, with the new-fans panel
				// showing addFunNum on top.
				if(string.IsNullOrEmpty(openGameShowPanel_Read.myGameName)){
					m_GameShowPanel.transform.Find("contents/centerStaffPanel/beforeGame").gameObject.SetActive(true);
					m_GameShowPanel.transform.Find("contents/centerStaffPanel/Gameing").gameObject.SetActive(false);
				}else {
					m_GameShowPanel.transform.Find("contents/centerStaffPanel/beforeGame").gameObject.SetActive(false);
					m_GameShowPanel.transform.Find("contents/centerStaffPanel/Gameing").gameObject.SetActive(true);
				}
				m_GameShowPanel.transform.Find("contents/centerStaffPanel/NewFansPanel").gameObject.SetActive(true);
				m_GameShowPanel.transform.Find("contents/centerStaffPanel/NewFansPanel/fansNum").GetComponent<UILabel>().text = openGameShowPanel_Read.addFunNum.ToString();
				CancelInvoke ("showCommentHandle");
			}
		}

	}
	/// <summary>
	///展示员工打的广告.
	/// </summary>
	/// 
    private void showCommentHandle() {
		StartCoroutine (showGameComments ());
	}
	/// <summary>
	/// 展示文本广告.
	/// </summary>
	/// <returns>The show game comments.</returns>
	/// 
	private IEnumerator showGameComments(){
		if (m_GameShowPanel != null) {
			// The offset is the random value scaled by COMMENT_CUE_LARGEST and truncated, added to
			// COMMENT_CUE_IDX to pick the cue text.
			comIdx = COMMENT_CUE_IDX + (int)(UnityEngine.Random.value *COMMENT_CUE_LARGEST );;
			comStr = MainScripts.GetDataBase.cues [comIdx].m_text;
			dialogPos = new Vector3(DIALOG_LOWEST_X + UnityEngine.Random.value*DIALOG_FAREST_X,DIALOG_LOWEST_Y + UnityEngine.Random.value*DIALOG_FAREST_Y,-300);
			m_GameShowPanel.transform.Find("contents/DialgPanel").gameObject.SetActive(true);
			m_GameShowPanel.transform.Find ("contents/DialgPanel").localPosition = dialogPos;
			m_GameShowPanel.transform.FindChild("contents/DialgPanel/Dialg/txt").GetComponent<UILabel>().text = comStr;
			// The bubble fades from 0.5 to full alpha while its scale tween replays, stays 3 s,
			// then fades to 0. It is never deactivated; the next call moves it again.
			m_GameShowPanel.transform.FindChild("contents/DialgPanel").GetComponent<TweenAlpha>().ResetToBeginning();
			m_GameShowPanel.transform.FindChild("contents/DialgPanel").GetComponent<TweenAlpha>().from = 0.5f;
			m_GameShowPanel.transform.FindChild("contents/DialgPanel").GetComponent<TweenAlpha>().to = 1.0f;
			m_GameShowPanel.transform.FindChild("contents/DialgPanel").GetComponent<TweenAlpha>().PlayForward();
			m_GameShowPanel.transform.FindChild("contents/DialgPanel").GetComponent<TweenScale>().ResetToBeginning();
			m_GameShowPanel.transform.FindChild("contents/DialgPanel").GetComponent<TweenScale>().PlayForward();
			yield return new WaitForSeconds (3f);
			// The panel may have been closed during the wait, so the coroutine stops instead of
			// touching a destroyed object.
			if(m_GameShowPanel == null){
				yield break;
			}
			m_GameShowPanel.transform.FindChild("contents/DialgPanel").GetComponent<TweenAlpha>().ResetToBeginning();
			m_GameShowPanel.transform.FindChild("contents/DialgPanel").GetComponent<TweenAlpha>().from = 1.0f;
			m_GameShowPanel.transform.FindChild("contents/DialgPanel").GetComponent<TweenAlpha>().to = 0.0f;
			m_GameShowPanel.transform.FindChild("contents/DialgPanel").GetComponent<TweenAlpha>().PlayForward();
		}
		yield break;
	}
	/// <summary>
	/// 根据女性数，重新渲染本公司的女性数目.
	/// </summary>
	private void initGirlModle(){
		if (m_GirlList == null) {
			m_GirlList = new List<GameObject>();
		}
			// Only models beyond the existing count are spawned. A lower count removes none.
			if (m_GirlList.Count < oldGirl) {
				for (int i = 0; i < oldGirl; i++) {
					if (m_GirlList.Count > i) {
						continue;
					} else {
						string staffResId = "role1001_1";
	                GameObject objFab = Resources.Load ("Model/Role/" + staffResId) as GameObject; 
						GameObject GirlRole = GameObject.Instantiate (objFab) as GameObject; 
						GirlRole.name = staffResId;
						GirlRole.transform.parent = m_GameShowPanel.transform.Find("contents/Girls");
						GirlRole.transform.localScale = new Vector3 (800,800,800);
						// Models sit in a grid of 5 per row, 80 apart horizontally and 107 between
						// rows. For example, i=7 falls in column 2, row 1, giving x=-21.7 and
						// y=-191.3.
						GirlRole.transform.localPosition = new Vector3 (80*(i % 5)-181.7354f,  -84.34686f- (i / 5 )*107, -237.5f);
						GirlRole.transform.localRotation = Quaternion.Euler (0.0f, 183.6934f, 0.0f);
						// The Role component is added at runtime, and its Animation must be
						// assigned before Play is called.
						Role role = GirlRole.AddComponent<Role>();
						role.m_Animation = role.transform.GetComponent<Animation>();
						role.Play("act1001", WrapMode.Loop,1.0f);
						m_GirlList.Add (GirlRole);
					}
				}
			}

		if (oldGirl >= MAX_GIRL_NUM) {
			hideHireGirlBtnHandle(false);
		} else {
			hideHireGirlBtnHandle(true);
		}
		// The girl animation timer restarts on each rebuild: first after 5 s, then every 30 s.
		CancelInvoke ("showGirlInterval");
		InvokeRepeating ("showGirlInterval", 5f, 30f);
	}
	/// <summary>
	/// 播放女性员工展会的动画
	/// </summary>
	private void showGirlInterval(){
		StartCoroutine (showGirlPlay ());
	}

	/// <summary>
	/// 播放女性员工展会的动画的协程.
	/// </summary>
	/// <returns>The girl play.</returns>
	private IEnumerator showGirlPlay(){
		// When no list exists, the timer cancels itself. The same check runs again after the 20 s
		// wait.
		if (m_GirlList == null) {
			CancelInvoke ("showGirlInterval");
			yield break;
		}
		// Every model plays act1007 for 20 s, then switches to act1002 until the next cycle.
		foreach (GameObject staffRole in m_GirlList) {
			staffRole.transform.GetComponent<Role>().Play("act1007", WrapMode.Loop,1.0f);
		}
		yield return new WaitForSeconds (20f);
		if (m_GirlList == null) {
			CancelInvoke ("showGirlInterval");
			yield break;
		}
		foreach (GameObject staffRole in m_GirlList) {
			staffRole.transform.GetComponent<Role>().Play("act1002", WrapMode.Loop,1.0f);
		}
	}
	/// <summary>
	/// 游戏展会结束倒计时.
	/// </summary>
	private void ShowCountDownHandle() {
		// Counts down once per second. At zero it calls GameshowCloseHandle, which applies state 2
		// only once.
		if (leftTime > 0) {
			leftTime--;
			freshViewTimeData ();
		} else {
			GameshowCloseHandle();
		}
	}
	/// <summary>
	/// 刷新计时界面.
	/// </summary>
	private void freshViewTimeData(){
		if (m_GameShowPanel != null) {
			if (!string.IsNullOrEmpty (timeStaticStr)) {
				// The label is the state prefix followed by leftTime formatted by
				// RegularizationTime.
				m_GameShowPanel.transform.Find ("contents/centerStaffPanel/CountDown/timeTxt").GetComponent<UILabel> ().text = timeStaticStr + ToolSet.RegularizationTime (leftTime, 1);
			} else {
				m_GameShowPanel.transform.Find ("contents/centerStaffPanel/CountDown/timeTxt").GetComponent<UILabel> ().text = string.Empty;
				CancelInvoke ("ShowCountDownHandle");
			}
		}
	}
	/// <summary>
	/// 增加粉丝数
	/// </summary>
	private void changeFansNumHandle(){
		// Between server refreshes this ticks the shown fan count up locally, and FreshRankPanel
		// resets curFanNum to the server's gameWatchNum. Outside state 1 it cancels the
		// showGirlInterval timer.
		if (isShowState == 1) {
			curFanNum++;
			m_GameShowPanel.transform.Find("contents/centerStaffPanel/Gameing/fans/FansNumTxt").GetComponent<UILabel>().text = ToolSet.RegularizationIntValue(curFanNum);
			if(myRankInfo != null){
				myRankInfo.transform.FindChild ("showNum").GetComponent<UILabel>().text = curFanNum.ToString ();
			}
		}else {//如果已经不是参展状态
			CancelInvoke ("showGirlInterval");	
		}
	}
	/// <summary>
	/// 显示游戏列表.
	/// </summary>
	private void GameShowBtnClickHandle() {
		// Mode 0 opens the game list for entering. OpenPreinstallShowList uses mode 1.
		MainScripts.GetAnchor.GetComponent<GameShowListHandle>().OpenGameShowListPaneHandle(0);
	}
	/// <summary>
	/// 游戏展会界面返回的函数.
	/// </summary>
	public void GameShowReturnHandle() {
		if (m_GameShowPanel != null) {
			// Plays the fly animation from the detail panel to the money icon. State 1 is then set
			// locally, before the next server refresh.
			scencShow.SetUIToUIMove3(ScencBugShowType.icon1129, m_GameShowPanel.transform.Find("contents/moneyIcon").gameObject, m_GameShowPanel.transform.Find("contents/GameShowDetail").gameObject, 1);
			setGameShowState (1);
			MainScripts.GetAnchor.GetComponent<GameShowListHandle>().GameShowListPanelCloseClickHandle();
		}
		Umeng.Analytics.Event ("button19");
		// Reports the cost computed when state 0 was last applied.
		Umeng.GA.Use("1014", 1, (int)showGameMoney);
    }
	/// <summary>
	/// 游戏之点击增加女员工.
	/// </summary>
	private void HireGirlBtnClickHandle() {
		// The reply arrives in HireGirlReturnHandle.
		ClientSocketData.gameShow_Data.buyGril_Write.Send(22,4,ClientSocketData.clientTcp_Game.clientTcp.writeCache);
	}
	/// <summary>
	/// 服务器返回选中并确定的女性员工数
	/// </summary>
	public void HireGirlReturnHandle() {
		// Acts only when the count changed. It reads gameGrade from the reply cached by
		// FreshRankPanel, so that must have run first.
		if (m_GameShowPanel != null && oldGirl != ClientSocketData.gameShow_Data.buyGril_Read.girlNum) {
			scencShow.SetUIToUIMove3 (ScencBugShowType.icon1131, m_GameShowPanel.transform.Find ("contents/moneyIcon").gameObject, m_GameShowPanel.transform.Find ("contents/Hires/HireBtn").gameObject, 2);
			oldGirl = ClientSocketData.gameShow_Data.buyGril_Read.girlNum;
			// The rate is recomputed with the same formula, but the changeFansNumHandle interval
			// is not re-armed here; it picks up the new rate on the next FreshRankPanel.
			addFanPerSecond = (int)((int)System.Math.Ceiling(openGameShowPanel_Read.gameGrade/20.0) * (float)(1+oldGirl * 0.1));
			initGirlModle();
		}
		Umeng.GA.Buy("2014", 1, 2d);
	}
	/// <summary>
	/// 隐藏或显示招聘人员的面板
	/// </summary>
	/// <param name="isShow">If set to <c>true</c> is show.</param>
	private void hideHireGirlBtnHandle(bool isShow){
		if (m_GameShowPanel != null) {
			// Toggling the collider makes the disabled button ignore clicks, not just look greyed.
			m_GameShowPanel.transform.Find("contents/Hires/HireBtn").transform.GetComponent<BoxCollider> ().enabled = isShow;
			if (isShow) {
				m_GameShowPanel.transform.Find ("contents/Hires/HireBtn/bg").GetComponent<UISprite> ().spriteName = "dz_Button_show1";
				m_GameShowPanel.transform.Find ("contents/Hires/Others").gameObject.SetActive (true);
			} else {
				m_GameShowPanel.transform.Find ("contents/Hires/HireBtn/bg").GetComponent<UISprite> ().spriteName = "dz_Button_show2";
				m_GameShowPanel.transform.Find ("contents/Hires/Others").gameObject.SetActive (false);
			}
		}
	}

	/// <summary>
	/// 游戏展会关闭
	/// </summary>
	public void GameshowCloseHandle() {
		// The guard keeps the ended layout from being rebuilt, though isOpenNow is cleared on
		// every call.
		if (isShowState != 2) {
			setGameShowState (2);
		}
		ClientSocketData.gameShow_Data.isOpenNow = false;
	}
	/// <summary>
	/// 隐藏游戏展会主面板.
	/// </summary>
	public void GameShowPanelCloseClickHandle() {		
		// Reverses initViewData's changes to the main pane and marquee, and tells the server the
		// panel closed with state 1.
		if (MainScripts.GetAnchor.GetComponent<MainViewHandle>().m_mainPane != null) {
			MainScripts.GetAnchor.GetComponent<MainViewHandle>().m_mainPane.SetActive (true);
		}
		MainScripts.GetAnchor.GetComponent<NewsHandle>().changeMarqueeDepth(true);
		openGameShowQuest (1);
		CancelInvoke ("showCommentHandle");
		CancelInvoke ("playGameShowMusicEff");
		CancelInvoke ("changeFansNumHandle");
		CancelInvoke ("ShowCountDownHandle");
		if (m_ClearList != null) {
			foreach (GameObject oo in m_ClearList) {
				Destroy (oo);
			}
			m_ClearList.Clear ();
		}
		isShowState = -1;
		// Resetting oldGirl to 0 makes the next FreshRankPanel respawn the models into the cleared
		// list.
		oldGirl = 0;
		if (m_GirlList != null) {
            foreach (GameObject staffRole in m_GirlList) {
                Destroy(staffRole);
            }
            m_GirlList.Clear();
        }
		// The panel is nulled after destroying so OpenGameShowPaneHandle can open it again and
		// running coroutines see it as gone.
		LoadingResourceType.DestoryObject (m_GameShowPanel);
		m_GameShowPanel = null;
	}
	//预设展会的按钮
    private void PreinstallShowBtn() {
		ClientSocketData.gameShow_Data.preinstallShow_Write.Send(22,5,ClientSocketData.clientTcp_Game.clientTcp.writeCache);
	}
	//预设展会的服务器返回
    public void PreinstallShowHandle() {		
		int preinstallResult = ClientSocketData.gameShow_Data.preinstallShow_Read.result;
		// Result 0 closes the explanation window and opens the list in mode 1. Results 1 and 2
		// show messages, and other values are ignored.
		switch (preinstallResult) {
		case 0://可以预设
			MainScripts.GetAnchor.GetComponent<FuncitonExplainHandle>().FunctionExplain_Close_Event();
			OpenPreinstallShowList ();
			break;
		case 1://已预设
			MainScripts.GetAnchor.GetComponent<NewsHandle>().PlayWindWorlds("已经参加过了预设展会");
			break;
		case 2://展会已经开始
			MainScripts.GetAnchor.GetComponent<NewsHandle>().PlayWindWorlds("活动已经开始了，不能预设了");
			break;
		default:
			break;
		}
	}
	//开始预设的服务器返回
    public void StartPreinstallShowHandle() {
		int startPreinstallResult = ClientSocketData.gameShow_Data.startPreinstallShow_Read.result;
		Debug.Log(startPreinstallResult + startPreinstallResult);
		// Result 0 hides the game show list button. Results 3 and 4 report missing funds or
		// diamonds, and other values are ignored.
		switch (startPreinstallResult) {
		case 0://预设成功
			MainScripts.GetAnchor.GetComponent<NewsHandle>().PlayWindWorlds("预设成功");
			MainScripts.GetAnchor.GetComponent<GameShowListHandle>().SetGameShowListBtnActive(false);
			break;
		case 3:
			MainScripts.GetAnchor.GetComponent<NewsHandle>().PlayWindWorlds("资金不足");
			break;
		case 4:
			MainScripts.GetAnchor.GetComponent<NewsHandle>().PlayWindWorlds("钻石不足");
			break;
		default:
			break;
		}
	}
	//打开预设展会列表
	private void OpenPreinstallShowList(){
		MainScripts.GetAnchor.GetComponent<GameShowListHandle>().OpenGameShowListPaneHandle(1);
	}
}
