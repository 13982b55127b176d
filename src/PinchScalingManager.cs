/*
 * Zooms a content RectTransform with a two-finger pinch once Init has run: the first two-touch
 * frame records the finger gap and the current scale, and each later frame rescales by the ratio
 * of the new gap to that first gap.
 */
using UnityEngine;

/// <summary>
/// エリアセレクトのスクロールビューを二本指のピンチで拡大縮小する
/// </summary>
public class PinchScalingManager : MonoBehaviour
{
	// 拡大縮小するcontent
	[SerializeField]
	private RectTransform content;
	[SerializeField]
	private float minScale = 0.5f;
	[SerializeField]
	private float maxScale = 1.5f;

	private bool isInit = false;
	// ピンチ開始時の指の間隔と拡大率
	private float startDistance;
	private float startScale;

	/// <summary>
	/// contentの大きさとノードの位置が決まってから呼ぶ。等倍から始める。
	/// </summary>
	public void Init()
	{
		content.localScale = Vector3.one;
		startDistance = 0;
		isInit = true;
	}

	void Update()
	{
		if (!isInit || Input.touchCount != 2)
		{
			startDistance = 0;
			return;
		}

		float distance = Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position);
		// A zero gap leaves startDistance at 0, so the next frame tries again and the division
		// below never divides by zero.
		if (startDistance <= 0)
		{
			startDistance = distance;
			startScale = content.localScale.x;
			return;
		}

		// 指の間隔が 2 倍になれば 2 倍に拡大する
		float scale = Mathf.Clamp(startScale * distance / startDistance, minScale, maxScale);
		content.localScale = new Vector3(scale, scale, 1f);
	}
}
