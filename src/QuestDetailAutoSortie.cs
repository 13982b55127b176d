/// <summary>
/// Tracks one raid boss auto sortie entry for a quest: it checks whether the sortie's team still
/// matches the player's and counts down the time left. UpdateAutoSortieRestTime seeds the countdown
/// from end_time and the clock, and HasTimeElapsed then subtracts real elapsed time on each call.
/// CompleteTo starts a batch of network threads. Their final success callback runs
/// AutoSortieResultTo, which builds the result parameters, adds any friend that was loaded, and
/// opens the result scene.
/// </summary>
public class QuestDetailAutoSortie
{
	private PrilaLio.GameConnectProt.raid_boss_sortie_data m_autoSortieData;
	private PrilaLio.GameConnectProt.stage_info_base_param m_questInfo;
	private string m_raidBossId;
	private System.TimeSpan m_autoSortieRestTime;
	private System.DateTime m_nowTime;
	private ResultScene2.NextParam m_autoSortieParam;
	private PrilaLio.GameConnectProt.friend_info m_friendInfo;
	private RaidBossAutoSortieResultScene m_raidBossAutoSortieResultScene;
	/// <summary>
	/// Set on the first success of the end call and never cleared, so an instance opens the result
	/// scene at most once.
	/// </summary>
	private bool m_isCallOnce;

	public QuestDetailAutoSortie(PrilaLio.GameConnectProt.raid_boss_sortie_data autoSortieData, PrilaLio.GameConnectProt.stage_info_base_param questInfo, string raidBossId)
	{
		m_autoSortieData = autoSortieData;
		m_questInfo = questInfo;
		m_raidBossId = raidBossId;
	}

	public bool CanAutoSortieForce()
	{
		// The converted index names the slot passed to IsSameForce and also picks which of the
		// player's forces is compared.
		int forceIndex = AutoSortieManager.ConvertToServerForClientForceIndex(m_autoSortieData);
		return AutoSortieManager.GetInstance().IsSameForce((byte)forceIndex, GlobalDatas.m_userdata.m_force[forceIndex]);
	}

	public bool HasTimeElapsed()
	{
		// UpdateAutoSortieRestTime must run first because it seeds m_nowTime; each call then
		// subtracts only the time since the previous call. Milliseconds are ignored below, so with
		// 0.4 s left every component is 0 and the sortie already counts as elapsed.
		m_autoSortieRestTime -= System.DateTime.Now - m_nowTime;
		m_nowTime = System.DateTime.Now;

		// TimeSpan components share the span's sign, so a negative remainder also counts as
		// elapsed.
		return m_autoSortieRestTime.Days <= 0
			&& m_autoSortieRestTime.Hours <= 0
			&& m_autoSortieRestTime.Minutes <= 0
			&& m_autoSortieRestTime.Seconds <= 0;
	}

	public void UpdateAutoSortieRestTime()
	{
		m_nowTime = System.DateTime.Now;

		// end_time is read as a remaining duration in HHMMSS form, so "013005" gives 1 h 30 min 5
		// s. Fewer than six characters or non-digits make Substring or int.Parse throw.
		string endTime = m_autoSortieData.end_time;
		int hours = int.Parse(endTime.Substring(0, 2));
		int minutes = int.Parse(endTime.Substring(2, 2));
		int seconds = int.Parse(endTime.Substring(4, 2));
		m_autoSortieRestTime = new System.TimeSpan(hours, minutes, seconds);
	}

	public System.TimeSpan GetRestTime()
	{
		return m_autoSortieRestTime;
	}

	private void AutoSortieResultTo()
	{
		PrilaLio.GameConnectProt.stage_info_base_param info = new PrilaLio.GameConnectProt.stage_info_base_param();
		info.id = m_questInfo.id;
		info.name = m_questInfo.name;
		info.en = m_questInfo.en;
		info.free_stage_id1 = m_questInfo.free_stage_id1;
		info.free_stage_id2 = m_questInfo.free_stage_id2;
		info.location = m_questInfo.location;

		m_autoSortieParam.m_raidBossID = m_raidBossId;
		m_autoSortieParam.m_win = 1;
		m_autoSortieParam.m_info = info;
		m_autoSortieParam.m_raidboss_level = int.Parse(m_autoSortieData.boss_level);
		m_autoSortieParam.m_requestRaidBoss.raid_boss_id = m_raidBossId;
		m_autoSortieParam.m_requestRaidBoss.stage_id = m_questInfo.id;

		// A friend_id of 0 means no friend joined. Otherwise the name and wakaba_mark come from
		// m_friendInfo, the object CompleteTo handed to CreateLoadFriendInfo.
		if (m_autoSortieData.friend_id != 0)
		{
			FriendData_Quest friend = new FriendData_Quest();
			friend.m_leader_id = m_autoSortieData.friend_leader_unit_id;
			friend.m_leader_level = m_autoSortieData.friend_leader_unit_level;
			friend.m_chara_id = m_autoSortieData.friend_leader_character_id;
			friend.m_chara_level = m_autoSortieData.friend_leader_character_level;
			friend.m_subseat_chara_id = m_autoSortieData.friend_leader_sub_character_id;
			friend.m_guest = 0;
			friend.m_friend_id = m_autoSortieData.friend_id;
			friend.m_friend_name = m_friendInfo.name;
			friend.m_wakaba_flag = m_friendInfo.wakaba_mark;
			m_autoSortieParam.m_friend.Add(new ResultObject2.ResultObjectFriend(friend));
		}

		MenuScene menuScene = MenuScene.m_instance;
		m_raidBossAutoSortieResultScene.Ready(menuScene, m_autoSortieParam);
		menuScene.clearAddScene(new MenuScene.MenuSubScene[] { m_raidBossAutoSortieResultScene });
	}

	public void CompleteTo()
	{
		AutoSortieManager manager = AutoSortieManager.GetInstance();
		// AutoSortieResultTo depends on the param and scene set here, and the end call that runs
		// it is added as the last thread.
		m_autoSortieParam = manager.GetAutoSortieParam(m_autoSortieData);
		m_raidBossAutoSortieResultScene = new RaidBossAutoSortieResultScene();
		m_raidBossAutoSortieResultScene.autoSortieData = m_autoSortieData;

		System.Collections.Generic.List<NetworkThreadObject> threads = new System.Collections.Generic.List<NetworkThreadObject>();
		threads.Add(LocalSaveData.createGetTicketThread(MenuScene.m_instance, NetworkSetting.IS_DUMMY_CONNECT_QUEST, null, false, string.Empty));
		threads.Add(m_raidBossAutoSortieResultScene.CreateAutoSortieCompletedThread(m_autoSortieParam, NetworkSetting.IS_DUMMY_CONNECT_QUEST));

		if (m_autoSortieData.friend_id != 0)
		{
			m_friendInfo = new PrilaLio.GameConnectProt.friend_info();
			threads.Add(manager.CreateLoadFriendInfo(m_autoSortieData.friend_id, m_friendInfo));
		}

		threads.Add(createAutoSortieCompleteEndCall());
		MenuScene.m_instance.connectStart(threads.ToArray());
	}

	private NetworkThreadObject createAutoSortieCompleteEndCall()
	{
		return new NetworkThreadObject(() => null, MenuScene.m_instance.createSuccessCall((_dummy) => {
			if (m_isCallOnce)
			{
				return;
			}

			m_isCallOnce = true;
			AutoSortieResultTo();
		}), MenuScene.m_instance.createErrorCall(()=>{}), true, 0, 0, false, string.Empty);
	}
}
