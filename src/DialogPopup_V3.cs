/*
 * Shows a slide-in confirmation popup. Init sets the message and OK callback and tweens the panel
 * from DisappearPosX to x = 0 with iTween. Each button plays the confirm sound and runs its
 * callback, then slides the panel back out. When that tween ends, the parent is deactivated and
 * the popup is destroyed.
 */
using UnityEngine;

/// <summary>
/// ポップアップダイアログ
/// </summary>
public class DialogPopup_V3  : MonoBehaviour {

    public delegate void Callback();

    [SerializeField]
    UnityEngine.UI.Text information;

    /// <summary>
    /// OKボタンコールバック
    /// </summary>
    public Callback OkButtonCallback { get; set; }
    /// <summary>
    /// Cancelボタンコールバック
    /// </summary>
    public Callback CancelButtonCallback { get; set; }

    [SerializeField]
    float disappearSpeed = 0.2f;
	[SerializeField]
	float appearSpeed = 0.5f;
    [SerializeField]
    float DisappearPosX = 760f;


    /// <summary>
    /// OKボタンクリック時ハンドラー
    /// </summary>
    public void OKButton()
    {
        //効果音
        SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);
        
        // During the tutorial, confirming at the EDIT_AUTO_COMPLET step advances progress to
        // EDIT_SHIP_SELECT_SUBMIT before the callback runs.
        if (TutorialProcessController_V3.INSTANCE != null && TutorialProcessController_V3.INSTANCE.progress == TutorialProcessController_V3.TutorialProgress.EDIT_AUTO_COMPLET )
        {
            TutorialProcessController_V3.INSTANCE.progress = TutorialProcessController_V3.TutorialProgress.EDIT_SHIP_SELECT_SUBMIT;
        }

        if (OkButtonCallback != null)
        {
            OkButtonCallback();
        }
        Disappear();
    }

    public void OnBattleArtsCancel() {

        //効果音
        SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);

        // Invokes the OK callback, so this behaves like OKButton without the tutorial step.
        if (OkButtonCallback != null) {
            OkButtonCallback();
        }
        Disappear();
    }

    /// <summary>
    /// Cancelボタンクリック時ハンドラー
    /// </summary>
    public void CancelButton()
    {
        //効果音
        SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);

        if( CancelButtonCallback != null )
        {
            CancelButtonCallback();
        }
        Disappear();
    }

    // 初期化
    public void Init(string text, Callback okButton )
    {
        information.text = text;
        // Only the OK callback is set here; CancelButtonCallback must be assigned through its
        // property.
        OkButtonCallback = okButton;
        Appear();
    }

    #region アニメーション

    /// <summary>
    /// ポップアップ出現
    /// </summary>
    public void Appear()
    {
        // Starts at DisappearPosX so that the tween to x = 0 visibly slides the panel in.
        this.transform.localPosition = new Vector2(DisappearPosX , 0f);
		StartMove();
    }

    /// <summary>
    /// ポップアップ退場
    /// </summary>
    public virtual void Disappear()
    {
        // 画面外に移動
        iTween.MoveTo(this.gameObject, iTween.Hash("x", DisappearPosX, "isLocal", true, "time", disappearSpeed,"oncomplete", "destroyGameObject") );
    }

    /// <summary>
    /// Called by name from the Disappear tween's oncomplete, so renaming it leaves the popup in
    /// place. It hides the parent first, then destroys this object.
    /// </summary>
    private void destroyGameObject()
    {
        this.transform.parent.gameObject.SetActive(false);
        GameObject.Destroy(this.gameObject);
    }

    #endregion

    #region アニメーション



    //=================================================================

    private void StartMove()
    {
        iTween.MoveTo(this.gameObject, iTween.Hash("x", 0, "isLocal", true, "time", appearSpeed));
    }


    #endregion
}
