/*
 * Runs the login-bonus popup in three phases that all read the static reply in
 * LoginBounsObject2.bonus. First an intro slides an operator sprite in and waits for a tap. Then a
 * sheet of daily reward cells slides its cells out along a snaking path, marking the cells already
 * earned. Last comes a scrolling list of cumulative-login rewards with an OK button.
 * LoginBounsObject2.main drives the phases in order each frame: the sheet starts when the intro
 * reaches mode 2, the totals start once the sheet has slid back out, and bonus is cleared when the
 * totals report end. The outer LoginBonusObject wraps one such sequence and also builds the
 * network threads that fetch the reply into bonus and reload save data; a check mode chosen at
 * creation skips the intro wait and lets sheet cells be tapped to preview their rewards.
 */
using System;
using System.Collections.Generic;
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;
using IRes;
using IRes.Math;
using UnityEngine;
using Vector3 = IRes.Math.Vector3;
using Vector2 = UnityEngine.Vector2;

/// <summary>
/// Thin wrapper around one LoginBounsObject2 plus static network helpers; the instance methods only
/// forward to obj, so createObject must have built obj before main, draw or isEnd are called.
/// </summary>
public class LoginBonusObject
{
	/// <summary>
	/// Holds the three phase objects and the reply they share; init must run before main and draw,
	/// and once end is set neither main nor draw does anything.
	/// </summary>
	public class LoginBounsObject2
	{
		/// <summary>
		/// Intro phase. mode counts 0 (waiting for a tap), 1 (bonus effect playing), 2 (operator
		/// re-entering, then waiting for a tap) and 3 (tapped); the outer object moves it on to 4
		/// through setNextMode.
		/// </summary>
		private class LoginBonusStart
		{
			/// <summary>
			/// The four lb_*_flag fields gate both main and draw for the comment balloon, the
			/// OK-button effect, the OK button and the bonus effect; main and the outer object
			/// switch them as the mode changes.
			/// </summary>
			public bool lb_comment_flag;

			public bool lb_ok_button_effect_flag;

			public bool lb_ok_flag;

			public bool lb_effect_flag;

			/// <summary>
			/// Slides lb_operater from x -400 to 360 over 60 frames; built in init, so it is null
			/// until then.
			/// </summary>
			public IRes_TransAnimeObject operater_in_anim;

			/// <summary>
			/// Second entrance of the same sprite, from -400 to 100 over 30 frames, played in mode
			/// 2 after main resets the sprite's x.
			/// </summary>
			public IRes_TransAnimeObject lb_ope_anime_in;

			public IRes_Object LoginBonus = new IRes_Object(default(Vector3), new Vector3(1f, 1f, 1f), 0f);

			/// <summary>
			/// The operator is visible from the start; the tap in mode 0 hides it until mode 2
			/// shows it again.
			/// </summary>
			public bool lb_ope_flag = true;

			public IRes_TextObject lb_comment_text = new IRes_TextObject(new Vector3(360f, 90f, 0f), new Vector3(1f, 1f, 1f), 0f, "本日のログインボーナスです。", new Color(1f, 1f, 1f, 1f), new Vector2(12f, 12f), TextAnchor.MiddleCenter);

			/// <summary>
			/// Starts at x -400, the point both operator slides begin from.
			/// </summary>
			public IRes_Sprite lb_operater = new IRes_Sprite(new Vector3(-400f, 480f, 0f), new Vector3(1.25f, 1.25f, 1f), 0f, "tex/menu/operator/ope_001.png", 256f, 272f, new Color(1f, 1f, 1f, 1f), new Vector2(128f, 272f), new Vector2(0f, 0f), new Vector2(1f, 1f));

			public IRes_AnimeObject lb_operater_comment = new IRes_AnimeObject(default(Vector3), new Vector3(1f, 1f, 1f), 0f, "menu/data/anim/login2.bytes", new Color(1f, 1f, 1f, 1f), 0, 1f, loop: true);

			public IRes_AnimeObject lb_bonus_effect = new IRes_AnimeObject(default(Vector3), new Vector3(1f, 1f, 1f), 0f, "menu/data/anim/login2.bytes", new Color(1f, 1f, 1f, 1f), 1, 1f, loop: true);

			public IRes_AnimeObject lb_bonus_effect2 = new IRes_AnimeObject(default(Vector3), new Vector3(1f, 1f, 1f), 0f, "menu/data/anim/login2.bytes", new Color(1f, 1f, 1f, 1f), 50, 1f, loop: true);

			public IRes_AnimeObject lb_ok_button = new IRes_AnimeObject(new Vector3(460f, 450f, 0f), new Vector3(1f, 1f, 1f), 0f, "FrameWork/anim/touch.bytes", new Color(1f, 1f, 1f, 1f), 0, 1f, loop: false);

			/// <summary>
			/// Touch area of the OK button; init places it under lb_ok_button so it follows the
			/// button.
			/// </summary>
			public IRes_UnityTouchState lb_ok_button_state = new IRes_UnityTouchState(default(Vector3), new Vector3(1f, 1f, 1f), 0f, new Vector2(60f, 20f), -1, new Vector2(-20f, -10f), new Vector2(120f, -10f), new Vector2(120f, 35f), new Vector2(-20f, 35f));

			public IRes_AnimeObject lb_ok_button_effect = new IRes_AnimeObject(default(Vector3), new Vector3(1f, 1f, 1f), 0f, "menu/data/anim/login2.bytes", new Color(1f, 1f, 1f, 1f), 14, 1f, loop: true);

			/// <summary>
			/// The four m_touch_frame rectangles are consulted only in check mode during mode 2,
			/// where a release inside any of them ends the phase in place of a release anywhere.
			/// </summary>
			public IRes_UnityTouchState m_touch_frame_1 = new IRes_UnityTouchState(default(Vector3), new Vector3(1f, 1f, 1f), 0f, new Vector2(100f, 240f), -1, new Vector2(0f, 0f), new Vector2(200f, 0f), new Vector2(200f, 480f), new Vector2(0f, 480f));

			public IRes_UnityTouchState m_touch_frame_2 = new IRes_UnityTouchState(new Vector3(200f, 0f, 0f), new Vector3(1f, 1f, 1f), 0f, new Vector2(260f, 50f), -1, new Vector2(0f, 0f), new Vector2(520f, 0f), new Vector2(520f, 100f), new Vector2(0f, 100f));

			public IRes_UnityTouchState m_touch_frame_3 = new IRes_UnityTouchState(new Vector3(200f, 350f, 0f), new Vector3(1f, 1f, 1f), 0f, new Vector2(260f, 75f), -1, new Vector2(0f, 0f), new Vector2(520f, 0f), new Vector2(520f, 130f), new Vector2(0f, 130f));

			public IRes_UnityTouchState m_touch_frame_4 = new IRes_UnityTouchState(new Vector3(705f, 100f, 0f), new Vector3(1f, 1f, 1f), 0f, new Vector2(7.5f, 125f), -1, new Vector2(0f, 0f), new Vector2(15f, 0f), new Vector2(15f, 250f), new Vector2(0f, 250f));

			/// <summary>
			/// True while the first operator slide is running; main handles nothing else until it
			/// clears.
			/// </summary>
			private bool waitAnime;

			private int mode;

			/// <summary>
			/// Phase of the OK-button pulse, kept in [-1, 1); the button's alpha is 255 times its
			/// square.
			/// </summary>
			private float color = -1f;

			public bool m_check_mode;

			public LoginBonusStart()
			{
			}

			/// <summary>
			/// Builds the two slides and the parent links; in check mode it jumps straight to mode
			/// 1 with the effect showing, so the first slide and the first tap are skipped.
			/// </summary>
			public void init()
			{
				operater_in_anim = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, 1f, lb_operater, 0, new float[2]
				{
					0f,
					60f
				}, new UnityEngine.Vector3[2]
				{
					new UnityEngine.Vector3(-400f, 480f, 0f),
					new UnityEngine.Vector3(360f, 480f, 0f)
				});
				lb_ope_anime_in = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, 1f, lb_operater, 0, new float[2]
				{
					0f,
					30f
				}, new UnityEngine.Vector3[2]
				{
					new UnityEngine.Vector3(-400f, 480f, 0f),
					new UnityEngine.Vector3(100f, 480f, 0f)
				});
				// Each root assignment places an element under another node: the comment text
				// under its balloon animation, the OK effect and touch area under the button,
				// everything else under LoginBonus.
				lb_comment_text.root = lb_operater_comment;
				lb_operater.root = LoginBonus;
				lb_operater_comment.root = LoginBonus;
				lb_bonus_effect.root = LoginBonus;
				lb_bonus_effect2.root = LoginBonus;
				lb_ok_button.root = LoginBonus;
				lb_ok_button_effect.root = lb_ok_button;
				lb_ok_button_state.root = lb_ok_button;
				waitAnime = true;
				// Check mode overrides the defaults just set with the same state a tap in mode 0
				// produces.
				if (m_check_mode)
				{
					waitAnime = false;
					lb_ok_button_effect_flag = true;
					lb_effect_flag = true;
					lb_ope_flag = false;
					lb_ok_flag = false;
					lb_comment_flag = false;
					mode = 1;
				}
			}

