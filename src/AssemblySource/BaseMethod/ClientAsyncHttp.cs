/*
 * A coroutine that POSTs a WWWForm through Unity's WWW and waits until the request finishes. It
 * then calls back once: Success with the response text, or Fail with the error text.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// HTTP请求：把表单POST到地址，完成后回调结果状态和返回的文本
/// </summary>
public class ClientAsyncHttp
{
    public enum callBackState
    {
        Success,
        Fail,
    }

    /// <summary>
    /// 签名用的密钥，拼在参数串后面做MD5
    /// </summary>
    public static string key = "notice";

    public static IEnumerator Post(string url, WWWForm form, Action<callBackState, string> callBack)
    {
        WWW www = new WWW(url, form);
        yield return www;
        // A null or empty error counts as success.
        if (string.IsNullOrEmpty(www.error))
        {
            callBack(callBackState.Success, www.text);
        }
        else
        {
            callBack(callBackState.Fail, www.error);
        }
    }
}
