/*
 * Fills the V3 result screen once, on Start. The information text depends on whether
 * BattleData_V3.clear is 1. Each group panel gets its own index. The mission texts come from the
 * battle's scenario commands. The loot panel then starts its stacked animation, which the panels
 * continue themselves.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using static PrilaLio.GameConnectProt;

/// <summary>
/// V3リザルトシーンの管理。出撃した部隊の結果、指令の達成状況、戦利品の演出を出す。
/// </summary>
public class ResultManager_V3 : MonoBehaviour
{
	/// <summary>
	/// 部隊ごとの結果パネル(部隊A〜C)
	/// </summary>
	[SerializeField]
	private ResultGroupPanel_V3[] groupPanels;

	/// <summary>
	/// 戦利品パネル
	/// </summary>
	[SerializeField]
	private ResultPanel_V3 resultPanel;

	/// <summary>
	/// 指令の文言
	/// </summary>
	[SerializeField]
	private Text[] commandMissionText = new Text[3];

	[SerializeField]
	private InformationPanel_V3 informationPanel;

	private static readonly string[] MISSION_ORDER_ID = new string[] { "①", "②", "③" };

	void Start()
	{
		bool isClear = SingletonMonoBehaviour<BattleData_V3>.Instance.clear == 1;
		informationPanel.SetText(isClear ? informationPanel.ResultScene_Text : informationPanel.ResultScene_Lose_Text);

		// 出撃していない部隊はパネルごと隠れる
		for (int i = 0; i < groupPanels.Length; i++)
		{
			// Each panel is given its array index as its force number.
			groupPanels[i].SetForceNumber((byte)i);
		}

		UpdateScenarioText(SingletonMonoBehaviour<BattleData_V3>.Instance.scenario_command_data, commandMissionText);

		// 戦利品を順に出す。続きは各パネルの演出終了イベントが PlayStackAnime を呼ぶ
		resultPanel.StackAnimationPanel();
		resultPanel.PlayStackAnime();
	}

	/// <summary>
	/// 指令を order 順に texts へ出す。有効でない指令と指令の無い欄は空にする。
	/// </summary>
	public static void UpdateScenarioText(v3_scenario_command_data[] commandData, Text[] texts)
	{
		List<v3_scenario_command_data> commands = new List<v3_scenario_command_data>();
		if (commandData != null)
		{
			commands.AddRange(commandData);
		}
		// Sorts ascending by order; for example, orders 3, 1, 2 fill slots ①, ② and ③ with orders
		// 1, 2 and 3.
		commands.Sort((v3_scenario_command_data com1, v3_scenario_command_data com2) => { return com1.order - com2.order; });

		for (int i = 0; i < texts.Length; i++)
		{
			// Slot i shows the i-th command only when it is active; an inactive command leaves its
			// slot empty instead of moving later ones up. texts may hold at most three entries,
			// one per marker in MISSION_ORDER_ID.
			if (i < commands.Count && commands[i].active_flag == 1)
			{
				texts[i].text = MISSION_ORDER_ID[i] + commands[i].command_description;
			}
			else
			{
				texts[i].text = string.Empty;
			}
		}
	}
}
