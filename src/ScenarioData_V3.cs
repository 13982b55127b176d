/*
 * Holds scenario data in static fields shared across scenes: the current selection plus the master
 * and saved-state lists. ScenarioInfoBaseParam_V3 copies the fields listed in its constructor from
 * a received v3_scenario_info_base_param and derives a mode from the ID. ScenarioSaveData_V3 and
 * QuestNodeData_V3 are plain data holders.
 */
using UnityEngine;
using System.Collections.Generic;
using static PrilaLio.GameConnectProt;
using Constants;

public class ScenarioData_V3 {
	/// <summary>
	/// These are static, so the selection survives scene loads until overwritten;
	/// ScenarioHeaderPanel_V3 reads selectedMapID.
	/// </summary>
	public static int selectedSeriesID=0;
	public static int selectedMapID = 0;
	public static int selectedMode;
	public static ScenarioInfoBaseParam_V3 selectedInfo;
	public static ScenarioSaveData_V3 selectedSaveData;

	public static List<ScenarioInfoBaseParam_V3> MasterScenarioInfoList = new List<ScenarioInfoBaseParam_V3>();
	public static List<ScenarioSaveData_V3> ScenarioStateInfoList = new List<ScenarioSaveData_V3>();
}
public class ScenarioInfoBaseParam_V3 :v3_scenario_info_base_param {
	public int mode;
	public int exp;
	public int capital;
	public ScenarioInfoBaseParam_V3(v3_scenario_info_base_param t) {
		id = t.id;
		name = t.name;
		map_id = t.map_id;
		free_scenario_id1 = t.free_scenario_id1;
		free_scenario_id2 = t.free_scenario_id2;
		en = t.en;
		location = t.location;
		type = t.type;
		level = t.level;
		command_clear_reward_num = t.command_clear_reward_num;
		command_clear_reward_array = t.command_clear_reward_array;
		command_clear_reward_item_num_array = t.command_clear_reward_item_num_array;
		command_clear_terms_array = t.command_clear_terms_array;
		first_clear_reward_num = t.first_clear_reward_num;
		first_clear_reward_array = t.first_clear_reward_array;
		first_clear_reward_item_num_array = t.first_clear_reward_item_num_array;
		series = t.series;
		coordinate = t.coordinate;
		button_type = t.button_type;
		end_time = t.end_time;
		exp = t.exp;
		exp_multi = t.exp_multi;
		capital = t.capital;
		capital_multi = t.capital_multi;
		three_way_type = t.three_way_type;
		max_attack_power = t.max_attack_power;
		max_dexterity = t.max_dexterity;
		normal_attack_power = t.normal_attack_power;
		normal_dexterity = t.normal_dexterity;
		//2,4,6,8,10
		if (long.Parse(id) % 2 == 0) {
			mode = (int)SCENARIO_TYPE.ELITE;
		} else {
			mode = (int)SCENARIO_TYPE.SYSTEMATIC;
		}
	}
}
//プレイした通常シナリオ、優先シナリオのコマンドシナリオのクリアフラグ
public class ScenarioSaveData_V3{
	public string id;
	public int scenarioFreeFlag;
	public short ScenarioCommandIdNum;
	public int[] ScenarioCommandIdArray;
	
}
public class QuestNodeData_V3{
	public int SerieId;
	public int MapId;
	public int Type;
	public int ClearState;
}
