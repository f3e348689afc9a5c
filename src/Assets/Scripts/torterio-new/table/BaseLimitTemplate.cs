/// <summary>
/// Holds one row of a CSV table: integer id and rmb, copied in by LoadDate.
/// </summary>
public class BaseLimitTemplate : BaseDateImp
{
    public int m_Id;
    public int m_rmb;

    public BaseLimitTemplate()
    {
    }

    public void LoadDate(CsvDate_Row csvDate_row)
    {
        m_Id = csvDate_row.GetIntFieldVauleByField("id");
        m_rmb = csvDate_row.GetIntFieldVauleByField("rmb");
    }
}
