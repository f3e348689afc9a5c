/*
 * Runs the staff training window: it loads the panel, lists the company's staff of one chosen job
 * type, and lets the player train attributes, refresh and upgrade skills, fire staff in bulk and
 * buy yueli items. The opener fills staffList from company data. LoadChooseStaffList builds the
 * filtered and sorted ChooseStaffList. UpdateFosterPanelFirst or GoToStaffTab then points
 * nowHandleStaff and chooseStaffNum at one entry, which every repaint method reads. Player actions
 * fill a shared write packet in ClientSocketData and send it. The public handlers read the
 * matching read packet, change the local Staff data and repaint. m_StaffFoster must be loaded
 * before any repaint, because each one finds its widgets by path under it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


public class UIStaffFosterHandle : MonoBehaviour {

	#region Field
	/// <summary>
	/// Root of the instantiated panel. It is null until loading finishes, and every widget lookup
	/// in this class goes through FindChild paths under it.
	/// </summary>
	private GameObject m_StaffFoster;

    /// <summary>
    /// Job type whose staff are listed. It is set by casting the tab index in
    /// StaffFosterChooseButton, and LoadChooseStaffList and LoadFireStaffDate filter on it.
    /// </summary>
    private StaffType nowChooseType;	//当前选择的职位
	
    /// <summary>
    /// Company staff keyed by serial id. Handlers index it with ids from server responses, and the
    /// firing handlers remove entries from it.
    /// </summary>
    private Dictionary<int, Staff> staffList;	//员工列表
	
    /// <summary>
    /// Staff shown in the header, training rows and skill slots. It is null when the chosen type
    /// has no staff, and UpdateSkillPanel and UpdateStaffInfo check for that case.
    /// </summary>
    private Staff nowHandleStaff;
	
    /// <summary>
    /// Staff of nowChooseType, sorted by grade with the highest first. Entries with state 1 come
    /// before entries with state 0, and staff with any other state are left out.
    /// </summary>
    private List<Staff> ChooseStaffList;//当前选择的员工
	
    /// <summary>
    /// Index of nowHandleStaff in ChooseStaffList. The head strip is offset by -170 per index, so
    /// index 2 puts the strip at x = -340.
    /// </summary>
    private int chooseStaffNum;		//当前员工在ChooseStaffList中的位置
	
    /// <summary>
    /// Set only when a left press starts on the staffInfoBg collider, so a release counts as a
    /// swipe only if the press began on the staff card.
    /// </summary>
    private bool isPress;			//滑动开关

    /// <summary>
    /// Screen position of the press. Update compares it with the release position to measure the
    /// swipe.
    /// </summary>
    private Vector3 clickPos = new Vector3();	//鼠标点压的位置
	
    /// <summary>
    /// Camera for the click raycast. Start looks it up by the object name "Camera" if nothing
    /// assigned it.
    /// </summary>
    private Camera UIcamera;
	#endregion
	
	#region Field s1基础功能：获取技能,刷新技能
	#region Field s1基础功能：技能升级
    /// <summary>
    /// Row objects of the fire list, in display order. It stays null until the fire panel is first
    /// filled, and the select-all, invert and fire methods return early while it is null.
    /// </summary>
    private List<GameObject> fireList;

    /// <summary>
    /// Fire candidates in display order. LoadFireStaffDate fills it and LoadFireList turns it into
    /// rows.
    /// </summary>
    private List<Staff> fireStaffDateList;

    /// <summary>
    /// Ids ticked at the last FireChooseStaff call. FireStaffSend reads this list, including when a
    /// confirm dialog invokes it later by name.
    /// </summary>
    private List<int> fireStaffIdList;
	#endregion
	#endregion

	#region Field s2炸人 s3买悦历
	#region Field s2炸人
	#endregion
	#region Field s3买悦历
    /// <summary>
    /// Item count in the buy panel. ChangeBuyYueLiCount keeps it within 1 to 99, and
    /// OpenBuyYueLiPanel resets it to 1.
    /// </summary>
    private int buyYueLiItemNum = 1;
	#endregion
	#endregion

	#region 游戏生命周期
	/// <summary>
	/// The camera is needed before the first Update raycast.
	/// </summary>
	void Start () {
		if(UIcamera == null) 
           	UIcamera = GameObject.Find("Camera").GetComponent<Camera>();
	}
	
	
	/// <summary>
	/// Detects a horizontal swipe on the staff card. Example: press at x=100 and release at x=150
	/// gives PosX=50, which is over 35, so ChangeStaffFoster(0) moves to the previous staff. A
	/// release at x=40 gives -60, which moves to the next one. Moves of 35 pixels or less do
	/// nothing.
	/// </summary>
	void Update () {
		if(Input.GetMouseButtonDown(0))
		{
			RaycastHit hit;   
			Ray ray = UIcamera.ScreenPointToRay(Input.mousePosition);   
			// Physics.Raycast only hits 3D colliders, which is why staffInfoBg carries a
			// BoxCollider whose center OpenStaffFoster sets.
			if(Physics.Raycast(ray,out hit))   
			{
				GameObject hitTarget = hit.collider.gameObject;
				if(hitTarget.name == "staffInfoBg")
				{
					isPress = true;
					clickPos = Input.mousePosition;
				}
			}
		}else if(Input.GetMouseButtonUp(0))
		{
			// A release whose press did not start on the card is ignored.
			if(!isPress)return;
			isPress = false;
			float PosX = Input.mousePosition.x - clickPos.x;
			if(PosX > 35)
			{
				ChangeStaffFoster(0);
			}else if(PosX < -35)
			{
				ChangeStaffFoster(1);
			}
		}
	}
	#endregion
	
	#region 域方法

	#region 初始化
	#region 界面初始化
	/// <summary>
	/// 打开培养所界面
	/// </summary>
	public void OpenStaffFoster(int openStaffId = -1) {
		// In the editor the panel loads at once from Resources. Elsewhere a missing panel starts a
		// bundle download and returns immediately. OpenStaffFosterAfterLoad then calls this method
		// again, so nothing below ever runs on a null panel.
		if (MainScripts.isEditor) {
			if(m_StaffFoster == null) {
                LoadingResourceType.GetResourceLoad(out m_StaffFoster, "Windows/StaffView/StaffFosterPanel", MainScripts.GetAnchor.transform, true);
			}
		} else {
			if(m_StaffFoster == null) {
				StartCoroutine(OpenStaffFosterAfterLoad(openStaffId));
				return;
			}
		}
		
		// Clears the previous selection so that a type with no staff leaves nothing selected.
		nowHandleStaff = null;
		staffList = MainScripts.playDataManage.company.staffList;

        // Tab 0 puts FosterPanel in view, moves SkillPanel off to y=1000 and hides FirePanel.
        ChooseStaffPanele(0);	//显示培养界面

		Staff openStaff;
		int clickType = 0;
		// openStaffId must be a key of staffList, because the indexer throws KeyNotFoundException
		// otherwise. The tab for that staff's type is chosen first, so GoToStaffTab can find the
		// staff in the freshly built ChooseStaffList.
		if(openStaffId != -1) {
			openStaff = staffList[openStaffId];
			StaffFosterChooseButton((int)openStaff.staffType);
			GoToStaffTab(openStaffId);
			clickType = (int)openStaff.staffType;
		} else {
			// With no id given, type 2 is used, which ChangeClickButton maps to the Designer
			// toggle.
			StaffFosterChooseButton(2);
			clickType = 2;
		}
		m_StaffFoster.transform.FindChild("staffInfo/staffInfoBg").GetComponent<BoxCollider>().center = new Vector3(0.5f,0,-5f);
		// The tab toggle is checked by a coroutine after 0.1 s, not at once.
		StartCoroutine(ChangeClickButton(clickType));
		
		//打开遮罩
		StartCoroutine(MainScripts.GetAnchor.GetComponent<MainViewHandle>().ShowMaskWait(0.2f));
	}
	
	private IEnumerator ChangeClickButton(int type) {
		// Maps a type number to its toggle path: 2 Designer, 3 Artist, 4 Programmer and 5 Market.
		string clickName = string.Empty;
		switch(type) {
		case 2:
			clickName = "Designer/Designer";
			break;
		case 3:
			clickName = "Artist/Artist";
			break;
		case 4:
			clickName = "Programmer/Programmer";
			break;
		case 5:
			clickName = "Market/Market";
			break;
		}
		// The toggle is checked only after this 0.1 s wait.
		yield return new WaitForSeconds(0.1f);
		m_StaffFoster.transform.FindChild("ChooseButton/" + clickName).GetComponent<UIToggle>().isChecked = true;
	}
	
	/// <summary>
	/// Reopens the window only if the download produced an instance, so a failed load does not
	/// start another download.
	/// </summary>
	private IEnumerator OpenStaffFosterAfterLoad(int openStaffId) {
		yield return StartCoroutine(OpenStaffFoster_IE());
		if(m_StaffFoster != null) OpenStaffFoster(openStaffId);
	}

	private IEnumerator OpenStaffFoster_IE() {	
		if(m_StaffFoster == null) {
			// Downloads the panel bundle, then instantiates it under the main anchor. This runs
			// only while no instance exists.
			yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(
				string.Empty, "StaffFosterPanel", Resource_Type.Resource_Windows));
			m_StaffFoster = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject(
			"StaffFosterPanel", MainScripts.GetAnchor.transform, Resource_Type.Resource_Windows);
		}
	}
	#endregion
	
	#region 初始化数据
	/// <summary>
	/// 切换员工选择的界面
	/// </summary>
	private void StaffFosterChooseButton(int index) {
		// The order matters. nowChooseType must be set before LoadChooseStaffList filters on it.
		// UpdateFosterPanelFirst picks the staff that UpdateSkillPanel and UpdateStaffInfo then
		// draw.
		SetChooseButtonName(index);
		
		nowChooseType = (StaffType)index;
		LoadChooseStaffList();

		UpdateFosterPanelFirst();
		
		UpdateSkillPanel();

		UpdateStaffInfo();
		UpdateResource();

        // Rebuilds the fire list for the new type only while the fire panel is open.
        if (m_StaffFoster.transform.FindChild("FirePanel").gameObject.activeSelf) {
            LoadFireStaffDate();
        }

        // SkillPanel sits at local zero only on the skill tab, because ChooseStaffPanele moves it
        // to y=1000 otherwise. Locks are therefore cleared only when changing type on that tab.
        if (m_StaffFoster.transform.FindChild("SkillPanel").localPosition == Vector3.zero) {
            CleanAllLock();
        }
	}

	#region 载入技能面板
	
	/// <summary>
	/// 载入当前选择员工的技能面板
	/// </summary>
	private void UpdateSkillPanel() {
		// The refresh button is made visible before the null check, so it shows even when no staff
		// is selected.
		SetRefreshSkillEnabel(true);
        
		if(nowHandleStaff == null) return;	    
		
		Transform SkillList = m_StaffFoster.transform.FindChild("SkillPanel/SkillList");
		int[] skillArray = nowHandleStaff.skillList;
		int skillHaveNum = 0;
        // Non-zero skill ids are packed into SkillItem0 upward and zero entries are skipped, so a
        // slot number can differ from the skillList index. Example: skillList {5,0,7} puts skill 5
        // in SkillItem0 and skill 7 in SkillItem1, and SkillItem2 and SkillItem3 show the empty
        // placeholder.
        for (int i = 0; i < skillArray.Length; i++) {
			Transform SkillItem = SkillList.FindChild("SkillItem" + skillHaveNum);
			if(skillArray[i] > 0){
				SkillItem.FindChild("unSkill").gameObject.SetActive(false);
				SkillItem.FindChild("skillpanel").gameObject.SetActive(true);
				SkillItem.GetComponent<UIFlag>().flag = skillArray[i];
				UpdateSkillPanel(SkillItem, skillArray[i]);

				skillHaveNum += 1;
			}
		}
		
		// Every slot left over, up to the fixed four, shows the empty placeholder.
		for(int i = skillHaveNum; i < 4; i++){
			Transform unSkillPanel = SkillList.FindChild("SkillItem" + i);
			unSkillPanel.FindChild("unSkill").gameObject.SetActive(true);
			unSkillPanel.FindChild("skillpanel").gameObject.SetActive(false);

		}
	}
	#endregion

	#region 刷新技能
	private void RefreshSkill() {
        // Collects the skill ids (UIFlag values) of the visible slots whose lock toggle is
        // checked. Hidden slots are skipped.
        List<int> lockList = new List<int>();
		Transform SkillList = m_StaffFoster.transform.FindChild("SkillPanel/SkillList");
		for(int i = 0; i < 4; i++){
			Transform SkillItem = SkillList.FindChild("SkillItem" + i);

            Transform skillpanel = SkillItem.FindChild("skillpanel");
			if(!skillpanel.gameObject.activeSelf) continue;

            if(skillpanel.FindChild("isLock/Toggle").GetComponent<UIToggle>().isChecked){
                lockList.Add(SkillItem.GetComponent<UIFlag>().flag);
			}
		}
		
		#region 刷新技能,消耗钻石
		int cost = 0;
		// Diamond price by lock count: 0 locks cost 50, 1 lock 100, 2 locks 200 and 3 locks 350.
		// Four locks fall through with cost 0, and UpdateRefreshCost disables the button in that
		// case. This table must match the one in UpdateRefreshCost.
		switch(lockList.Count){
		case 0: 
            cost = 50;
            break;
		case 1: 
            cost = 100;
            break;
		case 2: 
            cost = 200;
            break;
		case 3: 
            cost = 350;
            break;
		}
		
		// Diamonds are only compared here. Nothing is deducted on the client, and when the balance
		// is short a recharge prompt appears and no request is sent.
		long masonry = MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyMasonry];
		
		if(masonry < cost) {
			MainScripts.GetAnchor.GetComponent<NewsHandle>().ResourceTips("钻石不足，是否前往充值", 1);
			return;
		}


		#endregion	
		
		#region 发送刷新请求
		// The write packet is a shared object, so its fields are overwritten on every send.
		Staff_Data.StaffRefresh_Write write = ClientSocketData.staffData.staffRefresh_Write;
		write.m_staffid = nowHandleStaff.m_SerialId;
		write.lockSkillArray = lockList.ToArray();
		write.len = (short)lockList.Count;
		write.Send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);
		#endregion
	}
	#endregion
	
	#region 刷新技能花费
	/// <summary>
	/// 等于这个函数是更新当前Lock选项计算刷新消费的逻辑
	/// </summary>
	private void UpdateRefreshCost() {
		
		Transform SkillPanel = m_StaffFoster.transform.FindChild("SkillPanel");
		Transform SkillList = m_StaffFoster.transform.FindChild("SkillPanel/SkillList");

		// Counts the checked lock toggles on visible slots, the same count RefreshSkill uses for
		// its price.
		int unLockNum = 0;
		for(int i = 0; i < 4; i++){
			Transform SkillItem = SkillList.FindChild("SkillItem" + i);
			Transform skillpanel = SkillItem.FindChild("skillpanel");
			if(!skillpanel.gameObject.activeSelf) continue;
			
			if(skillpanel.FindChild("isLock/Toggle").GetComponent<UIToggle>().isChecked){
				unLockNum ++;
			}
		}
		
		int cost = 0;
		// Same price table as RefreshSkill. Example: two locked slots show "X200" on the button.
		switch(unLockNum){
		case 0: 
            cost = 50;
            break;
		case 1: 
            cost = 100;
            break;
		case 2: 
            cost = 200;
            break;
		case 3: 
            cost = 350;
            break;
		}
		
		SkillPanel.FindChild("botton/Button/cost").GetComponent<UILabel>().text = "X" + cost;
		
		Transform refreshBtn = SkillPanel.FindChild("botton/Button");
		// With all four slots locked, the button's collider is disabled and its sprite changes to
		// g_Button2. Otherwise it is clickable with g_Button1.
		if(unLockNum >= 4){
			refreshBtn.GetComponent<BoxCollider>().enabled = false;
			refreshBtn.FindChild("Background").GetComponent<UISprite>().spriteName = "g_Button2";
		}else{
			refreshBtn.GetComponent<BoxCollider>().enabled = true;
			refreshBtn.FindChild("Background").GetComponent<UISprite>().spriteName = "g_Button1";
		}
	}
	#endregion
	
	#region IsLock事件
	/// <summary>
	/// Reads the toggle after the click has changed it. It plays the lock or unlock effect and then
	/// recomputes the price label.
	/// </summary>
	private void IsLockClick(int index){
		
		Transform SkillList = m_StaffFoster.transform.FindChild("SkillPanel/SkillList");
		Transform SkillItem = SkillList.FindChild("SkillItem" + index);
		bool isCheck = SkillItem.FindChild("skillpanel/isLock/Toggle").GetComponent<UIToggle>().isChecked;
		
		Transform effectTran = SkillItem.FindChild("SkillEffect");
		StartCoroutine(LockAndUnlockHandle(isCheck, effectTran, SkillItem));
		UpdateRefreshCost();
	}
	
	private IEnumerator LockAndUnlockHandle(bool isCheck, Transform SkillEffect, Transform Item){
        Transform effectTran = null;
		string effectStr = string.Empty;
        // Both branches download an effect bundle, instantiate it under the lockEffect or
        // unlockEffect child, and mark it to destroy itself.
        if (isCheck) {
			effectTran = SkillEffect.FindChild("lockEffect");
			effectStr = "effect1068_1";
			yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(
				"Effect/Object/", effectStr, Resource_Type.Resource_Effect));
			GameObject effect = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject(effectStr, effectTran, Resource_Type.Resource_Effect);
			effect.GetComponent<EffectHandle>().Auto_Destroy = true;
		} else {
			effectTran = SkillEffect.FindChild("unlockEffect");
			effectStr = "effect1068_2";
			yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(
				"Effect/Object/", effectStr, Resource_Type.Resource_Effect));
			GameObject effect = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject(effectStr, effectTran, Resource_Type.Resource_Effect);
			effect.GetComponent<EffectHandle>().Auto_Destroy = true;
		}
	} 
	
	/// <summary>
	/// Pulses the icon's Animator "play" bool for 0.1 s to trigger a zoom.
	/// </summary>
	private IEnumerator SkillIconZoom(Transform Icon) {
		Animator animator = Icon.GetComponent<Animator>();
		animator.SetBool("play",true);
		yield return new WaitForSeconds(0.1f);
		animator.SetBool("play",false);
	}
	
	/// <summary>
	/// 清除所有锁住的技能选项
	/// </summary>
	private void CleanAllLock() {
		// Unticks the toggles of all four slots, hidden ones included, so the price label drops
		// back to X50.
		Transform SkillPanel = m_StaffFoster.transform.FindChild("SkillPanel");
		Transform SkillList = m_StaffFoster.transform.FindChild("SkillPanel/SkillList");

		for(int i = 0; i < 4; i++){
			Transform SkillItem = SkillList.FindChild("SkillItem" + i);
			Transform skillpanel = SkillItem.FindChild("skillpanel");
			skillpanel.FindChild("isLock/Toggle").GetComponent<UIToggle>().isChecked = false;			
		}

		UpdateRefreshCost();
	}
	#endregion
	
	#region 刷新技能的事件处理函数
	/// <summary>
	/// 从服务器接收刷新请求,然后修改SkillList和Staff
	/// </summary>
	public IEnumerator RefreshHandle() {
		// Handles the last skill-refresh response. A non-zero result ends the coroutine without
		// any change.
		Staff_Data.StaffRefresh_Read read = ClientSocketData.staffData.staffRefresh_Read;
		if(read.m_result != 0) yield break;

		// The refresh button stays hidden while the slot animations play, so no second request can
		// be sent until they finish.
		SetRefreshSkillEnabel(false);
		Staff staff = staffList[read.m_staffId];
        int[] oldSkillArray = staff.skillList;
		
		// Animates only when the response is for the staff on screen, and nowHandleStaff must be
		// non-null here.
		if(staff.m_SerialId == nowHandleStaff.m_SerialId){
            // Each index is compared with the old list. An index past the old length plays the add
            // animation, and a changed id plays the refresh animation. Each animation is awaited,
            // so slots change one after another. Example: old {3,8} and new {3,9,12} refresh slot
            // 1 and then add slot 2.
            for (int i = 0; i < read.m_skillArray.Length; i++)
            {
				if(i >= oldSkillArray.Length){
                    yield return StartCoroutine(RefreshAddHandle_Event(i, read.m_skillArray[i]));
				}else if(oldSkillArray[i] != read.m_skillArray[i]) {
                    yield return StartCoroutine(RefreshHandle_Event(i, read.m_skillArray[i]));
				}
			}
		}
		// The staff's skills are stored after the animations, whether or not that staff is on
		// screen.
		staff.SetSkill(read.m_skillArray);
		SetRefreshSkillEnabel(true);
	}

	/// <summary>
	/// 很简单，就是关闭时不可点击刷新
	/// </summary>
	/// <param name="isActive"></param>
	private void SetRefreshSkillEnabel(bool isActive) {
		// Shows or hides the whole refresh button object, not just its collider.
		Transform typePanel = m_StaffFoster.transform.FindChild("SkillPanel/botton/Button");
		typePanel.gameObject.SetActive(isActive);
	}

	/// <summary>
	/// Plays effect1069_2 on the slot and waits 0.5 s, so the icon swaps partway through the
	/// effect, then zooms the icon.
	/// </summary>
	private IEnumerator RefreshHandle_Event(int index, int skillId) {
		Transform item = m_StaffFoster.transform.FindChild("SkillPanel/SkillList/SkillItem" + index);
		Transform effectTran = item.FindChild("SkillEffect/refreshEffect");
		yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(
			"Effect/Object/", "effect1069_2", Resource_Type.Resource_Effect));
		GameObject effect = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1069_2", effectTran, Resource_Type.Resource_Effect);
		effect.GetComponent<EffectHandle>().Auto_Destroy = true;
		yield return new WaitForSeconds(0.5f);
		UpdateSkillPanel(item, skillId);
        StartCoroutine(SkillIconZoom(item.FindChild("skillpanel/icon")));
	}

	/// <summary>
	/// Same sequence for a newly added slot, with a sound, effect1069_1 and a 1 s wait before the
	/// slot is revealed.
	/// </summary>
	private IEnumerator RefreshAddHandle_Event(int index, int skillId) {	
		MainScripts.musicManage.PlaySingleMusic("music1038");
		Transform item = m_StaffFoster.transform.FindChild("SkillPanel/SkillList/SkillItem" + index);
		Transform effectTran = item.FindChild("SkillEffect/addEffect");	

		yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(
			"Effect/Object/", "effect1069_1", Resource_Type.Resource_Effect));
		GameObject effect = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1069_1", effectTran, Resource_Type.Resource_Effect);
		effect.GetComponent<EffectHandle>().Auto_Destroy = true;		
		yield return new WaitForSeconds(1f);
		item.FindChild("unSkill").gameObject.SetActive(false);
		item.FindChild("skillpanel").gameObject.SetActive(true);
		UpdateSkillPanel(item, skillId);
        StartCoroutine(SkillIconZoom(item.FindChild("skillpanel/icon")));
	}
	#endregion

	#region 辞退当前员工
	/// <summary>
	/// 请求辞退当前员工
	/// </summary>
	private void FrieStaff() {
		// Single-staff firing fills only m_staffId on the shared fire packet.
		Staff_Data.StaffStaffFire_Write write = ClientSocketData.staffData.staffStaffFire_Write;
		write.m_staffId = nowHandleStaff.m_SerialId;
		write.Send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);
	}

	/// <summary>
	/// 辞退当前员工的响应
	/// </summary>
	public IEnumerator FireStaffHandle() {
		// On success the staff is removed from staffList and the fire effect plays. After 2 s the
		// window is rebuilt.
		Staff_Data.StaffFire_Read read = ClientSocketData.staffData.staffFire_Read;
		if(read.m_result != 0) yield break;

		staffList.Remove(read.m_staffId);
		StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().LoadEffect(
			"Effect/Object/", "effect1030", m_StaffFoster.transform.FindChild("fireEffect"), true, true));
		Debug.Log("effect1030");
		Umeng.Analytics.Event("button24");
		yield return new WaitForSeconds(2f);
		FrieStaffUpdatePanel();
	}

	private void FrieStaffUpdatePanel() {
		// Rebuilds the list but keeps the current position. UpdateFosterPanelFirst wraps an index
		// past the end to 0. Example: with three staff, firing the one at index 2 leaves two, so
		// index 2 becomes 0.
		LoadChooseStaffList();
		UpdateFosterPanelFirst(chooseStaffNum);
		UpdateSkillPanel();
		UpdateStaffInfo();
		UpdateResource();
		// Moves the head strip to the selected staff and redraws that staff.
		if(nowHandleStaff != null) GoToStaffTab(nowHandleStaff.m_SerialId);
		UpdateArrowsFlag();
	}
	#endregion

	#region 技能升级
	/// <summary>
	/// 显示单个技能项
	/// </summary>
	private void UpdateSkillPanel(Transform skillPanel, int skillId) {
		// Draws one skill slot. The skill id is stored in UIFlag, adding the component if it is
		// missing, so RefreshSkill and SkillUpHandle can find the slot by skill id.
		skillPanel.FindChild("unSkill").gameObject.SetActive(false);
		skillPanel.FindChild("skillpanel").gameObject.SetActive(true);

		if(skillPanel.GetComponent<UIFlag>() == null) {
			skillPanel.gameObject.AddComponent<UIFlag>();
		}
		skillPanel.GetComponent<UIFlag>().flag = skillId;

		// An id missing from the skill table logs an error and leaves the slot's previous icon and
		// texts in place.
		if(!MainScripts.GetDataBase.skill.ContainsKey(skillId)) {
			Debug.LogError("找不到技能ID" + skillId);
			return;
		}

		BaseSkillTemplate skillInfo = MainScripts.GetDataBase.skill[skillId];
		skillPanel.FindChild("skillpanel/icon").GetComponent<UISprite>().spriteName = skillInfo.m_icon;
		skillPanel.FindChild("skillpanel/Lv/Lv").GetComponent<UILabel>().text = skillInfo.m_lv.ToString();

		Transform upButton = skillPanel.FindChild("skillpanel/Button");
		Transform donUp = skillPanel.FindChild("skillpanel/DonUp");
		// Below level 10 the upgrade button shows the m_experience cost and carries the skill id.
		// At level 10 or above DonUp is shown instead.
		if(skillInfo.m_lv < 10) {
			upButton.gameObject.SetActive(true);
			donUp.gameObject.SetActive(false);
			upButton.GetComponent<UIGameButtonMessage>().index = skillId;
			upButton.FindChild("cost").GetComponent<UILabel>().text = skillInfo.m_experience.ToString();
			upButton.GetComponent<UIGameButtonMessage>().enabled = true;
		} else {
			donUp.gameObject.SetActive(true);
			upButton.gameObject.SetActive(false);
		}

		skillPanel.FindChild("skillpanel/info/skillName").GetComponent<UILabel>().text = skillInfo.m_name;
		skillPanel.FindChild("skillpanel/info/skillInfo").GetComponent<UILabel>().text = skillInfo.m_tips;
	}

	/// <summary>
	/// 请求技能升级
	/// </summary>
	private void SkillUpLevel(int skillId) {
		// Sends the upgrade request for the given skill id of the current staff.
		Staff_Data.StaffSkillUp_Write write = ClientSocketData.staffData.staffSkillUp_Write;
		write.m_staffId = nowHandleStaff.m_SerialId;
		write.m_SkillId = skillId;
		write.Send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);
	}

	/// <summary>
	/// 技能升级的响应
	/// </summary>
	public IEnumerator SkillUpHandle() {
		Staff_Data.StaffSkillUp_Read read = ClientSocketData.staffData.staffSkillUp_Read;
		// A non-zero result ends the coroutine. Result 2 first opens a tip with cue 10018 whose
		// confirm callback is OpenBuyYueLiPanel.
		if(read.m_result != 0) {
			//悦历不足
			if(read.m_result == 2) {
				MainScripts.GetAnchor.GetComponent<NewsHandle>().ShowChooseTipWindow(
					ToolSet.GetTextWithNewLine(MainScripts.GetDataBase.cues[10018].m_text), "OpenBuyYueLiPanel",
					TipClickOk_Type.type_none, string.Empty, string.Empty);
			}
			yield break;
		}

		Transform SkillList = m_StaffFoster.transform.FindChild("SkillPanel/SkillList");
		// Finds the slot whose flag holds the old skill id and points both the flag and the
		// upgrade button at the new id returned by the server.
		for(int i = 0; i < 4; i++) {
			Transform SkillItem = SkillList.FindChild("SkillItem" + i);
			if(SkillItem.GetComponent<UIFlag>().flag != read.m_skillId) continue;

			SkillItem.GetComponent<UIFlag>().flag = read.m_nowSkill;
			SkillItem.FindChild("skillpanel/Button").GetComponent<UIGameButtonMessage>().index = read.m_nowSkill;

			//等级升级动画
			GameObject lvObj = SkillItem.FindChild("skillpanel/Lv").gameObject;
			// Clones the level label in place and enables its Animator for the level-up animation.
			// The clone is destroyed after 1 s, and the original label stays.
			GameObject lvItem = Instantiate(lvObj) as GameObject;
			lvItem.transform.parent = lvObj.transform.parent;
			lvItem.transform.localPosition = lvObj.transform.localPosition;
			lvItem.transform.localScale = lvObj.transform.localScale;
			lvItem.transform.FindChild("Lv").GetComponent<Animator>().enabled = true;
			Destroy(lvItem, 1f);
			break;
		}

		Staff staff = staffList[read.m_staffId];
		int[] skillArray = staff.skillList;
		// Replaces only the first entry that matches the old id in the staff's data.
		for(int i = 0; i < skillArray.Length; i++) {
			if(skillArray[i] == read.m_skillId) {
				skillArray[i] = read.m_nowSkill;
				break;
			}
		}
		staff.skillList = skillArray;
		Umeng.Analytics.Event("button23");

		// After 0.34 s the slots are redrawn from the data, unless the panel was destroyed in the
		// meantime.
		yield return new WaitForSeconds(0.34f);
		if(m_StaffFoster == null) yield break;
		UpdateSkillPanel();
		UpdateResource();
	}
	#endregion
	#endregion

	#region 员工头部菜单滑动和点击
	/// <summary>
	/// 打开当前员工的档案面板
	/// </summary>
	private void OpenStaffFileFromFoster() {
		
		MainScripts.GetAnchor.GetComponent<UIStaffFile>().OpenStaffFile(nowHandleStaff.m_SerialId, false);
		
	}
	
	private void ShowUnlockTheme(int theme) {
		// Opens the unlock popup for a typeexpand entry. m_type 1 selects the "类型" wording, and
		// any other value selects "主题".
		Transform unlockTheme = m_StaffFoster.transform.FindChild("unlockTheme");
		unlockTheme.gameObject.SetActive(true);
		
		BaseTypeexpandTemplate typeInfo = MainScripts.GetDataBase.typeexpand[theme];
		string type = typeInfo.m_type == 1 ?  "类型" : "主题";
		unlockTheme.FindChild("info").GetComponent<UILabel>().text = "    " + nowHandleStaff.m_Name + "灵光一闪，为公司解锁了新" + type + "：" + typeInfo.m_name + "”";
		unlockTheme.FindChild("title").GetComponent<UILabel>().text = "解锁新" + type;
		unlockTheme.FindChild("themeName").GetComponent<UILabel>().text = typeInfo.m_name;
		
		// Spins the light for as long as the popup stays active.
		StartCoroutine(LightEffect(unlockTheme.FindChild("Show/light"), unlockTheme));
	}
	//添加好友

    /// <summary>
    /// 提示添加好友信息
    /// </summary>
	private void ShowAddFriend() {
		// Uses the first entry of the last random-friend response. With an empty list the popup is
		// not shown.
		Transform unlockTheme = m_StaffFoster.transform.FindChild("Addfriend");
		Friend_Data.RandomFriendList_Read read = ClientSocketData.friend_Data.randomFriendList_Read;
		if (read.randomFriendList.Count > 0) {
			Friend_Data.FriendInfo  randomFriend = read.randomFriendList[0];
			unlockTheme.FindChild("themeName").GetComponent<UILabel>().text = randomFriend.name;
			unlockTheme.FindChild("info").GetComponent<UILabel>().text = "你的员工偶然结识了“" + randomFriend.name + "”的一位同仁，并促使两家公司成为了商业伙伴。";
			// The friend's id is stored on the button's index.
			unlockTheme.FindChild("Button").GetComponent<UIGameButtonMessage>().index = randomFriend.id;
			unlockTheme.gameObject.SetActive(true);
		}
	}
	//发送添加好友协议
	private void SendAddFriend(int index) {
		// Sends the add-friend packet with the given id, then hides the popup.
		ClientSocketData.friend_Data.addFriend_Write.Send(24, 2, index,ClientSocketData.clientTcp_Game.clientTcp.writeCache);
        CloseFriend();
	}
	//关闭添加好友栏
	private void CloseFriend() {
		Transform unlockTheme = m_StaffFoster.transform.FindChild("Addfriend");
		unlockTheme.gameObject.SetActive(false);
	}

	private IEnumerator LightEffect(Transform light, Transform partner) {
		// Turns the light by -3 degrees every 0.03 s, about 100 degrees per second. It stops once
		// the light is destroyed or the popup is deactivated.
		while (light != null && partner.gameObject.activeSelf) {
			yield return new WaitForSeconds(0.03f);
			light.localEulerAngles -= new Vector3(0, 0, 3);
		}
	}
	
	private void CloseUnlockTheme() {
		// Uses this panel when it exists, and otherwise the boss training panel, which can also
		// show the unlock popup.
		Transform m_StaffFosterTran = null;
		if(m_StaffFoster != null) {
			m_StaffFosterTran = m_StaffFoster.transform;
		} else if(MainScripts.GetAnchor.GetComponent<UIBossFosterHandle>().m_BossFosterPanel != null) {
			m_StaffFosterTran = MainScripts.GetAnchor.GetComponent<UIBossFosterHandle>().m_BossFosterPanel.transform;
		}
		Transform unlockTheme = m_StaffFosterTran.FindChild("unlockTheme");
		unlockTheme.gameObject.SetActive(false);
	}



	/// <summary>
	/// 唯一员工提示判断
	/// </summary>
	private void SoleStaffTips() {
		// Shows cue 10106 as both the title and the text of the prompt.
		string text = MainScripts.GetDataBase.cues[10106].m_text;
		MainScripts.GetAnchor.GetComponent<NewsHandle>().ShowPrompt(text, text, TipClickOk_Type.type_none, true);
	}

	#endregion
	#endregion

	#region 炸人
	#region 点开页面并读取表格
	/// <summary>
	/// 点击辞退员工按钮
	/// </summary>
	private void OpenFireStaffPanel() {
		// Activates the fire panel and fills it for the current type.
		Transform m_FirePanel = m_StaffFoster.transform.FindChild("FirePanel");
		m_FirePanel.gameObject.SetActive(true);

		LoadFireStaffDate();
	}

	private void LoadFireStaffDate() {
		// Candidates are staff of the current type whose state is not 1.
		fireStaffDateList = new List<Staff>();

		foreach(Staff staff in staffList.Values) {
			if(staff.staffType != nowChooseType || //不是当前标签
                staff.state == 1//休假中
            ) continue;
			fireStaffDateList.Add(staff);
		}
        // First sorted by total attributes, highest first. The bubble pass then orders by grade,
        // highest first. It swaps only strictly smaller grades, so staff of equal grade keep their
        // attribute order. Example: A(grade 3, attr 500), B(4, 300), C(3, 700) sort to C, A, B,
        // and then to B, C, A.
        fireStaffDateList.Sort((Staff x, Staff y) => {
            //对比当前才艺属性
            return y.GetAllAttribute().CompareTo(x.GetAllAttribute());
        });
        for(int j = fireStaffDateList.Count; j > 0; j--) {
			for(int i = 0; i < j-1; i++) {
				if(fireStaffDateList[i].grade < fireStaffDateList[i+1].grade) {
					Staff tempStaff = fireStaffDateList[i];
                    fireStaffDateList[i] = fireStaffDateList[i + 1];
                    fireStaffDateList[i + 1] = tempStaff;
				}
			}
		}			
		LoadFireList();
		UpdateResource();
	}

	/// <summary>
	/// 这个可以脱离资源表读取
	/// </summary>
	public void LoadFireList() {
		// The ticked-yueli total resets to X0 because all new rows start unticked.
		m_StaffFoster.transform.FindChild("FirePanel/bottom/yueli/num").GetComponent<UILabel>().text = "X0";

		Transform scrollView = m_StaffFoster.transform.FindChild("FirePanel/fireStaffList");
		scrollView.GetComponent<UIScrollView>().ResetPosition();

		// Old rows are removed with Destroy, which takes effect at the end of the frame.
		foreach(Transform child in scrollView.transform) {
			Destroy(child.gameObject);
		}

		fireList = new List<GameObject>();
		GameObject item = Resources.Load("Windows/StaffView/fireStaffItem") as GameObject;

		// staffList is read again from company data before the rows are built.
		staffList = MainScripts.playDataManage.company.staffList;

		int localNum = 0;
		foreach(Staff staff in fireStaffDateList) {
			GameObject fireItem = Instantiate(item) as GameObject;
			fireItem.transform.parent = scrollView;
			// The row name carries the serial id, and ShowFireEffect uses it to find rows for
			// fired staff.
			fireItem.name = "fireStaffItem" + staff.m_SerialId;
			// Rows are spaced 67 units apart downward, so the third row sits at y = -134.
			fireItem.transform.localPosition = new Vector3(0, localNum * -67, 0);
			fireItem.transform.localScale = Vector3.one;

			MainScripts.GetAnchor.GetComponent<UIStaffHandle>().UpdateStaffName(fireItem.transform.FindChild("name"), staff);
			// The serial id on the button index is read back by CountChooseYueli and
			// FireChooseStaff.
			fireItem.GetComponent<UIGameButtonMessage>().index = staff.m_SerialId;
			UpdateStartInFire(fireItem.transform.FindChild("start"), staff.grade);
			string attributeStr = AttributeStrInFier(staff);
			fireItem.transform.FindChild("attribute").GetComponent<UILabel>().text = attributeStr;
			// The displayed rank is 1-based.
			fireItem.transform.FindChild("num").GetComponent<UILabel>().text = (localNum + 1).ToString();

			if(staff.equipList.Count > 0)
				fireItem.transform.FindChild("haveEquip").gameObject.SetActive(true);
			else
				fireItem.transform.FindChild("haveEquip").gameObject.SetActive(false);

            UpdateSkillInFrie(fireItem.transform.FindChild("skill"), staff);
			fireList.Add(fireItem);
			localNum ++;
		}
	}

    //显示炸人单个员工技能
    private void UpdateSkillInFrie(Transform skill, Staff staff) {
        // Shows at most the first three skills. Zero or unknown ids hide their icon.
        for(int i = 0; i < staff.skillList.Length; i++){
			if(i >= 3) continue;
			Transform skillIcon = skill.FindChild("skill" + i);
			int skillId = staff.skillList[i];
			
			if(skillId == 0 || !MainScripts.GetDataBase.skill.ContainsKey(skillId)) {
				skillIcon.gameObject.SetActive(false);
			}else{
				skillIcon.GetComponent<UISprite>().spriteName = MainScripts.GetDataBase.skill[skillId].m_icon;
				skillIcon.gameObject.SetActive(true);
			}
		}
    }
	
	/// <summary>
	/// Joins attributes 1, 2 and 3 with slashes, for example "120/85/40".
	/// </summary>
	private string AttributeStrInFier(Staff staff) {
		string attributeStr = string.Empty;		
		attributeStr += staff.GetStaffAttributeOfNum(1)
			+ "/" + staff.GetStaffAttributeOfNum(2) 
				+ "/" + staff.GetStaffAttributeOfNum(3);
		return attributeStr;
	}
	
	public void UpdateStartInFire(Transform start, int startNum) {
		// Of the five star objects, those below startNum are shown. Grade 3 shows start0 to
		// start2.
		for(int i = 0, count = 5; i < count; i ++) {
			Transform starts = start.FindChild("start" + i);
			if(i < startNum) {
				starts.gameObject.SetActive(true);
			} else {
				starts.gameObject.SetActive(false);
			}
		}
	}
	#endregion

	#region 选择员工
	#region 选择员工事件
	/// <summary>
	/// 选择所有员工
	/// </summary>
	private void AllChooseButton() {
		// Ticks every row, then recounts the total.
		if(fireList == null) return;
		foreach(GameObject staff in fireList) {
			staff.transform.FindChild("sure/Toggle").GetComponent<UIToggle>().isChecked = true;
		}
		CountChooseYueli();
	}
	/// <summary>
	/// 反选员工
	/// </summary>
	private void AllReverseButton() {
		// Flips each row's tick, then recounts the total.
		if(fireList == null) return;
		foreach(GameObject staff in fireList) {
			bool isCheck = staff.transform.FindChild("sure/Toggle").GetComponent<UIToggle>().isChecked;
			staff.transform.FindChild("sure/Toggle").GetComponent<UIToggle>().isChecked = !isCheck;
		}
		CountChooseYueli();
	}
	/// <summary>
	/// 计算需要辞退的员工的总和
	/// </summary>
	private void CountChooseYueli() {
		// Sums GetFireYueli over the ticked rows, looking each id up in staffList, and writes the
		// formatted total to the fire panel label.
		int yueliNum = 0;
		foreach(GameObject staff in fireList) {
			bool isCheck = staff.transform.FindChild("sure/Toggle").GetComponent<UIToggle>().isChecked;
			if(isCheck) {
				int staffId = staff.GetComponent<UIGameButtonMessage>().index;
				Staff staffInfo = staffList[staffId];
				yueliNum += staffInfo.GetFireYueli();
			}
		}
		
		m_StaffFoster.transform.FindChild("FirePanel/bottom/yueli/num").GetComponent<UILabel>().text = 
			"X" + CommonFunction.ResourceToStr(yueliNum);
	}
	#endregion

	/// <summary>
	/// 请求炸员工
	/// </summary>
	private void FireChooseStaff() {
		if(fireList == null) return;
		// Collects the serial ids of the ticked rows into a new list.
		fireStaffIdList = new List<int>();
		fireStaffIdList.Clear();
		foreach(GameObject staff in fireList) {
			bool isCheck = staff.transform.FindChild("sure/Toggle").GetComponent<UIToggle>().isChecked;
			if(isCheck) {
				fireStaffIdList.Add(staff.GetComponent<UIGameButtonMessage>().index);
			}
		}
		
		// With nothing ticked, a prompt is shown and no request is sent.
		if(fireStaffIdList.Count <= 0) {
			MainScripts.GetAnchor.GetComponent<NewsHandle>().ShowPrompt("请选择要辞退的员工", "请选择要辞退的员工", TipClickOk_Type.type_none, false);
			return;
		}
		
		// Checks the ticked staff in list order and stops at the first problem. Staff with
		// equipment block the request with cue 10109. A staff of grade 4 or higher opens a confirm
		// window with cue 10103 whose callback is FireStaffSend. With no problem found, the
		// request is sent at once.
		foreach (int theId in fireStaffIdList) 
		{
			Staff staff = staffList[theId];
			if (staff.equipList.Count > 0) 
			{
				MainScripts.GetAnchor.GetComponent<NewsHandle>().ShowPrompt(string.Empty, MainScripts.GetDataBase.cues[10109].m_text, TipClickOk_Type.type_none, true);
				return;
			}
			
			if(staff.grade >= 4) {
				MainScripts.GetAnchor.GetComponent<NewsHandle>().ShowChooseTipWindowWhileColor(
					MainScripts.GetDataBase.cues[10103].m_text, "FireStaffSend");
				return;
			}
		}
		
		FireStaffSend();
	}
	
	private void FireStaffSend() {
		//发送服务器
		Staff_Data.StaffStaffFire_Write write = ClientSocketData.staffData.staffStaffFire_Write;
		// Copies the ids from fireStaffIdList into the packet array, with the count sent as a
		// short.
		write.m_len = (short)fireStaffIdList.Count;
		write.array = new int[fireStaffIdList.Count];
		for(int i = 0; i < write.array.Length; i++)
		{
			write.array[i] = fireStaffIdList[i];
		}
		write.Send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);		
	}
	/// <summary>
	/// 炸员工表现及响应后当前的表
	/// </summary>
	public void FireChooseStaffHandle() {
		// Runs the fire effect and list rebuild as a coroutine.
		StartCoroutine(ShowFireEffect());
	}
	
	private IEnumerator ShowFireEffect() {		
		// Loads the effect1030 bundle first, so ShowFireEffectItem can instantiate it without
		// waiting.
		yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(
			"Effect/Object/", "effect1030", Resource_Type.Resource_Effect));
		Staff_Data.StaffFire_Read read = ClientSocketData.staffData.staffFire_Read;
		// For each fired id in the response, starts the effect on the row whose name matches.
		for(int i = 0; i < read.fireStaffArray.Length; i++) {
			foreach(GameObject staffObj in fireList){
				if(staffObj.name.Equals("fireStaffItem" + read.fireStaffArray[i])){
					StartCoroutine(ShowFireEffectItem(staffObj.transform));
				}
			}
		}

		// Waits 1.7 s for the effects to play, then rebuilds the head strip, selection and fire
		// list without the removed staff.
		yield return new WaitForSeconds(1.7f);
		LoadChooseStaffList();
		UpdateFosterPanelFirst();
		UpdateSkillPanel();
		UpdateStaffInfo();
		LoadFireStaffDate();
	}

	private IEnumerator ShowFireEffectItem(Transform partner) {
		
		// The staff leaves staffList before the visibility check, so rows scrolled out of view are
		// still removed from the data.
		staffList.Remove(partner.GetComponent<UIGameButtonMessage>().index);

		Transform top = m_StaffFoster.transform.FindChild("FirePanel/hidepos/top");
		Transform bottom = m_StaffFoster.transform.FindChild("FirePanel/hidepos/bottom");
		// Rows outside the hidepos top and bottom markers are out of view, and they get no effect.
		if(partner.position.y > top.position.y || partner.position.y < bottom.position.y) yield break;
			
		GameObject effect = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject(
			"effect1030", partner, Resource_Type.Resource_Effect);
		effect.transform.localPosition = new Vector3(0, 38, 0);
		
		yield return new WaitForSeconds(0.7f);
		Transform target = m_StaffFoster.transform.FindChild("FirePanel/yueli/num");
		// Converts the yueli counter's position into the row's local space. After 0.7 s the effect
		// then tweens toward the counter over 0.3 s.
		Vector3 pos = partner.InverseTransformPoint(target.position);
		Debug.Log("partner" + partner.localPosition + "pos" + pos);
		TweenPosition.Begin(effect, 0.3f, pos);
	}

	/// <summary>
	/// 查看员工档案
	/// </summary>
	private void OpenFireStaffFile(int staffId) {
		// Opens the staff file for the clicked row's id.
		MainScripts.GetAnchor.GetComponent<UIStaffFile>().OpenStaffFile(staffId, false);
	}

	#endregion

	#endregion

	#region 购买悦历
	private void OpenBuyYueLiPanel() {
		// Shows the buy panel with the count reset to 1.
		m_StaffFoster.transform.FindChild("buyYueLiPanel").gameObject.SetActive(true);
        buyYueLiItemNum = 1;
		UpdateBuyItemLabel();
	}
	
	private void CloseBuyYueLiPanel() {
		m_StaffFoster.transform.FindChild("buyYueLiPanel").gameObject.SetActive(false);
	}
	
	private void ChangeBuyYueLiCount(int index) {
		// Index 0 lowers the count but not below 1, and any other index raises it but not above
		// 99.
		if(index == 0) {
            if(buyYueLiItemNum > 1){
				buyYueLiItemNum--;
			}
		}else{
            if(buyYueLiItemNum < 99){
				buyYueLiItemNum++;
			}
		}
		UpdateBuyItemLabel();
	}
	
	private void UpdateBuyItemLabel() {
		Transform m_BuyYueLiPanel = m_StaffFoster.transform.FindChild("buyYueLiPanel");
		Transform num = m_BuyYueLiPanel.FindChild("btn/changeBtn/num");
		num.GetComponent<UILabel>().text= buyYueLiItemNum.ToString();
		// The shown price is count × 2,400,000, so 3 items show 7,200,000 formatted by ToolSet.
		m_BuyYueLiPanel.FindChild("cost").GetComponent<UILabel>().text = ToolSet.RegularizationIntValue(buyYueLiItemNum * 2400000);
	}

	private void SendButYuelIItem(int num) {
		Company_Data.BuyYueLi_Write write = ClientSocketData.companyData.buyYueLi_Write;
		write.buyNum = num;
		// Sends the chosen item count.
		write.send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);
	}

	private void BuyYueliItem_Click() {
		SendButYuelIItem(buyYueLiItemNum);
	}
	/// <summary>
	/// 响应购买悦历道具
	/// </summary>
	public void BuyYueLiHandle() {
		// On success shows the gain as buyNum × 200, taken from the last write packet, so 3 items
		// show +600.
		if(ClientSocketData.companyData.buyYueLi_Read.result == 0) {
			//播放悦历获得字样
			MainScripts.GetAnchor.GetComponent<NewsHandle>().PlayWindWorlds("阅历+" + ClientSocketData.companyData.buyYueLi_Write.buyNum * 200);

			UpdateResource();
		}
	}

	#endregion

	#region LogicHandle
	/// <summary>
	/// 培养点击上箭头响应
	/// </summary>
	/// <param name="index">Index.</param>
	private void FosterHandle_Event(int index) {
		// Fills the shared foster packet with the current staff and the clicked row index as a
		// short, then sends it.
		ClientSocketData.staffData.staffFoster_Write.m_serialId = nowHandleStaff.m_SerialId;
		ClientSocketData.staffData.staffFoster_Write.m_foster = (short)index;
		ClientSocketData.staffData.staffFoster_Write.Send_StaffFoster_Write(ClientSocketData.clientTcp_Game.clientTcp.writeCache);
		MainScripts.musicManage.PlayButtonMusic();
	}
	/// <summary>
	/// 培养成功的处理函数
	/// </summary>
	public void FosterSuccessHandle()
	{
		// Applies the training response. A non-zero result changes nothing, and otherwise the
		// staff's attribute takes the new level.
		Staff_Data.StaffFoster_Read read = ClientSocketData.staffData.staffFoster_Read;
		if (read.m_result != 0) 
		{
			return;
		}
		
		Staff staff = staffList[read.m_serialId];
		// The response's m_foster is treated as 1-based, so m_foster - 1 selects both the ability
		// and the FosterItem row.
		StaffAbility staffAbility = staff.GetStaffAbilityOfNum(read.m_foster - 1);
		staff.attributeList[staffAbility].SetData((int)read.m_Lv);
		
		float cost;

		// The analytics value is grade × (level × 0.1)³ × 10000, because ceil(Lv/10×10) equals Lv
		// for a whole level. Example: grade 3 at level 20 gives 3 × 8 × 10000 = 240000.
		cost = nowHandleStaff.staffTemplate.m_grade * Mathf.Pow(
			(Mathf.CeilToInt((read.m_Lv) / 10f * 10f) * 0.1f), 3) * 10000;
		Umeng.GA.Use("1015", 1, (int)cost);
		
		//更新左侧员工列表中的才艺显示, 这里也用 read.m_serialId
		if(read.m_serialId != nowHandleStaff.m_SerialId) return;
		Transform FosterList = m_StaffFoster.transform.FindChild("FosterPanel/FosterList");
		Transform FosterItem = FosterList.FindChild("FosterItem" + (read.m_foster - 1));
		UpdateFosterItem(FosterItem, staffAbility);
		StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().LoadEffect(
			"Effect/Object/", "effect1003", FosterItem.FindChild("effect"), true, true));
		// m_Flag 2 and 3 play different effects on baojiEffect, and other values play none.
		switch(read.m_Flag) {
		case 2:
			GameObject nearLvUpEffect = m_StaffFoster.transform.FindChild("baojiEffect").gameObject;
			StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().LoadEffect(
				"Effect/Object/", "effect1036_02", nearLvUpEffect.transform, true, true));
			break;
		case 3:
			GameObject realLvUpEffect = m_StaffFoster.transform.FindChild("baojiEffect").gameObject;
			StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().LoadEffect(
				"Effect/Object/", "effect1036_03", realLvUpEffect.transform, true, true));
			break;
		}

		// Unlock type 1 or 2 opens the unlock popup for m_deblockingId, and type 3 opens the
		// friend popup.
		if(read.m_deblockingType == 1 
			|| read.m_deblockingType == 2) {
			ShowUnlockTheme((int)read.m_deblockingId);//显示解锁面板
		}
		
		if(read.m_deblockingType == 3) {
			ShowAddFriend();
		}
		
		UpdateResource();
	}
	
	/// <summary>
	/// 更新当前的金币
	/// </summary>
	private void UpdateGold() {
		// Writes company funds to the training panel's gold label.
		long gold = MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyFund];
        m_StaffFoster.transform.FindChild("FosterPanel/gold/num").GetComponent<UILabel>().text = CommonFunction.ResourceToStr(gold);
	}

	/// <summary>
	/// 更新筛选选项
	/// </summary>
	private void SetChooseButtonName(int type) {
		Transform ChooseButton = m_StaffFoster.transform.FindChild("ChooseButton");
		
		// The selected type's label is white and the others are dark blue.
		ChooseButton.Find("Designer/nameLabel").GetComponent<UILabel>().color = type == (int)StaffType.Designer ? new Color(1,1,1) : new Color(0,0.2627451f,0.45490196f);
		ChooseButton.Find("Artist/nameLabel").GetComponent<UILabel>().color = type == (int)StaffType.Artist ? new Color(1,1,1) : new Color(0,0.2627451f,0.45490196f);
		ChooseButton.Find("Programmer/nameLabel").GetComponent<UILabel>().color = type == (int)StaffType.Programmer ? new Color(1,1,1) : new Color(0,0.2627451f,0.45490196f);
		ChooseButton.Find("Market/nameLabel").GetComponent<UILabel>().color = type == (int)StaffType.Market ? new Color(1,1,1) : new Color(0,0.2627451f,0.45490196f);

		// Checks the toggle that matches the type. Types outside the four leave the toggles as
		// they are.
		switch((StaffType)type)
		{
		case StaffType.Designer:
			UIToggle designer = ChooseButton.Find("Designer/Designer").GetComponent<UIToggle>();
			designer.isChecked = true; break;
		case StaffType.Artist:
			UIToggle artist = ChooseButton.Find("Artist/Artist").GetComponent<UIToggle>();
			artist.isChecked = true; break;
		case StaffType.Programmer:
			UIToggle programmer = ChooseButton.Find("Programmer/Programmer").GetComponent<UIToggle>();
			programmer.isChecked = true; 
			break;
		case StaffType.Market:
			UIToggle market = ChooseButton.Find("Market/Market").GetComponent<UIToggle>();
			market.isChecked = true; 
			break;
		}
	}

	#endregion

	#region UI显示
	//关闭页面
	private void CloseFosterPanel() {
		// Destroys the panel so the next open loads it again, then closes the mask.
		LoadingResourceType.DestoryObject(m_StaffFoster);
		MainScripts.GetAnchor.GetComponent<MainViewHandle>().closeMask();
	}
	private void GoToStaffTab(int staffId) {
		Debug.Log("GoToStaffTab");
		// Finds the staff in ChooseStaffList, selects them, redraws, and moves the strip to -170 ×
		// index. An id that is not in the list changes nothing.
		for(int i = 0; i < ChooseStaffList.Count; i ++) {
			Staff staff = ChooseStaffList[i];
			if(staff.m_SerialId == staffId) {
				Debug.Log("staff.m_SerialId == staffId");
				Transform headList = m_StaffFoster.transform.FindChild("headListPanel/headList");
				chooseStaffNum = i;
				nowHandleStaff = staffList[ChooseStaffList[chooseStaffNum].m_SerialId];
				UpdateStaffAllInfo();
				headList.localPosition = new Vector3(chooseStaffNum * -170, 0, 0);
			}
		}
	}
	
	/// <summary>
	/// 切换当前选择的头部
	/// </summary>
	/// <param name="index">Index.</param>
	private void ChangeStaffFoster(int index) {
		// Index 0 moves one staff back and any other index moves one forward, with no move past
		// either end. The strip tweens between the old and new offsets, so moving back from index
		// 2 tweens from -340 to -170.
		Transform headList = m_StaffFoster.transform.FindChild("headListPanel/headList");
		TweenPosition tweenPos = headList.GetComponent<TweenPosition>();
		if(index == 0)	{
			if(chooseStaffNum > 0) {
				tweenPos.from = new Vector3(chooseStaffNum * -170, 0, 0);
				chooseStaffNum -= 1;
				nowHandleStaff = staffList[ChooseStaffList[chooseStaffNum].m_SerialId];
				UpdateStaffAllInfo();
				tweenPos.to = new Vector3(chooseStaffNum * -170, 0, 0);
				tweenPos.ResetToBeginning();
                tweenPos.Play(true);
			}
		}
		else {
			if(chooseStaffNum < ChooseStaffList.Count - 1) {
                tweenPos.from = new Vector3(chooseStaffNum * -170, 0, 0);
				chooseStaffNum += 1;
				nowHandleStaff = staffList[ChooseStaffList[chooseStaffNum].m_SerialId];
				UpdateStaffAllInfo();
				tweenPos.to = new Vector3(chooseStaffNum * -170, 0, 0);
				tweenPos.ResetToBeginning();
                tweenPos.Play(true);
			}
		}
		// Arrows and skill locks are updated even when no move happened.
		UpdateArrowsFlag();
        if (m_StaffFoster.transform.FindChild("SkillPanel").localPosition == Vector3.zero) {
            CleanAllLock();
        }
	}
	
	private void UpdateArrowsFlag() {
		Transform leftArrows = m_StaffFoster.transform.FindChild("staffInfo/left");
		Transform rightArrows = m_StaffFoster.transform.FindChild("staffInfo/right");
		// The left arrow hides at the first index and the right arrow hides at the last, so with
		// one staff both are hidden.
		if(chooseStaffNum == 0) {
			leftArrows.gameObject.SetActive(false);
		} else {
			leftArrows.gameObject.SetActive(true);
		}
		
		if(chooseStaffNum == (ChooseStaffList.Count - 1)) {
			rightArrows.gameObject.SetActive(false);
		} else {
			rightArrows.gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// Redraws the header, the three training rows and the skill slots for nowHandleStaff.
	/// </summary>
	private void UpdateStaffAllInfo() {
		UpdateStaffInfo();
		UpdateStaffInfo(nowHandleStaff.m_SerialId);
		UpdateSkillPanel();
	}
	
	private void UpdateStaffInfo() {
		Transform staffInfo = m_StaffFoster.transform.FindChild("staffInfo");
		// With no staff selected the header is hidden.
		if (nowHandleStaff == null) {
			staffInfo.gameObject.SetActive(false);
			return;
		}
        Debug.Log("UpdateStaffInfo");
		staffInfo.gameObject.SetActive(true);
		MainScripts.GetAnchor.GetComponent<UIStaffHandle>().UpdateStaffName(staffInfo.FindChild("name/nameLabel"), nowHandleStaff);
        // The job icon sprite is named "type" plus the type number.
        staffInfo.FindChild("name/icon").GetComponent<UISprite>().spriteName = "type" + (int)nowHandleStaff.staffType;
		Transform start = staffInfo.FindChild("start");
        for (int i = 0; i < 5; i ++)
        {
			Transform starActive = start.FindChild("start" + i);
            if (i < nowHandleStaff.grade)
            {
                starActive.gameObject.SetActive(true);
            }else
            {
                starActive.gameObject.SetActive(false);
            }
        }

		//休假中:空闲
		staffInfo.FindChild("state").GetComponent<UISprite>().spriteName = nowHandleStaff.state == 0 ? "y_Tips1" : "y_Tips2";
    }
	#endregion
	
	#region 界面显示
	private void ChooseStaffPanele(int flag)
    {
		// Flag 0 is training, 1 is skills and 2 is firing. Panels are hidden by moving them to
		// y=1000, because their active flag is driven by LoadChooseStaffList. Flag 2 only opens
		// FirePanel over the others.
		UILabel FosterTabLabel = m_StaffFoster.transform.FindChild("CultivateTabButton/FosterButton/Label").GetComponent<UILabel>();
		UILabel SkillTabLabel = m_StaffFoster.transform.FindChild("CultivateTabButton/SkillButton/Label").GetComponent<UILabel>();
		UILabel FailTabLabel = m_StaffFoster.transform.FindChild("CultivateTabButton/FailButton/Label").GetComponent<UILabel>();

		// The help button index becomes 15, 16 or 17 according to the tab.
		m_StaffFoster.transform.FindChild("ExplainBtn").GetComponent<UIGameButtonMessage>().index = 15 + flag;
		
        if (flag == 0)
        {
            m_StaffFoster.transform.FindChild("FosterPanel").localPosition = new Vector3(0, 0, 0);
            m_StaffFoster.transform.FindChild("SkillPanel").localPosition = new Vector3(0, 1000, 0);
            m_StaffFoster.transform.FindChild("FirePanel").gameObject.SetActive(false);
        }
        else if (flag == 1)
        {
            m_StaffFoster.transform.FindChild("FosterPanel").localPosition = new Vector3(0, 1000, 0);
            m_StaffFoster.transform.FindChild("SkillPanel").localPosition = new Vector3(0, 0, 0);
            m_StaffFoster.transform.FindChild("FirePanel").gameObject.SetActive(false);
            // Entering the skill tab clears every lock.
            CleanAllLock();
        }else if(flag == 2) {
			
            OpenFireStaffPanel();
        }
		
		FosterTabLabel.color = flag == 0 ? new Color(1,1,1) : new Color(0,0.2627451f,0.45490196f);
		SkillTabLabel.color = flag == 1 ? new Color(1,1,1) : new Color(0,0.2627451f,0.45490196f);
		FailTabLabel.color = flag == 2 ? new Color(1,1,1) : new Color(0,0.2627451f,0.45490196f);
		
	}
	#endregion
	
	#region 初始化
	private void LoadChooseStaffList(int staffId = -1) {
		// Builds a fresh list each call from staff of nowChooseType.
		ChooseStaffList = new List<Staff>();
        List<Staff> chooseStaffList = new List<Staff>();
        foreach (Staff staff in staffList.Values)
        {
            if (staff.staffType == nowChooseType)
            {
                chooseStaffList.Add(staff);
            }
        }
        //排序
        Staff tempStaff;
        // Bubble sort by grade, highest first. It swaps only strictly smaller grades, so equal
        // grades keep their dictionary order.
        for (int j = chooseStaffList.Count; j > 0; j--)
        {
            for (int i = 0; i < j - 1; i++)
            {
                if (chooseStaffList[i].grade < chooseStaffList[i + 1].grade)
                {
                    tempStaff = chooseStaffList[i];
                    chooseStaffList[i] = chooseStaffList[i + 1];
                    chooseStaffList[i + 1] = tempStaff;
                }
            }
        }

        //把休假状态的员工移动到列表尾部
        foreach (Staff staff in  chooseStaffList)
        {
            // Staff with state 1 are added first and then those with state 0, each group in grade
            // order.
            if(staff.state == 1){
                ChooseStaffList.Add(staff);
            }
        }
        foreach (Staff staff in chooseStaffList)
        {
            if (staff.state == 0)
            {
                ChooseStaffList.Add(staff);
            }
        }
        
		//如果当前员工列表中没有此人, 关闭界面
		if(ChooseStaffList.Count <= 0) {
			m_StaffFoster.transform.FindChild("NoStaffPanel").gameObject.SetActive(true);
			m_StaffFoster.transform.FindChild("FosterPanel").gameObject.SetActive(false);
			m_StaffFoster.transform.FindChild("SkillPanel").gameObject.SetActive(false);
			nowHandleStaff = null;
		}else{
			m_StaffFoster.transform.FindChild("NoStaffPanel").gameObject.SetActive(false);
			m_StaffFoster.transform.FindChild("FosterPanel").gameObject.SetActive(true);
			m_StaffFoster.transform.FindChild("SkillPanel").gameObject.SetActive(true);
		}
		
		//左上角图像选择框--------------------------------------
		Transform StaffHead = m_StaffFoster.transform.FindChild("FosterPanel/StaffHead");
		Transform headList = m_StaffFoster.transform.FindChild("headListPanel/headList");
		// Resets the strip, removes the old heads, and clones the StaffHead template at 170-unit
		// spacing. This matches the -170 offsets in GoToStaffTab and ChangeStaffFoster.
		headList.transform.localPosition = Vector3.zero;
		foreach(Transform child in headList.transform) {
			GameObject.Destroy(child.gameObject);
		}
        
		int localChild = 0;
		for (int i = 0; i < ChooseStaffList.Count; i++)
		{
			GameObject staffHead = Instantiate(StaffHead.gameObject) as GameObject;
			staffHead.transform.parent = headList;
            staffHead.transform.localScale = Vector3.one;
			staffHead.transform.localPosition = new Vector3(i * 170, 0, 0);
			//设置图像
            UpdateStaffInfo(staffHead.transform, ChooseStaffList[i]);
			localChild ++;
		}
	}
	
	private void UpdateFosterPanelFirst(int staffNum = -1)
	{
		// With an empty list nothing changes, so nowHandleStaff keeps the null set by
		// LoadChooseStaffList.
		if(ChooseStaffList.Count <= 0) return;
		m_StaffFoster.transform.FindChild("NoStaffPanel").gameObject.SetActive(false);
		if(staffNum == -1) {
			//点击第一个头部
			nowHandleStaff = staffList[ChooseStaffList[0].m_SerialId];
			UpdateStaffInfo(ChooseStaffList[0].m_SerialId);
            chooseStaffNum = 0;
		} else {
			//点击第staffNum个
			chooseStaffNum = staffNum;
			// An index past the end wraps to 0, which covers lists that shrank after firing.
			if(chooseStaffNum > ChooseStaffList.Count - 1) {
				chooseStaffNum = 0;
			}
			nowHandleStaff = staffList[ChooseStaffList[chooseStaffNum].m_SerialId];
			UpdateStaffInfo(ChooseStaffList[chooseStaffNum].m_SerialId);
		}
		UpdateArrowsFlag();
	}
	
	//更新悦历显示
	private void UpdateResource() {
        //更新金币
		Transform fund = m_StaffFoster.transform.FindChild("FosterPanel/gold/fund");
		// Removes every digit sprite under fund except the fundNum template before drawing the new
		// value. Destroy is deferred, so childCount stays steady during the loop.
		for(int i = 0; i < fund.childCount; i ++) {
			GameObject fundChild = fund.GetChild(i).gameObject;
			if(fundChild.name != "fundNum") {
				Destroy(fundChild);
			}
		}
		Transform fundObj = m_StaffFoster.transform.FindChild("FosterPanel/gold/fund/fundNum");
		Transform goldObj = m_StaffFoster.transform.FindChild("FosterPanel/gold/num");
		long CompanyFund = MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyFund];
		goldObj.GetComponent<UILabel>().text = CommonFunction.ResourceToStr(CompanyFund);
		// Draws funds as picture digits from the fundNum template after
		// ToolSet.RegularizationValue formats them.
		ToolSet.setTextNumToPicture(fundObj.gameObject, ToolSet.RegularizationValue(CompanyFund, 2), 15);

        //更新悦历显示
		Transform yueliPanel = m_StaffFoster.transform.FindChild("SkillPanel/yueli/num");
		// The skill tab and the fire tab each show company yueli in their own label.
		long CompanyYueLi = MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyYueLi];
		yueliPanel.GetComponent<UILabel>().text = CommonFunction.ResourceToStr(CompanyYueLi);

        //更新炸员工悦历显示
		Transform fireYueliPanel = m_StaffFoster.transform.FindChild("FirePanel/yueli/num");
		CompanyYueLi = MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyYueLi];
		fireYueliPanel.GetComponent<UILabel>().text = CommonFunction.ResourceToStr(CompanyYueLi);
	}
	#endregion
	
	#region 才艺培养-------
	private void UpdateStaffInfo(int staffId) {
		// Shows the three abilities of the staff's type, numbered (type - 1) × 3 + i, so type 2
		// uses abilities 3, 4 and 5.
		UpdateGold();

		Transform FosterList = m_StaffFoster.transform.FindChild("FosterPanel/FosterList");

		for(int i = 0; i < 3; i ++) {
			Transform FosterItem = FosterList.FindChild("FosterItem" + i);
			int staffAbility = ((int)nowHandleStaff.staffType - 1) * 3 + i;
			UpdateFosterItem(FosterItem, (StaffAbility)(staffAbility));
		}
	}
	
	private void UpdateFosterItem(Transform FosterItem, StaffAbility staffAbility) {
		// The icon sprite is proicon_ plus the ability number + 1.
		FosterItem.FindChild("icon").GetComponent<UISprite>().spriteName = "proicon_" + ((int)staffAbility + 1);
		int nowLv = nowHandleStaff.attributeList[staffAbility].lv;
		FosterItem.FindChild("Lv").GetComponent<UILabel>().text = nowLv.ToString();
		
		Transform info = FosterItem.FindChild("info");
		
		float attributeNow = nowHandleStaff.GetAttributeVaule(staffAbility, nowLv);//属性当前值
		int companyLv = MainScripts.playDataManage.company.companyInfo.m_CompanyLevel;

		info.FindChild("name").GetComponent<UILabel>().text = Staff.GetStaffAbilityName(staffAbility);

		info.FindChild("nextVaule").gameObject.SetActive(true);
		info.FindChild("Sprite").gameObject.SetActive(true);
		info.FindChild("nowVaule").GetComponent<UILabel>().text ="[000000]" + attributeNow.ToString();
		float attributeNext;//属性下一级值
		attributeNext = nowHandleStaff.GetAttributeVaule(staffAbility, nowLv + 1);
		info.FindChild("nextVaule").GetComponent<UILabel>().text = attributeNext.ToString();

		// The price is grade × (next level × 0.1)³ × 15000. Example: grade 3 at level 9 prices
		// level 10 as 3 × 1 × 15000 = 45000.
		float value = nowHandleStaff.staffTemplate.m_grade * Mathf.Pow((Mathf.CeilToInt((nowLv + 1) / 10f * 10f) * 0.1f), 3) * 15000;
		FosterItem.FindChild("Button/cost").GetComponent<UILabel>().text = CommonFunction.ResourceToStr((int)value);
		// A level can be trained only while it is below the company level, and otherwise DonUp
		// replaces the button.
		if(nowLv < companyLv) {
			FosterItem.FindChild("Button").gameObject.SetActive(true);
			FosterItem.FindChild("DonUp").gameObject.SetActive(false);
		} else {
			FosterItem.FindChild("Button").gameObject.SetActive(false);
			FosterItem.FindChild("DonUp").gameObject.SetActive(true);
		}
	}
	
	private void UpdateStaffInfo(Transform head, Staff staff) {
		Transform StaffHead = head;
		// Sets the head sprite from the template model and stores the serial id on the head's
		// button.
		StaffHead.FindChild("head").GetComponent<UISprite>().spriteName = staff.staffTemplate.m_model;
		StaffHead.FindChild("head").GetComponent<UIGameButtonMessage>().index = staff.m_SerialId;

		//只有一个员工的标志
		if(staff.staffTemplate.m_source == 4) {
			StaffHead.FindChild("soleStaff").gameObject.SetActive(true);
		}
	}
	
	private void UpdateStaffStart(Transform startTran, int start) {
		// Hides all five stars, then shows the first start of them.
		for(int i = 0; i < 5; i ++) {
			startTran.FindChild("start" + i).gameObject.SetActive(false);
		}
		for(int i = 0; i < start; i ++) {	
			startTran.FindChild("start" + i).gameObject.SetActive(true);
		}	
	}
	#endregion
	#endregion
}
