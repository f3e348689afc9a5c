/*
 * Holds one request writer and one response reader for each message in a family that the writers
 * tag with main command 26, and routes incoming payloads to the right reader. ReceiveBattleData
 * takes a sub-command, picks the matching reader, and that reader parses fields in a fixed order
 * from the game connection's shared readCache into its own public fields. The writers build a
 * frame with BeginWrite/EndWrite, using a length from SocketFunction.GetLenght, then send the
 * cache buffer asynchronously. Six of them send only when ClientSocketData.CanSendMessage allows
 * it. Every instance is created once here and reused, so each Read overwrites the previous result
 * and callers read the fields after dispatch.
 */
using UnityEngine;

public class Battle_Data
{

    /// <summary>
    /// One instance per message, shared for the life of this object; writers keep field values set
    /// by callers between sends, and readers keep the last parsed message until the next one of the
    /// same sub-command arrives.
    /// </summary>
    public BattleOpen_Read battleOpen_Read = new BattleOpen_Read();
    public BattleOpen_Write battleOpen_Write = new BattleOpen_Write();
    public BattleSkill_Write battleSkill_Write = new BattleSkill_Write();
    public BattleSkill_Read battleSkill_Read = new BattleSkill_Read();
    public BattleNewInfo_Read battleNewInfo_Read = new BattleNewInfo_Read();
    public BattleNewInfo_Write battleNewInfo_Write = new BattleNewInfo_Write();
    public BattleNews_Read battleNews_Read = new BattleNews_Read();
    public BattleNews_Write battleNews_Write = new BattleNews_Write();
    public BattleGetRew_Read battleGetRew_Read = new BattleGetRew_Read();
    public BattleGetRew_Write battleGetRew_Write = new BattleGetRew_Write();
    public BattleQuery_Read battleQuery_Read = new BattleQuery_Read();
    public BattleQuery_Write battleQuery_Write = new BattleQuery_Write();
    public BattleRew_Read battleRew_Read = new BattleRew_Read();
    public BattleRew_Write battleRew_Write = new BattleRew_Write();
    public BattleUpdateFuns_Read battleUpdateFuns_Read = new BattleUpdateFuns_Read();
    public BattleUpdateFuns_Write battleUpdateFuns_Write = new BattleUpdateFuns_Write();
    public BattleExit_Read battleExit_Read = new BattleExit_Read();
    public BattleExit_Write battleExit_Write = new BattleExit_Write();
    public BattleNewPlayer_Read battleNewPlayer_Read = new BattleNewPlayer_Read();
    public BattleWaring_Read battleWaring_Read = new BattleWaring_Read();
    public BattleFanChange_Read battleFanChange_Read = new BattleFanChange_Read();
    /// <summary>
    /// nCmd is the sub-command of an incoming message. Cases 0 to 8 use the same numbers the
    /// writers below pass to BeginWrite (Open 0, Skill 1, NewInfo 2, News 3, GetRew 4, Query 5, Rew
    /// 6, UpdateFuns 7, Exit 8). Cases 9 to 11 have no writer here, so those readers only handle
    /// messages the client did not request. An nCmd outside 0 to 11 matches no case, and nothing is
    /// read.
    /// </summary>
    public void ReceiveBattleData(int nCmd)
    {
        switch (nCmd)
        {
            case 0:
                // All readers parse from the same readCache, so each one must read exactly the
                // fields of its message, in order; reading one field too many or too few shifts
                // every later value.
                battleOpen_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;

            case 1:
                battleSkill_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case 2:
                battleNewInfo_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case 3:
                battleNews_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case 4:
                battleGetRew_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case 5:
                battleQuery_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case 6:
                battleRew_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case 7:
                battleUpdateFuns_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case 8:
                battleExit_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case 9:
                battleNewPlayer_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case 10:
                battleWaring_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case 11:
                battleFanChange_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;

        }

    }
    /// <summary>
    /// 打开战斗界面
    /// </summary>
    public class BattleOpen_Write : WriteMessage
    {
        public void Send(Write_Cache cache) 
        {
             
            // All four counts are zero because this request carries no payload, only the header
            // that BeginWrite writes.
            int nLenth = SocketFunction.GetLenght(0, 0, 0, 0);
            // 26 is the message family and 0 the sub-command; case 0 of ReceiveBattleData is the
            // one that parses BattleOpen_Read.
            cache.BeginWrite(nLenth, 26, 0);
            cache.EndWrite(nLenth);
            // Unlike most writers in this file, this send does not check
            // ClientSocketData.CanSendMessage first, so it goes out whenever it is called.
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);

        }


    }
    /// <summary>
    /// Parses the full battle snapshot: five header bytes, then the shared fan pool, the skill
    /// list, the per-player list and the record list, each list prefixed by a short count.
    /// </summary>
    public class BattleOpen_Read : ReadMessage
    {
        public BattleInfo battleInfo;
        public void Read(Read_Cache cache) 
        {
            // A fresh BattleInfo is created on every Read, so any earlier reference to battleInfo
            // still points at the old snapshot and does not see the new values.
            battleInfo = new BattleInfo();
            Debug.Log("aaaa"+ cache.m_Buffer.Length);
            // The five single-byte fields are read first and in this order; moving any of them
            // changes how every following byte is interpreted.
            battleInfo.OpenState = cache.ReadByte();
            Debug.Log("battleInfo.OpenState" + battleInfo.OpenState);
            battleInfo.Grade = cache.ReadByte();
            Debug.Log("battleInfo.Grade" + battleInfo.Grade);
            battleInfo.special = cache.ReadByte();
            Debug.Log("battleInfo.special" + battleInfo.special);
            battleInfo.daka = cache.ReadByte();
            
            Debug.Log("battleInfo.daka" + battleInfo.daka);
            battleInfo.mingxing = cache.ReadByte();
            Debug.Log("battleInfo.mingxing" + battleInfo.mingxing);
            battleInfo.commonStayFans = cache.ReadShort();
            Debug.Log("battleInfo.commonStayFans" + battleInfo.commonStayFans);
            battleInfo.specialStayFansLen = cache.ReadShort();
            Debug.Log("battleInfo.specialStayFansLen" + battleInfo.specialStayFansLen);
            // The array is sized from the count just read. A count of 0 gives an empty array and
            // the loop is skipped, while a negative short would make the array allocation throw
            // before anything else is parsed.
            battleInfo.specialStayFansArray = new BattleInfo.SpecialFans[battleInfo.specialStayFansLen];
            for (int i = 0; i < battleInfo.specialStayFansLen; i++)
            {
                // Each fan entry is two shorts, type then num, so the pool uses 4 bytes per entry
                // after its count.
                battleInfo.specialStayFansArray[i].type = cache.ReadShort();
                Debug.Log("battleInfo.specialStayFansArray.type" + battleInfo.specialStayFansArray[i].type);
                battleInfo.specialStayFansArray[i].num = cache.ReadShort();
                Debug.Log("battleInfo.specialStayFansArray.num" + battleInfo.specialStayFansArray[i].num);
            }
            battleInfo.battleSkillLen = cache.ReadShort();
            Debug.Log("battleInfo.battleSkillLen" + battleInfo.battleSkillLen);
            battleInfo.battleSkillArray = new BattleInfo.BattleSkill[battleInfo.battleSkillLen];
            for (int i = 0; i < battleInfo.battleSkillLen; i++)
            {
                // Each skill entry is an int id, an int cooldown and a byte lock flag, 9 bytes in
                // all, read in that order.
                battleInfo.battleSkillArray[i].SkillId = cache.ReadInt();
                battleInfo.battleSkillArray[i].SkillCD = cache.ReadInt();
                Debug.Log(" battleInfo.battleSkillArray[i].SkillCD" + battleInfo.battleSkillArray[i].SkillCD);
                battleInfo.battleSkillArray[i].skillLock = cache.ReadByte();
                Debug.Log(" battleInfo.battleSkillArray[i].skillLock" + battleInfo.battleSkillArray[i].skillLock);
            }
            {
                // A bubble sort puts the skills in ascending SkillId order whatever order the
                // server sent. For ids 30, 10, 20, the first pass swaps to 10, 30, 20 and then to
                // 10, 20, 30, and the later passes change nothing. Because the comparison is
                // strict, equal ids keep their received order, and an empty array skips the loops.
                BattleInfo.BattleSkill temp;
                for (int i = battleInfo.battleSkillArray.Length; i > 0; i--)
                {
                    for (int j = 0; j < i - 1; j++)
                    {
                        if (battleInfo.battleSkillArray[j].SkillId > battleInfo.battleSkillArray[j + 1].SkillId)
                        {
                            temp = battleInfo.battleSkillArray[j];
                            battleInfo.battleSkillArray[j] = battleInfo.battleSkillArray[j + 1];
                            battleInfo.battleSkillArray[j + 1] = temp;
                        }
                    }

                }
            }
            // The player list follows the skill list directly in the stream, so it can only be
            // parsed after all skill entries have been read.
            battleInfo.battlePlayerInfoLen = cache.ReadShort();
            Debug.Log("battleInfo.battlePlayerInfoLen" + battleInfo.battlePlayerInfoLen);
            battleInfo.battlePlayerInfoArray = new BattleInfo.BattlePlayerInfo[battleInfo.battlePlayerInfoLen];
            for (int i = 0; i < battleInfo.battlePlayerInfoLen; i++)
            {
                // Per-player order is id, VIP byte, icon, name, pos, common fans, special fan
                // list, and then the game and sales fields; BattleNewInfo_Read reads the same
                // entry from pos onward.
                battleInfo.battlePlayerInfoArray[i].playerId = cache.ReadInt();
                battleInfo.battlePlayerInfoArray[i].isVip = cache.ReadByte();
                Debug.LogError("battleInfo.battlePlayerInfoArray[i].isVip" + battleInfo.battlePlayerInfoArray[i].isVip);
                battleInfo.battlePlayerInfoArray[i].playerIcon = cache.ReadInt();
                battleInfo.battlePlayerInfoArray[i].playName = cache.ReadString();
                Debug.LogError("playName" + battleInfo.battlePlayerInfoArray[i].playName);
                battleInfo.battlePlayerInfoArray[i].pos = cache.ReadByte();
                Debug.Log("pos" + battleInfo.battlePlayerInfoArray[i].pos);
                battleInfo.battlePlayerInfoArray[i].commonFans = cache.ReadShort();
                Debug.Log("commonFans" + battleInfo.battlePlayerInfoArray[i].commonFans); 
                battleInfo.battlePlayerInfoArray[i].specialFansLen = cache.ReadShort();
                Debug.Log("specialFansLen" + battleInfo.battlePlayerInfoArray[i].specialFansLen); 
                // Each player has its own special fan array, sized by that player's count and laid
                // out like the shared pool: a short type and a short num per entry.
                battleInfo.battlePlayerInfoArray[i].specialFansArray = new BattleInfo.SpecialFans[battleInfo.battlePlayerInfoArray[i].specialFansLen];

                for (int j = 0; j < battleInfo.battlePlayerInfoArray[i].specialFansLen; j++)
                {
                    battleInfo.battlePlayerInfoArray[i].specialFansArray[j].type = cache.ReadShort();
                    Debug.Log(".type" + battleInfo.battlePlayerInfoArray[i].specialFansArray[j].type);
                    battleInfo.battlePlayerInfoArray[i].specialFansArray[j].num = cache.ReadShort();
                    Debug.Log(".num" + battleInfo.battlePlayerInfoArray[i].specialFansArray[j].num);
                }
                battleInfo.battlePlayerInfoArray[i].maxSale = cache.ReadInt();
                battleInfo.battlePlayerInfoArray[i].makeGameNum = cache.ReadInt();
                // The name string is read by the cache's ReadString, so the bytes it uses depend
                // on that method's length encoding and are not fixed here.
                battleInfo.battlePlayerInfoArray[i].nowGameName = cache.ReadString();
                battleInfo.battlePlayerInfoArray[i].nowGameType = cache.ReadInt();
                battleInfo.battlePlayerInfoArray[i].nowGameTheme = cache.ReadInt();
                battleInfo.battlePlayerInfoArray[i].nowGameGrade = cache.ReadShort();
                battleInfo.battlePlayerInfoArray[i].nowGameSale = cache.ReadInt();
                battleInfo.battlePlayerInfoArray[i].totalAddRes = cache.ReadInt();
                Debug.Log("battleInfo.battlePlayerInfoArray[i].totalAddRes" + battleInfo.battlePlayerInfoArray[i].totalAddRes);
                battleInfo.battlePlayerInfoArray[i].hot = cache.ReadByte();

                Debug.LogError("hot"+battleInfo.battlePlayerInfoArray[i].hot);
                Debug.Log("77");
            }
            {

                BattleInfo.BattlePlayerInfo temp;
                // The players are sorted ascending by pos with the same bubble sort, so the array
                // index follows seat order rather than arrival order. For pos 3, 1, 2 the result
                // is 1, 2, 3. Gaps are not filled: pos 0 and 2 end up at indices 0 and 1.
                for (int i = battleInfo.battlePlayerInfoArray.Length; i > 0; i--)
                {
                    for (int j = 0; j < i - 1; j++)
                    {
                        if (battleInfo.battlePlayerInfoArray[j].pos > battleInfo.battlePlayerInfoArray[j + 1].pos)
                        {
                            temp = battleInfo.battlePlayerInfoArray[j];
                            battleInfo.battlePlayerInfoArray[j] = battleInfo.battlePlayerInfoArray[j + 1];
                            battleInfo.battlePlayerInfoArray[j + 1] = temp;
                        }
                    }

                }
            }
            // Unlike the other lists, records are collected in a List. Each record is an int id, a
            // short string count and that many strings, and records are not sorted.
            battleInfo.battleRecordInfoLen = cache.ReadShort();
            Debug.Log("battleInfo.battleRecordInfoLen" + battleInfo.battleRecordInfoLen);
            battleInfo.battleRecordInfoArray = new System.Collections.Generic.List<BattleInfo.BattleRecordInfo>();
            for (int i = 0; i < battleInfo.battleRecordInfoLen; i++)
            {
                BattleInfo.BattleRecordInfo info;
                info = new BattleInfo.BattleRecordInfo();
                info.id = cache.ReadInt();
                info.len = cache.ReadShort();
                // A record with len 0 gets an empty string array and reads no strings.
                info.info = new string[info.len];
                for (int j = 0; j < info.len; j++)
                {
                    info.info[j] = cache.ReadString();
                }
                battleInfo.battleRecordInfoArray.Add(info);
            }
            Debug.Log("===========================================end");
        }


    }
    /// <summary>
    /// 使用技能
    /// </summary>
    public class BattleSkill_Write : WriteMessage
    {
        public int skillId;
        public byte pos;
        public byte isUseFund;
        /// <summary>
        /// The caller sets skillId, pos and isUseFund before calling Send. The values stay on the
        /// shared instance, so any field that is not reset is sent again with its old value on the
        /// next call.
        /// </summary>
        public void Send(Write_Cache cache) 
        {
            // The counts correspond to the payload written below, which is two bytes and one int.
            // If a field is added or removed, these arguments have to change so the length in the
            // header still matches what is written.
            int nLenth = SocketFunction.GetLenght(2, 0,1,0);
            // Sub-command 1 is the same number ReceiveBattleData uses for BattleSkill_Read, which
            // parses the result of this request.
            cache.BeginWrite(nLenth, 26, 1);
            cache.WriteInt(skillId);
            cache.WriteByte(pos);
            cache.WriteByte(isUseFund);
            Debug.Log("skillId" + skillId);
            Debug.Log("isUseFund" + isUseFund);
            cache.EndWrite(nLenth);
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }


    }
    public class BattleSkill_Read : ReadMessage
    {
        public byte m_result;
        public int m_Skill;
        public int m_SkillCd;
        public void Read(Read_Cache cache) 
        {
            // The reply is a result byte, then a skill id and its cooldown as ints, 9 bytes in
            // all.
            m_result = cache.ReadByte();
            Debug.Log("m_result"+m_result);
            m_Skill = cache.ReadInt();
            Debug.Log("m_skill" + m_Skill);
            m_SkillCd = cache.ReadInt();
            Debug.Log("m_SkillCd" + m_SkillCd);


        }

    }
    /// <summary>
    /// 更新数据
    /// </summary>
    public class BattleNewInfo_Write : WriteMessage
    {
        /// <summary>
        /// A refresh request with no payload. If CanSendMessage rejects Treaty(26, 2), the frame is
        /// still built in the cache but is not sent.
        /// </summary>
        public void Send(Write_Cache cache) 
        {
            int nLenth = SocketFunction.GetLenght(0, 0, 0, 0);
            cache.BeginWrite(nLenth, 26, 2);
            cache.EndWrite(nLenth);
            if (ClientSocketData.CanSendMessage(new Treaty(26, 2)))
            {
                ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
            }
        }


    }
    /// <summary>
    /// Parses the same layout as BattleOpen_Read from commonStayFans onward. It lacks the five
    /// leading bytes and, for each player, the id, VIP flag, icon and name, so those fields keep
    /// their default values in battleNewInfo.
    /// </summary>
    public class BattleNewInfo_Read : ReadMessage
    {
        public BattleInfo battleNewInfo;
        public int newRecordId;
        public short newRecordStrLen;
        public string[] newRecordStr;
        public void Read(Read_Cache cache) 
        {
            // As in BattleOpen_Read, every update replaces battleNewInfo with a new object instead
            // of changing the previous one.
            battleNewInfo = new BattleInfo();
            battleNewInfo.commonStayFans = cache.ReadShort();
            Debug.Log("  battleNewInfo.commonStayFans" + battleNewInfo.commonStayFans);
            battleNewInfo.specialStayFansLen = cache.ReadShort();
            battleNewInfo.specialStayFansArray = new BattleInfo.SpecialFans[battleNewInfo.specialStayFansLen];
            for (int i = 0; i < battleNewInfo.specialStayFansLen; i++)
            {
                battleNewInfo.specialStayFansArray[i].type = cache.ReadShort();
                battleNewInfo.specialStayFansArray[i].num = cache.ReadShort();
                Debug.Log("battleNewInfo.specialStayFansArray[i].num" + battleNewInfo.specialStayFansArray[i].num);
            }
            battleNewInfo.battleSkillLen = cache.ReadShort();
            Debug.Log("battleSkillLen" + battleNewInfo.battleSkillLen);
            battleNewInfo.battleSkillArray = new BattleInfo.BattleSkill[battleNewInfo.battleSkillLen];
            for (int i = 0; i < battleNewInfo.battleSkillLen; i++)
            {
                battleNewInfo.battleSkillArray[i].SkillId = cache.ReadInt();
                battleNewInfo.battleSkillArray[i].SkillCD = cache.ReadInt();
                Debug.Log("CD" + battleNewInfo.battleSkillArray[i].SkillCD);
                battleNewInfo.battleSkillArray[i].skillLock = cache.ReadByte();
            }
            {
                BattleInfo.BattleSkill temp;
                // Same ascending SkillId bubble sort as BattleOpen_Read, so skill indices agree
                // between the open snapshot and updates that carry the same skill ids.
                for (int i = battleNewInfo.battleSkillArray.Length; i > 0; i--)
                {
                    for (int j = 0; j < i - 1; j++)
                    {

                        if (battleNewInfo.battleSkillArray[j].SkillId > battleNewInfo.battleSkillArray[j + 1].SkillId)
                        {
                            temp = battleNewInfo.battleSkillArray[j];
                            battleNewInfo.battleSkillArray[j] = battleNewInfo.battleSkillArray[j + 1];
                            battleNewInfo.battleSkillArray[j + 1] = temp;
                        }
                    }

                }
            }
            battleNewInfo.battlePlayerInfoLen = cache.ReadShort();
            Debug.Log("battlePlayerInfoLen" + battleNewInfo.battlePlayerInfoLen);
            battleNewInfo.battlePlayerInfoArray = new BattleInfo.BattlePlayerInfo[battleNewInfo.battlePlayerInfoLen];
            for (int i = 0; i < battleNewInfo.battlePlayerInfoLen; i++)
            {

                // Here a player entry begins with pos, because the id, VIP, icon and name fields
                // of the open snapshot are not sent in this message.
                battleNewInfo.battlePlayerInfoArray[i].pos = cache.ReadByte();
                Debug.Log("pos" + battleNewInfo.battlePlayerInfoArray[i].pos); ;
                battleNewInfo.battlePlayerInfoArray[i].commonFans = cache.ReadShort();
                Debug.Log("commonFans" + battleNewInfo.battlePlayerInfoArray[i].commonFans); ;
                battleNewInfo.battlePlayerInfoArray[i].specialFansLen = cache.ReadShort();
                Debug.Log("battleNewInfo.battlePlayerInfoArray[i].specialFansArray[j].specialFansLen" + battleNewInfo.battlePlayerInfoArray[i].specialFansLen); ;
                battleNewInfo.battlePlayerInfoArray[i].specialFansArray = new BattleInfo.SpecialFans[battleNewInfo.battlePlayerInfoArray[i].specialFansLen];

                for (int j = 0; j < battleNewInfo.battlePlayerInfoArray[i].specialFansLen; j++)
                {
                    battleNewInfo.battlePlayerInfoArray[i].specialFansArray[j].type = cache.ReadShort();
                    Debug.Log("battleNewInfo.battlePlayerInfoArray[i].specialFansArray[j].type" + battleNewInfo.battlePlayerInfoArray[i].specialFansArray[j].type); ;
                    battleNewInfo.battlePlayerInfoArray[i].specialFansArray[j].num = cache.ReadShort();
                    Debug.Log("battleNewInfo.battlePlayerInfoArray[i].specialFansArray[j].num" + battleNewInfo.battlePlayerInfoArray[i].specialFansArray[j].num); ;
                }
                battleNewInfo.battlePlayerInfoArray[i].maxSale = cache.ReadInt();
                battleNewInfo.battlePlayerInfoArray[i].makeGameNum = cache.ReadInt();
                battleNewInfo.battlePlayerInfoArray[i].nowGameName = cache.ReadString();
                battleNewInfo.battlePlayerInfoArray[i].nowGameType = cache.ReadInt();
                battleNewInfo.battlePlayerInfoArray[i].nowGameTheme = cache.ReadInt();
                battleNewInfo.battlePlayerInfoArray[i].nowGameGrade = cache.ReadShort();
                battleNewInfo.battlePlayerInfoArray[i].nowGameSale = cache.ReadInt();
                battleNewInfo.battlePlayerInfoArray[i].totalAddRes = cache.ReadInt();
                battleNewInfo.battlePlayerInfoArray[i].hot = cache.ReadByte();
                Debug.LogError(" battleNewInfo.battlePlayerInfoArray[i].hot" + battleNewInfo.battlePlayerInfoArray[i].hot); ;
            }
            {

                BattleInfo.BattlePlayerInfo temp;
                // This uses the same pos ordering as BattleOpen_Read, so when both arrays hold the
                // same set of positions, the entries can be matched by index.
                for (int i = battleNewInfo.battlePlayerInfoArray.Length; i > 0; i--)
                {
                    for (int j = 0; j < i - 1; j++)
                    {
                        if (battleNewInfo.battlePlayerInfoArray[j].pos > battleNewInfo.battlePlayerInfoArray[j + 1].pos)
                        {
                            temp = battleNewInfo.battlePlayerInfoArray[j];
                            battleNewInfo.battlePlayerInfoArray[j] = battleNewInfo.battlePlayerInfoArray[j + 1];
                            battleNewInfo.battlePlayerInfoArray[j + 1] = temp;
                        }
                    }

                }
            }
            battleNewInfo.battleRecordInfoLen = cache.ReadShort();
            Debug.Log("battleRecordInfoLen" + battleNewInfo.battleRecordInfoLen); ;
            battleNewInfo.battleRecordInfoArray = new System.Collections.Generic.List<BattleInfo.BattleRecordInfo>();
            // Records are parsed exactly as in BattleOpen_Read: an int id, a short count, then
            // that many strings.
            for (int i = 0; i < battleNewInfo.battleRecordInfoLen; i++)
            {
                BattleInfo.BattleRecordInfo info;
                info = new BattleInfo.BattleRecordInfo();
                info.id = cache.ReadInt();
                info.len = cache.ReadShort();
                info.info = new string[info.len];
                for (int j = 0; j < info.len; j++)
                {
                    info.info[j] = cache.ReadString();
                }
                battleNewInfo.battleRecordInfoArray.Add(info);
            }
            Debug.Log("========end");
        }

    }
    /// <summary>
    /// 得到新消息
    /// </summary>
    public class BattleNews_Write
    {
        /// <summary>
        /// Sub-command 3 with no payload, sent only if CanSendMessage allows Treaty(26, 3).
        /// </summary>
        public void Send(Write_Cache cache) 
        {
            int nLenth = SocketFunction.GetLenght(0, 0, 0, 0);
            cache.BeginWrite(nLenth, 26, 3);
            cache.EndWrite(nLenth);
            if (ClientSocketData.CanSendMessage(new Treaty(26, 3)))
            {
                ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
            }
        }
    }
    public class BattleNews_Read
    {
        public byte state;
        /// <summary>
        /// Starts at -1 and is later filled from a byte, so it is 0 to 255 once any message has
        /// been read. A value of -1 therefore means no message of this kind has arrived yet.
        /// </summary>
        public int  m_type  = -1;
        public byte m_pos ;    
        public void Read(Read_Cache cache) 
        {
            // The wire order is type, state, pos, which differs from the order in which the fields
            // are declared above.
            m_type = cache.ReadByte();
            Debug.Log("m_type"+m_type);
            state = cache.ReadByte();
            Debug.Log("state" + state);
            m_pos = cache.ReadByte();
            Debug.Log("m_pos" + m_pos);

        }

    }
    /// <summary>
    /// 领取奖励
    /// </summary>
    public class BattleGetRew_Write
    {
        public byte type;
        /// <summary>
        /// The single byte type is the whole payload, which is why GetLenght receives 1 as its
        /// first count here.
        /// </summary>
        public void Send(Write_Cache cache) 
        {

            Debug.Log("type" + type);
            int nLenth = SocketFunction.GetLenght(1, 0,0,0);
            cache.BeginWrite(nLenth, 26, 4);
            cache.WriteByte(type);
            cache.EndWrite(nLenth);
            // Sub-command 4 has to be allowed by CanSendMessage before the frame is sent;
            // otherwise the call does nothing visible beyond filling the cache.
            if (ClientSocketData.CanSendMessage(new Treaty(26, 4)))
            {
                ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
            }
        }


    }
    public class BattleGetRew_Read
    {
        public byte m_result;
        public byte type;
        public void Read(Read_Cache cache) 
        {
            // The reply is two bytes, a result and then a type, and both must be read to use up
            // the message, even though only the result is logged.
            m_result = cache.ReadByte();
            type = cache.ReadByte();
            Debug.Log("m_result"+m_result);


        }

    }
    /// <summary>
    /// 的到排名列表
    /// </summary>
    public class BattleQuery_Write
    {
        /// <summary>
        /// Requests the rank list under sub-command 5 with no payload, gated like the other refresh
        /// requests.
        /// </summary>
        public void Send(Write_Cache cache) 
        {
            int nLenth = SocketFunction.GetLenght(0, 0, 0, 0);
            cache.BeginWrite(nLenth, 26, 5);
            cache.EndWrite(nLenth);
            if (ClientSocketData.CanSendMessage(new Treaty(26, 5)))
            {
                ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
            }
        }


    }
    public class BattleQuery_Read
    {
        /// <summary>
        /// One rank entry: a byte rank followed by the player's name string.
        /// </summary>
        public struct QueryInfo
        {
            public byte rank;
            public string playerName;
        }
        public byte m_nowNum;
        public byte m_canRew;
        public int m_nowFans;
        public QueryInfo[] queryInfo;
        public short len;

        public void Read(Read_Cache cache) 
        {
            // The fixed header is a byte, a byte and an int, read before the short count that
            // sizes queryInfo.
            m_nowNum = cache.ReadByte();
            Debug.Log("m_nowNum"+m_nowNum);
            m_canRew = cache.ReadByte();
            Debug.Log("m_canRew"+m_canRew);
            m_nowFans = cache.ReadInt();
            Debug.Log("m_nowFuns"+m_nowFans);
            len = cache.ReadShort();
            Debug.Log("len"+len);
            queryInfo = new QueryInfo[len];
            for (int i = 0; i < len; i++)
            {
                queryInfo[i].rank = cache.ReadByte();
                Debug.Log("queryInfo[i].rank"+queryInfo[i].rank);
                queryInfo[i].playerName = cache.ReadString();
                Debug.Log("queryInfo[i].playerName"+queryInfo[i].playerName);
            }
            {
                // The entries are sorted ascending by rank. Ranks 2, 1, 3 become 1, 2, 3, and
                // equal ranks keep the order the server sent.
                QueryInfo temp;
                for (int i = queryInfo.Length; i > 0; i--)
                {
                    for (int j = 0; j < i - 1; j++)
                    {

                        if (queryInfo[j].rank > queryInfo[j + 1].rank)
                        {
                            temp = queryInfo[j];
                            queryInfo[j] = queryInfo[j + 1];
                            queryInfo[j + 1] = temp;
                        }
                    }

                }
            }


        }

    }
    /// <summary>
    /// 开奖
    /// </summary>
    public class BattleRew_Write
    {
        public byte type;
        /// <summary>
        /// Sends sub-command 6 with an empty payload, so the length passed to GetLenght has zero
        /// counts.
        /// </summary>
        public void Send(Write_Cache cache) 
        {
            int nLenth = SocketFunction.GetLenght(0, 0, 0, 0);
            cache.BeginWrite(nLenth, 26, 6);
            cache.EndWrite(nLenth);
            if (ClientSocketData.CanSendMessage(new Treaty(26, 6)))
            {
                ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
            }
        }


    }
    public class BattleRew_Read
    {
        public byte m_result;
        public void Read(Read_Cache cache) 
        {
            // The reply is a single result byte.
            m_result = cache.ReadByte();
            Debug.Log("m_result"+m_result);
        }

    }
    /// <summary>
    /// 查询投资
    /// </summary>
    public class BattleUpdateFuns_Write
    {
        /// <summary>
        /// Sub-command 7 with no payload, gated on CanSendMessage for Treaty(26, 7).
        /// </summary>
        public void Send(Write_Cache cache)
        {
            int nLenth = SocketFunction.GetLenght(0, 0, 0, 0);
            cache.BeginWrite(nLenth, 26, 7);
            cache.EndWrite(nLenth);
            if (ClientSocketData.CanSendMessage(new Treaty(26, 7)))
            {
                ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
            }
        }


    }
    public class BattleUpdateFuns_Read
    {
        public struct UpdateFunsType
        {
            public byte pos;
            public int fans;
        }
        public short m_len;
        public UpdateFunsType[] updateFuns;
        public void Read(Read_Cache cache) 
        {
            // m_len pairs of a byte pos and an int fan count follow. Unlike the rank and player
            // lists, these entries are not sorted, so their order is the order in which they
            // arrived.
            m_len = cache.ReadShort();
            Debug.Log("m_len"+m_len);
            updateFuns = new UpdateFunsType[m_len];
            for (int i = 0; i < m_len; i++)
            {
                updateFuns[i].pos = cache.ReadByte();
                Debug.Log("pos"+updateFuns[i].pos);
                updateFuns[i].fans = cache.ReadInt();
                Debug.Log("funs"+updateFuns[i].fans);
            }
        }

    }
    /// <summary>
    /// 退出战斗
    /// </summary>
    public class BattleExit_Write
    {
        /// <summary>
        /// Sub-command 8 with no payload. Like the open request, it is sent without the
        /// CanSendMessage check.
        /// </summary>
        public void Send(Write_Cache cache) 
        {
            int nLenth = SocketFunction.GetLenght(0, 0, 0, 0);
            cache.BeginWrite(nLenth, 26, 8);
            cache.EndWrite(nLenth);
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }


    }
    public class BattleExit_Read
    {
        /// <summary>
        /// Reads nothing, so dispatching case 8 only takes the path through ReceiveBattleData, and
        /// no fields from the payload are stored.
        /// </summary>
        public void Read(Read_Cache cache) 
        {

        }

    }
    /// <summary>
    /// 通知添加玩家
    /// </summary>
    public class BattleNewPlayer_Read
    {
        /// <summary>
        /// Until the first Read, pos is 4 and name is empty; after that they always hold the most
        /// recently announced player.
        /// </summary>
        public int playerId;
        public byte isVip;
        public int Icon;
        public byte hot;
        public byte pos = 4;
        public string name = string.Empty;
        public void Read(Read_Cache cache) 
        {
            // The wire order is id, VIP byte, icon, pos, name, hot. Here pos comes before the
            // name, while in the per-player entries of BattleOpen_Read the name comes first.
            playerId = cache.ReadInt();
            Debug.Log("playerId" + playerId);
            isVip = cache.ReadByte();
            Debug.LogError("Vip" + isVip);
            Icon = cache.ReadInt();
            Debug.Log("Icon"+Icon);
            pos = cache.ReadByte();
            Debug.Log("pos" + pos);

            name = cache.ReadString();
            Debug.Log("name" + name);
            hot = cache.ReadByte();
            Debug.Log("hot" + hot);
        }

    }
    /// <summary>
    /// 通知警告
    /// </summary>
    public class BattleWaring_Read
    {
        /// <summary>
        /// flag starts at 4 and is replaced by the received byte on every Read.
        /// </summary>
        public byte flag = 4;
        public void Read(Read_Cache cache) 
        {

            flag = cache.ReadByte();
            Debug.Log("flag" + flag);
        }

    }
    public class BattleFanChange_Read
    {
        public void Read(Read_Cache cache) 
        {
            // The message is a short count, then for each entry a byte pos and three shorts (old
            // type, new type, amount changed), 7 bytes per entry. A new list is created on every
            // Read, so an earlier reference keeps the previous changes.
            len = cache.ReadShort();
            Debug.Log("len"+len);
            battleFanChangeArray = new System.Collections.Generic.List<BattleFanChange>();
            for (int i = 0; i < len; i++)
            {
                BattleFanChange battleFanChange = new BattleFanChange(); 
                battleFanChange.pos = cache.ReadByte();
                Debug.Log("battleFanChange.pos"+battleFanChange.pos);
                battleFanChange.oldType = cache.ReadShort();
                Debug.Log("battleFanChange.oldType"+battleFanChange.oldType);
                battleFanChange.nowType = cache.ReadShort();
                Debug.Log("battleFanChange.nowType"+battleFanChange.nowType);
                battleFanChange.changeNum = cache.ReadShort(); ;
                Debug.Log("battleFanChange.changeNum"+battleFanChange.changeNum);
                battleFanChangeArray.Add(battleFanChange);
            }
        }
        public short len;
        public System.Collections.Generic.List<BattleFanChange> battleFanChangeArray;

    }
    /// <summary>
    /// One fan change entry. It is a class, so Read creates a new instance for each entry before
    /// filling its fields and adding it to the list.
    /// </summary>
    public class BattleFanChange
    {
        public byte pos;
        public short oldType;
        public short nowType;
        public short changeNum;
    }
}
