/*
 * Holds one row of a CSV data table with nineteen mixed int and text columns, which LoadDate
 * copies into public fields by column name.
 */
using System;

public class BasePvpSkillTemplate : BaseDateImp
{
    public int m_Id;
    public String m_name;
    public String m_target;
    public int m_open;
    public int m_cd;
    public int m_killcd;
    public int m_sustain;
    public int m_cost;
    /// <summary>
    /// Text, like the getrate and playersnum columns and change, so none of these values are
    /// converted to numbers on load.
    /// </summary>
    public String m_playernum;
    public String m_getrate;
    public String m_playersnum;
    public String m_getrate1;
    public String m_playersnum2;
    public String m_getrate2;
    public String m_playersnum3;
    public String m_change;
    public String m_des;
    public String m_icon;
    public int m_goal;


    public BasePvpSkillTemplate()
    {
    }


    /// <summary>
    /// Each key is the field name without m_. Only id, open, cd, killcd, sustain, cost and goal use
    /// the int getter. The numbered getrate1/getrate2 and playersnum2/playersnum3 keys pair with
    /// fields of the same suffix; a new pair needs a field and a line here.
    /// </summary>
    public void LoadDate(CsvDate_Row csvDate_row)
    {
        m_Id = csvDate_row.GetIntFieldVauleByField("id");
        m_name = csvDate_row.GetStringFieldVauleByField("name");
        m_target = csvDate_row.GetStringFieldVauleByField("target");
        m_open = csvDate_row.GetIntFieldVauleByField("open");
        m_cd = csvDate_row.GetIntFieldVauleByField("cd");
        m_killcd = csvDate_row.GetIntFieldVauleByField("killcd");
        m_sustain = csvDate_row.GetIntFieldVauleByField("sustain");
        m_cost = csvDate_row.GetIntFieldVauleByField("cost");
        m_playernum = csvDate_row.GetStringFieldVauleByField("playernum");
        m_getrate = csvDate_row.GetStringFieldVauleByField("getrate");
        m_playersnum = csvDate_row.GetStringFieldVauleByField("playersnum");
        m_getrate1 = csvDate_row.GetStringFieldVauleByField("getrate1");
        m_playersnum2 = csvDate_row.GetStringFieldVauleByField("playersnum2");
        m_getrate2 = csvDate_row.GetStringFieldVauleByField("getrate2");
        m_playersnum3 = csvDate_row.GetStringFieldVauleByField("playersnum3");
        m_change = csvDate_row.GetStringFieldVauleByField("change");
        m_des = csvDate_row.GetStringFieldVauleByField("des");
        m_icon = csvDate_row.GetStringFieldVauleByField("icon");
        m_goal = csvDate_row.GetIntFieldVauleByField("goal");
    }
}
