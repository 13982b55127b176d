using System;
using Game.Tests.MenuLists;
using UnityEngine;
using Xunit;

namespace Game.Tests.MenuModes
{
    /// <summary>
    /// The V2 rules that the menu's screens rest on: the way back from a screen that pops itself,
    /// the force checks and the terms panel (growth by the exp table is asserted in
    /// DevelopScreenTests' strengthening).
    /// </summary>
    public class V2RulesTests : IDisposable
    {
        private readonly MenuScreen m_screen;
        private readonly short m_disposalNum = LocalSaveData.m_present_box_disposal_num;

        public V2RulesTests()
        {
            MenuListsData.Reset();
            m_screen = new MenuScreen();
        }

        public void Dispose()
        {
            m_screen.Dispose();
            MenuListsData.Reset();
            DataBaseChara.m_charaInfoList.Clear();
            // the presents box takes the sale limit from the user's info
            LocalSaveData.m_present_box_disposal_num = m_disposalNum;
        }

        /// <summary>
        /// The corner menu's box opens the presents alone (clearAddScene); when it closes, the
        /// main menu comes back and its corner menu opens again.
        /// </summary>
        [Fact]
        public void PresentsBoxClosesBackToTheMainMenu()
        {
            // the box asks the server's time first
            m_screen.AnswerWithSamples("get_time");
            m_screen.Open(new MainWindow(MenuScene.m_instance));
            EngineHost.RunFrames(120);
            m_screen.Tap(675, 45);
            EngineHost.RunFrames(60);
            m_screen.Tap(195, 261);
            Assert.True(m_screen.RunUntil(() => MenuScene.m_instance.getTopScene() is PresentsListScene));
            m_screen.Settle();
            EngineHost.RunFrames(120);

            EngineHost.BackKey();

            Assert.True(m_screen.RunUntil(() => MenuScene.m_instance.getTopScene() is MainWindow));
            m_screen.Settle();
            EngineHost.RunFrames(60);
            m_screen.Tap(675, 45);
            Assert.True(m_screen.RunUntil(() => MenuScene.m_instance.g_menu.isgm_mainMenu_ON));
        }

        /// <summary>
        /// The corner menu's terms row (at the bottom of its rows) opens the terms panel; the back
        /// key closes it.
        /// </summary>
        [Fact]
        public void BackKeyClosesTheTermsPanel()
        {
            m_screen.Open(new MainWindow(MenuScene.m_instance));
            EngineHost.RunFrames(120);
            m_screen.Tap(675, 45);
            EngineHost.RunFrames(90);
            for (int i = 0; i < 3; i++)
            {
                EngineHost.Drag(120, IResSceneManager.WINDOW_HEIGHT - 330, 120, IResSceneManager.WINDOW_HEIGHT - 230, 13);
                EngineHost.RunFrames(60);
            }
            m_screen.Tap(195, 315);
            object menu = MenuScreen.Field<GMenu_MainMenu>(MenuScene.m_instance.g_menu, "gm_mainMenu");
            Assert.NotNull(MenuScreen.Field<ALVEDEXCondition.ALVEDEXConditionAgeDraw>(menu, "m_cond"));

            EngineHost.BackKey();
            EngineHost.RunFrames(5);

            Assert.Null(MenuScreen.Field<ALVEDEXCondition.ALVEDEXConditionAgeDraw>(menu, "m_cond"));
        }

        /// <summary>
        /// Deciding a force with a pilot but no unit shows the checker's message and saves nothing.
        /// </summary>
        [Fact]
        public void ForceWithAPilotButNoUnitIsNotSaved()
        {
            MenuListsData.Ship(20000101, "10", 30, 2);
            MenuListsData.Unit(30000101, 1, "1");
            DataBaseChara.m_charaInfoList.Add(new DataBaseChara.CharaInfo { ID = 40000100, Cost = 1 });
            GlobalDatas.m_userdata.m_chars.Add(CharData.createObject(40000100, 1, 0, "31"));
            GlobalDatas.m_userdata.m_force[0][ForceInfo.SHIP_INDEX].UnitNumber = "10";
            GlobalDatas.m_userdata.m_force[0][0].UnitNumber = "1";

            m_screen.Open(new DevelopMainWindow(false, false));
            m_screen.Tap(712, 415);
            ForceEidt editor = m_screen.Find<ForceEidt>();
            Assert.True(m_screen.RunUntil(() => editor._isInOutAnimetionEnd()));
            // the pilot of the second slot, from the list (its first tile takes the pilot off)
            m_screen.Tap(460, 100);
            EngineHost.RunFrames(60);
            m_screen.Tap(170, 137);
            Assert.True(m_screen.RunUntil(() => GlobalDatas.m_userdata.m_force[0][1].CharNumber == "31" && editor._isInOutAnimetionEnd()));
            m_screen.Tap(640, 425);

            CautionObjectOk caution = m_screen.Find<CautionObjectOk>();
            Assert.NotNull(caution);
            Assert.Equal(ForceBrigade.ErrorChecker.getNoMSErrorString(), MenuScreen.Field<IResFontSystem.IResStringData[]>(caution, "m_text")[0].str);
            Assert.DoesNotContain("save_force", m_screen.m_server.Requests);
            Assert.Same(editor, m_screen.Find<ForceEidt>());
        }
    }
}
