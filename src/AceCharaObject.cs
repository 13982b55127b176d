/*
 * Wraps one ace character: table data in m_info combined with an optional per-player save record
 * in m_save. Constructors and factory methods pick the table entry through setID. When a save
 * exists they also attach it and unlock passive skills by wake rank through initPassive. While
 * m_save is linked, level, lock, flags and stat bonuses are read from and written to the save.
 * After noLink, or when no save exists, the object falls back to m_level, m_level_cap and table
 * stats alone. The experience helpers turn the save's used cores into per-level progress using the
 * wake-rank tables of StepUpContent_V3.
 */
using IRes;
using IRes.Math;
using UnityEngine;

public class AceCharaObject
{
	/// <summary>
	/// Added to the cap once for each wake rank above the first; see getLevelcap.
	/// </summary>
	const int WAKE_RANK_BONUS = 10;
	const int ACE_LEVEL_CAP = 55;
	/// <summary>
	/// Linked save record; while non-null it takes priority over m_level and m_level_cap and adds
	/// its bonuses to the table stats.
	/// </summary>
	AceCharData m_save;

	public int m_exp;

	public byte m_level_cap;
	/// <summary>
	/// Stays -1 until setID runs; an ID of 0 makes every stat getter return 0.
	/// </summary>
	long m_id = -1;
	public short m_level = 1;
	DataBaseAceChara.AceCharaInfo m_info;
	CharacterSkill m_skill;
    /// <summary>
    /// Added on top of the stored level by getLevel, whether or not a save is linked.
    /// </summary>
    public short add_level=0;
    public int debug_exp;

	//スーパータクティカルアーマー用の幸福ポイント
	public byte m_suicide_point = 0;

	public AceCharaObject()
	{
	}
	/// <summary>
	/// 機体毎、個人データベース,
	/// </summary>
    public AceCharaObject(AceCharData saveData)
    {
        // Without save data the object is a placeholder built from the first table and skill
        // entries, with ID 0 so the stat getters yield 0, and with empty passive and
        // specific-attack data in place of null.
        if (saveData == null)
        {
            m_info = DataBaseAceChara.m_aceCharaInfoList[0];
            m_skill = CharacterSkill.m_skillList[0];
            m_id = 0;
            m_level = 0;
            m_save = AceCharData.createObject(0, 1, 0, "Dammy", 0, 0, 0, 0, 0);
            m_info.m_passiveSkill = new PrilaLio.GameConnectProt.v3_fulltime_skill_data[0];
            m_info.m_passiveCanUse = new bool[3];
            m_info.m_specificAtk = new PrilaLio.GameConnectProt.v3_suicide_data();
        }
        else
        {
            // m_save is assigned before setID, so setID takes the skill from the save's
            // skillCombinationID rather than the table default.
            m_save = saveData;
            setID(saveData.id);
            initPassive(this, GlobalDatas_V3.m_userdata.SearchPassiveSkillDataByID(saveData.item_id), GlobalDatas_V3.m_userdata.SearchSpecificAtkDataByID(saveData.item_id));
        }
    }
    /// <summary>
    /// Looks up the save by item ID; if none is found the object gets ID 0 and skips the passive
    /// setup.
    /// </summary>
    public static AceCharaObject createObject(string item_id)
	{
		AceCharaObject ret = new AceCharaObject();
		ret.m_save = GlobalDatas_V3.m_userdata.searchItemIDAceCharaSaveData(item_id);

		if (ret.m_save == null)
		{
			ret.setID(0);
		}
		else {
			ret.setID(ret.m_save.id);
		}
        if (ret.m_save != null)
        {
            initPassive(ret, GlobalDatas_V3.m_userdata.SearchPassiveSkillDataByID(ret.m_save.item_id), GlobalDatas_V3.m_userdata.SearchSpecificAtkDataByID(ret.m_save.item_id));
        }
		return ret;
	}
    /// <summary>
    /// Rebuilds a save record from the given one's fields and links it; the skill combination is
    /// copied before setID so the chosen skill follows it.
    /// </summary>
    public static AceCharaObject createObject(AceCharData charadata)
    {
        var ret = new AceCharaObject();
        AceCharData x = AceCharData.createObject(charadata.id,charadata.level,charadata.use_core, charadata.item_id,
                                                                charadata.defense,charadata.long_power,charadata.middle_power, charadata.response, charadata.short_power);
        x.skillCombinationID = charadata.skillCombinationID;
        if (x == null)
        {
            ret.setID(0);
        }
        else
        {
            ret.m_save = x;
            ret.setID(ret.m_save.id);
        }
        ret.m_info.m_passiveSkill = charadata.fulltime_skill_datas;
        initPassive(ret, charadata.fulltime_skill_datas, charadata.suicide_data);
        return ret;
    }
    /// <summary>
    /// Unlocks by wake rank: rank 1 unlocks nothing, rank 2 the first passive, rank 3 the first
    /// two, and rank 4 or any other value all three plus the specific attack.
    /// </summary>
    private static void initPassive(AceCharaObject obj, PrilaLio.GameConnectProt.v3_fulltime_skill_data[] fulltime_skill_datas, PrilaLio.GameConnectProt.v3_suicide_data suicide_data)
    {

        var info = obj.m_info;
        info.m_passiveSkill = fulltime_skill_datas;
        obj.m_info.m_passiveCanUse = new bool[3];
        switch (info.m_wake_rank)
        {//1: 覚醒未、2: 覚醒1段階目、3:覚醒2段階目、4: 覚醒3段階目
            case 1: info.m_passiveCanUse = new bool[] { false, false, false }; info.m_specificAtkCanUse = false; break;
            case 2: info.m_passiveCanUse = new bool[] { true, false, false }; info.m_specificAtkCanUse = false; break;
            case 3: info.m_passiveCanUse = new bool[] { true, true, false }; info.m_specificAtkCanUse = false; break;
            default: info.m_passiveCanUse = new bool[] { true, true, true }; info.m_specificAtkCanUse = true; break;
        }
        info.m_specificAtk = suicide_data;
    }
	/// <summary>
	/// サーバー上にセーブされないキャラクター
	/// </summary>
	public static AceCharaObject createObjectNoSave(long id, short level,byte level_cap =0)
	{
		// setID runs while m_save is still null, so the skill comes from the table's Skill value,
		// and setLevel stores into m_level.
		AceCharaObject ret = new AceCharaObject();
		ret.setID(id);
		ret.setLevel(level);

		ret.m_level_cap = level_cap;

		AceCharData x = AceCharData.createObject(id, 1, 0, "Dammy", 0, 0, 0, 0, 0);
		ret.m_save = x;
        ret.m_info.m_passiveSkill = new PrilaLio.GameConnectProt.v3_fulltime_skill_data[0];
        ret.m_info.m_passiveCanUse = new bool[3];
        ret.m_info.m_specificAtk = new PrilaLio.GameConnectProt.v3_suicide_data();
		return ret;
	}

