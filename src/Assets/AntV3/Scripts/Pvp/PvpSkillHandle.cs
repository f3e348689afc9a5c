/*
 * Drives the PvP skill and incident announcements. The public coroutines show a skill panel under
 * MainScripts.GetAnchor, wait, and then close or destroy it; some first play a start effect on the
 * acting staff's scene role, and some change the three top-bar values. LoadPvpSkillPanel returns
 * the panel at once but fills it through a coroutine on this component, so its label and effect
 * appear later. Staff data comes from MainScripts.playDataManage, and scene roles and value bars
 * come from handlers on the anchor. Callers must run the IEnumerator methods through
 * StartCoroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class PvpSkillHandle : MonoBehaviour
{
	/// <summary>
	/// Plays a sound, instantiates the panel under the anchor, starts its fill coroutine and
	/// returns without waiting. The caller owns the panel and must close or destroy it.
	/// </summary>
	public GameObject LoadPvpSkillPanel (int staffId, string skillName){

        MainScripts.musicManage.PlaySingleMusic("music1045");

        GameObject pvpSkillPanel;
        LoadingResourceType.GetResourceLoad (out pvpSkillPanel, "Windows/Skill/pvpSkillPanel", MainScripts.GetAnchor.transform, true);
        StartCoroutine (UpdatePvpSkillPanel (pvpSkillPanel, staffId, skillName));

        return pvpSkillPanel;
    }

    IEnumerator UpdatePvpSkillPanel(GameObject pvpSkillPanel, int staffId, string skillName){

        Dictionary<int, Staff> staffList = MainScripts.playDataManage.company.staffList;
        // Indexing the dictionary throws for an unknown staffId, which ends this coroutine before
        // any field is filled.
        Staff staff = staffList [staffId];

        pvpSkillPanel.transform.Find ("skillPanel/staffInfo/head").GetComponent<UISprite> ().spriteName = staff.staffTemplate.m_model;
        pvpSkillPanel.transform.Find ("skillPanel/staffInfo/name").GetComponent<UILabel> ().text = staff.staffTemplate.m_name;
        pvpSkillPanel.transform.Find ("skillPanel/skillInfo/name").GetComponent<UILabel> ().text = skillName;

        // The skill name text is set first, but its label object is switched on only after 0.5
        // seconds.
        yield return new WaitForSeconds (0.5f);
        pvpSkillPanel.transform.Find ("skillPanel/skillInfo/name").gameObject.SetActive (true);

        Transform effect = pvpSkillPanel.transform.Find ("skillPanel/skillInfo/effect");
        // The download is awaited so the effect bundle is loaded before InstanceObject places it
        // under the panel's effect node.
        yield return StartCoroutine (MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/","effect1078_1_2",Resource_Type.Resource_Effect));
        GameObject effect1078_1_2 = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1078_1_2",effect,Resource_Type.Resource_Effect,true);
    }

    public IEnumerator PvpIncidentHandle(int staffId, string incidentName){

        // Any id of zero or below is replaced by the first staff in the dictionary's enumeration
        // order. If the list is empty, the id stays unchanged.
        if (staffId <= 0) {
            Dictionary<int, Staff> staffList = MainScripts.playDataManage.company.staffList;
            foreach (Staff staff in staffList.Values) {
                staffId = staff.m_SerialId;
                break;
            }
        }
            
        List<Role> mySceneStaffList = MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().mySceneStaffList;
        // Find returns null when no scene role has this serial id, and then the start effect is
        // skipped.
        Role role = mySceneStaffList.Find (item=>{ return item.staff.m_SerialId==staffId;});
        if (role != null) {
            yield return StartCoroutine (LoadStartSkillEffect (role));
        }
            
        // The panel shows only after the start effect's coroutine has finished, which takes at
        // least one second. It stays open for two seconds.
        GameObject pvpSkillPanel = LoadPvpSkillPanel (staffId, incidentName);
        yield return new WaitForSeconds (2f);
        ClosePvpSkillPanel (pvpSkillPanel);
    }

	//天使光环
    public IEnumerator PvpSkill_Angel (int staffId)
    {

        // The bundle is loaded before the panel opens, so the three instances made later need no
        // download.
        yield return StartCoroutine (MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/","effect1070_1_2",Resource_Type.Resource_Effect));
        GameObject upAblity = Resources.Load("Windows/Skill/upAblity") as GameObject;

        GameObject pvpSkillPanel = LoadPvpSkillPanel (staffId, "天使光环");

        yield return new WaitForSeconds (1.5f);
        // Three copies of the same effect start at the anchor and are set to destroy themselves.
        GameObject effect1070_3 = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle> ().InstanceObject ("effect1070_1_2", MainScripts.GetAnchor.transform, Resource_Type.Resource_Effect, true);
        GameObject effect1070_4 = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle> ().InstanceObject ("effect1070_1_2", MainScripts.GetAnchor.transform, Resource_Type.Resource_Effect, true);
        GameObject effect1070_5 = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle> ().InstanceObject ("effect1070_1_2", MainScripts.GetAnchor.transform, Resource_Type.Resource_Effect, true);
        effect1070_3.GetComponent<EffectHandle> ().Auto_Destroy = true;
        effect1070_4.GetComponent<EffectHandle> ().Auto_Destroy = true;
        effect1070_5.GetComponent<EffectHandle> ().Auto_Destroy = true;

        // Without a top bar, the panel is closed and the coroutine stops. The spawned effects are
        // left to Auto_Destroy.
        if(MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().m_pvpMakeGameTopBar==null){
            ClosePvpSkillPanel(pvpSkillPanel);
            yield break;
        }
        Transform m_pvpMakeGameTopBar = MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().m_pvpMakeGameTopBar.transform;
        Transform Value0 =m_pvpMakeGameTopBar.FindChild("vs_bg/player0/Value0");
        Transform Value1 =m_pvpMakeGameTopBar.FindChild("vs_bg/player0/Value1");
        Transform Value2 =m_pvpMakeGameTopBar.FindChild("vs_bg/player0/Value2");
           
        // The effects are children of the anchor, and NGUI's TweenPosition moves localPosition by
        // default. Each value node's world position is therefore converted into anchor-local space
        // first.
        Vector3 uiScreen_WorldPos = MainScripts.GetAnchor.transform.InverseTransformPoint(Value0.position);
        TweenPosition.Begin(effect1070_3, 0.3f, uiScreen_WorldPos);
        uiScreen_WorldPos = MainScripts.GetAnchor.transform.InverseTransformPoint(Value1.position);
        TweenPosition.Begin(effect1070_4, 0.3f, uiScreen_WorldPos);
        uiScreen_WorldPos = MainScripts.GetAnchor.transform.InverseTransformPoint(Value2.position);
        TweenPosition.Begin(effect1070_5, 0.3f, uiScreen_WorldPos);
        yield return new WaitForSeconds (0.3f);

		string panStr = MainScripts.GetDataBase.incident [58].m_parameter2;
		// pan[1] is a per-level multiplier. For example, company level 5 with pan[1] = 20 gives
		// 100 for each value, so the parsed string needs at least two entries.
		int[] pan = CommonFunction.StringToIntArray2 (panStr);
        int vaule = MainScripts.playDataManage.company.companyInfo.m_CompanyLevel*pan[1];

        LoadUpAblity (upAblity, Value0, vaule);
        LoadUpAblity (upAblity, Value1, vaule);
        LoadUpAblity (upAblity, Value2, vaule);

        // Mode 1 routes the bonus to MakeGameTopBarHandle and every other mode to
        // PvpMakeGameTopBarHandle. Indices 0 to 2 match the Value0 to Value2 nodes animated above.
        if (CommonFunction.MakeGameType() == 1)
        {
            MainScripts.GetAnchor.GetComponent<MakeGameTopBarHandle>().freshMakeGameValue(0, vaule, true);
            MainScripts.GetAnchor.GetComponent<MakeGameTopBarHandle>().freshMakeGameValue(1, vaule, true);
            MainScripts.GetAnchor.GetComponent<MakeGameTopBarHandle>().freshMakeGameValue(2, vaule, true);

        }
        else
        {
            MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().freshMakeGameValue(0, vaule, true);
            MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().freshMakeGameValue(1, vaule, true);
            MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().freshMakeGameValue(2, vaule, true);
        }

        yield return new WaitForSeconds (0.5f);

        // This lookup uses the company's sceneStaffList dictionary, not the PvP role list. A
        // missing id only logs an error, and the panel is still closed.
        Dictionary<int, Role> sceneStaffList = MainScripts.playDataManage.company.sceneStaffList;
        if (sceneStaffList.ContainsKey (staffId)) {
            Role role = sceneStaffList [staffId];
            role.LoadHeadPosObj (role);
        } else {
            Debug.LogError ("场景上找不到这个员工" + staffId);
        }
            
        ClosePvpSkillPanel (pvpSkillPanel);
    }

    public void LoadUpAblity(GameObject upAblity, Transform partenr, int vaule){
        GameObject go = GameObject.Instantiate (upAblity);
        // Assigning transform.parent keeps the world transform, so local position and scale are
        // reset to place the popup exactly on the node at unit scale.
        go.transform.parent = partenr;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        go.transform.FindChild ("Label").GetComponent<UILabel> ().text = vaule.ToString ();
    }

    /// <summary>
    /// Spawns a self-destroying effect at fixed local offsets on the role. It then waits one second
    /// so callers that yield on it finish the effect before they continue.
    /// </summary>
    public IEnumerator LoadStartSkillEffect(Role role){

        yield return StartCoroutine (MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/","effect1078_2",Resource_Type.Resource_Effect));
        GameObject effect1078_2 = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1078_2",role.transform,Resource_Type.Resource_Effect,true);
        effect1078_2.transform.localPosition = new Vector3 (-0.0055f, 0.057f, 0.17f);
        effect1078_2.transform.localScale = new Vector3 (0.001428571f, 0.001428571f, 0.001428571f);
        effect1078_2.transform.localEulerAngles = new Vector3 (2.171562f, 201.4518f, 1.872748f);
        effect1078_2.GetComponent<EffectHandle>().Auto_Destroy=true;
        yield return new WaitForSeconds (1f);
        

    }

    //校长的鞭策
    public IEnumerator Skill_SupportInPvp (Equip_Data.SuitActive suitActive)
    {
        List<Role> mySceneStaffList = MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().mySceneStaffList;
        Role role = mySceneStaffList.Find (item=>{ return item.staff.m_SerialId==suitActive.startStaff;});
        if (role != null) {
            yield return StartCoroutine (LoadStartSkillEffect (role));
        }

        GameObject pvpSkillPanel=LoadPvpSkillPanel(suitActive.startStaff, "校长的鞭策");
        // The panel is destroyed after two seconds here instead of through ClosePvpSkillPanel, in
        // step with the wait below.
        Destroy (pvpSkillPanel,2f);
        yield return new WaitForSeconds (2f);

        // With no scene role, the value goes straight to the bar. The bar index is the staff
        // type's integer minus 2, so type 3 refreshes bar 1.
        if (role == null) {
            Staff staff = MainScripts.playDataManage.company.staffList[suitActive.startStaff];
            int type=(int)staff.staffType;
            MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().freshMakeGameValue(type-2, suitActive.changeVaule[0].vaule, true);
            MainScripts.GetAnchor.GetComponent<StaffSkillHandle>().SuitSkillEndHandle ();
            yield break;
        }

        CreateGame_Data.BreakOutList_Read.BreakOutStaff breakOutStaff = new CreateGame_Data.BreakOutList_Read.BreakOutStaff ();
        breakOutStaff.staffId = suitActive.startStaff;
        // If changeVaule is empty, the break-out keeps the default type and addValue.
        if (suitActive.changeVaule.Length > 0) {
            breakOutStaff.type = suitActive.changeVaule [0].type;
            breakOutStaff.addValue = suitActive.changeVaule [0].vaule;
        }
        float breakOutTime = 3f;
        MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().PvpRolePlayBreakOut (role, breakOutStaff, breakOutTime);
        // Waits the break-out time plus 3 seconds, 6 seconds in all, so SuitSkillEndHandle runs
        // after the break-out has played.
        yield return new WaitForSeconds (breakOutTime+3f);

        MainScripts.GetAnchor.GetComponent<StaffSkillHandle>().SuitSkillEndHandle ();

    }

    public IEnumerator PvpPlayAllOutBreak(){
        List<Role> mySceneStaffList = MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().mySceneStaffList;
        // The panel names the first role in the PvP list. An empty list makes this index throw.
        GameObject pvpSkillPanel=LoadPvpSkillPanel(mySceneStaffList[0].staff.m_SerialId, "全体暴走");
        yield return new WaitForSeconds (2f);
        ClosePvpSkillPanel (pvpSkillPanel);
    }

	public void ClosePvpSkillPanel (GameObject pvpSkillPanel)
    {
        // Releases panels that LoadPvpSkillPanel created through
        // LoadingResourceType.GetResourceLoad.
        LoadingResourceType.DestoryObject(pvpSkillPanel);
    }

}
