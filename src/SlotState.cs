/// <summary>
/// The six force save slots, shown as the letters A to F.
/// </summary>
public enum SlotState
{
	SlotA,
	SlotB,
	SlotC,
	SlotD,
	SlotE,
	SlotF,
}
