using System;
using System.Linq;
using Game.Tests.MenuLists;
using UnityEngine;
using Xunit;
using static PrilaLio.GameConnectProt;

namespace Game.Tests.MenuModes
{
    /// <summary>
    /// The menu screens of the game modes, opened as the menus open them and driven with taps,
    /// against the server stand-in.
    /// </summary>
    public class ScreenJobTests : IDisposable
    {
        private readonly MenuScreen m_screen;

        public ScreenJobTests()
        {
            MenuListsData.Reset();
            QuestDetailsObject.m_friendList = null;
            QuestDetailsObject.m_friend_list_up_date = false;
            m_screen = new MenuScreen();
        }

        public void Dispose()
        {
            m_screen.Dispose();
            LocalSaveData.m_tutorialGcoroEnd = 0;
            TradeCommonData.init();
            MenuListsData.Reset();
        }

        /// <summary>
        /// In the details: start, then the sortie without a helper in the helper select; true when
        /// the battle has opened.
        /// </summary>
        private bool StartWithoutHelper()
        {
            Assert.True(ModeFrames.Idle(), ModeFrames.State(m_screen.m_server));
            EngineHost.RunFrames(40);
            Assert.NotNull(m_screen.Find<QuestDetailsObject>());
            m_screen.Tap(360, 200);
            Assert.True(m_screen.RunUntil(() => m_screen.Find<QuestFriendSelect>() != null));
            EngineHost.RunFrames(40);
            m_screen.Tap(623, 420);
            return ModeFrames.Wait(() => MenuScene.m_instance.getTopScene() is BattleScene);
        }

        [Fact]
        public void StartWithoutHelperSendsQuestStartAndOpensTheBattle()
        {
            stage_info_base_param stage = new stage_info_base_param() { id = "01001", name = "テスト", en = 5, location = 1, level = 3 };

            m_screen.Open(new QuestDetailsScene(MenuScene.m_instance, stage, false, 0, true, false, 0, 0, null));
            Assert.True(ModeFrames.Wait(() => m_screen.m_server.Requests.Contains("get_guest_leader")), ModeFrames.State(m_screen.m_server));
            float en = GlobalDatas.m_userdata.LoaclPoint;

            Assert.True(StartWithoutHelper(), ModeFrames.State(m_screen.m_server));
            Assert.Contains("quest_start", m_screen.m_server.Requests);
            Assert.Equal(en - 5f, GlobalDatas.m_userdata.LoaclPoint, 0);
        }

        /// <summary>
        /// Taps an empty corner until the navigator has said everything.
        /// </summary>
        private void SkipNavi()
        {
            Assert.True(ModeFrames.Idle());
            for (int i = 0; i < 12; i++)
            {
                m_screen.Tap(40, 40);
                EngineHost.RunFrames(20);
            }
        }

        [Fact]
        public void StageListDetailsAndStartLeadToTheTutorialBattle()
        {
            m_screen.Open(new TutorialStageSelect(MenuScene.m_instance));
            SkipNavi();
            m_screen.Tap(460, 110);

            Assert.True(ModeFrames.Wait(() => MenuScene.m_instance.getTopScene() is TutorialStageCheck), ModeFrames.State(m_screen.m_server));
            SkipNavi();
            m_screen.Tap(360, 200);

            Assert.True(ModeFrames.Wait(() => MenuScene.m_instance.getTopScene() is TutorialBattleScene), ModeFrames.State(m_screen.m_server));
            Assert.True(ModeFrames.Wait(() => m_screen.m_server.Requests.Count(r => r == "tutorial_process") >= 3), ModeFrames.State(m_screen.m_server));
        }
        [Theory]
        [InlineData(typeof(MissionListScene), "get_g_challenge")]
        [InlineData(typeof(ChallengeListScene), "get_g_challenge")]
        [InlineData(typeof(FriendNewList), "get_friend_info_list")]
        [InlineData(typeof(PerformanceWindow2), "get_performance_list")]
        [InlineData(typeof(LoginBonusScene), "login_bonus")]
        public void ScreenLoadsItsListWhenOpened(Type screen, string request)
        {
            object[] args = screen.GetConstructors()[0].GetParameters().Select(p => p.ParameterType == typeof(MenuScene) ? MenuScene.m_instance : p.DefaultValue).ToArray();

            m_screen.Open((MenuScene.MenuSubScene)Activator.CreateInstance(screen, args));

            Assert.True(ModeFrames.Wait(() => m_screen.m_server.Requests.Contains(request)), ModeFrames.State(m_screen.m_server));
            Assert.True(ModeFrames.Idle());
            Assert.Null(MenuScene.m_instance.m_cautionObject);
            Assert.IsType(screen, MenuScene.m_instance.getTopScene());
        }

