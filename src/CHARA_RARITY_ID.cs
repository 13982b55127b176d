/// <summary>
/// キャラクターのレアリティ (CharaObject.getRarity). 1から順に並ぶ.
/// </summary>
public static class CHARA_RARITY_ID
{
	public const byte R = 1;
	/// <summary>
	/// Each two-name rarity sits between its neighbours, for example R_SR 2 between R 1 and SR 3.
	/// </summary>
	public const byte R_SR = 2;
	public const byte SR = 3;
	public const byte SR_SSR = 4;
	public const byte SSR = 5;
	public const byte SSR_ASSIAL = 6;
	public const byte ASSIAL = 7;
	public const byte ASSIAL_L = 8;
	public const byte L = 9;
}
