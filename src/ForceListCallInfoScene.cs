/*
 * Shows six saved force slots in a scrolling window and lets the player call one up or delete it.
 * Each slot shows a ship, the ship's main and three sub pilots, and six unit and pilot thumbnails.
 * The constructor checks every slot against owned ships through strageCheck, builds sprites and
 * touch areas from MachineParameter.createObject2, and registers frame_main and frame_draw with
 * the window frame. _init then hangs every object under ListCall, which lc_anime slides. _main
 * passes input to the frame, whose main callback frame_main handles thumbnail taps, slot-button
 * taps and long presses. When a button effect ends, _updateNomralAnime stores the slot in index
 * and starts the return animation, and endFunc hands index to the setup callback.
 */
using System;
using UnityEngine;

public class ForceListCallInfoScene : GGeneObjectInterface
{
	/// <summary>
	/// Invoked by endFunc with the selected slot, or with -1 when no slot effect has finished.
	/// </summary>
	protected ForceListCallInfoScene.setup callback;
	protected string endtext = string.Empty;
	/// <summary>
	/// Selected slot. It stays -1 until _updateNomralAnime sets it after a slot's button effect
	/// completes.
	/// </summary>
	protected int index = -1;
	/// <summary>
	/// Root of the whole display tree. lc_anime moves it, and _main offsets the frame from its
	/// position, so the list, title and close button all slide together.
	/// </summary>
	private IRes_Object ListCall = new IRes_Object(new IRes.Math.Vector3(0f, 0f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f);
	private IRes_AnimeObject anim = new IRes_AnimeObject(new IRes.Math.Vector3(0f, 0f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/hensei2.bytes", new Color(1f, 1f, 1f, 1f), 74, 1f, true);
	private IRes_TransAnimeObject lc_anime;
	private CloseButtonObject close;
	private IRes_AnimeObject lc_title = new IRes_AnimeObject(new IRes.Math.Vector3(120f, 45f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/hensei2.bytes", new Color(1f, 1f, 1f, 1f), 63, 1f, true);
	/// <summary>
	/// Per-slot background panels, placed 190 units apart vertically by the constructor.
	/// </summary>
	private IRes_AnimeObject[] tile = new IRes_AnimeObject[6];
	private IResWindowFrame frame = new IResWindowFrame();
	/// <summary>
	/// Formatted save time per slot. It is filled in the constructor and replaced with dashes by
	/// timeTextCheck when the slot's time is the epoch.
	/// </summary>
	private string[] text = new string[]
	{
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty
	};
	/// <summary>
	/// Per-slot notice set by strageCheck when a slot was wiped. A non-empty value also makes
	/// totalDraw draw text_base behind it.
	/// </summary>
	private string[] deleteText = new string[]
	{
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty
	};
	private IRes_Object[] ship_info = new IRes_Object[6];
	private IRes_Sprite[] ship_texture = new IRes_Sprite[6];
	private IRes_Sprite[] ship_char_texture = new IRes_Sprite[6];
	private IRes_Sprite[] ship_sub1_texture = new IRes_Sprite[6];
	private IRes_Sprite[] ship_sub2_texture = new IRes_Sprite[6];
	private IRes_Sprite[] ship_sub3_texture = new IRes_Sprite[6];
	private IRes_UnityTouchState[] ship_texture_touch = new IRes_UnityTouchState[6];
	private IRes_UnityTouchState[] ship_char_texture_touch = new IRes_UnityTouchState[6];
	private IRes_UnityTouchState[] ship_sub1_texture_touch = new IRes_UnityTouchState[6];
	private IRes_UnityTouchState[] ship_sub2_texture_touch = new IRes_UnityTouchState[6];
	private IRes_UnityTouchState[] ship_sub3_texture_touch = new IRes_UnityTouchState[6];
	/// <summary>
	/// The jagged arrays below are indexed [slot][position]. Both dimensions are allocated with
	/// list_num, so each row holds six unit and six pilot entries.
	/// </summary>
	private IRes_Sprite[][] unit_texture = new IRes_Sprite[6][];
	private IRes_Sprite[][] char_texture = new IRes_Sprite[6][];
	private IRes_UnityTouchState[][] unit_texture_touch = new IRes_UnityTouchState[6][];
	private IRes_UnityTouchState[][] char_texture_touch = new IRes_UnityTouchState[6][];
	private IRes_AnimeObject[] lc_button = new IRes_AnimeObject[6];
	private IRes_AnimeObject[] lc_button_text = new IRes_AnimeObject[6];
	private IRes_AnimeObject[] lc_button_effect = new IRes_AnimeObject[6];
	private IRes_UnityTouchState[] lc_button_touch = new IRes_UnityTouchState[6];
	/// <summary>
	/// One flag per slot, set on a valid tap while that slot's button effect plays. _isNormalAnime
	/// reads all six indexes directly.
	/// </summary>
	private bool[] lc_button_flg = new bool[6];
	private IRes_AnimeObject[] text_base = new IRes_AnimeObject[6];
	/// <summary>
	/// Scratch holder reused for every createObject2 call in the constructor. Only its value from
	/// the current iteration is meaningful.
	/// </summary>
	private MachineParameter machine_temp;
	/// <summary>
	/// Blocks a second long-press dialog while one is open. Both the yes and no handlers clear it.
	/// </summary>
	private bool deleteFlg;
	/// <summary>
	/// Every per-slot array is sized six, so this count must not exceed 6 or the loops index past
	/// their ends.
	/// </summary>
	private int list_num = 6;

	public ForceListCallInfoScene(ForceListCallInfoScene.setup s)
	{
		this.callback = s;
		// First pass, once per slot: it validates the slot, then builds that slot's button, its
		// date text, its layout objects and its ship-row sprites.
		for (int i = 0; i < this.list_num; i++)
		{
			// Runs before anything else for the slot, so a slot whose ship is no longer owned is
			// zeroed before its thumbnails are read below.
			this.strageCheck(i);
			this.lc_button_flg[i] = false;
			this.lc_button[i] = new IRes_AnimeObject(new IRes.Math.Vector3(305f, 110f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/hensei2.bytes", new Color(1f, 1f, 1f, 1f), 46, 1f, true);
			// Each slot's label uses a different animation index, 67 + i, so slot 0 uses 67 and
			// slot 5 uses 72.
			this.lc_button_text[i] = new IRes_AnimeObject(new IRes.Math.Vector3(30f, 10f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/hensei2.bytes", new Color(1f, 1f, 1f, 1f), 67 + i, 1f, true);
			this.lc_button_effect[i] = new IRes_AnimeObject(new IRes.Math.Vector3(0f, 0f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/hensei2.bytes", new Color(1f, 1f, 1f, 1f), 47, GameParameter.button_effect_speed, true);
			// Hexagon-shaped hit area, 140 wide and 40 high, with points at the left and right
			// ends.
			this.lc_button_touch[i] = new IRes_UnityTouchState(new IRes.Math.Vector3(0f, 0f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, new Vector2(70f, 20f), -1, new Vector2[]
			{
				new Vector2(10f, 0f),
				new Vector2(130f, 0f),
				new Vector2(140f, 20f),
				new Vector2(130f, 40f),
				new Vector2(10f, 40f),
				new Vector2(0f, 20f)
			});
			// Saved time for the slot formatted as year/month/day hour:minute:second. When the
			// time is the epoch, timeTextCheck replaces it with dashes on the next draw.
			this.text[i] = LocalSaveData.GetDateTime(LocalSaveData.local_save_time[i]).ToString("yyyy/MM/dd HH:mm:ss");
			this.text_base[i] = new IRes_AnimeObject(new IRes.Math.Vector3(0f, 30f, 0f), new IRes.Math.Vector3(1f, 0.3f, 1f), 0f, "menu/data/anim/hensei2.bytes", new Color(0.5f, 0.5f, 0.5f, 0.5f), 75, 1f, true);
			// Slot i's panel sits at y = i * 190, so slot 2 is at 380. ship_info below is offset
			// by 10, to 390.
			this.tile[i] = new IRes_AnimeObject(new IRes.Math.Vector3(0f, (float)(i * 190), 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/hensei2.bytes", new Color(1f, 1f, 1f, 1f), 75, 1f, true);
			this.unit_texture[i] = new IRes_Sprite[this.list_num];
			this.char_texture[i] = new IRes_Sprite[this.list_num];
			this.unit_texture_touch[i] = new IRes_UnityTouchState[this.list_num];
			this.char_texture_touch[i] = new IRes_UnityTouchState[this.list_num];
			long shipId = 0L;
			this.ship_info[i] = new IRes_Object(new IRes.Math.Vector3(10f, (float)(i * 190 + 10), 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f);
			this.ship_texture[i] = new IRes_Sprite(new IRes.Math.Vector3(0f, 0f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "tex/tip/ship/wst_0.png", 100f, 50f, new Color(1f, 1f, 1f, 1f), new Vector2(0f, 0f), new Vector2(0f, 0f), new Vector2(1f, 1f), true);
			this.ship_char_texture[i] = new IRes_Sprite(new IRes.Math.Vector3(100f, 0f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "tex/tip/unit/mst_0.png", 50f, 50f, new Color(1f, 1f, 1f, 1f), new Vector2(0f, 0f), new Vector2(0f, 0f), new Vector2(1f, 1f), true);
			this.ship_sub1_texture[i] = new IRes_Sprite(new IRes.Math.Vector3(0f, 50f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "tex/tip/unit/mst_0.png", 50f, 50f, new Color(1f, 1f, 1f, 1f), new Vector2(0f, 0f), new Vector2(0f, 0f), new Vector2(1f, 1f), true);
			this.ship_sub2_texture[i] = new IRes_Sprite(new IRes.Math.Vector3(50f, 50f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "tex/tip/unit/mst_0.png", 50f, 50f, new Color(1f, 1f, 1f, 1f), new Vector2(0f, 0f), new Vector2(0f, 0f), new Vector2(1f, 1f), true);
			this.ship_sub3_texture[i] = new IRes_Sprite(new IRes.Math.Vector3(100f, 50f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "tex/tip/unit/mst_0.png", 50f, 50f, new Color(1f, 1f, 1f, 1f), new Vector2(0f, 0f), new Vector2(0f, 0f), new Vector2(1f, 1f), true);
			// Position index 6 gives the slot's ship row. forceCheck and strageCheck also treat
			// entry 6 of m_force as the ship.
			this.machine_temp = MachineParameter.createObject2(6, i);
			shipId = this.machine_temp.m_unit.getID();
			this.ship_texture[i].path = GameParameter.createShipThumbnailPath(shipId, true);
			// The ship hit area is 120 by 60 before the 0.7 scale. The pilot hit areas below are
			// 60 by 60.
			this.ship_texture_touch[i] = new IRes_UnityTouchState(new IRes.Math.Vector3(0f, 0f, 0f), new IRes.Math.Vector3(0.7f, 0.7f, 0.7f), 0f, new Vector2(60f, 30f), -1, new Vector2[]
			{
				new Vector2(0f, 0f),
				new Vector2(120f, 0f),
				new Vector2(120f, 60f),
				new Vector2(0f, 60f)
			});
			this.ship_char_texture_touch[i] = new IRes_UnityTouchState(new IRes.Math.Vector3(0f, 0f, 0f), new IRes.Math.Vector3(0.7f, 0.7f, 0.7f), 0f, new Vector2(30f, 30f), -1, new Vector2[]
			{
				new Vector2(0f, 0f),
				new Vector2(60f, 0f),
				new Vector2(60f, 60f),
				new Vector2(0f, 60f)
			});
			this.ship_sub1_texture_touch[i] = new IRes_UnityTouchState(new IRes.Math.Vector3(0f, 0f, 0f), new IRes.Math.Vector3(0.7f, 0.7f, 0.7f), 0f, new Vector2(30f, 30f), -1, new Vector2[]
			{
				new Vector2(0f, 0f),
				new Vector2(60f, 0f),
				new Vector2(60f, 60f),
				new Vector2(0f, 60f)
			});
			this.ship_sub2_texture_touch[i] = new IRes_UnityTouchState(new IRes.Math.Vector3(0f, 0f, 0f), new IRes.Math.Vector3(0.7f, 0.7f, 0.7f), 0f, new Vector2(30f, 30f), -1, new Vector2[]
			{
				new Vector2(0f, 0f),
				new Vector2(60f, 0f),
				new Vector2(60f, 60f),
				new Vector2(0f, 60f)
			});
			this.ship_sub3_texture_touch[i] = new IRes_UnityTouchState(new IRes.Math.Vector3(0f, 0f, 0f), new IRes.Math.Vector3(0.7f, 0.7f, 0.7f), 0f, new Vector2(30f, 30f), -1, new Vector2[]
			{
				new Vector2(0f, 0f),
				new Vector2(60f, 0f),
				new Vector2(60f, 60f),
				new Vector2(0f, 60f)
			});
			// The main pilot falls back to id 0 when absent. Empty sub-pilot slots use a different
			// placeholder call, (4, false, false).
			if (this.machine_temp.m_chara != null)
			{
				this.ship_char_texture[i].path = GameParameter.createCharaThumbnailPath(this.machine_temp.m_chara.getID(), true, false);
			}
			else
			{
				this.ship_char_texture[i].path = GameParameter.createCharaThumbnailPath(0L, true, false);
			}
			if (this.machine_temp.m_chara_sub1 != null)
			{
				this.ship_sub1_texture[i].path = GameParameter.createCharaThumbnailPath(this.machine_temp.m_chara_sub1.getID(), true, true);
			}
			else
			{
				this.ship_sub1_texture[i].path = GameParameter.createCharaThumbnailPath(4L, false, false);
			}
			if (this.machine_temp.m_chara_sub2 != null)
			{
				this.ship_sub2_texture[i].path = GameParameter.createCharaThumbnailPath(this.machine_temp.m_chara_sub2.getID(), true, true);
			}
			else
			{
				this.ship_sub2_texture[i].path = GameParameter.createCharaThumbnailPath(4L, false, false);
			}
			if (this.machine_temp.m_chara_sub3 != null)
			{
				this.ship_sub3_texture[i].path = GameParameter.createCharaThumbnailPath(this.machine_temp.m_chara_sub3.getID(), true, true);
			}
			else
			{
				this.ship_sub3_texture[i].path = GameParameter.createCharaThumbnailPath(4L, false, false);
			}
		}
		// Second pass: for each slot j and position k, builds the unit and pilot thumbnails and
		// their touch areas, placed at x = 155 + k * 50. So position 0 sits at 155 and position 5
		// at 405, with pilots 50 below their units.
		for (int j = 0; j < this.list_num; j++)
		{
			for (int k = 0; k < 6; k++)
			{
				long unaff = 0L;
				this.machine_temp = MachineParameter.createObject2(k, j);
				unaff = this.machine_temp.m_unit.getID();
				this.unit_texture_touch[j][k] = new IRes_UnityTouchState(new IRes.Math.Vector3(0f, 0f, 0f), new IRes.Math.Vector3(0.7f, 0.7f, 0.7f), 0f, new Vector2(30f, 30f), -1, new Vector2[]
				{
					new Vector2(0f, 0f),
					new Vector2(60f, 0f),
					new Vector2(60f, 60f),
					new Vector2(0f, 60f)
				});
				this.char_texture_touch[j][k] = new IRes_UnityTouchState(new IRes.Math.Vector3(0f, 0f, 0f), new IRes.Math.Vector3(0.7f, 0.7f, 0.7f), 0f, new Vector2(30f, 30f), -1, new Vector2[]
				{
					new Vector2(0f, 0f),
					new Vector2(60f, 0f),
					new Vector2(60f, 60f),
					new Vector2(0f, 60f)
				});
				// Bounds are exclusive, so an id of exactly 30000000 takes the else branch.
				if (unaff > 30000000L && unaff < 40000000L)
				{
					this.unit_texture[j][k] = new IRes_Sprite(new IRes.Math.Vector3((float)(155 + k * 50), 0f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "tex/tip/unit/mst_0.png", 50f, 50f, new Color(1f, 1f, 1f, 1f), new Vector2(0f, 0f), new Vector2(0f, 0f), new Vector2(1f, 1f), true);
					this.unit_texture[j][k].path = GameParameter.createUnitThumbnailPath(unaff, true);
					this.char_texture[j][k] = new IRes_Sprite(new IRes.Math.Vector3((float)(155 + k * 50), 50f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "tex/tip/unit/mst_0.png", 50f, 50f, new Color(1f, 1f, 1f, 1f), new Vector2(0f, 0f), new Vector2(0f, 0f), new Vector2(1f, 1f), true);
					// Reads m_chara unconditionally, so createObject2 must return a pilot object
					// for every position here.
					this.char_texture[j][k].path = GameParameter.createCharaThumbnailPath(this.machine_temp.m_chara.getID(), true, false);
				}
				else
				{
					this.unit_texture[j][k] = new IRes_Sprite(new IRes.Math.Vector3((float)(155 + k * 50), 0f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "tex/tip/unit/mst_0.png", 50f, 50f, new Color(1f, 1f, 1f, 1f), new Vector2(0f, 0f), new Vector2(0f, 0f), new Vector2(1f, 1f), true);
					this.unit_texture[j][k].path = GameParameter.createUnitThumbnailPath(unaff, true);
					this.char_texture[j][k] = new IRes_Sprite(new IRes.Math.Vector3((float)(155 + k * 50), 50f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "tex/tip/unit/mst_0.png", 50f, 50f, new Color(1f, 1f, 1f, 1f), new Vector2(0f, 0f), new Vector2(0f, 0f), new Vector2(1f, 1f), true);
					this.char_texture[j][k].path = GameParameter.createCharaThumbnailPath(this.machine_temp.m_chara.getID(), true, false);
				}
			}
		}
		// A scroll bar is shown only when the frame's HeightMax after this sizing differs from
		// 310. The horizontal bar and back sprite are turned off.
		this.frame.setWindowSize(475f, 310f, 475f, 1150f);
		// Registers frame_main for input and frame_draw for drawing inside the scrolling window.
		this.frame.addObject(new IResCallBackObject(new IResCallBackObject.MainCallBack(this.frame_main), new IResCallBackObject.DrawCallBack(this.frame_draw)));
		this.frame.drawScrollBerHeight = (this.frame.HeightMax != 310f);
		this.frame.drawScrollBerWidth = false;
		this.frame.drawBackSprite = false;
	}

	public override void endFunc()
	{
		// With no callback supplied, the selection result is simply dropped.
		bool flag = this.callback != null;
		if (flag)
		{
			this.callback(this.index);
		}
	}

	public override void _init()
	{
		// Builds the parent chain ListCall → anim → (title, ship_info, tile). Each ship_info owns
		// its button, sprites and the unit and pilot thumbnails, and each touch area is parented
		// to the sprite it covers. This lets hit areas follow their sprites when the list slides
		// or scrolls.
		this.anim.root = this.ListCall;
		this.lc_title.root = this.anim;
		for (int i = 0; i < this.list_num; i++)
		{
			this.ship_info[i].root = this.anim;
			this.lc_button[i].root = this.ship_info[i];
			this.lc_button_text[i].root = this.lc_button[i];
			this.lc_button_effect[i].root = this.lc_button[i];
			this.lc_button_touch[i].root = this.lc_button[i];
			this.ship_texture[i].root = this.ship_info[i];
			this.ship_char_texture[i].root = this.ship_info[i];
			this.ship_sub1_texture[i].root = this.ship_info[i];
			this.ship_sub2_texture[i].root = this.ship_info[i];
			this.ship_sub3_texture[i].root = this.ship_info[i];
			this.ship_texture_touch[i].root = this.ship_texture[i];
			this.ship_char_texture_touch[i].root = this.ship_char_texture[i];
			this.ship_sub1_texture_touch[i].root = this.ship_sub1_texture[i];
			this.ship_sub2_texture_touch[i].root = this.ship_sub2_texture[i];
			this.ship_sub3_texture_touch[i].root = this.ship_sub3_texture[i];
			this.tile[i].root = this.anim;
			this.text_base[i].root = this.tile[i];
			for (int j = 0; j < this.list_num; j++)
			{
				this.unit_texture[i][j].root = this.ship_info[i];
				this.char_texture[i][j].root = this.ship_info[i];
				this.unit_texture_touch[i][j].root = this.unit_texture[i][j];
				this.char_texture_touch[i][j].root = this.char_texture[i][j];
			}
		}
		// Two keyframes at times 0 and 20 move ListCall between x = 720 and x = 0. The mode set by
		// the *AnimeStartFunc overrides chooses how they are played.
		this.lc_anime = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, GameParameter.move_speed, this.ListCall, 0, new float[]
		{
			0f,
			20f
		}, new Vector3[]
		{
			new Vector3(720f, 0f, 0f),
			new Vector3(0f, 0f, 0f)
		});
		// The close button is parented to ListCall so it slides with the list. Its press calls
		// returnFunc.
		this.close = CloseButtonObject.createObject(delegate
		{
			this.returnFunc();
		});
		this.close.CloseButton.root = this.ListCall;
		this.close.CloseButton.pos.set(576f, 31f, 0f);
		this.close.CloseButton.scale.set(0.75f, 0.75f, 0f);
	}

	public override bool _isNormalAnime()
	{
		// True while any of the six slot buttons is playing its effect.
		return this.lc_button_flg[0] || this.lc_button_flg[1] || this.lc_button_flg[2] || this.lc_button_flg[3] || this.lc_button_flg[4] || this.lc_button_flg[5];
	}

	public override void _main(IResInput input)
	{
		this.anim.main(input);
		this.close.main(input);
		// While the close button's effect is running, a blank input is passed on, so the list
		// below cannot react to the same touch.
		bool flag = this.close.isEffect();
		if (flag)
		{
			input = new IResInput();
		}
		// Keeps the scrolling frame at a fixed offset of (120, 85) from ListCall. During the
		// slide, for example, ListCall at x = 720 puts the frame at x = 840.
		this.frame.m_pos.set(120f + this.ListCall.pos.x, 85f + this.ListCall.pos.y, 0f);
		this.frame.main(input);
	}

	public override bool _isInOutAnimetionEnd()
	{
		return this.lc_anime.isEnd();
	}

	public override void _inOutAnimetion()
	{
		this.lc_anime.update();
	}

	public override void _addSceneAnimeStartFunc()
	{
		base._addSceneAnimeStartFunc();
		// The four start hooks all clear end so lc_anime runs again. Add and return use mode 1,
		// while start and restore use mode 0.
		this.lc_anime.end = false;
		this.lc_anime.mode = 1;
	}

	public override void _restoreAnimeStartFunc()
	{
		base._restoreAnimeStartFunc();
		this.lc_anime.end = false;
		this.lc_anime.mode = 0;
	}

	public override void _returnAnimeStartFunc()
	{
		base._returnAnimeStartFunc();
		this.lc_anime.end = false;
		this.lc_anime.mode = 1;
	}

	public override void _startAnimeStartFunc()
	{
		base._startAnimeStartFunc();
		this.lc_anime.end = false;
		this.lc_anime.mode = 0;
	}

	public override int getDrawState()
	{
		return 16;
	}

	public override void _draw()
	{
		// The title is drawn after the frame's contents.
		this.anim.draw();
		this.close.draw();
		this.frame.draw();
		this.lc_title.draw();
	}

	public int frame_main(IResInput input)
	{
		// Advances the slot button and label animations without input.
		for (int i = 0; i < this.list_num; i++)
		{
			this.lc_button[i].main(null);
			this.lc_button_text[i].main(null);
		}
		// Each touch loop re-reads the slot's data with createObject2 at tap time rather than
		// using the thumbnails built in the constructor, so the detail view shows current data.
		for (int j = 0; j < this.list_num; j++)
		{
			bool flag = this.ship_texture_touch[j].isTouchUp(input);
			if (flag)
			{
				MachineParameter machineParameter = null;
				machineParameter = MachineParameter.createObject2(6, j);
				// A ship tap opens a detail view only when a ship is present.
				bool flag2 = machineParameter.isUnit();
				if (flag2)
				{
					MenuScene.m_instance.addGGeneObject(new DetaileTest3(machineParameter, DetaileObject3.START.SLIDE_RIGHT, DetaileObject3.DATATYPE.MASHINE_SHIP, DetaileObject3.UP_BUTTON.END, DetaileObject3.CENTER_BUTTON.END, null, null, null));
					IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(1), 0);
				}
			}
		}
		for (int k = 0; k < this.list_num; k++)
		{
			bool flag3 = this.ship_char_texture_touch[k].isTouchUp(input);
			if (flag3)
			{
				MachineParameter machineParameter2 = null;
				machineParameter2 = MachineParameter.createObject2(6, k);
				bool flag4 = machineParameter2.m_chara.getID() != 0L;
				if (flag4)
				{
					MenuScene.m_instance.addGGeneObject(new DetaileTest3(machineParameter2, DetaileObject3.START.SLIDE_RIGHT, DetaileObject3.DATATYPE.MASHINE_CHARA, DetaileObject3.UP_BUTTON.END, DetaileObject3.CENTER_BUTTON.END, null, null, null));
					IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(1), 0);
				}
			}
		}
		for (int l = 0; l < this.list_num; l++)
		{
			bool flag5 = this.ship_sub1_texture_touch[l].isTouchUp(input);
			if (flag5)
			{
				MachineParameter machineParameter3 = null;
				machineParameter3 = MachineParameter.createObject2(6, l);
				bool flag6 = machineParameter3.m_chara_sub1.getID() != 0L;
				if (flag6)
				{
					// For sub pilots the check uses the ship row (index 6), but the detail view is
					// built from indexes 13, 14 and 15 respectively.
					MenuScene.m_instance.addGGeneObject(new DetaileTest3(MachineParameter.createObject2(13, l), DetaileObject3.START.SLIDE_RIGHT, DetaileObject3.DATATYPE.MASHINE_CHARA, DetaileObject3.UP_BUTTON.END, DetaileObject3.CENTER_BUTTON.END, null, null, null));
					IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(1), 0);
				}
			}
		}
		for (int m = 0; m < this.list_num; m++)
		{
			bool flag7 = this.ship_sub2_texture_touch[m].isTouchUp(input);
			if (flag7)
			{
				MachineParameter machineParameter4 = null;
				machineParameter4 = MachineParameter.createObject2(6, m);
				bool flag8 = machineParameter4.m_chara_sub2.getID() != 0L;
				if (flag8)
				{
					MenuScene.m_instance.addGGeneObject(new DetaileTest3(MachineParameter.createObject2(14, m), DetaileObject3.START.SLIDE_RIGHT, DetaileObject3.DATATYPE.MASHINE_CHARA, DetaileObject3.UP_BUTTON.END, DetaileObject3.CENTER_BUTTON.END, null, null, null));
					IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(1), 0);
				}
			}
		}
		for (int n = 0; n < this.list_num; n++)
		{
			bool flag9 = this.ship_sub3_texture_touch[n].isTouchUp(input);
			if (flag9)
			{
				MachineParameter machineParameter5 = null;
				machineParameter5 = MachineParameter.createObject2(6, n);
				bool flag10 = machineParameter5.m_chara_sub3.getID() != 0L;
				if (flag10)
				{
					MenuScene.m_instance.addGGeneObject(new DetaileTest3(MachineParameter.createObject2(15, n), DetaileObject3.START.SLIDE_RIGHT, DetaileObject3.DATATYPE.MASHINE_CHARA, DetaileObject3.UP_BUTTON.END, DetaileObject3.CENTER_BUTTON.END, null, null, null));
					IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(1), 0);
				}
			}
		}
		// Unit thumbnails open a unit detail view only for a non-zero unit id at that slot and
		// position.
		for (int unitSlot = 0; unitSlot < this.list_num; unitSlot++)
		{
			for (int unitPos = 0; unitPos < this.list_num; unitPos++)
			{
				bool flag11 = this.unit_texture_touch[unitSlot][unitPos].isTouchUp(input);
				if (flag11)
				{
					MachineParameter machineParameter6 = null;
					machineParameter6 = MachineParameter.createObject2(unitPos, unitSlot);
					bool flag12 = machineParameter6.m_unit.getID() != 0L;
					if (flag12)
					{
						MenuScene.m_instance.addGGeneObject(new DetaileTest3(machineParameter6, DetaileObject3.START.SLIDE_RIGHT, DetaileObject3.DATATYPE.MASHINE_UNIT, DetaileObject3.UP_BUTTON.END, DetaileObject3.CENTER_BUTTON.END, null, null, null));
						IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(1), 0);
					}
				}
			}
		}
		for (int charSlot = 0; charSlot < this.list_num; charSlot++)
		{
			for (int charPos = 0; charPos < this.list_num; charPos++)
			{
				bool flag13 = this.char_texture_touch[charSlot][charPos].isTouchUp(input);
				if (flag13)
				{
					MachineParameter machineParameter7 = null;
					machineParameter7 = MachineParameter.createObject2(charPos, charSlot);
					bool flag14 = machineParameter7.isChara();
					if (flag14)
					{
						MenuScene.m_instance.addGGeneObject(new DetaileTest3(machineParameter7, DetaileObject3.START.SLIDE_RIGHT, DetaileObject3.DATATYPE.MASHINE_CHARA, DetaileObject3.UP_BUTTON.END, DetaileObject3.CENTER_BUTTON.END, null, null, null));
						IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(1), 0);
						// After a pilot tap opens a view, input is replaced with a blank one.
						// Later pilot cells and the slot-button checks below then see no touch in
						// this pass.
						input = new IResInput();
					}
				}
			}
		}
		// A tap selects a slot only if forceCheck finds an owned ship. The && short-circuit means
		// forceCheck runs only on a tap. The flag starts the button effect, which
		// _updateNomralAnime finishes.
		bool flag15 = this.lc_button_touch[0].isTouchUp(input) && this.forceCheck(0);
		if (flag15)
		{
			this.lc_button_flg[0] = true;
			IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
		}
		bool flag16 = this.lc_button_touch[1].isTouchUp(input) && this.forceCheck(1);
		if (flag16)
		{
			this.lc_button_flg[1] = true;
			IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
		}
		bool flag17 = this.lc_button_touch[2].isTouchUp(input) && this.forceCheck(2);
		if (flag17)
		{
			this.lc_button_flg[2] = true;
			IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
		}
		bool flag18 = this.lc_button_touch[3].isTouchUp(input) && this.forceCheck(3);
		if (flag18)
		{
			this.lc_button_flg[3] = true;
			IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
		}
		bool flag19 = this.lc_button_touch[4].isTouchUp(input) && this.forceCheck(4);
		if (flag19)
		{
			this.lc_button_flg[4] = true;
			IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
		}
		bool flag20 = this.lc_button_touch[5].isTouchUp(input) && this.forceCheck(5);
		if (flag20)
		{
			this.lc_button_flg[5] = true;
			IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
		}
		// A long press over the 30f threshold on a slot with a ship opens a yes/no prompt naming
		// the slot. deleteFlg keeps repeated long-touch reports from stacking dialogs.
		bool flag21 = this.lc_button_touch[0].isLongTouch(input, 30f) && this.forceCheck(0) && !this.deleteFlg;
		if (flag21)
		{
			this.deleteFlg = true;
			CautionObjectYesNo.createAddObject(delegate
			{
				this.deleteFlg = false;
				// On yes, the slot is zeroed in memory and list_save_file is then called.
				this.ForceListClear(0);
				LocalSaveData.list_save_file();
			}, delegate
			{
				this.deleteFlg = false;
			}, new IResFontSystem.IResStringData[]
			{
				IResFontSystem.IResStringData.createObject("スロットAを削除します。\nよろしいですか？", 1f, Color.white)
			});
		}
		bool flag22 = this.lc_button_touch[1].isLongTouch(input, 30f) && this.forceCheck(1) && !this.deleteFlg;
		if (flag22)
		{
			this.deleteFlg = true;
			CautionObjectYesNo.createAddObject(delegate
			{
				this.deleteFlg = false;
				this.ForceListClear(1);
				LocalSaveData.list_save_file();
			}, delegate
			{
				this.deleteFlg = false;
			}, new IResFontSystem.IResStringData[]
			{
				IResFontSystem.IResStringData.createObject("スロットBを削除します。\nよろしいですか？", 1f, Color.white)
			});
		}
		bool flag23 = this.lc_button_touch[2].isLongTouch(input, 30f) && this.forceCheck(2) && !this.deleteFlg;
		if (flag23)
		{
			this.deleteFlg = true;
			CautionObjectYesNo.createAddObject(delegate
			{
				this.deleteFlg = false;
				this.ForceListClear(2);
				LocalSaveData.list_save_file();
			}, delegate
			{
				this.deleteFlg = false;
			}, new IResFontSystem.IResStringData[]
			{
				IResFontSystem.IResStringData.createObject("スロットCを削除します。\nよろしいですか？", 1f, Color.white)
			});
		}
		bool flag24 = this.lc_button_touch[3].isLongTouch(input, 30f) && this.forceCheck(3) && !this.deleteFlg;
		if (flag24)
		{
			this.deleteFlg = true;
			CautionObjectYesNo.createAddObject(delegate
			{
				this.deleteFlg = false;
				this.ForceListClear(3);
				LocalSaveData.list_save_file();
			}, delegate
			{
				this.deleteFlg = false;
			}, new IResFontSystem.IResStringData[]
			{
				IResFontSystem.IResStringData.createObject("スロットDを削除します。\nよろしいですか？", 1f, Color.white)
			});
		}
		bool flag25 = this.lc_button_touch[4].isLongTouch(input, 30f) && this.forceCheck(4) && !this.deleteFlg;
		if (flag25)
		{
			this.deleteFlg = true;
			CautionObjectYesNo.createAddObject(delegate
			{
				this.deleteFlg = false;
				this.ForceListClear(4);
				LocalSaveData.list_save_file();
			}, delegate
			{
				this.deleteFlg = false;
			}, new IResFontSystem.IResStringData[]
			{
				IResFontSystem.IResStringData.createObject("スロットEを削除します。\nよろしいですか？", 1f, Color.white)
			});
		}
		bool flag26 = this.lc_button_touch[5].isLongTouch(input, 30f) && this.forceCheck(5) && !this.deleteFlg;
		if (flag26)
		{
			this.deleteFlg = true;
			CautionObjectYesNo.createAddObject(delegate
			{
				this.deleteFlg = false;
				this.ForceListClear(5);
				LocalSaveData.list_save_file();
			}, delegate
			{
				this.deleteFlg = false;
			}, new IResFontSystem.IResStringData[]
			{
				IResFontSystem.IResStringData.createObject("スロットFを削除します。\nよろしいですか？", 1f, Color.white)
			});
		}
		return 0;
	}

	private void ForceListClear(int slotNo)
	{
		// Clears the ship entry (index 6) first and resets the ship-row thumbnails to
		// placeholders. The slot's save time is then set to 0 and timeTextCheck refreshes the date
		// texts.
		GlobalDatas.m_listdata.m_force[slotNo][6].UnitNumber = "0";
		GlobalDatas.m_listdata.m_force[slotNo][6].OpNumber = "0";
		this.ship_texture[slotNo].path = GameParameter.createShipThumbnailPath(0L, true);
		this.ship_char_texture[slotNo].path = GameParameter.createCharaThumbnailPath(0L, true, false);
		this.ship_sub1_texture[slotNo].path = GameParameter.createCharaThumbnailPath(4L, true, false);
		this.ship_sub2_texture[slotNo].path = GameParameter.createCharaThumbnailPath(4L, true, false);
		this.ship_sub3_texture[slotNo].path = GameParameter.createCharaThumbnailPath(4L, true, false);
		LocalSaveData.local_save_time[slotNo] = 0L;
		this.timeTextCheck();
		IRes2DManager.drawText("保存日時" + this.text[slotNo], 10f, this.lc_button[slotNo].pos.y, 0f, Color.white, 9f, 9f, 0);
		// Zeroes unit, pilot and op numbers for positions 0–5 and points their thumbnails at id 0.
		for (int i = 0; i < 6; i++)
		{
			GlobalDatas.m_listdata.m_force[slotNo][i].UnitNumber = "0";
			GlobalDatas.m_listdata.m_force[slotNo][i].CharNumber = "0";
			GlobalDatas.m_listdata.m_force[slotNo][i].OpNumber = "0";
			this.unit_texture[slotNo][i].path = GameParameter.createUnitThumbnailPath(0L, true);
			this.char_texture[slotNo][i].path = GameParameter.createCharaThumbnailPath(0L, true, false);
			this.ship_texture[slotNo].draw();
			this.ship_char_texture[slotNo].draw();
			this.ship_sub1_texture[slotNo].draw();
			this.ship_sub2_texture[slotNo].draw();
			this.ship_sub3_texture[slotNo].draw();
			this.unit_texture[slotNo][i].draw();
			this.char_texture[slotNo][i].draw();
		}
		// Runs over the slot's whole length, so CharNumber is also cleared for the ship entry at
		// index 6, which the loop above stops short of.
		for (int j = 0; j < GlobalDatas.m_listdata.m_force[slotNo].Length; j++)
		{
			GlobalDatas.m_listdata.m_force[slotNo][j].CharNumber = "0";
		}
	}

	private bool forceCheck(int slotNo)
	{
		// Returns true only when entry 6's number matches an owned ship. As a side effect it
		// writes "0" back when no ship is found. Because frame_draw calls it for every slot
		// through ButtonColor, a sold ship's slot is reset on the next draw.
		ShipData shipData = GlobalDatas.m_userdata.searchItemIDShipSaveData(GlobalDatas.m_listdata.m_force[slotNo][6].UnitNumber);
		GlobalDatas.m_listdata.m_force[slotNo][6].UnitNumber = ((shipData == null) ? "0" : GlobalDatas.m_listdata.m_force[slotNo][6].UnitNumber);
		return GlobalDatas.m_listdata.m_force[slotNo][6].UnitNumber != "0";
	}

	/// <summary>
	/// Dims the button and label of every slot without a valid ship to the given value, which is
	/// 0.5 in frame_draw. Slots with a ship are left untouched.
	/// </summary>
	private void ButtonColor(float color)
	{
		for (int i = 0; i < this.list_num; i++)
		{
			bool flag = !this.forceCheck(i);
			if (flag)
			{
				this.lc_button[i].setColor(color, color, color, color);
				this.lc_button_text[i].setColor(color, color, color, color);
			}
		}
	}

	private void timeTextCheck()
	{
		for (int i = 0; i < this.list_num; i++)
		{
			// Only replaces a slot's text when its time is the epoch; other texts are left as they
			// are. totalDraw calls this before each slot is drawn.
			bool flag = LocalSaveData.GetDateTime(LocalSaveData.local_save_time[i]) == LocalSaveData.UnixEpoch;
			if (flag)
			{
				this.text[i] = "----/--/-- --:--:--";
			}
		}
	}

	public void frame_draw(IRes.Math.Vector3 scroll)
	{
		// Draws every slot and then dims the empty slot buttons.
		this.totalDraw(0, this.list_num);
		this.ButtonColor(0.5f);
	}

	private void totalDraw(int listStart, int listEnd)
	{
		for (int i = listStart; i < listEnd; i++)
		{
			this.timeTextCheck();
			// The save time is drawn 125 below the slot's ship_info, and any deleteText notice 30
			// below it.
			IRes2DManager.drawText("保存日時 " + this.text[i], 10f, this.ship_info[i].pos.y + 125f, 0f, Color.white, 9f, 9f, 0);
			IRes2DManager.drawText(this.deleteText[i], 40f, this.ship_info[i].pos.y + 30f, 0f, Color.white, 9f, 9f, 0);
			this.tile[i].draw();
			this.ship_texture[i].draw();
			this.ship_char_texture[i].draw();
			this.ship_sub1_texture[i].draw();
			this.ship_sub2_texture[i].draw();
			this.ship_sub3_texture[i].draw();
			this.lc_button[i].draw();
			this.lc_button_text[i].draw();
			for (int j = 0; j < this.list_num; j++)
			{
				this.unit_texture[i][j].draw();
				this.char_texture[i][j].draw();
			}
			// The effect and the notice background are drawn after the thumbnails in each slot.
			bool flag = this.lc_button_flg[i];
			if (flag)
			{
				this.lc_button_effect[i].draw();
			}
			bool flag2 = this.deleteText[i] != string.Empty;
			if (flag2)
			{
				this.text_base[i].draw();
			}
		}
	}

	public override void _updateNomralAnime()
	{
		for (int i = 0; i < this.list_num; i++)
		{
			// Advances each running button effect. When one ends, it is reset, its flag is
			// cleared, the slot is stored in index and the return animation starts. If two ended
			// in the same pass, the later slot would win.
			bool flag = this.lc_button_flg[i];
			if (flag)
			{
				this.lc_button_effect[i].main(null);
				bool flag2 = this.lc_button_effect[i].isEnd();
				if (flag2)
				{
					this.lc_button_effect[i].reset();
					this.lc_button_flg[i] = false;
					this.index = i;
					this._returnAnimeStartFunc();
				}
			}
		}
	}

	public override string getGuidanceText()
	{
		return "保存したスロットを呼出します。       ボタン長押しでスロットを削除します。";
	}

	/// <summary>
	/// Maps 0–5 to letters A–F. Any other value gives null.
	/// </summary>
	private string SlotType(int slotType)
	{
		string result = null;
		switch (slotType)
		{
		case 0:
			result = "A";
			break;
		case 1:
			result = "B";
			break;
		case 2:
			result = "C";
			break;
		case 3:
			result = "D";
			break;
		case 4:
			result = "E";
			break;
		case 5:
			result = "F";
			break;
		}
		return result;
	}

	/// <summary>
	/// Validates one slot at construction. If the saved ship number was non-zero but no longer
	/// matches an owned ship, or isItemStatus(2, ...) is true for it, every entry in the slot is
	/// zeroed. Its save time is reset and a notice naming the slot letter is stored. Otherwise the
	/// notice is cleared.
	/// </summary>
	private void strageCheck(int type)
	{
		// Keeps the original number, because the line after next may overwrite it with "0" before
		// the deletion test runs.
		string unitNumber = GlobalDatas.m_listdata.m_force[type][6].UnitNumber;
		ShipData shipData = GlobalDatas.m_userdata.searchItemIDShipSaveData(GlobalDatas.m_listdata.m_force[type][6].UnitNumber);
		GlobalDatas.m_listdata.m_force[type][6].UnitNumber = ((shipData == null) ? "0" : GlobalDatas.m_listdata.m_force[type][6].UnitNumber);
		bool flag = GameParameter.isItemStatus(2, GlobalDatas.m_listdata.m_force[type][6].UnitNumber);
		bool flag2 = shipData == null && unitNumber != "0" || flag;
		if (flag2)
		{
			for (int i = 0; i < GlobalDatas.m_listdata.m_force[type].Length; i++)
			{
				GlobalDatas.m_listdata.m_force[type][i].UnitNumber = "0";
				GlobalDatas.m_listdata.m_force[type][i].OpNumber = "0";
				GlobalDatas.m_listdata.m_force[type][i].CharNumber = "0";
			}
			LocalSaveData.local_save_time[type] = 0L;
			this.deleteText[type] = "強化・売却等により母艦を所有していません。\nスロット" + this.SlotType(type) + " のデータを削除しました。";
		}
		else
		{
			this.deleteTextClear(type);
		}
		this.timeTextCheck();
		// Writes the list data back after every check, including checks that changed nothing.
		LocalSaveData.list_save_file();
	}

	private void deleteTextClear(int type)
	{
		this.deleteText[type] = string.Empty;
	}

	/// <summary>
	/// Receives the chosen slot index, or -1.
	/// </summary>
	public delegate void setup(int id);
}
