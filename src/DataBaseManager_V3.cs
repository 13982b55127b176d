/*
 * Keeps a version string for each master database kind in one lazily created instance, and decides
 * whether a given version needs a reload. Callers ask isLoad_Master before loading and record the
 * new value with updateVersion afterwards. reset returns every kind to "000000".
 */
using System;

public class DataBaseManager_V3
{
	public enum DB_TYPE
	{
		ACE_UNIT_DB,
		ACE_CHARA_DB,

		V3CORE_DB,
		V3ITEM_DB,
		SCENARIO_DB,
	}
	
	private static DataBaseManager_V3 m_instance = null;

	protected string m_ace_unitDBVersion = "000000";
	protected string m_ace_charaDBVersion = "000000";

	protected string m_v3_coreDBVersion = "000000";
	protected string m_v3_itemDBVersion = "000000";
	protected string m_v3_scenarioDBVersion = "000000";
	
	public static void init()
	{
		if( m_instance == null )
		{
			m_instance = new DataBaseManager_V3();
		}
	}
	
	public static void reset()
	{
		m_instance = new DataBaseManager_V3();
	}
	
	/// <summary>
	/// Returns true when the stored version, parsed as an integer, is lower than ver: for example,
	/// stored "000000" against "000120" compares 0 &lt; 120. A failure to parse either string
	/// (null, non-digits or overflow) also returns true, so a bad value forces a reload.
	/// </summary>
	public static bool isLoad_Master( string ver, DB_TYPE db )
	{
		try
		{
			init();
			string nowver = string.Empty;
			switch(db)
			{
			case DB_TYPE.ACE_UNIT_DB:
				nowver = m_instance.m_ace_unitDBVersion;
				break;
			case DB_TYPE.ACE_CHARA_DB:
				nowver = m_instance.m_ace_charaDBVersion;
				break;
			case DB_TYPE.V3CORE_DB:
				nowver = m_instance.m_v3_coreDBVersion;
				break;
			case DB_TYPE.V3ITEM_DB:
				nowver = m_instance.m_v3_itemDBVersion;
				break;
			case DB_TYPE.SCENARIO_DB:
				nowver = m_instance.m_v3_scenarioDBVersion;
				break;
			}
			if( int.Parse( nowver ) < int.Parse( ver ) )
			{
				return true;
			}
		}
		catch( System.Exception )
		{
			return true;	// もし今のバージョンがどこかに異常があると取られるものだったらtrueを返しておく
		}
		return false;
	}
	
	public static void updateVersion( string ver, DB_TYPE db )
	{
		init();
		switch(db)
		{
		case DB_TYPE.ACE_UNIT_DB:
			m_instance.m_ace_unitDBVersion = ver;
			break;
		case DB_TYPE.ACE_CHARA_DB:
			m_instance.m_ace_charaDBVersion = ver;
			break;
		case DB_TYPE.V3CORE_DB:
			m_instance.m_v3_coreDBVersion = ver;
			break;
		case DB_TYPE.V3ITEM_DB:
			m_instance.m_v3_itemDBVersion = ver;
			break;
		case DB_TYPE.SCENARIO_DB:
			m_instance.m_v3_scenarioDBVersion = ver;
			break;
		}
	}
}
