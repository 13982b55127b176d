using System;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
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
            // the masters that the answers loaded
            DataBaseManager.reset();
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

            NewStrengthenList strengthen = m_screen.PickStrengtheningBase();

            Assert.True(m_screen.RunUntil(() => strengthen.m_step == NewStrengthenList.STEP.OBJECTSELECT));
            Assert.Null(m_screen.Find<DetaileTest3_ID>());
        }

        /// <summary>
        /// "Next quest" on a result screen: GameStateCheck's login check waits in its setup for a
        /// callback of the main thread; the frames go on and the quest list's screen follows.
        /// </summary>
        [Fact]
        public async Task LoginCheckOfNextQuestLetsTheFramesRun()
        {
            MenuScene.MenuSubScene next = new MenuScene.MenuSubScene();
            m_screen.m_server.AnswersFolder = Path.Combine(AppContext.BaseDirectory, "answers");
            Task run = Task.Run(() =>
            {
                m_screen.Open(new GameStateCheck(MenuScene.m_instance, false, true, false, () => new MenuScene.MenuSubScene[] { next }));
                m_screen.RunUntil(() => MenuScene.m_instance.getTopScene() == next);
            });

            Assert.Same(run, await Task.WhenAny(run, Task.Delay(30000)));
            Assert.Same(next, MenuScene.m_instance.getTopScene());
            Assert.Contains("user_login_check", m_screen.m_server.Requests);
        }

        /// <summary>
        /// Buying GP: the age check answers "no" (nothing is bought) and "yes" (the store is
        /// asked, answers unpaid, and no GP are sent for).
        /// </summary>
        [Fact]
        public void AgeCheckTakesTheAnswerAndTheStoreAnswersUnpaid()
        {
            m_screen.m_server.AnswersFolder = Path.Combine(AppContext.BaseDirectory, "answers");
            PointWindow2 shop = new PointWindow2(MenuScene.m_instance);
            m_screen.Open(shop);
            EngineHost.RunFrames(60);

            m_screen.Tap(195, 155);
            Assert.True(m_screen.RunUntil(() => m_screen.Find<ALVEDEXCondition.PaymentCheck>() != null));
            EngineHost.RunFrames(30);
            m_screen.Tap(449, 323);
            Assert.True(m_screen.RunUntil(() => m_screen.Find<ALVEDEXCondition.PaymentCheck>() == null));
            Assert.DoesNotContain("is_accounting", m_screen.m_server.Requests);

            m_screen.Tap(195, 155);
            Assert.True(m_screen.RunUntil(() => m_screen.Find<ALVEDEXCondition.PaymentCheck>() != null));
            EngineHost.RunFrames(30);
            m_screen.Tap(265, 323);
            // the store's purchase (mode 4), answered unpaid: back to the choice (mode 3)
            PropertyInfo mode = typeof(PointWindow2).GetProperty("m_mode", BindingFlags.NonPublic | BindingFlags.Instance);
            Assert.True(m_screen.RunUntil(() => (int)mode.GetValue(shop) == 4));
            Assert.True(m_screen.RunUntil(() => (int)mode.GetValue(shop) == 3));
            Assert.Contains("is_accounting", m_screen.m_server.Requests);
            Assert.DoesNotContain("money", m_screen.m_server.Requests);
        }

        [Fact]
        public void BackKeyLeavesTheList()
        {
            MenuListsData.Unit(30000101, 1, "1");
            MenuScene.MenuSubScene under = new MenuScene.MenuSubScene();
            m_screen.Open(under);
            MenuScene.m_instance.addSubScene(new ListSence(MenuScene.m_instance));
            Assert.True(m_screen.RunUntil(() => m_screen.Find<ForceListObject_overlap>() != null));
            EngineHost.RunFrames(60);

            EngineHost.BackKey();

            Assert.True(m_screen.RunUntil(() => MenuScene.m_instance.getTopScene() == under));
        }
    }
}
