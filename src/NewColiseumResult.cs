/*
 * Shows the result of a colosseum match and lets the player move on to other colosseum screens.
 * startConnect records the player's class, sets m_connect and queues the server requests. While
 * m_connect stays true, _main only animates the title. Once the save-data or colosseum-info
 * callback clears m_connect, setupinf builds the views from the stored responses. A state machine
 * on inoutanimestate then slides in the title, the player panel, an optional base level-up, the
 * opponent panel, mission cards and lost option parts, scrolling m_frame between them. The nested
 * views live inside m_frame and are driven through the list_callMain and list_drawMain callbacks.
 * After FINISH, a tapped bottom button plays its effect and then replaces the scene.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PrilaLio;

/// <summary>
/// A menu object that the framework drives through _init, startConnect, _main and _draw. Network
/// responses are stored in fields and read later on the main path, so startConnect must run and
/// finish before setupinf can show real data.
/// </summary>
public class NewColiseumResult : GGeneObjectInterface
{
	/// <summary>
	/// The owning menu scene. It builds the network success and error callbacks and receives the
	/// scene changes.
	/// </summary>
	private MenuScene m_manager;

	/// <summary>
	/// Built in _init. It moves ColiseumResult from x 800 to x 0 over key frames 0 to 30.
	/// </summary>
	public IRes_TransAnimeObject InOutAnime;

	/// <summary>
	/// Root object of the title. gc_r_title is parented to it, so moving it with InOutAnime carries
	/// the whole title group.
	/// </summary>
	public IRes_Object ColiseumResult = new IRes_Object(new IRes.Math.Vector3(0, 0, 0), new IRes.Math.Vector3(1, 1, 1), 0);

	/// <summary>
	/// Each of these flags is set by a tap on a bottom button. While a flag is set, its effect
	/// animation plays and iswaitanime returns true, which blocks any further button. When the
	/// effect ends, the flag is cleared and the scene changes.
	/// </summary>
	private bool m_chlist_flage;
	private bool m_missioncard_flage;
	private bool m_matchup_flage;
	private bool isStart = true;
	public bool m_top_flage;

	/// <summary>
	/// Starts at TITLEIN, the enum's default value. It only moves forward through the enum order,
	/// or jumps straight to FINISH when a tap skips the animations.
	/// </summary>
	public InOutAnimeState inoutanimestate;

	/// <summary>
	/// self_view is built here. user_view is built in setupinf. mission_view and broken_op_view
	/// stay null unless the result has mission cards or lost option parts, so each use checks them
	/// for null.
	/// </summary>
	public selfinfoview self_view = new selfinfoview();
	public userinfoview user_view;
	public missioninfoview mission_view;
	public brokenOPview broken_op_view;

	//画面下部分
	public IRes_Button gc_down_m_card_list_button = new IRes_Button(new IRes.Math.Vector3(155f, 439f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, new Vector2(108f, 40f), new Vector2(0f, 0f), 4, "nopath", 78, 78, false, new Color(1f, 1f, 1f, 1f), "nopath");
	public IRes_AnimeObject gc_down_m_card_list_anim = new IRes_AnimeObject(new IRes.Math.Vector3(155f, 439f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/gcolo3.bytes", new Color(1f, 1f, 1f, 1f), 78, 1f, true);
	public IRes_Button gc_down_c_list_button = new IRes_Button(new IRes.Math.Vector3(30f, 439f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, new Vector2(108f, 40f), new Vector2(0f, 0f), 4, "nopath", 79, 79, false, new Color(1f, 1f, 1f, 1f), "nopath");
	public IRes_AnimeObject gc_down_c_list_anim = new IRes_AnimeObject(new IRes.Math.Vector3(30f, 439f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/gcolo3.bytes", new Color(1f, 1f, 1f, 1f), 84, 1f, true);
	/// <summary>
	/// The matchup button is larger than the other buttons and has a colour alpha of 0. Its visible
	/// look comes from gc_down_matchup_anim, which is drawn at the same position.
	/// </summary>
	public IRes_Button gc_down_matchup_button = new IRes_Button(new IRes.Math.Vector3(290f, 422f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, new Vector2(165f, 60f), new Vector2(0f, 0f), 4, "nopath", 20, 20, false, new Color(1, 1, 1, 0), "nopath");
	public IRes_AnimeObject gc_down_matchup_anim = new IRes_AnimeObject(new IRes.Math.Vector3(290f, 422f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/gcolo3.bytes", new Color(1f, 1f, 1f, 1f), 20, 1f, true);
	public IRes_AnimeObject gc_r_title = new IRes_AnimeObject(new IRes.Math.Vector3(0f, 0f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/gcolo2.bytes", new Color(1f, 1f, 1f, 1f), 28, 1f, true);
	public IRes_Button gc_down_top_button = new IRes_Button(new IRes.Math.Vector3(580f, 439f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, new Vector2(108f, 40f), new Vector2(0f, 0f), 4, "nopath", 81, 81, false, new Color(1f, 1f, 1f, 1f), "nopath");
	public IRes_AnimeObject gc_down_top_anim = new IRes_AnimeObject(new IRes.Math.Vector3(580f, 439f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/gcolo3.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 81, 1f, true);
	/// <summary>
	/// Effect objects play at GameParameter.button_effect_speed and are reset after each use, so
	/// the same effect can play again on the next tap.
	/// </summary>
	public IRes_AnimeObject gc_down_c_list_effect = new IRes_AnimeObject(new IRes.Math.Vector3(30f, 439f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0, "menu/data/anim/gcolo3.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 93, GameParameter.button_effect_speed, true);
	public IRes_AnimeObject gc_titile_result = new IRes_AnimeObject(new IRes.Math.Vector3(0f, 0f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/gcolo2.bytes", new Color(1f, 1f, 1f, 1f), 6, 1f, true);

	public IRes_AnimeObject gc_down_line = new IRes_AnimeObject(new IRes.Math.Vector3(0f, 35f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/gcolo4.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 8, 1f, true);

	public IRes_AnimeObject gc_down_top_effect = new IRes_AnimeObject(new IRes.Math.Vector3(580f, 439f, 0), new IRes.Math.Vector3(1f, 1f, 1f), 0, "menu/data/anim/gcolo3.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 93, GameParameter.button_effect_speed, true);
	public IRes_AnimeObject gc_down_m_card_list_effect = new IRes_AnimeObject(new IRes.Math.Vector3(155f, 439f, 0), new IRes.Math.Vector3(1f, 1f, 1f), 0, "menu/data/anim/gcolo3.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 93, GameParameter.button_effect_speed, true);
	/// <summary>
	/// Unlike the other effects, this one sits a few pixels off its button (294,427 against
	/// 290,422) and uses a different sequence.
	/// </summary>
	public IRes_AnimeObject gc_down_machup_effect = new IRes_AnimeObject(new IRes.Math.Vector3(294f, 427f, 0), new IRes.Math.Vector3(1f, 1f, 1f), 0, "menu/data/anim/gcolo3.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 97, GameParameter.button_effect_speed, true);

	/// <summary>
	/// Makes setupinf run once, on the first _main frame after m_connect is cleared.
	/// </summary>
	private bool hassetup;
	/// <summary>
	/// Guidance text set by the friend dialogs in userinfoview. getGuidanceText returns it in place
	/// of the default sentence while it is not empty.
	/// </summary>
	private string extraText = string.Empty;

	/// <summary>
	/// Taken in startConnect, before any request updates the user data. list_drawMain compares
	/// these values with the current class to choose the level-up badge.
	/// </summary>
	public int m_tempClassLevel;
	public string m_tempClassName = string.Empty;

	private List<ResultObject.ResultObjectBase> m_present = new List<ResultObject.ResultObjectBase>();

	public NextParam m_tempParam;

	//使用スロット
	private int m_forceOffset;

	/// <summary>
	/// Scroll window that hosts the nested views. Its scroll range is HeightMax minus Height, and
	/// the state machine moves m_scroll.y within that range.
	/// </summary>
	public IResWindowFrame m_frame;

	//基地LVUP
	private BaseLevelUpObject m_levelUp;

	/// <summary>
	/// Only stores its arguments. All views and animations are built later, in _init and setupinf.
	/// </summary>
	public NewColiseumResult(MenuScene _manager, NextParam p)
	{
		m_manager = _manager;
		m_tempParam = p;
	}

	/// <summary>
	/// Battle data handed in by the caller. It is sent to the server in createResultThread, and
	/// setupinf also reads it to build the views.
	/// </summary>
	public class NextParam
	{
		/// <summary>
		/// Sent as the request's result field. A value of 0 makes _init switch the result title to
		/// sequence 7.
		/// </summary>
		public byte m_win;
		public ColiseumOpponent.OpponentUserInfo m_info;

		public byte self_force_index;

		public int time;
		public byte skill_num;
		public byte rightness;
		public byte break_num;

		/// <summary>
		/// Supplies the option-part ids for the thumbnails in brokenOPview. Whether that view is
		/// built at all depends on lost_op.Count, not on this list.
		/// </summary>
		public List<ResultObject2.ResultObjectLostOp> m_lost = new List<ResultObject2.ResultObjectLostOp>();

		/// <summary>
		/// Ids held as decimal strings. createResultThread sorts them with long.Parse and copies
		/// them into the request, so each entry must parse as a number.
		/// </summary>
		public List<string> lost_op = new List<string>();

		/// <summary>
		/// Copied by reference into the request's item_id field.
		/// </summary>
		public int[] self_used_itemid = new int[4];
	}

	//通信用データ
	public PrilaLio.GameConnectProt.matchup_result_R result;

	/// <summary>
	/// Set to true by the result request's success callback, including when the response is null.
	/// error_call reads it to decide whether the result report is sent again.
	/// </summary>
	public bool resultConnect;

	/// <summary>
	/// Set in startConnect. While it is true, _main returns right after the title animations. It is
	/// cleared by the save-data callback, or by the colosseum-info callback when that response is
	/// null.
	/// </summary>
	public bool m_connect;

	/// <summary>
	/// Builds the title slide, parents the title-level animations and configures the scroll frame.
	/// The views themselves come later, from setupinf.
	/// </summary>
	public override void _init()
	{
		this.InOutAnime = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, GameParameter.move_speed, this.ColiseumResult, 0, new float[] { 0f, 30f }, new Vector3[]
		{
			new Vector3(800f, 0f, 0f),
			Vector3.zero
		});
		// This first update runs here, before any _main frame.
		this.InOutAnime.update();

		gc_r_title.root = this.ColiseumResult;

		// The effects, result title and down line follow gc_r_title. Since gc_r_title follows
		// ColiseumResult, they all move with the title slide.
		this.gc_down_c_list_effect.root = this.gc_r_title;
		this.gc_titile_result.root = this.gc_r_title;

		this.gc_down_line.root = this.gc_r_title;

		this.gc_down_top_effect.root = this.gc_r_title;
		this.gc_down_m_card_list_effect.root = this.gc_r_title;
		this.gc_down_machup_effect.root = this.gc_r_title;
		m_frame = new IResWindowFrame();

		// The frame holds a single callback object that points its main and draw calls at
		// list_callMain and list_drawMain. Every nested view is therefore updated and drawn
		// through the frame.
		m_frame.addObject(new IResCallBackObject(new IResCallBackObject.MainCallBack(this.list_callMain), new IResCallBackObject.DrawCallBack(this.list_drawMain)));

		// The frame starts 100 px down and is 720 px wide. The content height of 530 is raised by
		// setupinf when mission cards or lost parts exist. The visible height is 375 during the
		// animation and is set to 320 once FINISH is reached.
		m_frame.m_pos = new IRes.Math.Vector3(0, 100, 0);
		m_frame.WidthMax = 720f;
		m_frame.Width = 720f;
		m_frame.HeightMax = 530f;
		m_frame.Height = 375f;
		m_frame.drawScrollBerHeight = false;
		m_frame.drawScrollBerWidth = false;
		m_frame.m_frameColor = new Color(1f, 1f, 1f, 0f);

		if (this.m_tempParam.m_win == 0)
		{
			gc_titile_result.anim.ChangeSeq(7);
		}
	}

	public override void _main(IResInput input)
	{
		this.gc_r_title.main(null);

		this.gc_titile_result.main(null);
		this.gc_down_line.main(null);

		// Cleared on every frame. Only the matchup transition sets it back to true, just before it
		// changes scenes.
		MenuScene.m_instance.on_menu = false;

		if (this.m_connect)
		{
			return;
		}

		// The !m_connect test is already implied by the early return above.
		if (!this.m_connect && !this.hassetup)
		{
			this.hassetup = true;
			this.setupinf();
		}

		if (this.inoutanimestate != InOutAnimeState.FINISH)
		{
			// A tap anywhere skips the remaining slides, except while the base level-up is
			// showing. The skip pushes the active slides to their end, resets the frame to the top
			// at height 320 and jumps to FINISH. If the skip happens before BASELVUP, m_levelUp is
			// still set and is handled by the FINISH branch below.
			if (input.getState(0) == IResInput.InputTouchState.INPUT_STATE_UP && this.inoutanimestate != InOutAnimeState.BASELVUP)
			{
				if (!this.InOutAnime.isEnd())
				{
					this.InOutAnime.speed = 6000;
					this.InOutAnime.update();
				}
				if (!this.self_view.inoutAnime.isEnd())
				{
					this.self_view.inoutAnime.speed = 60000f;
					this.self_view.inoutAnime.update();
				}
				if (!this.user_view.inoutAnime.isEnd())
				{
					this.user_view.inoutAnime.speed = 60000f;
					this.user_view.inoutAnime.update();
				}
				if (this.mission_view != null && !this.mission_view.inoutAnime.isEnd())
				{
					// The mission view uses its own forceendinout. broken_op_view's animation is
					// pushed forward without an isEnd check.
					this.mission_view.forceendinout();
				}
				if (this.broken_op_view != null)
				{
					this.broken_op_view.inoutAnime.speed = 60000f;
					this.broken_op_view.inoutAnime.update();
				}
				this.m_frame.Height = 320f;
				this.m_frame.m_scroll.y = 0;
				this.inoutanimestate = InOutAnimeState.FINISH;
			}

			switch (this.inoutanimestate)
			{
			// Once the title slide ends, self_view's flag is set to false. self_view.main, called
			// through the frame, then plays the player panel's slide.
			case InOutAnimeState.TITLEIN:
				this.InOutAnime.update();
				if (this.InOutAnime.isEnd())
				{
					self_view.isInOutAnimationEnd = false;
					this.inoutanimestate = InOutAnimeState.SELFIN;
				}
				break;
			case InOutAnimeState.SELFIN:
				// Waits for self_view to report that its slide has ended. It moves to BASELVUP
				// when a level-up object exists, and to SELFUP otherwise.
				if (self_view.isInOutAnimationEnd)
				{
					if (this.m_levelUp != null)
					{
						this.inoutanimestate = InOutAnimeState.BASELVUP;
						break;
					}
					this.inoutanimestate = InOutAnimeState.SELFUP;
				}
				break;
			// m_levelUp.main takes the input and returns a nonzero value when it is done, which
			// clears m_levelUp. The early return keeps the frame and the buttons from running
			// while it is shown. On the next frame the null test moves the state on to SELFUP.
			case InOutAnimeState.BASELVUP:
				if (this.m_levelUp == null)
				{
					this.inoutanimestate = InOutAnimeState.SELFUP;
				}
				else
				{
					if (this.m_levelUp.main(input) != 0)
					{
						this.m_levelUp = null;
					}
					return;
				}
				break;
			case InOutAnimeState.SELFUP:
				// Scrolls 8 px per frame until the opponent panel comes into view. The stop is 270
				// with mission cards and 150 without. For example, starting from 0, the 19th frame
				// reaches 152, which is clamped back to 150.
				m_frame.m_scroll = new IRes.Math.Vector3(0f, m_frame.m_scroll.y + 8f, 0f);
				if (mission_view != null)
				{
					if (m_frame.m_scroll.y >= 270f)
					{
						m_frame.m_scroll.y = 270f;
						user_view.isInOutAnimationEnd = false;
						this.inoutanimestate = InOutAnimeState.USERIN;
					}
				}
				else if (m_frame.m_scroll.y >= 150f)
				{
					m_frame.m_scroll.y = 150f;
					user_view.isInOutAnimationEnd = false;
					this.inoutanimestate = InOutAnimeState.USERIN;
				}

				break;
			case InOutAnimeState.USERIN:
				if (user_view.isInOutAnimationEnd)
				{
					this.inoutanimestate = InOutAnimeState.USERUP;
				}
				break;
			case InOutAnimeState.USERUP:

				// With no mission or lost-part views, the frame jumps to its bottom and the
				// animation ends. With the defaults that is 530 - 320 = 210.
				if (mission_view == null && broken_op_view == null)
				{
					m_frame.Height = 320f;
					m_frame.m_scroll.y = m_frame.HeightMax - m_frame.Height;
					this.inoutanimestate = InOutAnimeState.FINISH;
					return;
				}
				else
				{
					m_frame.m_scroll = new IRes.Math.Vector3(0f, m_frame.m_scroll.y + 8f, 0f);
					if (mission_view == null)
					{
						// With lost parts but no mission cards, it scrolls to the bottom and then
						// starts the lost-parts slide. For example, HeightMax 660 with Height 375
						// gives a stop at 285.
						if (m_frame.m_scroll.y >= m_frame.HeightMax - m_frame.Height)
						{
							m_frame.m_scroll.y = m_frame.HeightMax - m_frame.Height;
							broken_op_view.isInOutAnimationEnd = false;
							inoutanimestate = InOutAnimeState.ITEMIN;
						}
					}
					else if (m_frame.m_scroll.y >= 325f)
					{
						// Stops at 325, where the first mission card is reached, and hands control
						// to the mission view's own slide.
						m_frame.m_scroll.y = 325f;
						mission_view.isInOutAnimationEnd = false;
						inoutanimestate = InOutAnimeState.MISSIONDIN;
					}
				}
				break;
			// The scroll follows the mission cards as they slide in. end is taken from the
			// highest-index card whose slide has finished. For example, if cards 0 and 1 are done,
			// end = 665 + 130 × 1 = 795. If no card is done, end stays 0 and the scroll does not
			// move. The state advances when the mission view reports its slide has ended.
			case InOutAnimeState.MISSIONDIN:
				if (m_frame.m_scroll.y < m_frame.HeightMax - m_frame.Height)
				{

					float end = 0;
					for (int i = mission_view.m_objs.Count - 1; i >= 0; i--)
					{
						if (mission_view.m_objs[i].ObjectTrans.isEnd())
						{
							end = 665 + 130 * i;
							break;
						}
					}

					if (m_frame.m_scroll.y < end && m_frame.m_scroll.y < m_frame.HeightMax - m_frame.Height)
					{
						m_frame.m_scroll = new IRes.Math.Vector3(0f, m_frame.m_scroll.y + 8f, 0f);
					}
					if (mission_view.isInOutAnimationEnd)
					{
						inoutanimestate = InOutAnimeState.MISSIONDUP;
					}
				}
				else
				{
					if (mission_view.isInOutAnimationEnd)
					{
						inoutanimestate = InOutAnimeState.MISSIONDUP;
					}
				}
				break;
			// Scrolls on to the bottom. It then either ends, resetting the frame to the top at
			// height 320, or starts the lost-parts slide.
			case InOutAnimeState.MISSIONDUP:
				m_frame.m_scroll = new IRes.Math.Vector3(0f, m_frame.m_scroll.y + 8f, 0f);
				if (m_frame.m_scroll.y >= m_frame.HeightMax - m_frame.Height)
				{
					if (broken_op_view == null)
					{
						inoutanimestate = InOutAnimeState.FINISH;
						m_frame.Height = 320f;
						m_frame.m_scroll.y = 0f;
					}
					else
					{
						inoutanimestate = InOutAnimeState.ITEMIN;
						broken_op_view.isInOutAnimationEnd = false;
					}
				}
				break;
			case InOutAnimeState.ITEMIN:
				// Tests the view's animation directly. brokenOPview.main, run through the frame,
				// is what advances that animation.
				if (broken_op_view.inoutAnime.isEnd())
				{
					inoutanimestate = InOutAnimeState.FINISH;
					m_frame.Height = 320f;
					m_frame.m_scroll.y = 0f;
				}
				break;
			}
			// During the animation the rest of the frame gets an empty input, so the frame content
			// and the bottom buttons ignore touches.
			input = new IResInput();
		}
		else
		{
			// A level-up still pending after a skip is shown modally. It takes all input and
			// returns before the frame and the buttons run, until its main returns nonzero.
			if (this.m_levelUp != null)
			{
				if (this.m_levelUp.main(input) != 0)
				{
					this.m_levelUp = null;
				}
				return;
			}
		}
		// Runs list_callMain through the frame's callback, with the real input once FINISH is
		// reached.
		this.m_frame.main(input);
		if (this.m_chlist_flage)
		{
			this.gc_down_c_list_effect.main(null);
			if (this.gc_down_c_list_effect.isEnd())
			{
				this.m_chlist_flage = false;
				this.gc_down_c_list_effect.reset();
				// Both the colosseum scene and the target scene are passed in one array, so the
				// target opens on top of a fresh colosseum scene.
				MenuScene.m_instance.clearAddScene(new MenuScene.MenuSubScene[]
				{
					new ColiseumScene(this.m_manager, true, false),new ChallengeListScene(MenuScene.m_instance)
				});
			}
		}
		if (this.m_missioncard_flage)
		{
			this.gc_down_m_card_list_effect.main(null);
			if (this.gc_down_m_card_list_effect.isEnd())
			{
				this.m_missioncard_flage = false;
				this.gc_down_m_card_list_effect.reset();
				MenuScene.m_instance.clearAddScene(new MenuScene.MenuSubScene[]
				{
					new ColiseumScene(this.m_manager, true, false),new MissionListScene(this.m_manager)
				});
			}
		}
		if (this.m_matchup_flage)
		{
			this.gc_down_machup_effect.main(null);

			if (this.gc_down_machup_effect.isEnd())
			{
				this.m_matchup_flage = false;
				this.gc_down_machup_effect.reset();
				// Set back to true here only, before the opponent-selection scene opens. This
				// transition is also the only one that passes false as the ColiseumScene's second
				// argument.
				MenuScene.m_instance.on_menu = true;
				MenuScene.m_instance.clearAddScene(new MenuScene.MenuSubScene[]
				{
					new ColiseumScene(this.m_manager, false, false),new ColiseumOpponentScene(this.m_manager)
				});
			}
		}
		if (this.m_top_flage)
		{
            this.gc_down_top_effect.main(null);
			if (this.gc_down_top_effect.isEnd())
			{
				this.m_top_flage = false;
				this.gc_down_top_effect.reset();
				// The top button returns to the colosseum scene alone, through m_manager rather
				// than MenuScene.m_instance.
				this.m_manager.clearAddScene(new MenuScene.MenuSubScene[]
				{
					new ColiseumScene(this.m_manager, true, false)
				});
			}
		}

		// Buttons are read only when nothing is animating. The first three return at once, so at
		// most one flag is set per frame.
		if (!iswaitanime())
		{
			if (this.gc_down_c_list_button.isTouchUp(input))
			{
				// CheckDay may open a date-change dialog, but the flag is set and the effect plays
				// either way.
				this.CheckDay();
				this.m_chlist_flage = true;
				return;
			}
			if (this.gc_down_m_card_list_button.isTouchUp(input))
			{
				this.CheckDay();
				this.m_missioncard_flage = true;
				return;
			}
			if (this.gc_down_matchup_button.isTouchUp(input))
			{
				this.CheckDay();
				this.m_matchup_flage = true;
				return;
			}
			if (gc_down_top_button.isTouchUp(input))
			{
				this.CheckDay();
				this.m_top_flage = true;
			}
		}
	}

	/// <summary>
	/// Drawn back to front. The background sprite comes first, then the title. The bottom bar
	/// appears only after FINISH, then any active effect, then the scrolling frame, and the
	/// level-up object goes on top.
	/// </summary>
	public override void _draw()
	{
		// The 360×240 background region is drawn with a scale of 2 on x and y.
		IRes2DManager.drawSprite(GameResourcesRoot.MENU_PATH + "data/anim/tex/bg_norm.png", 0f, 0f, 360f, 240f, 0f, IRes.Math.Matrix44.createScale(2f, 2f, 1f) * IRes.Math.Matrix44.createTranslate(0f, 0f, 0f), 0.5f, 0.5f, 0.5f, 1f, 0f, 0f, 1f, 1f);

		gc_r_title.draw();
		if (this.inoutanimestate == InOutAnimeState.FINISH)
		{
			this.gc_titile_result.draw();
			this.gc_down_line.draw();
			this.gc_down_m_card_list_anim.draw();
			this.gc_down_top_anim.draw();
			this.gc_down_matchup_anim.draw();
			this.gc_down_c_list_anim.draw();
		}
		if (this.m_chlist_flage)
		{
			gc_down_c_list_effect.draw();
		}
		if (this.m_top_flage) {
			this.gc_down_top_effect.draw();
		}
		if (this.m_missioncard_flage)
		{
			gc_down_m_card_list_effect.draw();
		}
		if (this.m_matchup_flage)
		{
            this.gc_down_machup_effect.draw();
		}
		this.m_frame.draw();
		// The level-up object is drawn in BASELVUP or in FINISH, the two states where _main feeds
		// it input.
		if ((this.inoutanimestate == InOutAnimeState.BASELVUP && this.m_levelUp != null) || (this.inoutanimestate == InOutAnimeState.FINISH && this.m_levelUp != null))
		{
			this.m_levelUp.draw();
		}
	}

	/// <summary>
	/// Starts BGM number 2 from GameParameter.createBGMPath before the base teardown.
	/// </summary>
	public override void endFunc()
	{
		IResSceneManager.m_soundManager.playBGM(GameParameter.createBGMPath(2));
		base.endFunc();
	}

	/// <summary>
	/// Called by m_frame's main. It forwards the input to each existing view together with the
	/// current wait state, and always returns 0.
	/// </summary>
	public int list_callMain(IResInput input)
	{
		this.self_view.main(input, iswaitanime());
		if (this.user_view != null)
		{
			this.user_view.main(input, iswaitanime());
		}
		if (this.mission_view != null)
		{
			this.mission_view.main(input, iswaitanime());
		}
		if (this.broken_op_view != null)
		{
			this.broken_op_view.main();
		}
		return 0;
	}

	/// <summary>
	/// Called by m_frame's draw with its scroll. Views are drawn in panel order, and the level-up
	/// badge is drawn after the opponent panel.
	/// </summary>
	public void list_drawMain(IRes.Math.Vector3 scroll)
	{
		self_view.draw();
		if (this.user_view != null)
		{
            this.user_view.draw();
			// Picks the badge from the class snapshot taken in startConnect. A changed class name
			// uses sequence 27. The same name with a higher level uses sequence 34. For example,
			// level 5 becoming 6 under the same name shows 34. Otherwise no badge is drawn.
			if (m_tempClassName != ColosseumParam.getClassName(GlobalDatas.m_userdata.m_colosseum_level))
			{
				// The sequence is checked first, so ChangeSeq and Update run once rather than on
				// every draw.
				if (self_view.gc_r_levelup.anim.GetSeqIndex() != 27)
				{
					self_view.gc_r_levelup.anim.ChangeSeq(27);
					self_view.gc_r_levelup.anim.Update();
				}
				self_view.gc_r_levelup.draw();
			}
			else
			{
				if (this.m_tempClassLevel < GlobalDatas.m_userdata.m_colosseum_level)
				{
					if (self_view.gc_r_levelup.anim.GetSeqIndex() != 34)
					{
						self_view.gc_r_levelup.anim.ChangeSeq(34);
						self_view.gc_r_levelup.anim.Update();
					}
					self_view.gc_r_levelup.draw();
				}
			}
		}
		if (this.mission_view != null)
		{
			this.mission_view.draw();
		}
		if (this.broken_op_view != null)
		{
            this.broken_op_view.draw();
		}
	}

	/// <summary>
	/// Always true, so the first term of iswaitanime never blocks anything.
	/// </summary>
	public override bool _isInOutAnimetionEnd()
	{
		return true;
	}

	public override void _restoreAnimeStartFunc()
	{
		base._restoreAnimeStartFunc();
	}

	/// <summary>
	/// Returns extraText while it is set by a friend dialog. Otherwise it returns the fixed
	/// result-report sentence.
	/// </summary>
	public override string getGuidanceText()
	{
		if (!string.IsNullOrEmpty(this.extraText))
		{
			return this.extraText;
		}
		return "戦果報告です。";
	}

	/// <summary>
	/// Records the player's class before any response changes the user data, then returns the
	/// request list. createBaseInfoThread runs right here while the array is built: it copies the
	/// current base state into m_baseInfo1, and its array slot is null. The level-up check and
	/// base-info-2 threads read m_temp, which is filled by the check.
	/// </summary>
	public override NetworkThreadObject[] startConnect()
	{
		this.m_tempClassLevel = GlobalDatas.m_userdata.m_colosseum_level;
		this.m_tempClassName = ColosseumParam.getClassName(GlobalDatas.m_userdata.m_colosseum_level);

		m_connect = true;
		// Only the first ticket request gets error_call as its callback. The second ticket is
		// fetched for the level-up check, whose callback removes that ticket.
		return new NetworkThreadObject[]
		{
			LocalSaveData.createGetTicketThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_COLISENUM, new LocalSaveData.Callback(error_call), false, string.Empty),
			this.createResultThread(NetworkSetting.IS_DUMMY_CONNECT_COLISENUM),

			LocalSaveData.createGetTicketThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_COLISENUM, null, false, string.Empty),
			this.createBaseInfoThread(NetworkSetting.IS_DUMMY_CONNECT_COLISENUM),

			this.createBaseLevelupCheckThread(NetworkSetting.IS_DUMMY_CONNECT_COLISENUM),

			this.createBaseInfoThread2(NetworkSetting.IS_DUMMY_CONNECT_COLISENUM),
			this.createColiseumInfoThread(NetworkSetting.IS_DUMMY_CONNECT_COLISENUM),
			this.createLoadSaveDataThread(this.m_manager, NetworkSetting.IS_DUMMY_CONNECT_COLISENUM)
		};
	}

	/// <summary>
	/// True while any panel is busy with a dialog, or while a bottom-button effect is playing. It
	/// gates the bottom buttons and is passed to the views to block their own buttons.
	/// </summary>
	private bool iswaitanime()
	{
		if (!this._isInOutAnimetionEnd() || this.self_view.waitanime || this.user_view.waitanime || this.m_chlist_flage || this.m_missioncard_flage || this.m_matchup_flage || this.m_top_flage || (this.mission_view != null && this.mission_view.waitwnime))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// The retry dialog re-fetches a ticket and the colosseum info. The result report is included
	/// again only when resultConnect is still false. Choosing no returns to the main window.
	/// </summary>
	private void error_call()
	{
        CautionObjectYesNo.createAddObject
        (
            () => {
                // Yes retries. In place of the result request, the array holds null once
                // resultConnect is set.
                m_manager.connectStart(new NetworkThreadObject[] { LocalSaveData.createGetTicketThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_COLISENUM, new LocalSaveData.Callback(error_call), false, string.Empty), this.resultConnect ? null : this.createResultThread(NetworkSetting.IS_DUMMY_CONNECT_COLISENUM), createColiseumInfoThread(NetworkSetting.IS_DUMMY_CONNECT_COLISENUM) });
            },
            () =>
            {
                // No discards the scene stack and opens the main window.
                m_manager.clearAddScene(new MenuScene.MenuSubScene[] { new MainWindow(m_manager, false, false) });
            },
            new IResFontSystem.IResStringData[]{
                IResFontSystem.IResStringData.createObject("通信リトライしますか？\nいいえを選ぶとTOPに戻ります。",1,Color.white),
            }
		);
	}

	private void setupinf()
	{
		// The result object is the one stored by the result request's success callback, or an
		// empty one when none was stored. These fields fill the point and experience labels.
		if (this.result == null)
		{
			this.result = new PrilaLio.GameConnectProt.matchup_result_R();
		}
		self_view.gc_r_winpoint_t.text = this.result.class_point.ToString();
		self_view.gc_r_winpones_t.text = this.result.class_point_add.ToString();
		self_view.gc_r_winexppoint_t.text = this.result.base_exp.ToString();
		// Shows "-" when the server reports no next class threshold.
		self_view.gc_r_left_lvpoint_t.text = ((this.result.class_next_point != 0) ? this.result.class_next_point.ToString() : "-");
        // The player's G points are shown out of a fixed 10, for example "3/10".
        self_view.gc_r_gpoint_t.text = string.Format("{0}/10", GlobalDatas.m_userdata.m_gpoint.ToString());
		// Remaining experience is the next threshold minus the current experience. For example,
		// 500 and 320 give "180". A threshold of 0 shows "-".
		self_view.gc_r_left_exppoint_t.text = ((GlobalDatas.m_userdata.m_colonyNextExp != 0) ? (GlobalDatas.m_userdata.m_colonyNextExp - GlobalDatas.m_userdata.m_colonyExp).ToString() : "-");
		// Fills the player panel from the selected force. rightness halves the figures of machines
		// that do not match.
		self_view.reset_selfinfo(this.m_tempParam.rightness);
		//対戦相手情報ビューに代入
		this.user_view = new userinfoview(this, this.m_tempParam.m_info, this.result.friend_flag == 1);

		// m_temp is the level-up check response. createObject returns null when no level-up object
		// is to be shown, and the state machine then skips BASELVUP. setData receives the base
		// state copied before the requests (m_baseInfo1) and the one fetched after them
		// (m_baseInfo2).
		this.m_levelUp = BaseLevelUpObject.createObject(this.m_temp);
		if (this.m_levelUp != null)
		{
			this.m_levelUp.setData(this.m_baseInfo1, this.m_baseInfo2);
		}
		if (this.result.gcm_card_num > 0)
		{
			this.mission_view = missioninfoview.CreateObj(this.m_manager, this.result.gcm_card_data_list);
			// Each mission card adds 130 px to the content. For example, 2 cards give 570 + 260 =
			// 830.
			m_frame.HeightMax = 570 + 130 * this.result.gcm_card_num;
		}
		UnityEngine.Debug.LogWarning("lost_op.Count = " + m_tempParam.lost_op.Count);
		if (this.m_tempParam.lost_op.Count > 0)
		{
			// The lost-parts row is placed under the last content. It goes at y 530 when there are
			// no cards, or at 570 + 130n when there are, and the content grows by 130 more. For
			// example, 1 card puts the row at 700 and makes HeightMax 830.
			this.broken_op_view = brokenOPview.createObj(new Vector3(0f, (float)(((result.gcm_card_num == 0) ? 530 : 570) + 130 * result.gcm_card_num), 0f), this.m_tempParam.m_lost);
			this.m_frame.HeightMax = ((result.gcm_card_num == 0) ? 660 : 700) + 130 * result.gcm_card_num;
		}
	}

	/// <summary>
	/// Runs when a bottom button is tapped. When LocalSaveData.ReturnHome is set, it shows an OK
	/// dialog whose callback clears every object in layer 0 and opens the main window. It does not
	/// stop the caller from starting its own effect.
	/// </summary>
	private void CheckDay()
	{
		if (LocalSaveData.ReturnHome)
		{
			CautionObjectOk.createAddObject(
				() =>
				{
					MenuScene.m_instance.m_ggeneObjManager.removeObjectAll(0, true);
					MenuScene.m_instance.clearAddScene(new MenuScene.MenuSubScene[]
					{
						new MainWindow(MenuScene.m_instance, false, true)
					});
				},
				new IResFontSystem.IResStringData[]{
					IResFontSystem.IResStringData.createObject("日付が変わりました。", 1, Color.white)
				});
		}
	}

	/// <summary>
	/// The request builder runs when the thread executes. It reports the outcome, the opponent id,
	/// the ticket, the lost option parts, the full selected force and the battle statistics.
	/// </summary>
	private NetworkThreadObject createResultThread(bool dummy = true)
	{
		NetworkThreadObject thread = new NetworkThreadObject(delegate
		{
			PrilaLio.GameConnectProt.matchup_result_Q matchup_result_Q = new PrilaLio.GameConnectProt.matchup_result_Q();
			matchup_result_Q.result = this.m_tempParam.m_win;
			matchup_result_Q.ticket_id = LocalSaveData.getTicketID();
			matchup_result_Q.matchup_user_id = this.m_tempParam.m_info.m_id;
			matchup_result_Q.user_id = LocalSaveData.getUserID();
			// m_forceOffset is copied here from the selected force offset. Every force lookup
			// below uses it.
			this.m_forceOffset = LocalSaveData.m_selectForceOffset;

			List<MachineParameter> machines = new List<MachineParameter>();
			for (int i = 0; i < 7; i++)
			{
				machines.Add(MachineParameter.createObject(i, this.m_forceOffset));
			}

			// Sorts in descending numeric order. For example, "12","105","7" becomes
			// "105","12","7". A string that is not a number makes long.Parse throw.
			this.m_tempParam.lost_op.Sort((p1, p2) => long.Parse(p2).CompareTo(long.Parse(p1)));

			// The count is cast to byte, so 256 or more parts wrap around. For example, 256
			// becomes 0, and then nothing is copied.
			matchup_result_Q.lost_item_num = (byte)this.m_tempParam.lost_op.Count;
			if (matchup_result_Q.lost_item_num > 0)
			{
				matchup_result_Q.make_lost_item_id(matchup_result_Q.lost_item_num);
				for (int i = 0; i < matchup_result_Q.lost_item_num; i++)
				{
					OpObject.createObject(this.m_tempParam.lost_op[i]);
					matchup_result_Q.lost_item_id[i] = this.m_tempParam.lost_op[i];
				}
			}

			// A single force entry is sent. Slots 0 to 5 fill the unit, character and option-part
			// arrays, and slot 6 fills the ship fields.
			matchup_result_Q.make_force(1);
			var force = GlobalDatas.m_userdata.m_force[this.m_forceOffset];
			matchup_result_Q.force[0].force_id = GlobalDatas.m_userdata.m_force_item_id[this.m_forceOffset];
			matchup_result_Q.force[0].force_index = GlobalDatas.m_userdata.m_force_id[this.m_forceOffset];
			for (int i = 0; i < 6; i++)
			{
				matchup_result_Q.force[0].unit_user_item_ids[i] = force[i].UnitNumber;
				matchup_result_Q.force[0].character_user_item_ids[i] = force[i].CharNumber;
				matchup_result_Q.force[0].option_part_user_item_ids[i] = force[i].OpNumber;
			}
			matchup_result_Q.force[0].ship_user_item_id = force[6].UnitNumber;
			matchup_result_Q.force[0].ship_character_user_item_id = force[6].CharNumber;
			matchup_result_Q.force[0].ship_option_part_user_item_id = force[6].OpNumber;

			// Leader ids come from slot 0's server item ids, not from the force-array numbers used
			// above.
			MachineParameter leader = MachineParameter.createObject(0, this.m_forceOffset);
			matchup_result_Q.force[0].leader_id = leader.m_unit.getSeverItemID();
			matchup_result_Q.force[0].leader_character_id = leader.m_chara.getSeverItemID();
			matchup_result_Q.force[0].leader_option_part = leader.m_part.getSeverItemID();

			// Character-only slots are packed after the six main characters. Force slots 13 to 15
			// go to indices 6 to 8, and slots 7 to 12 go to indices 9 to 14. The force array needs
			// at least 16 entries, and character_user_item_ids needs at least 15.
			for (int i = 0; i < 3; i++)
			{
				matchup_result_Q.force[0].character_user_item_ids[6 + i] = force[13 + i].CharNumber;
			}
			for (int i = 0; i < 6; i++)
			{
				matchup_result_Q.force[0].character_user_item_ids[9 + i] = force[7 + i].CharNumber;
			}

			// user_force_id uses the selected force offset, and the rest of the force uses
			// m_forceOffset, which is set from it.
			matchup_result_Q.user_force_id = GlobalDatas.m_userdata.m_force_item_id[LocalSaveData.m_selectForceOffset];
			matchup_result_Q.item_id = this.m_tempParam.self_used_itemid;
			matchup_result_Q.time = this.m_tempParam.time;
			matchup_result_Q.skill_num = this.m_tempParam.skill_num;
			matchup_result_Q.rightness = this.m_tempParam.rightness;
			matchup_result_Q.break_num = this.m_tempParam.break_num;
			return matchup_result_Q;
		}, this.m_manager.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r)
		{
			// A null response marks the report as done without storing a result, so setupinf later
			// builds an empty result.
			if (r == null)
			{
				this.resultConnect = true;
				return;
			}
			PrilaLio.GameConnectProt.matchup_result_R matchup_result_R = (PrilaLio.GameConnectProt.matchup_result_R)r;
			LocalSaveData.deleteTicketID();
			// On a failed report the ticket is still removed, but result and resultConnect are
			// left unchanged.
			if (matchup_result_R.success != 1)
			{
				return;
			}
			this.result = matchup_result_R;
			this.resultConnect = true;
		}), this.m_manager.createErrorCall(delegate
		{
			this.error_call();
		}), dummy, 200, 0, true, string.Empty);
		// Only this request sets errorToTop.
		thread.errorToTop = true;
		return thread;
	}

	private NetworkThreadObject createColiseumInfoThread(bool dummy = true)
	{
		return new NetworkThreadObject(delegate
		{
			PrilaLio.GameConnectProt.get_colosseum_info_Q get_colosseum_info_Q = new PrilaLio.GameConnectProt.get_colosseum_info_Q();
			get_colosseum_info_Q.user_id = LocalSaveData.getUserID();
			return get_colosseum_info_Q;
		}, this.m_manager.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r)
		{
			// A null response ends the waiting at once by clearing m_connect. A real response is
			// only stored in m_temp2.
			if (r == null)
			{
				this.m_connect = false;
				return;
			}
			this.m_temp2 = (PrilaLio.GameConnectProt.get_colosseum_info_R)r;
		}), this.m_manager.createErrorCall(delegate
		{
			this.error_call();
		}), dummy, 200, 0, false, string.Empty);
	}

	/// <summary>
	/// Makes no request. It copies the player's current base figures into m_baseInfo1 when
	/// startConnect builds its list, and returns null.
	/// </summary>
	private NetworkThreadObject createBaseInfoThread(bool dummy = true)
	{
		this.m_baseInfo1 = new PrilaLio.GameConnectProt.get_base_state_R();
		this.m_baseInfo1.base_level = GlobalDatas.m_userdata.m_colonyLevel;
		this.m_baseInfo1.character_storage = GlobalDatas.m_userdata.m_char_storage;
		this.m_baseInfo1.unit_storage = GlobalDatas.m_userdata.m_unit_storage;
		this.m_baseInfo1.ship_storage = GlobalDatas.m_userdata.m_ship_storage;
		this.m_baseInfo1.option_part_storage = GlobalDatas.m_userdata.m_op_storage;
		this.m_baseInfo1.friend_max = GlobalDatas.m_userdata.m_friend_max;
		this.m_baseInfo1.en_max = (short)GlobalDatas.m_userdata.m_maxEN;
		return null;
	}

	private NetworkThreadObject createBaseInfoThread2(bool dummy = true)
	{
		return new NetworkThreadObject(delegate
		{
			// The base state is requested only when the level-up check said a level-up happened,
			// or when that check left no response.
			if (this.m_temp != null && this.m_temp.level_up == 0)
			{
				return null;
			}
			PrilaLio.GameConnectProt.get_base_state_Q get_base_state_Q = new PrilaLio.GameConnectProt.get_base_state_Q();
			get_base_state_Q.user_id = LocalSaveData.getUserID();
			return get_base_state_Q;
		}, this.m_manager.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r)
		{
			// A null response is replaced with a locally built state, so m_baseInfo2 is set after
			// every success callback.
			if (r == null)
			{
				PrilaLio.GameConnectProt.get_base_state_R dummyState = new PrilaLio.GameConnectProt.get_base_state_R();
				dummyState.base_level = 4;
				dummyState.en_max = 120;
				dummyState.friend_max = 12;
				dummyState.unit_storage = 35;
				dummyState.ship_storage = 12;
				dummyState.option_part_storage = 32;
				dummyState.character_storage = 21;
				r = dummyState;
			}
			this.m_baseInfo2 = (PrilaLio.GameConnectProt.get_base_state_R)r;
		}), this.m_manager.createErrorCall(delegate
		{
		}), dummy, 200, 0, false, string.Empty);
	}

	private NetworkThreadObject createBaseLevelupCheckThread(bool dummy = true)
	{
		return new NetworkThreadObject(delegate
		{
			PrilaLio.GameConnectProt.check_base_levelup_Q check_base_levelup_Q = new PrilaLio.GameConnectProt.check_base_levelup_Q();
			check_base_levelup_Q.user_id = LocalSaveData.getUserID();
			check_base_levelup_Q.ticket_id = LocalSaveData.getTicketID();
			return check_base_levelup_Q;
		}, this.m_manager.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r)
		{
			// A null response is replaced with a locally built response that reports a level-up
			// with two reward entries.
			if (r == null)
			{
				PrilaLio.GameConnectProt.check_base_levelup_R dummyLevelup = new PrilaLio.GameConnectProt.check_base_levelup_R();
				dummyLevelup.level_up = 1;
				dummyLevelup.list_num = 2;
				dummyLevelup.list_array = new PrilaLio.GameConnectProt.present_data[]
				{
					new PrilaLio.GameConnectProt.present_data(),
					new PrilaLio.GameConnectProt.present_data()
				};
				dummyLevelup.list_array[0].type = 6;
				dummyLevelup.list_array[0].value = 1000;
				dummyLevelup.list_array[1].type = 4;
				dummyLevelup.list_array[1].card_id = 10000001L;
				r = dummyLevelup;
			}
			this.m_temp = (PrilaLio.GameConnectProt.check_base_levelup_R)r;
			// The ticket is removed after the check, for both real and locally built responses.
			LocalSaveData.deleteTicketID();
		}), this.m_manager.createErrorCall(delegate
		{
		}), dummy, 200, 0, false, string.Empty);
	}

	/// <summary>
	/// The last request in the list. Applying save_data[0] refreshes the user data, and clearing
	/// m_connect lets _main run setupinf.
	/// </summary>
	private NetworkThreadObject createLoadSaveDataThread(MenuScene manager, bool dummy = true)
	{
		return new NetworkThreadObject(delegate
		{
			PrilaLio.GameConnectProt.load_save_data_Q load_save_data_Q = new PrilaLio.GameConnectProt.load_save_data_Q();
			load_save_data_Q.user_id = LocalSaveData.getUserID();
			return load_save_data_Q;
		}, manager.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r)
		{
			// Any exception while applying the save data is logged. m_connect is then cleared,
			// so the page does not wait.
			try
			{
				// A null response returns here, leaving m_connect unchanged.
				if (r == null)
				{
					return;
				}
				PrilaLio.GameConnectProt.load_save_data_R load_save_data_R = (PrilaLio.GameConnectProt.load_save_data_R)r;
				GlobalDatas.m_userdata.createDataToServer(load_save_data_R.save_data[0]);
				this.m_connect = false;
			}
			catch (Exception e)
			{
				UnityEngine.Debug.LogException(e);
				this.m_connect = false;
			}
		}), manager.createErrorCall(delegate
		{
		}), dummy, 200, 0, false, string.Empty);
	}

	/// <summary>
	/// The player's own panel. Every element is parented to gc_r_selfinfo_base under
	/// Result_SelfView, and inoutAnime slides that root. reset_selfinfo fills its texts from the
	/// selected force.
	/// </summary>
	public class selfinfoview
	{
		public IRes_TransAnimeObject inoutAnime;
		public bool isInOutAnimationEnd = true;

		public IRes_Object Result_SelfView = new IRes_Object(new IRes.Math.Vector3(0, 0, 0), new IRes.Math.Vector3(1, 1, 1), 0);
		public IRes_TextObject gc_r_left_exppoint_t = new IRes_TextObject(new IRes.Math.Vector3(456f, 238f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "1", new Color(1f, 1f, 0f, 1f), new Vector2(10f, 10f), TextAnchor.UpperCenter);

		public IRes_TextObject gc_r_winpones_t = new IRes_TextObject(new IRes.Math.Vector3(190f, 187f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "1", new Color(1f, 1f, 1f, 1f), new Vector2(10f, 10f), TextAnchor.UpperCenter);
		public IRes_TextObject gc_r_winpoint_t = new IRes_TextObject(new IRes.Math.Vector3(190f, 150f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "1", new Color(1f, 1f, 1f, 1f), new Vector2(10f, 10f), TextAnchor.UpperCenter);

		public IRes_TextObject gc_r_left_lvpoint_t = new IRes_TextObject(new IRes.Math.Vector3(136f, 238f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "1", new Color(1f, 1f, 0f, 1f), new Vector2(10f, 10f), TextAnchor.UpperCenter);
		public IRes_TextObject gc_r_winexppoint_t = new IRes_TextObject(new IRes.Math.Vector3(553f, 150f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "1", new Color(1f, 1f, 1f, 1f), new Vector2(10f, 10f), TextAnchor.UpperCenter);
		public IRes_AnimeObject gc_r_levelup = new IRes_AnimeObject(new IRes.Math.Vector3(350f, 82f, 0f), new IRes.Math.Vector3(1, 1, 1), 0f, "menu/data/anim/gcolo2.bytes", new Color(1f, 1f, 1f, 1f), 34, 1f, true);
		public IRes_TextObject gc_r_selfinfo_lvname_t = new IRes_TextObject(new IRes.Math.Vector3(391f, 36f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "一等兵", new Color(1f, 1f, 1f, 1f), new Vector2(8f, 8f), TextAnchor.UpperCenter);
		public IRes_TextObject gc_r_selfinfo_id_t = new IRes_TextObject(new IRes.Math.Vector3(313f, 10f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "123456789", new Color(1f, 1f, 1f, 1f), new Vector2(10f, 10f), TextAnchor.UpperLeft);
		public IRes_TextObject gc_r_selfinfo_lv_t = new IRes_TextObject(new IRes.Math.Vector3(391f, 60f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "999", new Color(1f, 1f, 1f, 1f), new Vector2(8f, 8f), TextAnchor.UpperCenter);
		public IRes_TextObject gc_r_selfinfo_msnum_t = new IRes_TextObject(new IRes.Math.Vector3(566f, 36f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "6", new Color(1f, 1f, 1f, 1f), new Vector2(8f, 8f), TextAnchor.UpperCenter);
		public IRes_AnimeObject gc_r_selfinfo_base = new IRes_AnimeObject(new IRes.Math.Vector3(0f, 0f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/gcolo2.bytes", new Color(1f, 1f, 1f, 1f), 35, 1f, true);
		public IRes_AnimeObject gc_r_pointview = new IRes_AnimeObject(new IRes.Math.Vector3(0f, 108f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/gcolo2.bytes", new Color(1f, 1f, 1f, 1f), 8, 1f, true);
		public IRes_TextObject gc_r_selfinfo_ticketnum_t = new IRes_TextObject(new IRes.Math.Vector3(510f, 8f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "999", new Color(1f, 1f, 1f, 1f), new Vector2(10f, 10f), TextAnchor.UpperCenter);
		public IRes_TextObject gc_r_selfinfo_def_t = new IRes_TextObject(new IRes.Math.Vector3(566f, 84f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "999999", new Color(1f, 1f, 1f, 1f), new Vector2(8f, 8f), TextAnchor.UpperCenter);
		public IRes_TextObject gc_r_selfinfo_name_t = new IRes_TextObject(new IRes.Math.Vector3(100f, 10f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "ああああああああ", new Color(1f, 1f, 1f, 1f), new Vector2(10f, 10f), TextAnchor.UpperLeft);
		public IRes_TextObject gc_r_selfinfo_att_t = new IRes_TextObject(new IRes.Math.Vector3(566f, 60f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "999999", new Color(1f, 1f, 1f, 1f), new Vector2(8f, 8f), TextAnchor.UpperCenter);
		public IRes_TextObject gc_r_gpoint_t = new IRes_TextObject(new IRes.Math.Vector3(633f, 10f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "01/10", new Color(1f, 1f, 1f, 1f), new Vector2(10f, 10f), TextAnchor.UpperLeft);
		public IRes_Sprite gc_r_selfinfo_ms = new IRes_Sprite(new IRes.Math.Vector3(10f, 41f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "tex/tip/unit/mst_0.png", 55f, 55f, new Color(1f, 1f, 1f, 1f), new Vector2(0f, 0f), new Vector2(0f, 0f), new Vector2(1f, 1f), true);
		public IRes_Sprite gc_r_selfinfo_ch = new IRes_Sprite(new IRes.Math.Vector3(69f, 41f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "tex/tip/chara/ct_0.png", 55f, 55f, new Color(1f, 1f, 1f, 1f), new Vector2(0f, 0f), new Vector2(0f, 0f), new Vector2(1f, 1f), true);
		public IRes_Sprite gc_r_selfinfo_sub = new IRes_Sprite(new IRes.Math.Vector3(135f, 41f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "tex/tip/chara/ct_4.png", 55f, 55f, new Color(1f, 1f, 1f, 1f), new Vector2(0f, 0f), new Vector2(0f, 0f), new Vector2(1f, 1f), true);
		public IRes_Sprite gc_r_selfinfo_op = new IRes_Sprite(new IRes.Math.Vector3(193f, 41f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "tex/tip/op/op_0.png", 55f, 55f, new Color(1f, 1f, 1f, 1f), new Vector2(0f, 0f), new Vector2(0f, 0f), new Vector2(1f, 1f), true);

		/// <summary>
		/// Set by reset_selfinfo from the leader's first sub character. An id of 0 hides that
		/// thumbnail.
		/// </summary>
		private bool subself;
		public bool waitanime;

		/// <summary>
		/// The total attack and defence lost to unmatched terrain, as the sum of halves. A nonzero
		/// value switches draw to the two-colour "value(-loss)" text.
		/// </summary>
		private int def_atk=0;
		private int def_def=0;

		/// <summary>
		/// The white value part and the red loss part of that text. reset_selfinfo builds them only
		/// when a loss exists.
		/// </summary>
		IResFontSystem.IResStringData atk_nomral = new IResFontSystem.IResStringData();
		IResFontSystem.IResStringData def_nomral = new IResFontSystem.IResStringData();

		IResFontSystem.IResStringData atk_down = new IResFontSystem.IResStringData();
		IResFontSystem.IResStringData def_down = new IResFontSystem.IResStringData();

		public selfinfoview()
		{
			this.init();
		}

		/// <summary>
		/// Links the elements to the base, and the base to the root. The slide goes from x 800 to x
		/// 0 by key 40 and holds until 60. The flag is left true, so nothing slides until the
		/// parent sets it to false.
		/// </summary>
		public void init()
		{
			this.gc_r_left_exppoint_t.root = this.gc_r_selfinfo_base;
			this.gc_r_winpones_t.root = this.gc_r_selfinfo_base;
			this.gc_r_winpoint_t.root = this.gc_r_selfinfo_base;
			this.gc_r_left_lvpoint_t.root = this.gc_r_selfinfo_base;
			this.gc_r_winexppoint_t.root = this.gc_r_selfinfo_base;
			this.gc_r_levelup.root = gc_r_selfinfo_base;
			this.gc_r_selfinfo_lvname_t.root = gc_r_selfinfo_base;
			this.gc_r_selfinfo_id_t.root = gc_r_selfinfo_base;
			this.gc_r_selfinfo_lv_t.root = gc_r_selfinfo_base;
			this.gc_r_selfinfo_msnum_t.root = gc_r_selfinfo_base;

			this.gc_r_selfinfo_base.root = Result_SelfView;

			this.gc_r_pointview.root = gc_r_selfinfo_base;
			this.gc_r_selfinfo_ticketnum_t.root = gc_r_selfinfo_base;
			this.gc_r_selfinfo_def_t.root = gc_r_selfinfo_base;
			this.gc_r_selfinfo_name_t.root = gc_r_selfinfo_base;
			this.gc_r_selfinfo_att_t.root = gc_r_selfinfo_base;
			this.gc_r_gpoint_t.root = gc_r_selfinfo_base;
			this.gc_r_selfinfo_ms.root = gc_r_selfinfo_base;
			this.gc_r_selfinfo_ch.root = gc_r_selfinfo_base;
			this.gc_r_selfinfo_sub.root = gc_r_selfinfo_base;
			this.gc_r_selfinfo_op.root = gc_r_selfinfo_base;
			this.inoutAnime = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, GameParameter.move_speed, this.Result_SelfView, 0, new float[]
			{
				0f,
				40f,
				60f
			}, new UnityEngine.Vector3[]
			{
				new UnityEngine.Vector3(800f, 0f, 0f),
				UnityEngine.Vector3.zero,
				UnityEngine.Vector3.zero
			});


			this.inoutAnime.update();
			this.isInOutAnimationEnd = true;
		}

		/// <summary>
		/// The sub-animations always advance. While the slide is active, it steps and returns. The
		/// persentwait argument has no further effect here.
		/// </summary>
		public void main(IResInput input, bool persentwait = false)
		{
			this.gc_r_levelup.main(null);
			this.gc_r_selfinfo_base.main(null);
			this.gc_r_pointview.main(null);
			if (!this.isInOutAnimationEnd)
			{
				this.inoutAnime.update();
				if (this.inoutAnime.isEnd())
				{
					this.isInOutAnimationEnd = true;
				}
				return;
			}
			if (persentwait)
			{
				return;
			}
		}

		public void draw()
		{
			this.gc_r_left_exppoint_t.draw();
			this.gc_r_winpones_t.draw();
			this.gc_r_winpoint_t.draw();
			this.gc_r_left_lvpoint_t.draw();
			this.gc_r_winexppoint_t.draw();
			this.gc_r_selfinfo_lvname_t.draw();
			this.gc_r_selfinfo_id_t.draw();
			this.gc_r_selfinfo_lv_t.draw();
			this.gc_r_selfinfo_msnum_t.draw();
			this.gc_r_selfinfo_base.draw();
			this.gc_r_pointview.draw();
			this.gc_r_selfinfo_ticketnum_t.draw();
			this.gc_r_selfinfo_name_t.draw();
			this.gc_r_gpoint_t.draw();
			this.gc_r_selfinfo_ms.draw();
			this.gc_r_selfinfo_ch.draw();
			this.gc_r_selfinfo_op.draw();

			if (this.subself)
			{
				this.gc_r_selfinfo_sub.draw();
			}

			// The loss text is drawn twice: first in black at +1,+1 as a shadow, then as the white
			// and red parts at the position 1 px lower.
			if (def_atk == 0)
			{
				this.gc_r_selfinfo_att_t.draw();
			}
			else
			{
				IRes.Math.Vector3 pos = gc_r_selfinfo_att_t.getPos();
				pos.y += 1;
				// The size is 10 times the part's size. Since the part was created with a size of
				// width × 0.1, this gives back the fitted width. For example, 8 → 0.8 → 8.
				IRes2DManager.drawText(atk_nomral.str + atk_down.str, pos.x + 1, pos.y + 1, pos.z, Color.black, atk_nomral.size * 10f, atk_nomral.size * 10f, TextAnchor.UpperCenter);
				IRes2DManager.drawText(pos.x, pos.y, pos.z, TextAnchor.UpperCenter, new IResFontSystem.IResStringData[] { atk_nomral, atk_down });

			}
			if (def_def == 0)
			{
				gc_r_selfinfo_def_t.draw();
			}
			else
			{ 

				IRes.Math.Vector3 pos = gc_r_selfinfo_def_t.getPos();
				pos.y += 1;
				IRes2DManager.drawText(def_nomral.str + def_down.str, pos.x + 1, pos.y + 1, pos.z, Color.black, def_nomral.size * 10f, def_nomral.size * 10f, TextAnchor.UpperCenter);
				IRes2DManager.drawText(pos.x, pos.y, pos.z, TextAnchor.UpperCenter, new IResFontSystem.IResStringData[] { def_nomral, def_down });
			}
		}

		/// <summary>
		/// Walks the 7 slots of the selected force. Slot 0 supplies the leader thumbnails. Every
		/// unit slot adds to the totals, and non-ship units are counted. For a machine where
		/// isRightness returns 0, half its power and defence, rounded down, is added to the losses.
		/// For example, 1000/601 adds 500/300.
		/// </summary>
		public void reset_selfinfo(byte rightness)
		{
			int tempatk = 0;
			int tempdef = 0;
			int unitnum =0;
			for (int i = 0; i < 7; i++)
			{
				MachineParameter machineParameter = MachineParameter.createObject(i, LocalSaveData.m_selectForceOffset);
				if (i == 0)
				{
					gc_r_selfinfo_ms.path = GameParameter.createUnitThumbnailPath(machineParameter.m_unit.getID(), true);
					gc_r_selfinfo_op.path = GameParameter.createOptionPartThumbnailPath(machineParameter.m_part.getID(), true);
					gc_r_selfinfo_ch.path = GameParameter.createCharaThumbnailPath(machineParameter.m_chara.getID(), true, false);
					gc_r_selfinfo_sub.path = GameParameter.createCharaThumbnailPath(machineParameter.m_chara_sub1.getID(), true, true);
					if (machineParameter.m_chara_sub1.getID() == 0L)
					{
						this.subself = false;
					}
					else
					{
						this.subself = true;
					}
				}
				if (machineParameter.isUnit())
				{
					if (!machineParameter.isShip())
					{
						unitnum++;
					}
					tempatk += machineParameter.getPower(null);
					tempdef += machineParameter.getDefence(null);
					if (BattleMath.isRightness(machineParameter, rightness) == 0)//不利属性の場合は半分のAR
					{
						// These fields are never reset here, so a second call adds to the earlier
						// losses.
						def_atk += machineParameter.getPower(null) / 2;
						def_def += machineParameter.getDefence(null) / 2;
					}
				}
			}
			gc_r_selfinfo_lv_t.text = ColosseumParam.getClassLevel(GlobalDatas.m_userdata.m_colosseum_level).ToString();
			gc_r_selfinfo_lvname_t.text = ColosseumParam.getClassName(GlobalDatas.m_userdata.m_colosseum_level);
			// Each text is fitted to a width, 70 px here at a base size of 8. The name uses 170 px
			// at 10 and the id 110 px at 10.
			gc_r_selfinfo_lvname_t.font.Set(IRes2DManager.getStringSafeSize_Width(gc_r_selfinfo_lvname_t.text, 8, 70f), 8f);

			gc_r_selfinfo_name_t.text = GlobalDatas.m_userdata.m_userName;
			gc_r_selfinfo_name_t.font.Set(IRes2DManager.getStringSafeSize_Width(gc_r_selfinfo_name_t.text, 10, 170f), 10f);

			gc_r_selfinfo_id_t.text = LocalSaveData.getUserID().ToString();
			gc_r_selfinfo_id_t.font.Set(IRes2DManager.getStringSafeSize_Width(gc_r_selfinfo_id_t.text, 10, 110f), 10f);

			gc_r_selfinfo_ticketnum_t.text = GlobalDatas.m_userdata.m_coliseum.ToString();
			gc_r_selfinfo_msnum_t.text = unitnum.ToString();

			float atk_width = 0;
			float def_width = 0;

			gc_r_selfinfo_att_t.text = tempatk.ToString();
			gc_r_selfinfo_def_t.text = tempdef.ToString();

			if (this.def_atk == 0)
			{
				this.gc_r_selfinfo_att_t.font.Set(IRes2DManager.getStringSafeSize_Width(this.gc_r_selfinfo_att_t.text, 8, 70f), 8f);
			}
			else
			{
				// The size of both parts comes from the width of the combined "value(-loss)"
				// string, scaled by 0.1.
				atk_width = IRes2DManager.getStringSafeSize_Width(this.gc_r_selfinfo_att_t.text + "(-" + this.def_atk + ")", 8, 70f);
				atk_down = IResFontSystem.IResStringData.createObject("(-" + this.def_atk + ")", atk_width * .1f, Color.red);
				atk_nomral = IResFontSystem.IResStringData.createObject(this.gc_r_selfinfo_att_t.text, atk_width * .1f, Color.white);
			}
			if (this.def_def == 0)
			{
				this.gc_r_selfinfo_def_t.font.Set(IRes2DManager.getStringSafeSize_Width(this.gc_r_selfinfo_def_t.text, 8, 70f), 8f);
			}
			else
			{
				def_width = IRes2DManager.getStringSafeSize_Width(this.gc_r_selfinfo_def_t.text + "(-" + this.def_def + ")", 8, 70f);

				def_down = IResFontSystem.IResStringData.createObject("(-" + this.def_def + ")", def_width * .1f, Color.red);
				def_nomral = IResFontSystem.IResStringData.createObject(this.gc_r_selfinfo_def_t.text, def_width * .1f, Color.white);
			}
		}
	}

	/// <summary>
	/// The opponent's panel, 310 px below the player panel. It is filled from the opponent info
	/// once in the constructor, and has a friend-request button with its own effect and dialogs.
	/// </summary>
	public class userinfoview
	{
		public IRes_TransAnimeObject inoutAnime;

		public IRes_Object Result_UserView = new IRes_Object(new IRes.Math.Vector3(0, 310, 0), new IRes.Math.Vector3(1, 1, 1), 0);
		public IRes_TextObject gc_r_userinfo_att_t = new IRes_TextObject(new IRes.Math.Vector3(566f, 62f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "999999", new Color(1f, 1f, 1f, 1f), new Vector2(8f, 8f), TextAnchor.UpperCenter);
		public IRes_TextObject gc_r_userinfo_def_t = new IRes_TextObject(new IRes.Math.Vector3(566f, 86f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "999999", new Color(1f, 1f, 1f, 1f), new Vector2(8f, 8f), TextAnchor.UpperCenter);
		public IRes_TextObject gc_r_userinfo_id_t = new IRes_TextObject(new IRes.Math.Vector3(313f, 10f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "123456789", new Color(1f, 1f, 1f, 1f), new Vector2(10f, 10f), TextAnchor.UpperLeft);
		public IRes_AnimeObject gc_r_userinfo_gjbar = new IRes_AnimeObject(new IRes.Math.Vector3(0f, 108f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/gcolo2.bytes", new Color(1f, 1f, 1f, 1f), 11, 1f, true);
		public IRes_AnimeObject gc_r_userinfo_subtitle = new IRes_AnimeObject(new IRes.Math.Vector3(-20f, -33f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/gcolo2.bytes", new Color(1f, 1f, 1f, 1f), 4, 1f, true);
		public IRes_TextObject gc_r_userinfo_lv_t = new IRes_TextObject(new IRes.Math.Vector3(391f, 62f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "999", new Color(1f, 1f, 1f, 1f), new Vector2(8f, 8f), TextAnchor.UpperCenter);
		public IRes_TextObject gc_r_userinfo_fighttype_t = new IRes_TextObject(new IRes.Math.Vector3(560f, 10f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "対戦地形；地上", new Color(1f, 1f, 1f, 1f), new Vector2(10f, 10f), TextAnchor.UpperCenter);
		public IRes_AnimeObject gc_r_userinfo_base = new IRes_AnimeObject(new IRes.Math.Vector3(0f, 33f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/gcolo2.bytes", new Color(1f, 1f, 1f, 1f), 36, 1f, true);
		public IRes_TextObject gc_r_userinfo_name_t = new IRes_TextObject(new IRes.Math.Vector3(100f, 10f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "ああああああああ", new Color(1f, 1f, 1f, 1f), new Vector2(10f, 10f), TextAnchor.UpperLeft);
		public IRes_TextObject gc_r_userinfo_msnum_t = new IRes_TextObject(new IRes.Math.Vector3(566f, 38f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "6", new Color(1f, 1f, 1f, 1f), new Vector2(8f, 8f), TextAnchor.UpperCenter);
		public IRes_TextObject gc_r_userinfo_lvname_t = new IRes_TextObject(new IRes.Math.Vector3(391f, 38f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "一等兵", new Color(1f, 1f, 1f, 1f), new Vector2(8f, 8f), TextAnchor.UpperCenter);

		public IRes_AnimeObject gc_r_friend_button_effect = new IRes_AnimeObject(new IRes.Math.Vector3(305f, 119f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/gcolo2.bytes", new Color(1f, 1f, 1f, 1f), 12, GameParameter.button_effect_speed, true);
		public IRes_Button gc_r_friend_button = new IRes_Button(new IRes.Math.Vector3(305f, 464f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, new Vector2(112f, 36f), new Vector2(0f, 0f), 4, string.Empty, 0, 0, true, new Color(0.28f, 0.28f, 0.28f, 1f), string.Empty);
		public IRes_Sprite gc_r_userinfo_ms = new IRes_Sprite(new IRes.Math.Vector3(10f, 41f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "tex/tip/unit/mst_0.png", 55f, 55f, new Color(1f, 1f, 1f, 1f), new Vector2(0f, 0f), new Vector2(0f, 0f), new Vector2(1f, 1f), true);
		public IRes_Sprite gc_r_userinfo_ch = new IRes_Sprite(new IRes.Math.Vector3(69f, 41f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "tex/tip/chara/ct_0.png", 55f, 55f, new Color(1f, 1f, 1f, 1f), new Vector2(0f, 0f), new Vector2(0f, 0f), new Vector2(1f, 1f), true);
		public IRes_Sprite gc_r_userinfo_sub = new IRes_Sprite(new IRes.Math.Vector3(135f, 41f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "tex/tip/chara/ct_4.png", 55f, 55f, new Color(1f, 1f, 1f, 1f), new Vector2(0f, 0f), new Vector2(0f, 0f), new Vector2(1f, 1f), true);
		public IRes_Sprite gc_r_userinfo_op = new IRes_Sprite(new IRes.Math.Vector3(193f, 41f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "tex/tip/op/op_0.png", 55f, 55f, new Color(1f, 1f, 1f, 1f), new Vector2(0f, 0f), new Vector2(0f, 0f), new Vector2(1f, 1f), true);

		public IRes_AnimeObject gc_c_userinfo_wakaba = new IRes_AnimeObject(new IRes.Math.Vector3(640f, 15f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/beginner.bytes", Color.white, 1, 1f, true);

		private bool subuser;

		public bool isInOutAnimationEnd = true;
		public bool waitanime;

		/// <summary>
		/// Set by a tap on the friend button. While set, the button effect plays, and its end opens
		/// a dialog.
		/// </summary>
		public bool friend_flage;

		private ColiseumOpponent.OpponentUserInfo userinfo;

		private NewColiseumResult parent;

		/// <summary>
		/// Taken from the result's friend_flag. It selects the request dialog or the "already
		/// friends or pending" dialog, and a successful request clears it.
		/// </summary>
		private bool enablefreind;

		public userinfoview(NewColiseumResult parent, ColiseumOpponent.OpponentUserInfo _userinfo, bool enablefreind = false)
		{
			this.userinfo = _userinfo;
			this.parent = parent;
			this.enablefreind = enablefreind;
			this.init();
			this.reset_userinfo();
		}

		public void init()
		{
			this.gc_r_userinfo_att_t.root = this.gc_r_userinfo_base;
			this.gc_r_userinfo_def_t.root = this.gc_r_userinfo_base;
			this.gc_r_userinfo_id_t.root = this.gc_r_userinfo_base;
			this.gc_r_userinfo_gjbar.root = this.gc_r_userinfo_base;
			this.gc_r_userinfo_subtitle.root = this.gc_r_userinfo_base;
			this.gc_r_userinfo_lv_t.root = this.gc_r_userinfo_base;
			this.gc_r_userinfo_fighttype_t.root = this.gc_r_userinfo_base;
			this.gc_r_userinfo_base.root = Result_UserView;
			this.gc_r_userinfo_name_t.root = this.gc_r_userinfo_base;
			this.gc_r_userinfo_msnum_t.root = this.gc_r_userinfo_base;
			this.gc_r_userinfo_lvname_t.root = this.gc_r_userinfo_base;
			this.gc_r_friend_button_effect.root = this.gc_r_userinfo_base;
			this.gc_c_userinfo_wakaba.root = this.gc_r_userinfo_base;
			this.gc_r_friend_button.root = this.gc_r_userinfo_base;
			this.gc_r_userinfo_ms.root = this.gc_r_userinfo_base;
			this.gc_r_userinfo_op.root = this.gc_r_userinfo_base;
			this.gc_r_userinfo_sub.root = this.gc_r_userinfo_base;
			this.gc_r_userinfo_ch.root = this.gc_r_userinfo_base;
			// Slides from x 800 to x 0 at y 310 by key 40, then holds until 60.
			this.inoutAnime = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, GameParameter.move_speed, this.Result_UserView, 0, new float[]
			{
				0f,
				40f,
				60f
			}, new UnityEngine.Vector3[]
			{
				new UnityEngine.Vector3(800f, 310f, 0f),
				new UnityEngine.Vector3(0f, 310f, 0f),
				new UnityEngine.Vector3(0f, 310f, 0f)
			});

			this.inoutAnime.update();
			this.isInOutAnimationEnd = true;
			// Clears the scene's on_menu flag when the panel is built, as _main does on every
			// frame.
			MenuScene.m_instance.on_menu = false;
		}

		public void main(IResInput input, bool persentwait = false)
		{
			this.gc_r_userinfo_gjbar.main(null);
			this.gc_r_userinfo_subtitle.main(null);
			this.gc_r_userinfo_base.main(null);
			this.gc_c_userinfo_wakaba.main(null);
			// While the slide plays, neither the friend effect nor the button is processed.
			if (!this.isInOutAnimationEnd)
			{
				this.inoutAnime.update();
				if (this.inoutAnime.isEnd())
				{
					this.isInOutAnimationEnd = true;
				}
				return;
			}
			if (this.friend_flage)
			{
				this.gc_r_friend_button_effect.main(null);
				if (this.gc_r_friend_button_effect.isEnd())
				{
					this.friend_flage = false;
					this.gc_r_friend_button_effect.reset();
					// Asks for confirmation. Yes fetches a ticket and sends the friend request,
					// and either choice clears waitanime and the guidance text.
					if (this.enablefreind)
					{
						IResFontSystem.IResStringData[] arr = new IResFontSystem.IResStringData[]
						{
							GameParameter.T(this.userinfo.m_name.ToString().Trim(), 1f, Color.yellow),
							GameParameter.T("さんに\n",1f,Color.white),
							GameParameter.T("フレンド申請しますか？\n", 1f, Color.white)
						};
                        CautionObjectOk2.createAddObject(
                            ()=>
                            {
                                this.parent.extraText = string.Empty;
                                this.waitanime = false;
                                MenuScene.m_instance.connectStart(new NetworkThreadObject[]
                                {
                                    LocalSaveData.createGetTicketThread(MenuScene.m_instance, NetworkSetting.IS_DUMMY_CONNECT_FRIEND, null, false, string.Empty),
                                    this.createFriendThread(NetworkSetting.IS_DUMMY_CONNECT_COLISENUM)
                                });
                            },
                            ()=>
                            {
                                this.parent.extraText = string.Empty;
                                this.waitanime = false;
                            }, 
                            arr, 0, 0, 
                            this.userinfo.wakaba_mark ? (byte)1 : (byte)0,
                            false);
					}
					else
					{
						// The guidance text stays until the info dialog is closed.
						this.parent.extraText = "画面をタッチしてください。";
						CautionObjectOk.createAddObject(
                            ()=> {
                                this.parent.extraText = string.Empty;
                                this.waitanime = false;
                            }, 
							new IResFontSystem.IResStringData[]{
                                IResFontSystem.IResStringData.createObject("すでにフレンドになっているか、\nすでにフレンド申請中か、\n相手からフレンド申請が来ています。",1,Color.white)
                            });
					}
				}
			}
			// Checked after the effect logic, so a running effect still completes while the button
			// is blocked.
			if (persentwait)
			{
				return;
			}
			// waitanime stays true from the tap until a dialog callback clears it, which blocks
			// repeated requests and the parent's buttons.
			if (this.gc_r_friend_button.isTouchUp(input) && !this.waitanime)
			{
				this.waitanime = true;
				this.friend_flage = true;
			}
		}

		public void draw()
		{
			this.gc_r_userinfo_att_t.draw();
			this.gc_r_userinfo_def_t.draw();
			this.gc_r_userinfo_id_t.draw();
			this.gc_r_userinfo_gjbar.draw();
			this.gc_r_userinfo_subtitle.draw();
			this.gc_r_userinfo_lv_t.draw();
			this.gc_r_userinfo_fighttype_t.draw();
			this.gc_r_userinfo_base.draw();

			this.gc_r_userinfo_name_t.draw();
			this.gc_r_userinfo_msnum_t.draw();
			this.gc_r_userinfo_lvname_t.draw();
			this.gc_r_userinfo_ms.draw();
			this.gc_r_userinfo_ch.draw();
			this.gc_r_userinfo_op.draw();
			if (this.subuser)
			{
				this.gc_r_userinfo_sub.draw();
			}
			if (this.friend_flage)
			{
				this.gc_r_friend_button_effect.draw();
			}
			if (this.userinfo.wakaba_mark)
			{
				this.gc_c_userinfo_wakaba.draw();
			}
		}

		/// <summary>
		/// Copies the opponent's leader thumbnails, class, unit count, stats, name and id into the
		/// texts, each fitted to its width.
		/// </summary>
		private void reset_userinfo()
		{
			this.gc_r_userinfo_ms.path = GameParameter.createUnitThumbnailPath(this.userinfo.m_leader_ms, true);
			this.gc_r_userinfo_op.path = GameParameter.createOptionPartThumbnailPath(this.userinfo.m_leader_op, true);
			this.gc_r_userinfo_ch.path = GameParameter.createCharaThumbnailPath(this.userinfo.m_leader_chr, true, false);
			this.gc_r_userinfo_sub.path = GameParameter.createCharaThumbnailPath(this.userinfo.m_leader_sub, true, true);
			this.gc_r_userinfo_lv_t.text = this.userinfo.m_class.ToString();
			this.gc_r_userinfo_lvname_t.text = this.userinfo.m_classname;
			this.gc_r_userinfo_lvname_t.font.Set(IRes2DManager.getStringSafeSize_Width(this.gc_r_userinfo_lvname_t.text, 8, 70f), 8f);
			this.gc_r_userinfo_msnum_t.text = this.userinfo.m_num.ToString();
			this.gc_r_userinfo_def_t.text = this.userinfo.m_def.ToString();
			this.gc_r_userinfo_def_t.font.Set(IRes2DManager.getStringSafeSize_Width(this.gc_r_userinfo_def_t.text, 8, 70f), 8f);
			this.gc_r_userinfo_att_t.text = this.userinfo.m_attack.ToString();
			this.gc_r_userinfo_att_t.font.Set(IRes2DManager.getStringSafeSize_Width(this.gc_r_userinfo_att_t.text, 8, 70f), 8f);
			this.gc_r_userinfo_name_t.text = this.userinfo.m_name;
			this.gc_r_userinfo_name_t.font.Set(IRes2DManager.getStringSafeSize_Width(this.gc_r_userinfo_name_t.text, 10, 170f), 10f);
			this.gc_r_userinfo_id_t.text = this.userinfo.m_id.ToString();
			this.gc_r_userinfo_id_t.font.Set(IRes2DManager.getStringSafeSize_Width(this.gc_r_userinfo_id_t.text, 10, 110f), 10f);
			string[] rightnessTypeToString = new string[]
			{
				string.Empty,
				"宇宙",
				"地上",
				"水中"
			};
			// m_rightness indexes a 4-entry table: 0 gives an empty string and 1 to 3 give terrain
			// names. A value outside 0 to 3 throws.
			this.gc_r_userinfo_fighttype_t.text = rightnessTypeToString[this.userinfo.m_rightness];
			if (this.userinfo.m_leader_sub == 0L)
			{
				this.subuser = false;
				return;
			}
			this.subuser = true;
		}

		/// <summary>
		/// Builds a one-id list with the opponent and sends a GJ for it. A success shows a
		/// confirmation dialog, and an error shows the daily-limit message.
		/// </summary>
		private NetworkThreadObject createGJThread(bool dummy = true)
		{
			List<int> idx = new List<int>();
			idx.Add(userinfo.m_id);
			return new NetworkThreadObject(delegate
			{
				PrilaLio.GameConnectProt.gj_trans_Q gj_trans_Q = new PrilaLio.GameConnectProt.gj_trans_Q();
				gj_trans_Q.user_id = (int)GlobalDatas.m_userdata.m_userID;
				gj_trans_Q.ticket_id = LocalSaveData.getTicketID();
				gj_trans_Q.num = (short)idx.Count;
				gj_trans_Q.friend_id_array = idx.ToArray();
				return gj_trans_Q;
			}, MenuScene.m_instance.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r)
			{
				if (r == null)
				{
					return;
				}
				PrilaLio.GameConnectProt.gj_trans_R gj_trans_R = (PrilaLio.GameConnectProt.gj_trans_R)r;
				LocalSaveData.deleteTicketID();
				if (gj_trans_R.success == 0)
				{
					return;
				}

                IResFontSystem.IResStringData[] data_arr2 = new IResFontSystem.IResStringData[2];
                data_arr2[0] = IResFontSystem.IResStringData.createObject(userinfo.m_name.ToString().Trim(), 1f, Color.yellow);
                data_arr2[1] = IResFontSystem.IResStringData.createObject("さんに\nＧＪ送信しました。", 1f, Color.white);
				CautionObjectOk.createAddObject
				(
					() =>
					{
						parent.extraText = string.Empty;
						waitanime = false;
					}, data_arr2
				);
			}), MenuScene.m_instance.createErrorCall(delegate
			{
				this.parent.extraText = "画面をタッチしてください。";

				CautionObjectOk.createAddObject(
				() =>
                {
					parent.extraText = string.Empty;
				}, new IResFontSystem.IResStringData[]{
					IResFontSystem.IResStringData.createObject("本日のＧＪ送信は終了しました。\n（０４：００にリセットされます）",1,Color.white)
				});
			}), dummy, 200, 0, false, string.Empty);
		}

		/// <summary>
		/// Sends a friend application for the opponent with the fetched ticket. On success, the
		/// ticket is removed and enablefreind is cleared, so a later tap shows the info dialog
		/// instead.
		/// </summary>
		private NetworkThreadObject createFriendThread(bool dummy = true)
		{
			return new NetworkThreadObject(delegate
			{
				PrilaLio.GameConnectProt.friend_application_Q friend_application_Q = new PrilaLio.GameConnectProt.friend_application_Q();
				friend_application_Q.user_id = (int)GlobalDatas.m_userdata.m_userID;
				friend_application_Q.ticket_id = LocalSaveData.getTicketID();
				friend_application_Q.friend_application_token = string.Empty;
				friend_application_Q.friend_id = userinfo.m_id;
				return friend_application_Q;
			}, MenuScene.m_instance.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r)
			{
				if (r == null)
				{
					return;
				}
				PrilaLio.GameConnectProt.friend_application_R friend_application_R = (PrilaLio.GameConnectProt.friend_application_R)r;
				LocalSaveData.deleteTicketID();
				if (friend_application_R.success == 0)
				{
					return;
				}
				this.enablefreind = false;
				IResFontSystem.IResStringData[] data_arr2 = new IResFontSystem.IResStringData[2];
				data_arr2[0] = GameParameter.T(this.userinfo.m_name.ToString().Trim(), 1f, Color.yellow);
				data_arr2[1] = GameParameter.T("さんに\nフレンド申請しました。", 1f, Color.white);
                CautionObjectOk2.createAddObject(
                    () =>
                    {
                        this.parent.extraText = string.Empty;
                        this.waitanime = false;
                    },
                    () =>
                    {
                        this.parent.extraText = string.Empty;
                        this.waitanime = false;
                    },
                    data_arr2, 0, 0,
                    this.userinfo.wakaba_mark ? (byte)1 : (byte)0,
					true);
			}), MenuScene.m_instance.createErrorCall(delegate
			{
				// On error the ticket is removed.
				LocalSaveData.deleteTicketID();
			}), dummy, 200, 0, false, string.Empty);
		}
	}

	/// <summary>
	/// A row of lost option-part thumbnails under the other panels. The base slides in, and the
	/// thumbnails are placed relative to it on every draw.
	/// </summary>
	public class brokenOPview
	{
		public IRes_TransAnimeObject inoutAnime;

		private List<ThumbnailObject> m_thumbnailobj_op = new List<ThumbnailObject>();

		public IRes_AnimeObject gc_breaked_item_base = new IRes_AnimeObject(new IRes.Math.Vector3(18f, 0f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/gcolo4.bytes", new Color(1f, 1f, 1f, 1f), 35, 1f, true);

		public UnityEngine.Vector3 m_pos;

		public bool isInOutAnimationEnd = true;

		/// <summary>
		/// Makes one 55×55 thumbnail per lost part. The base slides from x 820 to x 18 at the given
		/// y over key frames 0 to 40.
		/// </summary>
		public static brokenOPview createObj(UnityEngine.Vector3 _pos, List<ResultObject2.ResultObjectLostOp> op)
		{
			brokenOPview temp = new brokenOPview();
			temp.m_pos = _pos;
			temp.m_thumbnailobj_op = new List<ThumbnailObject>();
			for (int i = 0; i < op.Count; i++)
			{
				UnityEngine.Debug.LogWarning("op id = " + op[i].op_id);
				ThumbnailObject to = ThumbnailObject.createObject(GameParameter.createOptionPartThumbnailPath(op[i].op_id, false), false, 0);
				to.setImageSize(55f, 55f);
				temp.m_thumbnailobj_op.Add(to);
			}
			temp.inoutAnime = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, GameParameter.move_speed, temp.gc_breaked_item_base, 0, new float[]
			{
				0f,
				40f
			}, new UnityEngine.Vector3[]
			{
				new UnityEngine.Vector3(820f, _pos.y, 0f),
				new UnityEngine.Vector3(18f, _pos.y, 0f)
			});
			temp.inoutAnime.update();
			return temp;
		}

		/// <summary>
		/// Steps the slide while the flag is false. The parent sets the flag to false when the
		/// ITEMIN state begins.
		/// </summary>
		public void main()
		{
			if (!this.isInOutAnimationEnd)
			{
				this.inoutAnime.update();
				if (this.inoutAnime.isEnd())
				{
					this.isInOutAnimationEnd = true;
				}
				return;
			}
		}

		public void draw()
		{
			gc_breaked_item_base.draw();
			for (int i = 0; i < this.m_thumbnailobj_op.Count; i++)
			{
				// Thumbnails follow the sliding base: x = base + 130 + 60i and y = base + 30. For
				// example, with the base at x 18, the thumbnail at i = 2 sits at 268.
				this.m_thumbnailobj_op[i].m_pos.Set(this.gc_breaked_item_base.pos.x + 130f + 60 * i, this.gc_breaked_item_base.pos.y + 30f);
				this.m_thumbnailobj_op[i].draw();
			}
		}
	}

	/// <summary>
	/// The states in the order _main walks them. BASELVUP, MISSIONDIN, MISSIONDUP and ITEMIN are
	/// skipped when their object or view is absent.
	/// </summary>
	public enum InOutAnimeState
	{
		TITLEIN,
		SELFIN,
		BASELVUP,
		SELFUP,
		USERIN,
		USERUP,
		MISSIONDIN,
		MISSIONDUP,
		ITEMIN,
		FINISH
	}

	/// <summary>
	/// The level-up check response. It feeds BaseLevelUpObject.createObject in setupinf and the
	/// base-info-2 request decision.
	/// </summary>
	private PrilaLio.GameConnectProt.check_base_levelup_R m_temp;

	/// <summary>
	/// Stored by the colosseum-info success callback.
	/// </summary>
	private PrilaLio.GameConnectProt.get_colosseum_info_R m_temp2;

	/// <summary>
	/// The base state copied from the user data before the requests run.
	/// </summary>
	private PrilaLio.GameConnectProt.get_base_state_R m_baseInfo1;

	/// <summary>
	/// The base state from the server, or a locally built one when the response was null.
	/// </summary>
	private PrilaLio.GameConnectProt.get_base_state_R m_baseInfo2;
}
