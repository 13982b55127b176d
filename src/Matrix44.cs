/*
 * Builds and combines 4x4 transforms for IRes drawing, keeping each in a Unity Matrix4x4 whose
 * last column holds the translation. The factory methods start from the identity, fill only the
 * entries they need, and set m_isScale or m_isRotation. Products OR those flags together and
 * inverse copies them, so once any part of a chain scales or rotates, the result stays marked.
 * transform applies the matrix to a point, translation included.
 */
using Matrix4x4 = UnityEngine.Matrix4x4;

namespace IRes.Math
{
	/// <summary>
	/// IResの4x4行列。ベクトルは行ベクトルとして左から掛け（v * M）、A * B は「Aの後にB」を表す。
	/// data は同じ変換をUnityの列ベクトル形式で持つ（data.m03 が X 移動量）。
	/// m_isRotation / m_isScale が共に false なら移動だけの行列として描画が簡略化される。
	/// </summary>
	public class Matrix44
	{
		public Matrix4x4 data;
		/// <summary>
		/// Only createScale, createRotationZ, products and inverse set these flags; writing entries
		/// through the indexer or transX/Y/Z leaves them as they were.
		/// </summary>
		public bool m_isRotation;
		public bool m_isScale;

		public Matrix44() {
			data = identityData();
		}

		/// <summary>
		/// Unityの行列から作る。回転・拡縮フラグは呼び出し側が設定する
		/// </summary>
		public Matrix44(Matrix4x4 m) {
			data = m;
		}

		/// <summary>
		/// 要素（dataと同じ行・列の並び）
		/// </summary>
		public float this[int row, int column] {
			get { return data[row, column]; }
			set { data[row, column] = value; }
		}

		public float transX { get { return data.m03; } set { data.m03 = value; } }
		public float transY { get { return data.m13; } set { data.m13 = value; } }
		public float transZ { get { return data.m23; } set { data.m23 = value; } }

		static Matrix4x4 identityData() {
			// new Matrix4x4() is all zeros, so only the diagonal needs setting to get the
			// identity.
			Matrix4x4 m = new Matrix4x4();
			m.m00 = 1f;
			m.m11 = 1f;
			m.m22 = 1f;
			m.m33 = 1f;
			return m;
		}

		public static Matrix44 identity() {
			return new Matrix44();
		}

		public static Matrix44 createTranslate(float x, float y, float z = 0f) {
			Matrix44 m = new Matrix44();
			m.data.m03 = x;
			m.data.m13 = y;
			m.data.m23 = z;
			return m;
		}

		public static Matrix44 createTranslate(Vector3 v) {
			return createTranslate(v.x, v.y, v.z);
		}

		public static Matrix44 createScale(float x, float y, float z) {
			Matrix44 m = new Matrix44();
			m.data.m00 = x;
			m.data.m11 = y;
			m.data.m22 = z;
			m.m_isScale = true;
			return m;
		}

		public static Matrix44 createScale(Vector3 v) {
			return createScale(v.x, v.y, v.z);
		}

		/// <summary>
		/// Z軸回転（ラジアン）。(1,0)は(cos,sin)へ移る
		/// </summary>
		public static Matrix44 createRotationZ(float rad) {
			float c = Common.COSF(rad);
			float s = Common.SINF(rad);
			Matrix44 m = new Matrix44();
			m.data.m00 = c;
			m.data.m01 = -s;
			m.data.m10 = s;
			m.data.m11 = c;
			m.m_isRotation = true;
			return m;
		}

		public static Matrix44 createRotationZDeg(float deg) {
			return createRotationZ(Common.GET_RADIAN(deg));
		}

		/// <summary>
		/// 逆行列。正則でない場合は単位行列を返す
		/// </summary>
		public static Matrix44 inverse(Matrix44 src) {
			// Gauss-Jordan elimination on [src | I]: columns 0-3 hold src, and columns 4-7 start
			// as the identity and end as the inverse.
			float[,] a = new float[4, 8];
			for (int r = 0; r < 4; r++) {
				for (int c = 0; c < 4; c++) {
					a[r, c] = src.data[r, c];
				}
				a[r, 4 + r] = 1f;
			}
			for (int c = 0; c < 4; c++) {
				// Partial pivoting picks the row at or below c with the largest absolute entry in
				// column c and swaps it up, so the division by d is not by a tiny number.
				int p = c;
				for (int r = c + 1; r < 4; r++) {
					if (Common.ABS(a[r, c]) > Common.ABS(a[p, c])) {
						p = r;
					}
				}
				// Only an exactly zero pivot counts as singular; that case returns a fresh
				// identity with both flags false.
				if (a[p, c] == 0f) {
					return identity();
				}
				for (int k = 0; k < 8; k++) {
					float t = a[c, k];
					a[c, k] = a[p, k];
					a[p, k] = t;
				}
				float d = a[c, c];
				for (int k = 0; k < 8; k++) {
					a[c, k] /= d;
				}
				// Clears column c in every other row, so the left block ends as the identity.
				for (int r = 0; r < 4; r++) {
					if (r == c || a[r, c] == 0f) {
						continue;
					}
					float f = a[r, c];
					for (int k = 0; k < 8; k++) {
						a[r, k] -= f * a[c, k];
					}
				}
			}
			Matrix44 m = new Matrix44();
			for (int r = 0; r < 4; r++) {
				for (int c = 0; c < 4; c++) {
					m.data[r, c] = a[r, 4 + c];
				}
			}
			m.m_isRotation = src.m_isRotation;
			m.m_isScale = src.m_isScale;
			return m;
		}

		/// <summary>
		/// a を適用した後に b を適用する行列
		/// </summary>
		public static Matrix44 operator *(Matrix44 a, Matrix44 b) {
			Matrix44 m = new Matrix44();
			for (int r = 0; r < 4; r++) {
				for (int c = 0; c < 4; c++) {
					float v = 0f;
					for (int k = 0; k < 4; k++) {
						// This computes b.data times a.data in Unity's column form, so a point
						// goes through a first. For example, createScale(2,2,1) *
						// createTranslate(5,0,0) takes (1,0,0) to (2,0,0), then to (7,0,0).
						v += b.data[r, k] * a.data[k, c];
					}
					m.data[r, c] = v;
				}
			}
			m.m_isRotation = a.m_isRotation || b.m_isRotation;
			m.m_isScale = a.m_isScale || b.m_isScale;
			return m;
		}

		/// <summary>
		/// 座標を変換する（移動を含む）
		/// </summary>
		public Vector3 transform(Vector3 v) {
			return new Vector3(
				data.m00 * v.x + data.m01 * v.y + data.m02 * v.z + data.m03,
				data.m10 * v.x + data.m11 * v.y + data.m12 * v.z + data.m13,
				data.m20 * v.x + data.m21 * v.y + data.m22 * v.z + data.m23);
		}
	}
}
