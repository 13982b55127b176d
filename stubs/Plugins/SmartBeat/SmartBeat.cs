// Stand-in for the SmartBeat crash-report SDK (the project's own bindings stay in src/SmartBeat):
// nothing is reported. Only the members that src/ calls.
namespace SmartBeat
{
    public static class SmartBeat
    {
        public static void init(string appKey, bool enabled) { }

        public static void enableScreenshot() { }

        public static void enableLog() { }

        public static void onPause(bool pause) { }
    }
}
