/*
 * Runs a panel of sort buttons plus a close button that slides in, built on the IRes scene-object
 * framework through the GGeneObjectInterface overrides. _init builds the slide animation and
 * parents every touch area and effect under the panel base. _main polls touches each frame, sets a
 * press flag and records the chosen sort in m_index. While any flag is set, _isNormalAnime returns
 * true and _draw shows the press effect; _updateNomralAnime plays that effect to its end, clears
 * the flags and calls _returnAnimeStartFunc to rearm the slide. endFunc finally hands m_index to
 * the callback given to the constructor.
 */
using System;

using IRes;
using IRes.Math;

using UnityEngine;

using Vector3 = IRes.Math.Vector3;

class ChallengeListSortObject : GGeneObjectInterface
{
	/// <summary>
	/// Receives the sort index chosen in _main; endFunc invokes it with m_index, which is still -1
	/// if no sort button was released since construction.
	/// </summary>
	public delegate void setup(int index);
	protected ChallengeListSortObject.setup callback;


	/// <summary>
	/// Per-button press flags; each is set on touch-up in _main and all ten are cleared together in
	/// _updateNomralAnime once the press effect finishes. Their numbers match the touch areas, not
	/// the order they are declared in.
	/// </summary>
	public bool challenge_list_sort_botton_flag_05 = false;
	public bool challenge_list_sort_botton_flag_06 = false;
	public bool challenge_list_sort_botton_flag_03 = false;
	public bool challenge_list_sort_botton_flag_04 = false;
	public bool challenge_list_sort_botton_flag_09 = false;
	public bool challenge_list_sort_botton_flag_10 = false;
	public bool challenge_list_sort_botton_flag_07 = false;
	public bool challenge_list_sort_botton_flag_08 = false;
	public bool challenge_list_sort_botton_flag_02 = false;
	public bool challenge_list_sort_botton_flag_01 = false;
	public bool challenge_list_sort_close_botton_flag = false;
	/// <summary>
	/// Slide animation for the panel base, created in _init; it stays null until then, so the
	/// in/out methods need _init to have run first.
	/// </summary>
	public IRes_TransAnimeObject challenge_list_sort_move = null;

