/*
 * Drives the story-task (main quest) UI. It loads the task panel on demand and fills it from the
 * first StoryQuest task in the task manager plus its row in the task template table. From that
 * panel it either routes a "goto" press to another screen or sends a reward-claim request. It also
 * loops a flip-and-tooltip animation on the strategy button and animates the company exp bar
 * across level-ups. Level-ups open a level-up panel with effects and music, and reward icons fly
 * to the top bar when a task finishes or the level panel closes. Shared state: m_taskPanel and
 * m_LevelUpPanel are created lazily and destroyed on close, ShowLvRew carries the level from
 * UpdateLevelPanel to ShowGetLevelPanel, and mainTaskResource must fill mainTaskRes before
 * FinishGewRewShow uses it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Umeng;

public class UITaskNewHandle : MonoBehaviour
{
    //剧情任务UI条，主线任务
    private const float EFFECT_PLAY_TIME = 3f;

    /// <summary>
    /// Instantiated by the first OpenTask and destroyed by CloseTaskPanel, so a null value means
    /// the panel is not open; AccapeTaskHandle and FinishGewRewShow both check it before touching
    /// the panel.
    /// </summary>
    public GameObject m_taskPanel;

    /// <summary>
    /// Task last drawn by UpdateTaskPanel; it is reset to null at the start of every refresh.
    /// </summary>
    Task storyTask;//剧情任务

    /// <summary>
    /// Created lazily by OpenLevelUp and handed to LoadingResourceType.DestoryObject by
    /// CloseLevelPanel.
    /// </summary>
    GameObject m_LevelUpPanel;

    /// <summary>
    /// Level stored by UpdateLevelPanel so that ShowGetLevelPanel, which runs when the panel is
    /// closed, reads the same lvup row (index ShowLvRew - 1).
    /// </summary>
    int ShowLvRew = 0;

    /// <summary>
    /// Set true by FinishTaskHandle outside section 0, and set back to false by OpenTask,
    /// ComPanyExpHandle and ShowGetLevelPanel.
    /// </summary>
    public bool isPlayFinishTask = false;

    /// <summary>
    /// Resource snapshot filled by mainTaskResource and passed to UpdateResourceInfo 1.3 seconds
    /// after the finish-reward flights start.
    /// </summary>
    Company_Data.CompanyResource_Read mainTaskRes;

    void Start()
    {

    }

    #region 任务牌子
    /// <summary>
    /// [UI事件]，按下“任务”按钮后调用
    /// </summary>
    public void OpenTaskBtn()
    {
        // The button does nothing while MainViewHandle reports strategyBtn as not usable.
        if (!MainScripts.GetAnchor.GetComponent<MainViewHandle>().IsCanUseButton(ButtonFlag.strategyBtn))
            return;

        // Runs as a coroutine because on device the panel may first have to be downloaded from an
        // asset bundle.
        StartCoroutine(OpenTask());
    }
    /// <summary>
    /// [逻辑函数，资源加载等待]，打开任务面板操作逻辑
    /// </summary>
    /// <returns></returns>
    public IEnumerator OpenTask()
    {
        // The panel is loaded once; later calls reuse the existing instance and only refresh its
        // contents.
        if (m_taskPanel == null)
        {
            // In the editor the panel loads directly from the resource path. Otherwise the bundle
            // download is awaited before instantiating, so the refresh below runs after the panel
            // exists.
            if (MainScripts.isEditor)
            {
                LoadingResourceType.GetResourceLoad(out m_taskPanel, "Windows/Task/TaskPanel_new", MainScripts.GetAnchor.transform, true);
            }
            else
            {
                LoadingAssetBundle temScript = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>();
                yield return StartCoroutine(temScript.DownLoadBundle(string.Empty, "TaskPanel_new", Resource_Type.Resource_Windows));
                m_taskPanel = temScript.InstanceObject("TaskPanel_new", MainScripts.GetAnchor.transform, Resource_Type.Resource_Windows, true);
            }
        }
        isPlayFinishTask = false;
        // The default id 0 makes the refresh show the first story task it finds.
        UpdateTaskPanel();
    }
    /// <summary>
    /// [数据刷新函数]，用于刷新界面上的数据
    /// </summary>
    /// <param name="taskId"></param>
    void UpdateTaskPanel(int taskId = 0)
    {
        // With taskId 0 the story task is searched for; any other id is read straight from the
        // dictionary.
        Debug.Log("taskId" + taskId);
        Dictionary<int, Task> allTask = MainScripts.playDataManage.taskManage.taskList;
        storyTask = null;
        if (taskId == 0)//显示剧情任务数据
        {
            // The first StoryQuest met while enumerating the values is used, the same search as in
            // StoryTask and PlayStoryTaskBubble.
            foreach (var task in allTask.Values)
            {
                if (task.taskType == TaskType.StoryQuest)
                {
                    storyTask = task;
                    break;
                }
            }
        }
        else if (taskId != 0)
        {
            // The dictionary indexer throws KeyNotFoundException when the id is not in the task
            // list.
            storyTask = allTask[taskId];
        }

        // With no story task the error is logged and the panel keeps whatever it showed before.
        if (storyTask == null)
        {
            Debug.LogError("storyTask == null");
            return;
        }

        // The template row, keyed by task id, supplies the texts, the target count and the rewards
        // shown below.
        BaseTaskTemplate taskTemplate = MainScripts.GetDataBase.task[storyTask.taskId];
        Transform taskPanel = m_taskPanel.transform.FindChild("taskPanel");

        Transform npc = taskPanel.FindChild("npc");
        // The NPC head uses the role name with the suffix "_1", while the strategy-button bubble
        // uses the role name alone.
        npc.FindChild("head").GetComponent<UISprite>().spriteName = taskTemplate.m_role + "_1";
        taskPanel.FindChild("taskInfo").GetComponent<UILabel>().text = taskTemplate.m_performance;

        Transform schedule = taskPanel.transform.FindChild("schedule");
        schedule.transform.FindChild("targetInfo").GetComponent<UILabel>().text = taskTemplate.m_targetdes;

        schedule.transform.FindChild("targetVaule").GetComponent<UILabel>().text = ToolSet.RegularizationIntValue(taskTemplate.m_parameter);
        schedule.transform.FindChild("schedule").GetComponent<UILabel>().text = ToolSet.RegularizationIntValue(storyTask.schedule);


        string scheduleMax = ToolSet.RegularizationIntValue(taskTemplate.m_parameter);
        // For templates whose m_type is 19 the denominator shows "/1" instead of the parameter;
        // e.g. a parameter of 500 normally shows "/500".
        if (taskTemplate.m_type == 19)
        {
            scheduleMax = "1";
        }

        schedule.transform.FindChild("scheduleMax").GetComponent<UILabel>().text = "/" + scheduleMax;


        Transform rew = taskPanel.FindChild("rew");
        UpdateRewPanel(rew, taskTemplate);

        // A COMPLETE task shows only the reward button, carrying the task id in its
        // UIGameButtonMessage index. WAIT hides it and shows goto only when m_interface is
        // nonzero, with the template id as index. Any other state leaves both buttons as they
        // were.
        if (storyTask.taskState == TaskState.COMPLETE)
        {
            taskPanel.FindChild("button/goto").gameObject.SetActive(false);
            taskPanel.FindChild("button/rew").gameObject.SetActive(true);
            taskPanel.FindChild("button/rew").GetComponent<UIGameButtonMessage>().index = storyTask.taskId;
        }
        else if (storyTask.taskState == TaskState.WAIT)
        {
            taskPanel.FindChild("button/rew").gameObject.SetActive(false);

            if (taskTemplate.m_interface == 0)
            {
                taskPanel.FindChild("button/goto").gameObject.SetActive(false);

            }
            else
            {
                taskPanel.FindChild("button/goto").gameObject.SetActive(true);
                taskPanel.FindChild("button/goto").GetComponent<UIGameButtonMessage>().index = taskTemplate.m_Id;
            }
        }


    }
    /// <summary>
    /// 用于刷新任务界面的奖励数据
    /// </summary>
    void UpdateRewPanel(Transform rewPanel, BaseTaskTemplate taskTemplate)
    {
        // Count is the next free reward slot. Rewards fill rew0, rew1, … in the fixed order cash,
        // exp, diamond, power, skipping zeros. E.g. no cash, exp 200 and diamond 5 puts exp in
        // rew0 and diamond in rew1 and hides rew2. FinishGewRewShow repeats this order to find the
        // same slots.
        int Count = 0;

        if (taskTemplate.m_rewardcash > 0)
        {
            Transform rew = rewPanel.FindChild("rew" + Count);
            rew.FindChild("num").GetComponent<UILabel>().text = "x" + taskTemplate.m_rewardcash.ResourceToStr().ToString();
            rew.FindChild("icon").GetComponent<UISprite>().spriteName = "z_ico_gold";
            Count++;
        }
        if (taskTemplate.m_rewardexp > 0)
        {
            Transform rew = rewPanel.FindChild("rew" + Count);
            rew.FindChild("num").GetComponent<UILabel>().text = "x" + taskTemplate.m_rewardexp.ResourceToStr().ToString();
            rew.FindChild("icon").GetComponent<UISprite>().spriteName = "z_ico_jy";
            Count++;
        }
        if (taskTemplate.m_rewarddiamond > 0)
        {
            Transform rew = rewPanel.FindChild("rew" + Count);
            rew.FindChild("num").GetComponent<UILabel>().text = "x" + taskTemplate.m_rewarddiamond.ResourceToStr().ToString();
            rew.FindChild("icon").GetComponent<UISprite>().spriteName = "z_ico_Diamonds";
            Count++;
        }
        if (taskTemplate.m_power > 0)
        {
            Transform rew = rewPanel.FindChild("rew" + Count);
            rew.FindChild("num").GetComponent<UILabel>().text = "x" + taskTemplate.m_power.ResourceToStr().ToString();
            rew.FindChild("icon").GetComponent<UISprite>().spriteName = "z_ico_Physical";
            Count++;
        }
        Debug.Log("count" + Count);
        // Hides the remaining slots up to rew2; when Count is 3 or 4 the loop does not run.
        for (int i = Count; i < 3; i++)
        {
            Transform rew = rewPanel.FindChild("rew" + i);
            rew.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// [逻辑函数]，关闭界面逻辑函数
    /// </summary>
    void CloseTaskPanel()
    {
        // Unity's Destroy removes the object at the end of the frame, after which the field
        // compares equal to null through Unity's overloaded ==, which the null checks in OpenTask
        // rely on.
        if (m_taskPanel != null)
            Destroy(m_taskPanel);
    }
    /// <summary>
    /// 界面事件
    /// 前往任务界面到所示系统界面
    /// </summary>
    void GoToEvent(int index)
    {

        // index is a task template id, as set on the goto button; the template's m_interface picks
        // the target screen.
        BaseTaskTemplate taskTemplate = MainScripts.GetDataBase.task[index];
        int _Interface = taskTemplate.m_interface;

        // The task panel is closed before switching so it does not stay over the opened view.
        CloseTaskPanel();

        // Values 1 to 8 each open one view; any other value only closes the panel. Case 1 passes
        // the template's theme and game type to new-game creation, and cases 2 to 4 open the
        // decision view on tabs 0, 1 and 2.
        switch (_Interface)
        {
            case 1:
                int _Theme = taskTemplate.m_theme;
                int gameType = taskTemplate.m_gametype;
                MainScripts.GetAnchor.GetComponent<MakeNewGameHandle>().OpenCreateNewGameInMatch(0, _Theme, gameType);
                break;
            case 2:
                MainScripts.GetAnchor.GetComponent<DecisionViewHandle>().OpenDecisionView(0);
                break;
            case 3:
                MainScripts.GetAnchor.GetComponent<DecisionViewHandle>().OpenDecisionView(1);
                break;
            case 4:
                MainScripts.GetAnchor.GetComponent<DecisionViewHandle>().OpenDecisionView(2);
                break;
            case 5:
                MainScripts.GetAnchor.GetComponent<UIStaffFosterHandle>().OpenStaffFoster(-1);
                break;
            case 6:
                MainScripts.GetAnchor.GetComponent<FriendViewHandle>().OpenFriendView(0);
                break;
            case 7:
                StartCoroutine(MainScripts.GetAnchor.GetComponent<UIOutsourcing>().OpenOutSourcing());
                break;
            case 8:
                MainScripts.GetAnchor.GetComponent<MainViewHandle>().OpenRecruitBtn();
                break;
        }
    }
    #endregion

    /// <summary>
    /// [逻辑函数],接受任务后显示任务内容
    /// </summary>
    /// <param name="TaskId"></param>
    public void AccapeTaskHandle(int TaskId)
    {
        // Refreshes only an open panel; when it is closed the accepted task appears on the next
        // OpenTask.
        if (m_taskPanel == null)
        {
            Debug.LogError("m_taskPanel == null");
            return;
        }
        // Passing the accepted id shows that task rather than the first story task found.
        UpdateTaskPanel(TaskId);

    }

    public void StoryGetRew(int taskId)
    {
        // The dictionary indexer throws when taskId is not in the task list.
        Task task = MainScripts.playDataManage.taskManage.taskList[taskId];
        Debug.Log("taskId" + taskId);
        // A claim request is sent only for COMPLETE tasks. The id goes into the shared write
        // struct, which is then sent through the game TCP client's write cache.
        if (task.taskState == TaskState.COMPLETE)
        {
            ClientSocketData.taskData.taskRew_Write.taskId = taskId;
            ClientSocketData.taskData.taskRew_Write.Send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);

        }
    }

    #region 剧情任务主任务特效
    /// <summary>
    /// 播放剧情任务特效
    /// </summary>
    public void StartStoryTaskBubble()
    {
        // Started by name so the string-based StopCoroutine can cancel a running loop first,
        // keeping a single loop alive.
        StopCoroutine("PlayStoryTaskBubble");
        StartCoroutine("PlayStoryTaskBubble");
    }

    /// <summary>
    /// 循环播放剧情任务图标特效
    /// </summary>
    /// <returns></returns>
    IEnumerator PlayStoryTaskBubble()
    {
        Dictionary<int, Task> taskList = MainScripts.playDataManage.taskManage.taskList;

        Task storyTask = null;//剧情任务
        foreach (var task in taskList.Values)
        {
            if (task.taskType == TaskType.StoryQuest)
            {
                storyTask = task;
                break;
            }
        }

        // With no story task, a task not in WAIT, or section 0, it checks again after 60 seconds.
        // The restart is also by name so StartStoryTaskBubble can stop it.
        if (storyTask == null || storyTask.taskState != TaskState.WAIT || MainScripts.playDataManage.taskManage.section == 0)
        {
            yield return new WaitForSeconds(60);
            StartCoroutine("PlayStoryTaskBubble");
            yield break;
        }

        // The flip lasts 0.3 seconds per half. bg turns edge-on (Y -90), then head turns from -90
        // back to 0, so the role head replaces the background.
        float rotationTime = 0.3f;

        Transform mainPane = MainScripts.GetAnchor.GetComponent<MainViewHandle>().m_mainPane.transform;
        Transform strategyBtn = mainPane.FindChild("Left-Btns/strategyBtn");

        Transform bg = strategyBtn.FindChild("bg");
        Transform head = strategyBtn.FindChild("head");
        // The head shows the role name without the "_1" suffix used on the task panel.
        head.GetComponent<UISprite>().spriteName = MainScripts.GetDataBase.task[storyTask.taskId].m_role;

        bg.localEulerAngles = Vector3.zero;
        head.localEulerAngles = new Vector3(0, -90, 0);
        Quaternion quater = Quaternion.Euler(0, -90, 0);
        TweenRotation.Begin(bg.gameObject, rotationTime, quater);
        yield return new WaitForSeconds(rotationTime);

        head.gameObject.SetActive(true);
        quater = Quaternion.Euler(0, 0, 0);
        TweenRotation.Begin(head.gameObject, rotationTime, quater);

        Transform talkPanel = strategyBtn.FindChild("talkPanel");
        string talkStr = MainScripts.GetDataBase.task[storyTask.taskId].m_tooltip;
        talkPanel.FindChild("Label").GetComponent<UILabel>().text = talkStr;

        // The scale and alpha are reset because the previous pass faded the bubble to alpha 0.
        talkPanel.localScale = Vector3.zero;
        talkPanel.gameObject.SetActive(true);
        talkPanel.GetComponent<UIPanel>().alpha = 1;

        // After 1 second the bubble's TweenScale is replayed from its start; the text then stays
        // for 7 seconds.
        yield return new WaitForSeconds(1);
        TweenScale ts = talkPanel.GetComponent<TweenScale>();
        ts.ResetToBeginning();
        ts.Play(true);

        yield return new WaitForSeconds(7);
        //过程中自动关闭牌子
        if (talkPanel == null)
            yield break;
        // Fades the bubble to alpha 0 over 0.5 seconds, then waits 1 second before flipping back.
        TweenAlpha.Begin(talkPanel.gameObject, 0.5f, 0);
        yield return new WaitForSeconds(1);

        //剧情标识闪烁
        quater = Quaternion.Euler(0, -90, 0);
        // Reverse flip: head turns edge-on and then bg returns to 0, restoring the plain button.
        TweenRotation.Begin(head.gameObject, rotationTime, quater);
        yield return new WaitForSeconds(rotationTime);
        quater = Quaternion.Euler(0, 0, 0);
        TweenRotation.Begin(bg.gameObject, rotationTime, quater);

        // A full pass is about 0.3 + 1 + 7 + 1 + 0.3 + 60 ≈ 69.6 seconds before the loop starts
        // again.
        yield return new WaitForSeconds(60);
        StartCoroutine("PlayStoryTaskBubble");
    }
    #endregion

    #region 公司等级经验变化的处理


    /// <summary>
    /// [总处理函数],
    /// </summary>
    public IEnumerator ComPanyExpHandle(int oldLv, int oldExp, int nowLv, int nowExp)
    {
        // Combined with PlayCompanyExp's own 0.8 second wait, the bar starts moving 1.7 seconds
        // after this call.
        yield return new WaitForSeconds(0.9f);
        yield return StartCoroutine(PlayCompanyExp(oldLv, oldExp, nowLv, nowExp));
        isPlayFinishTask = false;
        // The task panel or a guide is opened here only when no level was gained; after a
        // level-up, ShowGetLevelPanel does this once the level panel is closed.
        if (nowLv <= oldLv)
        {
            //先判断是否有需要显示的引导
            if (!MainScripts.GetAnchor.GetComponent<UIGuideHandle>().CheckIsHaveGuide())
            {
                StartCoroutine(OpenTask());
            }
            else
            {
                MainScripts.GetAnchor.GetComponent<UIGuideHandle>().CheckShowGuideInList(0);
            }
        }

        // The new level and exp are stored in the company data only after the bar animation has
        // finished.
        MainScripts.playDataManage.company.companyInfo.SetLvAndExp(nowLv, nowExp);
        MainScripts.GetAnchor.GetComponent<MainViewHandle>().UpdateMainCompanyExp();
    }
    /// <summary>
    /// 处理公司经验变化，和升级逻辑问题
    /// </summary>
    public IEnumerator PlayCompanyExp(int oldLv, int oldExp, int nowLv, int nowExp)
    {
        yield return new WaitForSeconds(0.8f);
        GameObject m_mainPane = MainScripts.GetAnchor.GetComponent<MainViewHandle>().m_mainPane;
        Transform Center_logo = m_mainPane.transform.FindChild("Top-Left-Btns/Center-logo");
        Transform exp = Center_logo.FindChild("exp");

        // Each pass with nowLv above oldLv fills the bar to full, raises oldLv by one, resets
        // oldExp and opens the level panel. When the levels match, the bar moves to nowExp's
        // fraction and the loop ends. E.g. lv3 at 50/100 to lv4 at 30/200 fills 0.5→1, opens level
        // 4, then fills 0→0.15.
        bool insFlag = true;
        while (insFlag)
        {
            if (nowLv > oldLv)
            {
                //表明已经升级
                //先插值到满；
                int maxExp = MainScripts.GetDataBase.lvup[oldLv].m_exp;
                // Fraction of the current level's requirement from lvup[oldLv]; 50 of 100 gives
                // 0.5.
                float oldFlile = (float)oldExp / (float)maxExp;
                yield return StartCoroutine(ShowExpMove(oldFlile, 1f, exp, nowLv));
                //在画面上显示升级
                //重置oldLv,oldExp
                oldLv++;
                // Sets the bar to empty and the level label to the final level before the next
                // pass.
                UpdateMainCompanyExp(nowLv, 0);
                oldExp = 0;
                // Not awaited, so the level panel loads while the bar continues filling.
                StartCoroutine(OpenLevelUp(oldLv));
            }
            else if (nowLv == oldLv)
            {
                int maxExp = MainScripts.GetDataBase.lvup[oldLv].m_exp;
                float oldFlile = (float)oldExp / (float)maxExp;
                float nowFile = (float)nowExp / (float)maxExp;

                yield return StartCoroutine(ShowExpMove(oldFlile, nowFile, exp, nowLv));
                insFlag = false;
            }

        }
    }
    /// <summary>
    /// 更新界面上的经验条数据
    /// </summary>
    public void UpdateMainCompanyExp(int lv, int exp)
    {
        GameObject m_mainPane = MainScripts.GetAnchor.GetComponent<MainViewHandle>().m_mainPane;
        if (m_mainPane != null)
        {
            Transform Center_logo = m_mainPane.transform.FindChild("Top-Left-Btns/Center-logo");
            // The fill is exp divided by the level's requirement; e.g. 30 of 200 gives 0.15.
            Center_logo.FindChild("exp").GetComponent<UISprite>().fillAmount = exp / (float)MainScripts.GetDataBase.lvup[lv].m_exp;
            Center_logo.FindChild("lv").GetComponent<UILabel>().text = lv.ToString();
        }
    }
    /// <summary>
    /// 显示主界面公司经验条的移动
    /// </summary>
    /// <returns></returns>
    IEnumerator ShowExpMove(float oldVaule, float newVaule, Transform expTran, int nowLv)
    {
        UISprite expSprite = expTran.GetComponent<UISprite>();
        expSprite.fillAmount = oldVaule;

        float changeVaule = newVaule - oldVaule;

        float fillamount = oldVaule;
        bool moveFlag = true;  //移动标志
        while (moveFlag)
        {
            // The fill grows 0.1 every 0.03 seconds and snaps to the target on the last step. From
            // 0.5 to 1 it goes 0.6, 0.7, 0.8, 0.9, then 1, five steps of about 0.15 seconds. A
            // target at or below the start is reached on the first step.
            if (fillamount + 0.1 >= newVaule)
            {
                fillamount = newVaule;
                moveFlag = false;
            }
            else
            {
                fillamount += 0.1f;
            }
            expSprite.fillAmount = fillamount;
            yield return new WaitForSeconds(0.03f);
        }

        GameObject m_mainPane = MainScripts.GetAnchor.GetComponent<MainViewHandle>().m_mainPane;
        if (m_mainPane != null)
        {
            Transform Center_logo = m_mainPane.transform.FindChild("Top-Left-Btns/Center-logo");
            // The exp label reads the exp held in company data over the requirement of nowLv.
            Center_logo.FindChild("companyExp").GetComponent<UILabel>().text =
                MainScripts.playDataManage.company.companyInfo.m_CompanyExp + "/" + MainScripts.GetDataBase.lvup[nowLv].m_exp;
        }
    }
    #endregion

    #region 公司升级处理
    /// <summary>
    /// [逻辑函数]升级后处理函数
    /// </summary>
    public void LevelUpHandle(int oldLv, int nowLv)
    {
        // Opens one panel for the final level only, whereas PlayCompanyExp opens one per level
        // gained.
        if (nowLv > oldLv)
        {
            StartCoroutine(OpenLevelUp(nowLv));
        }
    }
    /// <summary>
    /// 打开升级面板
    /// </summary>
    IEnumerator OpenLevelUp(int lv)
    {
        // Same lazy load as OpenTask: the resource path in the editor, otherwise an awaited bundle
        // download.
        if (m_LevelUpPanel == null)
        {
            if (MainScripts.isEditor)
            {
                LoadingResourceType.GetResourceLoad(out m_LevelUpPanel, "Windows/Task/LevelUpPanel", MainScripts.GetAnchor.transform, true);
            }
            else
            {
                LoadingAssetBundle temScript = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>();
                yield return StartCoroutine(temScript.DownLoadBundle(string.Empty, "LevelUpPanel", Resource_Type.Resource_Windows));
                m_LevelUpPanel = temScript.InstanceObject("LevelUpPanel", MainScripts.GetAnchor.transform, Resource_Type.Resource_Windows, true);
            }
        }
        // The reward labels are filled before the effects are added on top.
        UpdateLevelPanel(lv);
        //播放公司升级特效
        yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", "effect1056", Resource_Type.Resource_Effect));
        GameObject m_Effect1 = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1056", m_LevelUpPanel.transform, Resource_Type.Resource_Effect, true);
        GameObject m_Effect2 = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1056", m_LevelUpPanel.transform, Resource_Type.Resource_Effect, true);

        m_Effect1.transform.localRotation = Quaternion.Euler(0, 183.6934f, 0);
        m_Effect2.transform.localPosition = new Vector3(-300, 0, 0);
        m_Effect1.transform.localPosition = new Vector3(300, 0, 0);

        // The background is dimmed to 0.3 for the level-up music and restored to 1 after
        // EFFECT_PLAY_TIME, after which all scene UI is refreshed through ChangeSceneHandle.
        MainScripts.musicManage.bgVolume = 0.3f;
        MainScripts.musicManage.PlaySingleMusic(eMusicState.music1033);
        yield return new WaitForSeconds(EFFECT_PLAY_TIME);
        MainScripts.musicManage.bgVolume = 1;
        UpLevelHandle();
    }
    /// <summary>
    /// 升级处理函数
    /// </summary>
    void UpLevelHandle()
    {
        MainScripts.GetAnchor.GetComponent<ChangeSceneHandle>().UpdateAllUISence();
    }
    /// <summary>
    /// 更新升级界面上奖励的数目
    /// </summary>
    void UpdateLevelPanel(int lv)
    {
        // The reward row comes from lvup[lv - 1], so level 5 reads index 4. Gold, diamond and
        // energy go to the fixed slots rew0, rew1 and rew2. A zero amount leaves that slot's label
        // as it was.
        Transform panel = m_LevelUpPanel.transform.FindChild("rewPanel");
        Transform rew = panel.FindChild("rew");
        ShowLvRew = lv;
        BaseLvUpTemplate lvUpTemplate = MainScripts.GetDataBase.lvup[lv - 1];

        //根据不同的等级奖励进行不同的排版，奖励数目做相应的修改
        int count = 0;
        if (lvUpTemplate.m_gold > 0)
        {
            rew.FindChild("rew0/rewNum").GetComponent<UILabel>().text = "+" + lvUpTemplate.m_gold.ResourceToStr();
        }
        if (lvUpTemplate.m_diamond > 0)
        {
            rew.FindChild("rew1/rewNum").GetComponent<UILabel>().text = "+" + lvUpTemplate.m_diamond.ResourceToStr();
        }
        if (lvUpTemplate.m_energy > 0)
        {
            rew.FindChild("rew2/rewNum").GetComponent<UILabel>().text = "+" + lvUpTemplate.m_energy.ResourceToStr();
        }

    }

    IEnumerator ShowGetLevelPanel()
    {
        if (m_LevelUpPanel == null)
            yield break;

        // count picks slot "rew" + count and advances only past active slots, sending each active
        // icon flying to its top-bar button.
        int count = 0;
        Transform mainPanel = MainScripts.GetAnchor.GetComponent<MainViewHandle>().m_mainPane.transform;
        BaseLvUpTemplate lvUpTemplate = MainScripts.GetDataBase.lvup[ShowLvRew - 1];
        Transform rew = m_LevelUpPanel.transform.FindChild("rewPanel/rew");
        ScencShow scencShow = MainScripts.GetScencRoot.GetComponent<ScencShow>();
        if (lvUpTemplate.m_gold > 0)
        {
            Transform rewItem = rew.FindChild("rew" + count);
            //刷新数据展示该动画
            if (rewItem.gameObject.activeSelf)
            {
                Transform icon = rewItem.FindChild("icon");
                Transform target = mainPanel.FindChild("Top-Left-Btns/gold-btn");
                StartCoroutine(scencShow.PlayCurvePos2(icon.gameObject, target.gameObject));
                count++;
            }
            // Reports the gold amount to Umeng analytics whether or not the slot was active; the
            // diamond amount is reported below, energy is not.
            GA.Bonus("1008", 1, lvUpTemplate.m_gold, GA.BonusSource.Source10);
        }
        if (lvUpTemplate.m_diamond > 0)
        {
            Transform rewItem = rew.FindChild("rew" + count);
            //刷新数据展示该动画
            if (rewItem.gameObject.activeSelf)
            {
                Transform icon = rewItem.FindChild("icon");
                Transform target = mainPanel.FindChild("Top-Right-Btns/jewel-btn");
                StartCoroutine(scencShow.PlayCurvePos2(icon.gameObject, target.gameObject));
                count++;
            }
            GA.Bonus(lvUpTemplate.m_diamond, GA.BonusSource.Source2);
        }
        if (lvUpTemplate.m_energy > 0)
        {
            Transform rewItem = rew.FindChild("rew" + count);
            //刷新数据展示该动画
            if (rewItem.gameObject.activeSelf)
            {
                Transform icon = rewItem.FindChild("icon");
                Transform target = mainPanel.FindChild("Top-Right-Btns/powerBtns");
                StartCoroutine(scencShow.PlayCurvePos2(icon.gameObject, target.gameObject));
                count++;
            }
        }

        // Waits 1.1 seconds for the flights before refreshing resource info, then 0.3 seconds more
        // before opening the task panel or a guide.
        yield return new WaitForSeconds(1.1f);
        MainScripts.GetAnchor.GetComponent<MainViewHandle>().UpdateResourceInfo();
        yield return new WaitForSeconds(0.3f);
        isPlayFinishTask = false;
        //发送升级后的新手引导
        //没有其他信息，播放任务界面
        if (!MainScripts.GetAnchor.GetComponent<UIGuideHandle>().CheckIsHaveGuide())
        {
            StartCoroutine(OpenTask());
        }
        else
        {
            MainScripts.GetAnchor.GetComponent<UIGuideHandle>().CheckShowGuideInList(0);
        }


    }

    /// <summary>
    /// 关闭等级界面
    /// </summary>
    void CloseLevelPanel()
    {
        //判断是否需要显示
        StartCoroutine(ShowGetLevelPanel());

        // StartCoroutine runs ShowGetLevelPanel up to its first WaitForSeconds at once, so the
        // reward slots are read and the flights started before the panel is handed to
        // DestoryObject.
        if (m_LevelUpPanel != null)
        {
            LoadingResourceType.DestoryObject(m_LevelUpPanel);
        }
    }

    #endregion
    #region 完成任务逻辑


    /// <summary>
    /// [完成任务处理函数]
    /// </summary>
    public void FinishTaskHandle(int finishTaskID)
    {
        // Section 0 is treated as the tutorial, and the flag is left unchanged there.
        if (MainScripts.playDataManage.taskManage.section != 0)//是否是新手引导，新手引导不需要进一步的动作
        {
            isPlayFinishTask = true;
        }

        // The finish tips are refreshed first. The reward animation then returns at once if the
        // task panel is not open.
        UpdateTaskFinishMes();
        StartCoroutine(FinishGewRewShow(finishTaskID));
    }

    /// <summary>
    /// 刷新任务界面任务条信息
    /// </summary>
    public void UpdateTaskFinishMes()
    {
        Transform mainPane = MainScripts.GetAnchor.GetComponent<MainViewHandle>().m_mainPane.transform;
        Transform taskFinishTips = mainPane.FindChild("Left-Btns/strategyBtn/finishTips");

        Dictionary<int, Task> allTask = MainScripts.playDataManage.taskManage.taskList;
        // Counts story tasks in COMPLETE. The tip turns on only when that count is above zero and
        // icon 4 is allowed, and turns off when the count is zero. With completed tasks but icon 4
        // not allowed, it is left as it was.
        int finishCount = 0;
        List<Task> finishTask = new List<Task>();
        foreach (var task in allTask.Values)
        {
            if (task.taskType == TaskType.StoryQuest && task.taskState == TaskState.COMPLETE)
            {
                finishCount++;
            }
        }
        if (finishCount > 0)
        {
            if (MainScripts.GetAnchor.GetComponent<MainViewHandle>().CheckIfShowIcon(4))
            {
                taskFinishTips.gameObject.SetActive(true);
            }
        }
        else
        {
            taskFinishTips.gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// 获取剧情任务
    /// </summary>
    Task StoryTask()
    {
        // Returns the first StoryQuest found while enumerating, or null when there is none.
        Task storyTask = null;
        Dictionary<int, Task> allTask = MainScripts.playDataManage.taskManage.taskList;
        foreach (var task in allTask.Values)
        {
            if (task.taskType == TaskType.StoryQuest)
            {
                storyTask = task;
                break;
            }
        }

        return storyTask;
    }

    /// <summary>
    /// 刷新任务摁钮上的ICON
    /// </summary>
    public void UpdateTaskIcon()
    {
        Transform mainPane = MainScripts.GetAnchor.GetComponent<MainViewHandle>().m_mainPane.transform;
        Transform bg = mainPane.FindChild("Left-Btns/strategyBtn/bg");

        //新手引导没有完成时不显示主线任务角色
        if (!MainScripts.GetAnchor.GetComponent<MainViewHandle>().CheckIfShowIcon(4))
        {
            // Until icon 4 is allowed the button keeps a fixed default sprite instead of the story
            // task's icon.
            bg.GetComponent<UISprite>().spriteName = "icon1021_0";
            return;
        }

        // Once icon 4 is allowed, a story task is expected to exist, since its id is read
        // directly.
        Task storyTask = StoryTask();
        BaseTaskTemplate taskTemplate = MainScripts.GetDataBase.task[storyTask.taskId];
        string iconStr = taskTemplate.m_taskicon;

        bg.GetComponent<UISprite>().spriteName = iconStr;
    }

    /// <summary>
    /// 处理任务完成后显示奖励动画
    /// </summary>
    public IEnumerator FinishGewRewShow(int taskId)
    {
        // Slots are found by counting rewards in the same order as UpdateRewPanel, so each icon
        // flies from the slot its reward was drawn in.
        ScencShow scencShow = MainScripts.GetScencRoot.GetComponent<ScencShow>();
        if (m_taskPanel == null)
        {
            yield break;
        }
        // The slots are read from the task panel before CloseTaskPanel destroys it below.
        Transform rew = m_taskPanel.transform.FindChild("taskPanel/rew");

        BaseTaskTemplate taskTemplate = MainScripts.GetDataBase.task[taskId];
        int count = 0;
        Transform mainPanel = MainScripts.GetAnchor.GetComponent<MainViewHandle>().m_mainPane.transform;

        if (taskTemplate.m_rewardcash > 0)
        {
            Transform rewItem = rew.FindChild("rew" + count);
            //刷新数据展示该动画
            if (rewItem.gameObject.activeSelf)
            {
                Transform icon = rewItem.FindChild("icon");
                Transform target = mainPanel.FindChild("Top-Left-Btns/gold-btn");
                StartCoroutine(scencShow.PlayCurvePos2(icon.gameObject, target.gameObject));
                count++;
            }
            // Cash and diamond rewards are reported to Umeng analytics; exp and power are not.
            GA.Bonus("1001", taskTemplate.m_rewardcash, 0d, GA.BonusSource.Source10);
        }
        if (taskTemplate.m_rewardexp > 0)
        {
            Transform rewItem = rew.FindChild("rew" + count);
            //刷新数据展示该动画
            if (rewItem.gameObject.activeSelf)
            {
                Transform icon = rewItem.FindChild("icon");
                Transform target = mainPanel.FindChild("Top-Left-Btns/Center-logo");
                StartCoroutine(scencShow.PlayCurvePos2(icon.gameObject, target.gameObject));

                count++;
            }
        }
        if (taskTemplate.m_rewarddiamond > 0)
        {
            Transform rewItem = rew.FindChild("rew" + count);
            //刷新数据展示该动画
            if (rewItem.gameObject.activeSelf)
            {
                Transform icon = rewItem.FindChild("icon");
                Transform target = mainPanel.FindChild("Top-Right-Btns/jewel-btn");
                StartCoroutine(scencShow.PlayCurvePos2(icon.gameObject, target.gameObject));
                count++;
            }
            GA.Bonus(taskTemplate.m_rewarddiamond, GA.BonusSource.Source3);
        }

        if (taskTemplate.m_power > 0)
        {
            Debug.Log("taskTemplate.m_power > 0");
            Transform rewItem = rew.FindChild("rew" + count);
            //刷新数据展示该动画
            if (rewItem.gameObject.activeSelf)
            {
                Transform icon = rewItem.FindChild("icon");
                Transform target = mainPanel.FindChild("Top-Right-Btns/powerBtns");
                StartCoroutine(scencShow.PlayCurvePos2(icon.gameObject, target.gameObject));
                count++;
            }
        }

        // Closed only after every flight has started; Unity's Destroy takes effect at the end of
        // the frame.
        CloseTaskPanel();
        // After 1.3 seconds the top bar is updated from mainTaskRes, so mainTaskResource must have
        // filled it beforehand.
        yield return new WaitForSeconds(1.3f);
        MainScripts.GetAnchor.GetComponent<MainViewHandle>().UpdateResourceInfo(mainTaskRes);

    }

    public void mainTaskResource()
    {
        Debug.LogError("mainTaskResource");
        // Each call builds a new snapshot. It copies every company resource, with its enum key
        // cast to int, so later changes to the company data do not alter it.
        mainTaskRes = new Company_Data.CompanyResource_Read();

        Dictionary<CompanyResource, long> companyResource = MainScripts.playDataManage.company.companyInfo.companyResource;
        mainTaskRes.companyResource = new Dictionary<int, long>();
        foreach (int key in companyResource.Keys)
        {
            mainTaskRes.companyResource.Add(key, companyResource[(CompanyResource)key]);
        }
    }



    #endregion

}
