/*
 * Runs the progressive event stage-list screen. SetData or ListUpdate stores the event entries,
 * clear flags and player counts, and CreateStageList turns them into StageListData rows for
 * m_stageList. Start sizes the panel, loads textures, starts the looping connect animations and
 * may force-select a stage. The home and event buttons play the Finish animation, lock input and
 * queue an action in m_callback, which runs once when AnimationEndCallback is called;
 * AnimationPlay plays Start and unlocks input again.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class ProgressiveEventScene : MonoBehaviour
{
	/// <summary>
	/// True from SceneEndCallback until AnimationPlay runs again; only SceneEnabled sets it.
	/// </summary>
	public bool isSceneEnd { get; private set;}

	/// <summary>
	/// スクロール可能な座標
	/// </summary>
	[SerializeField]
	RectTransform m_rectTransform;

	/// <summary>
	/// リストのスクロール
	/// </summary>
	[SerializeField]
	VerticalSlideController m_stageList;

	/// <summary>
	/// アニメーター
	/// </summary>
	[SerializeField]
	Animator m_animator;

	[SerializeField]
	EnergyNumbers m_energy;
	[SerializeField]
	Button m_homeButton;
	[SerializeField]
	Button m_eventButton;
	[SerializeField]
	Image m_eventImage;
	[SerializeField]
	RawImage m_eventFrame;

	[SerializeField]
	ProgressiveTextureManager m_textureManager;

	// コネクト関連
	[SerializeField]
	GameObject m_connect;
	[SerializeField]
	Image m_connectArrow;
	[SerializeField]
	Image m_connectText;
	[SerializeField]
	GameObject m_popup;

	[SerializeField]
	RectTransform MaskObj;
	[SerializeField]
	RectTransform UpIcon;
	[SerializeField]
	RectTransform DownIcon;

	List<object> m_progressiveDataList;
	List<bool> m_isCleared;
	List<int> m_playerNums;
	string m_stageId;
	SceneFinishCallback m_callback;
	/// <summary>
	/// Open-row count from the previous CreateStageList call, starting at 0; it decides whether the
	/// list's start row is reset.
	/// </summary>
	int oldNum;

	/// <summary>
	/// シーン終了時のコールバック
	/// </summary>
	delegate void SceneFinishCallback();

	/// <summary>
	/// Locks or unlocks every input this screen owns: list clicks plus the home and event buttons.
	/// </summary>
	void ButtonEnabled(bool isEnable)
	{
		m_stageList.ClickActionEnable(isEnable);
		m_homeButton.interactable = isEnable;
		m_eventButton.interactable = isEnable;
	}

	/// <summary>
	/// Input stays locked for as long as the connect indicator is visible.
	/// </summary>
	public void SetConnectActive(bool isConnect)
	{
		m_connect.SetActive(isConnect);
		ButtonEnabled(!isConnect);
	}

	/// <summary>
	/// No stage id is passed, so a forced selection stored by an earlier SetData is dropped.
	/// </summary>
	public void ListUpdate(ProgressiveManagerScene.ProgressiveEvent progressiveData)
	{
		SetData(progressiveData);
		CreateStageList();
	}

	/// <summary>
	/// ホームボタンを押したときのアクション
	/// </summary>
	public void GoToHome()
	{
		// SceneEndCallback locks the buttons first, so a second press cannot queue another action
		// before the Finish animation ends.
		SceneEndCallback();
		m_callback += () =>
		{
			MenuScene.m_instance.clearAddScene(new MenuScene.MenuSubScene[]
				{
					new MainWindow(MenuScene.m_instance, false, false)
				}
			);
		};
		PlaySE();
	}

	/// <summary>
	/// イベントボタンを押したときのアクション
	/// </summary>
	public void GoToWebView()
	{
		SceneEndCallback();
		// If the web menu fails, this object is shown again and AnimationPlay replays Start, which
		// unlocks the buttons.
		MenuScene.addCallback errorCallback = () =>
		{
			base.gameObject.SetActive(true);
			AnimationPlay();
		};
		m_callback += () =>
		{
			MenuScene.m_instance.addSubScene(new MenuScene.MenuSubScene[]
				{
					new WebMenu(false, MenuScene.m_instance, NetworkConnectList.PROGRESSIVE_EVENT, GMenu_MainMenu.eventInfo.progressiveEventId, null, errorCallback)
				}
			);
		};
		PlaySE();
	}

	private void PlaySE()
	{
		IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4));
	}

	void OnEnable()
	{
		// Before SetData there is no data to show, and Start does the first texture update itself.
		if (m_progressiveDataList == null)
		{
			return;
		}

		UpdateTexture();
	}

	private void UpdateTexture()
	{
		// エネルギー
		m_energy.MakeNumber((int)GlobalDatas.m_userdata.LoaclPoint, (int)GlobalDatas.m_userdata.m_maxEN);
		// ロゴマーク
		m_textureManager.SetSprite(ProgressiveTextureManager.TextureKind.EventInfo, m_eventImage);
		// エネルギーフレーム
		m_eventFrame.texture = m_textureManager.GetTexture2D(ProgressiveTextureManager.TextureKind.EnergyFrame, 0);

		// コネクト関連
		Texture2D connectTexture = IResTextureManager.getTexture("FrameWork/anim/tex/connect") as Texture2D;
		// Both sprites are cut from one texture, the text from the rect at the origin and the
		// arrow from a second rect, each pivoted at its centre.
		m_connectText.sprite = Sprite.Create(connectTexture, new Rect(0.0f, 0.0f, 82, 24), new Vector2(0.5f, 0.5f));
		m_connectArrow.sprite = Sprite.Create(connectTexture, new Rect(81, 17, 46, 46), new Vector2(0.5f, 0.5f));
	}

	void Start()
	{
		m_rectTransform.sizeDelta = IResSceneManager.m_instance.getWindowSize();
		m_rectTransform.localScale = Vector3.one;
		m_rectTransform.anchoredPosition3D = new Vector3(
			m_rectTransform.anchoredPosition3D.x,
			m_rectTransform.anchoredPosition3D.y,
			0.0f);

		// With a touch x offset above 5, the mask and both scroll icons move 50 units left.
		if (IResSceneManager.offset_touchx > 5f)
		{
            MaskObj.localPosition = new Vector3(MaskObj.localPosition.x - 50, MaskObj.localPosition.y, MaskObj.localPosition.z);
            UpIcon.localPosition = new Vector3(UpIcon.localPosition.x - 50, UpIcon.localPosition.y, UpIcon.localPosition.z);
            DownIcon.localPosition = new Vector3(DownIcon.localPosition.x - 50, DownIcon.localPosition.y, DownIcon.localPosition.z);
		}

		// テクスチャを設定
		UpdateTexture();

		// コネクトの矢印
		Hashtable connectArrow = iTween.Hash(
				"from", 360.0f,
				"to", 0.0f,
				"loopType", iTween.LoopType.loop,
			    "time", 2.0f / 3.0f,
				"onupdate", "ConnectArrowUpdate"
				);
		// iTween calls ConnectArrowUpdate by name each frame with an angle running from 360 down
		// to 0 every 2/3 s, looping.
		iTween.ValueTo(gameObject, connectArrow);

		// コネクトのテキスト
		Hashtable connectText = iTween.Hash(
			"from", 1.0f,
			"to", 0.5f,
			"loopType", iTween.LoopType.pingPong,
			"time", 2.0f / 3.0f,
			"onupdate", "ConnectTextUpdate"
			);
		// ConnectTextUpdate gets an alpha that swings from 1 to 0.5 and back, 2/3 s each way.
		iTween.ValueTo(gameObject, connectText);

		// ステージを作成する
		CreateStageList();

		// ステージ強制選択
		if (string.IsNullOrEmpty(m_stageId))
		{
			return;
		}
		// Finds the first entry whose stage_id matches m_stageId, with its list index; resultData
		// is null when none matches.
		var resultData = m_progressiveDataList.Select((_data, _index) => new
		{
			index = _index,
			data = _data as PrilaLio.GameConnectProt.progressive_event_data
		})
		.FirstOrDefault((_data) => _data.data.stage_id == m_stageId);
		if (resultData != null)
		{
			gameObject.SetActive(false); // 番号のずれを避けるためにアクティブを切って選択する
			m_stageList.ForcedSelect(resultData.index);
		}
	}

	private void CreateStageList()
	{
		// Nothing to build until SetData has stored data.
		if (m_progressiveDataList == null)
		{
			return;
		}

		var dataList = new List<object>();
		bool isOpen = true;
		int num = 0;
		int start = -1;
		int borderCount = 0;
		bool prevClear = true;

		// One pass over the entries: num counts rows visited while isOpen is true, and start ends
		// at the index of the last such row; each row's border count and prevClear come from the
		// row before it.
		m_progressiveDataList.Select((x, index) => new
									{
										_data = x as PrilaLio.GameConnectProt.progressive_event_data,
										index = index
									})
			.ToList()
			.ForEach((x) => 
					{ 
						if(isOpen)
						{
							num++;
							start++;
						}

						// 託されたデータ作成
						bool isClear = false;
						// Missing clear flags count as not cleared; m_playerNums has no such guard
						// and must be at least as long as the data list.
						if (x.index < m_isCleared.Count)
						{
							isClear = m_isCleared[x.index]; 
						}

						var tmpData = new StageListData(x._data, isOpen, isClear, borderCount, prevClear, m_playerNums[x.index] ,(x.index + 1) == m_progressiveDataList.Count);
						dataList.Add(tmpData);
						// With border_num 5 and clear_num 3 this gives 2, so the next row stays
						// closed; 5 and 5 gives 0, and the next row opens if this one is cleared.
						borderCount = x._data.border_num - x._data.clear_num;
						isOpen = borderCount <= 0 && isClear;
						prevClear = isClear;
					});

		bool isSame = (oldNum == num);
		oldNum = num;

		// One row past the open ones is shown, clamped to the row count: 2 open rows of 5 give num
		// 3 and start 1, or start -1 if the previous build also had 2 open.
		num = Mathf.Clamp(num + 1, 0, dataList.Count);
		start = isSame ? -1 : Mathf.Clamp(start, 0, dataList.Count);
		m_stageList.CreateList(num, start, dataList);
	}

	public void SetData(ProgressiveManagerScene.ProgressiveEvent progressiveData, string stageId = null)
	{
		// A null argument keeps whatever data was stored before.
		if (progressiveData == null)
		{
			return;
		}

		m_progressiveDataList = new List<object>(progressiveData.progressiveEventDatas);
		m_isCleared = new List<bool>(progressiveData.isCleared);
		m_playerNums = new List<int>(progressiveData.players);
		// A null stageId, the default, skips the forced selection in Start.
		m_stageId = stageId;
	}

	public void AnimationPlay()
	{
		m_animator.Play("Start");
		SceneEnabled(true);
	}

	void Update()
	{
		// エネルギーの更新
		int energy = (int)GlobalDatas.m_userdata.LoaclPoint;
		int maxEnergyg = (int)GlobalDatas.m_userdata.m_maxEN;
		// Digits are rebuilt only when energy or its maximum differs from what is drawn.
		if (m_energy.IsSameNumbers(energy, maxEnergyg) == false)
		{
			m_energy.MakeNumber(energy, maxEnergyg);
		}
	}

	public void SceneEndCallback()
	{
		m_animator.Play("Finish");
		SceneEnabled(false);
	}

	private void SceneEnabled(bool isEnabled)
	{
		ButtonEnabled(isEnabled);
		this.isSceneEnd = !isEnabled;
	}

	public void AnimationEndCallback()
	{
		// シーン終了時の処理
		if (m_callback != null)
		{
			m_callback();
			m_callback = null;
		}
		m_stageList.SceneFinish();
	}

	void ConnectArrowUpdate(float angle)
	{
		// Both tween handlers do nothing while the connect indicator is hidden, though the tweens
		// keep running.
		if (m_connect.activeSelf == false)
		{
			return;
		}
		m_connectArrow.transform.rotation = Quaternion.Euler(0, 0, angle);
	}

	void ConnectTextUpdate(float alpha)
	{
		if (m_connect.activeSelf == false)
		{
			return;
		}
		m_connectText.color = new Color(255.0f, 255.0f, 255.0f, alpha);
	}

	public bool IsPopupShow()
	{
		return m_popup.activeSelf;
	}
}
