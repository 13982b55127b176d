/*
 * Builds, animates and draws one challenge mission card from a gcm_colosseum_data record,
 * including a countdown of its limit time and an embedded scrolling detail panel. The caller is
 * expected to construct it, call create() and then init(), and after that call main() and draw()
 * every frame. The constructor and create() turn the record's time strings into display strings,
 * an expiry alert flag and a seven-character hours-minutes-seconds string, which init() turns into
 * the TimeSpan that main() counts down. Button taps run an effect animation first and then either
 * start a network request or open the shop scene. A successful request sets a flag that main()
 * turns into a two-step scene change on the following frames.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static PrilaLio.GameConnectProt;

public class MissionDetaileDataCharenge {
	
	/// <summary>
	/// Built in create() from m_data; the scroll frame's callbacks run and draw it, and its
	/// height_size sets the frame's scroll range in init().
	/// </summary>
	public MissionInfo m_mission_info;

	/// <summary>
	/// Compared with RESULT when the second button's effect ends, to choose between rebuilding the
	/// scene stack and pushing the shop scene over the current one.
	/// </summary>
	public MissionDetaile.MISSION_DETAILE m_type						= MissionDetaile.MISSION_DETAILE.END;
	/// <summary>
	/// Replaced by the constructor argument, whose time strings the constructor rewrites in place
	/// before create() reads them.
	/// </summary>
	public PrilaLio.GameConnectProt.gcm_colosseum_data m_data		= new PrilaLio.GameConnectProt.gcm_colosseum_data();
	public string m_validity_time										= string.Empty;
	/// <summary>
	/// Holds the raw limit string after create() reads it, then the seven-character HHHMMSS form
	/// that init() slices.
	/// </summary>
	public string m_limit_time											= string.Empty;
	public string m_end_time											= string.Empty;
	/// <summary>
	/// Scrolling sub-window that hosts m_mission_info through frameMain and frameDraw; init() sets
	/// its size, scroll bars and colour.
	/// </summary>
	protected IResWindowFrame m_frame									= new IResWindowFrame();
	
	// --------------------------------------------------------------------------------------------------
	// charenge
	// --------------------------------------------------------------------------------------------------
	public IRes_Object  mission_detaile_info_charenge					= new IRes_Object( new IRes.Math.Vector3( 0, 0, 0 ), new IRes.Math.Vector3( 1, 1, 1 ), 0 );
	
	/// <summary>
	/// These initial objects have empty resource paths; create() replaces every one of them with an
	/// object that names its animation file, so create() must run before anything is drawn.
	/// </summary>
	public IRes_AnimeObject mission_detaile_info_charenge_base			= new IRes_AnimeObject( new IRes.Math.Vector3( 0, 0, 0 ), new IRes.Math.Vector3( 1, 1, 1 ), 0, string.Empty, new Color( 1, 1, 1, 1 ), 0, 1.0f );
	public IRes_AnimeObject mission_detaile_info_charenge_kakutyou_button = new IRes_AnimeObject( new IRes.Math.Vector3( 411, 21, 0 ), new IRes.Math.Vector3( 1, 1, 1 ), 0, string.Empty, new Color( 1, 1, 1, 1 ), 18, 1.0f );
	public IRes_AnimeObject mission_detaile_info_charenge_top_button	= new IRes_AnimeObject( new IRes.Math.Vector3( 30, 10, 0 ), new IRes.Math.Vector3( 1, 1, 1 ), 0, string.Empty, new Color( 1, 1, 1, 1 ), 16, 1.0f );
	public IRes_AnimeObject mission_detaile_info_charenge_waku			= new IRes_AnimeObject( new IRes.Math.Vector3( 30, 55, 0 ), new IRes.Math.Vector3( 1, 1, 1 ), 0, string.Empty, new Color( 1, 1, 1, 1 ), 22, 1.0f );
	public IRes_AnimeObject mission_detaile_info_charenge_kakutyou		= new IRes_AnimeObject( new IRes.Math.Vector3( 510, 20, 0 ), new IRes.Math.Vector3( 1, 1, 1 ), 0, string.Empty, new Color( 1, 1, 1, 1 ), 42, 1.0f );
	public IRes_AnimeObject mission_detaile_info_charenge_limit_zi_1	= new IRes_AnimeObject( new IRes.Math.Vector3( -20, 24, 0 ), new IRes.Math.Vector3( 1, 1, 1 ), 0, string.Empty, new Color( 1, 1, 1, 1 ), 2, 1.0f );
	public IRes_AnimeObject mission_detaile_info_charenge_limit_byou_10 = new IRes_AnimeObject( new IRes.Math.Vector3( 80, 24, 0 ), new IRes.Math.Vector3( 1, 1, 1 ), 0, string.Empty, new Color( 1, 1, 1, 1 ), 2, 1.0f );
	public IRes_AnimeObject mission_detaile_info_charenge_limit_hun_10	= new IRes_AnimeObject( new IRes.Math.Vector3( 20, 24, 0 ), new IRes.Math.Vector3( 1, 1, 1 ), 0, string.Empty, new Color( 1, 1, 1, 1 ), 2, 1.0f );
	public IRes_AnimeObject mission_detaile_info_charenge_limit_zi_100	= new IRes_AnimeObject( new IRes.Math.Vector3( -60, 24, 0 ), new IRes.Math.Vector3( 1, 1, 1 ), 0, string.Empty, new Color( 1, 1, 1, 1 ), 2, 1.0f );
	public IRes_AnimeObject mission_detaile_info_charenge_limit_hun_1	= new IRes_AnimeObject( new IRes.Math.Vector3( 40, 24, 0 ), new IRes.Math.Vector3( 1, 1, 1 ), 0, string.Empty, new Color( 1, 1, 1, 1 ), 2, 1.0f );
	public IRes_AnimeObject mission_detaile_info_charenge_limit_zi_10	= new IRes_AnimeObject( new IRes.Math.Vector3( -40, 24, 0 ), new IRes.Math.Vector3( 1, 1, 1 ), 0, string.Empty, new Color( 1, 1, 1, 1 ), 2, 1.0f );
	public IRes_AnimeObject mission_detaile_info_charenge_limit_space_1 = new IRes_AnimeObject( new IRes.Math.Vector3( 0, 24, 0 ), new IRes.Math.Vector3( 1, 1, 1 ), 0, string.Empty, new Color( 1, 1, 1, 1 ), 12, 1.0f );
	public IRes_AnimeObject mission_detaile_info_charenge_rank			= new IRes_AnimeObject( new IRes.Math.Vector3( 40, 57, 0 ), new IRes.Math.Vector3( 1, 1, 1 ), 0, string.Empty, new Color( 1, 1, 1, 1 ), 26, 1.0f );
	public IRes_TextObject mission_detaile_info_charenge_kakutyou_num	= new IRes_TextObject( new IRes.Math.Vector3( 548, 28, 0 ), new IRes.Math.Vector3( 1, 1, 1 ), 0, "01/10", new Color( 1, 1, 1, 1 ), new Vector2( 9, 9 ), TextAnchor.UpperLeft );
	public IRes_TextObject mission_detaile_info_charenge_time_validity	= new IRes_TextObject( new IRes.Math.Vector3( 92, 102, 0 ), new IRes.Math.Vector3( 1, 1, 1 ), 0, "2015年12月31日 23時59分", new Color( 1, 1, 1, 1 ), new Vector2( 8, 8 ), TextAnchor.UpperLeft );
	public IRes_TextObject mission_detaile_info_charenge_retry_num		= new IRes_TextObject( new IRes.Math.Vector3( 515, 100, 0 ), new IRes.Math.Vector3( 1, 1, 1 ), 0, "3/3回", new Color( 1, 1, 1, 1 ), new Vector2( 9, 9 ), TextAnchor.UpperLeft );
	public IRes_AnimeObject mission_detaile_info_charenge_rank_num		= new IRes_AnimeObject( new IRes.Math.Vector3( 225, 60, 0 ), new IRes.Math.Vector3( 1, 1, 1 ), 0, string.Empty, new Color( 1, 1, 1, 1 ), 0, 1.0f );
	public IRes_AnimeObject mission_detaile_info_charenge_limit_byou_1	= new IRes_AnimeObject( new IRes.Math.Vector3( 100, 24, 0 ), new IRes.Math.Vector3( 1, 1, 1 ), 0, string.Empty, new Color( 1, 1, 1, 1 ), 2, 1.0f );
	public IRes_AnimeObject mission_detaile_info_charenge_limit_icon	= new IRes_AnimeObject( new IRes.Math.Vector3( -45, -5, 0 ), new IRes.Math.Vector3( 1, 1, 1 ), 0, string.Empty, new Color( 1, 1, 1, 1 ), 1, 1.0f );
	public IRes_AnimeObject mission_detaile_info_charenge_limit_space_2 = new IRes_AnimeObject( new IRes.Math.Vector3( 60, 24, 0 ), new IRes.Math.Vector3( 1, 1, 1 ), 0, string.Empty, new Color( 1, 1, 1, 1 ), 12, 1.0f );
	public IRes_AnimeObject mission_detaile_info_charenge_alert			= new IRes_AnimeObject( new IRes.Math.Vector3( 80, 108, 0 ), new IRes.Math.Vector3( 1, 1, 1 ), 0, string.Empty, new Color( 1, 1, 1, 1 ), 6, 1.0f );
	public IRes_AnimeObject mission_detaile_info_charenge_limit			= new IRes_AnimeObject( new IRes.Math.Vector3( 365, 60, 0 ), new IRes.Math.Vector3( 1, 1, 1 ), 0, string.Empty, new Color( 1, 1, 1, 1 ), 0, 1.0f );

	/// <summary>
	/// The size vector is half the polygon: 122x20 against a 244x40 quad, and 54x15 against 108x30
	/// for the second button.
	/// </summary>
	public IRes_UnityTouchState mission_detaile_info_charenge_top_button_touch		= new IRes_UnityTouchState( new IRes.Math.Vector3( 30, 10, 0 ), new IRes.Math.Vector3( 1, 1, 1 ), 0, new Vector2( 122, 20 ), -1, new Vector2[] { new Vector2( 0, 0 ), new Vector2( 244, 0 ), new Vector2( 244, 40 ), new Vector2( 0, 40 ) } );
	public IRes_UnityTouchState mission_detaile_info_charenge_kakutyou_button_touch	= new IRes_UnityTouchState( new IRes.Math.Vector3( 0, 0, 0 ), new IRes.Math.Vector3( 1, 1, 1 ), 0, new Vector2( 54, 15 ), -1, new Vector2[] { new Vector2( 0, 0 ), new Vector2( 108, 0 ), new Vector2( 108, 30 ), new Vector2( 0, 30 ) } );
	public IRes_AnimeObject mission_detaile_info_charenge_top_button_effect			= new IRes_AnimeObject( new IRes.Math.Vector3( 37, 15, 0 ), new IRes.Math.Vector3( 1, 1, 1 ), 0, string.Empty, new Color( 1, 1, 1, 1 ), 95, GameParameter.button_effect_speed );
	public IRes_AnimeObject mission_detaile_info_charenge_kakutyou_button_effect	= new IRes_AnimeObject( new IRes.Math.Vector3( 411, 20, 0 ), new IRes.Math.Vector3( 1, 1, 1 ), 0, string.Empty, new Color( 1, 1, 1, 1 ), 96, GameParameter.button_effect_speed );
	/// <summary>
	/// Has no target here; init() rebuilds it to slide the base panel.
	/// </summary>
	public IRes_TransAnimeObject mission_detaile_base_move = new IRes_TransAnimeObject( IRes_Animetion.PlayType.Normal, GameParameter.move_speed,
		null, 0, new float[] { 0, 0 }, new Vector3[] { new Vector3( 0, 0, 0 ), new Vector3( 0, 0, 0 ) } );

	/// <summary>
	/// Remaining limit time; this three-hour value is overwritten in init() from m_limit_time
	/// before it is ever shown.
	/// </summary>
	public System.TimeSpan m_time						= new System.TimeSpan( 3, 0, 0 );
	/// <summary>
	/// Wall-clock time at which m_time was last reduced; main() subtracts only the time since this
	/// mark and then moves the mark forward.
	/// </summary>
	private DateTime m_startTime;
	/// <summary>
	/// Set by create() when the validity time is less than a day away or already past; turns the
	/// validity text red and shows the alert animation.
	/// </summary>
	private bool m_alert								= false;
	/// <summary>
	/// Set by a successful challenge reply; on the next main() call changeCheck() clears it and
	/// raises m_scene_move_flag.
	/// </summary>
	public bool m_scene_move_check_flag					= false;
	/// <summary>
	/// Handled one main() call after changeCheck(); changeMode() clears it and replaces the scene
	/// stack.
	/// </summary>
	public bool m_scene_move_flag						= false;
	public bool m_move_slide							= false;
	/// <summary>
	/// True while a request is in flight; main() returns at once, so no animation, countdown or
	/// input is processed until a callback clears it.
	/// </summary>
	public bool m_connect								= false;
	/// <summary>
	/// When true, main() ignores both buttons and draw() leaves out the buttons and their effects.
	/// </summary>
	public bool m_no_button								= false;
	
	// ボタンが押されたか
	public bool mission_detaile_info_charenge_top_button_bool		= false;
	/// <summary>
	/// Each flag stays set while its button effect plays; main() clears it when the effect ends and
	/// only then runs the button's action.
	/// </summary>
	public bool mission_detaile_info_charenge_kakutyou_button_bool	= false;

	/// <summary>
	/// Time strings are run through GameParameter.time_adjustment once here, so create() and init()
	/// work on the adjusted values.
	/// </summary>
	public MissionDetaileDataCharenge( PrilaLio.GameConnectProt.gcm_colosseum_data d, MissionDetaile.MISSION_DETAILE type = MissionDetaile.MISSION_DETAILE.MISSION_LIST, bool no_button = false )
	{
		m_data						= d;
		m_type						= type;
		m_no_button					= no_button;
		m_data.validity_time		= GameParameter.time_adjustment( m_data.validity_time );
		m_data.limit_time			= GameParameter.time_adjustment( m_data.limit_time );
		m_data.end_time				= GameParameter.time_adjustment( m_data.end_time );

		//受取中、報酬受け取り済みは、制限時間 0日0時間0分にする
		if( m_data.state == 4 || m_data.state == 6 ){ 
			// Eight zeros match the four two-digit fields that create() slices, so these states
			// show a zero countdown.
			m_data.limit_time = "00000000";
		}
	}

	// アニメの生成( best )
	public void create()
	{
		// Every display object is rebuilt here and the button flags are cleared, so the parent
		// links set by init() point at stale objects until init() runs again.
		mission_detaile_info_charenge							= new IRes_Object( new IRes.Math.Vector3( 0, 0, 0 ), new IRes.Math.Vector3( 1, 1, 1 ), 0 );
		mission_detaile_info_charenge_top_button_bool			= false;
		mission_detaile_info_charenge_kakutyou_button_bool		= false;
		mission_detaile_info_charenge_base						= new IRes_AnimeObject( new IRes.Math.Vector3( 0, 0, 0 ),		new IRes.Math.Vector3( 1, 1, 1 ), 0, "menu/data/anim/gcolo3.bytes", new Color( 1, 1, 1, 1 ), 0, 1.0f );
		mission_detaile_info_charenge_kakutyou_button			= new IRes_AnimeObject( new IRes.Math.Vector3( 411, 21, 0 ),	new IRes.Math.Vector3( 1, 1, 1 ), 0, "menu/data/anim/gcolo3.bytes", new Color( 1, 1, 1, 1 ), 18, 1.0f );
		mission_detaile_info_charenge_top_button				= new IRes_AnimeObject( new IRes.Math.Vector3( 30, 10, 0 ),		new IRes.Math.Vector3( 1, 1, 1 ), 0, "menu/data/anim/gcolo3.bytes", new Color( 1, 1, 1, 1 ), 16, 1.0f );
		mission_detaile_info_charenge_waku						= new IRes_AnimeObject( new IRes.Math.Vector3( 30, 55, 0 ),		new IRes.Math.Vector3( 1, 1, 1 ), 0, "menu/data/anim/gcolo4.bytes", new Color( 1, 1, 1, 1 ), 22, 1.0f );
		mission_detaile_info_charenge_kakutyou					= new IRes_AnimeObject( new IRes.Math.Vector3( 510, 20, 0 ),	new IRes.Math.Vector3( 1, 1, 1 ), 0, "menu/data/anim/gcolo3.bytes", new Color( 1, 1, 1, 1 ), 42, 1.0f );
		mission_detaile_info_charenge_limit_zi_1				= new IRes_AnimeObject( new IRes.Math.Vector3( -20, 24, 0 ),	new IRes.Math.Vector3( 1, 1, 1 ), 0, "menu/data/anim/gcolo_time.bytes", new Color( 1, 1, 1, 1 ), 2, 1.0f);
		mission_detaile_info_charenge_limit_byou_10				= new IRes_AnimeObject( new IRes.Math.Vector3( 80, 24, 0 ),		new IRes.Math.Vector3( 1, 1, 1 ), 0, "menu/data/anim/gcolo_time.bytes", new Color( 1, 1, 1, 1 ), 2, 1.0f);
		mission_detaile_info_charenge_limit_hun_10				= new IRes_AnimeObject( new IRes.Math.Vector3( 20, 24, 0 ),		new IRes.Math.Vector3( 1, 1, 1 ), 0, "menu/data/anim/gcolo_time.bytes", new Color( 1, 1, 1, 1 ), 2, 1.0f);
		mission_detaile_info_charenge_limit_zi_100				= new IRes_AnimeObject( new IRes.Math.Vector3( -60, 24, 0 ),	new IRes.Math.Vector3( 1, 1, 1 ), 0, "menu/data/anim/gcolo_time.bytes", new Color( 1, 1, 1, 1 ), 2, 1.0f);
		mission_detaile_info_charenge_limit_hun_1				= new IRes_AnimeObject( new IRes.Math.Vector3( 40, 24, 0 ),		new IRes.Math.Vector3( 1, 1, 1 ), 0, "menu/data/anim/gcolo_time.bytes", new Color( 1, 1, 1, 1 ), 2, 1.0f);
		mission_detaile_info_charenge_limit_zi_10				= new IRes_AnimeObject( new IRes.Math.Vector3( -40, 24, 0 ),	new IRes.Math.Vector3( 1, 1, 1 ), 0, "menu/data/anim/gcolo_time.bytes", new Color( 1, 1, 1, 1 ), 2, 1.0f);
		mission_detaile_info_charenge_limit_space_1				= new IRes_AnimeObject( new IRes.Math.Vector3( 0, 24, 0 ),		new IRes.Math.Vector3( 1, 1, 1 ), 0, "menu/data/anim/gcolo_time.bytes", new Color( 1, 1, 1, 1 ), 12, 1.0f);
		mission_detaile_info_charenge_rank						= new IRes_AnimeObject( new IRes.Math.Vector3( 40, 57, 0 ),		new IRes.Math.Vector3( 1, 1, 1 ), 0, "menu/data/anim/gcolo3.bytes", new Color( 1, 1, 1, 1 ), 26, 1.0f);
		mission_detaile_info_charenge_kakutyou_num				= new IRes_TextObject( new IRes.Math.Vector3( 548, 28, 0 ),		new IRes.Math.Vector3( 1, 1, 1 ), 0, "01/10", new Color( 1, 1, 1, 1 ), new Vector2( 9, 9 ), TextAnchor.UpperLeft );
		mission_detaile_info_charenge_time_validity				= new IRes_TextObject( new IRes.Math.Vector3( 92, 102, 0 ),	new IRes.Math.Vector3( 1, 1, 1 ), 0, "2015年12月31日 23時59分", new Color( 1, 1, 1, 1 ), new Vector2( 8, 8 ), TextAnchor.UpperLeft );
		mission_detaile_info_charenge_retry_num					= new IRes_TextObject( new IRes.Math.Vector3( 515, 100, 0 ),	new IRes.Math.Vector3( 1, 1, 1 ), 0, "3/3回", new Color( 1, 1, 1, 1 ), new Vector2( 9, 9 ), TextAnchor.UpperLeft );
		mission_detaile_info_charenge_rank_num					= new IRes_AnimeObject( new IRes.Math.Vector3( 225, 60, 0 ),	new IRes.Math.Vector3( 1, 1, 1 ), 0, "menu/data/anim/gcolo_rank.bytes", new Color( 1, 1, 1, 1 ), 0, 1.0f);
		mission_detaile_info_charenge_limit_byou_1				= new IRes_AnimeObject( new IRes.Math.Vector3( 100, 24, 0 ),	new IRes.Math.Vector3( 1, 1, 1 ), 0, "menu/data/anim/gcolo_time.bytes", new Color( 1, 1, 1, 1 ), 2, 1.0f);
		mission_detaile_info_charenge_limit_icon				= new IRes_AnimeObject( new IRes.Math.Vector3( -45, -5, 0 ),	new IRes.Math.Vector3( 1, 1, 1 ), 0, "menu/data/anim/gcolo_time.bytes", new Color( 1, 1, 1, 1 ), 1, 1.0f);
		mission_detaile_info_charenge_limit_space_2				= new IRes_AnimeObject( new IRes.Math.Vector3( 60, 24, 0 ),		new IRes.Math.Vector3( 1, 1, 1 ), 0, "menu/data/anim/gcolo_time.bytes", new Color( 1, 1, 1, 1 ), 12, 1.0f);
		mission_detaile_info_charenge_alert						= new IRes_AnimeObject( new IRes.Math.Vector3( 80, 108, 0 ),	new IRes.Math.Vector3( 1, 1, 1 ), 0, "menu/data/anim/gcolo4.bytes", new Color( 1, 1, 1, 1 ), 6, 1.0f);
		mission_detaile_info_charenge_limit						= new IRes_AnimeObject( new IRes.Math.Vector3( 365, 60, 0 ),	new IRes.Math.Vector3( 1, 1, 1 ), 0, "menu/data/anim/gcolo_time.bytes", new Color( 1, 1, 1, 1 ), 0, 1.0f);

		mission_detaile_info_charenge_top_button_touch			= new IRes_UnityTouchState( new IRes.Math.Vector3( 30, 10, 0 ),	new IRes.Math.Vector3( 1, 1, 1 ), 0, new Vector2( 122, 20 ), -1, new Vector2[] { new Vector2( 0, 0 ), new Vector2( 244, 0 ), new Vector2( 244, 40 ), new Vector2( 0, 40 ) } );
		mission_detaile_info_charenge_kakutyou_button_touch		= new IRes_UnityTouchState( new IRes.Math.Vector3( 0, 0, 0 ),	new IRes.Math.Vector3( 1, 1, 1 ), 0, new Vector2( 54, 15 ), -1, new Vector2[] { new Vector2( 0, 0 ), new Vector2( 108, 0 ), new Vector2( 108, 30 ), new Vector2( 0, 30 ) } );
		mission_detaile_info_charenge_top_button_effect			= new IRes_AnimeObject( new IRes.Math.Vector3( 37, 15, 0 ),		new IRes.Math.Vector3( 1, 1, 1 ), 0, "menu/data/anim/gcolo3.bytes", new Color( 1, 1, 1, 1 ), 95, GameParameter.button_effect_speed );
		mission_detaile_info_charenge_kakutyou_button_effect	= new IRes_AnimeObject( new IRes.Math.Vector3( 411, 20, 0 ),	new IRes.Math.Vector3( 1, 1, 1 ), 0, "menu/data/anim/gcolo3.bytes", new Color( 1, 1, 1, 1 ), 96, GameParameter.button_effect_speed );

		// The detail panel and the formatted validity and end strings come from the already
		// adjusted record.
		m_mission_info					= MissionInfo.create( m_data );
		m_validity_time					= MissionInfo.AnnoDomini( m_data.validity_time );
		m_end_time						= MissionInfo.AnnoDomini( m_data.end_time );
		m_limit_time					= m_data.limit_time;

		// 有効期限が未設定の時のダミーを見つける
		if( ( m_data.validity_time == string.Empty ) ){
			m_data.validity_time		= "000000000000";
		}

		// 有効期限が一日前か見つける
		char [] c						= m_data.validity_time.ToCharArray();
		// The twelve characters are sliced as four-digit year, then two digits each for month,
		// day, hour and minute, in DateTime constructor order; seconds are fixed at 0.
		string s_temp					= c[ 0 ].ToString() + c[ 1 ].ToString() + c[ 2 ].ToString() + c[ 3 ].ToString();
		string s_temp0					= c[ 4 ].ToString() + c[ 5 ].ToString();
		string s_temp1					= c[ 6 ].ToString() + c[ 7 ].ToString();
		string s_temp2					= c[ 8 ].ToString() + c[ 9 ].ToString();
		string s_temp3					= c[ 10 ].ToString() + c[ 11 ].ToString();
		DateTime valid_time				= new DateTime( int.Parse( s_temp ), int.Parse( s_temp0 ), int.Parse( s_temp1 ), int.Parse( s_temp2 ), int.Parse( s_temp3 ), 0 );
		// The alert turns on once now is later than one day before expiry, which also covers an
		// expiry that has already passed.
		if( GlobalDatas.m_userdata.getTimeNow().CompareTo( valid_time.AddDays( -1 ) ) > 0 ){
			m_alert						= true;
		}

		// 制限時間を整数に変換する
		if( m_limit_time == string.Empty ){
			m_limit_time				= "00000000";
		}
		
		// Folds days into hours: "01021530" gives 1 day and 2 hours, so 26 hours, 15 minutes and
		// 30 seconds, and becomes "0261530".
		char [] t						= m_limit_time.ToCharArray();
		int i_temp						= int.Parse( new String( t, 0, 2 ) );
		int i_temp0						= int.Parse( new String( t, 2, 2 ) );
		int i_temp1						= int.Parse( new String( t, 4, 2 ) );
		int i_temp2						= int.Parse( new String( t, 6, 2 ) );
		i_temp0							= i_temp0 + ( i_temp * 24 );
		// The result has seven characters only while the hour total is below 1000, which is the
		// 3+2+2 layout that init() slices.
		m_limit_time					= String.Format( "{0:000}", i_temp0 ) + String.Format( "{0:00}", i_temp1 ) + String.Format( "{0:00}", i_temp2 );
		
		// ランクアニメ
		mission_detaile_info_charenge_rank_num.anim.ChangeSeq( (short)( m_data.gcm_rank_id - 1 ) );

		// 受発注の数値計算変私わる前にしておく
		mission_detaile_info_charenge_retry_num.text			= ( m_data.max_retry_num - m_data.retry_num ) + "/" + m_data.max_retry_num + "回";
		// Above, the rank animation uses gcm_rank_id minus one, so rank 1 selects sequence 0, and
		// the retry text shows remaining over max, for example max 3 and retry_num 1 gives "2/3回";
		// this line shows the user's challenge count over its maximum.
		mission_detaile_info_charenge_kakutyou_num.text			= ( GlobalDatas.m_userdata.m_chaliging + "/" + GlobalDatas.m_userdata.m_chaligeMax ).ToString();
		if( m_data.state == 2 )	// 受注中はアニメーションが変る
		{
			// For state 2 the base, top button and frame get different starting sequences (1, 17
			// and 21), and the countdown digits are rebuilt. This must happen before init(),
			// because init() attaches children to whichever base object exists at that time.
			mission_detaile_info_charenge_base					= new IRes_AnimeObject( new IRes.Math.Vector3( 0, 0, 0 ),		new IRes.Math.Vector3( 1, 1, 1 ), 0, "menu/data/anim/gcolo3.bytes", new Color( 1, 1, 1, 1 ), 1, 1.0f );
			mission_detaile_info_charenge_top_button			= new IRes_AnimeObject( new IRes.Math.Vector3( 30, 10, 0 ),		new IRes.Math.Vector3( 1, 1, 1 ), 0, "menu/data/anim/gcolo3.bytes", new Color( 1, 1, 1, 1 ), 17, 1.0f );
			mission_detaile_info_charenge_waku					= new IRes_AnimeObject( new IRes.Math.Vector3( 30, 55, 0 ),		new IRes.Math.Vector3( 1, 1, 1 ), 0, "menu/data/anim/gcolo4.bytes", new Color( 1, 1, 1, 1 ), 21, 1.0f );
			mission_detaile_info_charenge_limit_zi_100			= new IRes_AnimeObject( new IRes.Math.Vector3( -60, 24, 0 ),	new IRes.Math.Vector3( 1, 1, 1 ), 0, "menu/data/anim/gcolo_time.bytes", new Color( 1, 1, 1, 1 ), 2, 1.0f);
			mission_detaile_info_charenge_limit_zi_10			= new IRes_AnimeObject( new IRes.Math.Vector3( -40, 24, 0 ),	new IRes.Math.Vector3( 1, 1, 1 ), 0, "menu/data/anim/gcolo_time.bytes", new Color( 1, 1, 1, 1 ), 2, 1.0f);
			mission_detaile_info_charenge_limit_zi_1			= new IRes_AnimeObject( new IRes.Math.Vector3( -20, 24, 0 ),	new IRes.Math.Vector3( 1, 1, 1 ), 0, "menu/data/anim/gcolo_time.bytes", new Color( 1, 1, 1, 1 ), 2, 1.0f);
			mission_detaile_info_charenge_limit_space_1			= new IRes_AnimeObject( new IRes.Math.Vector3( 0, 24, 0 ),		new IRes.Math.Vector3( 1, 1, 1 ), 0, "menu/data/anim/gcolo_time.bytes", new Color( 1, 1, 1, 1 ), 12, 1.0f);
			mission_detaile_info_charenge_limit_hun_10			= new IRes_AnimeObject( new IRes.Math.Vector3( 20, 24, 0 ),		new IRes.Math.Vector3( 1, 1, 1 ), 0, "menu/data/anim/gcolo_time.bytes", new Color( 1, 1, 1, 1 ), 2, 1.0f);
			mission_detaile_info_charenge_limit_hun_1			= new IRes_AnimeObject( new IRes.Math.Vector3( 40, 24, 0 ),		new IRes.Math.Vector3( 1, 1, 1 ), 0, "menu/data/anim/gcolo_time.bytes", new Color( 1, 1, 1, 1 ), 2, 1.0f);
			mission_detaile_info_charenge_limit_space_2			= new IRes_AnimeObject( new IRes.Math.Vector3( 60, 24, 0 ),		new IRes.Math.Vector3( 1, 1, 1 ), 0, "menu/data/anim/gcolo_time.bytes", new Color( 1, 1, 1, 1 ), 12, 1.0f);
			mission_detaile_info_charenge_limit_byou_10			= new IRes_AnimeObject( new IRes.Math.Vector3( 80, 24, 0 ),		new IRes.Math.Vector3( 1, 1, 1 ), 0, "menu/data/anim/gcolo_time.bytes", new Color( 1, 1, 1, 1 ), 2, 1.0f);
			mission_detaile_info_charenge_limit_byou_1			= new IRes_AnimeObject( new IRes.Math.Vector3( 100, 24, 0 ),	new IRes.Math.Vector3( 1, 1, 1 ), 0, "menu/data/anim/gcolo_time.bytes", new Color( 1, 1, 1, 1 ), 2, 1.0f);
		}
		else
		if( m_data.state == 5 )	// 報酬受け取りはアニメーションが変る
		{
			// State 5 rebuilds with the same arguments as the default set above; any other state
			// keeps the objects created earlier.
			mission_detaile_info_charenge_base					= new IRes_AnimeObject( new IRes.Math.Vector3( 0, 0, 0 ),		new IRes.Math.Vector3( 1, 1, 1 ), 0, "menu/data/anim/gcolo3.bytes", new Color( 1, 1, 1, 1 ), 0, 1.0f );
			mission_detaile_info_charenge_top_button			= new IRes_AnimeObject( new IRes.Math.Vector3( 30, 10, 0 ),		new IRes.Math.Vector3( 1, 1, 1 ), 0, "menu/data/anim/gcolo3.bytes", new Color( 1, 1, 1, 1 ), 16, 1.0f );
			mission_detaile_info_charenge_waku					= new IRes_AnimeObject( new IRes.Math.Vector3( 30, 55, 0 ),		new IRes.Math.Vector3( 1, 1, 1 ), 0, "menu/data/anim/gcolo4.bytes", new Color( 1, 1, 1, 1 ), 22, 1.0f );
			mission_detaile_info_charenge_limit_zi_100			= new IRes_AnimeObject( new IRes.Math.Vector3( -60, 24, 0 ),	new IRes.Math.Vector3( 1, 1, 1 ), 0, "menu/data/anim/gcolo_time.bytes", new Color( 1, 1, 1, 1 ), 2, 1.0f);
			mission_detaile_info_charenge_limit_zi_10			= new IRes_AnimeObject( new IRes.Math.Vector3( -40, 24, 0 ),	new IRes.Math.Vector3( 1, 1, 1 ), 0, "menu/data/anim/gcolo_time.bytes", new Color( 1, 1, 1, 1 ), 2, 1.0f);
			mission_detaile_info_charenge_limit_zi_1			= new IRes_AnimeObject( new IRes.Math.Vector3( -20, 24, 0 ),	new IRes.Math.Vector3( 1, 1, 1 ), 0, "menu/data/anim/gcolo_time.bytes", new Color( 1, 1, 1, 1 ), 2, 1.0f);
			mission_detaile_info_charenge_limit_space_1			= new IRes_AnimeObject( new IRes.Math.Vector3( 0, 24, 0 ),		new IRes.Math.Vector3( 1, 1, 1 ), 0, "menu/data/anim/gcolo_time.bytes", new Color( 1, 1, 1, 1 ), 12, 1.0f);
			mission_detaile_info_charenge_limit_hun_10			= new IRes_AnimeObject( new IRes.Math.Vector3( 20, 24, 0 ),		new IRes.Math.Vector3( 1, 1, 1 ), 0, "menu/data/anim/gcolo_time.bytes", new Color( 1, 1, 1, 1 ), 2, 1.0f);
			mission_detaile_info_charenge_limit_hun_1			= new IRes_AnimeObject( new IRes.Math.Vector3( 40, 24, 0 ),		new IRes.Math.Vector3( 1, 1, 1 ), 0, "menu/data/anim/gcolo_time.bytes", new Color( 1, 1, 1, 1 ), 2, 1.0f);
			mission_detaile_info_charenge_limit_space_2			= new IRes_AnimeObject( new IRes.Math.Vector3( 60, 24, 0 ),		new IRes.Math.Vector3( 1, 1, 1 ), 0, "menu/data/anim/gcolo_time.bytes", new Color( 1, 1, 1, 1 ), 12, 1.0f);
			mission_detaile_info_charenge_limit_byou_10			= new IRes_AnimeObject( new IRes.Math.Vector3( 80, 24, 0 ),		new IRes.Math.Vector3( 1, 1, 1 ), 0, "menu/data/anim/gcolo_time.bytes", new Color( 1, 1, 1, 1 ), 2, 1.0f);
			mission_detaile_info_charenge_limit_byou_1			= new IRes_AnimeObject( new IRes.Math.Vector3( 100, 24, 0 ),	new IRes.Math.Vector3( 1, 1, 1 ), 0, "menu/data/anim/gcolo_time.bytes", new Color( 1, 1, 1, 1 ), 2, 1.0f);
		}
	}
	
	// 初めの処理( best )
	public void init()
	{
		// Slides the base panel from x=720 to x=0, pairing times 0 and 20 with those two
		// positions.
		mission_detaile_base_move						= new IRes_TransAnimeObject( IRes_Animetion.PlayType.Normal, GameParameter.move_speed,
															mission_detaile_info_charenge_base, 0,
															new float[] { 0, 20 },
															new Vector3[] { new Vector3( 720, 0, 0 ), new Vector3( 0, 0, 0 ) } );

		// ネスト
		mission_detaile_info_charenge_base.root				= mission_detaile_info_charenge;
		// Buttons, frame, rank and texts hang off the base, so they move with its slide.
		mission_detaile_info_charenge_kakutyou_button.root	= mission_detaile_info_charenge_base;
		mission_detaile_info_charenge_top_button.root		= mission_detaile_info_charenge_base;
		mission_detaile_info_charenge_waku.root				= mission_detaile_info_charenge_base;
		mission_detaile_info_charenge_kakutyou.root			= mission_detaile_info_charenge_base;
		// Countdown digits, separators and icon hang off the limit object, which is itself
		// attached to the base at the end of this block.
		mission_detaile_info_charenge_limit_zi_1.root		= mission_detaile_info_charenge_limit;
		mission_detaile_info_charenge_limit_byou_10.root	= mission_detaile_info_charenge_limit;
		mission_detaile_info_charenge_limit_hun_10.root		= mission_detaile_info_charenge_limit;
		mission_detaile_info_charenge_limit_zi_100.root		= mission_detaile_info_charenge_limit;
		mission_detaile_info_charenge_limit_hun_1.root		= mission_detaile_info_charenge_limit;
		mission_detaile_info_charenge_limit_zi_10.root		= mission_detaile_info_charenge_limit;
		mission_detaile_info_charenge_limit_space_1.root	= mission_detaile_info_charenge_limit;
		mission_detaile_info_charenge_rank.root				= mission_detaile_info_charenge_base;
		mission_detaile_info_charenge_kakutyou_num.root		= mission_detaile_info_charenge_base;
		mission_detaile_info_charenge_time_validity.root	= mission_detaile_info_charenge_base;
		mission_detaile_info_charenge_retry_num.root		= mission_detaile_info_charenge_base;
		mission_detaile_info_charenge_rank_num.root			= mission_detaile_info_charenge_base;
		mission_detaile_info_charenge_limit_byou_1.root		= mission_detaile_info_charenge_limit;
		mission_detaile_info_charenge_limit_icon.root		= mission_detaile_info_charenge_limit;
		mission_detaile_info_charenge_limit_space_2.root	= mission_detaile_info_charenge_limit;
		mission_detaile_info_charenge_alert.root			= mission_detaile_info_charenge_base;

		mission_detaile_info_charenge_limit.root			= mission_detaile_info_charenge_base;
		mission_detaile_info_charenge_top_button_effect.root	= mission_detaile_info_charenge_base;
		mission_detaile_info_charenge_kakutyou_button_effect.root= mission_detaile_info_charenge_base;
		
		// Touch areas are rooted on their button animations, so the hit regions follow the buttons
		// as the base slides.
		mission_detaile_info_charenge_top_button_touch.root		= mission_detaile_info_charenge_top_button;
		mission_detaile_info_charenge_kakutyou_button_touch.root= mission_detaile_info_charenge_kakutyou_button;

		// The text width is measured from the formatted validity string before the text is
		// assigned.
		mission_detaile_info_charenge_time_validity.font.x		= IRes2DManager.getStringSafeSize_Width( m_validity_time, 8, 180 );
		
		mission_detaile_info_charenge_time_validity.text		= m_validity_time;
		
		if( m_alert ){ mission_detaile_info_charenge_time_validity.setColor( 1, 0, 0, 1 ); }
		
		// The frame calls back into this object, which forwards input and drawing to the mission
		// detail panel.
		m_frame.addObject( new IResCallBackObject( new IResCallBackObject.MainCallBack( frameMain ), new IResCallBackObject.DrawCallBack( frameDraw ) ) );
		m_frame.m_pos									= new IRes.Math.Vector3( 30, 130, 0 );
		m_frame.WidthMax								= 650;
		// The scroll extent is never below the 250-pixel visible height, so a panel of height 400
		// scrolls by 150 and one of 200 does not scroll.
		m_frame.HeightMax								= ( m_mission_info.height_size > 250 )? m_mission_info.height_size : 250;
		m_frame.Width									= 650;
		m_frame.Height									= 250;
		m_frame.drawScrollBerWidth						= false;
		m_frame.drawScrollBerHeight						= true;
		// Alpha 0 keeps the frame background invisible.
		m_frame.m_frameColor							= new Color(0.5f, 0.5f, 0.5f, 0.0f);
		
		// The countdown clock starts here, so time spent before init() is never deducted.
		m_startTime										= DateTime.Now;
		
		// 制限時間から時間を作る。
		char [] t						= m_limit_time.ToCharArray();
		// Slices the HHHMMSS string from create(): "0261530" becomes TimeSpan(26, 15, 30).
		int i_temp						= int.Parse( new String( t, 0, 3 ) );
		int i_temp0						= int.Parse( new String( t, 3, 2 ) );
		int i_temp1						= int.Parse( new String( t, 5, 2 ) );

		m_time							= new System.TimeSpan( i_temp, i_temp0, i_temp1 );

		// The digits are set once here so that states other than 2, which never tick, still show
		// their limit.
		limitTimeChangeAnim();
	}

	// メインループ( best )
	public void main( IResInput input )
	{
		// While a request runs, the whole card is frozen, including the countdown, whose elapsed
		// time is still deducted afterwards because m_startTime is not moved.
		if( m_connect ){ return ; }

		// Scene change runs over two frames: this call adds the transition animation, and the next
		// call replaces the scenes.
		if( m_scene_move_check_flag ){
			changeCheck( input );
			return ;
		}
		
		if( m_scene_move_flag ){
			changeMode();
			return ;
		}
		
		// 受注中は時間を計測する。
		if( m_data.state == 2 )	// 受注中
		{
			// 刻々と減る
			m_time	-= ( DateTime.Now - m_startTime );
			// Moving the mark each frame means each call subtracts only its own slice of elapsed
			// time.
			m_startTime	= DateTime.Now;
			
			// マイナスならゼロにする
			if( m_time.Days <= 0 && m_time.Hours <= 0 && m_time.Minutes <= 0 && m_time.Seconds <= 0 ){
				// A negative TimeSpan has all components zero or below, so overrun clamps to zero,
				// as does a remainder under one second.
				m_time	= new System.TimeSpan( 0, 0, 0 );
			}
			
			// Only state 2 ticks, so the digits are refreshed every frame only while the countdown
			// runs.
			limitTimeChangeAnim();
		}

		// Only animation objects advance here; the text objects and touch states have no per-frame
		// update in this class.
		mission_detaile_info_charenge_base.main();
		mission_detaile_info_charenge_kakutyou_button.main();
		mission_detaile_info_charenge_top_button.main();
		mission_detaile_info_charenge_waku.main();
		mission_detaile_info_charenge_kakutyou.main();
		mission_detaile_info_charenge_limit_zi_1.main();
		mission_detaile_info_charenge_limit_byou_10.main();
		mission_detaile_info_charenge_limit_hun_10.main();
		mission_detaile_info_charenge_limit_zi_100.main();
		mission_detaile_info_charenge_limit_hun_1.main();
		mission_detaile_info_charenge_limit_zi_10.main();
		mission_detaile_info_charenge_limit_space_1.main();
		mission_detaile_info_charenge_rank.main();
		mission_detaile_info_charenge_rank_num.main();
		mission_detaile_info_charenge_limit_byou_1.main();
		mission_detaile_info_charenge_limit_icon.main();
		mission_detaile_info_charenge_limit_space_2.main();
		mission_detaile_info_charenge_alert.main();
		mission_detaile_info_charenge_limit.main();

		// ボタンが押されたか
		if( !m_no_button )
		{
			// The first button only responds in state 5; the second button responds in any state.
			if( m_data.state == 5 &&mission_detaile_info_charenge_top_button_touch.isTouchUp( input ) ){
				mission_detaile_info_charenge_top_button_bool		= true;
				IResSceneManager.m_soundManager.playSe( GameParameter.createSePath( 4 ) );
			}

			if( mission_detaile_info_charenge_kakutyou_button_touch.isTouchUp( input ) ){
				mission_detaile_info_charenge_kakutyou_button_bool	= true;
				IResSceneManager.m_soundManager.playSe( GameParameter.createSePath( 4 ) );
			}
		}
		
		if( !m_no_button )
		{
			// 受注中
			if( mission_detaile_info_charenge_top_button_bool )
			{
				// The effect plays to its end before the action runs; the return at the bottom of
				// this block skips the frame update on every frame the effect plays.
				mission_detaile_info_charenge_top_button_effect.main();
	
				if( mission_detaile_info_charenge_top_button_effect.isEnd() )
				{
					mission_detaile_info_charenge_top_button_effect.reset();
					mission_detaile_info_charenge_top_button_bool	= false;

					// When the caution check returns true, no request is sent and the card stays
					// as it is.
					if( ColiseumDefine.setCaution_validityTimeLimit( m_data.validity_time, "有効期限が過ぎています。", false ) ){ return ; }

					// - - - - - - - - -
					// 受注処理
					challengeMission_connectStart();
					// - - - - - - - - -
				}
				return ;
			}
			else if( mission_detaile_info_charenge_kakutyou_button_bool )	// 枠と外のガイダンス
			{
				mission_detaile_info_charenge_kakutyou_button_effect.main();
				
				if( mission_detaile_info_charenge_kakutyou_button_effect.isEnd() )
				{
					mission_detaile_info_charenge_kakutyou_button_effect.reset();
					mission_detaile_info_charenge_kakutyou_button_bool		= false;
					// From the result screen the stack is rebuilt as colosseum plus shop; from
					// anywhere else the shop is pushed on top.
					if( m_type == MissionDetaile.MISSION_DETAILE.RESULT ){
						MenuScene.m_instance.clearAddScene( new MenuScene.MenuSubScene[] { new ColiseumScene( MenuScene.m_instance, true ), new WebMenu( false, MenuScene.m_instance, NetworkConnectList.SHOP, 0, null ) } );
					}else{
						MenuScene.m_instance.addSubScene( new MenuScene.MenuSubScene[] { new WebMenu( false, MenuScene.m_instance, NetworkConnectList.SHOP, 0, null ) } );
					}
				}
				return ;
			}
		}

		// 下層
		m_frame.m_pos.set( 30 + mission_detaile_info_charenge_base.pos.x, 130, 0 );
		// The frame's x follows the base's sliding x, so the scrolled panel slides in with the
		// card.
		m_frame.main( input );
	}
	
	/// <summary>
	/// Draws lower layers first and buttons, effects and the scroll frame last; the countdown
	/// digits are drawn before their parent limit object.
	/// </summary>
	public void draw()
	{
		// 下層
		//
		// アニメーション
		mission_detaile_info_charenge_base.draw();
		mission_detaile_info_charenge_waku.draw();
		mission_detaile_info_charenge_kakutyou.draw();
		mission_detaile_info_charenge_limit_zi_1.draw();
		mission_detaile_info_charenge_limit_byou_10.draw();
		mission_detaile_info_charenge_limit_hun_10.draw();
		mission_detaile_info_charenge_limit_zi_100.draw();
		mission_detaile_info_charenge_limit_hun_1.draw();
		mission_detaile_info_charenge_limit_zi_10.draw();
		mission_detaile_info_charenge_limit_space_1.draw();
		mission_detaile_info_charenge_rank.draw();
		
		// テキスト
		mission_detaile_info_charenge_kakutyou_num.draw();
		mission_detaile_info_charenge_time_validity.draw();
		mission_detaile_info_charenge_retry_num.draw();
		
		// ランク
		mission_detaile_info_charenge_rank_num.draw();
		mission_detaile_info_charenge_limit_byou_1.draw();
		mission_detaile_info_charenge_limit_icon.draw();
		mission_detaile_info_charenge_limit_space_2.draw();
		
		// The alert animation is drawn only when create() found the validity within a day or
		// already past.
		if( m_alert ){ mission_detaile_info_charenge_alert.draw(); }
		
		mission_detaile_info_charenge_limit.draw();
		
		// 上層
		//
		if( !m_no_button )
		{
			// These are skipped under m_no_button, matching main(), which then never registers
			// taps.
			mission_detaile_info_charenge_kakutyou_button.draw();
			mission_detaile_info_charenge_top_button.draw();
			
			// ボタンエフェクト
			if( mission_detaile_info_charenge_top_button_bool ){
				mission_detaile_info_charenge_top_button_effect.draw();	// ボタンエフェクト
			}
			
			if( mission_detaile_info_charenge_kakutyou_button_bool ){
				mission_detaile_info_charenge_kakutyou_button_effect.draw();	// ボタンエフェクト
			}
		}
		
		// Drawn last, which also draws the mission detail panel through frameDraw.
		m_frame.draw();
	}
	
	/// <summary>
	/// Runs through m_frame.main() each frame to forward input to the detail panel.
	/// </summary>
	public int frameMain( IResInput input ){
		m_mission_info.main( input );
		return 0;
	}
	public void frameDraw( IRes.Math.Vector3 scroll ){
		m_mission_info.draw();
	}

	/// <summary>
	/// Virtual, so a subclass can lay out the countdown differently.
	/// </summary>
	public virtual void limitTimeChangeAnim( )
	{
		// Days are folded into hours, so a three-digit hour field carries the whole day count (0
		// to 999 hours).
		int seq_day							= m_time.Days * 24 + m_time.Hours;
		int seq_min							= m_time.Minutes;
		int seq_sec							= m_time.Seconds;
		
		// The sequence offset is 22 when the countdown runs with under 3 hours left, 11 when it
		// runs with 3 or more, and 0 in every other state.
		short add_seq						= 0;
		if( seq_day < 3 )
		{
			if( m_data.state == 2 )// 受注中の場合
			{
				add_seq					= 22;
			}
		}
		else
		{
			if( m_data.state == 2 )// 受注中の場合
			{
				add_seq					= 11;
			}
		}

		// 一日と時間
		mission_detaile_info_charenge_limit_zi_100.anim.ChangeSeq( ( short )( 2 + ( seq_day / 100 ) + add_seq ) );
		// Each digit takes sequence 2 plus its value plus the offset; for 26:15:30 in state 2 the
		// offset is 11, so the hour digits are 13, 15 and 19, the minutes 14 and 18, the seconds
		// 16 and 13, and the separators 23.
		seq_day									%= 100;
		mission_detaile_info_charenge_limit_zi_10.anim.ChangeSeq( ( short )( 2 + ( seq_day / 10 ) + add_seq ) );
		seq_day									%= 10;
		mission_detaile_info_charenge_limit_zi_1.anim.ChangeSeq( ( short )( 2 + seq_day + add_seq ) );
		mission_detaile_info_charenge_limit_space_1.anim.ChangeSeq( ( short )( 12 + add_seq ) );
		
		// 分
		mission_detaile_info_charenge_limit_hun_10.anim.ChangeSeq( ( short )( 2 + ( seq_min / 10 ) + add_seq ) );
		seq_min									%= 10;
		mission_detaile_info_charenge_limit_hun_1.anim.ChangeSeq( ( short )( 2 + seq_min + add_seq ) );
		mission_detaile_info_charenge_limit_space_2.anim.ChangeSeq( ( short )( 12 + add_seq ) );

		// 秒
		mission_detaile_info_charenge_limit_byou_10.anim.ChangeSeq( ( short )( 2 + ( seq_sec / 10 ) + add_seq ) );
		seq_sec									%= 10;
		mission_detaile_info_charenge_limit_byou_1.anim.ChangeSeq( ( short )( 2 + seq_sec + add_seq ) );
	}

	// シーン切り替えの前準備(動きを全部テーブルにそのまま入れ替える)
	public void changeCheck( IResInput input ){
		// The input is not read; this only advances the two-step scene change and starts the
		// transition animation.
		m_scene_move_check_flag					= false;

		m_scene_move_flag						= true;

		#region 文字のループ
		MenuScene.m_instance.addGGeneObject( new ColiseumAnim() );
		#endregion

		return ;
	}
	
	/// <summary>
	/// Replaces the whole sub-scene stack with the colosseum scene and the challenge list.
	/// </summary>
	public void changeMode(){
		m_scene_move_flag				= false;
		MenuScene.m_instance.clearAddScene( new MenuScene.MenuSubScene[] { new ColiseumScene( MenuScene.m_instance, true ), new ChallengeListScene( MenuScene.m_instance ) } );
		return ;
	}

	// ---------------------------------------------
	// 任務受注
	// challenge_g_mission
	// ---------------------------------------------
	private void challengeMission_connectStart(){
		// Setting m_connect first freezes main() until a callback clears it; the ticket request is
		// listed before the challenge request.
		m_connect				= true;
		MenuScene.m_instance.connectStart( new NetworkThreadObject[] {	LocalSaveData.createGetTicketThread( MenuScene.m_instance, NetworkSetting.IS_DUMMY_CONNECT_COLISENUM, null ),
																		challengeMission( NetworkSetting.IS_DUMMY_CONNECT_COLISENUM ) } );
	}
	
	/// <summary>
	/// Sends the single card id of m_data, with a ticket id, as a one-element list.
	/// </summary>
	private NetworkThreadObject challengeMission( bool dummy = true )
	{
		List<string> ids				= new List<string>();
		ids.Add( m_data.gcm_user_card_id );
		
		string d_text					= "【challenge_g_mission】通信\n";
		for( int i = 0; i < ids.Count; i++ ){
			d_text						+= "[" + i + "]gcm_card_id_list:" + ids[ i ];
		}
		return new NetworkThreadObject( () =>
		{
			challenge_g_mission_Q ret	= new challenge_g_mission_Q()
			{
				user_id						= LocalSaveData.getUserID(),
				ticket_id					= LocalSaveData.getTicketID(),
				gcm_card_num				= ( byte )( ids.Count ),
				gcm_card_id_list			= ids.ToArray()
			};
			
			return ret;
		}, MenuScene.m_instance.createSuccessCall( ( r ) =>
		{
			// m_connect is cleared before the null and success checks, so main() resumes even when
			// the reply is null or reports failure.
			m_connect						= false;
			
			if( r == null ){
				return ;
			}
			
			challenge_g_mission_R mes = ( challenge_g_mission_R )r;
			
			// Only a reply with success equal to 1 deletes the ticket and starts the scene change.
			if( mes.success != 1 ){ return ; }

			// 前のTicketなのでdeleteしておく
			LocalSaveData.deleteTicketID();

			// Picked up by the next main() call, which starts the two-step scene change.
			m_scene_move_check_flag			= true;
		} ), MenuScene.m_instance.createErrorCall( () =>
		{
			// 前のTicketなのでdeleteしておく
			LocalSaveData.deleteTicketID();

			// On error the ticket is deleted as well, and the card becomes responsive again
			// without a scene change.
			m_connect						= false;
		} ), dummy, 200, 0, false );
	}
	
	// ---------------------------------------------
	// 任務情報取得
	// discardMissionInto
	// ---------------------------------------------
	private NetworkThreadObject getGMissionIntoThread( bool dummy = true )
	{
		// Same one-card id list as challengeMission(), but the request carries no ticket id.
		List<string> ids					= new List<string>();
		ids.Add( m_data.gcm_user_card_id );
		
		string d_text						= string.Empty;
		d_text								= "【discard_g_mission】通信 ------------------------\n";
		d_text								+= "[gcm_card_num]:" + ids.Count + "\n";
		for( int i = 0; i < ids.Count; i++ ){
			d_text							+= "---" + i + "[gcm_card_id_list]:" + ids[ i ] + "\n";
		}
		return new NetworkThreadObject( () =>
		{
			get_g_mission_info_Q ret	= new get_g_mission_info_Q()
			{
				user_id						= LocalSaveData.getUserID(),
				gcm_card_num				= (byte)( ids.Count ),
				gcm_card_id_list			= ids.ToArray()
			};
			
			return ret;
		}, MenuScene.m_instance.createSuccessCall( ( r ) =>
		{
			if( r == null ){
				return ;
			}
			
			get_g_mission_info_R mes = ( get_g_mission_info_R )r;

			// Each returned card overwrites m_data, so after the loop m_data holds the last entry;
			// an empty list leaves m_data unchanged. Display objects are not rebuilt here.
			for( int i = 0; i < mes.gcm_card_num; i++ ){
				this.m_data						= mes.gcm_card_data_list[ i ];
	
				// ---------------------------------------------
				// テスト表示
				d_text							= string.Empty;
				d_text							= "i:" + i +
												"\ngcm_user_card_id:" + mes.gcm_card_data_list[ i ].gcm_user_card_id +
												"\nstate:" + mes.gcm_card_data_list[ i ].state +
												"\nvalidity_time:" + mes.gcm_card_data_list[ i ].validity_time +
												"\nlimit_time:" + mes.gcm_card_data_list[ i ].limit_time +
												"\nend_time:" + mes.gcm_card_data_list[ i ].end_time +
												"\nmax_retry_num:" + mes.gcm_card_data_list[ i ].max_retry_num +
												"\nretry_num:" + mes.gcm_card_data_list[ i ].retry_num +
												"\n-----r_num:" + mes.gcm_card_data_list[ i ].r_num +
												"\n";
	
				// リワードここから
				for( int j = 0; j < mes.gcm_card_data_list[ i ].r_num; j++ ){
					d_text						+= "reward_appli_item_id[" + j + "]:" + mes.gcm_card_data_list[ i ].reward_appli_item_id[ j ] +
											   	"\nreward_item_num[" + j + "]:" + mes.gcm_card_data_list[ i ].reward_item_num[ j ] +
											   	"\nreward_item_name[" + j + "]:" + mes.gcm_card_data_list[ i ].reward_item_name[ j ] +
											   	"\n";
				}
				
				d_text							+= "-----d_num:" + mes.gcm_card_data_list[ i ].d_num + "\n";
				
				// ここから
				for( int j = 0; j < mes.gcm_card_data_list[ i ].d_num; j++ )
				{
					d_text						+= "max_win[" + j + "]:" + mes.gcm_card_data_list[ i ].max_win[ j ] +
												"\nwin[" + j + "]:" + mes.gcm_card_data_list[ i ].win[ j ] +
												"\ntext[" + j + "]:" + mes.gcm_card_data_list[ i ].text[ j ] +
												"\n";
	
					d_text						+= "-----designation_array[" + j + "].num:" + mes.gcm_card_data_list[ i ].designation_array[ j ].num +
											   	"\n";
	
					for( int k = 0; k < mes.gcm_card_data_list[ i ].designation_array[ j ].num; k++ )
					{
						d_text						+= "designation_array[" + j + "].appli_item_id:" + mes.gcm_card_data_list[ i ].designation_array[ j ].appli_item_id[ k ] +
												   	"\n";
					}
				}
			}
			
			// おしまい
			m_connect						= false;
		} ), MenuScene.m_instance.createErrorCall( () =>
		{
			// An error only unfreezes main(); m_data is left as it was.
			m_connect					= false;
		} ), dummy, 200, 0, true );
	}
}
