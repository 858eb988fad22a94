// Stand-in for Unity's YieldInstruction (the engine can't be had here): something a coroutine can wait on.
namespace UnityEngine
{
    public class YieldInstruction
    {
        internal virtual bool keepWaiting { get { return false; } }
    }
}
