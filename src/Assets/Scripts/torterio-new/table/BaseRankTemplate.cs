/*
 * Holds one row of a CSV table: integer id and type plus name, two descriptions and resource as
 * text, copied in by LoadDate.
 */
using System;

public class BaseRankTemplate : BaseDateImp
{
    public int m_id;
    public int m_type;
    public String m_name;
    public String m_description1;
    public String m_description2;
    public String m_resource;


    public BaseRankTemplate()
    {
    }


    public void LoadDate(CsvDate_Row csvDate_row)
    {
        m_id = csvDate_row.GetIntFieldVauleByField("id");
        m_type = csvDate_row.GetIntFieldVauleByField("type");
        m_name = csvDate_row.GetStringFieldVauleByField("name");
        // These two keys contain a space, "description 1" and "description 2", and must match the
        // header exactly.
        m_description1 = csvDate_row.GetStringFieldVauleByField("description 1");
        m_description2 = csvDate_row.GetStringFieldVauleByField("description 2");
        m_resource = csvDate_row.GetStringFieldVauleByField("resource");
    }
}
