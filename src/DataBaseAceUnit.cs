/*
 * Holds the ace unit master table as a static list, plus static weapon, ability and special-attack
 * tables with lookups by ID. createFromDB turns each server record into an AceUnitInfo through
 * createObject(v3_unit_base_param_ace) and stores the units sorted by ID, which searchIDInfo needs
 * for its binary search. The ByID helpers scan their tables linearly and return an empty name or a
 * blank record when nothing matches. Each built unit stores a reference to whatever aceWeaponData
 * holds at that moment, so the weapon table should be assigned before units are built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static PrilaLio.GameConnectProt;
using ZenleVo;

public class DataBaseAceUnit
{
	/// <summary>
	/// One ace unit's stats. The m_ fields are public and the properties only wrap them, so either
	/// can be read or written.
	/// </summary>
	public class AceUnitInfo : DBAccess.DataBaseStructInterface
	{
		public long	m_id = 0;
		public byte	m_series = 0;
		public string m_name;
		public byte	m_wake_rank = 0;
		
		// MSジェネレーション１、２専用追加データ
		public v3_weapon_data_ace[] m_weapon_data_array = null;
		public bool[] m_weaponCanUse = null;
		
		//エースパイロット使用武器名を得る
		public static v3_weapon_data_ace[] aceWeaponData;
		
		public v3_ability_data[] m_ability_data = null;
		public bool[] m_abilityCanUse = null;

		//エースパイロット特殊能力名を得る
		public static v3_ability_data[] aceAbilityData;
		
		public v3_suicide_data m_specificAtk_data = null;
		
		//エースパイロット愚連隊可能一覧
		public static v3_deathblow_data[] aceSpecialData;
		
		public int	m_hp = 0;
		public short	m_short_power = 0;
		public short	m_middle_power = 0;
		public short	m_long_power = 0;
		public short	m_defense = 0;
		public short	m_hit_score = 0;
		public short	m_response = 0;
		public short m_speed = 0;
		public byte	m_cost = 0;
		public byte	m_rightness = 0;
		public byte	m_size = 0;
		public byte	m_growth = 0;
		/// <summary>
		/// Zero when the source reference_id is exactly 30000000; see createObject.
		/// </summary>
		public int m_reference_id = 0;
		public int m_suicide_id = 0;
		public short	m_crush_effect = 0;
		/// <summary>
		/// Derived from the ID in createObject. It has no property, but comp compares it.
		/// </summary>
		public short	m_icon = 0;

		public long ID {
			get { return m_id; }
			set { m_id = value; }
		}

		public byte Series {
			get { return m_series; }
			set { m_series = value; }
		}

		public string Name {
			get { return m_name; }
			set { m_name = value; }
		}
		
		public byte Wake_rank {
			get { return m_wake_rank; }
			set { m_wake_rank = value; }
		}
		
		public int Hp {
			get { return m_hp; }
			set { m_hp = value; }
		}
		
		public short Short_power {
			get { return m_short_power; }
			set { m_short_power = value; }
		}
		
		public short Middle_power {
			get { return m_middle_power; }
			set { m_middle_power = value; }
		}
		
		public short Long_power {
			get { return m_long_power; }
			set { m_long_power = value; }
		}
		
		public short Defense {
			get { return m_defense; }
			set { m_defense = value; }
		}
		
		public short Hit_score {
			get { return m_hit_score;}
			set { m_hit_score = value; }
		}
		
		public short Response {
			get { return m_response; }
			set { m_response = value; }
		}

		public short Speed
		{
			get { return m_speed; }
			set { m_speed = value; }
		}

		public byte Cost
		{
			get { return m_cost; }
			set { m_cost = value; }
		}

		public byte Rightness
		{
			get { return m_rightness; }
			set { m_rightness = value; }
		}
		
		public byte Size {
			get { return m_size; }
			set { m_size = value; }
		}

		public byte Growth
		{
			get { return m_growth; }
			set { m_growth = value; }
		}
		
		public int ReferenceID {
			get { return m_reference_id; }
			set { m_reference_id = value; }
		}
		public int Suicide {
			get { return m_suicide_id; }
			set { m_suicide_id = value; }
		}
		public short CrushEffect {
			get { return m_crush_effect; }
			set { m_crush_effect = value; }
		}
		
		/// <summary>
		/// Filled only by SetSpecificAtkMaster, which appends without clearing, so repeated calls
		/// leave duplicates and the search returns the first one.
		/// </summary>
		public static List<v3_suicide_data> specificAtkMaster = new List<v3_suicide_data>();
		
		public static object createObject()
		{
			return new AceUnitInfo();
		}
		
		//エースパイロット使用武器名を得る
		public static string GetWeaponNameByID(string in_id)
		{
			// Linear scan of aceWeaponData that returns the first matching name, or an empty
			// string if none matches. aceWeaponData must be assigned first or the Length access
			// throws.
			string retVal = string.Empty;
			for(int i = 0; i < aceWeaponData.Length; i++ )
			{
				if( aceWeaponData[i].appli_item_id == in_id)
				{
					retVal = aceWeaponData[i].weapon_name;
					break;
				}
			}
			
			return retVal;
		}
		// 武器IDから武器データ取得
		public static v3_weapon_data_ace GetWeaponDataByID(string in_weaponid){
			// Returns the first weapon whose appli_item_id equals the given ID. On a miss it
			// returns a fresh record with ID "0", an empty name and zero numbers, so callers never
			// get null.
			for(int i = 0;i < aceWeaponData.Length;i++){
				v3_weapon_data_ace wppnData = aceWeaponData[i];
				if(in_weaponid == wppnData.appli_item_id){
					return wppnData;
				}
			}
			// データが無かったので泣く泣くdummyを返す
			v3_weapon_data_ace dummyData = new v3_weapon_data_ace();
			dummyData.appli_item_id = "0";
			dummyData.series = 0;
			dummyData.weapon_category = 0;
			dummyData.weapon_effect = 0;
			dummyData.weapon_hit = 0;
			dummyData.weapon_name = string.Empty;
			dummyData.weapon_power = 0;
			dummyData.weapon_range = 0;
			dummyData.weapon_reload = 0;
			return dummyData;
		}
		
		//エースパイロット特殊能力名を得る
		public static string GetAbilityNameByID(int in_id)
		{
			// Same first-match scan as the weapon lookup, keyed by v3_ability_id, with an empty
			// string when absent.
			string retVal = string.Empty;
			for(int i = 0; i < aceAbilityData.Length; i++ )
			{
				if( aceAbilityData[i].v3_ability_id == in_id)
				{
					retVal = aceAbilityData[i].name;
					break;
				}
			}
			
			return retVal;
		}
		
		public static v3_ability_data GetAbilityDataByID(int in_abilityID )
		{
			// Starts with a fresh record. Each non-matching entry blanks that record, and a match
			// replaces it with the table entry and stops. A miss therefore returns ID 0 with empty
			// strings, and an empty table returns the record as constructed.
			v3_ability_data retVal = new v3_ability_data();
			for(int i = 0; i < aceAbilityData.Length; i++ )
			{
				if( in_abilityID == aceAbilityData[i].v3_ability_id)
				{
					retVal = aceAbilityData[i];
					break;
				}
				retVal.v3_ability_id = 0;
				retVal.name = string.Empty;
				retVal.ability_type_id = 0;
				retVal.ability_param_1 = 0;
				retVal.ability_param_2 = 0;
				retVal.ability_param_3 = 0;
				retVal.description = string.Empty;
			}
			return retVal;
		}
		
		public static void SetSpecificAtkMaster( v3_suicide_data[] in_data)
		{
			for(int i = 0; i < in_data.Length; i++ )
			{
				specificAtkMaster.Add(in_data[i]);
			}
		}
		
		public static v3_suicide_data SearchSpecificAtkDataByID(int in_id)
		{
			// Returns the first entry whose v3_suicide_id matches, otherwise a newly constructed
			// record, never null.
			for(int i = 0; i < specificAtkMaster.Count; i++ )
			{
				v3_suicide_data retVal = specificAtkMaster[i];
				if( in_id == retVal.v3_suicide_id)
				{
					return retVal;
				}
			}
			return new v3_suicide_data();
		}
		
		/////////////////////////////////////////////////////////////////////////
		public static string GetSpecialNameByID(int in_id)
		{
			// Looks up aceSpecialData by deathblow_id and returns an empty string when absent.
			string retVal = string.Empty;
			for(int i = 0; i < aceSpecialData.Length; i++ )
			{
				if( aceSpecialData[i].deathblow_id == in_id)
				{
					retVal = aceSpecialData[i].name;
					break;
				}
			}
			
			return retVal;
		}
		
		public static v3_deathblow_data GetSpecialDataByID(int in_specialID )
		{
			// Follows the same pattern as GetAbilityDataByID: a miss over a non-empty table
			// returns ID 0, zero values and empty strings.
			v3_deathblow_data retVal = new v3_deathblow_data();
			for(int i = 0; i < aceSpecialData.Length; i++ )
			{
				if( in_specialID == aceSpecialData[i].deathblow_id)
				{
					retVal = aceSpecialData[i];
					break;
				}
				retVal.deathblow_id = 0;
				retVal.name = string.Empty;
				retVal.weapon_effect = 0;
				retVal.weapon_hit = 0;
				retVal.attack_boost = 0;
				retVal.weapon_power = 0;
				retVal.support_type_id = 0;
				retVal.support_target_id = 0;
				retVal.support_param_1 = 0;
				retVal.support_param_2 = 0;
				retVal.support_param_3 = 0;
				retVal.description = string.Empty;
			}
			return retVal;
		}
		
		public static AceUnitInfo createObject( v3_unit_base_param_ace r )
		{
			AceUnitInfo create = new AceUnitInfo();

			// long.Parse throws on a null or non-numeric appli_item_id, so one bad record makes
			// createFromDB throw after it has already cleared the list.
			create.m_id = long.Parse(r.appli_item_id);
			// Keeps the remainder after 30000000 and drops the last two digits. For example,
			// 30012345 gives 12345 / 100 = 123.
			create.m_icon = (short)(create.m_id % 30000000L / 100L);
			create.m_series = r.series;
			create.m_name = r.name;
			if(create.m_name != null)
			{
				// Keeps only the text before the first full-width '［'. A name without one is kept
				// whole.
				create.m_name = create.m_name.Split(new char[]{'［'})[0];
			}
			create.m_wake_rank = r.wake_rank;

			//エースの 使用武器名前を内部テーブルから取得
			create.m_weapon_data_array = aceWeaponData;

			create.m_hp = r.hp;
			create.m_short_power = r.short_power;
			create.m_middle_power = r.middle_power;
			create.m_long_power = r.long_power;
			create.m_defense = r.defense;
			create.m_hit_score = r.hit_score;
			create.m_response = r.response;
			create.m_speed = r.speed;
			create.m_cost = r.cost;
			create.m_rightness = r.rightness;
			create.m_size = r.size;
			create.m_growth = r.growth;

			// A reference_id of exactly 30000000 is stored as 0; any other value is kept as is.
			create.ReferenceID = r.reference_id == 30000000 ? 0 :r.reference_id;
			create.Suicide = r.suicide_id;
			create.CrushEffect = r.crash_effect;
			
			return create;
		}
		
		public byte[] getBytes()
		{
			return null;
		}
		
		public void create(byte[] buffer, int offset )
		{}
		
		/// <summary>
		/// Builds a minimal unit from the caller's ID and HP, with defense 10 and size 4. The name
		/// stays null and every other stat stays zero.
		/// </summary>
		public static AceUnitInfo createObjectContainer(long id, int hp )
		{
			AceUnitInfo create = new AceUnitInfo();
			create.m_id = id;
			create.m_hp = hp;
			create.m_defense = 10;
			create.m_size = 4;
			return create;
		}
		
		/// <summary>
		/// Field-by-field equality that returns false if either argument is null, so two nulls are
		/// not equal. Weapon, ability, reference, suicide and crush fields are not compared.
		/// </summary>
		public static bool comp(AceUnitInfo info1, AceUnitInfo info2 )
		{
			if( info1 == null || info2 == null)
				return false;
			if( info1.m_id != info2.m_id )
				return false;
			if( info1.m_series != info2.m_series )
				return false;
			if( info1.m_icon != info2.m_icon )
				return false;
			if( info1.m_size != info2.m_size )
				return false;
			if( info1.m_hp != info2.m_hp )
				return false;	// hp
			if( info1.m_name != info2.m_name )
				return false;	// name
			if( info1.m_short_power != info2.m_short_power )
				return false;	// power
			if( info1.m_middle_power != info2.m_middle_power )
				return false;	// power
			if( info1.m_long_power != info2.m_long_power )
				return false;	// power
			if( info1.m_hit_score != info2.m_hit_score )
				return false;	// hit
			if( info1.m_wake_rank != info2.m_wake_rank )
				return false;	// wake
			if( info1.m_rightness != info2.m_rightness )
				return false;
			if( info1.m_response != info2.m_response )
				return false;
			if( info1.m_defense != info2.m_defense )
				return false;
			if( info1.m_speed != info2.m_speed )
				return false;
			if( info1.m_cost != info2.m_cost )
				return false;
			if( info1.m_response != info2.m_response )
				return false;
			if( info1.m_growth != info2.m_growth )
				return false;
			if( info1.m_size != info2.m_size )
				return false;
			return true;
		}
		
		public int getSize()
		{
			return 0;
		}
	}
	
	/// <summary>
	/// Master table shared by all callers. searchIDInfo needs it sorted ascending by ID.
	/// </summary>
	public static List<AceUnitInfo> m_aceUnitInfoList = new List<AceUnitInfo>();
	/// <summary>
	/// One shared instance is returned for every missing ID, so writing to a lookup result can
	/// change what later misses return.
	/// </summary>
	public static AceUnitInfo m_dummy = new AceUnitInfo();
	public static int	m_byteSize = 0;
	
	/// <summary>
	/// Orders units by ID alone, for List.BinarySearch.
	/// </summary>
	static ZenleVo.BinarySearcher<AceUnitInfo> c_searcher = new ZenleVo.BinarySearcher<AceUnitInfo>( delegate (AceUnitInfo x, AceUnitInfo y ){ return x.ID.CompareTo( y.ID ); });
	/// <summary>
	/// Reusable probe whose ID is overwritten on each search.
	/// </summary>
	static AceUnitInfo c_searchDummy = new AceUnitInfo();
	
	public static void createFromDB(IEnumerable<v3_unit_base_param_ace> src)
	{
		m_aceUnitInfoList.Clear();
		// The old contents are dropped first, and sorting here gives the order the binary search
		// depends on.
		m_aceUnitInfoList.AddRange(src.Select(v => AceUnitInfo.createObject(v)).OrderBy(v => v.ID));
	}

	public static AceUnitInfo[] create( string path )
	{
		return DBAccess.loadDataBase<AceUnitInfo>( path, AceUnitInfo.createObject );
	}
	
 	public static void create()
	{
		// Loads the bundled aceUnit.bytes through the parameterless factory and replaces the list
		// object. This path does not sort.
		m_aceUnitInfoList = new List<AceUnitInfo>( DBAccess.loadDataBase<AceUnitInfo>( GameResourcesRoot.DATA_BASE_PATH + "aceUnit.bytes", AceUnitInfo.createObject ) );
	}
	
	public static AceUnitInfo searchIDInfo( long id )
	{
		c_searchDummy.ID = id;
		// A negative index means not found, and the shared dummy is returned. For example,
		// searching 5 in IDs [2, 7] yields ~1 = -2.
		int index = m_aceUnitInfoList.BinarySearch(c_searchDummy, c_searcher);
		return 0 > index ? m_dummy : m_aceUnitInfoList[ index ];
	}
	
	public static int InfoNum()
	{
		if( m_aceUnitInfoList != null )
		{
			return m_aceUnitInfoList.Count;
		}
		return 0;
	}
	
	public static void clear()
	{
		if( m_aceUnitInfoList != null )
		{
			m_aceUnitInfoList.Clear();
			// Forces a full garbage collection after the entries are dropped.
			System.GC.Collect();
		}
	}
}
