/*
 * Holds fixed limits and flag values for user data: force and slot counts, caps for experience,
 * level, currency and counters, and lock flag values.
 */
using UnityEngine;

/// <summary>
/// マジックナンバー等、ユーザーデータの上限等を定義しているファイル
/// </summary>
public static class UserDef
{
    public const int SAVE_DATA_VERSION = 4;        // バージョン情報
    
    // データ系
    public const int ForceMax = 7;                // 最大部隊数（キャラクターと船）
    public const int UNIT_MAX = 6;                // 部隊編成数

    /// <summary>
    /// 30000 stays below the short maximum of 32767, and so do the 9999 and 999 caps declared as
    /// short.
    /// </summary>
    public const short QUEST_MEDAL_MAX = 30000;

    public const int COLONY_EXP_MAX = 99999;     //プレイヤーExp限界値
    public const int CORD_EXP_MAX = 99999;       //キャラExp限界値

    public const short COLONY_LV_MAX = 999;       //拠点Lv限界値
    public const short CORD_LV_MAX = 99;         //キャラLv限界値


    public const short COLISEUM_MAX = 9999;       //コロシアム限界値
    public const short DESIGN_MAX = 9999;       //デザインポイント限界値

    /// <summary>
    /// SHIP_INDEX 6 equals UNIT_MAX, one past slots 0 to 5, and ForceMax 7 is one more than both.
    /// </summary>
    public const int SHIP_INDEX               = 6;
    /// <summary>
    /// 999999999 fits in an int, which tops out at 2147483647.
    /// </summary>
    public const int CAPITAL_MAX              = 999999999;
    public const short GASHA_FREE_MAX         = 999;
    public const short GASHA_GOLD_MAX         = 999;
    public const short FLEA_MARKET_FREE_MAX   = 6;
    public const short FLEA_MARKET_PAY_MAX    = 100;

    public const short GASHA_PLATINUM_MAX = 999;

    public const byte SUB_CHARACTER_MAX = 9;

    // lock_flag の値(ロックした MS・キャラ)
    public const byte MS_SLOT_ON = 1;
    public const byte MS_SLOT_OFF = 0;

    public enum CORD_FLAFG
    {
       NEW_BIT = 0,
       DEVELOP_BIT  = 1,
    }
}
