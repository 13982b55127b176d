/*
 * Runs the random-event top screen: it shows energy, event images, a search count and the event
 * message, and it routes its buttons to scene transitions. SetData stores the event data and the
 * callback, and UpdateTexture and MessageSet draw them. Each navigation handler plays the Finish
 * animation, disables input and stores a transition that AnimationEndCallback passes to the
 * callback. The search button opens a confirmation popup that leads to one of three outcomes:
 * starting the search, offering to continue when EN is short but an EN item is held, or offering a
 * move to the shop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class RandomEventScene : MonoBehaviour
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
  private UnityEngine.UI.Button m_friendButton;
  [SerializeField]
  private CountNumbers m_searchNum;
  [SerializeField]
  private UnityEngine.UI.Text m_message;
  [SerializeField]
  private RandomEventTextureManager m_textureManager;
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
  [SerializeField]
  private EnShortagePopup m_enPopupCanvas;
  /// <summary>
  /// Replaced only by non-null data in SetData; the search popup reads its en cost and
  /// UpdateTexture reads its excavation_num.
  /// </summary>
  private PrilaLio.GameConnectProt.get_random_event_R m_randomEventData;
  private RandomEventScene.ChangeScene m_callback;
  /// <summary>
  /// Reset to NONE in OnEnable and read by AnimationEndCallback.
  /// </summary>
  private RandomManagerScene.SCENE_TRANSISION transision;

  public RandomEventScene()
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
    this.m_friendButton.interactable = isEnable;
  }

  public void SetConnectActive(bool isConnect)
  {
    // Shows the connecting indicator and locks input for as long as it is visible.
    this.m_connect.SetActive(isConnect);
    this.ButtonEnabled(!isConnect);
  }

  public void DataUpDate(PrilaLio.GameConnectProt.get_random_event_R randomEventData, RandomEventScene.ChangeScene changeScene)
  {
    this.SetData(randomEventData, changeScene);
    this.UpdateTexture();
  }

  public void GoToBack()
  {
    this.SceneEndCallback();
    // Going back from this screen reports BACK_INFO, not BACK.
    this.transision = RandomManagerScene.SCENE_TRANSISION.BACK_INFO;
    this.PlaySE();
  }

  private void PlaySE()
  {
    IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
  }

  private void OnEnable()
  {
    // The redraw and the message wait until event data exists, because both dereference it.
    this.transision = RandomManagerScene.SCENE_TRANSISION.NONE;
    if (this.m_randomEventData == null)
      return;
    this.UpdateTexture();
    this.MessageSet();
  }

  private void UpdateTexture()
  {
    this.m_energy.MakeNumber((int) GlobalDatas.m_userdata.LoaclPoint, (int) GlobalDatas.m_userdata.m_maxEN);
    this.m_textureManager.SetSprite(RandomEventTextureManager.TextureKind.EventInfo, this.m_eventImage);
    this.m_eventFrame.texture = (Texture) this.m_textureManager.GetTexture2D(RandomEventTextureManager.TextureKind.EnergyFrame, 0);
    this.m_searchNum.Make(this.m_randomEventData.excavation_num, false);
    Texture2D texture = IResTextureManager.getTexture("FrameWork/anim/tex/connect") as Texture2D;
    // Same sprite regions as the info screen: the text is 82x24 at the origin and the arrow is
    // 46x46 at (81,17).
    this.m_connectText.sprite = Sprite.Create(texture, new Rect(0.0f, 0.0f, 82f, 24f), new Vector2(0.5f, 0.5f));
    this.m_connectArrow.sprite = Sprite.Create(texture, new Rect(81f, 17f, 46f, 46f), new Vector2(0.5f, 0.5f));
  }

  private void Awake()
  {
    // Home reports BACK_INFO, and the event button reports WEBMENU.
    this.m_homeButton.onClick.AddListener((UnityAction) (() =>
    {
      this.SceneEndCallback();
      this.transision = RandomManagerScene.SCENE_TRANSISION.BACK_INFO;
      this.PlaySE();
    }));
    this.m_eventButton.onClick.AddListener((UnityAction) (() =>
    {
      this.SceneEndCallback();
      this.transision = RandomManagerScene.SCENE_TRANSISION.WEBMENU;
      this.PlaySE();
    }));
    // Search does not end the scene by itself. It opens a two-button popup that states the EN
    // cost: the first button runs the check below, and the second only closes the popup.
    this.m_searchButton.onClick.AddListener((UnityAction) (() =>
    {
      PopupBase.Callback function = (PopupBase.Callback) (() =>
      {
        // With enough EN, the scene ends and SEARCH is reported. For example, with en 30, an
        // UpdateActionEn of 30 proceeds, while 29 falls through to the item check.
        if (GlobalDatas.m_userdata.UpdateActionEn >= this.m_randomEventData.en)
        {
          this.SceneEndCallback();
          this.transision = RandomManagerScene.SCENE_TRANSISION.SEARCH;
        }
        else if (this.ChackHasENItem())
        {
          // An EN item is held: a second popup lets the player cancel, or proceed with SEARCH,
          // which also closes that popup.
          PopupBase.Callback function1 = (PopupBase.Callback) (() =>
          {
            this.m_enPopupCanvas.PopupEnd();
            this.PlaySE();
          });
          PopupBase.Callback function2 = (PopupBase.Callback) (() =>
          {
            this.SceneEndCallback();
            this.transision = RandomManagerScene.SCENE_TRANSISION.SEARCH;
            this.m_enPopupCanvas.PopupEnd();
            this.PlaySE();
          });
          this.m_popupCreater.Init(this.m_enPopupCanvas.Create("発掘するためのENが不足しています。", (Sprite) null, new List<PopupBase.Callback>()
          {
            function1,
            function2
          }));
        }
        else
        {
          // No EN item is held, so the shop is offered. The closures capture the variable popup,
          // not its current value, so they end the popup later assigned from CreatePopup.
          PopupBase popup = new PopupBase();
          PopupBase.Callback function1 = (PopupBase.Callback) (() =>
          {
            this.SceneEndCallback();
            this.transision = RandomManagerScene.SCENE_TRANSISION.SHOP;
            popup.PopupEnd();
            this.PlaySE();
          });
          PopupBase.Callback function2 = (PopupBase.Callback) (() =>
          {
            popup.PopupEnd();
            this.PlaySE();
          });
          popup = PopupBase.CreatePopup("発掘するためのENが不足しています。\nショップに移行しますか？", ((Component) this.m_popupCreater).transform, (Sprite) null, new List<PopupBase.Callback>()
          {
            function1,
            function2
          });
          this.m_popupCreater.Init(popup);
        }
        // Whichever branch ran, the first confirmation popup is then closed and the sound played.
        this.m_popupBase.PopupEnd();
        this.PlaySE();
      });
      PopupBase.Callback function3 = (PopupBase.Callback) (() =>
      {
        this.m_popupBase.PopupEnd();
        this.PlaySE();
      });
      this.m_popupCreater.Init(this.m_popupBase.Create("ENを" + this.m_randomEventData.en + "消費して発掘しますか？\n現在発掘してあるクエストは破棄されます。", (Sprite) null, new List<PopupBase.Callback>()
      {
        function,
        function3
      }));
      // Sound for opening the confirmation popup.
      this.PlaySE();
    }));
    this.m_friendButton.onClick.AddListener((UnityAction) (() =>
    {
      this.SceneEndCallback();
      this.transision = RandomManagerScene.SCENE_TRANSISION.FRIEND;
      this.PlaySE();
    }));
  }

  /// <summary>
  /// Returns true at the first item whose id is 80000101 or 80000102 and whose count is positive.
  /// An empty list, or zero counts on those ids, gives false.
  /// </summary>
  private bool ChackHasENItem()
  {
    foreach (ItemData obtainedData in GlobalDatas.m_userdata.m_items)
    {
      if (obtainedData.id != 80000101)
      {
        if (obtainedData.id == 80000102 && obtainedData.m_num > 0)
          return true;
      }
      else if (obtainedData.m_num > 0)
        return true;
    }
    return false;
  }

  private void Start()
  {
    // Stretches the panel to the window size and sets its z position to zero while keeping x and
    // y.
    this.m_rectTransform.sizeDelta = IResSceneManager.m_instance.getWindowSize();
    this.m_rectTransform.localScale = Vector3.one;
    this.m_rectTransform.anchoredPosition3D = new Vector3(this.m_rectTransform.anchoredPosition3D.x, this.m_rectTransform.anchoredPosition3D.y, 0.0f);
    this.UpdateTexture();
    // iTween calls these methods by name: the arrow angle loops from 360 to 0, and the text alpha
    // bounces between 1 and 0.5, each cycle lasting two thirds of a second.
    Hashtable args1 = iTween.Hash((object) "from", (object) 360f, (object) "to", (object) 0.0f, (object) "loopType", (object) iTween.LoopType.loop, (object) "time", (object) 0.6666667f, (object) "onupdate", (object) "ConnectArrowUpdate");
    iTween.ValueTo(this.gameObject, args1);
    Hashtable args2 = iTween.Hash((object) "from", (object) 1f, (object) "to", (object) 0.5f, (object) "loopType", (object) iTween.LoopType.pingPong, (object) "time", (object) 0.6666667f, (object) "onupdate", (object) "ConnectTextUpdate");
    iTween.ValueTo(this.gameObject, args2);
  }

  public void SetData(PrilaLio.GameConnectProt.get_random_event_R randomEventData, RandomEventScene.ChangeScene changeScene)
  {
    // Null data is ignored, and the previous data and callback are kept.
    if (randomEventData == null)
      return;
    this.m_randomEventData = randomEventData;
    this.m_callback = changeScene;
  }

  private void Update()
  {
    int num1 = (int) GlobalDatas.m_userdata.LoaclPoint;
    int num2 = (int) GlobalDatas.m_userdata.m_maxEN;
    // The digits are rebuilt only when the points or the maximum changed.
    if (this.m_energy.IsSameNumbers(num1, num2))
      return;
    this.m_energy.MakeNumber(num1, num2);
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

  private void SceneEnabled(bool isEnabled)
  {
    this.ButtonEnabled(isEnabled);
    // isSceneEnd is the inverse of whether the buttons are usable.
    this.isSceneEnd = !isEnabled;
  }

  public void AnimationEndCallback()
  {
    // Reports the last stored transition through the callback stored by SetData.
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

  private void MessageSet()
  {
    // Dereferences the event data, so it is only called after OnEnable's null check.
    this.m_message.text = this.m_randomEventData.message;
  }

  /// <summary>
  /// Receives the transition that this screen chose.
  /// </summary>
  public delegate void ChangeScene(RandomManagerScene.SCENE_TRANSISION transision);
}
