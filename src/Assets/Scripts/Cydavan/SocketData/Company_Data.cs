/*
 * Encodes requests and decodes replies for the company command group of the game socket protocol.
 * Each writer sizes a frame with SocketFunction.GetLenght, calls BeginWrite, writes its fields,
 * calls EndWrite, and all but two then pass cache.m_Buffer to the game client's AsyncSendMessage.
 * Each reader pulls its fields in a fixed order from a Read_Cache. Company_Data keeps one
 * long-lived instance of each class, and ReceiveCompanyData sends an incoming command number to
 * the matching reader, which reads from the game client's shared readCache. Most readers overwrite
 * their own fields, so callers see only the latest reply; resource replies get a new object and
 * are queued instead.
 */
using UnityEngine;
using System.Collections;
using System;

public class Company_Data
{
	/// <summary>
	/// Resource replies wait here as plain objects in arrival order. Nothing in this class dequeues
	/// them, so a consumer must dequeue them and cast them back to CompanyResource_Read.
	/// </summary>
	public Queue companyQueue = new Queue ();

	#region 查询公司信息
	public CompanyInfo_Write companyInfo_Write = new CompanyInfo_Write ();
	public CompanyInfo_Read companyInfo_Read = new CompanyInfo_Read ();
	#endregion

	#region 查询公司金币
	public CompanyResource_Write companyResource_Write = new CompanyResource_Write ();
	/// <summary>
	/// ReceiveCompanyData replaces this reference on every resource reply, so it always points at
	/// the newest reply, which is also the last item enqueued.
	/// </summary>
	public CompanyResource_Read companyResource_Read = new CompanyResource_Read ();
	#endregion

	#region 公司经验增加
	public CompanyExpAdd_Read companyExpAdd_Read = new CompanyExpAdd_Read ();
	#endregion

	#region 查询游戏信息
	public CompanyGames_Write companyGames_Write = new CompanyGames_Write ();
	public CompanyGames_Read companyGames_Read = new CompanyGames_Read ();
	#endregion

	#region 查询公司附加信息
	public CompanyAdditionalInfo_Write companyAdditionalInfo_Write = new CompanyAdditionalInfo_Write ();
	public CompanyAdditionalInfo_Read companyAdditionalInfo_Read = new CompanyAdditionalInfo_Read ();
	#endregion

	#region 修改角色账号
	public ChangePlayAccount_Write changePlayAccount_Write = new ChangePlayAccount_Write ();
	public ChangePlayAccount_Read changePlayAccount_Read = new ChangePlayAccount_Read ();
	#endregion

	#region 切换场景
	public ChangeScene_Write changeScene_Write = new ChangeScene_Write ();
	public ChangeScene_Read changeScene_Read = new ChangeScene_Read ();
	#endregion

	#region 查询公司体力信息
	public CompanyPowerInfo_Write companyPowerInfo_Write = new CompanyPowerInfo_Write ();
	public CompanyPowerInfo_Read companyPowerInfo_Read = new CompanyPowerInfo_Read ();
	#endregion

	#region 体力购买
	public PowerPurchase_Write powerPurchase_Write = new PowerPurchase_Write ();
	public PowerPurchase_Read powerPurchase_Read = new PowerPurchase_Read ();
	#endregion

	#region 金币或体力不足时请求可购买的资源量
	/// <summary>
	/// Only a writer exists here, because ReceiveCompanyData has no case that reads a reply for
	/// this request.
	/// </summary>
	public AddMoreResource_Write addMoreResource_Write = new AddMoreResource_Write ();
	#endregion
	#region 已购买或移动座位时请求
	/// <summary>
	/// Only a reader exists here; it is filled whenever the server pushes CMD_CHANGE_SEAT_LIST_S.
	/// </summary>
	public ChangeSeatList_Read changeSeatList_Read= new ChangeSeatList_Read();
	#endregion