	/// <summary>
	/// Top of the hierarchy; _init makes challenge_list_sort_base its child, and every other object
	/// hangs off the base or the close button, so moving the base carries them all.
	/// </summary>
	public IRes_Object challenge_list_sort = new IRes_Object( new Vector3(0.00f,0.00f, 0.00f),new Vector3(1.00f,1.00f, 1.00f), 0.00f);
	public IRes_AnimeObject challenge_list_sort_base = new IRes_AnimeObject(new Vector3(0.00f,0.00f, 0.00f),new Vector3(1.00f,1.00f, 1.00f), 0.00f, "menu/data/anim/gcolo4.bytes", new UnityEngine.Color(1.00f, 1.00f, 1.00f, 1.00f), 28, 1.00f, true);
	public IRes_AnimeObject challenge_list_sort_close_botton = new IRes_AnimeObject(new Vector3(547.00f,16.00f, 0.00f),new Vector3(0.75f,0.75f, 1.00f), 0.00f, "menu/data/anim/close.bytes", new UnityEngine.Color(1.00f, 1.00f, 1.00f, 1.00f), 0, 1.00f, true);
	/// <summary>
	/// The close hit area is a 60 by 60 polygon, twice the 30 by 30 first Vector2, and lies under
	/// the close button because _init parents it there.
	/// </summary>
	public IRes_UnityTouchState challenge_list_sort_close_botton_touch = new IRes_UnityTouchState( new Vector3(0.00f,0.00f, 0.00f),new Vector3(1.00f,1.00f, 1.00f), 0.00f, new UnityEngine.Vector2(30.00f, 30.00f),-1,new UnityEngine.Vector2[]{ new UnityEngine.Vector2(0.00f, 0.00f),new UnityEngine.Vector2(60.00f, 0.00f),new UnityEngine.Vector2(60.00f, 60.00f),new UnityEngine.Vector2(0.00f, 60.00f)});
	/// <summary>
	/// One press effect shared by all sort buttons; _main copies the released touch area's position
	/// into it, so this starting position is overwritten when a button is pressed.
	/// </summary>
	public IRes_AnimeObject challenge_list_sort_botton_effect = new IRes_AnimeObject(new Vector3(190.00f,73.00f, 0.00f),new Vector3(1.00f,1.00f, 1.00f), 0.00f, "menu/data/anim/gcolo3.bytes", new UnityEngine.Color(1.00f, 1.00f, 1.00f, 1.00f), 94, GameParameter.button_effect_speed, true);
	/// <summary>
	/// Each sort hit area is a 160 by 42 polygon, twice the 80 by 21 first Vector2; the areas sit
	/// in two columns at x 190 and 375, in rows at y 95, 170, 245, 320 and 341.
	/// </summary>
	public IRes_UnityTouchState challenge_list_sort_botton_touch_10 = new IRes_UnityTouchState( new Vector3(375.00f,341.00f, 0.00f),new Vector3(1.00f,1.00f, 1.00f), 0.00f, new UnityEngine.Vector2(80.00f, 21.00f),-1,new UnityEngine.Vector2[]{ new UnityEngine.Vector2(0.00f, 0.00f),new UnityEngine.Vector2(160.00f, 0.00f),new UnityEngine.Vector2(160.00f, 42.00f),new UnityEngine.Vector2(0.00f, 42.00f)});
	public IRes_UnityTouchState challenge_list_sort_botton_touch_09 = new IRes_UnityTouchState( new Vector3(190.00f,341.00f, 0.00f),new Vector3(1.00f,1.00f, 1.00f), 0.00f, new UnityEngine.Vector2(80.00f, 21.00f),-1,new UnityEngine.Vector2[]{ new UnityEngine.Vector2(0.00f, 0.00f),new UnityEngine.Vector2(160.00f, 0.00f),new UnityEngine.Vector2(160.00f, 42.00f),new UnityEngine.Vector2(0.00f, 42.00f)});
	public IRes_AnimeObject challenge_list_sort_close_botton_effect = new IRes_AnimeObject(new Vector3(0.00f,0.00f, 0.00f),new Vector3(1.00f,1.00f, 1.00f), 0.00f, "menu/data/anim/close.bytes", new UnityEngine.Color(1.00f, 1.00f, 1.00f, 1.00f), 1, GameParameter.button_effect_speed, true);
	public IRes_UnityTouchState challenge_list_sort_botton_touch_01 = new IRes_UnityTouchState( new Vector3(190.00f,95.00f, 0.00f),new Vector3(1.00f,1.00f, 1.00f), 0.00f, new UnityEngine.Vector2(80.00f, 21.00f),-1,new UnityEngine.Vector2[]{ new UnityEngine.Vector2(0.00f, 0.00f),new UnityEngine.Vector2(160.00f, 0.00f),new UnityEngine.Vector2(160.00f, 42.00f),new UnityEngine.Vector2(0.00f, 42.00f)});
	public IRes_UnityTouchState challenge_list_sort_botton_touch_07 = new IRes_UnityTouchState( new Vector3(190.00f,320.00f, 0.00f),new Vector3(1.00f,1.00f, 1.00f), 0.00f, new UnityEngine.Vector2(80.00f, 21.00f),-1,new UnityEngine.Vector2[]{ new UnityEngine.Vector2(0.00f, 0.00f),new UnityEngine.Vector2(160.00f, 0.00f),new UnityEngine.Vector2(160.00f, 42.00f),new UnityEngine.Vector2(0.00f, 42.00f)});
	public IRes_UnityTouchState challenge_list_sort_botton_touch_06 = new IRes_UnityTouchState( new Vector3(375.00f,245.00f, 0.00f),new Vector3(1.00f,1.00f, 1.00f), 0.00f, new UnityEngine.Vector2(80.00f, 21.00f),-1,new UnityEngine.Vector2[]{ new UnityEngine.Vector2(0.00f, 0.00f),new UnityEngine.Vector2(160.00f, 0.00f),new UnityEngine.Vector2(160.00f, 42.00f),new UnityEngine.Vector2(0.00f, 42.00f)});
	public IRes_UnityTouchState challenge_list_sort_botton_touch_05 = new IRes_UnityTouchState( new Vector3(190.00f,245.00f, 0.00f),new Vector3(1.00f,1.00f, 1.00f), 0.00f, new UnityEngine.Vector2(80.00f, 21.00f),-1,new UnityEngine.Vector2[]{ new UnityEngine.Vector2(0.00f, 0.00f),new UnityEngine.Vector2(160.00f, 0.00f),new UnityEngine.Vector2(160.00f, 42.00f),new UnityEngine.Vector2(0.00f, 42.00f)});
	public IRes_UnityTouchState challenge_list_sort_botton_touch_04 = new IRes_UnityTouchState( new Vector3(375.00f,170.00f, 0.00f),new Vector3(1.00f,1.00f, 1.00f), 0.00f, new UnityEngine.Vector2(80.00f, 21.00f),-1,new UnityEngine.Vector2[]{ new UnityEngine.Vector2(0.00f, 0.00f),new UnityEngine.Vector2(160.00f, 0.00f),new UnityEngine.Vector2(160.00f, 42.00f),new UnityEngine.Vector2(0.00f, 42.00f)});
	public IRes_UnityTouchState challenge_list_sort_botton_touch_02 = new IRes_UnityTouchState( new Vector3(375.00f,95.00f, 0.00f),new Vector3(1.00f,1.00f, 1.00f), 0.00f, new UnityEngine.Vector2(80.00f, 21.00f),-1,new UnityEngine.Vector2[]{ new UnityEngine.Vector2(0.00f, 0.00f),new UnityEngine.Vector2(160.00f, 0.00f),new UnityEngine.Vector2(160.00f, 42.00f),new UnityEngine.Vector2(0.00f, 42.00f)});
	public IRes_UnityTouchState challenge_list_sort_botton_touch_03 = new IRes_UnityTouchState( new Vector3(190.00f,170.00f, 0.00f),new Vector3(1.00f,1.00f, 1.00f), 0.00f, new UnityEngine.Vector2(80.00f, 21.00f),-1,new UnityEngine.Vector2[]{ new UnityEngine.Vector2(0.00f, 0.00f),new UnityEngine.Vector2(160.00f, 0.00f),new UnityEngine.Vector2(160.00f, 42.00f),new UnityEngine.Vector2(0.00f, 42.00f)});
	public IRes_UnityTouchState challenge_list_sort_botton_touch_08 = new IRes_UnityTouchState( new Vector3(375.00f,320.00f, 0.00f),new Vector3(1.00f,1.00f, 1.00f), 0.00f, new UnityEngine.Vector2(80.00f, 21.00f),-1,new UnityEngine.Vector2[]{ new UnityEngine.Vector2(0.00f, 0.00f),new UnityEngine.Vector2(160.00f, 0.00f),new UnityEngine.Vector2(160.00f, 42.00f),new UnityEngine.Vector2(0.00f, 42.00f)});

