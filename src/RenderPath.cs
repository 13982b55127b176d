/// <summary>
/// The blue channel that the aiming line of a beam is drawn with: ENEMY_LINE for the enemy's
/// line, NORMAL for the player's (LargeBeamWeaponV3 passes the same 1 and 0).
/// </summary>
public static class RenderPath
{
	public const float NORMAL = 0f;
	public const float ENEMY_LINE = 1f;
}
