using System.Collections.Generic;
using UnityEngine;
using static PrilaLio.GameConnectProt;

/// <summary>
/// Sub-scene of the step-by-step (progressive) event: loads the event's stages, which of them the
/// player has cleared and how many players each has, and shows them in ProgressiveEventScene.
/// </summary>
public class ProgressiveManagerScene : ALVEDEX.Scene.Common.Event.BaseManagerScene
{
	/// <summary>
	/// The event's stages in order, with the player's clear flag and the player count of each, all
	/// at the same index.
	/// </summary>
	public class ProgressiveEvent
	{
		public List<progressive_event_data> progressiveEventDatas = new List<progressive_event_data>();
		public List<bool> isCleared = new List<bool>();
		public List<int> players = new List<int>();
	}

	private GameObject m_sceneObject;
	private ProgressiveEventScene m_eventScene;
	private ProgressiveManagerNetwork m_network = new ProgressiveManagerNetwork();
	private ProgressiveEvent m_eventData = new ProgressiveEvent();
	private stage_save_data[] m_saveDatas = new stage_save_data[0];
	private get_quest_player_num_R m_questPlayers;
	private string m_stageId;

	public ProgressiveManagerScene()
	{
	}

	/// <summary>
	/// Opens the event with the given stage selected and its details shown.
	/// </summary>
	public ProgressiveManagerScene(string stageId)
	{
		m_stageId = stageId;
	}

	private NetworkThreadObject[] Connect()
	{
		// The event data comes last; its end call fills m_eventData from all three replies.
		return new NetworkThreadObject[]
		{
			QuestSelectScene.createNormalStageMasterThread(false, true),
			QuestSelectScene.createEventStageMasterThread(false, true),
			m_network.CreateProgressiveEventClearInfo((stage_save_data[] _saveDatas) => { m_saveDatas = _saveDatas; }),
			m_network.CreateStagePlayerNum((get_quest_player_num_R _players) => { m_questPlayers = _players; }),
			m_network.CreateLoadProgressiveEventInfo((progressive_event_data[] _datas) => { SetEventData(_datas); }),
		};
	}

	/// <summary>
	/// A stage counts as cleared when its save flag is 3 (clear) or 4 (hard clear). A stage missing
	/// from the player count reply has 0 players.
	/// </summary>
	private void SetEventData(progressive_event_data[] datas)
	{
		m_eventData.progressiveEventDatas.Clear();
		m_eventData.isCleared.Clear();
		m_eventData.players.Clear();
		foreach (progressive_event_data data in datas)
		{
			bool isClear = false;
			foreach (stage_save_data save in m_saveDatas)
			{
				if (save.stage_id == data.stage_id && save.stage_free_flag >= 3)
				{
					isClear = true;
					break;
				}
			}
			int playerNum = 0;
			if (m_questPlayers != null && m_questPlayers.quest != null)
			{
				for (int i = 0; i < m_questPlayers.quest.Length; i++)
				{
					if (m_questPlayers.quest[i] == data.stage_id)
					{
						playerNum = m_questPlayers.player_num[i];
						break;
					}
				}
			}
			m_eventData.progressiveEventDatas.Add(data);
			m_eventData.isCleared.Add(isClear);
			m_eventData.players.Add(playerNum);
		}
		// The screen is made in init, before the first load has answered.
		if (m_eventScene != null)
		{
			m_eventScene.ListUpdate(m_eventData);
		}
	}

	public override NetworkThreadObject[] startConnect()
	{
		return Connect();
	}

	public override NetworkThreadObject[] returnConnect()
	{
		return Connect();
	}

	public override void init()
	{
		GameObject sceneObj = Resources.Load("Prefabs/Progressive/ProgressiveEventScene") as GameObject;
		m_sceneObject = GameObject.Instantiate(sceneObj);
		m_sceneObject.transform.SetParent(IResSceneManager.getInstance().mainCanvas);
		m_eventScene = m_sceneObject.transform.GetComponent<ProgressiveEventScene>();
		m_eventScene.SetData(m_eventData, m_stageId);
	}

	public override void main(IResInput input)
	{
		// The back key leaves like the home button.
		if (m_eventScene != null && !m_eventScene.isSceneEnd && input.isBackKey())
		{
			m_eventScene.GoToHome();
		}
	}

	public override void popFunc()
	{
		DestroyObject();
	}

	public override void exit()
	{
		DestroyObject();
	}

	private void DestroyObject()
	{
		if (m_sceneObject == null)
		{
			return;
		}
		GameObject.Destroy(m_sceneObject);
		m_sceneObject = null;
	}

	public override void nextScene()
	{
		if (m_sceneObject == null)
		{
			return;
		}
		m_sceneObject.SetActive(false);
	}

	/// <summary>
	/// Coming back runs Connect again, so the list is rebuilt from the fresh data.
	/// </summary>
	public override void restart()
	{
		if (m_sceneObject == null)
		{
			return;
		}
		m_eventScene.ListUpdate(m_eventData);
		m_sceneObject.SetActive(true);
		m_eventScene.AnimationPlay();
	}
}
