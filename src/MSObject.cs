using System;
using UnityEngine;

/// <summary>
/// A unit (MS): the master entry (DataBaseUnit) with the user's save data (UnitData) when it has
/// one. The stats are the master values; the weapon power grows with the level as the ace
/// unit's does (AceMSObject.getWeaponPower).
/// </summary>
public class MSObject : UnitObject
{
    /// <summary>Type of UserData.forceLeaderCheck for a unit.</summary>
    public const int CHECK_MS = 0;

    public long m_id;
    public int m_exp;
    public short m_level = 1;
    public byte m_level_cap;
    public short m_add_level;
    protected GameParameter.UNIT_TYPE m_type = GameParameter.UNIT_TYPE.NORMAL_UNIT;
    protected UnitData m_save;
    protected DataBaseUnit.UnitInfo m_info = DataBaseUnit.GetDummy();
    public CharacterSkill characterSkill;
    public bool m_stateRaidBoss;
    public byte m_suicide_attack;
    public byte m_suicide_point;
    public OverwriteState m_overwrite;
    protected int m_series = -1;

    public MSObject()
    {
    }

    public MSObject(UnitData save)
    {
        if (save == null)
        {
            setID(0);
            return;
        }
        setID(save.id);
        m_save = save;
    }

    /// <summary>The user's unit with the server item id; an unknown id gives an empty unit (id 0).</summary>
    public static MSObject createObject(string item_id)
    {
        return new MSObject(GlobalDatas.m_userdata.searchItemIDUnitSaveData(item_id));
    }

    /// <summary>The master entry as a unit of level 1 that belongs to no one (the development status view).</summary>
    public static MSObject createObject(DataBaseUnit.UnitInfo info)
    {
        return createObjectNoSave(info.ID, 1, 0);
    }

    /// <summary>A unit of the master id that belongs to no one (enemies, previews, rewards).</summary>
    public static MSObject createObjectNoSave(long id, short level, int op = 0, GameParameter.UNIT_TYPE type = GameParameter.UNIT_TYPE.NORMAL_UNIT, byte level_cap = 0)
    {
        MSObject obj = new MSObject();
        obj.setID(id);
        obj.m_level = level;
        obj.m_type = type;
        obj.m_level_cap = level_cap;
        return obj;
    }

    /// <summary>Percent of a master stat added with each level (the ships' growth).</summary>
    protected const int LEVEL_GROWTH = 2;

    /// <summary>Stat of the master value at the present level (the ships' growth).</summary>
    protected int grow(int value)
    {
        int level = Math.Max(1, (int)getLevel());
        return value + value * (level - 1) * LEVEL_GROWTH / 100;
    }

    /// <summary>
    /// Weapon power added by the level: 3 on each even level and 2 on each odd level from 2
    /// upward, as for an ace unit (level 1 adds 0, level 5 adds 10).
    /// </summary>
    protected int levelPower()
    {
        int level = Math.Max(1, (int)getLevel());
        return level / 2 * 3 + (level - 1) / 2 * 2;
    }

    /// <summary>キャラデータのリンク切る用: keeps the values and drops the save data.</summary>
    public virtual void noLink()
    {
        if (getSaveObject() == null)
        {
            return;
        }
        m_level = getLevel();
        m_level_cap = getLevelcap();
        m_exp = getNowExp();
        m_add_level = 0;
        m_save = null;
    }

    protected virtual object getSaveObject()
    {
        return m_save;
    }

    public long getID()
    {
        return m_id;
    }

    public virtual long setID(long id)
    {
        m_info = DataBaseUnit.searchIDInfo(id);
        return m_id = id;
    }

    public UnitData getSaveData()
    {
        return m_save;
    }

    public virtual string getName()
    {
        return m_info.Name;
    }

    public virtual byte getRarity()
    {
        return m_info.Rarity;
    }

    public virtual byte getSize()
    {
        return m_info.Size;
    }

    public virtual byte getSeries()
    {
        return m_series >= 0 ? (byte)m_series : m_info.Series;
    }

    /// <summary>Series the unit counts under in place of its master's (an ace's series).</summary>
    public byte SetSeries
    {
        set { m_series = value; }
    }

