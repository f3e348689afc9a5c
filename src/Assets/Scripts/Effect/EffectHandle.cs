/*
 * Manages a particle effect's lifetime. Start plays every child particle system, and forces
 * looping when ifLoopParticleSystem is set. Update counts elapsed time up to play_time. After that
 * it destroys the object if Auto_Destroy is set, or else stops and hides it unless isLoop is set.
 */
using UnityEngine;

/// <summary>
/// 特效：播放play_time秒后，Auto_Destroy时删除自己，不循环(isLoop为假)时停止播放
/// </summary>
public class EffectHandle : MonoBehaviour
{
    public bool Auto_Destroy = false;
    public float play_time = 2f;
    public bool isLoop = false;
    /// <summary>
    /// 让特效里的粒子循环
    /// </summary>
    public bool ifLoopParticleSystem = false;

    private float m_time = 0f;

    void Start()
    {
        foreach (ParticleSystem particle in GetComponentsInChildren<ParticleSystem>())
        {
            if (ifLoopParticleSystem)
            {
                particle.loop = true;
            }
            particle.Play();
        }
    }

    void Update()
    {
        // Time.deltaTime is scaled, so when Time.timeScale is 2 the effect ends after half as much
        // real time.
        m_time += Time.deltaTime;
        if (m_time < play_time)
        {
            return;
        }
        if (Auto_Destroy)
        {
            Destroy(gameObject);
        }
        else if (!isLoop)
        {
            // stopPlay deactivates the object, so Update stops running and this branch is not
            // reached again.
            stopPlay();
        }
    }

    /// <summary>
    /// 停止播放并隐藏
    /// </summary>
    public void stopPlay()
    {
        foreach (ParticleSystem particle in GetComponentsInChildren<ParticleSystem>())
        {
            particle.Stop();
        }
        gameObject.SetActive(false);
    }
}
