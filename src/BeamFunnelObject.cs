/*
 * One funnel that waits a number of updates, then plays its animation at a target's drawn position
 * and launches a shot from there. The shot is a penetrating BeamFunnelBeamObject, or a
 * BeamFunnelLargeBeamObject for type 1. An animation key containing "attack" or "damage" fires the
 * shot, and if no key fired it, the shot is fired when the animation ends. The funnel ends early
 * if the target is dying or deleted.
 */
using System;
using UnityEngine;

// 1ターゲットにビーム攻撃を行うスペシャルクラス
class BeamFunnelObject: AttackObjectBase
{
	public static BeamFunnelObject createObject(BeamFunnelWeapon weapon, BattleUnit targ, SpriteAnimetion.OSpriteInfo info, ObjectManager mgr, float rate, short wait, int type) {
		BeamFunnelObject ret = new BeamFunnelObject();
		ret.m_weapon = weapon;
		ret.m_first = (info.m_flip & 2) != 0 ? true : false;
		ret.m_anim.copy(weapon.m_data.m_bulletAnim);
		ret.m_anim.m_pos = targ.draw_obj.m_pos;
		IRes.Math.Vector2 targ_vec = weapon.m_unit.m_pos;
		IRes.Math.Vector2 vec = targ.m_pos;
		// The base angle points from the target toward the attacking unit, in degrees, minus 90
		// for the sprite rotation. A random spread is then added, roughly plus or minus 140
		// degrees for type 1 and 160 degrees for others.
		float rad = Mathf.Atan2(targ_vec.y - vec.y, targ_vec.x - vec.x)*Mathf.Rad2Deg - 90;
		if(type == 1) {
			ret.m_anim.m_dir.z = (rad + (GameParameter.getRandom(280) - 140))*Mathf.Deg2Rad;
		} else {
			ret.m_anim.m_dir.z = (rad + (GameParameter.getRandom(320) - 160))*Mathf.Deg2Rad;
		}
		ret.m_anim.ChangeSeq(0);
		ret.m_target = targ;
		ret.m_manager = mgr;
		ret.m_timer = wait;
		ret.m_hitRate = rate;
		
		switch(type) {
		case 1:
			ret.m_attack = ret.attackLargeBeam;
			break;
		default:
			ret.m_attack = ret.attackPenetrate;
			break;
		}
		// The callback reads the target and fires the attack, so a key on the first frame may
		// fire only once they are set.
		ret.m_anim.setUserDataCallback(ret.callback);
		ret.m_anim.Update();
		return ret;
	}
	
	// update
	public override void update() {
		if(m_end) { return; }
		// m_timer counts down in updates, and nothing moves or fires until it reaches zero.
		if(m_timer > 0) { --m_timer; return; }
		
		if(BattleUnit.STATE.DIE == m_target.m_state || BattleUnit.STATE.DELETE == m_target.m_state) {
			m_end = true;
			return;
		}
		// The funnel follows the target's drawn position on each update.
		m_anim.m_pos = m_target.draw_obj.m_pos;
		m_anim.Update();
		if(m_anim.isEnd()) {
			if(!m_attacked) {
				m_attack();
			}
			m_end = true;
		}
	}

	// draw
	public override void draw() {
		m_anim.Draw();
	}
	
	private void callback(string word) {
		if(BattleUnit.STATE.DIE == m_target.m_state || BattleUnit.STATE.DELETE == m_target.m_state) { return; }
		if(word.Contains("attack") || word.Contains("damage")) {
			// The callback does not check m_attacked, so each matching key launches another shot.
			m_attack();
		}
	}
	private void attackPenetrate() {
		m_attacked = true;
		Vector3 pos = m_anim.m_pos;
		// Adding 90 degrees undoes the sprite rotation offset, so the beam starts 40 units out
		// along the direction the funnel faces.
		float rad = m_anim.m_dir.z + Mathf.PI*0.5f;
		float x = pos.x + Mathf.Cos(rad) * 40f;
		float y = pos.y + Mathf.Sin(rad) * 40f;
		Vector2 v = new Vector2(x, y);
		BeamFunnelBeamObject obj = BeamFunnelBeamObject.createObject(m_weapon, m_target, v, m_manager, new SpriteAnimetion.OSpriteInfo(), 0, true, false);
		m_manager.add(obj);
	}
	
	private void attackLargeBeam() {
		m_attacked = true;
		Vector3 pos = m_anim.m_pos;
		float rad = m_anim.m_dir.z;
		SpriteAnimetion.OSpriteInfo info = m_anim.m_player.getSeqInfoNow(0);
		float sin = Mathf.Sin(rad);
		float cos = Mathf.Cos(rad);
		Vector2 v;
		// With no position offset on sequence 0, the beam starts 40 units out along rad. Otherwise
		// the offset is rotated by rad: for example, an offset of (10, 0) at rad 0 starts the beam
		// at pos plus (10, 0).
		if(info.m_posX == 0 && info.m_posY == 0) {
			float x = pos.x + Mathf.Cos(rad) * 40f;
			float y = pos.y + Mathf.Sin(rad) * 40f;
			v = new Vector2(x, y);
		}
		else {
			v = new Vector2(pos.x + cos * info.m_posX - sin * info.m_posY, pos.y + sin * info.m_posX + cos * info.m_posY);
		}
		BeamFunnelLargeBeamObject obj = BeamFunnelLargeBeamObject.createObject(m_weapon, m_target, m_manager, v);
		m_manager.add(obj);
	}
	

	private SpriteAnimeObject m_anim = new SpriteAnimeObject();
	private BattleUnit m_target;
	
	private short m_timer;
	
	private float m_hitRate;
	private BeamFunnelWeapon m_weapon;
	
	private bool m_attacked;
	private Action m_attack;
}
