/*
 * Shows one selectable quest row in a menu list and handles its selection. It builds a base
 * animation with child sprites for the new and clear badges, up to four digit sprites, an
 * energy-cost label and an optional countdown timer. Each frame it advances them and turns a touch
 * release into a button effect. When the effect ends, a locked quest shows its unlock conditions,
 * while an open quest starts a network sequence whose callbacks set next. The owner then calls
 * nextScene or nextSceneGo to push a details sub-scene. Stage ids whose value divided by 1000 is
 * 99 get raid-boss handling.
 */
using System;
using UnityEngine;
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;
using IRes;
using IRes.Math;
using static Guerrilla;
using Vector2 = UnityEngine.Vector2;

public class QuestOneObject

{

	public bool qo_clear_flag;

	/// <summary>
	/// 0 for not cleared, 3 for cleared and 4 for hard clear, as set in createObject; draw compares
	/// it against difficulty_flag.
	/// </summary>
	public byte qo_free_flag;

	public bool qo_new_flag;

	public bool qo_number2_flag;

	public IRes_TextObject qo_title = new IRes_TextObject(new IRes.Math.Vector3(195f, 34f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "ステージ名", new Color(1f, 1f, 1f, 1f), new Vector2(9f, 9f), TextAnchor.MiddleCenter);

	public IRes_TextObject qo_title_bk;

	/// <summary>
	/// An empty text here is what init reads as the "or" layout, choosing timer offsets and raid
	/// detail mode.
	/// </summary>
	public IRes_TextObject qo_entext = new IRes_TextObject(new IRes.Math.Vector3(245f, 11f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "消費EN", new Color(1f, 1f, 1f, 1f), new Vector2(9f, 9f), TextAnchor.MiddleCenter);

	/// <summary>
	/// Root of nearly every sprite and label; setSellect switches it between sequences 0 to 3, and
	/// raid stages use 76, 81 or 82.
	/// </summary>
	public IRes_AnimeObject qo_base = new IRes_AnimeObject(new IRes.Math.Vector3(0f, 0f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/quest3.bytes", new Color(1f, 1f, 1f, 1f), 0, 1f, true);

	public IRes_AnimeObject qo_base_new = new IRes_AnimeObject(new IRes.Math.Vector3(-60f, 0f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/quest3.bytes", new Color(1f, 1f, 1f, 1f), 6, 1f, true);

	public IRes_AnimeObject qo_base_clear = new IRes_AnimeObject(new IRes.Math.Vector3(-25f, 0f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/quest3.bytes", new Color(1f, 1f, 1f, 1f), 5, 1f, true);

	/// <summary>
	/// All digit sprites start on sequence 44 and show a digit d as sequence 44 + d; numbers 2 to 4
	/// are children of number1, so shifting number1 moves the whole number.
	/// </summary>
	public IRes_AnimeObject qo_base_number1 = new IRes_AnimeObject(new IRes.Math.Vector3(96f, 4f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/quest3.bytes", new Color(1f, 1f, 1f, 1f), 44, 1f, true);

	public IRes_AnimeObject qo_base_number3 = new IRes_AnimeObject(new IRes.Math.Vector3(-26f, 0f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/quest3.bytes", new Color(1f, 1f, 1f, 1f), 44, 1f, true);

	public IRes_AnimeObject qo_base_number2 = new IRes_AnimeObject(new IRes.Math.Vector3(-13f, 0f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/quest3.bytes", new Color(1f, 1f, 1f, 1f), 44, 1f, true);

	public IRes_AnimeObject qo_base_number4 = new IRes_AnimeObject(new IRes.Math.Vector3(-39f, 0f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/quest3.bytes", new Color(1f, 1f, 1f, 1f), 44, 1f, true);

	public IRes_AnimeObject qo_base_effect = new IRes_AnimeObject(new IRes.Math.Vector3(0f, 0f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/quest3.bytes", new Color(1f, 1f, 1f, 1f), 4, GameParameter.button_effect_speed, true);

	/// <summary>
	/// Blocks new touches from the moment a release is accepted until the button effect finishes.
	/// </summary>
	private bool wait;

	private bool open;

	private bool next;

	/// <summary>
	/// While true, main returns at once, so the row neither animates nor takes input; the raid
	/// check callbacks or the auto-sortie short-circuit clear it.
	/// </summary>
	private bool connect;

	private bool first_time_only;

	public bool qo_effect_flag;

	public PrilaLio.GameConnectProt.stage_info_base_param quest;

	private Drawer m_time;

	private RaidBossTimeObject.Drawer m_raidboss_time;

	/// <summary>
	/// Set by init for raid stages without a time drawer in the "or" layout; it hides the digits in
	/// draw and selects base sequence 76 in createObject.
	/// </summary>
	public bool raidoboss_dateil;

	public int guest_id;

	/// <summary>
	/// 1 after nextSceneGo and 2 once nextScene has run in that mode; isGoEnd reports the 2 state.
	/// </summary>
	public byte skip_mode;

	public bool qo_number3_flag;

	public bool qo_number4_flag;

	private IRes_AnimeObject m_spriteCanAutoSortie;

	private string raidboss_id = string.Empty;

	private string openText = string.Empty;

	private static Func<string, System.TimeSpan> eet;

	private bool m_isParticipationCall = true;

	public IRes_Object QuestObject = new IRes_Object(new IRes.Math.Vector3(0f, 0f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f);

	/// <summary>
	/// Hit area is the four-point quadrilateral given in local coordinates, parented to qo_base in
	/// init.
	/// </summary>
	public IRes_UnityTouchState qo_quest_touchState = new IRes_UnityTouchState(new IRes.Math.Vector3(0f, 0f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, new Vector2(200f, 25f), -1, new Vector2[]
	{
		new Vector2(15f, 0f),
		new Vector2(395f, 0f),
		new Vector2(380f, 50f),
		new Vector2(0f, 50f)
	});

	public bool isWait()
	{
		return this.qo_effect_flag;
	}

	/// <summary>
	/// Gives 24 extra units when either time drawer exists and 0 otherwise.
	/// </summary>
	public float getAddOffset()
	{
		if (this.m_time == null && this.m_raidboss_time == null)
		{
			return 0f;
		}
		return 24f;
	}

	/// <summary>
	/// Reads quest and qo_entext.text, so both must be set first, as createObject does; the
	/// parenting makes each child's position relative to its root.
	/// </summary>
	public void init()
	{
		this.qo_title.root = this.qo_base;
		this.qo_base.root = this.QuestObject;
		this.qo_base_new.root = this.qo_base;
		this.qo_base_clear.root = this.qo_base;
		this.qo_base_number1.root = this.qo_base;
		this.qo_base_number3.root = this.qo_base_number1;
		this.qo_base_number2.root = this.qo_base_number1;
		this.qo_base_number4.root = this.qo_base_number1;
		this.qo_base_effect.root = this.qo_base;
		this.qo_quest_touchState.root = this.qo_base;
		this.qo_entext.root = this.qo_base;
		if (this.quest != null)
		{
			if (this.qo_entext.text == string.Empty)
			{
				this.m_time = Connect.getObject(this.quest.id, -50f, 20f);
			}
			else
			{
				this.m_time = Connect.getObject(this.quest.id, -5f, 16f);
			}
			// Integer division picks out raid stages, e.g. "99012" / 1000 = 99; a non-numeric id
			// makes int.Parse throw.
			if (this.m_time == null && int.Parse(this.quest.id) / 1000 == 99)
			{
				if (this.quest.type == 6)
				{
					this.qo_base.anim.ChangeSeq(81);
				}
				else
				{
					this.qo_base.anim.ChangeSeq(82);
				}
				if (this.qo_entext.text == string.Empty)
				{
					this.raidoboss_dateil = true;
				}
				else
				{
					// Parses a six-character "hhmmss" string, e.g. "013005" becomes 1 h 30 min 5
					// s; shorter strings make Substring throw.
					Func<string, System.TimeSpan> func = delegate(string _time)
					{

						int hours = int.Parse(_time.Substring(0, 2));
						int minutes = int.Parse(_time.Substring(2, 2));
						int seconds = int.Parse(_time.Substring(4, 2));
						return new System.TimeSpan(hours, minutes, seconds);
					};
					AutoSortieManager autoSortieManager = AutoSortieManager.GetInstance();
					raid_boss_sortie_data data = autoSortieManager.GetData(this.quest.id);
					// Auto-sortie flag 2 shows a countdown to its end_time; flag 1 adds a badge
					// sprite and falls back to the quest's own end_time countdown if that has more
					// than one character.
					if (data != null && data.flag == 2)
					{
						System.TimeSpan span2 = func(data.end_time);
						this.m_raidboss_time = RaidBossTimeObject.Drawer.CreateAutoSortieObject(span2, -5f, 16f);
					}
					else
					{
						if (data != null && data.flag == 1)
						{
							this.m_spriteCanAutoSortie = new IRes_AnimeObject(298f, 2f, "menu/data/anim/quest3.bytes", 93);
							this.m_spriteCanAutoSortie.root = this.qo_base;
						}
						if (this.quest.end_time != null && this.quest.end_time.Length > 1)
						{
							System.TimeSpan span3 = func(this.quest.end_time);
							this.m_raidboss_time = RaidBossTimeObject.Drawer.createObject(span3, -5f, 16f);
						}
					}
				}
			}
			// Only one drawer is attached to the title, with m_time taking precedence, matching
			// the choice made in draw.
			if (this.m_time != null)
			{
				this.m_time.SetRoot(this.qo_title);
			}
			else if (this.m_raidboss_time != null)
			{
				this.m_raidboss_time.SetRoot(this.qo_title);
			}
		}
	}

	/// <summary>
	/// Input is only read after all animations advance, and nothing runs while connect is set.
	/// </summary>
	public void main(IResInput input)
	{
		if (this.connect)
		{
			return;
		}
		this.qo_base.main(null);
		if (this.qo_new_flag)
		{
			this.qo_base_new.main(null);
		}
		if (this.qo_clear_flag)
		{
			this.qo_base_clear.main(null);
		}
		this.qo_base_number1.main(null);
		if (this.m_time != null)
		{
			this.m_time.main();
		}
		if (this.m_raidboss_time != null)
		{
			this.m_raidboss_time.main();
		}
		if (this.qo_number4_flag)
		{
			this.qo_base_number4.main(null);
		}
		if (this.qo_number3_flag)
		{
			this.qo_base_number3.main(null);
		}
		if (this.qo_number2_flag)
		{
			this.qo_base_number2.main(null);
		}
		if (this.qo_effect_flag)
		{
			this.qo_base_effect.main(null);
			// The effect's end is the action point; reset lets it replay on the next touch.
			if (this.qo_base_effect.isEnd())
			{
				this.qo_effect_flag = false;
				this.wait = false;
				this.qo_base_effect.reset();
				if (!this.open)
				{
					// A locked quest only lists its unlock condition, with openText in yellow.
					CautionObject2Quest.createAddObject(null, new IResFontSystem.IResStringData[]
					{
						IResFontSystem.IResStringData.createObject("以下の条件を満たすと、クエストが解放されます。\n\n", 1f, Color.white),
						IResFontSystem.IResStringData.createObject(this.openText, 1f, Color.yellow)
					});
				}
				else
				{
					// Builds ticket, time and raid check threads; the raid check may come back
					// null after setting next directly when auto-sortie is active.
					this.connect = true;
					MenuScene.m_instance.connectStart(new NetworkThreadObject[]
					{
						LocalSaveData.createGetTicketThread(MenuScene.m_instance, NetworkSetting.IS_DUMMY_CONNECT_QUEST, null, false, string.Empty),
						NetworkThread.createTimeThread(MenuScene.m_instance, NetworkSetting.IS_DUMMY_CONNECT_TITLE, null),
						this.createRaidBossCheckThread(false)
					});
				}
			}
		}
		// A release is accepted only when no effect is pending; it starts the effect and plays
		// sound effect 4.
		if (!this.wait && this.qo_quest_touchState.isTouchUp(input))
		{
			this.qo_effect_flag = true;
			this.wait = true;
			IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
		}
	}

	/// <summary>
	/// The title shadow is drawn before the title so it sits behind it; only one time drawer is
	/// drawn.
	/// </summary>
	public void draw(int difficulty_flag = 0)
	{
		if (this.qo_title_bk != null)
		{
			this.qo_title_bk.draw();
		}
		this.qo_title.draw();
		this.qo_entext.draw();
		this.qo_base.draw();
		if (this.qo_new_flag)
		{
			this.qo_base_new.draw();
		}
		if (this.qo_clear_flag)
		{
			// Difficulty 1 shows the clear badge only for a hard clear (4), while difficulty 0
			// shows it for 3 or 4.
			if (difficulty_flag == 1 && this.qo_free_flag == 4)
			{
				this.qo_base_clear.draw();
			}
			else if (difficulty_flag == 0 && this.qo_free_flag >= 3)
			{
				this.qo_base_clear.draw();
			}
		}
		if (!this.raidoboss_dateil)
		{
			this.qo_base_number1.draw();
			if (this.qo_number4_flag)
			{
				this.qo_base_number4.draw();
			}
			if (this.qo_number3_flag)
			{
				this.qo_base_number3.draw();
			}
			if (this.qo_number2_flag)
			{
				this.qo_base_number2.draw();
			}
		}
		if (this.m_spriteCanAutoSortie != null)
		{
			this.m_spriteCanAutoSortie.draw();
		}
		if (this.qo_effect_flag)
		{
			this.qo_base_effect.draw();
		}
		if (this.m_time != null)
		{
			this.m_time.draw();
		}
		else if (this.m_raidboss_time != null)
		{
			this.m_raidboss_time.draw();
		}
	}

	public bool isNextScene()
	{
		return this.next;
	}

	public bool isGoEnd()
	{
		return this.skip_mode == 2;
	}

	/// <summary>
	/// Skips the touch and effect and starts the same connect sequence. Because the raid check
	/// thread is created while the array is built, an active auto-sortie can already have set next,
	/// and then nextScene proceeds at once. Otherwise it returns false and skip_mode stays 1 until
	/// a later nextScene call.
	/// </summary>
	public bool nextSceneGo(get_quest_player_num_R p)
	{
		this.skip_mode = 1;
		this.connect = true;
		MenuScene.m_instance.connectStart(new NetworkThreadObject[]
		{
			LocalSaveData.createGetTicketThread(MenuScene.m_instance, NetworkSetting.IS_DUMMY_CONNECT_QUEST, null, false, string.Empty),
			NetworkThread.createTimeThread(MenuScene.m_instance, NetworkSetting.IS_DUMMY_CONNECT_TITLE, null),
			this.createRaidBossCheckThread(false)
		});
		return this.nextScene(p);
	}

	/// <summary>
	/// Consumes next once, so repeated calls push only one sub-scene; it returns true only in that
	/// case.
	/// </summary>
	public bool nextScene(get_quest_player_num_R p)
	{
		if (this.next)
		{
			this.next = false;
			stage_save_data stageindex = new stage_save_data
			{
				stage_id = this.quest.id,
				stage_free_flag = (byte)((!this.qo_clear_flag) ? 2 : 3)
			};
			this.guest_id = 0;
			// p.quest and p.player_num are parallel arrays; guest_id stays 0 when the stage is not
			// listed.
			for (int i = 0; i < p.quest.Length; i++)
			{
				if (p.quest[i] == this.quest.id)
				{
					this.guest_id = p.player_num[i];
					break;
				}
			}
			if (this.skip_mode == 1)
			{
				this.skip_mode = 2;
			}
			StageSaveDataManager.createInstance();
			StageSaveDataManager.m_instance.serNumber(this.quest.id, this.quest.id);
			StageSaveDataManager.m_instance.save();
			// Raid stages go to the raid details scene only when a raid boss id was resolved,
			// otherwise to the normal quest details with the hard-clear state.
			if (int.Parse(this.quest.id) / 1000 == 99 && this.raidboss_id != string.Empty)
			{
				MenuScene.m_instance.addSubScene(new MenuScene.MenuSubScene[]
				{
					new RaidBossDetailsScene(MenuScene.m_instance, this.quest.id, this.raidboss_id, this.first_time_only, this.m_isParticipationCall)
				});
			}
			else
			{
				MenuScene.m_instance.addSubScene(new MenuScene.MenuSubScene[]
				{
					new QuestDetailsScene(MenuScene.m_instance, this.quest, this.qo_clear_flag, this.guest_id, this.qo_new_flag, this.qo_free_flag == 4, 0, 0, null)
				});
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// An open quest uses sequences 1 and 0 for selected and unselected, and a locked one uses 3
	/// and 2.
	/// </summary>
	public void setSellect(bool f)
	{
		if (f)
		{
			this.qo_base.anim.ChangeSeq((short)((!this.open) ? 3 : 1));
		}
		else
		{
			this.qo_base.anim.ChangeSeq((short)((!this.open) ? 2 : 0));
		}
	}

	/// <summary>
	/// Sets the flags, quest and label before calling init, which depends on them, and then lays
	/// out the digits and title.
	/// </summary>
	public static QuestOneObject createObject(string name, int id, bool clear, bool f, bool open, string openquest, int en, stage_info_base_param p, bool hard_clear, bool or = false)
	{
		QuestOneObject questOneObject = new QuestOneObject();
		questOneObject.qo_new_flag = f;
		questOneObject.qo_clear_flag = clear;
		questOneObject.qo_free_flag = ((!hard_clear) ? ((!clear) ? (byte)0 : (byte)3) : (byte)4);
		questOneObject.open = open;
		questOneObject.openText = openquest;
		questOneObject.quest = p;
		questOneObject.qo_entext.text = ((!or) ? ("消費EN" + en) : string.Empty);
		questOneObject.init();
		if (!open)
		{
			questOneObject.qo_base.anim.ChangeSeq(2);
		}
		if (int.Parse(questOneObject.quest.id) / 1000 == 99)
		{
			// A raid with no end time or a boss level of "-1" shows sequence 78 in place of the
			// digits.
			if (questOneObject.quest.end_time == null || questOneObject.quest.end_time.Length == 0 || questOneObject.quest.boss_level == "-1")
			{
				questOneObject.qo_base_number1.pos.x -= 20f;
				questOneObject.qo_base_number1.anim.ChangeSeq(78);
			}
			else
			{
				// Example boss level 1234: number1 ends at x 96 - 20 + 13 = 89 showing 48, number2
				// shows 47, number3 shows 46 and number4 shows 45, placed 13, 26 and 39 units left
				// of number1.
				int num = int.Parse(questOneObject.quest.boss_level);
				questOneObject.qo_base_number1.pos.x -= 20f;
				if (num > 999)
				{
					questOneObject.qo_base_number1.pos.x += 13f;
					questOneObject.qo_number4_flag = true;
					questOneObject.qo_base_number4.anim.ChangeSeq((short)(44 + num / 1000));
				}
				if (num > 99)
				{
					questOneObject.qo_number3_flag = true;
					questOneObject.qo_base_number3.anim.ChangeSeq((short)(44 + num / 100 % 10));
				}
				if (num > 9)
				{
					questOneObject.qo_number2_flag = true;
					questOneObject.qo_base_number2.anim.ChangeSeq((short)(44 + num / 10 % 10));
				}
				questOneObject.qo_base_number1.anim.ChangeSeq((short)(44 + num % 10));
			}
		}
		else
		{
			// Example id 123: number1 shows 47, number2 shows 46 and number3 shows 45.
			questOneObject.qo_base_number1.anim.ChangeSeq((short)(44 + id % 10));
			if (id > 9)
			{
				questOneObject.qo_number2_flag = true;
				questOneObject.qo_base_number2.anim.ChangeSeq((short)(44 + id % 100 / 10));
			}
			if (id > 99)
			{
				questOneObject.qo_number3_flag = true;
				questOneObject.qo_base_number3.anim.ChangeSeq((short)(44 + id / 100));
			}
		}
		questOneObject.qo_title.text = name;
		// The same fitted size is used for both font axes so the name keeps its proportions.
		float stringSafeSize_Width = IRes2DManager.getStringSafeSize_Width(name, 10f, 260f);
		questOneObject.qo_title.font.x = stringSafeSize_Width;
		questOneObject.qo_title.font.y = stringSafeSize_Width;
		// The "or" layout adds a black copy of the name offset by one unit as a shadow and clears
		// the energy label.
		if (or)
		{
			if (questOneObject.raidoboss_dateil)
			{
				questOneObject.qo_base.anim.ChangeSeq(76);
				questOneObject.qo_title_bk = new IRes_TextObject(new IRes.Math.Vector3(196f, 15f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, name, new Color(0f, 0f, 0f, 1f), new Vector2(stringSafeSize_Width, stringSafeSize_Width), TextAnchor.MiddleCenter);
				questOneObject.qo_title_bk.root = questOneObject.qo_title.root;
				questOneObject.qo_title.pos.set(195f, 14f, 0f);
				questOneObject.qo_entext.text = string.Empty;
			}
			else
			{
				questOneObject.qo_base.anim.ChangeSeq(1);
				questOneObject.qo_title_bk = new IRes_TextObject(new IRes.Math.Vector3(246f, 15f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, name, new Color(0f, 0f, 0f, 1f), new Vector2(stringSafeSize_Width, stringSafeSize_Width), TextAnchor.MiddleCenter);
				questOneObject.qo_title_bk.root = questOneObject.qo_title.root;
				questOneObject.qo_title.pos.set(245f, 14f, 0f);
				questOneObject.qo_entext.text = string.Empty;
			}
		}
		// An open, non-"or", hard-cleared quest switches its clear badge to sequence 73.
		if (open && !or && questOneObject.qo_clear_flag && questOneObject.qo_free_flag == 4)
		{
			questOneObject.qo_base_clear.anim.ChangeSeq(73);
		}
		return questOneObject;
	}

	/// <summary>
	/// Removes ':', '-' and spaces, then reads year, month, day, hour, minute and second at fixed
	/// positions, e.g. "YYYY-MM-DD hh:mm:ss". It returns default(DateTime) for null, empty or "0",
	/// and fewer than 14 remaining characters make it throw.
	/// </summary>
	public System.DateTime changeTimeStyle(string org)
	{
		System.DateTime result = default(System.DateTime);
		if (org == null || org == string.Empty || org == "0")
		{
			return result;
		}
		org = org.Replace(":", string.Empty);
		org = org.Replace("-", string.Empty);
		char[] split = org.Replace(" ", string.Empty).ToCharArray();
		string yearStr = new string(split, 0, 4);
		string monthStr = new string(split, 4, 2);
		string dayStr = new string(split, 6, 2);
		string hourStr = new string(split, 8, 2);
		string minuteStr = new string(split, 10, 2);
		string secondStr = new string(split, 12, 2);
		result = new System.DateTime(int.Parse(yearStr), int.Parse(monthStr), int.Parse(dayStr), int.Parse(hourStr), int.Parse(minuteStr), int.Parse(secondStr));
		return result;
	}

	/// <summary>
	/// With auto-sortie flag 2 there is nothing to check: it takes the target boss id, sets next,
	/// clears connect and returns null. Otherwise the request's result_flag is 1 for quest type 2
	/// and 0 for other types.
	/// </summary>
	private NetworkThreadObject createRaidBossCheckThread(bool dummy = true)
	{
		AutoSortieManager autoSortieManager = AutoSortieManager.GetInstance();
		raid_boss_sortie_data data = autoSortieManager.GetData(this.quest.id);
		if (data != null && data.flag == 2)
		{
			this.raidboss_id = data.target_raid_boss_id;
			this.next = true;
			this.connect = false;
			this.m_isParticipationCall = false;
			return null;
		}
		byte type = 0;
		if (this.quest.type == 2)
		{
			type = 1;
		}
		else
		{
			type = 0;
		}
		return new NetworkThreadObject(delegate
		{
			return new raid_boss_check_Q
			{
				user_id = LocalSaveData.getUserID(),
				ticket_id = LocalSaveData.getTicketID(),
				stage_id = this.quest.id,
				result_flag = type
			};
		}, MenuScene.m_instance.createSuccessCall(delegate(GssProtocolBase r)
		{
			// A null response is treated as an empty raid_boss_check_R, so flag and id take that
			// type's defaults.
			if (r == null)
			{
				r = new raid_boss_check_R();
			}
			raid_boss_check_R raid_boss_check_R = (raid_boss_check_R)r;
			LocalSaveData.deleteTicketID();
			// Flag 1 records the stage and raid boss locally, marks first_time_only and replaces
			// quest with the first returned info entry.
			if (raid_boss_check_R.flag == 1)
			{
				try
				{
					StageSaveDataManager.createInstance();
					StageSaveDataManager.m_instance.serNumber(this.quest.id, this.quest.id);
					StageSaveDataManager.m_instance.save();
					LocalSaveData.sortRaidbossStage_ver2();
					LocalSaveData.setRaidbossStage_ver2(raid_boss_check_R.id, (int.Parse(this.quest.id) / 1000).ToString(), this.quest.id);
					try
					{
						// A failure to write the save file is ignored, so the in-memory update and
						// the transition still go ahead.
						LocalSaveData.save_file();
					}
					catch (Exception)
					{
					}
				}
				catch (Exception ex)
				{
					ZenleVo.PsUtility.PrintStackTrace(ex);
				}
				this.first_time_only = true;
				this.quest = raid_boss_check_R.info[0];
			}
			// Falls back to the quest's own raid boss id when the response has none.
			if (raid_boss_check_R.id == null || raid_boss_check_R.id == string.Empty || raid_boss_check_R.id.Length == 0)
			{
				this.raidboss_id = this.quest.raid_boss_id;
			}
			else
			{
				this.raidboss_id = raid_boss_check_R.id;
			}
			this.next = true;
			this.connect = false;
		}), MenuScene.m_instance.createErrorCall(delegate
		{
			// On error only connect is cleared, so next stays false and the row accepts touches
			// again.
			this.connect = false;
		}), dummy, 200, 0, true, string.Empty);
	}

	public delegate void CallBack();
}
