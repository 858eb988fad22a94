// Stand-in for Unity's Time (the engine can't be had here): clocks advanced by Host.Frame.
namespace UnityEngine
{
    public sealed class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float realtimeSinceStartup { get; internal set; }
    }
}
