/*
 * Places its camera ShowDistance units along the target's forward axis and points it back at the
 * target; StopShow only disables the camera.
 */
using UnityEngine;

/// <summary>
/// 开场镜头：从目标正前方看向目标。
/// </summary>
public class GameStartShow : MonoBehaviour
{
    public Camera m_camera;  // 开场摄像机

    private const float ShowDistance = 3.0f;  // 镜头离目标的距离

    public void Show(Transform target)
    {
        m_camera.transform.position = target.position + target.forward * ShowDistance;
        m_camera.transform.LookAt(target.position);
        m_camera.enabled = true;
    }

    public void StopShow()
    {
        m_camera.enabled = false;
    }
}
