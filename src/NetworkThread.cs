/*
 * Builds one NetworkThreadObject per kind of server request: player-owned units, ships, characters
 * and option parts, master tables, user info, master version, server time, save data and
 * maintenance state. Each factory supplies three parts: a lambda that builds the request object, a
 * success handler wrapped by manager.createSuccessCall, and an error handler wrapped by
 * manager.createErrorCall, plus a flag passed through to the thread object. Success handlers cast
 * the GssProtocolBase response to its matching _R type and write into shared static stores such as
 * GlobalDatas, DataBaseManager, the DataBase* tables and LocalSaveData. Order between calls
 * matters through this shared state. LocalSaveData.master_version, which createMasterVersionThread
 * may raise, is read by every master-table loader. IResSceneManager.m_instance.isVer3Close,
 * written by createCheckMaintenanceThread, is read by createLoadSaveDataV3Thread.
 */
using System;
using System.Linq;
using UnityEngine;
using System.Collections.Generic;

using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;

using ZenleVo;

/// <summary>
/// Stateless apart from the static successFlg, so every factory is static and any number of thread
/// objects can be built and queued independently.
/// </summary>
internal class NetworkThread
{

    /// <summary>
    /// Single-value callback used by createMasterVersionThread to hand the server's latest version
    /// string back to the caller.
    /// </summary>
    public delegate void SetCallback<T>(T val);

    /// <summary>
    /// Starts true and is set to false in this class only when the option-part master response
    /// arrives empty. Nothing here resets it to true except the SuccessFlg setter.
    /// </summary>
    static bool successFlg = true;

    /*============================================================================*/
    /*!
	===============================================================================
	@fn		createLoadUnitThread

	@brief		機体データロード

	@param[in]	in_manager：Manager

	@retval	スレッドオブジェクト
	===============================================================================
	*/
    public static NetworkThreadObject createLoadUnitThread(MenuScene manager, bool dummy, params string[] item_ids)
    {

        // A null params array yields no thread object at all, so callers must handle a null
        // return.
        if (item_ids == null) { return null; }

        // Collects only IDs whose numeric value is positive. Zero and negative IDs are dropped
        // before the request is built.
        List<string> ids = new List<string>();
        for (short i = 0; i < item_ids.Length; i++)
        {
            // long.Parse throws FormatException on a non-numeric string and ArgumentNullException
            // on a null element, so every entry must be a decimal integer string.
            if (long.Parse(item_ids[i]) > 0)
                ids.Add(item_ids[i]);
        }
        // After filtering, an all-zero or all-negative input such as {"0","-1"} also yields null.
        if (ids.Count == 0) { return null; }

        // Sorts by numeric value in descending order rather than as text. For {"5","12","3"} the
        // result is {"12","5","3"}, whereas an ordinal string sort would put "12" first only by
        // accident of its leading digit.
        ids.Sort((string p1, string p2) => {
            if (long.Parse(p1) > long.Parse(p2)) { return -1; }
            if (long.Parse(p1) < long.Parse(p2)) { return 1; }
            return 0;
        });

        // The request lambda captures the sorted ids list, so the request is built from that
        // snapshot whenever the thread object invokes it, not at factory time.
        return new NetworkThreadObject
        (
            () =>
            {

                load_unit_list_Q obj = new load_unit_list_Q();
                // The user ID comes from the in-memory GlobalDatas.m_userdata and is narrowed to
                // int, unlike the later factories, which read LocalSaveData.getUserID().
                obj.user_id = (int)GlobalDatas.m_userdata.m_userID;
                obj.num = (short)ids.Count;
                obj.user_item_ids = ids[0];

                return obj;

            },
            manager.createSuccessCall(delegate (GssProtocolBase r) {
                // A null response ends the handler without touching any local data.
                if (r == null) { return; }

                load_unit_list_R ret = (load_unit_list_R)r;

                // Iterates ret.num entries, so unit_array must hold at least that many elements.
                for (int i = 0; i < ret.num; i++)
                {
                    UnitData unit = UnitData.createObject(ret.unit_array[i]);

                    // Each server unit is matched to the locally saved unit with the same item_id
                    // before the two are compared.
                    UnitData m = GlobalDatas.m_userdata.searchItemIDUnitSaveData(unit.item_id);

                    if (!UnitData.comparing(ref m, ref unit))
                    {
                        try
                        {
                            // Any exception thrown while dumping is discarded so the loop carries
                            // on with the next unit.
                            unit.debug_dump();
                            m.debug_dump();
                        }
                        catch (System.Exception)
                        {
                        }
                    }
                }
            }),
            manager.createErrorCall(delegate {
            }), dummy
        );
    }

