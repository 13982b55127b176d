/*
 * Slides a sort popup in and out with iTween and applies the chosen sort. Appear reads the saved
 * sort for the current tab into selectKind and selectAccording and sets the toggles to match. The
 * kind and according buttons only change those fields. DecideButton sorts and then slides the
 * popup out, after which onMoveComplete deactivates the parent. CloseButton slides out without
 * sorting.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// リストシーンのソートポップアップ。選んだソートをタブごとに保存し、リストを作り直す。
/// ソートの種類は ListContent_V3.SortKind、並び順は ListContent_V3.SortAccording の番号。
/// </summary>
public class ListSortPopup_V3 : MonoBehaviour
{
	[SerializeField]
	private InformationPanel_V3 informationPanel;

	//ソートの種類ボタン(SortKind の順)と並び順ボタン(SortAccording の順)
	[SerializeField]
	private Toggle[] kindToggles;
	[SerializeField]
	private Toggle[] accordingToggles;

	[SerializeField]
	private float disappearPosX = 760f;
	[SerializeField]
	private float appearSpeed = 0.5f;
	[SerializeField]
	private float disappearSpeed = 0.2f;

	private int selectKind;
	private int selectAccording;

	public void Appear()
	{
		// Always reopens with the saved choice, so buttons pressed before a close are discarded.
		ListSortData_V3 sortData = GetSortData(SingletonMonoBehaviour<PageListPageManager>.Instance.currentType);
		selectKind = sortData.kind;
		selectAccording = sortData.Ascending;
		for (int i = 0; i < kindToggles.Length; i++)
		{
			// Exactly one toggle is on: with a saved kind of 2, only kindToggles[2] is set.
			kindToggles[i].isOn = (i == selectKind);
		}
		for (int i = 0; i < accordingToggles.Length; i++)
		{
			accordingToggles[i].isOn = (i == selectAccording);
		}
		informationPanel.SetText(informationPanel.ListScene_Text_SortPopup);
		// Starts at disappearPosX each time, so the move to x 0 always slides in from the same
		// place.
		transform.localPosition = new Vector2(disappearPosX, 0f);
		iTween.MoveTo(gameObject, iTween.Hash("x", 0, "isLocal", true, "time", appearSpeed));
	}

	public void Disappear()
	{
		SingletonMonoBehaviour<PageListPageManager>.Instance.haveFrontImage = false;
		informationPanel.SetLastText();
		// oncomplete names onMoveComplete, which iTween invokes by name, so renaming that method
		// would stop the parent being hidden.
		iTween.MoveTo(gameObject, iTween.Hash("x", disappearPosX, "isLocal", true, "time", disappearSpeed, "oncomplete", "onMoveComplete"));
	}

	void onMoveComplete()
	{
		// Deactivates the parent, so the popup's whole container is hidden.
		transform.parent.gameObject.SetActive(false);
	}

	public void KindButton(int kind)
	{
		SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.System_SE);
		selectKind = kind;
	}

	public void AccordingButton(int according)
	{
		SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.System_SE);
		selectAccording = according;
	}

	public void DecideButton()
	{
		SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);
		// manager が null なのでリストシーンのページを作り直す
		SortObject_V3.Sort(null, selectKind, selectAccording);
		Disappear();
	}

	public void CloseButton()
	{
		SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.System_Message_Off_SE);
		Disappear();
	}

	/// <summary>
	/// タブごとに保存しているソート
	/// </summary>
	public static ListSortData_V3 GetSortData(PageListTab.TABTYPE type)
	{
		// Any tab not listed here, the item tab included, falls back to the item sort data.
		switch (type)
		{
		case PageListTab.TABTYPE.MS:
			return ListSortSaveData_V3.MSSortData;
		case PageListTab.TABTYPE.CHARA:
			return ListSortSaveData_V3.CharacterSortData;
		case PageListTab.TABTYPE.ACEMS:
			return ListSortSaveData_V3.AceMSSortData;
		case PageListTab.TABTYPE.ACECHARA:
			return ListSortSaveData_V3.AceCharacterSortData;
		case PageListTab.TABTYPE.SHIP:
			return ListSortSaveData_V3.ShipSortData;
		case PageListTab.TABTYPE.OP:
			return ListSortSaveData_V3.OpSortData;
		case PageListTab.TABTYPE.CORE:
			return ListSortSaveData_V3.CoreSortData;
		default:
			return ListSortSaveData_V3.ItemSortData;
		}
	}
}