    public virtual short getLevel()
    {
        return (short)((m_save != null ? m_save.level : m_level) + m_add_level);
    }

    public virtual short setLevel(short level)
    {
        if (m_save != null)
        {
            m_save.level = level;
            return level;
        }
        return m_level = level;
    }

    /// <summary>The exp of the next level: its entry of UnitObjectCommon.EmpiricalValue.</summary>
    public int getNextExp()
    {
        return nextExp(getLevel());
    }

    /// <summary>The entry of level + 1 of UnitObjectCommon.EmpiricalValue, 0 past its end.</summary>
    public static int nextExp(int level)
    {
        int index = Math.Max(1, level) + 1;
        return index < UnitObjectCommon.EmpiricalValue.Length ? UnitObjectCommon.EmpiricalValue[index] : 0;
    }

    /// <summary>
    /// Level and exp in the level after gaining exp at level: the level rises while the exp
    /// reaches the next level's entry, up to limit (a level 12 card with 500 that gains 100 is
    /// of level 13 with 65).
    /// </summary>
    public static int gainExp(ref short level, int exp, int limit)
    {
        while (level < limit && nextExp(level) > 0 && exp >= nextExp(level))
        {
            exp -= nextExp(level);
            level++;
        }
        return exp;
    }

    public int setNextExp(int exp)
    {
        return getNextExp();
    }

    public virtual int getNowExp()
    {
        return m_save != null ? m_save.exp : m_exp;
    }

    /// <summary>Adds the exp gained: the level rises up to the level cap, and the exp left in the level is returned.</summary>
    protected int levelUp(int exp)
    {
        short level = (short)(getLevel() - m_add_level);
        exp = gainExp(ref level, getNowExp() + exp, GameParameter.getLimitLevel(getRarity(), getLevelcap()));
        setLevel(level);
        return exp;
    }

    /// <summary>Adds the exp gained (levelUp).</summary>
    public virtual int setNowExp(int exp)
    {
        exp = levelUp(exp);
        if (m_save != null)
        {
            m_save.exp = exp;
            return exp;
        }
        return m_exp = exp;
    }

    public virtual long getHp()
    {
        if (m_overwrite != null && m_overwrite.m_hp > 0)
        {
            return m_overwrite.m_hp;
        }
        return m_info.HP;
    }

    public virtual byte getLasting()
    {
        return m_save != null ? m_save.lasting : m_info.Endurance;
    }

    public virtual byte setLasting(byte last)
    {
        if (m_save != null)
        {
            m_save.lasting = last;
        }
        return last;
    }

    public virtual string getWeaponName()
    {
        return m_info.WeaponName;
    }

    public virtual short getWeaponType()
    {
        short range = m_info.WeaponRange;
        if (characterSkill != null && BattleScene.IsSkillCombinationRunning())
        {
            range = characterSkill.ConvertRange(range);
        }
        return range;
    }

    public virtual short getWeaponHit()
    {
        return m_info.WeaponHit;
    }

    public virtual short getWeaponPower()
    {
        if (m_overwrite != null && m_overwrite.m_power > 0)
        {
            return m_overwrite.m_power;
        }
        return (short)(m_info.WeaponPower + levelPower());
    }

    public virtual short getWeaponCategory()
    {
        return m_info.WeaponCategory;
    }

    public virtual int getWeaponEffect()
    {
        return m_info.WeaponEffect;
    }

    public virtual byte getRideCategory()
    {
        return m_info.Size;
    }

    public virtual byte getRightness()
    {
        return m_info.Rightness;
    }

    public virtual short getAbs()
    {
        if (m_overwrite != null && m_overwrite.m_response > 0)
        {
            return m_overwrite.m_response;
        }
        return m_info.Abs;
    }

    public virtual short getDefence()
    {
        if (m_overwrite != null && m_overwrite.m_defense > 0)
        {
            return m_overwrite.m_defense;
        }
        return m_info.Defense;
    }

    public virtual byte getSpeedCategory()
    {
        return m_info.Speed;
    }

    public virtual short getCost()
    {
        return m_info.Cost;
    }

    public virtual int getDisposal()
    {
        return m_info.Disposal;
    }

    /// <summary>The capital a sale brings: the master's sale price (disposal_price).</summary>
    public int getDisposalCapital()
    {
        return getDisposal();
    }

