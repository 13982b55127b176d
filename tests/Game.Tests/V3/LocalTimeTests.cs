using System;
using UnityEngine;
using Xunit;

namespace Game.Tests.V3
{
    /// <summary>
    /// The V3 task timers count from TimerStart, in game time since the scene was loaded.
    /// </summary>
    public class LocalTimeTests : IDisposable
    {
        public void Dispose()
        {
            EngineHost.Reset();
            LocalTimeManager_V3.localTime = 0;
        }

        [Fact]
        public void LocalTimeCountsFromTimerStartAndRestartsWithIt()
        {
            EngineHost.RegisterScene("DevelopmentScene_V3", () => new GameObject("Timer").AddComponent<LocalTimeManager_V3>());
            EngineHost.LoadFirstScene("DevelopmentScene_V3");
            EngineHost.RunFrames(30);

            LocalTimeManager_V3.TimerStart();
            Assert.Equal(0f, LocalTimeManager_V3.localTime);
            EngineHost.RunFrames(120);
            Assert.InRange(LocalTimeManager_V3.localTime, 1.95f, 2.05f);

            LocalTimeManager_V3.TimerStart();
            EngineHost.RunFrames(60);
            Assert.InRange(LocalTimeManager_V3.localTime, 0.95f, 1.05f);
        }
    }
}
