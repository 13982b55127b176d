/// <summary>
/// Result flags a weapon's attackAdd returns to the unit: bit 1 stops its move, bit 2 keeps its
/// way. A melee hit sets both; no attack sets none.
/// </summary>
public enum WEAPON_INDEX
{
	WEAPON_NONE = 0,
	WEAPON_MELEE = 3,
}
