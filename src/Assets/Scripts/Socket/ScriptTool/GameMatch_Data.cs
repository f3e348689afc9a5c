/*
 * Handles the client side of a match event under main command 23. Write classes build a
 * header-only or one-byte request in the shared Write_Cache and send it on the game TCP
 * connection; two of them send only when ClientSocketData.CanSendMessage allows the command pair.
 * ReceiveGameShowData routes replies and pushes by sub command to the read classes, which store
 * parsed values in public fields. The opening reader also sorts its leaderboard and history and
 * hands the sorted top list to gameMatchTopThree_Read. The start and end pushes flip the isOpenNow
 * and isEnd flags.
 */
using UnityEngine;
using System.Net.Sockets;
public class GameMatch_Data{

public GameMatchOpen_Write gameMatchOpen_Write = new GameMatchOpen_Write();
public class GameMatchOpen_Write :WriteMessage
{
	public byte m_state;
	/// <summary>
	/// m_state must be set before Send; it is the only payload byte and goes out under sub command
	/// 0.
	/// </summary>
	public void Send(Write_Cache cache)
	{
		int buffer_length = SocketFunction.GetLenght(1, 0, 0, 0);

		cache.BeginWrite(buffer_length, 23, 0);
		cache.WriteByte(m_state);
		Debug.Log ("m_state" + m_state);
		cache.EndWrite(buffer_length);

		ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
	}

}
//读取服务器数据
public GameMatchOpen_Read gameMatchOpen_Read = new GameMatchOpen_Read();
public class GameMatchOpen_Read :ReadMessage
{
	public short period;
	public short nowTheme;
	public short m_historyTopLen;
	public HistoryTop[] historyTopList;
	//历史活动的排名
	public string m_myGameName;
	public short m_myGameType;
	public short m_myGameTheme;
	public int m_mySeleNum;
	public int AllPeopleNum;
	public int SurTime;
	public short topLen;      //排行长度
	public TopThree[] topThreeList;//显示排行前三数据
	/// <summary>
	/// Wire order: period, theme, the history list, then own game name, type, theme and sale count,
	/// then participant count, remaining time and finally the top list. Reading any field out of
	/// this order shifts every later field.
	/// </summary>
	public void Read(Read_Cache cache)
	{
		period = cache.ReadShort();
		Debug.Log ("period" + period);
		nowTheme = cache.ReadShort();
		Debug.Log("nowTheme" + nowTheme);

		m_historyTopLen = cache.ReadShort();
		Debug.Log("m_historyTopLen" + m_historyTopLen);
		// HistoryTop is a struct, so the new array already holds default elements whose fields can
		// be assigned in place.
		historyTopList = new HistoryTop[m_historyTopLen];

		for (int i = 0; i < m_historyTopLen; ++i)
		{
			historyTopList[i].period = cache.ReadInt();
			Debug.Log("period" + historyTopList[i].period);
			historyTopList[i].playID = cache.ReadInt();
			historyTopList[i].CompanyName = cache.ReadString();
			Debug.Log("CompanyName" + historyTopList[i].CompanyName);
			historyTopList[i].CompanyLogo = cache.ReadInt();
			historyTopList[i].GameName = cache.ReadString();
			Debug.Log("GameName" + historyTopList[i].GameName);
			historyTopList[i].type = cache.ReadShort();
			historyTopList[i].theme = cache.ReadShort();
			historyTopList[i].saleNum = cache.ReadInt();
		}
		m_myGameName = cache.ReadString();
		Debug.Log("m_myGameName" + m_myGameName);
		
		m_myGameType = cache.ReadShort();
		m_myGameTheme = cache.ReadShort();
		m_mySeleNum = cache.ReadInt();
		AllPeopleNum = cache.ReadInt();
		Debug.Log("AllPeopleNum" + AllPeopleNum);
		SurTime = cache.ReadInt();
		Debug.Log("SurTime" + SurTime);
		topLen = cache.ReadShort();
		Debug.Log("topLen" + topLen);
		topThreeList = new TopThree[topLen];
		for (int i = 0; i < topLen; ++i)
		{
			topThreeList[i].rank = cache.ReadByte();
			topThreeList[i].playID = cache.ReadInt();
			topThreeList[i].CompanyName = cache.ReadString();
			topThreeList[i].CompanyLogo = cache.ReadInt();
			topThreeList[i].GameName = cache.ReadString();
			Debug.Log("GameName" + topThreeList[i].GameName);
			topThreeList[i].type = cache.ReadShort();
			topThreeList[i].theme = cache.ReadShort();
			topThreeList[i].saleNum = cache.ReadInt();
		}
		
		//排序
		for (int i = 0; i < topThreeList.Length; ++i)
		{
			for (int j = 0; j < topThreeList.Length - 1; ++j)
			{
				if (topThreeList[j].rank > topThreeList[j + 1].rank)
				{
					TopThree temp = topThreeList[j];
					topThreeList[j] = topThreeList[j + 1];
					topThreeList[j + 1] = temp;
				}
			}
		}
		// Copies the length and the array reference, so both readers point at the same array until
		// one of them replaces it.
		ClientSocketData.gameMatch_Data.gameMatchTopThree_Read.topLen = topLen;
		ClientSocketData.gameMatch_Data.gameMatchTopThree_Read.topThreeList = topThreeList;
		// Sorts history by period, highest first, so periods 5, 7, 6 become 7, 6, 5.
		for (int i = 0; i < historyTopList.Length; ++i)
		{
			for (int j = 0; j < historyTopList.Length - 1; ++j)
			{
				if (historyTopList[j].period < historyTopList[j + 1].period)
				{
					HistoryTop temp = historyTopList[j];
					historyTopList[j] = historyTopList[j + 1];
					historyTopList[j + 1] = temp;
				}
			}
		}
		
	}
}

//活动ui打开后请求剩余时间和活动制作数量
public GameMatchSurTime_Write gameMatchSurTime_Write = new GameMatchSurTime_Write();
public class GameMatchSurTime_Write :WriteMessage
{
	/// <summary>
	/// The buffer is built every time, but it is sent only when CanSendMessage accepts Treaty(23,
	/// 1); otherwise the request is dropped and not retried.
	/// </summary>
	public void Send(Write_Cache cache)
	{
		int buffer_length = SocketFunction.GetLenght(1, 0, 0, 0);
		cache.BeginWrite(buffer_length, 23, 1);
		cache.EndWrite(buffer_length);
		Treaty treaty = new Treaty(23, 1);
		if (ClientSocketData.CanSendMessage(treaty))
		{

			ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
		}
		
	}

}
public GameMatchSurTime_Read gameMatchSurTime_Read = new GameMatchSurTime_Read();
public class GameMatchSurTime_Read :ReadMessage
{
	public int AllPeopleNum;
	public int SurTime;
	public void Read(Read_Cache cache)
	{
		AllPeopleNum = cache.ReadInt();
		Debug.Log("AllPeopleNum" + AllPeopleNum);
		SurTime = cache.ReadInt();
		Debug.Log("SurTime" + SurTime);
	}
}

//通知活动开启
public GameMatchStart_Read gameMatchStart_Read = new GameMatchStart_Read();
public class GameMatchStart_Read :ReadMessage
{
	public void Read(Read_Cache cache)
	{
		Debug.LogError("活动开启了");
		ClientSocketData.gameMatch_Data.isOpenNow = true;
	}
}

//请求前三名信息
public GameMatchTopThree_Write gameMatchTopThree_Write = new GameMatchTopThree_Write();
public class GameMatchTopThree_Write :WriteMessage
{
	/// <summary>
	/// Header-only request for sub command 3, gated the same way through Treaty(23, 3); the answer
	/// arrives in GameMatchTopThree_Read.
	/// </summary>
	public void Send(Write_Cache cache)
	{
		int buffer_length = SocketFunction.GetLenght(0, 0, 0, 0);
		cache.BeginWrite(buffer_length, 23, 3);
		cache.EndWrite(buffer_length);
		Treaty treaty = new Treaty(23, 3);
		if (ClientSocketData.CanSendMessage(treaty))
		{
			ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
		}
	}
}
public GameMatchTopThree_Read gameMatchTopThree_Read = new GameMatchTopThree_Read();
public class GameMatchTopThree_Read :ReadMessage
{
	public short topLen;
	public TopThree[] topThreeList;
	/// <summary>
	/// Uses the same entry layout and rank-first sort as the top list in GameMatchOpen_Read. The
	/// array here is newly allocated and replaces any array shared from that reader.
	/// </summary>
	public void Read(Read_Cache cache)
	{
		topLen = cache.ReadShort();
		Debug.Log("topLen" + topLen);
		topThreeList = new TopThree[topLen];
		for (int i = 0; i < topLen; ++i)
		{
			topThreeList[i].rank = cache.ReadByte();
			topThreeList[i].playID = cache.ReadInt();
			topThreeList[i].CompanyName = cache.ReadString();
			topThreeList[i].CompanyLogo = cache.ReadInt();
			topThreeList[i].GameName = cache.ReadString();
			topThreeList[i].type = cache.ReadShort();
			topThreeList[i].theme = cache.ReadShort();
			topThreeList[i].saleNum = cache.ReadInt();
		}
		for (int i = 0; i < topThreeList.Length; ++i)
		{
			for (int j = 0; j < topThreeList.Length - 1; ++j)
			{
				if (topThreeList[j].rank > topThreeList[j + 1].rank)
				{
					TopThree temp = topThreeList[j];
					topThreeList[j] = topThreeList[j + 1];
					topThreeList[j + 1] = temp;
				}
			}
		}
		
	}
}

//通知活动结束
public GameMatchEnd_Read gameMatchEnd_Read = new GameMatchEnd_Read();
public class GameMatchEnd_Read :ReadMessage
{
	public void Read(Read_Cache cache)
	{
		// Clears isOpenNow and sets isEnd; nothing in this class clears isEnd again.
		ClientSocketData.gameMatch_Data.isOpenNow = false;
		Debug.LogError("活动结束");
		ClientSocketData.gameMatch_Data.isEnd = true;
		
	}
}

//统计制作完成请求后的返回
public GameMakeFinish_Read gameMakeFinish_Read = new GameMakeFinish_Read();
public class GameMakeFinish_Read :ReadMessage
{
	public byte m_flag;
	public void Read(Read_Cache cache)
	{
		m_flag = cache.ReadByte();
		Debug.LogError("m_flag" + m_flag);
	}
}
public struct HistoryTop
{
	public int period;
	public int playID;
	public string CompanyName;
	public int CompanyLogo;
	public string GameName;
	public short type;
	public short theme;
	public int saleNum;
}
public struct TopThree
{
	public byte rank;
	public int playID;
	public string CompanyName;
	public int CompanyLogo;
	public string GameName;
	public short type;
	public short theme;
	public int saleNum;
}

/// <summary>
/// Set by GameMatchStart_Read and cleared by GameMatchEnd_Read.
/// </summary>
public bool isOpenNow = false;//是否是第一次请求刚好活动开始了
public bool isEnd = false;
/// <summary>
/// Routes sub commands 0 to 5 to the open, remaining-time, start, top-three, end and make-finish
/// readers, in that order. All of them read the game connection's readCache. Any other value is
/// ignored.
/// </summary>
public void ReceiveGameShowData(int nCmd)
{
	switch (nCmd)
	{
		case 0:
			gameMatchOpen_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
			break;
		case 1:
			gameMatchSurTime_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
			break;
		case 2:
			gameMatchStart_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
			break;
		case 3:
			gameMatchTopThree_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
			break;
		case 4:
			gameMatchEnd_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
			break;
		case 5:
			gameMakeFinish_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
			break;
		default:
			break;
	}
}
}
