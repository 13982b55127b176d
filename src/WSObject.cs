/*
 * Ship variant of MSObject. Its fixed stats come from a DataBaseWarShip.WarShipInfo that setID
 * looks up by id. Its progress (level, exp, level cap, durability, lock and flags) comes from a
 * linked ShipData save when there is one, and otherwise from the inherited fields. noLink copies
 * the save's values into those fields and drops the link, and after that the setters write only to
 * the fields. Combat stats pass through grow, and a positive m_overwrite value replaces them.
 */
using System;
using UnityEngine;

/// <summary>
/// A ship (WS): the master entry (DataBaseWarShip) with the user's save data (ShipData) when it
/// has one. It stands in a force where a unit does, so it is an MSObject.
/// </summary>
public class WSObject : MSObject
{
    /// <summary>
    /// The new modifier hides the base class's m_save, so the two fields are separate, and
    /// getSaveObject and getSaveData hand out this one.
    /// </summary>
    protected new ShipData m_save;
    /// <summary>
    /// Starts as the dummy entry, so the getters have an entry to read before setID runs.
    /// </summary>
    protected new DataBaseWarShip.WarShipInfo m_info = DataBaseWarShip.GetDummy();

    public WSObject()
    {
    }

    public WSObject(ShipData save)
    {
        // A null save gives id 0 and no link, so the getters fall back to the inherited fields.
        if (save == null)
        {
            setID(0);
            return;
        }
        setID(save.id);
        m_save = save;
    }

    public new static WSObject createObject(string item_id)
    {
        // If the lookup gives null, the constructor above makes an id-0 object with no save.
        return new WSObject(GlobalDatas.m_userdata.searchItemIDShipSaveData(item_id));
    }

    public new static WSObject createObjectNoSave(long id, short level, int op = 0, GameParameter.UNIT_TYPE type = GameParameter.UNIT_TYPE.NORMAL_UNIT, byte level_cap = 0)
    {
        WSObject obj = new WSObject();
        obj.setID(id);
        obj.m_level = level;
        obj.m_type = type;
        obj.m_level_cap = level_cap;
        return obj;
    }

    public override void noLink()
    {
        if (m_save == null)
        {
            return;
        }
        // The getters read from the save, so these values are taken before m_save is cleared.
        // getLevel already includes m_add_level, so it is folded into m_level and then zeroed. For
        // example, save level 10 and m_add_level 2 give m_level 12 and m_add_level 0.
        m_level = getLevel();
        m_level_cap = getLevelcap();
        m_exp = getNowExp();
        m_add_level = 0;
        m_save = null;
    }

    protected override object getSaveObject()
    {
        return m_save;
    }

    public override long setID(long id)
    {
        m_info = DataBaseWarShip.searchIDInfo(id);
        return m_id = id;
    }

    public new ShipData getSaveData()
    {
        return m_save;
    }

    public override string getName() { return m_info.Name; }
    public override byte getRarity() { return m_info.Rarity; }
    public override byte getSize() { return m_info.Size; }
    /// <summary>
    /// A non-negative m_series overrides the master series, and a negative one falls back to it.
    /// </summary>
    public override byte getSeries() { return m_series >= 0 ? (byte)m_series : m_info.Series; }

    public override short getLevel()
    {
        return (short)((m_save != null ? m_save.level : m_level) + m_add_level);
    }

    public override short setLevel(short level)
    {
        if (m_save != null)
        {
            m_save.level = level;
            return level;
        }
        return m_level = level;
    }

    public override int getNowExp()
    {
        return m_save != null ? m_save.exp : m_exp;
    }

    public override int setNowExp(int exp)
    {
        // What gets stored is levelUp's result, not exp as it was passed in.
        exp = levelUp(exp);
        if (m_save != null)
        {
            m_save.exp = exp;
            return exp;
        }
        return m_exp = exp;
    }

    public override long getHp()
    {
        // A positive overwrite value replaces the grown master value, and zero or less means no
        // override. The weapon power, Abs and defence getters follow the same rule.
        if (m_overwrite != null && m_overwrite.m_hp > 0)
        {
            return m_overwrite.m_hp;
        }
        return grow(m_info.HP);
    }

    public override byte getLasting()
    {
        return m_save != null ? m_save.lasting : m_info.Endurance;
    }

    public override byte setLasting(byte last)
    {
        // Without a save, the value is returned but kept nowhere, so getLasting keeps giving the
        // master Endurance.
        if (m_save != null)
        {
            m_save.lasting = last;
        }
        return last;
    }