	#region 直接购买场景
	public SceneBuy_Write sceneBuy_Write=new SceneBuy_Write();
	public SceneBuy_Read sceneBuy_Read=new SceneBuy_Read();
	#endregion

	#region 苹果支付
	public BuyAppstore_Write appstreBuy_Write=new BuyAppstore_Write();
	public BuyAppstore_Read appstreBuy_Read=new BuyAppstore_Read();
	#endregion

	#region 购买支付成功或失败通知
	public BuyPayFinish_Write payFinish_Write=new BuyPayFinish_Write();
	public BuyPayFinish_Read payFinish_Read=new BuyPayFinish_Read();
	#endregion

	#region pp充值
	public PPSDKRecharge_Write ppSDKRecharge_Write=new PPSDKRecharge_Write();
	public PPSDKRecharge_Read ppSDKRecharge_Read=new PPSDKRecharge_Read();
	#endregion

	#region vip天数
	public VipDay_Write vipDay_Write=new VipDay_Write();
	public VipDay_Read vipDay_Read=new VipDay_Read();
	#endregion

	#region 购买月礼包
	public BuyYueLi_Write buyYueLi_Write=new BuyYueLi_Write();
	public BuyYueLi_Read buyYueLi_Read=new BuyYueLi_Read();
	#endregion

	#region 切换服务器
	public DownloadAddress_Write downloadAddress_Write=new DownloadAddress_Write();
	public DownloadAddress_Read downloadAddress_Read=new DownloadAddress_Read();
	#endregion

	#region 安卓SDK支付
	public BuyAndroidPay_Write buyAndroidPay_Write=new BuyAndroidPay_Write();
	public BuyAndroidPay_Read buyAndroidPay_Read=new BuyAndroidPay_Read();
	#endregion

