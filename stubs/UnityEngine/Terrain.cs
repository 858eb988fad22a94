// Stand-in for Unity's Terrain (the engine can't be had here): only its material template.
namespace UnityEngine
{
    public sealed class Terrain : Behaviour
    {
        public Material materialTemplate { get; set; }
    }
}
