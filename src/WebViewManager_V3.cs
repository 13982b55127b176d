/*
 * Keeps one persistent web view overlay. Awake computes the scale from a 720x480 logical window to
 * the screen and copies the letterbox offsets. Init opens the native view inside those offsets,
 * and Update polls the page's messages each frame to close the view, change scene or launch
 * another app. Init relies on the px, py and offset values that Awake sets. While the frame flag
 * is set, OnGUI paints texture bars over the margins, and on Android the back key is forwarded to
 * the page as a JavaScript call.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// ウェブビュー管理用クラス
/// </summary>
public class WebViewManager_V3 : SingletonMonoBehaviour<WebViewManager_V3>
{
		[SerializeField]
		private Transform panel;
		[SerializeField]
		private RawImage leftImage;
		[SerializeField]
		private RawImage rightImage;
		[SerializeField]
		private Texture leftTexture;
		[SerializeField]
		private Texture rightTexture;
		[SerializeField]
		private Texture topTexture;
		[SerializeField]
		private Texture buttomTexture;

		private int m_mode;
		
		/// <summary>
		/// ウェブビューが開かれているかのフラグ
		/// </summary>
		private bool webViewIsOpen;
		
		/// <summary>
		/// ウェブビュー用のメッセージチェッカー
		/// </summary>
		private MessageChecker_V3 m_checker = new MessageChecker_V3 ();
		
		/// <summary>
		/// 横幅
		/// </summary>
		private int Width = 720;
		
		/// <summary>
		/// 縦幅
		/// </summary>
		private int Height = 480;

		/// <summary>
		/// v2にあった座標系の計算にかかるオフセット
		/// </summary>
		private float offset_touchx;

		/// <summary>
		/// v2にあった座標系の計算にかかるオフセット
		/// </summary>
		private float offset_touchy;

		/// <summary>
		/// v2 finalスクリーン計算関係
		/// </summary>
		private IRes.Math.Vector3 m_bpos = new IRes.Math.Vector3 ();

		/// <summary>
		/// 画面横幅
		/// </summary>
		private float WINDOW_WIDTH;

		/// <summary>
		/// 画面縦幅
		/// </summary>
		private float WINDOW_HEIGHT;

		/// <summary>
		/// 解像度比率横
		/// </summary>
		private float px;

		/// <summary>
		/// 解像度比率縦
		/// </summary>
		private float py;

		/// <summary>
		/// Set by Init and cleared whenever Update closes the view; OnGUI draws the margin bars
		/// only while it is true.
		/// </summary>
		private bool showFrame = false;

		void Start ()
		{
				TutorialProcessController_V3.FindObjectInHierarchy ();
		}

		public void Awake ()
		{
				// A duplicate of the shared instance destroys itself and returns before
				// DontDestroyOnLoad, so the first copy is the one that persists across scenes.
				if (this != SingletonMonoBehaviour<WebViewManager_V3>.Instance || Application.loadedLevel.ToString () == "GGENE_BREAK") {
						// すでに存在している場合は自分を削除
						Destroy (gameObject);
						return;
				}
				
				DontDestroyOnLoad (gameObject);
				
				// finalスクリーン最初の起動で
				if (WINDOW_WIDTH == 0 && WINDOW_HEIGHT == 0) {
						// The logical window is 720x480, the same size Init uses for the view.
						WINDOW_WIDTH = 720f;
						WINDOW_HEIGHT = 480f;
				}
				
				if (px == 0 && py == 0) {
						
						// Scale from logical to screen pixels; a 1440x960 screen gives px 2 and py
						// 2. The division is floating point because WINDOW_WIDTH is a float.
						px = Screen.width / WINDOW_WIDTH;
						py = Screen.height / WINDOW_HEIGHT;
				}
				
				if (offset_touchx == 0 && offset_touchy == 0) {
						// The letterbox offsets are copied once here; Init and OnGUI read these
						// copies, so later changes in IResSceneManager are not picked up.
						offset_touchx = IResSceneManager.offset_touchx;
						offset_touchy = IResSceneManager.offset_touchy;
				}
		}
		
		/// <summary>
		/// 初期化
		/// </summary>
		/// <param name="url">URL.</param>
		public void Init (string url)
		{
				IRes.Math.Vector3 m_pos = new IRes.Math.Vector3 ();
				// The origin sits at the letterbox offset, since the 0 coordinates scale to 0.
				m_pos.set (0 * px, 0 * py, m_bpos.z);
				m_pos.x += offset_touchx;
				m_pos.y += offset_touchy;

				// Scaled size minus both margins; with px 2 and offset_touchx 40, w is 720*2 - 80
				// = 1360, and 1340 is passed after the 20 below is subtracted.
				int w = (int)((float)Width * px - (offset_touchx * 2f));
				int h = (int)((float)Height * py - (offset_touchy * 2f));

				this.showFrame = true;

				WebViewMnagaer.init ();
				// The 20 is taken off the width and height but not the origin, so the gap lies on
				// the right and bottom edges.
				WebViewMnagaer.OpenWebView (url, (int)m_pos.x, (int)m_pos.y, w - 20, h - 20, false);
				webViewIsOpen = true;
				
				this.showFrame = true;
		}
		
		/// <summary>
		/// 毎フレーム呼ばれます
		/// </summary>
		// Update is called once per frame
		void Update ()
		{
				if (webViewIsOpen) {
						// WebViewが開かれていたらメッセージのチェックを行います
						MessageChecker_V3.MessageResult_V3 result = m_checker.analysisAndRun (WebViewMnagaer.getMessage ());
						// With a null result no action branch runs, and only the back-key check
						// follows.
						if (result != null) {
								// 予約語がcloseWebViewなら閉じます
								if (result.m_action == MessageChecker_V3.Action.CloseWebView) {
										WebViewMnagaer.CloseWebView ();
										webViewIsOpen = false;
										showFrame = false;
										// Returning skips the Android back-key check for this
										// frame.
										return;
								} else if (result.m_action == MessageChecker_V3.Action.TransScene) {
										WebViewMnagaer.CloseWebView ();
										webViewIsOpen = false;
										showFrame = false;
										// The view is closed before the scene change starts.
										MoveSceneTo (result.m_nextScene);
										return;
								} else if (result.m_action == MessageChecker_V3.Action.Animetion) {
										// Unlike the two branches above there is no return, so the
										// back-key check below still runs this frame.
										WebViewMnagaer.CloseWebView ();
										webViewIsOpen = false;
										showFrame = false;
								} else if (result.m_action == MessageChecker_V3.Action.OpenApp) {
										webViewIsOpen = false;
										showFrame = false;
										WebViewMnagaer.CloseWebView ();
										// When UnitySocialPlugin reports the scheme can be opened,
										// the app is launched. Otherwise errorOpenUrl opens via
										// Application.OpenURL, and a null value there opens
										// nothing.
										if (UnitySocialPlugin.isApplcation (result.appScheme)) {
												UnitySocialPlugin.openApplaction (result.appScheme);
										} else {		
												// アプリ起動不可はリンク先を空判定する
												// インストール不可はもう一つのURI判定する
												if (result.errorOpenUrl != null) {
														Application.OpenURL (result.errorOpenUrl);
												}
										}
								}
						}  
						//Android版プラットフォーム判定 判定
						if (enabled == true && TutorialProcessController_V3.INSTANCE == null) {
								// The back key is forwarded to the page as appHistoryBack only on
								// Android, only while this component is enabled and only when no
								// tutorial controller instance exists.
								if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown (KeyCode.Escape)) {
										javascriptCall ("javascript:appHistoryBack()");
								}
						}
				}
		}
		
		/// <summary>
		/// シーン遷移
		/// </summary>
		/// <param name="name">シーン名</param>
		void MoveSceneTo (string name)
		{
				// Maps page-sent names to scenes; several names share GGENE_BREAK, ListScene_V3 or
				// HomeScene_V3, and an unknown name loads nothing.
				if (name == "important") {
						// お知らせ
						Application.LoadLevel ("GGENE_BREAK");
				} else if (name == "title") {
						// タイトル画面に遷移
						TitleSceneManager_V3.Ver3GotoTitle = true;
						// The title route differs from the other GGENE_BREAK routes only by this
						// flag, which is set before the load.
						Application.LoadLevel ("GGENE_BREAK");
				} else if (name == "information") {
						// お知らせ遷移
						Application.LoadLevel ("GGENE_BREAK");
				} else if (name == "downLoadResource") {
						// 初回データDL画面へ遷移
						Application.LoadLevel ("GGENE_BREAK");
				} else if (name == "baseTop") {
						// 基地確認画面の状態へ遷移
						Application.LoadLevel ("HomeScene_V3");
				} else if (name == "organizationTop") {
						// 部隊編成
						Application.LoadLevel (string.Empty);
				} else if (name == "forceOrganization") {
						// 部隊編成(強敵部隊)
						Application.LoadLevel (string.Empty);
				} else if (name == "msList") {
						//MS一覧
						Application.LoadLevel ("ListScene_V3");
				} else if (name == "shipList") {
						//艦船一覧
						Application.LoadLevel ("ListScene_V3");
				} else if (name == "charaList") {
						// キャラクター一覧
						Application.LoadLevel ("ListScene_V3");
				} else if (name == "opList") {
						// オペレータ一覧
						Application.LoadLevel ("ListScene_V3");
				} else if (name == "itemList") {
						// アイテム一覧
						Application.LoadLevel ("ListScene_V3");
				} else if (name == "menuTop") {
						// メニュートップ
						Application.LoadLevel ("HomeScene_V3");
				} else if (name == "acceptanceBox") {
						// 受け取りボックス
						Application.LoadLevel ("PresentBoxScene_V3");
				} else if (name == "userInfo") {
						// ユーザー情報統合分
						Application.LoadLevel ("OptionScene_V3");
				} else if (name == "questMenu") {
						//クエスト
						Application.LoadLevel ("QuestSelectScene_V3");
				}
		}
		
		/// <summary>
		/// WebViewが開かれているか。
		/// </summary>
		/// <returns><c>true</c> if this instance is this webview; otherwise, <c>false</c>.</returns>
		public bool GetWebviewOnActive ()
		{
				return webViewIsOpen;
		}
		
		/// <summary>
		/// javaskriptを呼び出します
		/// </summary>
		/// <param name="str">ウェブビュー内で実行してもらいたいフォーマット(「javascript:funcname()」の形の文字列)</param>
		public void javascriptCall (string str)
		{
				WebViewMnagaer.javascriptCall (str);
		}
		
		/// <summary>
		/// ウィンドウモードでウェブビュー表示時にウェブビューの枠だけ描画するのに仕方なく用意
		/// </summary>
		void OnGUI ()
		{
				if (this.showFrame == true) {
						// Side bars are drawn only for margins wider than 5 pixels. With a
						// 1440x960 screen and offset_touchx 40, they are (0,0,40,960) and
						// (1400,0,40,960).
						if (this.offset_touchx > 5f) {
								GUI.DrawTexture (new Rect (0f, 0f, this.offset_touchx, (float)Screen.height), leftTexture);
								GUI.DrawTexture (new Rect ((float)Screen.width - this.offset_touchx, 0f, this.offset_touchx, (float)Screen.height), rightTexture);
						}

						if (this.offset_touchy > 5f) {
								// The top and bottom bars span the full width and are drawn after
								// the side bars, so they cover the corners.
								GUI.DrawTexture (new Rect (0f, 0f, (float)Screen.width, this.offset_touchy), topTexture);
								GUI.DrawTexture (new Rect (0f, (float)Screen.height - this.offset_touchy, (float)Screen.width, this.offset_touchy), buttomTexture);
						}
				}
		}
}
