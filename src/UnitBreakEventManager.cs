/// <summary>
/// Holds no state or behavior; its only member is an empty constructor.
/// </summary>
internal class UnitBreakEventManager
{
	public UnitBreakEventManager()
	{
	}
}
