/*
 * Keeps the client's local settings and session state in static fields and moves them to and from
 * disk in three formats. save_file and load_file write and read a comma-separated text of
 * "#KEY,value" pairs keyed by SAVE_PARAMS member names. list_save_file and list_load_file do the
 * same for force layouts and save times. Save and Load use an older fixed-order binary layout.
 * Every loader passes each field's current value as its default, so init or the field initializers
 * decide what a missing key leaves behind. The ticket builders return network thread objects whose
 * success callbacks set the private ticket state that isTicket and getTicketID read back.
 */
using System;
using System.IO;
using System.Text;

using PrilaLio;
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;

/// <summary>
/// ローカルに保存するデータ
/// </summary>
class LocalSaveData
{
    /// <summary>
    /// 通常
    /// </summary>
    public const byte ENERGY_RECOVERY_ID_NORMAL = 0;
   	/// <summary>
    /// 自前
    /// </summary>
    public const byte ENERGY_RECOVERY_ID_OWN = 1;
   	//最終ログイン
    public static System.DateTime m_loginTime = new System.DateTime();
    /// <summary>
    /// Both manager instances are created once when the class is first used and are shared through
    /// these static fields; init does not replace them.
    /// </summary>
    public static IResCpkManager m_graphicCpkManager = new IResCpkManager();
	public static IResCpkManager m_soundCpkManager = new IResCpkManager();
    /// <summary>
    /// 最終ログイン確認時間
    /// </summary>
    public static System.DateTime befoer_login_check_time = new System.DateTime();

    /// <summary>
    /// Written by setUserID, load_file and Load; both loaders also copy the loaded value into
    /// m_cashUserID, and init resets it to 0.
    /// </summary>
    public static int user_id = 0;
    /// <summary>
    /// Read by getTermID; the ticket builders copy it when the thread object is created, and init
    /// leaves it untouched.
    /// </summary>
    public static string term_id = string.Empty;           // 端末固定ID
    /// <summary>
    /// Set only by the success callbacks of the createGetTicketThread methods and cleared by
    /// deleteTicketID and init; getTicketID is the only way out.
    /// </summary>
    private static string ticket_id = string.Empty;        // 通信用チケット

    /// <summary>
    /// Gate for the ticket builders: createGetTicketThread and createGetTicketThread3 return null
    /// while it is true, and createGetTicketThread2 clears it first. Success callbacks set it even
    /// when the response is null, in which case ticket_id keeps its earlier value.
    /// </summary>
    private static bool ticket_enable = false;             // チケットが有効かどうか

    /// <summary>
    /// The three ichioshi arrays are stored only by the binary Save and Load pair. Load turns a
    /// stored -1 into 0, and init replaces each one with a fresh zeroed array of three.
    /// </summary>
    public static int[] ichioshi_ms_item_id = new int[3];    // MS一押しアイテムのＩＤ
    public static int[] ichioshi_chara_item_id = new int[3]; // キャラクター一押しアイテムのＩＤ
    public static int[] ichioshi_ship_item_id = new int[3];  // 戦艦一押しアイテムのＩＤ
    //S1 拠点ID
    public static byte homebase_id = (byte)1;
    //オペレーターID
    public static byte operator_id = (byte)1;
    /// <summary>
    /// isOpratorCheck compares against it with plain string equality. Load replaces an empty
    /// decoded value with "0", so "0" rather than the empty string is the resting value.
    /// </summary>
    public static string operator_itemid = "0";
    //S2 マスターデータバージョン
    public static string master_version = "000000";
    //a1544_gCoroGold
    public static byte Gcoliseum_Notice = 1;
    // クエスト開始時使用アイテムID
    public static int[] m_quest_useItemId = new int[4];
    //S3 ユーザーID
    public static string user_account = string.Empty;
    //S4 パスワード
    public static string password = string.Empty;
    //S5 音を消す
    public static byte mute = 0x00;
    //S6 BGMの音量
    public static float bgm_volume = 0.5f;
    //S7 SEの音量
    public static float se_volume = 0.25f;
    //S8 ボイスの音量
    public static float voice_volume = 0.35f;
    //S9 ログインしたか
    public static byte is_login = 0x00;
    //S10 ログ状態
    public static byte is_log = 0x01;
    //S11 バージョンアップアラーム
    public static float versionUpTime = 0f;
    public static bool m_codeOpen = false;
    //S16 チュートリアル再生
    public static short first_command = 0;
    //チュートリアル：ボイス再生
    public static short[] voice_numbers = { -1, -1, -1 };
    //ログインユーザー
    public static int m_cashUserID = 0;
    public static bool m_androidPuchaseConsume = true;
    public static bool oneShotError = false;
    //S13 バトルイベントをスキップするか
    public static bool battleEventSkip = false;
    //S14 機体一覧ソート番号
    public static byte msListSortNo = 0;
    //S15 パイロット一覧ソート番号
    public static byte charaListSortNo = 0;
    //S14 戦艦一覧ソート番号
    public static byte shipListSortNo = 0;
    //S15 オペレーター一覧ソート番号
    public static byte opListSortNo = 0;
    //S15 アイテム一覧ソート番号
    public static byte itemListSortNo = 0;
    // チュートリアル終了
    public static byte m_tutorialEnd = 0;
    // Gコロチュートリアル終了
    public static byte m_tutorialGcoroEnd = 0;
    public static string cashMessage = string.Empty;
    public static string PubKey = "YOUR_PUB_KEY";
    public static string Key = "YOUR_KEY";
    //部隊インデックス
    public static int m_selectForceOffset = 0;
    //レイドボスステージ
    public static string m_raidbossStageID = "-1";
    public static string m_raidbossStageIndex = "-1";
    /// <summary>
    /// Stored as a byte under EN_SELECT by save_file and load_file; init resets it to 0.
    /// </summary>
    public static byte m_en_select = 0;
    //クエストセレクトで利用する物：スタミナ等回復アイテム
    public static int m_useItemId = 0;
    //Gコロ使用アイテム
    public static int[] m_gc_useItemId = new int[2];
    // セッション
    // 最終セッション時間
    public static DateTime LastAccessTime = DateTime.Now;
    //タイムアウトチェック
    public static MenuState Menustate = MenuState.STARTING;
    public static int Check_Range = 0;
    //問答無用でホームへ戻る
    public static bool ReturnHome = false;

    /// <summary>
    /// プッシュ通知
    /// </summary>
    public static byte m_push_all = 1;
    /// <summary>
    /// setPushSetting assigns one value to m_push_all and to each of the six category bytes;
    /// m_push_isLoad is not touched by it.
    /// </summary>
    public static byte m_push_notice = 1;
    public static byte m_push_quest = 1;
    public static byte m_push_en = 1;
    public static byte m_push_flea_market = 1;
    public static byte m_push_friend = 1;
    public static byte m_push_gasha_shop = 1;
    public static bool m_push_isLoad = false;

    /*ガチャ開催ステータス*/
    // ハロ開催中
    public static bool m_sale_haro = false;
    // SR開催中
    public static bool m_sale_sr   = false;
    // UR開催中
    public static bool m_sale_ur   = false;
    //限定オペレーターガシャ開催中
    public static bool m_sale_limit_op = false;

    /// <summary>
    /// The four suicide-state bytes are stored under FORCE_SUICIDE to SHIP_SUICIDE and reset to 0
    /// by init.
    /// </summary>
    public static byte m_force_suicide_state = 0;
    public static byte m_ms_suicide_state    = 0;
    public static byte m_chara_suicide_state = 0;
    public static byte m_ship_suicide_state  = 0;

    public static byte m_quest_sort          = 0;
    public static string m_difficultyStageID = string.Empty;
    // レイドボス利用可能ステージID(最大4)
    public static string[] m_raidbossServerID_ver2 = { "-1", "-1", "-1", "-1" };
    /// <summary>
    /// m_raidbossServerID_ver2, this array and m_raidbossStageIndex_ver2 are parallel: slot i of
    /// all three describes one raid entry, and "-1" in the server array marks a free slot. Every
    /// raid method indexes the other two with the server array's length, so all three must keep the
    /// same length, four here, matching the four VER2 keys per group in SAVE_PARAMS.
    /// </summary>
    public static string[] m_raidbossStageID_ver2 = { "-1", "-1", "-1", "-1" };
    public static string[] m_raidbossStageIndex_ver2 = { "-1", "-1", "-1", "-1" };

    // プレゼントボックス
    public static short m_present_box_disposal_num = 50;
    // ガチャメダル交換上限数
    public static short m_gcm_disposal_num = 100;
    // プレゼントボックスソート(設定)
    public static byte[] m_presentSort_ud = new byte[8]; 
    /// <summary>
    /// Only indices 0 to 6 of the present-sort arrays are written and read, one PRESENT_SORT key
    /// per index, so each array needs at least seven entries.
    /// </summary>
    public static byte[] m_presentSort_type = new byte[8];
    /// <summary>
    /// 255 is the starting value of each rarity entry and is what init restores; load_file keeps it
    /// for any PRESENT_SORT_RARE key that is absent.
    /// </summary>
    public static int[] m_presentSort_rare = new int[8] { 255, 255, 255, 255, 255, 255, 255, 255 }; 
    // クエスト時の設定
    public static byte m_quest_msListSortNo = 0;       // ms一覧ソート番号
    public static byte m_quest_charaListSortNo = 0;    // chara一覧ソート番号
    public static byte m_quest_shipListSortNo = 0;     // ship一覧ソート番号
    // ガチャメダルミッション画面ソート
    public static byte m_gc_missionSort_ud = 0;
    public static byte m_gc_missionSort_type = 0;

    // オペレータカテゴリー変更用
    public static short operator_id_2 = 0;

    // 破損ファイルを読み込んだかどうか
    public static bool m_isBrokenFile = false;

