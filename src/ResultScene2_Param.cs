/*
 * NextParam carries what the battle passes to the result screen, and the quest-end response adds
 * to it the reward lists, container ids and capital split. The force, friend and lost option lists
 * feed the thumbnail rows in init. m_get_container lists the containers won, which the quest-end
 * callback turns into the silver count and the gold, normal and rainbow id lists.
 */
using System.Collections.Generic;
using static PrilaLio.GameConnectProt;
using UnityEngine;

public partial class ResultScene2 : MenuScene.MenuSubScene
{
public class NextParam : IResSceneManager.NextParamInterface
{
	
	public class SpTime
	{
		/// <summary>
		/// Clear time in seconds; init shows it truncated to hundredths.
		/// </summary>
		public float time = 999f;

		public SpTime()
		{
			
		}
	}
	
	public class RaidBossState
	{
		public int damage;
		public string pos_pod = string.Empty;

		public RaidBossState()
		{
			
		}
	}
	
	/// <summary>
	/// 1 means a win; the screen treats every other value as a loss.
	/// </summary>
	public byte m_win;
	public PrilaLio.GameConnectProt.stage_info_base_param m_info;
	public bool m_gbreak;
	public NextParam.SpTime m_clearTime;
	public bool m_new_record;
	/// <summary>
	/// Count of silver containers won, raised once per code 0 in m_get_container.
	/// </summary>
	public int m_silver_container;
	/// <summary>
	/// Capital kept by silver containers, which init adds back when showing the capital.
	/// </summary>
	public int m_silver_container_capital;
	public bool[] m_break = new bool[7];
	public short[] m_unitbreakNum = new short[7];
	public List<present_data> m_presentsList = new List<present_data>();
	public List<present_data> m_first_clear_reward = new List<present_data>();
	public List<present_data> m_no_continue_clear_reward = new List<present_data>();
	/// <summary>
	/// One entry per force member; init reads them by index into pairs of thumbnail slots.
	/// </summary>
	public List<ResultObject2.ResultObjectForce> m_force = new List<ResultObject2.ResultObjectForce>();
	public List<ResultObject2.ResultObjectFriend> m_friend = new List<ResultObject2.ResultObjectFriend>();
	public List<ResultObject2.ResultObjectLostOp> m_lost = new List<ResultObject2.ResultObjectLostOp>();
	/// <summary>
	/// Ids of items used; the quest-end callback takes one off each owned item found here.
	/// </summary>
	public int[] m_itemID = new int[4];

	public quest_end_Q m_request = new quest_end_Q();

	public raid_boss_end_Q m_requestRaidBoss = new raid_boss_end_Q();

	public List<NextParam.RaidBossState> m_raidBossState = new List<NextParam.RaidBossState>();

	public int draw_exp = -1;

	public int draw_capital = -1;
	
	public bool m_firsttime_hardmode_win;

	public int m_raidboss_level;

	public string m_raidBossID = "0";

	/// <summary>
	/// Container codes: 0 silver, 1 gold, 3 rainbow; any other code is skipped when the ids are
	/// assigned.
	/// </summary>
	public List<int> m_get_container = new List<int>();
	
	/// <summary>
	/// Container reward ids filled by the quest-end callback from main_cord.
	/// </summary>
	public List<long> m_gold_container = new List<long>();

	public List<long> m_normal_haro = new List<long>();

	public List<long> m_rainbow_haro = new List<long>();

	public bool m_exp_campaign;

	public PrilaLio.GameConnectProt.random_event_quest_data questData;

	public long buildingGetPoint;

	public long buildingTotalPoint;

	public NextParam()
	{
		
	}
}
}
