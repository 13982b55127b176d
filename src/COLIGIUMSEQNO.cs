/// <summary>
/// Sequence numbers of the coliseum animation files (gcolo2.bytes; SEARCHPLAYER and TOUCH are in
/// gcolo3.bytes). NUM0 is digit 0, and digit n is NUM0 + n.
/// </summary>
public enum COLIGIUMSEQNO
{
	BACKGROUND = 0,
	TITLE = 3,
	SUBTITLE = 4,
	NUM0 = 16,
	CHALLINGETITLE = 33,
	SEARCHPLAYER = 20,
	TOUCH = 97,
}
