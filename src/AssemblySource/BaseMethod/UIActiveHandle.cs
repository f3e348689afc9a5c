/*
 * Drives the daily-task activity panel. It loads the panel and row prefab (from Resources in the
 * editor, otherwise from asset bundles), fills one row per daily task with its description,
 * progress, rewards and action button, and shows activity points and five reward boxes. Server
 * replies reach it through the public methods: FinishHandle after a task reward, UpdateBoxListPin
 * then UpdateBoxList for box states, and GetBoxHandle after a box claim. The panel object is
 * shared state; several methods read it without a null check, so they assume the panel is open.
 * Requests are written into shared packet objects and sent on the game TCP connection.
 */
using UnityEngine;
using System.Collections;
using Umeng;
using System.Collections.Generic;

public class UIActiveHandle : MonoBehaviour
{
    /// <summary>
    /// Root of the open panel. It is null until OpenActivePanel_Ie loads it; FinishHandle and
    /// UpdateBoxList skip their panel work while it is null.
    /// </summary>
    GameObject ActivePanel;
    /// <summary>
    /// Activity points read on a 0–100 scale by UpdateActiveProgress: the fill is activePin/100,
    /// and one node lights for every 20 points.
    /// </summary>
    public int activePin;
    /// <summary>
    /// States of the five reward boxes, where index 0–4 is box id 1–5: 0 not claimable, 1
    /// claimable, 2 opened (see UpdateBoxList).
    /// </summary>
    public int[] boxList = new int[5];
    /// <summary>
    /// Daily tasks gathered again on every panel refresh.
    /// </summary>
    List<Task> DaliyTaskList;
    /// <summary>
    /// Popup created by NewBoxHandle; it is closed after 3 seconds or when clicked.
    /// </summary>
    GameObject CanGetActiveRew;

    void Start()
    {
    }


    void Update()
    {

    }

    //点击打开活跃度界面
    public void OpenActivePanel()
    {
        // Returns before any loading when the main view does not allow the activity button.
        if (!MainScripts.GetAnchor.GetComponent<MainViewHandle>().IsCanUseButton(ButtonFlag.TaskActiveBtn))
        {
            return;
        }

        StartCoroutine(OpenActivePanel_Ie());
    }

    /// <summary>
    /// Loads the panel only when it is not yet loaded, then fills the rows. In builds the bundle
    /// download must finish (yield) before BundleObj can return the object.
    /// </summary>
    IEnumerator OpenActivePanel_Ie()
    {
        if (ActivePanel == null)
        {
            if (MainScripts.isEditor)
            {
                LoadingResourceType.GetResourceLoad(out ActivePanel, "Windows/Active/ActivePanel",MainScripts.GetAnchor.transform ,true);
            }
                
            else
            {
                yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("", "ActivePanel", Resource_Type.Resource_Windows));
                ActivePanel = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().BundleObj("ActivePanel", Resource_Type.Resource_Windows);
            }
        }

