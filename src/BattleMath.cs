/*
 * Static combat formulas shared by every caller, BattleMathV3 included. isRightness looks terrain
 * aptitude up in the Aptitude bitmask table and gives 0, 1 or 2. getTerrainParam turns that rating
 * into a multiplier. getHitRate builds a percentage from HIT_BASE, the hit and abs difference,
 * three-way, terrain and slayer evasion, clamps it to 5..100, and isHit rolls against it.
 * getDamagePoint takes getBaseDamage's result into calcDamage, which applies the modifiers in a
 * fixed order, then critical and a spread, and never returns below 1. The tables s_slayer and
 * s_rarityDamage are static and only count while their load call is in force.
 */
using System;
using IRes.Math;
using static PrilaLio.GameConnectProt;

/// <summary>
/// 戦闘の計算. 地形適性、命中、ダメージ、ユニット間の距離.
/// </summary>
public class BattleMath
{
	//命中の基本値(%)
	protected const int HIT_BASE = 90;
	//命中率の下限と上限(%)
	protected const int HIT_MIN = 5;
	protected const int HIT_MAX = 100;
	//クリティカルの基本値(%)
	protected const int CRITICAL_BASE = 5;
	//ダメージのぶれ幅(%)
	protected const int DAMAGE_SPREAD = 10;

	/// <summary>
	/// 適性の種類(getRightness)ごとの地形ビット. 1,2,4が宇宙,地上,水中で戦える、8,16,32がそこで得意.
	/// どちらのビットも無い地形は不得意.
	/// </summary>
	public static readonly int[] Aptitude = new int[] {
		1 | 2 | 4,		// 0:汎用
		8 | 2,			// 1:宇宙
		1 | 16 | 4,		// 2:地上
		2 | 32,			// 3:水中
		8 | 16,			// 4:宇宙・地上
		16 | 32,		// 5:地上・水中
		8 | 4,			// 6:宇宙・水中
		8 | 16 | 32,	// 7:全地形
	};

	/// <summary>
	/// ユニットのレアリティごとのダメージ補正(%). loadUnitRarityDataBaseの間だけ有効.
	/// </summary>
	protected static int[] s_rarityDamage = null;
	/// <summary>
	/// Indexed by rarity: 0 to 2 leave damage as is, 9 gives 115 (+15%), and rarities past index 9
	/// get no change because calcDamage checks the length.
	/// </summary>
	protected static readonly int[] RARITY_DAMAGE = new int[] { 100, 100, 100, 102, 104, 106, 108, 110, 112, 115 };

	/// <summary>
	/// レイドボス戦のボススレイヤー. 対象のユニットかキャラはボスへの攻撃と防御が上がる.
	/// </summary>
	protected static boss_slayer_data[] s_slayer = null;

	/// <summary>
	/// Replaces the whole table; until this call, or after unLoadDatabase, getSlayer returns null
	/// and no slayer bonus applies.
	/// </summary>
	public static void loadDatabase(boss_slayer_data[] slayer)
	{
		s_slayer = slayer;
	}

	public static void unLoadDatabase()
	{
		s_slayer = null;
	}

	/// <summary>
	/// Points at RARITY_DAMAGE; unLoadUnitRarityDataBase sets it back to null so the rarity step is
	/// skipped.
	/// </summary>
	public static void loadUnitRarityDataBase()
	{
		s_rarityDamage = RARITY_DAMAGE;
	}

	public static void unLoadUnitRarityDataBase()
	{
		s_rarityDamage = null;
	}

	/// <summary>
	/// 地形(1:宇宙 2:地上 3:水中)での適性. 2:得意 1:普通 0:不得意.
	/// </summary>
	public static int isRightness(int rightness, int location)
	{
		// An unknown aptitude type counts as normal (1) on any terrain.
		if (rightness < 0 || rightness >= Aptitude.Length)
		{
			return 1;
		}
		// Location 1 maps to slot 0 and 2 to slot 1; any other value, 0 included, falls through to
		// slot 2 (water).
		int slot = (location == 1) ? 0 : (location == 2) ? 1 : 2;
		int apti = Aptitude[rightness];
		// The strong bit (8 << slot) is tested before the able bit (1 << slot); e.g. type 2
		// (1|16|4) on ground finds 16 and gives 2, in space finds only 1 and gives 1, and type 3
		// (2|32) in space gives 0.
		if ((apti & (8 << slot)) != 0)
		{
			return 2;
		}
		if ((apti & (1 << slot)) != 0)
		{
			return 1;
		}
		return 0;
	}

