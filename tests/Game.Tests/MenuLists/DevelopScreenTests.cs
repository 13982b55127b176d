using System;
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

            m_screen.Open(new DevelopMainWindow(false, false));
            m_screen.Tap(227, 33);
            DevelopTopWindow top = m_screen.Find<DevelopTopWindow>();
            Assert.NotNull(top.developmentobj);

            // What the recipe list hands over: the source unit, its target and "1" for a unit.
            DevelopTopWindow.Parameters = new System.Collections.Generic.List<string> { "11", "30000102", "1" };
            EngineHost.RunFrames(2);
            Assert.Equal(DevelopmentObject.STEP.READY, top.developmentobj.m_step);

            m_screen.Tap(530, 390);
            EngineHost.RunFrames(30);
            m_screen.Tap(365, 323);

            Assert.True(m_screen.RunUntil(() => m_screen.m_server.Requests.Contains("develop_unit")));
            Assert.True(m_screen.RunUntil(() => GlobalDatas.m_userdata.m_capital == 5000 - 1200));
            Assert.DoesNotContain(GlobalDatas.m_userdata.m_units, u => u.item_id == "11");
        }
    }
}
