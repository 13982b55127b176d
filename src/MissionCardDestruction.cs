/*
 * Shows a confirmation screen for discarding the mission cards the player selected, all at once,
 * with a scrollable list, a decide button, a cancel button and a message. The message alternates
 * between the G point total and the G coliseum ticket total the discard would give. The
 * constructor copies only the selected entries from the two input lists and stacks them 80 units
 * apart, in an order set by the saved sort flag. Pressing decide plays a button effect and then
 * opens a yes/no dialog; on yes, an expired card sends the player back to the list with result 2,
 * otherwise the discard request is sent. Its response updates the user's totals and shows a result
 * dialog whose OK returns with result 1, while cancel returns with the default 0 through endFunc
 * and endcall.
 */
using UnityEngine;

using System;
using System.Collections.Generic;


/// <summary>
/// ミッションカードの破棄メニューシーン
/// 件数を一括で処理する。
/// </summary>
public class MissionCardDestruction : GGeneObjectInterface
{
	/// <summary>
	/// Copies of the selected challenge entries, owned by this scene; their place in the frame
	/// depends on the sort flag read in the constructor.
	/// </summary>
	private List<MissionListObject.ListData_Challenge> m_item_list_1 = new List<MissionListObject.ListData_Challenge>();
	private List<MissionListObject.ListData_Mission> m_item_list_2 = new List<MissionListObject.ListData_Mission>();
	private int m_g_point = 0;
	private bool m_rarecheck;
	/// <summary>
	/// Counts down once per _main call; when it drops below zero it resets to 60 and toggles
	/// m_message_flag, so each message stays up for 61 frames.
	/// </summary>
	private int m_message_count = 60;
	/// <summary>
	/// Next free y position in the scroll content: it starts at 10 in the constructor and grows by
	/// 80 per copied card, so its final value is the content height used by _init.
	/// </summary>
	private int m_offset_y = 0;
	private IResWindowFrame m_frame = new IResWindowFrame();
	private IResFontSystem.IResStringData[] m_message;
	/// <summary>
	/// 0 shows the G point preview, 1 shows the ticket preview.
	/// </summary>
	private byte m_message_flag = 0;
	public Vector2 m_anim_offset = new Vector2(0f, 0f);

	private SpriteAnimeObject m_baseObj = new SpriteAnimeObject();
	private SpriteAnimeObject m_title = new SpriteAnimeObject();
	private SpriteAnimeObject m_storage_num = new SpriteAnimeObject();
	private SpriteAnimeObject m_rare_bar = new SpriteAnimeObject();
	private SpriteAnimeObject m_messageObj = new SpriteAnimeObject();

	private IResTouchButton m_decision_button;
	private IResTouchButton m_cancel_button;

	// 受け取り用callback 
	public Callback endcall;
	// 売却したかどうか Yが売却
	private byte issell = 0;

	/// <summary>
	/// Effect for the last pressed button; it is created in the same step that sets button_ok_flage
	/// or button_cancel_flage, so it is non-null whenever either flag is checked.
	/// </summary>
	private SpriteAnimeObject buttoneffect = null;
	private bool button_ok_flage = false;
	private bool button_cancel_flage = false;


	/// <summary>
	/// Blocks both buttons while an effect plays, so only one press is handled until that effect
	/// ends.
	/// </summary>
	private bool waitanime = false;
	/// <summary>
	/// G point total after the discard, set in setOBJ and shown in both the preview and the
	/// confirmation dialog.
	/// </summary>
	private int m_work_point;
	/// <summary>
	/// When not empty, it replaces the default guidance text.
	/// </summary>
	private string extraText = string.Empty;

