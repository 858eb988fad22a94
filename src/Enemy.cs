using UnityEngine;

/// <summary>
/// An enemy of the level. It registers in EnemyController.Enemies under m_count while its scene
/// lives. Once the enemies have found the player, it fires at the player every m_fireInterval
/// seconds of play (the HUD shows the shot; there is no player health).
/// </summary>
public class Enemy : MonoBehaviour
{
    // 敌人的血量
    public EnemyHealth m_enemyHealth;
    // 敌人编号, 0 为开场展示的敌人
    public int m_count = 0;
    // 发现玩家后向玩家开枪的间隔 (秒)
    public float m_fireInterval = 2f;

    private float m_fireTime = 0;

    void Awake()
    {
        EnemyController.getInstance.Enemies[m_count] = this;
    }

    void Update()
    {
        if (!EnemyController.getInstance.m_enemyFindPlayer || m_enemyHealth.Blood <= 0 || GameDataControl.getInstance.m_gameType != 0
            || GameControl.getInstance.GameStatus != GameControl.enGameStatus.play || UIInputControl.getInstance.isBulletCameraRun)
        {
            return;
        }
        m_fireTime += Time.deltaTime;
        if (m_fireTime >= m_fireInterval)
        {
            m_fireTime = 0;
            UIInputControl.getInstance.EnemyShootBlood(transform);
        }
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
