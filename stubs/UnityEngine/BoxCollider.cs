// Stand-in for Unity's BoxCollider (the engine can't be had here): a box hit by Physics.RaycastAll.
namespace UnityEngine
{
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public Vector3 size { get; set; } = Vector3.one;
    }
}
