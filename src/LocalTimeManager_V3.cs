/*
 * Tracks seconds elapsed since the last TimerStart call, measured from level load and refreshed
 * every frame.
 */
using UnityEngine;

public class LocalTimeManager_V3 : MonoBehaviour {

	public static float localTime;

	private static float startTime = 0;

	public static void TimerStart () {
		startTime = Time.timeSinceLevelLoad;
		localTime = 0.0f;
	}

	void Update () {
		localTime= Time.timeSinceLevelLoad - startTime;
	}

}
