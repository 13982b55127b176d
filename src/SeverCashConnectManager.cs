/*
 * Builds a network request for the current user's performance list. On success with a non-null
 * reply, it stores the reply in ServerCashManager.cash_performanceList. The error callback does
 * nothing.
 */
using UnityEngine;
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;

public class SeverCashConnectManager
{		
	/// <summary>
	/// パフォーマンスリスト
	/// </summary>
	private NetworkThreadObject createPerfomanseListThread(MenuScene manager, bool dummy = true)
	{
		return new NetworkThreadObject(() => {
			return new get_performance_list_Q {
				user_id = LocalSaveData.getUserID()
			};
		}, manager.createSuccessCall((GssProtocolBase r) => {
			if (r == null){
				return;
			}
			
			ServerCashManager.cash_performanceList = (get_performance_list_R)r;
		}), manager.createErrorCall(() => {
		
		}),dummy);
	}
}
