/*
 * Drives a Unity UI screen that shows random-event status and, when stage info is supplied, an
 * embedded quest detail panel. SetData stores the event data, the stage info and the scene-change
 * callback, and it creates, resets or destroys the detail panel. UpdateTexture then fills in the
 * energy, the event images and the search count. Every navigation button plays the Finish
 * animation, disables input and records a transition, which AnimationEndCallback later passes to
 * the callback. Update keeps the energy display current, raises a popup once after the detail
 * panel was removed, and reports TIMEUP directly once the panel's time limit reaches zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class RandomEventInfoScene : MonoBehaviour
{
  [SerializeField]
  private RectTransform m_rectTransform;
  [SerializeField]
  private Animator m_animator;
  [SerializeField]
  private EnergyNumbers m_energy;
  [SerializeField]
  private UnityEngine.UI.Button m_homeButton;
  [SerializeField]
  private UnityEngine.UI.Button m_eventButton;
  [SerializeField]
  private UnityEngine.UI.Image m_eventImage;
  [SerializeField]
  private UnityEngine.UI.RawImage m_eventFrame;
  [SerializeField]
  private UnityEngine.UI.Button m_searchButton;
  [SerializeField]
  private UnityEngine.UI.Button m_infoButton;
  [SerializeField]
  private UnityEngine.UI.Button m_friendButton;
  [SerializeField]
  private GameObject m_startObj;
  [SerializeField]
  private GameObject m_dummyObj;
  [SerializeField]
  private UnityEngine.UI.Button m_questStart;
  [SerializeField]
  private CountNumbers m_searchNum;
  [SerializeField]
  private GameObject m_infoFrame;
  [SerializeField]
  private RandomEventInfoTextureManager m_textureManager;
  [SerializeField]
  private GameObject m_connect;
  [SerializeField]
  private UnityEngine.UI.Image m_connectArrow;
  [SerializeField]
  private UnityEngine.UI.Image m_connectText;
  [SerializeField]
  private PopupCreater m_popupCreater;
  [SerializeField]
  private GameObject m_popup;
  [SerializeField]
  private PopupBase m_popupBase;
  /// <summary>
  /// Server data stored by SetData; UpdateTexture reads its excavation_num, so SetData must run
  /// before any redraw.
  /// </summary>
  private PrilaLio.GameConnectProt.get_random_event_R m_randomEventData;
  private PrilaLio.GameConnectProt.stage_info_base_param m_stageInfo;
  /// <summary>
  /// Receives the chosen transition from AnimationEndCallback and, on time-out, directly from
  /// Update.
  /// </summary>
  private RandomEventInfoScene.ChangeScene m_callback;
  /// <summary>
  /// Transition to report; OnEnable resets it to NONE and each button handler overwrites it.
  /// </summary>
  private RandomManagerScene.SCENE_TRANSISION transision;
  /// <summary>
  /// The instantiated detail panel and its component; SetData sets and clears both together, so
  /// m_detial is non-null only while the panel exists.
  /// </summary>
  private GameObject m_infoObj;
  private RandomQuestInfoScene m_detial;
  /// <summary>
  /// Stops Update from firing TIMEUP more than once; SetData clears it for each new data set.
  /// </summary>
  private bool isTimeUp;
  /// <summary>
  /// Set when SetData removes an existing detail panel; Update shows one popup and then clears it.
  /// </summary>
  private bool isPopup;

  public RandomEventInfoScene()
  {
  }

  public bool IsPopupShow()
  {
    return this.m_popup.activeSelf;
  }

  public bool isSceneEnd { get; private set; }

  private void ButtonEnabled(bool isEnable)
  {
    this.m_homeButton.interactable = isEnable;
    this.m_eventButton.interactable = isEnable;
    this.m_searchButton.interactable = isEnable;
    this.m_infoButton.interactable = isEnable;
    this.m_friendButton.interactable = isEnable;
    // Quest start becomes usable only when stage info exists, even if isEnable is true.
    this.m_questStart.interactable = isEnable && this.m_stageInfo != null;
    // Also toggles the detail panel's own buttons, but only when a panel exists.
    if (!((Object) this.m_detial != (Object) null))
      return;
    this.m_detial.ButtonEnabled(isEnable);
  }

  public void SetConnectActive(bool isConnect)
  {
    // Shows the connecting indicator and locks input for as long as it is visible.
    this.m_connect.SetActive(isConnect);
    this.ButtonEnabled(!isConnect);
  }

  public void DataUpDate(PrilaLio.GameConnectProt.get_random_event_R randomEventData, RandomEventInfoScene.ChangeScene changeScene, PrilaLio.GameConnectProt.stage_info_base_param stageInfo = null, string time = "", int rank = 0, bool flag = false, string message = "")
  {
    // Data is stored before the redraw, so UpdateTexture reads the new excavation count.
    this.SetData(randomEventData, changeScene, stageInfo, time, rank, flag, message);
    this.UpdateTexture();
  }

  public void GoToBack()
  {
    // Same outcome as the home button: the Finish animation starts, input is disabled, and BACK is
    // what AnimationEndCallback reports.
    this.SceneEndCallback();
    this.transision = RandomManagerScene.SCENE_TRANSISION.BACK;
    this.PlaySE();
  }

  private void PlaySE()
  {
    IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
  }

  private void OnEnable()
  {
    // Clears any transition left from a previous visit; the redraw waits until SetData has
    // supplied event data, because UpdateTexture dereferences it.
    this.transision = RandomManagerScene.SCENE_TRANSISION.NONE;
    if (this.m_randomEventData == null)
      return;
    this.UpdateTexture();
  }

  private void UpdateTexture()
  {
    this.m_energy.MakeNumber((int) GlobalDatas.m_userdata.LoaclPoint, (int) GlobalDatas.m_userdata.m_maxEN);
    this.m_textureManager.SetSprite(RandomEventInfoTextureManager.TextureKind.EventInfo, this.m_eventImage);
    this.m_eventFrame.texture = (Texture) this.m_textureManager.GetTexture2D(RandomEventInfoTextureManager.TextureKind.EnergyFrame, 0);
    this.m_searchNum.Make(this.m_randomEventData.excavation_num, false);
    // Cuts two sprites from one shared connect texture, both with centred pivots: the text from
    // the 82x24 region at the origin and the arrow from the 46x46 region at (81,17). Each call
    // creates new sprites.
    Texture2D texture = IResTextureManager.getTexture("FrameWork/anim/tex/connect") as Texture2D;
    this.m_connectText.sprite = Sprite.Create(texture, new Rect(0.0f, 0.0f, 82f, 24f), new Vector2(0.5f, 0.5f));
    this.m_connectArrow.sprite = Sprite.Create(texture, new Rect(81f, 17f, 46f, 46f), new Vector2(0.5f, 0.5f));
  }

  private void Awake()
  {
    // Each handler ends the scene first and then stores the transition that AnimationEndCallback
    // will hand to the callback.
    this.m_homeButton.onClick.AddListener((UnityAction) (() =>
    {
      this.SceneEndCallback();
      this.transision = RandomManagerScene.SCENE_TRANSISION.BACK;
      this.PlaySE();
    }));
    this.m_searchButton.onClick.AddListener((UnityAction) (() =>
    {
      this.SceneEndCallback();
      this.transision = RandomManagerScene.SCENE_TRANSISION.NEXT;
      this.PlaySE();
    }));
    this.m_eventButton.onClick.AddListener((UnityAction) (() =>
    {
      this.SceneEndCallback();
      this.transision = RandomManagerScene.SCENE_TRANSISION.INFO;
      this.PlaySE();
    }));
    this.m_infoButton.onClick.AddListener((UnityAction) (() =>
    {
      this.SceneEndCallback();
      this.transision = RandomManagerScene.SCENE_TRANSISION.WEBMENU;
      this.PlaySE();
    }));
    this.m_friendButton.onClick.AddListener((UnityAction) (() =>
    {
      this.SceneEndCallback();
      this.transision = RandomManagerScene.SCENE_TRANSISION.FRIEND;
      this.PlaySE();
    }));
    this.m_questStart.onClick.AddListener((UnityAction) (() =>
    {
      this.SceneEndCallback();
      this.transision = RandomManagerScene.SCENE_TRANSISION.QUEST;
      this.PlaySE();
    }));
  }

  private void Start()
  {
    // Stretches the panel to the window size and sets its z position to zero while keeping x and
    // y.
    this.m_rectTransform.sizeDelta = IResSceneManager.m_instance.getWindowSize();
    this.m_rectTransform.localScale = Vector3.one;
    this.m_rectTransform.anchoredPosition3D = new Vector3(this.m_rectTransform.anchoredPosition3D.x, this.m_rectTransform.anchoredPosition3D.y, 0.0f);
    // Initial draw; it relies on SetData having already stored event data.
    this.UpdateTexture();
    // iTween calls ConnectArrowUpdate by name every frame with an angle that loops from 360 to 0
    // every two thirds of a second, and it calls ConnectTextUpdate with an alpha that bounces
    // between 1 and 0.5. Renaming either method stops its animation.
    Hashtable args1 = iTween.Hash((object) "from", (object) 360f, (object) "to", (object) 0.0f, (object) "loopType", (object) iTween.LoopType.loop, (object) "time", (object) 0.6666667f, (object) "onupdate", (object) "ConnectArrowUpdate");
    iTween.ValueTo(this.gameObject, args1);
    Hashtable args2 = iTween.Hash((object) "from", (object) 1f, (object) "to", (object) 0.5f, (object) "loopType", (object) iTween.LoopType.pingPong, (object) "time", (object) 0.6666667f, (object) "onupdate", (object) "ConnectTextUpdate");
    iTween.ValueTo(this.gameObject, args2);
  }

  public void SetData(PrilaLio.GameConnectProt.get_random_event_R randomEventData, RandomEventInfoScene.ChangeScene changeScene, PrilaLio.GameConnectProt.stage_info_base_param stageInfo = null, string time = "", int rank = 0, bool flag = false, string message = "")
  {
    this.m_randomEventData = randomEventData;
    this.m_stageInfo = stageInfo;
    this.m_callback = changeScene;
    // Cleared so that the new data's time limit can trigger TIMEUP again.
    this.isTimeUp = false;
    // There are four cases. An existing panel with stage info is reset in place. An existing panel
    // without stage info is destroyed, the placeholder is shown and the popup is queued. With no
    // panel and stage info, a panel is created and parented. With neither, only the placeholder is
    // shown.
    if ((Object) this.m_infoObj != (Object) null)
    {
      if (stageInfo != null)
      {
        // The panel's own quest start ends the scene with QUEST, the same as m_questStart.
        this.m_detial.Reset(string.Empty, time, rank, flag, message, this.m_stageInfo, (RandomQuestInfoScene.QuestStart) (() =>
        {
          this.SceneEndCallback();
          this.transision = RandomManagerScene.SCENE_TRANSISION.QUEST;
          this.PlaySE();
        }));
      }
      else
      {
        Object.Destroy((Object) this.m_infoObj);
        this.m_infoObj = (GameObject) null;
        this.m_detial = (RandomQuestInfoScene) null;
        this.isPopup = true;
        this.m_dummyObj.SetActive(true);
      }
    }
    else if (this.m_stageInfo != null)
    {
      this.m_dummyObj.SetActive(false);
      GameObject instance = RandomQuestInfoScene.Create(string.Empty, time, rank, flag, message, this.m_stageInfo, (RandomQuestInfoScene.QuestStart) (() =>
      {
        this.SceneEndCallback();
        this.transision = RandomManagerScene.SCENE_TRANSISION.QUEST;
        this.PlaySE();
      }));
      // Parented under the info frame so it appears inside that area.
      instance.transform.SetParent(this.m_infoFrame.transform);
      this.m_infoObj = instance;
      this.m_detial = this.m_infoObj.GetComponent<RandomQuestInfoScene>();
    }
    else
      this.m_dummyObj.SetActive(true);
    // The start area is visible only when stage info was given.
    this.m_startObj.SetActive(!(this.m_stageInfo == null));
  }

  private void Update()
  {
    int num1 = (int) GlobalDatas.m_userdata.LoaclPoint;
    int num2 = (int) GlobalDatas.m_userdata.m_maxEN;
    // The digits are rebuilt only when the points or the maximum changed.
    if (!this.m_energy.IsSameNumbers(num1, num2))
      this.m_energy.MakeNumber(num1, num2);
    if (this.isPopup)
    {
      // The popup is built once; its single button closes it and plays the sound.
      PopupBase.Callback function = (PopupBase.Callback) (() =>
      {
        this.m_popupBase.PopupEnd();
        this.PlaySE();
      });
      this.m_popupCreater.Init(this.m_popupBase.Create("制限時間が過ぎています。", (Sprite) null, new List<PopupBase.Callback>()
      {
        function
      }));
      this.isPopup = false;
    }
    else
    {
      // Proceeds only with a detail panel whose remaining time is zero or less, and only once per
      // SetData. Unlike the buttons, TIMEUP skips the Finish animation and calls the callback
      // immediately.
      if (!this.isQuestInfo() || (double) this.m_detial.getTimeLimit() > 0.0 || this.isTimeUp)
        return;
      this.isTimeUp = true;
      this.transision = RandomManagerScene.SCENE_TRANSISION.TIMEUP;
      this.m_callback(this.transision);
    }
  }

  public void TimeUpdate()
  {
    // Forwards the time tick to the detail panel; does nothing without one.
    if (!((Object) this.m_detial != (Object) null))
      return;
    this.m_detial.TimeLimitUpdate();
  }

  public void SceneEndCallback()
  {
    this.m_animator.Play("Finish");
    this.SceneEnabled(false);
  }

  public void AnimationPlay()
  {
    this.m_animator.Play("Start");
    this.SceneEnabled(true);
  }

  /// <summary>
  /// isSceneEnd is the inverse of whether the buttons are usable.
  /// </summary>
  private void SceneEnabled(bool isEnabled)
  {
    this.ButtonEnabled(isEnabled);
    this.isSceneEnd = !isEnabled;
  }

  public void AnimationEndCallback()
  {
    // Reports the last stored transition, or NONE if no button was pressed since OnEnable.
    this.m_callback(this.transision);
  }

  private void ConnectArrowUpdate(float angle)
  {
    // Does nothing while the connecting indicator is hidden, although the tween keeps running.
    if (!this.m_connect.activeSelf)
      return;
    this.m_connectArrow.transform.rotation = Quaternion.Euler(0.0f, 0.0f, angle);
  }

  private void ConnectTextUpdate(float alpha)
  {
    if (!this.m_connect.activeSelf)
      return;
    this.m_connectText.color = new Color(byte.MaxValue, byte.MaxValue, byte.MaxValue, alpha);
  }

  /// <summary>
  /// True while a detail panel exists.
  /// </summary>
  public bool isQuestInfo()
  {
    return (Object) this.m_detial != (Object) null;
  }

  /// <summary>
  /// Receives the transition that this screen chose.
  /// </summary>
  public delegate void ChangeScene(RandomManagerScene.SCENE_TRANSISION transision);
}
