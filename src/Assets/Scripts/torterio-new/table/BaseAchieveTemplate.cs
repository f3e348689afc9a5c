/*
 * Holds one row of a CSV data table in public fields, which LoadDate fills from a CsvDate_Row by
 * column name.
 */
using System;

public class BaseAchieveTemplate : BaseDateImp
{
    public int m_Id;
    public String m_name;
    public String m_description;
    public int m_type;
    public int m_value;
    public int m_iconLv;
    public int m_train;
    public int m_awardType;
    public int m_awardValue;
    public int m_progress;
    public int m_add;

    public BaseAchieveTemplate()
    {
    }

    /// <summary>
    /// Column keys are lowercase and match the field name without m_, e.g. m_iconLv reads "iconlv"
    /// and m_awardType reads "awardtype". Renaming a column in the table means changing its key
    /// here.
    /// </summary>
    public void LoadDate(CsvDate_Row csvDate_row)
    {
        m_Id = csvDate_row.GetIntFieldVauleByField("id");
        m_name = csvDate_row.GetStringFieldVauleByField("name");
        m_description = csvDate_row.GetStringFieldVauleByField("description");
        m_type = csvDate_row.GetIntFieldVauleByField("type");
        m_value = csvDate_row.GetIntFieldVauleByField("value");
        m_iconLv = csvDate_row.GetIntFieldVauleByField("iconlv");
        m_train = csvDate_row.GetIntFieldVauleByField("train");
        m_awardType = csvDate_row.GetIntFieldVauleByField("awardtype");
        m_awardValue = csvDate_row.GetIntFieldVauleByField("awardvalue");
        m_progress = csvDate_row.GetIntFieldVauleByField("progress");
        m_add = csvDate_row.GetIntFieldVauleByField("add");
    }
}
