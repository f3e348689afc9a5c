/*
 * Implements the client side of the ranking screens: the writer classes send requests that carry
 * only a header (one also carries a player id) on the game connection. ReceiveRankData routes each
 * reply by command code to one reader, which parses the shared game read cache in the exact field
 * order the server writes it. Each reader stores its results in public fields for other code to
 * display. Each read builds fresh lists, so those fields always reflect the latest reply. Staff
 * and company boards are reordered by the rank the server sends, while game boards get ranks
 * derived from their position in the list.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
public class Rank_Data
{
	public RankInfo_Read rankInfo_Read = new RankInfo_Read();
	public RankInfo_Write rankInfo_Write = new RankInfo_Write();
	public PresatationAward_Read presatationAward_Read = new PresatationAward_Read();
	public PresatationAward_Write presatationAward_Write = new PresatationAward_Write();
	public PlayerInfo_Read playerInfo_Read = new PlayerInfo_Read();
	public PlayerInfo_Write playerInfo_Write = new PlayerInfo_Write();
	public PlayerRankDay_Read playerRankDay_Read = new PlayerRankDay_Read();
	public PlayerRankDay_Write playerRankDay_Write = new PlayerRankDay_Write();

	/// <summary>
	/// Hands one received rank reply to its parser by command code. Every parser reads straight
	/// from the game connection's readCache, so this must run while that cache holds the message
	/// body. A code that matches no case is only logged.
	/// </summary>
	public void ReceiveRankData(int nCmd)
	{
		Debug.Log("nCmd = " + nCmd);
		switch (nCmd) {
			case MainCmd_Rank.SC_Staff:
			{
				rankInfo_Read.ReadStaffInfo (ClientSocketData.clientTcp_Game.clientTcp.readCache);
				break;
			}
            case MainCmd_Rank.SC_Company:
			{
				rankInfo_Read.ReadCompanyInfo (ClientSocketData.clientTcp_Game.clientTcp.readCache);
				break;
			}
			case MainCmd_Rank.SC_Game:
			{
				rankInfo_Read.ReadGameInfo (ClientSocketData.clientTcp_Game.clientTcp.readCache);
				break;
			}
			case MainCmd_Rank.SC_Award:
			{
				presatationAward_Read.Read (ClientSocketData.clientTcp_Game.clientTcp.readCache);
				break;
			}
			case MainCmd_Rank.SC_PlayerDetail:
			{
				playerInfo_Read.Read (ClientSocketData.clientTcp_Game.clientTcp.readCache);
				break;
			}
			case MainCmd_Rank.SC_GetRankOldDay:
			{
				playerRankDay_Read.Read (ClientSocketData.clientTcp_Game.clientTcp.readCache);
				break;
			}
		}
	}
	#region 排行榜
	/// <summary>
	/// Keeps the last parsed staff, company and game leaderboards plus the player's own standing.
	/// Each Read method assigns new list objects, so a list reference taken earlier keeps showing
	/// the old data.
	/// </summary>
	public class RankInfo_Read
	{
		/// <summary>
		/// Scratch count shared by every method in this class. The sort helpers overwrite it, so it
		/// only holds a section size right after the ReadShort that sets it.
		/// </summary>
		short len;
		public List<StaffInfoTemplate> cehuaList;
		public List<StaffInfoTemplate> artList;
		public List<StaffInfoTemplate> programList;
		public List<StaffInfoTemplate> marketList;
		public List<CompanyInfoTemplate> fansList;
		public List<CompanyInfoTemplate> fundList;
		public List<CompanyInfoTemplate> competetionPointsList;
		public List<GameInfoTemplate> salasList;
		public List<GameInfoTemplate> profitList;
		/// <summary>
		/// Created once and reused. Each reply overwrites only its own fields of this object, so
		/// staff, company and game standings build up in the same instance.
		/// </summary>
		public UserRankInfo userRankInfo = new UserRankInfo ();

		/// <summary>
		/// Reads four staff sections in a fixed order (cehua, art, program, market). Each section
		/// is a short count followed by records of rank, id, staff name, company name, quality,
		/// property and a VIP byte. The player's own staff ranks follow. The sequence of reads is
		/// the wire layout, so moving any line shifts every later field.
		/// </summary>
		public void ReadStaffInfo (Read_Cache cache)
		{
			// Records first go into these temporary lists, and the public lists are filled in rank
			// order once everything has been read.
			List<StaffInfoTemplate> cehuaList1 = new List<StaffInfoTemplate> ();
			List<StaffInfoTemplate> artList1 = new List<StaffInfoTemplate> ();
			List<StaffInfoTemplate> programList1 = new List<StaffInfoTemplate> ();
			List<StaffInfoTemplate> marketList1 = new List<StaffInfoTemplate> ();
			cehuaList = new List<StaffInfoTemplate> ();
			artList = new List<StaffInfoTemplate> ();
			programList = new List<StaffInfoTemplate> ();
			marketList = new List<StaffInfoTemplate> ();
			len = cache.ReadShort ();
			for (int i = 0; i < len; ++i) {
				StaffInfoTemplate cehuaStaffInfo = new StaffInfoTemplate ();
				cehuaStaffInfo.rank = cache.ReadShort ();
				cehuaStaffInfo.id = cache.ReadInt ();
				cehuaStaffInfo.staffName = cache.ReadString ();
				cehuaStaffInfo.companyName = cache.ReadString ();
				cehuaStaffInfo.quality = cache.ReadString ();
				cehuaStaffInfo.property = cache.ReadInt ();
				cehuaStaffInfo.isVip = cache.ReadByte ();
				cehuaList1.Add (cehuaStaffInfo);
			}
			len = cache.ReadShort ();
			for (int i = 0; i < len; ++i) {
				StaffInfoTemplate artStaffInfo = new StaffInfoTemplate ();
				artStaffInfo.rank = cache.ReadShort ();
				artStaffInfo.id = cache.ReadInt ();
				artStaffInfo.staffName = cache.ReadString ();
				artStaffInfo.companyName = cache.ReadString ();
				artStaffInfo.quality = cache.ReadString ();
				artStaffInfo.property = cache.ReadInt ();
				artStaffInfo.isVip = cache.ReadByte ();
				artList1.Add (artStaffInfo);
			}
			len = cache.ReadShort ();
			for (int i = 0; i < len; ++i) {
				StaffInfoTemplate programStaffInfo = new StaffInfoTemplate ();
				programStaffInfo.rank = cache.ReadShort ();
				programStaffInfo.id = cache.ReadInt ();
				programStaffInfo.staffName = cache.ReadString ();
				programStaffInfo.companyName = cache.ReadString ();
				programStaffInfo.quality = cache.ReadString ();
				programStaffInfo.property = cache.ReadInt ();
				programStaffInfo.isVip = cache.ReadByte ();
				programList1.Add (programStaffInfo);
			}
			len = cache.ReadShort ();
			for (int i = 0; i < len; ++i) {
				StaffInfoTemplate marketStaffInfo = new StaffInfoTemplate ();
				marketStaffInfo.rank = cache.ReadShort ();
				marketStaffInfo.id = cache.ReadInt ();
				marketStaffInfo.staffName = cache.ReadString ();
				marketStaffInfo.companyName = cache.ReadString ();
				marketStaffInfo.quality = cache.ReadString ();
				marketStaffInfo.property = cache.ReadInt ();
				marketStaffInfo.isVip = cache.ReadByte ();
				marketList1.Add (marketStaffInfo);
			}
			//我的员工排名
			userRankInfo.staffs = new List<RankStaff> ();
			// The player's own staff entries carry only rank, id and property, with no names or
			// VIP flag.
			len = cache.ReadShort ();

			for (int i = 0; i < len; ++i) {
				RankStaff rankStaff = new RankStaff ();
				rankStaff.rank = cache.ReadShort ();
				rankStaff.id = cache.ReadInt ();
				rankStaff.property = cache.ReadInt ();
				userRankInfo.staffs.Add (rankStaff);
			}

			// Sorting runs after the last read because it reuses len. That is harmless here only
			// because no further section counts are read afterwards.
			SortStaffList (cehuaList, cehuaList1);
			SortStaffList (artList, artList1);
			SortStaffList (programList, programList1);
			SortStaffList (marketList, marketList1);
		}

		/// <summary>
		/// For each rank from 1 to the record count, this scans tempList and appends the first
		/// record holding that rank, so the output comes out in rank order. Example: ranks [3,1,2]
		/// give 1,2,3. Ranks [1,1,3] give 1,3, because the second rank-1 record is never chosen and
		/// nothing has rank 2. Records ranked 0 or above the count are not copied. Cost grows with
		/// the square of the count.
		/// </summary>
		void SortStaffList (List<StaffInfoTemplate> list, List<StaffInfoTemplate> tempList)
		{

			len = (short)tempList.Count;

			for (int i = 0; i < len; ++i) {
				for (int j = 0; j < len; j++) {
					StaffInfoTemplate item = tempList [j];
					if (item.rank == i + 1) {
						list.Add (item);
						break;
					}
				}
			}
		}

		/// <summary>
		/// Same rank-ordering pass as SortStaffList, applied to company records. It follows the
		/// same rules for duplicate or out-of-range ranks.
		/// </summary>
		void SortCompanyList(List<CompanyInfoTemplate> list,List<CompanyInfoTemplate>tempList){
			
			len = (short)tempList.Count;
			
			for(int i = 0; i < len;++i){
				for(int j= 0;j<len;j++){
					CompanyInfoTemplate item = tempList[j];
					if(item.rank == i+1){
						list.Add(item);
						break;
					}
				}
			}
		}

		/// <summary>
		/// Reads three company sections in order: fans, fund, then competition points. Each is a
		/// short count followed by records of rank, id, name, fans, fund, points and a VIP byte, so
		/// every record carries all three values whichever board it sits on. Six fixed fields for
		/// the player's own standing come next, and then each list is put in rank order.
		/// </summary>
		public void ReadCompanyInfo (Read_Cache cache)
		{
			Debug.Log ("ReadCompanyInfo");
			List<CompanyInfoTemplate> fansList1 = new List<CompanyInfoTemplate> ();
			List<CompanyInfoTemplate> fundList1 = new List<CompanyInfoTemplate> ();
			List<CompanyInfoTemplate> competetionPointsList1 = new List<CompanyInfoTemplate> ();
			fansList = new List<CompanyInfoTemplate> ();
			fundList = new List<CompanyInfoTemplate> ();
			competetionPointsList = new List<CompanyInfoTemplate> ();
			len = cache.ReadShort ();
			Debug.Log ("len" + len);
			for (int i = 0; i < len; ++i) {
				CompanyInfoTemplate fansCompanyInfo = new CompanyInfoTemplate ();
				fansCompanyInfo.rank = cache.ReadShort ();
				fansCompanyInfo.id = cache.ReadInt ();
				fansCompanyInfo.companyName = cache.ReadString ();
				fansCompanyInfo.fans = cache.ReadLong ();
				Debug.Log ("companyInfo.fans =" + fansCompanyInfo.fans);
				fansCompanyInfo.fund = cache.ReadLong ();
				fansCompanyInfo.competetionPoints = cache.ReadLong ();
				fansCompanyInfo.isVip = cache.ReadByte ();
				fansList1.Add (fansCompanyInfo);
			}
			len = cache.ReadShort ();
			for (int i = 0; i < len; ++i) {
				CompanyInfoTemplate fundCompanyInfo = new CompanyInfoTemplate ();
				fundCompanyInfo.rank = cache.ReadShort ();
				fundCompanyInfo.id = cache.ReadInt ();
				fundCompanyInfo.companyName = cache.ReadString ();
				fundCompanyInfo.fans = cache.ReadLong ();
				fundCompanyInfo.fund = cache.ReadLong ();
				fundCompanyInfo.competetionPoints = cache.ReadLong ();
				fundCompanyInfo.isVip = cache.ReadByte ();
				fundList1.Add (fundCompanyInfo);
			}
			len = cache.ReadShort ();
			Debug.Log ("tempcompetetionPointsList len =" + len);
			for (int i = 0; i < len; ++i) {
				CompanyInfoTemplate competetionPointsCompanyInfo = new CompanyInfoTemplate ();
				competetionPointsCompanyInfo.rank = cache.ReadShort ();
				competetionPointsCompanyInfo.id = cache.ReadInt ();
				competetionPointsCompanyInfo.companyName = cache.ReadString ();
				competetionPointsCompanyInfo.fans = cache.ReadLong ();
				competetionPointsCompanyInfo.fund = cache.ReadLong ();
				competetionPointsCompanyInfo.competetionPoints = cache.ReadLong ();
				competetionPointsCompanyInfo.isVip = cache.ReadByte ();
				competetionPointsList1.Add (competetionPointsCompanyInfo);
			}
			// The player's three ranks arrive as shorts, followed by the three matching longs,
			// both in fans, fund, competition order.
			userRankInfo.fansRank = cache.ReadShort ();
			userRankInfo.fundRank = cache.ReadShort ();
			userRankInfo.competetionRank = cache.ReadShort ();
			userRankInfo.fans = cache.ReadLong ();
			userRankInfo.fund = cache.ReadLong ();
			userRankInfo.competetion = cache.ReadLong ();
			Debug.LogError ("userRankInfo.fansRank =" + userRankInfo.fansRank);
			Debug.LogError ("userRankInfo.fundRank  =" + userRankInfo.fundRank);
			Debug.LogError ("userRankInfo.competetionRank =" + userRankInfo.competetionRank);
			Debug.LogError ("userRankInfo.fans =" + userRankInfo.fans);
			Debug.LogError ("userRankInfo.fund =" + userRankInfo.fund);
			Debug.LogError ("userRankInfo.competetion =" + userRankInfo.competetion);
			SortCompanyList (fansList, fansList1);
			SortCompanyList (fundList, fundList1);
			SortCompanyList (competetionPointsList, competetionPointsList1);
		}

		/// <summary>
		/// Game boards arrive without ranks. This method assigns them from list position, letting
		/// equal values share a rank, and then reads the player's own games.
		/// </summary>
		public void ReadGameInfo (Read_Cache cache)
		{
			Debug.Log ("ReadGameInfo");	
			salasList = new List<GameInfoTemplate> ();
			profitList = new List<GameInfoTemplate> ();
			len = cache.ReadShort ();
			Debug.Log ("len = " + len);
			for (int i = 0; i < len; ++i) {
				GameInfoTemplate salasGameInfo = new GameInfoTemplate ();
				salasGameInfo.id = cache.ReadInt ();
				salasGameInfo.gameName = cache.ReadString ();
				salasGameInfo.companyName = cache.ReadString ();
				salasGameInfo.salas = cache.ReadInt ();
				salasGameInfo.profit = cache.ReadInt ();
				salasGameInfo.isVip = cache.ReadByte ();
				// Rank is position plus one, unless this entry's sales equal the previous entry's,
				// in which case it copies that rank. Example: sales 500, 500, 300 give ranks 1, 1,
				// 3. Only neighbouring entries are compared, so the server's ordering decides the
				// ties.
				salasGameInfo.rank = i + 1;
				if (i > 0) {
					if (salasGameInfo.salas == salasList [salasList.Count - 1].salas) {
						salasGameInfo.rank = salasList [salasList.Count - 1].rank;
					}
				}
				salasList.Add (salasGameInfo);
			}
			
			len = cache.ReadShort ();
			Debug.Log ("len = " + len);
			for (int i = 0; i < len; ++i) {
				GameInfoTemplate profitGameInfo = new GameInfoTemplate ();
				profitGameInfo.id = cache.ReadInt ();
				profitGameInfo.gameName = cache.ReadString ();
				profitGameInfo.companyName = cache.ReadString ();
				profitGameInfo.salas = cache.ReadInt ();
				profitGameInfo.profit = cache.ReadInt ();
				profitGameInfo.isVip = cache.ReadByte ();
				// Profit ranks are derived the same way as sales ranks, but compare profit instead
				// of sales.
				profitGameInfo.rank = i + 1;
				if (i > 0) {
					if (profitGameInfo.profit == profitList [profitList.Count - 1].profit) {
						profitGameInfo.rank = profitList [profitList.Count - 1].rank;
					}
				}
				profitList.Add (profitGameInfo);
			}
			
			//我的游戏排名
			userRankInfo.userGames = new List<RankGame> ();

			// Each of the player's own game records is a rank, name, sales, profit and a relation
			// byte. The byte is read to advance past it but is not kept.
			len = cache.ReadShort ();
			Debug.Log ("RankGame len = " + len);
			for (int i = 0; i < len; ++i) {
				RankGame game = new RankGame ();
				game.rank = cache.ReadShort ();
				Debug.Log ("game.rank = " + game.rank);
				game.gameName = cache.ReadString ();
				Debug.Log ("gameInfo.gameName =" + game.gameName);
				game.salas = cache.ReadInt ();
				game.profit = cache.ReadInt ();
				var relation = cache.ReadByte ();
				userRankInfo.userGames.Add (game);
			}

			// This needs at least two entries: the first entry's rank becomes the sales rank and
			// the second entry's rank becomes the profit rank. With fewer entries the list indexer
			// throws ArgumentOutOfRangeException.
			userRankInfo.salasRank = userRankInfo.userGames [0].rank;
			userRankInfo.profitRank = userRankInfo.userGames [1].rank;
		}
	}
	
	
	/// <summary>
	/// Builds a message with only a header for the given command codes and sends it asynchronously
	/// on the game connection. The same length value goes to both BeginWrite and EndWrite.
	/// </summary>
	public class RankInfo_Write
	{
		public void Send (int nMainCmd, int nCmd, Write_Cache cache)
		{
			int nLenght = SocketFunction.GetLenght (0, 0, 0, 0);
			cache.BeginWrite (nLenght, nMainCmd, nCmd);
			cache.EndWrite (nLenght);
			ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage (cache.m_Buffer);
		}
	}
	
	/// <summary>
	/// One staff leaderboard row as parsed by ReadStaffInfo.
	/// </summary>
	public class StaffInfoTemplate
	{
		public short rank;
		public int id;
		public string staffName;
		public byte isVip;
		public string companyName;
		public string quality;
		public int property;
	}
	
	/// <summary>
	/// One company leaderboard row as parsed by ReadCompanyInfo. It holds all three ranked values,
	/// whichever board the row came from.
	/// </summary>
	public class CompanyInfoTemplate
	{
		public short rank;
		public int id;
		public string companyName;
		public byte isVip;
		public long fans;
		public long fund;
		public long competetionPoints;
	}
	
	/// <summary>
	/// One game leaderboard row. Its rank is computed by ReadGameInfo rather than read from the
	/// wire.
	/// </summary>
	public class GameInfoTemplate
	{
		public int rank;
		public int id;
		public string gameName;
		public string companyName;
		public byte isVip;
		public int salas;
		public int profit;
		public int relation;
	}
	
	/// <summary>
	/// The player's own standing, filled piece by piece by the three RankInfo_Read methods.
	/// </summary>
	public class UserRankInfo
	{
		public  short fansRank;
		public  short fundRank;
		public short competetionRank;
		
		public short salasRank;
		public short profitRank;
		public string companyName;
		public string gameName;
		public int salas;
		public int profits;
		
		public long fans;
		public long fund;
		public long competetion;
		public List<RankStaff> staffs;
		public List<RankGame> userGames;
	}
	
	public class RankStaff
	{
		public short rank;
		public int id;
		public int property;
	}
	
	public class RankGame
	{
		public short rank;
		public string gameName;
		public int salas;
		public int profit;
	}
	#endregion

	/// <summary>
	/// Parses the award presentation reply into a list ordered by award type, together with the
	/// claim state.
	/// </summary>
	public class PresatationAward_Read
	{
		public List<Award> awardList;
		public byte flag;
		public byte isInitiative;
		public int awards;
        /// <summary>
        /// Reads an isInitiative byte first, then a short count of award records (type, player id,
        /// staff id, two names, icon number). A claim-status byte comes last.
        /// </summary>
        public void Read(Read_Cache cache)
        {
            // Resetting here means awards ends each read at 1 when the claim byte is 0, and at 0
            // otherwise.
            awards = 0;
            List<Award> awardList1 = new List<Award>();
            awardList = new List<Award>();
            isInitiative = cache.ReadByte();
            
            int len = cache.ReadShort();
            Debug.Log("len = " + len);
            for (int i = 0; i < len; ++i)
            {
                Award award = new Award();
                award.type = cache.ReadByte();//奖励类型
                award.playerId = cache.ReadInt();//玩家ID
                award.staffId = cache.ReadInt();//员工ID
                award.name = cache.ReadString();//名字
                award.name2 = cache.ReadString();//名字2
                Debug.Log("award.name =" + award.name);
                Debug.Log("award.name2 =" + award.name2);
                award.icon = cache.ReadInt();//图片编号
                awardList1.Add(award);
            }
            flag = cache.ReadByte();//领取状态
            if (flag == 0)
            {
                awards++;
            }

            // Groups records by type: pass i appends every record whose type is i+1, for i below
            // the record count. Example: types [2,1,2] give 1,2,2. Duplicate types are all kept,
            // unlike the rank sort above, but a type of 0 or above the count is dropped.
            for (int i = 0; i < awardList1.Count;++i)
            {
                foreach(Award item in awardList1)
                {
                    if(item.type == i+1)
                    {
                        awardList.Add(item);
                    }
                }
            }
		}
	}

	
	/// <summary>
	/// Header-only request on the game connection, built the same way as RankInfo_Write.
	/// </summary>
	public class PresatationAward_Write
	{
		public void Send(int nMainCmd,int nCmd,Write_Cache cache)
		{
			int nLenght = SocketFunction.GetLenght (0, 0, 0, 0);
			cache.BeginWrite (nLenght, nMainCmd, nCmd);
			cache.EndWrite (nLenght);
			ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage (cache.m_Buffer);
		}
	}
	
	public class Award
	{
		public byte type;
		public int playerId;
		public int staffId;
		public string name;
		public string name2;
		public int icon;
	}
	
	#region 玩家订单
	/// <summary>
	/// One player's company profile: fixed statistics followed by that company's games.
	/// </summary>
	public class PlayerInfo_Read
	{
		public int companyLv;
		public int companyExprience;
		public long companyFund;
		public short companyChannelCount;
		public short companyThemeCount;
		public short companyTypeCount;
		public int companyGameCount;
		public int companyAwardCount;
		public int highestSalas;
		public int visitorCounts;
		public List <CompanyGamesTemplate> gameList;
		
		/// <summary>
		/// Reads the fixed fields in wire order, then a short count and the game records. Each game
		/// is name, theme id, type id, sales, profit, score and channel id.
		/// </summary>
		public void Read(Read_Cache cache)	
			
		{
			
			companyLv = cache.ReadInt();
			companyExprience = cache.ReadInt();
			companyFund = cache.ReadLong();
			companyChannelCount = cache.ReadShort();//渠道数量
			companyThemeCount = cache.ReadShort();//题材数量
			companyTypeCount = cache.ReadShort();//类型数量
			companyGameCount = cache.ReadInt();//累计游戏数量
			companyAwardCount = cache.ReadInt();//获得奖项数量
			highestSalas = cache.ReadInt();//最高游戏销量
			visitorCounts = cache.ReadInt();//访客数量
			
			var len = cache.ReadShort();
			gameList = new List<CompanyGamesTemplate>();
			Debug.Log("game len =" +len);
			for(int i=0;i<len;++i)
			{
				CompanyGamesTemplate playInfoTemplate = new CompanyGamesTemplate();
				playInfoTemplate.name = cache.ReadString();
				Debug.Log("name =" +playInfoTemplate.name);
				playInfoTemplate.themeId = cache.ReadInt();
				Debug.Log("themeId =" +playInfoTemplate.themeId);
				playInfoTemplate.typeId = cache.ReadShort();
				Debug.Log("typeId =" +playInfoTemplate.typeId);
				playInfoTemplate.salas = cache.ReadInt();
				Debug.Log("salas =" +playInfoTemplate.salas);
				playInfoTemplate.profit = cache.ReadInt();
				Debug.Log("profit =" +playInfoTemplate.profit);
				playInfoTemplate.score = cache.ReadShort();
				Debug.Log("score =" +playInfoTemplate.score);
				playInfoTemplate.channalId = cache.ReadInt();
				Debug.Log("channalId =" +playInfoTemplate.channalId);
				
				gameList.Add(playInfoTemplate);
			}
            Debug.Log("gameList.count =" + gameList.Count);
            // Replaces gameList with a new list sorted by sales, highest first. OrderByDescending
            // is a stable sort, so games with equal sales keep the order they arrived in.
            gameList = gameList.OrderByDescending(s => s.salas).ToList<CompanyGamesTemplate>();
			
		}
		
	}
	
	public class PlayerInfo_Write
	{
		/// <summary>
		/// Unlike the header-only writers, this message body carries one int: the playerID whose
		/// details are requested.
		/// </summary>
		public void Send(int nMainCmd,int nCmd,Write_Cache cache,int playerID)
		{
			Debug.Log("nMainCmd =" + nMainCmd);
			Debug.Log ("nCmd =" +nCmd);
			int nLenght = SocketFunction.GetLenght (0, 0, 1, 0);
			cache.BeginWrite (nLenght, nMainCmd, nCmd);
            cache.WriteInt(playerID);
			cache.EndWrite (nLenght);
			ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage (cache.m_Buffer);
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
		
	}
	#endregion

	#region 排行榜—昨日榜单
	/// <summary>
	/// Parses the previous day's board: the player's own entry, a top list and a full list.
	/// </summary>
	public class PlayerRankDay_Read
	{
		public short ranklen;
		public List<PlayerRankDayTemplate> playerRankDayList;
		public string myGameName;
		public int myGameScale;
		public int myRank;
		public int allRank;
		public short topRanklen;
		public List<PlayerRankDayTopTemplate> playerRankDayTopList;
		/// <summary>
		/// Reads in this order: own game name, scale, rank (sent as a short and stored as an int)
		/// and an int total. Then comes the top list, where each entry is player id, company name,
		/// sales, VIP byte, icon and level. The full list follows, where each entry is player id,
		/// game name, company name, sales, grade byte and VIP byte. Both lists are prefixed by a
		/// short count.
		/// </summary>
		public void Read(Read_Cache cache)
		{
			playerRankDayList = new List<PlayerRankDayTemplate>();
			myGameName = cache.ReadString();
			Debug.LogError("myGameName" + myGameName);
			myGameScale = cache.ReadInt();
			Debug.Log("myGameScale" + myGameScale);
			myRank = cache.ReadShort();
			Debug.Log("myRank" + myRank);
			allRank = cache.ReadInt();
			Debug.Log("allRank" + allRank);

			playerRankDayTopList = new List<PlayerRankDayTopTemplate>();
			topRanklen = cache.ReadShort();
			Debug.Log("topRanklen:" + topRanklen);
			for (int i = 0; i < topRanklen; i++)
			{
				PlayerRankDayTopTemplate topTemplate = new PlayerRankDayTopTemplate();
				topTemplate.playId = cache.ReadInt();
				topTemplate.companyName = cache.ReadString();
				topTemplate.salas = cache.ReadInt();
				topTemplate.isVip = cache.ReadByte();
				topTemplate.icon = cache.ReadInt();
				topTemplate.lv = cache.ReadInt();
				playerRankDayTopList.Add(topTemplate);
			}

			ranklen = cache.ReadShort();
			Debug.Log("ranklen" + ranklen);
			for (int i = 0; i < ranklen; i++)
			{
				PlayerRankDayTemplate dayTemplate = new PlayerRankDayTemplate();
				dayTemplate.playId = cache.ReadInt();
				dayTemplate.gameName = cache.ReadString();
				dayTemplate.companyName = cache.ReadString();
				dayTemplate.salas = cache.ReadInt();
				dayTemplate.grade = cache.ReadByte();
				dayTemplate.isVip = cache.ReadByte();
				playerRankDayList.Add(dayTemplate);
			}
		}
	}
	
	/// <summary>
	/// Header-only request for the previous day's board, sent on the game connection.
	/// </summary>
	public class PlayerRankDay_Write
	{
		public void Send(int nMainCmd,int nCmd,Write_Cache cache)
		{
			Debug.Log("nMainCmd =" + nMainCmd);	
			Debug.Log ("nCmd =" +nCmd);
			int nLenght = SocketFunction.GetLenght (0, 0, 0, 0);
			cache.BeginWrite (nLenght, nMainCmd, nCmd);
			cache.EndWrite (nLenght);
			ClientSocketData.clientTcp_Game.clientTcp.AsyncSendMessage (cache.m_Buffer);
		}
	}
	
	public class PlayerRankDayTemplate
	{
		public int playId;
		public string gameName;
		public string companyName;
		public int salas;
		public byte grade;
		public int rank;
		public int relation;
		public byte isVip;
		
	}
	public class PlayerRankDayTopTemplate
	{
		public int playId;
		public string companyName;
		public int salas;
		public byte isVip;
		public int rank;
		public int icon;
		public int lv;
	}
	#endregion
}
