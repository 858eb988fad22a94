/*
 * Writes guide text to the label only while m_inGame is true; earlier calls are dropped, not kept.
 */
using UnityEngine;

/// <summary>
/// 新手指引：进入游戏后在标签上显示提示（如当前倍数）。
/// </summary>
public class GuideManage : MonoBehaviour
{
    public bool m_inGame = false;  // 开始游戏后为真
    public UILabel m_infoLabel;    // 指引文字

    public void setInfo(string info)
    {
        if (m_inGame)
        {
            m_infoLabel.text = info;
        }
    }
}
