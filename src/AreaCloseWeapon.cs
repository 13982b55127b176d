/*
 * Creates one AreaCloseWeaponObject per attack count against the given target, links them and adds
 * them to the manager. It returns 3 if any object was made and 0 when the attack count is zero.
 */
using System.Collections.Generic;

class AreaCloseWeapon : WeaponInterface {
	public AreaCloseWeapon() : base() {
		
	}
	
	public static new AreaCloseWeapon createObject(
		BattleAnimetionData data,
		BattleUnit unit,
		WeaponInterface.AddParam p) {
		AreaCloseWeapon ret = new AreaCloseWeapon();
		ret.init(unit,data,p);
		return ret;
	}
	
	public override int attackAdd(ObjectManager manager,BattleUnit temp) {
		List<BattleObject> objs = new List<BattleObject>();
		
		for(int i=0;i < m_data.attackNum();i++)
		{
			BattleObject obj = null;
			obj = AreaCloseWeaponObject.createObject(m_unit,m_data,temp,m_addParam);	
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
