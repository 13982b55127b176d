using System;
using System.Collections.Generic;
using UnityEngine;
using PsLinq;

/// <summary>
/// ポイント購入ウィンドウ
/// </summary>
public class PointWindow2 : MenuScene.MenuSubScene {
	private class PointWindowObj : GGeneObjectInterface {
		private PointWindow2 m_owner;

		private List<SpriteAnimeObject> m_fixedObj = new List<SpriteAnimeObject>();

		private SpriteAnimeObject m_touch = new SpriteAnimeObject();
		private List<IResTouchButton> m_buttons;
		private IResTouchButton m_link = new IResTouchButton();

		private ALVEDEXCondition.PaymentCheck m_checkAgeObj;

		private GPWriter m_gpObj = new GPWriter();

		private MovingWindow m_window = new MovingWindow();

		private bool m_isShowTouch;

		/// <summary>
		/// インスタンスを作成します。
		/// </summary>
		/// <returns>インスタンス</returns>
		/// <param name="owner">持ち主</param>
		public static PointWindowObj createObject(PointWindow2 owner){
			PointWindowObj obj = new PointWindowObj ();
			obj.m_owner = owner;

			return obj;
		}

		// 初期化
		public override void _init(){
			m_touch.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/shop2.bytes");
			m_touch.ChangeSeq(10);
			m_touch.m_speed = 1.5f;

			{
				var v = new SpriteAnimeObject();
				v.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/shop2.bytes");
				v.ChangeSeq(0);
				this.m_fixedObj.Add(v);
			}
			{
				var v = new SpriteAnimeObject();
				v.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/shop2.bytes");
				v.m_pos.Set(32f, 68f, 0f);
				v.ChangeSeq(11);
				this.m_fixedObj.Add(v);
			}

			for(int i = 0; i < 5; i++){
				var x = 35f + (i / 3) * 330f;
				var y = 110f + (i % 3) * 100;

				{
					var v = new SpriteAnimeObject();
					v.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/shop2.bytes");
					v.m_pos.Set(x, y, 0f);
					v.ChangeSeq(1);
					this.m_fixedObj.Add(v);
				}
			}

			this.m_fixedObj.ForEach(v => v.Update());

			// ボタン
			this.m_buttons = new List<IResTouchButton>();
			for(int i = 0; i < 5; i++){
				float x = 35f + (i / 3) * 330f;
				float y = 110f + (i % 3) * 100;

				var _sprite = new SpriteAnimeObject();
				_sprite.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/shop2.bytes");
				_sprite.ChangeSeq((short)(2 + i));

				var btn = new IResTouchButton();
				btn.setSpriteAnime(_sprite, 0f, 0f);
				btn.onTouchIndex = btn.noTouchIndex = (short)_sprite.GetSeqIndex();
				btn.Width = 320f;
				btn.Height = 90f;
				btn.Pos.Set(x, y, 0f);
				btn.m_touchSe = 4;
				m_buttons.Add(btn);
			}

			// リンク資金決済法について
			{
				m_link.Text        = "資金決済法について";
				m_link.EnableTexture   = false;
				m_link.EnableText   = true;
				m_link.Width       = IRes2DManager.getStringWidth(m_link.Text, 8f);
				m_link.Height      = 20f;
				m_link.Pos.Set(600f, 390f, 0f);
				m_link.m_textScale.copy(0.8f, 0.8f);
				m_link.TextColor = Color.yellow;
			}

			this.m_window.enter(drawWindow);

			this.m_gpObj.init();

			// スレッドDraw
			IResSceneManager.frameDraw = true;
		}

