/*
 * Drives the staff management window. It loads the window, lists the company's staff of the chosen
 * type sorted by grade, and fills up to three deployment slots; how many slots are open depends on
 * the company scene id. StaffEnter_Click and StaffEnterOut_Click send staff-enter requests over
 * the game socket. StaffEnterHandle then applies the queued reply to the staff record and moves
 * the card between the list and a slot. Update watches for a half-second press on any card to open
 * that staff's file. enterStaffId mirrors which serial id sits in each slot and is rebuilt by
 * UpdateStaffListShow, so the window must be opened before the click handlers run.
 */
using System;  
using System.Collections;  
using System.Collections.Generic;  
using UnityEngine; 
public class UIStaffManage : MonoBehaviour
{
    /// <summary>
    /// Root of the instantiated window, null until the first open; every Find path in this class is
    /// relative to it.
    /// </summary>
    GameObject m_StaffManage;
    /// <summary>
    /// Card background hit at mouse-down; it is read when the long press completes and then
    /// cleared.
    /// </summary>
    GameObject m_PressObj;
    /// <summary>
    /// Type of the selected tab. It filters the listed staff and, minus one, indexes positionName.
    /// </summary>
    StaffType nowChooseType;

    /// <summary>
    /// Indexed by (int)StaffType - 1, so the default tab value 2 reads index 1.
    /// </summary>
    string[] positionName = new string[5] { "前台", "策划", "美工", "程序", "市场" };

    Transform moveTran;//离场移动
    int moveStaffId;
    bool ifDrag;//点击拖
    bool ifPress;//点击长按

    /// <summary>
    /// The company's own staff dictionary keyed by serial id, assigned when the window opens; the
    /// click handlers and StaffEnterHandle look staff up here.
    /// </summary>
    Dictionary<int, Staff> staffList;
    Ray ray;
    RaycastHit uiHit;
    Camera UIcamera;
    /// <summary>
    /// Serial id held by each deployment slot, 0 when empty; slot i holds the staff whose enterPos
    /// is i + 1.
    /// </summary>
    int[] enterStaffId;//出战id
    /// <summary>
    /// Count of open deployment slots, set by countPosMax and used to size enterStaffId.
    /// </summary>
    int posMax;//出战位置最大值

    void Start()
    {
        // Camera under SystemRoot that turns the mouse position into the ray Update casts at the
        // UI cards.
        UIcamera = GameObject.Find("SystemRoot").transform.FindChild("Camera").GetComponent<Camera>();
    }
    void Update()
    {
        //点击长按名片
        if (Input.GetMouseButtonDown(0))
        {

            //射线检测
            ray = UIcamera.ScreenPointToRay(Input.mousePosition);//调用城市地图NGUI相机
            // Physics.Raycast only finds objects with 3D colliders, so cards are pickable only
            // through their colliders.
            if (Physics.Raycast(ray, out uiHit, Mathf.Infinity))
            {
                GameObject obj = uiHit.collider.gameObject;
                // Only the two card backgrounds start a press: staffSurbg on list cards and
                // Enterbg on slot cards. Both carry the serial id in UIGameButtonMessage.index.
                if (obj.name == "staffSurbg" || obj.name == "Enterbg")
                {
                    m_PressObj = obj;
                    pressStartPos = Input.mousePosition;
                    ifPress = true;
                    pressStartTime = Time.time;
                }
            }
        }

        if (ifPress)
        {
            // Moving more than 10 pixels from the press point cancels the long press, as in a
            // drag.
            if (Vector2.Distance(Input.mousePosition, pressStartPos) > 10)
            {
                ifPress = false;
            }
            // After 0.5 seconds of holding, the file opens once and tracking stops, so it does not
            // fire again on later frames.
            if (Time.time - pressStartTime >= 0.5f)
            {
                ifPress = false;
                int id = m_PressObj.GetComponent<UIGameButtonMessage>().index;
                // Lookup uses the serial id stored on the card, so the card must still match an
                // entry in the company's staff list.
                Staff staff = MainScripts.playDataManage.company.staffList[id];
                MainScripts.GetAnchor.GetComponent<UIStaffFile>().OpenStaffFile(m_StaffManage.transform, staff);
                m_PressObj = null;
            }
        }

        //长按抬起
        if (Input.GetMouseButtonUp(0))
        {
            // Releasing before 0.5 seconds only cancels the press; no click is handled here.
            if (ifPress)
            {
                ifPress = false;
            }
        }
    }
    #region 窗体
    /// <summary>
    /// In the editor the window is loaded synchronously from Resources; otherwise a coroutine
    /// downloads the bundle first. Either way it reuses an existing window and opens on the
    /// Designer tab (type 2).
    /// </summary>
    public void OpenStaffManage()
    {
        if(MainScripts.isEditor){
            if (m_StaffManage == null)
                LoadingResourceType.GetResourceLoad(out m_StaffManage, "Windows/StaffView/StaffManage", MainScripts.GetAnchor.transform,true);
            staffList = MainScripts.playDataManage.company.staffList;
            StaffManageChooseButton(2);//默认设计开始
        }
        else{
            StartCoroutine(OpenStaffManage_IE());    
        }        
    }

