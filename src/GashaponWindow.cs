/*
 * Shows a menu sub-scene with three touch buttons over a background, fading in on start. Of the
 * three buttons, a touch-up is recorded only on the third. That touch starts a fade-out, and when
 * the fade ends the next callMain pops one scene.
 */
using System;
using IRes;
using IRes.Math;
using UnityEngine;

internal class GashaponWindow : MenuScene.MenuSubScene
{
	public enum ListTopTable
	{
		Select,
		BuyMoney,
		Return,
		Max
	}

	private MenuScene m_manager;

	protected FadeObject m_fader;

	/// <summary>
	/// Labels and positions follow the order of ListTopTable, and callMain acts only on the third
	/// entry.
	/// </summary>
	public string[] Texts = new string[3] { "ガシャポン選択", "マネー購入", "戻る" };

	public UnityEngine.Vector3[] m_poss = new UnityEngine.Vector3[3]
	{
		new UnityEngine.Vector3(110f, 120f, 0f),
		new UnityEngine.Vector3(310f, 120f, 0f),
		new UnityEngine.Vector3(110f, 400f, 0f)
	};

	protected SpriteAnimeObject m_obj = new SpriteAnimeObject();

	protected IResTouchButton[] m_buttonObjects = new IResTouchButton[3];

	private IResWindowFrame m_frame = new IResWindowFrame();

	/// <summary>
	/// Index of the chosen button; -1 means none, and it is set back to -1 once handled.
	/// </summary>
	public int m_nextIndex = -1;

	public GashaponWindow(MenuScene scene)
	{
		m_manager = scene;
	}

	public override void init()
	{
		restart();
		IRes2DManager.loadTexture(GameResourcesRoot.TEXTURE_PATH + "tit_bg1.png");
		// The buttons are created here, so init must run before callMain or drawMain uses them.
		for (int i = 0; i < 3; i++)
		{
			m_buttonObjects[i] = new IResTouchButton();
			m_buttonObjects[i].Text = Texts[i];
			m_buttonObjects[i].Width = 180f;
			m_buttonObjects[i].Height = 100f;
			m_buttonObjects[i].Pos = m_poss[i];
		}
		dni = 0;
	}

	public override void restart()
	{
		m_fader = FadeObject.createObject(FadeObject.FADE_TYPE_IN, 30, 0f, 0f, 0f);
		m_manager.test = "ガシャポンWindow画面";
		dni = 0;
	}

	public override void main(IResInput input)
	{
		callMain(input);
	}

	public int callMain(IResInput input)
	{
		m_fader.main();
		// Input is ignored while a fade runs, so the chosen index is handled only after the
		// fade-out finishes.
		if (!m_fader.isEnd())
		{
			return 0;
		}
		if (m_nextIndex != -1)
		{
			switch (m_nextIndex)
			{
			case 2:
				m_manager.popScene(1);
				break;
			}
			m_nextIndex = -1;
		}
		if (input.isTouch())
		{
			for (int i = 0; i < 3; i++)
			{
				// Touches on indices 0 and 1 are skipped; only index 2 sets m_nextIndex.
				if (i != 2 || !m_buttonObjects[i].isTouchUp(input))
				{
					continue;
				}
				m_nextIndex = i;
				m_fader = FadeObject.createObject(FadeObject.FADE_TYPE_OUT, 30, 0f, 0f, 0f);
				break;
			}
		}
		return 0;
	}

	public override void fiexdMain()
	{
	}

	public override void draw()
	{
		drawMain(new IRes.Math.Vector3(0f, 0f, 0f));
		m_fader.draw();
	}

	public void drawMain(IRes.Math.Vector3 scroll)
	{
		IRes2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "tit_bg1.png", -1f, -3f, 800f, 480f, 10f, Matrix44.createTranslate(0f, 0f, 0f), 0.5f, 0.5f, 0.5f, 1f, 0f, 0f, 0.859375f, 1f);
		for (int i = 0; i < 3; i++)
		{
			m_buttonObjects[i].draw();
		}
	}

	public override void exit()
	{
	}
}
