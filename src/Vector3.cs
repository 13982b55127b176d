/*
 * Three-dimensional float struct, copied on assignment, so copy and set change only the variable
 * they are called on. The operators return new values. * with a Vector3 multiplies component by
 * component, * with a float scales, and * with a Matrix44 hands the vector to that matrix's
 * transform. normal and RotationZDeg work like the Vector2 versions, and RotationZDeg keeps z as
 * it is.
 */
namespace IRes.Math
{
	/// <summary>
	/// IResの3次元ベクトル（値型）
	/// </summary>
	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float _x, float _y, float _z) {
			x = _x;
			y = _y;
			z = _z;
		}

		public Vector3(Vector3 v) {
			x = v.x;
			y = v.y;
			z = v.z;
		}

		public void copy(float _x, float _y, float _z) {
			x = _x;
			y = _y;
			z = _z;
		}

		public void set(float _x, float _y, float _z) {
			copy(_x, _y, _z);
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		/// <summary>
		/// 成分ごとの積（スケールの合成に使う）
		/// </summary>
		public static Vector3 operator *(Vector3 a, Vector3 b) {
			return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		}

		public static Vector3 operator *(Vector3 a, float f) {
			return new Vector3(a.x * f, a.y * f, a.z * f);
		}

		public static Vector3 operator /(Vector3 a, float f) {
			return new Vector3(a.x / f, a.y / f, a.z / f);
		}

		/// <summary>
		/// 行ベクトルとして行列を掛ける（座標変換）
		/// </summary>
		public static Vector3 operator *(Vector3 v, Matrix44 m) {
			return m.transform(v);
		}

		public static float lenght(Vector3 v) {
			return Common.SQRT(v.x * v.x + v.y * v.y + v.z * v.z);
		}

		/// <summary>
		/// 正規化。長さ0のときは0ベクトルを返す
		/// </summary>
		public static Vector3 normal(Vector3 v) {
			float l = lenght(v);
			if (l == 0f) {
				// new Vector3() is the struct default (0,0,0).
				return new Vector3();
			}
			return v / l;
		}

		public static float dotProduct(Vector3 a, Vector3 b) {
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}

		/// <summary>
		/// Z軸回転（度）
		/// </summary>
		public static Vector3 RotationZDeg(Vector3 v, float deg) {
			float r = Common.GET_RADIAN(deg);
			float c = Common.COSF(r);
			float s = Common.SINF(r);
			return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
		}

		/// <summary>
		/// XY平面上でaからbへの角度（ラジアン、符号付き）
		/// </summary>
		public static float CompAngle(Vector3 a, Vector3 b) {
			// Atan2 of the 2D cross and dot products gives the signed angle in (-π, π], and z is
			// ignored. For example, a=(1,0) and b=(0,1) give atan2(1,0)=π/2, and swapping them
			// gives -π/2.
			return (float)System.Math.Atan2(a.x * b.y - a.y * b.x, a.x * b.x + a.y * b.y);
		}

		public override string ToString() {
			return "(" + x + "," + y + "," + z + ")";
		}
	}
}
