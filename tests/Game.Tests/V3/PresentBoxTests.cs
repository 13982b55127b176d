/*
 * Checks the present box's tab filter and its sort popup on four presents: two units, plus kinds 7
 * and 13 for the etc tab, each with a time value. The filter keeps the box order; ordering is left
 * to PresentSortPopup_V3.Sort.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static PrilaLio.GameConnectProt;

namespace Game.Tests.V3
{
    /// <summary>
    /// The present box shows one tab of kinds (etc. holds every kind from 6 up), sorted by the
    /// receiving deadline.
    /// </summary>
    public class PresentBoxTests : IDisposable
    {
        public void Dispose()
        {
            EngineHost.Reset();
        }

        private static present_data Present(string id, byte type, string time)
        {
            return new present_data { id = id, type = type, time = time };
        }

        [Fact]
        public void TabShowsItsKindsSortedByDeadline()
        {
            present_data[] box =
            {
                Present("a", (byte)COMMODITY_KIND.KIND_UNIT, "1805201200"),
                Present("b", 7, "1805011200"),
                Present("c", (byte)COMMODITY_KIND.KIND_UNIT, "1804301200"),
                Present("d", 13, "1806011200"),
            };
            GameObject go = new GameObject("PresentListScrollView");
            go.SetActive(false);
            // Added to an inactive object so Awake and Start don't run; getShowDataList is called
            // directly.
            PresentScrollView_V3 view = go.AddComponent<PresentScrollView_V3>();

            Assert.Equal(4, view.getShowDataList((int)PresentBoxSceneManager_V3.ItemKind.All, box).Count);
            Assert.Equal(new[] { "a", "c" }, view.getShowDataList((int)PresentBoxSceneManager_V3.ItemKind.Unit, box).Select(p => p.id));
            var etc = view.getShowDataList((int)PresentBoxSceneManager_V3.ItemKind.etc, box);
            Assert.Equal(new[] { "b", "d" }, etc.Select(p => p.id));

            // Sort gets a fresh list each time through ToList. By time with 0, the order is
            // ascending: 1804301200, 1805011200, 1805201200, 1806011200.
            Assert.Equal(new[] { "c", "b", "a", "d" }, PresentSortPopup_V3.Sort(box.ToList(), PresentSortPopup_V3.SortKind.Time, 0).Select(p => p.id));
            // By kind with 1, the order is descending: 13, then 7, then the units, which keep a
            // before c.
            Assert.Equal(new[] { "d", "b", "a", "c" }, PresentSortPopup_V3.Sort(box.ToList(), PresentSortPopup_V3.SortKind.Kind, 1).Select(p => p.id));
        }
    }
}
