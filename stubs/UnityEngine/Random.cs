// Stand-in for the Unity engine (UnityEngine): Random, one seedable generator.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng = new System.Random();

        public static void InitState(int seed) { rng = new System.Random(seed); }

        // Max exclusive; with max < min the result lies in (max, min], as in Unity.
        public static int Range(int min, int max)
        {
            if (min < max) return rng.Next(min, max);
            return min == max ? min : max + 1 + rng.Next(min - max);
        }

        public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
    }
}
