/*
 * A large combined beam fired from a fixed point along the angle toward the target's position at
 * creation. It only plays its animation. Damage comes from the animation's user-data callback: on
 * each key containing "attack", it tests every living enemy with MultiLargeBeamWeapon.isHit along
 * that angle with a width value of nock_back times 0.5. The object ends when the animation ends.
 */
using ZenleVo;
using UnityEngine;

/// <summary>
/// ビームファンネルの、大型の武装合成ビーム
/// </summary>
public class BeamFunnelLargeBeamObject: AttackObjectBase
{
	private BeamFunnelLargeBeamObject() { }
	
	public static BeamFunnelLargeBeamObject createObject(WeaponInterface weapon, BattleUnit target, ObjectManager manager, Vector2 pos) {
		BeamFunnelLargeBeamObject ret = new BeamFunnelLargeBeamObject();
		ret.m_data = weapon.m_data;
		ret.m_unit = weapon.m_unit;
		ret.m_manager = manager;
		ret.m_weapon = weapon;
		ret.m_target = target;
		ret.m_shotPos = pos;
		Vector2 vec = target.m_pos.ToUVec() - pos;
		ret.m_dir = Mathf.Atan2(vec.y, vec.x);
		// 角度とポジションが必要
		if(null != weapon.m_data.m_subBulletAnim) {
			ret.m_anim.copy(weapon.m_data.m_subBulletAnim[0]);
		} else {
			ret.m_anim.copy(weapon.m_data.m_bulletAnim);
		}
		ret.m_anim.m_pos = ret.m_shotPos;
		// The sprite's rotation is the shot angle plus 90 degrees.
		ret.m_anim.m_dir.z = ret.m_dir + Mathf.PI*0.5f;
		ret.m_anim.ChangeSeq(0);
		ret.m_anim.Update();
		ret.m_anim.setUserDataCallback(ret.callback);
		// m_first is always false here, unlike the other funnel objects, which take it from flip
		// flags or set it true.
		ret.m_first = false;
		return ret;
	}
	
	// update
	public override void update() {
		if(m_end) { return; }
		m_anim.Update();
		if(m_anim.isEnd()) {
			m_end = true;
		}
	}

	// draw
	public override void draw() {
		m_anim.Draw();
	}
	
	private void callback(string word) {
		// Each matching key runs a full pass over all enemies, so an animation with several
		// "attack" keys damages the same units again.
		if(!word.Contains("attack")) { return; }
		
		Vector2 dir = new Vector2(Mathf.Cos(m_dir), Mathf.Sin(m_dir));
		float w = m_data.param.nock_back * 0.5f;
		m_unit.m_manager.getTargets(m_unit.getArmy()).ForEach(
			delegate(BattleUnit unit) {
				if(!unit.isAlive()) {
					return;
				}
				
				// あたり判定
				// 角度にターゲットがいれば
				if(MultiLargeBeamWeapon.isHit(unit, m_shotPos, dir, w)) {
					WeaponInterface.AddParam param = m_weapon.m_addParam;
					DamageObject dam = new DamageObject(m_unit,unit,m_data.m_damagePar,param,true,false,false);
					// A unit in the beam is damaged only if data exists, it still has HP and
					// BattleMath.isHit passes with the weapon's range type and element; otherwise
					// its miss action runs.
					if(m_data != null && 0 < unit.m_nowHP && BattleMath.isHit(m_unit, unit, (short)param.lenType, param.element, dam, 1)) {
						m_manager.add(EffectObject.createObject(m_data, unit.m_pos, unit, dam));
					} else {
						dam.attackMissAction(unit, false);
					}
				}
			});
	}
	
	private Vector3 m_shotPos;
	private float m_dir;
	private SpriteAnimeObject m_anim = new SpriteAnimeObject();
	
	private WeaponInterface m_weapon;
	private BattleUnit m_target;
}