	/// <summary>
	/// Only entries with m_select_now set are rebuilt from their m_data. With sort flag 0,
	/// challenge cards come first; otherwise normal missions come first. Example: two challenge
	/// cards and one mission with flag 0 get y values 10, 90 and 170, and m_offset_y ends at 250.
	/// </summary>
	public MissionCardDestruction(List<MissionListObject.ListData_Challenge> _itemlist_1, List<MissionListObject.ListData_Mission> _itemlist_2, Callback _endcall, bool rarecheck)
	{
		this.m_rarecheck = rarecheck;
		m_offset_y = 10;
		if (LocalSaveData.m_gc_missionSort_ud == 0){
			for (int i = 0; i < _itemlist_1.Count; i++){
				if (!_itemlist_1[i].m_select_now) continue;
				var item = new MissionListObject.ListData_Challenge(_itemlist_1[i].m_data);
				item.create();
				item.mission_list_charenge_obj.pos.set(0, m_offset_y, 0);
				item.init();
				// The time fields are copied after init, so they are already in place when
				// reword_change runs last.
				item.m_limit_time = _itemlist_1[i].m_limit_time;
				item.m_time = _itemlist_1[i].m_time;
				item.m_startTime = _itemlist_1[i].m_startTime;
				item.m_draw_mode = 1;
				item.reword_change();
				m_item_list_1.Add(item);
				m_offset_y += 80;
			}
			for (int i = 0; i < _itemlist_2.Count; i++){
				if (!_itemlist_2[i].m_select_now) continue;
				var item = new MissionListObject.ListData_Mission(_itemlist_2[i].m_data);
				item.create();
				item.mission_list_normal_obj.pos.set(0, m_offset_y, 0);
				item.init();
				m_item_list_2.Add(item);
				m_offset_y += 80;
			}
		} else {
			for (int i = 0; i < _itemlist_2.Count; i++){
				if (!_itemlist_2[i].m_select_now) continue;
				var item = new MissionListObject.ListData_Mission(_itemlist_2[i].m_data);
				item.create();
				item.mission_list_normal_obj.pos.set(0, m_offset_y, 0);
				item.init();
				m_item_list_2.Add(item);
				m_offset_y += 80;
			}
			for (int i = 0; i < _itemlist_1.Count; i++){
				if (!_itemlist_1[i].m_select_now) continue;
				var item = new MissionListObject.ListData_Challenge(_itemlist_1[i].m_data);
				item.create();
				item.mission_list_charenge_obj.pos.set(0, m_offset_y, 0);
				item.init();
				item.m_limit_time = _itemlist_1[i].m_limit_time;
				item.m_time = _itemlist_1[i].m_time;
				item.m_startTime = _itemlist_1[i].m_startTime;
				item.m_draw_mode = 1;
				item.reword_change();
				m_item_list_1.Add(item);
				m_offset_y += 80;
			}
		}
		// Called from endFunc with the result byte.
		this.endcall = _endcall;
	}

	/// <summary>
	/// Two threads run when the scene starts: a ticket fetch and a campaign state fetch.
	/// </summary>
	public override NetworkThreadObject[] startConnect()
	{
		return new NetworkThreadObject[]{
			LocalSaveData.createGetTicketThread(MenuScene.m_instance, false),
			ColiseumDefine.createCampaignStateThread( false ),
		};
	}
	/// <summary>
	/// The content height is never below the 280-unit visible height. Example: m_offset_y 250 gives
	/// HeightMax 280, so the whole list fits and the decide button is enabled at once.
	/// </summary>
	public override void _init()
	{
		m_g_point = 0;
		Vector2 pos = new Vector2(0f, 0f);

		// スクロールのフレーム
		this.m_frame.addObject(new IResCallBackObject(new IResCallBackObject.MainCallBack(this.listMain), new IResCallBackObject.DrawCallBack(this.listDraw)));
		// The frame reads m_anim_offset only here, while _draw applies it again on every frame.
		this.m_frame.m_pos = new IRes.Math.Vector3(30.0f + this.m_anim_offset.x, 100.0f + this.m_anim_offset.y, 0.0f);
		this.m_frame.WidthMax = 650f;
		this.m_frame.HeightMax = m_offset_y > 280 ? m_offset_y : 280;
		this.m_frame.Width = 650f;
		this.m_frame.Height = 280f;
		this.m_frame.drawScrollBerWidth = false;
		this.m_frame.drawScrollBerHeight = true;
		this.m_frame.m_frameColor = new Color(0.5f, 0.5f, 0.5f, 0.0f);

		// Builds the buttons and sprites after the frame. The same step also computes
		// m_work_point.
		setOBJ();

	}

