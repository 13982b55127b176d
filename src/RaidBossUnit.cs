/// <summary>
/// レイドボス. この戦闘で与えられたダメージを m_damage に貯め、結果でサーバーに送る.
/// </summary>
public class RaidBossUnit : BattleUnit2
{
	public long m_damage;

	public RaidBossUnit(UnitManager manager, MachineParameter param, bool hit)
		: base(manager, param, hit)
	{
	}

	public override bool isRaidBoss()
	{
		return true;
	}

	/// <summary>
	/// Damage is the HP drop measured around the base call, so m_damage adds only what actually
	/// came off m_nowHP.
	/// </summary>
	public override void unitDamage(long[] d)
	{
		long before = m_nowHP;
		base.unitDamage(d);
		m_damage += before - m_nowHP;
	}
}
