/*
 * Models an ace unit by pairing a catalog record (m_info, looked up by ID) with an optional
 * per-player save record (m_save). The factory methods build instances from an item ID, a force
 * slot, a copy of save fields, or a bare ID and level. Several of them then call
 * initWeaponAndAbility to load weapon, ability and specific-attack data into the catalog record
 * and to set which slots are usable at the unit's wake rank. Stat getters add the save's bonus to
 * the catalog base while a save is attached. After noLink detaches the save, they fall back to the
 * catalog base and to locally held fields such as m_level.
 */
using System;
using static PrilaLio.GameConnectProt;
using UnityEngine;

public class AceMSObject : UnitObject
{
	/// <summary>
	/// Both constants feed getLevelcap, which raises the cap by WAKE_RANK_BONUS for each wake rank
	/// above 1.
	/// </summary>
	private const Int32 WAKE_RANK_BONUS = 10;
	private const Int32 ACE_LEVEL_CAP = 55;

	/// <summary>
	/// Stays -1 until setID runs. setID also refreshes m_info, so assigning this field directly
	/// skips the catalog lookup.
	/// </summary>
	public Int64 m_id = -1;
	public Int32 m_exp;
	/// <summary>
	/// Read by getLevel and written by setLevel only while m_save is null.
	/// </summary>
	public Int16 m_level = 1;
	public Byte  m_level_cap;
	/// <summary>
	/// Added on top of the stored level in getLevel; setLevel never changes it.
	/// </summary>
	public Int16 m_add_level;
	private GameParameter.UNIT_TYPE m_type;
	private AceUnitData m_save;
	private DataBaseAceUnit.AceUnitInfo	m_info;
	/// <summary>
	/// Only consulted by getWeaponType, which converts a weapon's range while a skill combination
	/// is running.
	/// </summary>
	public CharacterSkill characterSkill{ private get; set; }
	public Boolean	m_stateRaidBoss;
	public Byte m_suicide_attack;
	public Byte m_suicide_point;
	public OverwriteState m_overwrite;
	/// <summary>
	/// Each point of the save's hp bonus is worth this much HP in getHp.
	/// </summary>
	private const Int32 ADD_HP_PARAMETER = 300;
	public Int32 debug_exp = 0;
	/// <summary>
	/// Slot used by the parameterless getWeaponType and as its fallback for an out-of-range index.
	/// </summary>
	public Int32 lastWeaponIndex;


	public AceMSObject()
	{
	}

	public AceMSObject( AceUnitData saveData )
	{
		// With no save data the unit gets the dummy catalog record, ID 0 and level 0, plus a
		// placeholder save, so the weapon-power getters return 0 for it.
		if( saveData == null ){
			m_info = DataBaseAceUnit.m_dummy;
			m_id = 0;
			m_level = 0;
			m_type = GameParameter.UNIT_TYPE.NORMAL_UNIT;
			m_save = AceUnitData.createObject( 0, 1, 0, "Dammy", 0, 0, 0, 0, 0, 0, 0 );
		} else {
			// setID runs first so m_info is resolved before initWeaponAndAbility writes into it.
			setID( saveData.id );
			m_save = saveData;
		}
		// Both branches leave m_save set, so its item_id is available here.
		initWeaponAndAbility( this, m_save.item_id );
	}

	public static AceMSObject createObject( String item_id )
	{
		AceMSObject data = new AceMSObject();

		// When no save matches, ID 0 is used and the method returns before any weapon or ability
		// data is loaded.
		AceUnitData	save_data = GlobalDatas_V3.m_userdata.searchItemIDAceUnitSaveData( item_id );
		data.setID( (save_data != null ) ? save_data.id : 0 );
		data.m_save = save_data;
		if( data.m_save == null ) {
			return data;
		}
		initWeaponAndAbility( data, save_data.item_id );

		return data;
	}


