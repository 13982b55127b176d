/*
 * A close-range weapon that creates one TestClose object per attack count against the given
 * target, passing the continuation flag chosen at creation. The objects are linked and added to
 * the manager, and the method returns 3 if any were made and 0 when the attack count is zero.
 */
using System.Collections.Generic;

public class CloseWeapon : WeaponInterface {
	private bool m_continuation;
	
	public CloseWeapon() : base() {
		
	}
	
	public static new CloseWeapon createObject(
		BattleAnimetionData data,
		BattleUnit unit,
		WeaponInterface.AddParam p, bool continuation = false) {
		CloseWeapon ret = new CloseWeapon();
		ret.init(unit,data,p);
		ret.m_continuation = continuation;		// 連続攻撃かどうか
		return ret;
	}
	
	public override int attackAdd(ObjectManager manager,BattleUnit temp) {
		List<BattleObject> objs = new List<BattleObject>();
		
		for(int i=0;i < m_data.attackNum();i++)
		{
			BattleObject obj = null;
			obj = TestClose.createObject(m_unit,m_data,temp,m_addParam,m_continuation);
			objs.Add(obj);			
		}
		linkObjects(ref objs);
		addObjects(manager, ref objs);
		
		if(objs.Count > 0) {
			return 3;
		} else {
			return 0;
		}
	}
}
