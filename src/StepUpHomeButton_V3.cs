/*
 * On click, plays the confirm sound when a sound manager exists, then moves to the home scene.
 */
using UnityEngine;

public class StepUpHomeButton_V3 : MonoBehaviour
{

	[SerializeField]
	StepUpSceneManager_V3 stepUpManager;

	public void OnClick()
	{
		if (SoundManager_V3.Instance != null) SoundManager_V3.Instance.PlaySE(SoundManager_V3.Instance.Confirm_SE);


		stepUpManager.MoveSceneTo("HomeScene_V3");
	}
}
