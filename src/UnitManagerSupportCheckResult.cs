/// <summary>
/// UnitManager.checkSupportの結果. 援護している味方の数で、0なら新しく援護できる.
/// </summary>
public static class UnitManagerSupportCheckResult
{
	public const int SUCCESS = 0;
}
