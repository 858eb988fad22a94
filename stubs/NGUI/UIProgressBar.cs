// Stand-in for NGUI's UIProgressBar (the UI library can't be had here): a 0..1 value whose change calls onChange with current set.
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
    public static UIProgressBar current;

    public System.Action onChange;

    float m_value = 1f;

    public float value
    {
        get { return m_value; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (v == m_value) return;
            m_value = v;
            UIProgressBar before = current;
            current = this;
            if (onChange != null) onChange();
            current = before;
        }
    }
}
