/*
 * Drives the player's side of a level: scope zoom on the main camera, firing with per-gun clips
 * and reloads, switching between the main and the other gun, and four timed props. The prop and
 * reload calls set deadlines that Update checks every unpaused frame, using scaled Time.time
 * except for slow time, which uses real time because it changes the time scale itself. On the
 * daily map the daily gun is used, no ammo is spent, and reload and gun change do nothing. All
 * state is shown through the UIInputControl HUD.
 */
using UnityEngine;

/// <summary>
/// The player: scope, shooting, clip and reload, gun change and the in-game props, shown through
/// the HUD (UIInputControl).
/// </summary>
public class Player : MonoBehaviour
{
    // 热成像效果
    public SnooperEffect m_SnooperEffect;
    // 枪的模型, 子弹摄像机运行时隐藏
    public GameObject m_GunObj;
    // 枪的图片, 按枪类型 (类型 1 到 3 对应下标 0 到 2)
    public Texture[] m_GunTextures;
    // 火力支援数量
    public UILabel m_BombNumLabel;
    // 观察员(目标指引)数量
    public UILabel m_TargetFindNumLabel;
    // 时间凝聚数量
    public UILabel m_SlowTimeNumLabel;
    // 穿甲子弹数量
    public UILabel m_SpecialBulletNumLabel;

    private const float FireInterval = 0.15f;   // 类型 2, 3 连发间隔
    /// <summary>
    /// Reload length in scaled seconds, compared against Time.time.
    /// </summary>
    private const float ReloadTime = 2f;
    private const float SlowTime = 5f;          // 真实秒数
    /// <summary>
    /// During slow time fixedDeltaTime is scaled by the same factor, so physics still steps every
    /// 0.02 real seconds, because 0.006 / 0.3 = 0.02.
    /// </summary>
    private const float SlowScale = 0.3f;
    private const float SpotterTime = 5f;
    /// <summary>
    /// The delay is in scaled seconds, so under slow time at 0.3 it takes about 2 / 0.3 = 6.7 real
    /// seconds.
    /// </summary>
    private const float FireInHomeDelay = 2f;

    private static Player _instance = null;
    private Camera m_mainCamera;
    private bool m_isDaily;
    private int m_gunIndex = 0;                 // 0 主枪, 1 副枪
    /// <summary>
    /// Each gun keeps its own clip across gun changes, and -1 makes loadGun fill it on first use.
    /// </summary>
    private int[] m_clips = { -1, -1 };         // 两把枪各自的子弹, -1 为未装
    private enGunInfoType m_gunType;
    private float m_damage;
    private float m_maxZoom = 1;
    private int m_clipMax;
    private float m_zoom = 1;
    private bool m_gunAim = false;
    private bool m_isGameOver = false;
    private bool m_shootLock = false;
    /// <summary>
    /// Earliest Time.time at which the next automatic shot may fire.
    /// </summary>
    private float m_nextShootTime = 0;
    private bool m_isReload = false;
    private float m_reloadEnd;
    private bool m_isSnooper = false;
    private bool m_isPauseSnooper = false;
    private bool m_isPiercing = false;
    private bool m_isSlow = false;
    private float m_slowEnd;
    private bool m_isSpotter = false;
    private float m_spotterEnd;
    private bool m_isFireInHome = false;
    private float m_fireInHomeTime;

    /// <summary>
    /// Finds the scene's Player on first use and caches it, and clean clears the cache.
    /// </summary>
    public static Player getInstance
    {
        get
        {
            if (_instance == null)
            {
                _instance = (Player)FindObjectOfType(typeof(Player));
            }
            return _instance;
        }
    }

    public bool isSnooper { get { return m_isSnooper; } }
    public bool isPiercing { get { return m_isPiercing; } }
    public bool isSlow { get { return m_isSlow; } }

    void Start()
    {
        m_mainCamera = Gun.getInstance.m_MainCameraObj.camera;
        // This must be set before loadGun, which picks the gun source from it.
        m_isDaily = PlayerData.Instance.getStartGameType() == MapType.DailyMap;
        loadGun(0);
        UpdatePropsNum();
    }