	/// <summary>
	/// Decodes a reply whose command number has already been read. Every branch reads from the same
	/// ClientSocketData.clientTcp_Game.clientTcp.readCache, so the cache must be positioned at the
	/// payload of this command when the method is called.
	/// </summary>
	public void ReceiveCompanyData (int nCmd)
	{
		// A command number with no case here is ignored, and nothing is read from the cache for
		// it.
		switch (nCmd) {
		case (int)NetWorkType.CMD_FETCH_COMPANY_INFO_S:
			companyInfo_Read.Read (ClientSocketData.clientTcp_Game.clientTcp.readCache);
			break;
		case (int)NetWorkType.CMD_FETCH_COMPANY_RESOURCE_S:
			#region 返回公司资源
			{
				// A new reader is made for each reply so that entries already queued keep their
				// own dictionaries. Reusing one instance would make every queued entry alias the
				// latest data.
				companyResource_Read =new CompanyResource_Read();
				companyResource_Read.Read (ClientSocketData.clientTcp_Game.clientTcp.readCache);
				// Each resource reply is both kept in companyResource_Read and appended to
				// companyQueue; it is never dropped.
				companyQueue.Enqueue(companyResource_Read);
			}
			#endregion
			break;

		case (int)NetWorkType.CMD_COMPANY_EXP_S:
			#region 公司经验返回
			{
				companyExpAdd_Read.Read (ClientSocketData.clientTcp_Game.clientTcp.readCache);
			}
			#endregion
			break;

		case (int)NetWorkType.CMD_FETCH_COMPANY_ADDITIONAL_INFO_S:
			#region 返回公司附加信息
			{
				companyAdditionalInfo_Read.Read (ClientSocketData.clientTcp_Game.clientTcp.readCache);
			}
			#endregion
			break;

		case (int)NetWorkType.CMD_FETCH_COMPANY_GAMES_S:
			#region 返回公司游戏才情信息
			{
				companyGames_Read.Read (ClientSocketData.clientTcp_Game.clientTcp.readCache);
			}
			#endregion
			break;

		case (int)NetWorkType.CMD_CHANGE_PLAY_ACCOUNT_S:
			#region 修改角色账号返回
			{
				changePlayAccount_Read.Read (ClientSocketData.clientTcp_Game.clientTcp.readCache);
			}
			#endregion
			break;

		case (int)NetWorkType.CMD_CHANGE_SCENE_S:
			changeScene_Read.Read (ClientSocketData.clientTcp_Game.clientTcp.readCache);
			break;

		case (int)NetWorkType.CMD_FETCH_COMPANY_POWER_INFO_S:
			#region 返回体力相关信息
			{
				companyPowerInfo_Read.Read (ClientSocketData.clientTcp_Game.clientTcp.readCache);
			}
			#endregion
			break;

		case (int)NetWorkType.CMD_POWER_PURCHASE_S:
			{
				powerPurchase_Read.Read (ClientSocketData.clientTcp_Game.clientTcp.readCache);
			}
			break;

		case (int)NetWorkType.CMD_CHANGE_SEAT_LIST_S:
			{
				changeSeatList_Read.Read (ClientSocketData.clientTcp_Game.clientTcp.readCache);
			}
			break;

		case (int)NetWorkType.CMD_SCENE_BUY_S:
			{
				sceneBuy_Read.Read (ClientSocketData.clientTcp_Game.clientTcp.readCache);
			}
			break;
		case (int)NetWorkType.CMD_BUY_APPSTORE_S:
			{
				appstreBuy_Read.Read (ClientSocketData.clientTcp_Game.clientTcp.readCache);
			}
			break;
		case (int)NetWorkType.CMD_PPSDK_RECHARGE_RESULT_S:
			{
				ppSDKRecharge_Read.Read (ClientSocketData.clientTcp_Game.clientTcp.readCache);
			}
			break;
		case (int)NetWorkType.CMD_VIP_DAY_S:
			{
				vipDay_Read.Read (ClientSocketData.clientTcp_Game.clientTcp.readCache);
			}
			break;
		case (int)NetWorkType.CMD_BT_YUE_LI_S:
			{
				buyYueLi_Read.Read (ClientSocketData.clientTcp_Game.clientTcp.readCache);
			}
			break;
		case (int)NetWorkType.CMD_DOWNLOAD_ADDRESS_S:
			{
				downloadAddress_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
			}
			break;

		case (int)NetWorkType.CMD_BUY_ANDROID_PAY_S:
			{
				buyAndroidPay_Read.Read(ClientSocketData.clientTcp_Game.clientTcp.readCache);
			}
			break;
		}
	}

	/// <summary>
	/// Swaps elements from both ends toward the middle. For length 5 it swaps indices 0↔4 and 1↔3
	/// and leaves index 2 in place; length 0 or 1 does nothing. A null array throws on
	/// array.Length. Nested reader classes can call it because nested types may use private members
	/// of their enclosing class.
	/// </summary>
	static void ReverseArray (CompanyGamesTemplate[] array)
	{
		int nLen = array.Length;
		for (int i = 0; i < nLen / 2; i++) {
			CompanyGamesTemplate temp = array [nLen - 1 - i];
			array [nLen - 1 - i] = array [i];
			array [i] = temp;
		}
	}

	/// <summary>
	/// This writer and CompanyResource_Write only fill the supplied cache and never call
	/// AsyncSendMessage, so the caller has to send the buffer itself.
	/// </summary>
	public class CompanyInfo_Write
	{
		public void Send (int nMainCmd, int nCmd, Write_Cache cache)
		{
			// All four counts are zero, so the frame carries only the header that BeginWrite sets
			// up with the given main and sub command numbers.
			int len = SocketFunction.GetLenght (0, 0, 0, 0);
			cache.BeginWrite (len, nMainCmd, nCmd);
			cache.EndWrite (len);
		}
	}

