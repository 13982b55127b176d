using System.Collections.Generic;
using System.Linq;
using Xunit;
using static PrilaLio.GameConnectProt;

namespace Game.Tests.MenuModes
{
    /// <summary>
    /// Rules the quest details rest on: how the battle masters of quest_start are placed, how the
    /// item slots share out kinds, and which units are slayers of a raid boss.
    /// </summary>
    public class QuestRulesTests
    {
        private static battle_base_param Master(string pos, string camp)
        {
            return new battle_base_param() { pos_id = pos, camp = camp };
        }

        [Fact]
        public void BattleMastersAreGroupedByCampInTheOrderCampsFirstAppear()
        {
            battle_base_param[] masters = { Master("a", "1"), Master("b", "11"), Master("c", "1"), Master("d", "0"), Master("e", "11") };

            List<List<battle_base_param>> groups = QuestDetailsObject.createBattleInfo(masters);

            Assert.Equal(new[] { "1", "11", "0" }, groups.Select(g => g[0].camp));
            Assert.Equal(new[] { "a", "c" }, groups[0].Select(m => m.pos_id));
            Assert.Equal(new[] { "b", "e" }, groups[1].Select(m => m.pos_id));
            Assert.Empty(QuestDetailsObject.createBattleInfo(null));
        }

        [Theory]
        [InlineData(new[] { 0, 0, 0, 0 }, 1, 8000010, new[] { 0, 8000010, 0, 0 })]
        [InlineData(new[] { 8000001, 0, 8000105, 0 }, 3, 8000020, new[] { 0, 0, 8000105, 8000020 })]
        [InlineData(new[] { 8000001, 8000110, 0, 0 }, 0, 8000101, new[] { 8000101, 0, 0, 0 })]
        public void PickingAnItemClearsTheOtherSlotsOfItsKind(int[] slots, int slot, int id, int[] expected)
        {
            QuestDetailsObject.setItem(slots, slot, id);

            Assert.Equal(expected, slots);
        }

        [Fact]
        public void RaidBossSlayersGiveTheirBonusButTheRateEntryIsNoUnit()
        {
            QuestDetailsObject.m_suicide_attack.Clear();
            QuestDetailsObject.m_suicide_point.Clear();
            boss_slayer_data[] bosses =
            {
                new boss_slayer_data() { type = 0, atk_pow = 300, appli_item_id = 0 },
                new boss_slayer_data() { type = 1, atk_pow = 500, def_pow = 200, abs_pow = 150, appli_item_id = 30000101 },
            };
            point_slayer_data[] points = { new point_slayer_data() { type = 2, magnification = 40, appli_item_id = 40000101 } };

            QuestDetailsObject.setupSlayer(bosses, points);

            Assert.Single(QuestDetailsObject.m_suicide_attack);
            QuestSuicideAttack attack = QuestDetailsObject.searchSuicideAttack(30000101L);
            Assert.Equal(new[] { 1, 500, 200, 150 }, new[] { attack.type, attack.atk, attack.def, attack.abs });
            Assert.Null(QuestDetailsObject.searchSuicideAttack(0L));
            Assert.Equal(40, QuestDetailsObject.searchSuicidePoint(40000101L).pow);
            Assert.Null(QuestDetailsObject.searchSuicidePoint(30000101L));
            QuestDetailsObject.m_suicide_attack.Clear();
            QuestDetailsObject.m_suicide_point.Clear();
        }
    }
}
