/*
 * Serializes selected user settings and progress from GlobalDatas_V3 into a flat comma-separated
 * key/value text, writes it through 3DES file helpers, and reads it back into the same global
 * objects. save_file builds one '#NAME,value,' pair per SAVE_PARAMS entry with createSaveString.
 * load_file decodes the file, splits it on commas, and loadBuffer looks up each key and parses the
 * element after it with a per-type delegate. Keys that are missing or fail to parse leave the
 * current value in place, so load_file expects m_userdata, as made by init, to already hold its
 * arrays and formation list.
 */
using System;
using System.Collections.Generic;
using System.IO;

public static class LocalSaveData_V3{

    /// <summary>
    /// Member names, not numbers, are written to the file as keys, so renaming a member stops older
    /// saves from loading it. The eighteen FORCE_GROUP entries must stay contiguous and in this
    /// order, because GetStrategyParam reaches them by arithmetic.
    /// </summary>
    public enum SAVE_PARAMS
    {
        //ユーザーステータス
        FORCE_LEADER = 1, //所属国

        FORCE_GROUP_A_ORDER_VER1, //編成グループ1画面１ページ１行１列
        FORCE_GROUP_A_ORDER_VER2, //編成グループ1画面１ページ１行２列
        FORCE_GROUP_A_ORDER_VER3, //編成グループ1画面１ページ１行３列
        FORCE_GROUP_A_ORDER_VER4, //編成グループ1画面１ページ２行１列
        FORCE_GROUP_A_ORDER_VER5, //編成グループ1画面１ページ２行２列
        FORCE_GROUP_A_ORDER_VER6, //編成グループ1画面１ページ２行３列
        FORCE_GROUP_B_ORDER_VER1, //編成グループ1画面２ページ１行１列
        FORCE_GROUP_B_ORDER_VER2, //編成グループ1画面２ページ１行２列
        FORCE_GROUP_B_ORDER_VER3, //編成グループ1画面２ページ１行３列
        FORCE_GROUP_B_ORDER_VER4, //編成グループ1画面２ページ２行１列
        FORCE_GROUP_B_ORDER_VER5, //編成グループ1画面２ページ２行２列
        FORCE_GROUP_B_ORDER_VER6, //編成グループ1画面２ページ２行３列
        FORCE_GROUP_C_ORDER_VER1, //編成グループ1画面３ページ１行１列
        FORCE_GROUP_C_ORDER_VER2, //編成グループ1画面３ページ１行２列
        FORCE_GROUP_C_ORDER_VER3, //編成グループ1画面３ページ１行３列
        FORCE_GROUP_C_ORDER_VER4, //編成グループ1画面３ページ２行１列
        FORCE_GROUP_C_ORDER_VER5, //編成グループ1画面３ページ２行２列
        FORCE_GROUP_C_ORDER_VER6, //編成グループ1画面３ページ２行３列
        
        BATTLE_MENU, //バトル演出1
        BATTLE_OPERATION, //バトル演出2

        LAST_PLAY_SERIES, //最後にプレイしたカテゴリ
        LAST_PLAY_MAP, //最後にプレイした作戦
        LAST_PLAY_INDEX, //最後にプレイした戦闘

        QUEST_ITEM_1, //クエストアイテム1個目
        QUEST_ITEM_2, //クエストアイテム2個目
        QUEST_ITEM_3, //クエストアイテム3個目
        QUEST_ITEM_4, //クエストアイテム4個目

        VOICE_NUMBER_1, //音声番号1個目
        VOICE_NUMBER_2, //音声番号2個目
        VOICE_NUMBER_3, //音声番号3個目
    }

    const string ELEMENT_HEADER = "#";
    const string ELEMENT_SEPARATOR = ",";
    /// <summary>
    /// Number of slots saved per formation group; also the stride GetStrategyParam uses between
    /// groups.
    /// </summary>
    const int ORDER_SAVE_NUM = 6;

    /// <summary>
    /// Parses the text element that follows a key into the field's type; loadBuffer calls it once
    /// for each matching key.
    /// </summary>
    public delegate Type GetTypeOf<Type>(string saveItem);

    /// <summary>
    /// Order numbers are stored as text, so the element is returned unchanged.
    /// </summary>
    static GetTypeOf<string> securityOrderNumber = (string _parameter) =>
    {
        return _parameter;
    };
    static GetTypeOf<byte> securityForceLeader = (string _parameter) =>
    {
        return byte.Parse(_parameter);
    };
    static GetTypeOf<int> securityLastPlaySeries = (string _parameter) =>
    {
        return int.Parse(_parameter);
    };
    static GetTypeOf<int> securityLastPlayMap = (string _parameter) =>
    {
        return int.Parse(_parameter);
    };
    static GetTypeOf<int> securityLastPlayIndex = (string _parameter) =>
    {
        return int.Parse(_parameter);
    };
    static GetTypeOf<int> securityQuestItemId = (string _parameter) =>
    {
        return int.Parse(_parameter);
    };
    static GetTypeOf<short> securityVoiceNumber = (string _parameter) =>
    {
        return short.Parse(_parameter);
    };

