/*
 * Parses a binary sprite animation into an OHeader of seven tables (image files, sequences,
 * frames, cells, sprites, rects, user data) and serves lookups over them. Both file loaders fetch
 * bytes through SpriteAnimetion and hand them to LoadFromBuffer. LoadFromBuffer reads the tables
 * strictly in file order and assigns m_header only once everything has parsed. Indices stored in
 * one table, such as a sequence's frame indices or a sprite's rect index, point into the other
 * tables. The count getters tolerate a missing header. The other getters dereference m_header: the
 * table getters return null for an index out of range, while the file-name accessors index
 * directly.
 */
using System;
using System.IO;
using UnityEngine;
using static SpriteAnimetion;

/// <summary>
/// スプライトアニメーション1つ分のデータ。
/// ファイルの形式（リトルエンディアン、件数はshort、文字列は長さ付きUTF-8）：
///  画像ファイル（名前）、シーケンス（フレーム数・フレーム番号・ループ種別byte・ループ回数・ジャンプ先）、
///  フレーム（セル番号・長さfloat・アルファfloat・行列float×16 行優先）、
///  セル（スプライト数・スプライト番号・親番号）、
///  スプライト（矩形番号・位置x,y（short）・角度・拡縮x,y（float）・原点x,y（short）・反転byte・色r,g,b,a（float））、
///  矩形（画像番号・左・上・右・下）、ユーザーデータ（シーケンス番号・時刻float・文字列）の順に並ぶ
/// </summary>
public class Animetion
{
	/// <summary>
	/// Null until a LoadFromBuffer succeeds; a failed load leaves any earlier header in place.
	/// </summary>
	public OHeader m_header = null;
	//fullBuildで作る描画済み頂点データ
	public FullBuildAnimetionData m_buildData = null;

	/// <summary>
	/// アーカイブから読む
	/// </summary>
	public bool LoadFromFile(string filename) {
		// With no bytes it returns false without touching m_header.
		byte[] data = SpriteAnimetion.loadFile(filename);
		if (data == null) {
			return false;
		}
		return LoadFromBuffer(data);
	}

	/// <summary>
	/// Resourcesから読む
	/// </summary>
	public bool LoadFromFileResouce(string filename) {
		byte[] data = SpriteAnimetion.loadResourceFile(filename);
		if (data == null) {
			return false;
		}
		return LoadFromBuffer(data);
	}

	/// <summary>
	/// データを解析する。形式が壊れていればfalse（データは読まない）
	/// </summary>
	public bool LoadFromBuffer(byte[] buffer) {
		// Only truncated data, an out-of-range frame index in the total pass and a negative count
		// are turned into false; any other exception reaches the caller.
		try {
			using (BinaryReader r = new BinaryReader(new MemoryStream(buffer))) {
				OHeader h = new OHeader();
				// Counts are signed shorts; a count of -1 makes the array allocation throw
				// OverflowException, which the catch turns into false.
				h.m_filePtr = new OFileInfo[r.ReadInt16()];
				for (int i = 0; i < h.m_filePtr.Length; i++) {
					h.m_filePtr[i] = new OFileInfo();
					// BinaryReader.ReadString reads a 7-bit-encoded byte length and then UTF-8
					// bytes; m_unityName starts as the stored name until setUnityTextureHandle
					// replaces it.
					h.m_filePtr[i].m_name = r.ReadString();
					h.m_filePtr[i].m_unityName = h.m_filePtr[i].m_name;
				}
				h.m_seqPtr = new OSeqInfo[r.ReadInt16()];
				for (int i = 0; i < h.m_seqPtr.Length; i++) {
					OSeqInfo s = new OSeqInfo();
					s.m_numFrame = r.ReadInt16();
					s.m_frameIdxList = readShorts(r, s.m_numFrame);
					s.m_loopType = r.ReadByte();
					s.m_loopCount = r.ReadInt16();
					s.m_jumpIdx = r.ReadInt16();
					h.m_seqPtr[i] = s;
				}
				h.m_framePtr = new OFrameInfo[r.ReadInt16()];
				for (int i = 0; i < h.m_framePtr.Length; i++) {
					OFrameInfo f = new OFrameInfo();
					f.m_cellIdx = r.ReadInt16();
					f.m_duration = r.ReadSingle();
					f.m_alpha = r.ReadSingle();
					f.m_mtx = new Matrix4x4();
					for (int k = 0; k < 16; k++) {
						// Row-major fill: k = 5 lands at row 1, column 1, and k = 3 at row 0,
						// column 3.
						f.m_mtx[k / 4, k % 4] = r.ReadSingle();
					}
					h.m_framePtr[i] = f;
				}
				h.m_cellPtr = new OCellInfo[r.ReadInt16()];
				for (int i = 0; i < h.m_cellPtr.Length; i++) {
					OCellInfo c = new OCellInfo();
					c.m_numSprt = r.ReadInt16();
					// All m_numSprt sprite indices come first and then all parent indices, as two
					// runs rather than interleaved pairs.
					c.m_sprtIdxList = readShorts(r, c.m_numSprt);
					c.m_parentList = readShorts(r, c.m_numSprt);
					h.m_cellPtr[i] = c;
				}
				h.m_sprtPtr = new OSpriteInfo[r.ReadInt16()];
				for (int i = 0; i < h.m_sprtPtr.Length; i++) {
					OSpriteInfo s = new OSpriteInfo();
					s.m_rectIdx = r.ReadInt16();
					s.m_posX = r.ReadInt16();
					s.m_posY = r.ReadInt16();
					s.m_angle = r.ReadSingle();
					s.m_scaleX = r.ReadSingle();
					s.m_scaleY = r.ReadSingle();
					s.m_orgX = r.ReadInt16();
					s.m_orgY = r.ReadInt16();
					s.m_flip = r.ReadByte();
					s.m_color = new SpriteAnimetion.Color(r.ReadSingle(), r.ReadSingle(), r.ReadSingle(), r.ReadSingle());
					h.m_sprtPtr[i] = s;
				}
				h.m_rectPtr = new ORectInfo[r.ReadInt16()];
				for (int i = 0; i < h.m_rectPtr.Length; i++) {
					ORectInfo rc = new ORectInfo();
					rc.m_srcId = r.ReadInt16();
					rc.m_left = r.ReadInt16();
					rc.m_top = r.ReadInt16();
					rc.m_right = r.ReadInt16();
					rc.m_bottom = r.ReadInt16();
					h.m_rectPtr[i] = rc;
				}
				h.m_userPtr = new OUserData[r.ReadInt16()];
				for (int i = 0; i < h.m_userPtr.Length; i++) {
					OUserData u = new OUserData();
					u.m_seq = r.ReadInt16();
					u.m_frame = r.ReadSingle();
					// The user string is kept as a char array.
					u.m_str = r.ReadString().ToCharArray();
					h.m_userPtr[i] = u;
				}
				//シーケンスの長さはフレームの長さの合計
				foreach (OSeqInfo s in h.m_seqPtr) {
					s.m_totalFrame = 0f;
					foreach (short idx in s.m_frameIdxList) {
						// Frames are summed once for each time they are listed, e.g. indices [0,
						// 1, 0] with durations 2.0 and 3.5 give 7.5.
						s.m_totalFrame += h.m_framePtr[idx].m_duration;
					}
				}
				// Assigned last, so a half-parsed header never becomes visible.
				m_header = h;
				return true;
			}
		} catch (EndOfStreamException) {
			return false;
		} catch (IndexOutOfRangeException) {
			return false;
		} catch (OverflowException) {
			return false;
		}
	}

