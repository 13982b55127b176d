/*
 * Runs the GP shop screen on top of the Android store and the game server. init builds the pack
 * rows, the scrolling frame and the store connection. main then drives a mode state machine. Modes
 * 0–2 and 21–23 first drain any purchase records left in the store: each one is sent to the server
 * and consumed. After that the screen sits in mode 3, and a second tap on a selected pack runs the
 * payment check, a network chain and the store purchase (modes 4–7). The flow depends on shared
 * state in m_mode, m_index, m_caution and the static AndroidStoreManager fields.
 */
using UnityEngine;
using ZenleVo;
using IRes.Math;
using static PrilaLio.GameConnectProt;
using GssProtocolBase = PrilaLio.GameConnect.GssProtocolBase;
using System.Collections.Generic;

public class PointWindow : MenuScene.MenuSubScene
{
	/// <summary>
	/// Only element 0 is used, as the position of the return button.
	/// </summary>
	public UnityEngine.Vector3[] ButtonPos = new UnityEngine.Vector3[]{
		new UnityEngine.Vector3(630, 380, 0)
	};
	private MenuScene m_manager;
	private ALVEDEXCondition.PaymentCheck ageCheck;
	private CallBack m_chackCallback;
	/// <summary>
	/// Holds the two title animations; init replaces both elements with freshly loaded objects.
	/// </summary>
	private SpriteAnimeObject[] m_animObj = new SpriteAnimeObject[]{
		new SpriteAnimeObject(),
		new SpriteAnimeObject()
	};
	private IResTouchButton m_return = new IResTouchButton();
	private IResWindowFrame m_frame = new IResWindowFrame();
	private GuideObject m_guideObj;
	private List<PointDataObject> m_list = new List<PointDataObject>();
	private CautionObject m_caution;

	/// <summary>
	/// Indexed by row, in the same order as pointArray in init, so m_productCode[m_index] names the
	/// store product for the selected row.
	/// </summary>
	private List<string> m_productCode = new List<string>{
		"350_gp", "600_gp", "1000_gp", "2000_gp", "3000_gp"
	};
	private bool m_wait;
	private int m_money;
	/// <summary>
	/// Index of the selected pack row; -1 means no row is selected yet.
	/// </summary>
	private int m_index = -1;
	private NowLoading m_loading = new NowLoading();
	private CallBack m_callback;

	AndroidJavaObject tempPurchase;

	/// <summary>
	/// Current step of the state machine in main; callbacks of the network threads also change it.
	/// </summary>
	int m_mode{
		set{
			tempMode = value;
		}
		get{
			return tempMode;
		}
	}int tempMode = 0;


	private IResTouchButton m_link = new IResTouchButton();
	public bool oneShort = false;
	public bool farst_wait = true;
	private int debug_key_code = 4;

	public PointWindow(MenuScene scene){
		m_manager = scene;
	}

	public override bool isConnect ()
	{
		return false;
	}

	public override bool isDrawEN ()
	{
		return false;
	}

	public override bool isDrawGuide ()
	{
		return false;
	}

	/// <summary>
	/// One flag per pack row; a true entry makes a purchase tap show the waiting caution instead of
	/// buying.
	/// </summary>
	public static bool[] m_waitProduct = new bool[5];
	/// <summary>
	/// Holds the money value of the last money request, set while the request is built and read
	/// back in its success callback.
	/// </summary>
	private static int s_priceTemp = 0;
	
	public static void setFoxSendParam (int p)
	{
		s_priceTemp = p;
	}

	public static int getFoxSendParam ()
	{
		return s_priceTemp;
	}
	
