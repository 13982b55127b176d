/*
 * Sets up and runs the tutorial's match confirmation screen, using fixed sample units and
 * characters. _init fills the player's panel with hard-coded thumbnails and with attack and
 * defence totals. _main steps m_mode from 0 to 4: guide text, then a wait for a tap on the
 * invisible button, then the button effect, then opening the tutorial battle. The opponent info
 * passed to the constructor is kept and handed on to that battle scene. _draw puts the guide, the
 * finger and the effect above the base screen.
 */
using System;
using IRes;
using IRes.Math;
using UnityEngine;
using Vector2 = UnityEngine.Vector2;

public class ColiseumConformTutorial : ColiseumConform
{
	public ColiseumConformTutorial(ColiseumOpponent.OpponentUserInfo _userinfo) : base(MenuScene.m_instance, _userinfo)
	{
		this.userinfo = _userinfo;
	}

	public override void _init()
	{
		// The guide shows tutorial texts 126 and 127 and is created before base._init() runs.
		this.m_navi = new TutorialNaviObject(TutorialTextDataBase.createTutorialText(new int[]
		{
			126,
			127
		}), null, false, true);
		this.m_navi.m_noAlpha = true;
		this.m_navi.setMainPostion(new Vector2(0f, -250f));
		this.m_navi.OP_Potion = new Vector2(450f, 480f);
		base._init();
		// These assignments come after base._init(), so the fixed unit, option-part (id 0) and
		// character thumbnails replace what the base screen set for the player.
		this.gc_c_selfinfo_ms.path = GameParameter.createUnitThumbnailPath(30000125L, true);
		this.gc_c_selfinfo_op.path = GameParameter.createOptionPartThumbnailPath(0L, true);
		this.gc_c_selfinfo_ch.path = GameParameter.createCharaThumbnailPath(40000102L, true, false);
		MSObject msobject = MSObject.createObjectNoSave(30000125L, 10, 0, GameParameter.UNIT_TYPE.NORMAL_UNIT, 0);
		MSObject msobject2 = MSObject.createObjectNoSave(30000301L, 10, 0, GameParameter.UNIT_TYPE.NORMAL_UNIT, 0);
		MSObject msobject3 = MSObject.createObjectNoSave(30000201L, 10, 0, GameParameter.UNIT_TYPE.NORMAL_UNIT, 0);
		WSObject wsobject = WSObject.createObjectNoSave(20000105L, 10, 0, GameParameter.UNIT_TYPE.NORMAL_UNIT, 0);
		CharaObject charaObject = CharaObject.createObjectNoSave(40000102L, 10, 0);
		CharaObject charaObject2 = CharaObject.createObjectNoSave(40000301L, 10, 0);
		CharaObject charaObject3 = CharaObject.createObjectNoSave(40000201L, 10, 0);
		// Attack is the ship's weapon power, plus each of the three units' weapon power, plus one
		// matching character stat per unit: close, far and middle power in that order.
		int val = wsobject.getWeaponPower() + msobject.getWeaponPower() + charaObject.getPower_Close() + msobject2.getWeaponPower() + charaObject2.getPower_Far() + msobject3.getWeaponPower() + charaObject3.getPower_Middle();
		// Defence adds up the same seven objects, using the defence value of each.
		int val2 = wsobject.getDefence() + msobject.getDefence() + charaObject.getDefence() + msobject2.getDefence() + charaObject2.getDefence() + msobject3.getDefence() + charaObject3.getDefence();
		this.gc_c_selfinfo_att_t.text = val.ToString();
		this.gc_c_selfinfo_def_t.text = val2.ToString();
		// The font size comes from getStringSafeSize_Width, given the text, 8f and 70f; the second
		// size stays at 8f.
		this.gc_c_selfinfo_def_t.font.Set(IRes2DManager.getStringSafeSize_Width(this.gc_c_selfinfo_def_t.text, 8f, 70f), 8f);
		this.gc_c_selfinfo_att_t.font.Set(IRes2DManager.getStringSafeSize_Width(this.gc_c_selfinfo_att_t.text, 8f, 70f), 8f);
		this.subself = false;
		this.gc_c_selfinfo_op.pos = new IRes.Math.Vector3(164f, 41f, 0f);
	}

	public override void _main(IResInput input)
	{
		// The base screen gets a newly built input object instead of the real one, while the real
		// input goes only to the guide and the tutorial button.
		base._main(new IResInput());
		// This runs every frame after base._main, so the user id label stays fixed whatever the
		// base screen writes.
		this.gc_c_userinfo_userid_t.text = "00000000";
		if (!this._isInOutAnimetionEnd())
		{
			return;
		}
		switch (this.m_mode)
		{
		// While the guide is still running, the method returns early, so the finger is not updated
		// in this mode.
		case 0:
			if (!this.m_navi.getEndCheck())
			{
				this.m_navi.main(input);
				return;
			}
			this.m_finger = new FingerAnimObject(550f, 260f, 330f);
			this.m_mode = 1;
			break;
		case 1:
			if (this.gc_button.isTouchUp(input))
			{
				this.m_mode = 2;
				break;
			}
			break;
		case 2:
			// The effect only advances and is only drawn while in mode 2; once it finishes, the
			// battle is opened on the next frame.
			this.gc_effect.main(null);
			if (this.gc_effect.isEnd())
			{
				this.m_mode = 3;
				break;
			}
			break;
		case 3:
			// The tutorial battle scene receives the opponent info kept by the constructor; mode 4
			// then falls to the default branch, which does nothing.
			this.cleanallobj = true;
			this.m_finger = null;
			MenuScene.m_instance.addSubScene(new MenuScene.MenuSubScene[]
			{
				new TutorialCoBattleScene(MenuScene.m_instance, this.userinfo)
			});
			this.m_mode = 4;
			break;
		default:
			return;
		}
		if (this.m_finger != null)
		{
			this.m_finger.main();
		}
	}

	public override void _draw()
	{
		base._draw();
		// The finger is drawn first, then the buffer is flushed so the guide draws above it.
		if (this.m_finger != null)
		{
			this.m_finger.draw();
		}
		if (!this.m_navi.getEndCheck())
		{
			IRes2DManager.sendBuffer();
			this.m_navi.draw();
		}
		if (this.m_mode == 2)
		{
			this.gc_effect.draw();
		}
	}

	private TutorialNaviObject m_navi;

	private FingerAnimObject m_finger;

	private int m_mode;

	private bool m_finger_flage;

	/// <summary>
	/// The effect sits almost on top of gc_button, so it plays over the spot the player taps.
	/// </summary>
	public IRes_AnimeObject gc_effect = new IRes_AnimeObject(new IRes.Math.Vector3(524f, 222f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/gcolo2.bytes", new Color(1f, 1f, 1f, 1f), 30, GameParameter.button_effect_speed, true);

	/// <summary>
	/// The colour has zero alpha, so the button is an invisible 200x116 touch area.
	/// </summary>
	public IRes_Button gc_button = new IRes_Button(new IRes.Math.Vector3(520f, 218f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, new Vector2(200f, 116f), new Vector2(0f, 0f), 4, "nopath", 0, 0, false, new Color(1f, 1f, 1f, 0f), string.Empty);

	private ColiseumOpponent.OpponentUserInfo userinfo;
}
