/*
 * Runs the main game screen's HUD. It loads the main pane (from Resources in the editor, from an
 * asset bundle otherwise), caches its button areas, and keeps the resource counters, the energy
 * refill countdown, the activity button, the unread badges and the button lock states in step with
 * the shared player and server data. Counter updates compare cached last-shown values with the
 * company resource dictionary and play a green or red flash coroutine when a value changes. Timers
 * are driven by InvokeRepeating and CancelInvoke with method-name strings, and the three activity
 * click handlers are reached through the functionName string set on the activity button.
 * showMainViewHandle and its initViewData step must finish before most public methods run, because
 * those methods dereference m_mainPane and the cached child panes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MainViewHandle : MonoBehaviour{
	public bool isShow = true;

	private const int topBg_Lenght = 694;

	private const int downBg_Lenght = 830;
	
	/// <summary>
	/// Besides the grace period after an activity starts, this same 60 is used as the
	/// seconds-per-minute factor when changeMainPanelActivityBtns builds offSec, and as the minutes
	/// divisor in MainPanel_CopyCity_Time, so changing it changes both conversions too.
	/// </summary>
	private const int MUST_OPEN_TIME = 60;		//活动必须在开放时间段才能开启 60代表60s==1分钟


	/// <summary>
	/// Root of the instantiated main UI. It is null until showMainViewHandle loads it, and once it
	/// is set, later showMainViewHandle calls return at once.
	/// </summary>
	public GameObject m_mainPane;

	private GameObject m_TopPane;
	/// <summary>
	/// Points at the inner "Buttom-Left-Btns/Btns" node, not at the Buttom-Left-Btns container, so
	/// badge paths looked up through it start below Btns.
	/// </summary>
	private GameObject m_ButtomPane;
	private GameObject m_LeftPane;
	private GameObject m_RightPane;
	/// <summary>
	/// The activity and champions effects are created lazily; while a field is null, the matching
	/// show method starts a bundle load instead of toggling the effect.
	/// </summary>
	private GameObject m_activityEff;
	private GameObject m_chamPionsEff;
	private GameObject m_activityPane;
	private GameObject m_newsPane;

	//当前界面（招聘，决策，门派，成就，好友）
	private GameObject m_currentPanel;
	
	/// <summary>
	/// First-pay effect, created lazily by LoadFirstPayEff the first time showFirstPayEff needs it.
	/// </summary>
	private GameObject m_firstPayEff;

	private string[] topBtnArrs = {"powerBtns","fans-btn","gold-btn","jewel-btn","researchPoint-btn"};
	private string[] downBtnArrs = {"researchBtn","staffBtn","decisionBtn","recruitBtn","activeBtn","outsourcingBtn","friendBtn","userCenter"};
	/// <summary>
	/// iconNameArr and activityFunctionNameArr are parallel: index 0 is the game show, 1 the staff
	/// sale, 2 the game match. changeMainPanelActivityBtns always reads both with the same index.
	/// </summary>
	private string[] iconNameArr = {"icon1089","icon1090","icon1088"};
	private string[] activityFunctionNameArr = {"ActivityGameShowBtnClick","ActivitySellStaffBtnClick","ActivityGameMatchBtnClick"};

	/// <summary>
	/// Values are seconds after midnight for the three daily slots. The scan in
	/// changeMainPanelActivityBtns depends on the slots interleaving in ascending order: show[i]
	/// &lt; sell[i] &lt; race[i] &lt; show[i+1]. The values here keep that order.
	/// </summary>
	public static int[] GAME_SHOW_TIME = {36000,50400,68400};		//10:00		14:00	19:00   通告时间
	public static int[] STAFF_SELL_TIME = {39600,54000,72000};		//11:00		15：00	20：00	员工贩卖
	public static int[] GAME_RACE_TIME = {43200,57600,75600};		//12:00		16:00	21:00	游戏比赛

	/// <summary>
	/// UI height is fixed at 640 units, and the width is derived from the screen aspect ratio in
	/// Awake.
	/// </summary>
	private float m_uiHeight;
	private float m_uiHeightCoefficient;
	private float m_uiWidth;
	/// <summary>
	/// Starts true and flips on every OnApplicationFocus call, so only every second call refreshes
	/// the HUD.
	/// </summary>
	private bool isPause = true;
	/// <summary>
	/// Local-clock moment when the next scheduled activity begins. The activity countdown compares
	/// against it, and the three activity click handlers use it to decide whether to open the
	/// activity or show an explanation.
	/// </summary>
	private DateTime lastAcitityTime;
	/// <summary>
	/// Length of each colour step in the flash coroutines. Three steps make a 0.6 s flash before
	/// the final value is written.
	/// </summary>
	private float changColorTime = 0.2f;
	/// <summary>
	/// The companyX fields hold the values last shown on the HUD and serve as the baseline for
	/// choosing between a plain write, a green flash or a red flash. When all five are zero,
	/// UpdateResourceInfo treats the HUD as never filled.
	/// </summary>
	public long companyFans ;

	private long companyStudy  = 0;
	private long companyFund =0;
	private long companyMasonry  = 0;
	private long companyEnergy  = 0;
	/// <summary>
	/// Local DateTime when the energy refill finishes; changeTimePerSecond counts down to it.
	/// </summary>
	private DateTime powerLeftTime;
	private float widthRatio;
	
	/// <summary>
	/// Copy-city production state. resourceTime is the seconds left in the cycle, resourceMin holds
	/// resource[1] (the full cycle, which MainPanel_CopyCity_Time divides by 60 to show minutes),
	/// resourceNum is the amount produced and resourceType selects the icon, 1 to 4.
	/// </summary>
	private int resourceTime =0;
	private int resourceType =0;
	private int resourceNum =0;
	private int resourceMin =0;
	/// <summary>
	/// Once set, ShowMainIcon returns immediately, so its unlock pass runs at most once per
	/// component lifetime.
	/// </summary>
	private bool isShowMainIcon = false;
	//主界面按钮结构
	string[] bottomStrArray = {
		"recruitBtn","decisionBtn","outsourcingBtn","achieve","friendBtn","newsBtn","equipBtn","Copy"
	};
	/// <summary>
	/// There are six slot positions for the eight bottom buttons. MoveBtnNew and AddBtnNewBtn move
	/// only buttons whose index in the visible list is below this length.
	/// </summary>
	Vector3[] bottomPosArray = {
		new Vector3(-262,45,0),
		new Vector3(-193,45,0),
		new Vector3(-123,45,0),
		new Vector3(-50,45,0),
		new Vector3(23,45,0),
		new Vector3(101,45,0),
	};
	/// <summary>
	/// Parallel to bottomStrArray: entry i is the ButtonFlag id whose CheckIfShowIcon result
	/// decides whether bottomStrArray[i] is unlocked. Both arrays have eight entries and must keep
	/// the same length and order.
	/// </summary>
	int[] bottomBtnFlagArray = {1,5,10,13,6,12,16,17};
	/// <summary>
	/// Right-side button names, paired by index with rightBtnFlagArray and rightPosArray.
	/// </summary>
	string[] rightStrArray = {
		"BattleBtn","ActivityBtn","welfareBtn"
	};
	Vector3[] rightPosArray = {
		new Vector3(-52,170,0),
		new Vector3(-52,73,0),
		new Vector3(-52,-24,0),
	};
	int[] rightBtnFlagArray = {14,7,8};
	
	/// <summary>
	/// Left-side button names. There are three names but only two positions in leftPosArray, so a
	/// third visible left button is never repositioned.
	/// </summary>
	string[] leftStrArray = {
		"strategyBtn","activeBtn","dayRankBtn"
	};
	Vector3[] leftPosArray = {
		new Vector3(50,156,0),
		new Vector3(50,55,0),
	};
	int[] leftBtnFlagArray = {4,9,15};

	//右侧 研究按钮
	int[] rightBottomBtnFlagArray = {3};
	/// <summary>
	/// Bottom-right area with only the research button, gated by flag 3 in rightBottomBtnFlagArray.
	/// It has no position table and is not handled by retrunBtnPosType.
	/// </summary>
	string[] rightBottomStrArray = {
		"researchBtn"
	};

	/// <summary>
	/// Scales the screen to a 640-unit-high UI. For example, at 1920x1080 the coefficient is
	/// 640/1080 ≈ 0.593 and the derived width is 1920 × 0.593 ≈ 1137.8 units.
	/// </summary>
	void Awake(){
		m_uiHeight = 640;
		m_uiHeightCoefficient = m_uiHeight/Screen.height;
		m_uiWidth = Screen.width*m_uiHeightCoefficient;


	}

	void Start () {
		
	}
	
	/// <summary>
	/// Because isPause starts true, the first call only flips the flag; the second call refreshes
	/// (when the pane exists), the third skips, and so on, so the refresh happens on even-numbered
	/// calls.
	/// </summary>
	void OnApplicationFocus(){
		if(!isPause && m_mainPane !=null){
			refreshMainViewData();
		}
		isPause = !isPause;
	}

	/// <summary>
	/// Loads the pane only once. The editor path loads synchronously from Resources, while builds
	/// download and instantiate an asset bundle in a coroutine, so in builds initViewData runs one
	/// or more frames after this call returns.
	/// </summary>
	public void showMainViewHandle(){
		if(m_mainPane !=null)
			return;
		if(MainScripts.isEditor){
			showMainView_editor();
		}else{
			StartCoroutine(showMainView_Ie());
		}
	}

	//清理主UI
	public void CleanMainUI(){
		// Destroys the pane but leaves m_mainPane and the cached child panes assigned.
		// CloseMainViewHandle is the variant that also clears the references.
		if(m_mainPane!=null){
			LoadingResourceType.DestoryObject(m_mainPane);
		}
	}

	private void showMainView_editor(){
		if(m_mainPane == null){
			LoadingResourceType.GetResourceLoad(out m_mainPane,"Windows/MainView/MainPane",MainScripts.GetAnchor.transform,false);
		}
		initViewData();
	}

	private IEnumerator showMainView_Ie(){
		if(m_mainPane == null){
				// Waits for the bundle download to finish before instantiating, because
				// InstanceObject needs the loaded bundle.
				yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty,"MainPane",Resource_Type.Resource_Windows));
				m_mainPane = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("MainPane",MainScripts.GetAnchor.transform,Resource_Type.Resource_Windows);
		}
		initViewData();
	}
	
	/// <summary>
	/// Leaves the pane inactive until ShowMainPanel turns it on. Renaming it to "MainPane" drops
	/// Unity's "(Clone)" suffix, which lets lookups such as "MainPane/maskBg" under the anchor
	/// resolve.
	/// </summary>
	private void initViewData(){
		if(m_mainPane != null){
			m_mainPane.gameObject.SetActive(false);
			m_mainPane.name = "MainPane";
			if(m_mainPane != null){
				// These child paths must exist in the prefab. A missing one makes FindChild return
				// null, and the .gameObject access then throws.
				m_TopPane = m_mainPane.transform.FindChild("Top-Left-Btns").gameObject;
				m_LeftPane = m_mainPane.transform.FindChild("Left-Btns").gameObject;
				m_RightPane = m_mainPane.transform.FindChild("Right-Btns").gameObject;
				m_ButtomPane = m_mainPane.transform.FindChild("Buttom-Left-Btns/Btns").gameObject;
			}

			//设置主界面 自适应
			SetMainViewAdaptiveInterface();

			adjustMainPanePos();
			addBlackMask();
			// The company logo, name and level are written only when a company name exists;
			// otherwise the prefab's default texts stay.
			if(!String.IsNullOrEmpty(MainScripts.playDataManage.company.companyInfo.m_CompanyName)){
				m_TopPane.transform.FindChild("Center-logo/name").GetComponent<UILabel>().text = MainScripts.playDataManage.company.companyInfo.m_CompanyName;
				m_TopPane.transform.FindChild("Center-logo/lv").GetComponent<UILabel>().text = MainScripts.playDataManage.company.companyInfo.m_CompanyLevel.ToString();
				m_TopPane.transform.FindChild("Center-logo/icon").GetComponent<UISprite>().spriteName = MainScripts.playDataManage.company.companyInfo.m_CompanyIcon.ToString();
			}
			// Fills the decision badge, resource counters, activity button and mail badge from
			// current data before the pane is first shown.
			updateNewMessageData();
			UpdateResourceInfo();
			changeMainPanelActivityBtns();
			refreshNewsBtnNoSeeMailNum();
		}

	}

	/// <summary>
	/// Assumes the pane is already loaded. It re-evaluates the activity button because the schedule
	/// may have moved on since initViewData ran.
	/// </summary>
	public void ShowMainPanel(){
		m_mainPane.gameObject.SetActive(true);
		changeMainPanelActivityBtns();
	}

	/// <summary>
	/// Dispatches on the update flag. None, any and CompanyViewInformer redraw the counters now.
	/// battleSuccess and GetMainTaskReward hand the refresh to the battle and task handlers.
	/// PlayCityUpdate plays the flying copy-city reward. HierarchicalCenter and any unknown flag do
	/// nothing.
	/// </summary>
	public void UpdateResourceInfoMessage(int updateResFlag){
		if(updateResFlag == (int)UpdateResFlagType.None || updateResFlag == (int)UpdateResFlagType.any || updateResFlag == (int)UpdateResFlagType.CompanyViewInformer){
			Debug.Log("(int)UpdateResFlagType.None");
            UpdateResourceInfo();
		}else if(updateResFlag == (int)UpdateResFlagType.battleSuccess){
			//战斗界面刷新 粉丝	资金	钻石	研究点数

			StartCoroutine(MainScripts.GetAnchor.GetComponent<UIBattleHandle>().UpdateMainFanRes());				//播完胜利后在刷新

		}else if(updateResFlag == (int)UpdateResFlagType.GetMainTaskReward){
			//NewTask刷新 粉丝	资金	钻石	研究点数
			Debug.LogError("ClientSocketData.companyData.companyResource_Read.updateResFlag");
			MainScripts.GetAnchor.GetComponent<UITaskNewHandle>().mainTaskResource();
		}else if(updateResFlag == (int)UpdateResFlagType.PlayCityUpdate){
			StartCoroutine(PlayCityResourceUpdate());
		}else if(updateResFlag == (int)UpdateResFlagType.HierarchicalCenter){
		}
	}

	/// <summary>
	/// Does nothing until initViewData has cached the top pane. companyStudy is private and never
	/// reassigned, so it always counts as zero in the first-fill test. After first fill, each
	/// counter follows the same rule: equal writes the cached value, an increase flashes green and
	/// a decrease flashes red, and the final text is the dictionary value. For example, with cached
	/// fans 100 and a dictionary value of 150, the label flashes green for 0.6 s and ends at 150.
	/// </summary>
	public void UpdateResourceInfo(){
		if(m_TopPane != null){
			if(companyFans == 0 && companyStudy ==0 && companyFund == 0 && companyMasonry ==0 && companyEnergy == 0){
				companyFans = MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyFans];
				m_TopPane.transform.FindChild("fans-btn/num").GetComponent<UILabel>().text = ToolSet.RegularizationValue(companyFans,2);
				companyFund = MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyFund];
				m_TopPane.transform.FindChild("gold-btn/num").GetComponent<UILabel>().text = ToolSet.RegularizationValue(companyFund,2);
				companyMasonry = MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyMasonry];
				m_mainPane.transform.FindChild("Top-Right-Btns/jewel-btn/num").GetComponent<UILabel>().text = ToolSet.RegularizationValue(companyMasonry,2);
				companyEnergy = MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyEnergy];
				m_mainPane.transform.FindChild("Top-Right-Btns/powerBtns/powerNun").GetComponent<UILabel>().text = ToolSet.RegularizationValue(companyEnergy,2);
			}else{
				// While a game is being made, the fan counter is left alone here and its cache is
				// not updated; freshMakeGameValue drives the fan display during that phase.
				if(!ClientSocketData.createGameData.newGameDataManager.isMakeGame){
					if(companyFans  == MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyFans]){
						m_TopPane.transform.FindChild("fans-btn/num").GetComponent<UILabel>().text = ToolSet.RegularizationValue(companyFans,2);
					}else if(companyFans  < MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyFans]){
						StartCoroutine(showValueAddEff(m_TopPane.transform.FindChild("fans-btn/num").GetComponent<UILabel>(),MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyFans],0));
					}else{
						StartCoroutine(showValueReduceEff(m_TopPane.transform.FindChild("fans-btn/num").GetComponent<UILabel>(),MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyFans],0));
					}
					// The cache is updated right away, before the flash ends, so a second call
					// within the 0.6 s sees equal values and writes the new number directly.
					companyFans  = MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyFans];
				}

				//如果在制作游戏过程中 有活动收益 资金动画屏蔽掉
				if(ClientSocketData.createGameData.newGameDataManager.isMakeGame && MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyFund] > companyFund){
				}else{
					if(companyFund  == MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyFund]){
						m_TopPane.transform.FindChild("gold-btn/num").GetComponent<UILabel>().text = ToolSet.RegularizationValue(companyFund,2);
						companyFund  = MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyFund];
					}else if(companyFund  < MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyFund]){
						StartCoroutine(showValueAddEff(m_TopPane.transform.FindChild("gold-btn/num").GetComponent<UILabel>(),MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyFund],0));
						companyFund  = MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyFund];
					}else{
						StartCoroutine(showValueReduceEff(m_TopPane.transform.FindChild("gold-btn/num").GetComponent<UILabel>(),MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyFund],0));
						companyFund  = MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyFund];
					}
				}

				if(companyMasonry == MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyMasonry]){
					m_mainPane.transform.FindChild("Top-Right-Btns/jewel-btn/num").GetComponent<UILabel>().text = ToolSet.RegularizationValue(companyMasonry,2);
				}else if(companyMasonry < MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyMasonry]){
					StartCoroutine(showValueAddEff(m_mainPane.transform.FindChild("Top-Right-Btns/jewel-btn/num").GetComponent<UILabel>(),MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyMasonry],0));
				}else{
					StartCoroutine(showValueReduceEff(m_mainPane.transform.FindChild("Top-Right-Btns/jewel-btn/num").GetComponent<UILabel>(),MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyMasonry],0));
				}

				if(companyEnergy == MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyEnergy]){
					m_mainPane.transform.FindChild("Top-Right-Btns/powerBtns/powerNun").GetComponent<UILabel>().text = ToolSet.RegularizationValue(companyEnergy,2);
				}else if(companyEnergy < MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyEnergy]){
					// Type 1 is used for energy: the flash turns off the label's gradient and
					// returns to white instead of the resting colour used by the other counters.
					StartCoroutine(showValueAddEff(m_mainPane.transform.FindChild("Top-Right-Btns/powerBtns/powerNun").GetComponent<UILabel>(),MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyEnergy],1));
				}else{
					StartCoroutine(showValueReduceEff(m_mainPane.transform.FindChild("Top-Right-Btns/powerBtns/powerNun").GetComponent<UILabel>(),MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyEnergy],1));
				}
				
				companyMasonry  = MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyMasonry];
				companyEnergy = MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyEnergy];
			}
			// Compares the live energy with the server's cap m_powerNum. At or above the cap, it
			// writes "已满" and stops the refill countdown timer.
			if(MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyEnergy]>=ClientSocketData.companyData.companyPowerInfo_Read.m_powerNum){
				m_mainPane.transform.FindChild("Top-Right-Btns/powerBtns/powerTime").GetComponent<UILabel>().text = "已满";
				CancelInvoke("changeTimePerSecond");
			}

			// After the counters, re-evaluates the research button shake and mirrors the values
			// into the copy-city panel.
			checkIfShakeRearchBtn();
			UpdateResourceInfoInCity();
		}
	}

	/// <summary>
	/// Same fund, jewel and energy comparison as UpdateResourceInfo, but with no fan update, no
	/// isMakeGame gating and no m_TopPane guard, so the pane must already be initialised.
	/// </summary>
	public void UpdateResource_AnyTime(){
		if(companyFund  == MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyFund]){
			m_TopPane.transform.FindChild("gold-btn/num").GetComponent<UILabel>().text = ToolSet.RegularizationValue(companyFund,2);
			companyFund  = MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyFund];
		}else if(companyFund  < MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyFund]){
			StartCoroutine(showValueAddEff(m_TopPane.transform.FindChild("gold-btn/num").GetComponent<UILabel>(),MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyFund],0));
			companyFund  = MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyFund];
		}else{
			StartCoroutine(showValueReduceEff(m_TopPane.transform.FindChild("gold-btn/num").GetComponent<UILabel>(),MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyFund],0));
			companyFund  = MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyFund];
		}
		
		if(companyMasonry == MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyMasonry]){
			m_mainPane.transform.FindChild("Top-Right-Btns/jewel-btn/num").GetComponent<UILabel>().text = ToolSet.RegularizationValue(companyMasonry,2);
		}else if(companyMasonry < MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyMasonry]){
			StartCoroutine(showValueAddEff(m_mainPane.transform.FindChild("Top-Right-Btns/jewel-btn/num").GetComponent<UILabel>(),MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyMasonry],0));
		}else{
			StartCoroutine(showValueReduceEff(m_mainPane.transform.FindChild("Top-Right-Btns/jewel-btn/num").GetComponent<UILabel>(),MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyMasonry],0));
		}
		
		if(companyEnergy == MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyEnergy]){
			m_mainPane.transform.FindChild("Top-Right-Btns/powerBtns/powerNun").GetComponent<UILabel>().text = ToolSet.RegularizationValue(companyEnergy,2);
		}else if(companyEnergy < MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyEnergy]){
			StartCoroutine(showValueAddEff(m_mainPane.transform.FindChild("Top-Right-Btns/powerBtns/powerNun").GetComponent<UILabel>(),MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyEnergy],1));
		}else{
			StartCoroutine(showValueReduceEff(m_mainPane.transform.FindChild("Top-Right-Btns/powerBtns/powerNun").GetComponent<UILabel>(),MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyEnergy],1));
		}
		
		companyMasonry  = MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyMasonry];
		companyEnergy = MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyEnergy];
	}

	/// <summary>
	/// Returns at once unless InvasionCity has a copied main pane. This method also overwrites the
	/// cached companyX fields, so a later UpdateResourceInfo sees no difference for values copied
	/// here and writes them without a flash.
	/// </summary>
	public void UpdateResourceInfoInCity(){
		if(MainScripts.GetAnchor.GetComponent<InvasionCity>().t_CopyPanel == null)
			return;
		Transform t_TopPane = MainScripts.GetAnchor.GetComponent<InvasionCity>().t_CopyPanel.transform.FindChild("MainPane/Top-Left-Btns");
		Transform t_MainPane = MainScripts.GetAnchor.GetComponent<InvasionCity>().t_CopyPanel.transform.FindChild("MainPane");
		// A copy without Top-Left-Btns is only logged; the guarded block below is then skipped.
		if(t_TopPane == null)
			Debug.LogError("m_TopPane == null");
		if(t_TopPane != null){
			companyFans = MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyFans];
			t_TopPane.transform.FindChild("fans-btn/num").GetComponent<UILabel>().text = ToolSet.RegularizationValue(companyFans,2);
			companyFund = MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyFund];
			t_TopPane.transform.FindChild("gold-btn/num").GetComponent<UILabel>().text = ToolSet.RegularizationValue(companyFund,2);
			companyMasonry = MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyMasonry];
			t_MainPane.transform.FindChild("Top-Right-Btns/jewel-btn/num").GetComponent<UILabel>().text = ToolSet.RegularizationValue(companyMasonry,2);
			companyEnergy = MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyEnergy];
			Debug.Log("companyEnergy"+companyEnergy);
			t_MainPane.transform.FindChild("Top-Right-Btns/powerBtns/powerNun").GetComponent<UILabel>().text = ToolSet.RegularizationValue(companyEnergy,2);
			// Applies the same energy cap check to the copy, and cancels the shared refill
			// countdown that also drives the main pane's timer.
			if(MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyEnergy]>=ClientSocketData.companyData.companyPowerInfo_Read.m_powerNum){
				t_MainPane.transform.FindChild("Top-Right-Btns/powerBtns/powerTime").GetComponent<UILabel>().text = "已满";
				CancelInvoke("changeTimePerSecond");
			}
		}
    }

    /// <summary>
    /// 刷新 粉丝	资金	钻石	研究点数
    /// </summary>
    public void UpdateResourceInfo(Company_Data.CompanyResource_Read companyResource){
		// Reads values from the received message rather than the shared dictionary. Unlike the
		// parameterless version, it has no first-fill branch, so all-zero caches animate from
		// zero. It also updates the cache before starting a flash and does not call the shake
		// check or the city mirror.
		if(m_TopPane != null){
			if(companyResource == null){
				Debug.LogError("companyResource == null");
			}
			Dictionary<int,long> resourceInfo = companyResource.companyResource;

				// While making a game, fans are skipped here as in the parameterless version.
				if(!ClientSocketData.createGameData.newGameDataManager.isMakeGame){
					if(companyFans  == resourceInfo[CompanyResource.CompanyFans]){
						m_TopPane.transform.FindChild("fans-btn/num").GetComponent<UILabel>().text = ToolSet.RegularizationValue(companyFans,2);
					}else if(companyFans  < resourceInfo[CompanyResource.CompanyFans]){
						companyFans = resourceInfo[CompanyResource.CompanyFans];
						StartCoroutine(showValueAddEff(m_TopPane.transform.FindChild("fans-btn/num").GetComponent<UILabel>(),companyFans,0));
					}else{
						companyFans = resourceInfo[CompanyResource.CompanyFans];
						StartCoroutine(showValueReduceEff(m_TopPane.transform.FindChild("fans-btn/num").GetComponent<UILabel>(),companyFans,0));
					}
				}

				//如果在制作游戏过程中 有活动收益 资金动画屏蔽掉
				if(ClientSocketData.createGameData.newGameDataManager.isMakeGame && resourceInfo[CompanyResource.CompanyFund] > companyFund){
				}else{

					if(companyFund  == resourceInfo[CompanyResource.CompanyFund]){
						m_TopPane.transform.FindChild("gold-btn/num").GetComponent<UILabel>().text = ToolSet.RegularizationValue(companyFund,2);
						companyFund  = resourceInfo[CompanyResource.CompanyFund];
					}else if(companyFund  < resourceInfo[CompanyResource.CompanyFund]){
						companyFund = resourceInfo[CompanyResource.CompanyFund];
						StartCoroutine(showValueAddEff(m_TopPane.transform.FindChild("gold-btn/num").GetComponent<UILabel>(),companyFund,0));
					}else{
						companyFund = resourceInfo[CompanyResource.CompanyFund];
						StartCoroutine(showValueReduceEff(m_TopPane.transform.FindChild("gold-btn/num").GetComponent<UILabel>(),companyFund,0));
					}
				}

				if(companyMasonry == resourceInfo[CompanyResource.CompanyMasonry]){
					m_mainPane.transform.FindChild("Top-Right-Btns/jewel-btn/num").GetComponent<UILabel>().text = ToolSet.RegularizationValue(companyMasonry,2);
				}else if(companyMasonry < resourceInfo[CompanyResource.CompanyMasonry]){
					StartCoroutine(showValueAddEff(m_mainPane.transform.FindChild("Top-Right-Btns/jewel-btn/num").GetComponent<UILabel>(),resourceInfo[CompanyResource.CompanyMasonry],0));
				}else{
					StartCoroutine(showValueReduceEff(m_mainPane.transform.FindChild("Top-Right-Btns/jewel-btn/num").GetComponent<UILabel>(),resourceInfo[CompanyResource.CompanyMasonry],0));
				}
					
				if(companyEnergy == resourceInfo[CompanyResource.CompanyEnergy]){
					m_mainPane.transform.FindChild("Top-Right-Btns/powerBtns/powerNun").GetComponent<UILabel>().text = ToolSet.RegularizationValue(companyEnergy,2);
				}else if(companyEnergy < resourceInfo[CompanyResource.CompanyEnergy]){
					StartCoroutine(showValueAddEff(m_mainPane.transform.FindChild("Top-Right-Btns/powerBtns/powerNun").GetComponent<UILabel>(),resourceInfo[CompanyResource.CompanyEnergy],1));
				}else{
					StartCoroutine(showValueReduceEff(m_mainPane.transform.FindChild("Top-Right-Btns/powerBtns/powerNun").GetComponent<UILabel>(),resourceInfo[CompanyResource.CompanyEnergy],1));
				}
				
				companyMasonry  = resourceInfo[CompanyResource.CompanyMasonry];
				companyEnergy = resourceInfo[CompanyResource.CompanyEnergy];

		}
		
		// The full-energy check reads the shared company dictionary, not the message, so it
		// reflects whatever that store holds at this moment.
		if(MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyEnergy]>=ClientSocketData.companyData.companyPowerInfo_Read.m_powerNum){
			m_mainPane.transform.FindChild("Top-Right-Btns/powerBtns/powerTime").GetComponent<UILabel>().text = "已满";
			CancelInvoke("changeTimePerSecond");
		}
		
	}

	/// <summary>
	/// Animates a fund gain in 10000-unit steps from the cached companyFund. For example,
	/// changeValue 35000 gives changeGap 3: the icon pulses 1→1.3→1 over 0.6 s, then the label
	/// shows companyFund+0, +10000 and +20000 with 1/6 s waits, about 0.5 s in total, and finally
	/// the dictionary value. Gains under 10000 skip the stepping, a negative value flashes red to
	/// the dictionary value, and zero does nothing.
	/// </summary>
	public IEnumerator changeGoldEveryTime(long changeValue){
		if(m_TopPane == null)
			yield break;
		if(changeValue > 0){
			long changeGap = changeValue/10000;
			m_TopPane.transform.FindChild("gold-btn/icon").GetComponent<TweenScale>().enabled = true;
			m_TopPane.transform.FindChild("gold-btn/icon").GetComponent<TweenScale>().ResetToBeginning();
			m_TopPane.transform.FindChild("gold-btn/icon").GetComponent<TweenScale>().from = new Vector3(1f,1f,1f);
			m_TopPane.transform.FindChild("gold-btn/icon").GetComponent<TweenScale>().to = new Vector3(1.3f,1.3f,1.3f);
			m_TopPane.transform.FindChild("gold-btn/icon").GetComponent<TweenScale>().duration = 0.3f;
			m_TopPane.transform.FindChild("gold-btn/icon").GetComponent<TweenScale>().PlayForward();
			yield return new WaitForSeconds(0.3f);
			m_TopPane.transform.FindChild("gold-btn/icon").GetComponent<TweenScale>().ResetToBeginning();
			m_TopPane.transform.FindChild("gold-btn/icon").GetComponent<TweenScale>().from = new Vector3(1.3f,1.3f,1.3f);
			m_TopPane.transform.FindChild("gold-btn/icon").GetComponent<TweenScale>().to = new Vector3(1f,1f,1f);
			m_TopPane.transform.FindChild("gold-btn/icon").GetComponent<TweenScale>().duration = 0.3f;
			m_TopPane.transform.FindChild("gold-btn/icon").GetComponent<TweenScale>().PlayForward();
			yield return new WaitForSeconds(0.3f);
			if(changeGap > 0){
				for(long i=0;i < changeGap;i++){
					m_TopPane.transform.FindChild("gold-btn/num").GetComponent<UILabel>().text = ToolSet.RegularizationValue(i*10000+companyFund,2);
					// The wait is 1/(2·changeGap) seconds, so the stepping takes about half a
					// second whatever the size of the gain.
					yield return new WaitForSeconds(1f/(changeGap*2));
				}
			}
			companyFund  = MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyFund];
			m_TopPane.transform.FindChild("gold-btn/num").GetComponent<UILabel>().text = ToolSet.RegularizationValue(companyFund,2);
		}else{
			if(changeValue < 0){
				companyFund  = MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyFund];
				StartCoroutine(showValueReduceEff(m_TopPane.transform.FindChild("gold-btn/num").GetComponent<UILabel>(),companyFund,0));
			}else{
				yield break;
			}
		}
	}

	public IEnumerator changeFansEveryTime(long changeValue){
		// The cache is set to the dictionary value before the loop, so every step counts relative
		// to the already updated total.
		companyFans = MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyFans];

		// For positive changes, each of the changeValue steps writes companyFans + 1 and waits
		// 1/(2·changeValue) s, then the final value is written. For example, changeValue 4 gives
		// four writes at 0.125 s intervals. There is no m_TopPane guard, so the pane must exist.
		if(changeValue > 0){
			for(long i=0;i < changeValue;i++){
				m_TopPane.transform.FindChild("fans-btn/num").GetComponent<UILabel>().text = ToolSet.RegularizationValue(1+companyFans,2);
				yield return new WaitForSeconds(1f/(changeValue*2));
			}
			m_TopPane.transform.FindChild("fans-btn/num").GetComponent<UILabel>().text = ToolSet.RegularizationValue(companyFans,2);
		}else{
			if(changeValue < 0){
				StartCoroutine(showValueReduceEff(m_TopPane.transform.FindChild("fans-btn/num").GetComponent<UILabel>(),companyFans,0));
			}else{
				yield break;
			}
		}
	}

	/// <summary>
	/// Flashes green, resting colour, green, resting colour at changColorTime intervals, then
	/// writes lastValue. The number stays unchanged during the flash. With type 1, the gradient is
	/// off during the flash and restored at the end, and the resting colour is white.
	/// </summary>
	private IEnumerator showValueAddEff(UILabel uiLable,long lastValue,int type =0){
		Color oldColor = new Color(0,67/255f,116/255f,255/255f);
		if(type == 1){
			uiLable.applyGradient = false;
			oldColor = new Color(255/255f,255/255f,255/255f,255/255f);
		}
		uiLable.color = Color.green;
		yield return new WaitForSeconds(changColorTime);
		uiLable.color = oldColor;
		yield return new WaitForSeconds(changColorTime);
		uiLable.color = Color.green;
		yield return new WaitForSeconds(changColorTime);
		uiLable.color = oldColor;
		uiLable.text = ToolSet.RegularizationValue(lastValue,2);
		if(type == 1){
			uiLable.applyGradient = true;
		}
		yield break;
	}
	/// <summary>
	/// Red counterpart of showValueAddEff, with the same timing, the same type 1 handling and the
	/// same final write of lastValue.
	/// </summary>
	private IEnumerator showValueReduceEff(UILabel uiLable,long lastValue,int type =0){
		Color oldColor = new Color(0,67/255f,116/255f,255/255f);
		if(type == 1){
			uiLable.applyGradient = false;
			oldColor = new Color(255/255f,255/255f,255/255f,255/255f);
		}
		uiLable.color = Color.red;
		yield return new WaitForSeconds(changColorTime);
		uiLable.color = oldColor;
		yield return new WaitForSeconds(changColorTime);
		uiLable.color = Color.red;
		yield return new WaitForSeconds(changColorTime);
		uiLable.color = oldColor;
		uiLable.text = ToolSet.RegularizationValue(lastValue,2);
		if(type == 1){
			uiLable.applyGradient = true;
		}
		yield break;
	}
	//制作游戏过程中 当前公司 粉丝无法正常刷新
	public void freshMakeGameValue(int type,int addValue){
		// Acts only for the MakingGame step. It adds addValue to the cached fans and clamps the
		// result at zero. For example, cached 50 with addValue −80 gives −30, clamped to 0, a red
		// flash to 0 and a cache of 0. It uses the default flash type 0.
		if(m_TopPane != null){
			if(type == (int)GameMakeUserProgress.MakingGame){
				long lastFansNum = (long)addValue + companyFans;
				if(lastFansNum < 0){
					lastFansNum = 0;
				}
				if(companyFans  == lastFansNum){
					m_TopPane.transform.FindChild("fans-btn/num").GetComponent<UILabel>().text = ToolSet.RegularizationValue(companyFans,2);
				}else if(companyFans  < lastFansNum){
					StartCoroutine(showValueAddEff(m_TopPane.transform.FindChild("fans-btn/num").GetComponent<UILabel>(),lastFansNum));
				}else{
					StartCoroutine(showValueReduceEff(m_TopPane.transform.FindChild("fans-btn/num").GetComponent<UILabel>(),lastFansNum));
				}
				companyFans = lastFansNum;
			}
		}
	}

	/// <summary>
	/// Cancels any running countdown first so repeated calls never stack timers. The end time is
	/// the server-time estimate (nowTime plus seconds since startup) plus the local-minus-server
	/// skew plus leftTime, which puts it on the local clock that changeTimePerSecond compares with
	/// DateTime.Now. For example, nowTime 1000, Time.time 20, skew 10 and leftTime 300 give an end
	/// at 1330, about 300 s from now.
	/// </summary>
	public void updatePowerLeftTime(int leftTime){
		if(m_TopPane !=null){
			CancelInvoke("changeTimePerSecond");
			// A countdown runs only when time remains and energy is below the server cap;
			// otherwise the label reads "已满".
			if(leftTime >0 && MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyEnergy] < ClientSocketData.companyData.companyPowerInfo_Read.m_powerNum){
				//服务器时间
				DateTime humanTime = ToolSet.FROM_UNIXTIME(ClientSocketData.companyData.companyInfo_Read.nowTime + (int)Time.time);
				//本地时间与服务器时间差
				System.TimeSpan leftComment = System.DateTime.Now.Subtract (humanTime);
				double leftSec = leftComment.TotalSeconds;
				powerLeftTime = ToolSet.FROM_UNIXTIME(ClientSocketData.companyData.companyInfo_Read.nowTime + (int)Time.time + (int)leftSec + leftTime);
				m_mainPane.transform.FindChild("Top-Right-Btns/powerBtns/powerTime").GetComponent<UILabel>().text = ToolSet.CountDownTimeByEndTime(powerLeftTime);
				InvokeRepeating("changeTimePerSecond",1,1);
			}else{
				m_mainPane.transform.FindChild("Top-Right-Btns/powerBtns/powerTime").GetComponent<UILabel>().text = "已满";
			}
		}
	}

	/// <summary>
	/// Called every second by name through InvokeRepeating. It updates the main label and, when
	/// present, the copy-city label. Once the end has passed it only cancels itself, and the label
	/// keeps its last text until another update writes it.
	/// </summary>
	private void changeTimePerSecond(){
		if(powerLeftTime > System.DateTime.Now){
			if(m_TopPane != null){
				m_mainPane.transform.FindChild("Top-Right-Btns/powerBtns/powerTime").GetComponent<UILabel>().text = ToolSet.CountDownTimeByEndTime(powerLeftTime);
				InvasionCity t_invasionCity = MainScripts.GetAnchor.GetComponent<InvasionCity>();
				if(t_invasionCity.t_CopyPanel !=null){
					t_invasionCity.t_CopyPanel.transform.FindChild("MainPane/Top-Right-Btns/powerBtns/powerTime").GetComponent<UILabel>().text = ToolSet.CountDownTimeByEndTime(powerLeftTime);
				}
			}
		}else{
			CancelInvoke("changeTimePerSecond");
		}
	}

	private void adjustMainPanePos(){
		if(m_mainPane == null)
			return;
		float radio = (float)Screen.width/Screen.height;
		
	}

	/// <summary>
	/// Sets only the number on the decision badge; the badge's visibility is left as it is.
	/// </summary>
	public void setNewMessageData(int value){
		if(m_ButtomPane == null)
			return;
		Transform t_newMessage = m_ButtomPane.transform.FindChild("decisionBtn/newMessage");
		t_newMessage.FindChild("newMessageLabel").gameObject.GetComponent<UILabel>().text = value.ToString();
	}
	
	/// <summary>
	/// Shows the sum of new channel and research items on the decision button, for example 2 + 1 →
	/// "3". If the count is positive but the decision button is still locked, the badge keeps
	/// whatever visibility it already had.
	/// </summary>
	public void updateNewMessageData(){
		if(m_ButtomPane == null)
			return;
		Transform t_newMessage = m_ButtomPane.transform.FindChild("decisionBtn/newMessage");
		int maxValue = MainScripts.playDataManage.MyNewChannel+ MainScripts.playDataManage.MyNewResearch;
		if(maxValue > 0){
			if(CheckIfShowIcon((int)ButtonFlag.decisionBtn)){
				t_newMessage.FindChild("newMessageLabel").gameObject.GetComponent<UILabel>().text = maxValue.ToString();
				t_newMessage.gameObject.SetActive(true);
			}
		}else{
			t_newMessage.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Requires m_currentPanel to be the decision pane with channelBtn and researchBtn children.
	/// Both decision-pane load paths call it right after creating the pane.
	/// </summary>
	private void updateDecisionPaneNewMessage(){
		Transform t_newMessage = m_currentPanel.transform.FindChild("channelBtn/newMessage");
		Debug.Log("MainScripts.playDataManage.MyNewChannel = " + MainScripts.playDataManage.MyNewChannel);
		if(MainScripts.playDataManage.MyNewChannel > 0){
			t_newMessage.FindChild("newMessageLabel").gameObject.GetComponent<UILabel>().text = MainScripts.playDataManage.MyNewChannel.ToString();
			t_newMessage.gameObject.SetActive(true);
		}else{
			t_newMessage.gameObject.SetActive(false);
		}	
		t_newMessage = m_currentPanel.transform.FindChild("researchBtn/newMessage");
		Debug.Log("MainScripts.playDataManage.MyNewResearch = " + MainScripts.playDataManage.MyNewResearch);
		if(MainScripts.playDataManage.MyNewResearch > 0){
			t_newMessage.FindChild("newMessageLabel").gameObject.GetComponent<UILabel>().text = MainScripts.playDataManage.MyNewResearch.ToString();
			t_newMessage.gameObject.SetActive(true);
		}else{
			t_newMessage.gameObject.SetActive(false);
		}
	}
	/*
	 * 运营活动图标改变方法
	 */
	public void changeMainPanelActivityBtns(){
		// Picks what the activity button shows. An activity that is live right now wins, checked
		// in the order game show, staff sale, game match. Otherwise the next scheduled slot from
		// today's tables is chosen and a countdown to it is started. Nothing happens before
		// initViewData has cached the right pane.
		if(m_RightPane == null)
			return;

		bool isOpen = false;
		string iconName = string.Empty;
		string functionName = string.Empty;
		int countTime =0;

		if(ClientSocketData.gameShow_Data.isOpenNow){
			isOpen = true;
			iconName = iconNameArr[0];
			functionName = activityFunctionNameArr[0];
		}else if(ClientSocketData.sellStaffData.isOpenNow){
			isOpen = true;
			iconName = iconNameArr[1];
			functionName = activityFunctionNameArr[1];
		}else if(ClientSocketData.gameMatch_Data.isOpenNow){
			isOpen = true;
			iconName = iconNameArr[2];
			functionName = activityFunctionNameArr[2];
		}

		// For a live activity: set its icon, grey it out if the button is still locked, route
		// clicks to its handler by name, hide the countdown, show the effect and return before the
		// schedule logic.
		if(isOpen){
			m_RightPane.transform.FindChild("ActivityBtn/bg").GetComponent<UISprite>().spriteName = iconName;
			if(!MainScripts.GetAnchor.GetComponent<MainViewHandle>().CheckIfShowIcon((int)ButtonFlag.ActivityBtn)){
				Transform t_tran = m_RightPane.transform.FindChild("ActivityBtn");
				MainScripts.GetAnchor.GetComponent<MainViewHandle>().SetBtnIconState(t_tran,false);
			}
			m_RightPane.transform.FindChild("ActivityBtn").GetComponent<UIGameButtonMessage>().functionName = functionName;
			m_RightPane.transform.FindChild("ActivityBtn/leftTime").gameObject.SetActive(false);
			showActivityEff(true);
			return;
		}else{
			showActivityEff(false);

		}


		// humanTime is built from nowTime plus seconds since startup minus curTime. Its hour,
		// minute and second give offSec, the seconds since midnight that are matched against the
		// slot tables.
		DateTime humanTime = ToolSet.FROM_UNIXTIME(ClientSocketData.companyData.companyInfo_Read.nowTime + (int)Time.time - ClientSocketData.companyData.companyInfo_Read.curTime);
		//本地时间
		int offSec = humanTime.Hour * 3600 + humanTime.Minute * MUST_OPEN_TIME + humanTime.Second;
		// leftSec is the offset from humanTime to the local clock, used below to move the deadline
		// onto local time.
		System.TimeSpan leftComment = System.DateTime.Now.Subtract (humanTime);
		double leftSec = leftComment.TotalSeconds;

		// Past the last race slot plus its 60 s grace (75660), the target is tomorrow's first
		// show: countTime = 36000 + 86400 − offSec. For example, offSec 80000 gives 42400 s.
		if(offSec >= GAME_RACE_TIME[2] + MUST_OPEN_TIME){	
			countTime = GAME_SHOW_TIME[0] + 24 * 3600 - offSec;
			isOpen = true;
			iconName = iconNameArr[0];
			functionName = activityFunctionNameArr[0];
		}else{
			// Takes the first slot whose start plus 60 s is not yet past. For example, offSec
			// 48615 fails 36060, 39660 and 43260, then matches the i=1 show at 50460 with
			// countTime 50400 − 48615 = 1785. Within the grace window, countTime goes negative,
			// for example offSec 36030 gives −30. With these table values, some slot always
			// matches here.
			for(int i = 0;i<3;i++){		//10:00   14:00  19:00

				if(offSec <= GAME_SHOW_TIME[i] + MUST_OPEN_TIME){
					isOpen = true;
					iconName = iconNameArr[0];
					functionName = activityFunctionNameArr[0];
					countTime = GAME_SHOW_TIME[i] - offSec;
					break;
				}else if(offSec <= STAFF_SELL_TIME[i] + MUST_OPEN_TIME){
					isOpen = true;
					iconName = iconNameArr[1];
					functionName = activityFunctionNameArr[1];
					countTime = STAFF_SELL_TIME[i] - offSec;
					break;
				}else if(offSec <= GAME_RACE_TIME[i] + MUST_OPEN_TIME){
					isOpen = true;
					iconName = iconNameArr[2];
					functionName = activityFunctionNameArr[2];
					countTime = GAME_RACE_TIME[i] - offSec;
					break;
				}
			}
		}
		if(isOpen){
			// The deadline is the slot start on the local clock plus 3 s. For example, countTime
			// 1785 gives a deadline about 1788 s from now.
			countTime = ClientSocketData.companyData.companyInfo_Read.nowTime + (int)Time.time + (int)leftSec+ countTime + 3 - ClientSocketData.companyData.companyInfo_Read.curTime;
			lastAcitityTime = ToolSet.FROM_UNIXTIME(countTime);
			m_RightPane.transform.FindChild("ActivityBtn/bg").GetComponent<UISprite>().spriteName = iconName;
			m_RightPane.transform.FindChild("ActivityBtn").GetComponent<UIGameButtonMessage>().functionName = functionName;
			if(!MainScripts.GetAnchor.GetComponent<MainViewHandle>().CheckIfShowIcon((int)ButtonFlag.ActivityBtn)){
				Transform t_tran = m_RightPane.transform.FindChild("ActivityBtn");
				MainScripts.GetAnchor.GetComponent<MainViewHandle>().SetBtnIconState(t_tran,false);
			}
			CancelInvoke("countDownActivityTime");
			// The previous countdown is cancelled first so only one timer runs. A deadline that
			// has already passed (the grace-window case) hides the countdown label instead of
			// starting a timer.
			if(lastAcitityTime > DateTime.Now){
				InvokeRepeating("countDownActivityTime",1,1);
				m_RightPane.transform.FindChild("ActivityBtn/leftTime").gameObject.SetActive(true);
			}else{
				m_RightPane.transform.FindChild("ActivityBtn/leftTime").gameObject.SetActive(false);
			}
			return;
		}

	}
	/// <summary>
	/// Refreshes the label every second. Once the deadline passes or the pane is gone, it stops
	/// itself, and if the pane still exists it re-runs changeMainPanelActivityBtns, which then
	/// either finds a live activity or schedules the next slot.
	/// </summary>
	private void countDownActivityTime(){
		if(lastAcitityTime > DateTime.Now && m_RightPane !=null){
			m_RightPane.transform.FindChild("ActivityBtn/leftTime").GetComponent<UILabel>().text = ToolSet.CountDownTimeByEndTime(lastAcitityTime);
		}else{
			CancelInvoke("countDownActivityTime");
			if(m_RightPane !=null)
				changeMainPanelActivityBtns();
		}
	}
	
	/// <summary>
	/// The research button shakes only when ToolSet.hasStaffUseIf returns an empty string and
	/// energy is above zero.
	/// </summary>
	public void checkIfShakeRearchBtn(){
		string useStaffStr = ToolSet.hasStaffUseIf();
		if(String.IsNullOrEmpty(useStaffStr) && MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyEnergy] > 0){
			shakeResearchBtnHandle(true);
		}else{
			shakeResearchBtnHandle(false);
		}
	}
	
	/// <summary>
	/// Cancels first, then repeats every 10 s starting immediately, so repeated true calls never
	/// run two shake loops.
	/// </summary>
	public void shakeResearchBtnHandle(bool isShake){
		CancelInvoke("showResearchShake");
		if(isShake){
			InvokeRepeating("showResearchShake",0,10);
		}
	}
	
	/// <summary>
	/// Stops its own repetition once energy drops to zero or the pane is gone.
	/// </summary>
	void showResearchShake(){
		if(m_mainPane!= null && MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyEnergy] > 0){
			StartCoroutine(showBtnScale(m_mainPane.transform.FindChild("Buttom-Right-Btns/researchBtn")));
		}else{
			CancelInvoke("showResearchShake");
		}
	}

	/// <summary>
	/// Four scale tweens of 0.4, 0.4, 0.6 and 0.6 s, about 2 s in total, ending at scale 1. The
	/// transform is re-checked before each step because it can be destroyed while the coroutine
	/// waits.
	/// </summary>
	private IEnumerator showBtnScale(Transform tran){
		if(tran !=null){
			TweenScale.BeginDatail(tran.gameObject, 0.4f, new Vector3(0.9f,0.9f,0.9f), new Vector3(1.1f,1.1f,1.1f), UITweener.Method.EaseInOut);
			yield return new WaitForSeconds(0.4f);
			if(tran !=null){
				TweenScale.BeginDatail(tran.gameObject, 0.4f, new Vector3(1.1f,1.1f,1.1f), new Vector3(0.9f,0.9f,0.9f), UITweener.Method.EaseInOut);
				yield return new WaitForSeconds(0.4f);
				if(tran !=null){
					TweenScale.BeginDatail(tran.gameObject, 0.6f, new Vector3(0.8f,0.8f,0.8f), new Vector3(1.1f,1.1f,1.1f), UITweener.Method.EaseInOut);
					yield return new WaitForSeconds(0.6f);
					if(tran !=null)
						TweenScale.BeginDatail(tran.gameObject, 0.6f, new Vector3(1.1f,1.1f,1.1f), new Vector3(1,1,1), UITweener.Method.EaseInOut);
				}
			}
		}
	}

	/// <summary>
	/// The effect is loaded on first show and only toggled afterwards. LoadActivityBtnEff does not
	/// call SetActive, so a newly loaded effect keeps its instantiated active state.
	/// </summary>
	private void showActivityEff(bool isShow){
		if(isShow){
			if(m_activityEff != null){
				m_activityEff.SetActive(true);
			}else{
				StartCoroutine(LoadActivityBtnEff());
			}
		}else{
			if(m_activityEff != null){
				m_activityEff.SetActive(false);
			}
		}
	}

	public void showChamPionsEff(bool isShow){
		if(isShow){
			if(m_chamPionsEff != null){
				m_chamPionsEff.SetActive(true);
			}else{
				StartCoroutine(LoadChamPionBtnEff());
			}
		}else{
			if(m_chamPionsEff != null){
				m_chamPionsEff.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Does nothing before initViewData has cached the panes. It parents the effect under
	/// Left-Btns/championshios/chamPionsEff and turns it on.
	/// </summary>
	private IEnumerator LoadChamPionBtnEff(){
		if(m_RightPane != null){
			yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/","effect1019",Resource_Type.Resource_Effect));
			m_chamPionsEff = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1019",m_LeftPane.transform.FindChild("championshios/chamPionsEff"),Resource_Type.Resource_Effect,true);
			m_chamPionsEff.SetActive(true);
		}
	}

	/// <summary>
	/// Places the effect at z −100 under ActivityBtn/activityEffect.
	/// </summary>
	private IEnumerator LoadActivityBtnEff(){
		if(m_RightPane != null){
			yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/","effect1019",Resource_Type.Resource_Effect));
			m_activityEff = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1019",m_RightPane.transform.FindChild("ActivityBtn/activityEffect"),Resource_Type.Resource_Effect,true);
			m_activityEff.transform.localPosition = new Vector3(0,0,-100);
		}
	}

	/// <summary>
	/// 展示首冲图标
	/// </summary>
	/// <param name="isShow">If set to <c>true</c> is show.</param>
	public void showFirstPayEff(bool isShow = true){
		// When asked to show, the effect appears only while firstPay_Read.result is below 2; a
		// false argument always hides it.
		if(isShow){
			if(ClientSocketData.welfare_Data.firstPay_Read.result < 2){
				isShow = true;
			}else{
				isShow = false;
			}
		}
		if(isShow){
			if(m_firstPayEff != null){
				m_firstPayEff.SetActive(true);
			}else{
				StartCoroutine(LoadFirstPayEff());
			}
		}else{
			if(m_firstPayEff != null){
				m_firstPayEff.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Same load pattern as the activity effect, parented under welfareBtn/firstPayEff at z −100.
	/// </summary>
	private IEnumerator LoadFirstPayEff(){
		if(m_RightPane != null){
			yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/","effect1084",Resource_Type.Resource_Effect));
			m_firstPayEff = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1084",m_RightPane.transform.FindChild("welfareBtn/firstPayEff"),Resource_Type.Resource_Effect,true);
			m_firstPayEff.transform.localPosition = new Vector3(0,0,-100);
		}
	}

	/// <summary>
	/// Reached by name through the activity button's functionName. A locked button shows its cue
	/// and stops. Otherwise the panel opens when the sale is live or the scheduled start has been
	/// reached, and explanation 24 is shown before that.
	/// </summary>
	private void ActivitySellStaffBtnClick(){
		if(!MainScripts.GetAnchor.GetComponent<MainViewHandle>().IsCanUseButton(ButtonFlag.ActivityBtn)){
			return;
		}
		if(ClientSocketData.sellStaffData.isOpenNow || lastAcitityTime <= System.DateTime.Now){
			MainScripts.GetAnchor.GetComponent<StaffSellPanelHandle>().OpenStaffSellPaneHandle();
		}else{
			MainScripts.GetAnchor.GetComponent<FuncitonExplainHandle>().FuncitonExplain_Open_Event(24);
		}
	}
	

	/// <summary>
	/// Same gating as ActivitySellStaffBtnClick, opening the game-show panel.
	/// </summary>
	private void ActivityGameShowBtnClick(){
		
		if(!MainScripts.GetAnchor.GetComponent<MainViewHandle>().IsCanUseButton(ButtonFlag.ActivityBtn)){
			return;
		}
		if(ClientSocketData.gameShow_Data.isOpenNow || lastAcitityTime <= System.DateTime.Now){
			MainScripts.GetAnchor.GetComponent<GameShowPanelHandle>().OpenGameShowPaneHandle();
		}else{
			MainScripts.GetAnchor.GetComponent<FuncitonExplainHandle>().FuncitonExplain_Open_Event(24);
		}
	}
	
	/// <summary>
	/// Same gating as ActivitySellStaffBtnClick, opening the game-match panel.
	/// </summary>
	private void ActivityGameMatchBtnClick(){
		
		if(!MainScripts.GetAnchor.GetComponent<MainViewHandle>().IsCanUseButton(ButtonFlag.ActivityBtn)){
			return;
		}
		if(ClientSocketData.gameMatch_Data.isOpenNow || lastAcitityTime <= System.DateTime.Now){
			MainScripts.GetAnchor.GetComponent<UIGameMatchHandle>().OpenGameMatch();
		}else{
			MainScripts.GetAnchor.GetComponent<FuncitonExplainHandle>().FuncitonExplain_Open_Event(24);
		}
	}

	/// <summary>
	/// Shows the unread mail count when mail is unlocked and hides the badge at zero. A positive
	/// count on a locked mail button leaves the badge unchanged.
	/// </summary>
	public void refreshNewsBtnNoSeeMailNum(){
		if(m_ButtomPane != null){
			if(ClientSocketData.mail_Data.mailInform_Read.mailNum > 0){
				if(CheckIfShowIcon((int)ButtonFlag.mail)){
					m_ButtomPane.transform.FindChild("newsBtn/newMessage").gameObject.SetActive(true);
					m_ButtomPane.transform.FindChild("newsBtn/newMessage/newMessageLabel").GetComponent<UILabel>().text = ClientSocketData.mail_Data.mailInform_Read.mailNum.ToString();
				}
			}else{
				m_ButtomPane.transform.FindChild("newsBtn/newMessage").gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Toggles the news pop-up. The first click loads it under the right pane, offsets its buttons
	/// by (−100, −100) from newsBtn, and seeds the mail badge. Later clicks only toggle visibility
	/// without refreshing that badge.
	/// </summary>
	private void MainPanelNewsBtnClick(){
		if(m_newsPane != null){
			if(m_newsPane.gameObject.activeSelf){
				m_newsPane.gameObject.SetActive(false);
			}else{
				m_newsPane.gameObject.SetActive(true);
			}
		}else{
			if(m_mainPane != null){
				LoadingResourceType.GetResourceLoad(out m_newsPane,"Windows/MainView/newsBtnPane",m_RightPane.transform,true);
				m_newsPane.transform.Find("btns").localPosition = new Vector3(m_ButtomPane.transform.FindChild("newsBtn").localPosition.x -100,m_ButtomPane.transform.FindChild("newsBtn").localPosition.y-100,m_ButtomPane.transform.FindChild("newsBtn").localPosition.z);
				if(ClientSocketData.mail_Data.mailInform_Read.mailNum > 0){
					m_newsPane.transform.FindChild("btns/sellStaffBtn/newMessage").gameObject.SetActive(true);
					m_newsPane.transform.FindChild("btns/sellStaffBtn/newMessage/newMessageLabel").GetComponent<UILabel>().text = ClientSocketData.mail_Data.mailInform_Read.mailNum.ToString();
				}else{
					m_newsPane.transform.FindChild("btns/sellStaffBtn/newMessage").gameObject.SetActive(false);
				}
			}
		}
	}

	private void hideMainNewsBtn(){
		if(m_newsPane != null && m_newsPane.gameObject.activeSelf){
			m_newsPane.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Opens mail and closes the news pop-up if it is open.
	/// </summary>
	private void showMailBtnClick(){
		MainScripts.GetAnchor.GetComponent<MailPanelHandle>().OpenMailHandle();
		hideMainNewsBtn();
	}

	/// <summary>
	/// Both purchase entries are blocked while a game is being made.
	/// </summary>
	private void PurchasePowerBtnClickHandle(){
		if(ClientSocketData.createGameData.newGameDataManager.isMakeGame){
			return;
		}
		MainScripts.GetAnchor.GetComponent<PurchasePowerHandle>().OpenPurchasePowerHandle();
	}

	private void PurchaseJewelBtnClickHandle(){
		if(ClientSocketData.createGameData.newGameDataManager.isMakeGame){
			return;
		}
		MainScripts.GetAnchor.GetComponent<PurchaseJewelHandle>().OpenPurchaseJewelHandle();
	}

	/// <summary>
	/// Reopens game creation with the theme and style kept in the last make-game record.
	/// </summary>
	public void newGameBtnClick(){
		MakeGameRecord gameInfo = MainScripts.GetAnchor.GetComponent<MakeNewGameHandle>().makeGameRecord;
		MainScripts.GetAnchor.GetComponent<MakeNewGameHandle>().OpenCreateNewGameInMatch(0,gameInfo.gameTheme,gameInfo.gameStyle);
	}

	private void StaffBtnClick(){
	}

	/// <summary>
	/// Turns the mask on and plays the click sound. If any current panel is open, that panel is
	/// destroyed and nothing else happens, so one click closes and the next opens. The editor path
	/// fills the invitation and box badges; LoadWindow does not.
	/// </summary>
	public void friendBtnClick(){
		MainScripts.GetAnchor.transform.FindChild("MainPane/maskBg").gameObject.SetActive(true);
		MainScripts.musicManage.PlaySingleMusic("music1003");
		if(m_currentPanel !=null){
			Destroy(m_currentPanel);
		}else{
			if(MainScripts.isEditor){
				LoadingResourceType.GetResourceLoad(out m_currentPanel,"Windows/FriendView/FriendPanel",m_mainPane.transform.FindChild("Buttom-Left-Btns/Btns"),true);
				m_currentPanel.transform.localPosition = new Vector3(m_mainPane.transform.FindChild("Buttom-Left-Btns/Btns/friendBtn").localPosition.x,m_mainPane.transform.FindChild("Buttom-Left-Btns/Btns/friendBtn").localPosition.y+150,m_mainPane.transform.FindChild("Buttom-Left-Btns/Btns/friendBtn").localPosition.z);
				if(ClientSocketData.friend_Data.addFriend_Read.friendInvitationCount > 0){
					m_currentPanel.transform.FindChild("friendInfoBtn/newMessage").gameObject.SetActive(true);
					m_currentPanel.transform.FindChild("friendInfoBtn/newMessage/newMessageLabel").gameObject.GetComponent<UILabel>().text = ClientSocketData.friend_Data.addFriend_Read.friendInvitationCount.ToString();
				}
				if(ClientSocketData.friend_Data.inviteCode_Read.boxs > 0){
					m_currentPanel.transform.FindChild("inviteFriendBtn/newMessage").gameObject.SetActive(true);
					m_currentPanel.transform.FindChild("inviteFriendBtn/newMessage/newMessageLabel").gameObject.GetComponent<UILabel>().text = ClientSocketData.friend_Data.inviteCode_Read.boxs.ToString();
				}
			}else{
				StartCoroutine(LoadWindow("FriendPanel",m_mainPane.transform.FindChild("Buttom-Left-Btns/Btns/friendBtn")));
			}
		}
	}

	/// <summary>
	/// Positions the window 150 units above friendBtn whatever name is passed.
	/// </summary>
	private IEnumerator LoadWindow(string name,Transform brother){
		yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty,name,Resource_Type.Resource_Windows));
		m_currentPanel = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject(name,brother,Resource_Type.Resource_Windows,true);
		m_currentPanel.transform.localPosition = new Vector3(m_mainPane.transform.FindChild("Buttom-Left-Btns/Btns/friendBtn").localPosition.x,m_mainPane.transform.FindChild("Buttom-Left-Btns/Btns/friendBtn").localPosition.y+150,m_mainPane.transform.FindChild("Buttom-Left-Btns/Btns/friendBtn").localPosition.z);
	}

	/// <summary>
	/// Positions the decision pane 190 units above decisionBtn, then fills its channel and research
	/// badges, which needs m_currentPanel to be set first.
	/// </summary>
	private IEnumerator LoadDecisionWindow(string name,Transform brother){
		yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty,name,Resource_Type.Resource_Windows));
		m_currentPanel = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject(name,brother,Resource_Type.Resource_Windows,true);
		m_currentPanel.transform.localPosition = new Vector3(m_mainPane.transform.FindChild("Buttom-Left-Btns/Btns/decisionBtn").localPosition.x,
		                                                     m_mainPane.transform.FindChild("Buttom-Left-Btns/Btns/decisionBtn").localPosition.y+190,
		                                                     m_mainPane.transform.FindChild("Buttom-Left-Btns/Btns/decisionBtn").localPosition.z);
		updateDecisionPaneNewMessage();
	}

	private void recruitBtnClick(){
	}

	private void strategyBtnClick(){
	}
	//情报按钮
	private void intelligenceBtnClick(){
		// Same close-or-open toggle as friendBtnClick. It opens the intelligence pane at (+100,
		// +180) from newsBtn and shows the unread mail count on its mail button when it is
		// positive.
		MainScripts.GetAnchor.transform.FindChild("MainPane/maskBg").gameObject.SetActive(true);
		MainScripts.musicManage.PlaySingleMusic("music1003");
		if(m_currentPanel !=null){
			Destroy(m_currentPanel);
		}else{
			if(MainScripts.isEditor){
				LoadingResourceType.GetResourceLoad(out m_currentPanel,"Windows/Intelligence/IntelligencePane",m_mainPane.transform.FindChild("Buttom-Left-Btns"),true);
				m_currentPanel.transform.localPosition = new Vector3(m_mainPane.transform.FindChild("Buttom-Left-Btns/Btns/newsBtn").localPosition.x+100,
				                                                     m_mainPane.transform.FindChild("Buttom-Left-Btns/Btns/newsBtn").localPosition.y+180,
				                                                     m_mainPane.transform.FindChild("Buttom-Left-Btns/Btns/newsBtn").localPosition.z);
				if(ClientSocketData.mail_Data.mailInform_Read.mailNum > 0){
					m_currentPanel.transform.FindChild("mailBtn/newMessage/newMessageLabel").gameObject.GetComponent<UILabel>().text = ClientSocketData.mail_Data.mailInform_Read.mailNum.ToString();
					m_currentPanel.transform.FindChild("mailBtn/newMessage").gameObject.SetActive(true);
				}
			}else{
				StartCoroutine(LoadIntelligencePanel(1));
			}
		}
	}

	/// <summary>
	/// Shows the lock cue and stops if day rank is still locked.
	/// </summary>
	private void DayRankBtnClick(){
		if(!MainScripts.GetAnchor.GetComponent<MainViewHandle>().IsCanUseButton(ButtonFlag.DayRank)){
			return;
		}
		StartCoroutine(MainScripts.GetAnchor.GetComponent<DayRankHandle>().OpenRankDay());
	}

	/// <summary>
	/// Downloads the bundle, instantiates the pane under newsBtn, applies the +100/+180 offset and
	/// seeds the mail badge.
	/// </summary>
	private IEnumerator LoadIntelligencePanel(int temp){
		yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty,"IntelligencePane",Resource_Type.Resource_Windows));
		m_currentPanel = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("IntelligencePane",m_mainPane.transform.FindChild("Buttom-Left-Btns/Btns/newsBtn"),Resource_Type.Resource_Windows,true);
		m_currentPanel.transform.localPosition = new Vector3(m_mainPane.transform.FindChild("Buttom-Left-Btns/Btns/newsBtn").localPosition.x+100,
		                                                         m_mainPane.transform.FindChild("Buttom-Left-Btns/Btns/newsBtn").localPosition.y+180,
		                                                         m_mainPane.transform.FindChild("Buttom-Left-Btns/Btns/newsBtn").localPosition.z);
		if(ClientSocketData.mail_Data.mailInform_Read.mailNum > 0){
			m_currentPanel.transform.FindChild("mailBtn/newMessage/newMessageLabel").gameObject.GetComponent<UILabel>().text = ClientSocketData.mail_Data.mailInform_Read.mailNum.ToString();
			m_currentPanel.transform.FindChild("mailBtn/newMessage").gameObject.SetActive(true);
		}
	}
	

	//排名
	private void rankBtnClick(){
		// Unlike the toggle handlers, this one closes any current panel and then always opens the
		// rank view.
		MainScripts.GetAnchor.transform.FindChild("MainPane/maskBg").gameObject.SetActive(true);
		MainScripts.musicManage.PlaySingleMusic("music1003");
		if(m_currentPanel !=null){
			Destroy(m_currentPanel);
		}
		MainScripts.GetAnchor.GetComponent<RankViewHandle>().OpenRankViewHandle(0);
	}
	
	/// <summary>
	/// Hides the mask before opening mail, since the mail panel is opened from inside the
	/// intelligence pane.
	/// </summary>
	private void mailBtnClick(){
		MainScripts.GetAnchor.transform.FindChild("MainPane/maskBg").gameObject.SetActive(false);
		if(m_currentPanel !=null){
			Destroy(m_currentPanel);
		}
		MainScripts.GetAnchor.GetComponent<MailPanelHandle>().OpenMailHandle();
	}

	/// <summary>
	/// Close-then-open pattern, like rankBtnClick.
	/// </summary>
	private void marketIntelligenceBtnClick(){
		MainScripts.GetAnchor.transform.FindChild("MainPane/maskBg").gameObject.SetActive(true);
		MainScripts.musicManage.PlaySingleMusic("music1003");
		if(m_currentPanel !=null){
			Destroy(m_currentPanel);
		}
		MainScripts.GetAnchor.GetComponent<MarketIntelligenceHandle>().OpenMarketIntelligencePanel();
	}

	//局势
	private void decisionBtnClick(){
		// Close-or-open toggle for the decision pane, 190 units above decisionBtn, with badges
		// filled on both load paths.
		MainScripts.GetAnchor.transform.FindChild("MainPane/maskBg").gameObject.SetActive(true);
		MainScripts.musicManage.PlaySingleMusic("music1003");
		if(m_currentPanel !=null){
			Destroy(m_currentPanel);
		}else{
			if(MainScripts.isEditor){
				LoadingResourceType.GetResourceLoad(out m_currentPanel,"Windows/MainView/DecisionPane",m_mainPane.transform.FindChild("Buttom-Left-Btns/Btns"),true);
				m_currentPanel.transform.localPosition = new Vector3(m_mainPane.transform.FindChild("Buttom-Left-Btns/Btns/decisionBtn").localPosition.x,
				                                                     m_mainPane.transform.FindChild("Buttom-Left-Btns/Btns/decisionBtn").localPosition.y+190,
				                                                     m_mainPane.transform.FindChild("Buttom-Left-Btns/Btns/decisionBtn").localPosition.z);
				updateDecisionPaneNewMessage();
			}else{
				StartCoroutine(LoadDecisionWindow("DecisionPane",m_mainPane.transform.FindChild("Buttom-Left-Btns/Btns/decisionBtn")));
			}
		}
	}

	/// <summary>
	/// Clicking the mask closes the current panel after a 0.1 s delay.
	/// </summary>
	private void clickDecisionMask(){
		StartCoroutine(closeMask(0.1f));
	}

	public void ShowMask(){
		Transform MaskBg1 = MainScripts.GetAnchor.transform.FindChild("MainPane/maskBg");
		MaskBg1.gameObject.SetActive(true);
	}

	public IEnumerator ShowMaskWait(float time = 0){
		yield return new WaitForSeconds(time);
		Transform MaskBg1 = MainScripts.GetAnchor.transform.FindChild("MainPane/maskBg");
		MaskBg1.gameObject.SetActive(true);
	}


    /// <summary>
    /// 关闭遮罩
    /// </summary>
	public void closeMask(){
		// Hides the mask unconditionally, unlike the coroutine overload below.
		Transform t_Transform = MainScripts.GetAnchor.transform.FindChild("MainPane/maskBg");
		t_Transform.gameObject.SetActive(false);
	}

    /// <summary>
    /// 主界面掩罩
    /// </summary>
    /// <param name="duration"></param>
    /// <returns></returns>
    private IEnumerator closeMask(float duration){
			// The mask is hidden only when a current panel existed; with no panel open, the mask
			// is left as it was.
			yield return new WaitForSeconds(duration);
			if(m_currentPanel !=null){
			    Destroy(m_currentPanel);
				Transform t_Transform = MainScripts.GetAnchor.transform.FindChild("MainPane/maskBg");
				 t_Transform.gameObject.SetActive(false);
			}
	}

	/// <summary>
	/// The research, engine and channel handlers all turn on the mask, play the click sound, close
	/// any current panel and open their own window.
	/// </summary>
	private void researchBtnClick(){
		MainScripts.GetAnchor.transform.FindChild("MainPane/maskBg").gameObject.SetActive(true);
		MainScripts.musicManage.PlaySingleMusic("music1003");
		if(m_currentPanel !=null){
			Destroy(m_currentPanel);
		}
		MainScripts.GetAnchor.GetComponent<ResearchPanelHandle>().OpenResearchHandle();
	}
	//研发界面
	private void engineBtnClick(){
		MainScripts.GetAnchor.transform.FindChild("MainPane/maskBg").gameObject.SetActive(true);
		MainScripts.musicManage.PlaySingleMusic("music1003");
		if(m_currentPanel !=null){
			Destroy(m_currentPanel);
		}
		MainScripts.GetAnchor.GetComponent<EngineUpgradeViewhHandle>().OpenEngineUpgradeHandle();
	}
	//门派按钮点击事件
	private void chanelBtnClick(){
		MainScripts.GetAnchor.transform.FindChild("MainPane/maskBg").gameObject.SetActive(true);
		MainScripts.musicManage.PlaySingleMusic("music1003");
		if(m_currentPanel !=null){
			Destroy(m_currentPanel);
		}
		MainScripts.GetAnchor.GetComponent<AuthorizeChannelPanelHandle>().OpenChannelHandle();
	}

	//进入公司界面
	private void centerBtnClick(){
		// Blocked while a game is being made. −1 is passed through to OpenCompanyViewHandle
		// unchanged.
		if(ClientSocketData.createGameData.newGameDataManager.isMakeGame){
			return;
		}
		MainScripts.GetAnchor.transform.FindChild("MainPane/maskBg").gameObject.SetActive(true);
		if(m_currentPanel !=null){
			Destroy(m_currentPanel);
		}
		MainScripts.GetAnchor.GetComponent<CompanyViewHanle>().OpenCompanyViewHandle(-1);
	}

	/// <summary>
	/// 设置MainPanel的显示
	/// </summary>
	/// <param name="isVisible">If set to <c>true</c> is visible.</param>
	public void setMainPanelVisible(bool isVisible){
		// Affects only the left, right and both bottom areas; the top bars are handled by
		// setTopBtnsVisible. Showing the areas again also refreshes the counters and the activity
		// button.
		if(m_mainPane !=null){
			m_LeftPane.SetActive(isVisible);
			m_RightPane.SetActive(isVisible);
			m_mainPane.transform.FindChild("Buttom-Left-Btns").gameObject.SetActive(isVisible);
			m_mainPane.transform.FindChild("Buttom-Right-Btns").gameObject.SetActive(isVisible);

			if(isVisible){
				refreshMainViewData();
			}
		}
	}

	/// <summary>
	/// Used after returning to the main view or regaining focus.
	/// </summary>
	private void refreshMainViewData(){
		UpdateResourceInfo();
		changeMainPanelActivityBtns();
	}

	/// <summary>
	/// Only Top-Left-Btns is toggled; the top-right jewel and energy group stays as it is.
	/// </summary>
	public void setTopBtnsVisible(bool isVisible){
		if(isVisible){
			m_mainPane.transform.FindChild("Top-Left-Btns").gameObject.SetActive(true);
		}else{
			m_mainPane.transform.FindChild("Top-Left-Btns").gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Clearing m_mainPane lets a later showMainViewHandle load the pane again.
	/// </summary>
	private void CloseMainViewHandle(){
		LoadingResourceType.DestoryObject(m_mainPane);
		m_mainPane = null;
		m_TopPane = null;
		m_LeftPane =  null;
		m_RightPane =null;
	}

	public void setMainButtomBarVisible(bool isVisible){
		if(m_mainPane != null){

		}
	}

	/// <summary>
	/// After the lock check, it opens the recruitment UI, sends the open-window command with an
	/// empty request body, and logs the "button2" analytics event.
	/// </summary>
	public void OpenRecruitBtn(){
		if(!MainScripts.GetAnchor.GetComponent<MainViewHandle>().IsCanUseButton(ButtonFlag.recruitBtn)){
			return;
		}
		MainScripts.GetAnchor.GetComponent<StaffRecruitment>().ClickOpenRecruitment();
		StaffRecruitment_Data.Write_StaffRecruitment_Data_Interface _info = new StaffRecruitment_Data.Write_StaffRecruitment_Data_Interface();
		ClientSocketData.recruitmentData.SendStaffRecruitment_Date_Interface(Nornelor.Protocals.ProtId.CS_STAFFRECRUIT_OPEN_WINDOW_CMD, 0, _info, ClientSocketData.clientTcp.clientTcp.writeCache);
		Umeng.Analytics.Event("button2");
	}

	/// <summary>
	/// 打开副本界面
	/// </summary>
	public void OpenCopyCityBtn(){
		// Only sends the copy-city request when the button is unlocked; a locked button shows its
		// cue through IsCanUseButton.
		if(MainScripts.GetAnchor.GetComponent<MainViewHandle>().IsCanUseButton(ButtonFlag.City)){
			ClientSocketData.CopyCity_Data.copycityui_write.send();
		}
	}

	/// <summary>
	/// 首页副本产出图标更新同步 
	/// </summary>
	public void MainPanel_CopyCity_Time(){
		//产出资源还剩的时间 = 总时间 - 时间戳
		Copy_City_Data.Copy_City_Read copymakegame_Data_Copy = ClientSocketData.CopyCity_Data.copymakegame_Read;
		// show == 1 turns on the copy button's badge; any other value hides it.
		if(copymakegame_Data_Copy.show == 1)
			m_mainPane.transform.FindChild("Buttom-Left-Btns/Btns/Copy/newMessage").gameObject.SetActive(true);
		else
			m_mainPane.transform.FindChild("Buttom-Left-Btns/Btns/Copy/newMessage").gameObject.SetActive(false);
		// checkpointID 0 hides both resource panels and resets the label to zero per minute.
		if(copymakegame_Data_Copy.checkpointID == 0){
			m_mainPane.transform.FindChild("Buttom-Left-Btns/Btns/Copy/fanRes").gameObject.SetActive(false);
			m_mainPane.transform.FindChild("Buttom-Left-Btns/Btns/Copy/fansPan").gameObject.SetActive(false);
			m_mainPane.transform.FindChild("Buttom-Left-Btns/Btns/Copy/fansPan/info").GetComponent<UILabel>().text = "资源："+0+"/"+"分钟";
		}
		else if(MainScripts.GetDataBase.copycity.ContainsKey(copymakegame_Data_Copy.checkpointID)){
			// GetType's result is read as [type, cycle seconds, amount]. For example {1, 600, 50}
			// gives "资金:50/10分钟".
			BaseCopyCityTemplate tem = MainScripts.GetDataBase.copycity[copymakegame_Data_Copy.checkpointID];
			int[] resource = MainScripts.GetAnchor.GetComponent<InvasionCity>().GetType(tem.m_resource);
			m_mainPane.transform.FindChild("Buttom-Left-Btns/Btns/Copy/fansPan").gameObject.SetActive(true);
			string resTyper = string.Empty;
			// Types outside 1 to 4 leave the prefix empty.
			switch(resource[0]){
				case 1: resTyper= "资金:";
				break;
				case 2: resTyper= "钻石:";
				break;
				case 3: resTyper= "人气:";
				break;
				case 4: resTyper= "阅历:";
				break;
			}
			// Integer division truncates: 90 s shows as 1 minute.
			int Mins = resource[1]/MUST_OPEN_TIME;
			m_mainPane.transform.FindChild("Buttom-Left-Btns/Btns/Copy/fansPan/info").GetComponent<UILabel>().text = resTyper+resource[2]+"/"+Mins+"分钟";
			resourceTime = copymakegame_Data_Copy.leftTime;
			resourceType = resource[0];
			resourceNum = resource[2];
			resourceMin = resource[1];
			// Stopping by name only affects coroutines started by name, which is why every start
			// of copy_resource_value uses the string form. This restart replaces any running
			// countdown chain.
			StopCoroutine("copy_resource_value");
			StartCoroutine("copy_resource_value");
		}
	}
	/// <summary>
	/// 时间 变动更新
	/// </summary>
	/// <returns></returns>
	private IEnumerator copy_resource_value(){
		// Each tick waits 1 s, decrements, and sets the fill to the elapsed fraction. For example,
		// a total of 600 with 450 left gives 1 − 0.75 = 0.25. It then restarts itself by name so
		// the next tick can still be stopped by name, and it ends when resourceTime reaches 0.
		if(resourceTime <= 0){
			yield break;
		}
		yield return new WaitForSeconds(1);
		resourceTime = resourceTime - 1;
		m_mainPane.transform.FindChild("Buttom-Left-Btns/Btns/Copy/fansPan/pan").GetComponent<UISprite>().fillAmount = 1-((float)resourceTime/(float)resourceMin);
		StartCoroutine("copy_resource_value");
	}
	/// <summary>
	/// 资源 动画
	/// </summary>
	/// <returns></returns>
	public IEnumerator PlayCityResourceUpdate(){
		// Waits 0.2 s, then picks the icon and the counter to fly to from resourceType; unknown
		// types keep the gold target and an empty icon. It shows the reward badge and flies a
		// clone of the icon along the curve. It also restarts the cycle at its full length from
		// the checkpoint template, then refreshes the counters and restarts the countdown.
		yield return new WaitForSeconds(0.2f);
		string icon = string.Empty;
		GameObject tager = m_mainPane.transform.FindChild("Top-Left-Btns/gold-btn").gameObject;
		if(resourceType == 1){
			icon = "z_ico_gold";
			tager = m_mainPane.transform.FindChild("Top-Left-Btns/gold-btn").gameObject;
		}
		else if(resourceType == 2){
			icon = "z_ico_Diamonds";
			tager = m_mainPane.transform.FindChild("Top-Right-Btns/jewel-btn").gameObject;
		}
		else if(resourceType == 3){
			icon = "z_ico_Fans";
			tager = m_mainPane.transform.FindChild("Top-Left-Btns/fans-btn").gameObject;
		}
		else if(resourceType == 4){
			icon = "z_ico_Physical";
			tager = m_mainPane.transform.FindChild("Top-Left-Btns/Center-logo/icon").gameObject;
		}
		m_mainPane.transform.FindChild("Buttom-Left-Btns/Btns/Copy/fanRes").gameObject.SetActive(true);
		m_mainPane.transform.FindChild("Buttom-Left-Btns/Btns/Copy/fanRes/icon").GetComponent<UISprite>().spriteName = icon;
		m_mainPane.transform.FindChild("Buttom-Left-Btns/Btns/Copy/fanRes/icon/num").GetComponent<UILabel>().text = resourceNum.ToString();
		// The clone is what flies, so the original badge icon stays in place.
		GameObject ico = GameObject.Instantiate(m_mainPane.transform.FindChild("Buttom-Left-Btns/Btns/Copy/fanRes/icon").gameObject) as GameObject;
		ico.transform.parent = m_mainPane.transform.FindChild("Buttom-Left-Btns/Btns/Copy/fanRes/icon").parent;
		ico.transform.localPosition = Vector3.zero;
		ico.transform.localScale = Vector3.one;
		if(MainScripts.GetDataBase.copycity.ContainsKey(ClientSocketData.CopyCity_Data.copymakegame_Read.checkpointID)){
			BaseCopyCityTemplate tem = MainScripts.GetDataBase.copycity[ClientSocketData.CopyCity_Data.copymakegame_Read.checkpointID];
			int[] resource = MainScripts.GetAnchor.GetComponent<InvasionCity>().GetType(tem.m_resource);
			resourceType = resource[0];
			resourceNum = resource[2];
			resourceMin = resource[1];
			resourceTime = resource[1];
		}
		yield return StartCoroutine(MainScripts.GetScencRoot.GetComponent<ScencShow>().PlayCurvePos3(ico,tager));
		UpdateResourceInfo();
		StopCoroutine("copy_resource_value");
		StartCoroutine("copy_resource_value");
	}

	private void addBlackMask(){
	}

	private void MyFriendClicked(){
		if(m_currentPanel !=null){
			Destroy(m_currentPanel);
		}
		MainScripts.GetAnchor.GetComponent<FriendInfoHandle>().OpenFriendInfoHandle();
	}

	private void InviteFriendClicked(){
		if(m_currentPanel !=null){
			Destroy(m_currentPanel);
		}
		MainScripts.GetAnchor.GetComponent<InviteFriendHandle>().OpenInviteFriendHandle();
	}

	//判断是否显示
	private bool CheckIfShowIcon(int Id,List<Task> storyTask){
		// Used only by ShowMainIcon, which must pass storyTask sorted ascending and non-empty,
		// because storyTask[0] is read. In section 0 the button's task must be FINISH; otherwise
		// any state but CLOSE unlocks it. If the task is absent or fails that test, the button
		// still unlocks when its task id is below the smallest story task. For example, task 1005
		// with smallest story task 1010 gives true.
		bool checkResult = false;
		int taskIndex = MainScripts.GetDataBase.button[Id].m_taskid;
		int modle = MainScripts.playDataManage.taskManage.section;
		Dictionary<int,Task> taskList = MainScripts.playDataManage.taskManage.taskList;
		if(taskList.ContainsKey(taskIndex)){
			if(modle == 0){
				if(taskList[taskIndex].taskState == TaskState.FINISH){
					checkResult = true;
					return checkResult;
				}
			}else{
				if(taskList[taskIndex].taskState != TaskState.CLOSE){
					checkResult = true;
					return checkResult;
				}
			}
		}
		int minTaskIndex = storyTask[0].taskId;
		if(taskIndex < minTaskIndex){
			checkResult = true;
		}
		return checkResult;
	}

	/// <summary>
	/// A task id of 0 means always unlocked, and Id 4 is checked against task 100005 instead of its
	/// table entry. minTask ends as the id of the last TASK entry the dictionary enumeration
	/// yields, or 0 if there is none. Equal ids need COMPLETE, a larger minTask unlocks and a
	/// smaller one locks. For example, button task 1005 with minTask 1010 gives true, and with
	/// minTask 1000 gives false.
	/// </summary>
	public bool CheckIfShowIcon(int Id){
		bool checkResult = false;
		int taskIndex = MainScripts.GetDataBase.button[Id].m_taskid;
		if(taskIndex == 0)
			return true;
		if(Id == 4){
			taskIndex = 100005;
		}
		int modle = MainScripts.playDataManage.taskManage.section;
		Dictionary<int,Task> taskList = MainScripts.playDataManage.taskManage.taskList;
		int minTask =0;
		foreach(Task task in taskList.Values){
			if(task.taskType == TaskType.TASK){
				minTask = task.taskId;
			}
		}
		if(minTask == taskIndex){
			if(taskList[minTask].taskState == TaskState.COMPLETE){
				checkResult = true;
			}
		}else if(minTask > taskIndex){
			checkResult = true;
		}
		return checkResult;
	}
	
	/// <summary>
	/// Refreshes the logo icon and name after a change; it does nothing before the pane is loaded.
	/// </summary>
	public void UpdateMainCompanyName(){
		if(m_mainPane !=null){
			Transform companyLogo = m_mainPane.transform.FindChild("Top-Left-Btns/Center-logo");
			companyLogo.FindChild("icon").GetComponent<UISprite>().spriteName = MainScripts.playDataManage.company.companyInfo.m_CompanyIcon.ToString();
			companyLogo.FindChild("name").GetComponent<UILabel>().text = MainScripts.playDataManage.company.companyInfo.m_CompanyName;
		}
	}

	/// <summary>
	/// Here exp holds the company level and indexes the lvup table. The fill is current experience
	/// over that level's requirement, so 300 of 1200 gives 0.25 and the label "300/1200".
	/// </summary>
	public void UpdateMainCompanyExp(){
		if(m_mainPane !=null){
			Transform companyLogo = m_mainPane.transform.FindChild("Top-Left-Btns/Center-logo");
			int exp = MainScripts.playDataManage.company.companyInfo.m_CompanyLevel;
			companyLogo.FindChild("exp").GetComponent<UISprite>().fillAmount = (float)MainScripts.playDataManage.company.companyInfo.m_CompanyExp/(float)MainScripts.GetDataBase.lvup[exp].m_exp;
			companyLogo.FindChild("lv").GetComponent<UILabel>().text = exp.ToString();
			companyLogo.FindChild("companyExp").GetComponent<UILabel>().text = MainScripts.playDataManage.company.companyInfo.m_CompanyExp+"/"+MainScripts.GetDataBase.lvup[exp].m_exp;
		}
	}


	//显示按钮规则
	public void ShowMainIcon(){
		// Runs once. It collects the story tasks, sorts them by id for the two-argument
		// CheckIfShowIcon, and only activates buttons here, never deactivates them.
		if(isShowMainIcon)
			return;
		isShowMainIcon = true;
		Dictionary<int,Task> taskList = MainScripts.playDataManage.taskManage.taskList;
		int modle = MainScripts.playDataManage.taskManage.section;
		List<Task> storyTask = new List<Task>();
		foreach(Task task in taskList.Values){
			if(task.taskType == TaskType.TASK){
				storyTask.Add(task);
			}
		}
		Task tempTask;
		int count = storyTask.Count;
		// Bubble sort: each pass moves the largest remaining id to the end and the range shrinks
		// by one. For example, [30, 10, 20] becomes [10, 20, 30].
		while(count>0){
			for(int j=0;j <count-1;j++){
				if(storyTask[j].taskId>storyTask[j+1].taskId){
					tempTask = storyTask[j];
					storyTask[j] = storyTask[j+1];
					storyTask[j+1] = tempTask;
				}
			}
			count--;
		}
		//能否招聘
		if(CheckIfShowIcon(1,storyTask)){
			m_ButtomPane.transform.FindChild("recruitBtn").gameObject.SetActive(true);
		}
		if( CheckIfShowIcon(3,storyTask)){
			m_mainPane.transform.FindChild("Buttom-Right-Btns/researchBtn").gameObject.SetActive(true);
		}
		if(CheckIfShowIcon(5,storyTask)){
			m_ButtomPane.transform.FindChild("decisionBtn").gameObject.SetActive(true);
		}
		if(CheckIfShowIcon(6,storyTask)){
		}
		 if(CheckIfShowIcon(7,storyTask)){
			m_mainPane.transform.FindChild("Left-Btns/activeBtn").gameObject.SetActive(true);
		}
	}

	private void SetMainViewAdaptiveInterface(){
	}

	/// <summary>
	/// Refreshes the shop-market scene object and the lock state of every button group. Needs the
	/// pane loaded.
	/// </summary>
	public void UpdateAllShowBotton(){
		UpdateSceneObj();
		UpdateBottomBtnPos();
		UpdateLeftBtnPos();
		UpdateRightBtnPos();
		UpdateRightBottomBtnPos();
	}

	private void UpdateSceneObj(){
		// The shop market is loaded only once flag 18 is unlocked.
		if(CheckIfShowIcon(18)){
			MainScripts.playDataManage.company.LoadShopMarket(false);
		}
	}

	/// <summary>
	/// When locked, it shows the cue text that the button table links to the flag, then returns the
	/// lock result so callers can stop.
	/// </summary>
	public bool IsCanUseButton(ButtonFlag flag){
		bool canUse = CheckIfShowIcon((int)flag);
		if(!canUse){
			int cueId = MainScripts.GetDataBase.button[(int)flag].m_cueid;
			MainScripts.GetAnchor.GetComponent<NewsHandle>().PlayWindWorlds(MainScripts.GetDataBase.cues[cueId].m_text);
		}
		return canUse;
	}

	//按钮图标 解锁/置灰
	public void SetBtnIconState(Transform btn,bool isActive){
		// Locked buttons use the sprite name with "_0" appended. For example, "icon1089" becomes
		// "icon1089_0" and back again. Replace removes every "_0" in the name, so a name such as
		// "btn_01" becomes "btn1". Unlocking ActivityBtn also turns on its effect; locking does
		// not hide it.
		string spriteName = string.Empty;
		UISprite bgSprite = btn.FindChild("bg").GetComponent<UISprite>();
		if(isActive){
			spriteName = bgSprite.spriteName.Replace("_0",string.Empty);
		}else{
			spriteName = bgSprite.spriteName.Replace("_0",string.Empty) + "_0";
		}
		bgSprite.spriteName = spriteName;
		if(btn.name.Equals("ActivityBtn") && isActive){
			btn.FindChild("activityEffect").gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Despite the name, this does not move anything. It sets each bottom button to unlocked or
	/// greyed by its paired flag, so the name and flag arrays must stay aligned.
	/// </summary>
	public void UpdateBottomBtnPos(){
		List<string> showBtns = new List<string>();
		for(int i=0;i < bottomBtnFlagArray.Length;i++){
			if(CheckIfShowIcon(bottomBtnFlagArray[i])){
				showBtns.Add(bottomStrArray[i]);
			}
		}
		Transform btnParent = m_mainPane.transform.FindChild("Buttom-Left-Btns/Btns");
		for(int i=0;i < bottomStrArray.Length;i++){
			Transform btn = btnParent.FindChild(bottomStrArray[i]);
			SetBtnIconState(btn,showBtns.Contains(bottomStrArray[i]));
		}
	}

	/// <summary>
	/// Same lock-state pass for the left buttons.
	/// </summary>
	public void UpdateLeftBtnPos(){
		List<string> showBtns = new List<string>();
		for(int i=0;i < leftBtnFlagArray.Length;i++){
			if(CheckIfShowIcon(leftBtnFlagArray[i])){
				showBtns.Add(leftStrArray[i]);
			}
		}
		Transform btnParent = m_mainPane.transform.FindChild("Left-Btns");
		for(int i=0;i < leftStrArray.Length;i++){
			Transform btn = btnParent.FindChild(leftStrArray[i]);
			SetBtnIconState(btn,showBtns.Contains(leftStrArray[i]));
		}
	}

	/// <summary>
	/// Same lock-state pass for the right buttons.
	/// </summary>
	private void UpdateRightBtnPos(){
		List<string> showBtns = new List<string>();
		for(int i=0;i < rightBtnFlagArray.Length;i++){
			if(CheckIfShowIcon(rightBtnFlagArray[i])){
				showBtns.Add(rightStrArray[i]);
			}
		}
		Transform btnParent = m_mainPane.transform.FindChild("Right-Btns");
		for(int i=0;i < rightStrArray.Length;i++){
			Transform btn = btnParent.FindChild(rightStrArray[i]);
			SetBtnIconState(btn,showBtns.Contains(rightStrArray[i]));
		}
	}

	/// <summary>
	/// Same lock-state pass for the bottom-right research button.
	/// </summary>
	private void UpdateRightBottomBtnPos(){
		List<string> showBtns = new List<string>();
		for(int i=0;i < rightBottomBtnFlagArray.Length;i++){
			if(CheckIfShowIcon(rightBottomBtnFlagArray[i])){
				showBtns.Add(rightBottomStrArray[i]);
			}
		}
		Transform btnParent = m_mainPane.transform.FindChild("Buttom-Right-Btns");
		for(int i=0;i < rightBottomStrArray.Length;i++){
			Transform btn = btnParent.FindChild(rightBottomStrArray[i]);
			SetBtnIconState(btn,showBtns.Contains(rightBottomStrArray[i]));
		}
	}

	//按钮所在区域 1:底部 2:左侧 3:右侧 0:没有
	private int retrunBtnPosType(string btnName){
		// Searches bottom, then left, then right, and returns the first match. The names are
		// unique across the three arrays, and any other name, including researchBtn, gives 0.
		foreach(string bottomName in bottomStrArray){
			if(bottomName.Equals(btnName)){
				return 1;
			}
		}
		foreach(string leftName in leftStrArray){
			if(leftName.Equals(btnName)){
				return 2;
			}
		}
		foreach(string rightName in rightStrArray){
			if(rightName.Equals(btnName)){
				return 3;
			}
		}
		return 0;
	}

	public void UnlockBtn(Transform tran){
		SetBtnIconState(tran,true);
	}

	/// <summary>
	/// Places a button in the slot matching its index among the currently unlocked buttons of its
	/// area, in declaration order. For example, with recruitBtn, outsourcingBtn and friendBtn
	/// unlocked, friendBtn is index 2 and goes to (−123, 45, 0). A locked button, or one past the
	/// last slot, is not moved.
	/// </summary>
	public void MoveBtnNew(string btnName){
		int posType = retrunBtnPosType(btnName);
		string[] strArray = null;
		Vector3[] posArray = null;
		int[] flagArray = null;
		switch(posType){
			case 1:
				strArray = bottomStrArray;
				flagArray = bottomBtnFlagArray;
				posArray = bottomPosArray;
				break;
			case 2:
				strArray = leftStrArray;
				flagArray = leftBtnFlagArray;
				posArray = leftPosArray;
				break;
			case 3:
				strArray = rightStrArray;
				flagArray = rightBtnFlagArray;
				posArray = rightPosArray;
				break;
		}
		// Checked after the switch, so unknown names are only logged and the arrays stay null.
		if(posType == 0){
			Debug.LogError("没有这个按钮" + btnName);
			return;
		}
		List<string> showBtns = new List<string>();
		for(int i=0;i < flagArray.Length;i++){
			if(CheckIfShowIcon(flagArray[i])){
				showBtns.Add(strArray[i]);
			}
		}
		Transform btnParent = null;
		switch(posType){
			case 1:
				btnParent = m_mainPane.transform.FindChild("Buttom-Left-Btns/Btns");
				break;
			case 2:
				btnParent = m_mainPane.transform.FindChild("Left-Btns");
				break;
			case 3:
				btnParent = m_mainPane.transform.FindChild("Right-Btns");
				break;
		}
		for(int i=0;i < showBtns.Count;i++){
			if(showBtns[i].Equals(btnName)){
				Transform btn = btnParent.FindChild(showBtns[i]);
				if(i < posArray.Length)
					btn.localPosition = posArray[i];
				return;
			}
		}
	}

	/// <summary>
	/// Lays out an area as if btnName were already unlocked. Every other listed button tweens over
	/// 1 s to its slot, while the named button itself is not moved. For example, adding decisionBtn
	/// with recruitBtn and friendBtn unlocked sends recruitBtn to slot 0 and friendBtn to slot 2.
	/// </summary>
	public void AddBtnNewBtn(string btnName){
		int posType = retrunBtnPosType(btnName);
		string[] strArray = null;
		Vector3[] posArray = null;
		int[] flagArray = null;
		switch(posType){
			case 1:
				strArray = bottomStrArray;
				flagArray = bottomBtnFlagArray;
				posArray = bottomPosArray;
				break;
			case 2:
				strArray = leftStrArray;
				flagArray = leftBtnFlagArray;
				posArray = leftPosArray;
				break;
			case 3:
				strArray = rightStrArray;
				flagArray = rightBtnFlagArray;
				posArray = rightPosArray;
				break;
		}
		if(posType == 0){
			Debug.LogError("没有这个按钮" + btnName);
			return;
		}
		List<string> showBtns = new List<string>();
		for(int i=0;i < flagArray.Length;i++){
			if(CheckIfShowIcon(flagArray[i]) || strArray[i].Equals(btnName)){
				showBtns.Add(strArray[i]);
			}
		}
		Transform btnParent = null;
		switch(posType){
			case 1:
				btnParent = m_mainPane.transform.FindChild("Buttom-Left-Btns/Btns");
				break;
			case 2:
				btnParent = m_mainPane.transform.FindChild("Left-Btns");
				break;
			case 3:
				btnParent = m_mainPane.transform.FindChild("Right-Btns");
				break;
		}
		for(int i=0;i < showBtns.Count;i++){
			Transform btn = btnParent.FindChild(showBtns[i]);
			// Buttons beyond the available slots keep their current position.
			if(!showBtns[i].Equals(btnName) && i < posArray.Length){
				TweenPosition.Begin(btn.gameObject,1f,posArray[i]);
			}
		}
	}
}
