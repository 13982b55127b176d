/*
 * Declares an empty class with only a parameterless constructor and no state.
 */
namespace Battle
{
public class UnitMassManager
{
	public UnitMassManager() {
	}
}
}
