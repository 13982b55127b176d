/*
 * Holds one player-owned ace unit and converts it to and from the server's v3_unit_save_data_ace
 * record. The createObject overloads all chain into the explicit-value one, which sets status to
 * 1. The master-entry overload then starts the unit at level 1 with no cores. The save-data
 * overload copies every save field and looks up weapon data for each normal weapon id.
 * getServerData writes the fields back and derives the two count bytes from the array lengths.
 * copy replaces a reference with a memberwise clone whose two id arrays get their own copies.
 */
using UnityEngine;

/// <summary>
/// Player-owned ace unit record (V3): the server save format's values, with the stats the cores
/// added on top of the master's.
/// </summary>
public class AceUnitData
{
    public string m_item_id;
    public long id;
    public short level;
    public int use_core;
    public short hp;
    public short hit_score;
    public short defense;
    public short response;
    public short short_power;
    public short middle_power;
    public short long_power;
    public short speed;
    public byte levelcap;
    public byte new_flag;
    public byte lock_flag;
    public byte develop_flag;
    public short status;
    /// <summary>入手タスク種別</summary>
    public int taskType;
    /// <summary>Ids of the three normal weapons (v3 weapon master).</summary>
    public string[] normal_weapon_appli_item_ids = new string[3];
    /// <summary>The weapons of normal_weapon_appli_item_ids.</summary>
    public PrilaLio.GameConnectProt.v3_weapon_data_ace[] weaponInfo = new PrilaLio.GameConnectProt.v3_weapon_data_ace[0];
    /// <summary>
    /// getServerData reads this array's Length and copy clones it, so it is kept non-null; the
    /// save-data overload substitutes an empty array when the save has none.
    /// </summary>
    public int[] ability_appli_item_ids = new int[0];
    /// <summary>必殺技ID</summary>
    public int specificAtk_id;
    public int suicide_id;

    /// <summary>
    /// Only wraps m_item_id; getServerData reads the field directly, so both always agree.
    /// </summary>
    public string item_id
    {
        get { return m_item_id; }
        set { m_item_id = value; }
    }

    /// <summary>A record of explicit values; status is 1.</summary>
    public static AceUnitData createObject(long id, short level, int use_core, string item_id, short hp, short hit_score, short defense, short response, short short_power, short middle_power, short long_power)
    {
        AceUnitData d = new AceUnitData();
        d.id = id;
        d.level = level;
        d.use_core = use_core;
        d.item_id = item_id;
        d.hp = hp;
        d.hit_score = hit_score;
        d.defense = defense;
        d.response = response;
        d.short_power = short_power;
        d.middle_power = middle_power;
        d.long_power = long_power;
        d.status = 1;
        return d;
    }

    /// <summary>
    /// A fresh level-1 record of the master entry: no cores used, the master's stats, and the id as
    /// text for item_id.
    /// </summary>
    public static AceUnitData createObject(DataBaseAceUnit.AceUnitInfo info)
    {
        // The numeric master ID doubles as item_id text, e.g. ID 1001 gives "1001"; speed is set
        // afterwards because the chained overload has no speed parameter.
        AceUnitData u = createObject(info.ID, 1, 0, info.ID.ToString(), (short)info.Hp, info.Hit_score, info.Defense, info.Response, info.Short_power, info.Middle_power, info.Long_power);
        u.speed = info.Speed;
        return u;
    }

    public static AceUnitData createObject(PrilaLio.GameConnectProt.v3_unit_save_data_ace d)
    {
        // long.Parse throws FormatException on a non-numeric unit_id; the stats come from the
        // save's add_* fields.
        AceUnitData u = createObject(long.Parse(d.unit_id), d.unit_level, d.unit_use_core, d.user_item_id,
            d.add_hp, d.add_hit_score, d.add_defense, d.add_response, d.add_short_power, d.add_middle_power, d.add_long_power);
        u.speed = d.add_speed;
        u.levelcap = d.level_cap;
        u.new_flag = d.new_flag;
        u.lock_flag = d.lock_flag;
        u.status = d.status;
        u.specificAtk_id = d.deathblow_id;
        u.suicide_id = d.v3_suicide_id;
        // Null arrays from the save become empty so that the ConvertAll below, getServerData's
        // Length and copy's Clone all have an array to work on.
        u.normal_weapon_appli_item_ids = d.default_weapon_appli_item_ids ?? new string[0];
        u.ability_appli_item_ids = d.v3_ability_ids ?? new int[0];
        // weaponInfo gets exactly one entry per weapon id, in the same order, e.g. three ids give
        // three lookups.
        u.weaponInfo = System.Array.ConvertAll(u.normal_weapon_appli_item_ids, v => DataBaseAceUnit.AceUnitInfo.GetWeaponDataByID(v));
        return u;
    }

    public PrilaLio.GameConnectProt.v3_unit_save_data_ace getServerData()
    {
        PrilaLio.GameConnectProt.v3_unit_save_data_ace d = new PrilaLio.GameConnectProt.v3_unit_save_data_ace();
        d.user_item_id = m_item_id;
        d.unit_id = id.ToString();
        d.unit_level = level;
        d.unit_use_core = use_core;
        d.add_hp = hp;
        d.add_short_power = short_power;
        d.add_middle_power = middle_power;
        d.add_long_power = long_power;
        d.add_defense = defense;
        d.add_hit_score = hit_score;
        d.add_response = response;
        d.add_speed = speed;
        // The count byte is the array length, e.g. 3 ids give 3; the arrays themselves are
        // assigned by reference, so the record and this object share them.
        d.default_weapon_num = (byte)normal_weapon_appli_item_ids.Length;
        d.default_weapon_appli_item_ids = normal_weapon_appli_item_ids;
        d.deathblow_id = specificAtk_id;
        d.v3_ability_id_num = (byte)ability_appli_item_ids.Length;
        d.v3_ability_ids = ability_appli_item_ids;
        d.v3_suicide_id = suicide_id;
        d.level_cap = levelcap;
        d.new_flag = new_flag;
        d.lock_flag = lock_flag;
        d.status = status;
        return d;
    }

    /// <summary>Copies val2's values into val1.</summary>
    public static void copy(ref AceUnitData val1, ref AceUnitData val2)
    {
        // MemberwiseClone copies every field, and the ref assignment makes val1 point at the new
        // object rather than changing the one it held; weaponInfo is still the same array as
        // val2's.
        val1 = (AceUnitData)val2.MemberwiseClone();
        // The id arrays are cloned so later edits to val1's ids do not reach val2; Clone needs
        // val2's arrays to be non-null.
        val1.normal_weapon_appli_item_ids = (string[])val2.normal_weapon_appli_item_ids.Clone();
        val1.ability_appli_item_ids = (int[])val2.ability_appli_item_ids.Clone();
    }
}
