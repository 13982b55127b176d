/*
 * Moves a unit like a charging projectile toward its target, rolls hit once on each enemy it
 * passes, then carries it back to its start. While the object is active, the unit is hidden and
 * locked in place and facing, and m_anim is drawn at m_pos instead. update steers m_pos toward the
 * target and switches to the return leg when the target is reached or enters state 4 or 6. Once
 * back within 1 unit of the start, update calls dispose, which restores the unit and reports to
 * the owning AssaultWeapon through finish. isEnd reports m_allEnd, so the object stays alive
 * during the return leg.
 */
using System;
using System.Collections.Generic;
using IRes;
using IRes.Math;

public class AssaultWeaponObject : AttackObjectBase, IDisposableObject
{
    //弾道に表示されているアニメーション
    public SpriteAnimeObject m_anim = new SpriteAnimeObject();
    //終了フラグ
    bool m_allEnd;
    //当たり判定の範囲倍率
    float m_r;
    //前のポジション
    IRes.Math.Vector3 m_befoer = new IRes.Math.Vector3();
    //ヒットしたユニット名
    System.Collections.Generic.HashSet<BattleUnit> m_hits = new System.Collections.Generic.HashSet<BattleUnit>();
    //元の武器
    AssaultWeapon m_weapon;
    //ダメージアブジェクト
    DamageObject m_damageObj;
    //ターゲット
    BattleUnit m_target;

    public static AssaultWeaponObject createObject(ObjectManager manager, BattleUnit unit, BattleAnimetionData data, BattleUnit target, SpriteAnimetion.OSpriteInfo info,WeaponInterface.AddParam p,AssaultWeapon wep)
    {
        AssaultWeaponObject obj = new AssaultWeaponObject();
        obj.m_manager = manager;
        obj.m_anim.copy(data.m_bulletAnim);
        obj.m_anim.ChangeSeq(0);
        obj.m_anim.m_scale.Set(1, 1, 1);
        obj.m_anim.m_pos.Set(unit.m_pos.x, unit.m_pos.y, 0);
        obj.m_anim.Update();

        obj.m_unit = unit;
        obj.m_target = target;
        obj.m_pos.copy(unit.m_pos.x, unit.m_pos.y, 0);
        // The knock-back parameter is reused as the hit radius m_r.
        obj.m_r = data.param.nock_back;
        // m_first is true when bit value 2 of the sprite's flip flags is set.
        obj.m_first = (info.m_flip & 2) == 2;
        obj.m_data = data;

        // m_befoer keeps the start position, which update later uses as the destination of the
        // return leg.
        obj.m_befoer.copy(obj.m_unit.m_pos.x, obj.m_unit.m_pos.y, 0);

        obj.m_damageObj = new DamageObject(unit, target, data.m_damagePar, p, true, false, false);
        obj.m_weapon = wep;
        return obj;
    }

    public override void update()
    {
        // A unit at 0 HP or less ends the object at once, without calling dispose.
        if (m_unit.m_nowHP <= 0)
        {
            m_allEnd = true;
            return;
        }

        if (m_allEnd)
        {
            //通常モデルに戻す
            m_unit.skipDrawUnit = false;
            return;
        }
        //キャラを見えなく設定
        m_unit.skipDrawUnit = true;
        m_unit.noMoveSet();
        m_unit.noWaySet();


        //攻撃対象がUを状態で終了する
        if (m_target.m_state == 6 || m_target.m_state == 4)
            m_end = true;//攻撃終了
        Vector2 target = new Vector2(m_target.m_pos);
        float len = 0;
        //最後の判で終了時
        if (m_end)
        {
            // On the return leg the destination becomes the start point.
            target.copy(m_befoer.x, m_befoer.y);
            len = IRes.Math.Vector2.lenght(new Vector2(m_pos.x, m_pos.y) - target);
            if (len <= 1)
            {
                dispose();
                return;
            }
        }
        else
        {
            len = IRes.Math.Vector2.lenght(new Vector2(m_pos.x, m_pos.y) - target);
        }
        IRes.Math.Vector3 vec = IRes.Math.Vector3.normal(new Vector3(target.x, target.y, 0) - m_pos);
        // Each step is the smaller of the remaining distance and the speed, so it never
        // overshoots. With speed 10, a point 25 units away is approached by 10, and one 4 units
        // away is reached exactly.
        m_pos.x += vec.x * Common.MIN(len, m_data.param.speed);
        m_pos.y += vec.y * Common.MIN(len, m_data.param.speed);
        m_anim.m_pos = Common.IResToUnityVal(m_pos);
         //角度の設定
        float x = m_pos.x - target.x;
        float y = m_pos.y - target.y;
        // Uses the same -atan2(dx, dy) angle as getTargetDir in AttackObjectBase, taken from the
        // new position to the destination.
        m_anim.m_dir.z = (float) -System.Math.Atan2(x, y); ;
        m_anim.Update();

        //当たり判定
        List<BattleUnit> list = BattleScene.UnitMassManager.getTargetList(m_pos.x, m_pos.y, m_r);
        if (list == null)
        {
            // A null query result is replaced by an empty list so the target can still be
            // appended.
            list = new List<BattleUnit>();
        }
        //念のためターゲットを追加
        list.Add(m_target);
        // hash stops a unit listed twice in this frame from being handled twice; m_hits stops it
        // from being hit again in later frames.
        HashSet<BattleUnit> hash = new HashSet<BattleUnit>();
        foreach(BattleUnit unit in list)
        {
            //重複したキャラ登録をしない
            if(hash.Contains(unit))
                continue;

            //違うチーム、HP死んでない、状態変異無、すでに登録してない、範囲
            if (unit.getArmy() != m_unit.getArmy() && unit.m_nowHP > 0 && unit.m_state != 6
                && !m_hits.Contains(unit)
                && ZenleVo.PsIRes.IsShorter(new Vector2(m_pos.x - unit.m_pos.x, m_pos.y - unit.m_pos.y), m_r + unit.getSize()))
            {
                //攻撃範囲はどこかに置いておきたい
                WeaponInterface.AddParam p=m_damageObj.m_addParam;
                // The add-param of m_damageObj is shared, but each victim gets a fresh
                // DamageObject using the weapon's damage rate.
                DamageObject obj=new DamageObject(m_unit, unit, m_data.m_damagePar,p,true,false,false);
                //当たり判定
                if (isHit(unit, obj, 1))
                {
                    //命中
                    obj.attackHitAction(unit, 0, false);
                }
                else
                {
                    //回避
                    obj.attackMissAction(unit, false);
                }
                //ターゲットに着いたら終わり
                if (unit == m_target)
                {
                    // Reaching the target starts the return leg. Hit checks keep running on the
                    // way back, so enemies not yet hit can still be hit then.
                    m_end = true;//攻撃終了
                }
                //ヒットしたキャラを登録する
                m_hits.Add(unit);
                hash.Add(unit);
            }
        }
        

    }

    public override bool isEnd()
    {
        // Returns m_allEnd rather than m_end, so reaching the target alone does not end the
        // object.
        return m_allEnd;
    }

    public override void draw()
    {
        m_anim.Draw();
    }

    public void dispose()
    {
        m_unit.noMoveReset();
        m_unit.noWayReset();
        m_allEnd = true;

        //通常モデルに戻す
        m_unit.skipDrawUnit = false;

        // Called last, after the unit's locks and visibility have been restored.
        m_weapon.finish(this);
    }
}
