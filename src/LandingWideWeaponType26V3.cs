/*
 * Variant of LandingWideWeapon2V3 whose splash radius m_lenght is overwritten to 30 after init.
 */
using IRes.Math;

// 武器クラス
internal class LandingWideWeaponType26V3 : LandingWideWeapon2V3
{
    public static LandingWideWeaponType26V3 createObject(BattleAnimetionData data, BattleUnitV3 unit, WeaponInterface.AddParam p)
    {
        LandingWideWeaponType26V3 retval = new LandingWideWeaponType26V3();
        retval.init(unit, data, p);
        retval.m_lenght = 30;
        return retval;
    }
}
