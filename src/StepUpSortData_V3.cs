/// <summary>
/// Keeps one ListSortData_V3 per list kind in static fields of StepUpSortSaveData_V3;
/// StepUpSortData_V3 has no members.
/// </summary>
public class StepUpSortData_V3 {

}

public class StepUpSortSaveData_V3
{
	/// <summary>
	/// Each is created with the class and outlives scene loads.
	/// </summary>
	public static ListSortData_V3 MSSortData = new ListSortData_V3();

	public static ListSortData_V3 ShipSortData = new ListSortData_V3();

	public static ListSortData_V3 CharacterSortData = new ListSortData_V3();

	public static ListSortData_V3 ItemSortData = new ListSortData_V3();

	public static ListSortData_V3 OpSortData = new ListSortData_V3();

	public static ListSortData_V3 AceMSSortData = new ListSortData_V3();

	public static ListSortData_V3 AceCharacterSortData = new ListSortData_V3();

}
