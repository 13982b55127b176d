/// <summary>
/// コンテナ発見能力. 持ち主がコンテナを見つけたときに知らせを出す.
/// </summary>
public class ContainerFinder : ActiveAbility
{
	protected BattleUnit m_unit;

	public ContainerFinder(BattleUnit unit)
	{
		m_unit = unit;
	}

	public void find()
	{
		// Each call adds a new text object over the owning unit to the battle effect manager.
		BattleScene.getEffectObjManager().add(new DmageDrawObject(m_unit, "コンテナ発見", 10f, 0, false, false, false));
	}
}
