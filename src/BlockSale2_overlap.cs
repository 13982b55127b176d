using System;
using System.Collections.Generic;
using IRes;
using IRes.Math;
using UnityEngine;
using PrilaLio;
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;

/// <summary>
/// Screen object that wraps a BlockSale2 instance and forwards update, draw and exit calls to it,
/// keeping the wrapper's end state in step with the inner object.
/// </summary>
public class BlockSale2_overlap : GGeneObjectInterface
{
	/// <summary>
	/// Inner bulk-sale object. It is rebuilt from the stored constructor arguments on construction,
	/// on _init and on restore, so each entry to the screen starts from a fresh instance.
	/// </summary>
	public BlockSale2 obj = null;
	MenuScene m = null;
	int type;
	List<string> itemid = null;
	/// <summary>
	/// The menu scene, type and id list are kept in fields so that _init and _restoreAnimeStartFunc
	/// can rebuild obj with the same arguments later.
	/// </summary>
	public BlockSale2_overlap( MenuScene _m , int _type , List<string> _itemid ) : base()
	{
		m = _m;
		type = _type;
		itemid = _itemid;
		obj = new BlockSale2( m , type , itemid );
	}
	/// <summary>
	/// While the wrapper is returning or moving out behind an added scene, the in/out animation
	/// counts as finished only once the inner object reports isEnd. In every other mode the base
	/// class decides.
	/// </summary>
	public override bool _isInOutAnimetionEnd()
	{
		bool tmp = true;
		if( m_return_end_mode || m_add_scene_out_mode )
		{
			return obj.isEnd() == tmp;
		}
		return base._isInOutAnimetionEnd();
	}

	public override void _init()
	{
		obj = new BlockSale2( m , type , itemid );
	}

	/// <summary>
	/// m_end is only ever set to true here and never cleared, so once the inner object ends, the
	/// wrapper stays ended.
	/// </summary>
	public override void _main( IResInput input )
	{
		obj.main( input );
		if( obj.isEnd() )
		{
			m_end = true;
		}
	}

	public override void _draw()
	{
		obj.draw();
	}

	/// <summary>
	/// obj.exit() runs before the base return animation starts, so the inner object is told to
	/// leave first.
	/// </summary>
	public override void _returnAnimeStartFunc()
	{
		obj.exit();
		base._returnAnimeStartFunc();
	}

	public override int getDrawState()
	{
		return 16;
	}

	/// <summary>
	/// Restoring replaces the inner object rather than reusing it, which discards any state it had
	/// built up before the screen was left.
	/// </summary>
	public override void _restoreAnimeStartFunc()
	{
		obj = new BlockSale2( m , type , itemid );
		base._restoreAnimeStartFunc();
	}

	public override String getGuidanceText()
	{
		return "一括売却画面です";
	}
}


/// <summary>
/// Confirmation popup for a bulk sale. _init lays out a thumbnail grid of the items and adds up
/// their sale value. _main gates the decide button on the scroll position, plays a button effect,
/// then opens a yes/no caution. Choosing yes sends the disposal request. endFunc reports through
/// endcall whether a sale was confirmed.
/// </summary>
public class BlockSale2_present : GGeneObjectInterface
{
	/// <summary>
	/// Horizontal offset used by _draw on every frame. The frame position picks it up only once, in
	/// _init.
	/// </summary>
	public Vector2 m_anim_offset = new Vector2( 0.0f , 0.0f );

	/// <summary>
	/// Items to sell. Its order fixes the grid layout, and its ids and costs form the disposal
	/// request.
	/// </summary>
	List< BlockSale_present_data > m_item_list = new List< BlockSale_present_data >();
	List< ThumbnailObject > m_thumbnailObj = new List< ThumbnailObject >();

	/// <summary>
	/// Sum of m_cost over m_item_list, rebuilt on each _init.
	/// </summary>
	int m_captal = 0;

	/// <summary>
	/// Set to 1 when any item has m_rare of at least 5. This selects the red warning text and loads
	/// the rare bar sprite.
	/// </summary>
	byte m_rarecheck = 0;

	IResWindowFrame m_frame = new IResWindowFrame();

