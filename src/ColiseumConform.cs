/*
 * Runs the screen shown before a coliseum match. It shows the player's selected force and the
 * opponent's force side by side, lets the player choose up to two items, open force editing or the
 * opponent's force viewer, and start the battle. _init links every sprite and text to a parent
 * chain under Opponent and fills both panels; _draw renders them. Each frame, _main gives priority
 * to an open report, then to a pending m_call, then to whichever button-effect flag is set, and
 * only then reads new touches. A battle tap first runs getalertinformation, and the effect branch
 * waits on m_connect until that request answers. It then runs its checks and calls startBattle,
 * whose success callback stores m_call so the next frame switches to the battle scene.
 */
using System;
using IRes;
using IRes.Math;
using static PrilaLio.GameConnectProt;
using PrilaLio.GameConnect;
using ALVEDEX;
using ALVEDEX.Scene.Common.Quest;
using UnityEngine;
using Vector3 = IRes.Math.Vector3;
using Vector2 = UnityEngine.Vector2;

public class ColiseumConform : GGeneObjectInterface
{
	/// <summary>
	/// Caution text shown when ForceBrigade.ErrorChecker.isCostError reports a problem with the
	/// selected force, checked after the battle effect ends.
	/// </summary>
	private const string COST_OVER = "搭乗コストがオーバーしています。";
	/// <summary>
	/// Owning menu scene; used for network connections, switching to the mission list or battle
	/// scene, and the on_menu flag raised when a report closes.
	/// </summary>
	public MenuScene m_manager;
	/// <summary>
	/// Top of the parent chain built in _init: the title, both info bases, the battle and item
	/// bases, the VS animation and the terrain sprite hang from it, and the other objects hang from
	/// those.
	/// </summary>
	public IRes_Object Opponent = new IRes_Object( new Vector3( 0, 0, 0 ), new Vector3( 1f, 1f, 1f ), 0.0f );
	/// <summary>
	/// Five press flags: a touch in _main sets one together with waitanime, the matching effect
	/// animation then runs and is drawn, and the flag is cleared only when that effect reports
	/// isEnd.
	/// </summary>
	public bool gc_c_selfinfo_hensei_button_flage;
	public bool gc_c_userinfo_hensei_button_flage;
	public bool gc_c_battle_button_flage;
	public bool gc_c_item_button1_flage;
	public bool gc_c_item_button2_flage;
	/// <summary>
	/// Replaces the default guidance text while the ticket-shortage caution is open; that caution's
	/// OK callback empties it again.
	/// </summary>
	private string extraText = string.Empty;
	/// <summary>
	/// Slide-in transitions, built in _init and advanced by _inOutAnimetion; _isInOutAnimetionEnd
	/// needs all five to finish.
	/// </summary>
	public IRes_TransAnimeObject gc_c_title_tran;
	public IRes_TransAnimeObject gc_c_self_tran;
	public IRes_TransAnimeObject gc_c_user_tran;
	public IRes_TransAnimeObject gc_c_item_tran;
	public IRes_TransAnimeObject gc_c_battle_tran;
	/// <summary>
	/// The initial strings in these text objects are overwritten by reset_userinfo or
	/// reset_selfinfo during _init.
	/// </summary>
	public IRes_TextObject gc_c_userinfo_userid_t = new IRes_TextObject( new Vector3( 315, 10, 0 ), new Vector3( 1f, 1f, 1f ), 0.0f, "123456789", new Color( 1f, 1f, 1f, 1f ), new Vector2( 10, 10 ) );
	public IRes_TextObject gc_c_userinfo_att_t = new IRes_TextObject( new Vector3( 566, 60, 0 ), new Vector3( 1, 1, 1 ), 0.0f, "999999", new Color( 1f, 1f, 1f, 1f ), new Vector2( 8.0f, 8.0f ), TextAnchor.UpperCenter );
	public IRes_TextObject gc_c_selfinfo_att_t = new IRes_TextObject( new Vector3( 566, 60, 0 ), new Vector3( 1f, 1f, 1f ), 0.0f, "999999", new Color( 1f, 1f, 1f, 1f ), new Vector2( 8, 8 ), TextAnchor.UpperCenter );
	public IRes_TextObject gc_c_selfinfo_def_t = new IRes_TextObject( new Vector3( 566, 84, 0 ), new Vector3( 1f, 1f, 1f ), 0.0f, "999999", new Color( 1f, 1f, 1f, 1f ), new Vector2( 8, 8 ), TextAnchor.UpperCenter );
	public IRes_TextObject gc_c_selfinfo_lv_t = new IRes_TextObject( new Vector3( 391, 60, 0 ), new Vector3( 1f, 1f, 1f ), 0.0f, "999", new Color( 1f, 1f, 1f, 1f ), new Vector2( 8, 8 ), TextAnchor.UpperCenter );
	public IRes_TextObject gc_c_userinfo_def_t = new IRes_TextObject( new Vector3( 566, 84, 0 ), new Vector3( 1, 1, 1 ), 0.0f, "999999", new Color( 1f, 1f, 1f, 1f ), new Vector2( 8, 8 ), TextAnchor.UpperCenter );
	public IRes_TextObject gc_c_userinfo_name_t = new IRes_TextObject( new Vector3( 100, 10, 0 ), new Vector3( 1, 1, 1 ), 0.0f, "ああああああああ", new Color( 1f, 1f, 1f, 1f ), new Vector2( 10, 10 ) );
	public IRes_TextObject gc_c_userinfo_fighttype_t = new IRes_TextObject( new Vector3( 560, 8, 0 ), new Vector3( 1, 1, 1 ), 0.0f, "対戦地形；地上", new Color( 1f, 1f, 1f, 1f ), new Vector2( 10, 10 ), TextAnchor.UpperCenter );
	public IRes_TextObject gc_c_userinfo_msnum_t = new IRes_TextObject( new Vector3( 566, 36, 0 ), new Vector3( 1, 1, 1 ), 0.0f, "6", new Color( 1f, 1f, 1f, 1f ), new Vector2( 8, 8 ), TextAnchor.UpperCenter );
	public IRes_TextObject gc_c_userinfo_lv_t = new IRes_TextObject( new Vector3( 391, 60, 0 ), new Vector3( 1, 1, 1 ), 0.0f, "999", new Color( 1f, 1f, 1f, 1f ), new Vector2( 8, 8 ), TextAnchor.UpperCenter );
	public IRes_TextObject gc_c_userinfo_lvname_t = new IRes_TextObject( new Vector3( 391, 36, 0 ), new Vector3( 1, 1, 1 ), 0.0f, "一等兵", new Color( 1f, 1f, 1f, 1f ), new Vector2( 8, 8 ), TextAnchor.UpperCenter );
	/// <summary>
	/// Drawn as a plain text object only when m_coliseum is 0 or less; otherwise _draw draws
	/// vs_befor and vs_after at this object's position instead.
	/// </summary>
	public IRes_TextObject gc_c_selfinfo_fighttime_t = new IRes_TextObject( new Vector3( 512, 8, 0 ), new Vector3( 1, 1, 1 ), 0.0f, "999", new Color( 1f, 1f, 1f, 1f ), new Vector2( 10, 10 ), TextAnchor.UpperCenter );
	public IRes_TextObject gc_c_selfinfo_gpoint_t = new IRes_TextObject( new Vector3( 665, 8, 0 ), new Vector3( 1, 1, 1 ), 0.0f, "10/10", new Color( 1f, 1f, 1f, 1f ), new Vector2( 10, 10 ), TextAnchor.UpperCenter );
	public IRes_AnimeObject gc_c_title = new IRes_AnimeObject( new Vector3( 0, 0, 0 ), new Vector3( 1, 1, 1 ), 0.0f, "menu/data/anim/gcolo2.bytes", new Color( 1f, 1f, 1f, 1f ), 3, 1f, true );
	public IRes_AnimeObject gc_c_selfinfo_base = new IRes_AnimeObject( new Vector3( 0, 110, 0 ), new Vector3( 1, 1, 1 ), 0.0f, "menu/data/anim/gcolo2.bytes", new Color( 1f, 1f, 1f, 1f ), 1, 1f, true );
	public IRes_TextObject gc_c_selfinfo_name_t = new IRes_TextObject( new Vector3( 100, 10, 0 ), new Vector3( 1, 1, 1 ), 0.0f, "ああああああああ", new Color( 1f, 1f, 1f, 1f ), new Vector2( 10, 10 ) );
	public IRes_TextObject gc_c_selfinfo_userid_t = new IRes_TextObject( new Vector3( 315, 10, 0 ), new Vector3( 1, 1, 1 ), 0.0f, "123456789", new Color( 1f, 1f, 1f, 1f ), new Vector2( 10, 10 ) );
	public IRes_TextObject gc_c_selfinfo_msnum_t = new IRes_TextObject( new Vector3( 566, 36, 0 ), new Vector3( 1, 1, 1 ), 0.0f, "6", new Color( 1f, 1f, 1f, 1f ), new Vector2( 8, 8 ), TextAnchor.UpperCenter );
	public IRes_TextObject gc_c_selfinfo_lvname_t = new IRes_TextObject( new Vector3( 391, 36, 0 ), new Vector3( 1, 1, 1 ), 0.0f, "一等兵", new Color( 1f, 1f, 1f, 1f ), new Vector2( 8, 8 ), TextAnchor.UpperCenter );
	public IRes_AnimeObject gc_c_battle_base = new IRes_AnimeObject( new Vector3( 520, 218, 0 ), new Vector3( 1, 1, 1 ), 0.0f, "menu/data/anim/gcolo2.bytes", new Color( 1f, 1f, 1f, 1f ), 29, 1f, true );
	/// <summary>
	/// Plays when the opponent force button is pressed, at GameParameter.button_effect_speed; the
	/// viewer opens only after it reports isEnd.
	/// </summary>
	public IRes_AnimeObject gc_c_userinfo_hensei_effect = new IRes_AnimeObject( new Vector3( 610, 47, 0 ), new Vector3( 1, 1, 1 ), 0.0f, "menu/data/anim/gcolo2.bytes", new Color( 1f, 1f, 1f, 1f ), 13, GameParameter.button_effect_speed, true );
	public IRes_AnimeObject gc_c_itembase = new IRes_AnimeObject( new Vector3( 0, 215, 0 ), new Vector3( 1, 1, 1 ), 0.0f, "menu/data/anim/gcolo2.bytes", new Color( 1f, 1f, 1f, 1f ), 32, 1f, true );
	public IRes_AnimeObject gc_c_chanligtitle = new IRes_AnimeObject( new Vector3( 420, 73, 0 ), new Vector3( 1f, 1f, 1f ), 0.0f, "menu/data/anim/gcolo2.bytes", new Color( 1f, 1f, 1f, 1f ), 33, 1f, true );
	public IRes_AnimeObject gc_c_selfinfo_hensei_effect = new IRes_AnimeObject( new Vector3( 610, 47, 0 ), new Vector3( 1, 1, 1 ), 0.0f, "menu/data/anim/gcolo2.bytes", new Color( 1f, 1f, 1f, 1f ), 13, GameParameter.button_effect_speed, true );
	public IRes_AnimeObject gc_c_userinfo_base = new IRes_AnimeObject( new Vector3( 0f, 340f, 0.0f ), new Vector3( 1f, 1f, 1f ), 0.0f, "menu/data/anim/gcolo2.bytes", new Color( 1f, 1f, 1f, 1f ), 2, 1f, true );
	public IRes_AnimeObject gc_c_item_button_effect_1 = new IRes_AnimeObject( new Vector3( 0, 0, 0 ), new Vector3( 1, 1, 1 ), 0.0f, "menu/data/anim/gcolo2.bytes", Color.white, 15, GameParameter.button_effect_speed, true );
	/// <summary>
	/// Holds the two item slots; _init creates them at two positions, and their sprites become the
	/// parents of the two item button effects.
	/// </summary>
	QuestUsedItemManager m_itemManager = new QuestUsedItemManager();
	public IRes_AnimeObject gc_c_item_button_effect_2 = new IRes_AnimeObject( new Vector3( 0, 0, 0 ), new Vector3( 1, 1, 1 ), 0.0f, "menu/data/anim/gcolo2.bytes", Color.white, 15, GameParameter.button_effect_speed, true );
	public IRes_AnimeObject gc_c_battle_button_effect = new IRes_AnimeObject( new Vector3( 0, 0, 0 ), new Vector3( 1, 1, 1 ), 0.0f, "menu/data/anim/gcolo2.bytes", new Color( 1f, 1f, 1f, 1f ), 30, GameParameter.button_effect_speed, true );
	public IRes_AnimeObject gc_c_vs_anime = new IRes_AnimeObject( new Vector3( 360, 230, 0 ), new Vector3( 1, 1, 1 ), 0.0f, "menu/data/anim/gcolo2.bytes", new Color( 1f, 1f, 1f, 1f ), 31, 1f, true );
	/// <summary>
	/// Two-digit display of m_chaliging; _draw switches each one's sequence to the digit plus 16,
	/// and gc_c_num2's x position changes with the leading digit.
	/// </summary>
	public IRes_AnimeObject gc_c_num1 = new IRes_AnimeObject( new Vector3( 595, 67, 0 ), new Vector3( 1, 1, 1 ), 0, "menu/data/anim/gcolo2.bytes", new Color( 1, 1, 1, 1 ), 16, 1, true );
	public IRes_AnimeObject gc_c_num2 = new IRes_AnimeObject( new Vector3( 610, 67, 0 ), new Vector3( 1, 1, 1 ), 0, "menu/data/anim/gcolo2.bytes", new Color( 1, 1, 1, 1 ), 16, 1, true );
	public IRes_AnimeObject gc_c_userinfo_title = new IRes_AnimeObject( new Vector3( -20, -30, 0f ), new Vector3( 1f, 1f, 1f ), 0.0f, "menu/data/anim/gcolo2.bytes", new Color( 1f, 1f, 1f, 1f ), 4, 1f, true );
	public IRes_AnimeObject gc_c_backgroud = new IRes_AnimeObject( new Vector3( 0, 0, 0 ), new Vector3( 1f, 1f, 1f ), 0.0f, "menu/data/anim/gcolo2.bytes", Color.white, 0, 1f, true );
	public IRes_AnimeObject gc_c_userinfo_wakaba = new IRes_AnimeObject( new Vector3( 640, 15, 0 ), new Vector3( 1f, 1f, 1f ), 0.0f, "menu/data/anim/beginner.bytes", Color.white, 1, 1f, true );
	/// <summary>
	/// Thumbnail paths for these sprites come from the opponent's leader data (userinfo) or from
	/// the selected force (self), set in reset_userinfo and reset_selfinfo.
	/// </summary>
	public IRes_Sprite gc_c_userinfo_ms = new IRes_Sprite( new Vector3( 10, 41, 0 ), new Vector3( 1f, 1f, 1f ), 0.0f, "tex/tip/unit/mst_0.png", 55, 55, new Color( 1f, 1f, 1f, 1f ), new Vector2( 0f, 0f ), new Vector2( 0f, 0f ), new Vector2( 1f, 1f ) );
	public IRes_Sprite gc_c_userinfo_ch = new IRes_Sprite( new Vector3( 69, 41, 0 ), new Vector3( 1f, 1f, 1f ), 0.0f, "tex/tip/chara/ct_0.png", 55, 55, new Color( 1f, 1f, 1f, 1f ), new Vector2( 0f, 0f ), new Vector2( 0f, 0f ), new Vector2( 1f, 1f ) );
	public IRes_Sprite gc_c_userinfo_sub = new IRes_Sprite( new Vector3( 135, 41, 0 ), new Vector3( 1f, 1f, 1f ), 0.0f, "tex/tip/chara/ct_4.png", 55, 55, new Color( 1f, 1f, 1f, 1f ), new Vector2( 0f, 0f ), new Vector2( 0f, 0f ), new Vector2( 1f, 1f ) );
	public IRes_Sprite gc_c_userinfo_op = new IRes_Sprite( new Vector3( 193, 41, 0 ), new Vector3( 1f, 1f, 1f ), 0.0f, "tex/tip/op/op_0.png", 55, 55, new Color( 1f, 1f, 1f, 1f ), new Vector2( 0f, 0f ), new Vector2( 0f, 0f ), new Vector2( 1f, 1f ) );
	public IRes_Sprite gc_c_selfinfo_ms = new IRes_Sprite( new Vector3( 10, 41, 0 ), new Vector3( 1f, 1f, 1f ), 0.0f, "tex/tip/unit/mst_0.png", 55, 55, new Color( 1f, 1f, 1f, 1f ), new Vector2( 0f, 0f ), new Vector2( 0f, 0f ), new Vector2( 1f, 1f ) );
	public IRes_Sprite gc_c_selfinfo_ch = new IRes_Sprite( new Vector3( 69, 41, 0 ), new Vector3( 1f, 1f, 1f ), 0.0f, "tex/tip/chara/ct_0.png", 55, 55, new Color( 1f, 1f, 1f, 1f ), new Vector2( 0f, 0f ), new Vector2( 0f, 0f ), new Vector2( 1f, 1f ) );
	public IRes_Sprite gc_c_selfinfo_sub = new IRes_Sprite( new Vector3( 135, 41, 0 ), new Vector3( 1f, 1f, 1f ), 0.0f, "tex/tip/chara/ct_4.png", 55, 55, new Color( 1f, 1f, 1f, 1f ), new Vector2( 0f, 0f ), new Vector2( 0f, 0f ), new Vector2( 1f, 1f ) );
	public IRes_Sprite gc_c_selfinfo_op = new IRes_Sprite( new Vector3( 193, 41, 0 ), new Vector3( 1f, 1f, 1f ), 0.0f, "tex/tip/op/op_0.png", 55, 55, new Color( 1f, 1f, 1f, 1f ), new Vector2( 0f, 0f ), new Vector2( 0f, 0f ), new Vector2( 1f, 1f ) );
	/// <summary>
	/// These buttons are never drawn, and only their isTouchUp is used; the battle button's area
	/// sits at 520,218, the rest position of gc_c_battle_base.
	/// </summary>
	public IRes_Button gc_c_selfinfo_hensei_button = new IRes_Button( new Vector3( 610, 157, 0 ), new Vector3( 1f, 1f, 1f ), 0.0f, new Vector2( 110.0f, 40f ), new Vector2( 0f, 0f ), 4, "nopath", 0, 0, false, new Color( 1f, 1f, 1f, 0f ), "nopath" );
	public IRes_Button gc_c_userinfo_hensei_button = new IRes_Button( new Vector3( 610, 377, 0 ), new Vector3( 1f, 1f, 1f ), 0.0f, new Vector2( 110.0f, 40f ), new Vector2( 0f, 0f ), 4, "nopath", 0, 0, false, new Color( 1f, 1f, 1f, 0f ), "nopath" );
	public IRes_Button gc_c_battle_button = new IRes_Button( new Vector3( 520, 218, 0 ), new Vector3( 1f, 1f, 1f ), 0.0f, new Vector2( 200, 116), new Vector2( 0f, 0f ), 4, "nopath", 0, 0, false, new Color( 1f, 1f, 1f, 0f ), string.Empty );
	public IRes_AnimeObject gc_c_itemback_1 = new IRes_AnimeObject( new Vector3( 85, 13, 0 ), new Vector3( 1, 1, 1 ), 0, "menu/data/anim/gcolo2.bytes", new Color( 1, 1, 1, 1 ), 14, 1f, true );
	public IRes_AnimeObject gc_c_itemback_2 = new IRes_AnimeObject( new Vector3( 140, 13, 0 ), new Vector3( 1, 1, 1 ), 0, "menu/data/anim/gcolo2.bytes", new Color( 1, 1, 1, 1 ), 14, 1f, true );
	/// <summary>
	/// Its path is chosen in _init from userinfo.m_rightness 1 to 3; for any other value it keeps
	/// its constructed path. Drawn only once every slide-in transition has ended.
	/// </summary>
	public IRes_Sprite gc_rightness_anim = new IRes_Sprite( new Vector3( 0f, 210f, 0.0f ), new Vector3( 1f, 1f, 1f ), 0.0f, "nopath", 720f, 130f, new Color( 1f, 1f, 1f, 1f ), new Vector2( 0f, 0f ), new Vector2( 0f, 0f ), new Vector2( 1f, 1f ) );
	
