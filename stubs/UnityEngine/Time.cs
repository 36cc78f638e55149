// Plain stand-in for Unity's Time (engine not present): clocks advanced by EngineLoop.Step, deterministic.
namespace UnityEngine
{
    public sealed class Time
    {
        internal static double timeD;
        internal static bool inFixed;
        static double fixedTimeD, realTimeD;
        static float frameDelta, unscaledDelta;

        public static float time { get { return (float)(inFixed ? fixedTimeD : timeD); } }
        public static float deltaTime { get { return inFixed ? fixedDeltaTime : frameDelta; } }
        public static float fixedTime { get { return (float)fixedTimeD; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float unscaledDeltaTime { get { return unscaledDelta; } }
        /// <summary>
        /// realtimeSinceStartup grows only by the steps passed to Advance, so it counts simulated
        /// time, where Unity's follows the wall clock.
        /// </summary>
        public static float realtimeSinceStartup { get { return (float)realTimeD; } }
        public static int frameCount { get; private set; }
        public static float timeScale { get; set; } = 1f;

        internal static void Advance(float step)
        {
            frameCount++;
            unscaledDelta = step;
            frameDelta = step * timeScale;
            timeD += frameDelta;
            realTimeD += step;
        }

        // One more fixed step is due when fixed time lags behind scaled time by a whole fixedDeltaTime.
        internal static bool NextFixedStep()
        {
            if (fixedDeltaTime > 0f && fixedTimeD + fixedDeltaTime <= timeD + 1e-7)
            {
                fixedTimeD += fixedDeltaTime;
                return true;
            }
            return false;
        }

        internal static void Reset()
        {
            timeD = fixedTimeD = realTimeD = 0;
            frameDelta = unscaledDelta = 0f;
            frameCount = 0;
            inFixed = false;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
        }
    }
}