	SpriteAnimeObject m_baseObj = new SpriteAnimeObject();
	SpriteAnimeObject m_title = new SpriteAnimeObject();
	IResFontSystem.IResStringData[]	m_message = null;

	SpriteAnimeObject m_storage_num = new SpriteAnimeObject();
	SpriteAnimeObject m_operator = new SpriteAnimeObject();

	SpriteAnimeObject m_rare_bar = new SpriteAnimeObject();

	IResTouchButton m_decision_button = null;
	IResTouchButton m_cancel_button = null;
	SpriteAnimeObject m_messageObj = new SpriteAnimeObject();
	/// <summary>
	/// Invoked unconditionally in endFunc, so it must be non-null before the popup ends.
	/// </summary>
	public Callback endcall = null;
	bool issell = false;
	public delegate void	Callback( bool yes_no );

	/// <summary>
	/// Effect played after a button press. The ok and cancel flags record which button started it,
	/// and waitanime blocks any further press until the effect finishes.
	/// </summary>
	SpriteAnimeObject buttoneffect = null;
	bool button_ok_flage = false;
	bool button_cancel_flage = false;
	bool waitanime = false;
	public BlockSale2_present( List<BlockSale_present_data> _itemlist , Callback _endcall )
	{
		m_item_list = _itemlist;
		endcall = _endcall;
	}
	String extraText = String.Empty;
	/// <summary>
	/// Plain data record for one item. m_type is compared against LocalSaveData.Ticket_Type values
	/// to choose the thumbnail kind and its layout.
	/// </summary>
	public class BlockSale_present_data
	{
		public string m_id;
		public int m_card_id;
		public short m_level;
		public byte m_rare;
		public int m_cost;
		public int m_type;

