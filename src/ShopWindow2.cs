/*
 * Shop menu subscene offering three buttons: item purchase, exchange and GP purchase. ShopWindow2
 * itself only draws the background. On its first main call it creates a ShopWindowObj and
 * registers it with the menu scene. It pops itself once the manager's isAllEnd check for its hash
 * code passes. ShopWindowObj builds sprites and buttons in _init and opens a MovingWindow that
 * draws them. In _main it blocks input while the window animates or a touch effect plays, and it
 * opens the chosen screen when that effect ends.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PsLinq;

class ShopWindow2 : MenuScene.MenuSubScene
{
	class ShopWindowObj : GGeneObjectInterface
	{
		public static ShopWindowObj createObject( ShopWindow2 owner)
		{
			return new ShopWindowObj(){ m_owner = owner };
		}

		ShopWindow2 m_owner;

		public override void _init()
		{
			// 固定オブジェクト初期化
			m_touch.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/shopsele.bytes" );
			// Sequence 16 of the same animation file is the touch effect. It is restarted and
			// moved over a button on each touch.
			m_touch.ChangeSeq( 16 );

			var obj = new SpriteAnimeObject();
			obj.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/shopsele.bytes" );
			obj.ChangeSeq( 0 );
			m_fixedObj.Add( obj );

			obj = new SpriteAnimeObject();
			obj.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/shopsele.bytes" );
			obj.m_pos.Set( 32f, 68f, 0f );
			obj.ChangeSeq( 1 );
			m_fixedObj.Add( obj );

			// Label sequences 2, 3 and 4 sit at y = 120, 220 and 320. These match the positions
			// given to the three buttons below.
			for( int i = 0, iLen = 3; i < iLen; i++ ){
				int seen = i + 2;
				var seenObj = new SpriteAnimeObject();
				seenObj.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/shopsele.bytes" );
				seenObj.ChangeSeq( (short)seen );
				seenObj.m_pos.Set( 120f, 120 + 100 * i, 0f );
				m_fixedObj.Add( seenObj );
			}

			IRes.Math.Vector3 jointPos = new IRes.Math.Vector3( 1f, 1f, 1f );
			Vector2[] jointArea = new Vector2[]{
				new Vector2( 32f, 0 ),
				new Vector2( 465f, 0 ),
				new Vector2( 432f, 86 ),
				new Vector2( 0, 86 ),
			};
			Vector2 hitArea = new Vector2( 232f, 43f );

			m_buttons = new List<IRes_UnityTouchState>();

			// Every button gets the same jointPos, hitArea and jointArea; only its position
			// differs.
			for( int i = 0, iLen = 3; i < iLen; i++ ){

				IRes.Math.Vector3 pos = new IRes.Math.Vector3( 120f, 120 + 100 * i, 0 );

				var button = new IRes_UnityTouchState( pos, jointPos, 0, hitArea, 4, jointArea);
				button.seNumber = 4;
				m_buttons.Add( button );
			}

			// ウインドウ初期化
			m_window.enter(drawWindow);

			// GPを開く
			m_gpObj.init();

			// The flag is consumed here. A guidance object is created only if the menu has none,
			// and the flag is cleared so that later openings skip this block.
			if (IResSceneManager.isGoToVer2Main)
			{
				if (MenuScene.m_instance.m_guidance == null) { MenuScene.m_instance.createGuidance(); }
				IResSceneManager.isGoToVer2Main = false;
				IResSceneManager.frameDraw = true;
			}
		}

		// update
		public override void _main(IResInput input)
		{
			// GPオブジェ更新
			m_gpObj.update();

			// 初期化中は操作ができない
			if( m_window.isAnimated() ){
				//操作ロック
				m_window.update();
				// The button checks below then see a fresh input object instead of this frame's
				// touches, so nothing can be pressed while the window opens or closes.
				input = new IResInput();
			}

			// タッチ演出中は操作ができない
			if( m_isShowTouch ){
				m_touch.Update();

				if( m_touch.isEnd() ){
					m_isShowTouch = false;
					var scene = m_owner.m_manager;
					// The destination opens only after the touch effect finishes. Values 0, 1 and
					// 2 follow the button order: shop web menu, exchange web menu, then the GP
					// purchase window.
					switch( m_touched ){
						case 0:
							// アイテム購入
							scene.addSubScene( new WebMenu( false, scene, NetworkConnectList.SHOP, 0, null, null, false ) );
							break;
						case 1:
							// 交換所
							scene.addSubScene( new WebMenu( false, scene, NetworkConnectList.EXCHANGE, 0, null, null, false ) );
							break;
						case 2:
							// ＧＰ購入
							scene.addSubScene( new PointWindow2( scene ) );
							break;
					}
				}
				//操作ロック
				input = new IResInput();
			}
			
			// 固定Objは常に更新しつづける
			m_fixedObj.ForEach( v =>
			                   {
				v.Update();
			}
			);
			
			int touched = -1;
			// If several buttons report a touch-up in the same frame, a later iteration overwrites
			// touched.
			m_buttons.ForEach( (btn, idx) => {
				if( btn.isTouchUp( input ) ){
					touched = idx;
				}
			});

			// タッチ検知
			if( touched != -1 ){
				if( IResSceneManager.m_soundManager != null )
					IResSceneManager.m_soundManager.playSe( GameParameter.createSePath( 4 ), 0 );
				m_touched = touched;
				m_isShowTouch = true;
				m_touch.m_player.RestartSeq();

				var pos = m_buttons[ touched ].getPos();
				// The effect is offset from the button's position; the middle button at (120, 220)
				// puts it at (136, 232).
				m_touch.m_pos.Set( pos.x + 16, pos.y + 12, 0 );
				m_touch.Update();
			}
		}

		//----------------------------------------------------
		
		public override void draw()
		{
			// Drawing goes through the window, which calls drawWindow as registered by enter in
			// _init.
			m_window.draw();
		}

		// ウインドウ描画
		void drawWindow()
		{
			// 固定オブジェクト
			m_fixedObj.ForEach( v => v.Draw() );
			// GP描画
			m_gpObj.draw();
			// ボタン描画
			m_buttons.ForEach( v => v.draw() );
			// タッチ演出描画
			if( m_isShowTouch ){
				m_touch.Draw();
			}
		}
	
		public override void _addSceneAnimeStartFunc(){
			base._addSceneAnimeStartFunc();
			// The window closes when another subscene is added on top, and isEnd turns true once
			// it has finished closing.
			this.close();
		}
		public override void returnFunc(){
			base.returnFunc();
			this.close();
		}
	
		public override string getGuidanceText(){
			return "アイテム購入：ＧＰを消費してアイテムを購入します。交換所：設計図やクエストキーをガシャ券に交換できます。ＧＰ購入：ＧＰの購入が行えます。";
		}
	
		public override int getDrawState(){
			return 0;
		}
	
		//ウインドウが閉じたら
		public override bool isEnd(){
			return m_window.isClosed();
		}
	
		void close()
		{
			m_window.exit();
		}

		List<SpriteAnimeObject> m_fixedObj = new List<SpriteAnimeObject>();
		List<IRes_UnityTouchState> m_buttons;
		SpriteAnimeObject m_touch = new SpriteAnimeObject();
		bool m_isShowTouch;
		int m_touched = 0;
		GPWriter m_gpObj = new GPWriter();
		MovingWindow m_window = new MovingWindow();
	};
	
	MenuScene m_manager = null;
	public ShopWindow2( MenuScene scene )
	{
		m_manager = scene;
	}
	 
	public override void init(){ restart(); }
	
	bool m_objInitialized = false;
	public override void main( IResInput input )
	{
		// オブジェクト初期化
		if( m_objInitialized == false )
		{
			// The flag is set before creating the window, so it is added only once. restart clears
			// the flag, so a restart builds a new window object.
			m_objInitialized = true;
			var window = ShopWindowObj.createObject( this );
			m_manager.addGGeneObject( window );
		}
	
		if( m_manager.m_ggeneObjManager.isAllEnd( this.GetHashCode() ) ){
			m_manager.popScene( 1 );
		}
	}
	 
	 public override void restart()
	 {
        LocalSaveData.Menustate = LocalSaveData.MenuState.NOCHECK;
		//メニュー中フラグ
		m_manager.on_menu = true;
	 
		//まだ初期化していない
		m_objInitialized = false;
	 }
	
	 
	 //----------------------------------------------------
	
	 public override void draw()
	 {
        var filePath = GameResourcesRoot.MENU_PATH + "data/anim/tex/bg_norm.png";
        // The background is drawn from the origin at 720 by 480 on every draw call, beneath the
        // window.
        IRes2DManager.drawSprite( filePath, 0, 0, 720, 480);
	 }
}
