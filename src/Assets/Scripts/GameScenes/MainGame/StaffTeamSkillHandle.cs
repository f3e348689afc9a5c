/*
 * Plays the animations for two team-skill incident IDs, 80 and 81, that arrive in
 * ClientSocketData's triggered-incident data, then resumes the game-making timer and opens the
 * adjust-scheme panel. StartPlayTeamSkill filters the incidents into incidentList and clears the
 * source list. It then runs one coroutine per incident, each waiting for the previous one to
 * finish, and picks the PlayTeamSkill path when CommonFunction.MakeGameType() returns 1 and the
 * PvP path otherwise. The first path uses StaffTeamList to pick up to four staff, flies particle
 * effects from head to head across their scene roles, and raises top-bar values. The PvP path
 * shows a skill panel for a staff found by base ID and sends effects to the PvP top bar.
 * showTeamstaffList is shared across the incidents of one run, so a staff member chosen for one
 * incident is skipped for later ones.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
/// <summary>
/// The sequences here are coroutines that call StartCoroutine on this component, so the component's
/// GameObject must stay active while they run, or they stop partway.
/// </summary>
public class StaffTeamSkillHandle : MonoBehaviour
{
    /// <summary>
    /// Rebuilt on every StartPlayTeamSkill call. Holds the ID 80 and ID 81 incidents in the order
    /// they arrived, and an ID 80 incident can appear twice.
    /// </summary>
    List<incidentType> incidentList;
    /// <summary>
    /// Scene roles for the ID 80 show, in the order StaffTeamList returns them. baozouShow reads
    /// entries 0 to 3, so it needs four entries.
    /// </summary>
    List<Role> baoZouRoleList;
    /// <summary>
    /// Scene roles for the ID 81 show, in StaffTeamList order. WanwanShow reads entries 0 to 3, so
    /// it needs four entries.
    /// </summary>
    List<Role> wanwanRoleList;
    /// <summary>
    /// Incident ID for the first skill. StaffTeamList maps it to template master 1.
    /// </summary>
    int SKILL_BAOZOU = 80;
    /// <summary>
    /// Incident ID for the second skill. StaffTeamList maps it to template master 2.
    /// </summary>
    int SKILL_WANWAN = 81;

    /// <summary>
    /// Serial IDs that StaffTeamList has already handed out. StartPlayTeamSkill resets it only on
    /// the MakeGameType() == 1 path, before that path's loop begins.
    /// </summary>
    List<int> showTeamstaffList = new List<int>();

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Entry point; yield on it or start it as a coroutine. An ID 80 incident is added once, then
    /// added again when its vaule exceeds company level × 10, and that second copy plays the whole
    /// sequence a second time. For example, at level 5 the threshold is 50: vaule 60 gives two
    /// entries and vaule 50 gives one. Any other ID is dropped.
    /// </summary>
    public IEnumerator StartPlayTeamSkill()
    {
        Incident_Data.TriggerIncident_Read tir = ClientSocketData.incidentData.triggerIncident_Read;
        incidentList = new List<incidentType>();
        for (int i = 0; i < tir.teamSkillIncidents.Count; i++)
        {
            Debug.LogError("id" + tir.teamSkillIncidents[i]);
            if (tir.teamSkillIncidents[i].incidentID == SKILL_BAOZOU)
            {
                Debug.LogError("id" + tir.teamSkillIncidents[i].incidentID);
                incidentList.Add(tir.teamSkillIncidents[i]);
                // Company level read for each ID 80 incident, right when the threshold is
                // compared.
                int mylevel = MainScripts.playDataManage.company.companyInfo.m_CompanyLevel;
                if (tir.teamSkillIncidents[i].vaule > mylevel *10) {
                    incidentList.Add(tir.teamSkillIncidents[i]);
                }
            }
            else if (tir.teamSkillIncidents[i].incidentID == SKILL_WANWAN)
            {
                Debug.LogError("id" + tir.teamSkillIncidents[i].incidentID);
                incidentList.Add(tir.teamSkillIncidents[i]);
            }
        }

        // Clearing the shared list means a later call does not replay the same incidents.
        // incidentList keeps the references it needs.
        tir.teamSkillIncidents.Clear();
        Debug.LogError("incidentList.Count" + incidentList.Count);
        // MakeGameType() == 1 selects the staff and scene-role animation; any other value selects
        // the PvP panel animation.
        if (CommonFunction.MakeGameType() == 1)
        {
        // Reset before the loop so staff picked in an earlier run can be chosen again.
        showTeamstaffList = new List<int>();
        for (int i = 0; i <incidentList.Count; i++)
        {
            // Yielding on each StartCoroutine makes the incidents play one after another instead
            // of overlapping.
            yield return StartCoroutine(PlayTeamSkill(incidentList[i]));
        }
		}
        else
        {
            for (int i = 0; i < incidentList.Count; i++)
            {
                yield return StartCoroutine(PlayTeamSkillInPvp(incidentList[i]));
            }
        }
        // Runs only after every queued sequence has finished. With an empty incidentList it runs
        // straight away, so the timer and the adjust-scheme panel (argument 0) always come back.
        MainScripts.GetAnchor.GetComponent<CreateGameEventHandle>().stopMakeGameTime(false);
        MainScripts.GetAnchor.GetComponent<AdjustSchemeHandleNew>().OpenAdjustSchemeHandle(0);
    }
    /// <summary>
    /// PvP path for one incident. Each ID finds the company staff with a fixed base ID (25011 for
    /// ID 80, 25012 for ID 81), whose serial ID is passed on for the skill panel. Any other
    /// incidentID does nothing.
    /// </summary>
    IEnumerator PlayTeamSkillInPvp(incidentType incident)
    {
        int WanNiMaBaseID = 25011;
        int WanDaCuiBaseID = 25012;
        if (incident.incidentID == SKILL_BAOZOU)
        {
            int staffid = 0;
            Dictionary<int, Staff> staffList = MainScripts.playDataManage.company.staffList;
            // There is no break, so the last match in the dictionary's enumeration order wins. If
            // no staff has the base ID, staffid stays 0.
            foreach (Staff s in staffList.Values) 
            {
                if (s.m_BaseId == WanNiMaBaseID) {
                    staffid = s.m_SerialId;
                }
            }
            // The ID 80 boost in PvP comes from company level, not from the incident: level 3
            // gives 30 on each of the four stats.
            int vaule = MainScripts.playDataManage.company.companyInfo.m_CompanyLevel * 10;
            yield return StartCoroutine(PvpSkill_Baozou(staffid, vaule));
        }
        else if (incident.incidentID == SKILL_WANWAN)
        {
            int staffid = 0;
            Dictionary<int, Staff> staffList = MainScripts.playDataManage.company.staffList;
            foreach (Staff s in staffList.Values)
            {
                if (s.m_BaseId == WanDaCuiBaseID)
                {
                    staffid = s.m_SerialId;
                }
            }
            // The incident itself is passed on, because the ID 81 effect reads both its vaule and
            // its staffId.
            yield return StartCoroutine(PvpSkill_WanWan(staffid,incident));
        }

    }
    /// <summary>
    /// ID 80 PvP animation. It downloads the effect bundle, shows the skill panel, waits 1.5 s,
    /// then spawns four effects under the anchor, sends them to four stat labels, and adds vaule to
    /// each stat.
    /// </summary>
    public IEnumerator PvpSkill_Baozou(int staffId, int vaule) {
        // The bundle must finish downloading before InstanceObject below can build effect1070_1_2
        // from it.
        yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", "effect1070_1_2", Resource_Type.Resource_Effect));
        
        GameObject upAblity = Resources.Load("Windows/Skill/upAblity") as GameObject;
        GameObject pvpSkillPanel = MainScripts.GetAnchor.GetComponent<PvpSkillHandle>().LoadPvpSkillPanel(staffId, "暴走大事件");
        yield return new WaitForSeconds(1.5f);
        GameObject effect1070_3 = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1070_1_2", MainScripts.GetAnchor.transform, Resource_Type.Resource_Effect, true);
        GameObject effect1070_4 = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1070_1_2", MainScripts.GetAnchor.transform, Resource_Type.Resource_Effect, true);
        GameObject effect1070_5 = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1070_1_2", MainScripts.GetAnchor.transform, Resource_Type.Resource_Effect, true);
        GameObject effect1070_6 = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1070_1_2", MainScripts.GetAnchor.transform, Resource_Type.Resource_Effect, true);
        // Auto_Destroy is set before the early exit below, so the four effects still get
        // Auto_Destroy when the PvP top bar is missing and the coroutine stops early.
        effect1070_3.GetComponent<EffectHandle>().Auto_Destroy = true;
        effect1070_4.GetComponent<EffectHandle>().Auto_Destroy = true;
        effect1070_5.GetComponent<EffectHandle>().Auto_Destroy = true;
        effect1070_6.GetComponent<EffectHandle>().Auto_Destroy = true;
        // Without a PvP top bar there are no targets, so only the panel is removed and the stats
        // are left unchanged.
        if (MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().m_pvpMakeGameTopBar == null) {
            LoadingResourceType.DestoryObject(pvpSkillPanel);
            yield break;
        }
        Transform m_makeGameTopBar = MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().m_pvpMakeGameTopBar.transform;
        Transform Value0 = m_makeGameTopBar.FindChild("vs_bg/player0/Value0");
        Transform Value1 = m_makeGameTopBar.FindChild("vs_bg/player0/Value1");
        Transform Value2 = m_makeGameTopBar.FindChild("vs_bg/player0/Value2");
        // The fourth stat label is the child named Value4. PvpSkill_WanWan's case 8 uses the child
        // Value3 for the bug count.
        Transform Value3 = m_makeGameTopBar.FindChild("vs_bg/player0/Value4");
        // The effects are children of the anchor, and TweenPosition moves local position. Each
        // label's world position is therefore turned into anchor-local space before it becomes a
        // tween target.
        Vector3 uiScreen_WorldPos = MainScripts.GetAnchor.transform.InverseTransformPoint(Value0.position);
        TweenPosition.Begin(effect1070_3, 0.3f, uiScreen_WorldPos);
        uiScreen_WorldPos = MainScripts.GetAnchor.transform.InverseTransformPoint(Value1.position);
        TweenPosition.Begin(effect1070_4, 0.3f, uiScreen_WorldPos);
        uiScreen_WorldPos = MainScripts.GetAnchor.transform.InverseTransformPoint(Value2.position);
        TweenPosition.Begin(effect1070_5, 0.3f, uiScreen_WorldPos);
        uiScreen_WorldPos = MainScripts.GetAnchor.transform.InverseTransformPoint(Value3.position);
        TweenPosition.Begin(effect1070_6, 0.3f, uiScreen_WorldPos);
        // Matches the 0.3 s tweens, so the numbers change when the effects reach the labels.
        yield return new WaitForSeconds(0.3f);
        string panStr = MainScripts.GetDataBase.incident[58].m_parameter2;
        int[] pan = CommonFunction.StringToIntArray2(panStr);
        // Shows a rising number at each label, using the same vaule that is added to the stat
        // below.
        MainScripts.GetAnchor.GetComponent<PvpSkillHandle>().LoadUpAblity(upAblity, Value0, vaule);
        MainScripts.GetAnchor.GetComponent<PvpSkillHandle>().LoadUpAblity(upAblity, Value1, vaule);
        MainScripts.GetAnchor.GetComponent<PvpSkillHandle>().LoadUpAblity(upAblity, Value2, vaule);
        MainScripts.GetAnchor.GetComponent<PvpSkillHandle>().LoadUpAblity(upAblity, Value3, vaule);
        // When reached through PlayTeamSkillInPvp, MakeGameType() is not 1, so the else branch
        // refreshes the PvP top bar. Indexes 0 to 3 correspond to the labels Value0, Value1,
        // Value2 and Value4 above.
        if (CommonFunction.MakeGameType() == 1)
        {
            MainScripts.GetAnchor.GetComponent<MakeGameTopBarHandle>().freshMakeGameValue(0, vaule, true);
            MainScripts.GetAnchor.GetComponent<MakeGameTopBarHandle>().freshMakeGameValue(1, vaule, true);
            MainScripts.GetAnchor.GetComponent<MakeGameTopBarHandle>().freshMakeGameValue(2, vaule, true);
            MainScripts.GetAnchor.GetComponent<MakeGameTopBarHandle>().freshMakeGameValue(3, vaule, true);
        }
        else
        {
            MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().freshMakeGameValue(0, vaule, true);
            MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().freshMakeGameValue(1, vaule, true);
            MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().freshMakeGameValue(2, vaule, true);
            MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().freshMakeGameValue(3, vaule, true);
        }
        // Keeps the panel on screen for 0.5 s after the values change, then removes it.
        yield return new WaitForSeconds(0.5f);
        LoadingResourceType.DestoryObject(pvpSkillPanel);
    }




    /// <summary>
    /// ID 81 PvP animation. It sends one effect to one stat, chosen by incident.staffId, and adds
    /// incident.vaule to that stat. staffId 1 to 4 maps to stat indexes 0 to 3, and staffId 8 adds
    /// to the bug count. For any other staffId the effect is spawned but not moved, no value
    /// changes, and the panel is still removed after 0.5 s.
    /// </summary>
    public IEnumerator PvpSkill_WanWan(int staffId, incidentType incident) {
        Camera uiCamera = MainScripts.GetScencRoot.GetComponent<ScencShow>().UIcamera;
        yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", "effect1070_1_2", Resource_Type.Resource_Effect));

        GameObject upAblity = Resources.Load("Windows/Skill/upAblity") as GameObject;
        GameObject pvpSkillPanel = MainScripts.GetAnchor.GetComponent<PvpSkillHandle>().LoadPvpSkillPanel(staffId, "万万没想到");
        yield return new WaitForSeconds(1.5f);
        GameObject effect1070_3 = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1070_1_2", MainScripts.GetAnchor.transform, Resource_Type.Resource_Effect, true);
        effect1070_3.GetComponent<EffectHandle>().Auto_Destroy = true;
        // Same early exit as PvpSkill_Baozou: with no PvP top bar, only the panel is destroyed.
        if (MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().m_pvpMakeGameTopBar == null) {
            LoadingResourceType.DestoryObject(pvpSkillPanel);
            yield break;
        }

        Transform m_makeGameTopBar = MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().m_pvpMakeGameTopBar.transform;
        // Unlike the ID 80 skill, the amount comes straight from the incident, not from company
        // level.
        int vaule = incident.vaule;
        Transform targetTran = null;
        Vector3 uiScreen_WorldPos;

        switch (incident.staffId)
        {
            // Each case tweens the effect for 0.3 s, waits for it to arrive, then updates the stat
            // and shows the rising number.
            case 1:
                Transform Value0 = m_makeGameTopBar.FindChild("vs_bg/player0/Value0");
                uiScreen_WorldPos = MainScripts.GetAnchor.transform.InverseTransformPoint(Value0.position);
                TweenPosition.Begin(effect1070_3, 0.3f, uiScreen_WorldPos);
                yield return new WaitForSeconds(0.3f);
                MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().freshMakeGameValue(0, vaule, true);
                MainScripts.GetAnchor.GetComponent<PvpSkillHandle>().LoadUpAblity(upAblity, Value0, vaule);
                break;
            case 2:
                Transform Value1 = m_makeGameTopBar.FindChild("vs_bg/player0/Value1");
                uiScreen_WorldPos = MainScripts.GetAnchor.transform.InverseTransformPoint(Value1.position);
                TweenPosition.Begin(effect1070_3, 0.3f, uiScreen_WorldPos);
                yield return new WaitForSeconds(0.3f);
                MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().freshMakeGameValue(1, vaule, true);
                MainScripts.GetAnchor.GetComponent<PvpSkillHandle>().LoadUpAblity(upAblity, Value1, vaule);
                break;
            case 3:
                Transform Value2 = m_makeGameTopBar.FindChild("vs_bg/player0/Value2");
                uiScreen_WorldPos = MainScripts.GetAnchor.transform.InverseTransformPoint(Value2.position);
                TweenPosition.Begin(effect1070_3, 0.3f, uiScreen_WorldPos);
                yield return new WaitForSeconds(0.3f);
                MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().freshMakeGameValue(2, vaule, true);
                MainScripts.GetAnchor.GetComponent<PvpSkillHandle>().LoadUpAblity(upAblity, Value2, vaule);
                break;
            // The fourth stat uses the child Value4, matching index 3 in PvpSkill_Baozou.
            case 4:
                 Transform Value3 = m_makeGameTopBar.FindChild("vs_bg/player0/Value4");
                uiScreen_WorldPos = MainScripts.GetAnchor.transform.InverseTransformPoint(Value3.position);
                TweenPosition.Begin(effect1070_3, 0.3f, uiScreen_WorldPos);
                yield return new WaitForSeconds(0.3f);
                MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().freshMakeGameValue(3, vaule, true);
                MainScripts.GetAnchor.GetComponent<PvpSkillHandle>().LoadUpAblity(upAblity, Value3, vaule);
                break;
            // staffId 8 targets the child Value3 and goes through AddBugHandle instead of
            // freshMakeGameValue.
            case 8:
                Transform bug = m_makeGameTopBar.FindChild("vs_bg/player0/Value3");
                uiScreen_WorldPos = MainScripts.GetAnchor.transform.InverseTransformPoint(bug.position);
                TweenPosition.Begin(effect1070_3, 0.3f, uiScreen_WorldPos);
                yield return new WaitForSeconds(0.3f);
                MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().AddBugHandle(vaule);
                MainScripts.GetAnchor.GetComponent<PvpSkillHandle>().LoadUpAblity(upAblity, bug, vaule);
                break;
        }

        yield return new WaitForSeconds(0.5f);
        LoadingResourceType.DestoryObject(pvpSkillPanel);
    }

    /// <summary>
    /// Path used when MakeGameType() is 1. StaffTeamList runs before the effects load, and it also
    /// records the chosen staff in showTeamstaffList. Any other incidentID does nothing.
    /// </summary>
    IEnumerator PlayTeamSkill(incidentType incident)
    {
        if (incident.incidentID == SKILL_BAOZOU)
        {
            yield return StartCoroutine(PlayBaoZouSkill(StaffTeamList(incident.incidentID), incident));
        }
        else if (incident.incidentID == SKILL_WANWAN)
        {
            yield return StartCoroutine(PlayWanWanSkill(StaffTeamList(incident.incidentID), incident));
        }
    }

    /// <summary>
    /// Picks one staff per staffType from 2 to 5, in that order. A staff qualifies only if its
    /// state is 1, its template master matches the skill (1 for ID 80, 2 for ID 81, otherwise 0),
    /// and it is not in showTeamstaffList. For example, if qualifying staff A is type 2, B type 3,
    /// C type 4 and D type 5, the result is [A, B, C, D]. A type with no match is skipped, which
    /// leaves the list shorter than four.
    /// </summary>
    List<int> StaffTeamList(int incidentId)
    {
        Debug.LogError("incidentId" + incidentId);
        int master = 0;
        if (incidentId == SKILL_BAOZOU)
        {
            master = 1;
        }
        if (incidentId == SKILL_WANWAN)
        {
            master = 2;
        }
        List<int> returnList = new List<int>();
        Dictionary<int, Staff> staffList = MainScripts.playDataManage.company.staffList;

        //先取编队人员
        for (int j = 0; j < 4; j++)
        {
            // Within one type, the first qualifying staff in dictionary enumeration order is
            // taken, and the break stops the search there.
            foreach (Staff staff in staffList.Values)
            {
                if (staff.state == 1
                    && staff.staffTemplate.m_master == master
                    && (int)staff.staffType == j + 2
                    && !showTeamstaffList.Contains(staff.m_SerialId))
                {
                    returnList.Add(staff.m_SerialId);
                    // Recording the serial ID here keeps it from being picked again for a later
                    // incident in the same run.
                    showTeamstaffList.Add(staff.m_SerialId);
                    break;
                }
            }
        }
        return returnList;
    }
    /// <summary>
    /// Downloads the nine bundles baozouShow builds effects from, one after another. The last one,
    /// effect1070_1_2, is used for the effects that fly to the top bar.
    /// </summary>
    IEnumerator LoadBaoZouEffect()
    {
        yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", "effect1093_1", Resource_Type.Resource_Effect));
        yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", "effect1093_1_01", Resource_Type.Resource_Effect));
        yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", "effect1093_1_02", Resource_Type.Resource_Effect));
        yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", "effect1093_1_03", Resource_Type.Resource_Effect));
        yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", "effect1093_1_04", Resource_Type.Resource_Effect));
        yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", "effect1093_2", Resource_Type.Resource_Effect));
        yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", "effect1093_3", Resource_Type.Resource_Effect));
        yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", "effect1093_4", Resource_Type.Resource_Effect));
        yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", "effect1070_1_2", Resource_Type.Resource_Effect));
    }
    /// <summary>
    /// Downloads the nine bundles WanwanShow builds effects from, one after another.
    /// </summary>
    IEnumerator LoadWanWanEffect()
    {
        yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", "effect1079_01", Resource_Type.Resource_Effect));
        yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", "effect1079_02_1", Resource_Type.Resource_Effect));
        yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", "effect1079_02_2", Resource_Type.Resource_Effect));
        yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", "effect1079_03_1", Resource_Type.Resource_Effect));
        yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", "effect1079_03_2", Resource_Type.Resource_Effect));
        yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", "effect1079_03_3", Resource_Type.Resource_Effect));
        yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", "effect1079_03_4", Resource_Type.Resource_Effect));
        yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", "effect1079_03_5", Resource_Type.Resource_Effect));
        yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", "effect1079_04", Resource_Type.Resource_Effect));
    }
    /// <summary>
    /// Loads the bundles before anything is instanced, plays the skill sound, and turns serial IDs
    /// into scene roles. The dictionary indexer throws KeyNotFoundException if a chosen staff has
    /// no role in sceneStaffList.
    /// </summary>
    IEnumerator PlayBaoZouSkill(List<int> staffList, incidentType incident)
    {
        yield return StartCoroutine(LoadBaoZouEffect());

        MainScripts.musicManage.PlaySingleMusic("music1045");
        Dictionary<int, Role> sceneStaffList = MainScripts.playDataManage.company.sceneStaffList;
        baoZouRoleList = new List<Role>();
        for (int i = 0; i < staffList.Count; i++)
        {
            baoZouRoleList.Add(sceneStaffList[staffList[i]]);
        }
        yield return StartCoroutine(baozouShow(incident));
    }
    /// <summary>
    /// Four stages, one per role. At each role's HeadPos an empty holder (bao, zou, da, shi) gets
    /// effect1093_1 plus one of the _01 to _04 effects. In the first three stages an effect1093_2
    /// is also sent toward the next role's head over flyTime. Next, effect1093_3 appears at the
    /// seat, the holders fly into it, and four effect1070_1_2 effects go from the seat's screen
    /// point to the top-bar stats. Each stat then gets company level × 10.
    /// </summary>
    IEnumerator baozouShow(incidentType incident)
    {
        Camera camera = MainScripts.GetScencRoot.GetComponent<ScencShow>().camera;
        Camera uiCamera = MainScripts.GetScencRoot.GetComponent<ScencShow>().UIcamera;
        float flyTime = 0.33f;
        // Used as both maxParticles and emissionRate of the star child in every effect1093_2.
        int max = 300;
        // play_time given to each effect1093_1 instance.
        float effect1093_1_Time = 2.7f;
        Transform HeadPos = baoZouRoleList[0].transform.FindChild("HeadPos");
        // Holders are bare GameObjects attached under the head. Everything for that stage is
        // parented to the holder, so destroying the holder later removes those effects too.
        GameObject effect_bao = new GameObject();
        effect_bao.name = "bao";
        SetChildToParter(effect_bao, HeadPos.gameObject);
        effect_bao.transform.localPosition = new Vector3(0, 0.02f, 0);

        GameObject effect1093_1 = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1093_1", effect_bao.transform, Resource_Type.Resource_Effect, true);
        GameObject effect1093_1_01 = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1093_1_01", effect_bao.transform, Resource_Type.Resource_Effect, true);
        effect1093_1.GetComponent<EffectHandle>().play_time = effect1093_1_Time;
        effect1093_1.transform.localScale = new Vector3(0.0111111111f, 0.0111111111f, 0.0111111111f);
        GameObject effect1093_2 = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1093_2", effect_bao.transform, Resource_Type.Resource_Effect, true);
        effect1093_2.transform.localScale = new Vector3(0.0111111111f, 0.0111111111f, 0.0111111111f);
        effect1093_2.transform.FindChild("93_star_02/93_star05").GetComponent<ParticleSystem>().maxParticles = max;
        effect1093_2.transform.FindChild("93_star_02/93_star05").GetComponent<ParticleSystem>().emissionRate = max;
        Vector3 target = baoZouRoleList[1].transform.FindChild("HeadPos").position;
        // effect1093_2 is a child of effect_bao, and TweenPosition moves local position, so the
        // next head's world position is converted into effect_bao's space.
        Vector3 movePos = effect_bao.transform.InverseTransformPoint(target);
        TweenPosition.Begin(effect1093_2, flyTime, movePos);

        // Waits out the flight, so the next stage starts when the star arrives.
        yield return new WaitForSeconds(flyTime);
        GameObject effect_zou = new GameObject();
        HeadPos = baoZouRoleList[1].transform.FindChild("HeadPos");
        effect_zou.name = "zou";
        SetChildToParter(effect_zou, HeadPos.gameObject);
        effect_zou.transform.localPosition = new Vector3(0, 0.02f, 0);
        effect1093_1 = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1093_1", effect_zou.transform, Resource_Type.Resource_Effect, true);
        effect1093_1.GetComponent<EffectHandle>().play_time = effect1093_1_Time;
        GameObject effect1093_1_02 = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1093_1_02", effect_zou.transform, Resource_Type.Resource_Effect, true);
        effect1093_1.transform.localScale = new Vector3(0.0111111111f, 0.0111111111f, 0.0111111111f);
        effect1093_2 = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1093_2", effect_zou.transform, Resource_Type.Resource_Effect, true);
        effect1093_2.transform.localScale = new Vector3(0.0111111111f, 0.0111111111f, 0.0111111111f);
        effect1093_2.transform.FindChild("93_star_02/93_star05").GetComponent<ParticleSystem>().maxParticles = max;
        effect1093_2.transform.FindChild("93_star_02/93_star05").GetComponent<ParticleSystem>().emissionRate = max;
        target = baoZouRoleList[2].transform.FindChild("HeadPos").position;
        movePos = effect_zou.transform.InverseTransformPoint(target);
        TweenPosition.Begin(effect1093_2, flyTime, movePos);
        yield return new WaitForSeconds(flyTime);
        GameObject effect_da = new GameObject();
        HeadPos = baoZouRoleList[2].transform.FindChild("HeadPos");
        effect_da.name = "da";
        SetChildToParter(effect_da, HeadPos.gameObject);
        effect_da.transform.localPosition = new Vector3(0, 0.02f, 0);
        effect1093_1 = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1093_1", effect_da.transform, Resource_Type.Resource_Effect, true);
        effect1093_1.GetComponent<EffectHandle>().play_time = effect1093_1_Time;
        GameObject effect1093_1_03 = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1093_1_03", effect_da.transform, Resource_Type.Resource_Effect, true);
        effect1093_1.transform.localScale = new Vector3(0.0111111111f, 0.0111111111f, 0.0111111111f);
        effect1093_2 = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1093_2", effect_da.transform, Resource_Type.Resource_Effect, true);
        effect1093_2.transform.FindChild("93_star_02/93_star05").GetComponent<ParticleSystem>().maxParticles = max;
        effect1093_2.transform.FindChild("93_star_02/93_star05").GetComponent<ParticleSystem>().emissionRate = max;
        effect1093_2.transform.localScale = new Vector3(0.0111111111f, 0.0111111111f, 0.0111111111f);
        target = baoZouRoleList[3].transform.FindChild("HeadPos").position;
        movePos = effect_da.transform.InverseTransformPoint(target);
        TweenPosition.Begin(effect1093_2, flyTime, movePos);


        yield return new WaitForSeconds(flyTime);
        GameObject effect_shi = new GameObject();
        HeadPos = baoZouRoleList[3].transform.FindChild("HeadPos");
        effect_shi.name = "shi";
        SetChildToParter(effect_shi, HeadPos.gameObject);
        effect_shi.transform.localPosition = new Vector3(0, 0.02f, 0);
        effect1093_1 = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1093_1", effect_shi.transform, Resource_Type.Resource_Effect, true);
        effect1093_1.GetComponent<EffectHandle>().play_time = effect1093_1_Time;
        GameObject effect1093_1_04 = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1093_1_04", effect_shi.transform, Resource_Type.Resource_Effect, true);
        // The fourth stage sends no effect1093_2, because no role follows role 3.
        effect1093_1.transform.localScale = new Vector3(0.0111111111f, 0.0111111111f, 0.0111111111f);

        yield return new WaitForSeconds(1f);
        Transform seat = MainScripts.GetScencRoot.transform.FindChild("Scene/seat/seat");
        GameObject effect1093_3 = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1093_3", seat, Resource_Type.Resource_Effect, true);
        // Offset relative to the seat transform. WanwanShow places effect1079_01 at the same
        // offset.
        effect1093_3.transform.transform.localPosition = new Vector3(-50f, 21, 18f);
        yield return new WaitForSeconds(0.5f);
        float effectMoveTime = 0.3f;
        // Each holder is still a child of its HeadPos, so the seat effect's world position is
        // converted into that parent's space as the tween target.
        TweenPosition.Begin(effect_bao, 0.3f, effect_bao.transform.parent.InverseTransformPoint(effect1093_3.transform.position));
        TweenPosition.Begin(effect_zou, 0.3f, effect_zou.transform.parent.InverseTransformPoint(effect1093_3.transform.position));
        TweenPosition.Begin(effect_da, 0.3f, effect_da.transform.parent.InverseTransformPoint(effect1093_3.transform.position));
        TweenPosition.Begin(effect_shi, 0.3f, effect_shi.transform.parent.InverseTransformPoint(effect1093_3.transform.position));
        // The destroy delay equals the 0.3 s tween time, so each holder disappears as it reaches
        // the seat, along with its child effects.
        Destroy(effect_bao, effectMoveTime);
        Destroy(effect_zou, effectMoveTime);
        Destroy(effect_da, effectMoveTime);
        Destroy(effect_shi, effectMoveTime);
        yield return new WaitForSeconds(0.7f);
        GameObject effect1070_3 = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1070_1_2", MainScripts.GetAnchor.transform, Resource_Type.Resource_Effect, true);
        GameObject effect1070_4 = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1070_1_2", MainScripts.GetAnchor.transform, Resource_Type.Resource_Effect, true);
        GameObject effect1070_5 = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1070_1_2", MainScripts.GetAnchor.transform, Resource_Type.Resource_Effect, true);
        GameObject effect1070_6 = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1070_1_2", MainScripts.GetAnchor.transform, Resource_Type.Resource_Effect, true);
        effect1070_3.GetComponent<EffectHandle>().Auto_Destroy = true;
        effect1070_4.GetComponent<EffectHandle>().Auto_Destroy = true;
        effect1070_5.GetComponent<EffectHandle>().Auto_Destroy = true;
        effect1070_6.GetComponent<EffectHandle>().Auto_Destroy = true;
        // Maps the seat effect from the scene camera's screen position to a world point under the
        // UI camera, with z 0. The UI effects then start where the seat effect appears on screen.
        Vector3 pos = camera.WorldToScreenPoint(effect1093_3.transform.position);
        Vector3 uiScreen_WorldPos = uiCamera.ScreenToWorldPoint(new Vector3(pos.x, pos.y, 0f));
        effect1070_3.transform.position = uiScreen_WorldPos;
        effect1070_4.transform.position = uiScreen_WorldPos;
        effect1070_5.transform.position = uiScreen_WorldPos;
        effect1070_6.transform.position = uiScreen_WorldPos;
        // This path reads the non-PvP top bar. The four targets are AllValue0, AllValue1,
        // AllValue2 and AllValue4, which correspond to freshMakeGameValue indexes 0 to 3 below.
        Transform m_makeGameTopBar = MainScripts.GetAnchor.GetComponent<MakeGameTopBarHandle>().m_makeGameTopBar.transform;
        Transform Value0 = m_makeGameTopBar.FindChild("AllValue0/Icon/desTxt");
        Transform Value1 = m_makeGameTopBar.FindChild("AllValue1/Icon/desTxt");
        Transform Value2 = m_makeGameTopBar.FindChild("AllValue2/Icon/desTxt");
        Transform Value3 = m_makeGameTopBar.FindChild("AllValue4/Icon/desTxt");
        uiScreen_WorldPos = MainScripts.GetAnchor.transform.InverseTransformPoint(Value0.position);
        TweenPosition.Begin(effect1070_3, 0.3f, uiScreen_WorldPos);
        uiScreen_WorldPos = MainScripts.GetAnchor.transform.InverseTransformPoint(Value1.position);
        TweenPosition.Begin(effect1070_4, 0.3f, uiScreen_WorldPos);
        uiScreen_WorldPos = MainScripts.GetAnchor.transform.InverseTransformPoint(Value2.position);
        TweenPosition.Begin(effect1070_5, 0.3f, uiScreen_WorldPos);
        uiScreen_WorldPos = MainScripts.GetAnchor.transform.InverseTransformPoint(Value3.position);
        TweenPosition.Begin(effect1070_6, 0.3f, uiScreen_WorldPos);
        yield return new WaitForSeconds(0.3f);
        string panStr = MainScripts.GetDataBase.incident[58].m_parameter2;
        // Each of the four stats gets company level × 10, so level 4 gives +40 on each.
        int vaule = MainScripts.playDataManage.company.companyInfo.m_CompanyLevel*10;
        GameObject upAblity = Resources.Load("Windows/Skill/upAblity") as GameObject;
        // On this path the rising numbers come from StaffSkillHandle, not PvpSkillHandle.
        MainScripts.GetAnchor.GetComponent<StaffSkillHandle>().LoadUpAblity(upAblity, Value0, vaule);
        MainScripts.GetAnchor.GetComponent<StaffSkillHandle>().LoadUpAblity(upAblity, Value1, vaule);
        MainScripts.GetAnchor.GetComponent<StaffSkillHandle>().LoadUpAblity(upAblity, Value2, vaule);
        MainScripts.GetAnchor.GetComponent<StaffSkillHandle>().LoadUpAblity(upAblity, Value3, vaule);
        // The branch picks the top bar to update from the game type at this moment.
        if (CommonFunction.MakeGameType() == 1)
        {
            MainScripts.GetAnchor.GetComponent<MakeGameTopBarHandle>().freshMakeGameValue(0, vaule, true);
            MainScripts.GetAnchor.GetComponent<MakeGameTopBarHandle>().freshMakeGameValue(1, vaule, true);
            MainScripts.GetAnchor.GetComponent<MakeGameTopBarHandle>().freshMakeGameValue(2, vaule, true);
            MainScripts.GetAnchor.GetComponent<MakeGameTopBarHandle>().freshMakeGameValue(3, vaule, true);
        }
        else {
            MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().freshMakeGameValue(0, vaule, true);
            MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().freshMakeGameValue(1, vaule, true);
            MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().freshMakeGameValue(2, vaule, true);
            MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().freshMakeGameValue(3, vaule, true);
        }
    }
    /// <summary>
    /// Same setup as PlayBaoZouSkill, with the ID 81 bundles. The dictionary indexer throws if a
    /// chosen staff has no scene role.
    /// </summary>
    IEnumerator PlayWanWanSkill(List<int> staffList, incidentType incident)
    {
        yield return StartCoroutine(LoadWanWanEffect());
        MainScripts.musicManage.PlaySingleMusic("music1045");
        Dictionary<int, Role> sceneStaffList = MainScripts.playDataManage.company.sceneStaffList;
        wanwanRoleList = new List<Role>();
        for (int i = 0; i < staffList.Count; i++)
        {
            wanwanRoleList.Add(sceneStaffList[staffList[i]]);
        }
        yield return StartCoroutine(WanwanShow(incident));
    }
    /// <summary>
    /// Starts with effect1079_01 at the seat. For each of the four roles it places a holder (wan,
    /// mei, xiang, dao) on the head, sends an effect1079_02_1 beam from the seat to that head over
    /// flyTime, then adds effect1079_03_1 and one of _03_2 to _03_5 to the holder. After that the
    /// beams are destroyed, the holders fly back to the seat, effect1079_04 plays there, and a
    /// popup shows the gain. The gain is then applied according to incident.staffId.
    /// </summary>
    IEnumerator WanwanShow(incidentType incident)
    {
        Camera camera = MainScripts.GetScencRoot.GetComponent<ScencShow>().camera;
        Camera uiCamera = MainScripts.GetScencRoot.GetComponent<ScencShow>().UIcamera;
        // Used as both maxParticles and emissionRate of the star child in every beam.
        int max = 300;
        float flyTime = 0.25f;
        // play_time for each beam. Beams are also tracked in guangList and destroyed directly
        // after the last stage.
        float guangLeftTime = 2.5f;
        List<GameObject> guangList = new List<GameObject>();
        Transform seat = MainScripts.GetScencRoot.transform.FindChild("Scene/seat/seat");
        GameObject effect1079_01 = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1079_01", seat, Resource_Type.Resource_Effect, true);
        effect1079_01.transform.transform.localPosition = new Vector3(-50f, 21, 18f);
        yield return new WaitForSeconds(0.3f);

        Transform HeadPos = wanwanRoleList[0].transform.FindChild("HeadPos");
        GameObject effect_wan = new GameObject();
        effect_wan.name = "wan";
        SetChildToParter(effect_wan, HeadPos.gameObject);
        effect_wan.transform.localPosition = new Vector3(0, 0.02f, 0);
        // The beam is created under the seat effect so that it starts at the seat.
        GameObject effect1079_02_1 = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1079_02_1", effect1079_01.transform, Resource_Type.Resource_Effect, true);
        effect1079_02_1.transform.localScale = new Vector3(0.0111111111f, 0.0111111111f, 0.0111111111f);
        effect1079_02_1.transform.FindChild("79_star_02_1/93_star05").GetComponent<ParticleSystem>().maxParticles = max;
        effect1079_02_1.transform.FindChild("79_star_02_1/93_star05").GetComponent<ParticleSystem>().emissionRate = max;
        // Setting transform.parent keeps the world position, so the beam stays at the seat while
        // becoming a child of HeadPos, then tweens toward the head.
        effect1079_02_1.transform.parent = HeadPos;
        effect1079_02_1.GetComponent<EffectHandle>().play_time = guangLeftTime;
        guangList.Add(effect1079_02_1);

        Vector3 target = HeadPos.position;
        Vector3 movePos = effect_wan.transform.InverseTransformPoint(target);
        TweenPosition.Begin(effect1079_02_1, flyTime, movePos);

        yield return new WaitForSeconds(flyTime);

        // Added to the holder once the beam has arrived. _03_1 is added for every role, and _03_2
        // to _03_5 differ per role.
        GameObject effect1079_03_2 = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1079_03_2", effect_wan.transform, Resource_Type.Resource_Effect, true);
        GameObject effect1079_03_1 = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1079_03_1", effect_wan.transform, Resource_Type.Resource_Effect, true);

        HeadPos = wanwanRoleList[1].transform.FindChild("HeadPos");
        GameObject effect_mei = new GameObject();
        effect_mei.name = "mei";
        SetChildToParter(effect_mei, HeadPos.gameObject);
        effect_mei.transform.localPosition = new Vector3(0, 0.02f, 0);
        effect1079_02_1 = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1079_02_1", effect1079_01.transform, Resource_Type.Resource_Effect, true);
        effect1079_02_1.transform.localScale = new Vector3(0.0111111111f, 0.0111111111f, 0.0111111111f);
        effect1079_02_1.transform.FindChild("79_star_02_1/93_star05").GetComponent<ParticleSystem>().maxParticles = max;
        effect1079_02_1.transform.FindChild("79_star_02_1/93_star05").GetComponent<ParticleSystem>().emissionRate = max;
        effect1079_02_1.transform.parent = HeadPos;
        effect1079_02_1.GetComponent<EffectHandle>().play_time = guangLeftTime;
        guangList.Add(effect1079_02_1);
        target = HeadPos.position;
        movePos = effect_mei.transform.InverseTransformPoint(target);
        TweenPosition.Begin(effect1079_02_1, flyTime, movePos);

        yield return new WaitForSeconds(flyTime);

        GameObject effect1079_03_3 = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1079_03_3", effect_mei.transform, Resource_Type.Resource_Effect, true);
        effect1079_03_1 = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1079_03_1", effect_mei.transform, Resource_Type.Resource_Effect, true);


        HeadPos = wanwanRoleList[2].transform.FindChild("HeadPos");
        GameObject effect_xiang = new GameObject();
        effect_xiang.name = "xiang";
        SetChildToParter(effect_xiang, HeadPos.gameObject);
        effect_xiang.transform.localPosition = new Vector3(0, 0.02f, 0);
        effect1079_02_1 = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1079_02_1", effect1079_01.transform, Resource_Type.Resource_Effect, true);
        effect1079_02_1.transform.localScale = new Vector3(0.0111111111f, 0.0111111111f, 0.0111111111f);
        effect1079_02_1.transform.FindChild("79_star_02_1/93_star05").GetComponent<ParticleSystem>().maxParticles = max;
        effect1079_02_1.transform.FindChild("79_star_02_1/93_star05").GetComponent<ParticleSystem>().emissionRate = max;
        effect1079_02_1.transform.parent = HeadPos;
        effect1079_02_1.GetComponent<EffectHandle>().play_time = guangLeftTime;
        guangList.Add(effect1079_02_1);
        target = HeadPos.position;
        movePos = effect_xiang.transform.InverseTransformPoint(target);
        TweenPosition.Begin(effect1079_02_1, flyTime, movePos);

        yield return new WaitForSeconds(flyTime);

        GameObject effect1079_03_4 = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1079_03_4", effect_xiang.transform, Resource_Type.Resource_Effect, true);
        effect1079_03_1 = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1079_03_1", effect_xiang.transform, Resource_Type.Resource_Effect, true);
        HeadPos = wanwanRoleList[3].transform.FindChild("HeadPos");
        GameObject effect_dao = new GameObject();
        effect_dao.name = "dao";
        SetChildToParter(effect_dao, HeadPos.gameObject);
        effect_dao.transform.localPosition = new Vector3(0, 0.02f, 0);
        effect1079_02_1 = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1079_02_1", effect1079_01.transform, Resource_Type.Resource_Effect, true);
        effect1079_02_1.transform.localScale = new Vector3(0.0111111111f, 0.0111111111f, 0.0111111111f);
        effect1079_02_1.transform.FindChild("79_star_02_1/93_star05").GetComponent<ParticleSystem>().maxParticles = max;
        effect1079_02_1.transform.FindChild("79_star_02_1/93_star05").GetComponent<ParticleSystem>().emissionRate = max;
        effect1079_02_1.transform.parent = HeadPos;
        effect1079_02_1.GetComponent<EffectHandle>().play_time = guangLeftTime;
        guangList.Add(effect1079_02_1);
        target = HeadPos.position;
        movePos = effect_dao.transform.InverseTransformPoint(target);
        TweenPosition.Begin(effect1079_02_1, flyTime, movePos);

        yield return new WaitForSeconds(flyTime);

        GameObject effect1079_03_5 = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1079_03_5", effect_dao.transform, Resource_Type.Resource_Effect, true);
        effect1079_03_1 = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1079_03_1", effect_dao.transform, Resource_Type.Resource_Effect, true);

        // Lets the last role's effects play for 0.8 s before the beams are removed.
        yield return new WaitForSeconds(0.8f);
        for (int i = 0; i < guangList.Count; i++)
        {
            Destroy(guangList[i]);
        }
        float effectMoveTime = 0.4f;
        // The holders are children of their HeadPos, so the seat effect's position is converted
        // into each parent's space before tweening back.
        TweenPosition.Begin(effect_wan, effectMoveTime, effect_wan.transform.parent.InverseTransformPoint(effect1079_01.transform.position));
        TweenPosition.Begin(effect_mei, effectMoveTime, effect_mei.transform.parent.InverseTransformPoint(effect1079_01.transform.position));
        TweenPosition.Begin(effect_xiang, effectMoveTime, effect_xiang.transform.parent.InverseTransformPoint(effect1079_01.transform.position));
        TweenPosition.Begin(effect_dao, effectMoveTime, effect_dao.transform.parent.InverseTransformPoint(effect1079_01.transform.position));


        // Waits for the 0.4 s return tween; the holders and their child effects are destroyed only
        // after they arrive.
        yield return new WaitForSeconds(effectMoveTime);
        Destroy(effect_wan);
        Destroy(effect_mei);
        Destroy(effect_xiang);
        Destroy(effect_dao);

        GameObject effect1079_04 = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1079_04", effect1079_01.transform, Resource_Type.Resource_Effect, true);
        // Same scene-to-UI mapping as baozouShow: the popup appears over the seat effect's screen
        // position.
        Vector3 pos = camera.WorldToScreenPoint(effect1079_01.transform.position);
        Vector3 uiScreen_WorldPos = uiCamera.ScreenToWorldPoint(new Vector3(pos.x, pos.y, 0f));
        int vaule = incident.vaule;
        Transform mainPanel = MainScripts.GetAnchor.GetComponent<MainViewHandle>().m_mainPane.transform;
        Transform targetTran = null;
        string iconName = string.Empty;
        
        // Picks the popup icon for staffId 1 to 8. Any other staffId leaves iconName empty, and
        // the second switch changes nothing for it.
        switch (incident.staffId)
        {
            case 1:
                iconName = "icon1124";
                break;
            case 2:
                iconName = "icon1125";
                break;
            case 3:
                iconName = "icon1126";
                break;
            case 4:
                iconName = "icon1127";
                break;
            case 5:
                iconName = "icon1129";
                break;
            case 6:
                iconName = "icon9021";
                break;
            case 7:
                iconName = "icon1132";
                break;
            case 8:
                iconName = "icon1128";
                break;
        }
        yield return new WaitForSeconds(1f);

        GameObject ScenShow = Resources.Load("Windows/Skill/ScenShow") as GameObject;
        // The popup is parented to the anchor, set to the mapped world position, and reset to unit
        // scale. It shows the icon and "+" followed by the value, so vaule 25 reads "+25".
        GameObject Item = GameObject.Instantiate(ScenShow) as GameObject;
        Item.transform.parent = MainScripts.GetAnchor.transform;
        Item.transform.position = uiScreen_WorldPos;
        Item.transform.localScale = Vector3.one;
        Item.transform.FindChild("ScenShow/icon").GetComponent<UISprite>().spriteName = iconName;
        Item.transform.FindChild("ScenShow/value").GetComponent<UILabel>().text = "+"+vaule;

        // The popup stays for 1 s and the value is applied only after it is destroyed.
        yield return new WaitForSeconds(1f);
        Destroy(Item);
        // staffId 1 to 4 adds to top-bar stats 0 to 3, 5 and 7 refresh the resource display, 6
        // changes nothing here, and 8 adds to the bug count. This path always uses
        // MakeGameTopBarHandle.
        switch (incident.staffId)
        {
            case 1:
                MainScripts.GetAnchor.GetComponent<MakeGameTopBarHandle>().freshMakeGameValue(0, vaule, true);
                break;
            case 2:
                MainScripts.GetAnchor.GetComponent<MakeGameTopBarHandle>().freshMakeGameValue(1, vaule, true);
                break;
            case 3:
                MainScripts.GetAnchor.GetComponent<MakeGameTopBarHandle>().freshMakeGameValue(2, vaule, true);
                break;
            case 4:
                MainScripts.GetAnchor.GetComponent<MakeGameTopBarHandle>().freshMakeGameValue(3, vaule, true);
                break;
            case 5:
                MainScripts.GetAnchor.GetComponent<MainViewHandle>().UpdateResource_AnyTime();
                break;
            case 6:
                break;
            case 7:
                MainScripts.GetAnchor.GetComponent<MainViewHandle>().UpdateResource_AnyTime();
                break;
            case 8:
                MainScripts.GetAnchor.GetComponent<MakeGameTopBarHandle>().AddBugHandle(vaule);
                break;

        }
        // A final 0.5 s pause before control returns to the StartPlayTeamSkill loop and the next
        // incident starts.
        yield return new WaitForSeconds(0.5f);

    }
    /// <summary>
    /// Attaches child under parter with zero local position and unit scale. Callers then set their
    /// own local offset, such as 0.02 above HeadPos.
    /// </summary>
    void SetChildToParter(GameObject child, GameObject parter)
    {
        child.transform.parent = parter.transform;
        child.transform.localPosition = Vector3.zero;
        child.transform.localScale = Vector3.one;
    }
}