	public static AceMSObject createObject( Byte offset )
	{
		AceMSObject	data = new AceMSObject();
		// Same flow as the item-ID overload, but the save is looked up by force slot offset.
		AceUnitData save_data = GlobalDatas_V3.m_userdata.searchForceIndexAceUnitSaveData( offset );
		data.setID( (save_data != null ) ? save_data.id : 0 );
		data.m_save = save_data;
		if( data.m_save == null ) {
			return data;
		}
		initWeaponAndAbility( data, save_data.item_id );

		return data;
	}

	public static AceMSObject createObject( AceUnitData unitdata )
	{
		AceMSObject	data = new AceMSObject();

		// Builds a new save record from the listed fields instead of keeping unitdata itself.
		AceUnitData save_data = AceUnitData.createObject(
			unitdata.id,
			unitdata.level,
			unitdata.use_core,
			unitdata.item_id,
			unitdata.hp,
			unitdata.hit_score,
			unitdata.defense,
			unitdata.response,
			unitdata.short_power,
			unitdata.middle_power,
			unitdata.long_power );

		data.setID( (save_data != null ) ? save_data.id : 0 );
		data.m_save = save_data;
		initWeaponAndAbility( data, save_data.item_id );

		return data;
	}

	public static AceMSObject createObjectIncludeData( AceUnitData unitdata )
	{
		AceMSObject	data = new AceMSObject();
		// Keeps the caller's record itself. The catalog entry is resolved from item_id parsed as
		// Int64, not from unitdata.id, and m_id stays -1 because setID is not called. A
		// non-numeric item_id makes Int64.Parse throw.
		AceUnitData save_data = unitdata;
		data.m_save = unitdata;
		data.m_info = DataBaseAceUnit.searchIDInfo( Int64.Parse( unitdata.item_id ) );
		initWeaponAndAbility( data, save_data.item_id );

		return data;
	}

	/// <summary>
	/// Builds a unit with no player save. The type and level cap are stored locally, and a
	/// placeholder save is attached before the weapon and ability data are loaded.
	/// </summary>
	public static AceMSObject createObjectNoSave( Int64 id, Int16 level, Int16 op, GameParameter.UNIT_TYPE type = GameParameter.UNIT_TYPE.NORMAL_UNIT, byte level_cap = 0 ){
		var aceunit = new AceMSObject();
		aceunit.setID( id );
		aceunit.setLevel( level );
		aceunit.m_type = type;
		aceunit.m_level_cap = level_cap;

		var save_data = AceUnitData.createObject( id, 1, 0, "Dammy", 0, 0, 0, 0, 0, 0, 0 );
		aceunit.m_save = save_data;
		initWeaponAndAbility( aceunit, save_data.item_id );

		return aceunit;
	}

	/// <summary>
	/// Looks up weapon, ability and specific-attack data by the unique ID string and stores them on
	/// obj.m_info. It then sets the usable-slot flags from the wake rank: rank 1 allows only the
	/// first weapon and no abilities (new Boolean[3] is all false), rank 2 adds all abilities, rank
	/// 3 allows two weapons, and any other value allows everything.
	/// </summary>
	static void initWeaponAndAbility( AceMSObject obj, String in_uniqueID )
	{
		UserData_V3 user_data = GlobalDatas_V3.m_userdata;

		DataBaseAceUnit.AceUnitInfo obj_info = obj.m_info;
		obj_info.m_weapon_data_array = user_data.SearchWeaponDataByID( in_uniqueID );
		obj_info.m_ability_data = user_data.SearchAbilityDataByID( in_uniqueID );
		switch( obj_info.m_wake_rank ) {
		case 1:
			obj_info.m_weaponCanUse = new	Boolean[] { true, false, false };
			obj_info.m_abilityCanUse = new	Boolean[3];
			break;
		case 2:
			obj_info.m_weaponCanUse = new	Boolean[] { true, false, false };
			obj_info.m_abilityCanUse = new	Boolean[]{ true, true, true };
			break;
		case 3:
			obj_info.m_weaponCanUse = new	Boolean[] { true, true, false };
			obj_info.m_abilityCanUse = new	Boolean[]{ true, true, true };
			break;
		default:
			obj_info.m_weaponCanUse = new	Boolean[] { true, true, true };
			obj_info.m_abilityCanUse = new	Boolean[]{ true, true, true };
			break;
		}
		obj_info.m_specificAtk_data = GlobalDatas_V3.m_userdata.SearchAceMSSpecificAtkDataByID( in_uniqueID );
	}

