/*
 * Keeps the client's announcements and a rolling chat history, and parses the packets numbered
 * 11090, 11001 and 11002 in the comments into them. ReceiveCueData sends sub-command 90 to the
 * announcement reader and sub-commands 1 and 2 to new world or private chat readers, all reading
 * the game connection's shared read cache. Successful chat messages are wrapped in TalkType and
 * appended to talkList, which is trimmed to the newest 25. The two chat writers send to main
 * command 11 with sub-commands 1 and 2, the same sub-commands handled here on receipt.
 */
using UnityEngine;
using System.Collections.Generic;
 
///<summary>
/// 消息封装
/// </summary>
public class News_Data
{
    public Cue_Read    cue_Read = new Cue_Read();//公告


    /// <summary>
    /// Mixed world and private chat history, oldest first, capped at 25 entries by ReceiveCueData.
    /// </summary>
    public List<TalkType> talkList = new List<TalkType>();

    public TalkWorld_Read      talkWorld_Read      = new TalkWorld_Read();//世界
    public TalkWorld_Write     talkWorld_Write     = new TalkWorld_Write();//世界
    public TalkPrivate_Read talkPrivate_Read = new TalkPrivate_Read();//私聊
    public TalkPrivate_Write    talkPrivate_Write   = new TalkPrivate_Write();//私聊





    /// <summary>
    /// Sub-commands other than 90, 1 and 2 match no case and leave the read cache unread.
    /// </summary>
    public void ReceiveCueData(int nCmd)
    {
        Debug.Log("ReceiveCueData"+nCmd);
        switch (nCmd)
        {
            case 90://11090 公告
            
                cue_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;


            case 1://11001 世界
                // A new reader is created for every message because talkList stores the reader
                // object itself; reusing one instance would make every stored entry show the
                // latest message.
                talkWorld_Read = new TalkWorld_Read(); 
                talkWorld_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                // Messages with a non-zero result are parsed but not added to the history.
                if (talkWorld_Read.result != 0)
                    break;
                TalkType type = new TalkType();
                type.type = 0;
                type.talkWorld_Read = talkWorld_Read;
                talkList.Add(type);
                // Because the check runs after each single add, the list never exceeds 25; adding
                // a 26th message drops the entry at index 0.
                if (talkList.Count > 25)
                {
                    talkList.Remove(talkList[0]);
                }
                break;
            case 2://11002 私聊
                talkPrivate_Read = new TalkPrivate_Read();
                talkPrivate_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                if (talkPrivate_Read.result != 0)
                {
                    // Returning here ends the method just as break would, since no code follows
                    // the switch.
                    return;
                }

                // Reuses the type variable declared in the world case, which is in scope for the
                // whole switch block.
                type = new TalkType();
                type.type = 1;
                type.talkPrivate_Read = talkPrivate_Read;
                talkList.Add(type);
                if (talkList.Count > 25)
                {
                    talkList.Remove(talkList[0]);
                }
                break;
          
        }
    }

    /// <summary>
    /// 11090 公告
    /// </summary>
    public class Cue_Read
    {
        //公告队列
        public Dictionary<int, CueType> newQueue;


        public Cue_Read()
        {
            newQueue = new Dictionary<int, CueType>();
        }

        /// <summary>
        /// Wire order is the int id, a short line count, then that many strings.
        /// </summary>
        public void Read(Read_Cache cache)
        {
            CueType cueType = new CueType();
            cueType.id = cache.ReadInt();
            Debug.Log("cueId:" + cueType.id);
            cueType.len = cache.ReadShort();
            cueType.info = new string[cueType.len];
            for (int i = 0; i < cueType.len; i++)
            {
                cueType.info[i] = cache.ReadString();

                Debug.Log("cueType.info[i]:" + cueType.info[i]);

            }
            // A repeated id keeps the first stored announcement and discards the new one; newQueue
            // is never cleared in this class.
            if (!newQueue.ContainsKey(cueType.id))
            {
                newQueue.Add(cueType.id, cueType);
            }  
            Debug.Log("read 11090 succful");
        }
    }

    /// <summary>
    /// The type value decides which reader field holds the message: 0 uses talkWorld_Read and 1
    /// uses talkPrivate_Read. ReceiveCueData does not set notice.
    /// </summary>
    public class TalkType
    {
        //0:世界  1:私聊
        public int type;
        public TalkWorld_Read talkWorld_Read;
        public TalkPrivate_Read talkPrivate_Read;
        public string notice;
    }


