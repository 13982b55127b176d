/*
 * Drives a bullet that starts at a sprite-info offset from the firer's drawn position. It flies
 * straight along the target direction, rotated by offset degrees, and each update looks for
 * enemies within 0.9 of the target's size. In single mode it damages the nearest such enemy and
 * then ends itself and every linked bullet, whether that attack hits or misses. In all mode it
 * passes through and damages each enemy at most once. Linked bullets share the last unit struck
 * through befoer.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

class RandomHitBulletObject : AttackObjectBase {

    SpriteAnimeObject m_object = new SpriteAnimeObject();

    DamageObject m_damageObj;
    BattleUnit m_target;

    Vector2 normal;

    float m_dir;

    /// <summary>
    /// Last unit this bullet struck; other bullets write it through m_linkObject, so a unit just
    /// struck by one bullet of the group is skipped by the rest until a different unit is struck.
    /// </summary>
    BattleUnit befoer;

    bool m_all;

    /// <summary>
    /// Incremented by every createObject and copied into id; nothing here resets it.
    /// </summary>
    public static int s_id = 0;

    int id;

    /// <summary>
    /// Units this bullet has already struck in all mode, so each is damaged only once per bullet.
    /// </summary>
    List<BattleUnit> m_skipList = new List<BattleUnit>();

    public static RandomHitBulletObject createObject(
        ObjectManager manager,
        BattleUnit unit,
        BattleUnit target,
        BattleAnimetionData data,
        SpriteAnimetion.OSpriteInfo info,
        WeaponInterface.AddParam p,
        float offset = 0,
        bool all = false,
        bool two = false
        ) {
        RandomHitBulletObject o = new RandomHitBulletObject();
        o.m_manager = manager;

        o.m_object.copy(data.m_bulletAnim);
        o.m_object.ChangeSeq(0);
        o.m_object.m_scale.Set(1f, 1f, 1f);
        o.m_object.Update();

        o.m_unit = unit;
        o.m_target = target;
        o.m_pos.copy(
            info.m_posX + unit.draw_obj.m_pos.x,
            info.m_posY + unit.draw_obj.m_pos.y,
            0);
        o.m_first = (info.m_flip & 0x02) == 0x02;
        //こっち向いているか否か
        o.m_data = data;
        o.m_damageObj = new DamageObject(o.m_unit, target, data.m_damagePar, p, true, false, false);

        Vector3 v = new Vector3(
                    target.m_pos.x - o.m_pos.x,
                    target.m_pos.y - o.m_pos.y,
                    0f);

        // With two set, aim runs from the firer's centre to the target instead of from the spawn
        // point.
        if (two) {
            v = new Vector3(
                    target.m_pos.x - unit.m_pos.x,
                    target.m_pos.y - unit.m_pos.y,
                    0f);
        }

        // AngleAxis takes degrees about z. Example: offset 90 turns a direction of (1,0) into
        // (0,1).
        Matrix4x4 mat = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.AngleAxis(offset, new Vector3(0, 0, 1)), new Vector3(1, 1, 1));
        v = mat.MultiplyVector(v);
        o.normal.Set(v.x, v.y);
        o.normal = o.normal.normalized;

        // The angle is measured from the +y axis: normal (0,1) gives 0 and (1,0) gives -π/2.
        // update adds 180° when rotating the sprite.
        o.m_dir = (float)-Math.Atan2(o.normal.x, o.normal.y);

        o.m_all = all;
        o.id = s_id;
        s_id++;

        return o;

    }

    public override void draw()
    {
        m_object.Draw();
    }

    public override void update() {
        if (m_end) {
            return;
        }

        // Bounds are checked before moving, so the bullet takes one step past the 0..720 by 0..960
        // area before it ends.
        if (m_pos.x > 720f || m_pos.x < 0f || m_pos.y > 960f || m_pos.y < 0f) {
            m_end = true;
            return;
        }

        // Each step covers twice param.speed along the unit direction.
        m_pos.x += normal.x * m_data.param.speed * 2f;
        m_pos.y += normal.y * m_data.param.speed * 2f;
        m_object.m_pos = IRes.Math.Common.IResToUnityVal(m_pos);
        m_object.m_dir.z = m_dir + IRes.Math.Common.GET_RADIAN(180f);
        m_object.Update();

        List<BattleUnit> units = new List<BattleUnit>(BattleScene.UnitMassManager.getTargetList(m_pos.x, m_pos.y));
        // The target is put first so it is considered even when the grid lookup misses it. If it
        // appears twice, the skip list in all mode and the strict < in single mode keep that from
        // causing a second hit.
        units.Insert(0, m_target);

        if (m_all) {

            for (int i = 0; i < units.Count; i++) {
                if (units[i].getArmy() == m_unit.getArmy()) {
                    continue;
                }
                if (units[i].m_nowHP <= 0 || units[i].m_state == BattleUnit.STATE_BERSERK_MOVE) {
                    continue;
                }
                bool skip = false;

                if (befoer == units[i]) { continue; }

                for (int k = 0; k < m_skipList.Count; k++) {
                    if (m_skipList[k] == units[i]) { skip = true; break; }
                }
                if (skip) {
                    continue;
                }
                // Every candidate is tested against the primary target's size. Example: a size of
                // 40 gives a hit radius of 36.
                if (IRes.Math.Vector2.lenght(new IRes.Math.Vector2(units[i].m_pos.x - m_pos.x, units[i].m_pos.y - m_pos.y)) <= m_target.getSize() * 0.9f) {

                    // The unit is recorded before damage is resolved, so a miss also counts as its
                    // one chance.
                    m_skipList.Add(units[i]);
                    befoer = units[i];
                    for (int k = 0; k < m_linkObject.Count; k++) {
                        ((RandomHitBulletObject)m_linkObject[k]).befoer = units[i];
                    }
                    
                    {
                        DamageObject dam = new DamageObject(
                            m_unit,
                            units[i],
                            m_data.m_damagePar,
                            m_damageObj.m_addParam,
                            true,
                            false,
                            false
                        );
                        // On a hit the damage is handed to an EffectObject added to the manager;
                        // on a miss the miss action runs at once.
                        if (isHit(units[i],dam)) {
                            m_manager.add(
                                EffectObject.createObject(
                                    m_data,
                                    new IRes.Math.Vector2(m_pos.x, m_pos.y),
                                    units[i],
                                    dam));
                        }
                        else {
                            dam.attackMissAction(units[i]);
                        }
                    }
                }
            }

        }
        else {

            // Single mode keeps the closest enemy by squared distance. The radius check then uses
            // the real distance, so a nearer unit outside the radius never displaces a farther one
            // inside it.
            float len = float.MaxValue;
            BattleUnit unit = null;
            for (int i = 0; i < units.Count; i++) {
                if (units[i].getArmy() == m_unit.getArmy()) {
                    continue;
                }

                if (units[i].m_nowHP <= 0 || units[i].m_state == BattleUnit.STATE_BERSERK_MOVE) {
                    continue;
                }

                float length = Vector2.SqrMagnitude(new Vector2(units[i].m_pos.x - m_pos.x, units[i].m_pos.y - m_pos.y));
                if (length < len)
                {
                    if (IRes.Math.Vector2.lenght(new IRes.Math.Vector2(units[i].m_pos.x - m_pos.x, units[i].m_pos.y - m_pos.y)) <= m_target.getSize() * 0.9f)
                    {
                        len = length;
                        unit = units[i];
                    }
                }
            }
            if (unit != null) {

                DamageObject dam = new DamageObject(
                    m_unit,
                    unit,
                    m_data.m_damagePar,
                    m_damageObj.m_addParam,
                    true,
                    false,
                    false
                );

                if (isHit(unit,dam)) {
                    m_manager.add(
                        EffectObject.createObject(
                            m_data,
                            new IRes.Math.Vector2(m_pos.x, m_pos.y),
                            unit,
                            dam));
                    // Both the hit and the miss branch end this bullet and every linked bullet, so
                    // a volley stops at its first contact.
                    m_end = true;
                    for (int k = 0; k < m_linkObject.Count; k++) {
                        ((RandomHitBulletObject)m_linkObject[k]).m_end = true;
                    }
                }else{
                        m_end = true;
                        dam.attackMissAction(unit);
                        for (int k = 0; k < m_linkObject.Count; k++) {
                            ((RandomHitBulletObject)m_linkObject[k]).m_end = true;
                        }
                    }
            }

        }

    }

}
