/*
 * Runs a bulk-sale confirmation screen for a list of owned items of one kind, chosen by the type
 * given to the constructor. The constructor adds up the sale value, builds a thumbnail grid inside
 * a scrolling frame, and loads the buttons and sprites. The screen is driven by repeated calls to
 * main with input and to draw. main is a small state machine in m_mode: the decision button opens
 * a yes/no dialog, a yes queues a ticket request and then the disposal request, and a successful
 * response moves to a step that updates local user data and shows a result dialog. The screen ends
 * by setting m_end and calling the registered callback with 0 on cancel or 1 after a completed
 * sale.
 */
using UnityEngine;
using IRes.Math;
using System.Collections.Generic;
using static PrilaLio.GameConnectProt;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;
public class BlockSale2
{

    /// <summary>
    /// Receives 0 when the user cancels and 1 once the sale has completed and its result dialog has
    /// been answered.
    /// </summary>
    public delegate void Callback(byte yes_no);
    /// <summary>
    /// Offset added to most drawn positions. Thumbnail and frame positions read it only in the
    /// constructor, where it still holds its initial zero; draw reads it again on every call.
    /// </summary>
    public Vector2 m_anim_offset = new Vector2(0.0f,0.0f);

	
	
	MenuScene m_manager;

	/// <summary>
	/// Screen state: 0 is the list with buttons, 30 starts the network sale, 99 waits for the
	/// connection, 40 applies the sale locally, 20 waits for the result dialog, and 41 finishes.
	/// Dialog and network callbacks also change it from outside main.
	/// </summary>
	int m_mode = 0;
	/// <summary>
	/// Sum of the disposal values of all items in m_itemids, computed once in the constructor for
	/// the messages. Each network request recomputes its own total.
	/// </summary>
	int m_captal = 0;
	/// <summary>
	/// Set to 1 when any MS, character or ship has rarity 5 or more; option parts never set it. It
	/// adds warning lines to the confirmation dialog and causes the rare effect to be loaded.
	/// </summary>
	byte m_rarecheck = 0;
	/// <summary>
	/// Text for the bottom message band: the sale total, the current capital, and the capital after
	/// the sale.
	/// </summary>
	IResFontSystem.IResStringData[] m_message;
	int m_type = 0;
	//0＝MS，1＝キャラクター，2＝戦艦，3＝オプションパーツ
	List<string> m_itemids = new List<string>();
	/// <summary>
	/// One thumbnail per item, in the same order as m_itemids, placed in the grid that listDraw
	/// renders.
	/// </summary>
	List<ThumbnailObject> m_thumbnailObj = new List<ThumbnailObject>();
	/// <summary>
	/// Scrolling list frame whose contents are drawn through the listDraw callback registered in
	/// the constructor.
	/// </summary>
	IResWindowFrame m_frame = new IResWindowFrame();
	IResTouchButton m_decision_button = null;
	IResTouchButton m_cancel_button = null;

	SpriteAnimeObject m_baseObj = new SpriteAnimeObject();			//背景グラフィック
	SpriteAnimeObject m_title = new SpriteAnimeObject();			//売却確認タイトル
	SpriteAnimeObject m_storage_num = new SpriteAnimeObject();		//ストレージ容量
	SpriteAnimeObject m_operator = new SpriteAnimeObject();			//オペレーター画像
	SpriteAnimeObject m_push_anim = null;							//ボタンを押したときのエフェクト
	/// <summary>
	/// 0xff means nothing has been pressed yet, 1 the decision button, and 2 the cancel button. It
	/// is read only once the press effect has finished.
	/// </summary>
	byte m_push_no = 0xff;											//何を押したか

	//エフェクト
	SpriteAnimeObject m_rare_bar = new SpriteAnimeObject();			//Rairty5アラートエフェクト

	//メッセージ
	SpriteAnimeObject m_messageObj = new SpriteAnimeObject();		//メッセージ帯

	bool m_end = false;				//終了フラグ
	/// <summary>
	/// 0 after a cancel and 1 after a completed sale, set just before m_end.
	/// </summary>
	public int m_end_type;		//どうして終わったか

	//Callback
	public BlockSale2.Callback m_call;

	// 注意用
	static CautionObjectYesNo.CallBack cmy;
	static CautionObjectYesNo.CallBack cmz;


