/// <summary>
/// Force (squad) counts. UserData keeps FORCE.MAX forces, each indexed 0..MAX-1.
/// </summary>
public class FORCE
{
	public const int MAX = 3;
}
