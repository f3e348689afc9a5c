/*
 * Drives one staff member's body in the scene: it plays named animation clips, walks the character
 * through MineBotAI pathfinding to its seat, the door or another point, and acts on arrival.
 * SetDate binds a Staff and records the seat position; for non-boss staff it also starts an idle
 * loop that every 10 to 19 seconds may play a random action or request a talk. A walk goes from
 * GoToPos, which sets m_actionState and m_moveTarget, into the Move polling coroutine. On reaching
 * the target, Move calls ArraveTargetHandle, which branches on that state. Two roles linked
 * through TalkTarget can then run a talk, fight or ram exchange before this one walks back.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Pathfinding;

public class ScenceObject : MonoBehaviour
{
    public Vector3 MODELSTANDARDSIZE = new Vector3(90f, 90f, 90f);

    public Staff staff = null;
    public Animation m_Animation = null;

    protected string m_sName = null;

    /// <summary>
    /// Seat position the role returns to, compared with the world position using a 2-unit
    /// tolerance. Start stores the local position, SetDate the world position and SetDateOther the
    /// parent's world position, and the later call wins.
    /// </summary>
    public Vector3 m_initialPos;

    public RoleType m_type;
    public int m_nJob = 0;
    public RoleState m_state = RoleState.none;
    public int m_level;
    /// <summary>
    /// Name of the last clip requested through Play, starting as the idle clip.
    /// </summary>
    public string m_sCurState = ActionIndex.m_wait;
    protected Vector3 m_waterPos = new Vector3(-1.5f, 0.15f, 1);
    public string m_ModePath;
    /// <summary>
    /// Destination read by Move on every tick, so a new GoToPos during a walk retargets the Move
    /// loop that is already running.
    /// </summary>
    public Vector3 m_moveTarget;
    /// <summary>
    /// Purpose of the current walk. ArraveTargetHandle branches on it at arrival, and
    /// StartLeisurePlay postpones its rounds while it is a talk, seat or exit state.
    /// </summary>
    public RoleActionState m_actionState = RoleActionState.None;
    /// <summary>
    /// True while a Move coroutine is polling. GoToPos starts a new Move only when this is false,
    /// and StartLeisurePlay ends its loop when it is true.
    /// </summary>
    public bool isMoving = false;
    /// <summary>
    /// Partner in a talk, fight or ram exchange; set to null at the end of each exchange.
    /// </summary>
    public Role TalkTarget = null;
    /// <summary>
    /// Keeps the Move loop running; cleared on arrival and when StartWork or GoToSeat snap the role
    /// onto its seat.
    /// </summary>
    bool moveFlag = false;

    /// <summary>
    /// Position at the previous 0.2-second Move tick, used to spot a role that has not moved at
    /// all.
    /// </summary>
    Vector3 recordPos = Vector3.zero;
    /// <summary>
    /// MineBotAI speeds: MOVE_FAST for GoToBossSuperAdd walks, MOVE_Incident for GoToBossIncident
    /// walks, and MOVE_DEFALE restored by some arrival branches.
    /// </summary>
    float MOVE_FAST = 80;
    float MOVE_DEFALE = 12;
    float MOVE_Incident = 35;

    /// <summary>
    /// Start time and start position of the current 4-second window in Move; too little progress
    /// within the window teleports the role to the target.
    /// </summary>
    float recordMoveTime = 0f;
    Vector3 recorePos;

    void Start()
    {
        m_Animation = transform.GetComponent<Animation>();
        m_initialPos = transform.localPosition;

        isMoving = false;
    }

    void Update()
    {

    }

    /// <summary>
    /// Binds a Staff, marks the role idle and records its world position as the seat. Boss staff
    /// get no idle loop.
    /// </summary>
    public void SetDate(Staff staff, RoleType m_type)
    {
        GetComponent<Role>().StaffId = staff.m_SerialId;
        this.staff = staff;
        this.m_type = m_type;

        m_state = RoleState.leisure;
        m_Animation = transform.GetComponent<Animation>();
        m_initialPos = transform.position;

        if (staff.staffType != StaffType.Boss)
        {
            // Started by name so that StopCoroutine("StartLeisurePlay") can stop it, because
            // Unity's string StopCoroutine only stops coroutines started through the string
            // overload.
            StartCoroutine("StartLeisurePlay");
        }
    }

    /// <summary>
    /// Only caches the Animation and takes the parent's position as the seat; no staff is bound and
    /// no idle loop starts.
    /// </summary>
    public void SetDateOther()
    {
        m_Animation = transform.GetComponent<Animation>();
        m_initialPos = transform.parent.position;
    }

    /// <summary>
    /// Builds a standalone Staff from a template so that code reading staff type, grade and serial
    /// id works; no seat and no idle loop are set up.
    /// </summary>
    public void SetPvPDate(BaseStaffTemplate staffTemplate, int m_SerialId = 0)
    {
        staff = new Staff();
        staff.m_SerialId = m_SerialId;
        staff.staffTemplate = staffTemplate;
        staff.staffType = (StaffType)staffTemplate.m_type;
        staff.grade = staffTemplate.m_grade;
        m_Animation = transform.GetComponent<Animation>();
    }

    /// <summary>
    /// Idle loop: each round waits, checks that it is still wanted, plays at most one random
    /// action, then starts a fresh round of itself.
    /// </summary>
    private IEnumerator StartLeisurePlay()
    {
        if (staff.staffType == StaffType.Boss)
        {
            yield break;
        }

        // The int overload of Random.Range excludes its upper bound, so the wait is a whole number
        // of seconds from 10 to 19.
        float ranTime = UnityEngine.Random.Range(10, 20);
        yield return new WaitForSeconds(ranTime);

        if (m_state != RoleState.leisure)
        {
            Debug.LogError("该员工不在空闲状态");
            yield break;
        }

        // During a talk or a walk to the seat or door, the round is skipped but a new round is
        // scheduled, so idling resumes afterwards.
        if (m_actionState == RoleActionState.WaitTalk || m_actionState == RoleActionState.GoToTalk || m_actionState == RoleActionState.EnterToSeat || m_actionState == RoleActionState.OutToScene)
        {
            StartCoroutine("StartLeisurePlay");
            Debug.LogWarning("该员工不在等待对话");
            yield break;
        }

        // While walking, the loop ends without rescheduling. The EnterToSeat and return-from-boss
        // arrival branches start it again if the role is still idle.
        if (isMoving)
        {
            StopCoroutine("StartLeisurePlay");
            Debug.LogWarning("正在移动");
            yield break;
        }

        // Roll in [0, 2]: (0, 0.05] requests a talk, (0.1, 0.2] talks to itself, (0.2, 0.6] looks
        // around, (0.6, 0.9] feels sleepy, (0.9, 1] tumbles. Any other roll, such as 0.07 or 1.4,
        // plays nothing and only reschedules.
        float ranAction = UnityEngine.Random.Range(0.0f, 2.0f);

        if (0f < ranAction && ranAction <= 0.05f)
        {
            // The talk request ends the loop; it starts again after the role is back on its seat.
            MainScripts.GetAnchor.GetComponent<StaffActionEvent>().GoToTalkAction(staff.m_SerialId);
            StopCoroutine("StartLeisurePlay");
            yield break;
        }
        else if (0.1f < ranAction && ranAction <= 0.2f)
        {
            StartCoroutine(MainScripts.GetAnchor.GetComponent<StaffActionEvent>().StaffTalkMyself(this.gameObject));
            // Gives the self-talk three seconds before the work loop resumes.
            yield return new WaitForSeconds(3f);
            Play(ActionIndex.m_work, WrapMode.Loop);
        }
        else if (0.2f < ranAction && ranAction <= 0.6f)
        {
            Play(ActionIndex.m_lookAround, WrapMode.Once);
            // One-shot clips are waited out for their full length before switching back to the
            // looping work clip.
            float time = m_Animation[ActionIndex.m_lookAround].length;
            yield return new WaitForSeconds(time);
            Play(ActionIndex.m_work, WrapMode.Loop);
        }
        else if (0.6f < ranAction && ranAction <= 0.9f)
        {
            Play(ActionIndex.m_feelSleepy, WrapMode.Once);
            float time = m_Animation[ActionIndex.m_feelSleepy].length;
            yield return new WaitForSeconds(time);
            Play(ActionIndex.m_work, WrapMode.Loop);
        }
        else if (0.9f < ranAction && ranAction <= 1f)
        {
            Play(ActionIndex.m_Tumble, WrapMode.Once);
            float time = m_Animation[ActionIndex.m_Tumble].length;
            yield return new WaitForSeconds(time);
            Play(ActionIndex.m_work, WrapMode.Loop);
        }

        // Every branch that plays an action ends here and schedules the next round.
        StartCoroutine("StartLeisurePlay");
    }

    public void SetActionState(RoleActionState m_actionState)
    {
        this.m_actionState = m_actionState;
    }

    public void SetRoleState(RoleState m_state)
    {
        this.m_state = m_state;
    }

    /// <summary>
    /// Switches to working: walks back if more than 2 units from the seat, otherwise snaps into
    /// place. The EnterToSeat arrival of that walk does not restart the idle loop, because m_state
    /// is already worked.
    /// </summary>
    public void StartWork()
    {
        m_state = RoleState.worked;
        m_actionState = RoleActionState.None;

        if (Vector3.Distance(transform.position, m_initialPos) > 2)
        {
            Debug.LogWarning("GoToPos");
            GoToPos(m_initialPos, RoleActionState.EnterToSeat);
        }
        else
        {
            moveFlag = false;
            isMoving = false;
            // Halting the bot and clearing moveFlag makes any running Move loop stop after its
            // current pass.
            GetComponent<MineBotAI>().StopMove();
            SetActionState(RoleActionState.None);
            Play(ActionIndex.m_work, WrapMode.Loop);
            // Zero local position and rotation put the role exactly on its parent's origin, which
            // serves as the seated pose.
            transform.localPosition = Vector3.zero;
            transform.localEulerAngles = Vector3.zero;
        }

        staff.SetWorkState(0);
        // Stops every idle round that was started by name.
        StopCoroutine("StartLeisurePlay");
    }

    /// <summary>
    /// Same seat return as StartWork, but m_state, the idle loop and the staff work state are left
    /// untouched.
    /// </summary>
    public void GoToSeat()
    {
        if (Vector3.Distance(transform.position, m_initialPos) > 2)
        {
            GoToPos(m_initialPos, RoleActionState.EnterToSeat);
        }
        else
        {
            moveFlag = false;
            isMoving = false;
            GetComponent<MineBotAI>().StopMove();
            SetActionState(RoleActionState.None);
            Debug.LogWarning("GoToPos");
            Play(ActionIndex.m_work, WrapMode.Loop);
            transform.localPosition = Vector3.zero;
            transform.localEulerAngles = Vector3.zero;
        }
    }

    /// <summary>
    /// Uses the same 2-unit tolerance as StartWork and GoToSeat; for example, a role 1.8 units away
    /// counts as seated.
    /// </summary>
    public bool IsInSeat()
    {
        if (Vector3.Distance(transform.position, m_initialPos) <= 2)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Marks the role idle and starts the idle loop. A nonzero work state is first reset to 0 while
    /// the work clip plays.
    /// </summary>
    public void StartLeisure()
    {
        if (staff.workState != 0)
        {
            Play(ActionIndex.m_work, WrapMode.Loop);

            staff.SetWorkState(0);
        }
        m_state = RoleState.leisure;
        StartCoroutine("StartLeisurePlay");
    }

    /// <summary>
    /// Sets wrap mode and speed on the named clip, then plays it. m_sCurState takes the name even
    /// when the clip is not found, and m_Animation.Play is still called in that case.
    /// </summary>
    public void Play(string name, WrapMode wrap, float speed = 1)
    {
        if (m_Animation == null)
        {
            Debug.LogError(transform.name + ":play animation is null==" + name);
            return;
        }
        m_sCurState = name;
        if (m_Animation[name] != null)
        {
            m_Animation[name].wrapMode = wrap;
            m_Animation[name].speed = speed;
        }
        else
        {
            Debug.LogError("m_Animation[name]== null:" + name);
        }

        m_Animation.Play(name);
    }

    /// <summary>
    /// Starts or retargets a walk. It plays the walk clip, or the sad clip when leaving the scene,
    /// at 1.5 speed, asks MineBotAI for a path, and starts Move only if none is running.
    /// </summary>
    public void GoToPos(Vector3 pos)
    {
        string actionName = ActionIndex.m_walk;
        if (m_actionState == RoleActionState.OutToScene)
        {
            actionName = ActionIndex.m_Sad;
        }

        Play(actionName, WrapMode.Loop, 1.5f);

        m_moveTarget = pos;
        GetComponent<MineBotAI>().canMove = true;
        GetComponent<MineBotAI>().SearchPath(pos);

        if (!isMoving)
        {
            isMoving = true;
            StartCoroutine(Move());
        }
    }

    /// <summary>
    /// Sets the walk's purpose before walking, so GoToPos picks the matching clip and
    /// ArraveTargetHandle the matching branch. Only the two boss states change speed; any other
    /// state keeps the current speed.
    /// </summary>
    public void GoToPos(Vector3 pos, RoleActionState ActionState)
    {
        if (ActionState == RoleActionState.GoToBossSuperAdd)
        {
            SetMoveSpeed(MOVE_FAST);
        }
        else if (ActionState == RoleActionState.GoToBossIncident)
        {
            SetMoveSpeed(MOVE_Incident);
        }

        m_actionState = ActionState;
        GoToPos(pos);
    }

    public void SetMoveSpeed(float speed)
    {
        GetComponent<MineBotAI>().speed = speed;
    }

    /// <summary>
    /// Polls every 0.2 seconds. When the role is within 4 units of m_moveTarget, or
    /// MineBotAI.canMove is false, it stops the bot and runs ArraveTargetHandle.
    /// </summary>
    public IEnumerator Move()
    {
        recordMoveTime = Time.time;
        recorePos = transform.position;

        moveFlag = true;
        while (moveFlag)
        {
            yield return new WaitForSeconds(0.2f);
            Vector3 nowPos = transform.position;

            // Progress is measured in 4-second windows, and under 6 units moved teleports the
            // role. Example: at 4.2 s the role has moved 3 units, so it jumps to the target, and
            // the check below sees distance 0 and arrives in the same pass.
            if (Time.time - recordMoveTime > 4f)
            {
                if (Vector3.Distance(recorePos, transform.position) < 6)
                {
                    transform.position = m_moveTarget;

                    Debug.LogError("卡主太久了，直接到达目的地" + transform.position);
                }

                recorePos = transform.position;
                recordMoveTime = Time.time;
            }

            if (Vector3.Distance(transform.position, m_moveTarget) <= 4f || !GetComponent<MineBotAI>().canMove)
            {
                Debug.LogWarning("停止了");
                moveFlag = false;
                isMoving = false;
                GetComponent<MineBotAI>().StopMove();

                StartCoroutine(ArraveTargetHandle());
            }
            else
            {
                // A role that moved under 0.002 units since the previous tick is nudged along
                // world +z by Time.deltaTime × 10, about 0.17 units at 60 frames per second.
                if (Vector3.Distance(recordPos, nowPos) < 0.002f)
                {
                    Debug.Log("卡主了，向前移动");

                    transform.position += Vector3.forward * Time.deltaTime * 10;
                }
            }
            recordPos = nowPos;
        }
    }

    /// <summary>
    /// Clears isMoving and runs the arrival handler at once for the current m_actionState.
    /// </summary>
    public void MoveStopHandle()
    {
        Debug.LogWarning("停止了");
        isMoving = false;

        StartCoroutine(ArraveTargetHandle());
    }

    /// <summary>
    /// Sends the role to the door object under the scene root in the OutToScene state; on arrival
    /// it is removed and destroyed. GoToPos then replays the sad clip at 1.5 speed, replacing the
    /// speed-1 call here.
    /// </summary>
    public void GoOutScence()
    {
        Transform doorTrans = MainScripts.GetScencRoot.transform.FindChild("Scene/seat/seat/door");
        Play(ActionIndex.m_Sad, WrapMode.Loop, 1f);
        GoToPos(doorTrans.position, RoleActionState.OutToScene);
        StopCoroutine("StartLeisurePlay");
    }

    /// <summary>
    /// Runs an A* graph update over the region covered by the object's collider bounds.
    /// </summary>
    public void AddBounds(GameObject obj)
    {
        Bounds bounds = obj.GetComponent<Collider>().bounds;
        GraphUpdateObject guo = new GraphUpdateObject(bounds);
        AstarPath.active.UpdateGraphs(guo);
    }

    /// <summary>
    /// Same region update as AddBounds, through the overload that takes an extra 0 argument.
    /// </summary>
    public void RemoveBounds(GameObject obj)
    {
        Bounds bounds = obj.GetComponent<Collider>().bounds;
        GraphUpdateObject guo = new GraphUpdateObject(bounds);
        AstarPath.active.UpdateGraphs(guo, 0);
    }

    /// <summary>
    /// Acts on the purpose of the walk that just ended; states without a case, such as None or
    /// WaitTalk, do nothing.
    /// </summary>
    private IEnumerator ArraveTargetHandle()
    {
        switch (m_actionState)
        {
            case RoleActionState.EnterToSeat:
                m_actionState = RoleActionState.None;
                // Stopping first leaves at most the one loop started here, which is started only
                // if the role is idle.
                StopCoroutine("StartLeisurePlay");
                if (m_state == RoleState.leisure)
                {
                    StartCoroutine("StartLeisurePlay");
                }
                // Releases the talk partner, if one is still set, from its waiting state.
                if (TalkTarget != null)
                {
                    TalkTarget.SetActionState(RoleActionState.None);
                }
                // After a short wait the role is snapped onto the seated pose and the work clip
                // loops.
                yield return new WaitForSeconds(0.1f);
                transform.localPosition = Vector3.zero;
                transform.localEulerAngles = Vector3.zero;
                Play(ActionIndex.m_work, WrapMode.Loop);
                SetActionState(RoleActionState.None);
                break;
            case RoleActionState.ShopMarketEnter:
                m_actionState = RoleActionState.None;
                yield return new WaitForSeconds(0.1f);
                transform.localPosition = Vector3.zero;
                transform.localEulerAngles = Vector3.zero;
                Play(ActionIndex.m_work, WrapMode.Loop);
                SetActionState(RoleActionState.None);
                // Passes guide id 103106 to UIGuideHandle once the role is seated.
                MainScripts.GetAnchor.GetComponent<UIGuideHandle>().StartGuide(103106);
                break;
            case RoleActionState.OutToScene:
                Debug.LogWarning("RoleActionState.OutToScene:");
                // Removes the role from outSenceList and destroys its object.
                RemoveSceneStaff();

                if (TalkTarget != null)
                {
                    TalkTarget.SetActionState(RoleActionState.None);
                }

                SetActionState(RoleActionState.None);
                break;
            case RoleActionState.GoToTalk:
                Debug.LogWarning("RoleActionState.GoToTalk:");
                // Picks a talk, fight or ram exchange with TalkTarget.
                TalkActionHandle();

                break;
            case RoleActionState.GoToBossIncident:
                Debug.LogWarning(m_actionState);
                // Speed stays at MOVE_Incident; this branch does not reset it.
                StartCoroutine(MainScripts.GetAnchor.GetComponent<UIIncidentHandle>().OpenUpAbityPanel());

                break;
            case RoleActionState.GoToBossSuperAdd:
                Debug.LogWarning(m_actionState);
                StartCoroutine(MainScripts.GetAnchor.GetComponent<StaffSkillHandle>().OpenUpAbityPanel());

                // Restores the default speed after the MOVE_FAST walk.
                SetMoveSpeed(MOVE_DEFALE);
                break;
            // Works like EnterToSeat with a 0.5-second wait, then calls stopMakeGameTime(false)
            // and restores the default speed.
            case RoleActionState.ReturnToBossIncident:
                StopCoroutine("StartLeisurePlay");
                if (m_state == RoleState.leisure)
                {
                    StartCoroutine("StartLeisurePlay");
                }
                if (TalkTarget != null)
                {
                    TalkTarget.SetActionState(RoleActionState.None);
                }
                yield return new WaitForSeconds(.5f);
                transform.localPosition = Vector3.zero;
                transform.localEulerAngles = Vector3.zero;
                Play(ActionIndex.m_work, WrapMode.Loop);
                SetActionState(RoleActionState.None);
                Debug.LogError("stopMakeGameTime(false)由RoleActionState.ReturnToBossIncident:引起的。。。");
                MainScripts.GetAnchor.GetComponent<CreateGameEventHandle>().stopMakeGameTime(false);

                SetMoveSpeed(MOVE_DEFALE);

                break;
            // Same as ReturnToBossIncident, except that stopMakeGameTime is not called.
            case RoleActionState.ReturnToBossIncidentBySupper:
                StopCoroutine("StartLeisurePlay");
                if (m_state == RoleState.leisure)
                {
                    StartCoroutine("StartLeisurePlay");
                }
                if (TalkTarget != null)
                {
                    TalkTarget.SetActionState(RoleActionState.None);
                }
                yield return new WaitForSeconds(.5f);
                transform.localPosition = Vector3.zero;
                transform.localEulerAngles = Vector3.zero;
                Play(ActionIndex.m_work, WrapMode.Loop);
                SetActionState(RoleActionState.None);
                Debug.LogError("stopMakeGameTime(false)由RoleActionState.ReturnToBossIncidentBySupper:引起的。。。");

                SetMoveSpeed(MOVE_DEFALE);

                break;
        }
    }

    /// <summary>
    /// Drops the role's serial id from outSenceList if it is present, then destroys the object.
    /// </summary>
    public void RemoveSceneStaff()
    {
        Dictionary<int, Role> outSenceList = MainScripts.GetAnchor.GetComponent<StaffActionEvent>().outSenceList;
        if (outSenceList.ContainsKey(staff.m_SerialId))
        {
            outSenceList.Remove(staff.m_SerialId);
        }
        LoadingResourceType.DestoryObject(gameObject);
    }

    /// <summary>
    /// Shows the ask bubble. If the partner is waiting, this role faces it, waits 2 s, and the
    /// partner plays its sit-talk clip with the answer bubble. After 3 more seconds the partner
    /// returns to work and this role walks back to its seat.
    /// </summary>
    IEnumerator TalkHandle()
    {
        // Key built from both staff types: with type values 2 and 3 it is 2×10000 + 3×1000 + 1 =
        // 23001. TalkTarget must already be set, since its staff is read before the null checks
        // below.
        int talkId = (int)staff.staffType * 10000 + (int)TalkTarget.staff.staffType * 1000 + 1;
        BaseTalkTemplate talk = MainScripts.GetDataBase.talk[talkId];

        StartCoroutine(MainScripts.GetAnchor.GetComponent<RoleTalk>().ShowTalk(transform.FindChild("pointPos").position, talk.m_ask, 2));

        if (TalkTarget != null && TalkTarget.m_actionState == RoleActionState.WaitTalk)
        {
            transform.LookAt(TalkTarget.transform);
            Play(ActionIndex.m_wait, WrapMode.Loop);

            float talkTime = TalkTarget.m_Animation[ActionIndex.m_sitTalk].length;
            yield return new WaitForSeconds(2);
            TalkTarget.Play(ActionIndex.m_sitTalk, WrapMode.Once);
            StartCoroutine(MainScripts.GetAnchor.GetComponent<RoleTalk>().ShowTalk(TalkTarget.transform.FindChild("pointPos").position, talk.m_answer, 2.5f));
        }
        yield return new WaitForSeconds(3);
        if (TalkTarget != null && TalkTarget.m_actionState == RoleActionState.WaitTalk)
        {
            TalkTarget.Play(ActionIndex.m_work, WrapMode.Loop);
            TalkTarget.SetActionState(RoleActionState.None);
        }

        // Walks back only if the state was not changed during the exchange.
        if (m_actionState == RoleActionState.GoToTalk)
        {
            GoToPos(m_initialPos, RoleActionState.EnterToSeat);
        }
        TalkTarget = null;
    }

    /// <summary>
    /// Picks a random talk template with m_scene 2 and trades ask and answer bubbles. Both roles
    /// then loop the fight clip while effect1088 plays for 4 seconds. Finally the partner is reset
    /// onto its seat and this role walks back.
    /// </summary>
    IEnumerator Fight()
    {
        List<int> fightKey = new List<int>();

        foreach (BaseTalkTemplate talkTemplate in MainScripts.GetDataBase.talk.Values)
        {
            if (talkTemplate.m_scene == 2)
            {
                fightKey.Add(talkTemplate.m_Id);
            }
        }

        // Random.Range(0, Count) on ints gives 0 to Count−1. At least one matching template is
        // needed; with none, fightKey[0] throws.
        int index = UnityEngine.Random.Range(0, fightKey.Count);


        BaseTalkTemplate talk = MainScripts.GetDataBase.talk[fightKey[index]];
        StartCoroutine(MainScripts.GetAnchor.GetComponent<RoleTalk>().ShowTalk(transform.FindChild("pointPos").position, talk.m_ask, 1.5f));
        if (TalkTarget != null && TalkTarget.m_actionState == RoleActionState.WaitTalk)
        {
            Play(ActionIndex.m_wait, WrapMode.Loop);
            transform.LookAt(TalkTarget.transform);

            yield return new WaitForSeconds(2);
            TalkTarget.Play(ActionIndex.m_wait, WrapMode.Loop);
            TalkTarget.transform.LookAt(transform);
            StartCoroutine(MainScripts.GetAnchor.GetComponent<RoleTalk>().ShowTalk(TalkTarget.transform.FindChild("pointPos").position, talk.m_answer, 2f));
            yield return new WaitForSeconds(2);

            Play(ActionIndex.m_Fight, WrapMode.Loop);
            TalkTarget.Play(ActionIndex.m_Fight, WrapMode.Loop);

            float effectTime = 4;

            // Waits for the effect bundle download before instancing it under this role.
            yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", "effect1088", Resource_Type.Resource_Effect));
            GameObject effect1088 = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1088", transform, Resource_Type.Resource_Effect, true);
            effect1088.GetComponent<EffectHandle>().Auto_Destroy = true;
            effect1088.transform.localPosition = Vector3.zero;
            // Scale is 1/90 per axis, the inverse of the 90 in MODELSTANDARDSIZE.
            effect1088.transform.localScale = new Vector3(1 / 90f, 1 / 90f, 1 / 90f);
            effect1088.transform.localEulerAngles = new Vector3(0, 90, 0);

            yield return new WaitForSeconds(effectTime);
        }
        // The partner is reset only if it is still waiting, so a partner that has moved on to
        // another action is left alone.
        if (TalkTarget != null && TalkTarget.m_actionState == RoleActionState.WaitTalk)
        {
            TalkTarget.Play(ActionIndex.m_work, WrapMode.Loop);
            TalkTarget.SetActionState(RoleActionState.None);
            TalkTarget.transform.localPosition = Vector3.zero;
            TalkTarget.transform.localEulerAngles = Vector3.zero;
        }

        if (m_actionState == RoleActionState.GoToTalk)
        {
            GoToPos(m_initialPos, RoleActionState.EnterToSeat);
        }
        TalkTarget = null;
    }

    /// <summary>
    /// Same exchange as Fight, but with m_scene 3 templates. Both roles play the ram clip once, and
    /// the wait is the length of the partner's ram clip.
    /// </summary>
    IEnumerator Ram()
    {
        List<int> fightKey = new List<int>();

        foreach (BaseTalkTemplate talkTemplate in MainScripts.GetDataBase.talk.Values)
        {
            if (talkTemplate.m_scene == 3)
            {
                fightKey.Add(talkTemplate.m_Id);
            }
        }

        int index = UnityEngine.Random.Range(0, fightKey.Count);

        BaseTalkTemplate talk = MainScripts.GetDataBase.talk[fightKey[index]];
        StartCoroutine(MainScripts.GetAnchor.GetComponent<RoleTalk>().ShowTalk(transform.FindChild("pointPos").position, talk.m_ask, 1.5f));
        if (TalkTarget != null && TalkTarget.m_actionState == RoleActionState.WaitTalk)
        {
            Play(ActionIndex.m_wait, WrapMode.Loop);
            transform.LookAt(TalkTarget.transform);

            yield return new WaitForSeconds(2);
            TalkTarget.Play(ActionIndex.m_wait, WrapMode.Loop);
            TalkTarget.transform.LookAt(transform);
            StartCoroutine(MainScripts.GetAnchor.GetComponent<RoleTalk>().ShowTalk(TalkTarget.transform.FindChild("pointPos").position, talk.m_answer, 2f));
            yield return new WaitForSeconds(2);

            float talkTime = TalkTarget.m_Animation[ActionIndex.m_Ram].length;

            Play(ActionIndex.m_Ram, WrapMode.Once);
            TalkTarget.Play(ActionIndex.m_Ram, WrapMode.Once);

            yield return new WaitForSeconds(talkTime);
        }
        if (TalkTarget != null && TalkTarget.m_actionState == RoleActionState.WaitTalk)
        {
            TalkTarget.Play(ActionIndex.m_work, WrapMode.Loop);
            TalkTarget.SetActionState(RoleActionState.None);
            TalkTarget.transform.localPosition = Vector3.zero;
            TalkTarget.transform.localEulerAngles = Vector3.zero;
        }

        if (m_actionState == RoleActionState.GoToTalk)
        {
            GoToPos(m_initialPos, RoleActionState.EnterToSeat);
        }
        TalkTarget = null;
    }

    /// <summary>
    /// Random.Range(1, 4) on ints yields 1, 2 or 3 with equal odds: talk, fight or ram.
    /// </summary>
    private void TalkActionHandle()
    {
        int index = UnityEngine.Random.Range(1, 4);


        switch (index)
        {
            case 1:
                StartCoroutine(TalkHandle());
                break;
            case 2:
                StartCoroutine(Fight());
                break;
            case 3:
                StartCoroutine(Ram());
                break;
        }
    }

    /// <summary>
    /// Updates the head effect of the given role, which need not be this one.
    /// </summary>
    public void LoadHeadPosObj(Role role)
    {
        StartCoroutine(LoadHeadPosObjIe(role));
      
    }

    /// <summary>
    /// Chooses a head effect from the template source and SpecilaType and removes the competing
    /// effect. It loads the chosen one only if no child with that exact name already sits under
    /// HeadPos.
    /// </summary>
    private IEnumerator LoadHeadPosObjIe(Role role)
    {
        Transform HeadPos = role.transform.FindChild("HeadPos");
        string effectName = string.Empty;
        // For sources 4 and 5, effect1070_3 is used when AngelSurTime is 0 or less, and
        // effect1070_2 otherwise.
        if (role.staff.staffTemplate.m_source == 4 || role.staff.staffTemplate.m_source == 5)
        {
            if (role.staff.AngelSurTime <= 0)
            {
                effectName = "effect1070_3";
                
                if (role.transform.FindChild("HeadPos" + "/effect1070_2") != null)
                {
                    UnityEngine.Object.Destroy(role.transform.FindChild("HeadPos" + "/effect1070_2").gameObject);
                }
            }
            else
            {
                effectName = "effect1070_2";
                if (role.transform.FindChild("HeadPos" + "/effect1070_3") != null)
                {
                    UnityEngine.Object.Destroy(role.transform.FindChild("HeadPos" + "/effect1070_3").gameObject);
                }
            }

            if (role.transform.FindChild("HeadPos" + "/" + effectName) == null)
            {
                yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", effectName, Resource_Type.Resource_Effect));
                GameObject effect = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject(effectName, HeadPos, Resource_Type.Resource_Effect, true);
                // Scaled by 1/90 like the fight effect; effect1070_3 also gets a small fixed local
                // offset.
                effect.transform.localScale = new Vector3(1 / 90f, 1 / 90f, 1 / 90f);
                if (effectName.Equals("effect1070_3"))
                {
                    effect.transform.localPosition = new Vector3(0.02729501f, -0.0114f, 0);
                }
            }
        }
        else if (role.staff.SpecilaType == 1)
        {
            // Other sources with SpecilaType 1 always get effect1070_3.
            effectName = "effect1070_3";
            if (role.transform.FindChild("HeadPos" + "/effect1070_2") != null)
            {
                UnityEngine.Object.Destroy(role.transform.FindChild("HeadPos" + "/effect1070_2").gameObject);
            }
            if (role.transform.FindChild("HeadPos" + "/" + effectName) == null && effectName != string.Empty)
            {
                yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", effectName, Resource_Type.Resource_Effect));
                GameObject effect = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject(effectName, HeadPos, Resource_Type.Resource_Effect, true);
                effect.transform.localScale = new Vector3(1 / 90f, 1 / 90f, 1 / 90f);
               
               
                if (effectName.Equals("effect1070_3"))
                {
                    effect.transform.localPosition = new Vector3(0.02729501f, -0.0114f, 0);
                }
            }
        }
        else if (role.staff.SpecilaType == 0)
        {
            // SpecilaType 0 only removes effect1070_3 and leaves effect1070_2 in place; any other
            // SpecilaType changes nothing.
            if (role.transform.FindChild("HeadPos" + "/effect1070_3") != null)
            {
                UnityEngine.Object.Destroy(role.transform.FindChild("HeadPos" + "/effect1070_3").gameObject);
            }
        }


    }
}
