/*
 * Encodes and decodes the friend and invitation messages that travel on the game TCP connection.
 * Each nested *_Write class does the same four steps on the shared Write_Cache: it writes a header
 * from the main and sub command, then its payload fields, then calls EndWrite, and finally sends
 * the buffer asynchronously through ClientSocketData.clientTcp_Game. Incoming messages reach
 * ReceiveFriendData, which picks a *_Read object by sub command. That object parses the
 * connection's readCache in the fixed field order the server uses. Parsed results stay in public
 * fields, and a few readers and writers share state through ClientSocketData.friend_Data.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Net.Sockets;
public class Friend_Data{
/// <summary>
/// Shared record for friend-list, invitation, search and random-list entries; lastLoginTime is set
/// only by FriendList_Read and isInvited only by RandomFriendList_Read.
/// </summary>
public class FriendInfo
{
	public int id;
	public string name;
	public int logo;
	public byte status;
	public int lv;
	public int lastLoginTime;
	public bool isInvited;
}

public FriendList_Read friendList_Read = new FriendList_Read();
public class FriendList_Read
{
	public int friendCount;
	public int OLfriendCount;
	public List<FriendInfo> friendList;
	/// <summary>
	/// Rebuilds the list on every call, so earlier results are dropped. A short count comes first,
	/// then each entry as id, name, logo, status byte, level (a short widened to int) and last
	/// login time. OLfriendCount counts entries with status 1, so statuses 1, 0, 1 give friendCount
	/// 3 and OLfriendCount 2.
	/// </summary>
	public void Read(Read_Cache cache)
	{
		friendList = new List<FriendInfo> ();
		short friendListLen = cache.ReadShort ();
		Debug.Log ("friendListLen = "+friendListLen);
		OLfriendCount = 0;
		for (int i =0;i<friendListLen; i++) {
			FriendInfo info = new FriendInfo();
			info.id = cache.ReadInt ();
			Debug.Log ("info.id =" + info.id);
			info.name = cache.ReadString ();
			info.logo = cache.ReadInt ();
			info.status = cache.ReadByte ();
			info.lv = cache.ReadShort ();
			info.lastLoginTime = cache.ReadInt ();
			friendList.Add(info);
			if(info.status == 1)
			{
				OLfriendCount++;
			}
		}
		friendCount = friendList.Count;
	}
}

public FriendList_Write friendList_Write = new FriendList_Write();
public class FriendList_Write
{
	/// <summary>
	/// Sends only the header for the given command pair; no payload fields follow.
	/// </summary>
	public void Send(int nMainCmd, int nCmd, Write_Cache cache)
	{
		int buffer_length = SocketFunction.GetLenght (0, 0, 0, 0);
		cache.BeginWrite(buffer_length, nMainCmd, nCmd);
		cache.EndWrite(buffer_length);
		ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
	}
}

public AddFriend_Write addFriend_Write = new AddFriend_Write();
public class AddFriend_Write
{
	/// <summary>
	/// The payload is the single int id passed in.
	/// </summary>
	public void Send(int nMainCmd, int nCmd, int id, Write_Cache cache)
	{
		int buffer_length = SocketFunction.GetLenght(0, 0, 1, 0);
		cache.BeginWrite(buffer_length, nMainCmd, nCmd);
		cache.WriteInt(id);
		cache.EndWrite(buffer_length);
		ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
	}
}

public AddFriend_Read addFriend_Read = new AddFriend_Read();
public class AddFriend_Read
{
	public int friendInvitationCount;
	/// <summary>
	/// Unlike the lists the other readers rebuild, this list is kept across calls, so entries build
	/// up until other code clears it.
	/// </summary>
	public List<FriendInfo> friendInvitationList = new List<FriendInfo>();
	/// <summary>
	/// Parses one pushed entry, which carries no status or login time on the wire, and forces
	/// status to 1. An id already in the list is skipped and the count is left alone, so receiving
	/// id 42 twice adds one entry and raises friendInvitationCount by 1.
	/// </summary>
	public void Read(Read_Cache cache)
	{
		FriendInfo info = new FriendInfo ();
		info.id = cache.ReadInt ();
		info.name = cache.ReadString ();
		info.logo = cache.ReadInt ();
		info.status = 1;
		info.lv = cache.ReadShort ();
		bool isPush = false;
		foreach (var item in friendInvitationList) {
			if(item.id == info.id)
			{
				isPush = true;
				break;
			}
		}
		if(!isPush)
		{
			friendInvitationList.Add (info);
			friendInvitationCount++;
		}
	}
}

public QueryFriend_Write queryFriend_Write = new QueryFriend_Write();
public class QueryFriend_Write
{
	/// <summary>
	/// Remembered on send because QueryFriend_Read takes the player's name from here rather than
	/// from the reply.
	/// </summary>
	public string playerName;
	public void Send(int nMainCmd, int nCmd, string name,Write_Cache cache)
	{
		playerName = name;
		// The name is both handed to GetLenght and written as the only payload field.
		int buffer_length = SocketFunction.GetLenght(0, 0, 0, 0,name);
		cache.BeginWrite(buffer_length, nMainCmd, nCmd);
		cache.WriteString (name);
		cache.EndWrite(buffer_length);
		ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
	}
}

public QueryFriend_Read queryFriend_Read = new QueryFriend_Read();
public class QueryFriend_Read
{
	public FriendInfo playInfo;
	/// <summary>
	/// Must follow QueryFriend_Write.Send on ClientSocketData.friend_Data; otherwise name is null
	/// or comes from an earlier search. The reply starts with the status byte, then id, logo and
	/// level.
	/// </summary>
	public void Read(Read_Cache cache)
	{
		playInfo = new FriendInfo ();
		playInfo.status = cache.ReadByte();
		playInfo.name = ClientSocketData.friend_Data.queryFriend_Write.playerName;
		playInfo.id = cache.ReadInt ();
		playInfo.logo = cache.ReadInt ();
		playInfo.lv = cache.ReadShort ();
	}
}

public FriendInvitationUndertake_Write friendInvitationUndertake_Write = new FriendInvitationUndertake_Write();
public class FriendInvitationUndertake_Write
{
	/// <summary>
	/// Sends the id plus the isPass byte, then at once lowers addFriend_Read.friendInvitationCount
	/// by one. It does not wait for a reply and does not remove the entry from
	/// friendInvitationList.
	/// </summary>
	public void Send(int nMainCmd, int nCmd, int id,byte isPass,Write_Cache cache)
	{
		int buffer_length = SocketFunction.GetLenght(1, 0, 1, 0);
		cache.BeginWrite(buffer_length, nMainCmd, nCmd);
		cache.WriteInt(id);
		cache.WriteByte (isPass);
		cache.EndWrite(buffer_length);
		ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
		ClientSocketData.friend_Data.addFriend_Read.friendInvitationCount--;
	}
}

public FriendInvitationUndertake_Read friendInvitationUndertake_Read = new FriendInvitationUndertake_Read();
public class FriendInvitationUndertake_Read
{
	public void Read(Read_Cache cache)
	{
		FriendInfo info = new FriendInfo ();
		info.id = cache.ReadInt ();
		info.name = cache.ReadString ();
		info.logo = cache.ReadInt ();
		info.status = cache.ReadByte ();
		info.lv = cache.ReadShort ();
	}
}

public DeleteFriend_Write deleteFriend_Write = new DeleteFriend_Write();
public class DeleteFriend_Write
{
	/// <summary>
	/// The payload is the single int id passed in.
	/// </summary>
	public void Send(int nMainCmd, int nCmd, int id,Write_Cache cache)
	{
		int buffer_length = SocketFunction.GetLenght(0, 0, 1, 0);
		cache.BeginWrite(buffer_length, nMainCmd, nCmd);
		cache.WriteInt(id);
		cache.EndWrite(buffer_length);
		ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
	}
}

public DeleteFriend_Read deleteFriend_Read = new DeleteFriend_Read();
public class DeleteFriend_Read
{
	public void Read(Read_Cache cache)
	{
		int id = cache.ReadInt ();
	}
}

public RandomFriendList_Read randomFriendList_Read = new RandomFriendList_Read();
public class RandomFriendList_Read
{
	public List<FriendInfo> randomFriendList;
	/// <summary>
	/// Replaces randomFriendList on every call; each entry holds id, name, logo, status and level,
	/// and isInvited starts false.
	/// </summary>
	public void Read(Read_Cache cache)
	{
		randomFriendList = new List<FriendInfo> ();
		short randomFriendListlen = cache.ReadShort ();
		Debug.Log ("randomFriendListlen = "+randomFriendListlen);
		for (int i =0;i<randomFriendListlen; i++) {
			FriendInfo info = new FriendInfo();
			info.id = cache.ReadInt ();
			info.name = cache.ReadString ();
			info.logo = cache.ReadInt ();
			info.status = cache.ReadByte ();
			info.lv = cache.ReadShort ();
			info.isInvited = false;
				
			randomFriendList.Add(info);
		}
	}
}
public InviteCode_Read inviteCode_Read = new InviteCode_Read();
public class InviteCode_Read
{
	public List<InviteInfo> inviteList;
	public int inviteCode;
	/// <summary>
	/// Summed over all invite entries: in each entry, the boxes with statu 1 that come before the
	/// first box with any other statu. Reset at the start of Read.
	/// </summary>
	public int boxs=0;
	public byte isInput;
	/// <summary>
	/// Reads the isInput byte, the invite code, then a short-prefixed list of invitees. Each
	/// invitee has id, name, icon and its own short-prefixed list of reward boxes, each box being
	/// an id byte and a statu byte.
	/// </summary>
	public void Read(Read_Cache cache)
	{
		boxs = 0;
		isInput = cache.ReadByte ();
		inviteCode = cache.ReadInt ();
		short InviteInfoListlen = cache.ReadShort ();
		Debug.LogError ("inviteCode = "+inviteCode);
		Debug.LogError ("InviteInfoListlen = "+InviteInfoListlen);
		inviteList = new List<InviteInfo> ();
		for (int i = 0; i < InviteInfoListlen; i++) {
			InviteInfo info = new InviteInfo ();
			info.id = cache.ReadInt ();
			info.name = cache.ReadString ();
			info.icon = cache.ReadInt ();
			info.statuList = new List<RewardBox>();
			short statuLen = cache.ReadShort();
			Debug.LogError ("statuLen = "+statuLen);
			// Set once a box whose statu is not 1 appears in this entry, which stops any further
			// counting into boxs for the entry.
			bool isput = false;
			for (int j =0;j < statuLen; j++)
			{
				RewardBox box = new RewardBox();
				box.id = cache.ReadByte();
				box.statu = cache.ReadByte();
				Debug.LogError ("box.id"+box.id);
				Debug.LogError ("box.statu"+box.statu);
				info.statuList.Add(box);
				// status counts boxes with any non-zero statu. For example, statuses 1, 1, 0, 1
				// give status 3 but add only 2 to boxs, because counting stopped at the 0.
				if(box.statu != 0)
				{
					info.status++;
				}
				if(box.statu == 1 && !isput)
				{
					boxs++;
				}
				else
				{
					isput = true;
				}
			}
			// An entry with no non-zero box still gets status 1, so every stored entry has status
			// of at least 1.
			if(info.status == 0)
			{
				info.status = 1;
			}
			inviteList.Add(info);
		}
	}
}

public InviteCode_Write inviteCode_Write = new InviteCode_Write();
public class InviteCode_Write
{
	public void Send(int nMainCmd, int nCmd, Write_Cache cache)
	{
		int buffer_length = SocketFunction.GetLenght (0, 0, 0, 0);
		cache.BeginWrite (buffer_length, nMainCmd, nCmd);
		cache.EndWrite (buffer_length);
		ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage (cache.m_Buffer);
	}
}

public class InviteInfo
{
	public int id;
	public string name;
	public int icon;
	public List<RewardBox> statuList;
	public int status;
}
public class RewardBox
{
	public byte id;
	public byte statu;
}
public GetReward_Read getReward_Read = new GetReward_Read();
public class GetReward_Read
{
	public byte result;
	public byte id;
	public void Read(Read_Cache cache)
	{
		result = cache.ReadByte ();
		Debug.Log ("result"+result);
		id = cache.ReadByte();
		Debug.Log ("id"+id);
	}

}
public GetReward_Write getReward_Write = new GetReward_Write();
public class GetReward_Write
{
	/// <summary>
	/// The payload is playerID followed by boxID; the result byte and box id come back through
	/// GetReward_Read.
	/// </summary>
	public void Send(int nMainCmd, int nCmd,int playerID,byte boxID, Write_Cache cache)
	{
		int buffer_length = SocketFunction.GetLenght (1, 0, 1, 0);
		cache.BeginWrite (buffer_length, nMainCmd, nCmd);
		cache.WriteInt (playerID);
		cache.WriteByte (boxID);
		cache.EndWrite (buffer_length);
		ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage (cache.m_Buffer);
	}
}
public InputInvite_Write inputInvite_Write = new InputInvite_Write();
public class InputInvite_Write
{
	public void Send(int nMainCmd, int nCmd,int id, Write_Cache cache)
	{
		int buffer_length = SocketFunction.GetLenght (0, 0, 1, 0);
		cache.BeginWrite (buffer_length, nMainCmd, nCmd);
		cache.WriteInt (id);
		cache.EndWrite (buffer_length);
		ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage (cache.m_Buffer);
	}
}

public InputInvite_Read inputInvite_Read = new InputInvite_Read();
public class InputInvite_Read
{
	public byte result;
	public void Read(Read_Cache cache)
	{
		result = cache.ReadByte ();
		Debug.Log ("result"+result);
	}

}

public LendFriend_Read lendFriend_Read = new LendFriend_Read();
public class LendFriend_Read
{
	public int inviteCount;
	public List<LendFriendInfo> infoList;
	/// <summary>
	/// Rebuilds infoList on every call. It reads an int count, then a short-prefixed list of pairs,
	/// each a short type and a long count.
	/// </summary>
	public void Read(Read_Cache cache)
	{
		infoList = new List<LendFriendInfo> ();
		inviteCount = cache.ReadInt ();
		short len = cache.ReadShort ();
		Debug.Log ("short len ="+len);
		for (int i = 0; i < len; i++) {
			LendFriendInfo info = new LendFriendInfo();
			info.type = cache.ReadShort();
			Debug.Log("info.type =" + info.type);
			info.count = cache.ReadLong();
			Debug.Log("info.count =" + info.count);
			infoList.Add(info);

		}
	}
}

public class LendFriendInfo
{
	public short type;
	public long count;
}
public GetLendFriend_Read getLendFriend_Read = new GetLendFriend_Read();
public class GetLendFriend_Read
{
	public byte result;
	public void Read(Read_Cache cache)
	{
		result = cache.ReadByte ();
	}

}

public GetLendFriend_Write getLendFriend_Write = new GetLendFriend_Write();
public class GetLendFriend_Write
{
	public void Send(int nMainCmd, int nCmd, Write_Cache cache)
	{
		Debug.Log ("nMainCmd =" + nMainCmd);
		Debug.Log ("nCmd +" + nCmd);
		int buffer_length = SocketFunction.GetLenght(0, 0, 0, 0);
		cache.BeginWrite(buffer_length, nMainCmd, nCmd);
		cache.EndWrite(buffer_length);
		ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);

	}
}

/// <summary>
/// Dispatches on the sub command: 1 friendList_Read, 2 addFriend_Read, 3 queryFriend_Read, 4
/// friendInvitationUndertake_Read, 5 deleteFriend_Read, 6 randomFriendList_Read, 7 inviteCode_Read,
/// 8 getReward_Read, 9 inputInvite_Read, 10 lendFriend_Read, 11 getLendFriend_Read. Every reader
/// parses the same readCache of the game connection. Any other value is ignored, and its payload is
/// left unread here.
/// </summary>
public void ReceiveFriendData(int cmd)
{
	switch (cmd) {
    case 5:
        deleteFriend_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
        break;
    case 2:
        addFriend_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
        break;
    case 4:
        friendInvitationUndertake_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
        break;
	case 1:
		friendList_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
		break;
    case 3:
        queryFriend_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
        break;
    case 6:
        randomFriendList_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
        break;
    case 7:
        inviteCode_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
        break;
    case 8:
        getReward_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
        break;
    case 9:
        inputInvite_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
        break;
	case 10:
		lendFriend_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
		break;
	case 11:
		getLendFriend_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
		break;
	default:
		break;
	}
}

}