    public static string master_revision = "0";
    
    /// <summary>
    /// Scans every element for '#' plus the key name and parses the next element. The loop does not
    /// stop at a match, so with duplicate keys the last one wins. A parse failure, or a key that is
    /// the final element with nothing after it, throws into the empty catch, which returns whatever
    /// value was set before the exception, starting from the caller's parameter.
    /// </summary>
    static Type loadBuffer<Type>(List<string> saveList, SAVE_PARAMS saveParams, Type parameter, GetTypeOf<Type> getType)
    {
        try
        {
            string header = ELEMENT_HEADER + saveParams.ToString();

            for(int i = 0; i < saveList.Count; i++)
            {
                if(saveList[i] == header)
                {
                    parameter = getType(saveList[i + 1]);
                }
            }
        }
        catch(Exception) {}

        return parameter;
    }


    /// <summary>
    /// Emits one key/value pair with a trailing separator; for example, FORCE_LEADER and 3 give
    /// "#FORCE_LEADER,3,". A value whose text contains a comma would be split into extra elements
    /// on load.
    /// </summary>
    public static string createSaveString<Type>(SAVE_PARAMS saveParams, Type parameter)
    {
        return ELEMENT_HEADER + saveParams.ToString() + ELEMENT_SEPARATOR + parameter.ToString() + ELEMENT_SEPARATOR;
    }


    /// <summary>
    /// Replaces the global user data with a fresh object; load_file writes into this instance
    /// rather than creating one.
    /// </summary>
    public static void init()
    {
        GlobalDatas_V3.m_userdata = new UserData_V3();
		
		GlobalDatas_V3.m_userdata.m_force_leader = 0;

    }

    public static void save_file()
    {
        string saveString = string.Empty;

        //所属国
        saveString += createSaveString(SAVE_PARAMS.FORCE_LEADER, GlobalDatas_V3.m_userdata.m_force_leader);
		
		// Each group must hold at least ORDER_SAVE_NUM entries, and only the first three groups
		// map onto the FORCE_GROUP_A to C keys.
		List<ForceInfo_V3[]> list = GlobalDatas_V3.m_userdata.m_force;

		for (int i = 0; i < list.Count; i++)
		{
			for (int j = 0; j < ORDER_SAVE_NUM; j++)
			{
				saveString += createSaveString(GetStrategyParam(i, j), list[i][j].OrderNumber);
			}
		}

        //バトル演出切り替え
        saveString += createSaveString(SAVE_PARAMS.BATTLE_MENU, GlobalDatas_V3.m_userdata.m_battle_menu);
        saveString += createSaveString(SAVE_PARAMS.BATTLE_OPERATION, GlobalDatas_V3.m_userdata.m_battle_operation);
        //最後にプレイしたカテゴリ・作戦・戦闘
        saveString += createSaveString(SAVE_PARAMS.LAST_PLAY_SERIES, GlobalDatas_V3.LastSelectSeries);
        saveString += createSaveString(SAVE_PARAMS.LAST_PLAY_MAP, GlobalDatas_V3.LastSelectMap);
        saveString += createSaveString(SAVE_PARAMS.LAST_PLAY_INDEX, GlobalDatas_V3.LastSelectIndex);
        //クエストアイテム
        saveString += createSaveString(SAVE_PARAMS.QUEST_ITEM_1, GlobalDatas_V3.m_userdata.m_questItemId[0]);
        saveString += createSaveString(SAVE_PARAMS.QUEST_ITEM_2, GlobalDatas_V3.m_userdata.m_questItemId[1]);
        saveString += createSaveString(SAVE_PARAMS.QUEST_ITEM_3, GlobalDatas_V3.m_userdata.m_questItemId[2]);
        saveString += createSaveString(SAVE_PARAMS.QUEST_ITEM_4, GlobalDatas_V3.m_userdata.m_questItemId[3]);
        //ボイス設定
        saveString += createSaveString(SAVE_PARAMS.VOICE_NUMBER_1, GlobalDatas_V3.m_userdata.m_voiceNumbers[0]);
        saveString += createSaveString(SAVE_PARAMS.VOICE_NUMBER_2, GlobalDatas_V3.m_userdata.m_voiceNumbers[1]);
        saveString += createSaveString(SAVE_PARAMS.VOICE_NUMBER_3, GlobalDatas_V3.m_userdata.m_voiceNumbers[2]);

        // Twice the character count is the byte length of this text in UTF-16, the encoding
        // load_file decodes with Encoding.Unicode.
        byte[] buffer = CacheCommon.createBuffer(saveString, saveString.Length * 2);

		FileWriter.fileWriter3Des(buffer, GameResourcesRoot.SAVE_FILE_PATH3);
		
    }

