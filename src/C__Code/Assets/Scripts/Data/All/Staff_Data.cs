/*
 * Holds the client's staff message objects for one network module: request builders that write
 * their public fields into a Write_Cache and send the buffer over the game TCP connection, and
 * reply parsers that fill public fields from the connection's read cache. ReceiveStaffData is the
 * entry point for replies; it picks a parser by sub-command number and leaves the result in a
 * field, or for dispatch replies in a queue, for other code to read. Requests use main command 12
 * with sub-commands 2–7 or 9, and the same numbers pick the matching parser on receipt. The reads
 * take no offset, so the order of calls in each Read is the wire layout.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

//这个类用来存放收到的服务器数据
//并提供专门的函数返回发往服务器的数据包材料
public class Staff_Data
{
    //员工信息
    public StaffList_Read stafflist_Read = new StaffList_Read();
    /// <summary>
    /// One shared instance of each writer and reader lives for the life of this object. Callers set
    /// a writer's public fields and then call its send method. Readers are overwritten in place by
    /// every reply of their kind, except the dispatch reply.
    /// </summary>
    public StaffList_Write staffList_Write = new StaffList_Write();

    //员工升级
    public StaffFoster_Write staffFoster_Write = new StaffFoster_Write();
    public StaffFoster_Read staffFoster_Read = new StaffFoster_Read();
    //派遣 2016/10/28 13:48:30
    public StaffEnter_Write staffEnter_Write = new StaffEnter_Write();
    public StaffEnter_Read staffEnter_Read = new StaffEnter_Read();
    /// <summary>
    /// Each dispatch reply gets its own parsed object appended here, so several replies arriving
    /// before they are handled are all kept. staffEnter_Read only points at the latest one, and the
    /// consumer is expected to dequeue them in arrival order.
    /// </summary>
    public Queue<StaffEnter_Read> staffEnterQueue = new Queue<StaffEnter_Read>();
    //2016/10/29 11:08:46 新增员工技能升级接口
    //员工技能升级 2016/11/1 20:11:12
    public StaffSkillUp_Write staffSkillUp_Write = new StaffSkillUp_Write();
    public StaffSkillUp_Read staffSkillUp_Read = new StaffSkillUp_Read();
    //2016/10/29 16:57:49
    //员工解雇
    public StaffStaffFire_Write staffStaffFire_Write = new StaffStaffFire_Write();
    public StaffFire_Read staffFire_Read = new StaffFire_Read();

    //BOSS升级
    public StaffBossUp_Write staffBossUp_Write = new StaffBossUp_Write();
    public StaffBossUp_Read staffBossUp_Read = new StaffBossUp_Read();

    //刷新技能
    public StaffRefresh_Write staffRefresh_Write = new StaffRefresh_Write();
    public StaffRefresh_Read staffRefresh_Read = new StaffRefresh_Read();

    //天使减时
    public StaffAngelSurTime_Write staffAngelSurTime_Write = new StaffAngelSurTime_Write();
    public StaffAngelSurTime_Read staffAngelSurTime_Read = new StaffAngelSurTime_Read();

    //BOSS学习
    public BossStady_Write bossStady_Write = new BossStady_Write();
    public BossStady_Read bossStady_Read = new BossStady_Read();

    /// <summary>
    /// This reply has no matching writer. It is only filled when the server sends sub-command 10.
    /// </summary>
    public BossPassExam_Read bossPassExam_Read = new BossPassExam_Read();

    public Staff_Data()
    {
    }

    //与服务器通信，接受消息
    public void ReceiveStaffData(int nCmd)
    {
        Debug.Log("ReceiveStaffData" + nCmd);
        // An nCmd outside 1–10 is only logged; nothing is read from the cache and no field
        // changes.
        switch (nCmd)
        {
            case 1:
                stafflist_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case 2:
                staffFoster_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case 3:
                // A fresh object is created instead of reusing the field, because the previous one
                // may still be in the queue. Reusing it would overwrite a reply that has not been
                // handled yet.
                staffEnter_Read = new StaffEnter_Read();
                staffEnter_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                staffEnterQueue.Enqueue(staffEnter_Read);
                break;
            case 4:
                staffSkillUp_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case 5:
                staffFire_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case 6:
                staffBossUp_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case 7:
                staffRefresh_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case 8:
                staffAngelSurTime_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case 9:
                bossStady_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case 10:
                bossPassExam_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
        }
    }

    #region 发往服务器的数据包材料

    #region 员工信息接口
    public class StaffList_Write : WriteMessage
    {
        public StaffList_Write()
        {

        }

        /// <summary>
        /// Builds a packet that is only a header: the length has no field counts and nothing is
        /// written between BeginWrite and EndWrite. The command numbers come from the caller, not
        /// from constants, and the buffer is sent without the CanSendMessage check.
        /// </summary>
        public void Send_StaffList_Write(int nMainCmd, int nCmd,StaffList_Write ver, Write_Cache cache)
        {
            int length = 0;
            length += SocketFunction.GetLenght();
            cache.BeginWrite(length, nMainCmd, nCmd);
            cache.EndWrite(length);
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }

    public class StaffList_Read : ReadMessage
    {
        public short len;//员工长度
        public StaffTemplate[] staffList;

        public StaffList_Read()
        {
        }

        /// <summary>
        /// The layout is a short count, then one record per staff member. Each record has
        /// fixed-width fields followed by four length-prefixed lists. Reading any field in a
        /// different order or width would shift every later field and every later record.
        /// </summary>
        public void Read(Read_Cache cache)
        {
            len = cache.ReadShort();
            Debug.Log("员工len" + len);
            // The count is a signed short. A negative value makes the array allocation throw, and
            // zero gives an empty array.
            staffList = new StaffTemplate[len];
            for (short i = 0; i < len; i++)
            {
                staffList[i] = new StaffTemplate();
                staffList[i].m_serialId = cache.ReadInt();
                staffList[i].m_baseid = cache.ReadInt();
                staffList[i].m_index = cache.ReadShort();
                staffList[i].m_state = cache.ReadByte();
                staffList[i].m_enterPos = cache.ReadByte();
                staffList[i].specialtype = cache.ReadByte();
                staffList[i].recoverTime = cache.ReadInt();


                // Only the three skill levels are read here. m_exp1 to m_exp3 in StaffTemplate are
                // never filled by this parser and stay 0.
                staffList[i].m_lvOne = cache.ReadShort();
                staffList[i].m_lvTwo = cache.ReadShort();
                staffList[i].m_lvThree = cache.ReadShort();

                //2016年11月22日 10:52:25
                staffList[i].m_skillLen = cache.ReadShort();
                // skillList is sized exactly to the count received. equipList below is a List
                // filled item by item, so the two collections have different types for the same
                // kind of data.
                staffList[i].skillList = new int[staffList[i].m_skillLen];
                for (int j = 0; j < staffList[i].m_skillLen; j++)
                {
                    staffList[i].skillList[j] = cache.ReadInt();
                }

                //装备
                staffList[i].equipLen = cache.ReadShort();
                staffList[i].equipList = new List<int>();
                for (int j = 0; j < staffList[i].equipLen; j++)
                {
                    int item = cache.ReadInt();
                    staffList[i].equipList.Add(item);
                }

                //评测结果
                staffList[i].stadyLevelList = new byte[3];
                staffList[i].examStateList = new byte[3];
                staffList[i].stadyLevelLen = cache.ReadShort();
                // Every announced byte is read even past slot 3, which keeps the cache aligned for
                // the next field. For example, stadyLevelLen = 5 reads 5 bytes, stores the first 3
                // and drops the last 2.
                for (int j = 0; j < staffList[i].stadyLevelLen; j++)
                {
                    byte stadyLevel = cache.ReadByte();
                    if (j < staffList[i].stadyLevelList.Length)
                    {
                        staffList[i].stadyLevelList[j] = stadyLevel;
                    }
                }

                //学习状态
                staffList[i].examStateLen = cache.ReadShort();
                // Same rule as the study levels: examStateLen = 2 fills slots 0 and 1 and leaves
                // slot 2 at 0.
                for (int j = 0; j < staffList[i].examStateLen; j++)
                {
                    byte examState = cache.ReadByte();
                    if (j < staffList[i].examStateList.Length)
                    {
                        staffList[i].examStateList[j] = examState;
                    }
                }
            }
        }
    }
    #endregion
    #region 员工升级接口
    //2016/10/29 11:07:43
    public class StaffFoster_Write : WriteMessage
    {
        public int m_serialId;
        public short m_foster;
        public StaffFoster_Write()
        {
        }
        /// <summary>
        /// The wire body is an int serial id followed by a short. GetLenght(0, 1, 1) matches the
        /// one short and one int written, using the same argument order as the other writers in
        /// this file.
        /// </summary>
        public void Send_StaffFoster_Write(Write_Cache cache)
        {
            int length = 0;
            length += SocketFunction.GetLenght(0, 1, 1);
            // Main command 12, sub-command 2. The reply is parsed by case 2 of ReceiveStaffData
            // into staffFoster_Read.
            cache.BeginWrite(length, 12, 2);
            cache.WriteInt(m_serialId);
            Debug.Log("m_serialId" + m_serialId);
            cache.WriteShort(m_foster);
            Debug.Log("m_foster" + m_foster);
            // The buffer is filled before the send check runs. If CanSendMessage refuses
            // Treaty(12, 2), the packet is built but never sent, and no reply should be expected.
            cache.EndWrite(length);
            Treaty t = new Treaty(12, 2);
            if (true== ClientSocketData.CanSendMessage(t))
            {
                ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
            }
        }
    }

    public class StaffFoster_Read : ReadMessage
    {
        public byte m_result;
        public int m_serialId;
        public short m_foster;
        public short m_Lv;
        public byte m_Flag;
        public byte m_deblockingType;
        public short m_deblockingId;
        public StaffFoster_Read()
        {
        }

        /// <summary>
        /// The reply is byte result, int serial id, short foster, short level, byte flag, byte
        /// unlock type, short unlock id. The flag was added after the first fields, so a server
        /// sending the older shorter body would make these last reads run past the message.
        /// </summary>
        public void Read(Read_Cache cache)
        {
            m_result = cache.ReadByte();
            Debug.Log("m_result" + m_result);
            m_serialId = cache.ReadInt();
            Debug.Log("m_serialId" + m_serialId);
            m_foster = cache.ReadShort();
            Debug.Log("m_foster" + m_foster);
            m_Lv = cache.ReadShort();
            Debug.Log("m_Lv" + m_Lv);
            //2016年11月23日 15:34:05
            m_Flag = cache.ReadByte();//0代表自己培育
            Debug.Log("m_Flag" + m_Flag);
            m_deblockingType = cache.ReadByte();
            Debug.Log("m_deblockingType" + m_deblockingType);
            m_deblockingId = cache.ReadShort();
            Debug.Log("m_deblockingId" + m_deblockingId);
        }

    }
    #endregion
    #region 员工派遣
    public class StaffEnter_Write : WriteMessage
    {
        public int m_staffId;
        public byte m_enterPos;
        public StaffEnter_Write()
        {

        }

        /// <summary>
        /// Writes an int staff id and a byte position, matching GetLenght(1, 0, 1). Sub-command 3
        /// is sent directly, without a CanSendMessage check.
        /// </summary>
        public void Send(Write_Cache cache)
        {
            int length = 0;
            length += SocketFunction.GetLenght(1, 0, 1);
            cache.BeginWrite(length, 12, 3);
            cache.WriteInt(m_staffId);
            Debug.Log("m_staffId" + m_staffId);
            cache.WriteByte(m_enterPos);
            Debug.Log("m_enterPos" + m_enterPos);
            cache.EndWrite(length);
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }

    }

    public class StaffEnter_Read : ReadMessage
    {
        public byte m_result;
        public int m_staffId;
        public byte m_enterPos;
        public byte m_state;

        public StaffEnter_Read()
        {

        }

        /// <summary>
        /// Fills this particular instance. ReceiveStaffData then enqueues it, so its fields must
        /// not be changed afterwards by other code.
        /// </summary>
        public void Read(Read_Cache cache)
        {
            m_result = cache.ReadByte();
            Debug.Log("m_result" + m_result);
            m_staffId = cache.ReadInt();
            Debug.Log("m_staffId" + m_staffId);
            m_enterPos = cache.ReadByte();
            Debug.Log("m_enterPos" + m_enterPos);
            m_state = cache.ReadByte();
            Debug.Log("m_state" + m_state);
        }
    }
    #endregion
    #region    员工技能升级
    public class StaffSkillUp_Write : WriteMessage
    {
        public int m_staffId;
        public int m_SkillId;
        public StaffSkillUp_Write()
        {

        }

        public void Send(Write_Cache cache)
        {
            int length = 0;
            // Two ints and nothing else, hence GetLenght(0, 0, 2). Sub-command 4 is gated by
            // CanSendMessage like the upgrade request.
            length += SocketFunction.GetLenght(0, 0, 2);
            cache.BeginWrite(length, 12, 4);
            cache.WriteInt(m_staffId);
            cache.WriteInt(m_SkillId);
            Debug.Log("m_staffId" + m_staffId);
            Debug.Log("m_SkillId" + m_SkillId);
            cache.EndWrite(length);
            Treaty t = new Treaty(12, 4);
            if (true == ClientSocketData.CanSendMessage(t))
            {
                ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
            }
        }

    }

    public class StaffSkillUp_Read : ReadMessage
    {
        public byte m_result;
        public int m_staffId;
        public int m_skillId;
        public int m_nowSkill;

        public StaffSkillUp_Read()
        {

        }

        /// <summary>
        /// The reply is byte result and three ints. ReceiveStaffData reuses one instance, so a
        /// second skill-up reply replaces the first before it is read if the two arrive close
        /// together.
        /// </summary>
        public void Read(Read_Cache cache)
        {
            m_result = cache.ReadByte();
            Debug.Log("m_result" + m_result);
            m_staffId = cache.ReadInt();
            Debug.Log("m_staffId" + m_staffId);
            m_skillId = cache.ReadInt();
            Debug.Log("m_skillId" + m_skillId);
            m_nowSkill = cache.ReadInt();
            Debug.Log("m_nowSkill" + m_nowSkill);
        }
    }
    #endregion

    #region 员工解雇
    public class StaffStaffFire_Write : WriteMessage
    {
        public short m_len;
        public int m_staffId;

        public int[] array;

        public StaffStaffFire_Write()
        {

        }

        /// <summary>
        /// The body is a short count followed by one int per id. The int writes and the length are
        /// driven by array.Length, while the count written comes from m_len. The caller sets array
        /// before calling, since a null array throws when the length is computed.
        /// </summary>
        public void Send(Write_Cache cache)
        {
            int length = 0;
            // For example, an array of 3 ids gives GetLenght(0, 1, 3): one short and three ints.
            length += SocketFunction.GetLenght(0, 1, array.Length);
            cache.BeginWrite(length, 12, 5);
            cache.WriteShort(m_len);
            //员工id结构
            for (int i = 0; i < array.Length; i++)
            {
                Debug.Log(array[i]);
                cache.WriteInt(array[i]);
            }
            cache.EndWrite(length);
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }

    }

    public class StaffFire_Read : ReadMessage
    {
        public byte m_result;
        public short m_len;
        public int[] fireStaffArray;
        public int m_staffId;

        public StaffFire_Read()
        {

        }

        /// <summary>
        /// Parses a short count and that many int ids into a new array. A count of 0 gives an empty
        /// array, and the previous reply's array is replaced.
        /// </summary>
        public void Read(Read_Cache cache)
        {
            Debug.Log("m_result" + m_result);
            m_len = cache.ReadShort();
            Debug.Log("m_len" + m_len);
            fireStaffArray = new int[m_len];
            for (int i = 0; i < m_len; i++)
            {
                fireStaffArray[i] = cache.ReadInt();
                Debug.Log("fireStaffArray" + fireStaffArray[i]);
            }
        }
    }
    #endregion

    #region BOSS升级
    public class StaffBossUp_Write : WriteMessage
    {
        public int m_bossaid;

        public StaffBossUp_Write()
        {

        }

        /// <summary>
        /// A single int body, sub-command 6, gated by CanSendMessage.
        /// </summary>
        public void Send(Write_Cache cache)
        {
            int length = 0;
            length += SocketFunction.GetLenght(0, 0, 1);
            cache.BeginWrite(length, 12, 6);
            cache.WriteInt(m_bossaid);
            Debug.Log("m_bossaid" + m_bossaid);
            cache.EndWrite(length);
            Treaty t = new Treaty(12, 6);
            if (true== ClientSocketData.CanSendMessage(t))
            {
                ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
            }
        }

    }

    public class StaffBossUp_Read : ReadMessage
    {
        public byte m_result;
        public int m_staffId;
        public int m_baseId;

        public StaffBossUp_Read()
        {

        }

        /// <summary>
        /// The reply is byte result, int staff id and int base id. The base id is what changes
        /// after a boss upgrade, so callers compare it with the staff member's stored m_baseid.
        /// </summary>
        public void Read(Read_Cache cache)
        {
            m_result = cache.ReadByte();
            Debug.Log("m_result" + m_result);
            m_staffId = cache.ReadInt();
            Debug.Log("m_staffId" + m_staffId);
            m_baseId = cache.ReadInt();
            Debug.Log("m_baseId" + m_baseId);
        }
    }
    #endregion

    #region 刷新技能
    public class StaffRefresh_Write : WriteMessage
    {
        public int m_staffid;
        public short len;
        public int[] lockSkillArray;

        public StaffRefresh_Write()
        {

        }

        /// <summary>
        /// Writes int staff id, short len, then len locked skill ids. The length is computed from
        /// lockSkillArray.Length plus one int for the staff id. For example, 2 locked skills gives
        /// GetLenght(0, 1, 3). lockSkillArray must be non-null even when nothing is locked.
        /// </summary>
        public void Send(Write_Cache cache)
        {
            int length = 0;
            length += SocketFunction.GetLenght(0, 1, 1 + lockSkillArray.Length);
            cache.BeginWrite(length, 12, 7);
            cache.WriteInt(m_staffid);
            Debug.Log("m_staffid" + m_staffid);
            cache.WriteShort(len);
            Debug.Log("len" + len);
            // The loop runs to len, not to the array length, so len must not exceed
            // lockSkillArray.Length or indexing throws.
            for (int i = 0; i < len; i++)
            {
                Debug.Log("lockSkillArray[i]" + lockSkillArray[i]);
                cache.WriteInt(lockSkillArray[i]);
            }
            cache.EndWrite(length);
            Treaty t = new Treaty(12, 7);
            if (true==ClientSocketData.CanSendMessage(t))
            {
                ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
            }
        }
    }

    public class StaffRefresh_Read : ReadMessage
    {
        public byte m_result;
        public int m_staffId;
        public short m_Len;
        public int[] m_skillArray;

        public StaffRefresh_Read()
        {

        }

        /// <summary>
        /// Reads result, staff id, then a short count of new skill ids into a freshly sized array.
        /// A zero count leaves an empty array.
        /// </summary>
        public void Read(Read_Cache cache)
        {
            m_result = cache.ReadByte();
            Debug.Log("m_result" + m_result);
            m_staffId = cache.ReadInt();
            Debug.Log("m_staffId" + m_staffId);
            m_Len = cache.ReadShort();
            Debug.Log("m_Len" + m_Len);
            m_skillArray = new int[m_Len];
            for (int i = 0; i < m_Len; i++)
            {
                m_skillArray[i] = cache.ReadInt();
                Debug.Log("m_skillArray[i]" + m_skillArray[i]);
            }
        }
    }
    #endregion
    #region 天使减时

    /// <summary>
    /// One entry of the time-reduction reply. The field order here differs from the wire order,
    /// which is staffId, specialType, surTime.
    /// </summary>
    public struct AngelSurType
    {
        public int staffId;
        public int surTime;
        public byte specialType;
    }
    /// <summary>
    /// Has no send method, so this object is never serialised. The matching reply arrives as
    /// sub-command 8.
    /// </summary>
    public class StaffAngelSurTime_Write : WriteMessage
    {
        public StaffAngelSurTime_Write()
        {
        }
    }

    public class StaffAngelSurTime_Read : ReadMessage
    {
        public short len;
        /// <summary>
        /// Declared but never read by Read, so it keeps its default 0 unless other code sets it.
        /// </summary>
        public int nowTime;

        public List<AngelSurType> angelSurTypeList;


        public StaffAngelSurTime_Read()
        {

        }

        /// <summary>
        /// A new list is created on every call, so only the latest reply's entries remain. Each
        /// struct is added by value after all three reads, so later changes to the local do not
        /// reach the list.
        /// </summary>
        public void Read(Read_Cache cache)
        {
            angelSurTypeList = new List<AngelSurType>();
            len = cache.ReadShort();
            Debug.Log("len" + len);
            for (int i = 0; i < len; i++)
            {
                AngelSurType angelSurType;
                angelSurType = new AngelSurType();
                angelSurType.staffId = cache.ReadInt();
                Debug.Log("angelSurType.staffId " + angelSurType.staffId);
                angelSurType.specialType = cache.ReadByte();
                Debug.Log("angelSurType.specialType " + angelSurType.specialType);
                angelSurType.surTime = cache.ReadInt();
                Debug.Log("angelSurType.surTime " + angelSurType.surTime);
                angelSurTypeList.Add(angelSurType);
            }
        }
    }

    #endregion

    #region 学评测

    #region 学习
    public class BossStady_Write : WriteMessage
    {
        public int m_staffid;
        public byte index;
        public byte type; 
        public BossStady_Write()
        {

        }

        /// <summary>
        /// Writes int staff id, byte index and byte type, matching GetLenght(2, 0, 1). It is sent
        /// as sub-command 9 after the CanSendMessage check.
        /// </summary>
        public void Send(Write_Cache cache)
        {
            int length = 0;
            length += SocketFunction.GetLenght(2, 0, 1);
            cache.BeginWrite(length, 12, 9);
            cache.WriteInt(m_staffid);
            Debug.Log("m_staffid" + m_staffid);
            cache.WriteByte(index);
            cache.WriteByte(type);
            Debug.Log("index" + index);
            Debug.Log("type" + type);
            cache.EndWrite(length);
            Treaty t = new Treaty(12, 9);
            if (true==ClientSocketData.CanSendMessage(t))
            {
                ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
            }
        }
    }

    public class BossStady_Read : ReadMessage
    {
        public byte m_result;
        public int m_staffId;
        public byte m_index;
        public byte m_type;
        public BossStady_Read()
        {

        }

        /// <summary>
        /// Echoes the request fields after a result byte, letting the handler match the reply to
        /// the staff member and slot it asked about.
        /// </summary>
        public void Read(Read_Cache cache)
        {
            m_result = cache.ReadByte();
            Debug.Log("m_result" + m_result);
            m_staffId = cache.ReadInt();
            Debug.Log("m_staffId" + m_staffId);
            m_index = cache.ReadByte();
            Debug.Log("m_index" + m_index);
            m_type = cache.ReadByte();
            Debug.Log("m_type" + m_type);
        }
    }
    #endregion

    #region 通过考试
    public class BossPassExam_Read:ReadMessage
    {
        public int m_staffId;

        public short skillLen;
        public List<int> skillList;

        public short stadyLevelLen;
        public byte[] stadyLevelList;
        public short examStateLen;
        public byte[] examStateList;

        public BossPassExam_Read()
        {
        }

        /// <summary>
        /// The layout is int staff id, a short-prefixed int list of skills, then the two
        /// short-prefixed study byte lists, read with the same three-slot rule as StaffList_Read.
        /// The logging uses LogError, so every pass-exam reply shows up as an error in the Unity
        /// console.
        /// </summary>
        public void Read(Read_Cache cache)
        {
            Debug.LogError("通过考试································");
            m_staffId = cache.ReadInt();
            skillLen = cache.ReadShort();
            Debug.LogError("skillLen" + skillLen);
            // Unlike the other study arrays, skills are collected into a List of exactly skillLen
            // items. A skillLen of 0 or less yields an empty list, because the loop does not run.
            skillList = new List<int>();
            for (int i=0;i< skillLen;i++)
            {
                int skillId = cache.ReadInt();
                Debug.LogError("skillId:"+i+":" + skillId);
                skillList.Add(skillId);
            }
            
            stadyLevelLen = cache.ReadShort();
            // The array is sized to 3 regardless of stadyLevelLen. Extra bytes are read and
            // dropped so that examStateLen is read from the right position.
            stadyLevelList = new byte[3];
            for (int i=0;i< stadyLevelLen;i++)
            {
                byte stadyLevel = cache.ReadByte();
                if (i < stadyLevelList.Length)
                {
                    stadyLevelList[i] = stadyLevel;
                }
            }
            examStateLen = cache.ReadShort();
            examStateList = new byte[3];
            for (int i = 0; i < examStateLen; i++)
            {
                byte examState = cache.ReadByte();
                if (i < examStateList.Length)
                {
                    examStateList[i] = examState;
                }
                Debug.LogError("i" + examState);
            }
        }
    }


    #endregion

    #endregion

    #endregion
}

//员工信息
public class StaffTemplate
{
    /// <summary>
    /// Filled field by field by StaffList_Read in declaration order, except the three exp fields,
    /// which that parser skips.
    /// </summary>
    public int m_serialId; // 员工ID
    public int m_baseid; // 员工baseidID
    public short m_index; //随机的员工index

    public byte m_state;//是否入职
    public byte m_enterPos;//位置
    /// <summary>
    /// Read as one byte between m_enterPos and recoverTime in the staff list record.
    /// </summary>
    public byte specialtype; 
    public int recoverTime; //员工的复原时间

    public short m_lvOne; //技能等级1
    public short m_lvTwo; //技能等级2
    public short m_lvThree; //技能等级3

    /// <summary>
    /// Not part of the staff list wire record, so these keep whatever other code assigns them, 0 by
    /// default.
    /// </summary>
    public int m_exp1;//技能经验1
    public int m_exp2;//技能经验2
    public int m_exp3;//技能经验3

    /// <summary>
    /// Equals skillList.Length after StaffList_Read runs.
    /// </summary>
    public short m_skillLen;//技能长度
    public int[] skillList;//技能Id

    /*装备信息2016年11月10日 18:59:27*/
    public short equipLen;
    /// <summary>
    /// Holds equipLen ints after parsing. It is a fresh list per read, so replacing a staff record
    /// drops its old equipment list.
    /// </summary>
    public List<int> equipList;

    //学评测 2016年11月23日 11:59:04
    public short stadyLevelLen;
    /// <summary>
    /// Always three slots when built by StaffList_Read, independent of stadyLevelLen. Use the array
    /// length, not the received count, when indexing it.
    /// </summary>
    public byte[] stadyLevelList;
    public short examStateLen;
    /// <summary>
    /// Same three-slot rule as stadyLevelList. examStateLen may be larger or smaller than 3.
    /// </summary>
    public byte[] examStateList;
}
