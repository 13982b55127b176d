/*
 * Wraps one option part. Its id resolves both a catalog record (DataBaseOptionParts) and an effect
 * row (OptionPartEffect.m_partEffect), with an optional save record kept alongside. Most getters
 * return effect fields directly. The battle stat getters return zero unless the effect's
 * conditions on the passed BattleUnit hold: an HP threshold, an active skill or a runaway state.
 * The mitigation methods send damage through DamageReductionCalculate, which reads a rate either
 * as a percentage or as a flat amount.
 */
using UnityEngine;

public class OpObject_V3 {
	/// <summary>
	/// Stays -1 until an id is assigned; setID keeps m_id, m_info and m_effect in step.
	/// </summary>
	private int          m_id = -1;
	private byte         m_lasting;
	private OptionPartEffect m_effect;
	private OpData       m_save;
	private DataBaseOptionParts.OptionPartsInfo m_info;

	public OpObject_V3()
	{
	}

	/// <summary>
	/// With a save record, the id comes from it through setID. With null, the dummy catalog info,
	/// effect entry 0 and id 0 are assigned directly, without a lookup.
	/// </summary>
	public OpObject_V3(OpData saveData)
	{
		if (saveData != null) {
			setID(saveData.id);
			// セーブDB
			m_save = saveData;
		} else {
			m_info = DataBaseOptionParts.GetDummy();
			m_effect = OptionPartEffect.m_partEffect[0];
			m_id = 0;
		}
		m_lasting = 9;
	}
	public static OpObject_V3 createObject(string item_id)
	{
		OpObject_V3 op = new OpObject_V3();
		// An item id with no save record yields id 0 through setID and a null m_save, so
		// getSeverItemID returns "0" and getNewFlag returns 0.
		OpData saveData = GlobalDatas.m_userdata.searchItemIDOpSaveData(item_id);
		op.setID(saveData != null ? saveData.id : 0);
		op.m_save = saveData;
		op.m_lasting = 9;
		return op;
	}
	/// <summary>
	/// Builds a part with no save record, so save-based getters return their fallbacks; lasting
	/// defaults to 9 but can be overridden.
	/// </summary>
	public static OpObject_V3 createObjectNoSave(int id, byte lasting = 9)
	{
		OpObject_V3 op = new OpObject_V3();
		op.setID(id);
		op.setLasting(lasting);
		op.m_save = null;
		return op;
	}

	public int getID()
	{
		return m_id;
	}
	public int setID(int id)
	{
		m_info   = DataBaseOptionParts.searchIDInfo(id);
		// When no effect row matches the id, entry 0 of the list is used, so effect getters return
		// that entry's values instead of failing.
		m_effect = OptionPartEffect.m_partEffect.Find(
			(e) => {
				return e.id == id;
			}
		) ?? OptionPartEffect.m_partEffect[0];
		return m_id = id;
	}

	public int getIcon()
	{
		// Integer division keeps only the high digits, e.g. an ID of 23000015 gives 2.
		return (m_info.ID / 10000000);
	}

	public OpData getSaveData()
	{
		return m_save;
	}

	public byte getLasting()
	{
		return m_lasting;
	}

	public byte setLasting(byte last)
	{
		return m_lasting = last;
	}

	public string getName()
	{
		return m_info.Name;
	}

	public string getDescription()
	{
		return m_info.Description;
	}

	public int getTrade()
	{
		return m_info.TradeFlag;
	}
	public int getDisposal()
	{
		return m_info.disaposal_price;
	}

	public byte getDestruction()
	{
		return m_info.Destruction;
	}

	public byte getLimitbreak()
	{
		return m_info.Limitbreak;
	}

	public int getExp()
	{
		return m_info.Exp;
	}

	public string getSeverItemID()
	{
		if (m_save == null) {
			return "0";
		}
		return m_save.item_id;
	}

	/// <summary>
	/// Always returns 0, whatever the part is.
	/// </summary>
	public int getAbility()
	{
		return 0;
	}

