/*
 * Builds two kinds of mission detail panel from a gcm_colosseum_data record:
 * MissionDetaileDataNormal for normal missions, and MissionDetaileDataNormal2 for daily and
 * challenge missions, which adds a retry counter and a digit-by-digit time display. Each
 * constructor runs the record's time fields through GameParameter.time_adjustment, formats the
 * text, and picks animation sequences from the panel type and mission state. init() then parents
 * every sprite to a base object, creates the slide-in transition from x 720 to 0, and sets up a
 * scroll frame around the MissionInfo body. Call the constructor, then init(), then main() and
 * draw() each frame.
 */
using UnityEngine;
using static PrilaLio.GameConnectProt;
/// <summary>
/// 通常ミッション用の情報
/// </summary>
public class MissionDetaileDataNormal : object
{
	/// <summary>
	/// Body content built by MissionInfo.create; it is updated and drawn only through frameMain and
	/// frameDraw, which the scroll frame calls back.
	/// </summary>
	public MissionInfo m_mission_info;
	public gcm_colosseum_data m_data;
	
////////////////
	public IRes_TransAnimeObject mission_detaile_base_move;
////////////////
	public MissionDetaile.MISSION_DETAILE m_type = MissionDetaile.MISSION_DETAILE.END;
	
	/// <summary>
	/// Filled in the constructor: validity and end times go through MissionInfo.AnnoDomini, while
	/// m_limit_time keeps the raw limit_time string.
	/// </summary>
	public string m_validity_time 	= string.Empty;
	public string m_limit_time 		= string.Empty;
	public string m_end_time 		= string.Empty;
	
	
	/// <summary>
	/// Scroll window around the mission body; it is configured and given its callbacks in init().
	/// </summary>
	protected IResWindowFrame 	m_frame = new IResWindowFrame();
	
	
	/// <summary>
	/// Top of the sprite hierarchy; init() parents mission_detaile_base to it, and every other
	/// sprite here to mission_detaile_base.
	/// </summary>
	public IRes_Object 		mission_detaile 	= new IRes_Object(new IRes.Math.Vector3(0,0,0)							,new IRes.Math.Vector3(1,1,1),0			);
	/// <summary>
	/// The placeholder date is replaced in init(), and this object actually shows m_end_time, not
	/// m_limit_time.
	/// </summary>
	public IRes_TextObject		mission_detaile_time_limit				= new IRes_TextObject(new IRes.Math.Vector3(440		,97 ,0),new IRes.Math.Vector3(1,1,1),0	,"2015年 12月31日 23時59分",new Color(1,1,1,1)	,new Vector2(8,8),TextAnchor.UpperCenter);
	public IRes_TextObject		mission_detaile_time_validity				= new IRes_TextObject(new IRes.Math.Vector3(448		,74 ,0),new IRes.Math.Vector3(1,1,1),0	,"2015年 12月31日 23時59分",new Color(1,1,1,1)	,new Vector2(8,8),TextAnchor.UpperCenter);
	/// <summary>
	/// Every other sprite here is parented to this base, so moving its x moves the whole panel.
	/// </summary>
	public IRes_AnimeObject	mission_detaile_base				= new IRes_AnimeObject(new IRes.Math.Vector3(0		,0	,0),new IRes.Math.Vector3(1,1,1),0	,"menu/data/anim/gcolo3.bytes",new Color(1,1,1,1)	, 0	,1.0f,true);
	public IRes_AnimeObject	mission_detaile_top_sitazi		= new IRes_AnimeObject(new IRes.Math.Vector3(35		,28	,0),new IRes.Math.Vector3(1,1,1),0	,"menu/data/anim/gcolo4.bytes",new Color(1,1,1,1)	, 7	,1.0f,true);
	public IRes_AnimeObject	mission_detaile_waku				= new IRes_AnimeObject(new IRes.Math.Vector3(30		,65	,0),new IRes.Math.Vector3(1,1,1),0	,"menu/data/anim/gcolo3.bytes",new Color(1,1,1,1)	, 37	,1.0f,true);
	/// <summary>
	/// The constructor picks its sequence from gcm_rank_id minus one: rank id 1 shows sequence 0,
	/// rank id 3 shows sequence 2.
	/// </summary>
	public IRes_AnimeObject	mission_detaile_rank_num			= new IRes_AnimeObject(new IRes.Math.Vector3(215	,73	,0),new IRes.Math.Vector3(1,1,1),0	,"menu/data/anim/gcolo_rank.bytes",new Color(1,1,1,1)	, 27	,1.0f,true);
	public IRes_AnimeObject	mission_detaile_top				= new IRes_AnimeObject(new IRes.Math.Vector3(20		,10	,0),new IRes.Math.Vector3(1,1,1),0	,"menu/data/anim/gcolo4.bytes",new Color(1,1,1,1)	, 2	,1.0f,true);
	public IRes_AnimeObject	mission_detaile_rank				= new IRes_AnimeObject(new IRes.Math.Vector3(35		,73	,0),new IRes.Math.Vector3(1,1,1),0	,"menu/data/anim/gcolo3.bytes",new Color(1,1,1,1)	, 26	,1.0f,true);
	
