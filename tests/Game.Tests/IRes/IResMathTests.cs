/*
 * Pins down the conventions of the IRes math that drawing and touch areas use. These cover
 * Matrix44 products applied to row vectors, the inverse, the rotation and scale flags, and the
 * argument order of CLAMP. They also cover rounding, degree and radian conversion, 2D rotation,
 * segment crossing, and the ellipse hit test.
 */
using IRes.Math;
using Xunit;

namespace Game.Tests.IRes
{
    /// <summary>
    /// The IRes math the 2D drawing and touch areas rest on.
    /// </summary>
    public class IResMathTests
    {
        private static void AssertNear(float expected, float actual)
        {
            // The 1e-3 tolerance absorbs float error from the sine and cosine terms.
            Assert.True(System.Math.Abs(expected - actual) < 1e-3f, "expected " + expected + " got " + actual);
        }

        [Fact]
        public void ProductAppliesScaleThenRotationThenTranslation()
        {
            // IRes_Object.getMatrix builds S * R * T; a point is a row vector on the left.
            Matrix44 m = Matrix44.createScale(2f, 2f, 1f) * Matrix44.createRotationZDeg(90f) * Matrix44.createTranslate(10f, 20f, 0f);

            // Trace: (1,0,0) scaled by 2 becomes (2,0,0), turning 90° gives (0,2,0), and the
            // translation gives (10,22,0). The product is applied left to right.
            Vector3 v = new Vector3(1f, 0f, 0f) * m;

            AssertNear(10f, v.x);
            AssertNear(22f, v.y);
            // Both flags are set once a rotation and a scale take part. transX and data.m03 both
            // read the translation's x of 10.
            Assert.True(m.m_isRotation && m.m_isScale);
            AssertNear(10f, m.transX);
            AssertNear(10f, m.data.m03);
        }

        [Fact]
        public void InverseTakesAPointBackAndTranslationStaysAFastPathMatrix()
        {
            Matrix44 m = Matrix44.createScale(2f, 3f, 1f) * Matrix44.createRotationZDeg(30f) * Matrix44.createTranslate(5f, -7f, 1f);
            Vector3 p = new Vector3(3f, 4f, 0f);

            // Applying m and then its inverse must return the point within the tolerance.
            Vector3 back = (p * m) * Matrix44.inverse(m);

            AssertNear(3f, back.x);
            AssertNear(4f, back.y);
            // A product of pure translations keeps both flags false and simply adds the offsets:
            // 1+4, 2+5, 3+6.
            Matrix44 t = Matrix44.createTranslate(1f, 2f, 3f) * Matrix44.createTranslate(4f, 5f, 6f);
            Assert.False(t.m_isRotation || t.m_isScale);
            AssertNear(5f, t.transX);
            AssertNear(7f, t.transY);
            AssertNear(9f, t.transZ);
        }

        [Theory]
        [InlineData(10f, 0f, 15f, 10f)]
        [InlineData(10f, 0f, -3f, 0f)]
        [InlineData(10f, 0f, 4f, 4f)]
        public void ClampTakesUpperBoundFirst(float max, float min, float value, float expected)
        {
            // CLAMP takes the upper bound first, then the lower bound, then the value: 15 gives
            // 10, -3 gives 0, and 4 stays 4.
            Assert.Equal(expected, Common.CLAMP(max, min, value));
        }

        [Fact]
        public void RoundingAndAnglesConvert()
        {
            Assert.Equal(3, Common.CEILING(2.1f));
            Assert.Equal(2, Common.FLOOR(2.9f));
            AssertNear(90f, Common.GET_DEGREE(Common.GET_RADIAN(90f)));
            // Rotating (0,-1) by 90° gives (1,0), which matches x' = x·cos − y·sin and y' = x·sin
            // + y·cos.
            Vector3 r = Vector3.RotationZDeg(new Vector3(0f, -1f, 0f), 90f);
            AssertNear(1f, r.x);
            AssertNear(0f, r.y);
        }

        [Fact]
        public void SegmentsCrossOnlyWhenTheyMeet()
        {
            Vector2 c = new Vector2(0f, 0f);

            // The first segment reaches x = 10 and so meets the vertical segment at x = 5. The
            // second stops at x = 4 and misses it.
            Assert.True(Geometry2D.isCrose(c, new Vector2(10f, 0f), new Vector2(5f, -5f), new Vector2(5f, 5f)).hit);
            Assert.False(Geometry2D.isCrose(c, new Vector2(4f, 0f), new Vector2(5f, -5f), new Vector2(5f, 5f)).hit);
            // A miss returns null rather than a result with hit false.
            Assert.Null(Geometry2D.isHitEllipse(c, new Vector2(100f, 0f), 10f, 10f, 1f, 1f));
        }
    }
}
