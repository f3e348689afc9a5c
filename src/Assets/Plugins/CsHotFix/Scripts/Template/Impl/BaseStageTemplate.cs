/// <summary>
/// Holds one stage row with no id field of its own. LoadDate reads area and pvp as integers, and
/// the seven type columns plus stage and place as raw text.
/// </summary>
public class BaseStageTemplate : BaseDateImp 
{
    public int m_area;
    public string m_type1;
    public string m_type2;
    public string m_type3;
    public string m_type4;
    public string m_type5;
    public string m_type6;
    public string m_type7;
    public string m_stage;
    public string m_place;
    public int m_pvpId;

    public void LoadDate(CsvDate_Row csvDate_row)
    {
        m_area = csvDate_row.GetIntFieldVauleByField("area");
        m_type1 = csvDate_row.GetStringFieldVauleByField("type1");
        m_type2 = csvDate_row.GetStringFieldVauleByField("type2");
        m_type3 = csvDate_row.GetStringFieldVauleByField("type3");
        m_type4 = csvDate_row.GetStringFieldVauleByField("type4");
        m_type5 = csvDate_row.GetStringFieldVauleByField("type5");
        m_type6 = csvDate_row.GetStringFieldVauleByField("type6");
        m_type7 = csvDate_row.GetStringFieldVauleByField("type7");
        m_stage = csvDate_row.GetStringFieldVauleByField("stage");
        m_place = csvDate_row.GetStringFieldVauleByField("place");
        // The header is pvp, not pvpId. Only the field name carries the Id suffix, so the data
        // column must be named pvp.
        m_pvpId = csvDate_row.GetIntFieldVauleByField("pvp");
    }
}
