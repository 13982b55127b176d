/*
 * Each test builds a battle scene from a parameter object and lets BattleTestData.Run step frames
 * until the menu's top scene is the result screen, then checks the result code. For the quest
 * battle, a subclass catches the result data at the moment the battle moves on. For the coliseum
 * battle, the result screen's own parameter is read by field name. The constructor and Dispose run
 * around every test, because xUnit makes a new instance for each one, and they set up and tear
 * down the shared static game state.
 */
using System;
using System.Collections.Generic;
using Game.Tests.MenuLists;
using Xunit;
using static PrilaLio.GameConnectProt;

namespace Game.Tests.Battle
{
    /// <summary>
    /// A V2 quest battle run in the V2 frame loop from one ally against one enemy until it hands
    /// its result to the result screen: a win (1) when the ally is the stronger, a loss (3, no
    /// continue left) otherwise. A coliseum battle likewise hands its result to the coliseum
    /// result screen.
    /// </summary>
    public class BattleRunV2Tests : IDisposable
    {
        /// <summary>The battle as the quest flow makes it; records the result it hands over.</summary>
        private class WatchedBattle : BattleScene
        {
            /// <summary>
            /// This stays null until nextScene runs, so a battle that never ends leaves it null and
            /// the NotNull checks then fail.
            /// </summary>
            public ResultScene2.NextParam m_handedOver;

            public WatchedBattle(MenuScene manager, NextParam param) : base(manager, param) { }

            public override void nextScene()
            {
                // The result is taken before base.nextScene, while the battle scene is still the
                // one handing over.
                m_handedOver = createResultData();
                base.nextScene();
            }
        }

        public BattleRunV2Tests()
        {
            BattleTestData.Setup();
        }

        public void Dispose()
        {
            BattleTestData.Teardown();
            // This also clears the user units and force that the coliseum test writes into
            // GlobalDatas.
            MenuListsData.Reset();
        }

        private static ResultScene2.NextParam run(long allyUnit, long enemyUnit)
        {
            BattleScene.NextParam param = new BattleScene.NextParam();
            param.type = BattleScene.NextParam.BATTLE_STAGE_TYPE.Normal_Stage;
            param.m_stage = BattleTestData.stage(0);
            param.m_friend = new FriendData_Quest();
            // Each inner list is one side's placements: the first holds the ally in camp "30" and
            // the second the enemy in camp "10".
            param.m_battleInfo.Add(new List<battle_base_param> { TutorialBattleScene.createPlacement("30", "1", allyUnit, 12, 20) });
            param.m_battleInfo.Add(new List<battle_base_param> { TutorialBattleScene.createPlacement("10", "1", enemyUnit, 12, 18) });

            WatchedBattle battle = new WatchedBattle(MenuScene.m_instance, param);
            // If Run returns without the result screen on top, the IsType check below fails the
            // test.
            BattleTestData.Run(battle, () => MenuScene.m_instance.getTopScene() is ResultScene2);
            Assert.IsType<ResultScene2>(MenuScene.m_instance.getTopScene());
            return battle.m_handedOver;
        }

        [Fact]
        public void StrongerAllyWinsAndHandsAWinOver()
        {
            ResultScene2.NextParam result = run(BattleTestData.STRONG_UNIT, BattleTestData.WEAK_UNIT);

            Assert.NotNull(result);
            Assert.Equal(1, result.m_win);
        }

        [Fact]
        public void WeakerAllyLosesAndHandsALossOver()
        {
            ResultScene2.NextParam result = run(BattleTestData.WEAK_UNIT, BattleTestData.STRONG_UNIT);

            Assert.NotNull(result);
            Assert.Equal(3, result.m_win);
        }

        [Fact]
        public void WonColiseumBattleIsHandedOverAsAWin()
        {
            MenuListsData.Reset();
            // The strong unit is given number "1" and put in slot 0 of force 0, and offset 0
            // selects that force for the battle.
            GlobalDatas.m_userdata.m_units.Add(UnitData.createObject((int)BattleTestData.STRONG_UNIT, 12, 0, "1"));
            GlobalDatas.m_userdata.m_force[0][0].UnitNumber = "1";
            LocalSaveData.m_selectForceOffset = 0;
            ColiseumOpponent.OpponentUserInfo opponent = new ColiseumOpponent.OpponentUserInfo();
            // The opponent arrays have six slots, and only the first holds a unit (the weak one,
            // at level 1), while zeros leave the other slots empty.
            opponent.unit_appli_item_ids = new long[] { BattleTestData.WEAK_UNIT, 0, 0, 0, 0, 0 };
            opponent.unit_levels = new byte[] { 1, 0, 0, 0, 0, 0 };
            opponent.character_appli_item_ids = new long[6];
            opponent.character_levels = new byte[6];
            opponent.option_part_appli_item_ids = new int[6];

            BattleTestData.Run(new BattleColiseumScene(MenuScene.m_instance, opponent), () => MenuScene.m_instance.getTopScene() is ColiseumResultScene);

            Assert.IsType<ColiseumResultScene>(MenuScene.m_instance.getTopScene());
            // The coliseum result screen keeps its parameter in a field named "param", which is
            // read here by name, and any nonzero m_win passes.
            Assert.NotEqual(0, MenuScreen.Field<NewColiseumResult.NextParam>(MenuScene.m_instance.getTopScene(), "param").m_win);
        }
    }
}
