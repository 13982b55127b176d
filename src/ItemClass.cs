/// <summary>
/// 経験値ブーストアイテムのID
/// </summary>
public static class ItemClass
{
    // ユニット経験値 x1.5 / x2 / x3
    public const int ITEM80000601_ID = 80000601;
    public const int ITEM80000602_ID = 80000602;
    public const int ITEM80000603_ID = 80000603;
    // キャラ経験値 x1.5 / x2 / x3
    public const int ITEM80000701_ID = 80000701;
    public const int ITEM80000702_ID = 80000702;
    public const int ITEM80000703_ID = 80000703;
}
