using UnityEngine;
using Xunit;

/// <summary>
/// The host's part for the scene tests, as example/Program.cs does it: enter a level, start
/// play, run frames (drags and pinches are the example's own, Program.Drag and Pinch).
/// </summary>
static class Play
{
    public static Player P { get { return Player.getInstance; } }

    /// <summary>A new player enters the level (the menu's part); its scene opens with the intro.</summary>
    public static UIInputControl Enter(MapType map = MapType.MainMap, int reg = 1, int level = 1, System.Action before = null)
    {
        TestSupport.NewPlayer();
        Assert.Empty(EnemyController.getInstance.Enemies);
        if (before != null) before();
        Scenes.Register();
        Assert.True(Scenes.Enter(map, reg, level));
        TSingleton<CollectData>.Instance.playGame();
        Application.LoadLevel(g_LoadName._LoadName);
        Frames(2);
        return UIInputControl.getInstance;
    }

    /// <summary>Enter, then the start button: play runs.</summary>
    public static UIInputControl Start(MapType map = MapType.MainMap, int reg = 1, int level = 1, System.Action before = null)
    {
        UIInputControl ui = Enter(map, reg, level, before);
        ui.Start_Item();
        Frames(1);
        return ui;
    }

    /// <summary>After a restart or quit: the loading screen, then the named scene.</summary>
    public static UIInputControl Reopened(string scene = "Scene_Main")
    {
        Host.Frame();
        Assert.Equal("LoadingScene", Application.loadedLevelName);
        Assert.True(Until(() => Application.loadedLevelName == scene, 130));
        Host.Frame();
        return UIInputControl.getInstance;
    }

    public static void Frames(int n)
    {
        for (int i = 0; i < n; i++) Host.Frame();
    }

    /// <summary>Frames until done answers true (at most max).</summary>
    public static bool Until(System.Func<bool> done, int max = 1000)
    {
        for (int i = 0; i < max && !done(); i++) Host.Frame();
        return done();
    }

    public static T Find<T>() where T : Object
    {
        return (T)Object.FindObjectOfType(typeof(T));
    }

    /// <summary>Sets the aim (degrees; positive pitch looks down) without a swipe.</summary>
    public static void Look(float pitch, float yaw = 0)
    {
        P.transform.eulerAngles = new Vector3(pitch, yaw, 0);
    }

    /// <summary>The shoot button pressed and released.</summary>
    public static void Shoot(UIInputControl ui)
    {
        ui.shoot_Item();
        ui.shoot_over_Item();
        Host.Frame();
    }

    public static float Blood(int enemy)
    {
        return Scenes.Enemies[enemy].m_enemyHealth.Blood;
    }
}
