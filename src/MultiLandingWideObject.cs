/*
 * A projectile that starts at a muzzle position and, on each update, moves param.speed straight
 * toward its target. On contact it either spawns an EffectObject carrying m_damage or plays a
 * miss, and it ends its linked siblings so that one projectile resolves the volley. When
 * m_damage's hit callback receives a "damage" or "attack" string, it calls targetSelector again
 * and damages every returned unit: the primary target always hits, and the others must pass isHit.
 */
using System;
using System.Collections.Generic;
using static SpriteAnimetion;
using UnityEngine;
using IRes.Math;

public class MultiLandingWideObject : AttackObjectBase
{
	private SpriteAnimeObject m_anim = new SpriteAnimeObject();
	/// <summary>
	/// Other projectiles from the same volley, filled by setLink.
	/// </summary>
	private List<MultiLandingWideObject> m_sibling = new List<MultiLandingWideObject>();
	private BattleUnit m_target;
	private DamageObject m_damage;
	/// <summary>
	/// When true, contact skips the hit roll and always spawns the effect.
	/// </summary>
	private bool m_forcedHit;

	public static MultiLandingWideObject createObject(ObjectManager manager, BattleUnit owner, BattleUnit target, BattleAnimetionData data,
		Func<List<BattleUnit>> targetSelector, OSpriteInfo info, WeaponInterface.AddParam p, bool forcedHit)
	{
		var temp = new MultiLandingWideObject();

		temp.m_manager = manager;
		temp.m_unit = owner;
		temp.m_target = target;
		temp.m_data = data;
		temp.m_pos.set(
			info.m_posX + owner.draw_obj.m_pos.x, 	// x
			info.m_posY + owner.draw_obj.m_pos.y,		// y
			0.0f									// z
		);

		// --- Animationを設定する ---
		var anim = temp.m_anim;
		anim.copy(data.m_bulletAnim);
		var v = temp.m_pos;
		anim.m_pos.Set(v.x, v.y, v.z);
		anim.ChangeSeq(0);
		anim.Update();

		temp.m_first = ((info.m_flip & (uint)OSPRITE_LOAD_FLAG.FOCUS_Y) == (uint)OSPRITE_LOAD_FLAG.FOCUS_Y);
		temp.m_damage = new DamageObject(owner, target, data.m_damagePar, p, true, false, false);
		temp.m_damage.temp_hitcallBack = (string w) => {
			if (w.Contains("damage") || w.Contains("attack")) {
				// A target that is already dead suppresses all splash damage.
				if (target.m_state == BattleUnit.DIE || target.m_nowHP <= 0)
					return;

				// The selector runs at callback time, so the splash uses the positions at impact.
				var units = targetSelector();
				for (var i = 0; i < units.Count; ++i) {
					var esp = units[i];
					var damage = new DamageObject(owner, esp, data.m_damagePar, p, true, false, false);
					// The primary target bypasses the roll; splash units roll isHit at a 1.0
					// factor.
					if (esp == target || BattleMath.isHit(owner, esp, (short) p.lenType, p.element, damage, 1.0f)) {
						damage.attackHitAction(esp, 0, false);
					} else {
						damage.attackMissAction(esp, false);
					}
				}
			}
		};
		temp.m_forcedHit = forcedHit;
		return temp;
	}

	public override void update()
	{
		if (m_end)
			return;

		// A target that is standing or dead ends the projectile without damage or a miss.
		if (m_target.m_state == BattleUnit.STAND || m_target.m_state == BattleUnit.DIE) {
			m_end = true;
			return;
		}

		var xx = m_target.m_pos.x - m_pos.x;
		var yy = m_target.m_pos.y - m_pos.y;
		// Squared distances avoid a square root; a size of 50 gives r = 45, so contact happens
		// when the distance drops below 45.
		var dis = xx * xx + yy * yy;
		var r = m_target.getSize() * 0.9f;
		if (dis < r*r) {
			if (m_forcedHit || isHit(m_target, m_damage, 1.0f)) {
				m_manager.add(EffectObject.createObject(m_data, new IRes.Math.Vector2(m_pos.x, m_pos.y), m_target, m_damage));
			} else {
				m_damage.attackMissAction(m_target, false);
			}
			// Ending the siblings stops the rest of the volley from hitting again.
			m_sibling.ForEach(v => v.m_end = true);
			m_end = true;
			return;
		}

		// xx/rr and yy/rr form the unit direction, so each step moves exactly param.speed.
		var rr = Mathf.Sqrt(dis);
		m_pos.x += xx / rr * m_data.param.speed;
		m_pos.y += yy / rr * m_data.param.speed;
		m_anim.m_pos.Set(m_pos.x, m_pos.y, 0.0f);
		m_anim.m_dir.z = Mathf.Atan2(yy, xx) + Mathf.PI / 2;	// 画像に向きを付ける
		m_anim.Update();
	}

	public override void draw()
	{
		m_anim.Draw();
	}

	public override void setLink(BattleObject obj)
	{
		// obj must be a MultiLandingWideObject; the cast throws InvalidCastException otherwise.
		m_sibling.Add((MultiLandingWideObject)obj);
	}
}
