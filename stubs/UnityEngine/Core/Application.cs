// Stand-in for the Unity engine (UnityEngine.Application, RuntimePlatform, NetworkReachability,
// Screen): the data folder is the one the host sets; OpenURL opens nothing; Quit ends the
// host's frame loop; LoadLevel loads a scene the host registered.
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        Android = 11,
        LinuxPlayer = 13
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaLocalAreaNetwork = 2
    }

    public static class Application
    {
        internal static string s_dataPath;
        internal static bool s_quitRequested;

        /// <summary>The folder that EngineHost.SetDataFolder gave (a temp folder until then).</summary>
        public static string persistentDataPath
        {
            get
            {
                if (s_dataPath == null)
                {
                    s_dataPath = Path.Combine(Path.GetTempPath(), "engine-standin-data");
                    Directory.CreateDirectory(s_dataPath);
                }
                return s_dataPath;
            }
        }

        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

        public static string loadedLevelName { get { return SceneManagement.SceneManager.s_activeName; } }

        public static int loadedLevel { get { return SceneManagement.SceneManager.s_activeIndex; } }

        public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }

        /// <summary>No browser here: nothing opens.</summary>
        public static void OpenURL(string url) { }

        public static void Quit() { s_quitRequested = true; }
    }

    public static class Screen
    {
        internal static int s_width = 640;
        internal static int s_height = 960;

        public static int width { get { return s_width; } }
        public static int height { get { return s_height; } }
    }
}
