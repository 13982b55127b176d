/*
 * Builds the stat sheet for one formation slot from its parts: a unit or battleship, a main
 * character, up to three sub characters, an option part and ability parts. It then derives battle
 * values from them. Objects come from static factories, which read player save data by item id or
 * by formation slot, build from master ids with no save data, or use the private constructor for
 * ace units. Each builder first fills the parts, then runs updateAbillity, then resolves the main
 * and sub skills, and finally filters them with updateSubSkillCheck. Every stat getter reads those
 * fields afterwards, adding option, ability and skill bonuses, plus a 10% bonus when slot 6's ship
 * and character both exceed rarity 7. The object also applies battle experience and hands back the
 * server copies of its save data.
 */
using System;
using System.Collections.Generic;



using IRes;
using UnityEngine;

// 編成パラメータ
public class MachineParameter_V3 : MachineParameter
{
    /// <summary>
    /// getSpeed and getAceSpeed multiply the clamped speed sum by this value. For example, a sum of
    /// 16 becomes a speed of 2.0f, and a sum of 1 becomes 0.125f.
    /// </summary>
    public const float MOVE_SPEED_COEFFICIENT = 0.125f;

    // 攻撃の射程(武器番号は type - 1)
    public const short TYPE_SHORT = 1;
    /// <summary>
    /// The range codes 1 to 3 pick the short, middle and far branches in getAbilityPower,
    /// getAddCharaPower, getAddBattleHitParam and the ace power helpers. Any other value falls
    /// through to zero in those switches.
    /// </summary>
    public const short TYPE_MIDDLE = 2;
    public const short TYPE_FAR = 3;

    /// <summary>
    /// 戦艦とその艦長がともにレアリティ8以上のときの能力上昇率(10%)
    /// </summary>
    public const float SFRWS_STATUS_UP = 0.1f;

    // エース
    public AceMSObject m_unitAce;
    /// <summary>
    /// Only the private ace constructor sets these two. The public factories leave them null, so
    /// every getter that reads m_unitAce or m_charaAce needs an object built by that constructor.
    /// </summary>
    public AceCharaObject m_charaAce;

    // オプションはOpObject_V3をオーバーライド
    public new OpObject_V3 m_part;

    /// <summary>
    /// Every builder fills slots 1 to 3 from the unit's three ability ids (getAbility(0..2)); ace
    /// objects and createObjectNormal(MSObject) also set slot 4. Ace objects and the id-based
    /// builders give slot 4 an empty id-0 ability, and createObjectNormal(MSObject) uses the "0"
    /// entry. The getAddUnit_*, getAddChara_* and cost getters sum these with m_part; in ace mode
    /// most of them read only m_part and m_ability4.
    /// </summary>
    public OpObject_V3 m_ability1;
    public OpObject_V3 m_ability2;
    public OpObject_V3 m_ability3;
    public OpObject_V3 m_ability4;
    public OpObject_V3 m_ability5;

    /// <summary>
    /// Only the private ace constructor sets this to true. Most getters then switch from
    /// m_unit/m_chara to m_unitAce/m_charaAce and drop ability slots 1 to 3 from their sums.
    /// </summary>
    public bool m_IsAceUnit = false;        //!< エースユニットフラグ

    // ユニット能力取得用
    public class UnitAbility {
        /// <summary>
        /// updateAbillity fills these totals from the ace unit's ability slots. Each Count field
        /// belongs to the rate field above it, and the rate only takes effect when both values are
        /// nonzero (see IsEffectiveAbility).
        /// </summary>
        public int AddShortAttack;
        public int AddMiddleAttack;
        public int AddLongAttack;
        public int AddResponse;
        public int AddDefense;
        public int AddDamageReduction;
        public int DamageReductionCount;
        public int AddStunRate;
        public int StunTimeCount;
        public int AddEscape;
        public int EscapeCount;
        public int AddHitRate;
        public int AddRepair;
        public int RepairCount;
        public int AddCritical;
        public int AddSpeed;
        public int AddArousal;
        public int AddShootingHitRate;
        public int AddCloseCritical;

        public UnitAbility () {
        }

        /// <summary>
        /// updateAbillity calls this first, so running the recalculation again rebuilds the totals
        /// instead of adding to old ones.
        /// </summary>
        public void ResetAblity() {
            AddShortAttack = 0;
            AddMiddleAttack = 0;
            AddLongAttack = 0;
            AddResponse = 0;
            AddDefense = 0;
            AddDamageReduction = 0;
            DamageReductionCount = 0;
            AddStunRate = 0;
            StunTimeCount = 0;
            AddEscape = 0;
            EscapeCount = 0;
            AddHitRate = 0;
            AddRepair = 0;
            RepairCount = 0;
            AddCritical = 0;
            AddSpeed = 0;
            AddArousal = 0;
            AddShootingHitRate = 0;
            AddCloseCritical = 0;
        }

        public bool IsEffectiveAbility () {
            // Paired fields count only together. For example, AddEscape = 5 with EscapeCount = 0
            // does not make the result true, but AddEscape = 5 with EscapeCount = 2 does. Every
            // unpaired field counts as soon as it is nonzero.
            if (AddShortAttack != 0 ||
                AddMiddleAttack != 0 ||
                AddLongAttack != 0 ||
                AddResponse != 0 ||
                AddDefense != 0 ||
                (AddDamageReduction != 0 && DamageReductionCount != 0) ||
                (AddStunRate != 0 && StunTimeCount != 0) ||
                (AddEscape != 0 && EscapeCount != 0) ||
                AddHitRate != 0 ||
                (AddRepair != 0 && RepairCount != 0) ||
                AddCritical != 0 ||
                AddSpeed != 0 ||
                AddArousal != 0 ||
                AddShootingHitRate != 0 ||
                AddCloseCritical != 0
            ) {
                return true;
            }

            return false;

        }
    }

    /// <summary>
    /// This single instance is reused for the object's lifetime: updateAbillity resets and refills
    /// it, and the getAbility* helpers read it.
    /// </summary>
    public UnitAbility m_unitAblity = new UnitAbility();

    /// <summary>
    /// createObject(string, …) sets this from the slot index: 2 for index 8 or above, 1 for index 0
    /// to 7, and 0 when the object has no slot (-1). The other builders keep 0. isSub returns it
    /// unchanged.
    /// </summary>
    private byte m_isSub = 0;

    /// <summary>
    /// These hold the ace save records. The power helpers read their item_id later to reload the
    /// ace unit, so they must stay non-null on ace objects.
    /// </summary>
    private AceUnitData m_unitAceSave = null;
    private AceCharData m_charaAceSave = null;

    /// <summary>
    /// These keep the save records the parts were built from. They stay null when the object comes
    /// from master ids, and then update skips experience and the server getters return null.
    /// </summary>
    private UnitData m_unitSave = null;
    private ShipData m_shipSave = null;
    private CharData m_charaSave = null;
    private CharData m_sub_charaSave1 = null;
    private CharData m_sub_charaSave2 = null;
    private CharData m_sub_charaSave3 = null;
    private OpData m_opSave = null;

    /// <summary>
    /// The builders set these from the characters' sub abilities and then pass them through
    /// updateSubSkillCheck. The speed, critical, repair and character add-on getters each add a
    /// field from every non-null entry.
    /// </summary>
    public CharacterSubSkill main_sub_skill;                //!< 主スキル
    public CharacterSubSkill sub1_skill;                    //!< 副1
    public CharacterSubSkill sub2_skill;                    //!< 副2
    public CharacterSubSkill sub3_skill;                    //!< 副3

    /// <summary>
    /// This is the slot index inside the formation row, or -1 when the object did not come from a
    /// slot. isSubSkill, setOptionPart and unSetOptionPart branch on it.
    /// </summary>
    private int m_forceIndex;
    /// <summary>
    /// This is the formation row index; -1 means no formation. The slot-6 rarity bonus and
    /// unSetOptionPart only run when it is at least 0, and the sub-skill upgrades receive it as
    /// their offset.
    /// </summary>
    private int m_forceOffset = -1;
    /// <summary>
    /// A positive value here replaces the computed HP in getHP and getAceHP. overwriteMaxHp() with
    /// no argument puts it back to -1, which turns the cache off again.
    /// </summary>
    private long m_maxHp = -1;                              //!< 最大HP

    /**
     * ユニットのデータを変更する時にこれを編成情報をコール
     */
    public MachineParameter_V3()
    {
    }

    /*
     * エースユニット用
     */
    private MachineParameter_V3(string unit_item_id, string chara_item_id, string op_item_id, int force_index = -1, int m_offset = 0)
    {
        // The ace lookups below fill these again; the stores to null happen before any of them
        // runs.
        m_unitAceSave = null;
        m_charaAceSave = null;
        m_opSave = null;

        // The offset must be set before the skill lookups below, because getStaticUpdateSUbSkill
        // receives it.
        m_forceOffset = m_offset;

        m_IsAceUnit = true;

        // The ace unit comes from the V3 save list, but the option part further down comes from
        // the older GlobalDatas list.
        m_unitAceSave = GlobalDatas_V3.m_userdata.searchItemIDAceUnitSaveData(unit_item_id);
        m_unitAce = new AceMSObject(m_unitAceSave);

        // エースキャラ
        m_charaAceSave = GlobalDatas_V3.m_userdata.searchItemIDAceCharaSaveData(chara_item_id);
        m_charaAce = new AceCharaObject(m_charaAceSave);

        // オプション
        m_opSave = GlobalDatas.m_userdata.searchItemIDOpSaveData(op_item_id);
        m_part = new OpObject_V3(m_opSave);

        // createObject(int, int) only reaches this constructor with slot 7. Since 7 is outside 0
        // to 6, isSubSkill returns true and the main skill goes through getStaticUpdateSUbSkill.
        m_forceIndex = force_index;

        // m_charaAce was just assigned with new, so this check is always true. main_sub_skill is
        // still null at this point.
        if (m_charaAce != null) {
            // isSubSkill ? upgraded skill : base skill. With slot 7, or -1 from
            // createObjectItemID, the upgraded skill is used. For slots 0 to 6 with a null main
            // skill, the plain searchSkill result is used.
            main_sub_skill = isSubSkill() ? CharacterSubSkill.getStaticUpdateSUbSkill(CharacterSubSkill.searchSkill(m_charaAce.getSubAbility()), m_forceOffset) : CharacterSubSkill.searchSkill(m_charaAce.getSubAbility());
            SaveAceCharacterSkill();
        }

        // This first pass filters the ace-based main skill before the plain unit and character
        // objects replace it further down.
        updateSubSkillCheck();

        #region 再計算
        // This region also builds plain MSObject/CharaObject copies from the ace ids. Getters that
        // read m_unit or m_chara then work on ace objects too.
        AceUnitData ace = m_unitAce.getSaveData();
        AceCharData ace_chara = m_charaAce.getSaveData();

        //ユニットデータ
        GameParameter.UNIT_TYPE det_type = GameParameter.UNIT_TYPE.NORMAL_UNIT;
        // These are fixed inputs for the no-save objects: the unit is built at cap 10 with the
        // NORMAL_UNIT type, and the characters at cap 10.
        byte det_lv = 10;

        byte det_chara_sql = 10;

        // The sub ids are fixed at 0 with level 1. The checks of the form id >= 0 below are
        // therefore always true, and each sub character is built from id 0.
        int det_sub_chara_id1 = 0;
        short det_sub_chara_level1 = 1;

        int det_sub_chara_id2 = 0;
        short det_sub_chara_level2 = 1;

        int det_sub_chara_id3 = 0;
        short det_sub_chara_level3 = 1;

        // A negative ace id falls back to an empty id-0 unit, so later getID checks see an empty
        // slot.
        if (ace.id >= 0)
        {
            // The series is copied from the ace object because createObjectNoSave only receives
            // id, level and cap.
            MSObject obj = MSObject.createObjectNoSave(ace.id, ace.level, 0, det_type, det_lv);
            obj.SetSeries = m_unitAce.getSeries();

            m_unit = obj;
        }
        else
        {
            m_unit = MSObject.createObjectNoSave(0, 0, 0);
        }

        if (ace_chara.id >= 0)
        {
            m_chara = CharaObject.createObjectNoSave(ace_chara.id, ace_chara.level, det_chara_sql);
        }
        else
        {
            m_chara = CharaObject.createObjectNoSave(0, 0, 0);
        }

        if (det_sub_chara_id1 >= 0)
        {
            m_chara_sub1 = CharaObject.createObjectNoSave(det_sub_chara_id1, det_sub_chara_level1, det_chara_sql);
        }
        else
        {
            m_chara_sub1 = CharaObject.createObjectNoSave(0, 0, 0);
        }
        if (det_sub_chara_id2 >= 0)
        {
            m_chara_sub2 = CharaObject.createObjectNoSave(det_sub_chara_id2, det_sub_chara_level2, det_chara_sql);
        }
        else
        {
            m_chara_sub2 = CharaObject.createObjectNoSave(0, 0, 0);
        }
        if (det_sub_chara_id3 >= 0)
        {
            m_chara_sub3 = CharaObject.createObjectNoSave(det_sub_chara_id3, det_sub_chara_level3, det_chara_sql);
        }
        else
        {
            m_chara_sub3 = CharaObject.createObjectNoSave(0, 0, 0);
        }

        // Ability slots 1 to 3 come from the new plain unit's abilities, so m_unit has to exist
        // first.
        m_ability1 = OpObject_V3.createObjectNoSave(m_unit.getAbility(0));
        m_ability2 = OpObject_V3.createObjectNoSave(m_unit.getAbility(1));
        m_ability3 = OpObject_V3.createObjectNoSave(m_unit.getAbility(2));
        m_ability4 = OpObject_V3.createObjectNoSave(0);
        // This needs m_IsAceUnit and m_unitAce, both set above; otherwise updateAbillity only
        // clears the totals.
        updateAbillity();

        // The base class keeps its own m_part field, hidden here by new. It also gets an option
        // object, built from the same save record, so code that sees the object as
        // MachineParameter reads a valid part.
        base.m_part = new OpObject(m_opSave);
        #endregion

        // The main skill is computed again from the plain character. main_sub_skill is no longer
        // null now, so for slots 0 to 6 isSubSkill depends on whether the first result was an
        // active skill.
        if (m_chara != null) {
            main_sub_skill = isSubSkill() ? CharacterSubSkill.getStaticUpdateSUbSkill(CharacterSubSkill.searchSkill(m_chara.getSubAbility()), m_forceOffset) : CharacterSubSkill.searchSkill(m_chara.getSubAbility());
            SaveCharacterSkill();
        }

        // Sub skills always go through getStaticUpdateSUbSkill with the formation offset, whatever
        // the slot.
        if (m_chara_sub1 != null)
        {
            sub1_skill = CharacterSubSkill.getStaticUpdateSUbSkill(CharacterSubSkill.searchSkill(m_chara_sub1.getSubAbility()), m_forceOffset);
        }
        if (m_chara_sub2 != null)
        {
            sub2_skill = CharacterSubSkill.getStaticUpdateSUbSkill(CharacterSubSkill.searchSkill(m_chara_sub2.getSubAbility()), m_forceOffset);
        }
        if (m_chara_sub3 != null)
        {
            sub3_skill = CharacterSubSkill.getStaticUpdateSUbSkill(CharacterSubSkill.searchSkill(m_chara_sub3.getSubAbility()), m_forceOffset);
        }

        // This second pass repeats the filter now that the sub skills exist; the first pass only
        // saw the main skill.
        updateSubSkillCheck();
    }

