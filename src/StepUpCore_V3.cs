/// <summary>
/// Holds one step-up material entry: id, item id, wake rank, type, count, name and description,
/// filled in by the constructor in parameter order.
/// </summary>
public class StepUpCore_V3
{
	public int ID;
	public string ItemID;
	public int WakeRank;
	public int Type;
	public int Count;
	public string Name;
	public string Description;

	public StepUpCore_V3(int id, string userItemId, int rank, int type, int count, string name ,string description)
	{
		this.ID = id;
		this.ItemID = userItemId;
		this.WakeRank = rank;
		this.Type = type;
		this.Count = count;
		this.Name = name;
		this.Description = description;
	}
}
