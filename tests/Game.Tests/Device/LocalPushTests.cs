/*
 * Calls the private CalcTaskTime of DevelopmentSceneManager_V3 through reflection, with two lists
 * of tasks given by their end_time strings. It then checks that exactly one local notification
 * remains: the development-end message, timed 1:30:05 ahead. Dispose cancels all notifications, so
 * no test sees another's.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using Xunit;

namespace Game.Tests.Device
{
    /// <summary>
    /// The development screen's local notification of the first task to end.
    /// </summary>
    public class LocalPushTests : IDisposable
    {
        public void Dispose()
        {
            LocalNotification.CancelAll();
        }

        private static PrilaLio.GameConnectProt.v3_task_data Task(string endTime)
        {
            return new PrilaLio.GameConnectProt.v3_task_data { end_time = endTime };
        }

        [Fact]
        public void TheFirstTaskToEndReplacesTheScheduledNotifications()
        {
            LocalSaveData.m_push_all = 1;
            // A notification scheduled beforehand, so that the single-entry check shows
            // CalcTaskTime replaces what was scheduled.
            PushManager.pushLocal("old", DateTime.Now);
            // GetUninitializedObject skips the constructor, so CalcTaskTime runs on an instance
            // whose fields hold only default values.
            object screen = RuntimeHelpers.GetUninitializedObject(typeof(DevelopmentSceneManager_V3));
            DateTime before = DateTime.Now;

            typeof(DevelopmentSceneManager_V3).GetMethod("CalcTaskTime", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(screen, new object[]
            {
                new List<PrilaLio.GameConnectProt.v3_task_data> { Task("20000"), Task("5") },
                new List<PrilaLio.GameConnectProt.v3_task_data> { Task("13005") }
            });

            LocalNotification.Notification scheduled = Assert.Single(LocalNotification.Scheduled);
            Assert.Equal("開発が終了しました！アプリを起動して確認してください！", scheduled.Message);
            // The window runs from just before the call to just after it, which allows for the
            // clock moving while the call runs.
            Assert.InRange(scheduled.Time, before + new TimeSpan(1, 30, 5), DateTime.Now + new TimeSpan(1, 30, 5));
        }
    }
}