    /*
     * @description:使用ユニット番号取得
     */
    public static List<string> getUseUnitList(int offset)
    {
        // Slots 0 to 5 of the row hold the units; slot 6 is handled by getUseShipList.
        List<string> use_unit_list = new List<string>();

        for (int i = 0; i < 6; i++)
        {
            // A unit number of "0" or lower means an empty slot. A non-numeric string makes
            // long.Parse throw a FormatException.
            if (long.Parse(GlobalDatas_V3.m_userdata.m_force[offset][i].UnitNumber) > 0)
            {
                use_unit_list.Add(GlobalDatas_V3.m_userdata.m_force[offset][i].UnitNumber);
            }
        }

        return use_unit_list;
    }

    /*
     * @description:使用艦船ユニット番号取得
     */
    public static List<string> getUseShipList(int offset)
    {
        // Only slot 6 holds a ship, so the list has at most one entry.
        List<string> use_unit_list = new List<string>();

        // "0" means no ship is assigned to the row.
        if (long.Parse(GlobalDatas_V3.m_userdata.m_force[offset][6].UnitNumber) > 0)
        {
            use_unit_list.Add(GlobalDatas_V3.m_userdata.m_force[offset][6].UnitNumber);
        }

        return use_unit_list;
    }

    /*
     * @description:使用キャラ番号取得
     */
    public static List<string> getUseCharaList(int offset)
    {
        // The loop covers slots 0 to 7, so it includes the ship slot (6) and slot 7 together with
        // the unit slots. The sub-character slots from 8 upward are not read.
        List<string> use_char_list = new List<string>();

        for (int i = 0; i < 8; i++)
        {
            if (long.Parse(GlobalDatas_V3.m_userdata.m_force[offset][i].CharNumber) > 0) {
                use_char_list.Add(GlobalDatas_V3.m_userdata.m_force[offset][i].CharNumber);
            }
        }

        return use_char_list;
    }

    /*
     * @description:使用オプション取得
     */
    public static List<string> getUseOpList(int offset)
    {
        // Options are read from the same slots 0 to 7 as the characters.
        List<string> use_op_list = new List<string>();

        for (int i = 0; i < 8; i++)
        {
            if (long.Parse(GlobalDatas_V3.m_userdata.m_force[offset][i].OpNumber) > 0)
            {
                use_op_list.Add(GlobalDatas_V3.m_userdata.m_force[offset][i].OpNumber);
            }
        }

        return use_op_list;
    }

    public static MachineParameter_V3 createObjectItemID(string itemID)
    {
        // An item that is placed in any formation is built from its slot, so that the object gets
        // its slot's sub characters, offset and skill rules.
        UserData_V3 userdata_v3 = GlobalDatas_V3.m_userdata;
        // The checks run in a fixed order: formation, then character, ship, unit, ace unit and ace
        // character. The first match wins, and the id "0" fills every other part.
        if (userdata_v3.forceCheck(itemID, -1))
        {
            int offset = 0;
            int forceIndex = 0;
            // The out values are passed to createObject in reverse order: (slot index, row).
            userdata_v3.forceDataCheck(itemID, out offset, out forceIndex);
            return createObject(forceIndex, offset);
        }

        // The character, ship and unit lookups use the older GlobalDatas store, while the ace
        // lookups further down use GlobalDatas_V3.
        UserData userdata = GlobalDatas.m_userdata;
        if (userdata.searchItemIDCharaSaveData(itemID) != null)
        {
            return createObject("0", false, itemID, "0", "0", "0", "0", -1, 0);
        }

        if (userdata.searchItemIDShipSaveData(itemID) != null)
        {
            return createObject(itemID, true, "0", "0", "0", "0", "0", -1, 0);
        }

        if (userdata.searchItemIDUnitSaveData(itemID) != null)
        {
            return createObject(itemID, false, "0", "0", "0", "0", "0", -1, 0);
        }

        // Ace items use the private constructor with slot -1. For -1, isSubSkill returns true and
        // the main skill is upgraded.
        if (userdata_v3.searchItemIDAceUnitSaveData(itemID) != null)
        {
            return new MachineParameter_V3(itemID, "0", "0", -1, 0);
        }

        if (userdata_v3.searchItemIDAceCharaSaveData(itemID) != null)
        {
            return new MachineParameter_V3("0", itemID, "0", -1, 0);
        }

        //ありえない
        return null;
    }
    
    /*
     * @description:編成ユニット番号からオブジェクト生成
     * @param:編成インデックス番号
     * @return:
     * @caution:
     */
    public static MachineParameter_V3 createObject(int forceIndex, int offset)
    {
        // A row holds at least 17 slots: 0 to 5 units, 6 the ship, 7 the ace, and 8 to 16 sub
        // characters. Slots 8 to 13 belong to units 0 to 5, and slots 14 to 16 belong to the ship.
        ForceInfo_V3[] forces = GlobalDatas_V3.m_userdata.m_force[offset];

        ForceInfo_V3 force = forces[forceIndex];
        
        // Slot 7 holds the ace unit, so it gets the ace constructor rather than the normal
        // factory.
        if (forceIndex == 7){
            return new MachineParameter_V3(
                        force.UnitNumber,
                        force.CharNumber,
                        force.OpNumber, forceIndex, offset
                        );
        }

        // Slots from 8 upward build an object for the sub character alone, with no unit and no
        // main character, so it can be shown on its own.
        if (forceIndex >= 8){
            switch (forceIndex){
            case 8:
            case 9:
            case 10:
            case 11:
            case 12:
            case 13:
            case 14:
                // Inside this branch forceIndex is at least 8, so forceIndex == 6 is always false
                // and the object is built as a non-ship.
                return createObject("0",
                                forceIndex == 6,
                                "0",
                                force.CharNumber,
                                "0",
                                "0",
                                force.OpNumber, forceIndex, offset);

            // Slot 15 is the ship's second sub character, so it goes into the sub2 position.
            case 15:
                return createObject("0",
                                forceIndex == 6,
                                "0",
                                "0",
                                force.CharNumber,
                                "0",
                                force.OpNumber, forceIndex, offset);
            // Slot 16 is the ship's third sub character, in the sub3 position.
            case 16:
                return createObject("0",
                                forceIndex == 6,
                                "0",
                                "0",
                                "0",
                                force.CharNumber,
                                force.OpNumber, forceIndex, offset);
            // An index above 16 has no defined layout and returns null.
            default:
                return null;
            }
        }

        // The ship reads its three sub characters from slots 14, 15 and 16 (6+8, 6+9, 6+10).
        if (forceIndex == 6) {
            return createObject(force.UnitNumber,
                                true,
                                force.CharNumber,
                                forces[forceIndex + 8].CharNumber,
                                forces[forceIndex + 8 + 1].CharNumber,
                                forces[forceIndex + 8 + 2].CharNumber,
                                force.OpNumber, forceIndex, offset);
        }

        // A unit in slot i takes its single sub character from slot i+8. For example, slot 2 uses
        // slot 10.
        return createObject(force.UnitNumber,
                            false,
                            force.CharNumber,
                            forces[forceIndex + 8].CharNumber,
                            "0",
                            "0",
                            force.OpNumber, forceIndex, offset);
    }

