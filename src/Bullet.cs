using UnityEngine;

/// <summary>
/// The bullet of a killing shot, flown by the bullet camera.
/// </summary>
public class Bullet : MonoBehaviour
{
    // 子弹摄像机的位置
    public GameObject m_Bullet_Camera_Pos;
    // 拖尾 (子弹摄像机运行时显示)
    public GameObject m_trail;
    // 慢速拖尾 (m_trail 的子物体)
    public GameObject m_slowTrail;
    // 快速拖尾 (m_trail 的子物体)
    public GameObject m_fastTrail;

    public void CameraRun()
    {
        m_trail.SetActive(true);
    }

    public void setBulletSpeed(bool fast)
    {
        m_slowTrail.SetActive(!fast);
        m_fastTrail.SetActive(fast);
    }
}
