/*
 * Runs a charge-funnel weapon: funnel sprites sit at the unit's attack points, are launched one at
 * a time as homing shots, and come back after impact. attackAdd gives the next visible funnels to
 * new FunnelChargeObject instances and hides them. drawOption draws each frame the funnels still
 * held, turned toward their targets. A shot's dispose makes its funnel visible again, which starts
 * a fade-in. The weapon and its shots share state through each ChargeFunnel's m_launchCnt, and a
 * MultiLockManager spreads targets over phases when multi-lock is on.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

//------------------------------------------------------------------------------------
// チャージファンネル
//------------------------------------------------------------------------------------

/// <summary>
/// チャージファンネルウェポンクラス
/// </summary>
public class FunnelChargeWeapon : WeaponInterface, IOptionWeapon {
    /// <summary>
    /// コンストラクタ
    /// </summary>
    private FunnelChargeWeapon() {
    }

    /// <summary>
    /// Supplies the phase layout (Phases, NumPhase) and the per-phase target lists used by both
    /// attackAdd and drawOption.
    /// </summary>
    private MultiLockManager m_mlManager;
    private bool m_isMultiLocked = false;
    /// <summary>
    /// Largest turn, in degrees, of a held funnel away from the unit's facing; zero turns aiming
    /// off.
    /// </summary>
    private float m_rotaLimit = 0;
    /// <summary>
    /// 現在の攻撃(射撃)番号取得
    /// </summary>
    private int m_current = 0;
    /// <summary>
    /// 現在のファンネル番号取得
    /// </summary>
    private int m_curFunnel = 0;
    private SpriteAnimeObject m_unitAnim = null;
    /// <summary>
    /// Set while the unit animation is replaced by m_unitAnim, so the swap and its undo each happen
    /// once.
    /// </summary>
    private bool m_unitSwitched = false;
    private List<ChargeFunnel> m_options = new List<ChargeFunnel>();

    /// <summary>
    /// チャージファンネルウェポンクラスを作る
    /// </summary>
    public static FunnelChargeWeapon createObject(BattleAnimetionData data, BattleUnit unit, WeaponInterface.AddParam p) {
        FunnelChargeWeapon ret = new FunnelChargeWeapon();
        ret.init(unit, data, p);
        ret.initAnim();

        // A nonzero nock_back value switches multi-lock on; options 0, 1 and 2 give the lock wait
        // count, the rotation limit and the unit effect.
        ret.m_isMultiLocked = data.param.nock_back != 0;
        int waitCount = data.getOption(0);
        ret.m_mlManager = MultiLockManager.createObject(ret, data.param.frame, waitCount);
        ret.m_rotaLimit = data.getOption(1);
        ret.m_unitAnim = WeaponInterface.tryCreateEffect(
                data.getOption(2));

        return ret;
    }

    /// <summary>
    /// Creates one ChargeFunnel per distinct attack position and stores the zero-based slot; for
    /// attack_pos [1,1,3] only slots 0 and 2 get a funnel.
    /// </summary>
    private void initAnim() {
        m_data.param.attack_pos.ForEach(p => {
            if (m_options.Exists((v) => v.m_pos == p - 1)) {
                return;
            }
            ChargeFunnel add = new ChargeFunnel();
            add.m_anim.copy(m_data.m_bulletAnim);
            add.m_pos = (short)(p-1);
            m_options.Add(add);
        });
    }

    /// <summary>
    /// 攻撃風オブジェクトを追加する
    /// </summary>
    public override int attackAdd(ObjectManager manager, BattleUnit temp) {
        List<byte> attackPoss = m_data.getAttackPos();
        if (attackPoss.Count == 0) {
            return 0;
        }

        BattleUnit aim = temp;
        // Phase 0 keeps the passed target; later phases cycle through the lock list, e.g.
        // m_current 3 with two targets picks targets[1].
        if (this.m_current > 0 && this.m_isMultiLocked) {
            var targets = m_mlManager.selectAimTarget(temp);
            aim = targets[this.m_current % targets.Count];
        }

        int cur = this.m_curFunnel;
        for (int n=0;n<attackPoss.Count;n++) {
            // If the funnel at cur is out, scan forward round-robin for a visible one; coming back
            // to the start index means every funnel is in flight, and the volley stops early. With
            // three funnels, start 0 and funnel 0 out, two attack points launch funnels 1 and 2.
            if (m_options[cur].Visibility == false) {
                do {
                    cur = (cur + 1) % this.m_options.Count;
                } while(cur != this.m_curFunnel && m_options[cur].Visibility == false);
                if (cur == this.m_curFunnel) {
                    break;
                }
            }
            ChargeFunnel funnel = this.m_options[cur];
            // Hiding sets m_launchCnt to 1, so the funnel is neither drawn nor picked again until
            // its shot disposes.
            funnel.Visibility = false;

            FunnelChargeObject o = FunnelChargeObject.createObject(this, manager,
                    aim, funnel);
            manager.add(o);
            cur = (cur + 1) % this.m_options.Count;
        }
        // The next volley starts its search where this one stopped, so launches rotate through the
        // funnels.
        this.m_curFunnel = cur;

        // The phase counter wraps at NumPhase; the result is 0 even when shots were added.
        this.m_current = (this.m_current + 1) % this.m_mlManager.NumPhase;
        return 0;
    }

    /// <summary>
    /// Swaps the unit animation once on enable and undoes it once on disable, then draws the held
    /// funnels phase by phase.
    /// </summary>
    public void drawOption() {
        if (IsEnabled == false) {
            if (this.m_unitSwitched) {
                this.m_unitSwitched = false;
                m_unit.changeUnitAnim(null);
            }
            return;
        }
        if (m_unitAnim != null && !m_unitSwitched) {
            m_unitSwitched = true;
            m_unit.changeUnitAnim(m_unitAnim);
        }
        if (m_unit.m_nowHP == 0 || m_unit.m_state == UNIT_STATE.DESTROYED) {
            return;
        }

        // Held funnels aim at the multi-lock list, or at the unit's single current target when
        // multi-lock is off.
        List<BattleUnit> aims = m_isMultiLocked ?
                m_mlManager.selectAimTarget(m_unit.getTarget()) :
                new List<BattleUnit>() {m_unit.getTarget()};
        float time = m_data.getNowTime();

        List<byte> attackPoss = m_data.param.attack_pos;
        int attackIndex = 0;
        int aimIndex = 0;
        var phases = m_mlManager.Phases;
        // Each phase takes the next phase.m_num entries of attack_pos, so the phase sizes must add
        // up to no more than that list's length.
        phases.ForEach(phase => {
            int aimIdx = aimIndex % aims.Count;
            var aim = aims[aimIdx];

            bool drawUsed = false;
            for (int n=0;n<phase.m_num;n++) {
                int atIdx = attackPoss[attackIndex + n] - 1;
                var funnel = this.m_options.Find(v => v.m_pos == atIdx);

                if (funnel.Visibility == false) {
                    continue;
                }
                // A negative count is the fade-in after a return: -10 gives alpha 0, and each
                // drawn frame adds 0.1 until alpha reaches 1 at 0.
                if (funnel.m_launchCnt < 0) {
                    funnel.m_launchCnt++;
                }
                // Keeps the funnel on the unit body's sequence and clears its rotation when the
                // sequence changes.
                if (funnel.m_anim.GetSeqIndex() != m_unit.draw_obj.GetSeqIndex()) {
                    funnel.m_anim.ChangeSeq((short)m_unit.draw_obj.GetSeqIndex());
                    funnel.m_anim.m_dir.z = 0;
                }

                SpriteAnimetion.OSpriteInfo info = m_unit.getbulletPos(funnel.m_pos);
                Vector3 pos = m_unit.draw_obj.m_pos;

                Vector3 ofs = new Vector3(info.m_posX, info.m_posY, 0);

                float theta = 0;
                if (m_rotaLimit != 0 && aim != null) {
                    BattleUnit target = aim;
                    float dx = target.m_pos.x - (pos.x + ofs.x);
                    float dy = target.m_pos.y - (pos.y + ofs.y);

                    // Angle to the target relative to the unit's facing, wrapped into -180..180
                    // and then clamped; a raw 250 becomes -110, and with limit 30 the funnel turns
                    // -30 degrees.
                    float diff = (Mathf.Atan2(dy, dx) - OptionWeapon.DIRECTION[(int)m_unit.m_way]) * Mathf.Rad2Deg;
                    while (diff > 180) {
                        diff -= 360;
                    }
                    while (diff < -180) {
                        diff += 360;
                    }
                    theta = (Mathf.Clamp(diff, -m_rotaLimit, m_rotaLimit)) * Mathf.Deg2Rad;
                }
                funnel.m_anim.m_dir.z = theta;
                funnel.m_anim.m_pos = pos + ofs;
                funnel.m_anim.color.A = (10f + funnel.m_launchCnt) / 10f;
                funnel.m_anim.Update();
                funnel.m_anim.Draw();
                drawUsed = true;
            };
            // The aim index moves on only when the phase drew a funnel, so a phase whose funnels
            // are all out does not use up a target.
            if (drawUsed) {
                aimIndex += 1;
            }
            attackIndex += phase.m_num;
        });
    }

    /// <summary>
    /// リセットする
    /// </summary>
    public override void reset() {
        // Puts back the unit animation and restores every funnel; one still marked as launched
        // returns with the -10 fade-in.
        m_current = 0;
        m_unitSwitched = false;
        m_unit.changeUnitAnim(null);
        this.m_options.ForEach(v => v.Visibility = true);
    }

    public class ChargeFunnel : OptionWeapon.Option {
        public int m_launchCnt = 0;
        public ChargeFunnel() {
        }

        /// <summary>
        /// m_launchCnt above zero means launched, zero means shown, and negative means fading in.
        /// Setting true changes only a launched funnel, into a fade-in; setting false always marks
        /// it launched.
        /// </summary>
        public bool Visibility {
            get {
                return m_launchCnt <= 0;
            }
            set {
                m_launchCnt = value ? (m_launchCnt > 0 ? -10 : m_launchCnt) : 1;
            }
        }
    }
}

/// <summary>
/// A shot flown by one launched funnel: it homes on its target at the weapon's speed, settles hit
/// or miss on arrival and then gives its funnel back.
/// </summary>
public class FunnelChargeObject : AttackObjectBase, IDisposableObject {
    private FunnelChargeObject() {
    }

    private FunnelChargeWeapon m_weapon;
    private BattleUnit m_target;
    private SpriteAnimeObject m_anim = new SpriteAnimeObject();
    private FunnelChargeWeapon.ChargeFunnel m_parent;

    public static FunnelChargeObject createObject(FunnelChargeWeapon weapon, ObjectManager objMgr,
            BattleUnit target, FunnelChargeWeapon.ChargeFunnel funnel) {
        FunnelChargeObject ret = new FunnelChargeObject();
        ret.m_weapon = weapon;
        ret.m_manager = objMgr;
        ret.m_target = target;
        ret.m_parent = funnel;
        ret.m_data = weapon.m_data;
        ret.m_unit = weapon.m_unit;

        // Starts at the funnel's position plus the offset from frame info 0 of the funnel
        // animation, with the same rotation.
        SpriteAnimeObject src = funnel.m_anim;
        SpriteAnimetion.OSpriteInfo info = src.m_player.getSeqInfoNow(0);

        SpriteAnimeObject anim = ret.m_anim;
        anim.copy(weapon.m_data.m_subBulletAnim[0]);
        anim.m_pos = src.m_pos + new Vector3(info.m_posX, info.m_posY, 0 );
        anim.m_dir = src.m_dir;
        anim.ChangeSeq(0);
        anim.Update();
        return ret;
    }

    public override void update() {
        if (m_end) {
            return;
        }
        // A destroyed or waiting target ends the shot with no damage.
        if (m_target.m_state == UNIT_STATE.DESTROYED || m_target.m_state == UNIT_STATE.WAIT) {
            finish();
            return;
        }

        float dx = m_target.m_pos.x - m_anim.m_pos.x;
        float dy = m_target.m_pos.y - m_anim.m_pos.y;
        float d2 = Mathf.Sqrt(dx * dx + dy * dy);
        // Moves speed units straight toward the target and leaves d2 as the distance after this
        // step; the minus 90 degrees turns the sprite so its up axis points along the path.
        if (d2 > 0) {
            dx /= d2;
            dy /= d2;

            float speed = m_data.param.speed;
            m_anim.m_pos.x += dx * speed;
            m_anim.m_pos.y += dy * speed;
            d2 -= speed;
            m_anim.m_dir.z = Mathf.Atan2( dy, dx ) - Mathf.PI / 2;
        }

        // 残り距離がターゲットサイズの9割未満だったら当たり判定処理
        if (d2 < m_target.getSize() * 0.9f) {
            DamageObject dmg = new DamageObject(m_unit, m_target, m_data.m_damagePar,
                    m_weapon.m_addParam, true, false, false);
            IRes.Math.Vector2 pos = new IRes.Math.Vector2(m_anim.m_pos.x, m_anim.m_pos.y);
            // isHit decides between an effect carrying the damage and the miss action; either way
            // the shot then ends.
            if (isHit(m_target, dmg, 1)) {
                m_manager.add(EffectObject.createObject(m_data, pos, m_target, dmg));
            }
            else {
                dmg.attackMissAction(m_target, false );
            }
            finish();
        }

        m_anim.Update();
    }

    public override void draw() {
        m_anim.Draw();
    }

    /// <summary>
    /// m_end makes finish run once, so each shot returns its funnel once.
    /// </summary>
    public void finish() {
        if (m_end) {
            return;
        }
        m_end = true;
        dispose();
    }

    public void dispose() {
        // Returns the funnel to the weapon's pool; drawOption then fades it in.
        m_parent.Visibility = true;
    }
}
