/*
 * A trail effect tied to a parent sprite. Each update it is placed 25 units, times the parent's x
 * scale, along the parent's rotation plus 90 degrees, and its scale follows the parent. Its angle
 * turns from a starting offset back to the parent's heading as the animation plays, and the effect
 * ends with its animation.
 */
using ZenleVo;
using UnityEngine;

public class FinFunnelDrivingForceEffect : AttackObjectBase
{
	private SpriteAnimeObject m_parent;
	
	private SpriteAnimeObject m_animation = new SpriteAnimeObject();
	private bool m_isLeftTurn;
	private float m_region;
	private float m_maxFrame;
	private float m_baseScale = 1;

    public FinFunnelDrivingForceEffect(WeaponInterface weapon, SpriteAnimeObject parent, BattleUnit target, bool isLeftTurn, float range)
	{
		m_data = weapon.m_data;
		m_unit = weapon.m_unit;
		m_isLeftTurn = isLeftTurn;
		
		Vector2 pos = (Vector2)parent.m_pos;
		Vector2 dir = target.m_pos.ToUVec() - pos;
		
		m_parent = parent;
		
		if(null != m_data.m_subBulletAnim) {
			m_animation.copy(m_data.m_subBulletAnim[0]);
		} else {
			m_animation.copy(m_data.m_bulletAnim);
		}
		
		m_animation.m_dir.z = Mathf.Atan2(dir.y, dir.x) + Mathf.PI*0.5f;
		m_animation.m_pos = parent.m_pos;
		m_animation.ChangeSeq(0);
		m_animation.Update();
		
		m_first = true;
		
		// Range is divided by pi into a lerp factor, giving a turn offset from 5 to 80 degrees and
		// a base scale from 1.1 to 1.5. For example, range pi/2 gives 42.5 degrees and 1.3, with a
		// negative sign for a left turn.
		float ui = range/Mathf.PI;
		float r = Mathf.Lerp(5*Mathf.Deg2Rad, 80*Mathf.Deg2Rad, ui);
		m_region = isLeftTurn ? -r : r;
		m_baseScale = Mathf.Lerp(1.1f, 1.5f, ui);
		UpdateScale();
		m_animation.Update();	// 一回ダミー回してサイズを出す
		m_maxFrame = m_animation.m_player.m_anim.getSeq(0).m_totalFrame;
	}
	
	// update
	public override void update() {
		if(m_end) { return; }
		
		float offs = -25*m_parent.m_scale.x;
		float dir = m_parent.m_dir.z + Mathf.PI*0.5f;
		m_animation.m_pos.x = m_parent.m_pos.x - offs*Mathf.Cos(dir);
		m_animation.m_pos.y = m_parent.m_pos.y - offs*Mathf.Sin(dir);
		// The turn offset shrinks linearly from m_region to zero as the played time reaches the
		// sequence's total frame count.
		m_animation.m_dir.z = m_parent.m_dir.z - Mathf.Lerp(m_region, 0, m_animation.m_player.m_totalTime/m_maxFrame*2/2);
		
		UpdateScale();
		m_animation.Update();
		m_end = m_animation.isEnd();
	}

	// draw
	public override void draw() {
		m_animation.Draw();
	}
	private void UpdateScale() {
		float scale = m_baseScale*m_parent.m_scale.x;
		m_animation.m_scale.Set(scale, scale, 1);
	}
}
