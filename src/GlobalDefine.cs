/// <summary>
/// 共通定義.
/// </summary>
public class GlobalDefine
{
    /// <summary>Card kinds of the limit break tables.</summary>
    public enum CardType
    {
        CARD_UNIT,
        CARD_CHARA,
        CARD_SHIP,
    }
}
