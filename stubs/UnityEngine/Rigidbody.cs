// Stand-in for Unity's Rigidbody (the engine can't be had here): its velocity moves the object in Host.Frame.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; } = Vector3.zero;
    }
}
