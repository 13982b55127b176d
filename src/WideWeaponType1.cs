/*
 * Creates a wide-area weapon that, for each attack slot in the animation data, fires one
 * projectile at the given target and at every other living enemy that is in range and inside a
 * cone around the unit's facing. createObject runs init and sets the cone angle, then attackAdd
 * builds the projectiles, queues their animations and links them.
 */
using System.Collections.Generic;
using IRes.Math;

/// <summary>
/// 複数飛距離武器。タイプ１
/// </summary>
class WideWeaponType1 : WeaponInterface
{
	protected float m_dir;

	public WideWeaponType1()
	{
	}

	public static WideWeaponType1  createObject(BattleAnimetionData data, BattleUnit unit, AddParam p)
	{
		WideWeaponType1 i = new WideWeaponType1();
		i.init(unit, data, p);

		// Cone half-angle in degrees, checked in getTargetListWideWeapon.
		i.m_dir = 30.0f;

		return i;
	}

	/** 発射物子を作成
		@oaram manager	 バトルマネージャ
		@param temp		 目標ユニット
	 */

	public override int attackAdd(ObjectManager manager, BattleUnit temp)
	{

		List<BattleObject> objs = new List<BattleObject>();

		for (int i = 0; i < m_data.attackNum(); i++)
		{
			// The target list is rebuilt for every shot.
			BattleUnit[] temps = getTargetListWideWeapon(m_unit, temp, m_data);

			BattleObject o = null;

			// Attack positions are 1-based, so 1 is subtracted to index the current sequence info.
			o = WideWeaponObject.createObject(manager, m_unit, m_data, m_unit.draw_obj.m_player.getSeqInfoNow()[m_data.getAttackPos()[i] - 1], m_addParam, temps);

			objs.Add(o);

			m_unit.addFireAnim(m_data.m_fireAnim, (short)(m_data.getAttackPos()[i] - 1), null, this);
			// Only the bullet animation gets the projectile's callback.
			m_unit.addFireAnim(m_data.m_bulletAnim, (short)(m_data.getAttackPos()[i] - 1), ((WideWeaponObject)o).fireAnimCallBack, this);

		}

		linkObjects(ref objs);

		// MISS is returned only when attackNum is zero or less.
		if (objs.Count > 0)
		{
			return (int)AttackResult.OBJECT_OR_HIT;
		}

		return (int)AttackResult.MISS;
	}

	/** ターゲットリストを取得
		@param unit		攻撃元ユニット
		@param target	目標ユニット
		@param data		アニメーションデータ
		@return			ターゲットリスト
		*/
	private BattleUnit[] getTargetListWideWeapon(BattleUnit unit, BattleUnit target, BattleAnimetionData data)
	{
		List<BattleUnit> temps = new List<BattleUnit>();

		List<BattleUnit> all = unit.m_manager.getTargets(unit.getArmy());

		// The main target goes first and skips the death, range and cone checks.
		temps.Add(target);

		float deg = m_dir;

		for (int i = 0; i < all.Count; i++)
		{

			if (all[i].m_state == (int)BattleUnit.State.DEATH || all[i].m_nowHP == 0)
			{
				continue;
			}
			if (all[i] == target)
			{
				continue;
			}
			// Range is measured between edges: a distance of 10 with sizes 2 and 3 gives 5.
			if (Vector2.lenght(all[i].m_pos - unit.m_pos) - (all[i].getSize() + unit.getSize()) > data.param.range)
			{
				continue;
			}

			Vector3 dist = Vector3.normal(new Vector3(all[i].m_pos.x - unit.m_pos.x, all[i].m_pos.y - unit.m_pos.y, 0.0f));

			Vector3 vf;
			// Units drawn with two or fewer sequences take their facing from fire_dirs2.
			if (m_unit.draw_obj.GetNumSeq() <= 2)
			{
				vf = new Vector3(0, -1, 0) * Matrix44.createRotationZDeg(BattleUnit.fire_dirs2[unit.draw_obj.GetSeqIndex()]);
			}
			else
			{
				vf = new Vector3(0, -1, 0) * Matrix44.createRotationZDeg(BattleUnit.fire_dirs[unit.draw_obj.GetSeqIndex()]);
			}

			if (Common.GET_DEGREE(Common.ABS((Vector3.CompAngle(dist, vf)))) > deg)
			{
				continue;
			}
			temps.Add(all[i]);

		}

		return temps.ToArray();
	}
}
