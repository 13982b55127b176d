/*
 * Fires falling shots that home on a target and splash the units around it.
 * MultiLandingWideWeaponV3 reads the splash radius and a forced-hit switch from the data options
 * and builds a MultiLockManagerV3. On each attackAdd it picks the current phase's target and
 * creates one MultiLandingWideObjectV3 per attack position. Each object flies straight at its
 * target. On arrival it spawns the hit effect or records a miss, then ends its siblings. Its
 * damage callback hits or misses each unit from selectTarget.
 */
using System;
using System.Collections.Generic;
using IRes.Math;
using UnityEngine;

// 武器クラス
public class MultiLandingWideWeaponV3 : WeaponInterfaceV3 {
    private MultiLockManagerV3 m_mlManager;
    private int m_expRange; // 爆発範囲
    private bool m_forcedHit; // 必中
    /// <summary>
    /// m_current cycles from 0 to NumPhase - 1.
    /// </summary>
    private int m_current; // 攻撃個数カウンタ

    public static MultiLandingWideWeaponV3 createObejct(
            BattleAnimetionData data, BattleUnitV3 unit,
            WeaponInterface.AddParam p
    ) {
        MultiLandingWideWeaponV3 self = new MultiLandingWideWeaponV3();
        // 設定を受けます
        self.init(unit, data, p);

        // モードを選択して代入
        byte nockBack = data.param.nock_back; // ２発撃ちモード = 0, 上下ダブル = 1
        self.m_mlManager = MultiLockManagerV3.createObject(self, data.param.frame, nockBack);

        // The splash radius comes from getOption(0, 120); any non-zero result of getOption(1, 0)
        // makes arrivals skip the hit roll.
        self.m_expRange = data.getOption(0, 120);
        self.m_forcedHit = data.getOption(1, 0) != 0;

        return self;
    }

    // 発射時の処理
    public override int attackAdd(ObjectManager manager, BattleUnit temp) {
        BattleUnit target = temp;

        // Phase 0 fires at the given target, and later phases rotate through selectAimTarget: with
        // NumPhase 3 and two units, phase 1 picks index 1 and phase 2 picks index 0. That list
        // must not be empty, because % by a zero Count throws.
        if (m_current > 0) {
            List<BattleUnit> list = m_mlManager.selectAimTarget(temp);
            target = list[m_current % list.Count];
        }

        List<byte> pos_list = m_data.getAttackPos();
        List<BattleObject> anime_list = new List<BattleObject>();

        // 連結リスト生成用
        for (int index = 0; index < pos_list.Count; index++) {
            short type = (short)(pos_list[index] - 1);
            SpriteAnimetion.OSpriteInfo info = m_unit.getbulletPos(type);
            // Every object of the volley shares the same target and a selector that captures it,
            // so the splash list is built around that target whenever the selector is invoked.
            MultiLandingWideObjectV3 r_anim = MultiLandingWideObjectV3.createObject(
                    manager, m_unit, target, m_data, () => selectTarget(target), info, m_addParam, m_forcedHit
            );
            anime_list.Add(r_anim);
            m_unit.addFireAnim(m_data.m_fireAnim, type, null, this, true, true, false);
        }
        WeaponInterface.linkObjects(anime_list);
        WeaponInterface.addObjects(manager, anime_list);
        m_current = (m_current + 1) % m_mlManager.NumPhase;
        // Always returns 3, even when pos_list is empty.
        return 3;
    }

    /// <summary>
    /// The target is listed first, followed by living units from getArrys for its army whose centre
    /// lies within m_expRange plus their own size of it.
    /// </summary>
    public List<BattleUnit> selectTarget(BattleUnit target) {
        List<BattleUnit> list = new List<BattleUnit>();
        List<BattleUnit> t_list = target.m_manager.getArrys(target.getArmy());

        list.Add(target);
        for (int xcv = 0; xcv < t_list.Count; xcv++) {
            BattleUnit unit = t_list[xcv];
            if (unit == target || !unit.isAlive()) {
                continue;
            }
            float x = unit.m_pos.x - target.m_pos.x;
            float y = unit.m_pos.y - target.m_pos.y;
            float r = this.m_expRange + ((BattleUnitV3)unit).getSize();
            // Squared distances avoid a square root: range 120 and size 30 give r 150, and a unit
            // offset by (90, 120) gives 8100 + 14400 = 22500 = 150², which counts because the test
            // is <=.
            if (x * x + y * y <= r * r) {
                list.Add(unit);
            }
        }

        return list;
    }
}

/// <summary>
/// 落下型攻撃
/// </summary>
public class MultiLandingWideObjectV3 : AttackObjectBase {
    /// <summary>
    /// 当たり判定
    /// </summary>
    private DamageObjectV3 m_damage;

    /// <summary>
    /// ターゲット
    /// </summary>
    private BattleUnit m_target;

    /// <summary>
    /// アニメーション
    /// </summary>
    private SpriteAnimeObject m_anim = new SpriteAnimeObject();

    /// <summary>
    /// 必中・同時着弾
    /// </summary>
    private bool m_forcedHit;

    /// <summary>
    /// 同時着弾対象
    /// </summary>
    private List<MultiLandingWideObjectV3> m_sibling = new List<MultiLandingWideObjectV3>();

