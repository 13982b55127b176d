/*
 * A yes/no confirmation dialog that slides in, plays a press effect on the touched button, slides
 * back out and then runs the matching callback. createAddObject stores the callbacks and text
 * before calling init, and _init needs m_text already set because it sizes the text from it. _main
 * hit-tests the two buttons and raises touchflag_yes or touchflag_no. While either flag is set,
 * _isNormalAnime reports true and _updateNomralAnime advances the effect; when it ends, the choice
 * goes into mode and the return animation starts. endFunc reads mode to pick the callback.
 */
using System;
using UnityEngine;

public class CautionObjectYesNoV3 : GGeneObjectInterface
{
	private bool touchflag_yes;

	private bool touchflag_no;

	private IRes_TransAnimeObject m_anim;

	/// <summary>
	/// Starts 480 units off on y, the design height that scale_y divides by; m_anim moves it to 0.
	/// </summary>
	public IRes_Object QuestOpenCaution = new IRes_Object(new IRes.Math.Vector3(0f, 480f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f);

	public IRes_AnimeObject m_base = new IRes_AnimeObject(new IRes.Math.Vector3(0f, 0f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "FrameWork/anim/cautionv3", new Color(1f, 1f, 1f, 1f), 0, 1f, false);

	public IRes_AnimeObject m_ng = new IRes_AnimeObject(new IRes.Math.Vector3(404f, 304f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "FrameWork/anim/cautionv3", new Color(1f, 1f, 1f, 1f), 2, 1f, false);

	public IRes_AnimeObject m_noeffect = new IRes_AnimeObject(new IRes.Math.Vector3(0f, 0f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "FrameWork/anim/cautionv3", new Color(1f, 1f, 1f, 1f), 4, GameParameter.button_effect_speed, false);

	public IRes_AnimeObject m_ok = new IRes_AnimeObject(new IRes.Math.Vector3(220f, 304f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "FrameWork/anim/cautionv3", new Color(1f, 1f, 1f, 1f), 1, 1f, false);

	public IRes_AnimeObject m_yeseffect = new IRes_AnimeObject(new IRes.Math.Vector3(0f, 0f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "FrameWork/anim/cautionv3", new Color(1f, 1f, 1f, 1f), 4, GameParameter.button_effect_speed, false);

	/// <summary>
	/// The hit polygon is a 90 by 38 box, and (45, 19) is half that extent.
	/// </summary>
	public IRes_UnityTouchState m_yestouch = new IRes_UnityTouchState(new IRes.Math.Vector3(0f, 0f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, new Vector2(45f, 19f), -1, new Vector2[]
	{
		new Vector2(0f, 0f),
		new Vector2(90f, 0f),
		new Vector2(90f, 38f),
		new Vector2(0f, 38f)
	});

	public IRes_UnityTouchState m_notouch = new IRes_UnityTouchState(new IRes.Math.Vector3(0f, 0f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, new Vector2(45f, 19f), -1, new Vector2[]
	{
		new Vector2(0f, 0f),
		new Vector2(90f, 0f),
		new Vector2(90f, 38f),
		new Vector2(0f, 38f)
	});

	private CautionObjectYesNoV3.CallBack m_yes;

	private CautionObjectYesNoV3.CallBack m_no;

	private IResFontSystem.IResStringData[] m_text;

	private float text_size = 1f;

	private float height_offset;

	/// <summary>
	/// Factors from the 720 by 480 layout to the real draw window; a 1440-wide window gives scale_x
	/// 2.
	/// </summary>
	private float scale_x = IResSceneManager.DrawWindowWidth / 720f;

	private float scale_y = IResSceneManager.DrawWindowHeight / 480f;

	/// <summary>
	/// True once the yes effect has ended, false once the no effect has; endFunc chooses the
	/// callback from it.
	/// </summary>
	private bool mode;

	public override void _init()
	{
		// Scales the button positions to the window. With scale_x 2, m_ng.x becomes 808, and _draw
		// passes -(808 - 404) = -404 to take the scaling back out.
		this.m_ng.pos.x = this.m_ng.pos.x * this.scale_x;
		this.m_ng.pos.y = this.m_ng.pos.y * this.scale_y;
		this.m_ok.pos.x = this.m_ok.pos.x * this.scale_x;
		this.m_ok.pos.y = this.m_ok.pos.y * this.scale_y;
		// Builds the root chain whose top, QuestOpenCaution, is the object m_anim moves.
		this.m_base.root = this.QuestOpenCaution;
		this.m_ng.root = this.m_base;
		this.m_ok.root = this.m_base;
		this.m_noeffect.root = this.m_ng;
		this.m_notouch.root = this.m_ng;
		this.m_yeseffect.root = this.m_ok;
		this.m_yestouch.root = this.m_ok;
		// Two keys, at 0 and 10, move QuestOpenCaution from (0, 480) to (0, 0).
		this.m_anim = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, GameParameter.button_effect_speed, this.QuestOpenCaution, 0, new float[]
		{
			0f,
			10f
		}, new Vector3[]
		{
			new Vector3(0f, 480f, 0f),
			new Vector3(0f, 0f, 0f)
		});
		// Joins every line so the block is measured as a whole; when no text is given, params
		// makes m_text empty and the loop is skipped.
		string text = string.Empty;
		for (int i = 0; i < this.m_text.Length; i++)
		{
			text += this.m_text[i].str;
		}
		this.text_size = IRes2DManager.getStringSafeSize_Width(text, 10f, 400f);
		for (int j = 0; j < this.m_text.Length; j++)
		{
			// Each line gets a tenth of the measured size, so a result of 10 gives 1.
			this.m_text[j].size = this.text_size * 0.1f;
		}
		// Half the text height, which _draw subtracts from 240 so the block is centred on the
		// middle of the 480 layout.
		this.height_offset = IRes2DManager.getStringHeight(text, this.text_size) * 0.5f;
		this.m_is_gmenu_on = false;
		IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(2), 0);
	}

	public override void endFunc()
	{
		if (this.mode)
		{
			// A null callback is skipped, so the dialog can close without running any action.
			if (this.m_yes != null)
			{
				this.m_yes();
			}
		}
		else if (this.m_no != null)
		{
			this.m_no();
		}
	}

	public override void _inOutAnimetion()
	{
		this.m_anim.update();
	}

	public override bool _isInOutAnimetionEnd()
	{
		return this.m_anim.isEnd();
	}

	public override bool _isNormalAnime()
	{
		return this.touchflag_yes || this.touchflag_no;
	}

	/// <summary>
	/// If both buttons are touched in the same frame, the two effects share an animation and a
	/// speed, so the no block runs after the yes block in that call and mode ends false.
	/// </summary>
	public override void _updateNomralAnime()
	{
		if (this.touchflag_yes)
		{
			this.m_yeseffect.main(null);
			if (this.m_yeseffect.isEnd())
			{
				// Resetting sends the effect back to its start for the next time it is shown.
				this.m_yeseffect.reset();
				this.touchflag_yes = false;
				this.mode = true;
				this._returnAnimeStartFunc();
			}
		}
		if (this.touchflag_no)
		{
			this.m_noeffect.main(null);
			if (this.m_noeffect.isEnd())
			{
				this.m_noeffect.reset();
				this.touchflag_no = false;
				this.mode = false;
				this._returnAnimeStartFunc();
			}
		}
	}

	public override void _main(IResInput input)
	{
		this.m_base.main(null);
		this.m_ok.main(null);
		// The yes rect starts 140 left of centre; with a width of 720 that is x 220, m_ok's
		// position. The no rect at +44 gives 404, m_ng's.
		if (BattleButtonV3.CheckTouch(input, new Rect((float)(BattleSceneV3.v3_width / 2 - 140), 307f, 90f, 35f)))
		{
			this.touchflag_yes = true;
			IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
		}
		if (BattleButtonV3.CheckTouch(input, new Rect((float)(BattleSceneV3.v3_width / 2 + 44), 307f, 90f, 35f)))
		{
			this.touchflag_no = true;
			IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(3), 0);
		}
	}

	public override void _draw()
	{
		// The current offset is saved and restored at the end. The new one centres the 720 layout,
		// so a v3_width of 960 shifts it by 120.
		IRes.Math.Vector3 drawOffset = new IRes.Math.Vector3(IRes2DManager.m_drawOffset);
		IRes2DManager.m_drawOffset.set(IResSceneManager.getCameraOffset().x + (float)((BattleSceneV3.v3_width - 720) / 2), IResSceneManager.getCameraOffset().y, 0f);
		this.m_base.draw();
		// (360, 240) is the centre of the 720 by 480 layout, moved by the slide position.
		IRes2DManager.drawText(360f + this.QuestOpenCaution.pos.x, 240f - this.height_offset + this.QuestOpenCaution.pos.y, 0f, TextAnchor.UpperCenter, this.m_text);
		this.m_ok.draw(-(this.m_ok.pos.x - this.m_ok.pos.x / this.scale_x), -(this.m_ok.pos.y - this.m_ok.pos.y / this.scale_y));
		if (this.touchflag_yes)
		{
			this.m_yeseffect.draw(-(this.m_ok.pos.x - this.m_ok.pos.x / this.scale_x), -(this.m_ok.pos.y - this.m_ok.pos.y / this.scale_y));
		}
		this.m_ng.draw(-(this.m_ng.pos.x - this.m_ng.pos.x / this.scale_x), -(this.m_ng.pos.y - this.m_ng.pos.y / this.scale_y));
		if (this.touchflag_no)
		{
			this.m_noeffect.draw(-(this.m_ng.pos.x - this.m_ng.pos.x / this.scale_x), -(this.m_ng.pos.y - this.m_ng.pos.y / this.scale_y));
		}
		IRes2DManager.m_drawOffset = drawOffset;
	}

	public override void _returnAnimeStartFunc()
	{
		// Re-arms m_anim, so _isInOutAnimetionEnd reports false until the exit animation finishes.
		this.m_anim.end = false;
		this.m_anim.mode = 1;
		base._returnAnimeStartFunc();
	}

	public override bool _isGMenuUpperPriority()
	{
		return true;
	}

	public static CautionObjectYesNoV3 createAddObject(CautionObjectYesNoV3.CallBack yes, CautionObjectYesNoV3.CallBack no, params IResFontSystem.IResStringData[] text)
	{
		CautionObjectYesNoV3 cautionObject = new CautionObjectYesNoV3
		{
			m_yes = yes,
			m_no = no,
			m_text = text
		};
		cautionObject.init();
		return cautionObject;
	}

	public delegate void CallBack();
}
