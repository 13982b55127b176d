/*
 * Landing wide weapon whose splash radius m_lenght is set to 240 after the base init.
 */
using IRes.Math;

// 武器クラス
internal class LandingWideWeapon3V3 : LandingWideWeaponV3
{
    public static LandingWideWeapon3V3 createObject(BattleAnimetionData data, BattleUnitV3 unit, WeaponInterface.AddParam p)
    {
        LandingWideWeapon3V3 retval = new LandingWideWeapon3V3();
        retval.init(unit, data, p);
        retval.m_lenght = 240;
        return retval;
    }
}
