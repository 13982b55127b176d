/*
 * Holds one wide-area attack against several targets, each with its own damage object, and
 * resolves all of them together when the animation callback reports the attack event.
 */
using System.Collections.Generic;
using System.Linq;
using IRes.Math;
using ZenleVo;
/// <summary>
/// 広範囲系の兵器の動作するクラス
/// </summary>
internal class WideWeaponObjectV3 : AttackObjectBase
{
	List<BattleUnit> m_target;
	List<DamageObjectV3> m_damageObject;

	public static WideWeaponObjectV3 createObject(ObjectManager manager, BattleUnit unit,
		BattleAnimetionData data, SpriteAnimetion.OSpriteInfo info, WeaponInterface.AddParam p, params BattleUnit[] target)
	{
		// Targets and damage objects are built in the same order, one damage object for each
		// target.
		return new WideWeaponObjectV3() {
			m_manager = manager,
			m_unit = unit,
			m_target = target.ToList(),
			m_data = data,
			m_damageObject = target.Select(v => new DamageObjectV3(unit, v, data.m_damagePar, p, true, false, false)).ToList()
		};
	}

	//攻撃タイミング
	public void fireAnimCallBack(string str)
	{
		// Other animation events are ignored; the object ends only after the attack event.
		if (str.Contains("attack")) {
			PsUtility.ForEach(m_target, m_damageObject, (BattleUnit unit, DamageObjectV3 dmg) => {

				// A target already at 0 HP or missed gets the miss action instead of an effect.
				if (unit.m_nowHP > 0 && this.isHit(unit, dmg)) {
					if (m_data != null)
						m_manager.add(EffectObjectV3.createObject(m_data, unit.m_pos, unit, dmg));
				}
				else {
					dmg.attackMissAction(unit, false);
				}
			});

			m_end = true;
		}
	}

	public bool isHit(BattleUnit target, DamageObject obj, float par = 1f)
	{
		var p = obj.m_addParam;
		return BattleMathV3.isHit(m_unit, target, (short)p.lenType, p.element, obj, par);
	}
}
