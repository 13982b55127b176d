/// <summary>
/// 配置マスの列、行と並べ替え用の乱数の組.
/// </summary>
public class PlacementCell<T0, T1, T2>
{
	public T0 x { get; private set; }
	public T1 y { get; private set; }
	public T2 order { get; private set; }

	/// <summary>
	/// The values are set only here; the setters are private, so a cell cannot change after it is
	/// built.
	/// </summary>
	public PlacementCell(T0 x, T1 y, T2 order)
	{
		this.x = x;
		this.y = y;
		this.order = order;
	}
}
