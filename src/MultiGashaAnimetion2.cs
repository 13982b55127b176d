using System.Collections.Generic;

/// <summary>
/// Plays one mission card reveal per rank in the order given and ends after the last one.
/// </summary>
public class MultiGashaAnimetion2 : GashaAnimetion2
{
	List<int> m_ranks;

	/// <summary>
	/// The first rank is loaded at once, so at least one is needed.
	/// </summary>
	public MultiGashaAnimetion2(params int[] ranks) : base(ranks[0])
	{
		m_ranks = new List<int>(ranks);
		m_ranks.RemoveAt(0);
	}

	public override void main(IResInput input)
	{
		base.main(input);
		// A finished reveal loads the next rank, so isEnd only turns true after the last card.
		if (m_isEnd && m_ranks.Count > 0)
		{
			load_Animetion(m_ranks[0]);
			m_ranks.RemoveAt(0);
		}
	}
}
