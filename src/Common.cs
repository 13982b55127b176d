/*
 * Stateless math helpers for the IRes.Math layer, plus conversions between its Vector2, Vector3
 * and Matrix44 and Unity's types. Each method works only on its arguments, so they can be called
 * from anywhere in any order.
 */
namespace IRes.Math
{
	/// <summary>
	/// IResの数学関数群。CLAMP は (上限, 下限, 値) の順に取る
	/// </summary>
	public static class Common
	{
		/// <summary>
		/// Tests the upper bound first: CLAMP(10, 0, 15) gives 10 and CLAMP(10, 0, -3) gives 0. If
		/// min exceeds max, a value above max still yields max, so CLAMP(0, 10, 5) gives 0.
		/// </summary>
		public static int CLAMP(int max, int min, int v) {
			return v > max ? max : (v < min ? min : v);
		}

		public static float CLAMP(float max, float min, float v) {
			return v > max ? max : (v < min ? min : v);
		}

		public static T CLAMP<T>(T max, T min, T v) where T : System.IComparable<T> {
			return v.CompareTo(max) > 0 ? max : (v.CompareTo(min) < 0 ? min : v);
		}

		public static int MAX(int a, int b) {
			return a > b ? a : b;
		}

		public static float MAX(float a, float b) {
			return a > b ? a : b;
		}

		public static int MIN(int a, int b) {
			return a < b ? a : b;
		}

		public static float MIN(float a, float b) {
			return a < b ? a : b;
		}

		public static int ABS(int v) {
			return v < 0 ? -v : v;
		}

		public static float ABS(float v) {
			return v < 0f ? -v : v;
		}

		/// <summary>
		/// 切り上げて整数にする
		/// </summary>
		public static int CEILING(float v) {
			// Rounds toward positive infinity before the int cast, so CEILING(2.1f) is 3 and
			// CEILING(-1.5f) is -1.
			return (int)System.Math.Ceiling(v);
		}

		/// <summary>
		/// 切り捨てて整数にする
		/// </summary>
		public static int FLOOR(float v) {
			// FLOOR(-1.5f) is -2, whereas a plain int cast would give -1.
			return (int)System.Math.Floor(v);
		}

		public static float SQRT(float v) {
			return (float)System.Math.Sqrt(v);
		}

		public static float SINF(float rad) {
			return (float)System.Math.Sin(rad);
		}

		public static float COSF(float rad) {
			return (float)System.Math.Cos(rad);
		}

		/// <summary>
		/// GET_RADIAN(180) gives pi, and GET_DEGREE reverses it.
		/// </summary>
		public static float GET_RADIAN(float deg) {
			return deg * (float)System.Math.PI / 180f;
		}

		public static float GET_DEGREE(float rad) {
			return rad * 180f / (float)System.Math.PI;
		}

		public static UnityEngine.Vector3 IResToUnityVal(Vector3 v) {
			return new UnityEngine.Vector3(v.x, v.y, v.z);
		}

		public static UnityEngine.Matrix4x4 IResToUnityVal(Matrix44 m) {
			return m.data;
		}

		/// <summary>
		/// IResToUnityVal と同じ変換（旧名）
		/// </summary>
		public static UnityEngine.Vector3 ValteRioToUnityVal(Vector3 v) {
			return IResToUnityVal(v);
		}

		public static Vector2 UnityToIResVal(UnityEngine.Vector2 v) {
			return new Vector2(v.x, v.y);
		}

		public static Vector3 UnityToIResVal(UnityEngine.Vector3 v) {
			return new Vector3(v.x, v.y, v.z);
		}
	}
}
