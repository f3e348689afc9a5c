/// <summary>
/// Holds one row of the table. LoadDate reads name as text and id, type, unlock, openlv, task,
/// costcash and costdiamond as integers, by header name.
/// </summary>
public class BaseTypeexpandTemplate : BaseDateImp
{
    public int m_Id;
    public int m_type;
    public string m_name;
    public int m_unlock;
    public int m_openlv;
    public int m_task;
    public int m_costcash;
    public int m_portion;
    public int m_costdiamond;
    public void LoadDate(CsvDate_Row csvDate_row)
    {
        m_Id = csvDate_row.GetIntFieldVauleByField("id");
        m_type = csvDate_row.GetIntFieldVauleByField("type");
        m_name = csvDate_row.GetStringFieldVauleByField("name");
        m_unlock = csvDate_row.GetIntFieldVauleByField("unlock");
        m_openlv = csvDate_row.GetIntFieldVauleByField("openlv");
        m_task = csvDate_row.GetIntFieldVauleByField("task");
        m_costcash = csvDate_row.GetIntFieldVauleByField("costcash");
        m_costdiamond = csvDate_row.GetIntFieldVauleByField("costdiamond");
    }
}