    /*============================================================================*/
    /*!
	===============================================================================
	@fn		createLoadShipThread

	@brief		船データ（護衛艦データ）ロード

	@param[in]	in_manager：Manager

	@retval	スレッドオブジェクト
	===============================================================================
	*/
    public static NetworkThreadObject createLoadShipThread(MenuScene manager, bool dummy, params string[] item_ids)
    {

        // Same filtering, null returns and descending numeric sort as createLoadUnitThread,
        // applied to ship item IDs.
        if (item_ids == null) { return null; }

        List<string> ids = new List<string>();
        for (short i = 0; i < item_ids.Length; i++)
        {
            if (long.Parse(item_ids[i]) > 0)
                ids.Add(item_ids[i]);
        }
        if (ids.Count == 0) { return null; }

        ids.Sort((string p1, string p2) => {
            if (long.Parse(p1) > long.Parse(p2)) { return -1; }
            if (long.Parse(p1) < long.Parse(p2)) { return 1; }
            return 0;
        });

        return new NetworkThreadObject
        (
            () =>
            {
                load_ship_list_Q obj = new load_ship_list_Q();
                obj.user_id = (int)GlobalDatas.m_userdata.m_userID;
                obj.num = (short)ids.Count;
                // Sends every filtered ID as an array, with num equal to its length.
                obj.user_item_ids = ids.ToArray();

                return obj;

            },
            manager.createSuccessCall(delegate (GssProtocolBase r) {
                // A null response ends the handler without reading any ship data.
                if (r == null) { return; }

                load_ship_list_R ret = (load_ship_list_R)r;

                // Iterates ret.num entries of ship_array, pairing each server ship with the local
                // save entry that has the same item_id.
                for (int i = 0; i < ret.num; i++)
                {
                    ShipData ship = ShipData.createObject(ret.ship_array[i]);

                    ShipData m = GlobalDatas.m_userdata.searchItemIDShipSaveData(ship.item_id);

                    if (!ShipData.comparing(ref m, ref ship))
                    {
                        try
                        {
                        }
                        catch (System.Exception)
                        {
                        }
                    }
                }
            }),
            manager.createErrorCall(delegate {
            }), dummy
        );
    }

    /*============================================================================*/
    /*!
	===============================================================================
	@fn		createLoadCharaThread

	@brief		キャラクターデータ（パイロットデータ）ロード

	@param[in]	in_manager：Manager

	@retval	スレッドオブジェクト
	===============================================================================
	*/
    public static NetworkThreadObject createLoadCharaThread(MenuScene manager, bool dummy, params string[] item_ids)
    {

        // Same ID validation and ordering as the unit and ship loaders: null input, or no positive
        // IDs, returns null.
        if (item_ids == null) { return null; }

        List<string> ids = new List<string>();
        for (short i = 0; i < item_ids.Length; i++)
        {
            if (long.Parse(item_ids[i]) > 0)
                ids.Add(item_ids[i]);
        }
        if (ids.Count == 0) { return null; }

        ids.Sort((string p1, string p2) => {
            if (long.Parse(p1) > long.Parse(p2)) { return -1; }
            if (long.Parse(p1) < long.Parse(p2)) { return 1; }
            return 0;
        });


        return new NetworkThreadObject(() =>
        {
            load_character_list_Q obj = new load_character_list_Q();
            obj.user_id = (int)GlobalDatas.m_userdata.m_userID;
            obj.num = (short)ids.Count;
            // The full sorted array is sent, so for {"7","0","30"} the request carries num 2 and
            // {"30","7"}.
            obj.user_item_ids = ids.ToArray();

            return obj;
        },
        manager.createSuccessCall(delegate (GssProtocolBase r) {
            if (r == null) { return; }
            // The cast assumes the response is the character list type produced for this request.
            load_character_list_R ret = (load_character_list_R)r;
            for (int i = 0; i < ret.num; i++)
            {
                CharData chara = CharData.createObject(ret.character_array[i]);

                // Looks up the local character record by the item_id of the object built from the
                // server entry.
                CharData m = GlobalDatas.m_userdata.searchItemIDCharaSaveData(chara.item_id);

                if (!CharData.comparing(ref m, ref chara))
                {
                    try
                    {
                    }
                    catch (System.Exception)
                    {
                    }
                }
            }
        }),
        manager.createErrorCall(delegate {
        }), dummy);
    }

    /*============================================================================*/
    /*!
	===============================================================================
	@fn		createLoadOpThread

	@brief		オプションパーツデータロード

	@param[in]	in_manager：Manager

	@retval	スレッドオブジェクト
	===============================================================================
	*/
    public static NetworkThreadObject createLoadOpThread(MenuScene manager, bool dummy, params string[] item_ids)
    {

        // Option-part counterpart of the loaders above, with identical null and empty handling.
        if (item_ids == null) { return null; }

        List<string> ids = new List<string>();
        for (short i = 0; i < item_ids.Length; i++)
        {
            if (long.Parse(item_ids[i]) > 0)
                ids.Add(item_ids[i]);
        }
        if (ids.Count == 0) { return null; }

        ids.Sort((string p1, string p2) => {
            if (long.Parse(p1) > long.Parse(p2)) { return -1; }
            if (long.Parse(p1) < long.Parse(p2)) { return 1; }
            return 0;
        });

        return new NetworkThreadObject(() => {

            load_option_part_list_Q obj = new load_option_part_list_Q();
            obj.user_id = (int)GlobalDatas.m_userdata.m_userID;
            obj.num = (short)ids.Count;
            // num and user_item_ids are filled from the same list, so they always agree in length.
            obj.user_item_ids = ids.ToArray();

            return obj;
        },
        manager.createSuccessCall(delegate (GssProtocolBase r) {
            if (r == null) { return; }
            load_option_part_list_R ret = (load_option_part_list_R)r;
            for (int i = 0; i < ret.num; i++)
            {
                // Each option-part entry from the server is converted and matched to local save
                // data by item_id.
                OpData op = OpData.createObject(ret.option_part_array[i]);

                OpData m = GlobalDatas.m_userdata.searchItemIDOpSaveData(op.item_id);

                if (!OpData.comparing(ref m, ref op))
                {
                    try
                    {
                    }
                    catch (System.Exception)
                    {
                    }
                }
            }
        }),
        manager.createErrorCall(delegate {
        }), dummy);
    }

