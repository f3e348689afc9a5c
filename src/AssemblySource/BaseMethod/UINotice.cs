/*
 * Shows a notice popup as a singleton created on demand. Instance loads the prefab from Resources
 * under the main anchor on first use, Init sets the message and close callback, and Close destroys
 * the popup and clears the static so the next Instance builds a fresh one. The callback runs after
 * that.
 */
using System;
using System.Security.Permissions;
using System.Security.Cryptography;

using UnityEngine;

public class UINotice : MonoBehaviour
{
    public UILabel label;
    public string str = string.Empty;
    public static UINotice _instance;
    public Action closeCallBack;

    public static UINotice Instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject tips = Resources.Load("Windows/Tips/gonggao") as GameObject;
                GameObject obj = GameObject.Instantiate(tips) as GameObject;
                obj.transform.SetParent(MainScripts.GetAnchor.transform);
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                _instance = obj.GetComponent<UINotice>();
                
            }
            return _instance;
        }
    }

    public void Init(string message, System.Action closeCallBack)
    {
        this.closeCallBack = closeCallBack;
        label.text = message;
    }

    //点击工具按钮  隐藏提示工具
    public void Close()
    {
        // Destroys the singleton's object, then still runs the callback.
        GameObject.Destroy(_instance.gameObject);
        _instance = null;
        //执行回调
        if (closeCallBack != null)
        {
            closeCallBack();
        }
    }

    //点击关闭按钮
    public void CloseBtn()
    {
        Close();
    }


}