			/// <summary>
			/// Per-frame update: the first slide while waitAnime holds, otherwise the mode steps
			/// followed by the flag-gated animations.
			/// </summary>
			public void main(IResInput input)
			{
				if (waitAnime)
				{
					if (input.getState(0) == IResInput.InputTouchState.INPUT_STATE_UP)
					{
						// A release during the first slide raises its playback speed from 1 to 600
						// so it finishes almost at once.
						operater_in_anim.speed = 600f;
					}
					operater_in_anim.update();
					// When the slide ends the comment and OK button appear, and mode 0 is handled
					// from the next frame on.
					if (operater_in_anim.isEnd())
					{
						waitAnime = false;
						lb_comment_flag = true;
						lb_ok_flag = true;
					}
				}
				else
				{
					// A release on the button and a release anywhere lead to the same mode-1
					// state; the second check also catches releases outside the button's area.
					if (mode == 0)
					{
						if (lb_ok_button_state.isTouchUp(input))
						{
							lb_ok_button_effect_flag = true;
							lb_effect_flag = true;
							lb_ope_flag = false;
							lb_ok_flag = false;
							lb_comment_flag = false;
							mode = 1;
						}
						if (input.m_state == IResInput.InputTouchState.INPUT_STATE_UP)
						{
							lb_ok_button_effect_flag = true;
							// Replacing the parameter blanks input only for the rest of this
							// method; the caller still holds the original input.
							input = new IResInput();
							lb_effect_flag = true;
							lb_ope_flag = false;
							lb_ok_flag = false;
							lb_comment_flag = false;
							mode = 1;
						}
					}
					else if (mode == 1)
					{
						// Mode 1 waits for the bonus effect to finish, puts the operator back at x
						// -400 to match lb_ope_anime_in's first keyframe, and restarts the second
						// effect from the beginning.
						if (lb_bonus_effect.isEnd())
						{
							mode = 2;
							lb_ope_flag = true;
							lb_operater.pos.x = -400f;
							lb_bonus_effect2.anim.m_player.RestartSeq();
						}
					}
					else if (mode == 2)
					{
						// Taps are accepted only after the second entrance has finished.
						lb_ope_anime_in.update();
						if (lb_ope_anime_in.isEnd())
						{
							// Outside check mode a release on the button or anywhere ends mode 2;
							// in check mode only a release inside one of the four frames does.
							if (!m_check_mode)
							{
								if (lb_ok_button_state.isTouchUp(input))
								{
									mode = 3;
								}
								if (input.m_state == IResInput.InputTouchState.INPUT_STATE_UP)
								{
									mode = 3;
									input = new IResInput();
								}
							}
							else if (m_touch_frame_1.isTouchUp(input) || m_touch_frame_2.isTouchUp(input) || m_touch_frame_3.isTouchUp(input) || m_touch_frame_4.isTouchUp(input))
							{
								mode = 3;
							}
						}
					}
					// These animations advance only while their flags are on; the first bonus
					// effect plays through mode 1 and the second from mode 2.
					if (lb_comment_flag)
					{
						lb_operater_comment.main(null);
					}
					if (lb_effect_flag)
					{
						if (mode <= 1)
						{
							lb_bonus_effect.main(null);
						}
						if (mode >= 2)
						{
							lb_bonus_effect2.main(null);
						}
					}
					// color steps by 0.02 per frame from -1 and wraps on reaching 1, so alpha =
					// 255 * color² starts at 255, fades to 0 at color 0 and climbs back over 100
					// frames; at color 0.5 it is 63.
					if (lb_ok_flag)
					{
						color += 0.02f;
						if (color >= 1f)
						{
							color = -1f;
						}
						lb_ok_button.main(null);
						lb_ok_button.anim.color.setA((byte)(255f * (color * color)));
					}
				}
			}

			/// <summary>
			/// Elements are drawn in this fixed order; the flags only leave items out, they never
			/// reorder them.
			/// </summary>
			public void draw()
			{
				if (lb_effect_flag)
				{
					if (mode <= 1)
					{
						lb_bonus_effect.draw();
					}
					if (mode >= 2)
					{
						lb_bonus_effect2.draw();
					}
				}
				if (lb_comment_flag)
				{
					lb_comment_text.draw();
				}
				if (lb_ope_flag)
				{
					lb_operater.draw();
				}
				if (lb_comment_flag)
				{
					lb_operater_comment.draw();
				}
				if (lb_ok_flag)
				{
					lb_ok_button.draw();
				}
			}

			/// <summary>
			/// Mode 2 and above counts as ended, which lets the outer object start the sheet while
			/// the operator is still re-entering.
			/// </summary>
			public bool isEnd()
			{
				return mode >= 2;
			}

			/// <summary>
			/// The outer object calls this to show the OK button once the sheet has finished and to
			/// hide it again after the next tap.
			/// </summary>
			public void setNext(bool f)
			{
				lb_ok_flag = f;
			}

			public int getMode()
			{
				return mode;
			}

			/// <summary>
			/// Used by the outer object to step from mode 3 to 4; no branch in main acts on mode 4.
			/// </summary>
			public void setNextMode()
			{
				mode++;
			}

