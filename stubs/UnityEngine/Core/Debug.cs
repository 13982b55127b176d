// Stand-in for the Unity engine (UnityEngine.Debug): prints to the host's log (the console
// unless EngineHost.Log is set).
using System;
using System.IO;

namespace UnityEngine
{
    public static class Debug
    {
        internal static TextWriter s_out = Console.Out;

        static void Write(string kind, object message)
        {
            TextWriter w = s_out;
            if (w == null) return;
            lock (w)
            {
                w.WriteLine(kind + (message == null ? "Null" : message.ToString()));
            }
        }

        public static void Log(object message) { Write("", message); }

        public static void LogWarning(object message) { Write("Warning: ", message); }

        public static void LogError(object message) { Write("Error: ", message); }

        public static void LogException(Exception exception) { Write("Exception: ", exception); }
    }
}
