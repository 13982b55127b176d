/*
 * Variant of LandingWideWeapon2V3 whose splash radius m_lenght is overwritten to 90 after init.
 */
using IRes.Math;

// 武器クラス
internal class LandingWideWeaponType24V3 : LandingWideWeapon2V3
{
    public static LandingWideWeaponType24V3 createObject(BattleAnimetionData data, BattleUnitV3 unit, WeaponInterface.AddParam p)
    {
        LandingWideWeaponType24V3 retval = new LandingWideWeaponType24V3();
        retval.init(unit, data, p);
        retval.m_lenght = 90;
        return retval;
    }
}
