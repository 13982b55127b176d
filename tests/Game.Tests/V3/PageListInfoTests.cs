/*
 * Checks the icon data built for a running task. The material id's leading band picks unit or
 * character, and that choice is written to the page manager's isUnitInDuringTab. An end time of
 * 000000 gives task type 2, and any other time gives type 1. The page manager is registered as the
 * singleton for each test and unregistered in Dispose.
 */
using System;
using UnityEngine;
using Xunit;
using static PrilaLio.GameConnectProt;

namespace Game.Tests.V3
{
    /// <summary>
    /// A running task on the list's "during" tab shows as a unit or a character by its material id
    /// band, and as finished when its remaining time is 000000.
    /// </summary>
    public class PageListInfoTests : IDisposable
    {
        private readonly PageListPageManager m_pageManager;

        public PageListInfoTests()
        {
            EngineHost.Reset();
            GameObject go = new GameObject("PageList");
            // The object is inactive, so the manager's Awake and Start don't run before it is used
            // as the singleton.
            go.SetActive(false);
            m_pageManager = go.AddComponent<PageListPageManager>();
            SingletonMonoBehaviour<PageListPageManager>.Instance = m_pageManager;
        }

        public void Dispose()
        {
            SingletonMonoBehaviour<PageListPageManager>.Instance = null;
            EngineHost.Reset();
        }

        [Theory]
        [InlineData("30000001", "000000", true, 2)]
        [InlineData("3000016901", "001000", true, 1)]
        [InlineData("40000001", "000000", false, 2)]
        [InlineData("4000018401", "235959", false, 1)]
        public void TaskIconShowsKindByMaterialAndFinishedByTime(string material, string endTime, bool unit, int taskType)
        {
            v3_task_data task = new v3_task_data { task_id = "77", end_time = endTime, material_appli_item_id_array = new[] { material } };

            ListIconData_V3 data = CreatePageListInfo.CreateCurrentIconData(task);

            // The unit flag is read from the page manager, not from the returned data.
            Assert.Equal(unit, m_pageManager.isUnitInDuringTab);
            Assert.Equal(taskType, data.taskType);
            Assert.Equal(77, data.ID);
            Assert.Equal("77", data.taskId);
        }
    }
}
