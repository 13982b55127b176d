using UnityEngine;

/// <summary>
/// リストシーンでソートした時に値を保存するようのクラス
/// ソート画面のデフォルトもここで調整する
/// </summary>
public class ListSortSaveData_V3
{
	
	//MS
	public static ListSortData_V3 MSSortData = new ListSortData_V3();
	
	//Ship
	public static ListSortData_V3 ShipSortData = new ListSortData_V3();
	
	//Character
	public static ListSortData_V3 CharacterSortData = new ListSortData_V3();
	
	//Item
	public static ListSortData_V3 ItemSortData = new ListSortData_V3();

	//Op
	public static ListSortData_V3 OpSortData = new ListSortData_V3();
	
	//AceMS
	public static ListSortData_V3 AceMSSortData = new ListSortData_V3();
	
	//AceCharacter
	public static ListSortData_V3 AceCharacterSortData = new ListSortData_V3();
	
	// コア
	public static ListSortData_V3 CoreSortData = new ListSortData_V3();
}
