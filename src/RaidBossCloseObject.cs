/*
 * Runs a close-range boss attack driven by the attacking unit's own sprite rather than a separate
 * projectile. createObject prepares the damage template. The first update switches the unit's
 * sequence by facing and registers callback, so an "attack" user-data event in that animation
 * triggers hitCheck. If the sequence ends before that event has fired, update calls hitCheck
 * itself, so the sweep runs at least once. After that, each update restores the idle sequence,
 * clears the draw offset and unregisters the callback.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class RaidBossCloseObject : AttackObjectBase {

    public SpriteAnimeObject m_animetion;

    DamageObject m_damageObj;
    BattleUnit m_target;

    bool attack;
    bool anim_flag;

    public static RaidBossCloseObject createObject(
        BattleUnit unit,
        BattleAnimetionData data,
        BattleUnit target,
        WeaponInterface.AddParam p)
    {

        RaidBossCloseObject obj = new RaidBossCloseObject();
        obj.m_animetion = new SpriteAnimeObject();
        obj.m_animetion.copy(data.m_hitAnim);
        obj.m_animetion.ChangeSeq(0);
        obj.m_animetion.m_scale.Set(1f, 1f, 1f);

        obj.m_unit = unit;
        obj.m_target = target;
        obj.m_data = data;
        obj.m_damageObj = new DamageObject(unit, target, data.m_damagePar, p, true, false, false);

        return obj;
    }

    public override void draw()
    {
    }

    public override void update()
    {

        if (!m_end) {
            if (!anim_flag) {
                anim_flag = true;
                // Facing 0 plays sequence 2 and any other facing plays 3; the callback is
                // registered on the same tick so events from this sequence reach hitCheck.
                m_unit.draw_obj.ChangeSeq((short)(m_unit.m_way == 0 ? 2 : 3));
                m_unit.draw_obj.setUserDataCallback(callback);
            } else {
                if (m_unit.draw_obj.isEnd()) {
                    // attack is set by any earlier hitCheck, so an animation that already fired
                    // its "attack" event is not swept a second time here.
                    if (!attack) {
                        hitCheck();
                    }
                    m_end = true;
                }
            }
        }

        // This block runs on every update once m_end is set, including the tick that set it, so
        // the resets repeat each frame.
        if (m_end) {
            m_unit.noMoveReset();
            m_unit.noWayReset();
            m_unit.m_drawOffset.copy(0f, 0f);
            m_unit.draw_obj.ChangeSeq((short)(m_unit.m_way == 0 ? 0 : 1));
            m_unit.draw_obj.setUserDataCallback(null);
        }

    }

    /// <summary>
    /// Works on a copy of the manager's list so the RemoveAt calls below leave the manager's list
    /// untouched.
    /// </summary>
    public void hitCheck() {

        //ユニットのリストを取得
        List<BattleUnit> units = new List<BattleUnit>(m_unit.m_manager.getTargets(m_unit.m_army));

        //攻撃キャラクター前方のユニットのみを残す
        IRes.Math.Vector3 bVec = new IRes.Math.Vector3(0, 0, 0);
        // Forward is +y for facing 0 and -y otherwise.
        if (m_unit.m_way == 0)
        {
            bVec.y = 1;
        }
        else {
            bVec.y = -1;
        }
        for (int i = 0; i < units.Count; i++) {
            //死んでいる人はリストからいなさいー
            if (units[i].m_nowHP == 0) {
                units.RemoveAt(i);
                i--;
                continue;
            }

            // ダメージ対象者は飛ばす
            if (units[i] == m_target) {
                // The primary target skips the direction and range filters, so it stays in the
                // list and is struck unless its HP is 0.
                continue;
            }

            //現在向いている方向のユニットの他はリストからいなさいー
            IRes.Math.Vector3 nVec = new IRes.Math.Vector3(
                units[i].m_pos.x - m_unit.m_pos.x,
                units[i].m_pos.y - m_unit.m_pos.y,
                0);
            // Normalising makes the sign depend only on direction, and a unit exactly to the side
            // (dot 0) is kept. Example: attacker at y=100 facing 0 and a unit at y=50 give a dot
            // of -1, so that unit is removed.
            if (IRes.Math.Vector3.dotProduct(bVec, IRes.Math.Vector3.normal(nVec)) < 0)
            {
                units.RemoveAt(i);
                i--;
                continue;
            }

            //範囲外のユニットはリストからいなさいー
            if (BattleMath.getUnitToUnitRange(m_unit, units[i]) > m_data.param.range)
            {
                units.RemoveAt(i);
                i--;
                continue;
            }

        }

        //対象者にヒット～！
        for (int i = 0; i < units.Count; i++) {
            // Each unit gets a fresh DamageObject with factor 1f instead of data.m_damagePar, and
            // the hit check uses a rate of 1.0f.
            DamageObject d = new DamageObject(m_unit, units[i], 1f, m_damageObj.m_addParam, true, false, false);
            if (isHit(m_unit, d, 1.0f))
            {
                d.attackHitAction(units[i]);
            }
            else {
                d.attackMissAction(units[i]);
            }
        }

        attack = true;

    }

    public void callback(string str) {
        if (str == "attack") {
            hitCheck();
        }
    }

}
