/*
 * Keeps the option part table as a static list sorted by ID. The list is filled either from the
 * server master (createFromDB) or from a binary table file through DBAccess (create). Lookups go
 * through searchIDInfo, which falls back to one shared dummy, and addInfo, which replaces an entry
 * by ID or appends it. createFromDB also rebuilds OptionPartEffect.m_partEffect: it keeps the old
 * entry 0 first, then adds one effect per server record, filled by reflection from parameter_csv.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using static PrilaLio.GameConnectProt;

/// <summary>
/// オプションパーツDB. The server's option part master fills it (createFromDB); each part's
/// parameter_csv ("name,value,name,value,...", names of OptionPartEffect's fields) becomes its
/// effect row in OptionPartEffect.m_partEffect.
/// </summary>
public class DataBaseOptionParts
{
    /// <summary>
    /// One option part record; a binary row is 301 bytes: 4 (ID) + 40 (name) + 200 (description)
    /// + 1 (trade flag) + 4 (price) + 1 (destruction) + 4 (exp) + 1 (limit break) + 2 (ship cost)
    /// + 40 (version list) + 4 (effect id).
    /// </summary>
    public class OptionPartsInfo : DBAccess.DataBaseStructInterface
    {
        public int id;
        public string name = "ダミー";
        public string description = string.Empty;
        public byte trade_flag;
        public int disaposal_price;
        public byte destruction;
        public int exp;
        public byte limitbreak;
        public short ship_add_cost;
        public string ver_list = string.Empty;

        public int ID { get { return id; } set { id = value; } }
        public string Name { get { return name; } set { name = value; } }
        public string Description { get { return description; } set { description = value; } }
        public byte TradeFlag { get { return trade_flag; } set { trade_flag = value; } }
        public byte Destruction { get { return destruction; } set { destruction = value; } }
        public int Exp { get { return exp; } set { exp = value; } }
        public byte Limitbreak { get { return limitbreak; } set { limitbreak = value; } }
        public short ShipAddCost { get { return ship_add_cost; } set { ship_add_cost = value; } }
        public string VerList { get { return ver_list; } set { ver_list = value; } }

        /// <summary>
        /// Reads fields in file order from the record start: name at +4, description at +44, trade
        /// flag at +244, price at +245, destruction at +249, exp at +250, limit break at +254, ship
        /// cost at +255 and the version list at +257.
        /// </summary>
        public void create(byte[] buffer, int offset)
        {
            ID = BitConverter.ToInt32(buffer, offset);
            offset += 4;
            // Strings are UTF-16, so 40 bytes hold 20 characters. TrimEnd strips the trailing NUL
            // padding of a short name; NULs inside the text stay.
            Name = (Encoding.Unicode.GetString(buffer, offset, 40) + "\0").TrimEnd('\0');
            offset += 40;
            Description = (Encoding.Unicode.GetString(buffer, offset, 200) + "\0").TrimEnd('\0');
            offset += 200;
            TradeFlag = buffer[offset];
            offset += 1;
            disaposal_price = BitConverter.ToInt32(buffer, offset);
            offset += 4;
            Destruction = buffer[offset];
            offset += 1;
            Exp = BitConverter.ToInt32(buffer, offset);
            offset += 4;
            Limitbreak = buffer[offset];
            offset += 1;
            ShipAddCost = BitConverter.ToInt16(buffer, offset);
            offset += 2;
            VerList = (Encoding.Unicode.GetString(buffer, offset, 40) + "\0").TrimEnd('\0');
        }

        /// <summary>
        /// Factory handed to DBAccess.loadDataBase as its CreateObject delegate; the loader casts
        /// the result and then calls create on it for each record.
        /// </summary>
        public static object createObject()
        {
            return new OptionPartsInfo();
        }

        public static OptionPartsInfo createObject(option_part_base_param r)
        {
            OptionPartsInfo info = new OptionPartsInfo();
            info.id = r.appli_item_id;
            info.name = r.name;
            info.description = r.description;
            info.trade_flag = r.trade_flag;
            info.disaposal_price = r.disposal_price;
            info.destruction = r.destruction;
            info.exp = r.exp;
            info.limitbreak = r.limitbreak;
            info.ship_add_cost = r.ship_add_cost;
            // A missing version list becomes an empty string, so callers never see null here.
            info.ver_list = r.ver_list ?? string.Empty;
            return info;
        }

        /// <summary>Puts info2's values into the table entry info1 of the same ID.</summary>
        public static bool comp(OptionPartsInfo info1, OptionPartsInfo info2)
        {
            // Only when both are non-null and the IDs match does info2 go into the global table;
            // info1 itself is left unchanged.
            if (info1 == null || info2 == null) return false;
            if (info1.ID != info2.ID) return false;
            addInfo(info2);
            return true;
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

    /// <summary>
    /// Sorted by ID after create or createFromDB. addInfo appends new IDs at the end, so the order
    /// holds only until then.
    /// </summary>
    public static List<OptionPartsInfo> m_opInfoList = new List<OptionPartsInfo>();
    /// <summary>
    /// Every lookup miss returns this same instance, so a change made to it shows in all of them.
    /// </summary>
    public static OptionPartsInfo m_dummy = new OptionPartsInfo();

    public static OptionPartsInfo GetDummy()
    {
        return m_dummy;
    }

    /// <summary>The table from the server's master, with the effect rows of the parts.</summary>
    public static void createFromDB(IEnumerable<option_part_base_param> src)
    {
        // The table is sorted by ID. The effect rows below follow src order instead: src IDs 5
        // then 3 give m_partEffect [old entry 0, effect 5, effect 3].
        m_opInfoList = src.Select(v => OptionPartsInfo.createObject(v)).OrderBy(v => v.ID).ToList();
        // Maps each public instance field name of OptionPartEffect to its FieldInfo, so CSV names
        // must match field names exactly, case included.
        var fields = typeof(OptionPartEffect).GetFields().Where(v => !v.IsStatic).ToDictionary(v => v.Name, v => v);
        List<OptionPartEffect> effects = new List<OptionPartEffect> { OptionPartEffect.m_partEffect[0] };
        foreach (option_part_base_param p in src)
        {
            OptionPartEffect effect = parse(p.parameter_csv ?? string.Empty, fields);
            effect.id = p.appli_item_id;
            effects.Add(effect);
        }
        // Replaces the whole list reference, dropping every effect row except the old entry 0.
        OptionPartEffect.m_partEffect = effects;
    }

    /// <summary>Reads alternating name,value tokens into the effect's fields; an unknown name is skipped with its value.</summary>
    static OptionPartEffect parse(string csv, Dictionary<string, FieldInfo> fields)
    {
        OptionPartEffect effect = new OptionPartEffect();
        string[] tokens = csv.Split(',');
        // Steps through name/value pairs; an odd trailing token is ignored, so "hp,10,speed" sets
        // only hp.
        for (int i = 0; i + 1 < tokens.Length; i += 2)
        {
            FieldInfo field;
            if (!fields.TryGetValue(tokens[i].Trim(), out field))
            {
                continue;
            }
            string value = tokens[i + 1].Trim();
            Type type = field.FieldType;
            // A bool is true for "1" or "true" in any case, and false for anything else. Bad byte,
            // short or int text throws out of createFromDB. Float parsing uses the invariant
            // culture, so "1.5" reads the same on any device locale. Fields of other types keep
            // their defaults.
            if (type == typeof(bool)) field.SetValue(effect, value == "1" || value.ToLower() == "true");
            else if (type == typeof(byte)) field.SetValue(effect, byte.Parse(value));
            else if (type == typeof(short)) field.SetValue(effect, short.Parse(value));
            else if (type == typeof(int)) field.SetValue(effect, int.Parse(value));
            else if (type == typeof(float)) field.SetValue(effect, float.Parse(value, System.Globalization.CultureInfo.InvariantCulture));
        }
        return effect;
    }

    public static OptionPartsInfo[] create(string path)
    {
        // Returns null when the file is missing or shorter than its 8-byte header.
        return DBAccess.loadDataBase<OptionPartsInfo>(path, OptionPartsInfo.createObject);
    }

    /// <summary>The table of the data file (optionparts.bytes); without the file it stays as it is.</summary>
    public static void create()
    {
        OptionPartsInfo[] list = create(GameResourcesRoot.DATA_BASE_PATH + "optionparts.bytes");
        // On null the previous table, from the server or an earlier load, is kept as it is.
        if (list != null)
        {
            m_opInfoList = list.OrderBy(v => v.ID).ToList();
        }
    }

    /// <summary>Returns the shared dummy on a miss, never null.</summary>
    public static OptionPartsInfo searchIDInfo(long id)
    {
        // Linear search. The long id is compared with the int ID after widening, so an id outside
        // the int range always misses.
        OptionPartsInfo found = m_opInfoList.Find(info => info.ID == id);
        return found ?? m_dummy;
    }

    /// <summary>Upsert keyed on ID.</summary>
    public static void addInfo(OptionPartsInfo info)
    {
        // Replacing keeps the entry's position in the list; a new ID is appended after the last
        // one.
        int idx = m_opInfoList.FindIndex(i => i.ID == info.ID);
        if (idx == -1) m_opInfoList.Add(info);
        else m_opInfoList[idx] = info;
    }
}