		public override void _main(IResInput input){
			// GP数字
			m_gpObj.update();

			if(m_window.isAnimated()){
				m_window.update();
				input = new IResInput();
			}

			if(this.m_isShowTouch){
				this.m_touch.Update();

				if(this.m_touch.isEnd() == true){
					this.m_isShowTouch = false;

					if( PointWindow2.m_waitProduct[m_owner.m_selectedItem] ){
						openDialog("認証待ちの為、購入できません。");
						return;
					}

					m_checkAgeObj = ALVEDEXCondition.PaymentCheck.createObject();
					m_checkAgeObj.onExit = (bool ok) => {
						if(ok == true){
							m_owner.startBuy();
						}
						m_owner.m_requestStartPayment = false;
						m_checkAgeObj = null;
					};
					MenuScene.m_instance.addGGeneObject(m_checkAgeObj);
				}

				return;
			}

			this.m_fixedObj.ForEach(v => v.Update());

			int touched = -1;
			this.m_buttons.ForEach((btn, idx) => {
				// 入力確認
				if(btn.isTouchUp(input) == true){
					touched = idx;
					return;
				}
			});

			if(touched >= 0){
				m_owner.m_selectedItem = touched;
				this.m_isShowTouch = true;
				this.m_touch.m_player.RestartSeq();
				var lastButtonPos = m_buttons[touched].Pos;

				this.m_touch.m_pos.Set(lastButtonPos.x + 3, lastButtonPos.y + 5, 0);
				this.m_touch.Update();
			}
			// リンク 資金決済法について
			else if( this.m_link.isTouchUp(input) == true ) {
				m_owner.m_requestToGoAgreement = true;
				return;
			}

			if(input.isBackKey() == true){
				this.close();

				return;
			}
		}

		public override void draw(){
			this.m_window.draw();
		}

		// 描画
		private void drawWindow(){
			// 固定表示
			this.m_fixedObj.ForEach(v => {
				v.Draw();
			});

			this.m_gpObj.draw();

			for(int i = 0; i < 5; i++){
				var imgPath = GameResourcesRoot.TEXTURE_PATH + "tip/gp/gp_" + m_owner.m_list[i].m_price + ".png";
				var x = 50f + (i / 3) * 330f;
				var y = 125f + (i % 3) * 100f;
				IRes2DManager.drawSprite(imgPath, x, y, x + (62f - 4f), y + (62f - 4f));
			}

			// ボタン
			this.m_buttons.ForEach(v => {
				v.draw();
			});

			// タッチ表示
			if(this.m_isShowTouch == true){
				this.m_touch.Draw();
			}

			// 資金決済法について
			m_link.draw();
			// リンク箇所 アンダーライン
			IRes2DManager.drawLine(m_link.Pos.x-(m_link.Width/2.0f),m_link.Pos.y+(m_link.Height/2.0f),m_link.Pos.x + (m_link.Width/2.0f),m_link.Pos.y+(m_link.Height/2.0f),
				0f,2f,1f,1f,0f);
		}
		public override void _addSceneAnimeStartFunc() {
			base._addSceneAnimeStartFunc();

			this.close();
		}

		public override void returnFunc() {
			base.returnFunc();
			this.close();
		}

		// ガイダンステキストを取得
		public override string getGuidanceText(){
			string str = "ＧＰは、ＧＧＥＮＥＲＡＴＩＯＮ ＦＲＯＮＴＩＥＲ専用の通貨です。アイテムを購入するにはＧＰが必要です。";
			return str;
		}

		public override int getDrawState(){
			return 0;
		}

		public override bool isEnd(){
			return this.m_window.isClosed();
		}

		/// <summary>
		/// 警告用ダイアログ
		/// </summary>   
		public void openDialog(string text){
			CautionObjectOk.createAddObject(
				() => {
				},
				IResFontSystem.IResStringData.createObject(text, 1.0f, Color.white)
			);
		}

		/// <summary>
		/// 警告用ダイアログ
		/// </summary>   
		public void openDialog(IResFontSystem.IResStringData[] text){
			CautionObjectOk.createAddObject(
				() => {
				},
				text
			);
		}

		/// <summary>
		/// Yes/Noダイアログ
		/// </summary>
		public void openYesNoDialog(string text, CautionObject.Callback onYes){
			CautionObjectYesNo.createAddObject(
				() => {
					onYes();
				},
				() => {
				},
				IResFontSystem.IResStringData.createObject(text, 1.0f, Color.white)
			);
		}
		public void onGUI(){
			if(m_checkAgeObj != null){
				m_checkAgeObj.onGUI();
			}
		}

		// 終了
		private void close(){
			this.m_window.exit();
		}
	}

	/// <summary>
	/// 商品
	/// </summary>
	private class Product {
		public int m_price;
		public string m_code;
	}


	private int m_selectedItem = -1;
	private NowLoading m_loading = new NowLoading();
	private PrilaLio.GameConnectProt.get_all_payment_master_R m_peyment_master;

	private MenuScene m_manager;
	private PointWindowObj m_window;

