/// <summary>
/// Holds one row of a CSV table of three integer columns (id, cash, diamond), which LoadDate copies
/// in by name.
/// </summary>
public class BaseDailyrankTemplate : BaseDateImp
{
    public int m_Id;
    public int m_cash;
    public int m_diamond;

    public BaseDailyrankTemplate()
    {
    }

    public void LoadDate(CsvDate_Row csvDate_row)
    {
        m_Id = csvDate_row.GetIntFieldVauleByField("id");
        m_cash = csvDate_row.GetIntFieldVauleByField("cash");
        m_diamond = csvDate_row.GetIntFieldVauleByField("diamond");
    }
}