    /*============================================================================*/
    /*!
	===============================================================================
	@fn		createLoadMasterUnitThread

	@brief		機体マスターデータロード

	@param[in]	in_manager：Manager

	@retval	スレッドオブジェクト
	===============================================================================
	*/
    public static NetworkThreadObject createLoadMasterUnitThread(MenuScene manager, bool dummy, params int[] unit_ids)
    {

        // Master lookups take integer IDs directly, so no parsing or positivity filter is applied.
        if (unit_ids == null) { return null; }
        // An empty ID array returns null, the same as a null array.
        if (unit_ids.Length == 0) { return null; }

        // Copies the caller's array into a new list so sorting does not reorder the caller's
        // array.
        List<int> ids = new List<int>(unit_ids);
        // Descending order, so for {3,10,7} the request sends {10,7,3}. Duplicates are kept.
        ids.Sort((int p1, int p2) => {
            if (p1 > p2) { return -1; }
            if (p1 < p2) { return 1; }
            return 0;
        });

        // The request carries only the count and the IDs and no user ID, since master data is not
        // per user.
        return new NetworkThreadObject(
            () =>
            {
                get_master_unit_Q obj = new get_master_unit_Q();
                obj.num = (short)ids.Count;
                obj.id_array = ids.ToArray();
                return obj;

            },
            manager.createSuccessCall(delegate (GssProtocolBase r) {
                // Each returned master entry is built and compared against the local DataBaseUnit
                // entry found by its ID.
                if (r == null) { return; }

                get_master_unit_R ret = (get_master_unit_R)r;

                for (int i = 0; i < ret.num; i++)
                {
                    // Iterates ret.num entries, so unit_master must contain at least that many
                    // elements.
                    DataBaseUnit.UnitInfo unit = DataBaseUnit.UnitInfo.createObject(ret.unit_master[i]);

                    if (!DataBaseUnit.UnitInfo.comp(DataBaseUnit.searchIDInfo(unit.ID), unit))
                    {
                    }
                }
            }),
            manager.createErrorCall(delegate {
            }), dummy
        );
    }

    /*============================================================================*/
    /*!
	===============================================================================
	@fn		createLoadMasterShipThread

	@brief		船マスターデータ（護衛艦マスターデータ）ロード

	@param[in]	in_manager：Manager

	@retval	スレッドオブジェクト
	===============================================================================
	*/
    public static NetworkThreadObject createLoadMasterShipThread(MenuScene manager, bool dummy, params int[] ship_ids)
    {

        // Ship master lookup, following the same null, empty and descending-sort rules as
        // createLoadMasterUnitThread.
        if (ship_ids == null) { return null; }
        if (ship_ids.Length == 0) { return null; }

        List<int> ids = new List<int>(ship_ids);
        // Sorting the copy leaves the ship_ids array passed by the caller unchanged.
        ids.Sort((int p1, int p2) => {
            if (p1 > p2) { return -1; }
            if (p1 < p2) { return 1; }
            return 0;
        });

        return new NetworkThreadObject(() => {
            get_master_ship_Q obj = new get_master_ship_Q();
            obj.num = (short)ids.Count;
            obj.id_array = ids.ToArray();

            return obj;
        },
        manager.createSuccessCall(delegate (GssProtocolBase r) {
            if (r == null) { return; }

            get_master_ship_R ret = (get_master_ship_R)r;

            for (int i = 0; i < ret.num; i++)
            {
                // Converts each server master entry and compares it with the local DataBaseWarShip
                // entry of the same ID.
                DataBaseWarShip.WarShipInfo ship = DataBaseWarShip.WarShipInfo.createObject(ret.ship_master[i]);

                if (!DataBaseWarShip.WarShipInfo.comp(DataBaseWarShip.searchIDInfo(ship.ID), ship))
                {
                }
            }
        }),
        manager.createErrorCall(delegate {
        }), dummy);
    }

