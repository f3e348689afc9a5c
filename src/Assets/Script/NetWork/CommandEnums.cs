/*
 * Names the numbers carried in each frame header. Cmd holds one main code per module, and the
 * enums below hold sub codes, often as a pair: one enum lists a module's protocol codes, and a
 * second maps dispatch names onto them by casting. A mapped member copies its number, so changing
 * the source member moves its partner too, while literal values have to be kept in step by hand.
 * Sub codes restart at 0 or 1 in each module, so one sub code means different messages under
 * different main codes. The alias lets the welfare mapping name the nested enum without a name
 * clash.
 */
using WelfareSub = Assets.Scripts.Common.Constants.WelfareCMD;

///<summary>
/// 网络命令: 主码(10..31, 与 ClientSocketData.SocketData_Game 的分发一致)与各模块的子码.
/// 数据类(Xxx_Data)按子码读回包, ClientSocketUpdateHandle 按同一子码处理界面, 所以分发用的子码
/// 都写成数据类那边的名字; 同一命令的两个名字取同一个值. 代码中读不出数值的, 注明"选定".
///</summary>
public enum Cmd
{
    /// <summary>
    /// Consecutive from 10 to 31. Module enums such as Login_Others, MAIN_CMD_COMPANY and SHEQUN
    /// copy their main code from here by cast.
    /// </summary>
    CMD_LOGIN = 10,
    CMD_NEWS = 11,
    CMD_STAFF = 12,
    CMD_COM = 13,
    CMD_CREATEGAME = 14,
    CMD_INCIDENT = 15,
    CMD_DECISION = 16,
    CMD_TASK = 17,
    CMD_STAFFRECRUIT = 18,
    CMD_RANK = 19,
    CMD_ANCHIEVE = 20,
    CMD_STAFFSELL = 21,
    CMD_GAMESHOW = 22,
    CMD_GAMEMATCH = 23,
    CMD_FRIEND = 24,
    CMD_MAIL = 25,
    CMD_BATTLE = 26,
    CMD_WELFARE = 27,
    CMD_TOPBATTLE = 28,
    CMD_EQUIP = 29,
    CMD_ACTIVITY = 30,
    CMD_CUP = 31,
}

#region 10 登录 (Login_Data; UIGameLoginHandle 发 10-1, 10-3, 10-4, 10-6, 10-20)
public enum LoginConnectOtherServerType
{
    /// <summary>
    /// Login_Others carries main code 10 inside an enum whose other members are sub codes, so its
    /// value is not a login sub code.
    /// </summary>
    Login_Others = (int)Cmd.CMD_LOGIN,
    Login_Login = 1,
    Login_GameServerList = 2,   //选定
    Login_CreateRole = 3,
    Login_EnterGame = 4,
    Login_OffLine = 5,          //选定
    Login_HeartBeat = 6,
    Login_RefreshServer = 7,    //选定
    /// <summary>
    /// Sub codes jump from 7 to 20; 8 to 19 have no name in this enum.
    /// </summary>
    Login_RegisterAccount = 20,
    Login_GetCurVersion = 21,   //选定
    Login_Get360Qid = 22,       //选定
    Login_APPChangeAccount = 23,//选定
    Login_Platform = 24,        //选定
}

public enum LoginCmd
{
    /// <summary>
    /// Each LoginCmd member takes its number from the enum above. For example, SUB_LOGINBACK
    /// becomes 4 through Login_EnterGame, and SUB_PPSDKPAY becomes 21 through Login_GetCurVersion.
    /// </summary>
    SUB_LOGIN = (int)LoginConnectOtherServerType.Login_Login,
    SUB_SERVERLIST = (int)LoginConnectOtherServerType.Login_GameServerList,
    SUB_REGISTER = (int)LoginConnectOtherServerType.Login_CreateRole,
    SUB_LOGINBACK = (int)LoginConnectOtherServerType.Login_EnterGame,
    SUB_DISCONNECT = (int)LoginConnectOtherServerType.Login_OffLine,
    SUB_VERSION = (int)LoginConnectOtherServerType.Login_HeartBeat,  //选定: 心跳回包, 无需处理
    REGISTER = (int)LoginConnectOtherServerType.Login_RegisterAccount,
    SUB_PPSDK = (int)LoginConnectOtherServerType.Login_Platform,
    SUB_PPSDKPAY = (int)LoginConnectOtherServerType.Login_GetCurVersion,   //VersionHandle.VersionEvent 读 getVersion_Read
    SUB_360SDK = (int)LoginConnectOtherServerType.Login_Get360Qid,
    SUB_360CHANGEACCOUNT = (int)LoginConnectOtherServerType.Login_APPChangeAccount,
}
#endregion