	/// <summary>
	/// type defaults to MISSION_LIST; the type and state checks below may replace
	/// mission_detaile_top and mission_detaile_waku with new objects, so init() must run afterwards
	/// for the root links to reach the replacements.
	/// </summary>
	public MissionDetaileDataNormal(gcm_colosseum_data d,MissionDetaile.MISSION_DETAILE type = MissionDetaile.MISSION_DETAILE.MISSION_LIST)
	{
		m_data = d;
		m_type = type;
		
		m_data.validity_time = GameParameter.time_adjustment(m_data.validity_time);
		m_data.limit_time	 = GameParameter.time_adjustment(m_data.limit_time);
		m_data.end_time 	 = GameParameter.time_adjustment(m_data.end_time);
		
		// For failure and timeout the limit is forced to the all-zero eight-character string, the
		// same DDHHMMSS layout that MissionDetaileDataNormal2 parses.
		if( m_data.state == (uint)gcm_colosseum_data.GCM_COLOSSEUM_STATE.GCM_COLOSSEUM_STATE_FAILURE ||m_data.state == (uint)gcm_colosseum_data.GCM_COLOSSEUM_STATE.GCM_COLOSSEUM_STATE_TIMEOUT 	)
		{
			m_data.limit_time = "00000000";
		}
		
		// MissionInfo.create runs after the times have been adjusted and the failure/timeout limit
		// has been zeroed.
		m_mission_info = MissionInfo.create(d);
		
		m_validity_time = MissionInfo.AnnoDomini(d.validity_time);
		m_end_time = MissionInfo.AnnoDomini(d.end_time);
		m_limit_time = d.limit_time;
		
		mission_detaile_rank_num.anim.ChangeSeq((short)(d.gcm_rank_id-1));
		
		m_type = type;
				
		// The mission list uses sequence 56 of gcolo3 for the header. A running mission also swaps
		// the frame for sequence 22 of gcolo4 at (30,55); other states keep the frame from the
		// field initializer.
		if(m_type == MissionDetaile.MISSION_DETAILE.MISSION_LIST)
		{	
			mission_detaile_top					= new IRes_AnimeObject(new IRes.Math.Vector3(30		,15	,0),new IRes.Math.Vector3(1,1,1),0	,"menu/data/anim/gcolo3.bytes",new Color(1,1,1,1)	, 56	,1.0f,true);
			if(d.state == (uint)gcm_colosseum_data.GCM_COLOSSEUM_STATE.GCM_COLOSSEUM_STATE_RUN)
			{
				mission_detaile_waku				= new IRes_AnimeObject(new IRes.Math.Vector3(30		,55	,0),new IRes.Math.Vector3(1,1,1),0	,"menu/data/anim/gcolo4.bytes",new Color(1,1,1,1)	, 22	,1.0f,true);
			}
		}
		// The history list uses header sequence 57, and the frame shows the outcome: 37 for clear,
		// 38 for failure or timeout, 39 for disabled. Any other state keeps the initializer's 37.
		if(m_type == MissionDetaile.MISSION_DETAILE.HISTORY_LIST)
		{	
			mission_detaile_top					= new IRes_AnimeObject(new IRes.Math.Vector3(30		,15	,0),new IRes.Math.Vector3(1,1,1),0	,"menu/data/anim/gcolo3.bytes",new Color(1,1,1,1)	, 57	,1.0f,true);
			if(d.state == (uint)gcm_colosseum_data.GCM_COLOSSEUM_STATE.GCM_COLOSSEUM_STATE_CLEAR)
			{
				mission_detaile_waku.anim.ChangeSeq(37);
			}
			else if(	d.state == (uint)gcm_colosseum_data.GCM_COLOSSEUM_STATE.GCM_COLOSSEUM_STATE_FAILURE 
				||d.state == (uint)gcm_colosseum_data.GCM_COLOSSEUM_STATE.GCM_COLOSSEUM_STATE_TIMEOUT 	)
			{
				mission_detaile_waku.anim.ChangeSeq(38);
			}
			else if(	d.state == (uint)gcm_colosseum_data.GCM_COLOSSEUM_STATE.GCM_COLOSSEUM_STATE_DISABLE 	)
			{
				mission_detaile_waku.anim.ChangeSeq(39);
			}
		}
		// The result view keeps the gcolo4 header object from the field initializer and changes
		// only its sequence: clear gives header 2 with frame 37, and failure or timeout gives
		// header 3 with frame 38.
		if(m_type == MissionDetaile.MISSION_DETAILE.RESULT)
		{	
			if(d.state == (uint)gcm_colosseum_data.GCM_COLOSSEUM_STATE.GCM_COLOSSEUM_STATE_CLEAR)
			{
				mission_detaile_top.anim.ChangeSeq(2);
				mission_detaile_waku.anim.ChangeSeq(37);
			}
			else if(	d.state == (uint)gcm_colosseum_data.GCM_COLOSSEUM_STATE.GCM_COLOSSEUM_STATE_FAILURE 
				||d.state == (uint)gcm_colosseum_data.GCM_COLOSSEUM_STATE.GCM_COLOSSEUM_STATE_TIMEOUT 	)
			{
				mission_detaile_top.anim.ChangeSeq(3);
				mission_detaile_waku.anim.ChangeSeq(38);
			}
		}
	}
	/// <summary>
	/// Must run after the constructor and before the first main() or draw(); it builds the scroll
	/// frame that draw() and main() depend on.
	/// </summary>
	public void init()
	{	
		// Slides mission_detaile_base from (720,0,0) to the origin between key times 0 and 20, at
		// GameParameter.move_speed.
		mission_detaile_base_move = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal,GameParameter.move_speed,mission_detaile_base,0,
		new float[]{0.0f,20.0f},new Vector3[]
		{
			new Vector3(720	,0,0)
			,new Vector3(0		,0,0)
		});

		
		// The two text objects hang off the base as well, so they slide in with it.
		mission_detaile_time_limit.root = mission_detaile_base;
		