	/// <summary>
	/// Copies the fields under a new ID. It does not call initWeaponAndAbility, so the weapon and
	/// ability data are whatever the record resolved by setID already holds.
	/// </summary>
	public static AceMSObject createObjectToCopy( Int64 id, AceUnitData copyBase )
	{
		AceMSObject		data = new AceMSObject();
		AceUnitData save_data = AceUnitData.createObject(
			id,
			copyBase.level,
			copyBase.use_core,
			copyBase.item_id,
			copyBase.hp,
			copyBase.hit_score,
			copyBase.defense,
			copyBase.response,
			copyBase.short_power,
			copyBase.middle_power,
			copyBase.long_power );

		data.setID( id );
		data.m_save = save_data;

		return ( data );
	}

	/// <summary>
	/// エースユニットの情報を持つユニットのみ作成
	/// </summary>
	public static AceMSObject createObject( DataBaseAceUnit.AceUnitInfo info )
	{
		// Builds a catalog-only unit without a save. It uses the given record as is, and only the
		// weapon array is refreshed; the ability data and usable-slot flags are left untouched.
		AceMSObject data = new AceMSObject();
		data.m_info	= info;
		data.m_level = 1;
		data.m_id = info.ID;
		data.m_info.m_weapon_data_array = GlobalDatas_V3.m_userdata.SearchWeaponDataByID( info.ID.ToString() );
		data.m_exp = 0;
		return ( data );
	}
	/// <summary>
	/// Attaches the save after construction without loading ability or usability data.
	/// </summary>
	public static AceMSObject createObject( DataBaseAceUnit.AceUnitInfo info, AceUnitData data ) {
		var r = createObject( info );
		r.m_save = data;
		return r;
	}

	public void noLink()
	{
		if( m_save == null ) {
			return;
		}
		// The saved level must be read before m_save is cleared. The value stored here excludes
		// m_add_level, which getLevel applies on top.
		m_level = m_save.level;
		// The cap is taken from the wake-rank formula, not from the save's levelcap.
		m_level_cap = getLevelcap();
		// From here on, getLevel uses m_level, the stat getters return the catalog base only, and
		// getHp returns 0.
		m_save = null;
	}

	public Int64 getID()
	{
		return ( m_id );
	}

	public Int64 setID( Int64 id )
	{
		m_info = DataBaseAceUnit.searchIDInfo( id );
		return ( m_id = id );
	}

	public AceUnitData getSaveData()
	{
		return ( m_save );
	}

	public String getName()
	{
		return ( m_info.Name );
	}

	public String getName( bool wakeCheck )
	{
		String name = m_info.Name;
		return ( name );
	}

	public Byte getWakeRank()
	{
		return ( m_info.Wake_rank );
	}

	public Byte getSize()
	{
		return ( m_info.Size );
	}

	public Int16 getLevel()
	{
		// Example: a saved level of 40 with m_add_level 5 gives 45.
		Int16 level = (m_save != null) ? m_save.level : m_level;
		level += m_add_level;
		return ( level );
	}

	/// <summary>
	/// Writes to the attached save when there is one, otherwise to m_level.
	/// </summary>
	public Int16 setLevel( Int16 level )
	{
		if( m_save != null ) {
			m_save.level = level;
			return ( level );
		} else {
			return ( m_level = level );
		}
	}


