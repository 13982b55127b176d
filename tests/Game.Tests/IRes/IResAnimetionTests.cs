/*
 * Checks key-frame translation two ways: IRes_TranslateAnimetion as a component stepped by the
 * engine's frame loop, and IRes_TransAnimeObject stepped by direct update calls. Both use keys at
 * times 0 and 10 that move x from 0 to 100. The theories then check, for each play type, where the
 * target stands one step past the last key and whether the animation reports its end. The
 * constructor and Dispose reset the engine, so objects from one test do not linger into the next.
 */
using System;
using UnityEngine;
using Xunit;
using IResUnityObjects;

namespace Game.Tests.IRes
{
    /// <summary>
    /// Key-frame animations advance by their speed each frame; at the last key Normal stops, Loop
    /// starts again and RoundTrip plays back.
    /// </summary>
    public class IResAnimetionTests : IDisposable
    {
        public IResAnimetionTests()
        {
            EngineHost.Reset();
        }

        public void Dispose()
        {
            EngineHost.Reset();
        }

        [Theory]
        [InlineData(IRes_Animetion.PlayType.Normal, 100f, true)]
        [InlineData(IRes_Animetion.PlayType.Loop, 10f, false)]
        [InlineData(IRes_Animetion.PlayType.RoundTrip, 90f, false)]
        public void SceneAnimetionMovesItsTargetEachFrame(IRes_Animetion.PlayType type, float xAfterEnd, bool ends)
        {
            IResUnityObjectBase target = new GameObject("target").AddComponent<IResUnityObjectBase>();
            IRes_TranslateAnimetion anim = new GameObject("anim").AddComponent<IRes_TranslateAnimetion>();
            anim.target = target;
            anim.type = type;
            anim.frame.Add(0f);
            anim.frame.Add(10f);
            anim.list.Add(new Vector3(0f, 0f, 0f));
            anim.list.Add(new Vector3(100f, 0f, 0f));

            EngineHost.RunFrames(4);
            // The keys give 10 pixels per time unit, so 40 after 4 frames shows the component
            // advances one time unit per frame.
            Assert.Equal(40f, target.transform.position.x, 3);

            EngineHost.RunFrames(7);
            // At 11 frames the time is one unit past the last key. Normal stops at 100 and ends.
            // Loop starts again and stands at time 1, which is 10. RoundTrip turns back one unit,
            // to 90.
            Assert.Equal(xAfterEnd, target.transform.position.x, 3);
            Assert.Equal(ends, anim.isEnd());
        }

        [Theory]
        [InlineData(IRes_Animetion.PlayType.Normal, 100f, true)]
        [InlineData(IRes_Animetion.PlayType.Loop, 10f, false)]
        [InlineData(IRes_Animetion.PlayType.RoundTrip, 90f, false)]
        public void RuntimeAnimeObjectPlaysItsKindToo(IRes_Animetion.PlayType type, float xAfterEnd, bool ends)
        {
            IRes_Object target = new IRes_Object(0f, 0f);
            IRes_TransAnimeObject anim = new IRes_TransAnimeObject(type, 1f, target, 0, new float[] { 0f, 10f },
                new Vector3(0f, 0f, 0f), new Vector3(100f, 0f, 0f));

            for (int i = 0; i < 10; i++)
            {
                anim.update();
            }
            // After ten updates at speed 1 the time sits on the last key, so x is 100 for every
            // play type.
            Assert.Equal(100f, target.pos.x, 3);

            anim.update();
            // The eleventh update splits the play types the same way as the component case.
            Assert.Equal(xAfterEnd, target.pos.x, 3);
            Assert.Equal(ends, anim.isEnd());
        }

        [Fact]
        public void ReverseModePlaysFromTheEndBack()
        {
            IRes_Object target = new IRes_Object(0f, 0f);
            IRes_TransAnimeObject anim = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, 2f, target, 0, new float[] { 0f, 10f },
                new Vector3(0f, 0f, 0f), new Vector3(100f, 0f, 0f));
            // Starting at the last key with Reverse set, one update at speed 2 moves the time back
            // to 8, which gives x = 80.
            anim.now_time = 10f;
            anim.mode = (int)IRes_TransAnimeObject.PlayType.Reverse;

            anim.update();

            Assert.Equal(80f, target.pos.x, 3);
        }
    }
}
