/// <summary>
/// Holds one suit row. LoadDate reads id, type, lv, probability, influence and attributechange as
/// integers, and the remaining five columns as raw text.
/// </summary>
public class BaseSuitTemplate : BaseDateImp
{
    public int m_Id; 
    public int m_type;
    public int m_lv;
    public int m_probability;
    public int m_influence;
    public string m_parameter;
    public string m_cost;
    public string m_music;
    public int m_attributechange;
    public string m_des;
    public string m_nextdes;

    public void LoadDate(CsvDate_Row csvDate_row)
    {
        m_Id = csvDate_row.GetIntFieldVauleByField("id");
        m_type = csvDate_row.GetIntFieldVauleByField("type");
        m_lv = csvDate_row.GetIntFieldVauleByField("lv");
        m_probability = csvDate_row.GetIntFieldVauleByField("probability");
        m_influence = csvDate_row.GetIntFieldVauleByField("influence");
        // parameter and cost are kept as raw strings. Any list format inside them is not parsed in
        // this class.
        m_parameter = csvDate_row.GetStringFieldVauleByField("parameter");
        m_cost = csvDate_row.GetStringFieldVauleByField("cost");
        m_music = csvDate_row.GetStringFieldVauleByField("music");
        m_attributechange = csvDate_row.GetIntFieldVauleByField("attributechange");
        m_des = csvDate_row.GetStringFieldVauleByField("des");
        m_nextdes = csvDate_row.GetStringFieldVauleByField("nextdes");
    }
}