    void Update()
    {
        // While paused no deadline is checked, and an expired one is handled in the first unpaused
        // frame.
        if (GameControl.getInstance.GameStatus == GameControl.enGameStatus.pause)
        {
            return;
        }
        UIInputControl hud = UIInputControl.getInstance;
        // A finished reload fills the clip to full, whatever was left in it.
        if (m_isReload && Time.time >= m_reloadEnd)
        {
            m_isReload = false;
            m_clips[m_gunIndex] = m_clipMax;
            showClip();
        }
        // Real time is used because Time.time itself runs at 0.3 speed here, so 5 real seconds
        // cover only 1.5 game seconds.
        if (m_isSlow && Time.realtimeSinceStartup >= m_slowEnd)
        {
            stopSlow();
        }
        if (m_isSpotter && Time.time >= m_spotterEnd)
        {
            m_isSpotter = false;
            hud.m_UISignsParent.gameObject.SetActive(false);
            hud.setPropEffect(false, 4);
        }
        // When the delay ends, CastBlood is called on every enemy still alive with its full
        // remaining blood as a bomb death, and then the HUD's StopPlay(1) runs. If the game is
        // over or the bullet camera runs, the prop is spent with no effect.
        if (m_isFireInHome && Time.time >= m_fireInHomeTime)
        {
            m_isFireInHome = false;
            hud.setPropEffect(false, 1);
            if (!m_isGameOver && !hud.isBulletCameraRun)
            {
                foreach (Enemy enemy in EnemyController.getInstance.Enemies.Values)
                {
                    EnemyHealth health = enemy.m_enemyHealth;
                    if (health.Blood > 0)
                    {
                        health.CastBlood(health.Blood, EnumDeath.BombDeath, GameFunc.getInstance.GameDistance(transform.position, enemy.transform.position), false, false);
                    }
                }
                hud.StopPlay(1);
            }
        }
    }

    /// <summary>
    /// Takes gun 0 (main) or 1 (other) in hand with its own clip; the daily map has the daily gun
    /// at its full upgrade.
    /// </summary>
    private void loadGun(int index)
    {
        m_gunIndex = index;
        if (m_isDaily)
        {
            GunStruct gun = PlayerData.Instance.getDailyGun();
            m_gunType = (enGunInfoType)gun.m_gunType;
            m_damage = gun.getDamage();
            m_maxZoom = PlayerData.Instance.getDailyGunMaxZoom();
            m_clipMax = PlayerData.Instance.getDailyGunMaxClip();
        }
        else
        {
            // getOhterGun may return null, and GunChange checks for that before index 1 is ever
            // loaded.
            PlayerGunStruct gun = index == 0 ? PlayerData.Instance.getMainGun() : PlayerData.Instance.getOhterGun();
            m_gunType = (enGunInfoType)gun.GunType;
            m_damage = gun.Damage;
            m_maxZoom = gun.Zoom;
            m_clipMax = (int)gun.Clip;
        }
        // Only an untouched clip is filled, so switching back to a gun does not refill a partly
        // used clip.
        if (m_clips[index] < 0)
        {
            m_clips[index] = m_clipMax;
        }
        Gun.getInstance.mainGunType = m_gunType;
        UIInputControl hud = UIInputControl.getInstance;
        hud.setGunInfoType(new GunInfo(m_gunType, m_GunTextures[(int)m_gunType - 1]));
        showClip();
        // Each gun is taken in hand at its full zoom.
        SetGunAimSlider(1);
    }

    private void showClip()
    {
        // For example, 3 rounds left in a 5-round clip shows "3/5".
        UIInputControl.getInstance.CartridgeLabel = m_clips[m_gunIndex] + "/" + m_clipMax;
    }

    // 关镜, 不改 HUD (HUD 已自己隐藏面板)
    private void closeScope()
    {
        m_gunAim = false;
        m_mainCamera.fieldOfView = 60;
    }

    private void stopSlow()
    {
        // The guard means calls made while slow time is off leave Time.timeScale and the HUD as
        // they are.
        if (m_isSlow)
        {
            m_isSlow = false;
            Time.timeScale = 1;
            // Restores the default step that useSlow scaled by SlowScale.
            Time.fixedDeltaTime = 0.02f;
            UIInputControl.getInstance.setPropEffect(false, 3);
        }
    }

