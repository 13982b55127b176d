/*
 * Builds and runs a scrolling result panel for one colosseum mission entry. The constructor
 * normalises the server time strings. create() builds the MissionInfo, formats the dates, turns
 * the remaining time into total hours, minutes and seconds, and rebuilds the digit sprites. init()
 * then links the sprites into a parent tree, sets up the scroll frame and sets the countdown
 * digits. The calls must run in the order constructor, create(), init(), because init reads
 * m_mission_info and the 7-character m_limit_time that create produces, and it parents the sprite
 * instances that create allocates. After that, main() and draw() run each frame.
 */
using System;

public class MissionDetaileDataGashaResult
{
    /// <summary>
    /// Built from m_data in create(). Its main and draw run only through the frame callbacks, and
    /// its height_size sets how far the frame can scroll.
    /// </summary>
    public MissionInfo m_mission_info;

    public MissionDetaile.MISSION_DETAILE m_type = MissionDetaile.MISSION_DETAILE.END;
 
    private DateTime m_startTime;

    /// <summary>
    /// Holds the validity time in the form MissionInfo.AnnoDomini returns; init() shows it in
    /// Gcolo_gasha_result_object_num.
    /// </summary>
    public string m_validity_time = string.Empty;
    /// <summary>
    /// Holds the raw 8-character day/hour/minute/second string until create() rewrites it as
    /// 3-digit total hours plus 2-digit minutes and 2-digit seconds.
    /// </summary>
    public string m_limit_time = string.Empty;
    public string m_end_time = string.Empty;

    public bool m_move_slide = false;

    /// <summary>
    /// Scroll frame that hosts the MissionInfo through the frameMain/frameDraw callbacks registered
    /// in init().
    /// </summary>
    protected IResWindowFrame m_frame = new IResWindowFrame();

    /// <summary>
    /// Replaced by the constructor argument, and the constructor rewrites that object's three time
    /// fields in place.
    /// </summary>
    public PrilaLio.GameConnectProt.gcm_colosseum_data m_data = new PrilaLio.GameConnectProt.gcm_colosseum_data();

    /// <summary>
    /// Parentless anchor at the origin; Gcolo_gasha_result_object_base hangs from it, and every
    /// other sprite hangs from the base, directly or indirectly.
    /// </summary>
    public IRes_Object Gcolo_gasha_result_object = new IRes_Object(new IRes.Math.Vector3(0.0f, 0.0f, 0.0f), new IRes.Math.Vector3(1.0f, 1.0f, 1.0f), 0.0f);
    public IRes_AnimeObject Gcolo_gasha_result_object_base = new IRes_AnimeObject(new IRes.Math.Vector3(0.0f, 0.0f, 0.0f), new IRes.Math.Vector3(1.0f, 1.0f, 1.0f), 0.0f, "menu/data/anim/gcolo3.bytes", new UnityEngine.Color(1.0f, 1.0f, 1.0f, 1.0f), 58, 1.0f, true);
    /// <summary>
    /// The placeholder text and font size are overwritten in init() with the formatted validity
    /// time.
    /// </summary>
    public IRes_TextObject Gcolo_gasha_result_object_num = new IRes_TextObject(new IRes.Math.Vector3(209.0f, 48.0f, 0.0f), new IRes.Math.Vector3(1.0f, 1.0f, 1.0f), 0.0f, "2015年 12月31日 23時59分", new UnityEngine.Color(1.0f, 1.0f, 1.0f, 1.0f), new UnityEngine.Vector2(8f, 8f), UnityEngine.TextAnchor.MiddleCenter);
    /// <summary>
    /// The placeholder text is replaced in create() with remaining retries over the maximum.
    /// </summary>
    public IRes_TextObject Gcolo_gasha_result_object_retry_num = new IRes_TextObject(new IRes.Math.Vector3(585.0f, 48.0f, 0.0f), new IRes.Math.Vector3(1.0f, 1.0f, 1.0f), 0.0f, "3/3回", new UnityEngine.Color(1.0f, 1.0f, 1.0f, 1.0f), new UnityEngine.Vector2(10f, 10f), UnityEngine.TextAnchor.MiddleCenter);
    public IRes_AnimeObject Gcolo_gasha_result_object_title = new IRes_AnimeObject(new IRes.Math.Vector3(30.0f, 65.0f, 0.0f), new IRes.Math.Vector3(1.0f, 1.0f, 1.0f), 0.0f, "menu/data/anim/gcolo3.bytes", new UnityEngine.Color(1.0f, 1.0f, 1.0f, 1.0f), 56, 1.0f, true);
    
