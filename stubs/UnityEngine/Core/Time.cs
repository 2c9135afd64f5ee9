// Stand-in for the Unity engine's Time: simulated frames, no wall clock, so runs repeat exactly.
namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        /// <summary>
        /// Follows the simulated unscaled clock, unlike Unity, where it reads real time elapsed
        /// since startup.
        /// </summary>
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        public static float fixedTime { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }
        public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }
        private static float levelLoadTime;

        internal static void advance(float frame)
        {
            frameCount++;
            unscaledDeltaTime = frame;
            unscaledTime += frame;
            // Not capped by maximumDeltaTime, unlike Unity.
            deltaTime = frame * timeScale;
            time += deltaTime;
        }
        internal static void fixedStep() { fixedTime += fixedDeltaTime; }
        internal static void levelLoaded() { levelLoadTime = time; }
        internal static void reset()
        {
            time = deltaTime = unscaledTime = unscaledDeltaTime = fixedTime = levelLoadTime = 0f;
            fixedDeltaTime = 0.02f;
            timeScale = 1f;
            frameCount = 0;
        }
    }
}
