// Stand-in for Unity's AsyncOperation (the engine can't be had here): an async scene load stepped by Host.Frame,
// lasting LoadTime real seconds as a load on a device does, its progress rising to 0.9 meanwhile.
namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal const float LoadTime = 2f;
        internal string m_scene;
        internal float m_startTime = Time.realtimeSinceStartup;

        public float progress { get; internal set; }
        public bool isDone { get; internal set; }

        internal override bool keepWaiting { get { return !isDone; } }
    }
}
