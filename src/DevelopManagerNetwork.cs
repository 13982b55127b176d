/*
 * Builds NetworkThreadObject requests for the development event. Two methods load the event info
 * for the current user and event id; one routes results through MenuScene and the other through
 * the NetworkManager_V3 singleton. A third checks a stage using the stored ticket. Each request is
 * built inside a connectSetup delegate, so the user id and ticket are read when that delegate
 * runs. Each success handler calls the caller's callback only for a non-null result whose success
 * equals 1; the error handlers do nothing.
 */
using static PrilaLio.GameConnectProt;
using UnityEngine;

public sealed class DevelopManagerNetwork
{
	public delegate void SuccessEventDataCallback(get_exploit_event_R developEventData);
	/// <summary>
	/// The callback is skipped when the result is null or success is not 1, so callers get no
	/// notice of failure.
	/// </summary>
	public NetworkThreadObject CreateLoadDevelopEventInfo(SuccessEventDataCallback callback)
	{
		NetworkThreadObject.connectSetup inputSuccess = delegate
		{
			get_exploit_event_Q get_exploit_event_Q = new get_exploit_event_Q();
			get_exploit_event_Q.user_id = LocalSaveData.getUserID();
			get_exploit_event_Q.event_id = GMenu_MainMenu.eventInfo.developEventId;
			return get_exploit_event_Q;
		};
		NetworkThreadObject.connectSuccess successResponse = delegate(PrilaLio.GameConnect.GssProtocolBase _result)
		{
			if (_result == null)
			{
				return;
			}
			get_exploit_event_R get_exploit_event_R = _result as get_exploit_event_R;
			if (get_exploit_event_R.success != 1)
			{
				return;
			}
			callback(get_exploit_event_R);
		};
		MenuScene.addCallback errorResponse = delegate
		{
			return;
		};
		// Success and error handling are wrapped by MenuScene's createSuccessCall and
		// createErrorCall.
		return new NetworkThreadObject(inputSuccess, MenuScene.m_instance.createSuccessCall(successResponse), MenuScene.m_instance.createErrorCall(errorResponse), false, 200, 0, true, string.Empty);
	}

	/// <summary>
	/// Builds the same request as CreateLoadDevelopEventInfo, but wraps the handlers with the
	/// NetworkManager_V3 singleton instead of MenuScene.
	/// </summary>
	public NetworkThreadObject CreateLoadDevelopEventInfoV3(SuccessEventDataCallback callback)
	{
		NetworkThreadObject.connectSetup inputSuccess = delegate
		{
			get_exploit_event_Q get_exploit_event_Q = new get_exploit_event_Q();
			get_exploit_event_Q.user_id = LocalSaveData.getUserID();
			get_exploit_event_Q.event_id = GMenu_MainMenu.eventInfo.developEventId;
			return get_exploit_event_Q;
		};
		NetworkThreadObject.connectSuccess successResponse = delegate(PrilaLio.GameConnect.GssProtocolBase _result)
		{
			if (_result == null)
			{
				return;
			}
			get_exploit_event_R get_exploit_event_R = _result as get_exploit_event_R;
			if (get_exploit_event_R.success != 1)
			{
				return;
			}
			callback(get_exploit_event_R);
		};
		NetworkManager_V3.addCallback errorResponse = delegate
		{
			return;
		};
		return new NetworkThreadObject(inputSuccess, SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall(successResponse), SingletonMonoBehaviour<NetworkManager_V3>.Instance.createErrorCall(errorResponse), false, 200, 0, true, string.Empty);
	}

	public delegate void SuccessStageInfoCallback(raid_boss_check_R stageInfo);
	/// <summary>
	/// stage_id is captured by the setup delegate and sent with result_flag 0.
	/// </summary>
	public NetworkThreadObject CreateDevelopStageInfo(SuccessStageInfoCallback callback, string stage_id)
	{
		NetworkThreadObject.connectSetup inputSuccess = delegate
		{
			raid_boss_check_Q raid_boss_check_Q = new raid_boss_check_Q();
			raid_boss_check_Q.user_id = LocalSaveData.getUserID();
			// The ticket id is read from local save data when the setup delegate runs.
			raid_boss_check_Q.ticket_id = LocalSaveData.getTicketID();
			raid_boss_check_Q.stage_id = stage_id;
			raid_boss_check_Q.result_flag = 0;
			return raid_boss_check_Q;
		};
		NetworkThreadObject.connectSuccess successResponse = delegate(PrilaLio.GameConnect.GssProtocolBase _result)
		{
			// イベントストアを呼ぶ前にチケットを削除
			// ゼロ段階目はボスではないので途中でこけることがあるため
			LocalSaveData.deleteTicketID();
			// The ticket is deleted before the result is checked, so it is removed even when the
			// result is null or unsuccessful.
			if (_result == null)
			{
				return;
			}
			raid_boss_check_R raid_boss_check_R = _result as raid_boss_check_R;
			if (raid_boss_check_R.success != 1)
			{
				return;
			}
			callback(raid_boss_check_R);
		};
		MenuScene.addCallback errorResponse = delegate
		{
			return;
		};
		return new NetworkThreadObject(inputSuccess, MenuScene.m_instance.createSuccessCall(successResponse), MenuScene.m_instance.createErrorCall(errorResponse), false, 200, 0, true, string.Empty);
	}
}
