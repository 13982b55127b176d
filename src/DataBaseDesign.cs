/*
 * Keeps a static, in-memory table of design records. create() loads the records from a
 * design.bytes database file, drops rows that have no first part, sorts the rest by first part,
 * and records where each part id's run starts. Records from the server arrive through
 * createObject(design_base_param) and addInfo. Lookups by id or by index return a shared dummy
 * record when nothing matches. getDataBase and setDataBase write and read the list through
 * CacheCommon in one fixed field order, so the two must stay in step.
 */
using PrilaLio;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Design
/// </summary>
class DataBaseDesign
{
	/// <summary>
	/// One design row. create(byte[], int) fills it from the database file and createObject fills
	/// it from a server record; only the server path sets the times, point and stage.
	/// </summary>
	public class DesignInfo : DBAccess.DataBaseStructInterface
	{
		/// <summary>
		/// ID
		/// </summary>
		public int m_id = 0;
		/// <summary>
		/// パーツ
		/// </summary>
		public long m_unit_id_1 = 0;
		/// <summary>
		/// パーツ
		/// </summary>
		public int m_unit_id_2 = 0;
		/// <summary>
		/// 施しユニットID
		/// </summary>
		public int m_design_unit_id = 0;
		/// <summary>
		/// ポイント
		/// </summary>
		public long m_point = 0;
		/// <summary>
		/// ステージ
		/// </summary>
		public int m_stage_no = 0;
		/// <summary>
		/// Levels and design count default to 1, not 0, so a row built without them reads as level
		/// 1 with one design.
		/// </summary>
		public byte m_unit_lv_1 = 1;
		public byte m_unit_lv_2 = 1;
		public byte m_design_num = 1;
		public string m_end_time = string.Empty;
		public string m_start_time = string.Empty;

		public int ID
		{
			get { return this.m_id; }
			set { this.m_id = value; }
		}

		public long PARTS1
		{
			get { return this.m_unit_id_1; }
			set { this.m_unit_id_1 = value; }
		}
		
		public int PARTS2
		{
			get { return this.m_unit_id_2; }
			set { this.m_unit_id_2 = value; }
		}
		
		public int DESIGNID
		{
			get { return this.m_design_unit_id; }
			set { this.m_design_unit_id = value; }
		}
		
		public byte LEVEL1
		{
			get { return this.m_unit_lv_1; }
			set { this.m_unit_lv_1 = value; }
		}
		
		public byte LEVEL2
		{
			get { return this.m_unit_lv_2; }
			set { this.m_unit_lv_2 = value; }
		}
		
		public byte DESIGNNUM
		{
			get { return this.m_design_num; }
			set { this.m_design_num = value; }
		}

		/// <summary>
		/// 設定
		/// </summary>
		/// <param name="buffer"></param>
		public void create(byte[] buffer, int offset)
		{
			// Reads a fixed 19-byte record: four 4-byte ints, then three single bytes, in this
			// order. PARTS1 is read as a 32-bit value and widened to long. The offset must leave
			// at least 19 bytes, or the reads throw.
			this.ID = System.BitConverter.ToInt32(buffer, offset);
			offset += 4;
			this.PARTS1 = System.BitConverter.ToInt32(buffer, offset);
			offset += 4;
			this.PARTS2 = System.BitConverter.ToInt32(buffer, offset);
			offset += 4;
			this.DESIGNID = System.BitConverter.ToInt32(buffer, offset);
			offset += 4;
			this.LEVEL1 = buffer[offset];
			offset++;
			this.LEVEL2 = buffer[offset];
			offset++;
			this.DESIGNNUM = buffer[offset];
			offset++;
			// Stores the offset just past this record in the shared static m_byteSize; each call
			// overwrites it.
			DataBaseDesign.m_byteSize = offset;
		}

		/// <summary>
		/// Parameterless factory that both create methods pass to DBAccess.loadDataBase.
		/// </summary>
		public static object createObject()
		{
			return new DesignInfo();
		}

