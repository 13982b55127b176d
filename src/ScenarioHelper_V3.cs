/// <summary>
/// シナリオのモードとシリーズのクリア状態
/// </summary>
public class ScenarioHelper_V3
{
    /// <summary>
    /// Mode values start at 1, so 0 is not a mode.
    /// </summary>
    public enum SCENARIO_MODE
    {
        NORIMAL_MODE = 1,
        HARD_MODE = 2,
    }

    /// <summary>
    /// Clear states go from 0, nothing cleared, up to 2, both modes cleared.
    /// </summary>
    public enum SERIES_CLEAR_STATE
    {
        NOMORL_MODE_NOT_COMPLETED = 0,
        NORMAL_MODE_ALREADY_COMPLETD = 1,
        BOTH_MODE_ALREADY_COMPLETED = 2,
    }
}
