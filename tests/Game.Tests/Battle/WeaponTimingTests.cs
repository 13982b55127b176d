using System.Collections.Generic;
using Xunit;

namespace Game.Tests.Battle
{
    /// <summary>
    /// A weapon fires on the frames of its attack data and reloads by starting the data again.
    /// </summary>
    public class WeaponTimingTests
    {
        [Fact]
        public void AttackDataFiresOnItsFramesThenStartsAgain()
        {
            BattleAnimetionData data = new BattleAnimetionData();
            data.param.type = 1;
            data.param.frame.AddRange(new[] { 10, 10, 30 });
            data.param.attack_pos.AddRange(new byte[] { 1, 2, 1 });
            data.load();

            List<int> fired = new List<int>();
            bool loopEnded = false;
            for (int frame = 1; frame <= 40; frame++)
            {
                data.update(1f);
                if (data.attackNum() > 0)
                {
                    fired.Add(frame * 10 + data.attackNum());
                }
                loopEnded |= data.m_oneLoopEnd;
            }

            // frame 10 fires two shots, frame 30 one; the reload starts the data at frame 31
            Assert.Equal(new[] { 102, 301 }, fired);
            Assert.True(loopEnded);
            Assert.Equal(0.5f, data.m_damagePar);
        }
    }
}
