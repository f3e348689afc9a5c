/*
 * Parses and builds the championship network messages for the game TCP connection.
 * Championships_Data keeps one reader and one writer object per message kind, each created once
 * and reused. ReceiveChampionshipsData picks a reader by sub-command and has it decode fields in a
 * fixed order from the shared read cache. Each writer frames its body with BeginWrite, using 31
 * and its own sub-command, writes its fields, backfills the length with EndWrite, and sends the
 * buffer asynchronously. The rival reader also copies rival stats into
 * ClientSocketData.CopyCity_Data.copycitypvppush_Read, so that state changes whenever a rival
 * reply is parsed.
 */
using System.Collections.Generic;
using UnityEngine;

public class Championships_Data
{

    /// <summary>
    /// Each field below holds a single instance that is reused, so its public fields keep the last
    /// decoded or sent values until the next message of that kind overwrites them.
    /// </summary>
    public Championships_Data.Championships_Read championships_Read = new Championships_Read();
    public Championships_Data.ChampionshipsPre_Write championshipsPre_Write = new Championships_Data.ChampionshipsPre_Write();
    public Championships_Data.ChampionshipsPre_Read championshipsPre_Read = new ChampionshipsPre_Read();
    public Championships_Data.ChampionshipsFightList_Write championshipsFightList_Write = new Championships_Data.ChampionshipsFightList_Write();
    public Championships_Data.ChampionshipsFightList_Read championshipsFightList_Read = new ChampionshipsFightList_Read();
    public Championships_Data.ChampionshipsGuess_Write championshipsGuess_Write = new Championships_Data.ChampionshipsGuess_Write();
    public Championships_Data.ChampionshipsGuess_Read championshipsGuess_Read = new ChampionshipsGuess_Read();
    public Championships_Data.ChampionshipsEntry_Write championshipsEntry_Write = new Championships_Data.ChampionshipsEntry_Write();
    public Championships_Data.ChampionshipsEntry_Read championshipsEntry_Read = new ChampionshipsEntry_Read();
    public Championships_Data.ChampionshipsRival_Write championshipsRival_Write = new Championships_Data.ChampionshipsRival_Write();
    public Championships_Data.ChampionshipsRival_Read championshipsRival_Read = new ChampionshipsRival_Read();

    /// <summary>
    /// 接收：比赛的开启状态，和玩家的状态
    /// </summary>
    public void ReceiveChampionshipsData(int nCmd)
    {
        // Values of nCmd outside 0 to 5 match no case, so nothing is read from the cache for them
        // and every reader keeps its previous values.
        Debug.Log("nCmd = " + nCmd);
        switch(nCmd)
        {
            case 0:
                // All six cases read from the same readCache of the game TCP client, so the cache
                // must already be positioned at the start of this message's body when this method
                // is called.
                championships_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case 1:
                championshipsPre_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case 2:
                championshipsFightList_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case 3:
                championshipsGuess_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case 4:
                championshipsEntry_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case 5:
                championshipsRival_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
        }

    }

    /// <summary>
    /// 比赛的开启状态，和玩家的状态
    /// </summary>
    public class Championships_Read : ReadMessage
    {

        /// <summary>
        /// 活动状态
        /// </summary>
        public byte activeType = 0;	//0(未开启)，1（预告），2（开赛），3（休赛）
        /// <summary>
        /// 玩家状态
        /// </summary>
        public byte playerState = 0;	//1（未晋级，），2（晋级）第一届比赛的玩家状态

        /// <summary>
        /// The body is two bytes, read in order as activeType and then playerState; swapping the
        /// two reads would swap the meanings.
        /// </summary>
        public void Read(Read_Cache cache)
        {
            activeType = cache.ReadByte();

            Debug.LogError("activeState" + activeType);

            playerState = cache.ReadByte();

            Debug.LogError("playerState" + playerState);

        }
    }

    /// <summary>
    /// 请求投注数据发送
    /// </summary>
    public class ChampionshipsPre_Write : WriteMessage
    {
        public void Send(Write_Cache cache)
        {
            // The body is empty, so every argument to GetLenght is 0 and nothing is written
            // between BeginWrite and EndWrite; the message carries only its header with 31 and
            // sub-command 1.
            int nLen = SocketFunction.GetLenght(0, 0, 0, 0);
            cache.BeginWrite(nLen, 31, 1);
	        
	        cache.EndWrite(nLen);//回填写入数据的大小

            // The whole m_Buffer of the cache passed in is handed to the socket, so the cache must
            // not be reused for another message before this one is built.
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }

