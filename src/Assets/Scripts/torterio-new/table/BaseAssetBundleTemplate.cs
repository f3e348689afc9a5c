/// <summary>
/// Holds one row of a CSV table: name and shader are read as text and num as an int by LoadDate,
/// matched by column name.
/// </summary>
public class BaseAssetBundleTemplate : BaseDateImp
{
    public string m_name;
    public string m_shader;
    public int m_num;

    public BaseAssetBundleTemplate()
    {

    }

    public void LoadDate(CsvDate_Row csvDate_row)
    {
        m_name = csvDate_row.GetStringFieldVauleByField("name");
        m_shader = csvDate_row.GetStringFieldVauleByField("shader");
        m_num = csvDate_row.GetIntFieldVauleByField("num");
    }
}
