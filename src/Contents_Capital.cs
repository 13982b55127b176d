/// <summary>
/// Rolls 100 plus 100 times a random draw once when built; exec credits that capital and announces
/// it.
/// </summary>
class Contents_Capital : ContainerContentsBase
{
	int cap;
	
	public Contents_Capital()
	{
		cap = 100 + (100 * GameParameter.getRandum(10));
	}
	
	public override void exec(UnitManager manager, BattleUnit unit)
	{
		BattleChecker.addCapital(cap);
		BattleScene.addGuideMessage("コンテナ破壊：" + cap + "ＣＡＰＩＴＡＬを入手！");
	}
}
