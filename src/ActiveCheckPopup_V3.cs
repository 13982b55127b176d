/*
 * Shows a confirmation popup that iTween slides from an off-screen x to x = 0 and back out. Init
 * stores the text and callbacks and calls Appear. OK or Cancel only records which callback to run
 * and starts the exit. That callback fires in SetActiveGameObject once the tween ends and this
 * object and its parent are inactive.
 */
using UnityEngine;
using UnityEngine.UI;

public class ActiveCheckPopup_V3 : MonoBehaviour
{
	
	public delegate void Callback();
	//ポップアップをdisappleさせる位置
	[SerializeField]
	float DisappearPosY;

	//ポップアップの速度
	[SerializeField]
	float popupSpeed = 0.50f;

	//ポップアップをdisappleさせる位置
	[SerializeField]
	float DisappearPosX = 900f;

	//説明文
	[SerializeField]
	Text information;
	
	
	Callback okButtonCallback;
	
	Callback cancelButtonCallback;

	Callback buttonCallback;
	
	//readyが終わったら、ポップアップをdisapperさせる位置に設定しておく
	public void Init(string text, Callback okButton, Callback cancelButton = null) {
		// Cleared so that a choice from an earlier showing does not fire when this one closes.
		buttonCallback = null;
		information.text = text;
		okButtonCallback = okButton;
		cancelButtonCallback = cancelButton;
		Appear ();
	}


	//確認ポップアップのOKボタンが押された時の処理
	public void OKButton() {
		if (okButtonCallback != null) {
			buttonCallback = okButtonCallback;
		}
		Disappear ();
	}
	
	//確認ポップアップのCANCELボタンが押された時の処理
	public void CancelButton() {
		if (cancelButtonCallback != null) {
			buttonCallback = cancelButtonCallback;
		}
		Disappear ();
	}

	//確認ポップアップを表示する
	public void Appear() {
		transform.parent.gameObject.SetActive (true);
		gameObject.SetActive (true);
		transform.localPosition = new Vector2 (DisappearPosX, DisappearPosY);
		//表示までの画像移動開始
		StartMove ();
	}
	
	//確認ポップアップを非表示に
	public void Disappear()
	{
		// iTween calls SetActiveGameObject by name when the tween ends, so renaming that method
		// silently drops the chosen callback.
		iTween.MoveTo(this.gameObject, iTween.Hash("x", DisappearPosX, "isLocal", true, "time", popupSpeed, "oncomplete", "SetActiveGameObject"));
		
	}
	
	//完全にdisappearしたら、見えないところに置いて、Active設定を切るようにしておく
	void SetActiveGameObject() {
		transform.parent.gameObject.SetActive (false);
		gameObject.SetActive (false);
		if (buttonCallback != null) {
			buttonCallback();
		}
	}

	private void StartMove()
	{
		iTween.MoveTo(this.gameObject, iTween.Hash("x", 0, "isLocal", true, "time", popupSpeed));
	}
}