	/// <summary>
	/// Maps a pack amount to its product id and yen price, then reports the payment, for example
	/// 600 becomes "600_gp" at 840. On the main thread this happens directly. From any other thread
	/// the same work is queued on IResSceneManager.m_callBack and the caller spins until the
	/// delegate has run.
	/// </summary>
	public static void foxSendPriceFunc (int p)
	{
		if (IResSceneManager.mainThread.Equals (System.Threading.Thread.CurrentThread)) {
			string productID = null;
			int price = 0;
			switch (p) {
				case 350:
					productID = "350_gp";
					price = 480;
					break;
				
				case 600:
					productID = "600_gp";
					price = 840;
					break;
				
				case 1000:
					productID = "1000_gp";
					price = 1400;
					break;
				
				case 2000:
					productID = "2000_gp";
					price = 2800;
					break;
				
				case 3000:
					productID = "3000_gp";
					price = 4200;
					break;
			} // end switch
			
			
			// Amounts outside the five packs leave price at 0, so nothing is reported.
			if (price > 0) {
				Partytrack.sendPayment (productID, 1, "JPY", (double)price);
			}	// end if
		} else {
			// The queued delegate clears this captured flag, which is the only exit from the loop
			// below.
			bool wait = true;
			IResSceneManager.m_callBack.Add (delegate {
				string productID = null;
				int price = 0;
				switch (p) {
				case 350:
					productID = "350_gp";
					price = 480;
					break;
					
				case 600:
					productID = "600_gp";
					price = 840;
					break;
					
				case 1000:
					productID = "1000_gp";
					price = 1400;
					break;
					
				case 2000:
					productID = "2000_gp";
					price = 2800;
					break;
					
				case 3000:
					productID = "3000_gp";
					price = 4200;
					break;
				} // end switch
				
				
				if (price > 0) {
					Partytrack.sendPayment (productID, 1, "JPY", (double)price);
				}	// end if
				
				wait = false;
			});
			
			while (wait) {
				System.Threading.Thread.Sleep (System.TimeSpan.FromTicks (1));
			}	// end while
		}	// end if
	}

	private bool is_payment;

	private float time_dump;