        StartCoroutine(UpdateActivePanel());
    }

    /// <summary>
    /// Filters EveryDayTask entries, loads the row template, then builds rows in three passes:
    /// COMPLETE first, NORMAL next, FINISH last. count carries across the passes to stack the rows.
    /// Example: tasks 1, 2, 3 in states NORMAL, FINISH, COMPLETE give rows for task 3, 1, 2 at y 0,
    /// -108, -216. A task in any other state gets no row.
    /// </summary>
    IEnumerator UpdateActivePanel()
    {
        Dictionary<int, Task> taskList = MainScripts.playDataManage.taskManage.taskList;
        DaliyTaskList = new List<Task>();
        foreach (Task task in taskList.Values)
        {
            if (task.taskType == TaskType.EveryDayTask)
            {
                DaliyTaskList.Add(task);
            }
        }

        GameObject taskItem;
        if (MainScripts.isEditor)
            taskItem = Resources.Load("Windows/Active/taskItem") as GameObject;
        else
        {
            yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("", "taskItem", Resource_Type.Resource_Windows));
            taskItem = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().BundleObj("taskItem", Resource_Type.Resource_Windows);
        }

        Transform taskPartner = ActivePanel.transform.FindChild("task/taskList");
        Debug.LogWarning("DaliyTaskList.Count" + DaliyTaskList.Count);
        int count = 0;
        for (int i = 0; i < DaliyTaskList.Count; i++)
        {
            if (DaliyTaskList[i].taskState == TaskState.COMPLETE)
            {
                Task task = DaliyTaskList[i];
                InitTaskItemPanel(taskItem, taskPartner, count, task);
                count++;
            }
        }

        for (int i = 0; i < DaliyTaskList.Count; i++)
        {
            if (DaliyTaskList[i].taskState == TaskState.NORMAL)
            {
                Task task = DaliyTaskList[i];
                InitTaskItemPanel(taskItem, taskPartner, count, task);
                count++;
            }
        }

        for (int i = 0; i < DaliyTaskList.Count; i++)
        {
            if (DaliyTaskList[i].taskState == TaskState.FINISH)
            {
                Task task = DaliyTaskList[i];
                InitTaskItemPanel(taskItem, taskPartner, count, task);
                count++;
            }
        }
    }


    //初始化每一个任务item
    private void InitTaskItemPanel(GameObject taskItem, Transform taskPartner,int count,Task task)
    {
        // Each row is named with its task id so FinishHandle can find it again at
        // task/taskList/taskItem{id}. Rows sit 108 units apart by count.
        GameObject go = Instantiate(taskItem);
        go.transform.parent = taskPartner;
        go.transform.localScale = new Vector3(1, 1, 1);
        go.transform.localPosition = new Vector3(0, -108 * count, 0);
        go.name = "taskItem" + task.taskId;
        BaseActTaskTemplate actTask = MainScripts.GetDataBase.actTask[task.taskId];

        //获取任务描述
        string taskDescription = string.Empty;
        taskDescription = actTask.m_description;

        string[] strArray = new string[] { };
        int value = actTask.m_value;

        // When the template's m_value is 0, the target is derived from company level and task
        // level and rounded down to whole thousands. Below company level 11 the level term is
        // fixed at 1: with m_level 20, (1×2×850+3000)/1000 = 4.7 becomes 4000. At company level 15
        // with m_level 0, 5^1.95≈23.07, ×850+3000≈22607, which becomes 22000.
        if (value == 0)
        {
            int companyLevel = MainScripts.playDataManage.company.companyInfo.m_CompanyLevel;
            if (companyLevel - 10 < 1)
            {
                value = ((int)(((float)1 * (1 + actTask.m_level / 20f) * 850 + 3000) / 1000)) * 1000;
            }
            else
            {
                value = ((int)((Mathf.Pow(companyLevel - 10, 1.95f) * (1 + actTask.m_level / 20f) * 850 + 3000) / 1000)) * 1000;
            }
        }

        // Placeholder values depend on the template type. Type 4 takes a typeexpand name from
        // parameter[0], type 5 also from parameter[0], and type 6 uses parameter[1] then
        // parameter[0]. All of them end with the target value; other types get the value alone.
        // GotoGetActiveView reads the same parameters for the same types.
        switch (actTask.m_type)
        {
            case 4:
                string typeExpand = MainScripts.GetDataBase.typeexpand[task.parameter[0]].m_name;
                strArray = new string[] { typeExpand, value.ToString()};
                break;
            case 5:
                string scope = MainScripts.GetDataBase.typeexpand[task.parameter[0]].m_name;
                strArray = new string[] {scope, value.ToString() };
                break;
            case 6:
                string typeExpand2 = MainScripts.GetDataBase.typeexpand[task.parameter[1]].m_name;
                string scope2 = MainScripts.GetDataBase.typeexpand[task.parameter[0]].m_name;
                strArray = new string[] { typeExpand2, scope2, value.ToString() };
                break;
            default:
                strArray = new string[] { value.ToString() };
                break;
        }
        taskDescription = CommonFunction.StringWithParameter(taskDescription, strArray);
        // Appends the progress as (schedule/max), with both numbers formatted by ResourceToStr.
        taskDescription = taskDescription + "  [004374]" + "(" + CommonFunction.ResourceToStr(task.schedule) + "/" + CommonFunction.ResourceToStr(actTask.m_maxvalue) + ")";



       
        go.transform.FindChild("taskInfo").GetComponent<UILabel>().text = taskDescription;

        // The goto button carries the task id, which GotoGetActiveView later receives as its
        // index.
        go.transform.FindChild("goto").GetComponent<UIGameButtonMessage>().index = task.taskId;
        ShowTaskItemRew(go.transform, actTask);
        // Only the button for the current state is switched on here; unlike SetTaskItemButton,
        // nothing is switched off, so the other buttons keep their prefab state.
        if (task.taskState == TaskState.NORMAL)
        {
            go.transform.FindChild("goto").gameObject.SetActive(true);
        }
        else if (task.taskState == TaskState.COMPLETE)
        {
            Transform get = go.transform.FindChild("get");
            get.GetComponent<UIGameButtonMessage>().index = task.taskId;
            get.gameObject.SetActive(true);
        }
        else if (task.taskState == TaskState.FINISH)
        {
            go.transform.FindChild("isFinish").gameObject.SetActive(true);
        }
    }


    /// <summary>
    /// 根据公司等级和任务等级计算奖励资金
    /// </summary>
    private int GetActTeskGoldNum(BaseActTaskTemplate actTask)
    {
        // The gold is companyLevel × m_level^1.2 × 48000, truncated to a multiple of 10000. For
        // company level 1 and m_level 1, 48000/10000 = 4.8 becomes 40000; m_level 0 gives 0.
        int goldNum = 0;
        int companyLevel = MainScripts.playDataManage.company.companyInfo.m_CompanyLevel;

        goldNum = (int)((companyLevel * (Mathf.Pow(actTask.m_level, 1.2f) * 48000)) / 10000) * 10000;
        return goldNum;
    }

    //显示活动的奖励界面
    private void ShowTaskItemRew(Transform taskItem, BaseActTaskTemplate actTask)
    {
        int companyLevel = MainScripts.playDataManage.company.companyInfo.m_CompanyLevel;

        // posId is the next horizontal slot, 76 units wide. Rewards fill slots in the order gold,
        // energy, items, so a missing reward moves the later ones left: with no gold, energy sits
        // at 0.
        int posId = 0;
        //判断是否有奖励金钱
        if(actTask.m_money > 0)
        {
            Transform gold = taskItem.FindChild("rew/gold");
            gold.transform.localPosition = new Vector3(posId * 76, 0, 0);
            int goldNum = GetActTeskGoldNum(actTask);
            gold.FindChild("num").GetComponent<UILabel>().text = "X" + CommonFunction.ResourceToStr(goldNum);
            gold.gameObject.SetActive(true);
            posId++;
        }
        //判断是否有奖励体力
        if (actTask.m_energy > 0)
        {
            Transform power = taskItem.FindChild("rew/power");
            power.transform.localPosition = new Vector3(posId * 76, 0, 0);
            power.FindChild("num").GetComponent<UILabel>().text = "X" + CommonFunction.ResourceToStr(actTask.m_energy);
            power.gameObject.SetActive(true);
            posId++;
        }
        //判断是否有奖励道具
        int[,] value3 = CommonFunction.StringToIntArray3(actTask.m_item);
        if (value3 == null) return;
        if (value3.GetLength(0) > 0)
        {
            Transform itemTemp = taskItem.FindChild("rew/item");
          
            for (int i = 0; i < value3.GetLength(0); i++)
            {
                // Each item is a clone of rew/item placed in the next slot; the template itself is
                // not moved.
                Transform item = Instantiate(itemTemp) as Transform;
                item.transform.parent = taskItem.FindChild("rew");
                item.transform.localScale = Vector3.one;
                item.transform.localPosition = new Vector3(posId * 76, 0, 0);
                BaseItemTemplate baseItem = MainScripts.GetDataBase.item[value3[i, 0]];
                item.transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = baseItem.m_icon;
                item.transform.FindChild("num").GetComponent<UILabel>().text = "X" + CommonFunction.ResourceToStr(value3[i, 1]);
                item.gameObject.SetActive(true);
                posId++;
            }
        }
   
    }

    //发送完成日常任务的协议
    private void SendFinishDailyTask(int taskId)
    {
        // The shared write packet is reused: its taskId is overwritten, then it is sent through
        // the game connection's write cache.
        Task_Data.TaskRew_Write finishTask = ClientSocketData.taskData.taskRew_Write;
        finishTask.taskId = taskId;
        finishTask.Send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);
    }

    //完成今日活动，处理方法
    public void FinishHandle(Task task)
    {
        // The main-screen badge is refreshed first, so it updates even while the panel is closed.
        UpdateActiveGet();

        if (ActivePanel == null)
        {
            return;
        }

        // Finds the row by the name InitTaskItemPanel gave it.
        Transform taskItem = ActivePanel.transform.FindChild("task/taskList/taskItem" + task.taskId);
        //完成任务活动
        SetTaskItemButton(taskItem, task.taskState);


        BaseActTaskTemplate actTaskTemp = MainScripts.GetDataBase.actTask[task.taskId];

        ///增加文字提示

        if (actTaskTemp.m_money > 0)
        {
            int companyLevel = MainScripts.playDataManage.company.companyInfo.m_CompanyLevel;
            // The floating text shows the level-scaled gold from GetActTeskGoldNum, while the
            // analytics call below reports the template's m_money.
            int goldNum = GetActTeskGoldNum(actTaskTemp);
            string str8 = "资金+" + CommonFunction.ResourceToStr(goldNum);
            MainScripts.GetAnchor.GetComponent<NewsHandle>().PlayWindWorlds(str8);

            // Reports the bonus through Umeng GA with the template amount.
            GA.Bonus("1003", 1, actTaskTemp.m_money, GA.BonusSource.Source10);
        }

        if (actTaskTemp.m_energy > 0)
        {
            string str9 = "体力+" + CommonFunction.ResourceToStr(actTaskTemp.m_energy);
            MainScripts.GetAnchor.GetComponent<NewsHandle>().PlayWindWorlds(str9);
        }
    }

    //设置完成、领取、前往的按钮
    private void SetTaskItemButton(Transform taskItem,TaskState taskState)
    {
        // Shows exactly one of goto, get and isFinish for the three handled states; any other
        // state leaves all three as they were.
        Transform goTo = taskItem.FindChild("goto");
        Transform isFinish = taskItem.FindChild("isFinish");
        Transform get = taskItem.FindChild("get");

        if (taskState == TaskState.NORMAL)
        {
            goTo.gameObject.SetActive(true);
            isFinish.gameObject.SetActive(false);
            get.gameObject.SetActive(false);
        }
        else if (taskState == TaskState.COMPLETE)
        {
            goTo.gameObject.SetActive(false);
            isFinish.gameObject.SetActive(false);
            get.gameObject.SetActive(true);
        }
        else if (taskState == TaskState.FINISH)
        {
            goTo.gameObject.SetActive(false);
            isFinish.gameObject.SetActive(true);
            get.gameObject.SetActive(false);
        }
    }

    //更新活动进度
    private void UpdateActiveProgress()
    {
        // Example: activePin 45 gives fill 0.45 and shows jiedian0 and jiedian1, since the
        // thresholds are 20, 40, 60, 80 and 100.
        ActivePanel.transform.FindChild("active/activePinLebel/num").GetComponent<UILabel>().text = activePin.ToString();

        Transform activeprogress = ActivePanel.transform.FindChild("active/activePinAndBox/activeprogress");
        activeprogress.FindChild("plan").GetComponent<UISprite>().fillAmount = activePin / 100f;
        for (int i = 0; i < 5; i++)
        {
            if (activePin >= (i + 1) * 20)
            {
                activeprogress.FindChild("planStart/jiedian" + i).gameObject.SetActive(true);
            }
            else
            {
                activeprogress.FindChild("planStart/jiedian" + i).gameObject.SetActive(false);
            }
        }
    }

    //更新宝箱状态
    public void UpdateBoxList()
    {
        // While there is no panel, the stored box states are kept and applied on a later call.
        if (ActivePanel == null)
        {
            return;
        }

        Transform boxList = ActivePanel.transform.FindChild("active/activePinAndBox/boxList");
        for (int i = 0; i < 5; i++)
        {
            Debug.Log("i" + i);
            string boxIcon = string.Empty;
            TweenRotation tweenRotation = boxList.FindChild("boxItem" + i + "/box").GetComponent<TweenRotation>();
            // The rotation is reset on every call so a box whose wobble stops is not left tilted.
            boxList.FindChild("boxItem" + i + "/box").localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
            Transform getRew = boxList.FindChild("boxItem" + i + "/Circle");
            // State 1 wobbles the box ±5° in ping-pong and loads an effect on Circle. States 0 and
            // 2 stop the tween and hide the markers, and 2 also switches to the _open sprite. Any
            // other value leaves boxIcon empty, so the sprite name is set to empty.
            switch (this.boxList[i])
            {
                case 0:
                    boxIcon = "box" + (i + 1);
                    boxList.FindChild("boxItem" + i + "/getRew").gameObject.SetActive(false);
                    tweenRotation.enabled = false;
                    getRew.gameObject.SetActive(false);
                    break;
                case 1:
                    boxIcon = "box" + (i + 1);
                    boxList.FindChild("boxItem" + i + "/getRew").gameObject.SetActive(true);
                    tweenRotation.from = new Vector3(0, 0, 355);
                    tweenRotation.to = new Vector3(0, 0, 5);
                    tweenRotation.style = UITweener.Style.PingPong;
                    tweenRotation.duration = 0.3f;
                    tweenRotation.Play();

                    StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().LoadEffect("Effect/Object/", "effect1040_02", getRew, false, true, false));

                    break;
                case 2:
                    boxIcon = "box" + (i + 1) + "_open";
                    boxList.FindChild("boxItem" + i + "/getRew").gameObject.SetActive(false);
                    tweenRotation.enabled = false;
                    getRew.gameObject.SetActive(false);
                    break;
            }
            boxList.FindChild("boxItem" + i + "/box").GetComponent<UISprite>().spriteName = boxIcon;


        }


    }

    public void UpdateBoxListPin()
    {
        // Takes the box states from the last box-list reply; UpdateBoxList must then be called to
        // show them.
        boxList = ClientSocketData.taskData.taskBoxList_Read.boxList;
    }

    public void UpdateActiveGet()
    {
        // Does nothing while CheckIfShowIcon(9) is false.
        if(!MainScripts.GetAnchor.GetComponent<MainViewHandle>().CheckIfShowIcon(9))
        {
            return;
        }

        Transform mainPanel = MainScripts.GetAnchor.GetComponent<MainViewHandle>().m_mainPane.transform;
        Transform taskRew = mainPanel.FindChild("Left-Btns/activeBtn/taskRew");

        Dictionary<int, Task> taskList = MainScripts.playDataManage.taskManage.taskList;


        // The badge shows when any daily task is COMPLETE; the loop stops at the first one it
        // finds.
        bool isGet = false;
        foreach (Task task in taskList.Values)
        {
            if (task.taskType == TaskType.EveryDayTask)
            {
                if (task.taskState == TaskState.COMPLETE)
                {
                    isGet = true;
                    break;
                }
            }
        }
        if (isGet)
        {
            taskRew.gameObject.SetActive(true);
        }
        else
        {
            taskRew.gameObject.SetActive(false);
        }
    }


    //领取奖励处理方法
    public void GetBoxHandle()
    {
        Task_Data.TaskBoxGet_Read taskBox = ClientSocketData.taskData.taskBoxGet_Read;
        // A nonzero result returns with no change to state or UI.
        if (taskBox.result != 0)
        {
            return;
        }

        // boxId is 1-based: claiming box 3 sets boxList[2] to opened before the redraw.
        this.boxList[taskBox.boxId - 1] = 2;
        ShowRewPanel(taskBox.boxId);

        UpdateBoxList();

        // Assumes the panel is open, since ActivePanel is used here without a null check.
        Transform boxList = ActivePanel.transform.FindChild("active/activePinAndBox/boxList");

        StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().LoadEffect("Effect/Object/", "effect1040_01", boxList.FindChild("boxItem" + (taskBox.boxId - 1) + "/OpenEffect"), true, true, false));
    }

    //关闭活跃度面板
    public void CloseActivePanel()
    {
        LoadingResourceType.DestoryObject(ActivePanel);
    }

    //领取宝箱
    public void GetBoxRew(int index)
    {
        Task_Data.TaskBoxGet_Write taskGetBoxWrite = ClientSocketData.taskData.taskBoxGet_Write;
        // The panel index 0–4 is sent as box id 1–5 in a byte.
        taskGetBoxWrite.boxId = (byte)(index + 1);
        Debug.Log("GetBoxRew");
        taskGetBoxWrite.Send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);
    }

    //前去完成任务
    public void GotoGetActiveView(int index)
    {
        // index is a task id from the goto button; the template's type chooses which screen to
        // open.
        int actType = MainScripts.GetDataBase.actTask[index].m_type;
        Task actTask = MainScripts.playDataManage.taskManage.taskList[index];
        switch (actType)
        {
            case 1:
                //打开制作游戏界面
                MainScripts.GetAnchor.GetComponent<MainViewHandle>().newGameBtnClick();
                break;
            case 2:
                //打开制作游戏界面
                MainScripts.GetAnchor.GetComponent<MainViewHandle>().newGameBtnClick();
                break;
            case 3:
                //打开人才培养界面
                MainScripts.GetAnchor.GetComponent<UIStaffFosterHandle>().OpenStaffFoster(-1);
                break;
            case 4:
                int typeAim1 = actTask.parameter[0];
                //打开制作游戏界面
                MainScripts.GetAnchor.GetComponent<MakeNewGameHandle>().OpenCreateNewGameInMatch(0, typeAim1, 0);
                break;
            case 5:
                int scopeAim = actTask.parameter[0];
                //打开制作游戏界面
                MainScripts.GetAnchor.GetComponent<MakeNewGameHandle>().OpenCreateNewGameInMatch(0, 0, scopeAim);
                break;
            case 6:
                // Type 6 takes the scope from parameter[0] and the type from parameter[1],
                // matching the description built in InitTaskItemPanel.
                scopeAim = actTask.parameter[0];
                typeAim1 = actTask.parameter[1];
                //打开制作游戏界面
                MainScripts.GetAnchor.GetComponent<MakeNewGameHandle>().OpenCreateNewGameInMatch(0, typeAim1, scopeAim);
                break;
            case 7:
                //打开游戏混合大赛
                MainScripts.GetAnchor.GetComponent<UIGameMatchHandle>().OpenGameMatch();
                break;
            case 8:
                //打开人才竞拍界面
                MainScripts.GetAnchor.GetComponent<StaffSellPanelHandle>().OpenStaffSellPaneHandle();
                break;
            case 9:
                //打开游戏发布界面
                MainScripts.GetAnchor.GetComponent<GameShowPanelHandle>().OpenGameShowPaneHandle();
                break;
            case 10:
                //打开游戏混合大赛
                MainScripts.GetAnchor.GetComponent<UIGameMatchHandle>().OpenGameMatch();
                break;
            case 11:
                //打开人才竞拍界面
                MainScripts.GetAnchor.GetComponent<StaffSellPanelHandle>().OpenStaffSellPaneHandle();
                break;
        }
        // The panel closes after every type, including types that have no case.
        CloseActivePanel();
    }

   

    //打开宝箱的显示
    private void ShowRewTips(int index)
    {
        // Fills three reward labels in the order diamond, money, research, from the actreward
        // entry keyed by index.
        Transform rewTips = ActivePanel.transform.FindChild("rewTips");
        rewTips.gameObject.SetActive(true);
        BaseActrewardTemplate baseActReward = MainScripts.GetDataBase.actreward[index];
        for (int i = 0; i < 3; i++)
        {
            int num = 0;
            switch (i)
            {
                case 0:
                    num = baseActReward.m_diamond;
                    break;
                case 1:
                    num = baseActReward.m_money;
                    break;
                case 2:
                    num = baseActReward.m_research;
                    break;
            }
            rewTips.FindChild("rewItem" + i + "/num").GetComponent<UILabel>().text = "X" + CommonFunction.ResourceToStr(num);
        }
    }

    private void HideRewTips()
    {
        Transform rewTips = ActivePanel.transform.FindChild("rewTips");
        rewTips.gameObject.SetActive(false);
    }

    private void ShowRewPanel(int boxId)
    {
        // Shows floating texts in the order money, research, diamond for box boxId; the template
        // is looked up again on each pass.
        for (int i = 0; i < 3; i++)
        {
            BaseActrewardTemplate baseActReward2 = MainScripts.GetDataBase.actreward[boxId];

            int actReward2 = 0;
            switch (i)
            {
                case 0:
                    actReward2 = baseActReward2.m_money;
                    string str = "资金+" + CommonFunction.ResourceToStr(actReward2);
                    MainScripts.GetAnchor.GetComponent<NewsHandle>().PlayWindWorlds(str);
                    break;
                case 1:
                    actReward2 = baseActReward2.m_research;
                    str = "研究点+" + CommonFunction.ResourceToStr(actReward2);
                    MainScripts.GetAnchor.GetComponent<NewsHandle>().PlayWindWorlds(str);
                    break;
                case 2:
                    actReward2 = baseActReward2.m_diamond;
                    str = "钻石+" + CommonFunction.ResourceToStr(actReward2);
                    MainScripts.GetAnchor.GetComponent<NewsHandle>().PlayWindWorlds(str);
                    break;
            }
        }
    }

    private void HideRewFinish()
    {
        Transform rewFinish = ActivePanel.transform.FindChild("rewFinish");
        // Checks that the rewFinish child exists before hiding it.
        if (rewFinish != null)
        {
            rewFinish.gameObject.SetActive(false);
        }
    }


    public void NewBoxHandle()
    {
        Debug.LogWarning("NewBoxHandle");
        LoadingResourceType.GetResourceLoad(out CanGetActiveRew, "Windows/Active/CanGetActiveRew", MainScripts.GetAnchor.transform, true);

       
        // The close is scheduled by method name with Invoke, so renaming CloseCanGetActiveRew
        // would silently stop the 3-second auto close.
        Invoke("CloseCanGetActiveRew", 3);
    }

    private void ClickNewBox()
    {
        // Opens the panel and removes the popup at once.
        OpenActivePanel();
        CloseCanGetActiveRew();
    }
    void CloseCanGetActiveRew()
    {
        if (CanGetActiveRew != null)
        {
            LoadingResourceType.DestoryObject(CanGetActiveRew);
        }
    }
}
