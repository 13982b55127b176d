/*
 * Builds a network request for the current building event's details and delivers only a successful
 * reply to the caller's callback. The query delegate reads the user ID and event ID when it is
 * invoked. Both handlers are wrapped by the menu scene before the request object is returned.
 */
using ALVEDEX.Scene.Building;
using PrilaLio;
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;
using UnityEngine;

namespace ALVEDEX.Scene.Building
{
	public sealed class BuildingManagerNetwork
	{
		public NetworkThreadObject CreateLoadBuildingEventDetail(SuccessDetailCallback callback)
		{
			var query = new NetworkThreadObject.connectSetup(
				() =>
				{
					return new get_build_event_detail_Q()
						   {
							   user_id = LocalSaveData.getUserID(),
							   event_id = GMenu_MainMenu.eventInfo.buildingEventId
						   };
				});

			var success = new NetworkThreadObject.connectSuccess(
				_result =>
				{
					// A null reply or a success code other than 1 is dropped silently, so the
					// callback is not invoked at all in those cases.
					if (_result == null) return;
					var result = _result as get_build_event_detail_R;
					if (result.success != 1) return;

					callback.Invoke(result);
				});

			// The error handler does nothing itself, so failures get only what the menu scene's
			// wrapper adds.
			var error = new MenuScene.addCallback(
				() =>
				{
				});

			return new NetworkThreadObject(query,
											MenuScene.m_instance.createSuccessCall(success),
											MenuScene.m_instance.createErrorCall(error),
											isThroughErrCheckFunc: false);
		}

		public delegate void SuccessDetailCallback(get_build_event_detail_R detail);
	}
}