	private int debug_key_code = 4;
	private string test_log = string.Empty;

	private List<Product> m_list;

	private bool m_wait;
	/// <summary>
	/// 認証待ちで購入できないかどうかを表すフラグ
	/// (商品と一致)
	/// </summary>
	public static bool[] m_waitProduct = new bool[5];

	private int m_money;
	private bool m_requestStartPayment;

	private bool m_requestToGoAgreement;

	private bool m_objInitialized;

	private float time_dump;

	public PointWindow2(MenuScene scene){

		m_manager = scene;
	}

	public override NetworkThreadObject[] startConnect() {
		return new NetworkThreadObject[]{
			this.getPaymentMasterThread(false)
		};
	}

	// 処理モード
	private int tempMode;
	private int m_mode
	{
		get
		{
			return this.tempMode;
		}
		set
		{
			this.tempMode = value;
		}
	}
	
	private AndroidJavaObject tempPurchase;

	//foxsend用価格保管
	public static void setFoxSendParam(int p){
		c_priceTemp = p;
	}

	public static int getFoxSendParam(){
		return c_priceTemp;
	}

	//foxsend用価格保管クリアー
	static private int c_priceTemp = 0;

	//接続中フラグ
	public override bool isConnect(){
		return false;
	}
	public override bool isDrawEN() {
		return false;
	}
	public override bool isDrawGuide(){
		return false;
	}

	//foxsend送信価格取得
	public static void foxSendPriceFunc(int p) { 
		Action a = () => {
			string pr = null;
			int p2 = 0;

			//商品コード切り替え
			switch(p){
					case 350:		//350gp
						pr = "350_gp";
						p2 = 480;
						break;
					case 600:		//600gp
						pr = "600_gp";
						p2 = 840;
						break;
					case 1000:		//1000gp
						pr = "1000_gp";
						p2 = 1400;
						break;
					case 2000:		//2000gp
						pr = "2000_gp";
						p2 = 2800;
						break;
					case 3000:		//3000gp
						pr = "3000_gp";
						p2 = 4200;
						break;
			}

			//コードがセットされていたら送信
			if(p2 > 0){
				Partytrack.sendPayment(pr, 1, "JPY", p2);		//商品コード、個数、通貨コード、金額
			}
		};
		
		if(IResSceneManager.mainThread.Equals(System.Threading.Thread.CurrentThread) == false) {
			bool wait = true;
			// call back request
			IResSceneManager.m_callBack.Add(new IResSceneManager.CallBack(() => {
				a();
				wait = false;
			}));
			
			// waiting
			while(wait == true) {
				System.Threading.Thread.Sleep(TimeSpan.FromTicks(1));
			}
		}
		else {
			a();
		}
	}

	/// <summary>
	/// 初期化
	/// </summary>
	public override void init()
	{
		this.m_mode = 0;

		int[] pr = new int[]{350, 600, 1000, 2000, 3000};
		string[] cd = new string[]{"350_gp", "600_gp", "1000_gp", "2000_gp", "3000_gp"};
		this.m_list = new List<Product>();
		for(int i = 0; i < pr.Length; i++){
			Product v = new Product();
			v.m_price = pr[i];
			v.m_code = cd[i];
			this.m_list.Add(v);
		}

		AndroidStoreManager.initPurchase();
		this.m_loading.init();

		this.restart();
	}

	// 開放前処理
	public override void popFunc() {
		// チケットを初期化しておく
		LocalSaveData.deleteTicketID();

		// ストアに接続していたら切断する
		AndroidStoreManager.systemExit();
	}

	public override void restart(){
		MenuScene.m_instance.on_menu = true;

		this.m_objInitialized = false;
	}

	// 抽出を開始する
	private void startBuy(){
		this.m_manager.connectStart(new NetworkThreadObject[]{
			this.createCheckPaymentThread(NetworkSetting.IS_DUMMY_CONNECT_SHOP),
			LocalSaveData.createGetTicketThread2( m_manager, NetworkSetting.IS_DUMMY_CONNECT_SHOP ),
			this.createLoginCheckThread(NetworkSetting.IS_DUMMY_CONNECT_SHOP),
			this.createPlayerInfoThread(NetworkSetting.IS_DUMMY_CONNECT_SHOP),
			this.nextThread(true)
		});
	}