	public Int32 getNextExp(  )
	{
		// Experience per level is the current rank's core limit divided by the number of levels
		// the rank adds. Example: max levels 65 and 55 with a core limit of 500 gives 500 / 10 =
		// 50, using integer division.
		int	maxLevelOfWakeRank_Now = StepUpContent_V3.GetMaxLevelOfWakeRank( m_info.Wake_rank );
		int	maxLevelOfWakeRank_Old = StepUpContent_V3.GetMaxLevelOfWakeRank( m_info.Wake_rank - 1 );
		int coreLimitOfWakeRank = StepUpContent_V3.GetCoreLimitOfWakeRank( m_info.Wake_rank, m_info.Growth );
		int	 next_exp = coreLimitOfWakeRank / (maxLevelOfWakeRank_Now - maxLevelOfWakeRank_Old);
		return ( next_exp );
	}

	[System.Obsolete]
	public Int32 setNextExp( Int32 exp )
	{
		return 0;
	}

	public Int32 setNowExp( Int32 exp )
	{
		return 0;
	}

	/// <summary>
	/// Example: a catalog HP of 1000 with a save hp of 2 gives 1000 + 2 * 300 = 1600. Without a
	/// save the result is 0, whatever the catalog value.
	/// </summary>
	public Int64 getHp()
	{
		if( m_overwrite != null ) {
			return (( m_save != null) ? m_info.Hp + m_save.hp * ADD_HP_PARAMETER : 0 );
		}
		return (( m_save != null) ? m_info.Hp + m_save.hp * ADD_HP_PARAMETER : 0 );
	}

	public String getWeaponID( Int32 index )
	{
		// Returns an empty string when the index is past the end of the weapon array.
		if( m_info.m_weapon_data_array.Length > index ) {
			return m_info.m_weapon_data_array[index].appli_item_id;
		} else {
			return String.Empty;
		}
	}

	public String getWeaponName( Int32 index )
	{
		if( m_info.m_weapon_data_array.Length > index ) {
			return m_info.m_weapon_data_array[index].weapon_name;
		} else {
			return String.Empty;
		}
	}
	public v3_weapon_data_ace[] GetWeaponInfo(){
		return m_info.m_weapon_data_array;
	}

	public String getWeaponName()
	{
		return String.Empty;
	}

	public Int32 getAbilityID( Int32 index )
	{
		// Returns -1 when the index is past the end of the ability data.
		if( m_info.m_ability_data.Length > index ) {
			return m_info.m_ability_data[index].v3_ability_id;
		} else {
			return -1;
		}
	}

	public String getAbilityName( Int32 index )
	{
		if( m_info == null || m_info.m_ability_data == null ) {
			return String.Empty;
		}
		if( m_info.m_ability_data.Length > index ) {
			return m_info.m_ability_data[index].name;
		} else {
			return String.Empty;
		}
	}

	public String getAbilityDescription( Int32 index )
	{
		if( m_info == null || m_info.m_ability_data == null ) {
			return String.Empty;
		}
		if( m_info.m_ability_data.Length > index ) {
			return m_info.m_ability_data[index].description;
		} else {
			return String.Empty;
		}
	}

	public Int32 getAbilityType( Int32 index )
	{
		return ( m_info.m_ability_data[index].ability_type_id );
	}

	/// <summary>
	/// Reads the ability at index without a bounds check. A param_index outside 0–2 yields 0.
	/// </summary>
	public Int32 getAbilityParam( Int32 index, Int32 param_index )
	{
		Int32 value = 0;
		switch( param_index ) {
		case 0:
			value = m_info.m_ability_data[index].ability_param_1;
			break;
		case 1:
			value = m_info.m_ability_data[index].ability_param_2;
			break;
		case 2:
			value = m_info.m_ability_data[index].ability_param_3;
			break;
		}
		return ( value );
	}

