/// <summary>
/// Holds one talk row. LoadDate reads id and scene as integers and ask and answer as raw text.
/// </summary>
public class BaseTalkTemplate : BaseDateImp
{
    public int m_Id; 
    public int m_scene;
    public string m_ask;
    public string m_answer;

    public void LoadDate(CsvDate_Row csvDate_row)
    {
        m_Id = csvDate_row.GetIntFieldVauleByField("id");
        m_scene = csvDate_row.GetIntFieldVauleByField("scene");
        m_ask = csvDate_row.GetStringFieldVauleByField("ask");
        m_answer = csvDate_row.GetStringFieldVauleByField("answer");
    }
}