	public class CompanyInfo_Read
	{
		public int playId;
		public string companyName;
		public int lv;
		public int exp;
		public int companyIcon;
		public int nowTime;
		public short sceneId;
		public byte ifBind;
		public byte area;
		public int curTime;
		/// <summary>
		/// Fields are taken from the cache in wire order, not in declaration order. Reordering
		/// these reads would shift every later value.
		/// </summary>
		public void Read (Read_Cache cache)
		{
			playId = cache.ReadInt ();
			Debug.Log ("playId" + playId);
			companyName = cache.ReadString ();
			Debug.Log ("companyName" + companyName);
			lv = cache.ReadInt ();
			Debug.Log ("lv" + lv);
			exp = cache.ReadInt ();
			Debug.Log ("exp" + exp);
			companyIcon = cache.ReadInt ();
			Debug.Log ("companyIcon" + companyIcon);
			// sceneId is a 2-byte read that comes between companyIcon and nowTime on the wire.
			sceneId = cache.ReadShort ();
			Debug.Log ("sceneId" + sceneId);
			nowTime = cache.ReadInt ();
			Debug.Log ("nowTime" + nowTime);
			DateTime _time = CommonFunction.FROM_UNIXTIME (nowTime);
			// ifBind and area are the last fields read; curTime is not filled by this method.
			ifBind= cache.ReadByte ();
			Debug.LogError ("ifBind" + ifBind);
			area= cache.ReadByte ();
			Debug.LogError ("area" + area);
		}

		public CompanyInfo_Read ()
		{
		}
	}

	public class CompanyResource_Write
	{
		public void Send (int nMainCmd, int nCmd, Write_Cache cache)
		{
			int len = SocketFunction.GetLenght (0, 0, 0, 0);
			cache.BeginWrite (len, nMainCmd, nCmd);
			cache.EndWrite (len);
		}
	}

	public class CompanyResource_Read
	{
		public short len;
		/// <summary>
		/// Keys arrive as shorts and are widened to int when they are added.
		/// </summary>
		public System.Collections.Generic.Dictionary<int,long> companyResource;
		
		public byte updateResFlag;
		public void Read (Read_Cache cache)
		{
			// A zero or negative count skips the loop and leaves an empty dictionary, but
			// updateResFlag is still read afterwards.
			len = cache.ReadShort ();
			companyResource = new System.Collections.Generic.Dictionary<int, long > ();
			for (int i = 0; i < len; i++) {

				short first = cache.ReadShort ();
				Debug.Log ("flag" + first);
				long second = cache.ReadLong ();
				Debug.Log ("resource" + second);
				// Dictionary.Add throws ArgumentException when a key repeats. The throw stops the
				// read partway, and updateResFlag stays unread.
				companyResource.Add (first,second);
			}
			// The flag comes after all pairs, so it can only be read once every pair has been
			// consumed.
			updateResFlag = cache.ReadByte ();
			Debug.LogError ("updateResFlag"+updateResFlag);
		}
	}

	public class CompanyExpAdd_Read
	{
		public int lv;
		public int exp;
		public void Read (Read_Cache cache)
		{
			lv = cache.ReadInt ();
			Debug.LogWarning ("lv" + lv);
			exp = cache.ReadInt ();
			Debug.LogWarning ("exp" + exp);
		}
	}

	public class CompanyGames_Write
	{
		public void send (int nMainCmd, int nCmd, Write_Cache cache)
		{
			int len = SocketFunction.GetLenght (0, 0, 0, 0);
			cache.BeginWrite (len, nMainCmd, nCmd);
			cache.EndWrite (len);
			ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage (cache.m_Buffer);
		}
	}

