// Stand-in for Unity's Input (the engine can't be had here): the touches the host set with Host.SetTouches.
namespace UnityEngine
{
    public sealed class Input
    {
        public static int touchCount { get { return Host.s_touches.Length; } }
        public static Touch GetTouch(int index) { return Host.s_touches[index]; }
    }
}
