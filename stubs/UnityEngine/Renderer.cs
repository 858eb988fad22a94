// Stand-in for Unity's Renderer (the engine can't be had here): enabled flag and material (the assigned object itself, no copy).
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material material { get; set; }
    }
}
