/*
 * Shows an error popup that iTween slides from DisappearPosX to x = 0 over appearSpeed. When
 * Disappear is called, the popup slides back out over disappearSpeed, then it is destroyed and its
 * parent deactivated. OK and Cancel only invoke their stored callbacks, and neither hides the
 * popup itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class CommonErrorPopup_V3 : MonoBehaviour
{
	//ポップアップのノックバック速度
	[SerializeField]
	float disappearSpeed = 0.2f;
	//ポップアップの速度
	[SerializeField]
	float appearSpeed = 0.5f;
	
	//ポップアップをdisappleさせる位置
	[SerializeField]
	float DisappearPosX = 760f;
	
	//説明文
	[SerializeField]
	Text information;

    public delegate void Callback();

    Callback okButtonCallback;

    Callback cancelButtonCallback;

    //確認ポップアップのOKボタンが押された時の処理
    public void OKButton()
    {
        if (okButtonCallback != null)
        {
            okButtonCallback();
        }
    }

    //確認ポップアップのCANCELボタンが押された時の処理
    public void CancelButton()
    {
        if (cancelButtonCallback != null)
        {
            cancelButtonCallback();
        }
    }

    //readyが終わったら、ポップアップをdisapperさせる位置に設定しておく
    public void Init(string text, Callback okButton, Callback cancelButton) 
    {
        information.text = text;
        okButtonCallback = okButton;
        cancelButtonCallback = cancelButton;
        Appear();
    }

	//readyが終わったら、ポップアップをdisapperさせる位置に設定しておく
	public void Init(string text) 
	{
		information.text = text;
		Appear();
	}
	
	//確認ポップアップを表示する
	public void Appear() {
        // y is pinned to 0 and z becomes 0 from the Vector2; StartMove then tweens only x.
        transform.localPosition = new Vector2 (DisappearPosX, 0);
		//表示までの画像移動開始
		StartMove ();
	}

	//確認ポップアップを非表示に
	public void Disappear()
	{
		// iTween calls destroyGameObject by name on completion, so the popup is destroyed when
		// this tween ends and cannot be shown again.
		iTween.MoveTo(this.gameObject, iTween.Hash("x", DisappearPosX, "isLocal", true, "time", disappearSpeed, "oncomplete", "destroyGameObject"));
	}

    //OKボタン用SE
    public void ConfirmSound()
    {
        if (SingletonMonoBehaviour<SoundManager_V3>.Instance != null)
        {
            SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);
        }
    }

    //CANCELボタン用SE
    public void MessageOffSound()
    {
        if (SingletonMonoBehaviour<SoundManager_V3>.Instance != null)
        {
            SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.System_Message_Off_SE);
        }
    }

	void destroyGameObject() {
		transform.parent.gameObject.SetActive (false);
		Destroy (this.gameObject);
	}
	
	private void StartMove()
	{
		iTween.MoveTo(this.gameObject, iTween.Hash("x", 0, "isLocal", true, "time", appearSpeed));
	}
}