	public byte getNewFlag()
	{
		return (m_save != null) ? m_save.new_flag : (byte)0;
	}

	public bool isAttachUnit()
	{
		// attachフラグが
		// 0x01 : ユニット
		// 0x02 : 艦載機
		// 0x03 : 艦載機かユニット
		return (m_effect.attach == 1) || (m_effect.attach == 3);
	}
	public bool isAttachShip()
	{
		// attachフラグが
		// 0x01 : ユニット
		// 0x02 : 艦載機
		// 0x03 : 艦載機かユニット
		return (m_effect.attach == 2) || (m_effect.attach == 3);
	}

	public byte getAttach()
	{
		return m_effect.attach;
	}

	public int getAbilityNo()
	{
		return m_effect.id;
	}

	/// <summary>
	/// Each condition flag that is set requires a non-null unit and makes the method return 0 when
	/// unmet. The HP gate passes only while m_nowHP is at or below act_hp times the machine's max
	/// HP. u is dereferenced without a check, so it must be non-null. Example: elem 5, a positive
	/// need-wake, b_plus 10, w_plus 5 and power 20 give 10 + 5 + 20 = 35.
	/// </summary>
	public short getPower(UnitObject u, BattleUnit unit=null, byte elem = 0)
	{
		short add = 0;

		if (m_effect.act_hp > 0) {
			if (unit == null) {
				return 0;
			}
			if (unit.m_nowHP > (m_effect.act_hp * unit.m_machine.getHP())) {
				return 0;
			}
		}
		if (m_effect.act_skill) {
			if (unit == null) {
				return 0;
			}
			if (BattleScene.isSkill(0) == false) {
				return 0;
			}
		}
		if (m_effect.no_control) {
			if (unit == null) {
				return 0;
			}
			if (unit.isRunaway() == false) {
				return 0;
			}
		}
		switch (elem) {
			case 5:
			case 6:
			case 3:
				add += m_effect.b_plus;
				break;
		}

		if (u.getNeedWake() > 0) {
			add += m_effect.w_plus;
		}

		switch (elem) {
			case 4:
				add += m_effect.m_plus;
		break;
		}

		add += m_effect.power;

		return add;
	}

