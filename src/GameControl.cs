using UnityEngine;

/// <summary>
/// The level's state. Pause, resume and the end of the level go through GameStatus, which
/// drives the HUD. While a level is played it runs the level clock: a timed level whose time
/// runs out with an enemy alive is lost.
/// </summary>
public class GameControl : MonoBehaviour
{
    public enum enGameStatus
    {
        play,
        pause,
        gameover
    }

    // 限时关卡 (时间类型 1) 的剩余秒数, 从开始按钮算起
    public float m_levelTime = 90f;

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
        // 关卡计时: 开场展示后, 游戏进行中且尚未分出胜负时
        UIInputControl ui = UIInputControl.getInstance;
        if (m_gameStatus != enGameStatus.play || PlayerData.Instance.m_playerInScene == GameScene.GameShowPersonScene
            || ui.isBulletCameraRun || GameDataControl.getInstance.m_gameType != 0)
        {
            return;
        }
        m_levelTime = Mathf.Max(0, m_levelTime - Time.deltaTime);
        ui.setTimeType(m_levelTime);
        // 时间到而敌人未全灭: 失败
        int timeType = PlayerData.Instance.getMapTimeType();
        float timeLeft = timeType == 1 ? m_levelTime : EnemyController.getInstance.getGameTime();
        if (timeType != 0 && timeLeft <= 0)
        {
            ui.Dead();
        }
    }

    // 退出关卡: 场景卸载前不再计时 (HUD 已清空引用)
    public void clean()
    {
        _instance = null;
        enabled = false;
    }
}