		mission_detaile_time_validity.root = mission_detaile_base;
		
		
		
		mission_detaile_base.root		= mission_detaile;
		mission_detaile_top_sitazi.root = mission_detaile_base;
		
		mission_detaile_waku.root		= mission_detaile_base;
		mission_detaile_rank_num.root	= mission_detaile_base;
		mission_detaile_top.root		= mission_detaile_base;
		mission_detaile_rank.root		= mission_detaile_base;
		
		//アニメ識字の大きさによって変更
		mission_detaile_time_validity.font.x = IRes2DManager.getStringSafeSize_Width(m_validity_time,8,190);
		// The font width is computed from the string itself, with the arguments 8 and 190, before
		// the text is assigned.
		mission_detaile_time_validity.text = m_validity_time;
		//アニメ識字の大きさによって変更
		mission_detaile_time_limit.font.x = IRes2DManager.getStringSafeSize_Width(m_end_time,8,190);
		mission_detaile_time_limit.text = m_end_time;
		
		//スクロールフレーム
		{	
			// Wraps frameMain and frameDraw in a callback object; this is the only path by which
			// m_mission_info is updated or drawn.
			m_frame.addObject(new IResCallBackObject(frameMain,frameDraw));
			
			m_frame.m_pos = new IRes.Math.Vector3(30	,130 ,0);
			m_frame.WidthMax = 650;
			// The content height never drops below the visible 250: a body of 180 gives HeightMax
			// 250 and nothing to scroll, while 400 leaves 150 pixels to scroll vertically.
			m_frame.HeightMax = m_mission_info.height_size>250?m_mission_info.height_size:250;
			m_frame.Width = 650;
			m_frame.Height = 250;
			m_frame.drawScrollBerWidth = false;
			m_frame.drawScrollBerHeight = true;
			// Alpha 0 leaves the frame background fully transparent.
			m_frame.m_frameColor = new Color(0.5f,0.5f,0.5f,0);
		}
		
	}
	/// <summary>
	/// Steps each sprite animation first, then moves the scroll frame to the base's current x, then
	/// passes input to the frame.
	/// </summary>
	public void main(IResInput input)
	{
		mission_detaile_base.main();
		mission_detaile_top_sitazi.main();
		mission_detaile_waku.main();
		mission_detaile_rank_num.main();
		mission_detaile_top.main();
		mission_detaile_rank.main();
	
		// Keeps the frame 30 pixels right of the sliding base: at base x 720 the frame sits at
		// 750, and once the base settles at 0 it sits at 30.
		m_frame.m_pos.set(30+mission_detaile_base.pos.x, 130,0);
		m_frame.main(input);
		
	}
	
	/// <summary>
	/// The texts are drawn before the base and its sprites, and the scroll frame last.
	/// </summary>
	public void draw()
	{
		mission_detaile_time_limit.draw();
		mission_detaile_time_validity.draw();
		
		mission_detaile_base.draw();
		mission_detaile_top_sitazi.draw();
		mission_detaile_waku.draw();
		mission_detaile_rank_num.draw();
		mission_detaile_top.draw();
		mission_detaile_rank.draw();
		
		m_frame.draw();
	}
	
	/// <summary>
	/// Callback for the scroll frame; it always returns 0.
	/// </summary>
	public int frameMain(IResInput input)
	{
		m_mission_info.main(input);
		return 0;
	}
	
	/// <summary>
	/// The scroll offset argument is not used here; MissionInfo draws itself.
	/// </summary>
	public void frameDraw(IRes.Math.Vector3 scroll)
	{
		m_mission_info.draw();
	}
}

