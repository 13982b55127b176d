namespace ALVEDEX.Common.Define
{
	/// <summary>
	/// 武器インターフェイスデータ.
	/// </summary>
	public static class WeaponInterfaceData
	{
		/// <summary>
		/// 攻撃力.
		/// </summary>
		public const string ATTACK_CODE = "attack";

		/// <summary>
		/// ダメージ.
		/// </summary>
		public const string DAMAGE_CODE = "damage";
	}
}
