/*
 * Static queries over scenario master data and saved progress in ScenarioData_V3.
 * getSeriesClearState collects a series' scenarios, splits them into normal and hard mode with
 * getModeScenarioList, and checks each group against ScenarioStateInfoList through
 * scenarioIsClear, giving one of three states. HardModeCanFree reduces that state to whether
 * normal mode is done. HaveHardMode and HaveEven scan the master list for an even id or a type 2
 * entry.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScenarioContent_V3
{

    /// <summary>
    /// hard mode can play?
    /// </summary>
    /// <returns></returns>
    public static bool HardModeCanFree(int seriesId)
    {
        int state = getSeriesClearState(seriesId);
        // Any state other than normal-not-completed unlocks hard mode, including the
        // both-completed state.
        if (state == (int)ScenarioHelper_V3.SERIES_CLEAR_STATE.NOMORL_MODE_NOT_COMPLETED)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// has hard mode?
    /// </summary>
    /// <param name="masterScenarioInfoList"></param>
    /// <returns></returns>
    public static bool HaveHardMode(List<ScenarioInfoBaseParam_V3> masterScenarioInfoList)
    {
        // An entry with an even numeric id counts as hard mode, so id "104" gives true; int.Parse
        // throws on an id that isn't an integer.
        return masterScenarioInfoList.Exists(x => int.Parse(x.id) % 2 == 0);
    }

    public static int getSeriesClearState(int seriesID)
    {
        //該当シリーズ情報のリスト化
        List<ScenarioInfoBaseParam_V3> seriesScenarioInfoList = new List<ScenarioInfoBaseParam_V3>();
        int seriesClearState = (int)ScenarioHelper_V3.SERIES_CLEAR_STATE.NOMORL_MODE_NOT_COMPLETED;

        // Every call scans the whole master list to gather this series' scenarios.
        foreach (ScenarioInfoBaseParam_V3 param in ScenarioData_V3.MasterScenarioInfoList)
        {
            if (seriesID == param.series)
            {
                seriesScenarioInfoList.Add(param);
            }
        }

        // ノーマルモード管理リスト
        int normalMode = (int)ScenarioHelper_V3.SCENARIO_MODE.NORIMAL_MODE;
        List<ScenarioInfoBaseParam_V3> NormalModeList = getModeScenarioList(seriesScenarioInfoList, normalMode);

        // ハードモード管理リスト
        int hardMode = (int)ScenarioHelper_V3.SCENARIO_MODE.HARD_MODE;
        List<ScenarioInfoBaseParam_V3> HardModeList = getModeScenarioList(seriesScenarioInfoList, hardMode);

        // ノーマルモード　クリア状態確認
        if (!ScenerioDataListAllClearCheck(NormalModeList, normalMode))
        {
            seriesClearState = (int)ScenarioHelper_V3.SERIES_CLEAR_STATE.NOMORL_MODE_NOT_COMPLETED;
            return seriesClearState;
        }
        else
        {
            seriesClearState = (int)ScenarioHelper_V3.SERIES_CLEAR_STATE.NORMAL_MODE_ALREADY_COMPLETD;
        }

        // ハードモード　クリア状態確認
        if (!ScenerioDataListAllClearCheck(HardModeList, hardMode))
        {
            seriesClearState = (int)ScenarioHelper_V3.SERIES_CLEAR_STATE.NORMAL_MODE_ALREADY_COMPLETD;
            return seriesClearState;
        }
        else
        {
            seriesClearState = (int)ScenarioHelper_V3.SERIES_CLEAR_STATE.BOTH_MODE_ALREADY_COMPLETED;
        }

        return seriesClearState;
    }

    /// <summary>
    /// モード別のシナリオ基本情報リストの取得
    /// </summary>
    /// <param name="dataList">対象シナリオ基本情報リスト</param>
    /// <param name="mode">モードコード</param>
    /// <returns>抽出したモード別のシナリオ基本情報リスト</returns>
    public static List<ScenarioInfoBaseParam_V3> getModeScenarioList(List<ScenarioInfoBaseParam_V3> dataList, int mode)
    {
        List<ScenarioInfoBaseParam_V3> modeScenarioList = new List<ScenarioInfoBaseParam_V3>();

        foreach (ScenarioInfoBaseParam_V3 param in dataList)
        {
            if (param.mode == mode)
            {
                modeScenarioList.Add(param);
            }
        }

        return modeScenarioList;
    }

    /// <summary>
    /// シナリオクリア状態　全チェック
    /// </summary>
    /// <param name="dataList">対象シナリオ基本情報リスト</param>
    /// <param name="mode">モードコード</param>
    /// <returns>true クリア状態　全てクリアの場合 ／ false それ以外</returns>
    private static bool ScenerioDataListAllClearCheck(List<ScenarioInfoBaseParam_V3> dataList, int mode)
    {
        // An empty list returns false, so a mode with no scenarios is never all clear.
        if (dataList.Count != 0)
        {
            foreach (ScenarioInfoBaseParam_V3 param in dataList)
            {
                if (!scenarioIsClear(param.id))
                {
                    return false;
                }
            }
        }
        else
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// シナリオクリア状態　確認
    /// </summary>
    /// <param name="id">対象シナリオＩＤ</param>
    /// <returns>true クリア状態の場合 ／ false それ以外</returns>
    public static bool scenarioIsClear(string id)
    {
        foreach (ScenarioSaveData_V3 param in ScenarioData_V3.ScenarioStateInfoList)
        {
            // A scenario counts as cleared only when a save entry with the same id has
            // scenarioFreeFlag 2; any other flag, or no entry, gives false.
            if ((id == param.id) && (param.scenarioFreeFlag == 2))
            {
                return true;
            }
        }

        return false;
    }

    public static bool HaveEven(List<ScenarioInfoBaseParam_V3> masterScenarioInfoList)
    {
        // Type 2 entries count as event quests; the event tab only opens when one exists.
        return masterScenarioInfoList.Exists(x => x.type == 2);
    }
}
