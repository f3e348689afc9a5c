/// <summary>
/// Holds one row of a CSV table. LoadDate copies seven named columns into the public fields: name
/// and icon as text, the other five as integers. Each call overwrites whatever an earlier call
/// stored.
/// </summary>
public class BaseRefineTemplate : BaseDateImp
{
    public int m_Id;
    public string m_name;
    public int m_relv;
    public string m_icon;
    public int m_color;
    public int m_type;
    public int m_suit;

    public void LoadDate(CsvDate_Row csvDate_row)
    {
        m_Id = csvDate_row.GetIntFieldVauleByField("id");
        m_name = csvDate_row.GetStringFieldVauleByField("name");
        m_relv = csvDate_row.GetIntFieldVauleByField("relv");
        m_icon = csvDate_row.GetStringFieldVauleByField("icon");
        m_color = csvDate_row.GetIntFieldVauleByField("color");
        m_type = csvDate_row.GetIntFieldVauleByField("type");
        m_suit = csvDate_row.GetIntFieldVauleByField("suit");
    }
}
