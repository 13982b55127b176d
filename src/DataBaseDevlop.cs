/*
 * Keeps a static, in-memory list of develop records built from server data through
 * createObject(develop_data) and addInfo. addInfo replaces an entry with the same id or appends a
 * new one. Lookups by id or index fall back to a shared dummy record when nothing matches, while
 * searchItemIDInfo returns every record that matches a unit and, optionally, a target.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using PrilaLio;

/// <summary>
/// Devlop.
/// </summary>
class DataBaseDevlop
{

	public class DevlopInfo
	{
		/// <summary>
		/// unique id
		/// </summary>
		public int m_id = 0;
		/// <summary>
		/// model id
		/// </summary>
		public int m_unit_id = 0;
		/// <summary>
		/// target id
		/// </summary>
		public int m_target_id = 0;
		public byte m_lv = 0;
		public string m_end_time = string.Empty;
		public string m_start_time = string.Empty;
		public int m_event_id = 0;
		public long m_point = 0;
		public int m_stage_no = 0;

		public static object createObject()
		{
			return new DevlopInfo();
		}

		public static DevlopInfo createObject(GameConnectProt.develop_data r)
		{
			DevlopInfo i = new DevlopInfo();
			i.m_id = r.id;
			i.m_unit_id = r.unit_id;
			i.m_target_id = r.target_id;
			i.m_lv = r.lv;
			i.m_end_time = r.end_time;
			i.m_start_time = r.start_time;
			i.m_event_id = r.event_id;
			i.m_point = long.Parse(r.point ?? "0");
			// Stored shifted down by one, so a server stage of 0 becomes -1, which isBuild treats
			// as no stage requirement.
			i.m_stage_no = r.stage_no - 1;
			return i;
		}

		/// <summary>
		/// The points threshold counts only when the record's event id matches, but a missing stage
		/// or a non-positive point passes whatever the event. Example: with m_event_id 3, stage
		/// index 0, m_point 50 and points [60], event 3 gives true and event 4 gives false.
		/// </summary>
		public bool isBuild(int event_id, List<long> points)
		{
			return m_stage_no < 0
				|| m_point <= 0
				|| (m_event_id == event_id
				&& points.Count > m_stage_no
				&& points[m_stage_no] >= m_point);
		}
	}

	public static List<DevlopInfo> m_devlopInfoList = new List<DevlopInfo>();

	public static DevlopInfo m_dummy = new DevlopInfo();

	public static int m_byteSize = 0;

	public static DevlopInfo searchIDInfo(int id)
	{
		DevlopInfo ret = m_devlopInfoList.Find((info) => info.m_id == id);
		if (ret != null )
		{
			return ret;
		}
		return m_dummy;
	}

	public static List<DevlopInfo> searchItemIDInfo(long unit_id, long target_id = -1)
	{

		List<DevlopInfo> ret = new List<DevlopInfo>();
		// A target_id of -1, the default, matches any target, and both ids are cast to int before
		// comparing. When nothing matches the result is an empty list, not the dummy.
		ret = m_devlopInfoList.Where(info => info.m_unit_id == (int)unit_id && (target_id == -1 ||info.m_target_id == (int)target_id)).ToList();
		return ret;
	}

	/// <summary>
	/// 情報を返す.
	/// </summary>
	/// <param name="index"></param>
	/// <returns></returns>
	public static DevlopInfo getInfo(int index)
	{
		if (index >= m_devlopInfoList.Count) {	return m_dummy;}
		DevlopInfo info = m_devlopInfoList[index];
		if (info == null) { return m_dummy; }
		return info;
	}

	/// <summary>
	/// ユニット数を返す.
	/// </summary>
	/// <returns></returns>
	public static int InfoNum()
	{
		if (m_devlopInfoList == null) { return 0; }
		return m_devlopInfoList.Count;
	}

	/// <summary>
	/// 情報の追加
	/// </summary>
	/// <returns></returns>
	public static void addInfo(DevlopInfo info)
	{
		if (m_devlopInfoList != null)
		{
			int index = m_devlopInfoList.FindIndex(i => i.m_id == info.m_id);

			if (index == -1)
			{
				m_devlopInfoList.Add(info);
			}
			else
			{
				m_devlopInfoList[index] = info;
			}
		}
	}

	public static void clear()
	{
		if (m_devlopInfoList != null)
		{
			m_devlopInfoList.Clear();
			System.GC.Collect();
		}
	}
}