/// <summary>
/// デイリーミッション、チャレンジミッション用の情報
/// </summary>
public class MissionDetaileDataNormal2 : object
{
	
	/// <summary>
	/// Scrollable mission body, the same role as in MissionDetaileDataNormal.
	/// </summary>
	public MissionInfo m_mission_info;
	
////////////////
	public IRes_TransAnimeObject mission_detaile2_base_move;
////////////////
	public MissionDetaile.MISSION_DETAILE m_type = MissionDetaile.MISSION_DETAILE.END;
	
	public string m_validity_time 	= string.Empty;
	public string m_limit_time 		= string.Empty;
	
	
	protected IResWindowFrame 	m_frame = new IResWindowFrame();
	
	/// <summary>
	/// This default instance is replaced by the constructor argument.
	/// </summary>
	public gcm_colosseum_data m_data					= new gcm_colosseum_data();
	
	public IRes_Object 		mission_detaile2 	= new IRes_Object(new IRes.Math.Vector3(0,0,0)							,new IRes.Math.Vector3(1,1,1),0			);
	public IRes_TextObject		mission_detaile2_time_validity				= new IRes_TextObject(new IRes.Math.Vector3(173		,100 ,0),new IRes.Math.Vector3(1,1,1),0	,"2015年 12月31日 23時59分",new Color(1,1,1,1)	,new Vector2(8,8),TextAnchor.UpperCenter);
	public IRes_AnimeObject	mission_detaile2_base				= new IRes_AnimeObject(new IRes.Math.Vector3(0		,0	,0),new IRes.Math.Vector3(1,1,1),0	,"menu/data/anim/gcolo3.bytes",new Color(1,1,1,1)	, 0	,1.0f	,true);
	/// <summary>
	/// The placeholder is overwritten in the constructor with remaining over maximum retries.
	/// </summary>
	public IRes_TextObject		mission_detaile2_retay_num			= new IRes_TextObject(new IRes.Math.Vector3(550	,96 ,0),new IRes.Math.Vector3(1,1,1),0	,"3/3回"					,new Color(1,1,1,1),new Vector2(9,9),TextAnchor.UpperCenter);
	public IRes_AnimeObject	mission_detaile2_waku			= new IRes_AnimeObject(new IRes.Math.Vector3(30		,55	,0),new IRes.Math.Vector3(1,1,1),0	,"menu/data/anim/gcolo4.bytes",new Color(1,1,1,1)	, 22	,1.0f	,true);
	public IRes_AnimeObject	mission_detaile2_rank			= new IRes_AnimeObject(new IRes.Math.Vector3(40		,60	,0),new IRes.Math.Vector3(1,1,1),0	,"menu/data/anim/gcolo3.bytes",new Color(1,1,1,1)	, 26	,1.0f	,true);
	public IRes_AnimeObject	mission_detaile2_top				= new IRes_AnimeObject(new IRes.Math.Vector3(30		,15	,0),new IRes.Math.Vector3(1,1,1),0	,"menu/data/anim/gcolo3.bytes",new Color(1,1,1,1)	, 56	,1.0f	,true);
	public IRes_AnimeObject	mission_detaile2_rank_num		= new IRes_AnimeObject(new IRes.Math.Vector3(225	,59	,0),new IRes.Math.Vector3(1,1,1),0	,"menu/data/anim/gcolo_rank.bytes",new Color(1,1,1,1)	, 27	,1.0f	,true);
	/// <summary>
	/// The digit sprites from here on sit relative to mission_detaile2_limit: hours at x
	/// -60/-40/-20, separators at 0 and 60, minutes at 20/40, seconds at 80/100. Sequence 2 plus a
	/// digit shows that digit.
	/// </summary>
	public IRes_AnimeObject	mission_detaile2_zi_1			= new IRes_AnimeObject(new IRes.Math.Vector3(-20	,24	,0),new IRes.Math.Vector3(1,1,1),0	,"menu/data/anim/gcolo_time.bytes",new Color(1,1,1,1)	, 2	,1.0f	,true);
	public IRes_AnimeObject	mission_detaile2_icon			= new IRes_AnimeObject(new IRes.Math.Vector3(-45	,-5	,0),new IRes.Math.Vector3(1,1,1),0	,"menu/data/anim/gcolo_time.bytes",new Color(1,1,1,1)	, 1	,1.0f	,true);
	public IRes_AnimeObject	mission_detaile2_byou_10		= new IRes_AnimeObject(new IRes.Math.Vector3(80		,24	,0),new IRes.Math.Vector3(1,1,1),0	,"menu/data/anim/gcolo_time.bytes",new Color(1,1,1,1)	, 2	,1.0f	,true);
	public IRes_AnimeObject	mission_detaile2_space_1		= new IRes_AnimeObject(new IRes.Math.Vector3(0		,24	,0),new IRes.Math.Vector3(1,1,1),0	,"menu/data/anim/gcolo_time.bytes",new Color(1,1,1,1)	, 12	,1.0f	,true);
	public IRes_AnimeObject	mission_detaile2_zi_10			= new IRes_AnimeObject(new IRes.Math.Vector3(-40	,24	,0),new IRes.Math.Vector3(1,1,1),0	,"menu/data/anim/gcolo_time.bytes",new Color(1,1,1,1)	, 2	,1.0f	,true);
	/// <summary>
	/// Anchor for the whole countdown group; init() parents it to the base and parents the digits
	/// and the icon to it.
	/// </summary>
	public IRes_AnimeObject	mission_detaile2_limit			= new IRes_AnimeObject(new IRes.Math.Vector3(360	,60	,0),new IRes.Math.Vector3(1,1,1),0	,"menu/data/anim/gcolo_time.bytes",new Color(1,1,1,1)	, 0	,1.0f	,true);
	public IRes_AnimeObject	mission_detaile2_zi_100			= new IRes_AnimeObject(new IRes.Math.Vector3(-60	,24	,0),new IRes.Math.Vector3(1,1,1),0	,"menu/data/anim/gcolo_time.bytes",new Color(1,1,1,1)	, 2	,1.0f	,true);
	public IRes_AnimeObject	mission_detaile2_hun_10			= new IRes_AnimeObject(new IRes.Math.Vector3(20		,24	,0),new IRes.Math.Vector3(1,1,1),0	,"menu/data/anim/gcolo_time.bytes",new Color(1,1,1,1)	, 2	,1.0f	,true);
	public IRes_AnimeObject	mission_detaile2_hun_1			= new IRes_AnimeObject(new IRes.Math.Vector3(40		,24	,0),new IRes.Math.Vector3(1,1,1),0	,"menu/data/anim/gcolo_time.bytes",new Color(1,1,1,1)	, 2	,1.0f	,true);
	public IRes_AnimeObject	mission_detaile2_space_2		= new IRes_AnimeObject(new IRes.Math.Vector3(60		,24	,0),new IRes.Math.Vector3(1,1,1),0	,"menu/data/anim/gcolo_time.bytes",new Color(1,1,1,1)	, 12	,1.0f	,true);
	public IRes_AnimeObject	mission_detaile2_byou_1			= new IRes_AnimeObject(new IRes.Math.Vector3(100	,24	,0),new IRes.Math.Vector3(1,1,1),0	,"menu/data/anim/gcolo_time.bytes",new Color(1,1,1,1)	, 2	,1.0f	,true);
	
