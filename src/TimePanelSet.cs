/*
 * Sets the panel's visibility and label text from a type code and the remaining seconds.
 */
using UnityEngine;

/// <summary>
/// 限时面板：类型 1、2 以 分:秒 显示剩余时间，类型 0 隐藏。
/// </summary>
public class TimePanelSet : MonoBehaviour
{
    public UILabel m_timeLabel;  // 剩余时间

    public void setTimeType(int type, float surplus)
    {
        if (type == 1 || type == 2)
        {
            gameObject.SetActive(true);
            // Negative time shows 00:00, and fractions round up: 61.2 becomes 62 seconds, which
            // reads 01:02.
            int seconds = Mathf.CeilToInt(Mathf.Max(0, surplus));
            m_timeLabel.text = (seconds / 60).ToString("00") + ":" + (seconds % 60).ToString("00");
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
