using UnityEngine;
using PrilaLio;
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;

/// <summary>
/// Every method builds a new reply object per call; nothing is cached or shared.
/// </summary>
static class DummyGenerator
{
    public static GssProtocolBase getPerformanceList()
	{
		// 成績一覧取得
		get_performance_list_R tnp = new get_performance_list_R ();
        return tnp;
	}

	/// <summary>
	/// Unlike the other two, this returns the concrete reply type.
	/// </summary>
	public static check_performance_R getPerformance()
	{
		// 成績取得
		check_performance_R tnp = new check_performance_R ();
        return tnp;
	}

    public static GssProtocolBase getBaseState()
	{
        // 基本情報取得
        get_base_state_R tnp = new get_base_state_R ();

        return tnp;
	}
}
