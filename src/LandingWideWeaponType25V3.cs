/*
 * Variant of LandingWideWeapon2V3 whose splash radius m_lenght is overwritten to 60 after init.
 */
using IRes.Math;

// 武器クラス
internal class LandingWideWeaponType25V3 : LandingWideWeapon2V3
{
    public static LandingWideWeaponType25V3 createObject(BattleAnimetionData data, BattleUnitV3 unit, WeaponInterface.AddParam p)
    {
        LandingWideWeaponType25V3 retval = new LandingWideWeaponType25V3();
        retval.init(unit, data, p);
        retval.m_lenght = 60;
        return retval;
    }

}
