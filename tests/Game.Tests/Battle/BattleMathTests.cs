using Xunit;

namespace Game.Tests.Battle
{
    /// <summary>
    /// Terrain aptitude and the base damage curve that hit and damage rest on.
    /// </summary>
    public class BattleMathTests
    {
        // location 1 space, 2 ground, 3 water; 2 strong, 1 usable, 0 unfit
        [Theory]
        [InlineData(0, 1, 1)]
        [InlineData(0, 3, 1)]
        [InlineData(1, 1, 2)]
        [InlineData(1, 2, 1)]
        [InlineData(1, 3, 0)]
        [InlineData(2, 2, 2)]
        [InlineData(3, 1, 0)]
        [InlineData(7, 3, 2)]
        [InlineData(99, 2, 1)]
        public void TerrainAptitudeGradesTheLocation(int rightness, int location, int expected)
        {
            Assert.Equal(expected, BattleMath.isRightness(rightness, location));
        }

        [Theory]
        [InlineData(100, 100, 50)]
        [InlineData(100, 0, 100)]
        [InlineData(100, 300, 25)]
        [InlineData(0, 50, 0)]
        [InlineData(100, -20, 100)]
        public void BaseDamageFallsWithDefenceButNeverBelowZero(double atk, double def, double expected)
        {
            Assert.Equal(expected, BattleMath.getBaseDamage(atk, def), 6);
        }
    }
}
