/// <summary>
/// Plain holder for one list entry's id, item id, level, weapon attack, defense, avoid and cost.
/// </summary>
public class StepUpListIconData_V3
{
	public long ID
	{
		get;
		set;
	}
	public string ItemId
	{
		get;
		set;
	}
	public int Level
	{
		get;
		set;
	}
	public int WeaponAttack
	{
		get;
		set;
	}
	public int Defense
	{
		get;
		set;
	}
	public int Avoid
	{
		get;
		set;
	}
	public int Cost
	{
		get;
		set;
	}
}
