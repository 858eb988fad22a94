// Stand-in for Unity's Random (the engine can't be had here): Range on System.Random.
namespace UnityEngine
{
    public sealed class Random
    {
        static readonly System.Random s_rng = new System.Random();

        // Upper bound excluded.
        public static int Range(int min, int max)
        {
            return max > min ? s_rng.Next(min, max) : min;
        }
    }
}
