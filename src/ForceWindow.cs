using UnityEngine;

/// <summary>
/// Force menu of the older top screen: six menu buttons and a return button. The force button
/// opens the force editor; the others are shown only. A press plays the touch effect first and
/// acts when it ends.
/// </summary>
class ForceWindow : MenuScene.MenuSubScene
{
	public enum ListTopTable
	{
		Force,
		Menu1,
		Menu2,
		Menu3,
		Menu4,
		Menu5,
		Return,
		Max
	}

	protected MenuScene m_manager;

	public string[] Texts = { "兵団", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, "戻る" };

	public Vector3[] m_poss = {
		new Vector3(185f, 85f, 0f), new Vector3(185f, 145f, 0f), new Vector3(185f, 205f, 0f),
		new Vector3(185f, 265f, 0f), new Vector3(185f, 325f, 0f), new Vector3(185f, 385f, 0f),
		new Vector3(625f, 360f, 0f)
	};

	protected IResTouchButton[] m_buttonObjects = new IResTouchButton[(int)ListTopTable.Max];
	protected SpriteAnimeObject m_back_obj;
	protected SpriteAnimeObject m_touch_select_anim;

	public int m_nextIndex = -1;

	public ForceWindow(MenuScene manager)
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

		// Menu buttons use TOP.bytes sequences 2 to 7; the return button is the halo button.
		for (int i = 0; i < (int)ListTopTable.Max; i++)
		{
			SpriteAnimeObject anim = new SpriteAnimeObject();
			m_buttonObjects[i] = new IResTouchButton();
			if (i == (int)ListTopTable.Return)
			{
				anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
				anim.ChangeSeq(4);
				m_buttonObjects[i].setSpriteAnime(anim, 0, 0, false, false);
				m_buttonObjects[i].Width = 80;
				m_buttonObjects[i].Height = 80;
				m_buttonObjects[i].noTouchIndex = 4;
				m_buttonObjects[i].onTouchIndex = 5;
				m_buttonObjects[i].m_touchSe = 3;
			}
			else
			{
				anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/TOP.bytes");
				anim.ChangeSeq((short)(2 + i));
				m_buttonObjects[i].setSpriteAnime(anim, 0, 0, false, false);
				m_buttonObjects[i].Width = 250;
				m_buttonObjects[i].Height = 57;
				m_buttonObjects[i].onTouchIndex = m_buttonObjects[i].noTouchIndex = (short)(2 + i);
				m_buttonObjects[i].m_touchSe = 4;
			}
			m_buttonObjects[i].Text = Texts[i];
			m_buttonObjects[i].Pos = m_poss[i];
		}
	}

	public override void restart()
	{
		m_manager.test = "戦力";
		m_nextIndex = -1;
		m_touch_select_anim = null;
	}

	public override void main(IResInput input)
	{
		if (m_touch_select_anim != null)
		{
			if (!m_touch_select_anim.isEnd())
			{
				return;
			}
			m_touch_select_anim = null;
			switch (m_nextIndex)
			{
			case (int)ListTopTable.Force:
				m_manager.addSubScene(new ForceBrigade(m_manager, false, 0));
				break;
			case (int)ListTopTable.Return:
				m_manager.popScene(1);
				break;
			}
			m_nextIndex = -1;
			return;
		}

		if (input.isBackKey())
		{
			m_manager.popScene(1);
			return;
		}

		for (int i = 0; i < (int)ListTopTable.Max; i++)
		{
			if ((i == (int)ListTopTable.Force || i == (int)ListTopTable.Return) && m_buttonObjects[i].isTouchUp(input))
			{
				m_nextIndex = i;
				m_touch_select_anim = new SpriteAnimeObject();
				m_touch_select_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/TOP.bytes");
				m_touch_select_anim.ChangeSeq(13);
				m_touch_select_anim.m_pos.Set(m_poss[i].x, m_poss[i].y, 0.0f);
				break;
			}
		}
	}

	public override void draw()
	{
		m_back_obj.Update();
		m_back_obj.Draw();
		for (int i = 0; i < (int)ListTopTable.Max; i++)
		{
			m_buttonObjects[i].draw();
		}
		if (m_touch_select_anim != null)
		{
			m_touch_select_anim.Update();
			m_touch_select_anim.Draw();
		}
	}
}