		public static BlockSale_present_data create( string id , int card_id ,  short level , byte rare , int cost , int type )
		{
			BlockSale_present_data instance = new BlockSale_present_data();
			instance.m_id = id;
			instance.m_card_id = card_id;
			instance.m_level = level;
			instance.m_rare = rare;
			instance.m_cost = cost;
			instance.m_type = type;

			return instance;
		}
	}
	/// <summary>
	/// Builds one thumbnail per item in list order, placing each on a grid inside a 435-wide frame.
	/// A ship always starts a new row unless the previous item was also a ship. Any other item
	/// starts a new row when the previous item was a ship. Within a run, x wraps to 0 once it
	/// reaches 242 (600-358). Small cells step by 80.5, so five fit per row (x = 0, 80.5, 161,
	/// 241.5, 322). Ships step by 125.5, so three fit per row (x = 0, 125.5, 251).
	/// </summary>
	public override void _init()
	{
		m_rarecheck = 0;
		Vector2 pos = new Vector2(0,0);
		m_captal = 0;
		if( m_item_list != null )
		{
			for( int i = 0 ; i < m_item_list.Count ; i++ )
			{
				//レアリティ5以上のカードが１つでもあったら警告
				if( m_item_list[i].m_rare >= 5 ) m_rarecheck = 1;

				// The first item (i == 0) skips the position update and is placed at (0,0). Types
				// not listed below add no thumbnail but still count toward the capital total.
				switch( m_item_list[i].m_type )
				{
				case LocalSaveData.Ticket_Type.UNIT:
					//最初のセルチェック
					if( i != 0 )
					{
						if( m_item_list[i-1].m_type == LocalSaveData.Ticket_Type.SHIP )
						{
							pos.x = 0.0f;
							pos.y += 80.5f;
						}
						else
						{
							if( pos.x >= 600.0f - 358.0f )
							{
								pos.x = 0.0f;
								pos.y += 80.5f;
							}
							else
							{
								pos.x += 80.5f;
							}
						}
					}
					ThumbnailObject thumbobj = ThumbnailObject.createObject( GameParameter.createUnitThumbnailPath( m_item_list[i].m_card_id ) , false , 0 );
					thumbobj.addLvIcon( m_item_list[i].m_level );
					thumbobj.setImageSize( 75 , 75 );
					thumbobj.m_pos = new Vector3( pos.x , pos.y , 0.0f );
					thumbobj.m_button.m_active = false;
					m_thumbnailObj.Add( thumbobj );
					break;
				case LocalSaveData.Ticket_Type.SHIP:
					//最初のセルチェック
					if( i != 0 )
					{
						//一個前が増援艦でなければ改行
						if( m_item_list[i-1].m_type != LocalSaveData.Ticket_Type.SHIP )
						{
							pos.x = 0.0f;
							pos.y += 80.5f;
						}
						else
						{
							if( pos.x >= 600.0f - 358.0f )
							{
								pos.x = 0.0f;
								pos.y += 80.5f;
							}
							else
							{
								pos.x += 125.5f;
							}
						}
					}
					ThumbnailObject shthumbobj = ThumbnailObject.createObject( GameParameter.createShipThumbnailPath( m_item_list[i].m_card_id ) , false , 0 );
					shthumbobj.addLvIcon( m_item_list[i].m_level );
					shthumbobj.setImageSize( 120 , 60 );
					// Ships are 120x60 instead of 75x75, so they are lowered by 7.5 to sit closer
					// to the vertical middle of the 80.5 row.
					shthumbobj.m_pos = new Vector3( pos.x , pos.y + 7.5f , 0.0f );
					shthumbobj.m_button.m_active = false;
					m_thumbnailObj.Add( shthumbobj );
					break;
				case LocalSaveData.Ticket_Type.CHARA:
					//最初のセルチェック
					if( i != 0 )
					{
						if( m_item_list[i-1].m_type == LocalSaveData.Ticket_Type.SHIP )
						{
							pos.x = 0.0f;
							pos.y += 80.5f;
						}
						else
						{
							if( pos.x >= 600.0f - 358.0f )
							{
								pos.x = 0.0f;
								pos.y += 80.5f;
							}
							else
							{
								pos.x += 80.5f;
							}
						}
					}
					ThumbnailObject cthumbobj = ThumbnailObject.createObject( GameParameter.createCharaThumbnailPath( m_item_list[i].m_card_id , false ) , false , 0 );
					cthumbobj.addLvIcon( m_item_list[i].m_level );
					cthumbobj.setImageSize( 75 , 75 );
					cthumbobj.m_pos = new Vector3( pos.x , pos.y , 0.0f );
					cthumbobj.m_button.m_active = false;
					m_thumbnailObj.Add( cthumbobj );
					break;
				case LocalSaveData.Ticket_Type.OP_PARTS:
					//最初のセルチェック
					if( i != 0 )
					{
						if( m_item_list[i-1].m_type == LocalSaveData.Ticket_Type.SHIP )
						{
							pos.x = 0.0f;
							pos.y += 80.5f;
						}
						else
						{
							if( pos.x >= 600.0f - 358.0f )
							{
								pos.x = 0.0f;
								pos.y += 80.5f;
							}
							else
							{
								pos.x += 80.5f;
							}
						}
					}
					ThumbnailObject oppthumbobj = ThumbnailObject.createObject( GameParameter.createOptionPartThumbnailPath( m_item_list[i].m_card_id ) , false , 0 );
					oppthumbobj.setImageSize( 75 , 75 );
					oppthumbobj.m_pos = new Vector3( pos.x , pos.y , 0.0f );
					oppthumbobj.m_button.m_active = false;
					m_thumbnailObj.Add( oppthumbobj );
					break;
				case LocalSaveData.Ticket_Type.ITEM:
					if( i != 0 )
					{
						if( m_item_list[i-1].m_type == LocalSaveData.Ticket_Type.SHIP )
						{
							pos.x = 0.0f;
							pos.y += 80.5f;
						}
						else
						{
							if( pos.x >= 600.0f - 358.0f )
							{
								pos.x = 0.0f;
								pos.y += 80.5f;
							}
							else
							{
								pos.x += 80.5f;
							}
						}
					}
					ThumbnailObject itemthumbObj = ThumbnailObject.createObject( GameParameter.createItemThumbnailPath( m_item_list[i].m_card_id ) , false , 0 );
					itemthumbObj.setImageSize( 75 , 75 );
					itemthumbObj.m_pos = new Vector3( pos.x , pos.y , 0.0f );
					itemthumbObj.m_button.m_active = false;
					m_thumbnailObj.Add( itemthumbObj );	
					break;
				// All these ticket types share the small-cell layout and the special thumbnail
				// path. None of them gets a level icon.
				case LocalSaveData.Ticket_Type.PO3:
				case LocalSaveData.Ticket_Type.PO2:
				case LocalSaveData.Ticket_Type.PO1:
				case LocalSaveData.Ticket_Type.SPPO3:
				case LocalSaveData.Ticket_Type.SPPO2:
				case LocalSaveData.Ticket_Type.SPPO1:
				case LocalSaveData.Ticket_Type.OD1:
				case LocalSaveData.Ticket_Type.OD2:
				case LocalSaveData.Ticket_Type.MICRO:
				case LocalSaveData.Ticket_Type.MICRO2:
				{
					//最初のセルチェック
					if( i != 0 )
					{
						if( m_item_list[i-1].m_type == LocalSaveData.Ticket_Type.SHIP )
						{
							pos.x = 0.0f;
							pos.y += 80.5f;
						}
						else
						{
							if( pos.x >= 600.0f - 358.0f )
							{
								pos.x = 0.0f;
								pos.y += 80.5f;
							}
							else
							{
								pos.x += 80.5f;
							}
						}
					}
					ThumbnailObject spthumbobj = ThumbnailObject.createObject( GameParameter.createSpecialThumbnailPath( m_item_list[i].m_card_id ) , false , 0 );
					spthumbobj.setImageSize( 75 , 75 );
					spthumbobj.m_pos = new Vector3( pos.x , pos.y , 0.0f );
					spthumbobj.m_button.m_active = false;
					m_thumbnailObj.Add( spthumbobj );	
				}
				break;
				}
			
				// The total is built from every item, including those whose type matched no case.
				m_captal += m_item_list[i].m_cost;
			}

			//売却価値を設定
			m_message = new IResFontSystem.IResStringData[5]{
				GameParameter.T( m_captal.ToString()+"CAPITALで、売却しますか？" , 1.0f , Color.white ) ,
				GameParameter.T( "\n"+GlobalDatas.m_userdata.m_capital.ToString() , 1.0f , new Color(0.0f,1.0f,1.0f,1.0f) ),
				GameParameter.T( "CAPITAL → " , 1.0f , Color.white ) ,
				GameParameter.T( Common.CLAMP( 999999999 , 0 , GlobalDatas.m_userdata.m_capital+m_captal ).ToString() , 1.0f , Color.red ) ,
				GameParameter.T( "CAPITAL" , 1.0f , Color.white )		
			};
		}
		
		// The frame's scroll content comes from listMain and listDraw. listDraw draws the
		// thumbnails, and listMain handles no input.
		m_frame.addObject( new IResCallBackObject( listMain , listDraw ) );
		// The frame position is read from m_anim_offset only here, while _draw reapplies the
		// offset to the other elements on every frame.
		m_frame.m_pos = new IRes.Math.Vector3( 247.0f + m_anim_offset.x , 100.0f + m_anim_offset.y, 0.0f ); 
		m_frame.WidthMax = 435.0f;
		// Scrollable height is the bottom of the last row, or the visible 270 when that is
		// smaller. For example, 12 small items make rows of 5, 5 and 2, the last row sits at y =
		// 161, 161 + 80.5 = 241.5, so HeightMax stays 270.
		m_frame.HeightMax =  ((pos.y + 80.5f) > 270.0f ? (pos.y + 80.5f) : 270.0f);
		m_frame.Width = 435.0f;
		m_frame.Height = 270.0f;
		m_frame.drawScrollBerWidth = false;
		m_frame.drawScrollBerHeight = true;
		m_frame.m_frameColor = new Color( 0.5f , 0.5f , 0.5f , 0.0f );

		setOBJ();		
	}

