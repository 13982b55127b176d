/*
 * Lets the player pick which kind of item to offer for trade from five list buttons. Each update
 * runs a state machine in mainFunc: a touched button plays a press animation, then opens an
 * overlapping item list. The list's callback stores the picked id and moves on to a trade
 * confirmation scene, or, for a friend trade, hands the id to the owner's callback and pops.
 * Owners hear about exits and updates through two callbacks, and drawing reads the shared counts
 * in TradeCommonData.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;

using IRes;
using IRes.Math;


using Vector3 = UnityEngine.Vector3;

	/// <summary>
	/// Menu scene sTradeSelect.
	/// </summary>
	class TradeSelect : MenuScene.MenuSubScene
	{
		/// <summary>
		/// Steps of mainFunc. Every step from RESULTLIST_TO_CONFIRMATION on draws only the
		/// background, so the order matters.
		/// </summary>
		private enum DNI
		{
			INIT,
			WAIT_FADE,
			MAIN,
			START_OUT_ANIM,
			WAIT_OUT_ANIM,
			RESULTLIST_TO_CONFIRMATION,
			WAIT_RESULTLIST_TO_CONFIRMATION,
			UPDATE_TRADEINFO,
			WAIT_UPDATE_TRADEINFO,
			RESULTLIST_TO_FRIEND_CONFIRMATION,
			WAIT_RESULTLIST_TO_FRIEND_CONFIRMATION,
		}
		/// <summary>
		/// Current step; written both by mainFunc and by the list and confirmation callbacks, so a
		/// callback can move the machine between frames.
		/// </summary>
		private new DNI dni;

		private MenuScene m_manager;
		

		protected IResInput m_input;

		private delegate void CallMain();
		private CallMain m_main;
		private CallMain m_draw;
		/*固定部*/
		private bool m_branch;
		/// <summary>
		/// Passed through to TradeConfirmation; m_branch, set with it in the constructor, picks the
		/// friend path after an item is chosen.
		/// </summary>
		private ALVEDEX_FriendInfo m_friendInfo;

		private SpriteAnimeObject m_page_00 = new SpriteAnimeObject();
		private SpriteAnimeObject m_page_01 = new SpriteAnimeObject();
		private SpriteAnimeObject m_base = new SpriteAnimeObject();

		/// <summary>
		/// Press animation of a touched list button; while it is non-null, mainFunc does nothing
		/// but wait for it to end.
		/// </summary>
		private SpriteAnimeObject m_touch_button_anim;
		/// <summary>
		/// 0 when idle, otherwise the 1-based index of the touched list button, held until the
		/// press animation ends and the list opens.
		/// </summary>
		private int m_touch_button_save;
		/// <summary>
		/// Item id from the list callback, handed to TradeConfirmation or to m_callFlag.
		/// </summary>
		private string m_save_item_id = "0";

		private IResTouchButton m_returnbutton = new IResTouchButton();			// 戻るボタン
		private IResTouchButton[] m_listbuttonObj = new IResTouchButton[5] {
		new IResTouchButton(),new IResTouchButton(),new IResTouchButton(),new IResTouchButton(),new IResTouchButton()};

		public Vector3[] ButtonPos = new Vector3[]{
		new Vector3(630.0f, 380.0f, 0.0f)};
		/** トレード用ガイド表示 */
		GuideObject m_guideObj = null;
		//強化リストオーバラップ用
		private ForceListObject m_forceList;

		/// <summary>
		/// Initializes a new instance of the <see cref="TradeSelect"/> class.
		/// </summary>
		/// <param name="scene">Manager.</param>
		public TradeSelect(MenuScene scene, bool branch = false, ALVEDEX_FriendInfo friendinfo = null)
		{
			m_manager = scene;
			m_branch = branch;
			m_friendInfo = friendinfo;
		}

        ///--------------------------------
        /// <summary>
        /// 初期化.
        /// ※クリエイト中でも呼ばれるので、クリエイト毎にしたい初期化処理を書くのは非推奨
        /// </summary>
        public override void init()
		{
			//初期化処理
			initFunc();
		}
		/// <summary>
		/// 初期化処理
		/// </summary>
		private void initFunc()
		{
			//画面遷移説明用テキスト処理遷移
			m_manager.test = "トレード品選択";

            //管理dni初期化
            dni = DNI.INIT;

			m_page_00 = new SpriteAnimeObject();
			m_page_00.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/page_title.bytes");
			m_page_00.ChangeSeq(0);
			m_page_00.m_pos = new Vector3(0.0f, 0.0f, 0.0f);

			m_page_01 = new SpriteAnimeObject();
			m_page_01.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/page_title.bytes");
			m_page_01.ChangeSeq(26);
			m_page_01.m_pos = new Vector3(0.0f, 0.0f, 0.0f);

			m_base = new SpriteAnimeObject();
			m_base.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/trade.bytes");
			m_base.ChangeSeq(14);
			m_base.m_pos = new Vector3(0.0f, 0.0f, 0.0f);

			SpriteAnimeObject btnTemp = new SpriteAnimeObject();
			btnTemp.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
			btnTemp.ChangeSeq(4);
			m_returnbutton.setSpriteAnime(btnTemp, 0.0f, 0.0f,false,false);
			m_returnbutton.Height = 80.0f;
			m_returnbutton.Width = 80.0f;
			// noTouchIndex and onTouchIndex choose what the button shows when idle and when
			// pressed.
			m_returnbutton.noTouchIndex = 4;
			m_returnbutton.onTouchIndex = 5;//ボタンを押した時のインデックス
			m_returnbutton.Pos = ButtonPos[0];
			m_returnbutton.m_touchSe = 3;

			// Five hit areas with text and texture off, stacked down the screen. Pos is each
			// button's centre: x = 252.5 + 55 = 307.5, and y = 40 + 95 + 72*i, so 135 for row 0
			// and 423 for row 4; rows 72 apart with height 80 overlap by 8.
			for(int i = 0; i < 5; i++){
				m_listbuttonObj[i] = new IResTouchButton();
				m_listbuttonObj[i].Width = 505.0f;//リストの1要素分の横
				m_listbuttonObj[i].Height = 80.0f;//リストの1要素分の縦
				m_listbuttonObj[i].Pos = new Vector3(m_listbuttonObj[i].Width/2.0f+55.0f, m_listbuttonObj[i].Height/2.0f+95.0f+72*i, 0.0f);
				m_listbuttonObj[i].m_touchSe = 4;
				m_listbuttonObj[i].EnableText = false;//ボタン内の文字列
				m_listbuttonObj[i].EnableTexture = false;//ボタンの画像部分は無効
			}
			
			// The guide is updated in main and drawn after the buttons.
			m_guideObj = GuideObject.createObject("トレードに出す物品の種類を選択してください。", 620);
			m_guideObj.m_pos.@set(0, 55, 0);
			
			//メインメソッドの指し示し
			m_main = () =>
			{
				// The first main call only swaps in mainFunc, so the state machine starts one
				// frame after init; the guide still updates on that first frame.
				m_main = mainFunc;
			};
			
			m_draw = drawFunc;
		}
		/// <summary>
		/// Main the specified input.
		/// </summary>
		/// <param name="input">Input.</param>
		public override void main(IResInput input)
		{
			// Kept for mainFunc, which reads input through this field.
			m_input = input;
            
            // An open force list takes all input and pauses both the state machine and the guide;
            // it is dropped once it reports end.
            if(m_forceList != null) {
                m_forceList.main(input);
                if(m_forceList != null && m_forceList.isEnd()){
                    m_forceList = null;
                }
                return;
            }
			if(m_main != null)
			{
				if(m_guideObj != null)
				{
					m_guideObj.main();
				}
				m_main();
			}
		}
		private void mainFunc()
		{
			// Blocks every state, not only MAIN, until the press animation finishes; the animation
			// is advanced in drawFunc, not here.
			if(m_touch_button_anim != null){
				if(m_touch_button_anim.isEnd()){
					m_touch_button_anim = null;
				}
				return;
			}

			switch(dni){
			// INIT and WAIT_FADE each pass one frame before input is accepted.
			case DNI.INIT:
				dni = DNI.WAIT_FADE;
				break;
			case DNI.WAIT_FADE:
				dni = DNI.MAIN;
				break;
			// ボタン操作待ち
			case DNI.MAIN:
				// 戻るボタンが押された
				if( m_input.isBackKey() && m_touch_button_save == 0){
					if(m_branch == false){
						ListUpDateCall2(2);//タブ変更アリ
					}
					dni = DNI.START_OUT_ANIM;
					break;
				}
				// ボタンのタッチ操作受付
				else if( m_input.isTouch(0) && (m_touch_button_save == 0)){
					// 戻るボタンが押された
					if(m_returnbutton.isTouchUp(m_input)){
						if(m_branch == false){
							ListUpDateCall2(2);//タブ変更アリ
						}
						dni = DNI.START_OUT_ANIM;
						break;
					}else if(m_listbuttonObj[0].isTouchUp(m_input)){
						m_touch_button_save = 1;
						m_touch_button_anim = new SpriteAnimeObject();
						m_touch_button_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/trade.bytes");
						m_touch_button_anim.ChangeSeq(23);
						m_touch_button_anim.m_pos.Set(m_listbuttonObj[0].Pos.x-m_listbuttonObj[0].Width/2,m_listbuttonObj[0].Pos.y-m_listbuttonObj[0].Height/2, 0.0f);
						break;
					}else if(m_listbuttonObj[1].isTouchUp(m_input)){
						m_touch_button_save = 2;
						m_touch_button_anim = new SpriteAnimeObject();
						m_touch_button_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/trade.bytes");
						m_touch_button_anim.ChangeSeq(23);
						m_touch_button_anim.m_pos.Set(m_listbuttonObj[1].Pos.x-m_listbuttonObj[1].Width/2,m_listbuttonObj[1].Pos.y-m_listbuttonObj[1].Height/2, 0.0f);
						break;
					}else if(m_listbuttonObj[2].isTouchUp(m_input)){
						m_touch_button_save = 3;
						m_touch_button_anim = new SpriteAnimeObject();
						m_touch_button_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/trade.bytes");
						m_touch_button_anim.ChangeSeq(23);
						m_touch_button_anim.m_pos.Set(m_listbuttonObj[2].Pos.x-m_listbuttonObj[2].Width/2,m_listbuttonObj[2].Pos.y-m_listbuttonObj[2].Height/2, 0.0f);
						break;
					}else if(m_listbuttonObj[3].isTouchUp(m_input)){
						m_touch_button_save = 4;
						m_touch_button_anim = new SpriteAnimeObject();
						m_touch_button_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/trade.bytes");
						m_touch_button_anim.ChangeSeq(23);
						m_touch_button_anim.m_pos.Set(m_listbuttonObj[3].Pos.x-m_listbuttonObj[3].Width/2,m_listbuttonObj[3].Pos.y-m_listbuttonObj[3].Height/2, 0.0f);
						break;
					}else if(m_listbuttonObj[4].isTouchUp(m_input)){
						m_touch_button_save = 5;
						m_touch_button_anim = new SpriteAnimeObject();
						m_touch_button_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/trade.bytes");
						m_touch_button_anim.ChangeSeq(23);
						m_touch_button_anim.m_pos.Set(m_listbuttonObj[4].Pos.x-m_listbuttonObj[4].Width/2,m_listbuttonObj[4].Pos.y-m_listbuttonObj[4].Height/2, 0.0f);
						break;
					}
				}
                // Reached on the frame after the press animation ends, since touches are skipped
                // while the index is set. The index is cleared first, then the list opens with a 1
                // in the matching one of its first five arguments; button 5 also passes 3 instead
                // of 5 as the sixth.
                if(m_touch_button_save == 1){
					m_touch_button_save = 0;
					ForceListObject_overlap obj = new ForceListObject_overlap(MenuScene.m_instance, 1, 0, 0, 0, 0, 5, -1, -1, 0);
					obj.obj.setCallBack ((string id) => 
                    {
						// An id of "-1" means nothing was picked and the step stays MAIN; any
						// other id is stored and leads to the confirmation step, or to the friend
						// step when m_branch is set.
						if(id != "-1")
						{
							m_save_item_id = id;
							dni = (m_branch == false) ? DNI.RESULTLIST_TO_CONFIRMATION : DNI.RESULTLIST_TO_FRIEND_CONFIRMATION;
						}
						m_forceList = null;
					});
					MenuScene.m_instance.addGGeneObject(obj);
				}else if(m_touch_button_save == 2){
					m_touch_button_save = 0;
					ForceListObject_overlap obj = new ForceListObject_overlap(MenuScene.m_instance, 0, 1, 0, 0, 0, 5, -1, -1, 0);
					obj.obj.setCallBack ((string id) => 
					{
						if(id != "-1")
						{
							m_save_item_id = id;
							dni = (m_branch == false) ? DNI.RESULTLIST_TO_CONFIRMATION : DNI.RESULTLIST_TO_FRIEND_CONFIRMATION;
						}
						m_forceList = null;
					});
					MenuScene.m_instance.addGGeneObject(obj);
				}else if(m_touch_button_save == 3){
					m_touch_button_save = 0;
					ForceListObject_overlap obj = new ForceListObject_overlap(MenuScene.m_instance, 0, 0, 1, 0, 0, 5, -1, -1, 0);
					obj.obj.setCallBack ((string id) => 
					{
						if(id != "-1")
						{
							m_save_item_id = id;
							dni = (m_branch == false) ? DNI.RESULTLIST_TO_CONFIRMATION : DNI.RESULTLIST_TO_FRIEND_CONFIRMATION;
						}
						m_forceList = null;
					});
					MenuScene.m_instance.addGGeneObject(obj);
				}else if(m_touch_button_save == 4){
					m_touch_button_save = 0;
					ForceListObject_overlap obj = new ForceListObject_overlap(MenuScene.m_instance, 0, 0, 0, 1, 0, 5, -1, -1, 0);
					obj.obj.setCallBack ((string id) => 
					{
						if(id != "-1")
						{
							m_save_item_id = id;
							dni = (m_branch == false) ? DNI.RESULTLIST_TO_CONFIRMATION : DNI.RESULTLIST_TO_FRIEND_CONFIRMATION;
						}
						m_forceList = null;
					});
					MenuScene.m_instance.addGGeneObject(obj);
				}else if(m_touch_button_save == 5){
					m_touch_button_save = 0;
					ForceListObject_overlap obj = new ForceListObject_overlap(MenuScene.m_instance, 0, 0, 0, 0, 1, 3, -1, -1, 0);
					obj.obj.setCallBack ((string id) => 
					{
						if(id != "-1")
						{
							m_save_item_id = id;
							dni = (m_branch == false) ? DNI.RESULTLIST_TO_CONFIRMATION : DNI.RESULTLIST_TO_FRIEND_CONFIRMATION;
						}
						m_forceList = null;
					});
					MenuScene.m_instance.addGGeneObject(obj);
				}
				break;
			// The exit takes two frames: START_OUT_ANIM, then WAIT_OUT_ANIM, which resets dni to
			// MAIN and pops this scene.
			case DNI.START_OUT_ANIM:
                dni = DNI.WAIT_OUT_ANIM;
				break;
			case DNI.WAIT_OUT_ANIM:
                {
                    dni = DNI.MAIN;
					m_manager.popScene(1);
				}
				break;
			// Pushes the confirmation scene with the stored id and friend info; its callback
			// decides the next step.
			case DNI.RESULTLIST_TO_CONFIRMATION:
			{
				TradeConfirmation tradeConfirmation = new TradeConfirmation(m_manager,0, 0, m_save_item_id, m_friendInfo, m_branch);
				tradeConfirmation.setCallBack( (bool update) =>
				{
					// A true result tells the owner with type 1 and leads to popping two scenes;
					// false returns to list selection.
					if(update) {
						ListUpDateCall2(1);//タブ変更なし
						dni = DNI.UPDATE_TRADEINFO;
					}else{
						dni = DNI.MAIN;
					}
				});
				m_manager.addSubScene(tradeConfirmation);
                dni = DNI.WAIT_RESULTLIST_TO_CONFIRMATION;
            }
			break;
            // Moves back to MAIN one call later; the confirmation callback overwrites dni when it
            // fires.
            case DNI.WAIT_RESULTLIST_TO_CONFIRMATION:
				dni = DNI.MAIN;
			break;
			case DNI.UPDATE_TRADEINFO:
				dni = DNI.WAIT_UPDATE_TRADEINFO;
			    break;
			case DNI.WAIT_UPDATE_TRADEINFO:
				m_manager.popScene(2);
				break;
			// Friend path: hands the stored id to m_callFlag, then pops this scene on the next
			// call without opening a confirmation.
			case DNI.RESULTLIST_TO_FRIEND_CONFIRMATION:
				ListUpDateCall();
				dni = DNI.WAIT_RESULTLIST_TO_FRIEND_CONFIRMATION;
				break;
			case DNI.WAIT_RESULTLIST_TO_FRIEND_CONFIRMATION:
				m_manager.popScene(1);
				break;
			}
		}
		/// <summary>
		/// Draw this instance.
		/// </summary>
		public override void draw()
		{
			// drawFunc draws the screen; an open force list is then drawn above it.
			if(m_draw != null)
			{
				m_draw();
			}
			if(m_forceList != null){
				// Flushes queued text and clears depth over the full 720x480 area, so the
				// full-screen sprite and the force list draw over the screen beneath.
				IRes2DManager.textBufferDraw();
				IRes2DManager.clearDepth(0.0f, 0.0f, 720, 480, 100);
				IRes2DManager.drawSprite
					(
						"", 0, 0, 720, 480,
						0, 0, 0, 0, 
						0.75f, 0, 0, 1, 1
						);
				m_forceList.draw();
				return;
			}	
		}
		private void drawFunc()
		{
			IRes2DManager.drawSprite (
						GameResourcesRoot.TEXTURE_PATH + "bg/bg_trade.png", //テクスチャパス
						0,0,720,480, //座標とサイズ(2Dに適応
						10, //奥行き(デフォルトでは書かない)
						Matrix44.createTranslate(0.0f,0,0),
						0.5f, 0.5f, 0.5f,1.0f,
						0.0f,0.0f,1.0f,1.0f //UV位置とUVサイズ
			);

			// Relies on the declared enum order: every value from RESULTLIST_TO_CONFIRMATION
			// onward compares as greater.
			if(dni >= DNI.RESULTLIST_TO_CONFIRMATION)
			{
				return;
			}
			//アニメーション
			m_page_00.Draw();
			m_page_01.Draw();
			m_base.Draw();

			// Each counter is drawn twice: first in black, one pixel right and down, as a shadow,
			// then in white on top. The value turns red once it reaches its maximum, for example
			// at 3/3, and also at 0/0 while the maxima are still 0.
			IRes2DManager.drawText (
				411, 13, 
				0, 
				TextAnchor.UpperLeft, 
				IResFontSystem.IResStringData.createObject("申請数 ", 1.0f, Color.black),
				IResFontSystem.IResStringData.createObject(TradeCommonData.m_tradeSendNum+"／"+TradeCommonData.m_tradeSendNumMax, 1.0f, Color.black)
				);
			IRes2DManager.drawText (
				410, 12, 
				0, 
				TextAnchor.UpperLeft, 
				IResFontSystem.IResStringData.createObject("申請数 ", 1.0f, Color.white),
				IResFontSystem.IResStringData.createObject(TradeCommonData.m_tradeSendNum+"／"+TradeCommonData.m_tradeSendNumMax, 1.0f, (TradeCommonData.m_tradeSendNum >= TradeCommonData.m_tradeSendNumMax) ? Color.red : Color.white)
				);

			IRes2DManager.drawText (
				581, 13, 
				0, 
				TextAnchor.UpperLeft, 
				IResFontSystem.IResStringData.createObject("成立数 ", 1.0f, Color.black),
				IResFontSystem.IResStringData.createObject(TradeCommonData.m_tradeNum+"／"+TradeCommonData.m_tradeNumMax, 1.0f, Color.black)
				);
			IRes2DManager.drawText (
				580, 12, 
				0, 
				TextAnchor.UpperLeft, 
				IResFontSystem.IResStringData.createObject("成立数 ", 1.0f, Color.white),
				IResFontSystem.IResStringData.createObject(TradeCommonData.m_tradeNum+"／"+TradeCommonData.m_tradeNumMax, 1.0f, (TradeCommonData.m_tradeNum >= TradeCommonData.m_tradeNumMax) ? Color.red : Color.white)
				);

			/*ボタンView*/
			for(int i = 0; i < 5; i++){
				m_listbuttonObj[i].draw();
			}
			m_returnbutton.draw();

			// The press animation is advanced here, once per draw, which is what lets mainFunc see
			// it end.
			if(m_touch_button_anim != null){
				m_touch_button_anim.Update();
				m_touch_button_anim.Draw();
			}

			if(m_guideObj != null)
			{
				m_guideObj.draw();
			}


		}
		public override void restart()
		{
		}
		public override void exit()
		{
		}
		public override bool isDrawEN()
		{
			return false;
		}
		public override bool isDrawGuide()
		{
			return false;
		}

		public int listMain(IResInput m_input)
		{
			return 0;
		}
		/// <summary>
		/// リストの描画
		/// </summary>
		/// <param name="scroll">リストをスクロールする値</param>
		public void listDraw(IRes.Math.Vector3 scroll)
		{
			
		}
		
		/// <summary>
		/// Called with the chosen item id on the friend path.
		/// </summary>
		public Callback m_callFlag;
		public delegate void Callback(string item_id);
		public void setCallBack(Callback call)
		{
			m_callFlag = call;
		}
		public void ListUpDateCall()
		{
			if( m_callFlag != null){
				m_callFlag(m_save_item_id);
			}
		}
		
		/// <summary>
		/// Called with type 2 when leaving by back without a branch, and with type 1 after a
		/// confirmed update.
		/// </summary>
		public Callback2 m_callFlag2;
		public delegate void Callback2(byte update);
		public void setCallBack2(Callback2 call)
		{
			m_callFlag2 = call;
		}
		public void ListUpDateCall2(byte type)
		{
			if(m_callFlag2 != null){
				m_callFlag2(type);
				if(type == 1){
					return;
				}
			}
		}
		
	}
