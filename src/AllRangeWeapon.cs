/*
 * Builds a wide-area attack against a given target and the enemies near the firing unit. For each
 * attack count it gathers a target list, creates one WideWeaponObject for that list, and queues a
 * fire animation and a bullet animation on the unit. The bullet animation reports to that object's
 * fireAnimCallBack. The objects are then linked, and the method returns 3 if any object was made
 * and 0 when the attack count is zero.
 */
using System.Collections.Generic;

class AllRangeWeapon : WeaponInterface {
	public int attack_num = 99;
	public AllRangeWeapon() : base() {
		
	}
	
	public static new AllRangeWeapon createObject(
		BattleAnimetionData data,
		BattleUnit unit,
		WeaponInterface.AddParam p) {
		AllRangeWeapon ret = new AllRangeWeapon();
		ret.init(unit,data,p);
		return ret;
	}
	
	public override int attackAdd(ObjectManager manager,BattleUnit temp) {
		List<BattleObject> objs = new List<BattleObject>();
		for(int i=0;i < m_data.attackNum();i++)
		{
			BattleUnit[] units = getTargetListWideWeapon(m_unit, temp, m_data);
			BattleObject obj = null;
			// The stored attack positions are one higher than the sequence index the player and
			// addFireAnim use, so each is reduced by 1.
			obj = WideWeaponObject.createObject(manager, m_unit, m_data, m_unit.draw_obj.m_player.getSeqInfoNow(m_data.getAttackPos()[i]-1), m_addParam, units);
			objs.Add(obj);
			
			m_unit.addFireAnim(
				m_data.m_fireAnim,(short)(m_data.getAttackPos()[i] - 1)
				,null
				,this,true,true,false,null);
			m_unit.addFireAnim(
				m_data.m_bulletAnim,(short)(m_data.getAttackPos()[i] - 1)
				,(obj as WideWeaponObject).fireAnimCallBack
				,this,true,true,false,null);
		}
		linkObjects(objs);
		
		
		if(objs.Count > 0) {
			return 3;
		} else {
			return 0;
		}
	}
	
	[System.ObsoleteAttribute("正しい値を取ることができません！")]
	protected BattleUnit[] getTargetListWideWeapon(BattleUnit unit,BattleUnit target,BattleAnimetionData data) {
		// The passed target always comes first. Other units are skipped when dead, when they are
		// that same target (so it is not listed twice), or when they are farther from the attacker
		// than its attack area.
		List<BattleUnit> temp = new List<BattleUnit>();
		List<BattleUnit> list = unit.m_manager.getTargets(unit.getArmy());
		temp.Add(target);
		for(int i=0;i<list.Count;i++)
		{
			if(!list[i].isAlive()) {
				continue;
			}
			if(list[i] == target) {
				continue;
			}
			if(unitToUnitLength(list[i],unit) > unit.getAttackArea()) {
				continue;
			}
			temp.Add(list[i]);
		}
		return temp.ToArray();
	}
}
