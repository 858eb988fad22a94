using UnityEngine;

/// <summary>
/// An enemy's blood. At 0 the enemy dies once: it lies down, its colliders stop taking shots,
/// and when no enemy is left alive the level is won.
/// </summary>
public class EnemyHealth : MonoBehaviour
{
    // 死亡叫声 (isDeadAudio 时播放)
    public AudioClip m_deadClip;

    private float m_blood = 0;
    private float m_startBlood = 0;
    private bool m_isDead = false;

    public bool isDeadAudio { get; set; }

    public float Blood
    {
        get { return m_blood; }
    }

    /// <summary>
    /// The blood the enemy started with, for the health bar.
    /// </summary>
    public float StartBlood
    {
        get { return m_startBlood; }
    }

    void Awake()
    {
        m_startBlood = PlayerData.Instance.getMapBlood();
        m_blood = m_startBlood;
    }

    public void CastBlood(float blood, EnumDeath type, float distance, bool snooper, bool piercing)
    {
        if (m_isDead)
        {
            return;
        }
        m_blood = Mathf.Max(0, m_blood - blood);
        if (m_blood > 0)
        {
            return;
        }
        m_isDead = true;
        foreach (Collider item in GetComponentsInChildren<Collider>())
        {
            item.enabled = false;
        }
        transform.Rotate(-90, 0, 0);
        if (isDeadAudio && PlayerPrefs.GetInt("audioMusic") == 0 && m_deadClip != null)
        {
            AudioSource.PlayClipAtPoint(m_deadClip, transform.position);
        }
        foreach (Enemy enemy in EnemyController.getInstance.Enemies.Values)
        {
            if (enemy.m_enemyHealth.Blood > 0)
            {
                return;
            }
        }
        if (GameDataControl.getInstance.m_gameType == 0)
        {
            GameDataControl.getInstance.m_gameType = 1;
        }
    }
}
