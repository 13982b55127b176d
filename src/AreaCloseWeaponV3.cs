/*
 * Creates attackNum close-range area objects, all against the same target, then links them and
 * adds them to the manager. The result is 3 when at least one was made and 0 when attackNum is
 * zero or less.
 */
using UnityEngine;
using System.Collections.Generic;
using IRes;
using IRes.Math;
using ZenleVo;

class AreaCloseWeaponV3 : WeaponInterfaceV3 {
    public static AreaCloseWeaponV3 createObject(BattleAnimetionData data, BattleUnitV3 unit, WeaponInterface.AddParam p) {
        AreaCloseWeaponV3 wep = new AreaCloseWeaponV3();
        wep.init(unit, data, p);
        return wep;
    }
    public override int attackAdd(ObjectManager manager, BattleUnit temp) {
        List<BattleObject> list = new List<BattleObject>();
        int num = m_data.attackNum();
        for (int i = 0; i < num; i++) {
            BattleObject batch = null;
            batch = AreaCloseWeaponObjectV3.createObject(m_unit, m_data, temp, m_addParam);
            list.Add(batch);
        }
        this.linkObjects(ref list);
        this.addObjects(manager, ref list);
        if (list.Count > 0) {
            return 3;
        }
        return 0;
    }
}
