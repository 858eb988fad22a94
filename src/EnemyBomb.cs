using UnityEngine;

/// <summary>
/// A barrel or grenade. Explode arms it; in its next Update it blows up once, killing every
/// living enemy within m_radius, and hides.
/// </summary>
public class EnemyBomb : MonoBehaviour
{
    // 爆炸半径
    public float m_radius = 10f;
    // 引爆它的那一枪的距离
    public float m_fireDistance = 0;
    // 炸死敌人的死亡方式
    public EnumDeath m_deathType = EnumDeath.BombDeath;

    private bool m_isArmed = false;
    private bool m_isExploded = false;

    public void Explode(GameObject source, bool byPlayer)
    {
        if (!m_isExploded)
        {
            m_isArmed = true;
        }
    }

    public bool isInRange(Vector3 pos)
    {
        return GameFunc.getInstance.GameDistance(transform.position, pos) <= m_radius;
    }

    void Update()
    {
        if (!m_isArmed)
        {
            return;
        }
        m_isArmed = false;
        m_isExploded = true;
        foreach (Enemy enemy in EnemyController.getInstance.Enemies.Values)
        {
            EnemyHealth health = enemy.m_enemyHealth;
            if (health.Blood > 0 && isInRange(enemy.transform.position))
            {
                health.CastBlood(health.Blood, m_deathType, m_fireDistance, false, false);
            }
        }
        gameObject.SetActive(false);
    }
}
