// Stand-in for Unity's UnityEngine API, written for this project: the application's paths and events.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { WindowsPlayer, OSXPlayer, LinuxPlayer, WindowsEditor, Switch, PS4, PS5, XboxOne, GameCoreXboxSeries }

    public static class Application
    {
        private static string persistentPath = Path.Combine(Path.GetTempPath(), "Eltato");

        public static event Action quitting;
        public static event Action<bool> focusChanged;

        /// <summary>Where the game keeps its saves; the host may point it at another folder.</summary>
        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(persistentPath);
                return persistentPath;
            }
            set => persistentPath = value;
        }
        public static string dataPath => AppContext.BaseDirectory;
        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "Assets");
        public static bool isPlaying => true;
        public static bool isEditor => false;
        public static bool isFocused { get; private set; } = true;
        public static bool isQuitting { get; private set; }
        /// <summary>
        /// Always LinuxPlayer, unlike Unity, which reports the platform actually running.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static string version => "1.0";
        public static int targetFrameRate { get; set; } = -1;

        /// <summary>
        /// Only raises quitting, and only once, while the process keeps running; in Unity, Quit
        /// shuts the player down.
        /// </summary>
        public static void Quit()
        {
            if (isQuitting) return;
            isQuitting = true;
            quitting?.Invoke();
        }

        internal static void RaiseFocusChanged(bool focus)
        {
            isFocused = focus;
            focusChanged?.Invoke(focus);
        }
    }
}
