/*
 * Holds one row of a CSV data table with nineteen mixed int and text columns, which LoadDate
 * copies into public fields by column name.
 */
using System;


public class BaseIncidentTemplate : BaseDateImp
{
    public int m_Id;
    public String m_name;
    public int m_type;
    public int m_judgetime;
    public int m_showtime;
    public int m_condition;
    public int m_parameter1;
    public int m_probability;
    public int m_influence;
    /// <summary>
    /// Text, unlike parameter1 which is an int, so its contents are not converted on load.
    /// </summary>
    public String m_parameter2;
    public String m_parametertype;
    public int m_operation;
    public String m_cost;
    public int m_once;
    public String m_resource;
    public String m_icon;
    public String m_description;
    public String m_music;
    public int m_banner;

    public BaseIncidentTemplate()
    {
    }


    /// <summary>
    /// Each key is the field name without m_ in lowercase. name, parameter2, parametertype, cost,
    /// resource, icon, description and music are read as text, and the rest as ints. A column added
    /// to the table needs both a field and a line here before it is visible to callers.
    /// </summary>
    public void LoadDate(CsvDate_Row csvDate_row)
    {
        m_Id = csvDate_row.GetIntFieldVauleByField("id");
        m_name = csvDate_row.GetStringFieldVauleByField("name");
        m_type = csvDate_row.GetIntFieldVauleByField("type");
        m_judgetime = csvDate_row.GetIntFieldVauleByField("judgetime");
        m_showtime = csvDate_row.GetIntFieldVauleByField("showtime");
        m_condition = csvDate_row.GetIntFieldVauleByField("condition");
        m_parameter1 = csvDate_row.GetIntFieldVauleByField("parameter1");
        m_probability = csvDate_row.GetIntFieldVauleByField("probability");
        m_influence = csvDate_row.GetIntFieldVauleByField("influence");
        m_parameter2 = csvDate_row.GetStringFieldVauleByField("parameter2");
        m_parametertype = csvDate_row.GetStringFieldVauleByField("parametertype");
        m_operation = csvDate_row.GetIntFieldVauleByField("operation");
        m_cost = csvDate_row.GetStringFieldVauleByField("cost");
        m_once = csvDate_row.GetIntFieldVauleByField("once");
        m_resource = csvDate_row.GetStringFieldVauleByField("resource");
        m_icon = csvDate_row.GetStringFieldVauleByField("icon");
        m_description = csvDate_row.GetStringFieldVauleByField("description");
        m_music = csvDate_row.GetStringFieldVauleByField("music");
        m_banner= csvDate_row.GetIntFieldVauleByField("banner");
    }
}
