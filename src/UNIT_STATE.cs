/// <summary>
/// ファンネル系武器が見るユニットのm_state (値はBattleUnit.BattleParameterUtil).
/// </summary>
public static class UNIT_STATE
{
	public const byte DESTROYED = BattleUnit.BattleParameterUtil.UNIT_STATE_DED;
	/// <summary>
	/// A unit under repair counts as waiting for these weapons.
	/// </summary>
	public const byte WAIT = BattleUnit.BattleParameterUtil.UNIT_STATE_REPAIR;
}
