/*
 * Spawns beam funnels on enemies for each attack position. Each position gets a candidate list:
 * the given target first, then living enemies within weapon range. The first candidate always gets
 * a funnel, then further attempts each succeed by a rarity-based chance and pick a random
 * candidate. Funnels are not added to the manager until the fire animation for their position
 * emits "attack".
 */
using System.Collections.Generic;
using ZenleVo;
using UnityEngine;

public class BeamFunnelWeapon : WeaponInterface {
	private const short INTERVAL = 6;

	private bool m_overlap;
	private int m_type;
	
	/// <summary>
	/// Indexed by the unit's rarity, and a rarity past the end of the table uses a rate of 100.
	/// </summary>
	static readonly byte[] AppearRate = {50, 10, 20, 30, 40, 55, 75, 90, 90};
	
	private BeamFunnelWeapon() : base() {}
	
	public static BeamFunnelWeapon createObject(BattleAnimetionData data, BattleUnit unit, WeaponInterface.AddParam param, bool overlap, int type = 0) {
		BeamFunnelWeapon ret = new BeamFunnelWeapon();
		ret.init(unit, data, param);
		ret.m_overlap = overlap;
		ret.m_type = type;
		return ret;
	}
	
	public override int attackAdd(ObjectManager manager, BattleUnit temp) {
		List<byte> attackPoss = m_data.getAttackPos();
		if(0 == attackPoss.Count) { return 0; }
		// The number of extra attempts is speed minus 1, clamped to 0 through 16; for example, a
		// speed of 4 gives 3 attempts.
		int num = Mathf.Clamp((int)m_data.param.speed-1, 0, 16);	// 攻撃の数
		byte rate = 100;
		byte rarity = m_unit.m_machine.m_chara.getRarity();
		if(rarity < AppearRate.Length) {
			rate = AppearRate[rarity];
		}
		List<FunnelWeapon.Funnel> objects = new List<FunnelWeapon.Funnel>();
		List<short> added = new List<short>(attackPoss.Count);
		attackPoss.ForEach(
			delegate(byte v) {
				List<BattleUnit> units = getTargetListWideWeapon(m_unit, temp);
				// Holds the start delay for the next funnel at each candidate index, and each
				// creation adds INTERVAL to it.
				List<short> intervals = PsUtility.MakeList<short>(units.Count);
								
				SpriteAnimetion.OSpriteInfo info = m_unit.getbulletPos((short)(v-1));
				BeamFunnelObject obj = BeamFunnelObject.createObject(this, units[0], info, manager, 1, 0, m_type);
				objects.Add(new FunnelWeapon.Funnel(obj, v));
				intervals[0] += INTERVAL;
				// Without overlap, a candidate that received a funnel is removed, and the loop
				// stops once no candidates remain.
				if(!m_overlap) {
					units.RemoveAt(0);
				}
				
				for(int cnt = 0; cnt < num && 0 != units.Count; ++cnt) {
					// An attempt is skipped when the roll exceeds rate, so a higher rate yields
					// more funnels.
					if(GameParameter.getRandom(100) > rate) {
						continue;
					}
					int idx = GameParameter.getRandom(units.Count);
					obj = BeamFunnelObject.createObject(this, units[idx], info, manager, 0.75f, intervals[idx], m_type);
					objects.Add(new FunnelWeapon.Funnel(obj, v));
					intervals[idx] += INTERVAL;
					if(!m_overlap) {
						units.RemoveAt(idx);
					}
				}
				// A repeated position still creates funnels but queues no second fire animation.
				// The first animation's callback adds every funnel recorded under that position
				// value.
				if(added.Contains((short)v)) { return; }
				
				added.Add((short)v);
				m_unit.addFireAnim(
					m_data.m_fireAnim,(short)(v - 1)
					,word =>
						{
							if(word == "attack") {
								objects.ForEach(o => { if(o.m_pos == v) { manager.add(o.m_obj); } });
							}
						}
					,this,true,true,false,null);
			});
		
		// Returns 3 whenever any attack position exists, even if the rate rolls created only the
		// first funnels.
		return 3;
	}

	protected List<BattleUnit> getTargetListWideWeapon(BattleUnit unit, BattleUnit target) {
		List<BattleUnit> ret = new List<BattleUnit>();
		List<BattleUnit> units = unit.m_manager.getTargets(unit.getArmy());
		ret.Add(target);
		BattleUnit2 pot_unit = unit as BattleUnit2;
		for(int i=0; i<units.Count; ++i) {
			if(!units[i].isAlive()) { continue; }
			if(units[i] == target) { continue; }
			// Range is taken from the weapon-specific attack area rather than the unit's general
			// one.
			if(unitToUnitLength(units[i], unit) > unit.getWeaponAttackArea(this)) { continue; }

			ret.Add(units[i]);
		}
		return ret;
	}
}
