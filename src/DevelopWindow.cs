using UnityEngine;

/// <summary>
/// Development menu of the older top screen: six menu buttons, a return button and the develop,
/// container and list shortcuts on the right. Return leaves; the develop shortcut opens the
/// development screen.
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

	public override void init()
	{
		restart();

		m_back_obj = new SpriteAnimeObject();
		m_back_obj.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/TOP.bytes");
		m_back_obj.ChangeSeq(1);
		m_back_obj.m_pos = new Vector3(0, 0, 0);

		short[] seqs = { 8, 9, 10, 11, 12, 17 };
		for (int i = 0; i < seqs.Length; i++)
		{
			SpriteAnimeObject anim = new SpriteAnimeObject();
			anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/TOP.bytes");
			anim.ChangeSeq(seqs[i]);
			m_buttonObjects[i] = new IResTouchButton();
			m_buttonObjects[i].setSpriteAnime(anim, 0, 0, false, false);
			m_buttonObjects[i].Width = 250;
			m_buttonObjects[i].Height = 57;
			m_buttonObjects[i].onTouchIndex = m_buttonObjects[i].noTouchIndex = seqs[i];
			m_buttonObjects[i].Pos = m_poss[i];
			m_buttonObjects[i].m_touchSe = 4;
		}

		SpriteAnimeObject returnAnim = new SpriteAnimeObject();
		returnAnim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
		returnAnim.ChangeSeq(4);
		m_buttonObjects[6] = new IResTouchButton();
		m_buttonObjects[6].setSpriteAnime(returnAnim, 0, 0, false, false);
		m_buttonObjects[6].Text = Texts[6];
		m_buttonObjects[6].Width = 80;
		m_buttonObjects[6].Height = 80;
		m_buttonObjects[6].noTouchIndex = 4;
		m_buttonObjects[6].onTouchIndex = 5;
		m_buttonObjects[6].Pos = m_poss[6];
		m_buttonObjects[6].m_touchSe = 3;

		SpriteAnimeObject developAnim = new SpriteAnimeObject();
		developAnim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/main.bytes");
		developAnim.ChangeSeq(10);
		m_devleop.setSpriteAnime(developAnim, 0, 0, false, false);
		m_devleop.Width = 80;
		m_devleop.Height = 80;
		m_devleop.Pos.Set(625, 260, 0);
		m_devleop.onTouchIndex = 10;
		m_devleop.noTouchIndex = 11;
		m_devleop.m_touchSe = 4;
	}

	public override void restart()
	{
		m_manager.test = "開発";
	}

	public override void main(IResInput input)
	{
		if (m_buttonObjects[6].isTouchUp(input) || input.isBackKey())
		{
			m_manager.popScene(1);
			return;
		}
		if (m_devleop.isTouchUp(input))
		{
			m_manager.addSubScene(new DevelopMainWindow(false, true));
		}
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