	public class CompanyGames_Read
	{
		public short len;
		public CompanyGamesTemplate[] gameList;
		public void Read (Read_Cache cache)
		{
			len = cache.ReadShort ();
			Debug.LogError ("gameList.len =" + len);
			// A zero count gives an empty array. A negative short makes array creation throw
			// OverflowException before anything else is read.
			gameList = new CompanyGamesTemplate[len];
			for (int i = 0; i < len; i++) {
				gameList [i] = new CompanyGamesTemplate ();
				gameList [i].name = cache.ReadString ();
				Debug.Log ("name =" + gameList [i].name);
				gameList [i].themeId = cache.ReadInt ();
				Debug.Log ("themeId =" + gameList [i].themeId);
				gameList [i].typeId = cache.ReadShort ();
				Debug.Log ("typeId =" + gameList [i].typeId);
				gameList [i].salas = cache.ReadInt ();
				Debug.Log ("salas =" + gameList [i].salas);
				gameList [i].profit = cache.ReadInt ();
				Debug.Log ("profit =" + gameList [i].profit);
				gameList [i].score = cache.ReadShort ();
				Debug.Log ("score =" + gameList [i].score);
				gameList [i].channalId = cache.ReadInt ();
				Debug.Log ("channalId =" + gameList [i].channalId);
				gameList [i].isGameShow = cache.ReadByte ();
			}
			// The list is reversed after decoding, so gameList[0] holds the last entry the server
			// sent. For entries A, B, C on the wire, the result is C, B, A.
			ReverseArray (gameList);
		}
	}
	
	public class CompanyGamesTemplate
	{
		public string name;
		public int themeId;
		public short typeId;
		public int salas;
		public int profit;
		public short score;
		public int channalId;
		public byte isGameShow;
	}

	public class CompanyAdditionalInfo_Write
	{
		public void send (int nMainCmd, int nCmd, Write_Cache cache)
		{
			int len = SocketFunction.GetLenght (0, 0, 0, 0);
			cache.BeginWrite (len, nMainCmd, nCmd);
			cache.EndWrite (len);
			ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage (cache.m_Buffer);
		}
	}

	/// <summary>
	/// Each field here is read once per reply and overwrites the previous values.
	/// </summary>
	public class CompanyAdditionalInfo_Read
	{
		public short m_themeNum;
		public short m_typeNum;
		public short m_gameNum;
		public int  m_rewardsNum;
		public int m_totalSalas;
		public int m_totalVisit;
		public short m_ChannelNum;
		public void Read (Read_Cache cache)
		{
			m_themeNum = cache.ReadShort ();
			Debug.Log ("m_themeNum" + m_themeNum);
			m_typeNum = cache.ReadShort ();
			Debug.Log ("m_typeNum:" + m_typeNum);
			m_gameNum = cache.ReadShort ();
			Debug.Log ("m_gameNum" + m_gameNum);
			m_rewardsNum = cache.ReadInt ();
			Debug.Log ("m_rewardsNum" + m_rewardsNum);
			m_totalSalas = cache.ReadInt ();
			Debug.Log ("m_totalSalas" + m_totalSalas);
			m_totalVisit = cache.ReadInt (); 
			Debug.Log ("progressNum" + m_totalVisit);
			m_ChannelNum = cache.ReadShort ();
			Debug.Log ("m_ChannelNum" + m_ChannelNum);
		}
	}

	public class ChangePlayAccount_Write
	{
		public string newAccount;
		public string newPassWord;
		/// <summary>
		/// The command numbers are fixed inside the method, unlike the first two writers, which
		/// take them as parameters.
		/// </summary>
		public void send (Write_Cache cache)
		{
			// Both strings are passed to GetLenght so that the frame length includes their encoded
			// size. They must be set before send is called.
			int len = SocketFunction.GetLenght (0, 0, 0, 0, newAccount, newPassWord);
			cache.BeginWrite (len, (int)NetWorkType.MAIN_CMD_COMPANY, (int)NetWorkType.CMD_CHANGE_PLAY_ACCOUNT_C);
			cache.WriteString (newAccount);
			cache.WriteString (newPassWord);
			cache.EndWrite (len);
			ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage (cache.m_Buffer);
		}
	}