	/// <summary>
	/// Same preparation as MissionDetaileDataNormal, but without the per-type sprite swaps; it also
	/// converts the limit string into the digit sprites.
	/// </summary>
	public MissionDetaileDataNormal2(gcm_colosseum_data d,MissionDetaile.MISSION_DETAILE type = MissionDetaile.MISSION_DETAILE.MISSION_LIST)
	{
		m_data = d;
		m_type = type;
		
		m_data.validity_time = GameParameter.time_adjustment(m_data.validity_time);
		m_data.limit_time	 = GameParameter.time_adjustment(m_data.limit_time);
		m_data.end_time 	 = GameParameter.time_adjustment(m_data.end_time);
		
		if( m_data.state == (uint)gcm_colosseum_data.GCM_COLOSSEUM_STATE.GCM_COLOSSEUM_STATE_FAILURE ||m_data.state == (uint)gcm_colosseum_data.GCM_COLOSSEUM_STATE.GCM_COLOSSEUM_STATE_TIMEOUT 	)
		{
			m_data.limit_time = "00000000";
		}
		
		m_mission_info = MissionInfo.create(d);
		
		m_validity_time = MissionInfo.AnnoDomini(d.validity_time);
		m_limit_time = d.limit_time;
		
		mission_detaile2_rank_num.anim.ChangeSeq((short)(d.gcm_rank_id-1));
		
		// For example, max_retry_num 3 and retry_num 1 give "2/3回".
		mission_detaile2_retay_num.text = (m_data.max_retry_num-m_data.retry_num)+"/"+(m_data.max_retry_num)+"回";
		
		m_type = type;
		
		// An empty limit is treated as zero so that the fixed-position parse below still has eight
		// characters.
		if(m_limit_time == string.Empty)
		{	
			m_limit_time 		= "00000000";
		}
		//有効期限の調整
		char[] em_limit_time = m_limit_time.ToCharArray();
		
		// Reads limit_time as DDHHMMSS, e.g. "01023045" gives day 1, hour 2, minute 30, second 45.
		// A string shorter than eight characters or with non-digits throws here.
		int day_limit_time  = int.Parse(new string(em_limit_time ,0,2));
		int hour_limit_time = int.Parse(new string(em_limit_time ,2,2));
		int min_limit_time  = int.Parse(new string(em_limit_time ,4,2));
		int sec_limit_time  = int.Parse(new string(em_limit_time ,6,2));
		
		
		
		// Days fold into hours: day 1 and hour 2 give 26.
		hour_limit_time 	+= day_limit_time*24;
		
		///制限時間に計算
		{
				// Rebuilds the value as HHHMMSS, e.g. "0263045"; the fixed offsets below assume
				// the hour total fits in three digits, i.e. a day field up to 40.
				m_limit_time = string.Format("{0:000}",hour_limit_time)+
													string.Format("{0:00}",min_limit_time)+
													string.Format("{0:00}",sec_limit_time);
		}
		//実際に時間をなるアニメに代入する
		{
			// The TimeSpan built on the next line is overwritten before use.
			char[] a = m_limit_time.ToCharArray();
			System.TimeSpan ts 	= new System.TimeSpan(123,45,55);
			
			int h = int.Parse(new string(a,0,3));
			int m = int.Parse(new string(a,3,2));
			int s = int.Parse(new string(a,5,2));
			// TimeSpan normalizes the parsed hours, so 26 hours becomes 1 day and 2 hours.
			ts = new System.TimeSpan(h,m,s);
			
			
			// Despite the names, all_min holds total hours rebuilt from days and hours (26 in the
			// example), all_h holds minutes and all_s holds seconds.
			int all_min = ts.Days * 24+ts.Hours;
			
			int all_h	= ts.Minutes;
			int all_s	= ts.Seconds;
			
			
			// Hundreds, tens and ones of the hours each select sequence 2 plus the digit: 26 hours
			// gives sequences 2, 4 and 8.
			mission_detaile2_zi_100.anim.ChangeSeq((short)(2+all_min/100));
			
			all_min = all_min % 100;
			
			mission_detaile2_zi_10.anim.ChangeSeq((short)(2+all_min/10));
			
			all_min = all_min % 10;
			
			mission_detaile2_zi_1.anim.ChangeSeq((short)(2+all_min/1));
			
			// The separator sprites are set back to sequence 12, the same value as their
			// initializers.
			mission_detaile2_space_1.anim.ChangeSeq(12);
			
			
			// 30 minutes gives sequences 5 and 2.
			mission_detaile2_hun_10.anim.ChangeSeq((short)(2+all_h/10));
			
			all_h = all_h % 10;
			
			mission_detaile2_hun_1.anim.ChangeSeq((short)(2+all_h/1));
			
			
			mission_detaile2_space_2.anim.ChangeSeq(12);
			
			
			// 45 seconds gives sequences 6 and 7.
			mission_detaile2_byou_10.anim.ChangeSeq((short)(2+all_s/10));
			
			all_s = all_s % 10;
			
			mission_detaile2_byou_1.anim.ChangeSeq((short)(2+all_s/1));
			
		}
	}
	