    /// <summary>
    /// 请求投注数据接收
    /// </summary>
    public class ChampionshipsPre_Read : ReadMessage
    {
        /// <summary>
        /// Read overwrites these fields on every reply; they keep their earlier values until then.
        /// </summary>
        public short gameType;
        public short gameTheme;
        public int playerLen;
        public short PlayerInfoLen;
        public List<ChampionshipsPrePlayerInfo> championshipsPrePlayerInfoList;

        public void Read(Read_Cache cache)
        {
            gameType = cache.ReadShort();//去年的游戏类型

            Debug.LogError("gameType" + gameType);

            gameTheme = cache.ReadShort();//去年的游戏题材

            Debug.LogError("gameTheme"+ gameTheme);

            // playerLen is consumed to keep the stream aligned even though the loop count comes
            // from PlayerInfoLen; removing this read would shift every later field by four bytes.
            playerLen = cache.ReadInt();

            PlayerInfoLen = cache.ReadShort();//前100名选手和VIP玩家的银行余额
           
            // A new list is allocated for each reply, so entries never pile up across replies, and
            // a list taken from an earlier reply is left unchanged.
            championshipsPrePlayerInfoList = new List<ChampionshipsPrePlayerInfo>();

            // The count is a short, so at most 32767 entries are read; a count of zero or below
            // leaves the list empty.
            for (int i = 0; i < PlayerInfoLen; i++ )
            {
                ChampionshipsPrePlayerInfo championshipsPrePlayerInfo = new ChampionshipsPrePlayerInfo();
                // Each entry is laid out as int companyId, byte isVip, string companyName, int
                // companySales. rank is not on the wire and keeps its default of 0.
                championshipsPrePlayerInfo.companyId = cache.ReadInt();
                // The byte is widened into the int field, so isVip ranges from 0 to 255.
                championshipsPrePlayerInfo.isVip = cache.ReadByte();
                championshipsPrePlayerInfo.companyName = cache.ReadString();
                championshipsPrePlayerInfo.companySales = cache.ReadInt();
                Debug.LogError("companySales" + championshipsPrePlayerInfo.companySales);
                championshipsPrePlayerInfoList.Add(championshipsPrePlayerInfo);
            }
        
        }
    }
    /// <summary>
    /// 请求投注玩家的数据
    /// </summary>
    public class ChampionshipsPrePlayerInfo
    {
        public int rank;//排名
	    public int companyId; //比赛公司ID
        public int isVip;//VIP
        public string companyName; //公司名
        public int companySales;//销售额
    }

    /// <summary>
    /// 年度赛列表信息发，选手id，时间截
    /// </summary>
    public class ChampionshipsFightList_Write : WriteMessage
    {
        /// <summary>
        /// 投注红点发送(0红点没消失，1红点消失)
        /// </summary>
        public byte enter = 0;
        public void Send(Write_Cache cache)
        {
            // The body is a single byte, so GetLenght gets 1 in its first argument, matching the
            // one WriteByte below.
            int nLen = SocketFunction.GetLenght(1, 0, 0, 0);
            cache.BeginWrite(nLen, 31, 2);
            // enter is sent as is, with no range check; per the field's comment, 0 and 1 are the
            // meaningful values.
            cache.WriteByte(enter);
            Debug.LogError("enter" + enter);
            cache.EndWrite(nLen);//回填写入数据的大小

            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }

    /// <summary>
    /// 年度赛玩家信息列表
    /// </summary>
    public class ChampionshipsFightList_Read : ReadMessage
    {
        /// <summary>
        /// 玩家投注状态
        /// </summary>
        public byte championshipsState = 0;
        public int companyId = 0;
        public int unixTime = 0;
        public short len = 0;
        public List<ChampionshipsFightInfo> ChampionshipsFightInfoList;

