/// <summary>
/// Update_UIIncidentHandle    游戏制作界面突发事件处理
/// </summary>
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the random incidents that interrupt game making. It picks the queued server incident for
/// the current stage, pauses the make-game timer, and shows either the generic incident panel or
/// the staff ability-challenge flow. It then applies the incident's values to the top bar and
/// resumes or ends the stage on close. All shared state lives in the fields below, so only one
/// incident can be in progress at a time.
/// </summary>
public class UIIncidentHandle : MonoBehaviour
{
    /// <summary>
    /// Signature of the action that AutoCloseBtn runs when its countdown reaches zero. The action
    /// is CloseIncident for ordinary incidents and TalkButton_Event1 for the ability challenge.
    /// </summary>
    public delegate void AutoHandle();
	//根节点
    GameObject IncidentPanel;

    //突发事件根节点
    Transform otherIncident;
    //能力提升根节点
    Transform upAblity;
	/// <summary>
	/// Looked up with (int)staffType - 1. Slot 0 is empty, so a staff type whose value is 1
	/// produces an empty name in the title and dialogue text.
	/// </summary>
	string[] upAblityName = new[]{"","趣味性","画面","稳定性","知名度"};
	
    //突发事件Id
    int incidentId;

	//提升测试结果
	bool ifSuccess;

	//能力提升值
	float addAbiltyPan;

    //能力提升
    int addAbiltyVaule;

    //突发原因员工
    Staff incidentStaff;

    //突发原因员工Id
    int incidentStaffId;
    //突发事件的值
    int  incidentVaule;

    //连带的关注值
    int addAttention;

    //开发成本系数
    int CostCoef;

    //正在进行的时间
    public enum incidentStage
    {
        /// <summary>
        /// The numeric value of each flag is compared directly with a template's m_showtime, so
        /// flag0 through flag10 stand for showtime 0 through 10.
        /// </summary>
        flag0,
        flag1,
        flag2,
        flag3,
        flag4,
        flag5,
        flag6,
        flag7,
        flag8,
        flag9,
        flag10
    }    

    /// <summary>
    /// The queue entry chosen by OpenIncident, kept after it is removed from the list.
    /// UpdateOtherIncident still needs its staffId for the PvP banner.
    /// </summary>
    incidentType nowIncidentType;
    //记录当前游戏制作的各个属性
    public int[] recordMakeGameVaule;
    

    //是否打开突发事件界面
    bool ifOpenIcident;
    //突发事件角色
    Role incidentRole;

    //突发事件影响类型
    int showType;
    //突发事件影响值
    int influence;

    //突发事件播放节点
    Transform incidentShow;

    //突发事件的描述
    string des = string.Empty;


    /// <summary>
    /// These ids are compared with both incident template m_Id and queue incidentID. Each pair
    /// (46/84, 47/82) is handled by the same branch.
    /// </summary>
    private int STAFFGOODWORKID = 46;

    private int STAFFGOODWORKID2 = 84;

    private int STAFFSTOPWORKID = 47;

    private int STAFFSTOPWORKID2 = 82;

    private int EARTHQUAKEID = 49;

    private int SERVERBAD = 83;

    private int ZHUCHEBEIDA = 55;

    private int ZHUMEIHUAIYUN = 56;

    private int ZHUCHENGSHISHEN = 57;

    private int ESTRAINCIDENT = 54;
	
	//自动关闭按钮时间
	private float SHOWTIME = 5f;
	
    //低迷的员工id
    private int goodWorkStaffId = -1;
    //自动关闭委托
    AutoHandle autoHandle;
    //自动关闭按钮锚点
    Transform autoLabel;
    //自动关闭按钮时间
    int autoScene;


    bool ifAuto;

    void Start()
    {
    }

    void Update()
    {
    }
	
    //打开突发事件界面
    public void OpenIncidentHandle(incidentStage stage = incidentStage.flag0)
    {
        //如果是第一次进行游戏
        if (MainScripts.GetAnchor.GetComponent<UIGuideHandle>().CheckIfFirstMakeGame())
        {
            if (CommonFunction.MakeGameType() == 1)
            {
                //重新开始
                MainScripts.GetAnchor.GetComponent<SaleGamePaneHandle>().continueShowSales();
            }
            else
            {
                MainScripts.GetAnchor.GetComponent<CreateGameEventHandle>().stopMakeGameTime(false);
            }
            Debug.Log("第一次进行游戏，不需要打开时间");
            return;
        }
        

        if (ClientSocketData.incidentData.triggerIncident_Read.incidents.Count > 0)
        {
            StartCoroutine(OpenIncident(2, stage));
        }
    }
    /// <summary>
    /// 播放改版播报
    /// </summary>
    public bool SaleIncidentPlay()
    {
        Incident_Data.TriggerIncident_Read triggerIncident_Read = ClientSocketData.incidentData.triggerIncident_Read;
        if (triggerIncident_Read.incidents.Count > 0)
        {
            foreach (incidentType incidentTypeItem in triggerIncident_Read.incidents)
            {
                var incidentTemplate = MainScripts.GetDataBase.incident[incidentTypeItem.incidentID];
                if (incidentTemplate.m_type == 3)
                {
                    Debug.LogError("incidentTemplate.m_type == 3" + incidentTemplate.m_Id);
                    if (CommonFunction.MakeGameType() == 1)
                    {
                        MainScripts.GetAnchor.GetComponent<SaleGamePaneHandle>().showSaleEvent(incidentTemplate.m_parameter1);
                    }
                    else
                    {
                        MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().showSaleEvent(incidentTemplate.m_parameter1);
                    }
                    return true;
                }
            }
        }
        return false;
    }
    
    /// <summary>
    /// 记录游戏制作相应的属性
    /// </summary>
    public void RecoreMakeGameInfo()
    {
        if (ClientSocketData.incidentData.triggerIncident_Read.ifOT)
        {
            ClientSocketData.incidentData.triggerIncident_Read.ifOT = false;
            recordMakeGameVaule = new int[3];
            recordMakeGameVaule[0] = ClientSocketData.createGameData.progressDetailHandle_Read.funNum;
            recordMakeGameVaule[1] = ClientSocketData.createGameData.progressDetailHandle_Read.artNum;
            recordMakeGameVaule[2] = ClientSocketData.createGameData.progressDetailHandle_Read.stabilityNum;
        }
    }