    /*============================================================================*/
    /*!
	===============================================================================
	@fn		createLoadMasterCharaThread

	@brief		キャラクターマスターデータ（パイロットマスターデータ）ロード

	@param[in]	in_manager：Manager

	@retval	スレッドオブジェクト
	===============================================================================
	*/
    public static NetworkThreadObject createLoadMasterCharaThread(MenuScene manager, bool dummy, params int[] ship_ids)
    {

        // The parameter name ship_ids is kept as declared, but the IDs are sent as character
        // master IDs.
        if (ship_ids == null) { return null; }
        if (ship_ids.Length == 0) { return null; }

        List<int> ids = new List<int>(ship_ids);
        ids.Sort((int p1, int p2) => {
            if (p1 > p2) { return -1; }
            if (p1 < p2) { return 1; }
            return 0;
        });

        return new NetworkThreadObject(() => {
            get_master_character_Q obj = new get_master_character_Q();
            obj.num = (short)ids.Count;
            obj.id_array = ids.ToArray();

            return obj;
        },
        manager.createSuccessCall(delegate (GssProtocolBase r) {
            if (r == null) { return; }

            get_master_character_R ret = (get_master_character_R)r;

            for (int i = 0; i < ret.num; i++)
            {
                // Each character master entry is compared with the local DataBaseChara entry found
                // by its ID.
                DataBaseChara.CharaInfo chara = DataBaseChara.CharaInfo.createObject(ret.character_master[i]);

                if (!DataBaseChara.CharaInfo.comp(DataBaseChara.searchIDInfo(chara.ID), chara))
                {
                }
            }
        }),
        manager.createErrorCall(delegate {
        }), dummy);
    }

    /*============================================================================*/
    /*!
	===============================================================================
	@fn		createLoadMasterOpThread

	@brief		オプションパーツマスターデータロード

	@param[in]	in_manager：Manager

	@retval	スレッドオブジェクト
	===============================================================================
	*/
    public static NetworkThreadObject createLoadMasterOpThread(MenuScene manager, bool dummy, params int[] op_ids)
    {

        // Returns null for any input, so callers of this factory receive no thread object.
        return null;
    }

    /*============================================================================*/
    /*!
	===============================================================================
	@fn		createLoadUserInfoThread

	@brief		ユーザー情報ロード

	@param[in]	in_manager：Manager

	@retval	スレッドオブジェクト
	===============================================================================
	*/
    public static NetworkThreadObject createLoadUserInfoThread(MenuScene manager, bool dummy)
    {

        // Loads the user profile. Unlike the item loaders, this needs no ID list.
        return new NetworkThreadObject(() => {

            load_user_info_Q obj = new load_user_info_Q();
            // Reads the user ID from LocalSaveData, so it can run before GlobalDatas.m_userdata
            // has been populated.
            obj.user_id = LocalSaveData.getUserID();

            return obj;
        },
        manager.createSuccessCall(delegate (GssProtocolBase r) {
            if (r == null) { return; }

            // Hands the whole response to the user data object. A null response leaves the
            // existing user data unchanged.
            GlobalDatas.m_userdata.loadUserData((load_user_info_R)r);

        }),
        manager.createErrorCall(delegate {
        }), dummy);
    }

    /*============================================================================*/
    /*!
	===============================================================================
	@fn		createMasterVersionThread

	@brief		マスターバージョンをロード

	@param[in]	in_manager：Manager

	@retval	スレッドオブジェクト
	===============================================================================
	*/
    public static NetworkThreadObject createMasterVersionThread(MenuScene manager, SetCallback<string> load, bool dummy)
    {
        // Sends the locally stored master version so the server can report the latest one.
        return new NetworkThreadObject(() => {

            data_version_check_Q obj = new data_version_check_Q();
            // The current value of LocalSaveData.master_version is read when the request is built,
            // not when the factory is called.
            obj.current_version = LocalSaveData.master_version;

            return obj;
        },
        manager.createSuccessCall(delegate (GssProtocolBase r) {
            if (r == null) { return; }

            data_version_check_R ret = (data_version_check_R)r;

            // The caller's callback receives the server's latest version before the local value is
            // compared or changed.
            load(ret.latest_version);

            // Both versions are parsed as integers and the stored one only moves forward. With
            // local "7" and server "9" it becomes "9". With local "9" and server "7" it stays "9".
            // A non-numeric string makes int.Parse throw.
            if (int.Parse(LocalSaveData.master_version) < int.Parse(ret.latest_version))
            {
                LocalSaveData.master_version = ret.latest_version;
            }
        }),
        manager.createErrorCall(delegate {
        }), dummy);
    }

