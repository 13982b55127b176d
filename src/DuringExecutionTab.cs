/*
 * Stores a task list sorted by end time through SetTaskInfo, then counts how many entries have
 * type 2.
 */
using static PrilaLio.GameConnectProt;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class DuringExecutionTab : MonoBehaviour
{
	public List<v3_task_data> taskList;

	void Start()
	{
	}

	void Update()
	{
	}

	public void SetTaskInfo(List<v3_task_data> in_taskList)
	{
		// OrderBy is stable, so tasks with equal end-time keys keep their input order, and the
		// caller's list is left unreordered.
		taskList = in_taskList.OrderBy(x => DevelopStatus_V3.SetEndTime( x.end_time)).ToList();
	}

	public int GetTaskNum()
	{
		int num = 0;
		for(int i = 0; i < taskList.Count; i++)
		{
			if(taskList[i].type == 2)
			{
				num++;
			}
		}
		return num;
	}
}