	public class ChangePlayAccount_Read
	{
		public short result;

		public void Read (Read_Cache cache)
		{
			result = cache.ReadShort ();
			Debug.Log ("result" + result);
		}
	}

	public class ChangeScene_Write
	{
		public short sceneId;
		public void send (Write_Cache cache)
		{
			// The counts match the writes in the body: the second argument is 1 for the one
			// WriteShort that follows.
			int len = SocketFunction.GetLenght (0, 1, 0, 0);
			cache.BeginWrite (len, (int)NetWorkType.MAIN_CMD_COMPANY, (int)NetWorkType.CMD_CHANGE_SCENE_C);
			cache.WriteShort (sceneId);
			cache.EndWrite (len);
			ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage (cache.m_Buffer);
		}
	}

	public class ChangeScene_Read
	{
		public byte result;
		public short sceneId;

		public void Read (Read_Cache cache)
		{
			// The result byte comes before sceneId on the wire, so these two reads must stay in
			// this order.
			result = cache.ReadByte ();
			sceneId = cache.ReadShort ();
			Debug.Log ("result" + result);
		}
	}

	public class CompanyPowerInfo_Write
	{
		public void send (Write_Cache cache)
		{
			int len = SocketFunction.GetLenght (0, 0, 0, 0);
			cache.BeginWrite (len, (int)NetWorkType.MAIN_CMD_COMPANY, (int)NetWorkType.CMD_FETCH_COMPANY_POWER_INFO_C);
			cache.EndWrite (len);
			ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage (cache.m_Buffer);
		}
	}

	public class CompanyPowerInfo_Read
	{
		public short m_powerNum;
		public int m_leftTime;
		public void Read (Read_Cache cache)
		{
			// The power count is a short followed by an int; only these two values are read.
			m_powerNum = cache.ReadShort ();
			m_leftTime = cache.ReadInt ();

		}
	}

	public class PowerPurchase_Write
	{
		/// <summary>
		/// Starts at 4 and is sent as is unless the caller changes it.
		/// </summary>
		public byte buyType = 4;
		public short buyNum;
		public void send ()
		{
			// Uses the game client's own writeCache instead of taking a cache parameter, as
			// AddMoreResource_Write does.
			Write_Cache cache = ClientSocketData.clientTcp_Game.clientTcp.writeCache;
			// The counts line up with the body: the first argument counts bytes and the second
			// counts shorts. One WriteByte plus one WriteShort gives (1, 1, 0, 0).
			int len = SocketFunction.GetLenght (1, 1, 0, 0);
			cache.BeginWrite (len, (int)NetWorkType.MAIN_CMD_COMPANY, (int)NetWorkType.CMD_POWER_PURCHASE_C);		
			cache.WriteByte (buyType);
			cache.WriteShort (buyNum);
			cache.EndWrite (len);
			ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage (cache.m_Buffer);
		}
	}

	public class PowerPurchase_Read
	{
		public byte result;
		public void Read (Read_Cache cache)
		{
			result = cache.ReadByte ();
		}
	}

	public class AddMoreResource_Write
	{
		public short type;
		public void send ()
		{
			Write_Cache cache = ClientSocketData.clientTcp_Game.clientTcp.writeCache;
			// One short is written, hence (0, 1, 0, 0).
			int len = SocketFunction.GetLenght (0, 1, 0, 0);
			cache.BeginWrite (len, (int)NetWorkType.MAIN_CMD_COMPANY, (int)NetWorkType.CMD_ADD_MORE_RESOURCE_C);		
			cache.WriteShort (type);
			Debug.Log ("type" + type);
			cache.EndWrite (len);
			ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage (cache.m_Buffer);
		}
	}

	public class ChangeSeatList_Read
	{
		public short len;
		public SeatType[] seatTypeArray;