	/// <summary>
	/// Rows are placed 110 units apart from y 95, so the five packs sit at 95, 205, 315, 425 and
	/// 535.
	/// </summary>
	public override void init ()
	{
		m_mode = 0;
		
		m_animObj [0] = new SpriteAnimeObject ();
		m_animObj [0].LoadFromFile (GameResourcesRoot.MENU_PATH + "data/anim/page_title.bytes");
		m_animObj [0].ChangeSeq ((short) 0);
		m_animObj [0].m_scale = new UnityEngine.Vector3 (1, 1, 1);
		m_animObj [0].m_pos = new UnityEngine.Vector3 (0, 0, 0);
		m_animObj [0].Update ();
		m_animObj [1] = new SpriteAnimeObject ();
		m_animObj [1].LoadFromFile (GameResourcesRoot.MENU_PATH + "data/anim/page_title.bytes");
		m_animObj [1].ChangeSeq ((short) 47);
		m_animObj [1].m_scale = new UnityEngine.Vector3 (1, 1, 1);
		m_animObj [1].m_pos = new UnityEngine.Vector3 (0, 0, 0);
		m_animObj [1].Update ();
		
		SpriteAnimeObject okObj = new SpriteAnimeObject ();
		okObj.LoadFromFile (GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
		
		okObj.ChangeSeq ((short)4);
		m_return.Width = 80;
		m_return.Height = 80;
		m_return.setSpriteAnime (okObj, 0.0f, 0.0f);
		m_return.noTouchIndex = 4;
		m_return.onTouchIndex = 5;
		m_return.Pos = ButtonPos [0];
		m_return.m_touchSe = 3;
		
		m_guideObj = GuideObject.createObject("ＧＰは、ＧＧＥＮＥＲＡＴＩＯＮ ＦＲＯＮＴＩＥＲ専用の通貨です。", 620);
		m_guideObj.m_pos.set (0, 55, 0);
		int[] pointArray = new int[]{350, 600, 1000, 2000, 3000};
		for (int i = 0; i < pointArray.Length; i++) {
			PointDataObject obj = new PointDataObject (pointArray [i]);
			obj.m_pos.copy (10, 95 + i * 110);
			obj.update ();
			m_list.Add (obj);
		}
		
		// The scrollable content height grows with the row count: 480 + 5 × 110 = 1030.
		m_frame.setWindowSize (720, 480, 720, 480 + m_list.Count * 110);
		m_frame.m_frameColor = new UnityEngine.Color (1, 1, 1, 0);
		m_frame.addObject (new IResCallBackObject (frame_main, frame_draw));
		// Starts the store connection; modes 1 and 2 of main wait on its m_wait flag before
		// reading purchase records.
		AndroidStoreManager.initPurchase();
		
		m_loading.init();
		
		// リンクテキスト設定
		m_link.Text		= "資金決済法について";
		m_link.EnableTexture = true;
		m_link.EnableText = true;
		m_link.Width = IRes2DManager.getStringWidth(m_link.Text, 10);
		// Centres the link on x 546 and puts it 30 units under the last row: 95 + 5 × 110 + 30 =
		// 675.
		m_link.Pos.Set((546.0f - m_link.Width / 2.0f), 95 + (float)pointArray.Length * 110 + 30, 0.0f);
		m_link.Height = 20;
		m_link.TextColor = new UnityEngine.Color(0, 0, 1, 1);
	}

	/// <summary>
	/// Each frame handles at most one of these, in order: a pending m_callback, the age/payment
	/// check dialog, the mode switch, an open caution, then the return button and the frame.
	/// </summary>
	public override void main ( IResInput input )
	{
		m_guideObj.main ();
		// nextThread's success callback stores the purchase decision here, so the decision runs
		// once on this loop and the frame ends.
		if (m_callback != null) {
			m_callback ();
			m_callback = null;
			return;
		}
		
		if (ageCheck != null) {
			ageCheck.main (input);
			if (ageCheck.isEnd ()) {
				// Only an approved check runs m_chackCallback, which starts the network chain; a
				// refusal just closes the dialog.
				if (ageCheck.ok) {
					ageCheck = null;
					m_chackCallback ();
					m_callback = null;
				} else {
					ageCheck = null;
					m_callback = null;
				}
			}
			
			return;
		}
		
		switch (m_mode) {
		// Mode 0 waits one frame, then mode 1 polls until the store is ready.
		case 0://---------------アイテムロード
			m_mode = 1;
			return;
	
		case 1://---------------アイテムロード
			m_loading.main ();
			if (!AndroidStoreManager.m_wait) {
				m_mode = 2;
			}
			return;
	
		// Reads the next purchase record left in the store; null means none remain and the screen
		// becomes interactive. A record missing data or signature, or with zero money or user id,
		// skips the server and goes straight to consumption.
		case 2://---------------アイテムロード
			m_loading.main ();
			tempPurchase = AndroidStoreManager.getPurchaseData ();
			if (tempPurchase == null) {
				m_mode = 3;
				return;
			}
	
			AndroidStoreManager.analysisPuchaseData (tempPurchase);
			if (AndroidStoreManager.m_purchaseData == null || AndroidStoreManager.m_signature == null || AndroidStoreManager.m_money == 0 || AndroidStoreManager.m_userid == 0) {
				m_mode = 22;
				return;
			}
			m_manager.connectStart (new NetworkThreadObject[]{
					LocalSaveData.createGetTicketThread2(m_manager, NetworkSetting.IS_DUMMY_CONNECT_SHOP),
					createMoneyThreadAndroid(NetworkSetting.IS_DUMMY_CONNECT_SHOP),
					createPlayerInfoThread(NetworkSetting.IS_DUMMY_CONNECT_SHOP),
				});
			// Mode 21 waits here; the callbacks of createMoneyThreadAndroid set the next mode (22
			// or 2).
			m_mode = 21;
			return;
	
		case 21://---------------アイテムロード
			return;
	
		// Consumes the record and waits in mode 23, then returns to mode 2 for the next record, so
		// the loop runs until no record is left.
		case 22://---------------アイテムロード
			m_loading.main ();
			AndroidStoreManager.consume (tempPurchase);
			m_mode = 23;
			return;
	
		case 23://---------------アイテムロード
			m_loading.main ();
			if (!AndroidStoreManager.m_wait) {
				AndroidStoreManager.reset ();
				tempPurchase = null;
				m_mode = 2;
			}
			return;
	
		// Mode 3 breaks out of the switch into the interactive part below.
		case 3:
			break;
	
		// Waits for the store purchase started by nextThread. On a completed purchase its data is
		// parsed and sent to the server, and mode 5 waits for createMoneyThread's callbacks;
		// otherwise the screen goes back to mode 3.
		case 4:
			m_loading.main ();
			
			if (!AndroidStoreManager.m_wait) {
				m_wait = false;
				if (AndroidStoreManager.m_isPurchase) {
					AndroidStoreManager.analysisPuchaseData (AndroidStoreManager.m_purchaseData, AndroidStoreManager.m_signature, 0);
					m_manager.connectStart (new NetworkThreadObject[]{
							LocalSaveData.createGetTicketThread2(m_manager, NetworkSetting.IS_DUMMY_CONNECT_SHOP),
							createMoneyThread(NetworkSetting.IS_DUMMY_CONNECT_SHOP),
							createPlayerInfoThread(NetworkSetting.IS_DUMMY_CONNECT_SHOP),
						});
					AndroidStoreManager.m_isPurchase = false;
					m_mode = 5;
				} else {
					m_mode = 3;
				}
			}
			return;
	
		case 5:
			return;
	
		// Mode 6 consumes the purchase just credited, and mode 7 stays in the switch until the
		// store finishes, then resets it and allows input again.
		case 6:
			AndroidStoreManager.consume (AndroidStoreManager.getPurchaseData ());
			m_mode = 7;
			break;
		case 7:
			m_loading.main ();
			if (!AndroidStoreManager.m_wait) {
				AndroidStoreManager.reset ();
				m_mode = 3;
			} else {
				return;
			}
			break;
		}	// end switch
		
		// An open caution takes all input, so the return button and rows are inactive behind it.
		if (m_caution != null) {
			m_caution.main (input);
			return;
		}
		
		// Leaving the screen through popScene leads to popFunc, which clears the ticket and closes
		// the store.
		if (m_return.isTouchUp (input) || input.isBackKey ()) {
			m_manager.popScene (1);
		}	// end if
		
		
		m_frame.main (input);
	}

	public override void draw ()
	{
		IRes2DManager.drawSprite (GameResourcesRoot.TEXTURE_PATH + "bg/bg_shop.png", 
			0, 0, 720, 480, 
			0, Matrix44.identity (), 
			1, 1, 1, 1, 
			0, 0, 1, 1);
		
		m_frame.draw ();
		m_return.draw ();
		
		
		if (m_caution != null) {
			m_caution.draw ();
		}
		
		
		// The loading overlay is drawn in modes 0, 1, 2, 22, 4 and 7, after clearing depth so it
		// covers the frame.
		if (m_mode == 0 || m_mode == 1 || m_mode == 2 || m_mode == 22 || m_mode == 4 || m_mode == 7) {
			IRes2DManager.clearDepth (0, 0, 720f, 480, 100f);
			m_loading.draw ();
		}	// end if
		
		if (ageCheck != null) {
			ageCheck.draw ();
		}	
	}

	/// <summary>
	/// While a touch is held, selects the row under the touch offset by (300, 100). Once released,
	/// scrolls toward the selected row by at most SPEED per frame. Returns 1 when the frame's input
	/// was used and 0 otherwise.
	/// </summary>
	private int frame_main(IResInput input){
		if(input.isTouch(0)){
			int to = m_index;
			for(int i = 0; i < m_list.Count; ++ i){
				if(m_list[i].isTouch(input.m_touchOffset.x + 300, input.m_touchOffset.y + 100)){
					to = i;
				}	// end if
			}	// end for
			
			m_index = to;
		}else{
			if(m_index != -1){
				// The target scroll is the row's y minus 95, bounded to 0..HeightMax − Height; for
				// example the row at y 425 aims for 330.
				float up = IRes.Math.Common.CLAMP(m_frame.HeightMax - m_frame.Height, 0, m_list[m_index].m_pos.y - 95);
				
				const float SPEED = 10.0f;
				m_frame.m_scroll.set (0, m_frame.m_scroll.y + IRes.Math.Common.CLAMP (SPEED, -SPEED, up - m_frame.m_scroll.y), 0);
			}	// end if
		}	// end if
		
		for (int i = 0; i < m_list.Count; i++) {
			bool touch = false;
			// The row calls back only on touch release, so touch marks a tap that ended on row i.
			m_list [i].main (input, (bool bl) => {
				touch = true;
			});
			
			// The first tap on a row only selects it (the else branch below); a tap on the already
			// selected row starts the purchase.
			if (touch && m_index == i) {
				if (m_waitProduct [i] == true) {
					m_caution = CautionObject.createCheckBoxObject ("認証待ちの為、購入できません。", string.Empty, 
					() => {m_caution = null;}, string.Empty);
					return 1;
				}
				
				// 決定
				IResSceneManager.m_soundManager.playSe (GameParameter.createSePath(4), 0);
				m_index = i;
				// The check dialog is polled in main; when it approves, m_chackCallback starts the
				// chain below.
				ageCheck = ALVEDEXCondition.PaymentCheck.createObject ();
				m_chackCallback = delegate {
					// The threads are given in this order, with nextThread last; its success
					// callback queues the purchase decision in m_callback.
					m_manager.connectStart (new NetworkThreadObject[]{
							createCheckPaymentThread(NetworkSetting.IS_DUMMY_CONNECT_SHOP),
							LocalSaveData.createGetTicketThread2(m_manager, NetworkSetting.IS_DUMMY_CONNECT_SHOP),
							createLoginCheckThread(NetworkSetting.IS_DUMMY_CONNECT_SHOP),
							createPlayerInfoThread(NetworkSetting.IS_DUMMY_CONNECT_SHOP),
							nextThread(true),
						});
				};
				
			} else if (touch && m_index != i) {
				// かえてー
				IResSceneManager.m_soundManager.playSe (GameParameter.createSePath(1), 0);
				m_index = i;
				return 1;
			}	// end if
			
		}	// end for
		
		// Opens the settlement web page as a sub scene on top of this one.
		if (m_link.isTouchUp (input)) {
			m_manager.addSubScene(new MenuScene.MenuSubScene[]{new WebMenu (false, m_manager, NetworkConnectList.SETTLEMENT, true)});
			return 1;
		}	// end if
		
		return 0;
	}

	/// <summary>
	/// Each label is drawn twice, in black shifted 2 units right and down, then in white, which
	/// gives a drop shadow.
	/// </summary>
	private void frame_draw(IRes.Math.Vector3 scroll){
		
		IRes2DManager.drawText ("所持GP", 402, 12, 10, new UnityEngine.Color (0, 0, 0, 1), 12, 12, TextAnchor.UpperLeft);
		IRes2DManager.drawText ("所持GP", 400, 10, 10, new UnityEngine.Color (1, 1, 1, 1), 12, 12, TextAnchor.UpperLeft);
		
		IRes2DManager.drawText (GameParameter.MoneyValueConvert (GlobalDatas.m_userdata.m_money), 702, 12, 10, new UnityEngine.Color (0, 0, 0, 1), 12, 12, TextAnchor.UpperRight);
		IRes2DManager.drawText (GameParameter.MoneyValueConvert (GlobalDatas.m_userdata.m_money), 700, 10, 10, new UnityEngine.Color (1, 1, 1, 1), 12, 12, TextAnchor.UpperRight);
		
		
		m_animObj[0].Draw ();
		m_animObj[1].Draw ();
		m_guideObj.draw ();
		for (int i = 0; i < m_list.Count; i++) {
			m_list [i].draw (m_index == i);
		}
		
		m_link.draw ();
		IRes2DManager.drawLine (m_link.Pos.x - m_link.Width / 2.0f, m_link.Pos.y + m_link.Height / 2.0f, m_link.Pos.x + m_link.Width / 2.0f, m_link.Pos.y + m_link.Height / 2.0f, 0, 2, 0, 0, 1, 1);
	}
	
	public override void popFunc ()
	{
		LocalSaveData.deleteTicketID ();
		AndroidStoreManager.systemExit ();
	}

	private void endSave ()
	{
		if (NetworkSetting.IS_DUMMY_CONNECT_SHOP) {
			m_money = GlobalDatas.m_userdata.m_money + m_list [m_index].m_money;
			GlobalDatas.m_userdata.m_money = m_money;
			
			m_caution = null;
			m_caution = CautionObject.createCheckBoxObject ("GPを購入しました。\n所持GP " + GameParameter.MoneyValueConvert (GlobalDatas.m_userdata.m_money), "ＯＫ", 
			() => {
				m_caution = null;
			}, string.Empty);
		} else {
			m_manager.connectStart (new NetworkThreadObject[]{
					LocalSaveData.createGetTicketThread2(m_manager, NetworkSetting.IS_DUMMY_CONNECT_SHOP),
					createMoneyThread(NetworkSetting.IS_DUMMY_CONNECT_SHOP),
					createPlayerInfoThread(NetworkSetting.IS_DUMMY_CONNECT_SHOP),
					createEndCall(),
				});
		}	// end if
	}

	/// <summary>
	/// Builds the server request for a purchase made on this screen. The request carries device 2,
	/// the store's purchase data, signature and user id, the current ticket, and money from the
	/// selected row.
	/// </summary>
	private NetworkThreadObject createMoneyThread (bool dummy = true)
	{
		var ret = new NetworkThreadObject (
				() => {
			money_Q send = new money_Q ();
			send.user_id = (int)GlobalDatas.m_userdata.m_userID;
			send.receipt = "dummy receipt " + System.DateTime.Now;
			send.device = 1;
			send.money = m_list [m_index].m_money;
			
			send.device = 2;
			send.receipt = AndroidStoreManager.m_purchaseData;
			send.key = AndroidStoreManager.m_signature;
			send.user_id = AndroidStoreManager.m_userid;
			send.ticket_id = LocalSaveData.getTicketID ();
			
			setFoxSendParam (send.money);
			return send;
		},
				m_manager.createSuccessCall ((GssProtocolBase r) => {
					foxSendPriceFunc (getFoxSendParam ());
					m_mode = 6;
					oneShort = false;
					LocalSaveData.deleteTicketID ();
					
					if (r == null) {
						GlobalDatas.m_userdata.m_money += m_list [m_index].m_money;
						return;
					}
					
					money_R recv = (money_R)r;
					if (recv.success != 1) {
						return;
					}
				}),
				m_manager.createErrorCall (() => {
			LocalSaveData.deleteTicketID ();
			
			oneShort = false;
			m_mode = 3;
		}), dummy, 200, 0, false);
		
		ret.m_bytesize = 4096;
		
		ret.m_bytesize = 9186;
		return ret;
	}

	/// <summary>
	/// On success, copies money from the first info record into both m_money and the global user
	/// data.
	/// </summary>
	private NetworkThreadObject createPlayerInfoThread (bool dummy = true)
	{
		return new NetworkThreadObject (
				() => {
			load_user_info_Q send = new load_user_info_Q ();
			send.user_id = (int)GlobalDatas.m_userdata.m_userID;
			return send;
		},
				m_manager.createSuccessCall ((GssProtocolBase r) => {
					if( r == null ) {
						return;
					}	// end if
					
					load_user_info_R recv = (load_user_info_R)r;
					
					if (recv.success != 1) {
						return;
					}
					
					m_money = recv.info[0].money;
					GlobalDatas.m_userdata.m_money = m_money;
				}),
				m_manager.createErrorCall (() => {
		}), dummy, 200, 0, false);
	}

	private NetworkThreadObject createEndCall ()
	{
		return new NetworkThreadObject (
				() => {
			return null;
		},
				m_manager.createSuccessCall ((GssProtocolBase r) => {
					LocalSaveData.deleteTicketID ();
					
					
					try{
						GlobalDatas.saveFunc ();
					}catch(System.Exception e){
						PsUtility.PrintStackTrace (e);
					}
			
					GlobalDatas.m_userdata.m_money = m_money;
					
					m_caution = null;
					m_caution = CautionObject.createCheckBoxObject ("GPを購入しました。\n所持GP " + GameParameter.MoneyValueConvert (GlobalDatas.m_userdata.m_money), "ＯＫ", () => {
						m_caution = null;
					}, string.Empty);
				}),
				m_manager.createErrorCall (() => {
		}), true, 0, 0, false);
	}

	/// <summary>
	/// Builds the server request for a leftover store record from mode 2. The amount comes from the
	/// record itself, because no row may be selected at that point. Any success moves to mode 22 to
	/// consume the record. On error, a skipped error (3402 or 3101 in m_skipErrorNumber) also
	/// consumes it, and other errors go back to mode 2.
	/// </summary>
	private NetworkThreadObject createMoneyThreadAndroid (bool dummy = true)
	{
		// Declared before assignment so the error lambda can read the finished object and its
		// m_isSkip flag.
		NetworkThreadObject ret = null;
		ret = new NetworkThreadObject (
				() => {
			money_Q send = new money_Q ();
			send.device = 2;
			send.receipt = AndroidStoreManager.m_purchaseData;
			send.key = AndroidStoreManager.m_signature;
			send.money = AndroidStoreManager.m_money;
			send.user_id = AndroidStoreManager.m_userid;
			send.ticket_id = LocalSaveData.getTicketID ();
			
			setFoxSendParam (send.money);
			return send;
		},
				m_manager.createSuccessCall ((GssProtocolBase r) => {
					foxSendPriceFunc (getFoxSendParam ());
					m_mode = 22;
					
					if (r == null) {
						return;
					}
					
					money_R recv = (money_R)r;
					if (recv.success != 1) {
						return;
					}
					
					m_money += AndroidStoreManager.m_money;
					LocalSaveData.deleteTicketID ();
				}),
				m_manager.createErrorCall (() => {
			LocalSaveData.deleteTicketID ();
			if (ret != null) {
				if (ret.m_isSkip) {
					m_mode = 22;
				} else {
					m_mode = 2;
				}
			} else {
				m_mode = 2;
			}
		}), dummy, 200, 0, false, string.Empty);
		ret.m_bytesize = 4096;
		ret.m_skipErrorNumber = new List<int> ();
		ret.m_skipErrorNumber.Add (3402);
		ret.m_skipErrorNumber.Add (3101);
		
		return ret;
	}

	/// <summary>
	/// The term id is read when the thread is created, while user id and ticket are read when the
	/// request is built.
	/// </summary>
	private NetworkThreadObject createLoginCheckThread (bool dummy = true)
	{
		string termIDTemp = LocalSaveData.getTermID ();
		return new NetworkThreadObject (
				() => {
			user_login_check_Q send = new user_login_check_Q ();
			send.user_id = LocalSaveData.getUserID ();
			send.os_type = DeviceMemory.getTermType ();
			send.term_id = termIDTemp;
			send.ticket_id = LocalSaveData.getTicketID ();
			send.play_version = 2;
			return send;
		},
				m_manager.createSuccessCall ((GssProtocolBase r) => {
					LocalSaveData.deleteTicketID ();
					return;
				}),
				m_manager.createErrorCall (() => {
			return;
		}), dummy, 200, 0, false, string.Empty);
	}

	/// <summary>
	/// A flag of 1 allows buying; any other value shows a caution and calls setSuccessErrorNoCation
	/// on the manager.
	/// </summary>
	private NetworkThreadObject createCheckPaymentThread (bool dummy = true)
	{
		return new NetworkThreadObject (
				() => {
			is_accounting_Q send = new is_accounting_Q ();
			send.os_type = DeviceMemory.getTermType ();
			send.user_id = LocalSaveData.user_id;
			return send;
		},
				m_manager.createSuccessCall ((GssProtocolBase r) => {
					if (r == null) {
						return;
					}
					is_accounting_R q = (is_accounting_R)r;
					if (q.flag == 1) {
						is_payment = true;
					} else {
						is_payment = false;
						m_manager.setSuccessErrorNoCation ();
						m_caution = CautionObject.createCheckBoxObject ("現在GPの購入ができません。", string.Empty, () => {
							m_caution = null;
						}, string.Empty);
					}
				}),
				m_manager.createErrorCall (() => {
			return;
		}), dummy, 200, 0, false, string.Empty);
	}

	/// <summary>
	/// Its success defers the decision to m_callback, which main runs on the next frame. If the
	/// balance plus the pack would exceed 999990 a caution is shown, for example 998000 + 2000.
	/// Otherwise the store purchase is started for the selected product and user id, and mode 4
	/// waits for it.
	/// </summary>
	private NetworkThreadObject nextThread (bool dummy = true)
	{
		return new NetworkThreadObject (
				() => {
			user_login_check_Q send = new user_login_check_Q ();
			return send;
		},
				m_manager.createSuccessCall ((GssProtocolBase r) => {
					m_callback = delegate {
						if (999990 < GlobalDatas.m_userdata.m_money + m_list [m_index].m_money ) {
							m_caution = CautionObject.createCheckBoxObject ("所持最大GPの 999,990 をオーバーするので\nこれ以上購入できません。", "ＯＫ", () => {
								m_caution = null;
							}, string.Empty);
						} else {
							AndroidStoreManager.purchase (m_productCode [m_index], "" + LocalSaveData.user_id);
							m_mode = 4;
							m_wait = true;	
						}
					};
				}),
				m_manager.createErrorCall (() => {
			return;
		}), dummy, 200, 0, false, string.Empty);
	}

	public delegate void CallBack();
}
/// <summary>
/// One pack row: m_pos is the row's top-left corner, and update must be called after m_pos changes
/// so the touch button follows.
/// </summary>
public class PointDataObject
{
	public int m_money;
	public IRes.Math.Vector2 m_pos = new IRes.Math.Vector2 (0, 0);

