
/** ワイド攻撃兵器 */
class LandingWideWeapon3 : LandingWideWeapon
{
	public static new LandingWideWeapon3 createObject(BattleAnimetionData data, BattleUnit unit, WeaponInterface.AddParam p)
	{
		LandingWideWeapon3 temp = new LandingWideWeapon3();
		temp.init(unit, data, p);
		// Same radius of 240 as LandingWideWeapon2, with firing and the splash test inherited from
		// LandingWideWeapon.
		temp.m_lenght = 240;
		return temp;
	}
}
