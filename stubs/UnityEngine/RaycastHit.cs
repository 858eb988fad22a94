// Stand-in for Unity's RaycastHit (the engine can't be had here): one hit of Physics.RaycastAll.
namespace UnityEngine
{
    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public float distance { get; internal set; }
        public Collider collider { get; internal set; }
    }
}
