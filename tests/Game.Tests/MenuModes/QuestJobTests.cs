using System;
using System.Linq;
using Game.Tests.MenuLists;
using UnityEngine;
using Xunit;
using static PrilaLio.GameConnectProt;

namespace Game.Tests.MenuModes
{
    /// <summary>
    /// A quest started from its details: start, the helper select, quest_start, the battle.
    /// </summary>
    public class QuestJobTests : IDisposable
    {
        private readonly MenuScreen m_screen;

        public QuestJobTests()
        {
            MenuListsData.Reset();
            QuestDetailsObject.m_friendList = null;
            QuestDetailsObject.m_friend_list_up_date = false;
            m_screen = new MenuScreen();
        }

        public void Dispose()
        {
            m_screen.Dispose();
            MenuListsData.Reset();
        }

        /// <summary>
        /// Runs frames until the condition holds, giving the requests up to five seconds.
        /// </summary>
        private static bool Wait(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(5);
            while (!done() && DateTime.Now < end)
            {
                EngineHost.RunFrames(1);
                System.Threading.Thread.Sleep(2);
            }
            return done();
        }

        [Fact]
        public void StartWithoutHelperSendsQuestStartAndOpensTheBattle()
        {
            stage_info_base_param stage = new stage_info_base_param() { id = "01001", name = "テスト", en = 5, location = 1, level = 3 };

            m_screen.Open(new QuestDetailsScene(MenuScene.m_instance, stage, false, 0, true, false, 0, 0, null));
            Assert.True(Wait(() => m_screen.m_server.Requests.Contains("get_guest_leader")), string.Join(",", m_screen.m_server.Requests));
            EngineHost.RunFrames(40);
            Assert.NotNull(m_screen.Find<QuestDetailsObject>());

            m_screen.Tap(620, 440);
            Assert.True(m_screen.RunUntil(() => m_screen.Find<QuestFriendSelect>() != null));
            EngineHost.RunFrames(40);
            m_screen.Tap(623, 420);

            Assert.True(Wait(() => MenuScene.m_instance.getTopScene() is BattleScene), string.Join(",", m_screen.m_server.Requests));
            Assert.Contains("quest_start", m_screen.m_server.Requests);
            Assert.Equal(50f - 5f, GlobalDatas.m_userdata.LoaclPoint, 0);
        }
    }
}
