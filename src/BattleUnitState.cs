/// <summary>
/// 攻撃対象から外れたユニットのm_state (値はBattleUnit.BattleParameterUtil).
/// </summary>
public static class BattleUnitState
{
	//撃破された
	public const byte DEAD = BattleUnit.BattleParameterUtil.UNIT_STATE_DED;
	//母艦に戻り戦場にいない
	public const byte MISS = BattleUnit.BattleParameterUtil.UNIT_STATE_REPAIR;
}
