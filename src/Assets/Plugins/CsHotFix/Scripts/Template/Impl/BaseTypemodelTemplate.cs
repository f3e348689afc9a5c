/// <summary>
/// Holds one CSV row of id, name and model. LoadDate reads id as an integer and the other two as
/// text.
/// </summary>
public class BaseTypemodelTemplate : BaseDateImp
{
    public int m_Id;
    public string m_name;
    public string m_model;
    public void LoadDate(CsvDate_Row csvDate_row)
    {
        m_Id = csvDate_row.GetIntFieldVauleByField("id");
        m_name = csvDate_row.GetStringFieldVauleByField("name");
        m_model = csvDate_row.GetStringFieldVauleByField("model");
    }
}
