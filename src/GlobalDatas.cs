using UnityEngine;
using System.Threading;

/// <summary>
/// グローバル変数管理
/// </summary>
public class GlobalDatas
{
    //これより小さいユニットIDは正式ユニット(MS)
    public const long PLAYER_UNIT_ID_BASE = 30000000;
    //配置データのaggressがこれ以上なら好戦的
    public const byte BATTLE_BASE_PARAM_AGGRESS_POSITIVE = 1;

    //ユーザーデータ
    public static UserData m_userdata = new UserData();
    //バックアップデータ
    public static UserData m_backupdata = new UserData();
    //使用データ
    public static UserData m_listdata = new UserData(6);

    //時間測る係
    protected static Thread m_thread = null;

    //データの送受信のシミュレーションを行うか
    public static bool m_dummySend = false;

    /// <summary>
    /// セーブ開始
    /// </summary>
    public static void saveStart(NetworkCommon.EndCallback callback = null)
    {
    }

    /// <summary>
    /// ロード開始
    /// </summary>
    public static void loadStart()
    {
    }

    /// <summary>
    /// 終了チェック
    /// </summary>
    /// <returns></returns>
    public static bool isProcessEnd()
    {
        // With the save and load bodies empty, this reports completion at once, so callers waiting
        // on it never block.
        return true;
    }

    /// <summary>
    /// 待機
    /// </summary>
    public static void waitProcess()
    {
    }

    /// <summary>
    /// セーブ関数
    /// </summary>
    public static void saveFunc()
    {
    }

    /// <summary>
    /// ロード関数
    /// </summary>
    public static void loadFunc()
    {
    }

    /// <summary>
    /// ログインからやり直す処理
    /// </summary>
    public static void recover()
    {
    }

    /// <summary>
    /// データのクリア処理
    /// </summary>
    public static void Debug_SaveDataClear()
    {
        // Replaces the shared instances rather than clearing them; code holding a reference to an
        // old UserData keeps the old contents.
        m_userdata = new UserData();
        m_backupdata = new UserData();
        // This rebuild uses the parameterless constructor, unlike the field initialiser, which
        // passes 6.
        m_listdata = new UserData();
    }
}
