/// <summary>
/// ACE図鑑のページ. The ace junk request sends its card type as item_type.
/// </summary>
public class HomeAceCardListPage_V3
{
    /// <summary>エースの種類: the values of GameEnum.ACE_TYPE.</summary>
    public enum ACETYPE
    {
        ACEMS = GameEnum.ACE_TYPE.type_unit,
        ACECHARACTOR = GameEnum.ACE_TYPE.type_chara,
    }
}