	/// <summary>
	/// Loads the buttons and sprites. m_work_point is the card count times m_gpointEventParam,
	/// truncated to int, plus the current G points. Example: 3 cards with a factor of 2 and 20
	/// points gives 26.
	/// </summary>
	private void setOBJ()
	{
		SpriteAnimeObject anim = new SpriteAnimeObject();
		anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
		anim.ChangeSeq(61); // サブ決定
		m_decision_button = new IResTouchButton();
		m_decision_button.setSpriteAnime(anim, 0f, 0f, false, false);
		this.m_decision_button.Height = 40f;
		this.m_decision_button.Width = 90f;
		// Both states use the same sequence, so the button looks the same while pressed.
		this.m_decision_button.noTouchIndex = 61; // インデックス
		this.m_decision_button.onTouchIndex = 61; // 決定インデックス
		this.m_decision_button.Pos = new Vector3(475f, 390f, 0f);
		this.m_decision_button.m_touchSe = 4;

		anim = new SpriteAnimeObject();
		anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
		anim.ChangeSeq(60); // サブ取消
		m_cancel_button = new IResTouchButton();
		m_cancel_button.setSpriteAnime(anim, 0f, 0f, false, false);
		this.m_cancel_button.Height = 40f;
		this.m_cancel_button.Width = 90f;
		this.m_cancel_button.noTouchIndex = 60; // インデックス
		this.m_cancel_button.onTouchIndex = 60; // 決定インデックス
		this.m_cancel_button.Pos = new Vector3(578f, 390f, 0f);
		this.m_cancel_button.m_touchSe = 3;

		// Without m_rarecheck, m_rare_bar keeps the object from its field initializer.
		if(m_rarecheck){
			m_rare_bar = new SpriteAnimeObject();
			m_rare_bar.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/gcolo4.bytes");
			m_rare_bar.ChangeSeq(49);
			m_rare_bar.m_pos.Set(0, 0, 0);
		}
		m_messageObj = new SpriteAnimeObject();
		m_messageObj.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
		m_messageObj.ChangeSeq(7);
		m_messageObj.m_pos.Set(40f, 383f, 0);

		m_baseObj = new SpriteAnimeObject();
		m_baseObj.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
		m_baseObj.ChangeSeq(6); // 土台
		m_baseObj.m_pos.Set(0f, 0f, 0);
		m_title = new SpriteAnimeObject();
		m_title.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
		m_title.ChangeSeq(89); // タイトル
		m_title.m_pos.Set(40f, 55f, 0);
		m_storage_num = new SpriteAnimeObject();
		// No sequence is set here, because _draw picks a sequence for each digit it draws.
		m_storage_num.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");

		// Gポイントの取得する合計値。
		m_work_point = (int)((m_item_list_1.Count + m_item_list_2.Count) * ColiseumDefine.m_gpointEventParam) + GlobalDatas.m_userdata.m_gpoint;
	}

