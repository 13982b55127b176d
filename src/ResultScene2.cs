public partial class ResultScene2 : MenuScene.MenuSubScene
{
	/// <summary>
	/// Builds the point rows from the result animation file: a background (sequence 3), a label and
	/// a right-aligned placeholder text. With isTotalEnabled it builds a second row as well. The
	/// positions are relative, because init later assigns each object's root.
	/// </summary>
	private void CreatePointAnimation(bool isTotalEnabled)
	{
		m_getPointBackground = new IRes_AnimeObject(735f, 5f, "menu/data/anim/result.bytes", 3);
		m_getPointLabel = new IRes_AnimeObject(5f, 6f, "menu/data/anim/result.bytes", 74);
		m_getPointText = new IRes_TextObject(280f, 7f, "999999999", new UnityEngine.Color(1f, 1f, 1f), 12f, 12f, UnityEngine.TextAnchor.UpperRight);

		if (isTotalEnabled)
		{
			m_totalPointBackground = new IRes_AnimeObject(315f, 0f, "menu/data/anim/result.bytes", 3);
			m_totalPointLabel = new IRes_AnimeObject(5f, 6f, "menu/data/anim/result.bytes", 75);
			m_totalPointText = new IRes_TextObject(595f, 7f, "999999999", new UnityEngine.Color(1f, 1f, 1f), 12f, 12f, UnityEngine.TextAnchor.UpperRight);
		}
	}
}
