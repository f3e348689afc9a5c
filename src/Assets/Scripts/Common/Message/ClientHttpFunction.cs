/*
 * Holds key/value pairs and renders them as quoted text tokens. It also keeps a list of such pairs
 * that can be put in ascending key order, and a struct that pairs two command numbers.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ClientHttpFunction
{
    public ClientHttpFunction()
    {
    }
}
public class HttpKeyVaule
{
    public string key;
    public object value;
    public HttpKeyVaule(string key, object value)
    {
        this.key = key;
        this.value = value;
    }
    /// <summary>
    /// An int comes back bare and a string comes back wrapped in double quotes without escaping, so
    /// 5 gives 5 and abc gives "abc". Any other type, including null, gives an empty string.
    /// </summary>
    public string GetValue()
    {
        if (value is int)
        {
            return value.ToString();
        }
        else if (value is string)
        {
            return '"' + value.ToString() + '"';
        }
        return string.Empty;
    }
    public string GetKey()
    {
        return '"' + key.ToString() + '"';
    }
}
public class HttpKeyVauleList
{
    //由小到大
    public List<HttpKeyVaule> keyValueList;
    public HttpKeyVauleList()
    {
        keyValueList = new List<HttpKeyVaule>();
    }
    public void Add(string key, object value)
    {
        HttpKeyVaule kv = new HttpKeyVaule(key, value);
        keyValueList.Add(kv);
    }
    //升序
    public void SortByKey()
    {
       keyValueList.Sort(delegate(HttpKeyVaule a, HttpKeyVaule b)
            {
                return a.key.CompareTo(b.key);
            });
    }
}
public struct Treaty
{
    public int MainCmd;
    public int Cmd;

    public Treaty(int main, int cmd)
    {
        MainCmd = main;
        Cmd = cmd;
    }
}
