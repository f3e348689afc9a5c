/*
 * Holds one row of a CSV table: an integer id and type plus a description string, copied in by
 * LoadDate by column name.
 */
using System;

public class BaseAwardTemplate : BaseDateImp
{
    public int m_Id;
    public int m_type;
    public String m_description;


    public BaseAwardTemplate()
    {
    }


    public void LoadDate(CsvDate_Row csvDate_row)
    {
        m_Id = csvDate_row.GetIntFieldVauleByField("id");
        m_type = csvDate_row.GetIntFieldVauleByField("type");
        m_description = csvDate_row.GetStringFieldVauleByField("description");
    }
}