	// チケットIDを取得しユーザー情報に保存して終わる
	private void endSave(){
		// 通信開始
		this.m_manager.connectStart(new NetworkThreadObject[]{
			LocalSaveData.createGetTicketThread2( m_manager, NetworkSetting.IS_DUMMY_CONNECT_SHOP ),
			this.createMoneyThread(NetworkSetting.IS_DUMMY_CONNECT_SHOP),
			this.createPlayerInfoThread(NetworkSetting.IS_DUMMY_CONNECT_SHOP),
			this.createEndCall()
		});
	}

	/// <summary>
	/// ポイント購入処理
	/// </summary>
	/// <returns>The money thread.</returns>
	private NetworkThreadObject createMoneyThread(bool dummy = true){
		var thread = new NetworkThreadObject(
			() => {
				var p = new PrilaLio.GameConnectProt.money_Q();
				// ユーザーID
				p.user_id = (int)GlobalDatas.m_userdata.m_userID;
				// とりあえずリシート仮文つくり
				p.receipt = "dummy receipt " + System.DateTime.Now;
				// デバイス(Dummy,IOS,Android)
				p.device = 1;
				// OSバージョン
				p.os_version = string.Empty;
				// トランザクションID
				p.transaction_id = string.Empty;
				// 価格
				p.money = m_list[this.m_selectedItem].m_price;

				p.device = 2;
				p.transaction_id = string.Empty;
				p.receipt = AndroidStoreManager.m_purchaseData;
				p.key = AndroidStoreManager.m_signature;
				p.user_id = AndroidStoreManager.m_userid;
				p.os_version = AndroidStoreManager.m_os_version;


				// チケットID
				p.ticket_id = LocalSaveData.getTicketID();

				setFoxSendParam(p.money);

				return p;
			},
			this.m_manager.createSuccessCall(
				(r) => {
					foxSendPriceFunc(getFoxSendParam());
					// 次のメソッドへ
					m_mode = 6;

					// チケットIDを削除する
					LocalSaveData.deleteTicketID();

					// 通信成功なら
					if(r == null){
						GlobalDatas.m_userdata.m_money += m_list[this.m_selectedItem].m_price;
						return;
					}

					var recv = (PrilaLio.GameConnectProt.money_R)r;
					if(recv.success != 1){
						// 通信に失敗してたら
						return;
					}


				}
			),
			this.m_manager.createErrorCall(
				() => {

					//ポイント購入失敗

					// チケットIDを削除する
					LocalSaveData.deleteTicketID();

					//ポイント購入失敗とする
					m_mode = 3;
				}
			),
			dummy
		);

		thread.m_bytesize = 4096;
		thread.m_bytesize = 9186;


		return thread;
	}
	/// <summary>
	/// Creates the player info thread.
	/// ユーザー情報取得
	/// </summary>
	/// <returns>The player info thread.</returns>
	private NetworkThreadObject createPlayerInfoThread(bool dummy = true){
		var thread = new NetworkThreadObject(
			() => {
				var p = new PrilaLio.GameConnectProt.load_user_info_Q();
				p.user_id = (int)GlobalDatas.m_userdata.m_userID;
				return p;
			},
			this.m_manager.createSuccessCall(
				(r) => {
					if(r == null){
						// 何もしない
						return;
					}

					var recv = (PrilaLio.GameConnectProt.load_user_info_R)r;
					if(recv.success != 1){
						// 何もしない
						return;
					}

					this.m_money = recv.info[0].money;

					GlobalDatas.m_userdata.m_money = this.m_money;
				}
			),
			this.m_manager.createErrorCall(
				() => {
					// 何もしない
				}
			),
			dummy
		);

		return thread;

	}
	/// <summary>
	/// Creates the end call.
	/// </summary>
	/// <returns>The end call.</returns>
	private NetworkThreadObject createEndCall(){
		var thread = new NetworkThreadObject(
			() => {
				return null;
			},
			this.m_manager.createSuccessCall(
				(r) => {
					// チケットIDを削除
					LocalSaveData.deleteTicketID();
					
					try{
						GlobalDatas.saveFunc();
					}
					catch(System.Exception) {

					}

					GlobalDatas.m_userdata.m_money = this.m_money;

					// 終了
					this.m_window.openDialog("GPを購入しました。\n所持GP " + GameParameter.MoneyValueConvert(this.m_money));
				}
			),
			this.m_manager.createErrorCall(
				() => {
				}
			),
			true,
			0
		);

		return thread;
	}