    /*
     * @description:編成情報からオブジェクト生成（ユーザーデータ用）
     * @param:ユニット番号
     * @param:艦船ならture
     * @param:キャラ番号
     * @param:サブキャラ番号１
     * @param:サブキャラ番号２
     * @param:サブキャラ番号3
     * @param:オプション番号
     * @return:
     * @caution:
     */
    public static MachineParameter_V3 createObject(    string unit_item_id,
                                                    bool isShip, 
                                                    string chara_item_id, 
                                                    string sub_chara_item_id1,
                                                    string sub_chara_item_id2,
                                                    string sub_chara_item_id3,
                                                    string op_item_id, int force_index = -1, int m_offset = 0)
    {
        // The parameterless constructor leaves m_IsAceUnit false, so everything below builds a
        // normal object.
        MachineParameter_V3 obj = new MachineParameter_V3();

        obj.m_unitSave = null;
        obj.m_charaSave = null;
        obj.m_opSave = null;
        obj.m_shipSave = null;

        obj.m_forceOffset = m_offset;
        obj.m_isShip = isShip;

        // m_isSub marks whether the object came from a sub-character slot (2), a main slot (1) or
        // no slot (0).
        if (force_index >= 8)
        {
            obj.m_isSub = 2;
        }
        else if (force_index >= 0)
        {
            obj.m_isSub = 1;
        }
        else
        {
            obj.m_isSub = 0;
        }

        // The ship flag picks both the save list and the wrapper type: WSObject for ships,
        // MSObject otherwise. Several getters later cast m_unit to the type chosen here.
        if (isShip)
        {
            obj.m_shipSave = GlobalDatas.m_userdata.searchItemIDShipSaveData(unit_item_id);
            obj.m_unit = new WSObject(obj.m_shipSave);
        }
        else
        {
            obj.m_unitSave = GlobalDatas.m_userdata.searchItemIDUnitSaveData(unit_item_id);
            obj.m_unit = new MSObject(obj.m_unitSave);
        }

        // An id of "0" passes straight to the lookup; the character object is then built from
        // whatever that lookup returns.
        obj.m_charaSave = GlobalDatas.m_userdata.searchItemIDCharaSaveData(chara_item_id);
        obj.m_chara = new CharaObject(obj.m_charaSave);

        obj.m_sub_charaSave1 = GlobalDatas.m_userdata.searchItemIDCharaSaveData(sub_chara_item_id1);
        obj.m_chara_sub1 = new CharaObject(obj.m_sub_charaSave1);

        obj.m_sub_charaSave2 = GlobalDatas.m_userdata.searchItemIDCharaSaveData(sub_chara_item_id2);
        obj.m_chara_sub2 = new CharaObject(obj.m_sub_charaSave2);

        obj.m_sub_charaSave3 = GlobalDatas.m_userdata.searchItemIDCharaSaveData(sub_chara_item_id3);
        obj.m_chara_sub3 = new CharaObject(obj.m_sub_charaSave3);

        obj.m_opSave = GlobalDatas.m_userdata.searchItemIDOpSaveData(op_item_id);
        // This assigns the V3 field that hides the base class field; the base class field is set
        // separately further down.
        obj.m_part = new OpObject_V3(obj.m_opSave);

        obj.m_forceIndex = force_index;

        // Ability slots come after m_unit because they read its ability ids.
        obj.m_ability1 = OpObject_V3.createObjectNoSave(obj.m_unit.getAbility(0));
        obj.m_ability2 = OpObject_V3.createObjectNoSave(obj.m_unit.getAbility(1));
        obj.m_ability3 = OpObject_V3.createObjectNoSave(obj.m_unit.getAbility(2));
        obj.m_ability4 = OpObject_V3.createObjectNoSave(0);
        // m_IsAceUnit is false here, so updateAbillity only zeroes m_unitAblity.
        obj.updateAbillity();

        ((MachineParameter)obj).m_part = new OpObject(obj.m_opSave);

        // m_forceIndex was set just above and main_sub_skill is still null. Slots 0 to 6 therefore
        // get the base skill, while slots 8 to 16 and -1 get the upgraded one.
        if (obj.m_chara != null) {
            obj.main_sub_skill = obj.isSubSkill() ? CharacterSubSkill.getStaticUpdateSUbSkill(CharacterSubSkill.searchSkill(obj.m_chara.getSubAbility()), obj.m_forceOffset) : CharacterSubSkill.searchSkill(obj.m_chara.getSubAbility());
            obj.SaveCharacterSkill();
        }

        // The sub skills are upgraded using the row offset; for objects without a row that offset
        // is -1.
        if (obj.m_chara_sub1 != null)
        {
            obj.sub1_skill = CharacterSubSkill.getStaticUpdateSUbSkill(CharacterSubSkill.searchSkill(obj.m_chara_sub1.getSubAbility()), obj.m_forceOffset);
        }
        if (obj.m_chara_sub2 != null)
        {
            obj.sub2_skill = CharacterSubSkill.getStaticUpdateSUbSkill(CharacterSubSkill.searchSkill(obj.m_chara_sub2.getSubAbility()), obj.m_forceOffset);
        }
        if (obj.m_chara_sub3 != null)
        {
            obj.sub3_skill = CharacterSubSkill.getStaticUpdateSUbSkill(CharacterSubSkill.searchSkill(obj.m_chara_sub3.getSubAbility()), obj.m_forceOffset);
        }

        // This must run after all four skills are assigned, so that the type and ship rules apply
        // to every one of them.
        obj.updateSubSkillCheck();

        return obj;
    }
    /*
     * @description:編成情報からオブジェクト生成（共通ID）
     * @param:ユニット番号
     * @param:艦船ならture
     * @param:キャラ番号
     * @param:サブキャラ番号
     * @param:オプション番号
     * @return:
     * @caution:
     */
    public static MachineParameter_V3 createObjectNormal(   long unit_id,
                                                                short unit_level,
                                                                bool isShip,
                                                                long chara_id,
                                                                short chara_level,
                                                                int sub_chara1,
                                                                int sub_chara2,
                                                                int sub_chara3,
                                                                int op_id,
                                                                GameParameter.UNIT_TYPE type = GameParameter.UNIT_TYPE.NORMAL_UNIT,
                                                                byte unit_level_cap = 0,
                                                                byte chara_level_cap = 0)
    {
        // Every sub character defaults to level 1.
        return createObjectNormal(unit_id, unit_level, isShip, chara_id, chara_level, sub_chara1, 1, sub_chara2, 1, sub_chara3, 1, op_id, type, unit_level_cap, chara_level_cap);
    }
        
    public static MachineParameter_V3 createObjectNormal(   long unit_id,
                                                                short unit_level,
                                                                bool isShip,
                                                                long chara_id,
                                                                short chara_level,
                                                                int sub_chara1, short sub_lv1,
                                                                int sub_chara2, short sub_lv2,
                                                                int sub_chara3, short sub_lv3,
                                                                int op_id,
                                                                GameParameter.UNIT_TYPE type = GameParameter.UNIT_TYPE.NORMAL_UNIT,
                                                                byte unit_level_cap = 0,
                                                                byte chara_level_cap = 0)
    {
        // The parts are built from master ids and no save record is kept, so update and the server
        // getters do nothing for this object.
        MachineParameter_V3 obj = new MachineParameter_V3();

        obj.m_unitSave = null;
        obj.m_charaSave = null;
        obj.m_opSave = null;
        obj.m_shipSave = null;

        obj.m_isShip = isShip;

        // A negative id gives an empty id-0 object rather than null. Every part is therefore safe
        // to dereference in the getters.
        if (isShip)
        {
            obj.m_unit = unit_id >= 0 ? WSObject.createObjectNoSave(unit_id, unit_level, 0, type, unit_level_cap) : WSObject.createObjectNoSave(0, 0, 0);
        }
        else
        {
            obj.m_unit = unit_id >= 0 ? MSObject.createObjectNoSave(unit_id, unit_level, 0, type, unit_level_cap) : MSObject.createObjectNoSave(0, 0, 0);
        }

        // The same chara_level_cap is applied to the main character and all three sub characters.
        obj.m_chara = chara_id >= 0 ? CharaObject.createObjectNoSave(chara_id, chara_level, chara_level_cap) : CharaObject.createObjectNoSave(0, 0, 0);
        obj.m_chara_sub1 = sub_chara1 >= 0 ? CharaObject.createObjectNoSave(sub_chara1, sub_lv1, chara_level_cap) : CharaObject.createObjectNoSave(0, 0, 0);
        obj.m_chara_sub2 = sub_chara2 >= 0 ? CharaObject.createObjectNoSave(sub_chara2, sub_lv2, chara_level_cap) : CharaObject.createObjectNoSave(0, 0, 0);
        obj.m_chara_sub3 = sub_chara3 >= 0 ? CharaObject.createObjectNoSave(sub_chara3, sub_lv3, chara_level_cap) : CharaObject.createObjectNoSave(0, 0, 0);

        // The option is created from op_id with the fixed second argument 10, and the base class
        // part below uses the same pair.
        obj.m_part = OpObject_V3.createObjectNoSave(op_id, 10);

        // With the offset at -1, none of the slot-6 rarity bonuses apply. m_forceIndex stays at
        // its default of 0, so isSubSkill treats the object like slot 0 and gives it the base main
        // skill.
        obj.m_forceOffset = -1;

        // The ability slots follow the unit's own abilities, just as in the save-based factory.
        obj.m_ability1 = OpObject_V3.createObjectNoSave(obj.m_unit.getAbility(0));
        obj.m_ability2 = OpObject_V3.createObjectNoSave(obj.m_unit.getAbility(1));
        obj.m_ability3 = OpObject_V3.createObjectNoSave(obj.m_unit.getAbility(2));
        obj.m_ability4 = OpObject_V3.createObjectNoSave(0);
        obj.updateAbillity();

        ((MachineParameter)obj).m_part = OpObject.createObjectNoSave(op_id, 10);

        // m_chara was just created, so this block always runs.
        if (obj.m_chara != null) {
            obj.main_sub_skill = obj.isSubSkill() ? CharacterSubSkill.getStaticUpdateSUbSkill(CharacterSubSkill.searchSkill(obj.m_chara.getSubAbility()), obj.m_forceOffset) : CharacterSubSkill.searchSkill(obj.m_chara.getSubAbility());
            obj.SaveCharacterSkill();
        }
        if (obj.m_chara_sub1 != null)
        {
            obj.sub1_skill = CharacterSubSkill.getStaticUpdateSUbSkill(CharacterSubSkill.searchSkill(obj.m_chara_sub1.getSubAbility()), obj.m_forceOffset);
        }
        if (obj.m_chara_sub2 != null)
        {
            obj.sub2_skill = CharacterSubSkill.getStaticUpdateSUbSkill(CharacterSubSkill.searchSkill(obj.m_chara_sub2.getSubAbility()), obj.m_forceOffset);
        }
        if (obj.m_chara_sub3 != null)
        {
            obj.sub3_skill = CharacterSubSkill.getStaticUpdateSUbSkill(CharacterSubSkill.searchSkill(obj.m_chara_sub3.getSubAbility()), obj.m_forceOffset);
        }

        obj.updateSubSkillCheck();

        return obj;
    }

    public static MachineParameter_V3 createObjectNormal(MSObject obj)
    {
        // This wraps an existing unit with no character, sub characters or option, for example to
        // show a unit's stats on their own.
        MachineParameter_V3 mobj = new MachineParameter_V3();

        mobj.m_unitSave = null;
        mobj.m_charaSave = null;
        mobj.m_opSave = null;
        mobj.m_shipSave = null;

        mobj.m_isShip = false;

        // The given MSObject is stored by reference, so later changes to it show through this
        // object's getters.
        mobj.m_unit = obj;

        mobj.m_forceOffset = -1;

        // Empty id-0 characters keep the getters that dereference m_chara and the sub characters
        // working.
        mobj.m_chara = CharaObject.createObjectNoSave(0, 0, 0);
        mobj.m_chara_sub1 = CharaObject.createObjectNoSave(0, 0, 0);
        mobj.m_chara_sub2 = CharaObject.createObjectNoSave(0, 0, 0);
        mobj.m_chara_sub3 = CharaObject.createObjectNoSave(0, 0, 0);

        // Unlike the other builders, the ability slots here come from the "0" entry rather than
        // from the unit's ability ids.
        mobj.m_part = OpObject_V3.createObjectNoSave(0, 0);
        mobj.m_ability1 = OpObject_V3.createObject("0");
        mobj.m_ability2 = OpObject_V3.createObject("0");
        mobj.m_ability3 = OpObject_V3.createObject("0");
        mobj.m_ability4 = OpObject_V3.createObject("0");
        // The object is not an ace, so this only clears the ability totals.
        mobj.updateAbillity();

        ((MachineParameter)mobj).m_part = OpObject.createObject("0");

        // m_forceIndex is 0 here, so isSubSkill gives false while the main skill is null, and the
        // base skill of character 0 is used.
        if (mobj.m_chara != null)
        {
            mobj.main_sub_skill = mobj.isSubSkill() ? CharacterSubSkill.getStaticUpdateSUbSkill(CharacterSubSkill.searchSkill(mobj.m_chara.getSubAbility()), mobj.m_forceOffset) : CharacterSubSkill.searchSkill(mobj.m_chara.getSubAbility());
            mobj.SaveCharacterSkill();
        }

        if (mobj.m_chara_sub1 != null)
        {
            mobj.sub1_skill = CharacterSubSkill.getStaticUpdateSUbSkill(CharacterSubSkill.searchSkill(mobj.m_chara_sub1.getSubAbility()), mobj.m_forceOffset);
        }
        if (mobj.m_chara_sub2 != null)
        {
            mobj.sub2_skill = CharacterSubSkill.getStaticUpdateSUbSkill(CharacterSubSkill.searchSkill(mobj.m_chara_sub2.getSubAbility()), mobj.m_forceOffset);
        }
        if (mobj.m_chara_sub3 != null)
        {
            mobj.sub3_skill = CharacterSubSkill.getStaticUpdateSUbSkill(CharacterSubSkill.searchSkill(mobj.m_chara_sub3.getSubAbility()), mobj.m_forceOffset);
        }

        mobj.updateSubSkillCheck();

        return mobj;
    }

    /// <summary>
    /// キャラクタースキル得たを編成パラメーターに一時保存
    /// </summary>
    private void SaveAceCharacterSkill()
    {
        // Ships have no character-skill slot on their unit object, so they keep nothing.
        if (m_isShip)
        {
            return;
        }

        if (m_charaAce == null)
        {
            return;
        }

        // getSkill is called without a null check; the range check on the next line reads the
        // result directly.
        CharacterSkill skill = m_charaAce.getSkill();

        // Only skills that can change attack range are stored on the unit; any other skill leaves
        // characterSkill as it was.
        if (!skill.CanChangeRange()) { return; }

        m_unitAce.characterSkill = skill;
    }

    /// <summary>
    /// キャラクタースキルを編成パラメーターに一時保存(射程を変えるスキルのみ)
    /// </summary>
    private void SaveCharacterSkill()
    {
        if (m_isShip)
        {
            return;
        }

        if (m_chara == null)
        {
            return;
        }

        // The cast on the store below relies on the ship check above: non-ship objects always
        // carry an MSObject in m_unit.
        CharacterSkill skill = m_chara.getSkill();

        if (!skill.CanChangeRange()) { return; }

        ((MSObject)m_unit).characterSkill = skill;
    }

