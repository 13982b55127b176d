/*
 * A menu sub-scene that offers six automatic-formation choices as a two-column grid of buttons.
 * When one is tapped, a selection animation is shown over it and further taps are ignored. When
 * that animation ends, the stored action passes the button's label and a type code to the owner's
 * callback, then pops the scene. The return button or back key pops the scene without calling
 * back. init must run before main or draw, since it builds the buttons, guide and title bar.
 */
using System;
using System.Collections.Generic;
using IRes;
using IRes.Math;
using UnityEngine;

internal class AutoForceWindow : MenuScene.MenuSubScene
{
	/// <summary>
	/// Receives the chosen label and a type code that does not always equal the button index.
	/// </summary>
	public delegate void Callback(string str, byte type);

	protected delegate void Callback2();

	private string[] TEXT = new string[]
	{
		"\u304a\u307e\u304b\u305b",
		"\u30ec\u30d9\u30eb\u91cd\u8996",
		"\u653b\u6483\u91cd\u8996",
		"\u901f\u5ea6\u91cd\u8996",
		"\uff28\uff30\u91cd\u8996",
		"\u9632\u5fa1\u91cd\u8996"
	};

	protected MenuScene m_manager;

	/// <summary>
	/// Holds the deferred action for a tap; main runs it once when m_select finishes, then clears
	/// it.
	/// </summary>
	protected AutoForceWindow.Callback2 m_callback2;

	protected List<IResTouchButton> m_button = new List<IResTouchButton>();

	protected GuideObject m_guide;

	protected List<AutoForceWindow.Callback> m_calls = new List<AutoForceWindow.Callback>();

	protected AutoForceWindow.Callback m_callback;

	/// <summary>
	/// Non-null only while a selection animation plays, and that gates all input in main.
	/// </summary>
	protected SpriteAnimeObject m_select;

	protected IResTouchButton m_return = new IResTouchButton();

	protected SpriteAnimeObject m_ber = new SpriteAnimeObject();

	protected SpriteAnimeObject m_berText = new SpriteAnimeObject();

	public AutoForceWindow(MenuScene manager, AutoForceWindow.Callback callback)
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
			SpriteAnimeObject spriteAnimeObject = new SpriteAnimeObject();
			spriteAnimeObject.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/hensei.bytes");
			switch (i)
			{
			case 0:
				spriteAnimeObject.ChangeSeq(6);
				break;
			case 1:
				spriteAnimeObject.ChangeSeq(8);
				break;
			case 2:
				spriteAnimeObject.ChangeSeq(9);
				break;
			case 3:
				spriteAnimeObject.ChangeSeq(10);
				break;
			case 4:
				spriteAnimeObject.ChangeSeq(11);
				break;
			case 5:
				spriteAnimeObject.ChangeSeq(12);
				break;
			}
			IResTouchButton iResTouchButton = new IResTouchButton();
			iResTouchButton.Width = 235f;
			iResTouchButton.Height = 90f;
			iResTouchButton.TextColor = Color.black;
			iResTouchButton.Text = this.TEXT[i];
			// Column x is 50 or 350 from i % 2, row y is 120 plus 100 per pair; e.g. i = 3 gives
			// (350, 220) and i = 4 gives (50, 320).
			iResTouchButton.Pos.Set((float)(50 + i % 2 * 300), (float)(120 + ((i != 0) ? (i / 2 * 100) : 0)), 0f);
			iResTouchButton.setSpriteAnime(spriteAnimeObject, 0f, 0f, false, false);
			// Both states use frame 6, so these buttons look the same pressed or not.
			iResTouchButton.noTouchIndex = 6;
			iResTouchButton.onTouchIndex = 6;
			this.m_button.Add(iResTouchButton);
		}
		this.m_guide = GuideObject.createObject("\u90e8\u968a\u306e\u7de8\u6210\u3092\u81ea\u52d5\u3067\u884c\u3044\u307e\u3059\u3002\u304a\u597d\u307f\u306e\u6307\u91dd\u3092\u9078\u629e\u3057\u3066\u304f\u3060\u3055\u3044\u3002", 610f);
		this.m_guide.m_pos.set(0f, 60f, 0f);
		this.m_return.Width = 80f;
		this.m_return.Height = 80f;
		this.m_return.Pos.Set(630f, 380f, 0f);
		SpriteAnimeObject spriteAnimeObject2 = new SpriteAnimeObject();
		spriteAnimeObject2.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
		spriteAnimeObject2.ChangeSeq(4);
		this.m_return.setSpriteAnime(spriteAnimeObject2, 0f, 0f, false, false);
		this.m_return.onTouchIndex = 5;
		this.m_return.noTouchIndex = 4;
		this.m_return.m_touchSe = 3;
		this.m_ber.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/page_title.bytes");
		// Copies the loaded title data so both objects share it, then each is given its own
		// sequence.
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
		if (this.m_select != null)
		{
			this.m_select.Update();
			if (this.m_select.isEnd())
			{
				this.m_callback2();
				this.m_callback2 = null;
				this.m_select = null;
			}
		}
		else
		{
			for (int j = 0; j < this.m_button.Count; j++)
			{
				if (this.m_button[j].isTouchUp(input))
				{
					// The lambda captures the loop variable j; the return below stops the loop, so
					// j keeps the tapped index when the lambda runs later.
					this.m_callback2 = delegate
					{
						if (this.m_callback != null)
						{
							switch (j)
							{
							case 0:
								this.m_callback("\u304a\u307e\u304b\u305b", 0);
								break;
							case 1:
								this.m_callback("\u30ec\u30d9\u30eb\u91cd\u8996", 1);
								break;
							case 2:
								this.m_callback("\u653b\u6483\u91cd\u8996", 2);
								break;
							case 3:
								// The last three buttons map to codes 4, 5 and 3, not to their
								// indexes.
								this.m_callback("\u901f\u5ea6\u91cd\u8996", 4);
								break;
							case 4:
								this.m_callback("\uff28\uff30\u91cd\u8996", 5);
								break;
							case 5:
								this.m_callback("\u9632\u5fa1\u91cd\u8996", 3);
								break;
							default:
								this.m_callback("\u304a\u307e\u304b\u305b", 0);
								break;
							}
						}
						// The scene is popped even when no callback was given.
						this.m_manager.popScene(1);
					};
					this.m_select = new SpriteAnimeObject();
					this.m_select.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/hensei.bytes");
					this.m_select.ChangeSeq(14);
					// Placed at the tapped button's position, one unit lower on z.
					this.m_select.m_pos.Set(this.m_button[j].Pos.x, this.m_button[j].Pos.y, this.m_button[j].Pos.z - 1f);
					this.m_select.Update();
					IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
					return;
				}
			}
			// Only checked in frames where no option button was tapped.
			if (this.m_return.isTouchUp(input) || input.isBackKey())
			{
				this.m_manager.popScene(1);
			}
		}
	}

	public override void draw()
	{
		// Draws back to front, so the selection overlay, drawn last, sits above the buttons.
		IRes2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "bg/bg_hensei.png", 0f, 0f, 720f, 480f, 0f, IRes.Math.Matrix44.identity(), 1f, 1f, 1f, 1f, 0f, 0f, 1f, 1f, false, false);
		if (this.m_guide != null)
		{
			this.m_guide.draw();
		}
		this.m_ber.Draw();
		this.m_berText.Draw();
		this.m_return.draw();
		foreach (IResTouchButton current in this.m_button)
		{
			current.draw();
		}
		if (this.m_select != null)
		{
			this.m_select.Draw();
		}
	}
}