	/// <summary>
	/// Loads the decide and cancel buttons and the base, title, message and counter sprites, mostly
	/// from list2.bytes with fixed sequence indices. The rare bar is reloaded only when m_rarecheck
	/// is 1, otherwise the field keeps its default object.
	/// </summary>
	void	setOBJ()
	{
		//決定
		SpriteAnimeObject anim_elem = new SpriteAnimeObject();
		anim_elem.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
		anim_elem.ChangeSeq( 61 );

		m_decision_button = new IResTouchButton();
		m_decision_button.setSpriteAnime( anim_elem , 0.0f , 0.0f , false , false );
		m_decision_button.Height = 40.0f;		//トグルボタンなので縦だとボタンが押しにくいので調整
		m_decision_button.Width = 90.0f;
		m_decision_button.noTouchIndex = 61;
		m_decision_button.onTouchIndex = 61;
		m_decision_button.Pos = new Vector3( 475 , 390 , 0.0f ); 
		m_decision_button.m_touchSe = 4;
		//キャンセル
		anim_elem = new SpriteAnimeObject();
		anim_elem.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
		anim_elem.ChangeSeq( 60 );

		m_cancel_button = new IResTouchButton();
		m_cancel_button.setSpriteAnime( anim_elem , 0.0f , 0.0f , false , false );
		m_cancel_button.Height = 40.0f;		//トグルボタンなので縦だとボタンが押しにくいので調整
		m_cancel_button.Width = 90.0f;
		m_cancel_button.noTouchIndex = 60;
		m_cancel_button.onTouchIndex = 60;
		m_cancel_button.Pos = new Vector3( 578 , 390 , 0.0f ); 
		m_cancel_button.m_touchSe = 3;

		if( m_rarecheck == 1 )
		{
			m_rare_bar = new SpriteAnimeObject();
			m_rare_bar.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/rare2.bytes");
			m_rare_bar.ChangeSeq( 0 );
			m_rare_bar.m_pos.Set( 0.0f , 0.0f , 0.0f );
		}

		m_messageObj = new SpriteAnimeObject();
		m_messageObj.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
		m_messageObj.ChangeSeq( 7 );
		m_messageObj.m_pos.Set( 40 , 383.0f , 0.0f );

		m_baseObj = new SpriteAnimeObject();
		m_baseObj.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
		m_baseObj.ChangeSeq( 6 );
		m_baseObj.m_pos.Set( 0.0f , 0.0f , 0.0f );
		
		m_title = new SpriteAnimeObject();
		m_title.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
		m_title.ChangeSeq( 27 );
		m_title.m_pos.Set( 40.0f , 55.0f , 0.0f );

		m_storage_num = new SpriteAnimeObject();
		m_storage_num.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
	}
	
