using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 編成パラメータ: one seat of a force, a unit or ship (m_unit) with its pilot (m_chara), the sub
/// pilots (m_chara_sub1..3), the option part (m_part) and the unit's abilities (m_ability1..4).
/// A force (UserData.m_force[offset]) has 16 slots: 0-5 units, 6 the ship, 7-12 the sub pilots of
/// units 0-5 and 13-15 the three sub pilots of the ship.
/// </summary>
public class MachineParameter
{
    public const int SHIP_INDEX = 6;
    public const int SUB_INDEX = 7;
    public const int SHIP_SUB_INDEX = 13;

    public UnitObject m_unit;
    /// <summary>The unit before a transformation in battle.</summary>
    public UnitObject m_baseUnit;
    public CharaObject m_chara;
    public CharaObject m_chara_sub1;
    public CharaObject m_chara_sub2;
    public CharaObject m_chara_sub3;
    public OpObject m_part;
    /// <summary>The unit's abilities 1 to 3 as parts; they follow m_unit.</summary>
    public OpObject m_ability1 { get { return getAbility(0); } }
    public OpObject m_ability2 { get { return getAbility(1); } }
    public OpObject m_ability3 { get { return getAbility(2); } }
    /// <summary>A part given in battle; none at first.</summary>
    public OpObject m_ability4 = OpObject.createObjectNoSave(0);
    public bool m_isShip;

    public CharacterSubSkill main_sub_skill;
    public CharacterSubSkill sub1_skill;
    public CharacterSubSkill sub2_skill;
    public CharacterSubSkill sub3_skill;

    /// <summary>The force and its slot the seat was built from; -1 when it is no force's.</summary>
    protected int m_forceOffset = -1;
    protected int m_forceIndex = -1;
    private UserData m_user;
    private UnitObject m_abilityUnit;
    private OpObject[] m_abilities;

    public MachineParameter()
    {
    }

    //------------------------------------------------------------------
    // 生成
    //------------------------------------------------------------------
    /// <summary>The seat of slot index of the user's force offset.</summary>
    public static MachineParameter createObject(int index, int offset)
    {
        return createObject(GlobalDatas.m_userdata, index, offset);
    }

    /// <summary>The seat of slot index of the saved force list (GlobalDatas.m_listdata) offset.</summary>
    public static MachineParameter createObject2(int index, int offset)
    {
        return createObject(GlobalDatas.m_listdata, index, offset);
    }

    private static MachineParameter createObject(UserData user, int index, int offset)
    {
        ForceInfo[] force = user.m_force[offset];
        MachineParameter obj;
        if (index == SHIP_INDEX)
        {
            obj = createObject(user, force[index].UnitNumber, true, force[index].CharNumber,
                force[SHIP_SUB_INDEX].CharNumber, force[SHIP_SUB_INDEX + 1].CharNumber, force[SHIP_SUB_INDEX + 2].CharNumber, force[index].OpNumber);
        }
        else if (index < SHIP_INDEX)
        {
            obj = createObject(user, force[index].UnitNumber, false, force[index].CharNumber,
                force[SUB_INDEX + index].CharNumber, "0", "0", force[index].OpNumber);
        }
        else
        {
            // A sub seat holds only its character, as the sub pilot.
            obj = createObject(user, "0", false, "0", force[index].CharNumber, "0", "0", "0");
        }
        obj.m_forceOffset = offset;
        obj.m_forceIndex = index;
        obj.updateSkills();
        return obj;
    }

    private static MachineParameter createObject(UserData user, string unit_item_id, bool isShip, string chara_item_id,
        string sub1_item_id, string sub2_item_id, string sub3_item_id, string op_item_id)
    {
        MachineParameter obj = new MachineParameter();
        obj.m_user = user;
        obj.m_isShip = isShip;
        obj.m_unit = isShip ? (MSObject)new WSObject(user.searchItemIDShipSaveData(unit_item_id)) : new MSObject(user.searchItemIDUnitSaveData(unit_item_id));
        obj.m_chara = new CharaObject(user.searchItemIDCharaSaveData(chara_item_id));
        obj.m_chara_sub1 = new CharaObject(user.searchItemIDCharaSaveData(sub1_item_id));
        obj.m_chara_sub2 = new CharaObject(user.searchItemIDCharaSaveData(sub2_item_id));
        obj.m_chara_sub3 = new CharaObject(user.searchItemIDCharaSaveData(sub3_item_id));
        obj.m_part = new OpObject(user.searchItemIDOpSaveData(op_item_id));
        return obj;
    }

