/*
 * A menu sub-scene shown when the player lacks quest EN: it offers to spend one of two recovery
 * items (ids 80000101 and 80000102), or to open the shop when neither is held. _init counts the
 * held items, hangs every sprite under Energy or energy_0, and builds three in-transitions. _main
 * plays a press effect, then either pushes the shop WebMenu or runs a network chain whose item-use
 * success queues createEndCall, which saves and sets m_connect to 2. The next _main at state 2
 * takes the item locally, refills EN, saves the choice and starts the return animation with
 * m_connect at 10, so endFunc then fires the stored callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

internal class EnShortage2 : GGeneObjectInterface
{
	public IRes_TransAnimeObject qd_leftAnime;
	public IRes_TransAnimeObject qd_startAnime;
	/// <summary>
	/// m_item_num and m_item_num2 hold the summed counts of items 80000101 and 80000102.
	/// m_select_no is 0 or 1 for those items, or 2 when applySelect finds both at zero. m_connect
	/// moves 0 (idle) → 1 (waiting on network) → 2 (server done, apply locally) → 10 (closing).
	/// m_touch_button_save is 1 for shop or 2 for item use, read when the press effect ends.
	/// </summary>
	public IRes_TransAnimeObject qd_infoAnime;	int m_item_num ;	int m_item_num2 ;	MenuScene m_manager;	SpriteAnimeObject m_touch_button_anim ;	int m_touch_button_save ;	byte m_connect ;	byte m_select_no ;	public delegate void Callback(bool use);	public Callback m_useCall;
	/// <summary>
	/// Root of the hierarchy: window and energy_0 attach here, and every other panel part attaches
	/// to energy_0, so moving energy_0 slides the whole panel.
	/// </summary>
	public IRes_Object Energy = new IRes_Object(new IRes.Math.Vector3(0f, 0f, 0f), new IRes.Math.Vector3(1f, 1f, 1f),0f );
	/// <summary>
	/// All these sprites load the same animation file and differ only in position and the integer
	/// argument after the color.
	/// </summary>
	public IRes_AnimeObject window = new IRes_AnimeObject (new IRes.Math.Vector3(50f,50f,0),new IRes.Math.Vector3(1,1,1),0,"menu/data/anim/energy.bytes",new UnityEngine.Color(1,1,1,1),6,1,true );
	public IRes_AnimeObject energy_0 = new IRes_AnimeObject (new IRes.Math.Vector3(240f,150,0),new IRes.Math.Vector3(1,1,1),0,"menu/data/anim/energy.bytes",new UnityEngine.Color(1,1,1,1),0,1,true );
	public IRes_AnimeObject energy_sitazi_1 = new IRes_AnimeObject (new IRes.Math.Vector3(180f,45f,0),new IRes.Math.Vector3(1,1,1),0,"menu/data/anim/energy.bytes",new UnityEngine.Color(1,1,1,1),1,1,true );
	public IRes_AnimeObject energy_sitazi_0 = new IRes_AnimeObject (new IRes.Math.Vector3(50f,45f,0),new IRes.Math.Vector3(1,1,1),0,"menu/data/anim/energy.bytes",new UnityEngine.Color(1,1,1,1),1,1,true );
	/// <summary>
	/// Placeholder text; _init replaces it with one of two prompts depending on whether any item is
	/// held.
	/// </summary>
	public IRes_TextObject window_text = new IRes_TextObject (285f,40,"あ",UnityEngine.Color.white,10f,10f,UnityEngine.TextAnchor.MiddleCenter );
	public IRes_AnimeObject energy_en_num_0 = new IRes_AnimeObject (new IRes.Math.Vector3(72f,85f,0),new IRes.Math.Vector3(1,1,1),0,"menu/data/anim/energy.bytes",new UnityEngine.Color(1,1,1,1),7,1,true );
	public IRes_AnimeObject energy_en_num_1 = new IRes_AnimeObject (new IRes.Math.Vector3(204f,85f,-10),new IRes.Math.Vector3(1,1,1),0,"menu/data/anim/energy.bytes",new UnityEngine.Color(1,1,1,1),7,1,true );
	/// <summary>
	/// Placeholder; SetEnNum overwrites it with "x" plus the held count.
	/// </summary>
	public IRes_TextObject energy_en_text_1 = new IRes_TextObject (94f,97,"×999",UnityEngine.Color.white,8f,8f,UnityEngine.TextAnchor.MiddleCenter );
	public IRes_TextObject energy_en_text_2 = new IRes_TextObject (226f,97,"×999",UnityEngine.Color.white,8f,8f,UnityEngine.TextAnchor.MiddleCenter );
	public IRes_TextObject energy_select_item_name = new IRes_TextObject (165f,150,"クエストEN回復(自分専用)",UnityEngine.Color.white,10f,10f,UnityEngine.TextAnchor.MiddleCenter );
	/// <summary>
	/// Rewritten on every _draw from m_time as "MM/dd HH:mm" followed by the suffix.
	/// </summary>
	public IRes_TextObject energy_time_text_2 = new IRes_TextObject (145f,230,"12/31 23:59 頃全回復",UnityEngine.Color.white,10f,10f,UnityEngine.TextAnchor.MiddleCenter );
	public IRes_TextObject energy_time_text_1 = new IRes_TextObject (145f,200,"ENは３分で1回復",UnityEngine.Color.white,10f,10f,UnityEngine.TextAnchor.MiddleCenter );
	/// <summary>
	/// The EN and shop buttons share one position; _draw draws only one of them, chosen by whether
	/// any item is held.
	/// </summary>
	public IRes_AnimeObject energy_button_en = new IRes_AnimeObject (new IRes.Math.Vector3(263f,190,0),new IRes.Math.Vector3(1,1,1),0,"menu/data/anim/energy.bytes",new UnityEngine.Color(1,1,1,1),3,1,true );
	public IRes_AnimeObject energy_button_shop = new IRes_AnimeObject (new IRes.Math.Vector3(263f,190,0),new IRes.Math.Vector3(1,1,1),0,"menu/data/anim/energy.bytes",new UnityEngine.Color(1,1,1,1),4,1,true );
	public IRes_AnimeObject energy_light_1 = new IRes_AnimeObject (new IRes.Math.Vector3(180,45,0),new IRes.Math.Vector3(1,1,1),0,"menu/data/anim/energy.bytes",new UnityEngine.Color(1,1,1,1),2,1,true );
	public IRes_AnimeObject energy_light_0 = new IRes_AnimeObject (new IRes.Math.Vector3(50,45,0),new IRes.Math.Vector3(1,1,1),0,"menu/data/anim/energy.bytes",new UnityEngine.Color(1,1,1,1),2,1,true );
/// <summary>
/// operatorobj and window_alpha load no file and act only as animated values: operatorobj.pos.x
/// places the operator sprite in _draw, and window_alpha.pos.x serves as the alpha of window and
/// window_text.
/// </summary>
public IRes_AnimeObject operatorobj = new IRes_AnimeObject (new IRes.Math.Vector3(0,0,0),new IRes.Math.Vector3(1,1,1),0,string.Empty,new UnityEngine.Color(1,1,1,1),0,1,true );
public IRes_AnimeObject window_alpha = new IRes_AnimeObject (new IRes.Math.Vector3(0,0,0),new IRes.Math.Vector3(1,1,1),0,string.Empty,new UnityEngine.Color(1,1,1,1),0,1,true );
	ThumbnailObject m_thumbnail = new ThumbnailObject ();//サムネイル
	ThumbnailObject m_thumbnail2 = new ThumbnailObject ();//サムネイル
	IResTouchButton m_select = new IResTouchButton ();//決定ボタン
	/// <summary>
	/// Estimated time of full EN recovery, computed once in _init.
	/// </summary>
	DateTime m_time = new DateTime();

	/*コンストラクタ*/
	public EnShortage2(MenuScene manager)	{m_manager = manager;	}	static  int design_no = 0;

	//通信開始
	public override NetworkThreadObject[] startConnect()
	{
		// Returns a single time-sync thread, which uses the title dummy-connection flag.
		return new NetworkThreadObject[]
		{
			NetworkThread.createTimeThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_TITLE, null),
		};
	}

	public override void _init()
	{
		// Starts from the last saved choice; applySelect below may still override it.
		m_select_no = LocalSaveData.m_en_select ;
		
		//アイテム数確認
		m_item_num = 0;
		m_item_num2 = 0;
		// Sums m_num over every entry with the id, so duplicate entries add up: entries of 3 and 2
		// give 5.
		for (int i = 0; i < GlobalDatas.m_userdata.m_items.Count; i++)
		{
			if (GlobalDatas.m_userdata.m_items[i].id == 80000101)
			{	m_item_num+=GlobalDatas.m_userdata.m_items[i].m_num;	}
		}
		for (int i = 0; i < GlobalDatas.m_userdata.m_items.Count; i++)
		{
			if (GlobalDatas.m_userdata.m_items[i].id == 80000102)
			{	m_item_num2+=GlobalDatas.m_userdata.m_items[i].m_num;	}
		}
		// The counts are shown once here; they are not refreshed after an item is used.
		SetEnNum(energy_en_text_1, m_item_num);	SetEnNum(energy_en_text_2, m_item_num2);

		//セレクト
		m_select.Width = 165;
		m_select.Height = 67;
		// Pos is the button's centre: 165/2+503 = 585.5 and 67/2+340 = 373.5, so the touch area
		// spans x 503–668 and y 340–407.
		m_select.Pos.Set(m_select.Width / 2.0f +503f,m_select.Height / 2.0f +340,0);
		m_select.EnableText = false;
		m_select.EnableTexture = false;
		m_select.m_touchSe = 4;
		//アイテムサムネイル―用
		m_thumbnail = ThumbnailObject.createObject(GameParameter.createItemThumbnailPath(80000101L),false,0);
		// These positions equal the ones _draw computes when energy_0 rests at x 240.
		m_thumbnail.m_pos = new Vector2 (308, 207);
		m_thumbnail.setImageSize (55, 55);
		m_thumbnail.m_button.m_touchSe = 1;
		m_thumbnail2 = ThumbnailObject.createObject(GameParameter.createItemThumbnailPath(80000102L),false,0);
		m_thumbnail2.m_pos = new Vector2 (440, 207);
		m_thumbnail2.setImageSize (55, 55);
		m_thumbnail2.m_button.m_touchSe = 1;
		// Over keyframes 0–15, energy_0 slides from x 720 to 240, operatorobj from -720 to 0, and
		// window_alpha's x runs from 0 to 1, which _draw uses as a fade-in alpha.
		qd_leftAnime = new IRes_TransAnimeObject (IRes_Animetion.PlayType.Normal , GameParameter.move_speed, energy_0, 0, new float[]{0f,15f},new Vector3[]{new Vector3 (720f,150,0), new Vector3 (240f,150,0)});
		qd_startAnime = new IRes_TransAnimeObject (IRes_Animetion.PlayType.Normal, GameParameter.move_speed, operatorobj, 0, new float[]{0f,15f},new Vector3[]{new Vector3 (-720f,0,0), new Vector3 (0,0,0)});	
		qd_infoAnime = new IRes_TransAnimeObject (IRes_Animetion.PlayType.Normal, GameParameter.move_speed, window_alpha, 0, new float[]{0f,15f},new Vector3[]{new Vector3 (0,0,0), new Vector3 (1,0,0)});	
		// Parenting must be set before the first update so the children follow energy_0's start
		// position.
		window.root = Energy;
		energy_0.root = Energy;
		energy_sitazi_1.root = energy_0 ;
		energy_sitazi_0.root = energy_0 ;
		window_text.root = window ;
		energy_en_num_0.root = energy_0 ;
		energy_en_num_1.root = energy_0 ;
		energy_en_text_1.root = energy_0 ;
		energy_en_text_2.root = energy_0 ;
		energy_select_item_name.root = energy_0 ;
		energy_time_text_2.root = energy_0 ;
		energy_time_text_1.root = energy_0 ;
		energy_button_en.root = energy_0 ;
		energy_button_shop.root = energy_0 ;
		energy_light_0.root = energy_0 ;
		energy_light_1.root = energy_0 ;

		// One update at speed 0 puts each object on its keyframe-0 value before speed is restored,
		// so the first drawn frame starts from the off-screen and transparent state.
		qd_leftAnime.speed = 0;
		qd_startAnime.speed = 0;
		qd_infoAnime.speed = 0;

		qd_leftAnime.update ();
		qd_startAnime.update ();
		qd_infoAnime.update ();

		qd_leftAnime.speed = 1;
		qd_startAnime.speed = 1;
		qd_infoAnime.speed = 1;
		// A total of at least 1 across both items asks to use EN recovery; otherwise it asks to go
		// to the shop.
		if(m_item_num + m_item_num2 >= 1){window_text.text = "クエストを行うENが不足しています。\nEN回復を使用しますか？";}else{window_text.text = "クエストを行うENが不足しています。\nショップに移行しますか？";}

		// Runs after the counts are known, because it falls back away from an item whose count is
		// zero.
		applySelect();
		// Three minutes per missing EN: with m_maxEN 50 and LoaclPoint 10, recovery is 40 × 3 =
		// 120 minutes from now.
		m_time = System.DateTime.Now.AddMinutes((GlobalDatas.m_userdata.m_maxEN - GlobalDatas.m_userdata.LoaclPoint) * 3f);
	}
	/// <summary>
	/// Each branch below returns early, so at most one action is handled per frame.
	/// </summary>
	public override void _main(IResInput input)
	{
		//タッチボタンアニメの更新
		if (m_touch_button_anim != null){
			// All input is ignored while the press effect plays; when it ends, choice 1 opens the
			// shop and choice 2 enters state 1 and starts the network chain.
			if (m_touch_button_anim.isEnd ()) {
				m_touch_button_anim = null;
				if (m_touch_button_save == 1) {
					m_manager.addSubScene (new WebMenu (false, m_manager, NetworkConnectList.SHOP));	
				} else {
					m_connect = 1;
					connectStart ();	
				}
				m_touch_button_save = 0;
			}
			return;
		}
		//通信中は受付終了
		if (m_connect == 1) {			return;		}
		// State 2 is set by createEndCall's success or directly by connectStart in dummy mode.
		if (m_connect == 2) {

			int selectfind = 0;
			//アイテム残量が1以上なら
			if (m_select_no == 0 && GlobalDatas.m_userdata.searchItemIDItemSaveData(80000101).m_num  > 0) {
				GlobalDatas.m_userdata.searchItemIDItemSaveData(80000101).m_num--;
				selectfind = 80000101;
			} else if (m_select_no == 1 && GlobalDatas.m_userdata.searchItemIDItemSaveData(80000102).m_num > 0) {
				GlobalDatas.m_userdata.searchItemIDItemSaveData(80000102).m_num--;
				selectfind = 80000102;
			}
			//en回復
			GlobalDatas.m_userdata.LoaclPoint = GlobalDatas.m_userdata.m_maxEN;
			LocalSaveData.m_en_select = m_select_no;
			LocalSaveData.save_file();
			//終了
			m_connect = 10;
			_returnAnimeStartFunc ();
			return;
		}

		// A thumbnail only reacts while its item is held. Tapping the already selected one
		// consumes the touch without changing anything.
		if (m_item_num > 0) {
			//サムネイル
			if (m_thumbnail.isTouchUp (input)) {
				// Same brightness pattern that applySelect uses for selection 0: the selected side
				// at 0.5, the other at 0.25, with the unselected thumbnail dimmed and its button
				// active.
				if (m_select_no == 1) {
					m_select_no = 0;
					m_thumbnail.setDim (false);
					m_thumbnail.m_button.m_active = false;
					m_thumbnail2.setDim (true);
					m_thumbnail2.m_button.m_active = true;
					energy_sitazi_0.setColor (0.5f, 0.5f, 0.5f, 1f);
					energy_en_num_0.setColor (0.5f, 0.5f, 0.5f, 1f);
					energy_en_text_1.setColor (0.5f, 0.5f, 0.5f, 1f);
					energy_sitazi_1.setColor (0.25f, 0.25f, 0.25f, 1f);
					energy_en_num_1.setColor (0.25f, 0.25f, 0.25f, 1f);
					energy_en_text_2.setColor (0.25f, 0.25f, 0.25f, 1f);
				}
				return;
			}
		}
			
		//サムネイル2
		if (m_item_num2 > 0) {
			if (m_thumbnail2.isTouchUp (input)) {
				if (m_select_no == 0) {
					m_select_no = 1;
					m_thumbnail.setDim (true);
					m_thumbnail.m_button.m_active = true;
					m_thumbnail2.setDim (false);
					m_thumbnail2.m_button.m_active = false;
					energy_sitazi_1.setColor (0.5f, 0.5f, 0.5f, 1f);
					energy_en_num_1.setColor (0.5f, 0.5f, 0.5f, 1f);
					energy_en_text_2.setColor (0.5f, 0.5f, 0.5f, 1f);
					energy_sitazi_0.setColor (0.25f, 0.25f, 0.25f, 1f);
					energy_en_num_0.setColor (0.25f, 0.25f, 0.25f, 1f);
					energy_en_text_1.setColor (0.25f, 0.25f, 0.25f, 1f);
				}
				return;
			}
		}

		//アニメ終了
		if (m_select.isTouchUp (input)) {
			if(m_item_num == 0 && m_item_num2 == 0){// en無いからショップ 
				m_touch_button_save = 1;
				m_touch_button_anim = new SpriteAnimeObject ();
				m_touch_button_anim.LoadFromFile (GameResourcesRoot.MENU_PATH + "data/anim/energy.bytes");
				m_touch_button_anim.ChangeSeq (5);
				m_touch_button_anim.m_speed = GameParameter.button_effect_speed;
				// The press effect is drawn near the confirm button's top-left corner (503, 340).
				m_touch_button_anim.m_pos.Set (508, 345, 0);
				return;
			}else if((m_select_no == 0 && m_item_num >= 1) || (m_select_no == 1 && m_item_num2 >= 1)){// enあるから確認する
				m_touch_button_save = 2;
				m_touch_button_anim = new SpriteAnimeObject ();
				m_touch_button_anim.LoadFromFile (GameResourcesRoot.MENU_PATH + "data/anim/energy.bytes");
				m_touch_button_anim.ChangeSeq (5);
				m_touch_button_anim.m_speed = GameParameter.button_effect_speed;
				m_touch_button_anim.m_pos.Set (508, 345, 0);
				return;
			}
		}
	
		// These animation ticks run only on frames where no earlier branch returned.
		window.main (null);
		energy_0.main (null);
		energy_sitazi_1.main (null);
		energy_sitazi_0.main (null);
		energy_en_num_0.main (null);
		energy_en_num_1.main (null);
		energy_button_en.main (null);
		energy_button_shop.main (null);
		energy_light_0.main (null);
		energy_light_1.main (null);
	}
	//描画
	public override void _draw()
	{
		// window_alpha.pos.x runs from 0 to 1 during qd_infoAnime, fading the window in.
		window.setColor(1,1,1,window_alpha.pos.x);
		window.draw();
		energy_0.draw();	energy_sitazi_1.draw();	energy_sitazi_0.draw();
		// Selection 2 (no item held) clears the item name.
		if(m_select_no == 0){energy_select_item_name.text = "クエストEN回復";}else if(m_select_no == 1){energy_select_item_name.text = "クエストEN回復(自分専用)";}else{energy_select_item_name.text = string.Empty;}
		// Thumbnails are not parented, so they follow energy_0 by its offset from the rest x of
		// 240: at 720 the first thumbnail sits at 788.
		m_thumbnail.m_pos.Set(308+ (energy_0.pos.x - 240), 207);m_thumbnail.draw();
		m_thumbnail2.m_pos.Set(440+ (energy_0.pos.x - 240), 207);m_thumbnail2.draw();
		window_text.setColor(1,1,1,window_alpha.pos.x);
		  window_text.draw();	
		energy_en_num_0.draw();	energy_en_num_1.draw();	energy_en_text_1.draw();	energy_en_text_2.draw();
		energy_select_item_name.draw();	
		energy_time_text_2.draw();	energy_time_text_1.draw();
		if(m_item_num + m_item_num2 > 0 ){energy_button_en.draw();}else{energy_button_shop.draw();}
		// The highlight marks the selected item; selection 2 draws none.
		if(m_select_no == 0){energy_light_0.draw();}else if(m_select_no == 1){energy_light_1.draw();}

		//情報更新
		energy_time_text_2.text = string.Format ("{0:00}",m_time.Month) + "/" + string.Format ("{0:00}",m_time.Day) + " " + string.Format ("{0:00}",m_time.Hour) + ":" + string.Format ("{0:00}",m_time.Minute)+ " 頃全回復";

		//タッチアニメ表示
		if (m_touch_button_anim != null){m_touch_button_anim.Update();m_touch_button_anim.Draw();}

		// The operator portrait is scaled by 1.35 and shifted by operatorobj.pos.x, so it slides
		// in from the left with qd_startAnime.
		IRes2DManager.drawSprite (GameParameter.createOperatorPath (LocalSaveData.getOperator()),0,0-272,256, 0,
			0, IRes.Math.Matrix44.createScale (1.35f, 1.35f, 1) * IRes.Math.Matrix44.createTranslate (operatorobj.pos.x - 54.8f, 480 ,0), 0.5f, 0.5f, 0.5f, 1, 0, 0, 1, 1);
	}

	/// <summary>
	/// Width 8 below 1000 and 6 from 1000 up, so four-digit counts fit: 1200 gives width 6 and the
	/// text "x1200".
	/// </summary>
	public static void SetEnNum(IRes_TextObject text, int num){text.font = new Vector2 (num < 1000 ? 8 : 6, 8); 	text.text = "x" + num;}
	public void setCallBack(Callback call)	{		m_useCall = call;	}
	/// <summary>
	/// Passes true to the callback registered through setCallBack; it does nothing when none is
	/// set.
	/// </summary>
	public void useCall()	{		if (m_useCall != null)			m_useCall(true);	}
	public override void _inOutAnimetion()	{		qd_leftAnime.update();		qd_startAnime.update();	qd_infoAnime.update();	}
	/// <summary>
	/// The scene's in/out animation counts as finished only when all three transitions report
	/// isEnd.
	/// </summary>
	public override bool _isInOutAnimetionEnd()	{		if (!qd_infoAnime.isEnd()||!qd_leftAnime.isEnd() || !qd_startAnime.isEnd()) return false;		return true;	}
	/// <summary>
	/// Puts all three transitions in mode 1 and clears end, so _isInOutAnimetionEnd waits for them
	/// again.
	/// </summary>
	public override void _addSceneAnimeStartFunc()	{		IRes_TransAnimeObject[] animes = new IRes_TransAnimeObject[]		{qd_infoAnime,qd_leftAnime,qd_startAnime};		for(int i=0;i<animes.Length;i++)		{animes[i].mode = 1;animes[i].end = false;}		base._addSceneAnimeStartFunc();	}
	/// <summary>
	/// Same reset but with mode 0.
	/// </summary>
	public override void _restoreAnimeStartFunc()	{		IRes_TransAnimeObject[] animes = new IRes_TransAnimeObject[]		{qd_infoAnime,qd_leftAnime,qd_startAnime};		for(int i=0;i<animes.Length;i++)		{animes[i].mode = 0;animes[i].end = false;}		base._restoreAnimeStartFunc(); }
	/// <summary>
	/// Same reset as the add case; _main calls this after applying the item, at state 10.
	/// </summary>
	public override void _returnAnimeStartFunc()	{		IRes_TransAnimeObject[] animes = new IRes_TransAnimeObject[]		{qd_infoAnime,qd_leftAnime,qd_startAnime};		for(int i=0;i<animes.Length;i++)		{animes[i].mode = 1;animes[i].end = false;}		base._returnAnimeStartFunc();	}
	//ガイダンスの文章を返す
	public override string getGuidanceText()	{		return "クエストENが不足している場合は、クエストを進行できません。";	}

	public override void endFunc ()
	{
		// The callback fires only after a completed recovery (state 10), not when the scene closes
		// any other way.
		if (m_connect == 10) {
			useCall ();
		}
	}


	//EN回復
	private void connectStart()
	{
		// With the quest dummy flag set, the network is skipped and the next _main applies the
		// recovery locally.
		if (NetworkSetting.IS_DUMMY_CONNECT_QUEST) {m_connect = 2;	} else {
			// Threads run in this order: ticket, item list, time, item use, user info. Item use
			// queues createEndCall on success.
			m_manager.connectStart (new NetworkThreadObject[] {
				LocalSaveData.createGetTicketThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_QUEST, null, false, string.Empty),
				createItemLoadThread(NetworkSetting.IS_DUMMY_CONNECT_QUEST),//アイテム所持数確認
				NetworkThread.createTimeThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_QUEST, null),
				createItemUseThread (NetworkSetting.IS_DUMMY_CONNECT_QUEST),//アイテム使用
				NetworkThread.createLoadUserInfoThread (m_manager, NetworkSetting.IS_DUMMY_CONNECT_QUEST), //プレイヤー情報
			});
		}
	}
	//アイテム所持数確認
	private NetworkThreadObject createItemLoadThread(bool dummy = true)
	{
		//	データの設定
		List<string> ids=new List<string>();
		//	アイテム所持数確認(en,ショップの時は読まない)
		if (m_select_no == 0 && GlobalDatas.m_userdata.searchItemIDItemSaveData(80000101).m_num > 0) {ids.Add ("80000101");}//成功時保存する対象のitem
		else if (m_select_no == 1 && GlobalDatas.m_userdata.searchItemIDItemSaveData(80000102).m_num > 0) {ids.Add ("80000102");}//成功時保存する対象のitem

		// The ids list is built when connectStart runs. It holds at most the selected item, or
		// nothing when that item's count is zero.
		return new NetworkThreadObject(
			() =>	//connect_setup
			{
				//	データの設定
				PrilaLio.GameConnectProt.load_item_list_Q protocol = new PrilaLio.GameConnectProt.load_item_list_Q();
				protocol.user_id =LocalSaveData.getUserID ();
				// num must match the number of ids sent; it is 0 for an empty list.
				protocol.num = (short)ids.Count;
				protocol.user_item_ids = ids.ToArray();
				return protocol;
			},
			m_manager.createSuccessCall((PrilaLio.GameConnect.GssProtocolBase r) => 	//connect_success
				{
					//通信が無かった(ありえない)
					if (r == null) {
						return;
					}
					// The response is only checked; nothing from it is stored here.
					PrilaLio.GameConnectProt.load_item_list_R protocol = (PrilaLio.GameConnectProt.load_item_list_R)r;
					//	成功ではない(アイテム所持数確認に失敗したとき)
					if (protocol.success != 1) {return;}
				}),
			m_manager.createErrorCall(() => //connect_error
				{ m_connect = 0;	m_select_no = LocalSaveData.m_en_select ;	applySelect ();}),
			dummy,200);
	}

	//アイテム使用
	private NetworkThreadObject createItemUseThread(bool dummy = true)
	{
		//	アイテム使用(enのみ)
		int useItemid = 0;
		// Chosen when the chain is created; stays 0 if the selected item's count is zero.
		if (m_select_no == 0 && GlobalDatas.m_userdata.searchItemIDItemSaveData(80000101).m_num > 0) {
			useItemid = 80000101;
		} else if (m_select_no == 1 && GlobalDatas.m_userdata.searchItemIDItemSaveData(80000102).m_num > 0) {
			useItemid = 80000102;
		}

		return new NetworkThreadObject(
			() =>	//connect_setup
			{
				//	データの設定
				PrilaLio.GameConnectProt.use_item_one_Q protocol = new PrilaLio.GameConnectProt.use_item_one_Q();
				protocol.user_id =LocalSaveData.getUserID ();
				protocol.ticket_id = LocalSaveData.getTicketID ();
				// Sends the client's current EN to the server alongside the item.
				protocol.now_en = GlobalDatas.m_userdata.UpdateActionEn;
				protocol.item_id  =useItemid;// アイテム使用
				return protocol;
			},
			m_manager.createSuccessCall((PrilaLio.GameConnect.GssProtocolBase r) => 	//connect_success
				{
					//通信が無かった(ありえない)
					if (r == null) {
						return;
					}
					// A failure code resets m_connect to 0 so input is accepted again. Success
					// queues createEndCall, which finishes the flow.
					PrilaLio.GameConnectProt.use_item_one_R protocol = (PrilaLio.GameConnectProt.use_item_one_R)r;
					//	成功ではない(アイテム使用に失敗したとき)
					if (protocol.success != 1) {						m_connect = 0;	return;					}
					//回線切断
					m_manager.addConnectObject(new NetworkThreadObject[]{createEndCall ()});
				}),
			m_manager.createErrorCall(() => //connect_error
				{LocalSaveData.deleteTicketID ();	m_connect = 0;	m_select_no = LocalSaveData.m_en_select ;	applySelect ();}),
			dummy,200);
	}

	//選択状態の再設定
	private void applySelect()
	{
		// Falls back to the other item when the selected one is not held: saved 0 with m_item_num
		// 0 and m_item_num2 3 gives 1. Both at zero forces 2.
		if(m_select_no == 0 && m_item_num == 0){m_select_no = 1;}
		else if(m_select_no == 1 && m_item_num2 == 0){m_select_no = 0;}
		if(m_item_num == 0 && m_item_num2 == 0){m_select_no = 2;}
		//ないときは明るさ半分に
		if(m_select_no == 0)
		{
			// The selected side gets brightness 0.5 and an inactive thumbnail button. The other
			// side gets 0.25 with its button active.
			m_thumbnail.setDim(false);m_thumbnail.m_button.m_active = false;m_thumbnail2.setDim(true);m_thumbnail2.m_button.m_active = true;
			energy_sitazi_0.setColor(0.5f,0.5f,0.5f,1f);energy_en_num_0.setColor(0.5f,0.5f,0.5f,1f);energy_en_text_1.setColor(0.5f,0.5f,0.5f,1f);
			energy_sitazi_1.setColor(0.25f,0.25f,0.25f,1f);energy_en_num_1.setColor(0.25f,0.25f,0.25f,1f);energy_en_text_2.setColor(0.25f,0.25f,0.25f,1f);
		}
		else if(m_select_no == 1)
		{
			m_thumbnail.setDim(true);m_thumbnail.m_button.m_active = true;m_thumbnail2.setDim(false);m_thumbnail2.m_button.m_active = false;
			energy_sitazi_1.setColor(0.5f,0.5f,0.5f,1f);energy_en_num_1.setColor(0.5f,0.5f,0.5f,1f);energy_en_text_2.setColor(0.5f,0.5f,0.5f,1f);
			energy_sitazi_0.setColor(0.25f,0.25f,0.25f,1f);energy_en_num_0.setColor(0.25f,0.25f,0.25f,1f);energy_en_text_1.setColor(0.25f,0.25f,0.25f,1f);
		}else{
			// Neither item is held, so both sides are dimmed to 0.25.
			m_thumbnail.setDim(true);m_thumbnail.m_button.m_active = true;m_thumbnail2.setDim(true);m_thumbnail2.m_button.m_active = true;
			energy_sitazi_1.setColor(0.25f,0.25f,0.25f,1f);energy_en_num_1.setColor(0.25f,0.25f,0.25f,1f);energy_en_text_2.setColor(0.25f,0.25f,0.25f,1f);
			energy_sitazi_0.setColor(0.25f,0.25f,0.25f,1f);energy_en_num_0.setColor(0.25f,0.25f,0.25f,1f);energy_en_text_1.setColor(0.25f,0.25f,0.25f,1f);
		}
	}
	
	//プレイヤー情報
	private NetworkThreadObject createPlayerInfoThread(bool dummy = true)
	{
		
		// On success it copies the first info entry's action_en into LoaclPoint and queues
		// createEndCall. On error it restores the saved selection, like the other threads.
		return new NetworkThreadObject(
			() =>	//connect_setup
			{
				//	データの設定
				PrilaLio.GameConnectProt.load_user_info_Q protocol = new PrilaLio.GameConnectProt.load_user_info_Q();
				// The user id is cast from m_userID to int here, whereas the other requests use
				// LocalSaveData.getUserID.
				protocol.user_id =(int) GlobalDatas.m_userdata.m_userID;
				return protocol;
			},
			m_manager.createSuccessCall((PrilaLio.GameConnect.GssProtocolBase r) =>	//connect_success
				{	
					//通信が無かった(ありえない)
					if (r == null) 						return;	
					PrilaLio.GameConnectProt.load_user_info_R protocol = (PrilaLio.GameConnectProt.load_user_info_R)r;
					//	成功ではない(プレイヤー情報読み込みに失敗したとき)
					if (protocol.success != 1) 
						return;
					//情報保存(en)
					GlobalDatas.m_userdata.LoaclPoint = protocol.info[0].action_en;	//	ローカルEN
					//回線切断
					m_manager.addConnectObject(new NetworkThreadObject[]{createEndCall ()});
				}),
			m_manager.createErrorCall(() => 	//connect_error
				{m_connect = 0;	m_select_no = LocalSaveData.m_en_select ;	applySelect ();}),
			dummy,200);
	}

	//回線切断処理
	private NetworkThreadObject createEndCall()
	{
		// Sends no request (setup returns null) and runs with the dummy flag set and 0 in place of
		// 200. Its success step closes the chain.
		return new NetworkThreadObject(
			() =>	//connect_setup
			{	return null;}, //	データの設定
			m_manager.createSuccessCall((PrilaLio.GameConnect.GssProtocolBase r) => 	//connect_success
				{
					// Drops the ticket before saving.
					LocalSaveData.deleteTicketID ();
					//情報保存(save)
					try {
						// A save exception is printed and not rethrown, so state 2 is still set
						// below.
						GlobalDatas.saveFunc();
					} catch (Exception e) {
						ZenleVo.PsUtility.PrintStackTrace(e);
					}
					// Hands control back to _main, which applies the item and EN refill on its
					// next call.
					m_connect = 2;
				}),
			m_manager.createErrorCall(() =>	//connect_error
				{}),
			true,0);
	}
}