	/// <summary>
	/// Must run after the constructor and before main() or draw(); it creates the slide transition
	/// and the scroll frame, as in MissionDetaileDataNormal.
	/// </summary>
	public void init()
	{	
		mission_detaile2_base_move = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal,GameParameter.move_speed,mission_detaile2_base,0,
		new float[]{0.0f,20.0f},new Vector3[]
		{
			new Vector3(720	,0,0)
			,new Vector3(0		,0,0)
		});
		
		
		mission_detaile2_time_validity.root = mission_detaile2_base;
		
		mission_detaile2_base.root		= mission_detaile2;
		
		mission_detaile2_retay_num.root = mission_detaile2_base;
		mission_detaile2_waku.root		= mission_detaile2_base;
		mission_detaile2_rank.root		= mission_detaile2_base;
		mission_detaile2_top.root		= mission_detaile2_base;
		mission_detaile2_rank_num.root	= mission_detaile2_base;
		// The digits and the icon are parented to mission_detaile2_limit, which is parented to the
		// base, so the whole timer slides with the panel.
		mission_detaile2_zi_1.root			= mission_detaile2_limit;
		mission_detaile2_icon.root			= mission_detaile2_limit;
		mission_detaile2_byou_10.root		= mission_detaile2_limit;
		mission_detaile2_space_1.root	= mission_detaile2_limit;
		mission_detaile2_zi_10.root			= mission_detaile2_limit;
		mission_detaile2_limit.root		= mission_detaile2_base;
		mission_detaile2_zi_100.root		= mission_detaile2_limit;
		mission_detaile2_hun_10.root		= mission_detaile2_limit;
		mission_detaile2_hun_1.root		= mission_detaile2_limit;
		mission_detaile2_space_2.root	= mission_detaile2_limit;
		mission_detaile2_byou_1.root		= mission_detaile2_limit;
		