    /// <summary>
    /// 11001 发送世界聊天
    /// </summary>
    public class TalkWorld_Write : WriteMessage
    {
        public string str;
       
         /// <summary>
         /// Main command 11 and sub-command 1 are fixed here rather than passed in as the mail
         /// writers do.
         /// </summary>
         public void Send(Write_Cache cache)
        {
            int len = SocketFunction.GetLenght(0, 0, 0, 0, str);
            cache.BeginWrite(len, 11, 1);
            cache.WriteString(str);
            cache.EndWrite(len);
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }   
    }

    /// <summary>
    /// 处理世界聊天
    /// </summary>
    public class TalkWorld_Read : ReadMessage
    {
        ///<summary>
        ///0:成功
        ///1:内容不合法
        ///2:VIP等级不够
        ///2:禁言中
        ///3:发送过于频繁
        ///</summary>
		public byte result;

        public int companyId;
        public byte isVip;
        public string companyName;
        public string str;

        /// <summary>
        /// Every field is read even when result is non-zero, so the cache is consumed the same way
        /// whether or not the message succeeded.
        /// </summary>
        public void Read(Read_Cache cache)
        {
            result = cache.ReadByte();
            Debug.LogError("result" + result);
            companyId = cache.ReadInt();
            Debug.LogError("companyId" + companyId);
            isVip = cache.ReadByte();
            Debug.LogError("isVip" + isVip);
            companyName = cache.ReadString();
            Debug.LogError("companyName" + companyName);
            str = cache.ReadString();
            Debug.LogError("str" + str);
        }
    }

    public class WorlkTalkInfo
    {
        public int companyId;
        public byte isVip;
        public string companyName;
        public string str;
    }


    /// <summary>
    /// 私聊数据包
    /// </summary>
    public class TalkPrivate_Write : WriteMessage
    {
        //内容
        public string str;
        //对方ID
        public int companyId;
      
        /// <summary>
        /// The string is written before the recipient id, and the 1 passed to GetLenght comes with
        /// that one int field.
        /// </summary>
        public void Send(Write_Cache cache)
        {
            int len = SocketFunction.GetLenght(0, 0, 1, 0, str);
            cache.BeginWrite(len, 11, 2);
            cache.WriteString(str);
            cache.WriteInt(companyId);
            cache.EndWrite(len);
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }

    /// <summary>
    /// 处理私聊
    /// </summary>
    public class TalkPrivate_Read : ReadMessage
    {
        ///<summary>
        ///0:成功
        ///1:内容不合法
        ///2:发送信息过长
        ///3:对方VIP等级不足
        ///4:一次发送信息过多
        ///</summary>
        public byte result;

        public int sendCompanyId;
        public byte sendIsVip;
        public string sendCompanyName;

        public int getCompanyId;
        public byte getIsVip;
        public string getCompanyName;

        public string str;

        /// <summary>
        /// Sender fields come before receiver fields on the wire, each as an int id, a byte VIP
        /// flag and a name string, followed by the message text.
        /// </summary>
        public void Read(Read_Cache cache)
        {
            result = cache.ReadByte();
            Debug.LogError("result" + result);
            sendCompanyId = cache.ReadInt();
            Debug.LogError("sendCompanyId" + sendCompanyId);
            sendIsVip = cache.ReadByte();
            Debug.LogError("sendIsVip" + sendIsVip);
            sendCompanyName = cache.ReadString();
            Debug.LogError("sendCompanyName" + sendCompanyName);

             getCompanyId = cache.ReadInt();
            Debug.LogError("getCompanyId" + getCompanyId);
            getIsVip = cache.ReadByte();
            Debug.LogError("getIsVip" + getIsVip);
            getCompanyName = cache.ReadString();
            Debug.LogError("getCompanyName" + getCompanyName);

            str = cache.ReadString();
            Debug.LogError("str" + str);
        }

    }


    public class PrivateTalkInfo
    {
        public int companyId;
        public byte isVip;
        public string companyName;
        public string str;
    }



    #region 结构体

    /// <summary>
		  /// 公告
		  /// </summary>
		  public struct CueType {
        /// <summary>
        /// CueType is a struct, so newQueue stores copies of id and len, while the info array is
        /// still shared by reference.
        /// </summary>
        public int	id ;
        public short	len ;
        public string[]	info;   
    };

  

    #endregion
}