#region 11 新闻与聊天 (News_Data: case 90, 1, 2)
public enum NewsCmd
{
    /// <summary>
    /// Values are not contiguous: the two chat codes are 1 and 2, and SYSTEM_NEWS stands apart at
    /// 90.
    /// </summary>
    WORLD_TALK = 1,
    PRIVATE_TALK = 2,
    SYSTEM_NEWS = 90,
}
#endregion

#region 12 员工 (Staff_Data: case 1..10)
public enum Staff_Cmd
{
    /// <summary>
    /// Literal values 1 to 10 with no mapping enum. CMD_STAFF here is 9, a different value from
    /// Cmd.CMD_STAFF, which is 12.
    /// </summary>
    UpdateStaff = 1,
    Proce = 2,
    CMD_STAFFENTERMENU = 3,
    CMD_SKILLUP = 4,
    CMD_FIRESTAFF = 5,
    CMD_BOSSUP = 6,
    CMD_RESFRESH = 7,
    CMD_ANGEL = 8,
    CMD_STAFF = 9,
    CMD_BOSSEXAM = 10,
}
#endregion

#region 13 公司 (Company_Data; 请求_C与回包_S同一子码, 附加信息 13-5 读自代码, 其余选定)
public enum NetWorkType
{
    /// <summary>
    /// MAIN_CMD_COMPANY holds main code 13 beside sub codes, so it shares 13 with
    /// CMD_BUY_APPSTORE_C and _S. A C# switch cannot list two of these names as separate cases,
    /// because their constant values are equal.
    /// </summary>
    MAIN_CMD_COMPANY = (int)Cmd.CMD_COM,
    /// <summary>
    /// Request (_C) and reply (_S) names share a number, so Enum.ToString on such a value may
    /// return either name.
    /// </summary>
    CMD_FETCH_COMPANY_INFO_S = 1,
    CMD_FETCH_COMPANY_RESOURCE_S = 2,
    CMD_COMPANY_EXP_S = 3,
    CMD_FETCH_COMPANY_GAMES_S = 4,
    CMD_FETCH_COMPANY_ADDITIONAL_INFO_S = 5,
    CMD_CHANGE_PLAY_ACCOUNT_C = 6,
    CMD_CHANGE_PLAY_ACCOUNT_S = 6,
    CMD_CHANGE_SCENE_C = 7,
    CMD_CHANGE_SCENE_S = 7,
    CMD_FETCH_COMPANY_POWER_INFO_C = 8,
    CMD_FETCH_COMPANY_POWER_INFO_S = 8,
    CMD_POWER_PURCHASE_C = 9,
    CMD_POWER_PURCHASE_S = 9,
    /// <summary>
    /// Some codes have only one side: 10 and 14 are request-only, while 1 to 5 and 11 are
    /// reply-only.
    /// </summary>
    CMD_ADD_MORE_RESOURCE_C = 10,
    CMD_CHANGE_SEAT_LIST_S = 11,
    CMD_SCENE_BUY_C = 12,
    CMD_SCENE_BUY_S = 12,
    CMD_BUY_APPSTORE_C = 13,
    CMD_BUY_APPSTORE_S = 13,
    CMD_BUY_PAY_FINISH_C = 14,
    CMD_PPSDK_RECHARGE_C = 15,
    CMD_PPSDK_RECHARGE_RESULT_S = 15,
    CMD_VIP_DAY_C = 16,
    CMD_VIP_DAY_S = 16,
    CMD_BT_YUE_LI_C = 17,
    CMD_BT_YUE_LI_S = 17,
    CMD_DOWNLOAD_ADDRESS_C = 18,
    CMD_DOWNLOAD_ADDRESS_S = 18,
    CMD_BUY_ANDROID_PAY_C = 19,
    CMD_BUY_ANDROID_PAY_S = 19,
}

