/*
 * Drives the outsourcing window: it lists the available jobs, starts one through the server, plays
 * the staff work session on a bottom progress panel, and reports completion so the list reopens
 * with the finished row. The flow is OpenOutSourcing → LoadOutSourcingList (rows built from
 * outSourcingList) → OutSourcingStart → server reply OutSourcingStartHandle → ShowOutSourcingDown
 * → StartWorkToOutSourcing. The per-staff coroutines then fill nowVaule toward maxVaule, and once
 * all three tracks are full HideOutSourcingDown sends the completion request and reopens the list.
 * Refreshing the list follows ShowRefreshPanel → SendRefreshEvent → RefreshHandle, which rewrites
 * the cached server list and rebuilds the rows.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIOutsourcing : MonoBehaviour
{	
	/// <summary>
	/// Local copy of the server job list; UpdateOutSourcingList must fill it before
	/// LoadOutSourcingList or OutSourcingStart reads it.
	/// </summary>
	private List<OutSourcingType> outSourcingList;	//接外包记录列表
	private int intervalTime = 2;
	/// <summary>
	/// False only while a work session runs; each coroutine that sees all tracks full checks and
	/// sets it, so HideOutSourcingDown starts once per session.
	/// </summary>
	public bool isEnd = true;
	/// <summary>
	/// List window, created lazily by OpenOutSourcing and destroyed by CloseOutSourcing.
	/// </summary>
	private GameObject m_outScourcingPanel;
	private bool workFlag = false;		//外包操作标记
	/// <summary>
	/// Set when a start request is sent and overwritten by the id in the start reply; the work
	/// session, the completion request and the row lookup in OutSourcingCompleteHandle all read it.
	/// </summary>
	private int	outSourcingId;				//正在接的外包的Id
	private GameObject OutSourcingTop;
	private GameObject OutSourcingDown;
	/// <summary>
	/// Progress per track: index 0 is Fun/Designer, 1 is Art/Artist, 2 is Stability/Programmer;
	/// maxVaule holds the targets parsed in ShowOutSourcingDown.
	/// </summary>
	private int[] nowVaule;
	private int[] maxVaule;
	private int allCount;
	/// <summary>
	/// Diamond cost remembered when the confirm dialog opens, so RefreshHandle can report it to
	/// analytics.
	/// </summary>
	private int updateCost;			//刷新所用钻石
	
	public IEnumerator OpenOutSourcing()
	{
		ToolSet.RestoreSpeen();
		
		// The panel is built only once and reused while it exists; the editor loads it from
		// Resources, other builds first wait for the bundle download and then instantiate it.
		if(m_outScourcingPanel == null)
		{
			if(MainScripts.isEditor)
			{
				LoadingResourceType.GetResourceLoad(out m_outScourcingPanel,"Windows/outSourcing/outScourcingPanel",MainScripts.GetAnchor.transform,true);
			}else{
				yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty,"outScourcingPanel",Resource_Type.Resource_Windows));
				m_outScourcingPanel=MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("outScourcingPanel",MainScripts.GetAnchor.transform,Resource_Type.Resource_Windows, true);
			}
		}
		
		// The mask shown here is hidden again by CloseOutSourcing.
		MainScripts.GetAnchor.GetComponent<MainViewHandle>().ShowMask();
		
		//读取外包列单
		StartCoroutine(LoadOutSourcingList());
	}
	
	/// <summary>
	/// 读取外包列表
	/// </summary>
	/// <returns>The out sourcing list.</returns>
	IEnumerator LoadOutSourcingList()
	{
		//计算刷新时间
		System.DateTime nowTime = System.DateTime.Now;
		// The next refresh hour is the next of 12, 18 or 0: at 15:00 the label shows 18, and at
		// 20:00 it shows 0.
		int hour = nowTime.Hour;
		int Uptime=0;
		if(hour<12)
		{
			Uptime=12;
		}else if(hour<18){
			Uptime=18;
		}else{
			Uptime=0;
		}
		m_outScourcingPanel.transform.FindChild("time").GetComponent<UILabel>().text = "[004374]将于[963db7]"+Uptime+"[004374]点进行刷新，没完成的外包会被取消。";
		
		// A paid refresh costs five diamonds times one more than the refreshes already made: with
		// refreshNum 2 the button shows X15.
		int refresh = ClientSocketData.taskData.taskOutSourcing_Read.refreshNum+1;
		m_outScourcingPanel.transform.FindChild("refreshBtn/cost").GetComponent<UILabel>().text = "X" + refresh*5;
		
		//如果VIP等级>=2，有免费政策外包
		if(MainScripts.GetAnchor.GetComponent<VipHandle>().VipLevle() >= 2)
		{
			int freeRefresh = ClientSocketData.taskData.taskOutSourcing_Read.freeRefreshTime;
			// VIP level 2 and above gets three free refreshes; with freeRefreshTime 1 the free
			// button reads 2, and at 3 or more the paid button returns.
			int surFreeRefresh =  3 - freeRefresh;
			if(surFreeRefresh > 0)
			{
				m_outScourcingPanel.transform.FindChild("refreshBtn").gameObject.SetActive(false);
				m_outScourcingPanel.transform.FindChild("freeRefreshBtn").gameObject.SetActive(true);
				m_outScourcingPanel.transform.FindChild("freeRefreshBtn/Label").GetComponent<UILabel>().text = "免费刷新X"+surFreeRefresh;
			}else
			{
				m_outScourcingPanel.transform.FindChild("refreshBtn").gameObject.SetActive(true);
				m_outScourcingPanel.transform.FindChild("freeRefreshBtn").gameObject.SetActive(false);
			}
		}else
		{
			m_outScourcingPanel.transform.FindChild("refreshBtn").gameObject.SetActive(true);
			m_outScourcingPanel.transform.FindChild("freeRefreshBtn").gameObject.SetActive(false);
		}
		
		Transform outSourcingListPanel = m_outScourcingPanel.transform.FindChild("outSourcingList");
		
		// Destroy is deferred to the end of the frame, so removing children while iterating them
		// is allowed, and the old rows stay visible until then.
		foreach(Transform tran in outSourcingListPanel.transform)
		{
			Destroy(tran.gameObject);
		}
		
		GameObject item;
		// Only the prefab is fetched here; the loops below instantiate one copy per row.
		if(MainScripts.isEditor)
		{
			item = Resources.Load("Windows/outSourcing/outSourcingItem") as GameObject;
		}else{
			yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty,"outSourcingItem",Resource_Type.Resource_Windows));
			item = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().BundleObj("outSourcingItem",Resource_Type.Resource_Windows);
		}
		
		//可以接的外包列表
		int count = 0;
		// Two passes give the order: every job not in state 2 first, then the finished ones, with
		// count running across both passes so rows stack 105 units apart (three pending rows put
		// the first finished row at y -315).
		for(int i=0;i<outSourcingList.Count;i++)
		{
			//如果外包已经完成
			if(outSourcingList[i].state == 2)
			{
				continue;
			}
			
			GameObject outSourcingItem = (GameObject)Instantiate(item);
			outSourcingItem.transform.parent = outSourcingListPanel;
			outSourcingItem.name = "outSourcingItem" + count;
			outSourcingItem.transform.localScale = Vector3.one;
			// Rows are placed by hand, so each row's offset depends on count rather than on the
			// list index.
			outSourcingItem.transform.localPosition= new Vector3(0f,-105*count,0f);
			
			//绑定button事件
			outSourcingItem.transform.FindChild("bg").GetComponent<UIGameButtonMessage>().index = outSourcingList[i].Id;
			
			//显示公司名字
			BaseOutSourcingTemplate outSourcing = MainScripts.GetDataBase.outsourcing[outSourcingList[i].Id];
			outSourcingItem.transform.FindChild("companyName").GetComponent<UILabel>().text = outSourcing.m_company;
			
			//显示需求文本
			outSourcingItem.transform.FindChild("outSourcingInfo").GetComponent<UILabel>().text = outSourcing.m_description;
			
			//显示货币icon
			int lv= MainScripts.playDataManage.company.companyInfo.m_CompanyLevel;
			string resourceIcon = string.Empty;
			int resourceNum = 0;
			// Only the first positive reward is shown, in the order cash, diamond, power; cash is
			// multiplied by the company level, so 100 cash at level 3 shows 300, while diamonds
			// and power are shown as stored.
			if(outSourcing.m_cash > 0)
			{
				resourceIcon = "z_ico_gold";
				resourceNum = outSourcing.m_cash*lv;
			}else if(outSourcing.m_diamond > 0)
			{
				resourceIcon = "z_ico_Diamonds";
				resourceNum = outSourcing.m_diamond;
			}else if(outSourcing.m_power > 0)
			{
				resourceIcon = "z_ico_Physical";
				resourceNum = outSourcing.m_power;
			}
			outSourcingItem.transform.FindChild("res/resourceNum").GetComponent<UILabel>().text = CommonFunction.ResourceToStr(resourceNum);
			outSourcingItem.transform.FindChild("res/resourceIcon").GetComponent<UISprite>().spriteName = resourceIcon;
			
			//动态自适应长度大小
			float len1 = CommonFunction.StrToLenth(CommonFunction.ResourceToStr(resourceNum))*1.4f;
			// Centers the reward group from the text length: if StrToLenth returns 5 the width is
			// 7, and the group shifts by (7 - 36) / 2 = -14.5.
			float lendic = len1 - 36f;
			outSourcingItem.transform.FindChild("res").localPosition = new Vector3(lendic/2, 0f, 0);
			
			//自定义UIFlag，赋值外包任务Id
			outSourcingItem.GetComponent<UIFlag>().flag = outSourcingList[i].Id;
			
			count ++;
		}
		
		//已完成的外包列表
		for(int i=0;i<outSourcingList.Count;i++)
		{
			//如果外包未完成
			if(outSourcingList[i].state == 1)
			{
				// Every state other than 1 lands in this second pass and gets the finished mark.
				continue;
			}
			
			GameObject outSourcingItem = (GameObject)Instantiate(item);
			outSourcingItem.transform.parent = outSourcingListPanel;
			outSourcingItem.name = "outSourcingItem" + count;
			outSourcingItem.transform.localScale = Vector3.one;
			outSourcingItem.transform.localPosition= new Vector3(0f,-105*count,0f);
			
			//绑定button事件
			outSourcingItem.transform.FindChild("bg").GetComponent<UIGameButtonMessage>().index = outSourcingList[i].Id;
			
			//显示公司名字
			BaseOutSourcingTemplate outSourcing = MainScripts.GetDataBase.outsourcing[outSourcingList[i].Id];
			outSourcingItem.transform.FindChild("companyName").GetComponent<UILabel>().text = outSourcing.m_company;
			
			//显示需求文本
			outSourcingItem.transform.FindChild("outSourcingInfo").GetComponent<UILabel>().text = outSourcing.m_description;
			
			//已完成标志
			outSourcingItem.transform.FindChild("isFinish").gameObject.SetActive(true);
			
			//显示货币icon
			int lv= MainScripts.playDataManage.company.companyInfo.m_CompanyLevel;
			string resourceIcon = string.Empty;
			int resourceNum = 0;
			if(outSourcing.m_cash > 0)
			{
				resourceIcon = "gold";
				resourceNum = outSourcing.m_cash*lv;
			}else if(outSourcing.m_diamond > 0)
			{
				resourceIcon = "diamond";
				resourceNum = outSourcing.m_diamond;
			}else if(outSourcing.m_power > 0)
			{
				resourceIcon = "power";
				resourceNum = outSourcing.m_power;
			}
			outSourcingItem.transform.FindChild("res/resourceNum").GetComponent<UILabel>().text = CommonFunction.ResourceToStr(resourceNum);
			outSourcingItem.transform.FindChild("res/resourceIcon").GetComponent<UISprite>().spriteName = resourceIcon;
			
			//自定义UIFlag，赋值外包任务Id
			outSourcingItem.GetComponent<UIFlag>().flag = outSourcingList[i].Id;
			
			//动态自适应长度大小
			float len1 = CommonFunction.StrToLenth(CommonFunction.ResourceToStr(resourceNum))*1.4f;
			float lendic = len1 - 36f;
			outSourcingItem.transform.FindChild("res").localPosition = new Vector3(lendic/2, 0f, 0);
			
			count ++;
		}
	}
	
	//更新外包图标状态
	public void UpdateOutSourcingList()
	{
		//外包列表
		OutSourcingType[] outArray = ClientSocketData.taskData.taskOutSourcing_Read.outSourcingList;
		// A fresh list is built each time, so rows already built keep their own data until
		// LoadOutSourcingList runs again.
		outSourcingList = new List<OutSourcingType>();
		for(int i=0;i<outArray.Length;i++)
		{
			outSourcingList.Add(outArray[i]);
		}
		
		//更新外包消息Icon
		StartCoroutine(UpdateOutSourcingIcon(1f));
		
		
	}
	
	//外包完成操作（发送协议）
	private void OutSourcingComplete(int Id)
	{
		// The completion request only carries the job id; the reply is handled by
		// OutSourcingCompleteHandle.
		ClientSocketData.taskData.outSourcingCom_Write.taskID = Id;
		ClientSocketData.taskData.outSourcingCom_Write.Send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);
	}
	
	//外包开始操作（发送协议）
	private void OutSourcingStart(int Id)
	{
		//判断当前是否已经完成
		for(int i=0;i<outSourcingList.Count;i++)
		{
			//如果外包已经完成
			if(outSourcingList[i].Id == Id  && outSourcingList[i].state == 2)
			{
				//完成外包不能再进入场景了
				return ;
			}
		}
		
		// The id is stored before sending so the reply handlers and the work session know which
		// job is active.
		outSourcingId = Id;
		ClientSocketData.taskData.outSourcingStart_Write.taskID = Id;
		ClientSocketData.taskData.outSourcingStart_Write.Send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);
	}
	
	public void OutSourcingCompleteHandle()
	{
		Task_Data.OutSourcingCom_Read taskData = ClientSocketData.taskData.outSourcingCom_Read;
		
		// Any nonzero result leaves the list and its rows unchanged.
		if(taskData.result != 0)
		return;
		
		//找到对应外包成功的对象（当场景变换时会找不到，需要发包数据刷新数据）
		Transform outSourcingList = m_outScourcingPanel.transform.FindChild("outSourcingList");
		// Only the first row whose flag equals the active job id is animated; if no row matches,
		// nothing plays.
		int tmpId = this.outSourcingId;
		foreach(Transform child in outSourcingList.transform)
		{
			UIFlag flag = child.GetComponent<UIFlag>();
			if(flag != null && flag.flag == tmpId)
			{
				//播放外包完成特效
				StartCoroutine(PlayOutSourcingComplete(child, tmpId));
				break;
			}
		}
	}
	
	/// <summary>
	/// Marks the job finished locally, flies the reward icon to its counter on the main panel,
	/// refreshes resource display, then plays an effect and shows the finished mark, about 2.4
	/// seconds in all.
	/// </summary>
	IEnumerator PlayOutSourcingComplete(Transform tran, int completeId)
	{
		
		for(int i=0;i<outSourcingList.Count;i++)
		{
			if(outSourcingList[i].Id == completeId)
			{
				Debug.LogError(ClientSocketData.taskData.taskOutSourcing_Read.outSourcingList[i].state);
				// The state is changed here so the next list build puts this row in the finished
				// pass; the server state is read again only when the list is next loaded.
				outSourcingList[i].state = 2;		//先更新本地的状态（下一次初始化UI加载的时候才通过接口取外包完成状态）
				Debug.LogError(ClientSocketData.taskData.taskOutSourcing_Read.outSourcingList[i].state);
			}
		}
		
		//获取外包模板
		BaseOutSourcingTemplate outSourcing = MainScripts.GetDataBase.outsourcing[completeId];
		Transform mainPanel = MainScripts.GetAnchor.GetComponent<MainViewHandle>().m_mainPane.transform;
		Transform targetObj = null;
		int resourceType = 0;
		// The target button follows the same cash, diamond, power priority as the list rows; only
		// cash reports a bonus to the analytics service.
		if(outSourcing.m_cash > 0)
		{
			resourceType = 1;		//现金
			targetObj = mainPanel.FindChild("Top-Left-Btns/gold-btn");
			//友盟接口
			Umeng.GA.Bonus("1002", 1, outSourcing.m_cash,Umeng.GA.BonusSource.Source10);
		}else if(outSourcing.m_diamond > 0)
		{
			resourceType = 2;		//钻石
			targetObj = mainPanel.FindChild("Top-Right-Btns/jewel-btn");
		}else if(outSourcing.m_power > 0)
		{
			resourceType = 3;		//体力
			targetObj = mainPanel.FindChild("Top-Right-Btns/powerBtns");
		}
		Debug.Log("resourceType"+resourceType);
		//play资源飞行icon 动画
		StartCoroutine(MainScripts.GetScencRoot.GetComponent<ScencShow>().PlayCurvePos2(tran.FindChild("res/resourceIcon").gameObject, targetObj.gameObject));
		
		// The waits are timed to the icon flight, so the resource counters change roughly when the
		// icon arrives.
		yield return new WaitForSeconds(1.3f);
		//更新资源显示
		MainScripts.GetAnchor.GetComponent<MainViewHandle>().UpdateResourceInfo();
		
		yield return new WaitForSeconds(0.3f); // 播完资源飞行动画，等一下再播特效
		
		//如果提早关闭了外包界面，则直接退出
		if(tran == null)
		{
			yield break;
		}
		
		//play特效
		StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().LoadEffect("Effect/Object/","effect1024",tran.FindChild("effect"), true, true, false));
		
		yield return new WaitForSeconds(0.8f);
		
		//即刷新完成标志
		if(tran != null)
		{
			Transform isFinish = tran.FindChild("isFinish");
			if( isFinish != null)
			tran.FindChild("isFinish").gameObject.SetActive(true);
		}
	}
	
	public void OutSourcingStartHandle()
	{
		Task_Data.OutSourcingStart_Read taskData = ClientSocketData.taskData.outSourcingStart_Read;
		// On success the list window closes before the bottom work panel opens, and the active id
		// is taken from the reply.
		if(taskData.result == 0)
		{
			//关闭外包界面
			CloseOutSourcing();
			
			outSourcingId = taskData.id;
			
			//增加下方页面
			StartCoroutine(ShowOutSourcingDown ());
		}
	}
	
	IEnumerator ShowOutSourcingDown()
	{
		Transform mainPanel = MainScripts.GetAnchor.GetComponent<MainViewHandle>().m_mainPane.transform;
		//显示Down页面
		if( OutSourcingDown == null)
		{
			if(MainScripts.isEditor)
			{
				LoadingResourceType.GetResourceLoad(out OutSourcingDown,"Windows/outSourcing/OutSourcingDown",mainPanel,true);
			}else{
				yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty,"OutSourcingDown",Resource_Type.Resource_Windows));
				OutSourcingDown=MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("OutSourcingDown",mainPanel,Resource_Type.Resource_Windows, true);
			}
		}
		
		// The side and bottom button groups stay hidden for the whole session; HideOutSourcingDown
		// shows them again.
		mainPanel.FindChild("Left-Btns").gameObject.SetActive(false);
		mainPanel.FindChild("Buttom-Left-Btns").gameObject.SetActive(false);
		mainPanel.FindChild("Buttom-Right-Btns").gameObject.SetActive(false);
		mainPanel.FindChild("Right-Btns").gameObject.SetActive(false);
		
		
		//对进度控制的描述
		BaseOutSourcingTemplate outSourcing = MainScripts.GetDataBase.outsourcing[outSourcingId];
		// m_parameter must give at least three numbers, in the order Fun, Art, Stability; they
		// become the targets, and progress always starts at zero.
		int[] parameter = CommonFunction.StringToIntArray2(outSourcing.m_parameter);
		nowVaule = new int[]{0,0,0};
		maxVaule = new int[]{parameter[0],parameter[1],parameter[2]};
		
		OutSourcingDown.transform.FindChild("info").GetComponent<UILabel>().text = "【"+outSourcing.m_description+"】";
		
		OutSourcingDown.transform.FindChild("Fun/Value").GetComponent<UILabel>().text = 0+"/"+parameter[0];
		
		OutSourcingDown.transform.FindChild("Art/Value").GetComponent<UILabel>().text = 0+"/"+parameter[1];
		
		OutSourcingDown.transform.FindChild("Stability/Value").GetComponent<UILabel>().text = 0+"/"+parameter[2];

		//打开小游戏
		MainScripts.GetAnchor.GetComponent<CreateGameEventHandle>().MakeGameSpeenUpHandle();
		
		//添加工作PanUpdate过程
		StartCoroutine(PlayPanUpdate(outSourcing));
	}
	
	IEnumerator PlayPanUpdate(BaseOutSourcingTemplate outSourcing)
	{
		// The work starts at once; the two-second wait after it does not delay anything.
		StartWorkToOutSourcing();
		yield return new WaitForSeconds(2f);
	}
	
	/// <summary>
	/// Ends a finished session: restores game speed, sends staff out after one second, restores the
	/// main buttons, sends the completion request, removes the bottom panel and reopens the list.
	/// </summary>
	IEnumerator HideOutSourcingDown()
	{
		//关闭小游戏
		ToolSet.RestoreSpeen();
		
		yield return new WaitForSeconds(1);
		
		//关闭大汉堡包、点击策划动画
		StopWorkToOutSourcing();
		
		
		//打开左侧按钮区域

		Transform rightTop = MainScripts.GetAnchor.GetComponent<MainViewHandle>().m_mainPane.transform;
		rightTop.FindChild("Left-Btns").gameObject.SetActive(true);
		rightTop.FindChild("Buttom-Left-Btns").gameObject.SetActive(true);
		rightTop.FindChild("Buttom-Right-Btns").gameObject.SetActive(true);
		rightTop.FindChild("Right-Btns").gameObject.SetActive(true);
		
		
		//外包完成任务
		OutSourcingComplete(outSourcingId);
		//关项目页面，
		LoadingResourceType.DestoryObject(OutSourcingDown);
		
		//重新刷新外包页面
		StartCoroutine(OpenOutSourcing());
		
	}
	
	/// <summary>
	/// Slides the top panel up 73 units, moves the top-left buttons down from 362 to 283, then
	/// shows the side buttons, removes the top panel, reopens the list and sends the completion
	/// request.
	/// </summary>
	IEnumerator HideOutSourcingTop()
	{
		//等待一会儿再隐藏
		yield return new WaitForSeconds(2);
		
		//向上移动
		TweenPosition outTopTp = OutSourcingTop.GetComponent<TweenPosition>();
		outTopTp.ResetToBeginning();
		outTopTp.from = new Vector3 (0f, 0f, 0f);
		outTopTp.to = new Vector3 (0f, 73f, 0f);
		outTopTp.Play(true);
		// Waits for the tween's own duration so the next animation starts after the slide ends.
		yield return new WaitForSeconds(outTopTp.duration);
		
		//顶部按钮向下移动
		Transform mainPanel = MainScripts.GetAnchor.GetComponent<MainViewHandle>().m_mainPane.transform;
		Transform TopBtns = mainPanel.transform.FindChild("Top-Left-Btns");
		TweenPosition topTp = TopBtns.GetComponent<TweenPosition>();
		topTp.ResetToBeginning();
		topTp.from = new Vector3 (0f, 362f, 0f);
		topTp.to = new Vector3 (0f, 283f, 0f);
		topTp.Play(true);
		yield return new WaitForSeconds(0.5f);
		
		//打开左侧按钮区域
		mainPanel.FindChild("Left-Btns").gameObject.SetActive(true);
		mainPanel.FindChild("Right-Btns").gameObject.SetActive(true);
		
		//删除创建出来的界面
		LoadingResourceType.DestoryObject(OutSourcingTop);
		
		//重新刷新外包页面
		StartCoroutine(OpenOutSourcing());
		
		//外包完成任务
		OutSourcingComplete(outSourcingId);
		
	}
	
	/// 开始播放工作
	/// <summary>
	/// Starts the work to out sourcing.
	/// </summary>
	private void StartWorkToOutSourcing()
	{
		BaseOutSourcingTemplate outSourcing = MainScripts.GetDataBase.outsourcing[outSourcingId];
		Dictionary<int, Role> staffList = MainScripts.playDataManage.company.sceneStaffList;
		ScencShow scencShow = MainScripts.GetScencRoot.GetComponent<ScencShow>();
		// isEnd goes false before any coroutine starts, so the first one to find all tracks full
		// is the one that ends the session.
		isEnd = false;
		
		// Each designer, artist and programmer feeds only its own track, the boss feeds random
		// tracks, and any other staff type does nothing.
		foreach(Role role in staffList.Values)
		{
			switch(role.staff.staffType)
			{
			case StaffType.Boss:
				StartCoroutine(BossPlayOutSourcing(role, scencShow));
				break;
			case StaffType.Designer:
				Transform Plan = OutSourcingDown.transform.FindChild("Fun");
				StartCoroutine(StaffPlayOutSourcing(role, Plan, scencShow));
				break;
			case StaffType.Artist:
				Plan = OutSourcingDown.transform.FindChild("Art");
				StartCoroutine(StaffPlayOutSourcing(role, Plan, scencShow));
				break;
			case StaffType.Programmer:
				Plan = OutSourcingDown.transform.FindChild("Stability");
				StartCoroutine(StaffPlayOutSourcing(role, Plan, scencShow));
				break;
			}
		}
		
		//所有人都走入室内
		MainScripts.GetAnchor.GetComponent<StaffActionEvent>().AllStaffGoToWork();
	}
	
	//老板工作事件
	private IEnumerator BossPlayOutSourcing(Role role, ScencShow scencShow)
	{
		// The boss adds 2 every three seconds to a random track.
		float waitTime = 3;
		int addNum = 2;
		
		bool loopFlag = true;
		
		while(loopFlag)
		{
			//判断已工作量是否已经完成
			if(nowVaule[0] >= maxVaule[0] && nowVaule[1] >= maxVaule[1] && nowVaule[2] >= maxVaule[2])
			{
				//中断循环
				loopFlag = false;
				
				//外包全部完成
				if(!isEnd)
				{
					isEnd = true; 
					StartCoroutine(HideOutSourcingDown());
					Debug.Log("全部完成了");
				}
				break;
			}
				
			//暂时是随机冒泡
			int randomType = Random.Range(2, 5);
			
			// A full track skips the turn without waiting, so the loop retries in the same frame;
			// at least one track is still open here, because full tracks end the loop above.
			if(nowVaule[randomType-2] >= maxVaule[randomType-2])
			{
				//进行下一次循环
				continue;
			}
			//冒泡枚举
			StaffType addType = (StaffType)randomType;
			Transform planTran = null;
			
			//实际增加值
			int upVaule = addNum;
			switch(addType)
			{
			case StaffType.Designer:
				planTran = OutSourcingDown.transform.FindChild("Fun");
				//判断完成标志,重置增加值
				if(nowVaule[0] + upVaule > maxVaule[0])
				{
					upVaule = maxVaule[0] - nowVaule[0];
				}
				break;
			case StaffType.Artist:
				planTran = OutSourcingDown.transform.FindChild("Art");
				//判断完成标志,重置增加值
				if(nowVaule[1] + upVaule > maxVaule[1])
				{
					upVaule = maxVaule[1] - nowVaule[1];
				}
				break;
			case StaffType.Programmer:
				planTran = OutSourcingDown.transform.FindChild("Stability");
				//判断完成标志,重置增加值
				if(nowVaule[2] + upVaule > maxVaule[2])
				{
					upVaule = maxVaule[2] - nowVaule[2];
				}
				break;
			}
			
			//play冒泡和Ui
			StartCoroutine(StaffShowBubbling(role, addType, scencShow, upVaule, planTran));
			
			// The wait runs only after a gain is launched.
			yield return new WaitForSeconds(waitTime);
		}
	}
	
	//员工工作事件
	private IEnumerator StaffPlayOutSourcing(Role role, Transform plan, ScencShow scencShow)
	{
		StaffType staffType = role.staff.staffType;
		int staffGrade = role.staff.grade;
		float waitTime = 0;
		int[] randomRange = new int[2];
		// Higher grade means shorter intervals and bigger gains: grade 1 adds 1 to 3 every 5
		// seconds, grade 5 adds 9 to 11 every 3 seconds.
		switch(staffGrade)
		{
		case 1:
			waitTime = 5;
			randomRange[0] = 1;
			randomRange[1] = 3;
			break;
		case 2:
			waitTime = 4.5f;
			randomRange[0] = 3;
			randomRange[1] = 5;
			break;
		case 3:
			waitTime = 4;
			randomRange[0] = 5;
			randomRange[1] = 7;
			break;
		case 4:
			waitTime = 3.5f;
			randomRange[0] = 7;
			randomRange[1] = 9;
			break;
		case 5:
			waitTime = 3;
			randomRange[0] = 9;
			randomRange[1] = 11;
			break;
		}
	
		bool loopFlag = true;
		
		//持续流动图标
		while(loopFlag)
		{
			
			switch(staffType)
			{
			case StaffType.Designer:
				if(nowVaule[0] < maxVaule[0])
				{
					// The + 1 makes the upper bound inclusive, since the integer Random.Range
					// excludes it.
					int upVaule = Random.Range(randomRange[0], randomRange[1] + 1);
					//判断完成标志
					if(nowVaule[0] + upVaule > maxVaule[0])
					{
						upVaule = maxVaule[0] - nowVaule[0];
					}
					
					//执行冒泡
					StartCoroutine(StaffShowBubbling(role, staffType, scencShow, upVaule, plan));
				}else{
					//中断循环
					loopFlag = false;
				}
				break;
			case StaffType.Artist:
				if(nowVaule[1] < maxVaule[1])
				{
					int upVaule = Random.Range(randomRange[0], randomRange[1] + 1);
					//判断完成标志
					if(nowVaule[1] + upVaule > maxVaule[1])
					{
						upVaule = maxVaule[1] - nowVaule[1];
					}
					
					//执行冒泡
					StartCoroutine(StaffShowBubbling(role, staffType, scencShow, upVaule, plan));
				}else{
					//中断循环
					loopFlag = false;
				}
				break;
			case StaffType.Programmer:
				if(nowVaule[2] < maxVaule[2])
				{
					int upVaule = Random.Range(randomRange[0], randomRange[1] + 1);
					//判断完成标志
					if(nowVaule[2] + upVaule > maxVaule[2])
					{
						upVaule = maxVaule[2] - nowVaule[2];
					}
					
					//执行冒泡
					StartCoroutine(StaffShowBubbling(role, staffType, scencShow, upVaule, plan));
				}else{
					//中断循环
					loopFlag = false;
				}
				break;
			}
			
			yield return new WaitForSeconds(waitTime);
		}
		
		//全部完成后自动退出页面
		if(nowVaule[0] >= maxVaule[0] && nowVaule[1] >= maxVaule[1] && nowVaule[2] >= maxVaule[2] && !isEnd)
		{
			isEnd = true; 
			yield return new WaitForSeconds(1);
			
			//关闭外包页面
			StartCoroutine(HideOutSourcingDown());
			Debug.Log("全部完成了");
		}
	}
	
	/// <summary>
	/// Adds the gain to its track at once, shows a popup above the worker, then after a second
	/// bounces the track's label, updates the value text and bar, and on completion shows the
	/// finished mark and fades it two seconds later.
	/// </summary>
	private IEnumerator StaffShowBubbling(Role role, StaffType staffType, ScencShow scencShow, int addNum, Transform plan)
	{
		int nowCount = 0;
		int maxCount = 0;
		
		//记录上升的数值
		ScencBugShowType typeShow = ScencBugShowType.icon1010;
		// Only the three worker types change progress; any other type leaves the values unchanged
		// with maxCount 0.
		switch(staffType)
		{
		case StaffType.Designer:
			typeShow = ScencBugShowType.icon1124;
			nowVaule[0] += addNum;
			nowCount = nowVaule[0];
			maxCount = maxVaule[0];
			break;
		case StaffType.Artist:
			typeShow = ScencBugShowType.icon1125;
			nowVaule[1] += addNum;
			nowCount = nowVaule[1];
			maxCount = maxVaule[1];
			break;
		case StaffType.Programmer:
			typeShow = ScencBugShowType.icon1126;
			nowVaule[2] += addNum;
			nowCount = nowVaule[2];
			maxCount = maxVaule[2];
			break;
		}
		
		//执行冒泡效果（播放高频）
		GameObject startObject = role.transform.FindChild("pointPos").gameObject;
		// The popup starts at the role's pointPos child, which each role must have.
		scencShow.SetUpspringShow2(typeShow, startObject, MainScripts.GetAnchor, addNum, addNum * 0.15f, 0);
		
		yield return new WaitForSeconds(1);
		
		//如果外包已经对应的UI不在则直接返回，否则会报错
		if(plan== null)
		{
			yield break;
		}
			
		//执行文字上升动画（用TweenPosition动画）
		Transform desTex = plan.transform.Find("desTxt");
		TweenPosition tp = desTex.GetComponent<TweenPosition>();
		if(tp != null)
		{
			// Moves desTxt up 8.2 units over 0.2 seconds and back, as a small bounce on each gain.
			tp.ResetToBeginning();
			tp.from = new Vector3 (105.3f, -15.2f, 0);
			tp.to = new Vector3 (105.3f, -7f, 0);
			tp.duration = 0.2f;
			tp.style = UITweener.Style.Once;
			tp.Play(true);
			
			yield return new WaitForSeconds(0.25f);
			
			tp.ResetToBeginning();
			tp.from = new Vector3 (105.3f, -7f, 0);
			tp.to = new Vector3 (105.3f, -15.2f, 0);
			tp.Play(true);
		}
		
		yield return new WaitForSeconds(0.2f);
		
		Transform valuePan = plan.FindChild("Value");
		string color = "[FFFFFF]";
		// The value turns another color once the track reaches its target.
		if(nowCount >= maxCount)
		{
			color = "[D2FF00]";
		}
		
		valuePan.GetComponent<UILabel>().text = color + nowCount + "/" + maxCount;
		UISprite panTran = plan.FindChild("pan").GetComponent<UISprite>();
		//执行进度条增加动画
		StartCoroutine( PanBarMove( panTran,  (float)(nowCount)/(float)(maxCount)));
		
		//如果此部分完成则执行
		if(nowCount >= maxCount)
		{
			//跳动完成动画
			plan.FindChild("finish").gameObject.SetActive(true);
			
			//等待以后再重置
			//完成动画会有2s左右
			yield return new WaitForSeconds(2);
			// Checked again because the panel may be gone after the two-second wait.
			if(plan != null)
			{
				plan.FindChild("finish").GetComponent<TweenAlpha>().Play(true);
			}
		}
	}
	
	/// <summary>
	/// Moves the bar fill up 0.02 every 0.05 seconds by starting a new coroutine for each step
	/// until it reaches the target; from 0.2 to 0.5 takes 15 steps, about 0.75 seconds, and a
	/// target below the current fill is set in one step.
	/// </summary>
	private IEnumerator PanBarMove(UISprite pan, float targetPan)
	{
		float nowPan = pan.fillAmount;
		float nextPan = nowPan + 0.02f;
		if(nextPan >= targetPan)
		{
			nextPan = targetPan;
			pan.fillAmount = nextPan;
			yield break;
		}else{
			pan.fillAmount = nextPan;
			yield return new WaitForSeconds(0.05f);
			StartCoroutine(PanBarMove(pan,  targetPan));
		}
	}
	
	//停止工作
	private void StopWorkToOutSourcing()
	{
		// Along with the flag, staff are sent back outside once the session ends.
		workFlag = false;
		
		//所有人都离开室外
		MainScripts.GetAnchor.GetComponent<StaffActionEvent>().AllStaffStopWork();
	}
	
	/// <summary>
	/// Closes the out sourcing.
	/// </summary>
	private void CloseOutSourcing()
	{
		
		// Also hides the mask that OpenOutSourcing showed.
		LoadingResourceType.DestoryObject(m_outScourcingPanel);
		MainScripts.GetAnchor.GetComponent<MainViewHandle>().closeMask();
	}
	
	//是否策划游戏进行中
	public bool isPlayOutSourcing()
	{
		// True from StartWorkToOutSourcing until a coroutine finds every track full.
		if(!isEnd)
		return true;
		else
		return false;
	}
	
	//刷新外包列单
	
	//显示提醒页面
	private void ShowRefreshPanel()
	{
		//先判断资源是否足够，不足提示充值
		//Masonry diamond钻石类型
		long boss_Masonry = MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyMasonry];
		// Uses the same cost formula as the refresh button, five diamonds times one more than the
		// refreshes done; too few diamonds opens the purchase prompt instead of the dialog.
		int refresh = ClientSocketData.taskData.taskOutSourcing_Read.refreshNum+1;
		
		if(boss_Masonry < refresh*5) 
		{
			//资源不足
			MainScripts.GetAnchor.GetComponent<NewsHandle>().ResourceTips("你的钻石不足，是否前往购买", 1);
			return ;
		}
		
		Transform updateSure =  m_outScourcingPanel.transform.FindChild("UpdateSure");
		updateSure.gameObject.SetActive(true);
		updateSure.FindChild("cost").GetComponent<UILabel>().text = "X"+refresh*5;
		// Stored for the analytics call in RefreshHandle.
		updateCost = refresh*5;
	}
	
	//跳转到资源页面
	private void GoToUiSource()
	{
		// Clears the loader's recorded objects and then reopens the list window.
		LoadingResourceType.CleanRecordObj();
		StartCoroutine(OpenOutSourcing());
	}
	
	//发送刷新请求
	private void SendRefreshEvent()
	{
		int refresh = ClientSocketData.taskData.taskOutSourcing_Read.refreshNum+1;
		long boss_Masonry = MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyMasonry];
		// Diamonds are checked again on confirm, because they can change while the dialog is open.
		if(boss_Masonry < refresh*5) 
		{
			//资源不足
			MainScripts.GetAnchor.GetComponent<NewsHandle>().PlayWindWorlds("钻石不足");
			return ;
		}
		
		SendRefresh();
		HideRefreshPanel();
	}
	
	//发送刷新协议
	private void SendRefresh()
	{
		Task_Data.OutSourcingUpdate_Write  refresData = ClientSocketData.taskData.outSourcingUpdate_Write;
		// Sends the request as it stands; no fields are set on it here.
		refresData.Send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);
	}
	
	//隐藏对话框
	private void HideRefreshPanel()
	{
		m_outScourcingPanel.transform.FindChild("UpdateSure").gameObject.SetActive(false);
	}
	
	//刷新响应
	public void RefreshHandle()
	{
		Task_Data.OutSourcingUpdate_Read refresData = ClientSocketData.taskData.outSourcingUpdate_Read;
		// A nonzero result keeps the old list and counters.
		if(refresData.result != 0)return ;
		// Reports the purchase using updateCost / 5 as the count: a cost of 15 reports 3.
		Umeng.GA.Buy("2011",updateCost/5,updateCost);
		Task_Data.TaskOutSourcing_Read  taskOutS = ClientSocketData.taskData.taskOutSourcing_Read;
		ClientSocketData.taskData.taskOutSourcing_Read.refreshNum = refresData.refreshTime;
		ClientSocketData.taskData.taskOutSourcing_Read.freeRefreshTime = refresData.freeRefreshTime;
		// The cached server list is rebuilt from the reply's ids, each with state 1, so every job
		// in the new list is pending.
		ClientSocketData.taskData.taskOutSourcing_Read.outSourcingList = new OutSourcingType[refresData.len];
		
		for(int i =0 ;i<refresData.len;i++)
		{
			ClientSocketData.taskData.taskOutSourcing_Read.outSourcingList[i] = new OutSourcingType();
			ClientSocketData.taskData.taskOutSourcing_Read.outSourcingList[i].Id = refresData.outTaskArray[i];
			ClientSocketData.taskData.taskOutSourcing_Read.outSourcingList[i].state = 1;
		}
		
		//刷新外包列表
		RefresUpdateList();
		
		//更新外包消息Icon
		StartCoroutine(UpdateOutSourcingIcon(0f));
		
		Umeng.Analytics.Event("button12");
		Umeng.GA.Buy("2011",refresData.refreshTime+1,(refresData.refreshTime+1)*5);
	}
	
	public IEnumerator UpdateOutSourcingIcon(float waitTime)
	{	
		
		yield return new WaitForSeconds(waitTime);
		
		//更新外包消息Icon
		Transform newMessage = MainScripts.GetAnchor.GetComponent<MainViewHandle>().m_mainPane.transform.Find("Buttom-Left-Btns/Btns/outsourcingBtn/newMessage");
		// The badge shows while VIP days remain and fewer than three free refreshes are used.
		if(MainScripts.playDataManage.company.companyInfo.vipSurDay > 0 && ClientSocketData.taskData.taskOutSourcing_Read.freeRefreshTime < 3)
		{
			newMessage.gameObject.SetActive(true);
		}else{
			newMessage.gameObject.SetActive(false);
		}
	}
	
	//刷新列表
	private void RefresUpdateList()
	{
		// Destroys the current rows, copies the new cached list into outSourcingList, then builds
		// the rows again in LoadOutSourcingList.
		Transform outSourcingList = m_outScourcingPanel.transform.FindChild("outSourcingList");
		foreach(Transform tran in outSourcingList.transform)
		{
			Destroy(tran.gameObject);
		}
		
		Debug.LogError("RefresUpdateList");
		
		//更新外包列表
		UpdateOutSourcingList();
		
		//重新装载列表
		StartCoroutine(LoadOutSourcingList());
	}
}
