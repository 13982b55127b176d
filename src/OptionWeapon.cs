/*
 * Runs a weapon whose options float around the unit, drawing them aimed at lock-on targets and
 * firing effect objects from them. One Option is built per distinct attack_pos value, and
 * MultiLockManager supplies the phase grouping and the target list. attackAdd spawns one
 * OptionFireObject per attack position and cycles targets with m_current. Each effect calls finish
 * when done, so noMoveReset and noWayReset run on the unit after the last one. drawOption and
 * fireLineDraw walk the same phases to pose the options and draw aiming lines.
 */
using System.Collections.Generic;
using UnityEngine;
using IRes;
using System;
using ZenleVo;
// 武装勇者が持つ射出系武装(versus3nで実装
// パス等の独自データにはoption.xyzから読み込む
//! option
//! x | y
//! --|--
//! 0 | ロック対象を探す角度幅（0で全方位
//! 1 | 照準方向の最大角度（0で方向固定
//! 2 | スキル時のみ有効化
//! 3 | 構えるエフェクト タグ参照
//! param.attack_posにユニットからみた表示位置を指定してください.
// 同じframe値が連続する分を1回の射出としてまとめ,
// attack_posを先頭から順にその射出の表示位置として使います.
// 射出ごとにロック対象を順番に切り替えます.
public class OptionWeapon : WeaponInterface, IFireLineBeam, IOptionWeapon
{
	private MultiLockManager m_mlManager;
	private List<Option> m_options = new List<Option>();
	private SpriteAnimeObject m_unitAnim;
	private float m_rotaLimit;
	private float m_width;
	private int m_type;
	private int m_current; // 連射数 射出すたびにインクリメント
	private bool m_onlyInSkill;
	private bool m_unitSwitched;

	/// <summary>
	/// Fire effects still running; finish removes each one and acts when the set becomes empty.
	/// </summary>
	private HashSet<OptionFireObject> m_effects = new HashSet<OptionFireObject>();

	public class Option
	{
		public short m_pos;
		public SpriteAnimeObject m_anim = new SpriteAnimeObject();

		/// <summary>
		/// Fire point is the unit's bullet point for m_pos, plus the draw position, plus the offset
		/// of the current sequence point 0 rotated by the option's z angle. For example, an offset
		/// of (10,0) at 90 degrees adds (0,10).
		/// </summary>
		public Vector2 getFirePos(BattleUnit unit) {
			var pos = unit.getbulletPos(m_pos);
			var p = unit.draw_obj.m_pos;
			float rot = m_anim.m_dir.z;
			float sin = Mathf.Sin(rot), cos = Mathf.Cos(rot);
			var q = m_anim.m_player.getSeqInfoNow(0);
			short x = q.m_posX, y = q.m_posY;
			return new Vector2(p.x+pos.m_posX+(x*cos-y*sin), p.y+pos.m_posY+(x*sin+y*cos));
		} 
	}

	private OptionWeapon() {}

	public static readonly float[] DIRECTION = {
		PsUtility.ToRadian(90), 0.0f, PsUtility.ToRadian(180), PsUtility.ToRadian(-90)
	};

	public static OptionWeapon createObject(BattleAnimetionData data, BattleUnit unit, AddParam p, int type) {
		var obj = new OptionWeapon();
		obj.init(unit, data, p);
		obj.initAnim();
		// Option 0 is the lock cone width and option 1 the rotation limit in degrees.
		// m_onlyInSkill is set when option 2 is 0, and option 3 selects the readying effect.
		float width = obj.m_width = data.getOption(0);
		obj.m_mlManager = MultiLockManager.createObject(obj, data.param.frame, width);
		obj.m_rotaLimit = data.getOption(1);
		obj.m_onlyInSkill = data.getOption(2) == 0;
		obj.m_type = type;
		obj.m_unitAnim = WeaponInterface.tryCreateEffect(data.getOption(3));
		return obj;
	}