    public bool GunAim
    {
        get
        {
            return m_gunAim;
        }
        set
        {
            m_gunAim = value;
            // Zoom divides the field of view, so at 4x the camera uses 60 / 4 = 15 degrees.
            m_mainCamera.fieldOfView = value ? 60f / m_zoom : 60f;
            UIInputControl.getInstance.setAimActive(value);
            UIInputControl.getInstance.setAimBtnObj(value);
        }
    }

    public float aimScale
    {
        get
        {
            // This is the ratio of the current field of view to the unzoomed one, for example 0.25
            // at 4x, and 1 when not aiming.
            return m_gunAim ? m_mainCamera.fieldOfView / 60f : 1f;
        }
    }

    /// <summary>
    /// value 0 gives no zoom (1x), 1 the gun's full zoom.
    /// </summary>
    public void SetGunAimSlider(float value)
    {
        // The slider maps linearly from 1x to the gun's maximum zoom, so with a maximum of 5, a
        // value of 0.5 gives 1 + 0.5 * 4 = 3.
        m_zoom = 1 + Mathf.Clamp01(value) * (m_maxZoom - 1);
        if (m_gunAim)
        {
            m_mainCamera.fieldOfView = 60f / m_zoom;
        }
        // The HUD shows the zoom with one decimal, such as "3.0".
        UIInputControl.getInstance.setAimPress(m_zoom.ToString("f1"));
    }

    public string getAimDistanceStr()
    {
        return Mathf.RoundToInt(Gun.getInstance.getAimDistance()) + "m";
    }

    public string getShootNameStr()
    {
        Enemy enemy = Gun.getInstance.getAimEnemy();
        return enemy != null ? enemy.gameObject.name : string.Empty;
    }

    public Color getShootNameColor()
    {
        return Gun.getInstance.getAimEnemy() != null ? Color.red : Color.white;
    }

    public float getShootNamePercent()
    {
        Enemy enemy = Gun.getInstance.getAimEnemy();
        if (enemy == null)
        {
            // -1 marks that no enemy is aimed at, which is distinct from a dead enemy at 0.
            return -1;
        }
        return enemy.m_enemyHealth.Blood / enemy.m_enemyHealth.StartBlood;
    }

    public bool GunShoot()
    {
        UIInputControl hud = UIInputControl.getInstance;
        // A shot needs the play state, no bullet camera, the game not over, no reload, the trigger
        // released since the last single shot and the fire interval passed, and a refusal returns
        // false with no side effects.
        if (GameControl.getInstance.GameStatus != GameControl.enGameStatus.play || hud.isBulletCameraRun || m_isGameOver || m_isReload || m_shootLock || Time.time < m_nextShootTime)
        {
            return false;
        }
        // An empty clip starts a reload instead of firing, so pressing fire on empty reloads.
        if (m_clips[m_gunIndex] <= 0)
        {
            GunMagazines();
            return false;
        }
        // Daily guns never spend ammo, so their clip never empties.
        if (!m_isDaily)
        {
            m_clips[m_gunIndex]--;
        }
        if (m_gunType == enGunInfoType.Gun_Type_1)
        {
            // 单发: 松开射击键前不再开火
            m_shootLock = true;
        }
        else
        {
            // The interval is measured in scaled time, so automatic fire slows down with the game
            // under slow time.
            m_nextShootTime = Time.time + FireInterval;
        }
        showClip();
        hud.shootMusic();
        if (!m_gunAim)
        {
            hud.alsoFire();
        }
        Gun.getInstance.Fire(m_damage, m_isPiercing);
        // A piercing round is spent on this one shot, and the flag already went to Fire above.
        if (m_isPiercing)
        {
            m_isPiercing = false;
            hud.setPropEffect(false, 2);
        }
        return true;
    }

    public void GunShootOver()
    {
        m_shootLock = false;
    }

    public void GunChange()
    {
        // Does nothing on the daily map or when there is no second gun.
        if (m_isDaily || PlayerData.Instance.getOhterGun() == null)
        {
            return;
        }
        // A running reload is cancelled and its bar hidden, leaving the old clip as it was, and
        // the scope is closed before the new gun's zoom is set.
        m_isReload = false;
        UIInputControl.getInstance.m_gunLoad.gameObject.SetActive(false);
        GunAim = false;
        loadGun(1 - m_gunIndex);
    }

