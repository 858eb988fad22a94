using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The gun in hand: aims along the main camera and fires. The shot that kills the last living
/// enemy goes to the bullet camera, which applies its hits; any other shot is applied at once.
/// </summary>
public class Gun : MonoBehaviour
{
    // 主摄像机 (带 Camera)
    public GameObject m_MainCameraObj;
    // 子弹和碎木箱的父物体, 游戏结束时隐藏
    public Transform m_BulletParent;
    // 碎木箱预设 (带 BreakBox)
    public GameObject m_BoxHit;
    // 子弹预设 (Bullet 和 Rigidbody, 无碰撞体), 交给子弹摄像机
    public GameObject m_BulletPrefab;
    // 子弹摄像机
    public BulletCamera m_BulletCamera;
    // 枪口火光, 每次开火时显示
    public BulletEffect m_MuzzleFlash;

    private const float m_range = 5000f;
    private static Gun _instance = null;

    public static Gun getInstance
    {
        get
        {
            if (_instance == null)
            {
                _instance = (Gun)FindObjectOfType(typeof(Gun));
            }
            return _instance;
        }
    }

    public enGunInfoType mainGunType { get; set; }

    public void clean()
    {
        _instance = null;
    }

    private Ray aimRay()
    {
        Transform cam = m_MainCameraObj.transform;
        return new Ray(cam.position, cam.forward);
    }

    private static bool isEnemyPart(string tag)
    {
        return tag == "Enemy_head" || tag == "Enemy_head2" || tag == "Enemy_body" || tag == "Enemy_FD_2";
    }

    private static bool isBomb(string tag)
    {
        return tag == "bomb_youtong" || tag == "bomb_shoulei";
    }

    // Enemy_FD_2 只在第一区第一关受伤 (同 BulletCamera)
    private static bool isFDHit()
    {
        return PlayerData.Instance.MapRegion == 1 && PlayerData.Instance.MapPrimary == 1;
    }

    /// <summary>
    /// Everything on the ray, nearest first, without the UIInput layer and dead enemies' parts.
    /// </summary>
    private List<RaycastHit> aimHits(Ray ray)
    {
        int mask = ~((1 << LayerMask.NameToLayer("UIInput")) | (1 << LayerMask.NameToLayer("Ignore Raycast")));
        RaycastHit[] all = Physics.RaycastAll(ray, m_range, mask);
        System.Array.Sort(all, (a, b) => a.distance.CompareTo(b.distance));
        List<RaycastHit> hits = new List<RaycastHit>();
        foreach (RaycastHit hit in all)
        {
            if (isEnemyPart(hit.collider.tag))
            {
                EnemyHealth health = hit.collider.GetComponentInParent<EnemyHealth>();
                if (health != null && health.Blood <= 0)
                {
                    continue;
                }
            }
            hits.Add(hit);
        }
        return hits;
    }

    public float getAimDistance()
    {
        List<RaycastHit> hits = aimHits(aimRay());
        return hits.Count > 0 ? hits[0].distance : 0;
    }

    /// <summary>
    /// The living enemy under the crosshair, or null.
    /// </summary>
    public Enemy getAimEnemy()
    {
        List<RaycastHit> hits = aimHits(aimRay());
        if (hits.Count == 0 || !isEnemyPart(hits[0].collider.tag))
        {
            return null;
        }
        return hits[0].collider.GetComponentInParent<Enemy>();
    }

