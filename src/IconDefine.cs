/// <summary>
/// Where an icon sits on a force slot: on the unit, the pilot or the sub pilot thumbnail.
/// </summary>
public class IconDefine
{
	public enum Position
	{
		Ms,
		Chara,
		Sub,
	}
}
