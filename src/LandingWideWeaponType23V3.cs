/*
 * Type 2 landing wide weapon whose splash radius m_lenght is set to 240 after init.
 */
using IRes.Math;

// 武器クラス
internal class LandingWideWeaponType23V3 : LandingWideWeaponType2V3
{
    public static LandingWideWeaponType23V3 createObject(BattleAnimetionData data, BattleUnitV3 unit, WeaponInterface.AddParam p)
    {
        LandingWideWeaponType23V3 retval = new LandingWideWeaponType23V3();
        retval.init(unit, data, p);
        retval.m_lenght = 240;
        return retval;
    }

}