	/// <summary>
	/// Sort index passed to the callback; _main writes 0 to 7, and a close press leaves the last
	/// value in place.
	/// </summary>
	public int m_index = -1;
	public ChallengeListSortObject (ChallengeListSortObject.setup s)
	{
		this.callback = s;
	}
	/// <summary>
	/// Reports the selection to the constructor's callback; a null callback skips the report.
	/// </summary>
	public override void endFunc()
	{
		if (this.callback != null) {
			this.callback (m_index);
		}
	}
	public override void _init()
	{
		// Keys 0 and 20 move the base from offset (0,480,0) to the origin, so the panel slides 480
		// units along y into its resting place.
		challenge_list_sort_move = new IRes_TransAnimeObject( IRes_Animetion.PlayType.Normal, GameParameter.move_speed, this.challenge_list_sort_base, 0, new float[2]{ 0, 20 }, new UnityEngine.Vector3[]{ new UnityEngine.Vector3( 0.00f, 480.00f, 0.00f),new UnityEngine.Vector3( 0.00f, 0.00f, 0.00f)});

		// These parent links must exist before _main or _draw runs, because each child is tied to
		// its root and follows it as the base slides.
		challenge_list_sort_base.root = this.challenge_list_sort;
		challenge_list_sort_close_botton.root = this.challenge_list_sort_base as IRes_Object;
		challenge_list_sort_botton_touch_08.root = this.challenge_list_sort_base as IRes_Object;
		// The close touch area and close effect hang under the close button rather than the base,
		// so they sit at the button's (547,16) offset.
		challenge_list_sort_close_botton_touch.root = this.challenge_list_sort_close_botton as IRes_Object;
		challenge_list_sort_botton_effect.root = this.challenge_list_sort_base as IRes_Object;
		challenge_list_sort_botton_touch_10.root = this.challenge_list_sort_base as IRes_Object;
		challenge_list_sort_botton_touch_09.root = this.challenge_list_sort_base as IRes_Object;
		challenge_list_sort_botton_touch_04.root = this.challenge_list_sort_base as IRes_Object;
		challenge_list_sort_botton_touch_05.root = this.challenge_list_sort_base as IRes_Object;
		challenge_list_sort_botton_touch_03.root = this.challenge_list_sort_base as IRes_Object;
		challenge_list_sort_botton_touch_02.root = this.challenge_list_sort_base as IRes_Object;
		challenge_list_sort_close_botton_effect.root = this.challenge_list_sort_close_botton as IRes_Object;
		challenge_list_sort_botton_touch_07.root = this.challenge_list_sort_base as IRes_Object;
		challenge_list_sort_botton_touch_01.root = this.challenge_list_sort_base as IRes_Object;
		challenge_list_sort_botton_touch_06.root = this.challenge_list_sort_base as IRes_Object;
	}