    public void noLink()
    {
    }
    /*
     * エース用パラメータ
     */
    public new bool isUnit()
    {
        // Id 0 marks an empty part in every isX check here.
        return m_unit.getID() == 0 ? false : true;
    }
    public new bool isChara()
    {
        return m_chara.getID() == 0 ? false : true;
    }
    public new bool isOp()
    {
        return m_part.getID() == 0 ? false : true;
    }
    public new byte isSub()
    {
        return m_isSub;
    }
    public new byte getSubSheetNum()
    {
        int SubSheetNum;

        if (!isShip())
        {
            // For units, the sheet count is the sum from the option and ability slots 1 to 3,
            // limited to the range 0 to 1.
            SubSheetNum = m_part.getSubSheet() + m_ability1.getSubSheet() + m_ability2.getSubSheet() + m_ability3.getSubSheet();
            // For example, an option with 1 sheet plus an ability with 1 sheet gives 2, which is
            // clamped to 1.
            return (byte)IRes.Math.Common.CLAMP(1, 0, SubSheetNum);
        }
        else
        {
            // Ships add the ship's own sub count and are limited to the range 0 to 3.
            WSObject ws_obj = (WSObject)m_unit;
            SubSheetNum = ws_obj.getSubNum() + m_part.getSubSheet() + m_ability1.getSubSheet() + m_ability2.getSubSheet() + m_ability3.getSubSheet();
            return (byte)IRes.Math.Common.CLAMP(3, 0, SubSheetNum);
        }
    }

    public new bool getSubSheetFlag()
    {
        // Any nonzero leader sub-sheet value on the unit counts as true.
        return m_unit.getLeaderSubSheet() == 0 ? false : true;
    }

    /// <summary>
    /// ユニットとオプションの相性値の取得
    /// </summary>
    /// <returns></returns>
    public new byte getRightness()
    {
        // For ace units, the ace unit object is cast to UnitObject so the shared compatibility
        // formula can read it.
        if(m_IsAceUnit) {
            return BattleMathV3.getRightnessUnitAndOp((UnitObject)m_unitAce, m_part);
        } else {
            return BattleMathV3.getRightnessUnitAndOp(m_unit, m_part);
        }
    }

    public new short getCost()
    {
        // Ace units only pay for their option part.
        if(m_IsAceUnit) {
            return m_part.getCost();
        } else {
            // The main character, option and sub character 1 always count; sub character 1 is
            // charged at its sub cost rather than its full cost.
            int Cost = m_chara.getCost() + m_part.getCost() + m_chara_sub1.getSubCost();
            
            // Ships add the sub costs of sub characters 2 and 3. The ship's own cost is kept
            // separate in getShipCost.
            if (m_isShip)
            {
                Cost += m_chara_sub2.getSubCost() + m_chara_sub3.getSubCost();
            }
            else {
                // Units add their own cost instead. For example, character 10 + option 3 + sub 2 +
                // unit 15 gives 30.
                Cost += m_unit.getCost();
            }
            
            return (short)Cost;
        }
    }
    public new short getCost(short []downSubList)
    {
        // The list is not read; the result always matches getCost().
        return getCost();
    }
    public new short[] getDownCostSubChara()
    {
        return null;
    }
    public new short getShipCost()
    {
        // Non-ships return 0. Ships add the ship costs of the ability slots and option
        // (addShipCost) to the hull cost.
        return m_isShip ? (short)(m_unit.getCost() + addShipCost()) : (short)0;
    }
    public short getAcePower(byte element = 0, short type = 0, BattleUnit unit = null)
    {
        // With a battle unit the sum includes skill power and is raised to at least 1. Without
        // one, no floor applies, so a negative sum stays negative.
        if (unit != null)
        {
            return (short)IRes.Math.Common.MAX(1, m_unitAce.getWeaponPower(type - 1) + m_charaAce.getPower( m_unitAce.getWeaponType(type - 1) )
                + getAddCharaPower(element) + getAddUnit_Power(unit) + BattleSceneV3Main.getSkillPower(unit, 0, 0));
        }
        else {
            // The weapon index is type - 1, so type 1 reads weapon 0. Without a battle unit, the
            // character's power is looked up by the type value itself.
            return (short)(m_unitAce.getWeaponPower(type - 1) + m_charaAce.getPower( type ) + getAddUnit_Power(unit) + getAddCharaPower(element));
        }
    }
    private short getAceUnitPower( int type ){
        AceMSObject unitAce;
        // The ace unit is reloaded from the current save when the item still exists, so upgrades
        // made since this object was built are counted. Otherwise the stored record is used.
        if ( GlobalDatas_V3.m_userdata.searchItemIDAceUnitSaveData( m_unitAceSave.item_id ) != null ) {
            unitAce = AceMSObject.createObject( m_unitAceSave.item_id );
        }else{
            unitAce = AceMSObject.createObject( m_unitAceSave );
        }
	    
        // Types other than 1 to 3 leave the power at 0.
        short power = 0;
        if (type == TYPE_SHORT) {
            power = unitAce.getShortPower();
        } else if (type == TYPE_MIDDLE) {
            power = unitAce.getMiddlePower();
        } else if (type == TYPE_FAR) {
            power = unitAce.getLongPower();
        }

        return power;

    }

    private short getAceCharPower( int type ){

        // This reads the character stats held in m_charaAce, without reloading the save as
        // getAceUnitPower does.
        short power = 0;
        if (type == TYPE_SHORT) {
            power = m_charaAce.getShortPower();
        } else if (type == TYPE_MIDDLE) {
            power = m_charaAce.getMiddlePower();
        } else if (type == TYPE_FAR) {
            power = m_charaAce.getLongPower();
        }
        
        return power;
    }

    private short getAcePower( int weaponIdx ){
        AceMSObject unitAce;
        // The unit is reloaded here as well. getAceUnitPower below reloads it again for the base
        // power.
        if ( GlobalDatas_V3.m_userdata.searchItemIDAceUnitSaveData( m_unitAceSave.item_id ) != null ) {
            unitAce = AceMSObject.createObject( m_unitAceSave.item_id );
        }else{
            unitAce = AceMSObject.createObject( m_unitAceSave );
        }
        // The weapon's own range type decides which of the ace unit's range powers is added.
        int type = unitAce.getWeaponType(weaponIdx);
        short baseUnitPower = getAceUnitPower(type);
        short weaponPower = unitAce.getWeaponPower(weaponIdx);
        // For example, a weapon power of 30 on a middle-range weapon with a middle power of 50
        // gives 80.
        return (short)(weaponPower + baseUnitPower);
    }

    public new short getAcePower(BattleUnit unit, byte element, int weaponIdx)
    {

        AceMSObject unitAce;
        // The ace data is read before the ace flag is checked, so this method needs m_unitAceSave
        // even on the non-ace branches.
        if ( GlobalDatas_V3.m_userdata.searchItemIDAceUnitSaveData( m_unitAceSave.item_id ) != null ) {
            unitAce = AceMSObject.createObject( m_unitAceSave.item_id );
        }else{
            unitAce = AceMSObject.createObject( m_unitAceSave );
        }
        // The weapon type decides which character power and which character bonus are used below.
        short type = unitAce.getWeaponType(weaponIdx);


        // Outside battle there is no item or skill term and no floor of 1.
        if (unit == null)
        {
            if (m_IsAceUnit) {
                return (short)(getAcePower(weaponIdx)
                    + m_charaAce.getPower( type ) + getAddUnit_Power(unit) + getAddCharaPower(type));
            }
            else {
                return (short)(m_unit.getWeaponPower()
                    + m_chara.getPower( type ) + getAddUnit_Power(unit) + getAddCharaPower(type));
            }
        }

        // The player-side army (ARMY_01) adds the manager's item power; other armies add 0.
        int AddtionalPower = 0;
        // unit.m_manager is only read for ARMY_01 units.
        if (unit.m_army == BattleDefine.ARMY_01) { AddtionalPower = unit.m_manager.m_addPower_item; }
        // In battle the total is raised to at least 1, and only ARMY_01 units get the scene's
        // skill power.
        if (m_IsAceUnit)
        {
            return (short)IRes.Math.Common.MAX(1, AddtionalPower
                                    + (getAcePower(weaponIdx) + m_charaAce.getPower(type)
                                                                + getAddCharaPower(type) + getAddUnit_Power(unit, element)
                                                                + (unit.getArmy() == BattleDefine.ARMY_01 ? BattleScene.getSkillPower(unit, element, type) : 0)));
        }
        else
        {
            return (short)IRes.Math.Common.MAX(1, AddtionalPower
                                    + (m_unit.getWeaponPower() + m_chara.getPower(type)
                                                               + getAddCharaPower(type) + getAddUnit_Power(unit, element)
                                                               + (unit.getArmy() == BattleDefine.ARMY_01 ? BattleScene.getSkillPower(unit, element, type) : 0)));
        }
    }

    public new short getAceShortPower(BattleUnit unit = null)
    {

        // Without a battle unit, the short-range total has no floor.
        if (unit == null)
        {
            return (short)(m_unitAce.getShortPower()
                + m_charaAce.getShortPower() + getAddUnit_Power(unit) + getAddCharaPower(TYPE_SHORT));
        }
        else {
            // With a battle unit, the scene skill power is added for ARMY_01 only and the total is
            // raised to at least 1. The middle and far versions below follow the same pattern.
            return (short)IRes.Math.Common.MAX(1, m_unitAce.getShortPower()
                + m_charaAce.getShortPower() + getAddCharaPower(TYPE_SHORT) + getAddUnit_Power(unit)
                + (unit.getArmy() == BattleDefine.ARMY_01 ? BattleSceneV3Main.getSkillPower(unit) : 0));
        }
    }

    public new short getAceMiddlePower(BattleUnit unit = null)
    {

        if (unit == null)
        {
            return (short)(m_unitAce.getMiddlePower()
                + m_charaAce.getMiddlePower() + getAddUnit_Power(unit) + getAddCharaPower(TYPE_MIDDLE));
        }
        else {
            return (short)IRes.Math.Common.MAX(1, m_unitAce.getMiddlePower()
                + m_charaAce.getMiddlePower() + getAddCharaPower(TYPE_MIDDLE) + getAddUnit_Power(unit)
                + (unit.getArmy() == BattleDefine.ARMY_01 ? BattleSceneV3Main.getSkillPower(unit) : 0));
        }
    }

    public new short getAceLongPower(BattleUnit unit = null)
    {
        if (unit == null)
        {
            return (short)(m_unitAce.getLongPower()
                + m_charaAce.getLongPower() + getAddUnit_Power(unit) + getAddCharaPower(TYPE_FAR));
        }
        else {
            return (short)IRes.Math.Common.MAX(1, m_unitAce.getLongPower()
                + m_charaAce.getLongPower() + getAddCharaPower(TYPE_FAR) + getAddUnit_Power(unit)
                + (unit.getArmy() == BattleDefine.ARMY_01 ? BattleSceneV3Main.getSkillPower(unit) : 0));
        }
    }

    // 攻撃力
    public new short getPower(BattleUnit unit = null)
    {
        // Ace objects use the ace weapon and character power. getAddCharaPower with element 0 then
        // looks up the range from the ace weapon type.
        if (m_IsAceUnit) {
            return (short)IRes.Math.Common.MAX(1, m_unitAce.getWeaponPower()
                + m_charaAce.getPower() + getAddUnit_Power(unit) + getAddCharaPower());
        }
        else {
            // Non-ace power looks up the character's range power by the unit's weapon type, so a
            // far weapon adds the character's far power.
            if (unit == null) {
                return (short)IRes.Math.Common.MAX(1, m_unit.getWeaponPower()
                    + m_chara.getPower(m_unit.getWeaponType()) + getAddUnit_Power(unit) + getAddCharaPower());
            }
            else {
                // This path adds no item bonus, so the extra term is always 0. The skill power is
                // added for every army.
                int AddtionalPower = 0;
                return (short)IRes.Math.Common.MAX(1, AddtionalPower
                    + (m_unit.getWeaponPower() + m_chara.getPower(m_unit.getWeaponType())
                                                + getAddCharaPower() + getAddUnit_Power(unit)
                                                + BattleSceneV3Main.getSkillPower(unit)));
            }
        }
    }

    public new short getPower(BattleUnit unit, byte element, short type)
    {
        if (unit == null)
        {
            // Outside battle, range-specific ace power is used when this object is an ace, and the
            // total is raised to at least 1.
            return (short)IRes.Math.Common.MAX(1, (m_IsAceUnit ? getAceUnitPower(type) : m_unit.getWeaponPower())
                + (m_IsAceUnit ? getAceCharPower(type) : m_chara.getPower(type))
                + getAddUnit_Power(unit) + getAddCharaPower(type));
        }
        else
        {
            // 総隊長補正
            int AddtionalPower = 0;
            // Only the player army (ARMY_01) gets the manager's item power, added before the floor
            // is applied.
            if (unit.m_army == BattleDefine.ARMY_01) { AddtionalPower = unit.m_manager.m_addPower_item; }

            // In battle, the ace switch comes from the battle unit's own flag, so the unit passed
            // in must be a BattleUnitV3. Enemy units (ARMY_02) add the enemy combination power,
            // and every unit adds the range-matched ability total.
            return (short)IRes.Math.Common.MAX(1, AddtionalPower
                   + (((BattleUnitV3)unit).m_IsAceUnit ? getAceUnitPower(type) : m_unit.getWeaponPower())
                   + (((BattleUnitV3)unit).m_IsAceUnit ? getAceCharPower(type) : m_chara.getPower(type))
                   + getAddCharaPower(type)
                   + getAddUnit_Power(unit, element)
                   + BattleSceneV3Main.getSkillPower(unit, element, type)
                   + (unit.getArmy() == BattleDefine.ARMY_02 ? BattleSceneV3Main.GetEnemyCombiPower(unit) : 0)
                   + getAbilityPower(type));
        }
    }

