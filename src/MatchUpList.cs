/*
 * Shows the coliseum opponent list, lets the player pick an opponent, view their details and start
 * a ticket-paid battle, while counting down the remaining event time. The first network pass comes
 * from startConnect: it always requests the opponent list, and when no time span was given it also
 * requests the coliseum info that sets the time. main and frame_main handle input, and frame_draw
 * draws the scrolling list inside m_frame. A battle is a chain of requests: the opponent's force,
 * then a ticket and the battle start. When the last one succeeds it stores m_call, and main runs
 * m_call on later ticks to switch to the battle scene.
 */
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;
using IRes.Math;
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;


internal class MatchUpList : MenuScene.MenuSubScene
{
	// ====================================================================
	// @public [Delegate]

	public delegate void CallBack();

	protected MenuScene m_manager;

	// ====================================================================
	// @protected [Member]

	private CautionObject m_caution;

	/// <summary>
	/// Set by the battle-start success handler; while non-null, main runs it each tick and skips
	/// all input handling.
	/// </summary>
	private MatchUpList.CallBack m_call;
	protected IResTouchButton m_return = new IResTouchButton();
	protected IResTouchButton m_search = new IResTouchButton();
	protected IResTouchButton m_battle = new IResTouchButton();
	protected IResTouchButton m_info = new IResTouchButton();
	/// <summary>
	/// Remaining coliseum time, lowered by the wall-clock time between ticks; with the scene-only
	/// constructor it stays zero until saveTime fills it.
	/// </summary>
	protected TimeSpan m_time = new TimeSpan();

	private DateTime m_startTime;
	/// <summary>
	/// Opponent rows in display order; m_index points into this list and m_isBattleList is kept the
	/// same length.
	/// </summary>
	protected List<ColiseumObject.SimpleInfo> m_list = new List<ColiseumObject.SimpleInfo>();
	protected List<bool> m_isBattleList = new List<bool>();
	protected IResWindowFrame m_frame = new IResWindowFrame();
	/// <summary>
	/// True when no time span was given, so startConnect must also fetch the coliseum info to learn
	/// the remaining time.
	/// </summary>
	public bool is_timeConnect = false;
	/// <summary>
	/// Selected row in m_list, -1 when nothing is selected.
	/// </summary>
	protected int m_index = -1;
	private SpriteAnimeObject m_ber = new SpriteAnimeObject();
	private SpriteAnimeObject m_berText = new SpriteAnimeObject();

	private int m_forceOffset;
		
	// ====================================================================
	// @public [Constructor]

	public MatchUpList(MenuScene scene, TimeSpan span)
	{
		m_manager = scene;
		// The caller supplies the remaining time, so no coliseum info request is needed.
		m_time = span;
		is_timeConnect = false;
		m_startTime = DateTime.Now;
	}

	public MatchUpList(MenuScene scene)
	{
		m_manager = scene;
		// m_time stays zero until the coliseum info reply reaches saveTime.
		is_timeConnect = true;
		m_startTime = DateTime.Now;
	}
	
	// ====================================================================
	// @public [Method]

	public override bool isConnect()
	{
		return false;
	}
	
	public override bool isDrawEN()
	{
		return false;
	}
	
	public override bool isDrawGuide()
	{
		return false;
	}
	
	public override NetworkThreadObject[] startConnect()
	{
		if (is_timeConnect)
		{
			// The info request is listed first; its reply sets m_time through saveTime.
			return new NetworkThreadObject[]{createColiseumInfoThread(NetworkSetting.IS_DUMMY_CONNECT_COLISENUM), createMatchUpThread(NetworkSetting.IS_DUMMY_CONNECT_COLISENUM)};
		}
		else
		{
			return new NetworkThreadObject[]{createMatchUpThread(NetworkSetting.IS_DUMMY_CONNECT_COLISENUM)};
		}
	}
	
