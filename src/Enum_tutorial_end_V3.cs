/// <summary>
/// get_tutorial_end_R.flag と LocalSaveData.m_tutorialEnd の値(未完了は 0)
/// </summary>
public enum Enum_tutorial_end_V3
{
    End = 1,
}
