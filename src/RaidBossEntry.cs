/// <summary>
/// レイドボスの位置ID、残りHP、状態の組.
/// </summary>
public class RaidBossEntry<T0, T1, T2>
{
	public T0 pos { get; private set; }
	public T1 hp { get; private set; }
	public T2 state { get; private set; }

	/// <summary>
	/// Setters are private, so an entry is fixed once constructed.
	/// </summary>
	public RaidBossEntry(T0 pos, T1 hp, T2 state)
	{
		this.pos = pos;
		this.hp = hp;
		this.state = state;
	}
}
