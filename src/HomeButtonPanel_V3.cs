/*
 * Handles the home screen's button panel. Each public handler plays the confirm sound effect from
 * the SoundManager_V3 singleton and then asks the serialized HomeSceneManager_V3 to move to a
 * named scene. Two kinds of handler also write shared state around the move: the quest handler
 * advances the tutorial step, and the two step-up handlers set the static tab that
 * StepUpSceneManager_V3 exposes. SetEN and SetBP push caller-formatted strings into two text
 * labels.
 */
using UnityEngine;
using UnityEngine.UI;

public class HomeButtonPanel_V3 : MonoBehaviour
{
	[SerializeField]
	private HomeSceneManager_V3 homeSceneManager;

	[SerializeField]
	private Text EN;

	[SerializeField]
	private Text BP;

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void BattleSelectButton()
	{
		SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);
		homeSceneManager.MoveSceneTo("AreaSelectScene_V3");
	}

	public void ToQuestSelectScene()
	{
		SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);
		// Advances the tutorial only when an instance exists and it sits exactly at HOME_SELECT;
		// at any other step, or with no tutorial instance, only the scene change happens.
		if (TutorialProcessController_V3.INSTANCE != null && TutorialProcessController_V3.INSTANCE.progress == TutorialProcessController_V3.TutorialProgress.HOME_SELECT)
		{
			TutorialProcessController_V3.INSTANCE.progress = TutorialProcessController_V3.TutorialProgress.SCENARIO_SELECT;
		}
		homeSceneManager.MoveSceneTo("QuestSelectScene_V3");
	}

	public void EditButton()
	{
		SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);
		homeSceneManager.MoveSceneTo("EditScene_V3");
	}

	public void StepUpButton()
	{
		SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);
		homeSceneManager.MoveSceneTo("StepUpScene_V3");
		// StepUpButton and ArousalButton open the same scene and differ only in this static tab
		// value, which is written after MoveSceneTo has been called.
		StepUpSceneManager_V3.CurrentTabType = StepUpSceneManager_V3.StepUpTabType.StepUp;
	}

	public void ArousalButton()
	{
		SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);
		homeSceneManager.MoveSceneTo("StepUpScene_V3");
		StepUpSceneManager_V3.CurrentTabType = StepUpSceneManager_V3.StepUpTabType.Arousal;
	}

	public void DevelopButton()
	{
		SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);
		homeSceneManager.MoveSceneTo("DevelopmentScene_V3");
	}

	public void ListButton()
	{
		SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);
		homeSceneManager.MoveSceneTo("ListScene_V3");
	}

	public void SetEN(string en)
	{
		EN.text = en;
	}

	public void SetBP(string bp)
	{
		BP.text = bp;
	}
}
