/*
 * Fires a single beam sprite for MultiLargeBeamWeaponV3 and applies its damage. createObject works
 * out the firing angle toward the target and sets up the rotated animation. Unless the object is a
 * dummy, it also hooks the animation's user-data callback. Each update keeps the sprite pinned to
 * the unit's muzzle point, and when the animation ends the object marks itself ended and reports
 * to the weapon through finish. The "attack" callback collects every unit inside the beam strips
 * for all attack positions and spawns a hit effect or a miss action for each one.
 */
using IRes;
using UnityEngine;
using System.Collections.Generic;
// ObjectManagerに入れるもの (ObjectManager.add takes a BattleObject)
using ObjectBase = BattleObject;

/// <summary>
/// 弾丸先行型の閃光弾丸クラスです。
/// </summary>
public class LargeBeamObjectV3 : AttackObjectBase
{
    private LargeBeamObjectV3()
    {
        // do nothing
    }

    private MultiLargeBeamWeaponV3 m_weapon;
    private BattleUnit m_target;

    private Vector3 m_shotPos;
    private byte[] m_posIndices;
    private SpriteAnimeObject m_anim = new SpriteAnimeObject();
    private float m_dir;
    private bool m_useUnitAnim;

    /// <summary>
    /// オブジェクトを作成します。
    /// </summary>
    /// <param name="weapon">発射元の武器</param>
    /// <param name="target">ターゲット</param>
    /// <param name="manager">オブジェクトマネージャー</param>
    /// <param name="info">発射位置情報</param>
    /// <param name="pos">発射位置インデックス</param>
    /// <param name="isDummy">ダミー判定を使用しているか</param>
    /// <param name="useUnitAnim">ユニット側で発射アニメを再生するか</param>
    /// <param name="unit">攻撃者</param>
    /// <returns>作成したインスタンス</returns>
    public static LargeBeamObjectV3 createObject(MultiLargeBeamWeaponV3 weapon, BattleUnit target, ObjectManager manager, SpriteAnimetion.OSpriteInfo info, byte[] pos, bool isDummy, bool useUnitAnim = false, BattleUnit unit = null)
    {
        LargeBeamObjectV3 obj = new LargeBeamObjectV3();

        obj.m_data = weapon.m_data;
        obj.m_unit = weapon.m_unit;

        obj.m_manager = manager;
        obj.m_weapon = weapon;
        obj.m_target = target;
        obj.m_shotPos = new Vector3(info.m_posX, info.m_posY);
        obj.m_posIndices = pos;

        Vector3 uPos = weapon.m_unit.draw_obj.m_pos;
        IRes.Math.Vector2 tPos = target.m_pos;

        // With one attack position the angle is measured from the muzzle point, and with several
        // it is measured from the unit's drawn origin. For example, with the unit at (0,0), offset
        // (10,0) and target (10,10), one position gives atan2(10,0)=π/2 and several give
        // atan2(10,10)=π/4.
        if (pos.Length == 1)
        {
            float rx = tPos.x - (uPos.x + info.m_posX);
            float ry = tPos.y - (uPos.y + info.m_posY);
            obj.m_dir = Mathf.Atan2(ry, rx);
        }
        else
        {
            var x = tPos.x - uPos.x;
            var y = tPos.y - uPos.y;
            obj.m_dir = Mathf.Atan2(y, x);
        }


        obj.m_anim.copy(weapon.m_data.m_bulletAnim);
        obj.m_anim.m_pos = weapon.m_unit.draw_obj.m_pos + obj.m_shotPos;
        obj.m_anim.m_dir.z = obj.m_dir + Mathf.PI / 2f;
        obj.m_anim.ChangeSeq(0);
        obj.m_anim.Update();
        // The weapon passes isDummy as true for every bullet after the first. Because the callback
        // covers all attack positions, damage is resolved once per volley.
        if (!isDummy)
        {
            obj.m_anim.setUserDataCallback(obj.callback);
        }

        obj.m_useUnitAnim = useUnitAnim;
        // When the unit plays the animation, this object's anim is attached once per attack
        // position. The angle is taken against the (0,-1) reference and signed by
        // getLineToPointLeftRight, using the same origin choice as the firing angle above.
        if (obj.m_useUnitAnim)
        {
            for (int i = 0; i < obj.m_data.attackNum(); i++)
            {
                float myRad = 0.0f;

                if (obj.m_data.attackNum() >= 2)
                {
                    myRad = unit.getAngleOfFire(new IRes.Math.Vector3(0.0f, -1.0f, 0.0f), unit.m_pos, target.m_pos) * unit.getLineToPointLeftRight(new IRes.Math.Vector3(0.0f, -1.0f, 0.0f), unit.m_pos, target.m_pos);
                }
                else
                {
                    myRad = unit.getAngleOfFire(new IRes.Math.Vector3(0.0f, -1.0f, 0.0f), new IRes.Math.Vector2(unit.draw_obj.m_pos.x + info.m_posX, unit.draw_obj.m_pos.y + info.m_posY), target.m_pos) * unit.getLineToPointLeftRight(new IRes.Math.Vector3(0.0f, -1.0f, 0.0f), new IRes.Math.Vector2(unit.draw_obj.m_pos.x + info.m_posX, unit.draw_obj.m_pos.y + info.m_posY), target.m_pos);
                }
                // getAttackPos is 1-based, so 1 is subtracted. The unit-side callback does nothing
                // because hits come from this object's own callback.
                unit.addFireAnim(obj.m_anim, (short)(obj.m_data.getAttackPos()[i] - 1), (string str) =>
                {
                }, obj.m_weapon, true, true, false, obj.m_weapon, false, (float)myRad);
            }
        }

        return obj;
    }


    public override void update()
    {
        // After finish has been reported, updates do nothing, so finish is called at most once per
        // object.
        if (m_end) return;

        m_anim.m_pos = m_weapon.m_unit.draw_obj.m_pos + m_shotPos;
        m_anim.Update();

        if (m_anim.isEnd())
        {
            m_end = true;
            m_weapon.finish(this);
        }
    }

    public override void draw()
    {
        // When the animation was handed to the unit through addFireAnim it is not drawn here as
        // well.
        if (!m_useUnitAnim) m_anim.Draw();
    }

    private void callback(string word)
    {
        if (word.Contains("attack"))
        {
            // A HashSet is used so that a unit caught by several attack positions takes damage
            // only once.
            HashSet<BattleUnit> units = new HashSet<BattleUnit>();
            System.Array.ForEach(m_posIndices, (byte pos) =>
            {
                units.UnionWith(m_weapon.selectTargets(m_target, pos - 1, m_dir));
            });

            foreach (BattleUnit tgt in units)
            {
                WeaponInterface.AddParam p = m_weapon.m_addParam;
                DamageObjectV3 damage = new DamageObjectV3(m_unit, tgt, m_data.m_damagePar, p, true, false, false);
                // Damage lands only when m_data is set, the target still has HP and the isHit roll
                // passes. Every other case runs the miss action.
                if (m_data != null && tgt.m_nowHP > 0 && BattleMathV3.isHit(m_unit, tgt, (short)p.lenType, p.element, damage, 1.0f))
                {
                    m_manager.add((ObjectBase)EffectObjectV3.createObject(m_data, tgt.m_pos, tgt, damage));
                }
                else
                {
                    damage.attackMissAction(tgt);
                }
            }
        }
    }
}
