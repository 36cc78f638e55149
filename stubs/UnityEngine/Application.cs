// Plain stand-in for Unity's Application, Screen and SystemInfo (engine not present): stored values that the host
// sets (folders, platform, screen size, device facts); Quit asks the player loop to stop.
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        WindowsEditor = 7,
        Android = 11,
        LinuxPlayer = 13
    }

    public enum NetworkReachability
    {
        ReachableViaLocalAreaNetwork = 2
    }

    public static class Application
    {
        static readonly string root = Path.Combine(Path.GetTempPath(), "game-data");
        static string data = Path.Combine(root, "Data");
        static string persistent = Path.Combine(root, "persistent");

        // Settings the host sets before the first frame.
        public static string dataPath
        {
            get { return data; }
            set { data = value; }
        }

        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(persistent);
                return persistent;
            }
            set { persistent = value; }
        }

        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static bool isEditor { get; set; }
        public static bool isPlaying { get; set; } = true;
        public static string bundleIdentifier { get; set; } = "com.example.game";
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int targetFrameRate { get; set; } = -1;

        public static void Quit()
        {
            EngineLoop.QuitRequested = true;
        }
    }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
        public static int sleepTimeout { get; set; } = -2;
        public static Resolution currentResolution { get; set; } = new Resolution { width = 1280, height = 720 };

        static Screen()
        {
            EngineLoop.OnReset += () => { width = 1280; height = 720; };
        }

        /// <summary>
        /// fullscreen is ignored, currentResolution keeps its value and width and height change at
        /// once, whereas Unity also switches full-screen mode and applies the new size at the end
        /// of the frame.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class SystemInfo
    {
        public static int systemMemorySize { get; set; } = 4096;
        public static int maxTextureSize { get; set; } = 8192;
        public static bool supportsImageEffects { get; set; } = true;
    }
}
