/// <summary>
/// Tutorial quest battle on the local tutorial stage with no helper. It reports step 12, and the
/// tutorial result follows whatever the outcome.
/// </summary>
class TutorialBattleScene : BattleScene
{
	public TutorialBattleScene(MenuScene manager)
		: base(manager, createParam())
	{
	}

	private static BattleScene.NextParam createParam()
	{
		BattleScene.NextParam param = new BattleScene.NextParam();
		param.type = BattleScene.NextParam.BATTLE_STAGE_TYPE.Normal_Stage;
		param.m_stage = TutorialMenuScene.getTutorialStageInfo();
		param.m_friend = new FriendData_Quest();
		param.farst_play = true;
		return param;
	}

	public override NetworkThreadObject[] startConnect()
	{
		return new NetworkThreadObject[] {
			LocalSaveData.createGetTicketThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_TITLE),
			TutorialMenuScene.createNextTutorialThread(m_manager, 12, NetworkSetting.IS_DUMMY_CONNECT_TITLE),
		};
	}

	public override bool isDrawGuide()
	{
		return false;
	}

	public override void nextScene()
	{
		BattleScene.UnitMassManager.exit();
		m_unitManager.ability4Reset();
		m_unitManager.setAddLevel(0, 0, 0);
		m_manager.clearAddScene(new MenuScene.MenuSubScene[] { new TutorialResultScene01(m_manager) });
	}
}
