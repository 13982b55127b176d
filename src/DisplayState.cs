/// <summary>
/// Draw states of the force list popups. drawAll keeps the popup drawn over a shaded screen, as
/// the other popups of the force list do.
/// </summary>
public enum DisplayState
{
	drawAll = (int)GGeneObjectInterface.DRAW_CALL_TYPE.SHADOW_DRAW,
}
