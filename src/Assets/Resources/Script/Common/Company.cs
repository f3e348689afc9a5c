/*
 * Keeps the client-side staff roster and spawns each staff member as a 3D character in the company
 * scene. RoadStaffList rebuilds staffList from the latest server packet and then calls
 * LoadSceneStaff, which places the boss and every staff with state 1 directly on their seats.
 * AllStaffEnterScene takes another route: it spawns the same staff at the door through
 * AddSceneStaffRole and walks them to their seats one by one. Both spawn methods read staffList
 * and register the Role in sceneStaffList by serial id, and RemoveSceneStaff undoes that
 * registration. The shop character goes through sceneObjList instead. UpdateVipDay reports VIP
 * purchases to Umeng.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using static Staff_Data;
public class Company
{
	public CompanyInfo companyInfo;
	/// <summary>
	/// Staff records keyed by serial id. The spawn methods look staff up here, so an id must be
	/// present before it can be placed in the scene.
	/// </summary>
	public Dictionary<int,Staff> staffList;
	/// <summary>
	/// Non-staff scene objects keyed by type. LoadSceneObj registers each object under the type it
	/// is given, and LoadShopMarket checks key 1 so the shop is spawned only once.
	/// </summary>
	public Dictionary<int,GameObject> sceneObjList;
	/// <summary>
	/// Spawned Role components keyed by staff serial id. Dictionary.Add throws on a repeated id, so
	/// a staff member can be in the scene only once until RemoveSceneStaff drops the entry.
	/// </summary>
	public Dictionary<int,Role> sceneStaffList;
	//subtle variable.just for shadow
	private GameObject shadow = null;
	
	public Company()
	{	
		companyInfo = new CompanyInfo();
		staffList = new Dictionary<int, Staff>();
		sceneObjList = new Dictionary<int, GameObject>();
		sceneStaffList = new Dictionary<int, Role>();
	}
	/// <summary>
	/// 读取公司员工列表Server
	/// </summary>
	public void RoadStaffList()
	{  
		staffList.Clear();
		staffList = new Dictionary<int, Staff>();
		StaffList_Read staffListRead = ClientSocketData.staffData.stafflist_Read;
		// Only the first len entries of the packet are read, each keyed by its m_serialId. A
		// repeated id in the packet makes Add throw.
		for (int i = 0; i < staffListRead.len; i++)
		{
			Staff staff = new Staff();
			StaffTemplate staffTemplate = staffListRead.staffList[i];
			staff.SetStaffData(staffTemplate);
			staffList.Add(staffTemplate.m_serialId, staff);
		}
		//开始进入公司场景只是，加载所有员工
		LoadSceneStaff();
	}
	
	
	/// <summary>
	/// Coroutine that spawns the boss and every staff with state 1 at the door, then sends each one
	/// walking to its seat, waiting 0.8 s between characters so they enter one after another.
	/// Calling it without StartCoroutine only returns an iterator and runs none of the body.
	/// </summary>
	public IEnumerator AllStaffEnterScene()
	{
		// Clearing only forgets the old Role entries; it does not destroy their GameObjects.
		sceneStaffList.Clear();
		foreach (Staff staff in staffList.Values)
		{
			Role role = null;
			if (staff.staffType == StaffType.Boss)
			{
				role = AddSceneStaffRole(staff.m_SerialId);
			}
			else
			{
				if (staff.state == 1 )//有命令的状态
				{
					role = AddSceneStaffRole(staff.m_SerialId);
				}
			}
			// AddSceneStaffRole returns null when no seat matches. Staff that are neither boss nor
			// in state 1 are never spawned. Both cases are skipped.
			if (role == null)
			{
				continue;
			}
			//所有角色进入场景  都从坐标点进来
			Vector3 seatPosition = role.transform.parent.position;
			Debug.Log("EnterToScene");
			role.GoToPos(seatPosition);
			role.m_initialPos = seatPosition;
			role.SetActionState(RoleActionState.EnterToSeat);
			yield return new WaitForSeconds(0.8f);
		}
	}
	
	
	
	
	/// <summary>
	/// 添加新员工
	/// </summary>
	/// <param name="m_serialId"></param>
	/// <param name="skillList"></param>
	public void AddNewStaff(int m_serialId, int m_baseId, int[] skillList)
	{
		Staff staff = new Staff();
		// Skills are copied into a fixed three-slot array. A shorter list leaves the trailing
		// slots at 0, and a list of more than three would index past the end and throw.
		int[] skills = new int[3];
		for (int i = 0; i < skillList.Length; i++)
		{
			skills[i] = skillList[i];
		}
		staff.SetStaffData((int)m_serialId, (int)m_baseId, 0, 0, 0, 0, 0, 0, 0, 0, skills, 0, 1800, null);
		if (staff.staffTemplate.m_source == 4 || staff.staffTemplate.m_source == 5)
		{
			staff.SpecilaType = 1;
			staff.AngelSurTime = 0;
		}
		// The staff joins the roster only. It appears in the scene only after AddSceneStaff or
		// AddSceneStaffRole is called for its id.
		staffList.Add((int)m_serialId, staff);
	}
	
	
	/// <summary>
	/// 加载场景人物
	/// </summary>
	public void LoadSceneStaff()
	{
		// Seats characters straight away with no walk-in. Afterwards, while a game is being made,
		// the matching panel refreshes its role list: MakeGameTopBarHandle when MakeGameType is 1,
		// PvpMakeGamePane for any other type.
		foreach (Staff staff in staffList.Values)
		{
			if (staff.staffType == StaffType.Boss)
			{
				AddSceneStaff(staff.m_SerialId);
			}
			else
			{
				if (staff.state == 1 ) //有命令的状态)
				{
					AddSceneStaff(staff.m_SerialId);
				}
			}
		}
		if(ClientSocketData.createGameData.newGameDataManager.isMakeGame){
			if(CommonFunction.MakeGameType()==1){
				MainScripts.GetAnchor.GetComponent<MakeGameTopBarHandle>().initRoleList();
			}
			else{
				MainScripts.GetAnchor.GetComponent<PvpMakeGamePane>().initScenePlayer();
			}

		}
	}
	
	/// <summary>
	/// 添加新员工到场景
	/// </summary>
	/// <param name="staffId"></param>
	public void AddSceneStaff(int staffId)
	{
		// The indexer throws KeyNotFoundException if staffId is not in staffList.
		Staff staff = staffList[staffId];
		string modelName = staff.staffTemplate.m_model;
		Transform seatparent = MainScripts.GetScencRoot.transform.FindChild("Scene/seat/seat");
		Transform seat = null;
		if (staff.staffType == StaffType.Boss)
		{
			seat = seatparent.FindChild("seatBoss");
		}
		else
		{
			// The seat name is built from the staff type number and enter position; for example,
			// type 2 with enterPos 3 gives seat2_3.
			seat = seatparent.FindChild("seat"+(int)staff.staffType + "_" + staff.enterPos);
		}
		// A missing seat aborts before anything is instantiated or registered.
		if (seat == null)
		{
			Debug.LogError("找不到seat"+(int)staff.staffType + "_" + staff.enterPos);
			return;
		}
		GameObject model = Resources.Load("Model/Role/" + modelName) as GameObject;
		if (model == null)
		{
			Debug.LogError("加载模型失败" + modelName + "员工配置表ID" + staffId);
            // Falls back to the type's default model; for example, type 2 loads
            // Model/Role/role2001_1. The GameObject is still named after the missing model.
            model = Resources.Load("Model/Role/role"+(int)staff.staffType+"001_1") as GameObject;
		}
		GameObject gameObject = (GameObject)GameObject.Instantiate(model);
		gameObject.name = modelName;
		gameObject.transform.parent = seat;
		gameObject.transform.localScale = new Vector3(90,90,90);
		gameObject.transform.localPosition = Vector3.zero;
		gameObject.transform.localEulerAngles = Vector3.zero;
		Role role = gameObject.AddComponent<Role>();
		
		// Registering here lets RemoveSceneStaff find and destroy this role by serial id.
		sceneStaffList.Add(staff.m_SerialId, role);
		role.SetDate(staff,RoleType.STAFF);
		
		//挂载关节
		GameObject pointPos = new GameObject();
		pointPos.transform.parent = gameObject.transform;
		pointPos.transform.localPosition = new Vector3(0,0.16f,0);
		pointPos.transform.localScale = Vector3.one;
		pointPos.transform.localEulerAngles = Vector3.zero;
		pointPos.name = "pointPos";
		
		GameObject HeadPos = new GameObject();
		HeadPos.transform.parent = gameObject.transform;
		HeadPos.transform.localPosition = new Vector3(0,0.16f,0);
		HeadPos.transform.localScale = Vector3.one;
		HeadPos.transform.localEulerAngles = Vector3.zero;
		HeadPos.name = "HeadPos";

		
		CharacterController cc = gameObject.AddComponent<CharacterController>();
		cc.center = new Vector3(0,0.05f,0);
		cc.radius = 0;
		cc.height = 0.1f;
		
		// The pathfinding agent is added with canMove false, because a seated character starts in
		// place rather than at the door.
		Pathfinding.MineBotAI ai = gameObject.AddComponent<Pathfinding.MineBotAI>();
		ai.canMove = false;ai.speed = 12;
		
		Pathfinding.SimpleSmoothModifier modifier = gameObject.AddComponent<Pathfinding.SimpleSmoothModifier>();
		modifier.strength = 0.3f;

		// Seated characters loop clip act1004 at speed 1, whereas the walk-in spawn loops act1002
		// at speed 1.5.
		role.Play("act1004",WrapMode.Loop,1);

		// The shadow prefab is loaded on first use by any spawn method and cached in the shared
		// field. Each character gets its own instance at its local origin.
		if (shadow == null)
		{
			shadow = Resources.Load("Model/Scene/shadow") as GameObject;
		}
		GameObject mG_shadow = (GameObject)GameObject.Instantiate(shadow);
		mG_shadow.name = "shadow";
		mG_shadow.transform.parent = gameObject.transform;
		mG_shadow.transform.localPosition = Vector3.zero;
		mG_shadow.transform.localRotation = Quaternion.Euler(Vector3.zero);
		mG_shadow.transform.localScale = Vector3.one;
		
		GameObject Anchor = MainScripts.GetAnchor;
		ChangeSceneHandle sceneHandle = Anchor.GetComponent<ChangeSceneHandle>();
		// Refreshes the seat UI for this staff. LoadHeadPosObj then runs after the HeadPos child
		// already exists.
		sceneHandle.ShowSeatInfo(staff);
		role.LoadHeadPosObj(role);
	}
	
	/// <summary>
	/// 移除场景人物
	/// </summary>
	/// <param name="staffId"></param>
	public void RemoveSceneStaff(int staffId)
	{
		// Unknown ids are logged and ignored, so a second removal only logs.
		if(!sceneStaffList.ContainsKey(staffId)){
			Debug.LogError("找不到这个员工"+staffId);
			return;
		}
		// Destroys the spawned object and drops the map entry; the staffList record stays.
		LoadingResourceType.DestoryObject(sceneStaffList[staffId].gameObject);
		sceneStaffList.Remove(staffId);
	}
    /// <summary>
    /// Walk-in variant of AddSceneStaff. It parents the model to the same seat but moves it to the
    /// door's x and z, faces it along the door's rotation, enables movement and loops act1002. It
    /// returns the Role, or null when no seat matches, so AllStaffEnterScene can send it to the
    /// seat.
    /// </summary>
    public Role AddSceneStaffRole(int staffId)
    {
        //添加入场景角色
		Transform trans =  MainScripts.GetScencRoot.transform.FindChild("Scene/seat/seat/door");
        Staff staff = staffList[staffId];
        string modelName = staff.staffTemplate.m_model;
       Transform seatparent = MainScripts.GetScencRoot.transform.FindChild("Scene/seat/seat");
        Transform seat = seatparent.FindChild("seat"+(int)staff.staffType + "_" + staff.enterPos);
		if(staff.staffType == StaffType.Boss){
			seat = seatparent.FindChild("seatBoss");
		}else{
		seat = seatparent.FindChild("seat"+(int)staff.staffType + "_" + staff.enterPos);
		}
        if (seat == null)
        {
            Debug.LogError("找不到seat"+(int)staff.staffType + "_" + staff.enterPos);
            return null;
        }
        GameObject model = Resources.Load("Model/Role/" + modelName) as GameObject;
        if (model == null)
        {
            Debug.LogError("加载模型失败" + modelName + "员工配置表ID" + staffId);
            model = Resources.Load("Model/Role/role" + (int)staff.staffType + "001_1") as GameObject;
        }
        GameObject gameObject = (GameObject)GameObject.Instantiate(model);
        gameObject.name = modelName;
        gameObject.transform.parent = seat;
        gameObject.transform.localScale = new Vector3(90, 90, 90);
       gameObject.transform.localPosition = Vector3.zero;
       gameObject.transform.rotation = trans.rotation;
		Role role = gameObject.AddComponent<Role>();
		role.SetDate(staff,RoleType.STAFF);
		
		sceneStaffList.Add(staff.m_SerialId, role);
		
		//挂载关节
		GameObject pointPos = new GameObject();
		pointPos.transform.parent = gameObject.transform;
		pointPos.transform.localPosition = new Vector3(0,0.16f,0);
		pointPos.transform.localScale = Vector3.one;
		pointPos.transform.localEulerAngles = Vector3.zero;
		pointPos.name = "pointPos";
		
		GameObject HeadPos = new GameObject();
		HeadPos.transform.parent = gameObject.transform;
		HeadPos.transform.localPosition = new Vector3(0,0.16f,0);
		HeadPos.transform.localScale = Vector3.one;
		HeadPos.transform.localEulerAngles = Vector3.zero;
		HeadPos.name = "HeadPos";
		
		CharacterController cc = gameObject.AddComponent<CharacterController>();
		cc.center = new Vector3(0,0.05f,0);
		cc.radius = 0;
		cc.height = 0.1f;
		
		Pathfinding.MineBotAI ai = gameObject.AddComponent<Pathfinding.MineBotAI>();
		// Movement is enabled here, unlike the seated spawn, because this character starts at the
		// door and must reach its seat.
		ai.canMove = true;ai.speed = 12;

		Pathfinding.SimpleSmoothModifier modifier = gameObject.AddComponent<Pathfinding.SimpleSmoothModifier>();
		modifier.strength = 0.3f;
		
		// Keeps the height the seat gave the model and takes only x and z from the door, so the
		// character starts at the doorway on the seat's floor level.
		gameObject.transform.position = new Vector3(trans.position.x,gameObject.transform.position.y,trans.position.z);

		role.Play("act1002",WrapMode.Loop,1.5f);
		if (shadow == null)
		{
			shadow = Resources.Load("Model/Scene/shadow") as GameObject;
		}
		GameObject mG_shadow = (GameObject)GameObject.Instantiate(shadow);
		mG_shadow.name = "shadow";
		mG_shadow.transform.parent = gameObject.transform;
		mG_shadow.transform.localPosition = Vector3.zero;
		mG_shadow.transform.localRotation = Quaternion.Euler(Vector3.zero);
		mG_shadow.transform.localScale = Vector3.one;

		GameObject Anchor = MainScripts.GetAnchor;
		ChangeSceneHandle sceneHandle = Anchor.GetComponent<ChangeSceneHandle>();
		sceneHandle.ShowSeatInfo(staff);

		role.LoadHeadPosObj(role);
        return  role;
        
    }
	/// <summary>
	/// Spawns the shop character (scene object type 1) at most once. With ifEnter it walks from the
	/// door toward role.m_initialPos in the ShopMarketEnter state; otherwise it is snapped onto its
	/// seatShop anchor.
	/// </summary>
	public void LoadShopMarket(bool ifEnter)
    {
		if(MainScripts.playDataManage.company.sceneObjList.ContainsKey(1)) return;
		GameObject obj = LoadSceneObj(1);
		if(ifEnter){
			Debug.Log("ifEnter");
			Role role = obj.GetComponent<Role>();
			role.GoToPos(role.m_initialPos,RoleActionState.ShopMarketEnter);
		}else{
			obj.transform.localPosition = Vector3.zero;
		}
    }
	/// <summary>
	/// Builds a non-staff character the same way the staff spawns do, but uses SetDateOther instead
	/// of staff data. Only type 1 is handled, which maps to seatShop and model role5004_1.
	/// </summary>
	private GameObject LoadSceneObj(int type)
	{
		Transform seatparent = MainScripts.GetScencRoot.transform.FindChild("Scene/seat/seat");
		Transform trans = seatparent.FindChild("door");
		Transform seat = null;
		string modelName = string.Empty;
		switch (type)
		{
		case 1:
			seat = seatparent.FindChild("seatShop");
			modelName = "role5004_1";
			break;
		}

		GameObject model = Resources.Load("Model/Role/" + modelName) as GameObject;
		GameObject gameObject = (GameObject)GameObject.Instantiate(model);
		gameObject.name = modelName;
		gameObject.transform.parent = seat;
		gameObject.transform.localScale = new Vector3(90,90,90);
		// Type 1 starts at the door's world position; LoadShopMarket then either walks it from
		// there or resets it onto the seat.
		if(type == 1){
			gameObject.transform.position = trans.position;
		}else{
		gameObject.transform.localPosition = Vector3.zero;
		}
		
		// Registered in the global company's sceneObjList under its type, which is the map the
		// guard in LoadShopMarket checks.
		MainScripts.playDataManage.company.sceneObjList.Add(type,gameObject);
		gameObject.transform.localEulerAngles = Vector3.zero;
		Role role = gameObject.AddComponent<Role>();
		role.SetDateOther();
		
		//挂载关节
		GameObject pointPos = new GameObject();
		pointPos.transform.parent = gameObject.transform;
		pointPos.transform.localPosition = new Vector3(0,0.16f,0);
		pointPos.transform.localScale = Vector3.one;
		pointPos.transform.localEulerAngles = Vector3.zero;
		pointPos.name = "pointPos";
		
		GameObject HeadPos = new GameObject();
		HeadPos.transform.parent = gameObject.transform;
		HeadPos.transform.localPosition = new Vector3(0,0.16f,0);
		HeadPos.transform.localScale = Vector3.one;
		HeadPos.transform.localEulerAngles = Vector3.zero;
		HeadPos.name = "HeadPos";
		
		CharacterController cc = gameObject.AddComponent<CharacterController>();
		cc.center = new Vector3(0,0.05f,0);
		cc.radius = 0;
		cc.height = 0.1f;
		
		Pathfinding.MineBotAI ai = gameObject.AddComponent<Pathfinding.MineBotAI>();
		ai.canMove = false;ai.speed = 12;
		
		Pathfinding.SimpleSmoothModifier modifier = gameObject.AddComponent<Pathfinding.SimpleSmoothModifier>();
		modifier.strength = 0.3f;
		
		role.Play("act1004",WrapMode.Loop,1);
		if (shadow == null)
		{
			shadow = Resources.Load("Model/Scene/shadow") as GameObject;
		}
		GameObject mG_shadow = (GameObject)GameObject.Instantiate(shadow);
		mG_shadow.name = "shadow";
		mG_shadow.transform.parent = gameObject.transform;
		mG_shadow.transform.localPosition = Vector3.zero;
		mG_shadow.transform.localRotation = Quaternion.Euler(Vector3.zero);
		mG_shadow.transform.localScale = Vector3.one;

		return role.gameObject;
	}
    /// <summary>
    /// Infers a VIP purchase from the rise in remaining VIP days and reports it to Umeng, but only
    /// while the VIP panel is open.
    /// </summary>
    public void UpdateVipDay()
    {
		if(MainScripts.GetAnchor.GetComponent<VipHandle>().m_VipPanel != null){
			int vipOld = companyInfo.vipSurDay;
			int vipNew = ClientSocketData.companyData.vipDay_Read.vipSurDay;
			if(vipNew > vipOld){
				// For example, 10 days rising to 100 is a change of 90, which reports 328. A
				// change of 180 or more reports 648, and any smaller rise reports 148.
				int vipChange = vipNew - vipOld;
				int vipGold = 0;
				//根据vip剩余天数变化计算充值金额
				if(vipChange >= 180){
					vipGold = 648;
					Umeng.GA.Pay((double)vipGold, Umeng.GA.PaySource.AppStore, 6480f);
					Umeng.Analytics.Event("button28");
				}else if(vipChange >= 90){
					vipGold = 328;
					Umeng.GA.Pay((double)vipGold, Umeng.GA.PaySource.AppStore, 3280f);
					Umeng.Analytics.Event("button29");
				}else{
					vipGold = 148;
					Umeng.GA.Pay((double)vipGold, Umeng.GA.PaySource.AppStore, 1480f);
					Umeng.Analytics.Event("button30");
				}
			}
		}
		// Stored even when the panel is closed, so the next call compares against the latest
		// server value.
		companyInfo.vipSurDay = ClientSocketData.companyData.vipDay_Read.vipSurDay;
    }

}
