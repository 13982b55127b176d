/// <summary>
/// Sound effect numbers given to a button's m_touchSe.
/// </summary>
public enum ButtonSE
{
	MAIN = 4,
}
