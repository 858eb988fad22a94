// Stand-in for Unity's Behaviour (the engine can't be had here): a component that can be enabled.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }
}
