/*
 * Runs a popup panel that slides in, offers four sort choices and a close button, plays a tap
 * effect on the chosen one and then reports the choice. _init links every sprite and touch area
 * into a parent chain under m_sort_base_anim, so moving that animation with m_sort_move carries
 * the whole panel. _main records a tap by raising a flag and setting m_index. _updateNomralAnime
 * plays the effect until it ends and then calls _returnAnimeStartFunc to re-arm m_sort_move.
 * endFunc hands m_index to the setup callback given at construction.
 */
using IRes;
using System;
using UnityEngine;

public class RootSortObject : GGeneObjectInterface
{
	/// <summary>
	/// Receives the chosen index: 0 to 3 for the four sort buttons, or -1 for close.
	/// </summary>
	public delegate void setup(int index);

	/// <summary>
	/// Defaults to 0 until a tap in _main changes it.
	/// </summary>
	public int m_index;

	public IRes_Object m_sort_base = new IRes_Object(new IRes.Math.Vector3(0f, 0f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f);

	public IRes_AnimeObject m_sort_base_anim = new IRes_AnimeObject(new IRes.Math.Vector3(0f, 0f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/recipe.bytes", new Color(1f, 1f, 1f, 1f), 29, 1f, true);

	public IRes_AnimeObject m_sort_close_anim = new IRes_AnimeObject(new IRes.Math.Vector3(547f, 16f, 0f), new IRes.Math.Vector3(0.75f, 0.75f, 1f), 0f, "menu/data/anim/close.bytes", new Color(1f, 1f, 1f, 1f), 0, 1f, true);

	/// <summary>
	/// One tap effect is shared by all four sort buttons, and _main replaces this starting position
	/// with the tapped button's position.
	/// </summary>
	public IRes_AnimeObject m_sort_anim_effect = new IRes_AnimeObject(new IRes.Math.Vector3(190f, 73f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/recipe.bytes", new Color(1f, 1f, 1f, 1f), 40, GameParameter.button_effect_speed, true);

	public IRes_AnimeObject m_sort_close_anim_effect = new IRes_AnimeObject(new IRes.Math.Vector3(0f, 0f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/close.bytes", new Color(1f, 1f, 1f, 1f), 1, GameParameter.button_effect_speed, true);

	/// <summary>
	/// The half-size vector (30, 30) matches this 60 by 60 square polygon, just as (80, 21) matches
	/// the 160 by 42 rectangles of the sort buttons.
	/// </summary>
	public IRes_UnityTouchState m_sort_close_touch = new IRes_UnityTouchState(new IRes.Math.Vector3(0f, 0f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, new Vector2(30f, 30f), -1, new Vector2[]
	{
		new Vector2(0f, 0f),
		new Vector2(60f, 0f),
		new Vector2(60f, 60f),
		new Vector2(0f, 60f)
	});

	public IRes_UnityTouchState m_sort_touch_01 = new IRes_UnityTouchState(new IRes.Math.Vector3(0f, 0f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, new Vector2(80f, 21f), -1, new Vector2[]
	{
		new Vector2(0f, 0f),
		new Vector2(160f, 0f),
		new Vector2(160f, 42f),
		new Vector2(0f, 42f)
	});

	/// <summary>
	/// The four sort buttons sit in a two by two grid, at x 190 or 375 and y 95 or 170.
	/// </summary>
	public IRes_AnimeObject m_sort_anim_01 = new IRes_AnimeObject(new IRes.Math.Vector3(190f, 95f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/recipe.bytes", new Color(1f, 1f, 1f, 1f), 37, 1f, true);

	public IRes_UnityTouchState m_sort_touch_02 = new IRes_UnityTouchState(new IRes.Math.Vector3(0f, 0f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, new Vector2(80f, 21f), -1, new Vector2[]
	{
		new Vector2(0f, 0f),
		new Vector2(160f, 0f),
		new Vector2(160f, 42f),
		new Vector2(0f, 42f)
	});

	public IRes_AnimeObject m_sort_anim_02 = new IRes_AnimeObject(new IRes.Math.Vector3(375f, 95f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/recipe.bytes", new Color(1f, 1f, 1f, 1f), 36, 1f, true);

	public IRes_UnityTouchState m_sort_touch_03 = new IRes_UnityTouchState(new IRes.Math.Vector3(0f, 0f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, new Vector2(80f, 21f), -1, new Vector2[]
	{
		new Vector2(0f, 0f),
		new Vector2(160f, 0f),
		new Vector2(160f, 42f),
		new Vector2(0f, 42f)
	});

	public IRes_AnimeObject m_sort_anim_03 = new IRes_AnimeObject(new IRes.Math.Vector3(190f, 170f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/recipe.bytes", new Color(1f, 1f, 1f, 1f), 39, 1f, true);

	public IRes_UnityTouchState m_sort_touch_04 = new IRes_UnityTouchState(new IRes.Math.Vector3(0f, 0f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, new Vector2(80f, 21f), -1, new Vector2[]
	{
		new Vector2(0f, 0f),
		new Vector2(160f, 0f),
		new Vector2(160f, 42f),
		new Vector2(0f, 42f)
	});

	public IRes_AnimeObject m_sort_anim_04 = new IRes_AnimeObject(new IRes.Math.Vector3(375f, 170f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/recipe.bytes", new Color(1f, 1f, 1f, 1f), 38, 1f, true);

	/// <summary>
	/// There is one flag per sort button, and any of them being set means the shared tap effect is
	/// playing.
	/// </summary>
	public bool m_sort_flag_01;

	public bool m_sort_flag_02;

	public bool m_sort_flag_03;

	public bool m_sort_flag_04;

	public bool m_sort_close_flag;

	public IRes_TransAnimeObject m_sort_move;

	/// <summary>
	/// May be null, in which case endFunc does nothing.
	/// </summary>
	protected RootSortObject.setup callback;

	public RootSortObject(RootSortObject.setup s)
	{
		this.callback = s;
	}

	public override void endFunc()
	{
		if (this.callback != null)
		{
			this.callback(this.m_index);
		}
	}

	public override void _init()
	{
		// Moves the base animation between the offsets (0, 550) and (0, -10), which are paired
		// with the times 0 and 15, at GameParameter.move_speed.
		this.m_sort_move = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, GameParameter.move_speed, this.m_sort_base_anim, 0, new float[]
		{
			0f,
			15f
		}, new Vector3[]
		{
			new Vector3(0f, 550f, 0f),
			new Vector3(0f, -10f, 0f)
		});
		// Each part takes its root's placement, so the buttons, close icon, effects and touch
		// areas all move with m_sort_base_anim. Each touch area is rooted at its own button
		// animation so the hit region follows the drawn button.
		this.m_sort_base_anim.root = this.m_sort_base;
		this.m_sort_close_anim.root = this.m_sort_base_anim;
		this.m_sort_anim_01.root = this.m_sort_base_anim;
		this.m_sort_anim_02.root = this.m_sort_base_anim;
		this.m_sort_anim_03.root = this.m_sort_base_anim;
		this.m_sort_anim_04.root = this.m_sort_base_anim;
		this.m_sort_touch_01.root = this.m_sort_anim_01;
		this.m_sort_touch_02.root = this.m_sort_anim_02;
		this.m_sort_touch_03.root = this.m_sort_anim_03;
		this.m_sort_touch_04.root = this.m_sort_anim_04;
		this.m_sort_anim_effect.root = this.m_sort_base_anim;
		this.m_sort_close_anim_effect.root = this.m_sort_close_anim;
		this.m_sort_close_touch.root = this.m_sort_close_anim;
	}

	public override void _main(IResInput input)
	{
		// The animations advance every frame before any touch is tested.
		this.m_sort_base_anim.main(null);
		this.m_sort_anim_01.main(null);
		this.m_sort_anim_02.main(null);
		this.m_sort_anim_03.main(null);
		this.m_sort_anim_04.main(null);
		this.m_sort_close_anim.main(null);
		// These checks are not exclusive. If several areas report touch-up in one frame, every
		// matching flag is set and m_index keeps the last match, and a close tap (-1) overrides
		// them all.
		if (this.m_sort_touch_01.isTouchUp(input))
		{
			this.m_sort_flag_01 = true;
			// Moves the shared effect onto the tapped button so it plays there.
			this.m_sort_anim_effect.pos = this.m_sort_anim_01.pos;
			IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
			this.m_index = 0;
		}
		if (this.m_sort_touch_02.isTouchUp(input))
		{
			this.m_sort_flag_02 = true;
			this.m_sort_anim_effect.pos = this.m_sort_anim_02.pos;
			IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
			this.m_index = 1;
		}
		if (this.m_sort_touch_03.isTouchUp(input))
		{
			this.m_sort_flag_03 = true;
			this.m_sort_anim_effect.pos = this.m_sort_anim_03.pos;
			IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
			this.m_index = 2;
		}
		if (this.m_sort_touch_04.isTouchUp(input))
		{
			this.m_sort_flag_04 = true;
			this.m_sort_anim_effect.pos = this.m_sort_anim_04.pos;
			IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
			this.m_index = 3;
		}
		if (this.m_sort_close_touch.isTouchUp(input))
		{
			this.m_sort_close_flag = true;
			this.m_index = -1;
			IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
		}
	}

	public override void _draw()
	{
		this.m_sort_base_anim.draw();
		this.m_sort_anim_01.draw();
		this.m_sort_anim_02.draw();
		this.m_sort_anim_03.draw();
		this.m_sort_anim_04.draw();
		this.m_sort_close_anim.draw();
		// Each effect is drawn only while its flag is set, after the panel parts.
		if (this.m_sort_flag_01 || this.m_sort_flag_02 || this.m_sort_flag_03 || this.m_sort_flag_04)
		{
			this.m_sort_anim_effect.draw();
		}
		if (this.m_sort_close_flag)
		{
			this.m_sort_close_anim_effect.draw();
		}
	}

	public override bool _isNormalAnime()
	{
		bool flag = true;
		// Because == binds tighter than ||, this is true when any of the five flags is set.
		return this.m_sort_flag_01 || this.m_sort_flag_02 || this.m_sort_flag_03 || this.m_sort_flag_04 || this.m_sort_close_flag == flag;
	}

	public override void _updateNomralAnime()
	{
		if (this.m_sort_flag_01 || this.m_sort_flag_02 || this.m_sort_flag_03 || this.m_sort_flag_04)
		{
			this.m_sort_anim_effect.main(null);
			// When the effect ends, all four flags clear together, the effect rewinds for the next
			// tap, and the panel's move animation is re-armed.
			if (this.m_sort_anim_effect.isEnd())
			{
				this.m_sort_flag_01 = (this.m_sort_flag_02 = (this.m_sort_flag_03 = (this.m_sort_flag_04 = false)));
				this.m_sort_anim_effect.reset();
				this._returnAnimeStartFunc();
			}
		}
		if (this.m_sort_close_flag)
		{
			this.m_sort_close_anim_effect.main(null);
			if (this.m_sort_close_anim_effect.isEnd())
			{
				this.m_sort_close_flag = false;
				this.m_sort_close_anim_effect.reset();
				this._returnAnimeStartFunc();
			}
		}
	}

	public override string getGuidanceText()
	{
		// Fixed Japanese guidance telling the user the list order can be changed and asking them
		// to choose a sort method.
		return "リストの並び順を変更できます。ソート方法を指定してください。";
	}

	public override bool _isInOutAnimetionEnd()
	{
		bool flag = true;
		// True once the slide animation has finished.
		return this.m_sort_move.isEnd() == flag;
	}

	public override void _inOutAnimetion()
	{
		this.m_sort_move.update();
	}

	public override void _returnAnimeStartFunc()
	{
		base._returnAnimeStartFunc();
		// Clearing end lets _isInOutAnimetionEnd report false again, and mode 1 sets how
		// m_sort_move plays on its next run through _inOutAnimetion.
		this.m_sort_move.end = false;
		this.m_sort_move.mode = 1;
	}
}
