/// <summary>
/// What a destroyed container gives. ContainerUnit picks one subclass at random and calls exec
/// once with the unit that broke the container.
/// </summary>
public abstract class ContainerContentsBase
{
	public abstract void exec(UnitManager manager, BattleUnit unit);
}