	/// <summary>
	/// Attack positions are 1-based; duplicates share one Option stored under p-1, so attack_pos
	/// 1,1,2 gives options 0 and 1.
	/// </summary>
	private void initAnim() {
		m_data.param.attack_pos.ForEach(delegate(byte p) {
			if(m_options.Exists(v => v.m_pos == p-1)) {
				return;
			}
			var option = new Option();
			option.m_anim.copy(m_data.m_bulletAnim);
			option.m_pos = (short)(p-1);
			m_options.Add(option);
		});
	}

	public override int attackAdd(ObjectManager manager, BattleUnit temp) {
		// When gated, the weapon fires only for army 0 and only while BattleScene.isSkill() holds.
		if(m_onlyInSkill) {
			if(!BattleScene.isSkill() || m_unit.m_army != 0) {
				return 0;
			}
		}
		var list = m_data.getAttackPos();
		if(list.Count == 0) {
			return 0;
		}
		BattleUnit target = temp;
		// The first shot of a cycle goes to the given target; later shots index the lock list by
		// m_current. With NumPhase 3 and targets [T,A], shots go T, then A, then T (2%2=0), and
		// the cycle restarts.
		if(m_current > 0) {
			var targets = m_mlManager.selectAimTarget(temp);
			target = targets[m_current%targets.Count];
		}
		list.ForEach(delegate(byte v) {
			var option = m_options.Find(v2 => v2.m_pos == v-1);
			var obj = OptionFireObject.createObject(this, manager, target, option.m_anim, m_type);
			manager.add(obj);
			m_effects.Add(obj);
		});
		// Wraps at NumPhase, so the target cycle matches one pass over the phases.
		m_current = (m_current+1)%m_mlManager.NumPhase;
		return 0;
	}

	public void drawOption() {
		if(m_onlyInSkill) {
			if(!BattleScene.isSkill() || m_unit.m_army != 0) {
				// Undoes the readying effect once when the gate closes; m_unitSwitched keeps
				// changeUnitAnim from being called on every frame.
				if(m_unitAnim != null && m_unitSwitched) {
					m_unitSwitched = false;
					m_unit.changeUnitAnim(null);
				}
				return;
			}
		}
		if(m_unitAnim != null && !m_unitSwitched) {
			m_unitSwitched = true;
			m_unit.changeUnitAnim(m_unitAnim);
		}
		if(m_unit.m_nowHP == 0 || m_unit.m_state == BattleUnit.STATE.DIVE) {
			return;
		}
		var targets = m_mlManager.selectAimTarget(m_unit.getTarget());
		float t = m_data.getNowTime();
		var posList = m_data.param.attack_pos;
		int idx = 0;
		int ts = 0;
		var phase = m_mlManager.Phases;
		// Phase i aims at targets[i % count], and its m_num options are taken in order from
		// attack_pos starting at idx. So attack_pos needs at least as many entries as the frame
		// list.
		for(int i = 0, imax = phase.Count; i != imax; ++i) {
			var p = phase[i];
			int k = i%targets.Count;
			var aim = targets[k];
			ts |= 1<<(k&31);
			for(int j = 0, jmax = p.m_num; j != jmax; ++j) {
				int posIdx = posList[idx+j]-1;
				var option = m_options.Find(v => v.m_pos == posIdx);
				// The option plays the same sequence index as the unit's body.
				if(option.m_anim.GetSeqIndex() != m_unit.draw_obj.GetSeqIndex()) {
					option.m_anim.ChangeSeq((short)m_unit.draw_obj.GetSeqIndex());
					option.m_anim.m_dir.z = 0.0f;
				}
				var op = m_unit.getbulletPos(option.m_pos);
				var ap = m_unit.draw_obj.m_pos;
				var pos = new Vector3(op.m_posX+ap.x, op.m_posY+ap.y, ap.z);
				float rota = 0.0f;
				// Angle from the unit's facing to the aim, normalised into -180..180, clamped to
				// ±m_rotaLimit degrees, then converted to radians. Facing 0, aim at 150 degrees
				// and limit 30 give 30 degrees, about 0.52 rad.
				if(m_rotaLimit != 0.0f && aim != null) { // optionで非0指定時のみ狙いの方向へ回転させる
					var t2 = aim;
					float x = t2.m_pos.x-pos.x;
					float y = t2.m_pos.y-pos.y;
					float r = (Mathf.Atan2(y, x) - DIRECTION[m_unit.m_way])*Mathf.Rad2Deg;
					while(r > +180.0f) {
						r -= 360.0f;
					}
					while(r < -180.0f) {
						r += 360.0f;
					}
					rota = Mathf.Clamp(r, -m_rotaLimit, m_rotaLimit)*Mathf.Deg2Rad;
				}
				option.m_anim.m_dir.z = rota;
				option.m_anim.m_pos = pos;
				option.m_anim.Update();
				option.m_anim.Draw();
			}
			idx += p.m_num;
		}
	}

