/*
 * The same feather weapon as type 1 but with narrower, taller objects: width 60 and height 90
 * instead of 90 and 40.
 */
using IRes.Math;

class FeatherWeaponType2 : FeatherWeaponType1 {
	public FeatherWeaponType2() : base() {
		
	}
	
	public static new FeatherWeaponType2 createObject(
		BattleAnimetionData data,
		BattleUnit unit,
		WeaponInterface.AddParam p) {
		FeatherWeaponType2 ret = new FeatherWeaponType2();
		ret.initNoFerstAnime(unit,data,p);
		ret.width = 60;
		ret.height = 90;
		ret.m_ferstAnimeNumber = data.param.fire_effect;
		return ret;
	}
}
