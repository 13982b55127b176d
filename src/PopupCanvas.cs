/*
 * Shows a single modal popup panel that slides up with iTween from an off-screen Y to zero and
 * slides back down to close. When the closing tween ends, the popup hides its own GameObject. Init
 * fills in the text, the optional title image and the buttons, then calls Appear, which also
 * registers an input lock conditioned on isOpen. OK and Cancel forward to the callbacks stored by
 * Init, and Escape closes the popup from Update.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupCanvas : MonoBehaviour {
	// コールバック
	public delegate void Callback();

	[SerializeField] private Text information;
	[SerializeField] private GameObject popupPanel;

	[SerializeField] private GameObject OkButtonObj;
	[SerializeField] private GameObject CancelButtonObj;
	
	// タイトル画像
	[SerializeField] private Image TitleImage;

	// POPUPが出現しているか
	private bool isOpen = false;

	// ボタンが押されたらコールするコールバック
	private Callback okButtonCallback = null;
	private Callback cancelButtonCallback = null;

	// 開いたり閉じたりするのにかかる時間
	[SerializeField, Header("POPUP開く閉じる時間")]
	private float speed = 0.5f;

	// POPUPが消えるY位置
	[SerializeField, Header("POPUPが消えるのY位置")]
	private float DisapearPostionY = -500f;

	// OKボタンを押したときに叩く
	public void OKButton() {
		// Init turns on the OK button only when a non-null callback was given, so this pairing
		// keeps the call from reaching a null delegate.
		okButtonCallback();
	}

	// キャンセルボタンを押したときに叩く
	public void CancelButton() {
		cancelButtonCallback();
	}

	/// <summary>
	/// popupの初期化
	/// </summary>
	/// <param name="text">内容テキスト</param>
	/// <param name="okButton">okButtonを押したときのコールバック</param>
	/// <param name="cancelButton">cancelButtonを押したときのコールバック</param>
	public void Init(string text, Callback okButton = null, Callback cancelButton = null, Sprite image = null) {
		information.text = text;

		// ボタンがnullでない場合はボタンをアクティブにする
		OkButtonObj.SetActive((okButton != null));
		okButtonCallback = okButton;
		CancelButtonObj.SetActive((cancelButton != null));
		cancelButtonCallback = cancelButton;

		// imageが指定されていたら表示、ほかは非表示
		if(image != null) {
			TitleImage.gameObject.SetActive(true);
			TitleImage.sprite = image;
			// SetNativeSize resizes the image to the sprite's own pixel size.
			TitleImage.SetNativeSize();
		}
		else {
			TitleImage.gameObject.SetActive(false);
			TitleImage.sprite = null;
		}

		Appear();
	}
	
	/// <summary>
	/// popupの初期化
	/// </summary>
	/// <param name="text">内容テキスト</param>
	/// <param name="image">タイトル画像</param>
	public void Init(string text, Sprite image) {
		// In this message-only variant both buttons are hidden and their callbacks cleared, so the
		// popup closes only through Escape or a direct Disappear call.
		information.text = text;

		// ボタンは非表示にする
		OkButtonObj.SetActive(false);
		okButtonCallback = null;
		CancelButtonObj.SetActive(false);
		cancelButtonCallback = null;

		// imageが指定されていたら表示、ほかは非表示
		if(image != null) {
			TitleImage.gameObject.SetActive(true);
			TitleImage.sprite = image;
			TitleImage.SetNativeSize();
		}
		else {
			TitleImage.gameObject.SetActive(false);
			TitleImage.sprite = null;
		}

		Appear();
	}

	/// <summary>
	/// popup再生
	/// </summary>
	public void Appear() {
		gameObject.SetActive(true);
		isOpen = true;
		// The panel is reset to the off-screen Y first, so every opening slides in from the same
		// place.
		popupPanel.transform.localPosition = new Vector2(0, DisapearPostionY);

		StartMove();
		// The lock condition is !isOpen, which becomes true as soon as Disappear runs, before the
		// closing tween has finished.
		IResInput.addLockWait(() => { return !isOpen; });
	}

	/// <summary>
// 更新
/// </summary>
private void Update() {
	
		// ESCキーが押されたらPopupを閉じる
		if( Input.GetKeyDown( KeyCode.Escape ) ) {
			// Escape is checked on every frame while the object is active, including during the
			// opening tween.
			Disappear();
			MessageOffSound();
		}
	}

	/// <summary>
	/// popup破棄
	/// </summary>
	public void Disappear() {
		isOpen = false;
		// When the slide-down ends, iTween calls destroyGameObject by name on this GameObject, and
		// that method only deactivates it.
		iTween.MoveTo (popupPanel, iTween.Hash ("y", DisapearPostionY, "isLocal", true, "time", speed, "oncomplete", "destroyGameObject", "oncompletetarget", gameObject));
	}

	/// <summary>
	/// Confirm音再生
	/// </summary>
	public void ConfirmSound() {
		if( SoundManager_V3.Instance != null ) {
			SoundManager_V3.Instance.PlaySE( SoundManager_V3.Instance.Confirm_SE );
		}
	}

	/// <summary>
	/// ポップアップウィンドウを閉じるの音再生
	/// </summary>
	public void MessageOffSound() {
		if( SoundManager_V3.Instance != null ) {
			SoundManager_V3.Instance.PlaySE( SoundManager_V3.Instance.System_Message_Off_SE );
		}
	}

	/// <summary>
	/// Popup破棄
	/// </summary>
	private void destroyGameObject() {
		// The object is deactivated rather than destroyed, so a later Init can reopen it.
		gameObject.SetActive (false); 
	}

	/// <summary>
	/// 移動
	/// </summary>
	private void StartMove() {
		iTween.MoveTo( popupPanel, iTween.Hash( "y", 0, "isLocal", true, "time", speed ) );
	}
}