	/// <summary>
	/// Blocks new button touches while an effect plays or a battle request is being checked; each
	/// effect branch clears it when its effect ends.
	/// </summary>
	public bool waitanime;
	/// <summary>
	/// Recreated in reset_selfinfo from save data; only its unit count is read here.
	/// </summary>
	protected ColiseumObject.ForceInfo m_info = new ColiseumObject.ForceInfo();
	/// <summary>
	/// Opponent data from the constructor: it fills the opponent panel, gives the terrain index
	/// m_rightness used in stat penalties and the terrain labels, feeds the force viewer, and gives
	/// the matchup target id.
	/// </summary>
	private ColiseumOpponent.OpponentUserInfo userinfo;
	/// <summary>
	/// subself and subuser decide whether the sub-character thumbnails are drawn; each is true when
	/// the matching sub-character id is non-zero.
	/// </summary>
	public bool subself;
	private bool subuser;
	/// <summary>
	/// Both are filled from the get_g_alert_R reply. If either is true when the battle effect ends,
	/// a ColiseumReport is shown instead of the battle checks, and both are reset.
	/// </summary>
	private bool gcm_over_limit_flag;
	private bool gcm_over_validity_flag;
	
	/// <summary>
	/// True from a battle tap until getalertinformation's success or error callback runs; while
	/// true, the ended battle effect keeps returning without acting.
	/// </summary>
	private bool m_connect;
	// Set when the opponent's force viewer closed with "対戦する".
	private bool m_viewerBattle;
	/// <summary>
	/// Set before leaving for the mission list or battle scene; endFunc then calls removeObjectAll
	/// on the manager's object manager.
	/// </summary>
	public bool cleanallobj;
	
