/*
 * Runs the game headless from the command line. Main splits the arguments into an optional .txt
 * script path and up to three positional values (map, region, level). It then sets the data
 * directory, registers the code-built scenes, loads player data and asks Scenes.Enter to start the
 * map before loading the loading scene. After that it reads command lines, skipping blank and '#'
 * lines, and prints each line with Run's one-line result. Run sends each command to a helper: some
 * feed touches through Host.SetTouches and advance with Host.Frame, and others read live objects
 * to report their state as text.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The host: boots as the menu would, then runs frames and delivers the commands read from a
/// script file (first argument ending in .txt) or standard input.
/// Usage: dotnet run --project example -- [script.txt] [MapType name] [region] [level]
/// </summary>
public static class Program
{
    static void Main(string[] args)
    {
        string script = null;
        List<string> rest = new List<string>();
        foreach (string a in args)
        {
            // Only the first argument ending in .txt becomes the script. Every other argument,
            // including a later .txt, goes into rest in order, so its position in rest decides
            // whether it is the map, the region or the level.
            if (script == null && a.EndsWith(".txt")) script = a; else rest.Add(a);
        }
        // Enum.Parse throws on a name that is not a MapType member. With no extra arguments the
        // defaults are MainMap, region 1, level 1.
        MapType map = rest.Count > 0 ? System.Enum.Parse<MapType>(rest[0]) : MapType.MainMap;
        int reg = rest.Count > 1 ? int.Parse(rest[1]) : 1;
        int level = rest.Count > 2 ? int.Parse(rest[2]) : 1;

        // The SNIPER_DATA environment variable picks the data directory. Without it, a new
        // temporary directory prefixed "sniper" is created on every run.
        Host.PersistentDataPath = System.Environment.GetEnvironmentVariable("SNIPER_DATA")
            ?? Directory.CreateTempSubdirectory("sniper").FullName;
        // Scenes must be registered before anything loads a scene by name. Player data is loaded
        // before Enter because Enter calls PlayerData.startGame.
        Scenes.Register();
        PlayerData.Instance.getMac();
        PlayerData.Instance.loadData();
        // If startGame refuses the map, the host prints the refusal and returns without loading
        // any scene or reading any command.
        if (!Scenes.Enter(map, reg, level))
        {
            System.Console.WriteLine("startGame refused " + map + " " + reg + "-" + level);
            return;
        }
        System.Console.WriteLine("boot: " + map + " " + reg + "-" + level + " -> " + g_LoadName._LoadName);
        // The loading scene is loaded here, not the game scene named in g_LoadName._LoadName.
        // Scenes open on a later Host.Frame, so commands that need game objects must come after a
        // frames command.
        Application.LoadLevel("LoadingScene");

        TextReader input = script != null ? new StreamReader(script) : System.Console.In;
        string line;
        while ((line = input.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            // RemoveEmptyEntries lets repeated spaces separate words. Each line is echoed with its
            // result, e.g. "> frames 2  scene Scene_Main, time 0.03".
            System.Console.WriteLine("> " + line + "  " + Run(line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries)));
        }
    }

    /// <summary>
    /// The first word selects the action and the later words are its arguments. A missing argument
    /// throws IndexOutOfRangeException, and a malformed number throws from Parse.
    /// </summary>
    public static string Run(string[] c)
    {
        // Every command except frames and state calls Host.RunStarts before acting. frames
        // advances whole frames on its own, and state only reads.
        if (c[0] != "frames" && c[0] != "state")
        {
            Host.RunStarts();
        }
        switch (c[0])
        {
            case "frames":
                Frames(int.Parse(c[1]));
                return "scene " + Application.loadedLevelName + ", time " + Time.time.ToString("f2");
            case "click":
                return Click(c[1]);
            case "press":
                UIInputControl ui = Find<UIInputControl>();
                // Any second word other than aim or left selects the right button, so a misspelt
                // name presses right.
                GameObject go = c[1] == "aim" ? ui.m_AimControlButton : c[1] == "left" ? ui.m_Left_Btn : ui.m_Right_Btn;
                // The press goes straight to the listener's onPress delegate with the button as
                // sender. A third word of "down" means pressed; anything else means released.
                UIEventListener.Get(go).onPress(go, c[2] == "down");
                return "pressed " + go.name + " " + c[2];
            case "drag":
                Drag(new Vector2(F(c[1]), F(c[2])), new Vector2(F(c[3]), F(c[4])));
                // eulerAngles are reported in the 0..360 range, so a camera tilted 10 degrees
                // upward shows pitch 350.0 rather than -10.0.
                return "yaw " + Player.getInstance.transform.eulerAngles.y.ToString("f1")
                    + ", pitch " + Player.getInstance.transform.eulerAngles.x.ToString("f1");
            case "pinch":
                Pinch();
                return "scope " + (Player.getInstance.GunAim ? "open" : "closed");
            case "slider":
                // BuildHud wires this slider's onChange to UIInputControl.aimSlider, and the reply
                // reads the zoom label that handler maintains.
                Scenes.AimSlider.value = F(c[1]);
                return "zoom " + Find<UIInputControl>().m_AimSliderLabel.text;
            case "state":
                return "\n" + State();
        }
        return "unknown command";
    }

    static float F(string s)
    {
        // The invariant culture makes "0.5" parse the same way under any system locale.
        return float.Parse(s, System.Globalization.CultureInfo.InvariantCulture);
    }

    static T Find<T>() where T : Object
    {
        // Returns the first loaded object of type T, or null when none is found; Click relies on
        // that null to skip absent panels.
        return (T)Object.FindObjectOfType(typeof(T));
    }

    static void Frames(int n)
    {
        for (int i = 0; i < n; i++) Host.Frame();
    }

    /// <summary>An NGUI button: the public parameterless handler of the HUD or of an open panel.</summary>
    static string Click(string method)
    {
        // Targets are tried in this order, and the first one with a matching method receives the
        // call. A panel that is not present comes back null and is skipped.
        foreach (MonoBehaviour target in new MonoBehaviour[] { Find<UIInputControl>(), Find<BuyItemManage>(), Find<ShowMessage>(), Find<HaiqingTishi>() })
        {
            if (target == null) continue;
            // Type.EmptyTypes restricts the match to public instance methods with no parameters,
            // so handlers that take arguments cannot be clicked this way.
            MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance, null, System.Type.EmptyTypes, null);
            if (m == null) continue;
            object r = m.Invoke(target, null);
            // A non-void handler's return value is appended, e.g. "on UIInputControl -> True". A
            // void method returns null and adds nothing.
            return "on " + target.GetType().Name + (r != null ? " -> " + r : "");
        }
        return "no such button";
    }

    static Touch T(int finger, Vector2 pos, Vector2 delta, TouchPhase phase)
    {
        return new Touch { fingerId = finger, position = pos, deltaPosition = delta, phase = phase };
    }

    /// <summary>One finger down, moved over ten frames, lifted (also the tests' drag).</summary>
    public static void Drag(Vector2 a, Vector2 b)
    {
        Host.SetTouches(T(0, a, Vector2.zero, TouchPhase.Began));
        Host.Frame();
        Vector2 last = a;
        for (int i = 1; i <= 10; i++)
        {
            // Each frame moves the point a tenth of the way, e.g. dragging from (0,0) to (100,0)
            // gives ten Moved touches with delta (10,0) each.
            Vector2 p = Vector3.Lerp(a, b, i / 10f);
            Host.SetTouches(T(0, p, p - last, TouchPhase.Moved));
            Host.Frame();
            last = p;
        }
        Host.SetTouches(T(0, b, Vector2.zero, TouchPhase.Ended));
        Host.Frame();
        // An empty touch set followed by one more frame leaves no finger down for the next
        // command.
        Host.SetTouches();
        Host.Frame();
    }

    /// <summary>Two fingers: the first holds still, the second comes down beside it and moves away.</summary>
    public static void Pinch()
    {
        // The fingers start 120 pixels apart. The second finger moves 20 right per frame for 12
        // frames, ending at x 760, which is 360 from the first.
        Vector2 a = new Vector2(400, 320);
        Vector2 b = new Vector2(520, 320);
        Vector2 step = new Vector2(20, 0);
        Host.SetTouches(T(0, a, Vector2.zero, TouchPhase.Began));
        Host.Frame();
        // From here on the first finger is reported as Stationary, so only the second finger's
        // Began is new on this frame.
        Host.SetTouches(T(0, a, Vector2.zero, TouchPhase.Stationary), T(1, b, Vector2.zero, TouchPhase.Began));
        Host.Frame();
        for (int i = 0; i < 12; i++)
        {
            b = new Vector2(b.x + step.x, b.y);
            Host.SetTouches(T(0, a, Vector2.zero, TouchPhase.Stationary), T(1, b, step, TouchPhase.Moved));
            Host.Frame();
        }
        Host.SetTouches(T(0, a, Vector2.zero, TouchPhase.Ended), T(1, b, Vector2.zero, TouchPhase.Ended));
        Host.Frame();
        Host.SetTouches();
        Host.Frame();
    }

    static string State()
    {
        // Scene and time scale are always reported. Game status, enemy counts and aim appear only
        // when a GameControl exists, and panels and labels only when a HUD root exists.
        string s = "  scene " + Application.loadedLevelName + ", timeScale " + Time.timeScale.ToString("0.##");
        GameControl gc = Find<GameControl>();
        if (gc != null)
        {
            int alive = 0;
            foreach (Enemy e in Scenes.Enemies)
            {
                // An enemy counts as alive while its EnemyHealth.Blood is above zero. Null entries
                // are skipped but still count in the total after the slash.
                if (e != null && e.GetComponent<EnemyHealth>().Blood > 0) alive++;
            }
            s += ", status " + gc.GameStatus + ", gameType " + GameDataControl.getInstance.m_gameType
                + ", enemies alive " + alive + "/" + Scenes.Enemies.Count
                + "\n  aim: player x " + Player.getInstance.transform.position.x.ToString("f2")
                + ", yaw " + Player.getInstance.transform.eulerAngles.y.ToString("f1")
                + ", scope " + (Player.getInstance.GunAim ? "open" : "closed");
        }
        if (Scenes.UIRoot != null)
        {
            s += "\n  panels:";
            foreach (Transform t in Scenes.UIRoot.transform)
            {
                // Direct children of the UI root that are themselves active and carry no Camera
                // are listed as open panels, which leaves out the UI camera.
                if (t.gameObject.activeSelf && t.GetComponent<Camera>() == null) s += " " + t.name;
            }
            s += "\n  labels:";
            foreach (UILabel l in Scenes.UIRoot.GetComponentsInChildren<UILabel>())
            {
                // A label is listed only if it is active in the hierarchy and has text, so labels
                // inside hidden panels are left out.
                if (l.gameObject.activeInHierarchy && !string.IsNullOrEmpty(l.text)) s += " " + l.name + "=\"" + l.text + "\"";
            }
        }
        PlayerData p = PlayerData.Instance;
        return s + "\n  player: money " + p.Money + ", coin " + p.Coin + ", energy " + p.EnergyNum + "/" + p.EnergyMaxNum
            + ", props bomb " + p.getBombNum() + " piercing " + p.getSpecilalBullet() + " slow " + p.getSlowTime()
            + " spotter " + p.getTargetFind();
    }
}
