/*
 * Fires one LandingBulletObject2 per attack position, each holding a lambda that builds the splash
 * list around the target when the bullet invokes it. The list always starts with the target, then
 * adds every other living unit whose edge lies within m_lenght of it. createObject sets the radius
 * to 120, and subclasses set their own after init.
 */
using System;

/** ワイド攻撃兵器 */
class LandingWideWeaponType2 : WeaponInterface
{
	protected float m_lenght;
	public LandingWideWeaponType2() : base() {}

	public static LandingWideWeaponType2 createObject(BattleAnimetionData data, BattleUnit unit, WeaponInterface.AddParam p)
	{
		LandingWideWeaponType2 temp = new LandingWideWeaponType2();
		temp.init(unit, data, p);
		temp.m_lenght = 120;
		return temp;
	}

	public override int attackAdd(ObjectManager manager, BattleUnit temp)
	{
		var list = new System.Collections.Generic.List<BattleObject>();

		for (int i = 0; i < m_data.attackNum(); ++i) {
			BattleObject effect;
			// Attack positions are one-based, so -1 converts them to indices into the sequence
			// info and fire animation slots.
			effect = LandingBulletObject2.createObject(manager, m_unit, temp, m_data,
				                  m_unit.draw_obj.m_player.getSeqInfoNow()[m_data.getAttackPos()[i] - 1], () => getTargetListWideWeapon(m_unit, temp, m_data), m_addParam);
			list.Add(effect);
			m_unit.addFireAnim(m_data.m_fireAnim,
				(short)(m_data.getAttackPos()[i] - 1), null, this, true, true, false);
		}

		linkObjects(ref list);

		addObjects(manager, ref list);

		if (list.Count > 0)
			return 3;
		return 0;
	}
	/**
	 * ワイド判定
	 * @param	unit	攻撃を行っているユニット
	 * @param	target	攻撃対象
	 * @param	data	攻撃情報
	 */
	private BattleUnit[] getTargetListWideWeapon(BattleUnit unit, BattleUnit target, BattleAnimetionData data)
	{
		var hit_list = new System.Collections.Generic.List<BattleUnit>();
		var target_list = unit.m_manager.getTargets(unit.getArmy());

		// The target is always first in the list and is excluded from the loop.
		hit_list.Add(target);

		//ターゲットに攻撃が当たるのなら範囲内のユニットも攻撃が当たる
		for (int i = 0; i < target_list.Count; ++i) {
			if (!target_list[i].isAlive())
				continue;

			if (target_list[i] == target)
				continue;

			// Distance minus size is the gap to the unit's edge; with radius 120, a unit of size
			// 10 at distance 125 is hit (115), but at 130 it is skipped.
			if (m_lenght <= IRes.Math.Vector2.lenght(target_list[i].m_pos - target.m_pos) - target_list[i].getSize())
				continue;

			hit_list.Add(target_list[i]);
		}

		return hit_list.ToArray();
	}
}
