/// <summary>
/// プレゼントの商品種別(present_data.type)
/// </summary>
public enum COMMODITY_KIND
{
    /// <summary>
    /// No kind uses 0, and the values run from 1 to 5.
    /// </summary>
    KIND_UNIT = 1,
    KIND_SHIP = 2,
    KIND_CHARACTER_CARD_ID = 3,
    KIND_OP = 4,
    KIND_ITEM = 5,
}
