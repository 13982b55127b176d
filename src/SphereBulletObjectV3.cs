/*
 * A large round bullet that flies straight and damages every enemy it overlaps, once each, until
 * it leaves the map. createObject sets its start at the muzzle, a direction from the unit toward
 * the target, and a radius r. update moves it, collects the units near its position and applies
 * hit or miss directly through a fresh DamageObjectV3 for each unit.
 */
using System;
using System.Collections.Generic;

using IRes.Math;


class SphereBulletObjectV3 : AttackObjectBase
{
    private SpriteAnimeObject m_object   = new SpriteAnimeObject();   // アニメーションオブジェクト格納用
    private DamageObject      m_damageObj = null;                    // ダメージ用オブジェクト
    private BattleUnit        m_target   = null;                    // 攻撃ターゲット

    /// <summary>
    /// Unit direction, fixed at creation and taken from the unit to the target, not from the
    /// muzzle.
    /// </summary>
    private Vector2 m_vec;
    /// <summary>
    /// Bullet radius, added to each unit's size for contact and to the off-map margin.
    /// </summary>
    private float m_r = 0;

    /// <summary>
    /// Units already resolved, whether hit or missed, so each unit is processed once per bullet.
    /// </summary>
    private List<BattleUnit> m_hits = new List<BattleUnit>();
    public static SphereBulletObjectV3 createObject(ObjectManager manager, BattleUnit unit, BattleUnit target, BattleAnimetionData data, SpriteAnimetion.OSpriteInfo info, WeaponInterface.AddParam p, float r = 60, bool turnForward = false)
    {
        SphereBulletObjectV3 obj = new SphereBulletObjectV3();

        obj.m_manager = manager;

        obj.m_unit   = unit;
        obj.m_target = target;
        obj.m_pos.copy(info.m_posX + unit.draw_obj.m_pos.x, info.m_posY + unit.draw_obj.m_pos.y, 0.0f);
        obj.m_first  = false; //普通に描画。

        obj.m_data = data;

        //ダメージ処理用のAction作成
        obj.m_damageObj = new DamageObjectV3(obj.m_unit, target, data.m_damagePar, p, true, false, false);
        obj.m_vec = Vector2.normal(target.m_pos - unit.m_pos);
        obj.m_r = r;



        SpriteAnimeObject sao = obj.m_object;
        sao.copy(data.m_bulletAnim);
        sao.ChangeSeq(0);
        sao.m_scale.Set(1.0f, 1.0f, 1.0f);

        // Turns the sprite to face the flight direction: atan2 gives the angle from +x, plus a
        // quarter turn.
        if (turnForward)
            sao.m_dir.z = (float)(Math.Atan2(obj.m_vec.y, obj.m_vec.x) + Math.PI / 2.0);


        obj.m_object.Update();
        return obj;
    }

    public override void draw()
    {
        m_object.Draw();
    }

    public override void update()
    {
        if (m_end)
        {
            return;
        }

        // Ends only after passing 80 + r beyond a map edge, so the whole sphere can leave the
        // screen. With r 60, the allowed x range is -140 to width + 140.
        if (m_pos.x > UnitManagerV3._MAP_WIDTH_SIZE + 80 +m_r||
            m_pos.x < -80 - m_r ||
            m_pos.y > UnitManagerV3._MAP_HEIGHT_SIZE + 80 + m_r ||
            m_pos.y < -80 - m_r )
        {
            m_end = true;
            return;
        }

        // 移動
        m_pos.x += m_vec.x * m_data.param.speed;
        // Moves speed per update along the fixed direction.
        m_pos.y += m_vec.y * m_data.param.speed;
        m_object.m_pos = IRes.Math.Common.IResToUnityVal(m_pos);

        m_object.Update();
        // ダメージ処理

        List<BattleUnit> temp = BattleScene.UnitMassManager.getTargetList(m_pos.x, m_pos.y, m_r) ?? new List<BattleUnit>();
        // The original target is appended so it is tested even if the radius lookup misses it;
        // m_hits prevents a second pass on it.
        temp.Add(m_target);
        for (int i = 0; i < temp.Count; ++i)
        {
            BattleUnitV3 temp_i = (BattleUnitV3)temp[i];
            // 敵じゃなかったらダメージ与えない
            if (temp_i.getArmy() == m_unit.getArmy())
            {
                continue;
            }
            // 死んでいたらダメージ与えない
            if (temp_i.m_nowHP <= 0 ||
                temp_i.m_state == BattleUnit.STATE.DIE)
            {
                continue;
            }

            if (m_hits.Contains(temp_i)) continue;
            


            //円形
            if (m_r + temp_i.getSize() > Vector2.lenght(new IRes.Math.Vector2(m_pos.x - temp_i.m_pos.x, m_pos.y - temp_i.m_pos.y)))
            {
                DamageObjectV3 o = new DamageObjectV3(m_unit, temp_i, m_data.m_damagePar, m_damageObj.m_addParam, true, false, false);

                // A hit applies damage at once with attackHitAction instead of spawning an effect
                // object, and the bullet keeps flying.
                if (this.isHit(temp_i, o, 1.0f)) o.attackHitAction(temp_i, 0);
                else o.attackMissAction(temp_i, false);

                m_hits.Add(temp_i);
            }
        }
    }
    public bool isHit(BattleUnit target, DamageObject obj, float par = 1.0f)
    {
        WeaponInterface.AddParam p = obj.m_addParam;

        return BattleMathV3.isHit(m_unit, target, (short)(p.lenType), p.element, obj, par);
    }
}