	public delegate void CallBack();
	/// <summary>
	/// Deferred action set by the matchup success callback. _main runs it before any button
	/// handling, so the scene change happens from the frame loop; it clears itself after calling
	/// clearAddScene.
	/// </summary>
	CallBack m_call;
	
	/// <summary>
	/// While non-null, the report alone receives input in _main and is drawn last in _draw; it is
	/// dropped when isEnd returns true.
	/// </summary>
	NewColiseumMain.ColiseumReport report;

	/// <summary>
	/// Item slots 0 and 1 hold the chosen item ids, and 0 means empty; slots 2 and 3 are set to 0
	/// in _init and the pickers only ever zero them. The whole array is passed to
	/// BattleColiseumScene.
	/// </summary>
	int[] item_id = new int[ 4 ];

	/// <summary>
	/// Attack and defence penalty totals from reset_selfinfo; a non-zero value switches _draw from
	/// the plain stat text to the two-coloured value with its penalty.
	/// </summary>
	int def_atk = 0;
	int def_def = 0;

	/// <summary>
	/// The white base value and the red "(-n)" suffix, built by reset_selfinfo only when a penalty
	/// exists, then drawn side by side with a black shadow.
	/// </summary>
	IResFontSystem.IResStringData atk_nomral = new IResFontSystem.IResStringData();
	IResFontSystem.IResStringData def_nomral = new IResFontSystem.IResStringData();
	IResFontSystem.IResStringData atk_down = new IResFontSystem.IResStringData();
	IResFontSystem.IResStringData def_down = new IResFontSystem.IResStringData();

	/// <summary>
	/// Ticket count pieces: "n→" in white and n-1 in red, built when m_coliseum is above 0.
	/// </summary>
	IResFontSystem.IResStringData vs_befor = new IResFontSystem.IResStringData();
	IResFontSystem.IResStringData vs_after = new IResFontSystem.IResStringData();

	/// <summary>
	/// Only stores the scene and the opponent; all object setup waits for _init.
	/// </summary>
	public ColiseumConform( MenuScene _manager, ColiseumOpponent.OpponentUserInfo _userinfo )
	{
		this.m_manager = _manager;
		this.userinfo = _userinfo;
	}

