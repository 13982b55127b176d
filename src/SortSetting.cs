/// <summary>
/// Sort directions passed to SortObject as UD. SORT_UP sorts ascending; any other value descends.
/// </summary>
public class SortSetting
{
	public const byte SORT_UP = 1;
}
