using System.Net.Sockets;
using System.Collections.Generic;

using ZenleVo;

/// <summary>
/// ログクラス
/// </summary>
public class LogData
{
    /// <summary>
    /// One log entry: id, level, consumption type, and time as text.
    /// </summary>
    public int id; public short lv; public byte use_type; public string time;

    /// <summary>
    /// クラスを作成して保持した値を返します
    /// </summary>
    public static LogData create(int id,short lv,byte type,string time)
    {
        return new LogData(){ id = id, lv = lv, use_type = type, time = time};
    }
}

/// <summary>
/// ログに関する処理を行います
/// </summary>
public class LogManager
{
    /// <summary>
    /// 消費タイプ
    /// </summary>
    public static string[] USE_TYPE = new string[]{"売却","開発","強化素材","設計","トレード申請",
                                                   "トレード返信", "ＥＮ回復","クエスト消費"};

    /// <summary>
    /// セーブファイルのファイルパス
    /// </summary>
    private static string[] loadfilepath = new string[]{GameResourcesRoot.LOG_MS_SAVE_FILE_PATH,
                                                        GameResourcesRoot.LOG_CHAR_SAVE_FILE_PATH,
                                                        GameResourcesRoot.LOG_SHIP_SAVE_FILE_PATH,
                                                        GameResourcesRoot.LOG_OP_SAVE_FILE_PATH,
                                                        GameResourcesRoot.LOG_ITEM_SAVE_FILE_PATH };

    public static List<LogData> log_ms = new List<LogData>();
    public static List<LogData> log_char = new List<LogData>();
    public static List<LogData> log_ship = new List<LogData>();
    public static List<LogData> log_op = new List<LogData>();
    public static List<LogData> log_item = new List<LogData>();

    /// <summary>
    /// ロード/セーブタイプ列挙体
    /// </summary>
    public enum TYPE
    {
        /// <summary>
        /// MS
        /// </summary>
        MS =0,
        /// <summary>
        /// キャラクター
        /// </summary>
        CHAR,
        SHIP,
        /// <summary>
        /// オプション
        /// </summary>
        OP,
        /// <summary>
        /// アイテム
        /// </summary>
        ITEM,
        /// <summary>
        /// すべて
        /// </summary>
        ALL,
    };
    /// <summary>
    /// 使用用途
    /// </summary>
    public enum USE
    {
        /// <summary>
        /// 売却
        /// </summary>
        Sale=0,
        /// <summary>
        /// 開発
        /// </summary>
        Dev,
        /// <summary>
        /// 強化素材
        /// </summary>
        Streng,
        /// <summary>
        /// 設計開発
        /// </summary>
        Design,
        /// <summary>
        /// トレード1
        /// </summary>
        Trade1,
        /// <summary>
        /// トレード2
        /// </summary>
        Trade2,
        /// <summary>
        /// アイテム消費
        /// </summary>
        Item1,
        /// <summary>
        /// アイテム消費
        /// </summary>
        Item2
    };

    /// <summary>
    /// タイプからログを呼ぶ
    /// </summary>
    public static List<LogData> getLogData(int type)
    {
        if( type == (int)LogManager.TYPE.MS ) {
            return log_ms;
        } else if( type == (int)LogManager.TYPE.CHAR ) {
            return log_char;
        } else if( type == (int)LogManager.TYPE.SHIP ) {
            return log_ship;
        } else if( type == (int)LogManager.TYPE.OP ) {
            return log_op;
        } else if( type == (int)LogManager.TYPE.ITEM ) {
            return log_item;
        }
        // Any type outside MS through ITEM, including ALL, returns null.
        return null;
    }

    /// <summary>
    /// LogManger情報を削除します
    /// </summary>
    public static void destroy()
    {
        for( int i = 0 ; i < loadfilepath.Length ; i ++ ) {
            // This relies on the five file paths being in the same order as the TYPE values 0 to
            // 4, so getLogData never returns null here.
            getLogData(i).Clear();
        }
        // Only the MS type is passed to save_file, which writes nothing.
        save_file(LogManager.TYPE.MS);
    }

    /// <summary>
    /// 全タイプでログのロードを行います
    /// </summary>
    public static bool load_file()
    {
        // Always reports success without reading any file.
        return true;
    }

    /// <summary>
    /// ログセーブ
    /// </summary>
    public static void save_file(LogManager.TYPE type)
    {
    }


    /// <summary>
    /// ログ書き込み
    /// </summary>
    public static void setLog(LogManager.TYPE type,long id,short lv,byte use_type,string time)
    {
    }
}