		public static DesignInfo createObject(GameConnectProt.design_base_param r)
		{
			DesignInfo i = new DesignInfo();
			i.m_id = r.id;
			i.m_unit_id_1 = r.unit_id_1;
			i.m_unit_id_2 = r.unit_id_2;
			i.m_design_unit_id = r.design_unit_id;
			i.m_unit_lv_1 = r.unit_lv_1;
			i.m_unit_lv_2 = r.unit_lv_2;
			i.m_design_num = r.design_num;
			i.m_end_time = r.end_time;
			i.m_start_time = r.start_time;
			// A null point string counts as 0; a non-numeric string makes long.Parse throw a
			// FormatException.
			i.m_point = long.Parse(r.point ?? "0");
			// Server stage numbers are shifted down by one so that isBuild can index the points
			// list directly. A server value of 0 becomes -1, which isBuild treats as no stage
			// requirement.
			i.m_stage_no = r.stage_no - 1;
			return i;
		}

		/// <summary>
		/// 比較
		/// </summary>
		/// <param name="info1"></param>
		/// <param name="info2"></param>
		/// <returns></returns>
		public static bool comp(DesignInfo info1, DesignInfo info2)
		{
			// Two nulls also compare unequal. Start and end times are not compared, so records
			// that differ only in their times count as equal.
			if ((info1 == null) || (info2 == null)) { return false; }
			if (info1.m_id != info2.m_id) { return false; }
			if (info1.m_unit_id_1 != info2.m_unit_id_1) { return false; }
			if (info1.m_unit_id_2 != info2.m_unit_id_2) { return false; }
			if (info1.m_design_unit_id != info2.m_design_unit_id) { return false; }
			if (info1.m_unit_lv_1 != info2.m_unit_lv_1) { return false; }
			if (info1.m_unit_lv_2 != info2.m_unit_lv_2) { return false; }
			if (info1.m_design_num != info2.m_design_num) { return false; }
			if (info1.m_point != info2.m_point) { return false; }
			if (info1.m_stage_no != info2.m_stage_no) { return false; }
			return true;
		}

		/// <summary>
		/// byteサイズの取得
		/// </summary>
		/// <returns></returns>
		public int getSize()
		{
			return 0;
		}

		/// <summary>
		/// 現在の値でバイト配列を吐き出す.
		/// </summary>
		/// <returns></returns>
		public byte[] getBytes()
		{
			return null;
		}

		/// <summary>
		/// True when there is no stage (m_stage_no below 0), no point threshold (m_point 0 or
		/// less), or the points entry for the stage reaches the threshold. Example: server stage 2
		/// gives index 1; with points [10, 30] and m_point 25, 30 &gt;= 25, so it returns true.
		/// With points [10] the count check fails and it returns false. A default object (point 0)
		/// always returns true, before points is touched.
		/// </summary>
		public bool isBuild(List<long> points)
		{
			return m_stage_no < 0
				|| m_point <= 0
				|| (points.Count > m_stage_no
				&& points[m_stage_no] >= m_point);
		}
	}

	/// <summary>
	/// Shared table read by every lookup. create() replaces it wholesale, while clear() and
	/// setDataBase empty it in place.
	/// </summary>
	public static List<DesignInfo> m_designInfoList = new List<DesignInfo>();

	/// <summary>
	/// Shared fallback returned on every miss; a caller that modifies it changes what all later
	/// misses return.
	/// </summary>
	public static DesignInfo m_dummy = new DesignInfo();

	public static int m_byteSize = 0;

	public static DesignInfo[] create(string path)
	{
		return DBAccess.loadDataBase<DesignInfo>(path, DesignInfo.createObject);
	}

	/// <summary>
	/// 作成
	/// </summary>
	public static void create()
	{
		// Rows whose first part id is 0 are dropped before sorting, so the skip index built by
		// sortParts1 covers only the remaining rows.
		m_designInfoList = DBAccess.loadDataBase<DesignInfo>(GameResourcesRoot.DATA_BASE_PATH + "design.bytes", DesignInfo.createObject).ToList();
		m_designInfoList.RemoveAll(info =>
		{
			if (info.m_unit_id_1 == 0)
			{
				return true;
			}
			return false;
		});
		sortParts1();
	}

