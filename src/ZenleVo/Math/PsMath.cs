/*
 * Stateless 2D collision geometry: point-in-ellipse tests, overlap and push-out between two
 * axis-scaled circles, and segment crossing and intersection by cross-product signs. The ellipse
 * methods exist for both IRes.Math.Vector2 and UnityEngine.Vector2 with the same arithmetic.
 */
using System;

using Vector2 = IRes.Math.Vector2;

namespace ZenleVo.Math {
	public static class PsMath {
		static double c_sqrt2 = System.Math.Sqrt(2);
		public static double Sqrt2 { get { return c_sqrt2; } }

		/// <summary>
		/// Offsets are divided by the axis scales, giving semi-axes r*x and r*y; boundary points
		/// count as outside because the comparison is strict.
		/// </summary>
		public static bool isHitEllipse(Vector2 p, float r, float x, float y, float px, float py) {
			float z1 = (p.x - px) / x;
			float z2 = (p.y - py) / y;

			return (z1 * z1 + z2 * z2) < r * r;
		}

		public static bool isHitEllipse(UnityEngine.Vector2 p, float r, UnityEngine.Vector2 c, UnityEngine.Vector2 pt) {
			float z1 = (p.x - pt.x) / c.x;
			float z2 = (p.y - pt.y) / c.y;

			return (z1 * z1 + z2 * z2) < r * r;
		}


		/// <summary>
		/// Returns null when circles of radii r1 and r2 around p1 and p2, in space scaled by x and
		/// y, do not overlap; otherwise returns where to move p2, away from p1, so the scaled gap
		/// slightly exceeds r1+r2. With x=y=1, p1=(0,0), p2=(3,0) and r1=r2=2: _d≈0.337, result
		/// (4.01,0).
		/// </summary>
		public static Vector2 isHitEllipse(Vector2 p1, Vector2 p2, float r1, float r2, float x, float y) {
			if(x == 0 || y == 0)
				return null;

			float _x = p2.x - p1.x; float _x2 = _x / x;
			float _y = p2.y - p1.y; float _y2 = _y / y;

			float _r = r1 + r2;
			float _xy = _x2 * _x2 + _y2 * _y2;

			if(_xy > _r * _r)
				return null;

			float _d;
			// Coincident centres give no direction, so p2 moves diagonally by the radius sum.
			if(_xy == 0)
            {
				_d = _r;
				_x2 = _y2 = (float)(1 / Sqrt2);
            }
			else
            {
				float _xy_SQRT = IRes.Math.Common.SQRT(_xy);
				_d = (_r + 0.01f) / _xy_SQRT - 1;    //誤差で行ったり来たりするといやなので、ちょっとだけ離す
            }

			return new Vector2(p2.x + _x2 * _d * x, p2.y + _y2 * _d * y);
		}

		public static UnityEngine.Vector2? isHitEllipse(UnityEngine.Vector2 p1, UnityEngine.Vector2 p2, float r1, float r2, float x, float y) {
			if(x == 0 || y == 0)
				return null;

			float _x = p2.x - p1.x; float _x2 = _x / x;
			float _y = p2.y - p1.y; float _y2 = _y / y;

			float _r = r1 + r2;
			float _xy = _x2 * _x2 + _y2 * _y2;

			if(_xy > _r * _r)
				return null;

			float _d;
			if(_xy == 0) {
				_d = _r;
				_x2 = _y2 = (float)(1 / Sqrt2);
			} else {
				float _xy_SQRT = IRes.Math.Common.SQRT(_xy);
				_d = (_r + 0.01f) / _xy_SQRT - 1;    //誤差で行ったり来たりするといやなので、ちょっとだけ離す
			}

			return new UnityEngine.Vector2(p2.x + _x2 * _d * x, p2.y + _y2 * _d * y);
		}

		/// <summary>
		/// Each segment's endpoints must lie on opposite sides of the other segment's line, or on
		/// it; touching endpoints count as crossing.
		/// </summary>
		public static bool isCrossing(Vector2 a1, Vector2 a2, Vector2 b1, Vector2 b2) {
			float _bax = b2.x - b1.x;
			float _bay = b2.y - b1.y;
			float _bx = a2.x - b1.x;
			float _by = a2.y - b1.y;
			float _c1 = _bax * _by - _bx * _bay;

			_bx = a1.x - b1.x;
			_by = a1.y - b1.y;
			float _c2 = _bax * _by - _bx * _bay;

			if(_c1 * _c2 > 0f)
				return false;
			
			_bax = a2.x - a1.x;
			_bay = a2.y - a1.y;
			_bx = -_bx;
			_by = -_by;
			float _c3 = _bax * _by - _bx * _bay;

			_bx = b2.x - a1.x;
			_by = b2.y - a1.y;
			float _c4 = _bax * _by - _bx * _bay;

			return _c3 * _c4 <= 0;
		}

		/// <summary>
		/// _c1 keeps the point's projection within the segment; _c2 is segment length times
		/// perpendicular distance.
		/// </summary>
		public static bool isCrossing(Vector2 a1, Vector2 a2, Vector2 point, float eps = 1.0f) {
			float _bax = a2.x - a1.x;
			float _bay = a2.y - a1.y;
			float _bx = point.x - a1.x;
			float _by = point.y - a1.y;
			float _c1 = _bax * _bx + _bay * _by;

			if(!(_c1 >= 0f && _c1 <= _bax * _bax + _bay * _bay))
				return false;

			float _c2 = _bx * _bay - _bax * _by;

			return System.Math.Abs(_c2) <= eps * eps;
		}

		public static Vector2 getIntersection(Vector2 a1, Vector2 a2, Vector2 b1, Vector2 b2) {
			float _bax = b2.x - b1.x;
			float _bay = b2.y - b1.y;
			float _bx = a2.x - b1.x;
			float _by = a2.y - b1.y;
			float _c1 = _bax * _by - _bx * _bay;

			_bx = a1.x - b1.x;
			_by = a1.y - b1.y;
			float _c2 = _bax * _by - _bx * _bay;

			if(_c1 * _c2 > 0f)
				return null;

			_bax = a2.x - a1.x;
			_bay = a2.y - a1.y;
			_bx = -_bx;
			_by = -_by;
			float _c3 = _bax * _by - _bx * _bay;

			_bx = b2.x - a1.x;
			_by = b2.y - a1.y;
			float _c4 = _bax * _by - _bx * _bay;

			if(_c3 * _c4 > 0f)
				return null;

			// t = _c2/(_c2-_c1) is where the cross value reaches zero along a: for a=(0,0)-(2,0)
			// and b=(1,-1)-(1,1), _c1=-2 and _c2=2, so t=0.5, giving (1,0). A zero difference
			// means collinear segments, answered with b1.
			float _c5 = _c2 - _c1;
			if(_c5 == 0f)
				return new Vector2(b1);

			float _d = _c2 / _c5;

			return new Vector2(_d * _bax + a1.x, _d * _bay + a1.y);
		}
	}
}
