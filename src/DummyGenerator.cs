/*
 * Builds fresh response objects for the performance list, a single performance and the base state,
 * each left at its defaults because nothing is set here.
 */
using UnityEngine;
using PrilaLio;
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;

static class DummyGenerator
{
    public static GssProtocolBase getPerformanceList()
	{
		// 成績一覧取得
		return new get_performance_list_R ();
	}

	public static check_performance_R getPerformance()
	{
		// 成績取得
		return new check_performance_R ();
	}

    public static GssProtocolBase getBaseState()
	{
        // 基本情報取得
        get_base_state_R tnp = new get_base_state_R ();

        return tnp;
	}
}