    /// <summary>
    /// 設定
    /// </summary>
    public static MultiLandingWideObjectV3 createObject(
        ObjectManager manager, BattleUnit owner, BattleUnit target, BattleAnimetionData data,
        Func<List<BattleUnit>> targetSelector, SpriteAnimetion.OSpriteInfo info, WeaponInterface.AddParam p,
        bool forcedHit
    ) {
        // オブジェクトのインスタンスを生成して
        MultiLandingWideObjectV3 self = new MultiLandingWideObjectV3();

        // 親オブジェクトに設定します
        self.m_manager = manager;

        // 情報を設定します
        self.m_unit = owner;
        self.m_target = target;
        self.m_data = data;
        self.m_pos.set(info.m_posX + owner.draw_obj.m_pos.x, info.m_posY + owner.draw_obj.m_pos.y, 0f);

        // アニメーションを設定します
        SpriteAnimeObject anim = self.m_anim;
        anim.copy(data.m_bulletAnim);
        IRes.Math.Vector3 pos = self.m_pos;
        anim.m_pos.Set(pos.x, pos.y, pos.z);
        anim.ChangeSeq(0);
        anim.Update();

        self.m_first = (info.m_flip & 2) == 2;
        // m_damage serves only the primary target on arrival; the splash callback builds a fresh
        // DamageObjectV3 for every listed unit.
        self.m_damage = new DamageObjectV3(owner, target, data.m_damagePar, p, true, false, false);
        // 範囲着弾判定コールバック
        self.m_damage.temp_hitcallBack = delegate(String w) {
            if (!w.Contains("damage") && !w.Contains("attack")) return;
            // Splash is skipped once the primary target is dead or at 0 HP.
            if (target.m_state == BattleUnit.STATE.DEAD || target.m_nowHP <= 0) return;

            List<BattleUnit> list = targetSelector.Invoke();
            for (int index = 0; index < list.Count; index++) {
                BattleUnit hit = list[index];
                DamageObjectV3 dmgObj = new DamageObjectV3(owner, hit, data.m_damagePar, p, true, false, false);
                // The primary target is always hit; other units need BattleMathV3.isHit to pass.
                if (hit == target || BattleMathV3.isHit(owner, hit, (short)p.lenType, p.element, dmgObj, 1.0f)) {
                    dmgObj.attackHitAction(hit, 0);
                } else {
                    dmgObj.attackMissAction(hit);
                }
            }
        };

        // 同時着弾判定を不要にするかどうか
        self.m_forcedHit = forcedHit;

        // 生成したものを返します
        return self;
    }

    /// <summary>
    /// 更新処理
    /// </summary>
    override
    public void update() {
        if (m_end) {
            return;
        }
        if (m_target.m_state == BattleUnit.STATE.NULLDATA || m_target.m_state == BattleUnit.STATE.DEAD) {
            m_end = true;
            return;
        }
        float x = m_target.m_pos.x - m_pos.x;
        float y = m_target.m_pos.y - m_pos.y;
        // Squared distance is compared with (0.9 × size)²: size 50 gives r 45, so the shot arrives
        // once it is closer than 45, and m_forcedHit then skips the hit roll.
        float pow = x * x + y * y;
        float r = ((BattleUnitV3)m_target).getSize() * 0.9f;

        // 終了判定
        if (pow < r * r) {
            // 当たり判定
            if (this.m_forcedHit || isHit(m_target, m_damage)) {
                m_manager.add(EffectObjectV3.createObject(m_data, new IRes.Math.Vector2(m_pos.x, m_pos.y),
                                                          m_target, m_damage));
            } else {
                m_damage.attackMissAction(m_target);
            }
            // 対象を終了
            m_sibling.ForEach(delegate(MultiLandingWideObjectV3 v) {
                // Every sibling is ended so that only the first arrival resolves the volley.
                v.m_end = true;
            });
            // 終了
            m_end = true;
            return;
        }

        // len is non-zero here whenever the target size is positive, since pow is at least r² at
        // this point; the shot then steps speed units along the unit vector toward the target.
        float len = Mathf.Sqrt(pow);

        // 移動処理
        m_pos.x += x / len * m_data.param.speed;
        m_pos.y += y / len * m_data.param.speed;
        m_anim.m_pos.Set(m_pos.x, m_pos.y, 0);
        // Facing is atan2 plus a quarter turn: a target straight to the right gives 0 + π/2.
        m_anim.m_dir.z = Mathf.Atan2(y, x) + Mathf.PI / 2f;
        m_anim.Update();
    }

    /// <summary>
    /// 描画処理
    /// </summary>
    override
    public void draw() {
        m_anim.Draw();
    }

    /// <summary>
    /// 当たり判定
    /// </summary>
    public bool isHit(BattleUnit target, DamageObject obj, float par = 1.0f) {
        WeaponInterface.AddParam param = obj.m_addParam;
        return BattleMathV3.isHit(m_unit, target, (short)param.lenType, param.element, obj, par);
    }

    /// <summary>
    /// 同時着弾対象の登録（リストへの登録）
    /// </summary>
    override
    public void setLink(BattleObject obj) {
        // Any object passed in must be a MultiLandingWideObjectV3, or the cast throws.
        m_sibling.Add((MultiLandingWideObjectV3)obj);
    }
}
