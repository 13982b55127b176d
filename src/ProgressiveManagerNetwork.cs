/// <summary>
/// Builds NetworkThreadObject requests for progressive event data, each from a setup delegate that
/// creates the request, a success delegate that unpacks the reply and an error handler that does
/// nothing. The event requests ask for one event, the current progressiveEventId, and hand the
/// reply's event array to the caller; the clear request asks for every stage save state of the
/// local user. Replies that are null or whose success field is not 0x1 are dropped without calling
/// back, while CreateStagePlayerNum drops only null replies.
/// </summary>
sealed public class ProgressiveManagerNetwork
{
	public delegate void SuccessCallback(PrilaLio.GameConnectProt.progressive_event_data[] progressiveEventData);

	public NetworkThreadObject CreateLoadProgressiveEventInfo(SuccessCallback callback)
	{
		NetworkThreadObject.connectSetup connect = delegate() {
			// num is 1 to match the single id in event_ids.
			return new PrilaLio.GameConnectProt.get_progressive_event_Q() { num = 0x1, event_ids = new short[] { GMenu_MainMenu.eventInfo.progressiveEventId } };
		};

		NetworkThreadObject.connectSuccess success = delegate(PrilaLio.GameConnect.GssProtocolBase _result) {
			if (_result == null)
			{
				return;
			}
			var _recQ = _result as PrilaLio.GameConnectProt.get_progressive_event_R;
			if (_recQ.success != 0x1)
			{
				return;
			}
			// The callback fires only for a non-null reply with success 0x1; otherwise the caller
			// gets no call at all.
			callback(_recQ.progressive_event_array);
		};

		MenuScene.addCallback error = delegate()
		{
			return;
		};

		return new NetworkThreadObject(connect, MenuScene.m_instance.createSuccessCall(success), MenuScene.m_instance.createErrorCall(error), false, 0xc8);
	}

	/// <summary>
	/// Same request and reply handling as CreateLoadProgressiveEventInfo, but the success and error
	/// wrappers come from the NetworkManager_V3 singleton instead of MenuScene.
	/// </summary>
	public NetworkThreadObject CreateLoadProgressiveEventInfoV3(SuccessCallback callback)
	{
		NetworkThreadObject.connectSetup connect = delegate() {
			return new PrilaLio.GameConnectProt.get_progressive_event_Q() { num = 0x1, event_ids = new short[] { GMenu_MainMenu.eventInfo.progressiveEventId } };
		};

		NetworkThreadObject.connectSuccess success = delegate(PrilaLio.GameConnect.GssProtocolBase _result) {
			if (_result == null)
			{
				return;
			}
			var _recQ = _result as PrilaLio.GameConnectProt.get_progressive_event_R;
			if (_recQ.success != 0x1)
			{
				return;
			}
			callback(_recQ.progressive_event_array);
		};

		NetworkManager_V3.addCallback error = delegate()
		{
			return;
		};

		return new NetworkThreadObject(connect, SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall(success), SingletonMonoBehaviour<NetworkManager_V3>.Instance.createErrorCall(error), false, 0xc8);
	}

	public delegate void SuccessClearCallback(PrilaLio.GameConnectProt.stage_save_data[] saveDatas);
	public NetworkThreadObject CreateProgressiveEventClearInfo(SuccessClearCallback callback)
	{
		NetworkThreadObject.connectSetup connect = delegate() {
			// Requests the save state of every stage for the user id held in local save data.
			return new PrilaLio.GameConnectProt.load_all_stage_state_Q() { user_id = LocalSaveData.getUserID() };
		};

		NetworkThreadObject.connectSuccess success = delegate(PrilaLio.GameConnect.GssProtocolBase _result) {
			if (_result == null)
			{
				return;
			}
			var _recQ = _result as PrilaLio.GameConnectProt.load_all_stage_state_R;
			if (_recQ.success != 0x1)
			{
				return;
			}
			callback(_recQ.stage_save_array);
		};

		MenuScene.addCallback error = delegate()
		{
			return;
		};

		return new NetworkThreadObject(connect, MenuScene.m_instance.createSuccessCall(success), MenuScene.m_instance.createErrorCall(error), false, 0xc8);
	}

	public delegate void SuccessPlayersCallback(PrilaLio.GameConnectProt.get_quest_player_num_R questPlayers);
	public NetworkThreadObject CreateStagePlayerNum(SuccessPlayersCallback callback)
	{
		NetworkThreadObject.connectSetup connect = delegate() {
			return new PrilaLio.GameConnectProt.get_quest_player_num_Q() { user_id = LocalSaveData.getUserID() };
		};

		NetworkThreadObject.connectSuccess success = delegate(PrilaLio.GameConnect.GssProtocolBase _result) {
			if (_result == null)
			{
				return;
			}
			var _recQ = _result as PrilaLio.GameConnectProt.get_quest_player_num_R;
			// There is no success-flag check here; the caller receives the whole reply object.
			callback(_recQ);
		};

		MenuScene.addCallback error = delegate()
		{
			return;
		};

		return new NetworkThreadObject(connect, MenuScene.m_instance.createSuccessCall(success), MenuScene.m_instance.createErrorCall(error), false, 0xc8);
	}
}
