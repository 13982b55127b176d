/*
 * Slides a popup in from the right and back out with iTween, turning its parent on before the
 * slide-in and off after the slide-out.
 */
using UnityEngine;

using PrilaLio;

public class DevelopStatusPopup_V3 : MonoBehaviour {

	//ポップアップ先
	[SerializeField] const float DisappearPosX = 800f;
	//移動速度
	[SerializeField] float disappearSpeed = 0.2f;
	[SerializeField] float appearSpeed = 0.5f;

	public void Appear ()
	{
		gameObject.transform.parent.gameObject.SetActive (true);

		//表示開始位置
		gameObject.transform.localPosition = new Vector2 (DisappearPosX, 0);

		// The start position is set first, so the tween runs from x 800 to 0.
		this.StartMove ();
	}

	public void Disappear ()
	{
		//右に消える
		iTween.MoveTo (gameObject, iTween.Hash ("x", DisappearPosX, "isLocal", true, "time", disappearSpeed, "oncomplete", "destroyGameObject"));
	}

	/// <summary>
	/// iTween calls this by name as oncomplete, so renaming it leaves the parent shown. It
	/// deactivates the parent rather than destroying it.
	/// </summary>
	private void destroyGameObject ()
	{
		gameObject.transform.parent.gameObject.SetActive (false);
	}

	/// <summary>
	/// 移動を開始する
	/// </summary>
	private void StartMove ()
	{
		iTween.MoveTo (gameObject, iTween.Hash ("x", 0, "isLocal", true, "time", appearSpeed));
	}
}
