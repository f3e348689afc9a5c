/*
 * Holds one row of a CSV data table with nineteen columns of mixed int and text types. LoadDate
 * copies them into public fields by column name.
 */
using System;

public class BaseCopyCityTemplate : BaseDateImp
{
    public int m_Id;
    public int m_area;
    public String m_areaname;
    public int m_place;
    public String m_placename;
    public int m_type;
    public int m_lv;
    public String m_style;
    /// <summary>
    /// Kept as text like m_start, m_value, m_article, m_resource and m_staffid. Any numbers they
    /// contain are left for the caller to convert.
    /// </summary>
    public String m_star;
    public int m_bossid;
    public String m_start;
    public String m_value;
    public int m_money;
    public String m_article;
    public String m_resource;
    public String m_summary;
    public int m_enemyicon;
    public String m_staffid;
    public int m_image;


    public BaseCopyCityTemplate()
    {
    }


    /// <summary>
    /// Each key is the lowercase field name without m_, e.g. m_areaname reads "areaname". Whether a
    /// field uses the int or the string getter must match how the column is declared here; changing
    /// a field's type means changing its getter too.
    /// </summary>
    public void LoadDate(CsvDate_Row csvDate_row)
    {
        m_Id = csvDate_row.GetIntFieldVauleByField("id");
        m_area = csvDate_row.GetIntFieldVauleByField("area");
        m_areaname = csvDate_row.GetStringFieldVauleByField("areaname");
        m_place = csvDate_row.GetIntFieldVauleByField("place");
        m_placename = csvDate_row.GetStringFieldVauleByField("placename");
        m_type = csvDate_row.GetIntFieldVauleByField("type");
        m_lv = csvDate_row.GetIntFieldVauleByField("lv");
        m_style = csvDate_row.GetStringFieldVauleByField("style");
        m_star = csvDate_row.GetStringFieldVauleByField("star");
        m_bossid = csvDate_row.GetIntFieldVauleByField("bossid");
        m_start = csvDate_row.GetStringFieldVauleByField("start");
        m_value = csvDate_row.GetStringFieldVauleByField("value");
        m_money = csvDate_row.GetIntFieldVauleByField("money");
        m_article = csvDate_row.GetStringFieldVauleByField("article");
        m_resource = csvDate_row.GetStringFieldVauleByField("resource");
        m_summary = csvDate_row.GetStringFieldVauleByField("summary");
        m_enemyicon = csvDate_row.GetIntFieldVauleByField("enemyicon");
        m_staffid = csvDate_row.GetStringFieldVauleByField("staffid");
        m_image = csvDate_row.GetIntFieldVauleByField("image");
    }
}
