/// <summary>
/// ユニットとその距離の組.
/// </summary>
public class UnitDistance<T0, T1>
{
	public T0 unit { get; private set; }
	public T1 range { get; private set; }

	/// <summary>
	/// Both values are fixed at construction; the setters are private.
	/// </summary>
	public UnitDistance(T0 unit, T1 range)
	{
		this.unit = unit;
		this.range = range;
	}
}
