/*
 * Holds one ace character record: identity, level and level cap, core usage, new and lock flags,
 * status, five bonus stats and skill data. Records are built by one of three createObject
 * overloads: from explicit values, from a DataBaseAceChara.AceCharaInfo entry, or from server save
 * data. getServerData turns a record back into that save-data type. The static comparing and copy
 * methods work field by field on two existing records, and destroy resets one in place.
 */
using UnityEngine;

public class AceCharData {
	 // 入手タスク種別
    private int m_taskType;

    /// <summary>
    /// Public although the item_id property wraps it, so both paths reach the same storage. Server
    /// records fill it from user_item_id, and catalogue records fill it with the id as decimal
    /// text.
    /// </summary>
    public string m_item_id;
    private long m_id;
    private short m_level;
    private int m_use_core;
    private byte m_levelcap;

    private byte m_new_flag;
    private byte m_lock_flag;
    private short m_status;
    private short m_add_short_power;
    private short m_add_middle_power;
    private short m_add_long_power;
    private short m_add_defense;
    private short m_add_response;

    private string m_skillCombinationID;
    private string[] m_passiveSkillIDs = null;
    private int m_specificID = 0;
    /// <summary>
    /// Starts as a three-slot array rather than null, and nothing in this class fills or sends its
    /// slots.
    /// </summary>
    private PrilaLio.GameConnectProt.v3_fulltime_skill_data[] m_fulltime_skill_datas = new PrilaLio.GameConnectProt.v3_fulltime_skill_data[3];
    private PrilaLio.GameConnectProt.v3_suicide_data m_suicide_data = null;

    /// <summary>
    /// The optional stat parameters share the field names, so each right-hand side reads the
    /// parameter while the left side reaches the field through d. Level cap, flags and skill data
    /// keep their defaults, and status is set to 1.
    /// </summary>
    public static AceCharData createObject(long id, short level, int use_core, string item_id, short m_add_defense = 0, short m_add_long_power = 0, short m_add_middle_power = 0, short m_add_response = 0, short m_add_short_power = 0)
    {
        AceCharData d = new AceCharData();
        d.m_id = id;
        d.level = level;
        d.m_use_core = use_core;
        d.item_id = item_id;
        d.m_add_defense = m_add_defense;
        d.m_add_long_power = m_add_long_power;
        d.m_add_middle_power = m_add_middle_power;
        d.m_add_response = m_add_response;
        d.m_add_short_power = m_add_short_power;
        d.m_status = 1;

        return d;
    }

    /// <summary>
    /// Builds a level-1 record with no cores used. The entry's stats become the bonus fields and
    /// its m_id is reused as item_id text, so m_id 1024 gives id 1024 and item_id "1024".
    /// </summary>
    public static AceCharData createObject(DataBaseAceChara.AceCharaInfo info)
    {
        AceCharData d = new AceCharData();
        d.m_id = info.m_id;
        d.level = 1;
        d.m_use_core = 0;
        d.item_id = info.m_id.ToString();
        d.m_add_defense = info.Defense;
        d.m_add_long_power = info.Long_power;
        d.m_add_middle_power = info.Middle_power;
        d.m_add_response = info.Response;
        d.m_add_short_power = info.Short_power;
        d.m_status = 1;

        return d;
    }

    public int taskType
    {
        get
        {
            return this.m_taskType;
        }

        set
        {
            this.m_taskType = value;
        }
    }
    
    public string item_id
    {
        get
        {
            return this.m_item_id;
        }

        set
        {
            this.m_item_id = value;
        }
    }

    public long id
    {
        get
        {
            return this.m_id;
        }

        set
        {
            this.m_id = value;
        }
    }

    public short level
    {
        get
        {
            return this.m_level;
        }

        set
        {
            this.m_level = value;
        }
    }

    public int use_core
    {
        get
        {
            return this.m_use_core;
        }

        set
        {
            this.m_use_core = value;
        }
    }


    public byte levelcap
    {
        get
        {
            return this.m_levelcap;
        }

        set
        {
            this.m_levelcap = value;
        }
    }

    public byte new_flag
    {
        get
        {
            return this.m_new_flag;
        }

        set
        {
            this.m_new_flag = value;
        }
    }

    public byte lock_flag
    {
        get
        {
            return this.m_lock_flag;
        }

        set
        {
            this.m_lock_flag = value;
        }
    }

    public short status
    {
        get
        {
            return this.m_status;
        }

        set
        {
            this.m_status = value;
        }
    }

    public short short_power
    {
        get
        {
            return this.m_add_short_power;
        }

        set
        {
            this.m_add_short_power = value;
        }
    }

    public short middle_power
    {
        get
        {
            return this.m_add_middle_power;
        }

        set
        {
            this.m_add_middle_power = value;
        }
    }

    public short long_power
    {
        get
        {
            return this.m_add_long_power;
        }

        set
        {
            this.m_add_long_power = value;
        }
    }

    public short defense
    {
        get
        {
            return this.m_add_defense;
        }

        set
        {
            this.m_add_defense = value;
        }
    }

    public short response
    {
        get
        {
            return this.m_add_response;
        }

        set
        {
            this.m_add_response = value;
        }
    }

    // スキル
    public string skillCombinationID
    {
        get
        {
            return this.m_skillCombinationID;
        }
        set
        {
            this.m_skillCombinationID = value;
        }
    }
    // スキル
    public string[] passiveSkillIDs
    {
        get
        {
            return this.m_passiveSkillIDs;
        }
        set
        {
            this.m_passiveSkillIDs = value;
        }
    }
    // 特攻
    public int specificID
    {
        get
        {
            return this.m_specificID;
        }
        set
        {
            this.m_specificID = value;
        }
    }

