/// <summary>
/// Holds one staff level row. LoadDate reads the id and exp columns as integers.
/// </summary>
public class BaseStaffLvTemplate : BaseDateImp
{
    public int m_Id; 
    public int m_exp;
    
    public void LoadDate(CsvDate_Row csvDate_row)
    {
        m_Id = csvDate_row.GetIntFieldVauleByField("id");
        m_exp = csvDate_row.GetIntFieldVauleByField("exp");
    }
}
