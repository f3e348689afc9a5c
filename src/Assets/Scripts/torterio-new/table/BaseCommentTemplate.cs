/*
 * Holds one row of a CSV data table in public fields, which LoadDate fills from a CsvDate_Row by
 * column name.
 */
using UnityEngine;

public class BaseCommentTemplate:BaseDateImp
{
    public int m_Id;
    public string m_name;
    public string m_title;
    public string m_head;
    public int m_type;
    public string m_comment;
    public int point;//评分
    public string commentDes;//evaTxt

    public BaseCommentTemplate()
    {

    }

    /// <summary>
    /// Sets six fields from the row. point and commentDes are not read here, so after a load they
    /// remain 0 and null.
    /// </summary>
    public void LoadDate(CsvDate_Row csvDate_row)
    {
        m_Id = csvDate_row.GetIntFieldVauleByField("id");
        m_name = csvDate_row.GetStringFieldVauleByField("name");
        m_title = csvDate_row.GetStringFieldVauleByField("title");
        m_head = csvDate_row.GetStringFieldVauleByField("head");
        m_type = csvDate_row.GetIntFieldVauleByField("type");
        m_comment = csvDate_row.GetStringFieldVauleByField("comment");
    }


}
