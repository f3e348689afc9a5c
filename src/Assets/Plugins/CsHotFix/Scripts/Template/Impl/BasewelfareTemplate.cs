/// <summary>
/// Holds one row with an id, name, type and amount. LoadDate reads name as text and the other three
/// columns as integers.
/// </summary>
public class BasewelfareTemplate : BaseDateImp
{
    public int m_Id;
    public string m_name;
    public int m_type;
    public int m_amount;
    public void LoadDate(CsvDate_Row csvDate_row)
    {
        m_Id = csvDate_row.GetIntFieldVauleByField("id");
        m_name = csvDate_row.GetStringFieldVauleByField("name");
        m_type = csvDate_row.GetIntFieldVauleByField("type");
        m_amount = csvDate_row.GetIntFieldVauleByField("amount");
    }
}
