/*
 * Staff helpers that work outside the management window. They preload the swap effects before the
 * company builds its staff list, and run a one-second tick that counts down the fatigue timer of
 * staff whose template source is 4 or 5. They also open the staff function panel, whose badge
 * shows the free deployment places. The rest answer queries for the deployed staff and the
 * top-rated deployed staff per type, and color names by grade. The tick is a coroutine started by
 * name, so that the Start and Stop methods can cancel it by that name.
 */
using System;  
using System.Collections;  
using System.Collections.Generic;  
using UnityEngine; 
public class UIStaffHandle : MonoBehaviour
{
    GameObject staffFunctionPanel;
    /// <summary>
    /// Scene staff dictionary, fetched from the company data the first time a timer reaches zero.
    /// </summary>
    Dictionary<int, Role> sceneStaffList;
    static Comparison<Staff> ww;
	
	void Start()
    {

    }
	
	//加载换人动画
	public IEnumerator LoadStaffChangeEffect()
	{
		 // The four effect bundles download one after another, and RoadStaffList runs only after
		 // all of them have finished.
		 yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/","effect1067",Resource_Type.Resource_Effect));
		 yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/","effect1085",Resource_Type.Resource_Effect));
		 yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/","effect1070_3",Resource_Type.Resource_Effect));
		 yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/","effect1070_2",Resource_Type.Resource_Effect));
		 Debug.Log("=======LoadStaffChangeEffect");
		 MainScripts.playDataManage.company.RoadStaffList();
	}

	//开始记录角色疲劳值
	public void StartStaffSurTimeCount(){
		// Stopping first keeps only one tick chain alive when start is called twice.
		StopStaffSurTimeCount();
		StartCoroutine("StaffSurTimeCount");
	}
	//结束记录角色疲劳值
	public void StopStaffSurTimeCount(){
		StopCoroutine("StaffSurTimeCount");
	}

	Dictionary<int, Staff> staffList;//人员table
	/// <summary>
	/// Each run waits one second, updates every timer, and then starts itself again by name;
	/// StopCoroutine with that name breaks the chain.
	/// </summary>
	public IEnumerator StaffSurTimeCount(){
		yield return new WaitForSeconds(1f);
		staffList = MainScripts.playDataManage.company.staffList;
		foreach(Staff staff in staffList.Values){			
				
			//宠物疲劳值--------------------------------------------------------------
			if(staff.staffTemplate.m_source == 4 || staff.staffTemplate.m_source == 5){
				// A timer already at 0 is skipped. A timer that drops to 0 or below after the
				// decrement is clamped to 0.
				if(staff.AngelSurTime == 0) {
					continue;
				}

				staff.AngelSurTime --;

				if(staff.AngelSurTime <= 0){
					staff.AngelSurTime = 0;
					if(sceneStaffList == null) sceneStaffList = MainScripts.playDataManage.company.sceneStaffList;
				}
			}
		}
		StartCoroutine("StaffSurTimeCount");
	}
	
	#region 员工功能
	void OpenStaffFunction(){
		if(MainScripts.isEditor){
			if(staffFunctionPanel == null){
				var staffBtn = MainScripts.GetAnchor.GetComponent<MainViewHandle>().m_mainPane.transform.FindChild("Buttom-Left-Btns/Btns/staffBtn");
			    LoadingResourceType.GetResourceLoad(out staffFunctionPanel,"Windows/StaffView/staffFunctionPanel",MainScripts.GetAnchor.transform,true);
			}		
			// Refreshes the badge right after the panel exists; both load paths end with this
			// call.
			UpdateCanEnterStaffNum();
		}
		else{
			StartCoroutine(OpenStaffFunction_IE());		
		}		
	}

