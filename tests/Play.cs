using UnityEngine;
using Xunit;

/// <summary>
/// The host's part for the scene tests, as example/Program.cs does it: enter a level, start
/// play, run frames, drag, pinch.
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
        Assert.True(Until(() => Application.loadedLevelName == scene, 10));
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

    static Touch T(int finger, Vector2 pos, Vector2 delta, TouchPhase phase)
    {
        return new Touch { fingerId = finger, position = pos, deltaPosition = delta, phase = phase };
    }

    /// <summary>One finger down, moved over ten frames, lifted.</summary>
    public static void Drag(Vector2 a, Vector2 b)
    {
        Host.SetTouches(T(0, a, Vector2.zero, TouchPhase.Began));
        Host.Frame();
        Vector2 last = a;
        for (int i = 1; i <= 10; i++)
        {
            Vector2 p = Vector3.Lerp(a, b, i / 10f);
            Host.SetTouches(T(0, p, p - last, TouchPhase.Moved));
            Host.Frame();
            last = p;
        }
        Host.SetTouches(T(0, b, Vector2.zero, TouchPhase.Ended));
        Host.Frame();
        Host.SetTouches();
        Host.Frame();
    }

    /// <summary>Two fingers: the first holds still, the second comes down beside it and moves away.</summary>
    public static void Pinch()
    {
        Vector2 a = new Vector2(400, 320);
        Vector2 b = new Vector2(520, 320);
        Host.SetTouches(T(0, a, Vector2.zero, TouchPhase.Began));
        Host.Frame();
        Host.SetTouches(T(0, a, Vector2.zero, TouchPhase.Stationary), T(1, b, Vector2.zero, TouchPhase.Began));
        Host.Frame();
        for (int i = 0; i < 12; i++)
        {
            b = new Vector2(b.x + 20, b.y);
            Host.SetTouches(T(0, a, Vector2.zero, TouchPhase.Stationary), T(1, b, new Vector2(20, 0), TouchPhase.Moved));
            Host.Frame();
        }
        Host.SetTouches(T(0, a, Vector2.zero, TouchPhase.Ended), T(1, b, Vector2.zero, TouchPhase.Ended));
        Host.Frame();
        Host.SetTouches();
        Host.Frame();
    }
}
