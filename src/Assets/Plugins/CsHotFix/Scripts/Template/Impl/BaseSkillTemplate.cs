/// <summary>
/// Holds one row of the skill table as public fields that LoadDate fills from a CSV row, one column
/// per field, matched by the literal header name in each call. Numeric columns go through the
/// integer getter and the rest are kept as raw text. None of the text columns is split or parsed
/// here, so any list or formula inside them is left to the code that reads the fields. Each call
/// overwrites every field, so an instance can be reused for another row.
/// </summary>
public class BaseSkillTemplate : BaseDateImp
{
    public int m_Id; 
    public string m_name; 
    public int m_type;                  ///类型
    public int m_subtype;               ///子类
    public int m_grade;                 ///等级
    public int m_lv;                    ///星级
    public string m_icon;               ///图标
    public string m_tips;               ///技能描述
    public int m_target;                ///目标职位
    public string m_system;             ///游戏系统
    public string m_math;               ///游戏数值
    public string m_story;              ///游戏故事
    public string m_role;               ///关卡角色
    public string m_action;             ///操作体验
    public string m_effect;             ///游戏特效
    public string m_stabilization;      ///稳定度
    public string m_efficiency;         ///效率
    public string m_engine;             ///引擎
    public string m_media;              ///多媒体
    public string m_activity;           ///活动支持
    public string m_represent;  ///业绩表现
    public int m_outburst;              ///爆发系数
    public int m_challenge;             ///开发挑战性
    public string m_theme;              ///主题
    public string m_gtype;              ///类型
    public string m_fun;                ///游戏乐趣
    public string m_picture;            ///游戏画面
    public string m_stability;          ///稳定性
    public string m_fans;               ///平台倾向
    public string m_research;           ///自研倾向
    public int m_interview;             ///采访会触发1传要说，0传不说
    public int m_report;                ///公告会触发1传要说，0传不说
    public int m_insane;                ///是否为狂多技能，影响升星时技能产出
    public string m_channel;            ///渠道限定
    public int m_experience;            ///经验加成

    /// <summary>
    /// The calls are independent of one another, each reading one header by name, so their order
    /// carries no meaning. Adding a column means adding both a field and a matching call here.
    /// </summary>
    public void LoadDate(CsvDate_Row csvDate_row)
    {
        m_Id = csvDate_row.GetIntFieldVauleByField("id");
        m_name = csvDate_row.GetStringFieldVauleByField("name");
        m_type = csvDate_row.GetIntFieldVauleByField("type");
        m_subtype = csvDate_row.GetIntFieldVauleByField("subtype");
        m_grade = csvDate_row.GetIntFieldVauleByField("grade");
        m_lv = csvDate_row.GetIntFieldVauleByField("lv");
        m_icon = csvDate_row.GetStringFieldVauleByField("icon");
        m_tips = csvDate_row.GetStringFieldVauleByField("tips");
        m_target = csvDate_row.GetIntFieldVauleByField("target");
        // system through represent use the same header names that BaseStaffTemplate reads as
        // integers, but here each is read as a string. The two tables can therefore hold different
        // formats under one header name, and code moving values between them has to convert.
        m_system = csvDate_row.GetStringFieldVauleByField("system");
        m_math = csvDate_row.GetStringFieldVauleByField("math");
        m_story = csvDate_row.GetStringFieldVauleByField("story");
        m_role = csvDate_row.GetStringFieldVauleByField("role");
        m_action = csvDate_row.GetStringFieldVauleByField("action");
        m_effect = csvDate_row.GetStringFieldVauleByField("effect");
        m_stabilization = csvDate_row.GetStringFieldVauleByField("stabilization");
        m_efficiency = csvDate_row.GetStringFieldVauleByField("efficiency");
        m_engine = csvDate_row.GetStringFieldVauleByField("engine");
        m_media = csvDate_row.GetStringFieldVauleByField("media");
        m_activity = csvDate_row.GetStringFieldVauleByField("activity");
        m_represent = csvDate_row.GetStringFieldVauleByField("represent");
        m_outburst = csvDate_row.GetIntFieldVauleByField("outburst");
        m_challenge = csvDate_row.GetIntFieldVauleByField("challenge");
        m_theme = csvDate_row.GetStringFieldVauleByField("theme");
        m_gtype = csvDate_row.GetStringFieldVauleByField("gtype");
        m_fun = csvDate_row.GetStringFieldVauleByField("fun");
        m_picture = csvDate_row.GetStringFieldVauleByField("picture");
        m_stability = csvDate_row.GetStringFieldVauleByField("stability");
        m_fans = csvDate_row.GetStringFieldVauleByField("fans");
        m_research = csvDate_row.GetStringFieldVauleByField("research");
        // interview, report and insane are read as plain integers. Nothing in this class checks
        // that a value is 0 or 1, so any other number in the data is kept as is.
        m_interview = csvDate_row.GetIntFieldVauleByField("interview");
        m_report = csvDate_row.GetIntFieldVauleByField("report");
        m_insane = csvDate_row.GetIntFieldVauleByField("insane");
        m_channel = csvDate_row.GetStringFieldVauleByField("channel");
        m_experience = csvDate_row.GetIntFieldVauleByField("experience");
    }
}
