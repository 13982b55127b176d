/*
 * Runs a slide-in, active, slide-out sequence for a panel: update moves m_pos.x through inAnime or
 * outAnime according to m_animMode, and calls main once each slide finishes, with isEnd true after
 * sliding out.
 */
using System;
using ALVEDEX;
using IRes;

public class AgeSystemBase
{
	protected SpriteAnimeObject m_mainFrame;

	protected SpriteAnimeObject m_anim2;

	protected IResTouchButton m_button;

	protected bool m_touch;

	protected int m_animMode;

	protected bool m_end;

	public IRes.Math.Vector2 m_pos = new IRes.Math.Vector2(630f, 0f);

	public void update(IResInput input)
	{
		switch (m_animMode)
		{
		case 0:
			if (inAnime())
			{
				m_animMode = 1;
			}
			else
			{
				m_mainFrame.Update();
				return;
			}
			break;
		case 1:
			break;
		case 2:
			if (outAnime())
			{
				m_animMode = 3;
				m_end = true;
			}
			else
			{
				m_mainFrame.Update();
				return;
			}
			break;
		}
		main(input);
	}

	public virtual void main(IResInput input)
	{
	}

	public virtual void draw()
	{
	}

	public virtual bool isEnd()
	{
		return m_end;
	}

	public bool inAnime()
	{
		// Eases toward -180, so from 630 the next x is 549; movement stops when x drops below 0,
		// where it is clamped to 0.
		m_pos.x = (m_pos.x + 180f) * 0.9f - 180f;
		if (m_pos.x < 0f)
		{
			m_pos.x = 0f;
			return true;
		}
		return false;
	}

	public bool outAnime()
	{
		m_pos.x = (m_pos.x + 180f) * 1.1f - 180f;
		if (m_pos.x > 630f)
		{
			m_pos.x = 630f;
			return true;
		}
		return false;
	}
}
