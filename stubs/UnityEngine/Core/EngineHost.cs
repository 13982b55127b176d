// Stand-in for the Unity engine: the calls through which the start program (host/) and the tests
// play the engine's part: the data folder, the screen, the scenes, the frames, the taps, the
// typed text, pausing, the log, and a reset of all global state between tests.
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

        /// <summary>Game seconds a frame (1/60 until set).</summary>
        public static float FrameTime
        {
            get { return Time.s_step; }
            set { Time.s_step = value; }
        }

        /// <summary>When true, RunFrames waits so that frames pass at FrameTime in real time
        /// (for a person watching, or for servers that must answer between frames).</summary>
        public static bool RealTime { get; set; }

        /// <summary>What Resources.Load(path) finds: the Resources folder holds only what the host puts
        /// there (e.g. a blank Material where the code loads one and uses it as it is).</summary>
        public static void AddResource(string path, Object asset) { Resources.s_assets[path] = asset; }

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
                if (Application.s_quitRequested) PlayerLoop.SendApplicationQuit();
                if (RealTime)
                {
                    int wait = (int)(run * Time.s_step * 1000f - clock.ElapsedMilliseconds);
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
        public static void Tap(float x, float y)
        {
            Input.Feed(Input.Kind.Down, x, y);
            Input.Feed(Input.Kind.Up, x, y);
        }

        /// <summary>Presses (the next frame that takes no earlier event); the touch stays down until TouchUp.</summary>
        public static void TouchDown(float x, float y) { Input.Feed(Input.Kind.Down, x, y); }

        /// <summary>Moves the touch (or the mouse) on a following frame.</summary>
        public static void TouchMove(float x, float y) { Input.Feed(Input.Kind.Move, x, y); }

        /// <summary>Lets the touch go on a following frame.</summary>
        public static void TouchUp(float x, float y) { Input.Feed(Input.Kind.Up, x, y); }

        /// <summary>The text the user types into the next TouchScreenKeyboard that opens.</summary>
        public static void SetKeyboardText(string text) { TouchScreenKeyboard.s_hostText = text; }

        /// <summary>The app goes to the background (true) or comes back (false): OnApplicationPause.</summary>
        public static void Pause(bool paused) { PlayerLoop.SendApplicationPause(paused); }

        /// <summary>Where Debug.Log writes (the console by default; null for nothing).</summary>
        public static TextWriter Log
        {
            get { return Debug.s_out; }
            set { Debug.s_out = value; }
        }

        /// <summary>Debug.LogError calls and script exceptions logged since the last Reset.</summary>
        public static int ErrorCount { get { return Debug.s_errorCount; } }

        /// <summary>The last exception a script threw into the engine (logged, then the loop went on).</summary>
        public static Exception LastException { get { return Debug.s_lastException; } }

        /// <summary>The address the code last gave Application.OpenURL.</summary>
        public static string LastOpenedURL { get { return Application.s_lastURL; } }

        /// <summary>Destroys every object and forgets the scenes, the clock, the input, the
        /// PlayerPrefs read, the quit request and the error count. The data folder stays.</summary>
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
            Application.Reset();
            PlayerPrefs.Reset();
            Debug.Reset();
            RealTime = false;
            Screen.s_width = 640;
            Screen.s_height = 960;
            Random.Reset();
        }
    }
}
