/// <summary>
/// Holds one row of a CSV table of five integer columns, which LoadDate copies into the fields of
/// the same name.
/// </summary>
public class BasePlaceTemplate : BaseDateImp
{
    public int m_Id;
    public int m_post;
    public int m_lv;
    public int m_cost;
    public int m_camera;

    public BasePlaceTemplate()
    {
    }

    /// <summary>
    /// Keys are id, post, lv, cost and camera, all read through the int getter.
    /// </summary>
    public void LoadDate(CsvDate_Row csvDate_row)
    {
        m_Id = csvDate_row.GetIntFieldVauleByField("id");
        m_post = csvDate_row.GetIntFieldVauleByField("post");
        m_lv = csvDate_row.GetIntFieldVauleByField("lv");
        m_cost = csvDate_row.GetIntFieldVauleByField("cost");
        m_camera = csvDate_row.GetIntFieldVauleByField("camera");
    }
}