    /*============================================================================*/
    /*!
	===============================================================================
	@fn		createloadMasterUnitThread / createloadMasterShipThread / createloadMasterCharacterThread / createloadMasterOpThread

	@brief	各マスターデータの取得スレッド

	@param[in]	in_manager：Manager

	@retval	スレッドオブジェクト
	===============================================================================
	*/
    // 機体のマスターデータをリクエスト
    public static NetworkThreadObject createloadMasterUnitThread(MenuScene manager, bool dummy = true)
    {
        // This loader and the other createloadMaster* loaders below share one pattern: gate on
        // DataBaseManager.isLoad_Master, fetch the whole table, rebuild the local table, then
        // record the version for that table type.
        return new NetworkThreadObject(
            () =>
            {
                // When isLoad_Master reports false for the current master version and UNIT_DB, the
                // request lambda returns null instead of a request object.
                if (!DataBaseManager.isLoad_Master(LocalSaveData.master_version, DataBaseManager.DB_TYPE.UNIT_DB))
                {
                    return null;
                }

                get_all_master_unit_Q obj = new get_all_master_unit_Q();

                // The request sets only its dummy field to 1. No IDs are sent because the whole
                // table is requested.
                obj.dummy = 1;
                return obj;
            },
            manager.createSuccessCall(delegate (GssProtocolBase r)
            {
                if (r == null) { return; }

                get_all_master_unit_R ret = (get_all_master_unit_R)r;

                // The unit master table is rebuilt from the full server list.
                DataBaseUnit.createFromDB(ret.unit_master);

                // The version is recorded only after the rebuild, so an exception thrown by
                // createFromDB leaves the stored version for UNIT_DB unchanged.
                DataBaseManager.updateVersion(LocalSaveData.master_version, DataBaseManager.DB_TYPE.UNIT_DB);
            }),
            manager.createErrorCall(delegate {
            }), dummy
        );
    }

    // 船のマスターデータをリクエスト
    public static NetworkThreadObject createloadMasterShipThread(MenuScene manager, bool dummy = true)
    {
        // Ship master variant of the same gate, fetch, rebuild and version-update sequence.
        return new NetworkThreadObject(
            () =>
            {
                if (!DataBaseManager.isLoad_Master(LocalSaveData.master_version, DataBaseManager.DB_TYPE.SHIP_DB))
                {
                    return null;
                }

                get_all_master_ship_Q obj = new get_all_master_ship_Q();

                obj.dummy = 1;
                return obj;
            },
            manager.createSuccessCall(delegate (GssProtocolBase r)
            {
                if (r == null) { return; }

                get_all_master_ship_R ret = (get_all_master_ship_R)r;

                // Rebuilds DataBaseWarShip before SHIP_DB is marked with the current master
                // version.
                DataBaseWarShip.createFromDB(ret.ship_master);

                DataBaseManager.updateVersion(LocalSaveData.master_version, DataBaseManager.DB_TYPE.SHIP_DB);
            }),
            manager.createErrorCall(delegate {
            }), dummy
        );
    }

    // パイロットのマスターデータをリクエスト
    public static NetworkThreadObject createloadMasterCharacterThread(MenuScene manager, bool dummy = true)
    {
        return new NetworkThreadObject(
            () =>
            {
                // Gated on CHARA_DB with the same version check as the other master loaders.
                if (!DataBaseManager.isLoad_Master(LocalSaveData.master_version, DataBaseManager.DB_TYPE.CHARA_DB))
                {
                    return null;
                }

                get_all_master_character_Q obj = new get_all_master_character_Q();

                // This request type sets num to 1 where the other full-table requests set dummy.
                obj.num = 1;
                return obj;
            },
            manager.createSuccessCall(delegate (GssProtocolBase r)
            {
                if (r == null) { return; }

                get_all_master_character_R ret = (get_all_master_character_R)r;

                // The character table is rebuilt first, and only then is the CHARA_DB version
                // updated.
                DataBaseChara.createFromDB(ret.character_master);

                DataBaseManager.updateVersion(LocalSaveData.master_version, DataBaseManager.DB_TYPE.CHARA_DB);
            }),
            manager.createErrorCall(delegate {
            }), dummy
        );
    }

    /// <summary>
    /// Exposes the shared static flag. Because it is static, one failed option-master load affects
    /// every reader until something sets it back to true.
    /// </summary>
    public static bool SuccessFlg { get { return NetworkThread.successFlg; } set { NetworkThread.successFlg = value; } }

    // オプションのマスターデータをリクエスト
    public static NetworkThreadObject createloadMasterOpThread(MenuScene manager, bool dummy = true)
    {
        // Option-part master loader. Unlike the other master loaders, it treats an empty response
        // as a failure.
        return new NetworkThreadObject(
            () =>
            {
                if (!DataBaseManager.isLoad_Master(LocalSaveData.master_version, DataBaseManager.DB_TYPE.OP_DB))
                {
                    return null;
                }

                get_all_master_option_part_Q obj = new get_all_master_option_part_Q();

                obj.dummy = 1;
                return obj;
            },
            manager.createSuccessCall(delegate (GssProtocolBase r)
            {
                if (r == null) { return; }

                //Qを拾った時にオプションマスタ未追加だと空っぽのＲが返ってくるので、成功して空の時はエラーとして再度Ｑを投げる
                get_all_master_option_part_R ret = (get_all_master_option_part_R)r;
                // Count() comes from System.Linq, so this works whatever collection type
                // option_part_master is.
                if (ret.option_part_master.Count() == 0)
                {
                    // Builds a fresh error handler through the manager so the empty response goes
                    // down the normal error path.
                    NetworkThreadObject.connectError errorFunc = manager.createErrorCall(delegate
                    {
                    });
                    // Reports an ElseError with a server-communication error message and code -1.
                    // It passes the element at index 0 of MenuScene.m_instance.ntObjects, not the
                    // thread object created by this factory.
                    errorFunc(NetworkThreadObject.ErrorType.ElseError, "サーバーへの通信エラーが発生しました。", -1, string.Empty, MenuScene.m_instance.ntObjects[0]);

                    // Clears the shared success flag before returning, so
                    // DataBaseManager.updateVersion is never reached and OP_DB keeps its old
                    // version.
                    NetworkThread.successFlg = false;
                    return;
                }

                // Any exception from building the option-part table is printed and then rethrown.
                try
                {
                    DataBaseOptionParts.createFromDB(ret.option_part_master);
                }
                catch (Exception e)
                {
                    ZenleVo.PsUtility.PrintStackTrace(e);
                    // A bare throw rethrows the original exception with its stack trace intact and
                    // also skips the version update below.
                    throw;
                }

                // Reached only when the response was non-empty and the table was built without an
                // exception.
                DataBaseManager.updateVersion(LocalSaveData.master_version, DataBaseManager.DB_TYPE.OP_DB);
            }),
            manager.createErrorCall(delegate
            {
            }), dummy
        );
    }

