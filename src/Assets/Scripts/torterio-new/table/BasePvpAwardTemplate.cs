/*
 * Holds one row of a CSV table: an integer id and four text columns (one to four), copied in by
 * LoadDate.
 */
using System;

public class BasePvpAwardTemplate : BaseDateImp
{
    public int m_Id;
    public String m_one;
    public String m_two;
    public String m_three;
    public String m_four;


    public BasePvpAwardTemplate()
    {
    }


    /// <summary>
    /// The four award columns are kept as raw strings, so any numbers inside them are left for
    /// callers to convert.
    /// </summary>
    public void LoadDate(CsvDate_Row csvDate_row)
    {
        m_Id = csvDate_row.GetIntFieldVauleByField("id");
        m_one = csvDate_row.GetStringFieldVauleByField("one");
        m_two = csvDate_row.GetStringFieldVauleByField("two");
        m_three = csvDate_row.GetStringFieldVauleByField("three");
        m_four = csvDate_row.GetStringFieldVauleByField("four");
    }
}