    /// <summary>
    /// A seat of master ids that belongs to no one (enemies, friends, opponents). A negative id
    /// leaves that place empty.
    /// </summary>
    public static MachineParameter createObjectNormal(long unit_id, short unit_level, bool isShip, long chara_id, short chara_level,
        long sub_chara1, long sub_chara2, long sub_chara3, int op_id,
        GameParameter.UNIT_TYPE type = GameParameter.UNIT_TYPE.NORMAL_UNIT, byte unit_level_cap = 0, byte chara_level_cap = 0)
    {
        MachineParameter obj = new MachineParameter();
        obj.m_isShip = isShip;
        if (isShip)
        {
            obj.m_unit = WSObject.createObjectNoSave(Math.Max(0, unit_id), unit_level, 0, type, unit_level_cap);
        }
        else
        {
            obj.m_unit = MSObject.createObjectNoSave(Math.Max(0, unit_id), unit_level, 0, type, unit_level_cap);
        }
        obj.m_chara = CharaObject.createObjectNoSave(Math.Max(0, chara_id), chara_level, chara_level_cap);
        obj.m_chara_sub1 = CharaObject.createObjectNoSave(Math.Max(0, sub_chara1), 1, chara_level_cap);
        obj.m_chara_sub2 = CharaObject.createObjectNoSave(Math.Max(0, sub_chara2), 1, chara_level_cap);
        obj.m_chara_sub3 = CharaObject.createObjectNoSave(Math.Max(0, sub_chara3), 1, chara_level_cap);
        obj.m_part = OpObject.createObjectNoSave(op_id, 10);
        obj.updateSkills();
        return obj;
    }

    /// <summary>A seat of the unit alone.</summary>
    public static MachineParameter createObjectNormal(MSObject unit)
    {
        MachineParameter obj = new MachineParameter();
        obj.m_isShip = unit.isShip();
        obj.m_unit = unit;
        obj.m_chara = CharaObject.createObjectNoSave(0, 0, 0);
        obj.m_chara_sub1 = CharaObject.createObjectNoSave(0, 0, 0);
        obj.m_chara_sub2 = CharaObject.createObjectNoSave(0, 0, 0);
        obj.m_chara_sub3 = CharaObject.createObjectNoSave(0, 0, 0);
        obj.m_part = OpObject.createObject("0");
        obj.updateSkills();
        return obj;
    }

    private OpObject getAbility(int index)
    {
        if (m_abilities == null || m_abilityUnit != m_unit)
        {
            m_abilityUnit = m_unit;
            m_abilities = new OpObject[3];
            for (int i = 0; i < m_abilities.Length; i++)
            {
                m_abilities[i] = OpObject.createObjectNoSave(m_unit.getAbility(i));
            }
        }
        return m_abilities[index];
    }

    private void updateSkills()
    {
        CharacterSubSkill main = CharacterSubSkill.searchSkill(m_chara.getSubAbility());
        main_sub_skill = isSubSkill() ? CharacterSubSkill.getStaticUpdateSUbSkill(main, m_forceOffset) : main;
        sub1_skill = CharacterSubSkill.getStaticUpdateSUbSkill(CharacterSubSkill.searchSkill(m_chara_sub1.getSubAbility()), m_forceOffset);
        sub2_skill = CharacterSubSkill.getStaticUpdateSUbSkill(CharacterSubSkill.searchSkill(m_chara_sub2.getSubAbility()), m_forceOffset);
        sub3_skill = CharacterSubSkill.getStaticUpdateSUbSkill(CharacterSubSkill.searchSkill(m_chara_sub3.getSubAbility()), m_forceOffset);
        updateSubSkillCheck();
    }

    /// <summary>A copy of the seat whose objects are shared (a battle unit's own seat).</summary>
    public MachineParameter shallowCopy()
    {
        return (MachineParameter)MemberwiseClone();
    }