	/// <summary>
	/// V3の機体はオプションパーツ込みの適性を使う.
	/// </summary>
	public static int isRightness(MachineParameter machine, int location)
	{
		MachineParameter_V3 v3 = machine as MachineParameter_V3;
		// A V3 machine's own getRightness is used; any other machine, for which the as-cast gives
		// null, uses the base getRightness.
		return isRightness(v3 != null ? (int)v3.getRightness() : (int)machine.getRightness(), location);
	}

	/// <summary>
	/// オプションパーツに適性の変更があればそちらを使う.
	/// </summary>
	public static byte getRightnessUnitAndOp(UnitObject unit, OpObject op)
	{
		// An op rightness of 0 means no override.
		if (op != null && op.getRightness() != 0)
		{
			return op.getRightness();
		}
		return unit.getRightness();
	}


	/// <summary>
	/// 二機の縁どうしの距離. 重なっていれば0.
	/// </summary>
	public static float getUnitToUnitRange(BattleUnit a, BattleUnit b)
	{
		// Center distance minus both sizes, e.g. centers 10 apart with sizes 3 and 4 give 3; when
		// the sizes add up to more than the distance, the result is 0.
		return Math.Max(0f, (float)Vector2.lenght(a.m_pos - b.m_pos) - a.getSize() - b.getSize());
	}

	/// <summary>
	/// 武器の種類から三すくみの射程(1:近 2:中 3:遠). レイドボス用の4から6は1から3に直す.
	/// </summary>
	protected static short getRangeType(short weaponType)
	{
		// Raid types 4..6 fold to 1..3, e.g. 5 becomes 2; any other value outside 1..3 becomes 0,
		// which has no three-way edge.
		short type = GameParameter.WeaponRangeSetting.getBaseAttribute(weaponType);
		if (type > 3 && type <= 6)
		{
			type -= 3;
		}
		return (type >= 1 && type <= 3) ? type : (short)0;
	}

	/// <summary>
	/// 地形による補正. 得意ならgood、不得意ならbadを返す.
	/// </summary>
	protected static float getTerrainParam(int rightness, BattleGameParam.TerrainReasonable.DataType good, BattleGameParam.TerrainReasonable.DataType bad)
	{
		// Rating 1 and any other value give the neutral 1f.
		if (rightness == 2)
		{
			return BattleGameParam.TerrainReasonable.getParam(good);
		}
		if (rightness == 0)
		{
			return BattleGameParam.TerrainReasonable.getParam(bad);
		}
		return 1f;
	}

	/// <summary>
	/// unitかそのキャラがボススレイヤーの対象なら、その設定.
	/// </summary>
	protected static boss_slayer_data getSlayer(BattleUnit unit)
	{
		if (s_slayer == null || unit == null)
		{
			return null;
		}
		foreach (boss_slayer_data s in s_slayer)
		{
			// Type-0 entries are skipped; the first match wins, and the unit id is tried before
			// the pilot's.
			if (s.type == 0)
			{
				continue;
			}
			if (s.appli_item_id == unit.m_machine.m_unit.getID() || (unit.m_machine.m_chara != null && s.appli_item_id == unit.m_machine.m_chara.getID()))
			{
				return s;
			}
		}
		return null;
	}

	/// <summary>
	/// 命中率(%). 命中と反応の差、三すくみ、地形、スキル、ボススレイヤーの回避を掛ける.
	/// </summary>
	public static int getHitRate(BattleUnit unit, BattleUnit target, float par, short lenType, byte element, int hit, int abs)
	{
		short atkType = getRangeType(lenType != 0 ? lenType : unit.m_machine.m_unit.getWeaponType());
		short defType = getRangeType(target.m_machine.m_unit.getWeaponType());
		// Half the hit-minus-abs difference moves the base, e.g. hit 40, skill 0 and abs 20 give
		// 90 + 10 = 100 before the multipliers.
		float rate = HIT_BASE + (hit + BattleScene.getSkillShotAddParam(unit, (byte)atkType, element) - abs) * 0.5f;
		rate *= BattleGameParam.ThreeWayDeadlock.getHitParam(atkType, defType);
		rate *= getTerrainParam(isRightness(unit.m_machine, BattleScene.getGround()), BattleGameParam.TerrainReasonable.DataType.HIT, BattleGameParam.TerrainReasonable.DataType.D_HIT);
		// The target's terrain divides the rate, so a target that holds good terrain lowers the
		// attacker's chance.
		rate /= getTerrainParam(isRightness(target.m_machine, BattleScene.getGround()), BattleGameParam.TerrainReasonable.DataType.ABS, BattleGameParam.TerrainReasonable.DataType.D_ABS);
		// Slayer evasion applies only when the attacker is the raid boss: abs_pow 200 halves the
		// rate, and a value of 0 or less is ignored.
		if (unit.isRaidBoss())
		{
			boss_slayer_data slayer = getSlayer(target);
			if (slayer != null && slayer.abs_pow > 0)
			{
				rate = rate * 100f / slayer.abs_pow;
			}
		}
		// par is applied last; the int cast truncates, e.g. 47.9 becomes 47, before the clamp to
		// 5..100.
		rate *= par;
		return Common.CLAMP(HIT_MAX, HIT_MIN, (int)rate);
	}

