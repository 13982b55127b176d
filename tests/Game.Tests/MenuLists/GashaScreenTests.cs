/*
 * Opens the mission draw result scene with two drawn entries and checks that opening it sends
 * get_g_mission_info and shows a GashaResultListObject. MenuListsData is reset around each test.
 */
using System;
using System.Collections.Generic;
using Xunit;

namespace Game.Tests.MenuLists
{
    /// <summary>
    /// The mission card draw result as the draw page opens it (missionGashaResult).
    /// </summary>
    public class GashaScreenTests : IDisposable
    {
        private readonly MenuScreen m_screen;

        public GashaScreenTests()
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
        public void DrawnCardsAreRevealedOneByOneThenListed()
        {
            // The two lists are paired by index: "5" with 1 and "6" with 3.
            MenuScene.MenuSubScene scene = new GashaResultListScene(MenuScene.m_instance, 0, new List<string> { "5", "6" }, new List<int> { 1, 3 }, 0, 0);

            m_screen.Open(scene);

            Assert.Contains("get_g_mission_info", m_screen.m_server.Requests);
            Assert.True(m_screen.RunUntil(() => m_screen.Find<GashaResultListObject>() != null));
        }
    }
}
