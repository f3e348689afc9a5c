/// <summary>
/// 音乐、音效(Resources的Music/BackgroundMusic下的文件名)
/// </summary>
public enum eMusicState
{
    music1002, music1006, music1008, music1010, music1011, music1015, music1016, music1017,
    music1018, music1019, music1023, music1027, music1029, music1031, music1032, music1033,
    music1034, music1041, music1042, music1043, music1046, music1047, music1049,
}

/// <summary>
/// 员工类型，与员工表的type相同
/// </summary>
public enum StaffType
{
    NormalStaff = 0,
    Boss = 1,
    Designer = 2,   //策划
    Artist = 3,     //美术
    Programmer = 4, //程序
    Market = 5,     //市场
    sell = Market,  //销售即市场
}

/// <summary>
/// 员工能力：每类员工三项，(类型-1)*3起
/// </summary>
public enum StaffAbility
{
    Charm, Temp, Wisdom,        //老板
    Story, Math, System,        //策划
    Role, Action, Effect,       //美术
    Stabi, Effic, Engine,       //程序
    Media, Activity, Represent, //市场
}

/// <summary>
/// 员工状态
/// </summary>
public enum StaffState
{
    StaffFree = 0,
}

/// <summary>
/// 提示框点确定后的处理
/// </summary>
public enum TipClickOk_Type
{
    type_none = 0,
    type_resetGame,
}

/// <summary>
/// 场景上飘的图标，值为图标编号
/// </summary>
public enum ScencBugShowType
{
    icon1010 = 1010,
    icon1124 = 1124, //趣味
    icon1125 = 1125, //画面
    icon1126 = 1126, //稳定性
    icon1127 = 1127, //吸引力
    icon1128 = 1128,
    icon1129 = 1129,
    icon1131 = 1131,
    icon1174 = 1174,
}

/// <summary>
/// 主界面按钮，值为按钮表(base_button)的id
/// </summary>
public enum ButtonFlag
{
    decisionBtn = 5,
    newsBtn = 12,
    strategyBtn = 4,
    ActivityBtn = 7,
    TaskActiveBtn = 9,
    recruitBtn = 1,
    achieve = 13,
    mail = 12,
    DayRank = 15,
    BattleBtn = 14,
    City = 17,
    Equip = 16,
    Shop = 18,
}

/// <summary>
/// 建筑(按钮表id)
/// </summary>
public enum BuildType
{
    editStaff = 16,
}

/// <summary>
/// 平台
/// </summary>
public enum PlatformType
{
    APPSTORE = 1,
    Android_360 = 2,
    Android_91 = 3,
    Ios_PP = 4,
    Android_Yijie = 5,
}

/// <summary>
/// 渠道
/// </summary>
public enum Channel
{
    APPSTORE,
    XIAOMI_Net,
    XIAOMI_SINGEL,
    OPPO,
    VIVO,
    UC,
    JINLI,
    HUAWEI,
    Change_4399,
    Change_360,
}

/// <summary>
/// 易接的收费方式
/// </summary>
public enum YijieMode
{
    Net,
}

/// <summary>
/// 资源刷新的来源(服务器下发的updateResFlag)
/// </summary>
public enum UpdateResFlagType
{
    None = 0,
    any = 1,
    CompanyViewInformer = 2,
    battleSuccess = 3,
    GetMainTaskReward = 4,
    PlayCityUpdate = 5,
    HierarchicalCenter = 6,
}

/// <summary>
/// 玩家当前的进度
/// </summary>
public enum GameMakeUserProgress
{
    None = 0,
    MakingGame = 1,
}

/// <summary>
/// 招聘界面标题的图片
/// </summary>
public enum StaffrectTitleType
{
    s_Text_zp,
    z_Text_pt,
    z_Text_dj,
    s_Text_gj,
}

/// <summary>
/// 招聘的人数
/// </summary>
public enum eRecruitmentNum
{
    none = 0,
    one = 1,
    five = 5,
    ten = 10,
}

/// <summary>
/// 招聘方式，与服务器的编号相同
/// </summary>
public enum eRecruitmentType
{
    none = 0,
    EmployeeReferrals = 1, //内推
    JobFair = 2,           //招聘会
    Headhunters = 3,       //高级猎头
}

/// <summary>
/// 消息是否已收到
/// </summary>
public enum MessageRecord
{
    none,
    record,
}

/// <summary>
/// 邮件表的type
/// </summary>
public enum MailSendType
{
    Normal = 1,
    VipTips = 2,
}

/// <summary>
/// 邮件已读 (Mail_Data.RefreshNoSeeNum：isRead小于2的算未读)
/// </summary>
public enum MailReadFlag
{
    NoRead = 0,
    Read = 2,
}

/// <summary>
/// 邮件表的id
/// </summary>
public enum MailEventType
{
    CaijingJiangli = 1,
    SaishiJiangli,
    ChampionShipWin,
    ChampionShipGroup,
    ChongZhiJiesheng,
    ChongZhiPiaoqie,
}

/// <summary>
/// 邮件附件的领取状态 (goodState；MailPanelHandle：大于NoAccess的有附件，删除时1是没领的)
/// </summary>
public enum MailExtractState
{
    NoAccess = 0,
    NoExtract = 1,
    Extractd = 2,
    VipAlreadyInvalid = 3,
    NoAccountBin = 4,
}

/// <summary>
/// 资源编号，同CompanyResource
/// </summary>
public enum RecourceType
{
    Fans = 1,
    Money = 2,
    Study = 3,
    Energy = 4,
    Diamond = 5,
    Practice = 6,
}

/// <summary>
/// 领取邮件的结果
/// </summary>
public enum ResultState
{
    Success = 0,
    VipNoExisted = 1,
}

public class CommonDefineManage
{
    /// <summary>
    /// PVP界面
    /// </summary>
    public enum PvpPaneType
    {
        PrepareSpeed,
    }
}

/// <summary>
/// 制作中触发的事件：事件id、员工和数值
/// </summary>
public class incidentType
{
    public int incidentID;
    public int staffId;
    public int vaule;
}

/// <summary>
/// 方案里一个员工加的三项值
/// </summary>
public class SchemeStaff
{
    public int m_SerialId;
    public int oneValue1;
    public int oneValue2;
    public int oneValue3;
    public int allValue;
}

/// <summary>
/// 物品
/// </summary>
public class ItemBase
{
    public string m_name;

    public static implicit operator ItemBase(BaseItemTemplate item)
    {
        ItemBase itemBase = new ItemBase();
        itemBase.m_name = item.m_name;
        return itemBase;
    }
}
