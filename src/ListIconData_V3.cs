/*
 * Holds the state of one list icon: fields and properties carry its kind, stats, flags, image and
 * linked data object. The two Renew overloads fill only the item fields (ID, ItemID, title,
 * description and count) from an item record.
 */
using UnityEngine;

public class ListIconData_V3
{
	/// <summary>
	/// Each member has an explicit value, so casts to and from int stay fixed even if members are
	/// reordered.
	/// </summary>
	public enum Kind
	{
		Character = 0,
		Ship = 1,
		Unit = 2,
		OP = 3,
		Item = 4,
		AceUnit = 5,
		AceCharacter = 6,
		Core = 7
	}

	public string ItemTitle;

	public int ItemCount;

	public string OpTitle;

	public bool isVer2Using;

	public bool isMasking;

	public int taskType;

	public string taskId;

	//////////////// Accessors ////////////////////////////

	public Kind kind { get; set; }

	public long ID { get; set; }

	public string ItemID { get; set; }

	public int Level { get; set; }

	public int WeaponAttack { get; set; }

	public int Defense { get; set; }

	public int Avoid { get; set; }

	public int Reality { get; set; }

	public int Cost { get; set; }

	public int Wake { get; set; }

	public int NeedWake { get; set; }

	public int WakeRank { get; set; }

	public int SeriesNum { get; set; }

	public int CanStepUp { get; set; }

	public int DisaposalPrice { get; set; }

	public bool OnSelect { get; set; }

	public bool Lock { get; set; }

	public bool Mask { get; set; }

	public bool Operator { get; set; }

	public bool Overlap { get; set; }

	public Texture texture { get; set; }

	public Sprite sprite { get; set; }

	public int Status { get; set; }

	public bool EditUsed { get; set; }

	public bool IsBlank { get; set; }

	public bool OnActive { get; set; }

	public bool CostOver { get; set; }

	public UnitData IconUnitData { get; set; }

	public CharData IconCaraData { get; set; }

	public ShipData IconShipData { get; set; }

	public OpData iconOpData { get; set; }

	public AceMSObject IconAceUnitObject { get; set; }

	public AceCharaObject IconAceCaraObject { get; set; }

	public string ItemInformation { get; set; }

	public string OpInformation { get; set; }

	//////////////// Setter methods////////////////////////////

	public void Renew(DataBaseItem.ItemInfo info, int count)
	{
		// Renew leaves kind and every other property as they were.
		ID = info.ID;
		// ItemID is the decimal text of the same ID, so an ID of 1205 gives "1205".
		ItemID = info.ID.ToString();
		ItemTitle = info.Name;
		ItemInformation = info.description;
		ItemCount = count;
	}

	public void Renew(DataBaseV3Item.V3ItemInfo info, int count)
	{
		// If long.Parse throws on a non-numeric or out-of-range ID, no field has been set yet, so
		// the object is left unchanged.
		ID = long.Parse(info.ID);
		// ItemID keeps the record's own ID text instead of formatting the parsed number. For
		// example, "007" stays "007" here while ID becomes 7.
		ItemID = info.ID.ToString();
		ItemTitle = info.Name;
		ItemInformation = info.description;
		ItemCount = count;
	}
}
