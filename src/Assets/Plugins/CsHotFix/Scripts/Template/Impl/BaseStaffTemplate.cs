/// <summary>
/// Holds one row of the staff table. LoadDate copies thirty-six CSV columns into the matching
/// public fields by header name, numbers through the integer getter and the rest as raw text.
/// Nothing here checks ranges or parses the text fields, and each call overwrites all thirty-six
/// fields.
/// </summary>
public class BaseStaffTemplate : BaseDateImp
{
    public int m_Id; 
    public string m_name; ///员工名称
    public string m_title;
    public string m_model;
    public string m_head;
    public int m_source;
    public int m_grade;
    public string m_character;
    public int m_master;
    public int m_type;
    public int m_Initialexp;
    public int m_lvone;
    public int m_lvtwo;
    public int m_lvthree; ///升阶
    public int m_charm; ///魅力属性
    public int m_temp; ///性情属性
    public int m_wisdom; ///智慧属性
    public int m_story; ///游戏故事属性
    public int m_math; ///游戏数值属性
    public int m_system; ///游戏系统属性
    public int m_role; ///角色表现属性
    public int m_action; ///操作体验属性
    public int m_effect; ///游戏特效属性
    public int m_stabi; ///稳定度属性
    public int m_effic; ///高效率属性
    public int m_engine; ///引擎属性
    public int m_media; ///多媒体属性
    public int m_activity; ///活动支持属性
    public int m_represent; ///业绩表现属性
    public string m_talk; ///对话语言
    public string m_intro; ///自我说明
    public string m_phrase;
    public string m_skillnum;
    public int m_resourcetype;
    public int m_price;
    public string m_addprice;

    public void LoadDate(CsvDate_Row csvDate_row)
    {
        m_Id = csvDate_row.GetIntFieldVauleByField("id");
        m_name = csvDate_row.GetStringFieldVauleByField("name");
        m_title = csvDate_row.GetStringFieldVauleByField("title");
        m_model = csvDate_row.GetStringFieldVauleByField("model");
        m_head = csvDate_row.GetStringFieldVauleByField("head");
        m_source = csvDate_row.GetIntFieldVauleByField("source");
        m_grade = csvDate_row.GetIntFieldVauleByField("grade");
        m_character = csvDate_row.GetStringFieldVauleByField("character");
        m_master = csvDate_row.GetIntFieldVauleByField("master");
        m_type = csvDate_row.GetIntFieldVauleByField("type");
        // The header read is lowercase initialexp while the field is m_Initialexp. Only the lookup
        // string has to match the CSV header; the field's spelling plays no part in loading.
        m_Initialexp = csvDate_row.GetIntFieldVauleByField("initialexp");
        m_lvone = csvDate_row.GetIntFieldVauleByField("lvone");
        m_lvtwo = csvDate_row.GetIntFieldVauleByField("lvtwo");
        m_lvthree = csvDate_row.GetIntFieldVauleByField("lvthree");
        m_charm = csvDate_row.GetIntFieldVauleByField("charm");
        m_temp = csvDate_row.GetIntFieldVauleByField("temp");
        m_wisdom = csvDate_row.GetIntFieldVauleByField("wisdom");
        // story through represent share header names with columns that BaseSkillTemplate reads as
        // strings. Here each is read through the integer getter instead.
        m_story = csvDate_row.GetIntFieldVauleByField("story");
        m_math = csvDate_row.GetIntFieldVauleByField("math");
        m_system = csvDate_row.GetIntFieldVauleByField("system");
        m_role = csvDate_row.GetIntFieldVauleByField("role");
        m_action = csvDate_row.GetIntFieldVauleByField("action");
        m_effect = csvDate_row.GetIntFieldVauleByField("effect");
        // stabi and effic are read under these short headers. The skill table reads stabilization
        // and efficiency, so the two tables do not share these header names.
        m_stabi = csvDate_row.GetIntFieldVauleByField("stabi");
        m_effic = csvDate_row.GetIntFieldVauleByField("effic");
        m_engine = csvDate_row.GetIntFieldVauleByField("engine");
        m_media = csvDate_row.GetIntFieldVauleByField("media");
        m_activity = csvDate_row.GetIntFieldVauleByField("activity");
        m_represent = csvDate_row.GetIntFieldVauleByField("represent");
        m_talk = csvDate_row.GetStringFieldVauleByField("talk");
        m_intro = csvDate_row.GetStringFieldVauleByField("intro");
        m_phrase = csvDate_row.GetStringFieldVauleByField("phrase");
        // skillnum and addprice are read as text, not integers, and are left unparsed here. Any
        // numbers inside them have to be split or converted by the code that uses m_skillnum and
        // m_addprice.
        m_skillnum = csvDate_row.GetStringFieldVauleByField("skillnum");
        m_resourcetype = csvDate_row.GetIntFieldVauleByField("resourcetype");
        m_price = csvDate_row.GetIntFieldVauleByField("price");
        m_addprice = csvDate_row.GetStringFieldVauleByField("addprice");
    }
}
