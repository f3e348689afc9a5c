/*
 * Holds one row of a CSV table: an integer id and three text columns, copied in by LoadDate.
 */
using System;

public class BaseAlternativeTemplate : BaseDateImp
{
    public int m_Id;
    public String m_company;
    public String m_staff;
    public String m_game;

    public BaseAlternativeTemplate()
    {
    }
    /// <summary>
    /// Reads company, staff and game as plain strings, with no conversion.
    /// </summary>
    public void LoadDate(CsvDate_Row csvDate_row)
    {
        m_Id = csvDate_row.GetIntFieldVauleByField("id");
        m_company = csvDate_row.GetStringFieldVauleByField("company");
        m_staff = csvDate_row.GetStringFieldVauleByField("staff");
        m_game = csvDate_row.GetStringFieldVauleByField("game");
    }
}
