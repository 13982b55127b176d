/// <summary>
/// Rolls a factor of 0.5 plus 0.1 times a random draw when built; exec adds 300 times it, cast to
/// short, to the gauge.
/// </summary>
class Contents_SkillGauge : ContainerContentsBase
{
	float per;

	public Contents_SkillGauge()
	{
		per = 0.5f + 0.1f * GameParameter.getRandum (6);
	}

	public override void exec(UnitManager manager, BattleUnit unit)
	{
		BattleScene.addGauge ((short)(300.0f * per));
		BattleScene.addGuideMessage("コンテナ破壊：戦いの記憶を入手！スキルコンビネーション値が上昇します。");
	}
}
