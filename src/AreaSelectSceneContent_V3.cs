/*
 * Static helpers over scenario info. One tests end_time for a sentinel value. The other collects
 * every master scenario that names the given scenario's id in either free_scenario_id slot.
 */
using System.Collections.Generic;
using System.Xml.XPath;

public class AreaSelectSceneContent_V3 {

	public static bool IsEndTime(ScenarioInfoBaseParam_V3 infoBaseParam)
	{
		//end_timeが NULLなら無限に開催だから true
		if(infoBaseParam.end_time == "000000")
		{
			// Only the exact string "000000" counts; any other end_time gives false.
			return true;
		}
		
		return false;
	}

	public static List<ScenarioInfoBaseParam_V3> getLastScenarioList(ScenarioInfoBaseParam_V3 info)
	{
		List<ScenarioInfoBaseParam_V3> lastScenarioInfoList = new List<ScenarioInfoBaseParam_V3> ();

		for(int i = 0 ; i < ScenarioData_V3.MasterScenarioInfoList.Count;i++)
		{
			// A scenario that matches both slots is still added once, because each master entry is
			// visited once.
			if(info.id == ScenarioData_V3.MasterScenarioInfoList[i].free_scenario_id1 || info.id == ScenarioData_V3.MasterScenarioInfoList[i].free_scenario_id2)
			{
				lastScenarioInfoList.Add(ScenarioData_V3.MasterScenarioInfoList[i]);
			}
		}

		return lastScenarioInfoList;
	}
}