    /// <summary>　スキルデータをリクエスト </summary>
    public static NetworkThreadObject createloadMasterSkillThread(MenuScene manager, bool dummy = true)
    {
        return new NetworkThreadObject(
            () =>
            {
                // Skill master loader, gated on SKILL_DB.
                if (!DataBaseManager.isLoad_Master(LocalSaveData.master_version, DataBaseManager.DB_TYPE.SKILL_DB))
                {
                    return null;
                }

                get_all_master_skill_Q obj = new get_all_master_skill_Q();

                obj.dummy = 1;
                return obj;
            },
            manager.createSuccessCall(delegate (GssProtocolBase r)
            {
                if (r == null) { return; }

                get_all_master_skill_R ret = (get_all_master_skill_R)r;

                // Skill data goes through SkillDatabase.createDataBase rather than a createFromDB
                // method. The version is recorded afterwards.
                SkillDatabase.createDataBase(ret.skill_master);


                DataBaseManager.updateVersion(LocalSaveData.master_version, DataBaseManager.DB_TYPE.SKILL_DB);

            }),
            manager.createErrorCall(delegate
            {
            }), dummy
        );
    }


    /*============================================================================*/
    /*!
	===============================================================================
	@fn			createloadMasterItemThread

	@brief		Itemをロード

	@param[in]	in_manager：Manager

	@retval	スレッドオブジェクト
	===============================================================================
	*/
    public static NetworkThreadObject createloadMasterItemThread(MenuScene manager, bool dummy = true)
    {
        return new NetworkThreadObject(
            () =>
            {

                // Item master loader, gated on ITEM_DB like the other master loaders.
                if (!DataBaseManager.isLoad_Master(LocalSaveData.master_version, DataBaseManager.DB_TYPE.ITEM_DB))
                {
                    return null;
                }

                get_all_master_item_Q obj = new get_all_master_item_Q();

                obj.dummy = 1;
                return obj;
            },
            manager.createSuccessCall(delegate (GssProtocolBase r)
            {
                if (r == null) { return; }

                get_all_master_item_R ret = (get_all_master_item_R)r;

                // Clearing first makes the response replace the list instead of appending to it.
                // Any entries left from an earlier load are dropped.
                DataBaseItem.m_itemInfoList.Clear();

                // Adds exactly ret.num converted entries, so with ret.num 0 the item list ends up
                // empty but the version is still updated.
                for (int i = 0; i < ret.num; i++)
                {
                    DataBaseItem.m_itemInfoList.Add(DataBaseItem.ItemInfo.createObject(ret.item_master[i]));
                }

                // ITEM_DB is marked with the current master version after the list is repopulated.
                DataBaseManager.updateVersion(LocalSaveData.master_version, DataBaseManager.DB_TYPE.ITEM_DB);

            }),
            manager.createErrorCall(delegate
            {
            }), dummy
        );
    }

    /*============================================================================*/
    /*!
	===============================================================================
	@fn		createTimeThread

	@brief	時刻ロード

	@param[in]	in_manager：Manager

	@retval	スレッドオブジェクト
	===============================================================================
	*/
    public static NetworkThreadObject createTimeThread(MenuScene manager, bool dummy = true, NetworkCommon.EndCallback callback = null)
    {
        // Fetches server time and stores it in the user data. An optional callback reports
        // success.
        return new NetworkThreadObject
        (
            () =>
            {
                get_time_Q obj = new get_time_Q();
                obj.user_id = LocalSaveData.getUserID();

                return obj;

            },
            manager.createSuccessCall(delegate (GssProtocolBase r) {
                // With no response, the local device clock is used instead of server time.
                if (r == null)
                {
                    // This fallback path returns without invoking callback, so callers are only
                    // notified when server time was received.
                    System.DateTime t = System.DateTime.Now;
                    GlobalDatas.m_userdata.updateMathTime(t);
                    return;
                }

                get_time_R ret = (get_time_R)r;

                // The raw time value is converted by GameParameter.createTime before it is stored.
                System.DateTime time = GameParameter.createTime(ret.time);

                GlobalDatas.m_userdata.updateMathTime(time);

                // Called only after the time has been stored, so the callback sees the updated
                // value.
                if (callback != null) { callback(NetworkCommon.STATE.SUCCESS); }

            }),
            manager.createErrorCall(delegate {
            }), dummy
        );
    }

