/// <summary>
/// Value of the leading success byte of a server answer.
/// </summary>
public class SUCCESS_FLAG
{
	public const byte SUCCESS = 1;
}
