/*
 * Holds one row of a CSV table: integer id and area plus a text string, copied in by LoadDate.
 */
using UnityEngine;


public class BaseCueTemplate : BaseDateImp
{
    public int m_Id;
    public string m_text;
    public int m_area;

    public BaseCueTemplate()
    {
    }


    public void LoadDate(CsvDate_Row csvDate_row)
    {
        m_Id = csvDate_row.GetIntFieldVauleByField("id");
        m_text = csvDate_row.GetStringFieldVauleByField("text");
        m_area = csvDate_row.GetIntFieldVauleByField("area");
    }
}
