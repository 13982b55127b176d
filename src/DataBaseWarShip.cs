/*
 * Holds ship master records in one static list, filled either from a binary table through
 * DBAccess.loadDataBase, where WarShipInfo.create decodes each record, or from server
 * ship_base_param rows through createFromDB. searchIDInfo binary-searches that list by m_id, so it
 * relies on the list being in ascending ID order, which createFromDB ensures by sorting. A lookup
 * that misses returns the single shared m_dummy record rather than null. developdata_reset and
 * developdata_set change the three develop ID/level slots of records in place, so every holder of
 * a record sees the change.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using ZenleVo;
using System.Linq;

public class DataBaseWarShip
{
	//==========================================================
	public enum Type
	{
		/// <summary>
		/// Max follows Far, so it equals 3, the number of real members, and can serve as a count or
		/// loop bound.
		/// </summary>
		Close = 0,
		Middle,
		Far,

		Max
	}

	//==========================================================
	public static List<WarShipInfo>	m_warshipInfoList	= new List<WarShipInfo>();
	/// <summary>
	/// The same instance is returned by GetDummy and by every missed searchIDInfo, so any change
	/// made to it is seen by all later callers.
	/// </summary>
	static WarShipInfo			m_dummy				= new WarShipInfo();			// データなしの際に
	/// <summary>
	/// Overwritten by each create(byte[], int) call with the offset just past the record it read;
	/// for a record starting at offset 0 that is 153.
	/// </summary>
	public static int			m_byteSize			= 0;

	//==========================================================
	public class WarShipInfo : DBAccess.DataBaseStructInterface
	{
		public long		ID
		{
			set { m_id = value; }
			get { return m_id; }
		}
		public byte		Series
		{
			set { m_series = value; }
			get { return m_series; }
		}
		public string	Name
		{
			set { m_name = value; }
			get { return m_name; }
		}
		public int   Disposal
		{
			set { m_disposal = value; }
			get { return m_disposal; }
		}
		public byte		Rarity
		{
			set { m_rarity = value; }
			get { return m_rarity; }
		}
		public byte		Endurance
		{
			set { m_lasting = value; }
			get { return m_lasting; }
		}
		public string	WeaponName
		{
			set { m_weaponName = value; }
			get { return m_weaponName; }
		}
		public short	WeaponRange
		{
			set { m_weapon_range = value;  }
			get { return m_weapon_range; }
		}
		public short	WeaponCategory
		{
			set { m_weaponCategory = value;  }
			get { return m_weaponCategory; }
		}
		public int  	WeaponEffect
		{
			set { m_weapon_effect = value;  }
			get { return m_weapon_effect; }
		}
		public short	WeaponHit
		{
			set { m_weaponHit = value;  }
			get { return m_weaponHit; }
		}
		public byte		Wake
		{
			set { m_wake = value; }
			get { return m_wake; }
		}
		public int  	HP
		{
			set { m_hp = value;  }
			get { return m_hp; }
		}
		public short	WeaponPower
		{
			set { m_weaponPower = value;  }
			get { return m_weaponPower; }
		}
		public short	Defense
		{
			set { m_defense = value;  }
			get { return m_defense; }
		}
		public short	Abs
		{
			set { m_response = value;  }
			get { return m_response; }
		}
		public byte		Speed
		{
			set { m_speed = value;  }
			get { return m_speed; }
		}
		public short	Cost
		{
			set { m_cost = value;  }
			get { return m_cost; }
		}
		public byte		Deployment
		{
			set { m_deployment = value;  }
			get { return m_deployment; }
		}
		public byte		Rightness
		{
			set { m_rightness = value;  }
			get { return m_rightness; }
		}
		public int  	Ability1
		{
			set { m_ability1 = value;  }
			get { return m_ability1; }
		}
		public int		Ability2
		{
			set { m_ability2 = value;  }
			get { return m_ability2; }
		}
		public int		Ability3
		{
			set { m_ability3 = value;  }
			get { return m_ability3; }
		}
		public byte		DevlopLv1
		{
			set { m_developLv1 = value; }
			get { return m_developLv1; }
		}
		public byte		DevlopLv2
		{
			set { m_developLv2 = value; }
			get { return m_developLv2; }
		}
		public byte		DevlopLv3
		{
			set { m_developLv3 = value; }
			get { return m_developLv3; }
		}
		public int		DevlopId1
		{
			set { m_developId1 = value; }
			get { return m_developId1; }
		}
		public int		DevlopId2
		{
			set { m_developId2 = value; }
			get { return m_developId2; }
		}
		public int		DevlopId3
		{
			set { m_developId3 = value; }
			get { return m_developId3; }
		}
		public byte		Size
		{
			set { m_size = value;  }
			get { return m_size; }
		}
		public short	Icon
		{
			set { m_icon = value;  }
			get { return m_icon; }
		}
		public int   ReferenceID
		{
			set { m_reference_id = value;  }
			get { return m_reference_id; }
		}
		public int   Suicide
		{
			set	{ m_suicide_id = value; }
			get	{ return m_suicide_id; }
		}
		public short   CrushEffect
		{
			set	{ m_crush_effect = value; }
			get	{ return m_crush_effect; }
		}
		/// <summary>
		/// Read-only; m_leader_num is set only by createObject(ship_base_param), so records decoded
		/// from bytes keep 0.
		/// </summary>
		public byte LeaderNum
		{
			get { return m_leader_num; }
		}

		public long					m_id;
		public byte					m_series;
		/// <summary>
		/// checkLine keeps a zero-rarity record only when its Name still equals this initial value.
		/// </summary>
		public string				m_name = "ダミー";
		public int					m_disposal;
		public byte                 m_rarity;
		public byte					m_lasting;
		public string				m_weaponName = "武装ダミー";
		public short				m_weapon_range;
		public short       			m_weaponCategory;
		public int					m_weapon_effect;
		public short               	m_weaponHit;
		public byte            		m_wake;
		public int                  m_hp;
		public short   				m_weaponPower;
		public short                m_defense;
		public short				m_response;
		public byte                 m_speed;
		public short                m_cost;
		public byte            		m_deployment;
		public byte            		m_rightness;
		public int                  m_ability1;
		public int                  m_ability2;
		public int                  m_ability3;
		public byte					m_developLv1;
		public int					m_developId1;
		public byte					m_developLv2;
		public int					m_developId2;
		public byte					m_developLv3;
		public int					m_developId3;
		public byte					m_size;
		public int					m_reference_id;
		public int					m_suicide_id;
		public short				m_crush_effect;
		public short                m_icon;

		/// <summary>
		/// These three fields are filled only from ship_base_param and are compared in comp; the
		/// byte decoder leaves them at 0.
		/// </summary>
		public byte					m_sub_chara_num;
		public byte					m_leader_num;
		public byte					m_enable_leader_sub_seat;

		//--------------------------------------------------------------
		public void create(byte[] buffer, int offset)
		{
			// Fixed layout read in order, each field moving offset on by its width: 4-byte ints,
			// 2-byte shorts, single bytes and 40-byte UTF-16 strings, 153 bytes in all.
			// BitConverter uses the machine's byte order, and ID is read as 4 bytes and widened to
			// long.
			ID = BitConverter.ToInt32(buffer, offset);
			offset += 4;

			Series = buffer[offset];
			offset += 1;

			// 40 bytes of UTF-16 hold 20 characters; the trailing NUL padding is trimmed, so a
			// name of 2 characters followed by 18 NULs comes out as those 2 characters.
			Name = (System.Text.Encoding.Unicode.GetString(buffer, offset, 40) + "\0").TrimEnd('\0');
			offset += 40;

			Disposal = BitConverter.ToInt32(buffer, offset);
			offset += 4;

			Rarity = buffer[offset];
			offset += 1;

			Endurance = buffer[offset];
			offset += 1;

			WeaponName = (System.Text.Encoding.Unicode.GetString(buffer, offset, 40) + "\0").TrimEnd('\0');
			offset += 40;

			// Range and category take one byte each in the layout even though their properties are
			// short.
			WeaponRange = buffer[offset];
			offset += 1;

			WeaponCategory = buffer[offset];
			offset += 1;

			WeaponEffect = BitConverter.ToInt32(buffer, offset);
			offset += 4;

			WeaponHit = BitConverter.ToInt16(buffer, offset);
			offset += 2;

			Wake = buffer[offset];
			offset += 1;

			HP = BitConverter.ToInt32(buffer, offset);
			offset += 4;

			WeaponPower = BitConverter.ToInt16(buffer, offset);
			offset += 2;

			Defense = BitConverter.ToInt16(buffer, offset);
			offset += 2;

			Abs = BitConverter.ToInt16(buffer, offset);
			offset += 2;

			Speed = buffer[offset];
			offset += 1;

			Cost = BitConverter.ToInt16(buffer, offset);
			offset += 2;

			Deployment = buffer[offset];
			offset += 1;

			Rightness = buffer[offset];
			offset += 1;

			Ability1 = BitConverter.ToInt32(buffer, offset);
			offset += 4;

			Ability2 = BitConverter.ToInt32(buffer, offset);
			offset += 4;

			Ability3 = BitConverter.ToInt32(buffer, offset);
			offset += 4;

			DevlopLv1 = buffer[offset];
			offset += 1;

			DevlopId1 = BitConverter.ToInt32(buffer, offset);
			offset += 4;

			DevlopLv2 = buffer[offset];
			offset += 1;

			DevlopId2 = BitConverter.ToInt32(buffer, offset);
			offset += 4;

			DevlopLv3 = buffer[offset];
			offset += 1;

			DevlopId3 = BitConverter.ToInt32(buffer, offset);
			offset += 4;

			Size = buffer[offset];
			offset += 1;

			ReferenceID = BitConverter.ToInt32(buffer, offset);
			offset += 4;

			Suicide = BitConverter.ToInt32(buffer, offset);
			offset += 4;

			CrushEffect = BitConverter.ToInt16(buffer, offset);
			offset += 2;

			// Icon is derived rather than read: for ID 20012345, 20012345 % 20000000 = 12345, and
			// 12345 / 100 = 123 by integer division.
			Icon = (short)(ID % 20000000 / 100);

			DataBaseWarShip.m_byteSize = offset;
		}

		//--------------------------------------------------------------
		public static object createObject()
		{
			// Parameterless factory passed to DBAccess.loadDataBase by both create overloads of
			// the outer class.
			return new WarShipInfo();
		}

		/// <summary>
		/// Builds a record from a server row, deriving the icon the same way as the byte decoder.
		/// </summary>
		public static WarShipInfo createObject( PrilaLio.GameConnectProt.ship_base_param r )
		{
			WarShipInfo info = new WarShipInfo();

			info.m_id				= r.appli_item_id;
			info.m_icon             = ( short )( info.m_id % 20000000 / 100 );
			info.m_series           = r.series;

			info.m_name				= r.name;
			if (info.m_name != null) {
				// Keeps only the text before the first full-width '［', so "ABC［X］" becomes "ABC";
				// a name without one is kept whole.
				info.m_name = info.m_name.Split('［')[0];
			}

			info.m_rarity           = r.rarity;

			info.m_hp				= r.hp;
			info.m_lasting			= r.lasting;

			info.m_weaponName		= r.weapon_name;
			info.m_weaponCategory	= r.weapon_category;
			info.m_weaponHit		= r.weapon_hit;

			info.m_weaponPower		= r.weapon_power;
			info.m_weaponCategory	= r.weapon_category;
			info.m_weapon_range		= r.weapon_range;

			info.m_weapon_effect	= r.weapon_effect;

			info.m_wake				= r.wake;
			info.m_rightness		= r.rightness;
			info.m_response			= r.response;
			info.m_defense			= r.defense;

			info.m_speed			= r.speed;
			info.m_cost				= r.cost;

			// A deployment of 0 is replaced by 4; any other value is kept as sent.
			info.m_deployment	    = r.deployment == 0 ? ( byte )4 : r.deployment; 

			info.m_disposal			= r.disposal_price;

			info.m_ability1			= r.ability1;
			info.m_ability2			= r.ability2;
			info.m_ability3			= r.ability3;

			info.m_developLv1		= r.develop_lv1;
			info.m_developId1		= r.develop_id1;
			info.m_developLv2		= r.develop_lv2;
			info.m_developId2		= r.develop_id2;
			info.m_developLv3		= r.develop_lv3;
			info.m_developId3		= r.develop_id3;

			info.m_size             = r.size;

			// The value 20000000 is stored as 0; any other value passes through.
			info.ReferenceID		= r.reference_id == 20000000 ? 0 : r.reference_id;
			info.Suicide			= r.suicide_id;
			info.CrushEffect		= r.crash_effect;

			info.m_sub_chara_num		= r.subcrew_num;
			info.m_leader_num			= r.leader_num;
			info.m_enable_leader_sub_seat = r.leader_sub_seat;

			return info;
		}

		//--------------------------------------------------------------
		public static bool comp( WarShipInfo info1, WarShipInfo info2 )
		{
			// Field-by-field equality that stops at the first difference. Names, m_weapon_effect,
			// m_reference_id, m_suicide_id, m_crush_effect and m_icon are not compared, so records
			// differing only there count as equal. A null argument throws NullReferenceException.
			if( info1.m_id != info2.m_id )						{	return false;	}
			if( info1.m_series != info2.m_series )				{	return false;	}
			if( info1.m_rarity != info2.m_rarity )				{	return false;	}
			if( info1.m_size != info2.m_size )					{	return false;	}
			if( info1.m_hp != info2.m_hp )						{	return false;	}
			if( info1.m_lasting != info2.m_lasting )			{	return false;	}

			if( info1.m_weapon_range != info2.m_weapon_range )	{	return false;	}
			if( info1.m_weaponHit != info2.m_weaponHit )		{	return false;	}
			if( info1.m_weaponPower != info2.m_weaponPower )	{	return false;	}
			if( info1.m_weaponCategory != info2.m_weaponCategory )	{	return false;	}

			if( info1.m_wake != info2.m_wake )					{	return false;	}
			if( info1.m_rightness != info2.m_rightness )		{	return false;	}
			if( info1.m_response != info2.m_response )			{	return false;	}
			if( info1.m_defense != info2.m_defense )			{	return false;	}
			if( info1.m_speed != info2.m_speed )				{	return false;	}

			if( info1.m_cost != info2.m_cost )					{	return false;	}
			if( info1.m_deployment != info2.m_deployment )		{	return false;	}

			if( info1.m_disposal != info2.m_disposal )			{	return false;	}

			if( info1.m_ability1 != info2.m_ability1 )			{	return false;	}
			if( info1.m_ability2 != info2.m_ability2 )			{	return false;	}
			if( info1.m_ability3 != info2.m_ability3 )			{	return false;	}

			if( info1.m_developLv1 != info2.m_developLv1 )		{	return false;	}
			if( info1.m_developId1 != info2.m_developId1 )		{	return false;	}
			if( info1.m_developLv2 != info2.m_developLv2 )		{	return false;	}
			if( info1.m_developId2 != info2.m_developId2 )		{	return false;	}
			if( info1.m_developLv3 != info2.m_developLv3 )		{	return false;	}
			if( info1.m_developId3 != info2.m_developId3 )		{	return false;	}

			if( info1.m_size != info2.m_size )					{	return false;	}

			if( info1.m_sub_chara_num != info2.m_sub_chara_num )								{	return false;	}
			if( info1.m_leader_num != info2.m_leader_num )										{	return false;	}
			if( info1.m_enable_leader_sub_seat != info2.m_enable_leader_sub_seat )				{	return false;	}

			return true;
		}

		public void debug_dump()
		{
		}
		public int getSize()
		{
			// 使われない
			return 0;
		}
		public byte[] getBytes()
		{
			// 使われない
			return null;
		}
	}

	//==========================================================
	public static WarShipInfo GetDummy()
	{
		return m_dummy;
	}

	//--------------------------------------------------------------
	public static void createFromDB( IEnumerable<PrilaLio.GameConnectProt.ship_base_param> src )
	{
		// Replaces the list contents with one record per source row, ordered by ascending ID so
		// searchIDInfo's binary search works; rows with the same ID are all kept.
		m_warshipInfoList.Clear();
		m_warshipInfoList.AddRange( src
			.Select( v => WarShipInfo.createObject( v ) )
			.OrderBy( v => v.ID ) );
	}

	// マスターデータテーブル作成
	public static WarShipInfo[] create( string path )
	{
		// Returns the loaded array without touching m_warshipInfoList.
		return DBAccess.loadDataBase<WarShipInfo>(path, WarShipInfo.createObject);
	}
	// マスターデータテーブル作成
	public static void create()
	{
		// Replaces the list with a new instance, then drops the rows checkLine flags. The rows
		// stay in file order, which searchIDInfo assumes ascends by ID.
		m_warshipInfoList = new List<WarShipInfo>(DBAccess.loadDataBase<WarShipInfo>(GameResourcesRoot.DATA_BASE_PATH + "warship.bytes", WarShipInfo.createObject));
		m_warshipInfoList.RemoveAll(checkLine);
	}

	private static bool checkLine( WarShipInfo info )
	{
		// Flags a row for removal when its rarity is 0, unless it still carries the initial name
		// from the field initializer.
		if (info.Rarity == 0 && info.Name != "ダミー")
		{
			return true;
		}
		else
			return false;

	}

	// 検索テーブル
	static BinarySearcher<WarShipInfo>	c_searcher = new BinarySearcher<WarShipInfo>((x, y) => { return x.m_id.CompareTo(y.m_id); });
	/// <summary>
	/// Reused search key: searchIDInfo writes only its m_id, overwriting the value from the
	/// previous call.
	/// </summary>
	static WarShipInfo					c_searchDummy = new WarShipInfo();

	/// <summary>
	//  IDで検索
	/// </summary>
	public static WarShipInfo searchIDInfo( long id )
	{
		c_searchDummy.m_id = id;

		// List.BinarySearch returns a negative index on a miss; if several records share the ID,
		// any one of them may be returned.
		int result_index = m_warshipInfoList.BinarySearch(c_searchDummy, c_searcher);
		return (result_index < 0) ? m_dummy : m_warshipInfoList[result_index];
	}

	/// <summary>
	//  IDで検索
	/// </summary>
	public static WarShipInfo FindWarShipInfoValue(List<WarShipInfo> InfoList, int id)
	{
		// Linear search over the list passed in, not the static one; returns null when nothing
		// matches. The int id is widened to long for the comparison.
		return InfoList.Find(InfoListDet => InfoListDet.ID == id);
	}

	/// <summary>
	//  登録数
	/// </summary>
	public static int InfoNum()
	{
		if( ( object )m_warshipInfoList != null ) {
			return m_warshipInfoList.Count;
		} else {
			return 0;
		}
	}
	/// <summary>
	//  クリア
	/// </summary>
	public static void clear()
	{
		if( ( object )m_warshipInfoList != null ) {
			m_warshipInfoList.Clear();
			// Forces a full collection right after dropping the records; the list instance itself
			// stays in place.
			GC.Collect();
		}
	}

	/// <summary>
	/// 開発状態のクリア
	/// </summary>
	public static void developdata_reset( int index = -1 )
	{
		if(m_warshipInfoList.Count == 0) {
			return;
		}

		// -1 resets every record; any other index outside 0..Count-1 does nothing.
		if (index == -1) {
			// 全消し
			for (int i=0;i<m_warshipInfoList.Count;++i){
				m_warshipInfoList[i].m_developId1 = 0;
				m_warshipInfoList[i].m_developId2 = 0;
				m_warshipInfoList[i].m_developId3 = 0;

				m_warshipInfoList[i].DevlopLv1    = 0;
				m_warshipInfoList[i].DevlopLv2    = 0;
				m_warshipInfoList[i].DevlopLv3    = 0;
			}
		}
		else if (0 <= index && index < m_warshipInfoList.Count) {
			// 単独消し
			m_warshipInfoList[index].m_developId1 = 0;
			m_warshipInfoList[index].m_developId2 = 0;
			m_warshipInfoList[index].m_developId3 = 0;

			m_warshipInfoList[index].DevlopLv1    = 0;
			m_warshipInfoList[index].DevlopLv2    = 0;
			m_warshipInfoList[index].DevlopLv3    = 0;
		}
	}

	/// <summary>
	/// 開発状態の設定
	/// </summary>
	public static void developdata_set( PrilaLio.GameConnectProt.develop_data data )
	{
		for (int i=0;i<m_warshipInfoList.Count;++i) {
			// Every record with a matching ID gets the entry, not only the first. A slot counts as
			// free only when both its ID and level are 0, tried in order 1, 2, 3; when all three
			// are taken the data is dropped. For example, if slot 1 has ID 0 but level 2, the data
			// goes to slot 2.
			if (data.unit_id == m_warshipInfoList[i].ID) {
				// 未使用のＩＤ＆Ｌｖスロットを探して登録
				if (m_warshipInfoList[i].DevlopId1 == 0 && m_warshipInfoList[i].DevlopLv1 == 0) {
					m_warshipInfoList[i].DevlopId1 = data.target_id;
					m_warshipInfoList[i].DevlopLv1 = data.lv;
				}
				else if (m_warshipInfoList[i].DevlopId2 == 0 && m_warshipInfoList[i].DevlopLv2 == 0) {
					m_warshipInfoList[i].DevlopId2 = data.target_id;
					m_warshipInfoList[i].DevlopLv2 = data.lv;
				}
				else if (m_warshipInfoList[i].DevlopId3 == 0 && m_warshipInfoList[i].DevlopLv3 == 0) {
					m_warshipInfoList[i].DevlopId3 = data.target_id;
					m_warshipInfoList[i].DevlopLv3 = data.lv;
				}
			}
		}
	}
}
