using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Game.Tests.MenuLists;
using UnityEngine;
using Xunit;

namespace Game.Tests.MenuCore
{
    /// <summary>
    /// The V2 screens' requests to the server: the day's login bonus on the main menu, the invitation
    /// code after registration, the title's terminal id and auto-login, the development tab's
    /// sources, the force editor's save.
    /// </summary>
    public class MenuRequestTests : IDisposable
    {
        /// <summary>
        /// Folder of answer files beside the test assembly; only the development test points the
        /// server at it.
        /// </summary>
        private static readonly string Answers = Path.Combine(AppContext.BaseDirectory, "answers");
        private readonly MenuScreen m_screen;

        public MenuRequestTests()
        {
            MenuListsData.Reset();
            // Clears the login bonus's static state so a bonus from an earlier test is not shown
            // again.
            LoginBonusObject.connect_time = default(DateTime);
            LoginBonusObject.LoginBounsObject2.bonus = null;
            m_screen = new MenuScreen();
        }

        public void Dispose()
        {
            m_screen.Dispose();
            // Cleared after the test too, so a bonus left by this test does not reach the next
            // class.
            LoginBonusObject.connect_time = default(DateTime);
            LoginBonusObject.LoginBounsObject2.bonus = null;
            MenuListsData.Reset();
        }

        /// <summary>Whether the request was sent; its answer (and what follows) has come back.</summary>
        private bool Requested(string protocol)
        {
            // The result is kept before Settle so the caller can assert that the request was sent,
            // while Settle lets the answer's follow-up finish first.
            bool sent = m_screen.RunUntil(() => m_screen.m_server.Requests.Contains(protocol));
            m_screen.Settle();
            return sent;
        }

        [Fact]
        public void MainMenuShowsTheDaysLoginBonusBeforeTheMenuWindow()
        {
            // the sample's bonus alone (the user's data it reloads stays empty)
            m_screen.AnswerWithSamples("login_bonus");
            m_screen.Open(new MainWindow(MenuScene.m_instance));
            string[] requests = m_screen.m_server.Requests;
            // Only the last three requests are checked, in order; for five requests, Skip(2)
            // leaves the last three.
            Assert.Equal(new[] { "ticket", "login_bonus", "load_save_data" }, requests.Skip(requests.Length - 3));
            // The menu is not yet usable while the bonus is on screen.
            Assert.False(MenuScene.m_instance.on_menu);

            // OK, then two taps close it
            EngineHost.RunFrames(120);
            // OK on the bonus window, then two more taps to close what follows.
            m_screen.Tap(500, 460);
            EngineHost.RunFrames(200);
            m_screen.Tap(360, 240);
            EngineHost.RunFrames(200);
            m_screen.Tap(360, 240);
            Assert.True(m_screen.RunUntil(() => MenuScene.m_instance.on_menu));
            Assert.Null(LoginBonusObject.LoginBounsObject2.bonus);
        }

        [Fact]
        public void RegistrationGoesThroughTheInvitationCodeToTheNotices()
        {
            // Arguments are the account id, name, password and security key, as registration would
            // hand them over.
            m_screen.Open(new EntrySuccess(MenuScene.m_instance, 12345, "Amuro", "pass1234", "seed1234"));
            m_screen.Tap(670, 420);
            EngineHost.RunFrames(10);
            m_screen.Tap(228, 369);
            Assert.True(m_screen.RunUntil(() => MenuScene.m_instance.getTopScene() is UserInvitation));
            m_screen.Settle();

            // skip: no invitation id
            m_screen.Tap(670, 50);
            Assert.True(m_screen.RunUntil(() => MenuScene.m_instance.getTopScene() is InformationScene));
            // The invitation code request goes out even when the invitation is skipped.
            Assert.True(Requested("invitation_code"));
        }

