/*
 * Slides groups of panels off screen with iTween, then runs a callback. MovePanel moves each group
 * left, right, up or down by fixed local offsets over speed seconds, and starts a coroutine that
 * calls the callback after half that time, so SetCallbak must be called first.
 */
using UnityEngine;
using System.Collections;

public class SceneMoveManager_V3 : MonoBehaviour {
	public delegate void Callback();

	private const float MoveToX = 800f;
	private const float MoveToY = 710f;
	[SerializeField]
	private GameObject[] moveToLeftObjs;
	[SerializeField]
	private GameObject[] moveToRightObjs;
	[SerializeField]
	private GameObject[] moveToTopObjs;
	[SerializeField]
	private GameObject[] moveToBottomObjs;
	[SerializeField]
	private float speed = 1.5f;

	Callback callback;

	public void SetCallbak(Callback callback) {
		this.callback = callback;
	}

	public void MovePanel() {
		foreach(var obj in moveToLeftObjs) {
			iTween.MoveTo(obj, iTween.Hash("x", -(MoveToX), "isLocal", true, "time", speed));
		}
		foreach(var obj in moveToRightObjs) {
			iTween.MoveTo(obj, iTween.Hash("x", MoveToX, "isLocal", true, "time", speed));
		}
		foreach(var obj in moveToTopObjs) {
			iTween.MoveTo(obj, iTween.Hash("y", MoveToY, "isLocal", true, "time", speed));
		}
		foreach(var obj in moveToBottomObjs) {
			iTween.MoveTo(obj, iTween.Hash("y", -MoveToY, "isLocal", true, "time", speed));
		}
		StartCoroutine(onMoveComplete());
	}

	IEnumerator onMoveComplete() {
		yield return new WaitForSeconds(speed/2);
		// Fires at half the tween time, 0.75 s with the default speed of 1.5, while the panels are
		// still moving.
		callback();
	}
}
