// Stand-in for Unity's AudioListener (the engine can't be had here).
namespace UnityEngine
{
    public sealed class AudioListener : Behaviour
    {
    }
}
