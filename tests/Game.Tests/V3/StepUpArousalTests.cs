using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using static PrilaLio.GameConnectProt;

namespace Game.Tests.V3
{
    /// <summary>
    /// Step-up spends cores chosen by rank and stat; arousal tells its materials apart by id band.
    /// </summary>
    public class StepUpArousalTests : IDisposable
    {
        public void Dispose()
        {
            GlobalDatas_V3.m_userdata = new UserData_V3();
        }

        [Fact]
        public void StepUpSendsOneMaterialPerUsedCoreOfTheRank()
        {
            // the player holds the rank 2 unit HP core under user item id "held"
            GlobalDatas_V3.m_userdata = new UserData_V3();
            // The held stock of 5 is the only item entry, so any other core goes out with user
            // item id "0".
            GlobalDatas_V3.m_userdata.m_v3ItemDatas["6000000802"] = V3ItemData.createObject("held", "6000000802", 5);
            StepUpConfirmData_V3 confirm = new StepUpConfirmData_V3 { Type = 0, ConfirmWakeRank = 2 };
            confirm.StepUpCoreData[0] = 2;
            confirm.StepUpCoreData[1] = 0;
            // Slot 0 maps to core 6000000802 and slot 2 to 6000000202. Slot 1 holds 0 and adds no
            // material.
            confirm.StepUpCoreData[2] = 3;

            List<v3_ace_material_data> materials = StepUpContent_V3.GetMaterialDataList(confirm);

            Assert.Equal(new[] { "6000000802", "6000000202" }, materials.Select(m => m.appli_item_id));
            Assert.Equal(new[] { "held", "0" }, materials.Select(m => m.user_item_id));
            Assert.Equal(new[] { 2, 3 }, materials.Select(m => m.num));
            // GetCoreCount sums the three slots: 2 + 0 + 3 = 5.
            Assert.Equal(5, StepUpContent_V3.GetCoreCount(confirm));
            Assert.True(StepUpContent_V3.IsEven(confirm));
        }

        [Theory]
        [InlineData(0, 99, true)]
        [InlineData(1, 54, true)]
        [InlineData(1, 55, false)]
        [InlineData(4, 84, true)]
        [InlineData(5, 1, false)]
        public void StepUpStopsAtTheLevelCapOfTheWakeRank(int rank, int level, bool belowCap)
        {
            // IsMaxLevel is true while the level is below the rank's cap. Rank 1 allows 54 and
            // stops at 55. Rank 5 gives false even at level 1.
            Assert.Equal(belowCap, StepUpContent_V3.IsMaxLevel(rank, level));
        }

        [Theory]
        [InlineData("9000000001", 1)]
        [InlineData("8500000000", 2)]
        [InlineData("7000000101", 3)]
        [InlineData("6000000801", 4)]
        [InlineData("45000000", 5)]
        [InlineData("30000001", 6)]
        [InlineData("29999999", 0)]
        public void ArousalMaterialGroupFollowsTheIdBand(string appliId, int group)
        {
            // groups 1-4 are cores (one frame with a count), 5-6 character and unit cards
            Assert.Equal(group, (int)ArousalMaterialFrame_V3.GroupCheck(appliId));
        }
    }
}
