/*
 * Slides a confirmation popup in from the side and back out, then runs an OK or cancel callback
 * once it has left. Init sets the message and the callbacks and calls Appear, which puts the panel
 * at DisappearPosX and tweens it to x 0. Each button handler plays a sound, copies its callback
 * into disappearCallback and calls Disappear. When that slide-out tween completes,
 * destroyGameObject hides the parent, runs the callback and destroys the popup. The title image
 * and scroll text setters write to child components that must already be assigned.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class CommonPopup_V3 : MonoBehaviour
{
		// インスペクタ設定項目

		[SerializeField] private Text information;										// テキスト

		[SerializeField] private Image uiImageTitle;									// タイトルテキスト用画像
		[SerializeField] private Sprite titleSprite;									// タイトルテキスト用画像のSprite

		[SerializeField] private GameObject layoutContent;								// コンテント格納オブジェクト
		/// <summary>
		/// Only the SetContentScrollText overloads use this, and both of them require it to be
		/// assigned.
		/// </summary>
		[SerializeField] private CommonScrollText_V3 contentScrollText;					// テキスト用スクロールビューのスクリプトオブジェクト（なくてもコンテント内容を指定できるようにしておく）

		/// <summary>
		/// Both values are passed to iTween as "time", a duration in seconds: disappearSpeed for
		/// sliding out and appearSpeed for sliding in.
		/// </summary>
		[SerializeField] private float disappearSpeed = 0.2f;							// 消えていくスピード
		[SerializeField] private float appearSpeed = 0.5f;								// 表れるスピード
		/// <summary>
		/// Local x where Appear starts the popup and where Disappear sends it back; x 0 is the
		/// shown position.
		/// </summary>
		[SerializeField] private float DisappearPosX = 760f;							// 消えるX座標値

		public delegate void Callback();

		private Callback okButtonCallback;												// Callback
		private Callback cancelButtonCallback;											// Callback
		/// <summary>
		/// Set to the OK or cancel callback just before Disappear, and run only after the slide-out
		/// tween completes.
		/// </summary>
		private Callback disappearCallback;												// Callback

		/// <summary>
		/// Looked up again by scene path each time OK is pressed, for whichever tab is current.
		/// </summary>
		InformationPanel_V3 informationPanel;					// インフォメーションパネル2014/10/27追加

		// Use this for initialization
		public void Start ()
		{
				// Child lookups run only on an object named exactly CommonPopupPanel; on any other
				// instance the serialized references must be set in the inspector. If a child path
				// is missing, reading .gameObject on the null result throws.
				if (this.gameObject.name.Equals ("CommonPopupPanel")) {
						if (uiImageTitle == null) {
					uiImageTitle = this.transform.FindChild ("LayoutTitle/Title/Image").gameObject.GetComponent<Image> ();
								// titleSprite is applied only when the image was found by this
								// lookup, not when uiImageTitle was assigned in the inspector.
								uiImageTitle.sprite = titleSprite;
						}

						// コンテント格納オブジェクト
						if (layoutContent == null) {
								layoutContent = this.transform.FindChild ("Layout_Content").gameObject;
						}
				}
		}

		/** 
		 * はいボタンを押したときに呼ばれる.
		*/
		public void OKButton ()
		{
				// シーンの取得、情報パネルのメッセージを変更する

				if (SingletonMonoBehaviour<SoundManager_V3>.Instance != null) {
						SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE (SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);
				}

				// The information panel message depends on the current tab of the step-up scene.
				// For any other tab type, or if the panel object is not found, the text stays
				// unchanged.
				if (StepUpSceneManager_V3.CurrentTabType == StepUpSceneManager_V3.StepUpTabType.StepUp) {
						GameObject infoObject = GameObject.Find ("StepUpView/Canvas/InformationPanel");
						if (infoObject != null) {
								informationPanel = infoObject.GetComponent<InformationPanel_V3> ();
								informationPanel.SetText(informationPanel.StepUpScene_None_Target_Select);
						}
				} else if (StepUpSceneManager_V3.CurrentTabType == StepUpSceneManager_V3.StepUpTabType.Arousal) {
						GameObject infoObject = GameObject.Find ("ArousalView/Canvas/InformationPanel");
						if (infoObject != null) {
								informationPanel = infoObject.GetComponent<InformationPanel_V3> ();
								informationPanel.SetText(informationPanel.ArousalScene_Target_Select);
						}
				}

				// ここでポップアップを非表示にする
				disappearCallback = okButtonCallback;
				// The OK callback does not run here; it runs after the slide-out finishes.
				Disappear ();
		}

		/** 
		 * いいえボタンを押したときに呼ばれる.
		 */
		public void CancelButton ()
		{
				if (SingletonMonoBehaviour<SoundManager_V3>.Instance != null) {
						SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE (SingletonMonoBehaviour<SoundManager_V3>.Instance.System_Message_Off_SE);
				}
				// ここでポップアップを非表示にする
				disappearCallback = cancelButtonCallback;
				Disappear ();
		}

		/** 
		 * ポップアップの表示 
		 * 
		 * @since  2014/09/17  Ver 2.2.0
		 */
		public void Init (String text, Callback okButton, Callback cancelButton)
		{
				// テキストの設定
				if (information != null) {
						information.text = text;
				}

				// コールバックの設定
				okButtonCallback = okButton;
				// Null callbacks are allowed, because destroyGameObject checks for null before
				// invoking.
				cancelButtonCallback = cancelButton;

				// ポップアップ表示
				Appear ();
		}

		/** 
		 * ポップアップの表示(ボタンなしバージョン)
		 * 
		 * @since  2014/17/10  Ver 2.3.0
		 */
		public void Init (String text)
		{
				// テキストの設定
				if (information != null) {
						// This overload leaves the stored callbacks unchanged, so on a fresh popup
						// both buttons only close it.
						information.text = text;
				}

				// ポップアップ表示
				Appear ();
		}

		/**
		 * ポップアップを表示する
		 */
		public void Appear ()
		{
				// 初期位置設定
				transform.localPosition = new Vector2 (DisappearPosX, 0);

				// 移動開始
				StartMove ();
		}

		/**
		 * ポップアップを非表示にする
		 */
		public void Disappear ()
		{
				// 移動開始
				iTween.MoveTo (gameObject, iTween.Hash ("x", DisappearPosX, "isLocal", true, "time", disappearSpeed, "oncomplete", "destroyGameObject"));

				// Cleared as soon as the slide-out starts, not when it ends.
				if (SingletonMonoBehaviour<PageListPageManager>.Instance != null) {
						SingletonMonoBehaviour<PageListPageManager>.Instance.haveFrontImage = false;
				}
		}

		// ゲームオブジェクト消去
		private void destroyGameObject ()
		{
				// Reached only through Disappear's iTween oncomplete, which calls it by name, so
				// renaming it stops the close sequence. The parent is deactivated before the
				// callback runs.
				transform.parent.gameObject.SetActive (false);

				if (disappearCallback != null) {
						disappearCallback ();
				}

				// Destroy takes effect at the end of the frame, so the callback above still runs
				// against a live popup.
				Destroy (gameObject);
		}

		/**
		 * 移動開始
		 */
		private void StartMove ()
		{
				// Has no oncomplete, so nothing runs when the slide-in finishes.
				iTween.MoveTo (gameObject, iTween.Hash ("x", 0, "isLocal", true, "time", appearSpeed));
		}

		/**
		 * タイトル画像変更 Sprite
		 * titleImage タイトル画像
		 */
		public void SetTitleImage (Sprite titleImage)
		{
				uiImageTitle.sprite = titleImage;
				// Resizes the image to the sprite's pixel size; the path overload below does not.
				uiImageTitle.SetNativeSize ();
		}

		/**
		 * タイトル画像変更 画像パスから
		 * texturePass ファイルパス
		 */
		public void SetTitleImage (String texturePass)
		{
				// Resources.Load returns null when nothing is found at the path, which leaves the
				// image without a sprite.
				uiImageTitle.sprite = Resources.Load<Sprite> (texturePass);
		}

		/**
		 * テキスト用スクロールビューのコンテント内容を設定する
		 * longText スクロールビューに表示したいString
		 */
		public void SetContentScrollText (String longText)
		{
				contentScrollText.SetText (longText);
		}

	/**
	 * テキスト用スクロールビューのコンテント内容を設定する
	 * texts スクロールビューに1行ずつ表示したいStringの配列
	 */
	public void SetContentScrollText(String[] texts)
	{
	string strText = string.Empty;
		foreach(string itr in texts){
				// Each entry gets a trailing newline, so {"a","b"} gives "a\nb\n"; an empty array
				// gives an empty string.
				strText = strText + itr + "\n";
		}

		contentScrollText.SetText(strText);
	}
		
}