	private IResTouchButton m_button = new IResTouchButton ();
	private SpriteAnimeObject m_anim = new SpriteAnimeObject ();

	public PointDataObject (int money)
	{
		m_money = money;
		
		m_button.Width = 520;
		m_button.Height = 100;
		m_button.EnableText = false;
		m_button.ImageColor = new UnityEngine.Color (0, 0, 0, 1);
		
		m_anim.LoadFromFile (GameResourcesRoot.MENU_PATH + "data/anim/shop.bytes");
	}

	public void update ()
	{
		// The button is centred in the 520 × 100 row, at (x + 260, y + 50).
		m_button.Pos.Set (m_pos.x + m_button.Width * 0.5f, m_pos.y + m_button.Height * 0.5f, 0);
	}

	public delegate void TouchCallBack(bool bl);

	public void main (IResInput input, TouchCallBack call)
	{
		if (m_button.isTouchUp (input)) {
			if (call != null) {
				call (true);
			}	// end if
			return;
		}	// end if
	}

	public bool isTouch (float x, float y)
	{
		return m_button.isTouch (x, y);
	}

	/// <summary>
	/// Draws the background (sequence 2 when selected, 3 otherwise), the icon image named after the
	/// amount, then the amount label. Amounts 350–3000 use sequences 4–8; other amounts fall back
	/// to 0.
	/// </summary>
	public void draw (bool match)
	{
		m_anim.drawSetSequenceAndTime ((short)(match ? 2 : 3), 0, Matrix44.createTranslate (m_pos.x, m_pos.y, 0));
		
		IRes2DManager.drawSprite (GameResourcesRoot.TEXTURE_PATH + "tip/gp/gp_" + m_money + ".png", 
				0, 0, 88, 88, 0, Matrix44.createTranslate (m_pos.x + 5, m_pos.y + 5, 0), 0.5f, 0.5f, 0.5f, 1.0f, 0, 0, 1, 1);
		
		short seq = 0;
		if (m_money == 350) {
			seq = 4;
		} else if (m_money == 600) {
			seq = 5;
		} else if (m_money == 1000) {
			seq = 6;
		} else if (m_money == 2000) {
			seq = 7;
		} else if (m_money == 3000) {
			seq = 8;
		}
		m_anim.drawSetSequenceAndTime (seq, 0, Matrix44.createTranslate (m_pos.x + 100, m_pos.y + 2, 0));
	}

}

/// <summary>
/// Slides a drawing callback in from the right and back out. update must be called each frame; it
/// returns true once, on the frame the slide finishes.
/// </summary>
public class MovingWindow
{
	private const int ANIM_LENGTH = 30;

