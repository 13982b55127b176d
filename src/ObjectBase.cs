/// <summary>
/// ObjectManagerに入れるV3のエフェクト.
/// </summary>
public interface ObjectBase : BattleObject
{
}
