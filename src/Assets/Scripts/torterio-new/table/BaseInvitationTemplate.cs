/*
 * Holds one row of a CSV table: an integer id, type, money and diamond plus two text columns,
 * copied in by LoadDate.
 */
using System;

public class BaseInvitationTemplate : BaseDateImp
{
    public int m_Id;
    public int m_type;
    public String m_value;
    public String m_descprition;
    public int m_money;
    public int m_diamond;

    public BaseInvitationTemplate()
    {
    }

    /// <summary>
    /// m_descprition is filled from the column "description", so the field spelling must not be
    /// used as the key.
    /// </summary>
    public void LoadDate(CsvDate_Row csvDate_row)
    {
        m_Id = csvDate_row.GetIntFieldVauleByField("id");
        m_type = csvDate_row.GetIntFieldVauleByField("type");
        m_value = csvDate_row.GetStringFieldVauleByField("value");
        m_descprition = csvDate_row.GetStringFieldVauleByField("description");
        m_money = csvDate_row.GetIntFieldVauleByField("money");
        m_diamond = csvDate_row.GetIntFieldVauleByField("diamond");
    }
}
