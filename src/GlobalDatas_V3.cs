/*
 * Static store shared across scenes for the user data, a backup copy of its force formation,
 * development flags, and the last selected series, map and scenario index. saveForce copies the
 * four numbers of every formation slot from the user data into the backup and then writes the
 * local save. loadForce copies them back without saving, and CheckForce reports whether the two
 * match, so the backup serves as the restore point for unsaved formation edits.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// v2のGlobalDatasにあったデータを持つクラス
/// </summary>
public class GlobalDatas_V3
{
	/// <summary>
	/// ロード時に強敵部隊取得情報を入れるデータ
	/// </summary>
	public static PrilaLio.GameConnectProt.v3_load_force_ace_R m_load_force_temp;
	
	/// <summary>
	/// ユーザーデータ
	/// </summary>
	public static UserData_V3 m_userdata = new UserData_V3();
	
	/// <summary>
	/// ユーザーのバックアップデータ
	/// </summary>
	public static UserData_V3 m_backupdata = new UserData_V3();
	
	
	/// <summary>
	/// 開発可能リストから開発したかどうか
	/// </summary>
	public static bool isDevToList = false;
	
	/// <summary>
	/// ユニットタブから開発したかどうか
	/// </summary>
	public static bool isUnitTab = true;
	
	
	/// <summary>
	/// スレッド
	/// </summary>
	protected static System.Threading.Thread m_thread = null;
	
	public static bool m_dummySend = false;

	/// <summary>
	/// 最後にプレイしていたシリーズ
	/// </summary>
	private static int lastSelectSeries = 0;

	/// <summary>
	/// 最後にプレイしていたシナリオのマップ
	/// </summary>
	private static int lastSelectMap = 0;

	/// <summary>
	/// 最後にプレイしていたシナリオ
	/// </summary>
	private static int lastSelectIndex = 0;
	
	/// <summary>
	/// 最後に選択したシナリオマップ情報
	/// </summary>
	public static Dictionary<int , KeyValuePair<int , int>> LastSelectedScenarioMap
	{
		get{
			Dictionary<int, KeyValuePair<int, int>> result = new Dictionary<int, KeyValuePair<int, int>>();
			// Built fresh on every read with one entry keyed by series; for example, series 2, map
			// 5 and index 1 give {2: (5, 1)}. Editing the returned dictionary does not change the
			// stored values.
			result.Add( lastSelectSeries, new KeyValuePair<int, int>(lastSelectMap, lastSelectIndex) );
			return result;
		}
	}
	
	/// <summary>
	/// 最後にプレイしていたシリーズ
	/// </summary>
	public static int LastSelectSeries {
		get {
			return lastSelectSeries;
		}
		set {
			lastSelectSeries = value;
		}
	}
	
	/// <summary>
	/// 最後にプレイしていたシナリオのマップ
	/// </summary>
	public static int LastSelectMap {
		get {
			return lastSelectMap;
		}
		set {
			lastSelectMap = value;
		}
	}
	
	/// <summary>
	/// 最後にプレイしていたシナリオ
	/// </summary>
	public static int LastSelectIndex {
		get {
			return lastSelectIndex;
		}
		set {
			lastSelectIndex = value;
		}
	}

	public static void saveStart( NetworkCommon.EndCallback callback = null )
	{

	}
	
	public static void loadStart()
	{
	}
	
	/// <summary>
	/// 処理終了確認。
	/// </summary>
	/// <returns>The processing end.</returns>
	public static bool isProcessEnd()
	{
		// Returns true unconditionally, so any caller polling it proceeds at once.
		return true; 
	}	
	
	public static void waitProcess()
	{
	}
	
	// データ保存処理
	public static void saveFunc()
	{
	}
	
	// データ読み込み処理
	public static void loadFunc()
	{
	}
	
	/// <summary>
	/// 状態を保存。
	/// </summary>
	public static void saveForce()
	{
		// 保存
		for( int ii = 0; ii < 3; ii++ )
		{
			// Three force groups; the slot count comes from the current user data, so each backup
			// row needs at least that many slots.
			for( int jj = 0; jj < m_userdata.m_force[ii].Length; jj++ )
			{
				m_backupdata.m_force[ii][jj].UnitNumber  = m_userdata.m_force[ii][jj].UnitNumber;
				m_backupdata.m_force[ii][jj].CharNumber  = m_userdata.m_force[ii][jj].CharNumber;
				m_backupdata.m_force[ii][jj].OpNumber    = m_userdata.m_force[ii][jj].OpNumber;
				m_backupdata.m_force[ii][jj].OrderNumber = m_userdata.m_force[ii][jj].OrderNumber;
			}
		}
		
		// The local save is written only after all slots are copied into the backup.
		LocalSaveData_V3.save_file();
	}
	
	/// <summary>
	/// 保存状態を読み込む。
	/// </summary>
	public static void loadForce()
	{
		// 戻す
		for( int ii = 0; ii < 3; ii++ )
		{
			// Restores the working formation from the backup; unlike saveForce, it does not touch
			// the local save file.
			for( int jj = 0; jj < m_userdata.m_force[ii].Length; jj++ )
			{
				m_userdata.m_force[ii][jj].UnitNumber  = m_backupdata.m_force[ii][jj].UnitNumber;
				m_userdata.m_force[ii][jj].CharNumber  = m_backupdata.m_force[ii][jj].CharNumber;
				m_userdata.m_force[ii][jj].OpNumber    = m_backupdata.m_force[ii][jj].OpNumber;
				m_userdata.m_force[ii][jj].OrderNumber = m_backupdata.m_force[ii][jj].OrderNumber;
			}
		}
	}

	/// <summary>
	/// 保存状態と現在の状態が同一か判定する。
	/// </summary>
	/// <returns><c>true</c> if is save force; otherwise, <c>false</c>.</returns>
	public static bool CheckForce()
	{
		// Starts true and is ANDed with every field comparison without an early exit, so one
		// differing number in any slot makes the result false.
		bool ret = true;
		
		// 比較
		for( int ii = 0; ii < 3; ii++ )
		{
			for( int jj = 0; jj < m_userdata.m_force[ii].Length; jj++ )
			{
				ret &= ( m_userdata.m_force[ii][jj].UnitNumber  == m_backupdata.m_force[ii][jj].UnitNumber );
				ret &= ( m_userdata.m_force[ii][jj].CharNumber  == m_backupdata.m_force[ii][jj].CharNumber );
				ret &= ( m_userdata.m_force[ii][jj].OpNumber    == m_backupdata.m_force[ii][jj].OpNumber );
				ret &= ( m_userdata.m_force[ii][jj].OrderNumber == m_backupdata.m_force[ii][jj].OrderNumber );
			}
		}
		
		return ret;
	}
	
	/// <summary>
	/// 再読込を行う。
	/// </summary>
	public static void recover()
	{
	}

	public static void Debug_SaveDataClear()
	{
		// Replaces both objects outright; code holding the old instances keeps seeing the old
		// data.
		m_userdata = new UserData_V3();
		m_backupdata = new UserData_V3();
	}
}
