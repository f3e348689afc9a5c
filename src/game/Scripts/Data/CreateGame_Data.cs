/*
 * Holds one request writer and one reply reader for each game-making protocol message, plus shared
 * state for the game being made. Each writer builds a packet in the Write_Cache passed to Send and
 * hands the buffer to the game TCP client. ReceiveCreateGameData takes an incoming command number
 * and has the matching reader parse the shared read cache into its public fields, where other code
 * picks the values up. Readers keep their last reply until the next one arrives.
 * NewGameDataManager.resetDataHandle clears several of these readers and writers between games.
 * OutSideList_Read copies its type from the outsourcing writer, so each reply is labelled with
 * whatever type that writer holds when the reply arrives.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// 制作游戏编辑界面
/// </summary>
public class CreateGame_Data
{
    //16002进度界面详情处理
    public ProgressDetailHandle_Write progressDetailHandle_Write = new ProgressDetailHandle_Write();
    /// <summary>
    /// Filled by ReceiveCreateGameData when a ProgressDetailHandle reply arrives. resetDataHandle
    /// reads its gameType before it clears this reader.
    /// </summary>
    public ProgressDetailHandle_Read progressDetailHandle_Read = new ProgressDetailHandle_Read();

    //16003 创建游戏
    /*
        创建游戏底板 名字， 主题，类型方式，游戏类型
    *
    *名字 string类型
    * 主题 int类型 
    * 类型方式 int类型
    * 游戏类型 byte类型
    *
    */
    public CreateGame_Write createGame_Write = new CreateGame_Write();
    public CreateGame_Read createGame_Read = new CreateGame_Read();
    //创建游戏返回
    /*
        修改游戏，结果
    *
    *
    * 结果 byte类型 
    *
    */


    //16020 选择渠道皮成
    /*
        创建游戏底板 选择渠道皮成
    *渠道 int类型 
    *是否S级 byte类型
    *
    */
    public SlectChannel_Write slectChannel_Write = new SlectChannel_Write();
    public SlectChannel_Read slectChannel_Read = new SlectChannel_Read();
    //选择渠道皮成 返回
    /*
        创建游戏底板 选择渠道皮成 结果
    *
    *
    * 结果 byte类型 
    *
    */

    //16006 显示渠道情报
    /*
        查看游戏渠道
    */
    public ShowChannel_Write showChannel_Write = new ShowChannel_Write();
    public ShowChannel_Read showChannel_Read = new ShowChannel_Read();
    //16021显示渠道 返回
    /*
        查看游戏渠道 返回
    * short ， 列表长度（后续循环）
	      int 渠道id
	      short 投入成本
	      short 预计回报倍率
	      byte 是否已购买，0为否，1为是
    */

    /// <summary>
    ///  16022 显示游戏曾经创建过的
    /// </summary>
    public HasGameDetail_Write hasGameDetail_Write = new HasGameDetail_Write();
    public HasGameDetail_Read hasGameDetail_Read = new HasGameDetail_Read();




    //16011策划游戏
    /*
    *游戏类型 byte类型
    *
    * 三个值 short类型
    */
    public DesignGame_Write designGame_Write = new DesignGame_Write();
    public DesignGame_Read designGame_Read = new DesignGame_Read();
    //策划游戏返回 返回
    /*
        批示返回 类型，人员

    *
    * byte,失败成功 ，1成功 ，0不成功
      short, 长度 n
      循环n次{
        int 人员serial
	属性技能1默认为 娱乐 int类型
	属性技能2默认为 艺术 int类型
	属性技能3默认为 稳定 int类型
      }
    */

    //16014宣传游戏
    /*
    * len short类型
    *
    * 总循环的次数 for(int i = 0; i < len ; i++)
    *	int pr
    *	int subId
    */
    public PopularizeGame_Write popularizeGame_Write = new PopularizeGame_Write();
    public PopularizeGame_Read popularizeGame_Read = new PopularizeGame_Read();
    //16014宣传游戏 返回
    /*
        批示返回 类型，人员

    *
    * byte,失败成功 ，1成功 ，0不成功
    */

    //16016选择出售游戏
    /*
    *返回体为空 
    */
    public SaleGame_Write saleGame_Write = new SaleGame_Write();
    public SaleGame_Read saleGame_Read = new SaleGame_Read();
    //16015选择出售游戏 返回
    /*
    *saleNum 销售量 int类型  
    *profitNum 利润 int类型   
    *  maxProfitNum 最高利润 int类型  
    *  gameName 游戏名字 string类型
    *
    */

    //16017游戏完成
    /*
    *返回体为空
    */
    public FinishGame_Write finishGame_Write = new FinishGame_Write();
    public FinishGame_Read finishGame_Read = new FinishGame_Read();
    //16017游戏完成 返回
    /*
    * byte,失败成功 ，1成功 ，0不成功
    */



    //16019 渠道付费
    /*
    * 渠道 int类型
    */
    public ChannelBuy_Write channelBuy_Write = new ChannelBuy_Write();
    public ChannelBuy_Read channelBuy_Read = new ChannelBuy_Read();
    //16019 渠道付费 返回
    /*
    *返回是否成功
    * byte,失败成功 ，1成功 ，0不成功
    */

    //14009 获取突破信息协议
    /*
    *空
    */
    public BreakOutList_Write breakOutList_Write = new BreakOutList_Write();
    public BreakOutList_Read breakOutList_Read = new BreakOutList_Read();


    /// <summary>
    /// No writer is paired with this reader here. Its values arrive through the
    /// CreateGameEventChange case of ReceiveCreateGameData.
    /// </summary>
    public CreateGameEventChange_Read createGameEventChange_Read = new CreateGameEventChange_Read();
    //16201 通用的改变属性
    /*
    byte,类型 1声望 2 金钱 3游戏点 4排名
    int,num
    */

    //外包
    public OutSideList_Write outSideList_Write = new OutSideList_Write();
    /// <summary>
    /// Before parsing, this reader copies type from the outsourcing writer above. resetDataHandle
    /// sets both type fields back to 10 together.
    /// </summary>
    public OutSideList_Read outSideList_Read = new OutSideList_Read();

    public SelectOutSide_Write selectOutSide_Write = new SelectOutSide_Write();
    /// <summary>
    /// The reply is a single result byte. The writer above needs curSlectItem set before Send is
    /// called.
    /// </summary>
    public SelectOutSide_Read selectOutSide_Read = new SelectOutSide_Read();
    //16202 销售记录
    public FriendSaleRecord_Read friendSaleRecord_Read = new FriendSaleRecord_Read();
    //16203新版游戏数据记录单例
    public NewGameDataManager newGameDataManager = new NewGameDataManager();

    //市场数据
    public MarketIntelligence_Read marketIntelligence_Read = new MarketIntelligence_Read();

    //终止游戏
    public StopGame_Write stopGame_Write = new StopGame_Write();
    public StopGame_Read stopGame_Read = new StopGame_Read();

    //明星商效果
    public ShaloEffect_Write shaloEffect_Write = new ShaloEffect_Write();
    public ShaloEffect_Read shaloEffect_Read = new ShaloEffect_Read();


    /// <summary>
    /// Routes an incoming command number to the reader for that reply, and every reader parses the
    /// same clientTcp.readCache. Each reader takes values from the cache in a fixed order that has
    /// to match the server's layout. A command that is not listed matches no case, so nothing is
    /// read and no reader changes.
    /// </summary>
    public void ReceiveCreateGameData(int nCmd)
    {
        switch (nCmd)
        {
            case (int)eGameCmd.ProgressDetailHandle:
                progressDetailHandle_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case (int)eGameCmd.CreateGame:
                createGame_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case (int)eGameCmd.SlectChannel:
                slectChannel_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case (int)eGameCmd.ShowChannel:
                showChannel_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case (int)eGameCmd.HasGameDetail:
                hasGameDetail_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case (int)eGameCmd.DesignGame:
                designGame_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case (int)eGameCmd.PopularizeGame:
                popularizeGame_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case (int)eGameCmd.SaleGame:
                saleGame_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case (int)eGameCmd.FinishGame:
                finishGame_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case (int)eGameCmd.ChannelBuy:
                channelBuy_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case (int)eGameCmd.BreakOutList:
                breakOutList_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case (int)eGameCmd.CreateGameEventChange:
                createGameEventChange_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case (int)eGameCmd.OutSideList:
                outSideList_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case (int)eGameCmd.SelectOutSide:
                selectOutSide_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case (int)eGameCmd.FriendSaleRecord:
                friendSaleRecord_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case (int)eGameCmd.MarketIntelligence:
                marketIntelligence_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case (int)eGameCmd.StopGame:
                stopGame_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case (int)eGameCmd.ShaloEffect:
                shaloEffect_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
        }
    }

    #region 16002进度界面详情处理
    /// <summary>
    /// The request body is empty: only the header from BeginWrite goes out, and every count passed
    /// to GetLenght is zero.
    /// </summary>
    public class ProgressDetailHandle_Write : WriteMessage
    {
        public ProgressDetailHandle_Write()
        {
        }
        /// <summary>
        /// Every writer in this class follows the same steps. It works out the length from the
        /// value counts, calls BeginWrite with that length and the command pair, writes the body
        /// fields in wire order, and calls EndWrite with the same length. It then sends
        /// cache.m_Buffer asynchronously on the game connection.
        /// </summary>
        public override void Send(int nMainCmd, int nCmd, Write_Cache cache)
        {
            int ALL_LENGHT = SocketFunction.GetLenght(0, 0, 0, 0);
            cache.BeginWrite(ALL_LENGHT, nMainCmd, nCmd);

            cache.EndWrite(ALL_LENGHT);
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }
    /// <summary>
    /// Holds the progress of the current game as last reported by the server. The fields keep the
    /// previous reply's values until the next Read or resetGameData.
    /// </summary>
    public class ProgressDetailHandle_Read : ReadMessage
    {
        /// <summary>
        ///1 String类型 游戏名字
        ///2 int类型 玩法
        ///3 int类型 主题
        ///4 int类型 渠道
	    ///5 int类型 功能点计数
	    ///6 int类型 	艺术点计数
	    ///7 int类型 	稳定计数
	    ///8 int类型 兴趣度计数
	    ///9 int类型 	策划进度	
	    ///10 int类型 	目标功能点
	    ///11 int类型 	目标艺术点
	    ///12 int类型 	目标稳定点
	    ///13 int类型 	faspoint
	    ///14 int类型 	outSide 
        ///15 byte类型 gameType
        /// </summary>
        public string gameName;
        public int gameStlye;
        public int theme;
        public int channel;
        public int funNum;
        public int artNum;
        public int stabilityNum;
        public int attentionNum;
        public int progressNum;
        public int adjustFun;
        public int adjustArt;
        public int adjustStability;
        public int fasNum;
        public int outSideNum;

        /// <summary>
        /// Read last from the reply. NewGameDataManager.resetDataHandle compares it with 8 before
        /// this reader is reset.
        /// </summary>
        public byte gameType;
        public void ReadTest()
        {
            gameName = "ss";
            Debug.LogError("gameName" + gameName);
            gameStlye = 11;
            theme = 102;
            channel = 1;
            funNum = 100;
            Debug.LogError("funNum" + funNum);
            artNum = 100;
            Debug.LogError("artNum:" + artNum);
            stabilityNum = 100;
            Debug.LogError("stabilityNum" + stabilityNum);
            attentionNum = 100;
            Debug.LogError("attentionNum" + attentionNum);
            progressNum = 10;
            Debug.LogError("progressNum" + progressNum);

            adjustFun = 100;
            adjustArt = 100;
            adjustStability = 100;

            fasNum = 100;
            outSideNum = 0;
            Debug.LogError("outSideId" + outSideNum);
            gameType = 8;
            Debug.LogError("ProgressDetailHandle_Read gameType:" + gameType);
        }
        /// <summary>
        /// Reads one string, thirteen ints and one byte, in that order. The order of the
        /// assignments is the wire layout, so the reads must not be reordered. Each value is also
        /// written to the error log as it arrives.
        /// </summary>
        public void Read(Read_Cache cache)
        {
            gameName = cache.ReadString();
            Debug.LogError("gameName" + gameName);
            gameStlye = cache.ReadInt();
            theme = cache.ReadInt();
            channel = cache.ReadInt();
            Debug.LogError("channel" + channel + "theme:" + theme);
            funNum = cache.ReadInt();
            Debug.LogError("funNum" + funNum);
            artNum = cache.ReadInt();
            Debug.LogError("artNum:" + artNum);
            stabilityNum = cache.ReadInt();
            Debug.LogError("stabilityNum" + stabilityNum);
            attentionNum = cache.ReadInt();
            Debug.LogError("attentionNum" + attentionNum);
            progressNum = cache.ReadInt();
            Debug.LogError("progressNum" + progressNum);

            adjustFun = cache.ReadInt();
            Debug.LogError("adjustFun" + adjustFun);
            adjustArt = cache.ReadInt();
            Debug.LogError("adjustArt" + adjustArt);
            adjustStability = cache.ReadInt();
            Debug.LogError("adjustStability" + adjustStability);

            fasNum = cache.ReadInt();
            Debug.LogError("fasNum" + fasNum);
            outSideNum = cache.ReadInt();
            Debug.LogError("outSideId" + outSideNum);


            gameType = cache.ReadByte();
            Debug.LogError("ProgressDetailHandle_Read gameType:" + gameType);
        }
        /// <summary>
        /// 重置游戏数据
        /// </summary>
        public void resetGameData()
        {
            // Sets the name back to empty and every number to zero. resetDataHandle checks
            // gameType before it calls this, because gameType becomes 0 here.
            gameName = string.Empty;
            gameStlye = 0;
            theme = 0;
            channel = 0;
            funNum = 0;
            artNum = 0;
            stabilityNum = 0;
            attentionNum = 0;
            progressNum = 0;
            adjustFun = 0;
            adjustArt = 0;
            adjustStability = 0;
            fasNum = 0;
            outSideNum = 0;
            gameType = 0;
        }
    }
    #endregion

    #region 16003 创建游戏


    /// <summary>
    /// Sends the new game's name, theme, style and gameStyle. The server answers with a single
    /// result byte, which CreateGame_Read parses.
    /// </summary>
    public class CreateGame_Write : WriteMessage
    {
        public string gameName;
        public int theme;
        public int style;

        public byte gameStyle;
        public CreateGame_Write()
        {
        }
        public override void Send(int nMainCmd, int nCmd, Write_Cache cache) 
        {
            // The counts passed here line up with the body written below: one byte (gameStyle),
            // two ints (theme and style) and the gameName string. Any change to the writes needs a
            // matching change here.
            int ALL_LENGHT = SocketFunction.GetLenght(1, 0, 2, 0, gameName);
            cache.BeginWrite(ALL_LENGHT, nMainCmd, nCmd);
            cache.WriteString(gameName);
            cache.WriteInt(theme);
            cache.WriteInt(style);

            cache.WriteByte(gameStyle);
            Debug.LogError("gameStyle" + gameStyle);
            Debug.LogError("theme" + theme);
            Debug.LogError("style" + style);
            
            cache.EndWrite(ALL_LENGHT);
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }
    public class CreateGame_Read : ReadMessage
    {
        public byte result;
        public CreateGame_Read()
        {
        }
        public void Read(Read_Cache cache) 
        {
            // The reply is a single result byte. The field keeps the last reply's value until the
            // next CreateGame command arrives.
            result = cache.ReadByte();
            Debug.LogError("result" + result);
        }
    }
    #endregion


    #region 16020 选择渠道
    /// <summary>
    /// Picks a channel and sets whether it is S grade. isGradeS is sent as a raw byte, so the
    /// caller chooses its value.
    /// </summary>
    public class SlectChannel_Write : WriteMessage
    {
        public int channel;
        public byte isGradeS;
        public SlectChannel_Write()
        {
        }
        public override void Send(int nMainCmd, int nCmd, Write_Cache cache)
        {
            // The counts line up with one byte (isGradeS) and one int (channel). The int is
            // written first.
            int ALL_LENGHT = SocketFunction.GetLenght(1, 0, 1, 0);
            cache.BeginWrite(ALL_LENGHT, nMainCmd, nCmd);
            cache.WriteInt(channel);
            cache.WriteByte(isGradeS);
            cache.EndWrite(ALL_LENGHT);
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }
    public class SlectChannel_Read : ReadMessage
    {
        public byte result;
        public SlectChannel_Read()
        {
        }
        /// <summary>
        /// The reply is one result byte.
        /// </summary>
        public void Read(Read_Cache cache)
        {
            result = cache.ReadByte();
        }
    }
    #endregion

    #region 16006 显示渠道情报
    public class ShowChannel_Write : WriteMessage
    {
        public ShowChannel_Write()
        {
        }
        public override void Send(int nMainCmd, int nCmd, Write_Cache cache)
        {
            int ALL_LENGHT = SocketFunction.GetLenght(0, 0, 0, 0);
            cache.BeginWrite(ALL_LENGHT, nMainCmd, nCmd);
            cache.EndWrite(ALL_LENGHT);
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }
    /// <summary>
    /// Parses the channel list: a short count, then for each channel an int id, two shorts and a
    /// byte flag.
    /// </summary>
    public class ShowChannel_Read : ReadMessage
    {
        public short channelLen;
        /// <summary>
        /// The same list instance is cleared and refilled on every Read, so code that holds a
        /// reference sees the new contents.
        /// </summary>
        public List<ChannelDatail> channelList;
        /// <summary>
        /// Counts the channels whose isBuy is above zero. For flags 1, 0 and 1 it ends at 2.
        /// </summary>
        public int yetBuyNum;
        public ShowChannel_Read()
        {
        }
        public void Read(Read_Cache cache)
        {
            if (channelList == null)
            {
                channelList = new List<ChannelDatail>();
            }
            yetBuyNum = 0;
            // A count of zero or below runs the loop no times and leaves the list empty.
            channelLen = cache.ReadShort();
            channelList.Clear();
            ChannelDatail data = null;
            for (int i = 0; i < channelLen; i++)
            {
                data = new ChannelDatail();
                data.channelId = cache.ReadInt();
                data.portion = cache.ReadShort();
                data.profit = cache.ReadShort();
                data.isBuy = cache.ReadByte();
                // Any non-zero flag counts as bought, not just 1.
                if (data.isBuy > 0)
                {
                    yetBuyNum++;
                }
                channelList.Add(data);
            }
        }
    }
    /// <summary>
    /// One entry of the channel list. portion and profit come straight from the two shorts in the
    /// reply.
    /// </summary>
    public class ChannelDatail
    {
        public int channelId;
        public short portion;
        public short profit;
        public byte isBuy;
        public ChannelDatail()
        { }
    }
    #endregion

    #region 16022 显示游戏曾经创建过的
    public class HasGameDetail_Write : WriteMessage
    {
        public HasGameDetail_Write()
        {
        }
        public override void Send(int nMainCmd, int nCmd, Write_Cache cache)
        {
            int ALL_LENGHT = SocketFunction.GetLenght(0, 0, 0, 0);
            cache.BeginWrite(ALL_LENGHT, nMainCmd, nCmd);
            cache.EndWrite(ALL_LENGHT);
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }
    /// <summary>
    /// Describes what the player has already made. The reply holds a game count, lists of style ids
    /// and theme ids, three short maxima, an int sale maximum and a list of match ids, read in
    /// exactly that order.
    /// </summary>
    public class HasGameDetail_Read : ReadMessage
    {
        public int gameNum;

        public short styleLen;
        public List<int> styleList;

        public short themeLen;
        public List<int> themeList;

        public short funMax;
        public short artMax;
        public short stabilizeMax;
        public int saleMax;

        public short matchLen;
        public List<int> matchList;

        public HasGameDetail_Read()
        {
        }
        public void Read(Read_Cache cache)
        {
            gameNum = cache.ReadInt();
            Debug.LogError("已经有过的搭配。。。gameNum：" + gameNum);
            // gameNum is stored as the server's count plus one, so a reply of 4 leaves gameNum at
            // 5.
            gameNum += 1;
            styleLen = cache.ReadShort();
            // Each list is created on first use, then cleared and refilled on later replies, so
            // the same instance is kept from one reply to the next.
            if (styleList == null)
            {
                styleList = new List<int>();
            }
            styleList.Clear();
            int styleId;
            for (short i = 0; i < styleLen; i++)
            {
                styleId = cache.ReadInt();
                Debug.Log("style " + styleId);
                styleList.Add(styleId);
            }
            themeLen = cache.ReadShort();
            if (themeList == null)
            {
                themeList = new List<int>();
            }
            themeList.Clear();
            int themeId;
            for (int i = 0; i < themeLen; i++)
            {
                themeId = cache.ReadInt();
                Debug.Log("theme " + themeId);
                themeList.Add(themeId);
            }

            // The three short maxima and the int saleMax sit between the theme list and the match
            // list in the reply.
            funMax = cache.ReadShort();
    
            artMax = cache.ReadShort();
    
            stabilizeMax = cache.ReadShort();

            saleMax = cache.ReadInt();

            matchLen = cache.ReadShort();
            if (matchList == null)
            {
                matchList = new List<int>();
            }
            matchList.Clear();
            int matchId;
            for (int i = 0; i < matchLen; i++)
            {
                matchId = cache.ReadInt();
                matchList.Add(matchId);
            }
        }
    }
    #endregion

    #region 16011策划游戏----打标
    /// <summary>
    /// Sends a style byte followed by three short values. The counts given to GetLenght (one byte,
    /// three shorts) match these writes.
    /// </summary>
    public class DesignGame_Write : WriteMessage
    {
        public byte style;
        public short Value1;
        public short Value2;
        public short Value3;

        public DesignGame_Write()
        {
        }
        public override void Send(int nMainCmd, int nCmd, Write_Cache cache) 
        {
            int ALL_LENGHT = SocketFunction.GetLenght(1, 3, 0, 0);
            cache.BeginWrite(ALL_LENGHT, nMainCmd, nCmd);
            cache.WriteByte(style);
            cache.WriteShort(Value1);
            cache.WriteShort(Value2);
            cache.WriteShort(Value3);
            cache.EndWrite(ALL_LENGHT);
            Debug.LogError("style:" + style + "Value1" + Value1 + "Value2" + Value2 + "Value3"+Value3);
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }
    /// <summary>
    /// The reply is a result byte, then a short count of staff. Each staff entry carries a serial
    /// and three int values.
    /// </summary>
    public class DesignGame_Read : ReadMessage
    {
        public byte result;
        public short staffLen;
        /// <summary>
        /// Keyed by staff serial. The key -1 stands for any serial that is not found in the
        /// company's scene staff.
        /// </summary>
        public Dictionary<int, SchemeStaff> staffDic;
        /// <summary>
        /// The sum of the three values of every staff entry, counting entries that are later
        /// overwritten in staffDic.
        /// </summary>
        public int allValue;
        public DesignGame_Read()
        {
        }
        public void Read(Read_Cache cache) 
        {
            result = cache.ReadByte();
            // staffLen is read before the dictionary is prepared. A count of zero leaves staffDic
            // empty and allValue at 0.
            staffLen = cache.ReadShort();
            if (staffDic == null)
            {
                staffDic = new Dictionary<int, SchemeStaff>();
            }
            // Cleared on each Read, so only the staff from the latest reply remain.
            staffDic.Clear();
            allValue = 0;
            SchemeStaff staff = null;
            for (int i = 0; i < staffLen; i++)
            {
                staff = new SchemeStaff();
                staff.m_SerialId = cache.ReadInt();
                // A serial missing from sceneStaffList is replaced by -1, so all such staff share
                // one key.
                if (!MainScripts.playDataManage.company.sceneStaffList.ContainsKey(staff.m_SerialId))
                {
                    staff.m_SerialId = -1;
                }
                staff.oneValue1 = cache.ReadInt();
                staff.oneValue2 = cache.ReadInt();
                staff.oneValue3 = cache.ReadInt();
                staff.allValue = staff.oneValue1 + staff.oneValue2 + staff.oneValue3;
                allValue += staff.allValue;
                // A repeated key replaces the earlier entry. With two unknown staff whose values
                // sum to 10 and 20, staffDic keeps one -1 entry worth 20, while allValue is 30.
                if (staffDic.ContainsKey(staff.m_SerialId))
                {
                    staffDic[staff.m_SerialId] = staff;
                }
                else
                {
                    staffDic.Add(staff.m_SerialId, staff);
                }
            }
        }
    }
    #endregion

    #region 16014宣传游戏
    /// <summary>
    /// Sends a list of ids, each one paired with subId or with 0.
    /// </summary>
    public class PopularizeGame_Write : WriteMessage
    {
        public short len;
  
        public List<int> PopularizeList = new List<int>();
        /// <summary>
        /// Paired with every non-zero entry in PopularizeList. Zero entries are paired with 0
        /// instead.
        /// </summary>
        public int subId;    
        public PopularizeGame_Write()
        {
        }
        public override void Send(int nMainCmd, int nCmd, Write_Cache cache)
        {
            // len is taken from the list at send time and cast to short, so the count field
            // matches the number of entries written.
            len = (short)PopularizeList.Count;
            // One short for the count and two ints for each entry, matching the loop below.
            int ALL_LENGHT = SocketFunction.GetLenght(0, 1,len*2, 0);
            cache.BeginWrite(ALL_LENGHT, nMainCmd, nCmd);
            cache.WriteShort(len);
            for (int i = 0; i < len; i++)
            {
                Debug.LogError(i + "PopularizeList:" + PopularizeList[i]);
                cache.WriteInt(PopularizeList[i]);
                int zidash = 0;
                // For example, PopularizeList [5, 0] with subId 7 writes 2, then 5 and 7, then 0
                // and 0.
                if (PopularizeList[i] != 0)
                {
                    zidash = subId;
                }
                cache.WriteInt(zidash);
            }
            cache.EndWrite(ALL_LENGHT);
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }

        /// <summary>
        /// Called by resetDataHandle. subId keeps its value.
        /// </summary>
        public void resetData()
        {
            len = 0;
            if (PopularizeList != null)
            {
                PopularizeList.Clear();
            }
        }
    }
    public class PopularizeGame_Read : ReadMessage
    {
        public byte result;
        public PopularizeGame_Read()
        {
        }
        public void Read(Read_Cache cache) 
        {
            result = cache.ReadByte();
        }
    }
    #endregion

    #region 销售游戏数据-16016
    /// <summary>
    /// 销售游戏数据
    /// </summary>
    public class SaleGame_Write : WriteMessage
    {
        public SaleGame_Write()
        {
        }
        public override void Send(int nMainCmd, int nCmd, Write_Cache cache)
        {
            int ALL_LENGHT = SocketFunction.GetLenght(0, 0,0, 0);
            cache.BeginWrite(ALL_LENGHT, nMainCmd, nCmd);
            cache.EndWrite(ALL_LENGHT);
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }
    /// <summary>
    /// The reply to the sale request holds the sales count, the profit, the highest profit and the
    /// game name, in that order.
    /// </summary>
    public class SaleGame_Read : ReadMessage
    {
        public int saleNum;
        public int profitNum;
        public int maxProfitNum;
        public string gameName;
        public SaleGame_Read()
        { 
        }
        public void Read(Read_Cache cache) 
        {
            saleNum = cache.ReadInt();
            profitNum = cache.ReadInt();
            maxProfitNum = cache.ReadInt();
            // The string comes after the three ints on the wire.
            gameName = cache.ReadString();
            Debug.LogError("saleNum:" + saleNum);
        }
    }
    #endregion

    #region 游戏设计结束16017
    /// <summary>
    /// 游戏设计结束
    /// </summary>
    public class FinishGame_Write : WriteMessage
    {
        public FinishGame_Write()
        { 
        }
        public override void Send(int nMainCmd, int nCmd, Write_Cache cache) 
        {
            int ALL_LENGHT = SocketFunction.GetLenght(0, 0, 0, 0);
            cache.BeginWrite(ALL_LENGHT, nMainCmd, nCmd);
            cache.EndWrite(ALL_LENGHT);
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }
    public class FinishGame_Read : ReadMessage
    {
        public byte result;
        public FinishGame_Read()
        { 
        }
        public void Read(Read_Cache cache) 
        {
            result = cache.ReadByte();
        }
    }
    #endregion

    #region 渠道付费16019
    /// <summary>
    /// Sends one channel id. The reply is a single result byte.
    /// </summary>
    public class ChannelBuy_Write : WriteMessage
    {
        public int channelId;

        public ChannelBuy_Write()
        {
        }
        public override void Send(int nMainCmd, int nCmd, Write_Cache cache)
        {
            int ALL_LENGHT = SocketFunction.GetLenght(0, 0, 1, 0);
            cache.BeginWrite(ALL_LENGHT, nMainCmd, nCmd);
            cache.WriteInt(channelId);
            cache.EndWrite(ALL_LENGHT);
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }
    public class ChannelBuy_Read : ReadMessage
    {
        public byte result;
        public ChannelBuy_Read()
        {
        }
        public void Read(Read_Cache cache)
        {
            result = cache.ReadByte();
        }
    }
    #endregion

    #region 突破列表14009
    /// <summary>
    /// Sends the header only, with no body fields.
    /// </summary>
    public class BreakOutList_Write : WriteMessage
    {
        public BreakOutList_Write()
        {
        }
        public override void Send(int nMainCmd, int nCmd, Write_Cache cache)
        {
            int ALL_LENGHT = SocketFunction.GetLenght(0, 0, 0, 0);
            cache.BeginWrite(ALL_LENGHT, nMainCmd, nCmd);
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }
    /// <summary>
    /// Holds the breakthrough entries from the last reply, both in one list and split by type,
    /// along with a total for each type.
    /// </summary>
    public class BreakOutList_Read : ReadMessage
    {
        /// <summary>
        /// Normalised on read: a wire value of 0 becomes 1, and any other value becomes 2.
        /// </summary>
        public byte breakOutType;

        public short len;
        /// <summary>
        /// The sum of the four per-type totals, worked out after the loop.
        /// </summary>
        public int breakOutValue = 0;

        public int breakOutFun = 0;
        public int breakOutArt = 0;
        public int breakOutStability = 0;
        public int breakOutAttention = 0;

        /// <summary>
        /// Holds every entry of the reply, including entries whose type is not 1 to 4.
        /// </summary>
        public List<BreakOutStaff> staffIdList = new List<BreakOutStaff>();
        public List<BreakOutStaff> funIdList = new List<BreakOutStaff>();
        public List<BreakOutStaff> artIdList = new List<BreakOutStaff>();
        public List<BreakOutStaff> stabilitIdList = new List<BreakOutStaff>();
        public List<BreakOutStaff> marketIdList = new List<BreakOutStaff>();
        public class BreakOutStaff
        {
            public int staffId;
            public byte type;
            public int addValue;
        }
        /// <summary>
        /// Clears the lists and totals between games and is called from resetDataHandle. len is not
        /// reset here.
        /// </summary>
        public void resetData()
        {
            staffIdList.Clear();
            funIdList.Clear();
            artIdList.Clear();
            stabilitIdList.Clear();
            marketIdList.Clear();

            breakOutValue = 0;
            breakOutType = 0;


            breakOutFun = 0;
            breakOutArt = 0;
            breakOutStability = 0;
            breakOutAttention = 0;
        }
        /// <summary>
        /// Each Read starts from empty lists and zero totals, so results from an earlier reply
        /// never add to the new one.
        /// </summary>
        public void Read(Read_Cache cache)
        {
            breakOutType = cache.ReadByte();
            if (breakOutType == 0)
            {
                breakOutType = 1;//单机
            }
            else
            {
                breakOutType = 2;//网络
            }
            // len keeps its value after the loop.
            len = cache.ReadShort();
            BreakOutStaff data = null;
            staffIdList.Clear();

            funIdList.Clear();
            artIdList.Clear();
            stabilitIdList.Clear();
            marketIdList.Clear();

            breakOutFun = 0;
            breakOutArt = 0;
            breakOutStability = 0;
            breakOutAttention = 0;

            breakOutValue = 0;
            // Each entry is an int staff id, a type byte and an int value, read in that order.
            for (short i = 0; i < len; i++)
            {
                data = new BreakOutStaff();
                data.staffId = cache.ReadInt();
                data.type = cache.ReadByte();
                data.addValue = cache.ReadInt();
                staffIdList.Add(data);
                // Types 1 to 4 go to fun, art, stability and attention. For example, entries (type
                // 1, 5), (type 3, 2) and (type 9, 4) give breakOutFun 5, breakOutStability 2 and
                // breakOutValue 7, and staffIdList holds all three entries.
                if (data.type == 1)
                {
                    breakOutFun += data.addValue;
                    funIdList.Add(data);
                }
                else if (data.type == 2)
                {
                    breakOutArt += data.addValue;
                    artIdList.Add(data);
                }
                else if (data.type == 3)
                {
                    breakOutStability += data.addValue;
                    stabilitIdList.Add(data);
                }
                else if (data.type == 4)
                {
                    breakOutAttention += data.addValue;
                    marketIdList.Add(data);
                }
            }

            breakOutValue = breakOutFun + breakOutArt + breakOutStability + breakOutAttention;
            Debug.LogError("breakOutValue:" + breakOutValue 
            + "breakOutType:" + breakOutType
            +"breakOutFun:" + breakOutFun
            +"breakOutArt:" + breakOutArt
            + "breakOutStability:" + breakOutStability
            + "breakOutAttention:" + breakOutAttention
            
            );
        }
    }
    #endregion

    #region 16201 通用的改变属性

    /// <summary>
    /// Parses a type byte and an int amount. Both fields are overwritten on each Read.
    /// </summary>
    public class CreateGameEventChange_Read : ReadMessage
    {
        public byte type;
        public int num;
        public void Read(Read_Cache cache)
        {
            type = cache.ReadByte();
            num = cache.ReadInt();
        }
    }

    #endregion

    #region 外包
    public class OutSideList_Write : WriteMessage
    {
        /// <summary>
        /// Sent as the only body byte. resetDataHandle sets it back to 10.
        /// </summary>
        public byte type = 10;

        public OutSideList_Write()
        {
        }
        public override void Send(int nMainCmd, int nCmd, Write_Cache cache)
        {
            int ALL_LENGHT = SocketFunction.GetLenght(1, 0, 0, 0);
            cache.BeginWrite(ALL_LENGHT, nMainCmd, nCmd);
            cache.WriteByte(type);
            cache.EndWrite(ALL_LENGHT);
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }
    /// <summary>
    /// Parses the outsourcing list: a result byte and a short count. Each item then carries two int
    /// ids, a company name, a relation byte, three ints, an int cost and a short.
    /// </summary>
    public class OutSideList_Read : ReadMessage
    {
        /// <summary>
        /// Private, so the result byte is consumed but other code cannot read it.
        /// </summary>
        byte result;
        public short len;
        /// <summary>
        /// Copied from outSideList_Write.type on each Read, not taken from the reply.
        /// </summary>
        public byte type = 10;
        /// <summary>
        /// Created with the reader. Read only clears it and never replaces it.
        /// </summary>
        public List<OutSideItem> outSideList = new List<OutSideItem>();
        public OutSideList_Read()
        {

        }
        public void Read(Read_Cache cache)
        {
            // The list instance is kept and emptied, and every item is built again from the reply.
            outSideList.Clear();
            type = ClientSocketData.createGameData.outSideList_Write.type;
            result = cache.ReadByte();
            len = cache.ReadShort();
            OutSideItem outSide = null;
            for (short i = 0; i < len; i++)
            {
                outSide = new OutSideItem();
                outSide.PlayerId = cache.ReadInt();
                outSide.Staffid = cache.ReadInt();
                outSide.companyName = cache.ReadString();

                // The name and grade come from the local staff table. An unknown Staffid is logged
                // and leaves StaffName null and grade 0. Reading still carries on, so the later
                // fields stay aligned with the reply.
                if (MainScripts.GetDataBase.staff.ContainsKey(outSide.Staffid))
                {
                    BaseStaffTemplate outsideTemplate = MainScripts.GetDataBase.staff[outSide.Staffid];
                    // Covers a table entry that exists but holds a null template.
                    if (outsideTemplate!=null)
                    {
                        outSide.StaffName = outsideTemplate.m_name;
                        outSide.grade = (short)outsideTemplate.m_grade;
                    }
                   

                }
                else
                {
                    Debug.LogError("outSide.Staffid:"+ outSide.Staffid+ "outSide.companyName:" + outSide.companyName+ "outSide.PlayerId:" + outSide.PlayerId);
                }
                // relation comes right after companyName on the wire, because the lookup above
                // reads nothing from the cache.
                outSide.relation = cache.ReadByte();
                if (outSide.valueList == null)
                {
                    outSide.valueList = new List<int>();
                }
                outSide.valueList.Clear();
                // Exactly three ints are read for each item, and the reply carries no count for
                // them.
                for (short j = 0; j < 3; j++)
                {
                    outSide.valueList.Add(cache.ReadInt());
                }

                outSide.costMoney = cache.ReadInt();
                outSide.succeed = cache.ReadShort();
                outSideList.Add(outSide);
            }
     
        }
    }

    /// <summary>
    /// One outsourcing offer. PlayerId and succeed are the values SelectOutSide_Write sends back.
    /// </summary>
    public class OutSideItem
    {
        public int PlayerId;
        public int Staffid;
        public string companyName;
        public string StaffName;
        public short grade;
        public byte relation;
        /// <summary>
        /// Holds the three ints read for each item by OutSideList_Read.
        /// </summary>
        public List<int> valueList;
        public int costMoney;
        public short succeed;
    }

    /// <summary>
    /// Sends the chosen offer's PlayerId and succeed. curSlectItem must be set before Send, because
    /// Send dereferences it without a null check.
    /// </summary>
    public class SelectOutSide_Write:WriteMessage
    {
        //PlayerId int 玩家id
        //succeed short 提成
        public OutSideItem curSlectItem;

        public SelectOutSide_Write()
        {
        
        }
        public override void Send(int nMainCmd, int nCmd, Write_Cache cache)
        {
            // The counts line up with one short (succeed) and one int (PlayerId).
            int ALL_LENGHT = SocketFunction.GetLenght(0, 1, 1, 0);
            cache.BeginWrite(ALL_LENGHT, nMainCmd, nCmd);
            cache.WriteInt(curSlectItem.PlayerId);
            cache.WriteShort(curSlectItem.succeed);
            Debug.LogError("14013 选择外包人curSlectItem.PlayerId:" + curSlectItem.PlayerId);
            Debug.LogError("14013 选择外包人curSlectItem.succeed:" + curSlectItem.succeed);
            cache.EndWrite(ALL_LENGHT);
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }

    public class SelectOutSide_Read : ReadMessage
    {
        public byte result;  //  1成功，0失败
        public SelectOutSide_Read()
        { 
        }
        public void Read(Read_Cache cache)
        {
            result = cache.ReadByte();
        }
    }

    #endregion



    #region 16202 销售记录
    /// <summary>
    /// Parses sale records: a short count, then for each record an int friend id, the company name,
    /// the game name and an int sale.
    /// </summary>
    public class FriendSaleRecord_Read : ReadMessage
    {
        public short recordLen;
        public List<SaleRecordDatail> recordList;
        public FriendSaleRecord_Read()
        {
        }
        public void Read(Read_Cache cache)
        {
            if (recordList == null)
            {
                recordList = new List<SaleRecordDatail>();
            }
            recordLen = cache.ReadShort();
            recordList.Clear();
            SaleRecordDatail data = null;
            for (int i = 0; i < recordLen; i++)
            {
                data = new SaleRecordDatail();
                data.friend_id = cache.ReadInt();
                data.companyName = cache.ReadString();
                data.gameName = cache.ReadString();
                data.sale = cache.ReadInt();
                // relation is not on the wire, so every parsed record gets 2. rank keeps its
                // default of -1.
                data.relation = 2;
                recordList.Add(data);
            }
        }
    }
    public class SaleRecordDatail
    {
        public int friend_id;
        public byte relation;
        public string gameName;//游戏名字
        public string companyName;//公司名字
        /// <summary>
        /// Not set when a record is parsed, so it stays -1 unless other code assigns it.
        /// </summary>
        public int rank = -1;
        public int sale;
        public SaleRecordDatail()
        { }
    }
    #endregion

    #region 新版做游戏数据交互16203
    /// <summary>
    /// Keeps client-side state for the game being made, such as the chosen templates, names,
    /// counters and flags. It also clears state held by other data holders when a game ends or
    /// restarts.
    /// </summary>
    public class NewGameDataManager
    {
        private static NewGameDataManager _instance;
        public BaseTypeexpandTemplate curTheme;
        public BaseTypeexpandTemplate curStyle;
        public BaseChanelTemplate curChanel;
        public BaseTypeemphasisTemplate curThemeAndChanel;

        public string curGameName;
        public string saleGameName;

        public int theGameIdx;

        public bool isReport;
        public bool isMakeGame;
        public bool isDebugState;
        public bool isOpenFinish;

        public int isAdjustStyle;
        /// <summary>
        /// Starts at -1, and resetDataHandle sets it back to -1.
        /// </summary>
        public int isNeedPopularizeStyle = -1;
        public int curStaffNum;
        public int curMaxLevel;
        public int totalGradeNum;
        public int gamePoint;
        /// <summary>
        /// Order matters here: gameType is checked first because resetGameData further down sets it
        /// to 0. When gameType is 8, Clear is called on the championship rival reader and the city
        /// PVP push reader is replaced with a new one. MainScripts.GetAnchor must carry
        /// UIIncidentHandle and ResultSalesHandle components, because GetComponent returns null
        /// otherwise and the calls on that result would throw.
        /// </summary>
        public void resetDataHandle()
        {
            if (ClientSocketData.createGameData.progressDetailHandle_Read.gameType == 8)
            {
                ClientSocketData.championships_Data.championshipsRival_Read.Clear();
                ClientSocketData.CopyCity_Data.copycitypvppush_Read = new Copy_City_Data.Copy_City_Pvp_Push_Read();
            }
            if (ClientSocketData.createGameData.breakOutList_Read != null)
                ClientSocketData.createGameData.breakOutList_Read.resetData();
            if (ClientSocketData.createGameData.progressDetailHandle_Read != null)
                ClientSocketData.createGameData.progressDetailHandle_Read.resetGameData();
            if (ClientSocketData.CopyCity_Data.winOneCity_GoodsReward != null)
                ClientSocketData.CopyCity_Data.winOneCity_GoodsReward.resetData();
            if (ClientSocketData.createGameData.popularizeGame_Write != null)
                ClientSocketData.createGameData.popularizeGame_Write.resetData();
            MainScripts.GetAnchor.GetComponent<UIIncidentHandle>().InitAddAttention();

            // Both outsourcing type fields go back to 10 together, so the next list reply is
            // labelled with the same type as the next request.
            ClientSocketData.createGameData.outSideList_Read.type = 10;
            ClientSocketData.createGameData.outSideList_Write.type = 10;
            isMakeGame = false;
            isOpenFinish = false;
            isReport = false;
            isDebugState = false;
            isAdjustStyle = 0;
            isNeedPopularizeStyle = -1;
            curStaffNum = 0;
            curMaxLevel = 0;
            gamePoint = 0;
            MainScripts.GetAnchor.GetComponent<ResultSalesHandle>().addYanfaCost = 0;
        }


        /// <summary>
        /// Copies the current name into saleGameName, so later changes to curGameName leave the
        /// sale name unchanged.
        /// </summary>
        public void beginSaleGame()
        {
            saleGameName = curGameName;
        }

    }
    #endregion

    #region 市场信息16037
    /// <summary>
    /// 市场信息
    /// </summary>
    public class MarketIntelligence_Read
    {
        /// <summary>
        /// New lists are built on every Read, so references taken earlier keep the old data.
        /// </summary>
        public List<MarketInfo> marketChannelInfoList;

        public List<MarketInfo> marketThemeInfoList;

        public List<MarketInfo> marketTypeInfoList;

        /// <summary>
        /// Reads three sections (channels, themes and types). Each section is a short count
        /// followed by pairs of an int id and an int percentage.
        /// </summary>
        public void Read(Read_Cache cache)
        {
            marketChannelInfoList = new List<MarketInfo>();
            marketThemeInfoList = new List<MarketInfo>();
            marketTypeInfoList = new List<MarketInfo>();

            short channelCount = cache.ReadShort();
            for (int i = 0; i < channelCount; i++)
            {
                MarketInfo channelInfo = new MarketInfo();
                channelInfo.id = cache.ReadInt();
                channelInfo.pecentage = cache.ReadInt();
                marketChannelInfoList.Add(channelInfo);
            }
            channelCount = cache.ReadShort();

            // Every typeexpand entry's m_portion is set to zero before the theme section is read,
            // so ids missing from this reply end at 0 instead of keeping an old share. The channel
            // section does not touch typeexpand.
            foreach (var item in MainScripts.GetDataBase.typeexpand.Values)
            {
                item.m_portion = 0;
            }
            for (int i = 0; i < channelCount; i++)
            {
                MarketInfo channelInfo = new MarketInfo();
                channelInfo.id = cache.ReadInt();
                channelInfo.pecentage = cache.ReadInt();
                marketThemeInfoList.Add(channelInfo);

                if (MainScripts.GetDataBase.typeexpand.ContainsKey(channelInfo.id))
                {
                    MainScripts.GetDataBase.typeexpand[channelInfo.id].m_portion = channelInfo.pecentage;
                }
            }
            channelCount = cache.ReadShort();
            for (int i = 0; i < channelCount; i++)
            {
                MarketInfo channelInfo = new MarketInfo();
                channelInfo.id = cache.ReadInt();
                channelInfo.pecentage = cache.ReadInt();
                marketTypeInfoList.Add(channelInfo);

                // Theme ids and type ids share the typeexpand table. If an id appears in both
                // sections, the value the type section writes here is the one that stays.
                if (MainScripts.GetDataBase.typeexpand.ContainsKey(channelInfo.id))
                {
                    MainScripts.GetDataBase.typeexpand[channelInfo.id].m_portion = channelInfo.pecentage;
                }
            }


            // Each list ends sorted by percentage, highest first. OrderByDescending is stable, so
            // ties keep their arrival order. For example, (1, 20), (2, 50) becomes (2, 50), (1,
            // 20).
            marketChannelInfoList = marketChannelInfoList.OrderByDescending(s => s.pecentage).ToList();
            marketThemeInfoList = marketThemeInfoList.OrderByDescending(s => s.pecentage).ToList();
            marketTypeInfoList = marketTypeInfoList.OrderByDescending(s => s.pecentage).ToList();

        }
    }
    public class MarketInfo
    {
        public int id;
        public int pecentage;
    }
    #endregion

    #region 终止游戏
    /// <summary>
    /// Sends an empty request. The reply is one result byte.
    /// </summary>
    public class StopGame_Write : WriteMessage
    {

        public StopGame_Write()
        {
        }
        public override void Send(int nMainCmd, int nCmd, Write_Cache cache)
        {
            int ALL_LENGHT = SocketFunction.GetLenght(0, 0, 0, 0);

            cache.BeginWrite(ALL_LENGHT, nMainCmd, nCmd);
          
            cache.EndWrite(ALL_LENGHT);
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }
    public class StopGame_Read : ReadMessage
    {
        public byte result;
        public StopGame_Read()
        { 
        }
        public void Read(Read_Cache cache) 
        {
            result = cache.ReadByte();
        }
    }
    #endregion

    #region 明星商特技16204
    /// <summary>
    /// Sends an empty request. The reply is one byte, stored as effectNum.
    /// </summary>
    public class ShaloEffect_Write : WriteMessage
    {
        public ShaloEffect_Write()
        {

        }
        public override void Send(int nMainCmd, int nCmd, Write_Cache cache)
        {
            int ALL_LENGHT = SocketFunction.GetLenght(0, 0, 0, 0);

            cache.BeginWrite(ALL_LENGHT, nMainCmd, nCmd);
            cache.EndWrite(ALL_LENGHT);
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }

    public class ShaloEffect_Read : ReadMessage
    {
        public byte effectNum;
        public ShaloEffect_Read()
        {
        }
        /// <summary>
        /// effectNum holds the single byte from the reply and keeps it until the next reply.
        /// </summary>
        public void Read(Read_Cache cache)
        {
            effectNum = cache.ReadByte();
            Debug.Log("effectnum" + effectNum);
        }
    }
    #endregion
}
