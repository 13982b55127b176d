// Stand-in for the Unity engine: the calls through which the start program (host/) and the tests
// play the engine's part: the data folder, the screen, the scenes, the frames, the taps, the
// typed text, the log, and a reset of all global state between tests.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace UnityEngine
{
    public static class EngineHost
    {
        /// <summary>Application.persistentDataPath and the PlayerPrefs file live here.</summary>
        public static void SetDataFolder(string path)
        {
            Directory.CreateDirectory(path);
            Application.s_dataPath = Path.GetFullPath(path);
            PlayerPrefs.Reset();
        }

        /// <summary>Screen.width and Screen.height (640 x 960 until set).</summary>
        public static void SetScreenSize(int width, int height)
        {
            Screen.s_width = width;
            Screen.s_height = height;
        }

        /// <summary>When true, RunFrames waits so that frames pass at Time.Step in real time
        /// (for a person watching, or for servers that must answer between frames).</summary>
        public static bool RealTime { get; set; }

        /// <summary>What Resources.Load(path) finds: the Resources folder holds only what the host puts
        /// there (e.g. a blank Material where the code loads one and uses it as it is).</summary>
        public static void AddResource(string path, Object asset) { Resources.s_assets[path] = asset; }

        /// <summary>A prefab at path for Resources.Load: a root object outside the scene that holds the
        /// given scripts, asleep; Instantiate makes the live copy, whose scripts then wake.</summary>
        public static GameObject AddPrefab(string path, params Type[] scripts)
        {
            GameObject root = new GameObject(path.Substring(path.LastIndexOf('/') + 1), true);
            foreach (Type type in scripts)
            {
                Component c = (Component)Activator.CreateInstance(type, true);
                c.m_gameObject = root;
                root.m_components.Add(c);
            }
            Resources.s_assets[path] = root;
            return root;
        }

        /// <summary>The scene of that name is made by build; the order of registering gives the build index.</summary>
        public static void RegisterScene(string name, Action build)
        {
            if (!SceneManagement.SceneManager.s_names.Contains(name)) SceneManagement.SceneManager.s_names.Add(name);
            SceneManagement.SceneManager.s_builders[name] = build;
        }

        /// <summary>Builds the first scene now (its scripts get Awake and OnEnable at once, Start on the first frame).</summary>
        public static void LoadFirstScene(string name)
        {
            if (!SceneManagement.SceneManager.s_builders.ContainsKey(name)) throw new ArgumentException("no scene registered as " + name);
            SceneManagement.SceneManager.LoadNow(name);
        }

        /// <summary>Runs count frames, or fewer if Application.Quit is called; returns the frames run.</summary>
        public static int RunFrames(int count)
        {
            Stopwatch clock = Stopwatch.StartNew();
            int run = 0;
            while (run < count && !Application.s_quitRequested)
            {
                PlayerLoop.RunFrame();
                run++;
                if (Application.s_quitRequested) PlayerLoop.SendToActive(m => m.OnApplicationQuit, null);
                if (RealTime)
                {
                    int wait = (int)(run * Time.Step * 1000f - clock.ElapsedMilliseconds);
                    if (wait > 0) Thread.Sleep(wait);
                }
            }
            return run;
        }

        /// <summary>Frames run since the last Reset.</summary>
        public static int FrameCount { get { return Time.s_frameCount; } }

        /// <summary>True once a script called Application.Quit.</summary>
        public static bool QuitRequested { get { return Application.s_quitRequested; } }

        /// <summary>The scene loaded last.</summary>
        public static string SceneName { get { return SceneManagement.SceneManager.s_activeName; } }

        /// <summary>A tap at (x, y) screen pixels from the bottom left: down on the next frame, up on the one after.</summary>
        public static void Tap(float x, float y) { Input.Tap(x, y); }

        /// <summary>A touch down at (x1, y1) that moves to (x2, y2) over the given frames and is let go there.</summary>
        public static void Drag(float x1, float y1, float x2, float y2, int frames)
        {
            Vector2[] path = new Vector2[frames + 1];
            for (int i = 0; i <= frames; i++) path[i] = new Vector2(x1 + (x2 - x1) * i / frames, y1 + (y2 - y1) * i / frames);
            Input.Drag(path);
        }

        /// <summary>The device's back key (Escape), pressed on the next frame.</summary>
        public static void BackKey() { Input.BackKey(); }

        /// <summary>The text the user types into the next TouchScreenKeyboard that opens.</summary>
        public static void SetKeyboardText(string text) { TouchScreenKeyboard.s_hostText = text; }

        /// <summary>Where Debug.Log writes (the console by default; null for nothing).</summary>
        public static TextWriter Log
        {
            get { return Debug.s_out; }
            set { Debug.s_out = value; }
        }

        /// <summary>Destroys every object and forgets the scenes, the clock, the input, the
        /// PlayerPrefs read and the quit request. The data folder stays.</summary>
        public static void Reset()
        {
            TextWriter log = Debug.s_out;
            Debug.s_out = null;
            PlayerLoop.Reset();
            Debug.s_out = log;
            SceneManagement.SceneManager.Reset();
            Resources.s_assets = new Dictionary<string, Object>();
            Time.Reset();
            Input.Reset();
            TouchScreenKeyboard.s_hostText = null;
            Application.s_quitRequested = false;
            PlayerPrefs.Reset();
            RealTime = false;
            Screen.s_width = 640;
            Screen.s_height = 960;
            Random.Reset();
        }
    }
}
