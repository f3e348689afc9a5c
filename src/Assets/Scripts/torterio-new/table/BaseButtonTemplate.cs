/// <summary>
/// Holds one row of a CSV table of three integer columns (id, taskid, cueid), which LoadDate copies
/// in by name.
/// </summary>
public class BaseButtonTemplate : BaseDateImp
{
    public int m_Id;
    public int m_taskid;
    public int m_cueid;


    public BaseButtonTemplate()
    {
    }


    public void LoadDate(CsvDate_Row csvDate_row)
    {
        m_Id = csvDate_row.GetIntFieldVauleByField("id");
        m_taskid = csvDate_row.GetIntFieldVauleByField("taskid");
        m_cueid = csvDate_row.GetIntFieldVauleByField("cueid");
    }
}
