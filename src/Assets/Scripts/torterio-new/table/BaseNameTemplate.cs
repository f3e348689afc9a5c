/*
 * Holds one row of a CSV table: an integer id and name and add text, copied in by LoadDate.
 */
using System;


public class BaseNameTemplate : BaseDateImp
{
    public int m_Id;
    public String m_name;
    public String m_add;
    public BaseNameTemplate()
    {
    }

    public void LoadDate(CsvDate_Row csvDate_row)
    {
        m_Id = csvDate_row.GetIntFieldVauleByField("id");
        m_name = csvDate_row.GetStringFieldVauleByField("name");
        m_add = csvDate_row.GetStringFieldVauleByField("add");
    }
}
