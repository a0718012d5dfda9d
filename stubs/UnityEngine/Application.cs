// Stand-in for UnityEngine.Application: a desktop host (none of Android/iOS) on a local network; folders settable, by default under the run's folder.
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        static LogCallback logHandler;

        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

        public static bool isPlaying { get { return true; } }

        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

        public static string dataPath { get { return Path.GetFullPath("."); } }

        public static string persistentDataPath { get; set; } = Path.GetFullPath("persistent");

        public static string streamingAssetsPath { get; set; } = Path.GetFullPath("StreamingAssets");

        public static int targetFrameRate { get; set; } = -1;

        public static bool runInBackground { get; set; }

        /// <summary>Set by Quit; the host program ends its frame loop when it sees it.</summary>
        public static bool quitRequested { get; private set; }

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            quitRequested = true;
        }

        public static void OpenURL(string url) { Debug.Log("Application.OpenURL (not opened by the stand-in): " + url); }

        public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }

        public static void RegisterLogCallback(LogCallback handler) { logHandler = handler; }

        internal static void Logged(string condition, LogType type)
        {
            LogCallback handler = logHandler;
            if (handler != null) handler(condition, "", type);
        }
    }
}