	public override void _init()
	{
		LocalSaveData.Menustate = LocalSaveData.MenuState.NOCHECK;
		
		// Each transition pairs key times 0 and 20 with a start and an end position. The title
		// drops from y -150, the self and item panels enter from x -720, the opponent panel from x
		// 720, and the battle base from x 1240 to 520.
		this.gc_c_title_tran = new IRes_TransAnimeObject( IRes_Animetion.PlayType.Normal, GameParameter.move_speed, this.gc_c_title, 0, new float[ 2 ]
			{
				0f,
				20f
			},
			new UnityEngine.Vector3[ 2 ]
			{
				new UnityEngine.Vector3( 0.0f, -150f, 0.0f ),
				UnityEngine.Vector3.zero
			}
		);
		this.gc_c_self_tran = new IRes_TransAnimeObject( IRes_Animetion.PlayType.Normal, GameParameter.move_speed, this.gc_c_selfinfo_base, 0, new float[ 2 ]
			{
				  0f,
				20f
			},
			new UnityEngine.Vector3[] {
				new UnityEngine.Vector3( -720, 110, 0 ),
				new UnityEngine.Vector3( 0, 110, 0 )
			}
		);
		this.gc_c_item_tran = new IRes_TransAnimeObject( IRes_Animetion.PlayType.Normal, GameParameter.move_speed, this.gc_c_itembase, 0, new float[ 2 ]
			{
				  0.0f,
				20f
			},
			new UnityEngine.Vector3[] {
				new UnityEngine.Vector3( -720, 215, 0 ),
				new UnityEngine.Vector3( 0, 215, 0 ) 
			}
		);
		this.gc_c_user_tran = new IRes_TransAnimeObject( IRes_Animetion.PlayType.Normal, GameParameter.move_speed, this.gc_c_userinfo_base, 0, new float[] {
				0.0f,
				20f
			},
			new UnityEngine.Vector3[] {
				new UnityEngine.Vector3( 720, 330, 0 ),
				new UnityEngine.Vector3( 0, 330, 0 ) 
			}
		);
		this.gc_c_battle_tran = new IRes_TransAnimeObject( IRes_Animetion.PlayType.Normal, GameParameter.move_speed, this.gc_c_battle_base, 0, new float[] {
				0.0f,
				20f
			}, 
			new UnityEngine.Vector3[] {
				new UnityEngine.Vector3( 1240, 218, 0 ),
				new UnityEngine.Vector3( 520, 218, 0 )
			}
		);
		
		// Must run before the effect roots are set below, because GetItem(0) and GetItem(1) return
		// the slots created here from these two positions.
		m_itemManager.CreateItem( new Vector2[] {
				new Vector2( 85, 13 ), 
				new Vector2( 140, 13 ) 
			} 
		);
		
		// Parent links: each text and thumbnail hangs on its info base, the bases hang on
		// Opponent, the digits and challenge title on gc_c_title, and the item effects on the item
		// sprites. Moving a base through its transition therefore carries everything attached to
		// it.
		this.gc_c_userinfo_userid_t.root = this.gc_c_userinfo_base;
		this.gc_c_userinfo_att_t.root = this.gc_c_userinfo_base;
		this.gc_c_selfinfo_att_t.root = this.gc_c_selfinfo_base;
		this.gc_c_selfinfo_def_t.root = this.gc_c_selfinfo_base;
		this.gc_c_selfinfo_lv_t.root = this.gc_c_selfinfo_base;
		this.gc_c_userinfo_def_t.root = this.gc_c_userinfo_base;
		this.gc_c_userinfo_name_t.root = this.gc_c_userinfo_base;
		this.gc_c_userinfo_fighttype_t.root = this.gc_c_userinfo_base;
		this.gc_c_userinfo_msnum_t.root = this.gc_c_userinfo_base;
		this.gc_c_userinfo_lv_t.root = this.gc_c_userinfo_base;
		this.gc_c_userinfo_lvname_t.root = this.gc_c_userinfo_base;
		this.gc_c_selfinfo_fighttime_t.root = this.gc_c_selfinfo_base;
		this.gc_c_selfinfo_gpoint_t.root = this.gc_c_selfinfo_base;
		this.gc_c_title.root = this.Opponent;
		this.gc_c_selfinfo_base.root = this.Opponent;
		this.gc_c_selfinfo_name_t.root = this.gc_c_selfinfo_base;
		this.gc_c_selfinfo_userid_t.root = this.gc_c_selfinfo_base;
		this.gc_c_selfinfo_msnum_t.root = this.gc_c_selfinfo_base;
		this.gc_c_selfinfo_lvname_t.root = this.gc_c_selfinfo_base;
		this.gc_c_battle_base.root = this.Opponent;
		this.gc_c_userinfo_hensei_effect.root = this.gc_c_userinfo_base;
		this.gc_c_itembase.root = this.Opponent;
		this.gc_c_chanligtitle.root = this.gc_c_title;
		this.gc_c_selfinfo_hensei_effect.root = this.gc_c_selfinfo_base;
		this.gc_c_userinfo_base.root = this.Opponent;
		this.gc_c_battle_button_effect.root = this.gc_c_battle_base;
		this.gc_c_vs_anime.root = this.Opponent;
		this.gc_c_num1.root = this.gc_c_title;
		this.gc_c_num2.root = this.gc_c_title;
		this.gc_c_userinfo_title.root = this.gc_c_userinfo_base;
		this.gc_c_userinfo_ms.root = this.gc_c_userinfo_base;
		this.gc_c_userinfo_ch.root = this.gc_c_userinfo_base;
		this.gc_c_userinfo_op.root = this.gc_c_userinfo_base;
		this.gc_c_userinfo_sub.root = this.gc_c_userinfo_base;
		this.gc_c_selfinfo_ms.root = this.gc_c_selfinfo_base;
		this.gc_c_userinfo_wakaba.root = this.gc_c_userinfo_base;
		this.gc_c_selfinfo_ch.root = this.gc_c_selfinfo_base;
		this.gc_c_selfinfo_op.root = this.gc_c_selfinfo_base;
		this.gc_c_selfinfo_sub.root = this.gc_c_selfinfo_base;
		this.gc_c_item_button_effect_1.root = m_itemManager.GetItem( 0 ).GetSprite();
		this.gc_c_item_button_effect_2.root = m_itemManager.GetItem( 1 ).GetSprite();
		this.gc_c_itemback_1.root = this.gc_c_itembase;
		this.gc_c_itemback_2.root = this.gc_c_itembase;
		gc_rightness_anim.root = this.Opponent;
		
		// Attaches the item slots to the item base, so they slide in with gc_c_item_tran.
		m_itemManager.SetParent( gc_c_itembase );
		
		// reset_selfinfo reads userinfo.m_rightness for its penalty check, so the constructor's
		// userinfo must be set. This first setupItem sees only zeroed ids; the call at the end
		// runs again after the saved choices are loaded.
		reset_selfinfo( LocalSaveData.m_selectForceOffset );
		reset_userinfo();
		setupItem();
		
		// Values 1, 2 and 3 choose a terrain texture; any other value leaves the constructed path.
		if (userinfo.m_rightness == 1) {
			gc_rightness_anim.path = GameResourcesRoot.TEXTURE_PATH + "quest/terrain2_01.png";
		} else if (userinfo.m_rightness == 2) {
			gc_rightness_anim.path = GameResourcesRoot.TEXTURE_PATH + "quest/terrain2_02.png";
		} else if (userinfo.m_rightness == 3) {
			gc_rightness_anim.path = GameResourcesRoot.TEXTURE_PATH + "quest/terrain2_03.png";
		}

		// Restores the item choices saved by the last startBattle; the following setupItem zeroes
		// any that the user no longer holds.
		item_id[0] = LocalSaveData.m_gc_useItemId[0];
		item_id[1] = LocalSaveData.m_gc_useItemId[1];
		item_id[2] = 0;
		item_id[3] = 0;
		
		setupItem();
	}

