/*
 * Fires one beam per attack position at an angle toward the target and applies damage only when
 * the fire animation reports an "attack" event. Each event adds the units inside the beam to a
 * shared, de-duplicated hit_list, and when the event count reaches attackNum every listed unit is
 * rolled once for a hit. m_dir is shared state: attackAdd writes it, getTargetList reads it when
 * the callback runs, and getFireDir returns it. m_flag controls whether fireLineDraw shows an
 * aiming line and whether isRequestUpdate blocks further action while the beam animation plays.
 */
using System;
using System.Collections.Generic;
using IRes.Math;
using ZenleVo;
using static SpriteAnimetion;

/**
 * 大型ビーム兵器
 */
public class LargeBeamWeapon : WeaponInterface, IFireLineBeam
{
	[Flags]
	public enum Flag
	{
		FLAG_NONE = 0x00,
		FLAG_LINE = 0x01,		//照射ラインを表示する
		FLAG_WAIT = 0x02,		//照射が終了するまで追加の行動はできない

		FLAG_ALL = 0x03,		//ライン表示 + ウェイトタイプ
	}

	protected ObjectManager m_manager;
	/// <summary>
	/// Beam angle from getAngleOfFire, signed by getLineToPointLeftRight.
	/// </summary>
	protected float m_dir;
	protected float m_color;
	protected Flag m_flag;
	public LargeBeamWeapon() : base() {}

	public new static LargeBeamWeapon createObject(BattleAnimetionData data, BattleUnit unit, WeaponInterface.AddParam p, Flag flag = Flag.FLAG_ALL)
	{
		LargeBeamWeapon temp = new LargeBeamWeapon();
		temp.m_flag = flag;
		temp.init(unit, data, p);
		return temp;
	}

	public override int attackAdd(ObjectManager manager, BattleUnit temp)
	{
		int result = 0;
		m_manager = manager;

		var hit_list = new List<BattleUnit>();

		int attack_num = m_data.attackNum();
		int attack_count = 0;
		for (int i = 0; i < m_data.attackNum(); ++i) {
			// With two or more beams, the angle is measured from the unit centre; with one, it is
			// measured from the muzzle, which is the draw position plus the bullet offset.
			if (m_data.attackNum() >= 2) {
				m_dir = m_unit.getAngleOfFire(new Vector3(0.0f, -1.0f, 0.0f), m_unit.m_pos, temp.m_pos)
						* m_unit.getLineToPointLeftRight(new Vector3(0, -1, 0), m_unit.m_pos, temp.m_pos);
			} else {
				var pos = m_unit.getbulletPos((short) i);
				m_dir = m_unit.getAngleOfFire(new Vector3(0.0f, -1.0f, 0.0f), new Vector2(m_unit.draw_obj.m_pos.x + pos.m_posX, m_unit.draw_obj.m_pos.y + pos.m_posY), temp.m_pos)
						* m_unit.getLineToPointLeftRight(new Vector3(0, -1, 0), new Vector2(m_unit.draw_obj.m_pos.x + pos.m_posX, m_unit.draw_obj.m_pos.y + pos.m_posY), temp.m_pos);
			}

			// A C# for-loop variable is shared by every closure, so each callback needs its own
			// copy of the index.
			int index_temp = i;
			m_unit.addFireAnim(m_data.m_fireAnim, (short) (m_data.getAttackPos()[i] - 1),
				(string str) =>
				{
					if (str.Contains("attack")) {
						hit_list.AddRange(getTargetList(m_unit, (short)index_temp));
						// Distinct stops a unit crossed by several beams from being rolled more
						// than once.
						PsUtility.Distinct(hit_list);
						attack_count++;
						// Damage is resolved once, on the last event; with attackNum 2 the first
						// event only gathers units, and the second gathers more and then rolls
						// them all.
						if (attack_count == attack_num) {
							hit_list.ForEach((BattleUnit hit) => {
								var dObj = new DamageObject(m_unit, hit, m_data.m_damagePar, m_addParam, true);
								if (m_data != null && hit.m_nowHP > 0 && BattleMath.isHit(m_unit, hit, (short)m_addParam.lenType, m_addParam.element, dObj)) {
									m_manager.add(EffectObject.createObject(m_data, hit.m_pos, hit, dObj));
								}
								else
									dObj.attackMissAction(hit, false);
							});
						}
					}
				}, this, true, true, false, this, false, m_dir);

			// result stays 0 only when attackNum is zero.
			result = 3;
		}
		return result;
	}

