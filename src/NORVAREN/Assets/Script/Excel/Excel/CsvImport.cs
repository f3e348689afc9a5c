/*
 * Turns tab-separated table text into an array of T. The first non-blank line gives the column
 * names, and each later non-blank line becomes a CsvDate_Row that a new T reads its own fields
 * from by name. Lookups never fail on a missing column: they fall back to "", 0 or 0f.
 */
using System.Collections.Generic;
using System.Globalization;

///<summary>
/// 数据表的读法 (Resources/TxtObjects/*.txt)：UTF-8 文本，格子之间用制表符 '\t' 分开
/// (文字里可以有逗号、空格)；第一行是字段名，以后每行一条记录，空行跳过。
/// 缺的字段或空的格子读作 0 / "" / 0f。
///</summary>
public class CsvImport
{
    ///<summary>把表的文本读成一条条记录，每条由模板的 LoadDate 取值</summary>
    public static T[] GetDate<T>(string text) where T : BaseDateImp, new()
    {
        List<T> list = new List<T>();
        string[] fields = null;
        // Removing '\r' first lets text with Windows line ends split cleanly on '\n'.
        foreach (string line in text.Replace("\r", "").Split('\n'))
        {
            // Lines holding only spaces or tabs are skipped too, whether they come before or after
            // the header.
            if (line.Trim() == "")
            {
                continue;
            }
            string[] cells = line.Split('\t');
            if (fields == null)
            {
                fields = cells;
                continue;
            }
            T date = new T();
            date.LoadDate(new CsvDate_Row(fields, cells));
            list.Add(date);
        }
        return list.ToArray();
    }
}

///<summary>表里的一行：按字段名取格子的值</summary>
public class CsvDate_Row
{
    Dictionary<string, string> values = new Dictionary<string, string>();

    public CsvDate_Row(string[] fields, string[] cells)
    {
        // Names and cells pair by position up to the shorter array. For header "id\tname" and row
        // "3", name is missing and reads as "". A repeated column name keeps the cell of its last
        // column.
        for (int i = 0; i < fields.Length && i < cells.Length; i++)
        {
            values[fields[i].Trim()] = cells[i].Trim();
        }
    }

    public string GetStringFieldVauleByField(string field)
    {
        string value;
        return values.TryGetValue(field, out value) ? value : "";
    }

    public int GetIntFieldVauleByField(string field)
    {
        string value = GetStringFieldVauleByField(field);
        // A non-empty cell that is not an integer, such as "3.5", makes int.Parse throw.
        return value == "" ? 0 : int.Parse(value, CultureInfo.InvariantCulture);
    }

    public float GetFloatFieldVauleByField(string field)
    {
        string value = GetStringFieldVauleByField(field);
        return value == "" ? 0f : float.Parse(value, CultureInfo.InvariantCulture);
    }
}

///<summary>表的每个模板 (Base*Template) 都从一行里取自己的值</summary>
public interface BaseDateImp
{
    void LoadDate(CsvDate_Row csvDate_row);
}
