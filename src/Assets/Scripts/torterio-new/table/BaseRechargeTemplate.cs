/*
 * Holds one row of a CSV data table: seven integer columns plus two description strings, copied in
 * by LoadDate by column name.
 */
using System;

public class BaseRechargeTemplate : BaseDateImp
{
    public int m_Id;
    public int m_type;
    public int m_level;
    public int m_level1;
    public int m_level2;
    public int m_level3;
    public String m_description;
    public String m_pri_description; //举例的描述  （打进XXXXXX游戏）
    public int m_staffid;
    public BaseRechargeTemplate()
    {
    }


    /// <summary>
    /// Keys are the field names without m_, including the underscore in "pri_description". level,
    /// level1, level2 and level3 are read as four separate int columns.
    /// </summary>
    public void LoadDate(CsvDate_Row csvDate_row)
    {
        m_Id = csvDate_row.GetIntFieldVauleByField("id");
        m_type = csvDate_row.GetIntFieldVauleByField("type");
        m_level = csvDate_row.GetIntFieldVauleByField("level");
        m_level1 = csvDate_row.GetIntFieldVauleByField("level1");
        m_level2 = csvDate_row.GetIntFieldVauleByField("level2");
        m_level3 = csvDate_row.GetIntFieldVauleByField("level3");
        m_description = csvDate_row.GetStringFieldVauleByField("description");
        m_pri_description = csvDate_row.GetStringFieldVauleByField("pri_description");
        m_staffid = csvDate_row.GetIntFieldVauleByField("staffid");
    }
}
