// Stand-in for Unity's Touch (the engine can't be had here): one finger, set by the host through Host.SetTouches.
namespace UnityEngine
{
    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }
}
