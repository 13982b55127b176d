using System;
using System.Collections.Generic;
using Game.Tests.Battle;
using Xunit;
using static PrilaLio.GameConnectProt;

namespace Game.Tests.Routes
{
    /// <summary>
    /// The raid battle, run in the V2 frame loop as the raid details open it.
    /// </summary>
    public class RaidBattleTests : IDisposable
    {
        /// <summary>The raid battle as the raid details make it; keeps the raid result it hands over.</summary>
        private class WatchedRaid : BattleScene
        {
            public ResultScene2.NextParam m_handedOver;

            public WatchedRaid(MenuScene manager, NextParam param) : base(manager, param) { }

            public override void nextScene()
            {
                m_handedOver = createRaidBossResultData();
                base.nextScene();
            }
        }

        public RaidBattleTests()
        {
            BattleTestData.Setup();
        }

        public void Dispose()
        {
            GlobalDatas.m_userdata = new UserData();
            BattleTestData.Teardown();
        }

        [Fact]
        public void TheRaidBossTakesTheDamageThatTheRaidResultReports()
        {
            // the force's ids, as load_save_data gives them
            GlobalDatas.m_userdata.m_force_item_id.AddRange(new[] { "F1", "F2", "F3" });
            GlobalDatas.m_userdata.m_force_id.AddRange(new byte[] { 0, 1, 2 });
            BattleScene.NextParam param = new BattleScene.NextParam();
            param.type = BattleScene.NextParam.BATTLE_STAGE_TYPE.Raid_Boss;
            param.m_battleIndex = 1;
            param.m_stage = BattleTestData.stage(0);
            param.m_friend = new FriendData_Quest();
            param.m_battleInfo.Add(new List<battle_base_param> { TutorialBattleScene.createPlacement("30", "1", BattleTestData.STRONG_UNIT, 12, 20) });
            battle_base_param boss = TutorialBattleScene.createPlacement("10", "11", BattleTestData.WEAK_UNIT, 12, 18);
            boss.raid_boss_flag = 1;
            param.m_battleInfo.Add(new List<battle_base_param> { boss });
            // the start reply's HP and stats of the boss (raid_boss_start: hp, parameter_master)
            param.m_raidbossInfo.Add(new QuestInfoObject.baseInfo { m_level = 1, m_hp_now = 20000, m_hp_max = 20000, m_state = new OverwriteState { m_hp = 20000, m_power = 60, m_defense = 40, m_response = 20 } });

            WatchedRaid battle = new WatchedRaid(MenuScene.m_instance, param);
            BattleTestData.Run(battle, () => battle.m_handedOver != null);

            Assert.NotNull(battle.m_handedOver);
            Assert.Equal(1, battle.m_handedOver.m_requestRaidBoss.raid_boss_num);
            Assert.True(long.Parse(battle.m_handedOver.m_requestRaidBoss.damage[0]) > 0);
        }
    }
}
