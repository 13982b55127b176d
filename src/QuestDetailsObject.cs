/*
 * Shows one quest before sortie and sends the player into its battle. A factory fills the stage,
 * the force status and, for raid bosses, the static slayer lists and info tabs. _init then hangs
 * every part under QuestDetails and builds the slide animations. Each frame _main first runs any
 * scene change queued by a network reply and stops while a request is out; otherwise it routes
 * touches to the info tabs, return, item slots, force edit and start. Start leads through
 * startQuest, the helper select and sendStart, whose success reply builds BattleScene.NextParam
 * and queues the battle through m_call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;
using ALVEDEX.Scene.Common.Quest;
using ALVEDEX.Scene.Common.Timer;

/// <summary>
/// Quest details window: the stage (name, EN, level, terrain, rewards, clear record), the leader
/// of the force that will sortie, up to four items, and the start button. Start checks EN, lets
/// the player pick a helper in QuestFriendSelect, sends quest_start (raid_boss_start for a raid
/// boss) and opens the battle. Raid boss details add the boss info tabs and the auto sortie.
/// </summary>
public class QuestDetailsObject : GGeneObjectInterface
{
	/// <summary>
	/// Sequences of quest3.bytes used by the window and the quest logos.
	/// </summary>
	public enum ANIME_KEY
	{
		UPPER = 0,
		LOWER = 1,
		STATUS = 2,
		ITEM = 3,
		START = 4,
		START_EFFECT = 5,
		INFO = 6,
		LEADER = 7,
		LOGO = 8,
		LOGO_SELECT = 9,
		LOGO2 = 10,
		GROUP = 11,
		RECORD = 12,
		EFFECT_LEFT = 13,
		EFFECT_RIGHT = 14,
		EN_GP = 15,
		/// <summary>
		/// Digits follow NUM0 in order: setupQuest shows digit d with sequence NUM0 + d, so a 7
		/// uses sequence 67.
		/// </summary>
		NUM0 = 60,
	}

	/// <summary>
	/// Sizes m_item_id, the copy to and from LocalSaveData.m_quest_useItemId, and the draw loop;
	/// _init gives m_itemManager exactly four positions, so that array must change along with this
	/// value.
	/// </summary>
	private const int ITEM_NUM = 4;

	//==========================================================
	// 共有データ
	//==========================================================
	/// <summary>
	/// Helpers (friends, then guests) for the friend select. Kept between visits while
	/// m_friend_list_up_date is set; a friend change or a battle clears it.
	/// </summary>
	public static List<FriendData_Quest> m_friendList = null;
	/// <summary>
	/// When true and m_friendList is not null, both leader thread factories return null and no
	/// request is made; only createFriendLeaderThread sets it.
	/// </summary>
	public static bool m_friend_list_up_date = false;
	/// <summary>
	/// Units, pilots and ships that have an extra attack (boss slayers) or bring points (point
	/// slayers) in the quest being shown. Empty for a normal quest.
	/// </summary>
	public static List<QuestSuicideAttack> m_suicide_attack = new List<QuestSuicideAttack>();
	public static List<QuestSuicidePoint> m_suicide_point = new List<QuestSuicidePoint>();
	/// <summary>
	/// Linear search over the static list by id; when nothing matches, List.Find returns the
	/// default value of the element type.
	/// </summary>
	public static QuestSuicideAttack searchSuicideAttack(long id)
	{
		return m_suicide_attack.Find((v) => { return v.id == id; });
	}

	public static QuestSuicidePoint searchSuicidePoint(long id)
	{
		return m_suicide_point.Find((v) => { return v.id == id; });
	}

	//==========================================================
	// 表示
	//==========================================================
	public IRes_Object QuestDetails = new IRes_Object(0f, 0f);
	public IRes_Object bg_alpha = new IRes_Object(0f, 0f);

	/// <summary>
	/// Each block starts at the same point its createTrans call in _init uses as "from", so nothing
	/// jumps when the slide animation begins.
	/// </summary>
	public IRes_AnimeObject qd_questdata = new IRes_AnimeObject(0f, -150f, "menu/data/anim/quest3.bytes", (short)ANIME_KEY.UPPER);
	public IRes_AnimeObject qd_infomation = new IRes_AnimeObject(720f, 100f, "menu/data/anim/quest3.bytes", (short)ANIME_KEY.INFO);
	public IRes_AnimeObject qd_status = new IRes_AnimeObject(-720f, 250f, "menu/data/anim/quest3.bytes", (short)ANIME_KEY.STATUS);
	public IRes_AnimeObject qd_item = new IRes_AnimeObject(720f, 390f, "menu/data/anim/quest3.bytes", (short)ANIME_KEY.ITEM);
	public IRes_AnimeObject qd_lower = new IRes_AnimeObject(0f, 560f, "menu/data/anim/quest3.bytes", (short)ANIME_KEY.LOWER);
	public IRes_AnimeObject qd_start = new IRes_AnimeObject(900f, 175f, "menu/data/anim/quest3.bytes", (short)ANIME_KEY.START);
	/// <summary>
	/// Played only while qd_start_effect_flag is set; when it ends, _main resets it and calls
	/// startQuest once.
	/// </summary>
	public IRes_AnimeObject qd_start_effect = new IRes_AnimeObject(0f, 0f, 0f, 1f, 1f, 1f, 0f, "menu/data/anim/quest3.bytes", (short)ANIME_KEY.START_EFFECT, GameParameter.button_effect_speed, true);
	/// <summary>
	/// The four corners span a 160 by 60 quad.
	/// </summary>
	public IRes_UnityTouchState qd_start_touch = new IRes_UnityTouchState(0f, 0f, 80f, 30f, new Vector2(0f, 0f), new Vector2(160f, 0f), new Vector2(160f, 60f), new Vector2(0f, 60f));
	public IRes_AnimeObject qd_logo = new IRes_AnimeObject(-300f, 20f, "menu/data/anim/quest3.bytes", (short)ANIME_KEY.LOGO);
	public IRes_Sprite qd_logo_image = new IRes_Sprite(48f, 28f, "tex/logo/logo_01.png", 216f, 96f);
	public IRes_AnimeObject qd_left_effect = new IRes_AnimeObject(0f, 0f, "menu/data/anim/quest3.bytes", (short)ANIME_KEY.EFFECT_LEFT);
	public IRes_AnimeObject qd_right_effect = new IRes_AnimeObject(0f, 0f, "menu/data/anim/quest3.bytes", (short)ANIME_KEY.EFFECT_RIGHT);
	public IRes_AnimeObject qd_record = new IRes_AnimeObject(560f, 10f, "menu/data/anim/quest3.bytes", (short)ANIME_KEY.RECORD);
	/// <summary>
	/// Set to false in _init when the stage is neither cleared nor new; the record is then neither
	/// updated nor drawn.
	/// </summary>
	public bool qd_record_flag = true;
	public IRes_AnimeObject qd_group = new IRes_AnimeObject(280f, 80f, "menu/data/anim/quest3.bytes", (short)ANIME_KEY.GROUP);
	public IRes_UnityTouchState qd_group_touch = new IRes_UnityTouchState(0f, 0f, 70f, 25f, new Vector2(0f, 0f), new Vector2(140f, 0f), new Vector2(140f, 50f), new Vector2(0f, 50f));
	public IRes_AnimeObject qd_leader = new IRes_AnimeObject(20f, 10f, "menu/data/anim/quest3.bytes", (short)ANIME_KEY.LEADER);
	public IRes_AnimeObject qd_UnitInfo = new IRes_AnimeObject(120f, 10f, "menu/data/anim/hensei2.bytes", 0);
	public IRes_AnimeObject qd_UnitOp = new IRes_AnimeObject(122f, -19f, "menu/data/anim/hensei2.bytes", 6);
	public IRes_AnimeObject qd_UnitLeader = new IRes_AnimeObject(70f, -17f, "menu/data/anim/hensei2.bytes", 4);
	public IRes_Sprite qd_unit_texture = new IRes_Sprite(0f, 0f, "tex/tip/unit/mst_0.png", 60f, 60f);
	public IRes_Sprite qd_chara_texture = new IRes_Sprite(60f, 0f, "tex/tip/chara/ct_0.png", 60f, 60f);
	public IRes_Sprite qd_raidboss_gound = new IRes_Sprite(0f, 0f, "tex/bg/bg_raidboss.png", 720f, 480f);

	/// <summary>
	/// Three EN digits 12 apart; the flags hide leading zeros, and setupQuest sets them.
	/// </summary>
	public IRes_AnimeObject qd_en_100 = new IRes_AnimeObject(250f, 40f, "menu/data/anim/quest3.bytes", (short)ANIME_KEY.NUM0);
	public IRes_AnimeObject qd_en_010 = new IRes_AnimeObject(262f, 40f, "menu/data/anim/quest3.bytes", (short)ANIME_KEY.NUM0);
	public IRes_AnimeObject qd_en_001 = new IRes_AnimeObject(274f, 40f, "menu/data/anim/quest3.bytes", (short)ANIME_KEY.NUM0);
	public bool qd_en_100_flag;
	public bool qd_en_010_flag;
	public bool qd_en_001_flag;
	/// <summary>
	/// Two level digits; only the left one can be hidden.
	/// </summary>
	public IRes_AnimeObject qd_level_left = new IRes_AnimeObject(380f, 40f, "menu/data/anim/quest3.bytes", (short)ANIME_KEY.NUM0);
	public IRes_AnimeObject qd_level_right = new IRes_AnimeObject(392f, 40f, "menu/data/anim/quest3.bytes", (short)ANIME_KEY.NUM0);
	public bool qd_level_left_flag;
	public bool qd_level_right_flag;
	public bool qd_start_effect_flag;

	/// <summary>
	/// Keeps this default path unless setupQuest sees a location from 1 to 3.
	/// </summary>
	public IRes_Sprite m_field = new IRes_Sprite(470f, 10f, "tex/quest/terrain2_01.png", 100f, 30f);
	public IRes_TextObject qd_name = new IRes_TextObject(20f, 12f, string.Empty, Color.white, 12f, 12f, TextAnchor.UpperLeft);
	public IRes_TextObject qd_player_num = new IRes_TextObject(600f, 50f, string.Empty, Color.white, 10f, 10f, TextAnchor.UpperRight);
	public IRes_TextObject qd_power = new IRes_TextObject(200f, 20f, string.Empty, Color.white, 10f, 10f, TextAnchor.UpperLeft);
	public IRes_TextObject qd_time = new IRes_TextObject(600f, 70f, string.Empty, Color.white, 10f, 10f, TextAnchor.UpperRight);

	/// <summary>
	/// Reward list of the stage.
	/// </summary>
	public IResWindowFrame stage = new IResWindowFrame();
	public EN_GP_Drawer m_enDrawer = new EN_GP_Drawer();
	public IResTouchButton m_return = new IResTouchButton();

	public IRes_TransAnimeObject qd_upperAnime;
	public IRes_TransAnimeObject qd_infoAnime;
	public IRes_TransAnimeObject qd_leftAnime;
	public IRes_TransAnimeObject qd_rightAnime;
	public IRes_TransAnimeObject qd_lowerAnime;
	public IRes_TransAnimeObject qd_startAnime;
	public IRes_TransAnimeObject qd_logoAnime;
	/// <summary>
	/// Fades the background glow in and out (bg_alpha.pos.x from 0 to 1), back and forth.
	/// </summary>
	public IRes_TransAnimeObject bg_Anime;

	//==========================================================
	// クエスト情報
	//==========================================================
	protected stage_info_base_param m_param;
	/// <summary>
	/// A negative value, such as the -1 used for raid bosses, leaves the player count text empty.
	/// </summary>
	protected bool m_clear;
	protected int m_play;
	protected bool m_newf;
	protected bool m_hard_clear;
	/// <summary>
	/// Both values are sent in quest_start and copied into NextParam.
	/// </summary>
	protected short m_eventId;
	protected int m_friendId;
	/// <summary>
	/// Set only by createObjectNormal for a random event quest; it also supplies the timer and goes
	/// to the battle as m_random_event.
	/// </summary>
	protected random_event_quest_data m_questData;
	/// <summary>
	/// The force whose leader and power are shown; it is given to ForceEidt and reread in
	/// _restoreAnimeStartFunc.
	/// </summary>
	protected int m_forceOffset;
	/// <summary>
	/// Null for a quest without time data; PlayerNumUpdate and _main check it before use.
	/// </summary>
	protected CountTimer m_timer;

	// レイドボス
	protected bool m_raidboss;
	/// <summary>
	/// Sent as raid_boss_id and passed to the auto sortie and the battle.
	/// </summary>
	protected string m_raidBossId = "0";
	protected get_raid_boss_detail_R m_raidbossDetail;
	/// <summary>
	/// One entry per boss of the detail reply, in index order; the raid boss start reply updates
	/// them by the same index.
	/// </summary>
	protected List<QuestInfoObject> m_raidbossInfo = new List<QuestInfoObject>();
	protected QuestDetailAutoSortieScreen m_autoSortie;
	/// <summary>
	/// m_raidBossMode and m_suicideMode exist only when the raid boss detail was not null;
	/// m_enemyDataMode only for non-raid quests.
	/// </summary>
	private RaidBossMode m_raidBossMode;
	private CooperationMode m_cooperationMode;
	private SuicideMode m_suicideMode;
	private ThreeMode m_threeMode;
	private EnemyDataMode m_enemyDataMode;

	private QuestUsedItemManager m_itemManager = new QuestUsedItemManager();
	/// <summary>
	/// 0 marks an empty slot; setupItem writes 0 for items no longer owned.
	/// </summary>
	private int[] m_item_id = new int[ITEM_NUM];
	/// <summary>
	/// Reward thumbnails, drawn inside the stage window by stage_draw.
	/// </summary>
	private List<ThumbnailObject> m_rewards = new List<ThumbnailObject>();

	/// <summary>
	/// Holds the open helper select so its pick callback can close it.
	/// </summary>
	private QuestFriendSelect m_friendSelect;
	/// <summary>
	/// True from sendStart until the success or error callback; _main returns at once while it is
	/// set.
	/// </summary>
	private bool m_connect;
	/// <summary>
	/// A scene change asked for by a network callback; _main runs it on the next frame.
	/// </summary>
	private MenuScene.addCallback m_call;

	public QuestDetailsObject()
	{
	}

	//==========================================================
	// 作成
	//==========================================================
	public static QuestDetailsObject createObjectNormal(stage_info_base_param p, bool clear, int play, bool newf, bool hard_clear, short eventId, int friendId, random_event_quest_data questData)
	{
		QuestDetailsObject obj = new QuestDetailsObject();
		// The slayer lists are static, so each factory empties them first, or the entries of the
		// quest shown before would stay.
		m_suicide_attack.Clear();
		m_suicide_point.Clear();
		// setupQuest has to come before init: _init reads m_clear, m_newf and the reward count it
		// sets.
		obj.setupQuest(p, clear, play, newf, hard_clear);
		obj.m_eventId = eventId;
		obj.m_friendId = friendId;
		obj.m_questData = questData;
		// A random event quest runs out with the time the event gave it.
		if (questData != null)
		{
			// The timer counts down from the time the random event gave this quest.
			obj.m_timer = new CountTimer(questData.time);
		}
		// Uses the force last chosen and saved locally.
		obj.setupStatus(LocalSaveData.m_selectForceOffset);
		obj.init();
		obj.normalQuestBackGround();
		return obj;
	}

	/// <summary>
	/// Building event quest: its point slayers add points in this quest, and a rare quest shows the
	/// time left (HHMMSS).
	/// </summary>
	public static QuestDetailsObject CreateObjectBuilding(stage_info_base_param p, bool clear, int play, bool newf, bool hard_clear, short eventId, int friendId, List<build_event_point_slayer_data> slayers, string time)
	{
		QuestDetailsObject obj = new QuestDetailsObject();
		m_suicide_attack.Clear();
		m_suicide_point.Clear();
		// Each slayer becomes a point entry keyed by its appli_item_id with its type and
		// magnification.
		foreach (build_event_point_slayer_data slayer in slayers)
		{
			m_suicide_point.Add(new QuestSuicidePoint(slayer.appli_item_id, slayer.type, slayer.magnification));
		}
		obj.setupQuest(p, clear, play, newf, hard_clear);
		obj.m_eventId = eventId;
		obj.m_friendId = friendId;
		obj.m_timer = new CountTimer(time);
		obj.setupStatus(LocalSaveData.m_selectForceOffset);
		obj.init();
		obj.normalQuestBackGround();
		return obj;
	}

	/// <summary>
	/// Raid boss quest: the boss slayers of the detail reply give their extra attack, its point
	/// slayers their points, and the boss info, participants and auto sortie are shown.
	/// </summary>
	public static QuestDetailsObject createObjectRaidboss(stage_info_base_param p, get_raid_boss_detail_R detail, get_raid_boss_participation_R participation, string raidBossId, bool firstTimeOnly)
	{
		QuestDetailsObject obj = new QuestDetailsObject();
		m_suicide_attack.Clear();
		m_suicide_point.Clear();
		// Set before init, since _init branches on it to build the raid boss tabs.
		obj.m_raidboss = true;
		obj.m_raidBossId = raidBossId;
		obj.m_raidbossDetail = detail;
		if (detail != null)
		{
			setupSlayer(detail.boss_slayer_array, detail.point_slayer_array);
			// detail.num decides how many boss info tabs exist, one per index.
			for (int i = 0; i < detail.num; i++)
			{
				obj.m_raidbossInfo.Add(new QuestInfoObject(i, detail));
			}
		}
		// clear is false and play is -1, so no player count shows; firstTimeOnly acts as the new
		// flag, so the record shows the new mark when it is true and is hidden otherwise.
		obj.setupQuest(p, false, -1, firstTimeOnly, false);
		// The raid boss window runs out at the stage end time.
		obj.m_timer = new CountTimer(p.end_time);
		obj.setupStatus(LocalSaveData.m_selectForceOffset);
		// Creates m_cooperationMode and m_autoSortie, which _init dereferences for a raid boss, so
		// it must come before init.
		obj.setupRaidBossMode(participation);
		obj.init();
		obj.raidbossBackGround();
		return obj;
	}

	/// <summary>
	/// Type 0 of the boss slayers only sets the rates of the others and is not a unit.
	/// </summary>
	private static void setupSlayer(boss_slayer_data[] bossSlayers, point_slayer_data[] pointSlayers)
	{
		if (bossSlayers != null)
		{
			foreach (boss_slayer_data slayer in bossSlayers)
			{
				if (slayer.type == 0)
				{
					continue;
				}
				// Copies the attack, defence and abs values for searchSuicideAttack.
				m_suicide_attack.Add(new QuestSuicideAttack() { id = slayer.appli_item_id, type = slayer.type, atk = slayer.atk_pow, def = slayer.def_pow, abs = slayer.abs_pow });
			}
		}
		if (pointSlayers != null)
		{
			foreach (point_slayer_data slayer in pointSlayers)
			{
				m_suicide_point.Add(new QuestSuicidePoint(slayer.appli_item_id, slayer.type, slayer.magnification));
			}
		}
	}

	private void setupRaidBossMode(get_raid_boss_participation_R participation)
	{
		// name, battle_num, break_num and unit_id are read as parallel arrays indexed up to
		// participation.num; the rank passed is i + 1.
		List<RaidBoss_ParticipationObject> members = new List<RaidBoss_ParticipationObject>();
		if (participation != null)
		{
			for (int i = 0; i < participation.num; i++)
			{
				members.Add(RaidBoss_ParticipationObject.createObject(i + 1, participation.name[i], participation.battle_num[i], participation.break_num[i], participation.unit_id[i]));
			}
		}
		// Built even with no participation data, from an empty array, because _init, infoModeMain
		// and _draw use it without a null check.
		m_cooperationMode = CooperationMode.createObject(members.ToArray());
		if (m_raidbossDetail != null)
		{
			// The lambda reads m_timer on each call, so the tab sees the time left at that moment,
			// not at creation.
			m_raidBossMode = RaidBossMode.createObject(m_raidbossInfo, () => { return m_timer.GetTimeSpan(); }, m_raidbossDetail);
			m_suicideMode = SuicideMode.createObject(m_raidbossDetail);
		}
		// Every raid boss window has an auto sortie; it stays null for other quests, which is why
		// the animation and draw code check it.
		m_autoSortie = new QuestDetailAutoSortieScreen();
		m_autoSortie.SetStatus(m_param, m_raidBossId);
	}

	/// <summary>
	/// Sets the stage shown: name, logo, EN and level digits (leading zeros hidden), terrain,
	/// rewards and the clear record.
	/// </summary>
	public void setupQuest(stage_info_base_param p, bool clear, int play, bool newf, bool hard_clear)
	{
		m_param = p;
		m_clear = clear;
		m_play = play;
		m_newf = newf;
		m_hard_clear = hard_clear;

		qd_name.text = p.name;
		// The logo index is the stage id divided by 1000 in two digits: id "12005" gives 12 and
		// logo_12.png.
		qd_logo_image.path = GameResourcesRoot.TEXTURE_PATH + "logo/logo_" + string.Format("{0:00}", int.Parse(p.id) / 1000) + ".png";

		// Clamped to three digits. For en 45 the hundreds digit is hidden and the others show 4
		// and 5; for en 0 only the ones digit shows 0.
		int en = Mathf.Clamp(p.en, 0, 999);
		qd_en_100_flag = en >= 100;
		qd_en_010_flag = en >= 10;
		qd_en_001_flag = true;
		qd_en_100.anim.ChangeSeq((short)((int)ANIME_KEY.NUM0 + en / 100));
		qd_en_010.anim.ChangeSeq((short)((int)ANIME_KEY.NUM0 + en / 10 % 10));
		qd_en_001.anim.ChangeSeq((short)((int)ANIME_KEY.NUM0 + en % 10));

		// Level 7 shows only the right digit; level 120 is clamped to 99.
		int level = Mathf.Clamp(p.level, 0, 99);
		qd_level_left_flag = level >= 10;
		qd_level_right_flag = true;
		qd_level_left.anim.ChangeSeq((short)((int)ANIME_KEY.NUM0 + level / 10));
		qd_level_right.anim.ChangeSeq((short)((int)ANIME_KEY.NUM0 + level % 10));

		if (p.location >= 1 && p.location <= 3)
		{
			m_field.path = GameResourcesRoot.TEXTURE_PATH + "quest/terrain2_0" + p.location + ".png";
		}

		// Cleared first so a second call replaces the rewards; each thumbnail sits 55 to the right
		// of the previous one, so the third is at x 120.
		m_rewards.Clear();
		if (p.remuneration_array != null)
		{
			foreach (int id in p.remuneration_array)
			{
				// The flag is true for ids whose top digit is 2, the ship range in
				// createThumbnailPath.
				ThumbnailObject reward = ThumbnailObject.createObject(createThumbnailPath(id), id / 10000000 == 2);
				reward.setImageSize(50, 50);
				reward.m_pos = new Vector2(10 + m_rewards.Count * 55, 5);
				m_rewards.Add(reward);
			}
		}
	}

	/// <summary>
	/// The id's top digit tells its kind: 1 option part, 2 ship, 3 unit, 4 pilot, others items.
	/// </summary>
	public static string createThumbnailPath(long id)
	{
		// Integer division keeps the top digit of an eight-digit id: 30012345 gives 3 and a unit
		// path; ids under 10000000 give 0 and the item path.
		switch (id / 10000000)
		{
		case 1:
			return GameParameter.createOptionPartThumbnailPath(id, false);
		case 2:
			return GameParameter.createShipThumbnailPath(id, false);
		case 3:
			return GameParameter.createUnitThumbnailPath(id, false);
		case 4:
			return GameParameter.createCharaThumbnailPath(id, false);
		default:
			return GameParameter.createItemThumbnailPath(id);
		}
	}

	/// <summary>
	/// Shows the leader of the force at offset and the force's total power.
	/// </summary>
	public void setupStatus(int offset)
	{
		m_forceOffset = offset;
		// Slot 0 of the force is the leader.
		MachineParameter leader = MachineParameter.createObject(0, offset);
		qd_unit_texture.path = GameParameter.createUnitThumbnailPath(leader.m_unit.getID());
		qd_chara_texture.path = GameParameter.createCharaThumbnailPath(leader.m_chara.getID());
		int power = 0;
		// Total power is the sum over slots 0 to 6 of the force.
		for (int i = 0; i < 7; i++)
		{
			power += MachineParameter.createObject(i, offset).getPower(null);
		}
		qd_power.text = "総戦力 " + power;
	}

	//==========================================================
	// 初期化
	//==========================================================
	public override void _init()
	{
		// Needs setupQuest (and setupRaidBossMode for a raid boss) to have run. The seven blocks
		// moved by the trans animations hang directly under QuestDetails; every other part hangs
		// under one of them.
		qd_questdata.root = QuestDetails;
		qd_infomation.root = QuestDetails;
		qd_status.root = QuestDetails;
		qd_item.root = QuestDetails;
		qd_lower.root = QuestDetails;
		qd_start.root = QuestDetails;
		qd_logo.root = QuestDetails;
		qd_logo_image.root = qd_logo;
		qd_start_effect.root = qd_start;
		qd_start_touch.root = qd_start;
		qd_left_effect.root = qd_status;
		qd_right_effect.root = qd_item;
		qd_name.root = qd_questdata;
		qd_en_100.root = qd_questdata;
		qd_en_010.root = qd_questdata;
		qd_en_001.root = qd_questdata;
		qd_level_left.root = qd_questdata;
		qd_level_right.root = qd_questdata;
		m_field.root = qd_infomation;
		qd_record.root = qd_infomation;
		qd_player_num.root = qd_infomation;
		qd_time.root = qd_infomation;
		qd_leader.root = qd_status;
		qd_unit_texture.root = qd_leader;
		qd_chara_texture.root = qd_leader;
		qd_UnitInfo.root = qd_leader;
		qd_UnitOp.root = qd_UnitInfo;
		qd_UnitLeader.root = qd_UnitInfo;
		qd_power.root = qd_status;
		qd_group.root = qd_status;
		qd_group_touch.root = qd_group;

		// The record shows the cleared mark, or the new mark for a stage not played yet.
		if (!m_clear && !m_newf)
		{
			qd_record_flag = false;
		}
		else if (!m_clear)
		{
			qd_record.anim.ChangeSeq((short)((int)ANIME_KEY.RECORD + 1));
		}

		// Width is at least 400: seven rewards need 395 and stay at 400, eight need 450.
		stage.setWindowSize(400, 60, Mathf.Max(400, 10 + m_rewards.Count * 55), 60);
		stage.drawBackSprite = false;
		stage.drawScrollBerHeight = false;
		stage.drawScrollBerWidth = false;
		// 740 is qd_infomation's start x plus 20; _inOutAnimetion keeps the window at that offset
		// while the block slides.
		stage.m_pos.set(720 + 20, 140, 0);
		// Input on the window content does nothing and returns 0; drawing goes to stage_draw.
		stage.addObject(new IResCallBackObject((IResInput input) => { return 0; }, stage_draw));

		m_enDrawer.init();

		// Four slots 80 apart, matching ITEM_NUM.
		m_itemManager.CreateItem(new Vector2[] { new Vector2(120, 15), new Vector2(200, 15), new Vector2(280, 15), new Vector2(360, 15) });
		m_itemManager.SetParent(qd_item);
		for (int i = 0; i < ITEM_NUM; i++)
		{
			// Restores the items saved by the last sendStart; setupItem then drops those no longer
			// owned.
			m_item_id[i] = LocalSaveData.m_quest_useItemId[i];
		}
		setupItem();

		SpriteAnimeObject returnAnim = new SpriteAnimeObject();
		returnAnim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
		returnAnim.ChangeSeq(4);
		m_return.setSpriteAnime(returnAnim, 0, 0, false, false);
		m_return.Width = 80;
		m_return.Height = 80;
		m_return.noTouchIndex = 4;
		m_return.onTouchIndex = 5;
		m_return.Pos = new Vector3(70, 430, 0);
		m_return.m_touchSe = 3;

		if (m_raidboss)
		{
			// All raid boss tabs hang under qd_infomation so they slide with the info block.
			m_threeMode = ThreeMode.createObject(m_param.three_way_type);
			m_cooperationMode.m_base.root = qd_infomation;
			m_threeMode.m_base.root = qd_infomation;
			if (m_raidBossMode != null)
			{
				m_raidBossMode.m_base.root = qd_infomation;
				m_suicideMode.m_base.root = qd_infomation;
			}
			m_autoSortie.SetRoot(QuestDetails);
		}
		else
		{
			m_enemyDataMode = EnemyDataMode.createObject();
			m_enemyDataMode.m_base.root = qd_infomation;
		}

		// Each block slides from its start point to its shown point; the status block, for
		// example, goes from (-720, 250) to (0, 250).
		qd_upperAnime = createTrans(qd_questdata, 0f, -150f, 0f, 0f);
		qd_infoAnime = createTrans(qd_infomation, 720f, 100f, 0f, 100f);
		qd_leftAnime = createTrans(qd_status, -720f, 250f, 0f, 250f);
		qd_rightAnime = createTrans(qd_item, 720f, 390f, 0f, 390f);
		qd_lowerAnime = createTrans(qd_lower, 0f, 560f, 0f, 440f);
		qd_startAnime = createTrans(qd_start, 900f, 175f, 280f, 175f);
		qd_logoAnime = createTrans(qd_logo, -300f, 20f, 20f, 20f);
		// Runs x from 0 to 1 over keyframes 0 and 60; _main flips its mode each time it ends, so
		// the glow fades in and out.
		bg_Anime = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, 1f, bg_alpha, 0, new float[] { 0f, 60f }, new Vector3[] { new Vector3(0f, 0f, 0f), new Vector3(1f, 0f, 0f) });
	}

	private static IRes_TransAnimeObject createTrans(IRes_Object target, float fromX, float fromY, float toX, float toY)
	{
		// Two keyframes, 0 and 20, played at GameParameter.move_speed.
		return new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, GameParameter.move_speed, target, 0, new float[] { 0f, 20f }, new Vector3[] { new Vector3(fromX, fromY, 0f), new Vector3(toX, toY, 0f) });
	}

	/// <summary>
	/// An item that is not owned any more drops out of its slot.
	/// </summary>
	private void setupItem()
	{
		// Missing or used-up items have their slot set to 0; owned ones get their count, then the
		// whole array goes to the manager.
		for (int i = 0; i < ITEM_NUM; i++)
		{
			ItemData data = GlobalDatas.m_userdata.searchItemIDItemSaveData(m_item_id[i]);
			if (data == null || data.m_num == 0)
			{
				m_item_id[i] = 0;
			}
			else
			{
				m_itemManager.SetItemNum(i, data.m_num);
			}
		}
		m_itemManager.SetItemId(m_item_id);
	}

	public virtual void normalQuestBackGround()
	{
		// _draw skips the raid boss background while its alpha is 0.
		qd_raidboss_gound.color.a = 0f;
	}

	public virtual void raidbossBackGround()
	{
		qd_raidboss_gound.color.a = 1f;
	}

	//==========================================================
	// 更新
	//==========================================================
	public void PlayerNumUpdate()
	{
		// Called each frame from _main, which also keeps the time text current.
		qd_player_num.text = (m_play >= 0) ? "プレイ人数 " + m_play + "人" : string.Empty;
		// Only a time-limited timer is advanced; total hours keep days, so 26 h 5 min 3 s shows as
		// 26:05:03.
		if (m_timer != null && m_timer.IsTimeLimit())
		{
			m_timer.Update();
			TimeSpan rest = m_timer.GetTimeSpan();
			qd_time.text = "残り " + string.Format("{0:00}:{1:00}:{2:00}", (int)rest.TotalHours, rest.Minutes, rest.Seconds);
		}
	}

	public override void _inOutAnimetion()
	{
		// The stage window is not parented, so its x follows qd_infomation by hand.
		foreach (IRes_TransAnimeObject anime in getInOutAnimes())
		{
			anime.update();
		}
		if (m_autoSortie != null)
		{
			m_autoSortie.AnimationUpdate();
		}
		stage.m_pos.set(qd_infomation.pos.x + 20, 140, 0);
	}

	/// <summary>
	/// Ends only when all seven slides and, for a raid boss, the auto sortie animation are done.
	/// </summary>
	public override bool _isInOutAnimetionEnd()
	{
		foreach (IRes_TransAnimeObject anime in getInOutAnimes())
		{
			if (!anime.isEnd())
			{
				return false;
			}
		}
		return m_autoSortie == null || m_autoSortie.IsAnimationEnd();
	}

	private IRes_TransAnimeObject[] getInOutAnimes()
	{
		// The same set drives the update, the end check and setAnimeMode, so a block added here
		// takes part in all three.
		return new IRes_TransAnimeObject[] { qd_infoAnime, qd_leftAnime, qd_rightAnime, qd_upperAnime, qd_lowerAnime, qd_startAnime, qd_logoAnime };
	}

	public override void _main(IResInput input)
	{
		// The queued call is cleared before it runs so a call that queues another is not lost;
		// nothing else runs that frame.
		if (m_call != null)
		{
			MenuScene.addCallback call = m_call;
			m_call = null;
			call();
			return;
		}
		if (m_connect)
		{
			return;
		}

		qd_UnitLeader.main(null);
		qd_questdata.main(null);
		qd_lower.main(null);
		// When a pass ends, resetting end and toggling mode between 0 and 1 plays it back the
		// other way.
		bg_Anime.update();
		if (bg_Anime.isEnd())
		{
			bg_Anime.end = false;
			bg_Anime.mode = (bg_Anime.mode != 1) ? 1 : 0;
		}
		stage.main(input);
		qd_status.main(null);
		qd_item.main(null);
		qd_start.main(null);
		qd_right_effect.main(null);
		qd_left_effect.main(null);
		qd_infomation.main(null);
		m_enDrawer.main(null);
		if (qd_record_flag)
		{
			qd_record.main(null);
		}
		qd_group.main(null);
		PlayerNumUpdate();
		m_field.main(null);

		// A time-limited quest that ran out closes the window.
		if (m_timer != null && m_timer.IsTimeLimit() && m_timer.IsTimeUp())
		{
			_returnAnimeStartFunc();
			return;
		}

		// While the start effect plays, no other touch is handled; startQuest runs once when it
		// ends.
		if (qd_start_effect_flag)
		{
			qd_start_effect.main(null);
			if (qd_start_effect.isEnd())
			{
				qd_start_effect_flag = false;
				qd_start_effect.reset();
				startQuest();
			}
			return;
		}
		qd_leader.main(null);
		qd_UnitInfo.main(null);
		qd_UnitOp.main(null);

		// The info tabs go first, so a frame taken by the auto sortie never reaches return, items
		// or start.
		if (infoModeMain(input))
		{
			return;
		}

		// The back key acts as the return button.
		if (m_return.isTouchUp(input) || input.isBackKey())
		{
			_returnAnimeStartFunc();
			return;
		}

		// A slot index of 0 or more means that item slot was tapped.
		int item = m_itemManager.TouchUpCall(input);
		if (item >= 0)
		{
			openItemList(item);
			return;
		}

		if (qd_group_touch.isTouchUp(input))
		{
			IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
			// The callback reruns setupStatus so the leader and power reflect the edit.
			MenuScene.m_instance.addGGeneObject(new ForceEidt(m_forceOffset, m_suicide_point.Count > 0, true, false, m_param.location, () => { setupStatus(m_forceOffset); }));
			return;
		}

		// A raid boss on auto sortie cannot be started by hand.
		if (m_autoSortie != null && m_autoSortie.IsAutoSortieRunning())
		{
			return;
		}
		// Only sets the flag; the effect plays over the next frames and then starts the quest.
		if (qd_start_touch.isTouchUp(input))
		{
			qd_start_effect_flag = true;
			IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
		}
	}

	/// <summary>
	/// Runs the info tabs; opening one closes the others. True when the auto sortie took the frame.
	/// </summary>
	private bool infoModeMain(IResInput input)
	{
		// A normal quest runs only the enemy data tab and never takes the frame.
		if (m_enemyDataMode != null)
		{
			m_enemyDataMode.main(input);
		}
		if (!m_raidboss)
		{
			return false;
		}
		// Modes are kept from before this frame's main calls so a tab that just turned to 1 can be
		// found.
		int[] before = { m_cooperationMode.m_mode, m_threeMode.m_mode, m_raidBossMode != null ? m_raidBossMode.m_mode : 0, m_suicideMode != null ? m_suicideMode.m_mode : 0 };
		m_cooperationMode.main(input);
		m_threeMode.main(input);
		if (m_raidBossMode != null)
		{
			m_raidBossMode.main(input);
			m_suicideMode.main(input);
		}
		// Only one newly opened tab is handled per frame, in this order; opening cooperation
		// closes three-way and both boss tabs.
		if (m_cooperationMode.m_mode == 1 && before[0] != 1)
		{
			m_threeMode.m_mode = 0;
			closeRaidBossMode();
		}
		else if (m_threeMode.m_mode == 1 && before[1] != 1)
		{
			m_cooperationMode.m_mode = 0;
			closeRaidBossMode();
		}
		else if (m_raidBossMode != null && (m_raidBossMode.m_mode == 1 && before[2] != 1 || m_suicideMode.m_mode == 1 && before[3] != 1))
		{
			m_cooperationMode.m_mode = 0;
			m_threeMode.m_mode = 0;
			if (m_raidBossMode.m_mode == 1 && before[2] != 1)
			{
				m_suicideMode.m_mode = 0;
			}
			else
			{
				m_raidBossMode.m_mode = 0;
			}
		}

		// The first auto sortie step that reports handling takes the frame; the button callback
		// ignores its flag.
		if (m_autoSortie.MainOrder())
		{
			return true;
		}
		if (m_autoSortie.UpdateOrder(input))
		{
			return true;
		}
		return m_autoSortie.IsTouchAutoSortieButton(input, (bool isRun) => { });
	}

	private void closeRaidBossMode()
	{
		if (m_raidBossMode != null)
		{
			m_raidBossMode.m_mode = 0;
			m_suicideMode.m_mode = 0;
		}
	}

	/// <summary>
	/// Picking an item clears any other slot holding an item of the same kind (same id / 100).
	/// </summary>
	private void openItemList(int slot)
	{
		IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
		ForceListObject_overlap obj = new ForceListObject_overlap(MenuScene.m_instance, 0, 0, 0, 0, 1, 7);
		obj.obj.setUpItemList(m_item_id, slot);
		obj.obj.setCallBack(delegate(string id)
		{
			// The list returns the id as a string; setupItem then checks ownership and counts
			// again.
			setItem(m_item_id, slot, int.Parse(id));
			setupItem();
		});
		MenuScene.m_instance.addGGeneObject(obj);
	}

	/// <summary>
	/// Example: items {10101, 0, 20305, 0}, slot 1, id 10150 gives {0, 10150, 20305, 0}, as 10101
	/// and 10150 share 101.
	/// </summary>
	private static void setItem(int[] items, int slot, int id)
	{
		items[slot] = id;
		for (int i = 0; i < items.Length; i++)
		{
			if (i != slot && items[i] / 100 == id / 100)
			{
				items[i] = 0;
			}
		}
	}

	//==========================================================
	// 出撃
	//==========================================================
	/// <summary>
	/// Not enough EN opens the EN recovery; a recovery used there goes on to the helper select. The
	/// helper select closes itself with back; a pick (or the sortie without helper) starts.
	/// </summary>
	private void startQuest()
	{
		// With too little EN, a shortage dialog that is not used leaves the window as it was.
		if (GlobalDatas.m_userdata.LoaclPoint < m_param.en)
		{
			EnShortage2 shortage = new EnShortage2(MenuScene.m_instance);
			shortage.setCallBack((bool use) =>
			{
				if (use)
				{
					openFriendSelect();
				}
			});
			MenuScene.m_instance.addGGeneObject(shortage);
			return;
		}
		openFriendSelect();
	}

	private void openFriendSelect()
	{
		// A copy, so the indexes in the callback refer to the list as shown even if m_friendList
		// is replaced later.
		List<FriendData_Quest> friends = (m_friendList != null) ? new List<FriendData_Quest>(m_friendList) : new List<FriendData_Quest>();
		m_friendSelect = QuestFriendSelect.createObject(friends, m_param.location, (int index) =>
		{
			m_friendSelect.returnFunc();
			m_friendSelect = null;
			// -1 is the sortie without a helper.
			sendStart((index >= 0 && index < friends.Count) ? friends[index] : new FriendData_Quest());
		});
		MenuScene.m_instance.addGGeneObject(m_friendSelect);
	}

	/// <summary>
	/// The items are saved before connecting, so they come back next time even if the start fails.
	/// </summary>
	private void sendStart(FriendData_Quest friend)
	{
		for (int i = 0; i < ITEM_NUM; i++)
		{
			LocalSaveData.m_quest_useItemId[i] = m_item_id[i];
		}
		LocalSaveData.save_file();

		// Set before the threads start so _main ignores input until a callback clears it.
		m_connect = true;
		// The ticket thread comes before the start thread, whose request builder reads
		// LocalSaveData.getTicketID().
		MenuScene.m_instance.connectStart(new NetworkThreadObject[]
		{
			LocalSaveData.createGetTicketThread(MenuScene.m_instance, NetworkSetting.IS_DUMMY_CONNECT_QUEST),
			m_raidboss ? createRaidBossStartThread(friend, NetworkSetting.IS_DUMMY_CONNECT_QUEST) : createQuestStartThread(friend, NetworkSetting.IS_DUMMY_CONNECT_QUEST),
		});
	}

	private BattleScene.NextParam createNextParam(FriendData_Quest friend)
	{
		BattleScene.NextParam param = new BattleScene.NextParam();
		param.m_stage = m_param;
		param.m_friend = friend;
		// The battle counts as a first play when the stage is not cleared.
		param.farst_play = !m_clear;
		param.m_eventId = m_eventId;
		param.m_friendId = m_friendId;
		param.m_random_event = m_questData;
		// Stage ids of 63000 or more set the flag: "63001" is true, "12005" false.
		param.m_isSpQuest = int.Parse(m_param.id) >= 63000;
		for (int i = 0; i < ITEM_NUM; i++)
		{
			param.m_usedItemAppIDArray[i] = m_item_id[i];
		}
		return param;
	}

	/// <summary>
	/// Groups the battle masters by camp, in the order each camp first appears, as the battle
	/// places one group at a time.
	/// </summary>
	public static List<List<battle_base_param>> createBattleInfo(battle_base_param[] masters)
	{
		// A null array gives an empty list. Camps A, B, A, C give the groups [A, A], [B], [C].
		List<List<battle_base_param>> groups = new List<List<battle_base_param>>();
		if (masters == null)
		{
			return groups;
		}
		foreach (battle_base_param master in masters)
		{
			List<battle_base_param> group = groups.Find((v) => { return v[0].camp == master.camp; });
			if (group == null)
			{
				group = new List<battle_base_param>();
				groups.Add(group);
			}
			group.Add(master);
		}
		return groups;
	}

	private NetworkThreadObject createQuestStartThread(FriendData_Quest friend, bool dummy = true)
	{
		// The request is built when the thread sends it, so it reads the EN of that moment.
		return new NetworkThreadObject(() =>
		{
			quest_start_Q q = new quest_start_Q();
			q.user_id = LocalSaveData.getUserID();
			q.ticket_id = LocalSaveData.getTicketID();
			q.use_en = m_param.en;
			q.stage_id = m_param.id;
			q.now_en = GlobalDatas.m_userdata.UpdateActionEn;
			q.hardmode = 0;
			q.event_id = m_eventId;
			q.excavation_friend_id = m_friendId;
			return q;
		}, MenuScene.m_instance.createSuccessCall((GssProtocolBase r) =>
		{
			// The ticket and m_connect are cleared before the reply is checked, so a null or
			// failed reply frees the window without starting a battle.
			LocalSaveData.deleteTicketID();
			m_connect = false;
			if (r == null)
			{
				return;
			}
			quest_start_R res = (quest_start_R)r;
			if (res.success != 1)
			{
				return;
			}
			BattleScene.NextParam param = createNextParam(friend);
			param.type = BattleScene.NextParam.BATTLE_STAGE_TYPE.Normal_Stage;
			param.m_battleInfo = createBattleInfo(res.battle_master);
			// container_index may be absent in the reply.
			if (res.container_index != null)
			{
				param.m_container.AddRange(res.container_index);
			}
			param.m_magifinication = res.magnification;
			startBattle(param);
		}), MenuScene.m_instance.createErrorCall(() =>
		{
			LocalSaveData.deleteTicketID();
			m_connect = false;
		}), dummy, 200);
	}

	/// <summary>
	/// The raid boss battle needs one boss info for each boss in the battle masters, in order; the
	/// start reply gives their current HP and their stats.
	/// </summary>
	private NetworkThreadObject createRaidBossStartThread(FriendData_Quest friend, bool dummy = true)
	{
		return new NetworkThreadObject(() =>
		{
			raid_boss_start_Q q = new raid_boss_start_Q();
			q.user_id = LocalSaveData.getUserID();
			q.ticket_id = LocalSaveData.getTicketID();
			q.raid_boss_id = m_raidBossId;
			q.use_en = m_param.en;
			q.stage_id = m_param.id;
			q.item_id = 0;
			q.now_en = GlobalDatas.m_userdata.UpdateActionEn;
			// A guest helper, or the empty helper with its default fields, is sent according to
			// m_guest; guests always go as friend id 0.
			q.friend_id = (friend.m_guest == 1) ? 0 : friend.m_friend_id;
			return q;
		}, MenuScene.m_instance.createSuccessCall((GssProtocolBase r) =>
		{
			LocalSaveData.deleteTicketID();
			m_connect = false;
			if (r == null)
			{
				return;
			}
			raid_boss_start_R res = (raid_boss_start_R)r;
			if (res.success != 1)
			{
				return;
			}
			BattleScene.NextParam param = createNextParam(friend);
			param.type = BattleScene.NextParam.BATTLE_STAGE_TYPE.Raid_Boss;
			// The battle starts at battle index 1.
			param.m_battleIndex = 1;
			param.m_raidBossID = m_raidBossId;
			param.m_battleInfo = createBattleInfo(res.battle_master);
			param.m_magifinication = res.magnification;
			if (m_raidbossDetail != null)
			{
				param.m_boss_slayer_data = m_raidbossDetail.boss_slayer_array;
			}
			// Each boss keeps its HP when the reply has no parsable value at its index, since the
			// current value is passed as the fallback; a missing parameter entry gives a new
			// default OverwriteState.
			for (int i = 0; i < m_raidbossInfo.Count; i++)
			{
				QuestInfoObject.baseInfo info = m_raidbossInfo[i].m_info;
				if (res.hp != null && i < res.hp.Length)
				{
					info.m_hp_now = ZenleVo.Text.PsText.TryParseLong(res.hp[i], info.m_hp_now);
				}
				info.m_state = (res.parameter_master != null && i < res.parameter_master.Length) ? OverwriteState.createFrom(res.parameter_master[i]) : new OverwriteState();
				param.m_raidbossInfo.Add(info);
			}
			startBattle(param);
		}), MenuScene.m_instance.createErrorCall(() =>
		{
			LocalSaveData.deleteTicketID();
			m_connect = false;
		}), dummy, 200);
	}

	/// <summary>
	/// The EN is spent locally as the server did; the battle opens on the next frame.
	/// </summary>
	private void startBattle(BattleScene.NextParam param)
	{
		// Clamped at 0: 30 EN and a cost of 40 leave 0.
		GlobalDatas.m_userdata.LoaclPoint = Mathf.Max(0f, GlobalDatas.m_userdata.LoaclPoint - m_param.en);
		// Run by _main on the next frame: it removes every object and replaces the scene with the
		// battle.
		m_call = () =>
		{
			MenuScene.m_instance.m_ggeneObjManager.removeObjectAll(0, true);
			MenuScene.m_instance.clearAddScene(new MenuScene.MenuSubScene[] { new BattleScene(MenuScene.m_instance, param) });
		};
	}

	//==========================================================
	// 描画
	//==========================================================
	public override void _draw()
	{
		// The raid boss background is drawn only when its alpha is above 0.
		if (qd_raidboss_gound.color.a > 0f)
		{
			qd_raidboss_gound.draw();
		}
		qd_questdata.draw();
		qd_name.draw();
		if (qd_en_100_flag)
		{
			qd_en_100.draw();
		}
		if (qd_en_010_flag)
		{
			qd_en_010.draw();
		}
		if (qd_en_001_flag)
		{
			qd_en_001.draw();
		}
		if (qd_level_left_flag)
		{
			qd_level_left.draw();
		}
		if (qd_level_right_flag)
		{
			qd_level_right.draw();
		}
		qd_logo.draw();
		qd_logo_image.draw();
		qd_infomation.draw();
		m_field.draw();
		if (qd_record_flag)
		{
			qd_record.draw();
		}
		qd_player_num.draw();
		qd_time.draw();
		stage.draw();
		if (m_enemyDataMode != null)
		{
			m_enemyDataMode.draw();
		}
		if (m_raidboss)
		{
			m_cooperationMode.draw();
			m_threeMode.draw();
			if (m_raidBossMode != null)
			{
				m_raidBossMode.draw();
				m_suicideMode.draw();
			}
		}
		qd_status.draw();
		qd_left_effect.draw();
		qd_leader.draw();
		qd_unit_texture.draw();
		qd_chara_texture.draw();
		qd_UnitInfo.draw();
		qd_UnitOp.draw();
		qd_UnitLeader.draw();
		qd_power.draw();
		qd_group.draw();
		qd_item.draw();
		qd_right_effect.draw();
		// Empty slots, id 0, draw no item.
		for (int i = 0; i < ITEM_NUM; i++)
		{
			if (m_item_id[i] != 0)
			{
				m_itemManager.Draw(i);
			}
		}
		qd_lower.draw();
		qd_start.draw();
		if (qd_start_effect_flag)
		{
			qd_start_effect.draw();
		}
		m_return.draw();
		m_enDrawer.draw();
		if (m_autoSortie != null)
		{
			m_autoSortie.AutoSortieButtonDraw();
			m_autoSortie.RunningDraw();
		}
	}

	/// <summary>
	/// The scroll value is not used; each reward draws at the m_pos set in setupQuest.
	/// </summary>
	private void stage_draw(IRes.Math.Vector3 scroll)
	{
		foreach (ThumbnailObject reward in m_rewards)
		{
			reward.draw();
		}
	}

	//==========================================================
	// 開始・終了アニメ
	//==========================================================
	private void setAnimeMode(int mode)
	{
		// Resetting end makes isEnd false until each animation has run again in the new mode.
		foreach (IRes_TransAnimeObject anime in getInOutAnimes())
		{
			anime.mode = mode;
			anime.end = false;
		}
		if (m_autoSortie != null)
		{
			m_autoSortie.SetMode(mode);
		}
	}

	/// <summary>
	/// Being added and returning both use mode 1; restoring uses mode 0.
	/// </summary>
	public override void _addSceneAnimeStartFunc()
	{
		setAnimeMode(1);
		base._addSceneAnimeStartFunc();
	}

	public override void _restoreAnimeStartFunc()
	{
		setAnimeMode(0);
		// The force may have changed under the screens opened above.
		setupStatus(m_forceOffset);
		if (m_autoSortie != null)
		{
			// The auto sortie also checks the force again after the screens above have closed.
			m_autoSortie.ForceCheck();
		}
		base._restoreAnimeStartFunc();
	}

	public override void _returnAnimeStartFunc()
	{
		setAnimeMode(1);
		base._returnAnimeStartFunc();
	}

	public override string getGuidanceText()
	{
		return "クエストの詳細です。スタートでフレンド/ゲストを選択して出撃します。";
	}

	//==========================================================
	// 通信
	//==========================================================
	/// <summary>
	/// Runs after a ticket thread, whose ticket it uses and then drops.
	/// </summary>
	public static NetworkThreadObject createStaticCampaignStateThread(bool dummy = true)
	{
		return new NetworkThreadObject(() =>
		{
			get_campaign_state_Q q = new get_campaign_state_Q();
			q.user_id = LocalSaveData.getUserID();
			q.flag = 0;
			q.ticket_id = LocalSaveData.getTicketID();
			return q;
		}, MenuScene.m_instance.createSuccessCall((GssProtocolBase r) =>
		{
			// A null reply keeps the ticket; any other reply or an error deletes it.
			if (r == null)
			{
				return;
			}
			LocalSaveData.deleteTicketID();
		}), MenuScene.m_instance.createErrorCall(() =>
		{
			LocalSaveData.deleteTicketID();
		}), dummy, 200);
	}

	/// <summary>
	/// Null (no request) while the kept list is up to date. Friends with id 0 are empty slots.
	/// </summary>
	public static NetworkThreadObject createFriendLeaderThread(bool dummy = true)
	{
		if (m_friendList != null && m_friend_list_up_date)
		{
			return null;
		}
		return new NetworkThreadObject(() =>
		{
			get_friend_leader_Q q = new get_friend_leader_Q();
			q.user_id = LocalSaveData.getUserID();
			return q;
		}, MenuScene.m_instance.createSuccessCall((GssProtocolBase r) =>
		{
			if (r == null)
			{
				return;
			}
			get_friend_leader_R res = (get_friend_leader_R)r;
			if (res.success != 1)
			{
				return;
			}
			// A successful reply replaces the whole list; friend_id 0 entries are skipped and the
			// other arrays are read at the same index.
			m_friendList = new List<FriendData_Quest>();
			for (int i = 0; i < res.friend_id.Length; i++)
			{
				if (res.friend_id[i] == 0)
				{
					continue;
				}
				FriendData_Quest data = new FriendData_Quest();
				data.m_friend_id = res.friend_id[i];
				data.m_leader_id = res.unit_id_array[i];
				data.m_leader_level = res.unit_level_array[i];
				data.m_op_id = res.unit_op_array[i];
				data.m_chara_id = res.character_id_array[i];
				data.m_chara_level = res.character_level_array[i];
				data.m_friend_name = res.friend_name[i];
				data.m_subseat_chara_id = res.sub_character_id_array[i];
				data.m_gj_flag = res.gj_info[i];
				data.m_wakaba_flag = res.wakaba_mark[i];
				data.m_login_time = res.login_time[i];
				// An empty login time gives a default DateTime.
				data.m_time_extra = string.IsNullOrEmpty(data.m_login_time) ? new DateTime() : GameParameter.createTime(data.m_login_time);
				data.m_guest = 0;
				m_friendList.Add(data);
			}
			// Set only here, so later visits skip both leader requests until it is cleared.
			m_friend_list_up_date = true;
		}), MenuScene.m_instance.createErrorCall(() =>
		{
		}), dummy, 200);
	}

	/// <summary>
	/// Guests go after the friends. Null when the friend list was kept, so guests are not added
	/// twice.
	/// </summary>
	public static NetworkThreadObject createGuestLeaderThread(bool dummy = true)
	{
		if (m_friendList != null && m_friend_list_up_date)
		{
			return null;
		}
		return new NetworkThreadObject(() =>
		{
			get_guest_leader_Q q = new get_guest_leader_Q();
			q.user_id = LocalSaveData.getUserID();
			return q;
		}, MenuScene.m_instance.createSuccessCall((GssProtocolBase r) =>
		{
			if (r == null)
			{
				return;
			}
			get_guest_leader_R res = (get_guest_leader_R)r;
			if (res.success != 1)
			{
				return;
			}
			// Guests are appended after the friends; the list is created here if the friend reply
			// did not make one.
			if (m_friendList == null)
			{
				m_friendList = new List<FriendData_Quest>();
			}
			for (int i = 0; i < res.guest_id.Length; i++)
			{
				if (res.guest_id[i] == 0)
				{
					continue;
				}
				FriendData_Quest data = new FriendData_Quest();
				data.m_friend_id = res.guest_id[i];
				data.m_leader_id = res.unit_id_array[i];
				data.m_leader_level = res.unit_level_array[i];
				data.m_op_id = res.unit_op_array[i];
				data.m_chara_id = res.character_id_array[i];
				data.m_chara_level = res.character_level_array[i];
				data.m_friend_name = res.guest_name[i];
				data.m_subseat_chara_id = res.sub_character_id_array[i];
				data.m_gj_flag = 0;
				data.m_wakaba_flag = res.wakaba_mark[i];
				data.m_login_time = res.login_time[i];
				data.m_time_extra = string.IsNullOrEmpty(data.m_login_time) ? new DateTime() : GameParameter.createTime(data.m_login_time);
				// m_guest 1 makes the raid boss start send friend id 0 for this helper.
				data.m_guest = 1;
				m_friendList.Add(data);
			}
		}), MenuScene.m_instance.createErrorCall(() =>
		{
		}), dummy, 200);
	}

	/// <summary>
	/// The player's EN (now / max) and GP, shown at the top right of the quest screens.
	/// </summary>
	public class EN_GP_Drawer
	{
		/// <summary>
		/// init must run before main and draw, as it wires the texts under m_base and m_base under
		/// EN_GP.
		/// </summary>
		public IRes_Object EN_GP = new IRes_Object(0f, 0f);
		private IRes_AnimeObject m_base = new IRes_AnimeObject(0f, 0f, "menu/data/anim/quest3.bytes", (short)ANIME_KEY.EN_GP);
		private IRes_TextObject m_en = new IRes_TextObject(40f, 6f, string.Empty, Color.white, 10f, 10f, TextAnchor.UpperLeft);
		private IRes_TextObject m_gp = new IRes_TextObject(40f, 26f, string.Empty, Color.white, 10f, 10f, TextAnchor.UpperLeft);

		public void init()
		{
			m_base.root = EN_GP;
			m_en.root = m_base;
			m_gp.root = m_base;
		}

		public void main(IResInput input)
		{
			m_base.main(null);
			// Values are cast to int, so 12.7 EN shows as 12.
			m_en.text = "EN " + (int)GlobalDatas.m_userdata.LoaclPoint + "/" + (int)GlobalDatas.m_userdata.m_maxEN;
			m_gp.text = "GP " + GlobalDatas.m_userdata.m_money;
		}

		public void draw()
		{
			m_base.draw();
			m_en.draw();
			m_gp.draw();
		}
	}
}