    /// <summary>
    /// itemid is kept by reference, not copied, so every later step reads the same list. An unknown
    /// type matches no case, leaving m_message null and the grid empty.
    /// </summary>
    public BlockSale2(MenuScene scene,int type, List<string> itemid)
	{

		m_manager = scene;
		m_type = type;
		m_itemids = itemid;
		m_captal = 0;
		switch (m_type)
		{
			case 0://MS
				if (m_itemids != null)
				{
					for (int i = 0; i < m_itemids.Count; i++)
					{
						MSObject ms_obj = MSObject.createObject(m_itemids[i]);
						// Rarity 5 or more on a single item is enough to flag the whole sale.
						if (ms_obj.getRarity() >= 5)
						{
							m_rarecheck = 1;
						}
						m_captal += ms_obj.getDisposalCapital();
						ThumbnailObject obj_tmp = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(ms_obj.getID(), false), false);
						obj_tmp.addLvIcon(ms_obj.getLevel());
						obj_tmp.addWeaponRangeIcon(ms_obj.getWeaponType());
						obj_tmp.setImageSize(75, 75);
						// Five columns 80.5 units apart: item 7 goes to column 7 % 5 = 2 and row 7
						// / 5 = 1, giving x 161 and y 80.5.
						obj_tmp.m_pos = new Vector3(0 + m_anim_offset.x + 80.5f * (i % 5), 0 + m_anim_offset.y + 80.5f * (i / 5), 0);
						// Thumbnails are display-only on this screen, so their buttons are
						// switched off.
						obj_tmp.m_button.m_active = false;
						m_thumbnailObj.Add(obj_tmp);
					}
				}
				// The fourth part shows the capital after the sale, passed through Common.CLAMP
				// with bounds 0 and 999999999. The same layout is repeated for every type.
				IResFontSystem.IResStringData[] message_data = { 
																			GameParameter.T(m_captal + "CAPITALで、売却しますか？", 1.0f, Color.white),
																			GameParameter.T("\n" + GlobalDatas.m_userdata.m_capital.ToString(), 1.0f, new Color(0, 1, 1, 1)),
	                                                                        GameParameter.T("CAPITAL" + " → ", 1.0f, Color.white),
																	   GameParameter.T(Common.CLAMP(999999999, 0, GlobalDatas.m_userdata.m_capital+ m_captal).ToString(), 1.0f, Color.red),
																		  GameParameter.T("CAPITAL", 1.0f, Color.white)
																														};
				m_message = message_data;
				break;
			case 1://キャラクター
				
				for (int i = 0; i < m_itemids.Count; i++)
				{
					CharaObject ch_obj = CharaObject.createObject(m_itemids[i]);
					if (ch_obj.getRarity() >= 5)
					{
						m_rarecheck = 1;
					}
					m_captal += ch_obj.getDisposalCapital();
					ThumbnailObject obj_tmp = ThumbnailObject.createObject(GameParameter.createCharaThumbnailPath(ch_obj.getID(), false, false), false);
					obj_tmp.addLvIcon(ch_obj.getLevel());
					obj_tmp.setImageSize(75, 75);
					obj_tmp.m_pos = new Vector3(0 + m_anim_offset.x + 80.5f * (i % 5), 0 + m_anim_offset.y + 80.5f * (i / 5), 0);
					obj_tmp.m_button.m_active = false;
					m_thumbnailObj.Add(obj_tmp);
				}
				IResFontSystem.IResStringData[] message_data2 = { 
																			GameParameter.T(m_captal + "CAPITALで、売却しますか？", 1.0f, Color.white),
																			GameParameter.T("\n" + GlobalDatas.m_userdata.m_capital.ToString(), 1.0f, new Color(0, 1, 1, 1)),
	                                                                        GameParameter.T("CAPITAL" + " → ", 1.0f, Color.white),
																	   GameParameter.T(Common.CLAMP(999999999, 0, GlobalDatas.m_userdata.m_capital+ m_captal).ToString(), 1.0f, Color.red),
																		  GameParameter.T("CAPITAL", 1.0f, Color.white)
																														};
				m_message = message_data2;
				break;

			case 2://戦艦
				if (m_itemids != null)
				{
					for (int i = 0; i < m_itemids.Count; i++)
					{
						WSObject ws_obj = WSObject.createObject(m_itemids[i]);
						if (ws_obj.getRarity() >= 5)
						{
							m_rarecheck = 1;
						}
						m_captal += ws_obj.getDisposalCapital();
						ThumbnailObject obj_tmp = ThumbnailObject.createObject(GameParameter.createShipThumbnailPath(ws_obj.getID(), false), false);
						obj_tmp.addLvIcon(ws_obj.getLevel());
						obj_tmp.addWeaponRangeIcon(ws_obj.getWeaponType());
						obj_tmp.setImageSize(120, 60);
						// Ships use three columns, with steps of 125.5 by 65.5 to fit the wider
						// 120 by 60 image. Item 4 lands at column 1, row 1, which is x 125.5 and y
						// 65.5.
						obj_tmp.m_pos = new Vector3(0 + m_anim_offset.x + 125.5f * (i % 3), 0 + m_anim_offset.y + 65.5f * (i / 3), 0);
						obj_tmp.m_button.m_active = false;
						m_thumbnailObj.Add(obj_tmp);
					}
				}
				IResFontSystem.IResStringData[] message_data3 = { 
																			GameParameter.T(m_captal + "CAPITALで、売却しますか？", 1.0f, Color.white),
																			GameParameter.T("\n" + GlobalDatas.m_userdata.m_capital.ToString(), 1.0f, new Color(0, 1, 1, 1)),
	                                                                        GameParameter.T("CAPITAL" + " → ", 1.0f, Color.white),
																	   GameParameter.T(Common.CLAMP(999999999, 0, GlobalDatas.m_userdata.m_capital+ m_captal).ToString(), 1.0f, Color.red),
																		  GameParameter.T("CAPITAL", 1.0f, Color.white)
																														};
				m_message = message_data3;
				break;
			case 3://opliation
				for (int i = 0; i < m_itemids.Count; i++)
				{
					OpObject op_obj = OpObject.createObject(m_itemids[i]);
					// Option parts use getDisposal and get no level icon, no weapon icon and no
					// rarity check.
					m_captal += op_obj.getDisposal();
					ThumbnailObject obj_tmp = ThumbnailObject.createObject(GameParameter.createOptionPartThumbnailPath(op_obj.getID(), false), false);
					obj_tmp.setImageSize(75, 75);
					obj_tmp.m_pos = new Vector3(0 + m_anim_offset.x + 80.5f * (i % 5), 0 + m_anim_offset.y + 80.5f * (i / 5), 0);
					obj_tmp.m_button.m_active = false;
					m_thumbnailObj.Add(obj_tmp);
				}
				IResFontSystem.IResStringData[] message_data4 = { 
																			GameParameter.T(m_captal + "CAPITALで売却しますか？", 1.0f, Color.white),
																			GameParameter.T("\n" + GlobalDatas.m_userdata.m_capital.ToString(), 1.0f, new Color(0,1,1,1)),
                                                                        GameParameter.T("CAPITAL" + " → ", 1.0f, Color.white),
																   GameParameter.T(Common.CLAMP(999999999, 0, GlobalDatas.m_userdata.m_capital+m_captal).ToString(), 1.0f, Color.red),
																	  GameParameter.T("CAPITAL", 1.0f, Color.white)
																														};
				m_message = message_data4;
				break;
		}
			