	/// <summary>
	/// Each frame first gates the decide button by scroll position, then checks the finished button
	/// effects, then new presses, and last updates the frame. A finishing effect returns early, so
	/// the frame scroll is not updated on that frame.
	/// </summary>
	public override void _main(IResInput input)
	{
		//すくろーるバーが限界まで来ていたらオブジェクトを押せるようにする
		if( m_frame.m_scroll.y + m_frame.Height + 10.0f >= m_frame.HeightMax )
		{
			// Decide becomes active only once the view is within 10 of the bottom. With HeightMax
			// at 270 and Height at 270 this already holds at scroll 0. A taller list must be
			// scrolled down first.
			m_decision_button.m_active = true;		//押せるようにする
			m_decision_button.m_object.color = new SpriteAnimetion.Color( 128 , 128 , 128 , 255 );	//通常色に戻す		
		}
		else
		{
			m_decision_button.m_active = false;		//押せないようにする
			m_decision_button.m_object.color = new SpriteAnimetion.Color( 64 , 64 , 64 , 255 );	//暗くする		
		}

		//オーナー通知finishチェック
		if( button_ok_flage && buttoneffect.isEnd() )
		{
			// Clearing the flags and the effect here, before the caution opens, lets a later press
			// start a fresh effect.
			waitanime = false;
			button_ok_flage = false;
			buttoneffect = null;
			//確認メッセージ表示

			extraText = "売却する場合は[決定]を、売却しない場合は[キャンセル]を選択してください。";
			// The rarity warning version adds two red header lines to the five-part price message.
			IResFontSystem.IResStringData[] array = null;
			if( m_rarecheck == 1 )
			{
				array = new IResFontSystem.IResStringData[7]{
					GameParameter.T( "※※注意※※" , 1.0f , Color.red ) ,
					GameParameter.T( "\nSRARE以上のカードを選択中です。" , 1.0f , Color.red ) ,
					GameParameter.T( "\n"+m_captal+"CAPITALで売却しますか？" , 1.0f , Color.white ) ,
					GameParameter.T( "\n"+GlobalDatas.m_userdata.m_capital.ToString() , 1.0f , Color.yellow ) ,
					GameParameter.T( "CAPITAL → " , 1.0f , Color.white ) ,
					GameParameter.T( Common.CLAMP( 999999999 , 0 , GlobalDatas.m_userdata.m_capital+m_captal ).ToString() , 1.0f , Color.red ) ,
					GameParameter.T( "CAPITAL" , 1.0f , Color.white )		
				};
			}
			else
			{
				array = new IResFontSystem.IResStringData[5]{
					GameParameter.T( m_captal.ToString()+"CAPITALで売却しますか？" , 1.0f , Color.white ) ,
					GameParameter.T( "\n"+GlobalDatas.m_userdata.m_capital.ToString() , 1.0f , Color.yellow ),
					GameParameter.T( "CAPITAL → " , 1.0f , Color.white ) ,
					GameParameter.T( Common.CLAMP( 999999999 , 0 , GlobalDatas.m_userdata.m_capital+m_captal ).ToString() , 1.0f , Color.red ) ,
					GameParameter.T( "CAPITAL" , 1.0f , Color.white )		
				};
			}
			// Yes clears the guidance text, starts the disposal request and marks issell, which
			// endFunc later passes to endcall. No only clears the guidance text and leaves the
			// popup open.
			CautionObjectYesNo.createAddObject(
			delegate
			{
				extraText = String.Empty;
				//補給所でデータをWEBに
				Disposel();
				// issell is set when the request is started, not when the server answers.
				issell = true;
			} ,
			delegate
			{
				extraText = String.Empty;
			} , array );
			// Returning here skips the press checks and the frame update for the frame on which
			// the caution opens.
			return;
		}


		//決定ボタンが押されたらオペレーター通知へ
		if( m_decision_button.isTouchUp( input ) && !waitanime )
		{
			// The press is not acted on at once. The effect at the button position must finish
			// first, which the checks above see on later frames as _draw advances it.
			waitanime = true;
			button_ok_flage = true;
			buttoneffect = new SpriteAnimeObject();
			buttoneffect.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes" );
			buttoneffect.ChangeSeq( 1 );
			buttoneffect.m_speed = GameParameter.button_effect_speed;
			buttoneffect.m_pos = m_decision_button.Pos;
			buttoneffect.m_scale = new Vector3( 1 , 1 , 1 );
			buttoneffect.Update();
		}
		

		//オーナー通知finishチェック
		if( button_cancel_flage && buttoneffect.isEnd() ) 
		{
			waitanime = false;
			button_cancel_flage = false;
			buttoneffect = null;
			// After the cancel effect ends, the popup starts its return animation, and issell
			// stays false unless a sale was started earlier.
			_returnAnimeStartFunc();
			return;
		}
		
		//キャンセルボタンが押されたらオペレーター通知へ
		if( m_cancel_button.isTouchUp( input ) && !waitanime )
		{
			waitanime = true;
			button_cancel_flage = true;
			buttoneffect = new SpriteAnimeObject();
			buttoneffect.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes" );
			buttoneffect.ChangeSeq( 1 );
			buttoneffect.m_speed = GameParameter.button_effect_speed;
			buttoneffect.m_pos = m_cancel_button.Pos;
			buttoneffect.m_scale = new Vector3( 1 , 1 , 1 );
			buttoneffect.Update();
		}
		
		// The frame update runs last, so the scroll gate at the top uses the scroll position from
		// the previous frame.
		m_frame.main( input );
	}
	
