// Stand-in for Unity's UnityEngine API, written for this project: the screen and the quality
// settings keep the resolution, full-screen mode and vSync count last set; nothing is shown.
namespace UnityEngine
{
    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public static class Screen
    {
        /// <summary>The resolutions the display offers, smallest first; the host may set them.</summary>
        public static Resolution[] resolutions { get; set; } =
        {
            new Resolution { width = 1280, height = 720 },
            new Resolution { width = 1920, height = 1080 },
        };

        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static bool fullScreen { get; private set; } = true;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; } = 1;
    }
}