public enum CompanyCMD
{
    /// <summary>
    /// CompanyCMD copies reply codes 1 to 9, 11 to 13, 15 to 17 and 19; 10, 14 and 18 get no
    /// dispatch name.
    /// </summary>
    companyInfo = (int)NetWorkType.CMD_FETCH_COMPANY_INFO_S,
    CMD_ADDRESOURCE = (int)NetWorkType.CMD_FETCH_COMPANY_RESOURCE_S,
    CMD_ADDEXP = (int)NetWorkType.CMD_COMPANY_EXP_S,
    CMD_UPTGAMEINFO = (int)NetWorkType.CMD_FETCH_COMPANY_GAMES_S,
    CMD_UPTSTAFFINFO = (int)NetWorkType.CMD_FETCH_COMPANY_ADDITIONAL_INFO_S,
    changeAccountInfo = (int)NetWorkType.CMD_CHANGE_PLAY_ACCOUNT_S,
    CMD_PROP = (int)NetWorkType.CMD_CHANGE_SCENE_S,         //切换场景的回包(ChangeScene_Read): ChangeSceneHandle.ChangeScene_Handle
    changePowerInfo = (int)NetWorkType.CMD_FETCH_COMPANY_POWER_INFO_S,
    buyPowerReturn = (int)NetWorkType.CMD_POWER_PURCHASE_S,
    /// <summary>
    /// changeSceneReturn takes 11 from CMD_CHANGE_SEAT_LIST_S, not 7 from CMD_CHANGE_SCENE_S.
    /// </summary>
    changeSceneReturn = (int)NetWorkType.CMD_CHANGE_SEAT_LIST_S,
    changeSceneBuyReturn = (int)NetWorkType.CMD_SCENE_BUY_S,
    appleBuyJewelReturn = (int)NetWorkType.CMD_BUY_APPSTORE_S,
    ppSdkBuyJewelReturn = (int)NetWorkType.CMD_PPSDK_RECHARGE_RESULT_S,
    buyVipReturn = (int)NetWorkType.CMD_VIP_DAY_S,
    teacherDayReturn = (int)NetWorkType.CMD_BT_YUE_LI_S,
    googleBuyJewelReturn = (int)NetWorkType.CMD_BUY_ANDROID_PAY_S,
}
#endregion

#region 14 制作游戏 (CreateGame_Data; 发送 14-1,2,4,5,6,8,9,12,13,16,17, 分发 case 7, 8)
public enum eGameCmd
{
    /// <summary>
    /// Runs from 0 to 17 without gaps; CreateGameCmd maps only some of these values.
    /// </summary>
    ProgressDetailHandle = 0,   //选定
    CreateGame = 1,
    SlectChannel = 2,
    ShowChannel = 3,            //选定
    HasGameDetail = 4,
    DesignGame = 5,
    PopularizeGame = 6,
    SaleGame = 7,
    FinishGame = 8,
    ChannelBuy = 9,
    BreakOutList = 10,          //选定
    CreateGameEventChange = 11, //选定
    OutSideList = 12,
    SelectOutSide = 13,
    FriendSaleRecord = 14,      //选定
    MarketIntelligence = 15,    //选定
    StopGame = 16,
    ShaloEffect = 17,
}

public enum CreateGameCmd
{
    /// <summary>
    /// SaleGame 7, FinishGame 8 and MarketIntelligence 15 have no CreateGameCmd name, so they can
    /// be named only through eGameCmd.
    /// </summary>
    makeGameProgressDetail = (int)eGameCmd.ProgressDetailHandle,
    makeNewGameReturn = (int)eGameCmd.CreateGame,
    slectChannelReturn = (int)eGameCmd.SlectChannel,
    channelBuyReturn = (int)eGameCmd.ShowChannel,            //initSelectPublishView 读 showChannel_Read
    gameNameReturn = (int)eGameCmd.HasGameDetail,
    designGameReturn = (int)eGameCmd.DesignGame,
    popularizeGameReturn = (int)eGameCmd.PopularizeGame,
    channelAuthorizeReturn = (int)eGameCmd.ChannelBuy,
    makeGameProgressDetailBreakOut = (int)eGameCmd.BreakOutList,
    OutSideStaffReturn = (int)eGameCmd.CreateGameEventChange, //选定: 分发不处理
    /// <summary>
    /// OutSideStaffUpdateReturn is 12 (from OutSideList), and OutSideListReturn is 13 (from
    /// SelectOutSide).
    /// </summary>
    OutSideStaffUpdateReturn = (int)eGameCmd.OutSideList,
    OutSideListReturn = (int)eGameCmd.SelectOutSide,
    RefreshStaffReturn = (int)eGameCmd.FriendSaleRecord,     //选定: 分发不处理
    StopPlayGame = (int)eGameCmd.StopGame,
    ShalowEffect = (int)eGameCmd.ShaloEffect,
}
#endregion

#region 15 事件 与 22 游戏展 (Incident_Data, GameShow_Data; 游戏展发送 22-0,3,4,5,6)
public enum Net_Command
{
    /// <summary>
    /// SERVER_INCIDENT holds main code 15 beside two groups of sub codes: incident codes 0 to 1 and
    /// game-show codes 0 to 6. The two groups overlap in value, so only the main code tells them
    /// apart.
    /// </summary>
    SERVER_INCIDENT = (int)Cmd.CMD_INCIDENT,
    MSG_INCIDENT_TRIGGER = 0,   //选定
    MSG_INCIDENT_SURE = 1,      //选定
    MSG_GAMESHOW_OPENGAMESHOWPANEL = 0,
    MSG_GAMESHOW_OPENACTIVITY = 1,      //选定
    MSG_GAMESHOW_CLOSEACTIVITY = 2,     //选定
    MSG_GAMESHOW_ADDACTIVITY = 3,
    MSG_GAMESHOW_BUYGIRL = 4,
    MSG_GAMESHOW_PREINSTALLSHOW = 5,
    MSG_GAMESHOW_STARTPREINSTALLSHOW = 6,
}

