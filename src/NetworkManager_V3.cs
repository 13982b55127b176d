/*
 * Queues server requests for the V3 screens, runs them one at a time from Update, and builds each
 * request together with its success and error handlers. Each factory pairs a builder that fills a
 * protocol query with a success handler. The success handler writes the answer into shared static
 * data such as GlobalDatas, GlobalDatas_V3, BattleData_V3, the DataBase tables and the save data.
 * The error handler comes from createErrorCall and halts the queue. A ticket from
 * createGetTicketThread is held in m_ticketID and read by the write requests, which clear it on
 * success, so a ticket request has to finish ahead of each of them. The shortcut hour is passed
 * the same way, from the GP check to the shortcut request.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;

/// <summary>
/// 通信管理 (V3)
/// The V3 screens add NetworkThreadObjects to networkThreadObjectList and call StartConnet; Update
/// runs them one at a time in list order. A finished request leaves the list; after an error the
/// request stays at the head, isError is set and the error popup offers to send it again. When
/// the list has run out the connection doors (ConnectCanvas_V3) are cleared.
/// The create*Thread factories build the requests of the V3 screens and put what comes back
/// where the screens read it.
/// </summary>
public class NetworkManager_V3 : SingletonMonoBehaviour<NetworkManager_V3>
{
    /// <summary>
    /// Run by the error handler before anything else, even for an error that is then skipped.
    /// </summary>
    public delegate void addCallback();
    /// <summary>
    /// Callback for createCallBackThread; it receives no server answer.
    /// </summary>
    public delegate void succeeCallback();

    /// <summary>
    /// Pending requests, head first. An entry stays until it finishes without error, and a null
    /// entry is dropped without being run.
    /// </summary>
    public List<NetworkThreadObject> networkThreadObjectList = new List<NetworkThreadObject>();

    /// <summary>
    /// メンテナンス中 / βテスト終了
    /// </summary>
    public bool maintenanceFlg;
    public bool betaFlg;

    /// <summary>
    /// 通信エラー中 (set by the error callback, cleared by the error popup)
    /// </summary>
    public bool isError;
    /// <summary>
    /// While true the screens ignore taps (the error popup clears it).
    /// </summary>
    public bool isTouchControl;

    /// <summary>
    /// Set together to show the error popup on the next frame.
    /// </summary>
    public bool showErrorPopup;
    /// <summary>
    /// Text of the next ordinary error popup, built by the error handler with the error code and
    /// connect string appended.
    /// </summary>
    public string errorMessage = string.Empty;
    /// <summary>
    /// Style passed to ErrorPopup_V3.SetPopup by showPopup; the ordinary error path resets it to
    /// Type2 before each popup.
    /// </summary>
    public ErrorPopup_V3.Kind errorPopupType = ErrorPopup_V3.Kind.Type2;

    /// <summary>
    /// Shown on the frame after an ordinary error, through showErrorPopup.
    /// </summary>
    [SerializeField]
    private GameObject errorPopupPrefab;
    /// <summary>
    /// Shown at once for the maintenance and beta close codes.
    /// </summary>
    [SerializeField]
    private GameObject maintenancePopupPrefab;
    /// <summary>
    /// Parent for new popups; when it is unset they stay at the scene root.
    /// </summary>
    [SerializeField]
    private Transform popupPanel;

    /// <summary>
    /// The request now running, or null between requests. Because it is kept apart from the list
    /// head, a request that stays queued after an error gets start() called again the next time the
    /// queue runs.
    /// </summary>
    private NetworkThreadObject m_current;
    /// <summary>
    /// Set by StartConnet and cleared when the list runs out or a request ends in error; Update
    /// does no queue work while it is false.
    /// </summary>
    private bool m_connect;
    /// <summary>
    /// Ticket for the next write request; it is empty when no ticket is held.
    /// </summary>
    private string m_ticketID = string.Empty;
    /// <summary>
    /// Hour count from the last shortcut GP check, sent back by createShortcutGPThread.
    /// </summary>
    private short m_shortcutHour;

    /// <summary>
    /// Server error numbers that open the maintenance popup instead of the ordinary error popup.
    /// </summary>
    private const int MAINTENANCE_ERROR = 20001;
    private const int BETA_CLOSE_ERROR = 20002;

    void Awake()
    {
        // シーンをまたいで通信を続ける (the scenes create one only when none is left)
        if (Instance != this)
        {
            // A duplicate destroys its own GameObject, so the existing instance keeps its queue
            // and its state.
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// 通信開始
    /// </summary>
    public void StartConnet()
    {
        // Only arms the queue; the first request starts on a later Update, so requests can still
        // be added to the list after this call.
        m_connect = true;
    }

    void Update()
    {
        // Handled before the m_connect check, so the popup appears even while the queue is halted
        // by the error that raised it.
        if (showErrorPopup)
        {
            showErrorPopup = false;
            showPopup(errorPopupPrefab, errorMessage);
        }
        if (!m_connect)
        {
            return;
        }

        // A new request is taken only after the previous one has finished and cleared m_current.
        if (m_current == null)
        {
            if (networkThreadObjectList.Count == 0)
            {
                m_connect = false;
                // 通信終了: the doors the screen closed open again (ClearConnect keeps them shut
                // while a screen has set IsLock).
                if (ConnectCanvas_V3.Instance != null)
                {
                    ConnectCanvas_V3.Instance.ClearConnect();
                }
                return;
            }
            // A factory that has nothing to send returns null; its slot is passed over.
            if (networkThreadObjectList[0] == null)
            {
                networkThreadObjectList.RemoveAt(0);
                // Returning here spends one frame per null slot; the next slot is looked at on the
                // following Update.
                return;
            }
            // The head is taken but stays in the list until it succeeds, so requests added while
            // it runs queue up behind it.
            m_current = networkThreadObjectList[0];
            // start() is called once for each run; later frames only poll update().
            m_current.start();
        }

        NetworkThreadObject obj = m_current;
        // update() returning false means the request is still waiting, and the same request is
        // polled on the next frame.
        if (!obj.update())
        {
            return;
        }
        m_current = null;
        // Update never clears isError. The queue stays halted until isError is cleared and
        // StartConnet is called again. If isError is still set at that point, the next request
        // that finishes halts the queue again.
        if (isError)
        {
            // 再通信待ち: the failed request stays at the head of the list.
            m_connect = false;
            return;
        }
        // The entry is removed by reference, so the request that ran is the one removed even if
        // entries were inserted ahead of it while it ran.
        networkThreadObjectList.Remove(obj);
    }

    private GameObject showPopup(GameObject prefab, string text)
    {
        // Returns null when no prefab is set, so callers check the result before calling
        // GetComponent.
        if (prefab == null)
        {
            return null;
        }
        GameObject popup = Instantiate(prefab);
        if (popupPanel != null)
        {
            popup.transform.SetParent(popupPanel);
        }
        // SetParent keeps the world transform, so the local scale is reset to one afterwards.
        popup.transform.localScale = Vector3.one;
        // A prefab without ErrorPopup_V3 is shown as it is, without the text.
        ErrorPopup_V3 errorPopup = popup.GetComponent<ErrorPopup_V3>();
        if (errorPopup != null)
        {
            errorPopup.SetPopup(errorPopupType, text, null);
        }
        return popup;
    }

    /// <summary>
    /// 成功時コールバック作成
    /// </summary>
    public NetworkThreadObject.connectSuccess createSuccessCall(NetworkThreadObject.connectSuccess suc)
    {
        // The wrapper lets a factory pass null, in which case the success step does nothing.
        return (GssProtocolBase r) =>
        {
            if (suc != null)
            {
                suc(r);
            }
        };
    }

    /// <summary>
    /// エラー時コールバック作成
    /// The request stays queued and the error popup shows the message; errors listed in the
    /// request's m_skipErrorNumber only reach add.
    /// </summary>
    public NetworkThreadObject.connectError createErrorCall(addCallback add)
    {
        return (NetworkThreadObject.ErrorType type, string message, int number, string connect_string, NetworkThreadObject state) =>
        {
            if (add != null)
            {
                // add runs before the skip check, so cleanup such as DeleteTicketID in
                // createGetTicketThread also happens for skipped errors.
                add();
            }
            // A skipped error does not set isError, so Update removes the request as if it had
            // succeeded.
            if (state != null && state.m_isSkip)
            {
                return;
            }

            // Set before either popup, so Update halts the queue when this request finishes.
            isError = true;
            // Example: 20002 sets both maintenanceFlg and betaFlg, while 20001 sets maintenanceFlg
            // and clears betaFlg.
            if (number == MAINTENANCE_ERROR || number == BETA_CLOSE_ERROR)
            {
                maintenanceFlg = true;
                betaFlg = (number == BETA_CLOSE_ERROR);
                // This popup is shown from here rather than through showErrorPopup, and
                // errorMessage is left unchanged.
                GameObject popup = showPopup(maintenancePopupPrefab, message);
                MaintenancePopup_V3 maintenance = (popup != null) ? popup.GetComponent<MaintenancePopup_V3>() : null;
                if (maintenance != null)
                {
                    // The code and connect string go into their own text fields rather than into
                    // the message.
                    maintenance.codeText.text = number.ToString();
                    maintenance.qNameText.text = connect_string;
                }
                return;
            }

            // A timeout replaces even a message from the server with the fixed resend text.
            if (type == NetworkThreadObject.ErrorType.TimeOutError || string.IsNullOrEmpty(message))
            {
                message = "サーバーへの通信エラーが発生しました。\n再度通信を行いますか？\n(電波の良い場所で、再度通信を行ってください。)";
            }
            // Example: message "X", number 500 and connect string "q" give "X", a line break, then
            // "エラーコード[500] q".
            errorMessage = string.Format("{0}\nエラーコード[{1}] {2}", message, number, connect_string);
            // The request's own m_message, when it is set, goes on a last line.
            if (state != null && !string.IsNullOrEmpty(state.m_message))
            {
                errorMessage += "\n" + state.m_message;
            }
            errorPopupType = ErrorPopup_V3.Kind.Type2;
            // This only raises the flag; Update shows the popup the next time it runs.
            showErrorPopup = true;
        };
    }

    /// <summary>
    /// チケットID
    /// </summary>
    public string GetTicketID()
    {
        // Read by the write requests when their builders run, so the ticket request has to finish
        // first.
        return m_ticketID;
    }

    public void DeleteTicketID()
    {
        // Called by each shown write request on success and by the ticket request on error, so
        // each of those writes uses a ticket only once.
        m_ticketID = string.Empty;
    }

    /// <summary>
    /// 認証チケット取得
    /// </summary>
    public NetworkThreadObject createGetTicketThread(bool dummy, bool totop = false, string text = "")
    {
        // The term ID is read when the factory is called, but the user ID is read only when the
        // builder runs.
        string t = LocalSaveData.getTermID();
        return new NetworkThreadObject(() =>
        {
            ticket_Q q = new ticket_Q();
            q.user_id = LocalSaveData.getUserID();
            // Same term_id layouts as LocalSaveData.createGetTicketThread.
            string term = "YOUR_TERM_SALT";
            // One of two layouts is picked at random for each request: "1", then three characters
            // of term, then t; or "2", then t, then the same three characters.
            if (GameParameter.getRandum(2) == 0)
            {
                q.term_id = "1" + term.ToCharArray()[11] + term.ToCharArray()[7] + term.ToCharArray()[4] + t;
            }
            else
            {
                q.term_id = "2" + t + term.ToCharArray()[11] + term.ToCharArray()[7] + term.ToCharArray()[4];
            }
            return q;
        },
        createSuccessCall((GssProtocolBase r) =>
        {
            if (r == null) { return; }
            // The new ticket replaces any ticket already held.
            m_ticketID = ((ticket_R)r).ticket_id;
        }),
        createErrorCall(() =>
        {
            // A failed ticket request leaves no old ticket behind for the writes queued after it.
            DeleteTicketID();
        }), dummy, 200, 0, totop, text);
    }

    /// <summary>
    /// 通信を伴わないコールバック (runs when the requests before it are done)
    /// </summary>
    public NetworkThreadObject createCallBackThread(succeeCallback callback)
    {
        // The builder returns null, so no query is built, and the success handler ignores r and
        // runs callback.
        return new NetworkThreadObject(() => null,
            createSuccessCall((GssProtocolBase r) =>
            {
                if (callback != null) { callback(); }
            }),
            createErrorCall(() => { }), true, 0);
    }

    /// <summary>
    /// アプリデータ（マスター）リビジョン確認
    /// </summary>
    public NetworkThreadObject createAppDataCheckThread(bool dummy)
    {
        return new NetworkThreadObject(() =>
        {
            v3_get_app_data_check_Q obj = new v3_get_app_data_check_Q();
            obj.dummy = 1;
            return obj;
        },
        createSuccessCall((GssProtocolBase r) =>
        {
            if (r == null) { return; }
            // The V3 master factories compare against master_revision when their builders run, so
            // this request has to finish before they start.
            LocalSaveData_V3.master_revision = ((v3_get_app_data_check_R)r).revision.ToString();
        }),
        createErrorCall(() => { }), dummy);
    }

    /// <summary>
    /// マスターバージョン確認
    /// </summary>
    public NetworkThreadObject createMasterVersionThread(bool dummy)
    {
        return new NetworkThreadObject(() =>
        {
            data_version_check_Q obj = new data_version_check_Q();
            obj.current_version = LocalSaveData.master_version;
            return obj;
        },
        createSuccessCall((GssProtocolBase r) =>
        {
            if (r == null) { return; }
            data_version_check_R ret = (data_version_check_R)r;
            // The stored version only moves forward, as in NetworkThread.createMasterVersionThread.
            if (int.Parse(LocalSaveData.master_version) < int.Parse(ret.latest_version))
            {
                // Example: stored "12" with latest "15" stores "15", while latest "10" keeps "12".
                // If either value is not a number, int.Parse throws.
                LocalSaveData.master_version = ret.latest_version;
            }
        }),
        createErrorCall(() => { }), dummy);
    }

    /// <summary>
    /// ユーザー情報ロード
    /// </summary>
    public NetworkThreadObject createLoadUserInfoThread(bool dummy)
    {
        return new NetworkThreadObject(() =>
        {
            load_user_info_Q obj = new load_user_info_Q();
            obj.user_id = LocalSaveData.getUserID();
            return obj;
        },
        createSuccessCall((GssProtocolBase r) =>
        {
            if (r == null) { return; }
            // The whole answer goes to loadUserData, which refreshes the user data in GlobalDatas.
            GlobalDatas.m_userdata.loadUserData((load_user_info_R)r);
        }),
        createErrorCall(() => { }), dummy);
    }

    /// <summary>
    /// 拠点トップ用ユーザー情報ロード (the same request as createLoadUserInfoThread)
    /// </summary>
    public NetworkThreadObject createBaseTopLoadUserInfoThread(bool dummy)
    {
        return createLoadUserInfoThread(dummy);
    }

    /// <summary>
    /// V3ユーザーデータ（BP、作成数、解体数）
    /// </summary>
    public NetworkThreadObject CreateV3UserData(bool dummy)
    {
        return new NetworkThreadObject(() =>
        {
            v3_user_data_Q obj = new v3_user_data_Q();
            obj.user_id = LocalSaveData.getUserID();
            // This request also sends the term ID, and its answer fills GlobalDatas_V3 rather than
            // GlobalDatas.
            obj.term_id = LocalSaveData.getTermID();
            return obj;
        },
        createSuccessCall((GssProtocolBase r) =>
        {
            if (r == null) { return; }
            GlobalDatas_V3.m_userdata.createDataToServer((v3_user_data_R)r);
        }),
        createErrorCall(() => { }), dummy);
    }

    /// <summary>
    /// 提督データロード
    /// </summary>
    public NetworkThreadObject createLoadSaveDataThread(bool dummy = true)
    {
        return new NetworkThreadObject(() =>
        {
            load_save_data_Q obj = new load_save_data_Q();
            obj.user_id = LocalSaveData.getUserID();
            return obj;
        },
        createSuccessCall((GssProtocolBase r) =>
        {
            if (r == null) { return; }
            // Only the first entry of save_data is used, so the answer has to hold at least one.
            GlobalDatas.m_userdata.createDataToServer(((load_save_data_R)r).save_data[0]);
        }),
        createErrorCall(() => { }), dummy);
    }

    /// <summary>
    /// V3プレイヤーデータロード
    /// </summary>
    public NetworkThreadObject createLoadPlayerListThread(bool dummy)
    {
        return new NetworkThreadObject(() =>
        {
            v3_load_player_list_ace_Q obj = new v3_load_player_list_ace_Q();
            obj.user_id = LocalSaveData.getUserID();
            return obj;
        },
        createSuccessCall((GssProtocolBase r) =>
        {
            if (r == null) { return; }
            // As with the save data, only the first entry of player_save_data is used.
            GlobalDatas_V3.m_userdata.createDataToServer(((v3_load_player_list_ace_R)r).player_save_data[0]);
        }),
        createErrorCall(() => { }), dummy);
    }

    /// <summary>
    /// エース機体リストロード
    /// </summary>
    public NetworkThreadObject createloadAceUnitListThread(bool dummy)
    {
        return new NetworkThreadObject(() =>
        {
            v3_load_unit_list_ace_Q obj = new v3_load_unit_list_ace_Q();
            obj.user_id = LocalSaveData.getUserID();
            return obj;
        },
        createSuccessCall((GssProtocolBase r) =>
        {
            if (r == null) { return; }
            // The ace lists go to GlobalDatas_V3, and the V2 unit and character lists below go to
            // GlobalDatas.
            GlobalDatas_V3.m_userdata.createDataToServer((v3_load_unit_list_ace_R)r);
        }),
        createErrorCall(() => { }), dummy);
    }

    /// <summary>
    /// エースキャラクターリストロード
    /// </summary>
    public NetworkThreadObject createloadAceCharacterListThread(bool dummy)
    {
        return new NetworkThreadObject(() =>
        {
            v3_load_character_list_ace_Q obj = new v3_load_character_list_ace_Q();
            obj.user_id = LocalSaveData.getUserID();
            return obj;
        },
        createSuccessCall((GssProtocolBase r) =>
        {
            if (r == null) { return; }
            GlobalDatas_V3.m_userdata.createDataToServer((v3_load_character_list_ace_R)r);
        }),
        createErrorCall(() => { }), dummy);
    }

    /// <summary>
    /// 機体リストロード (V2)
    /// </summary>
    public NetworkThreadObject createloadUnitListThread(bool dummy)
    {
        return new NetworkThreadObject(() =>
        {
            load_unit_list_Q obj = new load_unit_list_Q();
            obj.user_id = LocalSaveData.getUserID();
            return obj;
        },
        createSuccessCall((GssProtocolBase r) =>
        {
            if (r == null) { return; }
            GlobalDatas.m_userdata.createDataToServer((load_unit_list_R)r);
        }),
        createErrorCall(() => { }), dummy);
    }

    /// <summary>
    /// キャラクターリストロード (V2)
    /// </summary>
    public NetworkThreadObject createloadCharcterListThread(bool dummy)
    {
        return new NetworkThreadObject(() =>
        {
            load_character_list_Q obj = new load_character_list_Q();
            obj.user_id = LocalSaveData.getUserID();
            return obj;
        },
        createSuccessCall((GssProtocolBase r) =>
        {
            if (r == null) { return; }
            GlobalDatas.m_userdata.createDataToServer((load_character_list_R)r);
        }),
        createErrorCall(() => { }), dummy);
    }

    /// <summary>
    /// V3アイテムリストロード
    /// </summary>
    public NetworkThreadObject createV3LoadItemListThread(bool dummy)
    {
        return new NetworkThreadObject(() =>
        {
            v3_load_all_item_list_Q obj = new v3_load_all_item_list_Q();
            obj.user_id = LocalSaveData.getUserID();
            return obj;
        },
        createSuccessCall((GssProtocolBase r) =>
        {
            if (r == null) { return; }
            GlobalDatas_V3.m_userdata.createDataToServer((v3_load_all_item_list_R)r);
        }),
        createErrorCall(() => { }), dummy);
    }

    /// <summary>
    /// 部隊ロード (EditSceneManager_V3 reads it from GlobalDatas_V3.m_load_force_temp)
    /// </summary>
    public NetworkThreadObject createLoadForceThread(bool dummy)
    {
        return new NetworkThreadObject(() =>
        {
            v3_load_force_ace_Q obj = new v3_load_force_ace_Q();
            obj.user_id = LocalSaveData.getUserID();
            return obj;
        },
        createSuccessCall((GssProtocolBase r) =>
        {
            if (r == null) { return; }
            // The answer is stored whole; this request does not parse it.
            GlobalDatas_V3.m_load_force_temp = (v3_load_force_ace_R)r;
        }),
        createErrorCall(() => { }), dummy);
    }

    /// <summary>
    /// GP取得
    /// </summary>
    public NetworkThreadObject createGetGpThread(bool dummy)
    {
        return new NetworkThreadObject(() =>
        {
            get_gp_Q obj = new get_gp_Q();
            obj.user_id = LocalSaveData.getUserID();
            obj.term_id = LocalSaveData.getTermID();
            return obj;
        },
        createSuccessCall((GssProtocolBase r) =>
        {
            if (r == null) { return; }
            // The GP from the server replaces the local money value.
            GlobalDatas.m_userdata.m_money = ((get_gp_R)r).gp;
        }),
        createErrorCall(() => { }), dummy);
    }

    /// <summary>
    /// シナリオマスター
    /// </summary>
    public NetworkThreadObject createGetAllScenarioInfoMasterThread(bool dummy)
    {
        return new NetworkThreadObject(() =>
        {
            v3_get_all_master_scenario_info_Q obj = new v3_get_all_master_scenario_info_Q();
            obj.user_id = LocalSaveData.getUserID();
            return obj;
        },
        createSuccessCall((GssProtocolBase r) =>
        {
            if (r == null) { return; }
            v3_get_all_master_scenario_info_R ret = (v3_get_all_master_scenario_info_R)r;
            // A new list replaces the old one on each load, so entries never pile up. The loop
            // follows ret.num, so scenario_info_master has to hold at least that many entries.
            ScenarioData_V3.MasterScenarioInfoList = new List<ScenarioInfoBaseParam_V3>();
            for (int i = 0; i < ret.num; i++)
            {
                ScenarioData_V3.MasterScenarioInfoList.Add(new ScenarioInfoBaseParam_V3(ret.scenario_info_master[i]));
            }
        }),
        createErrorCall(() => { }), dummy);
    }

    /// <summary>
    /// シナリオ進行状況
    /// </summary>
    public NetworkThreadObject CreateLoadAllScenerioStateThread(bool dummy)
    {
        return new NetworkThreadObject(() =>
        {
            v3_load_all_scenario_state_Q obj = new v3_load_all_scenario_state_Q();
            obj.user_id = LocalSaveData.getUserID();
            return obj;
        },
        createSuccessCall((GssProtocolBase r) =>
        {
            if (r == null) { return; }
            v3_load_all_scenario_state_R ret = (v3_load_all_scenario_state_R)r;
            // Rebuilt from scratch each time, with one ScenarioSaveData_V3 for each of the first
            // ret.num entries of scenario_save_array.
            ScenarioData_V3.ScenarioStateInfoList = new List<ScenarioSaveData_V3>();
            for (int i = 0; i < ret.num; i++)
            {
                ScenarioSaveData_V3 data = new ScenarioSaveData_V3();
                data.id = ret.scenario_save_array[i].scenario_id;
                data.scenarioFreeFlag = ret.scenario_save_array[i].scenario_free_flag;
                data.ScenarioCommandIdNum = ret.scenario_save_array[i].scenario_command_id_num;
                data.ScenarioCommandIdArray = ret.scenario_save_array[i].scenario_command_id_array;
                ScenarioData_V3.ScenarioStateInfoList.Add(data);
            }
        }),
        createErrorCall(() => { }), dummy);
    }

    /// <summary>
    /// シナリオコマンド (ScenarioData_V3.selectedInfo のシナリオ)
    /// </summary>
    public NetworkThreadObject createGetScenarioCommandThread(bool dummy)
    {
        return new NetworkThreadObject(() =>
        {
            v3_get_scenario_command_data_Q obj = new v3_get_scenario_command_data_Q();
            // With no scenario selected, the query goes out with an empty id.
            obj.appli_scenario_id = (ScenarioData_V3.selectedInfo != null) ? ScenarioData_V3.selectedInfo.id : string.Empty;
            return obj;
        },
        createSuccessCall((GssProtocolBase r) =>
        {
            if (r == null) { return; }
            // the battle's missions (Command_mission) read them from BattleData_V3
            v3_get_scenario_command_data_R ret = (v3_get_scenario_command_data_R)r;
            BattleData_V3.Instance.scenario_command_num = (byte)ret.num;
            BattleData_V3.Instance.scenario_command_data = ret.scenario_command_data;
        }),
        createErrorCall(() => { }), dummy);
    }

    /// <summary>
    /// 開発データ
    /// </summary>
    public NetworkThreadObject createGetCreateDataAceThread(bool dummy)
    {
        return new NetworkThreadObject(() =>
        {
            v3_get_create_data_ace_Q obj = new v3_get_create_data_ace_Q();
            obj.user_id = LocalSaveData.getUserID();
            return obj;
        },
        createSuccessCall((GssProtocolBase r) => { }),
        createErrorCall(() => { }), dummy);
    }

    /// <summary>
    /// 武装アニメーションマスター (the ace units of the sortie squads; the battle reads the
    /// answer from BattleData_V3)
    /// </summary>
    public NetworkThreadObject createGetMasterWeaponAnimThread(bool dummy)
    {
        return new NetworkThreadObject(() =>
        {
            List<string> ids = new List<string>();
            // Example: sortie flags true, false, true ask for the ace units of squads 0 and 2,
            // with num 2. The flags are read when the builder runs.
            for (int i = 0; i < GlobalDatas_V3.m_userdata.m_sortie_flag.Count; i++)
            {
                if (GlobalDatas_V3.m_userdata.m_sortie_flag[i])
                {
                    ids.Add(GlobalDatas_V3.m_userdata.searchForceIndexAceUnitSaveData((byte)i).id.ToString());
                }
            }
            v3_get_master_weapon_animation_Q obj = new v3_get_master_weapon_animation_Q();
            obj.num = ids.Count;
            obj.id_array = ids.ToArray();
            return obj;
        },
        createSuccessCall((GssProtocolBase r) =>
        {
            if (r == null) { return; }
            BattleData_V3.Instance.weapon_animation = ((v3_get_master_weapon_animation_R)r).special_weapon_master;
        }),
        createErrorCall(() => { }), dummy);
    }

    /// <summary>
    /// シナリオ終了: the battle's result that BattleSceneV3Main.nextScene wrote into BattleData_V3
    /// (clear 0 for a lost battle).
    /// </summary>
    public NetworkThreadObject createScenarioEndThread(bool dummy)
    {
        return new NetworkThreadObject(() =>
        {
            BattleData_V3 data = BattleData_V3.Instance;
            v3_scenario_end_Q obj = new v3_scenario_end_Q();
            obj.user_id = LocalSaveData.getUserID();
            obj.ticket_id = GetTicketID();
            // These values are read from BattleData_V3 when the builder runs, so they have to be
            // written before this request starts.
            obj.clear = data.clear;
            obj.scenario_id = data.scenario_id;
            obj.lost_item_num = data.lost_item_num;
            obj.lost_item_id = data.lost_item_id;
            // A null item_id leaves the query's own default in place.
            if (data.item_id != null)
            {
                obj.item_id = data.item_id;
            }
            // force comes from the squads flagged for sortie, and force_num is its length.
            obj.force = GlobalDatas_V3.m_userdata.createForceItemID(GlobalDatas_V3.m_userdata.m_sortie_flag).force;
            obj.force_num = (byte)obj.force.Length;
            obj.time = data.time;
            obj.break_num = data.break_num;
            obj.break_time = data.break_time;
            obj.damage = data.damage;
            obj.damage_num = data.damage_num;
            obj.os_type = DeviceMemory.getTermType();
            obj.command_id_array_num = data.command_id_array_num;
            obj.command_id_array = data.command_id_array;
            obj.drop_trophy_pos_id_num = data.drop_trophy_pos_id_num;
            obj.drop_trophy_pos_id = data.drop_trophy_pos_id;
            return obj;
        },
        createSuccessCall((GssProtocolBase r) =>
        {
            // The ticket is cleared even when the answer is null; the result itself is not read
            // back.
            DeleteTicketID();
        }),
        createErrorCall(() => { }), dummy);
    }

    /// <summary>
    /// エース機体マスター
    /// </summary>
    public NetworkThreadObject createGetAllAceMasterUnitThread(bool dummy)
    {
        return new NetworkThreadObject(() =>
        {
            // When isLoad_Master returns false, the builder returns null and the r == null guard
            // keeps the stored table. When the table is loaded, updateVersion records
            // master_revision for the next check.
            if (!DataBaseManager_V3.isLoad_Master(LocalSaveData_V3.master_revision, DataBaseManager_V3.DB_TYPE.ACE_UNIT_DB))
            {
                return null;
            }
            v3_get_all_master_unit_ace_Q obj = new v3_get_all_master_unit_ace_Q();
            obj.dummy = 1;
            return obj;
        },
        createSuccessCall((GssProtocolBase r) =>
        {
            if (r == null) { return; }
            DataBaseAceUnit.createFromDB(((v3_get_all_master_unit_ace_R)r).unit_master);
            DataBaseManager_V3.updateVersion(LocalSaveData_V3.master_revision, DataBaseManager_V3.DB_TYPE.ACE_UNIT_DB);
        }),
        createErrorCall(() => { }), dummy);
    }

    /// <summary>
    /// エースキャラクターマスター
    /// </summary>
    public NetworkThreadObject createGetAllAceMasterCharacterThread(bool dummy)
    {
        return new NetworkThreadObject(() =>
        {
            if (!DataBaseManager_V3.isLoad_Master(LocalSaveData_V3.master_revision, DataBaseManager_V3.DB_TYPE.ACE_CHARA_DB))
            {
                return null;
            }
            v3_get_all_master_character_ace_Q obj = new v3_get_all_master_character_ace_Q();
            obj.num = 1;
            return obj;
        },
        createSuccessCall((GssProtocolBase r) =>
        {
            if (r == null) { return; }
            DataBaseAceChara.createFromDB(((v3_get_all_master_character_ace_R)r).character_master);
            DataBaseManager_V3.updateVersion(LocalSaveData_V3.master_revision, DataBaseManager_V3.DB_TYPE.ACE_CHARA_DB);
        }),
        createErrorCall(() => { }), dummy);
    }

    /// <summary>
    /// コアマスター
    /// </summary>
    public NetworkThreadObject createGetAllAceMasterCoreThread(bool dummy)
    {
        return new NetworkThreadObject(() =>
        {
            if (!DataBaseManager_V3.isLoad_Master(LocalSaveData_V3.master_revision, DataBaseManager_V3.DB_TYPE.V3CORE_DB))
            {
                return null;
            }
            v3_get_all_master_core_ace_Q obj = new v3_get_all_master_core_ace_Q();
            obj.num = 1;
            return obj;
        },
        createSuccessCall((GssProtocolBase r) =>
        {
            if (r == null) { return; }
            v3_get_all_master_core_ace_R ret = (v3_get_all_master_core_ace_R)r;
            // Cores are collected into a fresh list, while items below go through
            // DataBaseV3Item.clear() and addInfo.
            DataBaseV3Item.m_coreInfoList = new List<DataBaseV3Item.V3CoreInfo>();
            for (int i = 0; i < ret.num; i++)
            {
                DataBaseV3Item.m_coreInfoList.Add(DataBaseV3Item.V3CoreInfo.createObject(ret.core_master[i]));
            }
            DataBaseManager_V3.updateVersion(LocalSaveData_V3.master_revision, DataBaseManager_V3.DB_TYPE.V3CORE_DB);
        }),
        createErrorCall(() => { }), dummy);
    }

    /// <summary>
    /// V3アイテムマスター
    /// </summary>
    public NetworkThreadObject createGetAllMasterItemThread(bool dummy)
    {
        return new NetworkThreadObject(() =>
        {
            if (!DataBaseManager_V3.isLoad_Master(LocalSaveData_V3.master_revision, DataBaseManager_V3.DB_TYPE.V3ITEM_DB))
            {
                return null;
            }
            v3_get_all_master_item_Q obj = new v3_get_all_master_item_Q();
            obj.dummy = 1;
            return obj;
        },
        createSuccessCall((GssProtocolBase r) =>
        {
            if (r == null) { return; }
            v3_get_all_master_item_R ret = (v3_get_all_master_item_R)r;
            DataBaseV3Item.clear();
            for (int i = 0; i < ret.num; i++)
            {
                DataBaseV3Item.addInfo(DataBaseV3Item.V3ItemInfo.createObject(ret.item_master[i]));
            }
            DataBaseManager_V3.updateVersion(LocalSaveData_V3.master_revision, DataBaseManager_V3.DB_TYPE.V3ITEM_DB);
        }),
        createErrorCall(() => { }), dummy);
    }

    /// <summary>
    /// 専用武装マスター
    /// </summary>
    public NetworkThreadObject createGetAllAceMasterWeaponThread(bool dummy)
    {
        return new NetworkThreadObject(() =>
        {
            // There is no isLoad_Master check here, nor in the ability, deathblow and skill
            // masters below, so they are fetched on every run.
            v3_get_all_weapon_data_Q obj = new v3_get_all_weapon_data_Q();
            obj.user_id = LocalSaveData.getUserID();
            return obj;
        },
        createSuccessCall((GssProtocolBase r) =>
        {
            if (r == null) { return; }
            DataBaseAceUnit.AceUnitInfo.aceWeaponData = ((v3_get_all_weapon_data_R)r).weapon_data_ace;
        }),
        createErrorCall(() => { }), dummy);
    }

    /// <summary>
    /// 特殊効果マスター
    /// </summary>
    public NetworkThreadObject createGetAllAceMasterAbilityThread(bool dummy)
    {
        return new NetworkThreadObject(() =>
        {
            v3_get_all_ability_data_Q obj = new v3_get_all_ability_data_Q();
            obj.dummy = 1;
            return obj;
        },
        createSuccessCall((GssProtocolBase r) =>
        {
            if (r == null) { return; }
            DataBaseAceUnit.AceUnitInfo.aceAbilityData = ((v3_get_all_ability_data_R)r).ability_data;
        }),
        createErrorCall(() => { }), dummy);
    }

    /// <summary>
    /// 必殺技マスター
    /// </summary>
    public NetworkThreadObject createGetAllAceMasterSpecialThread(bool dummy)
    {
        return new NetworkThreadObject(() =>
        {
            v3_get_all_deathblow_data_Q obj = new v3_get_all_deathblow_data_Q();
            obj.dummy = 1;
            return obj;
        },
        createSuccessCall((GssProtocolBase r) =>
        {
            if (r == null) { return; }
            DataBaseAceUnit.AceUnitInfo.aceSpecialData = ((v3_get_all_deathblow_data_R)r).deathblow_data;
        }),
        createErrorCall(() => { }), dummy);
    }

    /// <summary>
    /// 常時発動スキルマスター
    /// </summary>
    public NetworkThreadObject createloadMasterPassiveSkillThread(bool dummy = true)
    {
        return new NetworkThreadObject(() =>
        {
            v3_get_all_fulltime_skill_data_Q obj = new v3_get_all_fulltime_skill_data_Q();
            obj.dummy = 1;
            return obj;
        },
        createSuccessCall((GssProtocolBase r) =>
        {
            if (r == null) { return; }
            DataBaseAceChara.SetPassiveSkillMaster(((v3_get_all_fulltime_skill_data_R)r).fulltime_skill_data);
        }),
        createErrorCall(() => { }), dummy);
    }

    /// <summary>
    /// 必殺スキルマスター
    /// </summary>
    public NetworkThreadObject createloadMasterSpecificAtkThread(bool dummy = true)
    {
        return new NetworkThreadObject(() =>
        {
            v3_get_all_suicide_data_Q obj = new v3_get_all_suicide_data_Q();
            obj.dummy = 1;
            return obj;
        },
        createSuccessCall((GssProtocolBase r) =>
        {
            if (r == null) { return; }
            v3_get_all_suicide_data_R ret = (v3_get_all_suicide_data_R)r;
            DataBaseAceChara.SetSpecificAtkMaster(ret.suicide_data);
            // One answer feeds both the character table and the unit table.
            DataBaseAceUnit.AceUnitInfo.SetSpecificAtkMaster(ret.suicide_data);
        }),
        createErrorCall(() => { }), dummy);
    }

    /// <summary>
    /// スキル組み合わせマスター
    /// </summary>
    public NetworkThreadObject createloadMasterSkillThread(bool dummy = true)
    {
        return new NetworkThreadObject(() =>
        {
            get_all_master_skill_Q obj = new get_all_master_skill_Q();
            obj.dummy = 1;
            return obj;
        },
        createSuccessCall((GssProtocolBase r) =>
        {
            if (r == null) { return; }
            DataBaseAceChara.SetSkillCombinationMaster(((get_all_master_skill_R)r).skill_master);
        }),
        createErrorCall(() => { }), dummy);
    }

    /// <summary>
    /// 機体マスター (V2)
    /// </summary>
    public NetworkThreadObject createloadMasterUnitThread(bool dummy = true)
    {
        return new NetworkThreadObject(() =>
        {
            // The V2 masters compare against LocalSaveData.master_version, which
            // createMasterVersionThread updates, not against the V3 revision.
            if (!DataBaseManager.isLoad_Master(LocalSaveData.master_version, DataBaseManager.DB_TYPE.UNIT_DB))
            {
                return null;
            }
            get_all_master_unit_Q obj = new get_all_master_unit_Q();
            obj.dummy = 1;
            return obj;
        },
        createSuccessCall((GssProtocolBase r) =>
        {
            if (r == null) { return; }
            DataBaseUnit.createFromDB(((get_all_master_unit_R)r).unit_master);
            DataBaseManager.updateVersion(LocalSaveData.master_version, DataBaseManager.DB_TYPE.UNIT_DB);
        }),
        createErrorCall(() => { }), dummy);
    }

    /// <summary>
    /// 船マスター (V2)
    /// </summary>
    public NetworkThreadObject createloadMasterShipThread(bool dummy = true)
    {
        return new NetworkThreadObject(() =>
        {
            if (!DataBaseManager.isLoad_Master(LocalSaveData.master_version, DataBaseManager.DB_TYPE.SHIP_DB))
            {
                return null;
            }
            get_all_master_ship_Q obj = new get_all_master_ship_Q();
            obj.dummy = 1;
            return obj;
        },
        createSuccessCall((GssProtocolBase r) =>
        {
            if (r == null) { return; }
            DataBaseWarShip.createFromDB(((get_all_master_ship_R)r).ship_master);
            DataBaseManager.updateVersion(LocalSaveData.master_version, DataBaseManager.DB_TYPE.SHIP_DB);
        }),
        createErrorCall(() => { }), dummy);
    }

    /// <summary>
    /// パイロットマスター (V2)
    /// </summary>
    public NetworkThreadObject createloadMasterCharacterThread(bool dummy = true)
    {
        return new NetworkThreadObject(() =>
        {
            if (!DataBaseManager.isLoad_Master(LocalSaveData.master_version, DataBaseManager.DB_TYPE.CHARA_DB))
            {
                return null;
            }
            get_all_master_character_Q obj = new get_all_master_character_Q();
            obj.num = 1;
            return obj;
        },
        createSuccessCall((GssProtocolBase r) =>
        {
            if (r == null) { return; }
            DataBaseChara.createFromDB(((get_all_master_character_R)r).character_master);
            DataBaseManager.updateVersion(LocalSaveData.master_version, DataBaseManager.DB_TYPE.CHARA_DB);
        }),
        createErrorCall(() => { }), dummy);
    }

    /// <summary>
    /// オプションパーツマスター (V2)
    /// </summary>
    public NetworkThreadObject createloadMasterOpThread(bool dummy = true)
    {
        return new NetworkThreadObject(() =>
        {
            if (!DataBaseManager.isLoad_Master(LocalSaveData.master_version, DataBaseManager.DB_TYPE.OP_DB))
            {
                return null;
            }
            get_all_master_option_part_Q obj = new get_all_master_option_part_Q();
            obj.dummy = 1;
            return obj;
        },
        createSuccessCall((GssProtocolBase r) =>
        {
            if (r == null) { return; }
            DataBaseOptionParts.createFromDB(((get_all_master_option_part_R)r).option_part_master);
            DataBaseManager.updateVersion(LocalSaveData.master_version, DataBaseManager.DB_TYPE.OP_DB);
        }),
        createErrorCall(() => { }), dummy);
    }

    /// <summary>
    /// アイテムマスター (V2)
    /// </summary>
    public NetworkThreadObject createloadMasterItemThread(bool dummy = true)
    {
        return new NetworkThreadObject(() =>
        {
            if (!DataBaseManager.isLoad_Master(LocalSaveData.master_version, DataBaseManager.DB_TYPE.ITEM_DB))
            {
                return null;
            }
            get_all_master_item_Q obj = new get_all_master_item_Q();
            obj.dummy = 1;
            return obj;
        },
        createSuccessCall((GssProtocolBase r) =>
        {
            if (r == null) { return; }
            get_all_master_item_R ret = (get_all_master_item_R)r;
            // The list is cleared in place, so code holding m_itemInfoList sees the new items.
            DataBaseItem.m_itemInfoList.Clear();
            for (int i = 0; i < ret.num; i++)
            {
                DataBaseItem.m_itemInfoList.Add(DataBaseItem.ItemInfo.createObject(ret.item_master[i]));
            }
            DataBaseManager.updateVersion(LocalSaveData.master_version, DataBaseManager.DB_TYPE.ITEM_DB);
        }),
        createErrorCall(() => { }), dummy);
    }

    /// <summary>
    /// ログインボーナス (with the ticket the home asked for first); the login bonus screen reads
    /// LoginBonusData_V3
    /// </summary>
    public NetworkThreadObject createLoginBonusThread(bool dummy)
    {
        return new NetworkThreadObject(() =>
        {
            v3_login_bonus_Q obj = new v3_login_bonus_Q();
            obj.user_id = LocalSaveData.getUserID();
            obj.ticket_id = GetTicketID();
            return obj;
        },
        createSuccessCall((GssProtocolBase r) =>
        {
            // The ticket is cleared before the null check, so it is spent even when no answer
            // comes back.
            DeleteTicketID();
            if (r == null) { return; }
            v3_login_bonus_R ret = (v3_login_bonus_R)r;
            // flag is true only when the server sends 1.
            LoginBonusData_V3.flag = ret.flag == 1;
            LoginBonusData_V3.continuation_num = ret.continuation_num;
            LoginBonusData_V3.c_num = ret.c_num;
            LoginBonusData_V3.c_app_id_array = ret.c_app_id_array;
            LoginBonusData_V3.c_app_num_array = ret.c_app_num_array;
        }),
        createErrorCall(() => { }), dummy);
    }

    /// <summary>
    /// チュートリアル進行状況取得
    /// </summary>
    public NetworkThreadObject createGetTutorialProcessThread(bool dummy)
    {
        return new NetworkThreadObject(() =>
        {
            v3_get_tutorial_process_Q obj = new v3_get_tutorial_process_Q();
            obj.user_id = LocalSaveData.getUserID();
            obj.type = 1;
            return obj;
        },
        createSuccessCall((GssProtocolBase r) =>
        {
            if (r == null) { return; }
            v3_get_tutorial_process_R ret = (v3_get_tutorial_process_R)r;
            // With no entries the stored process value stays; otherwise only the first entry's
            // number is used.
            if (ret.num > 0)
            {
                GlobalDatas_V3.m_userdata.m_tutorialProcess = ret.v3_tutorial_process_data_array[0].number;
            }
        }),
        createErrorCall(() => { }), dummy);
    }

    /// <summary>
    /// チュートリアル進行状況保存
    /// </summary>
    public NetworkThreadObject createTutorialProcessThread(bool dummy, int number)
    {
        return new NetworkThreadObject(() =>
        {
            v3_tutorial_process_Q obj = new v3_tutorial_process_Q();
            obj.user_id = LocalSaveData.getUserID();
            obj.ticket_id = GetTicketID();
            obj.type = 1;
            obj.tutorial_number = 1;
            obj.number = number;
            return obj;
        },
        createSuccessCall((GssProtocolBase r) =>
        {
            // The local process value is set from the argument, not from the answer.
            GlobalDatas_V3.m_userdata.m_tutorialProcess = number;
            DeleteTicketID();
        }),
        createErrorCall(() => { }), dummy);
    }

    /// <summary>
    /// チュートリアル終了フラグ保存
    /// </summary>
    public NetworkThreadObject createTutorialEndThread(bool dummy, byte flag = 1)
    {
        return new NetworkThreadObject(() =>
        {
            v3_tutorial_end_Q obj = new v3_tutorial_end_Q();
            obj.user_id = LocalSaveData.getUserID();
            obj.ticket_id = GetTicketID();
            obj.flag = flag;
            return obj;
        },
        createSuccessCall((GssProtocolBase r) =>
        {
            // The local flag is set from the argument, not from the answer.
            GlobalDatas_V3.m_userdata.m_tutorialFlg = flag;
            DeleteTicketID();
        }),
        createErrorCall(() => { }), dummy);
    }

    /// <summary>
    /// プレゼント受け取り (kind: the tab the presents were taken from)
    /// </summary>
    public NetworkThreadObject createReceivePresentsThread(List<string> ids, int kind, bool dummy)
    {
        return new NetworkThreadObject(() =>
        {
            update_present_Q obj = new update_present_Q();
            obj.user_id = LocalSaveData.getUserID();
            obj.ticket_id = GetTicketID();
            // ids is read when the builder runs, so a change to the list before then changes what
            // is sent.
            obj.num = (short)ids.Count;
            obj.catch_array = ids.ToArray();
            return obj;
        },
        createSuccessCall((GssProtocolBase r) =>
        {
            DeleteTicketID();
        }),
        createErrorCall(() => { }), dummy);
    }

    /// <summary>
    /// タスク時間短縮に必要なGP
    /// </summary>
    public NetworkThreadObject createCheckShortcutNeedGPThread(string task_id, bool dummy)
    {
        return new NetworkThreadObject(() =>
        {
            v3_task_shortcut_check_Q obj = new v3_task_shortcut_check_Q();
            obj.user_id = LocalSaveData.getUserID();
            obj.task_id = task_id;
            return obj;
        },
        createSuccessCall((GssProtocolBase r) =>
        {
            if (r == null) { return; }
            v3_task_shortcut_check_R ret = (v3_task_shortcut_check_R)r;
            // Kept for createShortcutGPThread, which sends it back; a later check overwrites it.
            m_shortcutHour = ret.hour;
            GlobalDatas.m_userdata.needGP = ret.gp;
        }),
        createErrorCall(() => { }), dummy);
    }

    /// <summary>
    /// GPでタスク時間短縮 (the hours of the last createCheckShortcutNeedGPThread)
    /// </summary>
    public NetworkThreadObject createShortcutGPThread(string task_id, bool dummy)
    {
        return new NetworkThreadObject(() =>
        {
            v3_task_shortcut_Q obj = new v3_task_shortcut_Q();
            obj.user_id = LocalSaveData.getUserID();
            obj.ticket_id = GetTicketID();
            obj.task_id = task_id;
            // Read when the builder runs, so a GP check queued ahead of this request supplies the
            // hour.
            obj.hour = m_shortcutHour;
            return obj;
        },
        createSuccessCall((GssProtocolBase r) =>
        {
            DeleteTicketID();
            if (r == null) { return; }
            // The GP left after the shortcut replaces the local money value.
            GlobalDatas.m_userdata.m_money = ((v3_task_shortcut_R)r).gp;
        }),
        createErrorCall(() => { }), dummy);
    }

    /// <summary>
    /// プレゼント売却 (price: the capital the screen computed for the presents)
    /// </summary>
    public NetworkThreadObject createPresentDisposelThread(List<string> ids, int price, bool dummy)
    {
        return new NetworkThreadObject(() =>
        {
            disposal_present_Q obj = new disposal_present_Q();
            obj.user_id = LocalSaveData.getUserID();
            obj.ticket_id = GetTicketID();
            obj.num = ids.Count;
            obj.disposal_list = ids.ToArray();
            // The capital is sent as given; this request does not compute it.
            obj.capital = price;
            return obj;
        },
        createSuccessCall((GssProtocolBase r) =>
        {
            DeleteTicketID();
        }),
        createErrorCall(() => { }), dummy);
    }

    /// <summary>
    /// 機体ロック状態保存
    /// </summary>
    public NetworkThreadObject CreateSaveUnitLockThread(List<ListIconData_V3> datas, ListButtonView_V3.LockType lockType, bool dummy)
    {
        return new NetworkThreadObject(() =>
        {
            save_ms_lock_flag_Q obj = new save_ms_lock_flag_Q();
            obj.user_id = LocalSaveData.getUserID();
            obj.ticket_id = GetTicketID();
            obj.num = (short)datas.Count;
            // The three arrays run in the order of datas and give each entry's item ID, ID and
            // lock flag.
            obj.user_item_id_array = datas.Select(d => d.ItemID).ToArray();
            obj.appli_item_id_array = datas.Select(d => d.ID).ToArray();
            obj.flag_array = lockFlags(datas, lockType);
            return obj;
        },
        createSuccessCall((GssProtocolBase r) => { DeleteTicketID(); }),
        createErrorCall(() => { }), dummy);
    }

    /// <summary>
    /// 船ロック状態保存
    /// </summary>
    public NetworkThreadObject CreateSaveShipLockThread(List<ListIconData_V3> datas, ListButtonView_V3.LockType lockType, bool dummy)
    {
        return new NetworkThreadObject(() =>
        {
            save_ws_lock_flag_Q obj = new save_ws_lock_flag_Q();
            obj.user_id = LocalSaveData.getUserID();
            obj.ticket_id = GetTicketID();
            obj.num = (short)datas.Count;
            // These arrays are built from datas in the same way as for the unit locks.
            obj.user_item_id_array = datas.Select(d => d.ItemID).ToArray();
            obj.appli_item_id_array = datas.Select(d => d.ID).ToArray();
            obj.flag_array = lockFlags(datas, lockType);
            return obj;
        },
        createSuccessCall((GssProtocolBase r) => { DeleteTicketID(); }),
        createErrorCall(() => { }), dummy);
    }

    /// <summary>
    /// キャラクターロック状態保存
    /// </summary>
    public NetworkThreadObject CreateSaveCharacterLockThread(List<ListIconData_V3> datas, ListButtonView_V3.LockType lockType, bool dummy)
    {
        return new NetworkThreadObject(() =>
        {
            save_character_lock_flag_Q obj = new save_character_lock_flag_Q();
            obj.user_id = LocalSaveData.getUserID();
            obj.ticket_id = GetTicketID();
            obj.num = (short)datas.Count;
            // These arrays are built from datas in the same way as for the unit locks.
            obj.user_item_id_array = datas.Select(d => d.ItemID).ToArray();
            obj.appli_item_id_array = datas.Select(d => d.ID).ToArray();
            obj.flag_array = lockFlags(datas, lockType);
            return obj;
        },
        createSuccessCall((GssProtocolBase r) => { DeleteTicketID(); }),
        createErrorCall(() => { }), dummy);
    }

    // Lock sends 1 for every item; Unlock and AllUnlock send 0.
    private static byte[] lockFlags(List<ListIconData_V3> datas, ListButtonView_V3.LockType lockType)
    {
        return datas.Select(d => (byte)(lockType == ListButtonView_V3.LockType.Lock ? 1 : 0)).ToArray();
    }
}