	/// <summary>
	/// setID runs before m_save is linked, so the skill is the table default rather than copyBase's
	/// combination; passives are not initialised here.
	/// </summary>
	public static AceCharaObject createObjectToCopy(long id, AceCharData copyBase)
	{
		var ret = new AceCharaObject();
        AceCharData x = AceCharData.createObject(id, copyBase.level, copyBase.use_core, copyBase.item_id,
                                                                copyBase.defense,copyBase.long_power,copyBase.middle_power, copyBase.response, copyBase.short_power);
		ret.setID(id);

		ret.m_save = x;

		return ret;
	}
    /// <summary>
    /// m_info and m_id are set directly without setID, so m_skill is not looked up here.
    /// </summary>
    public static AceCharaObject createObject(DataBaseAceChara.AceCharaInfo info, AceCharData data)
    {
        var ret = new AceCharaObject();
        ret.m_info = info;
        ret.m_level = 1;
        ret.m_id = info.ID;
        ret.m_exp = 0;
        ret.m_save = data;
        return ret;
    }

	/// <summary>
	/// 一時的に保存されているデータに対し、最終結果を保存する
	/// </summary>
	public void noLink()
	{
		if (m_save == null)
			return;

		// Takes the saved level before dropping the save link. It is stored without add_level,
		// which getLevel applies on top.
		m_level = m_save.level;

		// The cap is recomputed from the wake rank, not taken from the save.
		m_level_cap = getLevelcap();

		// From here on the getters use m_level, m_level_cap and table stats only, and setLock no
		// longer has any effect.
		m_save = null;
	}

	public long getID()
	{
		return m_id;
	}

	/// <summary>
	/// Changes which table entry and skill the object uses; call it after m_save is set if the
	/// skill should come from the save.
	/// </summary>
	public long setID(long id)
	{
		//内容を変更する
		m_info = DataBaseAceChara.searchIDInfo(id);
        if (m_save != null)
        {
            short tempID = 0;
            // A combination ID that does not parse as a short leaves tempID at 0, so skill 0 is
            // searched.
            short.TryParse(m_save.skillCombinationID, out tempID);
            m_skill = CharacterSkill.searchSkill(tempID);
        }
        else
        {
            m_skill = CharacterSkill.searchSkill(m_info.Skill);
        }

		return m_id = id;
	}