public enum IncidenttCmd
{
    /// <summary>
    /// updateSaleIncident is 0 and rankHotGameReturn is 1, copied from the incident sub codes.
    /// </summary>
    updateSaleIncident = (int)Net_Command.MSG_INCIDENT_TRIGGER,
    rankHotGameReturn = (int)Net_Command.MSG_INCIDENT_SURE,
}
#endregion

#region 16 决策 (Decision_Data: case 0..5)
public enum Decision_Cmd
{
    /// <summary>
    /// Literal values 0 to 4; no second mapping enum exists for decisions.
    /// </summary>
    updateAvailableResearch = 0,
    CMD_ISALLOW = 1,
    CMD_ENGINE = 2,
    CMD_UPGRADEENGINE = 3,
    researchResult = 4,
}
#endregion

#region 17 任务 (Task_Data; 发送 17-0,1,2,3,6,9,10,11)
public enum GAME_CMD
{
    /// <summary>
    /// Sub codes 5 to 7 are skipped, between S_C_TASK_NEW 4 and S_C_OUTTASK_LIST 8.
    /// </summary>
    S_C_TASK_INFO = 0,
    S_C_TASK_RET = 1,
    S_C_TASK_REAWRD = 2,
    S_C_TASK_PROGRESS = 3,
    S_C_TASK_NEW = 4,           //选定
    S_C_OUTTASK_LIST = 8,       //选定
    S_C_OUTTASK_RECEIVE = 9,
    S_C_OUTTASK_HANDLE = 10,
    S_C_OUTTASK_REFRESH = 11,
}

public enum TaskNewCMD
{
    /// <summary>
    /// Copies every GAME_CMD value one to one; for example, outsourcingStart is 10 through
    /// S_C_OUTTASK_HANDLE.
    /// </summary>
    allTask = (int)GAME_CMD.S_C_TASK_INFO,
    taskComplete = (int)GAME_CMD.S_C_TASK_RET,
    taskFinish = (int)GAME_CMD.S_C_TASK_REAWRD,
    taskSchedule = (int)GAME_CMD.S_C_TASK_PROGRESS,
    newTask = (int)GAME_CMD.S_C_TASK_NEW,
    outsourcingList = (int)GAME_CMD.S_C_OUTTASK_LIST,
    outsourcingComplete = (int)GAME_CMD.S_C_OUTTASK_RECEIVE,
    outsourcingStart = (int)GAME_CMD.S_C_OUTTASK_HANDLE,
    outsourcingRefresh = (int)GAME_CMD.S_C_OUTTASK_REFRESH,
}
#endregion

#region 18 招聘 (StaffRecruitment_Data; 发送 18-0, 18-1)
public enum eStaffRecruitmentCmd
{
    eStaffRecruitment_Date_Interface = 0,
    eStaffRecruitment_Date_Type = 1,
    eStaffRecruitment_Date_Tip = 2,     //选定
}

public enum RecruitMentCmd
{
    /// <summary>
    /// CMD_SERVERTIME is 0, CMD_COMRECUIT 1 and CMD_SEVRECUIT 2, each copied from
    /// eStaffRecruitmentCmd.
    /// </summary>
    CMD_SERVERTIME = (int)eStaffRecruitmentCmd.eStaffRecruitment_Date_Interface,
    CMD_COMRECUIT = (int)eStaffRecruitmentCmd.eStaffRecruitment_Date_Type,
    CMD_SEVRECUIT = (int)eStaffRecruitmentCmd.eStaffRecruitment_Date_Tip,
}

///<summary>
/// 一条消息的处理状态: 未发, 已发待回, 已收到
///</summary>
public enum ProcessMessageType
{
    /// <summary>
    /// none is 0, so the type field of a new ReadMessage starts as none through the default value.
    /// </summary>
    none,
    send,
    receive,
}

namespace Nornelor.Protocals
{
    public static class ProtId
    {
        /// <summary>
        /// Main code 18 as an int constant, usable where an int is needed without a cast.
        /// </summary>
        public const int CS_STAFFRECRUIT_OPEN_WINDOW_CMD = (int)Cmd.CMD_STAFFRECRUIT;
    }
}
#endregion

