/*
 * Creates feather attack objects of a set width and height, one per attack count. For army 0, the
 * unit's m_temp point is first clamped into the 720 by 960 field, inset by the unit size, then
 * pushed out of the corner beyond x 440 and y 880 and passed as the object's position. Other
 * armies use the object's default placement. A start animation is loaded when the fire effect
 * number is non-zero.
 */
using System.Collections.Generic;

using IRes.Math;

class FeatherWeaponType1 : WeaponInterface {
	protected float width = 90;
	protected float height = 40;
	
	public FeatherWeaponType1() : base() {
		
	}
	
	public static new FeatherWeaponType1 createObject(
		BattleAnimetionData data,
		BattleUnit unit,
		WeaponInterface.AddParam p) {
		FeatherWeaponType1 ret = new FeatherWeaponType1();
		// The first animation is skipped at init, and its number is taken from fire_effect
		// instead.
		ret.initNoFerstAnime(unit,data,p);
		ret.m_ferstAnimeNumber = data.param.fire_effect;
		return ret;
	}

	public override int attackAdd(ObjectManager manager,BattleUnit temp) {
		List<BattleObject> objs = new List<BattleObject>();
		
		for(int i=0;i < m_data.attackNum();i++)
		{
			AttackObjectBase newobj = null;
			if(m_unit.m_army == 0){ 
				m_unit.m_temp.x = IRes.Math.Common.CLAMP(720 - m_unit.getSize(),m_unit.getSize(),m_unit.m_temp.x); //X
				m_unit.m_temp.y = IRes.Math.Common.CLAMP(960 - m_unit.getSize()*0.8f,m_unit.getSize()*0.8f,m_unit.m_temp.y); //Y
				// 中心にいた場合に外側に押しだす
				if(m_unit.m_temp.x + m_unit.getSize() > 440 && m_unit.m_temp.y + m_unit.getSize()*0.8f > 880) {
					// The point moves out along the axis with the larger overlap. For example,
					// with size 20 at (600, 900), 160 is more than 20, so y becomes 864.
					if(m_unit.m_temp.x - 440 > m_unit.m_temp.y - 880) {
						m_unit.m_temp.y = 880 - m_unit.getSize()*0.8f;
					} else {
						m_unit.m_temp.x = 440 - m_unit.getSize();
					}
				}
				newobj = FeatherWeaponObject.createObject(m_unit,m_data,temp,this.width,this.height,m_unit.m_temp.x,m_unit.m_temp.y,m_addParam);
			} else {
				newobj = FeatherWeaponObject.createObject(m_unit,m_data,temp,this.width,this.height,m_addParam);
			}
			if(m_ferstAnimeNumber != 0) {
				// The effect number is zero-padded to four digits to build the file name.
				newobj.loadStarteAnime(GameResourcesRoot.EFFECT_PATH + "attack/" + string.Format("{0:0000}",m_ferstAnimeNumber) + "_a.bytes",m_unit,m_unit.m_way);
			}
			short seq = (short)(m_data.getAttackPos()[i] - 1);
			newobj.setup(manager,() =>
				{}
			);
			objs.Add(newobj);			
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
