/// <summary>
/// Sort directions passed to SortObject as UD. SORT_UP sorts ascending; any other value descends.
/// The lists pass 1 for their "high first" entries (レベル高い順, LV降順) and 0 for "low first".
/// </summary>
public class SortSetting
{
	public const byte SORT_UP = 0;
}
