using System;
using Game.Tests.MenuLists;
using UnityEngine;
using Xunit;

namespace Game.Tests.MenuCore
{
    /// <summary>
    /// The V2 screen stack as the main menu uses it: the menu window under the screens it opens,
    /// the flick that closes a detail view, the back key.
    /// </summary>
    public class StackTests : IDisposable
    {
        private readonly MenuScreen m_screen;

        public StackTests()
        {
            MenuListsData.Reset();
            m_screen = new MenuScreen();
        }

        public void Dispose()
        {
            m_screen.Dispose();
            MenuListsData.Reset();
        }

        [Fact]
        public void MainWindowEndsUnderTheScreenItOpensAndComesBackAfterIt()
        {
            m_screen.Open(new MainWindow(MenuScene.m_instance));
            EngineHost.RunFrames(120);
            m_screen.Tap(502, 414);
            Assert.True(m_screen.RunUntil(() => MenuScene.m_instance.getTopScene() is DevelopMainWindow));
            m_screen.Settle();
            Assert.False(MenuScene.m_instance.g_menu.isMainWindow());

            // where the main window's coliseum button was
            m_screen.Tap(50, 380);
            EngineHost.RunFrames(60);
            Assert.IsType<DevelopMainWindow>(MenuScene.m_instance.getTopScene());

            MenuScene.m_instance.popScene();
            Assert.True(m_screen.RunUntil(() => MenuScene.m_instance.getTopScene() is MainWindow));
            m_screen.Settle();
            Assert.True(MenuScene.m_instance.g_menu.isMainWindow());
        }

        /// <summary>
        /// Strengthening: decide on the card's detail closes it and the list, and the base card
        /// arrives in the strengthening tab.
        /// </summary>
        [Fact]
        public void DecideInTheDetailClosesItAndHandsTheBaseCardOn()
        {
            MenuListsData.Unit(30000101, 1, "1");
            MenuListsData.Unit(30000102, 1, "2");

            m_screen.Open(new DevelopMainWindow(false, false));
            NewStrengthenList strengthen = m_screen.Find<DevelopTopWindow>().strengthen;
            m_screen.Tap(121, 228);
            EngineHost.RunFrames(20);
            m_screen.Tap(67, 137);
            EngineHost.RunFrames(20);
            m_screen.Tap(535, 395);

            Assert.True(m_screen.RunUntil(() => strengthen.m_step == NewStrengthenList.STEP.OBJECTSELECT));
            Assert.Null(m_screen.Find<DetaileTest3_ID>());
        }
    }
}