    /// <summary>
    /// Fires one round: a round stops at the first enemy part or scene object; a piercing round
    /// passes one enemy part.
    /// </summary>
    public void Fire(float damage, bool piercing)
    {
        m_MuzzleFlash.Shoot();
        Ray ray = aimRay();
        List<RaycastHit> hits = new List<RaycastHit>();
        int pass = piercing ? 1 : 0;
        foreach (RaycastHit hit in aimHits(ray))
        {
            hits.Add(hit);
            if (!isEnemyPart(hit.collider.tag) || pass-- == 0)
            {
                break;
            }
        }
        if (hits.Count == 0)
        {
            return;
        }
        if (isLastKill(hits, damage))
        {
            GameObject bullet = Instantiate(m_BulletPrefab, ray.origin, Quaternion.LookRotation(ray.direction)) as GameObject;
            bullet.transform.parent = m_BulletParent;
            m_BulletCamera.shoot(new GameObject[] { bullet }, ray, hits.ToArray(), (int)mainGunType);
            return;
        }
        float distance = hits[0].distance;
        int killType = 0;
        foreach (RaycastHit hit in hits)
        {
            killType = Mathf.Max(killType, applyHit(hit, damage, distance, piercing));
        }
        if (killType > 0)
        {
            UIInputControl.getInstance.KillTypeShow(killType);
        }
    }

    /// <summary>
    /// True when the hits kill every enemy still alive.
    /// </summary>
    private bool isLastKill(List<RaycastHit> hits, float damage)
    {
        List<EnemyHealth> dying = new List<EnemyHealth>();
        foreach (RaycastHit hit in hits)
        {
            string tag = hit.collider.tag;
            if (isEnemyPart(tag))
            {
                EnemyHealth health = hit.collider.GetComponentInParent<EnemyHealth>();
                if (health != null && (tag == "Enemy_head" || (tag == "Enemy_FD_2" ? isFDHit() : damage >= health.Blood)))
                {
                    dying.Add(health);
                }
            }
            else if (isBomb(tag))
            {
                EnemyBomb bomb = hit.collider.GetComponentInParent<EnemyBomb>();
                foreach (Enemy enemy in EnemyController.getInstance.Enemies.Values)
                {
                    if (bomb.isInRange(enemy.transform.position))
                    {
                        dying.Add(enemy.m_enemyHealth);
                    }
                }
            }
        }
        bool anyAlive = false;
        foreach (Enemy enemy in EnemyController.getInstance.Enemies.Values)
        {
            if (enemy.m_enemyHealth.Blood > 0)
            {
                if (!dying.Contains(enemy.m_enemyHealth))
                {
                    return false;
                }
                anyAlive = true;
            }
        }
        return anyAlive;
    }

    /// <summary>
    /// Applies one hit by its tag as BulletCamera does, except that a body takes the gun's
    /// damage. Answers the kill type: 2 head shot, 1 other kill, 0 none.
    /// </summary>
    private int applyHit(RaycastHit hit, float damage, float distance, bool piercing)
    {
        Transform target = hit.collider.transform;
        string tag = target.tag;
        if (isEnemyPart(tag))
        {
            EnemyHealth health = target.GetComponentInParent<EnemyHealth>();
            if (health == null || health.Blood <= 0 || (tag == "Enemy_FD_2" && !isFDHit()))
            {
                return 0;
            }
            bool head = tag == "Enemy_head";
            health.isDeadAudio = true;
            health.CastBlood(head || tag == "Enemy_FD_2" ? health.Blood : damage, head ? EnumDeath.KillHeadDeath : EnumDeath.CastBlood, distance, Player.getInstance.isSnooper, piercing);
            if (health.Blood > 0)
            {
                return 0;
            }
            return head ? 2 : 1;
        }
        if (isBomb(tag))
        {
            EnemyBomb bomb = target.GetComponentInParent<EnemyBomb>();
            bomb.Explode(null, true);
            bomb.m_fireDistance = distance;
            bomb.m_deathType = EnumDeath.BombDeath;
            TSingleton<CollectData>.Instance.m_collect.setBomb(distance);
        }
        else if (tag == "SceneMu")
        {
            BreakBoxTag boxTag = target.GetComponent<BreakBoxTag>();
            if (boxTag != null && boxTag.isBreak)
            {
                boxTag.isBreak = false;
                GameObject box = Instantiate(m_BoxHit, target.position, target.rotation) as GameObject;
                box.transform.parent = m_BulletParent;
                box.GetComponent<BreakBox>().setMaterials(target.renderer.material);
                target.gameObject.SetActive(false);
            }
        }
        return 0;
    }
}
