/*
 * Builds ListIcon_V3 objects with only their data filled, passes them to the V3 sort helpers and
 * checks the order of IDs that comes back, either as a returned list or as the sibling order under
 * a content transform. The last test loads a list scene through EngineHost, builds an icon with
 * the children its Start looks up, ticks it and reads the scroll view's count. Private fields are
 * filled by reflection through Set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.V3
{
    /// <summary>
    /// V3 list sorting: icons in a team come first, then locked ones, then the sort value in the
    /// chosen direction, then the larger ID. And the list scene's count of ticked icons.
    /// </summary>
    public class ListSortTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test and disposes it afterwards, so the reset runs
        /// once per test.
        /// </summary>
        public void Dispose()
        {
            EngineHost.Reset();
        }

        private static ListIcon_V3 Icon(long id, int level, bool locked = false, bool used = false)
        {
            // Kept inactive: the sort only reads the icon's data, not its scene objects.
            GameObject go = new GameObject("ListIcon");
            go.SetActive(false);
            ListIcon_V3 icon = go.AddComponent<ListIcon_V3>();
            icon.data = new ListIconData_V3 { ID = id, Level = level, Lock = locked, EditUsed = used };
            return icon;
        }

        private static long[] Ids(List<ListIcon_V3> icons)
        {
            return icons.Select(i => i.data.ID).ToArray();
        }

        [Theory]
        [InlineData(SortObject_V3.SortAccording.Ascending, new long[] { 4, 3, 2, 5, 1 })]
        [InlineData(SortObject_V3.SortAccording.Deascending, new long[] { 4, 3, 1, 5, 2 })]
        public void FlagsOutrankTheSortValueAndTiesGoToTheLargerId(SortObject_V3.SortAccording according, long[] expected)
        {
            // Icon 4 is in a team and 3 is locked, so they lead in that order whatever their
            // levels. The other three follow by level: 9, 7, 5 (IDs 2, 5, 1) for Ascending, and 5,
            // 7, 9 (IDs 1, 5, 2) for Deascending.
            List<ListIcon_V3> icons = new List<ListIcon_V3>
            {
                Icon(1, 5), Icon(2, 9), Icon(3, 1, locked: true), Icon(4, 3, used: true), Icon(5, 7),
            };

            Assert.Equal(expected, Ids(SortObject_V3.getLevelSortListIconDatas(icons, according)));
        }

        [Fact]
        public void SortPopupReordersTheScrollContentBySavedKind()
        {
            Transform content = new GameObject("Content").transform;
            foreach (ListIcon_V3 icon in new[] { Icon(1, 5), Icon(2, 9), Icon(3, 7) })
            {
                // Costs become 9, 8, 7 for IDs 1, 2, 3. The expected 3, 2, 1 is therefore costs 7,
                // 8, 9 under Deascending, the reverse of the parenting order.
                icon.data.Cost = (int)(10 - icon.data.ID);
                // The children start as 1, 2, 3 and the assertion reads the sibling order, so
                // SortIcons has to move the transforms themselves.
                icon.transform.SetParent(content);
            }

            EditListSortPopup_V3.SortIcons(content, (int)ListContent_V3.SortKind.Cost, (int)ListContent_V3.SortAccording.Deascending);

            Assert.Equal(new long[] { 3, 2, 1 }, content.Cast<Transform>().Select(t => t.GetComponent<ListIcon_V3>().data.ID).ToArray());
        }

        /// <summary>
        /// In the list scene an icon, started under the scroll view, ticked: the scroll view counts
        /// one selected.
        /// </summary>
        [Fact]
        public void TickingAnIconInTheListSceneCountsItAsSelected()
        {
            ListScrollView_V3 scroll = null;
            EngineHost.RegisterScene("ListScene_V3", () => scroll = new GameObject("ListScrollView").AddComponent<ListScrollView_V3>());
            EngineHost.LoadFirstScene("ListScene_V3");
            ListLimit_V3 limit = new GameObject("Limit").AddComponent<ListLimit_V3>();
            // The limit gets three digit images and a ten-entry texture array whose entries stay
            // null, before the scroll view is given it.
            Set(limit, "L_SelectedNumber", new[] { new GameObject("0").AddComponent<RawImage>(), new GameObject("1").AddComponent<RawImage>(), new GameObject("2").AddComponent<RawImage>() });
            Set(limit, "numberTexs", new Texture[10]);
            Set(scroll, "limit", limit);

            // the parts of the prefab that the icon's Start looks up
            GameObject go = new GameObject("ListIcon");
            // The icon stays inactive while its children and fields are added and is switched on
            // at the end. The frame that follows then runs its Start with all of them in place.
            go.SetActive(false);
            go.transform.SetParent(scroll.transform);
            new GameObject("CostOverPanel").transform.SetParent(go.transform);
            GameObject mutual = new GameObject("MutualPanel");
            mutual.transform.SetParent(go.transform);
            GameObject usingPanel = new GameObject("UsingPanel");
            usingPanel.transform.SetParent(mutual.transform);
            GameObject usingMark = new GameObject("Using");
            usingMark.AddComponent<Image>();
            usingMark.transform.SetParent(usingPanel.transform);
            ListIcon_V3 icon = go.AddComponent<ListIcon_V3>();
            Set(icon, "noneOj", new GameObject("None"));
            Set(icon, "toggleImage", new GameObject("ToggleImage").AddComponent<Image>());
            icon.data = new ListIconData_V3();
            go.SetActive(true);
            EngineHost.RunFrames(1);

            icon.OnToggleValueChange(true);

            Assert.Equal(1, scroll.GetSelectedNum());
            Assert.True(icon.data.OnSelect);
        }

        private static void Set(object owner, string name, object value)
        {
            // Finds a non-public instance field by name on the owner's runtime type. A name it
            // cannot find makes GetField return null, and the call throws.
            owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(owner, value);
        }
    }
}
