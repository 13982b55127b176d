/// <summary>
/// Shared constants of the filter menus.
/// </summary>
public class Defines
{
	/// <summary>
	/// Touch sound numbers for IResTouchButton.m_touchSe.
	/// </summary>
	public class SE
	{
		public const int MENU_DECIDE = 4;
	}
}
