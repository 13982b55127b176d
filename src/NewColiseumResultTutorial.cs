/*
 * Plays a scripted colosseum result screen with no server call. startConnect returns null, and
 * _init builds a fixed matchup result that holds one cleared mission card, fixed player texts and
 * stats computed from sample units. _main walks an in-animation chain from the title through the
 * self view and user view to the mission view. It then shows navigation text, replaces it with a
 * finger pointer and waits for the top button, whose effect ends by handing
 * TutorialEndColiseumScene to clearAddScene. _draw follows the same state, and two nested classes
 * narrow the base mission views to the single card and add navigation text.
 */
using UnityEngine;
using System;
using static PrilaLio.GameConnectProt;

/// <summary>
/// コロニー対戦結果
/// </summary>
public class NewColiseumResultTutorial : NewColiseumResult
{
	/// <summary>
	/// Navigation text shown after the mission card arrives; it is null before it is created and
	/// again once it ends.
	/// </summary>
	TutorialNaviObject m_navi = null;
	/// <summary>
	/// Pointer animation created when the navigation text ends; _draw both advances it and draws
	/// it.
	/// </summary>
	FingerAnimObject m_finger = null;

	int m_mode = 0;
	public NewColiseumResultTutorial( NextParam p)
		: base(MenuScene.m_instance, p)
    {
	}

	public override void _init()
	{
		// No connection is made; the result is built locally below instead of being fetched.
		m_connect = false;

		// The item array is empty; the result carries only the one mission card set up below.
		result = new PrilaLio.GameConnectProt.matchup_result_R();
		result.make_item_array(0);

		//Gmission関係
		result.make_gcm_card_data_list(1);
		result.gcm_card_data_list[0].gcm_user_card_id = "0000";
		// One mission card with state 3, rank id 6 and 0 of 3 retries used; end_time is the
		// current local time in the same yyyy:MM:dd:HH:mm shape as validity_time.
		result.gcm_card_data_list[0].state = 3;
		result.gcm_card_data_list[0].gcm_rank_id = 6;
		result.gcm_card_data_list[0].validity_time = "2020:12:31:23:59";
		result.gcm_card_data_list[0].end_time = DateTime.Now.ToString("yyyy:MM:dd:HH:mm");
		result.gcm_card_data_list[0].limit_time = string.Empty;
		result.gcm_card_data_list[0].retry_num = 0;
		result.gcm_card_data_list[0].max_retry_num = 3;

		// Two rewards are set; only their ids and counts are filled, while the name array is only
		// sized.
		result.gcm_card_data_list[0].r_num = 2;
		result.gcm_card_data_list[0].make_reward_appli_item_id(2);
		result.gcm_card_data_list[0].make_reward_item_num(2);
		result.gcm_card_data_list[0].make_reward_item_name(2);
		result.gcm_card_data_list[0].reward_appli_item_id[0] = 50010001;
		result.gcm_card_data_list[0].reward_item_num[0] = 40;
		result.gcm_card_data_list[0].reward_appli_item_id[1] = 50020001;
		result.gcm_card_data_list[0].reward_item_num[1] = 1;

		// One win condition, already met at 1 of 1 wins, with a designation entry that holds zero
		// item ids.
		result.gcm_card_data_list[0].d_num = 1;
		result.gcm_card_data_list[0].make_max_win(1);
		result.gcm_card_data_list[0].make_win(1);
		result.gcm_card_data_list[0].make_text(1);
		result.gcm_card_data_list[0].make_designation_array(1);
		result.gcm_card_data_list[0].max_win[0] = 1;
		result.gcm_card_data_list[0].win[0] = 1;
		result.gcm_card_data_list[0].text[0] = ("勝利する(1勝)");
		result.gcm_card_data_list[0].designation_array[0] = new designation_data();
		result.gcm_card_data_list[0].designation_array[0].num = 0;
		result.gcm_card_data_list[0].designation_array[0].make_appli_item_id(0);

		// Captures the current colony level into the inherited m_tempClassLevel.
		m_tempClassLevel = GlobalDatas.m_userdata.m_colonyLevel;

		// All result figures are zero or a dash, and the point gauge text reads 0/10.
		self_view.gc_r_winpoint_t.text = "0";
		self_view.gc_r_winpones_t.text = "0";
		self_view.gc_r_winexppoint_t.text = "0";
		self_view.gc_r_left_lvpoint_t.text = "-";
		self_view.gc_r_gpoint_t.text = "0/" + "10";
		self_view.gc_r_left_exppoint_t.text = "-";

		MenuScene.m_instance.on_menu = false;

		// Slides the result root from x 800 to 0 over keyframes 0 to 30; update is called once
		// here before the TITLEIN step in _main keeps advancing it.
		InOutAnime = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, GameParameter.move_speed, ColiseumResult, 0, new float[] { 0, 30 }, new Vector3[] { new Vector3(800, 0, 0), Vector3.zero });
		InOutAnime.update();

