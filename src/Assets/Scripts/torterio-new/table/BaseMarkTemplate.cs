/*
 * Holds one row of a CSV data table: seven integer columns plus icon and description text, which
 * LoadDate copies into fields by column name.
 */
using System;

public class BaseMarkTemplate : BaseDateImp
{
    public int m_Id;
    public int m_grid;
    public int m_level;
    public int m_type;
    public int m_amount;
    public String m_icon;
    public int m_chance;
    public int m_rechance;
    public String m_description;

    public BaseMarkTemplate()
    {
    }


    /// <summary>
    /// Each key is the field name without m_. Only icon and description use the string getter; the
    /// rest go through the int getter.
    /// </summary>
    public void LoadDate(CsvDate_Row csvDate_row)
    {
        m_Id = csvDate_row.GetIntFieldVauleByField("id");
        m_grid = csvDate_row.GetIntFieldVauleByField("grid");
        m_level = csvDate_row.GetIntFieldVauleByField("level");
        m_type = csvDate_row.GetIntFieldVauleByField("type");
        m_amount = csvDate_row.GetIntFieldVauleByField("amount");
        m_icon = csvDate_row.GetStringFieldVauleByField("icon");
        m_chance = csvDate_row.GetIntFieldVauleByField("chance");
        m_rechance = csvDate_row.GetIntFieldVauleByField("rechance");
        m_description = csvDate_row.GetStringFieldVauleByField("description");
    }
}