		//ノーマルはリスト配置
        //戦艦３列配置
		int list_line = (m_type != 2) ? Mathf.CeilToInt(m_thumbnailObj.Count / 5.0f) : Mathf.CeilToInt(m_thumbnailObj.Count / 3.0f);
		// The frame calls back into listMain and listDraw for its contents.
		m_frame.addObject(new IResCallBackObject(listMain, listDraw));
		m_frame.m_pos = new IRes.Math.Vector3(247+ m_anim_offset.x, 100f + m_anim_offset.y, 0);
		m_frame.WidthMax = 435.0f;
        // list_line is the number of grid rows. 12 items need ceil(12 / 5) = 3 rows, and 3 × 80.5
        // = 241.5 is below 270, so the content height stays 270; 20 items give 4 rows and 322.
        // Ships divide by 3 and use 65.5 per row, so 10 ships give 4 rows and 262, which is also
        // raised to 270.
        if (m_type != 2)
        {
            m_frame.HeightMax = 80.5f * list_line > 270 ? 80.5f * list_line : 270;
        }
        else
        {
            m_frame.HeightMax = 65.5f * list_line > 270 ? 65.5f * list_line : 270;
        }
		m_frame.Width = 435.0f;
		// The visible area is 435 by 270. HeightMax above is the scrollable content height, and it
		// is never smaller than this view.
		m_frame.Height = 270.0f;
		m_frame.drawScrollBerWidth = false;
		m_frame.drawScrollBerHeight = true;
		m_frame.m_frameColor = new Color(0.5f, 0.5f, 0.5f, 0.0f);

		SpriteAnimeObject obj = new SpriteAnimeObject();
		// The buttons and most sprites load list2.bytes and pick a sequence by number.
		obj.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
		obj.ChangeSeq(61);
		m_decision_button = new IResTouchButton();
		m_decision_button.setSpriteAnime(obj,0,0,false,false);
		m_decision_button.Height = 40;
		m_decision_button.Width = 90;
		m_decision_button.noTouchIndex = 2;
		m_decision_button.onTouchIndex = 2;
		// The press effect in main is placed at this same point, 475,390; the cancel button and
		// its effect share 578,390.
		m_decision_button.Pos = new Vector3(475,390,0);
		m_decision_button.m_touchSe = 4;
		
		obj = new SpriteAnimeObject();
		obj.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
		obj.ChangeSeq(60);
		m_cancel_button = new IResTouchButton();
		m_cancel_button.setSpriteAnime(obj,0,0,false,false);
		m_cancel_button.Height = 40;
		m_cancel_button.Width = 90;
		m_cancel_button.noTouchIndex = 3;
		m_cancel_button.onTouchIndex = 3;
		m_cancel_button.Pos = new Vector3(578,390,0);
		m_cancel_button.m_touchSe = 3;