    public int getAbilityPower( short type )
    {
        // Only the total for the requested range is returned; any type outside 1 to 3 gives 0.
        int power = 0;

        switch(type){
        case ( TYPE_SHORT ):
            power += m_unitAblity.AddShortAttack;
            break;
        case ( TYPE_MIDDLE ):
            power += m_unitAblity.AddMiddleAttack;
            break;
        case ( TYPE_FAR ):
            power += m_unitAblity.AddLongAttack;
            break;
        }

        return power;
    }

    // マシンHP
    public long getAceHP()
    {
        // A cached maximum from overwriteMaxHp takes priority, so HP stays fixed while it is set.
        if ( m_maxHp > 0 ) {
            return m_maxHp;
        }

        // The ace base HP plus getAddUnit_Hp; that helper computes the ace option's HP from
        // m_unitAce.getHp().
        return m_unitAce.getHp() + getAddUnit_Hp();  
    }
    public long getHP()
    {
        if ( m_maxHp > 0 ) {
            return m_maxHp;
        }

        // For example, a unit with 1000 HP whose parts add 150 reports 1150 until a cache value is
        // set.
        return m_unit.getHp() + getAddUnit_Hp();
    }

    /// <summary>
    /// 現在の最大HPを保持
    /// </summary>
    /// <param name="hp"></param>
    public void overwriteMaxHp( long hp = -1 ) {
        // Any value of 0 or below switches the cache off, because the getters only use it when it
        // is positive.
        m_maxHp = hp;
    }

    //マシン防御力
    public new short getAceDefence(BattleUnit unit = null)
    {
        // The ace branch has no floor and no battle terms.
        if(m_IsAceUnit) {
            return (short)(m_unitAce.getDefence()
                + m_charaAce.getDefence() + getAddUnit_Defense(unit) + getAddChara_Defence());
        } else {
            // This branch reads unit.m_army, so it needs a battle unit. It still sums the ace unit
            // and ace character values.
            short Arm01_Add = 0;
            if (unit.m_army == BattleDefine.ARMY_01) Arm01_Add = unit.m_manager.m_addDefencei_tem;
            return (short)IRes.Math.Common.MAX(1,Arm01_Add + (m_unitAce.getDefence()
                    + m_charaAce.getDefence() + getAddChara_Defence() + getAddUnit_Defense(unit)
                    + (unit.getArmy() == BattleDefine.ARMY_01 ? BattleSceneV3Main.getSkillDefense(unit) : 0)));
        }
    }

    //マシン防御力
    public new short getDefence(BattleUnit unit = null)
    {
        // The ace branch always adds the scene's skill defence and the ability defence, whether or
        // not it is in battle.
        if (m_IsAceUnit || m_IsAceUnit) {
            return (short)IRes.Math.Common.MAX(1, m_unitAce.getDefence()
                + m_charaAce.getDefence() + getAddUnit_Defense(unit) + getAddChara_Defence() + BattleSceneV3Main.getSkillDefense(unit) + getAbilityDefense());
        }
        else
        {
            // Outside battle, non-ace defence is the base stats plus the add-ons, with a floor of
            // 1.
            if (unit == null) {
                return (short)IRes.Math.Common.MAX(1, m_unit.getDefence()
                    + m_chara.getDefence() + getAddUnit_Defense(unit) + getAddChara_Defence() + getAbilityDefense());
            }
            else {
                // In battle, ARMY_01 adds the manager's item defence. The ability defence is added
                // after the inner sum, but still inside the floor.
                short Arm01_Add = 0;
                if (unit.m_army == BattleDefine.ARMY_01) Arm01_Add = unit.m_manager.m_addDefencei_tem;
                return (short)IRes.Math.Common.MAX(1, Arm01_Add + (m_unit.getDefence()
                        + m_chara.getDefence() + getAddChara_Defence() + getAddUnit_Defense(unit)
                        + BattleSceneV3Main.getSkillDefense(unit))
                        + getAbilityDefense());
            }
        }
    }

    /// <summary>
    /// エースユニットの使えるアビリティを m_unitAblity に合計する。
    /// アビリティの種類 1〜15 は UnitAbility の項目の順(回数のある項目は param_2 が回数)。
    /// エースでないユニットはアビリティを持たない。
    /// </summary>
    private void updateAbillity()
    {
        // Resetting first makes the totals rebuild from the current slots, instead of growing with
        // every call.
        m_unitAblity.ResetAblity();
        // Non-ace objects, or objects without an ace unit, keep all totals at zero.
        if (!m_IsAceUnit || m_unitAce == null)
        {
            return;
        }

        // An ace unit has three ability slots. A slot is skipped when its id is negative or the
        // matching entry in getAbilityCanUse is false.
        for (int i = 0; i < 3; i++)
        {
            // アビリティの無い枠は ID が -1
            if (m_unitAce.getAbilityID(i) < 0 || !m_unitAce.getAbilityCanUse()[i])
            {
                continue;
            }
            // For example, two usable slots of type 6 with (10, 2) and (5, 1) give
            // AddDamageReduction 15 and DamageReductionCount 3.
            int param = m_unitAce.getAbilityParam(i, 0);
            int count = m_unitAce.getAbilityParam(i, 1);
            // Ability types outside 1 to 15 match no case and add nothing.
            switch (m_unitAce.getAbilityType(i))
            {
            case 1: m_unitAblity.AddShortAttack += param; break;
            case 2: m_unitAblity.AddMiddleAttack += param; break;
            case 3: m_unitAblity.AddLongAttack += param; break;
            case 4: m_unitAblity.AddResponse += param; break;
            case 5: m_unitAblity.AddDefense += param; break;
            case 6: m_unitAblity.AddDamageReduction += param; m_unitAblity.DamageReductionCount += count; break;
            case 7: m_unitAblity.AddStunRate += param; m_unitAblity.StunTimeCount += count; break;
            case 8: m_unitAblity.AddEscape += param; m_unitAblity.EscapeCount += count; break;
            case 9: m_unitAblity.AddHitRate += param; break;
            case 10: m_unitAblity.AddRepair += param; m_unitAblity.RepairCount += count; break;
            case 11: m_unitAblity.AddCritical += param; break;
            case 12: m_unitAblity.AddSpeed += param; break;
            case 13: m_unitAblity.AddArousal += param; break;
            case 14: m_unitAblity.AddShootingHitRate += param; break;
            case 15: m_unitAblity.AddCloseCritical += param; break;
            }
        }
    }

    public int getAbilityDefense()
    {
        // For ace objects this is the defence total from updateAbillity; it is always 0 for other
        // objects.
        return m_unitAblity.AddDefense;
    }

    // 命中率ダメージ増減割合
    public new short getHit(BattleUnit unit = null)
    {
        // The hit value is the weapon hit plus the add-ons and the ability hit rate, with a floor
        // of 1.
        if (m_IsAceUnit) {
            return (short)IRes.Math.Common.MAX(1, m_unitAce.getWeaponHit() + getAddUnit_Hit(unit) + getAbilityHitRate());
        } else {
            return (short)IRes.Math.Common.MAX(1, m_unit.getWeaponHit() + getAddUnit_Hit(unit) + getAbilityHitRate());
        }
    }

    public int getAbilityHitRate()
    {
        return m_unitAblity.AddHitRate;
    }

    // 反応
    public new short getAbs(BattleUnit unit = null)
    {
        // Outside battle, response always uses m_unit and m_chara, even for ace objects; on ace
        // objects those are the plain copies.
        if (unit == null)
        {
            return (short)IRes.Math.Common.MAX(1, m_unit.getAbs() + m_chara.getAbs() + getAddUnit_Response(unit) + getAddChara_Response() + getAbilityResponse());
        }
        else
        {
            // ARMY_01 adds the manager's item response before the floor is applied.
            short Arm01_Add = 0;
            if (unit.m_army == BattleDefine.ARMY_01) Arm01_Add = unit.m_manager.m_addAbs_item;
            // In battle, ace objects use the ace unit and ace character response instead.
            if (m_IsAceUnit)
            {
                return (short)IRes.Math.Common.MAX(1, m_unitAce.getAbs() + m_charaAce.getAbs() + Arm01_Add
                                        + getAddUnit_Response(unit) + getAddChara_Response() + BattleSceneV3Main.getSkillResponse(unit) + getAbilityResponse());
            }
            else
            {
                return (short)IRes.Math.Common.MAX(1, m_unit.getAbs() + m_chara.getAbs() + Arm01_Add
                                        + getAddUnit_Response(unit) + getAddChara_Response() + BattleSceneV3Main.getSkillResponse(unit) + getAbilityResponse());
            }
        }
    }

    public int getAbilityResponse()
    {
        return m_unitAblity.AddResponse;
    }

    //移動力
    public new float getAceSpeed(BattleUnit unit = null)
    {
        // The sum is raised to at least 1 and then scaled. For example, 12 + 2 + 2 = 16 gives
        // 2.0f.
        return MOVE_SPEED_COEFFICIENT * IRes.Math.Common.MAX(1, m_unitAce.getSpeed() + getAddUnit_Speed(unit) + getAbilitySpeed());
    }

    public new float getSpeed(BattleUnit unit = null)
    {
        // Non-ace speed starts from the unit's speed category, not a raw speed value.
        return MOVE_SPEED_COEFFICIENT * IRes.Math.Common.MAX(1, m_unit.getSpeedCategory() + getAddUnit_Speed(unit) + getAbilitySpeed());
    }

    public int getAbilitySpeed()
    {
        return m_unitAblity.AddSpeed;
    }

    // 覚醒回避率
    public new short getWake(BattleUnit unit = null)
    {
        if (unit == null)
        {
            // Outside battle, the arousal sum is held between 0 and 200.
            return (short)IRes.Math.Common.CLAMP(200, 0, m_chara.getArousal() + getAddChara_Wake() + getAbilityArousal());
        }
        else
        {
            short tmpArousal = 0;
            // In battle, ace objects leave out the character's base arousal, so only the add-ons,
            // the scene skill and the ability arousal count.
            if (!m_IsAceUnit && !m_IsAceUnit) tmpArousal = m_chara.getArousal();
            return (short)IRes.Math.Common.CLAMP(200, 0, tmpArousal + getAddChara_Wake() + BattleSceneV3Main.getSkillWake(unit) + getAbilityArousal());
        }
    }

    public int getAbilityArousal()
    {
        return m_unitAblity.AddArousal;
    }


    // 攻撃タイプ
    public new short getAceBattleType(int index)
    {
        // The index is a weapon index, so range type t is index t - 1.
        return m_unitAce.getWeaponType(index);
    }

    public new short getBattleType()
    {
        return m_unit.getWeaponType();
    }
    
    // 戦闘時残量
    public new byte getUnitLasting()
    {
        // All three lasting getters return a fixed 9, and subLasting changes nothing.
        return 9;
    }
    public new byte getCharaLasting()
    {
        return 9;
    }
    public new byte getOpLasting()
    {
        return 9;
    }
    public new void subLasting()
    {

    }
    /*
     * 艦船ユニットなら配備可能済みのユニット数を返す
     */
    public new byte getDeployment()
    {
        // Non-ships can deploy nothing.
        if (!isShip())
        {
            return 0;
        }

        WSObject mobj = (WSObject)m_unit;
        // The hull's deployment plus the add-ons from ability slots 1 to 3 and the option, held
        // between 0 and 6.
        return (byte)IRes.Math.Common.CLAMP(6, 0, mobj.getDeployment() + getAddShip_Deployment());
    }

    public new void setOptionPart(string op_index, int offset)
    {
        // The row comes from the caller's offset, but only objects with a slot write anything.
        if (m_forceIndex != -1)
        {
            GlobalDatas_V3.m_userdata.m_force[offset][m_forceIndex].OpNumber = op_index;
        }
    }

    public new void unSetOptionPart()
    {
        // Both the slot and the row must be known; the option number "0" marks an empty option
        // slot.
        if (m_forceIndex != -1 && m_forceOffset != -1)
        {
            GlobalDatas_V3.m_userdata.m_force[m_forceOffset][m_forceIndex].OpNumber = "0";
        }
    }

	public int getSortParam(byte loc, params int[] raidboss)
	{
        // Dividing by z = 1 leaves each stat unchanged.
        int z = 1;
        // For example, power 100 + defence 80 + hit 50 + response 40 + HP 12000 × 0.001 (12) +
        // wake 35 / 10 (3) + two non-empty ability slots (10) gives a sort value of 295.
        return (   getPower( null ) / z +
                   getDefence( null ) / z +
                   getHit( null ) / z +
                   getAbs( null ) / z +
                   (int)(getHP() * 0.001f) +
                   getWake( null ) / 10 +
                   ( m_ability1.getID() != 0 ? 5 : 0 ) +
                   ( m_ability2.getID() != 0 ? 5 : 0 ) +
                   ( m_ability3.getID() != 0 ? 5 : 0 )
                );
	}
	
