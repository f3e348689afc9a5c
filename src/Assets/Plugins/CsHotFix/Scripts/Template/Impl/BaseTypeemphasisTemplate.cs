/*
 * Holds one CSV row and unpacks four of its text columns into integer lists. LoadDate must run
 * first, because countListHandle reads m_scheme, m_art, m_procedure and m_popularize, and a null
 * one throws. countListHandle then refills each list with exactly three parsed integers. The lists
 * are created on first use and reused afterwards, so references taken earlier see the new values.
 */
using System;
using System.Collections.Generic;

public class BaseTypeemphasisTemplate : BaseDateImp
{
    public int m_Id;
    public int m_rank1;
    public int m_rank2;
    public int m_rank3;
    public int m_type;
    public int m_theme;
    public string m_scheme;
    public string m_art;
    public string m_procedure;
    public string m_popularize;
    public string m_game;

    public List<int> schemeList;
    public List<int> artList;
    public List<int> procedureList;
    public List<int> popularizeList;

    /// <summary>
    /// All four lists are cleared before any parsing starts. If a later string fails to parse, the
    /// lists already refilled keep their new values while the rest stay empty. Calling it twice
    /// replaces the values rather than appending to them.
    /// </summary>
    public void countListHandle()
    {
        if (schemeList == null)
        {
            schemeList = new List<int>();
        }
        schemeList.Clear();
        if (artList == null)
        {
            artList = new List<int>();
        }
        artList.Clear();
        if (procedureList == null)
        {
            procedureList = new List<int>();
        }
        procedureList.Clear();
        if (popularizeList == null)
        {
            popularizeList = new List<int>();
        }
        popularizeList.Clear();
        // Drops the first and last character, then splits on the full-width comma '，', not ','.
        // For example, "[1，2，3]" has length 7, Substring(1, 5) gives "1，2，3", and the split yields
        // 1, 2, 3. ASCII commas leave one part, so int.Parse throws. Fewer than three parts throws
        // on the index, and extra parts are ignored.
        string tempResource = m_scheme.Substring(1, m_scheme.Length - 2);
        string[] tempArray = null;
        tempArray = tempResource.Split('，');
        schemeList.Add(int.Parse(tempArray[0]));
        schemeList.Add(int.Parse(tempArray[1]));
        schemeList.Add(int.Parse(tempArray[2]));

        tempResource = m_art.Substring(1, m_art.Length - 2);
        tempArray = null;
        tempArray = tempResource.Split('，');
        artList.Add(int.Parse(tempArray[0]));
        artList.Add(int.Parse(tempArray[1]));
        artList.Add(int.Parse(tempArray[2]));

        tempResource = m_procedure.Substring(1, m_procedure.Length - 2);
        tempArray = null;
        tempArray = tempResource.Split('，');
        procedureList.Add(int.Parse(tempArray[0]));
        procedureList.Add(int.Parse(tempArray[1]));
        procedureList.Add(int.Parse(tempArray[2]));

        tempResource = m_popularize.Substring(1, m_popularize.Length - 2);
        tempArray = null;
        tempArray = tempResource.Split('，');
        popularizeList.Add(int.Parse(tempArray[0]));
        popularizeList.Add(int.Parse(tempArray[1]));
        popularizeList.Add(int.Parse(tempArray[2]));

    }
    public void LoadDate(CsvDate_Row csvDate_row)
    {
        m_Id = csvDate_row.GetIntFieldVauleByField("id");
        m_rank1 = csvDate_row.GetIntFieldVauleByField("rank1");
        m_rank2 = csvDate_row.GetIntFieldVauleByField("rank2");
        m_rank3 = csvDate_row.GetIntFieldVauleByField("rank3");
        m_type = csvDate_row.GetIntFieldVauleByField("type");
        m_theme = csvDate_row.GetIntFieldVauleByField("theme");
        m_scheme = csvDate_row.GetStringFieldVauleByField("scheme");
        m_art = csvDate_row.GetStringFieldVauleByField("art");
        m_procedure = csvDate_row.GetStringFieldVauleByField("procedure");
        m_popularize = csvDate_row.GetStringFieldVauleByField("popularize");
        m_game = csvDate_row.GetStringFieldVauleByField("game");
    }
}
