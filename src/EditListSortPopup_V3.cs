/*
 * Sort popup for a list: Appear loads the current sort into selectKind and selectAccording and
 * slides the panel in, KindButton and AccordingButton change only that pending choice, and
 * DecideButton applies it through SelectSort before sliding out. Which saved ListSortData_V3 is
 * current depends on whether an EditPageManager instance exists: with one, its currentType picks
 * the data and SortObject_V3.Sort does the work; without one, listMember (set by init) picks the
 * data and the popup reorders the icons under content itself.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 編成などのリストのソートポップアップ。
/// 編成シーン(EditPageManager がある)ではページを作り直し、それ以外ではスクロールのアイコンを並べ替える。
/// ソートの種類は ListContent_V3.SortKind、並び順は ListContent_V3.SortAccording の番号。
/// </summary>
public class EditListSortPopup_V3 : MonoBehaviour
{
	//並べ替えるアイコンの親
	[SerializeField]
	protected Transform content;

	//[0] ソートの種類、[1] 並び順の表示
	[SerializeField]
	private Image[] sortTitles;
	/// <summary>
	/// Indexed directly by the kind number.
	/// </summary>
	[SerializeField]
	private Sprite[] sortKindSp;
	/// <summary>
	/// Indexed directly by the Ascending value of the sort data.
	/// </summary>
	[SerializeField]
	private Sprite[] sortAccordingSp;

	/// <summary>
	/// Local x the panel slides in from and back out to; the visible position is x 0.
	/// </summary>
	[SerializeField]
	private float disappearPosX = 760f;
	[SerializeField]
	private float appearSpeed = 0.5f;
	[SerializeField]
	private float disappearSpeed = 0.2f;

	//表示しているリスト
	protected EditListScroll_V3.ListMember listMember;

	//ポップアップで選んでいるソート
	private int selectKind;
	/// <summary>
	/// Pending choice; it becomes the real sort only in DecideButton.
	/// </summary>
	private int selectAccording;

	/// <summary>
	/// 表示するリストが変わった時に呼ぶ
	/// </summary>
	public void init(EditListScroll_V3.ListMember member)
	{
		listMember = member;
		SetCurrentSortTitle();
	}

	/// <summary>
	/// ソートして、選んだソートを覚えておく
	/// </summary>
	public void SelectSort(int kind, int according)
	{
		// With an edit page open, the page rebuilds its own list and content is not touched here.
		if (SingletonMonoBehaviour<EditPageManager>.Instance != null)
		{
			SortObject_V3.Sort(SingletonMonoBehaviour<EditPageManager>.Instance, kind, according);
		}
		else
		{
			// Without an edit page, the choice goes into the sort data picked by listMember and
			// the icons under content are reordered in place.
			ListSortData_V3 sortData = GetSortData(listMember);
			sortData.kind = kind;
			sortData.Ascending = according;
			SortIcons(content, kind, according);
		}
		// Runs after either branch, so the title always shows the sort data that
		// GetCurrentSortData picks.
		SetCurrentSortTitle();
	}

	/// <summary>
	/// 今のソートをタイトルに出す
	/// </summary>
	public void SetCurrentSortTitle()
	{
		ListSortData_V3 sortData = GetCurrentSortData();
		// No range check: kind and Ascending must stay within the lengths of the two sprite
		// arrays.
		sortTitles[0].sprite = sortKindSp[sortData.kind];
		sortTitles[1].sprite = sortAccordingSp[sortData.Ascending];
	}

	public void Appear()
	{
		ListSortData_V3 sortData = GetCurrentSortData();
		selectKind = sortData.kind;
		selectAccording = sortData.Ascending;
		SetInformation(true);
		// Reset to the off-screen x each time so the slide-in always covers the full distance.
		transform.localPosition = new Vector2(disappearPosX, 0f);
		iTween.MoveTo(gameObject, iTween.Hash("x", 0, "isLocal", true, "time", appearSpeed));
	}

	public void Disappear()
	{
		SetInformation(false);
		// 完了時のメソッドは名前で呼ばれる
		iTween.MoveTo(gameObject, iTween.Hash("x", disappearPosX, "isLocal", true, "time", disappearSpeed, "oncomplete", "disappearComplete"));
	}

	private void disappearComplete()
	{
		// Hides the parent object, so the whole popup root closes once the slide-out ends.
		transform.parent.gameObject.SetActive(false);
	}

	public void KindButton(int kind)
	{
		SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.System_SE);
		// Nothing is sorted yet; CloseButton would discard this choice.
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
		// The sort is applied before the slide-out starts.
		SelectSort(selectKind, selectAccording);
		Disappear();
	}

	public void CloseButton()
	{
		SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.System_Message_Off_SE);
		// The pending choice is dropped; the next Appear reloads it from the saved data.
		Disappear();
	}

	/// <summary>
	/// 案内パネルをソートの説明(true)かリストの説明(false)にする
	/// </summary>
	protected virtual void SetInformation(bool activeFlg)
	{
		// Searches this object and its parents; with no scroll found the panel text stays as it
		// is.
		EditListScroll_V3 scroll = GetComponentInParent<EditListScroll_V3>();
		if (scroll != null)
		{
			scroll.InfomationSortText(activeFlg);
		}
	}

	private ListSortData_V3 GetCurrentSortData()
	{
		EditPageManager manager = SingletonMonoBehaviour<EditPageManager>.Instance;
		if (manager == null)
		{
			return GetSortData(listMember);
		}
		// With a manager present, listMember is ignored.
		return GetSortData(manager.currentType);
	}

	/// <summary>
	/// 編成のページの種類ごとに保存しているソート
	/// </summary>
	public static ListSortData_V3 GetSortData(EditPageManager.EDITPAGETYPE type)
	{
		switch (type)
		{
		case EditPageManager.EDITPAGETYPE.UNIT:
			return ListSortSaveData_V3.MSSortData;
		case EditPageManager.EDITPAGETYPE.CHARA:
			return ListSortSaveData_V3.CharacterSortData;
		case EditPageManager.EDITPAGETYPE.ACEUNIT:
			return ListSortSaveData_V3.AceMSSortData;
		case EditPageManager.EDITPAGETYPE.ACECHARA:
			return ListSortSaveData_V3.AceCharacterSortData;
		case EditPageManager.EDITPAGETYPE.SHIP:
			return ListSortSaveData_V3.ShipSortData;
		case EditPageManager.EDITPAGETYPE.OP:
			return ListSortSaveData_V3.OpSortData;
		// Any page type not listed above falls back to the item sort data.
		default:
			return ListSortSaveData_V3.ItemSortData;
		}
	}

	/// <summary>
	/// リストごとに保存しているソート
	/// </summary>
	public static ListSortData_V3 GetSortData(EditListScroll_V3.ListMember member)
	{
		switch (member)
		{
		case EditListScroll_V3.ListMember.Unit:
			return ListSortSaveData_V3.MSSortData;
		case EditListScroll_V3.ListMember.Char:
			return ListSortSaveData_V3.CharacterSortData;
		case EditListScroll_V3.ListMember.AceUnit:
			return ListSortSaveData_V3.AceMSSortData;
		case EditListScroll_V3.ListMember.AceChar:
			return ListSortSaveData_V3.AceCharacterSortData;
		case EditListScroll_V3.ListMember.WarShip:
			return ListSortSaveData_V3.ShipSortData;
		case EditListScroll_V3.ListMember.OP:
			return ListSortSaveData_V3.OpSortData;
		// Any list not listed above falls back to the item sort data.
		default:
			return ListSortSaveData_V3.ItemSortData;
		}
	}

	/// <summary>
	/// content の子のアイコンを並べ替える
	/// </summary>
	public static void SortIcons(Transform content, int kind, int according)
	{
		// Children without a ListIcon_V3 or with null data are left out; because the kept icons
		// take sibling indices 0 to n-1, those children end up after them. Example: children [A
		// (no icon), B, C] sorted to [C, B] become C, B, A.
		List<ListIcon_V3> icons = new List<ListIcon_V3>();
		foreach (Transform child in content)
		{
			ListIcon_V3 icon = child.GetComponent<ListIcon_V3>();
			if (icon != null && icon.data != null)
			{
				icons.Add(icon);
			}
		}

		// The number is cast straight to SortAccording without a range check.
		SortObject_V3.SortAccording sortAccording = (SortObject_V3.SortAccording)according;
		// Level and any kind not listed here use the default case.
		switch ((ListContent_V3.SortKind)kind)
		{
		case ListContent_V3.SortKind.Attack:
			// The loop below reads icons after these calls, so each call must reorder the list
			// itself; any return value is not used.
			SortObject_V3.getAttackSortListIconDatas(icons, sortAccording);
			break;
		case ListContent_V3.SortKind.Defense:
			SortObject_V3.getDefenseSortListIconDatas(icons, sortAccording);
			break;
		case ListContent_V3.SortKind.Avoid:
			SortObject_V3.getAvoidSortListIconDatas(icons, sortAccording);
			break;
		case ListContent_V3.SortKind.Reality:
			SortObject_V3.getRealitySortListIconDatas(icons, sortAccording);
			break;
		case ListContent_V3.SortKind.Cost:
			SortObject_V3.getCostSortListIconDatas(icons, sortAccording);
			break;
		case ListContent_V3.SortKind.Wake:
			SortObject_V3.getWakeSortListIconDatas(icons, sortAccording);
			break;
		case ListContent_V3.SortKind.NeedWake:
			SortObject_V3.getNeedWakeSortListIconDatas(icons, sortAccording);
			break;
		case ListContent_V3.SortKind.ID:
			SortObject_V3.getIDSortListIconDatas(icons, sortAccording);
			break;
		default:
			SortObject_V3.getLevelSortListIconDatas(icons, sortAccording);
			break;
		}

		// Indices are set in list order, so each move keeps the already placed icons ahead of the
		// next one.
		for (int i = 0; i < icons.Count; i++)
		{
			icons[i].transform.SetSiblingIndex(i);
		}
	}
}