	static short[] readShorts(BinaryReader r, int num) {
		short[] list = new short[num];
		for (int i = 0; i < num; i++) {
			list[i] = r.ReadInt16();
		}
		return list;
	}

	/// <summary>
	/// Returns null for a null table, a negative index or one past the end, e.g. index 5 of a
	/// 5-entry table.
	/// </summary>
	static T getAt<T>(T[] list, int idx) where T : class {
		if (list == null || idx < 0 || idx >= list.Length) {
			return null;
		}
		return list[idx];
	}

	public int getNumSrcFile() {
		return m_header == null ? 0 : m_header.m_filePtr.Length;
	}

	public int getNumSeq() {
		return m_header == null ? 0 : m_header.m_seqPtr.Length;
	}

	public int getNumUserData() {
		return m_header == null ? 0 : m_header.m_userPtr.Length;
	}

	public OSeqInfo getSeq(int idx) {
		return getAt(m_header.m_seqPtr, idx);
	}

	public OFrameInfo getFrame(int idx) {
		return getAt(m_header.m_framePtr, idx);
	}

	public OCellInfo getCell(int idx) {
		return getAt(m_header.m_cellPtr, idx);
	}

	public OSpriteInfo getSprite(int idx) {
		return getAt(m_header.m_sprtPtr, idx);
	}

	public ORectInfo getRect(int idx) {
		return getAt(m_header.m_rectPtr, idx);
	}

	/// <summary>
	/// 範囲外ならnull
	/// </summary>
	public OUserData getUserData(int idx) {
		return getAt(m_header.m_userPtr, idx);
	}

	/// <summary>
	/// ファイルに書かれた画像のパス（アニメーションファイルの場所から）
	/// </summary>
	public string getSrcFileName(int idx) {
		// Indexes directly, so an index out of range throws instead of giving null.
		return m_header.m_filePtr[idx].m_name;
	}

	/// <summary>
	/// 画像のファイル名だけ
	/// </summary>
	public string getSrcFileNameOnly(int idx) {
		// Path.GetFileName keeps what follows the last separator, e.g. "img/unit/a.png" gives
		// "a.png".
		return Path.GetFileName(m_header.m_filePtr[idx].m_name);
	}

	public string getUnityTextureHandle(int idx) {
		return m_header.m_filePtr[idx].m_unityName;
	}

	/// <summary>
	/// Changes only the handle; getSrcFileName still returns the name read from the file.
	/// </summary>
	public void setUnityTextureHandle(int idx, string name) {
		m_header.m_filePtr[idx].m_unityName = name;
	}
}
