/// <summary>
/// Holds one row with an integer id and three text descriptions. LoadDate reads description,
/// pri_description and vip_description as raw strings.
/// </summary>
public class BaseVipTemplate : BaseDateImp
{
    public int m_Id;
    public string m_description;
    public string m_pri_description;
    public string m_vip_description;

    public void LoadDate(CsvDate_Row csvDate_row)
    {
        m_Id = csvDate_row.GetIntFieldVauleByField("id");
        m_description = csvDate_row.GetStringFieldVauleByField("description");
        m_pri_description = csvDate_row.GetStringFieldVauleByField("pri_description");
        m_vip_description = csvDate_row.GetStringFieldVauleByField("vip_description");
    }
}
