/*
 * Static helpers that turn an object into an XML string and back with XmlSerializer for a given
 * type. Failures are logged, and deserializing returns null when it fails.
 */
using UnityEngine;
using System.IO;
using System.Xml.Serialization;

public class XmlSerialize : MonoBehaviour {

    /// <summary>
    /// 对象序列化为XML字符串
    /// </summary>
    public static string XMLSerialize(System.Type t, object obj)
    {
        MemoryStream stream = new MemoryStream();
        XmlSerializer xml = new XmlSerializer(t);
        try
        {
            //序列化对象  
            xml.Serialize(stream, obj);
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message);
        }

        // Rewinds so the reader starts at the beginning; after a failed Serialize, the result is
        // whatever was written, which may be empty.
        stream.Position = 0;
        StreamReader sr = new StreamReader(stream);
        string str = sr.ReadToEnd();

        sr.Dispose();
        stream.Dispose();

        return str;
    }

    /// <summary>  
    /// 将XML字符串反序列化成对象
    /// </summary>  
    /// <param name="xml">XML字符串</param>  
    public static object XMLDeserialize(System.Type tpye, string xml)
    {
        try
        {
            XmlSerializer xml2 = new XmlSerializer(tpye);
            StringReader sr = new StringReader(xml);
            object obj = xml2.Deserialize(sr);
            sr.Close();
            return obj;
        }
        catch(System.Exception ex)
        {
            Debug.LogError(ex.Message);
            return null;
        }
    }
}