	/// <summary>
	/// Elements are drawn in order, each covering the ones before it: base, title, counter,
	/// operator sprite, scroll frame, buttons, message panel and text, rare bar, and last the
	/// button effect.
	/// </summary>
	public override void _draw()
	{
		if( m_baseObj != null )
		{
			m_baseObj.m_pos.Set( 0.0f+ m_anim_offset.x , 0 , 0.0f );
			m_baseObj.Update();
			m_baseObj.Draw();
		}
		
		if( m_title != null )
		{
			m_title.m_pos.Set( 40.0f+ m_anim_offset.x , 55.0f , 0.0f );
			m_title.Update();
			m_title.Draw();
		}
		
		if( m_storage_num != null )
		{
			// The counter draws three digits each for the item count and the max, as hundreds,
			// tens and ones, using sequence digit + 9. For example, 37 draws sequences 9, 12 and
			// 16.
			m_storage_num.drawSetSequenceAndTime( 8 , 0.0f , Matrix44.createTranslate( 555+ m_anim_offset.x , 65 , 0 ) );
			//現在+売却アイテム
			int ITEM_NOW_NUM = m_item_list.Count;
			m_storage_num.drawSetSequenceAndTime( (short)((ITEM_NOW_NUM)/100+9), 0.0f , Matrix44.createTranslate( 510+ m_anim_offset.x , 65 , 0 ) );
			ITEM_NOW_NUM%=100;
			m_storage_num.drawSetSequenceAndTime( (short)((ITEM_NOW_NUM)/10+9), 0.0f , Matrix44.createTranslate( 525+ m_anim_offset.x , 65 , 0 ) );
			ITEM_NOW_NUM%=10;
			m_storage_num.drawSetSequenceAndTime( (short)((ITEM_NOW_NUM)+9), 0.0f , Matrix44.createTranslate( 540+ m_anim_offset.x , 65 , 0 ) );

			//MAX
			int ITEM_MAX = LocalSaveData.m_present_box_disposal_num;
			m_storage_num.drawSetSequenceAndTime( (short)((ITEM_MAX)/100+9), 0.0f , Matrix44.createTranslate( 570+ m_anim_offset.x , 65 , 0 ) );
			ITEM_MAX%=100;
			m_storage_num.drawSetSequenceAndTime( (short)((ITEM_MAX)/10+9), 0.0f , Matrix44.createTranslate( 585+ m_anim_offset.x , 65 , 0 ) );
			ITEM_MAX%=10;
			m_storage_num.drawSetSequenceAndTime( (short)((ITEM_MAX)+9), 0.0f , Matrix44.createTranslate( 600+ m_anim_offset.x , 65 , 0 ) );
		}

		// Operator 19 is drawn with an x translation of -4.8, and every other operator with -44.8.
		if( LocalSaveData.getOperator() == 19 )
		{
			IRes2DManager.drawSprite( GameParameter.createOperatorPath( LocalSaveData.getOperator() ) , 0.0f , -272.0f , 256.0f , 0.0f , 0.0f 
						, Matrix44.createScale( 1.35f , 1.35f , 1.0f )*Matrix44.createTranslate( -4.8f+ m_anim_offset.x , 480.0f , 0.0f )
						, 0.5f , 0.5f , 0.5f , 1.0f , 0.0f , 0.0f , 1.0f , 1.0f );
		}
		else
		{
			IRes2DManager.drawSprite( GameParameter.createOperatorPath( LocalSaveData.getOperator() ) , 0.0f , -272.0f , 256.0f , 0.0f , 0.0f 
						, Matrix44.createScale( 1.35f , 1.35f , 1.0f )*Matrix44.createTranslate( -44.8f+ m_anim_offset.x , 480.0f , 0.0f )
						, 0.5f , 0.5f , 0.5f , 1.0f , 0.0f , 0.0f , 1.0f , 1.0f );
		}

		m_frame.draw();

		if( m_decision_button != null )
		{
			m_decision_button.draw();
		}
		if( m_cancel_button != null )
		{
			m_cancel_button.draw();
		}

		if( m_messageObj != null )
		{
			m_messageObj.Update();
			m_messageObj.Draw();
		}

		if( m_message != null )
		{
			IRes2DManager.drawText( 51+ m_anim_offset.x , 390 , 0 , TextAnchor.UpperLeft , m_message );
		}

		if( m_rare_bar != null )
		{
			m_rare_bar.Update();
			m_rare_bar.Draw();			
		}
		
		if( buttoneffect != null )
		{
			buttoneffect.Update();
			buttoneffect.Draw();
		}
	}

