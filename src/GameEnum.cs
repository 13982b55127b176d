/// <summary>
/// ゲーム共通の区分
/// </summary>
public static class GameEnum
{
    /// <summary>エースの種類(v3_arouse_data.ace_type など)</summary>
    public enum ACE_TYPE
    {
        type_unit = 1,
        type_chara = 2,
    }
}
