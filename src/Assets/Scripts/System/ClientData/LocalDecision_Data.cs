/*
 * Parses the game server's decision replies and builds its decision requests, with one reader and
 * one writer object per message kind, each created once as a field. ReceiveDecisionData picks a
 * reader by command number and has it parse the game connection's shared read cache, overwriting
 * that reader's public fields so other code can read the latest reply. Each writer fills a
 * supplied Write_Cache between BeginWrite and EndWrite, passing the same length to both, and then
 * sends the cache buffer over the game TCP connection. Each reader pulls values from the cache one
 * after another, so the order of its reads must match the order of the fields in the message.
 */
using System.Collections.Generic;
using UnityEngine;
public class Decision_Data
{

	public Decision_Data.TypeAndThemeList_Read typeAndThemeList_Read = new Decision_Data.TypeAndThemeList_Read();

	public Decision_Data.TypeAndThemeList_Write typeAndThemeList_Write = new Decision_Data.TypeAndThemeList_Write();

	public Decision_Data.NewTypeOrChannel_Read newTypeOrChannel_Read = new Decision_Data.NewTypeOrChannel_Read();

	public Decision_Data.NewTypeOrChannel_Write newTypeOrChannel_Write = new Decision_Data.NewTypeOrChannel_Write();

	public Decision_Data.EngineInfo_Read engineInfo_Read = new Decision_Data.EngineInfo_Read();

	public Decision_Data.EngineInfo_Write engineInfo_Write = new Decision_Data.EngineInfo_Write();

	public Decision_Data.EngineUpgrade_Read engineUpgrade_Read = new Decision_Data.EngineUpgrade_Read();

	/// <summary>
	/// Callers set upLevelType on this writer before calling its Send, because that byte is the
	/// request's only payload.
	/// </summary>
	public Decision_Data.EngineUpgrade_Write engineyUpgrade_Write = new Decision_Data.EngineUpgrade_Write();

	public Decision_Data.TypeOrThemeResearch_Read typeOrThemeResearch_Read = new Decision_Data.TypeOrThemeResearch_Read();

	public Decision_Data.TypeOrThemeResearch_Write typeOrThemeResearch_Write = new Decision_Data.TypeOrThemeResearch_Write();

	public Decision_Data.CanUseTypeOrThemeResearch_Read canUseTypeOrThemeResearch_Read = new Decision_Data.CanUseTypeOrThemeResearch_Read();
	
	public Decision_Data()
	{
	}

    /// <summary>
    /// Chooses the reader by nCmd: 0 reads theme and type lists, 1 reads new items, 2 reads engine
    /// info, 3 reads an upgrade result, 4 reads a research result and 5 reads usable research
    /// lists. Any other value matches no case, so this method reads nothing from the cache.
    /// </summary>
    public void ReceiveDecisionData(int nCmd)
    {
        Debug.Log("nCmd = " + nCmd);
        switch (nCmd)
        {
            case 2:
                this.engineInfo_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case 3:
                this.engineUpgrade_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case 1:
                this.newTypeOrChannel_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case 0:
                this.typeAndThemeList_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                break;
            case 4:
                    this.typeOrThemeResearch_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                    break;
            case 5:
                    this.canUseTypeOrThemeResearch_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
                    break;
        }
    }
	
	public class TypeAndThemeList_Read
	{
		public short themeListLen;
		
		public List<int> ThemeList;
		
		public short typeListLen;
		
		public List<short> TypeList;
		
		public TypeAndThemeList_Read()
		{
		}
		/// <summary>
		/// The lists are replaced with new ones on each call, so a previous reply's items are
		/// dropped rather than appended to, and a reference held to an old list keeps the old data.
		/// For a theme count of 2, two ints are read before the type count is read.
		/// </summary>
		public void Read(Read_Cache cache)
		{
			this.ThemeList=new List<int>();
			this.TypeList=new List<short>();
			this.themeListLen = cache.ReadShort();
			Debug.Log("themeListLen ========================= " + this.themeListLen);
			// A zero or negative count skips the loop and leaves the list empty.
			for (int i = 0; i < (int)this.themeListLen; i++)
			{
				this.ThemeList.Add(cache.ReadInt());
				Debug.Log("ThemeList[i] = " + this.ThemeList[i]);
			}
			this.typeListLen = cache.ReadShort();
			Debug.Log("typeListLen = " + this.typeListLen);
			for (int i = 0; i < (int)this.typeListLen; i++)
			{
				this.TypeList.Add(cache.ReadShort());
				Debug.Log("TypeList[i] = " + this.TypeList[i]);
			}
		}
	}
	
	public class TypeAndThemeList_Write
	{
		public TypeAndThemeList_Write()
		{
		}
		
		public void Send(int nMainCmd, int nCmd, Write_Cache cache)
		{
			// The arguments are all zero because no payload is written. This follows the pattern
			// in this class where the first argument is 1 for one written byte and the third is 1
			// for one written int.
			int lenght = SocketFunction.GetLenght(0, 0, 0, 0, new object[]{});
			cache.BeginWrite(lenght, nMainCmd, nCmd);
			cache.EndWrite(lenght);
			ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
		}
	}
	
	public class NewTypeOrChannel_Read
	{
		public short newThemeListLen;
		
		public List<int> NewThemeList;
		
		public short newTypeListLen;
		
		public List<short> NewTypeList;
		
		public short newChannelListLen;
		
		public List<int> NewChannelList;
		
