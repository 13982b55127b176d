using System;
using System.Linq;
using UnityEngine;

namespace Game.Tests.MenuModes
{
    /// <summary>
    /// Frames for screens that wait on the server stand-in (its answers come on another thread).
    /// </summary>
    internal static class ModeFrames
    {
        /// <summary>
        /// What the server got and the caution shown, for a failing assert.
        /// </summary>
        public static string State(GameServer.StandInServer server)
        {
            CautionObject caution = MenuScene.m_instance.m_cautionObject;
            return string.Join(",", server.Requests) + (caution == null ? string.Empty : " / " + string.Join("", caution.Text.Select(t => t.str)));
        }

        /// <summary>
        /// Waits until MenuScene has no request queued or running (it ignores taps meanwhile).
        /// </summary>
        public static bool Idle()
        {
            return Wait(() => MenuScene.m_instance.ntObjects.Count == 0);
        }

        /// <summary>
        /// Runs frames until the condition holds, giving the requests up to five seconds.
        /// </summary>
        public static bool Wait(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(5);
            while (!done() && DateTime.Now < end)
            {
                EngineHost.RunFrames(1);
                System.Threading.Thread.Sleep(2);
            }
            return done();
        }
    }
}