	public AceCharData getSaveData()
	{
		return m_save;
	}

	/// <summary>100で割った値。デッキ構成を見るのに使う</summary>
	public long getIdentificationID()
	{
		// Example: ID 12345 gives 123, so IDs that differ only in their last two digits compare
		// equal.
		return m_id == 0 ? 0 : m_id / 100;
	}

	/// <summary>
	/// 名前を取得します
	/// </summary>
	public string getName()
	{
		return m_info.Name;
	}
    public string getName(bool wakeCheck)
    {
        return m_info.Name;
    }
	/// <summary>
	/// レベルをshort型で取得します
	/// </summary>
	public short getLevel()
	{
		// Example: save level 20 with add_level 3 gives 23.
		if (m_save != null)
			return (short)(add_level + m_save.level);

		return (short)(m_level + add_level);
	}

	/// <summary>覚醒段階を取得する</summary>
	public byte getWakeRank()
	{
		return m_info.Wake_rank;
	}

	/// <summary>成長速度取得</summary>
	public byte getGrowth()
	{
		return m_info.Growth;
	}
	/// <summary>スーパータクティカルアーマー用のさち玉</summary>
	public byte getSuicidePoint()
	{
		return m_suicide_point;
	}
	/// <summary>
	/// レベルをshort型で
	/// </summary>
	public short setLevel(short level)
	{
		short ret;

		// A linked object stores the level only in the save; m_level keeps its old value.
		if (m_save != null)
		{
			ret = level;
			m_save.level = ret;
			return ret;
		}

        m_level = ret = level;
        
        return ret;
	}

	/// <summary>
	/// 次のレベルアップに必要な経験値
	/// </summary>
	public int getNextExp()
	{
		// Spreads the cores needed for the current wake-rank stage evenly over that stage's
		// levels. Example: stage maximum levels 65 and 55 with a stage core limit of 1000 give
		// 1000 / 10 = 100 per level.
		int will_reach_level = StepUpContent_V3.GetMaxLevelOfWakeRank(m_info.Wake_rank);
		int prev_level = StepUpContent_V3.GetMaxLevelOfWakeRank(m_info.Wake_rank - 1);
		int stage_required_exp = StepUpContent_V3.GetCoreLimitOfWakeRank(m_info.Wake_rank, m_info.Growth);

		return stage_required_exp / (will_reach_level - prev_level);
	}

	/// <summary>
	/// 次のレベルアップに必要な経験値
	/// </summary>
	public int setNextExp(int exp)
	{
		exp.GetType();

		return 0;
	}

	/// <summary>
	/// 現在の持ってる経験値
	/// </summary>
	public int getNowExp()
	{
        // NOTE: 現状のコアの値から、ゲージを％表示し、その％の次レベルまでに必要なコアの値を算出する。

        // 今いるウェイクランクの開始時点（:＝前ウェイクランクが完了した時点、に必要となるコア）
        int req_cores_before = StepUpContent_V3.GetCoreLimitOfWakeRankTotal(m_info.Wake_rank - 1, m_info.Growth);

        // サーバから送られてきている現在のエースキャラの使用コア
        int real_cores = m_save.use_core;
        // previousStage 内での使用コア
        int cores_in_this_stage = real_cores - req_cores_before;

        // 経験値

        int will_reach_level = StepUpContent_V3.GetMaxLevelOfWakeRank(m_info.Wake_rank);
        // use_core is read from m_save above, so this method needs a linked save.
        int prev_level = StepUpContent_V3.GetMaxLevelOfWakeRank(m_info.Wake_rank - 1);
        int stage_required_cores = StepUpContent_V3.GetCoreLimitOfWakeRank(m_info.Wake_rank, m_info.Growth);
        // Maps the cores spent in this stage to a fractional level count, keeps only the fraction
        // and scales it by getNextExp. Example: 350 cores in a 10-level stage costing 1000 gives
        // 3.5, fraction 0.5, so 100 per level yields 50.
        float aimed_level = (cores_in_this_stage * ((float)will_reach_level - (float)prev_level) / stage_required_cores);
        float level_portion = aimed_level - Mathf.FloorToInt(aimed_level);
        float actual_exp = (level_portion) * this.getNextExp();

        return (int)actual_exp;
	}

	public short getShortPower()
	{
		// A placeholder with ID 0 has no power; otherwise the result is the table value plus the
		// save's bonus when a save is linked.
		if (m_id == 0)
			return 0;

        return (short)(m_info.Short_power + (m_save != null ? m_save.short_power : 0));
	}

	public short getMiddlePower()
	{
		if (m_id == 0)
			return 0;

        return (short)(m_info.Middle_power + (m_save != null ? m_save.middle_power : 0));
	}