	/// <summary>
	/// The steps run in a fixed order: refresh the message, enable or disable decide, finish a
	/// pending OK effect, read a decide press, finish a pending cancel effect, read a cancel press,
	/// update the items, then run the frame.
	/// </summary>
	public override void _main(IResInput input)
	{
		this.m_message_count--;
		if (this.m_message_count < 0)
		{
			this.m_message_count = 60;
			this.m_message_flag = (byte)((this.m_message_flag == 0) ? 1 : 0);
		}
		if (this.m_message_flag == 0){
			IResFontSystem.IResStringData[] message = new IResFontSystem.IResStringData[]{
				GameParameter.T("これらのミッションカードを破棄しますか？\n", 0.96f, Color.white),
				GameParameter.T("Ｇポイント ", 0.96f, Color.white),
				GameParameter.T("" + GlobalDatas.m_userdata.m_gpoint, 0.96f, new Color(0, 1f, 1f, 1f)),
				GameParameter.T(" → ", 0.96f, Color.white),
				GameParameter.T(m_work_point.ToString(), 0.96f, Color.red)
			};
			m_message = message;
		} else {
			// The ticket preview adds m_work_point / 10 with integer division, so 26 points adds 2
			// tickets, and the sum goes through CLAMP with 9999 and 0.
			IResFontSystem.IResStringData[] message = new IResFontSystem.IResStringData[]{
				GameParameter.T("これらのミッションカードを破棄しますか？\n", 0.96f, Color.white),
				GameParameter.T("Ｇコロシアムチケット ", 0.96f, Color.white),
				GameParameter.T("" + GlobalDatas.m_userdata.m_coliseum, 0.96f, new Color(0, 1f, 1f, 1f)),
				GameParameter.T(" → ", 0.96f, Color.white),
				GameParameter.T(IRes.Math.Common.CLAMP(9999, 0, GlobalDatas.m_userdata.m_coliseum + (m_work_point/10)).ToString(), 0.96f, Color.red)
			};
			m_message = message;
		}

		// スクロールが最下行に合ったら決定ボタンを押せるように処理
		if (this.m_frame.m_scroll.y + this.m_frame.Height + 10 >= this.m_frame.HeightMax){
			this.m_decision_button.m_active = true;
			this.m_decision_button.m_object.color = new SpriteAnimetion.Color(128, 128, 128, 255);
		} else {
			this.m_decision_button.m_active = false;
			this.m_decision_button.m_object.color = new SpriteAnimetion.Color(64, 64, 64, 255);
		}

		// YESの場合、売却金額の表示後に売却確認ﾒｯｾｰｼﾞ
		if (button_ok_flage && buttoneffect.isEnd()){
			waitanime = false;
			button_ok_flage = false;
			buttoneffect = null;
			extraText = "破棄する場合は[決定]を、破棄しない場合は[キャンセル]を選択してください。";
			IResFontSystem.IResStringData[] message = new IResFontSystem.IResStringData[]{
				GameParameter.T("「ミッションカード」と引き換えにGポイントを獲得できます。\n", 1f, Color.yellow),
				GameParameter.T("Gポイントが１０たまると、Gコロチケットを獲得できます。\n", 1f, Color.yellow),
				GameParameter.T("\nこれらのミッションカードを破棄しますか？\n", 1f, Color.white),
				GameParameter.T("\nGポイント ", 1f, Color.white),
				GameParameter.T("" + GlobalDatas.m_userdata.m_gpoint, 1f, Color.yellow),
				GameParameter.T(" → ", 1f, Color.white),
				GameParameter.T(m_work_point.ToString(), 1f, Color.red)
			};
			// The first delegate handles yes and the second handles no. Expired cards are checked
			// before any request is sent.
			MissionCardCautionObjectYesNo2.createAddObject (
				delegate()
				{
					// 有効期限切れのカードがないか確認
					for( int i = 0; i < m_item_list_1.Count; i++ )
					{
						// The first expired card found sets result 2 and returns to the list; the
						// remaining cards are not checked.
						if( ColiseumDefine.setCaution_validityTimeLimit( m_item_list_1[i].m_data.validity_time, "有効期限が過ぎているミッションカードがありました。\n" + "リスト一覧に戻りリストを更新します。", false ) )
						{
							issell = 2; // 更新へ切り替え
							_returnAnimeStartFunc();
							return ;
						}
					}
					for( int i = 0; i < m_item_list_2.Count; i++ )
					{
						if( ColiseumDefine.setCaution_validityTimeLimit( m_item_list_2[i].m_data.validity_time, "有効期限が過ぎているミッションカードがありました。\n" + "リスト一覧に戻りリストを更新します。", false ) )
						{
							issell = 2; // 更新へ切り替え
							_returnAnimeStartFunc();
							return ;
						}
					}

					// 通信スレッドスタート
					MenuScene.m_instance.connectStart (
						new NetworkThreadObject[]
						{
							LocalSaveData.createGetTicketThread (MenuScene.m_instance, NetworkSetting.IS_DUMMY_CONNECT_FRIEND),
							this.createDestructionThread(false),
						}
					);
				},
			delegate()
				{
					// Choosing no leaves this screen open, and waitanime is already cleared, so
					// both buttons work again.
					return;
				},
			message,ColiseumDefine.m_gpointEvent,m_rarecheck, true);
			return;
		}

		// A disabled decide button is still checked here; m_active is left to IResTouchButton.
		if (this.m_decision_button.isTouchUp(input) && !waitanime){
			waitanime = true;
			this.button_ok_flage = true;
			this.buttoneffect = new SpriteAnimeObject();
			this.buttoneffect.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
			buttoneffect.ChangeSeq((short)1);
			this.buttoneffect.m_speed = GameParameter.button_effect_speed;
			this.buttoneffect.m_pos = this.m_decision_button.Pos;
			this.buttoneffect.m_scale = new Vector3(1f, 1f, 1f);
			this.buttoneffect.Update();
		}

		// Once the cancel effect ends, the screen returns without changing issell.
		if (button_cancel_flage && buttoneffect.isEnd()){
			waitanime = false;
			button_cancel_flage = false;
			buttoneffect = null;

			_returnAnimeStartFunc();
			return;
		}


		if (this.m_cancel_button.isTouchUp(input) && !waitanime){
			waitanime = true;
			this.button_cancel_flage = true;
			this.buttoneffect = new SpriteAnimeObject();
			this.buttoneffect.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
			buttoneffect.ChangeSeq((short)1);
			this.buttoneffect.m_speed = GameParameter.button_effect_speed;
			this.buttoneffect.m_pos = this.m_cancel_button.Pos;
			this.buttoneffect.m_scale = new Vector3(1f, 1f, 1f);
			this.buttoneffect.Update();
		}
		updateAction();
		// While any item plays its normal animation, the frame gets an empty IResInput, so
		// scrolling and touches wait until the animation ends.
		bool check = false;
		for( int i = 0; i < m_item_list_1.Count; i++ ){
			if( m_item_list_1[i].isNormalAnime())
			{
				check = true;
				break;
			}
		}
		for( int i = 0; i < m_item_list_2.Count; i++ ){
			if( m_item_list_2[i].isNormalAnime())
			{
				check = true;
				break;
			}
		}
		m_frame.main(check? new IResInput(): input);
	}
	/// <summary>
	/// Each sprite is repositioned with m_anim_offset.x every frame, then drawn in layer order with
	/// the button effect last.
	/// </summary>
	public override void _draw()
	{
		
		if (this.m_baseObj != null){
			this.m_baseObj.m_pos.Set(0f + this.m_anim_offset.x, 0f, 0f);
			this.m_baseObj.Update();
			this.m_baseObj.Draw();
		}

		if (this.m_title != null){
			this.m_title.m_pos.Set(40f + this.m_anim_offset.x, 55f, 0f);
			this.m_title.Update();
			this.m_title.Draw();
		}
		
		if (this.m_storage_num != null){
			// Digits are drawn as sequence 9 plus the digit. Example: 37 cards give hundreds 0,
			// tens 3 and ones 7, which are sequences 9, 12 and 16. The fixed maximum of 100 draws
			// sequences 10, 9 and 9.
			this.m_storage_num.drawSetSequenceAndTime(8, 0f, IRes.Math.Matrix44.createTranslate(555f + this.m_anim_offset.x, 65f, 0f));
			int num = m_item_list_1.Count + m_item_list_2.Count;
			this.m_storage_num.drawSetSequenceAndTime((short)((num / 100) + 9), 0f, IRes.Math.Matrix44.createTranslate(510f + this.m_anim_offset.x, 65f, 0f));
			num = num % 100;
			this.m_storage_num.drawSetSequenceAndTime((short)((num / 10) + 9), 0f, IRes.Math.Matrix44.createTranslate(525f + this.m_anim_offset.x, 65f, 0f));
			num = num % 10;
			this.m_storage_num.drawSetSequenceAndTime((short)((num/1) + 9), 0f, IRes.Math.Matrix44.createTranslate(540f + this.m_anim_offset.x, 65f, 0f));

			int max = 100;
			this.m_storage_num.drawSetSequenceAndTime((short)((max / 100) + 9), 0f, IRes.Math.Matrix44.createTranslate(570f + this.m_anim_offset.x, 65f, 0f));
			max = max % 100;
			this.m_storage_num.drawSetSequenceAndTime((short)((max / 10) + 9), 0f, IRes.Math.Matrix44.createTranslate(585f + this.m_anim_offset.x, 65f, 0f));
			max = max % 10;
			this.m_storage_num.drawSetSequenceAndTime((short)((max/1) + 9), 0f, IRes.Math.Matrix44.createTranslate(600f + this.m_anim_offset.x, 65f, 0f));
		}

		this.m_frame.draw();

		if (this.m_decision_button != null){
			this.m_decision_button.draw();
		}
		if (this.m_cancel_button != null){
			this.m_cancel_button.draw();
		}

		if (this.m_messageObj != null){
			this.m_messageObj.Update();
			this.m_messageObj.Draw();
		}
		// m_message stays null until the first _main call, so nothing is drawn before it.
		if (this.m_message != null){
			IRes2DManager.drawText(49f + this.m_anim_offset.x, 391f, 0f, TextAnchor.UpperLeft, this.m_message);
		}
		if (this.m_rare_bar != null){
			this.m_rare_bar.Update();
			this.m_rare_bar.Draw();
		}

		if (this.buttoneffect != null){
			this.buttoneffect.Update();
			this.buttoneffect.Draw();
		}
	}

