/// <summary>
/// Fixed battle values: a speed, two wait times, a 1.3 rate, lookup tables of attack range, unit
/// size and draw size by index, and the action type list.
/// </summary>
public static class BattleParamsV3
{
	public const float BALLET_SPEED = 6f;
	public const byte WEAPON_WAIT_TIME = 80;
	public const byte WEAPON_WAIT_TIME_ONE = 20;
	public const float CRILTICAL_RATE = 1.3f;
	public static readonly float[] AttackRange = new float[]
	{
		0f, 25f, 200f, 300f, 250f
	};
	public static readonly byte[] UnitSize = new byte[]
	{
		30, 45, 50, 135, 30, 180
	};
	public static readonly byte[] UnitDrawSize = new byte[]
	{
		0, 1, 1, 1, 1, 1
	};
	public enum ActionType
	{
		Dummey, 
		Close, 
		Middle, 
		Far, 
		RaidBoss_Close, 
		RaidBoss_Middle, 
		RaidBoss_Far
	}
}