        public void Read(Read_Cache cache)
        {
            // The reply is laid out as int companyId, int unixTime, short count, then that many
            // entries, and these reads must stay in this order.
            companyId = cache.ReadInt();
            Debug.LogError("companyId:" + companyId);
            unixTime = cache.ReadInt();

            Debug.LogError("unixTime:" + unixTime);
            len = cache.ReadShort();
            Debug.LogError("len:" + len);
            // Replaced with a fresh list on every reply; a count of zero or below leaves it empty.
            ChampionshipsFightInfoList = new List<ChampionshipsFightInfo>();
            for (int i = 0; i< len; i++)
            {
                ChampionshipsFightInfo championshipsPrePlayerInfo = new ChampionshipsFightInfo();
                // Each entry is byte grade, int companyId, int companyIcon, string companyName,
                // int betNum, byte state, read in that order.
                championshipsPrePlayerInfo.grade = cache.ReadByte();
                Debug.LogError("championshipsPrePlayerInfo.grade:" + championshipsPrePlayerInfo.grade);
                championshipsPrePlayerInfo.companyId = cache.ReadInt();
                Debug.LogError("championshipsPrePlayerInfo.companyId:" + championshipsPrePlayerInfo.companyId);
                championshipsPrePlayerInfo.companyIcon = cache.ReadInt();
                Debug.LogError("championshipsPrePlayerInfo.companyIcon :" + championshipsPrePlayerInfo.companyIcon );
                championshipsPrePlayerInfo.companyName = cache.ReadString();
                Debug.LogError("championshipsPrePlayerInfo.companyName:" + championshipsPrePlayerInfo.companyName);
                championshipsPrePlayerInfo.betNum = cache.ReadInt();
                Debug.LogError("championshipsPrePlayerInfo.betNum:" + championshipsPrePlayerInfo.betNum);
                championshipsPrePlayerInfo.state = cache.ReadByte();
                Debug.LogError("championshipsPrePlayerInfo.state:" + championshipsPrePlayerInfo.state);

                ChampionshipsFightInfoList.Add(championshipsPrePlayerInfo);
            }
        }
    }
    /// <summary>
    /// Holds one contestant row built by ChampionshipsFightList_Read; its fields start at 0 and
    /// companyName at null until Read fills them.
    /// </summary>
    public class ChampionshipsFightInfo
    {
        //选手信息
	    /// <summary>
	    /// 选手排名
	    /// </summary>
        public byte grade = 0;
	    /// <summary>
	    /// 公司ID
	    /// </summary>
        public int companyId = 0;
	    /// <summary>
	    /// 公司图标
	    /// </summary>
        public int companyIcon = 0;
	    /// <summary>
	    /// 公司名
	    /// </summary>
        public string companyName;
	    /// <summary>
	    /// 投注数量
	    /// </summary>
        public int betNum = 0;
	    /// <summary>
	    /// 选手状态:(0.普通、1.职业杀手【下注公司，但公司当前正在比赛过程中（包括去售卖过程）  (职业杀手中) 】、2.晋级杀手【下注公司，但公司已经晋级下一轮】)
	    /// </summary>
        public byte state = 0;
    }


    /// <summary>
    /// 注入数据请求
    /// </summary>
    public class ChampionshipsGuess_Write : WriteMessage
    {

        /// <summary>
        /// 方法：增加注入；查看注入总数
        /// </summary>
        public byte state = 0;
        public int companyId;
        public void Send(Write_Cache cache)
        {
            // Compared with the one-byte bodies elsewhere, the third argument is 1 here because an
            // int follows the byte.
            int nLen = SocketFunction.GetLenght(1, 0, 1, 0);
            cache.BeginWrite(nLen, 31, 3);
            // state goes first as one byte, then companyId as a four-byte int; the server reads
            // them in this order.
            cache.WriteByte(state);
            Debug.LogError("state" + state);
            cache.WriteInt(companyId);
            Debug.LogError("companyId:" + companyId);
            cache.EndWrite(nLen);//回填写入数据的大小

            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }

    /// <summary>
    /// 投注数据回应
    /// </summary>
    public class ChampionshipsGuess_Read : ReadMessage
    {
        /// <summary>
        /// 返回投注结果
        /// </summary>
        // 1(投注成功)  2(投注失败，比赛结束没人赢) 3(投注失败，玩家公司没投过)4(投注的公司已晋级下一轮)
        //5(银行余额不足) 6(选手已淘汰) 7(参加比赛公司的经理不能投注)
        public byte m_result = 0;

        /// <summary>
        /// Filled from a single byte, so it only holds values from 0 to 255 despite its int type.
        /// </summary>
        public int state;

        public int companyId;

        List<ChampionshipsFightInfo> ChampionshipsFightInfoList;
        public void Read(Read_Cache cache)
        {

            // The reply is byte result, byte state, int companyId; m_result takes the codes listed
            // in the comment above.
            m_result = cache.ReadByte();

            Debug.LogError("m_result:" + m_result);

            state = cache.ReadByte();

            Debug.LogError("state:" + state);

            companyId = cache.ReadInt();

            Debug.LogError("companyId:" + companyId);
        }
    }

    /// <summary>
    /// 报名切磋赛请求
    /// </summary>
    public class ChampionshipsEntry_Write : WriteMessage
    {
        public byte state = 0;
        public void Send(Write_Cache cache)
        {
            // The body is the single state byte, sent with sub-command 4.
            int nLen = SocketFunction.GetLenght(1, 0, 0, 0);
            cache.BeginWrite(nLen, 31, 4);
            cache.WriteByte(state);
            Debug.LogError("state" + state);
            cache.EndWrite(nLen);//回填写入数据的大小

            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }

