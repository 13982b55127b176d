/*
 * Runs a continue prompt during a battle and, once the player pays, revives the battle. Either
 * factory fills in counts and the callback, then calls init, which loads the sprites and buttons.
 * main is then called each frame as a state machine in m_mode, and draw renders the panel for the
 * current mode. A confirmed GP or item choice sends a ticket request and a continue request. On
 * success, mode 9 adds time through the scene, spawns a BlowShipObject at the player's ship and
 * makes the ship invincible. Quitting calls the callback, and isEnd reports mode 99.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ZenleVo;
using ZenleVo.Text;
using PsLinq;
using IRes.Math;
using Color = UnityEngine.Color;


public class BattleContinue {
	/// <summary>
	/// GP cost of one continue; the same 50 appears in the dialog text.
	/// </summary>
	int USE_GP = 50;
	/// <summary>
	/// Stage ID sent with colosseum continue requests.
	/// </summary>
	const string GCOLO_STAGE_ID = "0";
	
	/// <summary>
	/// Time passed to continueFunc after a successful continue.
	/// </summary>
	int m_addTime = 30;
	/// <summary>
	/// Push power, range, paralysis time and invincibility time for the ship blast. createObject
	/// may override them from continue.bytes, and the colosseum factory keeps these defaults.
	/// </summary>
	float m_shipBrower = 40;
	float m_shipBrowerRange = 100; //効果範囲
	short m_palsyTime = 300;
	short m_invincibleTime = 300; //無敵時間
	int m_nowGp;
	int m_itemNum;
	/// <summary>
	/// Remaining continues; at 0 or less, both pay buttons are dimmed and ignored.
	/// </summary>
	int m_conCount;
	bool m_isColosseum;
	private string m_add_text = string.Empty;
	private float m_textOffset = 0;
	/// <summary>
	/// Container counts shown as xN beside the container sprites; only createObject sets them.
	/// </summary>
	int[] m_containerNum = new int[ 4 ] { 0, 0, 0, 0 };
	
	/// <summary>
	/// 0 is entry, 1 is a one-frame pause, 2 waits for a button, 6 and 7 mean GP or item confirmed,
	/// 8 means a request is in flight, 9 applies the continue, and 99 means finished.
	/// </summary>
	int m_mode = 0;
	/// <summary>
	/// Payment kind read by the request delegate: true sends type 1, false sends type 2 and removes
	/// an item on success.
	/// </summary>
	bool m_use_gp = true;

	IResTouchButton m_gpButton = new IResTouchButton();
	IResTouchButton m_itemButton = new IResTouchButton();
	IResTouchButton m_noButton = new IResTouchButton();
	SpriteAnimeObject m_continueAnim = new SpriteAnimeObject();
	SpriteAnimeObject m_continueAnim2 = new SpriteAnimeObject();
	SpriteAnimeObject m_waitAnim = new SpriteAnimeObject();
	List<SpriteAnimeObject> m_containerAnim = PsUtility.MakeList<SpriteAnimeObject>( 4 );
	
	/// <summary>
	/// m_callback runs when the player confirms quitting. m_waitCall holds a dialog opener that is
	/// deferred until the press animation ends.
	/// </summary>
	ContinueCallback m_callback;
	ContinueCallback m_waitCall;
	BattleScene m_manager;
	
	/// <summary>
	/// Table row 1, the second line, needs at least four comma-separated fields: range, power,
	/// paralysis time and invincibility time. A missing file, a short row or an unparsable value
	/// keeps the field defaults.
	/// </summary>
	public static BattleContinue createObject(ContinueCallback call, BattleScene manager, int gp, int item, int sc, int gc, int hc, int hrc, int con )
	{
		var obj = new BattleContinue();
		
		obj.m_containerNum[ 0 ] = sc;
		obj.m_containerNum[ 1 ] = gc;
		obj.m_containerNum[ 2 ] = hc;
		obj.m_containerNum[ 3 ] = hrc;
		obj.m_nowGp = gp;
		obj.m_itemNum = item;
		
		obj.m_manager = manager;
		obj.m_callback = call;
		obj.m_conCount = con;
		
		var path = GameResourcesRoot.DATA_BASE_PATH + "continue.bytes";
		if (FileLoader.isFileInArchive(path))
		{
			string csv = Encoding.UTF8.GetString(FileLoader.load(path));
			string[] table = csv.Split('\n');
			if (2 <= table.Length)
			{
				string[] items = table[1].Split(',');
				if (4 <= items.Length)
				{
					obj.m_shipBrowerRange = PsText.TryParseFloat(items[0], obj.m_shipBrowerRange);
					obj.m_shipBrower = PsText.TryParseFloat(items[1], obj.m_shipBrower);
					obj.m_palsyTime = PsText.TryParseShort(items[2], obj.m_palsyTime);
					obj.m_invincibleTime = PsText.TryParseShort(items[3], obj.m_invincibleTime);
				}
			}
		}
		
		obj.m_add_text = string.Empty;
		
		obj.init();
		return obj;
	}

	/// <summary>コロシアム専用コンティニュー</summary>
	public static BattleContinue createObjectForColosseum(ContinueCallback callback, BattleScene manager,
																												int gp, int item, int continueCount)
	{
		// Leaves container counts at zero and skips continue.bytes. m_isColosseum hides the
		// containers, drops the red warning from the quit prompt and sends stage 0.
		var obj = new BattleContinue();

		obj.m_nowGp = gp;
		obj.m_itemNum = item;

		obj.m_manager = manager;
		obj.m_callback = callback;
		obj.m_conCount = continueCount;

		obj.m_isColosseum = true;
    obj.m_add_text = string.Empty;

		obj.init();
		return obj;
	}

	/// <summary>
	/// Sizes and places the three buttons and loads every sprite; it must run before main or draw.
	/// </summary>
	public void init() {
    m_gpButton.Width = m_itemButton.Width = 165;
    m_gpButton.Height = m_itemButton.Height = 68;
		m_noButton.Width = 185;
		m_noButton.Height = 60;
    m_gpButton.Pos.Set( 160, 290, 0 );
    m_itemButton.Pos.Set( 395, 290, 0 );
		m_noButton.Pos.Set( 277.5f, 390f, 0 );

		m_continueAnim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/battle_cont.bytes");
    m_continueAnim.ChangeSeq( 0 );
    m_continueAnim.m_pos.Set( 0, -50, 0 );
		m_continueAnim.Update();

		m_continueAnim2.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/battle.bytes");
    m_continueAnim2.ChangeSeq( 37 );
    m_continueAnim2.m_pos.Set( 130, 160, 0 );
		m_continueAnim2.Update();

		// The container sprites are container01_a to container04_a, placed 80 apart starting at x
		// 240.
		m_containerAnim.ForEach( delegate( SpriteAnimeObject anim, int idx ) {
			anim.LoadFromFile( GameResourcesRoot.UNIT_PATH + PsUtility.Format( "anim/container{0:00}_a.bytes", idx + 1 ) );
			anim.ChangeSeq( 0 );
			anim.m_pos.Set( 240 + 80 * idx, 220, 0 );
      anim.m_scale.Set( 0.7f, 0.7f, 0 );
			anim.Update();
		} );

		SpriteAnimeObject touchAnime = new SpriteAnimeObject();
		touchAnime.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/battle.bytes");
    touchAnime.ChangeSeq( 31 );
		m_gpButton.m_object = new SpriteAnimeObject();
		m_gpButton.setSpriteAnime(touchAnime, 0, 0, false, false);
		// The touched and untouched frames use the same sequence, so the button image does not
		// change on press.
		m_gpButton.noTouchIndex = m_gpButton.onTouchIndex = 31;
		
		SpriteAnimeObject touchAnime2 = new SpriteAnimeObject();
		touchAnime2.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/battle.bytes");
    touchAnime2.ChangeSeq( 36 );
    m_itemButton.m_object = new SpriteAnimeObject();
    m_itemButton.setSpriteAnime( touchAnime2, 0, 0, false, false );
		m_itemButton.noTouchIndex = m_itemButton.onTouchIndex = 36;

		SpriteAnimeObject touchAnime3 = new SpriteAnimeObject();
		touchAnime3.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/battle.bytes");
		touchAnime3.ChangeSeq(33);
		m_noButton.m_object = new SpriteAnimeObject();
		m_noButton.setSpriteAnime(touchAnime3, 0, 0, false, false);
		m_noButton.noTouchIndex = m_noButton.onTouchIndex = 33;

		// Buttons that cannot be used are darkened to 25% brightness; the same conditions gate the
		// touch checks in main.
		if (m_nowGp < USE_GP || m_conCount <= 0)
		{
      m_gpButton.m_object.color.R = m_gpButton.m_object.color.G = m_gpButton.m_object.color.B = 0.25f;
		}
		
		if (m_itemNum < 1 || m_conCount <= 0)
		{
      m_itemButton.m_object.color.R = m_itemButton.m_object.color.G = m_itemButton.m_object.color.B = 0.25f;
		}
	}
	
	/// <summary>
	/// A running press animation advances each frame; on the frame it ends, it is cleared and main
	/// returns. The next frame runs any deferred m_waitCall once, so the yes/no dialog opens only
	/// after the press animation finishes.
	/// </summary>
	public void main(IResInput input) {
		if (m_waitAnim != null)
		{
			if (m_waitAnim.isEnd())
			{
				m_waitAnim = null;
				return;
			}
			else
			{
				m_waitAnim.Update();
			}
		}
		
		if (m_waitCall != null) {
			m_waitCall();
			m_waitCall = null;
			
			return;
		}
		
		switch (m_mode)
		{
		// connect_type1 does nothing, so modes 0 and 1 each take one frame before input is read in
		// mode 2.
		case 0:
			connect_type1();
			m_mode = 1;
			break;
		case 1:
			m_mode = 2;
			break;
		case 2:
			textMain();
			// While a press animation runs, no new button press is accepted.
			if (m_waitAnim != null) {
				break;
			}
			
			// The back key acts like the No button.
			if (m_noButton.isTouchUp(input) || input.isBackKey())
			{
				m_waitAnim = new SpriteAnimeObject();
				m_waitAnim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/battle.bytes");
				m_waitAnim.ChangeSeq(34);
				m_waitAnim.m_pos = m_noButton.Pos;
				m_waitAnim.Update();
				
        var ls_text = new List<IResFontSystem.IResStringData>() {
          IResFontSystem.IResStringData.createObject( "バトルを終了します。\n本当によろしいですか？\n", 1, Color.white ),
        };
        if ( !m_isColosseum ) {
          ls_text.Add( IResFontSystem.IResStringData.createObject( "（回収したコンテナは持ち帰ることができません）", 1, Color.red ) );
        }

				// Yes ends the prompt at mode 99 and calls m_callback; No leaves mode 2, so the
				// prompt stays open.
				m_waitCall = delegate {
					var tmp_txt = new IResFontSystem.IResStringData[ ls_text.Count ];
					for ( var i = 0; i < ls_text.Count; ++i ) {
						tmp_txt[ i ] = ls_text[ i ];
					}
					
					CautionObjectYesNo.createAddObject(delegate {
							m_mode = 99;
							m_callback();
						}, delegate {
						}, tmp_txt);
				};
			}
			
			// Checks the same limits as the dimming in init; confirming moves to mode 6 and
			// declining changes nothing.
			if (m_nowGp >= USE_GP && m_conCount > 0 && m_gpButton.isTouchUp(input))
			{
				m_waitAnim = new SpriteAnimeObject();
				m_waitAnim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/battle.bytes");
				m_waitAnim.ChangeSeq(32);
				m_waitAnim.m_pos = m_gpButton.Pos;
				m_waitAnim.Update();
        // The preview shows the current GP and GP minus 50, for example 120 → 70.
        var txt = new IResFontSystem.IResStringData[] {
          IResFontSystem.IResStringData.createObject( "５０ＧＰを消費してコンティニューしますか？\n[コンティニュー：味方ユニット全復活、ＴＩＭＥ＋３０]\n現在の所持ＧＰ：", 1, Color.white ),
          IResFontSystem.IResStringData.createObject( string.Empty + GlobalDatas.m_userdata.m_money, 1, Color.yellow ),
          IResFontSystem.IResStringData.createObject( " → ", 1, Color.white ),
          IResFontSystem.IResStringData.createObject( string.Empty + ( GlobalDatas.m_userdata.m_money - 50 ), 1, Color.red ),
          IResFontSystem.IResStringData.createObject( "\n残りコンティニュー回数" + m_conCount + "回", 1, Color.white ),
        };

				m_waitCall = delegate {
					CautionObjectYesNo.createAddObject(delegate {
							m_mode = 6;
						}, delegate {
						}, txt);
				};
			}
			
			// Item path: confirming moves to mode 7, and the preview shows the count dropping by
			// one.
			if (m_itemNum > 0 && m_conCount > 0 && m_itemButton.isTouchUp(input))
			{
				m_waitAnim = new SpriteAnimeObject();
				m_waitAnim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/battle.bytes");
				m_waitAnim.ChangeSeq(32);
				m_waitAnim.m_pos = m_itemButton.Pos;
				m_waitAnim.Update();
        var txt = new IResFontSystem.IResStringData[] {
          IResFontSystem.IResStringData.createObject( "アイテムを消費してコンティニューしますか？\n[コンティニュー：味方ユニット全復活、ＴＩＭＥ＋３０]\n現在の所持アイテム数：", 1, Color.white ),
          IResFontSystem.IResStringData.createObject( string.Empty + m_itemNum, 1, Color.yellow ),
          IResFontSystem.IResStringData.createObject( " → ", 1, Color.white ),
          IResFontSystem.IResStringData.createObject( string.Empty + ( m_itemNum - 1 ), 1, Color.red ),
          IResFontSystem.IResStringData.createObject( "\n残りコンティニュー回数" + m_conCount + "回", 1, Color.white ),
        };

				m_waitCall = delegate {
					CautionObjectYesNo.createAddObject(delegate {
							m_mode = 7;
						}, delegate {
						}, txt);
				};
			}
			
			break;
		// Mode is set to 8 before the request starts, so the request is not sent again on the next
		// frame.
		case 6:
			m_mode = 8;
			connect_type2();
			break;
			
		case 7:
			m_mode = 8;
			connect_type3();
			break;
			
		case 8:
			textMain();
			break;
		
		// Applies the continue: adds m_addTime through the scene and then, if a player ship
		// exists, queues the blast and makes the ship invincible for m_invincibleTime.
		case 9:
			if (m_manager != null) {
				m_manager.continueFunc(m_addTime);
				
				BattleUnit unit = m_manager.getPlayerShip();
				
				BlowShipObject obj = BlowShipObject.createObject(unit, this.m_shipBrower, m_shipBrowerRange, m_palsyTime);
				if (obj != null)
				{
					m_manager.getBattleobjectManagaer().add(obj);
					unit.setInvincible(m_invincibleTime);
				}
			}
			
			m_mode = 99;
			break;
		
		case 99:
			break;
		}
	}
	
	/// <summary>
	/// Scrolls m_add_text when it is wider than 720: the offset drops by 2 each frame, and once it
	/// passes -len it wraps back to 720. For a width of 900, the text leaves at offset below -900
	/// and reenters from the right.
	/// </summary>
	void textMain() {
		m_continueAnim.Update();
		m_continueAnim2.Update();
		
		m_containerAnim.ForEach( delegate( SpriteAnimeObject v ){ v.Update(); } );
		
		float len = IRes2DManager.getStringWidth(m_add_text, 10);
		if (len > 720)
		{
			m_textOffset -= 2;
			if (m_textOffset < -len)
			{
				m_textOffset = 720;
			}
		}

	}
	
	/// <summary>
	/// Clears depth and covers the 720x960 screen with a sprite, then draws the current mode's
	/// panel shifted by the camera's y offset, with the press animation on top.
	/// </summary>
	public void draw() {
		IRes2DManager.clearDepth( 0, 0, 720, 960, 100 );
		IRes2DManager.drawSprite( string.Empty, 0, 0, 720, 960, 10, 0, 0, 0, 0.5f, 0, 0, 0, 0 );
		
		PsIRes.DrawWithOffset( 0f, IResSceneManager.getCameraOffset().y, 0, delegate {
			switch ( m_mode ) {
				case 0:
				case 1:
					break;
				case 2:
					normal_draw();
					break;
				case 3:
					noContinue_draw();
					break;
				case 4:
					yesGp_draw();
					break;
				case 5:
					yesItem_draw();
					break;
				case 99:
					break;
			}
			
			if ( m_waitAnim != null ) {
				m_waitAnim.Draw();
			}
		} );
	}
	
	/// <summary>
	/// The item icon is darkened when no items are left, matching the button dimming in init.
	/// </summary>
	void normal_draw()
	{
		m_continueAnim.Draw();
		
		draw_container();
		
		m_gpButton.draw();
		m_itemButton.draw();
		 
    Color color2 = (m_itemNum < 1) ? new Color(0.25f, 0.25f, 0.25f, 1.0f) : Color.white;
		IRes2DManager.drawSprite(GameParameter.createItemThumbnailPath( 80001125L ),
																0, 0,
																52, 52,
																0f,
		                            Matrix44.createTranslate ( m_itemButton.Pos.x+  9, m_itemButton.Pos.y +  9, 0 ), 
		                            color2, 0, 0, 1, 1 );
		m_noButton.draw();
	}
	
	void noContinue_draw()
	{
		m_continueAnim.Draw();
		
		draw_container();
	}
	
	void yesGp_draw()
	{
		m_continueAnim.Draw();
		
		draw_container();
	}
	
	void yesItem_draw()
	{
		m_continueAnim.Draw();
		
		draw_container();
	}
	
	/// <summary>
	/// Colosseum prompts show no containers. Each count is drawn twice, black one pixel down-right
	/// and then white, as a shadow.
	/// </summary>
	void draw_container()
	{
		if ( m_isColosseum ) {
			return;
		}
		
		m_continueAnim2.Draw();
		m_containerAnim.ForEach( delegate( SpriteAnimeObject v ){ v.Draw(); } );
		m_containerNum.ForEach( delegate( int num, int i ) {
			var nums = "x" + num;
			IRes2DManager.drawText( nums, 271 + 80 * i, 221, 0, Color.black, 10, 10, UnityEngine.TextAnchor.MiddleCenter );
			IRes2DManager.drawText( nums, 270 + 80 * i, 220, 0, Color.white, 10, 10, UnityEngine.TextAnchor.MiddleCenter );
		} );
	}
	
	public bool isEnd()
	{
		return m_mode == 99;
	}
	
	/// <summary>
	/// Does nothing; mode 0 still calls it once.
	/// </summary>
	void connect_type1()
	{
	}
	
	/// <summary>
	/// m_use_gp is set before the threads start because the continue request reads it when the
	/// request is built; connect_type3 does the same with false.
	/// </summary>
	void connect_type2()
	{
		m_use_gp = true;
		
		m_manager.m_manager.connectStart(
			LocalSaveData.createGetTicketThread( m_manager.m_manager, false, null, false ),
			createContinueThread( m_manager.m_manager, false )
		);
	}
	
	void connect_type3()
	{
		m_use_gp = false;
		
		m_manager.m_manager.connectStart(
			LocalSaveData.createGetTicketThread( m_manager.m_manager, false, null, false ),
			createContinueThread( m_manager.m_manager, false )
		);
	}
	
	/// <summary>
	/// The stage ID is fixed when the thread object is created, while user, ticket and type are
	/// read when the request delegate runs. On success, the ticket is deleted, GP is taken from the
	/// reply, an item is removed for item continues and the mode becomes 9. On error, the mode
	/// returns to 2 so the player can choose again.
	/// </summary>
	public NetworkThreadObject createContinueThread(MenuScene manager, bool dummy = true)
	{
		string stageId;
		
		if (m_isColosseum) {
			stageId = GCOLO_STAGE_ID;
		}
		else
		{
			stageId = m_manager.getStageID();
		}
		
		return new NetworkThreadObject( delegate {
				return new PrilaLio.GameConnectProt.continue_Q() {
					stage_id = stageId,
					user_id = LocalSaveData.getUserID(),
					type = (byte)( m_use_gp ? 1 : 2 ),
					ticket_id = LocalSaveData.getTicketID()
				};
			}
		, manager.createSuccessCall(delegate (PrilaLio.GameConnect.GssProtocolBase r) {
				PrilaLio.GameConnectProt.continue_R res = (PrilaLio.GameConnectProt.continue_R)r;
				LocalSaveData.deleteTicketID();
				
				GlobalDatas.m_userdata.m_money = res.gp;
				m_nowGp = res.gp;
				
				if (!m_use_gp)
				{
					GlobalDatas.m_userdata.subContinueItemNum();
				}
				
				m_mode = 9;
		}),manager.createErrorCall(delegate(){
			
			m_mode = 2;
			
		}),dummy);
	}
	
	public delegate void ContinueCallback();

	/// <summary>
	/// One-shot blast centred on the player's ship. The effect sprite follows the unit on every
	/// update, the push and paralysis apply only on the first update, and the object ends when the
	/// sprite finishes.
	/// </summary>
	public class BlowShipObject : BattleObject
	{
		private BattleUnit m_unit;
		private SpriteAnimeObject m_anim;
		private float m_range;
		private float m_power;
		private short m_palsyTime;
		bool m_doAct = true;

		public static BlowShipObject createObject(BattleUnit u, float power, float range, short palsyTime)
		{
			if (u == null)
			{
				// With no ship there is no blast, and the caller then skips invincibility too.
				return null;
			}

			var obj = new BlowShipObject();
			obj.m_anim = new SpriteAnimeObject();
			obj.m_anim.LoadFromFile(GameResourcesRoot.EFFECT_PATH + "attack/1107_a.bytes");
			obj.m_anim.ChangeSeq(0);
			obj.m_unit = u;
			obj.m_range = range;
			obj.m_power = power;
			obj.m_palsyTime = palsyTime;

			return obj;
		}

		public void draw()
		{
			m_anim.Draw();
		}

		public void update()
		{
			// The sprite follows the ship each frame at z -1.
			m_anim.m_pos.Set(m_unit.m_pos.x, m_unit.m_pos.y, -1.0f);
			m_anim.Update();

			if (m_doAct)
			{
				//全敵に対して
				List<BattleUnit> se = m_unit.m_manager.getArrys(1);
				// Side 1 holds the enemies; enemies at 0 or less HP are skipped.
				foreach(var u in se) {
					if (u.m_nowHP <= 0L)
					{
						continue;
					}

					if (BattleMath.getUnitToUnitRange(m_unit, u) <= m_range)
					{
						// The push direction is the unit vector from ship to enemy, so enemies
						// inside the range are driven straight away from the ship with m_power.
						u.addMoveHitPower(m_power, Vector2.normal(u.m_pos - m_unit.m_pos));
						u.m_palsy = true;
						u.m_palsyTime = m_palsyTime;
						u.createPalsyAnim();
					}
				}

				// Cleared after one pass, so the blast hits only once even though update keeps
				// running for the animation.
				m_doAct = false;
			}
		}

		public bool isEnd()
		{
			return m_anim.isEnd();
		}

		public BattleUnit getUnit()
		{
			return m_unit;
		}
		
		public void setLink(BattleObject obj) {
		}

		public bool isFirst ()
		{
			return false;
		}

		public bool update_wait() {
			return false;
		}
	}
}