	/*
     * @description:艦船が同時に出撃できるユニット数を返す
     * @param:
     * @return:
     */
    public new int getLeaderNum()
    {
        // Units have no leader count; ships report their hull's value.
        if (!m_unit.isShip())
        {
            return 0;
        }
        return m_unit.getLeaderNum();
    }

    public int isUpdateSubSkill(int offset)
    {
        // Offset 1 to 3 chooses the sub character. 1 means the stored skill differs from that
        // character's base sub ability, which is what happens when getStaticUpdateSUbSkill
        // returned another skill.
        if (offset == 1 && sub1_skill != null)
        {
            if (sub1_skill.id != m_chara_sub1.getSubAbility())
            {
                return 1;
            }
        }
        if (offset == 2 && sub2_skill != null)
        {
            if (sub2_skill.id != m_chara_sub2.getSubAbility())
            {
                return 1;
            }
        }
        if (offset == 3 && sub3_skill != null)
        {
            if (sub3_skill.id != m_chara_sub3.getSubAbility())
            {
                return 1;
            }
        }
        return 0;
    }

    public bool isSubSkill()
    {
        // For main slots 0 to 6, the main skill must exist and be active. For slot 7, the sub
        // slots 8 to 16 and -1, the result is always true.
        if (m_forceIndex >= 0 && m_forceIndex <= 6)
        {
            // 主スキル 発動可能でないスキル
            if (main_sub_skill == null || main_sub_skill.type != CharacterSubSkill.SUBSKILL_TYPE_ACTIVE)
            {
                return false;
            }
        }

        // The builders call this before main_sub_skill is set. Slots 0 to 6 then get false and
        // keep the base skill, as traced in each factory.
        return true;
    }

    /*
     * キャラクターの現在の主スキルを返却
     * 
     */
    public CharacterSubSkill getMainCharaSubSkill()
    {
        return main_sub_skill;
    }

    public bool isForceChara()
    {
        // Objects without a character save record, such as those built from master ids, are never
        // counted as being in a formation.
        if (m_charaSave == null)
        {
            return false;
        }
        // The check uses the older GlobalDatas store with -1 as its second argument, the same
        // pattern createObjectItemID uses on the V3 store.
        return GlobalDatas.m_userdata.forceCheck(m_charaSave.item_id, -1) == true;
    }

    public bool isLevelUpSubSkill()
    {
        // This needs main_sub_skill to be non-null. It is true when the stored main skill is not
        // the character's base sub ability.
        return main_sub_skill.id == m_chara.getSubAbility() ? false : true;
    }

    public void updateSubSkillCheck()
    {
        // A main skill that is not active is replaced by skill 0 rather than set to null, so the
        // getters keep adding the fields of skill 0.
        if (main_sub_skill != null)
        {
            if (main_sub_skill.type != CharacterSubSkill.SUBSKILL_TYPE_ACTIVE)
            {
                main_sub_skill = CharacterSubSkill.searchSkill(0);
            }
        }
        // Each sub skill is checked against the object's kind. Group-type skills are cleared on
        // ships, and non-group skills are cleared on everything else.
        if (sub1_skill != null)
        {
            if (sub1_skill.type == CharacterSubSkill.SUBSKILL_TYPE_GROUP)
            {
                if (isShip())
                {
                    sub1_skill = CharacterSubSkill.searchSkill(0);
                }
            }
            else if (sub1_skill.type == CharacterSubSkill.SUBSKILL_TYPE_NON_GROUP)
            {
                if (!isShip())
                {
                    sub1_skill = CharacterSubSkill.searchSkill(0);
                }
            }
        }
        if (sub2_skill != null)
        {
            if (sub2_skill.type == CharacterSubSkill.SUBSKILL_TYPE_GROUP)
            {
                if (isShip())
                {
                    sub2_skill = CharacterSubSkill.searchSkill(0);
                }
            }
            else if (sub2_skill.type == CharacterSubSkill.SUBSKILL_TYPE_NON_GROUP)
            {
                if (!isShip())
                {
                    sub2_skill = CharacterSubSkill.searchSkill(0);
                }
            }
        }
        if (sub3_skill != null)
        {
            if (sub3_skill.type == CharacterSubSkill.SUBSKILL_TYPE_GROUP)
            {
                if (isShip())
                {
                    sub3_skill = CharacterSubSkill.searchSkill(0);
                }
            }
            else if (sub3_skill.type == CharacterSubSkill.SUBSKILL_TYPE_NON_GROUP)
            {
                if (!isShip())
                {
                    sub3_skill = CharacterSubSkill.searchSkill(0);
                }
            }
        }
    }

    /*
     * 他メンバーによって決定されるスキルを更新
     * @param:forceParams 編成情報
     * 
     */
    public void UpdateSubSkillForGroupMemberAbility( MachineParameter_V3[] forceParams )
    {
        // Each sub skill is rebuilt from the character's base ability, using this object and the
        // whole formation, so earlier upgrades or filtering are replaced.
        CharacterSubSkill _sub1 = CharacterSubSkill.searchSkill(m_chara_sub1.getSubAbility());
        sub1_skill = CharacterSubSkill.getStaticUpdateSUbSkill( _sub1, this, forceParams );
        CharacterSubSkill _sub2 = CharacterSubSkill.searchSkill(m_chara_sub2.getSubAbility());
        sub2_skill = CharacterSubSkill.getStaticUpdateSUbSkill( _sub2, this, forceParams );
        CharacterSubSkill _sub3 = CharacterSubSkill.searchSkill(m_chara_sub3.getSubAbility());
        sub3_skill = CharacterSubSkill.getStaticUpdateSUbSkill( _sub3, this, forceParams );
    }

    public int getForceOffset()
    {
        return m_forceOffset;
    }

    public void update( int exp, int[] item_id_array )
    {
        // Ships only gain experience when they came from a save record. Their gain gets the item
        // multiplier but no bonus from the parts.
        if (m_isShip)
        {
            if (m_shipSave != null)
            {
                float val = 1.0f;
                // val is overwritten, not multiplied, so the last matching item in the array wins.
                // For example, [601, 603] gives 3.0.
                foreach (int id in item_id_array)
                {
                    switch (id)
                    {
                        case ItemClass.ITEM80000601_ID:
                            val = 1.5f;
                            break;
                        case ItemClass.ITEM80000602_ID:
                            val = 2.0f;
                            break;
                        case ItemClass.ITEM80000603_ID:
                            val = 3.0f;
                            break;
                    }
                }
                // The product is truncated to an int. For example, 100 × 1.5 = 150.
                m_unit.setNowExp((int)(exp * val));
            }
        } else if (m_unitSave != null)
        {
            // Units without a save record, such as id-based or ace objects, skip the unit
            // experience entirely.
            float val = 1.0f;
            foreach (int id in item_id_array)
            {
                switch (id)
                {
                    case ItemClass.ITEM80000601_ID:
                        val = 1.5f;
                        break;
                    case ItemClass.ITEM80000602_ID:
                        val = 2.0f;
                        break;
                    case ItemClass.ITEM80000603_ID:
                        val = 3.0f;
                        break;
                }
            }
            // The parts give a fractional bonus on the base experience. For example, exp 100 with
            // parts summing to 0.2 gives add_exp 20.
            int add_exp = (int)((m_ability1.getUnitExp() + m_ability2.getUnitExp() + m_ability3.getUnitExp() + m_part.getUnitExp()) * exp);
            // Then (100 + 20) × 1.5 = 180 is passed to setNowExp.
            m_unit.setNowExp((int)((exp + add_exp) * val));
        }

        // Only the main character is in the array, so sub characters gain no experience here.
        CharData[] data = new CharData[1] { m_charaSave };
        CharaObject[] objs = new CharaObject[1] { m_chara };
        for (int i = 0;  i < data.Length; ++i ) {
            if ( data[i] != null )
            {
                float val = 1.0f;
                foreach (int id in item_id_array)
                {
                    switch (id)
                    {
                        case ItemClass.ITEM80000701_ID:
                            val = 1.5f;
                            break;
                        case ItemClass.ITEM80000702_ID:
                            val = 2.0f;
                            break;
                        case ItemClass.ITEM80000703_ID:
                            val = 3.0f;
                            break;
                    }
                }
                // The characters have their own item ids (the 7xx group) and use the parts'
                // character experience values.
                int add_exp = (int)((m_ability1.getCharaExp() + m_ability2.getCharaExp() + m_ability3.getCharaExp() + m_part.getCharaExp()) * exp);
                objs[i].setNowExp((int)((exp + add_exp) * val));
            }
        }
    }

    public short getAddUnit_Power(BattleUnit unit = null, byte elem = 0)
    {
        // This sums the weapon-power add-ons from the option and abilities, plus the slot-6 rarity
        // bonus.
        int add = 0;
        if (m_IsAceUnit) {
            add += m_part.getPower(m_unitAce, unit,elem) + m_ability4.getPower(m_unitAce, unit, elem);
        } else {
            // Element 0 means the weapon's own attributes are used.
            if (elem == 0)
            {
                // The attribute list comes from the unit's weapon category, and each entry is used
                // as an element.
                byte[] AttributeArray = GameParameter.WeaponRangeSetting.getAttributeArray(m_unit.getWeaponCategory());
                Array.ForEach<byte>(AttributeArray, (byte v) => {
                    int elementalSum = m_ability1.getPower(m_unit, unit, v) +
                                m_ability2.getPower(m_unit, unit, v) +
                                m_ability3.getPower(m_unit, unit, v) +
                                m_ability4.getPower(m_unit, unit, v) +
                                m_part.getPower(m_unit, unit, v);
                    // add is assigned, not accumulated, so the result is the sum for the last
                    // attribute in the list. An empty list leaves it at 0.
                    add = elementalSum;
                });

            }
            else
            {
                // With an explicit element, all four ability slots and the option are summed for
                // that element.
                add += m_ability1.getPower(m_unit, unit, elem) +
                        m_ability2.getPower(m_unit, unit, elem) +
                        m_ability3.getPower(m_unit, unit, elem) +
                        m_ability4.getPower(m_unit, unit, elem) +
                        m_part.getPower(m_unit, unit, elem);
            }
        }

        // This runs only for objects in a formation row. The ship and character in slot 6 of that
        // row are loaded on every call.
        if (m_forceOffset > -1) {
            ForceInfo_V3 mainSlot = GlobalDatas_V3.m_userdata.m_force[m_forceOffset][6];
            if ( WSObject.createObject( mainSlot.UnitNumber ).getRarity() > 7
                    && CharaObject.createObject( mainSlot.CharNumber ).getRarity() > 7 ) {
                // Both ratings must be above 7. The bonus is 10% of the unit's weapon power,
                // rounded up; for example, 45 gives 4.5, which becomes 5.
                add += Mathf.CeilToInt( m_unit.getWeaponPower() * SFRWS_STATUS_UP );
            }
        }

        return (short)add;
    }

    public short getAddUnit_Defense(BattleUnit unit = null)
    {
        // Ace objects only use the option and ability slot 4; other objects also use slots 1 to 3.
        int add = 0;
        if (m_IsAceUnit) {
            add += m_part.getDefense(unit) + m_ability4.getDefense(unit);
        } else {
            add +=  m_ability1.getDefense(unit) +
                        m_ability2.getDefense(unit) +
                        m_ability3.getDefense(unit) +
                        m_ability4.getDefense(unit) +
                        m_part.getDefense(unit);
        }
        
        // This is the same slot-6 rarity test, adding 10% of the unit's defence rounded up.
        if (m_forceOffset > -1) {
            ForceInfo_V3 mainSlot = GlobalDatas_V3.m_userdata.m_force[m_forceOffset][6];
            if ( WSObject.createObject( mainSlot.UnitNumber ).getRarity() > 7
                    && CharaObject.createObject( mainSlot.CharNumber ).getRarity() > 7 ) {
                add += Mathf.CeilToInt( m_unit.getDefence() * SFRWS_STATUS_UP );
            }
        }
        
        return (short)add;
    }

    public short getAddUnit_Response(BattleUnit unit = null)
    {
        // This follows the same pattern for response; the rarity bonus is based on the unit's
        // getAbs value.
        int add = 0;
        if (m_IsAceUnit) {
            add += m_part.getResponse(unit) + m_ability4.getResponse(unit);
        } else {
            add +=  m_ability1.getResponse(unit) +
                        m_ability2.getResponse(unit) +
                        m_ability3.getResponse(unit) +
                        m_ability4.getResponse(unit) +
                        m_part.getResponse(unit);
        }
        
        if (m_forceOffset > -1) {
            ForceInfo_V3 mainSlot = GlobalDatas_V3.m_userdata.m_force[m_forceOffset][6];
            if ( WSObject.createObject( mainSlot.UnitNumber ).getRarity() > 7
                    && CharaObject.createObject( mainSlot.CharNumber ).getRarity() > 7 ) {
                add += Mathf.CeilToInt( m_unit.getAbs() * SFRWS_STATUS_UP );
            }
        }

        return (short)add;
    }

