/*
 * Builds one wide-area attack object for each attack step and gathers a fresh target list for each
 * one. It also queues a fire animation and a bullet animation on the unit's firing point for that
 * step. The bullet animation's callback goes into the matching WideWeaponObjectV3, so that object
 * reacts to the animation's own keys. The new objects are linked together before the method
 * returns 3, or 0 when no step produced an object.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using ZenleVo;
using IRes;
using IRes.Math;

class AllRangeWeaponV3 : WeaponInterfaceV3 {
    public int attack_num = 99;
    public static AllRangeWeaponV3 createObject(BattleAnimetionData data, BattleUnitV3 unit, WeaponInterface.AddParam p) {
        AllRangeWeaponV3 wep = new AllRangeWeaponV3();
        wep.init(unit, data, p);
        return wep;
    }
    public override int attackAdd(ObjectManager manager, BattleUnit temp) {
        List<BattleObject> list = new List<BattleObject>();
        int num = m_data.attackNum();
        for (int i = 0; i < num; i++) {
            BattleUnit[] array = this.getTargetListWideWeapon(this.m_unit, temp, this.m_data);
            BattleObject batch = null;
            // Attack positions are stored one-based, so step i uses getAttackPos()[i] - 1 as the
            // sequence slot; for example, a stored 2 selects slot 1 for both the object and its
            // two animations.
            batch = WideWeaponObjectV3.createObject(manager, this.m_unit, this.m_data, UnitV3.draw_obj.m_player.getSeqInfoNow(this.m_data.getAttackPos()[i] - 1), this.m_addParam, array);
            list.Add(batch);
            UnitV3.addFireAnim(this.m_data.m_fireAnim, (short)(this.m_data.getAttackPos()[i] - 1), null, this, true, true,false);
            UnitV3.addFireAnim(this.m_data.m_bulletAnim, (short)(this.m_data.getAttackPos()[i] - 1), new SpriteAnimePlayer.userFuncCallback(((WideWeaponObjectV3)batch).fireAnimCallBack), this, true, true,false);
        }
        WeaponInterface.linkObjects(list);
        if (list.Count > 0) {
            return 3;
        }
        return 0;
    }
    [Obsolete("正しい値を取ることができません！")]
    protected BattleUnit[] getTargetListWideWeapon(BattleUnit unit, BattleUnit target, BattleAnimetionData data) {
        // The given target always sits at index 0. The loop then adds each other living unit from
        // the opposing list whose distance to the attacker is within its attack area. It skips the
        // target itself, so the target is never listed twice.
        List<BattleUnit> list = new List<BattleUnit>();
        List<BattleUnit> targets = unit.m_manager.getTargets(((BattleUnitV3)unit).getArmy());
        list.Add(target);
        for (int i = 0; i < targets.Count; i++) {
            if (!((BattleUnitV3)targets[i]).isAlive()) {
                continue;
            }
            if (targets[i] == target) {
                continue;
            }
            if (WeaponInterfaceV3.unitToUnitLength(targets[i], unit) > ((BattleUnitV3)unit).getAttackArea()) {
                continue;
            }
            list.Add(targets[i]);
        }
        return list.ToArray();
    }
}
