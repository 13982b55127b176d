/// <summary>
/// Item kinds as GameParameter.isItemStatus takes them.
/// </summary>
public enum ItemType
{
	MS = 0,
	CH = 1,
	WS = 2,
	OP = 3,
}
