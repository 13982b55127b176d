/*
 * Runs the unit strengthening menu. The player picks a base unit and up to eight material units or
 * option parts, and the screen shows the capital cost and the material EXP. After the player
 * confirms, the result goes to the server, or is applied locally in dummy or tutorial mode, before
 * an animation and a detail view play. Each frame, main sends input either to an open forced list
 * or to the state machine in mainFunc, which switches on dni; draw follows the same split through
 * m_draw and drawFunc. All selection state lives in m_deliveryCardList, which starts as nine
 * server item id strings: slot 0 is the base, slots 1 to 8 are materials, and "-1" marks an empty
 * slot. createMaterialCard, getNeedCapital, choiceMaterialList and limitbreakMaterialList all read
 * or rewrite that list, so they must run again whenever it changes.
 */
using System ;
using System.Collections.Generic ;

using UnityEngine ;

using PrilaLio.GameConnect ;
using static PrilaLio.GameConnectProt ;
using IRes ;
using IRes.Math ;
using Vector3 = UnityEngine.Vector3;
using Vector2 = UnityEngine.Vector2;


/////////////////////////////////////////////////////////////////////////////
/// <summary>強化</summary>
/////////////////////////////////////////////////////////////////////////////
	public class StrengthenListMS : MenuScene.MenuSubScene
	{
		/// <summary>
		/// Signature of the per-frame hooks kept in m_main and m_draw; assigning a new delegate
		/// changes what runs each frame.
		/// </summary>
		private delegate void	CallMain() ;
		/// <summary>
		/// Number of material thumbnail slots. createMaterialCard reads entries 1 through
		/// ListViweMax, so m_deliveryCardList must hold at least ListViweMax + 1 entries.
		/// </summary>
		const	int				ListViweMax = 8 ;
		
		/// <summary>
		/// Owning menu scene, used to pop this scene, start network jobs and build success and
		/// error callbacks.
		/// </summary>
		protected MenuScene		m_manager ; // 拠点マネージャ.
		
		
		/// <summary>
		/// Tutorial step. 0 is the normal flow from the base menu, and any other value switches to
		/// tutorial dialogs and lists. The code advances it at fixed points: 1 to 2 after
		/// materials, 3 to 4 after the base, 5 to 6 after the recommend button, to 8 on confirm,
		/// and 8 to 9 in the detail view.
		/// </summary>
		public	byte			m_tutorial ;
		
		
		
 		// ボタン
		public	 Vector3[]		ButtonPos = { new Vector3(280.0f, 398.0f, 0.0f),
												new Vector3(630.0f, 180.0f, 0.0f),
												new Vector3(630.0f, 280.0f, 0.0f),
												new Vector3(630.0f, 380.0f, 0.0f) } ;
		/// <summary>
		/// Touch area over the base-unit panel. It has no sprite and is only hit-tested; a press
		/// records request 1 in m_touch_button_save.
		/// </summary>
		public	IResTouchButton	m_basecardbutton = new IResTouchButton() ;
		/// <summary>
		/// Touch area over the material grid. It starts inactive, and the end of mainFunc turns it
		/// on each frame only while slot 0 holds a base.
		/// </summary>
		public	IResTouchButton	m_materialcardbutton = new IResTouchButton() ;
		/// <summary>
		/// Strengthen button. It is painted grey (64) while m_runFlag is false and white (255) once
		/// a base and slot 1 are filled.
		/// </summary>
		public	IResTouchButton	m_runbutton = new IResTouchButton() ;
		/// <summary>
		/// Limit-break auto-fill button. It is only accepted while m_limitFlag is true.
		/// </summary>
		public	IResTouchButton	m_limitbreakbutton = new IResTouchButton() ;
		/// <summary>
		/// Recommended auto-fill button. It is only accepted while m_choiceFlag is true.
		/// </summary>
		public	IResTouchButton	m_choicebutton = new IResTouchButton() ;
		public	IResTouchButton	m_returnbutton = new IResTouchButton() ;
		/// <summary>
		/// Press animation for the base or material area. While it is non-null, mainFunc does
		/// nothing but wait for it to end, so the list opens only after the animation finishes.
		/// </summary>
		private	SpriteAnimeObject		m_touch_button_anim = null ;
		/// <summary>
		/// Pending list request: 0 for none, 1 for the base list, 2 for the material list. Any
		/// nonzero value also blocks new touch handling until the request is served.
		/// </summary>
		private	int						m_touch_button_save = 0 ;
		
		
		
		// ＭＳ情報欄
		private	MSObject				m_baseCardObj = null ;
		/// <summary>
		/// Snapshot of the base unit taken in case 21 before any change and detached with noLink.
		/// It feeds the before/after displays, and restoreStrengthenFailed rolls back from it.
		/// </summary>
		private	MSObject				m_baseCardObjBefore = null;
		
		//強化時のExp計算用
		private	int				m_exp = 0 ;
		/// <summary>
		/// Limit breaks rolled in case 21. endSave (dummy) or the add-call success callback later
		/// turns it into the new level cap, and that value is sent as break_num.
		/// </summary>
		private	int				m_break_num = 0 ;
		/// <summary>
		/// Enables the strengthen button; recomputed at the end of every mainFunc pass.
		/// </summary>
		private	bool			m_runFlag = false ;
		/// <summary>
		/// Enables the limit-break button. It is set from limitbreakCheck, forced off when a super
		/// limit break applies, and cleared by limitbreakMaterialList when it finds nothing.
		/// </summary>
		private	bool			m_limitFlag = false ;
		/// <summary>
		/// Enables the recommend button. It is set from choiceCheck and cleared by
		/// choiceMaterialList when it finds nothing.
		/// </summary>
		private	bool			m_choiceFlag = false ;
		/// <summary>
		/// Two title-frame layers, updated at the end of each full mainFunc pass and drawn behind
		/// the panels.
		/// </summary>
		private		SpriteAnimeObject[] m_listAnimObj = new SpriteAnimeObject[]{new SpriteAnimeObject(), new SpriteAnimeObject()} ;
		/// <summary>
		/// True when the base can take a super limit break. The normal limit-break roll and menu
		/// are then off, break-rate icons are hidden, and material EXP is scaled by the
		/// DataBaseLimitBreak value for the base.
		/// </summary>
		private	bool			m_SLBFlag	= false ;
		
		/// <summary>
		/// Per-frame logic hook. initFunc first sets a one-shot delegate that swaps itself for
		/// mainFunc, so the first frame after init only updates the guide window.
		/// </summary>
		private	CallMain				m_main	;
		/// <summary>
		/// Per-frame draw hook, set to drawFunc by initFunc; draw skips it while it is null.
		/// </summary>
		private	CallMain				m_draw	;
		
		
		//素材選択一覧
		private	List<ThumbnailObject>	m_thumbnailObj = new List<ThumbnailObject>() ;
		
		/// <summary>
		/// Cleared when the tutorial opens the base unit list.
		/// </summary>
		public	bool					m_main_finger_on = true ;
		/// <summary>
		/// Main panel artwork animation, drawn above the background in drawFunc.
		/// </summary>
		private	SpriteAnimeObject		m_main_anim	= new SpriteAnimeObject() ;
		
		
		//強化カード入力受け皿
		private	List<string>			m_deliveryCardList = new List<string>() ;
		
		//強化履歴保管受け皿
		private	List<int>				m_deliveryCardList_cardId = new List<int>() ;		
		
		
		//強化に必要なCapital量
		private	int						m_capital					= -1 ;
		/// <summary>
		/// Strengthening campaign flag from the campaign query. When it is on, initFunc picks its
		/// banner, and it takes precedence over the limit campaign.
		/// </summary>
		private bool					m_campaign_strengthening_flag	= false ;
		/// <summary>
		/// Limit-up campaign flag; its banner is shown only when the strengthening flag is off.
		/// </summary>
		private bool					m_campaign_limit_flag			= false ;
		/// <summary>
		/// EXP multiplier used in createMaterialCard; 1.0 means no campaign bonus.
		/// </summary>
		private	float					m_campaign_exp					= 1.0f ;
		/// <summary>
		/// Multiplier on limit-break chances in getLimitBreak; 1.0 means no campaign bonus.
		/// </summary>
		private	float					m_campaign_limit				= 1.0f ;
		private	SpriteAnimeObject		m_campaign_anim					= null ;
		
		
		//コーション
		public	CautionObject			m_caution = null ;
		
		
		//キー入力
		private	IResInput				m_input ;
		
		
		//指南ウィンドウ
		private GuideObject				m_guideObj = null ;
		
		//ＭＳ詳細
		private	DetaileObject3			m_detaileObj = null;
		
		//強化演出
		private StrengtheningAnimObject m_strengthen_animObj = null;
		
		//リミットブレーク抽選アニメーション
		private SpriteAnimeObject		m_limit_break_chance = null;
		
		//ＭＳ選択お願いアニメーション
		private SpriteAnimeObject		m_push_anim = null;	
		/// <summary>
		/// Set by createMaterialCard when any unit material has rarity 3 or more. While it is set,
		/// the confirm dialog shows the rare warning and drawFunc draws the rare overlay on top.
		/// </summary>
		private	SpriteAnimeObject		m_rare_anim	= null ;
		
		
		//汎用リスト
		protected	StrengthenListObject	m_forceList ;	// 汎用リスト.
		
		/// <summary>
		/// The scene is stored because popScene, connectStart, clearAddScene and the callback
		/// factories are all reached through it.
		/// </summary>
		public StrengthenListMS( MenuScene scene )	// コンストラクタ.
		{
			m_manager = scene ;
		}
		
		/// <summary>
		/// Network jobs to run before the screen starts. In dummy mode it returns null, so the
		/// campaign multipliers stay at 1.0 and no super-limit-break master data is loaded.
		/// </summary>
		public override NetworkThreadObject[] startConnect()
        {
			if( NetworkSetting.IS_DUMMY_CONNECT_UNITSTRENGTHEN ){
        		return null ;
			}
			// The campaign query uses the default recovery 0 and end -1, so success leaves dni
			// unchanged. The master-data job refills the super-limit-break tables.
			return new NetworkThreadObject[]{ createCampaignStateThread( NetworkSetting.IS_DUMMY_CONNECT_UNITSTRENGTHEN ), createLoadMasterDataThread( NetworkSetting.IS_DUMMY_CONNECT_SUPERLIMITBREAK ) };
        }
		
		public override void init()
		{
			initFunc() ;
		}
		
		
		
		/// <summary>
		/// Resets dni to 0, builds the sprites and buttons, fills the nine empty slots and their
		/// blank thumbnails, and installs the frame hooks last.
		/// </summary>
		private void initFunc()
		{
			dni = 0;
			
			//===============================================================
			//表示のみ
			//===============================================================
			//画像の初期化
			m_listAnimObj[0] = new SpriteAnimeObject();
			// Both title layers load the same animation file and differ only in the sequence
			// chosen.
			m_listAnimObj[0].LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/page_title.bytes");
			m_listAnimObj[0].ChangeSeq(0-0);
			m_listAnimObj[0].m_scale = new Vector3(1.0f,1.0f,1.0f);
			m_listAnimObj[0].m_pos = new Vector3(0.0f,0.0f,0.0f);
			m_listAnimObj[0].Update();
			m_listAnimObj[1] = new SpriteAnimeObject();
			m_listAnimObj[1].LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/page_title.bytes");
			m_listAnimObj[1].ChangeSeq(0+30);
			m_listAnimObj[1].m_scale = new Vector3(1.0f,1.0f,1.0f);
			m_listAnimObj[1].m_pos = new Vector3(0.0f,0.0f,0.0f);
			m_listAnimObj[1].Update();
			m_main_anim = new SpriteAnimeObject();
			m_main_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/kyouka.bytes");
			m_main_anim.ChangeSeq(0);
			m_main_anim.m_scale = new Vector3(1.0f,1.0f,1.0f);
			m_main_anim.m_pos = new Vector3(0.0f,0.0f,0.0f);
			m_main_anim.Update();
			
			
			//===============================================================
			//ボタン
			//===============================================================
			//ＭＳ情報選択ボタン
			m_basecardbutton.Width = 140.0f;
			m_basecardbutton.Height = 205.0f;
			// Pos is the button centre, built from the top-left corner plus half the size: 10 +
			// 140/2 = 80 and 120 + 205/2 = 222.5.
			m_basecardbutton.Pos = new Vector3( 10.0f + m_basecardbutton.Width / 2.0f, 
												120.0f + m_basecardbutton.Height / 2.0f, 
												0.0f ) ;
			m_basecardbutton.m_touchSe = 1 ;
			
			//素材情報選択ボタン
			m_materialcardbutton.Width = 415.0f;
			m_materialcardbutton.Height = 205.0f;
			// Centre is 200 + 415/2 = 407.5 and 120 + 205/2 = 222.5, next to the base panel.
			m_materialcardbutton.Pos = new Vector3( 200.0f + m_materialcardbutton.Width / 2.0f , 
													120.0f + m_materialcardbutton.Height / 2.0f, 
													0.0f ) ;
			// Stays inactive until a base is chosen; mainFunc sets it every frame from slot 0.
			m_materialcardbutton.m_active = false ;
			m_materialcardbutton.m_touchSe = 1 ;
			
			//開始ボタン
			SpriteAnimeObject start = new SpriteAnimeObject();
			start.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo.bytes");
			start.ChangeSeq(86);
			m_runbutton.setSpriteAnime( start ) ;
			m_runbutton.Width = 164.0f;
			m_runbutton.Height = 70.0f;
			// The idle and pressed indices match the sequence passed to ChangeSeq, so the button
			// shows 86 at rest and 87 while touched.
			m_runbutton.noTouchIndex = 86 ;
			m_runbutton.onTouchIndex = 87 ;
			m_runbutton.Pos = ButtonPos[0];
			m_runbutton.m_touchSe = 4 ;
			// The grey tint marks the button as disabled; mainFunc repaints it white once
			// m_runFlag turns true.
			m_runbutton.m_object.color = new SpriteAnimetion.Color(64.0f, 64.0f, 64.0f, 255.0f);
			m_runFlag = false ;
			
			//限界突破リスト生成ボタン
			SpriteAnimeObject limitbreak = new SpriteAnimeObject();
			limitbreak.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
			limitbreak.ChangeSeq(8);
			m_limitbreakbutton.setSpriteAnime( limitbreak ) ;
			m_limitbreakbutton.Width = 80.0f;
			m_limitbreakbutton.Height = 80.0f;
			m_limitbreakbutton.noTouchIndex = 8 ;
			m_limitbreakbutton.onTouchIndex = 9 ;
			m_limitbreakbutton.Pos = ButtonPos[1];
			m_limitbreakbutton.m_touchSe = 4 ;
			m_limitbreakbutton.m_object.color = new SpriteAnimetion.Color(64.0f, 64.0f, 64.0f, 255.0f);
			m_limitFlag = false ;
			
			//おすすめリスト生成ボタン
			SpriteAnimeObject choice = new SpriteAnimeObject();
			choice.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo.bytes");
			choice.ChangeSeq(82);
			m_choicebutton.setSpriteAnime( choice ) ;
			m_choicebutton.Width = 80.0f;
			m_choicebutton.Height = 80.0f;
			m_choicebutton.noTouchIndex = 82 ;
			m_choicebutton.onTouchIndex = 83 ;
			m_choicebutton.Pos = ButtonPos[2];
			m_choicebutton.m_touchSe = 4 ;
			m_choicebutton.m_object.color = new SpriteAnimetion.Color(64.0f, 64.0f, 64.0f, 255.0f);
			m_choiceFlag = false ;
			
			//戻るボタン
			SpriteAnimeObject back = new SpriteAnimeObject();
			back.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
			back.ChangeSeq(4);
			m_returnbutton.setSpriteAnime( back ) ;
			m_returnbutton.Width = 80.0f;
			m_returnbutton.Height = 80.0f;
			m_returnbutton.noTouchIndex = 4 ;
			m_returnbutton.onTouchIndex = 5 ;
			m_returnbutton.Pos = ButtonPos[3];
			m_returnbutton.m_touchSe = 3 ;
			
			
			//===============================================================
			//アニメーション
			//===============================================================
			//リミットブレーク抽選マーク
			m_limit_break_chance = new SpriteAnimeObject();
			m_limit_break_chance.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/kyouka.bytes") ;
			m_limit_break_chance.ChangeSeq( 8 );
			// Drawn only while isLimitBreak reports that a material can trigger a limit break.
			m_limit_break_chance.m_pos.Set( 16.0f, 190.0f, 0.0f);
			
			//ＭＳ選択お願いアニメーション
			m_push_anim = new SpriteAnimeObject();
			m_push_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/kyouka.bytes") ;
			m_push_anim.ChangeSeq( 9 );
			// This stored position is overridden, because drawFunc passes its own translation for
			// each of the two prompt spots.
			m_push_anim.m_pos.Set( 95.0f, 185.0f, 0.0f);
			
			
			
			//===============================================================
			//その他
			//===============================================================
			//素材配列を初期化
			for( int i = 0 ; i < 9 ; i ++ )
			{
				// "-1" is the empty-slot marker that every helper here tests for.
				m_deliveryCardList.Add( "-1" ) ;
			}
			
			// With every material slot empty, this builds eight blank thumbnails and sets m_exp to
			// 0.
			createMaterialCard( ) ;
			
			
			//指南テキスト
			m_guideObj = GuideObject.createObject("素材ＭＳ／オプションパーツを使用して、対象ＭＳを強化する事が出来ます。また同じ名前のＭＳを素材にする事で対象ＭＳへ入るＥＸＰが２倍になり、限界突破（上限レベルが上昇）する事があります。限界突破抽選は、OPを素材にした場合でも行われます。", 620.0f) ;
			// Positioned just under the title bar; drawFunc draws it and main updates it each
			// frame.
			m_guideObj.m_pos.set( 0.0f, 50.0f, 0.0f ) ;
			
			
			//キャンペーン表示
			if( m_campaign_strengthening_flag == true ){
				m_campaign_anim = new SpriteAnimeObject();
				m_campaign_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/campaign02.bytes") ;
				m_campaign_anim.ChangeSeq( 0 );
				m_campaign_anim.m_pos.Set( 0.0f , 402.0f , 0.0f );
			}
			else if( m_campaign_limit_flag == true ){
				m_campaign_anim = new SpriteAnimeObject();
				m_campaign_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/campaign03.bytes") ;
				m_campaign_anim.ChangeSeq( 0 );
				m_campaign_anim.m_pos.Set( 0.0f , 402.0f , 0.0f );
			}
			
			
			//メインルーチン
			m_main = delegate(){
				// The swap happens on the first call, so mainFunc starts on the following frame.
				m_main = mainFunc ;
			} ;
			
			//描画
			m_draw = drawFunc ;
		}
		
		/// <summary>
		/// Stores the input for mainFunc and the dialogs, then runs either the forced list or the
		/// screen logic, never both in one frame.
		/// </summary>
		public override void main( IResInput input )
		{
			m_input = input;
			
			
			//汎用リスト.
			if( m_forceList != null ){
				m_forceList.main( input ) ;
				// The null test is repeated because a list callback run inside m_forceList.main
				// can already set m_forceList to null.
				if( m_forceList != null && m_forceList.isEnd() == true ){
					m_forceList = null ;
				}
				return ;
			}
			
			
			// 開始処理.
			if( m_main != null )
			{
				// The guide window is updated only while the screen logic runs, not while a forced
				// list is open.
				m_guideObj.main() ;
				m_main() ;
			}
		}
		
		/// <summary>
		/// Per-frame state machine on dni: 0 and 1 warm up, 2 idles for input, 3 and 4 exit, 20
		/// runs the caution dialog, 21 and 22 handle yes and no, 24 follows a finished strengthen,
		/// 30 does local bookkeeping, 31 plays the animation and 50 shows the tutorial detail view.
		/// Values such as 99 have no case and idle until a callback sets dni.
		/// </summary>
		private void mainFunc(){
			// 素材選択.
			if( m_touch_button_anim != null ){
				// While the press animation runs nothing else happens. On the frame it ends the
				// field is cleared, and the pending list opens on the next frame.
				if( m_touch_button_anim.isEnd() == true ){
					m_touch_button_anim = null ;
				}
				return ;
			}
			
			
			switch(dni)
			{
				//===========================================================
				//初期化
				//===========================================================
				case 0:
					// States 0 and 1 only step forward, so input is read from the third frame
					// onward.
					dni = 1;
				break;
				
				
				
				//===========================================================
				//
				//===========================================================
				case 1:
					dni = 2 ;
				break;
				
				
//-------------------------------------------------------------------------

				//===========================================================
				//		
				//===========================================================
				case 2:
					//本体ボタン
					if( m_tutorial == 0 && 
						m_input.isBackKey() == true )
					{
						dni = 3 ;
						break ;
					}
					//タッチ処理
					else if( m_input.isTouch(0) == true &&
							 m_touch_button_save == 0 )
					{
						//強化開始
						if( m_runFlag == true && m_runbutton.isTouchUp( m_input ) == true )
						{
							//ＭＳが選択されていない、または素材が無い
							bool	isWorkException	= false ;
							for( int k=0 ; k<m_deliveryCardList.Count ; k++ )
							{
								if( m_deliveryCardList[k] == "-1" )					continue ;
								if( m_deliveryCardList[k] == "0" )					{ isWorkException = true ; break ; }
								if( GlobalDatas.m_userdata.searchItemIDUnitSaveData( m_deliveryCardList[k] ) != null ){
									if( GlobalDatas.m_userdata.searchItemIDUnitSaveData( m_deliveryCardList[k] ).id == 0 )														{ isWorkException = true ; break ; }
									if( DataBaseUnit.searchIDInfo( GlobalDatas.m_userdata.searchItemIDUnitSaveData( m_deliveryCardList[k] ).id ).ID == 0L )									{ isWorkException = true ; break ; }
									if( DataBaseUnit.searchIDInfo( GlobalDatas.m_userdata.searchItemIDUnitSaveData( m_deliveryCardList[k] ).id ).Rarity == 0)									{ isWorkException = true ; break ; }
								}
								else if( GlobalDatas.m_userdata.searchItemIDOpSaveData( m_deliveryCardList[k] ) != null ){
									DataBaseOptionParts.OptionPartsInfo	opinfo	= DataBaseOptionParts.searchIDInfo( GlobalDatas.m_userdata.searchItemIDOpSaveData( m_deliveryCardList[k] ).id ) ;
									if( GlobalDatas.m_userdata.searchItemIDOpSaveData( m_deliveryCardList[k] ).id == 0 )														{ isWorkException = true ; break ; }
									if( opinfo.ID                      == 0 )																									{ isWorkException = true ; break ; }
									if( opinfo.Limitbreak              == 0 && opinfo.Exp == 0)																					{ isWorkException = true ; break ; }
								}
								else{
									isWorkException = true ; break ;
								}
							}
							
							if( isWorkException == true ){
								setCautionSingle3() ;
								dni = 20 ;
							}
							//Capital不足
							else if( m_capital > GlobalDatas.m_userdata.m_capital )
							{
								setCautionSingle2() ;
								
								dni = 20 ;
							}
							else
							{
								// dni is set to 20 before the dialog is built, so the dialog gets
								// input from the next frame and its buttons pick the following
								// state.
								dni = 20 ;
								
								//レア素材だったら、ウィンドウ変更
								if( m_rare_anim != null ){
									// The rare warning adds three lines before the usual question.
									// The last two values show owned capital and capital after
									// paying; for example 5000 owned and a cost of 1200 shows 5000
									// → 3800.
									setCaution( new IResFontSystem.IResStringData[]{
																					GameParameter.T("※※注意※※", 1.0f, Color.red),
																					GameParameter.T("\nRARE以上のカードを選択中です。", 1.0f, Color.red),
																					GameParameter.T("\n強化素材はなくなります。", 1.0f, Color.red),
																					GameParameter.T("\nＭＳを強化しますか？", 1.0f, Color.black),
																					GameParameter.T("\n所持CAPITAL：", 1.0f, Color.black),
																					GameParameter.T(GlobalDatas.m_userdata.m_capital.ToString(), 1.0f, Color.blue),
																					GameParameter.T(" → ", 1.0f, Color.black),
																					GameParameter.T((GlobalDatas.m_userdata.m_capital - m_capital).ToString(), 1.0f, Color.red),
																				  }, String.Empty) ;
								}
								else{
									setCaution( new IResFontSystem.IResStringData[]{
																					GameParameter.T("強化素材はなくなります。", 1.0f, Color.red),
																					GameParameter.T("\nＭＳを強化しますか？", 1.0f, Color.black),
																					GameParameter.T("\n所持CAPITAL：", 1.0f, Color.black),
																					GameParameter.T(GlobalDatas.m_userdata.m_capital.ToString(), 1.0f, Color.blue),
																					GameParameter.T(" → ", 1.0f, Color.black),
																					GameParameter.T((GlobalDatas.m_userdata.m_capital - m_capital).ToString(), 1.0f, Color.red),
																				  }, String.Empty) ;
								}
							}
						}
						else if( m_limitFlag == true && m_limitbreakbutton.isTouchUp( m_input ) == true )
						{
							limitbreakMaterialList() ;
							// limitbreakMaterialList ends by setting m_capital to 0, so the cost
							// for the new selection must be computed again here.
							getNeedCapital() ;
						}
						else if( m_choiceFlag == true && m_choicebutton.isTouchUp( m_input ) == true )
						{
							// The tutorial flag is passed on so the list is limited to the
							// tutorial material. Step 5 then becomes 6.
							choiceMaterialList(m_tutorial) ;
							getNeedCapital() ;
							if( m_tutorial == 5 ){ m_tutorial = 6; }
						}
						else if( m_returnbutton.isTouchUp( m_input ) == true )
						{
							dni = 3 ;
						}
						else if( m_basecardbutton.isTouchUp( m_input ) == true ){
							// The base list does not open yet; the press animation plays and
							// request 1 is served once it ends.
							m_touch_button_anim = new SpriteAnimeObject();
							m_touch_button_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/kyouka.bytes") ;
							m_touch_button_anim.ChangeSeq( 10 );
							m_touch_button_anim.m_pos.Set( 15.0f , 125.0f , 0.0f ) ;
							
							//一連の処理で共通なのでフラグ保存
							m_touch_button_save = 1 ;
							return ;
						}
						else if( m_tutorial != 0 ){
							return ;
						}
						else if( m_materialcardbutton.isTouchUp( m_input ) == true )
						{
							m_touch_button_anim = new SpriteAnimeObject();
							m_touch_button_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/kyouka.bytes") ;
							m_touch_button_anim.ChangeSeq( 11 );
							m_touch_button_anim.m_pos.Set( 215.0f , 125.0f , 0.0f ) ;
						
							//一連の処理で共通なのでフラグ保存
							m_touch_button_save = 2 ;
							return ;
						}
					}
					
 					//ＭＳ選択.
					if( m_touch_button_save == 1 ){
						m_touch_button_save = 0;
						
						if( m_tutorial == 0 ){
							StrengthenListObject_overlap	obj = new StrengthenListObject_overlap( m_manager, 
								true, 
								0, 
								StrengthenList.TAG.MS, 
								m_deliveryCardList, 
								m_tutorial, 
								true ) ;
							// On a new base, all nine slots are reset and the base goes in slot 0.
							// Thumbnails, cost and both button flags are recomputed, and the
							// super-limit-break check follows. Both auto-fill lists then run
							// without rebuilding thumbnails, only so that they can switch their
							// flag off when they find no candidate. The material slots they fill
							// are cleared again right after.
							obj.obj.setCBBaseCard( delegate( string id )
							{
								if( id != "-1" )
								{
									m_deliveryCardList.Clear() ;
									for( int n = 0 ; n < 9 ; n ++ )
									{
										m_deliveryCardList.Add( "-1" );
									}
									
									m_deliveryCardList[0] = id ;
									m_baseCardObj = MSObject.createObject( m_deliveryCardList[0] );
									createMaterialCard();
									getNeedCapital();
									//限界が上がっていても進行可能な素材があったらリミットブレーク生成ボタン有効化
									if(limitbreakCheck()){
										// limitbreakCheck reads m_baseCardObj, so the base object
										// must be replaced before this call.
										m_limitFlag = true;
									}
									else{
										m_limitFlag = false;
									}
									
									//おすすめリスト生成ボタン有効化
									if(choiceCheck()){
										m_choiceFlag = true;
									}
									else{
										m_choiceFlag = false;
									}
									
									m_SLBFlag = false;
									MSObject	workMS	= MSObject.createObject( m_deliveryCardList[0] );
									// A super limit break removes the normal limit-break menu and
									// rechecks the recommend flag.
									if( workMS != null && m_tutorial == 0 && GameParameter.isSuperLimitBreak( workMS.getRarity(), workMS.getLevelcap() ) ){	//スーパーリミットブレークが出来る
										m_SLBFlag = true ;
										m_limitFlag = false ;	//リミットブレークメニューは無くす
										//おすすめリスト生成ボタン有効化
										if(choiceCheck()){
											m_choiceFlag = true;
										}
										else{
											m_choiceFlag = false;
										}
									}
									
									
									choiceMaterialList( 0, false );
									limitbreakMaterialList( false );
									
									for( int c = 1 ; c < 9 ; c++ )
									{
										m_deliveryCardList[c] = "-1";
									}
									
									// Zero makes the cost read 0 rather than "-" now that a base
									// is chosen.
									m_capital = 0 ;
								}
							} ) ;
							
							MenuScene.m_instance.addGGeneObject( obj ) ;
						}
						else{
							m_main_finger_on = false ;
							
							StrengthenListObject	obj	= StrengthenListObject.createObject( m_manager, 
								true, 
								0, 
								StrengthenList.TAG.MS, 
								m_deliveryCardList, 
								m_tutorial )  ;
							// The tutorial callback only replaces the base and leaves the
							// materials alone. At step 3 the list is left to its own end check and
							// the step moves to 4; otherwise the list is dropped at once.
							obj.setCBBaseCard( delegate( string id )
							{
								if( id != "-1" )
								{
									m_deliveryCardList[0] = id ;
									m_baseCardObj = MSObject.createObject( m_deliveryCardList[0] );
									getNeedCapital();
								}
								
								//チュートリアル
								if( m_tutorial == 3 ){
									m_tutorial = 4 ;
								}
								else{
									m_forceList = null ;
								}
							} ) ;
							m_forceList = obj ;
						}
					}
					//強化素材.
					else if( m_touch_button_save == 2 ){
						m_touch_button_save = 0;
						if( m_tutorial == 0 ){
							StrengthenListObject_overlap	obj	= new StrengthenListObject_overlap( m_manager, 
								false, 
								1, 
								StrengthenList.TAG.MS, 
								m_deliveryCardList, 
								m_tutorial, 
								true ) ;
							obj.obj.setCBMaterialCard( delegate( List<string> idlist )
							{
								if( idlist != null )
								{
									// The returned list replaces the selection outright. The cost
									// is computed before the thumbnails and EXP are rebuilt, and
									// both read the new list.
									m_deliveryCardList = idlist ;
									getNeedCapital() ;
									createMaterialCard() ;
								}
							} ) ;
							MenuScene.m_instance.addGGeneObject( obj ) ;
							
						}
						else{
							StrengthenListObject	obj	= StrengthenListObject.createObject( m_manager, 
								false, 
								1, 
								StrengthenList.TAG.MS, 
								m_deliveryCardList, 
								m_tutorial ) ;
							obj.setCBMaterialCard( delegate( List<string> idlist )
							{
								if( idlist != null )
								{
									m_deliveryCardList = idlist ;
									getNeedCapital() ;
									createMaterialCard() ;
								}
								
								//チュートリアル
								if( m_tutorial == 1 ){
									m_tutorial = 2 ;
								}
								else{
									m_forceList = null ;
								}
							} ) ;
							m_forceList = obj ;
						}
					}
				break;
				
				
				
//-------------------------------------------------------------------------

				//===========================================================
				//終了.
				//===========================================================
				case 3:
					// Exit takes two frames: 3 steps to 4, and 4 pops the scene.
					dni = 4;
				break;
				
				
				
				//===========================================================
				//終了.
				//===========================================================
				case 4:
					// dni goes back to 0 so that a later visit restarts from warm-up.
					m_manager.popScene( 1 ) ;
					dni = 0;
				break;
				
				
//-------------------------------------------------------------------------
				
				//===========================================================
				//コーションメッセージ
				//===========================================================
				case 20:
					// Only the dialog runs here; its button delegates move dni on.
					m_caution.main(m_input);
				break;
				
				
				
				//===========================================================
				//コーション
				//===========================================================
				//はい
				case 21:
					// A confirmed strengthen moves the tutorial to step 8, which the detail view
					// in state 50 waits for.
					if( m_tutorial != 0 ){
						m_tutorial = 8 ;
					}
					
					createMaterialCard() ;
					// The snapshot must be taken before endSave, because endSave or the add-call
					// success callback writes the new level cap and EXP into m_baseCardObj.
					m_baseCardObjBefore = MSObject.createObject(m_baseCardObj.getSeverItemID()) ;
					m_baseCardObjBefore.noLink() ;
					// Limit breaks are rolled once here, never under a super limit break, and are
					// dropped when the cap is already at its maximum. Otherwise they are clipped
					// so the cap cannot pass the maximum. For example, with maximum 4, cap 3 and 2
					// breaks rolled, work is 5, so m_break_num = 2 - (5 - 4) = 1.
					int	limitBreak = ( ( m_SLBFlag == true ) ? ( 0 ) : ( getLimitBreak() ) );
					if( GameParameter.getLimitBreakMax( m_baseCardObj.getRarity(), m_baseCardObj.getLevelcap() ) <= m_baseCardObj.getLevelcap() ){
						limitBreak = 0;
					}
					int	work	= m_baseCardObj.getLevelcap() + limitBreak ;
					if( work >= GameParameter.getLimitBreakMax( m_baseCardObj.getRarity(), m_baseCardObj.getLevelcap() ) ){
						m_break_num	= limitBreak - ( work - GameParameter.getLimitBreakMax( m_baseCardObj.getRarity(), m_baseCardObj.getLevelcap() ) ) ;
					}
					else{
						m_break_num	= limitBreak ;
					}
					
					// dni is set to 99 first so that the network callbacks own the next move; in
					// dummy or tutorial mode endSave sets 30 straight away.
					dni = 99 ;
					endSave();
				break;
				
				
				
				//===========================================================
				//いいえ
				//===========================================================
				case 22:
					m_caution = null;
					dni = 2;
				break;
				
				
				
				//===========================================================
				//強化終了
				//===========================================================
				case 23:
				break;
				
				
				
				//===========================================================
				//強化終了マスター情報表示.
				//===========================================================
				case 24:
				{
					//送信データを初期化
					m_deliveryCardList.Clear();
					// After a strengthen the selection starts over with nine empty slots. Flags
					// and EXP are cleared, and capital is set to -1 so the cost reads "-". The
					// base is put back in slot 0 afterward.
					for(int i=0 ; i < 9 ; i++)
					{
						m_deliveryCardList.Add("-1");
					}
					m_runFlag = false ;
					m_limitFlag = false ;
					m_choiceFlag = false ;
					m_exp = 0;
					m_capital = -1 ;
					createMaterialCard();
					
					m_deliveryCardList[0] = m_baseCardObj.getSeverItemID();
					
					if(m_tutorial == 0)
					{	//拠点からの遷移の場合
						// A base already at its final level cannot be strengthened further.
						// numFlag picks the alternate centre button, and slot 0 is emptied so the
						// base is deselected when the detail view closes.
						int	numFlag = 0 ;
						{	//レベルが最大
							if( m_baseCardObj.getLevel() == GameParameter.getLimitLevel( m_baseCardObj.getRarity(), GameParameter.getLimitBreakMax( m_baseCardObj.getRarity(), m_baseCardObj.getLevelcap() ) ) ){
								numFlag = 1 ;
								m_deliveryCardList[0] = "-1";
							}
							//SLB可能で、かつ、レベルが最大
							else if( GameParameter.isSuperLimitBreak( m_baseCardObj.getRarity(), m_baseCardObj.getLevelcap() ) && m_baseCardObj.getLevel() == GameParameter.getLimitLevel( m_baseCardObj.getRarity(), m_baseCardObj.getLevelcap() ) ){
								numFlag = 1 ;
								m_deliveryCardList[0] = "-1";
							}
						}
						
						
						// マスター情報を表示する.
						DetaileTest3_ID	detaileTest3	= new DetaileTest3_ID(
							new Vector3(0.0f, 0.0f, -5.0f) /*位置*/,
							DetaileObject3.START.SLIDE_DOWN /*スタート*/,
							DetaileObject3.DATATYPE.INDEX_UNIT,
							m_baseCardObj.getSeverItemID() /*id*/,
							DetaileObject3.UP_BUTTON.END,
							( numFlag == 0 ) ? ( DetaileObject3.CENTER_BUTTON.CONTINUITY ) : ( DetaileObject3.CENTER_BUTTON.CONTINUITY2 ),
							null,
							delegate() /*キャンセル*/
							{
								// Runs when the detail view is dismissed. It recomputes the same
								// flags as choosing a new base, empties the material slots and
								// resets the cost. If slot 0 was emptied above, the base and all
								// three flags are cleared instead.
								MenuScene.m_instance.setFlickFlag( true ) ;
								m_capital	= 0 ;
								if(limitbreakCheck()){
									m_limitFlag = true;
								}else{
									m_limitFlag = false ;
								}
								//おすすめリスト生成ボタン有効化
								if(choiceCheck()){
									m_choiceFlag = true;
								}else{
									m_choiceFlag = false ;
								}
								m_SLBFlag = false;
								MSObject	workMS	= MSObject.createObject( m_deliveryCardList[0] );
								if( workMS != null && m_tutorial == 0 && GameParameter.isSuperLimitBreak( workMS.getRarity(), workMS.getLevelcap() ) ){	//スーパーリミットブレークが出来る
									m_SLBFlag = true ;
									m_limitFlag = false ;	//リミットブレークメニューは無くす
									//おすすめリスト生成ボタン有効化
									if(choiceCheck()){
										m_choiceFlag = true;
									}else{
										m_choiceFlag = false ;
									}
								}
								choiceMaterialList( 0, false );
								limitbreakMaterialList( false );
								for( int i = 1 ; i < 9 ; i ++ )
								{
									m_deliveryCardList[i]	= "-1" ;
								}
								m_capital	= 0 ;
								if( m_deliveryCardList[0]!="-1"){
									m_baseCardObj = MSObject.createObject(m_deliveryCardList[0]);
								}else{
									//ＭＳ選択が出来ない
									m_baseCardObj = null;
									m_SLBFlag = false;
									m_limitFlag = false ;
									m_choiceFlag = false ;
								}
								m_baseCardObjBefore = null;
							},
							delegate() /* ステータスウィンドウ */
							{
								// Same reset as the cancel delegate, run when the status window
								// path closes the view.
								MenuScene.m_instance.setFlickFlag( true ) ;
								m_capital	= 0 ;
								if(limitbreakCheck()){
									m_limitFlag = true;
								}else{
									m_limitFlag = false ;
								}
								//おすすめリスト生成ボタン有効化
								if(choiceCheck()){
									m_choiceFlag = true;
								}else{
									m_choiceFlag = false ;
								}
								m_SLBFlag = false;
								MSObject	workMS	= MSObject.createObject( m_deliveryCardList[0] );
								if( workMS != null && m_tutorial == 0 && GameParameter.isSuperLimitBreak( workMS.getRarity(), workMS.getLevelcap() ) ){	//スーパーリミットブレークが出来る
									m_SLBFlag = true ;
									m_limitFlag = false ;	//リミットブレークメニューは無くす
									//おすすめリスト生成ボタン有効化
									if(choiceCheck()){
										m_choiceFlag = true;
									}else{
										m_choiceFlag = false ;
									}
								}
								choiceMaterialList( 0, false );
								limitbreakMaterialList( false );
								for( int i = 1 ; i < 9 ; i ++ )
								{
									m_deliveryCardList[i]	= "-1" ;
								}
								m_capital	= 0 ;
								if( m_deliveryCardList[0]!="-1"){
									m_baseCardObj = MSObject.createObject(m_deliveryCardList[0]);
								}else{
									//ＭＳ選択が出来ない
									m_baseCardObj = null;
									m_SLBFlag = false;
									m_limitFlag = false ;
									m_choiceFlag = false ;
								}
								m_baseCardObjBefore = null;
							},
							1/*ボタン長さ*/,
							1/*ボタン高さ*/,
							0 /*戻り値*/,
							0 /*送信値*/,
							false,
							true,
							true/*もう一人のＭＳ*/
						);
						// Gives the view the pre-strengthen snapshot so it can show before and
						// after values.
						detaileTest3.setBeforeObjMS( m_baseCardObjBefore ) ;
						MenuScene.m_instance.addGGeneObject( detaileTest3 ) ;
						
						
						// The overlay is handled by the menu manager, so this screen goes straight
						// back to idle.
						dni = 2;
					}
					else
					{	//ヘルプからの遷移の場合
						
						// マスター情報を表示する.
						m_detaileObj = DetaileObject3.createObject(
							new Vector3(0.0f, 0.0f, -5.0f) /*位置*/,
							DetaileObject3.START.FADE /*スタート*/,
							DetaileObject3.DATATYPE.INDEX_UNIT,
							m_baseCardObj.getSeverItemID() /*id*/,
							DetaileObject3.UP_BUTTON.END,
							DetaileObject3.CENTER_BUTTON.TOP,
							null,
							delegate() {} /*キャンセル*/,
							null /*ステータスウィンドウ*/,
							1/*タブＮｏ*/,
							1/*レベル*/,
							0 /*挿入位置*/,
							0 /*表示状態*/,
							false,
							true
						);
						m_detaileObj.m_close.m_active = false ;
						m_detaileObj.fluctuationMSObject(m_baseCardObjBefore) ;
						dni = 50 ;
					}
					break;
				}
				
//-------------------------------------------------------------------------
				
				//===========================================================
				//演出前処理
				//===========================================================
				case 30:
					// Local bookkeeping after a confirmed strengthen. Material ids are recorded
					// first, because the lookups fail once the materials are removed from the
					// user's unit and option-part tables. The capital spent is then taken off the
					// local total.
					if( m_tutorial != 0 ){
						//強化した素材をテーブルに保存
						m_deliveryCardList_cardId.Clear() ;

						for( int i = 1 ; i < m_deliveryCardList.Count ; i ++ )
						{
							if( m_deliveryCardList[i] != "-1" )
							{
								UnitData unit	= GlobalDatas.m_userdata.searchItemIDUnitSaveData( m_deliveryCardList[i] ) ;
								if( unit != null ){
									m_deliveryCardList_cardId.Add( unit.id ) ;
								}
								else{
									// Any filled slot that is not a unit is treated as an option
									// part.
									m_deliveryCardList_cardId.Add( GlobalDatas.m_userdata.searchItemIDOpSaveData( m_deliveryCardList[i] ).id ) ;
								}
							}
						}
						
						
						//既存データの削除
						for( int i = 1 ; i < m_deliveryCardList.Count ; i ++ )
						{
							if( m_deliveryCardList[i] != "-1" )
							{
								//CHVとＭＳから
								UnitData	unit = GlobalDatas.m_userdata.searchItemIDUnitSaveData( m_deliveryCardList[i] ) ;
								if( unit != null ){
									GlobalDatas.m_userdata.m_units.Remove( unit ) ;
								}
								else{
									OpData		op   = GlobalDatas.m_userdata.searchItemIDOpSaveData( m_deliveryCardList[i] );
									GlobalDatas.m_userdata.m_ops.Remove(op) ;
								}
							}
						}
						
						//所持Capitalを自鯖データに減産
						GlobalDatas.m_userdata.m_capital -= m_capital ;
						
						//強化
						m_baseCardObj.setNowExp(m_baseCardObj.getNextExp()) ;
					}
					else{
						//強化した素材をテーブルに保存
						m_deliveryCardList_cardId.Clear() ;

						for( int i = 1 ; i < m_deliveryCardList.Count ; i ++ )
						{
							if( m_deliveryCardList[i] != "-1" )
							{
								UnitData unit	= GlobalDatas.m_userdata.searchItemIDUnitSaveData( m_deliveryCardList[i] ) ;
								if( unit != null ){
									m_deliveryCardList_cardId.Add( unit.id ) ;
									// Each consumed material is logged with its id and level, and
									// both log files are saved after the loop.
									LogManager.setLog( LogManager.TYPE.MS, unit.id, unit.level, 2, GameParameter.getTimeNow_string() ) ;
								}
								else{
									m_deliveryCardList_cardId.Add( GlobalDatas.m_userdata.searchItemIDOpSaveData( m_deliveryCardList[i] ).id ) ;
									LogManager.setLog( LogManager.TYPE.OP, GlobalDatas.m_userdata.searchItemIDOpSaveData( m_deliveryCardList[i] ).id, 0, 2, GameParameter.getTimeNow_string() ) ;
								}
							}
						}
						LogManager.save_file( LogManager.TYPE.MS ) ;
						LogManager.save_file( LogManager.TYPE.OP ) ;
						
						//素材のロック解除
						for( int i = 1 ; i < m_deliveryCardList.Count ; i ++ )
						{
							if( m_deliveryCardList[i] != "-1" )
							{
								// Each material is unlocked before it is removed from the local
								// tables.
								GlobalDatas.m_userdata.lock_release_ms( m_deliveryCardList[i] ) ;
								
								//CHVとＭＳから
								UnitData	unit = GlobalDatas.m_userdata.searchItemIDUnitSaveData( m_deliveryCardList[i] ) ;
								if( unit != null ){
									GlobalDatas.m_userdata.m_units.Remove( unit ) ;
								}
								else{
									OpData		op   = GlobalDatas.m_userdata.searchItemIDOpSaveData( m_deliveryCardList[i] );
									GlobalDatas.m_userdata.m_ops.Remove(op) ;
								}
							}
						}
						
						//所持Capitalを自鯖データに減産
						GlobalDatas.m_userdata.m_capital -= m_capital ;
					}
					
					// Runs for both branches and unlocks every filled material slot once more.
					for( int i = 1 ; i < m_deliveryCardList.Count ; i ++ ){
						if( m_deliveryCardList[i] != "-1" ){
							GlobalDatas.m_userdata.lock_release_ms( m_deliveryCardList[i] ) ;
						}
					}
					
					//次のシーンへ
					m_strengthen_animObj = new StrengtheningAnimObject( m_baseCardObjBefore, m_baseCardObj, m_deliveryCardList_cardId.ToArray() ) ;
					m_deliveryCardList_cardId.Clear() ;
					dni = 31 ;
				break;
				
				//===========================================================
				//演出
				//===========================================================
				case 31:
					// When the animation ends, the result dialog opens, and its close moves dni to
					// 24.
					if( m_strengthen_animObj != null )
					{
						m_strengthen_animObj.main(m_input);
					}

					if(m_strengthen_animObj.isEnd())
					{
						m_strengthen_animObj = null;
						setCautionSingle();
						dni = 20;
					}
				break;
//-------------------------------------------------------------------------

 				//===========================================================
				//マスター情報
				//===========================================================
				case 50:
					// Waits for the tutorial detail object; state 24 creates it in the same frame.
					if(m_detaileObj == null){
						break ;
					}
					
					//バックキーで抜ける
					m_detaileObj.exec(m_input, (m_tutorial == 0) ? (false) : (true));
					// In the tutorial nothing else happens until the opening move ends. The first
					// pass at step 8 moves the tutorial to step 9 and stops for that frame.
					if( m_tutorial != 0 ){
						if( m_detaileObj.getInitMoveEnd() == false ){
							break ;
						}
						
						if( m_tutorial == 8 ){
							m_tutorial = 9 ;
							break ;
						}
					}
					// When the view closes, a base that can no longer be strengthened is cleared,
					// and the screen returns to idle.
					if( m_detaileObj.endCheck() == true ){
						m_detaileObj = null;
						
						//ＭＳ選択が出来ない
						if( m_deliveryCardList[0] == "-1" ){
							m_baseCardObj			= null ;
							m_baseCardObjBefore		= null ;
						}
						
						dni = 2 ;
					}
				break;
			}
			
			// Reached only on frames that were not cut short by an early return above.
			foreach( SpriteAnimeObject obj in m_listAnimObj )
			{
				if( obj == null )
				{
					continue;
				}

				obj.Update();
			}
			
			//チュートリアル
			if(m_tutorial != 0){
				// Tutorial rules: the run button needs a base and slot 1, and the recommend button
				// needs only a base. The return skips the normal limit-button painting.
				if( m_deliveryCardList[0] == "-1" || m_deliveryCardList[1] == "-1" ){     m_runbutton.m_object.color			= new SpriteAnimetion.Color( 64.0f, 64.0f, 64.0f, 255.0f ) ;     m_runFlag = false ; }else{     m_runbutton.m_object.color			= new SpriteAnimetion.Color( 255.0f, 255.0f, 255.0f, 255.0f ) ;     m_runFlag = true ; }
				if( m_deliveryCardList[0] == "-1" ){     m_choiceFlag = false ;     m_choicebutton.m_object.color			= new SpriteAnimetion.Color( 64.0f, 64.0f, 64.0f, 255.0f ) ; }else{     m_choiceFlag = true ;     m_choicebutton.m_object.color			= new SpriteAnimetion.Color( 255.0f, 255.0f, 255.0f, 255.0f ) ; }
				if( m_deliveryCardList[0] == "-1" ){     m_materialcardbutton.m_active = false ; }else{     m_materialcardbutton.m_active = true ; }
				return ;
			}
			
			//ボタン有効化.
			if( m_deliveryCardList[0] == "-1" || m_deliveryCardList[1] == "-1" ){			m_runbutton.m_object.color				= new SpriteAnimetion.Color( 64.0f, 64.0f, 64.0f, 255.0f ) ;			m_runFlag	= false ;			}
			else{			m_runbutton.m_object.color				= new SpriteAnimetion.Color( 255.0f, 255.0f, 255.0f, 255.0f ) ;			m_runFlag	= true ;			}
			// Only the tint follows the flags here; the touch checks in state 2 test the flags
			// themselves.
			if( m_limitFlag == true ){		m_limitbreakbutton.m_object.color		= new SpriteAnimetion.Color( 255.0f, 255.0f, 255.0f, 255.0f ) ;			}
			else{        					m_limitbreakbutton.m_object.color		= new SpriteAnimetion.Color( 64.0f, 64.0f, 64.0f, 255.0f ) ;			}
			if( m_choiceFlag == true ){		m_choicebutton.m_object.color			= new SpriteAnimetion.Color( 255.0f, 255.0f, 255.0f, 255.0f ) ;			}
			else{        					m_choicebutton.m_object.color			= new SpriteAnimetion.Color( 64.0f, 64.0f, 64.0f, 255.0f ) ;			}
			if( m_deliveryCardList[0] == "-1"){				m_materialcardbutton.m_active = false ;			}else{				m_materialcardbutton.m_active = true ;			}
		}
		
		/// <summary>
		/// The screen draws first. When a forced list is open, pending text is flushed, depth is
		/// cleared, a translucent full-screen quad dims the screen and the list is drawn on top.
		/// </summary>
		public override void draw()
		{
			// 描画.
			if( m_draw != null )
			{
				m_draw();
			}
			//汎用リスト.
			if( m_forceList != null ){
				IRes2DManager.textBufferDraw() ;
				IRes2DManager.clearDepth( 0.0f, 0.0f, 720.0f, 480.0f, 100.0f ) ;
				IRes2DManager.drawSprite( System.String.Empty, 0.0f, 0.0f, 720.0f, 480.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.75f, 0.0f, 0.0f, 1.0f, 1.0f ) ;
				m_forceList.draw() ;
			}
		}
		
		private void drawFunc(){
			//演出中は他描画なし
			if( m_strengthen_animObj != null )
			{
				m_strengthen_animObj.draw();
				return ;
			}
		
		
			//背景.
			IRes2DManager.drawSprite( GameResourcesRoot.TEXTURE_PATH + "bg/bg_kyouka.png", 0.0f, 0.0f, 720.0f, 480.0f, 0.0f, Matrix44.createTranslate( 0.0f, 0.0f, 10.0f ), 0.5f, 0.5f, 0.5f, 1.0f, 0.0f, 0.0f, 1.0f, 1.0f );
			//枠
			m_listAnimObj[0].Draw();
			m_listAnimObj[1].Draw();
			//所持Capital
			IRes2DManager.drawText("所持CAPITAL：", 402.0f, 26.0f, 0.0f, new Color(0.0f,0.0f,0.0f), 12, 12.0f, TextAnchor.MiddleLeft ) ;
			IRes2DManager.drawText("所持CAPITAL：", 400.0f, 24.0f, 0.0f, new Color(1.0f,1.0f,1.0f), 12, 12.0f, TextAnchor.MiddleLeft ) ;
			IRes2DManager.drawText(GlobalDatas.m_userdata.m_capital.ToString(),702.0f, 26.0f, 0.0f, new Color(0.0f,0.0f,0.0f), 12, 12.0f, TextAnchor.MiddleRight ) ;
			IRes2DManager.drawText(GlobalDatas.m_userdata.m_capital.ToString(),700.0f, 24.0f, 0.0f, new Color(1.0f,1.0f,1.0f), 12, 12.0f, TextAnchor.MiddleRight ) ;
			m_main_anim.Draw() ;
			
			
			//ＭＳ情報.
			if( m_baseCardObj != null )
			{
				IRes2DManager.drawSprite( GameParameter.createUnitCardPath( m_baseCardObj.getID() ), 0.0f, 0.0f, 146.0f, 207.0f, 0.0f, Matrix44.createTranslate(19.0f, 126.0f, 0.0f), 0.5f, 0.5f, 0.5f, 1.0f, 0.0f, 0.0f, 1.0f, 1.0f );
			}
			else
			{
				// Without a base, a label is centred in the empty panel, scaled to fit 145 px.
				float	wide	= IRes2DManager.getStringSafeSize_Width( "ＭＳ選択", 10.0f, 145.0f ) ;
				IRes2DManager.drawText("ＭＳ選択", 90.0f, 210.0f, 0.0f, new Color(1.0f,1.0f,1.0f,1.0f), wide, 10.0f, TextAnchor.UpperCenter ) ;
			}
			
			
			//オーバー
			if( m_capital > GlobalDatas.m_userdata.m_capital ){
				IRes2DManager.drawText(m_capital == -1 ? "-" : m_capital.ToString(),508.0f, 356.0f, 0.0f, new Color(1.0f,0.0f,0.0f), 10, 10.0f, TextAnchor.UpperRight ) ;
			}else{
				IRes2DManager.drawText(m_capital == -1 ? "-" : m_capital.ToString(),508.0f, 356.0f, 0.0f, new Color(0.0f,0.0f,0.0f), 10, 10.0f, TextAnchor.UpperRight ) ;
			}
			
			//キャンペーンアニメ
			if( m_campaign_strengthening_flag == true |
				m_campaign_limit_flag == true			){
				if( m_campaign_anim != null ){
					m_campaign_anim.Update() ;
					m_campaign_anim.Draw() ;
				}
			}
			
			//指南ウィンドウ
			if( m_guideObj != null )
			{
				m_guideObj.draw() ;
			}
			
			
			//素材選択情報
			ThumbnailObject.updateAnimetion() ;
			foreach( ThumbnailObject obj in m_thumbnailObj )
			{
				if( obj == null ){	continue ;	}
				obj.draw() ;
				obj.drawIcon() ;
			}
			
			// A dark translucent rectangle covers the material grid until a base is chosen.
			if( m_deliveryCardList[0] == "-1" ){
				IRes2DManager.drawSprite( System.String.Empty, 0.0f, 0.0f, 388.0f, 206.0f, 0.0f, Matrix44.createTranslate( 218.0f, 128.0f, 0.0f ), 0.0f, 0.0f, 0.0f, 0.7f, 0.0f, 0.0f, 1.0f, 1.0f );
			}
			
			
			//リミットブレーク成功チェックアニメーション
			if( isLimitBreak() && m_limit_break_chance != null )
			{
				m_limit_break_chance.Update() ;
				m_limit_break_chance.Draw() ;
			}
			
			//アニメーション
			if( m_baseCardObj == null ){
				m_push_anim.Update() ;
				m_push_anim.Draw( Matrix44.createTranslate( 95.0f , 185.0f , 0.0f ) ) ;
			}
			else if( m_deliveryCardList[1] == "-1" ){
				m_push_anim.Update() ;
				m_push_anim.Draw( Matrix44.createTranslate( 410.0f , 245.0f , 0.0f ) ) ;
			}
			
			
			//項目ボタン
			m_runbutton.draw() ;
			m_limitbreakbutton.draw() ;
			m_choicebutton.draw() ;
			m_returnbutton.draw() ;
			
			
			// アニメーション.
			if( m_rare_anim != null ){
				IRes2DManager.textBufferDraw() ;
				IRes2DManager.clearDepth( 0.0f, 0.0f, 720.0f, 960.0f, 500.0f ) ;
				
				m_rare_anim.Update() ;
				m_rare_anim.Draw() ;
			}
			
			
			// アニメーション.
			if( m_touch_button_anim != null ){
				m_touch_button_anim.Update() ;
				m_touch_button_anim.Draw() ;
			}
			
			
			//ＭＳ詳細
			if(m_detaileObj != null){
				IRes2DManager.textBufferDraw() ;
				IRes2DManager.clearDepth( 0.0f, 0.0f, 720.0f, 480.0f, 100.0f ) ;
				IRes2DManager.drawSprite( System.String.Empty, 0.0f, 0.0f, 720.0f, 480.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.75f, 0.0f, 0.0f, 1.0f, 1.0f ) ;
				m_detaileObj.draw(0);
			}

			
			// The caution dialog draws last so it covers everything.
			if( m_caution != null ){			m_caution.draw() ;		}
		}
		
		public override void restart() { } // 復帰時処理.
		public override void exit() { }  // 終了解放.
		
		
		//EN画面不要になったのでfalse
		public override bool isDrawEN() {
			return false ;
		}
		public override bool isDrawGuide() { return false; }   // ガイド・ヴィジュアル描画.
		
		
		
		
		
		
		
		
		/// <summary>
		/// In the normal flow, "yes" starts a new campaign query with recovery 2 and end 21, then
		/// parks dni at 99. Case 21, which rolls limit breaks with m_campaign_limit, therefore runs
		/// only after that query succeeds, and an error returns to idle. In the tutorial, "yes"
		/// goes straight to 21. "No" always goes to 22.
		/// </summary>
		public void setCaution(IResFontSystem.IResStringData[] message, string capital = "" ){
			if(m_tutorial == 0) 
			//強化実行前にデータの整合性チェックを行わせる
			m_caution = CautionObject.createYesNoObject( delegate(){	dni = 21 ;		m_caution = null ;
													m_manager.connectStart( new NetworkThreadObject[]{ createCampaignStateThread( NetworkSetting.IS_DUMMY_CONNECT_UNITSTRENGTHEN, 2, 21 ) } ) ;
													dni = 99 ;	} , 
									delegate(){   dni = 22 ; m_caution = null ;	} ,
									message)  ;
			else 
			m_caution = CautionObject.createYesNoObjectTutorial( delegate(){	dni = 21 ;		m_caution = null ;	} , 
									delegate(){   dni = 22 ; m_caution = null ;	} ,
									message)  ;
		}
		/// <summary>
		/// Result notice that shows the capital left after spending. Closing it moves to state 24.
		/// </summary>
		public void setCautionSingle()
		{
			IResFontSystem.IResStringData[]	message = new IResFontSystem.IResStringData[]{
					GameParameter.T( "強化を行いました。\n",		1.0f,	Color.black ),
					GameParameter.T( GlobalDatas.m_userdata.m_capital.ToString(),	1.0f,	Color.red ),
					GameParameter.T( "CAPITAL",				1.0f,	Color.black ),
			} ;
			
			m_caution = CautionObject.createCheckBoxObject( delegate(){ dni = 24; m_caution = null; }, message ) ;
		}

		/// <summary>
		/// Shortage notice; closing it goes to state 22, which returns to idle.
		/// </summary>
		public void setCautionSingle2(){
			IResFontSystem.IResStringData[]	message = new IResFontSystem.IResStringData[]{
					GameParameter.T( "CAPITALが不足しています。",		1.0f,	Color.black ),
			} ;
			
			m_caution = CautionObject.createCheckBoxObject( delegate(){ dni = 22; m_caution = null; }, message ) ;
		}
		
		/// <summary>
		/// Abnormal-data notice. Closing it replaces the scene stack with the save-data loading
		/// scene.
		/// </summary>
		public void setCautionSingle3(){
			IResFontSystem.IResStringData[]	message = new IResFontSystem.IResStringData[]{
					GameParameter.T( "異常なデータを検知したため拠点TOPに戻ります。",		1.0f,	Color.black ),
			} ;
			
			m_caution = CautionObject.createCheckBoxObject( delegate(){ m_manager.clearAddScene( new MenuScene.MenuSubScene[]{ new LoadSaveDataScene( m_manager, null ) } ); m_caution = null; }, message ) ;
		}
		
		
		
		
		
		
		
		/// <summary>
		/// Rebuilds the eight material thumbnails from slots 1 to 8 and sums m_exp. Thumbnails are
		/// laid out in four columns 95 px apart and two rows 98 px apart; slot index i = 5 lands at
		/// (224 + 1*95, 135 + 1*98) = (319, 233).
		/// </summary>
		public void createMaterialCard()
		{
			m_exp = 0;
			m_thumbnailObj.Clear();
			m_rare_anim = null;
			
			MSObject	baseCard	= MSObject.createObject( m_deliveryCardList[0] );
			for( int i = 0 ; i < ListViweMax ; i ++ )
			{
				//素材カードを選択している
				if( m_deliveryCardList[i+1] != "-1" )
				{
					//0になっているのは不具合なので OP or MSにほぼあてはまるくるのでOP or MSの構造体を作成
					int	cardExp	= 0 ;
					
					// Each slot is first read as an option part, and a master id of 0 means it is
					// a unit instead.
					OpObject	opCard	= OpObject.createObject( m_deliveryCardList[i+1] );
					if( opCard.getID() != 0 )
					{//オプションパーツ
						ThumbnailObject		thumbnailObj= ThumbnailObject.createObject( GameParameter.createOptionPartThumbnailPath(opCard.getID(), false), false, 0 );
						thumbnailObj.m_pos				= new Vector2( (224 + i%4*95), (135 + i/4*98) );
						if( m_SLBFlag == false ){
							thumbnailObj.addBreakRateIcon( opCard.getLimitbreak() ) ;
						}
						m_thumbnailObj.Add( thumbnailObj );
						
						cardExp	= opCard.getExp();
	 				}
					else
					{//機体
						MSObject	msCard	= MSObject.createObject( m_deliveryCardList[i+1] );
						
						ThumbnailObject		thumbnailObj		= ThumbnailObject.createObject( GameParameter.createUnitThumbnailPath(msCard.getID(), false), false, 0 );
						thumbnailObj.m_pos		= new Vector2( (224 + i%4*95), (135 + i/4*98) );
						thumbnailObj.addLvIcon( msCard.getLevel() ) ;
						
						// Unit EXP is rarity points + level*10 + cost*10. With 100 rarity points,
						// level 3 and cost 5 this gives 100 + 30 + 50 = 180, doubled to 360 when
						// the material shares the base's series.
						cardExp	= GameParameter.getRarityPoint( msCard.getRarity() ) + msCard.getLevel()*10 + msCard.getCost()*10 ;
						// Ids are compared after integer division by 100, so ids that differ only
						// in their last two digits count as the same series.
						if( baseCard.getID() / 100 == msCard.getID() / 100 ){
							cardExp	= (int)( cardExp * 2.0f ) ;
							if( m_SLBFlag == false ){
								thumbnailObj.addBreakRateIcon( (int)GameParameter.getLimitBreakProbability( msCard.getRarity(), 0 ) ) ;
							}
						}
						
						
						m_thumbnailObj.Add( thumbnailObj ) ;
						
						//レア以上
						if( m_rare_anim == null && msCard.getRarity() >= 3 ){
							m_rare_anim = new SpriteAnimeObject();
							m_rare_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/rare.bytes") ;
							m_rare_anim.ChangeSeq( 0 ) ;
							m_rare_anim.m_pos.Set( 0.0f , 0.0f , -5.0f ) ;
						}
					}
					
					// Each material is rounded up separately. For example, 360 EXP with campaign
					// 1.5 gives 540, and under a super limit break with a factor of 1.2 it gives
					// 648.
					if( m_SLBFlag != false ){
						float	work	= DataBaseLimitBreak.getExpValue( 0, baseCard.getID() ) ;
						m_exp	+= IRes.Math.Common.CEILING( (float)cardExp*m_campaign_exp*work ) ;
					}
					else{
						m_exp	+= IRes.Math.Common.CEILING( (float)cardExp*m_campaign_exp ) ;
					}
				}
				else
				{
					// Empty slots show the blank thumbnail for unit id 0.
					ThumbnailObject		thumbnailObj		= ThumbnailObject.createObject( GameParameter.createUnitThumbnailPath(0, false), false, 0 );
					thumbnailObj.m_pos				= new Vector2( (224 + i%4*95), (135 + i/4*98) );
					m_thumbnailObj.Add( thumbnailObj );
				}
			}
		}
		
		//おすすめリスト取得
		public void choiceMaterialList( byte tutorial = 0, bool no_createlist = true ){
			List<MSObject>	ms_list = new List<MSObject>();
			for(int i = 0 ; i < GlobalDatas.m_userdata.m_units.Count ; i++)
			{
				
				if( GlobalDatas.m_userdata.m_units[i].id != 0 ){
					
					if( m_baseCardObj != null && m_baseCardObj.getSeverItemID() == GlobalDatas.m_userdata.m_units[i].item_id ){	//同一ＩＤをはじく
						continue ;
					}
					if( MSObject.createObject(GlobalDatas.m_userdata.m_units[i].item_id).getLevel() >= 2 ){		//レベル２以上はじく
						continue ;
					}
					
					if( MSObject.createObject(GlobalDatas.m_userdata.m_units[i].item_id).getRarity() >= 3 ){		//レアリティ４以上はじく
						continue ;
					}
					
					//強化限界まで育っていたらリストを押し出す つまり何もしない
					if( m_SLBFlag == true ){
						// When the base has reached its final level, the method returns before the
						// slots are cleared, so the selection and flags are left unchanged.
						if( m_baseCardObj.getLevel() == GameParameter.getLimitLevel( m_baseCardObj.getRarity(), GameParameter.getLimitBreakMax( m_baseCardObj.getRarity(), m_baseCardObj.getLevelcap() ) ) ){
							return ;
						}
					}
					else{
						// When the base is at its current cap level and past the base limit, only
						// same-series units are kept, since those alone can raise the cap.
						if( m_baseCardObj.getLevel() >= GameParameter.getLimitLevel( m_baseCardObj.getRarity(), 0 ) && 
							m_baseCardObj.getLevel() == GameParameter.getLimitLevel( m_baseCardObj.getRarity(), m_baseCardObj.getLevelcap() ) ){		//キャラが上限に達した場合は別キャラのみ追加
							MSObject	workObj = MSObject.createObject(GlobalDatas.m_userdata.m_units[i].item_id) ;
							if( m_baseCardObj.getID() / 100 != workObj.getID() / 100 ){
								continue ;
							}
						}
						if( m_baseCardObj.getLevel() == GameParameter.getLimitLevel( m_baseCardObj.getRarity(), GameParameter.getLimitBreakMax( m_baseCardObj.getRarity(), 0 ) ) ){		//通常最終形態はリストを押し出す
							return ;
						}
						// In the tutorial only the designated tutorial material qualifies.
						if( tutorial != 0 && GlobalDatas.m_userdata.m_units[i].id != TutorialStrengthenListMS.m_matetial_card_id ){
							continue ;
						}
					}
					
					ms_list.Add(MSObject.createObject(GlobalDatas.m_userdata.m_units[i].item_id));
					
				}
			}
			
			SortObject.SortOregin(ms_list,0);
			
			//選択をクリア
			for(int i = 1 ; i < m_deliveryCardList.Count;i++)
			{
				m_deliveryCardList[i] = "-1";
			}
			
			// Filling starts at 1 because slot 0 holds the base.
			int count = 1;
			for(int i = 0 ; i < ms_list.Count;i++)
			{
				//௯カテゴリー.
				if( GlobalDatas.m_userdata.forceCheck( ms_list[i].getSeverItemID(), -1 ) == true ){
					continue ;
				}
				//ロック状態
				if(ms_list[i].isLock() == true){
					continue ;
				}
				//κカテゴリー.
				if( GameParameter.isItemStatus( 0, ms_list[i].getSeverItemID() ) == true ){
					continue ;
				}
				
				m_deliveryCardList[count] = ms_list[i].getSeverItemID();
				// The cost is recomputed after each addition. If it passes the owned capital, that
				// material is removed and filling stops. With 3000 owned and 1000 per unit
				// material, three materials are kept and the fourth (4000) is removed.
				getNeedCapital();
				
				if( GlobalDatas.m_userdata.m_capital < m_capital )
				{
					m_deliveryCardList[count] = "-1";
					break ;
				}
				
				count++;
				
				// A count of 9 means slots 1 to 8 are full.
				if(count >= 9)
				{
					break;
				}
			}
			
			//チュートリアル用
			if( tutorial != 0 ){
				createMaterialCard();
				return ;
			}
			
			// With no candidate placed, the recommend button is disabled.
			if(m_deliveryCardList[1] == "-1" )
			{
				m_choiceFlag = false ;
			}
			// The cost is reset to 0, so callers must run getNeedCapital afterwards to show the
			// real cost.
			m_capital = 0 ;
			
			if( no_createlist == true ){
				createMaterialCard() ;
			}
		}
		
		//リミットブレークリスト取得
		public void limitbreakMaterialList(bool no_createlist = true){
			if( m_baseCardObj == null )		return ;
			
			List<MSObject>	ms_list = new List<MSObject>();
			
			for(int i = 0 ; i < GlobalDatas.m_userdata.m_units.Count ; i++)
			{
				if( GlobalDatas.m_userdata.m_units[i].id != 0 ){
					
					if( m_baseCardObj != null && m_baseCardObj.getSeverItemID() == GlobalDatas.m_userdata.m_units[i].item_id ){	//同一ＩＤをはじく
						continue ;
					}
					if( MSObject.createObject(GlobalDatas.m_userdata.m_units[i].item_id).getLevel() >= 2 ){		//レベル２以上はじく
						continue ;
					}
					
					if( MSObject.createObject(GlobalDatas.m_userdata.m_units[i].item_id).getRarity() >= 5 ){		//レアリティ５以上はじく
						continue ;
					}
					MSObject	workObj = MSObject.createObject(GlobalDatas.m_userdata.m_units[i].item_id) ;
					if( m_baseCardObj.getID() / 100 != workObj.getID() / 100 ){		//同一キャラ以外はじく
						continue ;
					}
					
					ms_list.Add(MSObject.createObject(GlobalDatas.m_userdata.m_units[i].item_id));
					
				}
			}
			
			SortObject.SortOregin(ms_list,0);
			
			//選択をクリア
			for(int i = 1 ; i < m_deliveryCardList.Count;i++)
			{
				m_deliveryCardList[i] = "-1";
			}
			
			
			int count = 1;
			for(int i = 0 ; i < ms_list.Count;i++)
			{
				//௯カテゴリー.
				if( GlobalDatas.m_userdata.forceCheck( ms_list[i].getSeverItemID(), -1 ) == true ){
					continue ;
				}
				//ロック状態はじく
				if(ms_list[i].isLock() == true){
					continue ;
				}
				
				//κカテゴリー.
				if( GameParameter.isItemStatus( 0, ms_list[i].getSeverItemID() ) == true ){
					continue ;
				}
				
				m_deliveryCardList[count] = ms_list[i].getSeverItemID();
				getNeedCapital();
				
				if( GlobalDatas.m_userdata.m_capital < m_capital )
				{
					m_deliveryCardList[count] = "-1";
					break ;
				}
				
				count++;
				
				if(count >= 9)
				{
					break;
				}
			}

			// Option parts are added only while slots remain.
			if(count != 9){
				List<OpObject>	op_list = new List<OpObject>();
				
				for(int i = 0 ; i < GlobalDatas.m_userdata.m_ops.Count ; i++)
				{
					if( GlobalDatas.m_userdata.m_ops[i].id != 0 ){
						if(GlobalDatas.m_userdata.m_ops[i].id == 10000134 || 
						GlobalDatas.m_userdata.m_ops[i].id == 10000135 || 
						GlobalDatas.m_userdata.m_ops[i].id == 10000136 )
						{
							op_list.Add(OpObject.createObject(GlobalDatas.m_userdata.m_ops[i].item_id));
						}
					}
				}
				SortObject.SortLimitBreak(op_list,0);
				
				for(int i = 0 ; i < op_list.Count ; i++)
				{
					//௯カテゴリー.
					if( GlobalDatas.m_userdata.forceCheck( op_list[i].getSeverItemID(), -1 ) == true ){
						continue ;
					}
					//粒子砲ユニットレベルＵＰ
					if( op_list[i].getID() == 10000115 ){
						continue ;
					}
					//EXP等
					if( GameParameter.isItemStatus( 3, op_list[i].getSeverItemID() ) == true ){
						continue ;
					}
					
					m_deliveryCardList[count] = op_list[i].getSeverItemID();
					getNeedCapital();
					
					if( GlobalDatas.m_userdata.m_capital < m_capital )
					{
						m_deliveryCardList[count] = "-1";
						break ;
					}
					
					count++;
					
					if(count >= 9)
					{
						break;
					}
				}
			}
			
			// With no material placed, the limit-break button is disabled.
			if(m_deliveryCardList[1] == "-1" )
			{
				m_limitFlag = false ;
			}
			m_capital = 0 ;
			
			if( no_createlist == true ){
				createMaterialCard() ;
			}
		}
		
		//おすすめリスト取得に必要な素材作成
		public bool choiceCheck(){
			if( m_baseCardObj == null )		return false ;
			
			for(int i = 0 ; i < GlobalDatas.m_userdata.m_units.Count ; i++)
			{
				if( GlobalDatas.m_userdata.m_units[i].id != 0 ){
					//௯カテゴリー.
					if( GlobalDatas.m_userdata.forceCheck( GlobalDatas.m_userdata.m_units[i].item_id, -1 ) == true ){
						continue ;
					}
					// Units locked through lock_flag or flagged by status are skipped, in addition
					// to the filters choiceMaterialList uses.
					if(GlobalDatas.m_userdata.m_units[i].lock_flag == 1 ){			//リビルドのロックを考慮
						continue ;
					}
					
					if( GameParameter.isCheck( GlobalDatas.m_userdata.m_units[i].status ) == true ){
						continue ;
					}
					
					if( MSObject.createObject(GlobalDatas.m_userdata.m_units[i].item_id).getLevel() >= 2 ){		//レベル２以上はじく
						continue ;
					}
					
					if( m_baseCardObj != null && m_baseCardObj.getSeverItemID() == GlobalDatas.m_userdata.m_units[i].item_id ){	//同一ＩＤをはじく
						continue ;
					}
					if( MSObject.createObject(GlobalDatas.m_userdata.m_units[i].item_id).getRarity() >= 3 ){		//レアリティ４以上はじく
						continue ;
					}
					
					//強化限界まで育っていたらリストを押し出す つまり何もしない
					if( m_SLBFlag != false ){
						if( m_baseCardObj.getLevel() == GameParameter.getLimitLevel( m_baseCardObj.getRarity(), GameParameter.getLimitBreakMax( m_baseCardObj.getRarity(), m_baseCardObj.getLevelcap() ) ) ){
							return false ;
						}
					}
					else{
						if( m_baseCardObj.getLevel() >= GameParameter.getLimitLevel( m_baseCardObj.getRarity(), 0 ) && 
							m_baseCardObj.getLevel() == GameParameter.getLimitLevel( m_baseCardObj.getRarity(), m_baseCardObj.getLevelcap() ) ){		//キャラが上限に達した場合は別キャラのみ追加
							MSObject	workObj = MSObject.createObject(GlobalDatas.m_userdata.m_units[i].item_id) ;
							if( m_baseCardObj.getID() / 100 != workObj.getID() / 100 ){
								continue ;
							}
						}
						if( m_baseCardObj.getLevel() == GameParameter.getLimitLevel( m_baseCardObj.getRarity(), GameParameter.getLimitBreakMax( m_baseCardObj.getRarity(), 0 ) ) ){		//通常最終形態はリストを押し出す
							return false ;
						}
					}
					
					return true;
				}
			}
			
			//機体が無い
			for(int i = 0 ; i < GlobalDatas.m_userdata.m_ops.Count; i++)
			{
				OpObject	op	= OpObject.createObject(GlobalDatas.m_userdata.m_ops[i].item_id);
				if( op.getExp() > 0 ){
					return true;
				}
			}
			return false ;
		}
		
		/// <summary>
		/// Looks for a usable limit-break material. Once any unit passes the filters, the answer is
		/// false if the base cap or level is already at its maximum, and true for the first
		/// same-series unit. If no unit qualifies, any option part with a limit-break rate makes it
		/// true.
		/// </summary>
		public bool limitbreakCheck(){
			if( m_baseCardObj == null )		return false ;
			
			for(int i = 0 ; i < GlobalDatas.m_userdata.m_units.Count ; i++)
			{
				if( GlobalDatas.m_userdata.m_units[i].id != 0 ){
					//௯カテゴリー.
					if( GlobalDatas.m_userdata.forceCheck( GlobalDatas.m_userdata.m_units[i].item_id, -1 ) == true ){
						continue ;
					}
					
					if(GlobalDatas.m_userdata.m_units[i].lock_flag == 1 ){			//リビルドのロックを考慮
						continue ;
					}
					
					if( GameParameter.isCheck( GlobalDatas.m_userdata.m_units[i].status ) == true ){
						continue ;
					}
					
					if( m_baseCardObj != null && m_baseCardObj.getSeverItemID() == GlobalDatas.m_userdata.m_units[i].item_id ){	//同一ＩＤをはじく
						continue ;
					}
					
					if( MSObject.createObject(GlobalDatas.m_userdata.m_units[i].item_id).getLevel() >= 2 ){		//レベル２以上はじく
						continue ;
					}
					
					//強化限界まで育っていたらリストを押し出す つまり何もしない
					if( m_baseCardObj.getLevelcap() == GameParameter.getLimitBreakMax( m_baseCardObj.getRarity(), 0 ) ){
						return false ;
					}
					else if( m_baseCardObj.getLevel() == GameParameter.getLimitLevel( m_baseCardObj.getRarity(), GameParameter.getLimitBreakMax( m_baseCardObj.getRarity(), 0 ) ) ){		//通常最終形態はリストを押し出す
						return false ;
					}
					
					MSObject	workObj = MSObject.createObject(GlobalDatas.m_userdata.m_units[i].item_id) ;
					if( m_baseCardObj.getID() / 100 == workObj.getID() / 100 ){		//同一キャラ
						return true ;
					}
				}
			}
			
			//機体が無い
			for(int i = 0 ; i < GlobalDatas.m_userdata.m_ops.Count; i++)
			{
				OpObject	op	= OpObject.createObject(GlobalDatas.m_userdata.m_ops[i].item_id);
				if( op.getLimitbreak() > 0 ){
					return true;
				}
			}
			return false ;
		}
		
		//リミットブレーク成功チェック
		private bool isLimitBreak()
		{
			if( m_deliveryCardList[0] == "-1")
			{
				return false ;
			}
			
			if( m_SLBFlag != false ){
				return false ;
			}
			
			//最大容量
			if( m_baseCardObj.getLevelcap() == GameParameter.getLimitBreakMax( m_baseCardObj.getRarity(), 0 ) ){
				return false ;
			}
			
			MSObject	baseCard	= MSObject.createObject(m_deliveryCardList[0]);
			for( int i = 1 ; i < m_deliveryCardList.Count ; i ++ )
			{
				if( m_deliveryCardList[i] != "-1" )
				{
					OpObject	opCard	= OpObject.createObject( m_deliveryCardList[i] );
					//0になっているのは不具合なので OP or MSにほぼあてはまるくるのでOP or MSの構造体を作成
					if( opCard.getID() != 0 )
					{//オプションパーツ
						if( opCard.getLimitbreak()		!= 0 ){
							return true ;
						}
	 				}
					else
					{//機体
						MSObject	msCard	= MSObject.createObject(m_deliveryCardList[i]);
						if( baseCard.getID() / 100 == msCard.getID() / 100 ){
							return true ;
						}
					}
				}
			}
			return false ;
		}
		
		/// <summary>
		/// Rolls each material once and counts the successes. An option part succeeds when
		/// getRandum(100) + 1 is at most CEILING(rate * campaign); for rate 30 and campaign 1.5 the
		/// threshold is 45. Same-series units use the rarity probability times the campaign value,
		/// without rounding.
		/// </summary>
		private int getLimitBreak()
		{
			if( m_deliveryCardList[0] == "-1" )
			{
				return 0 ;
			}
			
			int			count		= 0 ;
			MSObject	baseCard	= MSObject.createObject(m_deliveryCardList[0]);
			for( int i = 1 ; i < m_deliveryCardList.Count ; i ++ )
			{
				if( m_deliveryCardList[i] != "-1" )
				{
					OpObject	opCard	= OpObject.createObject( m_deliveryCardList[i] );
					//0になっているのは不具合なので OP or MSにほぼあてはまるくるのでOP or MSの構造体を作成
					if( opCard.getID() != 0 )
					{//オプションパーツ
						if( opCard.getLimitbreak() != 0 && GameParameter.getRandum( 100 ) + 1 <= IRes.Math.Common.CEILING( (float)opCard.getLimitbreak()*m_campaign_limit ) ){
							count ++ ;
						}
	 				}
					else
					{//機体
						MSObject	msCard	= MSObject.createObject(m_deliveryCardList[i]);
						if( baseCard.getID() / 100 == msCard.getID() / 100 && GameParameter.getRandum( 100 ) + 1 <= GameParameter.getLimitBreakProbability( msCard.getRarity(), 0 )*m_campaign_limit ){
							count ++ ;
						}
					}
				}
			}
			return count ;
		}
		
		//強化に必要なCapital量算出
		private void getNeedCapital()
		{
			int	work	= 0;
			for( int i = 0 ; i < m_deliveryCardList.Count ; i ++ )
			{
				if(m_deliveryCardList[0] == "-1")
				{	//基礎ＭＳを選択していない
					break ;
				}
				
				if( i == 0 )
				{	//はじく
					continue ;
				}
				
				if( m_deliveryCardList[i] == "-1" )
				{	//素材選択がない
					continue ;
				}
				OpObject	opCard	= OpObject.createObject( m_deliveryCardList[i] );
				if( opCard.getID() != 0 )
				{//オプションパーツ
					float	baseu	= m_baseCardObj.getDisposal()*GameParameter.getRarityCorrection_strengthen( m_baseCardObj.getRarity() );
					work += (int)(baseu+m_baseCardObj.getLevel()*150)*5;
				}
				else
				{
					float	baseu	= m_baseCardObj.getDisposal()*GameParameter.getRarityCorrection_strengthen( m_baseCardObj.getRarity() ) ;
					work += (int)(baseu+m_baseCardObj.getLevel()*150);
				}
			}
			m_capital = work ;
		}
		
		
		
		
		
		//強化演出移行前処理（自鯖に強化通達）
		private void endSave()
		{
			if( NetworkSetting.IS_DUMMY_CONNECT_UNITSTRENGTHEN ){
				if( m_break_num != 0 )
				{
					if(GameParameter.getLimitBreakMax( m_baseCardObj.getRarity(), 0 ) <= m_break_num )
					{
						m_break_num = GameParameter.getLimitBreakMax( m_baseCardObj.getRarity(), 0 ) ;
					}
					m_break_num += m_baseCardObj.getLevelcap() ;
					if(GameParameter.getLimitBreakMax( m_baseCardObj.getRarity(), 0 ) <= m_break_num )
					{
						m_break_num = GameParameter.getLimitBreakMax( m_baseCardObj.getRarity(), 0 ) ;
					}
					
					m_baseCardObj.setLevelcap((byte)m_break_num);
				}
				
				m_baseCardObj.setNowExp(m_exp) ;
				dni = 30;
				
				
				return ;
			}
			
			List<string>	opdelcardlist = new List<string>();
			List<string>	msdelcardlist = new List<string>();
			for(int i =0 ; i < m_deliveryCardList.Count ; i++)
			{
				OpObject	op	= OpObject.createObject(m_deliveryCardList[i]);
				if( op.getID() != 0 ){
					msdelcardlist.Add(op.getSeverItemID());
				}
				else{
					opdelcardlist.Add(m_deliveryCardList[i]);
				}
			}
			
			
			//削除情報格納
			List<int>	del		= new List<int>() ;
			List<int>	opdel	= new List<int>() ;
			for( int i = 0 ; i < m_deliveryCardList.Count ; i ++ )
			{
				OpObject	op	= OpObject.createObject( m_deliveryCardList[i] );
				if( op.getID() != 0 ){
					opdel.Add( op.getID() ) ;
				}
				else{
					UnitData	ms	= GlobalDatas.m_userdata.searchItemIDUnitSaveData( m_deliveryCardList[i] );
					if( ms != null ){
						del.Add( ms.id ) ;
					}
				}
			}
			
			// The normal flow fetches a ticket and then runs the add-call job, which queues the
			// strengthen request. The tutorial goes straight to bookkeeping.
			if(m_tutorial == 0)
			{
				m_manager.connectStart( new NetworkThreadObject[]{ LocalSaveData.createGetTicketThread(
					m_manager,
					NetworkSetting.IS_DUMMY_CONNECT_UNITSTRENGTHEN,
					delegate()
					{
						// The ticket job runs this delegate, which sets dni back to idle.
						dni = 2 ;
					},
					false,//強制かどうか
					string.Empty ),
					
					createAddThreadCall( NetworkSetting.IS_DUMMY_CONNECT_UNITSTRENGTHEN ) } ) ;
			}
			else
			{
				dni = 30 ;
			}
		}
		
		/// <summary>
		/// A request with no query. On success it writes the new cap and m_exp into the base before
		/// the server confirms, and restoreStrengthenFailed undoes that from the snapshot. It then
		/// queues the strengthen request. Here the clamps use the maximum for the current cap, not
		/// for cap 0.
		/// </summary>
		private NetworkThreadObject createAddThreadCall( bool dummy = true )
		{
			return new NetworkThreadObject( 
					// 前処理.
					delegate(){
						return null ;
					}, 
					// 成功時.
					m_manager.createSuccessCall( delegate( GssProtocolBase r )
					{
						if( m_break_num != 0 )
						{
							if(GameParameter.getLimitBreakMax( m_baseCardObj.getRarity(), m_baseCardObj.getLevelcap() ) <= m_break_num )
							{
								m_break_num = GameParameter.getLimitBreakMax( m_baseCardObj.getRarity(), m_baseCardObj.getLevelcap() ) ;
							}
							
							m_break_num += m_baseCardObj.getLevelcap() ;
							if(GameParameter.getLimitBreakMax( m_baseCardObj.getRarity(), m_baseCardObj.getLevelcap() ) <= m_break_num )
							{
								m_break_num = GameParameter.getLimitBreakMax( m_baseCardObj.getRarity(), m_baseCardObj.getLevelcap() ) ;
							}
							
							m_baseCardObj.setLevelcap((byte)m_break_num);
						}
						
						m_baseCardObj.setNowExp(m_exp) ;
						
						//接続開始.
						m_manager.addConnectObject( new NetworkThreadObject[]{
							createStrengthenThread( dummy )
						} );
					}), 
					// エラー時
					m_manager.createErrorCall( delegate(){
						// A failure here returns to idle before any change is sent.
						dni = 2 ;
					} ),
					true,
					0, 0,
					false,
					String.Empty
			);
		}
		
		//強化
		private NetworkThreadObject createStrengthenThread( bool dummy = true )
		{
			List<string>		ids					= new List<string>() ;
			for(int i = 1 ; i < m_deliveryCardList.Count; i++ )
			{
				if( m_deliveryCardList[i] != "-1" )
				{
					ids.Add(m_deliveryCardList[i]) ;
				}
			}
			
			UnitData			unitdata			= new UnitData();
			unitdata	= GlobalDatas.m_userdata.searchItemIDUnitSaveData( m_baseCardObj.getSeverItemID() );
			List<unit_save_data>	work2		= new List<unit_save_data>() ;
			work2.Add( unitdata.getServerData() ) ;
			int						capital		= m_capital ;
			return new NetworkThreadObject( 
					// 前処理.
					delegate(){
						strengthening_unit_Q	querry	= new strengthening_unit_Q() ;
						querry.user_id				= (int)GlobalDatas.m_userdata.m_userID ;
						querry.ticket_id			= LocalSaveData.getTicketID() ;
						querry.num					= (short)ids.Count ;
						querry.material_list		= ids.ToArray() ;
						querry.capital				= capital ;
						querry.unit_data			= work2.ToArray() ;
						querry.break_num			= (byte)m_break_num ;
						return querry ;
					}, 
					// 成功時.
					m_manager.createSuccessCall( delegate( GssProtocolBase r )
					{
						// A missing response or a success value other than 1 rolls the base back
						// to the snapshot.
						if( r == null )
						{
							restoreStrengthenFailed();
							return ;
						}
						strengthening_unit_R		returnModel		= (strengthening_unit_R)r;
						if( returnModel.success != 1 ){
							restoreStrengthenFailed();
							return ;
						}
						
						//強化した素材をテーブルに保存
						m_deliveryCardList_cardId.Clear() ;

						for( int i = 1 ; i < m_deliveryCardList.Count ; i ++ )
						{
							if( m_deliveryCardList[i] != "-1" )
							{
								UnitData	unit	= GlobalDatas.m_userdata.searchItemIDUnitSaveData( m_deliveryCardList[i] ) ;
								if( unit != null ){
									m_deliveryCardList_cardId.Add( unit.id ) ;
								}
								else{
									m_deliveryCardList_cardId.Add( GlobalDatas.m_userdata.searchItemIDOpSaveData( m_deliveryCardList[i] ).id ) ;
								}
							}
						}
						
						// dni is set to 30 for local bookkeeping, and then the used ticket is
						// deleted.
						dni = 30 ;
						
						LocalSaveData.deleteTicketID();
					}),
					// エラー時.
					m_manager.createErrorCall( delegate()
					{
						restoreStrengthenFailed();
					}),
					false,
					200, 0,
					true,
					String.Empty
			);
		}
		
		/// <summary>
		/// 強化が成立しなかった場合に状態を戻す
		/// </summary>
		private void restoreStrengthenFailed()
		{
			LocalSaveData.deleteTicketID();
			
			dni = 2;
			
			m_baseCardObj.getSaveData().level		= (byte)m_baseCardObjBefore.m_level;
			m_baseCardObj.getSaveData().levelcap	= m_baseCardObjBefore.m_level_cap ;
			m_baseCardObj.getSaveData().exp			= m_baseCardObjBefore.m_exp ;
		}
		
		// キャンペーンを調べる.
		private NetworkThreadObject createCampaignStateThread( bool dummy = true, int recovery = 0, int end = -1 )
		{
			return new NetworkThreadObject( 
					// 前処理.
					delegate(){
						get_campaign_state_Q querry = new get_campaign_state_Q() ;
						querry.user_id = LocalSaveData.getUserID() ;
						querry.flag = 0 ;
						
						return querry ;
					}, 
					// 成功時.
					m_manager.createSuccessCall( delegate( GssProtocolBase r ){
						if( r == null ){
							return ;
						}
						get_campaign_state_R refModel = (get_campaign_state_R)r ;
						GameEventObject	eventObj		= new GameEventObject( refModel ) ;
						m_campaign_exp					= eventObj.getStrengtheningParam();
						m_campaign_limit				= eventObj.getLimitUpParam();
						m_campaign_limit_flag			= eventObj.isLimitUpCampaign();
						m_campaign_strengthening_flag	= eventObj.isStrengtheningCampaign();
						dni = ( end == -1 ) ? ( dni ) : ( end );
					} ), 
					// エラー時.
					m_manager.createErrorCall( delegate(){
						dni = recovery;
					} ),
					dummy,
					200, 0,
					false,
					String.Empty
			);
		}
		
		//スーパーリミットブレーク情報を取得
		private NetworkThreadObject createLoadMasterDataThread( bool dummy = true )
		{
			return new NetworkThreadObject( 
					// 前処理.
					delegate()
					{
						get_all_master_super_limit_break_Q	querry	= new get_all_master_super_limit_break_Q();	// 空にする.
						
						return querry ;
					},
					// 成功時.
					m_manager.createSuccessCall( delegate( GssProtocolBase r )
					{
						if( r == null )
						{
							return ;
						}
						
						get_all_master_super_limit_break_R	returnModel	= (get_all_master_super_limit_break_R)r;
						
						DataBaseLimitBreak.clear();
						for( int i=0 ; i<returnModel.num ; i++ ){
							DataBaseLimitBreak.LimitBreakInfo	save	= DataBaseLimitBreak.LimitBreakInfo.createObject( returnModel.master[i] ) ;
							//キャラ
							if( returnModel.master[i].target_id > 40000000 ){
								DataBaseLimitBreak.m_limitBreakInfoListCHAR.Add( save ) ;
							}
							//MS
							else if( returnModel.master[i].target_id > 30000000 ){
								DataBaseLimitBreak.m_limitBreakInfoListMS.Add( save ) ;
							}
							//CHV
							else if( returnModel.master[i].target_id > 20000000 ){
								DataBaseLimitBreak.m_limitBreakInfoListSHIP.Add( save ) ;
							}
						}
						
						
					}),
					// エラー時
					m_manager.createErrorCall( delegate(){ } ),
					dummy,
					200, 0,
					false,
					String.Empty
			);
		}
	}