	/// <summary>
	/// ポイント購入処理
	/// </summary>
	/// <returns>The money thread.</returns>
	private NetworkThreadObject createMoneyThreadAndroid(bool dummy = true){
		NetworkThreadObject thread = null;
		// リトライチェック判定で使用する
		thread = new NetworkThreadObject(
			() => {

				var p = new PrilaLio.GameConnectProt.money_Q();
					// デバイス(Dummy,IOS,Android)
					p.device = 2;

					// トランザクションID
					p.transaction_id = string.Empty;
					
					// OSバージョン
					p.os_version = AndroidStoreManager.m_os_version;

					// reciept 
					p.receipt = AndroidStoreManager.m_purchaseData;
					// key 
					p.key = AndroidStoreManager.m_signature;

					// 価格
					p.money = AndroidStoreManager.m_money;

				    // user_id
					p.user_id = AndroidStoreManager.m_userid;

					// チケットID
					p.ticket_id = LocalSaveData.getTicketID();

					//foxsend用に価格保管
					setFoxSendParam(p.money);

					return p;

			},
			this.m_manager.createSuccessCall(
				(recv) => {

					//購入レシート保存完了できたとしてfoxsendを送信
					foxSendPriceFunc(getFoxSendParam());

					// 次のメソッドへ
					this.m_mode = 22;

					if(recv == null){
						// 通信失敗なら
						return;
					}

					var r = (PrilaLio.GameConnectProt.money_R)recv;
					if(r.success != 1){
						// 通信に失敗してたら
						return;
					}

					this.m_money += AndroidStoreManager.m_money;

					// チケットIDを削除する
					LocalSaveData.deleteTicketID();

				}
			),
			this.m_manager.createErrorCall(
				() => {

					// ポイント購入失敗

					// チケットIDを削除する
					LocalSaveData.deleteTicketID();

					if(thread != null){
						if(thread.m_isSkip == true){
							// スキップしているなら
							// 再開処理不要
							m_mode = 22;
						}
						else {

							// スキップしていないなら
							// 再開処理必須
							m_mode = 2;
						}
					}
					else{
						m_mode = 2;
					}


				}
			),
			dummy
		);

		thread.m_bytesize = 4096;


		thread.m_skipErrorNumber = new List<int>{3402, 3101};

		return thread;
	}

	/// <summary>
	/// ログインチェック処理
	/// </summary>
	/// <returns>The login check thread.</returns>
	private NetworkThreadObject createLoginCheckThread(bool dummy = true){

		var termIDTemp = LocalSaveData.getTermID();

		var thread = new NetworkThreadObject(
			() => {
				return new PrilaLio.GameConnectProt.user_login_check_Q () {
				user_id = LocalSaveData.getUserID(),
				os_type = DeviceMemory.getTermType(),
				term_id = termIDTemp,
				ticket_id = LocalSaveData.getTicketID(),
				play_version = 2,
				};
			},
			this.m_manager.createSuccessCall(
				(r) => {
					// チケットIDを削除する
					LocalSaveData.deleteTicketID();
			})
			,
			this.m_manager.createErrorCall(
				() => {
				}
			),
			dummy
		);
		return thread;
	}


	// 購入直前のチェック
	private NetworkThreadObject createCheckPaymentThread(bool dummy = true){
		var thread = new NetworkThreadObject(
			() => {
				var p = new PrilaLio.GameConnectProt.is_accounting_Q();
				// OSタイプ
				p.os_type = DeviceMemory.getTermType();
				// ユーザーID
				p.user_id = LocalSaveData.user_id;
				// 課金アイテムID
				p.payment_item_id = this.m_peyment_master.payment_master_list[this.m_selectedItem].payment_item_id;

				return p;
			},
			this.m_manager.createSuccessCall(
				(r) => {
					if(r == null){
						// 何もしない
						return;
					}

					var recv = (PrilaLio.GameConnectProt.is_accounting_R)r;

					switch (recv.flag) {
							case 1:
								if(recv.age_billing_limit_flag == 0){
									this.m_manager.setSuccessErrorNoCation();

									this.m_window.openDialog(new IResFontSystem.IResStringData[]{
										GameParameter.T("このGPを購入する事が出来ません。\n",1.0f,Color.white),
										GameParameter.T("未成年の方には、年齢による購入制限を\n",1.0f,Color.white),
										GameParameter.T("かけさせて頂いております。\n",1.0f,Color.white),
										GameParameter.T("※詳細は、「Gメニュー＞遊び方」の\n",1.0f,Color.yellow),
										GameParameter.T("ショップ＆ガシャをご確認ください。",1.0f,Color.yellow)
									});
								}
								break;
							default:
									this.m_manager.setSuccessErrorNoCation();
									this.m_window.openDialog("現在GPの購入ができません。");
									break;
					}




				}
			),
			this.m_manager.createErrorCall(
				() => {
					// 何もしない
				}
			),
			dummy
		);

		return thread;
	}

