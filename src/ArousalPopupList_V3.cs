/*
 * Slides an item popup in from the right and back out, with on and off sound effects. Appear snaps
 * it to the hidden position and tweens local x to 0. Disappear tweens x back, then deactivates the
 * parent and also returns the target image to its earlier step.
 */
using UnityEngine;

public class ArousalPopupList_V3 : MonoBehaviour {
	/// <summary>
	/// 右へ消えるときの座標
	/// </summary>
	[SerializeField]
	private float DisappearPosX = 760f;

	/// <summary>
	/// 下へ消えるときの座標
	/// </summary>
	[SerializeField]
	private float DisappearPosY;

	/// <summary>
	/// 対象画像
	/// </summary>
	[SerializeField]
	private ArousalTargetImageButton_V3 targetButton;

	/// <summary>
	/// 消えるときのスピード
	/// </summary>
	[SerializeField]
	private float disappearSpeed = 0.2f;

	/// <summary>
	/// 表示時のスピード
	/// </summary>
	[SerializeField]
	private float appearSpeed = 0.5f;

	/// <summary>
	/// アイテム画面表示させる
	/// </summary>
	public void Appear() {
		// Y is set only here, since both tweens move x alone.
		transform.localPosition = new Vector2( DisappearPosX, DisappearPosY );
		StartMove();
	}

	/// <summary>
	/// アイテム画面を消す
	/// </summary>
	public void Disappear() {
		SingletonMonoBehaviour< SoundManager_V3 >.Instance.PlaySE( SingletonMonoBehaviour< SoundManager_V3 >.Instance.System_Message_Off_SE );
		// iTween calls HideGameObject by name when the tween ends, so renaming that method breaks
		// hiding.
		iTween.MoveTo( gameObject, iTween.Hash(
			"x", DisappearPosX,
			"isLocal", true,
			"time", disappearSpeed,
			"oncomplete", "HideGameObject" ) );

		// 対象画像を元のサイズに戻す
		if ( targetButton != null ) {
			targetButton.StepBackSeaquence();
		}
	}

	/// <summary>
	/// アクティブ操作
	/// アイテム画面を消す
	/// </summary>
	private void HideGameObject() {
		transform.parent.gameObject.SetActive( false );
	}

	/// <summary>
	/// アイテム画面表示させる
	/// </summary>
	private void StartMove() {
		SingletonMonoBehaviour< SoundManager_V3 >.Instance.PlaySE( SingletonMonoBehaviour< SoundManager_V3 >.Instance.System_Message_On_SE );
		// Reactivates the parent that HideGameObject switched off.
		transform.parent.gameObject.SetActive( true );

		iTween.MoveTo( gameObject, iTween.Hash(
			"x", 0,
			"isLocal", true,
			"time", appearSpeed
			) );
	}
}
