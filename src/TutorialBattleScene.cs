using System.Collections.Generic;
using static PrilaLio.GameConnectProt;

/// <summary>
/// Tutorial quest battle on the local tutorial stage with no helper. It reports step 12, and the
/// tutorial result follows whatever the outcome.
/// </summary>
class TutorialBattleScene : BattleScene
{
	/// <summary>The enemy of the tutorial map, the starter unit that the tutorial checks first.</summary>
	private const long TUTORIAL_ENEMY_UNIT = 30000125;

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
		// The map is 24 by 32 cells of 30 pixels: the force's ship (camp 0) and six slots
		// (camp 1) at the bottom, three enemies (camp 10) at the top.
		param.m_battleInfo.Add(new List<battle_base_param> { createPlacement("0", "1", 0, 12, 30) });
		List<battle_base_param> own = new List<battle_base_param>();
		for (int i = 0; i < 6; i++)
		{
			own.Add(createPlacement("1", (i + 2).ToString(), 0, (byte)(2 + i * 4), 26));
		}
		param.m_battleInfo.Add(own);
		List<battle_base_param> enemies = new List<battle_base_param>();
		for (int i = 0; i < 3; i++)
		{
			enemies.Add(createPlacement("10", (i + 11).ToString(), TUTORIAL_ENEMY_UNIT, (byte)(6 + i * 6), 5));
		}
		param.m_battleInfo.Add(enemies);
		return param;
	}

	/// <summary>
	/// One placement of the tutorial map; unit_id 0 takes the unit of the force's slot.
	/// </summary>
	internal static battle_base_param createPlacement(string camp, string posId, long unitId, byte x, byte y)
	{
		battle_base_param p = new battle_base_param();
		p.camp = camp;
		p.pos_id = posId;
		p.unit_id = unitId;
		p.unit_level = 1;
		p.pos_x = x;
		p.pos_y = y;
		p.aggress = 1;
		return p;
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
