/*
 * Builds outgoing city-mode request packets and parses the matching server replies for the game
 * TCP connection. Each nested writer fills the connection's shared write cache between BeginWrite
 * and EndWrite and then hands its buffer to AsyncSendMessage. ReceiveCopyCityData takes an
 * incoming command number and passes the shared read cache to one reader instance that lives in a
 * field of this class. Each reader therefore keeps the values from the last message it parsed
 * until the next one arrives. Its reads must run in the same order as the server wrote the fields.
 */
using UnityEngine;
using System.Collections.Generic;

public class Copy_City_Data
{

    /// <summary>
    /// One writer and one reader instance per message kind, created once with this object; other
    /// code reads results from these same instances after ReceiveCopyCityData has filled them.
    /// </summary>
    public Copy_City_Write copycity_write = new Copy_City_Write();
    public Copy_City_Read copymakegame_Read = new Copy_City_Read();

    public Copy_City_UI_Write copycityui_write = new Copy_City_UI_Write();
    public Copy_City_UI_Read copycityui_Read = new Copy_City_UI_Read();

    public Copy_City_pvp_Write copycitypvp_Write = new Copy_City_pvp_Write();
    public Copy_City_pvp_Read copycitypvp_Read = new Copy_City_pvp_Read();
    public Copy_City_pvpone_Write copycitypvpone_Write = new Copy_City_pvpone_Write();
    public Copy_City_pvpone_Read copycitypvpone_Read = new Copy_City_pvpone_Read();

    public Copy_City_RequestChectPoint_Write copycityrequestChectPoint_Write = new Copy_City_RequestChectPoint_Write();
    public Copy_City_RequestChectPoint_Read copycityrequestChectPoint_Read = new Copy_City_RequestChectPoint_Read();

    public Copy_City_Pvp_Push_Write copycitypvppush_Write = new Copy_City_Pvp_Push_Write();
    public Copy_City_Pvp_Push_Read copycitypvppush_Read = new Copy_City_Pvp_Push_Read();
    public OffOnline_CityInfo_Read offOnline_CityInfo_Read = new OffOnline_CityInfo_Read();
    public WinOneCity_GoodsReward winOneCity_GoodsReward = new WinOneCity_GoodsReward();