	public short getLongPower()
	{
		if (m_id == 0)
			return 0;

        return (short)(m_info.Long_power + (m_save != null ? m_save.long_power : 0));
	}

	/// <summary>武器の威力</summary>
	public short getPower(short type)
	{
        //エース用に飛行仕様
        if (type >= 10)
        {
            // Type codes of 10 and above are first reduced to their base attribute.
            type = GameParameter.AttributeSetting.getBaseAttribute(type);
        }

		// Codes 4 to 6 fold onto 1 to 3, so 5 becomes 2 and returns the middle power; anything
		// outside 1 to 3 after folding gives 0.
		if (type >= 4) {
			type -= 3;
		}

		switch (type) {
			case 1: return getShortPower();
			case 2: return getMiddlePower();
			case 3: return getLongPower();
		}

		return 0;
	}

	public short getPower()
	{
		return (short)(getShortPower() + getMiddlePower() + getLongPower());
	}

	/// <summary>
	/// Deprecated
	/// リアクションと同じ値
	/// </summary>
	public short getAbs()
	{
		if (m_id == 0)
			return 0;

		return (short)(m_info.Response + (m_save != null ? m_save.response : 0));
	}

	/// <summary>
	/// リアクションをshort型で取得します
	/// </summary>
	public short getReaction()
	{
		if (m_id == 0)
			return 0;

		return (short)(m_info.Response + (m_save != null ? m_save.response : 0));
	}

	/// <summary>
	/// ガードをshortで取得します
	/// </summary>
	public short getDefence()
	{

		if (m_id == 0)
			return 0;

		return (short)(m_info.Defense + (m_save != null ? m_save.defense : 0));
	}

	/// <summary>
	/// 設置コスト
	/// </summary>
	public short getCost()
	{
		return m_info.Cost;
	}

	/// <summary>初期特性</summary>
	public short getAbility()
	{
		return m_info.Skill;
	}

	/// <summary>
	/// Deprecated
	/// </summary>
	public short getSubAbility()
	{
		return m_info.Subskill;
	}

	public short getIcon()
	{
		return m_info.Icon;
	}

	/// <summary>管理ツールで扱う整数型の値</summary>
	public string getSeverItemID()
	{
		// Returns the string "0" when no save is linked.
		return m_save == null ? "0" : m_save.item_id;
	}

	/// <summary>ロックしているかのフラグ</summary>
	public bool isLock()
	{
		return m_save != null && m_save.lock_flag != 0;
	}

	/// <summary>ロック処理をする</summary>
	public void setLock(byte flag)
	{
		// Without a linked save there is nowhere to record the lock, so the call does nothing.
		if (m_save != null) {
			m_save.lock_flag = flag;
		}
	}

	/// <summary>レベルキャップを設定する</summary>
	public void setLevelcap(byte levelcap)
	{
		// The value goes to the save when linked, otherwise to m_level_cap; getLevelcap reads
		// neither.
		if (m_save != null)
		{
			m_save.levelcap = levelcap;
		}
		else
		{
			m_level_cap = levelcap;
		}
	}

	/// <summary>レベルキャップを取得する</summary>
	public byte getLevelcap()
	{
        // Depends only on the wake rank: rank 1 gives 55, and rank 3 gives 55 + 10 × 2 = 75.
        return (byte)(ACE_LEVEL_CAP + WAKE_RANK_BONUS * (m_info.Wake_rank - 1));
    }

	/// <summary>
	/// 計画中の機能
	/// </summary>
	public byte getSeries()
	{
		return m_info.Series;
	}

	/// <summary>
	/// 新規取得したかどうか(新規取得だったら1が入っていて、そうでなかったら0が入っている)
	/// </summary>
	public byte getNewFlag()
	{
		if (m_save == null)
			return 0;

		return m_save.new_flag;
	}

	public CharacterSkill getSkill()
	{
		return m_skill;
	}

	public bool[] getAbilityCanUse()
	{
		// The unlock flags set by initPassive, one for each passive slot.
		return m_info.m_passiveCanUse;
	}
	public string getAbilityParamString(int index)
	{
		// index must lie within the passive list, which is empty for placeholder objects.
		return m_info.m_passiveSkill[index].param;
	}
	public int getSpecificAtkMagnification(int id)
	{
		// The multiplier stays neutral below wake rank 4 or when the series does not match the
		// specific attack's series.
		if (getWakeRank() < 4 || m_info.m_specificAtk.series_id != id)
			return 1;
		int mag = m_info.m_specificAtk.magnification;
		// Magnifications below 1 are raised to 1, so the result is never less than 1.
		if (mag < 1)
			mag = 1;
		return mag;
	}
}
