/*
 * Shows a one-shot sprite animation at a battle position. The path overload loads a file at scale
 * 3, while the animation-data overloads copy the data's hit animation at scale 1 and attach the
 * damage object's hit callback, so the effect's frame events apply the damage; damage must be a
 * DamageObjectV3. update moves the animation to pos each frame, and isEnd follows the animation's
 * end.
 */
using System;
using IRes;
using IRes.Math;
using UnityEngine;

/**
*	エフェクト表示オブジェクト.
*/
class EffectObjectV3 : BattleObject
{
    //位置.
	protected IRes.Math.Vector2 pos = null;
	//アニメーション.
	protected SpriteAnimeObject m_anim = new SpriteAnimeObject();

	public EffectObjectV3()
	{
	}

	public bool isFirst() { return false; }

	public static EffectObjectV3 createObject(string path, IRes.Math.Vector2 pos)
	{
		EffectObjectV3 obj = new EffectObjectV3();
		obj.m_anim = new SpriteAnimeObject();
		obj.m_anim.LoadFromFile(path);
		obj.m_anim.ChangeSeq(0);
		obj.m_anim.m_scale.Set(3.0f, 3.0f, 1.0f);
		obj.pos = pos;
		return obj;
	}

	public static EffectObjectV3 createObject(BattleAnimetionData data, IRes.Math.Vector2 pos, BattleUnit target, DamageObject damage)
	{
		EffectObjectV3 obj = new EffectObjectV3();
		// 多分コピー
		obj.m_anim.copy(data.m_hitAnim);

		obj.m_anim.ChangeSeq(0);
		obj.m_anim.m_scale.Set(1.0f, 1.0f, 1.0f);
		obj.m_anim.m_player.m_func = ((DamageObjectV3)damage).hitAnimCallBack(target);
		obj.pos = pos;
		return obj;
	}

	public static EffectObjectV3 createObject(BattleAnimetionData data, IRes.Math.Vector2 pos, BattleUnit target, DamageObject damage , short _m_id)
	{
		EffectObjectV3 obj = new EffectObjectV3();
		// 多分コピー
		obj.m_anim.copy(data.m_hitAnim);

		obj.m_anim.ChangeSeq(0);
		obj.m_anim.m_scale.Set(1.0f, 1.0f, 1.0f);
		obj.m_anim.m_player.m_func = ((DamageObjectV3)damage).hitAnimCallBack(target);
		obj.pos = pos;
		return obj;
	}

	/**
	*	描画処理.
	*/
	public void draw() { m_anim.Draw(); }

	/**
	*	戦闘中に呼ばれる更新処理.
	*/
	public void update()
	{
		// With a null pos the animation keeps its last position; depth is fixed at -0.5.
		if (pos != null) m_anim.m_pos.Set(pos.x, pos.y, -0.5f);
		m_anim.Update();
	}

	/**
	*	死亡判定.
	*/
	public bool isEnd() { return m_anim.isEnd(); }

	/**
	*	持ち主のユニットを取得.
	*/
	public BattleUnit getUnit() { return null; }

	/**
	*	ダメージエフェクトはリンクを弾く.
	*/
	public virtual void setLink(BattleObject obj) { }

	/**
	*	ダメージエフェクトはリンクを弾く.
	*/
	public virtual void linkHitEffect(){ }

	public bool update_wait(){ return false; }
}