#region 19 排行 (Rank_Data; 发送 19-0,1,2,4 排行, 19-3 玩家详情)
public static class MainCmd_Rank
{
    /// <summary>
    /// RankCmd and Unit_Rank both read from these constants, so changing a value here changes both
    /// enums.
    /// </summary>
    public const int SC_Staff = 0;
    public const int SC_Company = 1;
    public const int SC_Game = 2;
    public const int SC_PlayerDetail = 3;
    public const int SC_Award = 4;
    public const int SC_GetRankOldDay = 5;  //选定
}

public enum RankCmd
{
    /// <summary>
    /// The constants are already int, so these members need no cast, unlike the enum-to-enum
    /// mappings above.
    /// </summary>
    GetMyRank = MainCmd_Rank.SC_Staff,
    GoodMarkFactory = MainCmd_Rank.SC_Company,
    GetRankGame = MainCmd_Rank.SC_Game,
    GetMyRankResult = MainCmd_Rank.SC_PlayerDetail,
    PrizeOfPresentations = MainCmd_Rank.SC_Award,
    GetRankDay = MainCmd_Rank.SC_GetRankOldDay,
}

public enum CLIENT_TO_SERVER
{
    /// <summary>
    /// The only member; it carries main code 19.
    /// </summary>
    C2C_RANK = (int)Cmd.CMD_RANK,
}

public enum Unit_Rank
{
    /// <summary>
    /// Reuses 3 and 5, the same numbers as RankCmd.GetMyRankResult and RankCmd.GetRankDay.
    /// </summary>
    EWRITE_PLAYERINFO = MainCmd_Rank.SC_PlayerDetail,
    EWRITE_PLAYER_RANK_DAY = MainCmd_Rank.SC_GetRankOldDay,
}

///<summary>
/// 打开玩家详情的界面 (PlayerDetailInfoHandle 关闭时回到它; 排行界面传 0 以上的页号, 聊天 -3, 好友 -1)
///</summary>
public enum TALK_INDEX
{
    /// <summary>
    /// All three values are negative, so they cannot be taken for a rank page number; -2 is
    /// INDEX_DAYRANK_PLAYERINFO.
    /// </summary>
    INDEX_CHAT_PLAYERINFO = -3,
    INDEX_DAYRANK_PLAYERINFO = -2,
    INDEX_FRIEND_PLAYERINFO = -1,
}
#endregion

#region 20 成就 (Achieve_Data; AchieveViewHandle 发 20-0, 20-1)
public enum Achieve_Cmd
{
    /// <summary>
    /// Literal values 0 to 2 with no mapping enum.
    /// </summary>
    CMD_ACHIEVE = 0,
    CMD_FETCHGIFT = 1,
    CMD_INCIDENT = 2,   //选定
}
#endregion

#region 21 拍卖员工, 22 游戏展, 23 游戏比赛 (SellStaff_Data 发 21-0, 21-1; GameMatch_Data: case 0..5)
public enum eSellStaffCmd
{
    /// <summary>
    /// Values 0 to 5; PlayerCMD below maps each one.
    /// </summary>
    eOpenSellStaffPanel = 0,
    eAddMoney = 1,
    eCountDown = 2,     //选定
    eResultCompany = 3, //选定
    eCloseActivity = 4, //选定
    eAddStaff = 5,      //选定
}

public enum PlayerCMD
{
    /// <summary>
    /// PlayerCMD holds the sub codes of three modules in one enum: sell staff 0 to 5, game show 0
    /// to 6 and game match 0 to 5. Values 0 to 5 therefore each appear three times and 6 once, and
    /// only the main code decides which name applies.
    /// </summary>
    cmdStaffSellPane = (int)eSellStaffCmd.eOpenSellStaffPanel,
    cmdBuyStaff = (int)eSellStaffCmd.eAddMoney,
    cmdRefreshStaffSell = (int)eSellStaffCmd.eCountDown,
    cmdSellStaffResult = (int)eSellStaffCmd.eResultCompany,
    cmdAutoRefresh = (int)eSellStaffCmd.eCloseActivity,
    openSaleWindow = (int)eSellStaffCmd.eAddStaff,

    /// <summary>
    /// The game-show names are copied from Net_Command, the same enum that holds the incident
    /// codes; cmdGameShowPane is 0 through MSG_GAMESHOW_OPENGAMESHOWPANEL.
    /// </summary>
    cmdGameShowPane = (int)Net_Command.MSG_GAMESHOW_OPENGAMESHOWPANEL,
    cmdBuyGameShow = (int)Net_Command.MSG_GAMESHOW_OPENACTIVITY,
    cmdAutoRefreshGameShow = (int)Net_Command.MSG_GAMESHOW_CLOSEACTIVITY,
    GameShow = (int)Net_Command.MSG_GAMESHOW_ADDACTIVITY,
    HireGirl = (int)Net_Command.MSG_GAMESHOW_BUYGIRL,
    cmdPreinstallShowGame = (int)Net_Command.MSG_GAMESHOW_PREINSTALLSHOW,
    cmdStartPreinstallShowGame = (int)Net_Command.MSG_GAMESHOW_STARTPREINSTALLSHOW,

