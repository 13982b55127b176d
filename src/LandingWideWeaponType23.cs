
/** ワイド攻撃兵器 */
class LandingWideWeaponType23 : LandingWideWeaponType2
{
	public static new LandingWideWeaponType23 createObject(BattleAnimetionData data, BattleUnit unit, WeaponInterface.AddParam p)
	{
		LandingWideWeaponType23 temp = new LandingWideWeaponType23();
		temp.init(unit, data, p);
		// Sets a 240 splash radius while keeping LandingWideWeaponType2's bullets and hit test.
		temp.m_lenght = 240;
		return temp;
	}
}
