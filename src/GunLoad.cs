/*
 * Shows a reload bar that fills with scaled game time and hides itself when full, and setLoad
 * restarts it from empty. A time of 0 hides it on the first Update, before any division.
 */
using UnityEngine;

/// <summary>
/// 换弹进度条：在换弹时间内填满，然后隐藏。随游戏时间走，与换弹本身同步。
/// </summary>
public class GunLoad : MonoBehaviour
{
    public UISlider m_slider;  // 进度条

    private float m_time = 0;
    private float m_passed = 0;

    public void setLoad(float time)
    {
        m_time = time;
        m_passed = 0;
        m_slider.value = 0;
        gameObject.SetActive(true);
    }

    private void Update()
    {
        m_passed += Time.deltaTime;
        if (m_passed >= m_time)
        {
            m_slider.value = 1;
            gameObject.SetActive(false);
        }
        else
        {
            m_slider.value = m_passed / m_time;
        }
    }
}
