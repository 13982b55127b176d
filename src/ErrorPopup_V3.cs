/*
 * Shows a network-error popup whose panel slides in and out with iTween. At the end of each slide
 * it does nothing, retries the queued network requests, or removes itself. SetPopup picks one of
 * two layouts, fills in the message, stores an optional callback, then slides the panel in. Cancel
 * either runs that callback and closes, or opens a second popup asking to return to the title
 * screen; OK closes and then retries or falls back to that title dialog. isMove is set by the
 * slide and read by Update, so Escape does nothing while the panel is moving.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// エラーポップアップ
/// </summary>
public class ErrorPopup_V3 : MonoBehaviour {

    /// <summary>
    /// ポップアップの種類
    /// </summary>
    public enum Kind {
        Type1,
        Type2
    }

    /// <summary>
    /// コールバック
    /// </summary>
    public delegate void Callback();

    /// <summary>
    /// アニメーション終了時のイベント
    /// </summary>
    private enum CompleteType {
        None,                           // なし
        StartConnect,                   // 再通信開始
        Destroy,                        // 削除
    }

    [SerializeField]
    private Text information;               // メッセージ
    [SerializeField]
    private float speed = 0.5f;     // 移動速度

    [SerializeField]
    private GameObject type1Obj;            // 種類１
    [SerializeField]
    private GameObject type2Obj;            // 種類２

    [SerializeField]
    private float DisapearPostionY = -500;// 消えるときの移動座標
    [SerializeField]
    private GameObject commonPopup;
    [SerializeField]
    private Transform commonPopupPanel;
    [SerializeField]
    private GameObject popupPanel;

    private CommonPopup_V3 common;
    private Callback okButtonCallback;            // OKボタンのコールバック
    private bool isMove;                    // 動作中

    /// <summary>
    /// OKボタンありのポップアップ
    /// </summary>
    public void SetPopup(Kind kind, string text, Callback okCallback = null)
    {
        // kind picks which of the two layout objects is visible; a value outside the enum leaves
        // both as they were.
        switch (kind) {
        case Kind.Type1:
            type1Obj.SetActive(true);
            type2Obj.SetActive(false);
            break;
        case Kind.Type2:
            type1Obj.SetActive(false);
            type2Obj.SetActive(true);
            break;
        }

        information.text = text;
        // A null callback here is what later makes Cancel open the return-to-title dialog instead
        // of closing.
        okButtonCallback = okCallback;
        Appear();
    }

    /// <summary>
    /// 更新処理
    /// </summary>
    private void Update()
    {
        // ポップアップを閉じる。
        if (Input.GetKeyDown(KeyCode.Escape)) {
            // When the panel is at rest, Escape acts as Cancel on whichever popup is in front:
            // this one while the confirmation panel is hidden, the confirmation popup once it is
            // shown.
            if (!isMove) {
                if (!commonPopupPanel.gameObject.activeSelf) {
                    CancelButton();
                } else if (common != null) {
                    common.CancelButton();
                }
            }
        }

    }

    /// <summary>
    /// 出現命令
    /// </summary>
    public void Appear()
    {
        // Local Y 0 is the shown position; the None completion means nothing follows the slide-in.
        MovePopup(0, CompleteType.None);
    }

    /// <summary>
    /// キャンセルボタン押したときに呼ばれる
    /// </summary>
    public void CancelButton()
    {
        //もし失敗したのがブレイククエストだったらタイトルに戻さずに消す
        if (SceneManager.GetActiveScene().name != "GGENE_BREAK")
        {
            // With any callback set, including the empty one from SetDummyCallback, Cancel runs it
            // first, then slides out and destroys the popup, with NetworkManager_V3 touch control
            // switched off meanwhile.
            if (okButtonCallback != null)
            {
                okButtonCallback();
                MovePopup(DisapearPostionY, CompleteType.Destroy);
                //ボタンが動かないように
                SingletonMonoBehaviour<NetworkManager_V3>.Instance.isTouchControl = false;
            }
            else
            {
                DialogGoTitle("タイトル画面に戻りますが、\nよろしいですか？");
            }
        }
        else
        {
            // In the GGENE_BREAK scene Cancel never calls the callback or offers the title dialog;
            // it only slides out, and OnDestroyObject then rebuilds the menu.
            MovePopup(DisapearPostionY, CompleteType.Destroy);
        }
    }

    /// <summary>
    /// OKボタンが押されたときに呼ばれる
    /// </summary>
    public void OKButton()
    {
        // The retry runs only after the slide-out ends, through OnEndMove.
        MovePopup(DisapearPostionY, CompleteType.StartConnect);
    }

    /// <summary>
    /// オブジェクトを削除する（コール）
    /// </summary>
    private void OnDestroyObject()
    {
        //値を初期化
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.isError = false;

        //自分を消します
        Destroy(gameObject);

        // Unity's Destroy takes effect at the end of the frame, so this block still runs; in
        // GGENE_BREAK it clears queued network work and the canvas and replaces the menu with a
        // new MainWindow.
        if (SceneManager.GetActiveScene().name == "GGENE_BREAK")
        {
            SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Clear();
            IResSceneManager.m_instance.CanvasClear();
            MenuScene.m_instance.clearAddScene(new MenuScene.MenuSubScene[1] {
                new MainWindow(MenuScene.m_instance, isHomeScene: false, isChange: false)
            });
        }
    }

    /// <summary>
    /// 再通信キャンセルボタンが押されたときに呼ばれる
    /// </summary>
    private void OnStartConnet()
    {


        SingletonMonoBehaviour<NetworkManager_V3>.Instance.isError = false;
        // A retry starts only while requests are still queued; with an empty list there is nothing
        // to resend, so the title dialog is shown instead.
        if (SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Count != 0)
        {
            SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet();
        }
        else
        {
            DialogGoTitle("通信に失敗したためタイトル画面に戻ります");
        }
        Destroy(gameObject);
    }
    /// <summary>
    /// ポップアップ移動
    /// </summary>
    /// <param name="posY">Y座標</param>
    /// <param name="type">完了タイプ</param>
    private void MovePopup(float posY, CompleteType type)
    {
        isMove = true;
        // iTween calls OnEndMove on this GameObject by name when the tween ends and passes type,
        // so renaming OnEndMove breaks the link without a compile error.
        iTween.MoveTo(popupPanel,
            iTween.Hash(
                "y", posY,
                "isLocal", true,
                "time", speed,
                "oncomplete", "OnEndMove",
                "oncompletetarget", gameObject,
                "oncompleteparams", type
            )
        );
    }

    /// <summary>
    /// ポップアップ移動終了時のイベント
    /// </summary>
    /// <param name="type">完了タイプ</param>
    private void OnEndMove(CompleteType type)
    {
        // Cleared before the completion action, so Escape works again once the panel is at rest.
        isMove = false;

        switch (type) {
        case CompleteType.None:
            break;
        case CompleteType.StartConnect:
            OnStartConnet();
            break;
        case CompleteType.Destroy:
            OnDestroyObject();
            break;
        }
    }
    

    /// <summary>
    /// タイトルに戻りますの一連のコードを書いておく
    /// </summary>
    private void DialogGoTitle(string text)
    {
        // Activating commonPopupPanel is also what makes Update forward Escape to this dialog.
        GameObject obj = Instantiate(commonPopup);
        obj.transform.SetParent(commonPopupPanel);
        obj.transform.localScale = new Vector3(1, 1, 1);
        commonPopupPanel.gameObject.SetActive(true);


        common = obj.GetComponent<CommonPopup_V3>();
        // Confirming resets NetworkManager_V3 state, destroys the object named ConnectCanvas, sets
        // TitleSceneManager_V3.Ver3GotoTitle, stops the music and loads GGENE_BREAK; the second
        // callback passed does nothing.
        common.Init(text, () =>
        {
            SingletonMonoBehaviour<NetworkManager_V3>.Instance.isError = false;
            SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Clear();
            //チケットID削除
            SingletonMonoBehaviour<NetworkManager_V3>.Instance.DeleteTicketID();
            Destroy(GameObject.Find("ConnectCanvas").gameObject);
            TitleSceneManager_V3.Ver3GotoTitle = true;
            SingletonMonoBehaviour<SoundManager_V3>.Instance.StopBGM();
            //通信のボタンが消えずに取れなくなってしまうので
            
            SceneManager.LoadScene("GGENE_BREAK");
        }, () =>
        {
        });
    }

    /// <summary>
    /// ダミーコールバックをセット
    /// </summary>
    public void SetDummyCallback()
    {
        // A non-null no-op makes CancelButton take the close path instead of the return-to-title
        // dialog.
        okButtonCallback = () => { };
    }
}
