/*
 * Fires one MultiLandingWideObject per attack position at a target that changes with a phase
 * counter. Phase 0 uses the given target; later phases pick from MultiLockManager.selectAimTarget
 * by m_current modulo the selection size. m_current cycles through NumPhase. Option 0 sets the
 * splash range (default 120) and option 1 turns on forced hits. selectTarget returns the target
 * plus every living unit of its army within m_expRange plus that unit's size.
 */
using System.Collections.Generic;

/** ワイド攻撃兵器 */
public class MultiLandingWideWeapon : WeaponInterface
{
	private MultiLockManager m_mlManager;
	private int m_expRange;
	private bool m_forcedHit;
	private int m_current;

	public static MultiLandingWideWeapon createObejct(BattleAnimetionData data, BattleUnit unit, WeaponInterface.AddParam p)
	{
		var temp = new MultiLandingWideWeapon();
		temp.init(unit, data, p);
		// param.nock_back is passed to MultiLockManager as sameTimeout.
		var sameTimeout = data.param.nock_back;
		temp.m_mlManager = MultiLockManager.createObject(temp, data.param.frame, sameTimeout);
		temp.m_expRange = data.getOption(0, 120);
		temp.m_forcedHit = (data.getOption(1, 0) != 0);
		return temp;
	}

	public override int attackAdd(ObjectManager manager, BattleUnit temp)
	{
		BattleUnit target = temp;
		if ( m_current > 0) {
			var selected = m_mlManager.selectAimTarget(temp); 
			// With m_current 3 and two selected units, index 1 is chosen.
			target = selected[m_current % selected.Count];
		}
		var list = m_data.getAttackPos();
		var objList = new List<BattleObject>();
		for (var i = 0; i < list.Count; ++i) {
			var index = (short) (list[i] - 1);
			var info = m_unit.getbulletPos(index);
			// The lambda captures this call's target, so the splash centres on it whenever the
			// projectile resolves.
			var obj = MultiLandingWideObject.createObject(manager, m_unit, target, m_data, () => selectTarget(target), info, m_addParam, m_forcedHit);
			objList.Add(obj);
			m_unit.addFireAnim(m_data.m_fireAnim, index, null, this, true, true, false);
		}

		linkObjects(objList);
		addObjects(manager, objList);
		// With NumPhase 3, the phase runs 0, 1, 2 and back to 0.
		m_current = (m_current + 1) % m_mlManager.NumPhase;

		return 3;
	}

	public List<BattleUnit> selectTarget(BattleUnit target)
	{
		var result = new List<BattleUnit>();
		var forces = target.m_manager.getArrys(target.getArmy());
		result.Add(target);
		for (var i = 0; i < forces.Count; ++i) {
			var unit = forces[i];
			if (unit == target || !unit.isAlive())
				continue;
			var xx = unit.m_pos.x - target.m_pos.x;
			var yy = unit.m_pos.y - target.m_pos.y;
			var exp = m_expRange + unit.getSize();
			// Inclusive and squared; range 120 and size 30 give 150, so a unit offset by (90, 120)
			// is exactly 150 away and is included.
			if (xx*xx + yy*yy <= exp*exp)
				result.Add(unit);
		}
		return result;
	}
}
