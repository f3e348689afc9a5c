/*
 * Holds one company's battle state: flags, its own fans and skills, the players taking part, and
 * the battle records. CopyVaule fills this instance from another one. It rebuilds every array and
 * list at the length given by the source's Len fields, copying each element field by field.
 * Because the copy walks the Len counts rather than the array sizes, the counts and the arrays
 * they describe have to agree.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 定义数据结构
/// </summary>
public class BattleInfo
{
    //关闭状态
    public byte OpenState = 0;
    
    /// <summary>
    /// 公司声望
    /// </summary>
    public byte Grade = 0;

    /// <summary>
    /// 本公司是否被师父收养, 1被收养,0不是
    /// </summary>
    public byte special;

    /// <summary>
    /// 本公司是否处于打卡状态
    /// </summary>
    public byte daka;

    /// <summary>
    /// 明星标志，2为空，其他为明星
    /// </summary>
    public byte mingxing;
    /// <summary>
    /// 常量粉丝
    /// </summary>
    public short commonStayFans;              //常量粉丝

    /// <summary>
    /// 本公司留存特殊粉丝的长度
    /// </summary>
    public short specialStayFansLen;

    /// <summary>
    /// 本公司留存特殊粉丝的数组
    /// </summary>
    public SpecialFans[] specialStayFansArray;

    /// <summary>
    /// 本公司技能的长度
    /// </summary>
    public short battleSkillLen;

    /// <summary>
    /// 本公司技能的数组
    /// </summary>
    public BattleSkill[] battleSkillArray;

    /// <summary>
    /// 玩家信息的长度
    /// </summary>
    public short battlePlayerInfoLen;          
    /// <summary>
    /// 玩家信息的数组
    /// </summary>
    public BattlePlayerInfo[] battlePlayerInfoArray;

    /// <summary>
    /// 通告战报的长度
    /// </summary>
    public short battleRecordInfoLen;

    /// <summary>
    /// 通告战报的数组
    /// </summary>
    public List<BattleRecordInfo> battleRecordInfoArray;

    /// <summary>
    /// 玩家信息结构
    /// </summary>
    public struct BattlePlayerInfo
    {
        /// <summary>
        /// 玩家ID
        /// </summary>
        public Int32 playerId;

        /// <summary>
        /// vip状态
        /// 0:不是会员
        /// 1:会员
        /// 2:超级会员
        /// </summary>
        public Byte isVip;

        /// <summary>
        /// 玩家ICON
        /// </summary>
        public Int32 playerIcon;          

        /// <summary>
        /// 玩家名
        /// </summary>
        public string playName;             

        /// <summary>
        /// 位置
        /// </summary>
        public Byte pos;   
        /// <summary>
        /// 常量粉丝
        /// </summary>
        public Int16 commonFans;          

        /// <summary>
        /// 玩家特殊粉丝个数
        /// </summary>
        public Int16 specialFansLen;

        /// <summary>
        /// 玩家特殊粉丝数组
        /// </summary>
        public SpecialFans[] specialFansArray;

        /// <summary>
        /// 历史公司最高收益
        /// </summary>
        public Int32 maxSale;

        /// <summary>
        /// 公司历史作品数量
        /// </summary>
        public Int32 makeGameNum;

        /// <summary>
        /// 最近一款游戏的名字
        /// </summary>
        public string nowGameName;

        /// <summary>
        /// 最近一款游戏的类型
        /// </summary>
        public Int32 nowGameType;

        /// <summary>
        /// 最近一款游戏的主题
        /// </summary>
        public Int32 nowGameTheme;

        /// <summary>
        /// 最近一款游戏的评分
        /// </summary>
        public Int16 nowGameGrade;

        /// <summary>
        /// 最近一款游戏的销售
        /// </summary>
        public Int32 nowGameSale;

        /// <summary>
        /// 最近一款游戏加了多少资源
        /// </summary>
        public Int32 totalAddRes;

        /// <summary>
        /// 最近一款游戏是否火爆了
        /// 1为火爆,0不是火爆
        /// </summary>
        public Byte  hot;
    }

    /// <summary>
    /// 对战记录结构
    /// </summary>
    public struct BattleRecordInfo
    {
        /// <summary>
        /// 复写对战记录ID，统一读取多语言
        /// </summary>
        public Int32 id;

        /// <summary>
        /// 对战信息长度
        /// </summary>
        public Int16 len;

        /// <summary>
        /// 对战信息数组
        /// </summary>
        public string[] info;
    }

    /// <summary>
    /// A value type, so copying an element copies all three fields. A skillLock of 1 means locked;
    /// 0 means unlocked or open.
    /// </summary>
    public struct BattleSkill
    {
        public int SkillId;     //技能ID
        public int SkillCD;     //技能CD
        public byte skillLock;   //技能CD 1有锁未开启 0 无锁或者开启了
    }

    /// <summary>
    /// A value type holding a fan type and its count as two shorts.
    /// </summary>
    public struct SpecialFans
    {
        public Int16 type;           //粉丝类型   
        public Int16 num;         //粉丝数量  
    }

    /// <summary>
    /// Replaces all of this instance's arrays and the record list with new ones, so other code that
    /// keeps the old arrays no longer sees updates through this object. The source must be non-null
    /// and its arrays non-null wherever its Len count is above zero.
    /// </summary>
    public void CopyVaule(BattleInfo battleInfo)
    {
        OpenState = battleInfo.OpenState;
        Grade = battleInfo.Grade;
        special = battleInfo.special;
        daka = battleInfo.daka;
        mingxing = battleInfo.mingxing;
        commonStayFans = battleInfo.commonStayFans;
        specialStayFansLen = battleInfo.specialStayFansLen;
        // The new array size comes from specialStayFansLen, not from the source array's Length. A
        // source with specialStayFansLen 3 but only two elements throws IndexOutOfRangeException
        // on the third pass. A negative count makes the array allocation throw OverflowException.
        specialStayFansArray = new SpecialFans[specialStayFansLen];
        for (int i = 0; i < specialStayFansLen; i++)
        {
            // The elements of an array of structs are assigned in place through the index, so this
            // copies into the new array itself.
            specialStayFansArray[i].num = battleInfo.specialStayFansArray[i].num;
            specialStayFansArray[i].type = battleInfo.specialStayFansArray[i].type;
        }
        battleSkillLen = battleInfo.battleSkillLen;
        Debug.Log("battleSkillLen" + battleSkillLen);
        // Sized by battleSkillLen alone; each skill's id, CD and lock flag are copied one by one.
        battleSkillArray = new BattleSkill[battleSkillLen];
        for (int i = 0; i < battleSkillLen; i++)
        {
            battleSkillArray[i].SkillCD = battleInfo.battleSkillArray[i].SkillCD;
            battleSkillArray[i].SkillId = battleInfo.battleSkillArray[i].SkillId;
            battleSkillArray[i].skillLock = battleInfo.battleSkillArray[i].skillLock;
        }
        battlePlayerInfoLen = battleInfo.battlePlayerInfoLen;
        // Each player struct is copied field by field. Strings such as playName are shared
        // references, which is harmless because strings cannot change.
        battlePlayerInfoArray = new BattlePlayerInfo[battlePlayerInfoLen];
        for (int i = 0; i < battlePlayerInfoLen; i++)
        {
            battlePlayerInfoArray[i].playerId = battleInfo.battlePlayerInfoArray[i].playerId;
            battlePlayerInfoArray[i].playerIcon = battleInfo.battlePlayerInfoArray[i].playerIcon;
            battlePlayerInfoArray[i].playName = battleInfo.battlePlayerInfoArray[i].playName;
            battlePlayerInfoArray[i].isVip = battleInfo.battlePlayerInfoArray[i].isVip;
            battlePlayerInfoArray[i].pos = battleInfo.battlePlayerInfoArray[i].pos;
            battlePlayerInfoArray[i].commonFans = battleInfo.battlePlayerInfoArray[i].commonFans;
            battlePlayerInfoArray[i].specialFansLen = battleInfo.battlePlayerInfoArray[i].specialFansLen;
            // Each player gets its own new fan array sized by that player's specialFansLen, so
            // changing a copied fan entry does not reach the source.
            battlePlayerInfoArray[i].specialFansArray = new SpecialFans[battleInfo.battlePlayerInfoArray[i].specialFansLen];
            for (int j = 0; j < battlePlayerInfoArray[i].specialFansLen; j++)
            {
                battlePlayerInfoArray[i].specialFansArray[j].type = battleInfo.battlePlayerInfoArray[i].specialFansArray[j].type;
                battlePlayerInfoArray[i].specialFansArray[j].num = battleInfo.battlePlayerInfoArray[i].specialFansArray[j].num;
            }
            battlePlayerInfoArray[i].maxSale = battleInfo.battlePlayerInfoArray[i].maxSale;
            battlePlayerInfoArray[i].makeGameNum = battleInfo.battlePlayerInfoArray[i].makeGameNum;
            battlePlayerInfoArray[i].nowGameName = battleInfo.battlePlayerInfoArray[i].nowGameName;
            battlePlayerInfoArray[i].nowGameType = battleInfo.battlePlayerInfoArray[i].nowGameType;
            battlePlayerInfoArray[i].nowGameTheme = battleInfo.battlePlayerInfoArray[i].nowGameTheme;
            battlePlayerInfoArray[i].nowGameGrade = battleInfo.battlePlayerInfoArray[i].nowGameGrade;
            battlePlayerInfoArray[i].nowGameSale = battleInfo.battlePlayerInfoArray[i].nowGameSale;
            battlePlayerInfoArray[i].totalAddRes = battleInfo.battlePlayerInfoArray[i].totalAddRes;
            battlePlayerInfoArray[i].hot = battleInfo.battlePlayerInfoArray[i].hot;
        }
        battleRecordInfoLen = battleInfo.battleRecordInfoLen;
        // A List of structs returns a copy from its indexer, so each record is built in a local
        // and then added instead of being written field by field like the arrays above.
        battleRecordInfoArray = new List<BattleRecordInfo>();

        for (int i = 0; i < battleRecordInfoLen; i++)
        {
            BattleRecordInfo info = new BattleRecordInfo();
            info.id = battleInfo.battleRecordInfoArray[i].id;
            info.len = battleInfo.battleRecordInfoArray[i].len;
            // The string array is sized by the record's len and filled one by one, so the copy
            // does not share an array with the source. A source info array shorter than len
            // throws.
            info.info = new string[info.len];
            for (int j = 0; j < info.len; j++)
            {
                info.info[j] = battleInfo.battleRecordInfoArray[i].info[j];
            }
            battleRecordInfoArray.Add(info);
        }
        
    }
}
