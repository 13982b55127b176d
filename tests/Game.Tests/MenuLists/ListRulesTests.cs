using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Game.Tests.MenuLists
{
    /// <summary>
    /// The rules the lists and the force screen rest on: sort order, the move-to-front passes,
    /// filter masks, the force cost limit and the counts of a super limit break recipe.
    /// </summary>
    public class ListRulesTests : IDisposable
    {
        public ListRulesTests()
        {
            MenuListsData.Reset();
        }

        public void Dispose()
        {
            MenuListsData.Reset();
        }

        /// <summary>
        /// Level follows the direction; equal levels go by master id, then server id, ascending
        /// whatever the direction.
        /// </summary>
        [Theory]
        [InlineData(SortSetting.SORT_UP, new[] { "2", "3", "1", "4" })]
        [InlineData(1, new[] { "4", "2", "3", "1" })]
        public void LevelSortFollowsTheDirectionAndTiesGoByIdThenServerId(byte ud, string[] expected)
        {
            List<MSObject> units = new List<MSObject>
            {
                MenuListsData.Unit(30000101, 5, "3"),
                MenuListsData.Unit(30000102, 5, "1"),
                MenuListsData.Unit(30000101, 5, "2"),
                MenuListsData.Unit(30000103, 9, "4"),
            };

            SortObject.SortLv(units, ud);

            Assert.Equal(expected, units.Select(u => u.getSeverItemID()));
        }

        /// <summary>
        /// The lists run the locked pass and then the force pass after their sort: locked units
        /// come first in their order, then each force's block (its leader in front) ahead of the
        /// rest.
        /// </summary>
        [Fact]
        public void LockedThenForceMembersMoveToTheFrontKeepingTheirOrder()
        {
            List<MSObject> units = new[] { "1", "2", "3", "4", "5" }.Select(id => MenuListsData.Unit(30000101, 1, id)).ToList();
            units[1].setLock(1);
            units[3].setLock(1);

            SortObject.SortIchioshi(units);
            Assert.Equal(new[] { "2", "4", "1", "3", "5" }, units.Select(u => u.getSeverItemID()));

            GlobalDatas.m_userdata.m_force[0][0].UnitNumber = "3";
            GlobalDatas.m_userdata.m_force[0][1].UnitNumber = "1";
            GlobalDatas.m_userdata.m_force[1][2].UnitNumber = "4";
            SortObject.SortForce(units, 0, false);

            Assert.Equal(new[] { "3", "1", "4", "2", "5" }, units.Select(u => u.getSeverItemID()));
        }

        /// <summary>
        /// Rarity r matches bit r-1 and each digit d of the range matches bit d-1; a unit must pass
        /// every active field, and no active field keeps the list as it is.
        /// </summary>
        [Fact]
        public void FilterKeepsUnitsThatPassEveryActiveMask()
        {
            List<MSObject> units = new List<MSObject>
            {
                MenuListsData.Unit(30000201, 1, "1", rarity: 3, range: 12),
                MenuListsData.Unit(30000202, 1, "2", rarity: 5, range: 3),
                MenuListsData.Unit(30000203, 1, "3", rarity: 4, range: 2),
                MenuListsData.Unit(30000204, 1, "4", rarity: 5, range: 132),
            };
            UnitFilterMenu.UnitFilterContent filter = new UnitFilterMenu.UnitFilterContent();

            Assert.Same(units, FilterObject.Filter(units, filter));

            filter.SetParam(UnitFilterMenu.UnitFilterContent.FILTER_LIST.RARE, (1 << 2) | (1 << 4));
            filter.SetParam(UnitFilterMenu.UnitFilterContent.FILTER_LIST.RANGE, 1 << 1);

            Assert.Equal(new[] { "1", "4" }, FilterObject.Filter(units, filter).Select(u => u.getSeverItemID()));
        }

        /// <summary>
        /// The units of a force may cost up to what its ship carries; a force without a ship is
        /// always over.
        /// </summary>
        [Theory]
        [InlineData(30, false)]
        [InlineData(29, true)]
        public void ForceCostMayNotPassTheShipsCapacity(short capacity, bool error)
        {
            Assert.True(ForceBrigade.ErrorChecker.isCostError(0));

            MenuListsData.Ship(20000101, "10", capacity, 6);
            MenuListsData.Unit(30000101, 1, "1", cost: 12);
            MenuListsData.Unit(30000102, 1, "2", cost: 18);
            GlobalDatas.m_userdata.m_force[0][ForceInfo.SHIP_INDEX].UnitNumber = "10";
            GlobalDatas.m_userdata.m_force[0][0].UnitNumber = "1";
            GlobalDatas.m_userdata.m_force[0][1].UnitNumber = "2";

            Assert.Equal(error, ForceBrigade.ErrorChecker.isCostError(0));
        }

        /// <summary>
        /// A super limit break recipe whose first slot asks for none: the target at its cap and
        /// two of the second slot's material (it asks for two) make one break.
        /// </summary>
        [Fact]
        public void ASuperLimitBreakRecipeLeavesOutASlotThatAsksForNone()
        {
            MenuListsData.Info(30000101).Rarity = 5;
            short ready = (short)(GameParameter.getLimitLevel(5, 0) + GameParameter.getLimitBreakMax(5, 0));
            GlobalDatas.m_userdata.m_units.Add(UnitData.createObject(30000101, ready, 0, "1", GameParameter.LIMIT_BREAK_MAX));
            MenuListsData.Unit(30000301, 1, "2");
            MenuListsData.Unit(30000301, 1, "3");
            DataBaseLimitBreak.LimitBreakInfo recipe = new DataBaseLimitBreak.LimitBreakInfo();
            recipe.m_target_id = 30000101;
            recipe.m_id_list = new List<int> { 30000302, 30000301, 0, 0, 0, 0 };
            recipe.m_lv_list = new List<byte> { 1, 1, 0, 0, 0, 0 };
            recipe.m_num_list = new List<byte> { 0, 2, 0, 0, 0, 0 };
            DataBaseLimitBreak.m_limitBreakInfoListMS.Add(recipe);

            SuperLimitBreakRecipes.SuperLimitBreakNum num = SuperLimitBreakRecipes.SuperLimitBreakNum.createSuperLimitBreakNum(1, 30000101);

            Assert.Equal(new[] { 2 }, num.m_meetNum);
            Assert.Equal(1, num.m_practicable);
            Assert.Equal("1", num.m_item_id);
            // the recipe's entry shows the second slot's counts under its two thumbnails
            SuperLimitBreakInfoObject entry = SuperLimitBreakInfoObject.createObject(num, 30000101, 1, 0);
            Assert.Equal(2, entry.m_textObj.Count(t => t.text == "2/2"));
        }
    }
}