        /// <summary>
        /// An invitation id the server refuses (error 3300) shows a notice; once it is closed the
        /// screen takes the player's steps again.
        /// </summary>
        [Fact]
        public void ARefusedInvitationIdLeavesTheScreenToGoOn()
        {
            UserInvitation invitation = new UserInvitation(MenuScene.m_instance);
            m_screen.Open(invitation);
            // The private request builder is called directly, so the refusal is fed in through its
            // error callback with code 3300 and no server answer is needed.
            NetworkThreadObject request = (NetworkThreadObject)typeof(UserInvitation).GetMethod("createInvitationThread", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(invitation, new object[] { false });
            request.m_isSkip = true;
            request.m_error(NetworkThreadObject.ErrorType.ElseError, string.Empty, 3300, string.Empty, request);
            EngineHost.RunFrames(30);
            // Closes the notice so the skip tap below reaches the screen.
            m_screen.Tap(360, 240);
            EngineHost.RunFrames(30);

            // skip
            m_screen.Tap(670, 50);
            Assert.True(m_screen.RunUntil(() => MenuScene.m_instance.getTopScene() is InformationScene));
        }

        [Fact]
        public void TitleSendsTheTerminalIdAndLogsInWithTheKeychainsAccount()
        {
            // The keychain's account is set before the title opens, since the title reads it for
            // the login.
            iOSKeychainPlugin.setKeychainItem("ggene.user.id", "12345");
            iOSKeychainPlugin.setKeychainItem("ggene.user.password", "pass1234");
            GameTitle title = new GameTitle(MenuScene.m_instance);
            m_screen.Open(title);

            // the terminal knows no user (user_id 0): the keychain's account logs in
            Assert.True(Requested("user_login"));
            Assert.Equal("12345", LocalSaveData.user_account);
            // createTermEntry is called by reflection, and its m_setup delegate builds the
            // term_id_check query so the sent terminal id can be compared.
            object check = typeof(GameTitle).GetMethod("createTermEntry", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(title, new object[] { false });
            PrilaLio.GameConnectProt.term_id_check_Q q = (PrilaLio.GameConnectProt.term_id_check_Q)MenuScreen.Field<NetworkThreadObject.connectSetup>(check, "m_setup")();
            Assert.NotEmpty(q.term_id);
            Assert.Equal(DeviceMemory.getIDFV(), q.term_id);
        }

        [Fact]
        public void LoginWarnsOfAnIdTooLongForTheRequest()
        {
            m_screen.Open(new UserLogin(MenuScene.m_instance));
            EngineHost.RunFrames(60);
            // id (eleven digits), password and security key, as host/login.txt types them
            string[] texts = { "12345678901", "pass1234", "seed1234" };
            // Y positions of the id, password and key fields, paired by index with texts; the
            // keyboard text is set before each field is tapped.
            float[] fields = { 151, 224, 334 };
            for (int i = 0; i < texts.Length; i++)
            {
                EngineHost.SetKeyboardText(texts[i]);
                m_screen.Tap(350, fields[i]);
                EngineHost.RunFrames(10);
            }
            // The login button; the caution must appear and no user_login request may go out.
            m_screen.Tap(360, 398);

            Assert.True(m_screen.RunUntil(() => m_screen.Find<CautionObjectOk>() != null));
            IResFontSystem.IResStringData[] text = MenuScreen.Field<IResFontSystem.IResStringData[]>(m_screen.Find<CautionObjectOk>(), "m_text");
            Assert.Equal("IDは数字のみで入力してください。", text[0].str);
            Assert.DoesNotContain("user_login", m_screen.m_server.Requests);
        }

        [Fact]
        public void DevelopmentTabListsTheSourcesOfTheDevelopMasterAndDevelopsOne()
        {
            // the sample's develop master: 30000200 develops into 30000100 from Lv 10
            m_screen.m_server.AnswersFolder = Answers;
            MenuListsData.Info(30000100);
            // Two candidate sources: 30000300 at level 8 and 30000200 at level 12; only the latter
            // is at least level 10, so server id 22 is expected.
            MenuListsData.Unit(30000300, 8, "21");
            MenuListsData.Unit(30000200, 12, "22");
            GlobalDatas.m_userdata.m_capital = 5000;

            m_screen.Open(new DevelopMainWindow(false, false));
            m_screen.Tap(227, 33);
            DevelopmentObject development = m_screen.Find<DevelopTopWindow>().developmentobj;
            m_screen.Tap(110, 140);
            EngineHost.RunFrames(30);
            // the one source listed, and decide in its detail
            m_screen.Tap(67, 137);
            EngineHost.RunFrames(30);
            m_screen.Tap(535, 395);
            Assert.True(m_screen.RunUntil(() => development.selectedMS != null));
            Assert.Equal("22", development.selectedMS.getSeverItemID());

            m_screen.Tap(525, 140);
            // With a source chosen, the tap moves the development to READY before confirming.
            Assert.Equal(DevelopmentObject.STEP.READY, development.m_step);
            m_screen.RunAndConfirm();
            Assert.True(Requested("develop_unit"));
        }

        [Fact]
        public void ForceEditorSavesAChangedForce()
        {
            MenuListsData.Unit(30000101, 1, "11");
            MenuListsData.Ship(20000101, "10", 30, 2);
            // Puts the ship in the ship slot so the force has a carrier.
            GlobalDatas.m_userdata.m_force[0][ForceInfo.SHIP_INDEX].UnitNumber = "10";
            m_screen.Open(new ForceBrigade(MenuScene.m_instance, false, 0, false, 0, true));
            EngineHost.RunFrames(60);
            // the first slot's list; the unit after the box that empties the slot
            m_screen.Tap(70, 100);
            EngineHost.RunFrames(30);
            m_screen.Tap(148, 137);
            EngineHost.RunFrames(60);
            // Slot 0 now holds unit 11, which makes the force changed and worth saving.
            Assert.Equal("11", GlobalDatas.m_userdata.m_force[0][0].UnitNumber);

            m_screen.Tap(560, 385);
            Assert.True(Requested("save_force"));
            // After the save, the top scene is either empty or no longer the force editor.
            Assert.True(m_screen.RunUntil(() => MenuScene.m_instance.getTopScene() == null || !(MenuScene.m_instance.getTopScene() is ForceBrigade)));
        }
    }
}
