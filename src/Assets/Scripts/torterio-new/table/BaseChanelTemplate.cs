/*
 * Holds one row of a CSV data table in public fields. LoadDate fills part of them from a
 * CsvDate_Row by column name.
 */
using System;

public class BaseChanelTemplate : BaseDateImp
{
    public int m_Id;
    public String m_name;
    public String m_icon;
    public String m_type;
    public int m_type1;
    public int m_type2;
    public int m_theme1;
    public int m_theme2;
    public int m_theme3;
    public String m_theme;
    public int m_sales;
    public int m_costcash;
    public int m_usecost;
    //新加的三个属性(from xml)
    public short m_portion;
    public short m_profit;
    public byte m_isBuy;
	public int m_costdiamon;

    public BaseChanelTemplate()
    {
    }


    /// <summary>
    /// Reads nine columns. type and theme are kept as raw strings. m_type1, m_type2, m_theme1 to
    /// m_theme3, m_portion, m_profit and m_isBuy are not set here, so a freshly loaded row leaves
    /// them at 0.
    /// </summary>
    public void LoadDate(CsvDate_Row csvDate_row)
    {
        m_Id = csvDate_row.GetIntFieldVauleByField("id");
        m_name = csvDate_row.GetStringFieldVauleByField("name");
        m_icon = csvDate_row.GetStringFieldVauleByField("icon");
        m_type = csvDate_row.GetStringFieldVauleByField("type");
        m_theme = csvDate_row.GetStringFieldVauleByField("theme");
        m_sales = csvDate_row.GetIntFieldVauleByField("sales");
        m_costcash = csvDate_row.GetIntFieldVauleByField("costcash");
        m_usecost = csvDate_row.GetIntFieldVauleByField("usecost");
		m_costdiamon = csvDate_row.GetIntFieldVauleByField("costdiamon");
    }
}