    /// <summary>Keeps the unit as it is before any transformation.</summary>
    public void initBaseUnit()
    {
        m_baseUnit = m_unit;
    }

    //------------------------------------------------------------------
    // 状態
    //------------------------------------------------------------------
    public bool isShip()
    {
        return m_isShip;
    }

    public bool isUnit()
    {
        return m_unit.getID() != 0;
    }

    public bool isChara()
    {
        return m_chara.getID() != 0;
    }

    public bool isOp()
    {
        return m_part.getID() != 0;
    }

    /// <summary>Whether the pilot's special skill works (a pilot with a skill).</summary>
    public bool isSkill()
    {
        return m_chara.getID() != 0 && m_chara.getAbility() != 0;
    }

    public int getForceOffset()
    {
        return m_forceOffset;
    }

    /// <summary>Whether the pilot stands in any force of the user.</summary>
    public bool isForceChara()
    {
        CharData save = m_chara.getSaveData();
        return save != null && GlobalDatas.m_userdata.forceCheck(save.item_id, -1);
    }

    /// <summary>The unit's weapon reaches only short range.</summary>
    public bool IsShortRangeUnit()
    {
        return m_unit.getWeaponType() == 1;
    }

    /// <summary>相性 of the unit, or of the option part when it changes it.</summary>
    public byte getRightness()
    {
        return BattleMath.getRightnessUnitAndOp(m_unit, m_part);
    }

    public bool IsRightnessSpaceSpecial()
    {
        return BattleMath.isRightness(getRightness(), 1) == 2;
    }

    public bool IsRightnessGroundSpecial()
    {
        return BattleMath.isRightness(getRightness(), 2) == 2;
    }

    public bool IsRightnessWaterSpecial()
    {
        return BattleMath.isRightness(getRightness(), 3) == 2;
    }

    //------------------------------------------------------------------
    // 能力
    //------------------------------------------------------------------
    private OpObject[] getOps()
    {
        return new OpObject[] { m_ability1, m_ability2, m_ability3, m_ability4, m_part };
    }

    /// <summary>The cost of the seat: pilot, part and first sub pilot; the unit for a unit, the other two sub pilots for a ship.</summary>
    public short getCost()
    {
        int cost = m_chara.getCost() + m_part.getCost() + m_chara_sub1.getSubCost();
        if (m_isShip)
        {
            cost += m_chara_sub2.getSubCost() + m_chara_sub3.getSubCost();
        }
        else
        {
            cost += m_unit.getCost();
        }
        return (short)cost;
    }

    public short getCost(short[] downSubList)
    {
        int cost = getCost();
        if (downSubList != null)
        {
            foreach (short down in downSubList)
            {
                cost -= down;
            }
        }
        return (short)Math.Max(0, cost);
    }

    /// <summary>The cost each sub pilot's skill takes off the seat (none).</summary>
    public short[] getDownCostSubChara()
    {
        return new short[3];
    }

    public short addShipCost()
    {
        int add = 0;
        foreach (OpObject op in getOps())
        {
            add += op.getShipCost();
        }
        return (short)add;
    }

    /// <summary>The force cost a ship carries; 0 for a unit.</summary>
    public short getShipCost()
    {
        return m_isShip ? (short)(m_unit.getShipCost() + addShipCost()) : (short)0;
    }

    /// <summary>The units a ship deploys, 0 to 6; 0 for a unit.</summary>
    public byte getDeployment()
    {
        if (!m_isShip)
        {
            return 0;
        }
        return (byte)Mathf.Clamp(m_unit.getShipDeployment() + getAddShip_Deployment(), 0, 6);
    }

    public int getLeaderNum()
    {
        return m_isShip ? m_unit.getLeaderNum() : 0;
    }

    /// <summary>Sub seats: 0 or 1 for a unit (from its parts), up to 3 for a ship.</summary>
    public byte getSubSheetNum()
    {
        int num = m_part.getSubSheet() + m_ability1.getSubSheet() + m_ability2.getSubSheet() + m_ability3.getSubSheet();
        if (!m_isShip)
        {
            return (byte)Mathf.Clamp(num, 0, 1);
        }
        return (byte)Mathf.Clamp(m_unit.getSubNum() + num, 0, 3);
    }

