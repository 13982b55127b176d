/*
 * Runs the tutorial version of the force viewer. createObject builds the seven-slot force from
 * plain arrays, and the screen then guides the player to open the first unit's details. _main
 * moves through m_mode: first guide texts, then a wait for a tap on the first slot, then a
 * DetailTutorial panel with its own guide. Next come more guide texts, and finally the return
 * animation, whose end calls endFunc. DetailTutorial moves a finger hint between three x positions
 * about once a second while its guide text runs.
 */
using System;
using IRes;
using IRes.Math;
using UnityEngine;
using Vector2 = UnityEngine.Vector2;

public class ForceViewerTutorial : ForceViewer
{
	public ForceViewerTutorial()
	{
	}

	/// <summary>
	/// unitid, unitlv, charalv and opid must hold at least 6 entries and charaid at least 15,
	/// because slots 0 to 5 read charaid[i + 9].
	/// </summary>
	public static ForceViewerTutorial createObject(long[] unitid, byte[] unitlv, long[] charaid, byte[] charalv, long shipid, int shiplv, int shipopid, long shipcharaid, int shipcharalv, int[] opid, ForceViewer.FROMTYPE _from = ForceViewer.FROMTYPE.NONE, string user_name = "", string user_id = "", string user_rightness = "")
	{
		ForceViewerTutorial forceViewerTutorial = new ForceViewerTutorial();
		forceViewerTutorial.m_fromtype = _from;
		forceViewerTutorial.force = new MachineParameter[7];
		// Slots 0 to 5 are normal units: each gets charaid[i] and charaid[i + 9] as its two
		// character ids, so slot 2 uses charaid[2] and charaid[11].
		for (int i = 0; i < 6; i++)
		{
			forceViewerTutorial.force[i] = MachineParameter.createObjectNormal(unitid[i], (short)unitlv[i], false, charaid[i], (short)charalv[i], charaid[i + 9], 0L, 0L, opid[i], GameParameter.UNIT_TYPE.NORMAL_UNIT, 0, 0);
		}
		// Slot 6 is the ship. It takes shipcharaid plus charaid[6], [7] and [8], and it is the
		// only slot passed true.
		forceViewerTutorial.force[6] = MachineParameter.createObjectNormal(shipid, (short)shiplv, true, shipcharaid, (short)shipcharalv, charaid[6], charaid[7], charaid[8], shipopid, GameParameter.UNIT_TYPE.NORMAL_UNIT, 0, 0);
		// An empty string leaves a label unchanged, so each of the three labels is set only when a
		// value is given.
		if (user_name != string.Empty)
		{
			forceViewerTutorial.user_name.text = user_name;
			forceViewerTutorial.user_name.font.Set(IRes2DManager.getStringSafeSize_Width(user_name, 9f, 170f), 9f);
		}
		if (user_id != string.Empty)
		{
			forceViewerTutorial.user_id.text = user_id;
		}
		if (user_rightness != string.Empty)
		{
			forceViewerTutorial.user_rightness.text = user_rightness;
		}
		return forceViewerTutorial;
	}

	public override void _init()
	{
		base._init();
		this.m_navi = new TutorialNaviObject(TutorialTextDataBase.createTutorialText(new int[]
		{
			168,
			169,
			170
		}), null, false, true);
		this.m_navi.m_noAlpha = true;
		// The guide with texts 168 to 170 is placed at (0, 50, -10), and its OP_Potion is set to
		// (450, 480).
		this.m_navi.setMainPostion(new UnityEngine.Vector3(0f, 50f, -10f));
		this.m_navi.OP_Potion = new Vector2(450f, 480f);
	}

	public override void _main(IResInput input)
	{
		// The base viewer gets a newly built input object; the real input is used only by the
		// guide and gc_button.
		base._main(new IResInput());
		if (!this._isInOutAnimetionEnd())
		{
			return;
		}
		switch (this.m_mode)
		{
		case 0:
			if (!this.m_navi.getEndCheck())
			{
				this.m_navi.main(input);
				// When the guide reaches text index 1, a finger appears at (500, 40); the null
				// check keeps it from being rebuilt every frame.
				if (this.m_navi.m_text_no == 1 && this.m_finger == null)
				{
					this.m_finger = new FingerAnimObject(500f, 40f, 230f);
				}
				break;
			}
			this.m_mode = 1;
			this.m_finger = new FingerAnimObject(280f, 100f, 290f);
			break;
		case 1:
			if (this.gc_button.isTouchUp(input))
			{
				this.m_mode = 2;
				this.m_finger = null;
				// Mode is already 2 and the finger already cleared, so a slot-0 unit id of 0 just
				// skips opening the detail panel.
				if (this.force[0].m_unit.getID() == 0L)
				{
					return;
				}
				this.MS_detail(this.force[0].m_unit.getID(), this.force[0].m_unit.getLevel(), this.force[0].m_unit.getNowExp(), this.force[0].m_unit.getLevelcap(), this.force[0].m_unit.getRarity());
				return;
			}
			break;
		case 2:
			// Mode 2 runs on the next frame and starts guide texts 175 and 176 with a new finger,
			// then moves to mode 3.
			this.m_finger = new FingerAnimObject(500f, 40f, 230f);
			this.m_navi = new TutorialNaviObject(TutorialTextDataBase.createTutorialText(new int[]
			{
				175,
				176
			}), null, false, true);
			this.m_navi.m_noAlpha = true;
			this.m_navi.setMainPostion(new UnityEngine.Vector3(0f, 50f, -10f));
			this.m_navi.OP_Potion = new Vector2(450f, 480f);
			this.m_mode = 3;
			break;
		case 3:
			if (!this.m_navi.getEndCheck())
			{
				this.m_navi.main(input);
				break;
			}
			this.m_mode = 4;
			Debug.Log("startreturn");
			// Mode 4 has no case, so after this the method only updates the finger while the
			// return animation plays.
			this._returnAnimeStartFunc();
			break;
		default:
			break;
		}
		if (this.m_finger != null)
		{
			this.m_finger.main();
		}
	}

