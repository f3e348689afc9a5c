/// <summary>
/// Holds one reward row. LoadDate reads seventeen columns by header name, all as integers except
/// item, and each call overwrites every field, so one instance can be refilled from another row.
/// </summary>
public class BaseRewardTemplate : BaseDateImp
{
    public int m_Id;
    public int m_type;
    public int m_subid;
    public int m_getcondition;
    public int m_physical;
    public int m_money;
    public int m_diamond;
    public int m_experience;
    public int m_fans;
    public int m_staff;
    public string m_item;
    public int m_physicallimit;
    public int m_discount;
    public int m_channelsale;
    public int m_bossskill;
    public int m_earnings;
    public int m_speed;

    /// <summary>
    /// Each call looks a column up by its literal header string, not by the field's name. Renaming
    /// a field does not change loading, but each literal has to stay in step with the header as
    /// spelled in the data.
    /// </summary>
    public void LoadDate(CsvDate_Row csvDate_row)
    {
        m_Id = csvDate_row.GetIntFieldVauleByField("id");
        m_type = csvDate_row.GetIntFieldVauleByField("type");
        m_subid = csvDate_row.GetIntFieldVauleByField("subid");
        m_getcondition = csvDate_row.GetIntFieldVauleByField("getcondition");
        m_physical = csvDate_row.GetIntFieldVauleByField("physical");
        m_money = csvDate_row.GetIntFieldVauleByField("money");
        m_diamond = csvDate_row.GetIntFieldVauleByField("diamond");
        m_experience = csvDate_row.GetIntFieldVauleByField("experience");
        m_fans = csvDate_row.GetIntFieldVauleByField("fans");
        m_staff = csvDate_row.GetIntFieldVauleByField("staff");
        // item is the one column read as text. It is stored raw and not split or converted in this
        // class, so any structure inside it is left to whoever reads m_item.
        m_item = csvDate_row.GetStringFieldVauleByField("item");
        m_physicallimit = csvDate_row.GetIntFieldVauleByField("physicallimit");
        m_discount = csvDate_row.GetIntFieldVauleByField("discount");
        m_channelsale = csvDate_row.GetIntFieldVauleByField("channelsale");
        m_bossskill = csvDate_row.GetIntFieldVauleByField("bossskill");
        m_earnings = csvDate_row.GetIntFieldVauleByField("earnings");
        m_speed = csvDate_row.GetIntFieldVauleByField("speed");
    }
}