	public void fireLineDraw() {
		if(m_type != 2) { return; } // beam以外ならスキップ
		if(m_onlyInSkill) {
			if(!BattleScene.isSkill() || m_unit.m_army != 0) {
				return;
			}
		}
		if(m_unit.getTarget() == null) {
			return;
		}
		float t = m_data.getNowTime();
		bool side = m_unit.m_army == 0; // Player or Enemy
		Color c = side ? Color.blue : Color.red;
		var targets = m_mlManager.selectAimTarget(m_unit.getTarget());
		var posList = m_data.param.attack_pos;
		int idx = 0;
		int ts = 0;
		var phase = m_mlManager.Phases;
		// p lives outside the loop because the loop increment idx += p.m_num reads it. That
		// increment also runs after continue, which keeps idx in step with the phases.
		MultiLockManager.Phase p;
		for(int i = 0, imax = phase.Count; i < imax; idx += p.m_num, ++i) {
			p = phase[i];
			// Phases whose frame has already passed get no line.
			if(t >= p.m_frame) {
				continue;
			}
			int k = i%targets.Count;
			// Stops at the first phase whose target already has lines, so each target is drawn
			// only for the first remaining phase aiming at it. Setting i to imax ends the loop
			// after the increment.
			if((ts&(1<<k)) != 0) { // 同じ対象を既に描画していたら打ち切る
				i = imax;
				continue;
			}else {
				var target = targets[k];
				if(target == null) {
					continue;
				}
				ts |= 1<<(k&31);
				for(int j = 0, jmax = p.m_num; j != jmax; ++j) {
					int posIdx = posList[idx+j]-1;
					var option = m_options.Find(v => v.m_pos == posIdx);
					Vector2 o = option.getFirePos(m_unit);

					Vector2 s = target.m_pos.ToUVec()-o;
					float r = Mathf.Atan2(s.y, s.x);

					// Alpha grows as elapsed time nears the phase frame: t 5 with frame 20 gives
					// 0.25.
					c.a = t/phase[i].m_frame;
					// The line sprite spans 0..1000 along local x and ±speed/2 across, rotated
					// toward the target and placed at the fire point.
					var mat = Matrix4x4.TRS(o, Quaternion.AngleAxis(r*Mathf.Rad2Deg,Vector3.forward),Vector3.one);

					float scale = m_data.param.speed*0.5f;
					var mat2 = new IRes.Math.Matrix44(mat);
					mat2.m_isRotation = true;
					IRes2DManager.drawSprite(string.Empty, 0.0f, -scale, 1000.0f, +scale, 0.0f, mat2, c);
				}
			}
		}
	}

	/// <summary>
	/// Restarts the target cycle, restores the unit's normal animation and forgets the tracked
	/// effects.
	/// </summary>
	public override void reset() {
		m_current = 0;
		m_unitSwitched = false;
		m_unit.changeUnitAnim(null);
		m_effects.Clear();
		m_unitSwitched = false;
	}

	/// <summary>
	/// Each OptionFireObject calls this as it ends. The unit's noMoveReset and noWayReset run only
	/// when no tracked effect remains.
	/// </summary>
	public void finish(OptionFireObject obj) {
		m_effects.Remove(obj);
		if(m_effects.Count == 0) {
			m_unit.noMoveReset();
			m_unit.noWayReset();
		}
	}
}