	public static DesignInfo searchIDInfo(long id)
	{
		// Returns the first row with this id; the long argument is compared against the int m_id.
		DesignInfo ret = m_designInfoList.Find((info) => info.m_id == id);
		if (ret != null)
		{
			return ret;
		}
		return m_dummy;
	}

	/// <summary>
	/// 情報を返す.
	/// </summary>
	/// <param name="index"></param>
	/// <returns></returns>
	public static DesignInfo getInfo(int index)
	{
		// Any index at or past the end gets the dummy instead of an exception.
		if (index >= m_designInfoList.Count) { return m_dummy; }
		DesignInfo info = m_designInfoList[index];
		if (info == null) { return m_dummy; }
		return info;
	}

	/// <summary>
	/// ユニット数を返す.
	/// </summary>
	/// <returns></returns>
	public static int InfoNum()
	{
		if (m_designInfoList == null) { return 0; }
		return m_designInfoList.Count;
	}

	/// <summary>
	/// 情報の追加
	/// </summary>
	/// <returns></returns>
	public static void addInfo(DesignInfo info)
	{
		if (m_designInfoList != null)
		{
			// Matches on id, so several entries per part 1 can be kept. The sort order and
			// m_skipIndexList are not updated here.
			int index = m_designInfoList.FindIndex(i => i.m_id == info.m_id);

			if (index == -1)
			{
				m_designInfoList.Add(info);
			}
			else
			{
				m_designInfoList[index] = info;
			}
		}
	}

	public static void clear()
	{
		if (m_designInfoList != null)
		{
			m_designInfoList.Clear();
			// Forces a full garbage collection right after the list is emptied.
			System.GC.Collect();
		}
	}

	/// <summary>
	/// Marks the start position of one run of equal part ids in the sorted list, so a caller can
	/// jump to the first row for a part.
	/// </summary>
	public struct SkipData
	{
		public long m_unitId;
		public int m_startIndex;
	}

	/// <summary>
	/// Rebuilt by sortParts1 or sortParts2, so it holds part-1 or part-2 ids depending on which of
	/// the two ran last.
	/// </summary>
	public static List<SkipData> m_skipIndexList = new List<SkipData>();

	public static void sortParts1()
	{
		// List.Sort is not stable, so rows that share a part id may come out in any order within
		// their run.
		m_designInfoList.Sort(delegate(DesignInfo x, DesignInfo y)
		{
			if (x.m_unit_id_1 < y.m_unit_id_1)
			{
				return -1;
			}
			else if (x.m_unit_id_1 > y.m_unit_id_1)
			{
				return 1;
			}
			return 0;
		});

		m_skipIndexList.Clear();
		// Seeds the index with the first row; the loop below then finds that id already recorded
		// and skips it.
		if (m_skipIndexList.Count == 0 && m_designInfoList.Count > 0)
		{
			SkipData d = new SkipData();
			d.m_unitId = m_designInfoList[0].m_unit_id_1;
			d.m_startIndex = 0;
			m_skipIndexList.Add(d);
		}
		bool rf = true;
		// Adds an entry at the first row of each id not yet recorded, and because the list is
		// sorted this is the start of each run. Example: part ids 5, 5, 7 give (5, 0) and (7, 2).
		for (int i = 0; i < m_designInfoList.Count; i++)
		{
			for (int j = 0; j < m_skipIndexList.Count; j++)
			{
				if (m_designInfoList[i].m_unit_id_1 == m_skipIndexList[j].m_unitId)
				{
					rf = false;
					break;
				}
			}
			if (rf)
			{
				SkipData d = new SkipData();
				d.m_unitId = m_designInfoList[i].m_unit_id_1;
				d.m_startIndex = i;
				m_skipIndexList.Add(d);
			}
			rf = true;
		}
	}

