/*
 * Slides a popup sideways with iTween. Appear sets its local x to 800 and tweens it to 0.
 * Disappear tweens it back to 800, then hides its parent and destroys it.
 */
using UnityEngine;


public class ArousalCompletePopup_V3 : MonoBehaviour {

    /// <summary>
    /// 消える座標
    /// </summary>
    [SerializeField]
    const float DisappearPosX = 800f;

    /// <summary>
    /// ポップが消えるスピード
    /// </summary>
    [SerializeField]
    float disappearSpeed = 0.2f;

    /// <summary>
    /// ポップが表示されるスピード
    /// </summary>
    [SerializeField]
    float appearSpeed = 0.5f;

    /// <summary>
    /// ポップを表示させる用
    /// </summary>
    public void Appear()
    {
        //ポップの開始座標の設定
        transform.localPosition = new Vector2(DisappearPosX, 0);
        StartMove();
        return;
    }

    /// <summary>
    /// ポップを消す用
    /// </summary>
    public void Disappear()
    {
        // iTween finds destroyGameObject by its name when the tween ends, so renaming that method
        // stops the teardown.
        iTween.MoveTo(this.gameObject, iTween.Hash("x", DisappearPosX, "isLocal", true, "time", disappearSpeed, "oncomplete", "destroyGameObject"));
        return;
    }

    /// <summary>
    /// 消えた時にgameObjectを消す
    /// </summary>
    void destroyGameObject()
    {
        // Deactivating the parent hides the popup's container as well; Destroy then removes this
        // popup, so it cannot appear again.
        this.transform.parent.gameObject.SetActive(false);
        Destroy(this.gameObject);
        return;
    }

    /// <summary>
    /// ポップを表示側に移動
    /// </summary>
    void StartMove()
    {
        iTween.MoveTo(this.gameObject, iTween.Hash("x", 0, "isLocal", true, "time", appearSpeed));
        return;
    }
}
