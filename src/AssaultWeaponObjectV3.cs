/*
 * A charge attack. The object travels from the attacker toward the target at the weapon speed,
 * hides the unit's sprite, holds its move and facing locks, and damages each enemy it touches at
 * most once. When the target is touched or enters state 4 or 6, the object heads back to its start
 * point. Within 1 unit of that point it calls dispose, which unlocks the unit and reports to the
 * owning AssaultWeaponV3. isEnd reads only m_allEnd, so the object keeps running through the
 * return trip.
 */
using System.Collections.Generic;
using UnityEngine;
using IRes.Math;
using IRes;
using ZenleVo;
using Vector2 = IRes.Math.Vector2;
using Vector3 = IRes.Math.Vector3;

public class AssaultWeaponObjectV3 : AttackObjectBase, IDisposableObject {
    public SpriteAnimeObject m_anim = new SpriteAnimeObject();
    private Vector3 m_befoer = new Vector3();
    private BattleUnit m_target;
    private DamageObject m_damageObj;
    private bool m_allEnd;
    private HashSet<BattleUnit> m_hits = new HashSet<BattleUnit>();
    /// <summary>
    /// This one value, taken from the data's nock_back, serves both as the search radius for nearby
    /// units and as the object's share of the touch distance.
    /// </summary>
    private float m_r;
    private AssaultWeaponV3 m_weapon;
    public static AssaultWeaponObjectV3 createObject(ObjectManager manager, BattleUnit unit, BattleAnimetionData data, BattleUnit target, SpriteAnimetion.OSpriteInfo info, WeaponInterface.AddParam p, AssaultWeaponV3 wep) {
        AssaultWeaponObjectV3 obj = new AssaultWeaponObjectV3();
        obj.m_manager = manager;
        obj.m_anim.copy(data.m_bulletAnim);
        obj.m_anim.ChangeSeq(0);
        obj.m_anim.m_scale.Set(1, 1, 1);
        obj.m_anim.m_pos.Set(unit.m_pos.x, unit.m_pos.y, 0);
        obj.m_anim.Update();
        obj.m_unit = unit;
        obj.m_target = target;
        obj.m_pos.copy(unit.m_pos.x, unit.m_pos.y, 0);
        obj.m_r = data.param.nock_back;
        obj.m_first = ((info.m_flip & 2) == 2);
        obj.m_data = data;
        obj.m_befoer.copy(obj.m_unit.m_pos.x, obj.m_unit.m_pos.y, 0);
        obj.m_damageObj = new DamageObject(unit, target, data.m_damagePar, p, true, false, false);
        obj.m_weapon = wep;
        return obj;
    }

    public override void update() {
        //攻撃するユニットが死んでいたら終了処理
        if (m_unit.m_nowHP <= 0) {
            m_allEnd = true;
            return;
        }


        // Each update after the end keeps re-enabling the unit's sprite.
        if (m_allEnd) {
            m_unit.skipDrawUnit = false;
            return;
        }


        m_unit.skipDrawUnit = true;
        m_unit.noMoveSet();
        m_unit.noWaySet();

        //もし敵が攻撃されたり死んだら終了
        if (m_target.m_state == 6 || m_target.m_state == 4) {
            m_end = true;
        }

        Vector2 targetpos = new Vector2(m_target.m_pos);
        float lenght = 0;

        //もし終了フラグが立っているのなら、もとの位置に戻っていく
        if (m_end) {
            targetpos.copy(m_befoer.x, m_befoer.y);

            //移動し終わったら、用済みなので消滅
            lenght = Vector2.lenght(new Vector2(this.m_pos.x, this.m_pos.y) - targetpos);
            // Arrival within 1 unit counts as home; step clamping below makes exact arrival
            // reachable.
            if (lenght <= 1) {
                this.dispose();
                return;
            }
        } else {
            lenght = Vector2.lenght(new Vector2(this.m_pos.x, this.m_pos.y) - targetpos);
        }


        //動く方向に進み、フレーム移動
        Vector3 nor = Vector3.normal(new Vector3(targetpos.x, targetpos.y, 0) - m_pos);
        // The step is min(distance, speed), so the object never overshoots; for example, a
        // distance of 3 with a speed of 8 moves exactly 3.
        this.m_pos.x += nor.x * Common.MIN(lenght, m_data.param.speed);
        this.m_pos.y += nor.y * Common.MIN(lenght, m_data.param.speed);

        //アニメーションに位置をセット
        m_anim.m_pos = Common.IResToUnityVal(m_pos);
        float us = m_pos.x - targetpos.x;
        float they = m_pos.y - targetpos.y;
        // The sprite is rotated from the offset of this object relative to the point it is heading
        // for.
        m_anim.m_dir.z = (float)-System.Math.Atan2(us, they);
        m_anim.Update();

        List<BattleUnit> list = BattleScene.UnitMassManager.getTargetList(this.m_pos.x, this.m_pos.y, this.m_r);
        list = list ?? new List<BattleUnit>();
        // The target is appended so it is always tested even when the area search returns nothing.
        list.Add(m_target);

        // hash drops repeats within one frame, such as the target listed twice, while m_hits
        // blocks repeat hits for the object's whole life.
        HashSet<BattleUnit> hash = new HashSet<BattleUnit>();

        //衝突判定
        foreach (var unit in list) {
            if (hash.Contains(unit)) continue;
            if (unit.getArmy() == m_unit.getArmy()) continue;
            if (unit.m_nowHP <= 0) continue;
            if (unit.m_state == 6) continue;
            if (m_hits.Contains(unit)) continue;
            // A unit is touched when its distance is shorter than the object radius plus the
            // unit's size.
            if (!PsIRes.IsShorter(new Vector2(this.m_pos.x - unit.m_pos.x, this.m_pos.y - unit.m_pos.y), this.m_r + unit.getSize())) continue;
            WeaponInterface.AddParam par = m_damageObj.m_addParam;
            DamageObject obj = new DamageObject(m_unit, unit, m_data.m_damagePar, par, true, false, false);
            if (isHit(unit, obj)) {
                obj.attackHitAction(unit, 0);
            } else {
                obj.attackMissAction(unit);
            }
            //敵が当たっていたら終了フラグ
            if (unit == m_target) {
                this.m_end = true;
            }
            //突進攻撃は、1ターンに1回しか当たり判定が入らないので、フラグを立てる
            m_hits.Add(unit);
            hash.Add(unit);
        }
    }

    public override bool isEnd() {
        return this.m_allEnd;
    }

    public override void draw() {
        this.m_anim.Draw();
    }

    public bool isHit(BattleUnit target, DamageObject obj, float par = 1f) {
        WeaponInterface.AddParam param = obj.m_addParam;
        return BattleMathV3.isHit(this.m_unit, target, (short)param.lenType, param.element, obj, par);
    }

    public void dispose() {
        m_unit.noMoveReset();
        m_unit.noWayReset();
        m_allEnd = true;
        m_unit.skipDrawUnit = false;
        m_weapon.finish(this);
    }
}
