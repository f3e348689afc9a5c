/*
 * Shakes the UI camera by moving its local position to a random offset each frame until a
 * deadline, then puts it back. A call to showCameraShake during a shake only pushes the deadline
 * out. Only one coroutine runs, and it restores the rest position it saved at the start.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 界面震屏：UI摄像机在短时间内随机偏移后复位
/// </summary>
public class CameraShake : MonoBehaviour
{
    private const float SHAKE_TIME = 0.3f;     //震动时间
    private const float SHAKE_RANGE = 0.02f;   //偏移范围

    private float endTime;

    public void showCameraShake()
    {
        bool isShaking = Time.time < endTime;
        endTime = Time.time + SHAKE_TIME;
        if (!isShaking)
        {
            StartCoroutine(Shake());
        }
    }

    IEnumerator Shake()
    {
        Transform cameraTrans = MainScripts.GetScencRoot.GetComponent<ScencShow>().UIcamera.transform;
        Vector3 pos = cameraTrans.localPosition;
        while (Time.time < endTime)
        {
            // Each x and y offset falls in the range -0.02 to 0.02, and z is left unchanged.
            cameraTrans.localPosition = pos + new Vector3(Random.Range(-SHAKE_RANGE, SHAKE_RANGE), Random.Range(-SHAKE_RANGE, SHAKE_RANGE), 0);
            yield return null;
        }
        cameraTrans.localPosition = pos;
    }
}
