/// <summary>
/// Holds one row of four columns. LoadDate reads id as an integer and name, description1 and
/// description2 as raw text.
/// </summary>
public class BaseShareTemplate : BaseDateImp
{
    public int m_id;
    public string m_name;
    public string m_description1;
    public string m_description2;

    public void LoadDate(CsvDate_Row csvDate_row)
    {
        m_id = csvDate_row.GetIntFieldVauleByField("id");
        m_name = csvDate_row.GetStringFieldVauleByField("name");
        m_description1 = csvDate_row.GetStringFieldVauleByField("description1");
        m_description2 = csvDate_row.GetStringFieldVauleByField("description2");
    }
}
