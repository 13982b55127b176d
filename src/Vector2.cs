/*
 * Two-dimensional float vector class: the operators build a new Vector2 from their operands, while
 * copy overwrites this instance in place. Because it is a reference type, every holder of the same
 * reference sees what copy changes, but none of them sees an operator's result. normal builds on
 * lenght and the division operator, and RotationDeg turns degrees into radians through Common
 * before rotating.
 */
namespace IRes.Math
{
	/// <summary>
	/// IResの2次元ベクトル（参照型。判定関数は「なし」をnullで返す）
	/// </summary>
	public class Vector2
	{
		public float x;
		public float y;

		public Vector2(float _x, float _y) {
			x = _x;
			y = _y;
		}

		public Vector2(Vector2 v) {
			x = v.x;
			y = v.y;
		}

		public void copy(float _x, float _y) {
			x = _x;
			y = _y;
		}

		public void copy(Vector2 v) {
			x = v.x;
			y = v.y;
		}

		public static Vector2 operator +(Vector2 a, Vector2 b) {
			return new Vector2(a.x + b.x, a.y + b.y);
		}

		public static Vector2 operator -(Vector2 a, Vector2 b) {
			return new Vector2(a.x - b.x, a.y - b.y);
		}

		public static Vector2 operator *(Vector2 a, float f) {
			return new Vector2(a.x * f, a.y * f);
		}

		public static Vector2 operator /(Vector2 a, float f) {
			return new Vector2(a.x / f, a.y / f);
		}

		public static float lenght(Vector2 v) {
			return Common.SQRT(v.x * v.x + v.y * v.y);
		}

		/// <summary>
		/// 正規化。長さ0のときは0ベクトルを返す
		/// </summary>
		public static Vector2 normal(Vector2 v) {
			float l = lenght(v);
			// Only an exact zero length is caught here, so a very short nonzero vector is still
			// divided by its length.
			if (l == 0f) {
				return new Vector2(0f, 0f);
			}
			return v / l;
		}

		public static float dotProduct(Vector2 a, Vector2 b) {
			return a.x * b.x + a.y * b.y;
		}

		public static float crossProduct(Vector2 a, Vector2 b) {
			return a.x * b.y - a.y * b.x;
		}

		/// <summary>
		/// 回転（度）
		/// </summary>
		public static Vector2 RotationDeg(Vector2 v, float deg) {
			float r = Common.GET_RADIAN(deg);
			float c = Common.COSF(r);
			float s = Common.SINF(r);
			// This is the rotation matrix [c -s; s c] applied to v, so (1,0) becomes (c, s).
			return new Vector2(v.x * c - v.y * s, v.x * s + v.y * c);
		}

		public override string ToString() {
			return "(" + x + "," + y + ")";
		}
	}
}
