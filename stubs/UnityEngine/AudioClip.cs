// Stand-in for Unity's AudioClip (the engine can't be had here): a named sound, never heard.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
    }
}
