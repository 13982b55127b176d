/*
 * Drives a modal caution dialog that slides up into view, waits for a button tap, the back key or
 * (for the single-button form) a tap anywhere, plays a press animation, slides back down and then
 * runs the callback chosen by the input. The static factories fill in text, callbacks and buttons,
 * then call init so the dialog starts fully below its resting place. The caller then runs main and
 * draw each frame until isEnd reports true. main steps through three phases: slide in, wait for
 * input and press animation, then slide out and invoke the callback. All per-frame positions
 * derive from m_base, the vertical offset that draw and main share.
 */
using System;
using IRes.Math;
using UnityEngine;
using UnityEngine.UI;
using Vector2 = UnityEngine.Vector2;
using Vector3 = IRes.Math.Vector3;
using Vector4 = IRes.Math.Vector4;
using Color = UnityEngine.Color;

/// <summary>
/// 警告オブジェクトクラス.
/// </summary>
public class CautionObject
{
	/// <summary>
	/// Shared sprite template that every factory copies into the dialog's panel, press-effect and
	/// button sprites, so it must be loaded before any factory is called.
	/// </summary>
	public static SpriteAnimeObject m_globalAnim = new SpriteAnimeObject();

	public delegate void Callback();

	/// <summary>
	/// Indexed by enter; index 0 is the yes/ok action and index 1 is the no action.
	/// </summary>
	public Callback[] m_callbacks;

	/// <summary>
	/// Drawn as one centred block; draw recolours black entries to white and blue to yellow in
	/// place, so the change persists in the caller's string data.
	/// </summary>
	public IResFontSystem.IResStringData[] Text;

	/// <summary>
	/// Factories must assign this before init, which loops over it.
	/// </summary>
	public IResTouchButton[] m_buttons;

	public Vector3 m_pos;

	public Vector3 m_scale = new Vector3(1f, 1f, 1f);

	private byte m_moveType;

	/// <summary>
	/// Vertical slide offset added to the panel, text and buttons: 480 is fully hidden below and 0
	/// is the resting position.
	/// </summary>
	private float m_base;

	protected bool m_end;

	/// <summary>
	/// Set once a choice has finished its press phase; main then switches from sliding in and
	/// waiting to sliding out.
	/// </summary>
	private bool m_endProcess;

	/// <summary>
	/// Index into m_callbacks of the choice that will be run after the slide-out.
	/// </summary>
	private int enter;

	/// <summary>
	/// When set, the input loop handles only button 0, so tapping the second button does nothing;
	/// the back key still picks index 1.
	/// </summary>
	private bool no_touch;

	/// <summary>
	/// 1 while the press animation plays after a choice; 0 otherwise.
	/// </summary>
	private int m_mode;

	private byte m_drawType;

	/// <summary>
	/// Marks the single-action form: its button is never drawn or hit-tested, and any tap in
	/// m_touch or the back key dismisses it.
	/// </summary>
	private bool no_button;

	private Matrix44 m_endMat = Matrix44.identity();

	/// <summary>
	/// Touch area spanning the whole 720×480 screen, used only by the no_button form to detect a
	/// tap anywhere.
	/// </summary>
	public IRes_UnityTouchState m_touch = new IRes_UnityTouchState(new Vector3(0f, 0f, 0f), new Vector3(1f, 1f, 1f), 0f, new Vector2(360f, 240f), -1, new Vector2[]
    {
        new Vector2(0f, 0f),
        new Vector2(720f, 0f),
        new Vector2(720f, 480f),
        new Vector2(0f, 480f)
    });

	/// <summary>
	/// Panel sprite, drawn at sequence 0 and shifted by m_base.
	/// </summary>
	private SpriteAnimeObject m_anim = new SpriteAnimeObject();

	/// <summary>
	/// Press-effect sprite, placed over the chosen button and switched to sequence 4 when a choice
	/// is made.
	/// </summary>
	private SpriteAnimeObject m_anim2 = new SpriteAnimeObject();

	public CautionObject()
	{
	}

	/// <summary>
	/// Starts the dialog hidden: with m_base at 480 each button sits at y = 304 + 480 = 784 until
	/// main slides it up.
	/// </summary>
	public virtual void init()
	{
		this.m_base = 480f;
		this.m_endProcess = false;
		for (int i = 0; i < this.m_buttons.Length; i++)
		{
			this.m_buttons[i].Pos.y = 304f + this.m_base;
		}
	}

