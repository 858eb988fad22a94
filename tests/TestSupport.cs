using System.IO;
using System.Reflection;
using System.Threading;
using UnityEngine;

// The engine stand-in and PlayerData are process-wide: the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Boots PlayerData as the game does (getMac, loadData) on a save folder of the test's own.
/// </summary>
static class TestSupport
{
    static readonly FieldInfo s_instance = typeof(PlayerData).GetField("mInstance", BindingFlags.NonPublic | BindingFlags.Static);
    static readonly FieldInfo s_thread = typeof(PlayerData).GetField("m_thread", BindingFlags.NonPublic | BindingFlags.Instance);

    /// <summary>A new player: a fresh engine, an empty save folder, the shipped default profile.</summary>
    public static PlayerData NewPlayer()
    {
        WaitSaved();
        Host.Reset();
        Host.PersistentDataPath = Directory.CreateTempSubdirectory("sniper-test").FullName;
        return Reload();
    }

    /// <summary>The same player starting the game again: the save is read back into a new PlayerData.</summary>
    public static PlayerData Reload()
    {
        WaitSaved();
        s_instance.SetValue(null, null);
        PlayerData.Instance.getMac();
        PlayerData.Instance.loadData();
        return PlayerData.Instance;
    }

    /// <summary>Waits until PlayerData's save thread has written the file.</summary>
    public static void WaitSaved()
    {
        object player = s_instance.GetValue(null);
        for (int i = 0; player != null && s_thread.GetValue(player) != null && i < 500; i++)
        {
            Thread.Sleep(10);
        }
    }
}