		public NewTypeOrChannel_Read()
		{
		}
		/// <summary>
		/// Reads three counted lists in a fixed order: theme ints, then type shorts, then channel
		/// ints. Each list's short count comes right before its own entries.
		/// </summary>
		public void Read(Read_Cache cache)
		{
			this.NewThemeList=new List<int>();
			this.NewTypeList=new List<short>();
			this.NewChannelList=new List<int>();
			this.newThemeListLen = cache.ReadShort();
			Debug.LogError("newThemeListLen = " + this.newThemeListLen);
			for (int i = 0; i < (int)this.newThemeListLen; i++)
			{
				this.NewThemeList.Add(cache.ReadInt());
			}
			this.newTypeListLen = cache.ReadShort();
			Debug.Log("newTypeListLen = " + this.newTypeListLen);
			for (int i = 0; i < (int)this.newTypeListLen; i++)
			{
				this.NewTypeList.Add(cache.ReadShort());
			}
			this.newChannelListLen = cache.ReadShort();
			Debug.Log("newChannelListLen = " + this.newChannelListLen);
			for (int i = 0; i < (int)this.newChannelListLen; i++)
			{
				this.NewChannelList.Add(cache.ReadInt());
			}
		}
	}
	
	public class NewTypeOrChannel_Write
	{
		public NewTypeOrChannel_Write()
		{
		}
		
		public void Send(int nMainCmd, int nCmd, Write_Cache cache)
		{
			int lenght = SocketFunction.GetLenght(0, 0, 0, 0, new object[]{});
			cache.BeginWrite(lenght, nMainCmd, nCmd);
			cache.EndWrite(lenght);
			ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
		}
	}
	
	public class EngineInfo_Read
	{
		public int CurrentEnergyId;
		
		public EngineInfo_Read()
		{
		}
		public void Read(Read_Cache cache)
		{
			// The reply holds one int and nothing else.
			this.CurrentEnergyId = cache.ReadInt();
			Debug.Log("CurrentEnergyId = " + this.CurrentEnergyId);
		}
	}
	
	public class EngineInfo_Write
	{
		public EngineInfo_Write()
		{
		}
		
		public void Send(int nMainCmd, int nCmd, Write_Cache cache)
		{
			int lenght = SocketFunction.GetLenght(0, 0, 0, 0, new object[]{});
			cache.BeginWrite(lenght, nMainCmd, nCmd);
			cache.EndWrite(lenght);
			ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
		}
	}
	
	public class EngineUpgrade_Read
	{
		public byte result;

		public int NowId;

		public EngineUpgrade_Read()
		{
		}
		public void Read(Read_Cache cache)
		{
            // The result byte comes before NowId in the message, so these two reads cannot be
            // swapped.
            this.result = cache.ReadByte();
            Debug.Log("result = " + this.result);
			this.NowId = cache.ReadInt();
			Debug.Log("NowId = " + this.NowId);
        }
	}
	
	public class EngineUpgrade_Write
	{
		public byte upLevelType;
		
		public EngineUpgrade_Write()
		{
		}
		
		public void Send(int nMainCmd, int nCmd, Write_Cache cache)
		{
			// The first argument is 1 because of the single WriteByte below.
			int lenght = SocketFunction.GetLenght((int)1, 0, 0, 0, new object[]{});
			cache.BeginWrite(lenght, nMainCmd, nCmd);
            cache.WriteByte(this.upLevelType);
            Debug.Log("upLevelType" + upLevelType);
			cache.EndWrite(lenght);
			ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
		}
	}

	public class TypeOrThemeResearch_Read
	{
		public byte result;
	
		public TypeOrThemeResearch_Read()
		{
		}
		public void Read(Read_Cache cache)
		{
			this.result = cache.ReadByte();
			Debug.Log("result = " + this.result);
		}
	}
	
	public class TypeOrThemeResearch_Write
	{
		public TypeOrThemeResearch_Write()
		{
		}
		
		/// <summary>
		/// typeOrThemeId is the only payload. Because it is written with WriteInt, the length call
		/// passes 1 as its third argument.
		/// </summary>
		public void Send(int nMainCmd, int nCmd,int typeOrThemeId, Write_Cache cache)
		{
			int lenght = SocketFunction.GetLenght(0, 0, 1, 0, new object[]{});
			cache.BeginWrite(lenght,nMainCmd, nCmd);
			cache.WriteInt(typeOrThemeId);
			cache.EndWrite(lenght);
			ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage(cache.m_Buffer);
		}
	}

	public class CanUseTypeOrThemeResearch_Read
	{
		public short themeListLen;		
		public List<int> ThemeList;		
		public short typeListLen;		
		public List<int> TypeList;		
		
		/// <summary>
		/// Unlike the other list readers, the lists here are created once and cleared on each Read,
		/// so a reference held elsewhere sees the new contents.
		/// </summary>
		public CanUseTypeOrThemeResearch_Read()
		{
			this.ThemeList=new List<int>();
			this.TypeList=new List<int>();
		}
		public void Read(Read_Cache cache)
		{
			this.ThemeList.Clear();
			this.TypeList.Clear();
			// This message carries the type list first and the theme list second, which is the
			// reverse of TypeAndThemeList_Read. Its type entries are also read as ints, not
			// shorts.
			this.typeListLen =  cache.ReadShort();
			for (int i = 0; i < (int)this.typeListLen; i++)
			{
				this.TypeList.Add(cache.ReadInt());
				Debug.Log("ThemeList[i] = " + this.TypeList[i]);
			}
			this.themeListLen = cache.ReadShort();
			for (int i = 0; i < (int)this.themeListLen; i++)
			{
				this.ThemeList.Add(cache.ReadInt());
				Debug.Log("ThemeList[i] = " + this.ThemeList[i]);
			}
		}
	}
}
