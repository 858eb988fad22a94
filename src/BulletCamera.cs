/*
 * Runs a slow-motion follow camera for a fired shot. shoot takes up to three bullet objects, the
 * ray and its raycast hits, freezes Time.timeScale, hides the main and gun cameras and then moves
 * the bullets itself. Each unpaused frame, shootUpdate carries them along precomputed waypoints
 * until the lead bullet reaches the first hit. stopUpdate then walks them through each remaining
 * hit, and BulletHitEffect applies damage, explosions or debris for each one in order. Once the
 * hits are used up, stopCamera plays a timed orbit, restores time, gives the bullets physics
 * velocity and tells UIInputControl the sequence is over.
 */
using UnityEngine;

public class BulletCamera : MonoBehaviour
{
    private Transform m_selfTransform;
    private Camera m_selfCamera;
    /// <summary>
    /// Up to three bullet transforms; slot 0 leads, as the camera follows it and every hit test
    /// measures from it.
    /// </summary>
    private Transform[] m_TargetTransform = new Transform[3];
    //控制摄像机的位置，注意设置Layer层
    public GameObject m_MainCamera;
    public GameObject m_GunCamera;
    public GameObject m_UIRoot;
    /// <summary>
    /// m_isShoot marks the flight phase run by shootUpdate; m_isShootStop marks the hit and ending
    /// phase run by stopUpdate and stopCamera.
    /// </summary>
    private bool m_isShoot = false;
    private bool m_isShootStop = false;
    /// <summary>
    /// Frame counter for stopCamera's ending sequence, set back to 0 when it finishes or times out.
    /// </summary>
    private int m_showNum = 0;
    /// <summary>
    /// Frames in the first flight stage; the second stage lasts a further 100 frames, after which
    /// the bullets home in on the hit point.
    /// </summary>
    private int m_nMoveTimeDefault = 50;
    private int m_nMoveTime = 0;
    private Bullet[] m_Bullets = new Bullet[3];
    //移动时的速度
    private Vector3 m_speed;
    //射线检测子弹打到的地方  
    private RaycastHit[] m_info = null;
    /// <summary>
    /// 怪物信息特效
    /// </summary>
    public GameObject m_Bullet_Enemy_Hit = null;
    public GameObject m_Bullet_Enemy_Hit_2 = null;
    /// <summary>
    /// 木箱命中点特效
    /// </summary>
    public GameObject m_Bullet_Mu_Hit = null;
    /// <summary>
    /// 石子命中点特效
    /// </summary>
    public GameObject m_Bullet_Hit = null;
    //子弹的运行轨迹特效
    public GameObject m_Bullet = null;

    /// <summary>
    /// Per-bullet waypoints: 0 is the start, 1 and 2 lie a little ahead along the bullet's forward,
    /// and 3 is the first hit point shifted by the bullet's offset from bullet 0, so the group
    /// keeps its spacing at impact.
    /// </summary>
    private Vector3[] m_Camera_pos_0 = new Vector3[3];
    private Vector3[] m_Camera_pos_1 = new Vector3[3];
    private Vector3[] m_Camera_pos_2 = new Vector3[3];
    private Vector3[] m_Camera_pos_3 = new Vector3[3];
    /// <summary>
    /// Growing per-frame lerp factor for the homing stage; it rises by m_Log each frame until it
    /// reaches at least 0.1.
    /// </summary>
    private float _scale = 0.001f;

    private float m_Log;
    //声音
    public AudioClip m_BulletEnd_Audio1 = null;
    public AudioClip m_BulletEnd_Audio2 = null;
    private AudioSource m_AudioSource;
    //锁定CCS操作
    private bool _isBulletCameraRun = false;
    /// <summary>
    /// Index into m_info of the next hit still to be reached; BulletHitEffect advances it, so
    /// stopCamera looks at the entry before it.
    /// </summary>
    private int nInfoStartNum = 0;
    /// <summary>
    /// True until the first hit of a shot; while it is set, a hit also spawns the enemy hit effect
    /// and the kill type is shown once.
    /// </summary>
    private bool _enemyDeathShow = true;
    private int _enemyDeathType = 0;
    /// <summary>
    /// Exponent for the ending orbit speed, which stopCamera steps up and then down.
    /// </summary>
    private float m_add = -1;
    /// <summary>
    /// Seconds the ending may run in real time; stopCamera adds realtimeSinceStartup to turn it
    /// into a deadline and sets it back to 4 afterwards.
    /// </summary>
    private float m_OverTime = 4;