    /*============================================================================*/
    /*!
	===============================================================================
	@fn		createLoadMSThread

	@brief	機体アップ用データロード

	@param[in]	in_manager：Manager

	@retval	スレッドオブジェクト
	===============================================================================
	*/
    public static NetworkThreadObject createLoadMSThread(MenuScene manager, bool dummy = true)
    {
        // Requests the player's full unit list without an ID filter and hands the response to
        // GlobalDatas.m_userdata.createDataToServer.
        return new NetworkThreadObject
        (
            () =>
            {
                load_unit_list_Q obj = new load_unit_list_Q();
                obj.user_id = LocalSaveData.getUserID();

                return obj;

            },
            manager.createSuccessCall(delegate (GssProtocolBase r) {

                // The null check sits inside the try. Any exception from the cast or the data
                // import is printed and goes no further than this handler.
                try
                {
                    if (r == null) { return; }

                    load_unit_list_R ret = (load_unit_list_R)r;

                    // Passes the whole unit list response. The overload of createDataToServer is
                    // chosen by the response type.
                    GlobalDatas.m_userdata.createDataToServer(ret);
                }
                catch (Exception e)
                {
                    PsUtility.PrintStackTrace(e);
                }
            }),
            manager.createErrorCall(delegate {
            }), dummy
        );
    }

    /*============================================================================*/
    /*!
	===============================================================================
	@fn		createLoadWSThread

	@brief	戦艦アップ用データロード

	@param[in]	in_manager：Manager

	@retval	スレッドオブジェクト
	===============================================================================
	*/
    public static NetworkThreadObject createLoadWSThread(MenuScene manager, bool dummy = true)
    {
        // Ship counterpart of createLoadMSThread: it requests the full ship list for the stored
        // user ID.
        return new NetworkThreadObject
        (
            () =>
            {
                load_ship_list_Q obj = new load_ship_list_Q();
                obj.user_id = LocalSaveData.getUserID();

                return obj;

            },
            manager.createSuccessCall(delegate (GssProtocolBase r) {

                try
                {
                    if (r == null) { return; }

                    load_ship_list_R ret = (load_ship_list_R)r;

                    // Failures during the import are caught below and printed rather than
                    // propagated.
                    GlobalDatas.m_userdata.createDataToServer(ret);
                }
                catch (Exception e)
                {
                    PsUtility.PrintStackTrace(e);
                }
            }),
            manager.createErrorCall(delegate {
            }), dummy
        );
    }

    /*============================================================================*/
    /*!
	===============================================================================
	@fn		createLoadCharaThread

	@brief	キャラクター着替え用データロード

	@param[in]	in_manager：Manager

	@retval	スレッドオブジェクト
	===============================================================================
	*/
    public static NetworkThreadObject createLoadCharaThread(MenuScene manager, bool dummy = true)
    {
        // The character loader called with only a manager reaches this overload. A call with a
        // manager and a bool binds to the params overload in its expanded form is less preferred,
        // so C# picks this normal-form overload.
        return new NetworkThreadObject
        (
            () =>
            {
                load_character_list_Q obj = new load_character_list_Q();
                obj.user_id = LocalSaveData.getUserID();

                return obj;

            },
            manager.createSuccessCall(delegate (GssProtocolBase r) {

                try
                {
                    if (r == null) { return; }

                    load_character_list_R ret = (load_character_list_R)r;

                    GlobalDatas.m_userdata.createDataToServer(ret);
                }
                catch (Exception e)
                {
                    PsUtility.PrintStackTrace(e);
                }
            }),
            manager.createErrorCall(delegate {
            }), dummy
        );
    }

    /*============================================================================*/
    /*!
	===============================================================================
	@fn		createLoadOpThread

	@brief	オプションパーツ用データロード

	@param[in]	in_manager：Manager

	@retval	スレッドオブジェクト
	===============================================================================
	*/
    public static NetworkThreadObject createLoadOpThread(MenuScene manager, bool dummy = true)
    {
        // As with the character loaders, a call with a manager and a bool resolves to this
        // overload rather than the params version, because C# prefers a normal-form match over an
        // expanded one.
        return new NetworkThreadObject
        (
            () =>
            {
                load_option_part_list_Q obj = new load_option_part_list_Q();
                obj.user_id = LocalSaveData.getUserID();

                return obj;

            },
            manager.createSuccessCall(delegate (GssProtocolBase r) {

                try
                {
                    if (r == null) { return; }

                    load_option_part_list_R ret = (load_option_part_list_R)r;

                    GlobalDatas.m_userdata.createDataToServer(ret);
                }
                catch (Exception e)
                {
                    PsUtility.PrintStackTrace(e);
                }
            }),
            manager.createErrorCall(delegate {
            }), dummy
        );
    }

