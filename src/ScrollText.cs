/*
 * Scrolls a text element horizontally across a panel in an endless linear iTween loop, restarting
 * the scroll each time the component is enabled.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// スクロール文字
/// </summary>
public class ScrollText : MonoBehaviour {
	// スクロールする文
	[SerializeField] private Text informationText;

	// アクティブになるパネル
	[SerializeField] private RectTransform panel;

	// テキストのスピード
	[SerializeField] private float textSpeed = 150f;

	void OnEnable() {
		if( informationText != null ) {
			// Tween止める
			iTween.Stop( informationText.gameObject );
			// The coroutine is started by its name string, so renaming the method requires
			// changing this string too.
			StartCoroutine( "UpdateTweenAnimetion" );
		}
	}

	private IEnumerator UpdateTweenAnimetion() {
		// テキスト位置確定のため
		yield return null;

		// 最後にテキストが表示されるようにする
		float toPosX = (panel.rect.width / 2f) + informationText.rectTransform.sizeDelta.x;
		informationText.rectTransform.localPosition = new Vector3( panel.rect.width / 2f
		                                                         , informationText.rectTransform.localPosition.y
		                                                         , informationText.rectTransform.localPosition.z
		);
		// With iTween's speed option the duration grows with distance, so longer text takes longer
		// per loop.
		iTween.MoveTo( informationText.gameObject
		             , iTween.Hash( "x", -toPosX
		                         , "isLocal", true
		                         , "speed", textSpeed
		                         , "easeType", iTween.EaseType.linear
		                         , "loopType", iTween.LoopType.loop
		                         )
		);
	}
}
