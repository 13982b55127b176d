using UnityEngine;

/// <summary>
/// ユニットに付いて動くエフェクト. 攻撃の予備動作などに使い、アニメが終われば終了.
/// </summary>
public class UnitEffectObject : BattleObject
{
	protected BattleUnit m_target;
	protected SpriteAnimeObject m_anim;
	//ユニットからの奥行き
	protected float m_z;

	public UnitEffectObject(BattleUnit target, SpriteAnimeObject anim, float z)
	{
		m_target = target;
		m_anim = anim;
		m_z = z;
	}

	public bool isFirst() { return false; }

	public void draw()
	{
		// A dead target's effect is hidden but keeps updating until its animation ends.
		if (m_target.m_nowHP <= 0)
		{
			return;
		}
		m_anim.Draw();
	}

	public void update()
	{
		// The effect's z is m_z itself, not added to the target's z.
		m_anim.m_pos.Set(m_target.m_pos.x, m_target.m_pos.y, m_z);
		m_anim.Update();
	}

	public bool isEnd()
	{
		return m_anim.isEnd();
	}

	public BattleUnit getUnit()
	{
		return m_target;
	}

	public void setLink(BattleObject obj) { }

	public bool update_wait() { return false; }
}