	// 再送用通信
	private NetworkThreadObject nextThread(bool dummy = true){
		var thread = new NetworkThreadObject(
			() => {
				var p = new PrilaLio.GameConnectProt.user_login_check_Q();
				return p;
			},
			this.m_manager.createSuccessCall(
				(r) => {
					this.m_requestStartPayment = true;
				}
			),
			this.m_manager.createErrorCall(
				() => {
				}
			),
			dummy
		);

		return thread;
	}

	// WEB上で決済処理を開始
	private void startPayment(){
		if( 999990 < GlobalDatas.m_userdata.m_money + m_list[this.m_selectedItem].m_price ){
			m_window.openDialog("所持最大GPの 999,990 をオーバーするので\nこれ以上購入できません。");
			return;
		}

		AndroidStoreManager.purchase(m_list[this.m_selectedItem].m_code, LocalSaveData.user_id.ToString());

		this.m_mode = 4;
		this.m_wait = true;
	}

	// 決済商品選択一覧取得
	private NetworkThreadObject getPaymentMasterThread(bool dummy = true){
		var thread = new NetworkThreadObject(
			() => {
				var p = new PrilaLio.GameConnectProt.get_all_payment_master_Q();
				// ユーザーID
				p.user_id = LocalSaveData.getUserID();
				// OSタイプ
				p.os_type = DeviceMemory.getTermType();
				return p;
			},
			MenuScene.m_instance.createSuccessCall(
				(r) => {
					if(r == null){
						// 終了
						return;
					}

					var recv = (PrilaLio.GameConnectProt.get_all_payment_master_R)r;
					// 代入
					this.m_peyment_master = recv;

				}
			),
			MenuScene.m_instance.createErrorCall(
				() => {
					// 終了
				}
			),
			dummy,
			200,
			0,
			true
		);

		return thread;
	}