			public void setMode(int _mode)
			{
				mode = _mode;
			}
		}

		/// <summary>
		/// Sheet phase: one cell per entry in bonus.c_app_id_array, a slide-in of the whole sheet
		/// from x 600, then slides that carry cells 2 to 15 from the first cell's spot to their
		/// slots, and finally the result panel, digit counter and effects. isEnd reports when the
		/// last cell has arrived; next and isNextEnd run the slide back out.
		/// </summary>
		private class LoginBonusDrawer
		{
			/// <summary>
			/// One day cell: base sheet, item thumbnail, an earned mark shown only while
			/// lbo_get_flag is set, and a day-number badge.
			/// </summary>
			private class OneObject
			{
				public IRes_Object LoginBonusOneObject = new IRes_Object(default(Vector3), new Vector3(1f, 1f, 1f), 0f);

				public bool lbo_get_flag = true;

				public IRes_AnimeObject lbo_BaseSheet = new IRes_AnimeObject(default(Vector3), new Vector3(1f, 1f, 1f), 0f, "menu/data/anim/login2.bytes", new Color(1f, 1f, 1f, 1f), 5, 1f, loop: true);

				public IRes_Object lbo_node = new IRes_Object(new Vector3(-30f, -25f, 0f), new Vector3(1f, 1f, 1f), 0f);

				public IRes_Sprite lbo_Sprite = new IRes_Sprite(new Vector3(11f, 6f, 0f), new Vector3(1f, 1f, 1f), 0f, "tex/tip/item/it_80000101.png", 58f, 58f, new Color(1f, 1f, 1f, 1f), new Vector2(0f, 0f), new Vector2(0f, 0f), new Vector2(1f, 1f));

				public IRes_AnimeObject lbo_get = new IRes_AnimeObject(new Vector3(40f, 20f, 0f), new Vector3(1f, 1f, 1f), 0f, "menu/data/anim/login2.bytes", new Color(1f, 1f, 1f, 1f), 15, 1f, loop: true);

				public IRes_AnimeObject lbo_ID = new IRes_AnimeObject(new Vector3(-8f, -8f, 0f), new Vector3(1f, 1f, 1f), 0f, "menu/data/anim/login2.bytes", new Color(1f, 1f, 1f, 1f), 10, 1f, loop: true);

				public IRes_TextObject lbo_id_text = new IRes_TextObject(new Vector3(-1f, 2f, 0f), new Vector3(1f, 1f, 1f), 0f, "15", new Color(1f, 1f, 1f, 1f), new Vector2(8f, 8f), TextAnchor.UpperLeft);

				/// <summary>
				/// Chains LoginBonusOneObject, lbo_node, lbo_BaseSheet and then the sprite, mark
				/// and badge, with the number text under the badge, so moving LoginBonusOneObject
				/// moves the whole cell.
				/// </summary>
				public void init()
				{
					lbo_BaseSheet.root = lbo_node;
					lbo_node.root = LoginBonusOneObject;
					lbo_Sprite.root = lbo_BaseSheet;
					lbo_get.root = lbo_BaseSheet;
					lbo_ID.root = lbo_BaseSheet;
					lbo_id_text.root = lbo_ID;
				}

				public void main(IResInput input)
				{
					lbo_BaseSheet.main(null);
					if (lbo_get_flag)
					{
						lbo_get.main(null);
					}
					lbo_ID.main(null);
				}

				public void draw()
				{
					lbo_BaseSheet.draw();
					lbo_Sprite.draw();
					if (lbo_get_flag)
					{
						lbo_get.draw();
					}
					lbo_ID.draw();
					lbo_id_text.draw();
				}

				/// <summary>
				/// no becomes the badge text, the base sheet takes sequence 5 when earned and 6
				/// when not, and the thumbnail path is looked up from the item id.
				/// </summary>
				public static OneObject createObject(int id, int no, bool get)
				{
					OneObject oneObject = new OneObject();
					oneObject.init();
					oneObject.lbo_id_text.text = no.ToString();
					oneObject.lbo_get_flag = get;
					if (!get)
					{
						oneObject.lbo_BaseSheet.anim.ChangeSeq(6);
					}
					else
					{
						oneObject.lbo_BaseSheet.anim.ChangeSeq(5);
					}
					oneObject.lbo_Sprite.path = GameParameter.getThumbnailPath(id);
					return oneObject;
				}
			}

			/// <summary>
			/// One slide per cell from the second to the fifteenth, numbered by cell position; each
			/// stays null when the list is shorter.
			/// </summary>
			public IRes_TransAnimeObject lbs_root_anime8;

			public IRes_TransAnimeObject lbs_root_anime7;

			public IRes_TransAnimeObject lbs_root_anime9;

			public IRes_TransAnimeObject lbs_root_anime11;

			public IRes_TransAnimeObject lbs_root_anime10;

			public IRes_TransAnimeObject lbs_root_anime6;

			public IRes_TransAnimeObject lbs_root_anime2;

			public IRes_TransAnimeObject lbs_root_anime13;

			public IRes_TransAnimeObject lbs_root_anime12;

			public IRes_TransAnimeObject lbs_root_anime15;

			public IRes_TransAnimeObject lbs_root_anime14;

			public IRes_TransAnimeObject lbs_root_anime3;

			public IRes_TransAnimeObject lbs_root_anime5;

			public IRes_TransAnimeObject lbs_root_anime4;

			/// <summary>
			/// Slides LoginBonusSheet from x 600 to 0 over 30 frames; next plays it again to send
			/// the sheet back out.
			/// </summary>
			public IRes_TransAnimeObject lbs_sheet_in_anim;

			/// <summary>
			/// Cleared when get_offset lies outside the list, which keeps the next-cell arrow
			/// hidden.
			/// </summary>
			private bool nextDraw = true;

			/// <summary>
			/// Set once the last cell's slide has ended; it is also isEnd's result and turns on the
			/// counter and reward effects.
			/// </summary>
			private bool effect_flag;

			/// <summary>
			/// Cell count; main uses array[num - 1], the last cell's slide, to tell when all cells
			/// have arrived.
			/// </summary>
			private int num;

			private bool nextMode;

			/// <summary>
			/// Copy of continuation_num that draw uses to decide how many digits to show.
			/// </summary>
			private int b_count;

			/// <summary>
			/// Raised after a release fast-forwards the slides; the outer object clears it and
			/// drops that frame's input so the same release triggers nothing else.
			/// </summary>
			public bool wait;

			/// <summary>
			/// Makes sound 38 play once, on the first frame after the last slide has ended.
			/// </summary>
			private bool se_one_short = true;

			private List<OneObject> list = new List<OneObject>();

			/// <summary>
			/// Check mode only: one 80 by 70 touch area per cell, index-aligned with list.
			/// </summary>
			private List<IRes_UnityTouchState> m_touch = new List<IRes_UnityTouchState>();

			public bool m_check_mode;

			/// <summary>
			/// Check-mode preview state: 0 idle, 1 panel leaving, 2 reload panel, 3 panel
			/// returning.
			/// </summary>
			public int m_mode;

			/// <summary>
			/// Index of the cell last chosen for preview, -1 before any choice; tapping that same
			/// cell again is ignored.
			/// </summary>
			public int m_next_loginBonus = -1;

			/// <summary>
			/// Check mode only: moves lbs_Reslut between x 1000 and x 200.
			/// </summary>
			public IRes_TransAnimeObject m_move;

			/// <summary>
			/// Root of the sheet; it starts at x 600, the slide-in's first keyframe.
			/// </summary>
			public IRes_Object LoginBonusSheet = new IRes_Object(new Vector3(600f, 0f, 0f), new Vector3(1f, 1f, 1f), 0f);

			public IRes_Object dummey = new IRes_Object(new Vector3(430f, 200f, 0f), new Vector3(1f, 1f, 1f), 0f);

			public IRes_AnimeObject lbs_NumSheet = new IRes_AnimeObject(new Vector3(-15f, -45f, 0f), new Vector3(1f, 1f, 1f), 0f, "menu/data/anim/login2.bytes", new Color(1f, 1f, 1f, 1f), 2, 1f, loop: true);

			public IRes_AnimeObject lbs_Sheet = new IRes_AnimeObject(new Vector3(200f, 100f, 0f), new Vector3(1f, 1f, 1f), 0f, "menu/data/anim/login2.bytes", new Color(1f, 1f, 1f, 1f), 4, 1f, loop: true);

			public IRes_Object lbs_effectNode2 = new IRes_Object(new Vector3(-7.5f, 0f, 0f), new Vector3(1f, 1f, 1f), 0f);

			public IRes_Object lbs_effectNode1 = new IRes_Object(new Vector3(390f, 2f, 0f), new Vector3(1f, 1f, 1f), 0f);

			public IRes_AnimeObject lbs_Nuber3 = new IRes_AnimeObject(new Vector3(-40f, 0f, 0f), new Vector3(1f, 1f, 1f), 0f, "menu/data/anim/login2.bytes", new Color(1f, 1f, 1f, 1f), 31, 1f, loop: true);

			public IRes_AnimeObject lbs_Nuber2 = new IRes_AnimeObject(new Vector3(-15f, 0f, 0f), new Vector3(1f, 1f, 1f), 0f, "menu/data/anim/login2.bytes", new Color(1f, 1f, 1f, 1f), 31, 1f, loop: true);

			public IRes_AnimeObject lbs_Nuber1 = new IRes_AnimeObject(new Vector3(10f, 0f, 0f), new Vector3(1f, 1f, 1f), 0f, "menu/data/anim/login2.bytes", new Color(1f, 1f, 1f, 1f), 31, 1f, loop: true);

			public IRes_AnimeObject lbs_NuberEffect = new IRes_AnimeObject(new Vector3(15f, 17f, 0f), new Vector3(1f, 1f, 1f), 0f, "menu/data/anim/login2.bytes", new Color(1f, 1f, 1f, 1f), 16, 1f, loop: true);

			/// <summary>
			/// Result panel for today's reward; init fills it, and in check mode main refills it
			/// for a tapped cell.
			/// </summary>
			public IRes_AnimeObject lbs_Reslut = new IRes_AnimeObject(new Vector3(200f, 360f, 0f), new Vector3(1f, 1f, 1f), 0f, "menu/data/anim/login2.bytes", new Color(1f, 1f, 1f, 1f), 11, 1f, loop: true);

			public IRes_TextObject lbs_get_item_text = new IRes_TextObject(new Vector3(65f, 30f, 0f), new Vector3(1f, 1f, 1f), 0f, "x99", new Color(1f, 1f, 1f, 1f), new Vector2(10f, 10f), TextAnchor.MiddleLeft);

			public IRes_Sprite lbs_icon = new IRes_Sprite(new Vector3(395f, 3f, 0f), new Vector3(1f, 1f, 1f), 0f, "tex/tip/item/it_80000101.png", 60f, 60f, new Color(1f, 1f, 1f, 1f), new Vector2(0f, 0f), new Vector2(0f, 0f), new Vector2(1f, 1f));

			public IRes_TextObject lbs_get_item_name = new IRes_TextObject(new Vector3(280f, 33f, 0f), new Vector3(1f, 1f, 1f), 0f, "EN回復アイテム", new Color(1f, 1f, 1f, 1f), new Vector2(10f, 10f), TextAnchor.MiddleCenter);

			/// <summary>
			/// Glow placed on today's cell, or on the tapped cell in check mode.
			/// </summary>
			public IRes_AnimeObject lbs_getEffect = new IRes_AnimeObject(new Vector3(10f, 10f, 0f), new Vector3(1f, 1f, 1f), 0f, "menu/data/anim/login2.bytes", new Color(1f, 1f, 1f, 1f), 17, 1f, loop: true);

			public IRes_AnimeObject lbs_getSheetEffect = new IRes_AnimeObject(new Vector3(30f, 30f, 0f), new Vector3(1f, 1f, 1f), 0f, "menu/data/anim/login2.bytes", new Color(1f, 1f, 1f, 1f), 17, 1f, loop: true);

			/// <summary>
			/// Arrow from today's cell toward the next one; main sets its offset and sequence from
			/// the two cells' positions.
			/// </summary>
			public IRes_AnimeObject lbs_nextPoint = new IRes_AnimeObject(default(Vector3), new Vector3(1f, 1f, 1f), 0f, "menu/data/anim/login2.bytes", new Color(1f, 1f, 1f, 1f), 9, 1f, loop: true);

			/// <summary>
			/// Index of today's cell; every cell up to and including it is marked earned, and the
			/// result panel and glow use it.
			/// </summary>
			private int get_offset = 10;

			/// <summary>
			/// Returns at once when bonus.c_num is zero, leaving list empty; main, draw, isEnd and
			/// isNextEnd all treat an empty list as finished.
			/// </summary>
			public void init()
			{
				if (bonus.c_num == 0)
				{
					return;
				}
				if (bonus.c_app_id_array != null)
				{
					// Today's index wraps around the sheet: with continuation_num 17 and 15 cells,
					// (17 - 1) % 15 = 1, so the first two cells are earned and the second is
					// today's.
					get_offset = (bonus.continuation_num - 1) % bonus.c_app_id_array.Length;
				}
				for (int i = 0; i < bonus.c_app_id_array.Length; i++)
				{
					// Display numbers start at 1, and i <= get_offset marks each cell up to today
					// as earned.
					OneObject item = OneObject.createObject(bonus.c_app_id_array[i], i + 1, i <= get_offset);
					list.Add(item);
					if (m_check_mode)
					{
						IRes_UnityTouchState iRes_UnityTouchState = new IRes_UnityTouchState(default(IRes.Math.Vector3), new IRes.Math.Vector3(1f, 1f, 1f), 0f, new Vector2(40f, 35f), -1, new Vector2(0f, 0f), new Vector2(80f, 0f), new Vector2(80f, 70f), new Vector2(0f, 70f));
						iRes_UnityTouchState.root = item.lbo_BaseSheet;
						m_touch.Add(iRes_UnityTouchState);
					}
				}
				num = bonus.c_app_id_array.Length;
				b_count = bonus.continuation_num;
				if (get_offset >= list.Count)
				{
					nextDraw = false;
				}
				else
				{
					lbs_nextPoint.root = list[get_offset].LoginBonusOneObject;
				}
				// Parent links for the sheet: the digits and their effect sit under
				// lbs_effectNode1 on the number plate, and the result panel's icon, count text and
				// name sit under lbs_Reslut.
				dummey.root = lbs_Sheet;
				lbs_NumSheet.root = lbs_Sheet;
				lbs_Sheet.root = LoginBonusSheet;
				lbs_effectNode2.root = lbs_effectNode1;
				lbs_effectNode1.root = lbs_NumSheet;
				lbs_Nuber2.root = lbs_effectNode1;
				lbs_Nuber1.root = lbs_effectNode1;
				lbs_Nuber3.root = lbs_effectNode1;
				lbs_NuberEffect.root = lbs_effectNode1;
				lbs_Reslut.root = LoginBonusSheet;
				lbs_get_item_text.root = lbs_icon;
				lbs_icon.root = lbs_Reslut;
				lbs_get_item_name.root = lbs_Reslut;
				// Each cell hangs from the sheet, so the sheet's slide-in and slide-out carry all
				// of them.
				for (int j = 0; j < list.Count; j++)
				{
					list[j].LoginBonusOneObject.root = LoginBonusSheet;
				}
				// Cells travel along three rows 92 units apart: cells 1 to 5 run rightward on y
				// 133 from x 262 to 630, cells 6 to 10 drop to y 214 and run back leftward, and
				// cells 11 to 15 drop to y 300 and run rightward again. Each cell's last keyframe
				// is 10 frames after the previous one's, so they arrive in turn; cell 9, for
				// example, ends at (354, 214) on frame 85.
				if (list.Count >= 2)
				{
					lbs_root_anime2 = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, 1f, list[1].LoginBonusOneObject, 0, new float[2]
					{
						0f,
						10f
					}, new UnityEngine.Vector3[2]
					{
						new UnityEngine.Vector3(262f, 133f, 0f),
						new UnityEngine.Vector3(354f, 133f, 0f)
					});
				}
				if (list.Count >= 3)
				{
					lbs_root_anime3 = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, 1f, list[2].LoginBonusOneObject, 0, new float[2]
					{
						0f,
						20f
					}, new UnityEngine.Vector3[2]
					{
						new UnityEngine.Vector3(262f, 133f, 0f),
						new UnityEngine.Vector3(446f, 133f, 0f)
					});
				}
				if (list.Count >= 4)
				{
					lbs_root_anime4 = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, 1f, list[3].LoginBonusOneObject, 0, new float[2]
					{
						0f,
						30f
					}, new UnityEngine.Vector3[2]
					{
						new UnityEngine.Vector3(262f, 133f, 0f),
						new UnityEngine.Vector3(538f, 133f, 0f)
					});
				}
				if (list.Count >= 5)
				{
					lbs_root_anime5 = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, 1f, list[4].LoginBonusOneObject, 0, new float[2]
					{
						0f,
						40f
					}, new UnityEngine.Vector3[2]
					{
						new UnityEngine.Vector3(262f, 133f, 0f),
						new UnityEngine.Vector3(630f, 133f, 0f)
					});
				}
				// The sixth cell's last keyframe repeats the third, so it stays at (630, 214) from
				// frame 55 on.
				if (list.Count >= 6)
				{
					lbs_root_anime6 = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, 1f, list[5].LoginBonusOneObject, 0, new float[4]
					{
						0f,
						40f,
						55f,
						55f
					}, new UnityEngine.Vector3[4]
					{
						new UnityEngine.Vector3(262f, 133f, 0f),
						new UnityEngine.Vector3(630f, 133f, 0f),
						new UnityEngine.Vector3(630f, 214f, 0f),
						new UnityEngine.Vector3(630f, 214f, 0f)
					});
				}
				if (list.Count >= 7)
				{
					lbs_root_anime7 = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, 1f, list[6].LoginBonusOneObject, 0, new float[4]
					{
						0f,
						40f,
						55f,
						65f
					}, new UnityEngine.Vector3[4]
					{
						new UnityEngine.Vector3(262f, 133f, 0f),
						new UnityEngine.Vector3(630f, 133f, 0f),
						new UnityEngine.Vector3(630f, 214f, 0f),
						new UnityEngine.Vector3(538f, 214f, 0f)
					});
				}
				if (list.Count >= 8)
				{
					lbs_root_anime8 = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, 1f, list[7].LoginBonusOneObject, 0, new float[4]
					{
						0f,
						40f,
						55f,
						75f
					}, new UnityEngine.Vector3[4]
					{
						new UnityEngine.Vector3(262f, 133f, 0f),
						new UnityEngine.Vector3(630f, 133f, 0f),
						new UnityEngine.Vector3(630f, 214f, 0f),
						new UnityEngine.Vector3(446f, 214f, 0f)
					});
				}
				if (list.Count >= 9)
				{
					lbs_root_anime9 = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, 1f, list[8].LoginBonusOneObject, 0, new float[4]
					{
						0f,
						40f,
						55f,
						85f
					}, new UnityEngine.Vector3[4]
					{
						new UnityEngine.Vector3(262f, 133f, 0f),
						new UnityEngine.Vector3(630f, 133f, 0f),
						new UnityEngine.Vector3(630f, 214f, 0f),
						new UnityEngine.Vector3(354f, 214f, 0f)
					});
				}
				if (list.Count >= 10)
				{
					lbs_root_anime10 = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, 1f, list[9].LoginBonusOneObject, 0, new float[4]
					{
						0f,
						40f,
						55f,
						95f
					}, new UnityEngine.Vector3[4]
					{
						new UnityEngine.Vector3(262f, 133f, 0f),
						new UnityEngine.Vector3(630f, 133f, 0f),
						new UnityEngine.Vector3(630f, 214f, 0f),
						new UnityEngine.Vector3(262f, 214f, 0f)
					});
				}
				if (list.Count >= 11)
				{
					lbs_root_anime11 = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, 1f, list[10].LoginBonusOneObject, 0, new float[5]
					{
						0f,
						40f,
						55f,
						95f,
						110f
					}, new UnityEngine.Vector3[5]
					{
						new UnityEngine.Vector3(262f, 133f, 0f),
						new UnityEngine.Vector3(630f, 133f, 0f),
						new UnityEngine.Vector3(630f, 214f, 0f),
						new UnityEngine.Vector3(262f, 214f, 0f),
						new UnityEngine.Vector3(262f, 300f, 0f)
					});
				}
				if (list.Count >= 12)
				{
					lbs_root_anime12 = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, 1f, list[11].LoginBonusOneObject, 0, new float[6]
					{
						0f,
						40f,
						55f,
						95f,
						110f,
						120f
					}, new UnityEngine.Vector3[6]
					{
						new UnityEngine.Vector3(262f, 133f, 0f),
						new UnityEngine.Vector3(630f, 133f, 0f),
						new UnityEngine.Vector3(630f, 214f, 0f),
						new UnityEngine.Vector3(262f, 214f, 0f),
						new UnityEngine.Vector3(262f, 300f, 0f),
						new UnityEngine.Vector3(354f, 300f, 0f)
					});
				}
				if (list.Count >= 13)
				{
					lbs_root_anime13 = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, 1f, list[12].LoginBonusOneObject, 0, new float[6]
					{
						0f,
						40f,
						55f,
						95f,
						110f,
						130f
					}, new UnityEngine.Vector3[6]
					{
						new UnityEngine.Vector3(262f, 133f, 0f),
						new UnityEngine.Vector3(630f, 133f, 0f),
						new UnityEngine.Vector3(630f, 214f, 0f),
						new UnityEngine.Vector3(262f, 214f, 0f),
						new UnityEngine.Vector3(262f, 300f, 0f),
						new UnityEngine.Vector3(446f, 300f, 0f)
					});
				}
				if (list.Count >= 14)
				{
					lbs_root_anime14 = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, 1f, list[13].LoginBonusOneObject, 0, new float[6]
					{
						0f,
						40f,
						55f,
						95f,
						110f,
						140f
					}, new UnityEngine.Vector3[6]
					{
						new UnityEngine.Vector3(262f, 133f, 0f),
						new UnityEngine.Vector3(630f, 133f, 0f),
						new UnityEngine.Vector3(630f, 214f, 0f),
						new UnityEngine.Vector3(262f, 214f, 0f),
						new UnityEngine.Vector3(262f, 300f, 0f),
						new UnityEngine.Vector3(538f, 300f, 0f)
					});
				}
				if (list.Count >= 15)
				{
					lbs_root_anime15 = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, 1f, list[14].LoginBonusOneObject, 0, new float[6]
					{
						0f,
						40f,
						55f,
						95f,
						110f,
						150f
					}, new UnityEngine.Vector3[6]
					{
						new UnityEngine.Vector3(262f, 133f, 0f),
						new UnityEngine.Vector3(630f, 133f, 0f),
						new UnityEngine.Vector3(630f, 214f, 0f),
						new UnityEngine.Vector3(262f, 214f, 0f),
						new UnityEngine.Vector3(262f, 300f, 0f),
						new UnityEngine.Vector3(630f, 300f, 0f)
					});
				}
				// Cell 1 is placed straight at the path's start and has no slide. The result panel
				// is then filled from today's entry: the thumbnail, "x" plus the count, and the
				// item name looked up through PresentsList from a present_data whose type comes
				// from getPresentType.
				if (list.Count > 0)
				{
					list[0].LoginBonusOneObject.pos.set(262f, 133f, 0f);
					lbs_getEffect.root = list[get_offset].LoginBonusOneObject;
					lbs_icon.path = GameParameter.getThumbnailPath(bonus.c_app_id_array[get_offset]);
					lbs_get_item_text.text = "x" + bonus.c_app_num_array[get_offset];
					present_data present_data2 = new present_data();
					present_data2.card_id = bonus.c_app_id_array[get_offset];
					present_data2.value = 0;
					present_data2.type = (byte)getPresentType(present_data2.card_id);
					lbs_get_item_name.text = PresentsList.PresentsObject.createObject(PresentsList.PresentData.createObject(present_data2)).m_cardName;
					// Both font dimensions are replaced by the size getStringSafeSize_Width
					// returns for a 220-unit width.
					float stringSafeSize_Width = IRes2DManager.getStringSafeSize_Width(lbs_get_item_name.text, lbs_get_item_name.font.x, 220f);
					lbs_get_item_name.font.x = stringSafeSize_Width;
					lbs_get_item_name.font.y = stringSafeSize_Width;
				}
				lbs_getSheetEffect.root = lbs_icon;
				// The counter effect moves under lbs_effectNode2 for counts above 9 and under the
				// tens digit for counts above 99; the later check wins.
				if (bonus.continuation_num > 9)
				{
					lbs_NuberEffect.root = lbs_effectNode2;
				}
				if (bonus.continuation_num > 99)
				{
					lbs_NuberEffect.root = lbs_Nuber2;
				}
				// Digit d selects sequence index current - 1 + d; every digit sprite starts at 31,
				// so continuation_num 123 gives 33, 32 and 31 for the ones, tens and hundreds.
				lbs_Nuber1.anim.ChangeSeq((short)(lbs_Nuber1.anim.GetSeqIndex() - 1 + bonus.continuation_num % 10));
				lbs_Nuber2.anim.ChangeSeq((short)(lbs_Nuber2.anim.GetSeqIndex() - 1 + bonus.continuation_num % 100 / 10));
				lbs_Nuber3.anim.ChangeSeq((short)(lbs_Nuber3.anim.GetSeqIndex() - 1 + bonus.continuation_num % 1000 / 100));
				lbs_sheet_in_anim = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, 1f, LoginBonusSheet, 0, new float[2]
				{
					0f,
					30f
				}, new UnityEngine.Vector3[2]
				{
					new UnityEngine.Vector3(600f, 0f, 0f),
					new UnityEngine.Vector3(0f, 0f, 0f)
				});
				// Check mode prepares the preview slide already marked ended, with the panel at x
				// 720, so nothing moves until a cell is tapped.
				if (m_check_mode)
				{
					m_move = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, 1f, lbs_Reslut, 0, new float[2]
					{
						0f,
						20f
					}, new UnityEngine.Vector3[2]
					{
						new UnityEngine.Vector3(1000f, 360f, 0f),
						new UnityEngine.Vector3(200f, 360f, 0f)
					});
					lbs_Reslut.pos = new IRes.Math.Vector3(720f, 360f, 0f);
					lbs_icon.root = lbs_Reslut;
					lbs_get_item_name.root = lbs_Reslut;
					lbs_get_item_name.root = lbs_Reslut;
					m_move.end = true;
				}
			}

			/// <summary>
			/// Per-frame update; returns at once for an empty list.
			/// </summary>
			public void main(IResInput input)
			{
				if (list.Count <= 0)
				{
					return;
				}
				// Slot 0 is null because cell 1 has no slide; array[num - 1] is the last cell's
				// slide and decides when the sheet is done.
				IRes_TransAnimeObject[] array = new IRes_TransAnimeObject[15]
				{
					null,
					lbs_root_anime2,
					lbs_root_anime3,
					lbs_root_anime4,
					lbs_root_anime5,
					lbs_root_anime6,
					lbs_root_anime7,
					lbs_root_anime8,
					lbs_root_anime9,
					lbs_root_anime10,
					lbs_root_anime11,
					lbs_root_anime12,
					lbs_root_anime13,
					lbs_root_anime14,
					lbs_root_anime15
				};
				// Cell slides start only after the sheet has finished sliding in; until then only
				// the slide-in advances.
				if (lbs_sheet_in_anim.isEnd())
				{
					// A release before the last cell has arrived raises every existing slide to
					// speed 999 so they finish almost at once, and raises wait.
					if (input.m_state == IResInput.InputTouchState.INPUT_STATE_UP && !array[num - 1].isEnd())
					{
						if (lbs_root_anime8 != null)
						{
							lbs_root_anime8.speed = 999f;
						}
						if (lbs_root_anime7 != null)
						{
							lbs_root_anime7.speed = 999f;
						}
						if (lbs_root_anime9 != null)
						{
							lbs_root_anime9.speed = 999f;
						}
						if (lbs_root_anime11 != null)
						{
							lbs_root_anime11.speed = 999f;
						}
						if (lbs_root_anime10 != null)
						{
							lbs_root_anime10.speed = 999f;
						}
						if (lbs_root_anime6 != null)
						{
							lbs_root_anime6.speed = 999f;
						}
						if (lbs_root_anime2 != null)
						{
							lbs_root_anime2.speed = 999f;
						}
						if (lbs_root_anime3 != null)
						{
							lbs_root_anime3.speed = 999f;
						}
						if (lbs_root_anime5 != null)
						{
							lbs_root_anime5.speed = 999f;
						}
						if (lbs_root_anime4 != null)
						{
							lbs_root_anime4.speed = 999f;
						}
						if (lbs_root_anime13 != null)
						{
							lbs_root_anime13.speed = 999f;
						}
						if (lbs_root_anime12 != null)
						{
							lbs_root_anime12.speed = 999f;
						}
						if (lbs_root_anime15 != null)
						{
							lbs_root_anime15.speed = 999f;
						}
						if (lbs_root_anime14 != null)
						{
							lbs_root_anime14.speed = 999f;
						}
						input = new IResInput();
						wait = true;
					}
					// Each slide moves its own cell, so the order of these update calls does not
					// change the result.
					if (lbs_root_anime8 != null)
					{
						lbs_root_anime8.update();
					}
					if (lbs_root_anime7 != null)
					{
						lbs_root_anime7.update();
					}
					if (lbs_root_anime9 != null)
					{
						lbs_root_anime9.update();
					}
					if (lbs_root_anime11 != null)
					{
						lbs_root_anime11.update();
					}
					if (lbs_root_anime10 != null)
					{
						lbs_root_anime10.update();
					}
					if (lbs_root_anime6 != null)
					{
						lbs_root_anime6.update();
					}
					if (lbs_root_anime2 != null)
					{
						lbs_root_anime2.update();
					}
					if (lbs_root_anime3 != null)
					{
						lbs_root_anime3.update();
					}
					if (lbs_root_anime5 != null)
					{
						lbs_root_anime5.update();
					}
					if (lbs_root_anime4 != null)
					{
						lbs_root_anime4.update();
					}
					if (lbs_root_anime13 != null)
					{
						lbs_root_anime13.update();
					}
					if (lbs_root_anime12 != null)
					{
						lbs_root_anime12.update();
					}
					if (lbs_root_anime15 != null)
					{
						lbs_root_anime15.update();
					}
					if (lbs_root_anime14 != null)
					{
						lbs_root_anime14.update();
					}
				}
				else
				{
					lbs_sheet_in_anim.update();
				}
				// Digits and panels animate every frame; the effects and arrow do so only once
				// effect_flag is set.
				lbs_NumSheet.main(null);
				lbs_Sheet.main(null);
				lbs_Nuber2.main(null);
				lbs_Nuber1.main(null);
				lbs_Nuber3.main(null);
				lbs_Reslut.main(null);
				if (effect_flag)
				{
					lbs_NuberEffect.main(null);
					lbs_getEffect.main(null);
					lbs_getSheetEffect.main(null);
					if (nextDraw)
					{
						lbs_nextPoint.main(null);
					}
				}
				// Once the last cell has arrived: if today is the last cell effect_flag is simply
				// set; otherwise, on the first such frame, the arrow is placed beside today's cell
				// facing the next one.
				if (array[num - 1].isEnd())
				{
					if (get_offset + 1 >= list.Count)
					{
						effect_flag = true;
					}
					else
					{
						if (!effect_flag)
						{
							// A next cell with larger x gives sequence 7 at +45, smaller x gives 8
							// at -45, and only when x is equal does a larger y give 9 at y 40, as
							// from cell 5 at (630, 133) to cell 6 at (630, 214).
							if (list[get_offset].LoginBonusOneObject.pos.x < list[get_offset + 1].LoginBonusOneObject.pos.x)
							{
								lbs_nextPoint.pos.x = 45f;
								lbs_nextPoint.pos.y = -6f;
								lbs_nextPoint.anim.ChangeSeq(7);
							}
							else if (list[get_offset].LoginBonusOneObject.pos.x > list[get_offset + 1].LoginBonusOneObject.pos.x)
							{
								lbs_nextPoint.pos.x = -45f;
								lbs_nextPoint.pos.y = -6f;
								lbs_nextPoint.anim.ChangeSeq(8);
							}
							else if (list[get_offset].LoginBonusOneObject.pos.y < list[get_offset + 1].LoginBonusOneObject.pos.y)
							{
								lbs_nextPoint.pos.x = -4f;
								lbs_nextPoint.pos.y = 40f;
								lbs_nextPoint.anim.ChangeSeq(9);
							}
						}
						effect_flag = true;
					}
					if (se_one_short)
					{
						se_one_short = false;
						IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(38));
					}
				}
				// Cells animate every frame. In check mode a release on a cell other than the
				// current preview starts a preview, but only while m_mode is 0, so taps during a
				// panel move are ignored; it moves the glow to that cell and plays sound 1.
				for (int i = 0; i < list.Count; i++)
				{
					list[i].main(input);
					if (m_check_mode && m_touch[i].isTouchUp(input) && m_mode == 0 && m_next_loginBonus != i)
					{
						m_mode = 1;
						m_next_loginBonus = i;
						m_move.mode = ((m_next_loginBonus != -1) ? 1 : 2);
						m_move.end = false;
						lbs_getEffect.root = list[i].LoginBonusOneObject;
						IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(1));
					}
				}
				// m_move plays until it ends (mode 1), the panel is refilled from the chosen entry
				// just as init fills it from today's (mode 2), then m_move plays with its mode set
				// to 0 until it ends (mode 3), and the state returns to idle.
				if (m_check_mode)
				{
					m_move.update();
					if (m_mode == 1)
					{
						if (m_move.isEnd())
						{
							m_mode = 2;
						}
					}
					else if (m_mode == 2)
					{
						lbs_icon.path = GameParameter.getThumbnailPath(bonus.c_app_id_array[m_next_loginBonus]);
						lbs_get_item_text.text = "x" + bonus.c_app_num_array[m_next_loginBonus];
						present_data present_data2 = new present_data();
						present_data2.card_id = bonus.c_app_id_array[m_next_loginBonus];
						present_data2.value = 0;
						present_data2.type = (byte)getPresentType(present_data2.card_id);
						lbs_get_item_name.text = PresentsList.PresentsObject.createObject(PresentsList.PresentData.createObject(present_data2)).m_cardName;
						float stringSafeSize_Width = IRes2DManager.getStringSafeSize_Width(lbs_get_item_name.text, lbs_get_item_name.font.x, 220f);
						lbs_get_item_name.font.x = stringSafeSize_Width;
						lbs_get_item_name.font.y = stringSafeSize_Width;
						m_move.mode = 0;
						m_move.end = false;
						m_mode = 3;
					}
					else if (m_mode == 3 && m_move.isEnd())
					{
						m_mode = 0;
					}
				}
			}

			/// <summary>
			/// Draws nothing for an empty list.
			/// </summary>
			public void draw()
			{
				if (list.Count <= 0)
				{
					return;
				}
				lbs_NumSheet.draw();
				lbs_Sheet.draw();
				lbs_Reslut.draw();
				// Outside check mode all three effects appear with effect_flag; in check mode only
				// the glow is drawn, and only after a cell has been chosen.
				if (effect_flag && !m_check_mode)
				{
					lbs_NuberEffect.draw();
					lbs_getEffect.draw();
					lbs_getSheetEffect.draw();
				}
				else if (m_check_mode && m_next_loginBonus != -1)
				{
					lbs_getEffect.draw();
				}
				// Tens and hundreds digits appear only for counts above 9 and above 99; the ones
				// digit always shows.
				if (b_count > 9)
				{
					lbs_Nuber2.draw();
				}
				if (b_count > 99)
				{
					lbs_Nuber3.draw();
				}
				lbs_Nuber1.draw();
				lbs_get_item_text.draw();
				lbs_get_item_name.draw();
				lbs_icon.draw();
				// Cell 1 is always drawn; the others appear once the sheet has finished sliding
				// in, or while its slide plays in a mode other than 0, such as the slide-out set
				// by next.
				for (int i = 0; i < list.Count; i++)
				{
					if (i == 0)
					{
						list[i].draw();
					}
					else if (i > 0 && (lbs_sheet_in_anim.mode != 0 || lbs_sheet_in_anim.isEnd()))
					{
						list[i].draw();
					}
				}
				if (effect_flag && nextDraw)
				{
					lbs_nextPoint.draw();
				}
			}

			/// <summary>
			/// True for an empty list, otherwise once the last cell has arrived; the outer object
			/// then shows the intro's OK button.
			/// </summary>
			public bool isEnd()
			{
				if (list.Count <= 0)
				{
					return true;
				}
				return effect_flag;
			}

			/// <summary>
			/// Plays the sheet slide again with mode 1 and end cleared; nextMode records the
			/// request for isNextEnd.
			/// </summary>
			public void next()
			{
				if (lbs_sheet_in_anim != null)
				{
					lbs_sheet_in_anim.mode = 1;
					lbs_sheet_in_anim.end = false;
				}
				nextMode = true;
			}

			/// <summary>
			/// True for an empty list; otherwise false until next has been called, then true once
			/// the sheet slide has ended again.
			/// </summary>
			public bool isNextEnd()
			{
				bool result = true;
				if (list.Count <= 0)
				{
					return true;
				}
				if (nextMode)
				{
					return lbs_sheet_in_anim.end == result;
				}
				return false;
			}
		}

		/// <summary>
		/// Final phase: a counter of bonus.total_num of up to four digits, and a scrolling window
		/// listing each total-login reward already received followed by at most one upcoming reward
		/// with its target day. Rows slide in one after another; when the last has arrived the OK
		/// button slides in, and a tap on it, or a short release anywhere, sets end.
		/// </summary>
		private class LoginBonusTotal
		{
			/// <summary>
			/// One row of the list. Received rows show a glow; the upcoming row moves its panel to
			/// the next sequence and shows, in up to three digits, the login count at which it
			/// unlocks.
			/// </summary>
			private class OneObj
			{
				/// <summary>
				/// Frames left before the row starts moving.
				/// </summary>
				private float wait;

				private bool nextMode;

				private int nextDay;

				public IRes_Object lbs_node = new IRes_Object(default(Vector3), new Vector3(1f, 1f, 1f), 0f);

				public IRes_AnimeObject lbs_Reslut = new IRes_AnimeObject(default(Vector3), new Vector3(1f, 1f, 1f), 0f, "menu/data/anim/login2.bytes", new Color(1f, 1f, 1f, 1f), 11, 1f, loop: true);

				public IRes_Sprite lbs_icon = new IRes_Sprite(new Vector3(395f, 3f, 0f), new Vector3(1f, 1f, 1f), 0f, "tex/tip/item/it_80000101.png", 60f, 60f, new Color(1f, 1f, 1f, 1f), new Vector2(0f, 0f), new Vector2(0f, 0f), new Vector2(1f, 1f));

				public IRes_TextObject lbs_get_item_text = new IRes_TextObject(new Vector3(65f, 30f, 0f), new Vector3(1f, 1f, 1f), 0f, "x99", new Color(1f, 1f, 1f, 1f), new Vector2(10f, 10f), TextAnchor.MiddleLeft);

				public IRes_TextObject lbs_get_item_name = new IRes_TextObject(new Vector3(280f, 33f, 0f), new Vector3(1f, 1f, 1f), 0f, "EN回復アイテム", new Color(1f, 1f, 1f, 1f), new Vector2(10f, 10f), TextAnchor.MiddleCenter);

				public IRes_AnimeObject lbs_getSheetEffect = new IRes_AnimeObject(new Vector3(30f, 30f, 0f), new Vector3(1f, 1f, 1f), 0f, "menu/data/anim/login2.bytes", new Color(1f, 1f, 1f, 1f), 17, 1f, loop: true);

				public IRes_AnimeObject lbs_Nuber3 = new IRes_AnimeObject(new Vector3(-22.5f, 0f, 0f), new Vector3(1f, 1f, 1f), 0f, "menu/data/anim/login2.bytes", new Color(1f, 1f, 1f, 1f), 31, 1f, loop: true);

				public IRes_AnimeObject lbs_Nuber2 = new IRes_AnimeObject(new Vector3(-22.5f, 0f, 0f), new Vector3(1f, 1f, 1f), 0f, "menu/data/anim/login2.bytes", new Color(1f, 1f, 1f, 1f), 31, 1f, loop: true);

				public IRes_AnimeObject lbs_Nuber1 = new IRes_AnimeObject(new Vector3(90f, 15f, 0f), new Vector3(1f, 1f, 1f), 0f, "menu/data/anim/login2.bytes", new Color(1f, 1f, 1f, 1f), 31, 1f, loop: true);

				/// <summary>
				/// Horizontal slide position, from 500 down to 0 in steps of 25, so a row takes 20
				/// frames after its wait runs out; frame_main checks the last row's value reaching
				/// 0.
				/// </summary>
				public float offset = 500f;

				/// <summary>
				/// The digits chain leftward, each 22.5 units left of the one it sits under,
				/// starting from the ones digit at (90, 15) on the panel.
				/// </summary>
				public void init()
				{
					lbs_Reslut.root = lbs_node;
					lbs_get_item_text.root = lbs_icon;
					lbs_icon.root = lbs_Reslut;
					lbs_get_item_name.root = lbs_Reslut;
					lbs_getSheetEffect.root = lbs_icon;
					lbs_Nuber1.root = lbs_Reslut;
					lbs_Nuber2.root = lbs_Nuber1;
					lbs_Nuber3.root = lbs_Nuber2;
				}

				public void main(IResInput input)
				{
					lbs_Reslut.main(null);
					// The glow animates only on received rows.
					if (!nextMode)
					{
						lbs_getSheetEffect.main(null);
					}
					// The row holds still while wait counts down, then offset drops 25 per frame
					// toward 0 and lbs_node follows it, sliding the whole row sideways.
					if (wait <= 0f)
					{
						offset = Common.CLAMP(500f, 0f, offset - 25f);
					}
					else
					{
						wait -= 1f;
					}
					lbs_node.pos.x = offset;
					if (nextMode)
					{
						// Extra digits are animated and drawn only when the day needs them: the
						// tens above 9, the hundreds above 99.
						if (nextDay > 99)
						{
							lbs_Nuber3.main(null);
						}
						if (nextDay > 9)
						{
							lbs_Nuber2.main(null);
						}
						lbs_Nuber1.main(null);
					}
				}

				public void draw()
				{
					lbs_Reslut.draw();
					if (!nextMode)
					{
						lbs_getSheetEffect.draw();
					}
					lbs_get_item_name.draw();
					lbs_get_item_text.draw();
					lbs_icon.draw();
					if (nextMode)
					{
						if (nextDay > 99)
						{
							lbs_Nuber3.draw();
						}
						if (nextDay > 9)
						{
							lbs_Nuber2.draw();
						}
						lbs_Nuber1.draw();
					}
				}

				/// <summary>
				/// offset here is the row's y position in the list, not the slide offset; wait
				/// delays the slide, and day is the login count shown when next is set. The item
				/// name is looked up as on the sheet and its font refit to a 240-unit width.
				/// </summary>
				public static OneObj createObject(int id, int num, bool next, int c, float offset, float wait, int day)
				{
					OneObj oneObj = new OneObj();
					oneObj.lbs_icon.path = GameParameter.getThumbnailPath(id);
					oneObj.lbs_get_item_text.text = "x" + num;
					present_data present_data2 = new present_data();
					present_data2.value = 0;
					present_data2.card_id = id;
					present_data2.type = (byte)getPresentType(id);
					oneObj.lbs_get_item_name.text = PresentsList.PresentsObject.createObject(PresentsList.PresentData.createObject(present_data2)).m_cardName;
					float stringSafeSize_Width = IRes2DManager.getStringSafeSize_Width(oneObj.lbs_get_item_name.text, oneObj.lbs_get_item_name.font.x, 240f);
					oneObj.lbs_get_item_name.font.x = stringSafeSize_Width;
					oneObj.lbs_get_item_name.font.y = stringSafeSize_Width;
					oneObj.lbs_Reslut.pos.y = offset;
					oneObj.wait = wait;
					if (next)
					{
						// The upcoming row uses the sequence just after the panel's own.
						oneObj.lbs_Reslut.anim.ChangeSeq((short)(oneObj.lbs_Reslut.anim.GetSeqIndex() + 1));
					}
					oneObj.nextMode = next;
					oneObj.nextDay = day;
					oneObj.init();
					// Same digit rule as the sheet counter: day 45 gives 35 for the ones and 34
					// for the tens.
					oneObj.lbs_Nuber1.anim.ChangeSeq((short)(oneObj.lbs_Nuber1.anim.GetSeqIndex() - 1 + day % 10));
					oneObj.lbs_Nuber2.anim.ChangeSeq((short)(oneObj.lbs_Nuber2.anim.GetSeqIndex() - 1 + day % 100 / 10));
					oneObj.lbs_Nuber3.anim.ChangeSeq((short)(oneObj.lbs_Nuber3.anim.GetSeqIndex() - 1 + day % 1000 / 100));
					return oneObj;
				}
			}

			public IRes_TransAnimeObject lbs_sheet_in_anim;

			/// <summary>
			/// Total login count from bonus.total_num, shown by the four-digit counter.
			/// </summary>
			private int get_offset;

			public IRes_AnimeObject lbs_NumSheet = new IRes_AnimeObject(new Vector3(190f, 150f, 0f), new Vector3(1f, 1f, 1f), 0f, "menu/data/anim/login2.bytes", new Color(1f, 1f, 1f, 1f), 3, 1f, loop: true);

			public IRes_Object LoginBonusSheet = new IRes_Object(new Vector3(600f, 0f, 0f), new Vector3(1f, 1f, 1f), 0f);

			public IRes_Object lbs_effectNode2 = new IRes_Object(new Vector3(-12f, 0f, 0f), new Vector3(1f, 1f, 1f), 0f);

			public IRes_Object lbs_effectNode1 = new IRes_Object(new Vector3(405f, 2f, 0f), new Vector3(1f, 1f, 1f), 0f);

			public IRes_AnimeObject lbs_Nuber4 = new IRes_AnimeObject(new Vector3(-80f, 0f, 0f), new Vector3(1f, 1f, 1f), 0f, "menu/data/anim/login2.bytes", new Color(1f, 1f, 1f, 1f), 31, 1f, loop: true);

			public IRes_AnimeObject lbs_Nuber3 = new IRes_AnimeObject(new Vector3(-55f, 0f, 0f), new Vector3(1f, 1f, 1f), 0f, "menu/data/anim/login2.bytes", new Color(1f, 1f, 1f, 1f), 31, 1f, loop: true);

			public IRes_AnimeObject lbs_Nuber2 = new IRes_AnimeObject(new Vector3(-30f, 0f, 0f), new Vector3(1f, 1f, 1f), 0f, "menu/data/anim/login2.bytes", new Color(1f, 1f, 1f, 1f), 31, 1f, loop: true);

			public IRes_AnimeObject lbs_Nuber1 = new IRes_AnimeObject(new Vector3(-5f, 0f, 0f), new Vector3(1f, 1f, 1f), 0f, "menu/data/anim/login2.bytes", new Color(1f, 1f, 1f, 1f), 31, 1f, loop: true);

			public IRes_AnimeObject lbs_NuberEffect = new IRes_AnimeObject(new Vector3(15f, 17f, 0f), new Vector3(1f, 1f, 1f), 0f, "menu/data/anim/login2.bytes", new Color(1f, 1f, 1f, 1f), 16, 1f, loop: true);

			/// <summary>
			/// Rows in display order: received rewards first, then the upcoming one.
			/// </summary>
			private List<OneObj> list = new List<OneObj>();

			public bool lb_comment_flag = true;

			public IRes_TextObject lb_comment_text = new IRes_TextObject(new Vector3(360f, 90f, 0f), new Vector3(1f, 1f, 1f), 0f, "それでは…\n本日もよろしくお願いします！", new Color(1f, 1f, 1f, 1f), new Vector2(12f, 12f), TextAnchor.MiddleCenter);

			public IRes_AnimeObject lb_operater_comment = new IRes_AnimeObject(default(Vector3), new Vector3(1f, 1f, 1f), 0f, "menu/data/anim/login2.bytes", new Color(1f, 1f, 1f, 1f), 0, 1f, loop: true);

			public IRes_AnimeObject lb_ok_button = new IRes_AnimeObject(new Vector3(460f, 450f, 0f), new Vector3(1f, 1f, 1f), 0f, "FrameWork/anim/touch.bytes", new Color(1f, 1f, 1f, 1f), 0, 1f, loop: false);

			public IRes_UnityTouchState lb_ok_button_state = new IRes_UnityTouchState(default(Vector3), new Vector3(1f, 1f, 1f), 0f, new Vector2(60f, 20f), -1, new Vector2(-20f, -10f), new Vector2(120f, -10f), new Vector2(120f, 35f), new Vector2(-20f, 35f));

			/// <summary>
			/// Slides the OK button from x 800 to 460 over 20 frames once the list has filled.
			/// </summary>
			public IRes_TransAnimeObject lb_ok_anime;

			/// <summary>
			/// Same -1 to 1 pulse as the intro's OK button.
			/// </summary>
			private float color = -1f;

			/// <summary>
			/// Scrolling window that hosts the rows through the frame_main and frame_draw
			/// callbacks.
			/// </summary>
			private IResWindowFrame frame = new IResWindowFrame();

			public bool lb_ok_flag;

			/// <summary>
			/// Set when the player dismisses the list; the outer object then ends the whole
			/// sequence.
			/// </summary>
			public bool end;

			/// <summary>
			/// True from the first frame of a touch until a frame with no touch; used to record
			/// where the touch began.
			/// </summary>
			public bool frame_touch;

			private bool se_one_short = true;

			public bool m_check_mode;

			/// <summary>
			/// Reads total_num and both reward lists from bonus, so bonus must be set before this
			/// runs.
			/// </summary>
			public void init()
			{
				get_offset = bonus.total_num;
				lbs_NumSheet.root = LoginBonusSheet;
				lbs_effectNode2.root = lbs_effectNode1;
				lbs_effectNode1.root = lbs_NumSheet;
				lbs_Nuber4.root = lbs_effectNode1;
				lbs_Nuber3.root = lbs_effectNode1;
				lbs_Nuber2.root = lbs_effectNode1;
				lbs_Nuber1.root = lbs_effectNode1;
				lbs_NuberEffect.root = lbs_effectNode1;
				lb_ok_button.root = LoginBonusSheet;
				lb_ok_button_state.root = lb_ok_button;
				lbs_sheet_in_anim = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, 1f, LoginBonusSheet, 0, new float[2]
				{
					0f,
					30f
				}, new UnityEngine.Vector3[2]
				{
					new UnityEngine.Vector3(600f, 0f, 0f),
					new UnityEngine.Vector3(0f, 0f, 0f)
				});
				lb_ok_anime = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, 1f, lb_ok_button, 0, new float[2]
				{
					0f,
					20f
				}, new UnityEngine.Vector3[2]
				{
					new UnityEngine.Vector3(800f, 450f, 0f),
					new UnityEngine.Vector3(460f, 450f, 0f)
				});
				// Four digits by the same rule: total_num 1234 gives 34, 33, 32 and 31 for the
				// ones to the thousands.
				lbs_Nuber1.anim.ChangeSeq((short)(lbs_Nuber1.anim.GetSeqIndex() - 1 + get_offset % 10));
				lbs_Nuber2.anim.ChangeSeq((short)(lbs_Nuber2.anim.GetSeqIndex() - 1 + get_offset % 100 / 10));
				lbs_Nuber3.anim.ChangeSeq((short)(lbs_Nuber3.anim.GetSeqIndex() - 1 + get_offset % 1000 / 100));
				lbs_Nuber4.anim.ChangeSeq((short)(lbs_Nuber4.anim.GetSeqIndex() - 1 + get_offset % 10000 / 1000));
				// The counter effect shifts left as the count gains digits; the last check that
				// passes wins.
				if (get_offset > 9)
				{
					lbs_NuberEffect.root = lbs_effectNode2;
				}
				if (get_offset > 99)
				{
					lbs_NuberEffect.root = lbs_Nuber2;
				}
				if (get_offset > 999)
				{
					lbs_NuberEffect.root = lbs_Nuber3;
				}
				// num is the next row's y, growing 80 per row, and num2 its start delay, growing 5
				// frames per row; the third row sits at y 160 and starts moving after 10 frames.
				float num = 0f;
				float num2 = 0f;
				for (int i = 0; i < bonus.get_t_appid_aray.Length; i++)
				{
					list.Add(OneObj.createObject(bonus.get_t_appid_aray[i], bonus.get_t_num_array[i], next: false, 0, 0f + num, num2, 0));
					num2 += 5f;
					num += 80f;
				}
				// At most one upcoming reward is listed, after the received ones and continuing
				// their position and delay.
				int num3 = Common.CLAMP(1, 0, bonus.next_t_appid_array.Length);
				for (int j = 0; j < num3; j++)
				{
					list.Add(OneObj.createObject(bonus.next_t_appid_array[j], bonus.next_t_num_array[j], next: true, 0, 0f + num, num2, bonus.next_t_login_num));
					num2 += 5f;
					num += 80f;
				}
				frame.drawScrollBerHeight = false;
				frame.drawScrollBerWidth = false;
				frame.drawBackSprite = false;
				// The visible area is 520 by 230 and the content 80 per row, so fewer than three
				// rows show at once and the rest need scrolling; scroll bars and backdrop are
				// turned off.
				frame.setWindowSize(520f, 230f, 520f, 80 * list.Count);
				frame.addObject(new IResCallBackObject(frame_main, frame_draw));
				frame.m_pos.set(200f, 200f, 0f);
			}

			/// <summary>
			/// Per-frame update; frame.main calls frame_main, which animates the rows and turns on
			/// the OK button once the last row has arrived.
			/// </summary>
			public void main(IResInput input)
			{
				if (!lbs_sheet_in_anim.isEnd())
				{
					lbs_sheet_in_anim.update();
				}
				lbs_NumSheet.main(null);
				lbs_Nuber2.main(null);
				lbs_Nuber1.main(null);
				lbs_NuberEffect.main(null);
				if (lb_comment_flag)
				{
					lb_operater_comment.main(null);
				}
				// A new touch records its start point in input.m_beforTouchPos so the release
				// check below can measure the drag.
				if (input.m_state == IResInput.InputTouchState.INPUT_STATE_NO_TOUCH)
				{
					frame_touch = false;
				}
				else if (input.m_state == IResInput.InputTouchState.INPUT_STATE_TOUCH && !frame_touch)
				{
					frame_touch = true;
					input.m_beforTouchPos = input.m_touchPos;
				}
				frame.main(input);
				if (lb_ok_flag)
				{
					lb_ok_anime.update();
					color += 0.02f;
					if (color >= 1f)
					{
						color = -1f;
					}
					lb_ok_button.main(null);
					lb_ok_button.anim.color.setA((byte)(255f * (color * color)));
					// Taps count only after the button has finished sliding in. A release on the
					// button ends the list; a release elsewhere ends it only if the finger moved
					// 30 units or less since the touch began, so a longer scroll drag does not,
					// and that early return also skips the sound check for that frame.
					if (lb_ok_anime.isEnd())
					{
						if (lb_ok_button_state.isTouchUp(input))
						{
							end = true;
						}
						if (input.m_state == IResInput.InputTouchState.INPUT_STATE_UP)
						{
							if ((input.m_touchPos - input.m_beforTouchPos).magnitude > 30f)
							{
								return;
							}
							end = true;
							input = new IResInput();
						}
					}
				}
				// Sound 38 plays once, on the first update that reaches this point.
				if (se_one_short)
				{
					se_one_short = false;
					IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(38));
				}
			}

			/// <summary>
			/// Digits appear by the size of total_num; the counter effect and the operator comment
			/// are left out in check mode. Any exception from the frame's draw is discarded so the
			/// OK button is still drawn.
			/// </summary>
			public void draw()
			{
				lbs_NumSheet.draw();
				if (!m_check_mode)
				{
					lbs_NuberEffect.draw();
				}
				if (get_offset > 9)
				{
					lbs_Nuber2.draw();
				}
				if (get_offset > 99)
				{
					lbs_Nuber3.draw();
				}
				if (get_offset > 999)
				{
					lbs_Nuber4.draw();
				}
				lbs_Nuber1.draw();
				if (lb_comment_flag && !m_check_mode)
				{
					lb_operater_comment.draw();
					lb_comment_text.draw();
				}
				try
				{
					frame.draw();
				}
				catch (Exception)
				{
				}
				if (lb_ok_flag)
				{
					lb_ok_button.draw();
				}
			}

			/// <summary>
			/// Called by the frame each update. Shows the OK button and takes its first slide step
			/// once the last row has reached offset 0, or at once when there are no rows; returns
			/// 0.
			/// </summary>
			private int frame_main(IResInput input)
			{
				for (int i = 0; i < list.Count; i++)
				{
					list[i].main(null);
				}
				if (!lb_ok_flag)
				{
					if (list.Count > 0)
					{
						if (list[list.Count - 1].offset <= 0f)
						{
							lb_ok_flag = true;
							lb_ok_anime.update();
						}
					}
					else
					{
						lb_ok_flag = true;
						lb_ok_anime.update();
					}
				}
				return 0;
			}

			/// <summary>
			/// Draws every row in list order inside the scrolling frame.
			/// </summary>
			private void frame_draw(IRes.Math.Vector3 s)
			{
				for (int i = 0; i < list.Count; i++)
				{
					list[i].draw();
				}
			}
		}

		private LoginBonusStart start;

		private LoginBonusDrawer drawer;

		private LoginBonusTotal total;

		private bool end;

		/// <summary>
		/// Reply shared by all three phases and by the network callbacks; a successful fetch sets
		/// it, the end of the sequence clears it, and null means there is nothing to show.
		/// </summary>
		public static login_bonus_R bonus = null;

		/// <summary>
		/// Without a reply it marks itself ended and builds nothing. Otherwise it creates the three
		/// phases and sets their check mode before calling their init methods, since each init
		/// reads m_check_mode.
		/// </summary>
		public void init(bool mode = false)
		{
			if (bonus == null)
			{
				end = true;
				return;
			}
			start = new LoginBonusStart();
			drawer = new LoginBonusDrawer();
			total = new LoginBonusTotal();
			if (mode)
			{
				start.m_check_mode = true;
				drawer.m_check_mode = true;
				total.m_check_mode = true;
			}
			else
			{
				start.m_check_mode = false;
				drawer.m_check_mode = false;
				total.m_check_mode = false;
			}
			start.init();
			drawer.init();
			total.init();
		}

		public void main(IResInput input)
		{
			if (!end)
			{
				start.main(input);
				// The sheet starts as soon as the intro reaches mode 2, while the operator is
				// still re-entering.
				if (start.isEnd())
				{
					drawer.main(input);
					// The intro's OK button is shown only once the sheet has finished its cell
					// slides.
					if (drawer.isEnd())
					{
						start.setNext(true);
					}
					// A release that fast-forwarded the sheet is consumed here so it cannot also
					// satisfy the check below.
					if (drawer.wait)
					{
						drawer.wait = false;
						input = new IResInput();
					}
					// From intro mode 3 a further release sends the sheet out and moves the intro
					// to mode 4; since start.main blanks only its own copy of input, the release
					// that set mode 3 can meet this check in the same frame.
					if (start.getMode() == 3 && input.m_state == IResInput.InputTouchState.INPUT_STATE_UP)
					{
						drawer.next();
						start.setNextMode();
						start.setNext(false);
					}
					// The totals list runs once the sheet has slid out; finishing it ends the
					// sequence and clears bonus, so createObject returns null until a new reply
					// arrives.
					if (drawer.isNextEnd())
					{
						start.setNext(false);
						total.main(input);
						if (total.end)
						{
							end = true;
							bonus = null;
						}
					}
				}
			}
		}

		/// <summary>
		/// Same gating as main: the sheet draws from intro mode 2, the totals once the sheet has
		/// slid out.
		/// </summary>
		public void draw()
		{
			if (!end)
			{
				start.draw();
				if (start.isEnd())
				{
					drawer.draw();
					if (drawer.isNextEnd())
					{
						total.draw();
					}
				}
			}
		}

		public bool isEnd()
		{
			return end;
		}

		/// <summary>
		/// Maps an item id to a present type by the ten-million band it falls in, with sub-ranges
		/// inside the 50000000 and 60000000 bands. Bounds are strict, so an id equal to a band's
		/// lower bound falls in the band below: 80001125 gives 5, 60000003 gives 11, 50015000 gives
		/// 8, 10000078 gives 4, and exactly 80000000 gives 0.
		/// </summary>
		public static int getPresentType(long id)
		{
			if (id > 120000000)
			{
				return 18;
			}
			if (id > 90000000)
			{
				return 6;
			}
			if (id > 80000000)
			{
				return 5;
			}
			if (id > 70000000)
			{
				return 0;
			}
			// Inside this band only the four listed ids have their own type; every other id gives
			// 0.
			if (id > 60000000)
			{
				switch (id)
				{
				case 60000001L:
					return 9;
				case 60000003L:
					return 11;
				case 60000004L:
					return 14;
				case 60000005L:
					return 17;
				default:
					return 0;
				}
			}
			// Inside this band each 10000-wide block from 50010000 to 50059999 has its own type;
			// ids outside those blocks give 0.
			if (id > 50000000)
			{
				if (id >= 50010000 && id < 50020000)
				{
					return 8;
				}
				if (id >= 50020000 && id < 50030000)
				{
					return 13;
				}
				if (id >= 50030000 && id < 50040000)
				{
					return 12;
				}
				if (id >= 50040000 && id < 50050000)
				{
					return 15;
				}
				if (id >= 50050000 && id < 50060000)
				{
					return 16;
				}
				return 0;
			}
			if (id > 40000000)
			{
				return 3;
			}
			if (id > 30000000)
			{
				return 1;
			}
			if (id > 20000000)
			{
				return 2;
			}
			if (id > 10000000)
			{
				return 4;
			}
			return 0;
		}
	}

	/// <summary>
	/// Check-mode choice passed to createObject.
	/// </summary>
	public bool m_mode;

	/// <summary>
	/// Cleared by the login-bonus fetch callbacks when they finish; this class only ever sets it to
	/// false.
	/// </summary>
	public static bool m_connect = false;

	private LoginBounsObject2 obj;

	/// <summary>
	/// Date of the last successful login-bonus fetch; it starts as the default DateTime in year 1,
	/// so the first createConnects call sees a different day.
	/// </summary>
	public static DateTime connect_time;

	/// <summary>
	/// Returns null when no reply is pending, so callers must check; otherwise builds and
	/// initialises the sequence with the given check mode.
	/// </summary>
	public static LoginBonusObject createObject(bool mode = false)
	{
		if (LoginBounsObject2.bonus == null)
		{
			return null;
		}
		LoginBonusObject loginBonusObject = new LoginBonusObject();
		loginBonusObject.m_mode = mode;
		loginBonusObject.obj = new LoginBounsObject2();
		if (loginBonusObject.obj != null)
		{
			loginBonusObject.obj.init(mode);
		}
		return loginBonusObject;
	}

	public void endMode()
	{
	}

	/// <summary>
	/// Rebuilds the phases through obj.init's default argument, which turns check mode off.
	/// </summary>
	public void init()
	{
		obj.init();
	}

	public void main(IResInput input)
	{
		obj.main(input);
	}

	public void draw()
	{
		obj.draw();
	}

	public bool isEnd()
	{
		return obj.isEnd();
	}

	/// <summary>
	/// Returns threads that fetch a ticket, the login bonus and the save data when the day, month
	/// or year differs from the last fetch and no reply is waiting, otherwise null; comparing all
	/// three parts means the same day number in another month still counts as new.
	/// </summary>
	public static NetworkThreadObject[] createConnects(DateTime time)
	{
		if ((time.Day != connect_time.Day || time.Month != connect_time.Month || time.Year != connect_time.Year) && LoginBounsObject2.bonus == null)
		{
			return new NetworkThreadObject[3]
			{
				LocalSaveData.createGetTicketThread(MenuScene.m_instance, false, null, false, string.Empty),
				createLoginBounsThread(time),
				createLoadSaveDataThread(dummy: false)
			};
		}
		return null;
	}

	/// <summary>
	/// The request carries the user and ticket ids, and the ticket is deleted after either outcome.
	/// On success the fetch date is recorded and the reply kept only when its flag is nonzero; on
	/// error connect_time stays unchanged, so a later createConnects call on the same day asks
	/// again.
	/// </summary>
	public static NetworkThreadObject createLoginBounsThread(DateTime time)
	{
		return new NetworkThreadObject(() => new login_bonus_Q
		{
			user_id = LocalSaveData.getUserID(),
			ticket_id = LocalSaveData.getTicketID()
		}, MenuScene.m_instance.createSuccessCall(delegate(GssProtocolBase r)
		{
			LocalSaveData.deleteTicketID();
			login_bonus_R login_bonus_R2 = (login_bonus_R)r;
			connect_time = time;
			if (login_bonus_R2.flag != 0)
			{
				LoginBounsObject2.bonus = login_bonus_R2;
			}
			else
			{
				LoginBounsObject2.bonus = null;
			}
			m_connect = false;
		}), MenuScene.m_instance.createErrorCall(delegate
		{
			LocalSaveData.deleteTicketID();
			m_connect = false;
		}), false, 200, 0, forced: true);
	}

	/// <summary>
	/// Same request as createLoginBounsThread, but a non-null reply gets continuation count 2 and a
	/// fixed 15-entry sheet of ids and counts before being stored, so today is the second cell. It
	/// neither checks flag nor records the fetch date, and it clears m_connect only when a reply
	/// arrives or on error.
	/// </summary>
	public static NetworkThreadObject createLoginBounsThread2()
	{
		return new NetworkThreadObject(() => new login_bonus_Q
		{
			user_id = LocalSaveData.getUserID(),
			ticket_id = LocalSaveData.getTicketID()
		}, MenuScene.m_instance.createSuccessCall(delegate(GssProtocolBase r)
		{
			LocalSaveData.deleteTicketID();
			if (r != null)
			{
				login_bonus_R login_bonus_R2 = (login_bonus_R)r;
				login_bonus_R2.continuation_num = 2;
				login_bonus_R2.c_num = 15;
				login_bonus_R2.c_app_id_array = new int[15]
				{
					60000003,
					60000003,
					60000003,
					60000003,
					60000003,
					60000003,
					60000003,
					60000003,
					60000003,
					80001125,
					60000003,
					60000003,
					60000003,
					60000003,
					10000078
				};
				login_bonus_R2.c_app_num_array = new int[15]
				{
					1,
					2,
					3,
					4,
					5,
					10,
					15,
					20,
					25,
					3,
					50,
					75,
					100,
					200,
					1
				};
				LoginBounsObject2.bonus = login_bonus_R2;
				m_connect = false;
			}
		}), MenuScene.m_instance.createErrorCall(delegate
		{
			LocalSaveData.deleteTicketID();
			m_connect = false;
		}), false, 200, 0, forced: true);
	}

	/// <summary>
	/// Loads the server save data and passes its first entry to the user data; any exception there
	/// is printed and otherwise ignored. dummy is forwarded to NetworkThreadObject, and
	/// createConnects passes false.
	/// </summary>
	public static NetworkThreadObject createLoadSaveDataThread(bool dummy = true)
	{
		return new NetworkThreadObject(() => new load_save_data_Q
		{
			user_id = LocalSaveData.getUserID()
		}, MenuScene.m_instance.createSuccessCall(delegate(GssProtocolBase r)
		{
			try
			{
				if (r != null)
				{
					load_save_data_R load_save_data_R2 = (load_save_data_R)r;
					GlobalDatas.m_userdata.createDataToServer(load_save_data_R2.save_data[0]);
				}
			}
			catch (Exception e)
			{
				ZenleVo.PsUtility.PrintStackTrace(e);
			}
		}), MenuScene.m_instance.createErrorCall(delegate
		{
		}), dummy, 200, 0, forced: true);
	}
}
