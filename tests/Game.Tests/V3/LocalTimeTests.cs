/*
 * Checks that an HHMMSS end time becomes a count of seconds, and that a junk task is complete only
 * once that many seconds of local time have passed since TimerStart. Dispose resets the engine
 * host and the static local time, so no clock carries over to the next test.
 */
using System;
using UnityEngine;
using Xunit;
using static PrilaLio.GameConnectProt;

namespace Game.Tests.V3
{
    /// <summary>
    /// V3 tasks (develop, junk) carry their remaining time as HHMMSS; the screens count it down
    /// against the local time since TimerStart.
    /// </summary>
    public class LocalTimeTests : IDisposable
    {
        public void Dispose()
        {
            EngineHost.Reset();
            LocalTimeManager_V3.localTime = 0;
        }

        [Theory]
        [InlineData("000000", 0)]
        [InlineData("013005", 5405)]
        [InlineData("240000", 86400)]
        public void RemainingTimeIsReadAsHoursMinutesSeconds(string endTime, int seconds)
        {
            // 013005 gives 1×3600 + 30×60 + 5 = 5405. 240000 gives 86400, because hours are not
            // wrapped at 24.
            Assert.Equal(seconds, DevelopStatus_V3.SetEndTime(endTime));
        }

        [Fact]
        public void JunkTaskCompletesOnceItsTimeHasPassedSinceTimerStart()
        {
            EngineHost.RegisterScene("JunkScene_V3", () => new GameObject("Timer").AddComponent<LocalTimeManager_V3>());
            EngineHost.LoadFirstScene("JunkScene_V3");
            GameObject go = new GameObject("JunkSceneManager");
            go.SetActive(false);
            JunkSceneManager_V3 junk = go.AddComponent<JunkSceneManager_V3>();
            v3_task_data task = new v3_task_data { end_time = "000003" };
            // These 600 frames run before TimerStart and must not count toward the three seconds.
            EngineHost.RunFrames(600);

            LocalTimeManager_V3.TimerStart();
            // The host's frame time puts 120 frames short of the three seconds and 210 frames past
            // them.
            EngineHost.RunFrames(120);
            Assert.False(junk.IsJunkComplete(task));

            EngineHost.RunFrames(90);
            Assert.True(junk.IsJunkComplete(task));
        }
    }
}