    public short getAddUnit_Hit(BattleUnit unit = null)
    {
        // This follows the same pattern for hit; the rarity bonus is based on the unit's weapon
        // hit.
        int add = 0;
        if (m_IsAceUnit) {
            add += m_part.getHit(unit) + m_ability4.getHit(unit);
        } else {
            add +=  m_ability1.getHit(unit) +
                        m_ability2.getHit(unit) +
                        m_ability3.getHit(unit) +
                        m_ability4.getHit(unit) +
                        m_part.getHit(unit);
        }
        
        if (m_forceOffset > -1) {
            ForceInfo_V3 mainSlot = GlobalDatas_V3.m_userdata.m_force[m_forceOffset][6];
            if ( WSObject.createObject( mainSlot.UnitNumber ).getRarity() > 7
                    && CharaObject.createObject( mainSlot.CharNumber ).getRarity() > 7 ) {
                add += Mathf.CeilToInt( m_unit.getWeaponHit() * SFRWS_STATUS_UP );
            }
        }

        return (short)add;
    }

    public short getAddUnit_Speed(BattleUnit unit = null)
    {
        // Ace speed only includes the option and ability slot 4, with no skill terms and no rarity
        // bonus.
        if (m_IsAceUnit) {
            return (short)(m_part.getSpeed(unit) + m_ability4.getSpeed(unit));
        } else {
            int add =  m_ability1.getSpeed(unit) +
                        m_ability2.getSpeed(unit) +
                        m_ability3.getSpeed(unit) +
                        m_ability4.getSpeed(unit) +
                        m_part.getSpeed(unit);

            // All four character skills add their speed field. Skill 0 left by updateSubSkillCheck
            // contributes its own fields.
            if (main_sub_skill != null)
            {
                add += main_sub_skill.speed;
            }
            if (sub1_skill != null)
            {
                add += sub1_skill.speed;
            }
            if (sub2_skill != null)
            {
                add += sub2_skill.speed;
            }
            if (sub3_skill != null)
            {
                add += sub3_skill.speed;
            }


            return (short)add;
        }
    }

    public long getAddUnit_Hp()
    {
        // The parts' HP values multiply the unit's HP, and the product is truncated to a long.
        long add = 0;
        if (m_IsAceUnit) {
            // For ace objects, only the option's value multiplies the ace unit's HP.
            add = (long)(m_part.getHp() * m_unitAce.getHp());
        } else {
            // For example, a unit HP of 1000 with part values summing to 0.15 adds 150.
            add = (long)(m_unit.getHp() * (m_ability1.getHp() + m_ability2.getHp() + m_ability3.getHp() + m_part.getHp()));
        }

        if (m_forceOffset > -1) {
            ForceInfo_V3 mainSlot = GlobalDatas_V3.m_userdata.m_force[m_forceOffset][6];
            if ( WSObject.createObject( mainSlot.UnitNumber ).getRarity() > 7
                    && CharaObject.createObject( mainSlot.CharNumber ).getRarity() > 7 ) {
                add += Mathf.CeilToInt( m_unit.getHp() * SFRWS_STATUS_UP );
            }
        }
        
        return add;
    }

    public byte getAddShip_Deployment()
    {
        // The sum is cast to byte, so it is taken modulo 256. getDeployment then clamps the
        // combined total to 6.
        int add = m_ability1.getDeployment() +
                    m_ability2.getDeployment() +
                    m_ability3.getDeployment() +
                    m_part.getDeployment();

        return (byte)add;
    }

    public int getAddUnit_Critical()
    {
        // Critical comes only from the four character skills; parts add nothing.
        int add = 0;
        if (main_sub_skill != null)
        {
            add += main_sub_skill.critical;
        }
        if (sub1_skill != null)
        {
            add += sub1_skill.critical;
        }
        if (sub2_skill != null)
        {
            add += sub2_skill.critical;
        }
        if (sub3_skill != null)
        {
            add += sub3_skill.critical;
        }
        return add;
    }

    public float getAddUnit_RepirSpeed()
    {
        // The result is a multiplier starting at 1.0, with each skill adding its percent. For
        // example, repair values 20 and 10 give 1.3.
        float add = 1.0f;
        if (main_sub_skill != null)
        {
            // The repair field is read as a percentage, so it is scaled by 0.01.
            add += (float)main_sub_skill.repair * 0.01f;
        }
        if (sub1_skill != null)
        {
            add += (float)sub1_skill.repair * 0.01f;
        }
        if (sub2_skill != null)
        {
            add += (float)sub2_skill.repair * 0.01f;
        }
        if (sub3_skill != null)
        {
            add += (float)sub3_skill.repair * 0.01f;
        }
        return add;
    }

    public int getAddUnit_RepirNum()
    {
        // Repair counts are plain sums over the four skills, starting at 0.
        int add = 0;
        if (main_sub_skill != null)
        {
            add += main_sub_skill.repair_num;
        }
        if (sub1_skill != null)
        {
            add += sub1_skill.repair_num;
        }
        if (sub2_skill != null)
        {
            add += sub2_skill.repair_num;
        }
        if (sub3_skill != null)
        {
            add += sub3_skill.repair_num;
        }
        return add;
    }

    public short getAddChara_Wake()
    {
        // Ace wake uses the option, ability slot 4 and the three sub skills; the main skill is not
        // counted.
        int add = 0;
        // Ace wake has no rarity bonus.
        if (m_IsAceUnit) {
            add = m_part.getWake() + m_ability4.getWake();

            if (sub1_skill != null)
            {
                add += sub1_skill.chara_awake;
            }
            if (sub2_skill != null)
            {
                add += sub2_skill.chara_awake;
            }
            if (sub3_skill != null)
            {
                add += sub3_skill.chara_awake;
            }

        } else {
            add =  m_ability1.getWake() +
                        m_ability2.getWake() +
                        m_ability3.getWake() +
                        m_ability4.getWake() +
                        m_part.getWake();

            if (main_sub_skill != null)
            {
                add += main_sub_skill.chara_awake;
            }
            if (sub1_skill != null)
            {
                add += sub1_skill.chara_awake;
            }
            if (sub2_skill != null)
            {
                add += sub2_skill.chara_awake;
            }
            if (sub3_skill != null)
            {
                add += sub3_skill.chara_awake;
            }

            // Non-ace objects in a row get 10% of the character's arousal, rounded up, when slot 6
            // qualifies.
            if (m_forceOffset > -1) {
                ForceInfo_V3 mainSlot = GlobalDatas_V3.m_userdata.m_force[m_forceOffset][6];
                if ( WSObject.createObject( mainSlot.UnitNumber ).getRarity() > 7
                        && CharaObject.createObject( mainSlot.CharNumber ).getRarity() > 7 ) {
                    add+= Mathf.CeilToInt( m_chara.getArousal() * SFRWS_STATUS_UP );
                }
            }
        }

        return (short)add;
    }

    public short getAddCharaPower( short element = (0) )
    {
        // Ace objects with no ace character, or an empty one, return 0 before any type lookup.
        if (m_IsAceUnit) {
            if (m_charaAce == null)
            {
                return 0;
            }
            else
            {
                if (m_charaAce.getID() == 0)
                {
                    return 0;
                }
            }
            // Element 0 is replaced by the ace weapon type, read at index element - 1, which is -1
            // here.
            if (element == 0) {
                element = m_unitAce.getWeaponType(element - 1);
            }
            // If the ace type is not 1 to 3, control continues into the non-ace checks below.
            switch (element)
            {
                case( TYPE_SHORT ):
                    return getAddChara_ClosePower();
                case( TYPE_MIDDLE ):
                    return getAddChara_MiddlePower();
                case( TYPE_FAR ):
                    return getAddChara_LongPower();
            }
        }

        // Objects with an empty main character get no character power bonus.
        if (m_chara == null)
        {
            return 0;
        }
        else
        {
            if (m_chara.getID() == 0)
            {
                return 0;
            }
        }

        // Element 0 falls back to the unit's current weapon type.
        if (element == 0) {
            element = m_unit.getWeaponType();
        }
        switch (element)
        {
            case( TYPE_SHORT ):
                return getAddChara_ClosePower();
            case( TYPE_MIDDLE ):
                return getAddChara_MiddlePower();
            case( TYPE_FAR ):
                return getAddChara_LongPower();
        }

        return 0;
    }

    public short getAddChara_ClosePower()
    {
        // Each range helper sums the character bonuses from the option and abilities, the skills
        // and the slot-6 rarity bonus for that range.
        int add = 0;
        // Ace objects use the option and ability slot 4 plus the three sub skills, with no floor
        // check.
        if (m_IsAceUnit) {
            add = m_part.getCharaClosePower( this ) + m_ability4.getCharaClosePower( this );
            if (sub1_skill != null)
            {
                add += sub1_skill.chara_close_attack;
            }
            if (sub2_skill != null)
            {
                add += sub2_skill.chara_close_attack;
            }
            if (sub3_skill != null)
            {
                add += sub3_skill.chara_close_attack;
            }
            // In ace mode the 10% is taken from the ace character's short-range power.
            if (m_forceOffset > -1) {
                ForceInfo_V3 mainSlot = GlobalDatas_V3.m_userdata.m_force[m_forceOffset][6];
                if ( WSObject.createObject( mainSlot.UnitNumber ).getRarity() > 7
                        && CharaObject.createObject( mainSlot.CharNumber ).getRarity() > 7 ) {
                    add += Mathf.CeilToInt( m_charaAce.getShortPower() * SFRWS_STATUS_UP );
                }
            }

            return (short)add;
        } else {
            // Non-ace objects add all four ability slots and the option.
            add =  m_ability1.getCharaClosePower( this ) + 
                        m_ability2.getCharaClosePower( this ) +
                        m_ability3.getCharaClosePower( this ) +
                        m_ability4.getCharaClosePower( this ) +
                        m_part.getCharaClosePower( this );
            if (main_sub_skill != null)
            {
                add += main_sub_skill.chara_close_attack;
            }
            if (sub1_skill != null)
            {
                add += sub1_skill.chara_close_attack;
            }
            if (sub2_skill != null)
            {
                add += sub2_skill.chara_close_attack;
            }
            if (sub3_skill != null)
            {
                add += sub3_skill.chara_close_attack;
            }
            if (m_forceOffset > -1) {
                ForceInfo_V3 mainSlot = GlobalDatas_V3.m_userdata.m_force[m_forceOffset][6];
                if ( WSObject.createObject( mainSlot.UnitNumber ).getRarity() > 7
                        && CharaObject.createObject( mainSlot.CharNumber ).getRarity() > 7 ) {
                    add += Mathf.CeilToInt( m_chara.getPower_Close() * SFRWS_STATUS_UP );
                }
            }
            // The floor keeps base + bonus at 1 or more. For example, base 5 with add -8 gives add
            // -4, so the total is 1. An empty character gets add 0.
            if ( m_chara.getPower_Close() + add <= 0 )
            {
                add = (m_chara.getID() == 0) ? 0 : -(m_chara.getPower_Close() - 1);
            }

            return (short)add;
        }
    }

    public short getAddChara_MiddlePower()
    {
        // This matches the close-range version but uses the middle-range fields and the middle
        // power.
        int add = 0;
        if (m_IsAceUnit) {
            add = m_part.getCharaMiddlePower( this ) + m_ability4.getCharaMiddlePower( this );
            if (sub1_skill != null)
            {
                add += sub1_skill.chara_middle_attack;
            }
            if (sub2_skill != null)
            {
                add += sub2_skill.chara_middle_attack;
            }
            if (sub3_skill != null)
            {
                add += sub3_skill.chara_middle_attack;
            }

            if (m_forceOffset > -1) {
                ForceInfo_V3 mainSlot = GlobalDatas_V3.m_userdata.m_force[m_forceOffset][6];
                if ( WSObject.createObject( mainSlot.UnitNumber ).getRarity() > 7
                        && CharaObject.createObject( mainSlot.CharNumber ).getRarity() > 7 ) {
                    add += Mathf.CeilToInt( m_charaAce.getMiddlePower() * SFRWS_STATUS_UP );
                }
            }

            return (short)add;
        } else {
            add =  m_ability1.getCharaMiddlePower( this ) + 
                        m_ability2.getCharaMiddlePower( this ) +
                        m_ability3.getCharaMiddlePower( this ) +
                        m_ability4.getCharaMiddlePower( this ) +
                        m_part.getCharaMiddlePower( this );
            if (main_sub_skill != null)
            {
                add += main_sub_skill.chara_middle_attack;
            }
            if (sub1_skill != null)
            {
                add += sub1_skill.chara_middle_attack;
            }
            if (sub2_skill != null)
            {
                add += sub2_skill.chara_middle_attack;
            }
            if (sub3_skill != null)
            {
                add += sub3_skill.chara_middle_attack;
            }
            if (m_forceOffset > -1) {
                ForceInfo_V3 mainSlot = GlobalDatas_V3.m_userdata.m_force[m_forceOffset][6];
                if ( WSObject.createObject( mainSlot.UnitNumber ).getRarity() > 7
                        && CharaObject.createObject( mainSlot.CharNumber ).getRarity() > 7 ) {
                    add += Mathf.CeilToInt( m_chara.getPower_Middle() * SFRWS_STATUS_UP );
                }
            }
            // For example, a middle power of 3 with add -5 gives add -2, so the total is 1.
            if ( m_chara.getPower_Middle() + add <= 0 )
            {
                add = (m_chara.getID() == 0) ? 0 : -(m_chara.getPower_Middle() - 1);
            }

            return (short)add;
        }
    }

