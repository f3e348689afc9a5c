/*
 * Holds one row of a CSV table. LoadDate maps column id to m_ExplainId, title to m_titleDes and
 * content to m_contDes, so the field names differ from their column keys.
 */
using System;

public class BaseFunctionExplainTemplate : BaseDateImp
{
    public int m_ExplainId;
    public String m_titleDes;
    public String m_contDes;
    public BaseFunctionExplainTemplate()
    {
    }


    public void LoadDate(CsvDate_Row csvDate_row)
    {
        m_ExplainId= csvDate_row.GetIntFieldVauleByField("id");
        m_titleDes = csvDate_row.GetStringFieldVauleByField("title");
        m_contDes = csvDate_row.GetStringFieldVauleByField("content");
    }
}
