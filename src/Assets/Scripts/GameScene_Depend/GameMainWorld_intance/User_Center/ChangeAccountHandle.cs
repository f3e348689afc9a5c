/*
 * Shows a prompt whose confirm action is type_resetGame, passing the same text for both string
 * arguments.
 */
using UnityEngine;

/// <summary>
/// 服务器通知账号信息变更：提示后重新启动游戏
/// </summary>
public class ChangeAccountHandle : MonoBehaviour
{
    public void ChangeAccountEvent()
    {
        MainScripts.GetAnchor.GetComponent<NewsHandle>().ShowPrompt("账号信息已变更，请重新启动游戏", "账号信息已变更，请重新启动游戏", TipClickOk_Type.type_resetGame, false);
    }
}
