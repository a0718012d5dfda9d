// Stand-in for UnityEngine.Time: frame time from the real clock, advanced by EngineLoop once a frame.
using System.Diagnostics;

namespace UnityEngine
{
    public static class Time
    {
        static readonly Stopwatch clock = Stopwatch.StartNew();
        static float lastRealTime;

        public static float time { get; private set; }

        public static float deltaTime { get; private set; }

        public static float unscaledDeltaTime { get; private set; }

        public static float timeScale { get; set; } = 1f;

        public static int frameCount { get; private set; }

        public static float realtimeSinceStartup { get { return (float)clock.Elapsed.TotalSeconds; } }

        internal static void NextFrame()
        {
            float now = realtimeSinceStartup;
            unscaledDeltaTime = now - lastRealTime;
            // Not capped here, unlike Unity, which limits deltaTime to Time.maximumDeltaTime.
            deltaTime = unscaledDeltaTime * timeScale;
            lastRealTime = now;
            time += deltaTime;
            frameCount++;
        }
    }
}