    public short getBattleType()
    {
        return m_unit.getWeaponType();
    }

    /// <summary>Power of the unit's weapon with its pilot; in battle the skills count too.</summary>
    public short getPower(BattleUnit unit = null)
    {
        return getPower(unit, 0, m_unit.getWeaponType());
    }

    public short getPower(BattleUnit unit, byte element, short type)
    {
        int power = m_unit.getWeaponPower() + m_chara.getPower(type) + getAddCharaPower(type) + getAddUnit_Power(unit, element);
        if (unit != null)
        {
            if (unit.m_army == BattleDefine.ARMY_01)
            {
                power += unit.m_manager.m_addPower_item;
            }
            power += BattleScene.getSkillPower(unit, element, type);
        }
        return (short)Math.Max(1, power);
    }

    public short getDefence(BattleUnit unit = null)
    {
        int defence = m_unit.getDefence() + m_chara.getDefence() + getAddChara_Defence() + getAddUnit_Defense(unit);
        if (unit != null)
        {
            if (unit.m_army == BattleDefine.ARMY_01)
            {
                defence += unit.m_manager.m_addDefencei_tem;
            }
            defence += BattleScene.getSkillDefense(unit);
        }
        return (short)Math.Max(1, defence);
    }

    public short getHit(BattleUnit unit = null)
    {
        return (short)Math.Max(1, m_unit.getWeaponHit() + getAddUnit_Hit(unit));
    }

    public short getAbs(BattleUnit unit = null)
    {
        int abs = m_unit.getAbs() + m_chara.getAbs() + getAddUnit_Response(unit) + getAddChara_Response();
        if (unit != null)
        {
            if (unit.m_army == BattleDefine.ARMY_01)
            {
                abs += unit.m_manager.m_addAbs_item;
            }
            abs += BattleScene.getSkillResponse(unit);
        }
        return (short)Math.Max(1, abs);
    }

    /// <summary>Move speed: the speed category with the parts' bonus, at least 1, times 0.125.</summary>
    public float getSpeed(BattleUnit unit = null)
    {
        return 0.125f * Math.Max(1, m_unit.getSpeedCategory() + getAddUnit_Speed(unit));
    }

    /// <summary>Awakening of the pilot with the parts' bonus, 0 to 200.</summary>
    public short getWake(BattleUnit unit = null)
    {
        int wake = m_chara.getArousal() + getAddChara_Wake();
        if (unit != null)
        {
            wake += BattleScene.getSkillWake(unit);
        }
        return (short)Mathf.Clamp(wake, 0, 200);
    }

    public long getHP()
    {
        return m_unit.getHp() + getAddUnit_Hp();
    }

    //------------------------------------------------------------------
    // オプションパーツ・アビリティの加算値
    //------------------------------------------------------------------
    public short getAddUnit_Power(BattleUnit unit = null, byte elem = 0)
    {
        int add = 0;
        foreach (OpObject op in getOps())
        {
            add += op.getPower(m_unit, unit, elem);
        }
        return (short)add;
    }

    public short getAddUnit_Defense(BattleUnit unit = null)
    {
        int add = 0;
        foreach (OpObject op in getOps())
        {
            add += op.getDefense(unit);
        }
        return (short)add;
    }

    public short getAddUnit_Response(BattleUnit unit = null)
    {
        int add = 0;
        foreach (OpObject op in getOps())
        {
            add += op.getResponse(unit);
        }
        return (short)add;
    }

    public short getAddUnit_Hit(BattleUnit unit = null)
    {
        int add = 0;
        foreach (OpObject op in getOps())
        {
            add += op.getHit(unit);
        }
        return (short)add;
    }

    public short getAddUnit_Speed(BattleUnit unit = null)
    {
        int add = 0;
        foreach (OpObject op in getOps())
        {
            add += op.getSpeed(unit);
        }
        return (short)add;
    }

    /// <summary>HP the parts add: each part's rate of the unit's HP.</summary>
    public long getAddUnit_Hp()
    {
        float rate = 0f;
        foreach (OpObject op in getOps())
        {
            rate += op.getHp();
        }
        return (long)(m_unit.getHp() * rate);
    }

