/*
 * Client-side message handling for a staff auction activity. ReceiveSellStaffData sends each
 * incoming sub-command to a nested *_Read object, which parses the body from the game connection's
 * shared read cache into its public fields for other code to pick up. The nested *_Write objects
 * frame requests and send them on the same connection. Most readers are reused and overwritten on
 * each message, but add-staff messages are kept as separate objects in a queue. isOpenNow is
 * toggled by the countdown and close readers through the global ClientSocketData.sellStaffData
 * instance, because nested classes cannot reach an enclosing object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SellStaff_Data
{
    /// <summary>
    /// Set true by a countdown message and false by a close-activity message. Both go through the
    /// global sell-staff instance, and nothing else in this class changes it.
    /// </summary>
    public bool isOpenNow = false;
    public OpenSellStaffPanel_Write openSellStaffPanel_Write = new OpenSellStaffPanel_Write();
    public OpenSellStaffPanel_Read openSellStaffPanel_Read = new OpenSellStaffPanel_Read();
    public AddMoney_Write addMoney_Write = new AddMoney_Write();
    public AddMoney_Read addMoney_Read = new AddMoney_Read();
    public CountDown_Write countDown_Write = new CountDown_Write();
    public CountDown_Read countDown_Read = new CountDown_Read();
    public ResultCompany_Write resultCompany_Write = new ResultCompany_Write();
    public ResultCompany_Read resultCompany_Read = new ResultCompany_Read();
    public CloseActivity_Write closeActivity_Write = new CloseActivity_Write();
    public CloseActivity_Read closeActivity_Read = new CloseActivity_Read();
    /// <summary>
    /// Holds every add-staff message parsed since a consumer last drained it, oldest first. Each
    /// entry is a separate object, so later messages never alter earlier ones.
    /// </summary>
    public Queue<AddStaff_Read> addstaffQueue = new Queue<AddStaff_Read>();
    public AddStaff_Write addStaff_Write = new AddStaff_Write();
    /// <summary>
    /// Always points to the most recently parsed add-staff message, which is also the newest item
    /// in addstaffQueue.
    /// </summary>
    public AddStaff_Read addStaff_Read = new AddStaff_Read();
    public SellStaff_Data()
    {

    }

    /// <summary>
    /// Parses the body for sub-command nCmd from the game client's read cache into the matching
    /// reader. A command with no case here is ignored, and nothing is read for it.
    /// </summary>
    public void ReceiveSellStaffData(int nCmd)
    {
        switch (nCmd)
        {
            case (int)eSellStaffCmd.eOpenSellStaffPanel:
                openSellStaffPanel_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case (int)eSellStaffCmd.eAddMoney:
                addMoney_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case (int)eSellStaffCmd.eCountDown:
                countDown_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case (int)eSellStaffCmd.eResultCompany:
                resultCompany_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case (int)eSellStaffCmd.eCloseActivity:
                closeActivity_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case (int)eSellStaffCmd.eAddStaff:
                // A fresh reader per message is required because the queue stores references.
                // Reusing one object would make every queued entry show only the latest staff.
                addStaff_Read = new AddStaff_Read();
                addStaff_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                addstaffQueue.Enqueue(addStaff_Read);
                break;
        }
    }




    //打开拍卖员工面板
    public class OpenSellStaffPanel_Write : WriteMessage
    {
        public byte state;
        public OpenSellStaffPanel_Write()
        {
        }
        /// <summary>
        /// Frames a one-byte body: the 1 passed to GetLenght matches the single WriteByte between
        /// BeginWrite and EndWrite. The caller supplies the main and sub-command numbers.
        /// </summary>
        public void Send(int nMainCmd, int nCmd, Write_Cache cache)
        {
            int nlen = SocketFunction.GetLenght(1);
            cache.BeginWrite(nlen, nMainCmd, nCmd);
            cache.WriteByte(state);
            cache.EndWrite(nlen);
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }
    public class OpenSellStaffPanel_Read : ReadMessage
    {
        public byte state;
        public int staffId;
        public short len;
        public List<SellStaffRankInfo> staffRankList = new List<SellStaffRankInfo>();
        public long myPrice;
        public int curNum;
        public int myRank;
        public int leftTime;
        public short skillLen;
        public List<int> skillList = new List<int>();
        public class SellStaffRankInfo
        {
            public int rank;
            public int lastRank;
            public int playerId;
            public string companyName;
            public int companyIcon;
            public long price;
        }

        /// <summary>
        /// Counts ranking entries whose lastRank is above 1. The count chooses the sort key below
        /// and is reset to 0 on every Read.
        /// </summary>
        public int isFirstRank;
        public void Read(Read_Cache cache)
        {
            state = cache.ReadByte();
            staffId = cache.ReadInt();
            len = cache.ReadShort();
            // Both lists are cleared and refilled in place, so any code holding a reference to
            // staffRankList or skillList sees the new contents after each Read.
            staffRankList.Clear();
            SellStaffRankInfo t = null;
            isFirstRank = 0;
            // len comes from the wire; a zero or negative value leaves the ranking list empty.
            for (int i = 0; i < len; i++)
            {
                t = new SellStaffRankInfo();
                t.rank = cache.ReadInt();
                t.lastRank = cache.ReadInt();
                t.playerId = cache.ReadInt();
                t.companyName = cache.ReadString();
                t.companyIcon = cache.ReadInt();
                t.price = cache.ReadLong();
                staffRankList.Add(t);
                if (t.lastRank > 1)
                {
                    isFirstRank++;
                }
            }
            // With more than one entry whose lastRank is above 1, entries are ordered by lastRank;
            // otherwise they are ordered by rank. Example: lastRank values 3, 0, 2 give a count of
            // 2, so the list becomes 0, 2, 3 by lastRank. List.Sort is not stable, so entries with
            // equal keys may swap.
            if (isFirstRank > 1)
            {
                staffRankList.Sort((x, y) => x.lastRank.CompareTo(y.lastRank));
            }
            else
            {
                staffRankList.Sort((x, y) => x.rank.CompareTo(y.rank));
            }
            // These fields follow the whole ranking block on the wire, so they can only be read
            // after every entry has been consumed.
            myPrice = cache.ReadLong();
            curNum = cache.ReadInt();
            myRank = cache.ReadInt();
            leftTime = cache.ReadInt();
            skillLen = cache.ReadShort();
            skillList.Clear();
            for (int i = 0; i < skillLen; i++)
            {
                skillList.Add(cache.ReadInt());
            }
            Debug.LogError("打开拍卖面板, 5s推送一次 leftTime：" + leftTime + "len:" + staffRankList.Count + "state:" + state + "staffId:" + staffId + "myPrice:" + myPrice);
        }
    }
    //竞价
    public class AddMoney_Write : WriteMessage
    {
        /// <summary>
        /// Written as the raw byte; Send does not check it against the values listed in the
        /// trailing comment.
        /// </summary>
        public byte operate;//0 重加价，1追加
        public AddMoney_Write()
        {
        }
        public void Send(int nMainCmd, int nCmd, Write_Cache cache)
        {
            // Same one-byte framing as the panel request, with operate as the only body field.
            int nlen = SocketFunction.GetLenght(1);
            cache.BeginWrite(nlen, nMainCmd, nCmd);
            cache.WriteByte(operate);
            cache.EndWrite(nlen);
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }
    /// <summary>
    /// Reply to a bid: a status byte, then the player's current price, read in that order.
    /// </summary>
    public class AddMoney_Read : ReadMessage
    {
        public byte result;
        public long myPrice;
        public void Read(Read_Cache cache)
        {
            result = cache.ReadByte();
            myPrice = cache.ReadLong();
        }
    }
    //倒计时开始
    public class CountDown_Write : WriteMessage
    {
        public CountDown_Write()
        {
        }
        public void Send(int nMainCmd, int nCmd, Write_Cache cache)
        {
            // No body fields are written between BeginWrite and EndWrite, which matches the 0
            // passed to GetLenght.
            int nlen = SocketFunction.GetLenght(0);
            cache.BeginWrite(nlen, nMainCmd, nCmd);
            cache.EndWrite(nlen);
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }

    public class CountDown_Read : ReadMessage
    {
        /// <summary>
        /// Reads nothing from the cache. Receiving this sub-command is enough to set the shared
        /// open flag on the global sell-staff instance.
        /// </summary>
        public void Read(Read_Cache cache)
        {
            Debug.LogError("员工拍卖界面开启");
            ClientSocketData.sellStaffData.isOpenNow = true;
        }
    }
    //结算公司
    public class ResultCompany_Write : WriteMessage
    {
        public ResultCompany_Write()
        {
        }
        public void Send(int nMainCmd, int nCmd, Write_Cache cache)
        {
            int nlen = SocketFunction.GetLenght(0);
            cache.BeginWrite(nlen, nMainCmd, nCmd);
            cache.EndWrite(nlen);
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }
    public class ResultCompany_Read : ReadMessage
    {
        public string companyName;
        /// <summary>
        /// Read does not fill this field, so it keeps "1" whatever the message contains.
        /// </summary>
        public string companyIcon = "1";
        public void Read(Read_Cache cache)
        {
            // companyName is the only field taken from the wire for this message.
            companyName = cache.ReadString();
        }
    }

    //关闭活动
    public class CloseActivity_Write : WriteMessage
    {
        public CloseActivity_Write()
        {
        }
        public void Send(int nMainCmd, int nCmd, Write_Cache cache)
        {
            int nlen = SocketFunction.GetLenght(0);
            cache.BeginWrite(nlen, nMainCmd, nCmd);
            cache.EndWrite(nlen);
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }

    public class CloseActivity_Read : ReadMessage
    {
        public void Read(Read_Cache cache)
        {
            // Clears the same global flag that CountDown_Read sets, again without reading any
            // bytes.
            ClientSocketData.sellStaffData.isOpenNow = false;
        }
    }



    //添加员工推送
    public class AddStaff_Write : WriteMessage
    {
        public AddStaff_Write()
        {
        }
        public void Send(int nMainCmd, int nCmd, Write_Cache cache)
        {
            // Same empty-body framing as the other zero-length requests in this file.
            int nlen = SocketFunction.GetLenght(0);
            cache.BeginWrite(nlen, nMainCmd, nCmd);
            cache.EndWrite(nlen);
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }

    public class AddStaff_Read : ReadMessage
    {
        public int staffId;
        public int baseId;
        public short len;
        public List<int> skillList;
        private int skillId;
        /// <summary>
        /// Reads staffId, baseId, a short count, then that many ints in order. skillList is a new
        /// list on every Read, so a queued entry's skills never change afterwards.
        /// </summary>
        public void Read(Read_Cache cache)
        {
            staffId = cache.ReadInt();
            Debug.LogError("staffId:"+staffId);
            baseId = cache.ReadInt();
            Debug.LogError("baseId:" + baseId);
            len = cache.ReadShort();
            skillList = new List<int>();
            for (int i = 0; i < len; i++)
            {
                skillId = cache.ReadInt();
                skillList.Add(skillId);
            }
        }
    }
}