    // 恒常スキル
    public PrilaLio.GameConnectProt.v3_fulltime_skill_data[] fulltime_skill_datas
    {
        get
        {
            return this.m_fulltime_skill_datas;
        }

        set
        {
            this.m_fulltime_skill_datas = value;
        }
    }

    public PrilaLio.GameConnectProt.v3_suicide_data suicide_data
    {
        get
        {
            return this.m_suicide_data;
        }

        set
        {
            this.m_suicide_data = value;
        }
    }

    // 比較
    public static bool comparing(ref AceCharData val1,ref AceCharData val2)
    {
        // Returns false at the first differing field, and also when either side is null, so two
        // nulls are unequal. Only id, level, use_core, levelcap and the five bonus stats are
        // checked. item_id, both flags, status, taskType and skill data are not, so records that
        // differ only there count as equal.
        if (val1 == null || val2 == null) {
            return false;
        }

        if (val1.id != val2.id) {
            return false;
        }

        if (val1.level != val2.level) {
            return false;
        }
        
        if (val1.use_core != val2.use_core) {
            return false;
        }
        
        if (val1.levelcap != val2.levelcap) {
            return false;
        }
        
        if (val1.short_power != val2.short_power) {
            return false;
        }
        
        if (val1.middle_power != val2.middle_power) {
            return false;
        }

        if (val1.long_power != val2.long_power) {
            return false;
        }
        
        if (val1.defense != val2.defense) {
            return false;
        }
        
        if (val1.response != val2.response) {
            return false;
        }
        
        return true;
    }

    // コピー
    public static void copy(ref AceCharData val1,ref AceCharData val2)
    {
        // Copies from val2 into val1, and both must be non-null. Every field that comparing checks
        // is copied, so comparing returns true afterwards. taskType and the skill fields of val1
        // keep their old values.
        val1.m_id = val2.m_id;
        val1.m_level = val2.m_level;
        val1.m_use_core = val2.m_use_core;
        val1.m_levelcap = val2.m_levelcap;
        val1.item_id = val2.m_item_id;
        val1.m_new_flag = val2.m_new_flag;
        val1.m_lock_flag = val2.m_lock_flag;
        val1.m_status = val2.m_status;
        val1.m_add_short_power = val2.m_add_short_power;
        val1.m_add_middle_power = val2.m_add_middle_power;
        val1.m_add_long_power = val2.m_add_long_power;
        val1.m_add_defense = val2.m_add_defense;
        val1.m_add_response = val2.m_add_response;
    }

    // サーバーデータを指定
    public static AceCharData createObject(PrilaLio.GameConnectProt.v3_character_save_data_ace d)
    {
        // character_id must parse as a long, or long.Parse throws. Only the first entry of
        // skill_combination_appli_item_ids is kept, so that array needs at least one element.
        // fulltime_skill_ids is kept by reference as the passive list, and v3_suicide_id becomes
        // specificID.
        AceCharData val = new AceCharData();
        val.m_id = long.Parse(d.character_id);
        val.m_level = d.character_level;
        val.m_levelcap = d.level_cap;
        val.m_use_core = d.character_use_core;
        val.m_item_id = d.user_item_id;
        val.m_new_flag = d.new_flag;
        val.m_lock_flag = d.lock_flag;
        val.m_status = d.status;
        val.m_add_short_power = d.add_short_power;
        val.m_add_middle_power = d.add_middle_power;
        val.m_add_long_power = d.add_long_power;
        val.m_add_defense = d.add_defense;
        val.m_add_response = d.add_response;

        val.m_skillCombinationID = d.skill_combination_appli_item_ids[0];

        val.m_passiveSkillIDs = d.fulltime_skill_ids;

        val.m_specificID = d.v3_suicide_id;

        return val;
    }

    // サーバー送信用のデータを取得
    public PrilaLio.GameConnectProt.v3_character_save_data_ace getServerData()
    {
        // id is written as decimal text so that the server overload's long.Parse can read it back.
        // Skill combination, passive skills and specificID are not placed in the result.
        PrilaLio.GameConnectProt.v3_character_save_data_ace val = new PrilaLio.GameConnectProt.v3_character_save_data_ace();

        val.character_id = m_id.ToString();
        val.character_level = m_level;
        val.level_cap = m_levelcap;
        val.character_use_core = m_use_core;
        val.user_item_id = m_item_id;

        val.new_flag = m_new_flag;
        val.lock_flag = m_lock_flag;
        val.status = m_status;

        val.add_short_power = m_add_short_power;
        val.add_middle_power = m_add_middle_power;
        val.add_long_power = m_add_long_power;
        val.add_defense = m_add_defense;
        val.add_response = m_add_response;
       
        return val;
    }

    public void destroy()
    {
        // Resets values in place: id goes through its property, item_id becomes the text "0", and
        // taskType and the skill fields are left as they were.
        this.id = 0;
        this.m_use_core = 0;
        this.m_level = 0;
        this.m_levelcap = 0;
        this.m_item_id = "0";
        this.m_new_flag = 0;
        this.m_lock_flag = 0;
        this.m_status = 0;
        this.m_add_short_power = 0;
        this.m_add_middle_power = 0;
        this.m_add_long_power = 0;
        this.m_add_defense = 0;
        this.m_add_response = 0;
    }
}