	/// <summary>
	/// The list takes no input, so listMain always returns 0.
	/// </summary>
	public int listMain( IResInput input )
	{
		return 0;
	}
	
	/// <summary>
	/// Each thumbnail is drawn only when its vertical span from pos.y to pos.y + 70 passes the
	/// frame's drawScope test.
	/// </summary>
	public void listDraw( IRes.Math.Vector3 scroll )
	{
		for( int i = 0 ; i < m_thumbnailObj.Count ; i++ )
		{
			if( m_frame.drawScope( m_thumbnailObj[i].m_pos.y , m_thumbnailObj[i].m_pos.y + 70 ) )
			{
				m_thumbnailObj[i].draw();
				m_thumbnailObj[i].drawIcon();
			}
		}
	}
	
	public override string getGuidanceText()
	{
		// A non-empty extraText, set while a caution is showing, takes priority over the default
		// guidance.
		if( String.IsNullOrEmpty( extraText ) == false ) return extraText;
		return "[決定]を選択すると一括売却されます。売却しない場合は[キャンセル]を選択してください。";
	}
	
		
	/// <summary>
	/// Reports whether a sale was confirmed before the base end handling runs.
	/// </summary>
	public override void endFunc()
	{
		endcall( issell );
		base.endFunc();
	}


	//--------------------------------------------------------------------
	//消滅
	//--------------------------------------------------------------------
	void Disposel(  )
	{
		// The ticket-fetch thread is passed before the disposal thread. The disposal query reads
		// LocalSaveData.getTicketID() when it is built.
		MenuScene.m_instance.connectStart( LocalSaveData.createGetTicketThread( MenuScene.m_instance , 
				   																NetworkSetting.IS_DUMMY_CONNECT_PRESENTS , 
																			 	null ) ,
			createDisposelThread( NetworkSetting.IS_DUMMY_CONNECT_PRESENTS ) );
		return;
	}	
		
