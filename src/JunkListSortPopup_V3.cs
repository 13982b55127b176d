/// <summary>
/// ジャンクシーンのリストのソートポップアップ
/// </summary>
public class JunkListSortPopup_V3 : EditListSortPopup_V3
{
	/// <summary>
	/// Passes the flag to the enclosing JunkListScroll_V3, if there is one, for its sort text.
	/// </summary>
	protected override void SetInformation(bool activeFlg)
	{
		JunkListScroll_V3 scroll = GetComponentInParent<JunkListScroll_V3>();
		if (scroll != null)
		{
			scroll.InfomationSortText(activeFlg);
		}
	}
}
