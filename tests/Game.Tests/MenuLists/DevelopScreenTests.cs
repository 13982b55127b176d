using System;
using System.Collections.Generic;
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
            MenuListsData.Reset();
        }

        [Fact]
        public void DevelopmentSendsTheRequestAndReplacesTheSource()
        {
            DataBaseUnit.UnitInfo target = MenuListsData.Info(30000102);
            target.Disposal = 600;
            DataBaseUnit.UnitInfo source = MenuListsData.Info(30000101);
            source.DevlopId1 = 30000102;
            source.DevlopLv1 = 10;
            MenuListsData.Unit(30000101, 10, "11");
            GlobalDatas.m_userdata.m_capital = 5000;
            MenuListsData.Animation(GameResourcesRoot.EFFECT_PATH + "anim/kaihatsu.bytes", 5, 2);

            m_screen.Open(new DevelopMainWindow(false, false));
            m_screen.Tap(227, 33);
            DevelopTopWindow top = m_screen.Find<DevelopTopWindow>();
            Assert.NotNull(top.developmentobj);

            // What the recipe list hands over: the source unit, its target and "1" for a unit.
            DevelopTopWindow.Parameters = new List<string> { "11", "30000102", "1" };
            EngineHost.RunFrames(2);
            Assert.Equal(DevelopmentObject.STEP.READY, top.developmentobj.m_step);

            m_screen.Tap(530, 390);
            EngineHost.RunFrames(30);
            m_screen.Tap(365, 323);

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
            MenuListsData.Animation(GameResourcesRoot.EFFECT_PATH + "anim/sekkei.bytes", 5, 2);

            m_screen.Open(new DevelopMainWindow(false, false));
            m_screen.Tap(142, 33);
            DevelopTopWindow top = m_screen.Find<DevelopTopWindow>();
            // What the recipe list hands over: the two materials and their kind.
            DevelopTopWindow.Parameters = new List<string> { "21", "22", "unit" };
            EngineHost.RunFrames(2);
            Assert.Equal(NewDesignObject.STEP.READY, top.designobject.m_step);

            m_screen.Tap(530, 390);
            EngineHost.RunFrames(30);
            m_screen.Tap(365, 323);

            Assert.True(m_screen.RunUntil(() => top.designobject.m_step == NewDesignObject.STEP.SHOWANIM));
            Assert.Contains("design_unit", m_screen.m_server.Requests);
            Assert.Single(GlobalDatas.m_userdata.m_units);
            Assert.DoesNotContain(GlobalDatas.m_userdata.m_units, u => u.item_id == "21" || u.item_id == "22");
            Assert.True(m_screen.RunUntil(() => top.designobject.m_step == NewDesignObject.STEP.SELECTMAIN));
        }
    }
}
