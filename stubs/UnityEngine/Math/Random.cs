// Stand-in for UnityEngine.Random: the engine's shared random numbers, backed by a System.Random.
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random _random = new System.Random();

        // Restarts the sequence; Player.Reset does, so each test's run is repeatable.
        internal static void Seed(int seed) { _random = new System.Random(seed); }

        // A float between min and max, both included.
        public static float Range(float min, float max)
        {
            float t = (float)(_random.Next(0x1000001) / (double)0x1000000);
            return min + (max - min) * t;
        }

        // An int from min up to but not including max; min when max <= min.
        public static int Range(int min, int max)
        {
            return max <= min ? min : _random.Next(min, max);
        }
    }
}