		// Builds a parent chain: the title sits under the result root, and the effect, line and
		// title-text objects sit under the title.
		gc_r_title.root = ColiseumResult;
		gc_down_c_list_effect.root = gc_r_title;
		gc_titile_result.root = gc_r_title;
		gc_down_line.root = gc_r_title;
		gc_down_top_effect.root = gc_r_title;
		gc_down_m_card_list_effect.root = gc_r_title;

		gc_down_machup_effect.root = gc_r_title;
		// The self view slides from x 800 to 0 by keyframe 40 and holds at y 100 until keyframe
		// 60.
		self_view.inoutAnime = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, GameParameter.move_speed, self_view.Result_SelfView, 0, new float[] { 0, 40, 60 }, new Vector3[] { new Vector3(800, 100, 0), new Vector3(0, 100, 0), new Vector3(0, 100, 0) });
		self_view.inoutAnime.update();

		// Each text is assigned before its font size is computed, because the size call takes the
		// assigned text as its argument.
		self_view.gc_r_selfinfo_lv_t.text = ColosseumParam.getClassLevel(GlobalDatas.m_userdata.m_colosseum_level).ToString();
		self_view.gc_r_selfinfo_lvname_t.text = ColosseumParam.getClassName(GlobalDatas.m_userdata.m_colosseum_level);
		self_view.gc_r_selfinfo_lvname_t.font.Set(IRes2DManager.getStringSafeSize_Width(self_view.gc_r_selfinfo_lvname_t.text, 8, 70), 8);
		self_view.gc_r_selfinfo_name_t.text = GlobalDatas.m_userdata.m_userName;
		self_view.gc_r_selfinfo_name_t.font.Set(IRes2DManager.getStringSafeSize_Width(self_view.gc_r_selfinfo_name_t.text, 10, 170), 10);
		self_view.gc_r_selfinfo_id_t.text = LocalSaveData.getUserID().ToString();
		self_view.gc_r_selfinfo_id_t.font.Set(IRes2DManager.getStringSafeSize_Width(self_view.gc_r_selfinfo_id_t.text, 10, 110), 10);
		self_view.gc_r_selfinfo_ms.path = GameParameter.createUnitThumbnailPath(30000125L, true);
		self_view.gc_r_selfinfo_op.path = GameParameter.createOptionPartThumbnailPath(0L, true);
		self_view.gc_r_selfinfo_ch.path = GameParameter.createCharaThumbnailPath(40000102L, true, false);

		MSObject unit1 = MSObject.createObjectNoSave(30000125, 10, 0, GameParameter.UNIT_TYPE.NORMAL_UNIT, 0);
		MSObject unit2 = MSObject.createObjectNoSave(30000301, 10, 0, GameParameter.UNIT_TYPE.NORMAL_UNIT, 0);
		MSObject unit3 = MSObject.createObjectNoSave(30000201, 10, 0, GameParameter.UNIT_TYPE.NORMAL_UNIT, 0);
		WSObject unit4 = WSObject.createObjectNoSave(20000105, 10, 0, GameParameter.UNIT_TYPE.NORMAL_UNIT, 0);
		CharaObject chara1 = CharaObject.createObjectNoSave(40000102, 10, 0);
		CharaObject chara2 = CharaObject.createObjectNoSave(40000301, 10, 0);
		CharaObject chara3 = CharaObject.createObjectNoSave(40000201, 10, 0);
		// Attack adds the weapon power of all four units to one power per character: close for the
		// first, far for the second and middle for the third. Defence sums all seven defences.
		int mAtt = unit4.getWeaponPower() + unit1.getWeaponPower() + chara1.getPower_Close()
			+ unit2.getWeaponPower() + chara2.getPower_Far() + unit3.getWeaponPower() + chara3.getPower_Middle();
		int mDef = unit4.getDefence() + unit1.getDefence() + chara1.getDefence()
			+ unit2.getDefence() + chara2.getDefence() + unit3.getDefence() + chara3.getDefence();
		self_view.gc_r_selfinfo_att_t.text = mAtt.ToString();
		self_view.gc_r_selfinfo_def_t.text = mDef.ToString();
		self_view.gc_r_selfinfo_def_t.font.Set(IRes2DManager.getStringSafeSize_Width(self_view.gc_r_selfinfo_def_t.text, 8, 70), 8);
		self_view.gc_r_selfinfo_att_t.font.Set(IRes2DManager.getStringSafeSize_Width(self_view.gc_r_selfinfo_att_t.text, 8, 70), 8);

		// The user view is built from the inherited m_tempParam info and uses the same slide as
		// the self view.
		user_view = new userinfoview(this, m_tempParam.m_info);
		user_view.inoutAnime = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, GameParameter.move_speed, user_view.Result_UserView, 0, new float[] { 0, 40, 60 }, new Vector3[] { new Vector3(800, 100, 0), new Vector3(0, 100, 0), new Vector3(0, 100, 0) });
		user_view.inoutAnime.update();

		// The mission view is built from the single mission card created above.
		mission_view = missioninfoviewTutorial.CreateObj(MenuScene.m_instance, result.gcm_card_data_list);

		m_frame = null;

	}

	public override void _main( IResInput input)
	{
		gc_r_title.main();
		gc_titile_result.main();
		gc_down_line.main();


		// The self and user views get an empty input so touches never reach them; the real input
		// goes only to the navigation text and the buttons.
		IResInput no_button = new IResInput();

		self_view.main(no_button);
		user_view.main(no_button);


		switch( inoutanimestate)
		{
			// Each state waits for the previous slide to end, then clears the next view's end flag
			// so that the following check waits on that view.
			case InOutAnimeState.TITLEIN:
				InOutAnime.update();
				if(InOutAnime.isEnd())
				{
					self_view.isInOutAnimationEnd = false;
					inoutanimestate = InOutAnimeState.SELFIN;
				}
				break;
			case InOutAnimeState.SELFIN:
				if(self_view.isInOutAnimationEnd)
				{
					user_view.isInOutAnimationEnd = false;
					inoutanimestate = InOutAnimeState.USERIN;
				}
				break;
			case InOutAnimeState.USERIN:
				if(user_view.isInOutAnimationEnd)
				{
					mission_view.isInOutAnimationEnd = false;
					inoutanimestate = InOutAnimeState.MISSIONDIN;
				}
				break;
			// The mission view runs only in this state. Once the first card's transform ends, the
			// navigation text is created on one frame and fed the real input on later frames.
			case InOutAnimeState.MISSIONDIN:
				mission_view.main(no_button);
				if( mission_view.m_objs[0].ObjectTrans.isEnd() )
				{
					if(m_navi == null)
					{
						m_navi = new TutorialNaviObject(TutorialTextDataBase.createTutorialText(131, 132), null, false, true);
						m_navi.m_noAlpha = true;
						m_navi.setMainPostion(new Vector2(0, -250));
					}
					else
					{
						if(m_navi.getEndCheck() == false)
						{
							m_navi.main(input);
						}
						else
						{
							// When the text ends, it is dropped, a finger pointer is placed at
							// 590, 450, 330, and the state moves to FINISH, which enables the top
							// button.
							m_navi = null;
							m_finger = new FingerAnimObject(590,450,330);
							inoutanimestate = InOutAnimeState.FINISH;
						}
					}
				}
				break;
			// A tap on the transparent gc_button starts gc_effect; when the effect ends,
			// MissionDetailTutorial is added for the first card and the state moves to FINISH.
			case InOutAnimeState.MISSIONDUP:
				if(gc_button_flag)
				{
					gc_effect.main();
					if(gc_effect.isEnd())
					{
						gc_button_flag = false;
						MenuScene.m_instance.addGGeneObject(new MissionDetailTutorial(mission_view.m_objs[0].m_info));
						m_finger = new FingerAnimObject(590,450,330);
						inoutanimestate = InOutAnimeState.FINISH;
					}
				}
				if( gc_button.isTouchUp(input) )
				{
					gc_button_flag = true;
				}
				break;
		}

		// The top effect plays to its end, is reset, and only then is TutorialEndColiseumScene
		// passed to clearAddScene.
		if( m_top_flage )
		{
			gc_down_top_effect.main();
			if(gc_down_top_effect.isEnd())
			{
				m_top_flage = false;
				gc_down_top_effect.reset();
				MenuScene.m_instance.clearAddScene(new TutorialEndColiseumScene());
			}
		}

		// Taps on the top button count only in FINISH, that is, after the navigation text has
		// ended.
		if(gc_down_top_button.isTouchUp(input) && inoutanimestate == InOutAnimeState.FINISH)
		{
			m_top_flage = true;
		}

	}

	public override void _draw()
	{

		IRes2DManager.drawSprite(GameResourcesRoot.MENU_PATH + "data/anim/tex/bg_norm.png", 0, 0, 360, 240,
								0, IRes.Math.Matrix44.createScale(2, 2, 1) * IRes.Math.Matrix44.createTranslate(0, 0, 0),
								0.5f, 0.5f, 0.5f, 1f);


		gc_r_title.draw();
		gc_titile_result.draw();

		// Lower panels appear only from MISSIONDIN onward in enum order, and only once the first
		// mission card's transform has ended.
		if( (int)inoutanimestate >= (int)InOutAnimeState.MISSIONDIN && mission_view.m_objs[0].ObjectTrans.isEnd())
		{
			gc_down_line.draw();

			gc_down_m_card_list_anim.draw();
			gc_down_top_anim.draw();

			gc_down_matchup_anim.draw();


			//結果反映
			gc_down_c_list_anim.draw();
		}

		// The self and user views are drawn only during their own slide states.
		switch( inoutanimestate)
		{
			case InOutAnimeState.SELFIN:
				self_view.draw();
				break;
			case InOutAnimeState.USERIN:
				user_view.draw();
				break;

		}

		if( (int)inoutanimestate >= (int)InOutAnimeState.MISSIONDIN)
		{
			mission_view.draw();
		}


		// The navigation text is drawn only while it is still running.
		if(m_navi != null && m_navi.getEndCheck() == false)
		{
			IRes2DManager.sendBuffer();
			m_navi.draw();
		}
			

		if(gc_button_flag)
		{
			gc_effect.draw();
		}

		if(m_top_flage)
		{
			gc_down_top_effect.draw();
		}

		// The finger is advanced here in _draw rather than in _main, so it moves once per draw
		// call.
		if(m_finger != null)
		{
			m_finger.main();
			m_finger.draw();
		}
	}
	/// <summary>
	/// Button effect placed next to gc_button's position and played after that button is tapped.
	/// </summary>
	public IRes_AnimeObject gc_effect = new IRes_AnimeObject( new IRes.Math.Vector3(42,193,0),
																new IRes.Math.Vector3(1,1,1),
																0, "menu/data/anim/gcolo3.bytes"
																,new Color(1f, 1f, 1f, 1f),
																98, GameParameter.button_effect_speed, true);

	private bool gc_button_flag = false;
	/// <summary>
	/// A 70 by 50 touch area drawn with a fully transparent color, placed over gc_effect.
	/// </summary>
	public IRes_Button gc_button = new IRes_Button(new IRes.Math.Vector3(40,190,0), new IRes.Math.Vector3(1,1,1), 0,
												new Vector2(70,50), new Vector2(0,0),
												4,
												"nopath", 0, 0, false, new Color(1f, 1f, 1f, 0f), string.Empty);


	/// <summary>
	/// No network jobs are returned, since _init builds the result locally.
	/// </summary>
	public override NetworkThreadObject[] startConnect()
	{
		return null;
	}


	private class missioninfoviewTutorial : missioninfoview
	{
		/// <summary>
		/// Assigns the manager and missions, returns null without running init when the missions
		/// are null, and otherwise initializes and returns the view.
		/// </summary>
		public static missioninfoviewTutorial CreateObj( MenuScene manager, gcm_colosseum_data[] _missions)
		{
			missioninfoviewTutorial obj = new missioninfoviewTutorial();
			obj.m_manager = manager;
			obj.m_missions = _missions;

			if(obj.m_missions == null)
				return null;

			obj.init();
			return obj;
		}

		/// <summary>
		/// Replaces the base layout: the title slides from x 780 to -10, and only the first mission
		/// is listed, at 18, 140, so the array must hold at least one entry.
		/// </summary>
		public override void init()
		{
			inoutAnime = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, GameParameter.move_speed, gc_mission_title, 0, new float[] { 0, 40 }, new Vector3[] { new Vector3(780, 100, 0), new Vector3(-10, 100, 0)});
			inoutAnime.update();


			m_objs.Clear();
			m_objs.Add(R_Misson_Cp_1.CreatObj(new Vector3(18, 140, 0), m_missions[0]));
		}
	}

	/// <summary>
	/// Mission detail that withholds direct input from its base and starts its return animation
	/// after its navigation text finishes.
	/// </summary>
	private class MissionDetailTutorial : MissionDetaile
	{
		TutorialNaviObject m_navi = null;

		public MissionDetailTutorial(PrilaLio.GameConnectProt.gcm_colosseum_data d )
			: base(d, MISSION_DETAILE.RESULT, false )
		{
		}

		/// <summary>
		/// The navigation text is made before base._init, and on_menu is cleared after it, so the
		/// last write leaves menu input off.
		/// </summary>
		public override void _init()
		{
			m_navi = new TutorialNaviObject(TutorialTextDataBase.createTutorialText(190,191), null, false, false);
			m_navi.m_noAlpha = true;
			base._init();
			MenuScene.m_instance.on_menu = false;
		}

		public override void _main(IResInput input)
		{
			// The base always receives an empty input, so only the navigation text reacts to
			// touches, and nothing more runs until the in-out animation has ended.
			base._main(new IResInput());
			if( _isInOutAnimetionEnd() == false)
				return ;

			if(m_navi != null)
			{
				if(m_navi.getEndCheck() == false)
				{
					m_navi.main(input);
				}
				else
				{
					// The return animation starts only once, because m_navi is set to null right
					// after it.
					_returnAnimeStartFunc();
					m_navi = null;
				}
			}
		}

		public override void _draw ()
		{
			base._draw();


			if(m_navi != null && m_navi.getEndCheck() == false)
			{
				IRes2DManager.sendBuffer();
				m_navi.draw();
			}

		}
	}
}
