using System;
using System.IO;
using System.Linq;
using Game.Tests.MenuLists;
using UnityEngine;
using Xunit;
using static PrilaLio.GameConnectProt;

namespace Game.Tests.Routes
{
    /// <summary>
    /// V2 screens and the ways between them: the coliseum battle from an opponent's force, the raid
    /// result, the tutorial battle and development, the routes to an event quest and to a raid
    /// boss, the quest list entered again, a refused auto sortie order, the event screen after an
    /// event quest, a result's refused friend request and the unit rules, against the server
    /// stand-in on the sample answers.
    /// </summary>
    public class ScreenRouteTests : IDisposable
    {
        private readonly MenuScreen m_screen;

        public ScreenRouteTests()
        {
            MenuListsData.Reset();
            m_screen = new MenuScreen();
            m_screen.m_server.AnswersFolder = Path.Combine(AppContext.BaseDirectory, "answers");
        }

        public void Dispose()
        {
            m_screen.Dispose();
            LocalSaveData.m_tutorialGcoroEnd = 0;
            LocalSaveData.Gcoliseum_Notice = 1;
            GMenu_MainMenu.eventInfo = null;
            LocalSaveData.master_version = "000000";
            DataBaseManager.reset();
            LoginBonusObject.connect_time = default(DateTime);
            // the details left open: the next ones build their window again
            QuestDetailsScene.one_create = true;
            typeof(AutoSortieManager).GetField("m_autoSortieDatas", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .SetValue(AutoSortieManager.GetInstance(), new raid_boss_sortie_data[0]);
            MenuListsData.Reset();
        }

        [Fact]
        public void TheOpponentsForceViewerStartsTheColiseumBattle()
        {
            // the coliseum's own requests answer as the sample does, the player's data stays this
            // test's: a ticket and a force within its ship's capacity
            string folder = m_screen.AnswerWithSamples("search_matchup_user", "get_matchup_force", "get_g_alert");
            File.WriteAllText(Path.Combine(folder, "load_save_data.json"),
                "{\"save_data\": [{\"player_data\": [{\"player_id\": 12345, \"colosseum_ticket\": 3}], \"ship_num\": 1," +
                " \"battle_ship_save_array\": [{\"user_item_id\": \"2001\", \"battle_ship_id\": 20000100, \"battle_ship_level\": 1}]," +
                " \"force_data\": [{\"ship_user_item_id\": \"2001\", \"force_id\": \"F1\"}, {\"force_index\": 1}, {\"force_index\": 2}]}]}");
            MenuListsData.Ship(20000100, "2001", 40, 6);
            DataBaseWarShip.searchIDInfo(20000100).Rarity = 1;
            LocalSaveData.m_tutorialGcoroEnd = 2;
            // no notice of the challenges on entry
            LocalSaveData.Gcoliseum_Notice = 0;
            m_screen.Open(new ColiseumScene(MenuScene.m_instance, true, false));
            Assert.True(m_screen.RunUntil(() => m_screen.Find<NewColiseumMain>() != null));
            EngineHost.RunFrames(60);
            m_screen.Tap(360, 336);
            Assert.True(m_screen.RunUntil(() => m_screen.Find<ColiseumOpponent>() != null));
            EngineHost.RunFrames(60);
            // the first opponent's row, then its force in the confirmation
            m_screen.Tap(300, 160);
            Assert.True(m_screen.RunUntil(() => m_screen.Find<ColiseumConform>() != null));
            EngineHost.RunFrames(60);
            m_screen.Tap(660, 395);
            Assert.True(m_screen.RunUntil(() => m_screen.Find<ForceViewer>() != null));
            EngineHost.RunFrames(60);
            m_screen.Tap(440, 410);

            Assert.True(m_screen.RunUntil(() => MenuScene.m_instance.getTopScene() is BattleColiseumScene), string.Join(",", m_screen.m_server.Requests));
            Assert.Contains("matchup_start", m_screen.m_server.Requests);
        }

        [Fact]
        public void TheRaidResultReadsItsListsByTheirCounts()
        {
            ResultScene2.NextParam param = new ResultScene2.NextParam();
            param.m_win = 1;
            param.m_info = new stage_info_base_param() { id = "99001", name = "レイドボス", location = 2 };
            RaidBossResultScene2 result = new RaidBossResultScene2(MenuScene.m_instance, param);

            m_screen.Open(result);

            Assert.True(m_screen.RunUntil(() => MenuScreen.Field<raid_boss_end_R>(result, "m_raid_boss_end_info") != null));
            raid_boss_end_R end = MenuScreen.Field<raid_boss_end_R>(result, "m_raid_boss_end_info");
            // the sample: 2 MVPs and 2 others, 4 units broken by the discoverer, one reward a slot
            Assert.Equal(2, end.mvp_name.Length);
            Assert.Equal("フレンドA", end.participation_name[1]);
            Assert.Equal(30000300L, end.discoverer_cord[0].card_id);
            Assert.Equal(13, end.update_unit_array[0].unit_level);
            Assert.Equal(3000, end.capital);
        }

        [Fact]
        public void TheTutorialBattlePlacesTheForceAndTheEnemies()
        {
            MenuListsData.Unit(30000125, 1, "1101");
            GlobalDatas.m_userdata.m_force[0][0].UnitNumber = "1101";
            // the skill master holds entry 0 (no skill)
            CharacterSkill none = new CharacterSkill();
            CharacterSkill.m_skillList.Add(none);
            try
            {
                TutorialBattleScene battle = new TutorialBattleScene(MenuScene.m_instance);

                m_screen.Open(battle);
                EngineHost.RunFrames(10);

                UnitManager units = MenuScreen.Field<UnitManager>(battle, "m_unitManager");
                Assert.Single(units.m_playerUnits);
                Assert.Equal(3, units.m_enemyUnits.Count);
            }
            finally
            {
                CharacterSkill.m_skillList.Remove(none);
            }
        }

        [Fact]
        public void TheDevelopmentTutorialOffersItsUnitsTargetFromTheUnitMasters()
        {
            // the unit masters as the master data load takes them from the sample answers, under
            // the tutorial's development screen
            LocalSaveData.master_version = "000001";
            DataBaseManager.reset();
            MenuScene.m_instance.connectStart(NetworkThread.createloadMasterUnitThread(MenuScene.m_instance, false));
            m_screen.Open(new DevelopMainWindow(true));
            NewTutorialDevelopmentObject development = NewTutorialDevelopmentObject.CreateObj();
            // the source that the tutorial's list gives back
            development.selectedMS = MSObject.createObjectNoSave(30016601, 10, 0, GameParameter.UNIT_TYPE.NORMAL_UNIT, 0);

            development.set_developer();

            // the first target at level 10, the second (level 25) not reached yet
            Assert.Equal(30016603L, development.m_se_dev_objs[0].getID());
            Assert.Equal(0L, development.m_se_dev_objs[1].getID());
        }

        [Fact]
        public void TheCornerMenusEventsRowLeadsThroughTheRandomEventsPageToItsQuest()
        {
            // the main menu takes the day's events from get_campaign_state (the day's bonus taken)
            LoginBonusObject.connect_time = DateTime.Now;
            m_screen.Open(new MainWindow(MenuScene.m_instance, false, false));
            EngineHost.RunFrames(120);
            m_screen.Tap(675, 45);
            EngineHost.RunFrames(60);
            EngineHost.Drag(400, IResSceneManager.WINDOW_HEIGHT - 330, 400, IResSceneManager.WINDOW_HEIGHT - 230, 13);
            EngineHost.RunFrames(60);
            // the events row
            m_screen.Tap(358, 260);
            Assert.True(m_screen.RunUntil(() => MenuScene.m_instance.getTopScene() is WebMenu));
            m_screen.Settle();
            NativeWebView view = (NativeWebView)UnityEngine.Object.FindObjectOfType(typeof(NativeWebView));
            Assert.Contains("/event/random/", view.Url);
            Assert.EndsWith("&event_id=1", view.Url);

            // the page's quest of the event, whose start sends the event's id (its result then
            // opens the event screen)
            Assert.True(view.SendFromPage("transScene,randamQuest,event_id,1,stage_id,5001,is_friend_excavation,0,friend_id,0,gaining_excavation_num,0"));
            Assert.True(m_screen.RunUntil(() => m_screen.Find<QuestDetailsObject>() != null));
            QuestDetailsObject details = m_screen.Find<QuestDetailsObject>();
            Assert.Equal("5001", MenuScreen.Field<stage_info_base_param>(details, "m_param").id);
            Assert.Equal(1, MenuScreen.Field<short>(details, "m_eventId"));
        }

        [Fact]
        public void TheQuestListsRaidBossSeriesOpensTheBossOfItsStage()
        {
            m_screen.Open(new QuestSelectScene(MenuScene.m_instance));
            EngineHost.RunFrames(120);
            // the fourth series, 99: the raid bosses found (stage 99001, its state 2)
            m_screen.Tap(370, 35);
            EngineHost.RunFrames(120);
            m_screen.Tap(480, 115);

            Assert.True(m_screen.RunUntil(() => MenuScene.m_instance.getTopScene() is RaidBossDetailsScene));
            Assert.Contains("raid_boss_check", m_screen.m_server.Requests);
            // no boss in the check's answer: the stage's own
            Assert.Equal("RB001", MenuScreen.Field<string>(MenuScene.m_instance.getTopScene(), "m_raid_boss_id"));
        }

        [Fact]
        public void TheQuestListEnteredAgainHoldsEachEventStageOnce()
        {
            m_screen.Open(new QuestSelectScene(MenuScene.m_instance));
            Assert.Single(MenuScene.m_instance.StageData, s => s.id == "5001");
            m_screen.Open(new QuestSelectScene(MenuScene.m_instance));

            // the masters are loaded once: the second entry does not add the event stages again
            Assert.Single(MenuScene.m_instance.StageData, s => s.id == "5001");
        }

        [Fact]
        public void TheRaidBossDetailsReadTheSortieDataOfOneForceAndSixOptionParts()
        {
            m_screen.Open(new RaidBossDetailsScene(MenuScene.m_instance, "99001", "RB001", false, true));
            Assert.Contains("get_raid_boss_sortie_data", m_screen.m_server.Requests);

            // the sample: three battles to skip, the force of its one slot, an option part a unit
            raid_boss_sortie_data sortie = AutoSortieManager.GetInstance().GetData("99001");
            Assert.Equal(3, sortie.skip_battle_num);
            Assert.Equal("F1", Assert.Single(sortie.force_data).force_id);
            Assert.Equal(6, sortie.option_part_appli_item_ids.Length);
            Assert.Equal("10000100", sortie.option_part_appli_item_ids[0]);
            Assert.Equal("30", sortie.max_boss_level);
        }

        [Fact]
        public void AnAutoSortieOrderTheServerRefusesKeepsTheRecoveryItems()
        {
            // the server answers the order with success 0
            string folder = m_screen.AnswerWithSamples();
            File.WriteAllText(Path.Combine(folder, "raid_boss_sortie_start.json"), "{\"success\": 0}");
            GlobalDatas.m_userdata.m_items.Add(ItemData.createObject(80000102, 5));
            raid_boss_sortie_data sortie = new raid_boss_sortie_data { en_items_num = 2, end_time = "000100", boss_level = "20", max_boss_level = "30", stage_id = "99001" };
            bool? ordered = null;
            AutoSortieCheck check = new AutoSortieCheck(sortie, "RB001", MenuScene.m_instance);
            check.setEndCallback(isOrder => ordered = isOrder);
            m_screen.Open(new MenuScene.MenuSubScene());
            MenuScene.m_instance.addGGeneObject(check);
            m_screen.Settle();
            Assert.True(m_screen.RunUntil(() => check._isInOutAnimetionEnd()));

            // its order button
            m_screen.Tap(585, 373);
            Assert.True(m_screen.RunUntil(() => m_screen.m_server.Requests.Contains("raid_boss_sortie_start")));
            m_screen.Settle();
            EngineHost.RunFrames(60);

            Assert.Equal(5, GlobalDatas.m_userdata.searchItemIDItemSaveData(80000102).m_num);
            Assert.Null(ordered);
        }

        [Fact]
        public void AProgressiveEventQuestsResultOpensTheEventScreen()
        {
            Host.Scenes.Register();
            // the events of the day, as the main menu takes them from get_campaign_state
            GMenu_MainMenu.eventInfo = new GameEventObject(new get_campaign_state_R());
            ResultScene2.NextParam param = new ResultScene2.NextParam();
            param.m_win = 1;
            param.m_info = new stage_info_base_param() { id = "88001", name = "国家事業", location = 1 };
            m_screen.Open(new ResultScene2(MenuScene.m_instance, param));
            Assert.True(m_screen.RunUntil(() => m_screen.m_server.Requests.Contains("quest_end")));
            m_screen.Settle();
            // taps pass the result's stages (points, rewards) up to its buttons
            for (int i = 0; i < 6; i++)
            {
                EngineHost.RunFrames(60);
                m_screen.Tap(360, 240);
            }
            EngineHost.RunFrames(120);

            // "next quest"
            m_screen.Tap(428, 425);

            Assert.True(m_screen.RunUntil(() => MenuScene.m_instance.getTopScene() is ProgressiveManagerScene));
            Assert.True(m_screen.RunUntil(() => UnityEngine.Object.FindObjectOfType(typeof(ProgressiveEventScene)) != null, 2000));
        }

        [Fact]
        public void AResultsRefusedFriendRequestLeavesTheResultTakingInput()
        {
            // the sample answers, but the server refuses the friend request
            string folder = m_screen.AnswerWithSamples(Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "answers"), "*.json")
                .Select(f => Path.GetFileNameWithoutExtension(f)).ToArray());
            File.WriteAllText(Path.Combine(folder, "friend_application.json"), "{\"success\": 0}");
            ResultScene2.NextParam param = new ResultScene2.NextParam();
            param.m_win = 1;
            param.m_info = new stage_info_base_param() { id = "01001", name = "ステージ", location = 1 };
            // a guest helper, offered as a friend once the result is shown
            param.m_friend.Add(new ResultObject2.ResultObjectFriend(new FriendData_Quest() { m_friend_id = 777, m_friend_name = "ゲスト", m_guest = 1 }));
            ResultScene2 result = new ResultScene2(MenuScene.m_instance, param);
            m_screen.Open(result);
            Assert.True(m_screen.RunUntil(() => m_screen.m_server.Requests.Contains("quest_end")));
            m_screen.Settle();
            for (int i = 0; i < 6 && m_screen.Find<CautionObjectOk2>() == null; i++)
            {
                EngineHost.RunFrames(60);
                m_screen.Tap(360, 240);
            }
            Assert.True(m_screen.RunUntil(() => m_screen.Find<CautionObjectOk2>() != null));
            EngineHost.RunFrames(60);

            // yes
            m_screen.Tap(365, 323);

            Assert.True(m_screen.RunUntil(() => m_screen.m_server.Requests.Contains("friend_application")));
            m_screen.Settle();
            Assert.False(MenuScreen.Field<bool>(result, "m_friend_request_connect"));
            Assert.False(MenuScreen.Field<bool>(result, "m_caution_obj_flag"));
        }

        [Fact]
        public void AUnitsWeaponPowerGrowsWithItsLevelAndItSellsForItsMasterPrice()
        {
            DataBaseUnit.UnitInfo info = MenuListsData.Info(30000100);
            info.m_weaponPower = 300;
            info.m_disposal = 500;

            MSObject unit = MenuListsData.Unit(30000100, 5, "1001");

            // 3 on each even level and 2 on each odd level above 1: levels 2 to 5 add 10
            Assert.Equal(310, unit.getWeaponPower());
            Assert.Equal(500, unit.getDisposalCapital());
        }
    }
}
