/*
 * Runs a Unity window for giving equipment to staff and managing a 75-slot item pack. Opening the
 * window loads four suit-effect bundles and the panel prefab. It then lists staff of one type as a
 * horizontal head strip, shows the current staff's equipped pieces and their strengthen/upgrade
 * figures, and lays out the pack grid from the item dictionary in ClientSocketData.equip_Data.
 * Clicks fill the *_Write objects and send them on the game TCP cache. The public handlers read
 * the matching *_Read objects and check result. They then change the shared item dictionary, staff
 * equipList and item state, and redraw the pack slots and staff panel. Fields such as useEquipId,
 * useItem, clickPack, buyRow and nowEquipIntensify carry a selection from the click that opens a
 * tip to the later confirm or reply. Most methods reach the UI through FindChild paths under
 * m_EquipPanel, so they need the panel loaded; the pack-editing methods return early when it is
 * null.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class EquipHandle : MonoBehaviour
{
	/// <summary>
	/// Staff of nowChooseType in display order: grade descending, with state 1 staff before state 0
	/// staff. Head i of the strip sits at x = i*170, and chooseStaffNum indexes this list.
	/// </summary>
	private List<Staff> ChooseStaffList;
	/// <summary>
	/// The company's staff dictionary keyed by m_SerialId. It is reassigned from playDataManage on
	/// every open, so the window always reads the company's current dictionary object.
	/// </summary>
	private Dictionary<int,Staff> staffList;
	
	/// <summary>
	/// Index of the shown staff in ChooseStaffList. The head strip is offset to x = -170 *
	/// chooseStaffNum so that this head is in view.
	/// </summary>
	private int chooseStaffNum;
	/// <summary>
	/// Staff whose info and equipment are shown. It is null when the chosen type has no staff, and
	/// UpdateStaffInfo then hides the info block.
	/// </summary>
	private Staff nowHandleStaff;
	private GameObject m_EquipPanel;
	/// <summary>
	/// Drag control of the pack pages. Its index is the visible page 0–4, read by UpdatePage and
	/// PlayUnlockEffect.
	/// </summary>
	private UIDragHandle dragHandle;
	
	/// <summary>
	/// Set by casting the button index. SetChooseButtonName treats 2–5 as the Designer, Artist,
	/// Programmer and Market buttons.
	/// </summary>
	private StaffType nowChooseType;
	
	/// <summary>
	/// All pack slots in creation order, so a slot's position in this list equals its Index and
	/// button index. PackClick depends on that. The list is rebuilt by every LoadEquipListObj.
	/// </summary>
	private List<PackType> packerList;
	/// <summary>
	/// Attribute labels indexed by (staffType-2)*3 + (subtype-1) for equipment subtypes 1–3, which
	/// gives 0..11 for staff types 2..5. Subtype 4 always uses entry 12. Example: staffType 3 with
	/// subtype 2 gives (1)*3+1 = 4.
	/// </summary>
	public static string[] ABILTYNAME = new string[]{"玩法增强","关卡增强","剧情增强",
		"原画增强","动作增强","特效增强","画面渲染","人工智能","数据交互","媒体增强",
		"活动增强","代言增强","三项属性"};
	/// <summary>
	/// Shorter labels with the same index layout as ABILTYNAME, used for the value-change toast in
	/// ShowUseEquipTips.
	/// </summary>
	public static string[] TIPSABILTYNAME = new string[]{"玩法","关卡","剧情",
		"原画","动作","特效","画面渲染","人工智能","数据交互","媒体",
		"活动","代言","三项属性"};
	/// <summary>
	/// Screen position at mouse-down. The release position is compared against it to decide the
	/// swipe direction.
	/// </summary>
	private Vector3 clickPos = new Vector3 ();
	Camera UIcamera;
	/// <summary>
	/// True only while a press that began on the staff info background is still held. Drags that
	/// start elsewhere never switch staff.
	/// </summary>
	private bool isPress;
	void Start ()
	{
		// Looks up a scene object named "Camera" once. Update casts its click rays through it.
		if (UIcamera == null) {
			UIcamera = GameObject.Find("Camera").GetComponent<Camera>();
		}
	}
	void Update(){
		// Mouse-down arms a swipe and mouse-up resolves it. Both are ignored while the window is
		// not loaded.
		if (Input.GetMouseButtonDown(0)) {
			if(m_EquipPanel==null){
				return;
			}
			RaycastHit hit;
			Ray ray = UIcamera.ScreenPointToRay(Input.mousePosition); 
			
			// Physics.Raycast only hits colliders, so the swipe relies on the BoxCollider on
			// equipstaffInfoBg that the open routines set up.
			if (Physics.Raycast(ray, out hit))
			{
				GameObject go = hit.collider.gameObject; //碰撞到的物体  
				// Only a press on the staff info background starts a swipe; other hits leave
				// isPress unchanged.
				if (go.name=="equipstaffInfoBg") {
					isPress = true;
					clickPos = Input.mousePosition;
				}
			}
		} else if (Input.GetMouseButtonUp(0)) {
			if(m_EquipPanel==null){
				return;
			}
			if (!isPress) {
				return;
			}
			// Cleared before switching, so one press yields at most one staff change.
			isPress = false;
			//计算出X轴的偏移位置，根据偏移方向来切换当前的员工
			float Offset = Input.mousePosition.x - clickPos.x;
			// A drag of more than 35 pixels picks a direction. Example: press at x=100 and release
			// at x=150 gives 50, so ChangeStaffEquip(0) steps to the previous staff. A release at
			// x=80 gives -20, which does nothing.
			if (Offset > 35f) {
				ChangeStaffEquip(0);
			}
			else if (Offset < -35f) {
				ChangeStaffEquip(1);
			}
		}
	}
	/// <summary>
	/// Opens only when MainViewHandle reports the Equip button as usable; otherwise nothing is
	/// loaded.
	/// </summary>
	private void OpenEquipHandle(){
		if(MainScripts.GetAnchor.GetComponent<MainViewHandle>().IsCanUseButton(ButtonFlag.Equip)){
			StartCoroutine(LoadEquipDate());
		}
	}
	private IEnumerator LoadEquipDate(){
		// Waits for the four suit-effect bundles first, so SetStaffEquip can instantiate suit
		// effects during the setup calls below.
		yield return StartCoroutine(LoadEquipEffectAssetBundle());
		// Reuses the panel if it is still loaded, instead of creating a second copy.
		if (m_EquipPanel == null) {
			LoadingResourceType.GetResourceLoad (out m_EquipPanel, "Windows/Equip/EquipPanel", MainScripts.GetAnchor.transform);
		}
		MainScripts.GetAnchor.GetComponent<MainViewHandle>().ShowMask();
		dragHandle = m_EquipPanel.transform.FindChild("EquipPanel/equipList/equipDrag").GetComponent<UIDragHandle>();
		m_EquipPanel.transform.FindChild("public/staffInfo/equipstaffInfoBg").GetComponent<BoxCollider>().center = new Vector3(-0.5f,0,-1);
		nowHandleStaff = null;
		staffList = MainScripts.playDataManage.company.staffList;
		
		// The equip tab is selected first so IntensifyPanel is moved off-screen. The
		// UpdateStaffEquipInfo reached through StaffEquitChooseButton then sees a non-zero
		// position and sets no slot flag.
		ChooseEquipTab(0);
		// Starts on type 2, the Designer list. This also picks the first staff and fills the info
		// block.
		StaffEquitChooseButton(2);
		// Builds the pack grid after the staff view. It recreates every slot and packerList, then
		// fills them.
		LoadEquipListObj();
		UpdateResourceGold();
	}
	/// <summary>
	/// Loads the four suit-effect bundles one after another; each download finishes before the next
	/// starts.
	/// </summary>
	private IEnumerator LoadEquipEffectAssetBundle(){
		yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().
	                            DownLoadBundle("Effect/Object/","effect1082_1",Resource_Type.Resource_Effect));
		yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().
	                            DownLoadBundle("Effect/Object/","effect1082_2",Resource_Type.Resource_Effect));
		yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().
	                            DownLoadBundle("Effect/Object/","effect1082_3",Resource_Type.Resource_Effect));
		yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().
	                            DownLoadBundle("Effect/Object/","effect1082_4",Resource_Type.Resource_Effect));
	}
	//员工切换
	private void StaffEquitChooseButton(int index){
		// Order matters here. LoadChooseStaffList resets chooseStaffNum to 0 and sets
		// nowHandleStaff before the info refresh reads them. UpdateArrowsFlag runs last because it
		// compares chooseStaffNum with the new list's count.
		SetChooseButtonName(index);
		nowChooseType = (StaffType)index;
		LoadChooseStaffList();
		UpdateStaffAllInfo();
		UpdateArrowsFlag();
	}
	/// <summary>
	/// Flag 0 shows the pack page and flag 1 the strengthen page. The hidden page is parked at
	/// y=1000. Other methods test IntensifyPanel.localPosition == Vector3.zero to know that the
	/// strengthen page is showing.
	/// </summary>
	private void ChooseEquipTab(int flag ){
		UILabel storageLabel = m_EquipPanel.transform.FindChild("public/CultivateTabButton/storageButton/Label").GetComponent<UILabel>();
		UILabel equipLabel = m_EquipPanel.transform.FindChild("public/CultivateTabButton/equipButton/Label").GetComponent<UILabel>();
		Transform title = m_EquipPanel.transform.FindChild("public/bg/title");
		if(flag == 0){// 点击选择装备
			m_EquipPanel.transform.FindChild("IntensifyPanel").localPosition = new Vector3(0,1000,0);
			m_EquipPanel.transform.FindChild("EquipPanel").localPosition = new Vector3(0,0,0);
			HideAllEquipFlag();
			title.GetComponent<UISprite>().spriteName = "z-dj";
		}else if(flag == 1){// 点击选择强化表
			m_EquipPanel.transform.FindChild("IntensifyPanel").localPosition = new Vector3(0,0,0);
			m_EquipPanel.transform.FindChild("EquipPanel").localPosition = new Vector3(0,1000,0);
			// Marks the equipped slot whose button index equals the equipment last picked for
			// strengthening.
			SetEquipFlag(nowEquipIntensify);
			title.GetComponent<UISprite>().spriteName = "z-zb";
		}
		// The selected tab label turns white and the other turns dark blue (0, 67/255, 116/255).
		// The same colours are used by SetChooseButtonName.
		storageLabel.color = flag== 0?new Color(1,1,1):new Color(0,67.0f/255.0f,116.0f/255.0f);
		equipLabel.color = flag== 1?new Color(1,1,1):new Color(0,67.0f/255.0f,116.0f/255.0f);
	}
	
	/// <summary>
	/// Rebuilds ChooseStaffList and the head strip for nowChooseType. It filters by type, sorts by
	/// grade descending, then takes state 1 staff before state 0 staff. Staff with any other state
	/// are left out. It then resets the selection to the first entry.
	/// </summary>
	private void LoadChooseStaffList(int staffId = -1){
		ChooseStaffList = new List<Staff>();
		List<Staff> otherList= new List<Staff> ();
		foreach (Staff staff in staffList.Values) {
			if(staff.staffType == nowChooseType){
				otherList.Add(staff);
			}
		}
		
		//冒泡排序
		Staff st;
		// Bubble sort in descending grade order. It swaps only when the left grade is strictly
		// lower, so equal grades keep their dictionary order. Example: grades [2,5,3] become
		// [5,2,3] and then [5,3,2] in the first pass.
		for(int i =otherList.Count;i>0;i--){
			for(int j = 0; j < i-1 ; j++ ){
				if(otherList[j].grade < otherList[j+1].grade){
					st = otherList[j];
					otherList[j] = otherList[j+1];
					otherList[j+1] = st;
				}
			}
		}
		
		// Two passes over the sorted list keep the grade order within each state group while
		// putting state 1 first.
		foreach (Staff staff in otherList) {
			if(staff.state == 1){
				ChooseStaffList.Add(staff);
			}
		}
		foreach (Staff staff in otherList) {
			if(staff.state == 0){
				ChooseStaffList.Add(staff);
			}
		}
		
		Transform head= m_EquipPanel.transform.FindChild("public/headListPanel/StaffHead");
		Transform headList= m_EquipPanel.transform.FindChild("public/headListPanel/headList");
		
		// Resets the strip to x=0 to match chooseStaffNum = 0, which is set below.
		headList.transform.localPosition = Vector3.zero;
		
		// Destroy takes effect at the end of the frame, so this loop still walks every old head.
		// The new heads added below are not removed.
		foreach (Transform item in headList.transform) {  
			GameObject.Destroy(item.gameObject);
		}
		
		int i_num = 0;
		
		for (int i=0; i<ChooseStaffList.Count; i++)
		{
			// Clones the StaffHead template, which is a sibling of headList and not inside it, so
			// the clearing loop above leaves the template alone.
			GameObject obj = GameObject.Instantiate(((Component)head).gameObject) as GameObject;  
			obj.transform.parent = headList;
			obj.transform.localScale = new Vector3(1,1,1);
			// The 170-unit spacing matches the -170 offsets that ChangeStaffEquip and GoToStaffTab
			// use to bring head i into view.
			obj.transform.localPosition =  new Vector3((i)*170,0,0);
			UpdateStaffInfo(obj.transform,ChooseStaffList[i]);
			i_num++;
		}
		chooseStaffNum = 0;
		// Looks the first staff up again in staffList by serial id. With an empty list the
		// selection is null.
		nowHandleStaff = ChooseStaffList.Count > 0 ? staffList[ChooseStaffList[chooseStaffNum].m_SerialId] : null;
	}
	/// <summary>
	/// Fills one cloned head. The sprite comes from the staff template's model, and the head
	/// button's index is set to the staff's serial id. The soleStaff marker is switched on only
	/// when m_source is 4.
	/// </summary>
	private void UpdateStaffInfo(Transform head,Staff staff){
		Transform headInfo =head;
		headInfo.FindChild("head").GetComponent<UISprite>().spriteName = staff.staffTemplate.m_model;
		headInfo.FindChild("head").GetComponent<UISprite>().GetComponent<UIGameButtonMessage>().index = staff.m_SerialId;
		if(staff.staffTemplate.m_source == 4){
			headInfo.FindChild("soleStaff").gameObject.SetActive(true);
		}
		
	}
	/// <summary>
	/// Refreshes the whole info block for nowHandleStaff. It shows the name, a "type"+number icon,
	/// up to five grade stars and a state sprite, then updates the equipped slots and the
	/// strengthen page.
	/// </summary>
	private void UpdateStaffInfo(){
		Transform nowHandleStaffInfo = m_EquipPanel.transform.FindChild("public/staffInfo");
		if(nowHandleStaff == null){
			nowHandleStaffInfo.gameObject.SetActive(false);
			return;
		}
		
		Debug.Log("UpdateStaffInfo");
		nowHandleStaffInfo.gameObject.SetActive(true);
		//名字
		MainScripts.GetAnchor.GetComponent<UIStaffHandle>().UpdateStaffName(nowHandleStaffInfo.FindChild("name/nameLabel"),nowHandleStaff);
		nowHandleStaffInfo.FindChild("name/icon").GetComponent<UISprite>().spriteName = "type"+(int)nowHandleStaff.staffType;
		//大师级评分
		Transform start = nowHandleStaffInfo.FindChild ("start");
		// Shows the first grade stars. Grade 3 turns on start0–start2 and hides start3–start4;
		// grades of 5 or more show all five.
		for(int i = 0;i < 5;i++) {
			Transform tmpStart = start.FindChild("start"+i);
			if(i<nowHandleStaff.grade) {
				tmpStart.gameObject.SetActive (true);
			}
			else{
				tmpStart.gameObject.SetActive (false);
			}
		}
		//状态
		nowHandleStaffInfo.FindChild("state").GetComponent<UISprite>().spriteName = 
			nowHandleStaff.state == 0?"y_Tips1":"y_Tips2";
		
		// Slot icons are refreshed before the strengthen page. Both read nowHandleStaff.equipList,
		// which must not be null at this point.
		UpdateStaffEquip();
		UpdateStaffIntensifyPanel();
	}
	//刷新员工身上的装备
	private void UpdateStaffEquip(){
		Transform nowHandleStaffInfo = m_EquipPanel.transform.FindChild("public/staffInfo");
		Transform Equip = nowHandleStaffInfo.FindChild("Equip");
		List<int> equipList = nowHandleStaff.equipList;
		// Slots Item0..Item3 stand for equipment subtypes 1..4. ClearStaffEquip(i) hides
		// Item(i-1).
		for(int i = 1;i <= 4;i++){//4是装备类型数目
			ClearStaffEquip(i);
		}
		
		bool ifActive = false;
		// The count check short-circuits, so IfActiveSuit is called only for staff with four or
		// more pieces.
		if(equipList.Count >=4 && IfActiveSuit(nowHandleStaff,equipList[0])){
			ifActive = true;
		}
		for(int i = 0;i < equipList.Count;i++){
			SetStaffEquip(Equip,equipList[i],ifActive);
		}
	}
	//刷新员工强化表的信息
	private void UpdateStaffIntensifyPanel(){
		Debug.Log("UpdateStaffIntensifyPanel");
		List<int> equipList = nowHandleStaff.equipList;
		Debug.Log("equipList" +equipList.Count);
		if(equipList.Count <= 0){
			m_EquipPanel.transform.FindChild("IntensifyPanel/strength").gameObject.SetActive(false);
			m_EquipPanel.transform.FindChild("IntensifyPanel/upGrade").gameObject.SetActive(false);
		}else {
			m_EquipPanel.transform.FindChild("IntensifyPanel/strength").gameObject.SetActive(true);
			m_EquipPanel.transform.FindChild("IntensifyPanel/upGrade").gameObject.SetActive(true);
			Transform IntensifyPanel = m_EquipPanel.transform.FindChild("IntensifyPanel");
			UpdateStaffEquipInfo(equipList[0]);
		}
		
		
	}
	private void ClearStaffEquip(int type){
		Transform nowHandleStaffInfo = m_EquipPanel.transform.FindChild("public/staffInfo");
		Transform Equip = nowHandleStaffInfo.FindChild("Equip");
		Transform item = Equip.FindChild("Item"+(type-1));
		item.gameObject.SetActive(false);
	}
	/// <summary>
	/// Shows one equipped item in the slot chosen by its template subtype. Items whose template
	/// m_type is not 1 are logged and skipped. The icon comes from the refine table at
	/// b_id+grade-1; for example b_id 3001 at grade 3 reads refine[3003].
	/// </summary>
	private void SetStaffEquip(Transform Equip,int equipId,bool isActive){
		ItemType equip  = ClientSocketData.equip_Data.equitList_Read.itemList[equipId];
		BaseItemTemplate baseEquip = MainScripts.GetDataBase.item[equip.b_id];
		if(baseEquip.m_type != 1){
			Debug.LogError("装备的类型不对");
			return;
		}
		int type = baseEquip.m_subtype;
		Transform item = Equip.FindChild("Item"+(type-1));
		BaseRefineTemplate baseRefine = MainScripts.GetDataBase.refine[equip.b_id+equip.grade-1];
		string icon = baseRefine.m_icon;
		item.FindChild("icon").GetComponent<UISprite>().spriteName = icon;
		// Stores the item's instance id on the slot button. SetEquipFlag later matches this index
		// to mark the selected slot.
		item.GetComponent<UIGameButtonMessage>().index = equipId;
		item.gameObject.SetActive(true);
		Transform suitEffect = item.FindChild("suitEffect");
		// Removes any suit effect left from an earlier refresh before deciding whether to add a
		// new one.
		foreach (Transform suitChild in suitEffect.transform) {  
			GameObject.Destroy(suitChild.gameObject);
		}
		if(isActive){
			string effectId = string.Empty;
			// Suits 1–4 map to the four effect bundles loaded by LoadEquipEffectAssetBundle. Any
			// other suit leaves effectId empty.
			switch(baseEquip.m_suit){
			case 1:effectId = "effect1082_1";break;
			case 2:effectId = "effect1082_2";break;
			case 3:effectId = "effect1082_3";break;
			case 4:effectId = "effect1082_4";break;
			}
			GameObject effect = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject(effectId,suitEffect,Resource_Type.Resource_Effect);
		}
	}
	/// <summary>
	/// Toggles suitEffect on Item0..Item(n-1), where n is the array length; the element values are
	/// never read. So {0,1} affects Item0 and Item1, and {0} affects only Item0. Tip windows hide
	/// these effects while open and restore them when closed.
	/// </summary>
	private void SetItem0_active(int[] intArrray,bool ifActive){
		for(int i = 0 ; i < intArrray.Length ;i++ ){
			Transform suitEffect = m_EquipPanel.transform.FindChild("public/staffInfo/Equip/Item"+i+"/suitEffect");
			suitEffect.gameObject.SetActive(ifActive);
		}
	}
	/// <summary>
	/// The left arrow is hidden on the first staff and the right arrow on the last. With an empty
	/// list, Count-1 is -1, so the left arrow is hidden and the right one shown.
	/// </summary>
	private void UpdateArrowsFlag(){
		Transform left = m_EquipPanel.transform.FindChild("public/staffInfo/left");
		Transform right = m_EquipPanel.transform.FindChild("public/staffInfo/right");
		Debug.Log("chooseStaffNum"+chooseStaffNum);
		if(chooseStaffNum == 0){
			left.gameObject.SetActive(false);
		}else{
			left.gameObject.SetActive(true);
		}
		
		if(chooseStaffNum == ChooseStaffList.Count-1){
			right.gameObject.SetActive(false);
		}else{
			right.gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// Single entry point for the staff info refresh, used after every change of selection.
	/// </summary>
	private void UpdateStaffAllInfo(){
		UpdateStaffInfo();//员工的属性和状态
	}
	//从装备入口打开员工档案
	private void OpenStaffFileFromEquip(){
		// Opens the staff file for the shown staff; nowHandleStaff must be set.
		MainScripts.GetAnchor.GetComponent<UIStaffFile>().OpenStaffFile(nowHandleStaff.m_SerialId,false);
	}
	
	//切换员工
	private void ChangeStaffEquip(int index){
		Transform headListPanel = m_EquipPanel.transform.FindChild("public/headListPanel/headList");
		TweenPosition twP = headListPanel.GetComponent<TweenPosition>(); 
		
		
		if(index == 0){//向左
			if(chooseStaffNum > 0){
				twP.from = new Vector3(chooseStaffNum*(-170),0,0);
				chooseStaffNum--;
				nowHandleStaff = staffList[ChooseStaffList[chooseStaffNum].m_SerialId];
				UpdateStaffAllInfo();
				twP.to = new Vector3(chooseStaffNum*(-170),0,0);
				// Resetting before Play makes the tween start from the new from value and not from
				// wherever the last tween stopped.
				twP.ResetToBeginning();
				twP.Play(true);
			}
		}else{
			if(chooseStaffNum < ChooseStaffList.Count-1){
				twP.from = new Vector3(chooseStaffNum*(-170),0,0);
				chooseStaffNum++;
				nowHandleStaff = staffList[ChooseStaffList[chooseStaffNum].m_SerialId];
				UpdateStaffAllInfo();
				twP.to = new Vector3(chooseStaffNum*(-170),0,0);
				twP.ResetToBeginning();
				twP.Play(true);
			}
		}
		UpdateArrowsFlag();
	}
	//按钮显示的功能
	private void SetChooseButtonName(int type){		
		Transform chooseButton = m_EquipPanel.transform.FindChild("public/ChooseButton");
		chooseButton.Find("Designer/nameLabel").GetComponent<UILabel>().color = type==2? new Color(1,1,1):new Color(0,67.0f/255.0f,116.0f/255.0f);
		chooseButton.Find("Artist/nameLabel").GetComponent<UILabel>().color = type==3? new Color(1,1,1):new Color(0,67.0f/255.0f,116.0f/255.0f);
		chooseButton.Find("Programmer/nameLabel").GetComponent<UILabel>().color = type==4? new Color(1,1,1):new Color(0,67.0f/255.0f,116.0f/255.0f);
		chooseButton.Find("Market/nameLabel").GetComponent<UILabel>().color = type==5? new Color(1,1,1):new Color(0,67.0f/255.0f,116.0f/255.0f);
		switch((StaffType)type){
		case StaffType.Designer:UIToggle designer = chooseButton.Find("Designer/Designer").GetComponent<UIToggle>();
			designer.isChecked = true;
			break;
		case StaffType.Artist:
			UIToggle Artist = chooseButton.Find("Artist/Artist").GetComponent<UIToggle>();
			Artist.isChecked = true;
			break;
		case StaffType.Programmer:
			UIToggle Programmer = chooseButton.Find("Programmer/Programmer").GetComponent<UIToggle>();
			Programmer.isChecked = true;
			break;
		case StaffType.Market:
			UIToggle Market = chooseButton.Find("Market/Market").GetComponent<UIToggle>();
			Market.isChecked = true;
			break;
		}
	}
	
	private void CloseEquipPanel(){
		// After this, the m_EquipPanel == null checks in Update and in the pack methods decide
		// whether the window counts as open.
		LoadingResourceType.DestoryObject(m_EquipPanel);
		MainScripts.GetAnchor.GetComponent<MainViewHandle>().closeMask();
	}
	
	/// <summary>
	/// Creates the 75 pack slots: pages "0".."4", each with 3 rows of 5, numbered 0..74 page by
	/// page. Slots below row*5 get Init(0) and the rest Init(1), which PackClick treats as locked.
	/// Example: row 6 opens slots 0–29, that is pages 0 and 1.
	/// </summary>
	public void LoadEquipListObj ()
	{
		packerList = new List<PackType>();
		Equip_Data.EquitList_Read EquitList = ClientSocketData.equip_Data.equitList_Read;
		int bigPackNum =EquitList.row*5;
		Transform BigList = m_EquipPanel.transform.FindChild ("EquipPanel/equipList/equipList");
		// The slot prefab is loaded from Resources on every rebuild.
		GameObject m_itemPrefab2 = Resources.Load ("Windows/Equip/goodsItem", typeof(GameObject)) as GameObject;
		int num = 0;
		for (int i=0; i <5; i++) {
			Transform smallList = BigList.FindChild(i.ToString());
			foreach (Transform item in smallList.transform) {  
				GameObject.Destroy(item.gameObject);
			}
			for (int j=0; j<3; j++) {
				for (int k=0; k<5; k++) {
					GameObject item2 = GameObject.Instantiate (m_itemPrefab2) as GameObject;	
					item2.transform.parent = smallList;
					item2.name ="goodsItem"+num;
					item2.transform.localScale = new Vector3 (1, 1, 1);
					// Columns are 111 units apart and rows 113 units apart, going downward from
					// the page origin.
					item2.transform.localPosition = new Vector3 (k * 111.0f, j * -113.0f, 0);
					item2.GetComponent<UIGameButtonMessage>().index = num;
					// The PackType is added at runtime and its Index equals its position in
					// packerList.
					PackType mypack = item2.AddComponent<PackType>();
					mypack.Index = num;
					packerList.Add(mypack);
					if(num<bigPackNum){//开放背包个数
						mypack.Init(0);
					}else{//未开放背包
						mypack.Init(1);
					}
					num++;
				}
			}
		}
		// Fills the freshly built slots from the item dictionary.
		UpdatePackList();
	}
	/// <summary>
	/// Fills slots in order with items whose state is 0, sorted by b_id. Suits 1 to 4 come first,
	/// each suit as a group, and suit 0 comes last. Each item is split into stacks of at most
	/// m_mwrap. Example: num 25 with m_mwrap 10 fills three slots with 10, 10 and 5.
	/// </summary>
	private void UpdatePackList(){
		Equip_Data.EquitList_Read EquitList = ClientSocketData.equip_Data.equitList_Read;
		List<ItemType> itemlist = new List<ItemType>();
		foreach(ItemType value in EquitList.itemList.Values){
			itemlist.Add(value);
		}
		itemlist.Sort((x,y)=>{return x.b_id.CompareTo(y.b_id);});
		int arrange =0;
		for(int i = 1;i<=5;i++){
			int suit = i;
			// Pass 5 is mapped to suit 0, so items without a suit are placed after every suited
			// group.
			if(i == 5){//本来应该是4，
				suit = 0;
			}
			foreach(ItemType item in itemlist){
				if(item.state == 0 && item.itemTemplate.m_suit == suit){
					int maxpacknum = item.itemTemplate.m_mwrap;
					int num = item.num;
					while(true){
						// The test is strictly greater, so exactly m_mwrap pieces fill one slot;
						// num 20 with wrap 10 gives 10 and 10. A num of 0 still takes one slot
						// with 0.
						if(num - maxpacknum > 0 ){
							packerList[arrange].SetData(item,maxpacknum);
							arrange++;
							num =num - maxpacknum;
						}else{
							packerList[arrange].SetData(item,num);
							arrange++;
							break;
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Removes every child of fund except fundNum, then draws the current company fund through
	/// ToolSet. Destroy is deferred, so childCount stays fixed during the loop and indexes remain
	/// valid.
	/// </summary>
	private void UpdateResourceGold(){
		Transform fundTransform = m_EquipPanel.transform.FindChild("public/gold/fund");
		for(int i=0;i<fundTransform.childCount;i++)
		{
			GameObject fundChild=fundTransform.GetChild(i).gameObject;
			if(fundChild.name!="fundNum")
				GameObject.Destroy(fundChild);
		}
		Transform fundNumLabel = m_EquipPanel.transform.FindChild("public/gold/fund/fundNum");
		long fund = MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyFund];
		ToolSet.setTextNumToPicture(fundNumLabel.gameObject,ToolSet.RegularizationValue(fund,2),15);
	}
	/// <summary>
	/// Index 0 calls Move(false) and any other index calls Move(true) on the page drag handle.
	/// </summary>
	private void PacketPageClick(int index){
		bool Bool;
		if(index == 0){
			Bool = false;
		}else{
			Bool = true;
		}
		dragHandle.Move(Bool);
	}
	//打开员工培养界面
	public IEnumerator OpenStaffFoster(int openStaffId=-1){
		// The default -1 means no staff is preselected and the Designer list is shown.
		nowHandleStaff = null;
		staffList = MainScripts.playDataManage.company.staffList;
		
		yield return StartCoroutine(LoadEquipEffectAssetBundle());
		if (m_EquipPanel == null) {
			LoadingResourceType.GetResourceLoad (out m_EquipPanel, "Windows/Equip/EquipPanel", MainScripts.GetAnchor.transform);
		}
		
		MainScripts.GetAnchor.GetComponent<MainViewHandle>().ShowMask();
		dragHandle = m_EquipPanel.transform.FindChild("EquipPanel/equipList/equipDrag").GetComponent<UIDragHandle>();
		m_EquipPanel.transform.FindChild("public/staffInfo/equipstaffInfoBg").GetComponent<BoxCollider>().center = new Vector3(-0.5f,0,-1);
		nowHandleStaff = null;
		staffList = MainScripts.playDataManage.company.staffList;

		ChooseEquipTab(0);
		StaffEquitChooseButton(2);
		LoadEquipListObj();
		UpdateResourceGold();
		int type =0;
		if(openStaffId != -1){
			Staff staff = staffList[openStaffId];
			// Rebuilds the list for the staff's own type; StaffEquitChooseButton(2) above has
			// already built the Designer list once.
			StaffEquitChooseButton((int)staff.staffType);
			type = (int)staff.staffType;
			// Must follow the type switch, because GoToStaffTab only searches the current
			// ChooseStaffList.
			GoToStaffTab(openStaffId);
		}else{
			StaffEquitChooseButton(2);
			type = 2;
		}
		// Marks the matching type toggle again after a short delay.
		StartCoroutine(ChangeClickButton(type));
	}
	/// <summary>
	/// Types 2–5 map to the four toggle paths. After 0.1 s the chosen toggle is checked.
	/// </summary>
	private IEnumerator ChangeClickButton(int type){
		string clickName = string.Empty;
		switch(type){
		case 2:clickName = "Designer/Designer";break;
		case 3:clickName = "Artist/Artist";break;
		case 4:clickName = "Programmer/Programmer";break;
		case 5:clickName = "Market/Market";break;
		}
		yield return new WaitForSeconds(0.1f);
		m_EquipPanel.transform.FindChild("public/ChooseButton/"+clickName).GetComponent<UIToggle>().isChecked = true;
	}
	
	/// <summary>
	/// Finds the staff by serial id in ChooseStaffList, selects it and moves the strip straight to
	/// x = -170 * index without a tween. If there is no match, only the arrows are refreshed.
	/// </summary>
	private void GoToStaffTab(int staffId){
		Debug.Log("GoToStaffTab");
		for(int i = 0 ; i<ChooseStaffList.Count;i++){
			Staff staff = ChooseStaffList[i];
			if(staff.m_SerialId == staffId){
				Debug.Log("staff.m_SerialId == staffId");
				Transform headListPanel = m_EquipPanel.transform.FindChild("public/headListPanel/headList");
				chooseStaffNum = i;
				nowHandleStaff = staffList[ChooseStaffList[chooseStaffNum].m_SerialId];
				UpdateStaffAllInfo();
				headListPanel.localPosition = new Vector3(chooseStaffNum*(-170),0,0);
			}
		}
		
		UpdateArrowsFlag();
	}
	
	/// <summary>
	/// The last clicked pack slot. SetItemTipsNum, AddItemHandle and UseAllItemClick read its count
	/// and b_id.
	/// </summary>
	PackType clickPack;
	//点击点背包格子，有道具显示道具信息，无道具显示购买按钮,
	private void PackClick(int index){
		PackType pack = packerList[index];
		clickPack = pack;
		if( pack.state == 1){//未解锁 
			ShowBuyPackTips(index);
		}else if(pack.state == 0){
			GoodsItemClick(pack);
		}
	}
	/// <summary>
	/// Number of rows the next extend request asks for. It is set by ShowBuyPackTips or
	/// ItemFullTipsOpen and sent by BuyRow_Click.
	/// </summary>
	int buyRow;
	/// <summary>
	/// Works out how many 5-slot rows are needed to reach the clicked locked slot and what they
	/// cost. The first 3 rows carry no cost, and each paid row k costs k*20. Example: row 6 and
	/// slot 42 give nowBigpackRow 3, target 42/5+1-3 = 6, buyRow 3 and a cost of (4+5+6)*20 = 300.
	/// </summary>
	private void ShowBuyPackTips(int index){
		SetItem0_active(new int[]{0,1},false);
		buyRow = 0;
		int nowBigpackRow = ClientSocketData.equip_Data.equitList_Read.row - 3;
		int nowPackEnd = nowBigpackRow * 5;
		
		// index/5 is the zero-based grid row of the slot, because each row holds 5 slots.
		int pageNum = (index/5)+1;//index/5下标从0开始
		int targetBigpackRow = pageNum-3;
		buyRow = targetBigpackRow - nowBigpackRow;
		
		Transform Tips =  m_EquipPanel.transform.FindChild("Tips/BuyPackTips");
		Tips.FindChild("info/row").GetComponent<UILabel>().text = buyRow.ToString();
		int buyCost = 0;
		for(int i = 0;i<buyRow;i++){
			buyCost += (nowBigpackRow + i + 1)*20;
		}
		Tips.FindChild("info/cost").GetComponent<UILabel>().text = "X"+buyCost;
		Tips.gameObject.SetActive(true);
	}
	/// <summary>
	/// Sends the request and closes the tips. The new row count arrives through
	/// ExtendBackpackHandle.
	/// </summary>
	private void BuyRow_Click(){
		SendExtendbackpack(buyRow);
		CanleBuyPackTips();
	}
	
	private void CanleBuyPackTips(){
		SetItem0_active(new int[]{0,1},true);
		Transform Tips = m_EquipPanel.transform.FindChild("Tips/BuyPackTips");
		Tips.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Only runs on result 0. It stores the new row count, loads the unlock effect, then unlocks
	/// the newly opened slots and plays the effect on them. Example: going from row 6 to row 9
	/// unlocks slots 30–44, which is 15 slots starting at 6*5.
	/// </summary>
	public IEnumerator ExtendBackpackHandle(){
		Equip_Data.ExtendBackpack_Read extendBackPack = ClientSocketData.equip_Data.extendBackpack_Read;
		if(extendBackPack.result != 0){
			yield break;
		}
		int before = ClientSocketData.equip_Data.equitList_Read.row;
		
		Debug.Log("row"+before);
		// The row count is stored as a short on the list data.
		ClientSocketData.equip_Data.equitList_Read.row = (short)extendBackPack.row;
		Debug.Log("row"+before);
		int packIndex = before*5;
		int extend = (extendBackPack.row-before)*5;
		Debug.Log("extend"+extend);
		yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().
	                            DownLoadBundle("Effect/Object/","effect1068_2",Resource_Type.Resource_Effect));
		for(int i = 0;i<extend;i++){
			packerList[packIndex+i].Init(0);
			StartCoroutine(PlayUnlockEffect(packerList[packIndex+i].transform));
		}
		
		
	}
	/// <summary>
	/// Plays the unlock effect only when the slot's page, named "0".."4", is the page currently
	/// shown by dragHandle. The effect destroys itself.
	/// </summary>
	private IEnumerator PlayUnlockEffect(Transform pack){
		int nowBigPageNum = dragHandle.index;
		if(pack.parent.name!=nowBigPageNum.ToString()){
			yield break;
		}
		Transform unlockEffect = pack.transform.FindChild("UnlockEffect");
		GameObject GradeEffect = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1068_2",unlockEffect,Resource_Type.Resource_Effect);
		GradeEffect.GetComponent<EffectHandle>().Auto_Destroy = true;
	}
	//打开下一个背包	
	private void UnLockPack(int index){
		int now_BigPackRow = ClientSocketData.equip_Data.equitList_Read.row;
		int nowPackEnd = now_BigPackRow * 5;
		int pageNum = (index/5);//index/5下标从0开始
		int targetBigpackRow = pageNum;
		int soonOpenBigPackRow = targetBigpackRow - now_BigPackRow; 
	}
	/// <summary>
	/// Shows the 1-based page number out of 5.
	/// </summary>
	public void UpdatePage(){
		Debug.Log(dragHandle.index+1);
		m_EquipPanel.transform.FindChild("EquipPanel/page/Label").GetComponent<UILabel>().text = (dragHandle.index+1)+"/5";
	}
	
	/// <summary>
	/// Slots with s_id ≤ 0 are treated as empty and ignored. Type 1 opens equipment tips and every
	/// other type opens item tips.
	/// </summary>
	private void GoodsItemClick(PackType pack){
		Debug.Log("pack"+pack.Index);
		if(pack.s_id<=0)
			return;
		if(pack.type == 1){//装备
			OpenEquipTips(pack);
		}else{//道具
			OpenItemTips(pack);
		}
	}
	//打开装备tips
	int useEquipId;

	/// <summary>
	/// Fills the equipment tip for a pack item. The attribute name depends on the shown staff's
	/// type and the item's subtype, so nowHandleStaff must be set. The value comes from EquipVaule,
	/// and only Item0's suit effect is hidden while the tip is open.
	/// </summary>
	private void OpenEquipTips(PackType pack){
		SetItem0_active(new int[]{0},false);
		useEquipId = pack.s_id;
		ItemType equip = ClientSocketData.equip_Data.equitList_Read.itemList[useEquipId];
		Transform Tips = m_EquipPanel.transform.FindChild("Tips/equipTips");		
		Tips.gameObject.SetActive(true);
		
		
		BaseItemTemplate baseEquip = MainScripts.GetDataBase.item[equip.b_id];
		Tips.FindChild("equipInfo/name").GetComponent<UILabel>().text = ItemName(equip);
		BaseRefineTemplate baseRefine = MainScripts.GetDataBase.refine[equip.b_id+equip.grade-1];
		string icon = baseRefine.m_icon;
		Tips.FindChild("equipInfo/icon").GetComponent<UISprite>().spriteName = icon;
		Tips.FindChild("equipInfo/level/num").GetComponent<UILabel>().text = equip.level.ToString();
		Tips.FindChild("equipInfo/grade/num").GetComponent<UILabel>().text = equip.grade.ToString();
		string upName = UpName(nowHandleStaff.staffType,baseEquip.m_subtype);
		Tips.FindChild("equipInfo/attribute/Label").GetComponent<UILabel>().text = upName+"：";
		int UpVaule = EquipVaule(equip.b_id,equip.level,equip.grade);
		Tips.FindChild("equipInfo/attribute/num").GetComponent<UILabel>().text = UpVaule.ToString();
		string SuitInfo = string.Empty;
		string NextSuitInfo = string.Empty;
		SuitInfo = "[004375]套装效果："+baseEquip.m_tips2;
		Tips.FindChild("equipInfo/info/Label").GetComponent<UILabel>().text = SuitInfo;
		// NextSuitInfo is still empty here, so the label ends up with the suit text only.
		Tips.FindChild("equipInfo/info/Label").GetComponent<UILabel>().text =SuitInfo+NextSuitInfo;
		int price = baseEquip.m_salep;
		Tips.FindChild("equipInfo/price/num").GetComponent<UILabel>().text =price .ToString() ;
	}
	private void CloseEquipTips(){
		SetItem0_active(new int[]{0},true);
		Transform Tips = m_EquipPanel.transform.FindChild("Tips/equipTips");
		Tips.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Fills the item tip. m_av 2 shows the use button and m_av 3 shows the get button. Items with
	/// m_type 3 and subtype 6 hide "All" and move "ok" to x=132. Other m_av values leave the
	/// buttons as they were.
	/// </summary>
	private void OpenItemTips(PackType pack){
		SetItem0_active(new int[]{0},false);
		useItem = pack.s_id;
		Transform Tips = m_EquipPanel.transform.FindChild("Tips/ItemTips");
		Tips.gameObject.SetActive(true);
		BaseItemTemplate item = MainScripts.GetDataBase.item[pack.b_id];
		Tips.FindChild("equipInfo/icon").GetComponent<UISprite>().spriteName = item.m_icon;
		Tips.FindChild("equipInfo/num").GetComponent<UILabel>().text = "X"+pack.num;
		Tips.FindChild("equipInfo/name").GetComponent<UILabel>().text = item.m_name;
		int price = item.m_salep;
		Tips.FindChild("equipInfo/price/num").GetComponent<UILabel>().text = price .ToString() ;
		Tips.FindChild("equipInfo/info/info").GetComponent<UILabel>().text = "[004374]道具用途："+item.m_tips1 ;
		Tips.FindChild("equipInfo/from/from").GetComponent<UILabel>().text = "[004375]"+item.m_tips2 ;
		Transform Ok = Tips.FindChild("button/ok");
		Transform Get = Tips.FindChild("button/get");
		
		if(item.m_av == 2){
			Ok.gameObject.SetActive(true);
			Get.gameObject.SetActive(false);
			if(item.m_type == 3 &&item.m_subtype ==6){
				Tips.transform.FindChild("button/ok").localPosition =  new Vector3(132,-65,0);
				Tips.transform.FindChild("button/All").gameObject.SetActive(false);
			}else{
				Tips.transform.FindChild("button/ok").localPosition =  new Vector3(17,-65,0);
				Tips.transform.FindChild("button/All").gameObject.SetActive(true);
			}
			
		}else if(item.m_av == 3){
			Ok.gameObject.SetActive(false);
			Get.gameObject.SetActive(true);
			Tips.transform.FindChild("button/All").gameObject.SetActive(false);
		}
	}
	
	//获取道具
	private void GotoGetItem(){
		SetItem0_active(new int[]{0},true);
		CloseEquipPanel();
		MainScripts.GetAnchor.GetComponent<MainViewHandle>().OpenCopyCityBtn();
	}
	
	/// <summary>
	/// Shows the updated count of the clicked slot in the item tip and closes the tip once it
	/// reaches 0.
	/// </summary>
	private void SetItemTipsNum(){
		if(m_EquipPanel==null)
			return;
		int num = clickPack.num;
		Transform Tips = m_EquipPanel.transform.FindChild("Tips/ItemTips");
		Tips.FindChild("equipInfo/num").GetComponent<UILabel>().text = "X"+num;
		if(num == 0){
			CloseItemTips();
		}
	}
	private void CloseItemTips(){
		SetItem0_active(new int[]{0},true);
		Transform Tips = m_EquipPanel.transform.FindChild("Tips/ItemTips");
		Tips.gameObject.SetActive(false);
	}
	/// <summary>
	/// True only when the staff has at least four pieces and every equipped piece has the same suit
	/// as the item s_id. That item does not have to be equipped itself.
	/// </summary>
	private bool IfActiveSuit(Staff staff,int s_id){
		bool ifActive = true;
		ItemType equip = ClientSocketData.equip_Data.equitList_Read.itemList[s_id];
		int suit = equip.itemTemplate.m_suit;
		List<int> equipList = staff.equipList;
		if(equipList.Count<4){
			return false;
		}
		for(int i = 0;i<equipList.Count;i++){
			ItemType Tmpequip = ClientSocketData.equip_Data.equitList_Read.itemList[equipList[i]];
			if(Tmpequip.itemTemplate.m_suit != suit){
				return false;
			}
		}
		return true;
	}
	/// <summary>
	/// Returns the lowest grade among the staff's equipped items, starting from 10, so a staff with
	/// no equipment gets 10.
	/// </summary>
	private int StaffSuitGrade(Staff staff){
		List<int> equipList = staff.equipList;
		int grade = 10;
		for(int i = 0;i<equipList.Count;i++){
			ItemType Tmpequip = ClientSocketData.equip_Data.equitList_Read.itemList[equipList[i]];
			if(Tmpequip.grade<grade){
				grade = Tmpequip.grade;
			}
		}
		return grade;
	}
	//打开卸下装备tips
	private void OpenEquipPutOutTips(int useEquipid){
		SetItem0_active(new int[]{0},false);
		useEquipId = useEquipid;
		ItemType equip = ClientSocketData.equip_Data.equitList_Read.itemList[useEquipId];
		Transform Tips = m_EquipPanel.transform.FindChild("Tips/equipPutOutTips");
		Tips.gameObject.SetActive(true);
		
		BaseItemTemplate baseEquip = MainScripts.GetDataBase.item[equip.b_id];
		
		Tips.FindChild("equipInfo/name").GetComponent<UILabel>().text = baseEquip.m_name;
		BaseRefineTemplate baseRefine = MainScripts.GetDataBase.refine[equip.b_id+equip.grade-1];
		string icon = baseRefine.m_icon;
		Tips.FindChild("equipInfo/icon").GetComponent<UISprite>().spriteName = icon;
		Tips.FindChild("equipInfo/level/num").GetComponent<UILabel>().text = equip.level.ToString();
		Tips.FindChild("equipInfo/grade/num").GetComponent<UILabel>().text = equip.grade.ToString();
		string upName = UpName(nowHandleStaff.staffType,baseEquip.m_subtype);
		Tips.FindChild("equipInfo/attribute/Label").GetComponent<UILabel>().text = upName+"：";
		int UpVaule = EquipVaule(equip.b_id,equip.level,equip.grade);
		Tips.FindChild("equipInfo/attribute/num").GetComponent<UILabel>().text = "+"+UpVaule.ToString();
		string SuitInfo = string.Empty;
		string NextSuitInfo = string.Empty;
		string activeInfo = IfActiveSuit(nowHandleStaff,useEquipid)?"[e24911](已激活)[-]":"[000000](未激活)[-]";
		int grade = StaffSuitGrade(nowHandleStaff);
		foreach(BaseSuitTemplate suit in MainScripts.GetDataBase.Suit.Values){
			if(suit.m_type == baseEquip.m_suit && suit.m_lv == grade){
				string des = suit.m_des;
				if(des !="无")
					des =suit.m_des+ activeInfo;
				SuitInfo = "[004375]套装效果："+des;
				NextSuitInfo = "\n下一级效果："+suit.m_nextdes;
				break;
			}
		}
		Tips.FindChild("equipInfo/info/Label").GetComponent<UILabel>().text =SuitInfo+NextSuitInfo;
		Tips.FindChild("equipInfo/price/num").GetComponent<UILabel>().text =baseEquip.m_salep .ToString() ;
	}
	private void CloseEquipPutOutTips(){
		SetItem0_active(new int[]{0},true);
		Transform Tips = m_EquipPanel.transform.FindChild("Tips/equipPutOutTips");
		Tips.gameObject.SetActive(false);
	}
	//点击员工头像下方的装备头像
	private void ClickStaffEquipHandle(int s_id){
		Transform IntensifyPanel = m_EquipPanel.transform.FindChild("IntensifyPanel");
		if( IntensifyPanel.localPosition == Vector3.zero){
			UpdateStaffEquipInfo(s_id);
		}else{
			OpenEquipPutOutTips(s_id);
		}
		
	}
	/// <summary>
	/// Value = base + c0*lv*(lv-1)/2 + c1*(grade*(grade+1)/2 - 1). The base is column 1 of
	/// m_baseproperty row 0, 1, 2 or 0 for subtypes 1–4, and 0 for any other subtype. Example: base
	/// 100, cultivate {4,10}, lv 3, grade 2 gives 100 + 12 + 20 = 132. Level 1 and grade 1 add
	/// nothing.
	/// </summary>
	public static int EquipVaule(int base_id,int lv,int grade){
		int UpVaule = 0;
		BaseItemTemplate baseEquip = MainScripts.GetDataBase.item[base_id];
		string baseproperty = baseEquip.m_baseproperty;
		int[,] baseArray2 = CommonFunction.StringToIntArray3(baseproperty);
		int bvalue = 0;
		switch(baseEquip.m_subtype){
		case 1:bvalue = baseArray2[0,1];break;
		case 2:bvalue =baseArray2[1,1];break;
		case 3:bvalue =baseArray2[2,1];break;
		case 4:bvalue = baseArray2[0,1];break;
		}
		
		int[] cultivate = CommonFunction.StringToIntArray(baseEquip.m_cultivate);
		// lv*(lv-1) is always even, so the division by 2 is exact.
		UpVaule = (bvalue + cultivate[0]*lv*(lv-1)/2+cultivate[1]*((grade*(1+grade)/2)-1));
		return UpVaule;
	}
	/// <summary>
	/// Same value, looked up from an instance id.
	/// </summary>
	public static int EquipVauleBySId(int s_id){
		int UpVaule = 0;
		ItemType equip = ClientSocketData.equip_Data.equitList_Read.itemList[s_id];
		UpVaule = EquipVaule(equip.b_id,equip.level,equip.grade);
		return UpVaule;
	}
	
	/// <summary>
	/// Stores s_id in nowEquipIntensify for SendStrength and SendUpGrade, and marks its slot when
	/// the strengthen page is showing. It fills the strength block with the current and next-level
	/// values and the cost. It fills the upgrade block with next-grade data and material while
	/// grade is below 10.
	/// </summary>
	private void UpdateStaffEquipInfo(int s_id){
		if(m_EquipPanel.transform.FindChild ("IntensifyPanel").localPosition==Vector3.zero)
		{
			SetEquipFlag(s_id);
		}
		
		nowEquipIntensify = s_id;
		ItemType equip = ClientSocketData.equip_Data.equitList_Read.itemList[s_id];
		BaseItemTemplate baseEquip = MainScripts.GetDataBase.item[equip.b_id];
		Transform IntensifyPanel = m_EquipPanel.transform.FindChild("IntensifyPanel");
		Transform strength = IntensifyPanel.FindChild("strength");
		string icon = MainScripts.GetDataBase.refine[equip.b_id+equip.grade-1].m_icon;
		strength.FindChild("goodsInfo/icon").GetComponent<UISprite>().spriteName = icon;
		strength.FindChild("goodsInfo/name").GetComponent<UILabel>().text = ItemName(equip);
		strength.FindChild("goodsInfo/lv/lv").GetComponent<UILabel>().text = equip.level.ToString();
		string upName = UpName(nowHandleStaff.staffType,baseEquip.m_subtype);
		int level = equip.level;
		int UpNowVaule = EquipVaule(equip.b_id,level,equip.grade);
		strength.FindChild("goodsInfo/up/nowVaule").GetComponent<UILabel>().text = UpNowVaule.ToString();
		strength.FindChild("goodsInfo/up/Label").GetComponent<UILabel>().text = upName+":";
		int UpNextVaule = EquipVaule(equip.b_id,level+1,equip.grade);
		strength.FindChild("goodsInfo/up/nextVaule").GetComponent<UILabel>().text = UpNextVaule.ToString();
		// (level+1)/10 is rounded to one decimal, raised to 3.2 and multiplied by 88000; the int
		// cast truncates. Example: level 9 gives 1.0, so the cost is 88000. Level 19 gives 2.0, so
		// about 9.19 * 88000 ≈ 808685.
		int cost = (int)(Mathf.Pow((float)Math.Round(new decimal((level + 1)/10.0f),1),3.2f)*8*11000/100*100);
		strength.FindChild("goodsInfo/cost/cost").GetComponent<UILabel>().text = CommonFunction.ResourceToStr(cost);
		int tmp = MainScripts.playDataManage.company.companyInfo.m_CompanyLevel;
		// Strengthening is blocked once the item's level reaches the company level.
		if(equip.level >= MainScripts.playDataManage.company.companyInfo.m_CompanyLevel){
			strength.FindChild("upButton/Button").gameObject.SetActive(false);
			strength.FindChild("upButton/UnButton").gameObject.SetActive(true);
		}else{
			strength.FindChild("upButton/Button").gameObject.SetActive(true);
			strength.FindChild("upButton/UnButton").gameObject.SetActive(false);
		}
		//改造
		Transform upGrade = IntensifyPanel.FindChild("upGrade");
		// This icon and name are overwritten below by the refine entry in both branches.
		upGrade.FindChild("goodsInfo/icon").GetComponent<UISprite>().spriteName = baseEquip.m_icon;
		upGrade.FindChild("goodsInfo/name").GetComponent<UILabel>().text = ItemName(equip);
		upGrade.FindChild("goodsInfo/up/Label").GetComponent<UILabel>().text = upName+":";
		upGrade.FindChild("goodsInfo/grade/nowGrade").GetComponent<UILabel>().text = equip.grade.ToString();
		UpNowVaule = EquipVaule(equip.b_id,level,equip.grade);
		upGrade.FindChild("goodsInfo/up/nowVaule").GetComponent<UILabel>().text = UpNowVaule.ToString();
		if(equip.grade < 10)
		{
			SetUpGradeInfoActive(upGrade,true);
			// One refine key above the current grade gives the next grade's icon and name.
			BaseRefineTemplate baseRefine = MainScripts.GetDataBase.refine[equip.b_id+equip.grade-1+1];
			string UpIcon = baseRefine.m_icon;
			upGrade.FindChild("goodsInfo/icon").GetComponent<UISprite>().spriteName = UpIcon;
			upGrade.FindChild("goodsInfo/name").GetComponent<UILabel>().text = baseRefine.m_name;
			UpNextVaule = EquipVaule(equip.b_id,level,equip.grade+1);
			upGrade.FindChild("goodsInfo/up/nextVaule").GetComponent<UILabel>().text = UpNextVaule.ToString();
			string refine = baseEquip.m_refine;
			int[,] baInt2 = CommonFunction.StringToIntArray3(refine);
			// m_refine is read as rows indexed by current grade-1. Column 0 is the material base
			// id and column 1 is the count, so grade 2 reads row 1.
			int tmpItemBaseId = baInt2[equip.grade-1,0];
			int Num =baInt2[equip.grade-1,1];
			BaseItemTemplate UpItem = MainScripts.GetDataBase.item[tmpItemBaseId];
			upGrade.FindChild("goodsInfo/grade/nextGrade").GetComponent<UILabel>().text = (equip.grade+1).ToString();
			upGrade.transform.FindChild("goodsInfo/cost/icon").GetComponent<UISprite>().spriteName = UpItem.m_icon;
			upGrade.transform.FindChild("goodsInfo/cost/cost").GetComponent<UILabel>().text = Num.ToString();
			upGrade.transform.FindChild("goodsInfo/cost/icon").GetComponent<UIGameButtonMessage>().index = UpItem.m_Id;
			// The owned amount comes from ItemNumByBaseId, which reads one matching stack.
			upGrade.transform.FindChild("goodsInfo/cost/costHave").GetComponent<UILabel>().text =ItemNumByBaseId(UpItem.m_Id)+"/";
		}else {
			BaseRefineTemplate baseRefine = MainScripts.GetDataBase.refine[equip.b_id+equip.grade-1];
			upGrade.FindChild("goodsInfo/icon").GetComponent<UISprite>().spriteName = baseRefine.m_icon;
			upGrade.FindChild("goodsInfo/name").GetComponent<UILabel>().text = baseRefine.m_name;
			SetUpGradeInfoActive(upGrade,false);
		}
	}
	/// <summary>
	/// Closes the separate tips object opened by OpenItemTipsByBid.
	/// </summary>
	private void ClickUpGradeItem(){
		CloseItemTips_Click();
	}
	
	private void HideAllEquipFlag(){
		Transform Equip = m_EquipPanel.transform.FindChild("public/staffInfo/Equip");
		for(int i = 0;i<4 ; i++ ){
			Transform item = Equip.transform.FindChild("Item"+i);
			item.FindChild("flag").gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// Turns on the flag of the slot whose button index equals s_id and turns off the other three.
	/// </summary>
	private void SetEquipFlag(int s_id){
		Transform Equip = m_EquipPanel.transform.FindChild("public/staffInfo/Equip");
		for(int i = 0;i<4 ; i++ ){
			Transform item = Equip.transform.FindChild("Item"+i);
			if(item.GetComponent<UIGameButtonMessage>().index == s_id){
				item.FindChild("flag").gameObject.SetActive(true);
			}else{
				item.FindChild("flag").gameObject.SetActive(false);
			}
		}
	}
	/// <summary>
	/// Shows or hides the next-grade fields and the cost. When active is false, the button is
	/// disabled with a grey sprite and the max-level text.
	/// </summary>
	private void SetUpGradeInfoActive(Transform upGrade, bool active) {
		upGrade.FindChild("goodsInfo/cost").gameObject.SetActive(active);
		upGrade.FindChild("goodsInfo/grade/upIcon").gameObject.SetActive(active);
		upGrade.FindChild("goodsInfo/up/nextVaule").gameObject.SetActive(active);
		upGrade.FindChild("goodsInfo/up/upIcon").gameObject.SetActive(active);
		upGrade.FindChild("goodsInfo/up/nextVaule").gameObject.SetActive(active);
		upGrade.FindChild("goodsInfo/grade/nextGrade").gameObject.SetActive(active);
		if(active){ //不满级
			upGrade.FindChild("Button").GetComponent<BoxCollider>().enabled = true;
			upGrade.FindChild("Button/Background").GetComponent<UISprite>().spriteName = "d_button5";
			upGrade.FindChild("Button/Label").GetComponent<UILabel>().text = "更新换代";
		}else{//满级
			upGrade.FindChild("Button").GetComponent<BoxCollider>().enabled = false;
			upGrade.FindChild("Button/Background").GetComponent<UISprite>().spriteName = "g_Button2";
			upGrade.FindChild("Button/Label").GetComponent<UILabel>().text = "已满级";
		}
	}
	//返回背包中道具的数量
	public int ItemNumByBaseId(int baseId){
		Dictionary<int,ItemType> itemList = ClientSocketData.equip_Data.equitList_Read.itemList;
		foreach(ItemType value in itemList.Values){
			if(value.b_id == baseId){
				return value.num;
			}
		}
		return 0;
	}
	/// <summary>
	/// Example: a Programmer (4) with subtype 1 reads ABILTYNAME[(4-2)*3+0] = [6]. Subtype 4 always
	/// reads [12], and subtypes outside 1–4 return an empty string.
	/// </summary>
	private string UpName(StaffType staffType, int equipType){
		string str = string.Empty;
		switch(equipType){
		case 1:case 2 :case 3:
			Debug.Log("((int)staffType - 2) * 3 + equipType - 1  "+ (((int)staffType - 2)*3+(equipType - 1)) );
			str = ABILTYNAME[ ((int)staffType - 2)*3+(equipType - 1)];break;
		case 4:str = ABILTYNAME[12];break;
		}
		return str;
	}
	
	private void CloseItemFullTips_Click(){
		LoadingResourceType.DestoryObject(ItemFullTips);
	}
	//出售道具背包满掉落道具
	private void ItemFullSell(){
		Equip_Data.GetPickFull_Write itemFullSellWrite = ClientSocketData.equip_Data.getPickFull_Write;
		itemFullSellWrite.type = 1;
		itemFullSellWrite.Send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);
		CloseItemFullTips_Click();
	}
	/// <summary>
	/// Type 0 asks to open a slot for the overflow. The tip closes in GetItemFullHandle.
	/// </summary>
	private void SendItemFullOpenPack(){
		Equip_Data.GetPickFull_Write getPickFull_Write = ClientSocketData.equip_Data.getPickFull_Write;
		getPickFull_Write.type = 0;
		getPickFull_Write.Send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);
	}
	/// <summary>
	/// Uses the type still stored on the write object to tell which request this reply belongs to.
	/// Only a type 0 reply adds a row locally.
	/// </summary>
	public void GetItemFullHandle(){
		Equip_Data.GetPickFull_Read getPickFull_Read = ClientSocketData.equip_Data.getPickFull_Read;
		if(getPickFull_Read.result != 0)
			return;
		CloseItemFullTips_Click();
		if(ClientSocketData.equip_Data.getPickFull_Write.type == 0)//开格子(出售掉落的道具不开)
			ClientSocketData.equip_Data.equitList_Read.row++;
	}
	//Other
	public void EquipIntensifyHandle(){
		Equip_Data.EquipIntensify_Read equipIntensify_Read=ClientSocketData.equip_Data.equipIntensify_Read;

		if(equipIntensify_Read.result != 0)
			return;
		ItemType equip = ClientSocketData.equip_Data.equitList_Read.itemList[equipIntensify_Read.s_id];
		if(equipIntensify_Read.IntensifyType == 0){//装备强化
			StartCoroutine(PlaystrengthEffect());
			equip.level = equipIntensify_Read.IntensifyVaule;
		}else if(equipIntensify_Read.IntensifyType == 1){//升级为更高通运的装备
			StartCoroutine(PlayUpGradeEffect());
			equip.grade = equipIntensify_Read.IntensifyVaule;
			UpdateStaffEquip();
		}
		ClickStaffEquipHandle(equip.s_id);
		UpdateResourceGold();
	}
	
	/// <summary>
	/// Loads effect1074 and plays it for 1.5 s under the upgrade block, then destroys it.
	/// </summary>
	private IEnumerator PlayUpGradeEffect(){
		Transform upGradeEffect = m_EquipPanel.transform.FindChild("IntensifyPanel/upGrade/upGradeEffect");
		yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().
		                            DownLoadBundle("Effect/Object/","effect1074",Resource_Type.Resource_Effect));
		GameObject GradeEffect = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1074",upGradeEffect,Resource_Type.Resource_Effect);
		EffectHandle effectHandle = GradeEffect.AddComponent<EffectHandle>();
		effectHandle.play_time=1.5f;
		effectHandle.Auto_Destroy = true;
	}
	/// <summary>
	/// Loads effect1003 and plays it under the strength block.
	/// </summary>
	private IEnumerator PlaystrengthEffect(){
		Transform upstrengthEffect = m_EquipPanel.transform.FindChild("IntensifyPanel/strength/upEffect");
		yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().
		                            DownLoadBundle("Effect/Object/","effect1003",Resource_Type.Resource_Effect));
		GameObject strengthEffect = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1003",upstrengthEffect,Resource_Type.Resource_Effect);
	}
	/// <summary>
	/// Applies one queued batch of item count changes. Known instances get their new num and are
	/// removed at 0 or below. When the window is closed, only gains are announced. When it is open,
	/// decreases trim pack slots, increases add stacks, and new instances are added to the
	/// dictionary and placed in a slot.
	/// </summary>
	public void AddItemHandle(){
		Equip_Data.EquipAdd_Read equipAdd_Read = ClientSocketData.equip_Data.equipAdd_ReadQueue.Dequeue();
		for(int i = 0 ;i <equipAdd_Read.len;i++){
			Equip_Data.EquipAddType item = equipAdd_Read.equipAddList[i];
			int sId = item.s_id;
			int baseId = item.b_id;
			Debug.Log("baseId"+baseId);
			int itemType = MainScripts.GetDataBase.item[baseId].m_type;
			Dictionary<int,ItemType> itemList = ClientSocketData.equip_Data.equitList_Read.itemList;
			if (itemList.ContainsKey(sId)) {
				int oldNum = ClientSocketData.equip_Data.equitList_Read.itemList [sId].num;
				ClientSocketData.equip_Data.equitList_Read.itemList [sId].num = item.num;
				if(item.num <=0){
					ClientSocketData.equip_Data.equitList_Read.itemList.Remove(sId);
				}
				if(m_EquipPanel == null){//背包界面或者装备界面没有打开
					// Toasts are suppressed while WelfareViewHandle.isTrun is true.
					if(item.num > oldNum && !MainScripts.GetAnchor.GetComponent<WelfareViewHandle>().isTrun){
						int sub = item.num -oldNum;
						string name = MainScripts.GetDataBase.item[item.b_id].m_name;
						MainScripts.GetAnchor.GetComponent<NewsHandle>().PlayWindWorlds("获得道具："+name+"*"+sub);
					}
					
					continue;
				}
				if(item.num < oldNum){
					int sub = oldNum - item.num;
					// Type 0 trims stacks by instance id. Types 1 and 2 adjust clickPack, the slot
					// the user last clicked.
					if(item.type == 0){//库
						CutItemByS_id(item.s_id,sub);
					}else if(item.type == 2 ||item.type == 1){//装备IN(2,1)   道具(3)
						UpdateItemInPack(clickPack,clickPack.num - sub);
						SetItemTipsNum();
					}
				}else if(item.num > oldNum){
					int add = item.num - oldNum;
					AddItemByS_id(item.s_id,add);
					string name = MainScripts.GetDataBase.item[item.b_id].m_name;
					if(!MainScripts.GetAnchor.GetComponent<WelfareViewHandle>().isTrun)
					{
						MainScripts.GetAnchor.GetComponent<NewsHandle>().PlayWindWorlds("获得道具："+name+"*"+add);
					}
				}
				//装备界面如果需要改变道具物品数量或者物品数量为0加格子，减格子或者由背包中的格子覆盖
			} else {
				if(item.num > 0){//刷新背包
					ItemType equip = new ItemType();
					equip.init(item.s_id,item.b_id,item.num);
					ClientSocketData.equip_Data.equitList_Read.itemList.Add(sId,equip);
					AddItemInPack(item.s_id);
					if(!MainScripts.GetAnchor.GetComponent<WelfareViewHandle>().isTrun)
						MainScripts.GetAnchor.GetComponent<NewsHandle>().PlayWindWorlds("获得道具："+equip.itemTemplate.m_name+"*"+item.num);
				}
			}
		}
	}
	
	
	/// <summary>
	/// 检查装备背包是否是满的
	/// </summary>
	/// <returns><c>true</c>, if pack full was checked, <c>false</c> otherwise.</returns>
	public bool CheckIfPackFull(){
		bool ifFull = false;
		Equip_Data.EquitList_Read equitList_Read = ClientSocketData.equip_Data.equitList_Read;
		int bigPack = equitList_Read.row * 5;
		int used = 0;
		foreach(ItemType item in equitList_Read.itemList.Values){
			if(item.type == 1){//装备
				if(item.state == 0){//在库里
					used++;
				}
			}else{//道具
				int maxPackNum = item.itemTemplate.m_mwrap;
				int num = item.num;
				int uNum = num/maxPackNum;
				if(num % maxPackNum >0){
					uNum++;
				}
				used += uNum;
			}
		}
		Debug.LogError("当前使用的格子数目为"+used);
		if(used >= bigPack){
			ifFull = true;
		}
		return ifFull;
	}
	/// <summary>
	/// Same count as CheckIfPackFull, returning row*5 - used. It goes negative when the count
	/// exceeds the open slots.
	/// </summary>
	public int SurPackNum(){
		int num = 0;
		Equip_Data.EquitList_Read equitList_Read = ClientSocketData.equip_Data.equitList_Read;
		int bigPack = equitList_Read.row * 5;
		int used = 0;
		foreach(ItemType item in equitList_Read.itemList.Values){
			if(item.type == 1){//装备
				if(item.state == 0){//在库里
					used++;
				}
			}else{//道具
				int maxPackNum = item.itemTemplate.m_mwrap;
				int itemNum = item.num;
				int uNum = itemNum/maxPackNum;
				if(itemNum % maxPackNum >0){
					uNum++;
				}
				used += uNum;
			}
		}
		num = bigPack - used;
		return num;
	}
	
	//根据s_id添加打包道具的图片和名称
	public void AddItemInPack(int s_id){
		
		if(m_EquipPanel == null)
			return;
		ItemType item = ClientSocketData.equip_Data.equitList_Read.itemList[s_id];
		for (int i=0; i <packerList.Count; i++) {
			if(packerList[i].type == 0){
				packerList[i].SetData(item,item.num);
				break;
			}
		}
	}
	//减少某件装备或者道具
	private void CutItemByS_id(int s_id,int num){
		if(m_EquipPanel == null)
			return;
		while(true){
			for (int i=0; i <packerList.Count; i++) {
				if(packerList[i].s_id == s_id){
					int Num = packerList[i].num;
					if(num >= Num){
						packerList[i].SetNum(0);
						num -= Num;
					}else{
						packerList[i].SetNum(Num - num);
						num =0;
						break;
					}
				}
			}
			if(num <=0)
				break;
		}
	}
	//背包添加物品ItemAdd
	private void AddItemByS_id(int s_id,int num){
		if(m_EquipPanel == null)
			return;
		Dictionary<int,ItemType> itemList = ClientSocketData.equip_Data.equitList_Read.itemList;
		int maxNum = itemList[s_id].itemTemplate.m_mwrap;
		while(true){
			for (int i=0; i <packerList.Count; i++) {
				if(packerList[i].s_id == s_id){
					int puttedNum = packerList[i].num;
					if(num+puttedNum <= maxNum){
						packerList[i].SetNum(num+puttedNum);
						num =0;
						break;
					}else{
						int sub = maxNum - puttedNum;
						packerList[i].SetNum(puttedNum+sub);
						num = num - sub;
					}
				}else if(packerList[i].s_id == 0 && num>0){
					if(num - maxNum >0){
						packerList[i].SetData(itemList[s_id],maxNum);
						num = num - maxNum;
					}else{
						packerList[i].SetData(itemList[s_id],num);
						num = 0;
						break;
					}
				}
			}
			if(num <= 0)
				break;
		}
	}
	//卖出getItem
	public void CutItemInPack(int s_id ){
		if(m_EquipPanel == null)
			return;
		for (int i = 0; i <packerList.Count; i++) {
			if(packerList[i].s_id == s_id){
				packerList[i].ClearPack();
				break;
			}
		}
	}
	private void UpdateItemInPack(PackType pack,int Num){
		if(m_EquipPanel == null)
			return;
		pack.SetNum(Num);
		
	}
	//根据s_id更新打包的道具的图片和名称
	public void UpdateItemInPack(int s_id){
		if(m_EquipPanel == null)
			return;
		ItemType item = ClientSocketData.equip_Data.equitList_Read.itemList[s_id];
		for (int i = 0; i <packerList.Count; i++) {
			if(packerList[i].s_id == s_id){
				packerList[i].SetData(item,item.num);
				break;
			}
		}
	}
	/// <summary>
	/// Equipment names get their grade appended in parentheses; other items keep the plain template
	/// name.
	/// </summary>
	private string ItemName(ItemType item){
		string name =string.Empty;
		name = MainScripts.GetDataBase.item[item.b_id].m_name;
		if(item.type == 1){
			name +="("+ item.grade+"代)";
		}
		return name;
	}
	
	//使用和卸下回馈
	public void EquipUseAndPutOutHandle(){
		Equip_Data.EquitUse_Read equitUse_Read = ClientSocketData.equip_Data.equitUse_Read;
		if(equitUse_Read.result != 0)
			return;
		Staff staff = staffList[equitUse_Read.staffId];
		int beforeActiveSuit = staff.IfActiveSuit();
		if(equitUse_Read.useType == 0){//使用
			int s_id = equitUse_Read.s_id;
			Dictionary<int,ItemType> itemlist= ClientSocketData.equip_Data.equitList_Read.itemList;
			ItemType useEquip = itemlist[s_id];
			int isReplace = -1;
			//判断该位置是否有装备
			for(int i =0 ;i< nowHandleStaff.equipList.Count;i++){
				int tmpId = staff.equipList[i];
				if(useEquip.itemTemplate.m_subtype == itemlist[tmpId].itemTemplate.m_subtype){
					isReplace = tmpId;
					break;
				}
			}
			if(isReplace>=0){
				int vaule = EquipVaule(useEquip.b_id,useEquip.level,useEquip.grade);
				ItemType outEquip = itemlist[isReplace];
				int outVaule = EquipVaule(outEquip.b_id,outEquip.level,outEquip.grade);
				int change = vaule - outVaule;
				// The change is new value minus old, so replacing a 100 piece with a 132 piece
				// shows +32.
				ShowUseEquipTips(change,useEquip.itemTemplate.m_subtype,nowHandleStaff.staffType);
				ReplaceEquip(staff,isReplace,s_id);
			}else {
				int vaule = EquipVaule(useEquip.b_id,useEquip.level,useEquip.grade);
				int change = vaule;
				ShowUseEquipTips(change,useEquip.itemTemplate.m_subtype,nowHandleStaff.staffType);
				
				staff.equipList.Add(equitUse_Read.s_id);
				ItemType addItemUse = ClientSocketData.equip_Data.equitList_Read.itemList[equitUse_Read.s_id];
				addItemUse.state =1;
				CutItemInPack( equitUse_Read.s_id);
			}			
		}else{//卸下来
			int s_id = equitUse_Read.s_id;
			Dictionary<int,ItemType> itemlist= ClientSocketData.equip_Data.equitList_Read.itemList;
			ItemType putOutEquip = itemlist[s_id];
			int vaule = EquipVaule(putOutEquip.b_id,putOutEquip.level,putOutEquip.grade);
			int change = 0-vaule;
			ShowUseEquipTips(change,putOutEquip.itemTemplate.m_subtype,nowHandleStaff.staffType);
			
			staff.equipList.Remove(equitUse_Read.s_id);
			
			ItemType putOutItemUse = ClientSocketData.equip_Data.equitList_Read.itemList[equitUse_Read.s_id];
			putOutItemUse.state =0;
			AddItemInPack( equitUse_Read.s_id);
		}
		if(beforeActiveSuit != staff.IfActiveSuit())
			MainScripts.GetAnchor.GetComponent<ChangeSceneHandle>().LoadEffect1085(staff);
		UpdateStaffEquip();
		UpdateStaffIntensifyPanel();
	}
	
	//更换装备
	private void ReplaceEquip(Staff staff,int OldS_id,int NowS_id){
		staff.equipList.Add(NowS_id);
		ItemType equip  = ClientSocketData.equip_Data.equitList_Read.itemList[NowS_id];
		equip.state = 1;
		CutItemInPack(NowS_id);
		staff.equipList.Remove(OldS_id);
		ItemType outItemUse = ClientSocketData.equip_Data.equitList_Read.itemList[OldS_id];
		outItemUse.state =0;
		AddItemInPack(OldS_id);
	}
	//卖出或者使用
	public void SellOrUseItemHandle(){
		Equip_Data.SellItem_Read sellItem_Read = ClientSocketData.equip_Data.sellItem_Read;
		if(sellItem_Read.result != 0)
			return;
		if(sellItem_Read.sellType == 1){//使用
			ShowUseItemTips(useBaseId);
			//背包的处理使用刷新刷新背包时的函数处理了
		}
	}
	/// <summary>
	/// No toast for a zero change. Positive and negative changes use different cue texts and
	/// colours, filled with the attribute name and the absolute change.
	/// </summary>
	private void ShowUseEquipTips(int changeVaule,int Type,StaffType staffType){
		if(changeVaule == 0)
			return;
		string UpName = string.Empty;
		switch(Type){
		case 1:case 2 :case 3:
			Debug.Log("((int)staffType - 2) * 3 + equipType - 1  "+ (((int)staffType - 2)*3+(Type - 1)) );
			UpName = TIPSABILTYNAME[ ((int)staffType - 2)*3+(Type - 1)];break;
		case 4:UpName = TIPSABILTYNAME[12];break;
		}
		int baseid = 0;
		if(changeVaule >0){
			baseid = 10100;
		}else{
			baseid = 10101;
		}
		string tips = MainScripts.GetDataBase.cues[baseid].m_text;
		string way= changeVaule>0?"+":"-";
		tips = CommonFunction.StringWithParameter(tips,new string[]{UpName,Mathf.Abs(changeVaule).ToString()});
		string color1 = changeVaule>0?"47,133,31":"231,136,136";
		string color2 = changeVaule>0?"0,255,86":"255,132,0";
		StartCoroutine(MainScripts.GetAnchor.GetComponent<NewsHandle>().CreateWindWorlds(tips,false,color2,color1)); 
	}
	/// <summary>
	/// Items with m_type 3 and subtype 6 show nothing. Otherwise m_gsourt's first number picks a
	/// resource name from 1–5, and its second number times useItemNum gives the amount. Example:
	/// {1,500} used 3 times shows the fund name +1500.
	/// </summary>
	private void ShowUseItemTips(int b_id){
		BaseItemTemplate item = MainScripts.GetDataBase.item[b_id];
		if(item.m_type ==3 && item.m_subtype == 6){
			return;
		}
		string goods = MainScripts.GetDataBase.item[b_id].m_gsourt;
		int[] goodsArray = CommonFunction.StringToIntArray2(goods);
		int resourceId =goodsArray[0];
		string resourceName = string.Empty;
		switch(resourceId){
		case 1:resourceName = "资金";break;
		case 2:resourceName = "钻石";break;
		case 3:resourceName = "体力";break;
		case 4:resourceName = "阅历";break;
		case 5:resourceName = "人气";break;
		}
		string str = resourceName+"+"+goodsArray[1]*useItemNum;
		MainScripts.GetAnchor.GetComponent<NewsHandle>().PlayWindWorlds(str);
	}
	/// <summary>
	/// Instance id of the item in the open item tip.
	/// </summary>
	int useItem;
	/// <summary>
	/// Quantity from the last use request, used by ShowUseItemTips.
	/// </summary>
	int useItemNum;
	/// <summary>
	/// Base id of the last used item, saved before the request is sent.
	/// </summary>
	int useBaseId;
	private void UsePutOutClick(){
		SendPutOutEquip(useEquipId);
		CloseEquipPutOutTips();
	}
	private void UseEquipClick(){
		SendUseEquip(useEquipId);
		CloseEquipTips();
	}
	/// <summary>
	/// 1 means the sale confirmed in SureSellItem is equipment and 2 means an item. The confirm
	/// window is given the method name SureSellItem.
	/// </summary>
	int sellItemType;
	private void SellEquipClick(){
		sellItemType = 1;
		ItemType equip = ClientSocketData.equip_Data.equitList_Read.itemList[useEquipId];
		MainScripts.GetAnchor.GetComponent<NewsHandle>().ShowChooseTipWindow("是否确认出售"+equip.itemTemplate.m_name,"SureSellItem",TipClickOk_Type.type_none,string.Empty,string.Empty);

	}
	private void SellItemClick(){
		sellItemType = 2;
		ItemType item = ClientSocketData.equip_Data.equitList_Read.itemList[useItem];
		MainScripts.GetAnchor.GetComponent<NewsHandle>().ShowChooseTipWindow("是否确认出售"+item.itemTemplate.m_name,"SureSellItem",TipClickOk_Type.type_none,string.Empty,string.Empty);
	}
	private void SureSellItem(){
		// Both branches send a quantity of 1.
		if(sellItemType == 1){
			ItemType equip = ClientSocketData.equip_Data.equitList_Read.itemList[useEquipId];
			SendSellItem(useEquipId,1);
			CloseEquipTips();
		}else if(sellItemType == 2){
			ItemType item = ClientSocketData.equip_Data.equitList_Read.itemList[useItem];
			SendSellItem(useItem,1);
		}
	}
	/// <summary>
	/// Items with m_type 3 and subtype 6 are refused while the pack is full. Otherwise the base id
	/// is saved for the reply toast and one piece is used.
	/// </summary>
	private void UseItemClick(){
		ItemType item = ClientSocketData.equip_Data.equitList_Read.itemList[useItem];
		if(item.itemTemplate.m_type ==3 && item.itemTemplate.m_subtype == 6 && CheckIfPackFull()){
			MainScripts.GetAnchor.GetComponent<NewsHandle>().PlayWindWorlds(MainScripts.GetDataBase.cues[10143].m_text);
			return;
		}
		useBaseId = item.b_id;
		SendUseItem(useItem,1);//装备
	}
	/// <summary>
	/// Uses the instance total, unless the clicked slot has the same b_id; then only that slot's
	/// stack count is sent.
	/// </summary>
	private void UseAllItemClick(){
		ItemType item = ClientSocketData.equip_Data.equitList_Read.itemList[useItem];
		if(item.itemTemplate.m_type ==3 && item.itemTemplate.m_subtype == 6 && CheckIfPackFull()){
			MainScripts.GetAnchor.GetComponent<NewsHandle>().PlayWindWorlds(MainScripts.GetDataBase.cues[10143].m_text);
			return;
		}
		useBaseId = item.b_id;
		int num = item.num;
		Debug.Log("clickPack.b_id:"+clickPack.b_id +"item.b_id:"+item.b_id);
		if(clickPack.b_id == item.b_id){
			num = clickPack.num;
			Debug.Log(num);
		}
		SendUseItem(useItem,num);//装备
	}
	
    /// <summary>
    /// Asks for rowNum more rows. The reply is applied in ExtendBackpackHandle.
    /// </summary>
    private void SendExtendbackpack(int rowNum) {
		Equip_Data.Extendbackpack_Write extendbackpack_Write =ClientSocketData.equip_Data.etendBackpack_Write;
		extendbackpack_Write.extendRow = rowNum;
        extendbackpack_Write.Send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);
    }
	
    /// <summary>
    /// useType 1 asks to remove s_id from the shown staff; SendUseEquip sends 0 to equip it.
    /// </summary>
    void SendPutOutEquip(int s_id) {
		Equip_Data.EquitUse_Write equitUse_Write = ClientSocketData.equip_Data.equitUse_Write;
        equitUse_Write.s_id = s_id;
		equitUse_Write.staffId = nowHandleStaff.m_SerialId;
		equitUse_Write.useType = 1;
        equitUse_Write.Send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);
    }
	
    void SendUseEquip(int s_id) {
		Equip_Data.EquitUse_Write equitUse_Write = ClientSocketData.equip_Data.equitUse_Write;
        equitUse_Write.s_id = s_id;
		equitUse_Write.staffId = nowHandleStaff.m_SerialId;
		equitUse_Write.useType = 0;
        equitUse_Write.Send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);
    }
	
    void SendDischargeEquip(int s_id) {
		Equip_Data.EquitUse_Write equitUse_Write = ClientSocketData.equip_Data.equitUse_Write;
        equitUse_Write.s_id = s_id;
		equitUse_Write.staffId = nowHandleStaff.m_SerialId;
		equitUse_Write.useType = 1;
        equitUse_Write.Send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);
    }
	
    /// <summary>
    /// sellType 0 sells. SendUseItem uses the same write object with sellType 1.
    /// </summary>
    void SendSellItem(int s_id,int num) {
		Equip_Data.SellItem_Write sellItem_Write =ClientSocketData.equip_Data.sellItem_Write;
        sellItem_Write.s_id = s_id;
		sellItem_Write.sellType = 0;
		sellItem_Write.num = num;
        sellItem_Write.Send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);
    }
    void SendUseItem(int s_id,int num) {
		Equip_Data.SellItem_Write sellItem_Write =ClientSocketData.equip_Data.sellItem_Write;
        sellItem_Write.s_id = s_id;
		sellItem_Write.sellType = 1;
		sellItem_Write.num = num;
		// Saved so the reply toast can multiply the per-use gain.
		useItemNum = num;
        sellItem_Write.Send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);
    }
	/// <summary>
	/// Equipment selected on the strengthen page. SendStrength and SendUpGrade send its instance
	/// id.
	/// </summary>
	int nowEquipIntensify;
	//强化
	void SendStrength() {
		// IntensifyType 0 raises the level, and the reply sets equip.level.
		Equip_Data.EquipIntensify_Write equipIntensify_Write = ClientSocketData.equip_Data.equipIntensify_Write;
        equipIntensify_Write.IntensifyType = 0;
        equipIntensify_Write.s_id = nowEquipIntensify;
        equipIntensify_Write.Send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);
    }
    //改造
    void SendUpGrade() {
		// IntensifyType 1 raises the grade, and the reply sets equip.grade.
		Equip_Data.EquipIntensify_Write equipIntensify_Write = ClientSocketData.equip_Data.equipIntensify_Write;
        equipIntensify_Write.IntensifyType = 1;
        equipIntensify_Write.s_id = nowEquipIntensify;
        equipIntensify_Write.Send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);
    }
	
	GameObject ItemTipsObj;
	/// <summary>
	/// Loads the tips object once and reuses it. UpdateItemTips fills it from the base item
	/// template.
	/// </summary>
	public void OpenItemTipsByBid(int bId){
		if(ItemTipsObj == null){
			LoadingResourceType.GetResourceLoad (out ItemTipsObj, "Windows/Equip/ItemTips", MainScripts.GetAnchor.transform);
		}
		UpdateItemTips(bId);
	}
	private void UpdateItemTips(int bId){
		Transform Tips = ItemTipsObj.transform;
		BaseItemTemplate item = MainScripts.GetDataBase.item[bId];
		Tips.FindChild("equipInfo/icon").GetComponent<UISprite>().spriteName = item.m_icon;
		Tips.FindChild("equipInfo/name").GetComponent<UILabel>().text = item.m_name;
		int price = item.m_salep;
		Tips.FindChild("equipInfo/price/num").GetComponent<UILabel>().text = price .ToString() ;
		Tips.FindChild("equipInfo/info/info").GetComponent<UILabel>().text = "[004374]道具用途："+item.m_tips1 ;
		Tips.FindChild("equipInfo/from/from").GetComponent<UILabel>().text = "[004375]"+item.m_tips2 ;
	}
	private void CloseItemTips_Click(){
		LoadingResourceType.DestoryObject(ItemTipsObj);
	}
	
	public void ItemFullHandle(){
		MainScripts.GetAnchor.GetComponent<NewsHandle>()
		.PlayWindWorlds("背包已满，领取失败");
	}
	
	GameObject ItemFullTips;
	/// <summary>
	/// Does nothing when the overflow list is empty. Otherwise it shows one entry per overflow
	/// item, then sets up the open-slot button for one row at (row-3+1)*20, for example row 6 costs
	/// 80. The stored overflow data is replaced afterwards.
	/// </summary>
	public void ItemFullTipsOpen(){
		if(ClientSocketData.equip_Data.pickFull_Read.len <= 0)
			return;
		if(ItemFullTips == null){
			LoadingResourceType.GetResourceLoad (out ItemFullTips, "Windows/Equip/ItemFullTips", MainScripts.GetAnchor.transform);
		}
		Equip_Data.PickFull_Read pickFull_Read = ClientSocketData.equip_Data.pickFull_Read;
		Transform itemList = ItemFullTips.transform.FindChild("itemList");
		for(int i = 0 ; i < pickFull_Read.len ; i++ ){
			Transform item = itemList.transform.FindChild("item"+i);
			item.gameObject.SetActive(true);
			BaseItemTemplate item1 = MainScripts.GetDataBase.item[pickFull_Read.packFullArray[i].baseId];
			item.FindChild("icon").GetComponent<UISprite>().spriteName = item1.m_icon;
			item.FindChild("price").GetComponent<UILabel>().text = item1.m_salep.ToString();
			
		}
		Transform OpenPackTip = ItemFullTips.transform.FindChild("btn/OpenPick");
		// 15 rows is 75 slots, the whole grid, so the open-slot button is hidden.
		if(ClientSocketData.equip_Data.equitList_Read.row >= 15){
			OpenPackTip.gameObject.SetActive(false);
			ClientSocketData.equip_Data.pickFull_Read = new Equip_Data.PickFull_Read();
			return;
		}
		int nowBigpackRow = ClientSocketData.equip_Data.equitList_Read.row - 3;
		int targetBigpackRow = nowBigpackRow + 1;
		buyRow = 1;
		int buyCost = 0;
		buyCost = (nowBigpackRow + 1)*20;
		OpenPackTip.FindChild("cost").GetComponent<UILabel>().text = "X"+buyCost;
		ClientSocketData.equip_Data.pickFull_Read = new Equip_Data.PickFull_Read();
	}
}
