/*
 * Plays one close-range area attack animation on a unit and rolls hit or miss for every living
 * enemy in front of it and within range. createObject copies the bullet animation and builds the
 * base damage object. update keeps the animation on the unit's position, rotates it by the unit's
 * facing, and ends when the animation ends. Damage comes from hitCheck, which runs when the
 * animation raises its "attack" user-data event through callback. If that event never fired,
 * hitCheck runs once at the animation's end instead.
 */
using System.Collections.Generic;
using IRes;
using IRes.Math;

class AreaCloseWeaponObject : AttackObjectBase
{
    //弾道アニメーション
    public SpriteAnimeObject m_animetion;
    //ダメージオブジェクト
    DamageObject m_damageObj;
    //ターゲット
    BattleUnit m_target;
    /// <summary>
    /// Set by hitCheck, and read only at the animation's end to decide whether a late hit pass is
    /// still needed.
    /// </summary>
    bool attack;
    /// <summary>
    /// Stays false until the first update, so draw shows nothing before the callback has been
    /// hooked.
    /// </summary>
    bool anim_flag;
    WeaponInterface.AddParam m_add;
    public static AreaCloseWeaponObject createObject(BattleUnit unit, BattleAnimetionData data, BattleUnit target,WeaponInterface.AddParam p)
    {
        AreaCloseWeaponObject obj = new AreaCloseWeaponObject();
        obj.m_animetion = new SpriteAnimeObject();
        obj.m_animetion.copy(data.m_bulletAnim);
        obj.m_animetion.ChangeSeq(0);
        obj.m_animetion.m_scale.Set(1, 1, 1);
        obj.m_unit = unit;
        obj.m_target = target;
        obj.m_data = data;
        obj.m_damageObj = new DamageObject(unit, target, data.m_damagePar,p, true, false, false);
        obj.m_add=p;
        return obj;

    }

    public override void draw()
    {
        if (anim_flag)
            m_animetion.Draw();
    }

    public override void update()
    {
        if (!m_end)
        {
            if (!anim_flag)
            {
                // The first call only hooks the callback and returns, so the animation starts
                // advancing one update later.
                anim_flag = true;
                m_animetion.setUserDataCallback(callback);
                return;
            }
            m_animetion.m_pos.x = m_unit.draw_obj.m_pos.x;
            m_animetion.m_pos.y = m_unit.draw_obj.m_pos.y;
            // One less z than the unit's drawn position, giving the effect its own depth apart
            // from the unit sprite.
            m_animetion.m_pos.z = m_unit.draw_obj.m_pos.z - 1;
            // Facings 0, 1, 2 and 3 map to 180°, 90°, 270° and 0°; any other value keeps the
            // previous rotation. These match the forward vectors in hitCheck (0 → +y, 1 → +x, 2 →
            // -x, 3 → -y).
            switch (m_unit.m_way)
            {
                case 0:
                    m_animetion.m_dir.z = Common.GET_RADIAN(180);
                    break;
                case 1:
                    m_animetion.m_dir.z = Common.GET_RADIAN(90);
                    break;
                case 2:
                    m_animetion.m_dir.z = Common.GET_RADIAN(270);
                    break;
                case 3:
                    m_animetion.m_dir.z = 0;
                    break;
            }
            m_animetion.Update();
            //アニメー瞬間で攻撃終了
            if (m_animetion.isEnd())
            {
                if (!attack)
                {
                    hitCheck();
                }
                m_end = true;//攻撃終了
            }
        }
        // This also runs in the same update that sets m_end, and on every later call. It releases
        // the unit's move and facing locks, clears its draw offset and unhooks the callback.
        if (m_end)
        {
            m_unit.noMoveReset();
            m_unit.noWayReset();
            m_unit.m_drawOffset.copy(0, 0);
            m_animetion.setUserDataCallback(null);
            return;
        }
    }
    
    public void hitCheck()
    {
        // Copies the manager's target list so the removals below leave the manager's own list
        // unchanged.
        List<BattleUnit> list = new List<BattleUnit>(m_unit.m_manager.getTargets(m_unit.m_army));
        Vector3 vec = new Vector3(0, 0, 0);
        bool flag = false;//ターゲットのフラグを作ろう
        switch (m_unit.m_way)
        {
            case 0:
                vec.y = 1;
                break;
            case 3:
                vec.y = -1;
                break;
            case 1:
                vec.x = 1;
                break;
            case 2:
                vec.x = -1;
                break;
        }
        //ここから攻撃時に取り除くものを探したりする
        for (int i = 0; i < list.Count; i++)
        {
            //気絶などしているキャラ
            if (list[i].m_nowHP == 0)
            {
                // Units at 0 HP are dropped, and the index steps back after each RemoveAt so the
                // next unit is not skipped.
                list.RemoveAt(i);
                i--;
                continue;
            }
            //ヒットに使ったキャラは残しておく、存在してない時は一緒に登録しよう
            if (list[i] == m_target)
            {
                // The chosen target skips the direction and range tests. If it is missing from the
                // list, it is appended below while it still has HP, so it gets a hit roll.
                flag = true;
                continue;
            }

            //調査キャラとの距離を出します
            Vector3 dir = new Vector3(list[i].m_pos.x - m_unit.m_pos.x, list[i].m_pos.y - m_unit.m_pos.y, 0);
            //内積を出して、前方の範囲か見る
            if (Vector3.dotProduct(vec, Vector3.normal(dir)) < 0)
            {
                // A negative dot product means the unit is behind the facing; units exactly
                // side-on (dot 0) stay. Facing 1 (+x) with a unit at offset (-3, 4) gives a normal
                // of (-0.6, 0.8) and a dot of -0.6, so that unit is removed.
                list.RemoveAt(i);
                i--;
                continue;
            }

            //範囲判定
            if (BattleMath.getUnitToUnitRange(m_unit, list[i]) > m_data.param.range)
            {
                // Units farther away than m_data.param.range are dropped.
                list.RemoveAt(i);
                i--;
                continue;
            }
        }

        //ターゲット登録
        if (flag == false && m_target.m_nowHP != 0)
        {
            // A living target that was not in the queried list is appended, so it is still rolled
            // against.
            list.Add(m_target);
        }

        list.ForEach(targ=>
        {
            // Each victim gets its own DamageObject with a fixed rate of 1, not the
            // data.m_damagePar used by m_damageObj.
            DamageObject obj=new DamageObject(m_unit, targ,1, m_add,true,false,false);
            //当たり判定
            if (isHit(targ, obj))
            {
                //命中
                obj.attackHitAction(targ, 0, false);
            }
            else
            {
                //回避
                obj.attackMissAction(targ, false);
            }
        });

        // Set after every pass, including passes started by callback, which stops the
        // end-of-animation pass.
        attack = true;
    }

    public void callback(string str)
    {
        // Only the "attack" event deals damage; any other user-data string is ignored.
        if (str == "attack")
        {
            hitCheck();
        }
    }
}
