/*
 * Moves a round projectile of radius m_r in a straight line fixed at creation. Each update it
 * damages every enemy whose circle overlaps its own, once per enemy. It does not stop on contact
 * and ends only after leaving an area widened by m_r.
 */
using System.Collections.Generic;
using System;
using IRes.Math;

class SphereBulletObject : AttackObjectBase {

    SpriteAnimeObject m_object = new SpriteAnimeObject();

    DamageObject m_damageObj;
    BattleUnit m_target;

    Vector2 m_vec;
    float m_r;
    List<BattleUnit> m_hits = new List<BattleUnit>();

    public static SphereBulletObject createObject(
        ObjectManager manager,
        BattleUnit unit,
        BattleUnit target,
        BattleAnimetionData data,
        SpriteAnimetion.OSpriteInfo info,
        WeaponInterface.AddParam p,
        float r = 60f,
        bool turnForward = false
        ) {
        SphereBulletObject o = new SphereBulletObject();
        o.m_manager = manager;
        
        o.m_unit = unit;
        o.m_target = target;
        o.m_pos.copy(
            info.m_posX + unit.draw_obj.m_pos.x,
            info.m_posY + unit.draw_obj.m_pos.y,
            0);
        o.m_first = false;
        o.m_data = data;
        o.m_damageObj = new DamageObject(o.m_unit, target, data.m_damagePar, p, true, false, false);
        // Direction runs from the firer's centre to the target's centre, not from the spawn point,
        // and never changes afterwards.
        o.m_vec = Vector2.normal(
                target.m_pos - unit.m_pos
                );
        o.m_r = r;

        SpriteAnimeObject anim = o.m_object;
        anim.copy(data.m_bulletAnim);
        anim.ChangeSeq(0);
        anim.m_scale.Set(1f, 1f, 1f);

        if (turnForward) {
            // Points the sprite along its path. Example: m_vec (1,0) gives atan2 0 plus π/2, a
            // quarter turn.
            anim.m_dir.z = (float)(Math.Atan2(o.m_vec.y,o.m_vec.x) + Math.PI / 2.0f);
        }

        o.m_object.Update();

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

        // Bounds widen with the radius; with r=60 the bullet lives while x stays within -140..860
        // and y within -140..1060.
        if (m_pos.x > 800f + m_r
            || m_pos.x < -80f - m_r
            || m_pos.y > 1000f + m_r
            || m_pos.y < -80f - m_r
            ) {
            m_end = true;
            return;
        }

        m_pos.x += m_vec.x * m_data.param.speed;
        m_pos.y += m_vec.y * m_data.param.speed;
        m_object.m_pos = Common.IResToUnityVal(m_pos);
        m_object.Update();

        // A null grid result is replaced by an empty list, and the target is appended so the
        // primary target is always tested.
        List<BattleUnit> imunits = BattleScene.UnitMassManager.getTargetList(m_pos.x,m_pos.y,m_r);
        if (imunits == null) imunits = new List<BattleUnit>();
        imunits.Add(m_target);

        for (int i = 0; i < imunits.Count; i++) {

            BattleUnit u = imunits[i];
            if (u.getArmy() == m_unit.getArmy()) {
                continue;
            }

            if (u.m_nowHP <= 0 || u.m_state == BattleUnit.STATE_BERSERK_MOVE) {
                continue;
            }

            if (m_hits.Contains(u)) {
                continue;
            }

            // Strict overlap test. Example: r=60 and size 20 hit at distance 79 but not at 80.
            if (m_r+u.getSize() > Vector2.lenght(
                    new Vector2(
                        m_pos.x - u.m_pos.x,
                        m_pos.y - u.m_pos.y
                        )
                    )
                ) {

                DamageObject d = new DamageObject(
                    m_unit,
                    u,
                    m_data.m_damagePar,
                    m_damageObj.m_addParam,
                    true,
                    false,
                    false
                );
                if (isHit(u, d))
                {
                    d.attackHitAction(u);
                }
                else {
                    d.attackMissAction(u);
                }
                // Added after a miss as well, so a missed unit is never tried again by this
                // bullet.
                m_hits.Add(u);
            }

        }

    }

}