    IEnumerator OpenStaffManage_IE()
    {
        if (m_StaffManage == null)
        {
            // The bundle download must finish before InstanceObject can create the window. This
            // runs only while m_StaffManage is null, so later opens reuse the same object.
            yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty,"StaffManage",Resource_Type.Resource_Windows));
            m_StaffManage = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("StaffManage",MainScripts.GetAnchor.transform,Resource_Type.Resource_Windows,true);
        }
        staffList = MainScripts.playDataManage.company.staffList;
        StaffManageChooseButton(2);//默认设计开始
    }
    //职位选择
    void StaffManageChooseButton(int index)
    {
        // Order matters: tab visuals first, then the type, then the panel rebuild, which reads
        // nowChooseType.
        SetChooseButtonName(index);
        nowChooseType = (StaffType)index;
        UpdateStaffPanel();
    }

    /// <summary>
    /// Swaps each of the four tabs between its _1 and _0 sprite and checks the matching toggle. A
    /// type outside 2 to 5 therefore only resets the sprites.
    /// </summary>
    void SetChooseButtonName(int type)
    {
        Transform chooseBtn = m_StaffManage.transform.FindChild("ChooseButton");
        chooseBtn.Find("Designer/name").GetComponent<UISprite>().spriteName = type == 2 ? "tab2_1" : "tab2_0";
        chooseBtn.Find("Artist/name").GetComponent<UISprite>().spriteName = type == 3 ? "tab3_1" : "tab3_0";
        chooseBtn.Find("Programmer/name").GetComponent<UISprite>().spriteName = type == 4 ? "tab4_1" : "tab4_0";
        chooseBtn.Find("Market/name").GetComponent<UISprite>().spriteName = type == 5 ? "tab5_1" : "tab5_0";
		#region 统一选中。。
		switch((StaffType)type)
		{    
			case StaffType.Designer:
				UIToggle toggle=chooseBtn.Find("Designer/Designer").GetComponent<UIToggle>();
				toggle.isChecked=true;
				break;
			case StaffType.Artist:
				toggle=chooseBtn.Find("Artist/Artist").GetComponent<UIToggle>();
				toggle.isChecked=true;
				break;
			case StaffType.Programmer:
				toggle=chooseBtn.Find("Programmer/Programmer").GetComponent<UIToggle>();
				toggle.isChecked=true;
				break;
			case StaffType.Market:
				toggle=chooseBtn.Find("Market/Market").GetComponent<UIToggle>();
				toggle.isChecked=true;
				break;
		}
		#endregion
	}

	List<Staff> ChooseStaffList;
    /// <summary>
    /// Rebuilds ChooseStaffList for the current type and then redraws the list and the slots.
    /// </summary>
    void UpdateStaffPanel()
    {
        ChooseStaffList = new List<Staff>();
        var chooseList = new List<Staff>();

        foreach (Staff staff in staffList.Values)
        {
            if (staff.staffType == nowChooseType)
            {
                chooseList.Add(staff);
            }
        }

        //从高星到低星排序
        Staff pp;
        // Bubble sort, descending by grade: each pass moves the lowest grade among the first i
        // items to index i - 1. For example, grades [1,3,2] become [3,2,1]. Equal grades are never
        // swapped, so they keep their dictionary order.
        for (int i = chooseList.Count; i > 0; i--)
        {
            for (int j = 0; j < i - 1; j++)
            {
                if (chooseList[j].grade < chooseList[j + 1].grade)
                {
                    pp = chooseList[j];
                    chooseList[j] = chooseList[j + 1];
                    chooseList[j + 1] = pp;
                }
            }
        }
        ChooseStaffList = chooseList;
        //把选出来的员工放到list里显示
        var title = m_StaffManage.transform.FindChild("staffEnter/Title/Label");
        // Both headings use the same positionName entry as the selected tab, with different
        // prefixes.
        title.GetComponent<UILabel>().text = "出战" + positionName[(int)nowChooseType - 1];
		title = m_StaffManage.transform.FindChild("staffSur/title/Label");
        title.GetComponent<UILabel>().text = "全体" + positionName[(int)nowChooseType - 1];
		UpdateStaffListShow();

	}
	/// <summary>
	/// Scene id 1 opens one slot, 2 opens two, and 3 or more opens three.
	/// </summary>
	void countPosMax(){//入场位置数
		int senceId = MainScripts.playDataManage.company.companyInfo.m_CompanySceneId;
		if(senceId >= 3){
			posMax = 3;
		}
		else if(senceId >= 2){
			posMax = 2;
		}
		else if(senceId >= 1){
			posMax = 1;
		}
	}

	//更新员工参出列表
	public void UpdateStaffListShow(){
		// posMax must be current before enterStaffId is sized. Earlier slot ids are thrown away
		// and refilled below from each deployed staff's enterPos.
		countPosMax();
		enterStaffId = new int[posMax];//初始化
		for(int i = 0; i < enterStaffId.Length; i ++){
			enterStaffId[i] = 0;
		}
		Transform surStaffList = m_StaffManage.transform.FindChild("staffSur/surStaffList");
		Transform enterStaffList = m_StaffManage.transform.FindChild("staffEnter");

		// Three slot objects always exist. Slots below posMax show the empty frame and the rest
		// show the locked frame; every staffItem starts hidden until a deployed staff fills it.
		for(int i = 0; i < 3; i ++){
			Transform enterItem = enterStaffList.FindChild("staffEnterItem" + i);
			if(i <= posMax -1){
				enterItem.FindChild("noEnter").gameObject.SetActive(true);
				enterItem.FindChild("staffItem").gameObject.SetActive(false);
				enterItem.FindChild("noOpen").gameObject.SetActive(false);
			}
			else{
				enterItem.FindChild("noEnter").gameObject.SetActive(false);
				enterItem.FindChild("staffItem").gameObject.SetActive(false);
				enterItem.FindChild("noOpen").gameObject.SetActive(true);
			}
		}

		// GetComponentsInChildren includes the container itself, hence the name check. Destroy
		// takes effect at frame end, so old cards linger until then.
		foreach (Transform childItem  in  surStaffList.GetComponentsInChildren<Transform>()) {
			if(childItem.name !="surStaffList"){
				Destroy(childItem.gameObject);
			}							
		}
		int count = 0;
		// Card prefab loaded from Resources and cloned once for each listed staff.
		GameObject item = Resources.Load("Windows/StaffView/staffItem") as GameObject;
		Debug.Log("ChooseStaffList" + ChooseStaffList.Count);
		// First pass lists the deployed staff (state 1) so their cards sit leftmost and their
		// slots get filled.
		for (int i = 0; i < ChooseStaffList.Count; i++)
		{
			Staff staff = ChooseStaffList[i];
			if (staff.state == 1)
			{
				GameObject tagetItem = GameObject.Instantiate(item) as GameObject;
				tagetItem.name = "staffItemObj" + count;
				tagetItem.transform.parent = surStaffList;
				tagetItem.transform.localScale = new Vector3(1, 1, 1);
				// Cards step 140 units right from x = -205: card 0 at -205, card 1 at -65, card 2
				// at 75.
				tagetItem.transform.localPosition = new Vector3(count * 140 - 205, -136, 0);


				tagetItem.transform.FindChild("staffSurbg").GetComponent<UIGameButtonMessage>().index = staff.m_SerialId;
				tagetItem.transform.FindChild("staffSurbg").GetComponent<UISprite>().spriteName = "frame" + staff.grade;
				tagetItem.transform.FindChild("head").GetComponent<UISprite>().spriteName = staff.staffTemplate.m_model;
				tagetItem.transform.FindChild("name").GetComponent<UILabel>().text = staff.m_Name;
				tagetItem.transform.FindChild("startNum").GetComponent<UISprite>().spriteName = "start" + staff.grade;//星级
				tagetItem.transform.FindChild("type").GetComponent<UISprite>().spriteName = "type" + (int)staff.staffType;//类型
				UpdateSkill(tagetItem.transform, staff);
				// UIFlag on the card stores the serial id so that StaffEnterPosHandle can find
				// this card later.
				tagetItem.GetComponent<UIFlag>().flag = staff.m_SerialId;
				count++;

				if (staff.state == 0)
				{
					tagetItem.transform.FindChild("isEnter").gameObject.SetActive(false);
				}
				else if (staff.state == 1)
				{
					// A staff whose enterPos is past the open slots stops the rebuild here, so the
					// staff after it get no card.
					if (staff.enterPos > posMax)
					{
						Debug.LogError("超出了出战列表范围");
						return;
					}
					tagetItem.transform.FindChild("isEnter").gameObject.SetActive(true);//已出战
					// enterPos is 1-based: enterPos 2 records the id in enterStaffId[1] and fills
					// staffEnterItem1.
					enterStaffId[staff.enterPos - 1] = staff.m_SerialId;//下阵
					Debug.Log("staffEnterItem + (staff.enterPos - 1)staffEnterItem" + (staff.enterPos - 1));
					Transform tran = enterStaffList.FindChild("staffEnterItem" + (staff.enterPos - 1));
					tran.FindChild("noEnter").gameObject.SetActive(false);//入组格子
					Transform enterItem = tran.FindChild("staffItem");
					enterItem.gameObject.SetActive(true);
					enterItem.FindChild("name").GetComponent<UILabel>().text = staff.m_Name;
					enterItem.FindChild("head").GetComponent<UISprite>().spriteName = staff.staffTemplate.m_model;
					enterItem.FindChild("Enterbg").GetComponent<UIGameButtonMessage>().index = staff.m_SerialId;
					enterItem.transform.FindChild("Enterbg").GetComponent<UISprite>().spriteName = "frame" + staff.grade;
					enterItem.FindChild("startNum").GetComponent<UISprite>().spriteName = "start" + staff.grade;//星级
					enterItem.transform.FindChild("type").GetComponent<UISprite>().spriteName = "type" + (int)staff.staffType;//类型
					UpdateSkill(enterItem.transform, staff);

					// Slot UIFlag records the occupant, so a later leave reply can find the slot
					// by serial id.
					tran.GetComponent<UIFlag>().flag = staff.m_SerialId;
				}
			}
		}

		// Second pass appends the undeployed staff (state 0), continuing count so that they line
		// up after the deployed cards.
		for (int i = 0; i < ChooseStaffList.Count; i++)
		{
			Staff staff = ChooseStaffList[i];
			if (staff.state == 0)
			{
				GameObject tagetItem = GameObject.Instantiate(item) as GameObject;
				tagetItem.name = "staffItemObj" + count;
				tagetItem.transform.parent = surStaffList;
				tagetItem.transform.localScale = new Vector3(1, 1, 1);
				tagetItem.transform.localPosition = new Vector3(count * 140 - 205, -136, 0);

				tagetItem.transform.FindChild("staffSurbg").GetComponent<UIGameButtonMessage>().index = staff.m_SerialId;
				tagetItem.transform.FindChild("staffSurbg").GetComponent<UISprite>().spriteName = "frame" + staff.grade;
				tagetItem.transform.FindChild("head").GetComponent<UISprite>().spriteName = staff.staffTemplate.m_model;
				tagetItem.transform.FindChild("name").GetComponent<UILabel>().text = staff.m_Name;
				tagetItem.transform.FindChild("startNum").GetComponent<UISprite>().spriteName = "start" + staff.grade;//星级
				tagetItem.transform.FindChild("type").GetComponent<UISprite>().spriteName = "type" + (int)staff.staffType;//类型
				UpdateSkill(tagetItem.transform, staff);
				tagetItem.GetComponent<UIFlag>().flag = staff.m_SerialId;
				count++;

				if (staff.state == 0)
				{
					tagetItem.transform.FindChild("isEnter").gameObject.SetActive(false);
				}
				else if (staff.state == 1)
				{
					if (staff.enterPos > posMax)
					{
						Debug.LogError("超出了出战列表范围");
						return;
					}
					tagetItem.transform.FindChild("isEnter").gameObject.SetActive(true);//已出战
					enterStaffId[staff.enterPos - 1] = staff.m_SerialId;//下阵
					Debug.Log("staffEnterItem + (staff.enterPos - 1)staffEnterItem" + (staff.enterPos - 1));
					Transform tran = enterStaffList.FindChild("staffEnterItem" + (staff.enterPos - 1));
					tran.FindChild("noEnter").gameObject.SetActive(false);//入组格子
					Transform enterItem = tran.FindChild("staffItem");
					enterItem.gameObject.SetActive(true);
					enterItem.FindChild("name").GetComponent<UILabel>().text = staff.m_Name;
					enterItem.FindChild("head").GetComponent<UISprite>().spriteName = staff.staffTemplate.m_model;
					enterItem.FindChild("Enterbg").GetComponent<UIGameButtonMessage>().index = staff.m_SerialId;
					enterItem.transform.FindChild("Enterbg").GetComponent<UISprite>().spriteName = "frame" + staff.grade;
					enterItem.FindChild("startNum").GetComponent<UISprite>().spriteName = "start" + staff.grade;//星级
					enterItem.transform.FindChild("type").GetComponent<UISprite>().spriteName = "type" + (int)staff.staffType;//类型
					UpdateSkill(enterItem.transform, staff);

					tran.GetComponent<UIFlag>().flag = staff.m_SerialId;
				}
			}
		}

	}
	//显示技能
	void UpdateSkill(Transform head, Staff staff){
		// One icon per skill slot: ids above 0 show the icon from the skill table, and 0 or less
		// hides the slot. An id missing from the table logs an error and returns, so later slots
		// keep their old state.
		for (int i = 0; i < staff.skillList.Length; i++)
		{
			Transform tran = head.transform.FindChild("skillList/skill" + i);
			if (staff.skillList[i] > 0)
			{
				if (!MainScripts.GetDataBase.skill.ContainsKey(staff.skillList[i]))
				{
					Debug.LogError("找不到技能" + staff.skillList[i]);
					return;
				}
				BaseSkillTemplate bst = MainScripts.GetDataBase.skill[staff.skillList[i]];
				tran.gameObject.SetActive(true);
				tran.GetComponent<UISprite>().spriteName = bst.m_icon;
			}
			else
			{
				tran.gameObject.SetActive(false);
			}
		}
	}

    /// <summary>
    /// Hides star0 through star4, then shows the first start of them; start 3 shows star0 to star2.
    /// </summary>
    void UpdateStaffStart(Transform startTran, int start)
    {
        for (int i = 0; i < 5; i++)
        {
            startTran.FindChild("start" + i).gameObject.SetActive(false);
        }

        for (int i = 0; i < start; i++)
        {
            startTran.FindChild("start" + i).gameObject.SetActive(true);
        }

    }

    //出战点击
    void StaffEnter_Click(int index)
    {
        // The write packet is a shared object from ClientSocketData, so each send overwrites its
        // fields.
        Staff_Data.StaffEnter_Write staffEnter_Write = ClientSocketData.staffData.staffEnter_Write;
        staffEnter_Write.m_staffId = index;
        int emptyPos = -1;
        // A staff already deployed (state 1) is sent position 0, which is the same request
        // StaffEnterOut_Click sends.
        if (staffList[index].state == 1)
        {
            staffEnter_Write.m_enterPos = 0;
            staffEnter_Write.Send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);
            return;
        }
        // Takes the first empty slot as a 1-based position: with slot 0 taken and slot 1 empty,
        // position 2 is sent.
        for (int i = 0; i < posMax; i++)
        {
            if (enterStaffId[i] == 0)
            {
                emptyPos = i + 1;
                break;
            }
        }
        // All posMax slots are taken, so the player gets a prompt and no request is sent.
        if (emptyPos == -1)
        {
            MainScripts.GetAnchor.GetComponent<NewsHandle>().ShowPrompt("出战失败", "出战人员已满", TipClickOk_Type.type_none, false);
            Debug.LogWarning("已经满了");
            return;
        }
        staffEnter_Write.m_enterPos = (byte)emptyPos;
        staffEnter_Write.Send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);
    }
    //离场点击
    void StaffEnterOut_Click(int index)
    {
        // Position 0 in the request marks a leave, matching the reset in StaffEnter_Click.
        Staff_Data.StaffEnter_Write staffEnter_Write = ClientSocketData.staffData.staffEnter_Write;
        staffEnter_Write.m_staffId = index;
        byte enterPos = 0;
        staffEnter_Write.m_enterPos = enterPos;
        staffEnter_Write.Send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);
    }
    //员工入场离场
    public void StaffEnterHandle()
    {

        // Takes one reply off the queue per call. A nonzero result drops that reply without
        // touching the data or the UI.
        Staff_Data.StaffEnter_Read staffEnter_Read = ClientSocketData.staffData.staffEnterQueue.Dequeue();
        if (staffEnter_Read.m_result != 0)
        {
            Debug.LogError("staffEnter_Read.m_result != 0");
            return;
        }
        Staff staff = staffList[staffEnter_Read.m_staffId];
        byte m_enterPos = staffEnter_Read.m_enterPos;

        //更新界面
        staff.state = staffEnter_Read.m_state;
        // The staff record is updated first because StaffEnterPosHandle reads staff.enterPos when
        // it fills a slot.
        staff.enterPos = m_enterPos;
        StaffEnterPosHandle(staff, staffEnter_Read.m_state, m_enterPos);
        if (staffEnter_Read.m_state == 1)
        {
            //入场界面
            MainScripts.GetAnchor.GetComponent<StaffActionEvent>().EnterSecne(staffEnter_Read.m_staffId);
        }
        else if (staffEnter_Read.m_state == 0)
        {
            //离场界面
            MainScripts.GetAnchor.GetComponent<StaffActionEvent>().OutScene(staffEnter_Read.m_staffId);

        }
        StartCoroutine(UpdateCanEnterStaffNum());
    }
    //出战位置处理
    void StaffEnterPosHandle(Staff staff, int state, int pos)
    {
        Transform enterParent = null;
        Transform surParent = null;
        Transform sur = m_StaffManage.transform.FindChild("staffSur");
        // Finds the staff's list card through the UIFlag written when the list was built.
        foreach (UIFlag child in sur.GetComponentsInChildren<UIFlag>())
        {
            if (child.flag == staff.m_SerialId)
            {
                surParent = child.transform;
                break;
            }
        }
        if (state == 0)//离场
        {

            // On a leave, the slot is located by matching its UIFlag to the serial id. It is
            // cleared in enterStaffId here and in the flag afterwards.
            for (int i = 0; i < 3; i++)
            {
                int id = m_StaffManage.transform.FindChild("staffEnter/staffEnterItem" + (i) + "").GetComponent<UIFlag>().flag;
                if (id == staff.m_SerialId)
                {
                    enterParent = m_StaffManage.transform.FindChild("staffEnter/staffEnterItem" + (i) + "");
                    enterStaffId[i] = 0;
                    break;
                }
            }
            enterParent.FindChild("noEnter").gameObject.SetActive(true);//入组格子
            enterParent.FindChild("staffItem").gameObject.SetActive(false);
            surParent.FindChild("isEnter").gameObject.SetActive(false);//已出战
            enterParent.GetComponent<UIFlag>().flag = 0;
        }
        else
        {
            //出场
            enterParent = m_StaffManage.transform.FindChild("staffEnter/staffEnterItem" + (pos - 1));

            // staff.enterPos equals pos at this point, because StaffEnterHandle has already stored
            // it.
            enterStaffId[staff.enterPos - 1] = staff.m_SerialId;//记录出战的

            enterParent.FindChild("noEnter").gameObject.SetActive(false);//入组格子
            Transform tran = enterParent.FindChild("staffItem");
            tran.gameObject.SetActive(true);
            tran.FindChild("name").GetComponent<UILabel>().text = staff.m_Name;
            tran.FindChild("head").GetComponent<UISprite>().spriteName = staff.staffTemplate.m_model;
            tran.FindChild("Enterbg").GetComponent<UIGameButtonMessage>().index = staff.m_SerialId;
            tran.transform.FindChild("Enterbg").GetComponent<UISprite>().spriteName = "frame" + staff.grade;
            tran.FindChild("startNum").GetComponent<UISprite>().spriteName = "start" + staff.grade;//星级
            tran.transform.FindChild("type").GetComponent<UISprite>().spriteName = "type" + (int)staff.staffType;//类型
            UpdateSkill(tran, staff);
            surParent.FindChild("isEnter").gameObject.SetActive(true);//已出战
            enterParent.GetComponent<UIFlag>().flag = staff.m_SerialId;
        }
    }
    /// <summary>
    /// Asks the main view to refresh its button state before the window object is destroyed.
    /// </summary>
    void CloseStaffManage()
    {
        MainScripts.GetAnchor.GetComponent<MainViewHandle>().checkIfShakeRearchBtn();
        LoadingResourceType.DestoryObject(m_StaffManage);
    }

    /// <summary>
    /// Press start time and position, written at mouse-down and read each frame while ifPress is
    /// set.
    /// </summary>
    float pressStartTime;
    Vector3 pressStartPos;

    /// <summary>
    /// Waits until the main panel exists: while it is missing, it retries in 0.5 seconds through a
    /// new run.
    /// </summary>
    public IEnumerator UpdateCanEnterStaffNum()
    {
        var mainPanel = MainScripts.GetAnchor.GetComponent<MainViewHandle>().m_mainPane.transform;
        if( mainPanel == null){
            yield return new WaitForSeconds(0.5f);
            StartCoroutine(UpdateCanEnterStaffNum());
        }

        // Deployment capacity by scene id: 3 or more gives 12, 2 gives 8, and anything lower gives
        // 4.
        int maxPos = 0;
        int senceId = MainScripts.playDataManage.company.companyInfo.m_CompanySceneId;
        if(senceId >= 3){
            maxPos = 12;
        }
        else if(senceId >= 2){
            maxPos = 8;
        }
        else{
            maxPos = 4;
        }

        // Counts the deployed staff, meaning those with state 1, after refreshing staffList from
        // the company data.
        int num = 0;
        staffList = MainScripts.playDataManage.company.staffList;
        foreach(Staff staff in staffList.Values){
            if(staff.state == 1){
                num ++;
            }
        }
    }
    #endregion
}
