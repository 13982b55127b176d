/// <summary>
/// A weapon that never creates attack objects: attackAdd always returns 0, while range reports a
/// fixed 250.
/// </summary>
class DummyWeapon : WeaponInterface {
	public DummyWeapon() : base() {
		
	}
	
	public static new DummyWeapon createObject(
		BattleAnimetionData data,
		BattleUnit unit,
		WeaponInterface.AddParam p) {
		DummyWeapon ret = new DummyWeapon();
		ret.init(unit,data,p);
		return ret;
	}
	
	public override int attackAdd(ObjectManager manager,BattleUnit temp) {
		return 0;
	}
	
	public override float range() {
		return 250;
	}
}
