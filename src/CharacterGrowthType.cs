/// <summary>
/// キャラクター成長タイプ: [growth type, stat (0 power, 1 defence, 2 response, 3 awakening),
/// level band (one each 20 levels)] the percent of the growth a character of the type gets.
/// CharacterGrowthTypeDatabase fills it from character_growth_type.bytes.
/// </summary>
public class CharacterGrowthType
{
    public static int[,,] GrowthTypeParam;
}
