/// <summary>
/// Size of the virtual screen that the 2D menus lay themselves out in.
/// </summary>
public static class RenderHelper
{
	public const float vwidth = 720f;
}
