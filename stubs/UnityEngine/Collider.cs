// Stand-in for Unity's Collider (the engine can't be had here): base of BoxCollider.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }
}
