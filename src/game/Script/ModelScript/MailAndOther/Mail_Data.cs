/*
 * Holds one request writer and one response reader for each mail message, numbered 25000 to 25005
 * in the comments, and routes incoming packets to the readers. ReceiveMailData picks a reader by
 * sub-command and has it parse the game connection's shared read cache, so it must run while that
 * cache holds the matching packet body. Each writer builds a packet in a caller-supplied
 * Write_Cache between BeginWrite and EndWrite, then sends the cache buffer on the same connection.
 * Readers keep the last parsed values in public fields for other code to poll, and the list reader
 * also pushes its unread count into the notification reader.
 */
using UnityEngine;
using System.Collections.Generic;
 

///<summary>
/// 邮件协议消息封装
/// </summary>
public class Mail_Data 
{
    public MailList_Write       mailList_Write      = new MailList_Write();
    public MailList_Read        mailList_Read       = new MailList_Read();

    public MailDelete_Write mailDelete_Write = new MailDelete_Write();
    public MailDelete_Read mailDelete_Read = new MailDelete_Read();

    public MailInform_Read      mailInform_Read     = new MailInform_Read();

    public MailExtract_Write    mailExtract_Write   = new MailExtract_Write();
    public MailExtract_Read     mailExtract_Read    = new MailExtract_Read();

    public MailRead_Write mailRead_Write = new MailRead_Write();
    public MailRead_Read mailRead_Read = new MailRead_Read();

    public ContactUs_Write      contactUs_Write        = new ContactUs_Write();
    public ContactUs_Read       contactUs_Read         = new ContactUs_Read();

    /// <summary>
    /// Sub-commands 0 to 5 map to messages 25000 to 25005. Any other value matches no case and is
    /// ignored without consuming the read cache.
    /// </summary>
    public void ReceiveMailData(int nCmd)
    {
        switch (nCmd)
        {
            case 0://25000 请求邮件列表
                mailList_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case 1://25001 删除邮件
                mailDelete_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case 2://25002 邮件通知消息
                mailInform_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case 3://25003 提取附件
                mailExtract_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case 4://25004 邮件已读
                mailRead_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case 5://25005 联系我们
                contactUs_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
        }
    }