    public CleanCity_Write cleanCity_Write = new CleanCity_Write();
    public CleanCity_Read cleanCity_Read = new CleanCity_Read();
    /// <summary>
    /// Picks the reader by command number and lets it consume the payload from the game
    /// connection's read cache; a command with no matching case reads nothing and leaves every
    /// reader unchanged.
    /// </summary>
    public void ReceiveCopyCityData(int nCmd)
    {
        Debug.Log("nCmd = " + nCmd);
        switch (nCmd)
        {
            // Each case hands the same shared readCache to one reader, which advances through it
            // field by field; the byte count each reader consumes is fixed by the order and types
            // of its Read calls.
            case (int)CITY_CMD.CTIY_CMD_0: copymakegame_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache); break;
            case (int)CITY_CMD.CTIY_CMD_1: copycityui_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache); break;
            case (int)CITY_CMD.CTIY_CMD_2: copycitypvp_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache); break;
            case (int)CITY_CMD.CTIY_CMD_3: copycitypvpone_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache); break;
            case (int)CITY_CMD.CTIY_CMD_10: copycityrequestChectPoint_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache); break;
            case (int)CITY_CMD.CTIY_CMD_11: copycitypvppush_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache); break;
            case (int)CITY_CMD.CTIY_CMD_12: offOnline_CityInfo_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache); break;
            case (int)CITY_CMD.CTIY_CMD_13: winOneCity_GoodsReward.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache); break;
            case (int)CITY_CMD.CTIY_CMD_14: cleanCity_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache); break;
        }
    }
    /// <summary>
    /// 经营城市的PVE模式发送
    /// </summary>
    public class Copy_City_Write
    {
        public Copy_City_Write()
        {
        }
        public void send()
        {

        }
    }
    /// <summary>
    /// 经营城市的PVE接受
    /// </summary>
    public class Copy_City_Read
    {
        /// <summary>
        /// 关卡ID
        /// </summary>
        public int checkpointID;
        /// <summary>
        /// 剩余时间
        /// </summary>
        public int leftTime;
        /// <summary>
        /// 特效显示
        /// </summary>
        public byte show;
        public Copy_City_Read()
        {

        }
        /// <summary>
        /// Reads checkpointID, then leftTime, then show; swapping any two reads would shift every
        /// later field by the wrong width.
        /// </summary>
        public void Read(Read_Cache cache)
        {
            checkpointID = cache.ReadInt();
            Debug.LogError("this.checkpointID" + checkpointID);
            leftTime = cache.ReadInt();
            show = cache.ReadByte();
        }
    }

    /// <summary>
    /// 经营城市的 UI发送
    /// </summary>
    public class Copy_City_UI_Write
    {

        public Copy_City_UI_Write()
        {
        }
        public void send()
        {
            // The connection's single write cache is reused for every outgoing message, so a
            // packet is fully built and sent before the next writer touches the cache.
            Write_Cache cache = ClientSocketData.clientTcp_Game.clientTcp.writeCache;
            // All arguments are zero and nothing is written between BeginWrite and EndWrite, so
            // the packet carries only the header with the city module and command 1.
            int nLength = SocketFunction.GetLenght(0, 0, 0, 0);
            cache.BeginWrite(nLength, (int)TCP_CLIENT.CLIENT_CITY, (int)CITY_CMD.CTIY_CMD_1);
            // EndWrite gets the same length that BeginWrite got, and only then is the buffer
            // passed to AsyncSendMessage.
            cache.EndWrite(nLength);
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }
    /// <summary>
    /// 经营城市的 UI接受
    /// </summary>
    public class Copy_City_UI_Read
    {
        /// <summary>
        /// 返回上一关关卡id
        /// </summary>
        public int lastId;
        /// <summary>
        /// 是否显示上一关
        /// </summary>
        public byte show;
        public Copy_City_UI_Read()
        {
            lastId = 0;
            show = 0;
        }
        public void Read(Read_Cache cache)
        {

            lastId = cache.ReadInt();
            Debug.LogError("lastId:" + lastId);
            show = cache.ReadByte();
        }
    }
    /// <summary>
    /// 经营城市的PVP模式发送
    /// 进入经营城市的PVP
    /// </summary>
    public class Copy_City_pvp_Write
    {
        public Copy_City_pvp_Write()
        {

        }
        /// <summary>
        /// Same header-only pattern as the UI request, with command 2 in place of command 1.
        /// </summary>
        public void Send()
        {
            Write_Cache cache = ClientSocketData.clientTcp_Game.clientTcp.writeCache;
            int nLength = SocketFunction.GetLenght(0, 0, 0, 0);
            cache.BeginWrite(nLength, (int)TCP_CLIENT.CLIENT_CITY, (int)CITY_CMD.CTIY_CMD_2);
            cache.EndWrite(nLength);
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }
    /// <summary>
    /// 经营城市的PVP模式
    /// 接收服务器关卡信息，用于绘制关卡
    /// </summary>
    public class Copy_City_pvp_Read
    {
        /// <summary>
        /// 显示当前所在关卡
        /// </summary>
        public int showCheckID;
        /// <summary>
        /// 长度
        /// </summary>
        public short lenght;
        /// <summary>
        /// 关卡信息
        /// </summary>
        public chectPointInfo[] info;
        /// <summary>
        /// The array is not created here, so info stays null until the first Read.
        /// </summary>
        public Copy_City_pvp_Read()
        {

        }
        /// <summary>
        /// Reads the current checkpoint, a short count, then that many records. A count of 3 gives
        /// a new three-element array, and each element reads id, name, icon and sales in that
        /// order.
        /// </summary>
        public void Read(Read_Cache cache)
        {

            showCheckID = cache.ReadInt();
            lenght = cache.ReadShort();
            // A new array replaces the previous one on every message; a negative count from the
            // stream would throw when the array is created.
            info = new chectPointInfo[lenght];
            for (int i = 0; i < lenght; i++)
            {
                // Elements are structs held in the array, so assigning through info[i] writes into
                // the array slot itself. The reads take icon before sales even though the struct
                // declares sales first.
                info[i].chectId = cache.ReadInt();
                info[i].playerName = cache.ReadString();
                info[i].icon = cache.ReadInt();
                info[i].sales = cache.ReadInt();
            }
        }
        /// <summary>
        /// Value type holding one checkpoint record. Its field order in the declaration does not
        /// affect the wire order, which the Read loop sets.
        /// </summary>
        public struct chectPointInfo
        {
            public int chectId;
            public string playerName;
            public int sales;
            public int icon;
        }
    }

    /// <summary>
    /// 经营城市的PVP模式发送
    /// 请求一个城市的信息
    /// </summary>
    public class Copy_City_pvpone_Write
    {
        /// <summary>
        /// 请求城市ID
        /// </summary>
        public int chectId;
        public Copy_City_pvpone_Write()
        {
        }
        /// <summary>
        /// Sends command 3 carrying one int, the city id the caller set in chectId before calling
        /// Send.
        /// </summary>
        public void Send()
        {
            Write_Cache cache = ClientSocketData.clientTcp_Game.clientTcp.writeCache;
            // The int position is 1 to match the single WriteInt below; the payload-less requests
            // pass 0 there.
            int nLength = SocketFunction.GetLenght((byte)0, (short)0, (int)1, (byte)0);
            cache.BeginWrite(nLength, (int)TCP_CLIENT.CLIENT_CITY, (int)CITY_CMD.CTIY_CMD_3);
            cache.WriteInt(chectId);
            cache.EndWrite(nLength);
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }

    /// <summary>
    /// 经营城市的PVP模式接收
    /// 接受城市信息
    /// </summary>
    public class Copy_City_pvpone_Read
    {
        /// <summary>
        /// 城市ID
        /// </summary>
        public int chectId;
        /// <summary>
        /// 城市名
        /// </summary>
        public string playerName;
        /// <summary>
        /// 销量
        /// </summary>
        public int sales;
        /// <summary>
        /// 城市图标
        /// </summary>
        public int icon;
        public Copy_City_pvpone_Read()
        {

        }

        /// <summary>
        /// Reads the same field order as one record of the checkpoint list: id, name, icon, sales.
        /// </summary>
        public void Read(Read_Cache cache)
        {

            chectId = cache.ReadInt();
            playerName = cache.ReadString();
            icon = cache.ReadInt();
            sales = cache.ReadInt();
        }
    }

    /// <summary>
    /// 经营城市的PVP模式发送
    /// 请求一个关卡信息
    /// </summary>
    public class Copy_City_RequestChectPoint_Write
    {
        /// <summary>
        /// 关卡ID(请求的关卡ID,不存在返回一条错误消息)
        /// </summary>
        public int checkpointId;
        public Copy_City_RequestChectPoint_Write()
        {

        }
        /// <summary>
        /// 发送请求
        /// </summary>
        public void Send()
        {
            // Sends command 10 with the checkpointId field as its only int, using the same length
            // arguments as the single-city request.
            Write_Cache cache = ClientSocketData.clientTcp_Game.clientTcp.writeCache;
            int nLength = SocketFunction.GetLenght((byte)0, (short)0, (int)1, (byte)0);
            cache.BeginWrite(nLength, (int)TCP_CLIENT.CLIENT_CITY, (int)CITY_CMD.CTIY_CMD_10);
            cache.WriteInt(checkpointId);
            cache.EndWrite(nLength);
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }

    /// <summary>
    /// 经营城市的PVP模式接收
    /// 请求一个关卡信息的返回。
    /// </summary>
    public class Copy_City_RequestChectPoint_Read
    {
        /// <summary>
        /// 当前对话框可用状态(0.No 1.Yes)
        /// </summary>
        public byte challengeUI;
        /// <summary>
        /// 进入经营城市的模式(0.经营城市；1.探索城市；2.ProductModle)
        /// </summary>
        public byte gameModle;
        /// <summary>
        /// Until the first reply arrives, the dialog state reads 1 and the mode reads 0.
        /// </summary>
        public Copy_City_RequestChectPoint_Read()
        {
            challengeUI = 1;
            gameModle = 0;
        }

        /// <summary>
        /// Reads two bytes, the dialog state and then the mode.
        /// </summary>
        public void Read(Read_Cache cache)
        {
            challengeUI = cache.ReadByte();
            gameModle = cache.ReadByte();
            Debug.LogError("challengeUI" + challengeUI);
            Debug.LogError("目前进行的类型gameModle:" + gameModle);
        }
    }
    /// <summary>
    ///  经营城市的PVP推送信息
    /// </summary>
    public class Copy_City_Pvp_Push_Write
    {
        public Copy_City_Pvp_Push_Write()
        {
        }
        /// <summary>
        /// The body is empty, so calling it writes and sends nothing.
        /// </summary>
        public void Send(Write_Cache cache)
        {

        }
    }
    /// <summary>
    ///  经营城市的PVP推送信息
    /// </summary>
    public class Copy_City_Pvp_Push_Read
    {
        /// <summary>
        /// 城市名
        /// </summary>
        public string cityPlayerName;
        /// <summary>
        /// 图标
        /// </summary>
        public int icon;
        /// <summary>
        /// 初始有趣
        /// </summary>
        public int funStart;
        /// <summary>
        /// 初始艺术
        /// </summary>
        public int artStart;
        /// <summary>
        /// 初始稳定
        /// </summary>
        public int stabilityStart;
        /// <summary>
        /// 总有趣
        /// </summary>
        public int allFun;
        /// <summary>
        /// 总艺术
        /// </summary>
        public int allArt;
        /// <summary>
        /// 总稳定
        /// </summary>
        public int allStability;
        /// <summary>
        /// 总点击量
        /// </summary>
        public int allAttention;
        /// <summary>
        /// 总销量
        /// </summary>
        public int allsales;
        /// <summary>
        /// 员工数量
        /// </summary>
        public short lenght;
        /// <summary>
        /// 员工列表
        /// </summary>
        public List<int> employeesList;
        /// <summary>
        /// employeesList is not created here; Read creates it on first use.
        /// </summary>
        public Copy_City_Pvp_Push_Read()
        {

        }

        /// <summary>
        /// Reads the city name, then nine ints in fixed order, then a short count of employee ids.
        /// </summary>
        public void Read(Read_Cache cache)
        {

            /// 城市名
            cityPlayerName = cache.ReadString();
            /// 图标
            icon = cache.ReadInt();
            /// 初始有趣
            funStart = cache.ReadInt();
            /// 初始艺术
            artStart = cache.ReadInt();
            /// 初始稳定
            stabilityStart = cache.ReadInt();
            /// 总有趣
            allFun = cache.ReadInt();
            /// 总艺术
            allArt = cache.ReadInt();
            /// 总稳定
            allStability = cache.ReadInt();
            /// 总点击量
            allAttention = cache.ReadInt();
            /// 总销量
            allsales = cache.ReadInt();
            /// 员工列表
            lenght = cache.ReadShort();
            // The list is created once and then reused, so a reference taken by other code stays
            // the same object across pushes.
            if (this.employeesList == null)
            {
                this.employeesList = new System.Collections.Generic.List<int>();
            }
            // Clearing drops ids from the previous push; otherwise the new ids would be appended
            // after the old ones.
            this.employeesList.Clear();
            // With lenght 4 the loop reads four ints; a zero or negative count reads none and
            // leaves the list empty.
            for (int i = 0; i < lenght; i++)
            {
                this.employeesList.Add(cache.ReadInt());
            }
            Debug.LogError("Copy_City_Pvp_Push_Read employeesList.Count :" + this.employeesList.Count + "cityPlayerName:" + cityPlayerName);
        }
    }

    /// <summary>
    /// 当前玩家正在攻打的城市，掉线重新登录时会重新发
    /// </summary>
    public class OffOnline_CityInfo_Read
    {
        /// <summary>
        /// 如果cityId为0则表示当前玩家正在经营城市中打的是PVE、或者没有在经营城市中
        /// </summary>
        public int cityId=0;
        public OffOnline_CityInfo_Read()
        {
        }

        /// <summary>
        /// Reads a single int; the value stays as parsed until the next message of this kind.
        /// </summary>
        public void Read(Read_Cache cache)
        {
            cityId = cache.ReadInt();
            Debug.LogError("当前玩家正在攻打的城市，掉线重新登录时会重新发 cityId:"+cityId);
        }
    }

    /// <summary>
    /// 获得胜利城市时，服务器会调用刷新物品的逻辑，并发送个该玩家
    /// </summary>
    public class WinOneCity_GoodsReward
    {
        /// <summary>
        /// 要发送的数据包中，earnestness associated goods list的长度
        /// </summary>
        public short len;
        /// <summary>
        /// earnestness associated goods list的字段中，若该位置上是1则表示有物品，是0则表示没有物品，依次类推
        /// </summary>
        public List<byte> goodsList;
        public WinOneCity_GoodsReward()
        {
        }

        /// <summary>
        /// Reuses one list across messages, the same way as the push reader, and refills it from a
        /// short count followed by one byte per slot.
        /// </summary>
        public void Read(Read_Cache cache)
        {
            if (goodsList == null)
            {
                goodsList = new List<byte>();
            }
            // Cleared before the count is read, so each message replaces the slots from the
            // previous one rather than adding to them.
            goodsList.Clear();
            len = cache.ReadShort();
            Debug.Log("len"+len);
            // With len 3 and bytes 1, 0, 1, goodsList becomes [1, 0, 1]; a count of zero or less
            // leaves it empty.
            for (short i = 0; i < len; i++)
            {
                byte ifHasItem = cache.ReadByte();
                Debug.Log("ifHasItem"+ifHasItem);
                goodsList.Add(ifHasItem);
            }
            Debug.LogError("当前玩家正在攻打的城市，掉线重新登录时会重新发 goodsList:"+goodsList);
        }

        /// <summary>
        /// Sets len to 0 and empties the list while keeping the same list object; if Read has never
        /// run, the list is still null and is left that way.
        /// </summary>
        public void resetData()
        {
            len = 0;
            if (goodsList!=null)
            {
                goodsList.Clear();
            }
        }

    }

    /// <summary>
    /// Builds the request for command 14 with the level id the caller set beforehand.
    /// </summary>
    public class CleanCity_Write
    {
        /// <summary>
        /// 要清除的关卡ID
        /// </summary>
        public int levelId;
        public CleanCity_Write()
        {
        }

        /// <summary>
        /// Unlike the other writers, this one takes its cache from the caller and sends that buffer
        /// through the game connection.
        /// </summary>
        public void send(Write_Cache cache)
        {
            // One int in the payload, matching the single WriteInt of levelId.
            int nLength = SocketFunction.GetLenght((byte)0, (short)0, (int)1, (byte)0);
            cache.BeginWrite(nLength, (int)TCP_CLIENT.CLIENT_CITY, (int)CITY_CMD.CTIY_CMD_14);
            cache.WriteInt(levelId);
            Debug.Log(levelId);
            cache.EndWrite(nLength);
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }

    }
    /// <summary>
    /// 扫荡经营城市的PVE关卡
    /// </summary>
    public class CleanCity_Read
    {
        /// <summary>
        /// 1表示扫荡成功，0表示扫荡失败(因为不满足条件)
        /// </summary>
        public byte result;
        /// <summary>
        /// 经营城市关卡的ID
        /// </summary>
        public int levelId;
        public CleanCity_Read()
        {
        }
        /// <summary>
        /// Reads the result byte first and the level id after it.
        /// </summary>
        public void Read(Read_Cache cache)
        {
            result = cache.ReadByte();
            Debug.Log("result"+result);
            levelId = cache.ReadInt();
        }

    }
}
