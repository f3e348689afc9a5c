/// <summary>
/// Holds one row of a CSV table of five integer columns, which LoadDate copies into the fields of
/// the same name.
/// </summary>
public class BaseActrewardTemplate : BaseDateImp
{
    public int m_Id;
    public int m_value;
    public int m_money;
    public int m_research;
    public int m_diamond;


    public BaseActrewardTemplate()
    {
    }

    /// <summary>
    /// Each key is the field name without its m_ prefix.
    /// </summary>
    public void LoadDate(CsvDate_Row csvDate_row)
    {
        m_Id = csvDate_row.GetIntFieldVauleByField("id");
        m_value = csvDate_row.GetIntFieldVauleByField("value");
        m_money = csvDate_row.GetIntFieldVauleByField("money");
        m_research = csvDate_row.GetIntFieldVauleByField("research");
        m_diamond = csvDate_row.GetIntFieldVauleByField("diamond");
    }
}
