/*
 * Keeps list sort settings across sessions by copying the static fields of ListSortSaveData_V3 to
 * and from Unity PlayerPrefs integer entries. LoadPlayerPrefs fills the in-memory sort data from
 * storage and SavePlayerPrefs writes it back. Both use the same string constants as keys, so each
 * setting round-trips only if the two methods keep matching pairs.
 */
using UnityEngine;

public class PageListSortSave
{
	/// <summary>
	/// PlayerPrefs keys in KIND/AC pairs: KIND stores the selected sort kind and AC stores the
	/// Ascending value, both as ints. Changing a key string orphans the value already saved under
	/// the old key.
	/// </summary>
	public const string ACEMSSORTKIND = "V3ACEMSKIND";
	public const string ACEMSSORTAC = "V3ACEMSAC";

	public const string ACECHSORTKIND = "V3ACECHKIND";
	public const string ACECHSORTAC = "V3ACECHAC";


	public const string MSSORTKIND = "V3MSKIND";
	public const string MSSORTAC = "V3MSAC";

	public const string CHSORTKIND = "V3CHKIND";
	public const string CHSORTAC = "V3CHAC";

	public const string SHIPSORTKIND = "V3SHIPKIND";
	public const string SHIPSORTAC = "V3SHIPAC";

	/// <summary>
	/// The op and item lists have only an ascending key; no kind is stored for them.
	/// </summary>
	public const string OPSORTAC = "V3OPAC";
	public const string ITEMSORTAC = "V3ITEMAC";

	// Use this for initialization
	void Start()
	{

	}

	public static void LoadPlayerPrefs()
	{

		// Every read defaults to 0 when the key is absent, so a first run yields kind 0 and
		// Ascending 0 for every list.
		ListSortSaveData_V3.AceMSSortData.kind = PlayerPrefs.GetInt(ACEMSSORTKIND, 0);
		ListSortSaveData_V3.AceMSSortData.Ascending = PlayerPrefs.GetInt(ACEMSSORTAC, 0);


		ListSortSaveData_V3.AceCharacterSortData.kind = PlayerPrefs.GetInt(ACECHSORTKIND, 0);
		ListSortSaveData_V3.AceCharacterSortData.Ascending = PlayerPrefs.GetInt(ACECHSORTAC, 0);

		ListSortSaveData_V3.MSSortData.kind = PlayerPrefs.GetInt(MSSORTKIND, 0);
		ListSortSaveData_V3.MSSortData.Ascending = PlayerPrefs.GetInt(MSSORTAC, 0);


		ListSortSaveData_V3.CharacterSortData.kind = PlayerPrefs.GetInt(CHSORTKIND, 0);
		ListSortSaveData_V3.CharacterSortData.Ascending = PlayerPrefs.GetInt(CHSORTAC, 0);

		ListSortSaveData_V3.ShipSortData.kind = PlayerPrefs.GetInt(SHIPSORTKIND, 0);
		ListSortSaveData_V3.ShipSortData.Ascending = PlayerPrefs.GetInt(SHIPSORTAC, 0);

		// Only Ascending is restored here, matching the two single keys above.
		ListSortSaveData_V3.OpSortData.Ascending = PlayerPrefs.GetInt(OPSORTAC, 0);
		ListSortSaveData_V3.ItemSortData.Ascending = PlayerPrefs.GetInt(ITEMSORTAC, 0);
	}

	public static void SavePlayerPrefs()
	{
		// Writes the same fields LoadPlayerPrefs reads, one SetInt per key.
		PlayerPrefs.SetInt(ACEMSSORTKIND, ListSortSaveData_V3.AceMSSortData.kind);
		PlayerPrefs.SetInt(ACEMSSORTAC, ListSortSaveData_V3.AceMSSortData.Ascending);


		PlayerPrefs.SetInt(ACECHSORTKIND, ListSortSaveData_V3.AceCharacterSortData.kind);
		PlayerPrefs.SetInt(ACECHSORTAC, ListSortSaveData_V3.AceCharacterSortData.Ascending);

		PlayerPrefs.SetInt(MSSORTKIND, ListSortSaveData_V3.MSSortData.kind);
		PlayerPrefs.SetInt(MSSORTAC, ListSortSaveData_V3.MSSortData.Ascending);


		PlayerPrefs.SetInt(CHSORTKIND, ListSortSaveData_V3.CharacterSortData.kind);
		PlayerPrefs.SetInt(CHSORTAC, ListSortSaveData_V3.CharacterSortData.Ascending);

		PlayerPrefs.SetInt(SHIPSORTKIND, ListSortSaveData_V3.ShipSortData.kind);
		PlayerPrefs.SetInt(SHIPSORTAC, ListSortSaveData_V3.ShipSortData.Ascending);

		PlayerPrefs.SetInt(ITEMSORTAC, ListSortSaveData_V3.ItemSortData.Ascending);
		PlayerPrefs.SetInt(OPSORTAC, ListSortSaveData_V3.OpSortData.Ascending);
	}
}
