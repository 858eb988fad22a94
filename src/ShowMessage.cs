/*
 * Message box: setString sets the text, switchButton shows only the button group of one type, and
 * close_Item hides the box and then runs the callback at most once.
 */
using UnityEngine;

/// <summary>
/// 通用提示框：显示一段文字和该类型的按钮，关闭时回调。
/// </summary>
public class ShowMessage : MonoBehaviour
{
    public delegate void EndCallBack();

    public UILabel m_label;       // 提示文字
    public GameObject[] m_buttons; // 各类型的按钮组，下标即 type（1 普通，4 每日次数不足）
    public EndCallBack m_endCallBack;

    public void setString(string text)
    {
        m_label.text = text;
    }

    public void switchButton(int type)
    {
        for (int i = 0; i < m_buttons.Length; i++)
        {
            // A type outside the array hides all button groups.
            GameFunc.getInstance.ObjSetActive(m_buttons[i], i == type);
        }
    }

    public void close_Item()
    {
        gameObject.SetActive(false);
        // 回调只用一次: 之后的其他类型提示不会沿用它
        EndCallBack callBack = m_endCallBack;
        m_endCallBack = null;
        if (callBack != null)
        {
            callBack();
        }
    }
}
