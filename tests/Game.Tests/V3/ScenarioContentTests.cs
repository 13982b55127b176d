/*
 * Checks the per-mode clear state of a series against the static master and save lists in
 * ScenarioData_V3, which the constructor fills with four scenarios and Dispose empties. Save
 * entries with free flag 2 count as cleared. Normal mode must be fully cleared before a series
 * reports normal completed or lets hard mode open, and both-completed also needs every hard
 * scenario.
 */
using System;
using System.Collections.Generic;
using PrilaLio;
using Xunit;

namespace Game.Tests.V3
{
    /// <summary>
    /// A series counts as cleared mode by mode: odd scenario ids are normal mode, even ids hard
    /// mode, and a mode is cleared once every one of its scenarios has free flag 2.
    /// </summary>
    public class ScenarioContentTests : IDisposable
    {
        public ScenarioContentTests()
        {
            // series 5: normal 101 and 103, hard 102; series 6: normal 201 only
            ScenarioData_V3.MasterScenarioInfoList = new List<ScenarioInfoBaseParam_V3>
            {
                Info("101", 5), Info("102", 5), Info("103", 5), Info("201", 6),
            };
            ScenarioData_V3.ScenarioStateInfoList = new List<ScenarioSaveData_V3>();
        }

        public void Dispose()
        {
            ScenarioData_V3.MasterScenarioInfoList = new List<ScenarioInfoBaseParam_V3>();
            ScenarioData_V3.ScenarioStateInfoList = new List<ScenarioSaveData_V3>();
        }

        private static ScenarioInfoBaseParam_V3 Info(string id, byte series)
        {
            // Type is fixed at 1 and no mode is given; id and series alone drive these tests.
            return new ScenarioInfoBaseParam_V3(new GameConnectProt.v3_scenario_info_base_param { id = id, series = series, type = 1 });
        }

        private static void Played(string id, int flag)
        {
            ScenarioData_V3.ScenarioStateInfoList.Add(new ScenarioSaveData_V3 { id = id, scenarioFreeFlag = flag });
        }

        [Fact]
        public void ModeFollowsTheParityOfTheId()
        {
            Assert.Equal((int)ScenarioHelper_V3.SCENARIO_MODE.NORIMAL_MODE, ScenarioData_V3.MasterScenarioInfoList[0].mode);
            Assert.Equal((int)ScenarioHelper_V3.SCENARIO_MODE.HARD_MODE, ScenarioData_V3.MasterScenarioInfoList[1].mode);
        }

        /// <summary>
        /// With series 5, 101 alone leaves 103 open, so normal mode is incomplete. 101 and 103
        /// together complete normal mode and free hard mode, and adding 102 completes both. 102
        /// alone clears hard mode, yet normal mode stays incomplete and hard mode stays locked.
        /// </summary>
        [Theory]
        [InlineData(new[] { "101" }, ScenarioHelper_V3.SERIES_CLEAR_STATE.NOMORL_MODE_NOT_COMPLETED, false)]
        [InlineData(new[] { "101", "103" }, ScenarioHelper_V3.SERIES_CLEAR_STATE.NORMAL_MODE_ALREADY_COMPLETD, true)]
        [InlineData(new[] { "101", "102", "103" }, ScenarioHelper_V3.SERIES_CLEAR_STATE.BOTH_MODE_ALREADY_COMPLETED, true)]
        [InlineData(new[] { "102" }, ScenarioHelper_V3.SERIES_CLEAR_STATE.NOMORL_MODE_NOT_COMPLETED, false)]
        public void ClearStateNeedsEveryScenarioOfTheMode(string[] cleared, ScenarioHelper_V3.SERIES_CLEAR_STATE state, bool hardFree)
        {
            foreach (string id in cleared)
            {
                Played(id, 2);
            }

            Assert.Equal((int)state, ScenarioContent_V3.getSeriesClearState(5));
            Assert.Equal(hardFree, ScenarioContent_V3.HardModeCanFree(5));
        }

        [Fact]
        public void PlayedButNotClearedAndSeriesWithoutHardModeStayShort()
        {
            Played("101", 1);
            Played("103", 2);
            // Flag 1 marks a scenario that was played but not cleared.
            Assert.False(ScenarioContent_V3.scenarioIsClear("101"));
            // 103 is cleared but 101 is not, so normal mode is still incomplete.
            Assert.Equal((int)ScenarioHelper_V3.SERIES_CLEAR_STATE.NOMORL_MODE_NOT_COMPLETED, ScenarioContent_V3.getSeriesClearState(5));

            // a series with no hard scenario never reaches both-completed
            Played("201", 2);
            Assert.Equal((int)ScenarioHelper_V3.SERIES_CLEAR_STATE.NORMAL_MODE_ALREADY_COMPLETD, ScenarioContent_V3.getSeriesClearState(6));
        }
    }
}