		// The rare effect is loaded and given a sequence only when a high-rarity item is part of
		// the sale.
		if (m_rarecheck == 1)
		{
			m_rare_bar = new SpriteAnimeObject();
            m_rare_bar.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/rare2.bytes");
			m_rare_bar.ChangeSeq(0);
			m_rare_bar.m_pos.Set(0, 0, 0);
		}

		m_messageObj = new SpriteAnimeObject();
		m_messageObj.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
		m_messageObj.ChangeSeq(7);
		m_messageObj.m_pos.Set(40, 383, 0);

		m_baseObj = new SpriteAnimeObject();
		m_baseObj.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
		m_baseObj.ChangeSeq(6);
		m_baseObj.m_pos.Set(0, 0, 0);
		
		m_title = new SpriteAnimeObject();
		m_title.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
		m_title.ChangeSeq(27);
		m_title.m_pos.Set(40, 55, 0);

		m_storage_num = new SpriteAnimeObject();
		m_storage_num.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
		
	}

	/// <summary>
	/// True after a cancel, after a completed sale, or after exit. m_end_type tells the first two
	/// apart.
	/// </summary>
	public bool isEnd()
	{
		return m_end;
	}
	/// <summary>
	/// Ends the screen without calling the callback and without setting m_end_type.
	/// </summary>
	public void exit()
	{
		m_end = true;
	}

	/// <summary>
	/// While a press effect plays, the mode switch is skipped and input is not processed; the press
	/// is acted on only when the effect ends. Otherwise one step of the m_mode state machine runs.
	/// </summary>
	public void main(IResInput input)
	{
		if (m_push_anim != null)
		{
			if (m_push_anim.isEnd())
			{
				// Cleared first so that the next call returns to the mode switch.
				m_push_anim = null;
				if (m_push_no == 1)
				{
					// reason follows the item count in the dialog text, so for type 0 the count is
					// followed by the MS wording.
					string reason = string.Empty;
					if (m_type == 0)
					{
						reason = "体のＭＳを売却しますか？";
					}
					else if (m_type == 1)
					{
						reason = "人のキャラクターを売却しますか？";
					}
					else if (m_type == 2)
					{
						reason = "隻の戦艦を売却しますか？";
					}
					else if (m_type == 3)
					{
						reason ="個のオプションパーツを売却しますか？";
					}
					// 注意書きを追加
					if (m_rarecheck == 1)
					{
						IResFontSystem.IResStringData[] message = 
						{ 
							GameParameter.T("※※注意※※",1.0f,Color.red),
							GameParameter.T("\nSRARE以上のカードを選択中です。",1.0f,Color.red),
							GameParameter.T("\n" + m_captal + "CAPITALで、",1.0f,Color.white),
							GameParameter.T("\n以下の" + m_itemids.Count,1.0f,Color.white),
							GameParameter.T(reason,1.0f,Color.white),
							GameParameter.T("\n" + GlobalDatas.m_userdata.m_capital.ToString(),1.0f,Color.yellow),
							GameParameter.T("CAPITAL" + " → ", 1.0f, Color.white),
							GameParameter.T(Common.CLAMP(999999999, 0,GlobalDatas.m_userdata.m_capital + m_captal).ToString(),1.0f,Color.red),
							GameParameter.T("CAPITAL",1.0f,Color.white)
						};
						// Yes sets mode 30, which starts the network sale on the next main call.
						// Both answers clear MenuScene's m_cautionObject, and No leaves m_mode at
						// 0 so the list stays active.
						CautionObjectYesNo.createAddObject(() =>
							{
								this.m_mode = 30;
								MenuScene.m_instance.m_cautionObject = null;
							}
					, () =>
					{
						MenuScene.m_instance.m_cautionObject = null;
					}
					, message);

					}
					else
					{
						IResFontSystem.IResStringData[] message = 
						{ 
							GameParameter.T(m_captal + "CAPITALで、",1.0f,Color.white),
							GameParameter.T("\n以下の" + m_itemids.Count,1.0f,Color.white),
							GameParameter.T(reason,1.0f,Color.white),
							GameParameter.T("\n" + GlobalDatas.m_userdata.m_capital.ToString(),1.0f,Color.yellow),
							GameParameter.T("CAPITAL" + " → ", 1.0f, Color.white),
							GameParameter.T(Common.CLAMP(999999999, 0, GlobalDatas.m_userdata.m_capital + m_captal).ToString(), 1.0f, Color.red),
							GameParameter.T("CAPITAL",1.0f,Color.white)
						};
						CautionObjectYesNo.createAddObject(() =>
							{
								this.m_mode = 30;
								MenuScene.m_instance.m_cautionObject = null;
							}
					, () =>
					{
						MenuScene.m_instance.m_cautionObject = null;
					}
					, message);

					}
				}
				else if (m_push_no == 2)
				{
					// Cancel reports 0 to the callback before the screen ends.
					callset(0);
					m_end_type = 0;
					m_end = true;
				}
			}
		}
		else
		{
			switch (m_mode)
			{
				case 0:
					// Decision stays disabled and dimmed until the list is scrolled to within 10
					// units of the bottom. With HeightMax 270 and Height 270, the test 0 + 270 +
					// 10 ≥ 270 holds at scroll 0; with HeightMax 322 the scroll must reach 42.
					if (m_frame.m_scroll.y + m_frame.Height + 10 >= m_frame.HeightMax)
					{
						m_decision_button.m_active = true;
						m_decision_button.m_object.color = new SpriteAnimetion.Color(128, 128, 128, 255);
					}
					else
					{
						m_decision_button.m_active = false;
						m_decision_button.m_object.color = new SpriteAnimetion.Color(64, 64, 64, 255);
					}
					// ボタン関係
					if (m_decision_button.isTouchUp(input))
					{
						// Only one press effect exists at a time. The pressed button's number is
						// stored so it can be acted on when the effect ends.
						if (m_push_anim == null)
						{
							m_push_anim = new SpriteAnimeObject();
							m_push_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
							m_push_anim.ChangeSeq(1);
							m_push_anim.m_speed = GameParameter.button_effect_speed;
							m_push_anim.m_pos.Set(475, 390, 0);
						}
						m_push_no = 1;
					}
					else if (m_cancel_button.isTouchUp(input))
					{
						if (m_push_anim == null)
						{
							m_push_anim = new SpriteAnimeObject();
							m_push_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
							m_push_anim.ChangeSeq(1);
							m_push_anim.m_speed = GameParameter.button_effect_speed;
							m_push_anim.m_pos.Set(578, 390, 0);
						}
						m_push_no = 2;
					}
					else {
						// The frame receives input only when neither button was released this
						// frame, so a button release is not also passed to the list.
						m_frame.main(input);
					}
					break;
				case 20:
					// Idle while the result dialog is open; its OK callback moves to 41.
					break;
				case 30:
					// Starts the request for the chosen type, then sets 99 so the request is not
					// started again while the connection runs. The network callbacks later set 40
					// on success or 0 on error.
					if (m_type == 0)
					{
						DisposelMS();
						m_mode = 99; // 無限ループさせる
					}
                    else if (m_type == 1)
                    {
                        DisposelChara();
						m_mode = 99; // 無限ループさせる
                    }
					else if (m_type == 2)
					{
						DisposelWS();
						m_mode = 99; // 無限ループさせる
					}
					else if (m_type == 3)
					{
						DisposelOP();
						m_mode = 99; // 無限ループさせる
					}
					break;
				// Applies the confirmed sale locally. For every id, the disposal value is added to
				// capital and clamped after each addition, and the item's save data is removed
				// from the user's list. MS, characters and ships are also unlocked and have their
				// lock released first; option parts are not.
				case 40://送信成功
					if (m_type == 0)
					{
						for (int i = 0; i < m_itemids.Count; i++)
						{
							MSObject ms_obj = MSObject.createObject(m_itemids[i]);
							GlobalDatas.m_userdata.m_capital += ms_obj.getDisposalCapital();
							GlobalDatas.m_userdata.m_capital = Common.CLAMP(999999999, 0, GlobalDatas.m_userdata.m_capital);
							ms_obj.setLock(0);
							GlobalDatas.m_userdata.lock_release_ms(m_itemids[i]);
							GlobalDatas.m_userdata.m_units.Remove(ms_obj.getSaveData());
						}
					}
                    else if (m_type == 1)
                    {
                        for (int i = 0; i < m_itemids.Count; i++)
                        {
                            CharaObject ch_obj = CharaObject.createObject(m_itemids[i]);
                            GlobalDatas.m_userdata.m_capital += ch_obj.getDisposalCapital();
                            GlobalDatas.m_userdata.m_capital = Common.CLAMP(999999999, 0, GlobalDatas.m_userdata.m_capital);
                            ch_obj.setLock(0);
                            GlobalDatas.m_userdata.lock_release_char(m_itemids[i]);
                            GlobalDatas.m_userdata.m_chars.Remove(ch_obj.getSaveData());
                        }
                    }
					else if (m_type == 2)
					{
						for (int i = 0; i < m_itemids.Count; i++)
						{
							WSObject ws_obj = WSObject.createObject(m_itemids[i]);
							GlobalDatas.m_userdata.m_capital += ws_obj.getDisposalCapital();
							GlobalDatas.m_userdata.m_capital = Common.CLAMP(999999999, 0, GlobalDatas.m_userdata.m_capital);
							ws_obj.setLock(0);
							GlobalDatas.m_userdata.lock_release_ship(m_itemids[i]);
							GlobalDatas.m_userdata.m_ships.Remove(ws_obj.getSaveData());
						}
					}
					else if (m_type == 3)
					{
						for (int i = 0; i < m_itemids.Count; i++)
						{
							OpObject op_obj = OpObject.createObject(m_itemids[i]);
							GlobalDatas.m_userdata.m_capital += op_obj.getDisposal();
							GlobalDatas.m_userdata.m_capital = Common.CLAMP(999999999, 0, GlobalDatas.m_userdata.m_capital);
							GlobalDatas.m_userdata.m_ops.Remove(op_obj.getSaveData());
						}
					}
					// Leaving mode 40 at once keeps the removals and capital additions from
					// running again on the next call while the dialog is open.
					m_mode = 20;
					// 売却完了メッセージ
					IResFontSystem.IResStringData[] decision_message = 
					                                                                         	{ 
					                                                                         		GameParameter.T("売却しました。\n" , 1.0f, Color.white),
					                                                                            GameParameter.T(GlobalDatas.m_userdata.m_capital.ToString(), 1.0f, Color.red),
																								GameParameter.T("CAPITAL" , 1.0f, Color.white)
					                                                                         	};
					
					// OK clears the caution object and moves to 41, which ends the screen.
					CautionObjectOk.createAddObject(() =>
                        {
                            // 注意書き削除
							MenuScene.m_instance.m_cautionObject = null;							
							m_mode = 41;
                        }
					, decision_message);									
					
					break;
				case 41:
					// Reports 1 to the callback and ends with m_end_type 1.
					callset(1);
					m_end_type = 1;
					m_end = true;
					break;
				// Waits here until a network callback changes the mode.
				case 99:
					break;
			}
		}
	}
	/// <summary>
	/// Draws back to front: background, title, counts, operator, list, buttons, press effect,
	/// message band and text, then the rare effect. Each sprite is updated in the same call it is
	/// drawn, so its animation advances only while draw is called.
	/// </summary>
	public void draw()
	{
		if (m_baseObj != null)
		{
			m_baseObj.m_pos.Set(0 + m_anim_offset.x, 0, 0);
			m_baseObj.Update();
			m_baseObj.Draw();
		}
		if (m_title != null)
		{
			m_title.m_pos.Set(40 + m_anim_offset.x, 55, 0);
			m_title.Update();
			m_title.Draw();
		}

		if (m_storage_num != null)
		{

			//ストレージ容量
			m_storage_num.drawSetSequenceAndTime(8, 0,
			        IRes.Math.Matrix44.createTranslate(555+ m_anim_offset.x, 65, 0));
			
			//現在の容量
			int now_num = m_itemids.Count;
			// Each of the three digits of the selected count is drawn as sequence digit + 9. For
			// example, 37 items give sequences 9, 12 and 16 at x 510, 525 and 540.
			m_storage_num.drawSetSequenceAndTime( (short)(now_num/100 + 9), 0,
			        Matrix44.createTranslate(510+ m_anim_offset.x, 65, 0));
			now_num %= 100;
			m_storage_num.drawSetSequenceAndTime( (short)(now_num/10 + 9), 0,
			        Matrix44.createTranslate(525+ m_anim_offset.x, 65, 0));
			now_num %= 10;
			m_storage_num.drawSetSequenceAndTime( (short)(now_num + 9), 0,
			        Matrix44.createTranslate(540+ m_anim_offset.x, 65, 0));
			//MAX容量
			int max_num = LocalSaveData.m_present_box_disposal_num;
			// The limit is drawn with the same digit scheme at x 570, 585 and 600.
			m_storage_num.drawSetSequenceAndTime( (short)(max_num/100 + 9), 0,
			        Matrix44.createTranslate(570+ m_anim_offset.x, 65, 0));
			max_num %= 100;
			m_storage_num.drawSetSequenceAndTime( (short)(max_num/10 + 9), 0,
			        Matrix44.createTranslate(585+ m_anim_offset.x, 65, 0));
			max_num %= 10;
			m_storage_num.drawSetSequenceAndTime( (short)(max_num + 9), 0,
			        Matrix44.createTranslate(600+ m_anim_offset.x, 65, 0));
        }

		//オペレーター画像
        if (LocalSaveData.getOperator() == 19)
		{
			// Operator 19 is drawn 40 units further right than the others; every other argument is
			// the same.
			IRes2DManager.drawSprite(GameParameter.createOperatorPath(LocalSaveData.getOperator()), 0, -272, 256, 0, 0, 
				Matrix44.createScale(1.35f, 1.35f, 1) * Matrix44.createTranslate(0 - 4.8f + m_anim_offset.x, 480, 0), 0.5f, 0.5f, 0.5f, 1, 0, 0, 1, 1);
		}
		else
		{
			IRes2DManager.drawSprite(GameParameter.createOperatorPath(LocalSaveData.getOperator()), 0, -272, 256, 0, 0, 
		        Matrix44.createScale(1.35f,1.35f,1) * Matrix44.createTranslate(0 - 44.8f + m_anim_offset.x, 480, 0), 0.5f, 0.5f, 0.5f, 1, 0, 0, 1,1);
		}
		//リスト表示
		m_frame.draw();

		if (m_decision_button != null)
		{
			m_decision_button.draw();
		}
		if (m_cancel_button != null)
		{
			m_cancel_button.draw();
		}


		//ボタンを押したときのエフェクト
		if (m_push_anim != null)
		{
			m_push_anim.Update();
			m_push_anim.Draw();
		}

		//メッセージウィンドウ
		if (m_messageObj != null)
		{
			m_messageObj.Update();
			m_messageObj.Draw();
		}
		if (m_message != null)
		{
			// m_message is null only when the type matched no case in the constructor.
			IRes2DManager.drawText(51+ m_anim_offset.x, 390, 0, TextAnchor.UpperLeft, m_message);
		}
		if (m_rare_bar != null)
		{
			m_rare_bar.Update();
			m_rare_bar.Draw();
		}

	}

	//リストスクロール
	public int listMain(IResInput input)
	{
		if (m_mode != 0)
		{
			return 0;
		}
		return 0;
	}
	public void listDraw(IRes.Math.Vector3 scroll)
	{
		// Asks the frame whether the band from a thumbnail's y to y + 70 is in scope, and draws
		// only those thumbnails and their icons.
		for (int i = 0; i < m_thumbnailObj.Count; i++)
		{
			if (m_frame.drawScope(m_thumbnailObj[i].m_pos.y, (m_thumbnailObj[i].m_pos.y + 70)))
			{
				m_thumbnailObj[i].draw();
				m_thumbnailObj[i].drawIcon();
			}
		}
	}

	public void setCallBack(BlockSale2.Callback call)
	{
		m_call = call;
	}
	/// <summary>
	/// Does nothing when no callback has been set.
	/// </summary>
	public void callset(byte yes_no)
	{
		if (m_call != null)
		{
			m_call(yes_no);
		}
	}
	/*
	 * MS売却の通信を開始する
	 */
	private void DisposelMS()
	{
		// Queues two threads, the ticket request first and the disposal request second. Both the
		// callback passed with the ticket thread and the disposal error callback set m_mode back
		// to 0, which returns to the list.
		List<NetworkThreadObject> thread_list = new List<NetworkThreadObject>();
		thread_list.Add(LocalSaveData.createGetTicketThread(m_manager,
			NetworkSetting.IS_DUMMY_CONNECT_UNITLIST,
			() =>
			{
				m_mode = 0;
			}));
		thread_list.Add(createDisposelThread_MS(NetworkSetting.IS_DUMMY_CONNECT_UNITLIST));
		m_manager.connectStart(thread_list.ToArray());
	}
	/*
	 * MS売却の通信スレッドを作成する
	 */
	private NetworkThreadObject createDisposelThread_MS(bool dummy = true)
	{
		// Copies the ids and adds up their value when the thread is created, so later changes to
		// m_itemids do not reach the request.
		List<string> ids = new List<string>();
		int capital = 0;
		for (int i = 0; i < m_itemids.Count; i++)
		{
			ids.Add(m_itemids[i]);
			MSObject ms_obj = MSObject.createObject(m_itemids[i]);
			capital += ms_obj.getDisposalCapital();
		}
		// The request is built inside a lambda, so the ticket ID is read when the thread runs it
		// rather than when this method is called.
		return new NetworkThreadObject(() =>
			{
				return new disposal_unit_Q()
				{
					user_id = (int)GlobalDatas.m_userdata.m_userID,
					ticket_id = LocalSaveData.getTicketID(),
					num = (short)ids.Count,
					disposal_list = ids.ToArray(),
					capital = capital
				};
			}
		, m_manager.createSuccessCall((r) =>
			{
				// A null response or a non-success flag changes nothing here, which leaves m_mode
				// at 99. Only a success deletes the stored ticket and moves to 40.
				if (r == null) return;
				disposal_unit_R minus = (disposal_unit_R)r;
				if (minus.success != SUCCESS_FLAG.SUCCESS) return;
				LocalSaveData.deleteTicketID();
				m_mode = 40;
			}),
		m_manager.createErrorCall(() =>
			{
				m_mode = 0;
			}), dummy);
	}

	/*
	 *キャラ売却
	 */
	private void DisposelChara()
	{
		// The same two-thread sequence as DisposelMS, using the character list connection setting.
		List<NetworkThreadObject> thread_list = new List<NetworkThreadObject>();
		thread_list.Add(LocalSaveData.createGetTicketThread(m_manager,
			NetworkSetting.IS_DUMMY_CONNECT_CHARALIST,
			() =>
			{
				m_mode = 0;
			}));
		thread_list.Add(createDisposelThread_CH(NetworkSetting.IS_DUMMY_CONNECT_CHARALIST));
		m_manager.connectStart(thread_list.ToArray());
	}
	/*
	 * キャラクター売却の通信スレッドを作成する
	 */
	private NetworkThreadObject createDisposelThread_CH(bool dummy = true)
	{
		// Works like createDisposelThread_MS, with character objects and a disposal_character_Q
		// request.
		List<string> ids = new List<string>();
		int capital = 0;
		for (int i = 0; i < m_itemids.Count; i++)
		{
			ids.Add(m_itemids[i]);
			CharaObject ch_obj = CharaObject.createObject(m_itemids[i]);
			capital += ch_obj.getDisposalCapital();
		}
		return new NetworkThreadObject(() =>
			{
				return new disposal_character_Q()
				{
					user_id = (int)GlobalDatas.m_userdata.m_userID,
					ticket_id = LocalSaveData.getTicketID(),
					num = (short)ids.Count,
					disposal_list = ids.ToArray(),
					capital = capital
				};
			}
		, m_manager.createSuccessCall((r) =>
			{
				if (r == null) return;
				disposal_character_R minus = (disposal_character_R)r;
				if (minus.success != SUCCESS_FLAG.SUCCESS) return;
				LocalSaveData.deleteTicketID();
				m_mode = 40;
			}),
		m_manager.createErrorCall(() =>
			{
				m_mode = 0;
			}), dummy);
	}



	/*
	 * 戦艦売却の通信を開始する
	 */
	private void DisposelWS()
	{
		// The same two-thread sequence as DisposelMS, using the ship list connection setting.
		List<NetworkThreadObject> thread_list = new List<NetworkThreadObject>();
		thread_list.Add(LocalSaveData.createGetTicketThread(m_manager,
			NetworkSetting.IS_DUMMY_CONNECT_SHIPLIST,
			() =>
			{
				m_mode = 0;
			}));
		thread_list.Add(createDisposelThread_WS(NetworkSetting.IS_DUMMY_CONNECT_SHIPLIST));
		m_manager.connectStart(thread_list.ToArray());
	}
	private NetworkThreadObject createDisposelThread_WS(bool dummy = true)
	{
		// Works like createDisposelThread_MS, with ship objects and a disposal_ship_Q request. The
		// user id here is taken from LocalSaveData.user_id.
		List<string> ids = new List<string>();
		int capital = 0;
		for (int i = 0; i < m_itemids.Count; i++)
		{
			ids.Add(m_itemids[i]);
			WSObject ws_obj = WSObject.createObject(m_itemids[i]);
			capital += ws_obj.getDisposalCapital();
		}
		return new NetworkThreadObject(() =>
			{
				return new disposal_ship_Q()
				{
					user_id = LocalSaveData.user_id,
					ticket_id = LocalSaveData.getTicketID(),
					num = (short)ids.Count,
					disposal_list = ids.ToArray(),
					capital = capital
				};
			}
		, m_manager.createSuccessCall((r) =>
			{
				if (r == null) return;
				disposal_ship_R minus = (disposal_ship_R)r;
				if (minus.success != SUCCESS_FLAG.SUCCESS) return;
				LocalSaveData.deleteTicketID();
				m_mode = 40;
			}),
		m_manager.createErrorCall(() =>
			{
				m_mode = 0;
			}), dummy);
	}
	/*
	 * オプションパーツ売却の通信を開始する
	 */
	private void DisposelOP()
	{
		// The same two-thread sequence as DisposelMS, using the option item list connection
		// setting.
		List<NetworkThreadObject> thread_list = new List<NetworkThreadObject>();
		thread_list.Add(LocalSaveData.createGetTicketThread(m_manager,
			NetworkSetting.IS_DUMMY_CONNECT_OPITEMLIST,
			() =>
			{
				m_mode = 0;
			}));
		thread_list.Add(createDisposelThread_OP(NetworkSetting.IS_DUMMY_CONNECT_OPITEMLIST));
		m_manager.connectStart(thread_list.ToArray());
	}
	private NetworkThreadObject createDisposelThread_OP(bool dummy = true)
	{
		// Works like createDisposelThread_MS, with option part objects; values come from
		// getDisposal and the request is disposal_option_part_Q.
		List<string> ids = new List<string>();
		int capital = 0;
		for (int i = 0; i < m_itemids.Count; i++)
		{
			ids.Add(m_itemids[i]);
			OpObject op_obj = OpObject.createObject(m_itemids[i]);
			capital += op_obj.getDisposal();
		}
		return new NetworkThreadObject(() =>
			{
				return new disposal_option_part_Q()
				{
					user_id = (int)GlobalDatas.m_userdata.m_userID,
					ticket_id = LocalSaveData.getTicketID(),
					num = (short)ids.Count,
					disposal_list = ids.ToArray(),
					capital = capital
				};
			}
		, m_manager.createSuccessCall((r) =>
			{
				if (r == null) return;
				disposal_option_part_R minus = (disposal_option_part_R)r;
				if (minus.success != SUCCESS_FLAG.SUCCESS) return;
				LocalSaveData.deleteTicketID();
				m_mode = 40;
			}),
		m_manager.createErrorCall(() =>
			{
				m_mode = 0;
			}), dummy);
	}
}
