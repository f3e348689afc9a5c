/*
 * Parses and sends the welfare messages of the game TCP connection, all under MainCmd_Welfare.
 * Each sub-command has a public writer and a public reader instance, created with this component.
 * A writer builds a frame in a Write_Cache: it computes a length, calls BeginWrite with the main
 * and sub command, writes any payload, calls EndWrite with the same length, and hands
 * cache.m_Buffer to AsyncSendMessage. ReceiveWelfareData is the inbound path: it picks the reader
 * by sub-command and lets it consume the shared read cache. Readers overwrite their public fields
 * on every call, and other code reads the results from these instances.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.Common;

public class Welfare_Data: MonoBehaviour
{
    public Welfare_Data()
    {
    }

    /// <summary>
    /// Call this only when the readCache of the game connection holds the body of a welfare reply,
    /// because the chosen reader consumes it field by field in the order the server wrote them. A
    /// sub-command with no case is ignored and nothing is read. WelfareCMD_HaveLoginRew has a case,
    /// but it reads nothing either.
    /// </summary>
    public void ReceiveWelfareData(int nCmd)
    {
        switch (nCmd)
        {
            case (int)Constants.WelfareCMD.WelfareCMD_Welfare:        // 福利信息
                {
                    welfare_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                }
                break;
            case (int)Constants.WelfareCMD.WelfareCMD_GetWelfare:     // 领取福利奖励
                {
                    getWelfare_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                }
                break;
            case (int)Constants.WelfareCMD.WelfareCMD_FirstPay:       // 首次充值
                {
                    firstPay_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                }
                break;
            case (int)Constants.WelfareCMD.WelfareCMD_GetFirstPayReward:  // 领取首充奖励
                {
                    getFirstPayReward_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                }
                break;
            case (int)Constants.WelfareCMD.WelfareCMD_GetSiginInPanel:    // 领取签到信息
                {
                    getSiginInPanel_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);            
                }
                break;
            case (int)Constants.WelfareCMD.WelfareCMD_SiginIn:            // 签到
                {
                    siginIn_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                }
                break;
            case (int)Constants.WelfareCMD.WelfareCMD_Lottery:            // 抽奖
                {
                    lottery_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                }
                break;
            case (int)Constants.WelfareCMD.WelfareCMD_HaveLoginRew:       // 有无登录奖励
                {
                
                }
                break;
            case (int)Constants.WelfareCMD.WelfareCMD_GetLoginRew:       // 领取登录奖励
                {
                    getLoginRew_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                }
                break;
            case (int)Constants.WelfareCMD.WelfareCMD_GetActivateRew:    // 获取激活码巨献
                {
                    getActivateRew_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                }
                break;
            case (int)Constants.WelfareCMD.WelfareCMD_ShareState:        // 分享状态
                {
                    shareState_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                }
                break;
            case (int)Constants.WelfareCMD.WelfareCMD_ShareEvent:        // 分享奖励
                {
                    shareEvent_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                }
                break;
            case (int)Constants.WelfareCMD.WelfareCMD_RechargeInfo:        // 获取充值折扣
                {
                    rechargeInfo_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                }
                break;
            case (int)Constants.WelfareCMD.WelfareCMD_RechargeRew:        // 获取领取充值折扣奖励
                {
                    rechargeRew_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                }
                break;
            case (int)Constants.WelfareCMD.WelfareCMD_BuyMoney:        // 购买钻石
                {
                    buyMoney_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                }
                break;
        }
    }
    // 福利信息
    public Welfare_Read welfare_Read = new Welfare_Read();
    /// <summary>
    /// Requests the welfare list. The frame carries nothing beyond the command header.
    /// </summary>
    public class Welfare_Write : WriteMessage
    {
        public Welfare_Write()
        {
        }
        public void Send(Write_Cache cache)
        {

            // The length is computed before any writing and passed unchanged to both BeginWrite
            // and EndWrite. Every Send method in this class follows that pattern.
            int lenght = SocketFunction.GetLenght(0, 0, 0, 0);

            Debug.Log("(int)Constants.MainCMD.MainCmd_Welfare =" + (int)Constants.MainCMD.MainCmd_Welfare);
            Debug.Log("(int)Constants.WelfareCMD.WelfareCMD_Welfare =" + (int)Constants.WelfareCMD.WelfareCMD_Welfare);

            cache.BeginWrite(lenght, (int)Constants.MainCMD.MainCmd_Welfare,
                (int)Constants.WelfareCMD.WelfareCMD_Welfare);

            cache.EndWrite(lenght);

            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }
    /// <summary>
    /// These writer and reader instances live as long as the component, so each reader's fields
    /// keep the last reply of its kind until the next one arrives.
    /// </summary>
    public Welfare_Write welfare_Write = new Welfare_Write();

    public class Welfare_Read : ReadMessage
    {
        /// <summary>
        /// Set to true at the start of each Read and never cleared in this class, so it shows that
        /// welfareList has been filled at least once.
        /// </summary>
        public bool isHaveWelfareData;

        public List<Welfare> welfareList;

        public Welfare_Read()
        {
        }
        /// <summary>
        /// Reply layout is a short count, then a short id and a byte status for each entry. A new
        /// list replaces the old one on every call. Because ReadShort gives a signed count, zero or
        /// a negative value leaves the list empty. For example, a count of 2 followed by (3,1) and
        /// (7,0) yields two Welfare objects in that order.
        /// </summary>
        public void Read(Read_Cache cache)
        {
            isHaveWelfareData = true;
            welfareList = new List<Welfare>();
            short index = cache.ReadShort();
            for (int i = 0; i < index; i++)
            {
                Welfare welfare = new Welfare();
                welfare.id = cache.ReadShort();
                welfare.status = cache.ReadByte();

                Debug.Log("id:"+welfare.id + "status:"+welfare.status);

                welfareList.Add(welfare);
            }
        }
    }

    public class Welfare
    {
        public int id;
        public byte status;

        public Welfare()
        {
        }
    }
    // 领取福利奖励
    public GetWelfare_Write getWelfare_Write = new GetWelfare_Write();
    public class GetWelfare_Write : WriteMessage
    {
        public GetWelfare_Write()
        {
        }
        /// <summary>
        /// The welfare id is the only payload, written as a short between BeginWrite and EndWrite.
        /// </summary>
        public void Send(Write_Cache cache, short id)
        {
            int lenght = SocketFunction.GetLenght(0, 1, 0, 0);
            cache.BeginWrite(lenght, (int)Constants.MainCMD.MainCmd_Welfare,
                (int)Constants.WelfareCMD.WelfareCMD_GetWelfare);
            cache.WriteShort(id);

            cache.EndWrite(lenght);

            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }
    public GetWelfare_Read getWelfare_Read = new GetWelfare_Read();
    public class GetWelfare_Read : ReadMessage
    {
        public byte result;
        public int welfareId;
        public GetWelfare_Read()
        {
        }
        /// <summary>
        /// Reply layout is a byte result followed by a short welfare id, which is widened into the
        /// int field. The two must be read in this order.
        /// </summary>
        public void Read(Read_Cache cache)
        {
            result = cache.ReadByte();

            Debug.Log("result" + result);
            
            welfareId = cache.ReadShort();

            Debug.Log("welfareId" + welfareId);
        }
    }
    // 首次充值
    public FirstPay_Write firstPay_Write = new FirstPay_Write();
    public class FirstPay_Write : WriteMessage
    {
        public FirstPay_Write()
        {
        }
        /// <summary>
        /// This request has no payload. The first-pay reward, sign-in panel, sign-in, lottery,
        /// login reward, recharge info and diamond purchase requests have the same shape and differ
        /// only in the sub-command.
        /// </summary>
        public void Send(Write_Cache cache)
        {
            int lenght = SocketFunction.GetLenght();
            cache.BeginWrite(lenght, (int)Constants.MainCMD.MainCmd_Welfare,
                (int)Constants.WelfareCMD.WelfareCMD_FirstPay);
            cache.EndWrite(lenght);
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }
    public FirstPay_Read firstPay_Read = new FirstPay_Read();
    public class FirstPay_Read : ReadMessage
    {
        public byte result;
        public FirstPay_Read()
        {
        }
        /// <summary>
        /// The reply is a single result byte, and nothing else is consumed from the cache.
        /// </summary>
        public void Read(Read_Cache cache)
        {
            result = cache.ReadByte();
        }
    }
    // 领取首充奖励
    public GetFirstPayReward_Write getFirstPayReward_Write = new GetFirstPayReward_Write();
    public class GetFirstPayReward_Write : WriteMessage
    {
        public GetFirstPayReward_Write()
        {
        }
        public void Send(Write_Cache cache)
        {
            int lenght = SocketFunction.GetLenght();
            cache.BeginWrite(lenght, (int)Constants.MainCMD.MainCmd_Welfare,
                (int)Constants.WelfareCMD.WelfareCMD_GetFirstPayReward);
            cache.EndWrite(lenght);
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }
    public GetFirstPayReward_Read getFirstPayReward_Read = new GetFirstPayReward_Read();
    public class GetFirstPayReward_Read : ReadMessage
    {
        public byte result;
        public GetFirstPayReward_Read()
        {
        }
        public void Read(Read_Cache cache)
        {
            result = cache.ReadByte();
        }
    }

    // 签到信息
    public GetSiginInPanel_Write getSiginInPanel_Write = new GetSiginInPanel_Write();
    public class GetSiginInPanel_Write : WriteMessage
    {
        public GetSiginInPanel_Write()
        {
        }
        public void Send(Write_Cache cache)
        {
            int lenght = SocketFunction.GetLenght();
            cache.BeginWrite(lenght, (int)Constants.MainCMD.MainCmd_Welfare,
                (int)Constants.WelfareCMD.WelfareCMD_GetSiginInPanel);
            cache.EndWrite(lenght);
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }
    public GetSiginInPanel_Read getSiginInPanel_Read = new GetSiginInPanel_Read();
    public class GetSiginInPanel_Read : ReadMessage
    {
        public byte isSigin;
        public byte lotteryTime;
        public byte siginDay;

        public short len;
        public List<SiginType> siginTypeList;

        public GetSiginInPanel_Read()
        {
        }
        /// <summary>
        /// Reply layout is three bytes (isSigin, lotteryTime, siginDay in that order), a short
        /// entry count kept in len, then a byte id and a byte level for each entry. The list is
        /// rebuilt on every call. For example, len 2 followed by the bytes 1,3,2,5 gives the
        /// entries (1,3) and (2,5).
        /// </summary>
        public void Read(Read_Cache cache)
        {
            isSigin = cache.ReadByte();
            Debug.Log("已经签到" + isSigin);
            lotteryTime = cache.ReadByte();
            Debug.Log("lotteryTime" + lotteryTime);
            siginDay = cache.ReadByte();
            Debug.Log("siginTime" + siginDay);
            len = cache.ReadShort();
            Debug.Log("len" + len);

            siginTypeList = new List<SiginType>();

            for (int i = 0; i < len; i++)
            {
                SiginType siginType = new SiginType();
                siginType.id = cache.ReadByte();
                Debug.Log("siginType.id " + siginType.id);
                siginType.level = cache.ReadByte();
                Debug.Log("siginType.level " + siginType.level);
                siginTypeList.Add(siginType);
            }
  
        }
    }
    // 签到
    public SiginIn_Write siginIn_Write = new SiginIn_Write();
    public class SiginIn_Write : WriteMessage
    {
        public SiginIn_Write()
        {
        }
        public void Send(Write_Cache cache)
        {
            int lenght = SocketFunction.GetLenght();
            cache.BeginWrite(lenght, (int)Constants.MainCMD.MainCmd_Welfare,
                (int)Constants.WelfareCMD.WelfareCMD_SiginIn);
            cache.EndWrite(lenght);
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }
    public SiginIn_Read siginIn_Read = new SiginIn_Read();
    public class SiginIn_Read : ReadMessage
    {
        public byte reslut;//签到
        public SiginIn_Read()
        {
        }
        public void Read(Read_Cache cache)
        {
            reslut = cache.ReadByte();
            Debug.Log("SiginIn_Read reslut" + reslut);

        }
    }
    // 抽奖
    public Lottery_Write lottery_Write = new Lottery_Write();
    public class Lottery_Write : WriteMessage
    {
        public Lottery_Write()
        {
        }
        public void Send(Write_Cache cache)
        {
            int lenght = SocketFunction.GetLenght();
            cache.BeginWrite(lenght, (int)Constants.MainCMD.MainCmd_Welfare,
                (int)Constants.WelfareCMD.WelfareCMD_Lottery);
            cache.EndWrite(lenght);
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }
    public Lottery_Read lottery_Read = new Lottery_Read();
    public class Lottery_Read : ReadMessage 
    {
        public byte reslut;

        /// <summary>
        /// Count of result ids in the part of the reply that comes before the staff section.
        /// </summary>
        public short Lotterlen;
        public List<int> lotteryList;

        public short LotterStafflen;//不同种类
        public List<LoteryStaffType> loteryStaffTypeList;

        /// <summary>
        /// Holds one LotteryType per result id. Each one collects the staff ids that the reply
        /// attaches to that id.
        /// </summary>
        public List<LotteryType> lotteryTypeList;

        public Lottery_Read()
        {
        }
        /// <summary>
        /// Reply layout is a byte result, a short count of result ids (one byte each), then a short
        /// count of staff entries (a byte id and an int staff id each). lotteryList and
        /// lotteryTypeList are rebuilt on every call. loteryStaffTypeList is replaced only when the
        /// staff count is above zero, so a zero count keeps the previous reply's list, or null
        /// before the first reply.
        /// </summary>
        public void Read(Read_Cache cache)
        {
            reslut = cache.ReadByte();
            Debug.Log("reslut" + reslut);
            Lotterlen = cache.ReadShort();
            Debug.Log("Lotterlen" + Lotterlen);
            // lotteryList keeps the raw ids, widened to int, in arrival order. lotteryTypeList
            // wraps the same ids so staff can be grouped under them.
            lotteryList = new List<int>();
            lotteryTypeList = new List<LotteryType>();
            for (int i = 0; i < Lotterlen; i++)
            {
                byte lotteryResult = cache.ReadByte();
                Debug.Log("id:" + lotteryResult);
                lotteryList.Add(lotteryResult);

                LotteryType lotteryType = new LotteryType();
                lotteryType.id = lotteryResult;
                lotteryTypeList.Add(lotteryType);
            }
       
            LotterStafflen = cache.ReadShort();
            if (LotterStafflen > 0)
            {
                loteryStaffTypeList = new List<LoteryStaffType>();
                for (int i = 0; i < LotterStafflen; i++)
                {
                    LoteryStaffType lotteryType = new LoteryStaffType();
                    lotteryType.id = cache.ReadByte();
                    Debug.Log("lotteryType.id:" + lotteryType.id);
                    lotteryType.staffId = cache.ReadInt();
                    Debug.Log("lotteryType.staffId:" + lotteryType.staffId);
                    loteryStaffTypeList.Add(lotteryType);

                    // Find returns the first LotteryType whose id matches, so each staff entry
                    // must name an id from the result section. Otherwise lt is null and the Add
                    // throws. With duplicate result ids, only the first one receives staff. For
                    // example, with results 1 and 4, the entry (4, 25006) is appended to the
                    // second LotteryType's list.
                    LotteryType lt = lotteryTypeList.Find(item => (item.id == lotteryType.id));

                    lt.loteryStaffTypeList.Add(lotteryType.staffId);
                }
            }
           
  
        }
        /// <summary>
        /// Fills the same fields as Read from fixed arrays instead of a cache, and consumes no
        /// bytes.
        /// </summary>
        public void ReadTest()
        {
            reslut = (byte)0;
            Debug.Log("reslut" + reslut);
            Lotterlen = 2;
            Debug.Log("Lotterlen" + Lotterlen);
            lotteryList = new List<int>();
            lotteryTypeList = new List<LotteryType>();

            byte[] id1 = { 1, 4 };
            for (int i = 0; i < Lotterlen; i++)
            {
                byte lotteryResult = id1[i];
                Debug.Log("id:" + lotteryResult);
                lotteryList.Add(lotteryResult);

                LotteryType lotteryType = new LotteryType();
                lotteryType.id = lotteryResult;
                lotteryTypeList.Add(lotteryType);
            }

            int[] id2 = { 25006,25006 };
            LotterStafflen = 2;
            if (LotterStafflen > 0)
            {
                loteryStaffTypeList = new List<LoteryStaffType>();
                for (int i = 0; i < LotterStafflen; i++)
                {
                    LoteryStaffType lotteryType = new LoteryStaffType();
                    lotteryType.id = id1[i];
                    Debug.Log("lotteryType.id:" + lotteryType.id);
                    lotteryType.staffId = id2[i];
                    Debug.Log("lotteryType.staffId:" + lotteryType.staffId);
                    loteryStaffTypeList.Add(lotteryType);

                    LotteryType lt = lotteryTypeList.Find(item => (item.id == lotteryType.id));

                    lt.loteryStaffTypeList.Add(lotteryType.staffId);
                }
                loteryStaffTypeList = new List<LoteryStaffType>();
                for (int i = 0; i < LotterStafflen; i++)
                {
                    LoteryStaffType lotteryType = new LoteryStaffType();
                    lotteryType.id = id1[i];
                    Debug.Log("lotteryType.id:" + lotteryType.id);
                    lotteryType.staffId = id2[i];
                    Debug.Log("lotteryType.staffId:" + lotteryType.staffId);
                    loteryStaffTypeList.Add(lotteryType);

                    LotteryType lt = lotteryTypeList.Find(item => (item.id == lotteryType.id));

                    lt.loteryStaffTypeList.Add(lotteryType.staffId);
                }
            }
        }
    }
    // 有无登录奖励
    public HaveLoginRew_Write haveLoginRew_Write = new HaveLoginRew_Write();
    public class HaveLoginRew_Write : WriteMessage
    {
        public HaveLoginRew_Write()
        {
        }
        public void Send(Write_Cache cache)
        {
            int lenght = SocketFunction.GetLenght();
            cache.BeginWrite(lenght, (int)Constants.MainCMD.MainCmd_Welfare,
                (int)Constants.WelfareCMD.WelfareCMD_GetSiginInPanel);
            cache.EndWrite(lenght);
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }
    public HaveLoginRew_Read haveLoginRew_Read = new HaveLoginRew_Read();
    public class HaveLoginRew_Read : ReadMessage
    {
        public HaveLoginRew_Read()
        {
        }
        public void Read(Read_Cache cache)
        {
        }
    }
    // 领取登录奖励
    public GetLoginRew_Write getLoginRew_Write = new GetLoginRew_Write();
    public class GetLoginRew_Write : WriteMessage
    {
        public GetLoginRew_Write()
        {
        }
        public void Send(Write_Cache cache)
        {
            int lenght = SocketFunction.GetLenght();
            cache.BeginWrite(lenght, (int)Constants.MainCMD.MainCmd_Welfare,
                (int)Constants.WelfareCMD.WelfareCMD_GetLoginRew);
            cache.EndWrite(lenght);
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }
    public GetLoginRew_Read getLoginRew_Read = new GetLoginRew_Read();
    public class GetLoginRew_Read : ReadMessage
    {
        public byte reslut;
        public GetLoginRew_Read()
        {
        }
        /// <summary>
        /// The reply is a single result byte.
        /// </summary>
        public void Read(Read_Cache cache)
        {
            reslut = cache.ReadByte();
            Debug.Log("reslut" + reslut);

        }
    }
    // 获取激活码巨献
    public GetActivateRew_Write getActivateRew_Write = new GetActivateRew_Write();
    public class GetActivateRew_Write : WriteMessage
    {
        public string str;
        public GetActivateRew_Write()
        {
        }
        /// <summary>
        /// Set str before calling Send. It is passed to GetLenght and then written after the
        /// header, so the frame length is computed from the same string that is sent.
        /// </summary>
        public void Send(Write_Cache cache)
        {
            int lenght = SocketFunction.GetLenght(0, 0, 0, 0, str);
            cache.BeginWrite(lenght, (int)Constants.MainCMD.MainCmd_Welfare,
                (int)Constants.WelfareCMD.WelfareCMD_GetActivateRew);
            Debug.Log(str);    
            cache.WriteString(str);
            cache.EndWrite(lenght);
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }
    public GetActivateRew_Read getActivateRew_Read = new GetActivateRew_Read();
    public class GetActivateRew_Read : ReadMessage
    {
        public byte reslut;
        public byte id;//领取奖励id
        public GetActivateRew_Read()
        {
        }
        /// <summary>
        /// Reply layout is a byte result followed by a byte reward id.
        /// </summary>
        public void Read(Read_Cache cache)
        {
            reslut = cache.ReadByte();
            Debug.Log("reslut" + reslut);
            id = cache.ReadByte();
            Debug.Log("id" + id);
        }
    }
    // 分享
    public ShareState_Write shareState_Write = new ShareState_Write();
    public class ShareState_Write : WriteMessage
    {
        public ShareState_Write()
        {
        }
    }
    public ShareState_Read shareState_Read = new ShareState_Read();
    public class ShareState_Read : ReadMessage
    {
        public byte m_state;
        public ShareState_Read()
        {
        }
        /// <summary>
        /// The reply is one state byte, kept in m_state.
        /// </summary>
        public void Read(Read_Cache cache)
        {
            m_state = cache.ReadByte();
            Debug.Log("ShareState_reslut" + m_state);
        }
    }
    public ShareEvent_Write shareEvent_Write = new ShareEvent_Write();
    public class ShareEvent_Write : WriteMessage
    {
        public byte type;
        public ShareEvent_Write()
        {
        }
        /// <summary>
        /// Set type before calling Send. It is the only payload and is written as one byte.
        /// </summary>
        public void Send(Write_Cache cache)
        {
            int lenght = SocketFunction.GetLenght(1);
            cache.BeginWrite(lenght, (int)Constants.MainCMD.MainCmd_Welfare,
                (int)Constants.WelfareCMD.WelfareCMD_ShareEvent);
            Debug.Log(type);
            cache.WriteByte(type);
            cache.EndWrite(lenght);
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }
    public ShareEvent_Read shareEvent_Read = new ShareEvent_Read();
    public class ShareEvent_Read : ReadMessage
    {
        public int reslut;
        public ShareEvent_Read()
        {
        }
        /// <summary>
        /// Unlike the other replies in this class, the result is read with ReadInt, so the server
        /// must send it at that width.
        /// </summary>
        public void Read(Read_Cache cache)
        {
            reslut = cache.ReadInt();
            Debug.Log("reslut" + reslut);
        }
    }
    // 获取充值折扣
    public RechargeInfo_Write rechargeInfo_Write = new RechargeInfo_Write();
    public class RechargeInfo_Write : WriteMessage
    {
        public RechargeInfo_Write()
        {
        }
        public void Send(Write_Cache cache)
        {
            int lenght = SocketFunction.GetLenght();
            cache.BeginWrite(lenght, (int)Constants.MainCMD.MainCmd_Welfare,
                (int)Constants.WelfareCMD.WelfareCMD_RechargeInfo);
            cache.EndWrite(lenght);
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }
    public RechargeInfo_Read rechargeInfo_Read = new RechargeInfo_Read();
    public class RechargeInfo_Read : ReadMessage
    {
        public string payVaule;

        public short stateLen;
        public List<RechargeState> rechargeStateList;
        public int discountBuyMoney;
        public int BuyMoneyTime;
        public int discountMoneyTime;
        public byte salesAdd;
        public byte bossSkillAdd;
        public byte incomeAdd;
        public RechargeInfo_Read()
        {
        }
        /// <summary>
        /// Reply layout is a string, then a short count of entries (a short reward id and a byte
        /// state each), then three ints and three bytes in the order of the fields below. The entry
        /// list is rebuilt on every call.
        /// </summary>
        public void Read(Read_Cache cache)
        {
            payVaule = cache.ReadString();
            Debug.Log("payVaule" + payVaule);

            rechargeStateList = new List<RechargeState>();

            stateLen = cache.ReadShort();
            for (int i = 0; i < stateLen; i++)
            {
                RechargeState rechargeState = new RechargeState();
                rechargeState.rewId = cache.ReadShort();
                Debug.Log("rechargeState.rewId " + rechargeState.rewId);
                rechargeState.state=cache.ReadByte();
                Debug.Log("rechargeState.state " + rechargeState.state);
                rechargeStateList.Add(rechargeState);
            }
            // Sorts the entries by ascending rewId after parsing, so the stored order does not
            // depend on the order the server sent them. For example, entries that arrive as 5, 2,
            // 9 are stored as 2, 5, 9. List.Sort is not stable, so entries that share a rewId may
            // swap places.
            rechargeStateList.Sort(delegate (RechargeState x, RechargeState y)
            {
                return x.rewId .CompareTo (y.rewId);
            });

            // These ints follow directly after the last entry, so a miscounted entry list would
            // shift every field read after it.
            discountBuyMoney = cache.ReadInt();
            Debug.Log("discountBuyMoney" + discountBuyMoney);
            BuyMoneyTime = cache.ReadInt();
            Debug.Log("BuyMoneyTime" + BuyMoneyTime);
            discountMoneyTime = cache.ReadInt();
            Debug.Log("discountMoneyTime" + discountMoneyTime);
            salesAdd = cache.ReadByte();
            Debug.Log("salesAdd" + salesAdd);
            bossSkillAdd = cache.ReadByte();
            incomeAdd = cache.ReadByte();
            Debug.Log("incomeAdd" + incomeAdd);
        }
    }
    /// <summary>
    /// One parsed recharge reward entry. Its rewId is the key used to sort the list after reading.
    /// </summary>
    public class RechargeState
    {
        public short rewId;
        public byte state;
        public RechargeState()
        {
        }
    }
    // 领取充值折扣奖励
    public RechargeRew_Write rechargeRew_Write = new RechargeRew_Write();
    public class RechargeRew_Write : WriteMessage
    {
        public byte rewId;
        public RechargeRew_Write()
        {
        }
        /// <summary>
        /// Set rewId before calling Send. It goes out as a single byte after the header.
        /// </summary>
        public void Send(Write_Cache cache)
        {
            int lenght = SocketFunction.GetLenght(1);
            cache.BeginWrite(lenght, (int)Constants.MainCMD.MainCmd_Welfare,
                (int)Constants.WelfareCMD.WelfareCMD_RechargeRew);
            cache.WriteByte(rewId);
            cache.EndWrite(lenght);
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }
    public RechargeRew_Read rechargeRew_Read = new RechargeRew_Read();
    public class RechargeRew_Read : ReadMessage
    {
        public byte result;
        public byte  rewId;
        public RechargeRew_Read()
        {
        }
        /// <summary>
        /// Reply layout is a byte result followed by a byte reward id.
        /// </summary>
        public void Read(Read_Cache cache)
        {
            result = cache.ReadByte();
            Debug.Log("result" + result);
            rewId = cache.ReadByte();
            Debug.Log("rewId" + rewId);
        }
    }
    //购买钻石
    public BuyMoney_Write buyMoney_Write = new BuyMoney_Write();
    public class BuyMoney_Write : WriteMessage
    {
        public BuyMoney_Write()
        {
        }
        public void Send(Write_Cache cache)
        {
            int lenght = SocketFunction.GetLenght();
            cache.BeginWrite(lenght, (int)Constants.MainCMD.MainCmd_Welfare,
                (int)Constants.WelfareCMD.WelfareCMD_BuyMoney);
            cache.EndWrite(lenght);
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }
    public BuyMoney_Read buyMoney_Read = new BuyMoney_Read();
    public class BuyMoney_Read : ReadMessage
    {
        public byte result;
        public BuyMoney_Read()
        {
        }
        /// <summary>
        /// The reply is a single result byte.
        /// </summary>
        public void Read(Read_Cache cache)
        {
            result = cache.ReadByte();      
        }
    }
    // 签到类型
    public class SiginType
    {
        public byte id;
        public byte level;

        public SiginType()
        {
        }
    }
    // 抽奖类型
    public class LotteryType
    {
        public byte id;
        public List<int> loteryStaffTypeList;
        public LotteryType()
        {
            // The staff list is created here, so Read can append to it right after Find without a
            // null check on the list.
            loteryStaffTypeList = new List<int>();
        }
    }
    /// <summary>
    /// A raw staff entry as read from the lottery reply, before it is grouped into a LotteryType by
    /// its id.
    /// </summary>
    public class LoteryStaffType
    {
        public byte id;
        public int staffId;

        public LoteryStaffType()
        {

        }

    }
}
