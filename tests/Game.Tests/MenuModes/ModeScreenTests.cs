using System;
using System.IO;
using System.Linq;
using System.Reflection;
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
    public class ModeScreenTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance of the class for each test, so every test gets its own
        /// screen, data folder and server.
        /// </summary>
        private readonly MenuScreen m_screen;

        public ModeScreenTests()
        {
            // The player data is in place before MenuScreen loads the first scene and runs its
            // first frame.
            MenuListsData.Reset();
            // The quest details' friend list and its update flag are static, so a list loaded by
            // an earlier test is cleared here.
            QuestDetailsObject.m_friendList = null;
            QuestDetailsObject.m_friend_list_up_date = false;
            m_screen = new MenuScreen();
        }

        public void Dispose()
        {
            // The screen goes first: it resets the engine and the server before the static values
            // below are restored.
            m_screen.Dispose();
            // ColiseumOpensItsTopAndThenTheOpponentSearch sets this to 2.
            LocalSaveData.m_tutorialGcoroEnd = 0;
            // NewTradeOpensTheItemSelectOnlyWithRequestsLeft writes
            // TradeCommonData.m_tradeSendNumMax.
            TradeCommonData.init();
            // the bonus that the login bonus screen fetched stays pending: the main menu would show it
            LoginBonusObject.LoginBounsObject2.bonus = null;
            MenuListsData.Reset();
        }

        /// <summary>
        /// What the server got and the caution shown, for a failing assert.
        /// </summary>
        private string State()
        {
            CautionObject caution = MenuScene.m_instance.m_cautionObject;
            // For example, the result reads "get_guest_leader,quest_start / " followed by the
            // caution's text pieces joined with no separator, or just the request list when no
            // caution is shown.
            return string.Join(",", m_screen.m_server.Requests) + (caution == null ? string.Empty : " / " + string.Join("", caution.Text.Select(t => t.str)));
        }

        /// <summary>
        /// Waits until MenuScene has no request queued or running (it ignores taps meanwhile).
        /// </summary>
        private bool Idle()
        {
            return m_screen.RunUntil(() => MenuScene.m_instance.ntObjects.Count == 0);
        }

        /// <summary>
        /// In the details: start, then the sortie without a helper in the helper select; true when
        /// the battle has opened.
        /// </summary>
        private bool StartWithoutHelper()
        {
            // The asserts inside fail the test at once, while the returned bool lets the caller
            // add State() to its own message.
            Assert.True(Idle(), State());
            // The 40 frames let the details slide in before the start tap at (360, 200).
            EngineHost.RunFrames(40);
            Assert.NotNull(m_screen.Find<QuestDetailsObject>());
            m_screen.Tap(360, 200);
            Assert.True(m_screen.RunUntil(() => m_screen.Find<QuestFriendSelect>() != null));
            EngineHost.RunFrames(40);
            // The tap at (623, 420) is the sortie without a helper, made once the helper select
            // has had 40 frames to show.
            m_screen.Tap(623, 420);
            return m_screen.RunUntil(() => MenuScene.m_instance.getTopScene() is BattleScene);
        }

        [Fact]
        public void StartWithoutHelperSendsQuestStartAndOpensTheBattle()
        {
            // The stage costs 5 EN, and that cost is checked against the player's EN after the
            // start.
            stage_info_base_param stage = new stage_info_base_param() { id = "01001", name = "テスト", en = 5, location = 1, level = 3 };

            m_screen.Open(new QuestDetailsScene(MenuScene.m_instance, stage, false, 0, true, false, 0, 0, null));
            Assert.True(m_screen.RunUntil(() => m_screen.m_server.Requests.Contains("get_guest_leader")), State());
            // EN is read after the details have asked for the guest leader, so it holds the value
            // just before the start.
            float en = GlobalDatas.m_userdata.LoaclPoint;

            Assert.True(StartWithoutHelper(), State());
            Assert.Contains("quest_start", m_screen.m_server.Requests);
            // With precision 0, xUnit rounds both values to whole numbers before comparing, so for
            // example 95.4 and 95 are equal.
            Assert.Equal(en - 5f, GlobalDatas.m_userdata.LoaclPoint, 0);
        }

        [Fact]
        public void AnEnRecoveryTheServerRefusesLeavesTheDialogToTryAgain()
        {
            // The test counts on 50 EN being more than the player has, so the start tap opens
            // EnShortage2 instead of the helper select.
            stage_info_base_param stage = new stage_info_base_param() { id = "01001", name = "テスト", en = 50, location = 1, level = 3 };
            GlobalDatas.m_userdata.m_items.Add(ItemData.createObject(80000101, 1));
            // No protocols are named, so nothing is copied and this refusal is the only file in
            // the answer folder.
            File.WriteAllText(Path.Combine(m_screen.AnswerWithSamples(), "use_item_one.json"), "{\"success\":0}");

            m_screen.Open(new QuestDetailsScene(MenuScene.m_instance, stage, false, 0, true, false, 0, 0, null));
            Assert.True(Idle(), State());
            EngineHost.RunFrames(40);
            m_screen.Tap(360, 200);
            Assert.True(m_screen.RunUntil(() => m_screen.Find<EnShortage2>() != null), State());
            EngineHost.RunFrames(40);
            // Two taps show that the window still takes input after a refusal, and the exact count
            // (1, then 2) shows that each tap sends exactly one use_item_one.
            for (int tries = 1; tries <= 2; tries++)
            {
                m_screen.Tap(585, 373);
                Assert.True(m_screen.RunUntil(() => m_screen.m_server.Requests.Count(r => r == "use_item_one") == tries), State());
                Assert.True(Idle(), State());
            }
        }

        /// <summary>
        /// The server refuses the match result (success 0): the page still fills its labels,
        /// with no points, once its requests are done.
        /// </summary>
        [Fact]
        public void ARefusedResultStillFillsTheResultPage()
        {
            LocalSaveData.m_selectForceOffset = 0;
            NewColiseumResult.NextParam param = new NewColiseumResult.NextParam();
            param.m_win = 1;
            param.m_info = new ColiseumOpponent.OpponentUserInfo();
            File.WriteAllText(Path.Combine(m_screen.AnswerWithSamples(), "matchup_result.json"), "{\"success\": 0}");

            m_screen.Open(new ColiseumResultScene(MenuScene.m_instance, param));
            NewColiseumResult page = m_screen.Find<NewColiseumResult>();
            Assert.NotNull(page);

            // hassetup means the labels are filled, and m_connect going false means the page's
            // requests are done; both must hold before the label is read.
            Assert.True(m_screen.RunUntil(() => MenuScreen.Field<bool>(page, "hassetup") && !page.m_connect));
            Assert.Contains("matchup_result", m_screen.m_server.Requests);
            // With success 0, the win point label shows "0".
            Assert.Equal("0", MenuScreen.Field<NewColiseumResult.selfinfoview>(page, "self_view").gc_r_winpoint_t.text);
        }

        /// <summary>
        /// Taps an empty corner until the navigator has said everything.
        /// </summary>
        private void SkipNavi()
        {
            Assert.True(Idle());
            // Each of the twelve taps takes 3 frames plus the Settle frames, then 20 more; the tap
            // is placed at (40, 40) so that it hits no button.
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

            Assert.True(m_screen.RunUntil(() => MenuScene.m_instance.getTopScene() is TutorialStageCheck), State());
            SkipNavi();
            m_screen.Tap(360, 200);

            Assert.True(m_screen.RunUntil(() => MenuScene.m_instance.getTopScene() is TutorialBattleScene), State());
            // The count is checked with at least three, so it does not depend on how many further
            // tutorial_process requests the battle sends.
            Assert.True(m_screen.RunUntil(() => m_screen.m_server.Requests.Count(r => r == "tutorial_process") >= 3), State());
        }
        /// <summary>
        /// Each entry pairs a screen factory with the request the screen should send. The lambdas
        /// delay construction until the test calls them, after the constructor has made the
        /// MenuScreen and so MenuScene.m_instance exists.
        /// </summary>
        public static readonly TheoryData<Func<MenuScene.MenuSubScene>, string> ListScreens = new TheoryData<Func<MenuScene.MenuSubScene>, string>
        {
            { () => new MissionListScene(MenuScene.m_instance), "get_g_challenge" },
            { () => new ChallengeListScene(MenuScene.m_instance), "get_g_challenge" },
            { () => new FriendNewList(), "get_friend_info_list" },
            { () => new PerformanceWindow2(), "get_performance_list" },
            { () => new LoginBonusScene(MenuScene.m_instance), "login_bonus" },
        };

        [Theory]
        [MemberData(nameof(ListScreens))]
        public void ScreenLoadsItsListWhenOpened(Func<MenuScene.MenuSubScene> create, string request)
        {
            MenuScene.MenuSubScene screen = create();

            m_screen.Open(screen);

            // Each list screen sends its request on opening, without any tap.
            Assert.True(m_screen.RunUntil(() => m_screen.m_server.Requests.Contains(request)), State());
            Assert.True(Idle());
            // A refused or failed load would leave a caution; Settle inside Open closes only the
            // ones that are left while Open runs.
            Assert.Null(MenuScene.m_instance.m_cautionObject);
            Assert.Same(screen, MenuScene.m_instance.getTopScene());
        }

        /// <summary>
        /// Each entry is a screen and the window type it should put up as its newest object.
        /// </summary>
        public static readonly TheoryData<Func<MenuScene.MenuSubScene>, Type> WindowScreens = new TheoryData<Func<MenuScene.MenuSubScene>, Type>
        {
            { () => new HomebaseListScene(), typeof(HomebasePopUP) },
            { () => new UserinfScene(), typeof(UserWinPopup) },
        };

        [Theory]
        [MemberData(nameof(WindowScreens))]
        public void ScreenShowsItsWindow(Func<MenuScene.MenuSubScene> create, Type window)
        {
            MenuScene.MenuSubScene screen = create();

            m_screen.Open(screen);
            EngineHost.RunFrames(10);

            // Find<GGeneObjectInterface>() returns the newest object of any type, so the window
            // has to be the last object added.
            Assert.IsType(window, m_screen.Find<GGeneObjectInterface>());
            Assert.Same(screen, MenuScene.m_instance.getTopScene());
            // the window takes input once shown (the player's own user info loads nothing)
            Assert.False(MenuScreen.Field<bool>(m_screen.Find<GGeneObjectInterface>(), "m_connect"));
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
            Assert.True(m_screen.RunUntil(() => m_screen.m_server.Requests.Contains("get_trade_state_list")), State());
            Assert.True(Idle());
            // The day's remaining requests are set only after the list's request has finished: 0
            // leads to a CautionObjectOk, and 3 opens NewTradSelect.
            TradeCommonData.m_tradeSendNumMax = (byte)requestsLeft;
            EngineHost.RunFrames(40);
            // The 40 frames before and after the tap let the list slide in and let the result
            // appear.
            m_screen.Tap(655, 160);
            EngineHost.RunFrames(40);

            Assert.Equal(opens, m_screen.Find<NewTradSelect>() != null);
            Assert.Equal(!opens, m_screen.Find<CautionObjectOk>() != null);
        }

        /// <summary>
        /// Withdrawing a trade that the server reports already cancelled (success 3) frees the
        /// confirmation screen and the detail window, which closes.
        /// </summary>
        [Fact]
        public void WithdrawingATradeAlreadyCancelledFreesTheScreen()
        {
            // The answer success 3 is the case named in the summary, a trade the server reports as
            // already cancelled.
            File.WriteAllText(Path.Combine(m_screen.AnswerWithSamples(), "trade_delete.json"), "{\"success\": 3}");
            TradeConfirmation screen = new TradeConfirmation(MenuScene.m_instance, 1, 5, "0", new ALVEDEX_FriendInfo(), true);
            m_screen.Open(screen);
            // The private delete request is called through reflection instead of through taps on
            // the confirmation.
            typeof(TradeConfirmation).GetMethod("tradeDeleteAccess", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(screen, null);
            m_screen.Settle();
            // With m_connect false, the screen takes input again.
            Assert.False(MenuScreen.Field<bool>(screen, "m_connect"), State());

            TradeListDetail detail = new TradeListDetail(1, 5, "0", new ALVEDEX_FriendInfo(), true);
            // The detail window is added as an object on top of the open confirmation screen, and
            // Settle lets it start before the request is made.
            MenuScene.m_instance.addGGeneObject(detail);
            m_screen.Settle();
            typeof(TradeListDetail).GetMethod("tradeDeleteAccess", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(detail, null);
            // updated true is checked together with m_connect false, and both are needed for the
            // window to close.
            Assert.True(m_screen.RunUntil(() => !MenuScreen.Field<bool>(detail, "m_connect") && MenuScreen.Field<bool>(detail, "updated")), State());
        }

        /// <summary>
        /// A trade row in progress with no deadline (empty time) draws without one, in the old and
        /// the new trade list.
        /// </summary>
        [Fact]
        public void TradeRowWithoutDeadlineDraws()
        {
            // new TradeInfo().m_time is the empty time. The test has no asserts and passes as long
            // as update and draw throw nothing.
            TradeListBaseObject row = TradeListBaseObject.createObject(new ALVEDEX_FriendInfo() { name = "フレンド" }, 1, 1, new TradeInfo().m_time);
            row.upDate();

            row.draw();
            // The row of the new trade list gets the same empty time.
            NEWTradeListBaseObject.createObject(new ALVEDEX_FriendInfo() { name = "フレンド" }, 1, 1, new TradeInfo().m_time).draw();
        }

        [Fact]
        public void RaidBossStartSendsRaidBossStartAndOpensTheRaidBattle()
        {
            stage_info_base_param stage = new stage_info_base_param() { id = "99001", name = "レイドボス", en = 10, location = 2, level = 20, end_time = "013000" };

            // The raid details load the boss detail first, and the start path is then the same as
            // a quest's.
            m_screen.Open(new RaidBossDetailsScene(MenuScene.m_instance, stage, new stage_save_data(), "77", false, false));
            Assert.True(m_screen.RunUntil(() => m_screen.m_server.Requests.Contains("get_raid_boss_detail")), State());

            Assert.True(StartWithoutHelper(), State());
            Assert.Contains("raid_boss_start", m_screen.m_server.Requests);
        }

        [Fact]
        public void BattleResultReportsTheQuestEnd()
        {
            ResultScene2.NextParam param = new ResultScene2.NextParam();
            param.m_win = 1;
            param.m_info = new stage_info_base_param() { id = "01001", name = "テスト", en = 5, location = 1 };

            // The result screen sends quest_end by itself on opening.
            m_screen.Open(new ResultScene2(MenuScene.m_instance, param));

            Assert.True(m_screen.RunUntil(() => m_screen.m_server.Requests.Contains("quest_end")), State());
            Assert.True(Idle());
            Assert.Null(MenuScene.m_instance.m_cautionObject);
            // The result screen stays on top with no caution once quest_end has been answered.
            Assert.IsType<ResultScene2>(MenuScene.m_instance.getTopScene());
        }

        [Fact]
        public void ColiseumOpensItsTopAndThenTheOpponentSearch()
        {
            // This tutorial state opens the coliseum top directly, and Dispose puts it back to 0.
            LocalSaveData.m_tutorialGcoroEnd = 2;

            m_screen.Open(new ColiseumScene(MenuScene.m_instance, true, false));
            Assert.True(m_screen.RunUntil(() => m_screen.Find<NewColiseumMain>() != null), State());
            Assert.True(Idle());
            // The 60 frames let the top finish showing before the tap at (360, 336), which opens
            // the opponent search.
            EngineHost.RunFrames(60);
            m_screen.Tap(360, 336);

            Assert.True(m_screen.RunUntil(() => m_screen.Find<ColiseumOpponent>() != null), State());
            Assert.True(m_screen.RunUntil(() => m_screen.m_server.Requests.Contains("search_matchup_user")), State());
        }
    }
}
