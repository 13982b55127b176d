using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests.MenuLists
{
    /// <summary>
    /// The lists and the force editor opened as the menus open them.
    /// </summary>
    public class ListScreenTests : IDisposable
    {
        private readonly MenuScreen m_screen;

        public ListScreenTests()
        {
            MenuListsData.Reset();
            m_screen = new MenuScreen();
        }

        public void Dispose()
        {
            m_screen.Dispose();
            LocalSaveData.msListSortNo = 0;
            MenuListsData.Reset();
        }

        /// <summary>
        /// The unit list of units "1" (level 5), "2" (level 9) and "3" (level 1), opened; returns
        /// its list object.
        /// </summary>
        private UnitList2 OpenTheListOfThreeUnits()
        {
            MenuListsData.Unit(30000101, 5, "1");
            MenuListsData.Unit(30000102, 9, "2");
            MenuListsData.Unit(30000103, 1, "3");
            // level, high first
            LocalSaveData.msListSortNo = 0;

            m_screen.Open(new ListSence(MenuScene.m_instance, 1, 0, 0, 0, 0));
            return MenuScreen.Field<UnitList2>(m_screen.Find<ForceListObject_overlap>().obj, "m_mslistobj");
        }

        [Fact]
        public void UnitListShowsThePlayersUnitsInTheSavedOrder()
        {
            UnitList2 list = OpenTheListOfThreeUnits();

            Assert.Equal(new[] { "2", "1", "3" }, MenuScreen.Field<List<MSObject>>(list, "m_unitList").Select(u => u.getSeverItemID()));
            Assert.Equal(GlobalDatas.m_userdata.m_unit_storage, MenuScreen.Field<List<ThumbnailObject>>(list, "m_thumbnailObj").Count);
        }

        /// <summary>
        /// From the development menu's force button: the automatic building fills the force from
        /// the player's cards and "decide" saves it.
        /// </summary>
        [Fact]
        public void AutoBuiltForceIsSaved()
        {
            MenuListsData.Ship(20000101, "10", 30, 2);
            MenuListsData.Unit(30000101, 1, "1", cost: 12);
            MenuListsData.Unit(30000102, 1, "2", cost: 18);

            m_screen.Open(new DevelopMainWindow(false, false));
            m_screen.Tap(712, 415);
            ForceEidt editor = m_screen.Find<ForceEidt>();
            Assert.True(m_screen.RunUntil(() => editor._isInOutAnimetionEnd()));
            m_screen.Tap(450, 425);
            m_screen.Tap(100, 150);
            Assert.True(m_screen.RunUntil(() => GlobalDatas.m_userdata.m_force[0][ForceInfo.SHIP_INDEX].UnitNumber == "10" && editor._isInOutAnimetionEnd()));
            m_screen.Tap(640, 425);

            Assert.Contains("save_force", m_screen.m_server.Requests);
            Assert.Equal(new[] { "2", "1" }.OrderBy(x => x), new[] { GlobalDatas.m_userdata.m_force[0][0].UnitNumber, GlobalDatas.m_userdata.m_force[0][1].UnitNumber }.OrderBy(x => x));
        }

        /// <summary>
        /// The unit list's bulk sale: pick, confirm, disposal_unit, the units go and the capital
        /// comes in.
        /// </summary>
        [Fact]
        public void UnitsPickedForSaleAreSold()
        {
            MenuListsData.Info(30000101).Disposal = 150;
            MenuListsData.Unit(30000101, 1, "1");
            MenuListsData.Unit(30000101, 1, "2");
            GlobalDatas.m_userdata.m_capital = 1000;

            m_screen.Open(new ListSence(MenuScene.m_instance, 1, 0, 0, 0, 0));
            // the list slides in
            EngineHost.RunFrames(20);
            m_screen.Tap(420, 410);
            m_screen.Tap(67, 137);
            m_screen.Tap(530, 410);
            BlockSale2_overlap sale = m_screen.Find<BlockSale2_overlap>();
            Assert.True(m_screen.RunUntil(() => sale._isInOutAnimetionEnd()));
            m_screen.Tap(520, 410);
            EngineHost.RunFrames(30);
            m_screen.Tap(265, 323);

            Assert.True(m_screen.RunUntil(() => GlobalDatas.m_userdata.m_units.Count == 1));
            Assert.Contains("disposal_unit", m_screen.m_server.Requests);
            Assert.Equal(1000 + new MSObject(GlobalDatas.m_userdata.m_units[0]).getDisposalCapital(), GlobalDatas.m_userdata.m_capital);
        }

        /// <summary>
        /// A unit sold alone from its details: disposal_unit, then that unit alone leaves the list
        /// and the save.
        /// </summary>
        [Fact]
        public void AUnitSoldAloneLeavesTheListAndTheSave()
        {
            File.WriteAllText(Path.Combine(m_screen.AnswerWithSamples(), "disposal_unit.json"), "{\"success\": 1}");

            UnitList2 list = OpenTheListOfThreeUnits();
            // the sale of unit "2", first in the list, confirmed in its details
            typeof(UnitList2).GetField("m_listSelectNoNow", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(list, 0);
            typeof(UnitList2).GetField("m_mode", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(list, 30);
            Assert.True(m_screen.RunUntil(() => m_screen.m_server.Requests.Contains("disposal_unit")));
            m_screen.Settle();

            Assert.Equal(new[] { "1", "3" }, MenuScreen.Field<List<MSObject>>(list, "m_unitList").Select(u => u.getSeverItemID()));
            Assert.Equal(new[] { "1", "3" }, GlobalDatas.m_userdata.m_units.Select(u => u.m_item_id).OrderBy(x => x));
        }

        /// <summary>
        /// The item list's sale, confirmed, and the server refuses it: the sale window goes and
        /// the list is back, the item still owned.
        /// </summary>
        [Fact]
        public void ARefusedItemSaleGoesBackToTheList()
        {
            GlobalDatas.m_userdata.m_items.Add(ItemData.createObject(80000601, 3));
            File.WriteAllText(Path.Combine(m_screen.AnswerWithSamples(), "disposal_item.json"), "{\"success\": 0}");

            ItemList list = new ItemList(MenuScene.m_instance, ItemList.START.START_FADE);
            m_screen.Open(list);
            EngineHost.RunFrames(20);
            m_screen.Tap(660, 200);
            Assert.IsType<DisposalWindow>(MenuScene.m_instance.getTopScene());
            EngineHost.RunFrames(30);
            m_screen.Tap(265, 323);

            Assert.True(m_screen.RunUntil(() => m_screen.m_server.Requests.Contains("disposal_item")));
            Assert.True(m_screen.RunUntil(() => MenuScene.m_instance.getTopScene() == list));
            Assert.Equal(3, GlobalDatas.m_userdata.m_items[0].m_num);
        }
    }
}
