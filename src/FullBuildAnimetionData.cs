/*
 * Holds precomputed sprite geometry: m_frame is indexed by sequence, then frame. Each FrameData
 * lists its CellData sprites, each with four corner vertices, an RGBA colour, a UV rectangle and
 * an image index.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 全シーケンス・全フレームのスプライト頂点を計算済みにしたデータ（SpriteAnimePlayer.fullBuildで作る）
/// </summary>
public class FullBuildAnimetionData
{
	/// <summary>
	/// スプライト1枚分（4頂点・色・UV・画像番号）
	/// </summary>
	public class CellData
	{
		public Vector3[] vec;
		public float cr, cg, cb, ca;
		public float u0, v0, u1, v1;
		public short idx;

		public CellData(Vector3 rd, Vector3 ru, Vector3 ld, Vector3 lu, float r, float g, float b, float a, float _u0, float _v0, float _u1, float _v1, short _idx) {
			// The order is rd, ru, ld, lu, so vec[0] is rd and vec[3] is lu.
			vec = new Vector3[] { rd, ru, ld, lu };
			cr = r;
			cg = g;
			cb = b;
			ca = a;
			u0 = _u0;
			v0 = _v0;
			u1 = _u1;
			v1 = _v1;
			idx = _idx;
		}
	}

	/// <summary>
	/// フレーム1つ分のスプライト
	/// </summary>
	public class FrameData
	{
		public List<CellData> datas = new List<CellData>();
	}

	//[シーケンス][フレーム]
	public List<List<FrameData>> m_frame = new List<List<FrameData>>();
}
