/*
 * Prompt panel that shows the alert child chosen by setMessage and hides the others, and that
 * calls the callback, if one is set, when continue_Item hides the panel.
 */
using UnityEngine;

/// <summary>
/// 关卡开始前的提示（重新开始前使用道具的提醒），按继续后回调。
/// </summary>
public class HaiqingTishi : MonoBehaviour
{
    public delegate void EndCallBack();

    public GameObject m_panelObj;  // 整个提示面板（预制体的根）
    public GameObject[] m_alerts;  // 各提示的文字或图片，下标为提示序号（0 文字，1 图片…）
    public EndCallBack m_endCallBack;

    public void setMessage(int index)
    {
        for (int i = 0; i < m_alerts.Length; i++)
        {
            // An index outside the array hides every alert.
            m_alerts[i].SetActive(i == index);
        }
    }

    public void continue_Item()
    {
        m_panelObj.SetActive(false);
        if (m_endCallBack != null)
        {
            m_endCallBack();
        }
    }
}
