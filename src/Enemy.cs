using UnityEngine;

/// <summary>
/// An enemy of the level. It registers in EnemyController.Enemies under m_count while its scene
/// lives.
/// </summary>
public class Enemy : MonoBehaviour
{
    // 敌人的血量
    public EnemyHealth m_enemyHealth;
    // 敌人编号, 0 为开场展示的敌人
    public int m_count = 0;

    void Awake()
    {
        EnemyController.getInstance.Enemies[m_count] = this;
    }

    void OnDestroy()
    {
        Enemy registered;
        if (EnemyController.getInstance.Enemies.TryGetValue(m_count, out registered) && object.ReferenceEquals(registered, this))
        {
            EnemyController.getInstance.Enemies.Remove(m_count);
        }
    }
}
