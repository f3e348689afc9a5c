/*
 * Plays the named state on this object's Animator, looked up on every call.
 */
using UnityEngine;

/// <summary>
/// 状态特效：按状态名播放动画状态（如评级"pingji_a"、礼包"isBuy"/"noBuy"）
/// </summary>
public class StateEffectManager : MonoBehaviour
{
    public void Play(string state)
    {
        GetComponent<Animator>().Play(state);
    }
}
