/*
 * Plays the suit skills the server reports as active. SendSuitSkill writes the stage into the
 * shared equip-suit request and sends it. SuitSkillEvent takes the first entry of the received
 * list and plays one effect for it, chosen by the entry's fields and by whether the game mode is
 * PvP. Each call handles only one entry, so it has to be started again for the next one. When the
 * list is empty, it calls stopMakeGameTime(false) on CreateGameEventHandle instead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 装备套装技能：每个做游戏阶段结束时请求激活的套装，
/// 服务器返回激活列表后逐个播放，每个播完(StaffSkillHandle.SuitSkillEndHandle)再播下一个，都播完继续做游戏
/// </summary>
public class SuitSkillHandle : MonoBehaviour
{
    /// <summary>
    /// 发送当前阶段的套装激活请求
    /// </summary>
    public void SendSuitSkill(byte stage)
    {
        Equip_Data.EquipSuitActive_Write write = ClientSocketData.equip_Data.equipSuitActive_Write;
        // Only type is set here; every other field of the shared write object keeps whatever value
        // it already holds.
        write.type = stage;
        write.Send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);
    }

    /// <summary>
    /// 播放下一个激活的套装技能：
    /// 有目标员工的是暗送秋波，带属性变化的是校长的鞭策，其余是超级元素增强挑战
    /// </summary>
    public IEnumerator SuitSkillEvent()
    {
        List<Equip_Data.SuitActive> suitActiveList = ClientSocketData.equip_Data.equipSuitActive_Read.suitActiveList;
        if (suitActiveList.Count == 0)
        {
            MainScripts.GetAnchor.GetComponent<CreateGameEventHandle>().stopMakeGameTime(false);
            yield break;
        }
        Equip_Data.SuitActive suitActive = suitActiveList[0];
        // The entry is removed before it plays, so the list holds only entries not yet started;
        // once it is empty, the next call ends the chain.
        suitActiveList.RemoveAt(0);

        StaffSkillHandle staffSkillHandle = MainScripts.GetAnchor.GetComponent<StaffSkillHandle>();
        // Mode 2 from MakeGameType counts as PvP. Every PvP branch is awaited as a coroutine. On
        // the non-PvP side only Skill_Support is awaited; PlayGetAngleBuff and Skill_SuperAdd are
        // plain calls that return at once.
        bool isPvp = CommonFunction.MakeGameType() == 2;
        // Branch order matters: an entry with a non-zero toStaff plays the angle buff even when
        // its len is also positive.
        if (suitActive.toStaff != 0)
        {
            if (isPvp)
            {
                yield return StartCoroutine(staffSkillHandle.PlayGetAngleBuffInPvp(suitActive.startStaff, suitActive.toStaff));
            }
            else
            {
                staffSkillHandle.PlayGetAngleBuff(suitActive.startStaff, suitActive.toStaff);
            }
        }
        else if (suitActive.len > 0)
        {
            if (isPvp)
            {
                yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<PvpSkillHandle>().Skill_SupportInPvp(suitActive));
            }
            else
            {
                yield return StartCoroutine(staffSkillHandle.Skill_Support(suitActive));
            }
        }
        else
        {
            if (isPvp)
            {
                yield return StartCoroutine(staffSkillHandle.Skill_SuperAddInPvp(suitActive));
            }
            else
            {
                staffSkillHandle.Skill_SuperAdd(suitActive);
            }
        }
    }
}
