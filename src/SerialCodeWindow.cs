/*
 * Runs a menu sub-screen where the player types a 16-character present code, sends it, and then
 * sees the present it yields. init builds every sprite, button and frame. main then routes input
 * by priority each frame: a playing send animation, a pending connection, an open caution dialog,
 * the keyboard, and finally the buttons and scroll frames. When the send animation ends,
 * serialCodeAccess either fills the result from a fixed table of codes or starts a ticket thread
 * and a serial-code thread. The serial-code thread's success callback fills m_presentObj and sets
 * m_screenMode to 1. The return button leaves the screen from mode 0 and resets to mode 0 from any
 * other mode.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using IRes.Math;
using static IResFontSystem;
using static PrilaLio.GameConnectProt;
using PrilaLio.GameConnect;
using Vector3 = UnityEngine.Vector3;

public class SerialCodeWindow : MenuScene.MenuSubScene
{
	/// <summary>
	/// Scrollable text box made of a background sprite and an inner IResWindowFrame whose callback
	/// draws m_text; m_pos is its unscrolled base position.
	/// </summary>
	public class infomationTextObj {
		public SpriteAnimeObject m_informationAnimObj = null;		//背景
		public string m_text = "";					//テキスト
		public IResWindowFrame m_frame_info = new IResWindowFrame();
		public Vector3 m_pos = new Vector3 (0, 0, 0);

		public infomationTextObj ()
		{

		}

		//--------------------------------------------------------------------------------------------
		//生成
		//--------------------------------------------------------------------------------------------	
		public static infomationTextObj create(Vector3 pos)
		{
			// The frame is 500x110 with a transparent border and only a vertical scrollbar, and
			// the background is sequence 6 of serial.bytes at the same base; m_text starts empty
			// and the caller fills it and sets HeightMax afterwards.
			infomationTextObj obj = new infomationTextObj ();
			obj.m_pos = pos;

			obj.m_frame_info.setWindowSize(500.0f, 110.0f, 500.0f, 110.0f);
			obj.m_frame_info.m_pos.set(obj.m_pos.x, obj.m_pos.y, obj.m_pos.z);
			obj.m_frame_info.m_frameColor = new Color(1, 1, 1, 0);
			obj.m_frame_info.drawScrollBerHeight = true;
			obj.m_frame_info.drawScrollBerWidth = false;
			obj.m_frame_info.addObject(new IResCallBackObject(obj.frame_info_main, obj.frame_info_draw));

			obj.m_informationAnimObj = new SpriteAnimeObject();
			obj.m_informationAnimObj.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/serial.bytes");
			obj.m_informationAnimObj.ChangeSeq(6);
			obj.m_informationAnimObj.m_scale = new Vector3(1.0f, 1.0f, 1.0f);
			obj.m_informationAnimObj.m_pos = new Vector3(obj.m_pos.x, obj.m_pos.y, obj.m_pos.z);
			obj.m_informationAnimObj.Update();

			return obj;
		}

		public void main(IResInput input)
		{
			// Forwards input only to the inner frame; the outer screen calls this only while the
			// touch is inside that frame's area.
			m_frame_info.main(input);
		}

		public void draw(IRes.Math.Vector3 scroll)
		{
			// Subtracts the outer frame's scroll so the box moves with the page, drawing the text
			// frame 5 units below the background; with m_pos.y 350 and scroll.y 100, the
			// background sits at 250 and the frame at 255.
			m_informationAnimObj.m_pos.Set(m_pos.x, m_pos.y - scroll.y, m_pos.z);
			m_informationAnimObj.Update();
			m_informationAnimObj.Draw();

			m_frame_info.m_pos.set(m_pos.x, m_pos.y - scroll.y + 5, m_pos.z);
			m_frame_info.draw();
		}

		//--------------------------------------------------------------------------------------------
		//スクロールフレームの制御
		//--------------------------------------------------------------------------------------------
		public int frame_info_main(IResInput input)
		{
			// Returns 0 and does no per-frame work of its own.
			return 0;
		}

		//--------------------------------------------------------------------------------------------
		//基準座標へ中央に出る画像
		//--------------------------------------------------------------------------------------------
		public void frame_info_draw(IRes.Math.Vector3 scroll)
		{	
			// Measures the text at size 12 with a 445 width cap, then draws it upper-left anchored
			// at (30, 10) inside the inner frame.
			float width = IRes2DManager.getStringSafeSize_Width(m_text, 12.0f, 445.0f);
			IRes2DManager.drawText(m_text, 30.0f, 10, 0.0f, Color.black, width, 12.0f, TextAnchor.UpperLeft);
		}
	}

	//===========================================================
	// フィールド
	//===========================================================
	private MenuScene m_manager;
	/// <summary>
	/// Non-null only after a code has been accepted; reset to null when returning to input mode.
	/// </summary>
	private infomationTextObj m_infomationObj = null;		//各種情報ウインドウ
	/// <summary>
	/// 0 shows the code input layout; any other value shows the result layout.
	/// </summary>
	private byte m_screenMode = 0;
	/// <summary>
	/// True while a network request is pending; main returns early so no input is taken.
	/// </summary>
	private bool m_connect = false;

	/// <summary>
	/// Single position shared by the return button's sprite and its touch area.
	/// </summary>
	public Vector3[] ButtonPos			//返すボタンの座標値
		= {
		new Vector3 (630, 380, 0),
	};		//返すボタンの座標値

	private GuideObject m_guideObj = null;
	private CautionObject m_caution = null;
	private SpriteAnimeObject[] m_animObj = {
		new SpriteAnimeObject(),
		new SpriteAnimeObject(),
	};

	/// <summary>
	/// Send button image: sequence 0 while the code has 16 characters, sequence 1 otherwise.
	/// </summary>
	private SpriteAnimeObject m_transmissionAnimObj = null;
	/// <summary>
	/// Built when the send animation ends and drawn only in result mode.
	/// </summary>
	private SpriteAnimeObject m_successAnimObj = null;
	/// <summary>
	/// Non-null while the send-press animation plays; main blocks all other input until it ends.
	/// </summary>
	private SpriteAnimeObject m_touch_select_anim = null;

	/// <summary>
	/// Set only for presents shown as an item animation; while null, frame_draw draws a card image
	/// instead.
	/// </summary>
	private serialGetItemObject m_getItemAnimObj = null;

	/// <summary>
	/// Copy of m_serialcode1 taken at send time; the dummy table and the request both read this
	/// copy.
	/// </summary>
	private string m_serialcode = "";
	private KeyInputManager_serial m_keyInputManager = null;
	/// <summary>
	/// Filtered keyboard input, at most 16 characters; send is allowed only at exactly 16.
	/// </summary>
	private string m_serialcode1 = "";
	private string m_serialcode2 = "";
	private string m_serialcode3 = "";
	private string m_serialcode4 = "";

	/// <summary>
	/// Present being shown in result mode; null in input mode.
	/// </summary>
	private PresentsList.PresentData m_presentObj = null;

	private IResTouchButton m_return = new IResTouchButton();
	private IResWindowFrame m_frame = new IResWindowFrame();

	/// <summary>
	/// m_code_input1 is the touch area that opens the keyboard; m_transmission is a transparent,
	/// textless hit area over the send sprite.
	/// </summary>
	private IResTouchButton m_code_input1 = new IResTouchButton();
	private IResTouchButton m_transmission = new IResTouchButton();
	//===========================================================
	// インスタンス生成、初期化
	//===========================================================
	public SerialCodeWindow(MenuScene scene)
	{
		// m_manager is what popScene, connectStart and the success and error callback builders are
		// called on.
		m_manager = scene;
	}
	public SerialCodeWindow()
	{
		m_manager = null;
	}

	//===========================================================
	// オーバーライド
	//===========================================================

	//===========================================================
	//接続中かどうか
	//===========================================================
	public override bool isConnect()
	{
		return false;
	}

	//==================================================================================
	//ゲームモードを反転させるか?
	//==================================================================================
	public override bool isDrawEN()
	{
		return false;
	}

	//==================================================================================
	//ガイドを描画するか?
	//==================================================================================
	public override bool isDrawGuide()
	{
		return false;
	}

	//--------------------------------------------------------------------------------------------
	//初期化処理
	//--------------------------------------------------------------------------------------------
	public override void init()
	{
		// Must run before main or draw, because both dereference m_guideObj, m_transmissionAnimObj
		// and the return button's sprite built here.
		dni = 0;

		// Both title sprites come from the same file, at sequences 0 and 54, drawn at the origin.
		m_animObj[0] = new SpriteAnimeObject();
		m_animObj[0].LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/page_title.bytes");
		m_animObj[0].ChangeSeq(0);
		m_animObj[0].m_scale = new Vector3(1.0f, 1.0f, 1.0f);
		m_animObj[0].m_pos = new Vector3(0.0f, 0.0f, 0.0f);
		m_animObj[0].Update();
		m_animObj[1] = new SpriteAnimeObject();
		m_animObj[1].LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/page_title.bytes");
		m_animObj[1].ChangeSeq(54);
		m_animObj[1].m_scale = new Vector3(1.0f, 1.0f, 1.0f);
		m_animObj[1].m_pos = new Vector3(0.0f, 0.0f, 0.0f);
		m_animObj[1].Update();

		m_transmissionAnimObj = new SpriteAnimeObject();
		m_transmissionAnimObj.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/serial.bytes");
		// Starts in the incomplete-code look; main switches it to sequence 0 once 16 characters
		// are entered.
		m_transmissionAnimObj.ChangeSeq(1);
		m_transmissionAnimObj.m_scale = new Vector3(1.0f, 1.0f, 1.0f);
		m_transmissionAnimObj.m_pos = new Vector3(0.0f, 0.0f, 0.0f);
		m_transmissionAnimObj.Update();

		//コード入力1
		m_code_input1.Text = "";
		m_code_input1.Height = 68;
		m_code_input1.Width = 500;
		m_code_input1.isTextClamp2 = true;
		// Pos is the center: 500/2 + 90 = 340 and 68/2 + 150 = 184, so the box spans x 90–590,
		// which matches the x 340 where draw centers the code text.
		m_code_input1.Pos = new Vector3(m_code_input1.Width / 2 + 90, m_code_input1.Height / 2 + 150, 0);
		m_code_input1.TextColor = new Color(0, 0, 0, 1.0f);
		m_code_input1.EnableText = true;
		m_code_input1.EnableTexture = false;
		m_code_input1.m_anchor = TextAnchor.MiddleCenter;
		m_code_input1.m_touchSe = 4;

		// 送信
		m_transmission.Text = "";
		m_transmission.Height = 65;
		m_transmission.Width = 160;
		// Width / 2 + 255 and Height / 2 + 248 put the center at about (335, 280); the transparent
		// colour with text and texture off leaves only the hit area.
		m_transmission.Pos = new Vector3(m_transmission.Width / 2 + 255, m_transmission.Height / 2 + 248, 0);
		m_transmission.ImageColor = new Color(0.5f, 0.5f, 0.5f, 0.0f);
		m_transmission.EnableText = false;
		m_transmission.EnableTexture = false;
		m_transmission.m_touchSe = 4;

	
		//戻るボタン
		SpriteAnimeObject object_return = new SpriteAnimeObject();
		object_return.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
		object_return.ChangeSeq(4);
		object_return.m_scale = new Vector3(1.0f, 1.0f, 1.0f);
		object_return.m_pos = ButtonPos[0];
		object_return.Update();
		// Idle and pressed indices 4 and 5 give the back look; result mode swaps these to 30 and
		// 31.
		m_return.Height = 80;
		m_return.Width = 80;
		m_return.setSpriteAnime(object_return);
		m_return.noTouchIndex = 4;
		m_return.onTouchIndex = 5;
		m_return.Pos = ButtonPos [0];
		m_return.m_touchSe = 3;

		//フレーム枠生成
		m_frame.setWindowSize(720.0f, 480.0f, 720.0f, 480.0f);
		// The 720x480 frame calls frame_main and frame_draw for its scrolled content; HeightMax is
		// raised later when a card needs scrolling.
		m_frame.m_pos.set (0.0f, 180.0f, 0.0f);
		m_frame.m_frameColor = new Color(1, 1, 1, 0);
		m_frame.addObject(new IResCallBackObject(frame_main, frame_draw));

		//ガイド表示
		m_guideObj = GuideObject.createObject("１６ケタのプレゼントＩＤを入力します。", 620.0f);
		// The same guide text is restored when the screen resets to input mode.
		m_guideObj.m_pos.set(0, 55, 0);
	}

	//--------------------------------------------------------------------------------------------
	//メイン処理
	//--------------------------------------------------------------------------------------------
	public override void main(IResInput input)
	{
		// Runs before every early return, so the guide keeps animating while input is blocked.
		m_guideObj.main();

		// m_touch_select_anim is cleared before serialCodeAccess, so the access runs once per
		// press even though this branch is checked every frame.
		if(m_touch_select_anim != null) {
			if(m_touch_select_anim.isEnd() == true) {
				m_touch_select_anim = null;
				m_successAnimObj = new SpriteAnimeObject();
				m_successAnimObj.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/serial.bytes");
				m_successAnimObj.ChangeSeq(7);
				m_successAnimObj.m_scale = new Vector3 (1.0f, 1.0f, 1.0f);
				m_successAnimObj.m_pos = new Vector3(0.0f, 0.0f, 0.0f);
				m_successAnimObj.Update();
				serialCodeAccess();
			}
			return;
		}

		// Cleared by the ticket callback, the success callback or the error callback.
		if(m_connect == true) {
			//通信中
			return;
		}

		// The caution dialog is modal; its close callback nulls m_caution, which reopens the
		// branches below.
		if(m_caution != null) {
			m_caution.main(input);
			return;
		}

		if(m_frame != null) {
			// The keyboard takes all input until it reports isEnd, then is dropped.
			if(m_keyInputManager != null) {
				m_keyInputManager.main();
				if(m_keyInputManager.isEnd() == true) {
					m_keyInputManager = null;
				}
				return;
			}

			if(m_screenMode == 0) {
				//初期
				if (m_code_input1.isTouchUp(input)) {
					// On commit the typed string is filtered; a shorter result means characters
					// were removed, which raises a caution dialog.
					m_keyInputManager = new KeyInputManager_serial(m_serialcode1, TouchScreenKeyboardType.Default, (str) => {
						int prevLen = str.Length;
						m_serialcode1 = KeyInputManager_serial.convertSerialCode(str);
						if(prevLen != m_serialcode1.Length) {
							setCautionSingle("使用できない文字を削除しました。\n半角英数字のみ使用できます。", 0);
						}
						//長さの制限
						if(m_serialcode1.Length > 16) {
							// Keeps the first 16 characters, so 18 typed characters lose the last
							// 2; this second caution replaces the first, because setCautionSingle
							// reassigns m_caution.
							m_serialcode1 = m_serialcode1.Remove(16);
							setCautionSingle("１６ケタを超えた分は削除しました。", 0);
						}
					});
					return;
				} else if (m_serialcode1.Length == 16 && m_transmission.isTouchUp(input) == true) {
					//読み込みへ
					m_touch_select_anim = new SpriteAnimeObject();
					m_touch_select_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/serial.bytes");
					m_touch_select_anim.ChangeSeq(2);
					m_touch_select_anim.m_pos.Set(m_transmission.Pos.x - m_transmission.Width / 2, m_transmission.Pos.y - m_transmission.Height / 2 - 2, 0.0f);
					return;
				}
			}

			// The hardware back key behaves like the return button.
			if(m_return.isTouchUp(input) == true || input.isBackKey() == true) {
				if(m_screenMode == 0) {
					m_manager.popScene(1);		//前のPAGEへ
				} else {
					dni = 0;
					m_screenMode = 0;
					m_serialcode = "";
					m_serialcode1 = "";
					m_serialcode2 = "";
					m_serialcode3 = "";
					m_serialcode4 = "";
					m_guideObj.setString("１６ケタのプレゼントＩＤを入力します。");
					// Shrinking HeightMax to the visible height and zeroing the scroll removes the
					// extra scroll area the result layout may have added.
					m_frame.HeightMax = m_frame.Height;
					m_frame.m_scroll.set(0, 0, 0);
					m_presentObj = null;
					m_getItemAnimObj = null;
					m_successAnimObj = null;
					// Restores the back look (4/5) after the result layout switched the button to
					// 30/31.
					m_return.m_object.ChangeSeq(4);
					m_return.noTouchIndex = 4;
					m_return.onTouchIndex = 5;
					m_return.m_object.Update();
					m_infomationObj = null;
				}
				return;
			}

			// Changes the sequence only when it differs, so Update runs once per transition and
			// not every frame.
			if(m_serialcode1.Length == 16) {
				if(m_transmissionAnimObj.GetSeqIndex() == 1) {
					m_transmissionAnimObj.ChangeSeq(0);
					m_transmissionAnimObj.Update();
				}
			} else {
				if(m_transmissionAnimObj.GetSeqIndex() == 0) {
					m_transmissionAnimObj.ChangeSeq(1);
					m_transmissionAnimObj.Update();
				}
			}

			// The inner info box receives input only while the touch is inside its area; otherwise
			// the outer frame scrolls.
			if(m_infomationObj != null) {
				if(m_infomationObj.m_frame_info.isArea(input) == true) {
					m_infomationObj.main(input);
				} else {
					m_frame.main(input);
				}
			} else {
				m_frame.main(input);
			}
		}
	}
	
	//--------------------------------------------------------------------------------------------
	//描画
	//--------------------------------------------------------------------------------------------
	public override void draw()
	{
		// Draw order is background, note text, titles, guide, mode-specific sprites, frame
		// content, info box, return button and caution dialog, so the dialog ends up on top.
		if(m_frame != null) {
			IRes2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "bg/bg_etc.png", 0, 0, 720, 480, 10.0f, Matrix44.createTranslate(0.0f, 0.0f, 0.0f), 0.5f, 0.5f, 0.5f, 1f, 0, 0, 1, 1);


			//背景
			if(m_screenMode == 0) {
				// The same note is drawn twice, black at (7, 360) and white at (5, 358), producing
				// a drop shadow.
				IRes2DManager.drawText(
					"※注意※\n" +
					"10回入力を間違えると、6時間入力ができなくなります。\n" +
					"2(数字の二)とZ(ゼット)など､入力間違いにご注意ください。\n" +
					"また、オークション等におけるトラブルにご注意ください。"
					, 7
					, 360
					, 1.0f
					, new Color(0, 0, 0)
					, 10.9f
					, 10.9f
					, TextAnchor.UpperLeft
				);

				IRes2DManager.drawText(
					"※注意※\n" +
					"10回入力を間違えると、6時間入力ができなくなります。\n" +
					"2(数字の二)とZ(ゼット)など､入力間違いにご注意ください。\n" +
					"また、オークション等におけるトラブルにご注意ください。"
					, 5
					, 358
					, 1.0f
					, new Color(1, 1, 1)
					, 10.9f
					, 10.9f
					, TextAnchor.UpperLeft
				);
			}

			if(m_animObj[0] != null) { m_animObj[0].Draw(); }
			if(m_animObj[1] != null) { m_animObj[1].Draw(); }

			m_guideObj.draw();

			if(m_screenMode == 0) {
				//背景
				if(m_transmissionAnimObj != null) { m_transmissionAnimObj.Draw(); }

				//コード入力
				string code = m_serialcode1;
				// Groups the code in fours, and each insert index counts the spaces already added;
				// "ABCDEFGHIJ" (10 characters) falls in the > 8 branch and becomes "ABCD EFGH IJ".
				if(m_serialcode1.Length == 16) {
					code = code.Insert(4, " ").Insert(9, " ").Insert(14, " ");
				} else if(m_serialcode1.Length > 12) {
					code = code.Insert(4, " ").Insert(9, " ").Insert(14, " ");
				} else if(m_serialcode1.Length > 8) {
					code = code.Insert(4, " ").Insert(9, " ");
				} else if(m_serialcode1.Length > 4) {
					code = code.Insert(4, " ");
				}
				// x 340 matches the input box center set in init.
				IRes2DManager.drawText(code, (340)
					, (165 + 1)
					, 0.0f, Color.black, 20.0f, 20.0f, TextAnchor.UpperCenter);
			
				// The send animation advances here, in draw; main only checks isEnd.
				if(m_touch_select_anim != null) {
					m_touch_select_anim.Update();
					m_touch_select_anim.Draw();
				}
			} else {
				if(m_successAnimObj != null) {
					m_successAnimObj.Update();
					m_successAnimObj.Draw();
				}
			}


			m_frame.draw();

			if(m_infomationObj != null) {
				m_infomationObj.draw(m_frame.m_scroll);
			}

			if(m_return != null) { m_return.draw(); }

			// Drawn last so the dialog covers everything else.
			if(m_caution != null) { m_caution.draw(); }
		}
	}

	//--------------------------------------------------------------------------------------------
	//スクロールフレームの制御
	//--------------------------------------------------------------------------------------------
	private int frame_main(IResInput input)
	{
		// The dni values 0 and 100 both break straight to return 0, so no per-frame work happens
		// here.
		switch(dni) {
		case 0:
			break;
		case 100:
			break;
		}
		return 0;
	}
	
	//--------------------------------------------------------------------------------------------
	//基準座標へ中央に出る画像
	//--------------------------------------------------------------------------------------------
	private void frame_draw(IRes.Math.Vector3 scroll)
	{	//基準座標へ中央に出る画像
		// The input layout draws nothing inside the frame.
		if(m_screenMode == 0) {

		} else {
			if(m_getItemAnimObj == null) {	//成功通知カード絵
				// The card id range picks the image path: above 40000000 is a character card,
				// above 30000000 a unit card, anything else a ship card; 30000101 takes the unit
				// path. The 300x440 image is shifted 210 to the right.
				if(m_presentObj.m_cord_id > 40000000) {	//キャラクタカード
					IRes2DManager.drawSprite(GameParameter.createCharaCardPath(m_presentObj.m_cord_id), 0, 0, 300, 440, 0.0f, Matrix44.createTranslate(210.0f, 0.0f, 0.0f), 0.5f, 0.5f, 0.5f, 1f, 0, 0, 1, 1);
				} else if(m_presentObj.m_cord_id > 30000000) {	//ユニットカード
					IRes2DManager.drawSprite(GameParameter.createUnitCardPath(m_presentObj.m_cord_id), 0, 0, 300, 440, 0.0f, Matrix44.createTranslate(210.0f, 0.0f, 0.0f), 0.5f, 0.5f, 0.5f, 1f, 0, 0, 1, 1);
				} else { //艦船カード
					IRes2DManager.drawSprite(GameParameter.createShipCardPath(m_presentObj.m_cord_id), 0, 0, 300, 440, 0.0f, Matrix44.createTranslate(210.0f, 0.0f, 0.0f), 0.5f, 0.5f, 0.5f, 1f, 0, 0, 1, 1);
				}
			} else {
				if(m_getItemAnimObj != null) {
					// The item animation is advanced inside draw, so it plays at the frame's
					// scroll position.
					m_getItemAnimObj.update();
					m_getItemAnimObj.draw();
				}
			}
		}
	}

	public void setCautionSingle(string text, byte color = 0)
	{
		// A single line whose colour is black for 0 and red for any other value.
		IResFontSystem.IResStringData[] l_tmp_text =
		{
			GameParameter.T(text, 1.0f, (color == 0) == true ? Color.black : Color.red),
		};
		// A second call replaces the dialog that is showing; closing the dialog nulls m_caution,
		// which ends main's modal branch.
		m_caution = CautionObject.createCheckBoxObject(() => { m_caution = null; }, l_tmp_text);
	}

	public override void onGui()
	{
	}

	//================================================
	//プレゼントＩＤをテスト
	//================================================
	private void serialCodeAccess()
	{
		// With the dummy setting the result is built at once from a fixed table of codes;
		// otherwise the screen waits on network threads.
		if(NetworkSetting.IS_DUMMY_CONNECT_SERIAL == true) {
			//ダミー

			dni = 100;
			m_screenMode = 1;

			// An unmatched code still enters result mode, with a PresentData whose fields are left
			// at their defaults.
			m_serialcode = m_serialcode1;
			string info_text = "";

			m_presentObj = new PresentsList.PresentData();
			// Card types keep m_getItemAnimObj null and raise HeightMax to 800 for scrolling; the
			// other types build an item animation at (85, 0) and keep HeightMax at the visible
			// height.
			if(m_serialcode == "0100000000000000") {
				m_presentObj.m_cord_id = 30000101;
				m_presentObj.m_type = 1;
				m_frame.HeightMax = 800;	//長さの調整
				info_text = "週刊ファミ通２０１２年１２月１０号\n" + "Ｇジェネ○○周年記念キャンペーン\n" + "※ああああああああああああああああああああ\n" + "※ああああああああああああああああああああ\n" + "※ああああああああああああああああああああ\n" + "※ああああああああああああああああああああ";
			} else if(m_serialcode == "0200000000000000") {
				m_presentObj.m_cord_id = 40000101;
				m_presentObj.m_type = 3;
				m_frame.HeightMax = 800;	//長さの調整
			} else if(m_serialcode == "0300000000000000") {
				m_presentObj.m_cord_id = 20000101;
				m_presentObj.m_type = 2;
				m_frame.HeightMax = 800;	//長さの調整
			} else if(m_serialcode == "0400000000000000") {
				m_presentObj.m_cord_id = 10000001;
				m_presentObj.m_type = 4;
				m_presentObj.m_value = 1;

				m_getItemAnimObj = new serialGetItemObject();
				m_getItemAnimObj = serialGetItemObject.createObject(m_presentObj);
				m_getItemAnimObj.m_pos.Set(85.0f, 0.0f);

				m_frame.HeightMax = m_frame.Height;	//長さの調整
			} else if(m_serialcode == "0500000000000000") {
				m_presentObj.m_cord_id = 80000101;
				m_presentObj.m_type = 5;
				m_presentObj.m_value = 1;

				m_getItemAnimObj = new serialGetItemObject();
				m_getItemAnimObj = serialGetItemObject.createObject(m_presentObj);
				m_getItemAnimObj.m_pos.Set(85.0f, 0.0f);

				m_frame.HeightMax = m_frame.Height;	//長さの調整
				info_text = "週刊ファミ通２０１２年１２月１０号\n" + "Ｇジェネ○○周年記念キャンペーン\n" + "※ああああああああああああああああああああ\n" + "※ああああああああああああああああああああ\n" + "※ああああああああああああああああああああ\n" + "※ああああああああああああああああああああ";
			} else if(m_serialcode == "0600000000000000") {
				m_presentObj.m_cord_id = 90000101;
				// The value is chosen by offset from 90000101; because the id is exactly 90000101
				// here, the offset is 0 and the value is 1000.
				switch((int)(m_presentObj.m_cord_id - 90000101)) {
				case 0:		m_presentObj.m_value = 1000;	break;
				case 1:		m_presentObj.m_value = 2000;	break;
				case 2:		m_presentObj.m_value = 3000;	break;
				case 3:		m_presentObj.m_value = 4000;	break;
				case 4:		m_presentObj.m_value = 5000;	break;
				case 5:		m_presentObj.m_value = 6000;	break;
				case 6:		m_presentObj.m_value = 8000;	break;
				case 8:		m_presentObj.m_value = 9000;	break;
				case 9:		m_presentObj.m_value = 10000;	break;
				case 10:	m_presentObj.m_value = 15000;	break;
				case 11:	m_presentObj.m_value = 20000;	break;
				case 12:	m_presentObj.m_value = 25000;	break;
				case 13:	m_presentObj.m_value = 30000;	break;
				case 14:	m_presentObj.m_value = 35000;	break;
				case 15:	m_presentObj.m_value = 40000;	break;
				case 16:	m_presentObj.m_value = 45000;	break;
				case 17:	m_presentObj.m_value = 50000;	break;
				case 18:	m_presentObj.m_value = 55000;	break;
				case 19:	m_presentObj.m_value = 60000;	break;
				case 20:	m_presentObj.m_value = 65000;	break;
				case 21:	m_presentObj.m_value = 70000;	break;
				case 22:	m_presentObj.m_value = 75000;	break;
				case 23:	m_presentObj.m_value = 80000;	break;
				case 24:	m_presentObj.m_value = 85000;	break;
				case 25:	m_presentObj.m_value = 90000;	break;
				case 26:	m_presentObj.m_value = 95000;	break;
				case 27:	m_presentObj.m_value = 100000;	break;
				default:	m_presentObj.m_value = 0;		break;
				}
				m_presentObj.m_type = 6;

				m_getItemAnimObj = new serialGetItemObject();
				m_getItemAnimObj = serialGetItemObject.createObject(m_presentObj);
				m_getItemAnimObj.m_pos.Set(85.0f, 0.0f);

				m_frame.HeightMax = m_frame.Height;	//長さの調整
			} else if(m_serialcode == "0700000000000000") {
				m_presentObj.m_cord_id = 0;
				m_presentObj.m_type = 7;
				m_presentObj.m_value = 0;

				m_getItemAnimObj = new serialGetItemObject();
				m_getItemAnimObj = serialGetItemObject.createObject(m_presentObj);
				m_getItemAnimObj.m_pos.Set(85.0f, 0.0f);

				m_frame.HeightMax = m_frame.Height;	//長さの調整
			} else if(m_serialcode == "0800000000000000") {
				m_presentObj.m_cord_id = 50010001;
				m_presentObj.m_type = 8;
				m_presentObj.m_value = 1;

				m_getItemAnimObj = new serialGetItemObject();
				m_getItemAnimObj = serialGetItemObject.createObject(m_presentObj);
				m_getItemAnimObj.m_pos.Set(85.0f, 0.0f);

				m_frame.HeightMax = m_frame.Height;	//長さの調整
			} else if(m_serialcode == "0900000000000000") {
				m_presentObj.m_cord_id = 60000001;
				m_presentObj.m_type = 9;
				m_presentObj.m_value = 1;

				m_getItemAnimObj = new serialGetItemObject();
				m_getItemAnimObj = serialGetItemObject.createObject(m_presentObj);
				m_getItemAnimObj.m_pos.Set(85.0f, 0.0f);

				m_frame.HeightMax = m_frame.Height;	//長さの調整
			} else if(m_serialcode == "1000000000000000") {
				m_presentObj.m_cord_id = 0;
				m_presentObj.m_type = 10;
				m_presentObj.m_value = 0;

				m_getItemAnimObj = new serialGetItemObject();
				m_getItemAnimObj = serialGetItemObject.createObject(m_presentObj);
				m_getItemAnimObj.m_pos.Set(85.0f, 0.0f);

				m_frame.HeightMax = m_frame.Height;	//長さの調整
			} else if(m_serialcode == "1100000000000000") {
				m_presentObj.m_cord_id = 60000003;
				m_presentObj.m_type = 11;
				m_presentObj.m_value = 1;

				m_getItemAnimObj = new serialGetItemObject();
				m_getItemAnimObj = serialGetItemObject.createObject(m_presentObj);
				m_getItemAnimObj.m_pos.Set(85.0f, 0.0f);

				m_frame.HeightMax = m_frame.Height;	//長さの調整
			} else if(m_serialcode == "1200000000000000") {
				m_presentObj.m_cord_id = 50030001;
				m_presentObj.m_type = 12;
				m_presentObj.m_value = 1;

				m_getItemAnimObj = new serialGetItemObject();
				m_getItemAnimObj = serialGetItemObject.createObject(m_presentObj);
				m_getItemAnimObj.m_pos.Set(85.0f, 0.0f);

				m_frame.HeightMax = m_frame.Height;	//長さの調整
			} else if(m_serialcode == "1300000000000000") {
				m_presentObj.m_cord_id = 50020001;
				m_presentObj.m_type = 13;
				m_presentObj.m_value = 1;

				m_getItemAnimObj = new serialGetItemObject();
				m_getItemAnimObj = serialGetItemObject.createObject(m_presentObj);
				m_getItemAnimObj.m_pos.Set(85.0f, 0.0f);

				m_frame.HeightMax = m_frame.Height;	//長さの調整
			} else if(m_serialcode == "1400000000000000") {
				m_presentObj.m_cord_id = 60000004;
				m_presentObj.m_type = 14;
				m_presentObj.m_value = 1;

				m_getItemAnimObj = new serialGetItemObject();
				m_getItemAnimObj = serialGetItemObject.createObject(m_presentObj);
				m_getItemAnimObj.m_pos.Set(85.0f, 0.0f);

				m_frame.HeightMax = m_frame.Height;	//長さの調整
			} else if(m_serialcode == "1500000000000000") {
				m_presentObj.m_cord_id = 50030001;
				m_presentObj.m_type = 15;
				m_presentObj.m_value = 1;

				m_getItemAnimObj = new serialGetItemObject();
				m_getItemAnimObj = serialGetItemObject.createObject(m_presentObj);
				m_getItemAnimObj.m_pos.Set(85.0f, 0.0f);

				m_frame.HeightMax = m_frame.Height;	//長さの調整
			} else if(m_serialcode == "1600000000000000") {
				m_presentObj.m_cord_id = 50030001;
				m_presentObj.m_type = 16;
				m_presentObj.m_value = 1;

				m_getItemAnimObj = new serialGetItemObject();
				m_getItemAnimObj = serialGetItemObject.createObject(m_presentObj);
				m_getItemAnimObj.m_pos.Set(85.0f, 0.0f);

				m_frame.HeightMax = m_frame.Height;	//長さの調整
			}

			//インフォメーション初期化
			if(m_getItemAnimObj == null) {
				// Without an item animation, the info box sits at y 660 below the card, which the
				// taller HeightMax lets the user scroll to; otherwise it sits at y 350.
				m_infomationObj = infomationTextObj.create(new Vector3(110, 660, 0));
			} else {
				m_infomationObj = infomationTextObj.create(new Vector3(110, 350, 0));	//アイテムのアニメーションがある場合
			}
			//インフォメーションテキストの設定
			if(info_text == "" || info_text.Length == 0) {
				// An empty info_text is replaced with fixed placeholder text.
				m_infomationObj.m_text = "週刊ファミ通２０１２年１２月１０号\n" + "Ｇジェネ○○周年記念キャンペーン\n" + "※ああああああああああああああああああああ";
			} else {
				m_infomationObj.m_text = info_text;
			}
			if(m_infomationObj.m_text.Length > 0) {
				// Counts pieces split at commas and newlines: more than 3 pieces gives 28 per
				// piece (6 lines → 168), otherwise 85.
				List<string> list = new List<string>(m_infomationObj.m_text.Split(',', '\n'));

				m_infomationObj.m_frame_info.HeightMax = (list.Count > 3 ? list.Count * 28 : 85);
			}
			m_guideObj.setString("受け取りＢＯＸに送られます。");
			//完了ボタンに変更
			m_return.m_object.ChangeSeq(30);
			// The return button now shows the completion look, and pressing it in this mode resets
			// the screen.
			m_return.noTouchIndex = 30;
			m_return.onTouchIndex = 31;
			m_return.m_object.Update();
		
		} else {
			//通信
			m_connect = true;
			// Sends a ticket thread and the serial-code thread together; the ticket callback
			// clears m_connect and sets dni to 2.
			m_manager.connectStart(
				new NetworkThreadObject[] {
					LocalSaveData.createGetTicketThread(
						m_manager
						, NetworkSetting.IS_DUMMY_CONNECT_SERIAL
						, () => {
							m_connect = false;

							dni = 2;
						}
					),
					createSerialCodeThread(NetworkSetting.IS_DUMMY_CONNECT_SERIAL),
				}
			);
		}
	}

	private NetworkThreadObject createSerialCodeThread(bool dummy = true)
	{
		// Copies the entered code now; the setup lambda reads the ticket ID and the user ID only
		// when it runs.
		m_serialcode = m_serialcode1;

		//通信
		return new NetworkThreadObject(
			() => {	//setup
				return new serial_code_Q() {
					ticket_id	= LocalSaveData.getTicketID(),
					user_id		= (int)GlobalDatas.m_userdata.m_userID,
					code		= m_serialcode,
				};
			}
			, m_manager.createSuccessCall(
				(r) => {	//success
					// A null response returns without changing the screen.
					if(r == null) {
						return;
					}
					serial_code_R retdata = (serial_code_R)r;

					// The ticket is deleted on both success and error.
					LocalSaveData.deleteTicketID();

					// Only the first returned item is used; with no items, a unit card with id
					// 30000101 is shown instead.
					if(retdata.num >= 1 && retdata.get_items[0] != null) {
						m_presentObj = PresentsList.PresentData.createObject(retdata.get_items[0]);
					} else {
						present_data pp = new present_data();
						pp.card_id = 30000101;
						pp.type = (int)PresentsList.PresentsType.UNIT;
						m_presentObj = PresentsList.PresentData.createObject(pp);
					}
					// Unit, character and ship presents are drawn as cards by frame_draw; any
					// other type gets an item animation.
					if(m_presentObj.m_type == (int)PresentsList.PresentsType.UNIT || m_presentObj.m_type == (int)PresentsList.PresentsType.CHARA || m_presentObj.m_type == (int)PresentsList.PresentsType.SHIP) {
						m_frame.HeightMax = 800;	//長さの調整
					} else {
						m_getItemAnimObj = new serialGetItemObject();
						m_getItemAnimObj = serialGetItemObject.createObject(m_presentObj);
						m_getItemAnimObj.m_pos.Set(85.0f, 0.0f);

						m_frame.HeightMax = m_frame.Height;	//長さの調整
					}

					//インフォメーション初期化
					if(m_getItemAnimObj == null) {
						m_infomationObj = infomationTextObj.create(new Vector3(110, 660, 0));
					} else {
						m_infomationObj = infomationTextObj.create(new Vector3(110, 350, 0));	//アイテムのアニメーションがある場合
					}
					//インフォメーションテキストの設定
					if(retdata.text != null && retdata.text.Length > 0) {
						// Empty or missing server text is replaced with a fixed placeholder.
						m_infomationObj.m_text = retdata.text;
					} else {
						m_infomationObj.m_text = "ダミー";
					}
					if(m_infomationObj.m_text.Length > 0) {
						List<string> list = new List<string>(m_infomationObj.m_text.Split(',', '\n'));

						m_infomationObj.m_frame_info.HeightMax = (list.Count > 3 ? list.Count * 28 : 85);
					}
					m_guideObj.setString("受け取りＢＯＸに送られます。");
					//完了ボタンに変更
					m_return.m_object.ChangeSeq(30);
					m_return.noTouchIndex = 30;
					m_return.onTouchIndex = 31;
					m_return.m_object.Update();

					// The mode switches only after the present, info box and button are all set,
					// so draw never sees a partial result.
					dni = 100;
					m_screenMode = 1;
					m_connect = false;
				}
			)
			, m_manager.createErrorCall(
				() => {
					//エラー
					LocalSaveData.deleteTicketID();

					// The error path leaves m_screenMode at 0 and the entered code intact, so the
					// player can send again.
					m_connect = false;

					dni = 0;
				}
			)
			, dummy
			, 200
			);
	}

	//--------------------------------------------------------------------------------------------
	//コールバック
	//--------------------------------------------------------------------------------------------
	public delegate void CallBack();
}
