/*
 * A single funnel beam that moves m_speed units each update and deals damage on contact. In
 * penetrating mode it flies straight along the angle fixed at creation and hits each overlapping
 * enemy at most once, tracked in m_hits. Otherwise it re-aims at its target every update and ends
 * on the first hit or miss, or when the target has no HP or is deleted. In both modes it ends once
 * it leaves the 720 by 960 field.
 */
using System.Collections.Generic;
using UnityEngine;
using IRes;
using ZenleVo;

/// <summary>
/// ビームファンネルのビーム
/// </summary>
public class BeamFunnelBeamObject: AttackObjectBase
{
	private BeamFunnelBeamObject() { }
	
	public static BeamFunnelBeamObject createObject(WeaponInterface weapon, BattleUnit target, Vector2 startPos, ObjectManager manager, SpriteAnimetion.OSpriteInfo info, float dirOffs, bool penetrate, bool multiShot = false) {
		BeamFunnelBeamObject ret = new BeamFunnelBeamObject();
		ret.m_weapon = weapon;
		ret.m_unit = weapon.m_unit;
		ret.m_target = target;
		// m_first is true when the sprite flip flags have the value-2 bit set.
		ret.m_first = (info.m_flip & 2) != 0 ? true : false;
		ret.m_pos = new IRes.Math.Vector3(startPos.x, startPos.y, 0);
		ret.m_manager = manager;
		if(null != weapon.m_data.m_subBulletAnim) {
			ret.m_anim.copy(weapon.m_data.m_subBulletAnim[0]);
		} else {
			ret.m_anim.LoadFromFile(GameResourcesRoot.EFFECT_PATH + "attack/" + "2009" + "_a.bytes");
		}
		ret.m_anim.m_pos = startPos;
		ret.m_anim.ChangeSeq(0);
		ret.m_penetrate = penetrate;
		ret.m_data = weapon.m_data;
		IRes.Math.Vector2 vec;
		// Otherwise the angle is measured from the beam's own start point, so beams from different
		// points converge on the target.
		if(multiShot) {
			vec = target.m_pos - weapon.m_unit.m_pos;	// マシンは同じ角度で飛んでくる
		} else {
			vec = target.m_pos - new IRes.Math.Vector2(ret.m_pos.x, ret.m_pos.y);
		}
		// dirOffs is given in degrees and is added to the aim angle in radians.
		float rad = Mathf.Atan2(vec.y,vec.x) + dirOffs*Mathf.Deg2Rad;
		// The sprite's rotation is the travel angle minus 90 degrees.
		ret.m_anim.m_dir.z = rad - Mathf.PI*0.5f;
		ret.m_dir.Set(Mathf.Cos(rad), Mathf.Sin(rad));
		ret.m_anim.Update();
		// The speed is twice nock_back, with 16 used when that is zero; for example, a nock_back
		// of 5 moves the beam 10 units per update.
		ret.m_speed = weapon.m_data.param.nock_back*2;
		if(0 == ret.m_speed) { ret.m_speed = 16; }
		return ret;
	}
	
	// update
	public override void update() {
		if(m_end) { return; }
		if((m_pos.x > 720.0f)||(m_pos.x < 0.0f)
		   ||(m_pos.y > 960.0f)||(m_pos.y < 0.0f)){
			m_end = true;
			return;
		}
		// Candidates are fetched around the position before this update's move, and the hit test
		// below uses the moved position.
		List<BattleUnit> list = BattleScene.UnitMassManager.getTargetList(m_pos.x,m_pos.y);
		if(m_penetrate) {
			Vector2 mov = m_dir*m_speed;
			m_pos.set(m_pos.x + mov.x, m_pos.y + mov.y, m_pos.z);
			m_anim.m_pos.Set(m_pos.x, m_pos.y, m_pos.z);
			m_anim.Update();
			list.ForEach(
				delegate(BattleUnit v) {
					if(v.getArmy() == m_unit.getArmy() || 0 >= v.m_nowHP || BattleUnit.STATE.DELETE == v.m_state) { return; }
					if(m_hits.Contains(v)) { return; }
					
					// A unit counts as touched within 90% of its size, compared squared to avoid a
					// root. For example, size 20 gives r 18 and a hit when the squared distance is
					// below 324.
					float r = v.getSize()*0.9f;
					Vector2 _vec = new Vector2(v.m_pos.x - m_pos.x, v.m_pos.y - m_pos.y);
					if(r*r > _vec.sqrMagnitude) {
						DamageObject dam = new DamageObject(m_unit,v,m_data.m_damagePar,m_weapon.m_addParam,true,false,false);
						if(isHit(v,dam)) {
							m_manager.add(EffectObject.createObject(m_data,new IRes.Math.Vector2(m_pos.x,m_pos.y),v,dam));
						} else {
							dam.attackMissAction(v, false);
						}
						m_hits.Add(v);
					}
				});
		} else {
			// ターゲットに向かって飛んでいく
			m_dir = ((PsIRes.ToUVec(m_target.m_pos) - PsIRes.ToUVec(m_pos))).normalized;
			Vector2 mov = m_dir*m_speed;
			m_pos.set(m_pos.x + mov.x, m_pos.y + mov.y, m_pos.z);
			m_anim.m_pos.Set(m_pos.x, m_pos.y, m_pos.z);
			m_anim.m_dir.z = Mathf.Atan2(m_dir.y,m_dir.x) - Mathf.PI*0.5f;
			m_anim.Update();
			// This check runs after the move, so the beam still advances on the update in which
			// its target is found dead.
			if(0 >= m_target.m_nowHP || BattleUnit.STATE.DELETE == m_target.m_state) {
				m_end = true;
				return;
			}
			
			IRes.Math.Vector2 p = m_target.m_pos;
			Vector2 _vec = new Vector2(p.x - m_pos.x, p.y - m_pos.y);
			float len = _vec.sqrMagnitude;
			float r = m_target.getSize()*0.9f;
			if(r*r > len) {
				DamageObject dam = new DamageObject(m_unit,m_target,m_data.m_damagePar,m_weapon.m_addParam,true,false,false);
				if(isHit(m_target,dam)) {
					m_manager.add(EffectObject.createObject(m_data,new IRes.Math.Vector2(m_pos.x,m_pos.y),m_target,dam));
				} else {
					dam.attackMissAction(m_target, false);
				}
				// The beam ends after contact whether the hit roll succeeded or missed.
				m_end = true;
			}
		}
	}

	// draw
	public override void draw() {
		m_anim.Draw();
	}

	private SpriteAnimeObject m_anim = new SpriteAnimeObject();
	private Vector2 m_dir;
	private bool m_penetrate;
	private WeaponInterface m_weapon;
	private BattleUnit m_target;
	private float m_speed;
	private HashSet<BattleUnit> m_hits = new HashSet<BattleUnit>();
}
