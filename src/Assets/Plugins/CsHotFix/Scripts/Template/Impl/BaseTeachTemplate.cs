/// <summary>
/// Holds one step of teach data. LoadDate fills nineteen fields: integers for ids, step, type and
/// flags, one float for delay, and raw text for object names, dialogue, effect and position. Each
/// call overwrites every field.
/// </summary>
public class BaseTeachTemplate : BaseDateImp
{
    public int m_Id;
    public int m_teachid;
    public int m_step;
    public int m_type;
    public int m_opportunity;
    public string m_dialogue;
    public int m_talkMove;
    public int m_shutup;
    public int m_arrd;
    public string m_arrw;
    public string m_ShowObj;
    public string m_click;
    public string m_way;
    public string m_sendObj;
    public string m_closeObj;
    public float m_delay;
    public int m_parameter;
    public string m_effect;
    public string m_position;

    public void LoadDate(CsvDate_Row csvDate_row)
    {
        m_Id = csvDate_row.GetIntFieldVauleByField("id");
        m_teachid = csvDate_row.GetIntFieldVauleByField("teachid");
        m_step = csvDate_row.GetIntFieldVauleByField("step");
        m_type = csvDate_row.GetIntFieldVauleByField("type");
        m_opportunity = csvDate_row.GetIntFieldVauleByField("opportunity");
        m_dialogue = csvDate_row.GetStringFieldVauleByField("dialogue");
        m_talkMove = csvDate_row.GetIntFieldVauleByField("talkMove");
        m_shutup = csvDate_row.GetIntFieldVauleByField("shutup");
        m_arrd = csvDate_row.GetIntFieldVauleByField("arrd");
        m_arrw = csvDate_row.GetStringFieldVauleByField("arrw");
        // The headers ShowObj, sendObj and closeObj are mixed case, unlike most headers in these
        // tables. Each literal has to stay in step with how the header is spelled in the data.
        m_ShowObj = csvDate_row.GetStringFieldVauleByField("ShowObj");
        m_click = csvDate_row.GetStringFieldVauleByField("click");
        m_way = csvDate_row.GetStringFieldVauleByField("way");
        m_sendObj = csvDate_row.GetStringFieldVauleByField("sendObj");
        m_closeObj = csvDate_row.GetStringFieldVauleByField("closeObj");
        // delay is the only column read through the float getter, so m_delay can hold a fraction
        // such as 0.5. Every other numeric field here is an int.
        m_delay = csvDate_row.GetFloatFieldVauleByField("delay");
        m_parameter = csvDate_row.GetIntFieldVauleByField("parameter");
        m_effect = csvDate_row.GetStringFieldVauleByField("effect");
        m_position = csvDate_row.GetStringFieldVauleByField("position");
    }
}
