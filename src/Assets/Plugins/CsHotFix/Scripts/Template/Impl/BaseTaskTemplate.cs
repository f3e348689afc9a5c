/// <summary>
/// Holds one task row of twenty columns. LoadDate reads five of them as text (taskicon, role,
/// performance, targetdes and tooltip) and the other fifteen as integers. Each call overwrites
/// every field.
/// </summary>
public class BaseTaskTemplate : BaseDateImp
{
    public int m_Id;
    public int m_section;
    public int m_grade;
    public int m_type;
    public int m_theme;
    public int m_gametype;
    public int m_parameter;
    public int m_add;
    public string m_taskicon;
    public string m_role;
    public string m_performance;
    public string m_targetdes;
    public string m_tooltip;
    public int m_rewardcash;
    public int m_rewardexp;
    public int m_rewarddiamond;
    public int m_power;
    public int m_storyid;
    public int m_teachid;
    public int m_interface;

    public void LoadDate(CsvDate_Row csvDate_row)
    {
        m_Id = csvDate_row.GetIntFieldVauleByField("id");
        m_section = csvDate_row.GetIntFieldVauleByField("section");
        m_grade = csvDate_row.GetIntFieldVauleByField("grade");
        m_type = csvDate_row.GetIntFieldVauleByField("type");
        m_theme = csvDate_row.GetIntFieldVauleByField("theme");
        m_gametype = csvDate_row.GetIntFieldVauleByField("gametype");
        m_parameter = csvDate_row.GetIntFieldVauleByField("parameter");
        m_add = csvDate_row.GetIntFieldVauleByField("add");
        // These five text columns are stored unparsed. Whatever format they use is left to the
        // code that reads them.
        m_taskicon = csvDate_row.GetStringFieldVauleByField("taskicon");
        m_role = csvDate_row.GetStringFieldVauleByField("role");
        m_performance = csvDate_row.GetStringFieldVauleByField("performance");
        m_targetdes = csvDate_row.GetStringFieldVauleByField("targetdes");
        m_tooltip = csvDate_row.GetStringFieldVauleByField("tooltip");
        m_rewardcash = csvDate_row.GetIntFieldVauleByField("rewardcash");
        m_rewardexp = csvDate_row.GetIntFieldVauleByField("rewardexp");
        m_rewarddiamond = csvDate_row.GetIntFieldVauleByField("rewarddiamond");
        m_power = csvDate_row.GetIntFieldVauleByField("power");
        // storyid and teachid are stored as plain ints. Nothing here checks them against any other
        // table, so a value with no matching row still loads.
        m_storyid = csvDate_row.GetIntFieldVauleByField("storyid");
        m_teachid = csvDate_row.GetIntFieldVauleByField("teachid");
        m_interface = csvDate_row.GetIntFieldVauleByField("interface");
    }
}