		//アニメ識字の大きさによって変更
		mission_detaile2_time_validity.font.x = IRes2DManager.getStringSafeSize_Width(m_validity_time,8,190);
		mission_detaile2_time_validity.text = m_validity_time;
		
		
		//スクロールフレーム
		{	
			// Registers the callbacks through which the scroll frame updates and draws
			// m_mission_info.
			m_frame.addObject(new IResCallBackObject(frameMain,frameDraw));
			
			m_frame.m_pos = new IRes.Math.Vector3(30	,130 ,0);
			m_frame.WidthMax = 650;
			// The content height is at least the visible 250, so a short body does not scroll.
			m_frame.HeightMax = m_mission_info.height_size>250?m_mission_info.height_size:250;
			m_frame.Width = 650;
			m_frame.Height = 250;
			m_frame.drawScrollBerWidth = false;
			m_frame.drawScrollBerHeight = true;
			m_frame.m_frameColor = new Color(0.5f,0.5f,0.5f,0);
		}
		
	}
	/// <summary>
	/// Steps every sprite animation, then moves the frame to follow the base before handling input.
	/// </summary>
	public void main(IResInput input)
	{
		mission_detaile2_base.main();
		mission_detaile2_waku.main();
		mission_detaile2_rank.main();
		mission_detaile2_top.main();
		mission_detaile2_rank_num.main();
		mission_detaile2_zi_1.main();
		mission_detaile2_icon.main();
		mission_detaile2_byou_10.main();
		mission_detaile2_space_1.main();
		mission_detaile2_zi_10.main();
		mission_detaile2_limit.main();
		mission_detaile2_zi_100.main();
		mission_detaile2_hun_10.main();
		mission_detaile2_hun_1.main();
		mission_detaile2_space_2.main();
		mission_detaile2_byou_1.main();
		
		// The frame x tracks the base: 750 while the base is at 720, and 30 once it reaches 0.
		m_frame.m_pos.set(30+mission_detaile2_base.pos.x, 130,0);
		m_frame.main(input);
		
	}
	
	/// <summary>
	/// The validity text is drawn before the base; the retry text and sprites follow, and the
	/// scroll frame is drawn last.
	/// </summary>
	public void draw()
	{
		mission_detaile2_time_validity.draw();
		
		mission_detaile2_base.draw();
		
		mission_detaile2_retay_num.draw();
		mission_detaile2_waku.draw();
		mission_detaile2_rank.draw();
		mission_detaile2_top.draw();
		mission_detaile2_rank_num.draw();
		mission_detaile2_zi_1.draw();
		mission_detaile2_icon.draw();
		mission_detaile2_byou_10.draw();
		mission_detaile2_space_1.draw();
		mission_detaile2_zi_10.draw();
		mission_detaile2_limit.draw();
		mission_detaile2_zi_100.draw();
		mission_detaile2_hun_10.draw();
		mission_detaile2_hun_1.draw();
		mission_detaile2_space_2.draw();
		mission_detaile2_byou_1.draw();
		
		
		m_frame.draw();
	}
	
	/// <summary>
	/// Scroll-frame update callback; it always returns 0.
	/// </summary>
	public int frameMain(IResInput input)
	{
		m_mission_info.main(input);
		return 0;
	}
	
	/// <summary>
	/// The scroll offset is not used; MissionInfo draws at its own positions.
	/// </summary>
	public void frameDraw(IRes.Math.Vector3 scroll)
	{
		m_mission_info.draw();
	}
}
