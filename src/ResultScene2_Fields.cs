/*
 * Holds the state of the quest result screen. This covers the scroll state for the auto-scrolling
 * result frame and the connection flags that freeze main while a request runs. It also covers the
 * values that the quest-end response supplies and a large set of animation and text objects placed
 * at fixed coordinates. Most Re_ objects are positioned relative to a parent: init assigns each
 * one its root and replaces several of them with copies placed at the running row height. Each
 * thumbnail list is paired with a position table that draw_frame indexes by list position.
 */
using static PrilaLio.GameConnectProt;

public partial class ResultScene2 : MenuScene.MenuSubScene
{
	private UnityEngine.Vector2 m_speed = new UnityEngine.Vector2(0f, 0f);
	/// <summary>
	/// Divisor for auto-scrolling: frame_scroll_move moves by the requested distance divided by 30
	/// on each call, so every scroll takes about 30 calls. draw_frame also reuses it as a 30-pixel
	/// x shift for the level-up mark on force slot 0.
	/// </summary>
	private const int SPEED = 30;
	private const int OFFSET = 720;
	/// <summary>
	/// Owning menu scene, used for creating connection callbacks and for replacing the scene stack
	/// in NextSceneTo.
	/// </summary>
	protected MenuScene m_manager;
	/// <summary>
	/// Input for the whole screen. The quest-end success callback rewrites its reward lists,
	/// container lists and capital, and init builds its thumbnails from those lists.
	/// </summary>
	protected NextParam m_param;
	/// <summary>
	/// Only used behind null checks in NextSceneTo, where setnotupdate(true) is called before the
	/// scene stack is replaced.
	/// </summary>
	protected ResultObject.StageDrawObjectBase m_stageInfo;
	/// <summary>
	/// Scroll state machine: 0 idle, 1 a scroll was requested with the distance in m_scroll_offset,
	/// 2 scrolling in progress.
	/// </summary>
	private byte m_scroll_mode;
	/// <summary>
	/// In mode 1 this is the distance still to scroll; in mode 2 it is the distance covered so far.
	/// </summary>
	private float m_scroll_offset;
	/// <summary>
	/// Total scroll distance for the current scroll, copied from m_scroll_offset when the scroll
	/// starts.
	/// </summary>
	private float m_scroll_offset_end;
	/// <summary>
	/// Frame scroll y at the moment the scroll started; each step sets the scroll to this value
	/// plus the distance covered.
	/// </summary>
	private float m_scroll_saveY;
	/// <summary>
	/// Distance added on each scroll step, the total divided by SPEED.
	/// </summary>
	private float m_scroll_addY;
	/// <summary>
	/// True while the friend application request runs; main returns at once until a callback clears
	/// it.
	/// </summary>
	protected bool m_friend_request_connect;
	/// <summary>
	/// GJ item id and count from the quest-end response. The GJ row is updated and drawn only when
	/// the id is nonzero, the count is positive and a friend entry exists.
	/// </summary>
	protected int m_get_gj_item_id;
	protected int m_get_gj_item_num;
	/// <summary>
	/// Item id and count from the quest-end response, passed on to the friend-application dialog.
	/// </summary>
	protected int m_request_item_id;
	protected int m_request_item_num;
	/// <summary>
	/// True while a dialog opened in stage 2 is showing; it stops every stage-2 step until the
	/// dialog's close callback clears it.
	/// </summary>
	protected bool m_caution_obj_flag;
	/// <summary>
	/// True while the ticket and raid boss check requests run after a winning button press.
	/// </summary>
	protected bool m_raidboss_connect;
	/// <summary>
	/// One-shot flag set by the raid boss check when there is no boss and no rare quest; main
	/// clears it and calls NextSceneTo.
	/// </summary>
	protected bool m_raidboss_skip_scene;
	/// <summary>
	/// True while the save data reload chained from the raid boss check runs.
	/// </summary>
	protected bool m_loadsavedata_connect;
	/// <summary>
	/// The six point objects stay null unless CreatePointAnimation ran. Every use tests
	/// m_getPointBackground first, and the total objects only under a separate null test.
	/// </summary>
	private IRes_AnimeObject m_getPointLabel;
	private IRes_TextObject m_getPointText;
	private IRes_AnimeObject m_getPointBackground;
	private IRes_AnimeObject m_totalPointBackground;
	private IRes_AnimeObject m_totalPointLabel;
	private IRes_TextObject m_totalPointText;
	/// <summary>
	/// Index of the row in m_animList that is currently sliding in; it goes back to 0 once every
	/// row has finished.
	/// </summary>
	public int m_animIndex;
	private int m_leader_num;
	/// <summary>
	/// Win animation. While it exists, main waits in stage 0; draw advances it, and when it ends
	/// main sets stage 1.
	/// </summary>
	private SpriteAnimeObject m_victory_anim;
	private SpriteAnimeObject m_campaign_anim;
	/// <summary>
	/// Press animation of the chosen button. While it exists, main waits for it to end and then
	/// acts on m_buttonKind.
	/// </summary>
	private SpriteAnimeObject m_botton_anim;
	/// <summary>
	/// Built only when at least one container was won; every use is guarded against null.
	/// </summary>
	private ContainerWindow m_containerWindowObj;
	/// <summary>
	/// Special-reward effect. While it exists, main drives only this object, and draw shows only it
	/// while m_specialCord_effect_mode is set.
	/// </summary>
	protected ResultAnimetionObject m_resultAnimObj;
	/// <summary>
	/// Detail viewers: while either one is set, main passes input only to it until its endCheck
	/// reports the end.
	/// </summary>
	protected DetaileObject3 m_detaileObj3;
	protected DetaileObject4 m_detaileObj4;
	private int m_skip_push_num;
	/// <summary>
	/// Event kind of the quest, derived in init from the quest id and request. It picks the buttons
	/// shown and the destination scenes in NextSceneTo.
	/// </summary>
	private bool m_isProgressiveEvent;
	private bool m_isRandomEvent;
	private bool m_isBuildingEvent;
	/// <summary>
	/// Set from the quest-end response flag. When true, leaving by the remuneration button or the
	/// raid boss check opens RaidBossAppearance.
	/// </summary>
	private bool m_isAppearanceBuildingRareQuest;
	/// <summary>
	/// Scrolling result frame. init sets its size and binds main_frame and draw_frame as its update
	/// and draw callbacks.
	/// </summary>
	protected IResWindowFrame m_frame = new IResWindowFrame();
	/// <summary>
	/// Token from the quest-end response, sent back with the friend application.
	/// </summary>
	protected string m_friend_application_token = string.Empty;
	/// <summary>
	/// Raid boss check response, kept only when its flag is 1. Its id is recorded when the save
	/// data reload finishes.
	/// </summary>
	protected raid_boss_check_R raid_boss_check_data = new raid_boss_check_R();
	/// <summary>
	/// Gained point count taken from the quest data in init; -1 means none, so no gained-point row
	/// is built.
	/// </summary>
	protected int m_get_point = -1;
	/// <summary>
	/// Common root at the origin. Every top-level row hangs under it, so child positions are
	/// offsets from their row.
	/// </summary>
	public IRes_Object Result = new IRes_Object(new IRes.Math.Vector3(0f, 0f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f);
	/// <summary>
	/// Stage info and result banners. On a loss init switches the result banner to sequence 2, and
	/// draw hides it during stage 0.
	/// </summary>
	public IRes_AnimeObject Re_StageInfo = new IRes_AnimeObject(new IRes.Math.Vector3(0f, 0f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/result.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 0, 1f, true);
	public IRes_AnimeObject Re_Result = new IRes_AnimeObject(new IRes.Math.Vector3(0f, 0f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/result.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 1, 1f, true);
	/// <summary>
	/// Capital and exp row background. init replaces it with a copy at the first row height and
	/// then slides that copy in.
	/// </summary>
	public IRes_AnimeObject Re_Cap_Exp = new IRes_AnimeObject(new IRes.Math.Vector3(735f, 5f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/result.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 3, 1f, true);
	/// <summary>
	/// Right half of the capital/exp row, rooted under Re_Cap_Exp, so its x of 315 is an offset
	/// within that row.
	/// </summary>
	public IRes_AnimeObject Re_Cap_Exp_2 = new IRes_AnimeObject(new IRes.Math.Vector3(315f, 0f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/result.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 3, 1f, true);
	public IRes_AnimeObject Re_Cap_Exp_1 = new IRes_AnimeObject(new IRes.Math.Vector3(5f, 6f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/result.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 32, 1f, true);
	public IRes_AnimeObject Re_Cap_Exp_2_1 = new IRes_AnimeObject(new IRes.Math.Vector3(5f, 6f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/result.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 33, 1f, true);
	/// <summary>
	/// Bonus overlays for both halves of the economy row, drawn only when m_gbreak is set.
	/// </summary>
	public IRes_AnimeObject Re_Cap_Exp_Bonce_1 = new IRes_AnimeObject(new IRes.Math.Vector3(170f, -5f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/result.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 14, 1f, true);
	public IRes_AnimeObject Re_Cap_Exp_Bonce_2 = new IRes_AnimeObject(new IRes.Math.Vector3(485f, -5f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/result.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 14, 1f, true);
	/// <summary>
	/// Main reward row background, replaced in init at the running row height; the container window
	/// lines up with it.
	/// </summary>
	public IRes_AnimeObject Re_Booty = new IRes_AnimeObject(new IRes.Math.Vector3(735f, 50f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/result.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 4, 1f, true);
	public IRes_AnimeObject Re_BOTTON = new IRes_AnimeObject(new IRes.Math.Vector3(0f, 0f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/result.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 68, 1f, true);
	public IRes_AnimeObject Re_Booty_1 = new IRes_AnimeObject(new IRes.Math.Vector3(5f, 30f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/result.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 34, 1f, true);
	/// <summary>
	/// Force row background; the Re_Force_ children below are offsets inside it and follow its
	/// slide-in.
	/// </summary>
	public IRes_AnimeObject Re_Force = new IRes_AnimeObject(new IRes.Math.Vector3(735f, 152f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/result.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 6, 1f, true);
	public IRes_AnimeObject Re_Force_3 = new IRes_AnimeObject(new IRes.Math.Vector3(540f, 28f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/result.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 7, 1f, true);
	public IRes_AnimeObject Re_Force_4 = new IRes_AnimeObject(new IRes.Math.Vector3(270f, 103f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/result.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 7, 1f, true);
	public IRes_AnimeObject Re_Force_10 = new IRes_AnimeObject(new IRes.Math.Vector3(5f, 3f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/result.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 35, 1f, true);
	public IRes_AnimeObject Re_Force_6 = new IRes_AnimeObject(new IRes.Math.Vector3(540f, 103f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/result.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 7, 1f, true);
	public IRes_AnimeObject Re_Force_5 = new IRes_AnimeObject(new IRes.Math.Vector3(405f, 103f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/result.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 7, 1f, true);
	public IRes_AnimeObject Re_Force_2 = new IRes_AnimeObject(new IRes.Math.Vector3(405f, 28f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/result.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 7, 1f, true);
	public IRes_AnimeObject Re_Force_1 = new IRes_AnimeObject(new IRes.Math.Vector3(270f, 28f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/result.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 7, 1f, true);
	public IRes_AnimeObject Re_Force_0 = new IRes_AnimeObject(new IRes.Math.Vector3(30f, 28f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/result.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 8, 1f, true);
	/// <summary>
	/// Friend panel label, rooted under Re_Friend.
	/// </summary>
	public IRes_AnimeObject Re_Friend_1 = new IRes_AnimeObject(new IRes.Math.Vector3(30f, 30f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/result.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 8, 1f, true);
	/// <summary>
	/// Friend panel. It starts off the left edge and slides in from the left, unlike the rows that
	/// enter from the right.
	/// </summary>
	public IRes_AnimeObject Re_Friend = new IRes_AnimeObject(new IRes.Math.Vector3(-705f, 255f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/result.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 5, 1f, true);
	/// <summary>
	/// Marker from the beginner animation file, drawn only when the friend's wakaba value is 1.
	/// </summary>
	public IRes_AnimeObject Re_Friend_2_3 = new IRes_AnimeObject(new IRes.Math.Vector3(210f, 15f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/beginner.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 1, 1f, true);
	/// <summary>
	/// Placeholder text that init overwrites with the capital and exp values.
	/// </summary>
	public IRes_TextObject Re_Cap_Exp_text1 = new IRes_TextObject(new IRes.Math.Vector3(280f, 7f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "+99999999", new UnityEngine.Color(1f, 1f, 1f, 1f), new UnityEngine.Vector2(12f, 12f), UnityEngine.TextAnchor.UpperRight);
	public IRes_TextObject Re_Cap_Exp_text2 = new IRes_TextObject(new IRes.Math.Vector3(595f, 7f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "+99999999", new UnityEngine.Color(1f, 1f, 1f, 1f), new UnityEngine.Vector2(12f, 12f), UnityEngine.TextAnchor.UpperRight);
	public IRes_AnimeObject Re_Break_Op_1 = new IRes_AnimeObject(new IRes.Math.Vector3(5f, 30f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/result.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 36, 1f, true);
	public IRes_AnimeObject Re_Break_Op = new IRes_AnimeObject(new IRes.Math.Vector3(735f, 370f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/result.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 4, 1f, true);
	public IRes_AnimeObject Re_Time = new IRes_AnimeObject(new IRes.Math.Vector3(735f, 105f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/result.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 3, 1f, true);
	/// <summary>
	/// Placeholder text that init overwrites with the clear time.
	/// </summary>
	public IRes_TextObject Re_Time_text1 = new IRes_TextObject(new IRes.Math.Vector3(280f, 7f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "999.9秒", new UnityEngine.Color(1f, 1f, 1f, 1f), new UnityEngine.Vector2(12f, 12f), UnityEngine.TextAnchor.UpperRight);
	public IRes_AnimeObject Re_Time_1 = new IRes_AnimeObject(new IRes.Math.Vector3(5f, 6f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/result.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 31, 1f, true);
	public IRes_AnimeObject Re_Leader_1 = new IRes_AnimeObject(new IRes.Math.Vector3(268f, 95f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/result.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 9, 1f, true);
	public IRes_AnimeObject Re_Leader = new IRes_AnimeObject(new IRes.Math.Vector3(268f, 20f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/result.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 9, 1f, true);
	/// <summary>
	/// MVP markers, each rooted under the matching force slot; draw_frame draws marker i only when
	/// force entry i has mvp set.
	/// </summary>
	public IRes_AnimeObject Re_Force_1_1 = new IRes_AnimeObject(new IRes.Math.Vector3(5f, 10f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/mvp.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 0, 1f, true);
	public IRes_AnimeObject Re_Force_5_1 = new IRes_AnimeObject(new IRes.Math.Vector3(5f, 10f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/mvp.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 0, 1f, true);
	public IRes_AnimeObject Re_Force_6_1 = new IRes_AnimeObject(new IRes.Math.Vector3(5f, 10f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/mvp.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 0, 1f, true);
	public IRes_AnimeObject Re_Force_3_1 = new IRes_AnimeObject(new IRes.Math.Vector3(5f, 10f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/mvp.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 0, 1f, true);
	public IRes_AnimeObject Re_Force_2_1 = new IRes_AnimeObject(new IRes.Math.Vector3(5f, 10f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/mvp.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 0, 1f, true);
	public IRes_AnimeObject Re_Force_4_1 = new IRes_AnimeObject(new IRes.Math.Vector3(5f, 10f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/mvp.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 0, 1f, true);
	public IRes_AnimeObject Re_Force_0_1 = new IRes_AnimeObject(new IRes.Math.Vector3(5f, 10f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/mvp.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 0, 1f, true);
	/// <summary>
	/// Extra reward row, shown when init builds at least one extra reward icon.
	/// </summary>
	public IRes_AnimeObject Re_Booty2 = new IRes_AnimeObject(new IRes.Math.Vector3(735f, 50f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/result.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 4, 1f, true);
	public IRes_AnimeObject Re_Booty2_1 = new IRes_AnimeObject(new IRes.Math.Vector3(5f, 30f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/result.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 70, 1f, true);
	/// <summary>
	/// GJ notice, rooted under the force row. Re_GJ_zyuu and Re_GJ_iti are digit sprites whose
	/// sequence is 55 plus the digit.
	/// </summary>
	public IRes_AnimeObject Re_GJ_base = new IRes_AnimeObject(new IRes.Math.Vector3(250f, 182f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/result.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 76, 1f, true);
	public IRes_TextObject Re_GJ_text = new IRes_TextObject(new IRes.Math.Vector3(10f, 5f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "フレンドにＧＪしました！", new UnityEngine.Color(1f, 1f, 1f, 1f), new UnityEngine.Vector2(11f, 11f), UnityEngine.TextAnchor.UpperLeft);
	public IRes_AnimeObject Re_GJ_icon = new IRes_AnimeObject(new IRes.Math.Vector3(250f, 15f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/result.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 78, 1f, true);
	public IRes_AnimeObject Re_GJ_pulas = new IRes_AnimeObject(new IRes.Math.Vector3(270f, 5f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/result.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 65, 1f, true);
	public IRes_AnimeObject Re_GJ_zyuu = new IRes_AnimeObject(new IRes.Math.Vector3(290f, 5f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/result.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 55, 1f, true);
	public IRes_AnimeObject Re_GJ_iti = new IRes_AnimeObject(new IRes.Math.Vector3(305f, 5f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/result.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 55, 1f, true);
	public IRes_AnimeObject Re_GJ_get = new IRes_AnimeObject(new IRes.Math.Vector3(330f, 5f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/result.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 77, 1f, true);
	/// <summary>
	/// First-clear and no-continue reward rows, replaced in init when the matching reward list is
	/// not empty.
	/// </summary>
	public IRes_AnimeObject Re_first = new IRes_AnimeObject(new IRes.Math.Vector3(735f, 50f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/result.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 4, 1f, true);
	public IRes_AnimeObject Re_first_1 = new IRes_AnimeObject(new IRes.Math.Vector3(5f, 30f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/result.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 80, 1f, true);
	public IRes_AnimeObject Re_no_con = new IRes_AnimeObject(new IRes.Math.Vector3(735f, 50f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/result.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 4, 1f, true);
	public IRes_AnimeObject Re_no_con_1 = new IRes_AnimeObject(new IRes.Math.Vector3(5f, 30f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/result.bytes", new UnityEngine.Color(1f, 1f, 1f, 1f), 81, 1f, true);
	/// <summary>
	/// Rows in the order they slide in; main plays them one at a time, starting at m_animIndex.
	/// </summary>
	public System.Collections.Generic.List<ResultScene2.AnimObj> m_animList = new System.Collections.Generic.List<ResultScene2.AnimObj>();
	/// <summary>
	/// Thumbnails for first-clear rewards, no-continue rewards, the main reward and extra rewards,
	/// each drawn along its own row.
	/// </summary>
	private System.Collections.Generic.List<ThumbnailObject> m_firstRewardCord = new System.Collections.Generic.List<ThumbnailObject>();
	private System.Collections.Generic.List<ThumbnailObject> m_noContinueRewardCord = new System.Collections.Generic.List<ThumbnailObject>();
	protected System.Collections.Generic.List<ThumbnailObject> m_specialCord = new System.Collections.Generic.List<ThumbnailObject>();
	private System.Collections.Generic.List<ThumbnailObject> m_specialCord2 = new System.Collections.Generic.List<ThumbnailObject>();
	/// <summary>
	/// Offset of the first reward icon in a row; only index 0 is read, and later icons step 60 to
	/// the right.
	/// </summary>
	protected UnityEngine.Vector2[] reward_pos = new UnityEngine.Vector2[]
	{
		new UnityEngine.Vector2(100f, 15f)
	};
	/// <summary>
	/// Force thumbnails, two per force entry in the order unit (ship for entry 0), then chara; slot
	/// i belongs to entry i / 2.
	/// </summary>
	private System.Collections.Generic.List<ThumbnailObject> m_thumbnailObj_force = new System.Collections.Generic.List<ThumbnailObject>();
	/// <summary>
	/// Fourteen slots, two for each of up to seven force entries. Slot 0 holds a 110-wide ship
	/// image, so the next slot starts at 158 instead of 95.
	/// </summary>
	private UnityEngine.Vector2[] force_pos = new UnityEngine.Vector2[]
	{
		new UnityEngine.Vector2(35f, 37f),
		new UnityEngine.Vector2(158f, 37f),
		new UnityEngine.Vector2(275f, 37f),
		new UnityEngine.Vector2(335f, 37f),
		new UnityEngine.Vector2(410f, 37f),
		new UnityEngine.Vector2(470f, 37f),
		new UnityEngine.Vector2(545f, 37f),
		new UnityEngine.Vector2(605f, 37f),
		new UnityEngine.Vector2(275f, 112f),
		new UnityEngine.Vector2(335f, 112f),
		new UnityEngine.Vector2(410f, 112f),
		new UnityEngine.Vector2(470f, 112f),
		new UnityEngine.Vector2(545f, 112f),
		new UnityEngine.Vector2(605f, 112f)
	};
	/// <summary>
	/// One level-up animation per force_pos slot, created in init and indexed by the same slot
	/// number.
	/// </summary>
	private System.Collections.Generic.List<SpriteAnimeObject> m_lvup_list = new System.Collections.Generic.List<SpriteAnimeObject>();
	/// <summary>
	/// Friend thumbnails: unit, chara and, when present, the sub-seat chara, matched by index to
	/// friend_pos.
	/// </summary>
	private System.Collections.Generic.List<ThumbnailObject> m_thumbnailObj_friend = new System.Collections.Generic.List<ThumbnailObject>();
	private UnityEngine.Vector2[] friend_pos = new UnityEngine.Vector2[]
	{
		new UnityEngine.Vector2(35f, 38f),
		new UnityEngine.Vector2(95f, 38f),
		new UnityEngine.Vector2(155f, 38f)
	};
	private System.Collections.Generic.List<ThumbnailObject> m_thumbnailObj_break_op = new System.Collections.Generic.List<ThumbnailObject>();
	/// <summary>
	/// Offset of the first lost option icon; later icons step 60 to the right.
	/// </summary>
	private UnityEngine.Vector2[] break_op_pos = new UnityEngine.Vector2[]
	{
		new UnityEngine.Vector2(130f, 15f)
	};
	/// <summary>
	/// Result buttons, replaced in init by sprite buttons placed along y 405.
	/// </summary>
	protected IResTouchButton m_botton_1 = new IResTouchButton();
	protected IResTouchButton m_botton_2 = new IResTouchButton();
	protected IResTouchButton m_botton_3 = new IResTouchButton();
	/// <summary>
	/// Full-screen touch area used to skip the slide-in stage; init rebuilds it.
	/// </summary>
	private IResTouchButton m_skip_push = new IResTouchButton();
}
