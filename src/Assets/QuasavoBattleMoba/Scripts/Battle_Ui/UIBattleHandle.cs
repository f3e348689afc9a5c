/*
 * Drives the client's battle panel by keeping two snapshots of one battle. TargetBattleInfo holds
 * the latest state read from the server messages in ClientSocketData.battle_Data, and
 * nowBattleInfo holds the state the panel currently draws. Public handlers merge each server
 * message into TargetBattleInfo and then start MoveHandle. MoveHandle first adds a newly joined
 * player to nowBattleInfo, then sends departing fan sprites back to the central pool, waits, and
 * sends pool fans out to the player areas until both snapshots agree. Screen areas come from
 * orderArray through PosToIndex, which puts the local player in area 1, so InitDate must build
 * orderArray before InitPanel creates any sprite. The same component also runs the skill list and
 * its cooldown ticks, the record list, the start-fan reward button, the end-of-battle result
 * panel, and the warning flag and fan gauge on the main screen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using static Battle_Data;
using UnityEngine;

/// <summary>
/// 游戏圈处理界面
/// </summary>
public class UIBattleHandle : MonoBehaviour
{
    /// <summary>
    /// Panel content found under m_battlePanelObj. Many handlers return early or skip drawing while
    /// it is null, so server messages that arrive with the panel closed only update data.
    /// </summary>
    private GameObject m_battlePanel;

    #region data
    /// <summary>
    /// Latest server state. InitDate points this at battleOpen_Read.battleInfo itself, not a copy,
    /// so UpdateNewBattleInfo, NewPlayerHandle and UpdateAllResource write into that shared object.
    /// </summary>
    private BattleInfo TargetBattleInfo;
    /// <summary>
    /// State as currently drawn. It is built from TargetBattleInfo only while null, so it survives
    /// closing and reopening the panel. MoveHandle moves its fan counts toward TargetBattleInfo,
    /// and CleanBattleInfo drops it.
    /// </summary>
    private BattleInfo nowBattleInfo;

    /// <summary>
    /// Every fan sprite created for the open panel. A fan's pos is 0 while it sits in the central
    /// pool, and a player's pos once it has been sent to that player's area. The cut, add, change
    /// and pickup code all find fans by scanning this list for pos, state and type.
    /// </summary>
    private List<FanType> fansList;//此战场上出现的粉丝

    /// <summary>
    /// Pickup notices (state 2) that arrived while the panel was closed. AgainPlayShowStart replays
    /// them once InitPanel has created the fans.
    /// </summary>
    private Queue<BattleNews_Read> NewsHandleQueue;//消息队列


    /// <summary>
    /// Root object of the loaded window. OpenBattlePanel_IE loads and builds the panel only while
    /// this is null.
    /// </summary>
    private GameObject m_battlePanelObj;

    /// <summary>
    /// Maps screen areas to player pos. orderArray[k] holds the pos drawn in area k + 1, and slot 0
    /// is the local player, so PosToIndex returns 1 for that player.
    /// </summary>
    private int[] orderArray;
    #endregion

    #region prefab
    /// <summary>
    /// Fan sprite prefab, loaded in OpenBattlePanel_IE before InitPanel instantiates it.
    /// </summary>
    private GameObject fanObj;
    //当前界面上的各种对象
    #endregion

    #region action_tag
    private bool isSkillShow = false;//技能面板显示
    /// <summary>
    /// These two flags pick the tween target in SkillButtonHandle and RecordButtonHandle. InitDate
    /// resets both whenever the panel is built.
    /// </summary>
    private bool isRecordShow = false;//战记面板显示

    /// <summary>
    /// Skill last opened in the tip window. UpdatePvpSkillPanel, AffirmUseSkill,
    /// GotoUseSkill_Battle and ClickUseSkillTarget all act on this id, so ClickPvpSkill has to set
    /// it first.
    /// </summary>
    private int clickSkillId = 100002;
    /// <summary>
    /// Cost of the last skill shown in its ready state. UseSkillHandle reports it to analytics
    /// after a successful use.
    /// </summary>
    private int useZijin;

    /// <summary>
    /// Seconds left before the main-screen warning flag hides. A value above 0 means a
    /// WarningHideTimer chain is already counting down.
    /// </summary>
    private int warningHideTimer = 0;
    #endregion

    #region FansSpacePan
    /// <summary>
    /// Fan gauge on the main screen's battle button. It is looked up lazily and then cached.
    /// </summary>
    private Transform fansPan;

    private int AddFanEvenyMin;

    /// <summary>
    /// Fill amount of that gauge. UpdateFanResPan raises it each second, and UpdateMainFanRes and
    /// SetFansPanInfo set it back to 1 or 0.
    /// </summary>
    private float nowPan;
    private float space_Light = -175;
    private float space_Right = 175;
    private float space_Top = 120;
    private float space_Bottom = -120;
    /// <summary>
    /// Set on the first UpdateMainFanRes call, so the gauge is shown and its timer chain restarted
    /// only once.
    /// </summary>
    private bool isPlayUpdateFanRes = false;
    #endregion

   

    private string testHeadName = "role4003";

    /// <summary>
    /// Grade letters indexed by grade - 1, so grades 1 to 5 give D, C, B, A and S. Callers must
    /// pass a value from 1 to 5.
    /// </summary>
    private string[] levelStr = new string[] {"D","C","B","A","S"};

    /// <summary>
    /// Rewards for the local player's rank. UpdateResultPanel works them out, and GetRewHandle
    /// shows and reports them once the claim succeeds.
    /// </summary>
    private int rewzijin;
    private int rewzhuanshi;



    // Use this for initialization
    void Start()
    {
        // The queue is created here, so BattleNoticeHandle can queue notices only after this
        // component's Start has run.
        NewsHandleQueue = new Queue<BattleNews_Read>();
    }
    /// <summary>
    /// 清除战队信息
    /// </summary>
    public void  CleanBattleInfo()
    {
        // With nowBattleInfo null, the next InitDate copies it fresh from the target. The next
        // opening then draws the current state directly, without animating any differences.
        TargetBattleInfo = null;
        nowBattleInfo = null;
    }

    #region funStop
    /// <summary>
    /// 游戏圈处理函数
    /// </summary>
    /// <returns></returns>
    private IEnumerator MoveHandle()
    {
        // Runs first so nowBattleInfo holds the same players, sorted by pos, as TargetBattleInfo.
        // The cut and add passes below pair the two arrays by index and depend on that.
        CheckJoinPlayerInNow();
        // A loss triggers a 3 second pause, the same as the move time in FunMoveToPos, so
        // returning fans reach the pool before the add pass picks pool fans. FunMoveToPos sets pos
        // to 0 at once, so those same fans can be sent out again.
        if (FunsCutHandle())
        {
            yield return new WaitForSeconds(3);
        }
        FunsAddHandle();
    }
    /// <summary>
    /// 玩家离开游戏圈是,游戏圈的动作
    /// </summary>
    /// <returns>返回是否有玩家流失</returns>
    private bool FunsCutHandle()
    {
        // Set when any player loses common or special fans. The returned value tells MoveHandle to
        // wait before adding.
        bool isPlayOutHint=false;
        // Index i pairs the target and shown entries of the same player. This holds only while
        // both arrays have equal length and the same pos order.
        for (int i = 0; i < TargetBattleInfo.battlePlayerInfoArray.Length; i++)
        {
            BattleInfo.BattlePlayerInfo targetBattlePlayerInfo = TargetBattleInfo.battlePlayerInfoArray[i];
            BattleInfo.BattlePlayerInfo nowBattlePlayerInfo = nowBattleInfo.battlePlayerInfoArray[i];
            int pos=nowBattlePlayerInfo.pos;
            int index = PosToIndex(pos);
            // Totals are taken before any change, for the count-down animation and the loss
            // message below.
            int beforeHaveFans = CountPlayHaveFan(nowBattlePlayerInfo);
            int targetHaveFans = CountPlayHaveFan(targetBattlePlayerInfo);
            Debug.Log("beforeHaveFans" + beforeHaveFans + "targetHaveFans" + targetHaveFans);

            // Attract-count label of this player's area. The area index comes from the player's
            // pos through PosToIndex.
            UILabel num = m_battlePanel.transform.FindChild("area/area" + index + "/player/vaule/info/attractPlayer/num").GetComponent<UILabel>();

            // Only losses are handled here; gains are left to FunsAddHandle. Example: with 5
            // common fans shown and a target of 3, commonCut is 2, so the first two common fans
            // standing at this pos go back to the pool.
            if (targetBattlePlayerInfo.commonFans<nowBattlePlayerInfo.commonFans)
            {
                isPlayOutHint = true;
                int commonCut = nowBattlePlayerInfo.commonFans - targetBattlePlayerInfo.commonFans;
                Debug.Log(targetBattlePlayerInfo.playName + "目标有" + targetBattlePlayerInfo.commonFans);
                Debug.Log(nowBattlePlayerInfo.playName+"原本有"+nowBattlePlayerInfo.commonFans);
                Debug.Log(targetBattlePlayerInfo.playName + "走了" + commonCut);
                int cutNum = 0;

                int nowFanNum = nowBattlePlayerInfo.commonFans;

                Debug.LogError("exitFans"+commonCut);

                // If fewer matching fans exist than commonCut, the scan simply ends. The shown
                // count is still set to the target below.
                foreach (FanType fan in fansList)
                {
                    if (fan.pos == nowBattlePlayerInfo.pos && fan.state == FanType.FanState.common)
                    {
                        // Area index 0 makes FunsPosToPos pick a random point in the central pool.
                        FunMoveToPos(fan, 0,0,false);
                        cutNum++;
                        nowFanNum--;
                        if (cutNum>=commonCut)
                        {
                            break;
                        }
                    }
                }
                // Written through the array so that the lowered count stays in nowBattleInfo.
                nowBattleInfo.battlePlayerInfoArray[i].commonFans = targetBattlePlayerInfo.commonFans;
            }

            // Builds type-to-count maps of the shown and the target special fans. Each type must
            // appear only once per array, because Dictionary.Add throws on a repeated key.
            if (nowBattlePlayerInfo.specialFansLen>0)
            {
                //得到原本的粉丝列表中的粉丝种类，和对应每种粉丝的数量
                Dictionary<int, int> nowDic = new Dictionary<int, int>();
                for (int k = 0; k < nowBattlePlayerInfo.specialFansLen; k++)
                {
                    int type = nowBattlePlayerInfo.specialFansArray[k].type;
                    nowDic.Add(type, nowBattlePlayerInfo.specialFansArray[k].num);
                }
                //得到目标的粉丝列表中的粉丝种类和数量，每个种类的粉丝要剔除的数量
                Dictionary<int, int> targetDic = new Dictionary<int, int>();
                for (int j = 0; j < targetBattlePlayerInfo.specialFansLen; j++)
                {
                    int type = targetBattlePlayerInfo.specialFansArray[j].type;
                    targetDic.Add(type, targetBattlePlayerInfo.specialFansArray[j].num);
                }
                //粉丝数量需要减少的特殊粉丝
                foreach (int type in nowDic.Keys)
                {
                    int cutnum = 0;
                    if (!targetDic.ContainsKey(type))
                    {
                        cutnum = nowDic[type];
                    }
                    else
                    {
                        if (nowDic[type] > targetDic[type])
                        {
                            cutnum = nowDic[type] - targetDic[type];
                        }
                    }
                    if (cutnum>0)
                    {
                        isPlayOutHint = true;
                        int moveNum = 0;
                        int nowFanNum = nowBattlePlayerInfo.commonFans;
                        foreach(FanType fan in fansList)
                        {
                            // Only special fans of this type that stand at this player's pos are
                            // sent back.
                            if (fan.state==FanType.FanState.special&&fan.type==type)
                            {
                                if (fan.pos==nowBattlePlayerInfo.pos)
                                {
                                    FunMoveToPos(fan, 0, 0, false);
                                    moveNum++;
                                    nowFanNum++;
                                    if (moveNum>=cutnum)
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                        // Lowers the shown count of this type in place. The entry is kept even
                        // when it reaches 0, so the array does not shrink.
                        for (int k = 0; k < nowBattlePlayerInfo.specialFansLen; k++)
                        {
                            if (nowBattlePlayerInfo.specialFansArray[k].type == type)
                            {
                                nowBattlePlayerInfo.specialFansArray[k].num -= (short)cutnum;
                            }
                        }
                    }
                }

            }
            // Animates the attract label from the old total to the new one. The loss message is
            // shown only when the total falls.
            StartCoroutine(PlayNumEffect(beforeHaveFans, targetHaveFans, num));
            if (targetHaveFans-beforeHaveFans<0)
            {
                string playOutInfo = "流失了" + (beforeHaveFans - targetHaveFans) + "个玩家";
                StartCoroutine(PlayInfoStr(playOutInfo, targetBattlePlayerInfo.pos));
            }
        }
        return isPlayOutHint;
    }
    /// <summary>
    /// 玩家粉丝数目统计
    /// </summary>
    /// <param name="battlePlayerInfo"></param>
    /// <returns></returns>
    private int CountPlayHaveFan(BattleInfo.BattlePlayerInfo battlePlayerInfo)
    {
        // Total fans of one player: the common fans plus every entry of specialFansArray. The loop
        // bound is the array's length, not specialFansLen.
        int haveFansCount = 0;
        haveFansCount += battlePlayerInfo.commonFans;
        for (int j = 0; j < battlePlayerInfo.specialFansArray.Length; j++)
        {
            haveFansCount += battlePlayerInfo.specialFansArray[j].num;
            Debug.LogError(battlePlayerInfo.playName+"num"+battlePlayerInfo.specialFansArray[j].num);
        }
        return haveFansCount;
    }
    /// <summary>
    /// 新玩家加入控制粉丝处理
    /// </summary>
    /// <returns></returns>
    private void FunsAddHandle()
    {
        // Uses the same index pairing as FunsCutHandle. It runs after that pass, so counts lowered
        // there are already in nowBattleInfo.
        for (int i = 0; i < TargetBattleInfo.battlePlayerInfoArray.Length; i++)
        {
            BattleInfo.BattlePlayerInfo targetBattlePlayerInfo = TargetBattleInfo.battlePlayerInfoArray[i];
            BattleInfo.BattlePlayerInfo nowBattlePlayerInfo = nowBattleInfo.battlePlayerInfoArray[i];
            int index=PosToIndex(nowBattlePlayerInfo.pos);
            UILabel num = m_battlePanel.transform.FindChild("area/area" + index + "/player/vaule/info/attractPlayer/num").GetComponent<UILabel>();
            int beforeHaveFans = CountPlayHaveFan(nowBattlePlayerInfo);
            int targetHaveFans = CountPlayHaveFan(targetBattlePlayerInfo);
            //普通的粉丝数目增加
            if (targetBattlePlayerInfo.commonFans > nowBattlePlayerInfo.commonFans)
            {
                //需要移动的粉丝数
                int commonAdd = targetBattlePlayerInfo.commonFans - nowBattlePlayerInfo.commonFans;

                int addNum = 0;

                int nowFanNum = nowBattlePlayerInfo.commonFans;
                foreach (FanType fan in fansList)
                {
                    // Takes pool fans only (pos 0), so fans standing at another player's area are
                    // never pulled away here.
                    if (fan.pos == 0 && fan.state == FanType.FanState.common)
                    {
                        FunMoveToPos(fan, targetBattlePlayerInfo.pos, index, false);
                        nowFanNum++;
                        addNum++;
                        if (addNum >= commonAdd)
                        {
                            break;
                        }
                    }
                }
                // The shown count is set to the target even when the pool held fewer fans than
                // commonAdd.
                nowBattleInfo.battlePlayerInfoArray[i].commonFans = targetBattlePlayerInfo.commonFans;
            }
            //特殊粉丝数目增加
            if (targetBattlePlayerInfo.specialFansLen > 0)
            {
                //服务器目前记录的该战队的特殊粉丝数目
                Dictionary<int, int> nowDic = new Dictionary<int, int>();
                for (int j = 0; j < nowBattlePlayerInfo.specialFansLen; j++)
                {
                    int flagType = nowBattlePlayerInfo.specialFansArray[j].type;
                    nowDic.Add(flagType, nowBattlePlayerInfo.specialFansArray[j].num);
                }
                //目标粉丝列表
                Dictionary<int, int> targetDic = new Dictionary<int, int>();
                for (int j = 0; j < targetBattlePlayerInfo.specialFansLen; j++)
                {
                    int flagType = targetBattlePlayerInfo.specialFansArray[j].type;
                    targetDic.Add(flagType, targetBattlePlayerInfo.specialFansArray[j].num);
                }

                //需要增加粉丝的列表
                foreach (int type in targetDic.Keys)
                {
                    //该类型需要增加的粉丝数目
                    int moveFansNum = 0;
                    if (!nowDic.ContainsKey(type))
                    {
                        Debug.Log("type" + type);
                        moveFansNum = targetDic[type];
                        Debug.Log("moveFans" + moveFansNum);
                    }
                    else
                    {
                        if (targetDic[type] > nowDic[type])
                        {
                            moveFansNum = targetDic[type] - nowDic[type];
                            Debug.Log("moveFans" + moveFansNum);
                        }
                    }
                    //执行动画操作
                    if (moveFansNum > 0)
                    {
                        int moveNum = 0;

                        int nowFanNum = targetBattlePlayerInfo.commonFans;
                        foreach(FanType fan in fansList)
                        {
                            // Only pool fans of this special type are sent to the player.
                            if (fan.state==FanType.FanState.special&&fan.type==type&&fan.pos==0)
                            {
                                FunMoveToPos(fan, targetBattlePlayerInfo.pos, index, false);
                                moveNum++;
                                if (moveNum>=moveFansNum)
                                {
                                    break;
                                }
                            }
                        }
                        // Once any type grows, the shown special list is replaced by a copy of the
                        // whole target list. Later passes then compare against the target counts.
                        nowBattleInfo.battlePlayerInfoArray[i].specialFansLen = targetBattlePlayerInfo.specialFansLen;
                        nowBattleInfo.battlePlayerInfoArray[i].specialFansArray = new BattleInfo.SpecialFans[nowBattleInfo.battlePlayerInfoArray[i].specialFansLen];
                        for (int j = 0; j < targetBattlePlayerInfo.specialFansLen; j++)
                        {
                            nowBattleInfo.battlePlayerInfoArray[i].specialFansArray[j].num = targetBattlePlayerInfo.specialFansArray[j].num;
                            nowBattleInfo.battlePlayerInfoArray[i].specialFansArray[j].type = targetBattlePlayerInfo.specialFansArray[j].type;
                        }
                    }
                }
            }
            Debug.Log("beforeHaveFans" + beforeHaveFans + "targetHaveFans" + targetHaveFans);
            // The attract label counts from the total before this pass to the target total.
            StartCoroutine(PlayNumEffect(beforeHaveFans, targetHaveFans, num));
            // Message for any non-zero change in this player's total.
            if (targetHaveFans - beforeHaveFans != 0)
            {
                string playInInfo = "吸引了" + (targetHaveFans - beforeHaveFans) + "个玩家";
                StartCoroutine(PlayInfoStr(playInInfo, targetBattlePlayerInfo.pos));
            }
        }
    }
    /// <summary>
    /// 开局时粉丝进入界面的处理
    /// </summary>
    /// <returns></returns>
    private void AddStartFans(int flag)
    {
        // Creates one start fan in the central pool at double scale, with its head sprite at depth
        // 8. Flag 1 marks it daka and flag 2 mingxing, which is how the pickup handlers find it
        // later; any other flag leaves its state as FanType set it.
        Debug.LogError("flag" + flag);

        GameObject fan = Instantiate(fanObj) as GameObject;
        fan.transform.parent = m_battlePanel.transform.FindChild("fans");
        fan.transform.localScale = new Vector3(2,2,2);
        // Looks up pos 0 in orderArray. When no player holds that pos, PosToIndex returns 0, the
        // pool area.
        int index = PosToIndex(0);
        fan.transform.FindChild("head").GetComponent<UISprite>().depth = 8;
        fan.transform.localPosition = FunsPosToPos(index);

        FanType fanType = fan.AddComponent<FanType>();
        fanType.pos = 0;

        fanType.type =flag;
        SetFanIcon(fanType.transform, fanType);
        fansList.Add(fanType);

        if (flag==1)
        {
            fanType.state = FanType.FanState.daka;
        }
        else if(flag==2)
        {
            fanType.state = FanType.FanState.mingxing;
        }
    }
    private void GetStartFansRew()
    {
        // Sends one claim request per start fan held: type 0 when daka is non-zero and type 1 when
        // mingxing is non-zero. GetDakaRewHandle reads back the same codes. The same writer object
        // is reused, with type set just before each Send.
        if (ClientSocketData.battle_Data.battleOpen_Read.battleInfo.daka!=0)
        {
           
            BattleGetRew_Write battleGetRew_Write = ClientSocketData.battle_Data.battleGetRew_Write;
            battleGetRew_Write.type = 0;
            battleGetRew_Write.Send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);
        }
        if (ClientSocketData.battle_Data.battleOpen_Read.battleInfo.mingxing != 0)
        {
            BattleGetRew_Write battleGetRew_Write = ClientSocketData.battle_Data.battleGetRew_Write;
            battleGetRew_Write.type = 1;
            battleGetRew_Write.Send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);
        }
    }
    private void ShowStartPlayHandle(int flag,int pos)
    {
        // Creates the pool fan first, so for flags 1 and 2 the loop below finds a fan in the
        // wanted state to move.
        AddStartFans(flag);
        // Flag 2 looks for a mingxing fan; any other flag looks for a daka fan.
        FanType.FanState state = FanType.FanState.daka;
        if (flag==2)
        {
            state = FanType.FanState.mingxing;
        }
        Debug.LogError("fanType.state" + state);
        foreach(FanType fanType in fansList)
        {
            if (fanType.state==state)
            {
                Debug.LogError("fanType.state == state");
                int index=PosToIndex(pos);
                FunMoveToPos(fanType, pos, index, false);
                // InitPanel creates a start fan only while special is non-zero, so clearing it
                // here stops a second one. Setting daka or mingxing lets UpdateDakaRewButton show
                // the claim button.
                TargetBattleInfo.special = 0;
                if (flag==1)
                {
                    TargetBattleInfo.daka = 1;
                }
                else if(flag==2)
                {
                    TargetBattleInfo.mingxing = 1;
                }
                break;
            }
        }
    }

    private void AgainPlayShowStart()
    {
        // Handles one queued notice per call, then calls itself while any remain, so the whole
        // queue is drained. Only pickup notices (state 2) act: type 2 replays as flag 1 and type 3
        // as flag 2.
        if (NewsHandleQueue.Count>0)
        {
            BattleNews_Read battleNews_Read = NewsHandleQueue.Dequeue();
            Debug.LogError("battleNews_Read.state" + battleNews_Read.state);
            if (battleNews_Read.state == 2)
            {

                if (battleNews_Read.m_type == 2)
                {
                    ShowStartPlayHandle(1, battleNews_Read.m_pos);
                }
                else if (battleNews_Read.m_type == 3)
                {
                    ShowStartPlayHandle(2, battleNews_Read.m_pos);
                }
            }
            if (NewsHandleQueue.Count>0)
            {
                AgainPlayShowStart();
            }
        }
    }
    #endregion

    #region ActionStop
    /// <summary>
    /// 粉丝移动到指定的游戏圈栏
    /// </summary>
    /// <param name="funType"></param>
    /// <param name="pos"></param>
    /// <param name="index"></param>
    private void FunMoveToPos(FanType funType, int pos, int index,bool isDestory=false)
    {
        // This move time matches the 3 second wait in MoveHandle.
        float time = 3;
        // pos changes before the move starts, so later scans of fansList already treat the fan as
        // belonging to its destination.
        funType.pos = pos;
        Vector3 target =FunsPosToPos(index);
        funType.Move(target, time);
        // Every call in this class passes false, so fans are moved here and never destroyed.
        if (isDestory)
        {
            Destroy(funType.gameObject, time);
        }
    }
    /// <summary>
    /// 抢到游戏圈时,粉丝间的聊天
    /// </summary>
    /// <returns></returns>
    private IEnumerator FanTalkHandle()
    {
        // The talk chain ends once the panel is gone.
        if (m_battlePanel==null)
        {
            yield break;
        }
        List<FanType> specialFanTypeList = new List<FanType>();

        // Only special fans can speak; common and start fans are skipped.
        foreach (FanType fantype in fansList)
        {
            if (fantype.state==FanType.FanState.special)
            {
                specialFanTypeList.Add(fantype);
            }
        }
        if (specialFanTypeList.Count>0)
        {
            // The int overload of Random.Range excludes its upper bound, so the index stays inside
            // the list.
            int index = UnityEngine.Random.Range(0, specialFanTypeList.Count);
            FanType fanType = specialFanTypeList[index];//粉丝列表中，随机选中一个频率较高的特殊粉丝执行说话操作
            StartCoroutine(FanTalk(fanType));
        }
        // Waits 30 seconds, then restarts itself by name to pick the next speaker.
        yield return new WaitForSeconds(30);
        StartCoroutine("FanTalkHandle");
    }
    private IEnumerator FanTalk(FanType fanType,float waitTime=2.5f)
    {
        int type = fanType.type;
        // The int overload excludes 12005, so one of cue entries 12001 to 12004 is picked. Its
        // placeholder is then filled with the name of the fan's type from typeexpand.
        string talkInfo = MainScripts.GetDataBase.cues[UnityEngine.Random.Range(12001, 12005)].m_text;
        string typeName = MainScripts.GetDataBase.typeexpand[type].m_name;//读取该特殊粉丝的聊天信息
        talkInfo = CommonFunction.StringWithParameter(talkInfo, new string[] { typeName });
        //标记出改预制体中，聊天泡和聊天内容
        Transform bubble = fanType.transform.FindChild("bubble");
        // The text is prefixed with an NGUI colour tag.
        bubble.FindChild("Label").GetComponent<UILabel>().text = "[004374]"+talkInfo;//显示聊天信息

        //上升停顿，下降
        bubble.eulerAngles = new Vector3(0, 0, 0);
        bubble.gameObject.SetActive(true);
            bubble.GetComponent<UIPanel>().alpha=1f;
            TweenScale ts = bubble.GetComponent<TweenScale>();
            // The scale tween is rewound first so that each talk replays it from the start.
            ts.ResetToBeginning();
            ts.Play(true);
        yield return new WaitForSeconds(waitTime);
        // The fan can be destroyed during the wait. Unity's null check on destroyed objects skips
        // the fade in that case.
        if (fanType!=null)
        {
            TweenAlpha ta = bubble.GetComponent<TweenAlpha>();
            ta.ResetToBeginning();
            ta.Play(true);
            yield return new WaitForSeconds(0.4f);

            // Checked again after the fade, because the bubble may be gone by then.
            if (bubble!=null)
            {
                bubble.gameObject.SetActive(false);
            }
        }
    }


    public void FanChangeHandle()
    {
        // Applies each entry of the change message in order through FanChange.
        BattleFanChange_Read battleFanChange_Read = ClientSocketData.battle_Data.battleFanChange_Read;

        for (int i = 0; i < battleFanChange_Read.len; i++)
        {
            BattleFanChange battleFanChange = battleFanChange_Read.battleFanChangeArray[i];
            FanChange(battleFanChange.pos, battleFanChange.changeNum, battleFanChange.oldType,battleFanChange.nowType);
        }
    }
    /// <summary>
    /// 粉丝升级的刷新处理
    /// </summary>
    /// <param name="pos"></param>
    /// <param name="num"></param>
    /// <param name="OldType"></param>
    /// <param name="NowType"></param>
    private void FanChange(byte pos,int num, int OldType, int NowType)
    {
        Debug.LogError("num" + num + "OldType" + OldType + "NowType" + NowType);
        // Index into the player arrays, or -1 when no player holds pos. The pool (pos 0) is
        // handled without it.
        int battleIndex = PosToBattleInfoIndex(pos);
        List<FanType> fanTypeList = new List<FanType>();

        // Candidates are fans at this pos that still carry the old type.
        foreach(FanType fan in fansList)
        {
            if (fan.pos==pos&&fan.type==OldType)
            {
                fanTypeList.Add(fan);
            }
        }
        Debug.LogError("fanByTypeList" + fanTypeList.Count);
        short nowChangeNum = 0;
        // Changes at most as many fans as there are candidates. Example: num 5 with 3 candidates
        // changes 3 fans, and the counts below use nowChangeNum 3.
        for (int i = 0; i < num; i++)
        {
            if (fanTypeList.Count > i)
            {
                fanTypeList[i].SetFansType(NowType);
                nowChangeNum++;
            }
        }
        // pos 0 updates the pool counts. Any other pos updates that player's entry in
        // nowBattleInfo, found by its index in TargetBattleInfo, which relies on both arrays
        // sharing the same order.
        if (pos==0)
        {
            // NowType 0 turns special fans back into common ones. The common count rises, and the
            // old type's special count falls by the same amount.
            if (NowType == 0)
            {
                Debug.LogError("退化");
                nowBattleInfo.commonStayFans += nowChangeNum;
                BattleInfo.SpecialFans[] stayFansArray = nowBattleInfo.specialStayFansArray;
                for (int j = 0; j < stayFansArray.Length; j++)
                {
                    if (stayFansArray[j].type == OldType)
                    {
                        stayFansArray[j].num -= nowChangeNum;
                    }
                }
            }
            else
            {
                Debug.LogError("进化");
                // Otherwise common fans become special ones. The common count falls, and the new
                // type is added through AddSpecialFans.
                nowBattleInfo.commonStayFans -= nowChangeNum;
                AddSpecialFans(ref nowBattleInfo.specialStayFansArray, nowChangeNum, OldType, NowType);
                // The length is resynced because AddSpecialFans may have replaced the array with a
                // longer one.
                nowBattleInfo.specialStayFansLen = (short)nowBattleInfo.specialStayFansArray.Length;
            }
        }
        else
        {
            if (NowType == 0)
            {
                Debug.LogError("退化");
                nowBattleInfo.battlePlayerInfoArray[battleIndex].commonFans += nowChangeNum;
                BattleInfo.SpecialFans[] playerFansArray = nowBattleInfo.battlePlayerInfoArray[battleIndex].specialFansArray;
                for (int j = 0; j < playerFansArray.Length; j++)
                {
                    if (playerFansArray[j].type == OldType)
                    {
                        playerFansArray[j].num -= nowChangeNum;
                    }
                }
            }
            else
            {
                Debug.LogError("进化");
                nowBattleInfo.battlePlayerInfoArray[battleIndex].commonFans -= nowChangeNum;
                AddSpecialFans(ref nowBattleInfo.battlePlayerInfoArray[battleIndex].specialFansArray, nowChangeNum, OldType, NowType);
                nowBattleInfo.battlePlayerInfoArray[battleIndex].specialFansLen = (short)nowBattleInfo.battlePlayerInfoArray[battleIndex].specialFansArray.Length;
            }
        }
    }


    private void AddSpecialFans(ref BattleInfo.SpecialFans[] specialFansArray,int num, int OldType, int NowType)
    {
        Debug.LogError("进化");
        // The array is passed by ref so a grown copy replaces the caller's field. If NowType
        // already has an entry, its count rises; otherwise a copy one entry longer is built with
        // the new type appended. Example: [{3, 2}] with NowType 5 and num 1 becomes [{3, 2}, {5,
        // 1}].
        bool isHave = false;
        for (int i = 0; i < specialFansArray.Length; i++)
        {
            Debug.LogError("specialFansArray[i].type" + specialFansArray[i].type);
            if (specialFansArray[i].type == NowType)
            {
                Debug.LogError("OldType" + NowType + "specialFansArray[i].type" + specialFansArray[i].type);
                specialFansArray[i].num += (short)num;
                isHave = true;
            }
        }
        if (!isHave)
        {
            BattleInfo.SpecialFans[] newSpecialFansArray = new BattleInfo.SpecialFans[specialFansArray.Length + 1];
            for (int i = 0; i < specialFansArray.Length; i++)
            {
                newSpecialFansArray[i].num = specialFansArray[i].num;
                newSpecialFansArray[i].type = specialFansArray[i].type;
            }
            newSpecialFansArray[specialFansArray.Length].num = (short)num;
            newSpecialFansArray[specialFansArray.Length].type =(short)NowType;

            Debug.LogError(" nowSpecialFansArray[specialFansArray.Length].type" + newSpecialFansArray[specialFansArray.Length].type);
            specialFansArray = newSpecialFansArray;
        }
    }

    /// <summary>
    /// 粉丝和战绩邮件共有的公告处理
    /// </summary>
    public void BattleNoticeHandle()
    {
        BattleNews_Read battleNews_Read = ClientSocketData.battle_Data.battleNews_Read;
        // state 1 is the battle-start notice and state 2 the pickup notice. Within each, m_type 2
        // concerns the daka start fan and m_type 3 the mingxing one, while m_type 1 does nothing.
        switch(battleNews_Read.state)
        {
            case 1://开战公告
                switch (battleNews_Read.m_type)
                {
                    case 1:break;
                    // A start fan is created only while the panel is open. Start notices that
                    // arrive with the panel closed are not queued.
                    case 2:if(m_battlePanel!=null)
                            { AddStartFans(1);}
                        break;
                    case 3: if (m_battlePanel != null)
                            { AddStartFans(2);} break;
                }
                break;
            case 2://开战捡到粉丝公告
                switch (battleNews_Read.m_type)
                {
                    case 1:
                        break;
                    case 2:
                        if (m_battlePanel != null)
                        {
                            // Sends the first daka fan found to the player at m_pos and marks the
                            // daka reward as claimable.
                            foreach (FanType fanType in fansList)
                            {
                                if (fanType.state==FanType.FanState.daka)
                                {
                                    int pos = battleNews_Read.m_pos;
                                   int index= PosToIndex(pos);
                                   FunMoveToPos(fanType, pos, index, false);
                                    TargetBattleInfo.special = 0;
                                    TargetBattleInfo.daka = 1;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // While the panel is closed, the notice is queued as a new object
                            // holding its pos, type and state, so the queued values do not depend
                            // on the shared read object. AgainPlayShowStart replays it later.
                            BattleNews_Read task = new BattleNews_Read();
                            task.m_pos = battleNews_Read.m_pos;
                            task.m_type = battleNews_Read.m_type;
                            task.state = battleNews_Read.state;

                            NewsHandleQueue.Enqueue(task);
                        }break;
                    case 3:
                        if (m_battlePanel != null)
                        {
                            // Same as the daka case, for the mingxing fan.
                            foreach (FanType fanType in fansList)
                            {
                                if (fanType.state==FanType.FanState.mingxing)
                                {
                                    int pos = battleNews_Read.m_pos;
                                   int index= PosToIndex(pos);
                                   FunMoveToPos(fanType, pos, index,false);
                                    TargetBattleInfo.special = 0;
                                    TargetBattleInfo.mingxing = 1;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            BattleNews_Read task = new BattleNews_Read();
                            task.m_pos = battleNews_Read.m_pos;
                            task.m_type = battleNews_Read.m_type;
                            task.state = battleNews_Read.state;

                            NewsHandleQueue.Enqueue(task);
                        }
                        break;
                }
                // The claim button is refreshed after any pickup notice. The call returns at once
                // while the panel is closed.
                UpdateDakaRewButton();
                break;


        }
    }


    #endregion


    #region clickUi

    //底部按钮
    /// <summary>
    /// 领取会战开始的奖励
    /// </summary>
    public void UpdateDakaRewButton()
    {
        // Nothing to update while the panel is closed.
        if (m_battlePanel == null)
        {
            return;
        }
        // The claim button shows while either start reward is still pending.
        if (TargetBattleInfo.daka == 1 || TargetBattleInfo.mingxing == 1)
        {
            m_battlePanel.transform.FindChild("getStartRew").gameObject.SetActive(true);
        }
        else
        {
            m_battlePanel.transform.FindChild("getStartRew").gameObject.SetActive(false);
        }
    }
    public void GetDakaRewHandle()
    {
        Battle_Data.BattleGetRew_Read battleGetRew_Read = ClientSocketData.battle_Data.battleGetRew_Read;
        // m_result 0 means success. Response type 0 clears daka and type 1 clears mingxing, the
        // same codes that GetStartFansRew sends.
        if (battleGetRew_Read.m_result == 0)
        {
            if (battleGetRew_Read.type == 0)
            {
                TargetBattleInfo.daka = 0;
            }
            if (battleGetRew_Read.type == 1)
            {
                TargetBattleInfo.mingxing = 0;
            }
            UpdateDakaRewButton();
        }
    }
    public void OpenBattlePanle()
    {
        // The open request is sent only when the main view allows the battle button. The panel
        // itself is built by LoadDateAndUpdatePanel.
        if (!MainScripts.GetAnchor.GetComponent<MainViewHandle>().IsCanUseButton(ButtonFlag.BattleBtn))
        {
            return;
        }
        ClientSocketData.battle_Data.battleOpen_Write.Send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);
        // Analytics event for the button press.
        Umeng.Analytics.Event("button21");
    }
    public IEnumerator OpenBattlePanel_IE()
    {
        // Builds the panel only on the first opening. Once the window is loaded, later calls do
        // nothing.
        if(m_battlePanelObj==null)
        {
            // In the editor the window loads directly. Otherwise its bundle is downloaded first
            // and then instantiated.
            if (MainScripts.isEditor)
            {
                LoadingResourceType.GetResourceLoad(out m_battlePanelObj, "Windows/battle/BattlePanel", MainScripts.GetAnchor.transform);
            }
            else
            {
                yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty, "BattlePanel", Resource_Type.Resource_Windows));
                m_battlePanelObj = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("BattlePanel", MainScripts.GetAnchor.transform, Resource_Type.Resource_Windows);
            }


            // The panel content is the child named BattlePanel of the loaded window.
            m_battlePanel = m_battlePanelObj.transform.FindChild("BattlePanel").gameObject;
            Debug.Log("LoadDateAndUpdatePanel");

            fanObj = Resources.Load("Windows/battle/fan") as GameObject;
            // InitDate must run first, because InitPanel places fans through PosToIndex, which
            // reads the orderArray built there.
            InitDate();
            InitPanel();
        }
    }

    public void LoadDateAndUpdatePanel()
    {
        // Zeroing the timer makes a running WarningHideTimer hide the warning on its next tick,
        // since the decrement takes the value to -1.
        warningHideTimer = 0;
        StartCoroutine(OpenBattlePanel_IE());

    }
    #endregion

    #region updataData
    /// <summary>
    /// 初始化数据，更加编号，确定自己的位置
    /// </summary>
    private void InitDate()
    {
        // Both side lists start closed whenever the panel is built.
        isSkillShow = false;
        isRecordShow = false;

        int playerId = MainScripts.GetAnchor.GetComponent<UIGameLoginHandle>().playerId;

        BattleOpen_Read battleOpen =ClientSocketData.battle_Data.battleOpen_Read;
        //打开的战场
        orderArray = new int[battleOpen.battleInfo.battlePlayerInfoLen];
        // Puts the local player first, then the others in array order. Example: pos 1, 2 and 3
        // with the local player at pos 2 gives orderArray [2, 1, 3], so PosToIndex maps pos 2 to
        // area 1, pos 1 to area 2 and pos 3 to area 3. If the local player is missing, index stays
        // 0 and the others fill from slot 0.
        int index = 0;
        for (int l = 0; l < orderArray.Length; l++)
        {
            if (battleOpen.battleInfo.battlePlayerInfoArray[l].playerId == playerId)
            {
                orderArray[0] = battleOpen.battleInfo.battlePlayerInfoArray[l].pos;
                index++;
                break;
            }
        }
        for (int l = 0; l < orderArray.Length; l++)
        {
            if (battleOpen.battleInfo.battlePlayerInfoArray[l].playerId != playerId)
            {
                orderArray[index] = battleOpen.battleInfo.battlePlayerInfoArray[l].pos;
                index++;
            }
        }

        // Shares the open response's object instead of copying it.
        TargetBattleInfo = battleOpen.battleInfo;

        // An existing nowBattleInfo is kept. On reopening, the panel starts from what was last
        // shown, and MoveHandle animates the changes since then.
        if(nowBattleInfo==null)
        {
            nowBattleInfo = new BattleInfo();
            nowBattleInfo.CopyVaule(TargetBattleInfo);
        }
    }
    /// <summary>
    /// 初始化界面
    /// </summary>
    private void InitPanel()
    {
        // Builds a fresh list each time. Fans are created for the pool first, then for each player
        // area.
        fansList = new List<FanType>();

        // A non-zero special adds the start fan, with special passed as its flag.
        if (TargetBattleInfo.special != 0)
        {
            AddStartFans(TargetBattleInfo.special);
        }
        
        // Common pool fans are created at normal scale, each at its own random pool point.
        int commonStayFans = nowBattleInfo.commonStayFans;

        for (int i = 0; i < commonStayFans; i++)
        {
            GameObject fan = Instantiate(fanObj) as GameObject;
            fan.transform.parent = m_battlePanel.transform.FindChild("fans");
            fan.transform.localScale = new Vector3(1, 1, 1);
            fan.transform.localPosition = FunsPosToPos(0);

            FanType fanType = fan.AddComponent<FanType>();
            fanType.state = FanType.FanState.common;
            fanType.pos = 0;
            SetFanIcon(fanType.transform, fanType);
            fansList.Add(fanType);
        }

        // Special pool fans are created as num fans for each listed type.
        int specialStayFansLen = nowBattleInfo.specialStayFansLen;

        for (int i = 0; i <specialStayFansLen ; i++)
        {
            int fansNum = nowBattleInfo.specialStayFansArray[i].num;
            for (int j = 0; j < fansNum; j++)
            {
                GameObject fan2 = Instantiate(fanObj) as GameObject;
                fan2.transform.parent = m_battlePanel.transform.FindChild("fans");
                fan2.transform.localScale = new Vector3(1,1,1);
                fan2.transform.localPosition = FunsPosToPos(0);
                FanType fanType2 = fan2.AddComponent<FanType>();
                fanType2.state = FanType.FanState.special;
                fanType2.pos = 0;
                fanType2.type = nowBattleInfo.specialStayFansArray[i].type;
                SetFanIcon(fanType2.transform, fanType2);

                fansList .Add( fanType2);
            }
        }

        

        // Identity and fan counts come from nowBattleInfo, while sale, game count, total and heat
        // come from TargetBattleInfo. The two arrays are paired by index.
        for (int i = 0; i < nowBattleInfo.battlePlayerInfoLen; i++)
        {
            BattleInfo.BattlePlayerInfo nowBattlePlayerInfo = nowBattleInfo.battlePlayerInfoArray[i];
            BattleInfo.BattlePlayerInfo targetBattlePlayerInfo = TargetBattleInfo.battlePlayerInfoArray[i];
            //位置对应的下边
            int index =PosToIndex(nowBattlePlayerInfo.pos);
            Transform playerTransform = m_battlePanel.transform.FindChild("area/area" + index + "/player");
            // Hides the area's empty placeholder and shows the player block.
            m_battlePanel.transform.FindChild("area/area" + index + "/noPlayer").gameObject.SetActive(false);
            playerTransform.gameObject.SetActive(true);

            //公司的头像
            playerTransform.FindChild("vaule/company/companyIcon").GetComponent<UISprite>().spriteName = nowBattlePlayerInfo.playerIcon.ToString();
            // The VIP badge shows only when isVip is above 0, with its sprite chosen by
            // ToolSet.VipIconByCost.
            if (nowBattlePlayerInfo.isVip>0)
            {
                playerTransform.FindChild("vaule/company/isVip").gameObject.SetActive(true);
                playerTransform.FindChild("vaule/company/isVip").GetComponent<UISprite>().spriteName = ToolSet.VipIconByCost(nowBattlePlayerInfo.isVip);
            }
        
            
            
            playerTransform.FindChild("vaule/company/name").GetComponent<UILabel>().text = nowBattlePlayerInfo.playName;
            
            //发行量，工作数量
            playerTransform.FindChild("vaule/info/sale/num").GetComponent<UILabel>().text = targetBattlePlayerInfo.maxSale.ToString();
            playerTransform.FindChild("vaule/info/makeGameNum/num").GetComponent<UILabel>().text = targetBattlePlayerInfo.makeGameNum.ToString();
            //累计收益，热度
            playerTransform.FindChild("vaule/info/totalFuns/num").GetComponent<UILabel>().text = targetBattlePlayerInfo.totalAddRes.ToString();
            // Heat is stored scaled by 10. Example: 125 shows as 12.5.
            playerTransform.FindChild("vaule/hot/Label").GetComponent<UILabel>().text = (targetBattlePlayerInfo.hot*0.1f).ToString();

            //吸引玩家数目
            int attractPlayerNum = nowBattlePlayerInfo.commonFans;
            for (int j = 0; j < nowBattlePlayerInfo.specialFansArray.Length; j++)
            {
                attractPlayerNum += nowBattlePlayerInfo.specialFansArray[j].num;
            }
            playerTransform.FindChild("vaule/info/attractPlayer/num").GetComponent<UILabel>().text = attractPlayerNum.ToString();

            //普通的游戏圈加入普通的粉丝
            int commonFanNum = nowBattlePlayerInfo.commonFans;

            // Common fans are placed at random points inside this player's area.
            for (int j = 0; j < commonFanNum; j++)
            {
                GameObject fan = Instantiate(fanObj) as GameObject;
                fan.transform.parent = m_battlePanel.transform.FindChild("fans");
                fan.transform.localScale = new Vector3(1, 1, 1);
                int pos=PosToIndex(nowBattlePlayerInfo.pos);
                fan.transform.localPosition = FunsPosToPos(pos);
                FanType fanType = fan.AddComponent<FanType>();
                fanType.state = FanType.FanState.common;
                fanType.pos =nowBattlePlayerInfo.pos;
                SetFanIcon(fanType.transform, fanType);
                fansList.Add(fanType);
            }

            // Special fans are created num at a time for each listed type, also at this player's
            // area.
            int natureFanLen = nowBattlePlayerInfo.specialFansLen;

            //将特殊的粉丝加入游戏圈
            for (int j = 0; j < natureFanLen; j++)
            {
                Debug.Log(nowBattlePlayerInfo.specialFansArray[j].num);
                for (int k = 0; k < nowBattlePlayerInfo.specialFansArray[j].num; k++)
                {
                    GameObject fan = Instantiate(fanObj) as GameObject;
                    fan.transform.parent = m_battlePanel.transform.FindChild("fans");
                    fan.transform.localScale = new Vector3(1, 1, 1);
                    int pos=PosToIndex(nowBattlePlayerInfo.pos);
                    fan.transform.localPosition = FunsPosToPos(pos);
                    FanType fanType = fan.AddComponent<FanType>();
                    fanType.state = FanType.FanState.special;
                    fanType.pos =nowBattlePlayerInfo.pos;
                    fanType.type = nowBattlePlayerInfo.specialFansArray[j].type;
                    SetFanIcon(fanType.transform, fanType);
                    fansList.Add(fanType);
                }
            }
        }

        // Grades 1 to 5 map to sprite names d to s. Any other value leaves the name empty.
        int grade = TargetBattleInfo.Grade;
        string gradeStr = string.Empty;
        switch(grade)
        {
            case 1:gradeStr = "d";break;
            case 2:gradeStr = "c";break;
            case 3:gradeStr = "b";break;
            case 4:gradeStr = "a";break;
            case 5:gradeStr = "s";break;
        }
        m_battlePanel.transform.FindChild("bg/grade").GetComponent<UISprite>().spriteName = gradeStr; 

        // Draws the skill slots from the target skill list.
        UpdateSkill();
        
        // Same rule as UpdateDakaRewButton: shown while either start reward is pending.
        if (TargetBattleInfo.daka == 1 || TargetBattleInfo.mingxing == 1)
        {
            m_battlePanel.transform.FindChild("getStartRew").gameObject.SetActive(true);
        }
        else
        {
            m_battlePanel.transform.FindChild("getStartRew").gameObject.SetActive(false);
        }
        
        UpdateRecordPanel();

        // MoveHandle animates from the shown counts to the target counts. The cooldown and talk
        // chains are started by name.
        StartCoroutine(MoveHandle());
        StartCoroutine("UpdateSkillCd");
        StartCoroutine("FanTalkHandle");

        // Queued pickup notices are replayed last, once all fans exist.
        AgainPlayShowStart();
    }
    //确定设置那种类型的粉丝的Icon
    private void SetFanIcon(Transform fanTran,FanType fanType)
    {
        // FanType.Init picks the icon from the fan's own type.
        fanType.Init(fanType.type);
    }
    #endregion

    #region fun
    /// <summary>
    /// 技能刷新
    /// </summary>
    public void UpdateSkill()
    {
        // Returns while the panel is closed, so server updates can call this at any time.
        if (m_battlePanel == null)
        {
            return;
        }
        Transform SkillPanel = m_battlePanel.transform.FindChild("Skill/Skill");

        BattleInfo.BattleSkill[] skillArray = TargetBattleInfo.battleSkillArray;

        // There are eight slots; slots past the end of the skill list are hidden.
        for (int i = 0; i < 8; i++)
        {
            Transform skill = SkillPanel.FindChild("skillItem" + i);
            if (i < skillArray.Length)
            {
                int id = skillArray[i].SkillId;
                // Ids missing from the pvpskill table leave their slot unchanged.
                if (MainScripts.GetDataBase.pvpskill.ContainsKey(id))
                {
                    BasePvpSkillTemplate pvpSkillData = MainScripts.GetDataBase.pvpskill[id];
                    skill.FindChild("icon").GetComponent<UISprite>().spriteName = pvpSkillData.m_icon;
                    skill.FindChild("name").GetComponent<UILabel>().text = pvpSkillData.m_name;
                    skill.GetComponent<UIGameButtonMessage>().index = id;
                    Transform skillLockTrans = skill.FindChild("unlock");
                    UISprite cdtime = skill.FindChild("cdtime").GetComponent<UISprite>();
                    // A locked skill (skillLock 0) shows the lock and a full mask. Other skills
                    // show the remaining cooldown as a fraction of the table cooldown. Example:
                    // SkillCD 30 with m_cd 120 gives a fill of 0.25.
                    if (skillArray[i].skillLock == 0)
                    {
                        skillLockTrans.gameObject.SetActive(true);
                        cdtime.fillAmount = 1;
                    }
                    else
                    {
                        skillLockTrans.gameObject.SetActive(false);
                        cdtime.fillAmount = skillArray[i].SkillCD / (float)MainScripts.GetDataBase.pvpskill[id].m_cd;
                    }
                }
            }
            else
            {
                skill.gameObject.SetActive(false);
            }
        }
    }
    private void SkillButtonHandle()
    {
        Transform SkillList = m_battlePanel.transform.FindChild("Skill/Skill");

        // Slides the list in 0.3 s to y -381 when opening, and back to 0 when closing.
        if (!isSkillShow)
        {
            isSkillShow = true;
            TweenPosition.Begin(SkillList.gameObject, 0.3f, new Vector3(0, -381, 0));
        }
        else
        {
            isSkillShow = false;
            TweenPosition.Begin(SkillList.gameObject, 0.3f, new Vector3(0, 0, 0));
        }
    }
    /// <summary>
    /// 战记面板的显示，和隐藏
    /// </summary>
    private void RecordButtonHandle()
    {
        Transform RecordList = m_battlePanel.transform.FindChild("Record/Record");

        // Same toggle for the record list, which opens to y 315.
        if (!isRecordShow)
        {
            isRecordShow = true;
            TweenPosition.Begin(RecordList.gameObject, 0.3f, new Vector3(0, 315, 0));

        }
        else
        {
            isRecordShow = false;
            TweenPosition.Begin(RecordList.gameObject, 0.3f, new Vector3(0, 0, 0));
        }
    }
    /// <summary>
    /// 获取战场最新信息
    /// </summary>
    public void NewBattleInfoHandle()
    {
        // Order matters: the message is merged into TargetBattleInfo first, then MoveHandle
        // animates toward it, then the labels are redrawn.
        UpdateNewBattleInfo();
        NewInfoHandle();
        UpdatePlayerInfo();
    }
    private void UpdatePlayerInfo()
    {
        // Redraws only the stats that change during battle; names and icons are left as they are.
        for (int i = 0; i < TargetBattleInfo.battlePlayerInfoArray.Length; i++)
        {
            BattleInfo.BattlePlayerInfo targetBattlePlayerInfo = TargetBattleInfo.battlePlayerInfoArray[i];
            int index = PosToIndex(targetBattlePlayerInfo.pos);
            Transform playerTransform = m_battlePanel.transform.FindChild("area/area" + index + "/player");

            //发行量，工作数量
            playerTransform.FindChild("vaule/info/sale/num").GetComponent<UILabel>().text = targetBattlePlayerInfo.maxSale.ToString();
            playerTransform.FindChild("vaule/info/makeGameNum/num").GetComponent<UILabel>().text = targetBattlePlayerInfo.makeGameNum.ToString();
            //热度
            playerTransform.FindChild("vaule/hot/Label").GetComponent<UILabel>().text = (targetBattlePlayerInfo.hot*0.1f).ToString();
        }
        UpdateSkill();
        UpdateRecordPanel();
    }
    private void NewInfoHandle()
    {
        StartCoroutine(MoveHandle());
    }
    /// <summary>
    /// 通过pos得标
    /// </summary>
    /// <param name="pos"></param>
    /// <returns></returns>
    private int PosToBattleInfoIndex(int pos)
    {
        // Index into TargetBattleInfo's array, or -1 when no player holds pos.
        int index = -1;
        BattleInfo.BattlePlayerInfo[] battlePlayerInfoArray = TargetBattleInfo.battlePlayerInfoArray;
        for (int i = 0; i < battlePlayerInfoArray.Length; i++)
        {
            if (battlePlayerInfoArray[i].pos == pos)
            {
                index = i;
                break;
            }
        }
        return index;
    }
    /// <summary>
    /// 更新粉丝
    /// </summary>
    public void UpdateAllResource()
    {
        // Each update carries one player's new total, which the panel counts up to over 2 seconds.
        BattleUpdateFuns_Read battleUpdateFuns_Read = ClientSocketData.battle_Data.battleUpdateFuns_Read;

        BattleInfo.BattlePlayerInfo[] battlePlayerInfoArray = TargetBattleInfo.battlePlayerInfoArray;

        for (int i = 0; i < battleUpdateFuns_Read.m_len; i++)
        {
            int pos = battleUpdateFuns_Read.updateFuns[i].pos;
            int Operation = PosToBattleInfoIndex(pos);

            int index = PosToIndex(pos);
            
            // Updates for an unknown pos are skipped.
            if (Operation > -1)
            {
                UILabel num = m_battlePanel.transform.FindChild("area/area" + index + "/player/vaule/info/totalFuns/num").GetComponent<UILabel>();
                // Animates from the stored total to the new one, with time 2.
                StartCoroutine(PlayNumEffect(battlePlayerInfoArray[Operation].totalAddRes, battleUpdateFuns_Read.updateFuns[i].fans, num,2));
                //提示添多少 
                int addFans = battleUpdateFuns_Read.updateFuns[i].fans - battlePlayerInfoArray[Operation].totalAddRes;

                if (addFans>0)
                {
                    string addInfo = "得到" + addFans + "个粉丝";
                    StartCoroutine(PlayInfoStr(addInfo, pos));
                }
                // Stored so that the next update measures from this total.
                battlePlayerInfoArray[Operation].totalAddRes= battleUpdateFuns_Read.updateFuns[i].fans;
            }
        }
    }
    /// <summary>
    /// 数字效果
    /// </summary>
    /// <param name="startNum"></param>
    /// <param name="EndNum"></param>
    /// <param name="label"></param>
    /// <returns></returns>
    private IEnumerator PlayNumEffect(int startNum,int EndNum, UILabel label,int time=1)
    {
        // Steps every 0.04 s, so each = time / 0.04 steps (25 per second) and eachNum is the
        // change per step. Example: 0 to 50 with time 1 gives 25 steps of 2.
        float waitTime = 0.04f;
        float each = (time / waitTime);
        float eachNum =(EndNum -startNum)/ each;

        float nowNum = startNum;

        label.text = startNum.ToString();

        // The value is clamped at EndNum, and the loop stops once the shown value reaches it. When
        // EndNum equals startNum, the else branch sets it on the first tick and stops.
        if (EndNum> startNum)
        {
            while(true)
            {
                yield return new WaitForSeconds(waitTime);
                nowNum += eachNum;
                if(nowNum>= EndNum)
                {
                    nowNum = EndNum;
                }
                label.text = ((int)nowNum).ToString();
                if (int.Parse(label.text )>= EndNum)
                {
                    break;
                }
            }
        }
        else
        {
            while(true)
            {
                yield return new WaitForSeconds(waitTime);
                nowNum += eachNum;
                if (nowNum <= EndNum)
                {
                    nowNum = EndNum;
                }
                label.text = ((int)nowNum).ToString();
                if (int.Parse(label.text )<= EndNum)
                {
                    break;
                }
            }
        }
    }
    /// <summary>
    /// 提示动画
    /// </summary>
    /// <param name="info"></param>
    /// <param name="pos"></param>
    /// <returns></returns>
    private IEnumerator PlayInfoStr(string info,int pos)
    {
        // Clones the area's info template, raises its label 110 units over 1.5 s, fades it for 0.3
        // s, then destroys the clone.
        int index = PosToIndex(pos);
        Transform  area= m_battlePanel.transform.FindChild("area/area" + index);
        Transform infoPar = area.FindChild("info");

        GameObject infoItem = Instantiate(infoPar.gameObject) as GameObject;
        infoItem.gameObject.SetActive(true);
        infoItem.transform.parent = infoPar.parent;
        infoItem.transform.localPosition = infoPar.transform.localPosition;
        infoItem.transform.localScale = infoPar.transform.localScale;
        Transform label = infoItem.transform.FindChild("Label");
        label.GetComponent<UILabel>().text = info;
        TweenPosition tp = label.GetComponent<TweenPosition>();
        tp.duration = 1.5f;
        tp.to = new Vector3(0, 110, 0);
        tp.Play(true);
        yield return new WaitForSeconds(1.5f);
        // The label can be destroyed during a wait. Unity's null check then ends the coroutine.
        if (label ==null)
        {
            yield break;
        }
        label.GetComponent<TweenAlpha>().Play(true);
        yield return new WaitForSeconds(0.3f);
        if (label == null)
        {
            yield break;
        }
        Destroy(infoItem);
    }
    /// <summary>
    /// 这里描述当前是否有新玩家加入了战场，如果有新玩家加入
    /// </summary>
    private void CheckJoinPlayerInNow()
    {
        // Acts only when the target lists more players than are shown.
        if (TargetBattleInfo.battlePlayerInfoArray.Length > nowBattleInfo.battlePlayerInfoArray.Length)
        {
            Debug.LogError("有人员变动");
            //得到是哪个玩家加入战斗
            for (int i = 0; i < TargetBattleInfo.battlePlayerInfoArray.Length; i++)
            {
                bool isHaveInNow = false;
                for (int j = 0; j < nowBattleInfo.battlePlayerInfoArray.Length; j++)
                {
                    if (TargetBattleInfo.battlePlayerInfoArray[i].pos == nowBattleInfo.battlePlayerInfoArray[j].pos)
                    {
                        isHaveInNow = true;
                    }
                }
                // Joins only the first missing pos and stops. A second new player is added by the
                // next MoveHandle run.
                if (!isHaveInNow)
                {
                    JoinPlayer(TargetBattleInfo.battlePlayerInfoArray[i]);
                    break;
                }
            }
        }
    }
    /// <summary>
    /// 将玩家加入战斗
    /// </summary>
    /// <param name="battlePlayerInfo"></param>
    private void JoinPlayer(BattleInfo.BattlePlayerInfo battlePlayerInfo)
    {
        // Grows the shown array by one and copies the new player's details into the last slot.
        BattleInfo.BattlePlayerInfo[] Array = new BattleInfo.BattlePlayerInfo[nowBattleInfo.battlePlayerInfoArray.Length + 1];
        System.Array.Copy(nowBattleInfo.battlePlayerInfoArray, Array, nowBattleInfo.battlePlayerInfoArray.Length);
        nowBattleInfo.battlePlayerInfoArray = Array;
        nowBattleInfo.battlePlayerInfoLen = (short)Array.Length;

        int i = nowBattleInfo.battlePlayerInfoArray.Length - 1;

        nowBattleInfo.battlePlayerInfoArray[i].playerId = battlePlayerInfo.playerId;
        nowBattleInfo.battlePlayerInfoArray[i].playerIcon = battlePlayerInfo.playerIcon;
        nowBattleInfo.battlePlayerInfoArray[i].hot = battlePlayerInfo.hot;
        nowBattleInfo.battlePlayerInfoArray[i].makeGameNum = battlePlayerInfo.makeGameNum;
        nowBattleInfo.battlePlayerInfoArray[i].maxSale = battlePlayerInfo.maxSale;
        nowBattleInfo.battlePlayerInfoArray[i].nowGameGrade = battlePlayerInfo.nowGameGrade;
        nowBattleInfo.battlePlayerInfoArray[i].nowGameName = battlePlayerInfo.nowGameName;
        nowBattleInfo.battlePlayerInfoArray[i].nowGameSale = battlePlayerInfo.nowGameSale;
        nowBattleInfo.battlePlayerInfoArray[i].nowGameTheme = battlePlayerInfo.nowGameTheme;
        nowBattleInfo.battlePlayerInfoArray[i].nowGameType = battlePlayerInfo.nowGameType;
        nowBattleInfo.battlePlayerInfoArray[i].playName = battlePlayerInfo.playName;
        nowBattleInfo.battlePlayerInfoArray[i].isVip = battlePlayerInfo.isVip;
        //这里是服务器发过送过来的值
        nowBattleInfo.battlePlayerInfoArray[i].commonFans = 0;
        nowBattleInfo.battlePlayerInfoArray[i].pos = battlePlayerInfo.pos;
        nowBattleInfo.battlePlayerInfoArray[i].specialFansLen = 0;
        nowBattleInfo.battlePlayerInfoArray[i].specialFansArray = new BattleInfo.SpecialFans[nowBattleInfo.battlePlayerInfoArray[i].specialFansLen];
        nowBattleInfo.battlePlayerInfoArray[i].totalAddRes = battlePlayerInfo.totalAddRes;

        //排序
        BattleInfo.BattlePlayerInfo temp;
        // A bubble sort by pos keeps the shown array in the same order as the target array, which
        // MoveHandle and FanChange pair by index.
        for (int j = nowBattleInfo.battlePlayerInfoArray.Length; j > 0; j--)
        {
            for (int k = 0; k < j - 1; k++)
            {
                if (nowBattleInfo.battlePlayerInfoArray[k].pos > nowBattleInfo.battlePlayerInfoArray[k + 1].pos)
                {
                    temp = nowBattleInfo.battlePlayerInfoArray[k];
                    nowBattleInfo.battlePlayerInfoArray[k] = nowBattleInfo.battlePlayerInfoArray[k + 1];
                    nowBattleInfo.battlePlayerInfoArray[k + 1] = temp;
                }
            }
        }
        //重新分配战场的初始化数据
        int playerId = MainScripts.GetAnchor.GetComponent<UIGameLoginHandle>().playerId;
        //打开的战场
        orderArray = new int[nowBattleInfo.battlePlayerInfoArray.Length];
        // orderArray is rebuilt the same way as in InitDate, local player first, now including the
        // new player's pos.
        int index = 0;
        for (int l = 0; l < orderArray.Length; l++)
        {
            if (nowBattleInfo.battlePlayerInfoArray[l].playerId == playerId)
            {
                orderArray[0] = nowBattleInfo.battlePlayerInfoArray[l].pos;
                index++;
                break;
            }
        }
        for (int l = 0; l < orderArray.Length; l++)
        {
            if (nowBattleInfo.battlePlayerInfoArray[l].playerId != playerId)
            {
                orderArray[index] = nowBattleInfo.battlePlayerInfoArray[l].pos;
                index++;
            }
        }


        // Draws the new player's area with the details just copied.
        ShowNewPlayerInfo(battlePlayerInfo);

    }
    /// <summary>
    /// 将游戏桌加入战斗平台
    /// </summary>
    /// <param name="battlePlayerInfo"></param>
    private void ShowNewPlayerInfo(BattleInfo.BattlePlayerInfo battlePlayerInfo)
    {
        Debug.Log("ShowNewPlayerInfo");
        int index = PosToIndex(battlePlayerInfo.pos);
        Debug.Log("index" + index + "pos" + battlePlayerInfo.pos);
        Transform playerTransform = m_battlePanel.transform.FindChild("area/area" + index + "/player");
        m_battlePanel.transform.FindChild("area/area" + index + "/noPlayer").gameObject.SetActive(false);
        playerTransform.gameObject.SetActive(true);

        playerTransform.FindChild("vaule/company/companyIcon").GetComponent<UISprite>().spriteName = battlePlayerInfo.playerIcon.ToString();
        playerTransform.FindChild("vaule/company/name").GetComponent<UILabel>().text = battlePlayerInfo.playName;

        playerTransform.FindChild("vaule/info/sale/num").GetComponent<UILabel>().text = battlePlayerInfo.nowGameSale.ToString();
        playerTransform.FindChild("vaule/info/makeGameNum/num").GetComponent<UILabel>().text = battlePlayerInfo.makeGameNum.ToString();
        playerTransform.FindChild("vaule/info/totalFuns/num").GetComponent<UILabel>().text = battlePlayerInfo.totalAddRes.ToString();
        // The attract count starts at 0, matching the zero fan counts set above.
        playerTransform.FindChild("vaule/info/attractPlayer/num").GetComponent<UILabel>().text = 0.ToString();

        if (battlePlayerInfo.isVip==1)
        {
            playerTransform.FindChild("vaule/company/isVip").gameObject.SetActive(true);
        }
    }
    public void NewPlayerHandle()
    {
        foreach(BattleInfo.BattlePlayerInfo battlePlayerInfo in TargetBattleInfo.battlePlayerInfoArray)
        {
            Debug.Log("before" + battlePlayerInfo.pos);
        }


        BattleNewPlayer_Read battleNewPlayer_Read = ClientSocketData.battle_Data.battleNewPlayer_Read;

        // Appends the new player to TargetBattleInfo with an empty special list.
        BattleInfo.BattlePlayerInfo[] battlePlayerInfoArray = new BattleInfo.BattlePlayerInfo[TargetBattleInfo.battlePlayerInfoArray.Length +1];

        TargetBattleInfo.battlePlayerInfoArray.CopyTo(battlePlayerInfoArray, 0);

        TargetBattleInfo.battlePlayerInfoArray = battlePlayerInfoArray;

        TargetBattleInfo.battlePlayerInfoLen = (short)battlePlayerInfoArray.Length;

        int i=TargetBattleInfo.battlePlayerInfoArray.Length - 1;

        TargetBattleInfo.battlePlayerInfoArray[i].playerId = battleNewPlayer_Read.playerId;
        TargetBattleInfo.battlePlayerInfoArray[i].playerIcon = battleNewPlayer_Read.Icon;
        TargetBattleInfo.battlePlayerInfoArray[i].hot = battleNewPlayer_Read.hot;
        TargetBattleInfo.battlePlayerInfoArray[i].playName = battleNewPlayer_Read.name;
        TargetBattleInfo.battlePlayerInfoArray[i].pos = battleNewPlayer_Read.pos;
        TargetBattleInfo.battlePlayerInfoArray[i].isVip = battleNewPlayer_Read.isVip;

        TargetBattleInfo.battlePlayerInfoArray[i].specialFansLen = 0;
        TargetBattleInfo.battlePlayerInfoArray[i].specialFansArray = new BattleInfo.SpecialFans[TargetBattleInfo.battlePlayerInfoArray[i].specialFansLen];

        foreach (BattleInfo.BattlePlayerInfo battlePlayerInfo in TargetBattleInfo.battlePlayerInfoArray)
        {
            Debug.Log("after" + battlePlayerInfo.pos);
        }

        BattleInfo.BattlePlayerInfo temp;
        // Sorted by pos, the same way JoinPlayer sorts the shown array.
        for (int j = TargetBattleInfo.battlePlayerInfoArray.Length; j > 0; j--)
        {
            for (int k = 0; k < j - 1; k++)
            {
                if (TargetBattleInfo.battlePlayerInfoArray[k].pos > TargetBattleInfo.battlePlayerInfoArray[k + 1].pos)
                {
                    temp = TargetBattleInfo.battlePlayerInfoArray[k];
                    TargetBattleInfo.battlePlayerInfoArray[k] = TargetBattleInfo.battlePlayerInfoArray[k + 1];
                    TargetBattleInfo.battlePlayerInfoArray[k + 1] = temp;
                }
            }
        }
        // Joins the player to nowBattleInfo at once, so the next CheckJoinPlayerInNow finds equal
        // lengths and does nothing.
        JoinPlayer(TargetBattleInfo.battlePlayerInfoArray[PosToBattleInfoIndex(battleNewPlayer_Read.pos)]);
    }
    #endregion

    #region pos_trans

    /// <summary>
    /// 得到游戏机里面的笛卡尔坐标
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public static Vector3 FunsPosToPos(int index)
    {
        // Random point in the region of an area index. Index 0 is the central pool, 1 to 4 are
        // rectangles, and any other value gives the zero vector.
        Vector3 target = Vector3.zero;
        switch (index)
        {
            case 0:
                {
                    // x and y share the same angle but take separate random radii up to 118.
                    float n = UnityEngine.Random.Range(0, 360);
                    float r = 118;
                    float a = UnityEngine.Random.Range(0f, r);
                    float tx = a * Mathf.Cos(n);
                    a = UnityEngine.Random.Range(0f, r);
                    float ty = a * Mathf.Sin(n);
                    target = new Vector3(tx, ty);
                    break;
                }
            case 1:
                {

                    // The int overloads exclude their upper bound; for example, tx here ranges
                    // from -468 to -134.
                    int tx = UnityEngine.Random.Range(-468, -133);
                    float ty = UnityEngine.Random.Range(5.7f, -113f);
                    target = new Vector3(tx, ty);
                    break;
                }
            case 2:
                {
                    int tx = UnityEngine.Random.Range(-468, -133);
                    int ty = UnityEngine.Random.Range(31,153);
                    target = new Vector3(tx, ty);
                    break;
                }
            case 3:
                {
                    int tx = UnityEngine.Random.Range(140, 462);
                    int ty = UnityEngine.Random.Range(31, 153);
                    target = new Vector3(tx, ty);
                    break;
                }
            case 4:
                {
                    int tx = UnityEngine.Random.Range(197, 466);
                    float ty = UnityEngine.Random.Range(5.7f, -113f);
                    target = new Vector3(tx, ty);
                    break;
                }
        }
        return target;
    }
    #endregion
    /// <summary>
    /// 点击使用技能的处理
    /// </summary>
    /// <param name="skillId"></param>
    private void ClickPvpSkill(int skillId)
    {
        // Stores the skill for the later steps, then fills the tip from the pvpskill table.
        clickSkillId = skillId;
        Transform useSkillTips = m_battlePanel.transform.FindChild("UseSkillTips");
        useSkillTips.gameObject.SetActive(true);

        BasePvpSkillTemplate pvpSkillData = MainScripts.GetDataBase.pvpskill[skillId];

        useSkillTips.transform.FindChild("skillName").GetComponent<UILabel>().text = pvpSkillData.m_name;
        useSkillTips.transform.FindChild("skillInfo").GetComponent<UILabel>().text = pvpSkillData.m_des;
        useSkillTips.transform.FindChild("skillicon").GetComponent<UISprite>().spriteName = pvpSkillData.m_icon;


        BattleInfo.BattleSkill[] battleSkill = TargetBattleInfo.battleSkillArray;

        // If the skill is not in the list, the newly constructed entry is used instead.
        BattleInfo.BattleSkill battleSkillInfo = new BattleInfo.BattleSkill();
        for (int i = 0; i < battleSkill.Length; i++)
        {
            if (battleSkill[i].SkillId == skillId)
            {
                battleSkillInfo = battleSkill[i];
                break;
            }
        }
        Debug.Log("battleSkillInfoid" + battleSkillInfo.SkillId);
        Debug.Log("battleSkillInfo.SkillCD" + battleSkillInfo.SkillCD);
        // Three views: locked when skillLock is 0, showing the m_open requirement; cooling,
        // showing the remaining time and the diamond price m_killcd; and ready, showing the cost
        // m_cost.
        if (battleSkillInfo.skillLock==0)
        {
            useSkillTips.FindChild("isCd").gameObject.SetActive(false);
            useSkillTips.FindChild("lock").gameObject.SetActive(true);
            useSkillTips.FindChild("normal").gameObject.SetActive(false);
            useSkillTips.FindChild("lock/info").GetComponent<UILabel>().text = "全场总发布游戏数达到" + pvpSkillData.m_open + "款";
        }
        else if (battleSkillInfo.SkillCD>0)
        {
            Transform isCd = useSkillTips.FindChild("isCd");
            isCd.gameObject.SetActive(true);
            useSkillTips.FindChild("lock").gameObject.SetActive(false);
            useSkillTips.FindChild("normal").gameObject.SetActive(false);
            isCd.FindChild("cd").GetComponent<UILabel>().text = "[004374]冷却时间:[e24911]" + ToolSet.RegularizationTime(battleSkillInfo.SkillCD);
            isCd.FindChild("cost/cost").GetComponent<UILabel>().text = pvpSkillData.m_killcd.ToString();
        }
        else
        {
            useSkillTips.FindChild("isCd").gameObject.SetActive(false);
            useSkillTips.FindChild("lock").gameObject.SetActive(false);
            Transform normal = useSkillTips.FindChild("normal");
            normal.gameObject.SetActive(true);
            normal.FindChild("cost/cost").GetComponent<UILabel>().text = pvpSkillData.m_cost.ToString();
            // useZijin is updated only in the ready view.
            useZijin = pvpSkillData.m_cost;
        }

        // Starts the one-second refresh of this tip.
        StartCoroutine(UpdatePvpSkillPanel());
    }
    /// <summary>
    /// 使用技能
    /// </summary>
    public void UseSkillHandle()
    {
        Battle_Data.BattleSkill_Read battleSkill_Read = ClientSocketData.battle_Data.battleSkill_Read;
        // On success, closes the skill list if it is open and reports the cost.
        if (battleSkill_Read.m_result==0)
        {
            if (isSkillShow)
            {
                SkillButtonHandle();
            }
            Umeng.GA.Use("1018", 1, useZijin);
        }
    }


    IEnumerator UpdatePvpSkillPanel()
    {
        // Refreshes once per second while the tip is open, and stops when the panel is gone or the
        // tip is hidden. clickSkillId is read after the wait, so a newer selection is the one
        // shown.
        yield return new WaitForSeconds(1);

        int skillId = clickSkillId;

        if (m_battlePanel == null)
        {
            yield break;
        }

        Transform useSkillTips = m_battlePanel.transform.FindChild("UseSkillTips");
        if (!useSkillTips.gameObject.activeSelf)
        {
            yield break;
        }
        BasePvpSkillTemplate pvpSkillData = MainScripts.GetDataBase.pvpskill[skillId];

        useSkillTips.transform.FindChild("skillName").GetComponent<UILabel>().text = pvpSkillData.m_name;
        useSkillTips.transform.FindChild("skillInfo").GetComponent<UILabel>().text = pvpSkillData.m_des;
        useSkillTips.transform.FindChild("skillicon").GetComponent<UISprite>().spriteName = pvpSkillData.m_icon;


        BattleInfo.BattleSkill[] battleSkill = TargetBattleInfo.battleSkillArray;

        BattleInfo.BattleSkill battleSkillInfo = new BattleInfo.BattleSkill();
        for (int i = 0; i < battleSkill.Length; i++)
        {
            if (battleSkill[i].SkillId == skillId)
            {
                battleSkillInfo = battleSkill[i];
                break;
            }
        }
        if (battleSkillInfo.skillLock == 0)
        {
            useSkillTips.FindChild("isCd").gameObject.SetActive(false);
            useSkillTips.FindChild("lock").gameObject.SetActive(true);
            useSkillTips.FindChild("normal").gameObject.SetActive(false);
            useSkillTips.FindChild("lock/info").GetComponent<UILabel>().text = "全场总发布游戏数达到" + pvpSkillData.m_open + "款";
        }
        else if (battleSkillInfo.SkillCD > 0)
        {
            Transform isCd = useSkillTips.FindChild("isCd");
            isCd.gameObject.SetActive(true);
            useSkillTips.FindChild("lock").gameObject.SetActive(false);
            useSkillTips.FindChild("normal").gameObject.SetActive(false);
            isCd.FindChild("cd").GetComponent<UILabel>().text = "[004374]冷却时间:[e24911]" + ToolSet.RegularizationTime(battleSkillInfo.SkillCD);
            isCd.FindChild("cost/cost").GetComponent<UILabel>().text = pvpSkillData.m_killcd.ToString();
        }
        else
        {
            useSkillTips.FindChild("isCd").gameObject.SetActive(false);
            useSkillTips.FindChild("lock").gameObject.SetActive(false);
            Transform normal = useSkillTips.FindChild("normal");
            normal.gameObject.SetActive(true);
            normal.FindChild("cost/cost").GetComponent<UILabel>().text = pvpSkillData.m_cost.ToString();
        }
        StartCoroutine(UpdatePvpSkillPanel());
    }
    /// <summary>
    /// 关闭技能选择提示框
    /// </summary>
    private void CancleUseSkillTips()
    {
        Transform useSkillTips = m_battlePanel.transform.FindChild("UseSkillTips");
        useSkillTips.gameObject.SetActive(false);
    }
    /// <summary>
    /// 去选择对象
    /// </summary>
    private void GotoUseSkill_Battle()
    {
        BasePvpSkillTemplate pvpSkillData = MainScripts.GetDataBase.pvpskill[clickSkillId];
        // A skill with m_goal 0 needs no target and is sent with pos 0. Otherwise target buttons
        // are shown for the other players.
        if (pvpSkillData.m_goal==0)
        {
            SendUseSkill(clickSkillId, 0);
        }
        else 
        {
            // With only the local player present, a message is shown and nothing is sent.
            if (nowBattleInfo.battlePlayerInfoLen <= 1)
            {
                CancleUseSkillTips();
                MainScripts.GetAnchor.GetComponent<NewsHandle>().PlayWindWorlds("技能无法使用，没有目标可以选择");
                return;
            }
            Transform skillBtn = m_battlePanel.transform.FindChild("skillUseButton");
            skillBtn.gameObject.SetActive(true);
            // Buttons 2 to 4 are hidden first, then shown again for each other player's area. Area
            // 1 is the local player and is skipped.
            for (int i = 2; i <= 4; i++)
            {
                skillBtn.FindChild("Button" + i).gameObject.SetActive(false);
            }
            for (int i = 0; i < nowBattleInfo.battlePlayerInfoLen; i++)
            {
                int flag = nowBattleInfo.battlePlayerInfoArray[i].pos;
                int index = PosToIndex(flag);
                if (index==1)
                {
                    continue;
                }
                Transform child = skillBtn.FindChild("Button" + index);
                child.gameObject.SetActive(true);
                // The button carries the target's pos, not its area index.
                child.GetComponent<UIGameButtonMessage>().index = flag;
                TweenScale ts = child.GetComponent<TweenScale>();
                ts.ResetToBeginning();
                ts.Play(true);
            }
        }
        // The tip closes in both branches.
        CancleUseSkillTips();
    }
    /// <summary>
    /// 确定使用技能
    /// </summary>
    private void AffirmUseSkill()
    {
        BattleInfo.BattleSkill[] battleSkill = TargetBattleInfo.battleSkillArray;

        BattleInfo.BattleSkill battleSkillInfo = new BattleInfo.BattleSkill();
        BasePvpSkillTemplate pvpSkillData = MainScripts.GetDataBase.pvpskill[clickSkillId];

        for (int i = 0; i < battleSkill.Length; i++)
        {
            if (battleSkill[i].SkillId == clickSkillId)
            {
                battleSkillInfo = battleSkill[i];
                break;
            }
        }
        // While the skill is cooling, asks for confirmation to spend m_killcd diamonds, naming
        // GotoUseSkill_Battle as the callback. Otherwise it goes straight there.
        if (battleSkillInfo.SkillCD>0)
        {
            string info = "[004374]是否消耗[e24911]  " + pvpSkillData.m_killcd + "  [-]钻石直接使用该技能";
            MainScripts.GetAnchor.GetComponent<NewsHandle>().ShowChooseTipWindowWhileColor(info, "GotoUseSkill_Battle");
        }
        else
        {
            GotoUseSkill_Battle();
        }
    }
    /// <summary>
    /// 点击执行使用技能
    /// </summary>
    /// <param name="pos"></param>
    private void ClickUseSkillTarget(int pos)
    {
        // Sends the chosen target pos, then hides the target buttons.
        SendUseSkill(clickSkillId, pos);
        Transform skillBtn = m_battlePanel.transform.FindChild("skillUseButton");
        skillBtn.gameObject.SetActive(false);
    }
    /// <summary>
    /// 关闭选择目标面板
    /// </summary>
    private void CloseClickUseSkillPanel()
    {
        Transform skillBtn = m_battlePanel.transform.FindChild("skillUseButton");
        skillBtn.gameObject.SetActive(false);
    }

    /// <summary>
    /// 发送执行技能的信息
    /// </summary>
    /// <param name="skillId"></param>
    /// <param name="pos"></param>
    private void SendUseSkill(int skillId, int pos)
    {
        BattleInfo.BattleSkill[] battleSkill = TargetBattleInfo.battleSkillArray;

        BattleInfo.BattleSkill battleSkillInfo = new BattleInfo.BattleSkill();
        for (int i = 0; i < battleSkill.Length; i++)
        {
            if (battleSkill[i].SkillId == skillId)
            {
                battleSkillInfo = battleSkill[i];
                break;
            }
        }
        // isUseFund is 1 while the skill is still cooling, matching the confirmation shown by
        // AffirmUseSkill.
        int isUseFund = 0;
        if (battleSkillInfo.SkillCD > 0)
        {
            isUseFund = 1;
        }
        Battle_Data.BattleSkill_Write battleSkill_Write = ClientSocketData.battle_Data.battleSkill_Write;
        battleSkill_Write.pos = (byte)pos;
        battleSkill_Write.skillId = skillId;
        battleSkill_Write.isUseFund = (byte)isUseFund;
        battleSkill_Write.Send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);
    }

    /// <summary>
    /// 更新global战场的消息
    /// </summary>
    private void UpdateNewBattleInfo()
    {
        // The pool counts and the skill list are replaced outright.
        BattleNewInfo_Read battleNewInfo_Read = ClientSocketData.battle_Data.battleNewInfo_Read;
        TargetBattleInfo.commonStayFans = battleNewInfo_Read.battleNewInfo.commonStayFans;
        TargetBattleInfo.specialStayFansLen = battleNewInfo_Read.battleNewInfo.specialStayFansLen;
        TargetBattleInfo.specialStayFansArray = new BattleInfo.SpecialFans[TargetBattleInfo.specialStayFansLen];

        for (int i = 0; i < TargetBattleInfo.specialStayFansLen; i++)
        {
            TargetBattleInfo.specialStayFansArray[i].type = battleNewInfo_Read.battleNewInfo.specialStayFansArray[i].type;
            TargetBattleInfo.specialStayFansArray[i].num = battleNewInfo_Read.battleNewInfo.specialStayFansArray[i].num;
        }

        TargetBattleInfo.battleSkillLen = battleNewInfo_Read.battleNewInfo.battleSkillLen;
        TargetBattleInfo.battleSkillArray = new BattleInfo.BattleSkill[TargetBattleInfo.battleSkillLen];
        for (int i = 0; i < TargetBattleInfo.battleSkillLen; i++)
        {
            TargetBattleInfo.battleSkillArray[i].SkillId = battleNewInfo_Read.battleNewInfo.battleSkillArray[i].SkillId;
            TargetBattleInfo.battleSkillArray[i].SkillCD = battleNewInfo_Read.battleNewInfo.battleSkillArray[i].SkillCD;
            TargetBattleInfo.battleSkillArray[i].skillLock = battleNewInfo_Read.battleNewInfo.battleSkillArray[i].skillLock;
        }

        // Players are merged by pos into existing entries. A pos not already in the array is
        // skipped; new players arrive through NewPlayerHandle.
        TargetBattleInfo.battlePlayerInfoLen = battleNewInfo_Read.battleNewInfo.battlePlayerInfoLen;
        BattleInfo.BattlePlayerInfo[] battlePlayerInfoArray = TargetBattleInfo.battlePlayerInfoArray;

        for (int i = 0; i < battleNewInfo_Read.battleNewInfo.battlePlayerInfoLen; i++)
        {
            int pos = battleNewInfo_Read.battleNewInfo.battlePlayerInfoArray[i].pos;
            for (int j = 0; j < battlePlayerInfoArray.Length; j++)
            {
                if (battlePlayerInfoArray[j].pos == pos)
                {
                    
                    battlePlayerInfoArray[j].pos = battleNewInfo_Read.battleNewInfo.battlePlayerInfoArray[i].pos;
                    battlePlayerInfoArray[j].commonFans = battleNewInfo_Read.battleNewInfo.battlePlayerInfoArray[i].commonFans;
                    battlePlayerInfoArray[j].specialFansLen = battleNewInfo_Read.battleNewInfo.battlePlayerInfoArray[i].specialFansLen;
                    battlePlayerInfoArray[j].specialFansArray = new BattleInfo.SpecialFans[battlePlayerInfoArray[j].specialFansLen];
                    for (int k = 0; k <battlePlayerInfoArray[j].specialFansLen; k++)
                    {
                        battlePlayerInfoArray[j].specialFansArray[k].type = battleNewInfo_Read.battleNewInfo.battlePlayerInfoArray[i].specialFansArray[k].type;
                        battlePlayerInfoArray[j].specialFansArray[k].num = battleNewInfo_Read.battleNewInfo.battlePlayerInfoArray[i].specialFansArray[k].num;
                    }
                    battlePlayerInfoArray[j].nowGameName = battleNewInfo_Read.battleNewInfo.battlePlayerInfoArray[i].nowGameName;
                    battlePlayerInfoArray[j].nowGameType = battleNewInfo_Read.battleNewInfo.battlePlayerInfoArray[i].nowGameType;
                    battlePlayerInfoArray[j].nowGameTheme = battleNewInfo_Read.battleNewInfo.battlePlayerInfoArray[i].nowGameTheme;
                    battlePlayerInfoArray[j].nowGameGrade = battleNewInfo_Read.battleNewInfo.battlePlayerInfoArray[i].nowGameGrade;
                    battlePlayerInfoArray[j].nowGameSale = battleNewInfo_Read.battleNewInfo.battlePlayerInfoArray[i].nowGameSale;
                    battlePlayerInfoArray[j].maxSale = battleNewInfo_Read.battleNewInfo.battlePlayerInfoArray[i].maxSale;
                    battlePlayerInfoArray[j].makeGameNum = battleNewInfo_Read.battleNewInfo.battlePlayerInfoArray[i].makeGameNum;
                    battlePlayerInfoArray[j].totalAddRes = battleNewInfo_Read.battleNewInfo.battlePlayerInfoArray[i].totalAddRes;
                    battlePlayerInfoArray[j].hot = battleNewInfo_Read.battleNewInfo.battlePlayerInfoArray[i].hot;
                    break;
                }
            }

        }
        TargetBattleInfo.battlePlayerInfoArray = battlePlayerInfoArray;

        // Records are appended, so the list keeps growing. UpdateRecordPanel draws the whole list.
        for (int i = 0; i < battleNewInfo_Read.battleNewInfo.battleRecordInfoLen; i++)
        {
            BattleInfo.BattleRecordInfo battleRecordInfo = new BattleInfo.BattleRecordInfo();
            battleRecordInfo.id = battleNewInfo_Read.battleNewInfo.battleRecordInfoArray[i].id;
            battleRecordInfo.len = battleNewInfo_Read.battleNewInfo.battleRecordInfoArray[i].len;
            battleRecordInfo.info = new string[battleRecordInfo.len];
            for (int j = 0; j < battleRecordInfo.len; j++)
            {
                battleRecordInfo.info[j] = battleNewInfo_Read.battleNewInfo.battleRecordInfoArray[i].info[j];
            }
            TargetBattleInfo.battleRecordInfoArray.Add(battleRecordInfo);
        }

    }
    private void UpdateBattle()
    {

    }
    private void UpdateRecordPanel()
    {
        // Reuses the item named recordItem plus the index, or clones the template. Items sit 81
        // units apart; for example, i = 3 sits at y -243.
        Transform recordList = m_battlePanel.transform.FindChild("Record/Record/list");

        int recordLen = TargetBattleInfo.battleRecordInfoArray.Count;
        GameObject itemO = recordList.FindChild("recordItem").gameObject;
        for (int i = 0; i < recordLen; i++)
        {
            Transform record = recordList.FindChild("recordItem" + i);
            if(record==null)
            {
                 record = Instantiate(itemO).transform;
                record.name = "recordItem" + i;
                record.parent = recordList;
                record.localPosition = new Vector3(0, -81 * i, 0);
                record.localScale = Vector3.one;
            }
            record.gameObject.SetActive(true);
            int index = TargetBattleInfo.battleRecordInfoArray[i].id;
            // A missing cue id is logged, and that item keeps its old text.
            if (!MainScripts.GetDataBase.cues.ContainsKey(index))
            {
                Debug.LogError("找不到这个消息" + index);
                continue;
            }
            string info = MainScripts.GetDataBase.cues[index].m_text;
            info = CommonFunction.StringWithParameter(info, TargetBattleInfo.battleRecordInfoArray[i].info);
            record.FindChild("Label").GetComponent<UILabel>().text = info;
        }
    }
    private void UpdateSkillPanel()
    {
        // Blanks the icon of each slot that holds a skill.
        Transform SkillPanel = m_battlePanel.transform.FindChild("Skill/Skill");

        BattleInfo.BattleSkill[] skillArray = TargetBattleInfo.battleSkillArray;

        for (int i = 0; i < 8; i++)
        {
            Transform skill = SkillPanel.FindChild("skillItem" + i);
            if (i < skillArray.Length)
            {
                skill.FindChild("icon").GetComponent<UISprite>().spriteName = string.Empty;
            }
        }


    }

    private IEnumerator UpdateSkillCd()
    {
        // Counts down locally between server updates. Each second, every SkillCD that is not
        // negative drops by 1 and the slots are redrawn.
        yield return new WaitForSeconds(1);
        BattleInfo.BattleSkill[] battleSkill = TargetBattleInfo.battleSkillArray;
        for (int i = 0; i < battleSkill.Length; i++)
        {
            if (battleSkill[i].SkillCD >= 0)
            {
                battleSkill[i].SkillCD--;
            }
        }
        UpdateSkill();
        // The chain continues while the panel exists.
        if (m_battlePanel != null)
        {
            StartCoroutine("UpdateSkillCd");
        }
    }
    /// <summary>
    /// 获得当前位置对应的标志;
    /// midup:1;
    /// </summary>
    /// <param name="pos"></param>
    /// <returns></returns>
    public int PosToIndex(int pos)
    {
        // Returns the 1-based area for pos, or 0 when pos is not in orderArray; FunsPosToPos
        // treats 0 as the pool.
        int index = 0;
        for (int i = 0; i < orderArray.Length; i++)
        {
            if (orderArray[i] == pos)
            {
                index = i + 1;
                break;
            }
        }
        return index;
    }

    /// <summary>
    /// 关闭战场面板
    /// </summary>
    public void CloseBattlePanel()
    {
        // The window is destroyed only while the panel content exists.
        if (m_battlePanel != null)
        {
            LoadingResourceType.DestoryObject(m_battlePanelObj);
        }
        // Copying the target into the shown state leaves no pending difference for the next
        // opening to animate.
        if (nowBattleInfo!=null)
        {
            nowBattleInfo.CopyVaule(TargetBattleInfo);
        }
        //服务器发送退出消息
        ClientSocketData.battle_Data.battleExit_Write.Send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);
    }

    /// <summary>
    /// 主体战场警告提示UI
    /// </summary>
    public void MainWarning()
    {
        // Shows the warning and hides it 10 seconds after the latest warning. Example: warnings at
        // 0 s and 4 s hide it at about 14 s.
        BattleWaring_Read battleWaring_Read = ClientSocketData.battle_Data.battleWaring_Read;
        Transform mainpanel =MainScripts.GetAnchor.GetComponent<MainViewHandle>().m_mainPane.transform;
        Transform warning= mainpanel.FindChild("Right-Btns/BattleBtn/warning");
        warning.gameObject.SetActive(true);
        // If a countdown is already running, only its value is reset, so a single chain runs.
        if (warningHideTimer > 0)
        {
            warningHideTimer = 10;//刷新
        }
        else
        {
            warningHideTimer = 10;//刷新
            StartCoroutine(WarningHideTimer());
        }
    }
    private IEnumerator WarningHideTimer()
    {
        // One tick per second; the chain restarts itself until the count runs out.
        yield return new WaitForSeconds(1);
        warningHideTimer--;
        if (warningHideTimer <= 0)
        {

            Transform mainpanel = MainScripts.GetAnchor.GetComponent<MainViewHandle>().m_mainPane.transform;
            Transform warning = mainpanel.FindChild("Right-Btns/BattleBtn/warning");
            warning.gameObject.SetActive(false);
        }
        else
        {
            StartCoroutine(WarningHideTimer());
        }
    }

    /// <summary>
    /// UpdateFanResPan
    /// </summary>
    /// <returns></returns>
    public IEnumerator UpdateFanResPan()
    {
        yield return new WaitForSeconds(1);
        // Each one-second tick raises the fill by this amount.
        float panOnce= 0.008333334f;
        nowPan += panOnce;
        // The gauge is looked up lazily, and the chain stops if the main panel is missing.
        if (fansPan==null)
        {
            GameObject mainPanel = MainScripts.GetAnchor.GetComponent<MainViewHandle>().m_mainPane;
            if (mainPanel!=null)
            {
                fansPan = mainPanel.transform.FindChild("Right-Btns/BattleBtn/fansPan");
            }
            else
            {
                yield break;
            }
        }
        fansPan.FindChild("pan").GetComponent<UISprite>().fillAmount =nowPan;
        // Restarted by name so that StopCoroutine("UpdateFanResPan") in UpdateMainFanRes can stop
        // the pending step.
        StartCoroutine("UpdateFanResPan");
    }
    private void SetFansPanInfo(int addFan)
    {
        if (fansPan==null)
        {
            Transform mainPanel = MainScripts.GetAnchor.GetComponent<MainViewHandle>().m_mainPane.transform;
            fansPan = mainPanel.FindChild("Right-Btns/BattleBtn/fansPan");
        }
        // The label shows the gain, and the gauge restarts from 0.
        fansPan.FindChild("info").GetComponent<UILabel>().text = "人气积累:" + addFan + "/2分钟";
        nowPan = 0;
    }
    private void SetnowPan()
    {
        if (fansPan == null)
        {
            Transform mainPanel = MainScripts.GetAnchor.GetComponent<MainViewHandle>().m_mainPane.transform;
            fansPan = mainPanel.FindChild("Right-Btns/BattleBtn/fansPan");
        }
        fansPan.FindChild("pan").GetComponent<UISprite>().fillAmount = nowPan;
    }
    /// <summary>
    /// 修改主界面粉丝属性
    /// </summary>
    /// <returns></returns>
    public IEnumerator UpdateMainFanRes()
    {
        // The first call shows the gauge and restarts its one-second chain.
        Transform mainPanel = MainScripts.GetAnchor.GetComponent<MainViewHandle>().m_mainPane.transform;
        if (!isPlayUpdateFanRes)
        {
            isPlayUpdateFanRes = true;

            fansPan = mainPanel.FindChild("Right-Btns/BattleBtn/fansPan");
            fansPan.gameObject.SetActive(true);
            StopCoroutine("UpdateFanResPan");
            StartCoroutine("UpdateFanResPan");
        }
        // The gain is the difference between the count held by the main view and entry 1 of the
        // latest company resource read. When there is no gain, nothing is shown.
        long oldFan = MainScripts.GetAnchor.GetComponent<MainViewHandle>().companyFans;
        long nowFan = ClientSocketData.companyData.companyResource_Read.companyResource[1];

        long fanAdd = nowFan - oldFan;

        if (fanAdd <= 0)
        {
            yield break;
        }
        // SetnowPan draws a full gauge, then SetFansPanInfo sets nowPan back to 0, so the next
        // UpdateFanResPan tick draws it nearly empty.
        nowPan = 1;
        SetnowPan();
        SetFansPanInfo((int)fanAdd);
        // Clones the fanRes template to show the gain with a plus sign.
        GameObject fanRes = mainPanel.FindChild("Right-Btns/BattleBtn/fanRes").gameObject;
        GameObject fanResItem = Instantiate(fanRes) as GameObject;
        fanResItem.transform.parent = fanRes.transform.parent;
        fanResItem.transform.localPosition = fanRes.transform.localPosition;
        fanResItem.transform.localScale = fanRes.transform.localScale;
        fanResItem.transform.FindChild("num").GetComponent<UILabel>().text = "+" + fanAdd;
        fanResItem.gameObject.SetActive(true);

        ScencShow scencShow =MainScripts.GetScencRoot.GetComponent<ScencShow>();
        Transform target = mainPanel.FindChild("Top-Left-Btns/fans-btn");
        // After 0.3 s the clone flies toward the fans button. After another 1.1 s the main
        // resources are refreshed and the gauge reset.
        yield return new WaitForSeconds(0.3f);
        StartCoroutine(scencShow.PlayCurvePos3(fanResItem, target.gameObject));
        yield return new WaitForSeconds(1.1f);
        MainScripts.GetAnchor.GetComponent<MainViewHandle>().UpdateResourceInfo();
        nowPan = 0;
        SetnowPan();
    }

    #region resultPanel
    private void OpenResultePanel()
    {
        // Opens the result window on its end view.
        Transform result = m_battlePanel.transform.FindChild("battleResult");
        result.gameObject.SetActive(true);
        result.FindChild("endPanel").gameObject.SetActive(true);
        result.FindChild("resultPanel").gameObject.SetActive(false);
    }
    /// <summary>
    /// 显示战斗结果
    /// </summary>
    public void UpdateResultPanel()
    {
        // Returns while the panel is closed.
        if (m_battlePanel == null)
        {
            return;
        }
        BattleQuery_Read battleQuery_Read = ClientSocketData.battle_Data.battleQuery_Read;

        Transform result = m_battlePanel.transform.FindChild("battleResult");
        result.gameObject.SetActive(true);
        result.FindChild("endPanel").gameObject.SetActive(true);
        result.FindChild("resultPanel").gameObject.SetActive(false);
        Transform resultPanel = m_battlePanel.transform.FindChild("battleResult/resultPanel");
        Transform getRewBtn = resultPanel.FindChild("getRew");
        // m_canRew 0 hides the claim button and 1 shows it.
        if (battleQuery_Read.m_canRew == 0)
        {
            getRewBtn.gameObject.SetActive(false);
        }
        else if(battleQuery_Read.m_canRew==1)
        {
            getRewBtn.gameObject.SetActive(true);
        }

        //解析战斗时间
        System.DateTime now= System.DateTime.Now;
        int hours = now.Hour;
        DateTime time;
        // Results are dated today between 20:00 and 23:59 and yesterday otherwise. Example: at
        // 01:00 on the 5th, the title shows the 4th.
        if (hours <= 23 && hours >= 20)
        {
            time = now;
        }
        else
        {
            time=now.AddDays(-1);
        }
        string strResult = time.Month + "月" + time.Day + "日"+"会战结果";
        string endResult = time.Month + "月" + time.Day + "日" + "会战结束";
        result.FindChild("endPanel/title").GetComponent<UILabel>().text = endResult;
        resultPanel.FindChild("title/Label").GetComponent<UILabel>().text = strResult;
        // m_nowNum must be 1 to 5 to index levelStr, and it is also the key into pvpAward.
        resultPanel.FindChild("fans/level").GetComponent<UILabel>().text = levelStr[battleQuery_Read.m_nowNum-1] + "级";
        resultPanel.FindChild("fans/fans").GetComponent<UILabel>().text = battleQuery_Read.m_nowFans + "个";

        BasePvpAwardTemplate pvpAward = MainScripts.GetDataBase.pvpAward[battleQuery_Read.m_nowNum];

        // The local rank is found by company name. It stays 0 when the company is not listed, and
        // then no row's rewards are stored.
        int rank = 0;
        for (int i = 0; i < battleQuery_Read.queryInfo.Length; i++)
        {
            if (battleQuery_Read.queryInfo[i].playerName.Equals(MainScripts.playDataManage.company.companyInfo.m_CompanyName))
            {
                rank = battleQuery_Read.queryInfo[i].rank;
            }
        }
        rewzijin = 0; rewzhuanshi = 0;
        // Up to four rows are shown, as many as len covers. Each row's reward string is parsed
        // into an int[,], and entries [0, 1] and [1, 1] are shown as the two amounts.
        for (int i = 0; i < 4; i++)
        {
            Transform rankTran = resultPanel.FindChild("rank/rank" + i);
            if(battleQuery_Read.len>=i+1)
            {
                rankTran.gameObject.SetActive(true);
                rankTran.FindChild("name").GetComponent<UILabel>().text = battleQuery_Read.queryInfo[i].playerName;
                string rew = string.Empty;
               switch(i)
                {
                    case 0:rew = pvpAward.m_one;break;
                    case 1: rew = pvpAward.m_two; break;
                    case 2: rew = pvpAward.m_three; break;
                    case 3: rew = pvpAward.m_four; break;
                }
                int[,] resource = CommonFunction.StringToIntArray3(rew);

                rankTran.FindChild("rew0/Label").GetComponent<UILabel>().text = CommonFunction.ResourceToStr(resource[0, 1]).ToString();
                rankTran.FindChild("rew1/Label").GetComponent<UILabel>().text = CommonFunction.ResourceToStr(resource[1, 1]).ToString();
                // The local player's row stores its amounts for GetRewHandle.
                if (i+1==rank)
                {
                    rewzijin = resource[0, 1];
                    rewzhuanshi = resource[1, 1];
                }

            }
            else
            {
                rankTran.gameObject.SetActive(false);
            }

        }


        //计算评级
        int grade = TargetBattleInfo.Grade;
        // Grade 1 to 5 picks both the letter and one of five label positions.
        string levelString = levelStr[grade - 1] + "级";

        Transform resultLeve = resultPanel.FindChild("grade/grade");
        resultLeve.FindChild("Label").GetComponent<UILabel>().text = levelString;
        Vector3[] vs= new Vector3[5];
        vs[0] = new Vector3(36.11f, -66.1f,0);
        vs[1] = new Vector3(10.8f, -31.1f, 0);
        vs[2] = new Vector3(-7.2f, 0, 0);
        vs[3] = new Vector3(-35.4f, 28.37f,0);
        vs[4] = new Vector3(-54.2f, 51.4f, 0);
        resultLeve.localPosition = vs[grade - 1];
    }
    /// <summary>
    /// 结果界面处理
    /// </summary>
    private void ShowResult()
    {
        // Switches from the end view to the result view.
        Transform result = m_battlePanel.transform.FindChild("battleResult");
        result.FindChild("endPanel").gameObject.SetActive(false);
        result.FindChild("resultPanel").gameObject.SetActive(true);
    }
    private void CloseResultPanel()
    {

        Transform result = m_battlePanel.transform.FindChild("battleResult");
        result.gameObject.SetActive(false);
    }
    private void SendGetRew()
    {
      
        // Claim request; GetRewHandle handles the response.
        ClientSocketData.battle_Data.battleRew_Write.Send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);
    }
    public void GetRewHandle()
    {
        BattleRew_Read battleRew_Read = ClientSocketData.battle_Data.battleRew_Read;
        // On success, hides the claim button, shows the amounts stored by UpdateResultPanel and
        // reports them to analytics.
        if (battleRew_Read.m_result==0)
        {
            Transform result = m_battlePanel.transform.FindChild("battleResult/resultPanel");
            Transform getRewBtn = result.FindChild("getRew");
            getRewBtn.gameObject.SetActive(false);


            MainScripts.GetAnchor.GetComponent<NewsHandle>().PlayWindWorlds("获得资金" + rewzijin);
            MainScripts.GetAnchor.GetComponent<NewsHandle>().PlayWindWorlds("获得钻石" + rewzhuanshi);
            Umeng.GA.Bonus("1006", 1, (double)rewzijin, Umeng.GA.BonusSource.Source10);
            Umeng.GA.Bonus((double)rewzhuanshi, Umeng.GA.BonusSource.Source7);
        }
    }
    #endregion
}
