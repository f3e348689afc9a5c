/*
 * Holds the achievement module's request senders and reply parsers. ReceiveAchieveData sends each
 * incoming sub-command to the matching reader. That reader parses the game connection's shared
 * readCache into its public fields. The Write classes build a frame in a Write_Cache and send it
 * on the same connection. Each reader replaces its list or object before filling it, so callers
 * see only the latest reply.
 */
using System.Collections.Generic;

///<summary>
/// 成就模块的数据 (主码20)
///</summary>
public class Achieve_Data
{
    //成就列表
    public AchiveInfo_Write achiveInfo_Write = new AchiveInfo_Write();
    public AchiveInfo_Read achieveInfo_Read = new AchiveInfo_Read();

    //领取成就奖励
    public GetAward_Write getAward_Write = new GetAward_Write();
    public GetAward_Read getAward_Read = new GetAward_Read();

    //新达成的成就
    public NewAchive_Read newAchive_Read = new NewAchive_Read();

    public void ReceiveAchieveData(int nCmd)
    {
        // Sub-commands not listed here are ignored, and the readCache is not read for them.
        switch (nCmd)
        {
            case (int)Achieve_Cmd.CMD_ACHIEVE:
                achieveInfo_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case (int)Achieve_Cmd.CMD_FETCHGIFT:
                getAward_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case (int)Achieve_Cmd.CMD_INCIDENT:
                newAchive_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
        }
    }

    ///<summary>
    /// 一条成就: id, 状态(0未达成 1可领取 2已领取), 进度值
    ///</summary>
    public class AchiveInfoTemplate
    {
        public int id;
        public byte status;
        public int value;

        /// <summary>
        /// The read order must match the wire order: int id, then byte status, then int value.
        /// </summary>
        public void Read(Read_Cache cache)
        {
            id = cache.ReadInt();
            status = cache.ReadByte();
            value = cache.ReadInt();
        }
    }

    ///<summary>
    /// 20000 请求成就列表, 空包
    ///</summary>
    public class AchiveInfo_Write : WriteMessage
    {
        public void Send(int nMainCmd, int nCmd, Write_Cache cache)
        {
            // All counts are zero because this request has no body. GetAward_Write passes 1 in the
            // third position, matching its single WriteInt.
            int nLenght = SocketFunction.GetLenght(0, 0, 0, 0);
            // BeginWrite and EndWrite surround the body using the same length, and the whole
            // m_Buffer is then sent.
            cache.BeginWrite(nLenght, nMainCmd, nCmd);
            cache.EndWrite(nLenght);
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }

    ///<summary>
    /// 20000 成就列表: short 条数, 每条 int id, byte 状态, int 进度值
    ///</summary>
    public class AchiveInfo_Read : ReadMessage
    {
        public List<AchiveInfoTemplate> achieveList = new List<AchiveInfoTemplate>();

        public void Read(Read_Cache cache)
        {
            // A fresh list is created for each message, so entries from an earlier reply never
            // pile up.
            achieveList = new List<AchiveInfoTemplate>();
            // A count of zero or less gives an empty list.
            short len = cache.ReadShort();
            for (int i = 0; i < len; i++)
            {
                AchiveInfoTemplate info = new AchiveInfoTemplate();
                info.Read(cache);
                achieveList.Add(info);
            }
        }
    }

    ///<summary>
    /// 20001 领取成就奖励: int 成就id
    ///</summary>
    public class GetAward_Write : WriteMessage
    {
        public void Send(int nMainCmd, int nCmd, Write_Cache cache, int id)
        {
            // The third count of 1 matches the one int id written below.
            int nLenght = SocketFunction.GetLenght(0, 0, 1, 0);
            cache.BeginWrite(nLenght, nMainCmd, nCmd);
            cache.WriteInt(id);
            cache.EndWrite(nLenght);
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }

    ///<summary>
    /// 20001 领取结果: byte 结果(0成功), 接着这一系列的下一个成就(id为0则没有下一个)
    ///</summary>
    public class GetAward_Read : ReadMessage
    {
        public byte result;
        public AchiveInfoTemplate nextAchiveInfo = new AchiveInfoTemplate();

        public void Read(Read_Cache cache)
        {
            // The next-achievement record is read whatever the result byte says, so callers must
            // check result before using it.
            result = cache.ReadByte();
            nextAchiveInfo = new AchiveInfoTemplate();
            nextAchiveInfo.Read(cache);
        }
    }

    ///<summary>
    /// 20002 服务器通知新达成的成就: int 成就id
    ///</summary>
    public class NewAchive_Read : ReadMessage
    {
        public int id;

        public void Read(Read_Cache cache)
        {
            // Only the id is carried; the status and progress of the new achievement are not part
            // of this message.
            id = cache.ReadInt();
        }
    }
}
