using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the request and response objects for each championship message, shared through
/// ClientSocketData.
/// </summary>
public class Championships_Data {

	public ChampionshipsShow_Write championshipsShow_Write;
	
	public ChampionshipsShow_Read championshipsShow_Read;

	public Enter_Write championshipsEnter_Write;
	
	public Enter_Read championshipsEnter_Read;

	public ChampionshipsState_Write championshipsEntry_Write;

	public ChampionshipsState_Read championshipsEntry_Read;

	public ChampionshipsFightList_Write championshipsFightList_Write;
	
	public ChampionshipsFightList_Read championshipsFightList_Read;

	public ChampionshipsGuess_Write championshipsGuess_Write;
	
	public ChampionshipsGuess_Read championshipsGuess_Read;

	public ClientChampionships_Read championships_Read;

	public ChampionshipsRival_Write championshipsRival_Write;
	
	public ChampionshipsRival_Read championshipsRival_Read;

	public class ChampionshipsShow_Write{

	}
	
	public class ChampionshipsShow_Read{

	}

	public class ChampionshipsFightList_Write{
		public byte enter; 				//是否5分钟入口
	}

	public class ChampionshipsFightList_Read{

		public List<ChampionshipsFightInfo> ChampionshipsFightInfoList = new List<ChampionshipsFightInfo>();			//锦标赛对战列表,4场赛
		/// <summary>
		/// Read by UpdateSurTime to derive the countdown.
		/// </summary>
		public int	unixTime;														//时间戳
		/// <summary>
		/// The company this player guessed on. 0 means no guess. It is set locally after a
		/// successful guess.
		/// </summary>
		public int companyId;
	}

	public class ChampionshipsFightInfo{
		/// <summary>
		/// Cast to int and used as the grouping key, so entries with equal grade are drawn as one
		/// pairing.
		/// </summary>
		public uint grade;			//比赛级别 
		public int companyId;		//公司ID
		public string companyIcon;	//公司图标
		public string companyName;	//公司名字
		public long betNum;			//押注额 
		/// <summary>
		/// The handle treats 1 as the winner advancing. 2 gets the greyed style.
		/// </summary>
		public byte state;			//状态 0比赛中	1胜利	2失败

	}

	public class ChampionshipsGuess_Write{
		/// <summary>
		/// The handle fills this with the current activeType.
		/// </summary>
		public int state;							//进入方式 2：16进8时按开服天数计算 4：8进4 6：半决赛 8：决赛
		public int companyId; 						//押注公司ID
	}

	public class ChampionshipsGuess_Read{
		public int m_result; 						//0 成功 1 数据错误
		public int companyId; 						//押注公司ID
		public long guessNum;						//押注的数量
		public long money; 							//钱
	}

	public class ClientChampionships_Read{
		/// <summary>
		/// Even values 2..10 are guess windows and odd values 3..11 are match windows. From 8 on,
		/// the final panel is used.
		/// </summary>
		public int activeType;			//锦标赛状态
		/// <summary>
		/// The handle also treats 4 as already entered automatically.
		/// </summary>
		public int playerState;			//是否参加比赛 0没报名参赛 1报名参赛 2没报名旁观
	}

	/// 参赛报名
	public class Enter_Write{
		
		public byte state;				//进入5分钟入口 2：16进8开通的时候 4：8进4开通的时候 6：半决赛开通的时候 8：决赛开通的时候
	}
	
	public class Enter_Read{
		
		public int m_result; 			//0 成功 1 数据错误
	}

	/// 参赛报名
	public class ChampionshipsState_Write{
		
		public int state;				//进入5分钟入口 2：16进8开通的时候 4：8进4开通的时候 6：半决赛开通的时候 8：决赛开通的时候
	}
	
	public class ChampionshipsState_Read{
		
		public int m_result; 			//0 成功 1 数据错误
		public int theme;															//游戏主题	
		public int type;															//游戏类型
		public int makeGameNum;														//制作次数
	}

	/// 决赛敌人信息发送
	public class ChampionshipsRival_Write{
	}
	
	public class ChampionshipsRival_Read{
		
		public int m_result; 			//0 成功 1 数据错误
		public byte rivalShow;		//决赛敌人展示 0：官方伙伴 1：大众玩家
		public int playerId;		//玩家ID
		public int rivalNum;		//决赛敌人数量
		public int theme;			//游戏主题	
		public int type;			//游戏类型
		public string	name; 		//玩家名称
		public int level;			//玩家等级	
		public int headPic;			//头像	
		public int attack;			//攻	
		public int defense;			//防	
		public int technology;		//技	
		public int lucky;			//运	
		public int health;			//体	
		public int beauty;			//美	
	}
}
