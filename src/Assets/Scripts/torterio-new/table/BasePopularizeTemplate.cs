/// <summary>
/// Holds one row of a CSV table mapping an integer lv to an integer popularize value, copied in by
/// LoadDate.
/// </summary>
public class BasePopularizeTemplate : BaseDateImp
{
    public int m_lv;
    public int m_popularize;


    public BasePopularizeTemplate()
    {
    }


    public void LoadDate(CsvDate_Row csvDate_row)
    {
        m_lv = csvDate_row.GetIntFieldVauleByField("lv");
        m_popularize = csvDate_row.GetIntFieldVauleByField("popularize");
    }
}