	/// <summary>
	/// 命中判定. 幸運命中のスキルが出れば必ず当たり、obj.m_isLuckyHitが立つ.
	/// </summary>
	public static bool isHit(BattleUnit unit, BattleUnit target, short lenType, byte element, DamageObject obj, float par = 1f)
	{
		short atkType = getRangeType(lenType != 0 ? lenType : unit.m_machine.m_unit.getWeaponType());
		// A lucky hit is checked before any roll; obj is flagged only when one is given.
		if (BattleScene.isLuckyHit(atkType, unit.getArmy()))
		{
			if (obj != null)
			{
				obj.m_isLuckyHit = true;
			}
			return true;
		}
		// This base version takes the hit and abs values from the units; BattleMathV3 uses the
		// machine's values instead.
		int rate = getHitRate(unit, target, par, lenType, element, unit.m_machine.m_unit.getWeaponHit(), target.m_machine.m_unit.getAbs());
		return GameParameter.getRandom(100) < rate;
	}

	public static bool isHit(BattleUnit unit, BattleUnit target, float par, short lenType = 0, byte element = 0)
	{
		return isHit(unit, target, lenType, element, null, par);
	}

	/// <summary>
	/// 爆発などユニットによらない攻撃の命中判定. hitから相手の反応の半分を引いた%.
	/// </summary>
	public static bool isHit(BattleUnit target, short hit)
	{
		// Half the target's abs, with integer division, comes off hit, e.g. hit 60 and abs 31 give
		// 60 - 15 = 45.
		int rate = Common.CLAMP(HIT_MAX, HIT_MIN, hit - target.m_machine.m_unit.getAbs() / 2);
		return GameParameter.getRandom(100) < rate;
	}

	/// <summary>
	/// 攻撃と防御からの基本ダメージ. 攻撃の二乗を攻撃と防御の和で割るので、防御が攻撃と同じなら半分.
	/// </summary>
	public static double getBaseDamage(double atk, double def)
	{
		// An attack of 0 or less gives 0, and a negative defence counts as 0, so the divisor is
		// always positive; e.g. atk 100 with def 100 gives 10000 / 200 = 50, and with def 0 it
		// gives 100.
		if (atk <= 0)
		{
			return 0;
		}
		return atk * atk / (atk + Math.Max(0, def));
	}

	/// <summary>
	/// ダメージを計算する. 戻り値の[0]がダメージ、[1]は0(固定ダメージ用).
	/// critical: クリティカルが出たか elemental: 三すくみ(1有利 -1不利 0なし) num: 何発目か
	/// style: 攻撃側の射程 snipeCriticalRate: クリティカル率(%) isAbsorption: 吸収されたか
	/// </summary>
	public static long[] getDamagePoint(BattleUnit unit, BattleUnit target, float par, short lenType, byte element, int number,
		out bool critical, out int elemental, out int num, out int style, out int snipeCriticalRate, out bool isAbsorption, bool isSpecial)
	{
		short atkType = getRangeType(lenType != 0 ? lenType : unit.m_machine.m_unit.getWeaponType());
		short defType = getRangeType(target.m_machine.m_unit.getWeaponType());
		// par scales attack before the base formula, so damage does not scale in step with par.
		double atk = unit.m_machine.getPower(unit) * par;
		double def = target.m_machine.getDefence(target);
		double dmg = getBaseDamage(atk, def);
		return calcDamage(unit, target, dmg, atkType, defType, lenType, element, number,
			out critical, out elemental, out num, out style, out snipeCriticalRate, out isAbsorption, isSpecial);
	}