	private System.Action m_drawer = () => {
	};
	private IRes.Math.Vector2 m_animOffset = new IRes.Math.Vector2 (0, 0);
	private System.Func<bool> m_ioAnim;
	private bool m_closed;


	public MovingWindow ()
	{
	}

	public bool update ()
	{
		if (m_ioAnim != null && m_ioAnim ()) {
			m_ioAnim = null;
			return true;
		}

		return false;
	}

	public bool isAnimated ()
	{
		return m_ioAnim != null;
	}
		
	public bool isClosed ()
	{
		return m_closed;
	}

	public void enter (System.Action drawer)
	{
		m_closed = false;
		m_animOffset.copy (720, 0);
		m_drawer = drawer;

		m_ioAnim = animEnter;
	}

	public void exit ()
	{
		m_closed = false;
		m_ioAnim = animExit;
	}

	public void draw ()
	{
		// Shifts the global draw offset by the slide amount for the drawer call, then puts the
		// previous offset back.
		var prevOffset = IRes2DManager.m_drawOffset;
		IRes2DManager.m_drawOffset.copy (prevOffset.x + m_animOffset.x, prevOffset.y + m_animOffset.y, 0);

		m_drawer ();

		IRes2DManager.m_drawOffset = prevOffset;
	}
	
	
	private bool animEnter ()
	{
		// The distance to −180 shrinks by 10% each frame, so from 720 the offset passes 0 after 16
		// frames (900 × 0.9^16 ≈ 167 < 180) and snaps to 0.
		m_animOffset.x = (m_animOffset.x + 180) * 0.9f - 180;
		if (m_animOffset.x < 0) {
			m_animOffset.x = 0;
			return true;
		}
		
		return false;
	}

