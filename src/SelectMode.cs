/// <summary>
/// シナリオの種別(ScenarioInfoBaseParam_V3.type)ごとのプレイモード
/// </summary>
public enum SelectMode
{
    /// <summary>
    /// Values run from 1 to 4, so a type of 0 matches none.
    /// </summary>
    SinglePlay = 1,
    MultiPlay = 2,
    RevengeMode = 3,
    JEWEL = 4,
}
