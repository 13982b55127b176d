/*
 * A menu sub-scene shown when quest EN runs short: it offers either of two EN-recovery items (IDs
 * 80000101 and 80000102) or, when the player holds neither, a jump to the shop. init and restart
 * read item counts from the global user data, choose the messages and animation, and dim the
 * thumbnail that is not selected. main reacts to taps by playing a short button animation and,
 * once draw has run it to its end, either opens the shop or starts a chain of network threads.
 * When that chain finishes, m_connect becomes 2, and the next main call uses the item locally,
 * refills EN, saves, logs, calls the callback and pops the scene.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PrilaLio;
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;

class EnShortage : MenuScene.MenuSubScene
{
	private IResTouchButton m_select = new IResTouchButton();
	private IResTouchButton m_return = new IResTouchButton();
	private ThumbnailObject m_thumbnail = new ThumbnailObject();
	private ThumbnailObject m_thumbnail2 = new ThumbnailObject();
	private SpriteAnimeObject m_animObj = new SpriteAnimeObject();
	/// <summary>
	/// Totals held of item 80000101 (m_item_num) and item 80000102 (m_item_num2); these counts
	/// decide which texts, buttons and thumbnails appear.
	/// </summary>
	private int m_item_num;
	private int m_item_num2;
	private MenuScene m_manager;
	private string m_text_01 = string.Empty;
	private string m_text_02 = string.Empty;
	/// <summary>
	/// Estimated moment EN is full again, shown in draw as month/day hour:minute.
	/// </summary>
	private System.DateTime m_time = new System.DateTime();

	/// <summary>
	/// Network state read by main: 0 idle, 1 waiting on the thread chain (input ignored), 2 chain
	/// done and the item should be applied.
	/// </summary>
	private byte m_connect;
	private SpriteAnimeObject m_touch_button_anim;
	/// <summary>
	/// What to do when m_touch_button_anim ends: 1 opens the shop, 2 starts the item-use
	/// connection, 0 nothing pending.
	/// </summary>
	private int m_touch_button_save;
	/// <summary>
	/// Selected item: 0 means 80000101 and 1 means 80000102; it is loaded from and saved back to
	/// LocalSaveData.m_en_select.
	/// </summary>
	private byte m_select_no;

	public delegate void Callback(bool use);
	/// <summary>
	/// Invoked with true by useCall after an item has restored EN; null means nobody is told.
	/// </summary>
	public Callback m_useCall = null;

	public EnShortage(MenuScene manager)
	{
		m_manager = manager;
	}
	static int design_no = 0;

	public override bool isDrawEN()
	{
		return false;
	}
	public override bool isDrawGuide()
	{
		return false;
	}

	/// <summary>
	/// On entry only a time-fetch thread is queued.
	/// </summary>
	public override NetworkThreadObject[] startConnect()
	{
		return new NetworkThreadObject[]{NetworkThread.createTimeThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_TITLE)};
	}
	/// <summary>
	/// On return to this scene the save data is reloaded from the server.
	/// </summary>
	public override NetworkThreadObject[] returnConnect()
	{
		return new NetworkThreadObject[]{NetworkThread.createLoadSaveDataThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_TITLE)};
	}
	/// <summary>
	/// Builds every display object from scratch; restart later reuses them and only refreshes
	/// counts, texts and positions.
	/// </summary>
	public override void init()
	{
		m_select_no = LocalSaveData.m_en_select;
		//アイテム数を取得
		m_item_num = 0;
		// Adds up every inventory entry with the matching ID, so duplicate entries are summed.
		for(int i = 0;i < GlobalDatas.m_userdata.m_items.Count;i++)
		{
			if(GlobalDatas.m_userdata.m_items[i].id == 80000101)
			{
				m_item_num += GlobalDatas.m_userdata.m_items[i].m_num;
			}
		}
		m_item_num2 = 0;
		for(int i = 0;i < GlobalDatas.m_userdata.m_items.Count;i++)
		{
			if(GlobalDatas.m_userdata.m_items[i].id == 80000102)
			{
				m_item_num2 += GlobalDatas.m_userdata.m_items[i].m_num;
			}
		}
		//アニメーション
		m_animObj = new SpriteAnimeObject();
		m_animObj.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/quest.bytes");
		// Animation sequence 12 is used when at least one recovery item of either kind is held,
		// otherwise 13.
		if(m_item_num + m_item_num2 >= 1){
			m_animObj.ChangeSeq(12);
		}else{
			m_animObj.ChangeSeq(13);
		}
		m_animObj.m_scale = new Vector3(1,1,1);
		m_animObj.m_pos = new Vector3(0,0,0);

		//選択ボタン(EN回復で選択するか、ショップに移動するか)
		m_select.Width = 240;
		m_select.Height = 70;
		// Width 240 and height 70 give a centre of (405, 255); with no items the button drops 48
		// to y 303, where the shop option sits.
		m_select.Pos.Set(m_select.Width/2 + 285, m_select.Height/2 + 220 + (m_item_num + m_item_num2 >= 1 ? 0 : 48), 0);
		m_select.EnableText = false;
		m_select.EnableTexture = false;
		m_select.m_touchSe = 4;

		//キャンセルボタン
		SpriteAnimeObject anim = new SpriteAnimeObject();
		anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
		anim.ChangeSeq(4);
		m_return.setSpriteAnime(anim, 0, 0, false, false);
		m_return.Pos.Set(630, 380, 0);
		m_return.noTouchIndex = 4;
		m_return.onTouchIndex = 5;
		m_return.Width = 80;
		m_return.Height = 80;
		m_return.m_touchSe = 3;

		//アイテムのサムネイル
		m_thumbnail = ThumbnailObject.createObject(GameParameter.createItemThumbnailPath(80000101), false);
		m_thumbnail.m_pos = new Vector2(220, 295);
		m_thumbnail.setImageSize(80, 80);
		m_thumbnail.addNumIcon(m_item_num);
		m_thumbnail.m_button.m_touchSe = 1;
		m_thumbnail2 = ThumbnailObject.createObject(GameParameter.createItemThumbnailPath(80000102), false);
		m_thumbnail2.m_pos = new Vector2(310, 295);
		m_thumbnail2.setImageSize(80, 80);
		m_thumbnail2.addNumIcon((byte)m_item_num2);
		m_thumbnail2.m_button.m_touchSe = 1;
		//テキスト更新
		if(m_item_num + m_item_num2 >= 1) {
			m_text_01 = "クエストを行うENが不足しています。";
			m_text_02 = "EN回復を使用しますか？";
		}
		else{
			m_text_01 = "クエストを行うENが不足しています。";
			m_text_02 = "ショップに移行しますか？";
		}
		//サムネイルのダイム処理
		if(m_select_no == 0 && m_item_num == 0)
			m_select_no = 1;
		else if(m_select_no ==1 && m_item_num2 == 0)
			m_select_no = 0;
		// The fallback above moves the selection to the other item when the saved one has a count
		// of zero, for example saved 0 with counts (0, 3) becomes 1. The selected thumbnail is
		// undimmed and made inactive so it cannot be tapped again, while the other stays dimmed
		// and tappable.
		if(m_select_no == 0)
		{
			m_thumbnail.setDim(false);
			m_thumbnail.m_button.m_active = false;
			m_thumbnail2.setDim(true);
			m_thumbnail2.m_button.m_active = true;
		}
		else
		{
			m_thumbnail.setDim(true);
			m_thumbnail.m_button.m_active = true;
			m_thumbnail2.setDim(false);
			m_thumbnail2.m_button.m_active = false;
		}

		// Assumes one EN per 3 minutes: max 50 and current 20 give now plus 90 minutes.
		m_time = DateTime.Now.AddMinutes((GlobalDatas.m_userdata.m_maxEN - GlobalDatas.m_userdata.LoaclPoint) * 3);
	}
	/// <summary>
	/// Runs when the scene is shown again and reuses the objects made in init.
	/// </summary>
	public override void restart()
	{
		m_select_no = LocalSaveData.m_en_select;
		//アイテム数を取得
		m_item_num = 0;
		for(int i = 0;i < GlobalDatas.m_userdata.m_items.Count;i++)
		{
			if(GlobalDatas.m_userdata.m_items[i].id == 80000101)
			{
				// Here the count is assigned rather than added, so with duplicate entries the last
				// matching one sets the value.
				m_item_num = GlobalDatas.m_userdata.m_items[i].m_num;
			}
		}
		m_item_num2 = 0;
		for(int i = 0;i < GlobalDatas.m_userdata.m_items.Count;i++)
		{
			if(GlobalDatas.m_userdata.m_items[i].id == 80000102)
			{
				m_item_num2 = GlobalDatas.m_userdata.m_items[i].m_num;
			}
		}
		//アニメーション
		if(m_item_num + m_item_num2 >= 1){
			m_animObj.ChangeSeq(12);
		}else{
			m_animObj.ChangeSeq(13);
		}
		// Advances the animation once so the new sequence takes effect before the next draw.
		m_animObj.Update();

		//選択ボタン(EN回復で選択するか、ショップに移動するか)
		m_select.Pos.Set(m_select.Width/2 + 285, m_select.Height/2 + 220 + (m_item_num + m_item_num2 >= 1 ? 0 : 48), 0);
		//テキスト更新
		if(m_item_num + m_item_num2 >= 1) {
			m_text_01 = "クエストを行うENが不足しています。";
			m_text_02 = "EN回復を使用しますか？";
		}
		else{
			m_text_01 = "クエストを行うENが不足しています。";
			m_text_02 = "ショップに移行しますか？";
		}
		m_time = DateTime.Now.AddMinutes((GlobalDatas.m_userdata.m_maxEN - GlobalDatas.m_userdata.LoaclPoint) * 3);
		//アイテムのサムネイル
		m_thumbnail.addNumIcon(m_item_num);
		m_thumbnail.setImageSize(80, 80);
		m_thumbnail2.addNumIcon(m_item_num2);
		m_thumbnail2.setImageSize(80, 80);
		//サムネイルのダイム処理
		if(m_select_no == 0 && m_item_num == 0)
			m_select_no = 1;
		else if(m_select_no ==1 && m_item_num2 == 0)
			m_select_no = 0;
		if(m_select_no == 0)
		{
			m_thumbnail.setDim(false);
			m_thumbnail.m_button.m_active = false;
			m_thumbnail2.setDim(true);
			m_thumbnail2.m_button.m_active = true;
		}
		else
		{
			m_thumbnail.setDim(true);
			m_thumbnail.m_button.m_active = true;
			m_thumbnail2.setDim(false);
			m_thumbnail2.m_button.m_active = false;
		}
	}
	
	/// <summary>
	/// Input is handled in priority order, and only one branch runs per frame.
	/// </summary>
	public override void main(IResInput input)
	{
		// While the button animation plays, all input is blocked; it is advanced in draw, and main
		// only checks whether it has ended.
		if(m_touch_button_anim != null){
			if(m_touch_button_anim.isEnd()){
				m_touch_button_anim = null;
				if(m_touch_button_save == 1){
					m_manager.addSubScene(new WebMenu(false, m_manager, NetworkConnectList.SHOP, 0, null));
				}else if(m_touch_button_save == 2){
					m_connect = 1;
					connectStart();
				}
				m_touch_button_save = 0;
			}
			return;
		}
		// While the connection chain runs, taps are ignored until a callback sets m_connect back
		// to 0 or on to 2.
		if(m_connect == 1)
		{
			return;
		}else if(m_connect == 2){
			//ENを回復
			int itemID = 0;
			// The local stock is decremented only when the selected item is still held, and itemID
			// remains 0 if neither branch matches.
			if(m_select_no == 0 && GlobalDatas.m_userdata.searchItemIDItemSaveData(80000101).m_num > 0)
			{
				GlobalDatas.m_userdata.searchItemIDItemSaveData(80000101).m_num--;
				itemID = 80000101;
			}
			else if(m_select_no == 1 && GlobalDatas.m_userdata.searchItemIDItemSaveData(80000102).m_num > 0)
			{
				GlobalDatas.m_userdata.searchItemIDItemSaveData(80000102).m_num--;
				itemID = 80000102;
			}
			// EN is filled to maximum, then the selection is saved so the next visit starts on the
			// same item.
			GlobalDatas.m_userdata.LoaclPoint = GlobalDatas.m_userdata.m_maxEN;
			LocalSaveData.m_en_select = m_select_no;
			LocalSaveData.save_file();
			LogManager.setLog(LogManager.TYPE.ITEM, itemID, 0, 6, GameParameter.getTimeNow_string());
			LogManager.save_file(LogManager.TYPE.ITEM);
			useCall();
			m_manager.popScene(1);
		}
		else if(m_item_num > 0 && m_thumbnail.isTouchUp(input))
		{
			// Tapping the other item swaps the selection and the dim and active state of both
			// thumbnails; tapping the one already selected does nothing.
			if(m_select_no == 1)
			{
				m_select_no = 0;
				m_thumbnail.setDim(false);
				m_thumbnail.m_button.m_active = false;
				m_thumbnail2.setDim(true);
				m_thumbnail2.m_button.m_active = true;
			}
		}
		else if(m_item_num2 > 0 && m_thumbnail2.isTouchUp(input))
		{
			if(m_select_no == 0)
			{
				m_select_no = 1;
				m_thumbnail.setDim(true);
				m_thumbnail.m_button.m_active = true;
				m_thumbnail2.setDim(false);
				m_thumbnail2.m_button.m_active = false;
			}
		}
		else if(m_select.isTouchUp(input))
		{
			//ショップへ移動
			if(m_item_num == 0 && m_item_num2 == 0)
			{
				// With no items, the button leads to the shop; the animation is drawn 48 lower to
				// match the shifted button.
				m_touch_button_save = 1;
				m_touch_button_anim = new SpriteAnimeObject();
				m_touch_button_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/quest.bytes");
				m_touch_button_anim.ChangeSeq(81);
				m_touch_button_anim.m_pos.Set(0, 48, 0);
			}
			//アイテム使用
			else if((m_select_no == 0 && m_item_num >= 1) || (m_select_no == 1 && m_item_num2 >= 1))
			{
				// Item use is allowed only when the selected item is actually held.
				m_touch_button_save = 2;
				m_touch_button_anim = new SpriteAnimeObject();
				m_touch_button_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/quest.bytes");
				m_touch_button_anim.ChangeSeq(81);
				m_touch_button_anim.m_pos.Set(0, 0, 0);
			}
		}
		//キャンセルボタン
		else if(m_return.isTouchUp(input) || input.isBackKey())
		{
			// Cancel and the back key leave without using anything.
			m_manager.popScene(1);
		}
	}

	/// <summary>
	/// The button animation is advanced here, so main depends on draw being called each frame for
	/// isEnd to become true.
	/// </summary>
	public override void draw()
	{
		IRes2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "bg/bg_quest" + ".png", 0, 0, 720, 480, 10, IRes.Math.Matrix44.createTranslate(0, 0));
		
		m_animObj.Draw();

		//オペレーター
		IRes2DManager.drawSprite(GameParameter.createOperatorPath(LocalSaveData.getOperator()), 0, -272, 256, 0, 0, IRes.Math.Matrix44.createScale(1.35f, 1.35f, 1) * IRes.Math.Matrix44.createTranslate(-54.8f, 480f));

		IRes2DManager.drawText(m_text_01, 420, 75, 0, new Color(0, 0, 0), 12, 12, TextAnchor.UpperCenter);
		IRes2DManager.drawText(m_text_02, 420, 115, 0, new Color(0, 0, 0), 12, 12, TextAnchor.UpperCenter);

		m_select.draw();

		float size = 0;
		// The selected-item label and both thumbnails are shown only when at least one recovery
		// item is held.
		if(m_item_num + m_item_num2 >= 1)
		{
			if(m_select_no == 0)
			{
				size = IRes2DManager.getStringSafeSize_Width("クエストＥＮ回復", 12, 185);
				IRes2DManager.drawText("クエストＥＮ回復", 395, 315, 0, new Color(1, 0, 0), size, 12, TextAnchor.UpperLeft);
				IRes2DManager.drawText("を選択中", 440, 350, 0, new Color(0, 0, 0), 10, 10, TextAnchor.UpperLeft);
			}else if(m_select_no == 1){
				size = IRes2DManager.getStringSafeSize_Width("クエストＥＮ回復（自分専用）", 12, 185);
				IRes2DManager.drawText("クエストＥＮ回復（自分専用）", 395, 315, 0, new Color(1, 0, 0), size, 12, TextAnchor.UpperLeft);
				IRes2DManager.drawText("を選択中", 440, 350, 0, new Color(0, 0, 0), 10, 10, TextAnchor.UpperLeft);
			}
			//選択アイテム
			m_thumbnail.draw();
			m_thumbnail.drawIcon();
			m_thumbnail2.draw();
			m_thumbnail2.drawIcon();
		}
		IRes2DManager.drawText("ENは3分で1回復", 400, 390, 0, new Color(0, 0, 0), 12, 12, TextAnchor.UpperCenter);
		// Each field is zero-padded to two digits, so 9 March 07:05 draws as 03/09 07:05.
		IRes2DManager.drawText(string.Format("{0:00}", m_time.Month) + "/" + string.Format("{0:00}", m_time.Day) + " " + string.Format("{0:00}", m_time.Hour) + ":" + string.Format("{0:00}", m_time.Minute) + " 頃全回復", 400, 355 + 65, 0, new Color(0, 0, 0), 12, 12, TextAnchor.UpperCenter);
		//キャンセル
		m_return.draw();
		if(m_touch_button_anim != null){m_touch_button_anim.Update();m_touch_button_anim.Draw();}
	}

	public void setCallBack(Callback call)
	{
		m_useCall = call;
	}
	/// <summary>
	/// Notifies the listener set through setCallBack that an item was used.
	/// </summary>
	public void useCall()
	{
		if(m_useCall != null)
			m_useCall(true);
	}
	/// <summary>
	/// In dummy mode the network is skipped and m_connect jumps straight to 2.
	/// </summary>
	private void connectStart()
	{
		if(NetworkSetting.IS_DUMMY_CONNECT_QUEST){
			m_connect = 2;
			return;
		}
		// Threads in order: ticket fetch, item list load, time fetch, item use, user info load.
		m_manager.connectStart(new NetworkThreadObject[]{
			LocalSaveData.createGetTicketThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_QUEST),
			createItemLoadThread(NetworkSetting.IS_DUMMY_CONNECT_QUEST),
			NetworkThread.createTimeThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_QUEST),
			createItemUseThread(NetworkSetting.IS_DUMMY_CONNECT_QUEST),
			NetworkThread.createLoadUserInfoThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_QUEST),
			});
	}
	/// <summary>
	/// The id list is fixed when the thread is built, from the selection and stock at that moment;
	/// it is empty if the selected item has no stock.
	/// </summary>
	private NetworkThreadObject createItemLoadThread(bool dummy = true)
	{
		List<string> ids = new List<string>();
		if(m_select_no == 0 && GlobalDatas.m_userdata.searchItemIDItemSaveData(80000101).m_num > 0)
		{
			ids.Add("80000101");
		}
		else if(m_select_no == 1 && GlobalDatas.m_userdata.searchItemIDItemSaveData(80000102).m_num > 0)
		{
			ids.Add("80000102");
		}
		return new NetworkThreadObject(
					//送信プロトコル
					() => {return new load_item_list_Q(){user_id=LocalSaveData.getUserID(), num=(short)ids.Count, user_item_ids=ids.ToArray()};},
					//成功コールバック(コネクトスレッドとして)
					m_manager.createSuccessCall((GssProtocolBase r) => {
						//サーバーエラー
						if(r == null){
							return;
						}
						//データ取得
						load_item_list_R res = (load_item_list_R)r;
						// Both a null response and a non-1 success end the callback without
						// changing state.
						if(res.success != 1){
							//セーブデータ読み込みに失敗しました。
							return;
						}
					}),
					//失敗コールバック(コネクトスレッドとして)
					m_manager.createErrorCall(() => {
						// On error the scene goes back to idle and the saved selection is
						// restored.
						m_connect = 0;
						m_select_no = LocalSaveData.m_en_select;
					}), 
					//設定
					dummy);
	}
	/// <summary>
	/// useItem stays 0 when the selected item is out of stock; it is captured when the thread is
	/// built.
	/// </summary>
	private NetworkThreadObject createItemUseThread(bool dummy = true)
	{
		int useItem = 0;
		if(m_select_no == 0 && GlobalDatas.m_userdata.searchItemIDItemSaveData(80000101).m_num > 0)
		{
			useItem = 80000101;
		}
		else if(m_select_no == 1 && GlobalDatas.m_userdata.searchItemIDItemSaveData(80000102).m_num > 0)
		{
			useItem = 80000102;
		}
		return new NetworkThreadObject(
			//送信プロトコル
			() => {return new use_item_one_Q(){user_id=LocalSaveData.getUserID(),
											   ticket_id=LocalSaveData.getTicketID(),
											   now_en=GlobalDatas.m_userdata.UpdateActionEn,
											   item_id=useItem};},
			//成功コールバック(コネクトスレッドとして)
			m_manager.createSuccessCall((GssProtocolBase r) => {
				//サーバーエラー
				if(r == null){
					m_connect = 0;
					m_select_no = LocalSaveData.m_en_select;
					return;
				}
				//データ取得
				use_item_one_R res = (use_item_one_R)r;
				if(res.success != 1){
					//セーブデータ読み込みに失敗しました。
					m_connect = 0;
					m_select_no = LocalSaveData.m_en_select;
					return;
				}
				
				// Only a successful use appends createEndCall, which is what moves m_connect to 2.
				m_manager.addConnectObject(new NetworkThreadObject[]{createEndCall()});
			}),
			//失敗コールバック(コネクトスレッドとして)
			m_manager.createErrorCall(() => {
				// On error the ticket is discarded before the state resets.
				LocalSaveData.deleteTicketID();
				m_connect = 0;
				m_select_no = LocalSaveData.m_en_select;
			}), 
			//設定
			dummy);
	}
	/// <summary>
	/// Fetches the user's info and copies the server's action EN into LoaclPoint, then appends
	/// createEndCall.
	/// </summary>
	private NetworkThreadObject createPlayerInfoThread(bool dummy = true)
	{
		return new NetworkThreadObject(
			//送信プロトコル
			() => {return new PrilaLio.GameConnectProt.load_user_info_Q(){user_id=(int)GlobalDatas.m_userdata.m_userID};},
			//成功コールバック(コネクトスレッドとして)
			m_manager.createSuccessCall((GssProtocolBase r) => {
				//サーバーエラー
				if(r == null){
					return;
				}
				//データ取得
				load_user_info_R res = (load_user_info_R)r;
				if(res.success != 1){
					//セーブデータ読み込みに失敗しました。
					return;
				}
				
				//セーブデータ更新
				GlobalDatas.m_userdata.LoaclPoint = res.info[0].action_en;
				m_manager.addConnectObject(new NetworkThreadObject[]{createEndCall()});
			}),
			//失敗コールバック(コネクトスレッドとして)
			m_manager.createErrorCall(() => {
				m_connect = 0;
				m_select_no = LocalSaveData.m_en_select;
			}), 
			//設定
			dummy);
	}
	/// <summary>
	/// A thread that sends no request; its success callback closes the chain.
	/// </summary>
	private NetworkThreadObject createEndCall()
	{
		return new NetworkThreadObject(
					//送信プロトコル
					() => {return null;},
					//成功コールバック(コネクトスレッドとして)
					m_manager.createSuccessCall((GssProtocolBase r) => {
						LocalSaveData.deleteTicketID();
						// Save errors are swallowed, so m_connect still reaches 2 and the item is
						// applied.
						try{
							GlobalDatas.saveFunc();
						}catch(Exception){
						}
						m_connect = 2;
					}),
					//失敗コールバック(コネクトスレッドとして)
					m_manager.createErrorCall(() => {
						return;
					}), 
					//設定
					true);
	}
}
