/*
 * Declares a private prompt-window field that stays null, and a Start that does nothing.
 */
using UnityEngine;

public class UIPromptHandle : MonoBehaviour
{
    private GameObject m_PromptWindow = null;

    private void Start()
    {
        
    }
}
