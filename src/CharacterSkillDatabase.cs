/*
 * Builds static, in-memory tables of character skills, sub skills and growth parameters, either
 * from UTF-16 data files or from server parameter records, and works out a sub skill's upgraded
 * rank from the support it receives. The data files share one layout: a header line, then rows
 * split on '#' into a name, a comma-separated key/value parameter list and a description, with
 * "%%" standing for a line break. Parameter lists are matched by reflection against the public
 * fields of the target class. Sub skills form a rank chain through after_id, and the upgrade
 * methods count support entries and then walk that chain one step per count.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System;
using ZenleVo;
using ZenleVo.Text;

/// <summary>
/// Holds one row per skill: column 0 is the name and column 1 the description. Each loader replaces
/// the whole array rather than editing it.
/// </summary>
class CharaSkillData
{
    public static string[,] charaSkill = new string[0, 0] {};
}

public class SkillDatabase
{
    /// <summary>
    /// Builds the skill-experience table first, so it is built even when the skill file is missing
    /// and this method returns early. charaSkill keeps file row order, while m_skillList is
    /// re-sorted by id.
    /// </summary>
    public static void createDataBase()
    {
        SkillExpDatabase.createDatabase();

        byte[] stream = FileLoader.load(GameResourcesRoot.DATA_BASE_PATH + "skilldatabase.bytes");
        if (stream == null) return;
        List<CharacterSkill> buff = null;
        string[,] chara_skill = null;
        // Decodes as UTF-16 and starts at index 1 to skip the header line. Every row must have at
        // least three '#' columns, or the indexing below throws.
        string[] texts = Encoding.Unicode.GetString(stream).Split('\n');
        var rows0 = new List<string[]>();
        for(int i = 1; i < texts.Length; i++){
            rows0.Add(texts[i].Split('#'));
        }
        chara_skill = new string[rows0.Count, 2];
        for(int i = 0; i < rows0.Count; i++){
            chara_skill[i, 0] = rows0[i][0].Replace("%%", "\n");
            chara_skill[i, 1] = rows0[i][2].Replace("%%", "\n");
        }
        var FieldsDict = typeof(CharacterSkill).GetFields().ToDictionary( v => v.Name, v => v );
        buff = rows0.ConvertAll<CharacterSkill>(v => parse(v[1], FieldsDict));
        // Sorts by ascending id; List.Sort is not stable, so entries with equal ids may swap.
        buff.Sort( (a, b) => a.id - b.id );
        CharacterSkill.m_skillList = buff;
        CharaSkillData.charaSkill = chara_skill;
    }

    /// <summary>
    /// Takes name, description and parameter text directly from each record, treating null as
    /// empty, and overwrites any id parsed from the parameters with the record's id. It does not
    /// sort, so both tables keep the order of src, which is enumerated twice (by Count and by
    /// foreach).
    /// </summary>
    public static void createDataBase( IEnumerable< PrilaLio.GameConnectProt.skill_base_param > src )
    {
        int count = src.Count();
        var buff = new List<CharacterSkill>();
        var chara_skill = new string[count, 2];
        var FieldsDict = typeof(CharacterSkill).GetFields().ToDictionary( v => v.Name, v => v );
        int y = 0;
        foreach (var x in src)
        {
            chara_skill[y, 0] = x.name ?? "";
            chara_skill[y, 1] = x.description ?? "";
            var skill = parse(x.parameter_csv ?? "", FieldsDict);
            skill.id = x.id;
            buff.Add( skill );
            ++y;
        }
        CharacterSkill.m_skillList = buff;
        CharaSkillData.charaSkill = chara_skill;
    }

    /// <summary>
    /// Reads csv as alternating field-name and value tokens. A name that matches no field consumes
    /// only itself, so its value token is then tried as a name: for "foo,3,id,5" the tokens foo and
    /// 3 are skipped and id gets 5. A matching field whose type is not listed below also leaves its
    /// value unconsumed, and a final name with no value sets nothing. Parse errors throw, and float
    /// uses the invariant culture, so '.' is the decimal mark.
    /// </summary>
    static CharacterSkill parse( string csv, Dictionary<string, System.Reflection.FieldInfo> dict )
    {
        var skill = new CharacterSkill();
        var fields = csv.Split(',');
        int sizeOf = fields.Length;
        for ( int i = 0; i < sizeOf; ) {
            string propName = fields[i++];
            System.Reflection.FieldInfo field;
            if ( !dict.TryGetValue(propName, out field) ) continue;
            object x = null; var type = field.FieldType;
            if ( i < sizeOf ) {
                if ( type == typeof(bool) ) { x = bool.Parse(fields[i++]); }
                else if ( type == typeof(byte) ) { x = byte.Parse(fields[i++]); }
                else if ( type == typeof(short) ) { x = short.Parse(fields[i++]); }
                else if ( type == typeof(int) ) { x = int.Parse(fields[i++]); }
                else if ( type == typeof(float) ) { x = float.Parse(fields[i++], System.Globalization.CultureInfo.InvariantCulture); }
                else if ( type == typeof(ParShort) ) { x = ParShort.parse(fields[i++]); }
            }
            if ( x != null ) field.SetValue(skill, x);
        }
        return skill;
    }
}

public class CharacterGrowthTypeDatabase
{
    /// <summary>
    /// Fills GrowthTypeParam as [row, type, index] from the comma-separated lines after the header.
    /// Column 0 is skipped, and column j maps to type (j-1)/5 and index (j-1)%5, so column 7 lands
    /// at type 1, index 1. An empty line leaves its row all zeros. More than 20 value columns
    /// exceed the type dimension of 4 and throw.
    /// </summary>
    public static void createDataBase()
    {
        byte[] stream = FileLoader.load(GameResourcesRoot.DATA_BASE_PATH + "character_growth_type.bytes");
        if( stream == null ) return;

        string[] texts = Encoding.Unicode.GetString( stream ).Split( '\n' );
        int[,,] types = new int[texts.Length - 1, 4, 5];
        for( int i = 1; i < texts.Length; i++ )
        {
            for( int j = 1; j < texts[i].Split(',').Length; j++ )
            {
                int type = (j - 1) / 5;
                int index = (j-1) % 5;
                types[i - 1, type, index] = int.Parse( texts[i].Split(',')[j] );
            }
        }

        CharacterGrowthType.GrowthTypeParam = types;
    }
}

public class CharacterSubSkill
{
    // type の値: 0 どの席でも発動、1 MSの席のみ(戦艦では無効)、2 戦艦の席のみ
    public const byte SUBSKILL_TYPE_ACTIVE = 0;
    public const byte SUBSKILL_TYPE_GROUP = 1;
    public const byte SUBSKILL_TYPE_NON_GROUP = 2;

    /// <summary>
    /// Three tables, chosen by the forceOffset overload of getStaticUpdateSUbSkill, each mapping a
    /// skill id to the number of rank steps it advances.
    /// </summary>
    public static System.Collections.Generic.Dictionary<int, int>[] support_ids_list = new System.Collections.Generic.Dictionary<int, int>[]{ new System.Collections.Generic.Dictionary<int, int>(), new System.Collections.Generic.Dictionary<int, int>(), new System.Collections.Generic.Dictionary<int, int>() };

    /// <summary>
    /// Starts with a placeholder of id 0 so searchSkill has a fallback before loading. After
    /// createDataBase, the fallback is whatever row comes first in the file.
    /// </summary>
    public static List<CharacterSubSkill> c_skillList = new List<CharacterSubSkill>() { new CharacterSubSkill() { id = 0 } };
    /// <summary>
    /// Searches the list linearly by id. An unknown id returns the entry at index 0 instead of
    /// null.
    /// </summary>
    public static CharacterSubSkill searchSkill(short id)
    {
        return c_skillList.Find(s => s.id == id) ?? c_skillList[0];
    }

    /// <summary>
    /// Uses the same file layout as the skill loader, but reads values leniently with TryParse
    /// defaults of 0, and each skill also stores its own name and text.
    /// </summary>
    public static void createDataBase()
    {
        byte[] stream = FileLoader.load(GameResourcesRoot.DATA_BASE_PATH + "subskilldatabase.bytes");
        if( stream == null ) return;
        List<CharacterSubSkill> buff = null;
        string[,] chara_skill = null;
        
        buff = new List<CharacterSubSkill>();
        string[] texts = Encoding.Unicode.GetString(stream).Split('\n');
        var rows0 = new List<string[]>();
        for(int i = 1; i < texts.Length; i++){
            rows0.Add(texts[i].Split('#'));
        }
        chara_skill = new string[rows0.Count, 2];
        for(int i = 0; i < rows0.Count; i++){
            chara_skill[i, 0] = rows0[i][0].Replace("%%", "\n");
            chara_skill[i, 1] = rows0[i][2].Replace("%%", "\n");
        }

        var FieldsDict = typeof(CharacterSubSkill).GetFields().ToDictionary( v => v.Name, v => v );
        for(int index = 0; index < rows0.Count; index++){
            var sep = rows0[index][1].Split(',');
            var skill = new CharacterSubSkill();
            skill.name = chara_skill[index, 0];
            skill.text = chara_skill[index, 1];
            buff.Add( skill );
            // Walks key/value pairs two tokens at a time; a key that matches no field skips its
            // value as well.
            for (int j = 0; j < sep.Length; j += 2) {
                var key = sep[j];
                // support_ids takes a variable-length list of ids ended by "end" and counts
                // duplicates: "support_ids,5,5,7,end,id,3" gives {5:2, 7:1}. After the loop j
                // points at "end"; the decrement plus the loop's += 2 lands on the token after it,
                // here "id". Without "end", the list runs to the end of the row.
                if (key == "support_ids") {
                    skill.support_ids = new System.Collections.Generic.Dictionary<int, int>();
                    string value = null;
                    ++j;
                    while (j < sep.Length && (value = sep[j]) != "end" ) {
                        var support = value.TryParseShort(0);
                        if (skill.support_ids.ContainsKey(support)) {
                            skill.support_ids[support] += 1;
                        } else {
                            skill.support_ids.Add(support, 1);
                        }
                        ++j;
                    }
                    --j;
                    continue;
                }
                var field = FieldsDict.GetValueOrDefault(key);
                if (field == null) continue;
                object value1 = null; var type = field.FieldType;
                // A bool key is a flag with no value token. It is set to true, and the decrement
                // makes the next step advance by one token instead of two.
                if ( type == typeof(bool) ) { value1 = true; --j; }
                else if ( j < sep.Length - 1 ) {
                    if ( type == typeof(byte) ) { value1 = sep[j+1].TryParseByte(0); }
                    else if ( type == typeof(short) ) { value1 = sep[j+1].TryParseShort(0); }
                    else if ( type == typeof(int) ) { value1 = sep[j+1].TryParseInt(0); }
                }
                if ( value1 != null ) field.SetValue(skill, value1);
            }
        }
        c_skillList = buff;
    }

    /// <summary>
    /// Set from columns 0 and 2 of the row, not from the parameter list.
    /// </summary>
    public string name;
    public string text;
    public byte type;
    public short id;
    /// <summary>
    /// Written by the formation overload of getStaticUpdateSUbSkill onto each skill it steps
    /// through.
    /// </summary>
    public short before_id;
    /// <summary>
    /// Link to the next rank; zero or a negative value ends the chain in nextSkill.
    /// </summary>
    public short after_id;
    public short critical;
    public short chara_close_attack;    // 攻撃ボーナス(近距離攻撃)
    public short chara_middle_attack;   // 攻撃ボーナス(中距離攻撃)
    public short chara_far_attack;      // 攻撃ボーナス(長距離攻撃)
    public short chara_def;             // 防御ボーナス
    public short chara_abs;             // 応対ボーナス
    public short chara_awake;           // BCP覚醒ボーナス
    public short break_repair;          //  BREAK地形更新効果
    public short break_repair_num;      //  BREAK 修復量
    public short speed;                 //  スピードボーナス
    public short repair;                //  貫通地形更新効果
    public short repair_num;            //  貫通修復量
    public bool s_ms_cost_down;         // 消費コスト軽減（ MS小 ）
    public bool m_ms_cost_down;         // 消費コスト軽減（ MS中 ）
    public bool l_ms_cost_down;         // 消費コスト軽減（ MS大 ）
    public bool s_ch_cost_down;         //消費コスト軽減（ シップ小 ）
    public bool m_ch_cost_down;         // 消費コスト軽減（ シップ中 ）
    public bool l_ch_cost_down;         // 消費コスト軽減（ シップ大）
    public bool s_sub_cost_down;        // 消費コスト軽減（ SUB小 ）
    public bool m_sub_cost_down;        // 消費コスト軽減（ SUB中 ）
    public bool l_sub_cost_down;        // 消費コスト軽減（ SUB大 ）
    public System.Collections.Generic.Dictionary<int, int> support_ids; // skillに一致するサポート数

    /// <summary>
    /// Returns itself when after_id is not positive or resolves to an entry with id 0. Repeated
    /// calls therefore settle on a final rank instead of failing.
    /// </summary>
    public CharacterSubSkill nextSkill()
    {
        if (after_id <= 0) return this;
        var next = searchSkill(after_id);
        return next.id == 0 ? this : next;
    }

    /// <summary>
    /// Advances skill by the step count stored for its id in support_ids_list[forceOffset]. An
    /// offset outside the array, or an id absent from that table, returns skill unchanged. Example:
    /// with support_ids_list[1] = {12:2} and the chain 12→13→14, offset 1 returns 14.
    /// </summary>
    public static CharacterSubSkill getStaticUpdateSUbSkill( CharacterSubSkill skill, int forceOffset )
    {
        if (support_ids_list == null) return skill;
        if (forceOffset >= support_ids_list.Length || forceOffset < 0) return skill;
        if (!support_ids_list[forceOffset].ContainsKey(skill.id)) return skill;
        var n = support_ids_list[forceOffset][skill.id];
        var nextskill = skill;
        for(int i=0;i<n;i++){ nextskill = nextskill.nextSkill();}
        return nextskill;
    }

    //現在の編成から計算して、スキルのRankを取得する
    public static CharacterSubSkill getStaticUpdateSUbSkill( CharacterSubSkill skill, MachineParameter_V3 current, MachineParameter_V3[] units )
    {
        var n = 0;
        var buff = new Dictionary<int, CharacterSubSkill>();
        CharacterSubSkill chara_s;
        // Adds support slot by slot, skipping a unit's slot when its character has the same id as
        // the same slot of current, so current's own characters do not count.
        foreach( var unit in units ) {
            if ( current.m_chara.getID() != unit.m_chara.getID() ) {
                // The sub-ability value is looked up by id through searchSkill.
                chara_s = searchSkill(unit.m_chara.getSubAbility());
                if (chara_s != null && chara_s.support_ids != null && chara_s.support_ids.ContainsKey(skill.id)) {
                    n += chara_s.support_ids[skill.id];
                }
            }
            if ( current.m_chara_sub1.getID() != unit.m_chara_sub1.getID() ) {
                chara_s = searchSkill(unit.m_chara_sub1.getSubAbility());
                if (chara_s.support_ids != null && chara_s.support_ids.ContainsKey(skill.id)) {
                    n += chara_s.support_ids[skill.id];
                }
            }
            if ( current.m_chara_sub2.getID() != unit.m_chara_sub2.getID() ) {
                chara_s = searchSkill(unit.m_chara_sub2.getSubAbility());
                if (chara_s.support_ids != null && chara_s.support_ids.ContainsKey(skill.id)) {
                    n += chara_s.support_ids[skill.id];
                }
            }
            if ( current.m_chara_sub3.getID() != unit.m_chara_sub3.getID() ) {
                chara_s = searchSkill(unit.m_chara_sub3.getSubAbility());
                if (chara_s.support_ids != null && chara_s.support_ids.ContainsKey(skill.id)) {
                    n += chara_s.support_ids[skill.id];
                }
            }
        }
        // Each step writes before_id = skill.id onto the returned entry, which lives in the shared
        // c_skillList, so later lookups of that id see the change. When n is 0, nothing is
        // written.
        var nextskill = skill;
        for( var i = 0; i < n; i++ ) {
            nextskill = nextskill.nextSkill();
            nextskill.before_id = skill.id;
        }
        return nextskill;
    }

    /// <summary>
    /// Counts only the three sub slots and applies the seat rules of type: type 1 is ignored on a
    /// ship and type 2 off a ship. Forces are applied in order, and each later force counts support
    /// for the already upgraded id: if force 1 moves id 10 to 11, force 2 counts its entries for
    /// 11, not 10. Null forces and empty slots are skipped.
    /// </summary>
    public static CharacterSubSkill getUpdateSubSkillList( CharacterSubSkill skill, params MachineParameter[] forces )
    {
        var skill2 = skill;
        for( var i = 0; i < forces.Length; i++ )
        {
            if( forces[i] == null )continue;

            var skills = new CharacterSubSkill[]
            {
                (forces[i].m_chara_sub1 != null ? searchSkill(forces[i].m_chara_sub1.getSubAbility()) : null),
                (forces[i].m_chara_sub2 != null ? searchSkill(forces[i].m_chara_sub2.getSubAbility()) : null),
                (forces[i].m_chara_sub3 != null ? searchSkill(forces[i].m_chara_sub3.getSubAbility()) : null),
            };

            int n = 0;
            for( var j = 0; j < skills.Length; j++ )
            {
                if( skills[j] == null)continue;

                // 無効ならパス
                if( skills[j].type == 1 && forces[i].isShip() )continue;
                if( skills[j].type == 2 && !forces[i].isShip() )continue;
                if (skills[j].support_ids == null) continue;
                if( skills[j].support_ids.ContainsKey( skill2.id ) )
                {
                    n += skills[j].support_ids[skill2.id];
                }
            }


            for( var j = 0; j < n; j++ )
            {
                skill2 = skill2.nextSkill();
            }
        }
        return skill2;
    }

    /// <summary>
    /// Returns the sub skill's type, or 4 when the lookup gives an entry with id 0.
    /// </summary>
    public static byte getSetType( short id ) 
    {
        var skill = searchSkill(id);
        if ( skill.id == 0 ) return 4;
        return skill.type;
    }

    /// <summary>
    /// True when the type differs from seat and is below 4: type 1 in seat 2 gives true, type 0 in
    /// seat 0 gives false, and an id-0 lookup (type 4) always gives false.
    /// </summary>
    public static bool isCheckSubSkillType(short id, short seat)
    {
        var type = getSetType(id);
        return type != seat && type < 4;
    }
    
    public bool isPower()
    {
        return chara_close_attack > 0 || chara_middle_attack > 0 || chara_far_attack > 0;
    }

    public bool isDefense()
    {
        return chara_def > 0;
    }

    public bool isResponse()
    {
        return chara_abs > 0;
    }

    public bool isSpeed()
    {
        return speed > 0;
    }

    public bool isWake()
    {
        return chara_awake > 0;
    }

    /// <summary>
    /// True when none of the five bonus checks hold. critical, the repair values and the cost-down
    /// flags are not checked, so a skill with only those counts here.
    /// </summary>
    public bool isSpacial()
    {
        return !(isPower() || isDefense() || isResponse() || isSpeed() || isWake());
    }
}
