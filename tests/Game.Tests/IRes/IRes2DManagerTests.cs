using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests.IRes
{
    /// <summary>
    /// The 2D drawing of the V2 loop: text kept inside a rect.
    /// </summary>
    public class IRes2DManagerTests
    {
        /// <summary>
        /// The text of a field (the login screen's) is drawn with the reverse depth test that keeps
        /// it inside the field's rect, not later in sendBuffer with the test put back.
        /// </summary>
        [Fact]
        public void TextInARectIsDrawnWithTheReverseDepthTest()
        {
            Game.Tests.Battle.BattleTestData.Setup();
            try
            {
                // a battle run before this one may leave its camera scrolled off the field
                IResSceneManager.setCameraOffset(0, 0, 0);
                object manager = typeof(IRes2DManager).GetField("m_manager", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                Dictionary<string, Material> reverse = (Dictionary<string, Material>)typeof(IResSpriteManager)
                    .GetField("m_materialMapReverse", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(manager);
                reverse.Clear();

                IRes2DManager.drawText("abc", 200, 148, -1f, Color.black, 12, 12, TextAnchor.MiddleLeft, new Rect(194, 162, 323, 38));
                IRes2DManager.sendBuffer();

                Assert.Contains(reverse.Keys, k => k.StartsWith("font"));
            }
            finally
            {
                Game.Tests.Battle.BattleTestData.Teardown();
            }
        }
    }
}
