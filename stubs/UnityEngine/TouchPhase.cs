// Stand-in for Unity's TouchPhase (the engine can't be had here).
namespace UnityEngine
{
    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }
}
