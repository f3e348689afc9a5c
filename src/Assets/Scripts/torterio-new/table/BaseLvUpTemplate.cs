/*
 * Holds one row of a CSV table of five integer columns keyed by lv, which LoadDate copies in by
 * name.
 */
using UnityEngine;

public class BaseLvUpTemplate : BaseDateImp {
    public int m_lv;
    public int m_exp;
    public int m_gold;
    public int m_diamond;
    public int m_energy;

    public BaseLvUpTemplate()
    {
    }

    /// <summary>
    /// Keys are the field names without m_: lv, exp, gold, diamond and energy.
    /// </summary>
    public void LoadDate(CsvDate_Row csvDate_row)
    {
        m_lv = csvDate_row.GetIntFieldVauleByField("lv");
        m_exp = csvDate_row.GetIntFieldVauleByField("exp");
        m_gold = csvDate_row.GetIntFieldVauleByField("gold");
        m_diamond = csvDate_row.GetIntFieldVauleByField("diamond");
        m_energy = csvDate_row.GetIntFieldVauleByField("energy");
    }
}