	public override void _main(IResInput input)
	{
		// Base and close button animations advance every frame before the touch checks.
		challenge_list_sort_base.main(null);
		challenge_list_sort_close_botton.main(null);
		// Indices run column by column: touch_01, 03, 05 and 07 in the left column give 0 to 3,
		// and touch_02, 04, 06 and 08 in the right column give 4 to 7. The checks are separate
		// ifs, so if two release in one frame the later check wins m_index and the effect
		// position, while both flags stay set.
		if (challenge_list_sort_botton_touch_01.isTouchUp (input)) {
			this.challenge_list_sort_botton_flag_01 = true;
			// Copying the touch position lines the effect up on the pressed button because both
			// share the base as root.
			this.challenge_list_sort_botton_effect.pos = this.challenge_list_sort_botton_touch_01.pos;
			IResSceneManager.m_soundManager.playSe( GameParameter.createSePath( 4 ), 0 );
			m_index = 0;
		}
		if (challenge_list_sort_botton_touch_02.isTouchUp (input)) {
			this.challenge_list_sort_botton_flag_02 = true;
			this.challenge_list_sort_botton_effect.pos = this.challenge_list_sort_botton_touch_02.pos;
			IResSceneManager.m_soundManager.playSe( GameParameter.createSePath( 4 ), 0 );
			m_index = 4;
		}
		if (challenge_list_sort_botton_touch_03.isTouchUp (input)) {
			this.challenge_list_sort_botton_flag_03 = true;
			this.challenge_list_sort_botton_effect.pos = this.challenge_list_sort_botton_touch_03.pos;
			IResSceneManager.m_soundManager.playSe( GameParameter.createSePath( 4 ), 0 );
			m_index = 1;
		}
		if (challenge_list_sort_botton_touch_04.isTouchUp (input)) {
			this.challenge_list_sort_botton_flag_04 = true;
			this.challenge_list_sort_botton_effect.pos = this.challenge_list_sort_botton_touch_04.pos;
			IResSceneManager.m_soundManager.playSe( GameParameter.createSePath( 4 ), 0 );
			m_index = 5;
		}
		if (challenge_list_sort_botton_touch_05.isTouchUp (input)) {
			this.challenge_list_sort_botton_flag_05 = true;
			this.challenge_list_sort_botton_effect.pos = this.challenge_list_sort_botton_touch_05.pos;
			IResSceneManager.m_soundManager.playSe( GameParameter.createSePath( 4 ), 0 );
			m_index = 2;
		}
		if (challenge_list_sort_botton_touch_06.isTouchUp (input)) {
			this.challenge_list_sort_botton_flag_06 = true;
			this.challenge_list_sort_botton_effect.pos = this.challenge_list_sort_botton_touch_06.pos;
			IResSceneManager.m_soundManager.playSe( GameParameter.createSePath( 4 ), 0 );
			m_index = 6;
		}
		if (challenge_list_sort_botton_touch_07.isTouchUp (input)) {
			this.challenge_list_sort_botton_flag_07 = true;
			this.challenge_list_sort_botton_effect.pos = this.challenge_list_sort_botton_touch_07.pos;
			IResSceneManager.m_soundManager.playSe( GameParameter.createSePath( 4 ), 0 );
			m_index = 3;
		}
		if (challenge_list_sort_botton_touch_08.isTouchUp (input)) {
			this.challenge_list_sort_botton_flag_08 = true;
			this.challenge_list_sort_botton_effect.pos = this.challenge_list_sort_botton_touch_08.pos;
			IResSceneManager.m_soundManager.playSe( GameParameter.createSePath( 4 ), 0 );
			m_index = 7;
		}
		// Closing sets only its own flag and leaves m_index as it was.
		if (challenge_list_sort_close_botton_touch.isTouchUp (input)) {
			this.challenge_list_sort_close_botton_flag = true;
			IResSceneManager.m_soundManager.playSe( GameParameter.createSePath( 4 ), 0 );
		}
	}