    public void GunMagazines()
    {
        // There is no reload on the daily map, while a reload runs, or when the clip is full.
        if (m_isDaily || m_isReload || m_clips[m_gunIndex] >= m_clipMax)
        {
            return;
        }
        m_isReload = true;
        m_reloadEnd = Time.time + ReloadTime;
        // The HUD bar gets the same length, so it fills in step with the deadline that Update
        // checks.
        UIInputControl.getInstance.setLoadTime(ReloadTime);
    }

    public enGunInfoType getGunType()
    {
        // Returns the type that loadGun last set on Gun.
        return Gun.getInstance.mainGunType;
    }

    public void useSnooper()
    {
        // While isPauseSnooper is set, toggling is ignored.
        if (m_isPauseSnooper)
        {
            return;
        }
        m_isSnooper = !m_isSnooper;
        m_SnooperEffect.snooperEffect = m_isSnooper;
    }

    public bool isPauseSnooper
    {
        set
        {
            m_isPauseSnooper = value;
            // Pausing also turns thermal off, and unpausing does not turn it back on.
            if (value && m_isSnooper)
            {
                m_isSnooper = false;
                m_SnooperEffect.snooperEffect = false;
            }
        }
    }

    public bool openPiercing()
    {
        // An active prop returns true without spending another, and the other three props do the
        // same.
        if (m_isPiercing)
        {
            return true;
        }
        // A false from PlayerData leaves every state unchanged.
        if (!PlayerData.Instance.castSpecilalBullet(1))
        {
            return false;
        }
        m_isPiercing = true;
        UIInputControl.getInstance.setPropEffect(true, 2);
        UpdatePropsNum();
        return true;
    }

    public bool useSlow()
    {
        if (m_isSlow)
        {
            return true;
        }
        if (!PlayerData.Instance.castSlowTime(1))
        {
            return false;
        }
        m_isSlow = true;
        // The deadline is in real time because Time.time slows to 0.3 speed from the next line on.
        m_slowEnd = Time.realtimeSinceStartup + SlowTime;
        Time.timeScale = SlowScale;
        Time.fixedDeltaTime = 0.02f * SlowScale;
        UIInputControl.getInstance.setPropEffect(true, 3);
        UpdatePropsNum();
        return true;
    }

    public bool useSpotter()
    {
        if (m_isSpotter)
        {
            return true;
        }
        if (!PlayerData.Instance.castTargetFind(1))
        {
            return false;
        }
        m_isSpotter = true;
        m_spotterEnd = Time.time + SpotterTime;
        UIInputControl.getInstance.m_UISignsParent.gameObject.SetActive(true);
        UIInputControl.getInstance.setPropEffect(true, 4);
        UpdatePropsNum();
        return true;
    }

    public bool useFireInHome()
    {
        if (m_isFireInHome)
        {
            return true;
        }
        if (!PlayerData.Instance.castBombNum(1))
        {
            return false;
        }
        m_isFireInHome = true;
        // Only the delay starts here, and the kill itself happens in Update.
        m_fireInHomeTime = Time.time + FireInHomeDelay;
        UIInputControl.getInstance.setPropEffect(true, 1);
        UpdatePropsNum();
        return true;
    }

    public void UpdatePropsNum()
    {
        // Refreshes all four prop labels from PlayerData after one is spent.
        m_BombNumLabel.text = PlayerData.Instance.getBombNum().ToString();
        m_TargetFindNumLabel.text = PlayerData.Instance.getTargetFind().ToString();
        m_SlowTimeNumLabel.text = PlayerData.Instance.getSlowTime().ToString();
        m_SpecialBulletNumLabel.text = PlayerData.Instance.getSpecilalBullet().ToString();
    }

    public void GameOver()
    {
        // This blocks further shots and any pending fire-support kill, and restores normal time.
        m_isGameOver = true;
        closeScope();
        stopSlow();
    }

    public void Dead()
    {
        GameDataControl.getInstance.m_gameType = 2;
    }

    public void BulletCameraRun()
    {
        closeScope();
        stopSlow();
        m_GunObj.SetActive(false);
    }

    // 退出关卡: 场景卸载前道具计时不再结束 (HUD 已清空引用)
    public void clean()
    {
        // Clearing _instance makes the next getInstance search the scene again instead of
        // returning this one.
        _instance = null;
        enabled = false;
    }
}
