/*
 * Shows the firing effect at one option's position, following that option on each update, and
 * spawns the shot through m_attack. The shot fires when the animation's user data contains
 * "attack", or at the animation's end if no such word came. When the animation ends, the object
 * marks itself ended and reports to its OptionWeapon through dispose, so the weapon can track
 * outstanding effects.
 */
using UnityEngine;
using System;

// OptionWeaponの各オプションから射出される発射エフェクト.
// attackタイミング(またはエフェクト終了時)に弾を生成します.
public class OptionFireObject : AttackObjectBase, IDisposableObject
{
	private WeaponInterface m_weapon;
	private SpriteAnimeObject m_anim = new SpriteAnimeObject();
	private SpriteAnimeObject m_parent;
	private BattleUnit m_target;
	private Action m_attack;
	private bool m_attacked;

	public OptionFireObject() {}

	/// <summary>
	/// The start position is the parent option's position plus the offset of its current sequence
	/// point 0. Type 1 gives a penetrating shot, 2 and 3 a large beam, and anything else a normal
	/// shot.
	/// </summary>
	public static OptionFireObject createObject(WeaponInterface weapon, ObjectManager objMgr, BattleUnit target, SpriteAnimeObject parent, int type) {
		var obj = new OptionFireObject();
		obj.m_weapon = weapon;
		obj.m_manager = objMgr;
		obj.m_target = target;
		obj.m_parent = parent;
		obj.m_unit = weapon.m_unit;
		var opos = parent.m_player.getSeqInfoNow(0);
		var anim = obj.m_anim;
		anim.copy(weapon.m_data.m_fireAnim);
		anim.m_pos = parent.m_pos+new Vector3(opos.m_posX, opos.m_posY, 0.0f);
		anim.m_dir = parent.m_dir;
		anim.ChangeSeq(0);
		anim.Update();
		anim.setUserDataCallback(obj.callback);
		switch(type) {
		case 1: // StraightWeapon
			obj.m_attack = obj.attackPenetrateShot;
			break;
		case 2: // RayWeapon
		case 3: // FunnelWeapon
			obj.m_attack = obj.attackLargeBeam;
			break;
		default: // Missile
			obj.m_attack = obj.attackNormalShot;
			break;
		}
		return obj;
	}

	public override void update() {
		if(m_end) {
			return;
		}
		var opos = m_parent.m_player.getSeqInfoNow(0);
		m_anim.m_pos = m_parent.m_pos+new Vector3(opos.m_posX, opos.m_posY, 0.0f);
		m_anim.m_dir = m_parent.m_dir;
		m_anim.Update();
		// Fallback: if no "attack" word arrived before the animation ended, fire now so the effect
		// still produces a shot.
		if(!m_attacked && m_anim.isEnd()) {
			m_attack();
		}
		if(m_anim.isEnd()) {
			m_end = true;
			dispose();
		}
	}

	public override void draw() {
		m_anim.Draw();
	}

	/// <summary>
	/// Each user-data word containing "attack" fires again; m_attacked only blocks the
	/// end-of-animation fallback.
	/// </summary>
	private void callback(string word) {
		if(word.Contains("attack")) {
			m_attacked = true;
			m_attack();
		}
	}

	/// <summary>
	/// Normal and penetrating shots differ only in the final flag passed to
	/// BeamFunnelBeamObject.createObject; both start at the effect's current position.
	/// </summary>
	private void attackNormalShot() {
		var obj = BeamFunnelBeamObject.createObject(m_weapon,
		                                            m_target,
		                                            m_anim.m_pos,
		                                            m_manager,
		                                            new SpriteAnimetion.OSpriteInfo(),
		                                            0.0f, false);
		m_manager.add(obj);
	}

	private void attackPenetrateShot() {
		var obj = BeamFunnelBeamObject.createObject(m_weapon,
		                                            m_target,
		                                            m_anim.m_pos,
		                                            m_manager,
		                                            new SpriteAnimetion.OSpriteInfo(),
		                                            0.0f, true);
		m_manager.add(obj);
	}

	private void attackLargeBeam() {
		var obj = BeamFunnelLargeBeamObject.createObject(m_weapon, m_target, m_manager, m_anim.m_pos);
		m_manager.add(obj);
	}

	/// <summary>
	/// m_weapon must be an OptionWeapon, or the cast throws InvalidCastException.
	/// </summary>
	public void dispose() {
		var weapon = (OptionWeapon)m_weapon;
		weapon.finish(this);
	}
}
