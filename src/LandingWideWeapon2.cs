
/** ワイド攻撃兵器 */
class LandingWideWeapon2 : LandingWideWeapon
{
	public static new LandingWideWeapon2 createObject(BattleAnimetionData data, BattleUnit unit, WeaponInterface.AddParam p)
	{
		LandingWideWeapon2 temp = new LandingWideWeapon2();
		temp.init(unit, data, p);
		// Widens the splash radius to 240; attackAdd and the hit test are inherited unchanged.
		temp.m_lenght = 240;
		return temp;
	}
}
