/// <summary>
/// Shared button settings of the menu screens.
/// </summary>
public class FSUIManager
{
	/// <summary>
	/// Touch sound numbers for IResTouchButton.m_touchSe, as the other screens set them: 4 for a
	/// decision, 3 for the return button.
	/// </summary>
	public enum BUTTON_SE
	{
		CANCEL = 3,
		DECIDE = 4,
	}
}