    public byte getAddShip_Deployment()
    {
        int add = 0;
        foreach (OpObject op in getOps())
        {
            add += op.getDeployment();
        }
        return (byte)add;
    }

    /// <summary>The repair rate the parts give.</summary>
    public float getAddUnit_RepirSpeed()
    {
        float add = 0f;
        foreach (OpObject op in getOps())
        {
            add += op.getHitRepair();
        }
        return add;
    }

    /// <summary>The repairs the parts allow.</summary>
    public int getAddUnit_RepirNum()
    {
        int add = 0;
        foreach (OpObject op in getOps())
        {
            if (op.getHitRepair() > 0f)
            {
                add += op.getUseNum();
            }
        }
        return add;
    }

    public short getAddChara_Wake()
    {
        int add = 0;
        foreach (OpObject op in getOps())
        {
            add += op.getWake();
        }
        return (short)add;
    }

    private short getAddCharaPower(short type)
    {
        if (type >= 4)
        {
            type -= 3;
        }
        switch (type)
        {
            case 1: return getAddChara_ClosePower();
            case 2: return getAddChara_MiddlePower();
            case 3: return getAddChara_LongPower();
        }
        return 0;
    }

    public short getAddChara_ClosePower()
    {
        int add = 0;
        foreach (OpObject op in getOps())
        {
            add += op.getCharaClosePower(this);
        }
        return (short)add;
    }

    public short getAddChara_MiddlePower()
    {
        int add = 0;
        foreach (OpObject op in getOps())
        {
            add += op.getCharaMiddlePower(this);
        }
        return (short)add;
    }

    public short getAddChara_LongPower()
    {
        int add = 0;
        foreach (OpObject op in getOps())
        {
            add += op.getCharaLongPower(this);
        }
        return (short)add;
    }

    public short getAddChara_Response()
    {
        int add = 0;
        foreach (OpObject op in getOps())
        {
            add += op.getCharaResponse(this);
        }
        return (short)add;
    }

    /// <summary>The sub pilots lend a tenth of their defence.</summary>
    public short getAddChara_Defence()
    {
        return (short)((m_chara_sub1.getDefence() + m_chara_sub2.getDefence() + m_chara_sub3.getDefence()) / 10);
    }

    //------------------------------------------------------------------
    // 自動技能
    //------------------------------------------------------------------
    /// <summary>In a main slot the pilot's sub skill works only when it is an active one.</summary>
    public bool isSubSkill()
    {
        if (m_forceIndex >= 0 && m_forceIndex <= SHIP_INDEX)
        {
            if (main_sub_skill == null || main_sub_skill.type != CharacterSubSkill.SUBSKILL_TYPE_ACTIVE)
            {
                return false;
            }
        }
        return true;
    }

    public CharacterSubSkill getMainCharaSubSkill()
    {
        return main_sub_skill;
    }

    /// <summary>Whether the pilot's sub skill ranked up from its own.</summary>
    public bool isLevelUpSubSkill()
    {
        return main_sub_skill != null && main_sub_skill.id != m_chara.getSubAbility();
    }

    /// <summary>Drops the skills the seat cannot use: a main skill that is not active, a group skill on a ship, a ship skill on a unit.</summary>
    public void updateSubSkillCheck()
    {
        if (main_sub_skill != null && main_sub_skill.type != CharacterSubSkill.SUBSKILL_TYPE_ACTIVE)
        {
            main_sub_skill = CharacterSubSkill.searchSkill(0);
        }
        sub1_skill = checkSubSkill(sub1_skill);
        sub2_skill = checkSubSkill(sub2_skill);
        sub3_skill = checkSubSkill(sub3_skill);
    }

    private CharacterSubSkill checkSubSkill(CharacterSubSkill skill)
    {
        if (skill == null)
        {
            return null;
        }
        if ((skill.type == CharacterSubSkill.SUBSKILL_TYPE_GROUP && m_isShip) || (skill.type == CharacterSubSkill.SUBSKILL_TYPE_NON_GROUP && !m_isShip))
        {
            return CharacterSubSkill.searchSkill(0);
        }
        return skill;
    }