	#if UNITY_ANDROID && ! UNITY_EDITOR
	private bool main4Android(){
		switch (this.m_mode) {
				case 0:
					// 初期処理
					this.m_mode = 1;
					return true;
				case 1:
					// Android側の初期化待ち
					this.m_loading.main();

					if(AndroidStoreManager.m_wait == false){
						this.m_mode = 2;
					}

					return true;
				case 2:
					// オーソリ確認待ち
					this.m_loading.main();

					this.tempPurchase = AndroidStoreManager.getPurchaseData();
					if(this.tempPurchase == null){
						// 処理不要
						this.m_mode = 3;

					}
					else{
						// 購入データが存在するなら

						AndroidStoreManager.analysisPuchaseData(this.tempPurchase);

						// 購入データが壊れているなら
						// 購入処理を中止してコンシュームして
						// 再度購入処理をやり直す
						if(
							AndroidStoreManager.m_purchaseData == null ||
							AndroidStoreManager.m_signature == null || 
							AndroidStoreManager.m_money == 0 ||
							AndroidStoreManager.m_userid == 0)
						{
							// 以下の処理を行い
							// 購入データと消費した結果をコンフィグからも取り除く
							m_mode = 22;
							return true;
						}

						// 購入データが存在するなら

						// 初回起動なら
						this.m_manager.connectStart(new NetworkThreadObject[]{
							// 起動直後にチケット確認を再度行う
						    LocalSaveData.createGetTicketThread2( m_manager, NetworkSetting.IS_DUMMY_CONNECT_SHOP),
							//購入データ送信用
							createMoneyThreadAndroid( NetworkSetting.IS_DUMMY_CONNECT_SHOP),
							// 起動直後にユーザー情報取得処理を行う
							createPlayerInfoThread( NetworkSetting.IS_DUMMY_CONNECT_SHOP)
						});

						this.m_mode = 21;
					}
				
					return true;
				case 21:
					// 購入勝つ処理終了まち
					return true;
				case 22:
					// 初回起動 消費処理
					this.m_loading.main();

					// 購入
					AndroidStoreManager.consume(this.tempPurchase);

					this.m_mode = 23;
					return true;
			
				case 23:
					// 初回起動処理 消費結果待ち
					this.m_loading.main();

					if(AndroidStoreManager.m_wait == false){

						// 保存されている情報をリセットする
						AndroidStoreManager.reset();
						this.tempPurchase = null;

						// 次の処理へ
						// 取得処理へ転じる
						this.m_mode = 2;
					}
					return true;
			case 3:
					// ポイント購入
					break;
			case 4:
					// 購入決定待ち
					this.m_loading.main();

					// Wait:処理中
					if(AndroidStoreManager.m_wait == false){
						this.m_wait = false;

						// 決定ボタンが押されていたら
						if(AndroidStoreManager.m_isPurchase == true){
									// サーバーに処理を任せるようにプログラムを予め実行しておく
									AndroidStoreManager.analysisPuchaseData(AndroidStoreManager.m_purchaseData,AndroidStoreManager.m_signature,0);

									//ポイント増加処理
									this.m_manager.connectStart(new NetworkThreadObject[]{
										// 抽出券取得処理
										LocalSaveData.createGetTicketThread2( m_manager, NetworkSetting.IS_DUMMY_CONNECT_SHOP),
										// ポイント購入処理
										this.createMoneyThread(NetworkSetting.IS_DUMMY_CONNECT_SHOP),
										// ユーザー情報処理
										this.createPlayerInfoThread(NetworkSetting.IS_DUMMY_CONNECT_SHOP)
									});

									AndroidStoreManager.m_isPurchase = false;
									this.m_mode = 5;
						}
						// 中止ボタンが押されていたら
						else{
							this.m_mode = 3;
						}
					}

					return true;
				case 5:
					// ポイント購入処理中
					return true;
				case 6:
					// ポイント購入後

					// 購入結果をコンシューム
					// コンシュームの失敗は、以下ドキュメント通り再度行うことによって
					// 解決する。今回は、起動させた時に再度行うため
				    // 各々の購入トークンをコンシュームする必要がある
					AndroidStoreManager.consume(AndroidStoreManager.getPurchaseData());
					
					this.m_mode = 7;
					break;
			case 7:
					this.m_loading.main();
					if(AndroidStoreManager.m_wait == false){

						// 保存されている情報をリセットする
						AndroidStoreManager.reset();

						// 次の処理へ
						// 取得処理へ転じる
						this.m_mode = 3;
					}
					else{
						return true;
					}
					break;
				}

		return false;
	}
	#else


	private bool main4Android(){
		return false;
	}
	#endif
		
	public override void main(IResInput input)
	{
		// メインスレッドで呼び出す処理
		if(this.m_requestStartPayment == true){

			this.startPayment();
			this.m_requestStartPayment = false;
			return;
		}

		// ストア接続中の関する処理
		if(this.main4Android() == true){
			return;
		}

		if(this.m_requestToGoAgreement == true){
			WebMenu menu = new WebMenu(false, MenuScene.m_instance, NetworkConnectList.SETTLEMENT, true);
			MenuScene.m_instance.addSubScene( menu );
			this.m_requestToGoAgreement = false;
		}


		var scene = MenuScene.m_instance;


		if(m_objInitialized == false){
			m_objInitialized = true;

			// オブジェクト作成
			this.m_window = PointWindowObj.createObject(this);
			scene.addGGeneObject(this.m_window);
		}

		// 終了確認
		if(scene.m_ggeneObjManager.isAllEnd(this.GetHashCode()) == true){
			// 終了
			m_manager.popScene(1);
		}
	}

	public override void draw(){
		var path = GameResourcesRoot.MENU_PATH + "data/anim/tex/bg_norm.png";
		IRes2DManager.drawSprite(path, 0.0f, 0.0f, 720.0f, 480f);
	}
}
