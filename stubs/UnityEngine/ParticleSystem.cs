// Stand-in for Unity's ParticleSystem (the engine can't be had here): records play state and simulated time; the host steps a playing one by the scaled frame time.
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public float time { get; private set; }

        public void Play() { isPlaying = true; }

        public void Simulate(float t, bool withChildren = true, bool restart = true)
        {
            time = restart ? t : time + t;
        }
    }
}
