/*
 * Holds one row of a CSV table: an integer id and five text columns, copied in by LoadDate by
 * column name.
 */
using System;


public class BaseGiftTemplate : BaseDateImp
{
    public int m_Id;
    public String m_front;
    public String m_name;
    public String m_resource;
    public String m_staff;
    public String m_item;
    public BaseGiftTemplate()
    {
    }


    /// <summary>
    /// Only id goes through the int getter. front, name, resource, staff and item stay as unparsed
    /// strings.
    /// </summary>
    public void LoadDate(CsvDate_Row csvDate_row)
    {
        m_Id = csvDate_row.GetIntFieldVauleByField("id");
        m_front = csvDate_row.GetStringFieldVauleByField("front");
        m_name = csvDate_row.GetStringFieldVauleByField("name");
        m_resource = csvDate_row.GetStringFieldVauleByField("resource");
        m_staff = csvDate_row.GetStringFieldVauleByField("staff");
        m_item = csvDate_row.GetStringFieldVauleByField("item");
    }
}
