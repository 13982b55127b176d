/*
 * Sets up and draws a MenuScene sub-screen made of a TOP.bytes background at sequence 1 and seven
 * touch buttons. init calls restart first, then loads the background and builds the buttons. draw
 * advances and draws the background, then every button, then the touch-select animation when one
 * is set. init must run before draw, which uses m_back_obj without a null check.
 */
using UnityEngine;

/// <summary>
/// Force menu of the older top screen: six menu buttons and a return button, and the touch effect
/// of a pressed button.
/// </summary>
class ForceWindow : MenuScene.MenuSubScene
{
	protected MenuScene m_manager;

	/// <summary>
	/// Texts, m_poss and m_buttonObjects are read by the same index, so each needs seven entries;
	/// init builds entry 6 as the halo-style return button.
	/// </summary>
	public string[] Texts = { "兵団", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, "戻る" };

	public Vector3[] m_poss = {
		new Vector3(185f, 85f, 0f), new Vector3(185f, 145f, 0f), new Vector3(185f, 205f, 0f),
		new Vector3(185f, 265f, 0f), new Vector3(185f, 325f, 0f), new Vector3(185f, 385f, 0f),
		new Vector3(625f, 360f, 0f)
	};

	protected IResTouchButton[] m_buttonObjects = new IResTouchButton[7];
	protected SpriteAnimeObject m_back_obj;
	protected SpriteAnimeObject m_touch_select_anim;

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
		for (int i = 0; i < m_buttonObjects.Length; i++)
		{
			SpriteAnimeObject anim = new SpriteAnimeObject();
			m_buttonObjects[i] = new IResTouchButton();
			if (i == 6)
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
				// Both states point at the one sequence 2 + i: button 0 uses sequence 2 and button
				// 5 uses sequence 7.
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
		// While this is null, draw skips the touch effect.
		m_touch_select_anim = null;
	}

	public override void draw()
	{
		m_back_obj.Update();
		m_back_obj.Draw();
		for (int i = 0; i < m_buttonObjects.Length; i++)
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
