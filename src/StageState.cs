/// <summary>
/// Pairs a string id with a byte state, and comp treats two instances as equal only when both
/// match.
/// </summary>
public class StageState
{
	public string id = string.Empty;
	public byte state;

	public static bool comp(StageState s1, StageState s2)
	{
		if (s1.id != s2.id)
		{
			return false;
		}
		if (s1.state != s2.state)
		{
			return false;
		}
		return true;
	}
}
