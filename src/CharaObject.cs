using System;
using UnityEngine;

/// <summary>
/// A character (pilot): the master entry (DataBaseChara) with the user's save data (CharData)
/// when it has one. Its stats grow with the level by its growth rate, scaled by its growth type
/// (CharacterGrowthType) when that table is loaded; past the rarity's first level limit its
/// awakening grows too.
/// </summary>
public class CharaObject
{
    /// <summary>Type of UserData.forceLeaderCheck for a character.</summary>
    public const int CHECK_CHARA = 1;

    public long m_id;
    public int m_exp;
    public short m_level = 1;
    public byte m_level_cap;
    public byte m_suicide_point;
    /// <summary>Levels added for a battle (level synthesis).</summary>
    public short add_level;
    public CharData m_save;
    public DataBaseChara.CharaInfo m_info = DataBaseChara.GetDummy();
    public CharacterSkill m_skill;

    public CharaObject()
    {
    }

    public CharaObject(CharData save)
    {
        if (save == null)
        {
            setID(0);
            return;
        }
        setID(save.id);
        m_save = save;
    }

    /// <summary>The user's character with the server item id; an unknown id gives an empty one (id 0).</summary>
    public static CharaObject createObject(string item_id)
    {
        return new CharaObject(GlobalDatas.m_userdata.searchItemIDCharaSaveData(item_id));
    }

    /// <summary>A character of the master id that belongs to no one.</summary>
    public static CharaObject createObjectNoSave(long id, short level = 1, int level_cap = 0)
    {
        CharaObject obj = new CharaObject();
        obj.setID(id);
        obj.m_level = level;
        obj.m_level_cap = (byte)level_cap;
        return obj;
    }

    public long setID(long id)
    {
        m_info = DataBaseChara.searchIDInfo(id);
        m_skill = CharacterSkill.searchSkill(m_info.AbilityId);
        return m_id = id;
    }

    public long getID()
    {
        return m_id;
    }

    /// <summary>The id without its last two digits (the variants of one character share it).</summary>
    public long getIdentificationID()
    {
        return m_id == 0 ? 0 : m_id / 100;
    }

    public CharData getSaveData()
    {
        return m_save;
    }

    /// <summary>キャラデータのリンク切る用: keeps the values and drops the save data.</summary>
    public void noLink()
    {
        if (m_save == null)
        {
            return;
        }
        m_level = (short)(getLevel() - add_level);
        m_level_cap = getLevelcap();
        m_exp = getNowExp();
        m_save = null;
    }

    public string getName()
    {
        return m_info.Name;
    }

    public byte getRarity()
    {
        return m_info.Rarity;
    }

    public byte getSeries()
    {
        return m_info.Series;
    }

    public short getLevel()
    {
        return (short)((m_save != null ? m_save.level : m_level) + add_level);
    }

    /// <summary>The exp of the next level, by the units' table (MSObject.nextExp).</summary>
    public int getNextExp()
    {
        return MSObject.nextExp(getLevel());
    }

    public int getNowExp()
    {
        return m_save != null ? m_save.exp : m_exp;
    }

    /// <summary>Adds the exp gained: the level rises by the table up to the level cap (MSObject.gainExp).</summary>
    public int setNowExp(int exp)
    {
        short level = (short)(getLevel() - add_level);
        exp = MSObject.gainExp(ref level, getNowExp() + exp, GameParameter.getLimitLevel(getRarity(), getLevelcap()));
        if (m_save != null)
        {
            m_save.level = level;
            m_save.exp = exp;
            return exp;
        }
        m_level = level;
        return m_exp = exp;
    }

    public byte getLevelcap()
    {
        return m_save != null ? m_save.levelcap : m_level_cap;
    }

    public void setLevelcap(byte cap)
    {
        if (m_save != null)
        {
            m_save.levelcap = cap;
            return;
        }
        m_level_cap = cap;
    }

    public byte getLasting()
    {
        return m_save != null ? m_save.lasting : m_info.Endurance;
    }

    /// <summary>
    /// A master stat at the present level: it grows by growth rate / 10 percent a level, times
    /// the growth type's percent for the stat (0 power, 1 defence, 2 response, 3 awakening) and
    /// the level band (a band each 20 levels) when the table is loaded.
    /// </summary>
    protected int grow(int value, int stat)
    {
        int level = Math.Max(1, (int)getLevel());
        int add = value * (level - 1) * m_info.GrowthRate / 1000;
        int[,,] param = CharacterGrowthType.GrowthTypeParam;
        if (param != null && m_info.GrowthType < param.GetLength(0))
        {
            int band = Mathf.Clamp((level - 1) / 20, 0, param.GetLength(2) - 1);
            add = add * param[m_info.GrowthType, stat, band] / 100;
        }
        return value + add;
    }

    public short getPower_Close()
    {
        return (short)grow(m_info.ShortPower, 0);
    }

    public short getPower_Middle()
    {
        return (short)grow(m_info.MiddlePower, 0);
    }

    public short getPower_Far()
    {
        return (short)grow(m_info.LongPower, 0);
    }

    /// <summary>The power of the range (1 short, 2 middle, 3 long); types 4 to 6 fold onto 1 to 3.</summary>
    public short getPower(short type)
    {
        if (type >= 4)
        {
            type -= 3;
        }
        switch (type)
        {
            case 1: return getPower_Close();
            case 2: return getPower_Middle();
            case 3: return getPower_Far();
        }
        return 0;
    }

    public short getTotalPower()
    {
        return (short)(getPower_Close() + getPower_Middle() + getPower_Far());
    }

    public short getDefence()
    {
        return (short)grow(m_info.Defense, 1);
    }

    public short getAbs()
    {
        return (short)grow(m_info.Abs, 2);
    }

    public short getResponse()
    {
        return getAbs();
    }

    /// <summary>Awakening: the master value, and the growth for each level above the rarity's first level limit.</summary>
    public short getArousal()
    {
        int limit = GameParameter.getLimitLevel(getRarity(), 0);
        int over = getLevel() > limit ? getLevel() - limit : 0;
        return (short)(m_info.Arousal + over * getGrowthArousal());
    }

    public byte getGrowthArousal()
    {
        return m_info.GrowthArousal;
    }

    public short getCost()
    {
        return m_info.Cost;
    }

    public short getSubCost()
    {
        return m_info.SubCost;
    }

    /// <summary>A character without a main cost takes only a sub seat.</summary>
    public bool isSubOnly()
    {
        return m_info.Cost == 0 && m_info.SubCost > 0;
    }

    public short getAbility()
    {
        return m_info.AbilityId;
    }

    public short getSubAbility()
    {
        return m_info.SubSkill;
    }

    public CharacterSkill getSkill()
    {
        return m_skill;
    }

    public CharacterSubSkill getSubSkill()
    {
        return CharacterSubSkill.searchSkill(m_info.SubSkill);
    }

    public int getDisposal()
    {
        return m_info.Disposal;
    }

    public int getDisposalCapital()
    {
        return getDisposal() + getDisposal() * (Math.Max(1, (int)getLevel()) - 1) / 10;
    }

    public byte getSuicidePoint()
    {
        return m_suicide_point;
    }

    public string getSeverItemID()
    {
        return m_save != null ? m_save.item_id : "0";
    }

    public byte getNewFlag()
    {
        return m_save != null ? m_save.new_flag : (byte)0;
    }

    public bool isLock()
    {
        return m_save != null && m_save.lock_flag != 0;
    }

    public void setLock(short flag)
    {
        if (m_save != null)
        {
            m_save.lock_flag = (byte)flag;
        }
    }
}
