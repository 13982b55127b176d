/*
 * Holds the unit master table in a static list of UnitInfo records. The list is filled either from
 * a binary file of fixed-layout records, through DBAccess.loadDataBase and UnitInfo.create, or
 * from unit_base_param entries through createFromDB. Lookups go through searchIDInfo, a binary
 * search on ID that returns one shared dummy record on a miss, so the list must be in ascending ID
 * order before it is searched. The development slots on each record are runtime state:
 * developdata_reset clears them and developdata_set fills the next free one from develop_data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using static PrilaLio.GameConnectProt;

/// <summary>
/// Unitデータベース
/// </summary>
public class DataBaseUnit
{
	/// <summary>
	/// データテーブル
	/// </summary>
	public class UnitInfo : DBAccess.DataBaseStructInterface
	{
		/// <summary>
		/// Although the field is a long, create reads only a 32-bit value from the file, so IDs
		/// loaded that way stay within int range.
		/// </summary>
		public long m_id = 0;				/// <summary>
		/// <BR/>ユニットID
		/// <BR/>→param_mst.m_uniqueID
		/// </summary>
		public byte m_series = 0;			/// <summary>
		/// <BR/>ユニット シリーズ番号
		/// </summary>
		public string m_name = "ダミー";	/// <summary>
		/// <BR/>ユニット名
		/// <BR/>→param_mst.m_name 複数名の場合、スラッシュ(/)区切りで、アルファベット昇順。
		/// </summary>
		public int m_disposal = 0;			/// <summary>
		/// <BR/>売却価格
		/// </summary>
		public byte m_rarity = 0;			/// <summary>
		/// <BR/>ユニット レアリティ
		/// </summary>
		public byte m_lasting = 0;			/// <summary>
		/// <BR/>弾数。
		/// </summary>
		public string m_weaponName = "武装ダミー";/// <summary>
		/// <BR/>武装名
		/// </summary>
		public short m_weapon_range = 0;	/// <summary>
		/// <BR/>射程
		/// </summary>
		public short m_weaponCategory = 0;	/// <summary>
		/// <BR/>属性
		/// </summary>
		public int m_weapon_effect = 0;		/// <summary>
		/// <BR/>武器効果
		/// </summary>
		public short m_weaponHit = 0;		/// <summary>
		/// <BR/>命中
		/// </summary>
		public byte m_wake = 0;				/// <summary>
		/// <BR/>格闘。
		/// </summary>
		public int m_hp = 0;				/// <summary>
		/// <BR/>耐久
		/// </summary>
		public short m_weaponPower = 0;		/// <summary>
		/// <BR/>攻撃
		/// </summary>
		public short m_defense = 0;			/// <summary>
		/// <BR/>防御
		/// </summary>
		public short m_response = 0;		/// <summary>
		/// <BR/>反応
		/// </summary>
		public byte m_speed = 0;			/// <summary>
		/// <BR/>移動
		/// </summary>
		public short m_cost = 0;			/// <summary>
		/// <BR/>コスト
		/// </summary>
		public byte m_rightness = 0;		/// <summary>
		/// <BR/>技量
		/// </summary>
		public int m_ability1 = 0;			/// <summary>
		/// <BR/>固有ページレベル1の効果ID(キャラの特性プレビューで使用)
		/// </summary>
		public int m_ability2 = 0;			/// <summary>
		/// <BR/>固有ページレベル2の効果ID(キャラの特性プレビューで使用)
		/// </summary>
		public int m_ability3 = 0;			/// <summary>
		/// <BR/>固有ページレベル3の効果ID(キャラの特性プレビューで使用)
		/// </summary>
		public int m_ability4 = 0;			/// <summary>
		/// <BR/>固有ページレベル4の効果ID(キャラの特性プレビューで使用)
		/// </summary>
		public int m_ability5 = 0;			/// <summary>
		/// <BR/>固有ページレベル5の効果ID(キャラの特性プレビューで使用)
		/// </summary>
		public byte m_developLv1 = 0;		/// <summary>
		/// <BR/>開発レベル1
		/// </summary>
		public int m_developId1 = 0;		/// <summary>
		/// <BR/>開発ID1
		/// </summary>
		public byte m_developLv2 = 0;		/// <summary>
		/// <BR/>開発レベル2
		/// </summary>
		public int m_developId2 = 0;		/// <summary>
		/// <BR/>開発ID2
		/// </summary>
		public byte m_developLv3 = 0;		/// <summary>
		/// <BR/>開発レベル3
		/// </summary>
		public int m_developId3 = 0;		/// <summary>
		/// <BR/>開発ID3
		/// </summary>
		public byte m_size = 0;				/// <summary>
		/// <BR/>ユニットサイズ。
		/// </summary>
		public short m_icon = 0;			/// <summary>
		/// <BR/>アイコン画像
		/// </summary>
		public int m_reference_id = 0;		/// <summary>
		/// <BR/>参照ID。
		/// </summary>
		public int m_suicide_id = 0;		/// <summary>
		/// <BR/>自滅時エフェクトid
		/// </summary>
		public short m_crush_effect = 0;	/// <summary>
		/// <BR/>自滅:効果
		/// </summary>

		public long ID
		{
			get { return this.m_id; }
			set { this.m_id = value; }
		}
		public byte Series
		{
			get { return this.m_series; }
			set { this.m_series = value; }
		}
		public string Name
		{
			get { return this.m_name; }
			set { this.m_name = value; }
		}
		public int Disposal
		{
			get { return this.m_disposal; }
			set { this.m_disposal = value; }
		}
		public byte Rarity
		{
			get { return this.m_rarity; }
			set { this.m_rarity = value; }
		}
		/// <summary>
		/// Endurance exposes m_lasting, the ammo count, and not m_hp.
		/// </summary>
		public byte Endurance
		{
			get { return this.m_lasting; }
			set { this.m_lasting = value; }
		}
		public string WeaponName
		{
			get { return this.m_weaponName; }
			set { this.m_weaponName = value; }
		}
		public short WeaponRange
		{
			get { return this.m_weapon_range; }
			set { this.m_weapon_range = value; }
		}
		public short WeaponCategory
		{
			get { return this.m_weaponCategory; }
			set { this.m_weaponCategory = value; }
		}
		public int WeaponEffect
		{
			get { return this.m_weapon_effect; }
			set { this.m_weapon_effect = value; }
		}
		public short WeaponHit
		{
			get { return this.m_weaponHit; }
			set { this.m_weaponHit = value; }
		}
		public byte Wake
		{
			get { return this.m_wake; }
			set { this.m_wake = value; }
		}
		public int HP
		{
			get { return this.m_hp; }
			set { this.m_hp = value; }
		}
		public short WeaponPower
		{
			get { return this.m_weaponPower; }
			set { this.m_weaponPower = value; }
		}
		public short Defense
		{
			get { return this.m_defense; }
			set { this.m_defense = value; }
		}
		/// <summary>
		/// Abs exposes m_response, the reaction stat.
		/// </summary>
		public short Abs
		{
			get { return this.m_response; }
			set { this.m_response = value; }
		}
		public byte Speed
		{
			get { return this.m_speed; }
			set { this.m_speed = value; }
		}
		public short Cost
		{
			get { return this.m_cost; }
			set { this.m_cost = value; }
		}
		public byte Rightness
		{
			get { return this.m_rightness; }
			set { this.m_rightness = value; }
		}
		public int Ability1
		{
			get { return this.m_ability1; }
			set { this.m_ability1 = value; }
		}
		public int Ability2
		{
			get { return this.m_ability2; }
			set { this.m_ability2 = value; }
		}
		public int Ability3
		{
			get { return this.m_ability3; }
			set { this.m_ability3 = value; }
		}
		public int Ability4
		{
			get { return this.m_ability4; }
			set { this.m_ability4 = value; }
		}
		public int Ability5
		{
			get { return this.m_ability5; }
			set { this.m_ability5 = value; }
		}
		public byte DevlopLv1
		{
			get { return this.m_developLv1; }
			set { this.m_developLv1 = value; }
		}
		public byte DevlopLv2
		{
			get { return this.m_developLv2; }
			set { this.m_developLv2 = value; }
		}
		public byte DevlopLv3
		{
			get { return this.m_developLv3; }
			set { this.m_developLv3 = value; }
		}
		public int DevlopId1
		{
			get { return this.m_developId1; }
			set { this.m_developId1 = value; }
		}
		public int DevlopId2
		{
			get { return this.m_developId2; }
			set { this.m_developId2 = value; }
		}
		public int DevlopId3
		{
			get { return this.m_developId3; }
			set { this.m_developId3 = value; }
		}
		public byte Size
		{
			get { return this.m_size; }
			set { this.m_size = value; }
		}
		public short Icon
		{
			get { return this.m_icon; }
			set { this.m_icon = value; }
		}
		public int ReferenceID
		{
			get { return this.m_reference_id; }
			set { this.m_reference_id = value; }
		}
		public int Suicide
		{
			get { return this.m_suicide_id; }
			set { this.m_suicide_id = value; }
		}
		public short CrushEffect
		{
			get { return this.m_crush_effect; }
			set { this.m_crush_effect = value; }
		}
		/// <summary>
		/// Stream から構造体の作成
		/// </summary>
		public void create(byte[] buffer, int offset)
		{
			// Fields are read in this fixed order using BitConverter's platform byte order, and
			// each record takes 182 bytes. offset must point at the record's first byte, and the
			// local offset is advanced past every field as it is read.
			this.ID = BitConverter.ToInt32(buffer, offset);
			offset += 4;
			this.Series = buffer[offset++];
			// The name sits in a fixed 70-byte UTF-16 slot, which holds 35 characters; the NUL
			// padding after a shorter name is trimmed off.
			this.Name = Encoding.Unicode.GetString(buffer, offset, 70).TrimEnd('\0');
			offset += 70;
			this.Disposal = BitConverter.ToInt32(buffer, offset);
			offset += 4;
			this.Rarity = buffer[offset++];
			this.Endurance = buffer[offset++];
			// The weapon name sits in a 40-byte slot of 20 UTF-16 characters, with its NUL padding
			// trimmed in the same way.
			this.WeaponName = Encoding.Unicode.GetString(buffer, offset, 40).TrimEnd('\0');
			offset += 40;
			// Range and category take one byte each in the record and are widened to short.
			this.WeaponRange = buffer[offset++];
			this.WeaponCategory = buffer[offset++];
			this.WeaponEffect = BitConverter.ToInt32(buffer, offset);
			offset += 4;
			this.WeaponHit = BitConverter.ToInt16(buffer, offset);
			offset += 2;
			this.Wake = buffer[offset++];
			this.HP = BitConverter.ToInt32(buffer, offset);
			offset += 4;
			this.WeaponPower = BitConverter.ToInt16(buffer, offset);
			offset += 2;
			this.Defense = BitConverter.ToInt16(buffer, offset);
			offset += 2;
			this.Abs = BitConverter.ToInt16(buffer, offset);
			offset += 2;
			this.Speed = buffer[offset++];
			this.Cost = BitConverter.ToInt16(buffer, offset);
			offset += 2;
			this.Rightness = buffer[offset++];
			// The record stores only three ability IDs, so Ability4 and Ability5 keep their
			// default of 0 on this path.
			this.Ability1 = BitConverter.ToInt32(buffer, offset);
			offset += 4;
			this.Ability2 = BitConverter.ToInt32(buffer, offset);
			offset += 4;
			this.Ability3 = BitConverter.ToInt32(buffer, offset);
			offset += 4;
			this.DevlopLv1 = buffer[offset++];
			this.DevlopId1 = BitConverter.ToInt32(buffer, offset);
			offset += 4;
			this.DevlopLv2 = buffer[offset++];
			this.DevlopId2 = BitConverter.ToInt32(buffer, offset);
			offset += 4;
			this.DevlopLv3 = buffer[offset++];
			this.DevlopId3 = BitConverter.ToInt32(buffer, offset);
			offset += 4;
			this.Size = buffer[offset++];
			this.ReferenceID = BitConverter.ToInt32(buffer, offset);
			offset += 4;
			this.Suicide = BitConverter.ToInt32(buffer, offset);
			offset += 4;
			this.CrushEffect = BitConverter.ToInt16(buffer, offset);
			offset += 2;
			// Icon is not stored in the record and is derived from the ID instead. For ID
			// 30012345, 30012345 % 30000000 = 12345, and 12345 / 100 = 123.
			this.Icon = (short)((this.ID % 30000000) / 100);
			// Stores the offset just past this record in the outer class's static m_byteSize; it
			// equals the record size only when offset started at 0.
			m_byteSize = offset;
		}
		/// <summary>
		/// オブジェクトの作成
		/// </summary>
		static public object createObject()
		{
			// Factory handed to DBAccess.loadDataBase to make an empty record before create fills
			// it.
			return new UnitInfo();
		}
		static public UnitInfo createObject(unit_base_param r)
		{
			// The development slots are left at 0 here, and developdata_set fills them later.
			UnitInfo info = new UnitInfo();
			info.m_id = r.appli_item_id;
			// Uses the same ID-to-icon derivation as create.
			info.m_icon = (short)((info.m_id % 30000000) / 100);
			info.m_series = r.series;
			info.m_name = r.name;
			if (info.m_name != null)
			{
				// Keeps only the text before the first full-width '［', so "Alpha［X］" becomes
				// "Alpha". A name without that bracket is kept whole.
				info.m_name = info.m_name.Split(new char[] { '［' })[0];
			}
			info.m_rarity = r.rarity;
			info.m_hp = r.hp;
			info.m_lasting = r.lasting;
			info.m_weaponName = r.weapon_name;
			info.m_weaponCategory = r.weapon_category;
			info.m_weaponHit = r.weapon_hit;
			info.m_weaponPower = r.weapon_power;
			info.m_weaponCategory = r.weapon_category;
			info.m_weapon_range = r.weapon_range;
			info.m_weapon_effect = r.weapon_effect;
			info.m_wake = r.wake;
			info.m_rightness = r.rightness;
			info.m_response = r.response;
			info.m_defense = r.defense;
			info.m_speed = r.speed;
			info.m_cost = r.cost;
			info.m_disposal = r.disposal_price;
			info.m_ability1 = r.ability1;
			info.m_ability2 = r.ability2;
			info.m_ability3 = r.ability3;
			info.m_ability4 = r.ability4;
			info.m_ability5 = r.ability5;
			info.m_size = r.size;
			// A reference ID of exactly 30000000 is stored as 0; every other value is copied
			// unchanged.
			info.ReferenceID = (r.reference_id == 30000000 ? 0 : r.reference_id);
			info.Suicide = r.suicide_id;
			info.CrushEffect = r.crash_effect;
			return info;
		}
		static public UnitInfo createObjectContainer(int id, int hp)
		{
			// Builds a minimal record with the given ID and HP, defense 10 and size 4. Every other
			// field keeps its declared default, including the name ダミー.
			return new UnitInfo { m_id = id, m_hp = hp, m_defense = 10, m_size = 4 };
		}
		static public bool comp(UnitInfo info1, UnitInfo info2)
		{
			// Two null arguments also compare as unequal.
			if (info1 == null || info2 == null) return false;
			// Compares stats, abilities and development slots field by field. Names, icon,
			// reference, suicide and crush fields are not part of the comparison.
			if (info1.m_id != info2.m_id) return false;
			if (info1.m_series != info2.m_series) return false;
			if (info1.m_rarity != info2.m_rarity) return false;
			if (info1.m_size != info2.m_size) return false;
			if (info1.m_hp != info2.m_hp) return false;
			if (info1.m_lasting != info2.m_lasting) return false;
			if (info1.m_weapon_range != info2.m_weapon_range) return false;
			if (info1.m_weaponHit != info2.m_weaponHit) return false;
			if (info1.m_weaponPower != info2.m_weaponPower) return false;
			if (info1.m_weapon_effect != info2.m_weapon_effect) return false;
			if (info1.m_weaponCategory != info2.m_weaponCategory) return false;
			if (info1.m_wake != info2.m_wake) return false;
			if (info1.m_rightness != info2.m_rightness) return false;
			if (info1.m_response != info2.m_response) return false;
			if (info1.m_defense != info2.m_defense) return false;
			if (info1.m_speed != info2.m_speed) return false;
			if (info1.m_cost != info2.m_cost) return false;
			if (info1.m_disposal != info2.m_disposal) return false;
			if (info1.m_ability1 != info2.m_ability1) return false;
			if (info1.m_ability2 != info2.m_ability2) return false;
			if (info1.m_ability3 != info2.m_ability3) return false;
			if (info1.m_ability4 != info2.m_ability4) return false;
			if (info1.m_ability5 != info2.m_ability5) return false;
			if (info1.m_developLv1 != info2.m_developLv1) return false;
			if (info1.m_developId1 != info2.m_developId1) return false;
			if (info1.m_developLv2 != info2.m_developLv2) return false;
			if (info1.m_developId2 != info2.m_developId2) return false;
			if (info1.m_developLv3 != info2.m_developLv3) return false;
			if (info1.m_developId3 != info2.m_developId3) return false;
			if (info1.m_size != info2.m_size) return false;
			return true;
		}
		public void debug_dump()
		{
		}
		public int getSize()
		{
			return 0;
		}
		public byte[] getBytes()
		{
			return null;
		}
	}
	//-----------------------------------------------
	// 管理用
	static public List<UnitInfo>	m_unitInfoList = new List<UnitInfo>();	/// <summary>
	/// <BR/>ユニット情報リスト
	/// <BR/>-> unit.bytes
	/// </summary>

	private static UnitInfo m_dummy = new UnitInfo();	/// <summary>
	/// <BR/>ダミーのユニット情報
	/// </summary>
	static public int m_byteSize = 0;

	/// <summary>
	/// This is the same shared instance that searchIDInfo returns on a miss, so writes to it change
	/// what every later miss returns.
	/// </summary>
	static public UnitInfo GetDummy()
	{
		return m_dummy;
	}
	static public void createFromDB(IEnumerable<unit_base_param> src)
	{
		// The list is cleared first so that a repeated load replaces the old entries instead of
		// appending to them.
		m_unitInfoList.Clear();
		// Sorted by ID because searchIDInfo binary-searches the list.
		m_unitInfoList.AddRange(src.Select(v => UnitInfo.createObject(v)).OrderBy(v => v.ID));
	}
	/// <summary>
	/// データベースの作成
	/// </summary>
	static public UnitInfo[] create(string path)
	{
		// Returns the loaded table without touching m_unitInfoList.
		return DBAccess.loadDataBase<UnitInfo>(path, UnitInfo.createObject);
	}
	/// <summary>
	/// データベースの作成
	/// </summary>
	static public void create()
	{
		// Replaces the list with the file's records in file order. searchIDInfo relies on that
		// order being ascending by ID.
		m_unitInfoList = new List<UnitInfo>(DBAccess.loadDataBase<UnitInfo>(GameResourcesRoot.DATA_BASE_PATH + "unit.bytes", UnitInfo.createObject));

		// レアリティ0はダミーのみ残す
		m_unitInfoList.RemoveAll(info => {
			// Removes every rarity-0 record except those still carrying the default name ダミー. A
			// record with rarity 0 named "X" is dropped, while a rarity-3 record is kept whatever
			// its name.
			if (info.Rarity == 0 && info.Name != "ダミー")
			{
				return true;
			}
			return false;
		});
	}
	//----------------------------------------------
	// 検索
	private static ZenleVo.BinarySearcher<UnitInfo> c_searcher = new ZenleVo.BinarySearcher<UnitInfo>(
			delegate(UnitInfo x, UnitInfo y) {
				// Orders by ID only, which matches the sort key used in createFromDB.
				return x.ID.CompareTo(y.ID);
			} );
	/// <summary>
	/// Reused as the search key so that a lookup allocates nothing; its ID is overwritten on each
	/// call.
	/// </summary>
	private static UnitInfo c_searchDummy = new UnitInfo();
	
	/// <summary>
	/// ユニットIDでyの検索
	/// </summary>
	static public UnitInfo searchIDInfo(long id)
	{
		c_searchDummy.ID = id;
		// BinarySearch returns a negative value when no record has the ID. With duplicate IDs, any
		// one of the matching records may be returned.
		int index = m_unitInfoList.BinarySearch(c_searchDummy, c_searcher);
		return ((index < 0) ? m_dummy : m_unitInfoList[index] );
	}
	
	/// <summary>
	/// アイテム情報の件数を返す
	/// </summary>
	/// <returns></returns>
	static public int InfoNum()
	{
		if (m_unitInfoList != null)
		{
			return m_unitInfoList.Count;
		}
		else
		{
			return 0;
		}
	}
	
	/// <summary>
	/// lcThread_listener.OnAbort対策メソッド
	/// </summary>
    static public void clear()
    {
        if (m_unitInfoList != null)
        {
            m_unitInfoList.Clear();
            // Forces a collection after releasing the records. The list object itself stays in
            // place and can be refilled.
            GC.Collect();
        }
    }
	
	static public void developdata_reset(int index = -1)
	{
		// On an empty list nothing happens. An index of -1 resets every record; any other index
		// resets just that record when it is in range and is otherwise ignored.
		if(m_unitInfoList.Count == 0) return;
		
		if(index == -1)
		{
			for(int ii = 0; ii < m_unitInfoList.Count; ++ii)
			{
				m_unitInfoList[ii].m_developId1 = 0;
				m_unitInfoList[ii].m_developId2 = 0;
				m_unitInfoList[ii].m_developId3 = 0;
				m_unitInfoList[ii].DevlopLv1 = 0;
				m_unitInfoList[ii].DevlopLv2 = 0;
				m_unitInfoList[ii].DevlopLv3 = 0;
			}
		}
		else
		{
			if(index >= 0 && index < m_unitInfoList.Count)
			{
				m_unitInfoList[index].m_developId1 = 0;
				m_unitInfoList[index].m_developId2 = 0;
				m_unitInfoList[index].m_developId3 = 0;
				m_unitInfoList[index].DevlopLv1 = 0;
				m_unitInfoList[index].DevlopLv2 = 0;
				m_unitInfoList[index].DevlopLv3 = 0;
			}
		}
	}
	
	static public void developdata_set(PrilaLio.GameConnectProt.develop_data data)
	{
		for(int ii = 0; ii < m_unitInfoList.Count; ++ii)
		{
			// Every record with a matching ID is updated, not only the first one.
			if(data.unit_id == m_unitInfoList[ii].ID)
			{
				// Fills the first slot whose ID and level are both 0. If all three slots are in
				// use the data is dropped, and the same data sent twice occupies two slots. For
				// example, a unit whose slot 1 is already taken receives the data in slot 2.
				if(m_unitInfoList[ii].DevlopId1 == 0 && m_unitInfoList[ii].DevlopLv1 == 0)
				{
					m_unitInfoList[ii].DevlopId1 = data.target_id;
					m_unitInfoList[ii].DevlopLv1 = data.lv;
				}
				else if(m_unitInfoList[ii].DevlopId2 == 0 && m_unitInfoList[ii].DevlopLv2 == 0)
				{
					m_unitInfoList[ii].DevlopId2 = data.target_id;
					m_unitInfoList[ii].DevlopLv2 = data.lv;
				}
				else if(m_unitInfoList[ii].DevlopId3 == 0 && m_unitInfoList[ii].DevlopLv3 == 0)
				{
					m_unitInfoList[ii].DevlopId3 = data.target_id;
					m_unitInfoList[ii].DevlopLv3 = data.lv;
				}
			}
		}
	}
}