    /// <summary>
    /// The game-match values are literals, so changing them here affects no other enum.
    /// </summary>
    cmdGameMatchPane = 0,
    cmdGameMatch = 1,
    cmdGameMatchRefresh = 2,
    cmdGameMatchResult = 3,
    cmdGameMatchAutoRefresh = 4,
    outDateReturn = 5,
}
#endregion

#region 24 社群/好友 (Friend_Data: case 1..11; 发送 24-2, 24-8, 24-9)
public enum window
{
    /// <summary>
    /// Main code 24, copied from Cmd.CMD_FRIEND.
    /// </summary>
    SHEQUN = (int)Cmd.CMD_FRIEND,
}

public enum SHEQUN_CMD
{
    /// <summary>
    /// 6 to 10 are missing here; FriendCMD_New fills them with literals.
    /// </summary>
    SHEQUN_CMD_SHEQUN_FRIEND = 1,
    SHEQUN_CMD_PLAYER_FRIEND = 2,
    SHEQUN_CMD_SHEQUN_PLAYER = 3,
    SHEQUN_CMD_PLAYER_ADD = 4,
    SHEQUN_CMD_PLAYER_DELETE = 5,
    SHEQUN_CMD_PLAYER_LEND_GIVE = 11,
}

public enum FriendCMD_New
{
    /// <summary>
    /// Runs from 1 to 11 without gaps: 1 to 5 and 11 come from SHEQUN_CMD, and 6 to 10 are written
    /// directly.
    /// </summary>
    Fri_ListReturn = (int)SHEQUN_CMD.SHEQUN_CMD_SHEQUN_FRIEND,
    Fri_ClickReturn = (int)SHEQUN_CMD.SHEQUN_CMD_PLAYER_FRIEND,
    Fri_InfoCallBack = (int)SHEQUN_CMD.SHEQUN_CMD_SHEQUN_PLAYER,
    Fri_InfoReturn = (int)SHEQUN_CMD.SHEQUN_CMD_PLAYER_ADD,
    Remove_Intimacy = (int)SHEQUN_CMD.SHEQUN_CMD_PLAYER_DELETE,
    Fri_Present = 6,
    Fri_Receive = 7,
    CMD_REWARD = 8,
    CMD_INVITECODE = 9,
    LendFriend_Panel = 10,
    LendFriend_Reward = (int)SHEQUN_CMD.SHEQUN_CMD_PLAYER_LEND_GIVE,
}
#endregion

#region 25 邮件 (Mail_Data: case 0..5)
public enum MailConCMD
{
    /// <summary>
    /// Literal values 0 to 5 with no mapping enum.
    /// </summary>
    cmdRefreshMailList = 0,
    deleteMailReturn = 1,
    cmdAddNewMail = 2,
    addRewardsReturn = 3,
    cmdDeleteMail = 4,  //邮件已读的回包, 分发不处理
    SendUserCenter = 5,
}
#endregion

#region 26 对战 (Battle_Data: case 0..11)
public enum BattleCMD
{
    /// <summary>
    /// Literal values 0 to 11 without gaps.
    /// </summary>
    BattleCMD_Open = 0,
    BattleCMD_SkillUsearRto = 1,
    BattleCMD_FindHitsRto = 2,
    BattleCMD_NoticeHotsRto = 3,
    BattleCMD_ReceiveDakaRto = 4,
    BattleCMD_ResultHotRTO = 5,
    BattleCMD_ReceiveHotsRto = 6,
    BattleCMD_CompCurRto = 7,
    BattleCMD_searchMeRto = 8,
    BattleCMD_NewPlayerProtect = 9,
    BattleCMD_warningtips = 10,
    BattleCMD_fanchange = 11,
}
#endregion

#region 27 福利 (Welfare_Data 用 Constants.WelfareCMD; 数值全部选定)
namespace Assets.Scripts.Common
{
    public static class Constants
    {
        public enum MainCMD
        {
            /// <summary>
            /// global:: makes the name resolve to the top-level Cmd enum, whatever Cmd the
            /// enclosing namespaces may hold.
            /// </summary>
            MainCmd_Welfare = (int)global::Cmd.CMD_WELFARE,
        }