    public override string getWeaponName() { return m_info.WeaponName; }

    public override short getWeaponType()
    {
        short range = m_info.WeaponRange;
        // The range is converted only while a skill combination is running and the ship has a
        // character skill.
        if (characterSkill != null && BattleScene.IsSkillCombinationRunning())
        {
            range = characterSkill.ConvertRange(range);
        }
        return range;
    }

    public override short getWeaponHit() { return (short)grow(m_info.WeaponHit); }

    public override short getWeaponPower()
    {
        if (m_overwrite != null && m_overwrite.m_power > 0)
        {
            return m_overwrite.m_power;
        }
        return (short)grow(m_info.WeaponPower);
    }

    public override short getWeaponCategory() { return m_info.WeaponCategory; }
    public override int getWeaponEffect() { return m_info.WeaponEffect; }
    public override byte getRideCategory() { return m_info.Size; }
    public override byte getRightness() { return m_info.Rightness; }

    public override short getAbs()
    {
        if (m_overwrite != null && m_overwrite.m_response > 0)
        {
            return m_overwrite.m_response;
        }
        return (short)grow(m_info.Abs);
    }

    public override short getDefence()
    {
        if (m_overwrite != null && m_overwrite.m_defense > 0)
        {
            return m_overwrite.m_defense;
        }
        return (short)grow(m_info.Defense);
    }

    public override byte getSpeedCategory() { return m_info.Speed; }
    public override short getCost() { return m_info.Cost; }
    public override int getDisposal() { return m_info.Disposal; }

    /// <summary>
    /// Indexes 0 to 2 map to the three slots, and any other index gives 0. The develop getters
    /// below use the same mapping.
    /// </summary>
    public override int getAbility(int index)
    {
        switch (index)
        {
            case 0: return m_info.Ability1;
            case 1: return m_info.Ability2;
            case 2: return m_info.Ability3;
        }
        return 0;
    }

    public override byte getNeedWake() { return m_info.Wake; }
    public override bool isShip() { return true; }
    public override short getCrashEffect() { return m_info.CrushEffect; }
    /// <summary>The force cost the ship can carry.</summary>
    public override short getShipCost() { return m_info.Cost; }
    /// <summary>The units the ship can deploy.</summary>
    public override byte getShipDeployment() { return m_info.Deployment; }
    public override short getIcon() { return m_info.Icon; }
    public override string getSeverItemID() { return m_save != null ? m_save.item_id : "0"; }
    public override string getItemID() { return m_save != null ? m_save.item_id : null; }

    public override void setLevelcap(byte cap)
    {
        if (m_save != null)
        {
            m_save.levelcap = cap;
            return;
        }
        m_level_cap = cap;
    }

    public override byte getLevelcap() { return m_save != null ? m_save.levelcap : m_level_cap; }
    public override int getGraphicID() { return m_info.ReferenceID; }
    public override byte getNewFlag() { return m_save != null ? m_save.new_flag : (byte)0; }
    public override byte getNewDevelopFlag() { return m_save != null ? m_save.develop_flag : (byte)0; }
    public override int getSuicideID() { return m_info.Suicide; }
    /// <summary>Sub character seats of the ship.</summary>
    public override int getSubNum() { return m_info.m_sub_chara_num; }
    public override int getLeaderNum() { return m_info.LeaderNum; }
    public override int getLeaderSubSheet() { return m_info.m_enable_leader_sub_seat; }
    public override bool isLock() { return m_save != null && m_save.lock_flag != 0; }

    /// <summary>
    /// Without a save, the flag is dropped and isLock stays false.
    /// </summary>
    public override void setLock(byte flag)
    {
        if (m_save != null)
        {
            m_save.lock_flag = flag;
        }
    }

    public override int getDevelopID(int index)
    {
        switch (index)
        {
            case 0: return m_info.DevlopId1;
            case 1: return m_info.DevlopId2;
            case 2: return m_info.DevlopId3;
        }
        return 0;
    }

    public override byte getDevelopLevel(int index)
    {
        switch (index)
        {
            case 0: return m_info.DevlopLv1;
            case 1: return m_info.DevlopLv2;
            case 2: return m_info.DevlopLv3;
        }
        return 0;
    }

    public override int getDevelopCapital(int index)
    {
        // The capital is twice the Disposal of the ship that this develop slot names, so an index
        // outside 0 to 2 looks up id 0.
        return DataBaseWarShip.searchIDInfo(getDevelopID(index)).Disposal * 2;
    }
}
