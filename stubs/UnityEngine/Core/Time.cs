// Stand-in for the Unity engine (UnityEngine.Time): game time advances by a fixed step a frame,
// 1/60 s.
namespace UnityEngine
{
    /// <summary>
    /// Time counts frames run, never the clock, and has no time scale, unlike Unity.
    /// </summary>
    public static class Time
    {
        internal const float Step = 1f / 60f;
        internal static int s_frameCount;
        static float s_time;
        static float s_deltaTime;
        static float s_levelLoadTime;

        public static float deltaTime { get { return s_deltaTime; } }

        public static float time { get { return s_time; } }

        public static float timeSinceLevelLoad { get { return s_time - s_levelLoadTime; } }

        internal static void Advance()
        {
            s_frameCount++;
            s_deltaTime = Step;
            s_time += Step;
        }

        internal static void LevelLoaded() { s_levelLoadTime = s_time; }

        internal static void Reset()
        {
            s_frameCount = 0;
            s_time = 0f;
            s_deltaTime = 0f;
            s_levelLoadTime = 0f;
        }
    }
}