    public IRes_AnimeObject Gcolo_gasha_result_object_base_01 = new IRes_AnimeObject(new IRes.Math.Vector3(-4.0f, -4.0f, 0.0f), new IRes.Math.Vector3(1.0f, 1.0f, 1.0f), 0.0f, "menu/data/anim/gcolo3.bytes", new UnityEngine.Color(1.0f, 1.0f, 1.0f, 1.0f), 41, 1.0f, true);

    /// <summary>
    /// Starts on sequence 0; create() switches it to gcm_rank_id minus one, so rank id 1 plays
    /// sequence 0.
    /// </summary>
    public IRes_AnimeObject Gcolo_gasha_result_object_rank = new IRes_AnimeObject(new IRes.Math.Vector3(190.0f, 0.0f, 0.0f), new IRes.Math.Vector3(1.0f, 1.0f, 1.0f), 0.0f, "menu/data/anim/gcolo_rank.bytes", new UnityEngine.Color(1.0f, 1.0f, 1.0f, 1.0f), 0, 1.0f, true);
    public IRes_AnimeObject Gcolo_gasha_result_object_rank_base = new IRes_AnimeObject(new IRes.Math.Vector3(80.0f, 0.0f, 0.0f), new IRes.Math.Vector3(1.0f, 1.0f, 1.0f), 0.0f, "menu/data/anim/gcolo3.bytes", new UnityEngine.Color(1.0f, 1.0f, 1.0f, 1.0f), 26, 1.0f, true);
    
