/*
 * Resolves a rod melee attack through an animation event. createObject stores the unit, target,
 * data and one DamageObject. When fireAnimCallBack receives a string containing "attack", it
 * either spawns an EffectObject carrying that damage on a hit or plays the miss action. It then
 * ends the object.
 */
using UnityEngine;
using System;
using IRes.Math;

class RodWeaponObject : AttackObjectBase {

    BattleUnit m_target;
    DamageObject m_damageObject;

    public static RodWeaponObject createObject(
        ObjectManager manager,
        BattleUnit unit,
        BattleAnimetionData data,
        BattleUnit target,
        WeaponInterface.AddParam p) {

        RodWeaponObject obj = new RodWeaponObject();

        obj.m_manager = manager;
        obj.m_unit = unit;
        obj.m_target = target;
        obj.m_data = data;

        obj.m_damageObject = new DamageObject(
            unit,
            target,
            data.m_damagePar,
            p,
            true,
            false,
            false
        );

        return obj;

    }

    public void fireAnimCallBack(String str) {

        // Contains rather than equality, so any event name that includes "attack" triggers the
        // strike.
        if (str.Contains("attack")) {

            // ダメージ
            if (m_target.m_nowHP > 0 && isHit(m_target, m_damageObject)) {

                // With m_data null, a successful hit produces no effect and no damage from this
                // method.
                if (m_data != null) {
                    m_manager.add(
                        EffectObject.createObject(
                            m_data, 
                            m_target.m_pos,
                            m_target,
                            m_damageObject
                        )
                    );
                }

            }
            else
            {
                m_damageObject.attackMissAction(m_target);
            }

            m_end = true;

        }
    }

}
