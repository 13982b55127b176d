/*
 * Shows one beam sprite fired from a funnel's position toward a target and, when created as the
 * last shot, applies damage through its animation callback. createObject aims the sprite once,
 * from the shot position toward the target, and starts its animation. update then advances the
 * animation each frame until it finishes and stops after that. Damage is not tied to the aimed
 * target: callback2 creates a damage object and an effect for every living unit returned by
 * m_unit.m_manager.getTargets for the unit's army.
 */
using ZenleVo;
using System;
using System.Collections.Generic;

public class FinFunnelLargeBeamObject : AttackObjectBase
{
    private WeaponInterface m_weapon;
    private BattleUnit m_target;
    private UnityEngine.Vector3 m_shotPos;
    private float m_dir;
    private bool m_isVer3;

    private int m_beamNum;
    
    private SpriteAnimeObject m_anim = new SpriteAnimeObject();

    private FinFunnelLargeBeamObject()
    {

    }

    public static FinFunnelLargeBeamObject createObject(WeaponInterface weapon, BattleUnit target,
        ObjectManager manager, UnityEngine.Vector2 pos, bool lastShot = false, bool isVer3 = false)
    {
        FinFunnelLargeBeamObject obj = new FinFunnelLargeBeamObject();

        obj.m_data = weapon.m_data;
        obj.m_unit = weapon.m_unit;
        obj.m_manager = manager;
        obj.m_weapon = weapon;
        obj.m_target = target;

        obj.m_shotPos = pos;
        // 距離と方向
        obj.m_isVer3 = isVer3;
        // Aim angle in radians from the shot position to the target. For example, a target 100
        // units to the right gives temp (100, 0) and m_dir 0.
        UnityEngine.Vector2 temp = PsIRes.ToUVec(target.m_pos) - pos;
        obj.m_dir = UnityEngine.Mathf.Atan2(temp.y, temp.x);

        if (weapon.m_data.m_subBulletAnim != null)
        {
            // When sub bullet animations exist, the second entry is used as the beam sprite.
            obj.m_anim.copy(weapon.m_data.m_subBulletAnim[1]);

        }
        else
        {
            // アニメーションの生成
            obj.m_anim.copy(weapon.m_data.m_bulletAnim);
        }
        obj.m_anim.m_pos = obj.m_shotPos;
        // The sprite is turned a quarter turn past the aim angle, so m_dir 0 gives about 1.571.
        obj.m_anim.m_dir.z = obj.m_dir + UnityEngine.Mathf.PI / 2;
        obj.m_anim.ChangeSeq(0);
        obj.m_anim.Update();

        if (lastShot)
        {
            // Only the beam flagged as the last shot registers callback2, so only that beam
            // applies damage.
            obj.m_anim.setUserDataCallback(obj.callback2);
        }

        obj.m_first = false;

        return obj;
    }

    // Update is called once per frame
    public override void update()
    {
        if (m_end)
        {
            return;
        }

        m_anim.Update();

        if (m_anim.isEnd())
        {
            m_end = true;
        }
    }

    /// <summary>
    /// アニメーションの表示
    /// </summary>
    public override void draw()
    {
        m_anim.Draw();
    }

    /// <summary>
    /// ビーム発射時のアニメーション終了のコールバック
    /// </summary>
    /// <param name="word"></param>
    private void callback2(string word)
    {
        if (word.Contains("attack"))
        {
            List<BattleUnit> addList = m_unit.m_manager.getTargets(m_unit.getArmy());
            for (int t = 0; t < addList.Count; t++)
            {
                if (!addList[t].isAlive())
                {
                    continue;
                }

                WeaponInterface.AddParam p = m_weapon.m_addParam;

                DamageObject damObj;
                // ダメージオブジェクトの生成
                if (m_isVer3)
                {
                    damObj = new DamageObjectV3(m_unit, addList[t], m_data.m_damagePar, p, true, m_data.IsSpecialAttack());
                }
                else
                {
                    damObj = new DamageObject(m_unit, addList[t], m_data.m_damagePar, p, true, m_data.IsSpecialAttack());
                }

                // エフェクトオブジェクトの生成
                if (m_data != null && addList[t].m_nowHP > 0 && !m_isVer3)
                {
                    // Non-V3 beams on targets still above zero HP use EffectObject; V3 beams and
                    // targets at zero HP use EffectObjectV3.
                    m_manager.add(EffectObject.createObject(m_data, addList[t].m_pos, addList[t], damObj));
                }
                else
                {
                    m_manager.add(EffectObjectV3.createObject(m_data, addList[t].m_pos, addList[t], damObj));
                }
            }
        }
    }
}
