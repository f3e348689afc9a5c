/// <summary>
/// Holds one line of story data. LoadDate reads id, storyid, step and side as integers and name,
/// resource and talk as text. Each row stands alone; nothing here groups rows by storyid or orders
/// them by step.
/// </summary>
public class BaseStoryTemplate : BaseDateImp
{
    public int m_Id; 
    public int m_storyid; 
    public int m_step; 
    public string m_name; 
    public string m_resource; 
    public int m_side; 
    public string m_talk; 

    public void LoadDate(CsvDate_Row csvDate_row)
    {
        m_Id = csvDate_row.GetIntFieldVauleByField("id");
        m_storyid = csvDate_row.GetIntFieldVauleByField("storyid");
        m_step = csvDate_row.GetIntFieldVauleByField("step");
        m_name = csvDate_row.GetStringFieldVauleByField("name");
        m_resource = csvDate_row.GetStringFieldVauleByField("resource");
        m_side = csvDate_row.GetIntFieldVauleByField("side");
        m_talk = csvDate_row.GetStringFieldVauleByField("talk");
    }
}
