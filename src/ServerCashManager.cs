/*
 * Holds process-wide static values: two tutorial check flags that start as true, and the cached
 * performance list reply. The cached reply is null until SeverCashConnectManager stores a
 * successful response.
 */
using UnityEngine;
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;

public class ServerCashManager
{
	//============================================================================================================
	// ●　Tutorial・再戦チェック
	//============================================================================================================
	public static bool tutorial_check = true;	// チュートリアルチェック
	public static bool c_tutorial_check = true;	// チュートリアルチェック

	//============================================================================================================
	// ●　パフォーマンスリスト
	//============================================================================================================
	public static get_performance_list_R cash_performanceList;
}
