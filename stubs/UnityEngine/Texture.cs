// Stand-in for Unity's Texture (the engine can't be had here): a blank placeholder image with a name.
namespace UnityEngine
{
    public class Texture : Object
    {
    }
}