	public override void init()
	{
		SpriteAnimeObject back3 = new SpriteAnimeObject();
		back3.LoadFromFile(GameResourcesRoot.MENU_PATH+"data/anim/halo2.bytes");
		back3.ChangeSeq(4);
		// Buttons sit in one column at x 630: battle at y 80, search 180, info 280 and return 380;
		// each is 80 by 80 and swaps between its no-touch and on-touch frames.
		m_return.setSpriteAnime(back3,0,0,false,false);
		m_return.Pos.Set(630,380,0);
		m_return.noTouchIndex = 4;
		m_return.onTouchIndex = 5;
		m_return.Width = 80;
		m_return.Height = 80;
		m_return.m_touchSe = 3;
		
		SpriteAnimeObject back2 = new SpriteAnimeObject();
		back2.LoadFromFile(GameResourcesRoot.MENU_PATH+"data/anim/halo.bytes");
		back2.ChangeSeq(2);
		m_search.Pos.Set(630,180,0);
		m_search.setSpriteAnime(back2,0,0,false,false);
		m_search.noTouchIndex = 2;
		m_search.onTouchIndex = 3;
		m_search.Width = 80;
		m_search.Height = 80;
		m_search.m_touchSe = 4;
		
		SpriteAnimeObject back = new SpriteAnimeObject();
		// Battle and info reuse the animation loaded for search through copy and only pick their
		// own sequences.
		back.copy(back2);
		back.ChangeSeq(4);
		m_battle.Pos.Set(630,80,0);
		m_battle.setSpriteAnime(back,0,0,false,false);
		m_battle.noTouchIndex = 4;
		m_battle.onTouchIndex = 5;
		m_battle.Width = 80;
		m_battle.Height = 80;

		SpriteAnimeObject back4 = new SpriteAnimeObject();
		back4.copy(back2);
		back4.ChangeSeq(6);
		m_info.Pos.Set(630,280,0);
		m_info.setSpriteAnime(back4,0,0,false,false);
		m_info.noTouchIndex = 6;
		m_info.onTouchIndex = 7;
		m_info.Width = 80;
		m_info.Height = 80;
		m_info.m_touchSe = 4;
		
		m_frame.drawBackSprite = false;
		// The frame's content is drawn and handled through frame_draw and frame_main, so the list
		// scrolls with the window.
		m_frame.addObject(new IResCallBackObject(new IResCallBackObject.MainCallBack(frame_main), new IResCallBackObject.DrawCallBack(frame_draw)));
		
		m_ber.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/page_title.bytes");
		// The title text is copied from the bar before either picks a sequence, so both share one
		// loaded animation with different sequences.
		m_berText.copy(m_ber);
		m_ber.ChangeSeq(0);
		m_berText.ChangeSeq(43);
		m_ber.m_pos.Set(0, 0, -1);
		m_berText.m_pos.Set(0, 0, -1);
		m_ber.Update();
		m_berText.Update();
		
		MenuScene.m_instance.on_menu = false;
	}
	
	public override void main(IResInput input)
	{
		// The clock is updated before any early return, so the countdown keeps running while a
		// dialog is open or m_call is pending.
		m_time -= (DateTime.Now - m_startTime);
		m_startTime = DateTime.Now;
		
		if(m_call != null)
		{
			m_call();
			return;
		}

		// An open dialog takes all input until its close callback sets m_caution back to null.
		if(m_caution != null)
		{
			m_caution.main(input);
			return;
		}
		
		// The back key works the same as the return button.
		if(m_return.isTouchUp(input) || input.isBackKey())
		{
			m_manager.popScene(1);
		}
		else if(m_search.isTouchUp(input))
		{
			m_manager.connectStart(new NetworkThreadObject[]{createMatchUpThread(NetworkSetting.IS_DUMMY_CONNECT_COLISENUM)});
		}
		else if(m_info.isTouchUp(input))
		{
			nextInfoWindw();
		}
		else if(m_list.Count > 0 && m_battle.isTouchUp(input))
		{
			battle_func();
		}
		else{
			m_frame.main(input);
		}
	}
	