        public enum WelfareCMD
        {
            /// <summary>
            /// Runs from 0 to 14 without gaps; the file's WelfareSub alias points at this nested
            /// enum.
            /// </summary>
            WelfareCMD_Welfare = 0,
            WelfareCMD_GetWelfare = 1,
            WelfareCMD_FirstPay = 2,
            WelfareCMD_GetFirstPayReward = 3,
            WelfareCMD_GetSiginInPanel = 4,
            WelfareCMD_SiginIn = 5,
            WelfareCMD_Lottery = 6,
            WelfareCMD_HaveLoginRew = 7,
            WelfareCMD_GetLoginRew = 8,
            WelfareCMD_GetActivateRew = 9,
            WelfareCMD_ShareState = 10,
            WelfareCMD_ShareEvent = 11,
            WelfareCMD_RechargeInfo = 12,
            WelfareCMD_RechargeRew = 13,
            WelfareCMD_BuyMoney = 14,
        }
    }
}

public enum WelfareCMD
{
    /// <summary>
    /// This top-level enum shares the name WelfareCMD with the nested one, so inside it the bare
    /// name would mean itself; the WelfareSub alias is what reaches the nested values.
    /// </summary>
    cmdWelfarePane = (int)WelfareSub.WelfareCMD_Welfare,
    cmdReceiveWelfare = (int)WelfareSub.WelfareCMD_GetWelfare,
    cmdFirstPayInfo = (int)WelfareSub.WelfareCMD_FirstPay,
    cmdGetFirstPayReward = (int)WelfareSub.WelfareCMD_GetFirstPayReward,
    cmdDial = (int)WelfareSub.WelfareCMD_GetSiginInPanel,
    cmdSigin = (int)WelfareSub.WelfareCMD_SiginIn,
    cmdLottery = (int)WelfareSub.WelfareCMD_Lottery,
    cmdVipLogin = (int)WelfareSub.WelfareCMD_HaveLoginRew,
    cmdGetVipLogin = (int)WelfareSub.WelfareCMD_GetLoginRew,
    cmdGetActiveRew = (int)WelfareSub.WelfareCMD_GetActivateRew,
    cmdShareState = (int)WelfareSub.WelfareCMD_ShareState,
    cmdShareEvent = (int)WelfareSub.WelfareCMD_ShareEvent,
    cmdRewardInfo = (int)WelfareSub.WelfareCMD_RechargeInfo,
    cmdRewGetRewardInfo = (int)WelfareSub.WelfareCMD_RechargeRew,
    cmdRewBuyMoney = (int)WelfareSub.WelfareCMD_BuyMoney,
}
#endregion

#region 28 副本城市 (Copy_City_Data: CTIY_CMD_n 即子码 n)
public enum TCP_CLIENT
{
    /// <summary>
    /// Main code 28, copied from Cmd.CMD_TOPBATTLE.
    /// </summary>
    CLIENT_CITY = (int)Cmd.CMD_TOPBATTLE,
}

public enum CITY_CMD
{
    /// <summary>
    /// Each CTIY_CMD_n equals n; 4 to 9 are not named.
    /// </summary>
    CTIY_CMD_0 = 0,
    CTIY_CMD_1 = 1,
    CTIY_CMD_2 = 2,
    CTIY_CMD_3 = 3,
    CTIY_CMD_10 = 10,
    CTIY_CMD_11 = 11,
    CTIY_CMD_12 = 12,
    CTIY_CMD_13 = 13,
    CTIY_CMD_14 = 14,
}

public enum InvasionCityCMD
{
    /// <summary>
    /// Maps 0 to 3 and 10 to 14 one to one from CITY_CMD; CleanItem here is 14.
    /// </summary>
    CMD_KingOccupation = (int)CITY_CMD.CTIY_CMD_0,
    CMD_KingIntoCity = (int)CITY_CMD.CTIY_CMD_1,
    CMD_PlayRankPVP = (int)CITY_CMD.CTIY_CMD_2,
    CMD_ComPanyRankPVP = (int)CITY_CMD.CTIY_CMD_3,
    CMD_Start = (int)CITY_CMD.CTIY_CMD_10,
    CMD_Check = (int)CITY_CMD.CTIY_CMD_11,       //选定: 分发不处理
    CMD_PVPCityInfo = (int)CITY_CMD.CTIY_CMD_12, //选定: 分发不处理
    CMD_PVP_Reset = (int)CITY_CMD.CTIY_CMD_13,   //选定: 分发不处理
    CleanItem = (int)CITY_CMD.CTIY_CMD_14,
}
#endregion

#region 29 装备 (Equip_Data; 数值全部选定)
public enum GameModel
{
    /// <summary>
    /// Main code 29, copied from Cmd.CMD_EQUIP.
    /// </summary>
    s_Equip = (int)Cmd.CMD_EQUIP,
}