	public override void _draw()
	{
		challenge_list_sort_base.draw();
		challenge_list_sort_close_botton.draw();
		// The shared effect is drawn from the press until _updateNomralAnime finishes it and
		// clears the flags.
		if (challenge_list_sort_botton_flag_01 || challenge_list_sort_botton_flag_02 || challenge_list_sort_botton_flag_03 || challenge_list_sort_botton_flag_04 || challenge_list_sort_botton_flag_05 || challenge_list_sort_botton_flag_06 || challenge_list_sort_botton_flag_07 || challenge_list_sort_botton_flag_08 || challenge_list_sort_botton_flag_09 || challenge_list_sort_botton_flag_10) {
			challenge_list_sort_botton_effect.draw();
		}
		if (challenge_list_sort_close_botton_flag) {
			challenge_list_sort_close_botton_effect.draw();
		}
	}

	/// <summary>
	/// Returns true while any press flag, sort or close, is set; comparing with wk_bool gives the
	/// same result as testing the flags directly.
	/// </summary>
	public override bool _isNormalAnime()
	{
		bool wk_bool = true;
		return (challenge_list_sort_botton_flag_01 == wk_bool || challenge_list_sort_botton_flag_02 == wk_bool || challenge_list_sort_botton_flag_03 == wk_bool || challenge_list_sort_botton_flag_04 == wk_bool || challenge_list_sort_botton_flag_05 == wk_bool || challenge_list_sort_botton_flag_06 == wk_bool || challenge_list_sort_botton_flag_07 == wk_bool || challenge_list_sort_botton_flag_08 == wk_bool || challenge_list_sort_botton_flag_09 == wk_bool || challenge_list_sort_botton_flag_10 == wk_bool || challenge_list_sort_close_botton_flag == wk_bool);
	}

	public override void _updateNomralAnime()
	{
		// Steps the shared effect each call; when it ends, all sort flags drop together, the
		// effect is reset so it replays on the next press, and _returnAnimeStartFunc rearms the
		// slide.
		if (challenge_list_sort_botton_flag_01 || challenge_list_sort_botton_flag_02 || challenge_list_sort_botton_flag_03 || challenge_list_sort_botton_flag_04 || challenge_list_sort_botton_flag_05 || challenge_list_sort_botton_flag_06 || challenge_list_sort_botton_flag_07 || challenge_list_sort_botton_flag_08 || challenge_list_sort_botton_flag_09 || challenge_list_sort_botton_flag_10) {
			challenge_list_sort_botton_effect.main(null);
			if (challenge_list_sort_botton_effect.isEnd()) {
				challenge_list_sort_botton_flag_01 = challenge_list_sort_botton_flag_02 = challenge_list_sort_botton_flag_03 = challenge_list_sort_botton_flag_04 = challenge_list_sort_botton_flag_05 = false;
				challenge_list_sort_botton_flag_06 = challenge_list_sort_botton_flag_07 = challenge_list_sort_botton_flag_08 = challenge_list_sort_botton_flag_09 = challenge_list_sort_botton_flag_10 = false;
				challenge_list_sort_botton_effect.reset();

				_returnAnimeStartFunc();
			}
		}

		// Close follows the same pattern with its own effect, so a sort press and a close press in
		// one frame each finish separately and may each call _returnAnimeStartFunc.
		if (challenge_list_sort_close_botton_flag) {
			challenge_list_sort_close_botton_effect.main (null);
			if(challenge_list_sort_close_botton_effect.isEnd())
			{
				this.challenge_list_sort_close_botton_flag = false;
				challenge_list_sort_close_botton_effect.reset();
				_returnAnimeStartFunc();
			}
		}
	}

	/// <summary>
	/// Fixed Japanese prompt saying the list order can be changed and asking for a sort method.
	/// </summary>
	public override string getGuidanceText()
	{
		return "リストの並び順を変更できます。ソート方法を指定してください。";
	}

	/// <summary>
	/// True once the slide animation reports its end; throws a NullReferenceException if _init has
	/// not created it.
	/// </summary>
	public override bool _isInOutAnimetionEnd()
	{
		bool wk_bool = true;
		return (this.challenge_list_sort_move.isEnd() == wk_bool);
	}

	/// <summary>
	/// Advances the slide animation by one update per call.
	/// </summary>
	public override void _inOutAnimetion( )
	{
		this.challenge_list_sort_move.update();
	}

	public override void _returnAnimeStartFunc()
	{
		base._returnAnimeStartFunc();
		// Clearing end lets _isInOutAnimetionEnd return false again so the slide can play anew,
		// with mode set to 1 after the base handler has run.
		this.challenge_list_sort_move.end = false;
		this.challenge_list_sort_move.mode = 1;
	}
}
