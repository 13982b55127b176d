using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// スプライトアニメーションのデータ型と、読み込んだアニメーションファイルの管理。
/// データの並び：ファイル→シーケンス→フレーム→セル→スプライト→矩形、とユーザーデータ（イベント）
/// </summary>
public class SpriteAnimetion
{
	//シーケンスの最後での動作（それ以外の値は無限ループ）
	public const int O_SEQ_LOOPTYPE_STOP = 1;
	public const int O_SEQ_LOOPTYPE_JUMP = 2;

	/// <summary>
	/// 反転フラグ（OSpriteInfo.m_flip のビット）
	/// </summary>
	public enum FLIP
	{
		H_FLIP = 1,
	}

	/// <summary>
	/// 向きのフラグ（OSpriteInfo.m_flip のビット）
	/// </summary>
	public static class Flip
	{
		public const int RIGHT = 2;
	}

	/// <summary>
	/// 読み込み時の指定フラグ（OSpriteInfo.m_flip のビット）
	/// </summary>
	public enum OSPRITE_LOAD_FLAG
	{
		FOCUS_Y = 2,
	}

	/// <summary>
	/// 色（0～1）。1より大きい値を含む場合は0～255の値として扱う（128が標準の明るさ）
	/// </summary>
	public struct Color
	{
		public float R;
		public float G;
		public float B;
		public float A;

		/// <summary>
		/// If a is left out, 255 is over 1 and forces the 0–255 scaling, so r, g and b must then be
		/// 0–255 as well.
		/// </summary>
		public Color(float r, float g, float b, float a = 255f) {
			// A struct constructor must assign every field before it can call set.
			R = G = B = A = 0f;
			set(r, g, b, a);
		}

		public void set(float r, float g, float b, float a) {
			// One channel over 1 rescales all four. In (255, 0.5, 0, 1) the 0.5 and the 1 are
			// scaled as well.
			if (r > 1f || g > 1f || b > 1f || a > 1f) {
				r *= SpriteAnimePlayer.par_255_1;
				g *= SpriteAnimePlayer.par_255_1;
				b *= SpriteAnimePlayer.par_255_1;
				a *= SpriteAnimePlayer.par_255_1;
			}
			R = r;
			G = g;
			B = b;
			A = a;
		}

		//0～255で1つずつ設定する
		public void setR(byte r) {
			R = r * SpriteAnimePlayer.par_255_1;
		}

		public void setG(byte g) {
			G = g * SpriteAnimePlayer.par_255_1;
		}

		public void setB(byte b) {
			B = b * SpriteAnimePlayer.par_255_1;
		}

		public void setA(byte a) {
			A = a * SpriteAnimePlayer.par_255_1;
		}
	}

	/// <summary>
	/// 画像ファイル。m_unityNameはテクスチャの登録名
	/// </summary>
	public class OFileInfo
	{
		public string m_name;
		public string m_unityName;
	}

	/// <summary>
	/// シーケンス（フレームの並び）
	/// </summary>
	public class OSeqInfo
	{
		public short m_numFrame;
		public short[] m_frameIdxList;
		//全フレームの長さの合計
		public float m_totalFrame;
		public byte m_loopType;
		public short m_loopCount;
		public short m_jumpIdx;
	}

	/// <summary>
	/// フレーム（表示するセルと長さ）
	/// </summary>
	public class OFrameInfo
	{
		public short m_cellIdx;
		public float m_duration;
		public float m_alpha;
		public Matrix4x4 m_mtx;
	}

	/// <summary>
	/// セル（スプライトの組）。m_parentListは親スプライトの番号（-1で親なし）
	/// </summary>
	public class OCellInfo
	{
		public short m_numSprt;
		public short[] m_sprtIdxList;
		public short[] m_parentList;
	}

	/// <summary>
	/// スプライト。角度はラジアン、m_rectIdxが-1なら描画しない
	/// </summary>
	public class OSpriteInfo
	{
		/// <summary>
		/// At -1 the sprite is not drawn until a rectangle index is set.
		/// </summary>
		public short m_rectIdx = -1;
		public short m_posX;
		public short m_posY;
		public float m_angle;
		public float m_scaleX = 1f;
		public float m_scaleY = 1f;
		public short m_orgX;
		public short m_orgY;
		public int m_flip;
		/// <summary>
		/// All four values are 1 or less, so they stay as 0–1 values.
		/// </summary>
		public Color m_color = new Color(1f, 1f, 1f, 1f);
	}

	/// <summary>
	/// 画像上の矩形（ピクセル）
	/// </summary>
	public class ORectInfo
	{
		public short m_srcId;
		public short m_left;
		public short m_top;
		public short m_right;
		public short m_bottom;
	}

	/// <summary>
	/// シーケンス内の時刻に発生するイベント文字列
	/// </summary>
	public class OUserData
	{
		public short m_seq;
		public float m_frame;
		public char[] m_str;
	}

	/// <summary>
	/// アニメーション1つ分のデータ
	/// </summary>
	public class OHeader
	{
		public OFileInfo[] m_filePtr;
		public OSeqInfo[] m_seqPtr;
		public OFrameInfo[] m_framePtr;
		public OCellInfo[] m_cellPtr;
		public OSpriteInfo[] m_sprtPtr;
		public ORectInfo[] m_rectPtr;
		public OUserData[] m_userPtr;
	}

	//読み込んだアニメーションファイル
	static Dictionary<string, byte[]> m_fileCache = new Dictionary<string, byte[]>();

	/// <summary>
	/// アーカイブのアニメーションファイルを読む（一度読んだものは覚えておく）。無ければnull
	/// </summary>
	public static byte[] loadFile(string path) {
		byte[] data;
		// Only successful loads are cached, so a missing file is looked up again on every call.
		if (!m_fileCache.TryGetValue(path, out data)) {
			data = FileLoader.load(path);
			if (data != null) {
				m_fileCache[path] = data;
			}
		}
		return data;
	}

	/// <summary>
	/// Resourcesのアニメーションファイルを読む。無ければnull
	/// </summary>
	public static byte[] loadResourceFile(string path) {
		byte[] data;
		// The prefix keeps Resources entries apart from archive entries with the same path.
		if (!m_fileCache.TryGetValue("Resources:" + path, out data)) {
			data = FileLoader.loadResourcesFile(path);
			if (data != null) {
				m_fileCache["Resources:" + path] = data;
			}
		}
		return data;
	}

	/// <summary>
	/// 覚えているファイルを破棄する
	/// </summary>
	public static void clear() {
		// Drops archive and Resources entries alike, and the next load goes through FileLoader
		// again.
		m_fileCache.Clear();
	}
}
