/*
 * Switches the step-up list popup between its MS and Character tabs. A switch tells the series
 * filter which list is shown, points the popup's scroll view at that type, greys out the other tab
 * buttons and re-sorts. Init opens the MS tab without touching the filter or sort. currentTab
 * makes pressing the active tab do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class StepUpListPopupTabView_V3 : MonoBehaviour
{

	[SerializeField]
	StepUpListPopup_V3 stepUpListPopup;

	[SerializeField]
	GameObject[] tabButtons;//TABのボタン&TEXT

	[SerializeField]
	ListSeriesFilter_V3 setiesFilter;

	[SerializeField]
	StepUpSceneManager_V3.StepUpType currentTab = StepUpSceneManager_V3.StepUpType.NONE;
	public StepUpSceneManager_V3.StepUpType GetCurrent()
	{
		return currentTab;
	}

	/// <summary>
	/// Setting NONE makes the next tab call for either tab run its switch again.
	/// </summary>
	public void ResetTabStatus()
	{
		currentTab = StepUpSceneManager_V3.StepUpType.NONE;
	}

	/// <summary>
	/// Anything but Unit, NONE included, reads as "Character".
	/// </summary>
	public string GetCurrentString()
	{
		return currentTab == StepUpSceneManager_V3.StepUpType.Unit ? "MS" : "Character";
	}

	public void Init()
	{
		SetScrollViewToUnit();
	}

	public void TabButton(int kind)
	{
		SoundManager_V3.Instance.PlaySE(SoundManager_V3.Instance.System_SE);

		// kind is cast straight to the enum, so a button's int must equal the Unit or Character
		// value; any other value does nothing.
		switch ((StepUpSceneManager_V3.StepUpType)kind)
		{
		case StepUpSceneManager_V3.StepUpType.Unit:
			if (currentTab != StepUpSceneManager_V3.StepUpType.Unit)
			{
				setiesFilter.ListTabCheck("MS");
				SetScrollViewToUnit();
				stepUpListPopup.CurrentSort();
			}
			break;
		case StepUpSceneManager_V3.StepUpType.Character:
			if (currentTab != StepUpSceneManager_V3.StepUpType.Character)
			{
				setiesFilter.ListTabCheck("Character");
				SetScrollViewToCharacter();
				stepUpListPopup.CurrentSort();
			}
			break;
		}
	}

	public void TabButtonNoSound(int kind)
	{
		switch ((StepUpSceneManager_V3.StepUpType)kind)
		{
		case StepUpSceneManager_V3.StepUpType.Unit:
			if (currentTab != StepUpSceneManager_V3.StepUpType.Unit)
			{
				setiesFilter.ListTabCheck("MS");
				SetScrollViewToUnit();
				stepUpListPopup.CurrentSort();
			}
			break;
		case StepUpSceneManager_V3.StepUpType.Character:
			if (currentTab != StepUpSceneManager_V3.StepUpType.Character)
			{
				setiesFilter.ListTabCheck("Character");
				SetScrollViewToCharacter();
				stepUpListPopup.CurrentSort();
			}
			break;
		}
	}


	public void SetScrollViewToUnit()
	{
		stepUpListPopup.SetScrollViewTo(StepUpSceneManager_V3.StepUpType.Unit);
		updateTabView(StepUpSceneManager_V3.StepUpType.Unit);
		
	}

	public void SetScrollViewToCharacter()
	{
		stepUpListPopup.SetScrollViewTo(StepUpSceneManager_V3.StepUpType.Character);
		updateTabView(StepUpSceneManager_V3.StepUpType.Character);
		
	}

	public void updateTabView(StepUpSceneManager_V3.StepUpType type)
	{
		// Buttons are matched to types by array index, so tabButtons must follow the enum order:
		// the index equal to (int)type turns white, every other turns gray.
		for (int i = 0; i < tabButtons.Length; ++i)
		{
			if (i != (int)type)
			{
				tabButtons[i].transform.FindChild("Bg").GetComponent<Image>().color = Color.gray;
				tabButtons[i].transform.FindChild("Text").GetComponent<Image>().color = Color.gray;
			}
			else
			{
				tabButtons[i].transform.FindChild("Bg").GetComponent<Image>().color = Color.white;
				tabButtons[i].transform.FindChild("Text").GetComponent<Image>().color = Color.white;
				
			}
		}
		
		// Recorded here, not in the tab handlers, so Init and both SetScrollView methods also keep
		// it current.
		currentTab = type;
	}
}