    /*============================================================================*/
    /*!
	===============================================================================
	@fn		createLoadSaveDataThread

	@brief	提督データロード

	@param[in]	in_manager：Manager

	@retval	スレッドオブジェクト
	===============================================================================
	*/
    public static NetworkThreadObject createLoadSaveDataThread(MenuScene manager, bool dummy = true)
    {
        // Loads the player's save data for the stored user ID.
        return new NetworkThreadObject
        (
            () =>
            {
                load_save_data_Q obj = new load_save_data_Q();
                obj.user_id = LocalSaveData.getUserID();

                return obj;

            },
            manager.createSuccessCall(delegate (GssProtocolBase r) {

                try
                {
                    if (r == null) { return; }

                    load_save_data_R ret = (load_save_data_R)r;

                    // Only the first element of save_data is imported. An empty array throws
                    // IndexOutOfRangeException, which the catch below prints.
                    GlobalDatas.m_userdata.createDataToServer(ret.save_data[0]);
                }
                catch (Exception e)
                {
                    PsUtility.PrintStackTrace(e);
                }
            }),
            manager.createErrorCall(delegate {
            }), dummy
        );
    }

    /*============================================================================*/
    /*!
	===============================================================================
	@fn		createLoadSaveDataV3Thread

	@brief	提督データロード

	@param[in]	in_manager：Manager

	@retval	スレッドオブジェクト
	===============================================================================
	*/
    public static NetworkThreadObject createLoadSaveDataV3Thread(MenuScene manager, bool dummy = true)
    {
        // Loads the third-version player data. Its result depends on the isVer3Close flag set by
        // createCheckMaintenanceThread.
        return new NetworkThreadObject
        (
            () =>
            {
                // The flag is read when the request is built, so the maintenance check's success
                // handler must have run first for the current server mode to apply.
                if (IResSceneManager.m_instance.isVer3Close == true)
                {
                    // While closed, the V3 user data is replaced by a fresh empty UserData_V3 and
                    // no request object is returned.
                    GlobalDatas_V3.m_userdata = new UserData_V3();
                    return null;
                }

                v3_load_player_list_ace_Q obj = new v3_load_player_list_ace_Q();
                obj.user_id = LocalSaveData.getUserID();

                return obj;

            },
            manager.createSuccessCall(delegate (GssProtocolBase r) {

                if (r == null) { return; }

                v3_load_player_list_ace_R ret = (v3_load_player_list_ace_R)r;

                // Only the first entry of player_save_data is imported into the V3 user data.
                GlobalDatas_V3.m_userdata.createDataToServer(ret.player_save_data[0]);

            }),
            manager.createErrorCall(delegate {
            }), false
        );
    }

    /*============================================================================*/
    /*!
	===============================================================================
	@fn		createCheckMaintenanceThread

	@brief	
	@param	in_manager：Manager

	@retval	スレッドオブジェクト
	===============================================================================
	*/
    public static NetworkThreadObject createCheckMaintenanceThread(MenuScene manager, bool dummy = true)
    {
        // Queries the server's maintenance mode and maps it onto two flags on
        // IResSceneManager.m_instance.
        return new NetworkThreadObject
        (
            () =>
            {
                v3_get_maintenance_Q obj = new v3_get_maintenance_Q();
                return obj;

            },
            manager.createSuccessCall(delegate (GssProtocolBase r)
            {
                v3_get_maintenance_R ret = (v3_get_maintenance_R)r;
                
                // Each recognised mode sets both flags together, so they never disagree after a
                // known mode: open sets both false, maintenance sets only isVer3Maintenance, and
                // beta_closed sets only isVer3Close.
                switch (ret.mode)
                {
                    case "open":
                        IResSceneManager.m_instance.isVer3Maintenance = false;
                        IResSceneManager.m_instance.isVer3Close = false;
                        break;
                    case "maintenance":
                        IResSceneManager.m_instance.isVer3Maintenance = true;
                        IResSceneManager.m_instance.isVer3Close = false;
                        break;
                    case "beta_closed":
                        IResSceneManager.m_instance.isVer3Maintenance = false;
                        IResSceneManager.m_instance.isVer3Close = true;
                        break;
                    // An unrecognised mode string leaves both flags exactly as they were.
                    default:
                        break;
                }
            }),
            manager.createErrorCall(delegate {
            }), false
            );
    }

    /// <summary>
    /// Builds a thread object whose request lambda produces no request and that reports its outcome
    /// as a bool through the optional callback.
    /// </summary>
    public static NetworkThreadObject createDummeyThread(MenuScene manager, NetworkCommon.SetCallback<bool> callback = null)
    {
        return new NetworkThreadObject(
            () =>
            {
                // Returns null instead of a request object, so only the wrapped success or error
                // handler gives this thread object its effect.
                return null;
            },
            manager.createSuccessCall(delegate (GssProtocolBase r) {
                // The callback receives true from the success path and false from the error path.
                // A null callback makes both handlers do nothing.
                if (callback != null) { callback(true); }
            }),
            manager.createErrorCall(delegate {
                if (callback != null) { callback(false); }
            }), true, 5
        );
    }
}