        [Theory]
        [InlineData(typeof(HomebaseListScene), typeof(HomebasePopUP))]
        [InlineData(typeof(UserinfScene), typeof(UserWinPopup))]
        public void ScreenShowsItsWindow(Type screen, Type window)
        {
            m_screen.Open((MenuScene.MenuSubScene)Activator.CreateInstance(screen));
            EngineHost.RunFrames(10);

            Assert.IsType(window, m_screen.Find<GGeneObjectInterface>());
            Assert.IsType(screen, MenuScene.m_instance.getTopScene());
        }

        /// <summary>
        /// A new trade request is refused once the day's requests are used up.
        /// </summary>
        [Theory]
        [InlineData(0, false)]
        [InlineData(3, true)]
        public void NewTradeOpensTheItemSelectOnlyWithRequestsLeft(int requestsLeft, bool opens)
        {
            m_screen.Open(new NewTradeListScene(true));
            Assert.True(ModeFrames.Wait(() => m_screen.m_server.Requests.Contains("get_trade_state_list")), ModeFrames.State(m_screen.m_server));
            Assert.True(ModeFrames.Idle());
            TradeCommonData.m_tradeSendNumMax = (byte)requestsLeft;
            EngineHost.RunFrames(40);
            m_screen.Tap(655, 160);
            EngineHost.RunFrames(40);

            Assert.Equal(opens, m_screen.Find<NewTradSelect>() != null);
            Assert.Equal(!opens, m_screen.Find<CautionObjectOk>() != null);
        }

        [Fact]
        public void RaidBossStartSendsRaidBossStartAndOpensTheRaidBattle()
        {
            stage_info_base_param stage = new stage_info_base_param() { id = "99001", name = "レイドボス", en = 10, location = 2, level = 20, end_time = "013000" };

            m_screen.Open(new RaidBossDetailsScene(MenuScene.m_instance, stage, new stage_save_data(), "77", false, false));
            Assert.True(ModeFrames.Wait(() => m_screen.m_server.Requests.Contains("get_raid_boss_detail")), ModeFrames.State(m_screen.m_server));

            Assert.True(StartWithoutHelper(), ModeFrames.State(m_screen.m_server));
            Assert.Contains("raid_boss_start", m_screen.m_server.Requests);
        }

        [Fact]
        public void BattleResultReportsTheQuestEnd()
        {
            ResultScene2.NextParam param = new ResultScene2.NextParam();
            param.m_win = 1;
            param.m_info = new stage_info_base_param() { id = "01001", name = "テスト", en = 5, location = 1 };

            m_screen.Open(new ResultScene2(MenuScene.m_instance, param));

            Assert.True(ModeFrames.Wait(() => m_screen.m_server.Requests.Contains("quest_end")), ModeFrames.State(m_screen.m_server));
            Assert.True(ModeFrames.Idle());
            Assert.Null(MenuScene.m_instance.m_cautionObject);
            Assert.IsType<ResultScene2>(MenuScene.m_instance.getTopScene());
        }

        [Fact]
        public void ColiseumOpensItsTopAndThenTheOpponentSearch()
        {
            LocalSaveData.m_tutorialGcoroEnd = 2;

            m_screen.Open(new ColiseumScene(MenuScene.m_instance, true, false));
            Assert.True(ModeFrames.Wait(() => m_screen.Find<NewColiseumMain>() != null), ModeFrames.State(m_screen.m_server));
            Assert.True(ModeFrames.Idle());
            EngineHost.RunFrames(60);
            m_screen.Tap(360, 336);

            Assert.True(ModeFrames.Wait(() => m_screen.Find<ColiseumOpponent>() != null), ModeFrames.State(m_screen.m_server));
            Assert.True(ModeFrames.Wait(() => m_screen.m_server.Requests.Contains("search_matchup_user")), ModeFrames.State(m_screen.m_server));
        }
    }
}
