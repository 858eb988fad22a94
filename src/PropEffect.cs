using UnityEngine;

/// <summary>
/// 道具生效时的屏幕效果。
/// </summary>
public class PropEffect : MonoBehaviour
{
    public GameObject[] m_effects;  // 下标为道具 id：1 火力支援，2 穿透弹，3 减速，4 观察员（0 留空）

    public void openEffect(int status)
    {
        m_effects[status].SetActive(true);
    }

    public void closeEffect(int status)
    {
        m_effects[status].SetActive(false);
    }
}
