/*
 * A mission history screen with two tabs, finished and abandoned missions, each filled by its own
 * network request. startConnect returns two request threads for types 0 and 1. _init does nothing
 * while m_connect is set, and the type 1 success callback clears that flag. Once the screen is
 * built, Change_Tag sorts the selected tab's list newest first and rebuilds the row objects. The
 * rows live in a scrolling IResWindowFrame that calls list_callMain and list_drawMain. The base
 * slides in from the left, and the frame's position is copied from the base every animation step
 * because the frame is not parented to it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PrilaLio;

public class ColiseumMissionHistory : GGeneObjectInterface
{

	private MenuScene m_manager;

	public IRes_Object GC_H_Base = new IRes_Object(new IRes.Math.Vector3(0, 0, 0), new IRes.Math.Vector3(1, 1, 1), 0);
	public IRes_AnimeObject GC_H_BackGorund = new IRes_AnimeObject(new IRes.Math.Vector3(0, 0, 0), new IRes.Math.Vector3(1, 1, 1), 0, "menu/data/anim/gcolo3.bytes", new Color(1, 1, 1, 1), 44, 1f, true);
	/// <summary>
	/// Shows "count/20" once CreateObj has run.
	/// </summary>
	public IRes_TextObject GC_H_T_Ticket_T = new IRes_TextObject(new IRes.Math.Vector3(65, 7, 0), new IRes.Math.Vector3(1, 1, 1), 0, "10/20", new Color(1, 1, 1, 1), new UnityEngine.Vector2(10f,10f), UnityEngine.TextAnchor.UpperCenter);
	public IRes_AnimeObject GC_H_TAG2 = new IRes_AnimeObject(new IRes.Math.Vector3(133, 2, 0), new IRes.Math.Vector3(1, 1, 1), 0, "menu/data/anim/gcolo3.bytes", new Color(1, 1, 1, 1), 48, 1f, true);
	public IRes_AnimeObject GC_H_TAG1 = new IRes_AnimeObject(new IRes.Math.Vector3(15, 2, 0), new IRes.Math.Vector3(1, 1, 1), 0, "menu/data/anim/gcolo3.bytes", new Color(1, 1, 1, 1), 45, 1f, true);
	public IRes_AnimeObject GC_H_Title = new IRes_AnimeObject(new IRes.Math.Vector3(50, 57, 0), new IRes.Math.Vector3(1, 1, 1), 0, "menu/data/anim/gcolo3.bytes", new Color(1, 1, 1, 1), 49, 1f, true);
	public IRes_AnimeObject GC_H_T_BackGround = new IRes_AnimeObject(new IRes.Math.Vector3(500, 58, 0), new IRes.Math.Vector3(1, 1, 1), 0, "menu/data/anim/gcolo3.bytes", new Color(1, 1, 1, 1), 42, 1f, true);
	/// <summary>
	/// Drawn only when the current tab has no rows; its text is replaced when the tab changes.
	/// </summary>
	public IRes_TextObject GC_H_Nodate = new IRes_TextObject(new IRes.Math.Vector3(30, 100, 0), new IRes.Math.Vector3(1, 1, 1), 0, "ミッション履歴がありません。", new Color(1, 1, 1, 1), new UnityEngine.Vector2(10f, 10f), UnityEngine.TextAnchor.UpperLeft);

	public IResTouchButton GC_H_TAG1_B = new IResTouchButton();
	public IResTouchButton GC_H_TAG2_B = new IResTouchButton();

	private IResWindowFrame m_frame;
	private List<GC_MissionHistory_Object> m_objs = new List<GC_MissionHistory_Object>();

	/// <summary>
	/// Indexed by (int)TAGSTATE, 0 for WIN and 1 for ABORT; the same index is sent as the request
	/// type.
	/// </summary>
	private List<List<GameConnectProt.gcm_colosseum_data>> m_historydata = new List<List<GameConnectProt.gcm_colosseum_data>>(){
		new List<GameConnectProt.gcm_colosseum_data>(),
		new List<GameConnectProt.gcm_colosseum_data>()
	};

	/// <summary>
	/// Starts true so an _init before the data arrives builds nothing.
	/// </summary>
	private bool m_connect = true;

	/// <summary>
	/// True when a row reported input during the last list_callMain; it blocks tab switching and is
	/// passed to each row.
	/// </summary>
	private bool waitanime;

	private string extraText = string.Empty;

	private IRes_TransAnimeObject inout_Trans;
	private enum TAGSTATE
	{
		WIN,
		ABORT
	}
	/// <summary>
	/// Defaults to WIN, the first enum value, so the first build shows the finished-mission tab.
	/// </summary>
	private TAGSTATE m_tag;

	public ColiseumMissionHistory(MenuScene _manager)
	{
		m_manager = _manager;
	}

	public override void _init()
	{
		// Sets m_init_flag and returns early, leaving inout_Trans null, so _isInOutAnimetionEnd
		// reports false.
		if(m_connect)
		{
			m_init_flag = true;
			return;
		}
		
		GC_H_BackGorund.root = GC_H_Base;
		GC_H_T_Ticket_T.root = GC_H_T_BackGround;
		GC_H_TAG2.root = GC_H_Base;
		GC_H_TAG1.root = GC_H_Base;
		GC_H_Title.root = GC_H_Base;
		GC_H_T_BackGround.root = GC_H_Base;
		GC_H_Nodate.root = GC_H_Base;

		GC_H_TAG1_B.Pos = new UnityEngine.Vector3(75, 20, 0);
		GC_H_TAG1_B.Width = 120;
		GC_H_TAG1_B.Height = 40;
		GC_H_TAG1_B.m_touchSe = 4;
		// Text and texture are disabled, so these buttons are invisible hit areas over the tag
		// graphics.
		GC_H_TAG1_B.EnableText = false;
		GC_H_TAG1_B.EnableTexture = false;
		GC_H_TAG2_B.Pos = new UnityEngine.Vector3(193, 20, 0);
		GC_H_TAG2_B.Width = 120;
		GC_H_TAG2_B.Height = 40;
		GC_H_TAG2_B.m_touchSe = 4;
		GC_H_TAG2_B.EnableText = false;
		GC_H_TAG2_B.EnableTexture = false;

		m_frame = new IResWindowFrame();
		// The frame calls back into this class: list_callMain for input and list_drawMain for
		// drawing rows.
		m_frame.addObject(new IResCallBackObject(list_callMain, list_drawMain));
		
		m_frame.m_pos = new IRes.Math.Vector3( 20, 95, 0);
		m_frame.WidthMax = 663;
		m_frame.Width = 663;
		m_frame.HeightMax = 290;
		m_frame.Height = 290;
		m_frame.drawScrollBerHeight = true;
		m_frame.drawScrollBerWidth = false;
		
		// Alpha 0 hides the frame border while the frame still clips and scrolls.
		m_frame.m_frameColor = new Color(1,1,1,0);

		// Keyframes 0 to 20 move GC_H_Base from x -800 to x 0.
		inout_Trans = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, GameParameter.move_speed, GC_H_Base, 0,
		                                            new float[]{ 0, 20 },
		                                            new UnityEngine.Vector3[]{
			new UnityEngine.Vector3( -800, 0, 0 ),
			new UnityEngine.Vector3( 0, 0, 0 )});
		
		Debug.LogWarning("finish ini");
		Change_Tag();
	}
	
	public override void _main(IResInput input)
	{
		// The header animations advance even while loading or sliding, before the early return.
		GC_H_BackGorund.main();
		GC_H_TAG2.main();
		GC_H_TAG1.main();
		GC_H_Title.main();
		GC_H_T_BackGround.main();

		if(!_isInOutAnimetionEnd() || m_connect)
		{
			return;
		}
		
		// Each tab button acts only when the other tab is selected and no row is busy, so a
		// repeated tap on the current tab does nothing.
		if(GC_H_TAG1_B.isTouchUp(input) && m_tag == TAGSTATE.ABORT && !waitanime)
		{
			m_tag = TAGSTATE.WIN;

			GC_H_Nodate.text = "ミッション履歴がありません。";
			Change_Tag();
		}
		if(GC_H_TAG2_B.isTouchUp(input) && m_tag == TAGSTATE.WIN && !waitanime)
		{
			m_tag = TAGSTATE.ABORT;

			GC_H_Nodate.text = "破棄履歴がありません。";
			Change_Tag();
		}

		m_frame.main(input);
	}

	public override NetworkThreadObject[] startConnect()
	{
		m_connect = true;
		return (new NetworkThreadObject[] {
			createHistoryThread(0, NetworkSetting.IS_DUMMY_CONNECT_COLISENUM),
			createHistoryThread(1, NetworkSetting.IS_DUMMY_CONNECT_COLISENUM)
		});
	}
	
	public override void _draw()
	{
		GC_H_BackGorund.draw();
		GC_H_T_Ticket_T.draw();
		GC_H_TAG2.draw();
		GC_H_TAG1.draw();
		GC_H_Title.draw();
		GC_H_T_BackGround.draw();

		m_frame.draw();

		if (m_objs.Count == 0)
		{
			
			GC_H_Nodate.draw();
		}
	}
	
	public override void _inOutAnimetion()
	{
		// Null until _init has run past its loading check.
		if (inout_Trans == null) {
			return;
		}
		inout_Trans.update();
		
		// Keeps the frame at offset (20, 95) from the sliding base.
		m_frame.m_pos = new IRes.Math.Vector3(GC_H_Base.pos.x + 20, GC_H_Base.pos.y + 95, 0);
	}
	
	public override bool _isInOutAnimetionEnd()
	{
		if (inout_Trans == null) {
			return false;
		}
		return inout_Trans.isEnd();
	}
	
	public override void _restoreAnimeStartFunc()
	{
		// Restore uses mode 0; add-scene and return below use mode 1. Clearing end makes
		// _isInOutAnimetionEnd false until the new run finishes, which also blocks input in _main.
		inout_Trans.mode = 0;
		inout_Trans.end = false;
		
		base._restoreAnimeStartFunc();
	}
	
	public override void _addSceneAnimeStartFunc()
	{
		inout_Trans.mode = 1;
		inout_Trans.end = false;
		
		base._addSceneAnimeStartFunc();
	}
	
	public override void _returnAnimeStartFunc()
	{
		inout_Trans.mode = 1;
		inout_Trans.end = false;
		
		base._returnAnimeStartFunc();
	}

	public override string getGuidanceText()
	{
		if (!string.IsNullOrEmpty(extraText)) {
			return extraText;
		}
		
		if(m_tag == TAGSTATE.WIN)
		{
			return "すでに終了しているミッションの履歴です。";
		}
		else
		{
			return "過去に破棄したミッションの履歴です。";
		}
	}
		
    public int list_callMain(IResInput input)
	{
		bool hit = false;
		// Stops at the first row that reports input, so later rows get no main call in that step.
		foreach (GC_MissionHistory_Object obj in m_objs)
		{
			bool input2 = false;
			obj.main(input, waitanime, out input2);
			if (input2)
			{
				hit = true;
				break;
			}
		}
		waitanime = hit;

		
		return 0;
	}
	
	public void list_drawMain(IRes.Math.Vector3 scroll)
	{
		foreach (GC_MissionHistory_Object obj in m_objs)
		{
			
			obj.draw();
		}
	}
	
	private void Change_Tag()
	{
		if(m_tag == TAGSTATE.WIN)
		{
			GC_H_TAG1.anim.ChangeSeq(45);
			GC_H_TAG2.anim.ChangeSeq(48);
			GC_H_Title.anim.ChangeSeq(49);
		}
		else
		{
			GC_H_TAG1.anim.ChangeSeq(46);
			GC_H_TAG2.anim.ChangeSeq(47);
			GC_H_Title.anim.ChangeSeq(50);
				
		}

		// Sorts newest first by end_time, whose first five ':'-separated fields are year, month,
		// day, hour and minute. If the times are equal, the larger gcm_user_card_id comes first,
		// so ids 12 and 30 are ordered 30 then 12.
		m_historydata[(int)m_tag].Sort((x,y) => {
			int ret_ = 0;

			string[] x_ = x.end_time.Split(new char[]{':'});
			System.DateTime x_Time = System.DateTime.Parse(string.Format("{0}/{1}/{2} {3}:{4}:00", x_[0], x_[1], x_[2], x_[3], x_[4]));

			string[] y_ = y.end_time.Split(new char[]{':'});
			System.DateTime y_Time = System.DateTime.Parse(string.Format("{0}/{1}/{2} {3}:{4}:00", y_[0], y_[1], y_[2], y_[3], y_[4]));

			ret_ = System.DateTime.Compare(x_Time, y_Time);

			string P = string.Empty;
			P = string.Format("ret = {0}\n", ret_);
			P += x_Time.ToString() + "\n";
			P += y_Time.ToString() + "\n";

			Debug.LogWarning(P);

			if(ret_ == 0)
			{
				if(ulong.Parse(x.gcm_user_card_id) < ulong.Parse(y.gcm_user_card_id))
					return 1;
				else if(ulong.Parse(x.gcm_user_card_id) > ulong.Parse(y.gcm_user_card_id))
					return -1;
			}

			// The result is negated so later dates sort before earlier ones.
			return (-ret_);

		});

		CreateObj();
	}
	
	private void CreateObj()
	{
		m_objs.Clear();

		for(int i = 0; i < m_historydata[(int)m_tag].Count; i++)
		{
			// Rows are 60 units apart in frame coordinates, so the third row sits at y 120.
			UnityEngine.Vector3 pos_ = new UnityEngine.Vector3(10, (float)(m_objs.Count * 60), 0);
			m_objs.Add(new GC_MissionHistory_Object(pos_ , m_historydata[(int)m_tag][i]));
		}
		
		GC_H_T_Ticket_T.text = string.Format("{0}/20", m_objs.Count.ToString());
		// The scroll is reset so a newly selected tab starts at the top.
		m_frame.m_scroll = new IRes.Math.Vector3(0,0,0);
		// The scrollable height is never below the visible 290: 3 rows give 180, which becomes
		// 290, while 7 rows give 420.
		m_frame.HeightMax = m_objs.Count * 60 < 290 ? 290 : m_objs.Count * 60;
	}

	private NetworkThreadObject createHistoryThread(byte index, bool dummy = true)
	{
		return (new NetworkThreadObject(() => {
			GameConnectProt.get_g_mission_history_Q q = new GameConnectProt.get_g_mission_history_Q();
			q.user_id = LocalSaveData.getUserID();
			q.type = index;
			return q;
		},m_manager.createSuccessCall((r) =>
     	{
			if (null == r)
      		{
      			return;
      		}
			GameConnectProt.get_g_mission_history_R data = (GameConnectProt.get_g_mission_history_R)r;
			
			// Clearing first keeps a repeated connect from duplicating entries; only the first
			// gcm_card_num items of the list are copied.
			m_historydata[(int)index].Clear();
			
			for (int i = 0; i < data.gcm_card_num; i++)
			{
				GameConnectProt.gcm_colosseum_data item = data.gcm_card_data_list[i];
				m_historydata[(int)index].Add(item);
			}
			
			// Only the type 1 response clears m_connect and lets _init build the screen.
			if( index == 1 )
			{
				m_connect = false;
			}
      	}), m_manager.createErrorCall(() => {
			return;
		}), dummy));
	}
	
}
