/// <summary>
/// attackAddの結果. WeaponInterface.WEAPON_RESULT_*のビットを組み合わせた値.
/// </summary>
public enum AttackResult
{
	MISS = WeaponInterface.WEAPON_RESULT_NONE,
	/// <summary>
	/// Combines the LINK and ADD bits into one mask value.
	/// </summary>
	OBJECT_OR_HIT = WeaponInterface.WEAPON_RESULT_LINK | WeaponInterface.WEAPON_RESULT_ADD,
}