	public virtual void fireLineDraw()
	{
		if ((m_flag & Flag.FLAG_LINE) == 0)
			return;

		var target = m_unit.getTarget();

		if (target == null)
			return;

		// Previews the next attack, so the loop uses getNextAttackNum and picks the centre or
		// muzzle origin by the same rule as attackAdd.
		for (int i = 0; i < m_data.getNextAttackNum(); ++i) {
			float dir = 0.0f;
			var pos = m_unit.getbulletPos((short) i);

			if ( m_data.getNextAttackNum() >= 2) {
				dir = m_unit.getAngleOfFire(new Vector3(0f, -1f, 0f), m_unit.m_pos, target.m_pos)
					  * m_unit.getLineToPointLeftRight(new Vector3(0, -1, 0), m_unit.m_pos, target.m_pos);
			}
			else {
				dir = m_unit.getAngleOfFire(new Vector3(0.0f, -1.0f, 0.0f), new Vector2(m_unit.draw_obj.m_pos.x + pos.m_posX, m_unit.draw_obj.m_pos.y + pos.m_posY), target.m_pos)
					  * m_unit.getLineToPointLeftRight(new Vector3(0, -1, 0), new Vector2(m_unit.draw_obj.m_pos.x + pos.m_posX, m_unit.draw_obj.m_pos.y + pos.m_posY), target.m_pos);
			}

			// Army 0 lines are drawn faint (0.1) on the enemy line render path.
			bool isEnemy = m_unit.m_army == 0;

			// The quad spans speed/2 on either side and 960 units along the beam before it is
			// rotated by dir and moved to the muzzle, so param.speed is the beam width. The last
			// argument is the charge progress nowTime/nextTime, or 0 at the start.
			IRes2DManager.drawSprite(string.Empty, -m_data.param.speed * 0.5f, -960, m_data.param.speed * 0.5f, 0, 5, Matrix44.createRotationZ(dir) * Matrix44.createTranslate(m_unit.draw_obj.m_pos.x + pos.m_posX, m_unit.draw_obj.m_pos.y + pos.m_posY, 0), isEnemy ? 0.1f : 1.0f, isEnemy ? 0.1f : 0, isEnemy ? RenderPath.ENEMY_LINE : RenderPath.NORMAL,
				m_data.getNowTime() == 0 ? 0.0f : (m_data.getNowTime() / m_data.getNextTime()));

		}
	}

	private BattleUnit[] getTargetList(BattleUnit unit, short index = -1)
	{
		var hit_list = new List<BattleUnit>();
		var target_list = unit.m_manager.getTargets(unit.getArmy());
		// The origin defaults to the unit centre; a non-negative index moves it to that muzzle.
		var pos = new Vector2(m_unit.m_pos);

		if (index != -1) {
			var spr_info = m_unit.getbulletPos(index);
			pos.copy(unit.draw_obj.m_pos.x + spr_info.m_posX, unit.draw_obj.m_pos.y + spr_info.m_posY);
		}

		// The beam direction is the downward unit vector rotated by the current m_dir.
		var target_dir_vec2 = new Vector3(0.0f, -1.0f, 0.0f) * Matrix44.createRotationZ(m_dir);

		foreach(var t in target_list) {
			// The current target is checked after the loop, without the state and HP filters.
			if (t == unit.getTarget())
				continue;

			if (t.m_state == BattleUnit.STAND)
				continue;

			if (t.m_nowHP <= 0)
				continue;

			// Hit if the unit, with its size reduced to 80%, overlaps a band of half-width speed/2
			// along the beam from the origin.
			if (m_unit.isInsideTarget(target_dir_vec2, pos, t.m_pos, 0.0f, m_unit.m_weapon.getParam().param.speed * 0.5f, t.getSize() * 0.8f))
				hit_list.Add(t);

		}

		if (unit.getTarget() != null) {
			BattleUnit target = unit.getTarget();
			if (m_unit.isInsideTarget(target_dir_vec2, pos, target.m_pos, 0.0f, m_unit.m_weapon.getParam().param.speed * 0.5f, target.getSize() * 0.8f))
				hit_list.Add(target);
		}


		return hit_list.ToArray();
	}

	public float getFireDir()
	{
		return m_dir;
	}

	public override bool isRequestUpdate()
	{
		// With FLAG_WAIT set, the weapon reports ready only after the unit has no animation owned
		// by this weapon.
		if ((m_flag & Flag.FLAG_WAIT) != 0) {
			return m_unit.hasAnime(this) == false;
		}

		return true;
	}
}
