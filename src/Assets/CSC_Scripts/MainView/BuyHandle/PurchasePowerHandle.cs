/*
 * Drives a window for buying power points and unlocking extra power slots. Opening the window
 * loads the panel, from a resource path in the editor or from an asset bundle otherwise.
 * initPurchaseView then builds one item per owned or unlockable slot and marks each as usable,
 * buyable or locked. Clicking an item or button opens a confirm panel that works out the jewel
 * cost; confirming writes buyType and buyNum into the shared powerPurchase_Write packet and sends
 * it. Server replies come back through BuyPowerReturn and PowerInfoChangeReturn, which play
 * effects on the filled slots and rebuild the view from the shared counters myPowerNum,
 * canUsePowerNum and canLockNum.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PurchasePowerHandle : MonoBehaviour
{
	/// <summary>
	/// Slot cap. Once myPowerNum reaches it, the unlock button is disabled; CanClickBuyBtns also
	/// uses it as its loop bound.
	/// </summary>
	private static int POWER_MAX_NUM = 6;
	/// <summary>
	/// Horizontal spacing in local units between slot items, which are laid out six per row.
	/// </summary>
	private static int POWER_GAP_X = 122;
	private static int BUY_POWER_NEED_JEWEL = 5;			//需要钻石购买体力的数值
	/// <summary>
	/// Price of the next unlock depends on how many locks remain: 3 left costs 20, 2 left costs 50,
	/// 1 left costs 100 (index 3 - remaining locks).
	/// </summary>
	private static int[] CLEAR_LOCK_POWER_NEED_JEWEL =new int[]{20,50,100};
								
	private GameObject m_PurchasePowerPane = null;
	
	private int leftTime;
	/// <summary>
	/// Slot items cloned from the plowerItem template; index i is slot i. Items are reused across
	/// refreshes and destroyed when the window closes.
	/// </summary>
	List<GameObject> m_ClearList = null;
	
	/// <summary>
	/// Taken lazily from ClientSocketData the first time it is needed, then kept.
	/// </summary>
	private Company_Data.CompanyPowerInfo_Read companyPowerInfo_Read = null;
	private GameObject buyPowerEff = null;
	private GameObject buyPoolEff = null;
	
	
	/// <summary>
	/// Starts at 4 but is overwritten from server data in PowerInfoChangeReturn and
	/// initPurchaseView.
	/// </summary>
	private int myPowerNum = 4;				//我拥有的总体力数量（包括已探索出来的和当前能用的和加锁的体力值数量，当前才是能用的）
	private int canUsePowerNum = 3;			//能使用的体力值，默认3
	private int canLockNum = 3;				//默认还有3个锁
	
	void Start()
	{
	}
	
	void Update()
	{
		
	}
	
	/// <summary>
	/// Copies the slot count and countdown from the server packet, pushes the countdown to the main
	/// view, then rebuilds the slots.
	/// </summary>
	public void PowerInfoChangeReturn()
	{
		myPowerNum = ClientSocketData.companyData.companyPowerInfo_Read.m_powerNum;
		leftTime = ClientSocketData.companyData.companyPowerInfo_Read.m_leftTime;
		
		MainScripts.GetAnchor.GetComponent<MainViewHandle>().updatePowerLeftTime(leftTime);
		
		initPurchaseView();
	}
	
	public void BuyPowerReturn()
	{
		// Only a result of 0 plays effects and schedules a refresh; any other result leaves the
		// view unchanged.
		if(ClientSocketData.companyData.powerPurchase_Read.result == 0)
		{
			if(companyPowerInfo_Read == null)
			{
				companyPowerInfo_Read = ClientSocketData.companyData.companyPowerInfo_Read;
			}
			
			// buyType is read back from the outgoing packet, so it reflects the last request sent
			// by questBuyPowerHandle.
			if(ClientSocketData.companyData.powerPurchase_Write.buyType == 0)//买体力
			{
				StartCoroutine(LoadBuyPowerEffect());
				//umeng统计
				Umeng.Analytics.Event("button13");
				//GA统计
				Umeng.GA.Buy("2009", ClientSocketData.companyData.powerPurchase_Write.buyNum, (double)BUY_POWER_NEED_JEWEL * ClientSocketData.companyData.powerPurchase_Write.buyNum);
			}
			else if(ClientSocketData.companyData.powerPurchase_Write.buyType == 1)//解锁体力条
			{
				StartCoroutine(LoadBuyPoolEffect());
				//umeng统计
				Umeng.Analytics.Event("button14"); 
				//GA统计
				Umeng.GA.Buy("2010", ClientSocketData.companyData.powerPurchase_Write.buyNum, needMoney);
			}
			
			// Invoke finds the method by its string name, so renaming initPurchaseView would
			// silently stop this delayed rebuild.
			Invoke("initPurchaseView",0.5f);
		}
	}
	
	//播放buyPower特效
	IEnumerator LoadBuyPowerEffect()
	{
		if(m_PurchasePowerPane != null)
		{
			yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", "effect1007",Resource_Type.Resource_Effect));
			
			int curNum = ClientSocketData.companyData.powerPurchase_Write.buyNum;
			// The purchased points fill the last curNum usable slots, at indices nowPower - curNum
			// up to nowPower - 1. Example: energy is 5 after buying 2, so slots 3 and 4 get the
			// effect.
			int nowPower = (int)MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyEnergy];

			for(short i = 0; i < curNum; i++)
			{
				if(m_ClearList[nowPower - curNum + i] != null)
				{
					buyPowerEff = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1007", m_PurchasePowerPane.transform.Find("contents/items"), Resource_Type.Resource_Effect, true);
					buyPowerEff.transform.localPosition = new Vector3(m_ClearList[nowPower - curNum + i].transform.localPosition.x + 59f,m_ClearList[nowPower - curNum + i].transform.localPosition.y,0f);
				}
			}
		}
	}
	
	//播放buyPool特效
	IEnumerator LoadBuyPoolEffect()
	{
		if(m_PurchasePowerPane != null)
		{
			yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", "effect1006",Resource_Type.Resource_Effect));
			
			int curNum = ClientSocketData.companyData.powerPurchase_Write.buyNum;
			// For unlocks the new slots sit just below the updated slot count. Example: m_powerNum
			// is 5 after unlocking 2, so slots 3 and 4 get the effect.
			int nowPower = ClientSocketData.companyData.companyPowerInfo_Read.m_powerNum;
			for(short i = 0; i < curNum; i++)
			{
				if(m_ClearList[nowPower - curNum + i] != null)
				{
					buyPoolEff = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1006", m_PurchasePowerPane.transform.Find("contents/items"), Resource_Type.Resource_Effect, true);
					buyPoolEff.transform.localPosition = new Vector3(m_ClearList[nowPower - curNum + i].transform.localPosition.x + 62f,m_ClearList[nowPower - curNum + i].transform.localPosition.y + 1f,0f);
				}
			}
		}
	}
	
	/// <summary>
	/// Does nothing while the window is already open.
	/// </summary>
	public void OpenPurchasePowerHandle()
	{
		if (m_PurchasePowerPane == null)
		{
			if (MainScripts.isEditor) 
			{
				OpenPurchasePower_editor();
			}
			else
			{
				StartCoroutine(OpenPurchasePower_Ie());
			}
		}
	}
	
	void OpenPurchasePower_editor()
	{
		LoadingResourceType.GetResourceLoad(out m_PurchasePowerPane, "Windows/PurchaseRelated/PurchasePowerPanel", MainScripts.GetAnchor.transform, true);
		initPurchaseView();
	}
	
	IEnumerator OpenPurchasePower_Ie()
	{
		if(m_PurchasePowerPane == null)
		{
			yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty, "PurchasePowerPanel",Resource_Type.Resource_Windows));
			m_PurchasePowerPane = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("PurchasePowerPanel", MainScripts.GetAnchor.transform, Resource_Type.Resource_Windows, true);
		}
		
		initPurchaseView();
	}
	
	/// <summary>
	/// Adds up the physical limit of every type-5 reward whose subid matches the rewId of a
	/// recharge entry in state 2. Example: two such entries whose rewards each give 1 add 2
	/// unlockable slots. A null list yields 0.
	/// </summary>
	int AddPowerNumByRecharge()
	{
		int addPowerNum = 0;
		
		List<Welfare_Data.RechargeState> rechargeStateList = ClientSocketData.welfare_Data.rechargeInfo_Read.rechargeStateList;
		if(rechargeStateList == null)
		{
			return 0;
		}
		
		for(int i = 0; i < rechargeStateList.Count ; i++)
		{
			//领取
			if(rechargeStateList[i].state == 2)
			{
				// Every reward template is scanned for each matching entry, so a template that
				// matches several entries counts once per entry.
				foreach(BaseRewardTemplate rewardTmp in MainScripts.GetDataBase.reward.Values)
				{
					if(rewardTmp.m_type == 5 && rewardTmp.m_subid == rechargeStateList[i].rewId)
					{
						if(rewardTmp.m_physicallimit > 0)
						{
							addPowerNum = addPowerNum + rewardTmp.m_physicallimit;
						}
					}
				}
			}
			
		}
		
		return addPowerNum;
	}

	void initPurchaseView()
	{
		// Computed even while the panel is closed, so canLockNum stays current for the click
		// handlers. Example: 4 owned slots plus a recharge bonus of 1 gives 6 - 4 + 1 = 3 locked
		// slots.
		canLockNum = 6 - myPowerNum + AddPowerNumByRecharge();
		
		if(m_PurchasePowerPane != null)
		{
			if(companyPowerInfo_Read == null)
			{
				companyPowerInfo_Read = ClientSocketData.companyData.companyPowerInfo_Read;
			}
			
			// The usable count comes from the current energy resource, not from the power packet.
			canUsePowerNum = (int)MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyEnergy];
			myPowerNum = companyPowerInfo_Read.m_powerNum;	
			// Recomputed because myPowerNum was just refreshed from the packet on the line above.
			canLockNum = 6 - myPowerNum + AddPowerNumByRecharge();
			
			//已经最大数
			if(myPowerNum >= POWER_MAX_NUM)
			{
				m_PurchasePowerPane.transform.Find("contents/clearLockBtn").GetComponent<BoxCollider>().enabled = false;
				m_PurchasePowerPane.transform.Find("contents/clearLockBtn").GetComponent<UISprite>().spriteName = "g_Button2";
			}
			else
			{
				m_PurchasePowerPane.transform.Find("contents/clearLockBtn").GetComponent<BoxCollider>().enabled = true;
				m_PurchasePowerPane.transform.Find("contents/clearLockBtn").GetComponent<UISprite>().spriteName = "g_Button1";
			}
								
			// When energy already fills every owned slot, there is nothing left to buy.
			if(canUsePowerNum >= myPowerNum)//没有锁了
			{
				m_PurchasePowerPane.transform.Find("contents/buyPowerBtn").GetComponent<BoxCollider>().enabled = false;
				m_PurchasePowerPane.transform.Find("contents/buyPowerBtn").GetComponent<UISprite>().spriteName = "g_Button2";
			}
			else
			{
				m_PurchasePowerPane.transform.Find("contents/buyPowerBtn").GetComponent<UISprite>().spriteName = "g_Button3";
				m_PurchasePowerPane.transform.Find("contents/buyPowerBtn").GetComponent<BoxCollider>().enabled = true;
			}
			
			GameObject plowerItem = m_PurchasePowerPane.transform.Find("contents/items/plowerItem").gameObject;
			
			if(m_ClearList == null)
			{
				m_ClearList = new List<GameObject>();
			}		
			
			GameObject item = null;
			// The list only grows. Existing items are restyled; items past max keep whatever look
			// they had before.
			for (int i = 0, max = myPowerNum + canLockNum ; i < max; i++)
			{
				if (i < m_ClearList.Count)
				{
					item = m_ClearList[i];
				}
				else
				{
					item = Instantiate(plowerItem) as GameObject;
					item.transform.parent = plowerItem.transform.parent;
					item.SetActive(true);
					// Places six items per row: x = (i % 6) * 122 and y = 42 - 120 * (i / 6).
					// Example: i = 7 gives (122, -78).
					item.transform.localPosition = new Vector3(0 + i % 6 * POWER_GAP_X, i / 6 * -120 + 42, 0);
					item.transform.localScale =Vector3.one;
					item.name = "体力"+i;
					m_ClearList.Add(item);
				}

				// Each slot gets one of three states: usable (below canUsePowerNum), owned but
				// empty and buyable, or locked.
				if(i < myPowerNum)//未锁的状态   4个
				{
					if(i >= canUsePowerNum)
					{
						item.GetComponent<UISprite>().spriteName = "t_Physical_not";
						item.transform.GetComponent<UIGameButtonMessage>().functionName = "PurchasePowerBtnClick";
						item.transform.GetComponent<BoxCollider>().enabled = true;
					}
					else
					{
						item.GetComponent<UISprite>().spriteName = "z_Physical";
						item.transform.GetComponent<BoxCollider>().enabled = false;
					}
				}
				else//锁的状态   剩余
				{
					item.GetComponent<UISprite>().spriteName = "t_lock";
					item.transform.GetComponent<UIGameButtonMessage>().functionName = "ClearLockBtnClick";
					item.transform.GetComponent<BoxCollider>().enabled = true;
				}
				// The index is one-based because the click handlers read an index of 0 as a
				// request for a single point or unlock.
				item.transform.GetComponent<UIGameButtonMessage>().index = i + 1;
			}
			
			UpdateVipTips();
		}
	}
	
	/// <summary>
	/// VIP level 2 or higher shows the second tip; any lower level shows the first.
	/// </summary>
	void UpdateVipTips()
	{
		int vipLevle = MainScripts.GetAnchor.GetComponent<VipHandle>().VipLevle();
		if(vipLevle  >= 3)
		{
			m_PurchasePowerPane.transform.FindChild("contents/vipTips/vipTips1").gameObject.SetActive(false);
			m_PurchasePowerPane.transform.FindChild("contents/vipTips/vipTips2").gameObject.SetActive(true);
		}
		else if(vipLevle == 2)
		{
			m_PurchasePowerPane.transform.FindChild("contents/vipTips/vipTips1").gameObject.SetActive(false);
			m_PurchasePowerPane.transform.FindChild("contents/vipTips/vipTips2").gameObject.SetActive(true);
		}
		else
		{
			m_PurchasePowerPane.transform.FindChild("contents/vipTips/vipTips1").gameObject.SetActive(true);
			m_PurchasePowerPane.transform.FindChild("contents/vipTips/vipTips2").gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Repaints existing items with their own sprite names without touching colliders or click
	/// handlers.
	/// </summary>
	void freshPurchaseView()//刷新购买界面
	{
		for(int i = 0; i < m_ClearList.Count;i++)
		{
			if(i < myPowerNum)//未锁的状态   4个
			{
				if(i >= canUsePowerNum)
				{
					m_ClearList[i].transform.GetComponent<UISprite>().spriteName = "powerLackIcon";
				}
				else
				{
					m_ClearList[i].transform.GetComponent<UISprite>().spriteName = "z_Physical";
				}
			}
			else//锁的状态   剩余
			{
				m_ClearList[i].transform.GetComponent<UISprite>().spriteName = "lockIcon";
			}
		}
	}
	
	int curPurchaseNum = 0;
	/// <summary>
	/// Buys enough points to fill up to the clicked slot. Example: 3 usable slots and a click on
	/// index 6 buys 3 points.
	/// </summary>
	void PurchasePowerBtnClick(int idx)
	{
		if(idx == 0)
		{
			curPurchaseNum = 1;
		}
		else
		{
			curPurchaseNum = idx - canUsePowerNum;
		}
		// Clicking an already usable slot gives zero or less, which only logs an error.
		if(curPurchaseNum > 0)
		{
			if (MainScripts.isEditor) 
			{
				OpenIfBuyPowerPanel_editor();
			}
			else
			{
				StartCoroutine(OpenIfBuyPowerPanel_Ie());
			}
		}else{
			Debug.LogError("体力够多了，不能买了canUsePowerNum：" + canUsePowerNum);
		}
	}
	
	GameObject m_IfPurchasePowerPane = null;

	void OpenIfBuyPowerPanel_editor()
	{
		if (m_IfPurchasePowerPane == null)
		{
			LoadingResourceType.GetResourceLoad(out m_IfPurchasePowerPane, "Windows/PurchaseRelated/IfBuyPowerPanel", MainScripts.GetAnchor.transform, true);
		}
		InitIfBuyPowerPanelData();
	}
	
	IEnumerator OpenIfBuyPowerPanel_Ie()
	{
		if(m_IfPurchasePowerPane == null)
		{
			yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty, "IfBuyPowerPanel",Resource_Type.Resource_Windows));
			m_IfPurchasePowerPane = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("IfBuyPowerPanel", MainScripts.GetAnchor.transform, Resource_Type.Resource_Windows, true);
		}
		
		InitIfBuyPowerPanelData();
	}
	
	void InitIfBuyPowerPanelData()
	{
		if(m_IfPurchasePowerPane != null)
		{
			// Example: 2 points shows a cost of X10.
			m_IfPurchasePowerPane.transform.Find("contents/powerNum").GetComponent<UILabel>().text = "X" + BUY_POWER_NEED_JEWEL * curPurchaseNum + "快速补充" + curPurchaseNum + "点体力";
		}
	}
	
	/// <summary>
	/// Sends a buyType 0 request and closes the confirm panel; the reply arrives in BuyPowerReturn.
	/// </summary>
	void PurchasePowerOkBtnClick()
	{
		questBuyPowerHandle(0, curPurchaseNum);
		PurchasePowerCloseBtnClick();
	}
	
	void PurchasePowerCloseBtnClick()
	{
		LoadingResourceType.DestoryObject(m_IfPurchasePowerPane);
		m_IfPurchasePowerPane = null;
	}
	
	/// <summary>
	/// Toggles the slot colliders from canUsePowerNum up to POWER_MAX_NUM, which requires
	/// m_ClearList to hold at least six items. Re-enabling restores each button only when the same
	/// condition initPurchaseView uses still holds.
	/// </summary>
	void CanClickBuyBtns(bool isCan)
	{
		if(m_PurchasePowerPane != null)
		{
			for(int i = canUsePowerNum ; i < POWER_MAX_NUM; i ++)
			{
				m_ClearList[i].transform.GetComponent<BoxCollider>().enabled = isCan;
			}
			
			if(isCan == true)
			{
				if(myPowerNum < POWER_MAX_NUM)
				{
					m_PurchasePowerPane.transform.Find("contents/clearLockBtn").GetComponent<BoxCollider>().enabled = isCan;
				}
				
				if( canUsePowerNum < myPowerNum )
				{
					m_PurchasePowerPane.transform.Find("contents/buyPowerBtn").GetComponent<BoxCollider>().enabled = isCan;
				}
			}
			else
			{
				m_PurchasePowerPane.transform.Find("contents/clearLockBtn").GetComponent<BoxCollider>().enabled = isCan; 
				m_PurchasePowerPane.transform.Find("contents/buyPowerBtn").GetComponent<BoxCollider>().enabled = isCan;
			}
		}
	}
	
	int curClearLockNum = 0;
	/// <summary>
	/// The count is the number of locked slots up to the clicked one. Example: 4 owned slots and a
	/// click on index 6 unlocks 2.
	/// </summary>
	void ClearLockBtnClick(int idx)
	{
		if(idx == 0)
		{
			curClearLockNum = 1;
		}
		else
		{
			curClearLockNum = idx - myPowerNum;
		}
		if(curClearLockNum > 0)
		{
			// A second click does nothing while a confirm panel is already open.
			if (m_ClearLockPane == null)
			{
				if (MainScripts.isEditor) 
				{
					OpenIfClearLockPower_editor();
				}
				else
				{
					StartCoroutine(OpenIfClearLockPower_Ie());
				}
			}
		}else{
			Debug.LogError("体力不能解锁了，够多了myPowerNum：" + myPowerNum);
		}
	}
	
	GameObject m_ClearLockPane = null;
	int needMoney = 0;
	
	void OpenIfClearLockPower_editor()
	{
		LoadingResourceType.GetResourceLoad(out m_ClearLockPane, "Windows/PurchaseRelated/IfClearLockPowerPanel", MainScripts.GetAnchor.transform, true);
		InitIfClearLockPowerData();
	}
	
	IEnumerator OpenIfClearLockPower_Ie()
	{
		if(m_ClearLockPane == null)
		{
			yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty, "IfClearLockPowerPanel",Resource_Type.Resource_Windows));
			m_ClearLockPane = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("IfClearLockPowerPanel", MainScripts.GetAnchor.transform, Resource_Type.Resource_Windows, true);
		}
		
		InitIfClearLockPowerData();
	}
	
	void InitIfClearLockPowerData()
	{
		needMoney = 0;
		
		for(int i = 0; i < curClearLockNum; i++)
		{
			// Example: 4 owned slots, 2 locks left and 2 to unlock gives index 1 (50) then index 2
			// (100), for a total of 150.
			if(myPowerNum + i - 3 >= 0 && canLockNum > 0)
			{
				needMoney  = needMoney + CLEAR_LOCK_POWER_NEED_JEWEL[(3 - (canLockNum - i))];	
			}
			else
			{
				Debug.LogError("myPowerNum:" + myPowerNum + "i:" + i + "(myPowerNum + i - 3):" + (3 - (canLockNum - i)));
			}
		}
		
		m_ClearLockPane.transform.Find("contents/moneyTxt2").GetComponent<UILabel>().text = "X " + needMoney + "解锁" + curClearLockNum + "个体力槽？"; 
	}
	
	/// <summary>
	/// Fills the shared write packet and sends it. BuyPowerReturn later reads these same fields, so
	/// they must not change before the reply arrives.
	/// </summary>
	void questBuyPowerHandle(byte type, int num)
	{
		ClientSocketData.companyData.powerPurchase_Write.buyType = type;
		ClientSocketData.companyData.powerPurchase_Write.buyNum = (short)num;
		ClientSocketData.companyData.powerPurchase_Write.send();
	}
	
	void ClearLockBtnOkClick()
	{
		// Compares the CompanyMasonry resource with needMoney. On a shortfall it shows a tip
		// window whose confirm calls openPurchaseJewelInPower by name.
		if(MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyMasonry] >= needMoney)
		{
			questBuyPowerHandle(1, curClearLockNum);
			ClearLockBtnCloseClick();
		}
		else
		{
			//需要铜币，弹出对话框
			MainScripts.GetAnchor.GetComponent<NewsHandle>().ShowChooseTipWindow(MainScripts.GetDataBase.cues[10070].m_text,"openPurchaseJewelInPower", TipClickOk_Type.type_none, "资源不足", string.Empty);
		}
	}
	
	//打开钻石界面
	void openPurchaseJewelInPower()
	{
		MainScripts.GetAnchor.GetComponent<PurchaseJewelHandle>().OpenPurchaseJewelHandle();//打开购买钻石界面
		// Looks up the panel by name, so it must be a direct child of the anchor called
		// PurchaseJewelPanel.
		MainScripts.GetAnchor.transform.FindChild("PurchaseJewelPanel").GetComponent<UIPanel>().depth = 13;
	}
	
	/// <summary>
	/// ClearLockBtnClick opens a new confirm panel only when m_ClearLockPane is null, so nulling it
	/// here is what allows the panel to be reopened.
	/// </summary>
	void ClearLockBtnCloseClick()
	{
		curClearLockNum = 0;
		LoadingResourceType.DestoryObject(m_ClearLockPane);
		m_ClearLockPane = null;
	}
	
	/// <summary>
	/// Destroys the slot items and empties the list, so the next initPurchaseView clones fresh
	/// items from the newly loaded panel's template.
	/// </summary>
	public void PurchasePowerPanelCloseClick()
	{
		if(m_ClearList != null)
		{
			foreach (GameObject e in m_ClearList) // destory end items
			{
				Destroy(e);
			}
			m_ClearList.Clear();
		}
		LoadingResourceType.DestoryObject(m_PurchasePowerPane);
		m_PurchasePowerPane = null;
	}
}
