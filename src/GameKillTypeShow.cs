/*
 * Shows the kill hint whose index matches type and hides all hints 1.5 seconds of real time later;
 * a new call replaces the shown hint and restarts the timer.
 */
using UnityEngine;

/// <summary>
/// 击杀提示：1 击杀，2 爆头，0 不显示。按真实时间计时，慢动作中也一样长。
/// 挂在子弹镜头时仍显示的物体上，只开关 m_typeObjs。
/// </summary>
public class GameKillTypeShow : MonoBehaviour
{
    public GameObject[] m_typeObjs;  // 下标为类型：1 击杀，2 爆头（0 留空）

    private const float ShowTime = 1.5f;
    private float m_hideTime = -1;

    public void createNew(int type, bool isSlow)
    {
        for (int i = 0; i < m_typeObjs.Length; i++)
        {
            // A type outside the array's indices hides every entry; isSlow is not read.
            GameFunc.getInstance.ObjSetActive(m_typeObjs[i], i == type);
        }
        m_hideTime = Time.realtimeSinceStartup + ShowTime;
    }

    private void Update()
    {
        if (m_hideTime >= 0 && Time.realtimeSinceStartup >= m_hideTime)
        {
            m_hideTime = -1;
            for (int i = 0; i < m_typeObjs.Length; i++)
            {
                GameFunc.getInstance.ObjSetActive(m_typeObjs[i], false);
            }
        }
    }
}
