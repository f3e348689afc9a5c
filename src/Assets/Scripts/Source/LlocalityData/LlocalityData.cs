/*
 * Holds the string key names for locally saved account, password, server and length values.
 */
using UnityEngine;

public class LlocalityDate
{

   

}
public class SaveName
{
    public static string PlayAccount = "playAccount";
    public static string PlayPassWord = "playPassWord";
    public static string LastServer = "lastServer";
    public static string length = "length";

}
