// Stand-in for Unity's AsyncOperation (the engine can't be had here): an async scene load stepped by Host.Frame.
namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal string m_scene;
        internal int m_steps;

        public float progress { get; internal set; }
        public bool isDone { get; internal set; }

        internal override bool keepWaiting { get { return !isDone; } }
    }
}
