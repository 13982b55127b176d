/*
 * Four-float struct holding x, y, z and w, with only a constructor.
 */
namespace IRes.Math
{
	/// <summary>
	/// IResの4次元ベクトル（アニメーションのキー値に使う）
	/// </summary>
	public struct Vector4
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Vector4(float _x, float _y, float _z, float _w) {
			x = _x;
			y = _y;
			z = _z;
			w = _w;
		}
	}
}