	private void MS_detail(long id, short lv, int exp, byte lv_cap, byte rarity)
	{
		// The panel opens by sliding down, using the unit id as a string. Its super-limit-break
		// flag comes from isSuperLimitBreak, given the rarity and level cap.
		ForceViewerTutorial.DetailTutorial o = new ForceViewerTutorial.DetailTutorial(new UnityEngine.Vector3(0f, 0f, 0f), DetaileObject3.START.SLIDE_DOWN, DetaileObject3.DATATYPE.ID_UNIT, id.ToString(), DetaileObject3.UP_BUTTON.DISPOSAL, DetaileObject3.CENTER_BUTTON.RECEIVE, null, null, null, 0, lv, exp, lv_cap, GameParameter.isSuperLimitBreak(rarity, lv_cap), true, false);
		IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(1), 0);
		MenuScene.m_instance.addGGeneObject(o);
	}

	public override void _draw()
	{
		base._draw();
		if (!this.m_navi.getEndCheck())
		{
			IRes2DManager.sendBuffer();
			this.m_navi.draw();
		}
		if (this.m_finger != null && this._isInOutAnimetionEnd())
		{
			this.m_finger.draw();
		}
	}

	/// <summary>
	/// When the return animation ends, the base handler runs first, then endFunc.
	/// </summary>
	public override void _returnAnimeEndFunc()
	{
		base._returnAnimeEndFunc();
		this.endFunc();
	}

	private TutorialNaviObject m_navi;

	private FingerAnimObject m_finger;

	private int m_mode;

	/// <summary>
	/// A 60x60 touch area at (260, 99), where the finger hint of mode 1 points.
	/// </summary>
	public IRes_Button gc_button = new IRes_Button(new IRes.Math.Vector3(260f, 99f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, new Vector2(60f, 60f), new Vector2(0f, 0f), 4, string.Empty, 0, 0, false, Color.white, string.Empty);

	private class DetailTutorial : DetaileTest3_ID
	{
		public DetailTutorial(UnityEngine.Vector3 _pos, DetaileObject3.START _start, DetaileObject3.DATATYPE _type, string _value, DetaileObject3.UP_BUTTON _b1, DetaileObject3.CENTER_BUTTON _b2, DetaileObject3.Callback _c1, DetaileObject3.Callback _c2, DetaileObject3.Callback _c3, byte _strengthen = 0, short _lv = 1, int _exp = 0, byte _level_cap = 0, bool _super_limit_break = false, bool _close = true, bool _show_lv_max = true) : base(_pos, _start, _type, _value, _b1, _b2, _c1, _c2, _c3, _strengthen, _lv, _exp, _level_cap, _super_limit_break, _close, _show_lv_max)
		{
		}

		public override void _init()
		{
			base._init();
			this.m_navi = new TutorialNaviObject(TutorialTextDataBase.createTutorialText(new int[]
			{
				171,
				172,
				173,
				174
			}), null, false, true);
			this.m_navi.m_noAlpha = true;
			this.m_navi.setMainPostion(new UnityEngine.Vector3(0f, 50f, -10f));
			this.m_navi.OP_Potion = new Vector2(-280f, 480f);
			this.m_finger = new FingerAnimObject(510f, 170f, 340f);
			// The finger is first placed at x 510 and is moved one second later.
			this.m_finger_time = DateTime.Now.AddSeconds(1.0);
		}

		public override void _main(IResInput input)
		{
			base._main(new IResInput());
			// The guide and finger logic wait until every animation of the panel has ended.
			if (!this.obj.m_animManager.isAllEnd())
			{
				return;
			}
			if (!this.m_navi.getEndCheck())
			{
				this.m_navi.main(input);
			}
			else
			{
				this.m_finger = null;
				// When the guide ends, the finger is cleared and m_end is set.
				this.m_end = true;
			}
			if (this.m_finger_time <= DateTime.Now)
			{
				int[] array = new int[]
				{
					510,
					545,
					580
				};
				// The index goes up before it is used, so the finger moves to x 545, then 580,
				// then back to 510, and so on.
				this.index++;
				if (this.index >= 3)
				{
					this.index = 0;
				}
				this.m_finger = new FingerAnimObject(array[this.index], 170f, 340f);
				this.m_finger_time = DateTime.Now.AddSeconds(1.0);
			}
		}

		public override void _draw()
		{
			base._draw();
			this.m_navi.draw();
			if (this.obj.m_animManager.isAllEnd() && this.m_finger != null)
			{
				this.m_finger.draw();
			}
		}

		private TutorialNaviObject m_navi;

		private FingerAnimObject m_finger;

		private DateTime m_finger_time;

		private int index;
	}
}