	/// <summary>
	/// Ids and the capital total are copied into locals when the thread object is created, so later
	/// changes to m_item_list do not change the request.
	/// </summary>
	NetworkThreadObject createDisposelThread( bool dummy = true )
	{
		List< string > ids = new List< string >();
		int capital = 0;
		for( int i = 0 ; i < m_item_list.Count ; i++ )
		{
			ids.Add( m_item_list[i].m_id );
			capital += m_item_list[i].m_cost;
		}
		return new NetworkThreadObject( (NetworkThreadObject.connectSetup)delegate
			{
				disposal_present_Q q = new disposal_present_Q();
				q.user_id = (int)GlobalDatas.m_userdata.m_userID;
				q.ticket_id = LocalSaveData.getTicketID();
				q.num = (short)ids.Count;
				q.disposal_list = ids.ToArray();
				q.capital = capital;
				return q;
			} , 
			MenuScene.m_instance.createSuccessCall( 
			(NetworkThreadObject.connectSuccess)delegate( GssProtocolBase r )
			{
				// A null response, or one whose success is not 1, returns silently. The capital
				// and ticket are left unchanged and no message is shown. The error callback is
				// also empty.
				if( r == null )
				{
					return;
				}
				
				disposal_present_R c = (disposal_present_R)r;
				if( c.success != 1 )
				{
					return;
				}
				
				// The local capital is replaced by the server's value rather than increased by the
				// local total.
				GlobalDatas.m_userdata.m_capital = (int)c.capital;
				LocalSaveData.deleteTicketID();
				setCautionSingleCapital();
			} ) , 
			MenuScene.m_instance.createErrorCall( 
			(MenuScene.addCallback)delegate
			{
			} ) , 
			dummy );
	}
	
	/// <summary>
	/// Shows the result with the updated capital. Dismissing the message clears the guidance text
	/// and starts the popup's return animation, which leads to endFunc reporting issell.
	/// </summary>
	public void setCautionSingleCapital()
	{
		extraText = "画面をタッチしてください。";
		CautionObjectOk.createAddObject(
			delegate
			{
				extraText = String.Empty;
				_returnAnimeStartFunc();
			} , new IResFontSystem.IResStringData[3]{
				GameParameter.T( "売却しました。\n" , 1.0f , Color.white ) ,
				GameParameter.T( GlobalDatas.m_userdata.m_capital.ToString() , 1.0f , Color.red ) ,
				GameParameter.T( "CAPITAL" , 1.0f , Color.white )		
			} );
	}
}
