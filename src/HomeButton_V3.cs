/*
 * Home screen navigation buttons that also move their own transform to a fixed place in the
 * parent's child order when pressed. Each scene handler plays the confirm sound effect and asks
 * HomeSceneManager_V3 to load a named scene. The quest and development handlers also step the
 * tutorial forward, and the two step-up handlers set StepUpSceneManager_V3's static tab.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class HomeButton_V3 : MonoBehaviour, IPointerDownHandler, IEventSystemHandler
{
	/// <summary>
	/// This is the child position the button moves to on press; in Unity UI, later siblings draw
	/// over earlier ones, so this changes which sibling overlaps which.
	/// </summary>
	private const int index = 8;

	[SerializeField]
	private HomeSceneManager_V3 homeSceneManager;

	public void OnPointerDown(PointerEventData ped)
	{
		base.transform.SetSiblingIndex(index);
	}

	public void QuestSelectScene()
	{
		SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);
		// Unlike HomeButtonPanel_V3.ToQuestSelectScene, this path also shows the tutorial mask
		// after moving the step from HOME_SELECT to SCENARIO_SELECT.
		if (TutorialProcessController_V3.INSTANCE != null && TutorialProcessController_V3.INSTANCE.progress == TutorialProcessController_V3.TutorialProgress.HOME_SELECT)
		{
			TutorialProcessController_V3.INSTANCE.progress = TutorialProcessController_V3.TutorialProgress.SCENARIO_SELECT;
			TutorialProcessController_V3.INSTANCE.ShowTutorialMask();
		}
		homeSceneManager.MoveSceneTo("QuestSelectScene_V3");
	}

	public void EditScene()
	{
		SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);
		homeSceneManager.MoveSceneTo("EditScene_V3");
	}

	public void StepUpScene()
	{
		SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);
		homeSceneManager.MoveSceneTo("StepUpScene_V3");
		StepUpSceneManager_V3.CurrentTabType = StepUpSceneManager_V3.StepUpTabType.StepUp;
	}

	public void ArousalScene()
	{
		SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);
		homeSceneManager.MoveSceneTo("StepUpScene_V3");
		StepUpSceneManager_V3.CurrentTabType = StepUpSceneManager_V3.StepUpTabType.Arousal;
	}

	public void DevelopScene()
	{
		// Here the tutorial step is advanced before the sound plays. It only moves from
		// DEVELOPMENT_SELECT to DEVELOPMENT_MS_SELECT, and is left alone at any other step or when
		// there is no tutorial instance.
		if (TutorialProcessController_V3.INSTANCE != null && TutorialProcessController_V3.INSTANCE.progress == TutorialProcessController_V3.TutorialProgress.DEVELOPMENT_SELECT)
		{
			TutorialProcessController_V3.INSTANCE.progress = TutorialProcessController_V3.TutorialProgress.DEVELOPMENT_MS_SELECT;
		}
		SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);
		homeSceneManager.MoveSceneTo("DevelopmentScene_V3");
	}

	public void JunkScene()
	{
		SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);
		homeSceneManager.MoveSceneTo("JunkScene_V3");
	}

	public void ReStrengthenScene()
	{
		SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);
		homeSceneManager.MoveSceneTo("ReStrengthenScene_V3");
	}
}