	IEnumerator OpenStaffFunction_IE(){
		if(staffFunctionPanel == null)
		{
			var staffBtn = MainScripts.GetAnchor.GetComponent<MainViewHandle>().m_mainPane.transform.FindChild("Buttom-Left-Btns/Btns/staffBtn");
			yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty,"staffFunctionPanel",Resource_Type.Resource_Windows));
			staffFunctionPanel = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("staffFunctionPanel",MainScripts.GetAnchor.transform,Resource_Type.Resource_Windows,true);

		}		
		UpdateCanEnterStaffNum();
	}
	//更新入场人数
	public void UpdateCanEnterStaffNum(){
        // Capacity is 12, 8 or 4 by scene id, and the badge shows capacity minus the deployed
        // count. Scene 2 with 5 deployed shows 3; at 0 or below the badge is hidden.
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
		int num = 0;
		Dictionary<int, Staff> staffList = MainScripts.playDataManage.company.staffList;
		foreach(Staff staff in staffList.Values){
			if(staff.state == 1){
				num ++;
			}
		}
		// Needs staffFunctionPanel to be loaded, since the badge lives inside it.
		var staffFunctionBtn = staffFunctionPanel.transform.FindChild("staffFunctionList/staffFunction0/newMessage");
		if(maxPos - num > 0)
		{
			staffFunctionBtn.gameObject.SetActive(true);
			staffFunctionBtn.FindChild("newMessageLabel").GetComponent<UILabel>().text = (maxPos - num).ToString();
		}		
		if(maxPos - num <= 0){
			staffFunctionBtn.gameObject.SetActive(false);
		}

	}
	void CloseStaffFunciton(){
		LoadingResourceType.DestoryObject(staffFunctionPanel);
	}
	#endregion


	/// <summary>
	/// Returns a new list on each call, holding the staff with state 1 in dictionary order.
	/// </summary>
	public List<Staff> StaffOnSceneList(){//场上的员
		staffList = MainScripts.playDataManage.company.staffList;
		List<Staff> newList = new List<Staff>();
		foreach(Staff staff in staffList.Values){
			if(staff.state == 1){
				newList.Add(staff);
			}
		}
		return newList;
	}
	public List<Staff> TopAbiltyStaffList(){//场上员工成就力排行
		Debug.LogError("TopAbiltyStaffList");
		List<Staff> newList = new List<Staff>();
		// Covers types 2 to 5; a type with nobody deployed adds nothing, so the list can hold 0 to
		// 4 staff.
		for(int i = 0; i < 4; i ++){//除继承人外
			Staff staff = TopAbiltyStaff(((StaffType)(i + 2)));
			if(staff != null){
				newList.Add(staff);
			}
		}
		return newList;
	}
	//成就力最高
	public Staff TopAbiltyStaff(StaffType Type){
		Staff retStaff = null;
		List<Staff> staffList = StaffOnSceneList();
		List<Staff> fStaffList = new List<Staff>();
		foreach(Staff staff in staffList){
			if(staff.staffType == Type){
				fStaffList.Add(staff);
			}
		}
		// Sorts descending by AllAttributeVaule so that index 0 is the highest. List.Sort is not
		// stable, so which of several tied staff comes first is not fixed.
		fStaffList.Sort((x,y) => { return  y.AllAttributeVaule.CompareTo(x.AllAttributeVaule); });
		if(fStaffList.Count > 0){
			retStaff = fStaffList[0];
		}
		return retStaff;
	}


    /// <summary>
    /// Grades 1 to 5 set the label's text, color and outline color together. Any other grade leaves
    /// the label unchanged, text included.
    /// </summary>
    public void UpdateStaffName(Transform name, Staff staff)
    {
        UILabel a = name.GetComponent<UILabel>();
        switch (staff.grade)
        {
            case 1:  //白色
                a.color = new Color(255 / 255f, 255 / 255f, 255 / 255f);
                a.effectColor = new Color(16 / 255f, 73 / 255f, 137 / 255f);
                a.text = staff.m_Name;
                break;
            case 2:  //绿色
                a.color = new Color(60 / 255f, 220 / 255f, 70/ 255f);
                a.effectColor = new Color(22 / 255f, 110 / 255f, 10 / 255f);
                a.text = staff.m_Name;
                break;
            case 3: //蓝色
                a.color = new Color(0 / 255f, 222 / 255f, 255 / 255f);
                a.effectColor = new Color(16 / 255f, 73 / 255f, 137 / 255f);
                a.text = staff.m_Name;
                break;
            case 4: //紫色
                a.color = new Color(184 / 255f, 120 / 255f, 227 / 255f);
                a.effectColor = new Color(66 / 255f, 9 / 255f, 73 / 255f);
                a.text = staff.m_Name;
                break;
            case 5:  //橙色
                a.color = new Color(255 / 255f, 130 / 255f, 19 / 255f);
                a.effectColor = new Color(57 / 255f, 27 / 255f, 7 / 255f);
                a.text = staff.m_Name;
                break;
        }
    }
}
