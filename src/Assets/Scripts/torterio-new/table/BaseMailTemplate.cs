/*
 * Holds one row of a CSV table: integer id and type plus description and content text, copied in
 * by LoadDate.
 */
using System;

public class BaseMailTemplate : BaseDateImp
{
    public int m_Id;
    public String m_description;
    public String m_content;
    public int m_type;

    public BaseMailTemplate()
    {
    }

    /// <summary>
    /// description and content are read as strings, with no conversion.
    /// </summary>
    public void LoadDate(CsvDate_Row csvDate_row)
    {
        m_Id = csvDate_row.GetIntFieldVauleByField("id");
        m_description = csvDate_row.GetStringFieldVauleByField("description");
        m_content = csvDate_row.GetStringFieldVauleByField("content");
        m_type = csvDate_row.GetIntFieldVauleByField("type");
    }
}
