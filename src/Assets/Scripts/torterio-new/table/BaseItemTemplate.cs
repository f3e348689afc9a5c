/*
 * Holds one row of a CSV data table with twenty-one columns describing an entry. LoadDate copies
 * them into public fields by column name.
 */
using System;

public class BaseItemTemplate : BaseDateImp
{
    public int m_Id;
    public int m_type;
    public int m_subtype;
    public int m_suit;
    public int m_valuelv;
    public int m_rank;
    public int m_relv;
    public int m_mwrap;
    public int m_av;
    public int m_gbutton;
    public String m_gsourt;
    public int m_gstaff;
    public String m_getg;
    public int m_salep;
    public String m_baseproperty;
    public String m_cultivate;
    public String m_refine;
    public String m_tips1;
    public String m_tips2;
    public String m_name;
    public String m_icon;


    public BaseItemTemplate()
    {
    }


    /// <summary>
    /// Each key is the field name without m_. gsourt, getg, baseproperty, cultivate, refine, tips1,
    /// tips2, name and icon stay as text, and everything else goes through the int getter. A column
    /// read with the wrong getter here would not match its field type, so keep the two in step.
    /// </summary>
    public void LoadDate(CsvDate_Row csvDate_row)
    {
        m_Id = csvDate_row.GetIntFieldVauleByField("id");
        m_type = csvDate_row.GetIntFieldVauleByField("type");
        m_subtype = csvDate_row.GetIntFieldVauleByField("subtype");
        m_suit = csvDate_row.GetIntFieldVauleByField("suit");
        m_valuelv = csvDate_row.GetIntFieldVauleByField("valuelv");
        m_rank = csvDate_row.GetIntFieldVauleByField("rank");
        m_relv = csvDate_row.GetIntFieldVauleByField("relv");
        m_mwrap = csvDate_row.GetIntFieldVauleByField("mwrap");
        m_av = csvDate_row.GetIntFieldVauleByField("av");
        m_gbutton = csvDate_row.GetIntFieldVauleByField("gbutton");
        m_gsourt = csvDate_row.GetStringFieldVauleByField("gsourt");
        m_gstaff = csvDate_row.GetIntFieldVauleByField("gstaff");
        m_getg = csvDate_row.GetStringFieldVauleByField("getg");
        m_salep = csvDate_row.GetIntFieldVauleByField("salep");
        m_baseproperty = csvDate_row.GetStringFieldVauleByField("baseproperty");
        m_cultivate = csvDate_row.GetStringFieldVauleByField("cultivate");
        m_refine = csvDate_row.GetStringFieldVauleByField("refine");
        m_tips1 = csvDate_row.GetStringFieldVauleByField("tips1");
        m_tips2 = csvDate_row.GetStringFieldVauleByField("tips2");
        m_name = csvDate_row.GetStringFieldVauleByField("name");
        m_icon = csvDate_row.GetStringFieldVauleByField("icon");
    }
}
