/// <summary>
/// Draw reveal of one mission card. The card shows no unit, so the animation plays as loaded;
/// rank 3 and above gets the grander effect file, as the result list marks those ranks.
/// </summary>
public class GashaAnimetion2 : GashaAnimetion
{
	public GashaAnimetion2(int rank) : base(-1, false)
	{
		load_Animetion(rank);
	}

	/// <summary>
	/// Loads the reveal for one rank and rewinds the touch state, so the same object can play the
	/// next card.
	/// </summary>
	protected void load_Animetion(int rank)
	{
		if (rank >= 3)
		{
			m_anim.LoadFromFile(GameResourcesRoot.EFFECT_PATH + "anim/gasha_02.bytes");
		}
		else
		{
			m_anim.LoadFromFile(GameResourcesRoot.EFFECT_PATH + "anim/gasha_01.bytes");
		}
		start_time = 120.0f;
		end_time = 240.0f;
		m_anim.ChangeSeq(1);
		m_anim.m_speed = 0.7f;

		m_touchAnim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/touch.bytes");
		m_touchAnim.m_scale.Set(1.5f, 1.5f, 1.0f);
		m_touchAnim.m_pos.Set(200, 300, 0);
		m_touchAnim.Update();

		m_isTouch = false;
		m_loop = true;
		m_touch = false;
		m_isEnd = false;
		m_textAnim = -1;
	}
}
