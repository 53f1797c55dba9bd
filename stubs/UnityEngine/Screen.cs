// Engine stand-in: Screen, 800x600 windowed until SetResolution.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; private set; } = 800;
        public static int height { get; private set; } = 600;
        public static bool fullScreen { get; set; }
        /// <summary>
        /// This takes effect at once; Unity applies it when the current frame ends.
        /// </summary>
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
        internal static void HostReset() => SetResolution(800, 600, false);
    }
}
