/// <summary>
/// 覚醒シーンのリストのソートポップアップ
/// </summary>
public class ArousalListSortPopup_V3 : EditListSortPopup_V3
{
	/// <summary>
	/// タブを切り替えた時に、ソート条件を初期(レベル順)に戻して並べ直す
	/// </summary>
	public void SelectSort(EditListScroll_V3.ListMember member)
	{
		// The member is set first so that the sort that follows applies to it.
		init(member);
		SelectSort((int)ListContent_V3.SortKind.Level, (int)ListContent_V3.SortAccording.Ascending);
	}

	/// <summary>
	/// Passes the visibility flag to the enclosing ArousalListScroll_V3; with no such parent it
	/// does nothing.
	/// </summary>
	protected override void SetInformation(bool activeFlg)
	{
		ArousalListScroll_V3 scroll = GetComponentInParent<ArousalListScroll_V3>();
		if (scroll != null)
		{
			scroll.InfomationSortText(activeFlg);
		}
	}
}
