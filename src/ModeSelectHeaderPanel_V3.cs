/*
 * Header bar of the mode select scene. The scene manager sets its energy and money text every
 * frame. Its buttons play a sound effect, then ask the scene manager to move to the home scene or
 * back to quest information.
 */
using UnityEngine;
using UnityEngine.UI;

public class ModeSelectHeaderPanel_V3 : MonoBehaviour {
	
	[SerializeField] private Text				EN;
	[SerializeField] private Text				GP;
	[SerializeField] private ModeSelectSceneManager_V3	modeSelectSceneManager;

	public void HomeButton()
	{
		SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);
		modeSelectSceneManager.MoveSceneTo("HomeScene_V3");
	}
	public void BackButton()
	{
		SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.System_Message_Off_SE);
		modeSelectSceneManager.MoveSceneTo("QuestInformationScene_V3");
	}

	public void SetEN(string en)
	{
		EN.text = en;
	}

	public void SetGP(string bp)
	{
		GP.text = bp;
	}
}
