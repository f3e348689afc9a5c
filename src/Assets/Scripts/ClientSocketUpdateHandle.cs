/*
 * Turns queued server replies into client reactions inside Unity's Update, so all of this runs on
 * the main thread. Update takes at most one Treaty from m_stateQueue per frame and hands it to a
 * dispatcher that picks a module handler by MainCmd. Each module handler then switches on the
 * sub-command Cmd and either calls a method or starts a coroutine on a component looked up on
 * MainScripts.GetAnchor. Only MainCmd and Cmd come from the Treaty. Result codes and other reply
 * values are read from the static ClientSocketData fields at the moment the item is dequeued. The
 * ClientSocketData.isAgainLink flag makes several handlers skip their UI work, and the login-back
 * reply clears it.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Must sit on an active GameObject. Update only drains the queue while this component is enabled.
/// The coroutines below are started on this component, so they stop if its GameObject is
/// deactivated or the component is destroyed.
/// </summary>
public class ClientSocketUpdateHandle : MonoBehaviour {	
	/// <summary>
	/// Inbound queue of Treaty objects. It is the non-generic Queue, so entries come back as object
	/// and are cast in the dispatcher. It is public so other code can enqueue into it, and it is
	/// null until Start runs.
	/// </summary>
	public Queue m_stateQueue;
	void Start () {
		// Start replaces whatever the field held with a fresh empty queue, so anything enqueued
		// into an earlier instance is discarded.
		m_stateQueue = new Queue ();		
	}
	
	void Update () {
		// Returns without dequeuing while the queue is null, for example if another script set the
		// public field to null.
		if (m_stateQueue == null)
			return;
		// An empty queue is the idle case. Dequeue is reached only when Count is at least 1.
		if (m_stateQueue.Count <= 0)
			return;
		// Exactly one item is handled per frame, so a burst of 5 queued replies takes 5 frames to
		// drain, in arrival order.
		UnityMonoMonoBehaviourThread ();
	}
	
	/// <summary>
	/// Unitys the mono mono behaviour thread.
	/// </summary>
	private void UnityMonoMonoBehaviourThread()
	{		
		// The item is dequeued before dispatch, so one whose MainCmd matches no case below is
		// dropped rather than retried. Each entry must be a Treaty, because the explicit cast
		// throws on any other object.
		Treaty readData = (Treaty)m_stateQueue.Dequeue();
		int mainCmd = readData.MainCmd;
		int nCmd = readData.Cmd;		
		Debug.Log ("-=------------------------mainCmd"+mainCmd+"nCmd"+nCmd);
        // Each case routes the sub-command to exactly one module handler. There is no default, so
        // an unknown main command leaves no trace beyond the log line above.
        switch (mainCmd)
        {
            case (int)Cmd.CMD_LOGIN://login
                ReceiveLoginDataLogic(nCmd);
                break;
            case (int)Cmd.CMD_COM://Company
                ReceiveCompanyDataLogic(nCmd);
                break;

            case (int)Cmd.CMD_STAFF:
                ReceiveStaffDataLogic(nCmd);
                break;
            case (int)Cmd.CMD_CREATEGAME:
                ReceiveCreateGameHandle(nCmd);
                break;
            case (int)Cmd.CMD_INCIDENT:
                ReceiveIncidentDataLogic(nCmd);
                break;
            case (int)Cmd.CMD_NEWS:
                ReceiveNewDataLogic(nCmd);
                break;
            case (int)Cmd.CMD_TASK:
                ReceiveTaskDataLogic(nCmd);
                break;
            case (int)Cmd.CMD_DECISION:
                ReceiveDecisionyDataLogic(nCmd);
                break;
            case (int)Cmd.CMD_RANK:
                ReceiveRankDataLogic(nCmd);
                break;
            case (int)Cmd.CMD_STAFFRECRUIT:
                ReceiveRecruitmentData(nCmd);
                break;
            case (int)Cmd.CMD_ANCHIEVE:
                ReceiveAchieveData(nCmd);
                break;
            // CMD_STAFFSELL, CMD_GAMESHOW and CMD_GAMEMATCH all reach handlers whose cases use
            // PlayerCMD values. The same PlayerCMD number therefore means different things
            // depending on which main command carried it.
            case (int)Cmd.CMD_STAFFSELL:
                ReceiveStaffSellData(nCmd);
                break;
            case (int)Cmd.CMD_GAMESHOW:
                ReceiveGameShowData(nCmd);
                break;
            case (int)Cmd.CMD_GAMEMATCH:
                ReceiveGameMatchData(nCmd);
                break;
            case (int)Cmd.CMD_FRIEND:
                ReceiveFriendData(nCmd);
                break;
            case (int)Cmd.CMD_MAIL:
                ReceiveMailData(nCmd);
                break;
            case (int)Cmd.CMD_BATTLE:
                ReceiveBattleData(nCmd);
                break;
            case (int)Cmd.CMD_WELFARE:
                ReceiveWelfarelData(nCmd);
                break;
            case (int)Cmd.CMD_EQUIP:
                ReceiveEquipData(nCmd);
                break;
            case (int)Cmd.CMD_TOPBATTLE:
                // CMD_TOPBATTLE, CMD_ACTIVITY and CMD_CUP go to handlers named differently from
                // their commands, and this switch is the only place that links them.
                ReceiveInvasionCity(nCmd);
                break;
            case (int)Cmd.CMD_ACTIVITY:
                ReceiveSpringFestival(nCmd);
                break;
            case (int)Cmd.CMD_CUP:
                ReceiveChampionships(nCmd);
                break;
        }
		
	}	
	//Login module logic
	private void ReceiveLoginDataLogic(int nCmd)
	{
		// Login-stage replies. Most cases call UIGameLoginHandle on the anchor. The server-list
		// and login-back cases test isAgainLink to tell a first login from a repeat link.
		Debug.LogWarning ("ReceiveLoginDataLogic"+nCmd);
		switch (nCmd) {
			case (int)LoginCmd.SUB_LOGIN:
				MainScripts.GetAnchor.GetComponent<UIGameLoginHandle>().Login_Handle();
				break;
			case (int)LoginCmd.SUB_SERVERLIST:
				// On a repeat link the server list is neither rebuilt nor re-entered, so the login
				// screen keeps its current list.
				if(!ClientSocketData.isAgainLink)
				{
					MainScripts.GetAnchor.GetComponent<UIGameLoginHandle>().SetGameServerList();
					MainScripts.GetAnchor.GetComponent<UIGameLoginHandle>().EnterOrUpdateServerList();
				}
				break;
			case (int)LoginCmd.SUB_REGISTER:
				// Copies the created role's RoleID from the login data into the login component's
				// playerId before the company-registration result handler is called.
				MainScripts.GetAnchor.GetComponent<UIGameLoginHandle>().playerId = ClientSocketData.loginData.readLoginDataCreateRole.RoleID;
				MainScripts.GetAnchor.GetComponent<UIRegisterCompanyHandle>().RegisterCompanyResuleHandle();
				break;
			case (int)LoginCmd.SUB_LOGINBACK:
			// The link-loading indicator is hidden on every login-back reply, whichever branch
			// follows.
			MainScripts.GetAnchor.GetComponent<LinkLoadingHandle>().HideLinkLoading();
			// A repeat link ends here by clearing the flag without calling EnterGameHandle, while
			// a first login enters the game. Replies processed after this point, such as
			// companyInfo or UpdateStaff, see the flag cleared and take their full UI paths.
			if(ClientSocketData.isAgainLink)
			{
						ClientSocketData.isAgainLink=false;
			}else{
			MainScripts.GetAnchor.GetComponent<UIGameLoginHandle>().EnterGameHandle();
			}
			break;
			// SUB_VERSION and SUB_PPSDK are matched but do nothing, so such replies are consumed
			// silently.
			case (int)LoginCmd.SUB_VERSION:				
				break;
			case (int)LoginCmd.SUB_DISCONNECT:
				MainScripts.GetAnchor.GetComponent<UIGameLoginHandle>().DisconnectLinkTips();
				break;
			case (int)LoginCmd.REGISTER:
				MainScripts.GetAnchor.GetComponent<UIGameLoginHandle>().Register_Handle();
				break;					
		case (int)LoginCmd.SUB_PPSDK:
			break;			
		case (int)LoginCmd.SUB_PPSDKPAY:
			// The enumerator comes from VersionHandle, but the coroutine is started on this
			// component, so its lifetime follows this object rather than VersionHandle.
			StartCoroutine(MainScripts.GetAnchor.GetComponent<VersionHandle> ().VersionEvent());		  
        break;					
		case (int)LoginCmd.SUB_360SDK:
			// Passes the Qid and buyCallBack values read from the login data straight to
			// AndroidAgent.Set360Id.
			AndroidAgent.Set360Id(ClientSocketData.loginData.get360Qid_Read.Qid, ClientSocketData.loginData.get360Qid_Read.buyCallBack);
			break;
		case (int)LoginCmd.SUB_360CHANGEACCOUNT:
			MainScripts.GetAnchor.GetComponent<UIGameLoginHandle>().AppChangeAccount();
			break;
		}
    }
    /// <summary>
    /// Staff replies. UpdateStaff is suppressed during a repeat link, and the foster reply picks
    /// its target by which panel currently exists.
    /// </summary>
    private void ReceiveStaffDataLogic(int nCmd)
    {
		Debug.LogWarning ("ReceiveStaffDataLogic"+nCmd);
        switch (nCmd)
        {
            case (int)Staff_Cmd.UpdateStaff:
                // Skipped while isAgainLink is set, so the change effect, the remaining-time count
                // and the research-button check run only on a normal update.
                if (!ClientSocketData.isAgainLink)
                {
					StartCoroutine(MainScripts.GetAnchor.GetComponent<UIStaffHandle>().LoadStaffChangeEffect());					
					MainScripts.GetAnchor.GetComponent<UIStaffHandle>().StartStaffSurTimeCount();
					MainScripts.GetAnchor.GetComponent<MainViewHandle>().checkIfShakeRearchBtn();
				}
                break;
            case (int)Staff_Cmd.Proce://Staff Main Training---------------------------------
				// Handlers are tried in a fixed order. The boss foster handler is used if its
				// panel reference is set, then the staff view if a GameObject named StaffViewPanel
				// is found, and otherwise the staff foster handler. GameObject.Find only returns
				// active objects, so an inactive StaffViewPanel falls through to the last branch.
				if(MainScripts.GetAnchor.GetComponent<UIBossFosterHandle>().m_BossFosterPanel != null)
				{			
					MainScripts.GetAnchor.GetComponent<UIBossFosterHandle>().FosterSuccessHandle();								
				}else if(GameObject.Find("StaffViewPanel") != null){
					MainScripts.GetAnchor.GetComponent<UIGameStaffHandle>().FosterAfterHandle();
				}else{
                	MainScripts.GetAnchor.GetComponent<UIStaffFosterHandle>().FosterSuccessHandle();	
				}                				
				// The analytics event fires after whichever UI branch ran, and only when the
				// foster result m_result is 0.
				if(ClientSocketData.staffData.staffFoster_Read.m_result == 0)				
					Umeng.Analytics.Event("button22");                				
                break;
            case (int)Staff_Cmd.CMD_STAFFENTERMENU:
                // Uses the same Find-based choice. An active StaffManage object sends the reply to
                // UIStaffManage, otherwise StaffStateHandle handles it.
                if(GameObject.Find("StaffManage") != null)
                    MainScripts.GetAnchor.GetComponent<UIStaffManage>().StaffEnterHandle();
                else
                MainScripts.GetAnchor.GetComponent<StaffStateHandle>().StaffEnterHandle();
                break;

            case (int)Staff_Cmd.CMD_SKILLUP:
				// Several staff results start coroutines. These run over later frames while the
				// queue keeps draining one item per frame, so a later reply can be handled before
				// such a coroutine finishes.
				StartCoroutine(MainScripts.GetAnchor.GetComponent<UIStaffFosterHandle>().SkillUpHandle());
                break;
            case (int)Staff_Cmd.CMD_FIRESTAFF:
                MainScripts.GetAnchor.GetComponent<UIStaffFosterHandle>().FireChooseStaffHandle();
                break;
			case (int)Staff_Cmd.CMD_BOSSUP:
				StartCoroutine(MainScripts.GetAnchor.GetComponent<UIBossFosterHandle>().BossUpHandle());
			break;
			case (int)Staff_Cmd.CMD_RESFRESH:
				StartCoroutine(MainScripts.GetAnchor.GetComponent<UIStaffFosterHandle>().RefreshHandle());
			break;
			case (int)Staff_Cmd.CMD_ANGEL:
				StartCoroutine(MainScripts.GetAnchor.GetComponent<StaffSkillHandle>().Skill_Angel());				
				break;
			case (int)Staff_Cmd.CMD_STAFF:
				MainScripts.GetAnchor.GetComponent<UIBossFosterHandle>().StadyHandle();
				break;
			case (int)Staff_Cmd.CMD_BOSSEXAM:
				MainScripts.GetAnchor.GetComponent<UIBossFosterHandle>().BossPassExamHanlde();
				break;
        }
    }
    /// <summary>
    /// Game-making replies. Several cases act only when the matching result field in
    /// ClientSocketData.createGameData is 0, and other results are consumed without effect.
    /// </summary>
    private void ReceiveCreateGameHandle(int nCmd)
	{
		Debug.LogWarning ("ReceiveCreateGameHandle"+nCmd);
		switch (nCmd) {
			case (int)CreateGameCmd.makeGameProgressDetail:
				StartCoroutine(MainScripts.GetAnchor.GetComponent<CreateGameEventHandle>().MakeGameProgressDetailHandle());
				break;
			case (int)CreateGameCmd.makeNewGameReturn:
				MainScripts.GetAnchor.GetComponent<MakeNewGameHandle>().newGameReturn();
				break;
			case (int)CreateGameCmd.slectChannelReturn://选择平台返回
				// The popularize selection opens only on result 0. Any other result is dropped
				// silently.
				if(ClientSocketData.createGameData.slectChannel_Read.result == 0)
				{
					MainScripts.GetAnchor.GetComponent<PopularizeSelectHandle>().OpenPopularizeSelectHandle();
				}
				break;
			case (int)CreateGameCmd.channelBuyReturn:
				MainScripts.GetAnchor.GetComponent<SelectChannelHandle>().defineindex=0;
				MainScripts.GetAnchor.GetComponent<SelectChannelHandle>().initSelectPublishView();
				break;
			case (int)CreateGameCmd.gameNameReturn:
				MainScripts.GetAnchor.GetComponent<MakeNewGameHandle>().initGameName();
				break;
			case (int)CreateGameCmd.designGameReturn://制作游戏返回
				// The incident opens only on result 0, but CopyMakeGame_Design runs for every
				// designGameReturn whatever the result.
				if(ClientSocketData.createGameData.designGame_Read.result == 0)
				{
					MainScripts.GetAnchor.GetComponent<UIIncidentHandle>().OpenIncidentHandle(UIIncidentHandle.incidentStage.flag1);
				}
				MainScripts.GetAnchor.GetComponent<CopyMakeGamePanel>().CopyMakeGame_Design();
				break;
			case (int)CreateGameCmd.popularizeGameReturn:
				// Both conditions must hold: result 0 and MakeGameType() returning 1. The request
				// goes out tagged CMD_RANK/GetRankDay through the game TCP write cache. Replies
				// with that same pair are routed by ReceiveRankDataLogic to the day-rank and
				// sale-rank panels.
				if(ClientSocketData.createGameData.popularizeGame_Read.result == 0 && CommonFunction.MakeGameType() == 1)
				{
					ClientSocketData.rankData.playerRankDay_Write.Send((int)Cmd.CMD_RANK, (int)RankCmd.GetRankDay
				                                                   , ClientSocketData.clientTcp_Game.clientTcp.writeCache);
				}
				break;
			// Literal sub-command 7 sits among enum cases. C# rejects duplicate case labels, so no
			// CreateGameCmd value used in this switch can equal 7. The sales handle opens only
			// when the sell-type staff list has a Count of 0.
			case 7:		
				if(ToolSet.getStaffList(StaffType.sell).Count <= 0)
				{
					MainScripts.GetAnchor.GetComponent<CreateGameEventHandle>().OpenSalesGameHandle();
				}
				break;
			// Sub-command 8 is matched and consumed with no action.
			case 8:
				
				break;
			case (int)CreateGameCmd.channelAuthorizeReturn:
				// On result 0 this case shows a notice word, updates the authorize panel and the
				// copy panel, then logs the analytics event. A non-zero result does nothing.
				if(ClientSocketData.createGameData.channelBuy_Read.result == 0)
				{
					StartCoroutine(MainScripts.GetAnchor.GetComponent<NewsHandle>().CreateWindWorlds("渠道授权成功",true));
					MainScripts.GetAnchor.GetComponent<AuthorizeChannelPanelHandle>().AuthorizeChannelSucceed();
					MainScripts.GetAnchor.GetComponent<CopyMakeGamePanel>().CopyMakeGame_ChannelBuy();			
					Umeng.Analytics.Event("button10");
				}
				break;	
			case (int)CreateGameCmd.makeGameProgressDetailBreakOut:
				MainScripts.GetAnchor.GetComponent<CopyMakeGamePanel>().CopyMakeGame_BreakOutList();
				break;
			// OutSideStaffReturn and RefreshStaffReturn are matched but do nothing here.
			case (int)CreateGameCmd.OutSideStaffReturn:
			break;	
			case (int)CreateGameCmd.OutSideStaffUpdateReturn:
			MainScripts.GetAnchor.GetComponent<OutsideSelectPanelHandle>().RefreshOutSideList();
			break;
			case (int)CreateGameCmd.OutSideListReturn:
			MainScripts.GetAnchor.GetComponent<AdjustSchemeHandleNew>().showAddOutSideStaffResult();
			break;	
			case (int)CreateGameCmd.RefreshStaffReturn:
			break;
			case (int)CreateGameCmd.StopPlayGame:
				// The top bar reacts only to a successful stop. A non-zero stopGame_Read.result is
				// ignored.
				if(ClientSocketData.createGameData.stopGame_Read.result == 0)
				{
					MainScripts.GetAnchor.GetComponent<MakeGameTopBarHandle>().StopMakeGameReturn();
				}				
				break;
			case (int)CreateGameCmd.ShalowEffect:
				MainScripts.GetAnchor.GetComponent<CreateGameEventHandle>().ReturnShaloEffect();
				break;				
		}
    }
    /// <summary>
    /// Company replies. companyInfo does part of its work on every reply and the rest only when
    /// isAgainLink is false. The other cases each refresh one or two views, some after updating
    /// playDataManage.
    /// </summary>
    private void ReceiveCompanyDataLogic(int nCmd)
    {
        switch (nCmd)
        {
            case (int)CompanyCMD.companyInfo:
				Company_Data.CompanyInfo_Read companyInfo = ClientSocketData.companyData.companyInfo_Read;
				// Stamps the received info with Time.time truncated to whole seconds, so 125.8
				// seconds since startup is stored as 125.
				companyInfo.curTime = (int)(Time.time);
				//GA						
				Umeng.GA.SetUserLevel (companyInfo.lv.ToString ());
				MainScripts.GetAnchor.GetComponent<PurchaseJewelHandle>().CheckArea();
				// Only a first login takes this path: it stores the info via SetCompanyInfo, then
				// refreshes the main view, shows the main panel, starts the enter-game loading
				// coroutine, registers the GA user and calls SupplementReceipent. SetCompanyInfo
				// is called before the main-view updates.
				if(!ClientSocketData.isAgainLink)
				{
								//data
					MainScripts.playDataManage.company.companyInfo.SetCompanyInfo();					
					//UI			
					MainScripts.GetAnchor.GetComponent<MainViewHandle>().UpdateMainCompanyExp();
					MainScripts.GetAnchor.GetComponent<MainViewHandle>().UpdateMainCompanyName();
					MainScripts.GetAnchor.GetComponent<MainViewHandle>().ShowMainPanel();
					StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingHandle>().EnterGameLoad());
					//GA	
					Umeng.GA.SetUserInfo(MainScripts.playDataManage.company.companyInfo.m_CompanyId.ToString(),
							Umeng.GA.Gender.Unknown,0,string.Empty);	
					
					MainScripts.GetAnchor.GetComponent<PurchaseJewelHandle>().SupplementReceipent();					
				}
                break;

            case (int)CompanyCMD.CMD_ADDRESOURCE:
                //data
                MainScripts.playDataManage.company.companyInfo.UpdateCompanyResource();
				//UI                
                MainScripts.GetAnchor.GetComponent<StaffSellPanelHandle>().freshGoldNum();
                MainScripts.GetAnchor.GetComponent<GameShowPanelHandle>().freshGoldNum();
                break;
			case (int)CompanyCMD.CMD_ADDEXP:
				//Data
				Company_Data.CompanyExpAdd_Read expAdd = ClientSocketData.companyData.companyExpAdd_Read;
				// Level and exp are read from playDataManage, which this case does not update.
				// They are passed together with the received lv and exp, so ComPanyExpHandle gets
				// both the old and the new values. For example, a stored 3/80 with a received 4/10
				// gives the call (3, 80, 4, 10).
				int lv = MainScripts.playDataManage.company.companyInfo.m_CompanyLevel;
				int exp = MainScripts.playDataManage.company.companyInfo.m_CompanyExp;
				//UI
				StartCoroutine(MainScripts.GetAnchor.GetComponent<UITaskNewHandle>().ComPanyExpHandle(lv,exp,expAdd.lv,expAdd.exp));
				//GA
				Umeng.GA.SetUserLevel(expAdd.lv.ToString());							
				break;
			case (int)CompanyCMD.CMD_UPTSTAFFINFO:				
				MainScripts.GetAnchor.GetComponent<CompanyViewHanle>().updateCompanyPanel();
			break;
                
            case (int)CompanyCMD.CMD_UPTGAMEINFO:	
				MainScripts.GetAnchor.GetComponent<CompanyViewHanle>().updateCompanyGames();
				MainScripts.GetAnchor.GetComponent<GameShowListHandle>().initGameRankList();
                //updategameInfo
                break;
				
			case (int)CompanyCMD.changeAccountInfo:
				MainScripts.GetAnchor.GetComponent<ChangeAccountHandle>().ChangeAccountEvent();
				break;
			case (int)CompanyCMD.CMD_PROP:	
				MainScripts.GetAnchor.GetComponent<ChangeSceneHandle>().ChangeScene_Handle();
				break;
			case (int)CompanyCMD.changePowerInfo:
				MainScripts.GetAnchor.GetComponent<PurchasePowerHandle>().PowerInfoChangeReturn();
				break;
			case (int)CompanyCMD.buyPowerReturn:
				MainScripts.GetAnchor.GetComponent<PurchasePowerHandle>().BuyPowerReturn();
				break;
			case (int)CompanyCMD.changeSceneReturn:
				MainScripts.GetAnchor.GetComponent<ChangeSceneHandle>().UpdateAllUISence();
				break;		
			case (int)CompanyCMD.changeSceneBuyReturn:
				MainScripts.GetAnchor.GetComponent<ChangeSceneHandle>().BuyHandle();
				break;
			// Jewel-purchase replies are split by store: App Store, PP SDK and Google each have
			// their own case and their own PurchaseJewelHandle method.
			case (int)CompanyCMD.appleBuyJewelReturn:
				MainScripts.GetAnchor.GetComponent<PurchaseJewelHandle>().BuyAppstoreComplate();
				Debug.Log("appstore........");
				break;				
			case (int)CompanyCMD.ppSdkBuyJewelReturn:
				MainScripts.GetAnchor.GetComponent<PurchaseJewelHandle>().ReturnPPsdkPayResult();
				break;
			case (int)CompanyCMD.buyVipReturn:
				// VIP days are updated in playDataManage before the unlock coroutine starts and
				// the main VIP icon is refreshed.
				MainScripts.playDataManage.company.UpdateVipDay();
				StartCoroutine(MainScripts.GetAnchor.GetComponent<VipHandle>().UnlockVip());
				MainScripts.GetAnchor.GetComponent<VipHandle>().UpdateMainVipIcon();
				break;
			case (int)CompanyCMD.teacherDayReturn:
				MainScripts.GetAnchor.GetComponent<UIStaffFosterHandle>().BuyYueLiHandle();
				break;				
			case (int)CompanyCMD.googleBuyJewelReturn:
				MainScripts.GetAnchor.GetComponent<PurchaseJewelHandle>().BuyAndroidComplate();
				break;
        }
    }
    //set incident
    private void ReceiveIncidentDataLogic(int nCmd)
    {
        // Incident replies. updateSaleIncident plays the sale incident first and then records the
        // game-making info, in that order.
        switch (nCmd)
        {
            case (int)IncidenttCmd.updateSaleIncident:
				MainScripts.GetAnchor.GetComponent<UIIncidentHandle>().SaleIncidentPlay();
				//Save
				MainScripts.GetAnchor.GetComponent<UIIncidentHandle>().RecoreMakeGameInfo();
                break;
            case (int)IncidenttCmd.rankHotGameReturn:
				//UI
				MainScripts.GetAnchor.GetComponent<UIIncidentHandle>().playPlan();
                break;
        }
    }
	private void ReceiveNewDataLogic(int nCmd)
	{
		// News, world chat and private chat replies, each sent to a single handler method.
		switch (nCmd)
		{
		    case (int)NewsCmd.SYSTEM_NEWS: //系统新闻
				MainScripts.GetAnchor.GetComponent<NewsHandle>().NewShow();
		        break;
		    case (int)NewsCmd.WORLD_TALK://世界聊天
				MainScripts.GetAnchor.GetComponent<UITalkHandle>().WorldTalkHandle();
		        break;
		    case (int)NewsCmd.PRIVATE_TALK://私聊
				MainScripts.GetAnchor.GetComponent<UITalkHandle>().PrivateTalkHandle();
		        break;		 
		}
	}
    /// <summary>
    /// decision
    /// </summary>
    /// <param name="nCmd"></param>
    private void ReceiveDecisionyDataLogic(int nCmd)
    {
        // Engine, availability and research replies, each mapped to one call.
        switch (nCmd)
        {
            case (int)Decision_Cmd.CMD_ENGINE:
				MainScripts.GetAnchor.GetComponent<EngineUpgradeViewhHandle>().getEngineInfo();
                break;
            case (int)Decision_Cmd.CMD_UPGRADEENGINE:
				MainScripts.GetAnchor.GetComponent<EngineUpgradeViewhHandle>().UpgradeEngineSucceed();
                break;
            // CMD_ISALLOW touches no UI and only saves new type or channel data into
            // playDataManage.
            case (int)Decision_Cmd.CMD_ISALLOW:
				MainScripts.playDataManage.SaveNewTypeOrChannelData();
                break;
            case (int)Decision_Cmd.updateAvailableResearch:
				//UI
				MainScripts.GetAnchor.GetComponent<ResearchPanelHandle>().initResearchList(-1);
                break;
            case (int)Decision_Cmd.researchResult:
				MainScripts.GetAnchor.GetComponent<ResearchPanelHandle>().ResearchSucced();
                break;
            
        }
    }
    /// <summary>
    /// Task, activity-box and outsourcing replies.
    /// </summary>
    private void ReceiveTaskDataLogic(int nCmd)
    {
        switch (nCmd)
        {
			// allTask loads the list into taskManage first, and the UI refreshes and the section
			// test follow that load. The guide check runs only when taskManage.section is 0 after
			// loading.
			case (int)TaskNewCMD.allTask:	
			MainScripts.playDataManage.taskManage.LoadTaskList();//load TaskData
			MainScripts.GetAnchor.GetComponent<MainViewHandle>().UpdateAllShowBotton();//task dot oning
			MainScripts.GetAnchor.GetComponent<UITaskNewHandle>().UpdateTaskFinishMes();
			MainScripts.GetAnchor.GetComponent<UIActiveHandle>().UpdateActiveGet();
			MainScripts.GetAnchor.GetComponent<UITaskNewHandle>().UpdateTaskIcon();
			if(MainScripts.playDataManage.taskManage.section == 0)
			MainScripts.GetAnchor.GetComponent<UIGuideHandle>().CheckShowGuideInList(0);			
			break;			
			case (int)TaskNewCMD.taskComplete:
			//UI
			MainScripts.GetAnchor.GetComponent<TaskDataHandle>().TaskCompleteHandle();
			break;
			case (int)TaskNewCMD.taskFinish:
			//UI
			MainScripts.GetAnchor.GetComponent<TaskDataHandle>().TaskFinishHandle();
			break;
			case (int)TaskNewCMD.taskSchedule:
			//UI
			MainScripts.GetAnchor.GetComponent<TaskDataHandle>().TaskScheduleHandle();
			break;
			case (int)TaskNewCMD.newTask:
			//UI
			MainScripts.GetAnchor.GetComponent<TaskDataHandle>().NewTaskHandle();
			// A new task refreshes both the task entry and the finish message. The other task
			// cases only call TaskDataHandle.
			MainScripts.GetAnchor.GetComponent<UITaskNewHandle>().UpdateTaskFinishMes();
			break;		

			// Literal 6 cannot equal any TaskNewCMD value used in this switch, because duplicate
			// case labels do not compile.
			case 6://领取活跃度宝箱
			MainScripts.GetAnchor.GetComponent<UIActiveHandle>().GetBoxHandle();
			break;
			case (int)TaskNewCMD.outsourcingList:
			//UI
			MainScripts.GetAnchor.GetComponent<UIOutsourcing>().UpdateOutSourcingList();
			break;		
			case (int)TaskNewCMD.outsourcingComplete:
			//UI
			MainScripts.GetAnchor.GetComponent<UIOutsourcing>().OutSourcingCompleteHandle();
			break;				
			case (int)TaskNewCMD.outsourcingStart:
			//UI
			MainScripts.GetAnchor.GetComponent<UIOutsourcing>().OutSourcingStartHandle();
			break;
			case (int)TaskNewCMD.outsourcingRefresh:
			MainScripts.GetAnchor.GetComponent<UIOutsourcing>().RefreshHandle();
			break;
        }
    }
    private void ReceiveRankDataLogic(int nCmd)
    {
		// Rank replies. Each sub-command is logged before dispatch.
		Debug.Log("ReceiveRankDataLogic ="+nCmd);
        switch (nCmd)
        {
            case (int)RankCmd.GetMyRank:
				//UI
				MainScripts.GetAnchor.GetComponent<RankViewHandle>().GetRankStaffInfo();
                break;
            case (int)RankCmd.GoodMarkFactory:
				//UI
				MainScripts.GetAnchor.GetComponent<RankViewHandle>().GetRankCompanyInfo();
                break;
            case (int)RankCmd.GetRankGame:
				//UI
				MainScripts.GetAnchor.GetComponent<RankViewHandle>().GetRankGameInfo();
                break; 
			case (int)RankCmd.PrizeOfPresentations:
				Debug.Log("ClientSocketData.rankData.presatationAward_Read.isInitiative ="+ClientSocketData.rankData.presatationAward_Read.isInitiative);
				// isInitiative selects the receiver. 0 goes to the prize-presentation incident, 1
				// goes to the rank view's award info, and any other value is ignored.
				if(ClientSocketData.rankData.presatationAward_Read.isInitiative == 0)
				{
					MainScripts.GetAnchor.GetComponent<PrizePresentationHandle>().GetPrizeIncident();
				}else if(ClientSocketData.rankData.presatationAward_Read.isInitiative == 1){
					MainScripts.GetAnchor.GetComponent<RankViewHandle>().GetRankAwardInfo();
				}				
				break;
            case (int)RankCmd.GetMyRankResult:
				//UI
				MainScripts.GetAnchor.GetComponent<PlayerDetailInfoHandle>().updateCompanyPanel();
                break;
			case (int)RankCmd.GetRankDay:			
				// One GetRankDay reply refreshes both the day-rank panel and the game-sale rank,
				// including the reply to the request sent from ReceiveCreateGameHandle.
				MainScripts.GetAnchor.GetComponent<DayRankHandle>().UpdateDayRankPanel();
				MainScripts.GetAnchor.GetComponent<SaleGamePaneHandle>().FreshGameSaleRankHandle();
				break;
        }	
    }
    private void ReceiveRecruitmentData(int nCmd)
    {
        // Recruitment replies. CMD_SEVRECUIT only turns on a marker and calls no handler.
        switch (nCmd)
        {
            case (int)RecruitMentCmd.CMD_SERVERTIME:
				MainScripts.GetAnchor.GetComponent<StaffRecruitment>().SetStaffRecruitmentData();
                break;
            case (int)RecruitMentCmd.CMD_COMRECUIT:
				//UI
				MainScripts.GetAnchor.GetComponent<StaffRecruitment>().AssignmentClickOpenCompleteRecruitment();
                break;
            case (int)RecruitMentCmd.CMD_SEVRECUIT:
                // The marker is located by a fixed path under the anchor's transform, so this path
                // must match the scene hierarchy exactly.
                MainScripts.GetAnchor.transform.FindChild("MainPane/Buttom-Left-Btns/Btns/recruitBtn/newMessage").gameObject.SetActive(true);
                break;
        }
    }
    /// <summary>
    /// achieve
    /// </summary>
    /// <param name="nCmd"></param>
    private void ReceiveAchieveData(int nCmd)
    {
        // Achievement replies. The gift case checks getAward_Read.result before doing anything.
        switch (nCmd)
        {
            case (int)Achieve_Cmd.CMD_ACHIEVE:
				MainScripts.GetAnchor.GetComponent<AchieveViewHandle>().GetAchiveInfo();
                break;
            case (int)Achieve_Cmd.CMD_FETCHGIFT:
				// GetAward runs as a coroutine only on result 0. Other results are logged as an
				// error and nothing else happens.
				if(ClientSocketData.achieveData.getAward_Read.result == 0)
				{
					StartCoroutine(MainScripts.GetAnchor.GetComponent<AchieveViewHandle>().GetAward());
				}else{
					Debug.LogError("GetAward Error!!!");
				}
                break;
			case (int)Achieve_Cmd.CMD_INCIDENT:
				MainScripts.GetAnchor.GetComponent<AchieveViewHandle>().GetAchieveIncident();		
			break;
        }
    }
	#region //player module Logic
    private void ReceiveStaffSellData(int nCmd)
    {
        // Staff-market replies keyed by PlayerCMD values. Refresh cases update the main activity
        // buttons, and the auto-refresh also closes the sell panel.
        switch (nCmd)
        {
            case (int)PlayerCMD.cmdStaffSellPane:
				//UI
				MainScripts.GetAnchor.GetComponent<StaffSellPanelHandle>().FreshRankPanel();
                break;
            case (int)PlayerCMD.cmdBuyStaff:
				MainScripts.GetAnchor.GetComponent<StaffSellPanelHandle>().beginBuyStaffReturn();
                break;
			case (int)PlayerCMD.cmdRefreshStaffSell:
				MainScripts.GetAnchor.GetComponent<MainViewHandle>().changeMainPanelActivityBtns();
                break;
			case (int)PlayerCMD.cmdSellStaffResult:
				MainScripts.GetAnchor.GetComponent<StaffSellPanelHandle>().showSellResult();
                break;
			case (int)PlayerCMD.cmdAutoRefresh:
				MainScripts.GetAnchor.GetComponent<MainViewHandle>().changeMainPanelActivityBtns();
				MainScripts.GetAnchor.GetComponent<StaffSellPanelHandle>().StaffSellCloseHandle();
				break;
			case (int)PlayerCMD.openSaleWindow:
				// Each openSaleWindow reply takes exactly one record from addstaffQueue, so
				// replies and queued records pair up in order. A null record is skipped. Otherwise
				// the staff is added with its skill list copied to an array, and the get-tips
				// window opens for its baseId.
				SellStaff_Data.AddStaff_Read addStaff = ClientSocketData.sellStaffData.addstaffQueue.Dequeue();
				if(addStaff != null)
				{
					MainScripts.playDataManage.company.AddNewStaff(addStaff.staffId,addStaff.baseId,addStaff.skillList.ToArray());
					StaffGetTips.OpenStaffGetTips(addStaff.baseId);
				}
                break;
        }
    }
    private void ReceiveGameShowData(int nCmd)
    {
        // Game-show replies keyed by PlayerCMD. GameShow and HireGirl act only on result 0 from
        // gameShow_Data.
        switch (nCmd)
        {
			case (int)PlayerCMD.cmdGameShowPane:
				MainScripts.GetAnchor.GetComponent<GameShowPanelHandle>().FreshRankPanel();
			break;
			case (int)PlayerCMD.cmdBuyGameShow:
				MainScripts.GetAnchor.GetComponent<MainViewHandle>().changeMainPanelActivityBtns();
			break;
			case (int)PlayerCMD.cmdAutoRefreshGameShow:
				MainScripts.GetAnchor.GetComponent<MainViewHandle>().changeMainPanelActivityBtns();
				MainScripts.GetAnchor.GetComponent<GameShowPanelHandle>().GameshowCloseHandle();
            break;
            case (int)PlayerCMD.GameShow:
				if(ClientSocketData.gameShow_Data.addActivty_Read.result == 0)
				{
                	MainScripts.GetAnchor.GetComponent<GameShowPanelHandle>().GameShowReturnHandle();
				}
                break;
            case (int)PlayerCMD.HireGirl:
				if(ClientSocketData.gameShow_Data.buyGril_Read.result == 0)
				{
                	MainScripts.GetAnchor.GetComponent<GameShowPanelHandle>().HireGirlReturnHandle();
				}else{
					// A failed hire is only logged as an error, and no panel update follows.
					Debug.LogError("买妞不成功。。。");
				}
                
                break;
			case (int)PlayerCMD.cmdPreinstallShowGame:
				MainScripts.GetAnchor.GetComponent<GameShowPanelHandle>().PreinstallShowHandle();
			break;
			case (int)PlayerCMD.cmdStartPreinstallShowGame:
				MainScripts.GetAnchor.GetComponent<GameShowPanelHandle>().StartPreinstallShowHandle();
			break;
        }	
    }
    private void ReceiveGameMatchData(int nCmd)
    {
        // cmdGameMatchResult and outDateReturn are matched with no action. Both refresh cases
        // update the activity buttons, and only the automatic one also shows the prize.
        switch (nCmd)
        {
            case (int)PlayerCMD.cmdGameMatchPane://获得面板信息
				MainScripts.GetAnchor.GetComponent<UIGameMatchHandle>().UpdateGameMatch();
                break;
            case (int)PlayerCMD.cmdGameMatch:
				MainScripts.GetAnchor.GetComponent<UIGameMatchHandle>().UpdateSurTimeAndPeople();
                break;
            case (int)PlayerCMD.cmdGameMatchResult://比赛结果
                break;
            case (int)PlayerCMD.cmdGameMatchRefresh://刷新
				MainScripts.GetAnchor.GetComponent<MainViewHandle>().changeMainPanelActivityBtns();
                break;
            case (int)PlayerCMD.cmdGameMatchAutoRefresh://自动刷新
				MainScripts.GetAnchor.GetComponent<MainViewHandle>().changeMainPanelActivityBtns();
				MainScripts.GetAnchor.GetComponent<UIGameMatchHandle>().ShowPrizeHandle();
                break;
			case (int)PlayerCMD.outDateReturn:
                break;
        }
    }
	
	private void ReceiveFriendData(int nCmd)
	{
		// Fri_ClickReturn and Fri_Receive both call GetFriendInvitation. Remove_Intimacy and
		// Fri_Present are consumed with no action. The invite-code and reward cases go to
		// InviteFriendHandle.
		switch (nCmd)
        {        
        case (int)FriendCMD_New.Remove_Intimacy:
				
                break;
        case (int)FriendCMD_New.Fri_ClickReturn:
				MainScripts.GetAnchor.GetComponent<FriendInfoHandle>().GetFriendInvitation();
                break;
        case (int)FriendCMD_New.Fri_InfoReturn:
				MainScripts.GetAnchor.GetComponent<FriendInfoHandle>().SendFriendInfo();
                break;
        case (int)FriendCMD_New.Fri_ListReturn:
				MainScripts.GetAnchor.GetComponent<FriendInfoHandle>().GetFriendInfo();
                break;
        case (int)FriendCMD_New.Fri_InfoCallBack:
				MainScripts.GetAnchor.GetComponent<FriendInfoHandle>().QueryInfoCallBack();
                break;
        case (int)FriendCMD_New.Fri_Present:
				break;
        case (int)FriendCMD_New.Fri_Receive:
				MainScripts.GetAnchor.GetComponent<FriendInfoHandle>().GetFriendInvitation();
				break;		
        case (int)FriendCMD_New.CMD_REWARD:
				MainScripts.GetAnchor.GetComponent<InviteFriendHandle>().GetRewardCallback();
				break;	
        case (int)FriendCMD_New.CMD_INVITECODE:
				MainScripts.GetAnchor.GetComponent<InviteFriendHandle>().InputInviteCodeCallback();
				break;							
		case (int)FriendCMD_New.LendFriend_Panel:
				MainScripts.GetAnchor.GetComponent<FriendInfoHandle>().OpenLendFriendPanel();
				break;
		case (int)FriendCMD_New.LendFriend_Reward:
				MainScripts.GetAnchor.GetComponent<FriendInfoHandle>().GetLendFriendRewardCallBack();
				break;	
		}
	} 
	
    private void ReceiveMailData(int nCmd)
    {
        // cmdAddNewMail updates the unseen-mail count on both the main view and the intelligence
        // view. cmdDeleteMail does nothing here, while deleteMailReturn reaches the mail panel.
        switch (nCmd)
        {
            case (int)MailConCMD.cmdRefreshMailList:
                MainScripts.GetAnchor.GetComponent<MailPanelHandle>().refreshMailList();
                break;
            case (int)MailConCMD.deleteMailReturn:
                MainScripts.GetAnchor.GetComponent<MailPanelHandle>().deleteMailReturn();
                break;
            case (int)MailConCMD.cmdAddNewMail:
				MainScripts.GetAnchor.GetComponent<MainViewHandle>().refreshNewsBtnNoSeeMailNum();
				MainScripts.GetAnchor.GetComponent<IntelligenceViewHandle>().refreshNewsBtnNoSeeMailNum();
                break;
            case (int)MailConCMD.addRewardsReturn:
                MainScripts.GetAnchor.GetComponent<MailPanelHandle>().MailExtractReturn();
                break;
            case (int)MailConCMD.cmdDeleteMail:
                break;
            case (int)MailConCMD.SendUserCenter:
                MainScripts.GetAnchor.GetComponent<UserCenterPanelHandle>().SentToUseReturn();
                break;
        }	
    }
	
    private void ReceiveBattleData(int nCmd)
    {
        // Battle replies. Every case except searchMeRto maps to a single UIBattleHandle method.
        switch (nCmd)
        {  
        case (int)BattleCMD.BattleCMD_Open:
				UnityEngine.Debug.Log("BattleCMD_Open++++++++++++++++++++++++++++");
				MainScripts.GetAnchor.GetComponent<UIBattleHandle>().LoadDateAndUpdatePanel ();
				break;    
        case (int)BattleCMD.BattleCMD_SkillUsearRto:
				MainScripts.GetAnchor.GetComponent<UIBattleHandle>().UseSkillHandle();
	            break;    
        case (int)BattleCMD.BattleCMD_FindHitsRto:
				MainScripts.GetAnchor.GetComponent<UIBattleHandle>().NewBattleInfoHandle();
				break;    
        case (int)BattleCMD.BattleCMD_NoticeHotsRto:
				MainScripts.GetAnchor.GetComponent<UIBattleHandle>().BattleNoticeHandle();
				break;    
        case (int)BattleCMD.BattleCMD_ReceiveDakaRto:
				MainScripts.GetAnchor.GetComponent<UIBattleHandle>().GetDakaRewHandle();
				break;    
        case (int)BattleCMD.BattleCMD_ResultHotRTO:
				MainScripts.GetAnchor.GetComponent<UIBattleHandle>().UpdateResultPanel();
				break;    
        case (int)BattleCMD.BattleCMD_ReceiveHotsRto:
				MainScripts.GetAnchor.GetComponent<UIBattleHandle>().GetRewHandle();
				break;    
        case (int)BattleCMD.BattleCMD_CompCurRto:
				MainScripts.GetAnchor.GetComponent<UIBattleHandle>().UpdateAllResource();
				break;    
        case (int)BattleCMD.BattleCMD_searchMeRto:
				break;    
        case (int)BattleCMD.BattleCMD_NewPlayerProtect:
				MainScripts.GetAnchor.GetComponent<UIBattleHandle>().NewPlayerHandle();
				break;    
        case (int)BattleCMD.BattleCMD_warningtips:
				MainScripts.GetAnchor.GetComponent<UIBattleHandle>().MainWarning();
				break;    
        case (int)BattleCMD.BattleCMD_fanchange:
				MainScripts.GetAnchor.GetComponent<UIBattleHandle>().FanChangeHandle();
				break;    
        }
    }
	
    private void ReceiveWelfarelData(int nCmd)
    {
        // Welfare, sign-in, lottery, VIP-login, share and recharge replies. The two share cases go
        // to RewardShareHandle, and all others go to WelfareViewHandle.
        Debug.Log("ReceiveWelfarelData");
        switch (nCmd)
        {
            case (int)WelfareCMD.cmdWelfarePane:
				MainScripts.GetAnchor.GetComponent<WelfareViewHandle>().GetWelfareMessage();
				break;
            case (int)WelfareCMD.cmdReceiveWelfare:
				MainScripts.GetAnchor.GetComponent<WelfareViewHandle>().GetWelfareReward();
				break;
            case (int)WelfareCMD.cmdFirstPayInfo:
				MainScripts.GetAnchor.GetComponent<WelfareViewHandle>().initFirstPayView();
				// First-pay info both builds the welfare view and turns on the first-pay effect on
				// the main view.
				MainScripts.GetAnchor.GetComponent<MainViewHandle>().showFirstPayEff(true);
				break;
            case (int)WelfareCMD.cmdGetFirstPayReward:
				MainScripts.GetAnchor.GetComponent<WelfareViewHandle>().GetFirstPayRewardReturn();
				break;

			case (int)WelfareCMD.cmdDial://dial view
				MainScripts.GetAnchor.GetComponent<WelfareViewHandle>().UpdateDialInfo();
				break;
			case (int)WelfareCMD.cmdSigin://activity view
				MainScripts.GetAnchor.GetComponent<WelfareViewHandle>().SiginHandle();
				break;
			case (int)WelfareCMD.cmdLottery://lucky view
				MainScripts.GetAnchor.GetComponent<WelfareViewHandle>().LotteryHandle();
				break;
			case (int)WelfareCMD.cmdVipLogin:
				MainScripts.GetAnchor.GetComponent<WelfareViewHandle>().VipLoginRewHandle();
				break;
			case (int)WelfareCMD.cmdGetVipLogin:
				MainScripts.GetAnchor.GetComponent<WelfareViewHandle>().GetVipLoginRewHandle();
				break;
			case (int)WelfareCMD.cmdGetActiveRew:
				MainScripts.GetAnchor.GetComponent<WelfareViewHandle>().ShowGetActiveRewInfo();
				break;
			case (int)WelfareCMD.cmdShareState:
				MainScripts.GetAnchor.GetComponent<RewardShareHandle>().ShareStateHandle();				
				break;			
			case (int)WelfareCMD.cmdShareEvent:
				MainScripts.GetAnchor.GetComponent<RewardShareHandle>().ShareEventHandle();
				break;
			case (int)WelfareCMD.cmdRewardInfo:
				MainScripts.GetAnchor.GetComponent<WelfareViewHandle>().GetRechargeMessage();
				break;
			case (int)WelfareCMD.cmdRewGetRewardInfo:
				MainScripts.GetAnchor.GetComponent<WelfareViewHandle>().GetRechargeRewHandle();
				break;
			case (int)WelfareCMD.cmdRewBuyMoney:
				MainScripts.GetAnchor.GetComponent<WelfareViewHandle>().BuyMoneyHandle();
				break;
        }
    }
    private void ReceiveEquipData(int nCmd)
    {
        Debug.Log("ReceiveEquipData");
        // Equipment, bag and shop replies. CMD_PACKAGE and CMD_SHOP_REFRESH_TIME are matched with
        // no action.
        switch (nCmd)
        {
            case (int)EquipCMD.CMD_PACKAGE:			
				break;
            case (int)EquipCMD.CMD_UPPUTOUT:
				MainScripts.GetAnchor.GetComponent<EquipHandle>().EquipUseAndPutOutHandle();
                break;
            case (int)EquipCMD.CMD_SELLOSE:
				MainScripts.GetAnchor.GetComponent<EquipHandle>().SellOrUseItemHandle();
                break;
            case (int)EquipCMD.CMD_AGGRANDIZEMENT:
				StartCoroutine(MainScripts.GetAnchor.GetComponent<EquipHandle>().ExtendBackpackHandle());
                break;
            case (int)EquipCMD.CMD_UPENHANCE:
				MainScripts.GetAnchor.GetComponent<EquipHandle>().EquipIntensifyHandle();
                break;
            case (int)EquipCMD.CMD_SUITSKILL:
				StartCoroutine(MainScripts.GetAnchor.GetComponent<SuitSkillHandle>().SuitSkillEvent());
                break;
            case (int)EquipCMD.CMD_ADDITEM:
				MainScripts.GetAnchor.GetComponent<EquipHandle>().AddItemHandle();
                break;
            case (int)EquipCMD.CMD_SHOP_GOODS:
				MainScripts.GetAnchor.GetComponent<ShopHandle>().LoadShopGoodsData();
                break;
            case (int)EquipCMD.CMD_SHOP_REFRESH_TIME:
                break;
            case (int)EquipCMD.CMD_BUY_GOODS:
				MainScripts.GetAnchor.GetComponent<ShopHandle>().BuyGoodsHandle();
                break;
            case (int)EquipCMD.CMD_FIND_ACTIVITY:
				MainScripts.GetAnchor.GetComponent<StaffSkillHandle>().playPlan();
                break;
			case (int)EquipCMD.AddItemFull:
				// A full-bag reply runs ItemFullHandle before ItemFullTipsOpen.
				MainScripts.GetAnchor.GetComponent<EquipHandle>().ItemFullHandle();
				MainScripts.GetAnchor.GetComponent<EquipHandle>().ItemFullTipsOpen();
				break;
			case (int)EquipCMD.GetItemFull:
				MainScripts.GetAnchor.GetComponent<EquipHandle>().GetItemFullHandle();
				break;
			case (int)EquipCMD.CleanItem:
				// EquipCMD.CleanItem updates the clean-item count on InvasionCity.
				// InvasionCityCMD.CleanItem, arriving under CMD_TOPBATTLE, calls CleanHandle
				// instead.
				MainScripts.GetAnchor.GetComponent<InvasionCity>().UpdateHaveCleanItemNum();
				break;
        }
    }
    private void ReceiveInvasionCity(int nCmd)
    {
        // City-invasion replies. CMD_Check, CMD_PVPCityInfo and CMD_PVP_Reset are matched but do
        // nothing.
        switch (nCmd)
        {
        case (int)InvasionCityCMD.CMD_KingOccupation:		
				MainScripts.GetAnchor.GetComponent<InvasionCity>().InvasionCity_Occupation();
				break;              
        case (int)InvasionCityCMD.CMD_KingIntoCity:		
				MainScripts.GetAnchor.GetComponent<InvasionCity>().InvasionCity_IntoCity();
				break;             
        case (int)InvasionCityCMD.CMD_PlayRankPVP:		
				MainScripts.GetAnchor.GetComponent<InvasionCity>().InvasionCity_pvp();
				break;            
        case (int)InvasionCityCMD.CMD_ComPanyRankPVP:		
				MainScripts.GetAnchor.GetComponent<InvasionCity>().InvasionCity_pvpOne();
				break;
		case (int)InvasionCityCMD.CMD_Start:
				// The PVP game scene is requested only when challengeUI is 0. Any other value
				// leaves the current scene as it is.
				if(ClientSocketData.CopyCity_Data.copycityrequestChectPoint_Read.challengeUI == 0)
				{
					MainScripts.GetAnchor.GetComponent<PvpMakeGamePane>().WantEnterPvpGameScene(1);
				}
			    break;         
        case (int)InvasionCityCMD.CMD_Check:		
			    break;     
        case (int)InvasionCityCMD.CMD_PVPCityInfo:		
			    break;
		case (int)InvasionCityCMD.CMD_PVP_Reset:
				break;
		case (int)InvasionCityCMD.CleanItem:
			MainScripts.GetAnchor.GetComponent<InvasionCity>().CleanHandle();
			break;
        }
    }
    private void ReceiveSpringFestival(int nCmd)
    {
        // The first five cases go to SpringFestivalHandle, and the remaining five go to
        // BusinessHandle.
        switch (nCmd)
        {
		case (int)SpringFestivelCMD.GetActivityInfo://活动图标发送
			MainScripts.GetAnchor.GetComponent<SpringFestivalHandle>().ShowSpringFestivelIcon();
            break;
		case (int)SpringFestivelCMD.UpdateRechargeReapck://累冲红包信息
			MainScripts.GetAnchor.GetComponent<SpringFestivalHandle>().UpdateRechargeReapckHandle();
            break;
		case (int)SpringFestivelCMD.GetRechargeReapck://领取红包
			MainScripts.GetAnchor.GetComponent<SpringFestivalHandle>().RechargeRewHandle();
            break;
		case (int)SpringFestivelCMD.UpdateRedPackBill://个人红包排行
			MainScripts.GetAnchor.GetComponent<SpringFestivalHandle>().UpdateRedPackListHandle();
            break;
		case (int)SpringFestivelCMD.GetRedPackInfo://红包奖励
			MainScripts.GetAnchor.GetComponent<SpringFestivalHandle>().RedPackRewHandle();
            break;
		case (int)SpringFestivelCMD.OpenBusiness:
			MainScripts.GetAnchor.GetComponent<BusinessHandle>().OpenBusinessTax();
			break;             
		case (int)SpringFestivelCMD.BuySecret:
			MainScripts.GetAnchor.GetComponent<BusinessHandle>().BuySecretHandle();
		break;  
		case (int)SpringFestivelCMD.ReceiveSecret:		
			MainScripts.GetAnchor.GetComponent<BusinessHandle>().UpdateSecretGiftBtn();
		break;
		case (int)SpringFestivelCMD.SuperBuyDegreeLimit:	
			MainScripts.GetAnchor.GetComponent<BusinessHandle>().UpdateSuperGiftBtn();
		break;			
		case (int)SpringFestivelCMD.BuySuper:
			MainScripts.GetAnchor.GetComponent<BusinessHandle>().BuySuperHandle();
		break;
        }
    }
    private void ReceiveChampionships(int nCmd)
    {
        // Championship replies. Unlike the other handlers, this switch has an explicit default,
        // which also does nothing.
        switch (nCmd)
        {
            case (int)ChampionshipsCMD.GetChampionshipsState://Enter point
				MainScripts.GetAnchor.GetComponent<ChampionshipsHandle>().UpdateChampionshipsState();
                break;

			case (int)ChampionshipsCMD.GetChampionships100://海选阶段返回
			MainScripts.GetAnchor.GetComponent<ChampionshipsHandle>().UpdateChampionships_Pre();
			break;			
			case (int)ChampionshipsCMD.Pre_Entry://Pre Entry re
			MainScripts.GetAnchor.GetComponent<ChampionshipMatchHandle>().ChampionshipsEntryHandle();
			break;
			case (int)ChampionshipsCMD.GetChampionshipsDetail://Enter point
			MainScripts.GetAnchor.GetComponent<ChampionshipMatchHandle>().UpdateChampionships_Match();
			break;
			case (int)ChampionshipsCMD.BetReturn:
			// The bet result is handled by a coroutine started on this component, so it can still
			// be running while later replies are dispatched.
			StartCoroutine(MainScripts.GetAnchor.GetComponent<ChampionshipMatchHandle>().GuessHandle());						
			break;
			case (int)ChampionshipsCMD.ChallengeOpen:
			MainScripts.GetAnchor.GetComponent<PvpMakeGamePane>().ChampionShipRivalHandle();	
			break;			
			default:							
				break;
        }
    }	
	#endregion
}
