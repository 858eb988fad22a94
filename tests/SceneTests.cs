/*
 * Drives whole game scenes through the Play, Scenes, Host and Program helpers, frame by frame, and
 * asserts HUD panels, cameras, time scale, clips played and enemy blood after aimed shots. Most
 * cases begin with Play.Start, which hands back the scene's UIInputControl, then steer with
 * Play.Look, fire with Play.Shoot or the UI handlers, and advance with Play.Frames or Play.Until
 * under a frame limit. Touch cases feed Host.SetTouches one list per frame, so finger ids and
 * phases follow a real gesture's order. Expected blood, angles and clip counts depend on the
 * level's layout and gun tables.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class SceneTests
{
    /// <summary>
    /// Starting point for steering touches; the swipe cases move right from it along y = 320.
    /// </summary>
    static readonly Vector2 Mid = new Vector2(480, 320);

    [Fact]
    public void IntroShowsTheLevelFrozenAndStartOpensPlay()
    {
        // Play.Enter opens the level at its intro without pressing start.
        UIInputControl ui = Play.Enter();
        Camera intro = ui.m_CameraStartShow.m_camera;
        // The level sits frozen under the intro, with the start panel's text and speaker name
        // filled in.
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("消灭村口的3名哨兵", ui.m_StartShowLabel.text);
        Assert.Equal("敌人1", ui.m_StartShowPanel.GetComponent<GameStartShowTalk>().m_nameLabel.text);
        Assert.True(intro.enabled);
        // The intro camera stands at z 37, compared to three decimal places.
        Assert.Equal(37f, intro.transform.position.z, 3);
        Assert.False(ui.m_PlayerPanel.activeSelf);

        // Start_Item unfreezes time, turns the intro camera off and swaps the start panel for the
        // play HUD.
        ui.Start_Item();
        Assert.Equal(1f, Time.timeScale);
        Assert.False(intro.enabled);
        Assert.False(ui.m_StartShowPanel.activeSelf);
        Assert.True(ui.m_PlayerPanel.activeSelf && ui.m_AimAlsoPanel.activeSelf && ui.m_timeInfoPanel.activeSelf);
        // With only the starting gun the change button is disabled and tinted to red 0; a second
        // gun enables it, as ChangeSwapsTheGunsWithTheirOwnClipsAndReloadRefills shows.
        Assert.False(ui.m_ChangeObj.GetComponent<UIButton>().enabled);
        Assert.Equal(0f, ui.m_ChangeObj.GetComponent<UISprite>().color.r);
        Assert.True(ui.m_FireInHomeObj.activeSelf);
        // A main map starts the background music and not the start clip a kill map plays.
        Assert.Contains("music_bg", Host.Played);
        Assert.DoesNotContain("music_start", Host.Played);
    }

    // Start sounds and panels per map type: a kill map plays the start clip and has no fire support.
    // The start button clicked in the frame the scene opens reaches the HUD after the scene's Starts.
    [Fact]
    public void KillMapStartPlaysTheStartClipAndHidesFireSupport()
    {
        // The kill map is entered through the scene registry and loaded by g_LoadName._LoadName,
        // not through Play.
        TestSupport.NewPlayer();
        Scenes.Register();
        Assert.True(Scenes.Enter(MapType.KillMap, 1, 1));
        Application.LoadLevel(g_LoadName._LoadName);
        // One frame lets the loaded scene run its startup before the click arrives.
        Host.Frame();
        // The click goes through Program.Run as a command, and the HUD is fetched afterwards
        // through the static instance.
        Program.Run(new[] { "click", "Start_Item" });
        UIInputControl ui = UIInputControl.getInstance;
        Assert.Equal(1f, Time.timeScale);
        Assert.Contains("music_start", Host.Played);
        Assert.False(ui.m_FireInHomeObj.activeSelf);
    }

    [Fact]
    public void SwipeTurnsThePlayer()
    {
        Play.Start();
        // A 100-pixel drag right from Mid turns the player between 10 and 16 degrees of yaw.
        Program.Drag(Mid, new Vector2(580, 320));
        Assert.InRange(Play.P.transform.eulerAngles.y, 10f, 16f);
    }

    // Another finger comes and goes before the aiming finger moves: the swipe still reads its own finger.
    [Fact]
    public void SwipeFollowsItsFingerAfterALowerFingerLifts()
    {
        UIInputControl ui = Play.Start();
        Vector2 shoot = Scenes.ScreenPos(ui.m_ShootBtnSprite.gameObject);
        // Builds one synthetic touch; each SetTouches call below is one frame's touch list.
        System.Func<int, Vector2, TouchPhase, Touch> t = (id, pos, phase) => new Touch { fingerId = id, position = pos, phase = phase };
        Host.SetTouches(t(0, shoot, TouchPhase.Began));
        Host.Frame();
        // The aiming finger, id 1, begins at Mid while finger 0 rests on the shoot button.
        Host.SetTouches(t(0, shoot, TouchPhase.Stationary), t(1, Mid, TouchPhase.Began));
        Host.Frame();
        // Once finger 0 lifts, finger 1 is the only touch and first in the list, so the swipe must
        // be tracked by finger id and not by place in the list.
        Host.SetTouches(t(0, shoot, TouchPhase.Ended), t(1, Mid, TouchPhase.Stationary));
        Host.Frame();
        // Ten moves of 10 pixels from Mid reach x 580, the same 100 pixels as SwipeTurnsThePlayer,
        // so the same yaw range is expected.
        for (int x = 490; x <= 580; x += 10)
        {
            Host.SetTouches(t(1, new Vector2(x, 320), TouchPhase.Moved));
            Host.Frame();
        }
        Assert.InRange(Play.P.transform.eulerAngles.y, 10f, 16f);
        // An empty touch list lifts every finger before the next gesture.
        Host.SetTouches();
        Host.Frame();

        // a second finger taps off the controls while the first rests: the first still steers
        Host.SetTouches(t(0, Mid, TouchPhase.Began));
        Host.Frame();
        // Finger 1 lands at (600, 400), away from the controls, and lifts without moving.
        Host.SetTouches(t(0, Mid, TouchPhase.Stationary), t(1, new Vector2(600, 400), TouchPhase.Began));
        Host.Frame();
        Host.SetTouches(t(0, Mid, TouchPhase.Stationary), t(1, new Vector2(600, 400), TouchPhase.Ended));
        Host.Frame();
        for (int x = 490; x <= 580; x += 10)
        {
            Host.SetTouches(t(0, new Vector2(x, 320), TouchPhase.Moved));
            Host.Frame();
        }
        // This second 100-pixel swipe adds to the first, so the expected range is twice 10 to 16.
        Assert.InRange(Play.P.transform.eulerAngles.y, 20f, 32f);
    }

    [Fact]
    public void SwipeIsClampedToTheHudBoundsAndATouchOnAControlDoesNotSteer()
    {
        UIInputControl ui = Play.Start();
        // At about 10 to 16 degrees per 100 pixels, 800 pixels would pass 45, so the 45 read below
        // is the clamp.
        Program.Drag(new Vector2(100, 320), new Vector2(900, 320));
        // A 300-pixel vertical drag pins pitch at its bound of 40.
        Program.Drag(Mid, new Vector2(480, 20));
        Assert.Equal(45f, Play.P.transform.eulerAngles.y, 2);
        Assert.Equal(40f, Play.P.transform.eulerAngles.x, 2);

        Vector2 shoot = Scenes.ScreenPos(ui.m_ShootBtnSprite.gameObject);
        // Yaw already sits at its 45 bound and a leftward drag would pull it back below, so an
        // unchanged 45 shows the drag from the shoot button did not steer.
        Program.Drag(shoot, shoot - new Vector2(300, 0));
        Assert.Equal(45f, Play.P.transform.eulerAngles.y, 2);
    }

    [Fact]
    public void PinchOpensTheScopeTheSliderZoomsAndTheAimPanelShowsTheTarget()
    {
        UIInputControl ui = Play.Start();
        Camera main = Gun.getInstance.m_MainCameraObj.camera;
        // The pinch opens the scope and swaps the aim-also panel for the aim panel.
        Program.Pinch();
        Assert.True(Play.P.GunAim);
        Assert.True(ui.m_AimPanel.activeSelf && ui.m_AimCloseBtnObj.activeSelf);
        Assert.False(ui.m_AimAlsoPanel.activeSelf);

        // Slider 0.5 reads 2.5x and a 24-degree view, slider 1 reads 4.0x and 15: both fit zoom 1
        // + 3 × slider and a view of 60 / zoom, 60 being the unzoomed view restored on close.
        Scenes.AimSlider.value = 0.5f;
        Assert.Equal("2.5x", ui.m_AimSliderLabel.text);
        Assert.Equal(24f, main.fieldOfView, 3);
        // One frame passes before the distance and target labels are read.
        Host.Frame();
        Assert.Equal("40m", ui.m_AimDistaneLabel.text);
        Assert.Equal("敌人1", ui.m_ShootNameLabel.text);

        Play.Look(1.8f);
        Play.Shoot(ui);
        Assert.True(ui.m_ShootNameSlider.gameObject.activeSelf);
        // The bar shows half of the hit enemy's health, as a body hit leaves 50 of 100 in
        // AHeadHitKillsAndABodyHitTakesTheGunsDamage.
        Assert.Equal(0.5f, ui.m_ShootNameSlider.value, 3);

        ui.closeAim_Item();
        Assert.Equal(60f, main.fieldOfView);
        Assert.False(ui.m_AimPanel.activeSelf);
        Assert.True(ui.m_AimOpenBtnObj.activeSelf);
        ui.openAim_Item();
        // Reopening and moving the slider to 1 gives the top zoom.
        ui.techAimSlider(1);
        Assert.Equal("4.0x", ui.m_AimSliderLabel.text);
        Assert.Equal(15f, main.fieldOfView, 3);
    }

    [Fact]
    public void TheShootButtonFiresAndAlertsTheEnemies()
    {
        UIInputControl ui = Play.Start();
        GameObject flash = ui.m_AlsoGunType1.GetComponentInChildren<AlsoFireAnima>().m_fireObj;
        // The press alone fires, before any release.
        ui.shoot_Item();
        Assert.Equal("4/5", ui.CartridgeLabel);
        Assert.True(EnemyController.getInstance.m_enemyFindPlayer);
        Assert.True(GameTime.playerShoot);
        Assert.Contains("music_fire", Host.Played);
        Assert.True(flash.activeSelf);
        Assert.Equal(0f, Play.Blood(0));
        // After release the flash is gone within six frames.
        ui.shoot_over_Item();
        Play.Frames(6);
        Assert.False(flash.activeSelf);
    }

    // Held fire repeats for gun types 2 and 3 only; type 1 fires once a press.
    [Fact]
    public void HeldFireRepeatsOnlyForGunTypes2And3()
    {
        UIInputControl ui = Play.Start();
        Play.Look(-20);
        ui.shoot_Item();
        Play.Frames(60);
        // Sixty held frames with type 1 spend only the one round of the press.
        Assert.Equal("4/5", ui.CartridgeLabel);
        ui.shoot_over_Item();

        // Play.Start's before hook gives and equips a type 2 gun before the level starts.
        ui = Play.Start(before: () =>
        {
            PlayerData.Instance.giveGun(enGunInfoType.Gun_Type_2, 1);
            PlayerData.Instance.equipGun(enGunInfoType.Gun_Type_2, 1, 1);
        });
        Play.Look(-20);
        ui.shoot_Item();
        Play.Frames(60);
        int left = int.Parse(ui.CartridgeLabel.Split('/')[0]);
        // Sixty held frames spend 5 to 10 of the 20 rounds.
        Assert.InRange(left, 10, 15);
        ui.shoot_over_Item();
        Play.Frames(30);
        // The count is the same 30 frames after release, so firing stops with the release.
        Assert.Equal(left + "/20", ui.CartridgeLabel);
    }

    [Fact]
    public void AnEmptyClipReloads()
    {
        UIInputControl ui = Play.Start();
        Play.Look(-20);
        for (int i = 0; i < 5; i++) Play.Shoot(ui);
        Assert.Equal("0/5", ui.CartridgeLabel);
        // A sixth shot fires nothing and starts the reload, which refills the clip within 125
        // frames.
        Play.Shoot(ui);
        Assert.Equal("0/5", ui.CartridgeLabel);
        Assert.True(ui.m_gunLoad.gameObject.activeSelf);
        Play.Frames(125);
        Assert.Equal("5/5", ui.CartridgeLabel);
        Assert.False(ui.m_gunLoad.gameObject.activeSelf);
    }

    // Only the killing shot on the last target runs the bullet camera; it ends the level won.
    [Fact]
    public void OnlyTheLastKillRunsTheBulletCameraAndWins()
    {
        UIInputControl ui = Play.Start();
        Camera bulletCam = Gun.getInstance.m_BulletCamera.GetComponent<Camera>();
        Play.Shoot(ui);
        Play.Shoot(ui);
        Play.Look(1f);
        Play.Shoot(ui);
        Assert.Equal(0f, Play.Blood(1));
        Assert.Equal(50f, Play.Blood(2));
        // Kills before the last target do not start the bullet camera or slow time.
        Assert.False(ui.isBulletCameraRun);
        Assert.Equal(1f, Time.timeScale);

        Play.Look(0);
        // The shot that kills the last target freezes time and runs the bullet camera; its damage
        // lands only when the bullet arrives, within 400 frames, after which the kill type shows
        // and the level ends won.
        ui.shoot_Item();
        Assert.True(ui.isBulletCameraRun && bulletCam.enabled);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(50f, Play.Blood(2));
        Assert.True(Play.Until(() => Play.Blood(2) == 0, 400));
        Assert.True(ui.m_killTypeShow.m_typeObjs[2].activeSelf);
        Assert.True(Play.Until(() => GameControl.getInstance.GameStatus == GameControl.enGameStatus.gameover, 400));
        Assert.Equal(1, GameDataControl.getInstance.m_gameType);
        Assert.True(ui.m_GameOverPanel.activeSelf);
        Assert.True(ui.m_GameOverPanel.GetComponent<GameOverControl>().m_winObj.activeSelf);
        Assert.Equal(1100UL, PlayerData.Instance.Money);
    }

    // A kill shot from 700 units (a log base below 1 in the final approach) still brings the bullet in.
    [Fact]
    public void AFarKillShotStillArrives()
    {
        UIInputControl ui = Play.Start();
        Play.Shoot(ui);
        Play.Shoot(ui);
        Play.Look(1f);
        Play.Shoot(ui);
        // Enemy 2 is moved to z 700 after the first three shots, so the killing shot makes the
        // long approach.
        Scenes.Enemies[2].transform.position = new Vector3(0, 0, 700);
        Play.Look(0);
        ui.shoot_Item();
        Assert.True(ui.isBulletCameraRun);
        Assert.True(Play.Until(() => Play.Blood(2) == 0, 400));
        Assert.True(Play.Until(() => GameControl.getInstance.GameStatus == GameControl.enGameStatus.gameover, 400));
    }

    [Fact]
    public void AHeadHitKillsAndABodyHitTakesTheGunsDamage()
    {
        UIInputControl ui = Play.Start();
        // The default aim is a head hit, killing enemy 0 outright; aimed at 1.5, a body hit takes
        // 50 from enemy 1 and leaves enemy 2 whole.
        Play.Shoot(ui);
        Assert.Equal(0f, Play.Blood(0));
        Play.Look(1.5f);
        Play.Shoot(ui);
        Assert.Equal(50f, Play.Blood(1));
        Assert.Equal(100f, Play.Blood(2));
    }

    [Fact]
    public void ABarrelShotKillsTheEnemiesInItsRadiusAndACrateShotBreaksIt()
    {
        UIInputControl ui = Play.Start();
        GameObject barrel = Play.Find<EnemyBomb>().gameObject;
        GameObject crate = Play.Find<BreakBoxTag>().gameObject;
        // Aimed at the barrel: its blast disables it, kills enemy 1 only, the one within its
        // radius, and counts one bomb kill in the collected stats.
        Play.Look(1.8f, -5.7f);
        Play.Shoot(ui);
        Assert.False(barrel.activeSelf);
        Assert.Equal(new[] { 100f, 0f, 100f }, new[] { Play.Blood(0), Play.Blood(1), Play.Blood(2) });
        Assert.Equal(1, TSingleton<CollectData>.Instance.m_collect.m_bombNum);

        // A fresh material goes on the crate so Assert.Same can show the broken pieces spawned
        // under m_BulletParent carry that same material instance.
        Material painted = new Material(Shader.Find("Mobile/Diffuse"));
        crate.renderer.material = painted;
        Play.Look(2.5f, 7.6f);
        Play.Shoot(ui);
        Assert.False(crate.activeSelf);
        BreakBox broken = Gun.getInstance.m_BulletParent.GetComponentInChildren<BreakBox>();
        Assert.Same(painted, broken.GetComponentInChildren<Renderer>().material);
    }

    [Fact]
    public void APiercingRoundPassesOneBody()
    {
        UIInputControl ui = Play.Start();
        Play.Look(1.2f);
        // The round pierces one body: enemy 0 and enemy 1 each lose 50, and the flag clears after
        // that one shot.
        ui.piercing_Item();
        Assert.True(Play.P.isPiercing);
        Play.Shoot(ui);
        Assert.Equal(new[] { 50f, 50f, 100f }, new[] { Play.Blood(0), Play.Blood(1), Play.Blood(2) });
        Assert.False(Play.P.isPiercing);
        // Without piercing the next shot stops at the first body, whose second 50 brings it to 0.
        Play.Shoot(ui);
        Assert.Equal(new[] { 0f, 50f, 100f }, new[] { Play.Blood(0), Play.Blood(1), Play.Blood(2) });
    }

    [Fact]
    public void ChangeSwapsTheGunsWithTheirOwnClipsAndReloadRefills()
    {
        // A type 3 gun given before the start enables the change button.
        UIInputControl ui = Play.Start(before: () => PlayerData.Instance.giveGun(enGunInfoType.Gun_Type_3, 1));
        Assert.True(ui.m_ChangeObj.GetComponent<UIButton>().enabled);
        Play.Look(-20);
        Play.Shoot(ui);
        Assert.Equal("4/5", ui.CartridgeLabel);

        // A reload is started and left to run a frame, then the change cancels it.
        ui.cartridge_Item();
        Host.Frame();
        ui.change_Item();
        Assert.False(ui.m_gunLoad.gameObject.activeSelf);
        Assert.Equal(enGunInfoType.Gun_Type_3, Play.P.getGunType());
        Assert.Equal("10/10", ui.CartridgeLabel);
        Assert.Equal("gun_type_3", ui.m_DetailTexture.mainTexture.name);
        Assert.False(ui.m_SnooperObj.activeSelf);
        ui.change_Item();
        // Changing back finds the first gun still at 4/5: the cancelled reload refilled nothing,
        // and each gun keeps its own clip.
        Assert.Equal("4/5", ui.CartridgeLabel);

        // A reload left alone refills the clip within 125 frames.
        ui.cartridge_Item();
        Assert.True(ui.m_gunLoad.gameObject.activeSelf);
        Play.Frames(125);
        Assert.Equal("5/5", ui.CartridgeLabel);
    }

    [Fact]
    public void TheDailyMapHasEndlessAmmoAndNoChangeOrProps()
    {
        UIInputControl ui = Play.Start(MapType.DailyMap, before: () => PlayerData.Instance.giveGun(enGunInfoType.Gun_Type_3, 1));
        enGunInfoType type = Play.P.getGunType();
        // On the daily map the clip label shows str_show_bulletMax instead of a count, props are
        // hidden and change stays disabled even with a second gun.
        Assert.Equal(StringManage.str_show_bulletMax, ui.CartridgeLabel);
        Assert.False(ui.m_PropsObj.activeSelf);
        Assert.False(ui.m_ChangeObj.GetComponent<UIButton>().enabled);
        ui.change_Item();
        Assert.Equal(type, Play.P.getGunType());
        Play.Look(-20);
        // Thirty shots, nine frames apart, are far more than a 5-round clip, yet no count or
        // reload appears.
        for (int i = 0; i < 30; i++)
        {
            Play.Shoot(ui);
            Play.Frames(9);
        }
        Assert.Equal(StringManage.str_show_bulletMax, ui.CartridgeLabel);
        Assert.False(ui.m_gunLoad.gameObject.activeSelf);
        // The gun still fires and kills enemy 0 once aimed back at it.
        Play.Look(0);
        Play.Shoot(ui);
        Assert.Equal(0f, Play.Blood(0));
    }

    // Slow time, spotter, fire support with the bomb camera.
    [Fact]
    public void SlowTimeSpotterAndFireSupport()
    {
        UIInputControl ui = Play.Start();
        GameObject[] effects = ui.m_PropEffect.m_effects;
        // Both props start together; each label drops to 1.
        ui.slow_Item();
        ui.Spotter_Item();
        Assert.Equal(0.3f, Time.timeScale);
        Assert.Equal("1", Play.P.m_SlowTimeNumLabel.text);
        Assert.Equal("1", Play.P.m_TargetFindNumLabel.text);
        Assert.True(effects[3].activeSelf && effects[4].activeSelf && ui.m_UISignsParent.gameObject.activeSelf);
        // Slow time lasts between 290 and 310 frames, the spotter's effect and signs fewer than
        // 610.
        Play.Frames(290);
        Assert.Equal(0.3f, Time.timeScale);
        Play.Frames(20);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(effects[3].activeSelf);
        Play.Frames(300);
        Assert.False(effects[4].activeSelf || ui.m_UISignsParent.gameObject.activeSelf);

        // Fire support uses the last bomb, kills all three enemies within 125 frames under the
        // bomb camera, and the camera turns off when the level ends won.
        ui.paodan_item();
        Assert.Equal("0", Play.P.m_BombNumLabel.text);
        Assert.True(effects[1].activeSelf);
        Play.Frames(125);
        Assert.Equal(new[] { 0f, 0f, 0f }, new[] { Play.Blood(0), Play.Blood(1), Play.Blood(2) });
        Assert.True(ui.m_BombCamera.m_camera.enabled);
        Assert.True(Play.Until(() => GameControl.getInstance.GameStatus == GameControl.enGameStatus.gameover, 200));
        Assert.False(ui.m_BombCamera.m_camera.enabled);
        Assert.True(ui.m_GameOverPanel.GetComponent<GameOverControl>().m_winObj.activeSelf);
    }

    [Fact]
    public void ThermalViewChangesTheMaterialsAndTheLivingEnemiesOnly()
    {
        UIInputControl ui = Play.Start();
        SnooperEffect snooper = Play.P.m_SnooperEffect;
        // Enemy 0 is killed first so thermal view can be seen to skip it: the dead one keeps
        // "enemy" while the living enemy 1 gets "enemy_snooper".
        Play.Shoot(ui);
        ui.snooper_Item();
        Assert.True(Play.P.isSnooper);
        Assert.Equal("erpaoshou/snooper_scene", snooper.m_Materials[0].shader.name);
        Assert.Equal("erpaoshou/snooper_person", snooper.m_Materials[2].shader.name);
        Assert.NotNull(snooper.m_Terrain.materialTemplate);
        Assert.Equal("enemy", Scenes.Enemies[0].renderer.material.name);
        Assert.Equal("enemy_snooper", Scenes.Enemies[1].renderer.material.name);
        Assert.Equal(0.2627451f, snooper.m_EnemyMaterial.GetColor("_Color2").g, 4);

        // A second press restores the shaders, clears the terrain template and gives enemy 1 its
        // own material back.
        ui.snooper_Item();
        Assert.Equal("Transparent/Diffuse", snooper.m_Materials[0].shader.name);
        Assert.Equal("Self-Illumin/Diffuse", snooper.m_Materials[2].shader.name);
        Assert.Null(snooper.m_Terrain.materialTemplate);
        Assert.Equal("enemy", Scenes.Enemies[1].renderer.material.name);
    }

    [Fact]
    public void APropWithNoStockOpensTheBuyPanelWhosePurchaseStaysUnpaid()
    {
        // setBombNum takes the count as a string; "0" leaves no fire support to use.
        UIInputControl ui = Play.Start(before: () => PlayerData.Instance.setBombNum("0"));
        ui.paodan_item();
        BuyItemManage buy = Play.Find<BuyItemManage>();
        Assert.Equal("火力支援 x3  2元", buy.m_infoLabel.text);

        // The purchase shows only as a console line, so Console.Out is swapped for a StringWriter
        // and restored in finally, putting later output back on the real console even when
        // buy_Item throws.
        TextWriter console = System.Console.Out;
        StringWriter log = new StringWriter();
        System.Console.SetOut(log);
        try
        {
            buy.buy_Item();
        }
        finally
        {
            System.Console.SetOut(console);
        }
        Assert.Contains("openGoods_19", log.ToString());
        // The bomb count stays 0: the request alone grants nothing.
        Assert.Equal(0, PlayerData.Instance.getBombNum());
        buy.close_Item();
        Assert.False(buy.gameObject.activeSelf);
        // 180 frames after closing, enemy 0 is untouched, so the press that opened the panel fired
        // nothing.
        Play.Frames(180);
        Assert.Equal(100f, Play.Blood(0));
    }
}