    void Start()
    {
        m_selfTransform = transform;
        m_selfCamera = GetComponent<Camera>();
        m_AudioSource = GetComponent<AudioSource>();
    }
    void Update()
    {
        // Only a pause stops the phases; while timeScale is 0, Time.deltaTime is 0, so the phases
        // step by frame count rather than by elapsed time.
        if (GameControl.getInstance.GameStatus == (GameControl.enGameStatus.pause))
        {
            return;
        }
        shootUpdate();
        stopUpdate();
    }
    /// <summary>
    /// Starts a sequence unless one is running. info needs at least one hit and bullet[0] needs a
    /// Bullet component, because its camera anchor and m_info[0] are read unconditionally; each
    /// bullet keeps its array index as its slot.
    /// </summary>
    public void shoot(GameObject[] bullet, Ray ray, RaycastHit[] info, int nGunType)
    {
        if (_isBulletCameraRun)
        {
            return;
        }
        if (m_isShoot == false && bullet != null && !_isBulletCameraRun)
        {
            _isBulletCameraRun = true;
            gameObject.GetComponent<AudioListener>().enabled = true;
            m_selfCamera.enabled = true;
            UIInputControl.getInstance.BulletCameraRun();
            for (int i = 0; i < bullet.Length; ++i)
            {
                if (bullet[i] != null)
                {
                    m_TargetTransform[i] = bullet[i].transform;
                    m_Bullets[i] = bullet[i].GetComponent<Bullet>();
                    if (m_Bullets[i] != null)
                    {
                        m_Bullets[i].CameraRun();
                        m_Bullets[i].setBulletSpeed(false);
                    }
                }
            }
            // The camera starts at the lead bullet's own camera anchor, facing the bullet.
            m_selfTransform.position = m_Bullets[0].m_Bullet_Camera_Pos.transform.position;
            m_selfTransform.LookAt(m_TargetTransform[0].position);
            m_info = info;
            for (int i = 0; i < m_TargetTransform.Length; i++)
            {
                if (m_TargetTransform[i] != null)
                {
                    // For slot 1, for example, waypoint 1 lies 0.2 and waypoint 2 lies 0.5 units
                    // ahead of the start.
                    m_Camera_pos_0[i] = bullet[i].transform.position;
                    m_Camera_pos_1[i] = m_Camera_pos_0[i] + bullet[i].transform.forward * (0.1f + i * 0.1f);
                    m_Camera_pos_2[i] = m_Camera_pos_0[i] + bullet[i].transform.forward * (0.4f + i * 0.1f);
                    m_Camera_pos_3[i] = m_info[0].point + m_Camera_pos_0[i] - m_Camera_pos_0[0];
                }
            }
            // Example: a distance of 1000 gives val 2, a log base of about 1.11 and m_Log about
            // 0.0033. From about 500 to 900 the base is below 1 while val is above 1, so the log
            // is negative; its size is taken, or the factor would shrink and the bullets never arrive.
            float val = GameFunc.getInstance.GameDistance(m_info[0].point, m_TargetTransform[0].position) * 0.002f;
            m_Log = Mathf.Abs(Mathf.Log(val, (Mathf.Pow(1.5f, val) - 1) * 0.65f + 0.3f)) * 5e-4f;
            m_nMoveTime = 0;
            // Each shot starts from the first frame's factor, step and kill-type display.
            _scale = 0.001f;
            m_add = -1;
            _enemyDeathShow = true;
            // With time frozen, physics no longer moves the bullets, so the Update phases place
            // them by hand.
            Time.timeScale = 0f;
            // Kept for stopCamera, which launches the bullets along this direction when time
            // resumes.
            m_speed = ray.direction;
            //隐藏弓箭和枪
            m_selfCamera.fieldOfView = 60;
            m_MainCamera.SetActive(false);
            m_GunCamera.SetActive(false);
            gameObject.SetActive(true);
            m_isShoot = true;
            if (PlayerPrefs.GetInt("audioMusic") == 0)
            {
                m_AudioSource.PlayOneShot(m_BulletEnd_Audio1);
            }

        }
    }
    /// <summary>
    /// 子弹执行
    /// </summary>
    private void shootUpdate()
    {
        if (m_isShoot)
        {
            // Ends the flight as soon as the lead bullet is within 0.3 of the first hit point,
            // whatever stage it is in; nInfoStartNum is 0 here because stopCamera resets it.
            if (GameFunc.getInstance.GameDistance(m_info[nInfoStartNum].point, m_TargetTransform[0].position) < 0.3f) { BulletHitEffect(true); m_isShoot = false; m_isShootStop = true; return; }
            m_nMoveTime++;
            if (m_nMoveTime < m_nMoveTimeDefault)
            {
                // Stage 1, frames 1 to 49: lerp runs from 0.02 to 0.98 between waypoints 0 and 1,
                // so frame 25 gives 0.5; the camera closes 1% of its gap to the bullet each frame.
                float lerp = (m_nMoveTime) * 0.02f;
                for (int i = 0; i < m_TargetTransform.Length; i++)
                {
                    if (m_TargetTransform[i] != null)
                    {
                        m_TargetTransform[i].position = Vector3.Lerp(m_Camera_pos_0[i], m_Camera_pos_1[i], lerp);
                    }
                }
                m_selfTransform.position = Vector3.Lerp(m_selfTransform.position, m_TargetTransform[0].position, 0.01f);
                m_selfTransform.LookAt(m_TargetTransform[0].position);
            }
            else if (m_nMoveTime < (m_nMoveTimeDefault + 100))
            {
                // Stage 2, frames 50 to 149: lerp runs from 0 to 0.99 toward waypoint 2, while the
                // field of view narrows by 0.2 each frame, from 60 to 40 over the stage.
                float lerp = (m_nMoveTime - m_nMoveTimeDefault) * 0.01f;
                for (int i = 0; i < m_TargetTransform.Length; i++)
                {
                    if (m_TargetTransform[i] != null)
                    {
                        m_TargetTransform[i].position = Vector3.Lerp(m_Camera_pos_1[i], m_Camera_pos_2[i], lerp);
                    }
                    if (m_Bullets[i] != null)
                    {
                        m_Bullets[i].setBulletSpeed(false);
                    }
                }
                m_selfCamera.fieldOfView -= 0.2f;
                m_selfTransform.position = Vector3.Lerp(m_selfTransform.position, m_TargetTransform[0].position, 0.02f);
                m_selfTransform.LookAt(m_TargetTransform[0].position);
            }
            else if (m_nMoveTime >= (m_nMoveTimeDefault + 100))
            {
                // Stage 3: lerp is the number of frames past 150 times _scale. Each frame lerps
                // from the current position, so the bullets close a growing share of the remaining
                // gap; 20 frames in with _scale 0.01 gives 0.2, and Vector3.Lerp clamps it at 1.
                float lerp = (m_nMoveTime - m_nMoveTimeDefault - 100) * _scale;
                if (_scale < 0.1f) _scale += m_Log;
                for (int i = 0; i < m_TargetTransform.Length; i++)
                {
                    if (m_TargetTransform[i] != null)
                    {
                        m_TargetTransform[i].position = Vector3.Lerp(m_TargetTransform[i].position, m_Camera_pos_3[i], lerp);
                    }
                    if (m_Bullets[i] != null)
                    {
                        m_Bullets[i].setBulletSpeed(true);
                    }
                }

                // The camera trails toward the hit point only while it is more than 5 units away,
                // so it stops short and keeps the bullet in view.
                if (GameFunc.getInstance.GameDistance(m_info[nInfoStartNum].point, m_selfTransform.position) > 5.0f)
                {

                    m_selfTransform.position = Vector3.Lerp(m_selfTransform.position, m_info[nInfoStartNum].point, lerp * 0.8f);
                    m_selfTransform.LookAt(m_TargetTransform[0].position);
                }
            }
        }
    }
    /// <summary>
    /// Handles the hit at nInfoStartNum according to its collider's tag, then moves on to the next
    /// hit. Enemy branches deal damage equal to the remaining Blood and set the kill type (2 for a
    /// head, 1 otherwise), but only while the enemy still has Blood. Other tags leave
    /// _enemyDeathType unchanged, and a tag that matches no branch just advances the index.
    /// </summary>
    private void BulletHitEffect(bool isEffected = false)
    {
        EnemyHealth enemyHealth;
        GameObject obj;
        Transform target = m_info[nInfoStartNum].collider.gameObject.transform;
        if (target.tag.CompareTo("Enemy_head") == 0)
        {
            enemyHealth = target.GetComponentInParent<EnemyHealth>();
            if (enemyHealth != null && enemyHealth.Blood > 0)
            {
                enemyHealth.isDeadAudio = true;
                enemyHealth.CastBlood(enemyHealth.Blood, EnumDeath.KillHeadDeath, Gun.getInstance.getAimDistance(), Player.getInstance.isSnooper, Player.getInstance.isPiercing);
                _enemyDeathType = 2;
            }
            // The impact effect faces the surface normal and is parented to the hit collider, so
            // it moves with the enemy.
            obj = Instantiate(m_Bullet_Hit, m_info[nInfoStartNum].point, target.rotation) as GameObject;
            obj.transform.forward = m_info[nInfoStartNum].normal;
            obj.transform.parent = target;
            if (_enemyDeathShow)
            {
                obj = Instantiate(m_Bullet_Enemy_Hit, m_info[nInfoStartNum].point, target.rotation) as GameObject;
                obj.transform.forward = m_info[nInfoStartNum].normal;
                obj.transform.parent = target;
            }
        }
        else if (target.tag.CompareTo("Enemy_head2") == 0)
        {
            enemyHealth = target.GetComponentInParent<EnemyHealth>();
            if (enemyHealth != null && enemyHealth.Blood > 0)
            {
                enemyHealth.isDeadAudio = true;
                enemyHealth.CastBlood(enemyHealth.Blood, EnumDeath.CastBlood, Gun.getInstance.getAimDistance(), Player.getInstance.isSnooper, Player.getInstance.isPiercing);
                _enemyDeathType = 1;
            }
            obj = Instantiate(m_Bullet_Hit, m_info[nInfoStartNum].point, target.rotation) as GameObject;
            obj.transform.forward = m_info[nInfoStartNum].normal;
            obj.transform.parent = target;
            if (_enemyDeathShow)
            {
                obj = Instantiate(m_Bullet_Enemy_Hit, m_info[nInfoStartNum].point, target.rotation) as GameObject;
                obj.transform.forward = m_info[nInfoStartNum].normal;
                obj.transform.parent = target;
            }
        }
        else if (target.tag.CompareTo("Enemy_body") == 0)
        {
            enemyHealth = target.GetComponentInParent<EnemyHealth>();
            if (enemyHealth != null && enemyHealth.Blood > 0)
            {
                enemyHealth.isDeadAudio = true;
                enemyHealth.CastBlood(enemyHealth.Blood, EnumDeath.CastBlood, Gun.getInstance.getAimDistance(), Player.getInstance.isSnooper, Player.getInstance.isPiercing);
                _enemyDeathType = 1;
            }
            obj = Instantiate(m_Bullet_Hit, m_info[nInfoStartNum].point, target.rotation) as GameObject;
            obj.transform.forward = m_info[nInfoStartNum].normal;
            obj.transform.parent = target;
            if (_enemyDeathShow)
            {
                obj = Instantiate(m_Bullet_Enemy_Hit, m_info[nInfoStartNum].point, target.rotation) as GameObject;
                obj.transform.forward = m_info[nInfoStartNum].normal;
                obj.transform.parent = target;
            }
        }
        else if (target.tag.CompareTo("Enemy_FD_2") == 0)
        {
            // This tag reacts only on map region 1, primary 1; anywhere else the hit passes
            // without effect.
            if (PlayerData.Instance.MapRegion == 1 && PlayerData.Instance.MapPrimary == 1)
            {
                enemyHealth = target.GetComponentInParent<EnemyHealth>();
                if (enemyHealth != null && enemyHealth.Blood > 0)
                {
                    enemyHealth.isDeadAudio = true;
                    enemyHealth.CastBlood(enemyHealth.Blood, EnumDeath.CastBlood, Gun.getInstance.getAimDistance(), Player.getInstance.isSnooper, Player.getInstance.isPiercing);
                    _enemyDeathType = 1;
                }
                obj = Instantiate(m_Bullet_Hit, m_info[nInfoStartNum].point, target.rotation) as GameObject;
                obj.transform.forward = m_info[nInfoStartNum].normal;
                obj.transform.parent = target;
                if (_enemyDeathShow)
                {
                    obj = Instantiate(m_Bullet_Enemy_Hit, m_info[nInfoStartNum].point, target.rotation) as GameObject;
                    obj.transform.forward = m_info[nInfoStartNum].normal;
                    obj.transform.parent = target;
                }
            }
        }
        else if (target.tag.CompareTo("bomb_youtong") == 0 || target.tag.CompareTo("bomb_shoulei") == 0)
        {
            // Expects an EnemyBomb on a parent; the fire distance and death type are set right
            // after Explode is called.
            EnemyBomb enemyBomb = target.GetComponentInParent<EnemyBomb>();
            enemyBomb.Explode(null, true);
            enemyBomb.m_fireDistance = Gun.getInstance.getAimDistance();
            enemyBomb.m_deathType = EnumDeath.BombDeath;
            TSingleton<CollectData>.Instance.m_collect.setBomb(Gun.getInstance.getAimDistance());
        }
        else if (target.tag.CompareTo("SceneMu") == 0)
        {
            GameObject hit = null;
            BreakBoxTag boxTag = target.GetComponent<BreakBoxTag>();
            if (boxTag != null)
            {
                // isBreak is cleared first so a box breaks only once; the broken copy takes the
                // box's material and the intact box is hidden.
                if (boxTag.isBreak)
                {
                    boxTag.isBreak = false;
                    hit = Instantiate(Gun.getInstance.m_BoxHit, target.position, target.rotation) as GameObject;
                    hit.transform.parent = Gun.getInstance.m_BulletParent;
                    hit.GetComponent<BreakBox>().setMaterials((target.renderer.material));
                    target.gameObject.SetActive(false);
                }
            }
            else
            {
                hit = Instantiate(m_Bullet_Mu_Hit, m_info[nInfoStartNum].point, target.rotation) as GameObject;
                hit.transform.forward = m_info[nInfoStartNum].normal;
                hit.transform.parent = Gun.getInstance.m_BulletParent;
            }
        }
        nInfoStartNum++;
        // The kill type appears once per shot, on the first hit.
        if (_enemyDeathShow)
        {
            _enemyDeathShow = false;
            UIInputControl.getInstance.KillTypeShow(_enemyDeathType, true);
        }
    }
    /// <summary>
    /// 停止摄像机时的执行动作
    /// </summary>
    private void stopUpdate()
    {
        // Takes the remaining hits in array order. Reaching one within 0.5 triggers its effect;
        // otherwise the bullets home in on it with the stage 3 lerp, whose frame count keeps
        // growing from shootUpdate. After the last hit, stopCamera runs each frame.
        if (m_isShootStop)
        {
            if (nInfoStartNum < m_info.Length)
            {
                if (GameFunc.getInstance.GameDistance(m_info[nInfoStartNum].point, m_TargetTransform[0].position) < 0.5f)
                {
                    BulletHitEffect();
                }
                else
                {
                    float lerp = (m_nMoveTime - m_nMoveTimeDefault - 100) * _scale;
                    if (_scale < 0.1f) _scale += m_Log;
                    for (int i = 0; i < m_TargetTransform.Length; i++)
                    {
                        if (m_TargetTransform[i] != null)
                        {
                            m_TargetTransform[i].position = Vector3.Lerp(m_TargetTransform[i].position, m_info[nInfoStartNum].point, lerp);
                        }
                        if (m_Bullets[i] != null)
                        {
                            m_Bullets[i].setBulletSpeed(true);
                        }
                    }

                    if (GameFunc.getInstance.GameDistance(m_info[nInfoStartNum].point, m_selfTransform.position) > 5.0f)
                    {
                        m_selfTransform.position = Vector3.Lerp(m_selfTransform.position, m_info[nInfoStartNum].point, lerp * 0.8f);
                        m_selfTransform.LookAt(m_TargetTransform[0].position);
                    }
                    m_nMoveTime++;
                }
            }
            else { stopCamera(); }

        }
    }
    //停止执行
    private void stopCamera()
    {
        // Ending sequence stepped by m_showNum, one step per frame, until 170 steps pass or the
        // real-time deadline is reached, whichever comes first.
        if (m_showNum < 10)
        {
            if (m_showNum == 0)
            {
                UIInputControl.getInstance.shoot_over_Item();
                // Frame 0: time resumes and each bullet gets 1000 times the ray direction as
                // velocity, so physics carries it on from here.
                Time.timeScale = 1;
                foreach (var item in m_TargetTransform)
                {
                    if (item != null)
                    {
                        item.gameObject.rigidbody.velocity = m_speed * 1000;
                    }
                }
                // The deadline becomes now plus 4 seconds, so the check below cannot fire on this
                // frame.
                m_OverTime += Time.realtimeSinceStartup;
            }
            else if (m_showNum == 9)
            {
                // Frame 9: slow motion at 0.05, with fixedDeltaTime scaled to 0.0025 so physics
                // steps keep the same rate relative to game time.
                Time.timeScale = 0.05f;
                Time.fixedDeltaTime = 0.05f * Time.timeScale;
                if (PlayerPrefs.GetInt("audioMusic") == 0)
                {
                    m_AudioSource.PlayOneShot(m_BulletEnd_Audio2);
                }
            }
        }
        else if (m_showNum < 90)
        {
            // Frames 10 to 89: m_add rises from -1 to 0.6, so the step grows from about 0.015 to
            // 0.045 times (right minus 0.3 forward); the camera swings left and slightly forward
            // while facing the last hit point.
            m_add += 0.02f;
            m_selfTransform.localPosition -= (m_selfTransform.right - m_selfTransform.forward * 0.3f) * Mathf.Pow(2, m_add) * 0.03f;
            m_selfTransform.LookAt(m_info[nInfoStartNum - 1].point);
        }
        else if (m_showNum < 170)
        {
            // Frames 90 to 169: m_add falls by 0.06 each frame, from 0.6 back to about -1 within
            // 27 frames, which slows the swing; normal time and a fixedDeltaTime of 0.02 return.
            if (m_add > -1) m_add -= 0.06f;
            m_selfTransform.localPosition -= (m_selfTransform.right - m_selfTransform.forward * 0.03f) * Mathf.Pow(2, m_add) * 0.02f;
            m_selfTransform.LookAt(m_info[nInfoStartNum - 1].point);
            if (Time.timeScale != 1f)
            {
                Time.timeScale = 1;
                Time.fixedDeltaTime = 0.02f * Time.timeScale;
            }
        }
        else
        {
            // After frame 169: clears the phase flag, the counters and the bullet slots so the
            // next shot starts from zero, then ends the sequence in the UI.
            m_isShootStop = false;
            m_OverTime = 4;
            m_showNum = 0;
            nInfoStartNum = 0;
            Time.timeScale = 1.0f;
            for (int i = 0; i < m_TargetTransform.Length; i++)
            {
                if (this.transform != null)
                {
                    m_TargetTransform[i] = null;
                }
            }
            UIInputControl.getInstance.BulletCameraOver();
            return;
        }
        //保证会初报时间后，回复状态
        if (m_OverTime < Time.realtimeSinceStartup)
        {
            if (Time.timeScale != 1f)
            {
                Time.timeScale = 1;
                Time.fixedDeltaTime = 0.02f * Time.timeScale;
            }
            m_isShootStop = false;
            m_OverTime = 4;
            m_showNum = 0;
            nInfoStartNum = 0;
            Time.timeScale = 1.0f;
            for (int i = 0; i < m_TargetTransform.Length; i++)
            {
                if (this.transform != null)
                {
                    m_TargetTransform[i] = null;
                }
            }
            UIInputControl.getInstance.BulletCameraOver();
            return;
        }
        m_showNum++;
    }
}