	public Int16 getWeaponType( int index )
	{
		// Indices outside 0–2 are redirected to lastWeaponIndex.
		if( (index < 0) || (index > 2) ) {
			return getWeaponType();
		}
		int range = m_info.m_weapon_data_array[index].weapon_range;
		if( characterSkill != null && BattleScene.IsSkillCombinationRunning() ) {
			range = characterSkill.ConvertRange( (short)range );
		}
		return ( (Int16)range );
	}

	public Int16 getWeaponType()
	{
		return ( getWeaponType( lastWeaponIndex ) );
	}

	public Int16 getWeaponReload( int index )
	{
		return m_info.m_weapon_data_array[index].weapon_reload;
	}

	public Boolean[] getWeaponCanUse()
	{
		return ( m_info.m_weaponCanUse );
	}

	public Boolean[] getAbilityCanUse()
	{
		return ( m_info.m_abilityCanUse );
	}

	public Int16 getHit()
	{
		return ( (Int16)( m_info.Hit_score + ( ( m_save != null ) ? m_save.hit_score : 0 ) ) );
	}

	/// <summary>
	/// The three range powers are summed as Int32 and then cast to Int16.
	/// </summary>
	public Int16 getTotalPower()
	{
		Int32	power = getShortPower();
		Int32	sub;
		sub = getMiddlePower();
		if( sub != 0 ) {
			power += sub;
		}
		sub = getLongPower();
		if( sub != 0 ) {
			power += sub;
		}
		return( (Int16)power );
	}

	public Int16 getShortPower()
	{
		return ( (Int16)( m_info.Short_power + ( ( m_save != null ) ? m_save.short_power : 0 ) ) );
	}

	public Int16 getMiddlePower()
	{
		return ( (Int16)( m_info.Middle_power + ( ( m_save != null ) ? m_save.middle_power : 0 ) ) );
	}

	public Int16 getLongPower()
	{
		return ( (Int16)( m_info.Long_power + ( ( m_save != null ) ? m_save.long_power : 0 ) ) );
	}

	public Int16 getWeaponHit( Int32 index )
	{
		if( m_info.m_weapon_data_array.Length >= index + 1 ) {
			return ( m_info.m_weapon_data_array[index].weapon_hit );
		} else {
			return ( 0 );
		}
	}

	public Int16 getWeaponHit()
	{
		return ( 0 );
	}

	public Int16 getWeaponPower( Int32 index )
	{
		// ID 0 marks the dummy or missing-save unit, which has no weapon power.
		if( m_id == 0 ) return 0;

		if( (index > 2) || (index < 0) ) {
			return ( 0 );
		}
		if( m_info.m_weapon_data_array.Length >= index + 1 ) {
			if( m_overwrite != null ) {
				return ( m_info.m_weapon_data_array [index].weapon_power );
			}
			return ( m_info.m_weapon_data_array [index].weapon_power );
		} else {
			return ( 0 );
		}
	}

	/// <summary>
	/// Sums the power of all weapons, then adds the overwrite power if an overwrite is set.
	/// </summary>
	public Int16 getWeaponPower()
	{
		if( m_id == 0 ) return 0;

		Int32	sub = 0;
		foreach(v3_weapon_data_ace data in m_info.m_weapon_data_array) {
			sub += data.weapon_power;
		}
		if( m_overwrite != null ) {
			return ( (Int16)( sub + m_overwrite.m_power ) );
		} else {
			return ( (Int16)sub );
		}
	}

