/*
 * Holds one row of a CSV data table in public fields, which LoadDate fills from a CsvDate_Row by
 * column name.
 */
using System;

public class BaseActTaskTemplate : BaseDateImp
{
    public int m_Id;
    public int m_level;
    public String m_description;
    public int m_type;
    public int m_value;
    public int m_money;
    public String m_item;
    public int m_energy;
    public int m_maxvalue;
    public int m_cumulative;


    public BaseActTaskTemplate()
    {
    }


    /// <summary>
    /// m_description and m_item are read as text and every other column through the int getter. The
    /// keys must match the table header spelling exactly.
    /// </summary>
    public void LoadDate(CsvDate_Row csvDate_row)
    {
        m_Id = csvDate_row.GetIntFieldVauleByField("id");
        m_level = csvDate_row.GetIntFieldVauleByField("level");
        m_description = csvDate_row.GetStringFieldVauleByField("description");
        m_type = csvDate_row.GetIntFieldVauleByField("type");
        m_value = csvDate_row.GetIntFieldVauleByField("value");
        m_money = csvDate_row.GetIntFieldVauleByField("money");
        m_item = csvDate_row.GetStringFieldVauleByField("item");
        m_energy = csvDate_row.GetIntFieldVauleByField("energy");
        m_maxvalue = csvDate_row.GetIntFieldVauleByField("maxvalue");
        m_cumulative = csvDate_row.GetIntFieldVauleByField("cumulative");
    }
}
