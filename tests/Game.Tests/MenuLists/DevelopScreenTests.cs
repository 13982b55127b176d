using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests.MenuLists
{
    /// <summary>
    /// The development menu (DevelopMainWindow and its tabs) run through MenuScene.
    /// </summary>
    public class DevelopScreenTests : IDisposable
    {
        private readonly MenuScreen m_screen;

        public DevelopScreenTests()
        {
            MenuListsData.Reset();
            m_screen = new MenuScreen();
        }

        public void Dispose()
        {
            m_screen.Dispose();
            DevelopTopWindow.Parameters = null;
            DataBaseManager.updateVersion(string.Empty, DataBaseManager.DB_TYPE.LIMITBREAK_DB);
            MenuListsData.Reset();
        }

        [Fact]
        public void DevelopmentSendsTheRequestAndReplacesTheSource()
        {
            DataBaseUnit.UnitInfo target = MenuListsData.Info(30000102);
            target.Disposal = 600;
            DataBaseUnit.UnitInfo source = MenuListsData.Info(30000101);
            MenuListsData.Unit(30000101, 10, "11");
            GlobalDatas.m_userdata.m_capital = 5000;

            m_screen.Open(new DevelopMainWindow(false, false));
            m_screen.Tap(227, 33);
            DevelopTopWindow top = m_screen.Find<DevelopTopWindow>();
            Assert.NotNull(top.developmentobj);
            // over the develop master data that the tab has loaded
            source.DevlopId1 = 30000102;
            source.DevlopLv1 = 10;

            // What the recipe list hands over: the source unit, its target and "1" for a unit.
            DevelopTopWindow.Parameters = new List<string> { "11", "30000102", "1" };
            EngineHost.RunFrames(2);
            Assert.Equal(DevelopmentObject.STEP.READY, top.developmentobj.m_step);

            m_screen.RunAndConfirm();

            Assert.True(m_screen.RunUntil(() => top.developmentobj.m_step == DevelopmentObject.STEP.SHOWANIM));
            Assert.Contains("develop_unit", m_screen.m_server.Requests);
            Assert.Equal(5000 - 1200, GlobalDatas.m_userdata.m_capital);
            Assert.DoesNotContain(GlobalDatas.m_userdata.m_units, u => u.item_id == "11");
            Assert.Single(GlobalDatas.m_userdata.m_units);
            // the animation plays out and the tab is empty again
            Assert.True(m_screen.RunUntil(() => top.developmentobj.m_step == DevelopmentObject.STEP.SELECTMAIN));
        }

        [Fact]
        public void DesignSendsTheRequestAndReplacesBothMaterials()
        {
            MenuListsData.Unit(30000201, 10, "21");
            MenuListsData.Unit(30000202, 12, "22");
            MenuListsData.Info(30000203);
            MenuListsData.Design(1, 30000202, 10, 30000201, 10, 30000203);

            m_screen.Open(new DevelopMainWindow(false, false));
            m_screen.Tap(142, 33);
            DevelopTopWindow top = m_screen.Find<DevelopTopWindow>();
            // What the recipe list hands over: the two materials and their kind.
            DevelopTopWindow.Parameters = new List<string> { "21", "22", "unit" };
            EngineHost.RunFrames(2);
            Assert.Equal(NewDesignObject.STEP.READY, top.designobject.m_step);

            m_screen.RunAndConfirm();

            Assert.True(m_screen.RunUntil(() => top.designobject.m_step == NewDesignObject.STEP.SHOWANIM));
            Assert.Contains("design_unit", m_screen.m_server.Requests);
            Assert.Single(GlobalDatas.m_userdata.m_units);
            Assert.DoesNotContain(GlobalDatas.m_userdata.m_units, u => u.item_id == "21" || u.item_id == "22");
            Assert.True(m_screen.RunUntil(() => top.designobject.m_step == NewDesignObject.STEP.SELECTMAIN));
        }

        [Fact]
        public void SuperLimitBreakSendsTheRequestAndUsesUpTheMaterial()
        {
            DataBaseUnit.UnitInfo info = MenuListsData.Info(30000101);
            info.Rarity = 5;
            GlobalDatas.m_userdata.m_units.Add(UnitData.createObject(30000101, 45, 0, "1", 5));
            MenuListsData.Unit(30000301, 1, "2");
            GlobalDatas.m_userdata.m_capital = 1000;

            // the master of the super limit breaks: unit 30000101 takes one 30000301 of level 1 and
            // 300 capital
            DataBaseLimitBreak.LimitBreakInfo recipe = new DataBaseLimitBreak.LimitBreakInfo();
            recipe.m_id = 7;
            recipe.m_target_id = 30000101;
            recipe.m_capital = 300;
            recipe.m_id_list = new List<int> { 30000301, 0, 0, 0, 0, 0 };
            recipe.m_lv_list = new List<byte> { 1, 0, 0, 0, 0, 0 };
            recipe.m_num_list = new List<byte> { 1, 0, 0, 0, 0, 0 };
            DataBaseLimitBreak.m_limitBreakInfoListMS.Add(recipe);
            // loaded before, so the tab opens on it without asking the server
            DataBaseManager.updateVersion(LocalSaveData.master_version, DataBaseManager.DB_TYPE.LIMITBREAK_DB);

            m_screen.Open(new DevelopMainWindow(false, false));
            m_screen.Tap(312, 33);
            DevelopTopWindow top = m_screen.Find<DevelopTopWindow>();
            // What the recipe list hands over: the base card and its kind (1 for a unit).
            DevelopTopWindow.Parameters = new List<string> { "1", "1" };
            EngineHost.RunFrames(2);
            Assert.Equal(NewSuperLimitBreak.STEP.CONFORM, top.superlimitbreak.m_step);

            m_screen.RunAndConfirm();

            Assert.True(m_screen.RunUntil(() => top.superlimitbreak.m_step == NewSuperLimitBreak.STEP.SHOWANIM));
            Assert.Contains("super_limit_break", m_screen.m_server.Requests);
            Assert.Equal(1000 - 300, GlobalDatas.m_userdata.m_capital);
            Assert.DoesNotContain(GlobalDatas.m_userdata.m_units, u => u.item_id == "2");
        }

        /// <summary>
        /// The strengthening tab: the base card picked in the list (decide, then close the
        /// card), the recommended materials, strengthen and yes. A level 1 unit with 100 exp
        /// strengthened with one level 1 unit of its series (140 exp): 240 passes level 2's 150,
        /// so it is of level 2 with 90.
        /// </summary>
        [Fact]
        public void StrengtheningSendsTheRequestAndUsesUpTheMaterial()
        {
            NewStrengthenList strengthen = PickTheFirstUnitAndItsMaterial();
            Assert.Equal(NewStrengthenList.STEP.FINAL, strengthen.m_step);
            StrengthenAndConfirm();

            Assert.True(m_screen.RunUntil(() => strengthen.m_step == NewStrengthenList.STEP.SHOWANIM));
            Assert.Contains("strengthening_unit", m_screen.m_server.Requests);
            Assert.Equal(new[] { "1" }, GlobalDatas.m_userdata.m_units.Select(u => u.item_id));
            Assert.True(GlobalDatas.m_userdata.m_capital < 5000);
            Assert.Equal(140, strengthen.m_exp);
            Assert.Equal(2, GlobalDatas.m_userdata.m_units[0].level);
            Assert.Equal(90, GlobalDatas.m_userdata.m_units[0].exp);
        }

        /// <summary>
        /// The server refuses the strengthening (success 0): the tab is back at the final step,
        /// usable, with the base card's exp as it was and the material kept.
        /// </summary>
        [Fact]
        public void ARefusedStrengtheningLeavesTheTabUsable()
        {
            File.WriteAllText(Path.Combine(m_screen.AnswerWithSamples(), "strengthening_unit.json"), "{\"success\": 0}");

            NewStrengthenList strengthen = PickTheFirstUnitAndItsMaterial();
            StrengthenAndConfirm();

            Assert.True(m_screen.RunUntil(() => m_screen.m_server.Requests.Contains("strengthening_unit") && !strengthen.m_connect));
            Assert.Equal(NewStrengthenList.STEP.FINAL, strengthen.m_step);
            Assert.False(strengthen.waitanime);
            Assert.Equal(100, GlobalDatas.m_userdata.m_units[0].exp);
            Assert.Equal(2, GlobalDatas.m_userdata.m_units.Count);
        }

        /// <summary>
        /// A level 1 unit with 100 exp and a level 1 unit of its series, 5000 capital: the first
        /// picked as the strengthening base (the tab's decide, then close the card) and the
        /// recommended materials taken.
        /// </summary>
        private NewStrengthenList PickTheFirstUnitAndItsMaterial()
        {
            MenuListsData.Unit(30000101, 1, "1");
            MenuListsData.Unit(30000102, 1, "2");
            GlobalDatas.m_userdata.m_units[0].exp = 100;
            GlobalDatas.m_userdata.m_capital = 5000;

            NewStrengthenList strengthen = m_screen.PickStrengtheningBase();
            EngineHost.RunFrames(5);
            m_screen.Tap(597, 53);
            Assert.True(m_screen.RunUntil(() => strengthen.m_step == NewStrengthenList.STEP.OBJECTSELECT));
            m_screen.Tap(650, 225);
            return strengthen;
        }

        /// <summary>Strengthen, then yes.</summary>
        private void StrengthenAndConfirm()
        {
            m_screen.Tap(360, 385);
            EngineHost.RunFrames(30);
            m_screen.Tap(365, 323);
        }
    }
}
