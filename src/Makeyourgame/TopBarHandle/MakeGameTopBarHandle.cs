/*
 * Runs the top progress bar shown while a game is being made. It loads the bar view, works out
 * target values for fun, art, stability, bugs and attention at each stage, and animates them with
 * Unity Invoke timers. changeProgressValue starts each stage: it re-reads the server data in
 * ClientSocketData.createGameData, calls the matching countNode method to set targets and pop
 * timings, then shows final values at once or starts the timed display. showAppearPoint schedules
 * repeating bug pops and bar growth plus a one-shot breakout callback, and hideAppearPoint cancels
 * them and adds the elapsed time to passTime. Breakout effects add staff bonuses to the shown
 * totals, count down through CutBreakOutNum, and end the stage through noShowBreakOutEffect.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using static CreateGame_Data;

public class MakeGameTopBarHandle : MonoBehaviour
{
    private const float POP_GAP_POINT_TIME = 1f;        //爆点每轮的时间间隔，在此时间内随机弹出牌值

    public GameObject m_makeGameTopBar;
    /// <summary>
    /// Local scale, position and rotation given to each bug-removal effect instance that
    /// resolveBugShowHandle creates under a staff member.
    /// </summary>
    private Vector3 BUG_EFF_SIZE = new Vector3(0.02f, 0.02f, 0.02f);
    private Vector3 BUG_EFF_POS = new Vector3(-0.0003f, 0.19f , 0.016f);
    private Quaternion BUG_EFF_ROTATE = new Quaternion(0, 211.8741f, 0, 0);
    /// <summary>
    /// Name given to each bug-removal effect instance.
    /// </summary>
    private string bugName = "bugBreakEff";
    
    /// <summary>
    /// Finds the component on the "SceneRoot" object when initRoleList first runs; it shows the
    /// values that fly from staff to the top bar labels, so it stays null until initRoleList has
    /// run.
    /// </summary>
    private ScencShow scencShow;
    /// <summary>
    /// changeBarValue adds 1 to addBarWidth on each tick until it reaches this value, so the fill
    /// is addBarWidth / 100. Because the constant is a float, the division keeps fractions: 30
    /// ticks give 0.3.
    /// </summary>
    private const float LITTLE_BAR_MAX_WIDTH = 100;//小进度条宽度
    private const int MAKE_GAME_STATE_NUM = 4;   //制作游戏状态的数量
    private const int COUNT_IDX = 1;       //出值阶段，从0开始显示的时候会卡，现在从期望值的2 /1000 开始，这种就不会卡了
    /// <summary>
    /// Divides the period of each repeating Invoke to get its first delay, so the first tick comes
    /// after one fifth of a period: with barTime 0.132 the first bar tick fires after 0.0264 s.
    /// </summary>
    private const int INTERVAL_TIME = 5;   //出值计算的时间间隔
    /// <summary>
    /// Serves as both the bug-table column read for the fun stage (countNode2_1) and the
    /// bugs-per-company-level factor in initViewData (allBugNum = 2 × level).
    /// </summary>
    private const int BUG_NUM = 2;         //bug的数量

    /// <summary>
    /// While true, showAppearPoint, showBarChangeHandle and showAppearBugHandle return at once, so
    /// no timers start until stopMakeGameTime(false) runs.
    /// </summary>
    private bool isStopNow;                //制作游戏暂停
    /// <summary>
    /// Set true in initViewData; the stage above CONST_NODE_5 (attention) runs bar growth, market
    /// distribution and breakouts only while it is true.
    /// </summary>
    private bool isPopular;
    private bool isMakeGame;           //确定正在制作游戏了，不是调节阶段
    /// <summary>
    /// The five changeData fields hold the totals that freshCurStateData writes to labels AllValue0
    /// to AllValue4 (AllValue3 is bugs); breakouts and freshMakeGameValue add to them, and
    /// resolveBugShowHandle counts changeDataBug down.
    /// </summary>
    public int changeDataFun;    //推进各个状态之前的二值判断，判断是否该下一个阶段了
    public int changeDataArt;
    public int changeDataStability;
    public int changeDataBug;
    public int changeDataAttention;
    /// <summary>
    /// Set once a stage's breakout has run (or been skipped at CONST_NODE_5), so showAppearPoint
    /// does not schedule another; changeProgressValue clears it at the start of each stage.
    /// </summary>
    private bool isBreakOut;
    /// <summary>
    /// Current stage, compared against ConfigurationChange.CONST_NODE_1 to CONST_NODE_5; any value
    /// above CONST_NODE_5 is the attention stage.
    /// </summary>
    public int barValue;
    /// <summary>
    /// Bugs popped so far in this stage; showPopBugHandle stops once it reaches changeDataBug, and
    /// freshCurStateData sets it equal to changeDataBug.
    /// </summary>
    private int addDataBug;          //已增加的bug数值
    /// <summary>
    /// In the attention stage this first holds the value shown on the label, then the gap up to the
    /// target, which is then split among market staff.
    /// </summary>
    private int addDataAttention;   //已经增加的关注度
    private int addDataResearch;    //已经增加的研究员数值

    /// <summary>
    /// Bar ticks done in the current stage, from 0 up to LITTLE_BAR_MAX_WIDTH; changeProgressValue
    /// resets it to 0.
    /// </summary>
    private int addBarWidth;             //当前时间阶段已经出现的值
    /// <summary>
    /// Amounts handed to staff by distributionPopPointHandle. At CONST_NODE_1 all three are set;
    /// from CONST_NODE_2 on, only the field for the current stage is non-zero.
    /// </summary>
    private int changeFun;               //记录改变的娱乐性
    private int changeArt;
    private int changeStability;

    /// <summary>
    /// Time.time when the current timed display started; hideAppearPoint adds the time since then
    /// to passTime, so one-shot delays can be shortened after a pause.
    /// </summary>
    private float beginTime;
    private float passTime;
    /// <summary>
    /// Period of changeBarValue. At 0.132 s, 100 ticks fill a bar in 13.2 s, which matches the 13.2
    /// s breakout delay in showAppearPoint; the 0.05 s used for bug removal fills it in 5 s, which
    /// matches that stage's 5 s delay.
    /// </summary>
    private float barTime;               //变化条需要的花费时间
    /// <summary>
    /// Period of showPopBugHandle for the current stage; 0 means no bug pops are scheduled.
    /// </summary>
    private float popBugTime;            //巡逻阶段出现BUG的时间间隔（比如popBugTime为1表示这个阶段出BUG需要1秒，那每一个人要出多少BUG就是1/进度*TOTALTIME）
    private float popAttentionTime;
    /// <summary>
    /// Set to 5 / changeDataBug, so all bugs are cleared in about 5 s: with 10 bugs one goes every
    /// 0.5 s.
    /// </summary>
    private float resoleBugTime;         //消除bug阶段消除bug的时间间隔（以下同理）

    private NewGameDataManager gameData;
    private ProgressDetailHandle_Read progressDetail;       //进度推动详情（用于展示小绿点 和 异常的数据）
    private BreakOutList_Read breakOutList_Read;    //需要显示 增值的 爆发条数据
    /// <summary>
    /// Number of stage icons freshColorBarState marks as done (0 to 5).
    /// </summary>
    private int curGameState;                       //每次最多发6个就换颜色，curGameState表示这是第几次6整除
    /// <summary>
    /// Number of progress bars freshColorBarState fills completely (0 to 5).
    /// </summary>
    private int curbarState;                         //表示现在进度条应该变化的次数，与上面类似
    
    private int totalSceneGrade;                    //策划总等级（不算研究员），用于分配需要变化的beforeFun和beforeStability 在每个人身上的数量
    private List<Role> sceneStaffList;              //场景上员工的列表，包括研究员和策划，程序
    /// <summary>
    /// Grade sums act as the denominators of the grade-weighted split at CONST_NODE_1 and in the
    /// attention stage; initRoleList rebuilds them together with the matching lists.
    /// </summary>
    private int totalSchemeGrade;                   //策划职级相加的和
    private List<Role> sceneSchemeList;             //场景上的策划列表
    private int totalArtGrade;                   //美术职级相加的和
    private List<Role> sceneArtList;             //场景上的美术列表
    private int totalCodeGrade;                     //程序职级相加的和
    private List<Role> sceneCodeList;               //场景上的程序列表
    private int totalMarketGrade;                   //市场职级相加的和
    private List<Role> sceneMarkeList;              //场景上的市场研究员列表

    private int curCompanyLv;                       //玩家的当前公司的规模
    /// <summary>
    /// Sum of the seven weights in the chosen BUG_POP_CASE row; it divides every bug count.
    /// </summary>
    private int allBugIdx;                          //总的BUG概率数
    /// <summary>
    /// Row of ConfigurationChange.BUG_POP_CASE chosen at random in initViewData and kept for the
    /// whole session.
    /// </summary>
    private int bugCaseIdx;                         //根据bug概率数值随机到的使用哪套bug概率
    /// <summary>
    /// Bugs for the whole game: BUG_NUM × company level, so a level 4 company gets 8, which
    /// countTotalBugNumHandle and countBugNumHandle share among the stages.
    /// </summary>
    private int allBugNum;                          //总共的BUG数量

    private float m_uiHeight;
    private float m_uiHeightCoefficient;//屏幕缩放比例
    private float m_uiWidth;
    /// <summary>
    /// Running total handed out so far in one role loop; the last person in the loop gets the
    /// target minus this, so rounding losses land on that person.
    /// </summary>
    private int yetAddValue;                        //已经添加上去的 用于各个游戏属性分配，最后一个人数量等于 预计总数 - 已经各自加的数
    
    /// <summary>
    /// Index of the bars/progress_N sprite that changeBarValue grows, 0 to 5. When no branch
    /// matches, the value from the previous tick is kept.
    /// </summary>
    private int barIdx;      //当前进度条的个数
    private float curBarRatio;                      //当前进度条的大小
    private int curBarWidth;
    /// <summary>
    /// Glow effect that changeBarValue moves along the leading edge of the bar that is filling;
    /// loadResultBugEff creates it, so it is null until that coroutine finishes.
    /// </summary>
    private GameObject boostEff;  //爆发的那条光
    private List<BreakOutList_Read.BreakOutStaff> breakOutStaffList;    //爆发条的属性
    private Role curRole;
    /// <summary>
    /// Breakout entries still running; CutBreakOutNum counts it down and calls stopBreakOutState
    /// when it reaches 0.
    /// </summary>
    private int breakOutStaffCount;                 //爆发条中人物的份数

    /// <summary>
    /// Every bug-removal effect created, kept so hideMakeGameTopBarHandle can destroy them.
    /// </summary>
    private List<GameObject> bugObjectList;         //消除BUG的绿点
    private GameObject bugObject;
    private int popBugIdx;          //需要弹出BUG的人员的索引
    private int popResolveBugIdx;   //需要消除BUG的人员索引

    /// <summary>
    /// Set when bug removal had to stop because no staff were listed; initRoleList then restarts
    /// bug removal if the game is still in the bug-removal stage.
    /// </summary>
    private bool isNeedEffect;      //是需要bug消除爆炸？
    void Awake()
    {
        // UI scale against a 640-unit reference height: coefficient = 640 / Screen.height, and
        // width is the screen width in those units. On a 1920×1080 screen the coefficient is about
        // 0.593 and the width about 1137.8.
        m_uiHeight = 640;
        m_uiHeightCoefficient = m_uiHeight  / Screen.height;
        m_uiWidth = Screen.width * m_uiHeightCoefficient;
    }

    void Start()
    {

    }

    void Update()
    {

    }

    //阶段暂停与等待（就是调节模块的时候需要停止）
    public void stopMakeGameTime(bool isStop)
    {
        // Returns early when the state does not change, so a repeated pause does not call
        // hideAppearPoint again and add to passTime twice. On resume, timers restart only if the
        // adjust-scheme pane is not open.
        if (isStopNow == isStop)
        {
            return;
        }
        isStopNow = isStop;
        if (isStop)   //停下来的时候
        {
            hideAppearPoint();
        }
        else
        {
            if (MainScripts.GetAnchor.GetComponent<AdjustSchemeHandleNew>().m_AdjustSchemePane == null)
            {
                showAppearPoint();
            }
        }
    }

    //进退到某特定阶段
    public void changeProgressValue(int idx,bool isOff=false)
    {
        // Moves the bar to stage idx. isOff true shows the stage's final values without any
        // timers; otherwise the stage's timed display starts. Each branch sets barValue before its
        // countNode call, because those methods branch on barValue.
        if (m_makeGameTopBar == null)
        {
            return;
        }
        // The speed-up handler runs only when no adjust-scheme pane is open.
        if (MainScripts.GetAnchor.GetComponent<AdjustSchemeHandleNew>().m_AdjustSchemePane == null)
        { 
            MainScripts.GetAnchor.GetComponent<CreateGameEventHandle>().MakeGameSpeenUpHandle();
        }
        Debug.LogError("修改制作游戏的进度idx：" + idx+"isOff:"+isOff);
        // Stops all timers from the previous stage and clears the breakout and running flags, so
        // callbacks from the old stage cannot fire inside the new one.
        hideAppearPoint();
        isBreakOut = false;
        isMakeGame = false;
        //没有发值请求来的时候是0（）
        gameData = ClientSocketData.createGameData.newGameDataManager;
        progressDetail = ClientSocketData.createGameData.progressDetailHandle_Read;
        breakOutList_Read = ClientSocketData.createGameData.breakOutList_Read;
        if (boostEff != null)
        {
            boostEff.SetActive(false);
        }
        if (idx == ConfigurationChange.CONST_NODE_1)
        {
            barValue = idx;
            isMakeGame = !isOff;
            //计算现在游戏的娱乐性
            addBarWidth = 0;
            // With 100 ticks this makes the bar fill in 13.2 s.
            barTime = 0.132f;
            countNode1();
            passTime = 0;
            // With isOff the stage's values are written to the labels at once; otherwise the timed
            // display starts from zero elapsed time.
            if (isOff)
            {
                freshCurStateData();
            }
            else
            {
                beginTime = Time.time;
                showAppearPoint();
            }
        }
        else if (idx == ConfigurationChange.CONST_NODE_2)
        {
            isMakeGame = !isOff;
            barValue = idx;
            addBarWidth = 0;
            barTime = 0.132f;
            countNode2_1();
            passTime = 0;
            if (isOff)
            {
                freshCurStateData();
            }
            else
            {
                showAppearPoint();
            }
        }
        else if (idx == ConfigurationChange.CONST_NODE_3)
        {
            // countNode2_1 is called again here with barValue already at CONST_NODE_3, so it takes
            // the later branches that subtract adjustArt and skips its timing block.
            // freshCurStateData(false) then shows those values without touching the bars, and
            // countNode3_1 sets the new stage's targets.
            barValue = idx;
            //刷新一次娱乐性带来的bug的属性值
            countNode2_1();
            freshCurStateData(false);
            isMakeGame = !isOff;
            addBarWidth = 0;
            barTime = 0.132f;
            countNode3_1();
            passTime = 0;
            if (isOff)
            {
                freshCurStateData();
            }
            else
            {
                showAppearPoint();
            }
        }
        else if (idx == ConfigurationChange.CONST_NODE_4)
        {
            // Same order as the previous branch, one stage on: the art stage values are fixed
            // first, then the stability stage's targets are set.
            barValue = idx;
            //刷新一次美术带来的bug的属性值
            countNode3_1();
            freshCurStateData(false);
            isMakeGame = !isOff;
            addBarWidth = 0;
            barTime = 0.132f;
            countNode4_1();
            passTime = 0;
            if (isOff)
            {
                freshCurStateData();
            }
            else
            {
                showAppearPoint();
            }
        }
        else if (idx == ConfigurationChange.CONST_NODE_5)
        {
            // Final values come straight from progressDetail. When a theme is set and breakOutType
            // is 2, breakOutAttention is left out of attention, and showBreakOutStaffEffect adds
            // each breakout's addValue to changeDataAttention when it runs.
            barValue = idx;
            //刷新一次稳定性带来的bug的属性值
            countNode4_1();
            freshCurStateData(false);
            changeDataFun = progressDetail.funNum;
            changeDataArt = progressDetail.artNum;
            changeDataStability = progressDetail.stabilityNum;
            if (ClientSocketData.createGameData.createGame_Write.theme > 0 && breakOutList_Read.breakOutType == 2)
            {
                changeDataAttention = progressDetail.attentionNum - breakOutList_Read.breakOutAttention;
            }
            else
            {
                changeDataAttention = progressDetail.attentionNum;
            }
            freshCurStateData();
            // Bug removal runs only while isOpenFinish is false and bugs remain. The bar runs at
            // 0.05 s per tick (5 s in all) and bugs are cleared at 5 / changeDataBug: with 8 bugs
            // one goes every 0.625 s, the first after 0.125 s. The Invoke after 5 s reaches the
            // CONST_NODE_5 branch of showBreakOutStaffEffect, which ends the stage.
            if (ClientSocketData.createGameData.newGameDataManager.isOpenFinish == false && changeDataBug > 0)  //跳到消除bug阶段
            {
                ClientSocketData.createGameData.newGameDataManager.isDebugState = true;
                showRiseStateEffect(3);
                isMakeGame = true;
                addBarWidth = 0;
                barTime = 0.05f;
                resoleBugTime = 5f / changeDataBug;
                showAppearBugHandle();
                passTime = 0;
                Invoke("showBreakOutStaffEffect", 5f - passTime);
            }
            else
            {
                ClientSocketData.createGameData.newGameDataManager.isDebugState = false;
            }
        }
        else if (idx > ConfigurationChange.CONST_NODE_5)
        {
            ClientSocketData.createGameData.newGameDataManager.isDebugState = false;
            barValue = idx;
            isMakeGame = true;
            changeDataFun = progressDetail.funNum;
            changeDataArt = progressDetail.artNum;
            changeDataStability = progressDetail.stabilityNum;
            freshCurStateData();
            if (isPopular == true)
            {        
                showRiseStateEffect(4);
                // Reads the shown attention value back from the label (it must hold an integer
                // text), then turns it into the gap to the new target, and that gap is split among
                // market staff over 12 s.
                addDataAttention = int.Parse(m_makeGameTopBar.transform.Find("AllValue4/Value").GetComponent<UILabel>().text);
                if (ClientSocketData.createGameData.createGame_Write.theme > 0 && breakOutList_Read.breakOutType == 2)
                {
                    changeDataAttention = progressDetail.attentionNum - breakOutList_Read.breakOutAttention;
                }
                else
                {
                    changeDataAttention = progressDetail.attentionNum;
                }
                
                addDataAttention = changeDataAttention - addDataAttention;
                distributionPopPointHandle(12f);
                barTime = 0.132f;
                passTime = 0;
                addBarWidth = 0;
                showAppearPoint();
            }
        }
    }

    //分配每个人在各阶段出值的数量(特别注意的是，等级越高的人出的娱乐性越多
    //这里用到的是totalTime， 是用totalValue/totalTime得到的速度
    private void distributionPopPointHandle(float totalTime)     
    {
        // Sends each role group the amount its members should show over totalTime seconds. At
        // CONST_NODE_1 each group's total is split by grade and the last member gets the
        // remainder: 100 fun across grades 1, 2, 3 (total 6) gives 16, 33 and 100 − 49 = 51. At
        // CONST_NODE_2 to CONST_NODE_4 the group for that stage uses each person's allValue from
        // designGame_Read.staffDic. Groups not active in the stage get popDataHandle(0).
        yetAddValue = 0;
        Role staffInfo;
        int a = 0;
        for (int i = 0; i < sceneSchemeList.Count; i++)
        {
            staffInfo = sceneSchemeList[i];   //算法需要除去研究员的值
            if (barValue == ConfigurationChange.CONST_NODE_1 || barValue == ConfigurationChange.CONST_NODE_2)
            {
                if (barValue == ConfigurationChange.CONST_NODE_1)
                {
                    if (i == sceneSchemeList.Count - 1)
                    {
                        a = changeFun - yetAddValue;
                        staffInfo.popDataHandle(a, totalTime);
                    }
                    else
                    {
                        a = (int)((changeFun * staffInfo.staff.grade) / (float)totalSchemeGrade);
                        staffInfo.popDataHandle(a, totalTime);
                        yetAddValue += a;
                    }
                }
                else
                {
                    // When the staff id is missing from staffDic, only an error is logged, and
                    // popDataHandle receives whatever value a holds from before.
                    if (ClientSocketData.createGameData.designGame_Read.staffDic.ContainsKey(staffInfo.staff.m_SerialId))
                    {
                        a = ClientSocketData.createGameData.designGame_Read.staffDic[staffInfo.staff.m_SerialId].allValue;
                    }
                    else
                    {
                        Debug.LogError("后端都不给这个人冒值的...........staffInfo.staff.m_SerialId:" + staffInfo.staff.m_SerialId + "staffInfo.staff.m_Name:" + staffInfo.staff.m_Name);
                    }
                    staffInfo.popDataHandle(a, totalTime);
                }
            }
            else
            {
                staffInfo.popDataHandle(0);
            }
            
        }
        yetAddValue = 0;
        for (int i = 0; i < sceneArtList.Count; i++)
        {
            staffInfo = sceneArtList[i];   //算法需要除去研究员的值
            if (barValue == ConfigurationChange.CONST_NODE_1 || barValue == ConfigurationChange.CONST_NODE_3)
            {
                if (barValue == ConfigurationChange.CONST_NODE_1)
                {
                    if (i == sceneArtList.Count - 1)
                    {
                        a = changeArt - yetAddValue;
                        staffInfo.popDataHandle(a, totalTime);
                    }
                    else
                    {
                        a = (int)((changeArt * staffInfo.staff.grade) / (float)totalArtGrade);
                        staffInfo.popDataHandle(a, totalTime);
                        yetAddValue += a;
                    }
                }
                else
                {
                    if (ClientSocketData.createGameData.designGame_Read.staffDic.ContainsKey(staffInfo.staff.m_SerialId))
                    {
                        a = ClientSocketData.createGameData.designGame_Read.staffDic[staffInfo.staff.m_SerialId].allValue;
                    }
                    else
                    {
                        Debug.LogError("后端都不给这个人冒值的...........staffInfo.staff.m_SerialId:" + staffInfo.staff.m_SerialId + "staffInfo.staff.m_Name:" + staffInfo.staff.m_Name);
                    }
                    staffInfo.popDataHandle(a, totalTime);
                }
            }
            else
            {
                staffInfo.popDataHandle(0);
            }

        }
        yetAddValue = 0;
        for (int i = 0; i < sceneCodeList.Count; i++)
        {
            staffInfo = sceneCodeList[i];   //算法需要除去研究员的值
            if (barValue == ConfigurationChange.CONST_NODE_1 || barValue == ConfigurationChange.CONST_NODE_4)
            {
                if (barValue == ConfigurationChange.CONST_NODE_1)
                {
                    if (i == sceneCodeList.Count - 1)
                    {
                        a = changeStability - yetAddValue;
                        staffInfo.popDataHandle(a, totalTime);
                    }
                    else
                    {
                        a = (int)((changeStability * staffInfo.staff.grade) / (float)totalCodeGrade);
                        staffInfo.popDataHandle(a, totalTime);
                        yetAddValue += a;
                    }
                }
                else
                {
                    if (ClientSocketData.createGameData.designGame_Read.staffDic.ContainsKey(staffInfo.staff.m_SerialId))
                    {
                        a = ClientSocketData.createGameData.designGame_Read.staffDic[staffInfo.staff.m_SerialId].allValue;
                    }
                    else
                    {
                        Debug.LogError("后端都不给这个人冒值的...........staffInfo.staff.m_SerialId:" + staffInfo.staff.m_SerialId + "staffInfo.staff.m_Name:" + staffInfo.staff.m_Name);
                    }
                    staffInfo.popDataHandle(a, totalTime);
                }            
            }
            else
            {
                staffInfo.popDataHandle(0);
            }
        }
        yetAddValue = 0;
        for (int i = 0; i < sceneMarkeList.Count; i++)
        {
            staffInfo = sceneMarkeList[i];   //算法需要除去研究员的值
            // Market staff get a share of addDataAttention only in the attention stage and only
            // when ToolSet.getStaffList(4) is not empty; otherwise each of them gets 0.
            if (barValue > ConfigurationChange.CONST_NODE_5 && ToolSet.getStaffList(4).Count > 0)
            {
                if (i == sceneMarkeList.Count - 1)
                {
                    a = addDataAttention - yetAddValue;
                    staffInfo.popDataHandle(a, totalTime);
                }
                else
                {
                    a = (int)((addDataAttention * staffInfo.staff.grade) / (float)totalMarketGrade);
                    staffInfo.popDataHandle(a, totalTime);
                    yetAddValue += a;
                }
            }
            else
            {
                staffInfo.popDataHandle(0);
            }
        }
    }

    //制作游戏阶段计算需要赋的值
    private void countNode1()
    {
        // With a theme set, all three values equal company level × (6 − m_rank1): level 3 with
        // m_rank1 2 gives 12 each. Without a theme they come from progressDetail. The bug total
        // uses only column 0 of the bug table, and bugs are spread evenly over 12 s.
        if (ClientSocketData.createGameData.createGame_Write.theme > 0)
        {
            changeDataFun = curCompanyLv * (6 - ClientSocketData.createGameData.newGameDataManager.curThemeAndChanel.m_rank1);
            changeDataArt = changeDataFun;
            changeDataStability = changeDataFun;
        }
        else
        {
            changeDataFun = progressDetail.funNum;
            changeDataArt = progressDetail.artNum;
            changeDataStability = progressDetail.stabilityNum;
        }
        changeFun = changeDataFun;
        changeArt = changeDataArt;
        changeStability = changeDataStability;
        changeDataBug = countTotalBugNumHandle(0);
        popBugTime = 12f / changeDataBug;
        // Values are handed to staff only when the stage is animated; with isOff only the targets
        // are kept.
        if (isMakeGame)
        {
            distributionPopPointHandle(12f);
        }
    }

    //娱乐性阶段
    private void countNode2()
    {
        // Targets with the adjusted parts (adjustFun, adjustArt, adjustStability) taken off, and,
        // when the theme breakout type is 2, the breakout amounts as well.
        if (ClientSocketData.createGameData.createGame_Write.theme > 0)
        {
            if (breakOutList_Read.breakOutType == 2)  //出值是加缓冲条
            {
                changeDataFun = progressDetail.funNum - progressDetail.adjustFun - breakOutList_Read.breakOutFun;
                changeDataArt = progressDetail.artNum - progressDetail.adjustArt - breakOutList_Read.breakOutArt;
                changeDataStability = progressDetail.stabilityNum - progressDetail.adjustStability - breakOutList_Read.breakOutStability;
                changeDataAttention = progressDetail.attentionNum - breakOutList_Read.breakOutAttention;
            }
            else//出值是加正常条
            {
                changeDataFun = progressDetail.funNum - progressDetail.adjustFun;
                changeDataArt = progressDetail.artNum - progressDetail.adjustArt;
                changeDataStability = progressDetail.stabilityNum - progressDetail.adjustStability;
                changeDataAttention = progressDetail.attentionNum;
            }
        }
        else
        {
            changeDataFun = progressDetail.funNum - progressDetail.adjustFun;
            changeDataArt = progressDetail.artNum - progressDetail.adjustArt;
            changeDataStability = progressDetail.stabilityNum - progressDetail.adjustStability;
            changeDataAttention = progressDetail.attentionNum;
        }
    }

    //娱乐性 + bug阶段
    private void countNode2_1()
    {
        // Fun stage: only fun is handed out, taken from designGame_Read.allValue, and the bug
        // total adds up columns 0 to 2. When breakOutType is 2 the breakout amounts are held back
        // from the shown totals, since a breakout adds them later. Once barValue reaches
        // CONST_NODE_3, adjustArt is also subtracted from art.
        changeFun = ClientSocketData.createGameData.designGame_Read.allValue;
        changeArt = 0;
        changeStability = 0;
        changeDataBug = countTotalBugNumHandle(BUG_NUM);
        if (ClientSocketData.createGameData.createGame_Write.theme > 0)
        {
            if (breakOutList_Read.breakOutType == 2)  //出值是加缓冲条
            {
                if (barValue < ConfigurationChange.CONST_NODE_3)
                {
                    changeDataFun = progressDetail.funNum - breakOutList_Read.breakOutFun;
                    changeDataArt = progressDetail.artNum - breakOutList_Read.breakOutArt;
                }
                else
                {
                    changeDataFun = progressDetail.funNum;
                    changeDataArt = progressDetail.artNum - breakOutList_Read.breakOutArt - progressDetail.adjustArt;
                }
                changeDataStability = progressDetail.stabilityNum - breakOutList_Read.breakOutStability;
                changeDataAttention = progressDetail.attentionNum - breakOutList_Read.breakOutAttention;
            }
            else//出值是加正常条
            {
                changeDataFun = progressDetail.funNum;
                if (barValue < ConfigurationChange.CONST_NODE_3)
                {
                    changeDataArt = progressDetail.artNum;
                }
                else
                {
                    changeDataArt = progressDetail.artNum - progressDetail.adjustArt;
                }
                changeDataStability = progressDetail.stabilityNum;
                changeDataAttention = progressDetail.attentionNum;
            }            
        }
        else
        {
            changeDataFun = progressDetail.funNum;
            if (barValue < ConfigurationChange.CONST_NODE_3)
            {
                changeDataArt = progressDetail.artNum;
            }
            else
            {
                changeDataArt = progressDetail.artNum - progressDetail.adjustArt;
            }
            changeDataStability = progressDetail.stabilityNum;
            changeDataAttention = progressDetail.attentionNum;
        }

        // Bugs for this stage alone are spread over 13.2 s, so 4 bugs pop every 3.3 s. When the
        // stage has no bugs, popBugTime 0 stops showAppearPoint from scheduling pops.
        if (barValue == ConfigurationChange.CONST_NODE_2)
        {
            if (countBugNumHandle(BUG_NUM) != 0)
            {
                popBugTime = 13.2f / countBugNumHandle(BUG_NUM);
            }
            else
            {
                popBugTime = 0;
            }
            if (isMakeGame)
            {
                distributionPopPointHandle(12f);
            }
        }
    }

    //美术阶段
    private void countNode3_1()
    {
        // Art stage: art comes from designGame_Read.allValue and fun is shown in full. Stability
        // has the breakout amount taken off and, from CONST_NODE_4 on, adjustStability as well.
        changeFun = 0;
        changeArt = ClientSocketData.createGameData.designGame_Read.allValue;
        changeStability = 0;
        changeDataFun = progressDetail.funNum;
        if (ClientSocketData.createGameData.createGame_Write.theme > 0)
        {
            if (breakOutList_Read.breakOutType == 2)  //出值是加缓冲条
            {
                if (barValue < ConfigurationChange.CONST_NODE_4)
                {
                    changeDataArt = progressDetail.artNum - breakOutList_Read.breakOutArt;
                    changeDataStability = progressDetail.stabilityNum - breakOutList_Read.breakOutStability;
                }
                else
                {
                    changeDataArt = progressDetail.artNum;
                    changeDataStability = progressDetail.stabilityNum - breakOutList_Read.breakOutStability - progressDetail.adjustStability;
                }
                changeDataAttention = progressDetail.attentionNum - breakOutList_Read.breakOutAttention;
            }
            else//出值是加正常条
            {
                changeDataArt = progressDetail.artNum;
                if (barValue < ConfigurationChange.CONST_NODE_4)
                {
                    changeDataStability = progressDetail.stabilityNum;
                }
                else
                {
                    changeDataStability = progressDetail.stabilityNum - progressDetail.adjustStability;
                }
                changeDataAttention = progressDetail.attentionNum;
            }            
        }
        else
        {
            changeDataArt = progressDetail.artNum;
            if (barValue < ConfigurationChange.CONST_NODE_4)
            {
                changeDataStability = progressDetail.stabilityNum;
            }
            else
            {
                changeDataStability = progressDetail.stabilityNum - progressDetail.adjustStability;
            }
            changeDataAttention = progressDetail.attentionNum;
        }

        // Bug total and pop timing for columns up to 4 are set only when this is the current
        // stage; when called from the stability stage they are left unchanged.
        if (barValue == ConfigurationChange.CONST_NODE_3)
        {
            changeDataBug = countTotalBugNumHandle(4);
            if (countBugNumHandle(4) != 0)
            {
                popBugTime = 13.2f / countBugNumHandle(4);
            }
            else
            {
                popBugTime = 0;
            }
            if (isMakeGame)
            {
                distributionPopPointHandle(12f);
            }
        }
    }

    //技术（稳定性类阶段
    private void countNode4_1()
    {
        // Stability stage: stability is handed out and the bug total adds up columns 0 to 6, which
        // is every column in the row, so the total reaches allBugNum apart from rounding. Bugs for
        // column 6 alone are spread over 13.2 s.
        changeFun = 0;
        changeArt = 0;
        changeStability = ClientSocketData.createGameData.designGame_Read.allValue;
        changeDataBug = countTotalBugNumHandle(6);
        changeDataFun = progressDetail.funNum;
        changeDataArt = progressDetail.artNum;
        if (ClientSocketData.createGameData.createGame_Write.theme > 0)
        {
            if (breakOutList_Read.breakOutType == 2)  //出值是加缓冲条
            {
                if (barValue < ConfigurationChange.CONST_NODE_5)
                {
                    changeDataStability = progressDetail.stabilityNum - breakOutList_Read.breakOutStability;
                }
                else
                {
                    changeDataStability = progressDetail.stabilityNum;
                }
                changeDataAttention = progressDetail.attentionNum - breakOutList_Read.breakOutAttention;
            }
            else//出值是加正常条
            {
                changeDataStability = progressDetail.stabilityNum;
                changeDataAttention = progressDetail.attentionNum;
            }            
        }
        else
        {
            changeDataStability = progressDetail.stabilityNum;
            changeDataAttention = progressDetail.attentionNum;
        }

        if (countBugNumHandle(6) != 0)
        {
            popBugTime = 13.2f / countBugNumHandle(6);
        }
        else
        {
            popBugTime = 0;
        }
        if (isMakeGame)
        {
            distributionPopPointHandle(12f);
        }
    }

    /// <summary>
    /// Counts the bugs in columns 0 to bugIdx of the chosen row, as a share of allBugNum,
    /// truncated. For example, if those weights sum to 6 out of a row total of 20 and allBugNum is
    /// 6, the result is (6 / 20) × 6 = 1.8, which becomes 1.
    /// </summary>
    private int countTotalBugNumHandle(int bugIdx)
    {
        int i;
        int value = 0;
        for (i = 0; i <= bugIdx; i++)
        {
            value = value + ConfigurationChange.BUG_POP_CASE[bugCaseIdx, i];
        }
        value = (int)((value / (float)allBugIdx) * allBugNum);
        return value;
    }

    /// <summary>
    /// Same share, but for column bugIdx alone; it sets how fast bugs pop in that stage.
    /// </summary>
    private int countBugNumHandle(int bugIdx)
    {
        int value = (int)(((ConfigurationChange.BUG_POP_CASE[bugCaseIdx, bugIdx]) / (float)allBugIdx) * allBugNum);
        return value;
    }

    //隐藏游戏值出现
    private void hideAppearPoint()
    {
        // Cancels all four timed callbacks and stops every staff animation, then adds the time
        // since beginTime to passTime. showAppearPoint calls this right after resetting beginTime,
        // which adds almost nothing.
        CancelInvoke("showPopBugHandle");
        CancelInvoke("resolveBugShowHandle");
        CancelInvoke("changeBarValue");
        CancelInvoke("showBreakOutStaffEffect");
        if (sceneStaffList != null && sceneStaffList.Count > 0)
        {
            foreach (Role curRole in sceneStaffList)
            {
                if (curRole != null)
                {
                    curRole.isBeginPlay(false);
                }
            }
        }
        passTime += Time.time - beginTime;
    }

    private void changeBarValue()
    {
        // Stops itself after 100 ticks; each tick grows the current stage's bar by 1%.
        if (addBarWidth >= LITTLE_BAR_MAX_WIDTH)
        {
            CancelInvoke("changeBarValue");
            return;
        }
        if (m_makeGameTopBar != null)
        {

            addBarWidth += 1;
            if (barValue == ConfigurationChange.CONST_NODE_1)
            {
                barIdx = 0;
            }
            else if (barValue == ConfigurationChange.CONST_NODE_2)
            {
                barIdx = 1;
            }
            else if (barValue == ConfigurationChange.CONST_NODE_3)
            {
                barIdx = 2;
            }
            else if (barValue == ConfigurationChange.CONST_NODE_4)
            {
                barIdx = 3;
            }
            else if (barValue == ConfigurationChange.CONST_NODE_5)
            {
                barIdx = 4;
            }
            else if (barValue > ConfigurationChange.CONST_NODE_5 && isPopular == true)
            {
                if (isPopular == true)
                {
                    barIdx = 5;
                }
                else
                {
                    barIdx = -1;
                }
            }
            if (barIdx > -1)
            {
                m_makeGameTopBar.transform.Find("bars/progress_" + barIdx).gameObject.SetActive(true);
                // Float division because the constant is a float: 50 ticks give 0.5.
                curBarRatio = addBarWidth / LITTLE_BAR_MAX_WIDTH;
                m_makeGameTopBar.transform.Find("bars/progress_" + barIdx).GetComponent<UISprite>().fillAmount = curBarRatio;
                // The first bar is drawn 124 units wide and the others 142, so at ratio 0.5 on bar
                // 1 the glow sits 71 units right of that bar's x.
                if (barIdx == 0)
                {
                    curBarWidth = 124;
                }
                else
                {
                    curBarWidth = 142;
                }
                if (boostEff != null)
                {
                    if (curBarRatio < 1)
                    {
                        boostEff.SetActive(true);
                        boostEff.transform.localPosition = new Vector3(m_makeGameTopBar.transform.Find("bars/progress_" + barIdx).localPosition.x + curBarRatio * curBarWidth, 0, 0);
                    }
                    else
                    {
                        boostEff.SetActive(false);
                    }
                }
            }
        }
    }

    private IEnumerator loadResultBugEff()
    {
        // Loads the three effect bundles one after another, so boostEff is created only after all
        // of them have loaded; the other two effects are created later for breakouts and bug
        // removal.
        yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", "effect1035_01", Resource_Type.Resource_Effect));
        yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", "effect1014", Resource_Type.Resource_Effect));
        yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", "effect1008", Resource_Type.Resource_Effect));
        boostEff = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1035_01", m_makeGameTopBar.transform.FindChild("bars"), Resource_Type.Resource_Effect);
        boostEff.SetActive(false);
    }

    //显示游戏值出现
    private void showAppearPoint()
    {
        // Restarts the stage's timed display, unless paused. The breakout callback is due 13.2 s
        // into the stage (5 s at CONST_NODE_5), minus time already run: a stage paused after 4 s
        // gets its breakout 9.2 s after resuming.
        if (isStopNow)
        {
            return;
        }
        beginTime = Time.time;
        hideAppearPoint();
        CancelInvoke("showBreakOutStaffEffect");
        if (isBreakOut == false && isMakeGame)
        {
            if (barValue == ConfigurationChange.CONST_NODE_1 || barValue == ConfigurationChange.CONST_NODE_2 || barValue == ConfigurationChange.CONST_NODE_3 || barValue == ConfigurationChange.CONST_NODE_4 || barValue > ConfigurationChange.CONST_NODE_5)
            {
                Invoke("showBreakOutStaffEffect", 13.2f - passTime);
            }
            else
            {
                Invoke("showBreakOutStaffEffect", 5f - passTime);
            }
        }
        // CONST_NODE_5 runs bug removal instead of bug pops and staff animation.
        if (barValue == ConfigurationChange.CONST_NODE_5)
        {
            showAppearBugHandle();
        }
        else
        {
            if (popBugTime > 0)
            {
                InvokeRepeating("showPopBugHandle", popBugTime / INTERVAL_TIME, popBugTime);
            }

            if (sceneStaffList != null && sceneStaffList.Count > 0)
            {
                foreach (Role curRole in sceneStaffList)
                {
                    if (curRole != null)
                    {
                        curRole.isBeginPlay(true);
                    }
                }
            }
            showBarChangeHandle();
        }
    }

    private void showBarChangeHandle()
    {
        if (isStopNow)
        {
            return;
        }
        // First tick after barTime / 5, then once every barTime.
        InvokeRepeating("changeBarValue", barTime / INTERVAL_TIME, barTime);
    }

    private void noShowBreakOutEffect()
    {
        // Ends the stage's running state and asks CreateGameEventHandle to move on to its
        // adjust-panel step.
        isMakeGame = false;
        MainScripts.GetAnchor.GetComponent<CreateGameEventHandle>().BeforeOpenAdjustPanel();
    }

    //开始爆炸的相应处理
    private void showBreakOutStaffEffect()
    {
        // Runs when the stage timer ends. If the stage has no breakout, the stage just ends.
        // Breakout type 1 applies only to CONST_NODE_1 and every other type only to later stages,
        // each with its own staff list, and an empty list skips the breakout. Each listed staff
        // member on the scene gets a fresh effect, a looping animation, and a value that flies to
        // the matching label over 2.5 s.
        if (isBreakOut)
        {
            noShowBreakOutEffect();
            return;
        }
        // At the bug-removal stage the breakout check only marks it as done and ends the stage.
        if (barValue == ConfigurationChange.CONST_NODE_5)
        {
            isBreakOut = true;
            noShowBreakOutEffect();
            return;
        }
        BreakOutList_Read breakOutList = ClientSocketData.createGameData.breakOutList_Read;     //爆发条列表
        if (ClientSocketData.createGameData.createGame_Write.theme <= 0)
        {
            noShowBreakOutEffect();
            return;
        }
        if (barValue == ConfigurationChange.CONST_NODE_1)
        {
            if (breakOutList.breakOutType != 1)
            {
                noShowBreakOutEffect();
                return;
            }
            breakOutStaffList = breakOutList.staffIdList;
        }
        else if (barValue == ConfigurationChange.CONST_NODE_2)
        {
            if (breakOutList.breakOutType == 1)
            {
                noShowBreakOutEffect();
                return;
            }
            if (breakOutList.funIdList.Count == 0)
            {
                noShowBreakOutEffect();
                return;
            }
            breakOutStaffList = breakOutList.funIdList;
        }
        else if (barValue == ConfigurationChange.CONST_NODE_3)
        {
            if (breakOutList.breakOutType == 1)
            {
                noShowBreakOutEffect();
                return;
            }
            if (breakOutList.artIdList.Count == 0)
            {
                noShowBreakOutEffect();
                return;
            }
            breakOutStaffList = breakOutList.artIdList;
        }
        else if (barValue == ConfigurationChange.CONST_NODE_4)
        {
            if (breakOutList.breakOutType == 1)
            {
                noShowBreakOutEffect();
                return;
            }
            if (breakOutList.stabilitIdList.Count == 0)
            {
                noShowBreakOutEffect();
                return;
            }
            breakOutStaffList = breakOutList.stabilitIdList;
        }
        else if (barValue > ConfigurationChange.CONST_NODE_5 && isPopular == true)
        {
            if (breakOutList.breakOutType == 1)
            {
                noShowBreakOutEffect();
                return;
            }
            if (breakOutList.marketIdList.Count == 0)
            {
                noShowBreakOutEffect();
                return;
            }
            breakOutStaffList = breakOutList.marketIdList;
        }

        isBreakOut = true;
        GameObject m_pointObj = null;
        GameObject m_targetObj = null;
        ScencBugShowType m_type = ScencBugShowType.icon1124;
        MainScripts.musicManage.LowerBackVolume(true);
        MainScripts.musicManage.PlaySingleMusic(eMusicState.music1031);
        float breakOutAppearTime = 2.5f;
        foreach (BreakOutList_Read.BreakOutStaff staffInfo in breakOutStaffList)
        {
            if (MainScripts.playDataManage.company.sceneStaffList.ContainsKey(staffInfo.staffId))
            {
                curRole = MainScripts.playDataManage.company.sceneStaffList[staffInfo.staffId];
                // Removes any breakout effect already on the staff member, so at most one is
                // attached at a time.
                if (curRole.gameObject.transform.Find(ConfigurationChange.breakOutName) != null)
                {
                    Destroy(curRole.gameObject.transform.Find(ConfigurationChange.breakOutName).gameObject);
                }
                GameObject breakOutObject = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1008", curRole.gameObject.transform, Resource_Type.Resource_Effect);
                breakOutObject.name = ConfigurationChange.breakOutName;
                breakOutObject.transform.localPosition = ConfigurationChange.BREAK_OUT_EFF_POS;
                breakOutObject.transform.localScale = ConfigurationChange.BREAK_OUT_EFF_SIZE;
                curRole.Play("act1006", WrapMode.Loop);
                m_pointObj = curRole.gameObject.transform.Find("pointPos").gameObject;
                // Types 1 to 4 map to fun, art, stability and attention (label AllValue4); any
                // other type adds nothing and reuses the target from the previous entry.
                if (staffInfo.type == 1)
                {
                    changeDataFun += staffInfo.addValue;
                    m_targetObj = m_makeGameTopBar.transform.Find("AllValue0").gameObject;
                    m_type = ScencBugShowType.icon1124;
                }
                else if (staffInfo.type == 2)
                {
                    changeDataArt += staffInfo.addValue;
                    m_targetObj = m_makeGameTopBar.transform.Find("AllValue1").gameObject;
                    m_type = ScencBugShowType.icon1125;
                }
                else if (staffInfo.type == 3)
                {
                    changeDataStability += staffInfo.addValue;
                    m_targetObj = m_makeGameTopBar.transform.Find("AllValue2").gameObject;
                    m_type = ScencBugShowType.icon1126;
                }
                else if (staffInfo.type == 4)
                {
                    changeDataAttention += staffInfo.addValue;
                    m_targetObj = m_makeGameTopBar.transform.Find("AllValue4").gameObject;
                    m_type = ScencBugShowType.icon1127;
                }

                if (m_pointObj != null && m_targetObj != null)
                {
                    scencShow.SetUpspringShow(m_type, m_pointObj, m_targetObj, staffInfo.addValue, breakOutAppearTime, 1);
                }
            }
        }

        // Every list entry is counted, and CutBreakOutNum must be called that many times before
        // stopBreakOutState runs.
        if (breakOutStaffList.Count > 0)
        {
            breakOutStaffCount = breakOutStaffList.Count;
        }
        else
        {
            noShowBreakOutEffect();
        }       
    }

    //爆发条上的一条爆发完了
    public void CutBreakOutNum()
    {
        // Calls stopBreakOutState only when the count reaches exactly 0; more calls after that
        // push it below 0 and do nothing.
        breakOutStaffCount--;
        if (breakOutStaffCount == 0)
        {
            stopBreakOutState();
        }
    }

    public IEnumerator RolePlayBreakOut(Role curRole,BreakOutList_Read.BreakOutStaff breakOutStaff ,float playTime = 4 ,bool ifLanxiang = false)
    {
        // Coroutine that plays a breakout for one staff member. ifLanxiang picks the other effect
        // and waits 2.5 s before the animation. The effect is set not to loop, the matching total
        // gets addValue, and ResetBreakOut runs playTime + 1 seconds later, but only when both the
        // staff point and the label are found.
        Debug.LogError("RolePlayBreakOut。。。场景玩家播放爆发效果");
        ScencBugShowType typeShow = ScencBugShowType.icon1124;
        if (curRole.gameObject.transform.Find(ConfigurationChange.breakOutName) != null)
        {
            Destroy(curRole.gameObject.transform.Find(ConfigurationChange.breakOutName).gameObject);
        }
        string effectName = ifLanxiang ? "effect1071" : "effect1008";
        GameObject breakOutObject = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject(effectName, curRole.gameObject.transform, Resource_Type.Resource_Effect);
        breakOutObject.GetComponent<EffectHandle>().isLoop = false;
        breakOutObject.GetComponent<EffectHandle>().play_time = 10;
        breakOutObject.name = ConfigurationChange.breakOutName;
        breakOutObject.transform.localPosition = ConfigurationChange.BREAK_OUT_EFF_POS;
        breakOutObject.transform.localScale = ConfigurationChange.BREAK_OUT_EFF_SIZE;
        breakOutObject.transform.localEulerAngles = new Vector3(0, 90f, 0);
        if (ifLanxiang)
        {
            yield return new WaitForSeconds(2.5f);
        }
        curRole.Play("act1006", WrapMode.Loop);
        MainScripts.musicManage.LowerBackVolume(true);
        MainScripts.musicManage.PlaySingleMusic(eMusicState.music1031);
        GameObject m_targetObj =null;
        GameObject m_pointObj =null;
        m_pointObj = curRole.gameObject.transform.Find("pointPos").gameObject;
        if (breakOutStaff.type == 1)
        {
            changeDataFun += breakOutStaff.addValue;
            m_targetObj = m_makeGameTopBar.transform.Find("AllValue0").gameObject;
            typeShow = ScencBugShowType.icon1124;
        }
        else if (breakOutStaff.type == 2)
        {
            changeDataArt += breakOutStaff.addValue;
            m_targetObj = m_makeGameTopBar.transform.Find("AllValue1").gameObject;
            typeShow = ScencBugShowType.icon1125;
        }
        else if (breakOutStaff.type == 3)
        {
            changeDataStability += breakOutStaff.addValue;
            m_targetObj = m_makeGameTopBar.transform.Find("AllValue2").gameObject;
            typeShow = ScencBugShowType.icon1126;
        }
        else if (breakOutStaff.type == 4)
        {
            changeDataAttention += breakOutStaff.addValue;
            m_targetObj = m_makeGameTopBar.transform.Find("AllValue4").gameObject;
            typeShow = ScencBugShowType.icon1127;
        }

        if (m_pointObj != null && m_targetObj != null)
        {
            scencShow.SetUpspringShow(typeShow, m_pointObj, m_targetObj, breakOutStaff.addValue, playTime, 1);
            StartCoroutine(ResetBreakOut(curRole, playTime+1));
        }
    }

    private IEnumerator ResetBreakOut(Role curRole,float waitTime)
    {
        // After the wait it brings back the normal background volume, puts the role back in its
        // looping animation and removes the breakout effect, if the role still exists.
        yield return new WaitForSeconds(waitTime);
        MainScripts.musicManage.LowerBackVolume(false);
        if (curRole != null)
        {
            curRole.Play("act1004",WrapMode.Loop);
            if (curRole.gameObject.transform.Find(ConfigurationChange.breakOutName) != null)
            {
                Destroy(curRole.gameObject.transform.Find(ConfigurationChange.breakOutName).gameObject);
            }
        }
    }

    //爆发的一条结束
    private void stopBreakOutState()
    {
        // Returns every listed staff member still on the scene to their looping animation, removes
        // their breakout effects, and then ends the stage.
        CancelInvoke("stopBreakOutState");
        MainScripts.musicManage.LowerBackVolume(false);
        foreach(BreakOutList_Read.BreakOutStaff staffInfo in breakOutStaffList)
        {
            if (MainScripts.playDataManage.company.sceneStaffList.ContainsKey(staffInfo.staffId))
            {
                curRole = MainScripts.playDataManage.company.sceneStaffList[staffInfo.staffId];
                if (curRole != null)
                {
                    curRole.Play("act1004", WrapMode.Loop);
                    if (curRole.gameObject.transform.Find(ConfigurationChange.breakOutName) != null)
                    {
                        Destroy(curRole.gameObject.transform.Find(ConfigurationChange.breakOutName).gameObject);
                    }
                }
            }
        }
        noShowBreakOutEffect();
    }
    //开始显示bug的消除
    private void showAppearBugHandle()
    {
        // Starts bug removal and, when barTime is positive, the bar growth that runs alongside it;
        // nothing starts while paused.
        if (isStopNow)
        {
            return;
        }
        if (resoleBugTime > 0)
        {
            InvokeRepeating("resolveBugShowHandle", resoleBugTime / INTERVAL_TIME, resoleBugTime);
        }
        if (barTime > 0)     //这个可以是<=0
        {
            showBarChangeHandle();
        }
    }

    //显示bug爆炸出现
    private void showPopBugHandle()
    {
        // Picks a random staff member on each tick; if that person has workState 1, the tick
        // passes with no bug. Pops stop once addDataBug reaches changeDataBug, and nothing pops
        // from CONST_NODE_5 on.
        if (sceneStaffList == null || sceneStaffList.Count == 0)
        {
            CancelInvoke("showPopBugHandle");
            return;
        }
        if (barValue < ConfigurationChange.CONST_NODE_5)
        {
            popBugIdx = (int)(Random.value * sceneStaffList.Count);
            if (sceneStaffList[popBugIdx].staff.workState == 1)
            {
                return;
            }
            if (sceneStaffList[popBugIdx].gameObject.transform.Find("pointPos").gameObject != null && m_makeGameTopBar.transform.Find("AllValue3").gameObject != null)
            {
                if (addDataBug >= changeDataBug)//出的bug已经够了
                {
                    CancelInvoke("showPopBugHandle");
                    return;
                }
                addDataBug += 1;
                scencShow.SetUpspringShow(ScencBugShowType.icon1128, sceneStaffList[popBugIdx].gameObject.transform.Find("pointPos").gameObject, m_makeGameTopBar.transform.Find("AllValue3").gameObject, 1);
            }
        }
    }

    public void AddBugHandle(int addBug)
    {
        // Adds to the bug total and shows the new total at once.
        changeDataBug = changeDataBug + addBug;
        m_makeGameTopBar.transform.Find("AllValue3/Value").GetComponent<UILabel>().text = changeDataBug.ToString();
    }

    //消除bug爆炸的显示
    private void resolveBugShowHandle()
    {
        // Takes one bug off per tick and shows the count, stopping at 0. While bugs remain, a
        // random staff member gets a removal effect, unless that person has workState 1. Effects
        // are kept in bugObjectList for later cleanup. With no staff it stops and sets
        // isNeedEffect, so initRoleList can restart it.
        if (sceneStaffList == null || sceneStaffList.Count == 0)
        {
            isNeedEffect = true;
            CancelInvoke("resolveBugShowHandle");
            return;
        }
        changeDataBug -= 1;
        if (changeDataBug <= 0)
        {
            changeDataBug = 0;
            CancelInvoke("resolveBugShowHandle");
            m_makeGameTopBar.transform.Find("AllValue3/Value").GetComponent<UILabel>().text = "0";
            return;
        }
        else//因为主线程不休眠，所以这里判断会有问题，消除bug的数值会经常出现去最后结果再跳到最后结果 -1的奇怪显示
        {
            m_makeGameTopBar.transform.Find("AllValue3/Value").GetComponent<UILabel>().text = changeDataBug + "";
        }
        popResolveBugIdx = (int)(Random.value * sceneStaffList.Count);
        if (sceneStaffList[popResolveBugIdx].staff.workState == 1)
        {
            return;
        }
        if (bugObjectList == null)
        {
            bugObjectList = new List<GameObject>();
        }
        bugObject = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1014", sceneStaffList[popResolveBugIdx].gameObject.transform, Resource_Type.Resource_Effect);
        bugObjectList.Add(bugObject);
        if (bugObject != null)
        {
            MainScripts.musicManage.PlaySingleMusic(eMusicState.music1006);
            bugObject.name = bugName;
            bugObject.transform.localRotation = BUG_EFF_ROTATE;
            bugObject.transform.localPosition = BUG_EFF_POS;
            bugObject.transform.localScale = BUG_EFF_SIZE;    
        }
    }

    /// <summary>
    /// 显示MakeGame的顶层按钮BUG等弹出信息
    /// </summary>
    public void showMakeGameTopBarHandle()
    {
        // Loads the view only if it does not exist yet: from editor resources directly, or through
        // an asset-bundle coroutine outside the editor. Either way initViewData runs after the
        // view exists.
        if (m_makeGameTopBar == null)
        {
            if (MainScripts.isEditor)
            {
                MakeGameTopBar_editor();
            }
            else
            {
                StartCoroutine(MakeGameTopBar_Ie());
            }
        }
    }

    //编辑器下加载某界面
    void MakeGameTopBar_editor()
    {
        LoadingResourceType.GetResourceLoad(out m_makeGameTopBar, "Windows/MakeGameView/MakeGameTopBar", new Vector3(0, 0, 0), Vector3.one, "MakeGameTopBar", MainScripts.GetAnchor.transform);
        initViewData();
    }

    //非编辑器下加载某界面
    IEnumerator MakeGameTopBar_Ie()
    {
        yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("", "MakeGameTopBar", Resource_Type.Resource_Windows));
        m_makeGameTopBar = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("MakeGameTopBar", MainScripts.GetAnchor.transform, Resource_Type.Resource_Windows);
        initViewData();
    }

    /// <summary>
    /// 隐藏MakeGame的顶层按钮BUG等弹出信息
    /// </summary>
    public void hideMakeGameTopBarHandle()
    {
        // Turns off the make-game flag and cancels the bug timers even when no view exists.
        // Otherwise it resets all counters, empties the staff lists (initRoleList must have
        // created them), destroys the bug effects and the view, and returns the main panel, staff
        // and background music to normal.
        ClientSocketData.createGameData.newGameDataManager.isMakeGame = false;
        CancelInvoke("showPopBugHandle");
        CancelInvoke("resolveBugShowHandle");
        if (m_makeGameTopBar == null)
        {
            return;
        }
        barValue = 0;
        isMakeGame = false;
        isNeedEffect = false;
        changeDataFun = 0;
        changeDataArt = 0;
        changeDataStability = 0;
        changeDataBug = 0;
        changeDataAttention = 0;
        addDataBug = 0;
        addDataAttention = 0;
        addDataResearch = 0;
        sceneStaffList.Clear();
        sceneSchemeList.Clear();
        sceneCodeList.Clear();
        sceneArtList.Clear();
        sceneMarkeList.Clear();
        if (bugObjectList != null)
        {
            foreach (GameObject tempObject in bugObjectList)
            {
                Destroy(tempObject);
            }
            bugObjectList.Clear();
        }
        LoadingResourceType.DestoryObject(m_makeGameTopBar);
        m_makeGameTopBar = null;
        MainScripts.GetAnchor.GetComponent<MainViewHandle>().setMainPanelVisible(true);
        MainScripts.GetAnchor.GetComponent<StaffActionEvent>().AllStaffStopWork();
        MainScripts.GetAnchor.GetComponent<StaffActionEvent>().ReplyStaffModel();
        ClientSocketData.createGameData.newGameDataManager.resetDataHandle();
        MainScripts.musicManage.PlayBackMusic(eMusicState.music1002, true);
    }

    //初始化界面显示数据
    private void initViewData()
    {
        // Sets up a new session. It starts loading the effects, chooses the bug table row and adds
        // up its seven weights, and sets allBugNum = 2 × company level (level 4 gives 8). It then
        // zeroes the shown totals and builds the staff lists.
        StartCoroutine(loadResultBugEff());
        MainScripts.musicManage.PlayBackMusic(eMusicState.music1011, true);
        ClientSocketData.createGameData.newGameDataManager.isMakeGame = true;
        MainScripts.GetAnchor.GetComponent<MainViewHandle>().setMainPanelVisible(false);
        if (m_makeGameTopBar != null)
        {
            // The stop button is hidden when this is game number 1 and a theme is set.
            if (ClientSocketData.createGameData.hasGameDetail_Read.gameNum == 1 && ClientSocketData.createGameData.createGame_Write.theme > 0)  //第一个月的研发因为测试员不足（公司升级2级以内）+找不到主题+找不到频道是不可以停止研发的
            {
                SetStopBtnVisible(false);
            }
            else
            {
                SetStopBtnVisible(true);
            }
            m_makeGameTopBar.name = "MakeGameTopBar";
            bugCaseIdx = (int)(Random.value * 3);
            allBugIdx = 0;
            for (int i = 0; i < 7; i++)
            {
                allBugIdx += ConfigurationChange.BUG_POP_CASE[bugCaseIdx, i];
            }
            curCompanyLv = MainScripts.playDataManage.company.companyInfo.m_CompanyLevel;
            allBugNum = BUG_NUM * curCompanyLv;
            isStopNow = false;
            m_makeGameTopBar.transform.Find("gameNameTxt").GetComponent<UILabel>().text = ClientSocketData.createGameData.newGameDataManager.curGameName;
            isPopular = true;
            m_makeGameTopBar.transform.Find("AllValue4/Icon/colorState_4").gameObject.SetActive(true);
            m_makeGameTopBar.transform.Find("bgs/barNoColor/bar5").gameObject.SetActive(true);
            changeDataFun = 0;
            changeDataArt = 0;
            changeDataStability = 0;
            changeDataBug = 0;
            changeDataAttention = 0;
            freshCurStateData();
        }
        initRoleList();
        MainScripts.GetAnchor.GetComponent<StaffActionEvent>().AllStaffGoToWork();
    }

    //显示数值推进的阶段（结果值小闪光
    private void showRiseStateEffect(int idx)
    {
        // Starts the icon animation of label AllValue{idx}: 3 is the bug value and 4 is attention.
        if (m_makeGameTopBar != null)
        {
            m_makeGameTopBar.transform.Find("AllValue" + idx + "/Icon").GetComponent<Animator>().enabled = true;
        }
    }

    //初始化所有出值的列表
    public void initRoleList()
    {
        // Rebuilds every staff list and grade sum from the company's current scene staff, reusing
        // the list objects, so it can be called again whenever staff change. Staff of other types
        // go only into sceneStaffList.
        Debug.LogError("initRoleList   MainScripts.playDataManage.company.sceneStaffList.Count:" + MainScripts.playDataManage.company.sceneStaffList.Count);
        if (sceneStaffList == null)
        {
            sceneStaffList = new List<Role>();
        }
        sceneStaffList.Clear();
        if (sceneSchemeList == null)
        {
            sceneSchemeList = new List<Role>();
        }
        sceneSchemeList.Clear();
        if (sceneArtList == null)
        {
            sceneArtList = new List<Role>();
        }
        sceneArtList.Clear();
        if (sceneCodeList == null)
        {
            sceneCodeList = new List<Role>();
        }
        sceneCodeList.Clear();
        if (sceneMarkeList == null)
        {
            sceneMarkeList = new List<Role>();
        }
        sceneMarkeList.Clear();
        totalSceneGrade = 0;
        totalSchemeGrade = 0;
        totalCodeGrade = 0;
        totalArtGrade = 0;
        totalMarketGrade = 0;
        foreach (Role curStaff in MainScripts.playDataManage.company.sceneStaffList.Values)
        {
            
            sceneStaffList.Add(curStaff);
            totalSceneGrade += curStaff.staff.grade;
            if (curStaff.staff.staffType == StaffType.Designer)
            {
                totalSchemeGrade += curStaff.staff.grade;
                sceneSchemeList.Add(curStaff);
            }
            else if (curStaff.staff.staffType == StaffType.Artist)
            {
                totalArtGrade += curStaff.staff.grade;
                sceneArtList.Add(curStaff);
            }
            else if (curStaff.staff.staffType == StaffType.Programmer)
            {
                totalCodeGrade += curStaff.staff.grade;
                sceneCodeList.Add(curStaff);
            }
            else if (curStaff.staff.staffType == StaffType.Market)
            {
                totalMarketGrade += curStaff.staff.grade;
                sceneMarkeList.Add(curStaff);
            }
        }
        if (scencShow == null)
        {
            scencShow = GameObject.Find("SceneRoot").transform.GetComponent<ScencShow>();
        }
        // Restarts bug removal if it had stopped for lack of staff and the game is still in the
        // bug-removal stage.
        if (ClientSocketData.createGameData.newGameDataManager.isDebugState && isNeedEffect)
        {
            showAppearBugHandle();
        }
        MainScripts.GetAnchor.GetComponent<StaffActionEvent>().AllStaffGoToWork();
    }

    //刷新当前颜色和bar的状态
    private void freshColorBarState(int curValue)
    {
        // Converts a stage value into counts of finished icons and full bars. Values one
        // DEDUCT_NODE_VALUE below a node count as that node's lead-in. For CONST_NODE_3, icons 0
        // and 1 get the done frame with sprites icon1124 and icon1125, and bars 0 to 2 are filled.
        // At CONST_NODE_5 bar 4 fills as well once no bugs remain.
        curGameState = 0;
        curbarState = 0;
        if (curValue > ConfigurationChange.CONST_NODE_5)
        {
            curGameState = 5;
            curbarState = curGameState;
        }
        else if (curValue == ConfigurationChange.CONST_NODE_1)
        {
            curGameState = 0;
            curbarState = 1;
        }
        else if (curValue == ConfigurationChange.CONST_NODE_2 - ConfigurationChange.DEDUCT_NODE_VALUE)
        {
            curGameState = 1;
            curbarState = 1;
        }
        else if (curValue == ConfigurationChange.CONST_NODE_2)
        {
            curGameState = 1;
            curbarState = 2;
        }
        else if (curValue == ConfigurationChange.CONST_NODE_3 - ConfigurationChange.DEDUCT_NODE_VALUE)
        {
            curGameState = 2;
            curbarState = 3;
        }
        else if (curValue == ConfigurationChange.CONST_NODE_3)
        {
            curGameState = 2;
            curbarState = 3;
        }
        else if (curValue == ConfigurationChange.CONST_NODE_4 - ConfigurationChange.DEDUCT_NODE_VALUE)
        {
            curGameState = 3;
            curbarState = 3;
        }
        else if (curValue == ConfigurationChange.CONST_NODE_4)
        {
            curGameState = 3;
            curbarState = 3;
        }
        else if (curValue == ConfigurationChange.CONST_NODE_5)
        {
            curGameState = 4;
            if (changeDataBug <= 0)
            {
                curbarState = 5;
            }
            else
            {
                curbarState = 4;
            }
        }
        if (m_makeGameTopBar == null)
        {
            return;
        }
        for (int i = 0; i < curGameState; i++)
        {
            m_makeGameTopBar.transform.Find(("AllValue" + i + "/Icon/colorState_" + i)).GetComponent<UISprite>().spriteName = "y_frame_a";
            // Icons 0 to 2 use sprite names numbered from 1124; icon 3 and icon 4 use fixed names.
            if (i < 3)
            {
                m_makeGameTopBar.transform.Find(("AllValue" + i + "/Icon/desTxt")).GetComponent<UISprite>().spriteName = "icon" + (1124 + i);
            }
            else if (i == 3)
            {
                m_makeGameTopBar.transform.Find(("AllValue" + i + "/Icon/desTxt")).GetComponent<UISprite>().spriteName = "icon1128";
            }
            else if (i == 4)
            {
                m_makeGameTopBar.transform.Find(("AllValue" + i + "/Icon/desTxt")).GetComponent<UISprite>().spriteName = "icon1127";
            }
        }
        for (int i = 0; i < curbarState; i++)
        {
            m_makeGameTopBar.transform.Find(("bars/progress_" + i)).gameObject.SetActive(true);
            m_makeGameTopBar.transform.Find(("bars/progress_" + i)).GetComponent<UISprite>().fillAmount = 1;
        }
    }

    //刷新当前显示的值
    public void freshCurStateData(bool isFreshBar = true)
    {
        // Writes the five totals to their labels and sets addDataBug and addDataAttention to the
        // shown totals, so showPopBugHandle pops no more bugs until the targets change. isFreshBar
        // false updates the numbers but leaves icons and bars as they are.
        if (m_makeGameTopBar != null)
        {
            addDataBug = changeDataBug;
            addDataAttention = changeDataAttention;
            m_makeGameTopBar.transform.Find("AllValue0/Value").GetComponent<UILabel>().text = changeDataFun + "";
            m_makeGameTopBar.transform.Find("AllValue1/Value").GetComponent<UILabel>().text = changeDataArt + "";
            m_makeGameTopBar.transform.Find("AllValue2/Value").GetComponent<UILabel>().text = changeDataStability + "";
            m_makeGameTopBar.transform.Find("AllValue4/Value").GetComponent<UILabel>().text =changeDataAttention + "";
            if (isFreshBar)
            {
                freshColorBarState(barValue);
            }
            m_makeGameTopBar.transform.Find("AllValue3/Value").GetComponent<UILabel>().text = changeDataBug + "";
        }
    }

    //增强莫个属性值
    public void freshMakeGameValue(int type,int addValue,bool afterAdd = true)
    {
        // Adds to a stat: types 0, 1 and 2 are fun, art and stability, and type 3 is attention on
        // label AllValue4. afterAdd false changes only the label. For the first three the label
        // moves only while it is below the progressDetail total: label 40, funNum 50 and addValue
        // 5 give 45. The attention label is always increased.
        Debug.LogError("增强元素挑战  freshMakeGameValue  type:" + type + "addValue:" + addValue+ "afterAdd:" + afterAdd);
        if (type == 0)
        {
            if (afterAdd)
            {
                changeDataFun += addValue;
                progressDetail.funNum += addValue;
            }
            if (int.Parse(m_makeGameTopBar.transform.Find("AllValue0/Value").GetComponent<UILabel>().text) < progressDetail.funNum)
            {
                m_makeGameTopBar.transform.Find("AllValue0/Value").GetComponent<UILabel>().text = (int.Parse(m_makeGameTopBar.transform.Find("AllValue0/Value").GetComponent<UILabel>().text) + addValue) + "";
            }
        }
        else if (type == 1)
        {
            if (afterAdd)
            {
                changeDataArt += addValue;
                progressDetail.artNum += addValue;
            }
            if (int.Parse(m_makeGameTopBar.transform.Find("AllValue1/Value").GetComponent<UILabel>().text) < progressDetail.artNum)
            {
                m_makeGameTopBar.transform.Find("AllValue1/Value").GetComponent<UILabel>().text = (int.Parse(m_makeGameTopBar.transform.Find("AllValue1/Value").GetComponent<UILabel>().text) + addValue) + "";
            }
        }
        else if (type == 2)
        {
            if (afterAdd)
            {
                changeDataStability += addValue;
                progressDetail.stabilityNum += addValue;
            }
            if (int.Parse(m_makeGameTopBar.transform.Find("AllValue2/Value").GetComponent<UILabel>().text) < progressDetail.stabilityNum)
            {
                m_makeGameTopBar.transform.Find("AllValue2/Value").GetComponent<UILabel>().text = (int.Parse(m_makeGameTopBar.transform.Find("AllValue2/Value").GetComponent<UILabel>().text) + addValue) + "";
            }
        }
        else if (type == 3)
        {
            Debug.LogError("changeDataAttention:" + changeDataAttention + "AllValue4/Value:" + m_makeGameTopBar.transform.Find("AllValue4/Value").GetComponent<UILabel>().text);
            if (afterAdd)
            {
                changeDataAttention += addValue;
                progressDetail.attentionNum += addValue;
            }
            m_makeGameTopBar.transform.Find("AllValue4/Value").GetComponent<UILabel>().text = (int.Parse(m_makeGameTopBar.transform.Find("AllValue4/Value").GetComponent<UILabel>().text) + addValue) + "";
        }
    }

    //刷新游戏结果
    public void showAttentionChangeHandle()
    {
        // Counts the attention label up to progressDetail.attentionNum in about 2 s: a gap of 20
        // gives a step every 0.1 s. If the label is already at or above the target, nothing is
        // scheduled.
        Debug.LogError("显示关注度翻转的效果showAttentionChangeHandle progressDetail.attentionNum:" + progressDetail.attentionNum);
        if (m_makeGameTopBar != null)
        {
            if (int.Parse(m_makeGameTopBar.transform.Find("AllValue4/Value").GetComponent<UILabel>().text) < progressDetail.attentionNum)
            {
                InvokeRepeating("changeAttentionQuickly", 0, 2f / (progressDetail.attentionNum - int.Parse(m_makeGameTopBar.transform.Find("AllValue4/Value").GetComponent<UILabel>().text)));
            }
        }
    }

    //一点点变化
    private void changeAttentionQuickly()
    {
        if (m_makeGameTopBar != null)
        {
            // Adds 1 per tick until the label reaches the target, or at once if the stage is
            // CONST_NODE_1; it then writes the exact target to the label and to
            // changeDataAttention and stops.
            if (int.Parse(m_makeGameTopBar.transform.Find("AllValue4/Value").GetComponent<UILabel>().text) < progressDetail.attentionNum && barValue != ConfigurationChange.CONST_NODE_1)
            {
                m_makeGameTopBar.transform.Find("AllValue4/Value").GetComponent<UILabel>().text = (int.Parse(m_makeGameTopBar.transform.Find("AllValue4/Value").GetComponent<UILabel>().text) + 1) + "";
            }
            else
            {
                changeDataAttention = progressDetail.attentionNum;
                CancelInvoke("changeAttentionQuickly");
                m_makeGameTopBar.transform.Find("AllValue4/Value").GetComponent<UILabel>().text = progressDetail.attentionNum + "";
            }
        }
        else
        {
            CancelInvoke("changeAttentionQuickly");
        }
    }

    //暂停制作游戏
    void stopMakeGameBtnClick()
    {
        // Pauses the stage and shows a confirm dialog with text from the tip database. The
        // dialog's buttons call RequstStopMakeGame or stopMakeGameCancel by name.
        MainScripts.GetAnchor.GetComponent<CreateGameEventHandle>().stopMakeGameTime(true);
        string tipInfo = MainScripts.GetDataBase.cues[10090].m_text;
        MainScripts.GetAnchor.GetComponent<NewsHandle>().ShowChooseTipWindowWhileColor(tipInfo, "RequstStopMakeGame", TipClickOk_Type.type_none, "", "stopMakeGameCancel");
    }

    //停止制作游戏
    public void RequstStopMakeGame()
    {
        // Sends the stop-game request through the game TCP client's write cache.
        ClientSocketData.createGameData.stopGame_Write.Send(14, 16, ClientSocketData.clientTcp_Game.clientTcp.writeCache);        //发送制作游戏指令
    }

    //取消暂停游戏
    void stopMakeGameCancel()
    {
        UnityEngine.Debug.LogError("stopMakeGameTime false   .........................7");
        MainScripts.GetAnchor.GetComponent<CreateGameEventHandle>().stopMakeGameTime(false);
    }

    public void StopMakeGameReturn()
    {
        // Closes the channel selection and adjust-scheme views, then tears down the session.
        // MakeGameType 1 uses hideMakeGameTopBarHandle; other types report the exam failure, close
        // the other top bar, reset staff and data, and leave that scene. Game speed is restored at
        // the end in both cases.
        if (MainScripts.GetAnchor.GetComponent<SelectChannelHandle>().m_SelectView != null)
        {
            MainScripts.GetAnchor.GetComponent<SelectChannelHandle>().FinishHandle();
        }
        MainScripts.GetAnchor.GetComponent<CreateGameEventHandle>().stopMakeGameTime(true);

        MainScripts.GetAnchor.GetComponent<AdjustSchemeHandleNew>().closeAdjustSchemeHandle();
        if (CommonFunction.MakeGameType() == 1)
        {
            hideMakeGameTopBarHandle();
        }
        else
        {
            int gameType = ClientSocketData.createGameData.progressDetailHandle_Read.gameType;
            MainScripts.GetAnchor.GetComponent<UIBossFosterHandle>().ExamFailHandle(gameType);
            MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().hideMakeGameTopBarHandle();
            MainScripts.GetAnchor.GetComponent<StaffActionEvent>().AllStaffStopWork();
            MainScripts.GetAnchor.GetComponent<StaffActionEvent>().ReplyStaffModel();
            ClientSocketData.createGameData.newGameDataManager.resetDataHandle();
            MainScripts.GetAnchor.GetComponent<PvpMakeGamePane>().QuitPvpMakeGameScene();
        }
        ToolSet.RestoreSpeen();
    }

    //设置是否显示暂停按钮，因为第一个月的研发因为测试员不足（公司升级2级以内）+找不到主题+找不到频道是不可以停止研发的
    public void SetStopBtnVisible(bool isVisible)
    {
        if (m_makeGameTopBar != null)
        {
            // Game types 7 and 8 always hide the stop button, whatever isVisible says.
            if (ClientSocketData.createGameData.progressDetailHandle_Read.gameType == 8 || ClientSocketData.createGameData.progressDetailHandle_Read.gameType == 7)
            {
                m_makeGameTopBar.transform.Find("StopGameBtn").gameObject.SetActive(false);
            }
            else
            {
                m_makeGameTopBar.transform.Find("StopGameBtn").gameObject.SetActive(isVisible);
            }
        }
    }
}