    /// <summary>
    /// 报名切磋赛
    /// </summary>
    public class ChampionshipsEntry_Read : ReadMessage
    {
        public byte m_result = 0;
        public int theme;
        public int type;
        public int makeGameNum;
        public void Read(Read_Cache cache)
        {
            // The reply is one result byte followed by three ints: theme, type and makeGameNum, in
            // that order.
            m_result = cache.ReadByte();

            Debug.LogError("m_result" + m_result);

            theme = cache.ReadInt();

            Debug.LogError("theme" + theme);

            type = cache.ReadInt();

            Debug.LogError("type" + type);

            makeGameNum = cache.ReadInt();
            Debug.LogError("makeGameNum" + makeGameNum);

        }
    }

    public class ChampionshipsRival_Write : WriteMessage
    {
    }

    /// <summary>
    /// Holds the rival data from sub-command 5 and, after each Read, pushes part of it into the
    /// shared PvP state of CopyCity_Data.
    /// </summary>
    public class ChampionshipsRival_Read : ReadMessage
    {
	    /// <summary>
	    /// 对手开启状态
	    /// </summary>
	    public byte m_type = 0;//(0不开启，1可以挑战，2.已挑战)
	    /// <summary>
	    /// 对手公司名
	    /// </summary>
        public string m_RivalcompanyName = string.Empty;
	    /// <summary>
	    /// 对手公司图标
	    /// </summary>
        public int m_RivalcompanyIcon = 0;
	    /// <summary>
	    /// 公司游戏名
	    /// </summary>
        public string m_gameName;
	    /// <summary>
	    /// 公司游戏趣味性
	    /// </summary>
        public int m_fun;
	    /// <summary>
	    /// 公司游戏艺术性
	    /// </summary>
        public int m_art;
	    /// <summary>
	    /// 公司游戏稳定性
	    /// </summary>
        public int m_stability;
	    /// <summary>
	    /// 公司游戏关注度
	    /// </summary>
        public int m_attention;
	    /// <summary>
	    /// 公司游戏策划
	    /// </summary>
        public int m_plan = 0;//点赞数
	    /// <summary>
	    /// 公司游戏期销售量
	    /// </summary>
        public int m_sales;
	    /// <summary>
	    /// 开发员工ID长度
	    /// </summary>
        public short rivalStafflen = 0;
        public List<int> rivalStaffList;

        public void readTest()
        {
            rivalStaffList = new List<int>();
            m_type = 1;
            m_RivalcompanyName = "sssss";
            m_RivalcompanyIcon = 10;
            m_gameName = "sssss";
            m_fun = 100;
            m_art = 100;
            m_stability = 100;
            m_attention = 100;
            m_plan = 10;
            m_sales = 1;
            rivalStafflen = 1;
            int[] staffId = new int[5] { 10001, 21001, 31001, 41001, 51001 };

            for (int i = 0; i < 5; i++)
            {
                int staff_id = staffId[i];
                rivalStaffList.Add(staff_id);
            }

            ClientSocketData.CopyCity_Data.copycitypvppush_Read.cityPlayerName = m_RivalcompanyName;
            ClientSocketData.CopyCity_Data.copycitypvppush_Read.icon = m_RivalcompanyIcon;
            ClientSocketData.CopyCity_Data.copycitypvppush_Read.funStart = m_fun;
            ClientSocketData.CopyCity_Data.copycitypvppush_Read.artStart = m_art;
            ClientSocketData.CopyCity_Data.copycitypvppush_Read.stabilityStart = m_stability;
            ClientSocketData.CopyCity_Data.copycitypvppush_Read.allFun = m_fun;
            ClientSocketData.CopyCity_Data.copycitypvppush_Read.allArt = m_art;
            ClientSocketData.CopyCity_Data.copycitypvppush_Read.allStability = m_stability;
            ClientSocketData.CopyCity_Data.copycitypvppush_Read.allAttention = m_attention;
            ClientSocketData.CopyCity_Data.copycitypvppush_Read.allsales = m_sales;
        }

