/*
 * Moves the unit to a fixed point on screen and fires, per attack position, a GN launcher beam
 * from there back toward where the unit stood. Each position also gets one fire animation from the
 * first sub-bullet animation. The unit's own sprite is hidden while it shows.
 */
using System.Collections.Generic;
using IRes.Math;
using IRes;
using UnityEngine;

/// <summary>
/// GNランチャーをマウント&射撃するウエポンクラス
/// </summary>
public class GNLauncherWeapon : WeaponInterface {
    private const short INTERVAL = 6;

    private IRes.Math.Vector2 start_pos;

    private GNLauncherWeapon() {

    }

    /// <summary>
    /// GNランチャーをマウント&射撃するウエポンクラス作成処理
    /// </summary>
    /// <param name="data">アニメーション情報</param>
    /// <param name="unit">ユニット</param>
    /// <param name="param">ダメージ計算情報</param>
    /// <returns>GNランチャーをマウント&射撃するウエポンクラス</returns>
    public static GNLauncherWeapon createObject(BattleAnimetionData data, BattleUnit unit, WeaponInterface.AddParam param) {
        GNLauncherWeapon ret = new GNLauncherWeapon();
        ret.init(unit, data, param);

        return ret;
    }

    /// <summary>
    /// 攻撃風オブジェクトを追加する
    /// </summary>
    public override int attackAdd(ObjectManager manager, BattleUnit temp) {
        // The old position is saved before the move because the beam uses it as its other end; the
        // move happens even with no attack positions.
        start_pos = m_unit.m_pos;
        // Fixed point: x 360, and y 280 past the camera's vertical offset.
        IRes.Math.Vector2 target = new IRes.Math.Vector2(360, IResSceneManager.getCameraOffset().y + 280);
        m_unit.m_pos = target;
        m_unit.m_move.copy(target);
        List<byte> attackPoss = m_data.getAttackPos();
        if (attackPoss.Count == 0) {
            return 0;
        }
        List<FunnelWeapon.Funnel> link = new List<FunnelWeapon.Funnel>();

        List<short> added = new List<short>(attackPoss.Count);

        attackPoss.ForEach(v => {
            List<BattleUnit> targets = getTargetListWideWeapon(m_unit, temp);
            List<short> plus = ZenleVo.PsUtility.MakeList<short>(targets.Count);
            SpriteAnimetion.OSpriteInfo pos = m_unit.getbulletPos((short)(v - 1));

            int actual = 0;
            int current = 0;
            BattleObject o = GNLauncherBeam.createObject(this, manager,
                    new UnityEngine.Vector2(m_unit.m_pos.x, m_unit.m_pos.y), start_pos);

            manager.add(o);
            plus[current] += INTERVAL;

            // 攻撃エフェクト表示対象を覚えて、二重表示しない
            if (added.Contains((short)v)) {
                return;
            }
            added.Add((short)v);

            // Hides the unit's own drawing; the fire animation stands in for it at the unit's
            // position, held on its first frame.
            m_unit.skipDrawUnit = true;
            BattleUnit.SpriteAnimeFirePack fire = m_unit.addFireAnim(m_data.m_subBulletAnim[0], (short)(v - 1),
                    str => {}, this, true, true, false, null, true, 0f);
            fire.anim.ChangeSeq(0); // ちょっと違和感あるので1コマ目固定
            fire.anim.m_pos = new UnityEngine.Vector3(m_unit.m_pos.x, m_unit.m_pos.y);
        });

        return WEAPON_RESULT_LINK | WEAPON_RESULT_ADD;
    }

    /// <summary>
    /// Collects every living unit in the manager's target list for the unit's army.
    /// </summary>
    protected List<BattleUnit> getTargetListWideWeapon(BattleUnit unit, BattleUnit target) {
        List<BattleUnit> targets = new List<BattleUnit>();

        unit.m_manager.getTargets(unit.getArmy()).ForEach(t => {
            if (t.isAlive()) {
                targets.Add(t);
            }
        });
        return targets;
    }
}
