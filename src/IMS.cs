/// <summary>
/// Image names of the strengthen screen.
/// </summary>
public class IMS
{
	public class IMSData
	{
		/// <summary>
		/// No texture: IRes2DManager.drawSprite draws a plain coloured rectangle.
		/// </summary>
		public const string NONE_DAT = "";
	}
}