	/// <summary>
	/// Plays the screen's idle animations, then handles at most one kind of pending work: an open
	/// report, the deferred m_call, the active press effect, or else new touches. Each earlier
	/// branch returns before the touch code runs.
	/// </summary>
	public override void _main( IResInput input )
	{
		// These animations advance every frame, even while a report or a press effect holds the
		// rest of the method.
		gc_c_userinfo_wakaba.main(null);
		this.gc_c_title.main(null);
		this.gc_c_selfinfo_base.main(null);
		this.gc_c_battle_base.main(null);
		this.gc_c_itembase.main(null);
		this.gc_c_chanligtitle.main(null);
		this.gc_c_userinfo_base.main(null);
		this.gc_c_vs_anime.main(null);
		this.gc_c_num1.main(null);
		this.gc_c_num2.main(null);
		this.gc_c_userinfo_title.main(null);

		if (report != null)
		{
			report.main(input);
			if (report.isEnd())
			{
				report = null;
				// Raises the menu scene's on_menu flag once the report ends. The battle flag is
				// still set, so the next frame re-enters the battle branch with the over flags
				// cleared and goes on to the ticket checks.
				m_manager.on_menu = true;
			}
			return;
		}
		
		if (m_call != null) {
			m_call();
			return;
		}

		// Runs the battle effect, then decides what the tap leads to once the effect has ended and
		// the alert request has answered.
		if (this.gc_c_battle_button_flage)
		{
			this.gc_c_battle_button_effect.main(null);
			if (this.gc_c_battle_button_effect.isEnd())
			{
				// Still waiting for getalertinformation; both its callbacks clear m_connect.
				if (m_connect) {
					return;
				}
				
				if (gcm_over_limit_flag || gcm_over_validity_flag)
				{
					report = new NewColiseumMain.ColiseumReport(0, false, false, gcm_over_limit_flag, gcm_over_validity_flag);
					report.init();
					
					gcm_over_limit_flag = false;
					gcm_over_validity_flag = false;
					return;
				}
				
				this.waitanime = false;
				this.gc_c_battle_button_flage = false;
				this.gc_c_battle_button_effect.reset();

				// Checks run in order: no tickets shows a caution, a cost error shows COST_OVER,
				// and zero challenge missions asks the player first. Only when all three pass does
				// startBattle run directly.
				if (GlobalDatas.m_userdata.m_coliseum <= 0) {
					extraText = "画面をタッチしてください。";
					CautionObjectOk.CallBack okbutton = delegate() {
						extraText = string.Empty;
					};
					CautionObjectOk.createAddObject( okbutton, new IResFontSystem.IResStringData[] {
						IResFontSystem.IResStringData.createObject( "Ｇコロシアムチケットが不足しています。", 1, Color.white ),
					} );
				} else if ( ForceBrigade.ErrorChecker.isCostError( LocalSaveData.m_selectForceOffset ) ) {
					IResFontSystem.IResStringData[] data = new IResFontSystem.IResStringData[] {
						GameParameter.T( COST_OVER, 1, Color.white )
					};
					CautionObjectOk.CallBack okbutton = delegate() {
						MenuScene.m_instance.m_cautionObject = null;
					};
					CautionObjectOk.createAddObject( okbutton, data );
				} else if ( GlobalDatas.m_userdata.m_chaliging == 0 ) {
					// The first callback leaves for the mission list and marks all objects for
					// removal; the second starts the battle anyway.
					Caution_Noticket.CreateObj( delegate()
					{
						cleanallobj = true;
						m_manager.addSubScene( new MissionListScene( this.m_manager ) );
					}, delegate()
					{
						startBattle();
					});
				} else {
					startBattle();
				}
			}
			return;
		}

		// When the effect ends, opens force editing on the selected force with the opponent's
		// terrain; its callback runs reset_selfinfo, so totals, penalties and thumbnails reflect
		// the edit.
		if ( gc_c_selfinfo_hensei_button_flage ) {
			this.gc_c_selfinfo_hensei_effect.main( null );
			if ( this.gc_c_selfinfo_hensei_effect.isEnd() ) {
				this.waitanime = false;
				this.gc_c_selfinfo_hensei_button_flage = false;
				this.gc_c_selfinfo_hensei_effect.reset();
				
				ForceEidt ef =new ForceEidt( LocalSaveData.m_selectForceOffset, true, true, false, (byte)userinfo.m_rightness, 
					(() => {
						reset_selfinfo( LocalSaveData.m_selectForceOffset );
					} )
				);
				
				MenuScene.m_instance.addGGeneObject(ef);
			}
			return;
		}

		// When the effect ends, opens the viewer with the opponent's full force data; the terrain
		// label is looked up from m_rightness, so values outside 0 to 3 throw
		// IndexOutOfRangeException.
		if ( this.gc_c_userinfo_hensei_button_flage ) {
			this.gc_c_userinfo_hensei_effect.main( null );
			if ( this.gc_c_userinfo_hensei_effect.isEnd() ) {
				this.waitanime = false;
				this.gc_c_userinfo_hensei_button_flage = false;
				this.gc_c_userinfo_hensei_effect.reset();

				string[] typename = new string[] { string.Empty, "宇宙", "地上", "水中" };
				ForceViewer obj = ForceViewer.createObject (
					userinfo.unit_appli_item_ids,
					userinfo.unit_levels,
					userinfo.character_appli_item_ids,
					userinfo.character_levels,
					userinfo.ship_appli_item_id,
					userinfo.ship_level,
					userinfo.ship_option_part_appli_item_id,
					userinfo.ship_character_appli_item_id,
					userinfo.ship_character_level,
					userinfo.option_part_appli_item_ids,
					ForceViewer.FROMTYPE.FROMCOLISEUM,
					userinfo.m_name,
					userinfo.m_id.ToString(),
					typename[userinfo.m_rightness],
					userinfo.wakaba_mark,
					0f,
					0L,
					0
				);
				// "対戦する" in the viewer starts the battle as the battle button does.
				obj.set_gcCallback( ( battle ) => { m_viewerBattle = battle; } );
				MenuScene.m_instance.addGGeneObject( obj );
			}
			return;
		}
		
		// When the effect ends, opens the item list for slot 0. The chosen id goes into slot 0,
		// and any other slot whose id has the same value divided by 100 is cleared. Example:
		// choosing 1203 while slot 1 holds 1250 gives 12 for both, so slot 1 becomes 0.
		if ( gc_c_item_button1_flage ) {
			this.gc_c_item_button_effect_1.main( null );
			if ( this.gc_c_item_button_effect_1.isEnd() ) {
				this.waitanime = false;
				this.gc_c_item_button1_flage = false;
				this.gc_c_item_button_effect_1.reset();

				
				ForceListObject_overlap obj = new ForceListObject_overlap( MenuScene.m_instance, 0, 0, 0, 0, 1, 7 );
				obj.obj.setUpItemList( item_id, 0 );
				obj.obj.setCallBack(delegate(string id)
				{
					// int.Parse throws FormatException if the list returns a non-numeric id.
					item_id[0] = int.Parse(id);
					for (int i = 0;i < item_id.Length ;i++){
						if (i == 0){
							continue;
						}
						if (item_id[0]/100 == item_id[i]/100){
							item_id[i] = 0;
						}
					}
					// Re-checks owned counts and passes the updated ids to the item manager.
					setupItem();
				});
				MenuScene.m_instance.addGGeneObject( obj );
				
				IResSceneManager.m_soundManager.playSe( GameParameter.createSePath( 4 ), 0 );
			}
			return;
		}

		// Same flow as slot 0, but the choice goes into slot 1 and the other slots are cleared
		// against item_id[1]/100.
		if ( gc_c_item_button2_flage ) {
			this.gc_c_item_button_effect_2.main( null );
			if ( this.gc_c_item_button_effect_2.isEnd() ) {
				this.waitanime = false;
				this.gc_c_item_button2_flage = false;
				this.gc_c_item_button_effect_2.reset();

				ForceListObject_overlap obj = new ForceListObject_overlap( MenuScene.m_instance, 0, 0, 0, 0, 1, 7 );
				obj.obj.setUpItemList( item_id, 1 );
				obj.obj.setCallBack(delegate(string id)
				{
					item_id[1] = int.Parse(id);
					for (int i = 0;i < item_id.Length ;i++){
						if (i == 1){
							continue;
						}
						if (item_id[1]/100 == item_id[i]/100){
							item_id[i] = 0;
						}
					}
					setupItem();
				});
				MenuScene.m_instance.addGGeneObject( obj );
				
				IResSceneManager.m_soundManager.playSe( GameParameter.createSePath( 4 ), 0 );
			}
			return;
		}

		// A battle request from the force viewer counts as a tap, but both wait until waitanime is
		// false; a pending m_viewerBattle stays set until then.
		if ( ( gc_c_battle_button.isTouchUp( input ) || m_viewerBattle ) && !this.waitanime ) {
			m_viewerBattle = false;
			
			AutoSortieManager manager = AutoSortieManager.GetInstance ();
			// If automatic sortie is running for the selected force, only a caution is shown and
			// no flag is set.
			if (manager.IsForceAutoSortieRunning ((byte)LocalSaveData.m_selectForceOffset)) {
				AutoSortieManager.CreateQuestProgressionNotCaution ();
				return;
			}
			
			// Sets m_connect before connectStart, so the battle branch cannot act until the alert
			// reply arrives.
			this.gc_c_battle_button_flage = true;
			m_connect = true;
			this.waitanime = true;

			MenuScene.m_instance.connectStart( new NetworkThreadObject[]{
				getalertinformation(NetworkSetting.IS_DUMMY_CONNECT_COLISENUM),
			});
		}

		// Each of these checks requires waitanime to be false, and any press sets it, so at most
		// one of them starts per frame.
		if ( this.gc_c_selfinfo_hensei_button.isTouchUp( input ) && !this.waitanime ) {
			this.gc_c_selfinfo_hensei_button_flage = true;
			this.waitanime = true;
		}
		if ( this.gc_c_userinfo_hensei_button.isTouchUp( input ) && !this.waitanime ) {
			this.gc_c_userinfo_hensei_button_flage = true;
			this.waitanime = true;
		}
		
		// TouchUpCall returns the touched slot index; any value other than 0 or 1 is ignored.
		if( !waitanime ){
			int n = m_itemManager.TouchUpCall( input );
			switch( n ){
			case 0: 
				this.gc_c_item_button1_flage = true;
				this.waitanime = true;
				break;
			case 1:
				this.gc_c_item_button2_flage = true;
				this.waitanime = true;
				break;
			}
		}
	}

