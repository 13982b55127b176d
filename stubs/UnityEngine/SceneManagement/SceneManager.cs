// Stand-in for the Unity engine (UnityEngine.SceneManagement): there are no scene files; a scene
// is the builder that the host registered for its name (EngineHost.RegisterScene). Loading one
// happens at the end of the frame, as in Unity: the old scene's objects are destroyed (not
// those kept by DontDestroyOnLoad), the builder makes the new ones, and OnLevelWasLoaded is sent.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal string m_name;

        public string name { get { return m_name; } }
    }

    public static class SceneManager
    {
        internal static List<string> s_names = new List<string>();
        internal static Dictionary<string, Action> s_builders = new Dictionary<string, Action>();
        internal static string s_activeName = "";
        internal static int s_activeIndex = -1;
        static string s_pending;

        public static Scene GetActiveScene()
        {
            Scene s = new Scene();
            s.m_name = s_activeName;
            return s;
        }

        /// <summary>Loads the scene at the end of this frame.</summary>
        public static void LoadScene(string sceneName)
        {
            if (sceneName == null || !s_builders.ContainsKey(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return;
            }
            s_pending = sceneName;
        }

        internal static void RunPendingLoad()
        {
            if (s_pending == null) return;
            string name = s_pending;
            s_pending = null;
            LoadNow(name);
        }

        internal static void LoadNow(string name)
        {
            PlayerLoop.UnloadScene();
            s_activeName = name;
            s_activeIndex = s_names.IndexOf(name);
            Time.LevelLoaded();
            try
            {
                s_builders[name]();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            PlayerLoop.SendToActive(m => m.OnLevelWasLoaded, s_activeIndex);
        }

        internal static void Reset()
        {
            s_names = new List<string>();
            s_builders = new Dictionary<string, Action>();
            s_activeName = "";
            s_activeIndex = -1;
            s_pending = null;
        }
    }
}
