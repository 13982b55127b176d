
/** ワイド攻撃兵器 */
class LandingWideWeaponType25 : LandingWideWeapon2
{
	public static new LandingWideWeaponType25 createObject(BattleAnimetionData data, BattleUnit unit, WeaponInterface.AddParam p)
	{
		LandingWideWeaponType25 temp = new LandingWideWeaponType25();
		temp.init(unit, data, p);
		// Shrinks the inherited 240 radius of LandingWideWeapon2 to 60, still firing
		// LandingBulletObject.
		temp.m_lenght = 60;
		return temp;
	}
}
