/*
 * Drives staff roles in the office scene: pairing roles for talks, moving them into and out of the
 * scene, work-state animations and effects, and commands applied to every role on stage. Two
 * dictionaries keyed by staff serial id are shared: the company's sceneStaffList for roles on
 * stage and outSenceList for roles that left through OutScene, which EnterSecne reuses instead of
 * building new ones. outSenceList is created in Start, so OutScene and EnterSecne need Start to
 * have run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class StaffActionEvent : MonoBehaviour
{
    /// <summary>
    /// Roles that left the scene, kept so they can re-enter without being rebuilt.
    /// </summary>
    public Dictionary<int, Role> outSenceList;
    public Role role1;
    public Role role2;

    void Start()
    {
        outSenceList = new Dictionary<int, Role>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    //添加对话事件 让单个员工去对话在场员工中随机选择一个对话
    public void GoToTalkAction(int staffId)
    {
        // Candidates exclude the initiator, Boss staff and roles already walking to talk, waiting
        // to talk, entering a seat or leaving. The initiator itself must be in sceneStaffList,
        // since it is looked up there by id.
        Dictionary<int, Role> allStaffRole = MainScripts.playDataManage.company.sceneStaffList;

        Role targetRole = null;
        List<int> canTalkStaffIds = new List<int>();
        foreach (Role staffRole in allStaffRole.Values)
        {
            if (staffRole.staff.m_SerialId != staffId
             && staffRole.m_actionState != RoleActionState.GoToTalk
             && staffRole.m_actionState != RoleActionState.EnterToSeat
             && staffRole.m_actionState != RoleActionState.OutToScene
                && staffRole.m_actionState != RoleActionState.WaitTalk
             && staffRole.staff.staffType != StaffType.Boss)
            {
                canTalkStaffIds.Add(staffRole.staff.m_SerialId);

            }
        }
        if (canTalkStaffIds.Count <= 0)
        {
            Debug.LogError("找不到目标去对话");
            return;
        }
        // Random.Range with int arguments excludes the upper bound, so every index in the list can
        // be chosen.
        int targetId = canTalkStaffIds[UnityEngine.Random.Range(0, canTalkStaffIds.Count)];
        targetRole = allStaffRole[targetId];
        GoToTalk(allStaffRole[staffId], targetRole);
  
    }

    /// <summary>
    /// Marks the pair first so GoToTalkAction will not pick either for another talk, then sends
    /// staff1 to a point 8 units from staff2's parent position, along staff2's facing turned 90
    /// degrees about the vertical axis. With staff2 unrotated, forward (0, 0, 1) becomes (1, 0, 0),
    /// giving an offset of (8, 0, 0).
    /// </summary>
    public void GoToTalk(Role staff1 ,Role staff2)
    {
        staff1.SetActionState(RoleActionState.GoToTalk);
        staff1.TalkTarget = staff2;
        staff2.SetActionState(RoleActionState.WaitTalk);
        Vector3 targetPos = staff2.transform.parent.position;
        Quaternion rotation = (Quaternion.Euler(0, 90, 0) * staff2.transform.rotation);
        Vector3 newPos = rotation * Vector3.forward * 8;
        targetPos += newPos;
        staff1.GoToPos(targetPos, RoleActionState.GoToTalk);
    }

    /// <summary>
    /// Coroutine form of a talk: walks staff1 to 4 units from staff2 itself, shows a speech bubble,
    /// plays staff2's act1008 and waits its clip length, then returns both roles to state None and
    /// staff1 to leisure.
    /// </summary>
    IEnumerator IeGoToTalk(Role staff1, Role staff2)
    {
        staff1.SetActionState(RoleActionState.GoToTalk);
        staff2.SetActionState(RoleActionState.WaitTalk);
        Vector3 targetPos = staff2.transform.position;
        Quaternion rotation = (Quaternion.Euler(0, 90, 0) * staff2.transform.rotation);
        Vector3 newPos = rotation * Vector3.forward * 4;
        targetPos += newPos;
        staff1.GoToPos(targetPos, RoleActionState.GoToTalk);
        StartCoroutine(MainScripts.GetAnchor.GetComponent<RoleTalk>().ShowTalk(staff1.transform.FindChild("pointPos").position, "请你吃只蕉", 1.5f,0));
        if (staff2 != null)
        {
            staff1.transform.LookAt(staff2.transform);
            staff1.Play("act1001", WrapMode.Loop, 1f);
            float talkTime = staff2.m_Animation["act1008"].length;
            staff2.Play("act1008", WrapMode.Once, 1f);
            yield return new WaitForSeconds(talkTime);
        }
        if (staff2 != null)
        {
            staff2.Play("act1004", WrapMode.Loop, 1f);
            staff2.SetActionState(RoleActionState.None);
        }
        staff1.Play("act1002", WrapMode.Loop, 1.5f);
        if (staff1.GetComponent<UnityEngine.NavMeshAgent>() != null)
        {
            
            staff1.GetComponent<UnityEngine.NavMeshAgent>().Stop();
        }

        staff1.transform.localEulerAngles = Vector3.zero;

        staff1.Play("act1004", WrapMode.Loop, 1f);
        staff1.StartLeisure();
        staff1.SetActionState(RoleActionState.None);
    }

    /// <summary>
    /// Brings a staff member to its seat, found by name from type value and entry position: type 2
    /// with enterPos 5 looks for seat2_5. A role from outSenceList is moved back into
    /// sceneStaffList and reparented to that seat; otherwise the company builds a new one. The role
    /// then walks to its parent's position, which is also stored as m_initialPos for EnterToScene.
    /// </summary>
    public void EnterSecne(int staffId)
    {
        Staff staffData = MainScripts.playDataManage.company.staffList[staffId];
        Dictionary<int, Role> sceneStaffList = MainScripts.playDataManage.company.sceneStaffList;
        Role role = null;
        Transform seats = ((Transform)MainScripts.GetScencRoot.transform.FindChild("Scene/seat/seat"));
        Transform seat = seats.FindChild("seat" + (int)staffData.staffType + "_" + staffData.enterPos);
        if (outSenceList.ContainsKey(staffId))
        {
            role = outSenceList[staffId];
            // Dictionary.Add throws if the id is already on stage, so a role must not be in the
            // scene list and outSenceList at once.
            MainScripts.playDataManage.company.sceneStaffList.Add(staffId, role);
            outSenceList.Remove(staffId);
            if (role == null)
            {
                Debug.LogError("role == null");
                return;
            }
            if (seat == null)
            {
                Debug.LogError("seat" + (int)role.staff.staffType + "_" + role.staff.enterPos);
            }
            role.transform.parent = seat;
        }
        else
        {
            role = MainScripts.playDataManage.company.AddSceneStaffRole(staffId);
        }

        if (role == null)
        {
            Debug.LogError("role == null");
            return;
        }

        if (role.transform.parent == null)
        {
            Debug.LogError("role.transform.parent");
        }
        Vector3 staffGoPos = role.transform.parent.position;
        Debug.Log("EnterToScene");
        role.GoToPos(staffGoPos);
        //修改状态
        role.m_initialPos = staffGoPos;
        role.SetActionState(RoleActionState.EnterToSeat);
    }

    //入职
    public void EnterToScene(Role role)
    {
        // Walks to m_initialPos, so EnterSecne has to have stored it first.
        Vector3 staffGoPos = role.transform.parent.position;
        Debug.Log("EnterToScene");
        role.GoToPos(role.m_initialPos);
        //修改状态
        role.SetActionState(RoleActionState.EnterToSeat);
    }

    //离开场景
    public void OutScene(int staffId)
    {
        // An unknown id only logs. Otherwise the role starts leaving and moves from sceneStaffList
        // to outSenceList; Add throws if the id is already there.
        Dictionary<int, Role> sceneStaffList = MainScripts.playDataManage.company.sceneStaffList;
        if (!sceneStaffList.ContainsKey(staffId))
        {
            Debug.LogError("找不到该员工" + staffId);
            return;
        }

        Role role = sceneStaffList[staffId];
        //移动员工 
        role.GoOutScence();
        //修改员工状态
        outSenceList.Add(staffId, role);
        sceneStaffList.Remove(staffId);
    }

    public IEnumerator StaffTalkMyself(GameObject roleObj)
    {
        Role role = roleObj.GetComponent<Role>();
        // Int Random.Range excludes the maximum, so ids 80001 to 80023 are drawn; each has to
        // exist in the talk table.
        int talkId = UnityEngine.Random.Range(80001, 80024);
        BaseTalkTemplate talk = MainScripts.GetDataBase.talk[talkId];
        MainScripts.GetAnchor.GetComponent<RoleTalk>().ShowTalk(role, talk.m_ask, 2.5f);
        // A second line is shown only for talks with a non-empty answer, 3 seconds after the
        // first, once the 2.5-second bubble has ended.
        if (!talk.m_answer.Equals(string.Empty))
        {
            yield return new WaitForSeconds(3);
            MainScripts.GetAnchor.GetComponent<RoleTalk>().ShowTalk(role, talk.m_answer, 2.5f);
        }
    }

    //员工的状态为消沉的效果
    public IEnumerator StaffDownturnWork(Role role,bool isInScene = true)
    {
        // Sets work state 1 and attaches an effect under the role's pointPos child; without that
        // child it stops after the animation and state change. The bundle download is yielded so
        // the effect is instantiated only after it completes, with a different effect and
        // transform for roles outside the scene.
        role.Play("act1003", WrapMode.Once, 1f);
        role.staff.SetWorkState(1);
        Transform heighAllObj = role.transform.FindChild("pointPos");
        if (heighAllObj == null)
        {
            yield break;
        }
        if (isInScene)
        {
            yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", "effect1054", Resource_Type.Resource_Effect));
            GameObject effect = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1054", heighAllObj, Resource_Type.Resource_Effect);
            effect.transform.localPosition = new Vector3(0, -0.04f, 0.06f);
            effect.transform.localScale = new Vector3(0.01111111f, 0.01111111f, 0.01111111f);
        }
        else {
            yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", "effect1054_2", Resource_Type.Resource_Effect));
            GameObject effect = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1054_2", heighAllObj, Resource_Type.Resource_Effect);
            effect.transform.localPosition = new Vector3(0, 0, 0);
            effect.transform.localEulerAngles = new Vector3(2.171562f,201.4518f,1.872748f);
            effect.transform.localScale = new Vector3(0.001428571f, 0.001428571f, 0.001428571f);
        }

    }

    public void StaffGoodWork(Role role)
    {
       // Enlarges to 1.2 times the standard model size and sets work state 2; ReplyStaffModel
       // restores the size.
       role.transform.localScale = role.MODELSTANDARDSIZE * 1.2f;
       role.staff.SetWorkState(2);
        MainScripts.musicManage.PlaySingleMusic("music1007");
    }

    public void ReplyStaffModel()
    {
        // Resets every on-stage role's work state and scale, undoing StaffGoodWork.
        Dictionary<int, Role> sceneStaffList = MainScripts.playDataManage.company.sceneStaffList;
        foreach (Role role in sceneStaffList.Values)
        {
            role.recoverWorkState();
            role.transform.localScale = role.MODELSTANDARDSIZE;
        }
    }

    public void AllStaffGoToWork()
    {
        // Only roles whose staff state is 1 are sent to work.
        Dictionary<int, Role> sceneStaffList = MainScripts.playDataManage.company.sceneStaffList;
        foreach (Role role in sceneStaffList.Values)
        {
            if (role.staff.state ==1)
            {
                role.StartWork();
            }
        }
    }

    public void AllStaffGoToSeat()
    {
        Dictionary<int, Role> sceneStaffList = MainScripts.playDataManage.company.sceneStaffList;
        foreach (Role role in sceneStaffList.Values)
        {
            if (role.staff.state == 1)
            {
                role.GoToSeat();
            }
        }
    }

    public void AllStaffStopWork() {
        // Sends every on-stage role to leisure and destroys all children of pointPos, which
        // removes effects attached by StaffDownturnWork. Unity defers Destroy to the end of the
        // frame, so the loop over the children is not disturbed.
        Dictionary<int, Role> sceneStaffList = MainScripts.playDataManage.company.sceneStaffList;
        foreach (Role role in sceneStaffList.Values)
        {
            role.StartLeisure();
            Transform heighAllObj = role.transform.FindChild("pointPos");
            if (heighAllObj != null)
            {
                foreach (Transform effect in heighAllObj.transform)
                {
                    Destroy(effect.gameObject);
                }
            }
          
        }
    }
}