    public short getAddChara_LongPower()
    {
        // This matches the close-range version but uses the far-range fields and the far power.
        int add = 0;
        if (m_IsAceUnit) {
            add = m_part.getCharaLongPower( this ) + m_ability4.getCharaLongPower( this );
            if (sub1_skill != null)
            {
                add += sub1_skill.chara_far_attack;
            }
            if (sub2_skill != null)
            {
                add += sub2_skill.chara_far_attack;
            }
            if (sub3_skill != null)
            {
                add += sub3_skill.chara_far_attack;
            }
            if (m_forceOffset > -1) {
                ForceInfo_V3 mainSlot = GlobalDatas_V3.m_userdata.m_force[m_forceOffset][6];
                if ( WSObject.createObject( mainSlot.UnitNumber ).getRarity() > 7
                        && CharaObject.createObject( mainSlot.CharNumber ).getRarity() > 7 ) {
                    add += Mathf.CeilToInt( m_charaAce.getLongPower() * SFRWS_STATUS_UP );
                }
            }

            return (short)add;
        } else {
            add =  m_ability1.getCharaLongPower( this ) + 
                        m_ability2.getCharaLongPower( this ) + 
                        m_ability3.getCharaLongPower( this ) +
                        m_ability4.getCharaLongPower( this ) +
                        m_part.getCharaLongPower( this );
            if (main_sub_skill != null)
            {
                add += main_sub_skill.chara_far_attack;
            }
            if (sub1_skill != null)
            {
                add += sub1_skill.chara_far_attack;
            }
            if (sub2_skill != null)
            {
                add += sub2_skill.chara_far_attack;
            }
            if (sub3_skill != null)
            {
                add += sub3_skill.chara_far_attack;
            }
            if (m_forceOffset > -1) {
                ForceInfo_V3 mainSlot = GlobalDatas_V3.m_userdata.m_force[m_forceOffset][6];
                if ( WSObject.createObject( mainSlot.UnitNumber ).getRarity() > 7
                        && CharaObject.createObject( mainSlot.CharNumber ).getRarity() > 7 ) {
                    add += Mathf.CeilToInt( m_chara.getPower_Far() * SFRWS_STATUS_UP );
                }
            }
            // For example, a far power of 4 with add -10 gives add -3, so the total is 1.
            if ( m_chara.getPower_Far() + add <= 0 )
            {
                add = (m_chara.getID() == 0) ? 0 : -(m_chara.getPower_Far() - 1);
            }

            return (short)add;
        }
    }

    public short getAddChara_Response()
    {
        // Response bonuses follow the same layout as the range powers, but also return 0 early for
        // an empty ace character.
        int add = 0;
        if (m_IsAceUnit) {
            if (m_charaAce == null)
            {
                return 0;
            }
            else
            {
                if (m_charaAce.getID() == 0)
                {
                    return 0;
                }
            }
            
            // Ace response uses the option, ability slot 4 and the sub skills, with no floor
            // check.
            add = m_part.getCharaResponse( this ) + m_ability4.getCharaResponse( this );
            if (sub1_skill != null)
            {
                add += sub1_skill.chara_abs;
            }
            if (sub2_skill != null)
            {
                add += sub2_skill.chara_abs;
            }
            if (sub3_skill != null)
            {
                add += sub3_skill.chara_abs;
            }

            if (m_forceOffset > -1) {
                ForceInfo_V3 mainSlot = GlobalDatas_V3.m_userdata.m_force[m_forceOffset][6];
                if ( WSObject.createObject( mainSlot.UnitNumber ).getRarity() > 7
                        && CharaObject.createObject( mainSlot.CharNumber ).getRarity() > 7 ) {
                    add += Mathf.CeilToInt( m_charaAce.getAbs() * SFRWS_STATUS_UP );
                }
            }
        } else {
            if (m_chara == null)
            {
                return 0;
            }
            else
            {
                if (m_chara.getID() == 0)
                {
                    return 0;
                }
            }

            // Non-ace response sums the ability slots, the option, all four skills and the rarity
            // bonus.
            add =   m_ability1.getCharaResponse( this ) +
                    m_ability2.getCharaResponse( this )  +
                    m_ability3.getCharaResponse( this )  +
                    m_ability4.getCharaResponse( this )  +
                    m_part.getCharaResponse( this );
            if (main_sub_skill != null)
            {
                add += main_sub_skill.chara_abs;
            }
            if (sub1_skill != null)
            {
                add += sub1_skill.chara_abs;
            }
            if (sub2_skill != null)
            {
                add += sub2_skill.chara_abs;
            }
            if (sub3_skill != null)
            {
                add += sub3_skill.chara_abs;
            }
            if (m_forceOffset > -1) {
                ForceInfo_V3 mainSlot = GlobalDatas_V3.m_userdata.m_force[m_forceOffset][6];
                if ( WSObject.createObject( mainSlot.UnitNumber ).getRarity() > 7
                        && CharaObject.createObject( mainSlot.CharNumber ).getRarity() > 7 ) {
                    add += Mathf.CeilToInt( m_chara.getResponse() * SFRWS_STATUS_UP );
                }
            }
            // The floor is based on the character's getAbs value. For example, an abs of 6 with
            // add -9 gives add -5, so the total is 1.
            if ( m_chara.getAbs() + add <= 0 )
            {
                add = (m_chara.getID() == 0) ? 0 : -(m_chara.getAbs() - 1);
            }
        }

        return (short)add;
    }

    public short getAddChara_Defence()
    {
        // Character defence comes only from the skills and the rarity bonus; the option and
        // ability slots add nothing.
        int add = 0;
        if (m_IsAceUnit) {
            if (m_charaAce == null)
            {
                return 0;
            }
            else
            {
                if (m_charaAce.getID() == 0)
                {
                    return 0;
                }
            }

            // Ace defence leaves out the main skill and has no floor.
            if (sub1_skill != null)
            {
                add += sub1_skill.chara_def;
            }
            if (sub2_skill != null)
            {
                add += sub2_skill.chara_def;
            }
            if (sub3_skill != null)
            {
                add += sub3_skill.chara_def;
            }
            if (m_forceOffset > -1) {
                ForceInfo_V3 mainSlot = GlobalDatas_V3.m_userdata.m_force[m_forceOffset][6];
                if ( WSObject.createObject( mainSlot.UnitNumber ).getRarity() > 7
                        && CharaObject.createObject( mainSlot.CharNumber ).getRarity() > 7 ) {
                    add += Mathf.CeilToInt( m_charaAce.getDefence() * SFRWS_STATUS_UP );
                }
            }
        } else {
            if (m_chara == null)
            {
                return 0;
            }
            else
            {
                if (m_chara.getID() == 0)
                {
                    return 0;
                }
            }
            // Non-ace defence includes the main skill and is floored at the end.
            if (main_sub_skill != null)
            {
                add += main_sub_skill.chara_def;
            }
            if (sub1_skill != null)
            {
                add += sub1_skill.chara_def;
            }
            if (sub2_skill != null)
            {
                add += sub2_skill.chara_def;
            }
            if (sub3_skill != null)
            {
                add += sub3_skill.chara_def;
            }
            if (m_forceOffset > -1) {
                ForceInfo_V3 mainSlot = GlobalDatas_V3.m_userdata.m_force[m_forceOffset][6];
                if ( WSObject.createObject( mainSlot.UnitNumber ).getRarity() > 7
                        && CharaObject.createObject( mainSlot.CharNumber ).getRarity() > 7 ) {
                    add += Mathf.CeilToInt( m_chara.getDefence() * SFRWS_STATUS_UP );
                }
            }
            // For example, a defence of 4 with add -6 gives add -3, so the total is 1.
            if ( m_chara.getDefence() + add <= 0 )
            {
                add = (m_chara.getID() == 0) ? 0 : -(m_chara.getDefence() - 1);
            }
        }

        return (short)add;
    }

    public short getAddBattleHitParam(short type)
    {
        // Ace objects only use the option and ability slot 4 for the range hit bonus.
        if (m_IsAceUnit) {
            switch (type)
            {
                case( TYPE_SHORT ):
                    return (short)(m_part.getAddCloseHit() + m_ability4.getAddCloseHit());
                case( TYPE_MIDDLE ):
                    return (short)(m_part.getAddMiddleHit() + m_ability4.getAddMiddleHit());
                case( TYPE_FAR ):
                    return (short)(m_part.getAddLongHit() + m_ability4.getAddLongHit());
                default:
                    return 0;
            }
        }

        // Non-ace objects add all four ability slots and the option for the requested range; other
        // types return 0.
        int add = 0;
        switch (type)
        {
            case( TYPE_SHORT ):
                add = m_ability1.getAddCloseHit() +
                        m_ability2.getAddCloseHit() +
                        m_ability3.getAddCloseHit() +
                        m_ability4.getAddCloseHit() +
                        m_part.getAddCloseHit();
                break;
            case( TYPE_MIDDLE ):
                add = m_ability1.getAddMiddleHit() +
                        m_ability2.getAddMiddleHit() +
                        m_ability3.getAddMiddleHit() +
                        m_ability4.getAddMiddleHit() +
                        m_part.getAddMiddleHit();
                break;
            case( TYPE_FAR ):
                add =  m_ability1.getAddLongHit() +
                        m_ability2.getAddLongHit() +
                        m_ability3.getAddLongHit() +
                        m_ability4.getAddLongHit() +
                        m_part.getAddLongHit();
                break;
            default:
                return 0;
        }

        return (short)add;
    }

    public short addShipCost()
    {
        // Ship cost add-ons come from ability slots 1 to 3 and the option. getShipCost adds them
        // to the hull's own cost.
        return (short)(m_ability1.getShipCost() + 
                        m_ability2.getShipCost() + 
                        m_ability3.getShipCost() +
                        m_part.getShipCost());
    }

    ///////////////////////////////////////////////// サーバーデータ取得処理 ////////////////////////////////////////////////

    //MSサーバーデータ
    public PrilaLio.GameConnectProt.unit_save_data getSeverMsSaveData()
    {
        // There is no unit save data when the object is a ship or was not built from a unit save
        // record.
        if (m_unitSave == null || m_isShip)
        {
            return null;
        }

        return m_unitSave.getServerData();
    }

    //WSサーバーデータ
    public PrilaLio.GameConnectProt.battle_ship_save_data getSeverWsSaveData()
    {
        // Only ship objects built from a ship save record return data.
        if (m_shipSave == null || !m_isShip) 
        {
            return null;
        }
        
        return m_shipSave.getServerData();
    }

    //キャラサーバーデータ
    public PrilaLio.GameConnectProt.character_save_data getSeverCharaSaveData()
    {
        // A null return means the main character was not loaded from a save record.
        if (m_charaSave == null)
        {
            return null;
        }

        return m_charaSave.getServerData();
    }

    //サブキャラ1サーバーデータ
    public PrilaLio.GameConnectProt.character_save_data getSeverSubChara1SaveData()
    {
        if (m_sub_charaSave1 == null)
        {
            return null;
        }

        return m_sub_charaSave1.getServerData();
    }

    //サブキャラ2サーバーデータ
    public PrilaLio.GameConnectProt.character_save_data getSeverSubChara2SaveData()
    {
        if (m_sub_charaSave2 == null)
        {
            return null;
        }

        return m_sub_charaSave2.getServerData();
    }

    //サブキャラ3サーバーデータ
    public PrilaLio.GameConnectProt.character_save_data getSeverSubChara3SaveData()
    {
        if (m_sub_charaSave3 == null)
        {
            return null;
        }

        return m_sub_charaSave3.getServerData();
    }

    //オプションサーバーデータ
    public PrilaLio.GameConnectProt.option_part_save_data getSeverOpSaveData()
    {
        // Objects built from master ids have no option record and return null.
        if (m_opSave == null)
        {
            return null;
        }

        // Before serializing, the method sets lasting to 0 on the shared save record itself, so
        // later readers of that record see 0 too.
        m_opSave.lasting = 0;
        return m_opSave.getServerData();
    }
}
