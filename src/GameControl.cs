using UnityEngine;

/// <summary>
/// The level's state. Pause, resume and the end of the level go through GameStatus, which
/// drives the HUD.
/// </summary>
public class GameControl : MonoBehaviour
{
    public enum enGameStatus
    {
        play,
        pause,
        gameover
    }

    private static GameControl _instance = null;
    private enGameStatus m_gameStatus = enGameStatus.play;
    private bool m_isGameOver = false;

    public static GameControl getInstance
    {
        get
        {
            if (_instance == null)
            {
                _instance = (GameControl)FindObjectOfType(typeof(GameControl));
            }
            return _instance;
        }
    }

    public enGameStatus GameStatus
    {
        get
        {
            return m_gameStatus;
        }
        set
        {
            enGameStatus last = m_gameStatus;
            m_gameStatus = value;
            if (last == enGameStatus.play && value == enGameStatus.pause)
            {
                UIInputControl.getInstance.PauseGame();
            }
            else if (last == enGameStatus.pause && value == enGameStatus.play)
            {
                UIInputControl.getInstance.ResumeGame();
            }
            else if (value == enGameStatus.gameover && !m_isGameOver)
            {
                m_isGameOver = true;
                UIInputControl.getInstance.GameOver();
            }
        }
    }

    void Awake()
    {
        // 新关卡: 清除上一关的状态
        GameDataControl.getInstance.m_gameType = 0;
        EnemyController.getInstance.m_enemyFindPlayer = false;
        EnemyController.getInstance.isPlay = false;
        GameTime.playerShoot = false;
    }

    void Start()
    {
        UIInputControl.getInstance.StartShow();
        Enemy first;
        if (EnemyController.getInstance.Enemies.TryGetValue(0, out first))
        {
            UIInputControl.getInstance.StartShowByEnemy(first.transform);
        }
    }

    void Update()
    {
        PlayerData.Instance.shouldInUpdate();
    }

    public void clean()
    {
        _instance = null;
    }
}
