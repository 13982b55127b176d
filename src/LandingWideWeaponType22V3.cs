/*
 * Type 2 landing wide weapon whose splash radius m_lenght is set to 180 after init.
 */
using IRes.Math;

// 武器クラス
internal class LandingWideWeaponType22V3 : LandingWideWeaponType2V3
{
    public static LandingWideWeaponType22V3 createObject(BattleAnimetionData data, BattleUnitV3 unit, WeaponInterface.AddParam p)
    {
        LandingWideWeaponType22V3 retval = new LandingWideWeaponType22V3();
        retval.init(unit, data, p);
        retval.m_lenght = 180;
        return retval;
    }
}
