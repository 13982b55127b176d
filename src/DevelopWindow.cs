using UnityEngine;

/// <summary>
/// Development menu of the older top screen: six menu buttons, a return button and the develop,
/// container and list shortcuts on the right.
/// </summary>
class DevelopWindow : MenuScene.MenuSubScene
{
	protected MenuScene m_manager;

	public string[] Texts = { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, "戻る" };

	public Vector3[] m_poss = {
		new Vector3(185f, 85f, 0f), new Vector3(185f, 145f, 0f), new Vector3(185f, 205f, 0f),
		new Vector3(185f, 265f, 0f), new Vector3(185f, 325f, 0f), new Vector3(185f, 385f, 0f),
		new Vector3(625f, 360f, 0f)
	};

	protected IResTouchButton[] m_buttonObjects = new IResTouchButton[7];
	protected IResTouchButton m_devleop = new IResTouchButton();
	protected IResTouchButton m_box = new IResTouchButton();
	protected IResTouchButton m_list = new IResTouchButton();
	protected SpriteAnimeObject m_back_obj;

	public DevelopWindow(MenuScene manager)
	{
		m_manager = manager;
	}

	public override void restart()
	{
		m_manager.test = "開発";
	}

	public override void draw()
	{
		m_back_obj.Update();
		m_back_obj.Draw();
		for (int i = 0; i < m_buttonObjects.Length; i++)
		{
			m_buttonObjects[i].draw();
		}
		m_devleop.draw();
		m_box.draw();
		m_list.draw();
	}
}
