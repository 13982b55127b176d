/*
 * Static helpers over the IRes vectors: distances, a length test that avoids a square root,
 * extension methods that convert to Unity's Vector2, and a scoped shift of
 * IRes2DManager.m_drawOffset around a draw call.
 */
using System;
using IRes.Math;

namespace ZenleVo
{
	/// <summary>
	/// IResの値を扱う補助関数
	/// </summary>
	public static class PsIRes
	{
		public static float DistanceSquare(Vector2 a, Vector2 b) {
			float x = a.x - b.x;
			float y = a.y - b.y;
			return x * x + y * y;
		}

		public static float Distance(Vector2 a, Vector2 b) {
			return Common.SQRT(DistanceSquare(a, b));
		}

		/// <summary>
		/// ベクトルの長さがlenより短いか
		/// </summary>
		public static bool IsShorter(Vector2 v, float len) {
			return v.x * v.x + v.y * v.y < len * len;
		}

		public static UnityEngine.Vector2 ToUVec(this Vector2 v) {
			return new UnityEngine.Vector2(v.x, v.y);
		}

		public static UnityEngine.Vector2 ToUVec(this Vector3 v) {
			return new UnityEngine.Vector2(v.x, v.y);
		}

		/// <summary>
		/// 描画位置を(x,y,z)ずらしてdrawを呼ぶ
		/// </summary>
		public static void DrawWithOffset(float x, float y, float z, Action draw) {
			Vector3 before = IRes2DManager.m_drawOffset;
			IRes2DManager.m_drawOffset = before + new Vector3(x, y, z);
			// The finally block restores the previous offset even if draw throws, so nested calls
			// stack and unwind. An outer shift of 10 and an inner shift of 5 draw at 15, then
			// return to 10.
			try {
				draw();
			} finally {
				IRes2DManager.m_drawOffset = before;
			}
		}

		public static void DrawWithOffset(Vector2 pos, Action draw) {
			DrawWithOffset(pos.x, pos.y, 0f, draw);
		}
	}
}
