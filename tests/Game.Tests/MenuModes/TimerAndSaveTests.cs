/*
 * Tests check the quest time limit, read from a six-digit hours-minutes-seconds string, and the
 * last stage the quest list reopens on, kept in save data. Each test instance points EngineHost at
 * its own temporary data folder. Dispose clears the save manager's singleton, resets the host and
 * deletes that folder.
 */
using System;
using System.IO;
using System.Threading;
using ALVEDEX.Scene.Common.Timer;
using UnityEngine;
using Xunit;

namespace Game.Tests.MenuModes
{
    /// <summary>
    /// The quest time limits (random event, building rare quest, raid boss) and the last stage the
    /// quest list reopens on.
    /// </summary>
    public class TimerAndSaveTests : IDisposable
    {
        /// <summary>
        /// A new GUID per instance keeps save files from one test out of the next.
        /// </summary>
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "menumodes-" + Guid.NewGuid().ToString("N"));

        public TimerAndSaveTests()
        {
            EngineHost.Reset();
            EngineHost.SetDataFolder(m_dir);
        }

        public void Dispose()
        {
            // Without this, the singleton would carry a loaded stage into the next test.
            StageSaveDataManager.m_instance = null;
            EngineHost.Reset();
            Directory.Delete(m_dir, true);
        }

        [Theory]
        [InlineData("013005", true, "013005")]
        [InlineData("0", false, "000000")]
        [InlineData("", false, "000000")]
        [InlineData("1h", false, "000000")]
        public void TimeLimitIsReadAsHoursMinutesSeconds(string time, bool limited, string left)
        {
            CountTimer timer = new CountTimer(time);

            Assert.Equal(limited, timer.IsTimeLimit());
            Assert.Equal(left, timer.GetTime());
            Assert.False(timer.IsTimeUp());
        }

        /// <summary>
        /// Whole seconds count: less than a second left is already up.
        /// </summary>
        [Fact]
        public void TimeLimitRunsOutWithTheClockAndStopsAtZero()
        {
            CountTimer timer = new CountTimer("000002");
            timer.Update();
            Assert.False(timer.IsTimeUp());

            // After 1.1 s, less than one second of the two remains, which counts as up.
            Thread.Sleep(1100);
            timer.Update();

            Assert.True(timer.IsTimeUp());
            Assert.Equal(TimeSpan.Zero, timer.GetTimeSpan());
        }

        /// <summary>
        /// A limit past a day: with a whole day left, the time is not up.
        /// </summary>
        [Fact]
        public void TimeLimitOfMoreThanADayIsNotUpWhileADayIsLeft()
        {
            // 24 hours, 0 minutes and 1 second: just after Update, one whole day and a little more
            // is left, so Days is 1.
            CountTimer timer = new CountTimer("240001");
            timer.Update();

            Assert.False(timer.IsTimeUp());
            Assert.Equal(1, timer.GetTimeSpan().Days);
        }

        [Fact]
        public void LastOpenedStageIsKeptAcrossRuns()
        {
            StageSaveDataManager.m_instance = null;
            StageSaveDataManager.createInstance();
            // A fresh folder holds no last stage yet.
            Assert.Null(StageSaveDataManager.m_instance.getLastStage());

            StageSaveDataManager.m_instance.serNumber("03005", "03005");
            StageSaveDataManager.m_instance.save();
            // Dropping the instance and resetting the host onto the same folder acts like a new
            // run, so createInstance must read back what save wrote.
            StageSaveDataManager.m_instance = null;
            EngineHost.Reset();
            EngineHost.SetDataFolder(m_dir);
            StageSaveDataManager.createInstance();

            Assert.Equal("03005", StageSaveDataManager.m_instance.getLastStage());
        }
    }
}
