
/** ワイド攻撃兵器 */
class LandingWideWeaponType24 : LandingWideWeapon2
{
	public static new LandingWideWeaponType24 createObject(BattleAnimetionData data, BattleUnit unit, WeaponInterface.AddParam p)
	{
		LandingWideWeaponType24 temp = new LandingWideWeaponType24();
		temp.init(unit, data, p);
		// Shrinks the inherited 240 radius of LandingWideWeapon2 to 90, still firing
		// LandingBulletObject.
		temp.m_lenght = 90;
		return temp;
	}
}
