/// <summary>
/// 軍の番号 (UnitManager.getArrys).
/// </summary>
public static class Team
{
	public static class Index
	{
		public const byte Unit = BattleUnit.ARMY_PLAYER;
	}
}