	/// <summary>
	/// Range 2 selects the middle power and range 3 the long power; any other value uses the short
	/// power.
	/// </summary>
	public Int16 getBaseWeaponPower( Int32 range )
	{
		if( m_id == 0 ) return 0;

		Int16	power = m_info.Short_power;
		if( range == 2 ) {
			power = m_info.Middle_power;
		} else if( range == 3 ) {
			power = m_info.Long_power;
		}
		// With an overwrite active, the overwrite power replaces the level bonus.
		if( m_overwrite != null ) {
			return ( (Int16)( power + m_overwrite.m_power ) );
		}
		int level = getLevel();
		// The level bonus adds 3 on each even level and 2 on each odd level above 1. Example:
		// level 10 gives 10/2*3 + 9/2*2 = 15 + 8 = 23, and level 1 gives 0. getLevel includes
		// m_add_level.
		int sub = level / 2 * 3 + (level - 1) / 2 * 2;
		return ( (Int16)( power + sub ) );
	}

	public Int16 getWeaponCategory( Int32 index )
	{
		return m_info.m_weapon_data_array[index].weapon_category;
	}

	public Int16 getWeaponCategory()
	{
		return ( 0 );
	}

	public Int32 getWeaponEffect( Int32 index )
	{
		return m_info.m_weapon_data_array[index].weapon_effect;
	}

	public Int32 getWeaponEffect()
	{
		return ( 0 );
	}

	public Byte getRightness()
	{
		return ( m_info.Rightness );
	}

	/// <summary>
	/// getAbs and getReaction return the same response total.
	/// </summary>
	public Int16 getAbs()
	{
		return ( (Int16)( m_info.Response + ( ( m_save != null ) ? m_save.response : 0 ) ) );
	}

	public Int16 getReaction()
	{
		return ( (Int16)( m_info.Response + ( ( m_save != null ) ? m_save.response : 0 ) ) );
	}

	public Int16 getDefence()
	{

		return ( (Int16)( m_info.Defense + ( ( m_save != null ) ? m_save.defense : 0 ) ) );
	}

	public Byte getSpeed()
	{
		return ( (Byte)( m_info.Speed + ( ( m_save != null ) ? m_save.speed : 0 ) ) );
	}

	public Byte getSeries()
	{
		return ( m_info.Series );
	}

	public Int16 getCost()
	{
		return ( m_info.Cost );
	}

	public Byte getRarity()
	{
		return ( 0 );
	}

	public Int32 getNowExp()
	{
		// Requires an attached save. Subtracting the cores consumed by earlier wake ranks leaves
		// the cores spent within the current rank.
		int		level = m_save.use_core;
		int  	level_sub = StepUpContent_V3.GetCoreLimitOfWakeRankTotal( m_info.Wake_rank - 1, (int)m_info.Growth );
		level -= level_sub;
		int	 maxLevelOfWakeRank_Now = StepUpContent_V3.GetMaxLevelOfWakeRank( m_info.Wake_rank );
		int	 maxLevelOfWakeRank_Old = StepUpContent_V3.GetMaxLevelOfWakeRank( m_info.Wake_rank - 1 );
		int coreLimitOfWakeRank = StepUpContent_V3.GetCoreLimitOfWakeRank( m_info.Wake_rank, m_info.Growth );
		
		// Converts those cores into levels gained within the rank. The fractional part is progress
		// into the current level and is scaled by getNextExp. Example: 125 cores, a span of 10 and
		// a limit of 500 give 2.5 levels, so 0.5 * 50 = 25.
		float	exp =  level * ( maxLevelOfWakeRank_Now - (float)maxLevelOfWakeRank_Old ) / (float)coreLimitOfWakeRank;
		float	sub = exp - Mathf.FloorToInt( exp );
		float add = sub * getNextExp();
		return( (Int32)add );
	}

	public int getSpecificAtkMagnification( int id ) {
		if( getWakeRank( ) < 4 ) {	// 特定シリーズの優遇を受けられるのは最大限界を突破した機体のみ
			return 1;
		}
		// Only the series named in the specific-attack data earns the bonus; other series get 1.
		if( m_info.m_specificAtk_data.series_id != id ) {
			return 1;
		}

		int num = m_info.m_specificAtk_data.magnification;
		// Magnifications below 1 are raised to 1, so the result never shrinks damage.
		if( num < 1 ) {
			num = 1;
		}
		return num;
	}

