using ZenleVo.Math;

namespace IRes.Math
{
	/// <summary>
	/// 2D図形の判定（楕円・線分は ZenleVo.Math.PsMath の判定を使う）
	/// </summary>
	public static class Geometry2D
	{
		/// <summary>
		/// 線分の交差判定の結果
		/// </summary>
		public class CroseResult
		{
			public bool hit;
		}

		/// <summary>
		/// 線分 a1-a2 と b1-b2 が交わるか（端点が触れる場合も交差とする）
		/// </summary>
		public static CroseResult isCrose(Vector2 a1, Vector2 a2, Vector2 b1, Vector2 b2) {
			CroseResult r = new CroseResult();
			r.hit = PsMath.isCrossing(a1, a2, b1, b2);
			return r;
		}

		/// <summary>
		/// 点(px,py)が中心p・半径r・軸倍率(x,y)の楕円の内側にあるか
		/// </summary>
		public static bool isHitEllipse_Point(Vector2 p, float r, float x, float y, float px, float py) {
			return PsMath.isHitEllipse(p, r, x, y, px, py);
		}

		/// <summary>
		/// 2つの楕円が重なるとき、p2 を押し出した位置を返す。重ならなければ null
		/// </summary>
		public static Vector2 isHitEllipse(Vector2 p1, Vector2 p2, float r1, float r2, float x, float y) {
			return PsMath.isHitEllipse(p1, p2, r1, r2, x, y);
		}

		/// <summary>
		/// 制御点によるベジェ曲線上の点（t は 0～1）
		/// </summary>
		public static UnityEngine.Vector2 bezierCurve(float t, params UnityEngine.Vector2[] points) {
			UnityEngine.Vector2[] p = (UnityEngine.Vector2[])points.Clone();
			for (int n = p.Length - 1; n > 0; n--) {
				for (int i = 0; i < n; i++) {
					p[i] = new UnityEngine.Vector2(p[i].x + (p[i + 1].x - p[i].x) * t, p[i].y + (p[i + 1].y - p[i].y) * t);
				}
			}
			return p[0];
		}
	}
}
