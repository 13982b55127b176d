/*
 * A two-button caution popup slides in from below, waits for a touch, plays a press effect on the
 * chosen button, then slides out and runs the matching callback. CreateObj queues the construction
 * on IResSceneManager.m_callBack, so the object reaches MenuScene only when that queued lambda
 * runs, with both callbacks stored. _main ignores input until the slide transition reports its
 * end, turns a touch-up into a flag, and once the flagged effect finishes it stores the chosen
 * callback in result and starts the exit slide. endFunc then invokes result.
 */
using UnityEngine;
using System.Collections.Generic;
using PrilaLio;

public class Caution_Noticket : GGeneObjectInterface
{

	/// <summary>
	/// Root of the whole popup; cautionbase_tran moves only this object, and _draw adds its pos.y
	/// to the text position so the message slides with the graphics.
	/// </summary>
	public IRes_Object Caution_Bass = new IRes_Object(new IRes.Math.Vector3(0, 0, 0), new IRes.Math.Vector3(1, 1, 1), 0);
	public IRes_AnimeObject caution_waku = new IRes_AnimeObject(new IRes.Math.Vector3(0, 0, 0), new IRes.Math.Vector3(1, 1, 1), 0, "menu/data/anim/caution3.bytes", new Color(1, 1, 1, 1), 0, 1, true);
	/// <summary>
	/// Both button graphics are parented to caution_waku in _init, so these positions are relative
	/// to the frame, and they differ only in the animation sequence number.
	/// </summary>
	public IRes_AnimeObject caution_battle = new IRes_AnimeObject(new IRes.Math.Vector3(370, 303, 0), new IRes.Math.Vector3(1, 1, 1), 0, "menu/data/anim/caution3.bytes", new Color(1, 1, 1, 1), 6, 1, true);
	public IRes_AnimeObject caution_tolist = new IRes_AnimeObject(new IRes.Math.Vector3(210, 303, 0), new IRes.Math.Vector3(1, 1, 1), 0, "menu/data/anim/caution3.bytes", new Color(1, 1, 1, 1), 8, 1, true);
	/// <summary>
	/// Created in _init; their rectangles are fixed screen coordinates and do not follow
	/// Caution_Bass, which is harmless because touches are read only after the slide ends.
	/// </summary>
	public IResTouchButton catution_battle_button = null;
	public IResTouchButton catution_tolist_button = null;
	/// <summary>
	/// Parented to its button graphic in _init, so a zero position places it on that button; it is
	/// advanced in _main and drawn only while the matching flag is set.
	/// </summary>
	public IRes_AnimeObject catution_battle_effect = new IRes_AnimeObject(new IRes.Math.Vector3(0, 0, 0), new IRes.Math.Vector3(1, 1, 1), 0, "menu/data/anim/caution3.bytes", new Color(1, 1, 1, 1), 7, GameParameter.button_effect_speed, true);
	public IRes_AnimeObject catution_tolist_effect = new IRes_AnimeObject(new IRes.Math.Vector3(0, 0, 0), new IRes.Math.Vector3(1, 1, 1), 0, "menu/data/anim/caution3.bytes", new Color(1, 1, 1, 1), 7, GameParameter.button_effect_speed, true);
	/// <summary>
	/// Set on a touch-up and cleared when the effect finishes; while either is set, _main does not
	/// read new touches, so one press cannot start a second action.
	/// </summary>
	private bool catution_battle_button_flage = false;
	private bool catution_tolist_button_flage = false;
	public delegate void callback();
	/// <summary>
	/// CreateObj stores the "to list" action in callback1 and the battle action in callback2;
	/// result receives one of them and stays null if neither button finished.
	/// </summary>
	public callback callback1 = null;
	public callback callback2 = null;
	public callback result = null;

	public IRes_TransAnimeObject cautionbase_tran;

	IResFontSystem.IResStringData[] m_text;
	float height_offset;

	/// <summary>
	/// Nothing is constructed during this call; the lambda runs later from
	/// IResSceneManager.m_callBack and adds the popup to MenuScene.m_instance.
	/// </summary>
	public static void CreateObj(callback _tolist , callback _battle)
	{
		IResSceneManager.m_callBack.Add(() => {
			Caution_Noticket obj = new Caution_Noticket();
			obj.callback1 = _tolist;
			obj.callback2 = _battle;
			MenuScene.m_instance.addGGeneObject(obj);
		});
	}