    /// <summary>
    /// Six long values kept in the force list file under LOCAL_SAVE_TIME1 to 6. GetUnixTime
    /// produces values in this form and GetDateTime turns them back into DateTime.
    /// </summary>
    public static long[] local_save_time = new long[6];
    /// <summary>
    /// Reference point for GetUnixTime and GetDateTime. It is built with DateTimeKind.Unspecified,
    /// so neither conversion shifts time zones, and callers must pass times on the same clock they
    /// expect back.
    /// </summary>
    public static DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, 0);

    public static string logoSceneTime = string.Empty;

    /// <summary>
    /// ビルディングイベント用セーブ
    /// </summary>
    /// <value>The building event identifier.</value>
    public static short buildingEventId { get; set; }
    /// <summary>
    /// buildingEventId, this and buildingNowPoint are short, int and long auto-properties stored
    /// under the BUILDING_* keys. The matching loadBuffer overload is picked by each type.
    /// ClearBuildingEventInfo zeroes all three and writes the settings file at once.
    /// </summary>
    public static int buildingStageNo { get; set; }
    public static long buildingNowPoint { get; set; }

    /// <summary>
    /// This property has no backing field: reads and writes go straight to IResSceneManager.isFade.
    /// So load_file and Load change the scene manager's fade flag as soon as they assign it, and
    /// save_file and Save store whatever that flag holds at that moment.
    /// </summary>
    public static byte is_fade
    {
        get
        {
            return IResSceneManager.isFade;
        }
        set
        {
            IResSceneManager.isFade = value;
        }
    }

    /// <summary>
    /// セール対象のレアリティかどうか
    /// </summary>
    /// <returns><c>true</c>, if sale rarity was checked, <c>false</c> otherwise.</returns>
    /// <param name="rarity">Rarity.</param>
    public static bool checkSaleRarity(byte rarity)
    {
        // Rarities below 5 always count as on sale, 5 follows m_sale_sr and 6 follows m_sale_ur.
        // 7, 8 and every higher value return false, and m_sale_haro plays no part. Example:
        // checkSaleRarity(3) is true, and checkSaleRarity(6) with m_sale_ur false is false.
        if (rarity < 5) return true;
        if (rarity == 5) return m_sale_sr;      // sr
        if (rarity == 6) return m_sale_ur;      // ur
        if (rarity == 7) return false;
        if (rarity == 8) return false;
        return false;
    }

    /// <summary>
    /// プッシュ通知 設定
    /// </summary>
    /// <param name="set"></param>
    public static void setPushSetting( byte set ) {
        // All seven toggles receive the same value, so any earlier per-category choice is
        // overwritten; m_push_isLoad keeps its value.
        m_push_all = set;
        m_push_notice = set;
        m_push_quest = set;
        m_push_en = set;
        m_push_flea_market = set;
        m_push_friend = set;
        m_push_gasha_shop = set;
    }

    /// <summary>
    /// createGetTicketThread3's request builder calls StartCallback, which decides whether a
    /// request is built at all. Callback is the optional error hook that all three ticket builders
    /// accept.
    /// </summary>
    public delegate bool StartCallback();
    public delegate void Callback();
    // セーブ項目
    public enum SAVE_PARAMS
    {
        /// <summary>
        /// The text files use each member's name through ToString as the key "#NAME", not its
        /// number. Renaming a member therefore makes existing files lose that value. The numbers
        /// matter only where save_file adds a loop index to a VER2_1 member.
        /// </summary>
        USER_ID = 1,
        HOME_BASE_ID = 2,
		OPERATOR_ID = 3,
		OPERATOR_ITEMID = 4,
        MUTE = 5,
        BGM_VOLUME = 6,
        SE_VOLUME = 7,
        IS_LOGIN = 8,
        IS_FADE = 9,
        IS_SKIP = 10,
		MS_SORT = 11,
		CHARA_SORT = 12,
		SHIP_SORT = 13,
		FORCE_INDEX = 14,
		TUTORIAL_END = 15,
		TUTORIAL_GCORO_END = 16,
		FIRST_COMMAND = 17,
        RAIDBOSS_STAGE_ID = 18,
        RAIDBOSS_STAGE_INDEX = 19,
		EN_SELECT = 20,
		GCOLISEUM_NOTICE = 21,
        /// <summary>
        /// The four members of each VER2 group must stay consecutive, because save_file reaches
        /// members 2 to 4 as VER2_1 + i, so the array index picks the key. With a fifth array slot,
        /// RAIDBOSS_SERVER_ID_VER2_1 + 4 would equal RAIDBOSS_STAGE_ID_VER2_1 and overwrite its
        /// key.
        /// </summary>
        RAIDBOSS_SERVER_ID_VER2_1 = 22,
        RAIDBOSS_SERVER_ID_VER2_2 = 23,
        RAIDBOSS_SERVER_ID_VER2_3 = 24,
        RAIDBOSS_SERVER_ID_VER2_4 = 25,
        RAIDBOSS_STAGE_ID_VER2_1 = 26,
        RAIDBOSS_STAGE_ID_VER2_2 = 27,
        RAIDBOSS_STAGE_ID_VER2_3 = 28,
        RAIDBOSS_STAGE_ID_VER2_4 = 29,
        RAIDBOSS_STAGE_INDEX_VER2_1 = 30,
        RAIDBOSS_STAGE_INDEX_VER2_2 = 31,
        RAIDBOSS_STAGE_INDEX_VER2_3 = 32,
        RAIDBOSS_STAGE_INDEX_VER2_4 = 33,
        QUEST_USE_ITEM_1 = 34,
        QUEST_USE_ITEM_2 = 35,
        QUEST_USE_ITEM_3 = 36,
        QUEST_USE_ITEM_4 = 37,
        SALE_HARO = 38,
        SALE_SR   = 39,
        SALE_UR   = 40,
        GC_USE_ITEM_1 = 41,
        GC_USE_ITEM_2 = 42,
        SALE_LIMIT_OP = 43,
        QUEST_SORT = 44,
        VOICE_VOLUME = 45,
        FORCE_SUICIDE = 46,
        MS_SUICIDE = 47,
        CHARA_SUICIDE = 48,
        SHIP_SUICIDE = 49,
        /////プレゼントボックスソート/////
        // 受け取り期日
        PRESENT_SORT_UD_1 = 50,
        PRESENT_SORT_UD_2 = 51,
        PRESENT_SORT_UD_3 = 52,
        PRESENT_SORT_UD_4 = 53,
        PRESENT_SORT_UD_5 = 54,
        PRESENT_SORT_UD_6 = 55,
        PRESENT_SORT_UD_7 = 56,
        // プレゼントの種類
        PRESENT_SORT_TYPE_1 = 57,
        PRESENT_SORT_TYPE_2 = 58,
        PRESENT_SORT_TYPE_3 = 59,
        PRESENT_SORT_TYPE_4 = 60,
        PRESENT_SORT_TYPE_5 = 61,
        PRESENT_SORT_TYPE_6 = 62,
        PRESENT_SORT_TYPE_7 = 63,
        // レアリティ
        PRESENT_SORT_RARE_1 = 64,
        PRESENT_SORT_RARE_2 = 65,
        PRESENT_SORT_RARE_3 = 66,
        PRESENT_SORT_RARE_4 = 67,
        PRESENT_SORT_RARE_5 = 68,
        PRESENT_SORT_RARE_6 = 69,
        PRESENT_SORT_RARE_7 = 70,
        ///////////////////////////////
        /////クエスト一覧ソート/////
        // ms一覧ソート
        QUEST_MS_SORT = 71,
        // chara一覧ソート
        QUEST_CHARA_SORT = 72,
        // ship一覧ソート
        QUEST_SHIP_SORT = 73,
        ///////////////////////////////
        /////ガチャメダルミッション一覧ソート/////
        // 受け取り期日
        GC_MISSION_SORT_UD = 74,
        // 種類
        GC_MISSION_SORT_TYPE = 75,

        /// <summary>
        /// load_file reads this key back and substitutes operator_id when the loaded value is 0.
        /// </summary>
        OPERATOR_ID_2 = 76,

        /////部隊構成記録////
        FORCE_LIST_A1 = 77,
        /// <summary>
        /// FORCE_LIST keys index GlobalDatas.m_listdata.m_force. Letters A to F are forces 0 to 5,
        /// and digits 1 to 7 are slots 0 to 6 for UnitNumber. The Op block covers the same slots
        /// for OpNumber, and the Char block covers slots 0 to 15 for CharNumber.
        /// </summary>
        FORCE_LIST_A2 = 78,
        FORCE_LIST_A3 = 79,
        FORCE_LIST_A4 = 80,
        FORCE_LIST_A5 = 81,
        FORCE_LIST_A6 = 82,
        FORCE_LIST_A7 = 83,
        FORCE_LIST_B1 = 84,
        FORCE_LIST_B2 = 85,
        FORCE_LIST_B3 = 86,
        FORCE_LIST_B4 = 87,
        FORCE_LIST_B5 = 88,
        FORCE_LIST_B6 = 89,
        FORCE_LIST_B7 = 90,
        FORCE_LIST_C1 = 91,
        FORCE_LIST_C2 = 92,
        FORCE_LIST_C3 = 93,
        FORCE_LIST_C4 = 94,
        FORCE_LIST_C5 = 95,
        FORCE_LIST_C6 = 96,
        FORCE_LIST_C7 = 97,
        FORCE_LIST_D1 = 98,
        FORCE_LIST_D2 = 99,
        FORCE_LIST_D3 = 100,
        FORCE_LIST_D4 = 101,
        FORCE_LIST_D5 = 102,
        FORCE_LIST_D6 = 103,
        FORCE_LIST_D7 = 104,
        FORCE_LIST_E1 = 105,
        FORCE_LIST_E2 = 106,
        FORCE_LIST_E3 = 107,
        FORCE_LIST_E4 = 108,
        FORCE_LIST_E5 = 109,
        FORCE_LIST_E6 = 110,
        FORCE_LIST_E7 = 111,
        FORCE_LIST_F1 = 112,
        FORCE_LIST_F2 = 113,
        FORCE_LIST_F3 = 114,
        FORCE_LIST_F4 = 115,
        FORCE_LIST_F5 = 116,
        FORCE_LIST_F6 = 117,
        FORCE_LIST_F7 = 118,
        //オペレータ
        FORCE_LIST_A_Op1 = 119,
        FORCE_LIST_A_Op2 = 120,
        FORCE_LIST_A_Op3 = 121,
        FORCE_LIST_A_Op4 = 122,
        FORCE_LIST_A_Op5 = 123,
        FORCE_LIST_A_Op6 = 124,
        FORCE_LIST_A_Op7 = 125,
        FORCE_LIST_B_Op1 = 126,
        FORCE_LIST_B_Op2 = 127,
        FORCE_LIST_B_Op3 = 128,
        FORCE_LIST_B_Op4 = 129,
        FORCE_LIST_B_Op5 = 130,
        FORCE_LIST_B_Op6 = 131,
        FORCE_LIST_B_Op7 = 132,
        FORCE_LIST_C_Op1 = 133,
        FORCE_LIST_C_Op2 = 134,
        FORCE_LIST_C_Op3 = 135,
        FORCE_LIST_C_Op4 = 136,
        FORCE_LIST_C_Op5 = 137,
        FORCE_LIST_C_Op6 = 138,
        FORCE_LIST_C_Op7 = 139,
        FORCE_LIST_D_Op1 = 140,
        FORCE_LIST_D_Op2 = 141,
        FORCE_LIST_D_Op3 = 142,
        FORCE_LIST_D_Op4 = 143,
        FORCE_LIST_D_Op5 = 144,
        FORCE_LIST_D_Op6 = 145,
        FORCE_LIST_D_Op7 = 146,
        FORCE_LIST_E_Op1 = 147,
        FORCE_LIST_E_Op2 = 148,
        FORCE_LIST_E_Op3 = 149,
        FORCE_LIST_E_Op4 = 150,
        FORCE_LIST_E_Op5 = 151,
        FORCE_LIST_E_Op6 = 152,
        FORCE_LIST_E_Op7 = 153,
        FORCE_LIST_F_Op1 = 154,
        FORCE_LIST_F_Op2 = 155,
        FORCE_LIST_F_Op3 = 156,
        FORCE_LIST_F_Op4 = 157,
        FORCE_LIST_F_Op5 = 158,
        FORCE_LIST_F_Op6 = 159,
        FORCE_LIST_F_Op7 = 160,
        //キャラ
        FORCE_LIST_A_Char1 = 161,
        FORCE_LIST_A_Char2 = 162,
        FORCE_LIST_A_Char3 = 163,
        FORCE_LIST_A_Char4 = 164,
        FORCE_LIST_A_Char5 = 165,
        FORCE_LIST_A_Char6 = 166,
        FORCE_LIST_A_Char7 = 167,
        FORCE_LIST_A_Char8 = 168,
        FORCE_LIST_A_Char9 = 169,
        FORCE_LIST_A_Char10 = 170,
        FORCE_LIST_A_Char11 = 171,
        FORCE_LIST_A_Char12 = 172,
        FORCE_LIST_A_Char13 = 173,
        FORCE_LIST_A_Char14 = 174,
        FORCE_LIST_A_Char15 = 175,
        FORCE_LIST_A_Char16 = 176,
        FORCE_LIST_B_Char1 = 177,
        FORCE_LIST_B_Char2 = 178,
        FORCE_LIST_B_Char3 = 179,
        FORCE_LIST_B_Char4 = 180,
        FORCE_LIST_B_Char5 = 181,
        FORCE_LIST_B_Char6 = 182,
        FORCE_LIST_B_Char7 = 183,
        FORCE_LIST_B_Char8 = 184,
        FORCE_LIST_B_Char9 = 185,
        FORCE_LIST_B_Char10 = 186,
        FORCE_LIST_B_Char11 = 187,
        FORCE_LIST_B_Char12 = 188,
        FORCE_LIST_B_Char13 = 189,
        FORCE_LIST_B_Char14 = 190,
        FORCE_LIST_B_Char15 = 191,
        FORCE_LIST_B_Char16 = 192,
        FORCE_LIST_C_Char1 = 193,
        FORCE_LIST_C_Char2 = 194,
        FORCE_LIST_C_Char3 = 195,
        FORCE_LIST_C_Char4 = 196,
        FORCE_LIST_C_Char5 = 197,
        FORCE_LIST_C_Char6 = 198,
        FORCE_LIST_C_Char7 = 199,
        FORCE_LIST_C_Char8 = 200,
        FORCE_LIST_C_Char9 = 201,
        FORCE_LIST_C_Char10 = 202,
        FORCE_LIST_C_Char11 = 203,
        FORCE_LIST_C_Char12 = 204,
        FORCE_LIST_C_Char13 = 205,
        FORCE_LIST_C_Char14 = 206,
        FORCE_LIST_C_Char15 = 207,
        FORCE_LIST_C_Char16 = 208,
        FORCE_LIST_D_Char1 = 209,
        FORCE_LIST_D_Char2 = 210,
        FORCE_LIST_D_Char3 = 211,
        FORCE_LIST_D_Char4 = 212,
        FORCE_LIST_D_Char5 = 213,
        FORCE_LIST_D_Char6 = 214,
        FORCE_LIST_D_Char7 = 215,
        FORCE_LIST_D_Char8 = 216,
        FORCE_LIST_D_Char9 = 217,
        FORCE_LIST_D_Char10 = 218,
        FORCE_LIST_D_Char11 = 219,
        FORCE_LIST_D_Char12 = 220,
        FORCE_LIST_D_Char13 = 221,
        FORCE_LIST_D_Char14 = 222,
        FORCE_LIST_D_Char15 = 223,
        FORCE_LIST_D_Char16 = 224,
        FORCE_LIST_E_Char1 = 225,
        FORCE_LIST_E_Char2 = 226,
        FORCE_LIST_E_Char3 = 227,
        FORCE_LIST_E_Char4 = 228,
        FORCE_LIST_E_Char5 = 229,
        FORCE_LIST_E_Char6 = 230,
        FORCE_LIST_E_Char7 = 231,
        FORCE_LIST_E_Char8 = 232,
        FORCE_LIST_E_Char9 = 233,
        FORCE_LIST_E_Char10 = 234,
        FORCE_LIST_E_Char11 = 235,
        FORCE_LIST_E_Char12 = 236,
        FORCE_LIST_E_Char13 = 237,
        FORCE_LIST_E_Char14 = 238,
        FORCE_LIST_E_Char15 = 239,
        FORCE_LIST_E_Char16 = 240,
        FORCE_LIST_F_Char1 = 241,
        FORCE_LIST_F_Char2 = 242,
        FORCE_LIST_F_Char3 = 243,
        FORCE_LIST_F_Char4 = 244,
        FORCE_LIST_F_Char5 = 245,
        FORCE_LIST_F_Char6 = 246,
        FORCE_LIST_F_Char7 = 247,
        FORCE_LIST_F_Char8 = 248,
        FORCE_LIST_F_Char9 = 249,
        FORCE_LIST_F_Char10 = 250,
        FORCE_LIST_F_Char11 = 251,
        FORCE_LIST_F_Char12 = 252,
        FORCE_LIST_F_Char13 = 253,
        FORCE_LIST_F_Char14 = 254,
        FORCE_LIST_F_Char15 = 255,
        FORCE_LIST_F_Char16 = 256,
        /// <summary>
        /// The six LOCAL_SAVE_TIME keys go into the force list file through list_save_file, not
        /// into the settings file.
        /// </summary>
        LOCAL_SAVE_TIME1 = 257,
        LOCAL_SAVE_TIME2 = 258,
        LOCAL_SAVE_TIME3 = 259,
        LOCAL_SAVE_TIME4 = 260,
        LOCAL_SAVE_TIME5 = 261,
        LOCAL_SAVE_TIME6 = 262,
        ///////////////////////
        OP_SORT = 263,
        ITEM_SORT = 264,

        // ボイス再生
        VOICE_NUMBER_1 = 265,
        VOICE_NUMBER_2 = 266,
        VOICE_NUMBER_3 = 267,

        // ビルディングイベント用保存項目
        BUILDING_EVENT_ID = 268,
        BUILDING_STAGE_NO = 269,
        BUILDING_NOW_POINT = 270,

        /// <summary>
        /// PARAM_MAX is one past the last key; neither text save routine writes it.
        /// </summary>
        PARAM_MAX = 271,
    }

    /// <summary>
    /// Scans the whole list for the marker "#" + name and parses the element right after it. The
    /// loop does not stop at a match, so if a key appears twice the later parsable value wins. A
    /// parse failure, or a marker in the last position where p[i + 1] throws, returns def as it
    /// stands then, which may already hold an earlier match. Example:
    /// ["#MUTE","0","#USER_ID","42",""] gives 42 for USER_ID, and a missing key returns def
    /// unchanged.
    /// </summary>
    public static int loadBuffer(System.Collections.Generic.List<string> p, SAVE_PARAMS param, int def)
    {
        for (int i = 0; i < p.Count; i++)
        {
            // The key string is rebuilt from the enum name on every comparison, and the match is
            // exact and case-sensitive.
            if (p[i] == "#" + param.ToString())
            {
                try
                {
                    // Int32.Parse accepts an optional sign and surrounding whitespace. Any other
                    // text, or a number outside the int range, throws, and the catch returns def.
                    def = Int32.Parse(p[i + 1]);
                }
                catch (System.Exception p0)
                {
                    return def;
                }
            }
        }  
        // Reached only when no parse failed; def is then the last parsed match or, with no match,
        // the caller's value.
        return def;
    }

    /// <summary>
    /// Same lookup as the int overload, but the element is taken as is, so the only failure is a
    /// marker in the last position. A stored string cannot contain a comma, because the loaders
    /// split the whole file on commas and only the part before the first comma would come back.
    /// </summary>
    public static string loadBuffer(System.Collections.Generic.List<string> p, SAVE_PARAMS param, string def)
    {
        for (int i = 0; i < p.Count; i++)
        {
            if (p[i] == "#" + param.ToString())
            {
                try
                {
                    def = p[i + 1];
                }
                catch (System.Exception p0)
                {
                    return def;
                }
            }
        }
        return def;
    }

    /// <summary>
    /// float.Parse reads the text produced by float.ToString in createSaveString; a failure keeps
    /// def as in the int overload.
    /// </summary>
    public static float loadBuffer(System.Collections.Generic.List<string> p, SAVE_PARAMS param, float def)
    {
        for (int i = 0; i < p.Count; i++)
        {
            if (p[i] == "#" + param.ToString())
            {
                try
                {
                    def = float.Parse(p[i + 1]);
                }
                catch (System.Exception p0)
                {
                    return def;
                }
            }
        }
        return def;
    }

    /// <summary>
    /// short.Parse throws OverflowException for numbers outside -32768 to 32767, and the catch then
    /// returns def.
    /// </summary>
    public static short loadBuffer(System.Collections.Generic.List<string> p, SAVE_PARAMS param, short def)
    {
        for (int i = 0; i < p.Count; i++)
        {
            if (p[i] == "#" + param.ToString())
            {
                try
                {
                    def = short.Parse(p[i + 1]);
                }
                catch (System.Exception p0)
                {
                    return def;
                }
            }
        }
        return def;
    }

    /// <summary>
    /// char.Parse needs exactly one character, so an element that is empty or longer returns def.
    /// </summary>
    public static char loadBuffer(System.Collections.Generic.List<string> p, SAVE_PARAMS param, char def)
    {
        for (int i = 0; i < p.Count; i++)
        {
            if (p[i] == "#" + param.ToString())
            {
                try
                {
                    def = char.Parse(p[i + 1]);
                }
                catch (System.Exception p0)
                {
                    return def;
                }
            }
        }
        return def;
    }

    /// <summary>
    /// byte.Parse rejects anything outside 0 to 255. For example, "300" makes the catch return def,
    /// so the byte field keeps its current value.
    /// </summary>
    public static byte loadBuffer(System.Collections.Generic.List<string> p, SAVE_PARAMS param, byte def)
    {
        for (int i = 0; i < p.Count; i++)
        {
            if (p[i] == "#" + param.ToString())
            {
                try
                {
                    def = byte.Parse(p[i + 1]);
                }
                catch (System.Exception p0)
                {
                    return def;
                }
            }
        }
        return def;
    }

    public static long loadBuffer(System.Collections.Generic.List<string> p, SAVE_PARAMS param, long def)
    {
        for (int i = 0; i < p.Count; i++)
        {
            if (p[i] == "#" + param.ToString())
            {
                try
                {
                    def = long.Parse(p[i + 1]);
                }
                catch (System.Exception p0)
                {
                    return def;
                }
            }
        }

        return def;
    }

    /// <summary>
    /// bool.Parse accepts "True" and "False" in any letter case, which matches bool.ToString in
    /// createSaveString; other text such as "1" returns def.
    /// </summary>
    public static bool loadBuffer(System.Collections.Generic.List<string> p, SAVE_PARAMS param, bool def)
    {
        for (int i = 0; i < p.Count; i++)
        {
            if (p[i] == "#" + param.ToString())
            {
                try
                {
                    def = bool.Parse(p[i + 1]);
                }
                catch (System.Exception p0)
                {
                    return def;
                }
            }
        }

        return def;
    }

    /// <summary>
    /// Each array overload ignores the list and hands def back. Array-valued settings are therefore
    /// loaded one element at a time through the scalar overloads, as load_file does for the raid
    /// and present-sort arrays.
    /// </summary>
    public static int[] loadBuffer(System.Collections.Generic.List<string> p, SAVE_PARAMS param, int[] def)
    {
        return def;
    }

    public static string[] loadBuffer(System.Collections.Generic.List<string> p, SAVE_PARAMS param, string[] def)
    {
        return def;
    }

    public static float[] loadBuffer(System.Collections.Generic.List<string> p, SAVE_PARAMS param, float[] def)
    {
        return def;
    }

    public static short[] loadBuffer(System.Collections.Generic.List<string> p, SAVE_PARAMS param, short[] def)
    {
        return def;
    }

    public static char[] loadBuffer(System.Collections.Generic.List<string> p, SAVE_PARAMS param, char[] def)
    {
        return def;
    }

    public static byte[] loadBuffer(System.Collections.Generic.List<string> p, SAVE_PARAMS param, byte[] def)
    {
        return def;
    }

    public static long[] loadBuffer(System.Collections.Generic.List<string> p, SAVE_PARAMS param, long[] def)
    {
        return def;
    }

    public static bool[] loadBuffer(System.Collections.Generic.List<string> p, SAVE_PARAMS param, bool[] def)
    {
        return def;
    }

    /// <summary>
    /// Produces "#NAME,value" with no trailing comma. The save routines add the separator after
    /// each entry, which is what puts the value at the index right after its marker once the loader
    /// splits on commas. Example: USER_ID and 42 give "#USER_ID,42".
    /// </summary>
    public static string createSaveString(SAVE_PARAMS param, int def)
    {
        return "#" + param.ToString() + "," + def.ToString();
    }

    public static string createSaveString(SAVE_PARAMS param, string def)
    {
        // The value is appended as is; the string loadBuffer overload explains why it must hold no
        // comma.
        return "#" + param.ToString() + "," + def;
    }

    public static string createSaveString(SAVE_PARAMS param, float def)
    {
        return "#" + param.ToString() + "," + def.ToString();
    }

    public static string createSaveString(SAVE_PARAMS param, short def)
    {
        return "#" + param.ToString() + "," + def.ToString();
    }

    public static string createSaveString(SAVE_PARAMS param, char def)
    {
        return "#" + param.ToString() + "," + def.ToString();
    }

    public static string createSaveString(SAVE_PARAMS param, byte def)
    {
        return "#" + param.ToString() + "," + def.ToString();
    }

    public static string createSaveString(SAVE_PARAMS param, long def)
    {
        return "#" + param.ToString() + "," + def.ToString();
    }

    /// <summary>
    /// bool.ToString yields "True" or "False", which the bool loadBuffer overload parses back.
    /// </summary>
    public static string createSaveString(SAVE_PARAMS param, bool def)
    {
        return "#" + param.ToString() + "," + def.ToString();
    }

    /// <summary>
    /// Joins the elements with ':' behind a single key. For example, {3, 5, 7} under QUEST_SORT
    /// gives "#QUEST_SORT,3:5:7". A null or empty array gives an empty string with no key at all.
    /// </summary>
    public static string createSaveString(SAVE_PARAMS param, int[] def)
    {
        if (def == null) return string.Empty;
        if (def.Length == 0) return string.Empty;

        string res = string.Empty;
        res += def[0].ToString();
        for (int i = 1; i < def.Length; i++)
        {
            res += ":" + def[i].ToString();
        }
        return "#" + param.ToString() + "," + res;
    }

    /// <summary>
    /// Same joining as the int[] form. def[0].ToString() throws for a null first element, while
    /// later null elements are concatenated as empty text.
    /// </summary>
    public static string createSaveString(SAVE_PARAMS param, string[] def)
    {
        if (def == null) return string.Empty;
        if (def.Length == 0) return string.Empty;

        string res = string.Empty;
        res += def[0].ToString();
        for (int i = 1; i < def.Length; i++)
        {
            res += ":" + def[i];
        }
        return "#" + param.ToString() + "," + res;
    }

    public static string createSaveString(SAVE_PARAMS param, float[] def)
    {
        if (def == null) return string.Empty;
        if (def.Length == 0) return string.Empty;

        string res = string.Empty;
        res += def[0].ToString();
        for (int i = 1; i < def.Length; i++)
        {
            res += ":" + def[i].ToString();
        }
        return "#" + param.ToString() + "," + res;
    }

    public static string createSaveString(SAVE_PARAMS param, short[] def)
    {
        if (def == null) return string.Empty;
        if (def.Length == 0) return string.Empty;

        string res = string.Empty;
        res += def[0].ToString();
        for (int i = 1; i < def.Length; i++)
        {
            res += ":" + def[i].ToString();
        }
        return "#" + param.ToString() + "," + res;
    }

    public static string createSaveString(SAVE_PARAMS param, char[] def)
    {
        if (def == null) return string.Empty;
        if (def.Length == 0) return string.Empty;

        string res = string.Empty;
        res += def[0].ToString();
        for (int i = 1; i < def.Length; i++)
        {
            res += ":" + def[i].ToString();
        }
        return "#" + param.ToString() + "," + res;
    }

    public static string createSaveString(SAVE_PARAMS param, byte[] def)
    {
        if (def == null) return string.Empty;
        if (def.Length == 0) return string.Empty;

        string res = string.Empty;
        res += def[0].ToString();
        for (int i = 1; i < def.Length; i++)
        {
            res += ":" + def[i].ToString();
        }
        return "#" + param.ToString() + "," + res;
    }

    public static string createSaveString(SAVE_PARAMS param, long[] def)
    {
        if (def == null) return string.Empty;
        if (def.Length == 0) return string.Empty;

        string res = string.Empty;
        res += def[0].ToString();
        for (int i = 1; i < def.Length; i++)
        {
            res += ":" + def[i].ToString();
        }
        return "#" + param.ToString() + "," + res;
    }

    public static string createSaveString(SAVE_PARAMS param, bool[] def)
    {
        if (def == null) return string.Empty;
        if (def.Length == 0) return string.Empty;

        string res = string.Empty;
        res += def[0].ToString();
        for (int i = 1; i < def.Length; i++)
        {
            res += ":" + def[i].ToString();
        }
        return "#" + param.ToString() + "," + res;
    }

    //セーブデータ初期化
    public static void init()
    {
        // Returns the in-memory settings to their starting values and also reaches into other
        // classes. It replaces GlobalDatas.m_userdata, sets MainWindow.m_loadPerformanceFlag and
        // ColiseumMain.m_tutorialCheck, and clears InheritingWindow's password and sequence id. It
        // leaves the files, term_id, mute and volumes, is_fade, is_log, the push toggles, the
        // building-event values and local_save_time alone, so those survive a reset.
        user_id = 0;
        ticket_id = string.Empty;
        ticket_enable = false;

        // Fresh arrays replace the old ones, so any code still holding a previous array reference
        // no longer sees these fields.
        ichioshi_ms_item_id = new int[3];
        ichioshi_chara_item_id = new int[3];
        ichioshi_ship_item_id = new int[3];

        //S1 拠点ID
        homebase_id = (byte)1;
        //オペレーターID
        operator_id = (byte)1;
        operator_itemid = "0";
        //マスターデータバージョン
        master_version = "000000";
        //ユーザーID
        user_account = string.Empty;
        //パスワード
        password = string.Empty;
        first_command = (short)0;
        //ログインしたか
        is_login = (byte)0;
        m_loginTime = new System.DateTime();
        //バージョンアップアラーム
        versionUpTime = 0f;

		//ログインユーザー
        m_cashUserID = 0;
        battleEventSkip = false;
        msListSortNo = 0;
        charaListSortNo = 0;
        shipListSortNo = 0;
        opListSortNo = 0;
        itemListSortNo = 0;
        // A new array rather than a refill, with -1 in all three entries as in the field
        // initializer.
        voice_numbers = new short[] { -1, -1, -1 };

        cashMessage = string.Empty;
        befoer_login_check_time = new System.DateTime();

        m_selectForceOffset = 0;

        m_tutorialEnd = 0;
        m_tutorialGcoroEnd = 0;
        //レイドボス
        m_raidbossStageID = "000000";
        m_raidbossStageIndex = "000000";
        m_en_select = 0;

        GlobalDatas.m_userdata = new UserData();

        MainWindow.m_loadPerformanceFlag = true;

        InheritingWindow.m_password = null;
        InheritingWindow.m_seqID = null;

        ColiseumMain.m_tutorialCheck = true;

        Gcoliseum_Notice = 1;

        // The raid arrays are refilled in place rather than reallocated. The loop bound comes from
        // the server array, relying on the three arrays having the same length.
        for (int i = 0; i < m_raidbossServerID_ver2.Length; ++i) {
            m_raidbossServerID_ver2[i] = "-1";
            m_raidbossStageID_ver2[i] = "-1";
            m_raidbossStageIndex_ver2[i] = "-1";
        }
        m_quest_useItemId = new int[4];

        /*ガチャ開催ステータス*/
        // ハロ開催中
        m_sale_haro = false;
        // SR開催中
        m_sale_sr   = false;
        // UR開催中
        m_sale_ur   = false;

        m_gc_useItemId = new int[2];

        m_sale_limit_op = false;

        m_quest_sort = 0;

        m_force_suicide_state = 0;
        m_ms_suicide_state    = 0;
        m_chara_suicide_state = 0;
        m_ship_suicide_state  = 0;

        // Seven entries each, the count that save_file and load_file index (0 to 6); the rarity
        // entries go back to 255.
        m_presentSort_ud = new byte[7] { 0, 0, 0, 0, 0, 0, 0 };
        m_presentSort_type = new byte[7] { 0, 0, 0, 0, 0, 0, 0 };
        m_presentSort_rare = new int[7] { 255, 255, 255, 255, 255, 255, 255 };

        m_quest_msListSortNo = 0;
        m_quest_charaListSortNo = 0;
        m_quest_shipListSortNo = 0;

        m_gc_missionSort_ud = 0;
        m_gc_missionSort_type = 0;

        operator_id_2 = 0;
    }

    /// <summary>
    /// 設定を保存するファイルを作成する
    /// </summary>
    public static void save_file()
    {
        // Builds the settings text by appending one "#NAME,value," entry per field, then writes it
        // to SAVE_FILE_PATH2. Entry order does not matter to load_file, because loadBuffer
        // searches by key, and the trailing comma only adds an empty last element after splitting.
        // If FileWriter.fileWriter3Des reports failure, delete_file removes the settings file and
        // IResSceneManager.m_instance.isMemoryError is set, so a later load_file finds no file and
        // returns false.
        string save_data = string.Empty;

        save_data += createSaveString(SAVE_PARAMS.USER_ID, user_id) + ",";
        save_data += createSaveString(SAVE_PARAMS.HOME_BASE_ID, homebase_id) + ",";
        save_data += createSaveString(SAVE_PARAMS.OPERATOR_ID, operator_id) + ",";
        save_data += createSaveString(SAVE_PARAMS.OPERATOR_ITEMID, operator_itemid) + ",";
        save_data += createSaveString(SAVE_PARAMS.MUTE, mute) + ",";
        save_data += createSaveString(SAVE_PARAMS.BGM_VOLUME, bgm_volume) + ",";
        save_data += createSaveString(SAVE_PARAMS.SE_VOLUME, se_volume) + ",";
        save_data += createSaveString(SAVE_PARAMS.IS_LOGIN, is_login) + ",";
        // is_fade goes through the property, so this records IResSceneManager.isFade's current
        // value.
        save_data += createSaveString(SAVE_PARAMS.IS_FADE, is_fade) + ",";
        save_data += createSaveString(SAVE_PARAMS.IS_SKIP, battleEventSkip) + ",";

		save_data += createSaveString(SAVE_PARAMS.MS_SORT, msListSortNo) + ",";
		save_data += createSaveString(SAVE_PARAMS.CHARA_SORT, charaListSortNo) + ",";
		save_data += createSaveString(SAVE_PARAMS.SHIP_SORT, shipListSortNo) + ",";
		save_data += createSaveString(SAVE_PARAMS.OP_SORT, opListSortNo) + ",";
		save_data += createSaveString(SAVE_PARAMS.ITEM_SORT, itemListSortNo) + ",";
		save_data += createSaveString(SAVE_PARAMS.FORCE_INDEX, m_selectForceOffset) + ",";

        save_data += createSaveString(SAVE_PARAMS.TUTORIAL_END, m_tutorialEnd) + ",";       // チュートリアル再読み込み制御用
        save_data += createSaveString(SAVE_PARAMS.TUTORIAL_GCORO_END, m_tutorialGcoroEnd) + ",";    // チュートリアル再読み込み制御用

        save_data += createSaveString(SAVE_PARAMS.RAIDBOSS_STAGE_ID, m_raidbossStageID) + ",";
        save_data += createSaveString(SAVE_PARAMS.RAIDBOSS_STAGE_INDEX, m_raidbossStageIndex) + ",";
        save_data += createSaveString(SAVE_PARAMS.EN_SELECT, m_en_select ) + ",";
		// a1544_gCoroGold
		save_data += createSaveString(SAVE_PARAMS.GCOLISEUM_NOTICE, Gcoliseum_Notice) + ",";
		// チュートリアル再生->last command
		save_data += createSaveString(SAVE_PARAMS.FIRST_COMMAND, first_command) + ",";
		// チュートリアル再生->voice
		save_data += createSaveString(SAVE_PARAMS.VOICE_NUMBER_1, voice_numbers[0]) + ",";
		save_data += createSaveString(SAVE_PARAMS.VOICE_NUMBER_2, voice_numbers[1]) + ",";
		save_data += createSaveString(SAVE_PARAMS.VOICE_NUMBER_3, voice_numbers[2]) + ",";
        // The building-event values are always written under their own keys, so the zeroes set by
        // ClearBuildingEventInfo are stored as explicit 0 entries.
        save_data += createSaveString(SAVE_PARAMS.BUILDING_EVENT_ID, buildingEventId) + ",";
        save_data += createSaveString(SAVE_PARAMS.BUILDING_STAGE_NO, buildingStageNo) + ",";
        save_data += createSaveString(SAVE_PARAMS.BUILDING_NOW_POINT, buildingNowPoint) + ",";
		                          
        // The VER2 entries are written in loops whose key is the group's first member plus the
        // index. For example, i = 2 in the server loop gives RAIDBOSS_SERVER_ID_VER2_3, value 24.
        for (int i = 0; i < m_raidbossServerID_ver2.Length; ++i) {
            save_data += createSaveString(SAVE_PARAMS.RAIDBOSS_SERVER_ID_VER2_1 + i, m_raidbossServerID_ver2[i]) + ",";
           
        }
        for (int ii = 0; ii < m_raidbossStageID_ver2.Length; ++ii) {
            save_data += createSaveString(SAVE_PARAMS.RAIDBOSS_STAGE_ID_VER2_1 + ii, m_raidbossStageID_ver2[ii]) + ",";
           
        }
        for (int iii = 0; iii < m_raidbossStageIndex_ver2.Length; ++iii) {
            save_data += createSaveString(SAVE_PARAMS.RAIDBOSS_STAGE_INDEX_VER2_1 + iii, m_raidbossStageIndex_ver2[iii]) + ",";
            
        }


        // Indices 0 to 3 are written explicitly, so m_quest_useItemId must hold at least four
        // entries; the initializer and init both give it four.
        save_data += createSaveString(SAVE_PARAMS.QUEST_USE_ITEM_1, m_quest_useItemId[0]) + ",";
        save_data += createSaveString(SAVE_PARAMS.QUEST_USE_ITEM_2, m_quest_useItemId[1]) + ",";
        save_data += createSaveString(SAVE_PARAMS.QUEST_USE_ITEM_3, m_quest_useItemId[2]) + ",";
        save_data += createSaveString(SAVE_PARAMS.QUEST_USE_ITEM_4, m_quest_useItemId[3]) + ",";

        // Sale flags are stored as "True" or "False" text; after load_file, checkSaleRarity reads
        // the loaded m_sale_sr and m_sale_ur.
        save_data += createSaveString(SAVE_PARAMS.SALE_HARO, m_sale_haro) + ",";
        save_data += createSaveString(SAVE_PARAMS.SALE_SR  , m_sale_sr) + ",";
        save_data += createSaveString(SAVE_PARAMS.SALE_UR  , m_sale_ur) + ",";

        save_data += createSaveString(SAVE_PARAMS.GC_USE_ITEM_1, m_gc_useItemId[0]) + ",";
        save_data += createSaveString(SAVE_PARAMS.GC_USE_ITEM_2, m_gc_useItemId[1]) + ",";

        save_data += createSaveString(SAVE_PARAMS.SALE_LIMIT_OP, m_sale_limit_op) + ",";

        save_data += createSaveString(SAVE_PARAMS.QUEST_SORT, m_quest_sort) + ",";
        save_data += createSaveString(SAVE_PARAMS.VOICE_VOLUME, voice_volume) + ",";

        save_data += createSaveString(SAVE_PARAMS.FORCE_SUICIDE, m_force_suicide_state) + ",";
        save_data += createSaveString(SAVE_PARAMS.MS_SUICIDE, m_ms_suicide_state) + ",";
        save_data += createSaveString(SAVE_PARAMS.CHARA_SUICIDE, m_chara_suicide_state) + ",";
        save_data += createSaveString(SAVE_PARAMS.SHIP_SUICIDE, m_ship_suicide_state) + ",";

        save_data += createSaveString(SAVE_PARAMS.PRESENT_SORT_UD_1, m_presentSort_ud[0]) + ",";
        save_data += createSaveString(SAVE_PARAMS.PRESENT_SORT_UD_2, m_presentSort_ud[1]) + ",";
        save_data += createSaveString(SAVE_PARAMS.PRESENT_SORT_UD_3, m_presentSort_ud[2]) + ",";
        save_data += createSaveString(SAVE_PARAMS.PRESENT_SORT_UD_4, m_presentSort_ud[3]) + ",";
        save_data += createSaveString(SAVE_PARAMS.PRESENT_SORT_UD_5, m_presentSort_ud[4]) + ",";
        save_data += createSaveString(SAVE_PARAMS.PRESENT_SORT_UD_6, m_presentSort_ud[5]) + ",";
        save_data += createSaveString(SAVE_PARAMS.PRESENT_SORT_UD_7, m_presentSort_ud[6]) + ",";

        save_data += createSaveString(SAVE_PARAMS.PRESENT_SORT_TYPE_1, m_presentSort_type[0]) + ",";
        save_data += createSaveString(SAVE_PARAMS.PRESENT_SORT_TYPE_2, m_presentSort_type[1]) + ",";
        save_data += createSaveString(SAVE_PARAMS.PRESENT_SORT_TYPE_3, m_presentSort_type[2]) + ",";
        save_data += createSaveString(SAVE_PARAMS.PRESENT_SORT_TYPE_4, m_presentSort_type[3]) + ",";
        save_data += createSaveString(SAVE_PARAMS.PRESENT_SORT_TYPE_5, m_presentSort_type[4]) + ",";
        save_data += createSaveString(SAVE_PARAMS.PRESENT_SORT_TYPE_6, m_presentSort_type[5]) + ",";
        save_data += createSaveString(SAVE_PARAMS.PRESENT_SORT_TYPE_7, m_presentSort_type[6]) + ",";

        save_data += createSaveString(SAVE_PARAMS.PRESENT_SORT_RARE_1, m_presentSort_rare[0]) + ",";
        save_data += createSaveString(SAVE_PARAMS.PRESENT_SORT_RARE_2, m_presentSort_rare[1]) + ",";
        save_data += createSaveString(SAVE_PARAMS.PRESENT_SORT_RARE_3, m_presentSort_rare[2]) + ",";
        save_data += createSaveString(SAVE_PARAMS.PRESENT_SORT_RARE_4, m_presentSort_rare[3]) + ",";
        save_data += createSaveString(SAVE_PARAMS.PRESENT_SORT_RARE_5, m_presentSort_rare[4]) + ",";
        save_data += createSaveString(SAVE_PARAMS.PRESENT_SORT_RARE_6, m_presentSort_rare[5]) + ",";
        save_data += createSaveString(SAVE_PARAMS.PRESENT_SORT_RARE_7, m_presentSort_rare[6]) + ",";

        save_data += createSaveString(SAVE_PARAMS.QUEST_MS_SORT, m_quest_msListSortNo) + ",";
        save_data += createSaveString(SAVE_PARAMS.QUEST_CHARA_SORT, m_quest_charaListSortNo) + ",";
        save_data += createSaveString(SAVE_PARAMS.QUEST_SHIP_SORT, m_quest_shipListSortNo) + ",";

        save_data += createSaveString(SAVE_PARAMS.GC_MISSION_SORT_UD, m_gc_missionSort_ud) + ",";
        save_data += createSaveString(SAVE_PARAMS.GC_MISSION_SORT_TYPE, m_gc_missionSort_type) + ",";

        save_data += createSaveString(SAVE_PARAMS.OPERATOR_ID_2, operator_id_2) + ",";

        // CacheCommon.createBuffer turns the text into bytes, with twice the character count as
        // size. load_file decodes the file with Encoding.Unicode, two bytes per UTF-16 code unit,
        // so this buffer must carry the text in that encoding for the settings to read back.
        byte[] save_bytes = CacheCommon.createBuffer(save_data, save_data.Length * 2);//マルチバイトの可能性があるので倍確保
        // A failed write removes the settings file rather than leave whatever was there, and flags
        // a memory error on the scene manager instance.
        if (!FileWriter.fileWriter3Des(save_bytes, GameResourcesRoot.SAVE_FILE_PATH2))
        {
            //セーブ失敗
            delete_file();
            IResSceneManager.m_instance.isMemoryError = true;
        }
    }

    /// <summary>
    /// 部隊構成を保存するファイルを作成する
    /// </summary>
    public static void list_save_file()
    {
        // Writes the layout of six forces (indices 0 to 5, letters A to F in the keys) from
        // GlobalDatas.m_listdata.m_force to SAVE_FILE_PATH4 in the same "#NAME,value," text form,
        // then the six local_save_time values. Unit and operator numbers come from slots 0 to 6
        // and character numbers from slots 0 to 15. Each m_force[f] must therefore expose at least
        // sixteen entries, or the indexing throws before anything is written.
        string save_data = string.Empty;

        //force save
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_A1, GlobalDatas.m_listdata.m_force[0][0].UnitNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_A2, GlobalDatas.m_listdata.m_force[0][1].UnitNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_A3, GlobalDatas.m_listdata.m_force[0][2].UnitNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_A4, GlobalDatas.m_listdata.m_force[0][3].UnitNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_A5, GlobalDatas.m_listdata.m_force[0][4].UnitNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_A6, GlobalDatas.m_listdata.m_force[0][5].UnitNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_A7, GlobalDatas.m_listdata.m_force[0][6].UnitNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_B1, GlobalDatas.m_listdata.m_force[1][0].UnitNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_B2, GlobalDatas.m_listdata.m_force[1][1].UnitNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_B3, GlobalDatas.m_listdata.m_force[1][2].UnitNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_B4, GlobalDatas.m_listdata.m_force[1][3].UnitNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_B5, GlobalDatas.m_listdata.m_force[1][4].UnitNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_B6, GlobalDatas.m_listdata.m_force[1][5].UnitNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_B7, GlobalDatas.m_listdata.m_force[1][6].UnitNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_C1, GlobalDatas.m_listdata.m_force[2][0].UnitNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_C2, GlobalDatas.m_listdata.m_force[2][1].UnitNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_C3, GlobalDatas.m_listdata.m_force[2][2].UnitNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_C4, GlobalDatas.m_listdata.m_force[2][3].UnitNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_C5, GlobalDatas.m_listdata.m_force[2][4].UnitNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_C6, GlobalDatas.m_listdata.m_force[2][5].UnitNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_C7, GlobalDatas.m_listdata.m_force[2][6].UnitNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_D1, GlobalDatas.m_listdata.m_force[3][0].UnitNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_D2, GlobalDatas.m_listdata.m_force[3][1].UnitNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_D3, GlobalDatas.m_listdata.m_force[3][2].UnitNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_D4, GlobalDatas.m_listdata.m_force[3][3].UnitNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_D5, GlobalDatas.m_listdata.m_force[3][4].UnitNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_D6, GlobalDatas.m_listdata.m_force[3][5].UnitNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_D7, GlobalDatas.m_listdata.m_force[3][6].UnitNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_E1, GlobalDatas.m_listdata.m_force[4][0].UnitNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_E2, GlobalDatas.m_listdata.m_force[4][1].UnitNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_E3, GlobalDatas.m_listdata.m_force[4][2].UnitNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_E4, GlobalDatas.m_listdata.m_force[4][3].UnitNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_E5, GlobalDatas.m_listdata.m_force[4][4].UnitNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_E6, GlobalDatas.m_listdata.m_force[4][5].UnitNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_E7, GlobalDatas.m_listdata.m_force[4][6].UnitNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_F1, GlobalDatas.m_listdata.m_force[5][0].UnitNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_F2, GlobalDatas.m_listdata.m_force[5][1].UnitNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_F3, GlobalDatas.m_listdata.m_force[5][2].UnitNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_F4, GlobalDatas.m_listdata.m_force[5][3].UnitNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_F5, GlobalDatas.m_listdata.m_force[5][4].UnitNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_F6, GlobalDatas.m_listdata.m_force[5][5].UnitNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_F7, GlobalDatas.m_listdata.m_force[5][6].UnitNumber) + ",";

        // The operator block repeats the same forty-two force and slot pairs as the unit block,
        // reading OpNumber instead of UnitNumber; the createSaveString overload is chosen by that
        // member's type.
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_A_Op1, GlobalDatas.m_listdata.m_force[0][0].OpNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_A_Op2, GlobalDatas.m_listdata.m_force[0][1].OpNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_A_Op3, GlobalDatas.m_listdata.m_force[0][2].OpNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_A_Op4, GlobalDatas.m_listdata.m_force[0][3].OpNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_A_Op5, GlobalDatas.m_listdata.m_force[0][4].OpNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_A_Op6, GlobalDatas.m_listdata.m_force[0][5].OpNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_A_Op7, GlobalDatas.m_listdata.m_force[0][6].OpNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_B_Op1, GlobalDatas.m_listdata.m_force[1][0].OpNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_B_Op2, GlobalDatas.m_listdata.m_force[1][1].OpNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_B_Op3, GlobalDatas.m_listdata.m_force[1][2].OpNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_B_Op4, GlobalDatas.m_listdata.m_force[1][3].OpNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_B_Op5, GlobalDatas.m_listdata.m_force[1][4].OpNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_B_Op6, GlobalDatas.m_listdata.m_force[1][5].OpNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_B_Op7, GlobalDatas.m_listdata.m_force[1][6].OpNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_C_Op1, GlobalDatas.m_listdata.m_force[2][0].OpNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_C_Op2, GlobalDatas.m_listdata.m_force[2][1].OpNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_C_Op3, GlobalDatas.m_listdata.m_force[2][2].OpNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_C_Op4, GlobalDatas.m_listdata.m_force[2][3].OpNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_C_Op5, GlobalDatas.m_listdata.m_force[2][4].OpNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_C_Op6, GlobalDatas.m_listdata.m_force[2][5].OpNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_C_Op7, GlobalDatas.m_listdata.m_force[2][6].OpNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_D_Op1, GlobalDatas.m_listdata.m_force[3][0].OpNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_D_Op2, GlobalDatas.m_listdata.m_force[3][1].OpNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_D_Op3, GlobalDatas.m_listdata.m_force[3][2].OpNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_D_Op4, GlobalDatas.m_listdata.m_force[3][3].OpNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_D_Op5, GlobalDatas.m_listdata.m_force[3][4].OpNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_D_Op6, GlobalDatas.m_listdata.m_force[3][5].OpNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_D_Op7, GlobalDatas.m_listdata.m_force[3][6].OpNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_E_Op1, GlobalDatas.m_listdata.m_force[4][0].OpNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_E_Op2, GlobalDatas.m_listdata.m_force[4][1].OpNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_E_Op3, GlobalDatas.m_listdata.m_force[4][2].OpNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_E_Op4, GlobalDatas.m_listdata.m_force[4][3].OpNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_E_Op5, GlobalDatas.m_listdata.m_force[4][4].OpNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_E_Op6, GlobalDatas.m_listdata.m_force[4][5].OpNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_E_Op7, GlobalDatas.m_listdata.m_force[4][6].OpNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_F_Op1, GlobalDatas.m_listdata.m_force[5][0].OpNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_F_Op2, GlobalDatas.m_listdata.m_force[5][1].OpNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_F_Op3, GlobalDatas.m_listdata.m_force[5][2].OpNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_F_Op4, GlobalDatas.m_listdata.m_force[5][3].OpNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_F_Op5, GlobalDatas.m_listdata.m_force[5][4].OpNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_F_Op6, GlobalDatas.m_listdata.m_force[5][5].OpNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_F_Op7, GlobalDatas.m_listdata.m_force[5][6].OpNumber) + ",";

        // Character numbers use sixteen slots per force, 96 entries in all, keyed
        // FORCE_LIST_A_Char1 to FORCE_LIST_F_Char16.
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_A_Char1, GlobalDatas.m_listdata.m_force[0][0].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_A_Char2, GlobalDatas.m_listdata.m_force[0][1].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_A_Char3, GlobalDatas.m_listdata.m_force[0][2].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_A_Char4, GlobalDatas.m_listdata.m_force[0][3].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_A_Char5, GlobalDatas.m_listdata.m_force[0][4].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_A_Char6, GlobalDatas.m_listdata.m_force[0][5].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_A_Char7, GlobalDatas.m_listdata.m_force[0][6].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_A_Char8, GlobalDatas.m_listdata.m_force[0][7].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_A_Char9, GlobalDatas.m_listdata.m_force[0][8].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_A_Char10, GlobalDatas.m_listdata.m_force[0][9].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_A_Char11, GlobalDatas.m_listdata.m_force[0][10].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_A_Char12, GlobalDatas.m_listdata.m_force[0][11].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_A_Char13, GlobalDatas.m_listdata.m_force[0][12].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_A_Char14, GlobalDatas.m_listdata.m_force[0][13].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_A_Char15, GlobalDatas.m_listdata.m_force[0][14].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_A_Char16, GlobalDatas.m_listdata.m_force[0][15].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_B_Char1, GlobalDatas.m_listdata.m_force[1][0].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_B_Char2, GlobalDatas.m_listdata.m_force[1][1].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_B_Char3, GlobalDatas.m_listdata.m_force[1][2].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_B_Char4, GlobalDatas.m_listdata.m_force[1][3].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_B_Char5, GlobalDatas.m_listdata.m_force[1][4].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_B_Char6, GlobalDatas.m_listdata.m_force[1][5].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_B_Char7, GlobalDatas.m_listdata.m_force[1][6].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_B_Char8, GlobalDatas.m_listdata.m_force[1][7].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_B_Char9, GlobalDatas.m_listdata.m_force[1][8].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_B_Char10, GlobalDatas.m_listdata.m_force[1][9].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_B_Char11, GlobalDatas.m_listdata.m_force[1][10].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_B_Char12, GlobalDatas.m_listdata.m_force[1][11].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_B_Char13, GlobalDatas.m_listdata.m_force[1][12].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_B_Char14, GlobalDatas.m_listdata.m_force[1][13].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_B_Char15, GlobalDatas.m_listdata.m_force[1][14].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_B_Char16, GlobalDatas.m_listdata.m_force[1][15].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_C_Char1, GlobalDatas.m_listdata.m_force[2][0].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_C_Char2, GlobalDatas.m_listdata.m_force[2][1].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_C_Char3, GlobalDatas.m_listdata.m_force[2][2].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_C_Char4, GlobalDatas.m_listdata.m_force[2][3].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_C_Char5, GlobalDatas.m_listdata.m_force[2][4].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_C_Char6, GlobalDatas.m_listdata.m_force[2][5].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_C_Char7, GlobalDatas.m_listdata.m_force[2][6].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_C_Char8, GlobalDatas.m_listdata.m_force[2][7].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_C_Char9, GlobalDatas.m_listdata.m_force[2][8].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_C_Char10, GlobalDatas.m_listdata.m_force[2][9].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_C_Char11, GlobalDatas.m_listdata.m_force[2][10].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_C_Char12, GlobalDatas.m_listdata.m_force[2][11].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_C_Char13, GlobalDatas.m_listdata.m_force[2][12].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_C_Char14, GlobalDatas.m_listdata.m_force[2][13].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_C_Char15, GlobalDatas.m_listdata.m_force[2][14].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_C_Char16, GlobalDatas.m_listdata.m_force[2][15].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_D_Char1, GlobalDatas.m_listdata.m_force[3][0].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_D_Char2, GlobalDatas.m_listdata.m_force[3][1].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_D_Char3, GlobalDatas.m_listdata.m_force[3][2].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_D_Char4, GlobalDatas.m_listdata.m_force[3][3].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_D_Char5, GlobalDatas.m_listdata.m_force[3][4].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_D_Char6, GlobalDatas.m_listdata.m_force[3][5].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_D_Char7, GlobalDatas.m_listdata.m_force[3][6].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_D_Char8, GlobalDatas.m_listdata.m_force[3][7].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_D_Char9, GlobalDatas.m_listdata.m_force[3][8].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_D_Char10, GlobalDatas.m_listdata.m_force[3][9].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_D_Char11, GlobalDatas.m_listdata.m_force[3][10].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_D_Char12, GlobalDatas.m_listdata.m_force[3][11].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_D_Char13, GlobalDatas.m_listdata.m_force[3][12].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_D_Char14, GlobalDatas.m_listdata.m_force[3][13].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_D_Char15, GlobalDatas.m_listdata.m_force[3][14].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_D_Char16, GlobalDatas.m_listdata.m_force[3][15].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_E_Char1, GlobalDatas.m_listdata.m_force[4][0].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_E_Char2, GlobalDatas.m_listdata.m_force[4][1].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_E_Char3, GlobalDatas.m_listdata.m_force[4][2].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_E_Char4, GlobalDatas.m_listdata.m_force[4][3].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_E_Char5, GlobalDatas.m_listdata.m_force[4][4].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_E_Char6, GlobalDatas.m_listdata.m_force[4][5].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_E_Char7, GlobalDatas.m_listdata.m_force[4][6].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_E_Char8, GlobalDatas.m_listdata.m_force[4][7].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_E_Char9, GlobalDatas.m_listdata.m_force[4][8].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_E_Char10, GlobalDatas.m_listdata.m_force[4][9].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_E_Char11, GlobalDatas.m_listdata.m_force[4][10].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_E_Char12, GlobalDatas.m_listdata.m_force[4][11].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_E_Char13, GlobalDatas.m_listdata.m_force[4][12].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_E_Char14, GlobalDatas.m_listdata.m_force[4][13].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_E_Char15, GlobalDatas.m_listdata.m_force[4][14].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_E_Char16, GlobalDatas.m_listdata.m_force[4][15].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_F_Char1, GlobalDatas.m_listdata.m_force[5][0].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_F_Char2, GlobalDatas.m_listdata.m_force[5][1].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_F_Char3, GlobalDatas.m_listdata.m_force[5][2].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_F_Char4, GlobalDatas.m_listdata.m_force[5][3].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_F_Char5, GlobalDatas.m_listdata.m_force[5][4].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_F_Char6, GlobalDatas.m_listdata.m_force[5][5].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_F_Char7, GlobalDatas.m_listdata.m_force[5][6].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_F_Char8, GlobalDatas.m_listdata.m_force[5][7].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_F_Char9, GlobalDatas.m_listdata.m_force[5][8].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_F_Char10, GlobalDatas.m_listdata.m_force[5][9].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_F_Char11, GlobalDatas.m_listdata.m_force[5][10].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_F_Char12, GlobalDatas.m_listdata.m_force[5][11].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_F_Char13, GlobalDatas.m_listdata.m_force[5][12].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_F_Char14, GlobalDatas.m_listdata.m_force[5][13].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_F_Char15, GlobalDatas.m_listdata.m_force[5][14].CharNumber) + ",";
        save_data += createSaveString(SAVE_PARAMS.FORCE_LIST_F_Char16, GlobalDatas.m_listdata.m_force[5][15].CharNumber) + ",";

        // Save times are written as the long values held in local_save_time; GetDateTime converts
        // such values back to DateTime.
        save_data += createSaveString( SAVE_PARAMS.LOCAL_SAVE_TIME1, local_save_time[0] ) + ",";
        save_data += createSaveString( SAVE_PARAMS.LOCAL_SAVE_TIME2, local_save_time[1] ) + ",";
        save_data += createSaveString( SAVE_PARAMS.LOCAL_SAVE_TIME3, local_save_time[2] ) + ",";
        save_data += createSaveString( SAVE_PARAMS.LOCAL_SAVE_TIME4, local_save_time[3] ) + ",";
        save_data += createSaveString( SAVE_PARAMS.LOCAL_SAVE_TIME5, local_save_time[4] ) + ",";
        save_data += createSaveString( SAVE_PARAMS.LOCAL_SAVE_TIME6, local_save_time[5] ) + ",";

        // The same sizing and encoding rule as in save_file applies, since list_load_file decodes
        // this file as UTF-16 too.
        byte[] save_bytes = CacheCommon.createBuffer( save_data, save_data.Length * 2);//マルチバイトの可能性があるので倍確保
        FileWriter.fileWriter3Des(save_bytes, GameResourcesRoot.SAVE_FILE_PATH4);
    }

    /// <summary>
    /// ローカル保存時間を作成
    /// </summary>
    public static long GetUnixTime(DateTime dateTime)
    {
        // Subtracts UnixEpoch from dateTime without any time-zone conversion and truncates the
        // seconds toward zero. Example: a time 90.9 seconds after UnixEpoch returns 90, and a time
        // before it returns a negative count.
        return (long)(dateTime - UnixEpoch).TotalSeconds;
    }

    /// <summary>
    /// ローカル保存時間をDateTimeに変換
    /// </summary>
    public static DateTime GetDateTime(long unixTime)
    {
        // Inverse of GetUnixTime at whole-second precision. GetDateTime(90) is UnixEpoch plus 90
        // seconds, with UnixEpoch's unspecified DateTimeKind. AddSeconds throws
        // ArgumentOutOfRangeException when the result would fall outside the DateTime range.
        return UnixEpoch.AddSeconds(unixTime);
    }

    /// <summary>
    /// セーブファイルをロード
    /// </summary>
    public static bool load_file()
    {
        // Returns false with the in-memory settings unchanged when SAVE_FILE_PATH2 does not exist,
        // so callers keep the values from init or the field initializers.
        if (!System.IO.File.Exists(GameResourcesRoot.SAVE_FILE_PATH2))
        {
            return false;
        }

        byte[] save_bytes = FileLoader.loadFile3Des(GameResourcesRoot.SAVE_FILE_PATH2);

        // A null from the loader is treated as a damaged file: the file is deleted, m_isBrokenFile
        // is set for other code to react to, and no setting is changed.
        if (save_bytes == null)
        {
            delete_file();
            m_isBrokenFile = true;
            return false;
        }

        // The bytes are decoded as UTF-16 and the text is split on every comma. For example, a
        // file written as "#MUTE,1,#BGM_VOLUME,0.5," becomes ["#MUTE","1","#BGM_VOLUME","0.5",""].
        string str = System.Text.Encoding.Unicode.GetString(save_bytes);

        // Every loadBuffer call scans this list from its start, so each field costs a full pass
        // over all entries.
        System.Collections.Generic.List<string> saveList = new System.Collections.Generic.List<string>(str.Split(',')); 

		// Every call passes the field's current value as its default. A key that is missing from
		// an older file, or that fails to parse, leaves that field as it was before load_file ran.
		user_id = loadBuffer(saveList, SAVE_PARAMS.USER_ID, user_id);
        //セーブ情報からキャッシュのID情報を取得
        m_cashUserID = user_id;
        homebase_id = loadBuffer(saveList, SAVE_PARAMS.HOME_BASE_ID, homebase_id);
        operator_id = loadBuffer(saveList, SAVE_PARAMS.OPERATOR_ID, operator_id);
        operator_itemid = loadBuffer(saveList, SAVE_PARAMS.OPERATOR_ITEMID, operator_itemid);
        mute = loadBuffer(saveList, SAVE_PARAMS.MUTE, mute);
        bgm_volume = loadBuffer(saveList, SAVE_PARAMS.BGM_VOLUME, bgm_volume);
        se_volume = loadBuffer(saveList, SAVE_PARAMS.SE_VOLUME, se_volume);
        is_login = loadBuffer(saveList, SAVE_PARAMS.IS_LOGIN, is_login);
        // Assigning is_fade writes IResSceneManager.isFade directly, so the fade flag changes
        // during loading.
        is_fade = loadBuffer(saveList, SAVE_PARAMS.IS_FADE, is_fade);
        battleEventSkip = loadBuffer(saveList, SAVE_PARAMS.IS_SKIP, battleEventSkip);

        msListSortNo = loadBuffer(saveList, SAVE_PARAMS.MS_SORT, msListSortNo);
        charaListSortNo = loadBuffer(saveList, SAVE_PARAMS.CHARA_SORT, charaListSortNo);
        shipListSortNo = loadBuffer(saveList, SAVE_PARAMS.SHIP_SORT, shipListSortNo);
        opListSortNo = loadBuffer(saveList, SAVE_PARAMS.OP_SORT,opListSortNo);
        itemListSortNo = loadBuffer(saveList, SAVE_PARAMS.ITEM_SORT, itemListSortNo);
        m_selectForceOffset = loadBuffer( saveList, SAVE_PARAMS.FORCE_INDEX, m_selectForceOffset );

        m_tutorialEnd = loadBuffer(saveList, SAVE_PARAMS.TUTORIAL_END, m_tutorialEnd);
        m_tutorialGcoroEnd = loadBuffer(saveList, SAVE_PARAMS.TUTORIAL_GCORO_END, m_tutorialGcoroEnd);
        m_raidbossStageID = loadBuffer(saveList, SAVE_PARAMS.RAIDBOSS_STAGE_ID, m_raidbossStageID);
        m_raidbossStageIndex = loadBuffer(saveList, SAVE_PARAMS.RAIDBOSS_STAGE_INDEX, m_raidbossStageIndex);
        m_en_select = loadBuffer(saveList, SAVE_PARAMS.EN_SELECT, m_en_select);

        // a1544_gCoroGold
        Gcoliseum_Notice = loadBuffer(saveList, SAVE_PARAMS.GCOLISEUM_NOTICE, Gcoliseum_Notice);

		// チュートリアル再生->last command
        first_command = loadBuffer(saveList, SAVE_PARAMS.FIRST_COMMAND, first_command);
	
        // ビルディングイベント用セーブ情報
        buildingEventId = loadBuffer(saveList, SAVE_PARAMS.BUILDING_EVENT_ID, buildingEventId);
        buildingStageNo = loadBuffer(saveList, SAVE_PARAMS.BUILDING_STAGE_NO, buildingStageNo);
        buildingNowPoint = loadBuffer(saveList, SAVE_PARAMS.BUILDING_NOW_POINT, buildingNowPoint);

        // チュートリアル再生->voice
        voice_numbers[0] = loadBuffer(saveList, SAVE_PARAMS.VOICE_NUMBER_1, voice_numbers[0]);
        voice_numbers[1] = loadBuffer(saveList, SAVE_PARAMS.VOICE_NUMBER_2, voice_numbers[1]);
        voice_numbers[2] = loadBuffer(saveList, SAVE_PARAMS.VOICE_NUMBER_3, voice_numbers[2]);

        // Raid slots are loaded one key at a time into the existing arrays, so each array must
        // already hold at least four entries.
        m_raidbossServerID_ver2[0] = loadBuffer(saveList, SAVE_PARAMS.RAIDBOSS_SERVER_ID_VER2_1, m_raidbossServerID_ver2[0]);
        m_raidbossServerID_ver2[1] = loadBuffer(saveList, SAVE_PARAMS.RAIDBOSS_SERVER_ID_VER2_2, m_raidbossServerID_ver2[1]);
        m_raidbossServerID_ver2[2] = loadBuffer(saveList, SAVE_PARAMS.RAIDBOSS_SERVER_ID_VER2_3, m_raidbossServerID_ver2[2]);
        m_raidbossServerID_ver2[3] = loadBuffer(saveList, SAVE_PARAMS.RAIDBOSS_SERVER_ID_VER2_4, m_raidbossServerID_ver2[3]);
        m_raidbossStageID_ver2[0] = loadBuffer(saveList, SAVE_PARAMS.RAIDBOSS_STAGE_ID_VER2_1, m_raidbossStageID_ver2[0]);
        m_raidbossStageID_ver2[1] = loadBuffer(saveList, SAVE_PARAMS.RAIDBOSS_STAGE_ID_VER2_2, m_raidbossStageID_ver2[1]);
        m_raidbossStageID_ver2[2] = loadBuffer(saveList, SAVE_PARAMS.RAIDBOSS_STAGE_ID_VER2_3, m_raidbossStageID_ver2[2]);
        m_raidbossStageID_ver2[3] = loadBuffer(saveList, SAVE_PARAMS.RAIDBOSS_STAGE_ID_VER2_4, m_raidbossStageID_ver2[3]);
        m_raidbossStageIndex_ver2[0] = loadBuffer(saveList, SAVE_PARAMS.RAIDBOSS_STAGE_INDEX_VER2_1, m_raidbossStageIndex_ver2[0]);
        m_raidbossStageIndex_ver2[1] = loadBuffer(saveList, SAVE_PARAMS.RAIDBOSS_STAGE_INDEX_VER2_2, m_raidbossStageIndex_ver2[1]);
        m_raidbossStageIndex_ver2[2] = loadBuffer(saveList, SAVE_PARAMS.RAIDBOSS_STAGE_INDEX_VER2_3, m_raidbossStageIndex_ver2[2]);
        m_raidbossStageIndex_ver2[3] = loadBuffer(saveList, SAVE_PARAMS.RAIDBOSS_STAGE_INDEX_VER2_4, m_raidbossStageIndex_ver2[3]);

        m_quest_useItemId[0] = loadBuffer( saveList, SAVE_PARAMS.QUEST_USE_ITEM_1, m_quest_useItemId[ 0 ] );
        m_quest_useItemId[1] = loadBuffer( saveList, SAVE_PARAMS.QUEST_USE_ITEM_2, m_quest_useItemId[ 1 ] );
        m_quest_useItemId[2] = loadBuffer( saveList, SAVE_PARAMS.QUEST_USE_ITEM_3, m_quest_useItemId[ 2 ] );
        m_quest_useItemId[3] = loadBuffer( saveList, SAVE_PARAMS.QUEST_USE_ITEM_4, m_quest_useItemId[ 3 ] );

        /*ガチャ開催ステータス*/
        // ハロ開催中
        m_sale_haro = loadBuffer(saveList, SAVE_PARAMS.SALE_HARO, m_sale_haro);
        // SR開催中
        m_sale_sr   = loadBuffer(saveList, SAVE_PARAMS.SALE_SR, m_sale_sr);
        // UR開催中
        m_sale_ur   = loadBuffer(saveList, SAVE_PARAMS.SALE_UR, m_sale_ur);

        // Two Gcoliseum item ids are loaded, the same count init allocates and save_file writes.
        m_gc_useItemId[0] = loadBuffer(saveList, SAVE_PARAMS.GC_USE_ITEM_1, m_gc_useItemId[0]);
        m_gc_useItemId[1] = loadBuffer(saveList, SAVE_PARAMS.GC_USE_ITEM_2, m_gc_useItemId[1]);

        m_sale_limit_op = loadBuffer(saveList, SAVE_PARAMS.SALE_LIMIT_OP, m_sale_limit_op);

        m_quest_sort = loadBuffer(saveList, SAVE_PARAMS.QUEST_SORT, m_quest_sort);
        voice_volume = loadBuffer(saveList, SAVE_PARAMS.VOICE_VOLUME, voice_volume);

        m_force_suicide_state = loadBuffer(saveList, SAVE_PARAMS.FORCE_SUICIDE, m_force_suicide_state);
        m_ms_suicide_state    = loadBuffer(saveList, SAVE_PARAMS.MS_SUICIDE, m_ms_suicide_state);
        m_chara_suicide_state = loadBuffer(saveList, SAVE_PARAMS.CHARA_SUICIDE, m_chara_suicide_state);
        m_ship_suicide_state  = loadBuffer(saveList, SAVE_PARAMS.SHIP_SUICIDE, m_ship_suicide_state);

        // Present-sort entries 0 to 6 are read into the existing arrays, keyed PRESENT_SORT_UD,
        // TYPE and RARE 1 to 7.
        m_presentSort_ud[0] = loadBuffer( saveList, SAVE_PARAMS.PRESENT_SORT_UD_1, m_presentSort_ud[ 0 ] );
        m_presentSort_ud[1] = loadBuffer( saveList, SAVE_PARAMS.PRESENT_SORT_UD_2, m_presentSort_ud[ 1 ] );
        m_presentSort_ud[2] = loadBuffer( saveList, SAVE_PARAMS.PRESENT_SORT_UD_3, m_presentSort_ud[ 2 ] );
        m_presentSort_ud[3] = loadBuffer( saveList, SAVE_PARAMS.PRESENT_SORT_UD_4, m_presentSort_ud[ 3 ] );
        m_presentSort_ud[4] = loadBuffer( saveList, SAVE_PARAMS.PRESENT_SORT_UD_5, m_presentSort_ud[ 4 ] );
        m_presentSort_ud[5] = loadBuffer( saveList, SAVE_PARAMS.PRESENT_SORT_UD_6, m_presentSort_ud[ 5 ] );
        m_presentSort_ud[6] = loadBuffer( saveList, SAVE_PARAMS.PRESENT_SORT_UD_7, m_presentSort_ud[ 6 ] );
        m_presentSort_type[0] = loadBuffer( saveList, SAVE_PARAMS.PRESENT_SORT_TYPE_1, m_presentSort_type[ 0 ] );
        m_presentSort_type[1] = loadBuffer( saveList, SAVE_PARAMS.PRESENT_SORT_TYPE_2, m_presentSort_type[ 1 ] );
        m_presentSort_type[2] = loadBuffer( saveList, SAVE_PARAMS.PRESENT_SORT_TYPE_3, m_presentSort_type[ 2 ] );
        m_presentSort_type[3] = loadBuffer( saveList, SAVE_PARAMS.PRESENT_SORT_TYPE_4, m_presentSort_type[ 3 ] );
        m_presentSort_type[4] = loadBuffer( saveList, SAVE_PARAMS.PRESENT_SORT_TYPE_5, m_presentSort_type[ 4 ] );
        m_presentSort_type[5] = loadBuffer( saveList, SAVE_PARAMS.PRESENT_SORT_TYPE_6, m_presentSort_type[ 5 ] );
        m_presentSort_type[6] = loadBuffer( saveList, SAVE_PARAMS.PRESENT_SORT_TYPE_7, m_presentSort_type[ 6 ] );
        m_presentSort_rare[0] = loadBuffer( saveList, SAVE_PARAMS.PRESENT_SORT_RARE_1, m_presentSort_rare[ 0 ] );
        m_presentSort_rare[1] = loadBuffer( saveList, SAVE_PARAMS.PRESENT_SORT_RARE_2, m_presentSort_rare[ 1 ] );
        m_presentSort_rare[2] = loadBuffer( saveList, SAVE_PARAMS.PRESENT_SORT_RARE_3, m_presentSort_rare[ 2 ] );
        m_presentSort_rare[3] = loadBuffer( saveList, SAVE_PARAMS.PRESENT_SORT_RARE_4, m_presentSort_rare[ 3 ] );
        m_presentSort_rare[4] = loadBuffer( saveList, SAVE_PARAMS.PRESENT_SORT_RARE_5, m_presentSort_rare[ 4 ] );
        m_presentSort_rare[5] = loadBuffer( saveList, SAVE_PARAMS.PRESENT_SORT_RARE_6, m_presentSort_rare[ 5 ] );
        m_presentSort_rare[6] = loadBuffer( saveList, SAVE_PARAMS.PRESENT_SORT_RARE_7, m_presentSort_rare[ 6 ] );
        // クエスト一覧ソート
        m_quest_msListSortNo    = loadBuffer( saveList, SAVE_PARAMS.QUEST_MS_SORT, m_quest_msListSortNo );
        m_quest_charaListSortNo = loadBuffer( saveList, SAVE_PARAMS.QUEST_CHARA_SORT, m_quest_charaListSortNo );
        m_quest_shipListSortNo  = loadBuffer( saveList, SAVE_PARAMS.QUEST_SHIP_SORT, m_quest_shipListSortNo );

        m_gc_missionSort_ud = loadBuffer( saveList, SAVE_PARAMS.GC_MISSION_SORT_UD,   m_gc_missionSort_ud );
        m_gc_missionSort_type = loadBuffer( saveList, SAVE_PARAMS.GC_MISSION_SORT_TYPE, m_gc_missionSort_type );

        operator_id_2 = loadBuffer(saveList, SAVE_PARAMS.OPERATOR_ID_2, operator_id_2);
        // A stored 0, or an absent OPERATOR_ID_2 key while the field is still 0, falls back to
        // operator_id. That value was loaded above and is widened from byte to short. Example: a
        // file with OPERATOR_ID 3 and no OPERATOR_ID_2 gives operator_id_2 = 3.
        if (operator_id_2 == 0) {
            operator_id_2 = operator_id;
        }

        return true;
    }

    public static bool list_load_file()
    {
        // Uses the same lookup scheme as load_file, but for SAVE_FILE_PATH4. A null from the
        // loader only returns false: the file is kept and m_isBrokenFile is not set.
        if (!System.IO.File.Exists(GameResourcesRoot.SAVE_FILE_PATH4))
        {
            return false;
        }

        // These bytes are decoded and split exactly like the settings file in load_file.
        byte[] list_bytes = FileLoader.loadFile3Des(GameResourcesRoot.SAVE_FILE_PATH4);
        if (list_bytes == null)
        {
            return false;
        }
        string str = System.Text.Encoding.Unicode.GetString(list_bytes);

        System.Collections.Generic.List<string> saveList = new System.Collections.Generic.List<string>(str.Split(','));

        // Each slot's current value is the default, so an absent key leaves that slot as it is in
        // GlobalDatas.m_listdata. The overload is chosen by the member's type, which must accept
        // the text that list_save_file wrote for parsing to succeed.
        GlobalDatas.m_listdata.m_force[0][0].UnitNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_A1, GlobalDatas.m_listdata.m_force[0][0].UnitNumber );
        GlobalDatas.m_listdata.m_force[0][1].UnitNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_A2, GlobalDatas.m_listdata.m_force[0][1].UnitNumber );
        GlobalDatas.m_listdata.m_force[0][2].UnitNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_A3, GlobalDatas.m_listdata.m_force[0][2].UnitNumber );
        GlobalDatas.m_listdata.m_force[0][3].UnitNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_A4, GlobalDatas.m_listdata.m_force[0][3].UnitNumber );
        GlobalDatas.m_listdata.m_force[0][4].UnitNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_A5, GlobalDatas.m_listdata.m_force[0][4].UnitNumber );
        GlobalDatas.m_listdata.m_force[0][5].UnitNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_A6, GlobalDatas.m_listdata.m_force[0][5].UnitNumber );
        GlobalDatas.m_listdata.m_force[0][6].UnitNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_A7, GlobalDatas.m_listdata.m_force[0][6].UnitNumber );
        GlobalDatas.m_listdata.m_force[1][0].UnitNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_B1, GlobalDatas.m_listdata.m_force[1][0].UnitNumber );
        GlobalDatas.m_listdata.m_force[1][1].UnitNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_B2, GlobalDatas.m_listdata.m_force[1][1].UnitNumber );
        GlobalDatas.m_listdata.m_force[1][2].UnitNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_B3, GlobalDatas.m_listdata.m_force[1][2].UnitNumber );
        GlobalDatas.m_listdata.m_force[1][3].UnitNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_B4, GlobalDatas.m_listdata.m_force[1][3].UnitNumber );
        GlobalDatas.m_listdata.m_force[1][4].UnitNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_B5, GlobalDatas.m_listdata.m_force[1][4].UnitNumber );
        GlobalDatas.m_listdata.m_force[1][5].UnitNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_B6, GlobalDatas.m_listdata.m_force[1][5].UnitNumber );
        GlobalDatas.m_listdata.m_force[1][6].UnitNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_B7, GlobalDatas.m_listdata.m_force[1][6].UnitNumber );
        GlobalDatas.m_listdata.m_force[2][0].UnitNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_C1, GlobalDatas.m_listdata.m_force[2][0].UnitNumber );
        GlobalDatas.m_listdata.m_force[2][1].UnitNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_C2, GlobalDatas.m_listdata.m_force[2][1].UnitNumber );
        GlobalDatas.m_listdata.m_force[2][2].UnitNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_C3, GlobalDatas.m_listdata.m_force[2][2].UnitNumber );
        GlobalDatas.m_listdata.m_force[2][3].UnitNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_C4, GlobalDatas.m_listdata.m_force[2][3].UnitNumber );
        GlobalDatas.m_listdata.m_force[2][4].UnitNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_C5, GlobalDatas.m_listdata.m_force[2][4].UnitNumber );
        GlobalDatas.m_listdata.m_force[2][5].UnitNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_C6, GlobalDatas.m_listdata.m_force[2][5].UnitNumber );
        GlobalDatas.m_listdata.m_force[2][6].UnitNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_C7, GlobalDatas.m_listdata.m_force[2][6].UnitNumber );
        GlobalDatas.m_listdata.m_force[3][0].UnitNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_D1, GlobalDatas.m_listdata.m_force[3][0].UnitNumber );
        GlobalDatas.m_listdata.m_force[3][1].UnitNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_D2, GlobalDatas.m_listdata.m_force[3][1].UnitNumber );
        GlobalDatas.m_listdata.m_force[3][2].UnitNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_D3, GlobalDatas.m_listdata.m_force[3][2].UnitNumber );
        GlobalDatas.m_listdata.m_force[3][3].UnitNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_D4, GlobalDatas.m_listdata.m_force[3][3].UnitNumber );
        GlobalDatas.m_listdata.m_force[3][4].UnitNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_D5, GlobalDatas.m_listdata.m_force[3][4].UnitNumber );
        GlobalDatas.m_listdata.m_force[3][5].UnitNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_D6, GlobalDatas.m_listdata.m_force[3][5].UnitNumber );
        GlobalDatas.m_listdata.m_force[3][6].UnitNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_D7, GlobalDatas.m_listdata.m_force[3][6].UnitNumber );
        GlobalDatas.m_listdata.m_force[4][0].UnitNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_E1, GlobalDatas.m_listdata.m_force[4][0].UnitNumber );
        GlobalDatas.m_listdata.m_force[4][1].UnitNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_E2, GlobalDatas.m_listdata.m_force[4][1].UnitNumber );
        GlobalDatas.m_listdata.m_force[4][2].UnitNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_E3, GlobalDatas.m_listdata.m_force[4][2].UnitNumber );
        GlobalDatas.m_listdata.m_force[4][3].UnitNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_E4, GlobalDatas.m_listdata.m_force[4][3].UnitNumber );
        GlobalDatas.m_listdata.m_force[4][4].UnitNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_E5, GlobalDatas.m_listdata.m_force[4][4].UnitNumber );
        GlobalDatas.m_listdata.m_force[4][5].UnitNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_E6, GlobalDatas.m_listdata.m_force[4][5].UnitNumber );
        GlobalDatas.m_listdata.m_force[4][6].UnitNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_E7, GlobalDatas.m_listdata.m_force[4][6].UnitNumber );
        GlobalDatas.m_listdata.m_force[5][0].UnitNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_F1, GlobalDatas.m_listdata.m_force[5][0].UnitNumber );
        GlobalDatas.m_listdata.m_force[5][1].UnitNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_F2, GlobalDatas.m_listdata.m_force[5][1].UnitNumber );
        GlobalDatas.m_listdata.m_force[5][2].UnitNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_F3, GlobalDatas.m_listdata.m_force[5][2].UnitNumber );
        GlobalDatas.m_listdata.m_force[5][3].UnitNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_F4, GlobalDatas.m_listdata.m_force[5][3].UnitNumber );
        GlobalDatas.m_listdata.m_force[5][4].UnitNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_F5, GlobalDatas.m_listdata.m_force[5][4].UnitNumber );
        GlobalDatas.m_listdata.m_force[5][5].UnitNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_F6, GlobalDatas.m_listdata.m_force[5][5].UnitNumber );
        GlobalDatas.m_listdata.m_force[5][6].UnitNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_F7, GlobalDatas.m_listdata.m_force[5][6].UnitNumber );

        GlobalDatas.m_listdata.m_force[0][0].OpNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_A_Op1, GlobalDatas.m_listdata.m_force[0][0].OpNumber );
        GlobalDatas.m_listdata.m_force[0][1].OpNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_A_Op2, GlobalDatas.m_listdata.m_force[0][1].OpNumber );
        GlobalDatas.m_listdata.m_force[0][2].OpNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_A_Op3, GlobalDatas.m_listdata.m_force[0][2].OpNumber );
        GlobalDatas.m_listdata.m_force[0][3].OpNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_A_Op4, GlobalDatas.m_listdata.m_force[0][3].OpNumber );
        GlobalDatas.m_listdata.m_force[0][4].OpNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_A_Op5, GlobalDatas.m_listdata.m_force[0][4].OpNumber );
        GlobalDatas.m_listdata.m_force[0][5].OpNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_A_Op6, GlobalDatas.m_listdata.m_force[0][5].OpNumber );
        GlobalDatas.m_listdata.m_force[0][6].OpNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_A_Op7, GlobalDatas.m_listdata.m_force[0][6].OpNumber );
        GlobalDatas.m_listdata.m_force[1][0].OpNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_B_Op1, GlobalDatas.m_listdata.m_force[1][0].OpNumber );
        GlobalDatas.m_listdata.m_force[1][1].OpNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_B_Op2, GlobalDatas.m_listdata.m_force[1][1].OpNumber );
        GlobalDatas.m_listdata.m_force[1][2].OpNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_B_Op3, GlobalDatas.m_listdata.m_force[1][2].OpNumber );
        GlobalDatas.m_listdata.m_force[1][3].OpNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_B_Op4, GlobalDatas.m_listdata.m_force[1][3].OpNumber );
        GlobalDatas.m_listdata.m_force[1][4].OpNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_B_Op5, GlobalDatas.m_listdata.m_force[1][4].OpNumber );
        GlobalDatas.m_listdata.m_force[1][5].OpNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_B_Op6, GlobalDatas.m_listdata.m_force[1][5].OpNumber );
        GlobalDatas.m_listdata.m_force[1][6].OpNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_B_Op7, GlobalDatas.m_listdata.m_force[1][6].OpNumber );
        GlobalDatas.m_listdata.m_force[2][0].OpNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_C_Op1, GlobalDatas.m_listdata.m_force[2][0].OpNumber );
        GlobalDatas.m_listdata.m_force[2][1].OpNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_C_Op2, GlobalDatas.m_listdata.m_force[2][1].OpNumber );
        GlobalDatas.m_listdata.m_force[2][2].OpNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_C_Op3, GlobalDatas.m_listdata.m_force[2][2].OpNumber );
        GlobalDatas.m_listdata.m_force[2][3].OpNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_C_Op4, GlobalDatas.m_listdata.m_force[2][3].OpNumber );
        GlobalDatas.m_listdata.m_force[2][4].OpNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_C_Op5, GlobalDatas.m_listdata.m_force[2][4].OpNumber );
        GlobalDatas.m_listdata.m_force[2][5].OpNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_C_Op6, GlobalDatas.m_listdata.m_force[2][5].OpNumber );
        GlobalDatas.m_listdata.m_force[2][6].OpNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_C_Op7, GlobalDatas.m_listdata.m_force[2][6].OpNumber );
        GlobalDatas.m_listdata.m_force[3][0].OpNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_D_Op1, GlobalDatas.m_listdata.m_force[3][0].OpNumber );
        GlobalDatas.m_listdata.m_force[3][1].OpNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_D_Op2, GlobalDatas.m_listdata.m_force[3][1].OpNumber );
        GlobalDatas.m_listdata.m_force[3][2].OpNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_D_Op3, GlobalDatas.m_listdata.m_force[3][2].OpNumber );
        GlobalDatas.m_listdata.m_force[3][3].OpNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_D_Op4, GlobalDatas.m_listdata.m_force[3][3].OpNumber );
        GlobalDatas.m_listdata.m_force[3][4].OpNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_D_Op5, GlobalDatas.m_listdata.m_force[3][4].OpNumber );
        GlobalDatas.m_listdata.m_force[3][5].OpNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_D_Op6, GlobalDatas.m_listdata.m_force[3][5].OpNumber );
        GlobalDatas.m_listdata.m_force[3][6].OpNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_D_Op7, GlobalDatas.m_listdata.m_force[3][6].OpNumber );
        GlobalDatas.m_listdata.m_force[4][0].OpNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_E_Op1, GlobalDatas.m_listdata.m_force[4][0].OpNumber );
        GlobalDatas.m_listdata.m_force[4][1].OpNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_E_Op2, GlobalDatas.m_listdata.m_force[4][1].OpNumber );
        GlobalDatas.m_listdata.m_force[4][2].OpNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_E_Op3, GlobalDatas.m_listdata.m_force[4][2].OpNumber );
        GlobalDatas.m_listdata.m_force[4][3].OpNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_E_Op4, GlobalDatas.m_listdata.m_force[4][3].OpNumber );
        GlobalDatas.m_listdata.m_force[4][4].OpNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_E_Op5, GlobalDatas.m_listdata.m_force[4][4].OpNumber );
        GlobalDatas.m_listdata.m_force[4][5].OpNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_E_Op6, GlobalDatas.m_listdata.m_force[4][5].OpNumber );
        GlobalDatas.m_listdata.m_force[4][6].OpNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_E_Op7, GlobalDatas.m_listdata.m_force[4][6].OpNumber );
        GlobalDatas.m_listdata.m_force[5][0].OpNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_F_Op1, GlobalDatas.m_listdata.m_force[5][0].OpNumber );
        GlobalDatas.m_listdata.m_force[5][1].OpNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_F_Op2, GlobalDatas.m_listdata.m_force[5][1].OpNumber );
        GlobalDatas.m_listdata.m_force[5][2].OpNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_F_Op3, GlobalDatas.m_listdata.m_force[5][2].OpNumber );
        GlobalDatas.m_listdata.m_force[5][3].OpNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_F_Op4, GlobalDatas.m_listdata.m_force[5][3].OpNumber );
        GlobalDatas.m_listdata.m_force[5][4].OpNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_F_Op5, GlobalDatas.m_listdata.m_force[5][4].OpNumber );
        GlobalDatas.m_listdata.m_force[5][5].OpNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_F_Op6, GlobalDatas.m_listdata.m_force[5][5].OpNumber );
        GlobalDatas.m_listdata.m_force[5][6].OpNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_F_Op7, GlobalDatas.m_listdata.m_force[5][6].OpNumber );

        GlobalDatas.m_listdata.m_force[0][0].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_A_Char1, GlobalDatas.m_listdata.m_force[0][0].CharNumber );
        GlobalDatas.m_listdata.m_force[0][1].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_A_Char2, GlobalDatas.m_listdata.m_force[0][1].CharNumber );
        GlobalDatas.m_listdata.m_force[0][2].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_A_Char3, GlobalDatas.m_listdata.m_force[0][2].CharNumber );
        GlobalDatas.m_listdata.m_force[0][3].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_A_Char4, GlobalDatas.m_listdata.m_force[0][3].CharNumber );
        GlobalDatas.m_listdata.m_force[0][4].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_A_Char5, GlobalDatas.m_listdata.m_force[0][4].CharNumber );
        GlobalDatas.m_listdata.m_force[0][5].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_A_Char6, GlobalDatas.m_listdata.m_force[0][5].CharNumber );
        GlobalDatas.m_listdata.m_force[0][6].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_A_Char7, GlobalDatas.m_listdata.m_force[0][6].CharNumber );
        GlobalDatas.m_listdata.m_force[0][7].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_A_Char8, GlobalDatas.m_listdata.m_force[0][7].CharNumber );
        GlobalDatas.m_listdata.m_force[0][8].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_A_Char9, GlobalDatas.m_listdata.m_force[0][8].CharNumber );
        GlobalDatas.m_listdata.m_force[0][9].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_A_Char10, GlobalDatas.m_listdata.m_force[0][9].CharNumber );
        GlobalDatas.m_listdata.m_force[0][10].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_A_Char11, GlobalDatas.m_listdata.m_force[0][10].CharNumber );
        GlobalDatas.m_listdata.m_force[0][11].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_A_Char12, GlobalDatas.m_listdata.m_force[0][11].CharNumber );
        GlobalDatas.m_listdata.m_force[0][12].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_A_Char13, GlobalDatas.m_listdata.m_force[0][12].CharNumber );
        GlobalDatas.m_listdata.m_force[0][13].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_A_Char14, GlobalDatas.m_listdata.m_force[0][13].CharNumber );
        GlobalDatas.m_listdata.m_force[0][14].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_A_Char15, GlobalDatas.m_listdata.m_force[0][14].CharNumber );
        GlobalDatas.m_listdata.m_force[0][15].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_A_Char16, GlobalDatas.m_listdata.m_force[0][15].CharNumber );
        GlobalDatas.m_listdata.m_force[1][0].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_B_Char1, GlobalDatas.m_listdata.m_force[1][0].CharNumber );
        GlobalDatas.m_listdata.m_force[1][1].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_B_Char2, GlobalDatas.m_listdata.m_force[1][1].CharNumber );
        GlobalDatas.m_listdata.m_force[1][2].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_B_Char3, GlobalDatas.m_listdata.m_force[1][2].CharNumber );
        GlobalDatas.m_listdata.m_force[1][3].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_B_Char4, GlobalDatas.m_listdata.m_force[1][3].CharNumber );
        GlobalDatas.m_listdata.m_force[1][4].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_B_Char5, GlobalDatas.m_listdata.m_force[1][4].CharNumber );
        GlobalDatas.m_listdata.m_force[1][5].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_B_Char6, GlobalDatas.m_listdata.m_force[1][5].CharNumber );
        GlobalDatas.m_listdata.m_force[1][6].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_B_Char7, GlobalDatas.m_listdata.m_force[1][6].CharNumber );
        GlobalDatas.m_listdata.m_force[1][7].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_B_Char8, GlobalDatas.m_listdata.m_force[1][7].CharNumber );
        GlobalDatas.m_listdata.m_force[1][8].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_B_Char9, GlobalDatas.m_listdata.m_force[1][8].CharNumber );
        GlobalDatas.m_listdata.m_force[1][9].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_B_Char10, GlobalDatas.m_listdata.m_force[1][9].CharNumber );
        GlobalDatas.m_listdata.m_force[1][10].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_B_Char11, GlobalDatas.m_listdata.m_force[1][10].CharNumber );
        GlobalDatas.m_listdata.m_force[1][11].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_B_Char12, GlobalDatas.m_listdata.m_force[1][11].CharNumber );
        GlobalDatas.m_listdata.m_force[1][12].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_B_Char13, GlobalDatas.m_listdata.m_force[1][12].CharNumber );
        GlobalDatas.m_listdata.m_force[1][13].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_B_Char14, GlobalDatas.m_listdata.m_force[1][13].CharNumber );
        GlobalDatas.m_listdata.m_force[1][14].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_B_Char15, GlobalDatas.m_listdata.m_force[1][14].CharNumber );
        GlobalDatas.m_listdata.m_force[1][15].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_B_Char16, GlobalDatas.m_listdata.m_force[1][15].CharNumber );
        GlobalDatas.m_listdata.m_force[2][0].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_C_Char1, GlobalDatas.m_listdata.m_force[2][0].CharNumber );
        GlobalDatas.m_listdata.m_force[2][1].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_C_Char2, GlobalDatas.m_listdata.m_force[2][1].CharNumber );
        GlobalDatas.m_listdata.m_force[2][2].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_C_Char3, GlobalDatas.m_listdata.m_force[2][2].CharNumber );
        GlobalDatas.m_listdata.m_force[2][3].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_C_Char4, GlobalDatas.m_listdata.m_force[2][3].CharNumber );
        GlobalDatas.m_listdata.m_force[2][4].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_C_Char5, GlobalDatas.m_listdata.m_force[2][4].CharNumber );
        GlobalDatas.m_listdata.m_force[2][5].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_C_Char6, GlobalDatas.m_listdata.m_force[2][5].CharNumber );
        GlobalDatas.m_listdata.m_force[2][6].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_C_Char7, GlobalDatas.m_listdata.m_force[2][6].CharNumber );
        GlobalDatas.m_listdata.m_force[2][7].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_C_Char8, GlobalDatas.m_listdata.m_force[2][7].CharNumber );
        GlobalDatas.m_listdata.m_force[2][8].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_C_Char9, GlobalDatas.m_listdata.m_force[2][8].CharNumber );
        GlobalDatas.m_listdata.m_force[2][9].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_C_Char10, GlobalDatas.m_listdata.m_force[2][9].CharNumber );
        GlobalDatas.m_listdata.m_force[2][10].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_C_Char11, GlobalDatas.m_listdata.m_force[2][10].CharNumber );
        GlobalDatas.m_listdata.m_force[2][11].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_C_Char12, GlobalDatas.m_listdata.m_force[2][11].CharNumber );
        GlobalDatas.m_listdata.m_force[2][12].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_C_Char13, GlobalDatas.m_listdata.m_force[2][12].CharNumber );
        GlobalDatas.m_listdata.m_force[2][13].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_C_Char14, GlobalDatas.m_listdata.m_force[2][13].CharNumber );
        GlobalDatas.m_listdata.m_force[2][14].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_C_Char15, GlobalDatas.m_listdata.m_force[2][14].CharNumber );
        GlobalDatas.m_listdata.m_force[2][15].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_C_Char16, GlobalDatas.m_listdata.m_force[2][15].CharNumber );
        GlobalDatas.m_listdata.m_force[3][0].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_D_Char1, GlobalDatas.m_listdata.m_force[3][0].CharNumber );
        GlobalDatas.m_listdata.m_force[3][1].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_D_Char2, GlobalDatas.m_listdata.m_force[3][1].CharNumber );
        GlobalDatas.m_listdata.m_force[3][2].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_D_Char3, GlobalDatas.m_listdata.m_force[3][2].CharNumber );
        GlobalDatas.m_listdata.m_force[3][3].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_D_Char4, GlobalDatas.m_listdata.m_force[3][3].CharNumber );
        GlobalDatas.m_listdata.m_force[3][4].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_D_Char5, GlobalDatas.m_listdata.m_force[3][4].CharNumber );
        GlobalDatas.m_listdata.m_force[3][5].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_D_Char6, GlobalDatas.m_listdata.m_force[3][5].CharNumber );
        GlobalDatas.m_listdata.m_force[3][6].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_D_Char7, GlobalDatas.m_listdata.m_force[3][6].CharNumber );
        GlobalDatas.m_listdata.m_force[3][7].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_D_Char8, GlobalDatas.m_listdata.m_force[3][7].CharNumber );
        GlobalDatas.m_listdata.m_force[3][8].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_D_Char9, GlobalDatas.m_listdata.m_force[3][8].CharNumber );
        GlobalDatas.m_listdata.m_force[3][9].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_D_Char10, GlobalDatas.m_listdata.m_force[3][9].CharNumber );
        GlobalDatas.m_listdata.m_force[3][10].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_D_Char11, GlobalDatas.m_listdata.m_force[3][10].CharNumber );
        GlobalDatas.m_listdata.m_force[3][11].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_D_Char12, GlobalDatas.m_listdata.m_force[3][11].CharNumber );
        GlobalDatas.m_listdata.m_force[3][12].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_D_Char13, GlobalDatas.m_listdata.m_force[3][12].CharNumber );
        GlobalDatas.m_listdata.m_force[3][13].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_D_Char14, GlobalDatas.m_listdata.m_force[3][13].CharNumber );
        GlobalDatas.m_listdata.m_force[3][14].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_D_Char15, GlobalDatas.m_listdata.m_force[3][14].CharNumber );
        GlobalDatas.m_listdata.m_force[3][15].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_D_Char16, GlobalDatas.m_listdata.m_force[3][15].CharNumber );
        GlobalDatas.m_listdata.m_force[4][0].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_E_Char1, GlobalDatas.m_listdata.m_force[4][0].CharNumber );
        GlobalDatas.m_listdata.m_force[4][1].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_E_Char2, GlobalDatas.m_listdata.m_force[4][1].CharNumber );
        GlobalDatas.m_listdata.m_force[4][2].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_E_Char3, GlobalDatas.m_listdata.m_force[4][2].CharNumber );
        GlobalDatas.m_listdata.m_force[4][3].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_E_Char4, GlobalDatas.m_listdata.m_force[4][3].CharNumber );
        GlobalDatas.m_listdata.m_force[4][4].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_E_Char5, GlobalDatas.m_listdata.m_force[4][4].CharNumber );
        GlobalDatas.m_listdata.m_force[4][5].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_E_Char6, GlobalDatas.m_listdata.m_force[4][5].CharNumber );
        GlobalDatas.m_listdata.m_force[4][6].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_E_Char7, GlobalDatas.m_listdata.m_force[4][6].CharNumber );
        GlobalDatas.m_listdata.m_force[4][7].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_E_Char8, GlobalDatas.m_listdata.m_force[4][7].CharNumber );
        GlobalDatas.m_listdata.m_force[4][8].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_E_Char9, GlobalDatas.m_listdata.m_force[4][8].CharNumber );
        GlobalDatas.m_listdata.m_force[4][9].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_E_Char10, GlobalDatas.m_listdata.m_force[4][9].CharNumber );
        GlobalDatas.m_listdata.m_force[4][10].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_E_Char11, GlobalDatas.m_listdata.m_force[4][10].CharNumber );
        GlobalDatas.m_listdata.m_force[4][11].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_E_Char12, GlobalDatas.m_listdata.m_force[4][11].CharNumber );
        GlobalDatas.m_listdata.m_force[4][12].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_E_Char13, GlobalDatas.m_listdata.m_force[4][12].CharNumber );
        GlobalDatas.m_listdata.m_force[4][13].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_E_Char14, GlobalDatas.m_listdata.m_force[4][13].CharNumber );
        GlobalDatas.m_listdata.m_force[4][14].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_E_Char15, GlobalDatas.m_listdata.m_force[4][14].CharNumber );
        GlobalDatas.m_listdata.m_force[4][15].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_E_Char16, GlobalDatas.m_listdata.m_force[4][15].CharNumber );
        GlobalDatas.m_listdata.m_force[5][0].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_F_Char1, GlobalDatas.m_listdata.m_force[5][0].CharNumber );
        GlobalDatas.m_listdata.m_force[5][1].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_F_Char2, GlobalDatas.m_listdata.m_force[5][1].CharNumber );
        GlobalDatas.m_listdata.m_force[5][2].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_F_Char3, GlobalDatas.m_listdata.m_force[5][2].CharNumber );
        GlobalDatas.m_listdata.m_force[5][3].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_F_Char4, GlobalDatas.m_listdata.m_force[5][3].CharNumber );
        GlobalDatas.m_listdata.m_force[5][4].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_F_Char5, GlobalDatas.m_listdata.m_force[5][4].CharNumber );
        GlobalDatas.m_listdata.m_force[5][5].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_F_Char6, GlobalDatas.m_listdata.m_force[5][5].CharNumber );
        GlobalDatas.m_listdata.m_force[5][6].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_F_Char7, GlobalDatas.m_listdata.m_force[5][6].CharNumber );
        GlobalDatas.m_listdata.m_force[5][7].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_F_Char8, GlobalDatas.m_listdata.m_force[5][7].CharNumber );
        GlobalDatas.m_listdata.m_force[5][8].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_F_Char9, GlobalDatas.m_listdata.m_force[5][8].CharNumber );
        GlobalDatas.m_listdata.m_force[5][9].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_F_Char10, GlobalDatas.m_listdata.m_force[5][9].CharNumber );
        GlobalDatas.m_listdata.m_force[5][10].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_F_Char11, GlobalDatas.m_listdata.m_force[5][10].CharNumber );
        GlobalDatas.m_listdata.m_force[5][11].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_F_Char12, GlobalDatas.m_listdata.m_force[5][11].CharNumber );
        GlobalDatas.m_listdata.m_force[5][12].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_F_Char13, GlobalDatas.m_listdata.m_force[5][12].CharNumber );
        GlobalDatas.m_listdata.m_force[5][13].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_F_Char14, GlobalDatas.m_listdata.m_force[5][13].CharNumber );
        GlobalDatas.m_listdata.m_force[5][14].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_F_Char15, GlobalDatas.m_listdata.m_force[5][14].CharNumber );
        GlobalDatas.m_listdata.m_force[5][15].CharNumber = loadBuffer( saveList, SAVE_PARAMS.FORCE_LIST_F_Char16, GlobalDatas.m_listdata.m_force[5][15].CharNumber );

        // Save times are loaded last and also default to whatever local_save_time already holds.
        local_save_time[0] = loadBuffer( saveList, SAVE_PARAMS.LOCAL_SAVE_TIME1, local_save_time[0] );
        local_save_time[1] = loadBuffer( saveList, SAVE_PARAMS.LOCAL_SAVE_TIME2, local_save_time[1] );
        local_save_time[2] = loadBuffer( saveList, SAVE_PARAMS.LOCAL_SAVE_TIME3, local_save_time[2] );
        local_save_time[3] = loadBuffer( saveList, SAVE_PARAMS.LOCAL_SAVE_TIME4, local_save_time[3] );
        local_save_time[4] = loadBuffer( saveList, SAVE_PARAMS.LOCAL_SAVE_TIME5, local_save_time[4] );
        local_save_time[5] = loadBuffer( saveList, SAVE_PARAMS.LOCAL_SAVE_TIME6, local_save_time[5] );

        return true;
    }

   /// <summary>
   /// 保存する
   /// </summary>
    public static void Save()
    {
        // Sizes the binary buffer by summing the byte widths of the fields; strings count as a
        // four-byte length plus their UTF-16 bytes. A field added to the writing code below must
        // also be added here, or Array.Copy or the index writes run past the end.
        byte[] save_data = new byte[   (sizeof(int))//USERID
            + (Encoding.Unicode.GetBytes(term_id)).Length//TERMID
            + (ichioshi_ms_item_id.Length * sizeof(int))//MSアイテム
            + (ichioshi_chara_item_id.Length * sizeof(int))//キャラクターアイテム
            + (sizeof(byte))//拠点ID
            + (sizeof(byte))//オペレーターID
            + (sizeof(int))//アカウント長さ
            + (Encoding.Unicode.GetBytes(user_account).Length)
            + (sizeof(byte))//ミュート
            + (sizeof(float))//ボリューム－
            + (sizeof(float))//ボリューム－
            + (sizeof(float))//ボリューム－
            + (sizeof(byte))//ログインしたか
            + (sizeof(byte))//フェードするか
            + (sizeof(byte))//ログ状態
            + (sizeof(byte))//バトルスキップするか
            + (sizeof(byte))//MSソートNO
            + (sizeof(byte))//キャラソートNO
            + (sizeof(byte))//戦艦ソートNO
            + (ichioshi_ship_item_id.Length * sizeof(int)) //戦艦一押しアイテム
            + (sizeof(byte))//部隊インデックス
            + (sizeof(int))//オペレータ長さ
            + (Encoding.Unicode.GetBytes(operator_itemid).Length)
            + (m_quest_useItemId.Length * sizeof(int)) ];

        // p is the write offset, and every field advances it by exactly the bytes it wrote. Load
        // must read the fields in this order with the same widths.
        int p = 0;

        //S0
        byte[] p0 = System.BitConverter.GetBytes(user_id);
        // BitConverter uses the machine's byte order, and Load reads these four bytes back with
        // ToInt32 from offset 0.
        System.Array.Copy(p0, 0, save_data, p, p0.Length);
        p += p0.Length;
        //MSアイテム
        for ( int i = 0; i < ichioshi_ms_item_id.Length; ++i)
        {
            byte[] p1 = System.BitConverter.GetBytes(ichioshi_ms_item_id[ i ]);
            System.Array.Copy(p1, 0, save_data, p, p1.Length);
            p += p1.Length;
        }
        //キャラクターアイテム
        for (int i = 0; i < ichioshi_chara_item_id.Length; ++i)
        {
            byte[] p1 = System.BitConverter.GetBytes(ichioshi_chara_item_id[i]);
            System.Array.Copy(p1, 0, save_data, p, p1.Length);
            p += p1.Length;
        }

        //S1 拠点ID
        save_data[p] = homebase_id;
        p++;
        //オペレーターID
        save_data[p] = operator_id;
        p++;

        //アカウント
        int p5 = Encoding.Unicode.GetBytes(user_account).Length;
        // Strings are stored as a four-byte byte count followed by the UTF-16 bytes. Example:
        // user_account "ab" writes the length 4 and then four bytes, so p advances by 8.
        byte[] p6 = System.BitConverter.GetBytes(p5);
        System.Array.Copy(p6, 0, save_data, p, p6.Length);
        p += p6.Length;
        //アカウントの長さをエンコード

        byte[] p7 = Encoding.Unicode.GetBytes(user_account);
        System.Array.Copy(p7, 0, save_data, p, p7.Length);
        p += p7.Length;
        //-------------------------------------

        //S5 音を消す
        save_data[p] = mute;
        p++;
        //S6 BGMの音量
        byte[] pbgm_volume = System.BitConverter.GetBytes(bgm_volume);
        // Each volume is a four-byte float, and Load reads all three back with ToSingle in the
        // same order: BGM, then SE, then voice.
        System.Array.Copy(pbgm_volume, 0, save_data, p, pbgm_volume.Length);
        p += pbgm_volume.Length;
        //S7 SEの音量
        byte[] pse_volume = System.BitConverter.GetBytes(se_volume);
        System.Array.Copy(pse_volume, 0, save_data, p, pse_volume.Length);
        p += pse_volume.Length;
        //ボイスの音量
        byte[] pvoice_volume = System.BitConverter.GetBytes(voice_volume);
        System.Array.Copy(pvoice_volume, 0, save_data, p, pvoice_volume.Length);
        p += pvoice_volume.Length;
        //S8 ログインしたか
        save_data[p] = is_login;
        p++;
        //S9 フェード
        save_data[p] = is_fade;
        p++;
        //S10 ログ状態
        save_data[p] = is_log;
        p++;
        // S11 battleskip
        save_data[p] = (byte)(battleEventSkip ? 1 : 0);
        p++;
        // S14 MSソートNO
        save_data[p] = msListSortNo;
        p++;
        // S15 キャラソートNO
        save_data[p] = charaListSortNo;
        p++;        
        // S16 戦艦ソートNO
        save_data[p] = shipListSortNo;
        p++;
        //戦艦一押しアイテム
        for (int i = 0; i < ichioshi_ship_item_id.Length; ++i)
        {
            byte[] p1 = System.BitConverter.GetBytes(ichioshi_ship_item_id[i]);
            System.Array.Copy(p1, 0, save_data, p, p1.Length);
            p += p1.Length;
        }

        //S18 部隊インデックス
        save_data[p] = (byte)m_selectForceOffset;
        // m_selectForceOffset is an int cut to one byte here, so only 0 to 255 survive; for
        // example, 257 is stored as 1.
        p++;

        //オペレータID
        int p9 = Encoding.Unicode.GetBytes(operator_itemid).Length;
        // The operator item id uses the same length-prefixed UTF-16 layout as user_account; Load
        // treats this part as optional.
        byte[] p10 = System.BitConverter.GetBytes(p9);
        System.Array.Copy(p10, 0, save_data, p, p10.Length);
        p += p10.Length;
        //オペレータIDの長さをエンコード

        byte[] p11 = Encoding.Unicode.GetBytes(operator_itemid);
        System.Array.Copy(p11, 0, save_data, p, p11.Length);
        p += p11.Length;

        //クエスト使用アイテム
        for( int i = 0; i <m_quest_useItemId.Length; i++ ){
            // Quest item ids close the record at four bytes each; when Load reads a file that ends
            // before them, the current values stay.
            byte[] p12 = System.BitConverter.GetBytes(m_quest_useItemId[ i ]);
            System.Array.Copy(p12, 0, save_data, p, p12.Length);
            p+=p12.Length;
        }
        // The binary image goes to SAVE_FILE_PATH, a file separate from the text settings and the
        // force list.
        FileWriter.fileWriter3Des(save_data, GameResourcesRoot.SAVE_FILE_PATH);
    }

    /// <summary>
    /// Reports whether the binary file written by Save exists; Load checks the same condition
    /// before reading.
    /// </summary>
    public static bool isOldSaveFile()
    {
        return FileLoader.isFile(GameResourcesRoot.SAVE_FILE_PATH);
    }
    /// <summary>
    /// Deletes only the binary file; the text settings file and the force list file stay.
    /// </summary>
    public static void oldDelete()
    {
        if (System.IO.File.Exists(GameResourcesRoot.SAVE_FILE_PATH))
        {
            System.IO.File.Delete(GameResourcesRoot.SAVE_FILE_PATH);
        }
    }

    /// <summary>
    ///ロードする
    /// </summary>
    public static bool Load()
    {
        // Reads the binary layout written by Save field by field, with a running offset. The
        // leading fields, through is_login, are read without bounds checks. Each field from
        // is_fade on is read only when enough bytes remain, so a shorter file keeps the current
        // in-memory values for its missing tail.
        if (! FileLoader.isFile(GameResourcesRoot.SAVE_FILE_PATH))
        {
            return false;
        }


        byte[] save_data = FileLoader.loadFile3Des(GameResourcesRoot.SAVE_FILE_PATH);

        int p = 0;

        // Reading starts at offset 0 with the same four-byte int that Save wrote first; the user
        // id also seeds m_cashUserID.
        user_id = (System.BitConverter.ToInt32(save_data, p));
        //セーブ情報からキャッシュのID情報を取得
        m_cashUserID = user_id;
        p += 4;//SIZE
        //MSアイテム
        for (int i = 0; i < ichioshi_ms_item_id.Length; ++i)
        {
            ichioshi_ms_item_id[i] = System.BitConverter.ToInt32(save_data, p);
            // A stored -1 is read as 0, the value an empty slot has after init.
            if (ichioshi_ms_item_id[i] == -1) ichioshi_ms_item_id[i] = 0;
            p += 4;//SIZE
        }
        //キャラクターアイテム
        for (int i = 0; i < ichioshi_chara_item_id.Length; ++i)
        {
            ichioshi_chara_item_id[i] = System.BitConverter.ToInt32(save_data, p);
            if (ichioshi_chara_item_id[i] == -1) ichioshi_chara_item_id[i] = 0;
            p += 4;//SIZE
        }
        //S1 拠点ID
        homebase_id = save_data[p];
        p++;//SIZE
        //オペレーターID
        operator_id = save_data[p];
        p++;//SIZE

        //S4 ユーザーID
        int p4 = System.BitConverter.ToInt32(save_data, p);
        p += 4;//SIZE
        //アカウントの長さをデコードする

        user_account = Encoding.Unicode.GetString(save_data, p, p4);
        // The length prefix counts bytes, not characters, so the offset advances by p4. For
        // example, "ab" stored as four bytes moves p by 4.
        p += p4;
        //-------------------------------------
        //S5 音を消す
        mute = save_data[p];
        p++;//SIZE
        //S6 BGMの音量
        bgm_volume = System.BitConverter.ToSingle(save_data, p);
        p += 4;//SIZE
        //S7 SEの音量
        se_volume = System.BitConverter.ToSingle(save_data, p);
        p += 4;//SIZE
        //ボイスの音量
        voice_volume = System.BitConverter.ToSingle(save_data, p);
        p += 4;//SIZE
        //S8 ログインしたか
        is_login = save_data[p];
        p++;//SIZE

        // From here on, each one-byte field is read only while p is still inside the buffer, so
        // each one is optional.
        if (p < save_data.Length)
        {
            //S9 フェード
            is_fade = save_data[p];
            p++;//SIZE
        }
        if (p < save_data.Length)
        {
            //S10 ログ状態
            is_log = save_data[p];
            p++;//SIZE
        }
        // battleEventSkip becomes true only for the byte 1; any other byte gives false.
        if (p < save_data.Length)
        {
            //S11 battleskip
            battleEventSkip = save_data[p] == 1 ? true : false;
            p++;//SIZE
        }
        if (p < save_data.Length)
        {
            //S14 MSソートNO
            msListSortNo = save_data[p];
            p++;//SIZE
        }
        if (p < save_data.Length)
        {
            //S15 キャラソートNO
            charaListSortNo = save_data[p];
            p++;//SIZE
        }
        if (p < save_data.Length)
        {
            //S16 戦艦ソートNO
            shipListSortNo = save_data[p];
            p++;//SIZE
        }
        //戦艦一押しアイテム
        for (int i = 0; i < ichioshi_ship_item_id.Length; ++i)
        {
            // Ship item ids need four bytes each. The loop stops at the first id that would run
            // past the end, leaving the rest of the array as it was.
            if (p + 4 > save_data.Length) break;
            ichioshi_ship_item_id[i] = System.BitConverter.ToInt32(save_data, p);
            if (ichioshi_ship_item_id[i] == -1) ichioshi_ship_item_id[i] = 0;
            p += 4;//SIZE
        }

        if (p < save_data.Length)
        {
            //S18 部隊インデックス
            m_selectForceOffset = save_data[p];
            p++;//SIZE
        }

        //オペレータID
        if (p + 4 <= save_data.Length)
        {
            // The operator item id is read only when at least its four-byte length prefix remains,
            // and is then decoded like user_account.
            int p42 = System.BitConverter.ToInt32(save_data, p);
            p += 4;//SIZE
			//オペレータIDの長さをデコードする
            operator_itemid = Encoding.Unicode.GetString(save_data, p, p42);
            p += p42;	
            // An empty stored id becomes "0", the same value the field initializer and init use.
            if (operator_itemid == string.Empty)
            {
                operator_itemid = "0";
            }
        }

        // Quest item ids get the same per-entry bounds check and -1 to 0 mapping as the ship item
        // ids.
        for (int i = 0; i < m_quest_useItemId.Length; ++i)
        {
            if (p + 4 > save_data.Length) break;
            m_quest_useItemId[ i ] = System.BitConverter.ToInt32(save_data, p);
            if (m_quest_useItemId[ i ] == -1) m_quest_useItemId[i] = 0;
            p += 4;//SIZE
        }
        
        // After the settings are restored, LogManager.load_file runs; Load returns true whenever
        // the binary file was found.
        LogManager.load_file();

        return true;
    }

    /// <summary>
    /// 設定を保存するファイルを削除する
    /// </summary>
    public static void delete_file()
    {
        // Only SAVE_FILE_PATH2 is removed. save_file calls this after a failed write, and
        // load_file after the loader returns null.
        if (System.IO.File.Exists(GameResourcesRoot.SAVE_FILE_PATH2))
        {
            System.IO.File.Delete(GameResourcesRoot.SAVE_FILE_PATH2);
        }
    }

    /// <summary>
    /// 認証チケットを取得する状態を作ります
    /// </summary>
    /// <returns>THREAD</returns>
    /// <param name="manager">シーンマネージャ</param>
    public static NetworkThreadObject createGetTicketThread3(
            MenuScene manager,
            StartCallback start,
            bool dummy = true,
            Callback error = null,
            bool totop = false,
            string text = "")
    {
        // While a ticket is already marked valid, no thread object is built and the caller
        // receives null.
        if (ticket_enable)
        {
            return null;
        }

        // The terminal id is read once here, when the thread object is created, so a later change
        // to term_id before the request runs is not picked up.
        string t = LocalSaveData.getTermID();

        return new NetworkThreadObject(
            delegate
            {
                // This delegate builds the request; if start returns false, it returns null
                // instead of a ticket_Q.
                if (!start())
                {
                    return null;
                }

                ticket_Q q = new ticket_Q();
                q.user_id = getUserID();
                string term = "YOUR_TERM_SALT";
                // The request's term_id joins a one-character prefix, t, and the characters at
                // indices 11, 7 and 4 of the local term string. Those three follow the prefix when
                // getRandum(2) returns 0 and follow t otherwise. Example with t = "T": "1" + c11 +
                // c7 + c4 + "T", or "2" + "T" + c11 + c7 + c4, where cN is the character at index
                // N. The term string must be at least twelve characters long.
                if (GameParameter.getRandum(2) == 0)
                {
                    q.term_id = "1" + term.ToCharArray()[11] + term.ToCharArray()[7] + term.ToCharArray()[4] + t;
                }
                else
                {
                    q.term_id = "2" + t + term.ToCharArray()[11] + term.ToCharArray()[7] + term.ToCharArray()[4] ;
                }

                return q;
            },
             manager.createSuccessCall(delegate(GssProtocolBase r)
             {
                 // A null response still marks the ticket valid but leaves ticket_id at its
                 // previous value, which is empty after deleteTicketID or init.
                 if (r == null)
                 {
                     ticket_enable = true;
                     return;
                 }

                 // Any non-null response is cast to ticket_R, so another response type would throw
                 // InvalidCastException inside the callback.
                 ticket_R p = (ticket_R)r;

                 ticket_id = p.ticket_id;
                 ticket_enable = true;
                 ticket_enable = true;
             }
            ),
            manager.createErrorCall(delegate()
            {
                // The caller's optional error hook is wrapped by manager.createErrorCall and runs
                // only when it is not null.
                if (error != null)
                {
                    error();
                }
            }),
            dummy,
            200,
            0,
            totop,
            text)
            {
                // errorToTop is set on every thread object this method returns, whatever totop
                // value went to the constructor.
                errorToTop = true,
            };
    }

    /// <summary>
    /// 認証チケットを取得する状態を作ります
    /// </summary>
    /// <returns>THREAD</returns>
    /// <param name="manager">シーンマネージャ</param>
    public static NetworkThreadObject createGetTicketThread(
         MenuScene manager,
         bool dummy = true,
         Callback error = null,
         bool totop = false,
         string text = "")
    {
        // The same builder as createGetTicketThread3 but without the start gate. It returns null
        // while a ticket is valid; otherwise it requests one for getUserID with the term id read
        // below.
        if (ticket_enable)
        {
            return null;
        }

        string t = LocalSaveData.getTermID();

        return new NetworkThreadObject(
            delegate
            {

                ticket_Q q = new ticket_Q();
                q.user_id = getUserID();
                string term = "YOUR_TERM_SALT";
                if (GameParameter.getRandum(2) == 0)
                {
                    q.term_id = "1" + term.ToCharArray()[11] + term.ToCharArray()[7] + term.ToCharArray()[4] + t;
                }
                else
                {
                    q.term_id = "2" + t + term.ToCharArray()[11] + term.ToCharArray()[7] + term.ToCharArray()[4] ;
                }

                return q;
            },
             manager.createSuccessCall(delegate(GssProtocolBase r)
             {
                 if (r == null)
                 {
                     ticket_enable = true;
                     return;
                 }

                 ticket_R p = (ticket_R)r;
                 ticket_id = p.ticket_id;
                 ticket_enable = true;
                 ticket_enable = true;
             }
            ),
            manager.createErrorCall(delegate()
            {
                if (error != null)
                {
                    error();
                }
            }),
            dummy,
            200,
            0,
            totop,
            text)
            {
                errorToTop = true,
            };
    }

    /// <summary>
    /// 認証チケットを取得する状態を作ります
    /// </summary>
    /// <returns>THREAD</returns>
    /// <param name="manager">シーンマネージャ</param>
    public static NetworkThreadObject createGetTicketThread2(
        MenuScene manager,
        bool dummy = true,
        Callback error = null,
        bool totop = false,
        string text = "")
    {
        // Unlike the other two builders, this one discards any existing ticket first, so it always
        // returns a thread object and always requests a new ticket.
        if (ticket_enable) { deleteTicketID(); }

        string t = LocalSaveData.getTermID();

        return new NetworkThreadObject(
            delegate
            {

                ticket_Q q = new ticket_Q();
                q.user_id = getUserID();
                string term = "YOUR_TERM_SALT";
                if (GameParameter.getRandum(2) == 0)
                {
                    q.term_id = "1" + term.ToCharArray()[11] + term.ToCharArray()[7] + term.ToCharArray()[4] + t;
                }
                else
                {
                    q.term_id = "2" + t + term.ToCharArray()[11] + term.ToCharArray()[7] + term.ToCharArray()[4] ;
                }

                return q;
            },
             manager.createSuccessCall(delegate(GssProtocolBase r)
             {
                 if (r == null)
                 {
                     ticket_enable = true;
                     return;
                 }

                 ticket_R p = (ticket_R)r;
                 ticket_id = p.ticket_id;
                 ticket_enable = true;
             }
            ),
           manager.createErrorCall(delegate()
           {
               if (error != null)
               {
                   error();
               }
           }),
            dummy,
            200,
            0,
            totop,
            text)
            {
                errorToTop = true,
            };
    }

    /// <summary>
    /// ユーザーIDを設定する
    /// </summary>
    /// <param name="id"></param>
    public static void setUserID(int id)
    {
        // Changes only memory; the value reaches disk on the next save_file or Save.
        user_id = id;
    }

    /// <summary>
    /// ユーザーIDを取得する
    /// </summary>
    /// <returns></returns>
    public static int getUserID()
    {
        return user_id;
    }

    /// <summary>
    /// 端末固定IDを取得する
    /// </summary>
    /// <returns></returns>
    public static string getTermID()
    {
        // Returns term_id as currently held; the ticket builders copy it at the moment they are
        // called.
        return term_id;
    }

    /// <summary>
    /// 端末固定IDを取得する状態を作ります
    /// </summary>
    /// <returns>THREAD</returns>
    /// <param name="manager">シーンマネージャ</param>
    public static NetworkThreadObject createGetTermIDThread(
        MenuScene manager,
        bool dummy = true)
    {
        // Returns null for every argument, so a caller gets no thread object from it.
        return null;
    }

    /// <summary>
    /// 認証済チケットを破棄する際の処理
    /// </summary>
    public static void deleteTicketID()
    {
        // Clearing both fields lets createGetTicketThread and createGetTicketThread3 build a
        // request again.
        ticket_id = string.Empty;
        ticket_enable = false;
    }

    /// <summary>
    /// チケットを保持しているかどうか
    /// </summary>
    /// <returns></returns>
    public static bool isTicket()
    {
        return ticket_enable;
    }

    /// <summary>
    /// チケットIDを取得する
    /// </summary>
    /// <returns></returns>
    public static string getTicketID()
    {
        return ticket_id;
    }

    /// <summary>
    /// オペレーターが有効かどうか
    /// </summary>
    /// <param name="itemid"></param>
    /// <returns></returns>
    public static bool isOpratorCheck(string itemid)
    {
        // An exact, case-sensitive match against operator_itemid, which Load resets to "0" when it
        // is empty.
        if (operator_itemid == itemid)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// ホームベースID設定
    /// </summary>
    /// <param name="id"></param>
    public static void setHomebase(byte id)
    {
        // Both save formats store the home base id as a single byte.
        homebase_id = id;
    }

    /// <summary>
    /// ホームベースID取得
    /// </summary>
    public static byte getHomebase()
    {
        return homebase_id;
    }
    
    /// <summary>
    /// オペレーター設定
    /// </summary>
    /// <param name="id"></param>
    public static void setOperator(short id)
    {
        operator_id_2 = id;
    }

    /// <summary>
    /// オペレーター取得
    /// </summary>
    public static short getOperator()
    {
        // A zero value is replaced by 1 and stored back into operator_id_2, so reading the
        // operator can change the field. load_file already maps 0 to operator_id, so this applies
        // only when that was 0 too or the field was set to 0 later.
        if( operator_id_2 == 0 ){
            operator_id_2 = 1;
        }
        return operator_id_2;
    }

    /// <summary>
    /// ログインＡＰＩを呼ぶ必要があるかどうか
    /// </summary>
    public static bool isLoginCheck(DateTime time)
    {
        try
        {
            // befoer_login_check_time starts as the default DateTime, so the first call sees a
            // huge gap and returns true until updateLoginCheckTime records a time.
            TimeSpan sp = time - befoer_login_check_time;
            // True when at least 15 minutes have passed or the given time is earlier than the
            // stored one. Example: with 10:00 stored, 10:14 gives false, 10:15 gives true, and
            // 09:50 gives true because the clock went back.
            if (sp.TotalMinutes >= 15 || (befoer_login_check_time > time))
            {
                //指定時間を超えた又はタイムスタンプを戻した
                return true;
            }

        }catch(Exception p0){ return true; }

        return false;
    }

    /// <summary>
    /// ログイン時間を更新する
    /// </summary>
    public static void updateLoginCheckTime( DateTime time)
    {
        // Callers record the time of a login check here; isLoginCheck measures its 15-minute
        // window from this value.
        befoer_login_check_time = time;
    }

    /// <summary>
    /// レイドボスステージを保存
    /// </summary>
    /// <param name="stageid"></param>
    public static void setRaidbossStage_ver2(string serverid, string stageid, string stageindex) {
        // Adds one raid entry unless serverid is already stored, in which case the stored stage id
        // and index stay unchanged. Passing "-1" as serverid matches a free slot and so returns
        // without adding anything.
        bool setFlag = false;
        for (int i = 0; i < m_raidbossServerID_ver2.Length; ++i) {
            if (m_raidbossServerID_ver2[i] == serverid) {
                return;
            }
        }

        // The first free slot, marked "-1" in the server array, takes the new entry in all three
        // arrays.
        for (int i = 0; i < m_raidbossServerID_ver2.Length; ++i) {
            if (m_raidbossServerID_ver2[i] == "-1") {
                setFlag = true;
                m_raidbossServerID_ver2[i] = serverid;
                m_raidbossStageID_ver2[i] = stageid;
                m_raidbossStageIndex_ver2[i] = stageindex;
                break;
            }
        }
        // With every slot taken, slot 0 is freed, sortRaidbossStage_ver2 shifts the rest down, and
        // the new entry goes in the last slot. Example: [A, B, C, D] plus E becomes [-1, B, C, D],
        // then [B, C, D, -1], then [B, C, D, E].
        if (setFlag == false) {
            m_raidbossServerID_ver2[0] = "-1";
            m_raidbossStageID_ver2[0] = "-1";
            m_raidbossStageIndex_ver2[0] = "-1";
            LocalSaveData.sortRaidbossStage_ver2();

            m_raidbossServerID_ver2[m_raidbossServerID_ver2.Length-1] = serverid;
            m_raidbossStageID_ver2[m_raidbossStageID_ver2.Length - 1] = stageid;
            m_raidbossStageIndex_ver2[m_raidbossStageIndex_ver2.Length-1] = stageindex;
        }
    }

    /// <summary>
    /// レイドボスステージを取得(server番号)
    /// </summary>
    /// <param name="stageid"></param>
    public static string getRaidbossStage_ver2_serverID(string serverid) {
        // Returns serverid itself when it is stored and "-1" otherwise, so it works as a
        // membership test.
        for (int i = 0; i < m_raidbossServerID_ver2.Length; ++i) {
            if (m_raidbossServerID_ver2[i] == serverid) {
                return m_raidbossServerID_ver2[i];
            }
        }
        return "-1";
    }

    /// <summary>
    /// レイドボスステージを取得(stage番号)
    /// </summary>
    /// <param name="stageid"></param>
    public static string getRaidbossStage_ver2_stageID(string serverid) {
        // Finds the slot by server id and returns the parallel stage id, or "-1" when the server
        // id is not stored.
        for (int i = 0; i < m_raidbossServerID_ver2.Length; ++i) {
            if (m_raidbossServerID_ver2[i] == serverid) {
                return m_raidbossStageID_ver2[i];
            }
        }
        return "-1";
    }

    /// <summary>
    /// レイドボスステージを取得(stageindex番号)
    /// </summary>
    /// <param name="stageid"></param>
    public static string getRaidbossStage_ver2_stageIndex(string serverid) {
        for (int i = 0; i < m_raidbossServerID_ver2.Length; ++i) {
            if (m_raidbossServerID_ver2[i] == serverid) {
                return m_raidbossStageIndex_ver2[i];
            }
        }
        return "-1";
    }

    /// <summary>
    /// サーバー番号で一致するレイドボスステージを削除
    /// </summary>
    /// <param name="stageid"></param>
    public static void deleteRaidbossStage_ver2(string serverid) {
        // Every slot holding serverid is cleared, not only the first, and the freed slots stay in
        // place until sortRaidbossStage_ver2 runs.
        for (int i = 0; i < m_raidbossServerID_ver2.Length; ++i) {
            if (m_raidbossServerID_ver2[i] == serverid) {
                m_raidbossServerID_ver2[i] = "-1";
                m_raidbossStageID_ver2[i] = "-1";
                m_raidbossStageIndex_ver2[i] = "-1";
            }
        }
    }

    /// <summary>
    /// 空きを詰めて配列の先頭から並べる
    /// </summary>
    public static void sortRaidbossStage_ver2() {
        // Moves each filled slot that follows a free one down by one, keeping the three arrays in
        // step, and restarts the scan after every move. It ends when no free slot comes before a
        // filled one, and the filled entries keep their order. Example: [-1, -1, X, Y] becomes
        // [-1, X, -1, Y], then [X, -1, -1, Y], then [X, -1, Y, -1], then [X, Y, -1, -1].
        for (int i = 0; i < m_raidbossServerID_ver2.Length - 1; ++i) {
            if (m_raidbossServerID_ver2[i] == "-1" && m_raidbossServerID_ver2[i + 1] != "-1") {
                m_raidbossServerID_ver2[i] = m_raidbossServerID_ver2[i + 1];
                m_raidbossStageID_ver2[i] = m_raidbossStageID_ver2[i + 1];
                m_raidbossStageIndex_ver2[i] = m_raidbossStageIndex_ver2[i + 1];
                m_raidbossServerID_ver2[i + 1] = "-1";
                m_raidbossStageID_ver2[i + 1] = "-1";
                m_raidbossStageIndex_ver2[i + 1] = "-1";
                // Setting i to -1 makes the loop's ++i start the next scan at index 0.
                i = -1;
            }
        }
    }

    /// <summary>
    /// ビルディングイベント情報をクリアする.
    /// </summary>
    public static void ClearBuildingEventInfo()
    {
        // The three building-event values are zeroed and save_file runs at once, so every other
        // setting in memory is written along with them.
        buildingEventId = 0;
        buildingStageNo = 0;
        buildingNowPoint = 0;
        save_file();
    }
    //セッション状態
    public enum MenuState
    {
        /// <summary>
        /// These are the values of the Menustate field, which starts at STARTING.
        /// </summary>
        STARTING,       //起動中
        ACTIVEING,      //即使用可能
        NOCHECK,        //未確認
        SLEEPING,       //スリープ中
        CAUTION,        //警告中
    }
    /// <summary>
    /// Kinds of the entries of a bulk sale (BlockSale2_present): the present type values
    /// (PresentsList.PresentsType) that the present box hands over. The ticket kinds are the ten
    /// types that BlockSale_present also shows with the special thumbnail (6 and 8 to 16).
    /// </summary>
    public class Ticket_Type
    {
        /// <summary>
        /// UNIT to ITEM take 1 to 5, and the remaining kinds take 6 and 8 to 16; no constant has
        /// the value 7.
        /// </summary>
        public const int UNIT = 1;
        public const int SHIP = 2;
        public const int CHARA = 3;
        public const int OP_PARTS = 4;
        public const int ITEM = 5;
        public const int PO1 = 6;
        public const int PO2 = 8;
        public const int PO3 = 9;
        public const int SPPO1 = 10;
        public const int SPPO2 = 11;
        public const int SPPO3 = 12;
        public const int OD1 = 13;
        public const int OD2 = 14;
        public const int MICRO = 15;
        public const int MICRO2 = 16;
    }
}
