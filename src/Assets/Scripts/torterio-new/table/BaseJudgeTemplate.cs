/// <summary>
/// Holds one row of a CSV table of four integer columns keyed by lv. LoadDate fills m_fun from the
/// column "joy", while the other fields match their keys.
/// </summary>
public class BaseJudgeTemplate : BaseDateImp
{
    public int m_lv;
    public int m_fun;
    public int m_art;
    public int m_technology;

    public BaseJudgeTemplate()
    {
    }

    public void LoadDate(CsvDate_Row csvDate_row)
    {
        m_lv = csvDate_row.GetIntFieldVauleByField("lv");
        m_fun = csvDate_row.GetIntFieldVauleByField("joy");
        m_art = csvDate_row.GetIntFieldVauleByField("art");
        m_technology = csvDate_row.GetIntFieldVauleByField("technology");
    }
}
