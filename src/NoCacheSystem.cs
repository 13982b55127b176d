/// <summary>
/// キャッシュさせない通信の種類
/// </summary>
public class NoCacheSystem
{
	public enum Type
	{
		JUNK = 1,
	}
}
