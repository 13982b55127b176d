/*
 * For each attack position, builds a target list and creates one funnel on the first target at
 * once. It then makes up to max further attempts, each passing a rarity-based chance, to put
 * funnels on random targets. Every later funnel on the same target waits INTERVAL frames more.
 * Funnels reach the manager only when that position's fire animation sends "attack". With overlap
 * off, each chosen target is removed from the list, so it gets at most one funnel per position.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using ZenleVo;
using IRes;
using IRes.Math;

public class BeamFunnelWeaponV3 : WeaponInterfaceV3 {
    const short INTERVAL = 6;

    private bool m_overlap;
    private int m_type;

    private BeamFunnelWeaponV3() { }
    public static BeamFunnelWeaponV3 createObject(BattleAnimetionData data, BattleUnitV3 unit, WeaponInterface.AddParam param, bool overlap, int type = 0) {
        BeamFunnelWeaponV3 wep = new BeamFunnelWeaponV3();
        wep.init(unit, data, param);
        wep.m_overlap = overlap;
        wep.m_type = type;
        return wep;
    }
    private static readonly byte[] AppearRate = { 50, 10, 20, 30, 40, 55, 75, 90, 90 };
    public override int attackAdd(ObjectManager manager, BattleUnit temp) {
        List<byte> pos = m_data.getAttackPos();
        if (pos.Count == 0) return 0;
        //速度が1~17なので、目的値は 0~16
        int max = Mathf.Clamp((int)m_data.param.speed - 1, 0, 16);
        byte rate = 100;    //念のため。出現確率100%
        byte rarity = MachineV3.m_chara.getRarity();
        // The rarity indexes AppearRate; a rarity past the table keeps the rate of 100.
        if (rarity < AppearRate.Length) {
            rate = AppearRate[rarity];
        }
        List<FunnelWeaponV3.Funnel> objects = new List<FunnelWeaponV3.Funnel>();
        List<short> added = new List<short>(pos.Count);
        pos.ForEach(v => {
            //多段射撃は同じ種類の攻撃。
            var temps = this.getTargetListWideWeapon(m_unit, temp);
            // waits holds one delay counter per entry of temps, indexed alongside it.
            List<short> waits = PsUtility.MakeList<short>(temps.Count);
            var bulletData = UnitV3.getbulletPos((short)(v - 1));

            //初回はターゲットにあてる
            BeamFunnelObjectV3 obj = BeamFunnelObjectV3.createObject(this, temps[0], bulletData, manager, 1, 0, m_type);
            objects.Add(new FunnelWeaponV3.Funnel(obj, v));
            waits[0] += INTERVAL;   //次の撃ち出しタイミングを遅らせる(演出用)

            if (!m_overlap) {
                //ターゲットを省く
                temps.RemoveAt(0);
            }

            //残りは乱数
            for (int i = 0; i < max && temps.Count != 0; i++) {
                // An attempt is skipped when the roll exceeds rate.
                if (GameParameter.getRandom(100) > rate) {
                    continue;
                }
                int idx = GameParameter.getRandom(temps.Count);
                obj = BeamFunnelObjectV3.createObject(this, temps[idx], bulletData, manager, 0.75f, waits[idx], m_type);
                objects.Add(new FunnelWeaponV3.Funnel(obj, v));
                waits[idx] += INTERVAL;   //次の撃ち出しタイミングを遅らせる(演出用)
                if (!m_overlap) {
                    temps.RemoveAt(idx);
                }
            }

            // For a repeated position, funnels are still created, but only one fire animation is
            // queued. Its callback scans the shared objects list, so it also adds funnels created
            // by the repeat pass.
            if (added.Contains(v)) return;
            added.Add(v);

            UnitV3.addFireAnim(m_data.m_fireAnim, (short)(v - 1), w => {
                if (w == "attack") {
                    objects.ForEach(o => {
                        if (o.m_pos == v) {
                            manager.add(o.m_obj);
                        }
                    });
                }
            }, this, true, true, false);
        });

        // The result is 3 whenever at least one attack position exists.
        return 3;
    }
    /// <summary>
    /// The target is always first. The loop adds every other living opposing unit within this
    /// weapon's attack area around the attacker.
    /// </summary>
    protected List<BattleUnit> getTargetListWideWeapon(BattleUnit unit, BattleUnit target) {
        BattleUnitV3 tUnit = (BattleUnitV3)unit;
        List<BattleUnit> list = new List<BattleUnit>();
        List<BattleUnit> targets = tUnit.m_manager.getTargets(tUnit.getArmy());
        list.Add(target);
        for (int i = 0; i < targets.Count; i++) {
            if (!targets[i].isAlive()) {
                continue;
            }
            if (targets[i] == target) {
                continue;
            }
            if (WeaponInterfaceV3.unitToUnitLength(targets[i], tUnit) > tUnit.getWeaponAttackArea(this)) {
                continue;
            }
            list.Add(targets[i]);
        }
        return list;
    }
}