	public override void draw()
	{
		// The caution dialog is drawn last so it appears above the list and buttons.
		IRes2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "bg/bg_gcolo.png", 0, 0, 720, 480);
		m_frame.draw();
		m_battle.draw();
		m_info.draw();
		m_search.draw();
		m_return.draw();
		if(m_caution != null)m_caution.draw();
	}

	/// <summary>
	/// Handles list input inside the frame and returns 1 when a row tap was handled, 0 otherwise.
	/// </summary>
	protected virtual int frame_main(IResInput input)
	{
		if(m_list.Count == 0)
		{
			return 0;
		}

		if(!input.isTouch())
		{
			// With no touch, the frame scrolls toward the selected row. The target is the row's y
			// minus 50, kept between 0 and HeightMax minus Height, and each tick moves at most 10
			// units. For example, row 3 of a server list sits at y 367, so the target is 317 and,
			// starting from 0, the scroll reaches it in 32 ticks.
			if(m_index != -1)
			{
				float scroll_y = Common.CLAMP(m_frame.HeightMax - m_frame.Height, 0, m_list[m_index].m_pos.y-50);
				m_frame.m_scroll.set(0, m_frame.m_scroll.y + Common.CLAMP(10, -10, scroll_y - m_frame.m_scroll.y ), 0);
			}
		}
		else
		{
			// 前選択
			int tmp_index = m_index;
			// While touching, the last row under the touch becomes selected; if no row is hit the
			// selection stays as it was.
			for(int i=0;i<m_list.Count;i++)
			{
				if(m_list[i].isTouch(input.m_touchOffset.x + 300, input.m_touchOffset.y + 100))tmp_index = i;
			}
			
			// 選択入れ替え
			m_index = tmp_index;
		}
		
		for(int i=0;i<m_list.Count;i++)
		{
			bool touch = false;
			m_list[i].main(input, delegate(ColiseumObject.UserInfo info){
				touch = true;
			});
			// Tapping the already selected row opens its detail window; tapping another row only
			// selects it.
			if(touch && m_index == i)
			{
				IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
				nextInfoWindw();
				return 1;
			}
			else if(touch && m_index != i)
			{
				IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(1), 0);
				m_index = i;
				return 1;
			}
		}
		
		return 0;
	}
	
	private void frame_draw(IRes.Math.Vector3 scroll)
	{
		m_ber.Draw();
		m_berText.Draw();

		IRes2DManager.drawText("チケット:" + GlobalDatas.m_userdata.m_coliseum, 345, 10, 0, Color.white, 11, 11, UnityEngine.TextAnchor.UpperLeft);
		// Hours, minutes and seconds are each kept between 0 and 99, so a passed deadline shows
		// 0:00:00.
		IRes2DManager.drawText("残り時間 " + Common.CLAMP(99, 0, (int)m_time.TotalHours) + ":" + Common.CLAMP(99, 0, m_time.Minutes).ToString("00") + ":" + Common.CLAMP(99, 0, m_time.Seconds).ToString("00"), 710, 10, 0, Color.white, 11, 11, UnityEngine.TextAnchor.UpperRight);						
		
		for(int i=0;i<m_list.Count;i++)
		{
			if(m_index == i)
			{
				m_list[i].draw(true);
			}
			else
			{
				m_list[i].draw(false);
			}
		}
	}
	
	/// <summary>
	/// Opens the detail sub-scene for the selected row, passing the current remaining time; an
	/// out-of-range m_index does nothing.
	/// </summary>
	private void nextInfoWindw()
	{
		if(m_index < 0 || m_index >= m_list.Count)return;
		m_manager.addSubScene(new MenuScene.MenuSubScene[]{new MatchUpUserDetaile(m_manager, m_time, m_list[m_index].m_info)});
	}
	
	/// <summary>
	/// Checks run in order: storage full, then force cost too high, then no tickets; only when all
	/// pass is the yes/no confirmation shown. The first failing check shows a dialog whose close
	/// callback clears m_caution.
	/// </summary>
	private void battle_func()
	{
		if(OverStorage.isAll())
		{
			m_caution = CautionObject.createCheckBoxObject(delegate(){
				m_caution = null;
			}, OverStorage.comment_all);
		}
		else if(ForceBrigade.ErrorChecker.isCostError(LocalSaveData.m_selectForceOffset))
		{
			m_caution = CautionObject.createCheckBoxObject("搭載コストがオーバーしています。",
			                                               string.Empty,
			                                               delegate(){
				m_caution = null;
			}, string.Empty);
		}
		else if(GlobalDatas.m_userdata.m_coliseum <= 0)
		{
			m_caution = CautionObject.createCheckBoxObject("Gコロシアムチケットがありません。",
			                                               "OK",
			                                               delegate(){
				m_caution = null;
			}, string.Empty);
		}
		else
		{
			m_caution = CautionObject.createYesNoObject(delegate(){
				// On yes, the request for the opponent's force goes first and leads on to the
				// ticket and battle-start requests.
				m_manager.connectStart(new NetworkThreadObject[]{createMatchupStartThread(NetworkSetting.IS_DUMMY_CONNECT_COLISENUM), NetworkThread.createDummeyThread(m_manager)});
			}, delegate(){
				m_caution = null;
			}, new IResFontSystem.IResStringData[]{
				GameParameter.T("チケットを消費して、バトルを行いますか？\nチケット数：",1,Color.black),
				GameParameter.T(GlobalDatas.m_userdata.m_coliseum.ToString(),1,Color.blue),
				GameParameter.T(" → ", 1, Color.black),
				GameParameter.T((GlobalDatas.m_userdata.m_coliseum - 1).ToString(), 1, Color.red)
			});
		}
	}
	
	public override void restart()
	{
		// Deducts the time that passed since the last tick, as main does, so time spent while the
		// scene was inactive still counts down.
		m_time -= (DateTime.Now - m_startTime);
		m_startTime = DateTime.Now;
	}
	
	private NetworkThreadObject createMatchUpThread(bool dummy = true)
	{
		return new NetworkThreadObject(new NetworkThreadObject.connectSetup(delegate(){
			search_matchup_user_Q q = new search_matchup_user_Q();
			q.user_id = LocalSaveData.getUserID();
			return q;
		})
		,m_manager.createSuccessCall(new NetworkThreadObject.connectSuccess(delegate(PrilaLio.GameConnect.GssProtocolBase r){
			// A null reply fills the list with randomly generated opponents, for the dummy
			// connection.
			if(r == null)
			{
				m_list.Clear();
				m_isBattleList.Clear();
				
				int num = GameParameter.getRandum(10);
				for(int i=0;i<num;i++)
				{
					ColiseumObject.UserInfo info = ColiseumDebugSystem.randomCreateUserInfo();
					ColiseumObject.SimpleInfo newInfo = new ColiseumObject.SimpleInfo(info);
					// Rows are 105 units apart, and the window content height is 380 plus 105 per
					// row, so three rows give 695.
					newInfo.m_pos.copy(10, 50 + (i * 105));
					newInfo.update();
					m_list.Add(newInfo);
					m_isBattleList.Add(false);
				}
				if(num > 0)m_index = 0;
				m_frame.m_scroll.set(0,0,0);
				m_frame.setWindowSize(720, 480, 720, 380 + num*105);
			}
			else
			{
				try
				{
					// Each reply entry becomes a row; a null name is shown as "ErrorName", and the
					// force info starts empty until the opponent is chosen for battle.
					search_matchup_user_R res = (search_matchup_user_R)r;
					m_list.Clear();
					m_isBattleList.Clear();
					for(int i = 0; i < res.num; i++)
					{
						ColiseumObject.SimpleInfo newInfo = new ColiseumObject.SimpleInfo(new ColiseumObject.UserInfo()
						                                                                  {
							m_name = res.matchup_user[i].name == null ? "ErrorName" : res.matchup_user[i].name,
							m_attack = res.matchup_user[i].attack,
							m_class = res.matchup_user[i].level,
							m_id = res.matchup_user[i].user_id,
							m_num = res.matchup_user[i].unit_num,
							m_leader = res.matchup_user[i].leader_id,
							m_force = new ColiseumObject.ForceInfo()
						});
						newInfo.m_pos.copy(10, 52 + (i * 105));
						newInfo.update();
						m_list.Add(newInfo);
						m_isBattleList.Add(false);
					}
					
					// The selection and scroll reset to the top of the new list.
					if(res.num > 0)m_index = 0;
					m_frame.m_scroll.set(0,0,0);
					m_frame.setWindowSize(720, 480, 720, 380 + res.num*105);
				}
				catch (Exception)
				{
				}
			}
		})),m_manager.createErrorCall(new MenuScene.addCallback(delegate(){
		})), dummy, 200);
	}
	
	private NetworkThreadObject createBattleStartThread(bool dummy = true)
	{
		return new NetworkThreadObject(new NetworkThreadObject.connectSetup(delegate(){
			matchup_start_Q q = new matchup_start_Q();
			q.user_id = LocalSaveData.getUserID();
			q.matchup_user_id = m_list[m_index].m_info.m_id;
			q.ticket_id = LocalSaveData.getTicketID();

			// Builds one force entry from the selected deck, LocalSaveData.m_selectForceOffset;
			// leader, unit count and attack start at zero and are filled by the loop.
			q.make_force(1);
			q.force[0].leader_id = 0;
			q.force[0].unit_num = 0;
			q.force[0].attack = 0;
			
			q.force_id = GlobalDatas.m_userdata.m_force_id[LocalSaveData.m_selectForceOffset];
			q.user_force_id = GlobalDatas.m_userdata.m_force_item_id[LocalSaveData.m_selectForceOffset];

			// ユニット系
			for(int i = 0; i < 6; i++)
			{
				var param = MachineParameter.createObject(i, LocalSaveData.m_selectForceOffset);
				long unitId = param.m_unit.getID();
				// Empty slots (unit ID 0 or less) are skipped, and the first filled slot becomes
				// the leader.
				if(unitId <= 0) continue;
				if(q.force[0].leader_id == 0) q.force[0].leader_id = unitId;
				q.force[0].unit_ids[i] = unitId;
				q.force[0].unit_level[i] = (byte)param.m_unit.getLevel();
				q.force[0].character_ids[i] = param.m_chara.getID();
				q.force[0].character_level[i] =  (byte)param.m_chara.getLevel();
				q.force[0].option_part_ids[i] = param.m_part.getID();
				q.force[0].unit_num++;
				q.force[0].attack += param.getPower(null);
				// Each slot's sub character goes to index i plus 9, so slot 0 uses index 9 and
				// slot 5 uses index 14.
				q.force[0].character_ids[7 + i + 2] = param.m_chara_sub1.getID();
			}
			
			// シップ系
			var shipParam = MachineParameter.createObject(6, LocalSaveData.m_selectForceOffset);
			q.force[0].ship_id = shipParam.m_unit.getID();
			q.force[0].ship_level = (byte)shipParam.m_unit.getLevel();
			q.force[0].ship_character_id = shipParam.m_chara.getID();
			q.force[0].ship_character_level =  (byte)shipParam.m_chara.getLevel();
			q.force[0].ship_option_part_id = shipParam.m_part.getID();
			q.force[0].attack += shipParam.getPower(null);
			q.force[0].character_ids[6] = shipParam.m_chara_sub1.getID();
			q.force[0].character_ids[7] = shipParam.m_chara_sub2.getID();
			q.force[0].character_ids[8] = shipParam.m_chara_sub3.getID();
			
			return q;
		})
		,m_manager.createSuccessCall(new NetworkThreadObject.connectSuccess(delegate(PrilaLio.GameConnect.GssProtocolBase r){
			// The scene switch is deferred to main through m_call, not done inside this success
			// handler.
			m_call = delegate(){
				
				// 戦闘を行います
				BattleScene.NextParam nextParam = new BattleScene.NextParam();
				m_manager.clearAddScene(new MenuScene.MenuSubScene[]{new BattleColiseumScene(m_manager, m_list[m_index].m_info, (int[])null)});
			};
			// The ticket ID is deleted after both success and error.
			LocalSaveData.deleteTicketID();
		})),m_manager.createErrorCall(new MenuScene.addCallback(delegate(){
			LocalSaveData.deleteTicketID();
			m_caution = null;
		})), dummy, 200);
	}
	
	private NetworkThreadObject createMatchupStartThread(bool dummy = true)
	{
		return new NetworkThreadObject(new NetworkThreadObject.connectSetup(delegate(){
			var q = new get_matchup_force_Q();
			q.user_id_array = new int[]{m_list[m_index].m_info.m_id};
			return q;
		})
		,m_manager.createSuccessCall(new NetworkThreadObject.connectSuccess(delegate(PrilaLio.GameConnect.GssProtocolBase r){
			// A null reply sets up the opponent's force locally, for the dummy connection;
			// otherwise the force is built from the server reply.
			if(r == null)
			{
				m_list[m_index].m_info.m_force.setup();
			}
			else
			{
				get_matchup_force_R res = (get_matchup_force_R)r;
				m_list[m_index].m_info.m_force.initSeverData(res);
			}
			try
			{
				// The ticket request is listed ahead of the battle-start request, whose setup
				// reads the stored ticket ID.
				m_manager.addConnectObject(new NetworkThreadObject[]{LocalSaveData.createGetTicketThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_COLISENUM), createBattleStartThread(NetworkSetting.IS_DUMMY_CONNECT_COLISENUM)});
			}
			catch (Exception)
			{
			}
		})),m_manager.createErrorCall(new MenuScene.addCallback(delegate(){
		})), dummy, 200);
	}
	
	private NetworkThreadObject createColiseumInfoThread(bool dummy = true)
	{
		return new NetworkThreadObject(new NetworkThreadObject.connectSetup(delegate(){
			get_colosseum_info_Q q = new get_colosseum_info_Q();
			q.user_id = LocalSaveData.getUserID();
			
			return q;
		})
		,m_manager.createSuccessCall(new NetworkThreadObject.connectSuccess(saveTime)),m_manager.createErrorCall(new MenuScene.addCallback(delegate(){
		})), dummy, 200);
	}

	/// <summary>
	/// Reads the remaining time from the first six characters of the reply as two-digit hours,
	/// minutes and seconds; e.g. "013045" gives 1:30:45. A null reply leaves m_time unchanged.
	/// </summary>
	private void saveTime(PrilaLio.GameConnect.GssProtocolBase r)
	{
		if(r == null)return;
		get_colosseum_info_R res = (get_colosseum_info_R)r;
		char[] tim = res.time.ToArray();
		int h = int.Parse(new string(tim, 0, 2));
		int m = int.Parse(new string(tim, 2, 2));
		int s = int.Parse(new string(tim, 4, 2));
		m_time = new System.TimeSpan(h, m, s);
	}
}