		public void Read (Read_Cache cache)
		{
			len = cache.ReadShort ();
			Debug.LogError ("len" + len);
			// A negative count throws OverflowException here, and zero yields an empty array.
			seatTypeArray = new SeatType[len];
			for (int i = 0; i < len; i++) {
				seatTypeArray[i]=new SeatType();
				seatTypeArray [i].pos = cache.ReadByte ();
				Debug.Log ("pos" + seatTypeArray [i].pos);
				seatTypeArray [i].state = cache.ReadByte ();
				Debug.Log ("state" + seatTypeArray [i].state);
			} 
		}
	}

	/// <summary>
	/// As a struct, each array slot holds its own value. Copying an element out and changing the
	/// copy leaves the array as it was.
	/// </summary>
	public struct SeatType
	{
		public byte pos;
		public byte state;
	}

	public class SceneBuy_Write
	{
		public byte pos; 
		public void send (Write_Cache cache)
		{
			// One byte for pos gives a first count of 1.
			int len = SocketFunction.GetLenght (1, 0, 0, 0);
			cache.BeginWrite (len, (int)NetWorkType.MAIN_CMD_COMPANY, (int)NetWorkType.CMD_SCENE_BUY_C);
			cache.WriteByte (pos);
			cache.EndWrite (len);
			ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage (cache.m_Buffer);
		}
	}
	
	public class SceneBuy_Read
	{
		public byte result;
		public byte pos;
		public void Read (Read_Cache cache)
		{
			result = cache.ReadByte ();
			pos = cache.ReadByte ();
			Debug.Log ("result" + result);
			Debug.Log ("pos" + pos);
		}
	}

	public class BuyAppstore_Write
	{
		public string orderNumber;
		public int wingNum;
		public void send (Write_Cache cache)
		{
			// The third count is 1 for wingNum, and orderNumber is passed so that its encoded
			// length is included. The string is written before the int.
			int len = SocketFunction.GetLenght (0, 0, 1, 0,orderNumber);
			cache.BeginWrite (len, (int)NetWorkType.MAIN_CMD_COMPANY, (int)NetWorkType.CMD_BUY_APPSTORE_C);
			cache.WriteString (orderNumber);
			cache.WriteInt (wingNum);
			cache.EndWrite (len);
			ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage (cache.m_Buffer);
		}
	}
	
	public class BuyAppstore_Read
	{
		public byte result;
		public void Read (Read_Cache cache)
		{
			result = cache.ReadByte ();
			Debug.Log ("result" + result);
		}
	}

	public class BuyPayFinish_Write
	{
		/// <summary>
		/// The order number.
		/// </summary>
		public string orderNumber;
		/// <summary>
		/// The resulte.
		/// </summary>
		public byte resulte;
		public void send (Write_Cache cache)
		{
			// Counts one byte for resulte plus orderNumber. The string goes on the wire first and
			// the byte after it.
			int len = SocketFunction.GetLenght (1, 0, 0, 0,orderNumber);
			cache.BeginWrite (len, (int)NetWorkType.MAIN_CMD_COMPANY, (int)NetWorkType.CMD_BUY_PAY_FINISH_C);
			cache.WriteString (orderNumber);
			cache.WriteByte(resulte);
			cache.EndWrite (len);
			ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage (cache.m_Buffer);
		}
	}
	
	public class BuyPayFinish_Read
	{
		public byte result;
		public void Read (Read_Cache cache)
		{
			result = cache.ReadByte ();
			Debug.Log ("result" + result);
		}
	}

	public class PPSDKRecharge_Write
	{
		public int amount;
		public void send (Write_Cache cache)
		{
			// One int for amount gives a third count of 1.
			int len = SocketFunction.GetLenght (0, 0, 1, 0);
			cache.BeginWrite (len, (int)NetWorkType.MAIN_CMD_COMPANY, (int)NetWorkType.CMD_PPSDK_RECHARGE_C);
			cache.WriteInt (amount);
			cache.EndWrite (len);
			ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage (cache.m_Buffer);
		}
	}

