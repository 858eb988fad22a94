/*
 * Flies its own camera from the main camera's position toward a target over 90 frames, stopping 5
 * units short, then disables it and calls BulletCameraOver.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 火力支援的爆炸镜头：从主摄像机的位置逐帧推近目标，结束后进入结算。
/// 按帧计数，慢动作或暂停时也照常播放。挂在常开的物体上，只开关 m_camera。
/// </summary>
public class BombCamera : MonoBehaviour
{
    public Camera m_camera;  // 爆炸镜头

    private const int RunFrames = 90;        // 推近用的帧数
    private const float StopDistance = 5.0f; // 停在离目标多远

    public void BombCameraRun(Vector3 target, Transform mainCamera)
    {
        StartCoroutine(run(target, mainCamera.position));
    }

    private IEnumerator run(Vector3 target, Vector3 start)
    {
        // End sits 5 units from the target on the line toward the start; if start equals target,
        // normalized is zero and end is the target itself.
        Vector3 end = target + (start - target).normalized * StopDistance;
        m_camera.transform.position = start;
        m_camera.transform.LookAt(target);
        m_camera.enabled = true;
        for (int i = 1; i <= RunFrames; i++)
        {
            yield return null;
            m_camera.transform.position = Vector3.Lerp(start, end, (float)i / RunFrames);
            m_camera.transform.LookAt(target);
        }
        m_camera.enabled = false;
        UIInputControl.getInstance.BulletCameraOver();
    }
}
