/*
 * Drives the development event screen, which shows the user's energy gauge, point total, play
 * count and unit status, and offers buttons to go home, open the event web page or start a quest.
 * SetUnitData fills the screen from server strings and stores the quest-start callback. Each
 * navigation method plays the "Finish" animation, disables the buttons and queues its action in
 * m_callback. AnimationEndCallback then runs that queued action and clears it. A connecting
 * overlay spins its arrow and pulses its text through looping iTween value tweens started in
 * Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DevelopEventScene : MonoBehaviour
{
	[SerializeField]
	private RectTransform m_rectTransform;
	[SerializeField]
	private Animator m_animator;

	// ゲージ
	[SerializeField]
	private EnergyNumbers m_energy;

	// ボタン
	[SerializeField]
	private Button m_homeButton;
	[SerializeField]
	private Button m_eventButton;

	// ポイント
	[SerializeField]
	private CountNumbers m_pointNum;

	// テキスト
	[SerializeField]
	private DevelopTextureManager m_textureManager;

	// 接続
	[SerializeField]
	private GameObject m_connect;
	[SerializeField]
	private Image m_connectArrow;
	[SerializeField]
	private Image m_connectText;

	[SerializeField]
	private PopupCreater m_popupCreater; // Popup生成
	[SerializeField]
	private GameObject m_popup; // 実体
	[SerializeField]
	private PopupBase m_popupBase;	// データ

	[SerializeField]
	private DevelopStatusManager m_status;

	[SerializeField]
	private Button m_startButton;
	[SerializeField]
	private GameObject m_startObj;
	[SerializeField]
	private GameObject m_blankObj;

	[SerializeField]
	private CountNumbers m_playCount;

	/// <summary>
	/// Becomes true after SceneEndCallback and false after AnimationPlay; only SceneEnabled writes
	/// it.
	/// </summary>
	public bool isSceneEnd { get; private set; }

	/// <summary>
	/// Copied from SetUnitData's play flag so that re-enabling the buttons never turns on the start
	/// button when playing is not allowed.
	/// </summary>
	private bool isPlay;

	private int playCount;

	private long user_point;

	public delegate void QuestStartCallback();

	private delegate void SceneFinishCallback();

	/// <summary>
	/// Navigation actions waiting for AnimationEndCallback; they are combined with +=, so every
	/// action queued before the next AnimationEndCallback runs then.
	/// </summary>
	private SceneFinishCallback m_callback;

	private QuestStartCallback m_questStartCallback;

	private void ButtonEnabled(bool isEnable)
	{
		m_homeButton.interactable = isEnable;
		m_eventButton.interactable = isEnable;
		// Both flags are required; for example, with isPlay false, ButtonEnabled(true) still
		// leaves the start button off.
		m_startButton.interactable = isPlay & isEnable;
	}

	public void SetConnectActive(bool isConnect)
	{
		m_connect.SetActive(isConnect);
		// The buttons stay disabled while the connecting overlay is visible.
		ButtonEnabled(!isConnect);
	}

	public void GoToHome()
	{
		// The finish animation starts first and navigation is only queued, so the scene change
		// waits for AnimationEndCallback.
		SceneEndCallback();
		m_callback += delegate
		{
			MenuScene.m_instance.clearAddScene(new MainWindow(MenuScene.m_instance, false, false));
		};
		PlaySE();
	}

	public void GoToWebView()
	{
		SceneEndCallback();
		// Handed to WebMenu as its error callback; it reactivates this object and replays the
		// start animation, which re-enables the buttons.
		MenuScene.addCallback errorCallback = delegate
		{
			gameObject.SetActive(true);
			AnimationPlay();
		};
		m_callback += delegate
		{
			MenuScene.m_instance.addSubScene(new WebMenu(false, MenuScene.m_instance, NetworkConnectList.EXPLOIT_EVENT, (int)GMenu_MainMenu.eventInfo.developEventId, null, errorCallback, false));
		};
		PlaySE();
	}

	public void GoToQuest()
	{
		SceneEndCallback();
		m_callback += delegate
		{
			// Uses the callback stored by SetUnitData, so SetUnitData must have run before this
			// queued action fires.
			m_questStartCallback();
		};
		PlaySE();
	}

	private void PlaySE()
	{
		IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
	}

	void OnEnable()
	{
		// Refreshes the gauge, points and sprites each time the object is reactivated, for example
		// by the WebMenu error callback.
		UpdateTexture();
	}
	private void UpdateTexture()
	{
		// エナジーゲージ
		m_energy.MakeNumber((int)GlobalDatas.m_userdata.LoaclPoint, (int)GlobalDatas.m_userdata.m_maxEN);

		// ポイント
		m_pointNum.Make(user_point, false);

		// 接続
		Texture2D tex = IResTextureManager.getTexture("FrameWork/anim/tex/connect") as Texture2D;
		// Both sprites are cut from the same texture: the text from the 82x24 area at (0,0) and
		// the arrow from the 46x46 area at (81,17), each with a centred pivot.
		m_connectText.sprite = Sprite.Create(tex, new Rect(0, 0, 82, 24), new Vector2(0.5f, 0.5f));
		m_connectArrow.sprite = Sprite.Create(tex, new Rect(81, 17, 46, 46), new Vector2(0.5f, 0.5f));
	}

	private void Start()
	{
		// Sizes the panel to the window and resets its scale and z position.
		m_rectTransform.sizeDelta = IResSceneManager.m_instance.getWindowSize();
		m_rectTransform.localScale = Vector3.one;
		m_rectTransform.anchoredPosition3D = new Vector3(m_rectTransform.anchoredPosition3D.x, m_rectTransform.anchoredPosition3D.y, 0);


		UpdateTexture();

		// Sweeps an angle from 360 to 0 over 20/30 s (about 0.67 s) and repeats it; iTween passes
		// each value to ConnectArrowUpdate by name.
		Hashtable hash = iTween.Hash(
				"from", 360f,
				"to", 0f,
				"loopType", iTween.LoopType.loop,
				"time", (float)(20.0/30.0),
				"onupdate", "ConnectArrowUpdate"
			);
		iTween.ValueTo(gameObject, hash);

		// Alpha ping-pongs between 1 and 0.5 with the same period, through ConnectTextUpdate.
		hash = iTween.Hash(
				"from", 1f,
				"to", 0.5f,
				"loopType", iTween.LoopType.pingPong,
				"time", (float)(20.0/30.0),
				"onupdate", "ConnectTextUpdate"
			);
		iTween.ValueTo(gameObject, hash);
	}

	private void Update()
	{
		// エナジーゲージ
		int point  = (int)GlobalDatas.m_userdata.LoaclPoint;
		int maxEn = (int)GlobalDatas.m_userdata.m_maxEN;

		// Rebuilds the gauge only when energy or maximum has changed, not on every frame.
		if (!m_energy.IsSameNumbers(point, maxEn))
		{
			m_energy.MakeNumber(point, maxEn);
		}
	}

	public void SetUnitData(string point, string developPoint, PrilaLio.GameConnectProt.unit_base_param[] units, bool last, bool play, int play_num, QuestStartCallback callback)
	{
		// Only the first unit is read, so units needs at least one element.
		DataBaseUnit.UnitInfo unit = DataBaseUnit.UnitInfo.createObject(units[0]);

		// A string that does not parse leaves the value at 0.
		long.TryParse(point, out user_point);
		long developCount = 0;
		long.TryParse(developPoint, out developCount);

		// For example, with last true and 500 points against a develop count of 300 this is true,
		// while 200 points gives false.
		bool isGacha = last && !(user_point < developCount);

		m_status.CreateStatus(unit, user_point, developCount, isGacha);

		isPlay = play;
		m_startButton.interactable = isPlay;
		m_startObj.SetActive(isPlay);
		m_blankObj.SetActive(!isPlay);

		playCount = play_num;
		m_playCount.Make(playCount, false);

		m_questStartCallback = callback;
	}

	public void SceneEndCallback()
	{
		m_animator.Play("Finish");

		SceneEnabled(false);
	}

	public void AnimationPlay()
	{
		m_animator.Play("Start");

		SceneEnabled(true);
	}

	private void SceneEnabled(bool isEnabled)
	{
		ButtonEnabled(isEnabled);
		isSceneEnd = !isEnabled;
	}

	public void AnimationEndCallback()
	{
		// Runs the queued actions once and clears them, so a repeated call does nothing.
		if (m_callback != null)
		{
			m_callback();
			m_callback = null;
		}
	}

	private void ConnectArrowUpdate(float angle)
	{
		// The tweens keep running; updates are simply skipped while the overlay is hidden.
		if (!m_connect.activeSelf) return;

		m_connectArrow.transform.rotation = Quaternion.Euler(0f, 0f, angle);
	}

	private void ConnectTextUpdate(float alpha)
	{
		if (!m_connect.activeSelf) return;

		m_connectText.color = new Color(255f, 255f, 255f, alpha);
	}

	/// <summary>
	/// Shows a popup whose single OK handler opens the main window, closes the popup and plays the
	/// button sound.
	/// </summary>
	public void CreateTopPopup()
	{
		// ボタンイベント
		List<PopupBase.Callback> events = new List<PopupBase.Callback>();
		// OK
		events.Add(delegate
		{
			MenuScene.m_instance.addSubScene(new MainWindow(MenuScene.m_instance, false, false));
			m_popupBase.PopupEnd();
			PlaySE();
		});
		m_popupCreater.Init(m_popupBase.Create("開発イベントは終了しました。\nTOPに戻ります。", null, events));
	}

	/// <summary>
	/// The popup counts as shown while its object is active.
	/// </summary>
	public bool IsPopupShow()
	{
		return m_popup.activeSelf;
	}
}
