// Engine stand-in: simulated Time (each frame adds Host.FrameStep scaled by timeScale).
namespace UnityEngine
{
    public static class Time
    {
        static float now, delta, fixedNow, real, scale = 1f;
        static bool inFixed;
        public static int frameCount { get; private set; }
        public static float time => inFixed ? fixedNow : now;
        public static float deltaTime => inFixed ? fixedDeltaTime : delta;
        internal static float fixedTime => fixedNow;
        internal static float fixedDeltaTime { get; set; } = 0.02f;
        /// <summary>
        /// Grows by Host.FrameStep each frame, not by wall-clock time as in Unity.
        /// </summary>
        public static float realtimeSinceStartup => real;
        public static float timeScale { get => scale; set => scale = value; }
        internal static void Reset() { now = delta = fixedNow = real = 0f; scale = 1f; inFixed = false; frameCount = 0; fixedDeltaTime = 0.02f; }
        internal static void BeginFrame() { frameCount++; delta = Host.FrameStep * scale; now += delta; real += Host.FrameStep; }
        internal static void BeginFixed() { fixedNow += fixedDeltaTime; inFixed = true; }
        internal static void EndFixed() => inFixed = false;
    }
}