	public class PPSDKRecharge_Read
	{
		public int payNOId;
		public int serverId;
		public int payNum;
		public void Read (Read_Cache cache)
		{
			// The three ints arrive in this order and are all kept for the caller.
			payNOId = cache.ReadInt ();
			serverId = cache.ReadInt ();
			payNum = cache.ReadInt ();
			Debug.LogError ("ReturnPPsdkPayResult  payNOId:" + payNOId + "serverId:" + serverId + "payNum:" + payNum);

		}
	}

	public class VipDay_Write
	{
		public void send (Write_Cache cache)
		{
			int len = SocketFunction.GetLenght (0, 0, 0, 0);
			cache.BeginWrite (len, (int)NetWorkType.MAIN_CMD_COMPANY, (int)NetWorkType.CMD_VIP_DAY_C);
			cache.EndWrite (len);
			ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage (cache.m_Buffer);
		}
	}

	public class VipDay_Read
	{
		public int vipSurDay;
		public int vipBuyDay;
		/// <summary>
		/// Two ints are read in wire order: vipSurDay first, then vipBuyDay.
		/// </summary>
		public void Read (Read_Cache cache)
		{
			vipSurDay = cache.ReadInt ();
			vipBuyDay = cache.ReadInt ();
			Debug.LogError ("ReturnPPsdkPayResult  vipSurDay:" + vipSurDay + "vipBuyDay:" + vipBuyDay);
		}
	}

	public class BuyYueLi_Write
	{
		public int buyNum;
		public void send (Write_Cache cache)
		{
			// One int for buyNum gives a third count of 1.
			int len = SocketFunction.GetLenght (0, 0, 1, 0);
			cache.BeginWrite (len, (int)NetWorkType.MAIN_CMD_COMPANY, (int)NetWorkType.CMD_BT_YUE_LI_C);
			cache.WriteInt (buyNum);
			cache.EndWrite (len);
			ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage (cache.m_Buffer);
		}
	}
	
	public class BuyYueLi_Read
	{
		public byte result;
		public void Read (Read_Cache cache)
		{
			result = cache.ReadByte ();
			Debug.LogError ("  result:" + result);
		}
	}
	public class DownloadAddress_Write
	{
		public byte area;
		public void send (Write_Cache cache)
		{
			// A single byte, area, is the whole payload.
			int len = SocketFunction.GetLenght (1, 0, 0, 0);
			cache.BeginWrite (len, (int)NetWorkType.MAIN_CMD_COMPANY, (int)NetWorkType.CMD_DOWNLOAD_ADDRESS_C);
			cache.WriteByte (area);
			cache.EndWrite (len);
			ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage (cache.m_Buffer);
		}
	}
	
	public class DownloadAddress_Read
	{
		public byte result;
		public void Read (Read_Cache cache)
		{
			result = cache.ReadByte ();
			Debug.LogError ("  result:" + result);
		}
	}

	public class BuyAndroidPay_Write
	{
		public string goodId;
		public string order;
		public void send (Write_Cache cache)
		{
			// Only the two strings are counted, and goodId is written before order.
			int len = SocketFunction.GetLenght (0, 0, 0, 0 ,goodId,order);
			cache.BeginWrite (len, (int)NetWorkType.MAIN_CMD_COMPANY, (int)NetWorkType.CMD_BUY_ANDROID_PAY_C);
			cache.WriteString (goodId);
			cache.WriteString (order);
			cache.EndWrite (len);
			ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage (cache.m_Buffer);
		}
	}
	
	public class BuyAndroidPay_Read
	{
		public byte result;
		public string order;
		public void Read (Read_Cache cache)
		{
			// The result byte precedes the order string on the wire, and the string is read last.
			result = cache.ReadByte ();
			Debug.Log ("result" + result);
			order =cache.ReadString();
		}
	}
}
