/*
 * Gives a staff member in the scene an amount to pop out over time. popDataHandle stores the
 * amount, the duration and the side; isBeginPlay starts or stops a one-second repeating PopPoint.
 * Each PopPoint takes a share of what is left and sends it from the role's "pointPos" child to a
 * value slot on the single-player or PvP top bar. Pausing keeps popValue and popTime, so resuming
 * continues from the remainder.
 */
using UnityEngine;

/// <summary>
/// 场景中的员工角色：移动、动作、对话由ScenceObject处理，
/// 这里加上做游戏时头顶冒值的逻辑
/// </summary>
public class Role : ScenceObject
{
    private const float POP_GAP_POINT_TIME = 1f;    //每轮冒值的时间间隔

    public int StaffId;

    private int popValue;       //剩余要冒出的值
    private float popTime;      //剩余冒值时间
    private int whoStyle;       //0:单人做游戏 1:pvp我方 2:pvp对手

    /// <summary>
    /// 分配这个员工在totalTime时间内要冒出的值
    /// </summary>
    public void popDataHandle(int value, float totalTime = 0, int whoStyle = 0)
    {
        popValue = value;
        popTime = totalTime;
        this.whoStyle = whoStyle;
    }

    /// <summary>
    /// 开始/暂停冒值，暂停后再开始接着冒剩下的值
    /// </summary>
    public void isBeginPlay(bool isBegin)
    {
        // Cancelling first means repeated calls never stack two repeating invokes, and a stop or
        // an amount of zero or less leaves none running.
        CancelInvoke("PopPoint");
        if (isBegin && popValue > 0)
        {
            // The random first delay, between 0 and 1 second, staggers roles that start together.
            InvokeRepeating("PopPoint", Random.Range(0f, POP_GAP_POINT_TIME), POP_GAP_POINT_TIME);
        }
    }

    private void PopPoint()
    {
        // The remainder is split evenly over the whole seconds left. For 10 over 3s: 10/3=3 leaves
        // 7, then 7/2=3 leaves 4, then times is 1 and 4 pops, popValue reaches 0 and the invoke
        // stops. Once popTime is 0 or less, times is 1 and everything left pops at once.
        int times = Mathf.Max(1, Mathf.CeilToInt(popTime / POP_GAP_POINT_TIME));
        int value = popValue / times;
        popValue -= value;
        popTime -= POP_GAP_POINT_TIME;
        if (popValue <= 0)
        {
            CancelInvoke("PopPoint");
        }
        // Integer division gives 0 when less is left than ticks remain; such a tick only counts
        // down the time.
        if (value <= 0)
        {
            return;
        }

        // Slot 4 with icon1127 is used for any staff type other than the three checked below.
        int idx = 4;
        ScencBugShowType type = ScencBugShowType.icon1127;
        if (staff.staffType == StaffType.Designer)
        {
            idx = 0;
            type = ScencBugShowType.icon1124;
        }
        else if (staff.staffType == StaffType.Artist)
        {
            idx = 1;
            type = ScencBugShowType.icon1125;
        }
        else if (staff.staffType == StaffType.Programmer)
        {
            idx = 2;
            type = ScencBugShowType.icon1126;
        }

        Transform target;
        if (whoStyle == 0)
        {
            GameObject topBar = MainScripts.GetAnchor.GetComponent<MakeGameTopBarHandle>().m_makeGameTopBar;
            if (topBar == null)
            {
                return;
            }
            target = topBar.transform.Find("AllValue" + idx);
        }
        else
        {
            // whoStyle 1 selects list entry 0 and whoStyle 2 selects entry 1.
            target = MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().playerValueList[whoStyle - 1].Find("Value" + idx);
        }
        MainScripts.GetScencRoot.GetComponent<ScencShow>().SetUpspringShow(type, transform.Find("pointPos").gameObject, target.gameObject, value, 0, 0, whoStyle);
    }

    /// <summary>
    /// 恢复正常工作状态，去掉消沉的特效
    /// </summary>
    public void recoverWorkState()
    {
        staff.SetWorkState(0);
        Transform pointPos = transform.Find("pointPos");
        if (pointPos != null)
        {
            foreach (Transform effect in pointPos)
            {
                // Unity's Destroy takes effect at the end of the frame, so destroying children
                // while iterating pointPos does not disturb the loop.
                Destroy(effect.gameObject);
            }
        }
    }
}

public enum RoleType
{
    STAFF,
}

public enum RoleState
{
    none,
    leisure,    //空闲
    worked,     //工作中
}

public enum RoleActionState
{
    None,
    WaitTalk,
    GoToTalk,
    EnterToSeat,
    OutToScene,
    ShopMarketEnter,
    GoToBossIncident,
    GoToBossSuperAdd,
    ReturnToBossIncident,
    ReturnToBossIncidentBySupper,
}
