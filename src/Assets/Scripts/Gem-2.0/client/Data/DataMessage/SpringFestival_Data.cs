/*
 * Client-side messages for a seasonal event. ReceiveSpringFestivalData logs each incoming
 * sub-command and passes it to one of the long-lived *_Read objects held below, which parse the
 * body from the game connection's read cache into public fields. Requests go out through *_Write
 * objects on the same connection, always under MainCmd_SpringFestival with the sub-command fixed
 * inside Send. Some Send methods take a Write_Cache from the caller, while the gift requests fetch
 * the connection's own writeCache. Every response reader overwrites its previous result, so only
 * the latest message of each kind is kept.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpringFestival_Data 
{
    /// <summary>
    /// Only a reader is held for the event state message; it is filled whenever that sub-command
    /// arrives.
    /// </summary>
    public SpringFestivalState_Read springFestivalState_Read = new SpringFestivalState_Read();

    public SpringFestivalRecharge_Write springFestivalRecharge_Write = new SpringFestivalRecharge_Write();
    public SpringFestivalRecharge_Read springFestivalRecharge_Read = new SpringFestivalRecharge_Read();
    public SpringFestivalRechargeRew_Write springFestivalRechargeRew_Write = new SpringFestivalRechargeRew_Write();
    public SpringFestivalRechargeRew_Read springFestivalRechargeRew_Read = new SpringFestivalRechargeRew_Read();

    public SpringFestivalRedPack_Write springFestivalRedPack_Write = new SpringFestivalRedPack_Write();
    public SpringFestivalRedPack_Read springFestivalRedPack_Read = new SpringFestivalRedPack_Read();
    public SpringFestivalRedPackRew_Write springFestivalRedPackRew_Write = new SpringFestivalRedPackRew_Write();
    public SpringFestivalRedPackRew_Read springFestivalRedPackRew_Read = new SpringFestivalRedPackRew_Read();

    /// <summary>
    /// Businesstax also has a reader but no request object in this class.
    /// </summary>
    public Businesstax_Read businesstax_Read = new Businesstax_Read();

    public MysteriousGift_Write mysteriousGift_Write = new MysteriousGift_Write();
    public MysteriousGift_Read mysteriousGift_Read = new MysteriousGift_Read();
    public MysteriousGiftState_Read mysteriousGiftState_Read = new MysteriousGiftState_Read();

    public SGiftState_Read sGiftState_Read = new SGiftState_Read();
    public SGiftBuy_Write sGiftBuy_Write = new SGiftBuy_Write();
    public SGiftBuy_Read sGiftBuy_Read = new SGiftBuy_Read();

    public SpringFestival_Data()
    {

    }

    /// <summary>
    /// Logs nCmd, then dispatches it. A sub-command without a case is logged and otherwise ignored.
    /// </summary>
    public void ReceiveSpringFestivalData(int nCmd)
    {
        Debug.Log("ReceiveSpringFestivalData" + nCmd); 
        switch (nCmd)
        {
            case (int)eSpringFestivalCmd.eSpringFestivalState:
                springFestivalState_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case (int)eSpringFestivalCmd.eSpringFestivalRecharge:
                springFestivalRecharge_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case (int)eSpringFestivalCmd.eSpringFestivalRechargeRew:
                springFestivalRechargeRew_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case (int)eSpringFestivalCmd.eSpringFestivalRedPack:
                springFestivalRedPack_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case (int)eSpringFestivalCmd.eSpringFestivalRedPackRew:
                springFestivalRedPackRew_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case (int)eSpringFestivalCmd.eBusinesstax:
                businesstax_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case (int)eSpringFestivalCmd.eMysteriousGift:
                mysteriousGift_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case (int)eSpringFestivalCmd.eMysteriousGiftState:
                mysteriousGiftState_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case (int)eSpringFestivalCmd.eS_GiftState:
                sGiftState_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case (int)eSpringFestivalCmd.eS_GiftBuyGift:
                sGiftBuy_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
        }
    }

    //春节活动按钮显示
    public class SpringFestivalState_Read : ReadMessage
    {
        public byte state;
        public void Read(Read_Cache cache)
        {
            // A single status byte that is stored as received; interpreting it is left to callers.
            state = cache.ReadByte();
            Debug.LogError("春节按钮状态:"+state);
        }
    }
    //充值活动
        //请求进度
    public class SpringFestivalRecharge_Write : WriteMessage
    {

        public SpringFestivalRecharge_Write()
        {
        }
        /// <summary>
        /// Sends a request with no body. Unlike the sell-staff writers, the main and sub-command
        /// are fixed here and only the cache comes from the caller.
        /// </summary>
        public void Send(Write_Cache cache)
        {
            int nlen = SocketFunction.GetLenght();
            cache.BeginWrite(nlen, (int)MainCmd.MainCmd_SpringFestival, (int)eSpringFestivalCmd.eSpringFestivalRecharge);
            cache.EndWrite(nlen);
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }
        //返回进度
    public class SpringFestivalRecharge_Read : ReadMessage
    {
        /// <summary>
        /// First field of the reply, read before the length-prefixed state list.
        /// </summary>
        public int vaule;
        public short len;
        public List<SpringFestivalState> rechargeStateList;
        public void Read(Read_Cache cache)
        {
            // A new list is built on every Read, so a reference taken earlier keeps the previous
            // states.
            rechargeStateList = new List<SpringFestivalState>();
            vaule = cache.ReadInt();
            Debug.Log("vaule" + vaule);
            len = cache.ReadShort();
            // Each entry is two bytes, id then state. A zero or negative len yields an empty list.
            for (int i = 0; i < len; i++)
            {
                SpringFestivalState s = new SpringFestivalState();
                s.id = cache.ReadByte();
                Debug.Log("id" + s.id);
                s.state = cache.ReadByte();
                Debug.Log("state" + s.state);
                rechargeStateList.Add(s);
            }
        }
    }
        //领取充值奖励
    public class SpringFestivalRechargeRew_Write : WriteMessage
    {
        public byte getId;
        public SpringFestivalRechargeRew_Write()
        {
        }
        public void Send(Write_Cache cache)
        {
            // getId is the only body byte, matching the 1 passed to GetLenght.
            int nlen = SocketFunction.GetLenght(1);
            cache.BeginWrite(nlen, (int)MainCmd.MainCmd_SpringFestival, (int)eSpringFestivalCmd.eSpringFestivalRechargeRew);
            cache.WriteByte(getId);
            cache.EndWrite(nlen);
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }
        //领取充值返回
    public class SpringFestivalRechargeRew_Read : ReadMessage
    {
        public byte result;
        public byte id;
        /// <summary>
        /// Reads a status byte, then the id it refers to, in that order.
        /// </summary>
        public void Read(Read_Cache cache)
        {
            result = cache.ReadByte();
            Debug.Log("result" + result);

            id = cache.ReadByte();
            Debug.Log("result" + result);
        }
    }

    //红包
        //请求进度
    public class SpringFestivalRedPack_Write : WriteMessage
    {
        public SpringFestivalRedPack_Write()
        {
        }
        /// <summary>
        /// Same empty-body request shape as the recharge progress request, under the red-pack
        /// sub-command.
        /// </summary>
        public void Send(Write_Cache cache)
        {
            int nlen = SocketFunction.GetLenght();
            cache.BeginWrite(nlen, (int)MainCmd.MainCmd_SpringFestival, (int)eSpringFestivalCmd.eSpringFestivalRedPack);
            cache.EndWrite(nlen);
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }
        //返回进度
    public class SpringFestivalRedPack_Read : ReadMessage
    {
        public short len;
        public List<SpringFestivalState> redPackStateList;
        /// <summary>
        /// Same layout as the recharge progress reply without the leading int: a short count, then
        /// id and state bytes per entry.
        /// </summary>
        public void Read(Read_Cache cache)
        {
            redPackStateList = new List<SpringFestivalState>();
            len = cache.ReadShort();
            Debug.Log("len" + len);
            for (int i = 0; i < len; i++)
            {
                SpringFestivalState s = new SpringFestivalState();
                s.id = cache.ReadByte();
                Debug.Log("id" + s.id);
                s.state = cache.ReadByte();
                Debug.Log("state" + s.state);
                redPackStateList.Add(s);
            }

        }
    }

        //领取红包奖励
    public class SpringFestivalRedPackRew_Write : WriteMessage
    {
        public byte getId;
        public SpringFestivalRedPackRew_Write()
        {
        }
        public void Send(Write_Cache cache)
        {
            // One-byte body carrying getId, framed like the recharge reward request.
            int nlen = SocketFunction.GetLenght(1);
            cache.BeginWrite(nlen, (int)MainCmd.MainCmd_SpringFestival, (int)eSpringFestivalCmd.eSpringFestivalRedPackRew);
            cache.WriteByte(getId);
            cache.EndWrite(nlen);
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }
        //领取红包返回
    public class SpringFestivalRedPackRew_Read : ReadMessage
    {
        public byte result;
        public byte id;
        /// <summary>
        /// Status byte followed by the id it refers to.
        /// </summary>
        public void Read(Read_Cache cache)
        {
            result = cache.ReadByte();
            Debug.Log("result" + result);
            id = cache.ReadByte();
            Debug.Log("id" + id);
        }
    }
  
    /// <summary>
    /// Shared by the recharge and red-pack replies. id and state are stored as int but read from
    /// single bytes, so each holds a value from 0 to 255.
    /// </summary>
    public class SpringFestivalState
    {
        public int id;
        public int state;
    }

    public class Businesstax_Read : ReadMessage
    {
        public long costGold;
        public int day;
        /// <summary>
        /// costGold is read before day; the order must follow the message layout.
        /// </summary>
        public void Read(Read_Cache cache)
        {
            costGold = cache.ReadLong();
            day = cache.ReadInt();
            Debug.Log("costGold:" + costGold);
        }
    }

    //神秘小礼物
        //请求购买
    public class MysteriousGift_Write : WriteMessage
    {
        /// <summary>
        /// Builds the request in the connection's own writeCache rather than one passed in, so
        /// callers need no cache argument.
        /// </summary>
        public void Send()
        {
            Write_Cache cache = ClientSocketData.clientTcp_Game.clientTcp.writeCache;
            int nlen = SocketFunction.GetLenght();
            cache.BeginWrite(nlen, (int)MainCmd.MainCmd_SpringFestival, (int)eSpringFestivalCmd.eMysteriousGift);
            cache.EndWrite(nlen);
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }
        //购买返回
    public class MysteriousGift_Read : ReadMessage
    {
        public int staffId;//员工id
        public int gold;//钻石
        /// <summary>
        /// Reads staffId, then gold, both as ints.
        /// </summary>
        public void Read(Read_Cache cache)
        {
            staffId = cache.ReadInt();
            Debug.Log("staffId " + staffId);
            gold = cache.ReadInt();
            Debug.Log("id" + gold);
        }
    }

        //神秘小礼物可见状态请求
    public class MysteriousGiftState_Write : WriteMessage
    {
        /// <summary>
        /// Same empty-body request as MysteriousGift_Write, but under the gift visibility
        /// sub-command.
        /// </summary>
        public void Send()
        {
            Write_Cache cache = ClientSocketData.clientTcp_Game.clientTcp.writeCache;
            int nlen = SocketFunction.GetLenght();
            cache.BeginWrite(nlen, (int)MainCmd.MainCmd_SpringFestival, (int)eSpringFestivalCmd.eMysteriousGiftState);
            cache.EndWrite(nlen);
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);        
        }
    }
        //神秘小礼物可见状态响应
    public class MysteriousGiftState_Read : ReadMessage
    {
        public byte state;
        /// <summary>
        /// One status byte, stored as received.
        /// </summary>
        public void Read(Read_Cache cache)
        {
            state = cache.ReadByte();
            Debug.Log("state" + state);
        }
    }

    //S级小礼物活动状态响应
    public class SGiftState_Read : ReadMessage
    {
        public byte state;
        /// <summary>
        /// One status byte, stored as received.
        /// </summary>
        public void Read(Read_Cache cache)
        {
            state = cache.ReadByte();
            Debug.Log("state" + state);
        }
    }

    //S级小礼物购买请求
    public class SGiftBuy_Write : WriteMessage
    {
        /// <summary>
        /// Empty-body purchase request, built in the connection's own writeCache like the other
        /// gift requests.
        /// </summary>
        public void Send()
        {
            Write_Cache cache = ClientSocketData.clientTcp_Game.clientTcp.writeCache;
            int nlen = SocketFunction.GetLenght();
            cache.BeginWrite(nlen, (int)MainCmd.MainCmd_SpringFestival, (int)eSpringFestivalCmd.eS_GiftBuyGift);
            cache.EndWrite(nlen);
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }
    //S级小礼物购买返回
    public class SGiftBuy_Read : ReadMessage
    {
        public short len;
        public int[] staffIdArray;
        public int gold;
        /// <summary>
        /// len sizes the array exactly, and gold is read only after all len ids, so where gold sits
        /// depends on len. Example: len 2 reads two ints into staffIdArray, then gold. A negative
        /// len makes the array allocation throw before gold is read.
        /// </summary>
        public void Read(Read_Cache cache)
        {
            len = cache.ReadShort();
            staffIdArray = new int[len];
            for (int i = 0; i < len; i++ )
            {
                staffIdArray[i] = cache.ReadInt();
            }

            gold = cache.ReadInt();
            Debug.Log("gold" + gold);
        }
    }
}
