/*
 * Holds one row of a CSV data table with fourteen mixed int and text columns, which LoadDate
 * copies into public fields by column name.
 */
using System;

public class BaseExamTemplate : BaseDateImp
{
    public int m_Id;
    public int m_lesson;
    public int m_level;
    public String m_style;
    public int m_enemyicon;
    public String m_examname;
    public String m_staffid;
    public int m_bossid;
    public String m_start;
    public String m_value;
    public int m_skill;
    public int m_diamond;
    public int m_comlevel;
    public int m_star;


    public BaseExamTemplate()
    {
    }


    /// <summary>
    /// style, examname, staffid, start and value are kept as text. Every other column, including
    /// star, goes through the int getter. Note that star is an int here but a string in the similar
    /// copy-city row.
    /// </summary>
    public void LoadDate(CsvDate_Row csvDate_row)
    {
        m_Id = csvDate_row.GetIntFieldVauleByField("id");
        m_lesson = csvDate_row.GetIntFieldVauleByField("lesson");
        m_level = csvDate_row.GetIntFieldVauleByField("level");
        m_style = csvDate_row.GetStringFieldVauleByField("style");
        m_enemyicon = csvDate_row.GetIntFieldVauleByField("enemyicon");
        m_examname = csvDate_row.GetStringFieldVauleByField("examname");
        m_staffid = csvDate_row.GetStringFieldVauleByField("staffid");
        m_bossid = csvDate_row.GetIntFieldVauleByField("bossid");
        m_start = csvDate_row.GetStringFieldVauleByField("start");
        m_value = csvDate_row.GetStringFieldVauleByField("value");
        m_skill = csvDate_row.GetIntFieldVauleByField("skill");
        m_diamond = csvDate_row.GetIntFieldVauleByField("diamond");
        m_comlevel = csvDate_row.GetIntFieldVauleByField("comlevel");
        m_star = csvDate_row.GetIntFieldVauleByField("star");
    }
}
