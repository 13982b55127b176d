
/** ワイド攻撃兵器 */
class LandingWideWeaponType26 : LandingWideWeapon2
{
	public static new LandingWideWeaponType26 createObject(BattleAnimetionData data, BattleUnit unit, WeaponInterface.AddParam p)
	{
		LandingWideWeaponType26 temp = new LandingWideWeaponType26();
		temp.init(unit, data, p);
		// Shrinks the inherited 240 radius of LandingWideWeapon2 to 30, still firing
		// LandingBulletObject.
		temp.m_lenght = 30;
		return temp;
	}
}