    //更新外部突发事件
    IEnumerator OpenIncidentConsole(int incidentId,int vaule)
    {
        this.incidentId = incidentId;
        incidentVaule = vaule;
        var incidentTemplate = MainScripts.GetDataBase.incident[incidentId];


        //播放背景音乐
        MainScripts.musicManage.PlaySingleMusic(incidentTemplate.m_music);

        if (IncidentPanel == null)
        {
            // In the editor the panel prefab comes from the Resources path. In a build its asset
            // bundle must finish downloading before it can be instantiated, which is why the yield
            // comes before InstanceObject.
            if (MainScripts.isEditor)
            {
                LoadingResourceType.GetResourceLoad(out IncidentPanel, "Windows/Incident/incidentPanel", MainScripts.GetAnchor.transform);
            }
            else
            {
                yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty, "incidentPanel", Resource_Type.Resource_Windows));
                IncidentPanel = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("incidentPanel", MainScripts.GetAnchor.transform, Resource_Type.Resource_Windows);
            }
        }

        IncidentPanel.gameObject.SetActive(false);
        otherIncident = IncidentPanel.transform.FindChild("otherIncident");
        upAblity = IncidentPanel.transform.FindChild("upAblity");
        upAblity.gameObject.SetActive(false);
        otherIncident.gameObject.SetActive(true);
        StartCoroutine(UpdateOtherIncident(incidentTemplate));

    }

    //表现突发事件
    public void GradeIncidentHandle(int vaule)
    {
        int index=0;
        if (vaule >= 40)
        {
            index = 36;
        }
        else if (vaule >= 38)
        {
            index = 37;
        }
        else if (vaule >= 35)
        {
            index = 38;
        }
        else if (vaule >= 17)
        {
            index = 39;
        }
        else if (vaule >= 13)
        {
            index = 40;
        }
        else if (vaule >= 9)
        {
            index = 41;
        }
        else if (vaule >= 4)
        {
            index = 42;
        }
        // Id 39 and the no-match case (index 0) show no panel and go straight to publishing the
        // game.
        if (index == 39 || index <= 0)    //如果是低等，直接发布
        {
            MainScripts.GetAnchor.GetComponent<SelectChannelHandle>().changeGamePublishCilck();
            return;
        }
        // m_parameter2 is read as a bracketed list split on the full-width comma, and its second
        // item is the value shown. For example, "[3，15]" becomes "3" and "15", so evaluatenum is
        // 15.
        string parameter = MainScripts.GetDataBase.incident[index].m_parameter2;
        parameter = parameter.Replace("[", string.Empty).Replace("]", string.Empty);
        string[] parameterArray = parameter.Split('，');
        int evaluatenum = int.Parse(parameterArray[1]);
        StartCoroutine(OpenIncidentConsole(index, evaluatenum));
    }
    
    //打开突发事件
    public IEnumerator OpenIncident(float WaitTime = 2, incidentStage stage = incidentStage.flag0)
    {
        //如果是第一次进行游戏
        if (MainScripts.GetAnchor.GetComponent<UIGuideHandle>().CheckIfFirstMakeGame())
        {
            if (CommonFunction.MakeGameType() == 1)
            {
                //重新开始
                MainScripts.GetAnchor.GetComponent<SaleGamePaneHandle>().continueShowSales();
            }
            else
            {
                MainScripts.GetAnchor.GetComponent<CreateGameEventHandle>().stopMakeGameTime(false);
            }
            Debug.Log("第一次进行游戏，不需要打开时间");
            yield break;
        }
        float waitTime = WaitTime;
        //如果在制作游戏流程中制定游戏，则返回(flag1是分配的返回，分配界面正在关闭)
        if (stage != incidentStage.flag1 && MainScripts.GetAnchor.GetComponent<AdjustSchemeHandleNew>().m_AdjustSchemePane != null || MainScripts.GetAnchor.GetComponent<SelectChannelHandle>().m_SelectView != null ||
            MainScripts.GetAnchor.GetComponent<PopularizeResultHandle>().m_PopularizeResultPanel != null)
        {
            Debug.LogError("MainScripts.GetAnchor.GetComponent<AdjustSchemeHandleNew>().m_AdjustSchemePane != null");
            yield break;
        }
        //得到当前突发事件的数据
        Incident_Data.TriggerIncident_Read triggerIncident_Read = ClientSocketData.incidentData.triggerIncident_Read;
        // flag8 skips the empty-queue exit, because with nothing to show it must still run its own
        // end-of-stage handling further down.
        if (stage != incidentStage.flag8)
        {
            if (triggerIncident_Read.incidents == null || triggerIncident_Read.incidents.Count <= 0)
            {
                Debug.LogError("triggerIncident_Read.incidents == null || triggerIncident_Read.incidents.Count <= 0");
                yield break;
            }
        }
        
        // The make timer stays paused from here until CloseIncident, EnyStageEnd or the
        // no-selection branch below resumes it.
        MainScripts.GetAnchor.GetComponent<CreateGameEventHandle>().stopMakeGameTime(true);
        //突发事件Id
        BaseIncidentTemplate incidentTemplate =null;
        // Resetting incidentId to -1 is what lets the checks after each search tell whether
        // anything was chosen.
        incidentStaffId = 0;
        incidentId = -1;
        Debug.Log("stage" + stage);
        switch (stage)
        {
            case incidentStage.flag1:
                // First search: only the first type-1 showtime-1 entry is examined, because of the
                // break at the end of the block. It is chosen only if its staff type matches the
                // stage from MakeGamePlan: Designer at 2, Artist at 3, Programmer at 4, Market at
                // 5. Otherwise incidentId stays -1 and the type-7 search runs instead.
                yield return new WaitForSeconds(0.5f);
                foreach (incidentType incidentTypeItem in triggerIncident_Read.incidents)
                {
                    incidentTemplate = MainScripts.GetDataBase.incident[incidentTypeItem.incidentID];
                    if (incidentTemplate.m_showtime == 1 && incidentTemplate.m_type != 7)
                    {
                        if (incidentTemplate.m_type == 1)
                        {
                            bool ifupAbility = false;
                            int incidentstaffId = incidentTypeItem.staffId;
                            Staff staff = MainScripts.playDataManage.company.staffList[incidentstaffId];
                            if (staff.staffType == StaffType.Designer && MakeGamePlan() == 2)
                            {
                                ifupAbility = true;
                            }
                            else if (staff.staffType == StaffType.Artist && MakeGamePlan() == 3)
                            {
                                ifupAbility = true;
                            }
                            else if (staff.staffType == StaffType.Programmer && MakeGamePlan() == 4)
                            {
                                ifupAbility = true;
                            }
                            else if (staff.staffType == StaffType.Market && MakeGamePlan() == 5)
                            {
                                ifupAbility = true;
                            }
                            if (ifupAbility)
                            {
                                incidentId = incidentTypeItem.incidentID;
                                incidentStaffId = incidentTypeItem.staffId;
                                incidentVaule = incidentTypeItem.vaule;
                            }
                            break;
                        }
                    }
                }
                if (incidentId == -1)
                {
                    // Second search: the first type-7 showtime-1 entry is examined. Good-work,
                    // stop-work and the three per-stage ids are accepted only when the current bar
                    // stage or staff check passes. Any other type-7 id is accepted
                    // unconditionally. Either way the loop stops at that entry.
                    foreach (incidentType incidentTypeItem in triggerIncident_Read.incidents)
                    {
                        incidentTemplate = MainScripts.GetDataBase.incident[incidentTypeItem.incidentID];
                        if (incidentTemplate.m_type == 7 && incidentTemplate.m_showtime == 1)
                        {
                            if (incidentTemplate.m_Id == STAFFGOODWORKID || incidentTemplate.m_Id == STAFFGOODWORKID2)
                            {
                                if (CheckStaffGoodWork(incidentTemplate.m_Id,incidentTypeItem))
                                {
                                    incidentId = incidentTypeItem.incidentID;
                                    incidentStaffId = incidentTypeItem.staffId;
                                    incidentVaule = incidentTypeItem.vaule;
                                }
                               
                            }
                            else if (incidentTemplate.m_Id == ZHUCHEBEIDA)
                            {
                                if (MakeGamePlan() == 2)
                                {
                                    incidentId = incidentTypeItem.incidentID;
                                    incidentStaffId = incidentTypeItem.staffId;
                                    incidentVaule = incidentTypeItem.vaule;
                                }
                            }
                            else if (incidentTemplate.m_Id == ZHUMEIHUAIYUN)
                            {
                                if (MakeGamePlan() == 3)
                                {
                                    incidentId = incidentTypeItem.incidentID;
                                    incidentStaffId = incidentTypeItem.staffId;
                                    incidentVaule = incidentTypeItem.vaule;
                                }
                            }
                            else if (incidentTemplate.m_Id == ZHUCHENGSHISHEN)
                            {
                                if (MakeGamePlan() == 4)
                                {
                                    incidentId = incidentTypeItem.incidentID;
                                    incidentStaffId = incidentTypeItem.staffId;
                                    incidentVaule = incidentTypeItem.vaule;
                                }
                            }
                            else if (incidentTemplate.m_Id == STAFFSTOPWORKID || incidentTemplate.m_Id == STAFFSTOPWORKID2)
                            {
                                if (CheckStaffStopWork())
                                {
                                    incidentId = incidentTypeItem.incidentID;
                                    incidentStaffId = incidentTypeItem.staffId;
                                    incidentVaule = incidentTypeItem.vaule;
                                }
                                
                            }else{
                                incidentId = incidentTypeItem.incidentID;
                                incidentStaffId = incidentTypeItem.staffId;
                                incidentVaule = incidentTypeItem.vaule;
                            }
                            break;
                        }
                    }
                }
                break;
            case incidentStage.flag2:
            case incidentStage.flag3:
            case incidentStage.flag4:
            case incidentStage.flag6:
            case incidentStage.flag7:
            case incidentStage.flag9:
            case incidentStage.flag10:
                 // For these stages the first entry whose showtime equals the stage number is
                 // taken. incidentStaff is filled only when the staff id exists in the company
                 // list, so a missing id leaves the previous incidentStaff in place.
                 foreach (incidentType incidentTypeItem in triggerIncident_Read.incidents)
                {
                    incidentTemplate = MainScripts.GetDataBase.incident[incidentTypeItem.incidentID];
                    if (incidentTemplate.m_showtime == (int)stage)
                    {
                        incidentId = incidentTypeItem.incidentID;
                        incidentStaffId = incidentTypeItem.staffId;
                        if (MainScripts.playDataManage.company.staffList.ContainsKey(incidentStaffId))
                        {
                            incidentStaff = MainScripts.playDataManage.company.staffList[incidentStaffId];
                        }
                        incidentVaule = incidentTypeItem.vaule;
                        break;
                    }
                }
                break;
            case incidentStage.flag8:
                Debug.LogError("提升完结阶段");
                // flag8 also takes the first entry whose showtime is 8. When none exists, a
                // pending stop-work entry for the current stage reruns this coroutine as flag9
                // with no delay. Otherwise EnyStageEnd closes the stage. Both paths return before
                // the shared selection handling below.
                foreach (incidentType incidentTypeItem in triggerIncident_Read.incidents)
                {
                    incidentTemplate = MainScripts.GetDataBase.incident[incidentTypeItem.incidentID];
                    if (incidentTemplate.m_showtime == (int)stage)
                    {
                        incidentId = incidentTypeItem.incidentID;
                        incidentStaffId = incidentTypeItem.staffId;
                        incidentVaule = incidentTypeItem.vaule;
                        break;
                    }
                }
                if (incidentId == -1)
                {
                    if (CheckStaffStopWork())
                    {
                        Debug.LogError("有员工低迷");
                        StartCoroutine(OpenIncident(0, incidentStage.flag9));
                        yield break;
                    }
                    EnyStageEnd();
                    yield break;
                }
                break;
           case incidentStage.flag5:
                break;
        }
        // No selection: the timer that was paused above is resumed and nothing is shown.
        if (incidentId == -1)
        {
            MainScripts.GetAnchor.GetComponent<CreateGameEventHandle>().stopMakeGameTime(false);
            yield break;
        }
        //删除对应的突发事件
        foreach (incidentType incidentTypeItem in triggerIncident_Read.incidents)
        {
            if (incidentTypeItem.incidentID == incidentTemplate.m_Id)
            {
                nowIncidentType = incidentTypeItem;
                triggerIncident_Read.incidents.Remove(incidentTypeItem);
                break;
            }
        }
        //删除其他 突发事件
        for (int i = triggerIncident_Read.incidents.Count-1; i>=0;i--)
        {
            incidentTemplate = MainScripts.GetDataBase.incident[triggerIncident_Read.incidents[i].incidentID];
            if (incidentTemplate.m_showtime == (int)stage && incidentTemplate.m_type != 1)
            {
                triggerIncident_Read.incidents.Remove(triggerIncident_Read.incidents[i]);
            }
        }
        var barValue = MainScripts.GetAnchor.GetComponent<MakeGameTopBarHandle>().barValue;
        if (CommonFunction.MakeGameType() == 2)
        {
            barValue = MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().barValue;
        }
        Debug.LogError("barValue" + barValue);
        Debug.LogWarning("要打开的事件ID" + incidentId);        

 
        // Set here and cleared in CloseIncident.
        ifOpenIcident = true;

        Debug.LogError("ifOpenIcident = tru");

        // The wait happens after the queue has been updated, so queue checks made during the wait
        // already see these removals.
        yield return new WaitForSeconds(waitTime);

        incidentTemplate = MainScripts.GetDataBase.incident[incidentId];
        // Type 1 is the ability challenge. In PvP, PvpUpAblityHandle plays a banner and then opens
        // the panel. In the other mode the staff role only walks to the boss position, and the
        // panel is not opened from this method.
        if (incidentTemplate.m_type == 1)
        {
            addAbiltyPan = 0;
            incidentRole = MainScripts.playDataManage.company.sceneStaffList[incidentStaffId];
            incidentStaff = MainScripts.playDataManage.company.staffList[incidentStaffId];
            if (CommonFunction.MakeGameType() == 2)
            {
                StartCoroutine(PvpUpAblityHandle());
            }
            else
            {
                Vector3 BossPos = MainScripts.GetScencRoot.transform.FindChild("Scene/seat/seat/talkBossPos").position;
                incidentRole.GoToPos(BossPos, RoleActionState.GoToBossIncident);
            }
        }
        else
        {
            // Id 45 uses PowerCutHandle, which plays an effect before the panel, so the normal
            // panel path below is skipped.
            if (incidentTemplate.m_Id == 45)
            {
                StartCoroutine(PowerCutHandle());
                yield break;
            }
            //播放背景音乐
            MainScripts.musicManage.PlaySingleMusic(incidentTemplate.m_music);

            if (IncidentPanel == null)
            {
                if (MainScripts.isEditor)
                {
                    LoadingResourceType.GetResourceLoad(out IncidentPanel, "Windows/Incident/incidentPanel", MainScripts.GetAnchor.transform);
                }
                else
                {
                    yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty, "incidentPanel", Resource_Type.Resource_Windows));
                    IncidentPanel = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("incidentPanel", MainScripts.GetAnchor.transform, Resource_Type.Resource_Windows);
                }
            }

            IncidentPanel.gameObject.SetActive(false);
            otherIncident = IncidentPanel.transform.FindChild("otherIncident");
            upAblity = IncidentPanel.transform.FindChild("upAblity");
            upAblity.gameObject.SetActive(false);
            otherIncident.gameObject.SetActive(true);
            StartCoroutine(UpdateOtherIncident(incidentTemplate));

            // Id 44 marks the game data as reported once its display has been started.
            if (incidentTemplate.m_Id == 44)
            {
                Debug.LogError("进行电视报道");
                ClientSocketData.createGameData.newGameDataManager.isReport = true;
            }
        }


    }

    /// <summary>
    /// Plays the PvP skill banner using the name of incident template 1 and waits for it to finish.
    /// The ability panel opens only after that.
    /// </summary>
    IEnumerator PvpUpAblityHandle()
    {
        string incidentName = MainScripts.GetDataBase.incident[1].m_name;
        yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<PvpSkillHandle>().PvpIncidentHandle(incidentStaffId, incidentName));
        StartCoroutine(OpenUpAbityPanel());
    }

    /// <summary>
    /// Starts the effect without waiting, then waits a fixed 7.9 s before loading and showing the
    /// incident panel for the current incidentId.
    /// </summary>
    IEnumerator PowerCutHandle()
    {
        StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().LoadEffect("Effect/Object/", "effect1050", MainScripts.GetAnchor.transform, true, true, false));
        yield return new WaitForSeconds(7.9f);
        var incidentTemplate = MainScripts.GetDataBase.incident[incidentId];


        //播放背景音乐
        MainScripts.musicManage.PlaySingleMusic(incidentTemplate.m_music);

        if (IncidentPanel == null)
        {
            if (MainScripts.isEditor)
            {
                LoadingResourceType.GetResourceLoad(out IncidentPanel, "Windows/Incident/incidentPanel", MainScripts.GetAnchor.transform);
            }
            else
            {
                yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty, "incidentPanel", Resource_Type.Resource_Windows));
                IncidentPanel = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("incidentPanel", MainScripts.GetAnchor.transform, Resource_Type.Resource_Windows);
            }
        }
        otherIncident = IncidentPanel.transform.FindChild("otherIncident");
        upAblity = IncidentPanel.transform.FindChild("upAblity");
        upAblity.gameObject.SetActive(false);
        otherIncident.gameObject.SetActive(true);
        StartCoroutine(UpdateOtherIncident(incidentTemplate));
    }

    //打开能力提升界面
    public IEnumerator OpenUpAbityPanel()
    {
        if (IncidentPanel == null)
        {
            if (MainScripts.isEditor)
            {
                LoadingResourceType.GetResourceLoad(out IncidentPanel, "Windows/Incident/incidentPanel", MainScripts.GetAnchor.transform);
            }
            else
            {
                yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty, "incidentPanel", Resource_Type.Resource_Windows));
                IncidentPanel = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("incidentPanel", MainScripts.GetAnchor.transform, Resource_Type.Resource_Windows);
            }
        }

        
        otherIncident = IncidentPanel.transform.FindChild("otherIncident");
        upAblity = IncidentPanel.transform.FindChild("upAblity");
        Debug.Log("incidentStaff.staffType" + incidentStaff.staffType);
        //显示能力提升界面
        upAblity.gameObject.SetActive(true);
        upAblity.FindChild("IfUpAblity/staffInfo").gameObject.SetActive(true);
        otherIncident.gameObject.SetActive(false);
        var incidentTemplate = MainScripts.GetDataBase.incident[incidentId];
        UpdateUpAblity(incidentTemplate);
        
    }

    //突发事件是否是，游戏制作最后一秒解除低迷状态事件
    private bool CheckStaffGoodWork(int incidentId, incidentType incidentTypeItem)
    { 
        if (incidentId == STAFFGOODWORKID || incidentId == STAFFGOODWORKID2)
        {
            var incidentstaffId = incidentTypeItem.staffId;
            Staff staff = MainScripts.playDataManage.company.staffList[incidentstaffId];
            var barValue = MainScripts.GetAnchor.GetComponent<MakeGameTopBarHandle>().barValue;
            if (CommonFunction.MakeGameType() == 2)
            {
                barValue = MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().barValue;
            }
            Debug.LogError("barValue" + barValue + "staff" + staff.staffType);
            if (barValue == 30 && staff.staffType == StaffType.Designer)
            {
                return true;
            }
            else if (barValue == 50 && staff.staffType == StaffType.Artist)
            {
                return true;
            }
            else if (barValue == 70 && staff.staffType == StaffType.Programmer)
            {
                return true;
            }
            else if (barValue == 101 && staff.staffType == StaffType.Market)
            {
                return true;
            }
        }
        return false;
    }


    /// <summary>
    /// Turns the top bar value into a stage number: 30 gives 2, 50 gives 3, 70 gives 4, 100 gives
    /// 5. Any other value gives 0. The PvP bar is read when the make type is 2.
    /// </summary>
    public int MakeGamePlan()
    {
        //判断当前是哪个进度
        var stage = 0;
        var reentTimes = MainScripts.GetAnchor.GetComponent<MakeGameTopBarHandle>().barValue;
        Debug.LogError("ClientSocketData.createGameData.newGameDataManager.isDebugState " + ClientSocketData.createGameData.newGameDataManager.isDebugState);
        if (CommonFunction.MakeGameType() == 2)
        {
            reentTimes = MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().barValue;
        }
        Debug.LogError(reentTimes);
        if (reentTimes == 30)
        {
            stage = 2;
        }
        else if (reentTimes == 50)
        {
            stage = 3;
        }
        else if (reentTimes == 70)
        {
            stage = 4;
        }
        else if (reentTimes == 100)
        {
            stage = 5;
        }
        return stage;
    }

    //突发事件是否是，员工解除低迷的事件
    private bool CheckStaffStopWork()
    {
        Incident_Data.TriggerIncident_Read triggerIncident_Read = ClientSocketData.incidentData.triggerIncident_Read;
        if (triggerIncident_Read.incidents.Count > 0)
        {
            foreach (incidentType incidentTypeItem in triggerIncident_Read.incidents)
            {
                if (incidentTypeItem.incidentID == STAFFSTOPWORKID || incidentTypeItem.incidentID == STAFFSTOPWORKID2)
                {
                    var incidentstaffId = incidentTypeItem.staffId;
                    Staff staff = MainScripts.playDataManage.company.staffList[incidentstaffId];
                    var barValue = MainScripts.GetAnchor.GetComponent<MakeGameTopBarHandle>().barValue;
                    if (CommonFunction.MakeGameType() == 2)
                    {
                        barValue = MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().barValue;
                    }
                    Debug.LogError("barValue" + barValue + "staff" + staff.staffType);
                    if (barValue == 30 && staff.staffType == StaffType.Designer)
                    {
                        return true;
                    }
                    else if (barValue == 50 && staff.staffType == StaffType.Artist)
                    {
                        return true;
                    }
                    else if (barValue == 70 && staff.staffType == StaffType.Programmer)
                    {
                        return true;
                    }
                    else if (barValue == 101 && staff.staffType == StaffType.Market)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }
    
    
    /// <summary>
    /// 关闭事件界面
    /// </summary>
    void CloseIncident()
    {
        // Stops the auto-close countdown first, so it cannot call this method a second time.
        StopCoroutine("AutoCloseBtn");
        ifOpenIcident = false;
        var incidentTemplate = MainScripts.GetDataBase.incident[incidentId];
        // Resumes sales in mode 1, or resumes the make timer in other modes, before the
        // per-incident follow-ups below.
        if (CommonFunction.MakeGameType() == 1)
        { 
            //结束事件
            MainScripts.GetAnchor.GetComponent<SaleGamePaneHandle>().continueShowSales();
        }
        else
        {
            MainScripts.GetAnchor.GetComponent<CreateGameEventHandle>().stopMakeGameTime(false);
        }
      
        // Showtime-8 incidents end the stage immediately through EnyStageEnd and skip the staff
        // follow-ups below.
        if (incidentTemplate.m_showtime == 8)
        {
            LoadingResourceType.DestoryObject(IncidentPanel);
            EnyStageEnd();
            return;
        }
        //隐藏事件界面
        if (IncidentPanel != null)
        {
            LoadingResourceType.DestoryObject(IncidentPanel);
        }
        //角色返回
        if (incidentId == STAFFSTOPWORKID || incidentId == STAFFSTOPWORKID2 || incidentId == ZHUCHEBEIDA || incidentId == ZHUCHENGSHISHEN || incidentId == ZHUMEIHUAIYUN)
        {
            if (CommonFunction.MakeGameType() == 1)
            {
                if (MainScripts.playDataManage.company.sceneStaffList.ContainsKey(incidentStaffId))
                {
                    var staffItem = MainScripts.playDataManage.company.sceneStaffList[incidentStaffId];
                    StartCoroutine(MainScripts.GetAnchor.GetComponent<StaffActionEvent>().StaffDownturnWork(staffItem, true));
                }
                else
                {
                    Debug.LogError("长度" + MainScripts.playDataManage.company.sceneStaffList.Count);
                    Debug.LogError("找不到改员工" + incidentStaffId + "incidentStaff" + incidentStaffId);
                    foreach (Role itemStaff in MainScripts.playDataManage.company.sceneStaffList.Values)
                    {
                        Debug.LogError(itemStaff.staff.m_SerialId);
                    }
                }
            }
            else if (CommonFunction.MakeGameType() == 2)
            {
                List<Role> pvpSceneList = MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().mySceneStaffList;
                Role staffItem = pvpSceneList.Find((item) => { return item.staff.m_SerialId == incidentStaffId; });
                if (staffItem != null)
                {
                    StartCoroutine(MainScripts.GetAnchor.GetComponent<StaffActionEvent>().StaffDownturnWork(staffItem, false));
                }
            }
        }
        // Good-work incidents use incidentStaff's serial id, which UpdateOtherIncident fills for
        // the first good-work id when that staff exists.
        if (incidentId == STAFFGOODWORKID || incidentId == STAFFGOODWORKID2)
        {
            if (CommonFunction.MakeGameType() == 1)
            {
                if (MainScripts.playDataManage.company.sceneStaffList.ContainsKey(incidentStaff.m_SerialId))
                {
                    var staffItem = MainScripts.playDataManage.company.sceneStaffList[incidentStaff.m_SerialId];
                    MainScripts.GetAnchor.GetComponent<StaffActionEvent>().StaffGoodWork(staffItem);
                }
                else
                {
                    Debug.LogError("长度" + MainScripts.playDataManage.company.sceneStaffList.Count);
                    Debug.LogError("找不到改员工" + incidentStaff.m_SerialId + "incidentStaff" + incidentStaff.m_Name);
                }
            }
        }
        
        if (incidentTemplate.m_type != 1)
        {

            MainScripts.GetAnchor.GetComponent<CreateGameEventHandle>().stopMakeGameTime(false);
        }
        
        // Showtime 10 hands control to the guide, which runs its after-make step and then step 4.
        if (incidentTemplate.m_showtime == 10)
        {
            //结束 强力员工
            MainScripts.GetAnchor.GetComponent<UIGuideHandle>().AfterMakeGameGuide();
            MainScripts.GetAnchor.GetComponent<UIGuideHandle>().PlayMakeGameGuide(4);
        }
        //恶作剧，必须发布游戏
        if (incidentTemplate.m_type == 5)
        {
            MainScripts.GetAnchor.GetComponent<SelectChannelHandle>().changeGamePublishCilck();
        }
        
    }

    //显示突发事件
    IEnumerator UpdateOtherIncident(BaseIncidentTemplate incidentTemplate)
    {
        if (incidentTemplate.m_banner==1 && CommonFunction.MakeGameType() == 2)
        {
            yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<PvpSkillHandle>().PvpIncidentHandle(nowIncidentType.staffId, incidentTemplate.m_name));
        }
        Debug.LogError(incidentTemplate.m_Id);
        otherIncident.FindChild("title").GetComponent<UILabel>().text = incidentTemplate.m_name;
        des = incidentTemplate.m_description;
        otherIncident.FindChild("info").GetComponent<UILabel>().text = string.Empty;
        var label = otherIncident.FindChild("info").GetComponent<UILabel>();
        //如果突发事件为员工突发事件
        if (incidentTemplate.m_Id == STAFFSTOPWORKID)
        {
            incidentStaff = MainScripts.playDataManage.company.staffList[incidentStaffId];
            des = des.Replace("{0}", incidentStaff.m_Name);
        }
        if (incidentTemplate.m_Id == STAFFGOODWORKID)
        {
            if (MainScripts.playDataManage.company.staffList.ContainsKey(incidentStaffId))
            {
                incidentStaff = MainScripts.playDataManage.company.staffList[incidentStaffId];
                des = des.Replace("{0}", incidentStaff.m_Name);
            }
        }
        if (incidentTemplate.m_Id == EARTHQUAKEID)
        {
            // The earthquake cost is the absolute value of the second item in m_parameter2
            // multiplied by company level. For example, an entry of -500 at level 4 gives a cost
            // of 2000.
            var cost = Mathf.Abs(CommonFunction.StringToIntArray2(MainScripts.GetDataBase.incident[incidentTemplate.m_Id].m_parameter2)[1]);
            var myLv = MainScripts.playDataManage.company.companyInfo.m_CompanyLevel;
            cost *= myLv;
            des = "突发的地震使得公司许多设备损毁，维修花费了资金" + CommonFunction.ResourceToStr(cost);
        }
        //如果是爱丽丝小姐环节
        if (incidentTemplate.m_Id == ESTRAINCIDENT)
        {
            IncidentPanel.transform.FindChild("otherIncident/share").gameObject.SetActive(true);

        }
        label.text = des;
        GameObject incidentShow;
        if (MainScripts.isEditor)
        {
            LoadingResourceType.GetResourceLoad(out incidentShow, "Windows/Incident/incidentShow/incidentShow" + incidentTemplate.m_resource, otherIncident);
        }
        else
        {
            yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty, "incidentShow" + incidentTemplate.m_resource, Resource_Type.Resource_Windows));
            incidentShow = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("incidentShow" + incidentTemplate.m_resource, otherIncident, Resource_Type.Resource_Windows);
        }
        this.incidentShow = incidentShow.transform;
        yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<IncidentEvent>().PlayIncident(incidentShow.transform, incidentTemplate.m_resource, incidentTemplate));
        IncidentPanel.gameObject.SetActive(true);
        ShowOtherIncidentButton(incidentTemplate.m_type, incidentShow.transform);
    }

    //立即显示突发事件数值
    IEnumerator ShowOtherIncidentVaule()
    {
        if (CommonFunction.MakeGameType() == 2)
        {
            StartCoroutine(ShowOtherIncidentVauleInPvp());
            yield break;
        }
        var scencShow =MainScripts.GetScencRoot.GetComponent<ScencShow>();
        GameObject m_makeGameTopBar = MainScripts.GetAnchor.GetComponent<MakeGameTopBarHandle>().m_makeGameTopBar;
        var gameType = ClientSocketData.createGameData.progressDetailHandle_Read.gameType;
        // In mode 1 there is no top bar to animate toward without m_makeGameTopBar, so nothing is
        // applied.
        if (CommonFunction.MakeGameType() == 1 && m_makeGameTopBar == null)
        {
            yield break;
        }
        if (otherIncident == null)
        {
            Debug.LogError("otherIncident == null");
            yield break;
        }
        var btn = otherIncident.FindChild("btn");
        var influenceType = MainScripts.GetDataBase.incident[incidentId].m_influence;
        Debug.LogError("influenceType" + influenceType);
        switch (influenceType)
        {
            //关注值
            case 2:
                btn.FindChild("guangzhu").gameObject.SetActive(true);
                var guangzhuVaule = incidentVaule ;
                btn.FindChild("guangzhu/up/num").GetComponent<UILabel>().text = guangzhuVaule.ToString();
                
                // Keeps a running total across incidents that GetAddAttention reports until
                // InitAddAttention resets it.
                addAttention += guangzhuVaule;
                yield return new WaitForSeconds(1);
                var up = btn.FindChild("guangzhu/up");
                var targetPanel = m_makeGameTopBar.transform.Find("AllValue4");
                StartCoroutine(scencShow.PlayCurvePos3(up.gameObject, targetPanel.gameObject));
                yield return new WaitForSeconds(1.1F);
                if (CommonFunction.MakeGameType() == 1)
                {
                    MainScripts.GetAnchor.GetComponent<MakeGameTopBarHandle>().freshMakeGameValue(3, guangzhuVaule, true);
                }
                else
                {
                    MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().freshMakeGameValue(3, guangzhuVaule, true);
                }
                btn.FindChild("CloseButton").gameObject.SetActive(true);
                break;
            //体力扣除
            case 3:
                break;
            //三围属性
            case 6:
                yield return new WaitForSeconds(0.8f);
                var up1 = btn.FindChild("all/up1");
                var targetPanel1 = m_makeGameTopBar.transform.Find("AllValue0");
                StartCoroutine(scencShow.PlayCurvePos3(up1.gameObject, targetPanel1.gameObject));
                var up2 = btn.FindChild("all/up2");
				var targetPanel2 = m_makeGameTopBar.transform.Find("AllValue1");
                StartCoroutine(scencShow.PlayCurvePos3(up2.gameObject, targetPanel2.gameObject));
                var up3 = btn.FindChild("all/up3");
				var targetPanel3 = m_makeGameTopBar.transform.Find("AllValue2");
                StartCoroutine(scencShow.PlayCurvePos3(up3.gameObject, targetPanel3.gameObject));
				yield return new WaitForSeconds(1.1F);
                if (CommonFunction.MakeGameType() == 1)
                {
                     MainScripts.GetAnchor.GetComponent<MakeGameTopBarHandle>().freshMakeGameValue(0, incidentVaule,false);
                     MainScripts.GetAnchor.GetComponent<MakeGameTopBarHandle>().freshMakeGameValue(1, incidentVaule, false);
                     MainScripts.GetAnchor.GetComponent<MakeGameTopBarHandle>().freshMakeGameValue(2, incidentVaule, false);
                }
                else
                {
                    MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().freshMakeGameValue(0, incidentVaule, false);
                    MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().freshMakeGameValue(1, incidentVaule, false);
                    MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().freshMakeGameValue(2, incidentVaule, false);

                }
				btn.FindChild("all").gameObject.SetActive(false);
                btn.FindChild("CloseButton").gameObject.SetActive(true);
                break;
            //公司粉丝
            case 8:
                btn.FindChild("fans").gameObject.SetActive(true);
                var fansVaule = incidentVaule;
                btn.FindChild ("fans/up/num").GetComponent<UILabel>().text = fansVaule.ToString();
                yield return new WaitForSeconds(0.8f);
                var up7 = btn.FindChild("fans/up");
                var mainPanel = MainScripts.GetAnchor.GetComponent<MainViewHandle>().m_mainPane.transform;
                var targetPanel7 = mainPanel.FindChild("Top-Left-Btns/fans-btn/icon");
                var targetPos = up7.parent.InverseTransformPoint(targetPanel7.position);
                StartCoroutine(scencShow.PlayCurvePos3(up7.gameObject, targetPanel7.gameObject));
                yield return new WaitForSeconds(1.1F);
                MainScripts.GetAnchor.GetComponent<MainViewHandle>().freshMakeGameValue(8, fansVaule);
                btn.FindChild("CloseButton").gameObject.SetActive(true);
                break;
        }
        // Only in the CHAM_STYLE game type does the panel close itself, after a 3-second
        // countdown. The coroutine is started by name so that StopCoroutine("AutoCloseBtn") can
        // stop it.
        if (ClientSocketData.createGameData.progressDetailHandle_Read.gameType == ConfigurationChange.CHAM_STYLE)
        {
            autoHandle = CloseIncident;
            autoLabel = btn.FindChild("CloseButton/Label");
            autoScene = 3;
            StartCoroutine("AutoCloseBtn");
        }
        
    }

    /// <summary>
    /// Styles the auto-close label and counts autoScene down once per second. For example, 3 shows
    /// 3, 2, 1, 0 over four seconds and then calls autoHandle. The caller must set autoLabel,
    /// autoScene and autoHandle before starting it.
    /// </summary>
    IEnumerator AutoCloseBtn()
    {
        var uiLable =autoLabel.GetComponent<UILabel>();
        uiLable.effectStyle = UILabel.Effect.Outline;
        uiLable.effectColor = CommonFunction.SetColor(255, 252, 190);
        uiLable.color = CommonFunction.SetColor(146, 38, 178);
        while(autoScene >= 0)
        {
            if (uiLable == null&&!ifAuto)
            {
                yield break;
            }
            uiLable.text = "自动关闭(" + autoScene + "s)";
            autoScene--;
            yield return new WaitForSeconds(1);
        }
        autoHandle();
    }

    /// <summary>
    /// The PvP counterpart of ShowOtherIncidentVaule. It uses the same influence cases but targets
    /// player0's values on the PvP top bar and updates only PvpMakeGameTopBarHandle.
    /// </summary>
    IEnumerator ShowOtherIncidentVauleInPvp()
    {
        var scencShow =MainScripts.GetScencRoot.GetComponent<ScencShow>();
        Transform m_pvpMakeGameTopBar = MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().m_pvpMakeGameTopBar.transform;
        if (otherIncident == null)
        {
            Debug.LogError("otherIncident == null");
            yield break;
        }
        var btn = otherIncident.FindChild("btn");
        var influenceType = MainScripts.GetDataBase.incident[incidentId].m_influence;
        Debug.LogError("influenceType" + influenceType);
        switch (influenceType)
        {
            //关注值
            case 2:
                btn.FindChild("guangzhu").gameObject.SetActive(true);
                var guangzhuVaule = incidentVaule;
                btn.FindChild("guangzhu/up/num").GetComponent<UILabel>().text = guangzhuVaule.ToString();
                
                addAttention += guangzhuVaule;
                yield return new WaitForSeconds(1);
                var up = btn.FindChild("guangzhu/up");
                var targetPanel = m_pvpMakeGameTopBar.transform.Find("vs_bg/player0/Value4");
                StartCoroutine(scencShow.PlayCurvePos3(up.gameObject, targetPanel.gameObject));
                yield return new WaitForSeconds(1.1F);
                MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().freshMakeGameValue(3, guangzhuVaule, true);
                btn.FindChild("CloseButton").gameObject.SetActive(true);
                break;
            //体力扣除
            case 3:
                break;
            //三围属性
            case 6:
                yield return new WaitForSeconds(0.8f);
                var up1 = btn.FindChild("all/up1");
                var targetPanel1 = m_pvpMakeGameTopBar.transform.Find("vs_bg/player0/Value0");
                StartCoroutine(scencShow.PlayCurvePos3(up1.gameObject, targetPanel1.gameObject));
                var up2 = btn.FindChild("all/up2");
				var targetPanel2 = targetPanel1 = m_pvpMakeGameTopBar.transform.Find("vs_bg/player0/Value1");
                StartCoroutine(scencShow.PlayCurvePos3(up2.gameObject, targetPanel2.gameObject));
                var up3 = btn.FindChild("all/up3");
				var targetPanel3 = targetPanel1 = m_pvpMakeGameTopBar.transform.Find("vs_bg/player0/Value2");
                StartCoroutine(scencShow.PlayCurvePos3(up3.gameObject, targetPanel3.gameObject));
				yield return new WaitForSeconds(1.1F);
                MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().freshMakeGameValue(0, incidentVaule, false);
                MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().freshMakeGameValue(1, incidentVaule, false);
                MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().freshMakeGameValue(2, incidentVaule, false);
			
				btn.FindChild("all").gameObject.SetActive(false);
                btn.FindChild("CloseButton").gameObject.SetActive(true);
                break;
            //公司粉丝
            case 8:
                btn.FindChild("fans").gameObject.SetActive(true);
                var fansVaule = incidentVaule;
                btn.FindChild ("fans/up/num").GetComponent<UILabel>().text = fansVaule.ToString();
                yield return new WaitForSeconds(0.8f);
                var up7 = btn.FindChild("fans/up");
                var mainPanel = MainScripts.GetAnchor.GetComponent<MainViewHandle>().m_mainPane.transform;
                var targetPanel7 = mainPanel.FindChild("Top-Left-Btns/fans-btn/icon");
                var targetPos = up7.parent.InverseTransformPoint(targetPanel7.position);
                StartCoroutine(scencShow.PlayCurvePos3(up7.gameObject, targetPanel7.gameObject));
                yield return new WaitForSeconds(1.1F);
                MainScripts.GetAnchor.GetComponent<MainViewHandle>().freshMakeGameValue(8, fansVaule);
                btn.FindChild("CloseButton").gameObject.SetActive(true);
                break;
        }
        if (ClientSocketData.createGameData.progressDetailHandle_Read.gameType == ConfigurationChange.CHAM_STYLE)
        {
            autoHandle = CloseIncident;
            autoLabel = btn.FindChild("CloseButton/Label");
            autoScene = 3;
            StartCoroutine("AutoCloseBtn");
        }
    }

    //立即显示突发事件数值
    void ShowVaule()
    {
        var btn =otherIncident.FindChild("btn");
        var influenceType = MainScripts.GetDataBase.incident[incidentId].m_influence;
        switch (influenceType)
        {
            //关注值
            case 2:
                btn.FindChild("CloseButton").gameObject.SetActive(false);
                btn.FindChild("guangzhu/up/num").GetComponent<UILabel>().text = incidentVaule.ToString();
                btn.FindChild("guangzhu").gameObject.SetActive(true);
                break;
            //三围属性
            case 6:
                btn.FindChild("CloseButton").gameObject.SetActive(false);
                btn.FindChild("all").gameObject.SetActive(true);
                btn.FindChild("all/up1/num").GetComponent<UILabel>().text = incidentVaule.ToString();
                btn.FindChild("all/up2/num").GetComponent<UILabel>().text = incidentVaule.ToString();
                btn.FindChild("all/up3/num").GetComponent<UILabel>().text = incidentVaule.ToString();
                break;
            //公司粉丝
            case 8:
                btn.FindChild("CloseButton").gameObject.SetActive(false);
                btn.FindChild("fans/up/num").GetComponent<UILabel>().text = incidentVaule.ToString();
                btn.FindChild("fans").gameObject.SetActive(true);
                break;
            default:
                btn.FindChild("CloseButton").gameObject.SetActive(true);
                break;
        }
    }
    
    //播放突发事件
    IEnumerator PlayOtherIncident()
    {
        var btn =otherIncident.FindChild("btn");
        var showScene = MainScripts.GetDataBase.incident[incidentId].m_resource;
        var type = MainScripts.GetDataBase.incident[incidentId].m_type;
        ShowVaule();
        Debug.LogError("PlayOtherIncident");
        switch (showScene)
        {
            case "0":
                 yield return new WaitForSeconds(1.2f);
                break;
            //服务器升级，服务器烂
            case "event1005":
                
                yield return new WaitForSeconds(1.5f);
                StartCoroutine(ShowOtherIncidentVaule());
                break;
            case "event1006":
                yield return new WaitForSeconds(1.5f);
                StartCoroutine(ShowOtherIncidentVaule());
                break;
            //获取cashing机会
            case "event1007":
                yield return new WaitForSeconds(1.2f);
                StartCoroutine(ShowOtherIncidentVaule());
                break;
            //爱丽丝小姐环节
            case "event1009":
                StartCoroutine(ShowOtherIncidentVaule());
                break;
            default:
                StartCoroutine(ShowOtherIncidentVaule());
                break;
        }
        
    }

    //显示突发事件按钮根据突发时间类型显示
    void ShowOtherIncidentButton(int type, Transform incidentShow)
    {
        Debug.LogError("ShowOtherIncidentButton");
        showType = type;
        influence = influence;
        this.incidentShow = incidentShow;
        StartCoroutine(PlayOtherIncident());
        
        //外部突发事件
        var btn =otherIncident.FindChild("btn");
    }

    //做文字动态显示
    IEnumerator InfoShow(string des, UILabel label)
    {
        int len = des.Length;
        int i = 0;
        while (i < len)
        {
            if (label == null)
            {
                yield break;
            }
            label.text = des.Substring(0, i + 1);
            yield return new WaitForSeconds(0.04f);
            i += 1;

        }
    }


    //更新能力提升
    void UpdateUpAblity(BaseIncidentTemplate incidentTemplate)
    {
        ToolSet.RestoreSpeen();
        Debug.LogWarning("incidentStaff" + incidentStaff.staffType + "id" + incidentStaff.m_SerialId);
        upAblity.FindChild("IfUpAblity/title2/Label").GetComponent<UILabel>().text = upAblityName[(int)incidentStaff.staffType - 1] + "增强挑战";
		upAblity.FindChild("IfUpAblity/title2/type").GetComponent<UISprite>().spriteName = "type" + (int)incidentStaff.staffType;
        var talkPan = upAblity.transform.FindChild("talkpanel");
        talkPan.gameObject.SetActive(true);
        upAblity.transform.FindChild("IfUpAblity").gameObject.SetActive(false);
        talkPan.FindChild("head").GetComponent<UISprite>().spriteName =incidentStaff.staffTemplate.m_model;
        talkPan.FindChild("typeIcon").GetComponent<UISprite>().spriteName ="type" + (int)incidentStaff.staffType;
        talkPan.FindChild("name").GetComponent<UILabel>().text = incidentStaff.staffTemplate.m_name;
        talkPan.FindChild("start/start" + incidentStaff.grade).gameObject.SetActive(true);
        Debug.Log("incidentStaff.staffType" + incidentStaff.staffType);
        talkPan.FindChild("info").GetComponent<UILabel>().text = "老板，\n\n我想尝试提高游戏的[420949]" + upAblityName[(int)incidentStaff.staffType - 1] + "[-]，能让我试试吗？";
        UpablityAuto();
    }

    /// <summary>
    /// Parameterless wrappers so that button messages and the AutoHandle delegate can call
    /// TalkButton_Event.
    /// </summary>
    void TalkButton_Event0()
    {
        TalkButton_Event(0);
    }
    void TalkButton_Event1()
    {
        TalkButton_Event(1);
    }

    //更新能力提升自动关闭        
    void UpablityAuto()
    {
        if (ClientSocketData.createGameData.progressDetailHandle_Read.gameType != ConfigurationChange.CHAM_STYLE)
        {
            return;
        }
        StopCoroutine("AutoCloseBtn");
        autoHandle = TalkButton_Event1;
        autoLabel = upAblity.FindChild("tips");
        autoLabel.gameObject.SetActive(true);
        autoScene = 20;
        StartCoroutine("AutoCloseBtn");
    }
    //是否尝试进行能力提升
    public void TalkButton_Event(int index)
    {
        StopCoroutine("AutoCloseBtn");
        MainScripts.musicManage.PlayButtonMusic();
        if (index == 0)
        {
            //打开能力提升面板
            upAblity.transform.FindChild("talkpanel").gameObject.SetActive(false);
            upAblity.FindChild("IfUpAblity").gameObject.SetActive(true);
            upAblity.FindChild("IfUpAblity/staffInfo").gameObject.SetActive(true);
            UpdateStaffInfo();
            UpdateStaffShow();
            UpablityAuto();
        }else{
            IncidentRoleReset();
            CloseIncident();
        }
    }

    void IfBeignUpAblity0()
    {
        IfBeignUpAblity(0);
    }
	
    //更改员工信息面板信息
    void UpdateStaffInfo()
    {
        
        // Each staff type owns three consecutive StaffAbility values: type t uses (t-1)*3 through
        // (t-1)*3+2. For example, type 2 uses 3, 4 and 5. The numbers shown include equipment.
        var playerInfo = upAblity.FindChild("IfUpAblity/staffInfo/info");
        int staffType = (int)incidentStaff.staffType;
        for (int i = 0; i < 3; i++)
        {
            var staffIndex = (StaffAbility)((staffType - 1) * 3 + i);
            playerInfo.FindChild("infoText" + i).GetComponent<UILabel>().text = Staff.GetStaffAbilityName(staffIndex);
            var baseVaule = incidentStaff.GetStaffAttributeOfNumWithEquip(i + 1);
            playerInfo.FindChild("infoNum" + i).GetComponent<UILabel>().text  = baseVaule.ToString();
        }
        // The challenge cost is the second item of incident 1's m_cost multiplied by company
        // level. For example, 200 at level 3 costs 600. IfBeignUpAblity and playPlan compute it
        // the same way.
        int []cost = CommonFunction.StringToIntArray2(MainScripts.GetDataBase.incident[1].m_cost);
        int trueCost =  MainScripts.playDataManage.company.companyInfo.m_CompanyLevel * cost[1];
       upAblity.FindChild("IfUpAblity/staffInfo/chooseIfUp/yes/cost").GetComponent<UILabel>().text = CommonFunction.ResourceToStr(trueCost);

    }
	
    //更改员工展示信息
    void UpdateStaffShow()
    {
		string typeName = upAblityName[(int)incidentStaff.staffType-1] +"增强挑战";
        var playerShow = upAblity.FindChild("IfUpAblity/staffShow");
        playerShow.FindChild("nameLabel").GetComponent<UILabel>().text = incidentStaff.m_Name;
        playerShow.FindChild ("nameLabel").transform.GetComponent<UILabel>().color = ConfigurationChange.STAFF_NAME_COLOR[incidentStaff.grade-1];
        playerShow.FindChild("playTitle").GetComponent<UILabel>().text = incidentStaff.staffTemplate.m_title;
        var player = playerShow.FindChild("player");
        Debug.LogWarning("UpdateStaffShow");
        string tempName = incidentStaff.staffTemplate.m_model;

        // Loads the staff's model from Resources. If that model is missing, it falls back to role
        // plus the type number plus 001, e.g. "role3001" for type 3. The fixed scale, position and
        // rotation place it in the preview slot, where it loops act1004.
        GameObject staffPrefab = Resources.Load("Model/Role/" + tempName) as GameObject;
        if (staffPrefab == null )
        {
            staffPrefab = Resources.Load("Model/Role/role"+(int)incidentStaff.staffType +"001") as GameObject;
        }
        var gameObjectRole = (GameObject)Instantiate(staffPrefab);
        gameObjectRole.name = "role";
        gameObjectRole.transform.parent = player;
        gameObjectRole.transform.localScale = new Vector3(921.4665F, 921.4147F, 921.4666F);
        gameObjectRole.transform.localPosition = new Vector3(-103.8195F, -77.60895F, -230.7031F);
        gameObjectRole.transform.localRotation = Quaternion.Euler(2.705346F, 212.362F, 0.9502423F);
        var role = gameObjectRole.AddComponent<Role>();
        role.m_Animation = role.transform.GetComponent<Animation>();
        role.Play("act1004", WrapMode.Loop, 1f);
        playerShow.FindChild("nameLabel").GetComponent<UILabel>().text = incidentStaff.m_Name;
    }

    /// <summary>
    /// Index 0 declines: it sends m_result 1 and closes. Any other index tries the challenge: it
    /// first checks that the company fund covers the cost, then sends m_result 0. The result itself
    /// is read later by playPlan.
    /// </summary>
    public void IfBeignUpAblity(int index)
    {
        StopCoroutine("AutoCloseBtn");
        if (index == 0)
        {
            Incident_Data.SureIncident_Write sureIncident_Write = ClientSocketData.incidentData.sureIncident_Write;
            sureIncident_Write.m_result = 1;
            sureIncident_Write.Send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);
            CloseIncident();
            IncidentRoleReset();
        }
        else
        {
            int []cost = CommonFunction.StringToIntArray2(MainScripts.GetDataBase.incident[1].m_cost);
            int trueCost =  MainScripts.playDataManage.company.companyInfo.m_CompanyLevel * cost[1];
            if (MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyFund] < trueCost)
            {
                MainScripts.GetAnchor.GetComponent<NewsHandle>().PlayWindWorlds("资金不足，无法提升");
                return;
            }
            Incident_Data.SureIncident_Write sureIncident_Write = ClientSocketData.incidentData.sureIncident_Write;
            sureIncident_Write.m_result = 0;
            sureIncident_Write.Send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);

			// Disabling the yes button's collider stops a second request from being sent while the
			// first is pending.
			upAblity.FindChild("IfUpAblity/staffInfo/chooseIfUp/yes").GetComponent<BoxCollider>().enabled = false;
        }
    }


    //当完成突发事件的时候，让角色返回
    void IncidentRoleReset()
    {
        // In mode 1 the role also walks back to its starting position, the reverse of the walk
        // started in OpenIncident.
        MainScripts.GetAnchor.GetComponent<CreateGameEventHandle>().MakeGameSpeenUpHandle();
        if (CommonFunction.MakeGameType() == 1)
        {
            incidentRole.GoToPos(incidentRole.m_initialPos, RoleActionState.ReturnToBossIncident);
        }
    }


    //播放能力提升方案测试结果
    public void playPlan()
    {
        int []cost = CommonFunction.StringToIntArray2(MainScripts.GetDataBase.incident[1].m_cost);
        int trueCost =  MainScripts.playDataManage.company.companyInfo.m_CompanyLevel * cost[1];
        MainScripts.GetAnchor.GetComponent<ResultSalesHandle>().SetAddYanfaCost(trueCost);
		Incident_Data.SureIncident_Read sureIncident_Read = ClientSocketData.incidentData.sureIncident_Read;
		Debug.Log("sureIncident_Read.m_result" + sureIncident_Read.m_result);
		ifSuccess = sureIncident_Read.m_result == 0?true:false;

        Debug.Log("ifSuccess" + ifSuccess);
        upAblity.FindChild("IfUpAblity/staffInfo").gameObject.SetActive(false);
        upAblity.FindChild("IfUpAblity/planPanel").gameObject.SetActive(true);
        MainScripts.musicManage.PlaySingleMusic("music1024");
      
        float planPan = 0f;
        if (ifSuccess)
        {
            planPan = 1;
        }
        else
        {
            planPan = Random.Range(0.6f,0.85f);
        }
		StartCoroutine(playPlanShow(ifSuccess, planPan));
		Debug.Log("ifSuccess" + ifSuccess);
    }
	
	//播放测试方案ui显示
    IEnumerator playPlanShow(bool ifSuccess, float planpan)
    {
        UISprite panSprite = upAblity.FindChild("IfUpAblity/planPanel/Foreground").GetComponent<UISprite>();
        //播放进度条
        panSprite.width = 0;
        float waitTime = 0.02f;
        bool moveFlag = true;
        var movePan = 0.02f;
        var maxWidth = 383;
        while (moveFlag)
        {
            if (planpan *maxWidth - panSprite.width <= movePan * maxWidth )
            {
                panSprite.width = (int)(planpan * maxWidth);
                moveFlag = false;
                Debug.Log("jiesu");
                break;
            }
            panSprite.width += (int)(movePan * maxWidth);
            yield return new WaitForSeconds(waitTime);

        }

        //结果显示特效
        Transform resultEffect = upAblity.FindChild("IfUpAblity/planPanel/resultEffect");
        if (ifSuccess)
        {
            yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", "effect1045_01", Resource_Type.Resource_Effect));
            GameObject effect = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1045_01", resultEffect, Resource_Type.Resource_Effect);
            effect.GetComponent<EffectHandle>().enabled = false;
            this.Invoke("ShowUpAbilty", 1.5f);
        }
        else
        {
            yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", "effect1045_02", Resource_Type.Resource_Effect));
            GameObject effect = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1045_02", resultEffect, Resource_Type.Resource_Effect);
            effect.GetComponent<EffectHandle>().enabled = false;
            yield return new WaitForSeconds(1.5f);
            upAblity.FindChild("IfUpAblity/ExitButton").GetComponent<BoxCollider>().enabled = true;
            upAblity.FindChild("IfUpAblity/ExitButton").gameObject.SetActive(true);
            UpablityAuto();
        }
    }

    //显示提升的能力值的动画以及音效
    void ShowUpAbilty()
    {
        upAblity.transform.FindChild("IfUpAblity/playshow").gameObject.SetActive(true);
        upAblity.transform.FindChild("IfUpAblity/planPanel").gameObject.SetActive(false);
        Transform playerShow = upAblity.FindChild("IfUpAblity/staffShow");
        playerShow.FindChild("player/role").GetComponent<Role>().Play("act1006", WrapMode.Loop, 1f);
        // The amount added comes from the server reply, not from the bar animation.
        addAbiltyVaule = ClientSocketData.incidentData.sureIncident_Read.m_AddVaule;
        var spriteName = "up" + ((int)incidentStaff.staffType - 1);
        upAblity.transform.FindChild("IfUpAblity/playshow/icon").GetComponent<UISprite>().spriteName = spriteName;
		upAblity.transform.FindChild("IfUpAblity/iconpos").gameObject.SetActive(true);
        upAblity.transform.FindChild("IfUpAblity/iconpos").GetComponent<UISprite>().spriteName = spriteName;
        StartCoroutine(UpAbiltyPlay(addAbiltyVaule));
    }


    //显示能力提升全过程
    IEnumerator UpAbiltyPlay(int playVaule)
    {
        addAbiltyPan = 0;
        Transform iconpos = upAblity.FindChild("IfUpAblity/iconpos");
        iconpos.gameObject.SetActive(true);
        Transform playshow = upAblity.transform.FindChild("IfUpAblity/playshow");
        float eachTime = SHOWTIME / playVaule;
        Debug.Log("eachTime" + eachTime);
		if (eachTime < 0.1f)
		{
			eachTime = 0.1f;
		}
		Debug.Log("eachTime" + eachTime);
        int addTimes = (int)(SHOWTIME / eachTime);
        float addVauleEach = (float)playVaule / (float)addTimes;
        Debug.Log("addVauleEach" + addVauleEach);
        float time = Time.time;
        float addpan = 0;
        while (addpan < playVaule)
        {
            addpan += addVauleEach;
            StartCoroutine(UpAbiltyPlayItem(addVauleEach, playVaule));
            yield return new WaitForSeconds(eachTime);
        }
        // 1.4 s equals one icon's 0.4 s rise plus its 1 s fall, so the last icon has landed before
        // the exit button appears.
        yield return new WaitForSeconds(1.4f);
        Transform staffShow = upAblity.FindChild("IfUpAblity/staffShow");
        staffShow.FindChild("player/role").GetComponent<Role>().Play("act1007", WrapMode.Loop, 1f);
        upAblity.FindChild("IfUpAblity/ExitButton").GetComponent<BoxCollider>().enabled = true;
        upAblity.FindChild("IfUpAblity/ExitButton").gameObject.SetActive(true);
        UpablityAuto();
        yield return new WaitForSeconds(0.5f);
        // Market staff stop here without the fly-to-bar animation or the top bar update.
        if (incidentStaff.staffType == StaffType.Market)
        {
            yield break;
        }
        Transform iconFly = upAblity.FindChild("IfUpAblity/iconFly");
        iconFly.gameObject.SetActive(true);
        var spriteName = "up" + ((int)incidentStaff.staffType - 1);
        iconFly.GetComponent<UISprite>().spriteName = spriteName;
        iconFly.FindChild("Label").GetComponent<UILabel>().text = "+" + addAbiltyVaule;
        iconFly.parent = upAblity.FindChild("IfUpAblity");
        TweenPosition tp = iconFly.GetComponent<TweenPosition>();
        Vector3 toPos = new Vector3(-226, -282, 0f);
        if (incidentStaff.staffType == StaffType.Artist)
        {
            toPos = new Vector3(-68, -282, 0f);
        }
        else if (incidentStaff.staffType == StaffType.Programmer)
        {
            toPos = new Vector3(70, -282, 0f);
        }
        tp.to = toPos;
        tp.duration = 1f;
        tp.enabled = true;
        yield return new WaitForSeconds(1f);
        if (iconFly != null)
        {
            iconFly.gameObject.SetActive(false);
        }
        // The top bar slot is staffType - 2. The bar is updated only after the flying icon has
        // reached its target position.
        if (CommonFunction.MakeGameType() == 1)
        {
             MainScripts.GetAnchor.GetComponent<MakeGameTopBarHandle>().freshMakeGameValue((int)incidentStaff.staffType - 2, addAbiltyVaule,true);
        }
        else if (CommonFunction.MakeGameType() == 2)
        {
            MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().freshMakeGameValue((int)incidentStaff.staffType - 2, addAbiltyVaule, true);
        }
    }
	
	//播放能力提升item
    IEnumerator UpAbiltyPlayItem(float addVauleEach, int endVaule)
    {
        Transform playshow = upAblity.transform.FindChild("IfUpAblity/playshow");
        GameObject iconItem = playshow.FindChild("icon").gameObject;
        GameObject icon = (GameObject)Instantiate(iconItem);
        icon.transform.localPosition = new Vector3(-107, 57, 0);
        icon.transform.parent = iconItem.transform.parent;
        icon.transform.localScale = new Vector3(1F, 1F, 1F);
        var tp = icon.GetComponent<TweenPosition>();
        tp.from = new Vector3(-227, 57, 0f);
        tp.to = new Vector3(-227, 141, 0f);
        tp.duration = 0.4f;
        tp.Play(true);
        yield return new WaitForSeconds(0.4f);
        icon.transform.localPosition = new Vector3(86, 141, 0f);
        tp.ResetToBeginning();
        tp.from = new Vector3(86, 141, 0f);
        tp.to = new Vector3(86, -30, 0f);
        tp.duration = 1f;
        tp.enabled = true;
        tp.Play(true);
        yield return new WaitForSeconds(1f);
        Destroy(icon);

        addAbiltyPan += addVauleEach;
        if (addAbiltyPan > endVaule)
        {
            addAbiltyPan = endVaule;
        }
        playshow.FindChild("numLabel").GetComponent<UILabel>().text = ((int)addAbiltyPan).ToString();
        Transform iconpos = upAblity.FindChild("IfUpAblity/iconpos");
        TweenPosition tppos = iconpos.GetComponent<TweenPosition>();
        iconpos.localPosition = new Vector3(86, -30, 0);
        tppos.ResetToBeginning();
        tppos.duration = 0.1f;
        tppos.Play(true);
        yield return new WaitForSeconds(0.1f);
        iconpos.localPosition = new Vector3(86, -35, 0);
        tppos.Play(false);
        yield return new WaitForSeconds(0.1f);
        iconpos.localPosition = new Vector3(86, -30, 0);
    }
    //能力提升结果界面事件
    void ExitButton_Event()
    {
        MainScripts.musicManage.PlayButtonMusic();
        upAblity.FindChild("IfUpAblity").gameObject.SetActive(false);
        var talkpan = upAblity.transform.FindChild("talkpanel");
        talkpan.gameObject.SetActive(true);
        talkpan.FindChild("Button").GetComponent<UIGameButtonMessage>().index = 1;
        if (ifSuccess)
        {
            talkpan.FindChild("info").GetComponent<UILabel>().text = "游戏的" + upAblityName[(int)incidentStaff.staffType - 1] + "增加了，总算没有辜负你的信任，我现在已经开始期待这个游戏的最终表现了。";
        }
        else
        {
            talkpan.FindChild("info").GetComponent<UILabel>().text = "之前估算的过于乐观了，导致这次挑战失败，但请放心，挑战不成功也不会对正在制作的游戏产生负面影响。";
        }
    }
    //排查突发事件是否含有某个 突发事件
    public bool IsHaveIncidentId(int incidentID)
    {
        bool flag = false;
        Incident_Data.TriggerIncident_Read triggerIncident_Read = ClientSocketData.incidentData.triggerIncident_Read;

        if (triggerIncident_Read.incidents == null || triggerIncident_Read.incidents.Count <= 0)
        {
            return flag;
        }
        foreach (incidentType incidentTypeItem in triggerIncident_Read.incidents)
        {
            if (incidentTypeItem.incidentID == incidentID)
            {
                flag =true;
                break;
            }
        }
        return flag;
    }

    //排查突发事件是否存在某个事件
    public bool IsHaveFlagIncident(incidentStage stage)
    {
        Incident_Data.TriggerIncident_Read triggerIncident_Read = ClientSocketData.incidentData.triggerIncident_Read;

        if (triggerIncident_Read.incidents == null || triggerIncident_Read.incidents.Count <= 0)
        {
            return false;
        }
        foreach (incidentType incidentTypeItem in triggerIncident_Read.incidents)
        {
            if (MainScripts.GetDataBase.incident[incidentTypeItem.incidentID].m_showtime == (int)stage)
            {
                return true;
            }
        }
        return false;
    }


    /// <summary>
    /// Pauses the timer and asks for the stage's suit skill. If there is no stage, SendStaffSuit
    /// resumes the timer.
    /// </summary>
    private void EnyStageEnd()
    {
        MainScripts.GetAnchor.GetComponent<CreateGameEventHandle>().stopMakeGameTime(true);
        SendStaffSuit();
    }


    //结束之后，并发送当前阶段的套装消息
    private void SendStaffSuit()
    {
        var stage = MakeGamePlan();
        if (stage == 0)
        {
            MainScripts.GetAnchor.GetComponent<CreateGameEventHandle>().stopMakeGameTime(false);
            return;
        }
        byte stage1 = (byte)(stage - 1);
        Debug.LogError("stage" + stage1);
        MainScripts.GetAnchor.GetComponent<SuitSkillHandle>().SendSuitSkill(stage1);
    }


    //得到度缓员工Id
    public int GoodWorkStaffId()
    {
        return goodWorkStaffId;
    }

    //清空低迷员工Id
    public void CleanGoodWorkStaffId()
    {
        goodWorkStaffId = -1;
    }

    //得到额外加上的关注度
    public int GetAddAttention()
    {
        return addAttention;
    }

    //初始化额外关注度
    public void InitAddAttention()
    {
        addAttention = 0;
    }
}