	/// <summary>
	/// 基本ダメージに三すくみ、地形、レアリティ、ボススレイヤー、クリティカル、スキルの防御、ぶれを掛ける.
	/// </summary>
	protected static long[] calcDamage(BattleUnit unit, BattleUnit target, double dmg, short atkType, short defType, short lenType, byte element, int number,
		out bool critical, out int elemental, out int num, out int style, out int snipeCriticalRate, out bool isAbsorption, bool isSpecial)
	{
		num = number;
		style = atkType;
		isAbsorption = false;
		// Near beats far, mid beats near and far beats mid (1); the reverse pairs give -1, and
		// matching types or a type of 0 give 0.
		elemental = (atkType == 1 && defType == 3) || (atkType == 2 && defType == 1) || (atkType == 3 && defType == 2) ? 1
			: (defType == 1 && atkType == 3) || (defType == 2 && atkType == 1) || (defType == 3 && atkType == 2) ? -1 : 0;

		// Order: three-way, skill, then attacker terrain and defender terrain; the defender's
		// terrain multiplies here rather than divides.
		dmg *= BattleGameParam.ThreeWayDeadlock.getAttackParam(atkType, defType);
		dmg *= BattleScene.getSKillDamegaePar(unit, target, (byte)atkType, (byte)defType);
		dmg *= getTerrainParam(isRightness(unit.m_machine, BattleScene.getGround()), BattleGameParam.TerrainReasonable.DataType.ATTACK, BattleGameParam.TerrainReasonable.DataType.D_ATTACK);
		dmg *= getTerrainParam(isRightness(target.m_machine, BattleScene.getGround()), BattleGameParam.TerrainReasonable.DataType.DEFENCE, BattleGameParam.TerrainReasonable.DataType.D_DEFENCE);

		byte rarity = unit.m_machine.m_unit.getRarity();
		// Applies only while the rarity table is loaded, e.g. 200 damage at rarity 5 becomes 212.
		if (s_rarityDamage != null && rarity < s_rarityDamage.Length)
		{
			dmg = dmg * s_rarityDamage[rarity] / 100.0;
		}

		// ボススレイヤー: ボスへの攻撃はatk_pow%、ボスからの攻撃はdef_pow%で割る
		if (target.isRaidBoss())
		{
			// Only one branch runs; against the boss, the attacker's slayer entry scales damage,
			// e.g. atk_pow 150 turns 200 into 300, and a value of 0 or less is ignored.
			boss_slayer_data slayer = getSlayer(unit);
			if (slayer != null && slayer.atk_pow > 0)
			{
				dmg = dmg * slayer.atk_pow / 100.0;
			}
		}
		else if (unit.isRaidBoss())
		{
			boss_slayer_data slayer = getSlayer(target);
			if (slayer != null && slayer.def_pow > 0)
			{
				// Damage from the boss is divided by def_pow, e.g. def_pow 200 turns 300 into 150.
				dmg = dmg * 100.0 / slayer.def_pow;
			}
		}

		// The crit chance is clamped to 0..100 and handed back through snipeCriticalRate.
		snipeCriticalRate = Common.CLAMP(100, 0, CRITICAL_BASE + BattleScene.getSkillCritical(lenType, unit, element));
		// isSpecial forces a critical, and because of ||, no random number is drawn in that case.
		critical = isSpecial || GameParameter.getRandom(100) < snipeCriticalRate;
		if (critical)
		{
			dmg *= BattleParams.CRILTICAL_RATE;
		}

		dmg = BattleScene.getSkillDamage(dmg, target, lenType, element);
		// The factor is 90 plus getRandom(21), divided by 100, so a roll of 10 leaves damage
		// unchanged and each step moves it by 1%.
		dmg = dmg * (100 - DAMAGE_SPREAD + GameParameter.getRandom(DAMAGE_SPREAD * 2 + 1)) / 100.0;
		// Truncates and then floors at 1, so a hit always does at least 1; slot [1] is always 0
		// here.
		return new long[] { Math.Max(1L, (long)dmg), 0L };
	}

	/// <summary>
	/// 爆発など攻撃者によらないダメージ. 必殺技は防御を通さない. 爆発の軽減は呼び出し側(getExplosionRate)で行うので、
	/// スキルの防御は爆発以外にだけ掛ける.
	/// </summary>
	public static long[] getDamagePoint(BattleUnit target, long rawDmg, byte element, bool isExplosion, bool isSpecial)
	{
		// Special damage skips defence; otherwise it follows the base formula, e.g. raw 100
		// against def 300 gives 25.
		double dmg = isSpecial ? rawDmg : getBaseDamage(rawDmg, target.m_machine.getDefence(target));
		if (!isExplosion)
		{
			dmg = BattleScene.getSkillDamage(dmg, target, 0, element);
		}
		return new long[] { Math.Max(1L, (long)dmg), 0L };
	}
}