	/// <summary>
	/// Draws the screen in call order: background, terrain, texts, bases, stats, digits, items,
	/// thumbnails, press effects, VS animation, the beginner mark, and the report last.
	/// </summary>
	public override void _draw()
	{
		this.gc_c_backgroud.draw();
		
		// The terrain sprite and the VS animation appear only after every slide-in transition has
		// finished.
		if ( _isInOutAnimetionEnd() ) {
			gc_rightness_anim.draw();
		}
		
		this.gc_c_userinfo_userid_t.draw();
		this.gc_c_userinfo_att_t.draw();
		this.gc_c_selfinfo_lv_t.draw();
		this.gc_c_userinfo_def_t.draw();
		this.gc_c_userinfo_name_t.draw();
		this.gc_c_userinfo_fighttype_t.draw();
		this.gc_c_userinfo_msnum_t.draw();
		this.gc_c_userinfo_lv_t.draw();
		this.gc_c_userinfo_lvname_t.draw();
		this.gc_c_selfinfo_gpoint_t.draw();
		this.gc_c_title.draw();
		this.gc_c_selfinfo_base.draw();
		this.gc_c_selfinfo_name_t.draw();
		this.gc_c_selfinfo_userid_t.draw();
		this.gc_c_selfinfo_msnum_t.draw();
		this.gc_c_selfinfo_lvname_t.draw();
		this.gc_c_battle_base.draw();
		this.gc_c_itembase.draw();
		this.gc_c_chanligtitle.draw();
		this.gc_c_userinfo_base.draw();
		this.gc_c_itemback_1.draw();
		this.gc_c_itemback_2.draw();

		// When there is a penalty, the shadow text is drawn 1 pixel offset in black, then the
		// coloured pieces. The pieces store one tenth of the fitted size, so size*10 restores it;
		// for example, a fitted size 8 is stored as 0.8 and drawn at 8.
		if( def_atk == 0 ){
			this.gc_c_selfinfo_att_t.draw();
		} else {
			Vector3 v = gc_c_selfinfo_att_t.getPos();
			IRes2DManager.drawText( atk_nomral.str + atk_down.str, v.x + 1 , v.y + 1, v.z , Color.black, atk_nomral.size * 10, atk_nomral.size * 10, TextAnchor.UpperCenter );
			IRes2DManager.drawText( v.x, v.y, v.z, TextAnchor.UpperCenter, atk_nomral, atk_down );
		}
		
		if( def_def == 0 ){
			this.gc_c_selfinfo_def_t.draw();
		} else {
			Vector3 v = gc_c_selfinfo_def_t.getPos();
			IRes2DManager.drawText( def_nomral.str + def_down.str, v.x + 1 , v.y + 1, v.z , Color.black, def_nomral.size * 10, def_nomral.size * 10, TextAnchor.UpperCenter );
			IRes2DManager.drawText( v.x, v.y, v.z, TextAnchor.UpperCenter, def_nomral, def_down );
		}
		
		// With tickets above 0, the "before→after" text uses the fight-time object's position;
		// otherwise that object's own text "0" is drawn.
		if ( GlobalDatas.m_userdata.m_coliseum > 0 ) {
			Vector3 v = gc_c_selfinfo_fighttime_t.getPos();
			IRes2DManager.drawText( vs_befor.str + vs_after.str, v.x + 1 , v.y + 1, v.z , Color.black, vs_befor.size * 10, vs_befor.size * 10, TextAnchor.UpperCenter );
			IRes2DManager.drawText( v.x, v.y, v.z, TextAnchor.UpperCenter, vs_befor, vs_after );
			
		} else {
			this.gc_c_selfinfo_fighttime_t.draw();
		}
		
		// The challenge count is formatted with "D2", so 7 becomes "07": gc_c_num1 gets sequence
		// 16 and gc_c_num2 gets sequence 23. The sequence is changed only when it differs, to
		// avoid restarting it every frame.
		char[] num = GlobalDatas.m_userdata.m_chaliging.ToString( "D2" ).ToCharArray();
		if (gc_c_num1.anim.GetSeqIndex() != int.Parse( num[0].ToString())+16) {
			gc_c_num1.anim.ChangeSeq( (short)(int.Parse( num[0].ToString())+16) );
			gc_c_num1.anim.Update();
		}
		if (gc_c_num2.anim.GetSeqIndex() != int.Parse( num[1].ToString())+16) {
			gc_c_num2.anim.ChangeSeq( (short)(int.Parse( num[1].ToString())+16) );
			gc_c_num2.anim.Update();
		}
		// A leading zero shows as sequence 16. In that case only the second digit is drawn, moved
		// to x 602; otherwise both are drawn, with the second at 610.
		if (gc_c_num1.anim.GetSeqIndex() == 16) {
			if (gc_c_num2.pos.x != 602) {
				gc_c_num2.pos = new Vector3( 602, 67, 0 );
			}
			gc_c_num2.draw();
		} else {
			if (gc_c_num2.pos.x != 610) {
				gc_c_num2.pos = new Vector3( 610, 67, 0 );
			}
			gc_c_num1.draw();
			gc_c_num2.draw();
		}
		gc_c_userinfo_title.draw();
		
		// Only non-empty slots are drawn; setupItem zeroes slots the user does not hold.
		if ( item_id[0] != 0 ) {
			m_itemManager.Draw( 0 );
		}
		if ( item_id[1] != 0 ) {
			m_itemManager.Draw( 1 );
		}
		
		this.gc_c_userinfo_ms.draw();
		this.gc_c_userinfo_ch.draw();
		this.gc_c_userinfo_op.draw();
		if ( subuser ) {
			this.gc_c_userinfo_sub.draw();
		}
		this.gc_c_selfinfo_ms.draw();
		this.gc_c_selfinfo_ch.draw();
		this.gc_c_selfinfo_op.draw();
		if ( subself ) {
			this.gc_c_selfinfo_sub.draw();
		}

		// Each press effect is drawn only while its flag is set.
		if ( gc_c_item_button1_flage ) {
			this.gc_c_item_button_effect_1.draw();
		}
		if ( gc_c_item_button2_flage ) {
			this.gc_c_item_button_effect_2.draw();
		}
		
		if ( gc_c_selfinfo_hensei_button_flage ) {
			gc_c_selfinfo_hensei_effect.draw();
		}
		if ( gc_c_userinfo_hensei_button_flage ) {
			gc_c_userinfo_hensei_effect.draw();
		}
		if ( gc_c_battle_button_flage ) {
			gc_c_battle_button_effect.draw();
		}		
		
		if ( _isInOutAnimetionEnd() ) {
			gc_c_vs_anime.draw();
		}
		
		if ( userinfo.wakaba_mark ) {
			gc_c_userinfo_wakaba.draw();
		}
		
		if ( report != null ) {
			report.draw();
		}
	}
	
	/// <summary>
	/// For slots 0 and 1, looks up the user's saved item. A slot whose item is missing or has a
	/// count of 0 is set to 0; otherwise its count goes to the manager. The ids are then passed on
	/// in one call.
	/// </summary>
	void setupItem()
	{
		for (int i = 0;i < 2 ;i++){
			ItemData data = GlobalDatas.m_userdata.searchItemIDItemSaveData( item_id[i] );
			if ( data == null || data.m_num == 0 ) {
				item_id[i] = 0;
			} else {
				m_itemManager.SetItemNum( i, data.m_num );
			}
		}
		m_itemManager.SetItemId( item_id );
	}