    public IRes_AnimeObject Gcolo_gasha_result_object_00 = new IRes_AnimeObject(new IRes.Math.Vector3(40.0f, 110.0f, 0.0f), new IRes.Math.Vector3(1.0f, 1.0f, 1.0f), 0.0f, "menu/data/anim/gcolo3.bytes", new UnityEngine.Color(1.0f, 1.0f, 1.0f, 1.0f), 87, 1.0f, true);
    public IRes_AnimeObject Gcolo_gasha_result_object_hun_10 = new IRes_AnimeObject(new IRes.Math.Vector3(20.0f, 24.0f, 0.0f), new IRes.Math.Vector3(1.0f, 1.0f, 1.0f), 0.0f, "menu/data/anim/gcolo_time.bytes", new UnityEngine.Color(1.0f, 1.0f, 1.0f, 1.0f), 2, 1.0f, true);
    public IRes_AnimeObject Gcolo_gasha_result_object_byou_10 = new IRes_AnimeObject(new IRes.Math.Vector3(80.0f, 24.0f, 0.0f), new IRes.Math.Vector3(1.0f, 1.0f, 1.0f), 0.0f, "menu/data/anim/gcolo_time.bytes", new UnityEngine.Color(1.0f, 1.0f, 1.0f, 1.0f), 2, 1.0f, true);
    public IRes_AnimeObject Gcolo_gasha_result_object_byou_1 = new IRes_AnimeObject(new IRes.Math.Vector3(100.0f, 24.0f, 0.0f), new IRes.Math.Vector3(1.0f, 1.0f, 1.0f), 0.0f, "menu/data/anim/gcolo_time.bytes", new UnityEngine.Color(1.0f, 1.0f, 1.0f, 1.0f), 2, 1.0f, true);
    public IRes_AnimeObject Gcolo_gasha_result_object_zi_1 = new IRes_AnimeObject(new IRes.Math.Vector3(-20.0f,24.0f, 0.0f), new IRes.Math.Vector3(1.0f, 1.0f, 1.0f), 0.0f, "menu/data/anim/gcolo_time.bytes", new UnityEngine.Color(1.0f, 1.0f, 1.0f, 1.0f), 2, 1.0f, true);
    public IRes_AnimeObject Gcolo_gasha_result_object_space_2 = new IRes_AnimeObject(new IRes.Math.Vector3(60.0f, 24.0f, 0.0f), new IRes.Math.Vector3(1.0f, 1.0f, 1.0f), 0.0f, "menu/data/anim/gcolo_time.bytes", new UnityEngine.Color(1.0f, 1.0f, 1.0f, 1.0f), 12, 1.0f, true);
    public IRes_AnimeObject Gcolo_gasha_result_object_hun_1 = new IRes_AnimeObject(new IRes.Math.Vector3(40.0f, 24.0f, 0.0f), new IRes.Math.Vector3(1.0f, 1.0f, 1.0f), 0.0f, "menu/data/anim/gcolo_time.bytes", new UnityEngine.Color(1.0f, 1.0f, 1.0f, 1.0f), 2, 1.0f, true);
    public IRes_AnimeObject Gcolo_gasha_result_object_zi_100 = new IRes_AnimeObject(new IRes.Math.Vector3(-60.0f,24.0f, 0.0f), new IRes.Math.Vector3(1.0f, 1.0f, 1.0f), 0.0f, "menu/data/anim/gcolo_time.bytes", new UnityEngine.Color(1.0f, 1.0f, 1.0f, 1.0f), 2, 1.0f, true);
    /// <summary>
    /// Parent of all countdown digits, separators and the icon; the digit offsets of -60 to 100 in
    /// x are relative to it.
    /// </summary>
    public IRes_AnimeObject Gcolo_gasha_result_object_rimit = new IRes_AnimeObject(new IRes.Math.Vector3(400.0f,0.0f, 0.0f), new IRes.Math.Vector3(1.0f, 1.0f, 1.0f), 0.0f, "menu/data/anim/gcolo_time.bytes", new UnityEngine.Color(1.0f, 1.0f, 1.0f, 1.0f), 0, 1.0f, true);
    public IRes_AnimeObject Gcolo_gasha_result_object_zi_10 = new IRes_AnimeObject(new IRes.Math.Vector3(-40.0f,24.0f, 0.0f), new IRes.Math.Vector3(1.0f, 1.0f, 1.0f), 0.0f, "menu/data/anim/gcolo_time.bytes", new UnityEngine.Color(1.0f, 1.0f, 1.0f, 1.0f), 2, 1.0f, true);
    public IRes_AnimeObject Gcolo_gasha_result_object_icon = new IRes_AnimeObject(new IRes.Math.Vector3(-45.0f, -5.0f, 0.0f), new IRes.Math.Vector3(1.0f, 1.0f, 1.0f), 0.0f, "menu/data/anim/gcolo_time.bytes", new UnityEngine.Color(1.0f, 1.0f, 1.0f, 1.0f), 1, 1.0f, true);
    public IRes_AnimeObject Gcolo_gasha_result_object_space_1 = new IRes_AnimeObject(new IRes.Math.Vector3(0.0f, 24.0f, 0.0f), new IRes.Math.Vector3(1.0f, 1.0f, 1.0f), 0.0f, "menu/data/anim/gcolo_time.bytes", new UnityEngine.Color(1.0f, 1.0f, 1.0f, 1.0f), 12, 1.0f, true);
    /// <summary>
    /// Placeholder with no target; init() replaces it with a move bound to the rebuilt base sprite.
    /// </summary>
    public IRes_TransAnimeObject Gcolo_gasha_result_object_base_move = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, GameParameter.move_speed, null, 0, new float[] { 0.0f, 0.0f }, new UnityEngine.Vector3[] { new UnityEngine.Vector3(0.0f, 0.0f, 0.0f), new UnityEngine.Vector3(0.0f, 0.0f, 0.0f) });

    /// <summary>
    /// The 3-hour default is overwritten in init() from m_limit_time.
    /// </summary>
    private System.TimeSpan m_time = new System.TimeSpan(3, 0, 0);

	/// <summary>
	/// The type defaults to MISSION_LIST. The three time strings go through
	/// GameParameter.time_adjustment before anything reads them.
	/// </summary>
	public MissionDetaileDataGashaResult(PrilaLio.GameConnectProt.gcm_colosseum_data d, MissionDetaile.MISSION_DETAILE type = MissionDetaile.MISSION_DETAILE.MISSION_LIST)
    {
        m_data = d;
        m_type = type;
        m_data.validity_time = GameParameter.time_adjustment(m_data.validity_time);
        m_data.limit_time = GameParameter.time_adjustment(m_data.limit_time);
        m_data.end_time = GameParameter.time_adjustment(m_data.end_time);
	// In states 4 and 6, the remaining time is forced to zero, so the countdown shows 000:00:00
	// whatever the server sent.
	if(m_data.state == 4 || m_data.state == 6)
	{
		m_data.limit_time = "00000000";
	}
    }
    
	/// <summary>
	/// Must run before init(). It fills m_mission_info and converts m_limit_time, and init() uses
	/// both.
	/// </summary>
	public void create()
    {
		m_mission_info = MissionInfo.create(m_data);
        m_validity_time = MissionInfo.AnnoDomini(m_data.validity_time);
        m_end_time = MissionInfo.AnnoDomini(m_data.end_time);
        // An empty limit string is replaced by eight zeros, so the fixed-position parsing below
        // always has characters to read.
        m_limit_time = m_data.limit_time;
		if(string.Empty == m_limit_time)m_limit_time = "00000000";

        // Reads the string as two-digit fields: days, hours, minutes, seconds. For example,
        // "01023045" gives 1 day, 2 h, 30 min, 45 s; days fold into hours (2 + 24 = 26), giving
        // "0263045".
        char[] limit = m_limit_time.ToCharArray();
        int ddd = int.Parse(new string(limit, 0, 2));
        int hour = int.Parse(new string(limit, 2, 2));
        int minute = int.Parse(new string(limit, 4, 2));
        int second = int.Parse(new string(limit, 6, 2));
        hour += ddd * 24;
        m_limit_time = string.Format("{0:000}", hour) + string.Format("{0:00}", minute) + string.Format("{0:00}", second);

	// The rank id is 1-based while animation sequences are 0-based.
	Gcolo_gasha_result_object_rank.anim.ChangeSeq((short)(m_data.gcm_rank_id - 1));
	// Shows retries left, not retries used. With max 3 and 1 used, the text reads 2/3回.
	Gcolo_gasha_result_object_retry_num.text = (m_data.max_retry_num - m_data.retry_num) + "/" + m_data.max_retry_num + "回";
        

        // Fresh instances replace the field-initialised base and digit sprites. This is why
        // init(), which sets their parents and the move target, has to come after create().
        Gcolo_gasha_result_object_base = new IRes_AnimeObject(new IRes.Math.Vector3(0.0f, 0.0f, 0.0f), new IRes.Math.Vector3(1.0f, 1.0f, 1.0f), 0.0f, "menu/data/anim/gcolo3.bytes", new UnityEngine.Color(1.0f, 1.0f, 1.0f, 1.0f), 58, 1.0f, true);
        
        Gcolo_gasha_result_object_zi_100 = new IRes_AnimeObject(new IRes.Math.Vector3(-60.0f,24.0f, 0.0f), new IRes.Math.Vector3(1.0f, 1.0f, 1.0f), 0.0f, "menu/data/anim/gcolo_time.bytes", new UnityEngine.Color(1.0f, 1.0f, 1.0f, 1.0f), 2, 1.0f, true);
        Gcolo_gasha_result_object_zi_10 = new IRes_AnimeObject(new IRes.Math.Vector3(-40.0f,24.0f, 0.0f), new IRes.Math.Vector3(1.0f, 1.0f, 1.0f), 0.0f, "menu/data/anim/gcolo_time.bytes", new UnityEngine.Color(1.0f, 1.0f, 1.0f, 1.0f), 2, 1.0f, true);
        Gcolo_gasha_result_object_zi_1 = new IRes_AnimeObject(new IRes.Math.Vector3(-20.0f,24.0f, 0.0f), new IRes.Math.Vector3(1.0f, 1.0f, 1.0f), 0.0f, "menu/data/anim/gcolo_time.bytes", new UnityEngine.Color(1.0f, 1.0f, 1.0f, 1.0f), 2, 1.0f, true);
        Gcolo_gasha_result_object_space_1 = new IRes_AnimeObject(new IRes.Math.Vector3(0.0f, 24.0f, 0.0f), new IRes.Math.Vector3(1.0f, 1.0f, 1.0f), 0.0f, "menu/data/anim/gcolo_time.bytes", new UnityEngine.Color(1.0f, 1.0f, 1.0f, 1.0f), 12, 1.0f, true);
        Gcolo_gasha_result_object_hun_10 = new IRes_AnimeObject(new IRes.Math.Vector3(20.0f, 24.0f, 0.0f), new IRes.Math.Vector3(1.0f, 1.0f, 1.0f), 0.0f, "menu/data/anim/gcolo_time.bytes", new UnityEngine.Color(1.0f, 1.0f, 1.0f, 1.0f), 2, 1.0f, true);
        Gcolo_gasha_result_object_hun_1 = new IRes_AnimeObject(new IRes.Math.Vector3(40.0f, 24.0f, 0.0f), new IRes.Math.Vector3(1.0f, 1.0f, 1.0f), 0.0f, "menu/data/anim/gcolo_time.bytes", new UnityEngine.Color(1.0f, 1.0f, 1.0f, 1.0f), 2, 1.0f, true);
        Gcolo_gasha_result_object_space_2 = new IRes_AnimeObject(new IRes.Math.Vector3(60.0f, 24.0f, 0.0f), new IRes.Math.Vector3(1.0f, 1.0f, 1.0f), 0.0f, "menu/data/anim/gcolo_time.bytes", new UnityEngine.Color(1.0f, 1.0f, 1.0f, 1.0f), 12, 1.0f, true);
        Gcolo_gasha_result_object_byou_10 = new IRes_AnimeObject(new IRes.Math.Vector3(80.0f, 24.0f, 0.0f), new IRes.Math.Vector3(1.0f, 1.0f, 1.0f), 0.0f, "menu/data/anim/gcolo_time.bytes", new UnityEngine.Color(1.0f, 1.0f, 1.0f, 1.0f), 2, 1.0f, true);
        Gcolo_gasha_result_object_byou_1 = new IRes_AnimeObject(new IRes.Math.Vector3(100.0f, 24.0f, 0.0f), new IRes.Math.Vector3(1.0f, 1.0f, 1.0f), 0.0f, "menu/data/anim/gcolo_time.bytes", new UnityEngine.Color(1.0f, 1.0f, 1.0f, 1.0f), 2, 1.0f, true);
        

    }
    /// <summary>
    /// The move slides the base from x 720 to x 0 across keyframe times 0 to 20, at
    /// GameParameter.move_speed.
    /// </summary>
    public void init()
    {
        Gcolo_gasha_result_object_base_move = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, GameParameter.move_speed, Gcolo_gasha_result_object_base, 0, new float[] { 0.0f, 20.0f }, new UnityEngine.Vector3[] { new UnityEngine.Vector3(720.0f, 0.0f, 0.0f), new UnityEngine.Vector3(0.0f, 0.0f, 0.0f) });

        // Parent links form this tree: anchor → base → title and 00. 00 → num, retry count,
        // base_01, rank_base and rimit. rank_base → rank. rimit → the clock digits, separators and
        // icon.
        Gcolo_gasha_result_object_base.root = Gcolo_gasha_result_object;
        Gcolo_gasha_result_object_num.root = Gcolo_gasha_result_object_00;
        Gcolo_gasha_result_object_retry_num.root = Gcolo_gasha_result_object_00;
        Gcolo_gasha_result_object_title.root = Gcolo_gasha_result_object_base;
        Gcolo_gasha_result_object_base_01.root = Gcolo_gasha_result_object_00;
        Gcolo_gasha_result_object_rank.root = Gcolo_gasha_result_object_rank_base;
        Gcolo_gasha_result_object_rank_base.root = Gcolo_gasha_result_object_00;
        Gcolo_gasha_result_object_00.root = Gcolo_gasha_result_object_base;
        Gcolo_gasha_result_object_hun_10.root = Gcolo_gasha_result_object_rimit;
        Gcolo_gasha_result_object_byou_10.root = Gcolo_gasha_result_object_rimit;
        Gcolo_gasha_result_object_byou_1.root = Gcolo_gasha_result_object_rimit;
        Gcolo_gasha_result_object_zi_1.root = Gcolo_gasha_result_object_rimit;
        Gcolo_gasha_result_object_space_2.root = Gcolo_gasha_result_object_rimit;
        Gcolo_gasha_result_object_hun_1.root = Gcolo_gasha_result_object_rimit;
        Gcolo_gasha_result_object_zi_100.root = Gcolo_gasha_result_object_rimit;
        Gcolo_gasha_result_object_rimit.root = Gcolo_gasha_result_object_00;
        Gcolo_gasha_result_object_zi_10.root = Gcolo_gasha_result_object_rimit;
        Gcolo_gasha_result_object_icon.root = Gcolo_gasha_result_object_rimit;
        Gcolo_gasha_result_object_space_1.root = Gcolo_gasha_result_object_rimit;

        // The font width is derived from the final validity string before the text is assigned, so
        // both reflect the same content.
        Gcolo_gasha_result_object_num.font.x = IRes2DManager.getStringSafeSize_Width(m_validity_time, 8.0f, 190.0f);
        Gcolo_gasha_result_object_num.text = m_validity_time;
        


        // The frame calls frameMain and frameDraw, so the MissionInfo is updated and drawn inside
        // the frame's scrolled area rather than by main() and draw() directly.
        m_frame.addObject(new IResCallBackObject(this.frameMain, this.frameDraw));

        m_frame.m_pos = new IRes.Math.Vector3(30.0f, 180.0f, 0.0f);
        m_frame.WidthMax = 650.0f;
        // The content height is never below the 200-unit visible height. Only a MissionInfo taller
        // than 200 makes the vertical scrollbar actually scroll.
        m_frame.HeightMax = 200.0f < m_mission_info.height_size ? m_mission_info.height_size : 200.0f;
		m_frame.Width = 650.0f;
        m_frame.Height = 200.0f;
        m_frame.drawScrollBerWidth = false;
        m_frame.drawScrollBerHeight = true;
        // An alpha of 0 hides the frame's own background colour.
        m_frame.m_frameColor = new UnityEngine.Color(0.5f, 0.5f, 0.5f, 0.0f);

        // Parses the 7-character form produced by create(): three hour digits, then minutes, then
        // seconds. For "0263045", that gives 26, 30 and 45. The TimeSpan stores 26 hours as 1 day
        // and 2 hours, which limitTimeChangeAnim folds back together.
        char[] limit = m_limit_time.ToCharArray();
        int hour = int.Parse(new string(limit, 0, 3));
        int minute = int.Parse(new string(limit, 3, 2));
        int second = int.Parse(new string(limit, 5, 2));
        m_time = new System.TimeSpan(hour, minute, second);

        limitTimeChangeAnim();
    }

    /// <summary>
    /// The sprites get a null input, so only the frame and, through it, the MissionInfo see player
    /// input.
    /// </summary>
    public void main(IResInput input)
    {
        Gcolo_gasha_result_object_base.main(null);
        Gcolo_gasha_result_object_title.main(null);

        Gcolo_gasha_result_object_base_01.main(null);

        Gcolo_gasha_result_object_rank.main(null);
        Gcolo_gasha_result_object_rank_base.main(null);
        
        Gcolo_gasha_result_object_00.main(null);
        Gcolo_gasha_result_object_hun_10.main(null);
        Gcolo_gasha_result_object_byou_10.main(null);
        Gcolo_gasha_result_object_byou_1.main(null);
        Gcolo_gasha_result_object_zi_1.main(null);
        Gcolo_gasha_result_object_space_2.main(null);
        Gcolo_gasha_result_object_hun_1.main(null);
        Gcolo_gasha_result_object_zi_100.main(null);
        Gcolo_gasha_result_object_rimit.main(null);
        Gcolo_gasha_result_object_zi_10.main(null);
        Gcolo_gasha_result_object_icon.main(null);
        Gcolo_gasha_result_object_space_1.main(null);
        // Adding the base sprite's current x keeps the frame moving in step with the base when it
        // slides.
        m_frame.m_pos.set(30.0f + Gcolo_gasha_result_object_base.pos.x, 180.0f, 0.0f);
        m_frame.main(input);
    }
    /// <summary>
    /// Items drawn later appear on top, so the frame and its MissionInfo are painted over every
    /// sprite.
    /// </summary>
    public void draw()
    {
        Gcolo_gasha_result_object_base.draw();
        Gcolo_gasha_result_object_num.draw();
        Gcolo_gasha_result_object_retry_num.draw();
        Gcolo_gasha_result_object_title.draw();

        Gcolo_gasha_result_object_base_01.draw();

        Gcolo_gasha_result_object_rank.draw();
        Gcolo_gasha_result_object_rank_base.draw();
        
        Gcolo_gasha_result_object_00.draw();
        Gcolo_gasha_result_object_hun_10.draw();
        Gcolo_gasha_result_object_byou_10.draw();
        Gcolo_gasha_result_object_byou_1.draw();
        Gcolo_gasha_result_object_zi_1.draw();
        Gcolo_gasha_result_object_space_2.draw();
        Gcolo_gasha_result_object_hun_1.draw();
        Gcolo_gasha_result_object_zi_100.draw();
        Gcolo_gasha_result_object_rimit.draw();
        Gcolo_gasha_result_object_zi_10.draw();
        Gcolo_gasha_result_object_icon.draw();
        Gcolo_gasha_result_object_space_1.draw();
        m_frame.draw();
    }
    /// <summary>
    /// Returns 0 whatever MissionInfo does with the input.
    /// </summary>
    public int frameMain(IResInput input)
    {
        m_mission_info.main(input);
        return 0;
    }
    /// <summary>
    /// The scroll offset is ignored here; it is not passed on to MissionInfo.
    /// </summary>
    public void frameDraw(IRes.Math.Vector3 scroll)
    {
        m_mission_info.draw();
    }
    /// <summary>
    /// Digits map to animation sequences as 2 + digit + offset, and separators as 12 + offset. The
    /// offset is 0 unless the state is 2. In state 2 it is 11, or 22 when fewer than 3 hours
    /// remain. For example, 26:30:45 in state 2 gives offset 11: hours 13, 15, 19; separators 23;
    /// minutes 16, 13; seconds 17, 18.
    /// </summary>
    public void limitTimeChangeAnim()
    {
        // Days are folded back into hours because TimeSpan carries anything of 24 hours or more in
        // Days.
        int hour = (m_time.Days * 24) + m_time.Hours;
        int minute = (m_time.Minutes);
        int second = (m_time.Seconds);
        short playSeq = 0;

        if (hour < 3 && m_data.state == 2)
        {
            playSeq = 22;
        }
        else if(m_data.state == 2)
        {
            playSeq = 11;
        }

        // Each place value is taken with integer division and then removed with modulo, leaving
        // the next smaller digit. For example, 26 gives hundreds 0, then tens 2, then ones 6.
        Gcolo_gasha_result_object_zi_100.anim.ChangeSeq((short)(2 + (hour / 100) + playSeq));
        hour = (hour % 100);
        Gcolo_gasha_result_object_zi_10.anim.ChangeSeq((short)(2 + (hour / 10) + playSeq));
        hour = (hour % 10);
        Gcolo_gasha_result_object_zi_1.anim.ChangeSeq((short)(2 + hour + playSeq));
        Gcolo_gasha_result_object_space_1.anim.ChangeSeq((short)(12 + playSeq));

        Gcolo_gasha_result_object_hun_10.anim.ChangeSeq((short)(2 + (minute / 10) + playSeq));
        minute = (minute % 10);
        Gcolo_gasha_result_object_hun_1.anim.ChangeSeq((short)(2 + minute + playSeq));
        Gcolo_gasha_result_object_space_2.anim.ChangeSeq((short)(12 + playSeq));

        Gcolo_gasha_result_object_byou_10.anim.ChangeSeq((short)(2 + (second / 10) + playSeq));
        second = (second % 10);
        Gcolo_gasha_result_object_byou_1.anim.ChangeSeq((short)(2 + second + playSeq));

    }
}
