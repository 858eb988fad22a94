// Stand-in for Unity's AudioSource (the engine can't be had here): what plays goes to Host.Played, nothing sounds.
namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Record(clip);
        }

        public void Stop() { isPlaying = false; }

        public void PlayOneShot(AudioClip clip) { Record(clip); }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Record(clip); }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { Record(clip); }

        static void Record(AudioClip clip) { Host.Played.Add(clip != null ? clip.name : "null"); }
    }
}
