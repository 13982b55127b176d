using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// The start: starts the game server stand-in, points the game at it and at the data folder,
    /// builds the first scene and runs frames, feeding the steps it is given (README "Start").
    /// Steps, from the command line (';' between) or a script file (one a line, '#' comments):
    ///   wait N           run N frames with no request running
    ///   tap X Y          a tap at (X, Y) of the 720x480 game screen (origin top left), once no
    ///                    request is running
    ///   type TEXT        the text of the next keyboard the game opens
    ///   drag X1 Y1 X2 Y2 a touch down at (X1, Y1) that moves to (X2, Y2), 8 a frame, and is let go
    ///   back             the device's back key
    ///   press T.Method [ARG]  a button of a V3 screen: calls the public method Method of the live
    ///                    T (with the string ARG when it takes one), once no request is running
    ///   until NAME [N]   run frames until the V2 screen on top is of class NAME (at most N frames
    ///                    besides those the requests take)
    ///   page TEXT        the open web page sends the message TEXT to the game, once no request
    ///                    is running
    /// Each web page that opens is printed ("page: URL").
    /// Options: --data DIR (data folder), --port N (server port, 0 free), --answers DIR (the
    /// server's answers, default the sample stubs/GameServer/answers), --frames N (frames run
    /// after the steps), --script FILE, --fast (frames do not wait for the clock).
    /// </summary>
    public class Program
    {
        public static int Main(string[] args)
        {
            string data = Path.Combine(Path.GetTempPath(), "game-host");
            int port = 0;
            string answers = Path.Combine(AppContext.BaseDirectory, "answers");
            int frames = 600;
            bool fast = false;
            List<string> steps = new List<string>();
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--data": data = args[++i]; break;
                    case "--port": port = int.Parse(args[++i]); break;
                    case "--answers": answers = args[++i]; break;
                    case "--frames": frames = int.Parse(args[++i]); break;
                    case "--script": steps.AddRange(File.ReadAllLines(args[++i])); break;
                    case "--fast": fast = true; break;
                    default: steps.AddRange(args[i].Split(';')); break;
                }
            }

            // Frames pass at 60 a second of wall-clock time, as on a device (--fast: at once).
            EngineHost.RealTime = !fast;
            using (GameServer.StandInServer server = GameServer.StandInServer.Start(port))
            {
                server.AnswersFolder = answers;
                Console.WriteLine("server " + server.BaseUrl + ", data folder " + data);
                Start(data, server.BaseUrl);
                NativeWebView.Opened = url => Console.WriteLine("page: " + url);
                foreach (string line in steps)
                {
                    if (!Step(line.Trim()))
                    {
                        break;
                    }
                }
                run(frames);
            }
            Console.WriteLine("frame " + EngineHost.FrameCount + ": end, screen " + TopScreen());
            return 0;
        }

        /// <summary>
        /// The data folder (with the game's data files), the server's address, the scenes, and the
        /// first scene built.
        /// </summary>
        public static void Start(string data, string baseUrl)
        {
            EngineHost.SetDataFolder(data);
            CopyData(Path.Combine(AppContext.BaseDirectory, "data"), GameResourcesRoot.getRootPath());
            EngineHost.SetScreenSize(IResSceneManager.WINDOW_WIDTH, IResSceneManager.WINDOW_HEIGHT);
            PrilaLio.GameConnectDef.Base_URL = baseUrl;
            Scenes.Register();
            EngineHost.LoadFirstScene(Scenes.FIRST);
        }

        /// <summary>The data files that ship with the game (data/) go into the game's data folder.</summary>
        public static void CopyData(string from, string to)
        {
            if (!Directory.Exists(from))
            {
                return;
            }
            foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            {
                string target = Path.Combine(to, file.Substring(from.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target, true);
            }
        }

        private static string s_top;

        /// <summary>The class of the V2 screen on top.</summary>
        public static string TopScreen()
        {
            MenuScene.MenuSubScene top = MenuScene.m_instance != null ? MenuScene.m_instance.getTopScene() : null;
            return top != null ? top.GetType().Name : "-";
        }

        /// <summary>Runs frames one at a time, reporting each new screen; false once the game quits.</summary>
        private static bool run(int frames)
        {
            for (int i = 0; i < frames; i++)
            {
                if (EngineHost.RunFrames(1) == 0 || EngineHost.QuitRequested)
                {
                    return false;
                }
                string top = TopScreen();
                if (top != s_top)
                {
                    s_top = top;
                    Console.WriteLine("frame " + EngineHost.FrameCount + ": screen " + top + " (scene " + EngineHost.SceneName + ")");
                }
            }
            return true;
        }

        /// <summary>
        /// As a player waits while the game talks to the server: runs frames until no request is
        /// running, so that a tap lands on the screen that is waiting for it.
        /// </summary>
        private static bool settle()
        {
            System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
            while (busy() && clock.ElapsedMilliseconds < 60000)
            {
                if (!run(1))
                {
                    return false;
                }
                // A dummy request answers after some real time.
                System.Threading.Thread.Sleep(1);
            }
            return true;
        }

        /// <summary>Whether a request of the V2 menu or of the V3 screens (NetworkManager_V3) is running.</summary>
        private static bool busy()
        {
            NetworkManager_V3 v3 = (NetworkManager_V3)UnityEngine.Object.FindObjectOfType(typeof(NetworkManager_V3));
            return (MenuScene.m_instance != null && MenuScene.m_instance.ntObjects.Count > 0)
                || (v3 != null && !v3.isError && v3.networkThreadObjectList.Count > 0);
        }

        public static bool Step(string line)
        {
            if (line.Length == 0 || line.StartsWith("#"))
            {
                return true;
            }
            string[] w = line.Split(new char[] { ' ' }, 2);
            string arg = w.Length > 1 ? w[1].Trim() : string.Empty;
            switch (w[0])
            {
                case "wait":
                    // Frames while a request runs do not count.
                    for (int i = int.Parse(arg); i > 0; i--)
                    {
                        if (!settle() || !run(1))
                        {
                            return false;
                        }
                    }
                    return true;
                case "tap":
                    string[] xy = arg.Split(' ');
                    if (!settle())
                    {
                        return false;
                    }
                    EngineHost.Tap(float.Parse(xy[0]), IResSceneManager.WINDOW_HEIGHT - float.Parse(xy[1]));
                    return run(2);
                case "drag":
                    string[] d = arg.Split(' ');
                    if (!settle())
                    {
                        return false;
                    }
                    // A steady pull of 8 points a frame (no fling).
                    float[] v = Array.ConvertAll(d, float.Parse);
                    int steps = Math.Max(2, (int)Math.Ceiling(Math.Sqrt((v[2] - v[0]) * (v[2] - v[0]) + (v[3] - v[1]) * (v[3] - v[1])) / 8));
                    EngineHost.Drag(v[0], IResSceneManager.WINDOW_HEIGHT - v[1], v[2], IResSceneManager.WINDOW_HEIGHT - v[3], steps);
                    return run(steps + 3);
                case "back":
                    if (!settle())
                    {
                        return false;
                    }
                    EngineHost.BackKey();
                    return run(2);
                case "type":
                    EngineHost.SetKeyboardText(arg);
                    return true;
                case "press":
                    if (!settle())
                    {
                        return false;
                    }
                    press(arg);
                    return run(1);
                case "page":
                    if (!settle())
                    {
                        return false;
                    }
                    NativeWebView view = (NativeWebView)UnityEngine.Object.FindObjectOfType(typeof(NativeWebView));
                    if (view == null || !view.SendFromPage(arg))
                    {
                        Console.WriteLine("page: no page open");
                    }
                    return run(2);
                case "until":
                    string[] u = arg.Split(' ');
                    int max = u.Length > 1 ? int.Parse(u[1]) : 3000;
                    for (int i = 0; i < max && TopScreen() != u[0]; i++)
                    {
                        if (!settle() || !run(1))
                        {
                            return false;
                        }
                    }
                    return true;
            }
            Console.WriteLine("unknown step: " + line);
            return true;
        }

        /// <summary>What a UI button's click does: the handler method of the screen's script.</summary>
        private static void press(string target)
        {
            string[] p = target.Split(new char[] { ' ' }, 2);
            target = p[0];
            int dot = target.LastIndexOf('.');
            Type type = typeof(MenuScene).Assembly.GetType(target.Substring(0, dot));
            UnityEngine.Object obj = type != null ? UnityEngine.Object.FindObjectOfType(type) : null;
            if (obj == null)
            {
                Console.WriteLine("press: no " + target.Substring(0, dot));
                return;
            }
            try
            {
                type.GetMethod(target.Substring(dot + 1), BindingFlags.Public | BindingFlags.Instance).Invoke(obj, p.Length > 1 ? new object[] { p[1] } : null);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine("press " + target + ": " + e.InnerException.Message);
            }
        }
    }
}
