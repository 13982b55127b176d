/*
 * Sorts lists of ListIcon_V3 and records the chosen sort kind and direction for the edit and list
 * pages. The Sort and per-kind entry points write kind and direction into ListSortSaveData_V3
 * through one of two switch helpers. Which helper runs depends on whether an EditPageManager was
 * passed; that page's list is then rebuilt and returned to page 1. The get...SortListIconDatas
 * methods sort a list in place with one comparer, CompareBySort, which ranks items by edit use,
 * then lock, then the chosen value, then ID.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SortObject_V3
{
	/// <summary>
	/// Ascending and Deascending select which of the two comparer argument orders the
	/// get...SortListIconDatas methods use.
	/// </summary>
	public enum SortAccording
	{
		Ascending,
		Deascending
	}

	public enum SortKind
	{
		Level,
		Attack,
		Defense,
		Avoid,
		Reality,
		Cost,
		Wake,
		NeedWake,
		Id,
		Max
	}

	/// <summary>
	/// Scores each side with 1000 for EditUsed, 100 for Lock, 10 for holding the smaller sort value
	/// and 1 for the larger ID, then returns b's score minus a's, so a negative result puts a
	/// first. Lower tiers sum to at most 111, 11 and 1, so each tier decides only when all higher
	/// tiers tie. Example: both locked and not edit-used, asort 5, bsort 8, a.ID 3, b.ID 2 gives
	/// 111 against 100, result -11, so a comes first.
	/// </summary>
	private static int CompareBySort(ListIcon_V3 a, ListIcon_V3 b, long asort, long bsort)
	{
		int num = ((!a.data.EditUsed) ? 0 : 1000) + ((!a.data.Lock) ? 0 : 100) + ((asort >= bsort) ? 0 : 10) + ((a.data.ID <= b.data.ID) ? 0 : 1);
		int num2 = ((!b.data.EditUsed) ? 0 : 1000) + ((!b.data.Lock) ? 0 : 100) + ((bsort >= asort) ? 0 : 10) + ((b.data.ID <= a.data.ID) ? 0 : 1);
		// Scores are at most 1111, so the subtraction cannot overflow; equal flags, values and IDs
		// return 0.
		return num2 - num;
	}

	/// <summary>
	/// Stores kind and direction in the ListSortSaveData_V3 slot matching the edit page's current
	/// type; a type with no case stores nothing.
	/// </summary>
	private static void SetCurrentSortInfo(int according, ListContent_V3.SortKind in_kind)
	{
		switch (SingletonMonoBehaviour<EditPageManager>.Instance.currentType)
		{
		case EditPageManager.EDITPAGETYPE.UNIT:
			ListSortSaveData_V3.MSSortData.kind = (int)in_kind;
			ListSortSaveData_V3.MSSortData.Ascending = according;
			break;
		case EditPageManager.EDITPAGETYPE.CHARA:
			ListSortSaveData_V3.CharacterSortData.kind = (int)in_kind;
			ListSortSaveData_V3.CharacterSortData.Ascending = according;
			break;
		case EditPageManager.EDITPAGETYPE.ACEUNIT:
			ListSortSaveData_V3.AceMSSortData.kind = (int)in_kind;
			ListSortSaveData_V3.AceMSSortData.Ascending = according;
			break;
		case EditPageManager.EDITPAGETYPE.ACECHARA:
			ListSortSaveData_V3.AceCharacterSortData.kind = (int)in_kind;
			ListSortSaveData_V3.AceCharacterSortData.Ascending = according;
			break;
		case EditPageManager.EDITPAGETYPE.SHIP:
			ListSortSaveData_V3.ShipSortData.kind = (int)in_kind;
			ListSortSaveData_V3.ShipSortData.Ascending = according;
			break;
		case EditPageManager.EDITPAGETYPE.OP:
			ListSortSaveData_V3.OpSortData.kind = (int)in_kind;
			ListSortSaveData_V3.OpSortData.Ascending = according;
			break;
		case EditPageManager.EDITPAGETYPE.ITEM:
			ListSortSaveData_V3.ItemSortData.kind = (int)in_kind;
			ListSortSaveData_V3.ItemSortData.Ascending = according;
			break;
		}
	}

	/// <summary>
	/// Uses the same mapping keyed by the list page's current tab. It writes the same
	/// ListSortSaveData_V3 slots as SetCurrentSortInfo, so a choice made on either page overwrites
	/// the one slot for that type.
	/// </summary>
	private static void SetCurrentListPageSortInfo(int according, ListContent_V3.SortKind in_kind)
	{
		switch (SingletonMonoBehaviour<PageListPageManager>.Instance.currentType)
		{
		case PageListTab.TABTYPE.MS:
			ListSortSaveData_V3.MSSortData.kind = (int)in_kind;
			ListSortSaveData_V3.MSSortData.Ascending = according;
			break;
		case PageListTab.TABTYPE.CHARA:
			ListSortSaveData_V3.CharacterSortData.kind = (int)in_kind;
			ListSortSaveData_V3.CharacterSortData.Ascending = according;
			break;
		case PageListTab.TABTYPE.ACEMS:
			ListSortSaveData_V3.AceMSSortData.kind = (int)in_kind;
			ListSortSaveData_V3.AceMSSortData.Ascending = according;
			break;
		case PageListTab.TABTYPE.ACECHARA:
			ListSortSaveData_V3.AceCharacterSortData.kind = (int)in_kind;
			ListSortSaveData_V3.AceCharacterSortData.Ascending = according;
			break;
		case PageListTab.TABTYPE.SHIP:
			ListSortSaveData_V3.ShipSortData.kind = (int)in_kind;
			ListSortSaveData_V3.ShipSortData.Ascending = according;
			break;
		case PageListTab.TABTYPE.OP:
			ListSortSaveData_V3.OpSortData.kind = (int)in_kind;
			ListSortSaveData_V3.OpSortData.Ascending = according;
			break;
		case PageListTab.TABTYPE.ITEM:
			ListSortSaveData_V3.ItemSortData.kind = (int)in_kind;
			ListSortSaveData_V3.ItemSortData.Ascending = according;
			break;
		}
	}

	/// <summary>
	/// A non-null manager selects the edit page path; null falls back to the PageListPageManager
	/// singleton, which must then exist. The int kind is cast without a range check, so an
	/// out-of-range value is stored as is. Saving comes first, so the rebuild and the jump to page
	/// 1 happen after the new kind and direction are recorded.
	/// </summary>
	public static void Sort(EditPageManager manager, int kind, int according)
	{
		if (manager != null)
		{
			SetCurrentSortInfo(according, (ListContent_V3.SortKind)kind);
			// The rebuild goes through the passed manager rather than a singleton, so the caller's
			// own instance is the one refreshed.
			manager.CreateCurrentTypeList();
			manager.GoToIndexPage(1);
		}
		else
		{
			SetCurrentListPageSortInfo(according, (ListContent_V3.SortKind)kind);
			// Only the list page path calls PageListSort.SetCurrentSort between saving and
			// rebuilding.
			SingletonMonoBehaviour<PageListSort>.Instance.SetCurrentSort();
			SingletonMonoBehaviour<PageListPageManager>.Instance.CreateCurrentTypeList();
			SingletonMonoBehaviour<PageListPageManager>.Instance.GoToIndexPage(1);
		}
	}

	/// <summary>
	/// Same flow as Sort with the kind fixed to Level; each method down to IDSort repeats it for
	/// its own kind.
	/// </summary>
	public static void LevelSort(EditPageManager manager, int according)
	{
		if (manager != null)
		{
			SetCurrentSortInfo(according, ListContent_V3.SortKind.Level);
			manager.CreateCurrentTypeList();
			manager.GoToIndexPage(1);
		}
		else
		{
			SetCurrentListPageSortInfo(according, ListContent_V3.SortKind.Level);
			SingletonMonoBehaviour<PageListSort>.Instance.SetCurrentSort();
			SingletonMonoBehaviour<PageListPageManager>.Instance.CreateCurrentTypeList();
			SingletonMonoBehaviour<PageListPageManager>.Instance.GoToIndexPage(1);
		}
	}

	public static void AttackSort(EditPageManager manager, int according)
	{
		if (manager != null)
		{
			SetCurrentSortInfo(according, ListContent_V3.SortKind.Attack);
			manager.CreateCurrentTypeList();
			manager.GoToIndexPage(1);
		}
		else
		{
			SetCurrentListPageSortInfo(according, ListContent_V3.SortKind.Attack);
			SingletonMonoBehaviour<PageListSort>.Instance.SetCurrentSort();
			SingletonMonoBehaviour<PageListPageManager>.Instance.CreateCurrentTypeList();
			SingletonMonoBehaviour<PageListPageManager>.Instance.GoToIndexPage(1);
		}
	}

	public static void DefenseSort(EditPageManager manager, int according)
	{
		if (manager != null)
		{
			SetCurrentSortInfo(according, ListContent_V3.SortKind.Defense);
			manager.CreateCurrentTypeList();
			manager.GoToIndexPage(1);
		}
		else
		{
			SetCurrentListPageSortInfo(according, ListContent_V3.SortKind.Defense);
			SingletonMonoBehaviour<PageListSort>.Instance.SetCurrentSort();
			SingletonMonoBehaviour<PageListPageManager>.Instance.CreateCurrentTypeList();
			SingletonMonoBehaviour<PageListPageManager>.Instance.GoToIndexPage(1);
		}
	}

	public static void AvoidSort(EditPageManager manager, int according)
	{
		if (manager != null)
		{
			SetCurrentSortInfo(according, ListContent_V3.SortKind.Avoid);
			manager.CreateCurrentTypeList();
			manager.GoToIndexPage(1);
		}
		else
		{
			SetCurrentListPageSortInfo(according, ListContent_V3.SortKind.Avoid);
			SingletonMonoBehaviour<PageListSort>.Instance.SetCurrentSort();
			SingletonMonoBehaviour<PageListPageManager>.Instance.CreateCurrentTypeList();
			SingletonMonoBehaviour<PageListPageManager>.Instance.GoToIndexPage(1);
		}
	}

	public static void RealitySort(EditPageManager manager, int according)
	{
		if (manager != null)
		{
			SetCurrentSortInfo(according, ListContent_V3.SortKind.Reality);
			manager.CreateCurrentTypeList();
			manager.GoToIndexPage(1);
		}
		else
		{
			SetCurrentListPageSortInfo(according, ListContent_V3.SortKind.Reality);
			SingletonMonoBehaviour<PageListSort>.Instance.SetCurrentSort();
			SingletonMonoBehaviour<PageListPageManager>.Instance.CreateCurrentTypeList();
			SingletonMonoBehaviour<PageListPageManager>.Instance.GoToIndexPage(1);
		}
	}

	public static void CostSort(EditPageManager manager, int according)
	{
		if (manager != null)
		{
			SetCurrentSortInfo(according, ListContent_V3.SortKind.Cost);
			manager.CreateCurrentTypeList();
			manager.GoToIndexPage(1);
		}
		else
		{
			SetCurrentListPageSortInfo(according, ListContent_V3.SortKind.Cost);
			SingletonMonoBehaviour<PageListSort>.Instance.SetCurrentSort();
			SingletonMonoBehaviour<PageListPageManager>.Instance.CreateCurrentTypeList();
			SingletonMonoBehaviour<PageListPageManager>.Instance.GoToIndexPage(1);
		}
	}

	public static void WakeSort(EditPageManager manager, int according)
	{
		if (manager != null)
		{
			SetCurrentSortInfo(according, ListContent_V3.SortKind.Wake);
			manager.CreateCurrentTypeList();
			manager.GoToIndexPage(1);
		}
		else
		{
			SetCurrentListPageSortInfo(according, ListContent_V3.SortKind.Wake);
			SingletonMonoBehaviour<PageListSort>.Instance.SetCurrentSort();
			SingletonMonoBehaviour<PageListPageManager>.Instance.CreateCurrentTypeList();
			SingletonMonoBehaviour<PageListPageManager>.Instance.GoToIndexPage(1);
		}
	}

	public static void NeedWakeSort(EditPageManager manager, int according)
	{
		if (manager != null)
		{
			SetCurrentSortInfo(according, ListContent_V3.SortKind.NeedWake);
			manager.CreateCurrentTypeList();
			manager.GoToIndexPage(1);
		}
		else
		{
			SetCurrentListPageSortInfo(according, ListContent_V3.SortKind.NeedWake);
			SingletonMonoBehaviour<PageListSort>.Instance.SetCurrentSort();
			SingletonMonoBehaviour<PageListPageManager>.Instance.CreateCurrentTypeList();
			SingletonMonoBehaviour<PageListPageManager>.Instance.GoToIndexPage(1);
		}
	}

	public static void IDSort(EditPageManager manager, int according)
	{
		if (manager != null)
		{
			SetCurrentSortInfo(according, ListContent_V3.SortKind.ID);
			manager.CreateCurrentTypeList();
			manager.GoToIndexPage(1);
		}
		else
		{
			SetCurrentListPageSortInfo(according, ListContent_V3.SortKind.ID);
			SingletonMonoBehaviour<PageListSort>.Instance.SetCurrentSort();
			SingletonMonoBehaviour<PageListPageManager>.Instance.CreateCurrentTypeList();
			SingletonMonoBehaviour<PageListPageManager>.Instance.GoToIndexPage(1);
		}
	}

	/// <summary>
	/// Sorts the given list in place and returns that same instance. With Ascending, the comparer
	/// gets b's level as asort, so the item with the higher level earns the 10 points and is placed
	/// first; the other branch puts the lower level first. List.Sort is not stable, but ties arise
	/// only when flags, levels and IDs all match.
	/// </summary>
	public static List<ListIcon_V3> getLevelSortListIconDatas(List<ListIcon_V3> datas, SortAccording according)
	{
		if (according == SortAccording.Ascending)
		{
			datas.Sort((ListIcon_V3 a, ListIcon_V3 b) => CompareBySort(a, b, b.data.Level, a.data.Level));
		}
		else
		{
			// Example: unlocked, not edit-used items at levels 8 and 5 give the level-5 item the
			// 10 points, so it sorts ahead whatever the IDs.
			datas.Sort((ListIcon_V3 a, ListIcon_V3 b) => CompareBySort(a, b, a.data.Level, b.data.Level));
		}
		return datas;
	}

	/// <summary>
	/// Same pattern on WeaponAttack; each get...SortListIconDatas method below differs only in the
	/// field it reads.
	/// </summary>
	public static List<ListIcon_V3> getAttackSortListIconDatas(List<ListIcon_V3> datas, SortAccording according)
	{
		if (according == SortAccording.Ascending)
		{
			datas.Sort((ListIcon_V3 a, ListIcon_V3 b) => CompareBySort(a, b, b.data.WeaponAttack, a.data.WeaponAttack));
		}
		else
		{
			datas.Sort((ListIcon_V3 a, ListIcon_V3 b) => CompareBySort(a, b, a.data.WeaponAttack, b.data.WeaponAttack));
		}
		return datas;
	}

	public static List<ListIcon_V3> getDefenseSortListIconDatas(List<ListIcon_V3> datas, SortAccording according)
	{
		if (according == SortAccording.Ascending)
		{
			datas.Sort((ListIcon_V3 a, ListIcon_V3 b) => CompareBySort(a, b, b.data.Defense, a.data.Defense));
		}
		else
		{
			datas.Sort((ListIcon_V3 a, ListIcon_V3 b) => CompareBySort(a, b, a.data.Defense, b.data.Defense));
		}
		return datas;
	}

	public static List<ListIcon_V3> getAvoidSortListIconDatas(List<ListIcon_V3> datas, SortAccording according)
	{
		if (according == SortAccording.Ascending)
		{
			datas.Sort((ListIcon_V3 a, ListIcon_V3 b) => CompareBySort(a, b, b.data.Avoid, a.data.Avoid));
		}
		else
		{
			datas.Sort((ListIcon_V3 a, ListIcon_V3 b) => CompareBySort(a, b, a.data.Avoid, b.data.Avoid));
		}
		return datas;
	}

	public static List<ListIcon_V3> getRealitySortListIconDatas(List<ListIcon_V3> datas, SortAccording according)
	{
		if (according == SortAccording.Ascending)
		{
			datas.Sort((ListIcon_V3 a, ListIcon_V3 b) => CompareBySort(a, b, b.data.Reality, a.data.Reality));
		}
		else
		{
			datas.Sort((ListIcon_V3 a, ListIcon_V3 b) => CompareBySort(a, b, a.data.Reality, b.data.Reality));
		}
		return datas;
	}

	public static List<ListIcon_V3> getCostSortListIconDatas(List<ListIcon_V3> datas, SortAccording according)
	{
		if (according == SortAccording.Ascending)
		{
			datas.Sort((ListIcon_V3 a, ListIcon_V3 b) => CompareBySort(a, b, b.data.Cost, a.data.Cost));
		}
		else
		{
			datas.Sort((ListIcon_V3 a, ListIcon_V3 b) => CompareBySort(a, b, a.data.Cost, b.data.Cost));
		}
		return datas;
	}

	public static List<ListIcon_V3> getWakeSortListIconDatas(List<ListIcon_V3> datas, SortAccording according)
	{
		if (according == SortAccording.Ascending)
		{
			datas.Sort((ListIcon_V3 a, ListIcon_V3 b) => CompareBySort(a, b, b.data.Wake, a.data.Wake));
		}
		else
		{
			datas.Sort((ListIcon_V3 a, ListIcon_V3 b) => CompareBySort(a, b, a.data.Wake, b.data.Wake));
		}
		return datas;
	}

	public static List<ListIcon_V3> getNeedWakeSortListIconDatas(List<ListIcon_V3> datas, SortAccording according)
	{
		if (according == SortAccording.Ascending)
		{
			datas.Sort((ListIcon_V3 a, ListIcon_V3 b) => CompareBySort(a, b, b.data.NeedWake, a.data.NeedWake));
		}
		else
		{
			datas.Sort((ListIcon_V3 a, ListIcon_V3 b) => CompareBySort(a, b, a.data.NeedWake, b.data.NeedWake));
		}
		return datas;
	}

	/// <summary>
	/// Here the value tier and the ID tier read the same field. With Ascending, both favour the
	/// larger ID. In the other branch, 10 points go to the smaller ID and 1 to the larger, so the
	/// smaller ID wins.
	/// </summary>
	public static List<ListIcon_V3> getIDSortListIconDatas(List<ListIcon_V3> datas, SortAccording according)
	{
		if (according == SortAccording.Ascending)
		{
			datas.Sort((ListIcon_V3 a, ListIcon_V3 b) => CompareBySort(a, b, b.data.ID, a.data.ID));
		}
		else
		{
			datas.Sort((ListIcon_V3 a, ListIcon_V3 b) => CompareBySort(a, b, a.data.ID, b.data.ID));
		}
		return datas;
	}
}
