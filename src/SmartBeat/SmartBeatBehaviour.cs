/*
 * Initializes the SmartBeat library in Awake with the app key and an enabled flag, then turns on
 * screenshots and logging, and forwards app pause changes.
 */
using UnityEngine;

namespace SmartBeat
{
    public class SmartBeatBehaviour:MonoBehaviour
    {
        private const string APP_KEY = "YOUR_SMARTBEAT_APP_KEY";

        void Awake()
        {
            SmartBeat.init(APP_KEY, enabled());
            // Runs after SmartBeat.init, so the screenshot and log options follow initialization.
            init();
        }

        void init()
        {
            SmartBeat.enableScreenshot();
            SmartBeat.enableLog();
        }

        bool enabled()
        {
            return true;
        }

        void OnApplicationPause(bool pauseStatus)
        {
            SmartBeat.onPause(pauseStatus);
        }
    }
}