	/// <summary>
	/// extraText is set while a dialog or result is pending and cleared after the result OK.
	/// </summary>
	public override string getGuidanceText()
	{
		if (!string.IsNullOrEmpty(extraText)){
			return extraText;
		}
		return "[決定]を選択すると一括破棄されます。破棄しない場合は[キャンセル]を選択してください。";
	}

	/// <summary>
	/// Reports issell before the base cleanup: 0 after cancel, 1 after a finished discard, 2 after
	/// an expired card.
	/// </summary>
	public override void endFunc()
	{
		this.endcall(issell);
		base.endFunc();
	}
	/// <summary>
	/// Each list opens at most one detail screen per frame because of the break; challenge cards
	/// pass true and missions pass false.
	/// </summary>
	public void updateAction()
	 {
		for (int i = 0; i < m_item_list_1.Count; i++)
		{
			PrilaLio.GameConnectProt.gcm_colosseum_data selectObj = null;
			selectObj = m_item_list_1[i].updateNomralAnime();
			if(selectObj != null){
				MenuScene.m_instance.addGGeneObject(new MissionDetaile(selectObj, MissionDetaile.MISSION_DETAILE.MISSION_LIST, true, null, true));
				break;
			}
		}
		for (int i = 0; i < m_item_list_2.Count; i++)
		{
			PrilaLio.GameConnectProt.gcm_colosseum_data selectObj = null;
			selectObj = m_item_list_2[i].updateNomralAnime();
			if(selectObj != null){
				MenuScene.m_instance.addGGeneObject(new MissionDetaile(selectObj, MissionDetaile.MISSION_DETAILE.MISSION_LIST, false, null, true));
				break;
			}
		}
	}
	/// <summary>
	/// Only items whose 70-unit band is inside the frame's scope get input. The return value is
	/// always 0.
	/// </summary>
	public int listMain(IResInput input)
	{
		for (int index = 0; index < this.m_item_list_1.Count; index++){
			if (this.m_frame.drawScope(this.m_item_list_1[index].mission_list_charenge_obj.pos.y, this.m_item_list_1[index].mission_list_charenge_obj.pos.y + 70)){
				this.m_item_list_1[index].main(input,false,false);
			}
		}
		for (int index = 0; index < this.m_item_list_2.Count; index++){
			if (this.m_frame.drawScope(this.m_item_list_2[index].mission_list_normal_obj.pos.y, this.m_item_list_2[index].mission_list_normal_obj.pos.y + 70)){
				this.m_item_list_2[index].main(input,false,false);
			}
		}
		return 0;
	}
	/// <summary>
	/// Drawing stops at the first item outside the scope after a visible one, which relies on y
	/// rising along each list.
	/// </summary>
	public void listDraw(IRes.Math.Vector3 scroll)
	{
		bool first = true;
		for (int index = 0; index < this.m_item_list_1.Count; index++){
			if (index >= this.m_item_list_1.Count)
			{
				break;
			}
			if (this.m_frame.drawScope(this.m_item_list_1[index].mission_list_charenge_obj.pos.y, this.m_item_list_1[index].mission_list_charenge_obj.pos.y + 70)){
				first = false;
				this.m_item_list_1[index].draw();
			} else if(!first) {
				break;
			}
		}
		first = true;
		for (int index = 0; index < this.m_item_list_2.Count; index++){
			if (index >= this.m_item_list_2.Count){
				break;
			}
			if (this.m_frame.drawScope(this.m_item_list_2[index].mission_list_normal_obj.pos.y, this.m_item_list_2[index].mission_list_normal_obj.pos.y + 70)){
				first = false;
				this.m_item_list_2[index].draw();
			} else if(!first) {
				break;
			}
		}
	}

