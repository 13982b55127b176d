using System.Collections.Generic;
using System.IO;
using Xunit;

namespace Game.Tests.IRes
{
    /// <summary>
    /// A sprite animation file read by Animetion and played by SpriteAnimePlayer: each sequence
    /// ends by its loop kind, and its events fire at their times.
    /// </summary>
    public class SpriteAnimePlayerTests
    {
        /// <summary>
        /// One image, one empty cell, two frames of 2 time units, and one sequence of those two
        /// frames with the given loop kind; an event (hit at time 1, unless given).
        /// </summary>
        internal static byte[] Animation(byte loopType, short loopCount, short jumpIdx, float eventTime = 1f, string eventName = "hit")
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            w.Write((short)1); w.Write("tex/a.png");
            w.Write((short)2);
            for (int s = 0; s < 2; s++)
            {
                w.Write((short)2); w.Write((short)0); w.Write((short)1);
                w.Write(s == 0 ? loopType : (byte)1); w.Write(s == 0 ? loopCount : (short)1); w.Write(s == 0 ? jumpIdx : (short)0);
            }
            w.Write((short)2);
            for (int f = 0; f < 2; f++)
            {
                w.Write((short)0); w.Write(2f); w.Write(1f);
                for (int k = 0; k < 16; k++) w.Write(k % 5 == 0 ? 1f : 0f);
            }
            w.Write((short)1); w.Write((short)0);
            w.Write((short)0);
            w.Write((short)0);
            w.Write((short)1); w.Write((short)0); w.Write(eventTime); w.Write(eventName);
            w.Flush();
            return ms.ToArray();
        }

        [Theory]
        [InlineData(SpriteAnimetion.O_SEQ_LOOPTYPE_STOP, 2, 7, false, 0)]
        [InlineData(SpriteAnimetion.O_SEQ_LOOPTYPE_STOP, 2, 8, true, 0)]
        [InlineData(SpriteAnimetion.O_SEQ_LOOPTYPE_JUMP, 1, 4, false, 1)]
        [InlineData(0, 1, 4, true, 0)]
        public void SequenceEndsByItsLoopKind(int loopType, int loopCount, int ticks, bool end, int seqAfter)
        {
            SpriteAnimePlayer player = new SpriteAnimePlayer();
            player.LoadFromBuffer(Animation((byte)loopType, (short)loopCount, 1));
            List<string> events = new List<string>();
            player.m_isSe = false;
            player.m_func = s => events.Add(s);
            player.ChangeSeq(0);

            for (int i = 0; i < ticks; i++)
            {
                player.Tick(1f);
            }

            Assert.Equal(end, player.checkAnimEnd());
            Assert.Equal(seqAfter, player.GetSeqIndex());
            Assert.Equal("hit", events[0]);
            Assert.Equal(2, player.GetNumSeq());
            Assert.Equal("tex/a.png", player.m_anim.getSrcFileName(0));
        }

        [Fact]
        public void DamagedFileLoadsNothing()
        {
            byte[] data = Animation(1, 1, 0);
            System.Array.Resize(ref data, data.Length - 6);
            SpriteAnimePlayer player = new SpriteAnimePlayer();

            player.LoadFromBuffer(data);

            Assert.Equal(0, player.GetNumSeq());
        }
    }
}
