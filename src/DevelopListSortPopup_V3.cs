/// <summary>
/// 開発シーンのリストのソートポップアップ。案内パネルの文言は変えない。
/// </summary>
public class DevelopListSortPopup_V3 : EditListSortPopup_V3
{
	/// <summary>
	/// The empty body ignores activeFlg and never calls the base version.
	/// </summary>
	protected override void SetInformation(bool activeFlg)
	{
	}
}
