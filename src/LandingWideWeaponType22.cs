
/** ワイド攻撃兵器 */
class LandingWideWeaponType22 : LandingWideWeaponType2
{
	public static new LandingWideWeaponType22 createObject(BattleAnimetionData data, BattleUnit unit, WeaponInterface.AddParam p)
	{
		LandingWideWeaponType22 temp = new LandingWideWeaponType22();
		temp.init(unit, data, p);
		// Sets a 180 splash radius while keeping LandingWideWeaponType2's bullets and hit test.
		temp.m_lenght = 180;
		return temp;
	}
}
