/*
 * Shared base for attack objects. It holds the attacking unit, position, animation data and linked
 * objects, and provides hit tests plus angle and direction helpers. Startup takes three calls:
 * loadStarteAnime builds an optional start effect on a unit, and setup registers that effect with
 * the manager and stores a start callback. update_wait then answers true while the effect plays,
 * fires the callback once, and answers false. Subclasses override update, draw and isEnd.
 */
using System;
using System.Collections.Generic;
using IRes;
using IRes.Math;
using ZenleVo;

public class AttackObjectBase : BattleObject
{
    protected ObjectManager m_manager;
    protected BattleUnit m_unit;
    protected bool m_end;
    public Vector3 m_pos=new Vector3(0, 0, 0);
    public UnitEffectObject m_startAnime;
    protected bool m_critical;
    protected List<BattleObject> m_linkObject = new List<BattleObject>();
    protected BattleAnimetionData m_data;
    //ループ系の攻撃だとアニメー終わる前になる
    public bool m_first;
    public bool isFirst()
    {
        return m_first;
    }
    /// <summary>
    /// クリティカルチェック
    /// </summary>
    public void checkCritical()
    {
    }

    public virtual void draw() { }

    public virtual void update()
    {
    }

    [Obsolete]
    public bool isHit(BattleUnit target,float par=1.0f,WeaponInterface.AddParam p=null)
    {
        if (p == null)
        {
            // Without add-params it uses a fixed rate of 1 and ignores par; both paths also
            // require the target to have HP left.
            return (BattleMath.isHit(m_unit, target, 1) && target.m_nowHP > 0);
        }
        return (BattleMath.isHit(m_unit, target ,par, p.lenType, p.element) && target.m_nowHP > 0);
    }

    public bool isHit(BattleUnit target, DamageObject obj, float par=1.0f)
    {
        WeaponInterface.AddParam p=obj.m_addParam;
        // This overload takes lenType and element from the damage object's add-param and does not
        // test HP itself.
        return BattleMath.isHit(m_unit, target, p.lenType, p.element, obj,par);
    }

    /// <summary>
    /// エフェクトが終了したか
    /// </summary>
    public virtual bool isEnd()
    {
        return m_end;
    }

    /// <summary>
    /// 使用したユニットを
    /// </summary>
    public BattleUnit getUnit()
    {
        return m_unit;
    }

    /// <summary>
    /// ターゲットと自分の角度を計算
    /// </summary>
    public float getTargetDir(BattleUnit target)
    {
        float x = m_pos.x - target.m_pos.x;
        float y = m_pos.y - target.m_pos.y;
        if (x == 0 && y == 0)
        {
            return 0.0f;
        }
        // Returns -atan2(dx, dy), where d is self minus target. A target lying along +x (dx = -d,
        // dy = 0) gives π/2, and identical positions return 0.
        return (float)-System.Math.Atan2(x, y);
    }

    /// <summary>
    /// vectorと自分の角度を計算
    /// </summary>
    public float getTargetDir(IRes.Math.Vector2 v)
    {
        float x = m_pos.x - v.x;
        float y = m_pos.y - v.y;
        if (x == 0 && y == 0)
        {
            return 0.0f;
        }
        // Same angle rule as the unit overload, measured against a point.
        return (float)-System.Math.Atan2(x, y);
    }

    /// <summary>
    /// アーチャー用のターゲットベクトル
    /// </summary>
    public Vector3 targetVector(BattleUnit target)
    {
        return Vector3.normal(new Vector3(target.m_pos.x, target.m_pos.y, 0) - m_pos);
    }

    /// <summary>
    /// アーチャー用のターゲットベクトル
    /// </summary>
    public Vector3 targetVector(BattleUnit target, float offset)
    {
        Vector3 vec = Vector3.normal(new Vector3(target.m_pos.x, target.m_pos.y, 0) - m_pos);
        //縦と横を入れ替えたり
        //引いたりを使って
        //外側にずらしていく
        Vector3 zz = new Vector3(target.m_pos.x - vec.y*offset, target.m_pos.y + vec.x*offset, 0);
        //新規ベクトル作る
        return Vector3.normal(zz - m_pos);
    }

    /// <summary>
    /// ターゲットを取得
    /// </summary>
    public virtual BattleUnit getTarget()
    {
        // The base class reports no target.
        return null;
    }

    /// <summary>
    /// オブジェクト一覧内で湯に紐付ける
    /// </summary>
    public virtual void setLink(BattleObject obj)
    {
        m_linkObject.Add(obj);
    }

    /// <summary>
    /// 紐付ける予定のアニメを登録
    /// </summary>
    public void loadStarteAnime(string path, BattleUnit target,short way=0)
    {
        if (path == null)
        {
            // A null path leaves m_startAnime unset, so update_wait releases the attack
            // immediately.
            return;
        }
        SpriteAnimeObject anim = new SpriteAnimeObject();
        anim.LoadFromFile(path);
        anim.ChangeSeq(way);
        anim.Update();
        // way selects the animation sequence, and the result is wrapped as an effect on target.
        m_startAnime = new UnitEffectObject(target, anim, 0);
    }

    /// <summary>
    /// 予約の時に呼ぶぜ
    /// </summary>
    public void setup(ObjectManager manager, AttackCallBack callback = null)
    {
        if (m_startAnime != null)
        {
            manager.add(m_startAnime);
        }
        // The stored callback replaces any earlier one, and null is accepted.
        m_startCallback = callback;
        
    }

    /// <summary>
    /// 開始まで待つか
    /// </summary>
    public bool update_wait()
    {
        //Animpが無い場合は直ぐに
        if (m_startAnime == null)
        {
            // Both release paths clear the callback after calling it, so it fires at most once.
            if (m_startCallback != null)
            {
                m_startCallback();
                m_startCallback = null;
            }
            return false;
        }
        //アニメ終了した場合は直ぐに
        if (m_startAnime.isEnd())
        {
            if (m_startCallback != null)
            {
                m_startCallback();
                m_startCallback = null;
            }
            return false;
        }
        return true;
    }


    public delegate void AttackCallBack();
    //オブジェクトの予約を発動するデリゲート
    protected AttackCallBack m_startCallback;
    //攻撃終了フラグ
    bool m_attackEnd;
}
