/*
 * A Unity test harness that sends the game's server protocols from buttons and shows whether each
 * call succeeded. Each button method queues work on the NetworkManager_V3 singleton, usually a
 * ticket-fetch thread followed by one or more protocol threads, and then calls StartConnet. Each
 * *_Q factory wraps three things in a NetworkThreadObject: a request-building lambda, a success
 * callback and an error callback. Most callbacks write a status string into textR and raise flag;
 * Update polls flag, shows the panel for two seconds and refreshes tm. Several requests read or
 * change the shared GlobalDatas_V3.m_userdata, and OnClickProtocolTest dispatches to the other
 * methods by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// MonoBehaviour placed on a scene object whose UI buttons call the public methods below, either
/// directly or by name through OnClickProtocolTest. The queue it fills, networkThreadObjectList,
/// belongs to the NetworkManager_V3 singleton and is shared with any other caller of that manager.
/// </summary>
public class ProtocolTest_V3 : MonoBehaviour {

    /// <summary>
    /// Result overlay. OnTrue activates it and OnFalse deactivates it, and both are driven from
    /// Update when flag is raised.
    /// </summary>
    public GameObject panel;
    public Text user_id_text;
    /// <summary>
    /// Status line for the last call. Success callbacks overwrite it with "&lt;name&gt;:OK" and
    /// error callbacks set "&lt;name&gt;:Error", after which createErrorCall appends the error
    /// number or "TimeOut".
    /// </summary>
    public Text textR;
    /// <summary>
    /// 3D text that Update rewrites with the saved user id each time a result is shown.
    /// </summary>
    public TextMesh tm;

    /// <summary>
    /// Handoff between network callbacks and the frame loop. Callbacks only set it to true, and the
    /// panel work happens in Update, which clears it again.
    /// </summary>
    private bool flag;
    /// <summary>
    /// Present ids collected by get_present_list_Q. Nothing here clears the list, so repeated
    /// fetches append to it, and update_present reads its first three entries.
    /// </summary>
    private List<string> ids = new List<string>();

	void Start () {

    }
	
	/// <summary>
	/// Runs once per frame. When a callback has raised flag, it shows the panel, lowers flag so the
	/// block runs once per result, and schedules the panel to hide two seconds later.
	/// </summary>
	void Update () {
        if (flag == true)
        {
            OnTrue();
            flag = false;
            // Invoke finds the method by its string name, so renaming OnFalse without changing
            // this string leaves the panel visible. A second result within two seconds schedules a
            // second OnFalse, and the first one to fire hides the panel.
            Invoke("OnFalse", 2.0f);
            // getUserID is treated as an int here, while request fields below are assigned from
            // the same call.
            int user_Number = LocalSaveData.getUserID();
            tm.text = user_Number.ToString();
        }
	}

    /// <summary>
    /// Same shape as every button method below: the ticket thread is added before the protocol
    /// thread so it sits ahead of it in the queue, and StartConnet runs whatever the list holds.
    /// The list is not cleared first, so pressing two buttons before a run queues both sets.
    /// </summary>
    public void OnClickGetAllAceMasterCore()
    {
        // Both thread objects come from the manager's own factories, so their callbacks belong to
        // NetworkManager_V3 and leave textR and flag untouched.
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP, false, string.Empty));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createloadMasterUnitThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet();

    }//OnClickGetAllAceMasterCore

    /// <summary>
    /// Ticket thread plus the manager's weapon-animation master thread. No status is written here.
    /// </summary>
    public void OnClickGetMasterWeaponAnim()
    {
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP, false, string.Empty));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetMasterWeaponAnimThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet();

    }//OnClickGetMasterWeaponAnim

    /// <summary>
    /// Ticket thread plus the manager's all-item master thread.
    /// </summary>
    public void OnClickPGetAllMasterItem()
    {
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP, false, string.Empty));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetAllMasterItemThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet();

    }//OnClickPGetAllMasterItem

    /// <summary>
    /// Ticket thread plus the manager's item-list thread.
    /// </summary>
    public void OnClickV3LoadItemList()
    {
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP, false, string.Empty));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createV3LoadItemListThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet();

    }//OnClickV3LoadItemList

    /// <summary>
    /// Ticket thread plus the manager's create-data thread.
    /// </summary>
    public void OnClickGetCreateDataAce()
    {
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP, false, string.Empty));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetCreateDataAceThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet();
    }//OnClickGetCreateDataAce

    /// <summary>
    /// Builds an arouse-data request from every ace character and ace unit id the player holds,
    /// then queues ticket, unit-list and character-list loads ahead of it.
    /// </summary>
    public void OnClickGetArouseDataAce()
    {

        // The request is filled right here at click time, not inside a lambda. It therefore
        // carries the ids that were in m_userdata when the button was pressed, even though the
        // unit and character loads are queued ahead of it.
        PrilaLio.GameConnectProt.v3_get_arouse_data_ace_Q get_arouse_data_temp = new v3_get_arouse_data_ace_Q();

        get_arouse_data_temp.user_id = LocalSaveData.getUserID();
        List<string> appli_item_id_list = new List<string>();

        // Character ids go in first and in list order, with no duplicate check among themselves.
        foreach (AceCharData ac in GlobalDatas_V3.m_userdata.m_aceChars)
        {
            appli_item_id_list.Add(ac.id.ToString());
        }
        // Unit ids are added only if not already present. For example, characters with ids 5 and 7
        // and units with ids 7 and 9 give ["5","7","9"] and num 3. If both lists are empty, num is
        // 0 and the array is empty.
        foreach (AceUnitData ac in GlobalDatas_V3.m_userdata.m_aceUnits)
        {
            if (appli_item_id_list.Contains(ac.id.ToString()) == false)
            {
                appli_item_id_list.Add(ac.id.ToString());
            }
        }
        get_arouse_data_temp.num = appli_item_id_list.Count;
        get_arouse_data_temp.appli_item_id = appli_item_id_list.ToArray();



        // Queue order is ticket, unit list, character list, and then the arouse request built by
        // this class's own factory.
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP, false, string.Empty));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createloadAceUnitListThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createloadAceCharacterListThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(createGetArouseDataAceThread(get_arouse_data_temp, NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet();
    }//OnClickGetArouseDataAce

    /// <summary>
    /// Ticket thread plus the task-list request built below. Its callbacks come from the manager,
    /// so textR is not updated.
    /// </summary>
    public void OnClickGcreateGetLoadTaskListThread()
    {

        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP, false, string.Empty));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(createGetLoadTaskListThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet();
    }//OnClickGcreateGetLoadTaskListThread

    /// <summary>
    /// Factory for the task-list request. The request only needs the user id, and the success
    /// callback walks every task entry to build a multi-line text summary.
    /// </summary>
    public NetworkThreadObject createGetLoadTaskListThread(bool dummy = true)
    {
        // The request lambda runs when the thread object invokes it, so the user id is read then
        // and not when the factory is called.
        return new NetworkThreadObject(() =>
        {

            v3_load_task_list_Q get_api_info_temp = new v3_load_task_list_Q();

            get_api_info_temp.user_id = LocalSaveData.getUserID();
            return get_api_info_temp;
        }
        , SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall((GssProtocolBase r) =>
        {
            // Direct cast: a response of any other type throws InvalidCastException inside the
            // callback.
            v3_load_task_list_R response = (v3_load_task_list_R)r;

            v3_task_data[] task_list = response.v3_task_data_array;

            string tt = string.Empty;

            // Builds lines such as "num : 2", then per task its id, type, material ids and counts,
            // gained item ids and counts, and end time. Each array is listed as its own run of
            // lines, not paired by index.
            tt += "num : " + task_list.Length + "\n";


            foreach (v3_task_data v3 in task_list)
            {
                tt += "task_id : " + v3.task_id + "\n";
                tt += "type : " + v3.type + "\n";
                tt += "material_array_num : " + v3.material_array_num + "\n";

                // Iterates the arrays themselves rather than material_array_num, so the count line
                // and the number of listed ids come from separate fields.
                foreach (string aii in v3.material_appli_item_id_array)
                {
                    tt += "material_appli_item_id_array : " + aii + "\n";
                }
                foreach (short ntti in v3.use_material_num_array)
                {
                    tt += "use_material_num_array : " + ntti + "\n";
                }


                tt += "gaining_item_array_num : " + v3.gaining_item_array_num + "\n";

                foreach (string dd in v3.gaining_item_appli_item_id_array)
                {
                    tt += "gaining_item_appli_item_id_array : " + dd + "\n";
                }
                foreach (short yy in v3.gaining_item_num_array)
                {
                    tt += "gaining_item_num_array : " + yy + "\n";
                }



                tt += "end_time : " + v3.end_time + "\n";



            }//foreach

        }),
            SingletonMonoBehaviour<NetworkManager_V3>.Instance.createErrorCall(() =>
            {
                return;
            }),
            false);
    }//createGetLoadTaskListThread

    /// <summary>
    /// Wraps a request that the caller has already filled in. The success callback formats each
    /// arouse entry into text, and both callbacks come from the manager.
    /// </summary>
    public NetworkThreadObject createGetArouseDataAceThread(PrilaLio.GameConnectProt.v3_get_arouse_data_ace_Q get_arouse_data_temp, bool dummy = true)
    {
        // Returns the same request object each time the lambda runs, so changes made to it after
        // this call are what gets sent.
        return new NetworkThreadObject(() => { return get_arouse_data_temp; },
            SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall(
            (GssProtocolBase r) =>
            {
                v3_get_arouse_data_ace_R response = (v3_get_arouse_data_ace_R)r;

                v3_arouse_data[] arouse_data_list = response.arouse_data;

                string tt = string.Empty;

                tt += "num : " + arouse_data_list.Length + "\n";
                // Counts entries processed so far and drives the periodic reset below.
                int cc = 0;
                foreach (v3_arouse_data arouse_data in arouse_data_list)
                {
                    tt += "ace_awaking_cookbook_id : " + arouse_data.ace_awaking_cookbook_id + "\n";
                    tt += "ace_type : " + arouse_data.ace_type + "\n";
                    tt += "after_appli_item_id : " + arouse_data.after_appli_item_id + "\n";
                    tt += "before_appli_item_id : " + arouse_data.before_appli_item_id + "\n";
                    tt += "capital : " + arouse_data.capital + "\n";

                    // Indexes the three material arrays by position up to material_array_num, so
                    // each array must hold at least that many elements or an
                    // IndexOutOfRangeException is thrown.
                    for (int i = 0; i < arouse_data.material_array_num; i++)
                    {
                        tt += "material_appli_item_id_array[" + i + "] : " + arouse_data.material_appli_item_id_array[i] + "\n";
                        tt += "use_material_type_array[" + i + "] : " + arouse_data.use_material_type_array[i] + "\n";
                        tt += "use_material_num_array[" + i + "] : " + arouse_data.use_material_num_array[i] + "\n";
                    }
                    cc++;

                    // The text is cleared after every twentieth entry. With 45 entries, tt is
                    // emptied after entries 20 and 40 and ends holding the header-free lines for
                    // entries 41 to 45.
                    if (cc % 20 == 0)
                        tt = string.Empty;
                }


                return;
            }),
            SingletonMonoBehaviour<NetworkManager_V3>.Instance.createErrorCall(() =>
            {
                return;
            }),
            false);
    }//createGetArouseDataAceThread

    #region プロトコルごとのボタン

    /// <summary>
    /// Generic button entry point: the button passes the name of one of this class's methods. The
    /// queue and the ticket are dropped first, so the named method starts from an empty list.
    /// </summary>
    public void OnClickProtocolTest(string protocolName)
    {
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Clear();
        // Removes the ticket the manager holds so that the ticket thread queued next fetches a new
        // one.
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.DeleteTicketID();
        // Unity SendMessage calls every method with this exact name on all components of this
        // GameObject and, by default, logs an error if none exists. Renaming a public method here
        // breaks any button that passes the old name.
        SendMessage(protocolName);
    }//OnClickProtocolTest

    /// <summary>
    /// Ticket thread plus the unit-list request from load_all_unit_list_Q.
    /// </summary>
    public void load_all_unit_list()
    {
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP, false, string.Empty));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(load_all_unit_list_Q(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet();
    }

    /// <summary>
    /// Unit-list request for one fixed item id, with callbacks that log a marker and report through
    /// textR.
    /// </summary>
    public NetworkThreadObject load_all_unit_list_Q(bool dummy = true)
    {
        return new NetworkThreadObject(() =>
        {
            load_unit_list_Q get_api_info_temp = new load_unit_list_Q();


            get_api_info_temp.user_id = LocalSaveData.getUserID();
            // num and user_item_ids are set as a pair: one id, given as the string "0".
            get_api_info_temp.num = 1;
            get_api_info_temp.user_item_ids = "0";
            return get_api_info_temp;
        }, SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall((GssProtocolBase r) =>
        {
            Debug.Log("チェック");
            // Raising flag makes the next Update show the panel with the text set below.
            flag = true;
            textR.text = "load_all_unit_list_Q:OK";
        }),
            createErrorCall(() =>
            {
                Debug.Log("チェックError");
                flag = true;
                textR.text = "load_all_unit_list_Q:Error";
            }),
            false);
    }//load_all_unit_list_Q

    /// <summary>
    /// Ticket thread plus a master-unit request for one fixed id.
    /// </summary>
    public void v3_get_master_unit_ace()
    {
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP, false, string.Empty));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(v3_get_master_unit_ace_Q(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet();
    }

    /// <summary>
    /// Asks for the unit master of the single id in id_array, with num matching the array length of
    /// 1.
    /// </summary>
    public NetworkThreadObject v3_get_master_unit_ace_Q(bool dummy = true)
    {
        return new NetworkThreadObject(() =>
    {
        v3_get_master_unit_ace_Q get_api_info_temp = new v3_get_master_unit_ace_Q();
        Debug.Log("v3_get_master_unit_ace_Q");
        get_api_info_temp.num = 1;
        get_api_info_temp.id_array = new string[] { "3000000101" };

        return get_api_info_temp;
    }, SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall((GssProtocolBase r) =>
    {
        v3_get_master_unit_ace_R response = (v3_get_master_unit_ace_R)r;
        // Walks the returned unit_master entries and then reports OK. A null unit_master throws
        // before the status is written.
        foreach (v3_unit_base_param_ace v3 in response.unit_master)
        {

        }
        flag = true;
        textR.text = "v3_get_master_unit_ace_Q:OK";
    }),
    createErrorCall(() =>
    {
        flag = true;
        textR.text = "v3_get_master_unit_ace_Q:Error";
    }),
    false);
    }//v3_get_master_unit_ace_Q

    /// <summary>
    /// Ticket thread plus a master-character request for one fixed id.
    /// </summary>
    public void v3_get_master_character_ace()
    {
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP, false, string.Empty));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(v3_get_master_character_ace_Q(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet();
    }

    /// <summary>
    /// Same shape as v3_get_master_unit_ace_Q, but for the character master and with its own fixed
    /// id.
    /// </summary>
    public NetworkThreadObject v3_get_master_character_ace_Q(bool dummy = true)
    {


        return new NetworkThreadObject(() =>
            {
                v3_get_master_character_ace_Q get_api_info_temp = new v3_get_master_character_ace_Q();


                get_api_info_temp.num = 1;

                get_api_info_temp.id_array = new string[] { "4000000101" };
                return get_api_info_temp;
            }, SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall((GssProtocolBase r) =>
            {
                v3_get_master_character_ace_R response = (v3_get_master_character_ace_R)r;
                foreach (v3_character_base_param_ace v3 in response.character_master)
                {
                }
                flag = true;
                textR.text = "v3_get_master_character_ace:OK";
            }),
            createErrorCall(() =>
            {
                flag = true;
                textR.text = "v3_get_master_character_ace:Error";
            }),
            false);
    }//v3_get_master_character_ace_Q

    /// <summary>
    /// Ticket thread plus a master-core request for one fixed id.
    /// </summary>
    public void v3_get_master_core_ace()
    {
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP, false, string.Empty));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(v3_get_master_core_ace_Q(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet();
    }
    /// <summary>
    /// Same shape as the unit and character master requests, reading core_master from the response.
    /// </summary>
    public NetworkThreadObject v3_get_master_core_ace_Q(bool dummy = true)
    {
        return new NetworkThreadObject(() =>
        {
            v3_get_master_core_ace_Q get_api_info_temp = new v3_get_master_core_ace_Q();


            get_api_info_temp.num = 1;

            get_api_info_temp.id_array = new string[] { "8000000101" };

            return get_api_info_temp;
        }, SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall((GssProtocolBase r) =>
        {
            v3_get_master_core_ace_R response = (v3_get_master_core_ace_R)r;
            foreach (v3_core_base_param v3 in response.core_master)
            {

            }
            flag = true;
            textR.text = "v3_get_master_core_ace_Q:OK";
        }),
        createErrorCall(() =>
        {
            flag = true;
            textR.text = "v3_get_master_core_ace_Q:Error";
        }),
        false);
    }//v3_get_master_core_ace_Q

    /// <summary>
    /// Ticket thread plus a scenario-info master request.
    /// </summary>
    public void v3_get_master_scenario_info()
    {
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP, false, string.Empty));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(v3_get_master_scenario_info_Q(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet();
    }

    /// <summary>
    /// Scenario-info master request carrying the user id and two fixed scenario ids.
    /// </summary>
    public NetworkThreadObject v3_get_master_scenario_info_Q(bool dummy = true)
    {
        return new NetworkThreadObject(() =>
    {
        v3_get_master_scenario_info_Q get_api_info_temp = new v3_get_master_scenario_info_Q();


        get_api_info_temp.num = 1;
        get_api_info_temp.user_id = LocalSaveData.getUserID();

        get_api_info_temp.id_array = new string[] { "10000001001", "10000001002" };
        return get_api_info_temp;
    }, SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall((GssProtocolBase r) =>
    {
        v3_get_master_scenario_info_R response = (v3_get_master_scenario_info_R)r;
        flag = true;
        // The OK text has the returned entry count appended with no separator, so two entries show
        // as "v3_get_master_scenario_info_Q:OK2".
        textR.text = "v3_get_master_scenario_info_Q:OK" + response.scenario_info_master.Length;

        foreach (v3_scenario_info_base_param v3 in response.scenario_info_master)
        {
        }
    }),
    createErrorCall(() =>
    {
        flag = true;
        textR.text = "v3_get_master_scenario_info_Q:Error";
    }),
    false);
    }//v3_get_master_scenario_info_Q

    /// <summary>
    /// This button queues the manager's all-unit master thread, not v3_get_all_master_unit_ace_Q,
    /// so the manager's callbacks handle the result.
    /// </summary>
    public void v3_get_all_master_unit_ace()
    {
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP, false, string.Empty));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetAllAceMasterUnitThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet();

    }
    /// <summary>
    /// Empty all-unit master request. On success it shows the first entry's appli_item_id.
    /// </summary>
    public NetworkThreadObject v3_get_all_master_unit_ace_Q(bool dummy = true)
    {
        return new NetworkThreadObject(() =>
        {
            v3_get_all_master_unit_ace_Q get_api_info_temp = new v3_get_all_master_unit_ace_Q();

            return get_api_info_temp;
        }
        , SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall((GssProtocolBase r) =>
        {
            flag = true;
            v3_get_all_master_unit_ace_R response = (v3_get_all_master_unit_ace_R)r;

            // Reads element 0 directly, so an empty unit_master throws IndexOutOfRangeException
            // after flag has already been raised.
            textR.text = "v3_get_all_master_unit_ace_Q:OK" + response.unit_master[0].appli_item_id;
        }),
            createErrorCall(() =>
            {
                flag = true;
                textR.text = "v3_get_all_master_unit_ace_Q:Error";
            }),
            false);
    }//v3_get_all_master_unit_ace_Q

    /// <summary>
    /// Ticket thread plus the manager's all-character master thread.
    /// </summary>
    public void v3_get_all_master_character_ace()
    {
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP, false, string.Empty));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetAllAceMasterCharacterThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet();
    }//v3_get_all_master_character_ace

    /// <summary>
    /// Empty all-character master request whose callbacks only report OK or Error.
    /// </summary>
    public NetworkThreadObject v3_get_all_master_character_ace_Q(bool dummy = true)
    {
        return new NetworkThreadObject(() =>
        {
            v3_get_all_master_character_ace_Q get_api_info_temp = new v3_get_all_master_character_ace_Q();


            return get_api_info_temp;
        }
        , SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall((GssProtocolBase r) =>
        {
            flag = true;
            textR.text = "v3_get_all_master_character_ace_Q:OK";
        }),
            createErrorCall(() =>
            {
                flag = true;
                textR.text = "v3_get_all_master_character_ace_Q:Error";
            }),
            false);
    }//v3_get_all_master_character_ace_Q

    /// <summary>
    /// Ticket thread plus the manager's all-core master thread.
    /// </summary>
    public void v3_get_all_master_core_ace()
    {
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP, false, string.Empty));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetAllAceMasterCoreThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet();
    }//v3_get_all_master_core_ace

    /// <summary>
    /// Empty all-core master request whose callbacks only report OK or Error.
    /// </summary>
    public NetworkThreadObject v3_get_all_master_core_ace_Q(bool dummy = true)
    {
        return new NetworkThreadObject(() =>
        {
            v3_get_all_master_core_ace_Q get_api_info_temp = new v3_get_all_master_core_ace_Q();

            return get_api_info_temp;
        }
        , SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall((GssProtocolBase r) =>
        {
            flag = true;
            textR.text = "v3_get_all_master_core_ace_Q:OK";

        }),
            createErrorCall(() =>
            {
                flag = true;
                textR.text = "v3_get_all_master_core_ace_Q:Error";
            }),
            false);
    }//v3_get_all_master_core_ace_Q

    /// <summary>
    /// Ticket thread plus this class's all-scenario master request.
    /// </summary>
    public void v3_get_all_master_scenario_info()
    {
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP, false, string.Empty));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(v3_get_all_master_scenario_info_Q(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet();
    }

    /// <summary>
    /// All-scenario master request carrying only the user id. On success it logs the entry count
    /// and builds a text block per entry.
    /// </summary>
    public NetworkThreadObject v3_get_all_master_scenario_info_Q(bool dummy = true)
    {
        return new NetworkThreadObject(() =>
        {
            v3_get_all_master_scenario_info_Q get_api_info_temp = new v3_get_all_master_scenario_info_Q();

            get_api_info_temp.user_id = LocalSaveData.getUserID();
            return get_api_info_temp;
        }
        , SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall((GssProtocolBase r) =>
        {
            v3_get_all_master_scenario_info_R response = (v3_get_all_master_scenario_info_R)r;

            Debug.Log(response.scenario_info_master.Length);

            // tt is declared inside the loop, so each entry starts a fresh block beginning
            // "all_master_scenario" and nothing carries over between entries.
            foreach (var temp in response.scenario_info_master)
            {

                string tt = "all_master_scenario\n";
                tt += "test.id : " + temp.id + "\n";
                tt += "test.name : " + temp.name + "\n";
                tt += "test.series_id : " + temp.series + "\n";
                tt += "test.free_scenario_id1 : " + temp.free_scenario_id1 + "\n";
                tt += "test.free_scenario_id2 : " + temp.free_scenario_id2 + "\n";
                tt += "test.en : " + temp.en + "\n";
                tt += "test.location : " + temp.location + "\n";
                tt += "test.coordinate : ";
                // Coordinates are joined with a trailing comma, so {3,4} renders as "3,4,".
                foreach (short crood in temp.coordinate)
                {
                    tt += crood + ",";
                }
                tt += "\n";
                tt += "test.id : " + temp.button_type + "\n";
            }

            flag = true;
            textR.text = "v3_get_all_master_scenario_info_Q:OK";
        }),
            createErrorCall(() =>
            {
                flag = true;
                textR.text = "v3_get_all_master_scenario_info_Q:Error";
            }),
            false);
    }//v3_get_all_master_scenario_info_Q

    /// <summary>
    /// Ticket thread plus the manager's scenario-command thread.
    /// </summary>
    public void v3_get_scenario_command_data()
    {
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP, false, string.Empty));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetScenarioCommandThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet();
    }

    /// <summary>
    /// Empty scenario-command request whose callbacks only report OK or Error.
    /// </summary>
    public NetworkThreadObject v3_get_scenario_command_data_Q(bool dummy = true)
    {
        return new NetworkThreadObject(() =>
        {
            v3_get_scenario_command_data_Q get_api_info_temp = new v3_get_scenario_command_data_Q();


            return get_api_info_temp;
        }
        , SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall((GssProtocolBase r) =>
        {
            flag = true;
            textR.text = "v3_get_scenario_command_data_Q:OK";
        }),
            createErrorCall(() =>
            {
                flag = true;
                textR.text = "v3_get_scenario_command_data_Q:Error";
            }),
            false);
    }//v3_get_scenario_command_data_Q

    /// <summary>
    /// Ticket thread plus the force-save request below.
    /// </summary>
    public void v3_save_force_ace()
    {
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP, false, string.Empty));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(v3_save_force_ace_Q(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet();
    }
    /// <summary>
    /// Sends a new v3_save_force_ace_Q with no fields set by this code, then reports the outcome.
    /// </summary>
    public NetworkThreadObject v3_save_force_ace_Q(bool dummy = true)
    {
        return new NetworkThreadObject(() =>
         {
             v3_save_force_ace_Q get_api_info_temp = new v3_save_force_ace_Q();

             return get_api_info_temp;
         }
        , SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall((GssProtocolBase r) =>
        {
            flag = true;
            textR.text = "v3_save_force_ace_Q:OK";
            v3_save_force_ace_R response = (v3_save_force_ace_R)r;

        }),
            createErrorCall(() =>
            {
                flag = true;
                textR.text = "v3_save_force_ace_Q:Error";
            }),
            false);
    }//v3_save_force_ace_Q

    /// <summary>
    /// Ticket thread plus the force-load request below.
    /// </summary>
    public void v3_load_force_ace()
    {
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP, false, string.Empty));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(v3_load_force_ace_Q(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet();
    }

    /// <summary>
    /// Loads the saved forces for the user. On success it walks each force's unit, option-part and
    /// character id arrays.
    /// </summary>
    public NetworkThreadObject v3_load_force_ace_Q(bool dummy = true)
    {
        return new NetworkThreadObject(() =>
         {
             v3_load_force_ace_Q get_api_info_temp = new v3_load_force_ace_Q();


             get_api_info_temp.user_id = LocalSaveData.getUserID();
             return get_api_info_temp;
         }
        , SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall((GssProtocolBase r) =>
        {
            flag = true;
            textR.text = "v3_load_force_ace_Q:OK";
            v3_load_force_ace_R response = (v3_load_force_ace_R)r;
            // A null force array, or a null id array inside any entry, throws
            // NullReferenceException here after the OK text has been written.
            foreach (v3_force_save_data_ace v3 in response.force)
            {
                foreach (string aa in v3.unit_user_item_ids) { }
                foreach (string bb in v3.option_part_user_item_ids) { }
                foreach (string cc in v3.character_user_item_ids) { }

            }
        }),
            createErrorCall(() =>
            {
                flag = true;
                textR.text = "v3_load_force_ace_Q:Error";
            }),
            false);
    }//v3_load_force_ace_Q

    /// <summary>
    /// Ticket thread plus the user-data request below.
    /// </summary>
    public void v3_user_data()
    {
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP, false, string.Empty));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(v3_user_data_Q(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet();
    }

    /// <summary>
    /// User-data request identified by both user id and terminal id from LocalSaveData.
    /// </summary>
    public NetworkThreadObject v3_user_data_Q(bool dummy = true)
    {
        return new NetworkThreadObject(() =>
        {
            v3_user_data_Q get_api_info_temp = new v3_user_data_Q();


            get_api_info_temp.user_id = LocalSaveData.getUserID();
            get_api_info_temp.term_id = LocalSaveData.getTermID();
            return get_api_info_temp;
        }
        , SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall((GssProtocolBase r) =>
        {
            v3_user_data_R response = (v3_user_data_R)r;
           
            for (int ee = 0; ee < response.bp_data.Length; ee++)
            { }

            flag = true;
            textR.text = "v3_user_data_Q:OK";
                
        }),
            createErrorCall(() =>
            {
                flag = true;
                textR.text = "v3_user_data_Q:Error";
            }),
            false);
    }//v3_user_data_Q

    /// <summary>
    /// Ticket thread plus a scenario-start request.
    /// </summary>
    public void v3_scenario_start()
    {
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP, false, string.Empty));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(v3_scenario_start_Q(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet();
    }

    /// <summary>
    /// Scenario-start request with fixed values for energy used, current energy, scenario id and
    /// play mode.
    /// </summary>
    public NetworkThreadObject v3_scenario_start_Q(bool dummy = true)
    {
        return new NetworkThreadObject(() =>
        {
            v3_scenario_start_Q get_api_info_temp = new v3_scenario_start_Q();
            // Reads the ticket when the lambda runs, which must be after the ticket thread queued
            // ahead of it has stored one.
            get_api_info_temp.ticket_id = SingletonMonoBehaviour<NetworkManager_V3>.Instance.GetTicketID();
            get_api_info_temp.user_id = LocalSaveData.getUserID();
            get_api_info_temp.use_en = 10;
            get_api_info_temp.scenario_id = "10000001001";
            get_api_info_temp.now_en = 100;
            get_api_info_temp.play_mode = 1;
            return get_api_info_temp;
        }
        , SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall((GssProtocolBase r) =>
        {
            v3_scenario_start_R response = (v3_scenario_start_R)r;
            flag = true;
            textR.text = "v3_scenario_start_Q:OK";
        }),
            createErrorCall(() =>
            {
                flag = true;
                textR.text = "v3_scenario_start_Q:Error";
            }),
            false);
    }//v3_scenario_start_Q

    /// <summary>
    /// Ticket thread plus a continue request.
    /// </summary>
    public void v3_continue()
    {
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP, false, string.Empty));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(v3_continue_Q(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet();
    }
    /// <summary>
    /// Continue request for a fixed scenario with type 1, carrying the current ticket and user id.
    /// </summary>
    public NetworkThreadObject v3_continue_Q(bool dummy = true)
    {
        return new NetworkThreadObject(() =>
        {
            v3_continue_Q get_api_info_temp = new v3_continue_Q();

            get_api_info_temp.ticket_id = SingletonMonoBehaviour<NetworkManager_V3>.Instance.GetTicketID();
            get_api_info_temp.user_id = LocalSaveData.getUserID();
            get_api_info_temp.type = 1;
            get_api_info_temp.scenario_id = "10000001001";
            return get_api_info_temp;
        }
        , SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall((GssProtocolBase r) =>
        {
            v3_continue_R response = (v3_continue_R)r;
            flag = true;
            textR.text = "v3_continue_Q:OK";
        }),
            createErrorCall(() =>
            {
                flag = true;
                textR.text = "v3_continue_Q:Error";
            }),
            false);
    }//v3_continue_Q

    /// <summary>
    /// Scenario end sent as cleared. The manager's force-load thread is queued between the ticket
    /// and the end request.
    /// </summary>
    public void v3_scenario_end()
    {
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP, false, string.Empty));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createLoadForceThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(v3_scenario_end_Q(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet();
    }
    /// <summary>
    /// Same queue as v3_scenario_end, but ending with the not-cleared request.
    /// </summary>
    public void v3_scenario_end_failed()
    {
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP, false, string.Empty));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createLoadForceThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(v3_scenario_end_Q_failed(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet();
    }

    /// <summary>
    /// Scenario-end request sent as cleared, with no lost items and no drops. Its force data comes
    /// from the global user data, which this lambda also changes.
    /// </summary>
    public NetworkThreadObject v3_scenario_end_Q(bool dummy = true)
    {
        return new NetworkThreadObject(() =>
        {
            v3_scenario_end_Q get_api_info_temp = new v3_scenario_end_Q();

            get_api_info_temp.ticket_id = SingletonMonoBehaviour<NetworkManager_V3>.Instance.GetTicketID();
            get_api_info_temp.user_id = LocalSaveData.getUserID();

            // clear=1 here. v3_scenario_end_Q_failed and v3_scenario_end_Q3 send 0, and
            // v3_scenario_end_Q2 sends 1.
            get_api_info_temp.clear = 1;
            get_api_info_temp.scenario_id = "10000001001";
            get_api_info_temp.lost_item_num = 0;
            // All four item_id slots are set to "0".
            get_api_info_temp.make_lost_item_id(0);
            get_api_info_temp.item_id[0] = "0";
            get_api_info_temp.item_id[1] = "0";
            get_api_info_temp.item_id[2] = "0";
            get_api_info_temp.item_id[3] = "0";


            // This local array named flag hides the field only inside this lambda. The callbacks
            // below are separate lambdas, so their flag is still the field that Update reads.
            bool[] flag = new bool[3];
            // Makes sure force ids 1, 2 and 3 each appear in the shared m_force_id list. For
            // example, [1] becomes [1,2,3], and [2,3] becomes [2,3,1]. The list in GlobalDatas_V3
            // keeps these additions after the request is sent.
            if (GlobalDatas_V3.m_userdata.m_force_id.Contains(1))
                flag[0] = true;
            else
                GlobalDatas_V3.m_userdata.m_force_id.Add(1);
            if (GlobalDatas_V3.m_userdata.m_force_id.Contains(2))
                flag[1] = true;
            else
                GlobalDatas_V3.m_userdata.m_force_id.Add(2);
            if (GlobalDatas_V3.m_userdata.m_force_id.Contains(3))
                flag[2] = true;
            else
                GlobalDatas_V3.m_userdata.m_force_id.Add(3);

            // Marks each of the three force slots that CheckForce finds non-empty. With only slot
            // 0 filled, checkForce is {true,false,false} and forceNum is 1.
            List<bool> checkForce = new List<bool>() { false, false, false };
            byte forceNum = 0;
            if (CheckForce(0))
            {
                checkForce[0] = true;
                forceNum++;
            }
            if (CheckForce(1))
            {
                checkForce[1] = true;
                forceNum++;
            }
            if (CheckForce(2))
            {
                checkForce[2] = true;
                forceNum++;
            }

            // Uses the user-data object's createForceItemID, not the method of the same name in
            // this class, to build the force entries for the selected slots.
            v3_save_force_ace_Q temp2 = GlobalDatas_V3.m_userdata.createForceItemID(checkForce);

            // force_num comes from the length of the built array, so it matches whatever
            // createForceItemID produced. The array allocated by make_force is then replaced by
            // temp2.force on the next assignment.
            get_api_info_temp.force_num = (byte)temp2.force.Length;
            get_api_info_temp.make_force(get_api_info_temp.force_num);

            get_api_info_temp.force = temp2.force;
            /*FORCEの再定義*/

            get_api_info_temp.time = 40;
            get_api_info_temp.break_num = 10;
            get_api_info_temp.break_time = 40;
            get_api_info_temp.damage = 100;
            get_api_info_temp.damage_num = 10;
            // The timing and damage values above are fixed test values. os_type comes from the
            // device.
            get_api_info_temp.os_type = DeviceMemory.getTermType();

            // Command and drop-trophy arrays are sized to zero together with their counts.
            get_api_info_temp.make_command_id_array(0);
            get_api_info_temp.command_id_array_num = 0;
            get_api_info_temp.make_drop_trophy_pos_id(0);
            get_api_info_temp.drop_trophy_pos_id_num = 0;
            return get_api_info_temp;
        }
        , SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall((GssProtocolBase r) =>
        {
            v3_scenario_end_R response = (v3_scenario_end_R)r;


            for (int ss = 0; ss < response.first_clear_reward_num; ss++)
            { }
            for (int ff = 0; ff < response.trophy_num; ff++)
            { }
            for (int gg = 0; gg < response.command_num; gg++)
            { }
            flag = true;
            textR.text = "v3_scenario_end_Q:OK";
        }),
            createErrorCall(() =>
            {
                flag = true;
                textR.text = "v3_scenario_end_Q:Error";
            }),
            false);
    }//v3_scenario_end_Q

    /// <summary>
    /// Builds a force-save request from GlobalDatas_V3.m_userdata for the force slots selected in
    /// checkBool, where index 0 to 2 stands for force 1 to 3. It also writes new ids into
    /// m_force_id where they were zero.
    /// </summary>
    public v3_save_force_ace_Q createForceItemID(List<bool> checkBool = null)
    {
        if (checkBool == null)
        {
            // A null argument selects all three forces. Any list passed in must have at least
            // three entries, since indices 0 to 2 are read below.
            checkBool = new List<bool>() { true, true, true };
        }

        v3_save_force_ace_Q set_force_data = new v3_save_force_ace_Q();

        int forceCount = 0;
        // The size of the force array is the number of true entries. {true,false,true} gives 2.
        for (int l = 0; l < checkBool.Count; l++)
        {
            if (checkBool[l])
                forceCount++;
        }
        set_force_data.make_force(forceCount);

        Dictionary<int, string> checkForceID = new Dictionary<int, string>();
        // Walks m_force_item_id by position and reads m_force_id at the same index, so m_force_id
        // must be at least as long. The byte counter limits this to 255 entries.
        for (byte i = 0; i < GlobalDatas_V3.m_userdata.m_force_item_id.Count; i++)
        {
            // A positive force id selects checkBool[id - 1], so ids above 3 fall outside a
            // three-entry list and throw.
            if (GlobalDatas_V3.m_userdata.m_force_id[i] > 0)
            {
                if (checkBool[GlobalDatas_V3.m_userdata.m_force_id[i] - 1])
                {
                    // A missing item id is sent as "0" for that force.
                    if (GlobalDatas_V3.m_userdata.m_force_item_id[i] == null || GlobalDatas_V3.m_userdata.m_force_item_id[i] == string.Empty)
                    {
                        // Dictionary.Add throws ArgumentException if the same force id occurs
                        // twice in m_force_id.
                        checkForceID.Add(GlobalDatas_V3.m_userdata.m_force_id[i], "0");
                    }
                    else
                    {
                        checkForceID.Add(GlobalDatas_V3.m_userdata.m_force_id[i], GlobalDatas_V3.m_userdata.m_force_item_id[i]);
                    }
                }
            }
            else
            {
                // A zero id is replaced by its position plus one, so index 0 becomes force 1. This
                // change is written back into the shared user data.
                GlobalDatas_V3.m_userdata.m_force_id[i] = (byte)(i + 1);
                if (checkBool[GlobalDatas_V3.m_userdata.m_force_id[i] - 1])
                {
                    if (GlobalDatas_V3.m_userdata.m_force_item_id[i] == null || GlobalDatas_V3.m_userdata.m_force_item_id[i] == string.Empty)
                    {
                        checkForceID.Add(GlobalDatas_V3.m_userdata.m_force_id[i], "0");
                    }
                    else
                    {
                        checkForceID.Add(GlobalDatas_V3.m_userdata.m_force_id[i], GlobalDatas_V3.m_userdata.m_force_item_id[i]);
                    }
                }
            }

        }//i


        // Position in the output array. It advances only for selected forces, so unselected forces
        // leave no gap.
        int forceCounterTemp = 0;
        if (checkBool[0])
        {
            // With checkBool {false,true,true}, force 2 lands at force[0] and force 3 at force[1].
            // A force with no entry in checkForceID keeps its default force_id.
            set_force_data.force[forceCounterTemp].force_index = 1;
            if (checkForceID.ContainsKey(1))
            {
                set_force_data.force[forceCounterTemp].force_id = checkForceID[1];
            }

            // Slots 0 to 5 of m_force[0] fill the six unit, character and option-part positions
            // one to one.
            for (int i = 0; i < 6; i++)
            {
                set_force_data.force[forceCounterTemp].unit_user_item_ids[i] = GlobalDatas_V3.m_userdata.m_force[0][i].UnitNumber;
                set_force_data.force[forceCounterTemp].character_user_item_ids[i] = GlobalDatas_V3.m_userdata.m_force[0][i].CharNumber;
                set_force_data.force[forceCounterTemp].option_part_user_item_ids[i] = GlobalDatas_V3.m_userdata.m_force[0][i].OpNumber;

            }

            // Slots from 8 on add only characters, shifted down by two: slot 8 goes to position 6
            // and slot 9 to position 7. character_user_item_ids must be long enough for that.
            for (int i = 8; i < GlobalDatas_V3.m_userdata.m_force[0].Length; i++)
            {
                set_force_data.force[forceCounterTemp].character_user_item_ids[i - 2] = GlobalDatas_V3.m_userdata.m_force[0][i].CharNumber;
            }

            // Slot 6 holds the ship.
            set_force_data.force[forceCounterTemp].ship_user_item_id = GlobalDatas_V3.m_userdata.m_force[0][6].UnitNumber;
            set_force_data.force[forceCounterTemp].ship_character_user_item_id = GlobalDatas_V3.m_userdata.m_force[0][6].CharNumber;
            set_force_data.force[forceCounterTemp].ship_option_part_user_item_id = GlobalDatas_V3.m_userdata.m_force[0][6].OpNumber;

            // Slot 7 holds the leader.
            set_force_data.force[forceCounterTemp].leader_id = GlobalDatas_V3.m_userdata.m_force[0][7].UnitNumber;
            set_force_data.force[forceCounterTemp].leader_character_id = GlobalDatas_V3.m_userdata.m_force[0][7].CharNumber;
            set_force_data.force[forceCounterTemp].leader_option_part = GlobalDatas_V3.m_userdata.m_force[0][7].OpNumber;

            forceCounterTemp += 1;
        }
        // Force 2 uses the same slot layout, read from m_force[1].
        if (checkBool[1])
        {
            set_force_data.force[forceCounterTemp].force_index = 2;
            if (checkForceID.ContainsKey(2))
            {
                set_force_data.force[forceCounterTemp].force_id = checkForceID[2];
            }

            for (int i = 0; i < 6; i++)
            {
                set_force_data.force[forceCounterTemp].unit_user_item_ids[i] = GlobalDatas_V3.m_userdata.m_force[1][i].UnitNumber;
                set_force_data.force[forceCounterTemp].character_user_item_ids[i] = GlobalDatas_V3.m_userdata.m_force[1][i].CharNumber;
                set_force_data.force[forceCounterTemp].option_part_user_item_ids[i] = GlobalDatas_V3.m_userdata.m_force[1][i].OpNumber;

            }

            for (int i = 8; i < GlobalDatas_V3.m_userdata.m_force[1].Length; i++)
            {
                set_force_data.force[forceCounterTemp].character_user_item_ids[i - 2] = GlobalDatas_V3.m_userdata.m_force[1][i].CharNumber;
            }
            set_force_data.force[forceCounterTemp].ship_user_item_id = GlobalDatas_V3.m_userdata.m_force[1][6].UnitNumber;
            set_force_data.force[forceCounterTemp].ship_character_user_item_id = GlobalDatas_V3.m_userdata.m_force[1][6].CharNumber;
            set_force_data.force[forceCounterTemp].ship_option_part_user_item_id = GlobalDatas_V3.m_userdata.m_force[1][6].OpNumber;

            set_force_data.force[forceCounterTemp].leader_id = GlobalDatas_V3.m_userdata.m_force[1][7].UnitNumber;
            set_force_data.force[forceCounterTemp].leader_character_id = GlobalDatas_V3.m_userdata.m_force[1][7].CharNumber;
            set_force_data.force[forceCounterTemp].leader_option_part = GlobalDatas_V3.m_userdata.m_force[1][7].OpNumber;

            forceCounterTemp += 1;
        }
        // Force 3 uses the same slot layout, read from m_force[2].
        if (checkBool[2])
        {
            set_force_data.force[forceCounterTemp].force_index = 3;
            if (checkForceID.ContainsKey(3))
            {
                set_force_data.force[forceCounterTemp].force_id = checkForceID[3];
            }


            for (int i = 0; i < 6; i++)
            {
                set_force_data.force[forceCounterTemp].unit_user_item_ids[i] = GlobalDatas_V3.m_userdata.m_force[2][i].UnitNumber;
                set_force_data.force[forceCounterTemp].character_user_item_ids[i] = GlobalDatas_V3.m_userdata.m_force[2][i].CharNumber;
                set_force_data.force[forceCounterTemp].option_part_user_item_ids[i] = GlobalDatas_V3.m_userdata.m_force[2][i].OpNumber;

            }

            for (int i = 8; i < GlobalDatas_V3.m_userdata.m_force[2].Length; i++)
            {
                set_force_data.force[forceCounterTemp].character_user_item_ids[i - 2] = GlobalDatas_V3.m_userdata.m_force[2][i].CharNumber;
            }
            set_force_data.force[forceCounterTemp].ship_user_item_id = GlobalDatas_V3.m_userdata.m_force[2][6].UnitNumber;
            set_force_data.force[forceCounterTemp].ship_character_user_item_id = GlobalDatas_V3.m_userdata.m_force[2][6].CharNumber;
            set_force_data.force[forceCounterTemp].ship_option_part_user_item_id = GlobalDatas_V3.m_userdata.m_force[2][6].OpNumber;

            set_force_data.force[forceCounterTemp].leader_id = GlobalDatas_V3.m_userdata.m_force[2][7].UnitNumber;
            set_force_data.force[forceCounterTemp].leader_character_id = GlobalDatas_V3.m_userdata.m_force[2][7].CharNumber;
            set_force_data.force[forceCounterTemp].leader_option_part = GlobalDatas_V3.m_userdata.m_force[2][7].OpNumber;

            forceCounterTemp += 1;

        }


        // The output array has exactly as many entries as checkBool has true values among its
        // first three, assuming the list has no extra true entries beyond those.
        return set_force_data;
    }//createForceItemID


    /// <summary>
    /// Same request as v3_scenario_end_Q, but reported as not cleared. It changes m_force_id in the
    /// same way.
    /// </summary>
    public NetworkThreadObject v3_scenario_end_Q_failed(bool dummy = true)
    {
        return new NetworkThreadObject(() =>
        {
            v3_scenario_end_Q get_api_info_temp = new v3_scenario_end_Q();

            get_api_info_temp.ticket_id = SingletonMonoBehaviour<NetworkManager_V3>.Instance.GetTicketID();
            get_api_info_temp.user_id = LocalSaveData.getUserID();

            // clear=0 marks the scenario as failed. The callbacks still show the text
            // "v3_scenario_end_Q".
            get_api_info_temp.clear = 0;
            get_api_info_temp.scenario_id = "10000001001";
            get_api_info_temp.lost_item_num = 0;
            get_api_info_temp.make_lost_item_id(0);
            get_api_info_temp.item_id[0] = "0";
            get_api_info_temp.item_id[1] = "0";
            get_api_info_temp.item_id[2] = "0";
            get_api_info_temp.item_id[3] = "0";


            // Local array that hides the flag field within this lambda only.
            bool[] flag = new bool[3];
            if (GlobalDatas_V3.m_userdata.m_force_id.Contains(1))
                flag[0] = true;
            else
                GlobalDatas_V3.m_userdata.m_force_id.Add(1);
            if (GlobalDatas_V3.m_userdata.m_force_id.Contains(2))
                flag[1] = true;
            else
                GlobalDatas_V3.m_userdata.m_force_id.Add(2);
            if (GlobalDatas_V3.m_userdata.m_force_id.Contains(3))
                flag[2] = true;
            else
                GlobalDatas_V3.m_userdata.m_force_id.Add(3);

            List<bool> checkForce = new List<bool>() { false, false, false };
            byte forceNum = 0;
            if (CheckForce(0))
            {
                checkForce[0] = true;
                forceNum++;
            }
            if (CheckForce(1))
            {
                checkForce[1] = true;
                forceNum++;
            }
            if (CheckForce(2))
            {
                checkForce[2] = true;
                forceNum++;
            }

            // Force data is again built by the user-data object's createForceItemID from the slots
            // CheckForce found non-empty.
            v3_save_force_ace_Q temp2 = GlobalDatas_V3.m_userdata.createForceItemID(checkForce);

            get_api_info_temp.force_num = (byte)temp2.force.Length;
            get_api_info_temp.make_force(get_api_info_temp.force_num);

            get_api_info_temp.force = temp2.force;
            /*FORCEの再定義*/

            get_api_info_temp.time = 40;
            get_api_info_temp.break_num = 10;
            get_api_info_temp.break_time = 40;
            get_api_info_temp.damage = 100;
            get_api_info_temp.damage_num = 10;
            get_api_info_temp.os_type = DeviceMemory.getTermType();

            get_api_info_temp.make_command_id_array(0);
            get_api_info_temp.command_id_array_num = 0;
            get_api_info_temp.make_drop_trophy_pos_id(0);
            get_api_info_temp.drop_trophy_pos_id_num = 0;
            return get_api_info_temp;
        }
        , SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall((GssProtocolBase r) =>
        {
            v3_scenario_end_R response = (v3_scenario_end_R)r;


            for (int ss = 0; ss < response.first_clear_reward_num; ss++)
            { }
            for (int ff = 0; ff < response.trophy_num; ff++)
            { }
            for (int gg = 0; gg < response.command_num; gg++)
            { }
            flag = true;
            textR.text = "v3_scenario_end_Q:OK";
        }),
            createErrorCall(() =>
            {
                flag = true;
                textR.text = "v3_scenario_end_Q:Error";
            }),
            false);
    }//v3_scenario_end_Q_failed

    /// <summary>
    /// フォース編成が登録されているか確認する
    /// </summary>
    /// <returns>true:存在する false:存在しない</returns>
    public bool CheckForce(int force_num)
    {
        // Returns true as soon as any slot in m_force[force_num] has a unit, character or
        // option-part number other than the string "0". An empty force, or one with all three
        // numbers "0" in every slot, gives false.
        bool checkForceFlag = false;

        foreach (ForceInfo_V3 temp in GlobalDatas_V3.m_userdata.m_force[force_num])
        {
            // The test is a plain string comparison, so null or "" also counts as filled.
            // force_num outside the array bounds throws.
            if (temp.CharNumber != "0")
            {
                checkForceFlag = true;
            }
            if (temp.UnitNumber != "0")
            {
                checkForceFlag = true;
            }
            if (temp.OpNumber != "0")
            {
                checkForceFlag = true;
            }

        }
        return checkForceFlag;
    }//CheckForce

    /// <summary>
    /// Ticket thread plus a chance-item refresh request.
    /// </summary>
    public void v3_refresh_chance_item()
    {
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP, false, string.Empty));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(v3_refresh_chance_item_Q(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet();
    }
    /// <summary>
    /// Chance-item refresh request carrying the current ticket and user id.
    /// </summary>
    public NetworkThreadObject v3_refresh_chance_item_Q(bool dummy = true)
    {
        return new NetworkThreadObject(() =>
        {
            v3_refresh_chance_item_Q get_api_info_temp = new v3_refresh_chance_item_Q();

            get_api_info_temp.ticket_id = SingletonMonoBehaviour<NetworkManager_V3>.Instance.GetTicketID();
            get_api_info_temp.user_id = LocalSaveData.getUserID();
            return get_api_info_temp;
        }
        , SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall((GssProtocolBase r) =>
        {
            v3_refresh_chance_item_R response = (v3_refresh_chance_item_R)r;
            // make_item_data is called on the response with its own num before the loop over that
            // count.
            response.make_item_data(response.num);

            for (int i = 0; i < response.num; i++)
            {

            }
            flag = true;
            textR.text = "v3_refresh_chance_item_Q:OK";
        }),
            createErrorCall(() =>
            {
                flag = true;
                textR.text = "v3_refresh_chance_item_Q:Error";
            }),
            false);
    }//v3_refresh_chance_item_Q

    /// <summary>
    /// Ticket thread plus a request for the state of all scenarios.
    /// </summary>
    public void v3_load_all_scenario_state()
    {
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP, false, string.Empty));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(v3_load_all_scenario_state_Q(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet();
    }

    /// <summary>
    /// Loads the state of every scenario for the user and then walks each saved entry's command
    /// ids.
    /// </summary>
    public NetworkThreadObject v3_load_all_scenario_state_Q(bool dummy = true)
    {
        return new NetworkThreadObject(() =>
        {
            v3_load_all_scenario_state_Q get_api_info_temp = new v3_load_all_scenario_state_Q();
            get_api_info_temp.user_id = LocalSaveData.getUserID();
            return get_api_info_temp;
        }
        , SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall((GssProtocolBase r) =>
        {
            v3_load_all_scenario_state_R response = (v3_load_all_scenario_state_R)r;

            for (int i = 0; i < response.num; i++)
            {
                // Indexes scenario_save_array up to num, so the array must hold at least num
                // entries.
                for (int j = 0; j < response.scenario_save_array[i].scenario_command_id_num; j++)
                {


                }
            }

            flag = true;
            textR.text = "v3_load_all_scenario_state_Q:OK";
        }),
            createErrorCall(() =>
            {
                flag = true;
                textR.text = "v3_load_all_scenario_state_Q:Error";
            }),
            false);
    }//v3_load_all_scenario_state_Q

    /// <summary>
    /// Ticket thread plus a login-bonus request.
    /// </summary>
    public void v3_login_bonus()
    {
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP, false, string.Empty));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(v3_login_bonus_Q(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet();
    }

    /// <summary>
    /// Sends a new login-bonus request with no fields set by this code.
    /// </summary>
    public NetworkThreadObject v3_login_bonus_Q(bool dummy = true)
    {
        return new NetworkThreadObject(() =>
        {
            v3_login_bonus_Q get_api_info_temp = new v3_login_bonus_Q();
            return get_api_info_temp;
        }
        , SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall((GssProtocolBase r) =>
        {
            flag = true;
            textR.text = "v3_login_bonus_Q:OK";
        }),
            createErrorCall(() =>
            {
                flag = true;
                textR.text = "v3_login_bonus_Q:Error";
            }),
            false);
    }//v3_login_bonus_Q

    /// <summary>
    /// Empty bases-info request. No button method in this class queues it.
    /// </summary>
    public NetworkThreadObject v3_get_bases_info_Q(bool dummy = true)
    {
        return new NetworkThreadObject(() =>
        {
            v3_get_bases_info_Q get_api_info_temp = new v3_get_bases_info_Q();
            return get_api_info_temp;
        }
        , SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall((GssProtocolBase r) =>
        {
            flag = true;
            textR.text = "v3_get_bases_info_Q:OK";
        }),
            createErrorCall(() =>
            {
                flag = true;
                textR.text = "v3_get_bases_info_Q:Error";
            }),
            false);
    }//v3_get_bases_info_Q

    /// <summary>
    /// Ticket thread plus the manager's option-part master thread.
    /// </summary>
    public void get_all_master_option_part()
    {
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP, false, string.Empty));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createloadMasterOpThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet();
    }

    /// <summary>
    /// Empty all-option-part master request. On success it raises flag without changing textR, so
    /// the panel shows whatever text was there before.
    /// </summary>
    public NetworkThreadObject get_all_master_option_part_Q(bool dummy = true)
    {
        return new NetworkThreadObject(() =>
        {
            get_all_master_option_part_Q get_api_info_temp = new get_all_master_option_part_Q();


            return get_api_info_temp;
        }
        , SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall((GssProtocolBase r) =>
        {
            flag = true;
        }),
            createErrorCall(() =>
            {
                flag = true;
                textR.text = "get_all_master_option_part_Q:Error";
            }),
            false);
    }//get_all_master_option_part_Q

    /// <summary>
    /// Clears the queue itself before adding, unlike most button methods, so only this ticket and
    /// request run.
    /// </summary>
    public void get_master_option_part()
    {
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Clear();
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP, false, string.Empty));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(get_master_option_part_Q(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet();
    }

    /// <summary>
    /// Asks for the master of one option part, taking its id from the second entry of the locally
    /// loaded option-part list.
    /// </summary>
    public NetworkThreadObject get_master_option_part_Q(bool dummy = true)
    {
        return new NetworkThreadObject(() =>
        {
            get_master_option_part_Q get_api_info_temp = new get_master_option_part_Q();
            get_api_info_temp.num = 1;
            // m_opInfoList needs at least two entries, or an exception is thrown when the lambda
            // runs.
            get_api_info_temp.id_array = new int[1] { DataBaseOptionParts.m_opInfoList[1].ID };
            return get_api_info_temp;
        }
        , SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall((GssProtocolBase r) =>
        {
            // On success only the response is iterated. flag is not raised, so the panel is not
            // shown for a successful call.
            get_master_option_part_R response = (get_master_option_part_R)r;
            foreach (option_part_base_param v3 in response.option_part_master)
            {
            }
        }),
            createErrorCall(() =>
            {
                flag = true;
                textR.text = "get_master_option_part_Q:Error";
            }),
            false);
    }//get_master_option_part_Q

    /// <summary>
    /// Ticket thread plus the manager's all-item master thread.
    /// </summary>
    public void get_all_master_item()
    {
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP, false, string.Empty));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createloadMasterItemThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet();
    }

    /// <summary>
    /// Empty all-item master request whose callbacks only report OK or Error.
    /// </summary>
    public NetworkThreadObject get_all_master_item_Q(bool dummy = true)
    {
        return new NetworkThreadObject(() =>
        {
            get_all_master_item_Q get_api_info_temp = new get_all_master_item_Q();

            return get_api_info_temp;
        }
        , SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall((GssProtocolBase r) =>
        {
            flag = true;
            textR.text = "get_all_master_item_Q:OK";
        }),
            createErrorCall(() =>
            {
                flag = true;
                textR.text = "get_all_master_item_Q:Error";
            }),
            false);
    }//get_all_master_item_Q

    /// <summary>
    /// Clears the queue itself, then queues the ticket and a single item-master request.
    /// </summary>
    public void get_master_item()
    {
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Clear();
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP, false, string.Empty));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(get_master_item_Q(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet();
    }

    /// <summary>
    /// Asks for the master of the first item in the locally loaded item list. An empty
    /// m_itemInfoList throws when the lambda runs.
    /// </summary>
    public NetworkThreadObject get_master_item_Q(bool dummy = true)
    {
        return new NetworkThreadObject(() =>
        {
            get_master_item_Q get_api_info_temp = new get_master_item_Q();
            get_api_info_temp.num = 1;
            get_api_info_temp.id_array = new int[1] { DataBaseItem.m_itemInfoList[0].appli_item_id };
            return get_api_info_temp;
        }
        , SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall((GssProtocolBase r) =>
        {
            get_master_item_R response = (get_master_item_R)r;
            foreach (item_base_param v3 in response.item_master)
            {
            }
        }),
            createErrorCall(() =>
            {
                flag = true;
                textR.text = "get_master_item_Q:Error";
            }),
            false);
    }//get_master_item_Q

    /// <summary>
    /// Ticket thread plus the present-list request, which fills ids for update_present.
    /// </summary>
    public void get_present_list()
    {
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP, false, string.Empty));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(get_present_list_Q(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet();
    }
    /// <summary>
    /// This factory, createBaseTopRefurbishmentThread_Q and createLoginCheckThread pass their dummy
    /// argument to NetworkThreadObject; the other factories here pass false.
    /// </summary>
    public NetworkThreadObject get_present_list_Q(bool dummy = true)
    {
        return new NetworkThreadObject(() =>
        {
            get_present_list_Q get_api_info_temp = new get_present_list_Q();
            // The user id comes from GlobalDatas rather than LocalSaveData and is narrowed to int.
            get_api_info_temp.user_id = (int)GlobalDatas.m_userdata.m_userID;
            get_api_info_temp.offset = 0;

            return get_api_info_temp;
        }
        , SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall((GssProtocolBase r) =>
        {
            // A null result or a response with success 0 ends the callback before anything is
            // added to ids.
            if (r == null)
                return;

            get_present_list_R response = (get_present_list_R)r;

            if (response.success == 0)
            {
                return;
            }
            Debug.Log("取得数：" + response.num);
            Debug.Log("プレゼントリスト：" + response.present_list.Length);
            Debug.Log("全体の件数：" + response.all_num);

            foreach (present_data temp in response.present_list)
            {
                // Every present id in the response is appended to the field, including ids already
                // collected by earlier calls.
                ids.Add(temp.id);
            }
            
        }),
            SingletonMonoBehaviour<NetworkManager_V3>.Instance.createErrorCall(() =>
            {              
            }),
            dummy);
    }//get_present_list_Q

    /// <summary>
    /// Sends a receive-presents request for the first three collected present ids. With fewer than
    /// three ids, ids[2] throws ArgumentOutOfRangeException before anything is queued.
    /// </summary>
    public void update_present()
    {
        List<string> chekList = new List<string>();
        chekList.Add(ids[0]);
        chekList.Add(ids[1]);
        chekList.Add(ids[2]);
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP, false, string.Empty));
        // Uses the manager's receive-presents thread with the three ids and 1 as its second
        // argument, rather than update_present_Q.
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createReceivePresentsThread(chekList, 1, NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet();
    }//update_present

    /// <summary>
    /// Empty update-present request whose callbacks only report OK or Error.
    /// </summary>
    public NetworkThreadObject update_present_Q(bool dummy = true)
    {
        return new NetworkThreadObject(() =>
        {
            update_present_Q get_api_info_temp = new update_present_Q();



            return get_api_info_temp;
        }
        , SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall((GssProtocolBase r) =>
        {
            flag = true;
            textR.text = "update_present_Q:OK";
        }),
            createErrorCall(() =>
            {
                flag = true;
                textR.text = "update_present_Q:Error";
            }),
            false);
    }//update_present_Q

    #endregion

    /// <summary>
    /// Loads the player save data first, then the unit list.
    /// </summary>
    public void v3_load_unit_list_ace()
    {
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP, false, string.Empty));
        // The player-list thread is queued ahead of the unit list. Its success callback rewrites
        // GlobalDatas_V3.m_userdata through createDataToServer, and the unit-list lambda reads
        // m_aceUnits only when it runs.
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(v3_load_player_list_ace_Q(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(v3_load_unit_list_ace_Q(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet();
    }
    /// <summary>
    /// Asks for the first owned ace unit only, or for none if the user has no units.
    /// </summary>
    public NetworkThreadObject v3_load_unit_list_ace_Q(bool dummy = true)
    {
        return new NetworkThreadObject(() =>
        {
            v3_load_unit_list_ace_Q get_api_info_temp = new v3_load_unit_list_ace_Q();

            get_api_info_temp.user_id = LocalSaveData.getUserID();
            if (GlobalDatas_V3.m_userdata.m_aceUnits.Count > 0)
            {
                get_api_info_temp.num = 1;
                get_api_info_temp.user_item_ids = new string[] { GlobalDatas_V3.m_userdata.m_aceUnits[0].item_id };
            }
            else
            {
                // With no units, num is 0 and user_item_ids is left unset.
                get_api_info_temp.num = 0;
            }
            return get_api_info_temp;
        }
        , SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall((GssProtocolBase r) =>
        {
            flag = true;
            textR.text = "v3_load_unit_list_ace_Q:OK";
            v3_load_unit_list_ace_R response = (v3_load_unit_list_ace_R)r;

            for (int i = 0; i < response.num; i++)
            {

            }
        }),
            createErrorCall(() =>
            {
                flag = true;
                textR.text = "v3_load_unit_list_ace_Q:Error";
            }),
            false);
    }//v3_load_unit_list_ace_Q

    /// <summary>
    /// Loads the player save data first, then the character list, in the same order as
    /// v3_load_unit_list_ace.
    /// </summary>
    public void v3_load_character_list_ace()
    {
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP, false, string.Empty));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(v3_load_player_list_ace_Q(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(v3_load_character_list_ace_Q(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet();
    }//v3_load_character_list_ace

    /// <summary>
    /// Asks for the first owned ace character only, or for none when m_aceChars is empty, in which
    /// case user_item_ids stays unset.
    /// </summary>
    public NetworkThreadObject v3_load_character_list_ace_Q(bool dummy = true)
    {
        return new NetworkThreadObject(() =>
        {
            v3_load_character_list_ace_Q get_api_info_temp = new v3_load_character_list_ace_Q();

            get_api_info_temp.user_id = LocalSaveData.getUserID();
            if (GlobalDatas_V3.m_userdata.m_aceChars.Count > 0)
            {
                get_api_info_temp.num = 1;
                get_api_info_temp.user_item_ids = new string[] { GlobalDatas_V3.m_userdata.m_aceChars[0].item_id };
            }
            else
            {
                get_api_info_temp.num = 0;
            }
            return get_api_info_temp;
        }
        , SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall((GssProtocolBase r) =>
        {
            flag = true;
            textR.text = "v3_load_character_list_ace_Q:OK";
            v3_load_character_list_ace_R response = (v3_load_character_list_ace_R)r;

            for (int i = 0; i < response.num; i++)
            {
            }
        }),
            createErrorCall(() =>
            {
                flag = true;
                textR.text = "v3_load_character_list_ace_Q:Error";
                Debug.Log("v3_load_character_list_ace_Q");
            }),
            false);
    }//v3_load_character_list_ace_Q

    /// <summary>
    /// Ticket thread plus the top-info request below.
    /// </summary>
    public void get_top_info()
    {
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP, false, string.Empty));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(createBaseTopRefurbishmentThread_Q(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet();
    }

    /// <summary>
    /// Top-info request sending the app version, master version, terminal and device type. Both
    /// callbacks delete the saved ticket.
    /// </summary>
    private NetworkThreadObject createBaseTopRefurbishmentThread_Q(bool dummy = true)
    {
        // The terminal id is read once here, when the factory runs. The user id and ticket are
        // read later, inside the lambda.
        string termIDTemp = LocalSaveData.getTermID();

        NetworkThreadObject get_api_info_temp_v3 = new NetworkThreadObject(() =>
        {
            get_top_info_Q get_api_info_temp = new get_top_info_Q();
            get_api_info_temp.user_id = LocalSaveData.getUserID();

            get_api_info_temp.ticket_id = SingletonMonoBehaviour<NetworkManager_V3>.Instance.GetTicketID();
            get_api_info_temp.play_version = 3;

            // turboChecker is fixed to false, so the plain device type is sent. If it were true,
            // 10 would be added: type 1 would be sent as 11.
            bool turboChecker = false;
            if (turboChecker)
            {
                get_api_info_temp.os_type = (byte)(DeviceMemory.getTermType() + 10);
            }
            else
            {
                get_api_info_temp.os_type = DeviceMemory.getTermType();
            }
            get_api_info_temp.term_id = termIDTemp;
            get_api_info_temp.current_app_version = GameResourcesRoot.GAME_VERSION;
            get_api_info_temp.current_master_version = LocalSaveData.master_version;
            return get_api_info_temp;
        },
            SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall((GssProtocolBase r) =>
            {
                try
                {
                    // The saved ticket is removed before the null check, so even a null result
                    // uses it up.
                    LocalSaveData.deleteTicketID();
                    if (r == null)
                    {

                        return;
                    }
                    // A response of another type fails this cast, and the catch block stops the
                    // exception from leaving the callback.
                    get_top_info_R response = (get_top_info_R)r;

                }
                catch (Exception error)
                {

                }
            }),
            SingletonMonoBehaviour<NetworkManager_V3>.Instance.createErrorCall(() =>
            {
                // On error the saved ticket is also removed.
                LocalSaveData.deleteTicketID();
            }), dummy);

        return get_api_info_temp_v3;
    }

    /// <summary>
    /// Ticket thread plus the login-check request below.
    /// </summary>
    public void user_login_check_Q()
    {

        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP, false, string.Empty));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(createLoginCheckThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet();


    }//user_login_check_Q

    /// <summary>
    /// Login-check request carrying user id, terminal id, device type, ticket and play version 3.
    /// </summary>
    private NetworkThreadObject createLoginCheckThread(bool dummy)
    {

        // As in the top-info factory, the terminal id is taken when the factory is called, not
        // when the request is built.
        string termIDTemp = LocalSaveData.getTermID();
        return new NetworkThreadObject(() =>
        {
            bool turboChecker = false;
            user_login_check_Q get_api_info_temp = new user_login_check_Q();
            get_api_info_temp.user_id = LocalSaveData.getUserID();
            if (turboChecker)
            {
                get_api_info_temp.os_type = (byte)(DeviceMemory.getTermType() + 10);
            }
            else
            {
                get_api_info_temp.os_type = DeviceMemory.getTermType();
            }
            get_api_info_temp.term_id = termIDTemp;
            // This assignment runs after the turboChecker branch, so os_type ends as the plain
            // device type whichever branch ran.
            get_api_info_temp.os_type = DeviceMemory.getTermType();
            get_api_info_temp.ticket_id = SingletonMonoBehaviour<NetworkManager_V3>.Instance.GetTicketID();
            get_api_info_temp.play_version = 3;

            return get_api_info_temp;
        }
        , SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall((GssProtocolBase r) =>
        {
            // A successful login check removes the ticket saved in LocalSaveData.
            LocalSaveData.deleteTicketID();


            user_login_check_R response = (user_login_check_R)r;



        }),
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.createErrorCall(() =>
        {
        }), dummy);

    }//createLoginCheckThread

    /// <summary>
    /// Ticket thread plus the reporting version of the player-list request.
    /// </summary>
    public void v3_load_player_list_ace()
    {
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP, false, string.Empty));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(v3_load_player_list_ace_Q2(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet();
    }
    /// <summary>
    /// Player-list request used as a first step by the unit and character list buttons. On success
    /// it loads the first player save into GlobalDatas_V3.m_userdata and writes no status.
    /// </summary>
    public NetworkThreadObject v3_load_player_list_ace_Q(bool dummy = true)
    {
        return new NetworkThreadObject(() =>
       {
           v3_load_player_list_ace_Q get_api_info_temp = new v3_load_player_list_ace_Q();
           get_api_info_temp.user_id = LocalSaveData.getUserID();
           return get_api_info_temp;
       }
        , SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall((GssProtocolBase r) =>
        {
            v3_load_player_list_ace_R response = (v3_load_player_list_ace_R)r;
            // An empty player_save_data throws IndexOutOfRangeException, and m_userdata is then
            // left as it was.
            GlobalDatas_V3.m_userdata.createDataToServer(response.player_save_data[0]);
        }),
            createErrorCall(() =>
            {

            }),
            false);
    }//v3_load_player_list_ace_Q

    /// <summary>
    /// Same request and data update as v3_load_player_list_ace_Q, but it also raises flag and
    /// writes OK or Error to textR.
    /// </summary>
    public NetworkThreadObject v3_load_player_list_ace_Q2(bool dummy = true)
    {
        return new NetworkThreadObject(() =>
        {
            v3_load_player_list_ace_Q get_api_info_temp = new v3_load_player_list_ace_Q();
            get_api_info_temp.user_id = LocalSaveData.getUserID();
            return get_api_info_temp;
        }
        , SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall((GssProtocolBase r) =>
        {
            flag = true;
            textR.text = "v3_load_player_list_ace_Q:OK";
            v3_load_player_list_ace_R response = (v3_load_player_list_ace_R)r;
            GlobalDatas_V3.m_userdata.createDataToServer(response.player_save_data[0]);
        }),
            createErrorCall(() =>
            {
                flag = true;
                textR.text = "v3_load_player_list_ace_Q:Error";
            }),
            false);
    }//v3_load_player_list_ace_Q2

    #region パネル表示

    /// <summary>
    /// Shows the result panel. Called from Update.
    /// </summary>
    public void OnTrue()
    {
        panel.SetActive(true);
    }

    /// <summary>
    /// Hides the result panel. Called by name through Invoke from Update.
    /// </summary>
    public void OnFalse()
    {
        panel.SetActive(false);
    }
    #endregion

    /// <summary>
    /// Builds this class's error handler: it runs the caller's callback first and then appends the
    /// error number, or "TimeOut", to textR.
    /// </summary>
    public NetworkThreadObject.connectError createErrorCall(NetworkManager_V3.addCallback add)
    {
        // The ticket is deleted when this method is called, which is while a factory is building
        // its thread object, not when the error happens.
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.DeleteTicketID();

        return new NetworkThreadObject.connectError(
       (NetworkThreadObject.ErrorType type, string message, int number, string connect_string, NetworkThreadObject state) =>
        {
            // add runs first, so a callback that sets textR to "v3_login_bonus_Q:Error" followed
            // by error 3102 leaves "v3_login_bonus_Q:Error3102". flag is raised on every path
            // below.
            add();
            if (number == 3405)
            {
                flag = true;
                textR.text += "3405";

            }
            // Listed codes are appended as their number. The checks run in order, so the first
            // matching branch decides what is appended.
            if (number == 1001)
            {
                flag = true;
                textR.text += "1001";
            }
            else if (number == 3102)
            {
                flag = true;
                textR.text += "3102";
            }
            else if (number == 3105)
            {
                flag = true;
                textR.text += "3105";
            }
            else if (number == 3110)
            {
                flag = true;
                textR.text += "3110";
            }
            else if (number == 3201 || number == 3406)
            {
                flag = true;
                textR.text += number;

            }
            else if (number == 3300 || number == 3301 || number == 3302 || number == -1 || number == 3405)
            {
                flag = true;
                textR.text += number;

            }
            else if (type == NetworkThreadObject.ErrorType.TimeOutError)
            {
                // Reached only when the number matches none of the codes above. A timeout carrying
                // one of those codes shows the code, not "TimeOut".
                flag = true;
                textR.text += "TimeOut";
            }
            else
            {
                // Any other error appends its number, for example "…:Error9999".
                flag = true;
                textR.text += number;
            }
        });
    }

    /// <summary>
    /// Same queue as v3_scenario_end, but ending with the cleared request that also reports drop
    /// trophies.
    /// </summary>
    public void v3_scenario_end2()
    {
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP, false, string.Empty));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createLoadForceThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(v3_scenario_end_Q2(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet();
    }
    /// <summary>
    /// Cleared scenario end with two drop-trophy positions. The force data is built and m_force_id
    /// is changed as in v3_scenario_end_Q.
    /// </summary>
    public NetworkThreadObject v3_scenario_end_Q2(bool dummy = true)
    {
        return new NetworkThreadObject(() =>
        {
            v3_scenario_end_Q get_api_info_temp = new v3_scenario_end_Q();

            get_api_info_temp.ticket_id = SingletonMonoBehaviour<NetworkManager_V3>.Instance.GetTicketID();
            get_api_info_temp.user_id = LocalSaveData.getUserID();

            get_api_info_temp.clear = 1;
            get_api_info_temp.scenario_id = "10000001001";
            get_api_info_temp.lost_item_num = 0;
            get_api_info_temp.make_lost_item_id(0);
            get_api_info_temp.item_id[0] = "0";
            get_api_info_temp.item_id[1] = "0";
            get_api_info_temp.item_id[2] = "0";
            get_api_info_temp.item_id[3] = "0";


            bool[] flag = new bool[3];
            if (GlobalDatas_V3.m_userdata.m_force_id.Contains(1))
                flag[0] = true;
            else
                GlobalDatas_V3.m_userdata.m_force_id.Add(1);
            if (GlobalDatas_V3.m_userdata.m_force_id.Contains(2))
                flag[1] = true;
            else
                GlobalDatas_V3.m_userdata.m_force_id.Add(2);
            if (GlobalDatas_V3.m_userdata.m_force_id.Contains(3))
                flag[2] = true;
            else
                GlobalDatas_V3.m_userdata.m_force_id.Add(3);

            List<bool> checkForce = new List<bool>() { false, false, false };
            byte forceNum = 0;
            if (CheckForce(0))
            {
                checkForce[0] = true;
                forceNum++;
            }
            if (CheckForce(1))
            {
                checkForce[1] = true;
                forceNum++;
            }
            if (CheckForce(2))
            {
                checkForce[2] = true;
                forceNum++;
            }

            v3_save_force_ace_Q temp2 = GlobalDatas_V3.m_userdata.createForceItemID(checkForce);

            get_api_info_temp.force_num = (byte)temp2.force.Length;
            get_api_info_temp.make_force(get_api_info_temp.force_num);

            get_api_info_temp.force = temp2.force;
            /*FORCEの再定義*/

            get_api_info_temp.time = 40;
            get_api_info_temp.break_num = 10;
            get_api_info_temp.break_time = 40;
            get_api_info_temp.damage = 100;
            get_api_info_temp.damage_num = 10;
            get_api_info_temp.os_type = DeviceMemory.getTermType();

            get_api_info_temp.make_command_id_array(0);
            get_api_info_temp.command_id_array_num = 0;
            // The count and the array are set together: size 2, holding the two fixed position
            // ids.
            get_api_info_temp.make_drop_trophy_pos_id(2);
            get_api_info_temp.drop_trophy_pos_id_num = 2;
            get_api_info_temp.drop_trophy_pos_id[0] = "25";
            get_api_info_temp.drop_trophy_pos_id[1] = "26";
            return get_api_info_temp;
        }
        , SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall((GssProtocolBase r) =>
        {
            v3_scenario_end_R response = (v3_scenario_end_R)r;

            for (int ss = 0; ss < response.first_clear_reward_num; ss++)
            { }
            for (int ff = 0; ff < response.trophy_num; ff++)
            { }
            for (int gg = 0; gg < response.command_num; gg++)
            { }
            flag = true;
            textR.text = "v3_scenario_end_Q:OK";
        }),
            createErrorCall(() =>
            {
                flag = true;
                textR.text = "v3_scenario_end_Q:Error";
            }),
            false);
    }//v3_scenario_end_Q2

    /// <summary>
    /// Same queue as v3_scenario_end_failed, but ending with the failed request that also reports
    /// drop trophies.
    /// </summary>
    public void v3_scenario_end3()
    {
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP, false, string.Empty));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createLoadForceThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(v3_scenario_end_Q3(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet();
    }
    /// <summary>
    /// Not-cleared scenario end that still sends the same two drop-trophy positions as
    /// v3_scenario_end_Q2.
    /// </summary>
    public NetworkThreadObject v3_scenario_end_Q3(bool dummy = true)
    {
        return new NetworkThreadObject(() =>
        {
            v3_scenario_end_Q get_api_info_temp = new v3_scenario_end_Q();

            get_api_info_temp.ticket_id = SingletonMonoBehaviour<NetworkManager_V3>.Instance.GetTicketID();
            get_api_info_temp.user_id = LocalSaveData.getUserID();

            // clear=0 with drops, which is what sets this request apart from
            // v3_scenario_end_Q_failed.
            get_api_info_temp.clear = 0;
            get_api_info_temp.scenario_id = "10000001001";
            get_api_info_temp.lost_item_num = 0;
            get_api_info_temp.make_lost_item_id(0);
            get_api_info_temp.item_id[0] = "0";
            get_api_info_temp.item_id[1] = "0";
            get_api_info_temp.item_id[2] = "0";
            get_api_info_temp.item_id[3] = "0";


            bool[] flag = new bool[3];
            if (GlobalDatas_V3.m_userdata.m_force_id.Contains(1))
                flag[0] = true;
            else
                GlobalDatas_V3.m_userdata.m_force_id.Add(1);
            if (GlobalDatas_V3.m_userdata.m_force_id.Contains(2))
                flag[1] = true;
            else
                GlobalDatas_V3.m_userdata.m_force_id.Add(2);
            if (GlobalDatas_V3.m_userdata.m_force_id.Contains(3))
                flag[2] = true;
            else
                GlobalDatas_V3.m_userdata.m_force_id.Add(3);

            List<bool> checkForce = new List<bool>() { false, false, false };
            byte forceNum = 0;
            if (CheckForce(0))
            {
                checkForce[0] = true;
                forceNum++;
            }
            if (CheckForce(1))
            {
                checkForce[1] = true;
                forceNum++;
            }
            if (CheckForce(2))
            {
                checkForce[2] = true;
                forceNum++;
            }

            v3_save_force_ace_Q temp2 = GlobalDatas_V3.m_userdata.createForceItemID(checkForce);

            get_api_info_temp.force_num = (byte)temp2.force.Length;
            get_api_info_temp.make_force(get_api_info_temp.force_num);

            get_api_info_temp.force = temp2.force;
            /*FORCEの再定義*/

            get_api_info_temp.time = 40;
            get_api_info_temp.break_num = 10;
            get_api_info_temp.break_time = 40;
            get_api_info_temp.damage = 100;
            get_api_info_temp.damage_num = 10;
            get_api_info_temp.os_type = DeviceMemory.getTermType();

            get_api_info_temp.make_command_id_array(0);
            get_api_info_temp.command_id_array_num = 0;
            get_api_info_temp.make_drop_trophy_pos_id(2);
            get_api_info_temp.drop_trophy_pos_id_num = 2;
            get_api_info_temp.drop_trophy_pos_id[0] = "25";
            get_api_info_temp.drop_trophy_pos_id[1] = "26";
            return get_api_info_temp;
        }
        , SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall((GssProtocolBase r) =>
        {
            v3_scenario_end_R response = (v3_scenario_end_R)r;


            for (int ss = 0; ss < response.first_clear_reward_num; ss++)
            { }
            for (int ff = 0; ff < response.trophy_num; ff++)
            { }
            for (int gg = 0; gg < response.command_num; gg++)
            { }
            flag = true;
            textR.text = "v3_scenario_end_Q:OK";
        }),
            createErrorCall(() =>
            {
                flag = true;
                textR.text = "v3_scenario_end_Q:Error";
            }),
            false);
    }//v3_scenario_end_Q3

    /// <summary>
    /// Sends tutorial end with flag 1.
    /// </summary>
    public void v3_tutorial_end_TRUE()
    {
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP, false, string.Empty));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(v3_tutorial_end_Q(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP, 1));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet();
    }
    /// <summary>
    /// Sends tutorial end with flag 0.
    /// </summary>
    public void v3_tutorial_end_FALSE()
    {
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP, false, string.Empty));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(v3_tutorial_end_Q(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP, 0));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet();
    }

    /// <summary>
    /// Tutorial-end request whose flag byte comes from the caller: 1 from the TRUE button, 0 from
    /// the FALSE button or the default.
    /// </summary>
    public NetworkThreadObject v3_tutorial_end_Q(bool dummy = true, byte tutorial_flag = 0)
    {
        return new NetworkThreadObject(() =>
        {
            v3_tutorial_end_Q get_api_info_temp = new v3_tutorial_end_Q();
            get_api_info_temp.user_id = LocalSaveData.getUserID();
            get_api_info_temp.ticket_id = SingletonMonoBehaviour<NetworkManager_V3>.Instance.GetTicketID();
            // This flag is a request field, not this class's flag.
            get_api_info_temp.flag = tutorial_flag;

            return get_api_info_temp;
        }
        , SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall((GssProtocolBase r) =>
        {
            flag = true;
            textR.text = "v3_tutorial_end:OK";
            v3_tutorial_end_R response = (v3_tutorial_end_R)r;

        }),
            createErrorCall(() =>
            {
                flag = true;
                textR.text = "v3_tutorial_end:Error";
            }),
            false);
    }//v3_tutorial_end_Q

    /// <summary>
    /// Ticket thread plus the tutorial-end status request below.
    /// </summary>
    public void v3_get_tutorial_end()
    {
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP, false, string.Empty));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(v3_get_tutorial_end_Q(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet();
    }
    /// <summary>
    /// Reads the tutorial-end state for the saved user id and reports only OK or Error.
    /// </summary>
    public NetworkThreadObject v3_get_tutorial_end_Q(bool dummy = true)
    {
        return new NetworkThreadObject(() =>
        {
            v3_get_tutorial_end_Q get_api_info_temp = new v3_get_tutorial_end_Q();
            get_api_info_temp.user_id = LocalSaveData.getUserID();

            return get_api_info_temp;
        }
        , SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall((GssProtocolBase r) =>
        {
            flag = true;
            textR.text = "v3_get_tutorial_end_Q:OK";
            v3_get_tutorial_end_R response = (v3_get_tutorial_end_R)r;

        }),
            createErrorCall(() =>
            {
                flag = true;
                textR.text = "v3_get_tutorial_end_Q:Error";
            }),
            false);
    }//v3_get_tutorial_end_Q
}
