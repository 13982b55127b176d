/// <summary>
/// V3の戦闘計算. 命中とダメージはMachineParameter_V3の値(エース、アビリティ込み)で行い、残りはBattleMathと同じ.
/// </summary>
public class BattleMathV3 : BattleMath
{
	/// <summary>
	/// Takes an OpObject_V3; a non-zero op rightness wins over the unit's.
	/// </summary>
	public static byte getRightnessUnitAndOp(UnitObject unit, OpObject_V3 op)
	{
		if (op != null && op.getRightness() != 0)
		{
			return op.getRightness();
		}
		return unit.getRightness();
	}

	protected static MachineParameter_V3 getMachine(BattleUnit unit)
	{
		// A plain cast, so a unit whose machine is not MachineParameter_V3 throws
		// InvalidCastException.
		return (MachineParameter_V3)unit.m_machine;
	}

	/// <summary>
	/// Uses new rather than override, so only calls made through BattleMathV3 reach this version;
	/// BattleMath's other isHit overload still calls the base one.
	/// </summary>
	public static new bool isHit(BattleUnit unit, BattleUnit target, short lenType, byte element, DamageObject obj, float par = 1f)
	{
		short atkType = getRangeType(lenType != 0 ? lenType : getMachine(unit).m_unit.getWeaponType());
		if (BattleScene.isLuckyHit(atkType, unit.getArmy()))
		{
			if (obj != null)
			{
				obj.m_isLuckyHit = true;
			}
			return true;
		}
		int hit = getMachine(unit).getHit(unit);
		// A positive m_addParam.hit replaces the machine hit outright rather than adding to it.
		if (obj != null && obj.m_addParam.hit > 0)
		{
			hit = obj.m_addParam.hit;
		}
		int rate = getHitRate(unit, target, par, lenType, element, hit, getMachine(target).getAbs(target));
		return GameParameter.getRandom(100) < rate;
	}

	/// <summary>
	/// ダメージを計算する. 戻り値の[0]がダメージ、[1]は0.
	/// powerは武器ごとの威力(エースの武器)で、0でなければ機体の威力に足す.
	/// luckyhit: クリティカルが出たか battleMsg: 地形適性 hitrank: 三すくみ hitDisplay: クリティカル率(%)
	/// aceSkillMsg: エースの攻撃なら1 po: 吸収されたか
	/// </summary>
	public static long[] getDamagePoint(BattleUnit unit, BattleUnit target, float par, short lenType, byte element, int number,
		out bool luckyhit, out int battleMsg, out int hitrank, out int hitDisplay, out int aceSkillMsg, out bool po, bool isSpecial, int power)
	{
		MachineParameter_V3 machine = getMachine(unit);
		short atkType = getRangeType(lenType != 0 ? lenType : machine.m_unit.getWeaponType());
		short defType = getRangeType(getMachine(target).m_unit.getWeaponType());
		// The weapon power is added before par scales it, e.g. machine 120, power 30 and par 0.5
		// give 75.
		double atk = (machine.getPower(unit, element, atkType) + power) * par;
		double def = getMachine(target).getDefence(target);
		double dmg = getBaseDamage(atk, def);
		int num;
		int style;
		battleMsg = isRightness(machine, BattleScene.getGround());
		// 1 only for a BattleUnitV3 whose m_IsAceUnit is set.
		aceSkillMsg = (unit is BattleUnitV3 && ((BattleUnitV3)unit).m_IsAceUnit) ? 1 : 0;
		// calcDamage's outputs are renamed: critical to luckyhit, three-way to hitrank, crit
		// chance to hitDisplay and absorption to po; num and style are dropped.
		return calcDamage(unit, target, dmg, atkType, defType, lenType, element, number,
			out luckyhit, out hitrank, out num, out style, out hitDisplay, out po, isSpecial);
	}
}