	public static void sortParts2()
	{
		// Same steps as sortParts1 but keyed on the second part id; it overwrites the shared skip
		// index.
		m_designInfoList.Sort(delegate(DesignInfo x, DesignInfo y)
		{
			if (x.m_unit_id_2 < y.m_unit_id_2)
			{
				return -1;
			}
			else if (x.m_unit_id_2 > y.m_unit_id_2)
			{
				return 1;
			}
			return 0;
		});

		m_skipIndexList.Clear();
		if (m_skipIndexList.Count == 0 && m_designInfoList.Count > 0)
		{
			SkipData d = new SkipData();
			d.m_unitId = m_designInfoList[0].m_unit_id_2;
			d.m_startIndex = 0;
			m_skipIndexList.Add(d);
		}
		bool rf = true;
		for (int i = 0; i < m_designInfoList.Count; i++)
		{
			for (int j = 0; j < m_skipIndexList.Count; j++)
			{
				if (m_designInfoList[i].m_unit_id_2 == m_skipIndexList[j].m_unitId)
				{
					rf = false;
					break;
				}
			}
			if (rf)
			{
				SkipData d = new SkipData();
				d.m_unitId = m_designInfoList[i].m_unit_id_2;
				d.m_startIndex = i;
				m_skipIndexList.Add(d);
			}
			rf = true;
		}
	}

	/// <summary>
	/// データベースをbyte化する
	/// </summary>
	/// <returns></returns>
	public static byte[] getDataBase()
	{
		List<byte> bytes = new List<byte>();
		for (int i = 0; i < m_designInfoList.Count; ++i)
		{
			// Fields are written in the exact order setDataBase reads them. Point, stage and times
			// are not written, so they come back at their defaults after a round trip.
			bytes.AddRange(CacheCommon.createBuffer(m_designInfoList[i].m_id, -1));
			bytes.AddRange(CacheCommon.createBuffer(m_designInfoList[i].m_unit_id_1, -1));
			bytes.AddRange(CacheCommon.createBuffer(m_designInfoList[i].m_unit_id_2, -1));
			bytes.AddRange(CacheCommon.createBuffer(m_designInfoList[i].m_design_unit_id, -1));
			bytes.AddRange(CacheCommon.createBuffer(m_designInfoList[i].m_unit_lv_1, -1));
			bytes.AddRange(CacheCommon.createBuffer(m_designInfoList[i].m_unit_lv_2, -1));
			bytes.AddRange(CacheCommon.createBuffer(m_designInfoList[i].m_design_num, -1));
		}
		return bytes.ToArray();
	}

	/// <summary>
	/// データベースをbyteで適応する.
	/// </summary>
	/// <param name="buffer"></param>
	/// <param name="offset"></param>
	public static void setDataBase(byte[] buffer, int offset)
	{
		// Replaces the whole table; the skip index is not rebuilt here.
		m_designInfoList.Clear();
		while (true)
		{
			// Each loadBuffer call passes the advanced offset back through its out parameter, so
			// the loop stops once the reads reach the end of the buffer.
			if (offset >= buffer.Length) { break; }
			DesignInfo i = new DesignInfo();
			i.m_id = CacheCommon.loadBuffer(buffer, offset, -1, out offset, i.m_id);
			i.m_unit_id_1 = CacheCommon.loadBuffer(buffer, offset, -1, out offset, i.m_unit_id_1);
			i.m_unit_id_2 = CacheCommon.loadBuffer(buffer, offset, -1, out offset, i.m_unit_id_2);
			i.m_design_unit_id = CacheCommon.loadBuffer(buffer, offset, -1, out offset, i.m_design_unit_id);
			i.m_unit_lv_1 = CacheCommon.loadBuffer(buffer, offset, -1, out offset, i.m_unit_lv_1);
			i.m_unit_lv_2 = CacheCommon.loadBuffer(buffer, offset, -1, out offset, i.m_unit_lv_2);
			i.m_design_num = CacheCommon.loadBuffer(buffer, offset, -1, out offset, i.m_design_num);
			m_designInfoList.Add(i);
		}
	}
}
