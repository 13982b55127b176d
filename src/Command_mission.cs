/*
 * Tracks up to three battle missions. set_command resets every slot and then fills the slots from
 * the BattleData_V3 singleton's scenario commands, sorted by order. add_elpsed_time counts frames,
 * and check_mission_func is polled for one mission at a time with the latest battle counts. A
 * mission ends through set_end_flag, which records whether it succeeded.
 */
using UnityEngine;
using System.Collections.Generic;
using static PrilaLio.GameConnectProt;

public class Command_mission
{
	public int elapsed_time;

	public enum COMMAND_RESULT
	{
		NONE,           		// なし.
		SUCCESS,            	// 成功.
		FAILURE,				// 失敗.
	};
	
	public enum COMMAND_TYPE
	{
		BREAK_ENEMY_COUNT = 1,  // 敵機体撃破数.
		BREAK_ENEMY_ALL = 2,    // 敵機体全滅
		BREAK_ENEMY_UNIT = 3,   // 指定敵機体撃破.
		BREAK_ENEMY_UNIT_TIMELIMIT = 4, // 敵機体指定時間内に撃破
		ALIVE_UNIT = 5,     	// 指定自機体生存.
	};
	
	/// <summary>
	/// Instance initializers run after the static COMMAND_MAX_COUNT is set, so each array gets 3
	/// slots.
	/// </summary>
	public short[] break_condition = new short[COMMAND_MAX_COUNT];
	public int[] time_condition = new int[COMMAND_MAX_COUNT];
	public int[] target_condition = new int[COMMAND_MAX_COUNT];
	public int[] mission_type = new int[COMMAND_MAX_COUNT];
	public bool[] end_flag = new bool[COMMAND_MAX_COUNT];
	public bool[] result_flag = new bool[COMMAND_MAX_COUNT];
	public int [] scenario_id = new int[COMMAND_MAX_COUNT];
	public float command_success_time;
	public string[] mission_text = new string[COMMAND_MAX_COUNT];
	/// <summary>
	/// One prefix for each of the three slots, prepended to active mission text.
	/// </summary>
	private string[] mission_order_id = new string[] {"①","②","③"};
	
	public static int COMMAND_MAX_COUNT = 3;

	public void set_end_flag(int num,bool flag,bool res_flag)
	{
		end_flag[num] = flag;
		result_flag[num] = res_flag;
		if(res_flag)
		{
		}
	}
	
	public bool get_end_flag(int num)
	{
		return end_flag[num];
	}
	
	public void add_elpsed_time()
	{
		elapsed_time++;
	}
	
	public int get_elpsed_time()
	{
		return elapsed_time;
	}
	
	List<v3_scenario_command_data> commanddata = new List<v3_scenario_command_data>(); // コマンドデータ.
	
	// ミッションの設定.
	public void set_command()
	{
		for(int i = 0; i < COMMAND_MAX_COUNT; i++)
		{
			// A time limit and type of -1 mark a slot that no command fills.
			time_condition[i] = -1;
			end_flag[i] = false;
			result_flag[i] = false;
			target_condition[i] = 0;
			break_condition[i] = 0;
			mission_type[i] = -1;
		}
		elapsed_time = 0;
		
		time_condition[1] = -1;
		
		// Without the singleton, the slots stay in the reset state above.
		if(SingletonMonoBehaviour<BattleData_V3>.Instance==null){
			return;
		}
		
		commanddata.Clear();
		for(int i = 0;i < SingletonMonoBehaviour<BattleData_V3>.Instance.scenario_command_data.Length;i++)
		{
			commanddata.Add(SingletonMonoBehaviour<BattleData_V3>.Instance.scenario_command_data[i]);
		}
		// Sorted ascending by order, so slot i receives the i-th command.
		commanddata.Sort((v3_scenario_command_data com1, v3_scenario_command_data com2) => { return com1.order - com2.order; });
		
		
		
		// The data must hold at most three commands; a fourth would throw IndexOutOfRangeException
		// on the fixed arrays.
		for(int i = 0;i < commanddata.Count;i++)
		{
			scenario_id[i] = commanddata[i].scenario_command_id;
			mission_type[i] = commanddata[i].command_id;
			// time_limit arrives as a string, and int.Parse throws on null or non-numeric text; a
			// limit of 0 means no time limit.
			time_condition[i] = int.Parse(commanddata[i].time_limit);
			break_condition[i] = commanddata[i].down_count;
			
			if(commanddata[i].target_appli_item_id != null){
				target_condition[i] = int.Parse(commanddata[i].target_appli_item_id);
			}
			
			// Inactive commands get empty text, and check_mission_func returns NONE for any slot
			// whose text is empty.
			mission_text[i] = commanddata[i].active_flag == 1 ? mission_order_id[i] + commanddata[i].command_description : string.Empty;
			
			// A type 5 (survive) mission starts as succeeded and only fails if its unit is broken.
			if(mission_type[i] == 5)
			{
				result_flag[i] = true;
			}
		}
	}
	
	public COMMAND_RESULT check_mission_func(int i, long break_unit, int enemy_count, int enemy_break_count = 0)
	{
		if(get_end_flag(i))
		{
			return COMMAND_RESULT.NONE;
		}
		
		if(mission_text[i] == string.Empty)
		{
			return COMMAND_RESULT.NONE;
		}

		// elapsed_time counts frames, so dividing by the frame rate gives whole seconds; for
		// example, 1250 frames at 60 is 20 s, which is still inside a 30 s limit. A limit of 0
		// never expires.
		if(((elapsed_time / BattleSceneV3.ApplicationFrameRate) < time_condition[i])||(time_condition[i]==0))
		{

			switch (mission_type[i])
			{
			case 1:  // 敵撃破数.
				{
					// Succeeds once the global break count from BattleChecker reaches the target.
					if (BattleChecker.getBreak() >= break_condition[i])
					{
						set_end_flag(i, true, true);
						return COMMAND_RESULT.SUCCESS;
					}
					break;
				}
			case 2:  // 敵全滅.
				{
					if (enemy_count == enemy_break_count)
					{
						set_end_flag(i, true, true);
						return COMMAND_RESULT.SUCCESS;
					}
					break;
				}
			case 3:  // 指定敵撃破.
			case 4:	 // 指定時間内敵撃破.
				{
					if(target_condition[i] == break_unit)
					{
						set_end_flag(i, true, true);
						return COMMAND_RESULT.SUCCESS;
					}
					break;
				}
			case 5: // 自機指定時間内生存.
				{
					// The watched own unit was broken, so the survive mission fails.
					if(target_condition[i] == break_unit)
					{
						set_end_flag(i, true, false);
						return COMMAND_RESULT.FAILURE;
					}
					break;
				}
			}
		}
		else
		{
			// Time has run out: a survive mission succeeds and any other type fails. Either way
			// this call returns NONE, so the outcome is kept only in result_flag.
			if (mission_type[i] == 5)
			{
				set_end_flag(i, true, true);					
			}
			else
			{
				set_end_flag(i, true, false);
			}
		}
		return COMMAND_RESULT.NONE;
	}
}
