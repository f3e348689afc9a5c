/*
 * Closes the server connection through the socket object, then reloads the Loading scene to return
 * to login.
 */
using UnityEngine;

/// <summary>
/// 切换账号：断开服务器，重新载入场景回到登录
/// </summary>
public class BackToLogin : MonoBehaviour
{
    public void BackToLoginHandle()
    {
        MainScripts.clienSocet.OnApplicationQuit();
        Application.LoadLevel("Loading");
    }
}
