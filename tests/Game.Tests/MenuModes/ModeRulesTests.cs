using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Game.Tests.MenuLists;
using Xunit;
using static PrilaLio.GameConnectProt;

namespace Game.Tests.MenuModes
{
    /// <summary>
    /// Rules of the coliseum (class titles after a result, challenge retries and time limits), of
    /// the present box (presents near their deadline, the queue of its list changes) and of a raid
    /// boss's bonus list.
    /// </summary>
    public class ModeRulesTests
    {
        [Theory]
        [InlineData(0, "---", null)]
        [InlineData(1, "民間人", 1)]
        [InlineData(100, "軍曹", 13)]
        [InlineData(7462, "皇帝", 800)]
        [InlineData(7463, "神", 1)]
        public void RankLevelGivesTheClassTitleAndTheLevelWithinIt(int level, string title, int? inClass)
        {
            Assert.Equal(title, ColosseumParam.getClassName(level));
            if (inClass.HasValue)
            {
                Assert.Equal(inClass.Value, ColosseumParam.getClassLevel(level));
            }
        }

        /// <summary>
        /// A challenge is refused only with neither retries nor time left; the refusal shows a
        /// notice.
        /// </summary>
        [Theory]
        [InlineData(0, 0, true)]
        [InlineData(0, 30, false)]
        [InlineData(2, 0, false)]
        public void ChallengeRetryIsRefusedWithNoRetryAndNoTimeLeft(int retries, int secondsLeft, bool refused)
        {
            MenuListsData.Reset();
            using (MenuScreen screen = new MenuScreen())
            {
                // The notice sits on the running screen: a still one, not the start's logo.
                screen.Open(new MenuScene.MenuSubScene());
                Assert.Equal(refused, ColiseumDefine.setCaution_retryOver(retries, TimeSpan.FromSeconds(secondsLeft), "retry over"));
                UnityEngine.EngineHost.RunFrames(2);
                Assert.Equal(refused, screen.Find<MissionCardCautionObjectOk>() != null);
            }
        }

        /// <summary>
        /// A mission's validity (yyyyMMddHHmm) runs out once the server time is past it; asked as
        /// a judgment only, no notice is shown.
        /// </summary>
        [Theory]
        [InlineData("202405101200", 11, 59, false)]
        [InlineData("202405101200", 12, 1, true)]
        public void MissionValidityRunsOutAfterItsTime(string validity, int hour, int minute, bool expired)
        {
            UserData user = GlobalDatas.m_userdata;
            DateTime baseTime = user.m_baseTime, mathTime = user.m_baseMathTime, localTime = user.m_localTime;
            try
            {
                DateTime now = new DateTime(2024, 5, 10, hour, minute, 0);
                user.m_baseTime = now;
                user.m_baseMathTime = now;
                user.m_localTime = DateTime.Now;
                Assert.Equal(expired, ColiseumDefine.setCaution_validityTimeLimit(validity, "expired", true));
            }
            finally
            {
                user.m_baseTime = baseTime;
                user.m_baseMathTime = mathTime;
                user.m_localTime = localTime;
            }
        }

        /// <summary>
        /// A present is marked once the server time is past three days before its deadline.
        /// </summary>
        [Fact]
        public void PresentsInTheirLastThreeDaysAreMarked()
        {
            PresentsListPopup popup = new PresentsListPopup(GGenePopObject.SLIDETYPE.NOthing, GGenePopObject.SLIDETYPE.NOthing, 1.5f);
            DateTime now = new DateTime(2024, 5, 10, 12, 0, 0);
            List<PresentsListPopup.PresentData> presents = new List<PresentsListPopup.PresentData>();
            foreach (DateTime deadline in new[] { now.AddDays(3).AddMinutes(-1), now.AddDays(3), now.AddDays(10) })
            {
                presents.Add(new PresentsListPopup.PresentData() { m_time_extra = deadline });
            }
            BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
            typeof(PresentsListPopup).GetField("m_presentData", flags).SetValue(popup, presents);
            DateTime before = PresentsListPopup.m_timeTmep;
            PresentsListPopup.m_timeTmep = now;

            typeof(PresentsListPopup).GetMethod("checkTimeLimit", flags).Invoke(popup, null);

            PresentsListPopup.m_timeTmep = before;
            Assert.Equal(new[] { true, false, false }, presents.ConvertAll(p => p.m_time_limit).ToArray());
            Assert.Equal(1, typeof(PresentsListPopup).GetField("m_timelimit_num", flags).GetValue(popup));
        }

        /// <summary>
        /// A change that a queued change queues runs at the next frame's exec, not lost.
        /// </summary>
        [Fact]
        public void AChangeQueuedWhileTheQueueRunsRunsNextTime()
        {
            SafeEventQueue queue = new SafeEventQueue();
            List<string> ran = new List<string>();
            queue.enqueue(() => { ran.Add("first"); queue.enqueue(() => ran.Add("second")); });

            queue.exec();
            queue.exec();

            Assert.Equal(new[] { "first", "second" }, ran);
            Assert.True(queue.IsEmpty);
        }

        /// <summary>
        /// A character in any tier of a raid boss's bonus list gets a thumbnail of its own.
        /// </summary>
        [Fact]
        public void RaidBossBonusCharactersGetTheirOwnThumbnails()
        {
            get_raid_boss_detail_R detail = new get_raid_boss_detail_R();
            detail.boss_slayer_array = new[] { 1, 2, 3 }.Select(type => new boss_slayer_data() { type = (byte)type, atk_pow = 500, def_pow = 200, appli_item_id = 40000100 + type }).ToArray();

            SuicideMode mode = SuicideMode.createObject(detail);

            Assert.Equal(new[] { 40000101, 40000102, 40000103 }.Select(id => GameParameter.createCharaThumbnailPath(id)),
                new[] { mode.m_thumbnailObj_max, mode.m_thumbnailObj_extra, mode.m_thumbnailObj_normal }.Select(list => list.Single().getTextureName()));
        }
    }
}
