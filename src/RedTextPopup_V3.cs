/*
 * Shows a message popup with a normal and a red text line that slides in from the side and back
 * out using iTween. Init fills the text and calls Appear, which plays a sound, activates the
 * parent, places the popup at DisappearPosX and tweens it to x 0. Disappear tweens it back, and
 * when that tween completes the parent is deactivated and the popup destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

public class RedTextPopup_V3 : MonoBehaviour {

	[SerializeField]
	private Text information;
	[SerializeField]
	private Text redInformation;
	[SerializeField]
	private float disappearSpeed =0.2f;
	[SerializeField]
	private float appearSpeed=0.5f;
	[SerializeField]
	private float DisappearPosX =760f;
	public void OKButton() {
		Disappear();
		if(GameObject.Find("ListScrollView")!=null){
			EditPopupList_V3 data; 
			// The OK button also closes an EditPopupList_V3 on ListScrollView when that object and
			// component exist.
			if((data=GameObject.Find("ListScrollView").GetComponent<EditPopupList_V3>())!=null){
				data.Disappear();
			}
		}
	}
	/// <summary>
	///初期化
	/// </summary>
	/// <param name="text">Text.</param>
	/// <param name="redtext">Redtext.</param>
	public void Init(string text,string redtext) {
		information.text=text;
		redInformation.text=redtext;
		Appear();
	}
	/// <summary>
	///初期化
	/// </summary>
	/// <param name="text">Text.</param>
	public void Init(string text){
		information.text=text;
		Appear();
	}
	/// <summary>
	/// アピアー
	/// </summary>
	public void Appear(){
		if(SingletonMonoBehaviour<SoundManager_V3>.Instance!=null){
			SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.System_Message_On_SE);
		}
		transform.parent.gameObject.SetActive(true);
		transform.localPosition=new Vector2(DisappearPosX, 0f);
		StartMove ();
	}
	/// <summary>
	/// ディスアピアー
	/// </summary>
	public void Disappear(){
		if(SingletonMonoBehaviour<SoundManager_V3>.Instance!=null){
			SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.System_Message_Off_SE);
		}
		// iTween calls destroyGameObject by name when the move ends, so renaming that method
		// breaks the close.
		iTween.MoveTo(gameObject, iTween.Hash("x",DisappearPosX,"isLocal", true ,"time", disappearSpeed,"oncomplete", "destroyGameObject"));
	}
	private void destroyGameObject() {
		transform.parent.gameObject.SetActive(false);
		Destroy( gameObject );
	}
	private void StartMove(){
		iTween.MoveTo(gameObject, iTween.Hash("x",0,"isLocal", true ,"time", appearSpeed));
	}
}
