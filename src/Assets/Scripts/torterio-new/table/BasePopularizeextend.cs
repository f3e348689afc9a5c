/*
 * Holds one row of a CSV table: integer id, type and costtype, a name string, and two float
 * columns, copied in by LoadDate.
 */
using System;

public class BasePopularizeextend : BaseDateImp
{
    public int m_Id;
    public int m_type;
    public String m_name;
    public int m_costtype;
    public float m_coefficient;
    public float m_add;

    public BasePopularizeextend()
    {
    }

    public void LoadDate(CsvDate_Row csvDate_row)
    {
        m_Id = csvDate_row.GetIntFieldVauleByField("id");
        m_type = csvDate_row.GetIntFieldVauleByField("type");
        m_name = csvDate_row.GetStringFieldVauleByField("name");
        m_costtype = csvDate_row.GetIntFieldVauleByField("costtype");
        // coefficient and add go through the float getter. Its result is cast to float before
        // storing, so they keep fractions that the int getter would not.
        m_coefficient = (float)csvDate_row.GetFloatFieldVauleByField("coefficient");
        m_add = (float)csvDate_row.GetFloatFieldVauleByField("add");
    }
}
