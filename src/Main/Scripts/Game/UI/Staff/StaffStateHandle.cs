using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public class StaffStateHandle : MonoBehaviour 
{
	private GameObject m_ChooseStaffPanel;    //staff面板
	private GameObject m_ChooseStaffPanelObj;    //staff面板
	
	
	/// <summary>
	/// Seat type of the last clicked seat; together with pos it identifies the seat and filters
	/// which staff the list offers.
	/// </summary>
	StaffType NowStaffType;
	int pos;//选中的rolemodel的位置
	/// <summary>
	/// Same dictionary as the company staff list, keyed by serial id; assigned on every seat click,
	/// so it must be set before the list is built or a drag starts.
	/// </summary>
	Dictionary<int, Staff> staffList;//员工集合
	
	
	Camera UIcamera;
	Camera camera;
	Vector3 clickPos;//点击位置
	GameObject modelObj=null;//替身
	
	int moveStaffId;//移动员工id
	/// <summary>
	/// Serial id of the staff member already seated at the clicked seat, or 0 when the seat is
	/// empty; tips and replace requests depend on it.
	/// </summary>
	int staffTabId = 0;//tab员工ID
	
	
	GameObject clickSeat;//点击座位
	
	
	int dragState = 0;//0：为拖拽   1：点下时   2：拖出
	
	/// <summary>
	/// When true, releasing a drag first sends the current occupant to position 0 before seating
	/// the dragged staff member.
	/// </summary>
	bool isReplace=false;
	
	Transform modelTran;
	
	GameObject StaffTabPanel;
	
	// Use this for initialization
	void Start () 
	{
		// Cameras are looked up by object name only when they were not assigned beforehand;
		// TitleNameList must exist before any title is shown or cleared.
		if (UIcamera == null) 
		{
			UIcamera = GameObject.Find("Camera").GetComponent<Camera>();
		}
		if(camera == null)
		{
			camera =GameObject.Find("SceneCamera").GetComponent<Camera>();
		}
		TitleNameList = new List<GameObject> ();
	}
	
	// Update is called once per frame
	void Update () 
	{
		//点下时
		if (Input.GetMouseButtonDown(0)) 
		{
			RaycastHit hit;
			Ray ray = UIcamera.ScreenPointToRay(Input.mousePosition);
			ray = UIcamera.ScreenPointToRay(Input.mousePosition);
			// The ray is cast through the UI camera, so only UI colliders such as list portraits
			// can start a drag.
			if (Physics.Raycast(ray, out hit)) 
			{
				GameObject gameObj = hit.collider.gameObject;
				if(gameObj.name == "roleModel")
				{
					Debug.Log("gameObj.name == roleModel");
					clickPos = Input.mousePosition;
					dragState = 1;
					// The flag holds the staff serial id written when the list item was built, and
					// it is later used as the key into staffList.
					moveStaffId=gameObj.GetComponent<UIFlag>().flag;
				}
			}

		}
		
		//释放时
		if (Input.GetMouseButtonUp(0)) 
		{
			//在替换区域
			if(dragState==2)
			{
				//替换区域
				if(isReplace)
				{
					// In replace mode the seated staff member is first moved to position 0, and
					// the dragged one is then sent into the same seat.
					SendEnter(staffTabId,0);
				}

				SendEnter(moveStaffId,pos);
				CloseChooseStaffPanel();
			}
			//清空替身
			if(modelObj!=null)
			{
				LoadingResourceType.DestoryObject(modelObj);
			}
			dragState = 0;
		}
		
		//拖拽时
		if(Input.GetMouseButton(0))
		{
			//如果是点下时
			if(dragState==1)
			{
				// Dragging counts as "out" only above 150 pixels from the screen bottom; it falls
				// back below 110 pixels, so between the two heights the state does not flicker
				// back and forth.
				if(Input.mousePosition.y> 150f)
				{

					Debug.Log("拖出去");
					modelTran.position=UISceenPosToWorldPos(Input.mousePosition);
					HideStaffTips();
					dragState =2;

					//加载模型
					Staff tempStaff=staffList[moveStaffId];
					string tempModel=tempStaff.staffTemplate.m_model;
					GameObject roleRes=Resources.Load("Model/Role/"+tempModel)as GameObject;
					if (roleRes == null) 
					{
						// If the staff template names a model that cannot be loaded, a fixed
						// default role model is used so the drag still shows something.
						roleRes=Resources.Load("Model/Role/role2001_1")as GameObject;
					}
					GameObject tempRole = (GameObject)GameObject.Instantiate(roleRes);
					tempRole.transform.parent=modelTran;
					tempRole.transform.localPosition=new Vector3(0f,-0.2f,0f);
					tempRole.transform.localScale=Vector3.one;
					modelObj=tempRole;
					Role role=tempRole.AddComponent<Role>();
					role.m_Animation=role.transform.GetComponent<Animation>();
					role.Play("act10011",WrapMode.Loop,1f);
					dragState=2;
				}
			}
			else if(dragState==2)
			{

				modelTran.position=UISceenPosToWorldPos(Input.mousePosition);
				
				if(Input.mousePosition.y<110f)
				{
					dragState =1;
					if(modelObj!=null)
					{
						LoadingResourceType.DestoryObject(modelObj);
					}
				}
			}
		}
		
	}
	
	//打开选择员工面板
	public void OpenChooseStaffPanel(bool isReplace=false)
	{
		this.isReplace = isReplace;
		// Loading may wait on an asset bundle, so the list is built only after the coroutine has
		// the panel object.
		StartCoroutine (OpenChooseStaff_Ie());
	}
	
	IEnumerator OpenChooseStaff_Ie()
	{
		// The panel is loaded only when the cached object is missing; the editor loads it from
		// resources, and builds download and unpack a bundle first.
		if(m_ChooseStaffPanelObj == null)
		{
			if(MainScripts.isEditor)
			{
				LoadingResourceType.GetResourceLoad(out m_ChooseStaffPanelObj, "Windows/StaffView/ChooseStaffPanel", MainScripts.GetAnchor.transform, true);
			}
			else
			{
				yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty,
				                                                                 "ChooseStaffPanel",
				                                                                 Resource_Type.Resource_Windows));
				m_ChooseStaffPanelObj = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().BundleObj("ChooseStaffPanel",
				                                                        Resource_Type.Resource_Windows);
			}
		}
		m_ChooseStaffPanel = m_ChooseStaffPanelObj.transform.Find("ChooseStaffPanel").gameObject;
		
		
		modelTran=m_ChooseStaffPanel.transform.Find("model");
		
		
		UpdateChooseStaffList();
	}
	
	#region 员工进入回包
	
	//员工进入
	public void StaffEnterHandle()
	{
		// The reply is dequeued before the result check, so a failed reply is still consumed and
		// skipped.
		Staff_Data.StaffEnter_Read staffEnter_Read = ClientSocketData.staffData.staffEnterQueue.Dequeue();
		Debug.LogError("StaffEnterHandle");
		if(staffEnter_Read.m_result != 0)
		{
			Debug.LogError("staffEnter_Read.m_result != 0");
			return;
		}
		
		Staff tempStaff = MainScripts.playDataManage.company.staffList[staffEnter_Read.m_staffId];
		
		if(staffEnter_Read.m_state==0)
		{
			// For a leave, the seat info is hidden using the old enterPos, which is why this runs
			// before enterPos is overwritten below.
			MainScripts.GetAnchor.GetComponent<ChangeSceneHandle>().HideSeatInfo((int)tempStaff.staffType, tempStaff.enterPos);
		}
		
		byte temppos = staffEnter_Read.m_enterPos;
		
		tempStaff.state = staffEnter_Read.m_state;
		tempStaff.enterPos = temppos;
		//进入雇员
		if(staffEnter_Read.m_state==1)
		{
			MainScripts.GetAnchor.GetComponent<StaffActionEvent>().EnterSecne(staffEnter_Read.m_staffId);
			MainScripts.GetAnchor.GetComponent<ChangeSceneHandle>().ShowSeatInfo(tempStaff);
		}
		//退出雇员
		else if(staffEnter_Read.m_state==0)
		{
			MainScripts.GetAnchor.GetComponent<StaffActionEvent>().OutScene(staffEnter_Read.m_staffId);
		}
		// Guide progress is checked after every successful enter or leave.
		EnterByGuideHandle ();                                                                             
	}

		//通过获得任务判断是否升级了,执行新手引导中的事件
	public void EnterByGuideHandle()
	{
		Dictionary<int, Task> taskList = MainScripts.playDataManage.taskManage.taskList;
		Task task=null;
		// Only the first story task found is examined; the dictionary's enumeration order decides
		// which one that is if there are several.
		foreach(Task ttemp in taskList.Values)
		{
			if(ttemp.taskType==TaskForm.Story)
			{
				task=ttemp;
				break;
			}
		}

		if(task==null)
		{
			Debug.LogError("storyTask == null");
			return;
		}
		if(task.taskId==100003)
		{
			// Counts staff currently in the scene (state 1); with four or more the story reward is
			// claimed and the guide seat panel closed, otherwise the guide panel is shown again.
			int staffNum=0;
			foreach(Staff ttemp in MainScripts.playDataManage.company.staffList.Values)
			{
				if(ttemp.state== 1)
				{
					staffNum++;
				}
			}
			
			if(staffNum>=4)
			{
				MainScripts.GetAnchor.GetComponent<UITaskNewHandle>().StoryGetRew(task.taskId);
				MainScripts.GetAnchor.GetComponent<GuideOtherHandle>().CloseGuideSeatPanel();
			}
			else
			{
				StartCoroutine(MainScripts.GetAnchor.GetComponent<GuideOtherHandle>().ShowGuideSeatPanel());
			}
		}
	}
	
	
	void SendEnter(int staffid,int pos)
	{
		// Reuses the single shared write packet; position 0 is used by this class to take a staff
		// member out.
		Staff_Data.StaffEnter_Write staffEnter_Write = ClientSocketData.staffData.staffEnter_Write;
		// The position is cast to a byte, so values above 255 wrap around (for example 256 becomes
		// 0).
		staffEnter_Write.m_enterPos = (byte)pos;
		staffEnter_Write.m_staffId = staffid;
		staffEnter_Write.Send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);
	}
	
	#endregion 
	//转换UIworld坐标到UI上
	Vector3 UISceenPosToWorldPos(Vector3 SceenPos)
	{
		return UIcamera.ScreenToWorldPoint(new Vector3(SceenPos.x,SceenPos.y,SceenPos.z));
	}
	
	#region 选中事件
	
	//点击座位
	public void ClickSeat(int type,int pos,GameObject clickSeat)
	{
		// Seat clicks are ignored while a game is being made or outsourcing is playing.
		if(ClientSocketData.createGameData.newGameDataManager.isMakeGame)
		{
			return;
		}
		if(MainScripts.GetAnchor.GetComponent<UIOutsourcing>().isPlayOutSourcing()){
			return;
		}
		this.clickSeat = clickSeat;
		staffList = MainScripts.playDataManage.company.staffList;
		NowStaffType = (StaffType)type;
		this.pos = pos;
		
		CheckOpenType();
	}
	
	//判断是否在之前选中员工
	void CheckOpenType()
	{
		bool isHaveStaff=false;
		// The loop does not stop at the first match; if several staff share this type and
		// position, the last one enumerated becomes staffTabId.
		foreach(Staff tempStaff in  staffList.Values)
		{
			if(tempStaff.staffType==NowStaffType && tempStaff.enterPos==pos)
			{
				staffTabId = tempStaff.m_SerialId;
				isHaveStaff=true;
			}
		}
		
		if(isHaveStaff)
		{
			//打开员工操作界面
			StartCoroutine(OpenStaffTabPanel());
		}
		else
		{
			
			//打开可选员工界面
			staffTabId = 0;
			OpenChooseStaffPanel ();
		}
	}
	
	IEnumerator OpenStaffTabPanel()
	{
		ShowAllNameTitle (staffTabId);

		yield break;
	}
	
	
	
	//退出场景
	void OutScence()
	{
		// Moves the seated staff member to position 0, which the enter reply then handles as a
		// leave.
		SendEnter(staffTabId,0);
		CloseStaffTabPanel();
	}
	
	//更换人员
	void ReplaceStaff()
	{
		// Opens the list in replace mode so that releasing a drag sends the occupant out before
		// seating the new one.
		OpenChooseStaffPanel(true);
		CloseStaffTabPanel();
	}
	//查看信息
	void CheckInfo()
	{
		MainScripts.GetAnchor.GetComponent<UIStaffFile>().OpenStaffFile(staffTabId, false);
		CloseStaffTabPanel();
	}
	//培训
	void TabFoster()
	{
		MainScripts.GetAnchor.GetComponent<UIStaffFosterHandle>().OpenStaffFoster(staffTabId);
		CloseStaffTabPanel();
	}

	void TabEquip()
	{
		StartCoroutine(MainScripts.GetAnchor.GetComponent<EquipHandle>().OpenStaffFoster(staffTabId));
		CloseStaffTabPanel();
	}
	void CloseStaffTabPanel()
	{
		ClearTitleNameList();
		LoadingResourceType.DestoryObject(StaffTabPanel);
	}

	//主面板打开招聘界面
	void OpenRecruitByStaff()
	{
		MainScripts.GetAnchor.GetComponent<MainViewHandle>().OpenRecruitBtn();
		CloseChooseStaffPanel();
	}
	#endregion
	
	#region 员工信息tips
	//打开tips
	void OpenStaffTips(int staffId)
	{
		//如果未加载员工的情况下，不出现tips
		if (staffTabId == 0) 
		{
			return;
		}
		//选择员工的信息
		Staff nowStaffTemplate = MainScripts.playDataManage.company.staffList [staffTabId];
		//Tips的宽度
		float StaffInfoTips_WIDTH = 574f;

		Staff showTipsStaff = MainScripts.playDataManage.company.staffList[staffId];
		
		Transform StaffInfoTips=m_ChooseStaffPanel.transform.Find("staffInfoTips");
		StaffInfoTips.gameObject.SetActive(true);
		
		// Scale and alpha are reset because HideStaffTips fades the tip's alpha to 0.
		StaffInfoTips.localScale=Vector3.one;
        StaffInfoTips.GetComponent<UIPanel>().alpha =1f;
		
		StaffInfoTips.Find("name/name").GetComponent<UILabel>().text=showTipsStaff.m_Name;
		
		//属性
		Transform abilyPos=StaffInfoTips.Find("abily");
		
		// Shows three attributes and each one's difference from the seated staff member. For
		// example, 12 against 9 shows +3 with the y_Tips3 mark, 9 against 12 shows 3 with y_Tips1,
		// and equal values hide the marker.
		for(int i=0;i<3;i++)
		{

			Transform abilyItem=abilyPos.Find("abily"+i);
			
			int nowNum=showTipsStaff.GetStaffAttributeOfNum(i+1);

			abilyItem.Find("icon").GetComponent<UISprite>().spriteName="proicon_"+(int)showTipsStaff.GetStaffAbilityOfNum(i+1);

			abilyItem.Find("num").GetComponent<UILabel>().text = nowNum.ToString();

			
			Transform ChangeVaule=abilyItem.Find("changeVaule");
			
			int differVaule=nowNum-nowStaffTemplate.GetStaffAttributeOfNum(i+1);
			
			if(differVaule==0)
			{
				ChangeVaule.gameObject.SetActive(false);
			}
			else if(differVaule>0)
			{
				ChangeVaule.gameObject.SetActive(true);
				ChangeVaule.Find("mark").GetComponent<UISprite>().spriteName="y_Tips3";
				ChangeVaule.Find("num").GetComponent<UILabel>().text=differVaule.ToString();
			}
			else
			{
				ChangeVaule.gameObject.SetActive(true);
				ChangeVaule.Find("mark").GetComponent<UISprite>().spriteName="y_Tips1";
				ChangeVaule.Find("num").GetComponent<UILabel>().text=(-differVaule).ToString();
			}
		}
		
		//技能
		Transform skillPos=StaffInfoTips.Find("skill");
		
		for(int i=0;i<4;i++)
		{
			Transform skillItem=skillPos.Find("skill"+i);
			//判断雇员的技能
			if(i<showTipsStaff.skillList.Length && showTipsStaff.skillList[i]>0 && MainScripts.GetDataBase.skill.ContainsKey(showTipsStaff.skillList[i]))
			{
				skillItem.gameObject.SetActive(true);
				skillItem.Find("icon").GetComponent<UISprite>().spriteName =MainScripts.GetDataBase.skill[showTipsStaff.skillList[i]].m_icon;
				//技能tips
				string info=MainScripts.GetDataBase.skill[showTipsStaff.skillList[i]].m_tips;
				//如果有技能等级提升的tip  提示只保留第一个tip
				int index=info.IndexOf("→");
				//不包含技能等级提升的tip
				if(index<0)
				{
					Debug.Log("index"+index);
					index=info.Length;
				}
				info=info.Substring(0,index);
				//清除key后缀tip的颜色
				Regex r = new Regex(@"\[[^\[]*\]");  
				info = r.Replace(info,System.String.Empty);
				
				skillItem.Find("info").GetComponent<UILabel>().text ="[004374]"+info;
			}
			else
			{
				skillItem.gameObject.SetActive(false);
			}
		}
		
		
		//布局Tips
		Transform StaffItem = m_ChooseStaffPanel.transform.Find("StaffList/chooseSaffItem" + staffId + "/roleModel");
		
		float posX = StaffItem.position.x;


		Transform rightPos = m_ChooseStaffPanel.transform.Find ("rightpos");

		Transform leftPos = m_ChooseStaffPanel.transform.Find ("leftPos");

		// The tip is first centred on the portrait's x, then clamped so its 574-unit width stays
		// between rightpos and leftPos. For example, a right bound of 400 and a tip x of 200 give
		// 200+287 > 400, so x becomes 113.
		StaffInfoTips.position = new Vector3(StaffItem.position.x,StaffInfoTips.position.y,StaffInfoTips.position.z);
		//在右侧部分超出了tips的一半，则把x轴位置向左移
		if(StaffInfoTips.localPosition.x + StaffInfoTips_WIDTH/2 > StaffInfoTips.parent.InverseTransformPoint(rightPos.position).x)
		{
			Debug.LogError("aaaaaaaaaaaaaaa");
			Debug.LogError("Tips.InverseTransformPoint(rightPos.position).x"+StaffInfoTips.parent.InverseTransformPoint(rightPos.position).x);
			posX = StaffInfoTips.parent.InverseTransformPoint(rightPos.position).x - StaffInfoTips_WIDTH/2;
			StaffInfoTips.localPosition=new Vector3(posX,StaffInfoTips.localPosition.y,StaffInfoTips.localPosition.z);
		}
		//在左侧部分小于tips的一半，则把x轴位置向右移
		if(StaffInfoTips.localPosition.x - StaffInfoTips_WIDTH/2 < StaffInfoTips.parent.InverseTransformPoint(leftPos.position).x)
		{
			posX = StaffInfoTips.parent.InverseTransformPoint(leftPos.position).x+StaffInfoTips_WIDTH/2;
			StaffInfoTips.localPosition=new Vector3(posX,StaffInfoTips.localPosition.y,StaffInfoTips.localPosition.z);
		}

		Transform arrow = StaffInfoTips.Find ("jiantou");
		// The arrow is put back over the portrait's x, so it still points at the staff member
		// after the tip is shifted.
		arrow.position = new Vector3(StaffItem.position.x,arrow.position.y,arrow.position.z);
	}

	//隐藏tips
	void HideStaffTips()
	{
		Transform StaffInfoTips=m_ChooseStaffPanel.transform.Find("staffInfoTips");
		// Fades the tip out over 0.1 seconds instead of deactivating it.
		TweenAlpha.Begin(StaffInfoTips.gameObject,0.1f,0);
	}
	#endregion
	
	#region 雇员列表
	//更新雇员列表
	public void UpdateChooseStaffList()
	{
		Debug.Log("UpdateChooseStaffList");
		Transform StaffList=m_ChooseStaffPanel.transform.Find("StaffList");
		GameObject chooseStaffRes =Resources.Load("Windows/StaffView/chooseSaffItem")as GameObject;
		if(chooseStaffRes==null)
		{
			Debug.LogError("chooseSaffItem == null");
			return;
		}
		
		//符合类型员工数量
		int staffNum=0;
		
		List<Staff> nowStaffList = new List<Staff> ();
		// Only staff of the clicked seat's type who are not in the scene (state 0) are offered.
		foreach(Staff tempStaff in staffList.Values)
		{
			if(tempStaff.staffType==NowStaffType && tempStaff.state==0)
			{
				nowStaffList.Add(tempStaff);
			}
		}
		
		//按星级从高到低排序
		for(int count=nowStaffList.Count;count>0;count--)
		{
			for(int i=0;i<count-1;i++)
			{
				if(nowStaffList[i].grade<nowStaffList[i+1].grade)
				{
					Staff temp=nowStaffList[i];
					nowStaffList[i]=nowStaffList[i+1];
					nowStaffList[i+1]=temp;
				}
			}
		}
		
		foreach(Staff staff in nowStaffList )
		{
			{
				GameObject staffItem=(GameObject)GameObject.Instantiate(chooseStaffRes);
				staffItem.transform.parent=StaffList;
				// Items are laid out left to right, 173 units apart, in sorted order.
				staffItem.transform.localPosition = new Vector3(staffNum * 173,0,0);
				staffItem.transform.localScale=Vector3.one;
				
				
				staffItem.transform.Find("roleModel/bg").GetComponent<UISprite>().color = ShadowBgColro(staff.grade);
				// The serial id is stored on the portrait so that a press in Update knows which
				// staff member is being dragged.
				staffItem.transform.Find("roleModel").GetComponent<UIFlag>().flag = staff.m_SerialId;
				MainScripts.GetAnchor.GetComponent<UIStaffHandle>().UpdateStaffName(staffItem.transform.Find("name"),staff);
				staffItem.transform.FindChild("bottom").GetComponent<UISprite>().spriteName="y_pattern"+staff.grade;
				staffItem.transform.FindChild("roleModel").GetComponent<UISprite>().spriteName=staff.staffTemplate.m_model;
				staffItem.transform.Find("type").GetComponent<UISprite>().spriteName="type"+(int)staff.staffType;
				//设置星星
				staffItem.transform.FindChild("star/star"+staff.grade).gameObject.SetActive(true);
				staffItem.transform.FindChild("roleModel").GetComponent<UIGameButtonMessage>().index=staff.m_SerialId;
				
				staffItem.transform.FindChild("roleModel").GetComponent<BoxCollider>().center=new Vector3(0,0,-1);
				
				// The name encodes the serial id, which lets OpenStaffTips find this item's
				// portrait by path.
				staffItem.name = "chooseSaffItem" + staff.m_SerialId;
				staffNum++;
			}
		}
		
		//招募按钮
		StaffList.FindChild("inviteStaff").localPosition=new Vector3(staffNum * 173,0,0);
		StaffList.FindChild("inviteStaff").gameObject.SetActive(true);
		
	}
	
	//更换人员背景颜色
	private Color ShadowBgColro(int grade)
	{
		var shadowColor = new Color();
		
		// Grades 1 to 5 each get a fixed colour; any other grade keeps the default Color, which is
		// fully transparent black.
		switch(grade)
		{
		case 1:
			shadowColor = new Color(203 / 255f, 192 / 255f, 198 / 255f);
			break;
		case 2:
			shadowColor = new Color(42 / 255f, 173 / 255f, 23 / 255f);
			break;
		case 3:
			shadowColor = new Color(0,174 / 255f, 217 / 255f);
			break;
		case 4:
			shadowColor = new Color(169 / 255f, 6 / 255f, 184 / 255f);
			break;
		case 5:
			shadowColor = new Color(255 / 255f, 122 / 255f, 0);
			break;
		default:
			break;
		}
		
		return shadowColor;
	}
	
	#endregion
	
	//关闭
	void CloseChooseStaffPanel()
	{
		if(m_ChooseStaffPanelObj != null)
		{
			LoadingResourceType.DestoryObject(m_ChooseStaffPanelObj);
		}
	}
	
	#region 雇员按钮
	List<GameObject> TitleNameList;
	void ShowAllNameTitle(int staffId)
	{
		Dictionary<int, Role> sceneStaffList = MainScripts.playDataManage.company.sceneStaffList;
		GameObject nameTitleRes = Resources.Load ("Windows/StaffView/TitleName") as GameObject;
		// Creates a title only for the scene role whose staff serial id matches; other roles are
		// skipped.
		foreach (Role role in sceneStaffList.Values) 
		{
			if(role.staff.m_SerialId != staffId)
			{
				continue;
			}
			
			GameObject tempNameTitle=(GameObject)Instantiate(nameTitleRes);
			tempNameTitle.transform.parent=MainScripts.GetAnchor.transform;
			tempNameTitle.transform.localScale=Vector3.one;
			// The role's scene position is projected to the screen through the scene camera, then
			// back into UI space through the UI camera, so the title sits over the model.
			Vector3 worldPos=camera.WorldToScreenPoint(role.transform.position);
			Vector3 tempPos=UIcamera.ScreenToWorldPoint(new Vector3(worldPos.x, worldPos.y , 0));
			tempNameTitle.transform.position=tempPos;
			MainScripts.GetAnchor.GetComponent<UIStaffHandle>().UpdateStaffName(tempNameTitle.transform.Find("name"), role.staff);
			string name = role.staff.m_Name;
			float nameLen = CountNameLen(name);
			{
							// nameLen is a float, so the halving is not integer division. For
							// example, two Chinese characters count 4, giving 42 + 50 = 92; three
							// Latin letters count 3, giving 79.5, which is truncated to 79.
							tempNameTitle.transform.Find("bg").GetComponent<UISprite>().width=(int)(42 + nameLen / 2 * 25);
			} 
			tempNameTitle.AddComponent<StaffHeadShow>().SetRole(role.transform);
			tempNameTitle.transform.Find("StaffTabPanel").gameObject.SetActive(true);
			tempNameTitle.name="ChooseTab";

			// The equip button is hidden unless the main view allows the edit-staff icon.
			if(!MainScripts.GetAnchor.GetComponent<MainViewHandle>().CheckIfShowIcon((int)BuildType.editStaff))
			{
				tempNameTitle.transform.Find("StaffTabPanel/equip").gameObject.SetActive(false);
			}
			TitleNameList.Add(tempNameTitle);
		}
		// The mask background stays on until ClearTitleNameList turns it off.
		MainScripts.GetAnchor.GetComponent<MainViewHandle>().m_mainPane.transform.Find("maskBg").gameObject.SetActive(true);
	}

	private int CountNameLen(string name)
	{
		int num = 0;
		for(int i=0,max=name.Length; i<max; i++)
		{
			// Chinese characters count as two width units and every other character as one.
			if (CommonFunction.IsChineseLetter(name[i]))
				num += 2;
			else
				num ++;
		}
		return num;
	}
	
	/// <summary>
	/// Destroys every title created by ShowAllNameTitle, empties the list so titles are not
	/// destroyed twice, and hides the mask again.
	/// </summary>
	void ClearTitleNameList()
	{
		foreach(GameObject temp in TitleNameList)
		{
			Destroy(temp.gameObject);
		}
		TitleNameList.Clear();
		MainScripts.GetAnchor.GetComponent<MainViewHandle>().m_mainPane.transform.Find("maskBg").gameObject.SetActive(false);
	}
	#endregion
}
