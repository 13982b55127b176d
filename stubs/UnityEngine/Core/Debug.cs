// Stand-in for the Unity engine (UnityEngine.Debug): prints to the host's log (the console
// unless EngineHost.Log is set) and counts errors and exceptions for the host.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Debug
    {
        internal static TextWriter s_out = Console.Out;
        internal static int s_errorCount;
        internal static Exception s_lastException;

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

        public static void LogError(object message)
        {
            s_errorCount++;
            Write("Error: ", message);
        }

        internal static void LogException(Exception exception)
        {
            s_errorCount++;
            s_lastException = exception;
            Write("Exception: ", exception);
        }

        internal static void Reset()
        {
            s_errorCount = 0;
            s_lastException = null;
        }
    }
}
