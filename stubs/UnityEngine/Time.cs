// Stand-in for UnityEngine.Time: the frame clock that Player.Frame advances.
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }
        /// <summary>
        /// Here smoothDeltaTime is simply deltaTime; Unity smooths it over recent frames.
        /// </summary>
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static float fixedDeltaTime { get { return 0.02f; } }
        public static float time { get; private set; }
        internal static int frameCount { get; private set; }

        internal static void Advance(float dt)
        {
            deltaTime = dt;
            time += dt;
            frameCount++;
        }

        internal static void Reset()
        {
            deltaTime = 0f;
            time = 0f;
            frameCount = 0;
        }
    }
}