	public void update()
	{
	}

	/// <summary>
	/// Update hook attached by createTransAnim and createScaleAnim; it only forwards to update.
	/// </summary>
	public void updateAnim(IResAnimetionObject anim)
	{
		this.update();
	}

	/// <summary>
	/// Call once per frame. Slide-in takes 12 frames (480 / 40), the wait lasts until input, then
	/// slide-out takes another 12 frames before the callback runs.
	/// </summary>
	public virtual void main(IResInput input)
	{
		// While the press effect plays, no other input is read; the no_button form skips the
		// animation and moves to slide-out on the next frame.
		if (this.m_mode == 1)
		{
			this.m_anim2.Update();
			if (this.m_anim2.isEnd() || this.no_button)
			{
				this.m_mode = 0;
				this.m_endProcess = true;
			}
			return;
		}
		if (!this.m_endProcess)
		{
			if (this.m_base > 0f)
			{
				// The sound plays only on the first slide-in frame, while m_base still holds its
				// starting value of 480.
				if (this.m_base == 480f && IResSceneManager.m_soundManager != null)
				{
					IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(2), 0);
				}
				// Steps 40 per frame and clamps at 0, so the wait branch's test m_base > 0 fails
				// exactly once it arrives.
				this.m_base -= 40f;
				if (this.m_base < 0f)
				{
					this.m_base = 0f;
				}
				for (int i = 0; i < this.m_buttons.Length; i++)
				{
					this.m_buttons[i].Pos.y = 304f + this.m_base + IResSceneManager.getCameraOffset().y;
				}
			}
			else
			{
				this.m_base = 0f;
				for (int i = 0; i < this.m_buttons.Length; i++)
				{
					this.m_buttons[i].Pos.y = 304f + this.m_base + IResSceneManager.getCameraOffset().y;
				}
				for (int i = 0; i < this.m_buttons.Length; i++)
				{
					// For i = 0 this always passes; later buttons are handled only when no_touch
					// is off.
					if (i <= 0 || !this.no_touch)
					{
						if (this.no_button)
						{
							break;
						}
						this.m_buttons[i].Pos.y = 304f + this.m_base;
						// The outer test catches the second button or the back key on a
						// multi-button dialog and routes both to the else branch (choice 1);
						// otherwise a tap on button i selects i. On a one-button dialog the back
						// key selects that button here.
						if (this.m_buttons.Length <= 1 || (i != 1 || !this.m_buttons[1].isTouchUp(input)) && !input.isBackKey())
						{
							if (this.m_buttons[i].isTouchUp(input) || input.isBackKey())
							{
								if (this.m_drawType == 0)
								{
									this.m_anim2.ChangeSeq((short)4);
								}
								else
								{
									this.m_anim2.ChangeSeq((short)4);
								}
								this.m_buttons[i].Pos.y = 304f + this.m_base + IResSceneManager.getCameraOffset().y;
								this.m_anim2.m_pos.Set(this.m_buttons[i].Pos.x, this.m_buttons[i].Pos.y, this.m_buttons[i].Pos.z - 1f);
								this.m_anim2.Update();
								this.enter = i;
								this.m_mode = 1;
							}
						}
						else
						{
							// Back key or second-button tap: places the press effect over button i
							// but always records choice 1, so the back key means "no".
							if (this.m_drawType == 0)
							{
								this.m_anim2.ChangeSeq((short)4);
							}
							else
							{
								this.m_anim2.ChangeSeq((short)4);
							}
							this.m_buttons[i].Pos.y = 304f + this.m_base + IResSceneManager.getCameraOffset().y;
							this.m_anim2.m_pos.Set(this.m_buttons[i].Pos.x, this.m_buttons[i].Pos.y, this.m_buttons[i].Pos.z - 1f);
							this.m_anim2.Update();
							this.enter = 1;
							this.m_mode = 1;
						}
                        m_buttons[i].Pos.y = 304f + m_base + IResSceneManager.getCameraOffset().y;
					}
				}
				// Dismissal for the no_button form once the panel has finished sliding in; it
				// always selects callback 0.
				if (this.m_base == 0f && this.no_button && (this.m_touch.isTouchUp(input) || input.isBackKey()))
				{
					this.enter = 0;
					this.m_mode = 1;
				}
			}
		}
		else if (this.m_base < 480f)
		{
			// Mirrors the slide-in: 40 per frame up to 480, with buttons following the same
			// offset.
			this.m_base += 40f;
			if (this.m_base > 480f)
			{
				this.m_base = 480f;
			}
			for (int i = 0; i < this.m_buttons.Length; i++)
			{
				this.m_buttons[i].Pos.y = 304f + this.m_base + IResSceneManager.getCameraOffset().y;
			}
		}
		else if (this.m_callbacks[this.enter] != null)
		{
			// The callback runs only after the panel is fully hidden, and is cleared so it fires
			// once. If the selected entry is null, nothing further happens and isEnd stays false.
			this.m_callbacks[this.enter]();
			this.m_callbacks[this.enter] = null;
			this.m_end = true;
		}
	}

	public virtual bool isEnd()
	{
		return this.m_end;
	}

	public virtual void draw()
	{
		IRes2DManager.textBufferDraw();
		// The depth clear covers a 720×960 area so the dialog draws above earlier content.
		IRes2DManager.clearDepth(0f, 0f, 720f, 960f, 500f);
		if (!this.m_end)
		{
			// Full-screen 720×480 overlay shifted by the camera's y offset, drawn until the dialog
			// has finished.
			IRes2DManager.drawSprite(string.Empty, 0f, 0f, 720f, 480f, 0f, Matrix44.createTranslate(0f, IResSceneManager.getCameraOffset().y, 0f), 0f, 0f, 0f, 0.5f, 0f, 0f, 0f, 0f);
		}
		if (this.m_anim.m_player != null)
		{
			if (this.m_drawType == 0)
			{
				// The panel moves with m_base, so it slides in step with the text and buttons.
				this.m_anim.drawSetSequenceAndTime(0, 0f, Matrix44.createTranslate(0f, this.m_base + IResSceneManager.getCameraOffset().y, 0f));
			}
			else
			{
				this.m_anim.drawSetSequenceAndTime(0, 0f, Matrix44.createTranslate(0f, this.m_base + IResSceneManager.getCameraOffset().y, 0f));
			}
		}
		if (this.Text != null)
		{
			for (int num = 0; num < this.Text.Length; num++)
			{
				if (this.Text[num] != null)
				{
					// This recolours stored data, so after the first frame the factories' black
					// text stays white.
					if (this.Text[num].color == Color.black)
					{
						this.Text[num].color = Color.white;
					}
					if (this.Text[num].color == Color.blue)
					{
						this.Text[num].color = Color.yellow;
					}
				}
			}
			// Text is centred at (360, 240) plus the slide and camera offsets, e.g. y = 720 at the
			// start of slide-in with zero camera offset.
			IRes2DManager.drawText(360f, 240f + this.m_base + IResSceneManager.getCameraOffset().y, 0f, TextAnchor.MiddleCenter, this.Text);
		}
		// The press effect is drawn only during mode 1, on top of the buttons.
		if (!this.no_button)
		{
			IResTouchButton[] buttons = this.m_buttons;
			for (int i = 0; i < buttons.Length; i++)
			{
				buttons[i].draw();
			}
			if (this.m_mode == 1)
			{
				this.m_anim2.Draw();
			}
		}
	}

	/// <summary>
	/// Builds a translation animation starting from m_pos and m_scale; pos must have at least as
	/// many entries as key, which are paired by index.
	/// </summary>
	public IResAnimetionObject createTransAnim(float[] key, Vector3[] pos)
	{
		IResAnimetionObject iResAnimetionObject = new IResAnimetionObject(new Vector4(this.m_pos.x, this.m_pos.y, this.m_pos.z, 1f), new Vector4(0f, 0f, 0f, 0f), new Vector4(this.m_scale.x, this.m_scale.y, this.m_scale.z, 1f), new Vector4(0.5f, 0.5f, 0.5f, 1f));
		// Each key time becomes one translation keyframe with w set to 1.
		for (int i = 0; i < key.Length; i++)
		{
			iResAnimetionObject.addTransAnim(new IResAnimetionObject.KeyState(key[i], new Vector4(pos[i].x, pos[i].y, pos[i].z, 1f)));
		}
		iResAnimetionObject.setUpdateCallBack(new IResAnimetionObject.updateCallBack(this.updateAnim));
		return iResAnimetionObject;
	}

	/// <summary>
	/// Same as createTransAnim but adds scale keyframes; scale must be at least as long as key.
	/// </summary>
	public IResAnimetionObject createScaleAnim(float[] key, Vector3[] scale)
	{
		IResAnimetionObject iResAnimetionObject = new IResAnimetionObject(new Vector4(this.m_pos.x, this.m_pos.y, this.m_pos.z, 1f), new Vector4(0f, 0f, 0f, 0f), new Vector4(this.m_scale.x, this.m_scale.y, this.m_scale.z, 1f), new Vector4(0.5f, 0.5f, 0.5f, 1f));
		for (int i = 0; i < key.Length; i++)
		{
			iResAnimetionObject.addScaleAnim(new IResAnimetionObject.KeyState(key[i], new Vector4(scale[i].x, scale[i].y, scale[i].z, 1f)));
		}
		iResAnimetionObject.setUpdateCallBack(new IResAnimetionObject.updateCallBack(this.updateAnim));
		return iResAnimetionObject;
	}

	/// <summary>
	/// Two-button dialog: buttons 90×38 centred at x 220 and 404, y 304, with sprite sequences 3
	/// and 2. The text line and caption line start black, which draw shows as white.
	/// </summary>
	public static CautionObject createYesNoObject(string text, Callback yes, Callback no, string capital = "", byte type = 0)
	{
		CautionObject cautionObject = new CautionObject();
		cautionObject.m_anim.copy(CautionObject.m_globalAnim);
		cautionObject.m_anim2.copy(CautionObject.m_globalAnim);
		cautionObject.m_pos.set(0f, 480f, -10f);
		cautionObject.Text = new IResFontSystem.IResStringData[2]
		{
			IResFontSystem.IResStringData.createObject(text, 0.9f, Color.black),
			IResFontSystem.IResStringData.createObject(capital, 0.9f, Color.black)
		};
		cautionObject.m_callbacks = new Callback[2]
		{
			yes,
			no
		};
		cautionObject.m_buttons = new IResTouchButton[2]
		{
			new IResTouchButton(),
			new IResTouchButton()
		};
		cautionObject.m_buttons[0].Pos.Set(220f, 304f, -1f);
		cautionObject.m_buttons[1].Pos.Set(404f, 304f, -1f);
		cautionObject.m_buttons[0].Width = 90f;
		cautionObject.m_buttons[1].Width = 90f;
		cautionObject.m_buttons[0].Height = 38f;
		cautionObject.m_buttons[1].Height = 38f;
		cautionObject.m_buttons[0].Text = "はい";
		cautionObject.m_buttons[0].m_touchSe = 4;
		cautionObject.m_buttons[1].Text = "いいえ";
		cautionObject.m_buttons[1].m_touchSe = 3;
		cautionObject.m_buttons[0].m_type = IResTouchButton.Type.Solid;
		cautionObject.m_buttons[1].m_type = IResTouchButton.Type.Solid;
		// Each button gets its own copy of the template so their sequences stay independent.
		SpriteAnimeObject spriteAnimeObject = new SpriteAnimeObject();
		spriteAnimeObject.copy(CautionObject.m_globalAnim);
		spriteAnimeObject.ChangeSeq(3);
		cautionObject.m_buttons[0].noTouchIndex = 3;
		cautionObject.m_buttons[0].onTouchIndex = 3;
		spriteAnimeObject.Update();
		cautionObject.m_buttons[0].setSpriteAnime(spriteAnimeObject, 0f, 0f, false, false);
		SpriteAnimeObject spriteAnimeObject2 = new SpriteAnimeObject();
		spriteAnimeObject2.copy(CautionObject.m_globalAnim);
		spriteAnimeObject2.ChangeSeq(2);
		cautionObject.m_buttons[1].noTouchIndex = 2;
		cautionObject.m_buttons[1].onTouchIndex = 2;
		spriteAnimeObject2.Update();
		cautionObject.m_buttons[1].setSpriteAnime(spriteAnimeObject2, 0f, 0f, false, false);
		// init comes after the buttons exist because it positions them; update does no work.
		cautionObject.init();
		cautionObject.update();
		// Stored after init; init does not read it.
		cautionObject.m_drawType = type;
		return cautionObject;
	}

	/// <summary>
	/// Same yes/no dialog with no_touch set, so only the first button reacts to taps.
	/// </summary>
	public static CautionObject createYesNoObjectTutorial(string text, Callback yes, Callback no, string capital = "", byte type = 0)
	{
		CautionObject cautionObject = CautionObject.createYesNoObject(text, yes, no, capital, type);
		cautionObject.no_touch = true;
		return cautionObject;
	}

	/// <summary>
	/// Single-action dialog: one button is created but hidden, and a tap anywhere or the back key
	/// runs ok.
	/// </summary>
	public static CautionObject createCheckBoxObject(string text, string button, Callback ok, string capital = "")
	{
		CautionObject cautionObject = new CautionObject();
		cautionObject.m_anim.copy(CautionObject.m_globalAnim);
		cautionObject.m_anim2.copy(CautionObject.m_globalAnim);
		cautionObject.m_pos.set(0f, 480f, -10f);
		cautionObject.Text = new IResFontSystem.IResStringData[2]
		{
			IResFontSystem.IResStringData.createObject(text, 0.9f, Color.black),
			IResFontSystem.IResStringData.createObject(capital, 0.9f, Color.black)
		};
		cautionObject.m_buttons = new IResTouchButton[1]
		{
			new IResTouchButton()
		};
		cautionObject.m_callbacks = new Callback[1]
		{
			ok
		};
		cautionObject.no_button = true;
		cautionObject.init();
		cautionObject.update();
		return cautionObject;
	}

	/// <summary>
	/// Variant taking ready-made string data, which is used as given and recoloured in place by
	/// draw.
	/// </summary>
	public static CautionObject createYesNoObject(Callback yes, Callback no, params IResFontSystem.IResStringData[] text)
	{
		CautionObject cautionObject = new CautionObject();
		cautionObject.m_anim.copy(CautionObject.m_globalAnim);
		cautionObject.m_anim2.copy(CautionObject.m_globalAnim);
		cautionObject.m_pos.set(0f, 480f, -10f);
		cautionObject.Text = text;
		cautionObject.m_callbacks = new Callback[2]
		{
			yes,
			no
		};
		cautionObject.m_buttons = new IResTouchButton[2]
		{
			new IResTouchButton(),
			new IResTouchButton()
		};
		cautionObject.m_buttons[0].Text = "はい";
		cautionObject.m_buttons[0].m_touchSe = 4;
		cautionObject.m_buttons[1].Text = "いいえ";
		cautionObject.m_buttons[1].m_touchSe = 3;
		cautionObject.m_buttons[0].Pos.Set(220f, 304f, -1f);
		cautionObject.m_buttons[1].Pos.Set(404f, 304f, -1f);
		cautionObject.m_buttons[0].Width = 90f;
		cautionObject.m_buttons[1].Width = 90f;
		cautionObject.m_buttons[0].Height = 38f;
		cautionObject.m_buttons[1].Height = 38f;
		cautionObject.m_buttons[0].m_type = IResTouchButton.Type.Solid;
		cautionObject.m_buttons[1].m_type = IResTouchButton.Type.Solid;
		SpriteAnimeObject spriteAnimeObject = new SpriteAnimeObject();
		spriteAnimeObject.copy(CautionObject.m_globalAnim);
		spriteAnimeObject.ChangeSeq(3);
		spriteAnimeObject.Update();
		cautionObject.m_buttons[0].setSpriteAnime(spriteAnimeObject, 0f, 0f, false, false);
		cautionObject.m_buttons[0].noTouchIndex = 3;
		cautionObject.m_buttons[0].onTouchIndex = 3;
		SpriteAnimeObject spriteAnimeObject2 = new SpriteAnimeObject();
		spriteAnimeObject2.copy(CautionObject.m_globalAnim);
		spriteAnimeObject2.ChangeSeq(2);
		spriteAnimeObject2.Update();
		cautionObject.m_buttons[1].setSpriteAnime(spriteAnimeObject2, 0f, 0f, false, false);
		cautionObject.m_buttons[1].noTouchIndex = 2;
		cautionObject.m_buttons[1].onTouchIndex = 2;
		cautionObject.init();
		cautionObject.update();
		return cautionObject;
	}

	/// <summary>
	/// Tutorial form of the string-data variant; only the first button reacts to taps.
	/// </summary>
	public static CautionObject createYesNoObjectTutorial(Callback yes, Callback no, params IResFontSystem.IResStringData[] text)
	{
		CautionObject cautionObject = CautionObject.createYesNoObject(yes, no, text);
		cautionObject.no_touch = true;
		return cautionObject;
	}

	/// <summary>
	/// String-data form of the single-action dialog.
	/// </summary>
	public static CautionObject createCheckBoxObject(Callback ok, params IResFontSystem.IResStringData[] text)
	{
		CautionObject cautionObject = new CautionObject();
		cautionObject.m_anim.copy(CautionObject.m_globalAnim);
		cautionObject.m_anim2.copy(CautionObject.m_globalAnim);
		cautionObject.m_pos.set(0f, 480f, -10f);
		cautionObject.Text = text;
		cautionObject.m_buttons = new IResTouchButton[1]
		{
			new IResTouchButton()
		};
		cautionObject.m_callbacks = new Callback[1]
		{
			ok
		};
		cautionObject.no_button = true;
		cautionObject.init();
		cautionObject.update();
		return cautionObject;
	}

	/// <summary>
	/// Same as the string-data yes/no dialog, except that the buttons are 40 units further right,
	/// at x 260 and 444.
	/// </summary>
	public static CautionObject createYesNoObject2(Callback yes, Callback no, byte moveType = 0, params IResFontSystem.IResStringData[] text)
	{
		CautionObject cautionObject = new CautionObject();
		cautionObject.m_moveType = 0;
		cautionObject.m_anim.copy(CautionObject.m_globalAnim);
		cautionObject.m_anim2.copy(CautionObject.m_globalAnim);
		cautionObject.m_pos.set(0f, 480f, -10f);
		cautionObject.Text = text;
		cautionObject.m_callbacks = new Callback[2]
		{
			yes,
			no
		};
		cautionObject.m_buttons = new IResTouchButton[2]
		{
			new IResTouchButton(),
			new IResTouchButton()
		};
		cautionObject.m_buttons[0].Text = "はい";
		cautionObject.m_buttons[0].m_touchSe = 4;
		cautionObject.m_buttons[1].Text = "いいえ";
		cautionObject.m_buttons[1].m_touchSe = 3;
		cautionObject.m_buttons[0].Pos.Set(260f, 304f, -1f);
		cautionObject.m_buttons[1].Pos.Set(444f, 304f, -1f);
		cautionObject.m_buttons[0].Width = 90f;
		cautionObject.m_buttons[1].Width = 90f;
		cautionObject.m_buttons[0].Height = 38f;
		cautionObject.m_buttons[1].Height = 38f;
		cautionObject.m_buttons[0].m_type = IResTouchButton.Type.Solid;
		cautionObject.m_buttons[1].m_type = IResTouchButton.Type.Solid;
		SpriteAnimeObject spriteAnimeObject = new SpriteAnimeObject();
		spriteAnimeObject.copy(CautionObject.m_globalAnim);
		spriteAnimeObject.ChangeSeq(3);
		spriteAnimeObject.Update();
		cautionObject.m_buttons[0].setSpriteAnime(spriteAnimeObject, 0f, 0f, false, false);
		cautionObject.m_buttons[0].noTouchIndex = 3;
		cautionObject.m_buttons[0].onTouchIndex = 3;
		SpriteAnimeObject spriteAnimeObject2 = new SpriteAnimeObject();
		spriteAnimeObject2.copy(CautionObject.m_globalAnim);
		spriteAnimeObject2.ChangeSeq(2);
		spriteAnimeObject2.Update();
		cautionObject.m_buttons[1].setSpriteAnime(spriteAnimeObject2, 0f, 0f, false, false);
		cautionObject.m_buttons[1].noTouchIndex = 2;
		cautionObject.m_buttons[1].onTouchIndex = 2;
		cautionObject.init();
		cautionObject.update();
		return cautionObject;
	}
}