	/// <summary>
	/// Rebuilds the self panel from force slot index: slot 0 supplies the leader thumbnails, slots
	/// 0 to 6 are summed for attack and defence, and units BattleMath rejects for the opponent's
	/// terrain add half their stats to the penalty.
	/// </summary>
	private void reset_selfinfo( int index )
	{
		int att = 0;
		int def = 0;
		def_atk = 0;
		def_def = 0;
		
		// A new ForceInfo is built from save data each time, so the unit count follows edits made
		// in ForceEidt.
		this.m_info = new ColiseumObject.ForceInfo();
		this.m_info.initSaveData();
		MachineParameter p = MachineParameter.createObject( 0, index );

		gc_c_selfinfo_ms.path = GameParameter.createUnitThumbnailPath( p.m_unit.getID(), true );
		gc_c_selfinfo_op.path = GameParameter.createOptionPartThumbnailPath( p.m_part.getID(), true );
		gc_c_selfinfo_ch.path = GameParameter.createCharaThumbnailPath( p.m_chara.getID(), true, false );
		gc_c_selfinfo_sub.path = GameParameter.createCharaThumbnailPath( p.m_chara_sub1.getID(), true, true );
		gc_c_selfinfo_lv_t.text = ColosseumParam.getClassLevel( GlobalDatas.m_userdata.m_colosseum_level ) .ToString();
		gc_c_selfinfo_lvname_t.text = ColosseumParam.getClassName( GlobalDatas.m_userdata.m_colosseum_level );
		// The font size comes from getStringSafeSize_Width with base 8 and width 70; names use
		// base 10 and width 170, and user ids use width 110.
		gc_c_selfinfo_lvname_t.font.Set( IRes2DManager.getStringSafeSize_Width( gc_c_selfinfo_lvname_t.text, 8, 70 ), 8 );
		gc_c_selfinfo_msnum_t.text = m_info.getUnitNum().ToString();
		gc_c_selfinfo_name_t.text = GlobalDatas.m_userdata.m_userName;
		gc_c_selfinfo_name_t.font.Set( IRes2DManager.getStringSafeSize_Width( gc_c_selfinfo_name_t.text, 10, 170 ), 10 );
		gc_c_selfinfo_userid_t.text = LocalSaveData.getUserID().ToString();
		gc_c_selfinfo_userid_t.font.Set( IRes2DManager.getStringSafeSize_Width( gc_c_selfinfo_userid_t.text, 10, 110 ), 10 );
		gc_c_selfinfo_gpoint_t.text = string.Format("{0}/10",GlobalDatas.m_userdata.m_gpoint.ToString());
		
		// A sub-character id of 0 hides the sub thumbnail.
		if ( p.m_chara_sub1.getID() == 0 ) {
			subself = false;
		} else {
			subself = true;
		}

		// Slots without a unit are skipped. Example: power 1501 and defence 901 on a unit whose
		// terrain check returns 0 add 750 and 450 to the penalties through integer division.
		for ( int i = 0; i < 7; i++ )
		{
			MachineParameter param = MachineParameter.createObject( i, index );

			if ( ! param.isUnit() )
			{
				continue;
			}

			att += param.getPower();
			def += param.getDefence();
			
			if (BattleMath.isRightness( param, (byte)userinfo.m_rightness ) == 0) {
				def_atk += param.getPower() / 2;
				def_def += param.getDefence() / 2;
			}
		}
		float ft1_len = 0;
		float ft2_len = 0;

		gc_c_selfinfo_def_t.text = def.ToString();
		gc_c_selfinfo_att_t.text = att.ToString();
		// With a penalty, the size is fitted to the combined text, for example "3200(-750)", and
		// one tenth of it is stored in both pieces for _draw.
		if (def_atk == 0) {
			gc_c_selfinfo_att_t.font.Set( IRes2DManager.getStringSafeSize_Width( gc_c_selfinfo_att_t.text, 8, 70 ), 8 );
		} else {
			ft1_len = IRes2DManager.getStringSafeSize_Width( (gc_c_selfinfo_att_t.text + "(-" + def_atk + ")"), 8, 70 );
			atk_down = IResFontSystem.IResStringData.createObject( "(-" + def_atk.ToString() + ")", ft1_len*0.1f, Color.red );
			atk_nomral = IResFontSystem.IResStringData.createObject( gc_c_selfinfo_att_t.text, ft1_len*0.1f, Color.white );
		}
		if (def_def == 0) {
			gc_c_selfinfo_def_t.font.Set( IRes2DManager.getStringSafeSize_Width( gc_c_selfinfo_def_t.text, 8, 70 ), 8 );
		} else {
			ft2_len = IRes2DManager.getStringSafeSize_Width( (gc_c_selfinfo_def_t.text + "(-" + def_def + ")"), 8, 70 );
			def_down = IResFontSystem.IResStringData.createObject( "(-" + def_def.ToString() + ")", ft2_len*0.1f, Color.red );
			def_nomral = IResFontSystem.IResStringData.createObject( gc_c_selfinfo_def_t.text, ft2_len*0.1f, Color.white );
		}
		// Example: 3 tickets gives "3→2"; vs_befor holds "3→" in white and vs_after "2" in red,
		// both sized from the full text at base 10 and width 70.
		if (GlobalDatas.m_userdata.m_coliseum > 0) {
			gc_c_selfinfo_fighttime_t.text = string.Format( "{0}→{1}", GlobalDatas.m_userdata.m_coliseum, GlobalDatas.m_userdata.m_coliseum - 1 ); 
			float ft3_len = 0;
			ft3_len = IRes2DManager.getStringSafeSize_Width( gc_c_selfinfo_fighttime_t.text, 10, 70 );
			vs_befor = IResFontSystem.IResStringData.createObject( string.Format( "{0}→", GlobalDatas.m_userdata.m_coliseum ), ft3_len*0.1f, Color.white );
			vs_after = IResFontSystem.IResStringData.createObject( (GlobalDatas.m_userdata.m_coliseum - 1).ToString(), ft3_len*0.1f, Color.red );
		} else {
			gc_c_selfinfo_fighttime_t.text = "0";
		}
	}

	/// <summary>
	/// Copies the opponent's leader thumbnails, class, counts, stats, name, id and terrain into the
	/// opponent panel. m_rightness indexes the four-entry label table, so it must be 0 to 3.
	/// </summary>
	private void reset_userinfo()
	{
		gc_c_userinfo_ms.path = GameParameter.createUnitThumbnailPath( userinfo.m_leader_ms, true );
		gc_c_userinfo_op.path = GameParameter.createOptionPartThumbnailPath( userinfo.m_leader_op, true );
		gc_c_userinfo_ch.path = GameParameter.createCharaThumbnailPath( userinfo.m_leader_chr, true, false );
		gc_c_userinfo_sub.path = GameParameter.createCharaThumbnailPath( userinfo.m_leader_sub, true, true );
		gc_c_userinfo_lv_t.text = userinfo.m_class.ToString();
		gc_c_userinfo_lvname_t.text = userinfo.m_classname;
		gc_c_userinfo_lvname_t.font.Set( IRes2DManager.getStringSafeSize_Width( gc_c_userinfo_lvname_t.text, 8, 70 ), 8 );
		gc_c_userinfo_msnum_t.text = userinfo.m_num.ToString();
		gc_c_userinfo_def_t.text = userinfo.m_def.ToString();
		gc_c_userinfo_def_t.font.Set( IRes2DManager.getStringSafeSize_Width( gc_c_userinfo_def_t.text, 8, 70 ), 8 );
		gc_c_userinfo_att_t.text = userinfo.m_attack.ToString();
		gc_c_userinfo_att_t.font.Set( IRes2DManager.getStringSafeSize_Width( gc_c_userinfo_att_t.text, 8, 70 ), 8 );
		gc_c_userinfo_name_t.text = userinfo.m_name;
		gc_c_userinfo_name_t.font.Set( IRes2DManager.getStringSafeSize_Width( gc_c_userinfo_name_t.text, 10, 170 ), 10 );
		gc_c_userinfo_userid_t.text = userinfo.m_id.ToString();
		gc_c_userinfo_userid_t.font.Set( IRes2DManager.getStringSafeSize_Width( gc_c_userinfo_userid_t.text, 10, 110 ), 10 );
		
		string[] typename = new string[]{ string.Empty, "宇宙", "地上", "水中" };
		gc_c_userinfo_fighttype_t.text = typename[userinfo.m_rightness];
		
		if( userinfo.m_leader_sub == 0 ){
			subuser = false;
		} else {
			subuser = true;
		}
	}
	
	/// <summary>
	/// Advances all five slide-in transitions one step.
	/// </summary>
	public override void _inOutAnimetion()
	{
		this.gc_c_title_tran.update();
		this.gc_c_self_tran.update();
		this.gc_c_user_tran.update();
		this.gc_c_item_tran.update();
		this.gc_c_battle_tran.update();
	}
	
