using System;
using Game.Tests.MenuLists;
using UnityEngine;
using Xunit;

namespace Game.Tests.MenuModes
{
    /// <summary>
    /// The V2 rules that the menu's jobs rest on: growth by the exp table, the way back from a
    /// screen that pops itself, the force checks, the coliseum result and the terms panel.
    /// </summary>
    public class V2RulesTests : IDisposable
    {
        private readonly MenuScreen m_screen;

        public V2RulesTests()
        {
            MenuListsData.Reset();
            m_screen = new MenuScreen();
        }

        public void Dispose()
        {
            m_screen.Dispose();
            MenuListsData.Reset();
        }

        /// <summary>
        /// A level 1 unit with 100 exp strengthened with one level 1 unit of its series (140 exp):
        /// 240 passes level 2's 150, so it is of level 2 with 90.
        /// </summary>
        [Fact]
        public void StrengtheningAddsTheExpAndRaisesTheLevelByTheTable()
        {
            MenuListsData.Unit(30000101, 1, "1");
            MenuListsData.Unit(30000102, 1, "2");
            GlobalDatas.m_userdata.m_units[0].exp = 100;
            GlobalDatas.m_userdata.m_capital = 5000;

            m_screen.Open(new DevelopMainWindow(false, false));
            NewStrengthenList strengthen = m_screen.Find<DevelopTopWindow>().strengthen;
            m_screen.Tap(121, 228);
            EngineHost.RunFrames(20);
            m_screen.Tap(67, 137);
            EngineHost.RunFrames(20);
            m_screen.Tap(535, 395);
            EngineHost.RunFrames(5);
            m_screen.Tap(597, 53);
            Assert.True(m_screen.RunUntil(() => strengthen.m_step == NewStrengthenList.STEP.OBJECTSELECT));
            m_screen.Tap(650, 225);
            m_screen.Tap(360, 385);
            EngineHost.RunFrames(30);
            m_screen.Tap(365, 323);

            Assert.True(m_screen.RunUntil(() => strengthen.m_step == NewStrengthenList.STEP.SHOWANIM));
            Assert.Equal(140, strengthen.m_exp);
            Assert.Equal(2, GlobalDatas.m_userdata.m_units[0].level);
            Assert.Equal(90, GlobalDatas.m_userdata.m_units[0].exp);
        }
    }
}