	/// <summary>
	/// Receives the result byte that endFunc passes.
	/// </summary>
	public delegate void Callback(byte yes_no);

	/// <summary>
	/// 処理
	/// </summary>
	private NetworkThreadObject createDestructionThread(bool dummy = true)
	{
		// The IDs are always sent with challenge cards first, whatever the display order.
		List<string> ids = new List<string>();
		for (int i = 0; i < m_item_list_1.Count; i++){
			ids.Add(m_item_list_1[i].m_data.gcm_user_card_id);
		}
		for (int i = 0; i < m_item_list_2.Count; i++){
			ids.Add(m_item_list_2[i].m_data.gcm_user_card_id);
		}

		string logData = string.Empty;

		logData = "【discard_g_mission】通信 ------------------------\n";
		int index;
		logData +=  "[gcm_card_num]:" + (ids.Count) + "\n";
		for (index = 0; index < ids.Count; index++){
			logData +=  "---" + index +"[gcm_card_id_list]:" + ids[index] + "\n";
		}

		return new NetworkThreadObject(
			delegate()
			{
				// The request is built when the thread runs, and the card count is cast to byte.
				return new PrilaLio.GameConnectProt.discard_g_mission_Q(){
					user_id = LocalSaveData.getUserID(),
					ticket_id = LocalSaveData.getTicketID(),
					gcm_card_num = ( byte )ids.Count,
					gcm_card_id_list = ids.ToArray()
				};
			},
			MenuScene.m_instance.createSuccessCall(
				delegate(PrilaLio.GameConnect.GssProtocolBase r)
				{
					// A null response leaves the totals and the ticket ID as they are.
					if (r == null){
						return ;
					}
					PrilaLio.GameConnectProt.discard_g_mission_R response_data = r as PrilaLio.GameConnectProt.discard_g_mission_R;
					// The ticket ID is deleted on both the success path and the error path.
					LocalSaveData.deleteTicketID();		//TICKETID消す
					// The old totals are captured before they are overwritten, so the result can
					// show the change.
					var pre_g_value = GlobalDatas.m_userdata.m_coliseum;
					var pre_point_value = GlobalDatas.m_userdata.m_gpoint;
					GlobalDatas.m_userdata.m_coliseum = response_data.gc_ticket;
					// The result shows m_work_point minus the old point total and m_work_point /
					// 10 tickets. Example: 26 and 20 show 6 points and 2 tickets.
					GlobalDatas.m_userdata.m_gpoint = response_data.gcm_g_point;
					//処理結果データの表示に切り替える。
					this.setCautionSingle(m_work_point - pre_point_value, m_work_point/10, pre_g_value, GlobalDatas.m_userdata.m_coliseum);
				}
			),
			MenuScene.m_instance.createErrorCall( delegate(){ LocalSaveData.deleteTicketID(); }),
		dummy, 200, 0, true, "");
	}

