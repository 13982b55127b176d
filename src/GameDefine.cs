/// <summary>
/// Game-wide definitions of the menu.
/// </summary>
public class GameDefine
{
	/// <summary>
	/// Draw states returned by GGeneObjectInterface.getDrawState. menu is a full screen panel,
	/// drawn under any later object without the shadow.
	/// </summary>
	public enum DRAWSTATE
	{
		menu = (int)GGeneObjectInterface.DRAW_CALL_TYPE.NO_ACTIVE_DRAW,
	}
}