    /// <summary>
    /// Ranks the sub skills up by the support of the other seats of the force: each pilot of
    /// another seat whose sub skill supports one of this seat's adds its ranks.
    /// </summary>
    public void updateSubSkill(MachineParameter[] force)
    {
        sub1_skill = supportSkill(CharacterSubSkill.searchSkill(m_chara_sub1.getSubAbility()), force);
        sub2_skill = supportSkill(CharacterSubSkill.searchSkill(m_chara_sub2.getSubAbility()), force);
        sub3_skill = supportSkill(CharacterSubSkill.searchSkill(m_chara_sub3.getSubAbility()), force);
        updateSubSkillCheck();
    }

    private CharacterSubSkill supportSkill(CharacterSubSkill skill, MachineParameter[] force)
    {
        int n = 0;
        foreach (MachineParameter seat in force)
        {
            if (seat == null || seat == this)
            {
                continue;
            }
            foreach (CharaObject chara in new CharaObject[] { seat.m_chara, seat.m_chara_sub1, seat.m_chara_sub2, seat.m_chara_sub3 })
            {
                CharacterSubSkill s = CharacterSubSkill.searchSkill(chara.getSubAbility());
                if (s.support_ids != null && s.support_ids.ContainsKey(skill.id))
                {
                    n += s.support_ids[skill.id];
                }
            }
        }
        CharacterSubSkill next = skill;
        for (int i = 0; i < n; i++)
        {
            next = next.nextSkill();
        }
        return next;
    }

    //------------------------------------------------------------------
    // 戦闘後
    //------------------------------------------------------------------
    /// <summary>Experience after a battle: the parts' rates add to it, the items multiply it.</summary>
    public void update(int exp, int[] item_id_array)
    {
        float unitRate = 1.0f;
        float charaRate = 1.0f;
        foreach (int id in item_id_array)
        {
            switch (id)
            {
                case ItemClass.ITEM80000601_ID: unitRate = 1.5f; break;
                case ItemClass.ITEM80000602_ID: unitRate = 2.0f; break;
                case ItemClass.ITEM80000603_ID: unitRate = 3.0f; break;
                case ItemClass.ITEM80000701_ID: charaRate = 1.5f; break;
                case ItemClass.ITEM80000702_ID: charaRate = 2.0f; break;
                case ItemClass.ITEM80000703_ID: charaRate = 3.0f; break;
            }
        }
        float unitAdd = 0f;
        float charaAdd = 0f;
        foreach (OpObject op in getOps())
        {
            unitAdd += op.getUnitExp();
            charaAdd += op.getCharaExp();
        }
        if (m_unit.getID() != 0)
        {
            m_unit.setNowExp((int)((exp + (int)(unitAdd * exp)) * unitRate));
        }
        if (m_chara.getSaveData() != null)
        {
            m_chara.setNowExp((int)((exp + (int)(charaAdd * exp)) * charaRate));
        }
    }

    public void subLasting()
    {
        if (m_unit.getLasting() > 0)
        {
            m_unit.setLasting((byte)(m_unit.getLasting() - 1));
        }
    }

    /// <summary>Takes the lost option part off the force slot.</summary>
    public void unSetOptionPart()
    {
        if (m_forceIndex != -1 && m_forceOffset != -1 && m_user != null)
        {
            m_user.m_force[m_forceOffset][m_forceIndex].OpNumber = "0";
        }
    }

    public PrilaLio.GameConnectProt.unit_save_data getSeverMsSaveData()
    {
        UnitData save = ((MSObject)m_unit).getSaveData();
        return save != null ? save.getServerData() : null;
    }

    public PrilaLio.GameConnectProt.battle_ship_save_data getSeverWsSaveData()
    {
        WSObject ship = m_unit as WSObject;
        ShipData save = ship != null ? ship.getSaveData() : null;
        return save != null ? save.getServerData() : null;
    }

    public PrilaLio.GameConnectProt.character_save_data getSeverCharaSaveData()
    {
        CharData save = m_chara.getSaveData();
        return save != null ? save.getServerData() : null;
    }

    public PrilaLio.GameConnectProt.option_part_save_data getSeverOpSaveData()
    {
        OpData save = m_part.getSaveData();
        return save != null ? save.getServerData() : null;
    }
}