    /// <summary>The ability of page index (0 to 4) of the master.</summary>
    public virtual int getAbility(int index)
    {
        switch (index)
        {
            case 0: return m_info.Ability1;
            case 1: return m_info.Ability2;
            case 2: return m_info.Ability3;
            case 3: return m_info.Ability4;
            case 4: return m_info.Ability5;
        }
        return 0;
    }

    /// <summary>The pilot's awakening the unit's wake weapon needs.</summary>
    public byte getAbilityWake()
    {
        return getNeedWake();
    }

    public virtual byte getNeedWake()
    {
        return m_info.Wake;
    }

    public bool isRaidBoss()
    {
        return m_stateRaidBoss || m_type == GameParameter.UNIT_TYPE.RAID || m_type == GameParameter.UNIT_TYPE.RAIDBOSS;
    }

    public virtual bool isShip()
    {
        return false;
    }

    public virtual short getCrashEffect()
    {
        return m_info.CrushEffect;
    }

    public virtual short getShipCost()
    {
        return 0;
    }

    public virtual byte getShipDeployment()
    {
        return 0;
    }

    public byte getDeployment()
    {
        return getShipDeployment();
    }

    public byte getRarityIndex()
    {
        return (byte)Math.Max(0, getRarity() - 1);
    }

    public virtual short getIcon()
    {
        return m_info.Icon;
    }

    public virtual string getSeverItemID()
    {
        return m_save != null ? m_save.item_id : "0";
    }

    public virtual string getItemID()
    {
        return m_save != null ? m_save.item_id : null;
    }

    public virtual void setLevelcap(byte cap)
    {
        if (m_save != null)
        {
            m_save.levelcap = cap;
            return;
        }
        m_level_cap = cap;
    }

    public virtual byte getLevelcap()
    {
        return m_save != null ? m_save.levelcap : m_level_cap;
    }

    public virtual int getGraphicID()
    {
        return m_info.ReferenceID;
    }

    public virtual byte getNewFlag()
    {
        return m_save != null ? m_save.new_flag : (byte)0;
    }

    public virtual byte getNewDevelopFlag()
    {
        return m_save != null ? m_save.develop_flag : (byte)0;
    }

    public virtual int getSuicideID()
    {
        return m_info.Suicide;
    }

    public byte getSuicideAttack()
    {
        return m_suicide_attack;
    }

    public byte getSuicidePoint()
    {
        return m_suicide_point;
    }

    public void setRaidbossState(bool flag)
    {
        m_stateRaidBoss = flag;
    }

    public void setAddLevel(short add)
    {
        m_add_level = add;
    }

    public short getAddLevel()
    {
        return m_add_level;
    }

    public virtual int getSubNum()
    {
        return 0;
    }

    public virtual int getLeaderNum()
    {
        return 0;
    }

    public virtual int getLeaderSubSheet()
    {
        return 0;
    }

    public void setOverwrite(OverwriteState state)
    {
        m_overwrite = state;
    }

    public GameParameter.UNIT_TYPE getUnitType()
    {
        return m_type;
    }

    public virtual bool isLock()
    {
        return m_save != null && m_save.lock_flag != 0;
    }

    public virtual void setLock(byte flag)
    {
        if (m_save != null)
        {
            m_save.lock_flag = flag;
        }
    }

    //------------------------------------------------------------------
    // 開発 (development into another unit: up to three targets)
    //------------------------------------------------------------------
    public virtual int getDevelopID(int index)
    {
        switch (index)
        {
            case 0: return m_info.DevlopId1;
            case 1: return m_info.DevlopId2;
            case 2: return m_info.DevlopId3;
        }
        return 0;
    }

    /// <summary>The level the unit needs for the development.</summary>
    public virtual byte getDevelopLevel(int index)
    {
        switch (index)
        {
            case 0: return m_info.DevlopLv1;
            case 1: return m_info.DevlopLv2;
            case 2: return m_info.DevlopLv3;
        }
        return 0;
    }

    /// <summary>The capital the development costs: twice the target's sale price.</summary>
    public virtual int getDevelopCapital(int index)
    {
        return DataBaseUnit.searchIDInfo(getDevelopID(index)).Disposal * 2;
    }
}
