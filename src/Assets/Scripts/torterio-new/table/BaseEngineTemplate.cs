/// <summary>
/// Holds one row of a CSV data table: name and icon as text and six integer columns, filled by
/// LoadDate by column name.
/// </summary>
public class BaseEngineTemplate : BaseDateImp
{
    public int m_Id;
    public string m_name;
    public int m_lv;
    public string m_icon;
    public int m_condition;
    public int m_score;
    public int m_coin;
    public int m_diamon;

    public BaseEngineTemplate()
    {
    }

    /// <summary>
    /// Keys follow the table spelling exactly. m_diamon reads "diamon", not "diamond" as other
    /// tables do.
    /// </summary>
    public void LoadDate(CsvDate_Row csvDate_row)
    {
        m_Id = csvDate_row.GetIntFieldVauleByField("id");
        m_name = csvDate_row.GetStringFieldVauleByField("name");
        m_lv = csvDate_row.GetIntFieldVauleByField("lv");
        m_icon = csvDate_row.GetStringFieldVauleByField("icon");
        m_condition = csvDate_row.GetIntFieldVauleByField("condition");
        m_score = csvDate_row.GetIntFieldVauleByField("score");
        m_coin = csvDate_row.GetIntFieldVauleByField("coin");
        m_diamon = csvDate_row.GetIntFieldVauleByField("diamon");
    }
}
