/*
 * Handles the client side of the game show messages. GameShow_Data keeps one reusable writer and
 * one reader per message kind, and ReceiveGameShowData sends each incoming command code to the
 * matching reader. Every reader parses from the game connection's shared read cache. Each Send
 * works out a length with SocketFunction.GetLenght, frames the payload between BeginWrite and
 * EndWrite on the cache it is given, and sends that cache's buffer asynchronously over the game
 * TCP client. Readers leave what they parse in public fields for other code to pick up, except the
 * open and close readers, which flip isOpenNow on ClientSocketData.gameShow_Data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class GameShow_Data
{
    /// <summary>
    /// Starts false. OpenActivty_Read sets it true and CloseActivty_Read sets it false, both on the
    /// instance held by ClientSocketData.gameShow_Data.
    /// </summary>
    public bool isOpenNow = false;

    public OpenGameShowPanel_Write openGameShowPanel_Write = new OpenGameShowPanel_Write();
    public OpenGameShowPanel_Read openGameShowPanel_Read = new OpenGameShowPanel_Read();

    public OpenActivty_Write openActivty_Write = new OpenActivty_Write();
    public OpenActivty_Read openActivty_Read = new OpenActivty_Read();

    public CloseActivty_Write closeActivty_Write = new CloseActivty_Write();
    public CloseActivty_Read closeActivty_Read = new CloseActivty_Read();

    public AddActivty_Write addActivty_Write = new AddActivty_Write();
    public AddActivty_Read addActivty_Read = new AddActivty_Read();

    public BuyGril_Write buyGril_Write = new BuyGril_Write();
    public BuyGril_Read buyGril_Read = new BuyGril_Read();

    public PreinstallShow_Write preinstallShow_Write = new PreinstallShow_Write();
    public PreinstallShow_Read preinstallShow_Read = new PreinstallShow_Read();

    public StartPreinstallShow_Write startPreinstallShow_Write = new StartPreinstallShow_Write();
    public StartPreinstallShow_Read startPreinstallShow_Read = new StartPreinstallShow_Read();

    /// <summary>
    /// Only the seven listed codes are handled; any other nCmd is ignored and nothing is read.
    /// Every branch reads from the same readCache, so this must run while that cache holds this
    /// message's payload.
    /// </summary>
    public void ReceiveGameShowData(int nCmd)
    {
        switch (nCmd)
        {
            case (int)Net_Command.MSG_GAMESHOW_OPENGAMESHOWPANEL://打开游戏展面板
                openGameShowPanel_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case (int)Net_Command.MSG_GAMESHOW_OPENACTIVITY://打开活动
                openActivty_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case (int)Net_Command.MSG_GAMESHOW_CLOSEACTIVITY://关闭活动
                closeActivty_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case (int)Net_Command.MSG_GAMESHOW_ADDACTIVITY://参加活动
                addActivty_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case (int)Net_Command.MSG_GAMESHOW_BUYGIRL://购买女主播
                buyGril_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case (int)Net_Command.MSG_GAMESHOW_PREINSTALLSHOW://打开游戏展预设面板
                preinstallShow_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case (int)Net_Command.MSG_GAMESHOW_STARTPREINSTALLSHOW://开始游戏展预设
                startPreinstallShow_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
        }
    }

    public class OpenGameShowPanel_Write : WriteMessage
    {
        /// <summary>
        /// The single byte sent as the whole payload. Callers set it before Send.
        /// </summary>
        public byte state = 0;

        public void Send(int nMainCmd, int nCmd, Write_Cache cache)
        {
            // The count arguments describe the payload written below, which here is one byte. If a
            // write is added or removed, the length must change with it, or the framed size will
            // not match the bytes written.
            int lenght = SocketFunction.GetLenght(1, 0, 0, 0, new object[0]);

            cache.BeginWrite(lenght, nMainCmd, nCmd);
            cache.WriteByte(state);
            cache.EndWrite(lenght);
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }

    public class OpenGameShowPanel_Read : ReadMessage
    {
        public class GameShowRankInfo
        {
            public int rank; //玩家名次
            public int lastRank; //上期排名
            public int playerId; //玩家id
            public string companyName; //发行公司名
            public string gameName; //游戏名
            public short theme; //主题
            public short type; //游戏类型
            public int watchNum; //观看人数
            public int companyIcon;
        }

        /// <summary>
        /// Entry count, read first as a short. Zero or a negative value skips the loop and leaves
        /// the list empty.
        /// </summary>
        public short len = 0;

        public List<GameShowRankInfo> gameRankList = new List<GameShowRankInfo>();

        public int allWatchNum = 0;  //本期观看总人数
        public string myGameName; //我的游戏名字
        public int gameWatchNum = 0; //我的游戏观看人数
        public int addFunNum = 0; //新增粉丝
        public byte myGirlNum = 0; //女主播个数
        public int myRank = 0; //我的名次
        public int leftTime = 0;//离展开始时间
        public int gameGrade;//游戏分数
        /// <summary>
        /// Not a flag: it counts the entries whose lastRank is above 1, and the sort below depends
        /// on that count.
        /// </summary>
        public int isFirstRank = 0; //判断是否有排名
     
        public void Read(Read_Cache cache)
        {
            len = cache.ReadShort();

            // The list is cleared so that each read replaces the previous ranking instead of
            // appending to it. Each entry is a new object, so references taken from an earlier
            // read are not changed.
            gameRankList.Clear();
            GameShowRankInfo rankInfo = null;
            isFirstRank = 0; //默认没有排名
            // The fields of each entry are read in a fixed order of int, int, int, string, string,
            // short, short, int, int, which must match the server's layout exactly.
            for (int i = 0; i < len; i++)
            {
                rankInfo = new GameShowRankInfo();
                rankInfo.rank = cache.ReadInt();
                rankInfo.lastRank = cache.ReadInt();
                rankInfo.playerId = cache.ReadInt();
                rankInfo.companyName = cache.ReadString();
                rankInfo.gameName = cache.ReadString();
                rankInfo.theme = cache.ReadShort();
                rankInfo.type = cache.ReadShort();
                rankInfo.watchNum = cache.ReadInt();
                rankInfo.companyIcon = cache.ReadInt();
                gameRankList.Add(rankInfo);
                // Only a lastRank above 1 is counted. Entries with a lastRank of 0 or 1 do not add
                // to isFirstRank.
                if (rankInfo.lastRank > 1)
                {
                    isFirstRank++; //有上期排名 + 1
                }
            }

            // The sort key is chosen here. If two or more entries have a lastRank above 1, the
            // list is ordered by lastRank ascending; otherwise it is ordered by rank ascending.
            // For example, lastRanks 3, 5, 0 give a count of 2 and the order 0, 3, 5. lastRanks 0,
            // 0, 2 give a count of 1, so the list is sorted by current rank instead.
            if (isFirstRank > 1)
            {
                gameRankList.Sort(delegate (GameShowRankInfo x, GameShowRankInfo y)
                {
                    return x.lastRank.CompareTo(y.lastRank);
                });
            }
            else
            {
                gameRankList.Sort(delegate (GameShowRankInfo x, GameShowRankInfo y)
                {
                    return x.rank.CompareTo(y.rank);
                });
            }
            // These summary fields come after all len entries in the stream, so they can only be
            // read once the loop has consumed the whole list. Sorting in between does not touch
            // the cache.
            allWatchNum = cache.ReadInt();
            myGameName = cache.ReadString();
            gameWatchNum = cache.ReadInt();
            addFunNum = cache.ReadInt();
            myGirlNum = cache.ReadByte();
            myRank = cache.ReadInt();
            leftTime = cache.ReadInt();
            gameGrade = cache.ReadInt();
        }
    }

    public class OpenActivty_Write : WriteMessage
    {
        public void Send(int nMainCmd, int nCmd, Write_Cache cache)
        {
            // All counts are zero, so the frame carries only the header with the main and sub
            // command.
            int lenght = SocketFunction.GetLenght(0, 0, 0, 0, new object[0]);

            cache.BeginWrite(lenght, nMainCmd, nCmd);
            cache.EndWrite(lenght);
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }

    public class OpenActivty_Read : ReadMessage
    {
        public OpenActivty_Read()
        {

        }

        public void Read(Read_Cache cache)
        {
            Debug.LogError("游戏展开启。。。。");
          // This sets the flag on the globally held instance, not on the GameShow_Data that owns
          // this reader.
          ClientSocketData.gameShow_Data.isOpenNow=true;
        }
    }

    public class CloseActivty_Write : WriteMessage
    {
        public void Send(int nMainCmd, int nCmd, Write_Cache cache)
        {
            int lenght = SocketFunction.GetLenght(0, 0, 0, 0, new object[0]);

            cache.BeginWrite(lenght, nMainCmd, nCmd);
            cache.EndWrite(lenght);
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }

    public class CloseActivty_Read : ReadMessage
    {
        public CloseActivty_Read()
        {
        }

        public void Read(Read_Cache cache)
        {
            Debug.LogError("游戏展关闭。。。。");
           // Clears the same global flag that OpenActivty_Read sets.
           ClientSocketData.gameShow_Data.isOpenNow=false;
        }
    }

    public class AddActivty_Write : WriteMessage
    {
        public short gameIdx = 0;
        public string gameName;

        public void Send(int nMainCmd, int nCmd, Write_Cache cache)
        {
            // The string goes in the object array so its encoded size is counted, and the short
            // gameIdx is counted by the second argument.
            int lenght = SocketFunction.GetLenght(0, 1, 0, 0, new object[] { gameName });
            cache.BeginWrite(lenght, nMainCmd, nCmd);
            // The payload is a short followed by a string, in this order.
            cache.WriteShort(gameIdx);
            cache.WriteString(gameName);
            cache.EndWrite(lenght);
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }

    public class AddActivty_Read : ReadMessage
    {
        public byte result = 0;

        public void Read(Read_Cache cache)
        {
            // One status byte, stored as received; this reader does not interpret it.
            result = cache.ReadByte();
        }
    }

    public class BuyGril_Write : WriteMessage
    {
        public void Send(int nMainCmd, int nCmd, Write_Cache cache)
        {
            int lenght = SocketFunction.GetLenght(0, 0, 0, 0, new object[0]);

            cache.BeginWrite(lenght, nMainCmd, nCmd);
            cache.EndWrite(lenght);
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }

    public class BuyGril_Read : ReadMessage
    {
        public byte result = 0;
        public byte girlNum = 0;

        public void Read(Read_Cache cache)
        {
            // Two bytes in order: the status, then girlNum.
            result = cache.ReadByte();
            girlNum = cache.ReadByte();
        }
    }

    public class PreinstallShow_Write : WriteMessage
    {
        public void Send(int nMainCmd, int nCmd, Write_Cache cache)
        {
            int lenght = SocketFunction.GetLenght(0, 0, 0, 0, new object[0]);

            cache.BeginWrite(lenght, nMainCmd, nCmd);
            cache.EndWrite(lenght);
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }

    public class PreinstallShow_Read : ReadMessage
    {
        public byte result = 0;

        public void Read(Read_Cache cache)
        {
            result = cache.ReadByte();
            Debug.LogError("PreinstallShow_Read result:" + result);
        }
    }

    public class StartPreinstallShow_Write : WriteMessage
    {
        public short gameNum = 0;
        public string gameName;
        public byte girlNum = 0;

        public void Send(int nMainCmd, int nCmd, Write_Cache cache)
        {
            // The counts are one byte, one short and one string. The write order below is short,
            // byte, string, so the arguments give sizes, not order.
            int lenght = SocketFunction.GetLenght(1, 1, 0, 0, new object[] { gameName });
            cache.BeginWrite(lenght, nMainCmd, nCmd);
            cache.WriteShort(gameNum);
            Debug.Log("gameNum" + gameNum);
            cache.WriteByte(girlNum);
            Debug.Log("girlNum" + girlNum);
            cache.WriteString(gameName);
            Debug.Log("gameName" + gameName);
            cache.EndWrite(lenght);
            ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
        }
    }

    public class StartPreinstallShow_Read : ReadMessage
    {
        public byte result = 0;

        public void Read(Read_Cache cache)
        {
            result = cache.ReadByte();
            Debug.LogError("StartPreinstallShow_Read result:" + result);
        }
    }
}
