/*
 * Sort and series filter popup shared by the list scene and the edit scene. Init reads the current
 * tab's stored sort, turns on the matching buttons and tracks later choices in selectKind and
 * selectAccording. DecideButton passes those choices and the chosen series to the active scene's
 * page manager through SortObject_V3, then slides the popup out. ChangeSP must be called before
 * Init, or the list scene's data is used.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ソートとシリーズフィルターのポップアップ。リストシーンではリストのページを、
/// 編成シーン(ChangeSP の後)では編成のページを作り直す。
/// </summary>
public class SortFilterPopup_V3 : MonoBehaviour
{
	//[0] ソート・フィルター画面、[1] シリーズ選択画面
	[SerializeField]
	private GameObject[] views;

	//ボタン列 0 ソートの種類(ListContent_V3.SortKind の順)、1 並び順(ListContent_V3.SortAccording の順)
	[SerializeField]
	private SortFilterList_V3 sortFilterList;

	[SerializeField]
	private ListSeriesFilter_V3 seriesFilter;

	[SerializeField]
	private InformationPanel_V3 informationPanel;

	[SerializeField]
	private float disappearPosX = 760f;
	[SerializeField]
	private float appearSpeed = 0.5f;
	[SerializeField]
	private float disappearSpeed = 0.2f;

	//編成シーンで使う
	private bool isEdit = false;

	/// <summary>
	/// These are the button indices chosen in the two rows. Init seeds them from the stored sort;
	/// for example, kind 2 turns on only button 2 of row 0.
	/// </summary>
	private int selectKind;
	private int selectAccording;

	/// <summary>
	/// 編成シーンのページに切り替える
	/// </summary>
	public void ChangeSP()
	{
		// Nothing in this class clears this again.
		isEdit = true;
	}

	/// <summary>
	/// 今のタブのソートとシリーズを出す
	/// </summary>
	public void Init()
	{
		ListSortData_V3 sortData = getSortData();
		selectKind = sortData.kind;
		selectAccording = sortData.Ascending;

		List<bool> kindOn = new List<bool>();
		for (int i = 0; i < sortFilterList.getButtonCount(0); i++)
		{
			kindOn.Add(i == selectKind);
		}
		List<bool> accordingOn = new List<bool>();
		for (int i = 0; i < sortFilterList.getButtonCount(1); i++)
		{
			accordingOn.Add(i == selectAccording);
		}
		int se = SingletonMonoBehaviour<SoundManager_V3>.Instance.System_SE;
		// Only a press that turns a button on changes the choice; turning one off keeps the last
		// index.
		sortFilterList.SetButtonAction(0, true, (id, set) => { if (set) selectKind = id; }, kindOn, se, 0);
		sortFilterList.SetButtonAction(1, true, (id, set) => { if (set) selectAccording = id; }, accordingOn, se, 0);

		// The series view is prepared for the current tab, and the popup opens on the sort view.
		seriesFilter.ListTabCheck(getTabName());
		ChangeView(0);
	}

	public void Appear()
	{
		informationPanel.SetText(informationPanel.ListScene_Text_SortPopup);
		// Starts off screen at disappearPosX and slides to local x 0 over appearSpeed seconds.
		transform.localPosition = new Vector2(disappearPosX, 0f);
		iTween.MoveTo(gameObject, iTween.Hash("x", 0, "isLocal", true, "time", appearSpeed));
	}

	public void Disappear()
	{
		// Tells the active scene's page manager that the popup no longer covers it.
		if (isEdit)
		{
			SingletonMonoBehaviour<EditPageManager>.Instance.haveFrontImage = false;
		}
		else
		{
			SingletonMonoBehaviour<PageListPageManager>.Instance.haveFrontImage = false;
		}
		informationPanel.SetLastText();
		// iTween calls onMoveComplete when the slide ends, and that hides the parent object, not
		// just this popup.
		iTween.MoveTo(gameObject, iTween.Hash("x", disappearPosX, "isLocal", true, "time", disappearSpeed, "oncomplete", "onMoveComplete"));
	}

	void onMoveComplete()
	{
		transform.parent.gameObject.SetActive(false);
	}

	/// <summary>
	/// 0 ソート・フィルター画面、1 シリーズ選択画面
	/// </summary>
	public void ChangeView(int index)
	{
		for (int i = 0; i < views.Length; i++)
		{
			views[i].SetActive(i == index);
		}
	}

	public void SeriesButton()
	{
		SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.System_SE);
		ChangeView(1);
	}

	/// <summary>
	/// シリーズフィルターとソートを反映してページを作り直す
	/// </summary>
	public void DecideButton()
	{
		SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);
		// The series number is stored on the page manager before sorting, so it is in place when
		// the pages are rebuilt.
		int series = seriesFilter.SeriesFilterNumber(getTabName());
		if (isEdit)
		{
			SingletonMonoBehaviour<EditPageManager>.Instance.seriesFilterNum = series;
			SortObject_V3.Sort(SingletonMonoBehaviour<EditPageManager>.Instance, selectKind, selectAccording);
		}
		else
		{
			SingletonMonoBehaviour<PageListPageManager>.Instance.seriesFilterNum = series;
			// The list scene sorts with null in place of a manager, while the edit scene passes
			// EditPageManager.
			SortObject_V3.Sort(null, selectKind, selectAccording);
		}
		Disappear();
	}

	public void CloseButton()
	{
		SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.System_Message_Off_SE);
		Disappear();
	}

	private ListSortData_V3 getSortData()
	{
		// The stored sort for the tab comes from the list popup or the edit popup depending on
		// isEdit.
		if (!isEdit)
		{
			return ListSortPopup_V3.GetSortData(SingletonMonoBehaviour<PageListPageManager>.Instance.currentType);
		}
		return EditListSortPopup_V3.GetSortData(SingletonMonoBehaviour<EditPageManager>.Instance.currentType);
	}

	/// <summary>
	/// ListSeriesFilter_V3 がタブを見分ける名前
	/// </summary>
	private string getTabName()
	{
		// Both tables map matching tabs to the same names, so the series filter gets the same key
		// in either scene. Any type not listed falls back to "Item".
		if (isEdit)
		{
			switch (SingletonMonoBehaviour<EditPageManager>.Instance.currentType)
			{
			case EditPageManager.EDITPAGETYPE.UNIT: return "MS";
			case EditPageManager.EDITPAGETYPE.CHARA: return "Character";
			case EditPageManager.EDITPAGETYPE.ACEUNIT: return "AceMS";
			case EditPageManager.EDITPAGETYPE.ACECHARA: return "AceCharacter";
			case EditPageManager.EDITPAGETYPE.SHIP: return "Ship";
			case EditPageManager.EDITPAGETYPE.OP: return "OP";
			default: return "Item";
			}
		}
		switch (SingletonMonoBehaviour<PageListPageManager>.Instance.currentType)
		{
		case PageListTab.TABTYPE.MS: return "MS";
		case PageListTab.TABTYPE.CHARA: return "Character";
		case PageListTab.TABTYPE.ACEMS: return "AceMS";
		case PageListTab.TABTYPE.ACECHARA: return "AceCharacter";
		case PageListTab.TABTYPE.SHIP: return "Ship";
		case PageListTab.TABTYPE.OP: return "OP";
		default: return "Item";
		}
	}
}
