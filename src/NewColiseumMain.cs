/*
 * Runs one coliseum menu screen, plus a nested modal dialog that reports mission alerts. _init
 * builds the slide-in transitions, attaches the text and sprite widgets to their parent panels and
 * loads the force stats, so it must run before _main or _draw. Each frame, _main waits until the
 * transitions finish and no request is pending. It then either advances the open report, plays the
 * effect of a pressed button and navigates when it ends, or polls the buttons for a new touch.
 * Alert requests set m_connect while in flight; their callbacks store the server's challenge count
 * and four alert flags, which decide whether a ColiseumReport is shown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static PrilaLio.GameConnectProt;
using PrilaLio.GameConnect;

	/// <summary>
	/// Screen object driven by MenuScene through the _init, _main, _draw and animation-hook
	/// overrides; the public fields are laid out with fixed screen coordinates.
	/// </summary>
	public class NewColiseumMain : GGeneObjectInterface
	{
		private MenuScene m_manager;
		/// <summary>
		/// Title panel, played from sequence 3 of gcolo2; gc_title_Trans moves it.
		/// </summary>
		public IRes_AnimeObject gc_title_anime = new IRes_AnimeObject(new IRes.Math.Vector3(0.0f,0.0f,0.0f),new IRes.Math.Vector3(1.0f,1.0f,1.0f),0.0f,"menu/data/anim/gcolo2.bytes",Color.white,3,1.0f,true);
		/// <summary>
		/// Parent panel for the user-info widgets; after _init parents them, their coordinates are
		/// relative to this panel's position (y 120).
		/// </summary>
		public IRes_AnimeObject gc_userinfo_anime = new IRes_AnimeObject(new IRes.Math.Vector3(0.0f,120.0f,0.0f),new IRes.Math.Vector3(1.0f,1.0f,1.0f),0.0f,"menu/data/anim/gcolo2.bytes",Color.white,1,1.0f,true);
		/// <summary>
		/// The literal strings in these text fields are placeholders. _draw overwrites level, rank
		/// name, user name, id, points and fight count every frame; reset_itemifo writes unit
		/// count, attack and defence.
		/// </summary>
		public IRes_TextObject gc_userinfo_lv_t = new IRes_TextObject( new IRes.Math.Vector3( 391.0f, 60.0f, 0.0f),new IRes.Math.Vector3(1.0f,1.0f,1.0f),0.0f,"999",new Color(1.0f,1.0f,1.0f,1.0f),new Vector2( 8.0f, 8.0f),TextAnchor.UpperCenter);
		public IRes_TextObject gc_userinfo_lvname_t = new IRes_TextObject( new IRes.Math.Vector3( 391.0f, 36.0f, 0.0f),new IRes.Math.Vector3(1.0f,1.0f,1.0f),0.0f,"一等兵",new Color(1.0f,1.0f,1.0f,1.0f),new Vector2( 8.0f, 8.0f),TextAnchor.UpperCenter);
		public IRes_TextObject gc_userinfo_msnum_t = new IRes_TextObject( new IRes.Math.Vector3( 566.0f, 36.0f, 0.0f),new IRes.Math.Vector3(1.0f,1.0f,1.0f),0.0f,"6",new Color(1.0f,1.0f,1.0f,1.0f),new Vector2( 8.0f, 8.0f),TextAnchor.UpperCenter);
		public IRes_TextObject gc_userinfo_def_t = new IRes_TextObject( new IRes.Math.Vector3( 566.0f, 84.0f, 0.0f),new IRes.Math.Vector3(1.0f,1.0f,1.0f),0.0f,"9999999",new Color(1.0f,1.0f,1.0f,1.0f),new Vector2( 8.0f, 8.0f),TextAnchor.UpperCenter);
		public IRes_TextObject gc_userinfo_att_t = new IRes_TextObject( new IRes.Math.Vector3( 566.0f, 60.0f, 0.0f),new IRes.Math.Vector3(1.0f,1.0f,1.0f),0.0f,"9999999",new Color(1.0f,1.0f,1.0f,1.0f),new Vector2( 8.0f, 8.0f),TextAnchor.UpperCenter);
		public IRes_TextObject gc_userinfo_name_t = new IRes_TextObject( new IRes.Math.Vector3( 100.0f, 10.0f, 0.0f),new IRes.Math.Vector3(1.0f,1.0f,1.0f),0.0f,"ああああああああ",new Color(1.0f,1.0f,1.0f,1.0f),new Vector2( 10.0f, 10.0f),TextAnchor.UpperLeft);
		public IRes_TextObject gc_userinfo_userid_t = new IRes_TextObject( new IRes.Math.Vector3( 315.0f, 10.0f, 0.0f),new IRes.Math.Vector3(1.0f,1.0f,1.0f),0.0f,"123456789",new Color(1.0f,1.0f,1.0f,1.0f),new Vector2(10.0f,10.0f),TextAnchor.UpperLeft);
		public IRes_TextObject gc_userinfo_gpoint_t = new IRes_TextObject( new IRes.Math.Vector3( 665.0f, 8.0f, 0.0f),new IRes.Math.Vector3(1.0f,1.0f,1.0f),0.0f,"02/10",new Color(1.0f,1.0f,1.0f,1.0f),new Vector2( 10.0f, 10.0f),TextAnchor.UpperCenter);
		public IRes_TextObject gc_userinfo_fighttime_t = new IRes_TextObject( new IRes.Math.Vector3( 512.0f, 8.0f, 0.0f),new IRes.Math.Vector3(1.0f,1.0f,1.0f),0.0f,"999",new Color(1.0f,1.0f,1.0f,1.0f),new Vector2( 10.0f, 10.0f),TextAnchor.UpperCenter);
		/// <summary>
		/// These four thumbnail paths are replaced in reset_itemifo from the first slot of the
		/// selected force.
		/// </summary>
		public IRes_Sprite gc_userinfo_ms = new IRes_Sprite(new IRes.Math.Vector3( 10.0f, 41.0f, 0.0f),new IRes.Math.Vector3(1f,1f,1f),0f,"tex/tip/unit/mst_0.png",55,55,new Color(1.0f,1.0f,1.0f,1.0f),new Vector2(0,0),new Vector2(0f,0f),new Vector2(1f,1f),true);
		public IRes_Sprite gc_userinfo_ch = new IRes_Sprite(new IRes.Math.Vector3(69.0f, 41.0f, 0.0f),new IRes.Math.Vector3(1f,1f,1f),0f,"tex/tip/unit/mst_0.png",55,55,new Color(1.0f,1.0f,1.0f,1.0f),new Vector2(0,0),new Vector2(0f,0f),new Vector2(1f,1f),true);
		public IRes_Sprite gc_userinfo_sub = new IRes_Sprite(new IRes.Math.Vector3( 135.0f, 41.0f, 0.0f),new IRes.Math.Vector3(1f,1f,1f),0f,"tex/tip/unit/mst_0.png",55,55,new Color(1.0f,1.0f,1.0f,1.0f),new Vector2(0,0),new Vector2(0.0f,0.0f),new Vector2(1f,1f),true);
		public IRes_Sprite gc_userinfo_op = new IRes_Sprite(new IRes.Math.Vector3( 193.0f, 41.0f, 0.0f),new IRes.Math.Vector3(1f,1f,1f),0f,"tex/tip/unit/mst_0.png",55,55,new Color(1.0f,1.0f,1.0f,1.0f),new Vector2(0,0),new Vector2(0f,0f),new Vector2(1f,1f),true);
		/// <summary>
		/// Mission-info panel; the two digit sprites below are parented to it and show the
		/// challenge count.
		/// </summary>
		public IRes_AnimeObject gc_missioninf_anime = new IRes_AnimeObject(new IRes.Math.Vector3(0.0f,238.0f,0.0f),new IRes.Math.Vector3(1.0f,1.0f,1.0f),0.0f,"menu/data/anim/gcolo2.bytes",Color.white,9,1.0f,true);
		/// <summary>
		/// Ones digit (num2) and tens digit (num1). _draw switches their sequence to the digit plus
		/// 16, so sequence 16 shows a zero.
		/// </summary>
		public IRes_AnimeObject gc_missioninf_num2 = new IRes_AnimeObject(new IRes.Math.Vector3(641.0f,12.0f,0.0f),new IRes.Math.Vector3(1.0f,1.0f,1.0f),0.0f,"menu/data/anim/gcolo2.bytes",new Color(1.0f,1.0f,1.0f,1.0f),16,1.0f,true);
		public IRes_AnimeObject gc_missioninf_num1 = new IRes_AnimeObject(new IRes.Math.Vector3(625.0f,12.0f,0.0f),new IRes.Math.Vector3(1.0f,1.0f,1.0f),0.0f,"menu/data/anim/gcolo2.bytes",new Color(1.0f,1.0f,1.0f,1.0f),16,1.0f,true);
		/// <summary>
		/// Each bottom button is a visible animation, a fully transparent IRes_Button used as the
		/// hit area, and a press effect; _init parents the hit area and effect to the animation.
		/// </summary>
		public IRes_AnimeObject gc_missionhistory_button_anime = new IRes_AnimeObject(new IRes.Math.Vector3(30.0f,400.0f,0.0f),new IRes.Math.Vector3(1.0f,1.0f,1.0f),0.0f,"menu/data/anim/gcolo3.bytes",Color.white,80,1.0f,true);
		public IRes_Button gc_missionhistory_button = new IRes_Button(new IRes.Math.Vector3(30.0f,400.0f,0.0f),new IRes.Math.Vector3(1.0f,1.0f,1.0f),0.0f,new Vector2(110.0f,40.0f),new Vector2(0,0),4,"nopath",0,0,true,new Color(1.0f,1.0f,1.0f,0.0f),"nopath");
		/// <summary>
		/// Press effect, played to its end in _main before the button's action runs.
		/// </summary>
		public IRes_AnimeObject gc_missionhistory_button_effect = new IRes_AnimeObject(new IRes.Math.Vector3(0.0f,0.0f,0.0f),new IRes.Math.Vector3(1.0f,1.0f,1.0f),0.0f,"menu/data/anim/gcolo3.bytes",new Color(1.0f,1.0f,1.0f,1.0f),93,GameParameter.button_effect_speed,true);
		public IRes_AnimeObject gc_missionlist_button_anime = new IRes_AnimeObject(new IRes.Math.Vector3(300.0f,400.0f,0.0f),new IRes.Math.Vector3(1.0f,1.0f,1.0f),0.0f,"menu/data/anim/gcolo3.bytes",Color.white,84,1.0f,true);
		public IRes_Button gc_missionlist_button = new IRes_Button(new IRes.Math.Vector3(300.0f,400.0f,0.0f),new IRes.Math.Vector3(1.0f,1.0f,1.0f),0.0f,new Vector2(110.0f,40.0f),new Vector2(0,0),4,"nopath",0,0,true,new Color(1.0f,1.0f,1.0f,0.0f),"nopath");
		public IRes_AnimeObject gc_missionlist_button_effect = new IRes_AnimeObject(new IRes.Math.Vector3(0.0f,0.0f,0.0f),new IRes.Math.Vector3(1.0f,1.0f,1.0f),0.0f,"menu/data/anim/gcolo3.bytes",new Color(1.0f,1.0f,1.0f,1.0f),93,GameParameter.button_effect_speed,true);
		public IRes_AnimeObject gc_top_button_anime = new IRes_AnimeObject(new IRes.Math.Vector3(600.0f,400.0f,0.0f),new IRes.Math.Vector3(1.0f,1.0f,1.0f),0.0f,"menu/data/anim/gcolo3.bytes",Color.white,77,1.0f,true);
		public IRes_Button gc_top_button = new IRes_Button(new IRes.Math.Vector3(600.0f,400.0f,0.0f),new IRes.Math.Vector3(1.0f,1.0f,1.0f),0.0f,new Vector2(110.0f,40.0f),new Vector2(0,0),4,"nopath",0,0,true,new Color(1.0f,1.0f,1.0f,0.0f),"nopath");
		/// <summary>
		/// The top button's effect comes from a different animation file than the other two bottom
		/// buttons.
		/// </summary>
		public IRes_AnimeObject gc_top_button_effect = new IRes_AnimeObject(new IRes.Math.Vector3(0.0f,0.0f,0.0f),new IRes.Math.Vector3(1.0f,1.0f,1.0f),0.0f,"menu/data/anim/caution3.bytes",new Color(1.0f,1.0f,1.0f,1.0f),4,GameParameter.button_effect_speed,true);
		public IRes_AnimeObject gc_missioninf_opponent_effect = new IRes_AnimeObject(new IRes.Math.Vector3(3.0f,2.0f,0.0f),new IRes.Math.Vector3(1.0f,1.0f,1.0f),0.0f,"menu/data/anim/gcolo2.bytes",new Color(1.0f,1.0f,1.0f,1.0f),10,GameParameter.button_effect_speed,true);
		/// <summary>
		/// The three mission-info buttons get no root in _init, so they keep these absolute
		/// positions; only their effects are parented to them.
		/// </summary>
		public IRes_Button gc_missioninf_gajya_button = new IRes_Button(new IRes.Math.Vector3(52.0f,301.0f,0.0f),new IRes.Math.Vector3(1.0f,1.0f,1.0f),0.0f,new Vector2(175.0f,70.0f),new Vector2(0,0),4,"nopath",0,0,true,new Color(1.0f,1.0f,1.0f,0.0f),"nopath");
		/// <summary>
		/// Parented to the user-info panel: its y of 47 plus the panel's y of 120 equals the hensei
		/// button's y of 167.
		/// </summary>
		public IRes_AnimeObject gc_userinfo_hensei_effect = new IRes_AnimeObject(new IRes.Math.Vector3(610.0f,47.0f,0.0f),new IRes.Math.Vector3(1.0f,1.0f,1.0f),0.0f,"menu/data/anim/gcolo2.bytes",new Color(1.0f,1.0f,1.0f,1.0f),13,GameParameter.button_effect_speed,true);
		public IRes_Button gc_userinfo_hensei_button = new IRes_Button(new IRes.Math.Vector3(610.0f,167.0f,0.0f),new IRes.Math.Vector3(1.0f,1.0f,1.0f),0.0f,new Vector2(100.0f,37.0f),new Vector2(0,0),4,"nopath",0,0,true,new Color(1.0f,1.0f,1.0f,0.0f),"nopath");
		public IRes_Button gc_missioninf_opponent_button = new IRes_Button(new IRes.Math.Vector3(272.0f,301.0f,0.0f),new IRes.Math.Vector3(1.0f,1.0f,1.0f),0.0f,new Vector2(175.0f,70.0f),new Vector2(0,0),4,"nopath",0,0,true,new Color(1.0f,1.0f,1.0f,0.0f),"nopath");
		public IRes_Button gc_missioninf_list_button = new IRes_Button(new IRes.Math.Vector3(492.0f,301.0f,0.0f),new IRes.Math.Vector3(1.0f,1.0f,1.0f),0.0f,new Vector2(175.0f,70.0f),new Vector2(0,0),4,"nopath",0,0,true,new Color(1.0f,1.0f,1.0f,0.0f),"nopath");
		public IRes_AnimeObject gc_missioninf_list_effect = new IRes_AnimeObject(new IRes.Math.Vector3(3.0f,2.0f,0.0f),new IRes.Math.Vector3(1.0f,1.0f,1.0f),0.0f,"menu/data/anim/gcolo2.bytes",new Color(1.0f,1.0f,1.0f,1.0f),10,GameParameter.button_effect_speed,true);
		public IRes_AnimeObject gc_missioninf_gajya_effect = new IRes_AnimeObject(new IRes.Math.Vector3(3.0f,2.0f,0.0f),new IRes.Math.Vector3(1.0f,1.0f,1.0f),0.0f,"menu/data/anim/gcolo2.bytes",new Color(1.0f,1.0f,1.0f,1.0f),10,GameParameter.button_effect_speed,true);
		
		/// <summary>
		/// Slide-in transitions, created in _init; _isInOutAnimetionEnd requires all six to have
		/// ended.
		/// </summary>
		public IRes_TransAnimeObject gc_title_Trans;
		public IRes_TransAnimeObject gc_userinf_Trans;
		public IRes_TransAnimeObject gc_missioninf_Trans;
		public IRes_TransAnimeObject gc_missionhistory_Button_Trans;
		public IRes_TransAnimeObject gc_missionlist_Button_Trans;
		public IRes_TransAnimeObject gc_top_Button_Trans;
		
		/// <summary>
		/// A flag is set when its button is touched and cleared when its effect ends. Because _main
		/// checks them in an else-if chain, only one is handled per frame, in declaration order
		/// after the report.
		/// </summary>
		public bool gc_missionhistory_button_flag = false;
		public bool gc_missionlist_button_flag	  = false;
		public bool gc_top_button_flag = false;
		public bool gc_missioninf_gajya_button_flag		= false;
		public bool gc_userinfo_hensei_button_flag		= false;
		public bool gc_missioninf_opponent_button_flag	= false;
		public bool gc_missioninf_list_button_flag	    = false;
		
		/// <summary>
		/// Rebuilt on every reset_itemifo call.
		/// </summary>
		protected ColiseumObject.ForceInfo m_info = new ColiseumObject.ForceInfo();
		
		/// <summary>
		/// Non-null while the alert dialog is open; _main then feeds input only to the dialog, and
		/// _draw draws it last.
		/// </summary>
		private ColiseumReport report;
		
		/// <summary>
		/// When non-empty, getGuidanceText returns this instead of the default guidance.
		/// </summary>
		private string extraText = string.Empty;
		
		/// <summary>
		/// True when the first slot has a sub character (id not 0); controls whether
		/// gc_userinfo_sub is drawn.
		/// </summary>
		private bool sub = false;
		/// <summary>
		/// Alert flags copied from the alert response; non-zero server values become true. The
		/// dialog text treats "close" as a deadline approaching and "over" as a mission failed.
		/// </summary>
		private bool gcm_close_limit_flag = false;
		private bool gcm_close_validity_flag = false;
			
		private bool gcm_over_limit_flag = false;
		private bool gcm_over_validity_flag = false;
		
		private SpriteAnimeObject background;
		/// <summary>
		/// When false, the transitions start at speed 600 so the panels appear almost at once.
		/// </summary>
		private bool startanime = true;
		/// <summary>
		/// Passing _alert as false pre-sets showalert, so the one-time alert check in _main is
		/// skipped.
		/// </summary>
		public NewColiseumMain( MenuScene _manager, bool _startanime, bool _alert ){
			this.m_manager = _manager;
			this.startanime = _startanime;
			if( !_alert ){
				showalert = true;
			}
		}
		/// <summary>
		/// Guards the alert check so it runs only on the first frame that gets past the early
		/// return in _main.
		/// </summary>
		private bool showalert = false;
		
		/// <summary>
		/// True while an alert or save-data request is in flight; both _main and _inOutAnimetion do
		/// nothing while it is set.
		/// </summary>
		public bool m_connect = false;
		public override void _init ()
		{
			// Title slides in from x 1000 over keyframes 0 to 20; the other panels use 0 to 10,
			// and the bottom buttons rise from y 700 to 400.
			this.gc_title_Trans			= new IRes_TransAnimeObject( IRes_Animetion.PlayType.Normal,GameParameter.move_speed,gc_title_anime,0,new float[]{0.0f,20.0f},	new Vector3[]{new Vector3( 1000f, 0.0f, 0.0f),new Vector3(0f,0.0f, 0.0f)});
			this.gc_userinf_Trans		= new IRes_TransAnimeObject( IRes_Animetion.PlayType.Normal,GameParameter.move_speed, gc_userinfo_anime,0, new float[]{0.0f,10.0f},new Vector3[]{new Vector3(-1000.0f,120.0f,0.0f),new Vector3(0f,120f,0f)
			});
			
			this.gc_missioninf_Trans				= new IRes_TransAnimeObject( IRes_Animetion.PlayType.Normal,GameParameter.move_speed, gc_missioninf_anime,0, new float[]{0.0f,10.0f},new Vector3[]{new Vector3(1000f,238f,0f),new Vector3(0f,238f,0f)});
			this.gc_missionhistory_Button_Trans		= new IRes_TransAnimeObject( IRes_Animetion.PlayType.Normal,GameParameter.move_speed, gc_missionhistory_button_anime,0, new float[]{0.0f,10.0f},new Vector3[]{new Vector3(30f,700f,0f),new Vector3(30,400,0)});
			this.gc_missionlist_Button_Trans		= new IRes_TransAnimeObject( IRes_Animetion.PlayType.Normal,GameParameter.move_speed, gc_missionlist_button_anime,0, new float[]{0.0f,10.0f},new Vector3[]{new Vector3(300,700,0),new Vector3(300,400,0)});		
			this.gc_top_Button_Trans				= new IRes_TransAnimeObject( IRes_Animetion.PlayType.Normal,GameParameter.move_speed, gc_top_button_anime,0, new float[]{0.0f,10.0f},new Vector3[]{new Vector3(600,700,0),new Vector3(600,400,0)});
			
			// Parenting must happen here, after construction, because field initializers cannot
			// reference other instance fields.
			this.gc_userinfo_lv_t.root	 				= this.gc_userinfo_anime;
			this.gc_userinfo_lvname_t.root 				= this.gc_userinfo_anime;
			this.gc_userinfo_msnum_t.root 				= this.gc_userinfo_anime;
			this.gc_userinfo_def_t.root  				= this.gc_userinfo_anime;
			this.gc_userinfo_att_t.root 				= this.gc_userinfo_anime;
			this.gc_userinfo_name_t.root 			 	= this.gc_userinfo_anime;
			this.gc_userinfo_userid_t.root				= this.gc_userinfo_anime;
			this.gc_userinfo_gpoint_t.root 			 	= this.gc_userinfo_anime;
			this.gc_userinfo_fighttime_t.root 		 	= this.gc_userinfo_anime;
			this.gc_userinfo_ms.root 					= this.gc_userinfo_anime;
			this.gc_userinfo_sub.root 				 	= this.gc_userinfo_anime;
			this.gc_userinfo_ch.root 					= this.gc_userinfo_anime;
			this.gc_userinfo_op.root 				 	= this.gc_userinfo_anime;
			this.gc_missioninf_num2.root 				= this.gc_missioninf_anime;
			this.gc_missioninf_num1.root 				= this.gc_missioninf_anime;
			
			this.gc_missioninf_opponent_effect.root		= this.gc_missioninf_opponent_button;
			this.gc_userinfo_hensei_effect.root			= this.gc_userinfo_anime;
			
			this.gc_missioninf_list_effect.root			= this.gc_missioninf_list_button;
			this.gc_missioninf_gajya_effect.root		= this.gc_missioninf_gajya_button;
			
			this.gc_missionhistory_button.root			= this.gc_missionhistory_button_anime;
			this.gc_missionhistory_button_effect.root	= this.gc_missionhistory_button_anime;
			
			this.gc_missionlist_button.root				= this.gc_missionlist_button_anime;
			this.gc_missionlist_button_effect.root		= this.gc_missionlist_button_anime;
			
			this.gc_top_button.root						= this.gc_top_button_anime;
			this.gc_top_button_effect.root				= this.gc_top_button_anime;
			
			// Speed 1 plays the intro normally; 600 reaches the end almost immediately.
			// _isInOutAnimetionEnd resets both cases to 1 once finished.
			gc_title_Trans.speed = startanime ? 1:600;
			gc_userinf_Trans.speed = startanime ? 1:600;
			gc_missioninf_Trans.speed = startanime ? 1:600;
			gc_missionlist_Button_Trans.speed = startanime ? 1:600;
			gc_missionhistory_Button_Trans.speed = startanime ? 1:600;
			gc_top_Button_Trans.speed = startanime ? 1:600;
			
			// Advances each transition once, right after its speed is set and before the first
			// _draw; the title transition is advanced twice.
			gc_title_Trans.update();
			gc_userinf_Trans.update();
			gc_missioninf_Trans.update();
			gc_missionlist_Button_Trans.update();
			gc_missionhistory_Button_Trans.update();
			gc_top_Button_Trans.update();
			gc_title_Trans.update();
			
			// Background is sequence 0 of the same gcolo2 file, built directly as a
			// SpriteAnimeObject rather than through a parented widget.
			background = new SpriteAnimeObject();
			background.LoadFromFile(string.Format("{0}data/anim/{1}.bytes",GameResourcesRoot.MENU_PATH, "gcolo2"));
			background.ChangeSeq(0);
			background.m_scale = Vector3.one;
			background.m_pos = Vector3.zero;
			background.Update();
			
			// Fills the thumbnails and the unit count, attack and defence totals for the currently
			// selected force.
			reset_itemifo( LocalSaveData.m_selectForceOffset );	//表示データの初期化
		}
		
		public override void _main (IResInput input)
		{
			// Blocks all input handling until every transition has ended and no network request is
			// pending.
			if( !_isInOutAnimetionEnd() || m_connect ){
				return;
			}
			
			if(!showalert )
			{
				showalert = true;
			
				{
					// With Gcoliseum_Notice equal to 1, a positive challenge count or either
					// "close" flag opens the dialog. Either "over" flag opens it regardless of
					// that setting. Example: Notice 0, count 3, no over flags gives no dialog.
					if((LocalSaveData.Gcoliseum_Notice == 1 ? GlobalDatas.m_userdata.m_chaliging > 0 || gcm_close_limit_flag || gcm_close_validity_flag : false) || gcm_over_limit_flag || gcm_over_validity_flag){			
						// Menu input is turned off while the dialog is up and turned back on when
						// the dialog reports it has ended.
						m_manager.on_menu = false;
				
						report = new ColiseumReport(GlobalDatas.m_userdata.m_chaliging,gcm_close_limit_flag,gcm_close_validity_flag,gcm_over_limit_flag,gcm_over_validity_flag);
						report.init();
						
						return;
					}	
				}
			}

			// The open report takes priority over every button; it is dropped once isEnd returns
			// true.
			if(report != null ){
				report.main(input);
				if(report.isEnd()){
					report = null;
					m_manager.on_menu = true;
				}
			}else if( gc_top_button_flag ){
				gc_top_button_effect.main(null);
				if( gc_top_button_effect.isEnd()){
					gc_top_button_flag = false;
					gc_top_button_effect.reset();
					// Pops one scene, returning to the top scene.
					m_manager.popScene(1);//トップシーンへ移動
				}
			}else if( gc_missionlist_button_flag ){
				gc_missionlist_button_effect.main(null);
				if( gc_missionlist_button_effect.isEnd()){
					gc_missionlist_button_flag = false;
					gc_missionlist_button_effect.reset();
	
					// Pending failure alerts show a failure-only dialog instead of navigating. The
					// flags are cleared, so the next press of this button navigates.
					if( gcm_over_limit_flag || gcm_over_validity_flag ){
						// With a count of 0 and both "close" flags false, the dialog's intro ends
						// in mode 1 and shows only the failure message.
						report = new ColiseumReport(0,false,false,gcm_over_limit_flag,gcm_over_validity_flag);
						report.init();
						gcm_over_limit_flag = false;
						gcm_over_validity_flag = false;
					}else{
						// Replaces the scene stack with a fresh ColiseumScene followed by the
						// target scene; the gacha and mission-list branches below do the same.
						m_manager.clearAddScene( new ColiseumScene(m_manager,true,false),new ChallengeListScene( m_manager));
					}
				}
				
			}else if( gc_missionhistory_button_flag ){
				gc_missionhistory_button_effect.main(null);
				if( gc_missionhistory_button_effect.isEnd()){
					gc_missionhistory_button_flag = false;
					gc_missionhistory_button_effect.reset();
					m_manager.addGGeneObject(new ColiseumMissionHistory(m_manager));
				}
			}else if( gc_missioninf_gajya_button_flag ){
				gc_missioninf_gajya_effect.main(null);
				if(gc_missioninf_gajya_effect.isEnd()){
					gc_missioninf_gajya_button_flag = false;
					gc_missioninf_gajya_effect.reset();
					m_manager.clearAddScene(new ColiseumScene(m_manager,true,false),new WebMenu(false,m_manager,NetworkConnectList.MISSION_GASHA));
				
				}
				
			}else if( gc_missioninf_list_button_flag ){
				// This effect is not advanced here; _draw advances it while the flag is set,
				// because _main returns early until the alert request clears m_connect.
				if( gc_missioninf_list_effect.isEnd()){
					gc_missioninf_list_button_flag = false;
					gc_missioninf_list_effect.reset();
					m_manager.clearAddScene(new ColiseumScene(m_manager,true,false),new MissionListScene(m_manager));
				}
			}else if( gc_missioninf_opponent_button_flag ){
				gc_missioninf_opponent_effect.main(null);
				if(gc_missioninf_opponent_effect.isEnd()){
					gc_missioninf_opponent_button_flag = false;
					gc_missioninf_opponent_effect.reset();
					m_manager.addGGeneObject(new ColiseumOpponent(m_manager));
				}
			}else if( gc_userinfo_hensei_button_flag ){
				gc_userinfo_hensei_effect.main(null);
				if(gc_userinfo_hensei_effect.isEnd()){
					gc_userinfo_hensei_button_flag = false;
					gc_userinfo_hensei_effect.reset();
					// Opens the force editor for the selected force; its callback re-runs
					// reset_itemifo so the stats reflect any edits.
					MenuScene.m_instance.addGGeneObject(
						new ForceEidt(
							LocalSaveData.m_selectForceOffset,
							true,
							true,
							false,
							0,
							delegate () {
								reset_itemifo (LocalSaveData.m_selectForceOffset);  
							},
							false,0
						)
					);
				}
			}else if( gc_userinfo_hensei_button.isTouchUp(input)){
				gc_userinfo_hensei_button_flag = true;
			}else if( gc_missioninf_opponent_button.isTouchUp(input)){
				gc_missioninf_opponent_button_flag = true;
			}else if( gc_missioninf_list_button.isTouchUp(input)){
				gc_missioninf_list_button_flag = true;	
				// Refreshes alert data before the mission list opens; m_connect pauses _main until
				// the success or error callback clears it.
				m_connect = true;
				MenuScene.m_instance.connectStart(new NetworkThreadObject[]{
					getalertinformation(NetworkSetting.IS_DUMMY_CONNECT_COLISENUM)
				});				
			}else if( gc_missioninf_gajya_button.isTouchUp(input)){
				gc_missioninf_gajya_button_flag = true;
			}else if( gc_missionhistory_button.isTouchUp(input)){
				gc_missionhistory_button_flag = true;
			}else if( gc_missionlist_button.isTouchUp(input)){
				gc_missionlist_button_flag = true;
			}else if( gc_top_button.isTouchUp(input)){
				gc_top_button_flag = true;
			}
		}
		
		public override void _draw ()
		{
			background.Update();
			background.Draw();
			gc_title_anime.draw();
			gc_userinfo_anime.draw();
			gc_missioninf_anime.draw();
			gc_missionhistory_button_anime.draw();
			gc_missionlist_button_anime.draw();
			gc_top_button_anime.draw();
			
			// Level and rank name are both derived from the stored colosseum level.
			this.gc_userinfo_lv_t.text =  ColosseumParam.getClassLevel(GlobalDatas.m_userdata.m_colosseum_level).ToString();
			this.gc_userinfo_lv_t.draw();
		
			this.gc_userinfo_lvname_t.text = ColosseumParam.getClassName(GlobalDatas.m_userdata.m_colosseum_level);
				// Shrinks the font width so the rank name fits in 70 units at height 8; the user
				// name and id use the same helper with widths 170 and 110.
				this.gc_userinfo_lvname_t.font.Set(IRes2DManager.getStringSafeSize_Width(gc_userinfo_lvname_t.text,8f,70f),8f);
			this.gc_userinfo_lvname_t.draw();
			
			this.gc_userinfo_msnum_t.draw();
			this.gc_userinfo_def_t.draw();
			this.gc_userinfo_att_t.draw();
			
			//文字列(ユーザ名)のセット
			this.gc_userinfo_name_t.text = GlobalDatas.m_userdata.m_userName;
				//文字列の横幅が最大長を超えてしまう時　立てと横で調節できるように
				this.gc_userinfo_name_t.font.Set(IRes2DManager.getStringSafeSize_Width(gc_userinfo_name_t.text,10f,170f),10f);
			this.gc_userinfo_name_t.draw();
			
			this.gc_userinfo_userid_t.text = LocalSaveData.getUserID().ToString();
				this.gc_userinfo_userid_t.font.Set(IRes2DManager.getStringSafeSize_Width(LocalSaveData.getUserID().ToString(),10f,110f),10f);
			this.gc_userinfo_userid_t.draw();
			
			// Points are shown out of a fixed maximum of 10, e.g. 2 gives "2/10".
			this.gc_userinfo_gpoint_t.text = string.Format("{0}/10",GlobalDatas.m_userdata.m_gpoint.ToString());
			this.gc_userinfo_gpoint_t.draw();
			
			this.gc_userinfo_op.draw();
			this.gc_userinfo_fighttime_t.text = GlobalDatas.m_userdata.m_coliseum.ToString();
			this.gc_userinfo_fighttime_t.draw();
			if( sub ){
				this.gc_userinfo_sub.draw();
			}
			this.gc_userinfo_ms.draw();
			this.gc_userinfo_ch.draw();//キャラのいらすと
			// "D2" pads to at least two digits. For example, 7 becomes "07", and only the first
			// two characters are read.
			char[] num = GlobalDatas.m_userdata.m_chaliging.ToString("D2").ToCharArray();
			// The sequence is changed only when it differs, so the digit animation is not
			// restarted every frame.
			if(this.gc_missioninf_num1.anim.GetSeqIndex() != int.Parse(num[0].ToString())+16)
			{
				this.gc_missioninf_num1.anim.ChangeSeq((short)(int.Parse(num[0].ToString())+16));
				this.gc_missioninf_num1.anim.Update();
			}
			if(this.gc_missioninf_num2.anim.GetSeqIndex() != int.Parse(num[1].ToString())+16)
			{
				this.gc_missioninf_num2.anim.ChangeSeq((short)(int.Parse(num[1].ToString())+16));
				this.gc_missioninf_num2.anim.Update();
			}
			// Tens digit zero (sequence 16): only the ones digit is drawn, moved to x 633. For
			// example, 7 shows a lone 7; 12 draws both digits at 625 and 641.
			if(this.gc_missioninf_num1.anim.GetSeqIndex() == 16){
				if(gc_missioninf_num2.pos.x!=633.0f){
					gc_missioninf_num2.pos = new IRes.Math.Vector3(633.0f,12.0f,0.0f);
				}
				gc_missioninf_num2.draw();
			}else{
				if(gc_missioninf_num2.pos.x!=641.0f){
					gc_missioninf_num2.pos = new IRes.Math.Vector3(641.0f,12.0f,0.0f);
				}
				gc_missioninf_num1.draw();
				gc_missioninf_num2.draw();
			}
			
			
			
			// Press effects are drawn only while their flag is set; _main advances all of them
			// except the mission-list effect.
			if( this.gc_missionlist_button_flag ){
				this.gc_missionlist_button_effect.draw();
			}
			if( this.gc_missionhistory_button_flag ){
				this.gc_missionhistory_button_effect.draw();		
			}
			if( this.gc_missioninf_gajya_button_flag ){
				this.gc_missioninf_gajya_effect.draw();		
			}
			if( this.gc_missioninf_list_button_flag ){
				// Advances the mission-list effect here because _main is paused by m_connect while
				// it plays.
				this.gc_missioninf_list_effect.main(null);
				this.gc_missioninf_list_effect.draw();		
			}
			if( this.gc_missioninf_opponent_button_flag ){
				this.gc_missioninf_opponent_effect.draw();		
			}
			if( this.gc_userinfo_hensei_button_flag ){
				this.gc_userinfo_hensei_effect.draw();		
			}
			if( this.gc_top_button_flag ){
				this.gc_top_button_effect.draw();		
			}
			// Drawn last so the dialog overlays the whole screen.
			if( report != null ){
				report.draw();
			}
		}
		
		/// <summary>
		/// Frozen while a request is pending, matching _main's early return.
		/// </summary>
		public override void _inOutAnimetion ()
		{
			if( m_connect ){
				return;
			}
			this.gc_title_Trans.update();
			this.gc_title_Trans.update();
			this.gc_userinf_Trans.update();
			this.gc_missioninf_Trans.update();
			this.gc_missionlist_Button_Trans.update();
			this.gc_missionhistory_Button_Trans.update();
			this.gc_top_Button_Trans.update();
		}
		
		/// <summary>
		/// Restores normal speed once all six have ended, so later add, return or restore
		/// transitions play at speed 1 even after a fast start.
		/// </summary>
		public override bool _isInOutAnimetionEnd ()
		{
			if( gc_title_Trans.isEnd() && gc_userinf_Trans.isEnd() && gc_missioninf_Trans.isEnd() && gc_missionlist_Button_Trans.isEnd() && gc_missionhistory_Button_Trans.isEnd() && gc_top_Button_Trans.isEnd()){
				gc_title_Trans.speed   = 1.0f;
				gc_userinf_Trans.speed = 1.0f;
				gc_missioninf_Trans.speed = 1.0f;
				gc_missionlist_Button_Trans.speed = 1.0f;
				gc_missionhistory_Button_Trans.speed = 1.0f;
				gc_top_Button_Trans.speed = 1.0f;
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Rearms all six transitions in mode 1 by clearing end; _returnAnimeStartFunc does the
		/// same and _restoreAnimeStartFunc uses mode 0.
		/// </summary>
		public override void _addSceneAnimeStartFunc ()
		{
			IRes_TransAnimeObject[] objs = new IRes_TransAnimeObject[] { gc_title_Trans, gc_userinf_Trans, gc_missioninf_Trans, gc_missionlist_Button_Trans, gc_missionhistory_Button_Trans, gc_top_Button_Trans };
			for(int cnt = 0;cnt < objs.Length ;cnt++){
				objs[cnt].mode = 1;
				objs[cnt].end = false;
			}
			base._addSceneAnimeStartFunc ();
		}
	
		public override void _restoreAnimeStartFunc ()
		{
			IRes_TransAnimeObject[] objs = new IRes_TransAnimeObject[] { gc_title_Trans, gc_userinf_Trans, gc_missioninf_Trans, gc_missionlist_Button_Trans, gc_missionhistory_Button_Trans, gc_top_Button_Trans };
			for(int cnt = 0;cnt < objs.Length ;cnt++){
				objs[cnt].mode = 0;
				objs[cnt].end = false;
			}
			
			base._restoreAnimeStartFunc ();
		}
		
		public override bool isEnd ()
		{
			return base.isEnd ();
		}
		
		public override void _returnAnimeStartFunc ()
		{
			IRes_TransAnimeObject[] objs = new IRes_TransAnimeObject[] { gc_title_Trans, gc_userinf_Trans, gc_missioninf_Trans, gc_missionlist_Button_Trans, gc_missionhistory_Button_Trans, gc_top_Button_Trans };
			for(int cnt = 0;cnt < objs.Length ;cnt++){
				objs[cnt].mode = 1;
				objs[cnt].end = false;
			}
			base._returnAnimeStartFunc ();
		}
		
		/// <summary>
		/// 説明用のテキストを設定
		/// </summary>
		/// <returns>説明用のテキスト</returns>
		public override string getGuidanceText ()
		{
			// A null or empty extraText falls back to the default mission guidance.
			if(!string.IsNullOrEmpty(extraText))
			{
				return extraText;
			}
			return "様々なミッションにチャレンジして、報酬を獲得してください！";
		}
		
		public override int getDrawState ()
		{
			return 1;
		}
		
		/// <summary>
		/// Connect list for this screen: a save-data reload followed by the alert request;
		/// m_connect is set here and cleared by the alert callbacks.
		/// </summary>
		public override NetworkThreadObject[] startConnect ()
		{
			m_connect = true;
			return new NetworkThreadObject[]{
				createLoadSaveDataThread(false),
				getalertinformation(NetworkSetting.IS_DUMMY_CONNECT_COLISENUM),
			};
		}
		
		//強化情報の対応番号の機体のステータスを取得
		public void reset_itemifo(int index){
		
			// A fresh ForceInfo is created and filled from save data on each call.
			m_info = new ColiseumObject.ForceInfo();
			m_info.initSaveData();
			
			int def_num=0;
			int att_num=0;
			int ship_num=0;
			// Walks the 7 slots of force index. Slot 0 supplies the four thumbnails even if it
			// holds no unit; only unit slots add to the totals.
			for( int i=0;i<7;i++ ){
				
				MachineParameter mp = MachineParameter.createObject(i,index);
				if( i == 0 ){
					gc_userinfo_ms.path = GameParameter.createUnitThumbnailPath(mp.m_unit.getID(), true);
					gc_userinfo_op.path = GameParameter.createOptionPartThumbnailPath(mp.m_part.getID(),true);
					gc_userinfo_ch.path = GameParameter.createCharaThumbnailPath(mp.m_chara.getID(),true,false);
					gc_userinfo_sub.path = GameParameter.createCharaThumbnailPath(mp.m_chara_sub1.getID(),true,true);
							
					// A sub-character id of 0 means no sub character, so its sprite is hidden.
					if( mp.m_chara_sub1.getID() == 0 ){
						sub = false;
					}else{
						sub = true;
					}
				}
					
				if( !mp.isUnit()){
					continue;
				}
					
				// The displayed count includes only unit slots that are not ships. For example, 5
				// units of which 1 is a ship shows 4.
				if( !mp.isShip() ){											//母艦は計算に入れない
					ship_num++;
				}
				
				// Power and defence are summed over every unit slot, ships included; the ship
				// check above affects only the count.
				att_num += mp.getPower(null);
				def_num += mp.getDefence(null);
			}
			
			gc_userinfo_msnum_t.text = ship_num.ToString();
		
			gc_userinfo_def_t.text = def_num.ToString();
			// Large totals shrink to fit 70 units wide at height 8.
			gc_userinfo_def_t.font.Set(IRes2DManager.getStringSafeSize_Width(gc_userinfo_def_t.text,8f,70f),8f);
			gc_userinfo_att_t.text = att_num.ToString();
			gc_userinfo_att_t.font.Set(IRes2DManager.getStringSafeSize_Width(gc_userinfo_att_t.text,8f,70f),8f);
		}
		
		/// <summary>
		/// Static delegates shared by every instance; the request carries only the local user id.
		/// </summary>
		static NetworkThreadObject.connectSetup connect_setup= delegate(){
			load_save_data_Q g = new load_save_data_Q();
			g.user_id = LocalSaveData.getUserID();
			return g;
		};
		
		/// <summary>
		/// A null response or a success of 0 leaves user data unchanged; otherwise the first
		/// save-data entry rebuilds it. Any exception raised while doing so is caught and
		/// discarded.
		/// </summary>
		static NetworkThreadObject.connectSuccess connect_success = delegate(PrilaLio.GameConnect.GssProtocolBase r){
			try{
					
				if( r == null ){
					return;
				}
				load_save_data_R g = (load_save_data_R)r;
			
				if( g.success == 0 ){
					return;
				}
				GlobalDatas.m_userdata.createDataToServer(g.save_data[0]);
			}catch( System.Exception){
				
			}
		};
		
		/// <summary>
		/// Empty error handler for the save-data request.
		/// </summary>
		static MenuScene.addCallback connect_error = delegate(){
		};
		
		/// <summary>
		/// Defaults to dummy = true; startConnect passes false explicitly.
		/// </summary>
		private NetworkThreadObject createLoadSaveDataThread(bool dummy = true){
			return new NetworkThreadObject(
				connect_setup,
				m_manager.createSuccessCall( connect_success),
				m_manager.createErrorCall( connect_error),dummy);
		}
		
		/// <summary>
		/// Uses the user id held in GlobalDatas, cast to int, rather than the one from
		/// LocalSaveData.
		/// </summary>
		static NetworkThreadObject.connectSetup connect_setup_alert = delegate(){
			get_g_alert_Q g = new get_g_alert_Q();
			g.user_id = (int)GlobalDatas.m_userdata.m_userID;
			return g;
		};
		
		/// <summary>
		/// The callbacks are instance lambdas so they can write this screen's alert flags. Every
		/// outcome (null response, success or error) clears m_connect, which releases _main.
		/// </summary>
		private NetworkThreadObject getalertinformation(bool dummy = true){
			return new NetworkThreadObject(
				connect_setup_alert,
				m_manager.createSuccessCall( success=>{
					if( success == null ){
						m_connect = false;
						return;
					}
					get_g_alert_R g = (get_g_alert_R)success;
					GlobalDatas.m_userdata.m_chaliging = g.gcm_mission_num;
					
					// Any non-zero server value becomes true.
					gcm_close_limit_flag = g.gcm_close_limit_flag == 0 ? false:true;
					gcm_close_validity_flag = g.gcm_close_validity_flag == 0 ? false:true;
					gcm_over_limit_flag = g.gcm_over_limit_flag == 0 ? false:true;
					gcm_over_validity_flag = g.gcm_over_validity_flag == 0 ? false:true;
					// A successful alert response also deletes the locally stored ticket id.
					LocalSaveData.deleteTicketID();
					
					m_connect = false;
				}),
				m_manager.createErrorCall( ()=>{
					m_connect = false;
				}),dummy);
		}
		
		/// <summary>
		/// Modal dialog with an operator portrait. mode 0 shows approaching-deadline info, mode 1
		/// shows failures, mode 2 starts the exit slide, and mode 3 means finished once the slide
		/// has ended.
		/// </summary>
		public class ColiseumReport{
	
			/// <summary>
			/// Root of every dialog widget; operater_in_anim slides it, which moves the portrait,
			/// comment and OK button together.
			/// </summary>
			public IRes_Object ReportBase = new IRes_Object(new IRes.Math.Vector3(0.0f,0.0f,0.0f),new IRes.Math.Vector3(1.0f,1.0f,1.0f),0.0f);
			private short challenging;
			private bool limit;
			private bool validity;
			
			private bool limitover;
			private bool validityover;
	
			
			public bool lb_comment_flag = false;
			public IRes_AnimeObject lb_operater_comment = new IRes_AnimeObject(new IRes.Math.Vector3(0.0f,0.0f,0.0f),new IRes.Math.Vector3(1.0f,1.0f,1.0f),0.0f,"menu/data/anim/login2.bytes",new Color(1.0f,1.0f,1.0f,1.0f),0,1.0f,true);
			public bool lb_ok_flag = false;
			public IRes_AnimeObject lb_ok_button = new IRes_AnimeObject(new IRes.Math.Vector3(460.0f,450.0f,0.0f),new IRes.Math.Vector3(1.0f,1.0f,1.0f),0.0f,"FrameWork/anim/touch.bytes",new Color(1.0f,1.0f,1.0f,1.0f),0,1.0f,false);
			/// <summary>
			/// Touch polygon around the OK button, in coordinates relative to the button since its
			/// root is lb_ok_button.
			/// </summary>
			public IRes_UnityTouchState lb_ok_button_state = new IRes_UnityTouchState( new IRes.Math.Vector3(0.0f, 0.0f, 0.0f),new IRes.Math.Vector3(1.0f,1.0f,1.0f),0.0f,new Vector2(60.0f, 20.0f),4,new Vector2[]{ new Vector2(-20,-10), new Vector2(120,-10), new Vector2(120,35), new Vector2(-20,35) });
			
			public IRes_AnimeObject lb_ok_button_effect = new IRes_AnimeObject(new IRes.Math.Vector3(0.0f,0.0f,0.0f),new IRes.Math.Vector3(1.0f,1.0f,1.0f),0.0f,"menu/data/anim/login2.bytes",new Color(1.0f,1.0f,1.0f,1.0f),14,GameParameter.button_effect_speed,true);
			public IRes_TransAnimeObject operater_in_anim;
			
			public IRes_Sprite lb_operater = new IRes_Sprite(new IRes.Math.Vector3(381.2f,480.0f,0.0f),new IRes.Math.Vector3(1.25f,1.25f,1.0f),0.0f,"tex/menu/operator/ope_001.png",256,272,new Color(1.0f,1.0f,1.0f,1.0f),new Vector2(128.0f,272.0f),new Vector2(0f,0f),new Vector2(1f,1f),true);
			
			private bool waitAnime;
			/// <summary>
			/// Also takes values 2 (exit started) and 3 (finished), as set in init and main.
			/// </summary>
			private int mode;			//0:入力待ち　1:アラートメッセージ見て
			
			public ColiseumReport( short _challenging,bool _limit,bool _validity,bool _limitover,bool _validityover){
				this.challenging = _challenging;
				this.limit = _limit;
				this.validity = _validity;
				this.limitover = _limitover;
				this.validityover = _validityover;
			}
			
			public void init(){
				// For operator 19 the portrait is rebuilt 50 units further right (x 431.2 instead
				// of 381.2); its path is set on the next line either way.
				if(LocalSaveData.getOperator() == 19)
				{
					lb_operater = new IRes_Sprite(new IRes.Math.Vector3(431.2f,480.0f,0.0f),new IRes.Math.Vector3(1.25f,1.25f,1.0f),0.0f,"tex/menu/operator/ope_001.png",256,272,new Color(1.0f,1.0f,1.0f,1.0f),new Vector2(128.0f,272.0f),new Vector2(0f,0f),new Vector2(1f,1f),true);
				}
				
				this.lb_operater.path = GameParameter.createOperatorPath(LocalSaveData.getOperator());

				// Dialog slides in from x -740 to 0 over keyframes 0 to 20.
				operater_in_anim = new IRes_TransAnimeObject( IRes_Animetion.PlayType.Normal,GameParameter.move_speed, ReportBase,0, new float[]{0.0f,20.0f},new Vector3[]{new Vector3(-740.0f,0.0f,0.0f),new Vector3(0.0f,0.0f,0.0f)});
				operater_in_anim.update();
				
				lb_operater_comment.root 		= ReportBase;
				lb_operater.root 				= ReportBase;
				lb_ok_button.root 				= ReportBase;
				lb_ok_button_effect.root 		= lb_ok_button;
				lb_ok_button_state.root 		= lb_ok_button;
				// Nothing to report: mode 3 with no animation wait, so isEnd is true at once and
				// _main drops the report on the same frame.
				if( challenging == 0 && !limit && !validity && ! limitover && !validityover ){
					this.mode = 3;			//入力待ちまで飛ぶ	
				}else{
					this.waitAnime = true;
					// Blocks menu input while the dialog runs; _main restores it when the report
					// ends.
					MenuScene.m_instance.on_menu = false;
				}
			}
			
			/// <summary>
			/// Runs from -1 to 1 in steps of 0.02 and wraps. The OK button alpha is 255 times its
			/// square, so it pulses; at 0.5 the alpha is 63.
			/// </summary>
			private float color = -1f;
			public void main(IResInput input){
				// A tap during the slide raises its speed to 600 so it finishes almost
				// immediately.
				if(waitAnime){
					if (input.getState (0) == IResInput.InputTouchState.INPUT_STATE_UP) {
						operater_in_anim.speed = 600f;
					}
					operater_in_anim.update();
					if(operater_in_anim.isEnd()){
						waitAnime = false;
							
						// The same wait serves the intro and the exit. After the exit (mode 2) it
						// moves to mode 3; after the intro it shows the comment and the OK button.
						if(mode == 2){
							mode = 3;		//入力待ち
						}else{
							lb_comment_flag = true;
							lb_ok_flag= true;
							
							// Without approaching-deadline info, mode 0 is skipped and the failure
							// page is shown directly.
							if( challenging == 0 && !limit && !validity){
								mode = 1;  //サーバー側からの通信で　挑戦者数　制限時間　有効期限が帰ってこなかったら
							}
						}
					}
				}else {
					if(mode == 0 ){
						// The OK button advances the dialog: to mode 2 when there are no failures
						// to show, otherwise to the failure page (mode 1).
						if(lb_ok_button_state.isTouchUp(input)){
							if( !limitover && !validityover ){
								mode = 2;
								waitAnime = true;
							}else{
								mode = 1;
								
							}
						}
						// A touch-up anywhere on screen advances the dialog the same way as the OK
						// button.
						if( input.m_state == IResInput.InputTouchState.INPUT_STATE_UP ){
							input = new IResInput();
							if( !limitover && !validityover ){
								mode = 2;
							}else{
								mode = 1;
								
							}
						}
					}else if(mode == 1){
						// From the failure page, the OK button or any touch-up starts the exit.
						if(lb_ok_button_state.isTouchUp(input)){
							mode = 2;
						}
						if( input.m_state == IResInput.InputTouchState.INPUT_STATE_UP ){
							mode = 2;
						}
					}else if(mode == 2){
						
						// Reruns the slide in mode 1 at normal speed and hides the comment and the
						// OK button; main's wait branch then moves to mode 3 when it ends.
						operater_in_anim.mode = 1;
						operater_in_anim.speed =1.0f;
						operater_in_anim.end = false;
						lb_comment_flag = false;
						lb_ok_flag= false;
						waitAnime = true;									//アニメーションの終了を待つ
					}
					
					if( lb_comment_flag ){
						lb_operater_comment.main(null);
					}
					
					if(lb_ok_flag)
					{
						this.color+=0.02f;
						if(color >= 1){
							color = -1;
						}
						lb_ok_button.main(null);
						lb_ok_button.anim.color.setA((byte)(255.0f*(color*color)));
					}
				}
			}
			/// <summary>
			/// Flushes queued text, clears depth over the full 720x480 area and draws a full-screen
			/// overlay before the dialog content.
			/// </summary>
			public void draw(){
				IRes2DManager.textBufferDraw();
				IRes2DManager.clearDepth( 0.0f,  0.0f,  720.0f,  480.0f,  100.0f);
				IRes2DManager.drawSprite(string.Empty,0.0f,0.0f,720.0f, 480.0f,0.0f,IRes.Math.Matrix44.identity(),0.0f,0.0f,0.0f,0.75f, 0.0f,0.0f, 1.0f, 1.0f );
				if( lb_comment_flag ){
					List<IResFontSystem.IResStringData> datas = new List<IResFontSystem.IResStringData>();
					if(mode == 0)
					{
						// Counts message lines and puts a newline between them. The text block
						// starts higher by 10 per extra line: 1 line at y 80, 2 at 70, 3 at 60.
						int aaaaa = 0;
						if( challenging > 0 ){
							datas.Add(GameParameter.T("現在、",1f,Color.white));
							datas.Add(GameParameter.T(string.Format("【{0}つ】",this.challenging),1f,Color.red));
							datas.Add(GameParameter.T("のミッションにチャレンジ中です",1f,Color.white));
							aaaaa++;
						}
	
						if( limit ){
							if( aaaaa>0 ){
								datas.Add(GameParameter.T("\n",1f,Color.white));
							}
							datas.Add(GameParameter.T("【制限時間】",1f,Color.red));
							datas.Add(GameParameter.T("が迫っているミッションが有ります。",1f,Color.white));
							aaaaa++;
						}
						if( validity ){
							if( aaaaa>0 ){
								datas.Add(GameParameter.T("\n",1f,Color.white));
							}
							datas.Add(GameParameter.T("【有効期限】",1f,Color.red));
							datas.Add(GameParameter.T("が迫っているミッションが有ります。",1f,Color.white));
							aaaaa++;
						}
						switch( aaaaa ){
						case 1:
							IRes2DManager.drawText(360.0f,80.0f,0.0f,TextAnchor.UpperCenter,datas.ToArray( ));
							break;
						case 2:
							IRes2DManager.drawText(360.0f,70.0f,0.0f,TextAnchor.UpperCenter,datas.ToArray( ));
							break;
						case 3:
							IRes2DManager.drawText(360.0f,60.0f,0.0f,TextAnchor.UpperCenter,datas.ToArray( ));
							break;
						}
					}else if(mode == 1){
						// Failure page: one or two failure lines plus a fixed footer, drawn at y
						// 70 or 60. If neither failure flag is set, nothing is drawn.
						int aaaaa = 0;
						if(limitover){
							datas.Add(GameParameter.T("【制限時間オーバー】",0.98f,Color.red));
							datas.Add(GameParameter.T("で失敗となったミッションが有ります。",0.98f,Color.white));
							aaaaa++;
						}
						if(validityover){
							if(aaaaa>0){
							datas.Add(GameParameter.T("\n",1f,Color.white));
							}
							datas.Add(GameParameter.T("【有効期限オーバー】",0.98f,Color.red));
							datas.Add(GameParameter.T("で失敗となったミッションが有ります。",0.98f,Color.white));
							aaaaa++;
						}
						if(aaaaa>0){
						datas.Add(GameParameter.T("\n詳しくは、ミッション詳細にて、確認してください！",0.9f,Color.white));
						}
						switch(aaaaa)
						{
						case 1:
							IRes2DManager.drawText(360.0f,70.0f,0.0f,TextAnchor.UpperCenter,datas.ToArray( ));
							break;
						case 2:
							IRes2DManager.drawText(360.0f,60.0f,0.0f,TextAnchor.UpperCenter,datas.ToArray( ));
							break;
						}
						
					}
					
					lb_operater_comment.draw();
				}
				
				if( lb_ok_flag ){
					lb_ok_button.draw();
				}
				this.lb_operater.draw();
			}
			
			/// <summary>
			/// Ends only after mode 3 is reached and no slide is pending, so the exit animation
			/// finishes before _main drops the report.
			/// </summary>
			public bool isEnd(){
				return mode >= 3 && !waitAnime;
			}
			
			public int getMode(){
				return this.mode;
			}
		}
		
	}
