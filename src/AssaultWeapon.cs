/*
 * Dispatches an assault attack: one AssaultWeaponObject per attack position, each given the
 * current sequence info of its fire point and a reference back to this weapon, with a fire
 * animation queued per point. Live objects are kept in a set, finish removes one and reset clears
 * them all.
 */
using System.Collections.Generic;

//突撃攻撃を振り分けるクラス
public class AssaultWeapon : WeaponInterface {
	private HashSet<AssaultWeaponObject> m_obj = new HashSet<AssaultWeaponObject>();
	public AssaultWeapon() : base() { }
	
	public static new AssaultWeapon createObject(
		BattleAnimetionData data,
		BattleUnit unit,
		WeaponInterface.AddParam p) {
		AssaultWeapon ret = new AssaultWeapon();
		ret.init(unit,data,p);
		return ret;
	}
	
	public override int attackAdd(ObjectManager manager,BattleUnit temp) {
		List<BattleObject> objs = new List<BattleObject>();
		
		foreach(byte attack in m_data.getAttackPos()) {
			short seq = (short)(attack - 1);
			AssaultWeaponObject obj = AssaultWeaponObject.createObject(manager,m_unit,m_data,temp,m_unit.draw_obj.m_player.getSeqInfoNow()[seq],m_addParam,this);
			m_obj.Add(obj);
			objs.Add(obj);
			m_unit.addFireAnim(m_data.m_fireAnim,seq,null,this, false, false, false);
		}
		linkObjects(objs);
		addObjects(manager, objs);
		
		if(objs.Count > 0) {
			return 3;
		} else {
			return 0;
		}
	}
	
	/// <summary>
	/// 次のweaponUpdateが必要か。
	/// </summary>
	/// <returns></returns>
	public override bool isRequestUpdate() {
		// True once the set is empty, which is also the case before any attack has been added.
		return m_obj.Count == 0;
	}
	
	public override void reset() {
		m_obj.Clear();
	}
	
	public void finish(AssaultWeaponObject obj) {
		m_obj.Remove(obj);
	}
}