    /// <summary>
    /// Returns false without touching global data when no save exists; otherwise overwrites fields
    /// on the existing m_userdata and returns true, even if some keys were missing.
    /// </summary>
    public static bool load_file()
    {
		if (!System.IO.File.Exists(GameResourcesRoot.SAVE_FILE_PATH3))
        {
            return false;
        }

		String encText = System.Text.Encoding.Unicode.GetString(FileLoader.loadFile3Des( GameResourcesRoot.SAVE_FILE_PATH3));
		
        // Splitting on commas gives alternating key and value elements, and the trailing separator
        // leaves an empty last element.
        List<string> saveList = new List<string>(encText.Split(ELEMENT_SEPARATOR.ToCharArray()));

        UserData_V3 userData = GlobalDatas_V3.m_userdata;

        //ユーザーステータス
        userData.m_force_leader = loadBuffer(saveList, SAVE_PARAMS.FORCE_LEADER, userData.m_force_leader, securityForceLeader);
		
		List<ForceInfo_V3[]> list = userData.m_force;

		for (int i = 0; i < list.Count; i++)
		{
			for (int j = 0; j < ORDER_SAVE_NUM; j++)
			{
				list[i][j].OrderNumber = loadBuffer(saveList, GetStrategyParam(i, j), list[i][j].OrderNumber, securityOrderNumber);
			}
		}
		
        //バトル演出切り替え
        userData.m_battle_menu = loadBuffer(saveList, SAVE_PARAMS.BATTLE_MENU, userData.m_battle_menu, securityForceLeader);
        userData.m_battle_operation = loadBuffer(saveList, SAVE_PARAMS.BATTLE_OPERATION, userData.m_battle_operation, securityForceLeader);
        //最後にプレイしたカテゴリ・作戦・戦闘
        GlobalDatas_V3.LastSelectSeries = loadBuffer(saveList, SAVE_PARAMS.LAST_PLAY_SERIES, -1, securityLastPlaySeries);
        GlobalDatas_V3.LastSelectMap = loadBuffer(saveList, SAVE_PARAMS.LAST_PLAY_MAP, -1, securityLastPlayMap);
        GlobalDatas_V3.LastSelectIndex = loadBuffer(saveList, SAVE_PARAMS.LAST_PLAY_INDEX, -1, securityLastPlayIndex);
        //クエストアイテム
        userData.m_questItemId[0] = loadBuffer(saveList, SAVE_PARAMS.QUEST_ITEM_1, userData.m_questItemId[0], securityQuestItemId);
        userData.m_questItemId[1] = loadBuffer(saveList, SAVE_PARAMS.QUEST_ITEM_2, userData.m_questItemId[1], securityQuestItemId);
        userData.m_questItemId[2] = loadBuffer(saveList, SAVE_PARAMS.QUEST_ITEM_3, userData.m_questItemId[2], securityQuestItemId);
        userData.m_questItemId[3] = loadBuffer(saveList, SAVE_PARAMS.QUEST_ITEM_4, userData.m_questItemId[3], securityQuestItemId);
        //ボイス設定
        userData.m_voiceNumbers[0] = loadBuffer(saveList, SAVE_PARAMS.VOICE_NUMBER_1, userData.m_voiceNumbers[0], securityVoiceNumber);
        userData.m_voiceNumbers[1] = loadBuffer(saveList, SAVE_PARAMS.VOICE_NUMBER_2, userData.m_voiceNumbers[1], securityVoiceNumber);
        userData.m_voiceNumbers[2] = loadBuffer(saveList, SAVE_PARAMS.VOICE_NUMBER_3, userData.m_voiceNumbers[2], securityVoiceNumber);
		
        return true;
    }

    public static void delete_file()
    {
		// Checking for existence first makes deleting a missing save a no-op.
		if (System.IO.File.Exists( GameResourcesRoot.SAVE_FILE_PATH3)) System.IO.File.Delete( GameResourcesRoot.SAVE_FILE_PATH3);
    }

    //==============================================================================
    //                                          編成・隊列操作
    //
    //==============================================================================
    static SAVE_PARAMS GetStrategyParam(int column, int line)
    {
        return (SAVE_PARAMS)((int)SAVE_PARAMS.FORCE_GROUP_A_ORDER_VER1 + column*ORDER_SAVE_NUM + line);
    }
}