	/// <summary>
	/// True only when all five transitions report isEnd.
	/// </summary>
	public override bool _isInOutAnimetionEnd()
	{
		{
			if (
				this.gc_c_title_tran.isEnd()
				&& this.gc_c_self_tran.isEnd()
				&& this.gc_c_user_tran.isEnd()
				&& this.gc_c_item_tran.isEnd()
				&& this.gc_c_battle_tran.isEnd()
			) {
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Sets all five transitions to mode 1 and clears their end flags, so _isInOutAnimetionEnd
	/// stays false until they finish again; the base class then runs its own start.
	/// </summary>
	public override void _addSceneAnimeStartFunc()
	{
		IRes_TransAnimeObject[] array =
		{
			this.gc_c_title_tran,
			this.gc_c_self_tran,
			this.gc_c_user_tran,
			this.gc_c_item_tran,
			this.gc_c_battle_tran
		};
		for ( int i = 0; i < array.Length; i++ )
		{
			array[ i ].mode = 1;
			array[ i ].end = false;
		}
		base._addSceneAnimeStartFunc();
	}
	
	/// <summary>
	/// Same reset as the other start functions, but sets mode 0.
	/// </summary>
	public override void _restoreAnimeStartFunc()
	{
		IRes_TransAnimeObject[] array =
		{
			this.gc_c_title_tran,
			this.gc_c_self_tran,
			this.gc_c_user_tran,
			this.gc_c_item_tran,
			this.gc_c_battle_tran
		};
		for ( int i = 0; i < array.Length; i++ )
		{
			array[ i ].mode = 0;
			array[ i ].end = false;
		}
		base._restoreAnimeStartFunc();
	}
	
	/// <summary>
	/// Same reset as when the scene is added, with mode 1.
	/// </summary>
	public override void _returnAnimeStartFunc()
	{
		IRes_TransAnimeObject[] array =
		{
			this.gc_c_title_tran,
			this.gc_c_self_tran,
			this.gc_c_user_tran,
			this.gc_c_item_tran,
			this.gc_c_battle_tran
		};
		for ( int i = 0; i < array.Length; i++ )
		{
			array[ i ].mode = 1;
			array[ i ].end = false;
		}
		base._returnAnimeStartFunc();
	}
	
	/// <summary>
	/// extraText, when non-empty, replaces the default guidance.
	/// </summary>
	public override string getGuidanceText()
	{
		if ( !string.IsNullOrEmpty( this.extraText ) ) return this.extraText;
		
		return "準備が完了したら［バトル］を選択してください。";
	}

	/// <summary>
	/// If the screen left for another scene, removes every object from the manager's object manager
	/// after the base cleanup.
	/// </summary>
	public override void endFunc()
	{
		base.endFunc();
		if ( cleanallobj ) {
			m_manager.m_ggeneObjManager.removeObjectAll( 0, true );
		}
	}
	
	/// <summary>
	/// Saves the two item choices, which _init restores next time, then queues the ticket thread
	/// followed by the matchup thread; the matchup builder reads LocalSaveData.getTicketID() when
	/// it runs.
	/// </summary>
	private void startBattle()
	{
		LocalSaveData.Menustate = LocalSaveData.MenuState.NOCHECK;
		LocalSaveData.m_gc_useItemId[0] = item_id[0];
		LocalSaveData.m_gc_useItemId[1] = item_id[1];
		LocalSaveData.save_file();
		
		m_manager.connectStart( new NetworkThreadObject[] {
			LocalSaveData.createGetTicketThread( m_manager, NetworkSetting.IS_DUMMY_CONNECT_COLISENUM ),
			createBattleStartThread( NetworkSetting.IS_DUMMY_CONNECT_COLISENUM ),
		} );
	}

	/// <summary>
	/// Builds the matchup request from the selected force and, on success, defers the switch to
	/// BattleColiseumScene through m_call. Both success and error delete the stored ticket id.
	/// </summary>
	private NetworkThreadObject createBattleStartThread( bool dummy = true )
	{
		return new NetworkThreadObject(
			() => {
				// Any exception inside the builder stops filling, but send is still returned in
				// whatever state it has reached.
				matchup_start_Q send = new matchup_start_Q();
				try {
					send.user_id = LocalSaveData.getUserID();
					send.matchup_user_id = userinfo.m_id;
					send.ticket_id = LocalSaveData.getTicketID();
					send.make_force( 1 );
					send.force[0].leader_id = 0;
					send.force[0].unit_num = 0;
					send.force[0].attack = 0;
					// Both ids are taken from the arrays indexed by the selected force offset.
					send.force_id = GlobalDatas.m_userdata.m_force_id[LocalSaveData.m_selectForceOffset];
					send.user_force_id = GlobalDatas.m_userdata.m_force_item_id[LocalSaveData.m_selectForceOffset];
					
					// Slots 0 to 5 are units, and those with an id of 0 or less are skipped. The
					// first filled slot becomes the leader, each unit's data goes to index i, and
					// attack and unit_num add up across filled slots.
					for ( int i = 0; i < 6; i++ ) {
						MachineParameter p = MachineParameter.createObject( i, LocalSaveData.m_selectForceOffset );
						if ( p.m_unit.getID() <= 0 ) {
							continue;
						}
						if ( send.force[0].leader_id == 0 ) {
							send.force[0].leader_id = p.m_unit.getID();
						}
						send.force[0].unit_ids[i] = p.m_unit.getID();
						send.force[0].unit_level[i] = ( byte )p.m_unit.getLevel();
						send.force[0].character_ids[i] = p.m_chara.getID();
						send.force[0].character_level[i] = ( byte )p.m_chara.getLevel();
						send.force[0].option_part_ids[i] = p.m_part.getID();
						
						send.force[0].unit_num++;
						send.force[0].attack += p.getPower();
						
						// サブキャラ
						send.force[ 0 ].character_ids[ 7 + i + 2 ] = p.m_chara_sub1.getID();
						// The sub character goes to index 9+i, so slot 0 uses 9 and slot 5 uses
						// 14.
						send.force[ 0 ].character_level[ 7 + i + 2 ] = ( byte )p.m_chara_sub1.getLevel();
					}
					
					// Slot 6 fills the ship fields, and its three sub characters take indices 6, 7
					// and 8.
					MachineParameter ps = MachineParameter.createObject( 6, LocalSaveData.m_selectForceOffset );
					send.force[0].ship_id = ps.m_unit.getID();
					send.force[0].ship_level = ( byte )ps.m_unit.getLevel();
					send.force[0].ship_character_id = ps.m_chara.getID();
					send.force[0].ship_character_level = ( byte )ps.m_chara.getLevel();
					send.force[0].ship_option_part_id = ps.m_part.getID();
					send.force[0].attack += ps.getPower();
					
					send.force[0].character_ids[6] = ps.m_chara_sub1.getID();
					send.force[0].character_ids[7] = ps.m_chara_sub2.getID();
					send.force[0].character_ids[8] = ps.m_chara_sub3.getID();
					send.force[0].character_level[6] = ( byte )ps.m_chara_sub1.getLevel();
					send.force[0].character_level[7] = ( byte )ps.m_chara_sub2.getLevel();
					send.force[0].character_level[8] = ( byte )ps.m_chara_sub3.getLevel();
				} catch ( Exception ) {
				}
				return send;
			},
			m_manager.createSuccessCall(
				(GssProtocolBase r)
				=> {
					try {
						// The scene change is deferred so it runs from the next _main rather than
						// inside the network callback.
						m_call = delegate() {
							cleanallobj = true;
							m_manager.clearAddScene( new BattleColiseumScene( this.m_manager, this.userinfo, item_id ) );
							m_call = null;
						};
						LocalSaveData.deleteTicketID();
					} catch ( Exception ) {
					}
				}
			),
			m_manager.createErrorCall( delegate()
			{
				LocalSaveData.deleteTicketID();
			} ),
			dummy
		);
	}

	/// <summary>
	/// Asks for current challenge data before a battle. Success updates m_chaliging and the two
	/// over flags, and both success and error clear m_connect; without that, the battle branch
	/// would keep waiting.
	/// </summary>
	private NetworkThreadObject getalertinformation( bool dummy = true )
	{
		return new NetworkThreadObject(
			() => {
				get_g_alert_Q send = new get_g_alert_Q();
				// The user id is cast to int for this request.
				send.user_id = ( int )GlobalDatas.m_userdata.m_userID;
				return send;
			},
			m_manager.createSuccessCall(
				(GssProtocolBase r)
				=> {
					// A null response releases m_connect, so the flow continues with whatever
					// challenge data was already held.
					if ( r == null ) {
						m_connect = false;
						return;
					}
					get_g_alert_R recv = (get_g_alert_R)r;

					GlobalDatas.m_userdata.m_chaliging = recv.gcm_mission_num;
					// Any non-zero value counts as set.
					gcm_over_limit_flag = recv.gcm_over_limit_flag == 0 ? false : true;
					gcm_over_validity_flag = recv.gcm_over_validity_flag == 0 ? false : true;
					// Deletes the stored ticket id before startBattle's ticket thread runs.
					LocalSaveData.deleteTicketID();

					m_connect = false;
				}
			),m_manager.createErrorCall( delegate()
			{
				m_connect = false;
			} ),
			dummy
		);
	}
}
