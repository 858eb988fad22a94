using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The level's enemies, keyed by Enemy.m_count, and their alert state. Once alerted (isPlay),
/// the enemies get away when m_gameTime seconds have passed.
/// </summary>
public class EnemyController
{
    private static EnemyController _instance = null;

    public Dictionary<int, Enemy> Enemies = new Dictionary<int, Enemy>();
    // 敌人是否已发现玩家
    public bool m_enemyFindPlayer = false;
    // 敌人发现玩家时玩家的位置
    public Vector3 m_playPoint = Vector3.zero;
    // 警觉后敌人逃离前的秒数
    public float m_gameTime = 60f;

    private bool m_isPlay = false;
    private float m_playStartTime = 0;

    public static EnemyController getInstance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new EnemyController();
            }
            return _instance;
        }
    }

    public bool isPlay
    {
        get
        {
            return m_isPlay;
        }
        set
        {
            if (value && !m_isPlay)
            {
                m_playStartTime = Time.time;
            }
            m_isPlay = value;
        }
    }

    public float getGameTime()
    {
        if (!m_isPlay)
        {
            return m_gameTime;
        }
        return Mathf.Max(0, m_gameTime - (Time.time - m_playStartTime));
    }
}
