/*
 * Runs the unit-organization screen for three groups. On start it queues network jobs that fetch
 * the saved forces, and Update then copies that reply into the global per-group slot lists and
 * paints them onto the three group panels. Panels and globals stay in step in both directions:
 * ReadForceAPP paints globals onto panels, and CreateForceData reads panels back into globals.
 * Submitting validates each group, packs the savable ones into a save request and queues ticket
 * and save jobs, and Update finishes once the network queue empties. Each group's slot list holds
 * members in 0-5, the mother ship in 6, the leader in 7, member sub characters in 8-13 and mother
 * ship sub characters in 14-16.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 編成シーン処理
/// </summary>
public class EditSceneManager_V3 : MonoBehaviour
{

    /// <summary>
    /// Update clears the connection overlay only when the loaded level equals this name.
    /// </summary>
    public const string LOAD_LEVEL_NAME = "EditScene_V3";

    //accountAceデータ
    public Dictionary<string, object> aceUnitData = new Dictionary<string, object>();
    public Dictionary<string, object> aceCharData = new Dictionary<string, object>();
    //unitデータ
    public Dictionary<string, object> unitData = new Dictionary<string, object>();
    public Dictionary<string, object> charData = new Dictionary<string, object>();
    public Dictionary<string, object> optionPartsData = new Dictionary<string, object>();
    public Dictionary<string, object> motherShipData = new Dictionary<string, object>();
    public Dictionary<string, object> itemData = new Dictionary<string, object>();

    /// <summary>
    /// Latest load response. Start takes it from GlobalDatas_V3, and the load job's success
    /// callback replaces it with the server reply.
    /// </summary>
    private PrilaLio.GameConnectProt.v3_load_force_ace_R load_force_temp;
    /// <summary>
    /// Save request built by the submit handlers. The save job's request lambda reads it when it
    /// runs and only stamps the user and ticket ids onto it, so it must be built before that job is
    /// queued.
    /// </summary>
    private PrilaLio.GameConnectProt.v3_save_force_ace_Q save_force_temp;

    /// <summary>
    /// Set by the callback job queued last in Start. Update consumes and clears it once the network
    /// queue is empty, so the loaded force is applied a single time.
    /// </summary>
    private bool responseFlg = false;
    /// <summary>
    /// Set when a save is queued. Once the queue drains, Update hides the gray overlay, records the
    /// leader group and, unless questFlg is set, leaves for the home scene.
    /// </summary>
    public bool submitFlg = false;
    /// <summary>
    /// Set only by the quest submit path and never reset in this class; it keeps Update from moving
    /// to the home scene after the save.
    /// </summary>
    public bool questFlg = false;
    /// <summary>
    /// Becomes true after Update has applied the loaded force to the panels; nothing in this class
    /// resets it.
    /// </summary>
    public bool isEditConnectFinished = false;

    [SerializeField] private SceneMoveManager_V3 sceneMoveManager;
    [SerializeField] private SnapPanelController_V3 snapController;
    [SerializeField] private Transform mainCanvas;
    [SerializeField] private Transform popupPanel;
    /// <summary>
    /// Panels for groups A, B and C in that order. Indexes 0-2 match the group slots in
    /// GlobalDatas_V3.m_userdata.m_force and the labels used in the error dialogs.
    /// </summary>
    [SerializeField] public EditGroupPanelController_V3[] editGroupComponents = new EditGroupPanelController_V3[3];
    [SerializeField] private GameObject forceErrorPopupPrefab;
    [SerializeField] private GameObject autoEditPopupPrefab;
    [SerializeField] private GameObject forceCheckPopupPrefab;
    [SerializeField] private GameObject networkmanager;
    /// <summary>
    /// This class never assigns currentCost, currentMaxCost or selectedIconCost; it only combines
    /// them in CalcCanUseCost.
    /// </summary>
    public int currentCost;
    public int currentMaxCost;
    public int selectedIconCost;
    public int canUseCost;
    /// <summary>
    /// Voice selection per group, starting at -1. Start loads it from the user data,
    /// OnClickVoiceChange cycles it, and the save success callback stores this array back.
    /// </summary>
    private short[] voiceNumbers = new short[] { -1, -1, -1 };

    /// <summary>
    ///  オートフラグ：TRUE=オートシステム使用中（おまかせ・レベル重視等が稼働中か）
    /// </summary>
    private static bool isAutoSettingNow = false;
    /// <summary>
    /// Read-only view of the flag. It is true only while LeaveButton runs ShowEditPopup outside the
    /// tutorial.
    /// </summary>
    public static bool IsAutoSettingNow { get { return isAutoSettingNow; } }

    // Use this for initialization
    void Start()
    {

        //家ボタン抑止解除
        HomeSceneTitleButton_V3.interseptListScene = HomeSceneTitleButton_V3.GoBackToScene.NONE;


        // Creates the network manager from the prefab when no instance exists, and registers it as
        // the singleton so the jobs below have a list to join.
        if (SingletonMonoBehaviour<NetworkManager_V3>.Instance == null)
        {
            GameObject b_temp = Instantiate(networkmanager);
            b_temp.name = "NetworkManager";
            SingletonMonoBehaviour<NetworkManager_V3>.Instance = b_temp.GetComponent<NetworkManager_V3>();
        }
        // Calls saveForce on the current global force before the jobs are queued; the callback job
        // calls it again after loading.
        GlobalDatas_V3.saveForce();

        // Queues a ticket job ahead of the load jobs.
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetTicketThread(
                                                                                                                NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));

        // 前の画面（クエスト選択）が情報取得失敗していた場合、『編成』から始まる場合などでは情報が0個の可能性
        if (Application.loadedLevelName == "QuestInformationScene_V3")
        {
            // Runs only when the quest information scene is the loaded level. It asks that scene's
            // manager to start its own info request, which per the comment above appears only when
            // its data is missing.
            GameObject qis = GameObject.Find("QuestInformationSceneManager");
            QuestInformationSceneManager_V3 qism = qis.GetComponent<QuestInformationSceneManager_V3>();
            qism.CreateQuestInfoConnect(); //データ無ければ出現する
        }

        // Load job: its success callback overwrites load_force_temp and the global slots with the
        // server's force.
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(createLoadForceThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createLoadSaveDataThread(false));
        // Queued after the load jobs. Its callback sets responseFlg, which Update waits on
        // together with an empty queue, and saves the force again.
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createCallBackThread(new NetworkManager_V3.succeeCallback(() =>
        {
            responseFlg = true;
            GlobalDatas_V3.saveForce();
        })));
        // Starts processing the queued jobs.
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet();

        // Locates the tutorial controller objects before the tutorial checks made later in Update
        // and the button handlers.
        TutorialProcessController_V3.FindObjectInHierarchy();

        // Starting value of load_force_temp; the load job's success callback replaces it with the
        // server reply.
        load_force_temp = GlobalDatas_V3.m_load_force_temp;
        // Copies the saved voice numbers element by element into the three-entry local array;
        // CopyTo throws if the source holds more than three.
        GlobalDatas_V3.m_userdata.m_voiceNumbers.CopyTo(voiceNumbers, 0);
    }

    /// <summary>
    /// 通信処理完了時にForce配置
    /// </summary>
    void Update()
    {
        // Both conditions are needed: responseFlg comes from the last callback job, and an empty
        // list means no job is still pending.
        if (responseFlg == true && SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Count == 0)
        {
            // Clears the connection overlay only when this scene is the loaded level.
            if (GameApplication_V3.loadedLevelName == LOAD_LEVEL_NAME)
            {
                SingletonMonoBehaviour<ConnectCanvas_V3>.Instance.ClearConnect();
            }
            responseFlg = false;
            // Entries whose force_index lies outside 1-3 are skipped below, so forceNum can exceed
            // the number of groups actually written.
            int forceNum = load_force_temp.force.Length;

            // Resets group ids to 1, 2, 3 and force item ids to three nulls. A group missing from
            // the reply keeps a null id, which CreateForceData later turns into "0".
            GlobalDatas_V3.m_userdata.m_force_id.Clear();
            GlobalDatas_V3.m_userdata.m_force_item_id.Clear();
            GlobalDatas_V3.m_userdata.m_force_id = new List<byte> { 1, 2, 3 };
            GlobalDatas_V3.m_userdata.m_force_item_id = new List<string>(new string[3]);

            // Paints the panels from the current global slots before they are rebuilt;
            // ReadForceAPP runs again after the three passes.
            ReadForceAPP();

            for (int i = 0; i < forceNum; i++)
            {

                // force_index is 1-based. For example, force_index 2 fills group index 1
                // (Group-B).
                if ((load_force_temp.force[i].force_index > 0) && (load_force_temp.force[i].force_index <= 3))
                {
                    int index = load_force_temp.force[i].force_index - 1;
                    GlobalDatas_V3.m_userdata.m_force_item_id[index] = load_force_temp.force[i].force_id;
                    //メンバー
                    for (int j = 0; j < 6; j++)
                    {
                        // For members 0-5, each id is looked up in the saved unit, character and
                        // option part lists.
                        UnitData temp_udata = GlobalDatas.m_userdata.searchItemIDUnitSaveData(load_force_temp.force[i].unit_user_item_ids[j]);
                        CharData temp_cdata = GlobalDatas.m_userdata.searchItemIDCharaSaveData(load_force_temp.force[i].character_user_item_ids[j]);
                        OpData temp_odata = GlobalDatas.m_userdata.searchItemIDOpSaveData(load_force_temp.force[i].option_part_user_item_ids[j]);
                        // はずされていた場合は0にする
                        GlobalDatas_V3.m_userdata.m_force[index][j].UnitNumber = (temp_udata == null ? "0" : (temp_udata.status == 1 ? temp_udata.item_id : "0"));
                        GlobalDatas_V3.m_userdata.m_force[index][j].CharNumber = (temp_cdata == null ? "0" : (temp_cdata.status == 1 ? temp_cdata.item_id : "0"));
                        GlobalDatas_V3.m_userdata.m_force[index][j].OpNumber = (temp_odata == null ? "0" : (temp_odata.status == 1 ? temp_odata.item_id : "0"));
                    }
                    // Character ids 6-14 are the nine sub characters. Each one is placed at slot 8
                    // plus the offset UserDef_V3.ForceSubCharacter gives for it; the save side
                    // writes ids 6-14 straight from slots 8-16.
                    for (int j = 0; j < 9; j++)
                    {
                        CharData temp_cdata = GlobalDatas.m_userdata.searchItemIDCharaSaveData(load_force_temp.force[i].character_user_item_ids[6 + j]);
                        GlobalDatas_V3.m_userdata.m_force[index][8 + UserDef_V3.ForceSubCharacter[j]].CharNumber = (temp_cdata == null ? "0" : (temp_cdata.status == 1 ? temp_cdata.item_id : "0"));
                    }
                }
            }

            // The second pass fills slot 6, the mother ship, using the same status rule for the
            // ship, its character and its option part.
            for (int i = 0; i < forceNum; i++)
            {
                if ((load_force_temp.force[i].force_index > 0) && (load_force_temp.force[i].force_index <= 3))
                {
                    int index = load_force_temp.force[i].force_index - 1;
                    //母艦
                    ShipData temp_udata2 = GlobalDatas.m_userdata.searchItemIDShipSaveData(load_force_temp.force[i].ship_user_item_id);
                    CharData temp_cdata2 = GlobalDatas.m_userdata.searchItemIDCharaSaveData(load_force_temp.force[i].ship_character_user_item_id);
                    OpData temp_odata2 = GlobalDatas.m_userdata.searchItemIDOpSaveData(load_force_temp.force[i].ship_option_part_user_item_id);
                    GlobalDatas_V3.m_userdata.m_force[index][6].UnitNumber = (temp_udata2 == null ? "0" : (temp_udata2.status == 1 ? temp_udata2.item_id : "0"));
                    GlobalDatas_V3.m_userdata.m_force[index][6].CharNumber = (temp_cdata2 == null ? "0" : (temp_cdata2.status == 1 ? temp_cdata2.item_id : "0"));
                    GlobalDatas_V3.m_userdata.m_force[index][6].OpNumber = (temp_odata2 == null ? "0" : (temp_odata2.status == 1 ? temp_odata2.item_id : "0"));
                }
            }

            for (int i = 0; i < forceNum; i++)
            {
                if ((load_force_temp.force[i].force_index > 0) && (load_force_temp.force[i].force_index <= 3))
                {
                    // The third pass fills slot 7, the leader. The ace unit and ace character only
                    // need to exist (no status check), while the option part still needs status 1.
                    int index = load_force_temp.force[i].force_index - 1;
                    //隊長
                    AceUnitData temp_udata3 = GlobalDatas_V3.m_userdata.searchItemIDAceUnitSaveData(load_force_temp.force[i].leader_id);
                    AceCharData temp_cdata3 = GlobalDatas_V3.m_userdata.searchItemIDAceCharaSaveData(load_force_temp.force[i].leader_character_id);
                    OpData temp_odata3 = GlobalDatas.m_userdata.searchItemIDOpSaveData(load_force_temp.force[i].leader_option_part);
                    GlobalDatas_V3.m_userdata.m_force[index][7].UnitNumber = (temp_udata3 == null ? "0" : temp_udata3.item_id);
                    GlobalDatas_V3.m_userdata.m_force[index][7].CharNumber = (temp_cdata3 == null ? "0" : temp_cdata3.item_id);
                    GlobalDatas_V3.m_userdata.m_force[index][7].OpNumber = (temp_odata3 == null ? "0" : (temp_odata3.status == 1 ? temp_odata3.item_id : "0"));
                }
            }

            // Second paint after the three passes, so the panels show the freshly loaded slots.
            ReadForceAPP();

            // Applies each group's voice number; voiceNumbers has three entries, matching the
            // three panels.
            for (int groupIdx = 0; groupIdx < editGroupComponents.Length; ++groupIdx)
            {
                editGroupComponents[groupIdx].ChangeCharacterVoice(voiceNumbers[groupIdx]);
            }

            isEditConnectFinished = true;
        }

        // Runs once a save queued by a submit handler has drained from the network list.
        if (submitFlg == true && SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Count == 0)
        {
            // Advances the tutorial from COMMAND_SELECT_WAIT, which the quest submit path sets, to
            // COMMAND_SELECT after the save.
            if (TutorialProcessController_V3.INSTANCE != null && TutorialProcessController_V3.INSTANCE.progress == TutorialProcessController_V3.TutorialProgress.COMMAND_SELECT_WAIT)
            {
                TutorialProcessController_V3.INSTANCE.progress = TutorialProcessController_V3.TutorialProgress.COMMAND_SELECT;
                TutorialProcessController_V3.INSTANCE.ShowTutorialMask();
            }
            // Hides the gray overlay that was shown while the save was in flight.
            mainCanvas.FindChild("GrayPanel").gameObject.SetActive(false);
            submitFlg = false;
            // Records the group currently shown in the snap panel as the leader group.
            GlobalDatas_V3.m_userdata.m_force_leader = (byte)snapController.groupNumber;

            // The quest submit path stays on this scene; the plain submit goes home.
            if (!this.questFlg)
                MoveSceneTo("HomeScene_V3");
        }
    }

    /// <summary>
    /// Paints every group's panel from the global slot lists. Slot 6 and sub characters 14-16 go to
    /// the mother ship panel, each member j comes from slot j with its sub character in slot 8+j,
    /// and slot 7 goes to the leader panel. m_force must not hold more groups than
    /// editGroupComponents has panels.
    /// </summary>
    public void ReadForceAPP()
    {
        for (int i = 0; i < GlobalDatas_V3.m_userdata.m_force.Count; i++)
        {
            // Copies the list, then takes three entries starting at 14, i.e. slots 14, 15 and 16.
            List<ForceInfo_V3> temp_char = new List<ForceInfo_V3>(GlobalDatas_V3.m_userdata.m_force[i]).GetRange(14, 3);
            editGroupComponents[i].SetForceMotherShip(GlobalDatas_V3.m_userdata.m_force[i][6], temp_char.ToArray());
            // The member count comes from the panel; with six member panels, sub character slots
            // 8-13 are read.
            for (int j = 0; j < editGroupComponents[i].member_Components.Length; j++)
            {
                editGroupComponents[i].SetForceMember(GlobalDatas_V3.m_userdata.m_force[i][j],
                                                    GlobalDatas_V3.m_userdata.m_force[i][8 + j], j);
            }
            editGroupComponents[i].SetForceAce(GlobalDatas_V3.m_userdata.m_force[i][7]);
        }
    }

    /// <summary>
    /// Reads all three panels into the globals and validates each group. It then either shows an
    /// error dialog or builds and queues a save, after which Update returns to home.
    /// </summary>
    public void OnClickSubmitButton()
    {
        SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);

        CreateForceData(0);
        CreateForceData(1);
        CreateForceData(2);

        List<byte> forceNum = new List<byte>();
        // isForceError codes as used here: 2 shows the no-battleship error, 3 the cost error, and
        // 6 the no-force message.
        byte group1Okflg = editGroupComponents[0].isForceError();
        byte group2Okflg = editGroupComponents[1].isForceError();
        byte group3Okflg = editGroupComponents[2].isForceError();
        // forceNum marks a group for saving unless its code is 2 or 6. Example: codes A=0, B=6,
        // C=0 give forceNum {1, 0, 1}.
        forceNum.Add((byte)(group1Okflg == 2 || group1Okflg == 6 ? 0 : 1));
        forceNum.Add((byte)(group2Okflg == 2 || group2Okflg == 6 ? 0 : 1));
        forceNum.Add((byte)(group3Okflg == 2 || group3Okflg == 6 ? 0 : 1));

        // Checks run in order: any battleship error wins over any cost error, and only after both
        // is a save attempted.
        if (group1Okflg == 2 || group2Okflg == 2 || group3Okflg == 2)
        {
            DialogPopup_V3 dialog = GetDialogPopup("ForceError");
            dialog.Init("部隊に戦艦が存在しません！\n戦艦を編成してください。\n\n" +
                            (group1Okflg == 2 ? " [Group-A] " : string.Empty) +
                            (group2Okflg == 2 ? " [Group-B] " : string.Empty) +
                            (group3Okflg == 2 ? " [Group-C] " : string.Empty),
                            delegate () { });
        }
        else if (group1Okflg == 3 || group2Okflg == 3 || group3Okflg == 3)
        {

            DialogPopup_V3 dialog = GetDialogPopup("ForceError");
            dialog.Init("コストが超過しているグループがあります。\n正しく編成を行ってください。\n\n" +
                            (group1Okflg == 3 ? " [Group-A] " : string.Empty) +
                            (group2Okflg == 3 ? " [Group-B] " : string.Empty) +
                            (group3Okflg == 3 ? " [Group-C] " : string.Empty),
                            delegate () { });

        }
        else if (forceNum[0] == 1 || forceNum[1] == 1 || forceNum[2] == 1)
        {
            // The request holds one force per marked group; with {1, 0, 1} it is made for 2.
            save_force_temp = new PrilaLio.GameConnectProt.v3_save_force_ace_Q();
            save_force_temp.make_force(forceNum[0] + forceNum[1] + forceNum[2]);
            save_force_temp.num = (short)(forceNum[0] + forceNum[1] + forceNum[2]);

            // forceDataOffset packs the marked groups densely. In that example Group-A goes to
            // offset 0 and Group-C to offset 1, with force_index 1 and 3.
            int forceDataOffset = 0;
            if (forceNum[0] == 1)
            {
                setForceToGSS(ref save_force_temp, forceDataOffset, 0);
                ++forceDataOffset;
            }
            if (forceNum[1] == 1)
            {
                setForceToGSS(ref save_force_temp, forceDataOffset, 1);
                ++forceDataOffset;
            }
            if (forceNum[2] == 1)
            {
                setForceToGSS(ref save_force_temp, forceDataOffset, 2);
                ++forceDataOffset;
            }

            // Set before queuing so that Update finishes the submit once the queue drains.
            submitFlg = true;
            mainCanvas.FindChild("GrayPanel").gameObject.SetActive(true);
            // The ticket job comes before the save job, whose request lambda calls GetTicketID
            // when it runs.
            SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetTicketThread(
                                                                                                                                   NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
            SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(createSaveForceThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
            SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet();

        }
        else
        {
            // Reached only when every group's code is 6, since code 2 is handled first.
            DialogPopup_V3 dialog = GetDialogPopup("ForceError");
            dialog.Init("部隊が存在しません！\nエースと戦艦を編成して下さい。\n\n" +
                            (group1Okflg == 6 || group1Okflg == 9 ? " [Group-A] " : string.Empty) +
                            (group2Okflg == 6 || group2Okflg == 9 ? " [Group-B] " : string.Empty) +
                            (group3Okflg == 6 || group3Okflg == 9 ? " [Group-C] " : string.Empty),
                            delegate () { });
        }
    }

    /// <summary>
    /// Same validation and save as OnClickSubmitButton, but it sets questFlg so Update stays on
    /// this scene. During the tutorial it also queues a tutorial progress job.
    /// </summary>
    public void OnClickQuestSubmitButton()
    {
        SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);

        CreateForceData(0);
        CreateForceData(1);
        CreateForceData(2);

        List<byte> forceNum = new List<byte>();
        byte group1Okflg = editGroupComponents[0].isForceError();
        byte group2Okflg = editGroupComponents[1].isForceError();
        byte group3Okflg = editGroupComponents[2].isForceError();
        forceNum.Add((byte)(group1Okflg == 2 || group1Okflg == 6 ? 0 : 1));
        forceNum.Add((byte)(group2Okflg == 2 || group2Okflg == 6 ? 0 : 1));
        forceNum.Add((byte)(group3Okflg == 2 || group3Okflg == 6 ? 0 : 1));

        if (group1Okflg == 2 || group2Okflg == 2 || group3Okflg == 2)
        {
            DialogPopup_V3 dialog = GetDialogPopup("ForceError");
            dialog.Init("部隊に戦艦が存在しません！\n戦艦を編成してください。\n\n" +
                            (group1Okflg == 2 ? " [Group-A] " : string.Empty) +
                            (group2Okflg == 2 ? " [Group-B] " : string.Empty) +
                            (group3Okflg == 2 ? " [Group-C] " : string.Empty),
                            delegate () { });
        }
        else if (group1Okflg == 3 || group2Okflg == 3 || group3Okflg == 3)
        {

            DialogPopup_V3 dialog = GetDialogPopup("ForceError");
            dialog.Init("コストが超過しているグループがあります。\n正しく編成を行ってください。\n\n" +
                            (group1Okflg == 3 ? " [Group-A] " : string.Empty) +
                            (group2Okflg == 3 ? " [Group-B] " : string.Empty) +
                            (group3Okflg == 3 ? " [Group-C] " : string.Empty),
                            delegate () { });

        }
        else if (forceNum[0] == 1 || forceNum[1] == 1 || forceNum[2] == 1)
        {
            save_force_temp = new PrilaLio.GameConnectProt.v3_save_force_ace_Q();
            save_force_temp.make_force(forceNum[0] + forceNum[1] + forceNum[2]);
            save_force_temp.num = (short)(forceNum[0] + forceNum[1] + forceNum[2]);

            int forceDataOffset = 0;
            if (forceNum[0] == 1)
            {
                setForceToGSS(ref save_force_temp, forceDataOffset, 0);
                ++forceDataOffset;
            }
            if (forceNum[1] == 1)
            {
                setForceToGSS(ref save_force_temp, forceDataOffset, 1);
                ++forceDataOffset;
            }
            if (forceNum[2] == 1)
            {
                setForceToGSS(ref save_force_temp, forceDataOffset, 2);
                ++forceDataOffset;
            }
            submitFlg = true;
            // Keeps Update from loading the home scene after the save.
            questFlg = true;
            mainCanvas.FindChild("GrayPanel").gameObject.SetActive(true);
            SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetTicketThread(
                                                                                                                                   NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
            // チュートリアル
            if (TutorialProcessController_V3.INSTANCE != null && TutorialProcessController_V3.INSTANCE.progress == TutorialProcessController_V3.TutorialProgress.EDIT_SHIP_SELECT_SUBMIT)
            {
                // Moves the tutorial to COMMAND_SELECT_WAIT; Update advances it to COMMAND_SELECT
                // when the queue drains.
                TutorialProcessController_V3.INSTANCE.progress = TutorialProcessController_V3.TutorialProgress.COMMAND_SELECT_WAIT;
                TutorialProcessController_V3.INSTANCE.ShowTutorialMask();
                // Reports tutorial progress 800 to the server, then fetches a fresh ticket for the
                // save job queued after it.
                SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createTutorialProcessThread(
                    NetworkSetting.IS_DUMMY_CONNECT_DEVELOP,
                    800));
                SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetTicketThread(
                                                                                                                                   NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
                // Stores the same progress value locally.
                GlobalDatas_V3.m_userdata.m_tutorialProcess = 800;
            }

            SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(createSaveForceThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
            SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet();

        }
        else
        {
            // Reached only when every group's code is 6.
            DialogPopup_V3 dialog = GetDialogPopup("ForceError");
            dialog.Init("部隊が存在しません！\nエースと戦艦を編成して下さい。\n\n" +
                            (group1Okflg == 6 ? " [Group-A] " : string.Empty) +
                            (group2Okflg == 6 ? " [Group-B] " : string.Empty) +
                            (group3Okflg == 6 ? " [Group-C] " : string.Empty),
                            delegate () { });
        }
    }

    /// <summary>
    /// Asks for confirmation, then empties the group shown in the snap panel, both on its panel and
    /// in the global slots.
    /// </summary>
    public void OnClickBreakUpButton(GameObject popupObject)
    {
        SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.System_SE);

        GameObject obj = GetPopup(popupObject, "DissolutionPopup_V3");
        DialogPopup_V3 dialog = obj.GetComponent<DialogPopup_V3>();
        dialog.Init("この部隊を解散します。\nよろしいですか？", delegate () {
            editGroupComponents[snapController.groupNumber].ForceDismantle();
            GlobalDatas_V3.m_userdata.forceAllRemove(snapController.groupNumber);
        });
    }

    /// <summary>
    /// Opens the strategy picker; each option calls one of the strategy button methods below. The
    /// panels are then read into the globals, so the globals match the panels before a strategy is
    /// chosen.
    /// </summary>
    public void OnClickAutoOrganizationButton(GameObject popupObject)
    {
        SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.System_SE);

        if (TutorialProcessController_V3.INSTANCE != null)
        {
            if (TutorialProcessController_V3.INSTANCE.progress == TutorialProcessController_V3.TutorialProgress.EDIT_AUTO_ORGANIZATION)
            {
                // Tutorial step: moves from EDIT_AUTO_ORGANIZATION to EDIT_AUTO_LEAVEL when the
                // picker opens.
                TutorialProcessController_V3.INSTANCE.progress = TutorialProcessController_V3.TutorialProgress.EDIT_AUTO_LEAVEL;
            }
        }

        AutoOrganizationPopup_V3 dialog = GetAutoOrganizationPopup(popupObject, "AutoSystemPopup_V3");
        dialog.Init(delegate () { LeaveButton(); }, delegate () { AttackImportanceButton(); }, delegate () { HPImportanceButton(); },
                        delegate () { LevelImportanceButton(); }, delegate () { SpeedImportanceButton(); }, delegate () { DefenseImportanceButton(); });

        CreateForceData(0);
        CreateForceData(1);
        CreateForceData(2);
    }
    /// <summary>
    /// Cycles the shown group's voice. It increments the value and wraps to -1 once it passes
    /// MaxMember(); with MaxMember() = 2 the values go -1, 0, 1, 2, -1.
    /// </summary>
    public void OnClickVoiceChange()
    {
        SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.System_SE);
        voiceNumbers[snapController.groupNumber]++;
        if (voiceNumbers[snapController.groupNumber] > editGroupComponents[snapController.groupNumber].MaxMember())
        {
            voiceNumbers[snapController.groupNumber] = -1;
        }
        editGroupComponents[snapController.groupNumber].ChangeCharacterVoice(voiceNumbers[snapController.groupNumber]);
    }

    /// <summary>
    /// Puts the shown group's voice back to -1 and applies it.
    /// </summary>
    public void ResetVoiceNum()
    {
        voiceNumbers[snapController.groupNumber] = -1;
        editGroupComponents[snapController.groupNumber].ChangeCharacterVoice(voiceNumbers[snapController.groupNumber]);
    }

    /// <summary>
    /// On success it shows the strategy label followed by the auto-organized message; on failure,
    /// the no-placeable-battleship message.
    /// </summary>
    private void SetPopup(bool isAutoEditCheck, string text)
    {
        DialogPopup_V3 dialog = GetDialogPopup("AutoEditPopup");
        if (isAutoEditCheck == true)
        {
            dialog.Init(text + "\n" + "オート編成しました。",
                            delegate () { });
        }
        else
        {
            dialog.Init("配置できる戦艦がありません",
                                delegate () { });
        }
    }

    // typeに戦略に対応した編成のタイプを入力します
    // textにポップアップに表示する文字を入力します
    private void ShowEditPopup(int type, string text)
    {

        SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);

        // Builds group snapController.groupNumber with strategy type 0-5 (see the buttons below).
        // createForce returns whether the build succeeded, and that result picks the popup text.
        EditForceBulider_V3 efb = new EditForceBulider_V3();
        efb.init(snapController.groupNumber);
        bool isAutoEditCheck = efb.createForce(type, 0, null, snapController.groupNumber, null);

        // Repaints the panels from the global slots after the build.
        ReadForceAPP();
        SetPopup(isAutoEditCheck, text);

    }

    //おまかせ
    public void LeaveButton()
    {
        // チュートリアル機能中は「他への誘導」ボタンはアクションを起こさない
        isAutoSettingNow = TutorialProcessController_V3.INSTANCE == null;
        // The static flag is true only while this call runs and only outside the tutorial. It is
        // cleared right after, and the other strategies never set it.
        ShowEditPopup(0, "おまかせ");
        isAutoSettingNow = false;
    }

    //攻撃重視
    public void AttackImportanceButton()
    {
        // Strategy type 1; types 2-5 below follow the same pattern with their own labels.
        ShowEditPopup(1, "攻撃重視");
    }

    //HP重視
    public void HPImportanceButton()
    {
        ShowEditPopup(2, "HP重視");
    }

    //LV重視
    public void LevelImportanceButton()
    {
        ShowEditPopup(3, "レベル重視");
    }

    //速度重視
    public void SpeedImportanceButton()
    {
        ShowEditPopup(4, "速度重視");
    }

    //防御重視
    public void DefenseImportanceButton()
    {
        ShowEditPopup(5, "防御重視");
    }

    //=============================================================
    //通信関係


    //部隊編成取得
    public NetworkThreadObject createLoadForceThread(bool dummy = true)
    {
        // The request sets only the user id.
        return new NetworkThreadObject(() =>
        {
            PrilaLio.GameConnectProt.v3_load_force_ace_Q temp = new PrilaLio.GameConnectProt.v3_load_force_ace_Q();
            temp.user_id = LocalSaveData.getUserID();
            return temp;
        }
        ,
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall(
        (PrilaLio.GameConnect.GssProtocolBase r) =>
        {
            // Overwrites load_force_temp with the reply, which Update later re-applies with the
            // same three passes.
            load_force_temp = (PrilaLio.GameConnectProt.v3_load_force_ace_R)r;
            int forceNum = load_force_temp.force.Length;

            for (int i = 0; i < forceNum; i++)
            {
                // Same 1-based index filter and status rules as in Update. Groups missing from the
                // reply keep their previous slots at this point.
                if ((load_force_temp.force[i].force_index > 0) && (load_force_temp.force[i].force_index <= 3))
                {
                    int index = load_force_temp.force[i].force_index - 1;
                    // m_force_item_id must already hold three entries, or this indexing throws.
                    GlobalDatas_V3.m_userdata.m_force_item_id[index] = load_force_temp.force[i].force_id;
                    //メンバー
                    for (int j = 0; j < 6; j++)
                    {
                        UnitData temp_udata = GlobalDatas.m_userdata.searchItemIDUnitSaveData(load_force_temp.force[i].unit_user_item_ids[j]);
                        CharData temp_cdata = GlobalDatas.m_userdata.searchItemIDCharaSaveData(load_force_temp.force[i].character_user_item_ids[j]);
                        OpData temp_odata = GlobalDatas.m_userdata.searchItemIDOpSaveData(load_force_temp.force[i].option_part_user_item_ids[j]);
                        // はずされていた場合は0にする
                        GlobalDatas_V3.m_userdata.m_force[index][j].UnitNumber = (temp_udata == null ? "0" : (temp_udata.status == 1 ? temp_udata.item_id : "0"));
                        GlobalDatas_V3.m_userdata.m_force[index][j].CharNumber = (temp_cdata == null ? "0" : (temp_cdata.status == 1 ? temp_cdata.item_id : "0"));
                        GlobalDatas_V3.m_userdata.m_force[index][j].OpNumber = (temp_odata == null ? "0" : (temp_odata.status == 1 ? temp_odata.item_id : "0"));
                    }
                    for (int j = 0; j < 9; j++)
                    {
                        CharData temp_cdata = GlobalDatas.m_userdata.searchItemIDCharaSaveData(load_force_temp.force[i].character_user_item_ids[6 + j]);
                        GlobalDatas_V3.m_userdata.m_force[index][8 + UserDef_V3.ForceSubCharacter[j]].CharNumber = (temp_cdata == null ? "0" : (temp_cdata.status == 1 ? temp_cdata.item_id : "0"));
                    }
                }
            }

            //母艦
            for (int i = 0; i < forceNum; i++)
            {
                if ((load_force_temp.force[i].force_index > 0) && (load_force_temp.force[i].force_index <= 3))
                {
                    int index = load_force_temp.force[i].force_index - 1;
                    ShipData temp_udata2 = GlobalDatas.m_userdata.searchItemIDShipSaveData(load_force_temp.force[i].ship_user_item_id);
                    CharData temp_cdata2 = GlobalDatas.m_userdata.searchItemIDCharaSaveData(load_force_temp.force[i].ship_character_user_item_id);
                    OpData temp_odata2 = GlobalDatas.m_userdata.searchItemIDOpSaveData(load_force_temp.force[i].ship_option_part_user_item_id);
                    GlobalDatas_V3.m_userdata.m_force[index][6].UnitNumber = (temp_udata2 == null ? "0" : (temp_udata2.status == 1 ? temp_udata2.item_id : "0"));
                    GlobalDatas_V3.m_userdata.m_force[index][6].CharNumber = (temp_cdata2 == null ? "0" : (temp_cdata2.status == 1 ? temp_cdata2.item_id : "0"));
                    GlobalDatas_V3.m_userdata.m_force[index][6].OpNumber = (temp_odata2 == null ? "0" : (temp_odata2.status == 1 ? temp_odata2.item_id : "0"));
                }
            }
            //隊長
            for (int i = 0; i < forceNum; i++)
            {
                if ((load_force_temp.force[i].force_index > 0) && (load_force_temp.force[i].force_index <= 3))
                {
                    int index = load_force_temp.force[i].force_index - 1;
                    AceUnitData temp_udata = GlobalDatas_V3.m_userdata.searchItemIDAceUnitSaveData(load_force_temp.force[i].leader_id);
                    AceCharData temp_cdata = GlobalDatas_V3.m_userdata.searchItemIDAceCharaSaveData(load_force_temp.force[i].leader_character_id);
                    OpData temp_odata = GlobalDatas.m_userdata.searchItemIDOpSaveData(load_force_temp.force[i].leader_option_part);
                    GlobalDatas_V3.m_userdata.m_force[index][7].UnitNumber = (temp_udata == null ? "0" : temp_udata.item_id);
                    GlobalDatas_V3.m_userdata.m_force[index][7].CharNumber = (temp_cdata == null ? "0" : temp_cdata.item_id);
                    GlobalDatas_V3.m_userdata.m_force[index][7].OpNumber = (temp_odata == null ? "0" : (temp_odata.status == 1 ? temp_odata.item_id : "0"));
                }
            }

        }),

        SingletonMonoBehaviour<NetworkManager_V3>.Instance.createErrorCall(
        new NetworkManager_V3.addCallback(() =>
        {
        })), dummy, 200);
    }


    //部隊編成保存
    public NetworkThreadObject createSaveForceThread(bool dummy = true)
    {

        // The user id and ticket id are stamped onto save_force_temp when the job runs, after the
        // preceding ticket job.
        return new NetworkThreadObject(() =>
        {
            save_force_temp.user_id = LocalSaveData.getUserID();
            save_force_temp.ticket_id = SingletonMonoBehaviour<NetworkManager_V3>.Instance.GetTicketID();
            return save_force_temp;

        },
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall(
        (PrilaLio.GameConnect.GssProtocolBase r) =>
        {
            // On success the shown group becomes the leader, the voice array is stored and the
            // force is saved. The array reference itself is assigned, so later voice changes here
            // also change the stored one.
            GlobalDatas_V3.m_userdata.m_force_leader = (byte)snapController.groupNumber;
            GlobalDatas_V3.m_userdata.m_voiceNumbers = voiceNumbers;
            GlobalDatas_V3.saveForce();
        }),

        SingletonMonoBehaviour<NetworkManager_V3>.Instance.createErrorCall(
        new NetworkManager_V3.addCallback(() =>
        {
            // On failure the global force is reloaded with loadForce, the same call made when
            // leaving without saving.
            GlobalDatas_V3.loadForce();
        })), dummy, 200);
    }

    /// <summary>
    /// Reads one group's panels into its global slot list; an empty or null force id becomes "0"
    /// first.
    /// </summary>
    private void CreateForceData(byte force_num)
    {

        if (GlobalDatas_V3.m_userdata.m_force_item_id[force_num] == string.Empty || GlobalDatas_V3.m_userdata.m_force_item_id[force_num] == null)
        {
            GlobalDatas_V3.m_userdata.m_force_item_id[force_num] = "0";
        }

        // Member panels 0-5 supply unit, character, option part and tactics order for slots 0-5;
        // only these slots carry OrderNumber.
        for (int i = 0; i < 6; i++)
        {
            GlobalDatas_V3.m_userdata.m_force[force_num][i].UnitNumber = editGroupComponents[force_num].member_Components[i].unitComponent.itemID;
            GlobalDatas_V3.m_userdata.m_force[force_num][i].CharNumber = editGroupComponents[force_num].member_Components[i].unitCharComponent.itemID;
            GlobalDatas_V3.m_userdata.m_force[force_num][i].OpNumber = editGroupComponents[force_num].member_Components[i].unitOptionalPartsComponent.itemID;
            GlobalDatas_V3.m_userdata.m_force[force_num][i].OrderNumber = editGroupComponents[force_num].member_Components[i].tacticsComponent.orderNumber;
        }
        //サブ
        GlobalDatas_V3.m_userdata.m_force[force_num][8].CharNumber = editGroupComponents[force_num].member_Components[0].unitSubCharComponent.itemID;
        // Slots 8-13 hold each member's sub character, with member k at slot 8+k.
        GlobalDatas_V3.m_userdata.m_force[force_num][9].CharNumber = editGroupComponents[force_num].member_Components[1].unitSubCharComponent.itemID;
        GlobalDatas_V3.m_userdata.m_force[force_num][10].CharNumber = editGroupComponents[force_num].member_Components[2].unitSubCharComponent.itemID;
        GlobalDatas_V3.m_userdata.m_force[force_num][11].CharNumber = editGroupComponents[force_num].member_Components[3].unitSubCharComponent.itemID;
        GlobalDatas_V3.m_userdata.m_force[force_num][12].CharNumber = editGroupComponents[force_num].member_Components[4].unitSubCharComponent.itemID;
        GlobalDatas_V3.m_userdata.m_force[force_num][13].CharNumber = editGroupComponents[force_num].member_Components[5].unitSubCharComponent.itemID;

        // Slots 14-16 hold the mother ship's three sub characters.
        GlobalDatas_V3.m_userdata.m_force[force_num][14].CharNumber = editGroupComponents[force_num].motherShip_Component.msSubCharComponents[0].itemID;
        GlobalDatas_V3.m_userdata.m_force[force_num][15].CharNumber = editGroupComponents[force_num].motherShip_Component.msSubCharComponents[1].itemID;
        GlobalDatas_V3.m_userdata.m_force[force_num][16].CharNumber = editGroupComponents[force_num].motherShip_Component.msSubCharComponents[2].itemID;

        // Slot 6 holds the mother ship unit, character and option part.
        GlobalDatas_V3.m_userdata.m_force[force_num][6].UnitNumber = editGroupComponents[force_num].motherShip_Component.msUnitComponent.itemID;
        GlobalDatas_V3.m_userdata.m_force[force_num][6].CharNumber = editGroupComponents[force_num].motherShip_Component.msCharComponent.itemID;
        GlobalDatas_V3.m_userdata.m_force[force_num][6].OpNumber = editGroupComponents[force_num].motherShip_Component.msOptionalPartsComponent.itemID;

        // Slot 7 holds the leader ace unit and character; its option part comes from the leader
        // panel's msOptionalPartsComponent.
        GlobalDatas_V3.m_userdata.m_force[force_num][7].UnitNumber = editGroupComponents[force_num].leader_Component.aceUnitComponent.itemID;
        GlobalDatas_V3.m_userdata.m_force[force_num][7].CharNumber = editGroupComponents[force_num].leader_Component.aceCharComponent.itemID;
        GlobalDatas_V3.m_userdata.m_force[force_num][7].OpNumber = editGroupComponents[force_num].leader_Component.msOptionalPartsComponent.itemID;
    }

    /// <summary>
    /// Copies global group index (0-2) into request entry offset. force_index is written 1-based to
    /// match the filter used when loading.
    /// </summary>
    private void setForceToGSS(ref PrilaLio.GameConnectProt.v3_save_force_ace_Q temp, int offset, int index)
    {
        temp.force[offset].force_index = (byte)(index + 1);
        temp.force[offset].force_id = GlobalDatas_V3.m_userdata.m_force_item_id[index];
        for (int i = 0; i < 6; i++)
        {
            temp.force[offset].unit_user_item_ids[i] = GlobalDatas_V3.m_userdata.m_force[index][i].UnitNumber;
            temp.force[offset].character_user_item_ids[i] = GlobalDatas_V3.m_userdata.m_force[index][i].CharNumber;
            temp.force[offset].option_part_user_item_ids[i] = GlobalDatas_V3.m_userdata.m_force[index][i].OpNumber;
        }

        temp.force[offset].ship_user_item_id = GlobalDatas_V3.m_userdata.m_force[index][6].UnitNumber;
        temp.force[offset].ship_character_user_item_id = GlobalDatas_V3.m_userdata.m_force[index][6].CharNumber;
        temp.force[offset].ship_option_part_user_item_id = GlobalDatas_V3.m_userdata.m_force[index][6].OpNumber;

        temp.force[offset].leader_id = GlobalDatas_V3.m_userdata.m_force[index][7].UnitNumber;
        temp.force[offset].leader_character_id = GlobalDatas_V3.m_userdata.m_force[index][7].CharNumber;
        temp.force[offset].leader_option_part = GlobalDatas_V3.m_userdata.m_force[index][7].OpNumber;

        //サブキャラ
        temp.force[offset].character_user_item_ids[6] = GlobalDatas_V3.m_userdata.m_force[index][8].CharNumber;//0
        temp.force[offset].character_user_item_ids[7] = GlobalDatas_V3.m_userdata.m_force[index][9].CharNumber;//1
        temp.force[offset].character_user_item_ids[8] = GlobalDatas_V3.m_userdata.m_force[index][10].CharNumber;//2
        temp.force[offset].character_user_item_ids[9] = GlobalDatas_V3.m_userdata.m_force[index][11].CharNumber;//3
        temp.force[offset].character_user_item_ids[10] = GlobalDatas_V3.m_userdata.m_force[index][12].CharNumber;//4
        temp.force[offset].character_user_item_ids[11] = GlobalDatas_V3.m_userdata.m_force[index][13].CharNumber;//5

        // Character ids 6-11 carry the member sub characters from slots 8-13, and ids 12-14 the
        // mother ship sub characters from slots 14-16, so the array needs at least 15 entries.
        temp.force[offset].character_user_item_ids[12] = GlobalDatas_V3.m_userdata.m_force[index][14].CharNumber;//母艦0
        temp.force[offset].character_user_item_ids[13] = GlobalDatas_V3.m_userdata.m_force[index][15].CharNumber;//母艦1
        temp.force[offset].character_user_item_ids[14] = GlobalDatas_V3.m_userdata.m_force[index][16].CharNumber;//母艦2
    }

    //=============================================================
    //各場面繊維関係
    //編成へ


    public void OnClickCreateALLForceData()
    {
        // The same panel-to-global copy for all groups that the submit handlers perform first.
        CreateForceData(0);
        CreateForceData(1);
        CreateForceData(2);
    }

    //ホーム
    public void HomeButton()
    {


        // CheckForce decides whether to leave at once or to ask first; both paths call loadForce
        // before moving home.
        if (GlobalDatas_V3.CheckForce() == true)
        {

            SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.System_Message_Off_SE);

            GlobalDatas_V3.loadForce();
            MoveSceneTo("HomeScene_V3");

        }
        else
        {

            SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.System_Message_On_SE);

            CommonPopup_V3 dialog = GetCommonPopup("ForceCheckPopup");
            dialog.Init("編成が完了しておりませんが\nよろしいでしょうか？",
                            delegate ()
                            {
                                GlobalDatas_V3.loadForce();
                                MoveSceneTo("HomeScene_V3");
                            },
                            delegate ()
                            {
                                // Cancel only sets AndroidEscapeKey_V3.controlFlg and stays on the
                                // screen.
                                AndroidEscapeKey_V3.controlFlg = true;
                            });

        }
    }

    //シーン変更
    public void MoveSceneTo(string name)
    {
        // The scene changes only through the connection canvas; without its instance this call
        // does nothing. Its callback collects garbage before loading the level.
        if (SingletonMonoBehaviour<ConnectCanvas_V3>.Instance != null)
        {
            SingletonMonoBehaviour<ConnectCanvas_V3>.Instance.StartConnection(() =>
            {
                System.GC.Collect();
                Application.LoadLevel(name);
            });
        }
    }

    //←ボタン処理
    public void BackButton(EditPanelPopup_V3 popupCom)
    {
        //編成に不備がないか確認
        if (GlobalDatas_V3.CheckForce() == true)
        {
            // Reloads the global force, repaints the panels from it and closes the popup; the
            // confirm path does the same.
            GlobalDatas_V3.loadForce();
            ReadForceAPP();
            popupCom.Disappear();
        }
        else
        {
            CommonPopup_V3 dialog = GetCommonPopup("ForceCheckPopup");
            dialog.Init("編成が完了しておりませんが\nよろしいでしょうか？",
                            delegate ()
                            {
                                GlobalDatas_V3.loadForce();
                                ReadForceAPP();
                                popupCom.Disappear();
                            },
                            delegate ()
                            {

                            });
        }
        // Plays after either branch, so it sounds even while the confirm dialog is open.
        SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);
    }

    public void CalcCanUseCost()
    {
        // Remaining cost plus the selected icon's own cost; for example, max 100, current 80 and
        // selected 15 give 35.
        canUseCost = currentMaxCost - currentCost + selectedIconCost;
    }

    private CommonPopup_V3 GetCommonPopup(string objectName)
    {
        // The check and error popups come from the serialized prefabs, while the auto popup uses
        // the prefab passed in.
        GameObject obj = GetPopup(forceCheckPopupPrefab, objectName);
        return obj.GetComponent<CommonPopup_V3>();

    }

    private AutoOrganizationPopup_V3 GetAutoOrganizationPopup(GameObject popupObject, string objectName)
    {
        GameObject obj = GetPopup(popupObject, objectName);
        return obj.GetComponent<AutoOrganizationPopup_V3>();
    }

    private DialogPopup_V3 GetDialogPopup(string objectName)
    {
        GameObject obj = GetPopup(forceErrorPopupPrefab, objectName);
        return obj.GetComponent<DialogPopup_V3>();
    }

    private GameObject GetPopup(GameObject popupObject, string objectName)
    {
        // Shows the popup panel and instantiates the prefab under it. Local scale is reset to one
        // because SetParent keeps the world scale by default, and the object is renamed to
        // objectName.
        popupPanel.gameObject.SetActive(true);
        GameObject obj = Instantiate(popupObject);
        Transform transform = obj.transform;
        transform.SetParent(popupPanel);
        transform.localScale = Vector3.one;
        obj.name = objectName;
        return obj;
    }
}
