/*
 * Builds each scene in code and gives the host a builder per scene name. Enter starts a map
 * through PlayerData and records that map's scene in g_LoadName. Builders make objects under
 * inactive roots collected by Root, fill every field, and then ActivateRoots enables all collected
 * roots and empties the list. BuildGame lays out scenery, enemies, effects, the player rig,
 * cameras, the thermal view and, through BuildHud, the HUD. Along the way it sets the static
 * UIRoot, AimSlider and Enemies that Program reads. BuildHud sets s_uiCamera, which Button and
 * ScreenPos both depend on.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scenes as the editor would hold them, built in code with blank placeholder art. Register
/// fills Host.Scenes; a builder makes its objects with every inspector field set while their
/// roots are inactive, then activates the roots (so Awake sees the fields, as on a scene load).
/// Tests, with PlayerData loaded: Scenes.Register(); Scenes.Enter(map, reg, level);
/// Application.LoadLevel(g_LoadName._LoadName); Host.Frame() (the scene opens), Host.Frame() (Start runs).
/// </summary>
public static class Scenes
{
    // The current game scene's HUD root, aim slider and enemies (for the host's commands).
    public static GameObject UIRoot;
    /// <summary>
    /// BuildHud sets this to the scope panel's zoom slider, and Program's slider command writes its
    /// value.
    /// </summary>
    public static UISlider AimSlider;
    /// <summary>
    /// Cleared at the start of every BuildGame and filled in creation order, so entry i is the
    /// enemy with m_count i at z = 40 + 20i. BuildHud reads the list to make one sign per enemy.
    /// </summary>
    public static List<Enemy> Enemies = new List<Enemy>();

    /// <summary>
    /// Holds the roots made by Root that are still inactive; ActivateRoots empties it at the end of
    /// each build.
    /// </summary>
    private static List<GameObject> s_roots = new List<GameObject>();
    /// <summary>
    /// The current HUD's camera. Button and ScreenPos project through it, so both work only after
    /// BuildHud has assigned it.
    /// </summary>
    private static Camera s_uiCamera;

    public static void Register()
    {
        // The three game scenes share BuildGame with 3, 4 and 5 enemies, and only Scene_KillMap
        // gets the kill-task game-over panel. SwitchUIScene only prints a line.
        Host.Scenes["LoadingScene"] = BuildLoading;
        Host.Scenes["Scene_Main"] = () => BuildGame(3, false);
        Host.Scenes["Scene_KillMap"] = () => BuildGame(4, true);
        Host.Scenes["Scene_Daily"] = () => BuildGame(5, false);
        Host.Scenes["SwitchUIScene"] = () => System.Console.WriteLine("SwitchUIScene opened (the menu, not part of this project)");
    }

    /// <summary>
    /// The menu's part once the player is loaded: enter the map and name its scene for Loading.
    /// </summary>
    public static bool Enter(MapType map, int reg, int level)
    {
        // When startGame refuses the map, g_LoadName._LoadName is left as it was.
        if (!PlayerData.Instance.startGame(map, reg, level))
        {
            return false;
        }
        g_LoadName._LoadName = SceneOf(map);
        return true;
    }

    /// <summary>The scene of a map, as UIInputControl.restartGame chooses it.</summary>
    public static string SceneOf(MapType map)
    {
        // DailyMap goes to Scene_Daily only when the daily gun's m_gunType is 3; any other gun
        // type goes to Scene_KillMap, as KillMap does. For example, DailyMap with gun type 1 loads
        // the four-enemy kill scene. Every remaining map uses Scene_Main.
        if (map == MapType.KillMap)
        {
            return "Scene_KillMap";
        }
        if (map == MapType.DailyMap)
        {
            return PlayerData.Instance.getDailyGun().m_gunType == 3 ? "Scene_Daily" : "Scene_KillMap";
        }
        return "Scene_Main";
    }

    /// <summary>Where a HUD control lies on the screen (for touches on it).</summary>
    public static Vector2 ScreenPos(GameObject control)
    {
        // Buttons are placed by projecting a screen point 5 units in front of s_uiCamera, so
        // projecting back returns that point, e.g. ShootBtn gives about (860, 100). The conversion
        // to Vector2 drops the depth.
        return s_uiCamera.WorldToScreenPoint(control.transform.position);
    }

    // ---------------------------------------------------------------- building blocks

    private static GameObject Root(string name, Vector3 pos)
    {
        GameObject go = new GameObject(name);
        // The root is deactivated before any component is added, so no Awake runs until
        // ActivateRoots enables it after the build.
        go.SetActive(false);
        go.transform.position = pos;
        s_roots.Add(go);
        return go;
    }

    private static GameObject Go(string name, GameObject parent, bool active = true)
    {
        GameObject go = new GameObject(name);
        // The child is parented first and then given a zero local position, so it sits at the
        // parent's origin. A child made inactive stays off even after its root is activated.
        go.transform.parent = parent.transform;
        go.transform.localPosition = Vector3.zero;
        go.SetActive(active);
        return go;
    }

    private static GameObject Go(string name, GameObject parent, Vector3 localPos)
    {
        GameObject go = Go(name, parent);
        go.transform.localPosition = localPos;
        return go;
    }

    private static T Add<T>(string name, GameObject parent, bool active = true) where T : Component
    {
        return Go(name, parent, active).AddComponent<T>();
    }

    private static void ActivateRoots()
    {
        // Roots are enabled in the order Root made them. In BuildGame, Scenery comes first, the UI
        // Root near the end and GameControl last.
        foreach (GameObject go in s_roots)
        {
            go.SetActive(true);
        }
        // Clearing the list lets the next build start with no leftover roots.
        s_roots.Clear();
    }

    private static Texture Tex(string name)
    {
        Texture t = new Texture();
        t.name = name;
        return t;
    }

    private static AudioClip Clip(string name)
    {
        AudioClip c = new AudioClip();
        c.name = name;
        return c;
    }

    private static Material Mat(string name, string shader = "Mobile/Diffuse")
    {
        Material m = new Material(Shader.Find(shader));
        m.name = name;
        // BuildGame reads this texture back with GetTexture("_MainTex") to give SnooperEffect each
        // material's normal texture.
        m.SetTexture("_MainTex", Tex(name));
        return m;
    }

    private static MeshRenderer Mesh(GameObject go, Material mat)
    {
        MeshRenderer r = go.AddComponent<MeshRenderer>();
        r.material = mat;
        return r;
    }

    private static BoxCollider Box(GameObject go, Vector3 size, string tag = null, string layer = null)
    {
        BoxCollider b = go.AddComponent<BoxCollider>();
        b.size = size;
        // A null tag or layer leaves the object's existing one unchanged.
        if (tag != null) go.tag = tag;
        if (layer != null) go.layer = LayerMask.NameToLayer(layer);
        return b;
    }

    private static UILabel Label(string name, GameObject parent, string text = "", bool active = true)
    {
        UILabel l = Add<UILabel>(name, parent, active);
        l.text = text;
        return l;
    }

    /// <summary>A HUD control: a box on the UIInput layer 5 units before the UI camera at a screen point.</summary>
    private static GameObject Button(string name, GameObject parent, float x, float y)
    {
        GameObject go = Go(name, parent);
        // The screen point (x, y) at distance 5 from s_uiCamera becomes a world position, so the
        // control lies under that pixel.
        go.transform.position = s_uiCamera.ScreenToWorldPoint(new Vector3(x, y, 5));
        Box(go, new Vector3(0.7f, 0.7f, 0.1f), null, "UIInput");
        return go;
    }

    // ---------------------------------------------------------------- LoadingScene

    private static void BuildLoading()
    {
        // UIRoot points at the loading screen's root until a game scene's BuildHud replaces it.
        GameObject root = UIRoot = Root("UI Root", Vector3.zero);
        Add<Camera>("Camera", root);
        Loading loading = root.AddComponent<Loading>();
        loading.m_BackGround = Add<UITexture>("Background", root);
        loading.m_BackTextures = new Texture[] { Tex("loading_bg_1"), Tex("loading_bg_2"), Tex("loading_bg_3") };
        loading.m_loading = Go("LoadingBar", root).transform;
        loading.m_dot = Label("Dot", root);
        loading.m_firstLoadWrite = Label("Tip", root);
        loading.m_LoadingLabel = new string[]
        {
            "按住屏幕滑动瞄准，双指拉开打开狙击镜",
            "爆头可以一枪击杀敌人",
            "击中油桶可以炸死周围的敌人",
            "热成像可以看清藏起来的敌人",
        };
        ActivateRoots();
    }

    // ---------------------------------------------------------------- game scenes

    /// <summary>
    /// A game scene: the player at (0, 2.5, 0) looking along +z with the enemies standing in a
    /// row on that line, 20 units apart from z = 40 (the start ray hits the nearest living head;
    /// a dead enemy's colliders stop taking shots), a crate and a barrel beside them, the HUD
    /// 1000 units below.
    /// </summary>
    public static void BuildGame(int enemyCount, bool killPanel)
    {
        // Clearing first means a later build holds only its own enemies and not those of the
        // previous scene.
        Enemies.Clear();

        // Art: materials SnooperEffect knows by name, the enemy's normal and thermal look.
        Material sky = Mat("2_beijing", "Transparent/Diffuse");
        Material rock = Mat("17_huanjingA", "Transparent/Diffuse");
        Material barrelMat = Mat("52_youtong_c", "Self-Illumin/Diffuse");
        Material flagMat = Mat("32_ribenqi_c", "Self-Illumin/Diffuse");
        Material crateMat = Mat("9_muxiang");
        Material enemyMat = Mat("enemy", "Self-Illumin/Diffuse");
        Material enemyHot = Mat("enemy_snooper", "erpaoshou/snooper_person");

        GameObject prefabs = new GameObject("Prefabs");   // never active: the prefab stand-ins
        prefabs.SetActive(false);

        // Scenery
        GameObject scenery = Root("Scenery", Vector3.zero);
        Mesh(Go("Background", scenery, new Vector3(0, 0, 300)), sky);
        Mesh(Go("Rock", scenery, new Vector3(-15, 0, 70)), rock);
        Mesh(Go("Flag", scenery, new Vector3(12, 5, 90)), flagMat);
        Terrain terrain = Add<Terrain>("Terrain", scenery);
        GameObject crate = Go("Crate", scenery, new Vector3(6, 0.5f, 45));
        Mesh(crate, crateMat);
        // The crate gets the SceneMu tag on the Scene layer, and BuildHud's broken-crate prefab
        // reuses its material.
        Box(crate, Vector3.one, "SceneMu", "Scene");
        crate.AddComponent<BreakBoxTag>();
        GameObject barrel = Go("Barrel", scenery, new Vector3(-6, 0, 60));
        Mesh(barrel, barrelMat);
        barrel.AddComponent<EnemyBomb>();
        // The child is raised 0.6, so the 1.2-high box spans y 0 to 1.2 above the barrel's base.
        Box(Go("BarrelBox", barrel, new Vector3(0, 0.6f, 0)), new Vector3(1, 1.2f, 1), "bomb_youtong", "Scene");

        // Enemies, numbered 0..n-1, facing the player
        GameObject enemiesObj = Root("Enemies", Vector3.zero);
        for (int i = 0; i < enemyCount; i++)
        {
            // Enemy i stands at z = 40 + 20i on the player's line, e.g. 40, 60 and 80 with three
            // enemies. Names carry a 1-based number while m_count is 0-based.
            GameObject e = Go("敌人" + (i + 1), enemiesObj, new Vector3(0, 0, 40 + 20 * i));
            // A 180-degree turn about y makes the enemy face back toward the player, who looks
            // along +z.
            e.transform.rotation = Quaternion.Euler(0, 180, 0);
            e.layer = LayerMask.NameToLayer("Enemy");
            Mesh(e, enemyMat);
            Enemy enemy = e.AddComponent<Enemy>();
            enemy.m_count = i;
            enemy.m_enemyHealth = e.AddComponent<EnemyHealth>();
            enemy.m_enemyHealth.m_deadClip = Clip("enemy_dead");
            EnemySet set = e.AddComponent<EnemySet>();
            set.m_normalMaterial = enemyMat;
            set.m_snooperMaterial = enemyHot;
            // The head box spans y 2.0 to 3.0 around the eye height of 2.5, so a ray along +z from
            // the player meets the nearest head. The body box spans y 0.2 to 2.0.
            Box(Go("Head", e, new Vector3(0, 2.5f, 0)), Vector3.one, "Enemy_head", "Enemy");
            Box(Go("Body", e, new Vector3(0, 1.1f, 0)), new Vector3(1.2f, 1.8f, 1), "Enemy_body", "Enemy");
            Enemies.Add(enemy);
        }

        // Small effects
        GameObject effects = Root("Effects", Vector3.zero);
        GameObject arrow = Go("Arrow", effects, new Vector3(0, 4, 40));
        ArrowPoint arrowPoint = arrow.AddComponent<ArrowPoint>();
        arrowPoint.m_selfMesh = Mesh(arrow, Mat("arrow"));
        // m_ShowTime and m_ShowTimeLast are filled index for index: 1 pairs with 2, and 6 pairs
        // with 2.
        arrowPoint.m_ShowTime = new float[] { 1, 6 };
        arrowPoint.m_ShowTimeLast = new float[] { 2, 2 };
        arrowPoint.m_StartAudio = Clip("arrow_show");
        Go("Spin", effects, new Vector3(10, 1, 50)).AddComponent<BulletRoate>();
        Go("Trail", effects, new Vector3(0, 10, 10)).AddComponent<BulletWei>();
        GameObject smoke = Go("Smoke", effects, new Vector3(-6, 2, 60));
        smoke.AddComponent<Rigidbody>();
        smoke.AddComponent<Wind>().m_Speed = new Vector3(0.5f, 0.2f, 0);
        GameObject fire = Go("Fire", effects, new Vector3(-6, 1, 60));
        fire.AddComponent<ParticleSystem>();
        fire.AddComponent<UnpauseParticleSystem>();

        // An empty parent that Gun receives as m_BulletParent.
        GameObject bullets = Root("Bullets", Vector3.zero);

        // Player, its cameras and gun
        GameObject playerObj = Root("Player", new Vector3(0, 2.5f, 0));
        GameObject mainCam = Go("Main Camera", playerObj);
        mainCam.AddComponent<Camera>().fieldOfView = 60;
        mainCam.AddComponent<AudioListener>();
        GameObject gunCam = Go("GunCamera", playerObj);
        gunCam.AddComponent<Camera>();
        GameObject gunModel = Go("GunModel", gunCam, new Vector3(0.3f, -0.3f, 0.8f));
        GameObject flash = Go("MuzzleFlash", gunModel, new Vector3(0, 0, 0.5f));
        Material flashMat = Mat("muzzle_flash");
        // The flash material's tint starts with alpha 0.
        flashMat.SetColor("_TintColor", new Color(1, 1, 1, 0));
        Mesh(flash, flashMat);
        BulletEffect muzzleFlash = flash.AddComponent<BulletEffect>();
        // The move targets sit 3 units to either side of the player at the same height and become
        // UIInputControl's m_Move_Left and m_Move_Right.
        GameObject moveLeft = Root("MoveLeft", new Vector3(-3, 2.5f, 0));
        GameObject moveRight = Root("MoveRight", new Vector3(3, 2.5f, 0));

        // Bullet camera, intro camera, bomb camera
        GameObject bulletCamObj = Root("BulletCamera", Vector3.zero);
        // The bullet camera and its listener start disabled, as do the intro and bomb cameras
        // below. That leaves the main camera's AudioListener as the only enabled listener.
        bulletCamObj.AddComponent<Camera>().enabled = false;
        bulletCamObj.AddComponent<AudioSource>();
        bulletCamObj.AddComponent<AudioListener>().enabled = false;
        BulletCamera bulletCam = bulletCamObj.AddComponent<BulletCamera>();
        bulletCam.m_MainCamera = mainCam;
        bulletCam.m_GunCamera = gunCam;
        // The hit and trail templates live under the never-active Prefabs object, so none of them
        // is active in the scene.
        bulletCam.m_Bullet_Hit = Go("BulletHit", prefabs);
        bulletCam.m_Bullet_Enemy_Hit = Go("EnemyHit", prefabs);
        bulletCam.m_Bullet_Enemy_Hit_2 = Go("EnemyHit2", prefabs);
        bulletCam.m_Bullet_Mu_Hit = Go("WoodHit", prefabs);
        bulletCam.m_Bullet = Go("BulletTrail", prefabs);
        bulletCam.m_BulletEnd_Audio1 = Clip("bullet_fly");
        bulletCam.m_BulletEnd_Audio2 = Clip("bullet_hit");

        GameObject showCamObj = Root("StartShowCamera", Vector3.zero);
        GameStartShow startShow = showCamObj.AddComponent<GameStartShow>();
        startShow.m_camera = showCamObj.AddComponent<Camera>();
        startShow.m_camera.enabled = false;
        GameObject bombCamObj = Root("BombCamera", Vector3.zero);
        BombCamera bombCam = bombCamObj.AddComponent<BombCamera>();
        bombCam.m_camera = bombCamObj.AddComponent<Camera>();
        bombCam.m_camera.enabled = false;

        // Thermal view
        SnooperEffect snooper = Root("SnooperEffect", Vector3.zero).AddComponent<SnooperEffect>();
        // Each scenery material is added together with its own texture, so m_Materials[i] pairs
        // with m_MaterialTextures[i]. The enemy material is assigned separately below.
        foreach (Material m in new Material[] { sky, rock, barrelMat, flagMat, crateMat })
        {
            snooper.m_Materials.Add(m);
            snooper.m_MaterialTextures.Add(m.GetTexture("_MainTex"));
        }
        snooper.m_EnemyMaterial = enemyMat;
        snooper.m_EnemyTextrue = enemyMat.GetTexture("_MainTex");
        snooper.m_EnemyBossMaterial = Mat("enemy_boss");
        // The boss and person textures are new placeholders, not their materials' own _MainTex.
        snooper.m_EnemyBossTexutre = Tex("enemy_boss");
        snooper.m_PersonMaterial = Mat("person");
        snooper.m_PersonTextrue = Tex("person");
        snooper.m_PersonMaterial2 = Mat("person2");
        snooper.m_PersonTextrue2 = Tex("person2");
        snooper.m_BoxMaterial = crateMat;
        snooper.m_BoxTextrue = crateMat.GetTexture("_MainTex");
        snooper.m_Terrain = terrain;

        Root("EasyTouch", Vector3.zero).AddComponent<EasyTouch>();

        // World prefabs: the kill-shot bullet and the broken crate
        GameObject bulletPrefab = Go("Bullet", prefabs);
        bulletPrefab.AddComponent<Rigidbody>();
        Bullet bullet = bulletPrefab.AddComponent<Bullet>();
        // The camera anchor sits 0.2 up and 1 behind the bullet. Trail starts inactive, with
        // SlowTrail active and FastTrail inactive inside it.
        bullet.m_Bullet_Camera_Pos = Go("CameraPos", bulletPrefab, new Vector3(0, 0.2f, -1));
        bullet.m_trail = Go("Trail", bulletPrefab, false);
        bullet.m_slowTrail = Go("SlowTrail", bullet.m_trail);
        bullet.m_fastTrail = Go("FastTrail", bullet.m_trail, false);
        GameObject boxHit = Go("BoxHit", prefabs);
        boxHit.AddComponent<BreakBox>();
        Mesh(Go("Piece1", boxHit), crateMat);
        Mesh(Go("Piece2", boxHit), crateMat);

        Gun gun = playerObj.AddComponent<Gun>();
        gun.m_MainCameraObj = mainCam;
        gun.m_BulletParent = bullets.transform;
        gun.m_BoxHit = boxHit;
        gun.m_BulletPrefab = bulletPrefab;
        gun.m_BulletCamera = bulletCam;
        gun.m_MuzzleFlash = muzzleFlash;

        // BuildHud needs enemiesObj and the filled Enemies list, and it sets s_uiCamera and
        // UIRoot. The intro and bomb camera hooks are assigned afterwards from objects built here.
        UIInputControl ui = BuildHud(prefabs, enemiesObj, moveLeft, moveRight, killPanel);
        ui.m_CameraStartShow = startShow;
        ui.m_BombCamera = bombCam;

        Player player = playerObj.AddComponent<Player>();
        player.m_SnooperEffect = snooper;
        player.m_GunObj = gunModel;
        player.m_GunTextures = new Texture[] { Tex("gun_type_1"), Tex("gun_type_2"), Tex("gun_type_3") };
        // The prop count labels go under the HUD's props group, so BuildHud must run before Player
        // is filled in.
        player.m_BombNumLabel = Label("BombNum", ui.m_PropsObj);
        player.m_TargetFindNumLabel = Label("SpotterNum", ui.m_PropsObj);
        player.m_SlowTimeNumLabel = Label("SlowNum", ui.m_PropsObj);
        player.m_SpecialBulletNumLabel = Label("PiercingNum", ui.m_PropsObj);

        // GameControl's root is the last one made, so ActivateRoots enables it last.
        Root("GameControl", Vector3.zero).AddComponent<GameControl>();
        ActivateRoots();
    }

    /// <summary>The HUD: UIInputControl on the UI root with its camera, panels, controls and prefabs.</summary>
    private static UIInputControl BuildHud(GameObject prefabs, GameObject enemiesObj, GameObject moveLeft, GameObject moveRight, bool killPanel)
    {
        // The HUD root lies 1000 below the world origin and becomes UIRoot, replacing the loading
        // screen's root.
        GameObject root = Root("UI Root", new Vector3(0, -1000, 0));
        UIRoot = root;
        // s_uiCamera has to exist before the first Button call, because Button projects through
        // it.
        s_uiCamera = Add<Camera>("UICamera", root);
        UIInputControl ui = root.AddComponent<UIInputControl>();
        ui.UICamera = s_uiCamera;
        ui.m_UIRoot = root.transform;
        ui.m_Music_Source = root.AddComponent<AudioSource>();
        ui.m_Music_Start = Clip("music_start");
        ui.m_Music_Bg_nomal = Clip("music_bg");
        ui.m_Music_Bg_fire = Clip("music_fire");
        ui.m_Music_Dead_fire = Clip("music_dead");
        ui.m_FailAudios = new AudioClip[] { Clip("fail_1"), Clip("fail_2"), Clip("fail_3") };
        ui.m_Left_Max = -45;
        ui.m_Right_Max = 45;
        ui.m_Move_Left = moveLeft.transform;
        ui.m_Move_Right = moveRight.transform;
        ui.m_EmemiesObj = enemiesObj;

        // Player panel: shoot, reload, change, scope, move and pause buttons, props
        GameObject playerPanel = ui.m_PlayerPanel = Go("PlayerPanel", root);
        ui.m_ShootBtnSprite = Button("ShootBtn", playerPanel, 860, 100).AddComponent<UISprite>();
        ui.m_ShootAtlas = Add<UIAtlas>("ShootAtlas", prefabs);
        ui.m_ShootTouchAtlas = Add<UIAtlas>("ShootTouchAtlas", prefabs);
        ui.m_ShootBtnSprite.atlas = ui.m_ShootAtlas;
        Button("ReloadBtn", playerPanel, 760, 100);
        ui.m_ChangeObj = Button("ChangeBtn", playerPanel, 660, 100);
        ui.m_ChangeObj.AddComponent<UISprite>();
        ui.m_ChangeObj.AddComponent<UIButton>();
        // The open and close scope buttons share the screen point (780, 220).
        ui.m_AimOpenBtnObj = Button("AimOpenBtn", playerPanel, 780, 220);
        ui.m_AimCloseBtnObj = Button("AimCloseBtn", playerPanel, 780, 220);
        ui.m_Left_Btn = Button("LeftBtn", playerPanel, 60, 100);
        ui.m_Right_Btn = Button("RightBtn", playerPanel, 170, 100);
        Button("PauseBtn", playerPanel, 60, 580);
        ui.m_CartridgeLabel = Label("Cartridge", playerPanel);
        ui.m_DetailTexture = Add<UITexture>("GunTexture", playerPanel);
        GameObject props = ui.m_PropsObj = Go("Props", playerPanel);
        ui.m_SnooperObj = Button("SnooperBtn", props, 300, 580);
        ui.m_PiercingObj = Button("PiercingBtn", props, 400, 580);
        Button("SlowBtn", props, 500, 580);
        Button("SpotterBtn", props, 600, 580);
        ui.m_FireInHomeObj = Button("FireInHomeBtn", props, 700, 580);

        // Scope panel with the zoom slider "aimControl" (its onChange is aimSlider)
        GameObject aimPanel = ui.m_AimPanel = Go("AimPanel", root, false);
        ui.m_AimDistaneLabel = Label("AimDistance", aimPanel);
        ui.m_ShootNameLabel = Label("ShootName", aimPanel);
        ui.m_ShootNameSlider = Add<UISlider>("ShootNameBlood", aimPanel);
        AimSlider = Add<UISlider>("aimControl", aimPanel);
        // This wiring is what lets Program's slider command change the zoom.
        AimSlider.onChange = ui.aimSlider;
        // The slider boxes at y 400 and 280 flank the thumb at y 340, all at x 900.
        ui.m_AimSliderBox_1 = Button("SliderBox1", AimSlider.gameObject, 900, 400).GetComponent<BoxCollider>();
        ui.m_AimSliderBox_2 = Button("SliderBox2", AimSlider.gameObject, 900, 280).GetComponent<BoxCollider>();
        ui.m_AimControlButton = Button("Thumb", AimSlider.gameObject, 900, 340);
        ui.m_AimSliderLabel = Label("AimSliderLabel", aimPanel);

        // Unscoped panel with the second gun's fire flashes
        GameObject also = ui.m_AimAlsoPanel = Go("AimAlsoPanel", root);
        ui.m_AlsoGunType1 = Go("AlsoGunType1", also).transform;
        ui.m_AlsoGunType2 = Go("AlsoGunType2", also).transform;
        // m_AlsoGunType2 is listed twice, so it gets two fire animations and type 1 gets one.
        // childCount names them Fire0 under type 1, and Fire0 and Fire1 under type 2.
        foreach (Transform parent in new Transform[] { ui.m_AlsoGunType1, ui.m_AlsoGunType2, ui.m_AlsoGunType2 })
        {
            AlsoFireAnima anima = Add<AlsoFireAnima>("Fire" + parent.childCount, parent.gameObject);
            // Each flash sprite starts inactive.
            anima.m_fireObj = Add<UISprite>("Flash", anima.gameObject, false).gameObject;
        }

        ui.m_ResumePanel = Go("ResumePanel", root, false);
        Label("ResumeTitle", ui.m_ResumePanel, "暂停");
        // Every game scene gets the normal game-over panel, and the kill-task panel is added only
        // when killPanel is true.
        ui.m_GameOverPanel = GameOverPanel<GameOverControl>("GameOverPanel", root);
        if (killPanel)
        {
            ui.m_KillGameOverPanel = GameOverPanel<KillTaskGameOverControl>("KillGameOverPanel", root);
        }
        ui.m_timeInfoPanel = Go("TimeInfoPanel", root);
        ui.m_TimePanel = Add<TimePanelSet>("Time", ui.m_timeInfoPanel);
        ui.m_TimePanel.m_timeLabel = Label("TimeLabel", ui.m_TimePanel.gameObject);

        ui.m_StartShowPanel = Go("StartShowPanel", root);
        ui.m_StartShowLabel = Label("StartShowInfo", ui.m_StartShowPanel);
        ui.m_StartShowPanel.AddComponent<GameStartShowTalk>().m_nameLabel = Label("TargetName", ui.m_StartShowPanel);

        ui.m_DeadPanelObj = Go("DeadPanel", root, false);
        ui.m_DeadAnimation = ui.m_DeadPanelObj.AddComponent<UISceneAnimation>();
        ui.m_DeadTexturePanel = Add<UIPanel>("DeadTexture", ui.m_DeadPanelObj);
        // The dead-texture panel starts fully transparent.
        ui.m_DeadTexturePanel.alpha = 0;

        ui.m_gunLoad = Add<GunLoad>("GunLoad", root, false);
        ui.m_gunLoad.m_slider = Add<UISlider>("LoadBar", ui.m_gunLoad.gameObject);

        ui.m_killTypeShow = Add<GameKillTypeShow>("KillTypeShow", root);
        // Entry 0 is left null, and the two labels occupy indices 1 and 2; both start inactive.
        ui.m_killTypeShow.m_typeObjs = new GameObject[]
        {
            null, Label("Kill", ui.m_killTypeShow.gameObject, "击杀", false).gameObject,
            Label("HeadShot", ui.m_killTypeShow.gameObject, "爆头", false).gameObject,
        };

        ui.m_PropEffect = Add<PropEffect>("PropEffect", root);
        // Entry 0 is null, and the four effects fill indices 1 to 4; all of them start inactive.
        ui.m_PropEffect.m_effects = new GameObject[]
        {
            null, Go("FireSupportEffect", ui.m_PropEffect.gameObject, false), Go("PiercingEffect", ui.m_PropEffect.gameObject, false),
            Go("SlowEffect", ui.m_PropEffect.gameObject, false), Go("SpotterEffect", ui.m_PropEffect.gameObject, false),
        };

        ui.m_guideMan = Add<GuideManage>("Guide", root);
        ui.m_guideMan.m_infoLabel = Label("GuideInfo", ui.m_guideMan.gameObject);
        ui.m_guide = ui.m_guideMan.gameObject;

        GameObject signs = Go("Signs", root, false);
        ui.m_UISignsParent = signs.transform;
        // One sign sprite per entry in Enemies, so the enemies must exist before BuildHud runs;
        // the signs parent starts inactive.
        foreach (Enemy e in Enemies)
        {
            Add<UISprite>("Sign_" + e.name, signs);
        }

        // UI prefabs: inactive templates that UIInputControl instantiates under the UI root
        ui.m_EnemyShootBlood = Add<UISprite>("EnemyShootBlood", prefabs).gameObject;

        BuyItemManage buy = Add<BuyItemManage>("BuyPanel", prefabs, false);
        buy.m_infoLabel = Label("Info", buy.gameObject);
        ui.m_BuyPanelObj = buy.gameObject;

        ShowMessage msg = Add<ShowMessage>("ShowMessage", prefabs, false);
        msg.m_label = Label("Text", msg.gameObject);
        // Five slots, with only indices 1 and 4 holding button groups; the others are null.
        msg.m_buttons = new GameObject[] { null, Go("Buttons1", msg.gameObject), null, null, Go("Buttons4", msg.gameObject) };
        ui.m_ShowMessageObj = msg.gameObject;

        ui.m_EnergyTishi = Go("EnergyTishi", prefabs, false);
        Label("Text", ui.m_EnergyTishi, "体力不足");

        HaiqingTishi alert = Add<HaiqingTishi>("HaiqingTishi", prefabs, false);
        alert.m_panelObj = alert.gameObject;
        // Four alert labels, indices 0 to 3, in this order.
        alert.m_alerts = new GameObject[]
        {
            Label("Alert1", alert.gameObject, "试试火力支援道具").gameObject, Label("Alert2", alert.gameObject, "试试穿甲子弹道具").gameObject,
            Label("Alert3", alert.gameObject, "试试时间凝聚道具").gameObject, Label("Alert4", alert.gameObject, "试试观察员道具").gameObject,
        };
        ui.m_HaiqingTishiObj = alert.gameObject;
        return ui;
    }

    /// <summary>
    /// The constraint lets KillTaskGameOverControl share this layout. Each panel starts inactive
    /// with its win, lose, money and exp fields set.
    /// </summary>
    private static GameObject GameOverPanel<T>(string name, GameObject root) where T : GameOverControl
    {
        GameObject panel = Go(name, root, false);
        T control = panel.AddComponent<T>();
        control.m_winObj = Label("Win", panel, "任务成功").gameObject;
        control.m_loseObj = Label("Lose", panel, "任务失败").gameObject;
        control.m_moneyLabel = Label("Money", panel);
        control.m_expLabel = Label("Exp", panel);
        return panel;
    }
}
