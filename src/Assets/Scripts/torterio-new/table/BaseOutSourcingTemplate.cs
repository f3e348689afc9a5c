/*
 * Holds one row of a CSV data table: company, description, resource and parameter as text, and id,
 * cash, diamond and power as ints. LoadDate copies them in by column name.
 */
using System;

public class BaseOutSourcingTemplate : BaseDateImp
{
    public int m_Id;
    public String m_company;
    public String m_description;
    public String m_resource;
    public String m_parameter;
    public int m_cash;
    public int m_diamond;
    public int m_power;


    public BaseOutSourcingTemplate()
    {
    }

    /// <summary>
    /// Keys are the lowercase field names without m_. parameter stays unparsed text for callers to
    /// interpret.
    /// </summary>
    public void LoadDate(CsvDate_Row csvDate_row)
    {
        m_Id = csvDate_row.GetIntFieldVauleByField("id");
        m_company = csvDate_row.GetStringFieldVauleByField("company");
        m_description = csvDate_row.GetStringFieldVauleByField("description");
        m_resource = csvDate_row.GetStringFieldVauleByField("resource");
        m_parameter = csvDate_row.GetStringFieldVauleByField("parameter");
        m_cash = csvDate_row.GetIntFieldVauleByField("cash");
        m_diamond = csvDate_row.GetIntFieldVauleByField("diamond");
        m_power = csvDate_row.GetIntFieldVauleByField("power");
    }
}
