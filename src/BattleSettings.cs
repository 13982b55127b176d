/// <summary>
/// Fixed battle timing values: fade and window frame counts, speed and time scale.
/// </summary>
public static class BattleSettings
{
    public const int FADE_IO_FRAME = 12;
    public const float CHARA_PAR_FRAME = 1.0f;

    public const float TIME_SCALE = 0.3f;

    public const float WINDOW_OC_FRAME = 12.0f;
}
