/*
 * Spawns one charge object per attack position and keeps every live one in a set. Each object
 * removes itself through finish when it returns home. isRequestUpdate is true only when the set is
 * empty, meaning every charge spawned since the last reset has finished.
 */
using System.Collections.Generic;
using IRes.Math;
using IRes;
using ZenleVo;

public class AssaultWeaponV3 : WeaponInterfaceV3 {
    HashSet<AssaultWeaponObjectV3> m_obj = new HashSet<AssaultWeaponObjectV3>();

    public static AssaultWeaponV3 createObject(BattleAnimetionData data, BattleUnitV3 unit, WeaponInterface.AddParam p) {
        AssaultWeaponV3 wep = new AssaultWeaponV3();
        wep.init(unit, data, p);
        return wep;
    }

    public override int attackAdd(ObjectManager manager, BattleUnit temp) {
        List<BattleObject> list = new List<BattleObject>();
        var arr = m_data.getAttackPos();
        foreach (var pos in arr) {
            //ずれた分を引く
            short rPos = (short)(pos - 1);
            var seqinfo = m_unit.draw_obj.m_player.getSeqInfoNow()[rPos];
            AssaultWeaponObjectV3 obj = AssaultWeaponObjectV3.createObject(manager, m_unit, m_data, temp, seqinfo, m_addParam, this);
            m_obj.Add(obj);
            list.Add(obj);
            this.m_unit.addFireAnim(m_data.m_fireAnim, rPos, null, this, false, false, false);
        }
        WeaponInterface.linkObjects(list);
        WeaponInterface.addObjects(manager, list);

        return list.Count > 0 ? 3 : 0;
    }

    public override bool isRequestUpdate() {
        return m_obj.Count == 0;
    }

    /// <summary>
    /// This only forgets the tracked objects; it does not end or dispose them.
    /// </summary>
    public override void reset() {
        m_obj.Clear();
    }

    public void finish(AssaultWeaponObjectV3 obj) {
        m_obj.Remove(obj);
    }
}
