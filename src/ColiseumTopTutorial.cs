/*
 * A chain of scripted tutorial screens leads the player from the coliseum top screen to the
 * mission list, a mission detail with a Yes/No and an OK popup, the challenge list and finally the
 * opponent screen. Each screen subclasses a normal menu object and runs its own int m_mode state
 * machine in _main. Navi text objects, finger pointer animations and button-effect animations run
 * in turn, and when a step ends the screen pushes the next one through
 * MenuScene.m_instance.addGGeneObject. The mission data is a fixed local record, and every
 * startConnect override shown returns null.
 */
using IRes;
using UnityEngine;
//=====================================================================
// 闘技場決定トップチュートリアル.
//=====================================================================
public class ColiseumTopTutorial: NewColiseumMain
{
	//-----------------------------------------------------------------
	// ■メンバー
	TutorialNaviObject	m_navi;					// ナビ.
	/// <summary>
	/// Stays null until the second navi ends; _draw checks for null before drawing it.
	/// </summary>
	FingerAnimObject	m_finger;				// 指アニメーション.
	/// <summary>
	/// Step of the script: 0 first navi, 1 waiting on the reward popup, 2 second navi, 3 waiting
	/// for the mission list button, 4 button effect, 5 push the mission list.
	/// </summary>
	int					m_mode;					// モード.
	// ■メソッド
	/// <summary>
	/// コンストラクタ.
	/// </summary>
	public ColiseumTopTutorial(): base( MenuScene.m_instance,true,false ){
	}
	/// <summary>
	/// 初期化.
	/// </summary>
	public override void _init(){
		// on_menu is cleared here and set back in endFunc, so the menu stays off only while this
		// screen is alive.
		base._init();
		MenuScene.m_instance.on_menu	= false;
		m_connect						= false;
		// The navi is built from text entries 112 to 117, and case 0 of _main feeds it input until
		// getEndCheck reports it finished.
		m_navi							= new TutorialNaviObject(
				TutorialTextDataBase.createTutorialText(	// テキスト.
				new int[]{ 112, 113, 114, 115, 116, 117 } ), null, false, true );
		m_navi.m_noAlpha				= true;
		// Same position as the navi that the popup callback creates, so the second navi appears
		// where the first one was.
		m_navi.setMainPostion(			// 位置.
				new Vector3( 0.0f, -250.0f ) );
		LocalSaveData.Menustate			= LocalSaveData.MenuState.NOCHECK;
	}
	/// <summary>
	/// メイン処理.
	/// </summary>
	public override void _main( IResInput	input ){
		// アニメーションが終了していなければ処理をスキップする.
		if( !_isInOutAnimetionEnd() )	return;
		// Only the case for the current mode runs each frame, and every step moves the script
		// forward by assigning m_mode.
		switch( m_mode ){
		case 0:
			if( !m_navi.getEndCheck() ){		// ナビのチュートリアル処理.
				m_navi.main(input);
				break;
			}
			// There is no case 1, so from here _main does nothing while the popup is open; only
			// the OK callback moves the script on to mode 2.
			m_mode	= 1;
			CautionObjectOk		caution						= CautionObjectOk.createObject(	// OKコールバック.
				delegate{
					// The callback replaces m_navi with a new navi for text 118. Because this navi
					// has not ended yet, _draw shows it again and case 2 drives it.
					m_mode		= 2;
					m_navi		= new TutorialNaviObject(
							TutorialTextDataBase.createTutorialText(
							new int[]{ 118 } ), null, false, true );
					m_navi.m_noAlpha				= true;
					m_navi.setMainPostion(			// 位置.
							new Vector3( 0.0f, -250.0f ) );
				},
				IResFontSystem.IResStringData.createObject(
					"MISSION RANK EXのカードを\n1枚入手しました！",1.0f, Color.white ) );
			// The popup is added as a separate object, so this screen keeps getting frames but
			// stays idle in mode 1.
			MenuScene.m_instance.addGGeneObject(	// ポップアップ表示.
					caution );
			break;
		case 2:
			if( !m_navi.getEndCheck() ){		// ナビのチュートリアル処理.
				m_navi.main(input);
			} else {
				// The finger is created only once the second navi has ended, which is why it is
				// null in every earlier mode.
				m_finger	= new FingerAnimObject(530.0f,330.0f,330.0f);	// 指アニメーション.
				m_mode		= 3;
			}
			break;
		case 3:
			m_finger.main();
			// gc_missioninf_list_button comes from the base class. Only its touch-up moves the
			// script on, and the finger keeps animating until then.
			if( gc_missioninf_list_button.isTouchUp( input ) ) {
				m_mode		= 4;
			}
			break;
		case 4:
			// The effect gets a null input and is advanced only in mode 4, which is also the only
			// mode in which _draw shows it.
			gc_missioninf_list_effect.main(null);
			if( gc_missioninf_list_effect.isEnd() ){
				m_mode		= 5;
			}
			break;
		case 5:
			// Mode 5 is the last state; m_mode is not changed after this push.
			MenuScene.m_instance.addGGeneObject( new MissionListObjectTutorial() );
			break;
		}
	}
	/// <summary>
	/// 描画処理.
	/// </summary>
	public override void _draw(){
		base._draw();
		// The finger is shown only after the navi has ended and the in/out animation has finished,
		// and the navi is drawn only while it is still running.
		if( m_navi.getEndCheck() ){
			if( m_finger != null && _isInOutAnimetionEnd() ){
				m_finger.draw();
			}
		} else {
			IRes2DManager.sendBuffer();
			m_navi.draw();
		}
		if( m_mode == 4 ){
			gc_missioninf_list_effect.draw();
		}
	}
	/// <summary>
	/// ガイド用テキストの取得.
	/// </summary>
	public override string getGuidanceText(){
		return( string.Empty );
	}
	/// <summary>
	/// GUDIサブ.
	/// </summary>
	public override int getDrawState(){
		return( 16 );
	}
	/// <summary>
	/// 通信開始関数.
	/// </summary>
	public override NetworkThreadObject[] startConnect() {
		// Returning null means the screen starts no network threads and works only on local state.
		return( null );
	}
	/// <summary>
	/// 終了時の関数.
	/// </summary>
	public override void endFunc() {
		// Undoes the on_menu = false from _init before the base class ends the screen.
		MenuScene.m_instance.on_menu	= true;
		base.endFunc();
	}
}
/// <summary>
/// ミッションリスト.
/// </summary>
public class MissionListObjectTutorial: MissionListObject
{
	//-----------------------------------------------------------------
	// 定数
		// 演出.
		public IRes_AnimeObject			gc_effect		= new IRes_AnimeObject(
				new IRes.Math.Vector3(	34.0f,254.0f,0.0f ),
				new IRes.Math.Vector3( 1.0f, 1.0f, 1.0f ), 0.0f,
				"menu/data/anim/gcolo3.bytes", Color.white, 99, GameParameter.button_effect_speed, true );
		// ボタン.
		public IRes_Button				gc_button		= new IRes_Button(
				new IRes.Math.Vector3( 30.0f, 250.0f, 0.0f ),
				new IRes.Math.Vector3( 1.0f, 1.0f, 1.0f ), 0.0f,
				new Vector2( 70.0f,70.0f ), new Vector2( 0.0f, 0.0f ),
				4,
				string.Empty, 0, 0, false, Color.white, string.Empty );
	//-----------------------------------------------------------------
	// 非定数
		TutorialNaviObject				m_navi;				// ナビ.
		/// <summary>
		/// Created once, when the navi ends, and never cleared, so it keeps animating after the
		/// detail screen is pushed.
		/// </summary>
		FingerAnimObject				m_finger;			// 指アニメーション.
		/// <summary>
		/// 0 navi, 1 waiting for gc_button, 2 button effect, 3 idle after the detail screen has
		/// been pushed.
		/// </summary>
		int								m_mode;				// モード.
		bool[]							m_finger_flage = new bool[3];	// 指表示フラグ.
		/// <summary>
		/// A fixed mission record filled in _init. It becomes the list's only entry and is also
		/// passed to MissonDetailTutorial.
		/// </summary>
		PrilaLio.GameConnectProt.gcm_colosseum_data	m_data	= new PrilaLio.GameConnectProt.gcm_colosseum_data();
	//-----------------------------------------------------------------
	// メソッド
	//-----------------------------------------------------------------
	// コンストラクタ.
	public MissionListObjectTutorial(){
	}
	/// <summary>
	/// 初期化.
	/// </summary>
	public override void _init(){
		// データ.
		m_data.gcm_user_card_id		= "0000";
		// ChallengeListTutorial builds the same record but with state 2.
		m_data.state				= 1;
		m_data.gcm_rank_id			= 6;
		m_data.validity_time		= "2020:12:31:23:59";
		m_data.end_time				= string.Empty;
		m_data.limit_time			= "04:03:00:00";
		m_data.retry_num			= 0;
		m_data.max_retry_num		= 3;
		m_data.r_num				= 2;
		// r_num is 2, and these make_ calls are sized to match, ahead of the writes to slots 0 and
		// 1 below.
		m_data.make_reward_appli_item_id( 2 );
		m_data.make_reward_item_num( 2 );
		m_data.make_reward_item_name( 2 );
		m_data.reward_appli_item_id[0]	= 50010001;
		m_data.reward_item_num[0]		= 40;
		m_data.reward_appli_item_id[1]	= 50020001;
		m_data.reward_item_num[1]		= 1;
		// With d_num at 1, the condition arrays below are sized by d_num and only index 0 is
		// filled.
		m_data.d_num				= 1;
		m_data.make_max_win( m_data.d_num );
		m_data.make_win( m_data.d_num );
		m_data.make_text( m_data.d_num );
		m_data.make_designation_array( m_data.d_num );
		m_data.max_win[0]			= 1;
		m_data.win[0]				= 0;
		m_data.text[0]				= "勝利する(1勝)";
		// The designation entry gets num 0 and a zero-sized item list.
		m_data.designation_array[0]	= new PrilaLio.GameConnectProt.designation_data();
		m_data.designation_array[0].num	= 0;
		m_data.designation_array[0].make_appli_item_id( 0 );
		// The list entry is built from m_data, and the same object is later handed to the detail
		// screen.
		m_mission_data.Add(
			new MissionListObject.ListData_Mission( m_data ) );
		// ミッション情報取得を行わない.
		m_fast_connect				= false;
		// The list entry and m_fast_connect are both set before base._init runs, so the base
		// initialisation sees them.
		base._init();
		// ナビ.
		m_navi							= new TutorialNaviObject(
				TutorialTextDataBase.createTutorialText(
				new int[]{ 119 } ), null, false, true );
		m_navi.m_noAlpha				= true;
		m_navi.setMainPostion(			// 位置.
				new Vector3( 0.0f, 80.0f, -10.0f ) );
		// The navi placement here matches MissonDetailTutorial and ChallengeListTutorial.
		m_navi.OP_Potion				= new Vector2( 450.0f,480.0f );
		// フッターのキャラを戻す.
		MenuScene.m_instance.on_menu	= false;
	}
	/// <summary>
	/// メイン処理.
	/// </summary>
	public override void _main(IResInput	input){
		// 通常の処理を飛ばす.
		base._main( new IResInput() );
		// アニメーションが終了していなければ処理をスキップする.
		if( !_isInOutAnimetionEnd() )	return;
		// The base update above has already run with a new IResInput, so the real input is seen
		// only by the navi and gc_button below.
		switch( m_mode ){
		case 0:
			if( !m_navi.getEndCheck() ){		// ナビのチュートリアル処理.
				m_navi.main(input);
			} else {
				// 指アニメーション作成.
				if( m_finger == null ){
					// The null check keeps one finger even if this branch is reached again.
					m_finger	= new FingerAnimObject( 90.0f, 260.0f, 30.0f );
				}
				m_mode	= 1;
			}
			break;
		case 1:
			// gc_button is a 70 by 70 touch area declared on this class and is checked only in
			// mode 1.
			if( gc_button.isTouchUp( input ) ) {
				m_mode				= 2;
			}
			break;
		case 2:
			gc_effect.main( null );
			if( gc_effect.isEnd() ){
				// The detail screen gets the same m_data that backs the list entry.
				MissonDetailTutorial	instance	= new MissonDetailTutorial( m_data );
				MenuScene.m_instance.addGGeneObject( instance );
				// Moving to mode 3 right after the push means the detail screen is added only
				// once.
				m_mode				= 3;
			}
			break;
		case 3:
			break;
		}
		// Runs after the switch in every mode, including mode 3.
		if( m_finger != null ) {
			m_finger.main();
		}
	}
	/// <summary>
	/// 描画処理.
	/// </summary>
	public override void _draw(){
		base._draw();
		// Unlike the other screens, the finger is drawn without waiting for the in/out animation.
		if( m_finger != null ){
			m_finger.draw();
		}
		// ナビ.
		if( !m_navi.getEndCheck() ){
			IRes2DManager.sendBuffer();
			m_navi.draw();
		}
		// The effect is drawn only in mode 2, the same mode in which _main advances it.
		if( m_mode == 2 ){
			gc_effect.draw();
		}
	}
	/// <summary>
	/// 通信開始関数.
	/// </summary>
	public override NetworkThreadObject[] startConnect() {
		return( null );
	}
	/// <summary>
	/// 終了時の関数.
	/// </summary>
	public override void endFunc() {
		base.endFunc();
	}
	//=================================================================
	// ■詳細
	public class MissonDetailTutorial : MissionDetaile
	{
		// ■定数
			// 演出.
			public IRes_AnimeObject			gc_effect		= new IRes_AnimeObject(
					new IRes.Math.Vector3(	570.0f,390.0f,0.0f ),
					new IRes.Math.Vector3( 1.0f, 1.0f, 1.0f ), 0.0f,
					"menu/data/anim/gcolo3.bytes", Color.white, 93, GameParameter.button_effect_speed, true );
			// ボタン.
			public IRes_Button				gc_button		= new IRes_Button(
					new IRes.Math.Vector3( 570.0f, 390.0f, 0.0f ),
					new IRes.Math.Vector3( 1.0f, 1.0f, 1.0f ), 0.0f,
					new Vector2( 110.0f,40.0f ), new Vector2( 0.0f, 0.0f ),
					4,
					string.Empty, 0, 0, false, Color.white, string.Empty );
		// ■非定数
			TutorialNaviObject				m_navi;				// ナビ.
			FingerAnimObject				m_finger;			// 指アニメーション.
			/// <summary>
			/// 0 navi then waiting for the button, 1 effect, 2 open the OK popup, 3 push the
			/// challenge list, 4 idle while a popup is open.
			/// </summary>
			int								m_mode;				// モード.
			bool[]							m_finger_flage = new bool[6];	// 指表示フラグ.
		// ■メソッド
		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public MissonDetailTutorial( PrilaLio.GameConnectProt.gcm_colosseum_data		d ) : 
		base( d, MISSION_DETAILE.MISSION_LIST, false, null, false ){
		}
		/// <summary>
		/// 初期化.
		/// </summary>
		public override void _init() {
			// The navi for text 120 is created after the base initialisation.
			base._init();
			// ナビ.
			m_navi							= new TutorialNaviObject(
					TutorialTextDataBase.createTutorialText(
					new int[]{ 120 } ), null, false, true );
			m_navi.m_noAlpha				= true;
			m_navi.setMainPostion(			// 位置.
					new Vector3( 0.0f, 80.0f, -10.0f ) );
			m_navi.OP_Potion				= new Vector2( 450.0f,480.0f );
			// フッターのキャラを戻す.
			MenuScene.m_instance.on_menu	= false;
		}
		/// <summary>
		/// メイン処理.
		/// </summary>
		public override void _main(IResInput input) {
			// 通常の処理を飛ばす.
			base._main( new IResInput() );
			// 演出開始までの処理.
			if( !_isInOutAnimetionEnd() )	return;
			// This follows the same pattern as the list screen: the base update gets a new input,
			// and the real input reaches only the navi and gc_button.
			switch( m_mode ){
			case 0:
				// ナビ.
				if( !m_navi.getEndCheck() ){
					m_navi.main(input);
				} else {
					// 指アニメーション（バトルへ行くボタン）.
					if( m_finger == null ){
						// The finger is created once, on the first frame after the navi has ended.
						m_finger	= new FingerAnimObject( 580.0f, 400.0f, 320.0f );
					}
					if( gc_button.isTouchUp( input ) ) {
						m_mode		= 1;
						// Clearing the finger stops both its update and its draw, because both
						// check for null.
						m_finger	= null;
					}
				}
				break;
			case 1:
				gc_effect.main( null );
				if( gc_effect.isEnd() ){
					// MENUの上に来てしまうため、GConebjectManagerでは表示できない.
					m_mode		= 4;
					// CautionYN calls the callback from its endFunc, and only after its Yes effect
					// has finished, so mode 2 is reached only through Yes.
					CautionYN.createAddObject(
						delegate{
							m_mode	= 2;
						},
						IResFontSystem.IResStringData.createObject(
						"このミッションカードに\nチャレンジしますか？",1.0f, Color.white ) );
				}
				break;
			case 2:
				// MENUの上に来てしまうため、GConebjectManagerでは表示できない.
				m_mode		= 4;
				// CautionOK calls this callback from endFunc whenever it has one, which moves the
				// script on to mode 3.
				CautionOK.createAddObject(
					delegate{
						m_mode	= 3;
					},
					IResFontSystem.IResStringData.createObject(
					"ミッションを開始しました！",1.0f, Color.white ) );
				break;
			case 3:
				// チャレンジ一覧へ.
				MenuScene.m_instance.addGGeneObject( new ChallengeListTutorial() );
				break;
			case 4:
				break;
			}
			// 指.
			if( m_finger != null ) {
				m_finger.main();
			}
		}
		/// <summary>
		/// 描画処理.
		/// </summary>
		public override void _draw() {
			base._draw();
			// ナビ.
			if( !m_navi.getEndCheck() ){
				IRes2DManager.sendBuffer();
				m_navi.draw();
			}
			// Only mode 1 draws the button effect, matching the mode in which _main advances it.
			switch( m_mode ){
			case 1:
				gc_effect.draw();
				break;
			}
			// 指.
			if( m_finger != null ){
				m_finger.draw();
			}
		}
		//-------------------------------------------------------------
		// 確認画面.
		public class CautionYN: GGeneObjectInterface
		{
			// ■delegate.
				/// <summary>
				/// yesコールバック.
				/// </summary>
				public delegate void CallBack();
			//---------------------------------------------------------
			// ■定数
				public IRes_Object			QuestOpenCaution	= new IRes_Object(
						new IRes.Math.Vector3( 0.0f, 480.0f, 0.0f ), 
						new IRes.Math.Vector3( 1.0f, 1.0f, 1.0f ), 0.0f );
				/// <summary>
				/// The dialog background, which the Yes and No parts hang from through root in
				/// _init.
				/// </summary>
				public IRes_AnimeObject		m_base				= new IRes_AnimeObject(
						new IRes.Math.Vector3( 0.0f, 0.0f, 0.0f ), 
						new IRes.Math.Vector3( 1f, 1f, 1f ), 0.0f,
						"FrameWork/anim/caution",
						new Color( 1.0f, 1.0f, 1.0f, 1.0f ), 0, 1.0f, false );
				// 報酬notリンク.
				public IRes_AnimeObject		m_ng				= new IRes_AnimeObject(
						new IRes.Math.Vector3( 370.0f, 304.0f, 0.0f ), 
						new IRes.Math.Vector3( 1.0f, 1.0f, 1.0f ), 0.0f,
						"FrameWork/anim/caution",
						new Color( 0.2f, 0.2f, 0.2f, 0.8f ), 2, 1.0f, false );
				// 報酬okリンク.
				public IRes_AnimeObject		m_ok				= new IRes_AnimeObject(
						new IRes.Math.Vector3( 270.0f, 304.0f, 0.0f ), 
						new IRes.Math.Vector3( 1f, 1f, 1f ), 0.0f,
						"FrameWork/anim/caution",
						new Color( 1.0f, 1.0f, 1.0f, 1.0f ), 1, 1.0f, false );
				/// <summary>
				/// Frame 4 of the caution animation, played at button speed only while
				/// touchflag_yes is set.
				/// </summary>
				public IRes_AnimeObject		m_yeseffect			= new IRes_AnimeObject(
						new IRes.Math.Vector3( 0f, 0f, 0f ), 
						new IRes.Math.Vector3( 1f, 1f, 1f ), 0.0f,
						"FrameWork/anim/caution",
						new Color( 1.0f, 1.0f, 1.0f, 1.0f ), 4, GameParameter.button_effect_speed, false );
				/// <summary>
				/// Four-corner touch area 90 wide and 38 high. It is parented to m_ok, so it moves
				/// with the Yes part.
				/// </summary>
				public IRes_UnityTouchState	m_yestouch			= new IRes_UnityTouchState(
						new IRes.Math.Vector3( 0f, 0f, 0f ), 
						new IRes.Math.Vector3( 1f, 1f, 1f ), 0.0f,
						new Vector2( 45f, 19f ), -1,
						new Vector2[]{
					new Vector2(0.0f,0.0f),
					new Vector2(90.0f,0.0f),
					new Vector2(90.0f,38.0f),
					new Vector2(0.0f,38.0f),
				});
			//---------------------------------------------------------
			// ■非定数
				bool						touchflag_yes;		// Yesボタンを押したか.
				/// <summary>
				/// Slides QuestOpenCaution, and with it the whole dialog hanging from it, in and
				/// out.
				/// </summary>
				IRes_TransAnimeObject		m_anim;				// トランスクラス.
				/// <summary>
				/// Assigned in createAddObject and called only from endFunc.
				/// </summary>
				CallBack					m_yes;				// Yesが押された時のコールバック..
				IResFontSystem.IResStringData[]	m_text;			// テキスト.
				float						text_size = 1.0f;	// テキストサイズ.
				/// <summary>
				/// Half the height of the measured text, taken off the text's y so the block sits
				/// centred around 240.
				/// </summary>
				float						height_offset;		// 高さ補正値.
				/// <summary>
				/// Becomes true only after the Yes effect finishes, and is the gate for calling
				/// m_yes in endFunc.
				/// </summary>
				bool						mode;				// モード
				FingerAnimObject			m_finger;			// 指アニメーション.
			//---------------------------------------------------------
			// ■メソッド
			/// <summary>
			/// 初期化.
			/// </summary>
			public override void _init(){
				// 保存.
				m_base.root			= QuestOpenCaution;
				// Root chain: QuestOpenCaution, then m_base, then m_ng and m_ok, then the effect
				// and touch under m_ok, so moving QuestOpenCaution moves every part.
				m_ng.root			= m_base;
				m_ok.root			= m_base;
				m_yeseffect.root	= m_ok;
				m_yestouch.root		= m_ok;
				// Two keys take QuestOpenCaution from y 480 to 0, so the dialog slides in from
				// below.
				m_anim				= new IRes_TransAnimeObject( IRes_Animetion.PlayType.Normal, GameParameter.move_speed,
					QuestOpenCaution, 0, new float[]{ 0.0f, 10.0f }, new Vector3[]{ 
						new Vector3( 0.0f, 480.0f, 0.0f ), new Vector3( 0.0f, 0.0f, 0.0f ) } );
				// m_text must already be set here, which createAddObject does before adding the
				// object. If no strings were passed, the loop leaves light empty.
				string	light	= string.Empty;
				for( int i = 0; i < m_text.Length; ++ i ){
					light		+= m_text[i].str;
				}
				// The size is measured on all strings joined together, with a width limit of 400.
				// Each string then gets a tenth of it; for example, a result of 8 gives each line
				// size 0.8.
				text_size			= IRes2DManager.getStringSafeSize_Width(light, 10, 400 );
				for( int i = 0; i < m_text.Length; ++ i ){
					m_text[i].size		= text_size * 0.1f;
				}
				height_offset		= IRes2DManager.getStringHeight( light, text_size )*0.5f;
				// GUDコントロールをやめる.
				m_is_gmenu_on	= false;
				// 指アニメーション作成.
				m_finger		= new FingerAnimObject( 280f, 310f, 330f );
				// SE.確認.
				IResSceneManager.m_soundManager.playSe(
					GameParameter.createSePath(2), IRes_SoundManager.SPEAKER.BOTH );
			}
			/// <summary>
			/// 終了関数.
			/// </summary>
			public override void endFunc() {
				// The callback runs only if the Yes effect completed; any other way of ending the
				// dialog skips it.
				if( mode && m_yes != null ){
					m_yes();
				}
			}
			public override void _inOutAnimetion() {
				m_anim.update();
			}
			public override bool _isInOutAnimetionEnd() {
				return( m_anim.isEnd() );
			}
			// 通常状態メソッド.
			public override bool _isNormalAnime() {
				// The normal animation counts as running only while the Yes touch is pending.
				return( touchflag_yes );
			}
			// 通常アニメーション.
			public override void _updateNomralAnime() {
				if( touchflag_yes ){
					m_yeseffect.main( null );
					// When the effect ends it is reset, the flag is cleared, mode is set so
					// endFunc will call m_yes, and the closing animation starts.
					if( m_yeseffect.isEnd() ){
						m_yeseffect.reset();
						touchflag_yes				= false;
						mode						= true;
						_returnAnimeStartFunc();
					}
				}
			}
			// メイン処理.
			public override void _main( IResInput	input ){
				// アニメーション.
				m_base.main(null);
				// Both animations are advanced on every frame, even during the slide-in.
				m_ok.main( null );
				// ボタン.
				if( m_yestouch.isTouchUp( input ) ){
					// Repeated touches only keep the flag true, and each one plays the sound
					// again.
					touchflag_yes	= true;
					// SE.キャンセル.
					IResSceneManager.m_soundManager.playSe(
						GameParameter.createSePath(4), IRes_SoundManager.SPEAKER.BOTH );
				}
				// アニメーションが終了していなければ処理をスキップする.
				if( _isInOutAnimetionEnd() ){
					// 指アニメーション.
					m_finger.main();
				}
			}
			/// <summary>
			/// 描画処理.
			/// </summary>
			public override void _draw() {
				// 保存.
				IRes.Math.Vector3	save	= new IRes.Math.Vector3( IRes2DManager.m_drawOffset );
				// カメラ座標のオフセットを設定する.
				IRes2DManager.m_drawOffset.set( 0.0f, IResSceneManager.getCameraOffset().y, 0.0f );
				// 背景.
				m_base.draw();
				// テキスト
				int	text_length	= m_text.Length;
				// Text positions add QuestOpenCaution.pos, so the text follows the slide. With
				// pos.y at 480 at the start, the text sits 480 below its resting y.
				IRes2DManager.drawText(
					360 +QuestOpenCaution.pos.x,
					240-height_offset +QuestOpenCaution.pos.y, 0, TextAnchor.UpperCenter,
					m_text );
				// Flushes the background and text before the Yes and No parts are drawn.
				IRes2DManager.sendBuffer();
				// Yesオブジェクト.
				m_ok.draw();
				// The effect is drawn only while a Yes touch is pending, matching
				// _updateNomralAnime.
				if( touchflag_yes ){
					m_yeseffect.draw();
				}
				// Noオブジェクト.
				m_ng.draw();
				// 戻す.
				IRes2DManager.m_drawOffset	= save;
				// アニメーションが終了していなければ処理をスキップする.
				if( _isInOutAnimetionEnd() ){
					// 指アニメーション.
					m_finger.draw();
				}
			}
			/// <summary>
			/// Clears end and sets mode 1 on the slide animation before the base call, so
			/// _inOutAnimetion plays it again as the closing motion.
			/// </summary>
			public override void _returnAnimeStartFunc() {
				m_anim.end					= false;
				m_anim.mode					= 1;
				base._returnAnimeStartFunc();
			}
			/// <summary>
			/// ゲームメニューの上に来るかのフラグ.
			/// </summary>
			public override bool _isGMenuUpperPriority() {
				// Returning true gives the dialog priority above the game menu.
				return( true );
			}
			/// <summary>
			/// オブジェクト作成.
			/// </summary>
			public static void createAddObject(
				CallBack			yes,
				params IResFontSystem.IResStringData[] text ){
				// Creation is queued on IResSceneManager.m_callBack instead of being done at once.
				// The delegate sets m_yes and m_text before addGGeneObject, and _init depends on
				// m_text being set.
				IResSceneManager.m_callBack.Add(
					delegate{
						CautionYN	caution		= new CautionYN();
						caution.m_yes			= yes;
						caution.m_text			= text;
						MenuScene.m_instance.addGGeneObject( caution );
					}
				);
			}
		}
		//=============================================================
		// ■警告画面
		private class CautionOK: GGeneObjectInterface
		{
			// ■delegate.
				/// <summary>
				/// yesコールバック.
				/// </summary>
				public delegate void CallBack();
			//---------------------------------------------------------
			// ■定数
				public IRes_Object			QuestOpenCaution	= new IRes_Object(
						new IRes.Math.Vector3( 0.0f, 480.0f, 0.0f ), 
						new IRes.Math.Vector3( 1.0f, 1.0f, 1.0f ), 0.0f );
				/// <summary>
				/// The same dialog layout as CautionYN, but with a single centred button and no No
				/// part.
				/// </summary>
				public IRes_AnimeObject		m_base				= new IRes_AnimeObject(
						new IRes.Math.Vector3( 0.0f, 0.0f, 0.0f ), 
						new IRes.Math.Vector3( 1f, 1f, 1f ), 0.0f,
						"FrameWork/anim/caution",
						new Color( 1.0f, 1.0f, 1.0f, 1.0f ), 0, 1.0f, false );
				// リンク.
				public IRes_AnimeObject		m_ok				= new IRes_AnimeObject(
						new IRes.Math.Vector3( 320.0f, 304.0f, 0.0f ), 
						new IRes.Math.Vector3( 1f, 1f, 1f ), 0.0f,
						"FrameWork/anim/caution",
						new Color( 1.0f, 1.0f, 1.0f, 1.0f ), 3, 1.0f, false );
				/// <summary>
				/// Frame 4 of the caution animation, shown while touchflag is set.
				/// </summary>
				public IRes_AnimeObject		m_effect			= new IRes_AnimeObject(
						new IRes.Math.Vector3( 0f, 0f, 0f ), 
						new IRes.Math.Vector3( 1f, 1f, 1f ), 0.0f,
						"FrameWork/anim/caution",
						new Color( 1.0f, 1.0f, 1.0f, 1.0f ), 4, GameParameter.button_effect_speed, false );
				/// <summary>
				/// The touch area has the same size and shape as in CautionYN and is parented to
				/// m_ok.
				/// </summary>
				public IRes_UnityTouchState	m_touch				= new IRes_UnityTouchState(
						new IRes.Math.Vector3( 0f, 0f, 0f ), 
						new IRes.Math.Vector3( 1f, 1f, 1f ), 0.0f,
						new Vector2( 45f, 19f ), -1,
						new Vector2[]{
					new Vector2(0.0f,0.0f),
					new Vector2(90.0f,0.0f),
					new Vector2(90.0f,38.0f),
					new Vector2(0.0f,38.0f),
				});
			//---------------------------------------------------------
			// ■非定数
				bool						touchflag;			// Yesボタンを押したか.
				IRes_TransAnimeObject		m_anim;				// トランスクラス.
				/// <summary>
				/// Unlike in CautionYN, this callback is not gated by any flag.
				/// </summary>
				CallBack					m_call;				// Yesが押された時のコールバック..
				IResFontSystem.IResStringData[]	m_text;			// テキスト.
				float						text_size = 1.0f;	// テキストサイズ.
				float						height_offset;		// 高さ補正値.
				FingerAnimObject			m_finger;			// 指アニメーション.
			//---------------------------------------------------------
			// ■メソッド
			/// <summary>
			/// オブジェクト作成.
			/// </summary>
			public static void createAddObject(
				CallBack			call,
				params IResFontSystem.IResStringData[] text ){
				// As in CautionYN, the delegate sets m_call and m_text before the dialog is added,
				// which _init needs.
				IResSceneManager.m_callBack.Add(
					delegate{
						CautionOK	caution		= new CautionOK();
						caution.m_call			= call;
						caution.m_text			= text;
						MenuScene.m_instance.addGGeneObject( caution );
					}
				);
			}
			/// <summary>
			/// The finger is set up before the text is measured; otherwise the order matches
			/// CautionYN._init.
			/// </summary>
			public override void _init(){
				// 指アニメーション作成.
				m_finger		= new FingerAnimObject( 330f, 310f, 330f );
				// 保存.
				m_base.root		= QuestOpenCaution;
				m_ok.root		= m_base;
				m_effect.root	= m_ok;
				m_touch.root	= m_ok;
				m_anim			= new IRes_TransAnimeObject( IRes_Animetion.PlayType.Normal, GameParameter.move_speed,
					QuestOpenCaution, 0, new float[]{ 0.0f, 10.0f }, new Vector3[]{ 
						new Vector3( 0.0f, 480.0f, 0.0f ), new Vector3( 0.0f, 0.0f, 0.0f ) } );
				// Each string gets a tenth of the combined safe size, the same as in CautionYN.
				string	light	= string.Empty;
				for( int i = 0; i < m_text.Length; ++ i ){
					light		+= m_text[i].str;
				}
				text_size			= IRes2DManager.getStringSafeSize_Width(light, 10, 400 );
				for( int i = 0; i < m_text.Length; ++ i ){
					m_text[i].size		= text_size * 0.1f;
				}
				// Half the text height, used to centre the text around y 240.
				height_offset		= IRes2DManager.getStringHeight( light, text_size )*0.5f;
				// GUDコントロールをやめる.
				m_is_gmenu_on	= false;
				// SE.確認.
				IResSceneManager.m_soundManager.playSe(
					GameParameter.createSePath(2), IRes_SoundManager.SPEAKER.BOTH );
			}
			/// <summary>
			/// メイン処理.
			/// </summary>
			public override void _main( IResInput	input ){
				// アニメーション.
				m_base.main(null);
				// The base and OK animations advance on every frame.
				m_ok.main( null );
				// ボタン.
				if( m_touch.isTouchUp( input ) ){
					// A touch sets the flag that _isNormalAnime reports, and that starts the
					// effect in _updateNomralAnime.
					touchflag	= true;
					// SE.キャンセル.
					IResSceneManager.m_soundManager.playSe(
						GameParameter.createSePath(4), IRes_SoundManager.SPEAKER.BOTH );
				}
				// アニメーションが終了していなければ処理をスキップする.
				if( _isInOutAnimetionEnd() ){
					// 指アニメーション.
					m_finger.main();
				}
			}
			/// <summary>
			/// 描画処理.
			/// </summary>
			public override void _draw() {
				// 保存.
				IRes.Math.Vector3	save	= new IRes.Math.Vector3( IRes2DManager.m_drawOffset );
				// カメラ座標のオフセットを設定する.
				IRes2DManager.m_drawOffset.set( 0.0f, IResSceneManager.getCameraOffset().y, 0.0f );
				// 背景.
				m_base.draw();
				// テキスト
				int	text_length	= m_text.Length;
				// The text follows QuestOpenCaution.pos, the same way as in CautionYN.
				IRes2DManager.drawText(
					360 +QuestOpenCaution.pos.x,
					240-height_offset +QuestOpenCaution.pos.y, 0, TextAnchor.UpperCenter,
					m_text );
				IRes2DManager.sendBuffer();
				// オブジェクト.
				m_ok.draw();
				// The effect is drawn only while the touch is pending.
				if( touchflag ){
					m_effect.draw();
				}
				// 戻す.
				IRes2DManager.m_drawOffset	= save;
				// アニメーションが終了していなければ処理をスキップする.
				if( _isInOutAnimetionEnd() ){
					// 指アニメーション.
					m_finger.draw();
				}
			}
			/// <summary>
			/// 終了関数.
			/// </summary>
			public override void endFunc() {
				// 終了.
				if( m_call != null ){
					// Runs whenever the dialog ends with a callback set; MissonDetailTutorial uses
					// this to move to mode 3.
					m_call();
				}
			}
			public override void _inOutAnimetion() {
				m_anim.update();
			}
			public override bool _isInOutAnimetionEnd() {
				return( m_anim.isEnd() );
			}
			// 通常状態メソッド.
			public override bool _isNormalAnime() {
				return( touchflag );
			}
			// 通常アニメーション.
			public override void _updateNomralAnime() {
				if( touchflag ){
					m_effect.main( null );
					// When the effect ends it is reset, the flag is cleared and the closing slide
					// starts.
					if( m_effect.isEnd() ){
						m_effect.reset();
						touchflag				= false;
						_returnAnimeStartFunc();
					}
				}
			}
			/// <summary>
			/// Restarts the slide animation in mode 1 before the base call, the same as in
			/// CautionYN.
			/// </summary>
			public override void _returnAnimeStartFunc() {
				m_anim.end				= false;
				m_anim.mode				= 1;
				base._returnAnimeStartFunc();
			}
			/// <summary>
			/// ゲームメニューの上に来るかのフラグ.
			/// </summary>
			public override bool _isGMenuUpperPriority() {
				return( true );
			}
		}
	}
}
/// <summary>
/// チャレンジ一覧.
/// </summary>
public class ChallengeListTutorial: ChallengeListObject
{
	//-----------------------------------------------------------------
	// 定数
		// 演出.
		public IRes_AnimeObject			gc_effect		= new IRes_AnimeObject(
				new IRes.Math.Vector3(	265.0f,384.0f,0.0f ),
				new IRes.Math.Vector3( 1.0f, 1.0f, 1.0f ), 0.0f,
				"menu/data/anim/gcolo3.bytes", Color.white, 97, GameParameter.button_effect_speed, true );
		// ボタン.
		public IRes_Button				gc_button		= new IRes_Button(
				new IRes.Math.Vector3( 260.0f, 380.0f, 0.0f ),
				new IRes.Math.Vector3( 1.0f, 1.0f, 1.0f ), 0.0f,
				new Vector2( 165.0f, 55.0f ), new Vector2( 0.0f, 0.0f ),
				4,
				string.Empty, 0, 0, false, Color.white, string.Empty );
	//-----------------------------------------------------------------
	// 非定数
		TutorialNaviObject				m_navi;				// ナビ.
		/// <summary>
		/// Starts at (350, 80), is cleared while the navi is on text 3, and is recreated at (290,
		/// 400) once the navi ends.
		/// </summary>
		FingerAnimObject				m_finger;			// 指アニメーション.
		/// <summary>
		/// 0 navi, 1 waiting for gc_button, 2 effect, 3 push the opponent screen.
		/// </summary>
		int								m_mode;				// モード.
		bool[]							m_finger_flage = new bool[4];	// 指表示フラグ.
		/// <summary>
		/// The same fixed record as on the list screen, except for state 2.
		/// </summary>
		PrilaLio.GameConnectProt.gcm_colosseum_data	m_data	= new PrilaLio.GameConnectProt.gcm_colosseum_data();
	//-----------------------------------------------------------------
	// メソッド
	//-----------------------------------------------------------------
	// コンストラクタ.
	public ChallengeListTutorial() : base( null ){
	}
	/// <summary>
	/// 初期化.
	/// </summary>
	public override void _init(){
		// データ.
		m_data.gcm_user_card_id		= "0000";
		m_data.state				= 2;
		m_data.gcm_rank_id			= 6;
		m_data.validity_time		= "2020:12:31:23:59";
		m_data.end_time				= string.Empty;
		m_data.limit_time			= "04:03:00:00";
		m_data.retry_num			= 0;
		m_data.max_retry_num		= 3;
		m_data.r_num				= 2;
		m_data.make_reward_appli_item_id( 2 );
		m_data.make_reward_item_num( 2 );
		m_data.make_reward_item_name( 2 );
		m_data.reward_appli_item_id[0]	= 50010001;
		m_data.reward_item_num[0]		= 40;
		m_data.reward_appli_item_id[1]	= 50020001;
		m_data.reward_item_num[1]		= 1;
		m_data.d_num				= 1;
		m_data.make_max_win( m_data.d_num );
		m_data.make_win( m_data.d_num );
		m_data.make_text( m_data.d_num );
		m_data.make_designation_array( m_data.d_num );
		m_data.max_win[0]			= 1;
		m_data.win[0]				= 0;
		m_data.text[0]				= "勝利する(1勝)";
		m_data.designation_array[0]	= new PrilaLio.GameConnectProt.designation_data();
		m_data.designation_array[0].num	= 0;
		m_data.designation_array[0].make_appli_item_id( 0 );
		// The record is wrapped in the private subclass below so that its time display can be
		// clamped, then added as the only challenge entry.
		MissionDetailTutorial		data	= new MissionDetailTutorial( m_data );
		m_challenge_data.Add( (MissionDetaileDataCharenge)data );
		// ミッション情報取得を行わない.
		m_fast_connect				= false;
		// The challenge data and m_fast_connect are set before the base initialisation runs.
		base._init();
		// ナビ.
		m_navi							= new TutorialNaviObject(
				TutorialTextDataBase.createTutorialText(
				new int[]{ 121, 122, 123, 124 } ), null, false, true );
		m_navi.m_noAlpha				= true;
		m_navi.setMainPostion(			// 位置.
				new Vector3( 0.0f, 80.0f, -10.0f ) );
		m_navi.OP_Potion				= new Vector2( 450.0f,480.0f );
		// 指アニメーション作成.
		m_finger		= new FingerAnimObject( 350.0f, 80.0f, 300.0f );
	}
	/// <summary>
	/// メイン処理.
	/// </summary>
	public override void _main(IResInput	input){
		// 通常の処理を飛ばす.
		base._main( new IResInput() );
		// アニメーションが終了していなければ処理をスキップする.
		if( !_isInOutAnimetionEnd() )	return;
		// As on the other screens, the base update ran with a new input, and the real input goes
		// only to the navi and gc_button.
		switch( m_mode ){
		case 0:
			if( !m_navi.getEndCheck() ){		// ナビのチュートリアル処理.
				m_navi.main(input);
				// While m_text_no reads 3, the finger is removed and the navi moves to y -250, the
				// position used on the top screen. This runs on every frame of that step, but it
				// assigns the same values each time.
				switch( m_navi.m_text_no ){
				case 3:
					m_finger	= null;
					m_navi.setMainPostion(			// 位置.
							new Vector3( 0.0f, -250.0f ) );
					break;
				}
			} else {
				// A new finger replaces whatever was there and points the player at the step with
				// gc_button.
				m_finger	= new FingerAnimObject( 290.0f, 400.0f, 330.0f );	// 指アニメーション.
				m_mode		= 1;
			}
			break;
		case 1:
			// gc_button is a 165 by 55 area and is checked only in mode 1.
			if( gc_button.isTouchUp( input ) ) {
				m_mode	= 2;
			}
			break;
		case 2:
			gc_effect.main( null );
			if( gc_effect.isEnd() ){
				m_mode	= 3;
			}
			break;
		case 3:
			// Mode 3 is not changed after this push.
			MenuScene.m_instance.addGGeneObject( new ColiseumOpponentTutorial() );
			break;
		}
		if( m_finger != null ) {
			m_finger.main();
		}
	}
	/// <summary>
	/// 描画処理.
	/// </summary>
	public override void _draw(){
		base._draw();
		if( m_finger != null ){
			// The finger is drawn only after the in/out animation has ended.
			if( _isInOutAnimetionEnd() ){
				m_finger.draw();
			}
		}
		if( !m_navi.getEndCheck() ){
			IRes2DManager.sendBuffer();
			m_navi.draw();
		}
		// The effect is drawn only in mode 2, matching _main.
		if( m_mode == 2 ){
			gc_effect.draw();
		}
	}
	/// <summary>
	/// 通信開始関数.
	/// </summary>
	public override NetworkThreadObject[] startConnect() {
		return( null );
	}
	//=================================================================
	// ■詳細
	private class MissionDetailTutorial : MissionDetaileDataCharenge
	{
		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public MissionDetailTutorial( PrilaLio.GameConnectProt.gcm_colosseum_data		m_data ) : 
		base( m_data, MissionDetaile.MISSION_DETAILE.MISSION_LIST, false ){
		}
		/// <summary>
		/// If every component of m_time is zero or below, it is set to one second before the base
		/// animation runs. For example, a zero or negative span becomes 00:00:01, so the entry
		/// never shows no time left.
		/// </summary>
		public override void limitTimeChangeAnim() {
			if( m_time.Days <= 0 && m_time.Hours <= 0 && m_time.Minutes <= 0 && m_time.Seconds <= 0 ){
				m_time	= new System.TimeSpan( 0, 0, 1 );
			}
			base.limitTimeChangeAnim();
		}
	}
}
