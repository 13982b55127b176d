/*
 * A beam fired by a funnel. In penetrating mode it flies straight along a fixed direction and
 * damages each enemy it passes, once per enemy. In homing mode it re-aims at its target every
 * frame and ends on first contact, or when the target's HP is zero or less or its state is 6. Both
 * modes end once the beam leaves the map. A hit spawns an effect object that carries the damage
 * object, while a miss calls the miss action directly.
 */
using System.Collections.Generic;
using UnityEngine;
using ZenleVo;
using IRes.Math;
using Vector2 = UnityEngine.Vector2;

public class BeamFunnelBeamObjectV3 : AttackObjectBase {
    private SpriteAnimeObject m_anim = new SpriteAnimeObject();
    private Vector2 m_dir;
    private bool m_penetrate;
    private WeaponInterface m_weapon;
    private BattleUnit m_target;
    private HashSet<BattleUnit> m_hits = new HashSet<BattleUnit>();
    private float m_speed;

    private BeamFunnelBeamObjectV3() { }
    public static BeamFunnelBeamObjectV3 createObject(WeaponInterface weapon, BattleUnit target, Vector2 startPos, ObjectManager manager, SpriteAnimetion.OSpriteInfo info, float dirOffs, bool penetrate, bool multiShot) {
        BeamFunnelBeamObjectV3 obj = new BeamFunnelBeamObjectV3();
        obj.m_weapon = weapon;
        obj.m_unit = weapon.m_unit;
        obj.m_target = target;
        obj.m_first = (info.m_flip & 2) != 0;
        obj.m_pos = new IRes.Math.Vector3(startPos.x, startPos.y, 0);
        obj.m_manager = manager;
        // Without sub bullet animations, a fixed effect file is loaded instead.
        if (weapon.m_data.m_subBulletAnim != null) {
            obj.m_anim.copy(weapon.m_data.m_subBulletAnim[0]);
        } else {
            obj.m_anim.LoadFromFile(GameResourcesRoot.EFFECT_PATH + "attack/2009_a.bytes");
        }
        obj.m_anim.m_pos = startPos;
        obj.m_anim.ChangeSeq(0);
        obj.m_penetrate = penetrate;
        obj.m_data = weapon.m_data;

        IRes.Math.Vector2 targ;
        // In multiShot mode the aim runs from the attacker to the target rather than from the
        // start point, so beams from different starts fly parallel.
        if (multiShot) {
            targ = target.m_pos - weapon.m_unit.m_pos;
        } else {
            targ = target.m_pos - new IRes.Math.Vector2(obj.m_pos.x, obj.m_pos.y);
        }
        // dirOffs is in degrees; a target straight to the right (0) with an offset of 90 sends the
        // beam toward +y. The sprite turns 90 degrees less than the flight angle, the same offset
        // used while homing.
        float def = Mathf.Atan2(targ.y, targ.x) + dirOffs * Mathf.Deg2Rad;
        obj.m_anim.m_dir.z = def - Mathf.PI/2;
        obj.m_dir.Set(Mathf.Cos(def), Mathf.Sin(def));

        obj.m_anim.Update();

        // The speed is twice nock_back, falling back to 16 when that gives 0.
        obj.m_speed = weapon.m_data.param.nock_back * 2;
        if (obj.m_speed == 0) {
            obj.m_speed = 16f;
        }
        return obj;
    }
    public override void update() {
        if (this.m_end) return;

        // Bounds are tested before moving, so the beam may sit one step past the edge for a frame.
        if (m_pos.x > UnitManagerV3._MAP_WIDTH_SIZE || m_pos.x < 0f
            || m_pos.y > UnitManagerV3._MAP_HEIGHT_SIZE || m_pos.y < 0f) {
            this.m_end = true;
            return;
        }

        // Units are searched around the position before this frame's move, but distances below use
        // the moved position.
        var targs = BattleScene.UnitMassManager.getTargetList(m_pos.x, m_pos.y);

        //当り判定
        if (m_penetrate) {
            Vector2 mov = m_dir * m_speed;
            m_pos.set(m_pos.x + mov.x, m_pos.y + mov.y, m_pos.z);
            m_anim.m_pos.Set(m_pos.x, m_pos.y, m_pos.z);
            m_anim.Update();

            //味方はあたらない。敵に当たらなくても判定はある。
            targs.ForEach(v => {
                if (v.getArmy() == m_unit.getArmy()) return;
                if (v.m_nowHP <= 0) return;
                if (v.m_state == 6) return;    //damage
                if (m_hits.Contains(v)) return;

                // For a unit of size 20 the radius is 18, so it counts as touched when the squared
                // distance is below 324.
                float size = v.getSize() * 0.9f;    //相手の少し手前で消す
                Vector2 q = new Vector2(v.m_pos.x - m_pos.x, v.m_pos.y - m_pos.y);
                if (q.sqrMagnitude < size * size) {
                    DamageObjectV3 obj = new DamageObjectV3(m_unit, v, m_data.m_damagePar, m_weapon.m_addParam, true, false);
                    if (this.isHit(v, obj)) {
                        m_manager.add(EffectObjectV3.createObject(m_data, new IRes.Math.Vector2(m_pos.x, m_pos.y), v, obj));
                    } else {
                        obj.attackMissAction(v);
                    }
                    m_hits.Add(v);
                }
            });
        } else {
            //ターゲットに向かって行く
            BattleUnitV3 targ = (BattleUnitV3)m_target;
            m_dir = (targ.m_pos.ToUVec() - m_pos.ToUVec()).normalized;
            Vector2 mov = m_dir * m_speed;
            m_pos.set(m_pos.x + mov.x, m_pos.y + mov.y, m_pos.z);
            m_anim.m_pos.Set(m_pos.x, m_pos.y, m_pos.z);
            m_anim.m_dir.z = Mathf.Atan2(m_dir.y, m_dir.x) - Mathf.PI / 2;
            m_anim.Update();

            //敵が死んでいたら終了
            if (targ.m_nowHP <= 0 || targ.m_state == 6) {
                m_end = true;
                return;
            }

            //衝突判定
            IRes.Math.Vector2 p = targ.m_pos;
            Vector2 q = new Vector2(p.x - m_pos.x, p.y - m_pos.y);
            float qm = q.sqrMagnitude;
            float size = targ.getSize() * 0.9f;
            if (qm < size * size) {
                DamageObjectV3 obj = new DamageObjectV3(m_unit, targ, m_data.m_damagePar, m_weapon.m_addParam, true, false);
                if (this.isHit(targ, obj)) {
                    m_manager.add(EffectObjectV3.createObject(m_data, new IRes.Math.Vector2(m_pos.x, m_pos.y), targ, obj));
                } else {
                    obj.attackMissAction(targ);
                }
                m_end = true;
            }
        }
    }
    public override void draw() {
        m_anim.Draw();
    }

    public bool isHit(BattleUnit target, DamageObject obj, float par = 1f) {
        WeaponInterface.AddParam param = obj.m_addParam;
        return BattleMathV3.isHit(m_unit, target, (short)param.lenType, param.element, obj, par);
    }
}