        /// <summary>
        /// Resets every field to its default and sets rivalStaffList to null, so code reading the
        /// list after Clear must check for null; the values already copied into
        /// copycitypvppush_Read are left untouched.
        /// </summary>
        public void Clear()
        {
	        /// 对手开启状态
	     m_type = 0;//(0不开启，1可以挑战，2.已挑战)
	    /// <summary>
	    /// 对手公司名
	    /// </summary>
       m_RivalcompanyName = string.Empty;
	    /// <summary>
	    /// 对手公司图标
	    /// </summary>
       m_RivalcompanyIcon = 0;
	    /// <summary>
	    /// 公司游戏名
	    /// </summary>
        m_gameName = string.Empty;
	    /// <summary>
	    /// 公司游戏趣味性
	    /// </summary>
         m_fun = 0;
	    /// <summary>
	    /// 公司游戏艺术性
	    /// </summary>
         m_art = 0;
	    /// <summary>
	    /// 公司游戏稳定性
	    /// </summary>
         m_stability = 0;
	    /// <summary>
	    /// 公司游戏关注度
	    /// </summary>
         m_attention = 0;
	    /// <summary>
	    /// 公司游戏策划
	    /// </summary>
         m_plan = 0;//点赞数
	    /// <summary>
	    /// 公司游戏期销售量
	    /// </summary>
         m_sales =0;
	    /// <summary>
	    /// 开发员工ID长度
	    /// </summary>
         rivalStafflen =0;
         rivalStaffList =  null;
        }

        public void Read(Read_Cache cache)
        {
            // The reply is byte m_type, string company name, int icon, string game name, six ints
            // from m_fun to m_sales, a short staff count, then that many int staff IDs.
            m_type = cache.ReadByte();

            Debug.LogError("m_type" + m_type);

            m_RivalcompanyName = cache.ReadString();

            Debug.LogError("m_RivalcompanyName:" + m_RivalcompanyName);

            m_RivalcompanyIcon = cache.ReadInt();

            Debug.LogError("m_RivalcompanyIcon:" + m_RivalcompanyIcon);

            m_gameName = cache.ReadString();

            Debug.LogError("m_gameName:" + m_gameName);

            m_fun = cache.ReadInt();

            Debug.LogError("m_fun:" + m_fun);

            m_art = cache.ReadInt();

            Debug.LogError("m_art:" + m_art);

            m_stability = cache.ReadInt();

            Debug.LogError("m_stability:" + m_stability);

            m_attention = cache.ReadInt();

            Debug.LogError("m_attention:" + m_attention);

            m_plan = cache.ReadInt();

            Debug.LogError("m_plan:" + m_plan);

            m_sales = cache.ReadInt();

            Debug.LogError("m_sales:" + m_sales);

            rivalStafflen = cache.ReadShort();

            Debug.LogError("rivalStafflen:" + rivalStafflen);

            // A fresh list is built on every reply; a staff count of zero or below leaves it
            // empty.
            rivalStaffList = new List<int>();
            for (int i = 0; i < rivalStafflen; i++)
            {
                int staffId = cache.ReadInt();

                rivalStaffList.Add(staffId);
            }

            // Name and icon of the rival always replace the values held in the shared PvP state.
            ClientSocketData.CopyCity_Data.copycitypvppush_Read.cityPlayerName = m_RivalcompanyName;
            ClientSocketData.CopyCity_Data.copycitypvppush_Read.icon = m_RivalcompanyIcon;

            // The three start values are set only while they are still 0, so the first nonzero
            // value stays. For example, with funStart 0 and m_fun 80, funStart becomes 80; a later
            // reply with m_fun 95 leaves funStart at 80 while allFun becomes 95.
            if (ClientSocketData.CopyCity_Data.copycitypvppush_Read.funStart == 0)
            {
                ClientSocketData.CopyCity_Data.copycitypvppush_Read.funStart = m_fun;
            }

            if (ClientSocketData.CopyCity_Data.copycitypvppush_Read.artStart == 0)
            {
                ClientSocketData.CopyCity_Data.copycitypvppush_Read.artStart = m_art;
            }

            if (ClientSocketData.CopyCity_Data.copycitypvppush_Read.stabilityStart == 0)
            {
                ClientSocketData.CopyCity_Data.copycitypvppush_Read.stabilityStart = m_stability;
            }
            // The running totals are overwritten on every reply. m_plan, m_gameName and the staff
            // list are not copied into the shared state.
            ClientSocketData.CopyCity_Data.copycitypvppush_Read.allFun = m_fun;
            ClientSocketData.CopyCity_Data.copycitypvppush_Read.allArt = m_art;
            ClientSocketData.CopyCity_Data.copycitypvppush_Read.allStability = m_stability;
            ClientSocketData.CopyCity_Data.copycitypvppush_Read.allAttention = m_attention;
            ClientSocketData.CopyCity_Data.copycitypvppush_Read.allsales = m_sales;
        
        }
    }
   
}
