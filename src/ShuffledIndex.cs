/// <summary>
/// 添字と並べ替え用の乱数の組.
/// </summary>
public class ShuffledIndex<T0, T1>
{
	public T0 idx { get; private set; }
	public T1 order { get; private set; }

	/// <summary>
	/// Both values are set only here, since the setters are private.
	/// </summary>
	public ShuffledIndex(T0 idx, T1 order)
	{
		this.idx = idx;
		this.order = order;
	}
}
