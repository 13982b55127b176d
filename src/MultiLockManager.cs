/*
 * Picks extra lock-on targets for a multi-shot weapon and groups its firing frames into phases.
 * createObject builds an angular filter from the weapon unit's facing and run-length encodes the
 * frame list into Phase entries. selectAimTarget then returns the main target followed by the
 * nearest other valid units, at most one per phase. OptionWeapon reads NumPhase and Phases to
 * cycle its targets and pose its options.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using IRes;
using ZenleVo;

public class MultiLockManager
{
	private Func<BattleUnit,bool> m_targetChecker;
	private WeaponInterface m_weapon;
	private List<Phase> m_phase = new List<Phase>();

	/// <summary>
	/// Facing angles in radians, indexed by the unit's m_way value.
	/// </summary>
	private static readonly float[] DIRECTION = {
		PsUtility.ToRadian(90), 0.0f, PsUtility.ToRadian(180), PsUtility.ToRadian(-90)
	};

	public int NumPhase {
		get { return m_phase.Count; }
	}

	public List<Phase> Phases {
		get { return m_phase; }
	}

	public float Width {
		get;
		private set;
	}

	private MultiLockManager() {}

	public static MultiLockManager createObject(WeaponInterface weapon, IEnumerable<int> frames, float width) {
		var obj = new MultiLockManager();
		obj.m_weapon = weapon;
		// A width of 0, or of 360 degrees and above, accepts every unit. Any other width keeps
		// units within width/2 degrees either side of facing: width 90 with facing 0 rejects a
		// unit at 100 degrees.
		if(width == 0.0f || width >= 360.0f) {
			obj.m_targetChecker = (v)=>true;
			obj.Width = 360.0f;
		}else {
			obj.Width = width;
			var self = weapon.m_unit;
			obj.m_targetChecker = delegate(BattleUnit v) {
				float rot = DIRECTION[self.m_way];
				IRes.Math.Vector2 tmp = v.m_pos-self.m_pos;
				// Absolute degrees off facing, folded into 0..180 by the loop, so 350 becomes
				// |350-360| = 10.
				float r = Mathf.Abs((Mathf.Atan2(tmp.y, tmp.x)-rot)*Mathf.Rad2Deg);
				while(r > 180.0f) {
					r = Mathf.Abs(r-360.0f);
				}
				return r <= width/2;
			};
		}

		var list = obj.m_phase;
		int c = -1;
		byte num = 1;
		// Consecutive equal frames merge into one phase that counts them: frames 10,10,20,30,30,30
		// give (10,2),(20,1),(30,3). With no frames, the final Add still stores frame -1 with
		// count 1.
		foreach(var it in frames) {
			if(it != c) {
				if(c != -1) {
					list.Add(new Phase(){m_frame=(short)c, m_num=num});
				}
				c = it;
				num = 1;
			}else {
				num++;
			}
		}
		list.Add(new Phase(){m_frame=(short)c, m_num=num});

		return obj;
	}

	/// <summary>
	/// The given target is always element 0, and a null target ends the search there. Other
	/// candidates must be alive, not diving, inside the cone, and within attack range measured edge
	/// to edge (centre distance minus both sizes). They are kept sorted by squared centre distance,
	/// and up to NumPhase-1 of the nearest are appended.
	/// </summary>
	public List<BattleUnit> selectAimTarget(BattleUnit target) {
		var result = new List<BattleUnit>();
		result.Add(target);
		if(target == null) {
			return result;
		}

		var self = m_weapon.m_unit;
		var tmp = PsUtility.MakeEmptyList(new UnitDistance<BattleUnit,float>(self, 0.0f));
		self.m_manager.getTargets(self.getArmy()).ForEach(delegate(BattleUnit unit) {
			if(unit == target || unit.m_nowHP <= 0 ||
			   unit.m_state == BattleUnit.STATE.DIVE ||
			   !m_targetChecker(unit)) {
				return;
			}
			float d = PsIRes.Distance(self.m_pos, unit.m_pos)-self.getSize()-unit.getSize();
			if(d > self.getWeaponAttackArea(m_weapon)) {
				return;
			}
			var o = new UnitDistance<BattleUnit,float>(unit, PsIRes.DistanceSquare(self.m_pos, unit.m_pos));
			tmp.InsertSort(o, (a,b) => a.range.CompareTo(b.range));
		});

		for(int i = 0, imax = Mathf.Min(NumPhase-1, tmp.Count); i < imax; i++) {
			result.Add(tmp[i].unit);
		}

		return result;
	}

	public struct Phase {
		public short m_frame;
		public byte m_num;
	}
}
