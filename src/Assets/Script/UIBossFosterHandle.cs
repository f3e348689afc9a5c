/*
 * Drives the boss-training window, which has two tabs: ability training paid with company funds
 * plus a grade promotion, and course study with exams that unlock or raise boss skills.
 * OpenBossFoster finds the window's panels and the company's first Boss-type staff, caching them
 * in fields that every later method reads, so it must run before any other handler. Click handlers
 * write request fields on ClientSocketData and send them. The matching public *Handle methods read
 * the reply objects, update the cached Staff, and then redraw the affected items. The field
 * examIndex is shared between the exam panel and the exam send, and bossUpCost is shared between
 * the promotion button and the promotion statistics.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using BeingClient;

public class UIBossFosterHandle : MonoBehaviour
{
	//选项卡窗体
	string[] classStrArray = new string[]{"MBA课程","艺术课程","技术课程"};
	/// <summary>
	/// Skill ids shown for a slot with no learned skill; each has the same value/100 prefix (6001,
	/// 6002, 6003) that UpdateSkillPanel uses to sort learned skills into slots 0..2.
	/// </summary>
	private int[] FIRET_SKILLID = new int[]{600101,600201,600301};
	public GameObject m_BossFosterPanel;
	public GameObject m_BossStadyPanel;
	/// <summary>
	/// Root of the loaded window; a null value makes OpenBossFoster and OpenBossFoster_IE load or
	/// instantiate it again.
	/// </summary>
	public GameObject m_BossFosterObj;

	Transform ExamPanel;
	Transform skillPanel;
	int bossId;
	Staff bossStaff;
	Dictionary<int,Staff> staffList;

	/// <summary>
	/// Promotion cost computed by UpdateStaffInfo() as grade*100, and reported later in
	/// BossUpHandle's statistics call.
	/// </summary>
	int bossUpCost;
	/// <summary>
	/// 1-based course index (1..3) set by OpenExamPanel and read by ExamType and
	/// SendBossExamMessage.
	/// </summary>
	int examIndex;

	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	// 打开经纪人培养界面
	public void OpenBossFoster()
	{
		// The editor build loads the prefab through LoadingResourceType, so its child paths start
		// with "BossPanel/". Other builds take the asset-bundle coroutine, whose instance uses
		// paths without that prefix.
		if(MainScripts.isEditor)
		{
			if(m_BossFosterObj == null)
			{
				LoadingResourceType.GetResourceLoad(out m_BossFosterObj,"Windows/StaffView/BossFosterPanel",MainScripts.GetAnchor.transform,true);
			}

			m_BossFosterPanel = m_BossFosterObj.transform.FindChild("BossPanel/BossFoster").gameObject;
			m_BossStadyPanel = m_BossFosterObj.transform.FindChild("BossPanel/BossStady").gameObject;
			ExamPanel = m_BossFosterObj.transform.FindChild("BossPanel/ExamPanel");
			skillPanel = m_BossFosterObj.transform.FindChild("BossPanel/skillPanel");
			staffList = MainScripts.playDataManage.company.staffList;
			// Picks the first staff whose type is Boss. If there is none, bossStaff keeps its
			// earlier value, and the detail refresh below is skipped while it is null.
			foreach (Staff staff in staffList.Values) {
				if(staff.staffType == StaffType.Boss)
				{
					bossStaff = staff;
					break;
				}
			}
			if(bossStaff!=null)
			{
				UpdateStaffInfo();
				UpdateStaffInfo(m_BossFosterPanel.transform.FindChild("FosterPanel/StaffHead"),bossStaff);
				UpdateBossStadyAllInfo();
			}
		}
		else
		{
			// Returns before UpdateResource because the coroutine calls it itself once the window
			// exists.
			StartCoroutine(OpenBossFoster_IE());
			return;
		}
		UpdateResource();
	}

	IEnumerator OpenBossFoster_IE()
	{
		if(m_BossFosterObj == null)
		{
			// Waits for the bundle download to finish before instantiating, so the FindChild calls
			// below see a loaded object.
			yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty,"BossFosterPanel",Resource_Type.Resource_Windows));
			m_BossFosterObj = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("BossFosterPanel",MainScripts.GetAnchor.transform,Resource_Type.Resource_Windows,true);
		}

		m_BossFosterPanel = m_BossFosterObj.transform.FindChild("BossFoster").gameObject;
		m_BossStadyPanel = m_BossFosterObj.transform.FindChild("BossStady").gameObject;
		ExamPanel = m_BossFosterObj.transform.FindChild("ExamPanel");
		skillPanel = m_BossFosterObj.transform.FindChild("skillPanel");
		staffList = MainScripts.playDataManage.company.staffList;
		foreach (Staff staff in staffList.Values) {
			if(staff.staffType == StaffType.Boss)
			{
				bossStaff = staff;
				break;
			}
		}
		if(bossStaff!=null)
		{
			UpdateStaffInfo();
			UpdateStaffInfo(m_BossFosterPanel.transform.FindChild("FosterPanel/StaffHead"),bossStaff);
		}
		UpdateResource();
	}
	/// <summary>
	/// Maps grade to a bonus: 0 and 1 give 0, 2 gives 250, 3 gives 500, 4 gives 750. Any other
	/// grade also falls through to 0.
	/// </summary>
	int BossAddVaule(int grade)
	{
		Debug.LogError("grade"+grade);
		int temp = 0;
		switch(grade)
		{
		case 0:
			temp = 0;
			break;
		case 1:
			temp = 0;
			break;
		case 2:
			temp = 250;
			break;
		case 3:
			temp = 500;
			break;
		case 4:
			temp = 750;
			break;
		}
		Debug.LogError("vaulr"+temp);
		return temp;
	}
	/// <summary>
	/// 刷新界面基础信息
	/// </summary>
	void UpdateStaffInfo(Transform head,Staff staff)
	{
		Transform StaffHead = head;
		StaffHead.FindChild("head").GetComponent<UISprite>().spriteName = staff.staffTemplate.m_model;
		StaffHead.FindChild("staffName").GetComponent<UILabel>().text = staff.staffTemplate.m_name;
		StaffHead.FindChild("icon").GetComponent<UISprite>().spriteName = MainScripts.playDataManage.company.companyInfo.m_CompanyIcon.ToString();
		
		// Head blocks without an "info" child (for example one reused elsewhere) only get the
		// portrait, name and company icon.
		if(head.FindChild("info") == null)
		{
			return;
		}
		Transform StaffInfo = head.FindChild("info");
		int reAddValue = 0;

		// All three ability numbers show the same grade-based value; for example, grade 4 shows
		// 400 on each.
		reAddValue = staff.grade*100;
		for (int i = 0; i < 3; i++) {
			StaffInfo.FindChild("abilty"+i+"/num").GetComponent<UILabel>().text = reAddValue.ToString();
		}

		// The info block is hidden from grade 10 upward.
		if(staff.grade>=10)
		{
			StaffInfo.gameObject.SetActive(false);
		}
		else
		{
			StaffInfo.gameObject.SetActive(true);
		}
	}
	/// <summary>
	/// 刷新界面
	/// </summary>
	void UpdateStaffInfo()
	{
		Transform FosterList = m_BossFosterPanel.transform.FindChild("FosterPanel/FosterList");
		for (int i = 0; i < 3; i++) {
			Transform FosterItem = FosterList.transform.FindChild("FosterItem"+i);
			//计算该第几个属性
			int index = ((int)bossStaff.staffType-1)*3+i;
			UpdateFosterItem(FosterItem,(StaffAbility)index);
		}
		Debug.Log("bossStaff.grade"+bossStaff.grade);
		// Above grade 10 the promotion area shows the disabled button with a "maxed" label instead
		// of a cost.
		if(bossStaff.grade > 10)
		{
			m_BossFosterPanel.transform.FindChild("button/jinxiu/jinxiuBtn").gameObject.SetActive(true);
			m_BossFosterPanel.transform.FindChild("button/jinxiu/jinxiu").gameObject.SetActive(false);
			m_BossFosterPanel.transform.FindChild("button/jinxiu/jinxiuBtn/Label").GetComponent<UILabel>().text = "已满级";
		}
		else
		{
			bool isCanUp = false;
			int companyLevel = MainScripts.playDataManage.company.companyInfo.m_CompanyLevel;
			string tips = string.Empty;
			Debug.Log("bossStaff.grade"+bossStaff.grade);
				// The cost and the company-level gate both scale with grade. For example, grade 3
				// costs 300 and needs company level 30, and otherwise the disabled button shows
				// the level requirement as its tip.
				bossUpCost = bossStaff.grade*100;
				if(companyLevel >= bossStaff.grade*10)
				{
					isCanUp = true;
				}
				else
				{
					tips = "公司" + bossStaff.grade*10 + "级才可进修";
				}

			if(isCanUp)
			{
				m_BossFosterPanel.transform.FindChild("button/jinxiu/jinxiuBtn").gameObject.SetActive(false);
				m_BossFosterPanel.transform.FindChild("button/jinxiu/jinxiu").gameObject.SetActive(true);
				m_BossFosterPanel.transform.FindChild("button/jinxiu/jinxiu/num").GetComponent<UILabel>().text = "X" + bossUpCost;
			}
			else
			{
				m_BossFosterPanel.transform.FindChild("button/jinxiu/jinxiuBtn").gameObject.SetActive(true);
				m_BossFosterPanel.transform.FindChild("button/jinxiu/jinxiu").gameObject.SetActive(false);
				m_BossFosterPanel.transform.FindChild("button/jinxiu/jinxiuBtn/Label").GetComponent<UILabel>().text = tips;
			}
		}
	}

	//刷新金币
	void UpdateGold()
	{
		long gold = MainScripts.playDataManage.company.companyInfo.companyResource [CompanyResource.CompanyFund];
		m_BossFosterPanel.transform.FindChild("vaule/gold/num").GetComponent<UILabel>().text = CommonFunction.ResourceToStr(gold);
	}
	//刷新Item
	void UpdateFosterItem(Transform FosterItem,StaffAbility staffAbility)
	{
		// Needs bossStaff.attributeList to contain this ability; the dictionary indexer throws if
		// the key is missing.
		int lv = bossStaff.attributeList[staffAbility].lv;
		int companyLevel = MainScripts.playDataManage.company.companyInfo.m_CompanyLevel;
		FosterItem.FindChild("Lv").GetComponent<UILabel>().text = lv.ToString();
		Transform info = FosterItem.FindChild("info");

		// Integer division happens before the multiply. Grade 3 gives 3/2=1, 1*2*100=200; grade 4
		// gives 2*3*100=600; grade 1 gives 0.
		int level = (1+bossStaff.grade-1)/2*(bossStaff.grade-1)*100;
		// Study progress is looked up by the ability's numeric value here, whereas
		// UpdateStadyFosterItem uses the item position 0..2.
		int stady = bossStaff.stadyList[(int)staffAbility];
		// Triangular sum of study levels, stady*(stady+1)/2. For example, stady 5 gives 15.
		int stadySum = (int)((1+stady)/2.0f*stady);
		float val = level + bossStaff.GetAttributeVaule(staffAbility,lv) + stadySum;
		info.FindChild("name").GetComponent<UILabel>().text = Staff.GetStaffAbilityName(staffAbility);
		info.FindChild("nowVaule").GetComponent<UILabel> ().text = "[000000]"+ val.ToString ();
		// The next value raises only the training level; the grade and study parts stay the same.
		float nextVal = level + bossStaff.GetAttributeVaule(staffAbility,lv+1) + stadySum;
		info.FindChild("nextVaule").GetComponent<UILabel>().text = nextVal.ToString();

		// The cost grows with the cube of the next level. Level 9 gives (10/10)^3*45000=45000, and
		// level 19 gives 8*45000=360000.
		float cost = Mathf.Pow((lv+1)/10.0f,3)*3*15000;
		FosterItem.FindChild("Button/cost").GetComponent<UILabel>().text = CommonFunction.ResourceToStr((int)cost);
		// Training is capped at the company level; at or above it the button is replaced by the
		// "DonUp" marker.
		if(lv < companyLevel)
		{
			FosterItem.FindChild("Button").gameObject.SetActive(true);
				FosterItem.FindChild("DonUp").gameObject.SetActive(false);
		}
		else
		{
			FosterItem.FindChild("Button").gameObject.SetActive(false);
			FosterItem.FindChild("DonUp").gameObject.SetActive(true);
		}
	}

	void FosterBossHandle_Event(int index)
	{
		// Fills the shared request object first and then sends it. The reply arrives later in
		// FosterSuccessHandle.
		ClientSocketData.staffData.staffFoster_Write.m_serialId = bossStaff.m_SerialId;
		ClientSocketData.staffData.staffFoster_Write.m_foster = (short)index;
		ClientSocketData.staffData.staffFoster_Write.Send_StaffFoster_Write(ClientSocketData.clientTcp_Game.clientTcp.writeCache);
		MainScripts.musicManage.PlayButtonMusic();
	}

	//关闭老板培养界面
	public void CloseBossFosterPanel()
	{
		LoadingResourceType.DestoryObject(m_BossFosterObj);
	}
	/// <summary>
	/// 锻炼成功回调
	/// </summary>
	public void FosterSuccessHandle()
	{
		// Any nonzero result is ignored silently, and nothing is updated.
		Staff_Data.StaffFoster_Read msg = ClientSocketData.staffData.staffFoster_Read;
		if(msg.m_result != 0)
			{return;}

		// The staff is looked up by the serial id in the reply, so the data update also applies
		// when the staff is not the cached boss. m_foster is 1-based, so the ability and item
		// index use m_foster-1.
		Staff staff =	staffList[ msg.m_serialId];
		StaffAbility staffAbility = staff.GetStaffAbilityOfNum(msg.m_foster - 1);
		staff.attributeList[staffAbility].SetData( (int)msg.m_Lv );

		//统计
		float cost = Mathf.Pow(msg.m_Lv/ 10.0f,3)*3*10000;
		Umeng.GA.Use("1015",1,(int)cost);

		//ui
		if(msg.m_serialId != bossStaff.m_SerialId)
		{return;}

		Transform FosterItem = m_BossFosterPanel.transform.FindChild("FosterPanel/FosterList/FosterItem" + (msg.m_foster - 1));

		UpdateFosterItem(FosterItem,staffAbility);
		StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().LoadEffect("Effect/Object/","effect1003",FosterItem.FindChild("effect"),true,true));

		// Flags 2 and 3 play different effects on the same "baojiEffect" anchor; any other flag
		// plays none.
		switch(msg.m_Flag)
		{
			//暴击
			case 2:
			GameObject bajiObj = m_BossFosterPanel.transform.FindChild("baojiEffect").gameObject;
			StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().LoadEffect("Effect/Object/","effect1036_02",bajiObj.transform,true,true));
			break;
			//特大暴击
			case 3:
			bajiObj = m_BossFosterPanel.transform.FindChild("baojiEffect").gameObject;
			StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().LoadEffect("Effect/Object/","effect1036_03",bajiObj.transform,true,true));
			break;
		}

		// Deblocking types 1 and 2 show the unlock popup for m_deblockingId. Type 3 shows the
		// friend popup, which reads the random friend list already held in ClientSocketData.
		if(msg.m_deblockingType == 1 || msg.m_deblockingType == 2)
		{
			ShowUnlockTheme(msg.m_deblockingId);
		}
		//添加好友
		if(msg.m_deblockingType == 3)
		{
			ShowAddFriend();
		}
		UpdateResource();
	}

	/// <summary>
	/// 添加随机好友--伙伴
	/// </summary>
	void ShowAddFriend()
	{
		Transform _panel = m_BossFosterPanel.transform.FindChild("Addfriend");
		Friend_Data.RandomFriendList_Read data = ClientSocketData.friend_Data.randomFriendList_Read;
		// Only the first random friend is offered. With an empty list the popup stays hidden.
		if(data.randomFriendList.Count > 0)
		{
			Friend_Data.FriendInfo info = data.randomFriendList[0];

			_panel.FindChild("themeName").GetComponent<UILabel>().text = info.name;
			_panel.FindChild("info").GetComponent<UILabel>().text = "你的员工偶然结识了“" + info.name + "”的一位同仁，并促使两家公司成为了商业伙伴。";
			
			// Stores the friend id on the button, where SendAddFriend_Boss can receive it as its
			// index argument.
			_panel.FindChild("Button").GetComponent<UIGameButtonMessage>().index = info.id;
			
			_panel.gameObject.SetActive(true);
		}
	}
	void SendAddFriend_Boss(int index)
	{
		// Sends the add request with the constant 2 alongside the friend id, then closes the popup
		// without waiting for a reply.
		ClientSocketData.friend_Data.addFriend_Write.Send (ClientSocketData.MessageType.Add_FriendType, 2, index, ClientSocketData.clientTcp_Game.clientTcp.writeCache);
		CloseFriend_Boss();
	}
	void CloseFriend_Boss()
	{
		Transform _panel = m_BossFosterPanel.transform.FindChild("Addfriend");
		_panel.gameObject.SetActive(false);
	}



	/// <summary>
	/// 刷新资源
	/// </summary>
	void UpdateResource()
	{
		Transform fundTransform = m_BossFosterPanel.transform.FindChild("vaule/gold/fund");
		// Removes the number images drawn last time, keeping only the "fundNum" anchor, before
		// drawing the current fund. Unity's Destroy is deferred to the end of the frame, so
		// childCount stays the same during this loop.
		for(int i= 0;i<fundTransform.childCount;i++)
		{
			GameObject gObj = fundTransform.GetChild(i).gameObject;
			if(gObj.name != "fundNum")
			{
				Destroy(gObj);
			}
		}
		Transform fundNum = m_BossFosterPanel.transform.FindChild("vaule/gold/fund/fundNum");
		long fund = MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyFund];
		// The fund is regularized with argument 2 before being drawn as images at size 15.
		ToolSet.setTextNumToPicture(fundNum.gameObject, ToolSet.RegularizationValue(fund,2), 15);
		Transform numLabel = m_BossFosterPanel.transform.FindChild("vaule/gold/num");
	}
	void ShowUnlockTheme(int theme)
	{
		Transform unlockTheme = m_BossFosterPanel.transform.FindChild("unlockTheme");
		unlockTheme.gameObject.SetActive(true);

		// Throws if the theme id is missing from the typeexpand table. m_type 1 is labelled as a
		// type, and anything else as a theme.
		BaseTypeexpandTemplate info = MainScripts.GetDataBase.typeexpand[theme];
		string type = info.m_type == 1 ? "类型" : "主题";

		unlockTheme.FindChild("info").GetComponent<UILabel>().text = "    " + bossStaff.m_Name + "灵光一闪，为公司解锁了新" + type + "：" + info.m_name + "”";
		unlockTheme.FindChild("themeName").GetComponent<UILabel>().text = info.m_name;
		StartCoroutine(LightEffect(unlockTheme.FindChild("Show/light"),unlockTheme));
	}
	//播放亮光
	IEnumerator LightEffect(Transform light,Transform partner)
	{
		// Rotates the light by 3 degrees every 0.03 s (about 100 degrees per second). It stops
		// when the light is destroyed or the popup is deactivated.
		while(light != null)
		{
			if(!partner.gameObject.activeSelf)
			{
				yield break;
			}
			yield return new WaitForSeconds(0.03f);
			light.localEulerAngles-=new Vector3(0,0,3);
		}
	}

	void SendBossUp()
	{
		ClientSocketData.staffData.staffBossUp_Write.m_bossaid = bossStaff.m_SerialId;
		ClientSocketData.staffData.staffBossUp_Write.Send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);
	}
	/// <summary>
	/// 晋升
	/// </summary>
	public IEnumerator BossUpHandle()
	{
		// Runs as a coroutine on the promotion reply, and a failed result leaves everything
		// unchanged.
		if(ClientSocketData.staffData.staffBossUp_Read.m_result!= 0)
		{
			yield break;
		}

		//统计
		Umeng.GA.Buy("2008",1,bossUpCost);

		// The new base id replaces the boss's template. The move animation then plays before the
		// refresh, so the refresh shows the promoted values afterwards.
		bossStaff.SetBaseId((int)ClientSocketData.staffData.staffBossUp_Read.m_baseId);
		yield return StartCoroutine(VauleMovePlay());
		UpdateStaffInfo ();

		UpdateStaffInfo(m_BossFosterPanel.transform.FindChild("FosterPanel/StaffHead"),bossStaff);
	}

	IEnumerator VauleMovePlay()
	{
		Transform info = m_BossFosterPanel.transform.FindChild("FosterPanel/StaffHead/info");
		for(int i= 0;i<3;i++)
		{
			GameObject abilty = info.FindChild("abilty"+i).gameObject;
			// Clones each ability label under the same parent and places it at the original's
			// position and scale, so the original stays in place while the copy moves.
			GameObject abiltyItem = (GameObject)Instantiate(abilty);
			abiltyItem.transform.parent = info;
			abiltyItem.transform.localPosition = abilty.transform.localPosition;
			abiltyItem.transform.localScale = abilty.transform.localScale;

			Transform target = m_BossFosterPanel.transform.FindChild("FosterPanel/FosterList/FosterItem"+i+"/info/nowVaule");
			// Converts the target label's world position into the info block's local space, which
			// TweenPosition.Begin expects for a child of that block.
			Vector3 targetPos = abilty.transform.parent.InverseTransformPoint(target.transform.position);
			TweenPosition.Begin(abiltyItem,0.7f,targetPos);
			// The clones are destroyed after the same 0.7 s as the tween and the wait below, so
			// the effects start just as the clones vanish.
			Destroy(abiltyItem,0.7f);
		}
		yield return new WaitForSeconds(0.7f);
		Transform FosterList = m_BossFosterPanel.transform.FindChild("FosterPanel/FosterList");
		for (int i = 0; i < 3; i++) {
			Transform staffFoster = FosterList.FindChild("FosterItem"+i);
			StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().LoadEffect("Effect/Object/","effect1003",staffFoster.FindChild("effect"),true,true));
		}
	}
	#region 经纪人培养
	/// <summary>
	/// 选项卡
	/// </summary>
	/// <param name="index">Index.</param>
	void ClickBossTab(int index)
	{
		// Tab 0 shows training; any other index shows study and refreshes it.
		if(index == 0)
		{
			m_BossFosterPanel.gameObject.SetActive(true);
			m_BossStadyPanel.gameObject.SetActive(false);
		}
		else
		{
			m_BossFosterPanel.gameObject.SetActive(false);
			m_BossStadyPanel.gameObject.SetActive(true);
			UpdateBossStadyAllInfo();
		}
	}
	/// <summary>
	/// 发送开始研习科目
	/// </summary>
	/// <param name="index">Index.</param>
	void SendBossStady(int index)
	{
		ClientSocketData.staffData.bossStady_Write.m_staffid = bossStaff.m_SerialId;
		ClientSocketData.staffData.bossStady_Write.index = (byte)index;
		// Type 0 marks a study request. SendBossExam sends the same message with type 1, and
		// StadyHandle tells the two apart by m_type.
		ClientSocketData.staffData.bossStady_Write.type = 0;
		ClientSocketData.staffData.bossStady_Write.Send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);
		MainScripts.musicManage.PlayButtonMusic();
	}
	/// <summary>
	/// 发送考试科目
	/// </summary>
	/// <param name="index">Index.</param>
	void SendBossExam(int index)
	{
		ClientSocketData.staffData.bossStady_Write.m_staffid = bossStaff.m_SerialId;
		ClientSocketData.staffData.bossStady_Write.index = (byte)index;
		ClientSocketData.staffData.bossStady_Write.type = 1;
		ClientSocketData.staffData.bossStady_Write.Send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);
		MainScripts.musicManage.PlayButtonMusic();
	}
	/// <summary>
	/// 经纪人考试按钮
	/// </summary>
	void BossExam_Click()
	{
		// Routes through the component on the anchor object, so that instance's examIndex is the
		// one sent.
		MainScripts.GetAnchor.GetComponent<UIBossFosterHandle>().SendBossExamMessage();
	}
	/// <summary>
	/// 接收到经纪人考试信息
	/// </summary>
	public void BossExamMessageHandle()
	{
	}
	/// <summary>
	/// 发送经纪人考试信息 
	/// </summary>
	public void SendBossExamMessage()
	{
		SendBossExam(examIndex);
	}

	/// <summary>
	/// 更新研习界面
	/// </summary>
	void UpdateBossStadyAllInfo()
	{
		UpdateStaffInfo(m_BossStadyPanel.transform.FindChild("FosterPanel/StaffHead"),bossStaff);
		UpdateBossStadyInfo();
		UpdateBossStadyRes();
	}

	void UpdateBossStadyRes()
	{
		// Item ids whose owned counts are drawn as the three study resources, in the same order as
		// the items.
		int[] itemId = new int[]{210005,210006,210007};
		Transform vaule = m_BossStadyPanel.transform.FindChild("vaule");
		for(int i =0;i<3;i++)
		{
			Transform valueItem = vaule.FindChild("item"+i);
			Transform fundTransform = valueItem.FindChild("fund");
			// Same clear-and-redraw pattern as UpdateResource, repeated for each resource item.
			for(int k= 0;k<fundTransform.childCount;k++)
			{
				GameObject gObj = fundTransform.GetChild(k).gameObject;
				if(gObj.name != "fundNum")
				{
					Destroy(gObj);
				}
			}
			Transform fundNum = valueItem.FindChild("fund/fundNum");
			int fund = MainScripts.GetAnchor.GetComponent<EquipHandle>().ItemNumByBaseId(itemId[i]);
			ToolSet.setTextNumToPicture(fundNum.gameObject,ToolSet.RegularizationIntValue(fund),15);
		}
	}
	/// <summary>
	/// 刷新研习界面内容
	/// </summary>
	void UpdateBossStadyInfo()
	{
		Transform FosterList = m_BossStadyPanel.transform.FindChild("FosterPanel/FosterList");
		for (int i = 0; i < 3; i++) {
			Transform FosterItem = FosterList.transform.FindChild("FosterItem"+i);
			//计算该第几个属性
			int index = ((int)bossStaff.staffType-1)*3+i;
			UpdateStadyFosterItem(FosterItem,(StaffAbility)index,i);
		}
		// The privilege banner is shown when the bonus is positive but is never hidden here.
		if(ClientSocketData.welfare_Data.rechargeInfo_Read.bossSkillAdd > 0)
		{
			m_BossStadyPanel.transform.FindChild("privilege").gameObject.SetActive(true);
			string strTemp = "老板技能触发概率加"+ClientSocketData.welfare_Data.rechargeInfo_Read.bossSkillAdd+"%";
			m_BossStadyPanel.transform.FindChild("privilege/Label").GetComponent<UILabel>().text = strTemp;
		}
	}
	/// <summary>
	/// 刷新界面item 
	/// </summary>
	/// <param name="FosterItem">Foster item.</param>
	/// <param name="staffAbility">Staff ability.</param>
	/// <param name="index">Index.</param>
	void UpdateStadyFosterItem(Transform FosterItem,StaffAbility staffAbility,int index)
	{
		int lv = bossStaff.attributeList[staffAbility].lv;
		// Study levels are indexed by item position 0..2.
		int stadyLv = bossStaff.stadyList[index];
		int companyLevel = MainScripts.playDataManage.company.companyInfo.m_CompanyLevel;
		FosterItem.FindChild("info/Lv").GetComponent<UILabel>().text = stadyLv.ToString();
		Transform info = FosterItem.FindChild("info");

		int level = (1+bossStaff.grade-1)/2*(bossStaff.grade-1)*100;
		int stady = bossStaff.stadyList[index];
		int stadySum = (int)((1+stady)/2.0f*stady);

		float currentAttribute = level + bossStaff.GetAttributeVaule(staffAbility,lv)+ stadySum;
		info.FindChild("info/name").GetComponent<UILabel>().text = Staff.GetStaffAbilityName(staffAbility);
		info.FindChild("info/nowVaule").GetComponent<UILabel> ().text = "[000000]"+ currentAttribute.ToString ();
		// The next value raises study by one with the training level unchanged. For example, stady
		// 4 gives 10 now and 15 next.
		stadySum = (int)((1+stady+1)/2.0f*(stady+1));
		float nextVal = level + bossStaff.GetAttributeVaule(staffAbility,lv) +stadySum;
		info.FindChild("info/nextVaule").GetComponent<UILabel>().text = nextVal.ToString();
		// Study costs rise by one every ten levels: stady 0..9 cost 1, and stady 10 costs
		// ceil(1.1)=2.
		float cost = Mathf.Ceil((stady+1)/10.0f);
		FosterItem.FindChild("btn/stady/cost").GetComponent<UILabel>().text = CommonFunction.ResourceToStr((int)cost);
		
		int classLvNum = 0;
		int examState = bossStaff.examStateList[index];
		Transform btn = FosterItem.FindChild("btn");
		// 满级了  并且没考试并且当前级数
		if(stady == 100 && examState == 0)
		{
			SetStadyBtnState(btn,4);
			classLvNum = stady/10;
		}
		else if(stady%10==0)
		{
			classLvNum = (stady-1)/10;
			if(examState == 0)
			{
				SetStadyBtnState(btn,1);
				classLvNum = stady/10;
			}
			else if(examState == 1)
			{
				SetStadyBtnState(btn,2);
			}
			else if(examState == 2)
			{
				SetStadyBtnState(btn,3);
			}
		}
		else if(examState == 0)
		{
			SetStadyBtnState(btn,1);
			classLvNum = stady/10;
		}
		
		FosterItem.FindChild("classLv").GetComponent<UILabel>().text = "LV."+classLvNum;
	}

	/// <summary>
	/// States 1 to 4 each show exactly one of study, exam, retake or "DonUp". Any other value
	/// leaves the buttons unchanged.
	/// </summary>
	void SetStadyBtnState(Transform btn,int index)
	{
		int cost = 50;
		Transform stady = btn.FindChild("stady");
		Transform exam = btn.FindChild("exam");
		Transform again = btn.FindChild("againExam");
		Transform DonUp = btn.FindChild("DonUp");
		switch(index)
		{
		case 1:
			stady.gameObject.SetActive(true);
			exam.gameObject.SetActive(false);
			again.gameObject.SetActive(false);
			DonUp.gameObject.SetActive(false);
			break;
		case 2:
			stady.gameObject.SetActive(false);
			exam.gameObject.SetActive(true);
			again.gameObject.SetActive(false);
			DonUp.gameObject.SetActive(false);
			break;
		case 3:
			stady.gameObject.SetActive(false);
			exam.gameObject.SetActive(false);
			again.gameObject.SetActive(true);
			// The retake cost label is fixed at 50.
			again.FindChild("cost").GetComponent<UILabel>().text = cost.ToString();
			DonUp.gameObject.SetActive(false);
			break;
		case 4:
			stady.gameObject.SetActive(false);
			exam.gameObject.SetActive(false);
			again.gameObject.SetActive(false);
			DonUp.gameObject.SetActive(true);
			break;
		}
	}
	/// <summary>
	/// 打开考试的界面
	/// </summary>
	/// <param name="index">Index.</param>
	void OpenExamPanel(int index)
	{
		// examIndex is set before UpdateExamPanel, because that method reaches it through
		// ExamType.
		examIndex = index;
		ExamPanel.gameObject.SetActive(true);
		UpdateExamPanel(index);
	}
	void UpdateExamPanel(int index)
	{
		int skillId = 0;
		// Turns examIndex into a CharacterType and back into a course number, then finds the exam
		// for the boss's current study band.
		int examId = ExamingId(ExamType());

		BaseExamTemplate exam = MainScripts.GetDataBase.exam[examId];
		skillId = exam.m_skill;
		BaseSkillTemplate skill = MainScripts.GetDataBase.skill[skillId];
		//系数字符串
		string styleStr = exam.m_style;
		// Drops the first and last characters and splits on the full-width comma. For example,
		// "[7，12]" gives 7 and 12, and the second id's name is shown first.
		string ffstr = styleStr.Substring(1,styleStr.Length-2);
		string[] tempArr = ffstr.Split('，');
		int type1 = int.Parse(tempArr[0]);
		int type2 = int.Parse(tempArr[1]);
		string themeStr = MainScripts.GetDataBase.typeexpand[type2].m_name + "+" + MainScripts.GetDataBase.typeexpand[type1].m_name;
		
		ExamPanel.FindChild("skill/bg/title").GetComponent<UILabel>().text = classStrArray[index-1] + "科考";
		ExamPanel.FindChild("exam/theme/vaule").GetComponent<UILabel>().text = themeStr;
		int[] typeValueArray = MainScripts.GetAnchor.GetComponent<InvasionCity>().GetType(exam.m_value);
		ExamPanel.FindChild("exam/target/vaule").GetComponent<UILabel>().text = typeValueArray[4].ToString() + "套";
		ExamPanel.FindChild("exam/level/vaule").GetComponent<UILabel>().text = exam.m_comlevel.ToString();
		int levelNum = exam.m_star;
		Transform star = ExamPanel.FindChild("exam/hard/star");
		// Shows the first m_star of the five star images.
		for(int i = 0;i < 5;i++)
		{
			Transform starItem = star.FindChild("star"+i);
			if(levelNum > i)
			{
				starItem.gameObject.SetActive(true);
			}
			else
			{
				starItem.gameObject.SetActive(false);
			}
		}
		ExamPanel.FindChild("skill/skillIcon").GetComponent<UISprite>().spriteName = skill.m_icon;
		ExamPanel.FindChild("skill/skillName/vaule").GetComponent<UILabel>().text = skill.m_name;
		ExamPanel.FindChild("skill/skillLevel/vaule").GetComponent<UILabel>().text = skill.m_lv.ToString();
		ExamPanel.FindChild("skill/info/vaule").GetComponent<UILabel>().text = "[004374]技能效果：[E24911]" + skill.m_tips;

		Debug.LogError("index"+index);
		// Exam state 1 offers the first attempt and 2 offers a retake. Any other state leaves both
		// buttons as they were.
		if(bossStaff.examStateList[index-1] == 1)
		{
			ExamPanel.FindChild("examBtn").gameObject.SetActive(true);
			ExamPanel.FindChild("againBtn").gameObject.SetActive(false);
		}
		else if(bossStaff.examStateList[index-1] == 2)
		{
			ExamPanel.FindChild("examBtn").gameObject.SetActive(false);
			ExamPanel.FindChild("againBtn").gameObject.SetActive(true);
		}
	}
	/// <summary>
	/// Maps examIndex 1, 2 and 3 to the develop, relations and make character types. Any other
	/// index returns 0.
	/// </summary>
	public byte ExamType()
	{
		byte type = 0;
		switch(examIndex)
		{
		case 1:
			type = (byte)BeingEquip.CharacterType.develop;
			break;
		case 2:
			type = (byte)BeingEquip.CharacterType.relations;
			break;
		case 3:
			type = (byte)BeingEquip.CharacterType.make;
			break;
		}
		return type;
	}
	public int ExamingId(int examType)
	{
		int id = 0;
		int grade = 0;
		// Reverses ExamType: develop, relations and make become course 1, 2 and 3. An examType
		// outside these leaves grade at 0, so the stadyList index below would be -1.
		switch(examType)
		{
		case (int)BeingEquip.CharacterType.develop:
			grade = 1;
			break;
		case (int)BeingEquip.CharacterType.relations:
			grade = 2;
			break;
		case (int)BeingEquip.CharacterType.make:
			grade = 3;
			break;
		}
		staffList = MainScripts.playDataManage.company.staffList;
		Debug.LogError("staffList.c"+staffList.Count);
		// Looks up the boss again when OpenBossFoster has not yet set it, for example when
		// BossLevelSkillStr runs first.
		if(bossStaff == null)
		{
			foreach (Staff staff in staffList.Values) {
				if(staff.staffType == StaffType.Boss)
				{
					bossStaff = staff;
					break;
				}
			}
		}
		// The study band is level/10, for example 27 gives band 2, and it selects the exam with
		// that m_level for the course.
		int level = bossStaff.stadyList[grade-1] / 10;
		
		foreach (BaseExamTemplate exam in MainScripts.GetDataBase.exam.Values) 
		{
			// Returns the first matching template found by iterating the exam table, and returns 0
			// if none match.
			if((exam.m_lesson == grade)&&(exam.m_level == level))
			{
				id = exam.m_Id;
				break;
			}
		}
		return id;
	}
	public void ExamFailHandle(int type)
	{
		// Only types 4 to 6 mark a failure. A type in range that matches none of the three cases
		// falls back to slot 0.
		if(type>= 4 && type<= 6)
		{
			int id  = 0;
			switch(type)
			{
			case (int)BeingEquip.CharacterType.develop:
				id = 0;
				break;
			case (int)BeingEquip.CharacterType.relations:
				id = 1;
				break;
			case (int)BeingEquip.CharacterType.make:
				id = 2;
				break;
			}
			// State 2 makes UpdateStadyFosterItem and UpdateExamPanel offer the retake button.
			bossStaff.examStateList[id] = 2;
		}
	}
	void CloseExamPanel()
	{
		ExamPanel.gameObject.SetActive(false);
	}
	/// <summary>
	/// 研习回调
	/// </summary>
	public void StadyHandle()
	{
		Staff_Data.BossStady_Read data = ClientSocketData.staffData.bossStady_Read;
		if(data.m_result !=0)
		{
			// Each failure code shows a message and returns before any state changes.
			switch(data.m_result)
			{
			case 1:
				MainScripts.GetAnchor.GetComponent<NewsHandle>().PlayWindWorlds ("失败");
				break;
			case 2:
				MainScripts.GetAnchor.GetComponent<NewsHandle>().PlayWindWorlds ("失败");
				break;
			case 3:
				MainScripts.GetAnchor.GetComponent<NewsHandle>().PlayWindWorlds ("素材不足，无法研习");
				break;
			case 4:
				MainScripts.GetAnchor.GetComponent<NewsHandle>().PlayWindWorlds ("不满足研习条件");
				break;
			case 5:
				MainScripts.GetAnchor.GetComponent<NewsHandle>().PlayWindWorlds ("体力不足");
				break;
			case 6:
				MainScripts.GetAnchor.GetComponent<NewsHandle>().PlayWindWorlds ("没有该考试信息");
				break;
			case 7:
				MainScripts.GetAnchor.GetComponent<NewsHandle>().PlayWindWorlds ("钻石不足");
				break;
			case 8:
				MainScripts.GetAnchor.GetComponent<NewsHandle>().PlayWindWorlds ("不满足考试条件");
				break;
			}
			return;
		}
		if(data.m_type == 0)
		{
			// m_index is 1-based. Reaching a multiple of ten sets exam state 1, which switches the
			// item to its exam button on the refresh below.
			bossStaff.stadyList[data.m_index-1] ++;
			if(bossStaff.stadyList[data.m_index-1] % 10 == 0)
			{
				bossStaff.examStateList[data.m_index-1] = 1;
			}

			Transform _fosterItem = m_BossStadyPanel.transform.FindChild("FosterPanel/FosterList/FosterItem" + (data.m_index-1) + "/effect");
			StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().LoadEffect("Effect/Object/","effect1003",_fosterItem,true,true));
			UpdateBossStadyInfo();
			UpdateBossStadyRes();

		}
		//开始考试
		else if(data.m_type == 1)
		{
			// Starting an exam enters the game scene with mode 2 and closes this window.
			MainScripts.GetAnchor.GetComponent<PvpMakeGamePane>().WantEnterPvpGameScene(2);
			MainScripts.GetAnchor.GetComponent<UIBossFosterHandle>().CloseBossFosterPanel();
		}


	}
	//显示技能
	void OpenSkillPanel()
	{
		skillPanel.gameObject.SetActive(true);
		UpdateSkillPanel();
	}
	void CloseSkillPanel()
	{
		skillPanel.gameObject.SetActive(false);
	}
	//刷新技能展示界面
	void UpdateSkillPanel()
	{
		int[] boss = new int[3];
		for(int i = 0;i<bossStaff.skillList.Length;i++)
		{
			int skillId = bossStaff.skillList[i];

			// Slots learned skills by id/100. For example, 600203/100=6002 goes to slot 1, and ids
			// with any other prefix are ignored.
			if(skillId / 100 == 6001)
			{
				boss[0] = skillId;
			}
			else if(skillId / 100 == 6002)
			{
				boss[1] = skillId;
			}
			else if(skillId / 100 == 6003)
			{
				boss[2] = skillId;
			}
		}
		for(int i = 0;i<boss.Length;i++)
		{
			int skillId = boss[i];
			Transform _item = skillPanel.FindChild("skillList/item"+i);

			string temp = string.Empty;
			int lv = 0;
			bool first = false;
			Debug.LogError("skillId"+skillId);
			// An empty slot shows the first skill of its line at level 0 with the activation text;
			// otherwise the level comes from the learned skill's template.
			if(skillId == 0)
			{
				skillId = FIRET_SKILLID[i];
				temp += "激活条件：";
				lv = 0;
				first = true;
			}
			else
			{
				skillId = boss[i];
				Debug.LogError("skillId"+skillId);
				temp += "提升条件：";
				lv = MainScripts.GetDataBase.skill[skillId].m_lv;
			}
			temp += "通过" + classStrArray[i] + "的指定考试";

			BaseSkillTemplate skill = MainScripts.GetDataBase.skill[skillId];

			_item.FindChild("skillName/vaule").GetComponent<UILabel>().text = skill.m_name;
			_item.FindChild("skillLevel/vaule").GetComponent<UILabel>().text = lv + "(当前等级)";

			//10级后不再变化
			if(skill.m_lv < 10)
			{
				if(!first)
				{
					skillId ++;
				}
				skill = MainScripts.GetDataBase.skill[skillId];
				_item.FindChild("skillInfo/Label").GetComponent<UILabel>().text = "[004374]下一级效果：[E24911]" + skill.m_tips;
			}
			else
			{
				_item.FindChild("skillInfo/Label").GetComponent<UILabel>().text = "[004374]本级效果：[E24911]" + skill.m_tips;
			}
			_item.FindChild("skillTips/Label").GetComponent<UILabel>().text = temp;
			_item.FindChild("skillIcon").GetComponent<UISprite>().spriteName = skill.m_icon;
		}
	}

	public void BossPassExamHanlde()
	{
		Staff_Data.BossPassExam_Read data = ClientSocketData.staffData.bossPassExam_Read;
		Staff staff =	MainScripts.playDataManage.company.staffList[data.m_staffId];
		// Replaces the skill, study and exam arrays with fresh copies sized by the reply lengths.
		// No UI is redrawn here.
		staff.skillList = new int[data.skillLen];
		for(int i = 0;i<data.skillLen;i++)
		{
			staff.skillList[i] = data.skillList[i];
		}
		staff.stadyList = new byte[data.stadyLevelLen];
		for(int i = 0;i<data.stadyLevelLen;i++)
		{
			staff.stadyList[i] = data.stadyLevelList[i];
		}
		staff.examStateList = new byte[data.examStateLen];
		for(int i = 0;i<data.examStateLen;i++)
		{
			staff.examStateList[i] = data.examStateList[i];
		}
	}
	/// <summary>
	/// 根据当前考试类型，获取对应老板技能
	/// </summary>
	/// <returns>The level skill.</returns>
	public string BossLevelSkillStr()
	{
		string str = string.Empty;
		staffList = MainScripts.playDataManage.company.staffList;
		// The current game type is used as the exam's CharacterType, and ExamingId returns an exam
		// id that is used as the key into the exam table.
		int examType = ClientSocketData.createGameData.progressDetailHandle_Read.gameType;
		int skillId = ExamingId(examType);
		BaseSkillTemplate skill = MainScripts.GetDataBase.skill[MainScripts.GetDataBase.exam[skillId].m_skill];
		str = "[" + skill.m_name + "LV."+skill.m_lv+"]";


		return str;
	}
	#endregion
}