public enum Equip_Protocol
{
    /// <summary>
    /// Runs from 0 to 13 without gaps.
    /// </summary>
    s_EquipList = 0,
    s_UserEquip = 1,
    s_SellItem = 2,
    s_ExtendBackpack = 3,
    s_EquipIntensify = 4,
    s_EquipSuitActive = 5,
    s_EquipAdd = 6,
    s_EquipShopList = 7,
    s_EquipRefresh = 8,
    s_EquipBuy = 9,
    s_SurperChallenge = 10,
    s_GetPickFull = 11,
    s_PickFull = 12,
    s_BuyShopItem = 13,
}

public enum EquipCMD
{
    CMD_PACKAGE = (int)Equip_Protocol.s_EquipList,
    CMD_UPPUTOUT = (int)Equip_Protocol.s_UserEquip,
    CMD_SELLOSE = (int)Equip_Protocol.s_SellItem,
    CMD_AGGRANDIZEMENT = (int)Equip_Protocol.s_ExtendBackpack,
    CMD_UPENHANCE = (int)Equip_Protocol.s_EquipIntensify,
    /// <summary>
    /// CMD_SUITSKILL is 5, through s_EquipSuitActive.
    /// </summary>
    CMD_SUITSKILL = (int)Equip_Protocol.s_EquipSuitActive,
    CMD_ADDITEM = (int)Equip_Protocol.s_EquipAdd,
    CMD_SHOP_GOODS = (int)Equip_Protocol.s_EquipShopList,
    CMD_SHOP_REFRESH_TIME = (int)Equip_Protocol.s_EquipRefresh,
    CMD_BUY_GOODS = (int)Equip_Protocol.s_EquipBuy,
    CMD_FIND_ACTIVITY = (int)Equip_Protocol.s_SurperChallenge,
    GetItemFull = (int)Equip_Protocol.s_GetPickFull,
    AddItemFull = (int)Equip_Protocol.s_PickFull,
    /// <summary>
    /// EquipCMD.CleanItem is 13 while InvasionCityCMD.CleanItem is 14, so code has to give the enum
    /// name to tell them apart.
    /// </summary>
    CleanItem = (int)Equip_Protocol.s_BuyShopItem,
}
#endregion

#region 30 活动 (SpringFestival_Data; 数值全部选定)
public enum MainCmd
{
    /// <summary>
    /// Main code 30, copied from Cmd.CMD_ACTIVITY.
    /// </summary>
    MainCmd_SpringFestival = (int)Cmd.CMD_ACTIVITY,
}

public enum eSpringFestivalCmd
{
    /// <summary>
    /// Runs from 0 to 9 without gaps.
    /// </summary>
    eSpringFestivalState = 0,
    eSpringFestivalRecharge = 1,
    eSpringFestivalRechargeRew = 2,
    eSpringFestivalRedPack = 3,
    eSpringFestivalRedPackRew = 4,
    eBusinesstax = 5,
    eMysteriousGift = 6,
    eMysteriousGiftState = 7,
    eS_GiftState = 8,
    eS_GiftBuyGift = 9,
}

public enum SpringFestivelCMD
{
    /// <summary>
    /// Copies all ten values one to one from eSpringFestivalCmd.
    /// </summary>
    GetActivityInfo = (int)eSpringFestivalCmd.eSpringFestivalState,
    UpdateRechargeReapck = (int)eSpringFestivalCmd.eSpringFestivalRecharge,
    GetRechargeReapck = (int)eSpringFestivalCmd.eSpringFestivalRechargeRew,
    UpdateRedPackBill = (int)eSpringFestivalCmd.eSpringFestivalRedPack,
    GetRedPackInfo = (int)eSpringFestivalCmd.eSpringFestivalRedPackRew,
    OpenBusiness = (int)eSpringFestivalCmd.eBusinesstax,
    BuySecret = (int)eSpringFestivalCmd.eMysteriousGift,
    ReceiveSecret = (int)eSpringFestivalCmd.eMysteriousGiftState,
    SuperBuyDegreeLimit = (int)eSpringFestivalCmd.eS_GiftState,
    BuySuper = (int)eSpringFestivalCmd.eS_GiftBuyGift,
}
#endregion

#region 31 杯赛 (Championships_Data: case 0..5)
public enum ChampionshipsCMD
{
    /// <summary>
    /// Literal values 0 to 5. Main code 31 comes from Cmd.CMD_CUP, and this file names no separate
    /// main-code enum for it.
    /// </summary>
    GetChampionshipsState = 0,
    GetChampionships100 = 1,
    GetChampionshipsDetail = 2,
    BetReturn = 3,
    Pre_Entry = 4,
    ChallengeOpen = 5,
}
#endregion
