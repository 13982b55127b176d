/*
 * Plays a single sprite animation at a stored point and reports itself finished when that
 * animation ends. One factory loads frames from a file at triple scale. The other copies a battle
 * animation's hit sequence at normal scale and sets the damage object's callback for the target on
 * the animation player. Each update places the sprite at pos with depth -0.5 and then advances it.
 */
using UnityEngine;



using System;

using IRes.Math;
using Vector2 = IRes.Math.Vector2;




/**
 * エフェクトを再生する為のクラス。
 * 
 * BattleObjectインターフェイスを実装している事でObjectManagerで纏めて処理している。
 */
class EffectObject : BattleObject
{
    protected SpriteAnimeObject m_anim = new SpriteAnimeObject();
    protected Vector2 pos;

    public bool isFirst()
    {
        return false;
    }

    /**
     * ファイルパス文字列での初期化
     */
    public static EffectObject createObject(string path,Vector2 pos)
    {
        EffectObject obj = new EffectObject();
        // This replaces the animation from the field initializer before the frames load from the
        // path.
        obj.m_anim = new SpriteAnimeObject();
        obj.m_anim.LoadFromFile(path);
        obj.m_anim.ChangeSeq(0);
        obj.m_anim.m_scale.Set(3, 3, 1);
        obj.pos = pos;
        return obj;
    }

    public static EffectObject createObject(BattleAnimetionData data ,Vector2 pos
                                                ,BattleUnit target,DamageObject damage)
    {
        EffectObject obj = new EffectObject();
        obj.m_anim.copy(data.m_hitAnim);
        obj.m_anim.ChangeSeq(0);
        obj.m_anim.m_scale.Set(1, 1, 1);

        obj.m_anim.m_player.m_func = damage.hitAnimCallBack(target);
        obj.pos = pos;
        return obj;
    }

    public void draw()
    {
        m_anim.Draw();
    }

    public void update()
    {
        // A null pos leaves the sprite wherever it already is.
        if (pos != null)
        {
            m_anim.m_pos.Set(pos.x, pos.y, -0.5f);
        }
        m_anim.Update();
    }

    public bool isEnd()
    {
        return m_anim.isEnd();
    }

    public BattleUnit getUnit()
    {
        return null;
    }

    public virtual void setLink(BattleObject obj) { }

    public virtual void linkHitEffect() { }

    public bool update_wait() { return false; }
}
