/*
 * Shows the secondary weapon's flash on fireAnima and hides it after five Update calls; calling
 * again while it is shown restarts the count.
 */
using UnityEngine;

/// <summary>
/// 副武器开火的闪光：显示几帧后隐藏。
/// </summary>
public class AlsoFireAnima : MonoBehaviour
{
    public GameObject m_fireObj;  // 闪光图

    private const int FlashFrames = 5;
    private int m_frames = 0;

    public void fireAnima()
    {
        m_fireObj.SetActive(true);
        m_frames = FlashFrames;
    }

    private void Update()
    {
        if (m_frames > 0)
        {
            m_frames--;
            if (m_frames == 0)
            {
                m_fireObj.SetActive(false);
            }
        }
    }
}