	public override void _init () {
		caution_waku.root = Caution_Bass;
		caution_battle.root = caution_waku;
		caution_tolist.root = caution_waku;
		catution_battle_effect.root = caution_battle;
		catution_tolist_effect.root = caution_tolist;
		catution_battle_button = new IResTouchButton();
		catution_battle_button.Pos = new UnityEngine.Vector3(437, 323, 0);
		catution_battle_button.Width = 135;
		catution_battle_button.Height = 40;
		catution_battle_button.m_touchSe = 4;
		catution_tolist_button = new IResTouchButton();
		catution_tolist_button.Pos = new UnityEngine.Vector3(277, 323, 0);
		catution_tolist_button.Width = 135;
		catution_tolist_button.Height = 40;
		catution_battle_button.m_touchSe = 4;
		// Keyframes 0 and 20 move Caution_Bass from y 640 to y 0, sliding the popup in;
		// _returnAnimeStartFunc switches the mode to 1 for the exit.
		cautionbase_tran = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, GameParameter.move_speed, Caution_Bass, 0,
			 new float[]{ 0, 20 },
			 new UnityEngine.Vector3[]{
				new UnityEngine.Vector3( 0, 640, 0 ),
				new UnityEngine.Vector3( 0, 0, 0 )});

		List<IResFontSystem.IResStringData> texts = new List<IResFontSystem.IResStringData>();
		texts.Add(GameParameter.T("現在、どのミッションにもチャレンジしていませんが\n", 1f, Color.white));
		texts.Add(GameParameter.T("このままバトルを行いますか？\n", 1f, Color.white));
		texts.Add(GameParameter.T("\n", 1f, Color.white));
		texts.Add(GameParameter.T("\n", 1f, Color.white));
		texts.Add(GameParameter.T("Ｇコロシアムチケット\n", 1f, Color.white));
		// The ticket line shows the current count in yellow and one less in red, e.g. 5 gives "5 →
		// 4"; nothing here changes the stored count.
		texts.Add(GameParameter.T(GlobalDatas.m_userdata.m_coliseum.ToString(), 1f, Color.yellow));
		texts.Add(GameParameter.T(" → ", 1f, Color.white));
		texts.Add(GameParameter.T((GlobalDatas.m_userdata.m_coliseum - 1).ToString(), 1f, Color.red));
		m_text = texts.ToArray();
		// The pieces are joined and measured once so every piece gets the same size, stored scaled
		// by 0.1; height_offset is half the joined text's height, used in _draw to centre the
		// block vertically.
		string all = string.Empty;
		for (int i = 0; i < m_text.Length; ++i)
		{
			all += m_text[i].str;
		}
		float size = IRes2DManager.getStringSafeSize_Width(all,
			10.0f, 400.0f);
		for (int i = 0; i < m_text.Length; ++i)
		{
			m_text[i].size = size * 0.1f;
		}
		height_offset = IRes2DManager.getStringHeight(all, size) * 0.5f;

		m_is_gmenu_on = false;
		IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(2), 0);
	}

	public override void _main(IResInput input) {
		// Also blocks input during the exit slide, because _returnAnimeStartFunc clears
		// cautionbase_tran.end.
		if(!_isInOutAnimetionEnd())
		{
			return;
		}
		// A running effect is handled before any touch, and the list button is checked before the
		// battle button.
		if(catution_tolist_button_flage)
		{
			catution_tolist_effect.main(null);
			if(catution_tolist_effect.isEnd())
			{
				catution_tolist_button_flage = false;
				// result must be set before the exit starts, because endFunc is what runs it.
				result = callback1;

				_returnAnimeStartFunc();
			}
		}
		else if(catution_battle_button_flage)
		{
			catution_battle_effect.main(null);
			if(catution_battle_effect.isEnd())
			{
				catution_battle_button_flage = false;
				result = callback2;

				_returnAnimeStartFunc();
			}
		}
		else if(catution_tolist_button.isTouchUp(input))
		{
			catution_tolist_button_flage = true;
			IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
		}
		else if(catution_battle_button.isTouchUp(input))
		{
			catution_battle_button_flage = true;
			IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
		}

	}

	public override void _draw() {
		caution_waku.draw();
		caution_battle.draw();
		caution_tolist.draw();
		
		if(catution_battle_button_flage)
		{
			catution_battle_effect.draw();
		}
		if(catution_tolist_button_flage)
		{
			catution_tolist_effect.draw();
		}

		int render_num = m_text.Length;
		// While sliding in, Caution_Bass.pos.y moves from 640 to 0, so the text starts 640 units
		// lower and ends at 238 minus height_offset.
		IRes2DManager.drawText ( 355.0f, 238 - height_offset + Caution_Bass.pos.y,
			0.0f, UnityEngine.TextAnchor.UpperCenter, m_text);
	}

	public override void _inOutAnimetion() {
		cautionbase_tran.update();
	}

	public override bool _isInOutAnimetionEnd() {
		return( cautionbase_tran.isEnd() );
	}
	
	public override void _returnAnimeStartFunc() {
		cautionbase_tran.mode = 1;
		cautionbase_tran.end = false;
		base._returnAnimeStartFunc();
	}
	
	public override void endFunc() {

		if (result != null) {
			result();
		}
		
		base.endFunc();
	}

	public override int getDrawState() {
		return 16;
	}
	
	public override bool _isGMenuUpperPriority() {
		return true;
	}
	
}
