/*
 * A close-range sweep attack. A bullet animation is pinned on the attacker, rotated to the unit's
 * facing, and deals damage once: on the animation's "attack" key, or, if that never came, when the
 * animation ends. hitCheck collects living enemies that lie in front of the unit's facing and
 * within weapon range, and always keeps the chosen target unless its HP is zero. It then rolls hit
 * or miss for each of them. After finishing, the object releases the unit's move and facing locks,
 * clears its draw offset and detaches the animation callback.
 */
using UnityEngine;
using System.Collections.Generic;
using IRes;
using IRes.Math;
using ZenleVo;
using Vector3 = IRes.Math.Vector3;

class AreaCloseWeaponObjectV3 : AttackObjectBase {

    public static AreaCloseWeaponObjectV3 createObject(BattleUnit unit, BattleAnimetionData data, BattleUnit target, WeaponInterface.AddParam p) {
        AreaCloseWeaponObjectV3 obj = new AreaCloseWeaponObjectV3();
        obj.m_animetion = new SpriteAnimeObject();
        obj.m_animetion.copy(data.m_bulletAnim);
        obj.m_animetion.ChangeSeq(0);
        obj.m_animetion.m_scale.Set(1, 1, 1);
        obj.m_unit = unit;
        obj.m_target = target;
        obj.m_data = data;
        obj.m_damageObj = new DamageObjectV3(unit, target, data.m_damagePar, p, true, false);
        obj.m_add = p;
        return obj;
    }
    public SpriteAnimeObject m_animetion;
    DamageObject m_damageObj;
    BattleUnit m_target;
    bool attack;
    bool anim_flag;
    WeaponInterface.AddParam m_add;

    public override void draw() {
        if (this.anim_flag) {
            this.m_animetion.Draw();
        }
    }
    public override void update() {
        if (!this.m_end) {
            if (!this.anim_flag) {
                // The first update only arms drawing and registers the key callback, so the
                // animation starts stepping on the next frame.
                this.anim_flag = true;
                this.m_animetion.setUserDataCallback(callback);
                return;
            }
            this.m_animetion.m_pos.x = this.m_unit.draw_obj.m_pos.x;
            this.m_animetion.m_pos.y = this.m_unit.draw_obj.m_pos.y;
            this.m_animetion.m_pos.z = this.m_unit.draw_obj.m_pos.z - 1f;
            // Facing codes 0 to 3 turn the sprite to 180, 90, 270 and 0 degrees; any other value
            // keeps the previous rotation.
            switch (this.m_unit.m_way) {
                case 0:
                    this.m_animetion.m_dir.z = Common.GET_RADIAN(180f);
                    break;
                case 1:
                    this.m_animetion.m_dir.z = Common.GET_RADIAN(90f);
                    break;
                case 2:
                    this.m_animetion.m_dir.z = Common.GET_RADIAN(270f);
                    break;
                case 3:
                    this.m_animetion.m_dir.z = 0f;
                    break;
            }
            this.m_animetion.Update();
            if (this.m_animetion.isEnd()) {
                // The attack flag stops the end of the animation from dealing damage a second time
                // when an "attack" key already ran hitCheck.
                if (!this.attack) {
                    this.hitCheck();
                }
                this.m_end = true;
            }
        }
        // This block also runs on every later update once m_end is set, so the unit resets are
        // repeated each frame.
        if (this.m_end) {
            this.m_unit.noMoveReset();
            this.m_unit.noWayReset();
            this.m_unit.m_drawOffset.copy(0f, 0f);
            this.m_animetion.setUserDataCallback(null);
            return;
        }
    }
    public void hitCheck() {
        List<BattleUnit> list = new List<BattleUnit>(this.m_unit.m_manager.getTargets(this.m_unit.m_army));
        Vector3 v = new Vector3(0f, 0f, 0f);
        bool flag = false;
        // The facing vector for the front test is +y for 0, -y for 3, +x for 1 and -x for 2.
        switch (this.m_unit.m_way) {
            case 0:
                v.y = 1f;
                break;
            case 3:
                v.y = -1f;
                break;
            case 1:
                v.x = 1f;
                break;
            case 2:
                v.x = -1f;
                break;
        }
        // Removing in place and stepping i back keeps the scan from skipping the element that
        // slides into the freed slot.
        for (int i = 0; i < list.Count; i++) {
            if (list[i].m_nowHP == 0L) {
                list.RemoveAt(i);
                i--;
            } else if (list[i] == this.m_target) {
                flag = true;
            } else {
                Vector3 lhs = new Vector3(list[i].m_pos.x - this.m_unit.m_pos.x, list[i].m_pos.y - this.m_unit.m_pos.y, 0f);
                // A negative dot product means the unit lies behind the attacker; facing 1 (+x)
                // with an enemy at dx = -5 gives -1, so that enemy is dropped. Units exactly to
                // the side give 0 and stay.
                if (Vector3.dotProduct(v, Vector3.normal(lhs)) < 0f) {
                    list.RemoveAt(i);
                    i--;
                } else if (BattleMathV3.getUnitToUnitRange(this.m_unit, list[i]) > this.m_data.param.range) {
                    list.RemoveAt(i);
                    i--;
                }
            }
        }
        // Adds the target if it was never met in the list, unless it is at zero HP.
        if (!flag && this.m_target.m_nowHP != 0L) {
            list.Add(this.m_target);
        }
        // Each remaining unit gets its own damage object with a factor of 1 and its own hit roll.
        list.ForEach(delegate(BattleUnit targ) {
            DamageObjectV3 damageObjectV = new DamageObjectV3(this.m_unit, targ, 1f, this.m_add, true, false);
            if (this.isHit(targ, damageObjectV, 1f)) {
                damageObjectV.attackHitAction(targ, 0, false);
            } else {
                damageObjectV.attackMissAction(targ);
            }
        });
        this.attack = true;
    }
    public void callback(string str) {
        if (str == "attack") {
            this.hitCheck();
        }
    }

    /// <summary>
    /// The hit roll uses the range type and element carried by the damage object's add parameters.
    /// </summary>
    public bool isHit(BattleUnit target, DamageObject obj, float par = 1f) {
        WeaponInterface.AddParam addParam = obj.m_addParam;
        return BattleMathV3.isHit(this.m_unit, target, (short)addParam.lenType, addParam.element, obj, par);
    }
}
