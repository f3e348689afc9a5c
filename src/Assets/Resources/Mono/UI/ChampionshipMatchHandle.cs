/*
 * Drives the championship bracket window: it opens the window and requests the fight list, draws
 * each round's matches, places a guess on a company, enters a match and shows round rewards.
 * OpenChampionships_Match loads the window and sends the list request. UpdateChampionships_Match
 * then reads ClientSocketData.championships_Data, groups the entries by grade, and fills either
 * the bracket rows or, from activeType 8 up, the final panel. activeType drives almost every
 * branch: even values from 2 to 10 are guess windows and odd values from 3 to 11 are match
 * windows. FightStateDic persists between refreshes, so a win effect plays only for a company
 * whose state has just turned to 1. surTime feeds a one-second Invoke countdown that stops once
 * the window is destroyed.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ChampionshipMatchHandle : MonoBehaviour
{
	/// <summary>
	/// Root of the loaded window. It is null until OpenChampionships_Match loads it, and every
	/// lookup below goes through its child paths, so those methods need the window to exist.
	/// </summary>
	public GameObject m_Championships_Match;

	/// <summary>
	/// Rebuilt on every UpdateChampionships_Match and keyed by grade, so each value holds the
	/// entries of one match. CheckPlayerStateInfo and the panel drawing read it only after it has
	/// been filled.
	/// </summary>
	private Dictionary<int,ChampionshipsFightType> championshipsFightTypeList;
	/// <summary>
	/// One match, made of the entries that share a grade. The list is created in the constructor,
	/// so it is never null, even before any entry is added.
	/// </summary>
	public class ChampionshipsFightType{
		public int grade;
		public List<Championships_Data.ChampionshipsFightInfo> championshipsFightInfoList;
		public ChampionshipsFightType(){
			championshipsFightInfoList = new List<Championships_Data.ChampionshipsFightInfo>();
		}
	}

	/// <summary>
	/// A value of 0 means no company is picked, and ChampionshipsGuess_Click refuses to send a
	/// guess while it is 0. ClickFight_Event sets it to the index of the clicked slot.
	/// </summary>
	public int clickCompany = 0;							//点击的公司
	public Transform bg;

	/// <summary>
	/// Round names. UpdateTitle and OpenRewPanel index them 0 to 4, in the same order as the
	/// activeType pairs 2–3, 4–5, 6–7, 8–9 and 10–11.
	/// </summary>
	string[] titleNameArray = new string[]{"32进16","16进8","8进4","半决赛","决赛"};

	/// <summary>
	/// Set by CheckPlayerStateInfo. When it is true, the playerState 1 branch of UpdateButtonInfo
	/// is skipped.
	/// </summary>
	bool isPlayerGiveUp;
	/// <summary>
	/// True when the player's own company appears in the fight list. UpdateSurTimeStr uses it to
	/// choose between the entry countdown and the knockout countdown.
	/// </summary>
	bool isPlayer;

	/// <summary>
	/// Base guess cost for each round, indexed by UpdateGuessCost. The shown cost is this base
	/// multiplied by the company level.
	/// </summary>
	int[] GUESSCOST = new int[]{
		200000,
		400000,
		800000,
		1200000,
		1600000
	};

	/// <summary>
	/// Fight slots filled during the current refresh. ClickFight_Event and ShowGuessEffect search
	/// them by the company id stored on each slot's bg button.
	/// </summary>
	List<GameObject> itemList;
	List<GameObject> allItemList;


	void Update () {

	}
	
	/// <summary>
	/// Opens the window, or reuses it, and asks the server for the fight list. It clears any
	/// earlier pick and stops the running countdown, which UpdateSurTime restarts when the list is
	/// drawn.
	/// </summary>
	public void OpenChampionships_Match()
	{
		clickCompany = 0;
		// The prefab is loaded only once. While the window still exists, a second call just
		// refreshes it.
		if(m_Championships_Match == null){
			LoadingResourceType.GetResourceLoad(out m_Championships_Match,"Windows/Championships/championships_match",MainScripts.GetAnchor.transform,true);
			allItemList = new List<GameObject>();
			allItemList.Clear();
		}
		MainScripts.GetAnchor.GetComponent<MainViewHandle>().ShowMask();
		// Requests the list with enter set to 0; CloseChampionships_Match sends 1 instead. The
		// reply's contents are drawn later by UpdateChampionships_Match from
		// championshipsFightList_Read.
		SendFightList(0);
		UpdateGuessCost();
		UpdateTitle();
		CancelInvoke("ShowCountDownHandle");
	}

	/// <summary>
	/// Sends the closing request before destroying the window. Once the window is destroyed,
	/// Unity's null comparison makes UpdateSurTimeStr cancel the countdown.
	/// </summary>
	private void CloseChampionships_Match()
	{
		MainScripts.GetAnchor.GetComponent<MainViewHandle>().closeMask();
		SendFightList(1);
		LoadingResourceType.DestoryObject(m_Championships_Match);
	}

	/// <summary>
	/// Writes the enter byte into the shared request object and sends it through the game
	/// connection's write cache, so the value must be set before Send.
	/// </summary>
	private void SendFightList(int index)
	{
		ClientSocketData.championships_Data.championshipsFightList_Write.enter = (byte)index;
		ClientSocketData.championships_Data.championshipsFightList_Write.Send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);
	}

	/// <summary>
	/// Works out isPlayer and isPlayerGiveUp from the fight list. It indexes
	/// championshipsFightTypeList by grade, so it must run after the grouping loop in
	/// UpdateChampionships_Match.
	/// </summary>
	private void CheckPlayerStateInfo(){
		isPlayer = false;
		isPlayerGiveUp = false;
		int myCompanyId = MainScripts.playDataManage.company.companyInfo.m_CompanyId;
		ChampionshipsFightType championshipsFightType = null;
		Championships_Data.ChampionshipsFightList_Read championshipsFightList_Read = ClientSocketData.championships_Data.championshipsFightList_Read;
		// Find returns null when the player's company is not in the list, and the method then
		// returns with both flags false.
		var championshipsFightInfo = championshipsFightList_Read.ChampionshipsFightInfoList.Find(item => item.companyId == myCompanyId );
		if(championshipsFightInfo == null){//未参加本次锦标赛
			return;
		}		
		isPlayer = true;
		// The grade key always exists here, because the groups were built from this same list.
		championshipsFightType = championshipsFightTypeList[(int)championshipsFightInfo.grade];
		// For an own entry in state 2, the other company of the same match is checked, and if that
		// one is not in state 1 isPlayerGiveUp is set. For example, own state 2 with rival state 2
		// gives true, and rival state 1 gives false.
		if(championshipsFightInfo.state == 2){
			var otherchampionshipsFightInfo = championshipsFightType.championshipsFightInfoList.Find(item => item.companyId != myCompanyId );
			if(otherchampionshipsFightInfo == null){
				return;
			}
			if(otherchampionshipsFightInfo.state != 1){//已放弃
				isPlayerGiveUp = true;
			}
			
		}
	}

	/// <summary>
	/// Redraws the window from the latest fight list. It restarts the countdown, records state
	/// changes for win effects, groups the entries into matches and sets the buttons. It then draws
	/// either the bracket rows or, from activeType 8, the final panel.
	/// </summary>
	public void UpdateChampionships_Match()
	{
		UpdateSurTime();
		isPlayer = false;
		// Must run before any row is drawn, because it fills winCompanyList, which decides whether
		// a winner appears through the effect or at once.
		FightSteteHanlde();
		int activeType = ClientSocketData.championships_Data.championships_Read.activeType;
		itemList = new List<GameObject>();
		championshipsFightTypeList = new Dictionary<int, ChampionshipsFightType>();
		Championships_Data.ChampionshipsFightList_Read championshipsFightList_Read = ClientSocketData.championships_Data.championshipsFightList_Read;
		// Sorting by grade from high to low before grouping means the groups are created in
		// descending grade order.
		championshipsFightList_Read.ChampionshipsFightInfoList.Sort((x,y)=>y.grade.CompareTo(x.grade));//按级别倒排 
		//先按级别分类分出小组
		for (int i = 0; i < championshipsFightList_Read.ChampionshipsFightInfoList.Count; i++) {
			// An entry whose grade was already seen joins that match, and a new grade starts a new
			// match. Grades 3, 3, 2, 2 yield two matches of two entries each.
			if(championshipsFightTypeList.ContainsKey((int)championshipsFightList_Read.ChampionshipsFightInfoList[i].grade)){
				var championshipsFightType = championshipsFightTypeList[(int)championshipsFightList_Read.ChampionshipsFightInfoList[i].grade];
				championshipsFightType.championshipsFightInfoList.Add(championshipsFightList_Read.ChampionshipsFightInfoList[i]);
			}else{
				ChampionshipsFightType championshipsFightType = new ChampionshipsFightType();
				championshipsFightType.grade = (int)championshipsFightList_Read.ChampionshipsFightInfoList[i].grade;
				championshipsFightType.championshipsFightInfoList.Add(championshipsFightList_Read.ChampionshipsFightInfoList[i]);
				championshipsFightTypeList.Add(championshipsFightType.grade,championshipsFightType);
			}
		}
		CheckPlayerStateInfo();
		UpdateButtonInfo();
		// From activeType 8 on, the final panel replaces the bracket rows, so the row code below
		// is skipped.
		if(activeType >= 8){
			UpdateFinalPanel();
			return;
		}


		GameObject itemLeft = Resources.Load("Windows/Championships/itemLeft") as GameObject;
		GameObject itemRight = Resources.Load("Windows/Championships/itemRight") as GameObject;
		Transform list = m_Championships_Match.transform.FindChild("mainpanel/fightList/list");

		// j numbers the rows. Each row is named "item"+j so that a later refresh finds and reuses
		// it instead of creating a new one.
		int j = 0;//编号
		UnityEngine.Debug.LogError(championshipsFightTypeList.Count);
		foreach (var item in championshipsFightTypeList.Values) {
			GameObject tempItem;
			if(list.FindChild("item"+j) == null){
				// Even rows use the left prefab and odd rows the right one. Integer division puts
				// two rows at the same height: j 0 and 1 sit at y 0, and j 2 and 3 at y -156.
				int modeJ = j%2;
				if(modeJ == 0){
					tempItem =  GameObject.Instantiate(itemLeft) as GameObject;
				}else{
					tempItem =  GameObject.Instantiate(itemRight) as GameObject;
				}
				tempItem.transform.parent = list;
				tempItem.transform.localScale = Vector3.one;
				tempItem.transform.localPosition = new Vector3(0,j/2*-156,0);
				tempItem.name = "item"+j;
			}
			else{
				tempItem = list.FindChild("item"+j).gameObject;
				tempItem.gameObject.SetActive(true);
			}
			Transform mItem = tempItem.transform;
			// The winner slot starts as a placeholder with no icon. It is filled only when one of
			// the two entries has state 1.
			mItem.FindChild("winPlayer/info/name").GetComponent<UILabel>().text = "??????";
			mItem.FindChild("winPlayer/info/name").localPosition = new Vector3(-40,6.5f,0);
			mItem.FindChild("winPlayer/info/companyIcon").gameObject.SetActive(false);
			// Each match shows exactly two slots. A missing entry leaves championshipsInfo null,
			// so the slot stays on its empty view because UpdateFightItem returns early.
			for (int k = 0; k < 2; k++) {
				Championships_Data.ChampionshipsFightInfo championshipsInfo = null;
				Transform fight = mItem.FindChild("fight"+(k+1));
				mItem.FindChild("xian/win"+(k+1)).gameObject.SetActive(false);
				if(item.championshipsFightInfoList.Count > k){
					championshipsInfo = item.championshipsFightInfoList[k];
					if(championshipsInfo.state == 1){
						int companyId = championshipsInfo.companyId;
						// A company whose state turned to 1 since the last refresh gets the win
						// effect, which then fills the winner slot. Other winners are filled at
						// once.
						if(winCompanyList.Contains(companyId)){
							StartCoroutine(ShowWinEffect(mItem.FindChild("winPlayer/bg"), championshipsInfo, mItem.FindChild("winPlayer/info")));
						}else{
							UpdateWinFight(championshipsInfo,mItem.FindChild("winPlayer/info"));
						}
						mItem.FindChild("xian/win"+(k+1)).gameObject.SetActive(true);
					}
				}
				fight.transform.FindChild("info").gameObject.SetActive(false);
				fight.transform.FindChild("empty").gameObject.SetActive(true);
				UpdateFightItem(fight,championshipsInfo);
			}
			j++;
		}
		// Rows left over from an earlier refresh with more matches are hidden, starting from the
		// first unused number.
		while (true) {
			if(list.FindChild("item"+j) != null){
				list.FindChild("item"+j).gameObject.SetActive(false);
				j++;
			}else{
				break;
			}
		}
	}

	/// <summary>
	/// Draws the last rounds on mainpanelFinal. For activeType 8 and 9 it draws the two semi-final
	/// matches and their winners; for 10 and 11 it draws only the final and the champion.
	/// </summary>
	private void UpdateFinalPanel(){
		m_Championships_Match.transform.FindChild("mainpanel").gameObject.SetActive(false);
		Transform mainpanel = m_Championships_Match.transform.FindChild("mainpanelFinal");
		Transform items = mainpanel.FindChild("fightList/list");
		mainpanel.gameObject.SetActive(true);
		int activeType = ClientSocketData.championships_Data.championships_Read.activeType;
		// The j-th match goes into 4_1, 4_2 and so on. The winner of 4_1 moves up to slot 2_1, and
		// any other winner to 2_2.
		if(activeType == 8 || activeType == 9){
			int j = 0;
			foreach (var item in championshipsFightTypeList.Values) {
				Transform finalItem = items.FindChild("4_"+(j+1));
				for (int k = 0; k < 2; k++) {
					Championships_Data.ChampionshipsFightInfo championshipsInfo = null;
					Transform fight = finalItem.FindChild("fight"+(k+1));
					if(item.championshipsFightInfoList.Count > k){
						championshipsInfo = item.championshipsFightInfoList[k];
						if(championshipsInfo.state == 1){
							Transform finalItemWin;
							if(finalItem.name.Equals("4_1")){
								finalItemWin = items.FindChild("2_1");
							}else{
								finalItemWin = items.FindChild("2_2");
							}
							finalItem.FindChild("xian/win"+(k+1)).gameObject.SetActive(true);
							finalItemWin.FindChild("fight").gameObject.SetActive(false);
							finalItemWin.FindChild("info").gameObject.SetActive(true);
							int companyId = championshipsInfo.companyId;
							if(winCompanyList.Contains(companyId)){
								StartCoroutine(ShowWinEffect(finalItemWin.FindChild("info/bg"), championshipsInfo, finalItemWin.FindChild("info")));
							}else{
								UpdateWinFight(championshipsInfo,finalItemWin.FindChild("info"));
							}
						}
					}
					UpdateFightItem(fight,championshipsInfo);
				}
				j++;
			}
		}
		// The semi-final rows are hidden and the list is moved up. The k-th entry of each match
		// goes into slot 2_(k+1), and a winner is shown in slot 1.
		if(activeType == 10 || activeType == 11){
			Transform finalItem = mainpanel.FindChild("fightList/list");
			finalItem.localPosition = new Vector3(0,50,0);
			finalItem.FindChild("4_1").gameObject.SetActive(false);
			finalItem.FindChild("4_2").gameObject.SetActive(false);
			foreach (var item in championshipsFightTypeList.Values) {
				for (int k = 0; k < 2; k++) {
					Transform winFight = items.FindChild("2_"+(k+1));
					Championships_Data.ChampionshipsFightInfo championshipsInfo = null;
					if(item.championshipsFightInfoList.Count > k){
						championshipsInfo = item.championshipsFightInfoList[k];
						if(championshipsInfo.state == 1){
							Transform win = items.FindChild("1");
							win.FindChild("info").gameObject.SetActive(true);
							win.FindChild("xian/win"+(k+1)).gameObject.SetActive(true);
							int companyId = championshipsInfo.companyId;
							if(winCompanyList.Contains(companyId)){
								StartCoroutine(ShowWinEffect(win.FindChild("bg"), championshipsInfo, win.FindChild("info")));
							}else{
								UpdateWinFight(championshipsInfo,win.FindChild("info"));
							}

						}
					}
					UpdateFightFinalItem(winFight,championshipsInfo);
				}
			}
		}
	}

	/// <summary>
	/// Sets the guess and play buttons for the current activeType. From 2 to 11, even values show
	/// the guess button and odd values the play button; 0 and 1 leave both as they are.
	/// </summary>
	private void UpdateButtonInfo(){
		int activeType = ClientSocketData.championships_Data.championships_Read.activeType;
		Transform guess = m_Championships_Match.transform.FindChild("btn/guess");
		// A nonzero companyId means a guess has been recorded (GuessHandle sets it), so the
		// done-guess view replaces the guess button.
		if(ClientSocketData.championships_Data.championshipsFightList_Read.companyId != 0){
			guess.FindChild("guess").gameObject.SetActive(false);
			guess.FindChild("donguess").gameObject.SetActive(true);
		}else{
			guess.FindChild("guess").gameObject.SetActive(true);
			guess.FindChild("donguess").gameObject.SetActive(false);
		}
		Transform play = m_Championships_Match.transform.FindChild("btn/play");
		switch (activeType) {
		case 0://晋级赛
		case 1:
			break;
		case 2://16进8入口5分钟
			guess.gameObject.SetActive(true);
			play.gameObject.SetActive(false);
			break;
		case 3://16进8开通
			guess.gameObject.SetActive(false);
			play.gameObject.SetActive(true);
			break;
		case 4://8进4入口5分钟
			guess.gameObject.SetActive(true);
			play.gameObject.SetActive(false);
			break;
		case 5:
			guess.gameObject.SetActive(false);
			play.gameObject.SetActive(true);
			break;
		case 6://半决赛入口5分钟
			guess.gameObject.SetActive(true);
			play.gameObject.SetActive(false);
			break;
		case 7:
			guess.gameObject.SetActive(false);
			play.gameObject.SetActive(true);
			break;
		case 8:
			guess.gameObject.SetActive(true);
			play.gameObject.SetActive(false);
			break;
		case 9:
			guess.gameObject.SetActive(false);
			play.gameObject.SetActive(true);
			break;
		case 10:
			guess.gameObject.SetActive(true);
			play.gameObject.SetActive(false);
			break;
		case 11:
			guess.gameObject.SetActive(false);
			play.gameObject.SetActive(true);
			break;
		}

		// During a guess window, the play button's label and collider are left unchanged.
		if(ifGuessTime()){
			return;
		}

		// playerState picks the play button's look: 0 enables it, while 1, 4 and 2 grey it out
		// with different labels. With playerState 1 and isPlayerGiveUp true, no branch matches and
		// the button keeps its previous look.
		if(ClientSocketData.championships_Data.championships_Read.playerState == 0){
			play.GetComponent<BoxCollider>().enabled = true;
            play.FindChild("Background").GetComponent<UISprite>().spriteName = "g_Button1";
			play.FindChild("Label").GetComponent<UILabel>().text = "参赛";
		}else if(ClientSocketData.championships_Data.championships_Read.playerState == 1 && !isPlayerGiveUp){
			UnityEngine.Debug.LogError("已参赛");
			play.GetComponent<BoxCollider>().enabled = false;
            play.FindChild("Background").GetComponent<UISprite>().spriteName = "g_Button2";
			play.FindChild("Label").GetComponent<UILabel>().text = "已参赛";
		}else if(ClientSocketData.championships_Data.championships_Read.playerState == 4){
			UnityEngine.Debug.LogError("已自动参赛");
			play.GetComponent<BoxCollider>().enabled = false;
			play.FindChild("Background").GetComponent<UISprite>().spriteName = "g_Button2";
			play.FindChild("Label").GetComponent<UILabel>().text = "已自动参赛";
		}else if(ClientSocketData.championships_Data.championships_Read.playerState == 2){
			play.GetComponent<BoxCollider>().enabled = false;
			play.FindChild("Background").GetComponent<UISprite>().spriteName = "g_Button2";
			play.FindChild("Label").GetComponent<UILabel>().text = "参赛";
		}
	}

	/// 更新押注资金
	private void UpdateGuessCost(){
		// Removes every child of fund except fundNum before drawing the new amount. Destroy takes
		// effect at the end of the frame, so the index loop still visits each child.
		Transform fund = m_Championships_Match.transform.FindChild("btn/guess/guess/fund");
		for (int i = 0; i < fund.childCount; i++) {
			GameObject go = fund.GetChild(i).gameObject;
			if(go.name != "fundNum")
				Destroy(go);
		}
		Transform fundNum = fund.FindChild("fundNum");
		int activeType = ClientSocketData.championships_Data.championships_Read.activeType;
		// Only guess-window values choose an index. Any other activeType falls back to 0, the
		// first round's base.
		int costIndex = 0;
		switch (activeType) {
		case 2:
			costIndex = 0;
			break;
		case 4:
			costIndex = 1;
			break;
		case 6:
			costIndex = 2;
			break;
		case 8:
			costIndex = 3;
			break;
		case 10:
			costIndex =4;
			break;
		}
		// The cost is the round's base multiplied by the company level. For example, activeType 4
		// at level 3 gives 400000 × 3 = 1200000.
		long cost = GUESSCOST[costIndex] * MainScripts.playDataManage.company.companyInfo.m_CompanyLevel;
		
		ToolSet.setTextNumToPicture(fundNum.gameObject, ToolSet.RegularizationValue(cost,2), 15);
	}

	/// <summary>
	/// Picks the round name from activeType, and unmatched values keep index 0. For the last two
	/// rounds, the secondary title is hidden.
	/// </summary>
	private void UpdateTitle(){
		int intTitleIndex = 0;
		switch (ClientSocketData.championships_Data.championships_Read.activeType) {
		case 2:
		case 3:
			intTitleIndex = 0;
			break;
		case 4:
		case 5:
			intTitleIndex = 1;
			break;
		case 6:
		case 7:
			intTitleIndex = 2;
			break;
		case 8:
		case 9:
			intTitleIndex = 3;
			m_Championships_Match.transform.FindChild("bg/title2").gameObject.SetActive(false);
			break;
		case 10:
		case 11:
			m_Championships_Match.transform.FindChild("bg/title2").gameObject.SetActive(false);
			intTitleIndex = 4;
			break;
		}
		m_Championships_Match.transform.FindChild("bg/Title").GetComponent<UILabel>().text = "锦标赛-"+titleNameArray[intTitleIndex];
		m_Championships_Match.transform.FindChild("bg/title2").GetComponent<UILabel>().text = titleNameArray[intTitleIndex];
	}
	
	/// <summary>
	/// Works like UpdateFightItem, but for the final slots, which hold both an info view and a
	/// fight view. The info view is hidden and the fight view shown before the fight view is filled
	/// and added to itemList.
	/// </summary>
	private void UpdateFightFinalItem(Transform Item,Championships_Data.ChampionshipsFightInfo championshipsFightInfo){
		if(championshipsFightInfo == null)
			return;
		int spriteIndex = ClientSocketData.championships_Data.championshipsFightList_Read.companyId;

		UIFlag uiFlag = null;
		
		Item.transform.FindChild("info").gameObject.SetActive(false);
		Transform fight = Item.transform.FindChild("fight");
		fight.gameObject.SetActive(true);
		if(fight.GetComponent<UIFlag>() == null){
			uiFlag = fight.gameObject.AddComponent<UIFlag>();
		}else{
			uiFlag = fight.GetComponent<UIFlag>();
		}
		uiFlag.flag = championshipsFightInfo.companyId;
		if(spriteIndex == championshipsFightInfo.companyId ){
			fight.transform.FindChild("guess").gameObject.SetActive(true);
		}
		fight.transform.FindChild("empty").gameObject.SetActive(false);
		fight.transform.FindChild("info").gameObject.SetActive(true);
		fight.transform.FindChild("bg").GetComponent<BoxCollider>().enabled = true;
		fight.transform.FindChild("bg").GetComponent<UIGameButtonMessage>().index = championshipsFightInfo.companyId;
		fight.transform.FindChild("info/name").GetComponent<UILabel>().text = championshipsFightInfo.companyName;
		fight.transform.FindChild("info/Label").GetComponent<UILabel>().text = championshipsFightInfo.betNum.ToString();
		if(championshipsFightInfo.state == 2){
			fight.transform.FindChild("info/companyIcon").GetComponent<UISprite>().spriteName = "b_"+ championshipsFightInfo.companyIcon;
			
			fight.transform.FindChild("info/name").GetComponent<UILabel>().color = CommonFunction.SetColor(54, 52, 47);
			fight.transform.FindChild("info/Label").GetComponent<UILabel>().color = CommonFunction.SetColor(255, 255, 255);
			fight.transform.FindChild("info/Label").GetComponent<UILabel>().effectColor = CommonFunction.SetColor(109, 107, 102);
			fight.transform.FindChild("info/label").GetComponent<UILabel>().color = CommonFunction.SetColor(54, 52, 47);
		}else{
			fight.transform.FindChild("info/name").GetComponent<UILabel>().color = CommonFunction.SetColor(0, 67, 117);
			fight.transform.FindChild("info/Label").GetComponent<UILabel>().color = CommonFunction.SetColor(255, 249, 141);
			fight.transform.FindChild("info/Label").GetComponent<UILabel>().effectColor = CommonFunction.SetColor(158, 98, 19);
			fight.transform.FindChild("info/label").GetComponent<UILabel>().color = CommonFunction.SetColor(0, 67, 117);
			fight.transform.FindChild("info/companyIcon").GetComponent<UISprite>().spriteName = championshipsFightInfo.companyIcon.ToString();
		}
		itemList.Add(fight.gameObject);
	}

	/// <summary>
	/// Fills one fight slot from an entry and adds it to itemList; a null entry leaves the slot
	/// empty. The slot's bg button index and its UIFlag both carry the company id, which
	/// ClickFight_Event and ShowGuessEffect later match against.
	/// </summary>
	private void UpdateFightItem(Transform fight, Championships_Data.ChampionshipsFightInfo championshipsFightInfo){
		if(championshipsFightInfo == null)
			return;
		int spriteIndex = ClientSocketData.championships_Data.championshipsFightList_Read.companyId;

		UIFlag uiFlag = null;
		
		if(fight.GetComponent<UIFlag>() == null){
			uiFlag = fight.gameObject.AddComponent<UIFlag>();
		}else{
			uiFlag = fight.GetComponent<UIFlag>();
		}
		uiFlag.flag = championshipsFightInfo.companyId;
		// The guess marker appears on the company named in championshipsFightList_Read.companyId.
		if(spriteIndex == championshipsFightInfo.companyId ){
			fight.transform.FindChild("guess").gameObject.SetActive(true);
		}
		fight.transform.FindChild("empty").gameObject.SetActive(false);
		fight.transform.FindChild("info").gameObject.SetActive(true);
		fight.transform.FindChild("bg").GetComponent<BoxCollider>().enabled = true;
		fight.transform.FindChild("bg").GetComponent<UIGameButtonMessage>().index = championshipsFightInfo.companyId;
		fight.transform.FindChild("info/name").GetComponent<UILabel>().text = championshipsFightInfo.companyName;
		fight.transform.FindChild("info/Label").GetComponent<UILabel>().text = championshipsFightInfo.betNum.ToString();
		// State 2 uses the "b_" icon variant and the grey colour set. Any other state uses the
		// plain icon name and the blue and yellow colour set.
		if(championshipsFightInfo.state == 2){
			fight.transform.FindChild("info/companyIcon").GetComponent<UISprite>().spriteName = "b_"+ championshipsFightInfo.companyIcon;

			fight.transform.FindChild("info/name").GetComponent<UILabel>().color = CommonFunction.SetColor(54, 52, 47);
			fight.transform.FindChild("info/Label").GetComponent<UILabel>().color = CommonFunction.SetColor(255, 255, 255);
			fight.transform.FindChild("info/Label").GetComponent<UILabel>().effectColor = CommonFunction.SetColor(109, 107, 102);
			fight.transform.FindChild("info/label").GetComponent<UILabel>().color = CommonFunction.SetColor(54, 52, 47);
		}else{
			fight.transform.FindChild("info/name").GetComponent<UILabel>().color = CommonFunction.SetColor(0, 67, 117);
			fight.transform.FindChild("info/Label").GetComponent<UILabel>().color = CommonFunction.SetColor(255, 249, 141);
			fight.transform.FindChild("info/Label").GetComponent<UILabel>().effectColor = CommonFunction.SetColor(158, 98, 19);
			fight.transform.FindChild("info/label").GetComponent<UILabel>().color = CommonFunction.SetColor(0, 67, 117);
			fight.transform.FindChild("info/companyIcon").GetComponent<UISprite>().spriteName = championshipsFightInfo.companyIcon.ToString();
		}
		itemList.Add(fight.gameObject);
	}

	/// <summary>
	/// Loads both effect bundles and plays the second effect on the winner background for two
	/// seconds. Only then does it fill the winner slot, so the name appears after loading finishes.
	/// </summary>
	private IEnumerator ShowWinEffect(Transform bg,Championships_Data.ChampionshipsFightInfo championshipsFightInfo,Transform info){

		yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/","effect1100_01", Resource_Type.Resource_Effect));
		yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/","effect1100_02", Resource_Type.Resource_Effect));
		GameObject mEffect1100_02 = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1100_02",bg,Resource_Type.Resource_Effect,true);
		Destroy(mEffect1100_02,2);
		UpdateWinFight(championshipsFightInfo,info);
	}

	/// <summary>
	/// Writes a winner's name and icon, and moves the name to x -28.8, away from the -40 used by
	/// the placeholder when no icon is shown.
	/// </summary>
	private void UpdateWinFight(Championships_Data.ChampionshipsFightInfo championshipsFightInfo,Transform info){
		info.FindChild("name").GetComponent<UILabel>().text = championshipsFightInfo.companyName;
		info.FindChild("name").localPosition = new Vector3(-28.8f,6.5f,0);
		info.FindChild("companyIcon").GetComponent<UISprite>().spriteName = championshipsFightInfo.companyIcon.ToString();
		info.FindChild("companyIcon").gameObject.SetActive(true);
	}

	/// <summary>
	/// True for the even activeType values 2 to 10, the guess windows. ifMatchTime covers the odd
	/// values 3 to 11, so 0 and 1 count as neither.
	/// </summary>
	private bool ifGuessTime(){
		int activeType = ClientSocketData.championships_Data.championships_Read.activeType;
		if(activeType == 2 || activeType == 4 || activeType == 6 || activeType == 8 || activeType == 10){
			return true;
		}else{
			return false;
		}
	}

	public bool ifMatchTime(){
		int activeType = ClientSocketData.championships_Data.championships_Read.activeType;
		if(activeType == 3 || activeType == 5 || activeType == 7 || activeType == 9 || activeType == 11){
			return true;
		}else{
			return false;
		}
	}

	/// <summary>
	/// Acts only during a guess window. It stores the picked company, turns on the check mark of
	/// every slot in itemList whose bg index equals it, and turns it off on the rest.
	/// </summary>
	private void ClickFight_Event(int index){
		if(!ifGuessTime()){
			return;
		}
		UnityEngine.Debug.LogError("index"+index);
		clickCompany = index;
		for (int i = 0; i < itemList.Count; i++) {
			Transform item = itemList[i].transform;
			for (int j = 0; j < 2; j++) {
				Transform fight = item.transform;
				Transform bg =  fight.FindChild("bg");
				if(bg.GetComponent<UIGameButtonMessage>().index == index){
					fight.FindChild("check").gameObject.SetActive(true);
				}else{
					fight.FindChild("check").gameObject.SetActive(false);
				}
				
			}
		}
	}

	/// <summary>
	/// Without a pick, a cue text is shown and nothing is sent.
	/// </summary>
	private void ChampionshipsGuess_Click(){
		if(clickCompany == 0){
			MainScripts.GetAnchor.GetComponent<NewsHandle>().PlayWindWorlds(MainScripts.GetDataBase.cues[10157].m_text);
			return;
		}
		SendChampionshipsGuess_Write(clickCompany);
	}
	
	/// <summary>
	/// The guess carries the current activeType as its state, together with the company id.
	/// </summary>
	private void SendChampionshipsGuess_Write(int companyId){
		ClientSocketData.championships_Data.championshipsGuess_Write.state = ClientSocketData.championships_Data.championships_Read.activeType;
		ClientSocketData.championships_Data.championshipsGuess_Write.companyId = companyId;
		ClientSocketData.championships_Data.championshipsGuess_Write.Send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);
	}

	/// <summary>
	/// Sends the entry request with the current activeType as its state.
	/// </summary>
	private void SendChampionshipsEntry_Write(){
		ClientSocketData.championships_Data.championshipsEntry_Write.state = ClientSocketData.championships_Data.championships_Read.activeType;
		ClientSocketData.championships_Data.championshipsEntry_Write.Send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);
	}

	/// <summary>
	/// Handles the entry reply. On result 0 it closes the window, builds a new-game request from
	/// the theme and type in the reply, sends it and clears the game-making data. Any other result
	/// does nothing.
	/// </summary>
	public void ChampionshipsEntryHandle(){
		if(ClientSocketData.championships_Data.championshipsEntry_Read.m_result == 0)
		{
			CloseChampionships_Match();
			
			ClientSocketData.championships_Data.championshipsRival_Read = new Championships_Data.ChampionshipsRival_Read();
			int theme = ClientSocketData.championships_Data.championshipsEntry_Read.theme;
			int type = ClientSocketData.championships_Data.championshipsEntry_Read.type;
			var typeExpandTemplate = MainScripts.GetDataBase.typeexpand[theme];
			// A missing template keeps the previous curTheme or curStyle, but the ids below are
			// still overwritten with the reply's values.
			if(typeExpandTemplate != null){
				ClientSocketData.createGameData.newGameDataManager.curTheme = typeExpandTemplate;
			}
			typeExpandTemplate = MainScripts.GetDataBase.typeexpand[type];
			if(typeExpandTemplate != null){
				ClientSocketData.createGameData.newGameDataManager.curStyle = typeExpandTemplate;
			}
			ClientSocketData.createGameData.newGameDataManager.curTheme.m_Id = theme;
			ClientSocketData.createGameData.newGameDataManager.curStyle.m_Id = type;
			
			ClientSocketData.createGameData.createGame_Write.theme = theme;
			ClientSocketData.createGameData.createGame_Write.style = type;
			// The game is numbered from makeGameNum plus one, so a reply with makeGameNum 2 names
			// it as the third game.
			ClientSocketData.createGameData.createGame_Write.gameName = "第"+(ClientSocketData.championships_Data.championshipsEntry_Read.makeGameNum+1)+"款游戏";	//游戏名称
			
			ClientSocketData.createGameData.newGameDataManager.curThemeAndChanel = MainScripts.GetDataBase.typeemphasisList.Find(item => item.m_theme == ClientSocketData.createGameData.createGame_Write.theme && item.m_type == ClientSocketData.createGameData.createGame_Write.style);
			
			ClientSocketData.createGameData.newGameDataManager.curGameName = ClientSocketData.createGameData.createGame_Write.gameName;
			ClientSocketData.createGameData.createGame_Write.gameStyle = 8;	//填8表示锦标赛
			ClientSocketData.createGameData.createGame_Write.Send(14, 1, ClientSocketData.clientTcp_Game.clientTcp.writeCache);
			MainScripts.GetAnchor.GetComponent<MakeNewGameHandle>().MakeNewGameCleanData();
		}
	}
	/// <summary>
	/// Shows the reward panel for the current round. The activeType pairs 2–3 through 10–11 map to
	/// name index 0 to 4 and reward ids 18 to 22. Any other value falls back to index 0 and id 18.
	/// </summary>
	public void OpenRewPanel(){
		Transform rewPanel = m_Championships_Match.transform.FindChild("RewPanel");
		rewPanel.gameObject.SetActive(true);
		int activeType = ClientSocketData.championships_Data.championships_Read.activeType;
		int rewid = 18;
		int nameIndex = 0;
		switch (activeType) {
		case 2:
		case 3:
			nameIndex = 0;
			rewid = 18;
			break;
		case 4:
		case 5:
			nameIndex = 1;
			rewid = 19;
			break;
		case 6:
		case 7:
			nameIndex = 2;
			rewid = 20;
			break;
		case 8:
		case 9:
			nameIndex = 3;
			rewid = 21;
			break;
		case 10:
		case 11:
			nameIndex = 4;
			rewid = 22;
			break;
		}
		rewPanel.FindChild("title").GetComponent<UILabel>().text = titleNameArray[nameIndex]+"晋级奖励";
		BaseRewardTemplate baseRewardTemplate = MainScripts.GetDataBase.reward[rewid];
		UpdateRew(rewPanel.FindChild("rew"),baseRewardTemplate);
	}

	private void CloseRewPanel(){
		m_Championships_Match.transform.FindChild("RewPanel").gameObject.SetActive(false);
	}

	/// <summary>
	/// Rebuilds the reward row. Old "rewItem" clones are removed, then one clone is placed left to
	/// right, 187 units apart, for each positive resource and each item with a nonzero count.
	/// </summary>
	private void UpdateRew(Transform rew,BaseRewardTemplate rewardTemplate){
		int index = 0;
		Transform resRew = rew.FindChild("resRew");
		Transform itemRew = rew.FindChild("ItemRew");
		foreach (Transform child in rew.transform) {
			if(child.name.Equals("rewItem")){
				Destroy(child.gameObject);
			}
		}
		// Each resource clone centres its text by shifting res left by half the text length
		// returned by StrToLenth.
		if(rewardTemplate.m_money > 0){
			GameObject tempGo = GameObject.Instantiate(resRew.gameObject) as GameObject;	
			tempGo.gameObject.SetActive(true);
			tempGo.transform.parent = rew;
			tempGo.transform.localScale = Vector3.one;
			tempGo.transform.localPosition = new Vector3(index*187,0,0);
			tempGo.gameObject.name = "rewItem";
			tempGo.transform.FindChild("icon").GetComponent<UISprite>().spriteName = "icon1010-1";
			tempGo.transform.FindChild("res/num").GetComponent<UILabel>().text = "X"+ToolSet.RegularizationIntValue(rewardTemplate.m_money);
			tempGo.transform.FindChild("res/name").GetComponent<UILabel>().text = "资金";
			string res = "X" + ToolSet.RegularizationIntValue(rewardTemplate.m_money) + "资金";
			int reslenth = CommonFunction.StrToLenth(res);
			tempGo.transform.FindChild("res").localPosition = new Vector3(-reslenth/2f,0,0);
			index++;
		}
		
		if(rewardTemplate.m_diamond > 0){
			GameObject tempGo = GameObject.Instantiate(resRew.gameObject) as GameObject;
			tempGo.gameObject.SetActive(true);
			tempGo.transform.parent = rew;
			tempGo.transform.localScale = Vector3.one;
			tempGo.transform.localPosition = new Vector3(index*187,0,0);
			tempGo.gameObject.name = "rewItem";
			tempGo.transform.FindChild("icon").GetComponent<UISprite>().spriteName = "icon1011_1";
			tempGo.transform.FindChild("res/num").GetComponent<UILabel>().text = "X"+CommonFunction.ResourceToStr(rewardTemplate.m_diamond);
			tempGo.transform.FindChild("res/name").GetComponent<UILabel>().text = "钻石";
			string res = "X" + CommonFunction.ResourceToStr(rewardTemplate.m_diamond) + "钻石";
			int reslenth = CommonFunction.StrToLenth(res);
			tempGo.transform.FindChild("res").localPosition = new Vector3(-reslenth/2f,0,0);
			index++;
		}
		
		if(rewardTemplate.m_physical > 0){
			GameObject tempGo = GameObject.Instantiate(resRew.gameObject) as GameObject;
			tempGo.gameObject.SetActive(true);
			tempGo.transform.parent = rew;
			tempGo.transform.localScale = Vector3.one;
			tempGo.transform.localPosition = new Vector3(index*187,0,0);
			tempGo.gameObject.name = "rewItem";
			tempGo.transform.FindChild("icon").GetComponent<UISprite>().spriteName = "icon1009_1";
			tempGo.transform.FindChild("res/num").GetComponent<UILabel>().text = "X"+CommonFunction.ResourceToStr(rewardTemplate.m_physical);
			tempGo.transform.FindChild("res/name").GetComponent<UILabel>().text = "体力";
			string res = "X" + CommonFunction.ResourceToStr(rewardTemplate.m_physical) + "体力";
			int reslenth = CommonFunction.StrToLenth(res);
			tempGo.transform.FindChild("res").localPosition = new Vector3(-reslenth/2f,0,0);
			index++;
		}
		
		if(rewardTemplate.m_experience > 0){
			GameObject tempGo = GameObject.Instantiate(resRew.gameObject) as GameObject;
			tempGo.gameObject.SetActive(true);
			tempGo.transform.parent = rew;
			tempGo.transform.localScale = Vector3.one;
			tempGo.transform.localPosition = new Vector3(index*187,0,0);
			tempGo.gameObject.name = "rewItem";
			tempGo.transform.FindChild("icon").GetComponent<UISprite>().spriteName = "icon_9021";
			tempGo.transform.FindChild("icon").GetComponent<UISprite>().SetDimensions(90,90);
			tempGo.transform.FindChild("res/num").GetComponent<UILabel>().text = "X"+CommonFunction.ResourceToStr(rewardTemplate.m_experience);
			tempGo.transform.FindChild("res/name").GetComponent<UILabel>().text = "阅历";
			string res = "X" + CommonFunction.ResourceToStr(rewardTemplate.m_experience) + "阅历";
			int reslenth = CommonFunction.StrToLenth(res);
			tempGo.transform.FindChild("res").localPosition = new Vector3(-reslenth/2f,0,0);
			index++;
		}
		
		if(rewardTemplate.m_fans > 0){
			GameObject tempGo = GameObject.Instantiate(resRew.gameObject) as GameObject;
			tempGo.gameObject.SetActive(true);
			tempGo.transform.parent = rew;
			tempGo.transform.localScale = Vector3.one;
			tempGo.transform.localPosition = new Vector3(index*187,0,0);
			tempGo.gameObject.name = "rewItem";
			tempGo.transform.FindChild("icon").GetComponent<UISprite>().spriteName = "z_ico_Fans";
			tempGo.transform.FindChild("res/num").GetComponent<UILabel>().text = "X"+CommonFunction.ResourceToStr(rewardTemplate.m_fans);
			tempGo.transform.FindChild("res/name").GetComponent<UILabel>().text = "人气";
			string res = "X" + CommonFunction.ResourceToStr(rewardTemplate.m_fans) + "人气";
			int reslenth = CommonFunction.StrToLenth(res);
			tempGo.transform.FindChild("res").localPosition = new Vector3(-reslenth/2f,0,0);
			index++;
		}
		
		// Each row of the parsed array holds an item id in column 0 and a count in column 1. Rows
		// with a count of 0 are skipped and take no position.
		int[,] array = CommonFunction.StringToIntArray3(rewardTemplate.m_item);
		for (int i = 0; i < array.GetLength(0); i++) {
			if(array[i,1] != 0){
				GameObject tempGo = GameObject.Instantiate(itemRew.gameObject) as GameObject;
				tempGo.gameObject.SetActive(true);
				tempGo.transform.parent = rew;
				tempGo.transform.localScale = Vector3.one;
				tempGo.transform.localPosition = new Vector3(index*187,0,0);
				tempGo.gameObject.name = "rewItem";
				tempGo.transform.FindChild("icon").GetComponent<UISprite>().spriteName = MainScripts.GetDataBase.item[array[i,0]].m_icon;
				tempGo.transform.FindChild("res/num").GetComponent<UILabel>().text = "X"+CommonFunction.ResourceToStr(array[i,1]);
				tempGo.transform.FindChild("res/name").GetComponent<UILabel>().text = MainScripts.GetDataBase.item[array[i,0]].m_name;
				int len1 = CommonFunction.StrToLenth("X"+CommonFunction.ResourceToStr(array[i,1]));
				int len2 = CommonFunction.StrToLenth(MainScripts.GetDataBase.item[array[i,0]].m_name);
				// The shift (len2 - len1)/2 balances the count text against the item name, since
				// their lengths differ.
				tempGo.transform.FindChild("res").localPosition = new Vector3((len2 - len1)/2f,0,0);
				index++;
			}
		}
		
	}
	
	/// <summary>
	/// Coroutine that handles the guess reply. On success it sets the championship state, starts
	/// the flying effect and waits half a second. It then records the guessed company, so the
	/// redraw shows the done-guess button and marker, and reopens the window to fetch a fresh list.
	/// Results 3, 4 and 6 show a message; other failures show nothing.
	/// </summary>
	public IEnumerator GuessHandle(){
		if(ClientSocketData.championships_Data.championshipsGuess_Read.m_result == 0)
		{
			MainScripts.GetAnchor.GetComponent<ChampionshipsHandle>().SetChampionShipState(1);
			StartCoroutine(ShowGuessEffect(ClientSocketData.championships_Data.championshipsGuess_Read.companyId));
			yield return new WaitForSeconds(0.5f);	
			ClientSocketData.championships_Data.championshipsFightList_Read.companyId = ClientSocketData.championships_Data.championshipsGuess_Read.companyId;
			OpenChampionships_Match();
		}else{
			switch (ClientSocketData.championships_Data.championshipsGuess_Read.m_result) {
			case 3:
				MainScripts.GetAnchor.GetComponent<NewsHandle>().PlayWindWorlds("本场次已经竞猜过了");
				break;
			case 4:
				MainScripts.GetAnchor.GetComponent<NewsHandle>().PlayWindWorlds("资金不足");
				break;
			case 6:
				MainScripts.GetAnchor.GetComponent<NewsHandle>().PlayWindWorlds(MainScripts.GetDataBase.cues[10141].m_text);
				break;
			}
		}
	}
	
	/// <summary>
	/// Loads the two effect bundles and finds the slot whose bg index is the guessed company,
	/// taking the last match if there are several; it stops if none is found. It then moves the
	/// first effect from the guess button to that slot over 0.3 seconds and plays the second effect
	/// on the slot for 0.5 seconds.
	/// </summary>
	private IEnumerator ShowGuessEffect(int companyId){
		yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/","effect1099_01", Resource_Type.Resource_Effect));
		yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/","effect1099_02", Resource_Type.Resource_Effect));

		Transform flagItem = null;
		for (int i = 0; i < itemList.Count; i++) {
			if(itemList[i].transform.Find("bg").GetComponent<UIGameButtonMessage>().index == companyId){
				flagItem = itemList[i].transform;
			}
		}
		if(flagItem == null){
			yield break;
		}
		Transform effect = m_Championships_Match.transform.FindChild("btn/guess/guess/effect");
		GameObject effect1099_01 = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1099_01",effect,Resource_Type.Resource_Effect,true);
		Transform target = flagItem.FindChild("bg");
		// The target's world position is converted into the space of the effect's parent, so the
		// tween ends on the slot.
		Vector3 targetPos = effect.parent.InverseTransformPoint(target.position);
		TweenPosition.Begin(effect1099_01,0.3f,targetPos);
		yield return new WaitForSeconds(0.3f);
		Destroy(effect1099_01);
		GameObject effect1099_02 = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1099_02",target,Resource_Type.Resource_Effect,true);
		
		Destroy(effect1099_02,0.5f);
		
		
	}

	/// <summary>
	/// Companies whose state turned to 1 since the previous refresh. FightSteteHanlde rebuilds it
	/// each time.
	/// </summary>
	private List<int> winCompanyList;
	/// <summary>
	/// Compares each entry with the state stored for its company in FightStateDic. A known company
	/// whose stored state was not 1 and is now 1 is added to winCompanyList. The first time a
	/// company is seen, its state is only stored, so no effect plays on first sight.
	/// </summary>
	public void FightSteteHanlde(){
		winCompanyList = new List<int>();
		Championships_Data.ChampionshipsFightList_Read championshipsFightList_Read = ClientSocketData.championships_Data.championshipsFightList_Read;
		for (int i = 0; i < championshipsFightList_Read.ChampionshipsFightInfoList.Count; i++) {
			var championshipsInfo = championshipsFightList_Read.ChampionshipsFightInfoList[i];
			if(FightStateDic.ContainsKey(championshipsInfo.companyId)){
				if(FightStateDic[championshipsInfo.companyId] != 1 && championshipsInfo.state == 1){
					UnityEngine.Debug.LogError("championshipsInfo.companyId:"+championshipsInfo.companyId);
					winCompanyList.Add(championshipsInfo.companyId);
				}
				FightStateDic[championshipsInfo.companyId] = championshipsInfo.state;
			}else{
				FightStateDic.Add(championshipsInfo.companyId, championshipsInfo.state);
			}
		}
	}

	/// <summary>
	/// Lives as long as the component, unlike winCompanyList, so state changes are detected across
	/// refreshes and reopenings.
	/// </summary>
	private Dictionary<int,int> FightStateDic = new Dictionary<int, int>();
	/// <summary>
	/// Derives the seconds left to the next boundary from the server time. On DayOfWeek 5 (Friday)
	/// and 6 (Saturday), it counts to the first bound not yet reached. For time 78000, the first
	/// bound above it is 78300, so surTime becomes 300.
	/// </summary>
	private void UpdateSurTime(){
		int  unixTime = ClientSocketData.championships_Data.championshipsFightList_Read.unixTime;
		DateTime dataTime = ToolSet.FROM_UNIXTIME(unixTime);
		int week = (int)dataTime.DayOfWeek;
		int time = dataTime.Hour*3600 + dataTime.Minute*60 + dataTime.Second;
		if(week == 5 ){
			if(time < 77700){
				surTime = 77700 - time;
			}else if(time < 78300){
				surTime = 78300 - time;
			}else if(time < 78600){
				surTime = 78600 - time;
			}else if(time < 79200){
				surTime = 79200 - time;
			}else if(time < 79500){
				surTime = 79500 - time;
			}else if(time < 80100){
				surTime = 80100 - time;
			}else{
				// After the last Friday bound, the target is 164100, which is 86400 plus 77700,
				// the first bound of the next day.
				surTime = 164100 - time;
			}
		}else if(week == 6 ){
			// On Saturday after 79200, and on every other day, surTime keeps whatever value it
			// already had.
			if(time < 77700){
				surTime = 77700 - time;
			}else if(time < 78300){
				surTime = 78300 - time;
			}else if(time < 78600){
				surTime = 78600 - time;
			}else if(time < 79200){
				surTime = 79200 - time;
			}
		}
		// Cancelling first keeps only one countdown chain running, and the immediate call takes
		// one second off straight away.
		CancelInvoke("ShowCountDownHandle");
		ShowCountDownHandle();
	}

	int surTime = 0;
	/// <summary>
	/// Ticks once per second. While surTime is positive it drops by one and redraws, and
	/// UpdateSurTimeStr schedules the next tick. At 0 nothing is scheduled, so the countdown stops.
	/// </summary>
	void ShowCountDownHandle(){
		if(surTime > 0){
			surTime--;
			UpdateSurTimeStr();
		}
	}
	void UpdateSurTimeStr(){
		if(m_Championships_Match != null){
			string str = string.Empty;
			int time = surTime;
			// During a match window, a player with more than eight minutes left sees the time to
			// entry, which is surTime minus 480; for example, surTime 600 shows 120. Everyone else
			// sees the knockout countdown, and outside match windows the guess countdown is shown.
			if(ifMatchTime()){	
				if(surTime > 8*60){
					if(isPlayer){
						time = surTime - 8*60;
						str = "参赛倒计时";
					}else{
						
						str = "淘汰赛倒计时";
					}
				}else{
					
					str = "淘汰赛倒计时";
				}
			}else{
				str = "竞猜倒计时";
			}
			string timeStr = ToolSet.RegularizationTime(time,1);
			m_Championships_Match.transform.FindChild("other/jiezhi/label").GetComponent<UILabel>().text = str;
			m_Championships_Match.transform.FindChild("other/jiezhi/time").GetComponent<UILabel>().text = timeStr;
			// Each redraw schedules the next tick, so the chain continues only while the window
			// exists.
			Invoke("ShowCountDownHandle", 1);		
		}else{
			CancelInvoke("ShowCountDownHandle");
		}
	}
}