    /// <summary>
    /// 25000 请求邮件列表
    /// </summary>
    public class MailList_Write : WriteMessage
    {
        public void Send(int nMainCmd, int nCmd, Write_Cache cache)
        {
            // No body fields are written, so the request is only the header; the same nLenth is
            // passed to both BeginWrite and EndWrite.
            int nLenth = SocketFunction.GetLenght(0, 0, 0, 0);

            cache.BeginWrite(nLenth, nMainCmd, nCmd);

            cache.EndWrite(nLenth);

            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);

        }
    }

    /// <summary>
    /// 25000 请求邮件列表信息
    /// </summary>
    public class MailList_Read : ReadMessage
    {
        /// <summary>
        /// Number of mails whose isRead is below 2, recomputed by RefreshNoSeeNum after each list
        /// response.
        /// </summary>
        public short noSeeNum;

        ///<summary>
        ///邮件数量
        ///</summary>
		public short len;

        /// <summary>
        /// Attachment count of the mail currently being parsed; it is overwritten for every mail in
        /// the loop.
        /// </summary>
        short resLen;

        /// <summary>
        /// Mails keyed by mailId; holds only the most recent 25000 response.
        /// </summary>
        public Dictionary<int, MailItem> mailDic = new Dictionary<int, MailItem>();

        public void Read(Read_Cache cache)
        {
            // Clearing right after the count is read means each list response replaces the whole
            // dictionary rather than merging into it.
            len = cache.ReadShort();
            mailDic.Clear();

            MailItem mailInfo = null;
            RecourceItem recourceItem = null;
            string strInfo = string.Empty;
            // Per mail the wire order is id, isRead, goodState, sendTime, baseId, a short string
            // count with that many strings, then a short attachment count with id and amount ints
            // per attachment; reading out of this order misaligns every following field.
            for (int i = 0; i < len; i++)
            {
                mailInfo = new MailItem();
                mailInfo.mailId = cache.ReadInt();
                mailInfo.isRead = cache.ReadShort();
                mailInfo.goodState = cache.ReadShort();
                mailInfo.sendTime = cache.ReadInt();
                mailInfo.baseId = cache.ReadInt();
                Debug.LogError(" mailInfo.mailId:" + mailInfo.mailId);
                Debug.LogError(" mailInfo.goodState:" + mailInfo.goodState);
                Debug.LogError(" mailInfo.baseId:" + mailInfo.baseId);
                mailInfo.strLen = cache.ReadShort();
                mailInfo.contentStr = new string[mailInfo.strLen];
                for (int j = 0; j < mailInfo.strLen; j++)
                {
                    mailInfo.contentStr[j] = cache.ReadString();
                    Debug.LogError("mailInfo.contentStr[j] :" + mailInfo.contentStr[j]);
                }
                if (mailInfo.recourceList == null)
                {
                    mailInfo.recourceList = new List<RecourceItem>();
                }
                mailInfo.recourceList.Clear();
                resLen = cache.ReadShort();
                for (int j = 0; j < resLen; j++)
                {
                    recourceItem = new RecourceItem();
                    recourceItem.resId = cache.ReadInt();
                    recourceItem.num = cache.ReadInt();
                    Debug.LogError("recourceItem.resId :" + recourceItem.resId);
                    Debug.LogError("recourceItem.num :" + recourceItem.num);
                    mailInfo.recourceList.Add(recourceItem);
                }
                // If the server repeats a mailId, the later entry replaces the earlier one, so
                // mailDic can end up with fewer entries than len.
                if (mailDic.ContainsKey(mailInfo.mailId))
                {
                    mailDic[mailInfo.mailId] = mailInfo;
                }
                else
                {
                    mailDic.Add(mailInfo.mailId, mailInfo);
                }
            }
            RefreshNoSeeNum();
        }

        /// <summary>
        /// Also callable after local changes to isRead, so the count stays in step with mailDic
        /// without a new list response.
        /// </summary>
        public void RefreshNoSeeNum()
        {
            noSeeNum = 0;
            foreach (var item in mailDic.Values)
            {
                // Both 0 and 1 count as unseen. For example, three mails with isRead 0, 1 and 2
                // give noSeeNum 2.
                if (item.isRead < 2)
                {
                    noSeeNum += 1;
                }
            }
            // Overwrites the count last set by a 25002 notification, so whichever of the two
            // arrives later decides mailNum.
            ClientSocketData.mail_Data.mailInform_Read.mailNum = noSeeNum;
        }

        public class MailItem
        {
            public int mailId;
            public short isRead;
            public short goodState;
            public int sendTime;
            public int baseId;
            public short strLen;
            public string[] contentStr;
            public List<RecourceItem> recourceList;
        }

        public class RecourceItem
        {
            public int resId;
            public int num;
        }

    
    }

    /// <summary>
	  ///25001 删除邮件
	  /// </summary>
	  public class MailDelete_Write : WriteMessage
    {
        ///<summary>
        ///删除列表
        ///<summary>
        public List<int> delList;

        /// <summary>
        /// delList must be assigned before Send is called; its count is cast to short and written
        /// ahead of the ids.
        /// </summary>
        public void Send(int nMainCmd, int nCmd, Write_Cache cache)
        {
            short len = (short)delList.Count;
            // Unlike the id-only requests, the list length len is among the GetLenght arguments,
            // so the declared size grows with the number of ids.
            int nLenth = SocketFunction.GetLenght(0, 1, len, 0);
            cache.BeginWrite(nLenth, nMainCmd, nCmd);
            cache.WriteShort(len);

            // Ids are written in list order after the count, one int each.
            for (short i = 0; i < len; i++)
                cache.WriteInt(delList[i]);

            cache.EndWrite(nLenth);

            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);

        }
    }

    #region 25001 删除邮件
    /// <summary>
    /// 25001 删除邮件
    /// </summary>
    public class MailDelete_Read : ReadMessage
    {
        /// <summary>
        /// Raw status short from the server; no meanings for its values are defined here.
        /// </summary>
        public short result;

        public void Read(Read_Cache cache)
        {
            result = cache.ReadShort();
            Debug.LogError("删除邮件-----25001    result:" + result);
        }
    }
    #endregion

    /// <summary>
    /// 25002 邮件通知消息
    /// </summary>
    public class MailInform_Read : ReadMessage
    {
        ///<summary>
        ///邮件未读数量
        ///</summary>
		public short mailNum;

        public void Read(Read_Cache cache)
        {
            // Overwritten either by the next 25002 notification or by
            // MailList_Read.RefreshNoSeeNum.
            mailNum = cache.ReadShort();
        }
    }

    /// <summary>
		  ///25003 提取附件
		  /// </summary>
		  public class MailExtract_Write : WriteMessage
    {
        ///<summary>
        ///邮件id
        ///</summary>
		public int mailId;

        public void Send(int nMainCmd, int nCmd, Write_Cache cache)
        {
            // The body is a single int, the mail id.
            int nLenth = SocketFunction.GetLenght(0, 0, 1, 0);

            cache.BeginWrite(nLenth, nMainCmd, nCmd);

            cache.WriteInt(mailId);
            cache.EndWrite(nLenth);

            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);

        }
    }

    #region 25003 提取附件
    /// <summary>
    /// 25003 提取附件
    /// </summary>
    public class MailExtract_Read : ReadMessage
    {
        ///<summary>
        ///0:成功;
        ///1:邮件不存在;
        ///2:未知错误;
        ///</summary>
        public short result;

        ///<summary>
        ///邮件id
        ///</summary>
		public int mailId;

        public void Read(Read_Cache cache)
        {
            // Status comes before the id on the wire, so the two reads cannot be swapped.
            result = cache.ReadShort();
            mailId = cache.ReadInt();

            Debug.LogError("提取附件-----25003    result:" + result + "mailId:" + mailId);
        }
    }
    #endregion

    /// <summary>
		  ///25004 邮件已读
		  /// </summary>
		  public class MailRead_Write : WriteMessage
    {
        ///<summary>
        ///邮件id
        ///</summary>
		public int mailId;

        public void Send(int nMainCmd, int nCmd, Write_Cache cache)
        {
            // Same layout as the extract request: the header followed by one int mail id.
            int nLenth = SocketFunction.GetLenght(0, 0, 1, 0);

            cache.BeginWrite(nLenth, nMainCmd, nCmd);

            cache.WriteInt(mailId);

            cache.EndWrite(nLenth);

            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);

        }
    }

    #region 25004 邮件已读
    /// <summary>
    /// 25004 邮件已读
    /// </summary>
    public class MailRead_Read : ReadMessage
    {
        ///<summary>
        ///0:成功;
        ///1:未知错误
        ///</summary>
        public short result;

        ///<summary>
        ///邮件id
        ///</summary>
		public int mailId;

        public void Read(Read_Cache cache)
        {
            // Result and id are read in wire order; the id tells which mail the server marked as
            // read.
            result = cache.ReadShort();
            mailId = cache.ReadInt();
        }
    }
    #endregion


    /// <summary>
		  ///25005 联系我们
		  /// </summary>
		  public class ContactUs_Write : WriteMessage
    {
        ///<summary>
        ///反馈内容
        ///</summary>
        public string content;

        public void Send(int nMainCmd, int nCmd, Write_Cache cache)
        {
            // content is passed to GetLenght so the declared length includes the string written
            // below.
            int nLenth = SocketFunction.GetLenght(0, 0, 0, 0, content);

            cache.BeginWrite(nLenth, nMainCmd, nCmd);

            cache.WriteString(content);
            Debug.LogError("content:" + content);
            cache.EndWrite(nLenth);

            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);

        }
    }

    #region 25005 联系我们
    /// <summary>
    /// 25005 联系我们
    /// </summary>
    public class ContactUs_Read : ReadMessage
    {

        ///<summary>
        ///0:发送成功;
        ///1:发送过于频繁;
        ///2:失败;
        ///</summary>
		public byte result;

        public void Read(Read_Cache cache)
        {
            // This status is read as a single byte, while the other mail results in this class are
            // shorts.
            result = cache.ReadByte();
            Debug.LogError("反馈-----25005    result:" + result);
        }
    }
    #endregion
}