	private bool animExit ()
	{
		// The distance to −180 grows by 10% each frame, so from 0 it passes 720 after 17 frames
		// (180 × 1.1^17 ≈ 910 > 900), snaps, and marks the window closed.
		m_animOffset.x = (m_animOffset.x + 180) * 1.1f - 180;
		if (m_animOffset.x > 720) {
			m_animOffset.x = 720;
			m_closed = true;
			return true;
		}
		
		return false;
	}
	
}

/// <summary>
/// Draws the balance with digit sprites. init loads them, update rebuilds the sequence list only
/// when the balance changes, and draw needs update to have run at least once, since m_numList
/// starts null.
/// </summary>
public class GPWriter{
	private SpriteAnimeObject m_number = new SpriteAnimeObject();
	
	private List<short> m_numList;
	
	private int m_money = -1;
	
	public GPWriter(){
	}
	
	public void init(){
		m_number.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/shop2.bytes");
	}
	
	public void update(){
		int new_money = GlobalDatas.m_userdata.m_money;
		if(new_money != m_money){
			m_money = new_money;
			
			string moneyString = GameParameter.MoneyValueConvert(m_money);
			m_numList = new List<short>();
			// Stores sequences right to left: a comma maps to 22, a digit d to 12 + d, anything
			// else to 12. For example "1,200" becomes 12, 12, 12, 22, 13.
			for(int i = moneyString.Length - 1; i >= 0; -- i){
				char c = moneyString[i];
				if(c == ','){
					m_numList.Add((short)22);
				}else if(c >= '0' && c <= '9'){
					m_numList.Add((short)(12 + c - '0'));
				}else{
					m_numList.Add((short)12);
				}
			}
		}
	}
	
	/// <summary>
	/// Draws from x 580 leftward, stepping 14 per digit and 6 per comma, with commas shifted 4
	/// right. For "1,200" the digits land at 580, 566 and 552, the comma at 542 and the 1 at 532.
	/// </summary>
	public void draw(){
		int x=580;

		m_numList.ForEach((short v) => {
			bool isComma = (v == 22);
			
			Matrix44 matrix = Matrix44.createTranslate((x + (isComma ? 4 : 0)), 30, 0);
			
			m_number.drawSetSequenceAndTime(v, 0, matrix);
			x-=(isComma ? 6 : 14);
		});
	}
}
