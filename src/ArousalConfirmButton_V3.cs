/*
 * On confirm, plays the confirm sound, then activates the status popup for material selection and
 * calls its Appear.
 */
using UnityEngine;

public class ArousalConfirmButton_V3 : MonoBehaviour {

    [SerializeField]
    private ArousalStatusPopup_V3 statusPopup = null;   //素材選択時のポップアップ

    //素材選択時の確認ボタンを押下時に呼び出されるメソッド
    public void OnClick()
    {
        SoundManager_V3.Instance.PlaySE(SoundManager_V3.Instance.Confirm_SE);
        statusPopup.gameObject.SetActive(true);
        statusPopup.Appear();
        return;
    }
}
