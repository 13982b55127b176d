/*
 * Shows six saved-list buttons, ListA to ListF, on a full-screen background with a title bar, a
 * guide and a return button. Tapping a list plays a selection sprite over that button and blocks
 * all other input. When the sprite ends, a stored closure passes the list name and number to the
 * callback and pops this scene. The return button or the back key pops the scene without calling
 * back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

internal class ListSaveWindow : MenuScene.MenuSubScene
{
	public delegate void Callback(string str, byte type);

	protected delegate void Callback2();

	protected MenuScene m_manager;

	private string[] TEXT = new string[]
	{
		"ListA",
		"ListB",
		"ListC",
		"ListD",
		"ListE",
		"ListF"
	};

	protected List<IResTouchButton> m_button = new List<IResTouchButton>();

	protected ListSaveWindow.Callback2 m_callback2;

	protected List<ListSaveWindow.Callback> m_calls = new List<ListSaveWindow.Callback>();

	protected IResTouchButton m_return = new IResTouchButton();

	protected GuideObject m_guide;

	protected ListSaveWindow.Callback m_callback;

	protected SpriteAnimeObject m_ber = new SpriteAnimeObject();

	protected SpriteAnimeObject m_berText = new SpriteAnimeObject();

	protected SpriteAnimeObject m_select;

	public ListSaveWindow(MenuScene manager, ListSaveWindow.Callback callback)
	{
		this.m_manager = manager;
		this.m_callback = callback;
	}

	public override bool isDrawGuide()
	{
		return false;
	}

	public override void init()
	{
		for (int i = 0; i < 6; i++)
		{
			SpriteAnimeObject sprite = new SpriteAnimeObject();
			sprite.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/hensei.bytes");
			switch (i)
			{
			case 0:
				sprite.ChangeSeq(6);
				break;
			case 1:
				sprite.ChangeSeq(8);
				break;
			case 2:
				sprite.ChangeSeq(9);
				break;
			case 3:
				sprite.ChangeSeq(10);
				break;
			case 4:
				sprite.ChangeSeq(11);
				break;
			case 5:
				sprite.ChangeSeq(12);
				break;
			}
			IResTouchButton button = new IResTouchButton();
			button.Width = 235f;
			button.Height = 90f;
			button.TextColor = Color.black;
			button.Text = this.TEXT[i];
			// Buttons form two columns with rows 100 apart. i=1 gives (350,120), i=2 gives
			// (50,220) and i=5 gives (350,320). i/2 is integer division, so 0 and 1 share the
			// first row.
			button.Pos.Set(50 + i % 2 * 300, 120 + ((i == 0) ? 0 : (i / 2 * 100)), 0f);
			button.setSpriteAnime(sprite, 0f, 0f, false, false);
			button.noTouchIndex = 6;
			button.onTouchIndex = 6;
			this.m_button.Add(button);
		}
		this.m_guide = GuideObject.createObject("保存した部隊を呼び出します。", 610f);
		this.m_guide.m_pos.set(0f, 60f, 0f);
		this.m_return.Width = 80f;
		this.m_return.Height = 80f;
		this.m_return.Pos.Set(630f, 380f, 0f);
		SpriteAnimeObject returnSprite = new SpriteAnimeObject();
		returnSprite.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
		returnSprite.ChangeSeq(4);
		this.m_return.setSpriteAnime(returnSprite, 0f, 0f, false, false);
		this.m_return.onTouchIndex = 5;
		this.m_return.noTouchIndex = 4;
		this.m_return.m_touchSe = 3;
		this.m_ber.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/page_title.bytes");
		// m_berText copies the loaded bar before each object picks its own sequence, so both come
		// from page_title.bytes.
		this.m_berText.copy(this.m_ber);
		this.m_ber.ChangeSeq(0);
		this.m_berText.ChangeSeq(17);
		this.m_ber.m_pos.Set(0f, 0f, -1f);
		this.m_berText.m_pos.Set(0f, 0f, -1f);
		this.m_ber.Update();
		this.m_berText.Update();
	}

	public override void main(IResInput input)
	{
		if (this.m_guide != null)
		{
			this.m_guide.main();
		}
		// While the selection sprite plays, every other input is ignored. When it ends, the
		// closure runs once and both fields are cleared, so the buttons respond again if the scene
		// stays.
		if (this.m_select != null)
		{
			this.m_select.Update();
			if (this.m_select.isEnd())
			{
				this.m_callback2();
				this.m_callback2 = null;
				this.m_select = null;
			}
			return;
		}
		for (int i = 0; i < this.m_button.Count; i++)
		{
			if (this.m_button[i].isTouchUp(input))
			{
				// The closure captures the loop variable i. The return just below stops i from
				// advancing, so i still holds the tapped index when the closure runs in a later
				// frame.
				this.m_callback2 = delegate()
				{
					if (this.m_callback != null)
					{
						switch (i)
						{
						case 0:
							this.m_callback("ListA", 0);
							break;
						case 1:
							this.m_callback("ListB", 1);
							break;
						case 2:
							this.m_callback("ListC", 2);
							break;
						case 3:
							this.m_callback("ListD", 3);
							break;
						case 4:
							this.m_callback("ListE", 4);
							break;
						case 5:
							this.m_callback("ListF", 5);
							break;
						// Only an index past 5 reaches this branch.
						default:
							this.m_callback("ListG", 0);
							break;
						}
					}
					this.m_manager.popScene(1);
				};
				this.m_select = new SpriteAnimeObject();
				this.m_select.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/hensei.bytes");
				this.m_select.ChangeSeq(14);
				// The selection sprite sits at the tapped button's position, one unit lower in z.
				this.m_select.m_pos.Set(this.m_button[i].Pos.x, this.m_button[i].Pos.y, this.m_button[i].Pos.z - 1f);
				this.m_select.Update();
				IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
				return;
			}
		}
		// Reached only when the selection sprite is idle and no list was tapped this frame. The
		// scene pops without calling m_callback.
		if (this.m_return.isTouchUp(input) || input.isBackKey())
		{
			this.m_manager.popScene(1);
		}
	}

	public override void draw()
	{
		// The background fills 720 by 480 first. The selection sprite is drawn last so that it
		// covers its button.
		IRes2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "bg/bg_hensei.png", 0f, 0f, 720f, 480f, 0f, IRes.Math.Matrix44.identity(), 1f, 1f, 1f, 1f, 0f, 0f, 1f, 1f);
		if (this.m_guide != null)
		{
			this.m_guide.draw();
		}
		this.m_ber.Draw();
		this.m_berText.Draw();
		this.m_return.draw();
		foreach (IResTouchButton button in this.m_button)
		{
			button.draw();
		}
		if (this.m_select != null)
		{
			this.m_select.Draw();
		}
	}
}