	public Byte getLasting()
	{
		return( 0 );
	}

	public Byte setLasting( Byte last )
	{
		return ( 0 );
	}

	public Byte getSpeedCategory()
	{
		return ( 0 );
	}

	public Int32 getDisposal()
	{
		return ( 0 );
	}

	public Int32 getAbility( Int32 index )
	{
		return ( 0 );
	}

	public Byte getNeedWake()
	{
		return ( 0 );
	}

	public Boolean isRaidBoss()
	{
		return ( false );
	}

	public Boolean isShip()
	{
		return ( false );
	}

	public Byte getRideCategory()
	{
		return ( 0 );
	}

	public Int16 getShipCost()
	{
		return ( 0 );
	}

	public Byte getShipDeployment()
	{
		return ( 0 );
	}

	public Byte getRarityIndex()
	{
		return ( 0 );
	}

	public Int16 getIcon()
	{
		return ( 0 );
	}

	public Byte getSuicideAttack()
	{
		return m_suicide_attack;
	}

	public Byte getSuicidePoint()
	{
		return m_suicide_point;
	}

	public String getItemID()
	{
		// Returns null without a save, whereas getSeverItemID returns "0" in that case.
		if( m_save != null ) {
			return ( m_save.item_id );
		} else {
			return ( null );
		}
	}

	public String getSeverItemID()
	{
		if( m_save == null ) {
			return ( "0" );
		}
		return ( m_save.item_id );
	}

	public Boolean isLock()
	{
		if( m_save == null || m_save.lock_flag == 0 ) {
			return ( false );
		}
		return ( true );
	}

	public void setLock( Byte flag )
	{
		if( m_save == null ) {
			return;
		}
		m_save.lock_flag = flag;
	}

	/// <summary>
	/// getLevelcap computes the cap from the wake rank and does not read the value stored here.
	/// </summary>
	public void setLevelcap( Byte levelcap )
	{
		if( m_save != null ) {
			m_save.levelcap = levelcap;
		} else {
			m_level_cap = levelcap;
		}
	}

	public Byte getLevelcap()
	{
		// Example: wake rank 1 gives 55, and wake rank 4 gives 55 + 30 = 85.
		return (Byte)(ACE_LEVEL_CAP + (WAKE_RANK_BONUS * (m_info.Wake_rank-1)));
	}

	public Int16 getCrashEffect()
	{
		return ( m_info.CrushEffect );
	}

	public int getGraphicID()
	{
		return m_info.m_reference_id;
	}

	public Byte getNewFlag()
	{
		return ( ( m_save != null ) ? m_save.new_flag : (Byte)0 );
	}

	public Byte getNewDevelopFlag()
	{
		return ( ( m_save != null ) ? m_save.develop_flag : (Byte)0 );
	}

	public void setNewDevelopFlag( Byte flag )
	{
		if( m_save == null ) {
			return;
		}
		m_save.develop_flag = flag;
	}
	public Int32 getSuicideID()
	{
		return m_info.Suicide;	
	}

	public void setRaidbossState( bool flag )
	{
		m_stateRaidBoss = flag;
	}

	public void setAddLevel( Int16 add ) {
		m_add_level = add;
	}
	public Int16 getAddLevel() {
		return m_add_level;
	}
	
	public int getSubNum(){
		return ( 0 );
	}

	public int getLeaderNum(){
		return ( 0 );
	}

	public int getLeaderSubSheet(){
		return ( 0 );
	}

	/// <summary>
	/// A non-null state makes getWeaponPower add its power and makes getBaseWeaponPower use it
	/// instead of the level bonus.
	/// </summary>
	public void setOverwrite( OverwriteState state ){
		m_overwrite = state;
	}

	public GameParameter.UNIT_TYPE getUnitType()
	{
		return( m_type );
	}
}