	/// <summary>
	/// The full ticket message is shown only when tickets were gained; otherwise only the points
	/// are shown.
	/// </summary>
	public void setCautionSingle(int get_point, int get_coliseum, int g_coliseum_work, int g_coliseum_max)
	{
		// This guidance text stays until the OK delegate clears it.
		extraText = "画面をタッチしてください。";
		IResFontSystem.IResStringData[] message;

		if (get_coliseum > 0){
			message = new IResFontSystem.IResStringData[]{
				GameParameter.T("Gポイント ", 1f, Color.yellow),
				GameParameter.T("" + get_point, 1f, new Color(0, 1f, 1f, 1f)),
				GameParameter.T(" 獲得！\n", 1f, Color.yellow),
				GameParameter.T("Gコロシアムチケット ", 1f, Color.yellow),
				GameParameter.T("" + get_coliseum,1f, new Color(0, 1f, 1f, 1f)),
				GameParameter.T(" 枚と交換しました！\n", 1f, Color.yellow),
				GameParameter.T("Gコロシアムチケット\n", 1f, Color.white),
				GameParameter.T(g_coliseum_work.ToString(), 1f, Color.yellow),
				GameParameter.T(" → ", 1f, Color.white),
				GameParameter.T(g_coliseum_max + "\n", 1f, Color.red),
				GameParameter.T((short)9999 + "枚を超えた場合は、受取BOXに送られます。", 1f, Color.white)
			};
		} else {
			message = new IResFontSystem.IResStringData[]{
				GameParameter.T("Gポイント ", 1f, Color.yellow),
				GameParameter.T("" + get_point, 1f, new Color(0, 1f, 1f, 1f)),
				GameParameter.T(" 獲得！\n", 1f, Color.yellow)
				};
		}
		CautionObjectOk.createAddObject (
			delegate
			{
				// Marks the discard as done before returning, so endFunc reports 1.
				issell = 1;
				extraText = string.Empty;
				_returnAnimeStartFunc();
			}, message);
	}
}
