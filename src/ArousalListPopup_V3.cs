using UnityEngine;

/// <summary>
/// 素材リストに対しての操作
/// </summary>
public class ArousalListPopup_V3 : MonoBehaviour {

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
        // Resetting to the off-screen X first gives every slide-in the same start.
        StartMove();
        return;
    }

    /// <summary>
    /// ポップを消す用
    /// </summary>
    public void Disappear()
    {
        // Same slide-out as the complete popup: the name string must match destroyGameObject for
        // the close to finish.
        iTween.MoveTo(this.gameObject, iTween.Hash("x", DisappearPosX, "isLocal", true, "time", disappearSpeed, "oncomplete", "destroyGameObject"));
        return;
    }

    /// <summary>
    /// 消えた時にgameObjectを消す
    /// </summary>
    void destroyGameObject()
    {
        // Deactivating the parent and destroying this list means a later Appear needs a new
        // instance.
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
