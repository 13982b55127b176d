/// <summary>
/// Grants one ticket on exec through the checker and posts a guide message.
/// </summary>
class Contents_Ticket : ContainerContentsBase
{
	int num;
	
	public Contents_Ticket()
	{
		num = 1;
	}

	public override void exec(UnitManager manager, BattleUnit unit)
	{
		BattleChecker.addTicket(num);
		BattleScene.addGuideMessage("コンテナ破壊：ガシャ券を" + num + "枚入手！");
	}
}