	/// <summary>
	/// Element 9 passes before any filter is read. A filter value of 0 means the filter is unset.
	/// Each set filter can veto: an invalid value equal to the input rejects it, and a valid value
	/// different from it rejects it. Example: validElem 2 with element 3 returns false.
	/// </summary>
	public bool isValidDamage(int type, int element)
	{
		if (element == 9) {
			return true;
		}

		byte invalidElem = getInvalidElem();
		byte validElem   = getValidElem();
		byte invlaidType = getInvalidType();
		byte validType   = getValidType();

		if (invalidElem == 0 && validElem == 0 && invlaidType == 0 && validType == 0) {
			return true;
		}

		if (invalidElem != 0) {
			if (invalidElem == element) {
				return false;
			}
		}
		if (validElem != 0) {
			if (validElem != element) {
				return false;
			}
		}
		if (invlaidType != 0) {
			if (invlaidType == type) {
				return false;
			}
		}
		if (validType != 0) {
			if (validType != type) {
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Uses the same HP and runaway gates as getPower, without the skill gate; getHit below checks
	/// only the HP gate.
	/// </summary>
	public short getDefense(BattleUnit unit = null)
	{
		if (m_effect.act_hp > 0) {
			if (unit == null) {
				return 0;
			}
			if (unit.m_nowHP > (m_effect.act_hp * unit.m_machine.getHP())) {
				return 0;
			}
		}
		if (m_effect.no_control) {
			if (unit == null) {
				return 0;
			}
			if (unit.isRunaway() == false) {
				return 0;
			}
		}
		return m_effect.defense;
	}
	public short getHit(BattleUnit unit = null)
	{
		if (m_effect.act_hp > 0) {
			if (unit == null) {
				return 0;
			}
			if (unit.m_nowHP > (m_effect.act_hp * unit.m_machine.getHP())) {
				return 0;
			}
		}
		return m_effect.hit;
	}
	public short getResponse(BattleUnit unit = null)
	{
		if (m_effect.act_hp > 0) {
			if (unit == null) {
				return 0;
			}
			if (unit.m_nowHP > (m_effect.act_hp * unit.m_machine.getHP())) {
				return 0;
			}
		}
		if (m_effect.no_control) {
			if (unit == null) {
				return 0;
			}
			if (unit.isRunaway() == false) {
				return 0;
			}
		}
		return m_effect.response;
	}
	public short getSpeed(BattleUnit unit = null)
	{
		if (m_effect.act_hp > 0) {
			if (unit == null) {
				return 0;
			}
			if (unit.m_nowHP > (m_effect.act_hp * unit.m_machine.getHP())) {
				return 0;
			}
		}
		if (m_effect.no_control) {
			if (unit == null) {
				return 0;
			}
			if (unit.isRunaway() == false) {
				return 0;
			}
		}
		return m_effect.speed;
	}

	/// <summary>
	/// True only when a threshold is configured, a unit is given and its current HP is at or below
	/// that threshold.
	/// </summary>
	public bool isActHp(BattleUnit unit = null) {
		if (0 < m_effect.act_hp) {
			if (unit == null) {
				return false;
			}
			if (unit.m_nowHP <= (m_effect.act_hp * unit.m_machine.getHP())) {
				return true;
			}
		}
		return false;
	}
	public float getHp()
	{
		return m_effect.hp;
	}
	public byte getDeployment()
	{
		return m_effect.frame;
	}

	public float getUnitExp()
	{
		return m_effect.u_exp;
	}

	public float getCharaExp()
	{
		return m_effect.c_exp;
	}

	public int getUseNum()
	{
		return m_effect.use_num;
	}

	public float getBreakRepair()
	{
		return m_effect.b_repair;
	}

	/// <summary>
	/// The character bonuses apply only once the machine's wake reaches act_wake, so equal wake
	/// already counts.
	/// </summary>
	public short getCharaClosePower(MachineParameter_V3 param)
	{
		short w = param.getWake();
		if (m_effect.act_wake <= w) {
			return m_effect.chara_c_power;
		}
		return 0;
	}
	public short getCharaMiddlePower(MachineParameter_V3 param)
	{
		short w = param.getWake();
		if (m_effect.act_wake <= w) {
			return m_effect.chara_m_power;
		}
		return 0;
	}
	public short getCharaLongPower(MachineParameter_V3 param)
	{
		short w = param.getWake();
		if (m_effect.act_wake <= w) {
			return m_effect.chara_l_power;
		}
		return 0;
	}
	public short getCharaResponse(MachineParameter_V3 param)
	{
		short w = param.getWake();
		if (m_effect.act_wake <= w) {
			return m_effect.chara_response;
		}
		return 0;
	}

	public short getWake()
	{
		return m_effect.chara_wake;
	}
	public short getAddCloseHit()
	{
		return m_effect.c_hit;
	}
	public short getAddMiddleHit()
	{
		return m_effect.m_hit;
	}
	public short getAddLongHit()
	{
		return m_effect.l_hit;
	}
	public byte getDefenseType()
	{
		return m_effect.m_defense_type;
	}
	public float getHitRepair()
	{
		return m_effect.repair;
	}

	public float getDamegeMulit()
	{
		return m_effect.d_plus;
	}

	public float getSkillUp()
	{
		return m_effect.g_plus;
	}


	/// <summary>
	/// A wake below act_wake returns the damage unchanged before any other check. When
	/// dummey_system is set, the part either nullifies the hit or lets it through in full, and the
	/// type-specific rates are skipped. Type 0 and any type outside 1 to 7 leave the rate at 0, so
	/// the damage is unchanged.
	/// </summary>
	public long mitigation(long power, byte type, short wake)
	{
		int reludtion = 0;

		if (wake < m_effect.act_wake) {
			return power;
		}

		if (m_effect.dummey_system > 0) {
			// このユニットが受けるダメージ無効化
			// 発動率は % で表示
			if (GameParameter.getRandum(100) > m_effect.dummey_system) {
				return power;
			}
			return 0;
		}

		switch (type)
		{
			case 0:
				return power;

			case 1:
				reludtion = m_effect.m_shock;
				break;

			case 2:
				reludtion = m_effect.m_wrestle;
				break;

			case 3:
				reludtion = m_effect.m_beam_wrestle;
				break;

			case 4:
				reludtion = m_effect.m_physics;
				break;

			case 5:
				reludtion = m_effect.m_damege;
				break;

			case 6:
				reludtion = m_effect.m_special_beam;
				break;

			case 7:
				reludtion = m_effect.m_special;
				break;
		}

		power = DamageReductionCalculate(power, reludtion);

		return power;
	}

	/// <summary>
	/// Unlike mitigation, this applies no wake check. Raid-boss ranges share the rate of their
	/// normal counterparts, and any other range leaves the damage unchanged.
	/// </summary>
	public long mitigationRange(long power, WeaponInterface.AddParam.RangeType range, short wake)
	{
		int reduction = 0;

		switch (range) {
			case WeaponInterface.AddParam.RangeType.SHORT:
			case WeaponInterface.AddParam.RangeType.RAID_BOSS_SHORT:
				reduction = m_effect.s_protection;
				break;

			case WeaponInterface.AddParam.RangeType.MIDDLE:
			case WeaponInterface.AddParam.RangeType.RAID_BOSS_MIDDLE:
				reduction = m_effect.m_protection;
				break;

			case WeaponInterface.AddParam.RangeType.LONG:
			case WeaponInterface.AddParam.RangeType.RAID_BOSS_LONG:
				reduction = m_effect.l_protection;
				break;
		}

		return DamageReductionCalculate(power, reduction);
	}

	public long mitigationFrontierBurst(long power)
	{
		// A non-positive rate returns the damage untouched, so a negative value never reaches the
		// percentage branch, where it would raise damage.
		return m_effect.fb_protection <= 0 ? power : DamageReductionCalculate(power, m_effect.fb_protection);
	}

	/// <summary>
	/// A rate from 1 to 100 is a percentage cut with the result truncated, e.g. 1000 at 25 gives
	/// 750. A rate above 100 is subtracted flat and clamped at 0, e.g. 1000 at 150 gives 850 and
	/// 100 at 150 gives 0. A negative rate falls into the percentage branch and scales damage up,
	/// e.g. -20 gives 1.2 times.
	/// </summary>
	private long DamageReductionCalculate(long power, int reductionRate) {
		if (reductionRate == 0) {
			return power;
		}

		if (reductionRate <= 100) {
			// XX% 軽減
			double rate = 1 - (reductionRate * 0.01);
			power = (long)(rate * power);

		} else if (100 < reductionRate) {
			// -XX ダメージ
			power = System.Math.Max(0, power - (long)reductionRate);
		}

		return power;
	}

	public bool isInvalidWakeWeapon()
	{
		return (m_effect.wake_no_use);
	}
	/// <summary>
	/// An explicit percentage takes precedence; failing that, the plain flag alone yields 50, and
	/// with neither set the result is 0.
	/// </summary>
	public byte getInvalidWakeWeapon()
	{
		if (m_effect.wake_no_use_par != 0) {
			return m_effect.wake_no_use_par;
		}
		if (m_effect.wake_no_use) {
			return 50;
		}
		return 0;
	}

	public byte getJammer()
	{
		return m_effect.jammer;
	}
	public bool isRunaway()
	{
		return m_effect.no_control;
	}
	
	public byte getRightness()
	{
		return m_effect.rightness;
	}

	public byte getCost()
	{
		// コスト消費無効化
		// 出力を％で表示
		return m_effect.cost;
	}

	public short getShipCost()
	{
		// コスト増減
		return m_effect.ship_cost;
	}

	public byte getShockDef()
	{
		// 衝撃属性防御
		// 発動率を％で表示
		return m_effect.shock_def;
	}

	public bool isRanawayMode2()
	{
		// 制御不能になった時のみ発動
		// defense,hit,speed,response
		return m_effect.first_runaway;
	}

	public byte getStun()
	{
		// スタン付与
		// ％表示
		return m_effect.stun;
	}
	public byte getStunTime()
	{
		return m_effect.stunTime;
	}
	public byte getAntiStun()
	{
		// スタン耐性付与
		return m_effect.anti_stun;
	}

	public byte getSubSheet()
	{
		// 副目標
		return m_effect.sub_sheet;
	}

	public bool isCombiShortAdd(){
		return m_effect.copy_combi_s_add;
	}
	public bool isCombiShortMulti(){
		return m_effect.copy_combi_s_multi;
	}
	public bool isCombiMiddleAdd(){
		return m_effect.copy_combi_m_add;
	}
	public bool isCombiMiddleMulti(){
		return m_effect.copy_combi_m_multi;
	}
	public bool isCombiLongAdd(){
		return m_effect.copy_combi_l_add;
	}
	public bool isCombiLongMulti(){
		return m_effect.copy_combi_l_multi;
	}

	/// <summary>
	/// These fixed-damage and fixed-hit values are returned as stored, with none of the wake, HP or
	/// runaway gating the stat getters apply.
	/// </summary>
	public int getFixingDamage()
	{
		return m_effect.fixing_damage;
	}
	public int getReceivesFixingDamage()
	{
		return m_effect.receives_fixing_damage;
	}
	public short getFixingHit()
	{
		return m_effect.fixing_hit;
	}

	public short getFixingAbs()
	{
		return m_effect.fixing_abs;
	}

	public int getUniformityDamageNullity()
	{
		return m_effect.uniformity_damage_nullity;
	}
	public float getUniformityDamagePar()
	{
		return m_effect.uniformity_damage_par;
	}
	public float getMultipleDamageNullity()
	{
		return m_effect.multiple_damage_nullity;
	}

	public float getFirstRoundReduction()
	{
		return m_effect.first_round_reduction;
	}

	public byte getExplosionPar()
	{
		return m_effect.explosion_par;
	}
	public byte getExplosionRange()
	{
		return m_effect.explosion_range;
	}
	public short getExplosionHit()
	{
		return m_effect.explosion_hit;
	}
	public byte getExplosionCount()
	{
		return m_effect.explosion_count;
	}
	public int getExplosionDamage()
	{
		return m_effect.explosion_damage;
	}


	/// <summary>
	/// These four filters feed isValidDamage, where 0 means the filter is unset.
	/// </summary>
	public byte getInvalidElem()
	{
		return m_effect.invalid_elem;
	}
	public byte getValidElem()
	{
		return m_effect.valid_elem;
	}

	public byte getInvalidType()
	{
		return m_effect.invalid_type;
	}
	public byte getValidType()
	{
		return m_effect.valid_type;
	}

	public short getFindContPlus()
	{
		// コンテナ発見率加算
		return m_effect.cont_find_plus;
	}
	public short getFindContMult()
	{
		// コンテナ発見率乗算
		return m_effect.cont_find_rate;
	}
	public short getContainerCollect()
	{
		// コンテナ固有戦方回収
		return m_effect.cont_collect;
	}

	public bool isAlwaysBullishess()
	{
		// 常時強気状態
		return (m_effect.bullish);
	}
	public int getTransformUnit()
	{
		return m_effect.transform_unit;
	}

	public float getBuffRepair()
	{
		return m_effect.buff_repair;
	}

	public float getBuffDamegePar()
	{
		return m_effect.debuff_damage_par;
	}
}
