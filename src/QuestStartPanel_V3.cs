/*
 * Runs the quest start screen. Start queues a ticket request and an item-list load, and fills
 * three name/description slots from the local item database. StartButton compares the player's EN
 * with the selected scenario's cost. If there is enough, it queues ticket,
 * special-weapon-animation and scenario-start requests; otherwise it opens a popup offering EN
 * recovery items or a jump to the shop. Network success callbacks only set fields (response
 * objects, successFlg, isFirstConnectFinished, isReadyAfterUseItem). Update polls those fields,
 * and once the first item load has finished it either retries the start or copies the
 * scenario-start response into BattleData_V3 and loads the battle scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using static PrilaLio.GameConnectProt;
using PrilaLio.GameConnect;
using UnityEngine.UI;

/// <summary>
/// クエスト開始時の各処理を実装するクラス
/// </summary>
public class QuestStartPanel_V3 : MonoBehaviour
{
    /// <summary>
    /// Raised by the scenario-start success callbacks. Update handles it once, doing the
    /// BattleData_V3 hand-off and scheduling the scene load, then clears it.
    /// </summary>
    bool successFlg;
    /// <summary>
    /// Latest scenario-start response. Update reads it only while successFlg is set.
    /// </summary>
    v3_scenario_start_R scenario_start_Respons;
    /// <summary>
    /// Stays null until a weapon animation response arrives. Update only overwrites
    /// BattleData_V3.weapon_animation when this is non-null, so otherwise the singleton keeps
    /// whatever it held before.
    /// </summary>
    v3_get_master_weapon_animation_R weapon_animation_Respons;

    [SerializeField]
    private GameObject popupPanel;       //ポップアップの親になるパネル
    [SerializeField]
    private GameObject popupDialogPrefab;
    [SerializeField]
    private Transform mainCanvas;
    /// <summary>
    /// Recomputed by UpdateHasENItem. It is true only when at least one of the two recovery item
    /// ids has a positive count, and it picks which layout ShowENNoticePopup builds.
    /// </summary>
    public bool hasENItem = false;

    /// <summary>
    /// Count of item 80000101 in the GlobalDatas user items, or 0. A zero count leaves the first
    /// item tile gray and unclickable.
    /// </summary>
    int enRepairNum;
    /// <summary>
    /// Count of item 80000102, or 0. It gates the second tile and the default branch of
    /// OnClickItem.
    /// </summary>
    int enRepairMineNum;

    [SerializeField]
    private Sprite[] cancelSprite;
    [SerializeField]
    private Sprite closeSprite;

    [SerializeField]
    private GameObject ENItemPrefab;     //クエストＥＮ回復アイテムにつけるラベル
    [SerializeField]
    private GameObject popUpPrefab;      //「ポップアップ画像」
    /// <summary>
    /// Base item id. Texture and database lookups use id for the first recovery item and id + 1 for
    /// the second, which matches the literals 80000101 and 80000102 in UpdateHasENItem.
    /// </summary>
    long id = 80000101;
    /// <summary>
    /// Set by the callback passed through ShowENNoticePopup after an item-use request succeeds.
    /// Update then reinitialises the header and reissues QuestStartConnect.
    /// </summary>
    bool isReadyAfterUseItem;

    //初回の通信(v3_load_all_item_list_Q)が終了しているかどうか
    bool isFirstConnectFinished = false;

    /// <summary>
    /// The EN notice dialog instance. OnClickItem reads its OKButton, so OnClickItem can only run
    /// after ShowENNoticePopup has created it.
    /// </summary>
    GameObject errorPopup;
    GameObject popup;

    [SerializeField]
    private ScenarioHeaderPanel_V3 scenarioHeader;
    [SerializeField]
    private ModeSelectPopup_V3 modeSelectPopup;
    [SerializeField]
    private QuestInformationItemManager_V3 m_itemManager;

    /// <summary>
    /// One request object, reused by every run of createGetV3ItemThread; its user_id is refilled
    /// each time the builder runs.
    /// </summary>
    v3_load_all_item_list_Q item_data_temp = new v3_load_all_item_list_Q();
    /// <summary>
    /// Replaced wholesale by the item-list success callback.
    /// </summary>
    public v3_load_all_item_list_R item_data = new v3_load_all_item_list_R();
    public v3_get_all_master_item_R item_master = new v3_get_all_master_item_R();

    /// <summary>
    /// Slots 0 to 2 are filled in Start from ids 13000000101 to 13000000103. A slot stays null when
    /// its lookup returns null.
    /// </summary>
    public string[] bpNames = new string[3];
    public string[] bpDescriptions = new string[3];

    private bool isButtonEnable = true;

    private bool IsButtonEnable
    {
        get 
        {
            return isButtonEnable;
        }

        set 
        {
            isButtonEnable = value;
        }
    }

    // Use this for initialization
    void Start ()
    {
        //情報収集に使う要素
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
        // Queued behind the ticket request. Its success callback sets isFirstConnectFinished,
        // which is what lets Update do any work at all.
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(createGetV3ItemThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));


        // item name and description
        DataBaseV3Item.V3ItemInfo item;
        // Ids are passed as decimal strings, for example "13000000101", and each result fills the
        // same index of bpNames and bpDescriptions.
        item = DataBaseV3Item.searchIDInfo(13000000101L.ToString());
        if (item != null) {
            this.bpNames[0] = item.name;
            this.bpDescriptions[0] = item.description;
        }
        item = DataBaseV3Item.searchIDInfo(13000000102L.ToString());
        if (item != null) {
            this.bpNames[1] = item.name;
            this.bpDescriptions[1] = item.description;
        }
        item = DataBaseV3Item.searchIDInfo(13000000103L.ToString());
        if (item != null) {
            this.bpNames[2] = item.name;
            this.bpDescriptions[2] = item.description;
        }
    }
    
    // Update is called once per frame
    void Update()
    {
        //初回の通信が終了していない場合は処理をスキップ
        if(isFirstConnectFinished == false)
        {
            // Until the initial item load succeeds, Update does nothing. Flags that are already
            // set are not cleared here, so a pending retry or start is deferred rather than
            // dropped.
            return;
        }

        if(isReadyAfterUseItem)
        {
            // The retry path calls QuestStartConnect directly. It skips StartButton's EN
            // comparison and does not turn the GrayPanel on.
            scenarioHeader.Init(false);
            isReadyAfterUseItem = false;
            QuestStartConnect();
        }

        if(successFlg)
        {
            // The BattleData_V3 singleton receives everything the battle scene reads from this
            // screen.
            BattleData_V3 temp = SingletonMonoBehaviour<BattleData_V3>.Instance;

            //特殊ウェポンがある時のみ上書きする
            if(weapon_animation_Respons != null)
            {
                temp.weapon_animation = weapon_animation_Respons.special_weapon_master;
            }

            temp.battle_base_params = scenario_start_Respons.battle_master;
            temp.bp_datas = scenario_start_Respons.bp_data;
            temp.master_num = scenario_start_Respons.master_num;
            // The map is rebuilt from scratch on every start. For a duplicated appli_pos_id the
            // first pos_id seen is kept and later ones are skipped, so Add never meets an existing
            // key.
            temp.appliIdToposId.Clear();
            foreach (var master in scenario_start_Respons.battle_master)  // appli_posid to pos_id
            {
                if (temp.appliIdToposId.ContainsKey(master.appli_pos_id))
                    continue;
                temp.appliIdToposId.Add(master.appli_pos_id,master.pos_id);
            }

            // Four slots default to "0", and only the first min(questItemIds length, item manager
            // count) are overwritten. For example, 3 ids with a count of 2 gives {id0, id1, "0",
            // "0"}.
            temp.item_id = new string[]{"0","0","0","0"};
            int[] inputQuestItemIds = GlobalDatas_V3.m_userdata.m_questItemId;
            int itemCountMax = Mathf.Min(inputQuestItemIds.Length,m_itemManager.GetItemCount());
            for (int itemIndex = 0; itemIndex < itemCountMax; ++itemIndex) {
                temp.item_id[itemIndex] = inputQuestItemIds[itemIndex].ToString();
            }

            //最後にセットアップしていた処理を実行し終わった後に画面遷移させる
            if (mainCanvas != null)
            {
                // Hides the overlay that StartButton switched on before connecting.
                mainCanvas.FindChild("GrayPanel").gameObject.SetActive(false);
            }

            IsButtonEnable = true;

            if (SingletonMonoBehaviour<ConnectCanvas_V3>.Instance != null)
            {
                // The scene change waits for ConnectCanvas_V3's completion delegate. Holding O at
                // that moment picks "Version3_Battle_main" instead of "BattleScene_V3". If there
                // is no ConnectCanvas_V3 instance, no scene load is scheduled, but the flag below
                // is still cleared.
                SingletonMonoBehaviour<ConnectCanvas_V3>.Instance.StartConnection(
                    delegate ()　//通信終了後に実行
                    {
                        if (Input.GetKey(KeyCode.O))
                        {
                            Application.LoadLevel("Version3_Battle_main");
                        }
                        else
                        {
                            Application.LoadLevel("BattleScene_V3");
                        }
                    }
                );
            }

            // Cleared after scheduling, so the hand-off runs once per successful response.
            successFlg = false;

            // The tutorial advances here only from PLAY_MODE_SELECT; any other stage is left as it
            // is.
            if (TutorialProcessController_V3.INSTANCE != null
                && TutorialProcessController_V3.INSTANCE.progress == TutorialProcessController_V3.TutorialProgress.PLAY_MODE_SELECT)
            {
                TutorialProcessController_V3.INSTANCE.progress = TutorialProcessController_V3.TutorialProgress.BATTLE_START;
            }
        }
    }

    private void UpdateHasENItem()
    {
        // All three values are reset before the scan so that counts from an earlier call cannot
        // linger. If an id appears twice, the last positive entry wins. Example: {80000101: 0,
        // 80000102: 3} gives hasENItem true, enRepairNum 0, enRepairMineNum 3.
        hasENItem = false;
        enRepairNum = 0;
        enRepairMineNum = 0;

        foreach (ItemData item in GlobalDatas.m_userdata.m_items)
        {
            if (item.id == 80000101)        //修理物
            {
                if (item.m_num > 0)
                {
                    hasENItem = true;
                    enRepairNum = item.m_num;
                }
            }
            else if (item.id == 80000102)   //修理機
            {
                if (item.m_num > 0)
                {
                    hasENItem = true;
                    enRepairMineNum = item.m_num;
                }
            }
        }
    }

    /// <summary>
    /// callbackFunc is not run here. It is carried into the item tiles' click handlers, then
    /// through OnClickItem into the item-use success callback.
    /// </summary>
    private void ShowENNoticePopup(System.Action callbackFunc)
    {
        // Activating the panel also makes StartButton ignore further presses.
        popupPanel.SetActive(true);

        //ポップアップにアタッチされている
        errorPopup = Instantiate(popupDialogPrefab) as GameObject;
        errorPopup.name = "DissolutionPopup_V3";
        errorPopup.transform.SetParent(popupPanel.transform);
        errorPopup.transform.localScale = Vector3.one;

        // With items, the dialog's OKButton is turned into a small close button at the top right,
        // and two item tiles are placed side by side at x = -75 and x = 75.
        if(hasENItem)
        {

            // アイテム所持してるトキ用
            errorPopup.GetComponent<DialogPopup_V3>().Init("クエストＥＮが不足しています。\nアイテムでＥＮを回復させることが出来ます", () => { });

            // The dialog's own close handling lives inside DialogPopup_V3; the action passed to
            // Init is empty.
            GameObject closeButton = errorPopup.transform.FindChild("OKButton").gameObject;
            closeButton.GetComponent<Image>().sprite = closeSprite;
            closeButton.transform.localPosition = new Vector3(190f, 123f, 0f);
            closeButton.GetComponent<RectTransform>().sizeDelta = new Vector2(68, 54);

            Destroy(closeButton.transform.FindChild("Image").gameObject);
            Destroy(closeButton.transform.FindChild("Image (1)").gameObject);

            // Builds paths such as ".../tip/item/it_80000101.png" and ".../it_80000102.png" from
            // id and id + 1.
            string path = GameResourcesRoot.TEXTURE_PATH + "tip/item/it_" + id + ".png";
            Texture theTexture = IResTextureManager.getTexture(path);
            path = GameResourcesRoot.TEXTURE_PATH + "tip/item/it_" + (id + 1) + ".png";
            Texture theTexture2 = IResTextureManager.getTexture(path);

            GameObject ENItem = Instantiate(ENItemPrefab) as GameObject;
            GameObject ENItem2 = Instantiate(ENItemPrefab) as GameObject;
            ENItem.transform.SetParent(errorPopup.transform);
            ENItem2.transform.SetParent(errorPopup.transform);

            //初期化
            ENItem.transform.localScale = new Vector3(1f, 1f, 1f);
            ENItem2.transform.localScale = new Vector3(1f, 1f, 1f);
            ENItem.transform.localPosition = new Vector3(-75f, -45f, 0f);
            ENItem2.transform.localPosition = new Vector3(75f, -45f, 0f);

            //数値変更
            ENItem.transform.GetChild(0).GetComponent<Text>().text = "×" + enRepairNum.ToString();
            ENItem2.transform.GetChild(0).GetComponent<Text>().text = "×" + enRepairMineNum.ToString();

            //説明変更
            ENItem.transform.GetChild(1).GetComponent<Text>().text = "クエストＥＮ回復";
            ENItem2.transform.GetChild(1).GetComponent<Text>().text = "クエストＥＮ回復\n（自分専用）";

            //サムネ変更
            ENItem.GetComponent<RawImage>().texture = theTexture;
            ENItem2.GetComponent<RawImage>().texture = theTexture2;

            //クリック時の処理
            if (enRepairNum > 0)
            {
                ENItem.GetComponent<Button>().onClick.AddListener(() =>
                {
                    OnClickItem(0, callbackFunc);
                });
            }
            else
            {
                ENItem.GetComponent<RawImage>().color = Color.gray;
            }

            if (enRepairMineNum > 0)
            {
                ENItem2.GetComponent<Button>().onClick.AddListener(() =>
                {
                    OnClickItem(1, callbackFunc);
                });
            }
            else
            {
                ENItem2.GetComponent<RawImage>().color = Color.gray;
            }

        }
        else
        {
            // アイテム所持してないトキ用
            GameObject buttonOk = errorPopup.transform.FindChild("OKButton").gameObject;
            // Without items, OKButton is cloned to make a second, shop button. The original moves
            // right by its own width and the clone moves left by the same amount; for example, a
            // width of 200 at x 0 gives 200 and -200.
            GameObject buttonCancel = Instantiate(buttonOk);
            buttonCancel.transform.SetParent(errorPopup.transform);
            
            float δx = buttonOk.GetComponent<RectTransform>().sizeDelta.x;
            buttonOk.transform.localPosition = new Vector3(buttonOk.transform.localPosition.x + δx, buttonOk.transform.localPosition.y, buttonOk.transform.localPosition.z);
            // The original OK button is reskinned with the three cancel sprites.
            buttonOk.GetComponent<Image>().sprite = cancelSprite[0];
            buttonOk.transform.FindChild("Image").GetComponent<Image>().sprite = cancelSprite[1];
            buttonOk.transform.FindChild("Image (1)").GetComponent<Image>().sprite = cancelSprite[2];
            buttonOk.transform.FindChild("Image").GetComponent<RectTransform>().sizeDelta = new Vector2(69, 17);
            // The clone takes its y and z from buttonOk so that both buttons sit on the same row.
            buttonCancel.transform.localPosition = new Vector3(buttonCancel.transform.localPosition.x - δx, buttonOk.transform.localPosition.y, buttonOk.transform.localPosition.z);

            // Listeners added in code are cleared so the clone only navigates to the shop.
            buttonCancel.GetComponent<Button>().onClick.RemoveAllListeners();
            buttonCancel.GetComponent<Button>().onClick.AddListener(() =>
            {
                HomeSceneTitleButton_V3.OnClickGotoVer2ShopQuest();

            });
            errorPopup.GetComponent<DialogPopup_V3>().Init("クエストＥＮが不足しています。\nショップへ移動しますか？", () => { });

        }
    }

    //開始ボタン
    public void StartButton()
    {
        // A popup from an earlier press is still open.
        if (popupPanel.activeSelf == true)
        {
            return;
        }


        if (TutorialProcessController_V3.INSTANCE != null)
        {
            // Unlike Update, this sets BATTLE_START whenever a controller exists, whatever its
            // current stage.
            TutorialProcessController_V3.INSTANCE.progress = TutorialProcessController_V3.TutorialProgress.BATTLE_START;
        }

        // Counts are refreshed before branching because the popup layout depends on them.
        UpdateHasENItem();

        //プレイあろうとするシナリオの必要ENに対する残りENを演算
        if (GlobalDatas.m_userdata.LoaclPoint >= ScenarioData_V3.selectedInfo.en)
        {
            mainCanvas.FindChild("GrayPanel").gameObject.SetActive(true);
            QuestStartConnect();
        }
        else
        {
            // The callback only raises a flag. Update performs the actual retry on a later frame,
            // once it sees the flag.
            ShowENNoticePopup(() => { isReadyAfterUseItem = true; });
        }
    }

    /// <summary>
    /// クエスト開始前の通信
    /// </summary>
    private void QuestStartConnect()
    {
        // Collects one ace id per force whose sortie flag is set, in force order. For example,
        // flags {true, false, true} give the aces of forces 0 and 2.
        var userData = GlobalDatas_V3.m_userdata;

        //クエストに参加する隊に配置してるエースのIDを抽出
        System.Collections.Generic.List<string> aceIDArray = new System.Collections.Generic.List<string>();
        for (int forceIndex = 0; forceIndex < userData.m_sortie_flag.Count; forceIndex++)
        {
            if (userData.m_sortie_flag[forceIndex])
            {
                //配置したエースのIDを取得
                //リーダー固定
                var aceSaveData =
                    userData.searchForceIndexAceUnitSaveData((byte)forceIndex);

                // The force index is cast to byte for the lookup.
                aceIDArray.Add(aceSaveData.id.ToString());
            }
        }

        // アイテム情報の整理を行う
        m_itemManager.UpdateSaveFile();

        //通信設定する
        NetworkManager_V3 netM = SingletonMonoBehaviour<NetworkManager_V3>.Instance;
        //通信情報収集に使う要素
        netM.networkThreadObjectList.Add(netM.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
        //通信本体に使う要素
        netM.networkThreadObjectList.Add(createGetMasterWeaponAnimThread(aceIDArray, NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
        // Queued last. Its success raises successFlg, and Update then also uses the weapon
        // animation response if one was stored.
        netM.networkThreadObjectList.Add(createScenarioStartThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));

        //通信開始
        netM.StartConnet();
    }

    /// <summary>
    /// ＥＮ回復アイテムをタップした時の動作
    /// </summary>
    public void OnClickItem(int in_int, System.Action callbackFunc)
    {
        // The notice dialog's close button is disabled while this popup is open; both close paths
        // below enable it again.
        var buttonClose = errorPopup.transform.FindChild("OKButton").gameObject;
        buttonClose.GetComponent<Button>().enabled = false;

        // This local popup shadows the field of the same name. It is parented under the object
        // named "Canvas", and the name "ItemUsePopup" is how RemoveItemPopup finds it by path.
        GameObject popup = Instantiate(popUpPrefab);
        popup.name = "ItemUsePopup";
        popup.transform.SetParent(GameObject.Find("Canvas").transform);
        popup.transform.localPosition = Vector3.zero;
        popup.transform.localScale = new Vector3(1f, 1f, 1f);
        // DestroyImmediate removes the component within this frame, before the popup is configured
        // below.
        DestroyImmediate(popup.GetComponent<ListItemStatusPopup_V3>());

        //プレハブの設定
        Text name = popup.transform.FindChild("Title").GetComponent<Text>();
        Text description = popup.transform.FindChild("Text").GetComponent<Text>();
        RawImage icon = popup.transform.FindChild("Image").GetComponent<RawImage>();
        //アイコン変更
        string path = GameResourcesRoot.TEXTURE_PATH + "tip/item/it_" + id + ".png";
        Texture itemTexture = IResTextureManager.getTexture(path);
        icon.texture = itemTexture;

        //使用ボタンの設定
        GameObject useButton = popup.transform.FindChild("UseButton").gameObject;
        // Removed at once for the same reason: the use button is rewired by hand below.
        DestroyImmediate(useButton.GetComponent<ListStatupPopupUseButton_V3>());    //メニューにて使用する場合がある為、コンポーネント削除
        useButton.SetActive(true);
        useButton.transform.localPosition = new Vector3(170f, useButton.transform.localPosition.y, useButton.transform.localPosition.z);

        // Carries only the chosen item ID into UseItemConnet.
        ListIconData_V3 tmp = new ListIconData_V3();
        useButton.GetComponent<Button>().onClick.RemoveAllListeners();

        switch (in_int)
        {
            case 0:
                name.text = DataBaseItem.searchIDInfo((int)id).name;
                description.text = DataBaseItem.searchIDInfo((int)id).description;
                tmp.ID = id;
                // The use button is shown in both cases, but it only gets a listener when the
                // matching count is positive.
                if (enRepairNum > 0)
                {
                    useButton.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        //使用した後の色を消し去る
                        useButton.GetComponent<Button>().enabled = false;
                        UseItemConnet(tmp, callbackFunc);
                    });
                }
                break;
            default:
                name.text = DataBaseItem.searchIDInfo((int)id + 1).name;
                description.text = DataBaseItem.searchIDInfo((int)id + 1).description;
                tmp.ID = id + 1;
                if (enRepairMineNum > 0)
                {
                    useButton.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        useButton.GetComponent<Button>().enabled = false;
                        UseItemConnet(tmp, callbackFunc);
                    });
                }
                break;
        }

        //閉じるボタン
        Button closeButton = popup.transform.FindChild("CloseButton").GetComponent<Button>();
        closeButton.onClick.RemoveAllListeners();
        // The close button and the Android escape key both get the same handler: re-enable the
        // dialog's close button, then destroy the popup.
        closeButton.onClick.AddListener(() =>
        {
            buttonClose.GetComponent<Button>().enabled = true;
            Destroy(popup);
        });

        AndroidEscapeKeyAssist_V3 component = popup.GetComponent<AndroidEscapeKeyAssist_V3>();
        component.RemoveAllListeners();
        component.AddListener(() =>
        {
            buttonClose.GetComponent<Button>().enabled = true;
            Destroy(popup);
        });
    }

    /// <summary>
    /// アイテム使用時の通信
    /// </summary>
    /// <param name="data">使用するアイテム</param>
    void UseItemConnet(ListIconData_V3 data, System.Action callbackFunc)
    {
        // Blocks the escape key for one second while the request is sent.
        StartCoroutine(DelaydEscapeKeyEnable());
        
        // Queue order is ticket, then item use, then a save-data load, all sent by the StartConnet
        // call at the end.
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_TITLE));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(createUseItemThread(data, callbackFunc, NetworkSetting.IS_DUMMY_CONNECT_OPITEMLIST));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createLoadSaveDataThread(false));

        SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet();
    }

    //アイテム利用
    private NetworkThreadObject createUseItemThread(ListIconData_V3 data, System.Action callbackFunc, bool dummy = true)
    {
        return new NetworkThreadObject(
            () =>
            {
                use_item_one_Q temp = new use_item_one_Q();
                // These values are read when the queue runs the builder, so the ticket id is the
                // one fetched just before.
                temp.user_id = LocalSaveData.getUserID();
                temp.ticket_id = SingletonMonoBehaviour<NetworkManager_V3>.Instance.GetTicketID();
                // The current EN sent with the request comes from UpdateActionEn.
                temp.now_en = GlobalDatas.m_userdata.UpdateActionEn;
                temp.item_id = (int)data.ID;

                string log = string.Empty;
                log += "temp.user_id: " + LocalSaveData.getUserID() + "\n";
                log += "temp.ticket_id: " + SingletonMonoBehaviour<NetworkManager_V3>.Instance.GetTicketID() + "\n";
                log += "temp.now_en: " + GlobalDatas.m_userdata.UpdateActionEn + "\n";
                log += "temp.item_id: " + (int)data.ID + "\n";

                return temp;
            },
            SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall(
                (GssProtocolBase r) =>
                {
                    // A null response returns without calling callbackFunc, so isReadyAfterUseItem
                    // stays false and no quest retry happens.
                    if (r == null)
                        return;

                    use_item_one_R respons = r as use_item_one_R;

                    // Through ShowENNoticePopup's lambda, this sets isReadyAfterUseItem.
                    if (callbackFunc != null)
                    {
                        callbackFunc();
                    }
                }),
            SingletonMonoBehaviour<NetworkManager_V3>.Instance.createErrorCall(
                () =>
                {
                }),
            dummy);
    }

    /// <summary>
    /// 特殊武器情報を取得する
    /// </summary>
    /// <param name="dummy">ダミーで実行するか</param>
    /// <returns></returns>
    public NetworkThreadObject createGetMasterWeaponAnimThread(List<string> aceIDArray, bool dummy = true)
    {
        return new NetworkThreadObject(
            () =>
            {
                v3_get_master_weapon_animation_Q temp = new v3_get_master_weapon_animation_Q();
                // num is the ace count and id_array is then set to the list's contents, so both
                // agree. Two aces give num 2 and a two-element array.
                temp.num = aceIDArray.Count;
                temp.make_id_array(temp.num);
                temp.id_array = aceIDArray.ToArray();

                string log = "LOG:v3_get_master_weapon_animation_Q { ";
                log += "\n num : " + temp.num;
                log += "\n id_array : {";
                foreach (string item in temp.id_array)
                {
                    log += "\n  anime_data : " + item;
                }
                log += "\n }\n}";

                return temp;

            },
            SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall(
                (GssProtocolBase r) =>
                {
                    if (r == null)
                        return;

                    v3_get_master_weapon_animation_R respons = r as v3_get_master_weapon_animation_R;
                    // Stored for Update, which copies it into BattleData_V3 only when the scenario
                    // start succeeds. A null response leaves the earlier stored value in place.
                    this.weapon_animation_Respons = respons;

                    string log = "LOG:v3_get_master_weapon_animation_R { ";
                    log += "\n num : " + respons.num;
                    log += "\n special_weapon_master : {";
                    foreach (v3_weapon_animation_data item in respons.special_weapon_master)
                    {
                        log += "\n  ace_unit_appli_item_id : " + item.ace_unit_appli_item_id;
                        log += "\n  animation_id : " + item.animation_id;
                        log += "\n  weapon_appli_item_id : " + item.weapon_appli_item_id;
                    }
                    log += "\n }\n}";
                }),
            SingletonMonoBehaviour<NetworkManager_V3>.Instance.createErrorCall(() =>
            {
            }),
            false
        );
    }

    /*クエスト開始にてやりとりをするプロトコル*/
    public NetworkThreadObject createScenarioStartThread(bool dummy = true)
    {
        return new NetworkThreadObject(
            () =>
            {
                v3_scenario_start_Q temp = new v3_scenario_start_Q();
                temp.ticket_id
                    = SingletonMonoBehaviour<NetworkManager_V3>.Instance.GetTicketID();
                temp.user_id = LocalSaveData.getUserID();
                // The EN cost comes from the selected scenario, and the current EN is cast to
                // short for the request.
                temp.use_en = ScenarioData_V3.selectedInfo.en;
                temp.scenario_id = ScenarioData_V3.selectedInfo.id;
                temp.now_en = (short)GlobalDatas.m_userdata.LoaclPoint;
                // Play mode is fixed at 1 and the leader force is always the one sent.
                temp.play_mode = 1;
                
                //リーダー固定
                temp.force_id = GlobalDatas_V3.m_userdata.GetLeaderForceItemID();

                //ルームに紐付くものは未使用
                temp.multiplay_room_id = "0";
                // Room name is empty, host and user count are 0, and the user id array is empty.
                temp.multiplay_room_name = string.Empty;
                temp.multiplay_host_user_id = 0;
                temp.multiplay_user_num = 0;
                temp.multiplay_user_ids = new int[0];

                string log = "v3_scenario_start_Q\n";
                log += "\ntemp.ticket_id : " + temp.ticket_id;
                log += "\ntemp.user_id : " + temp.user_id;
                log += "\ntemp.use_en : " + temp.use_en;
                log += "\ntemp.scenario_id : " + temp.scenario_id;
                log += "\ntemp.now_en : " + temp.now_en;
                log += "\ntemp.play_mode : " + temp.play_mode;
                log += "\ntemp.force_id : " + temp.force_id;
                log += "\ntemp.multiplay_room_id : " + temp.multiplay_room_id;
                log += "\ntemp.multiplay_room_name : " + temp.multiplay_room_name;
                log += "\ntemp.multiplay_host_user_id : " + temp.multiplay_host_user_id;
                log += "\ntemp.multiplay_user_num : " + temp.multiplay_user_num;
                log += "\ntemp.multiplay_user_ids.Length : " + temp.multiplay_user_ids.Length;

                return temp;
            },
            SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall(
                (GssProtocolBase r) =>
                {
                    v3_scenario_start_R respons = r as v3_scenario_start_R;
                    // The response is stored before the flag is raised, so Update sees both
                    // together.
                    scenario_start_Respons = respons;

                    successFlg = true;
                }),
            SingletonMonoBehaviour<NetworkManager_V3>.Instance.createErrorCall(
                () =>
                {
                }),
             false);
    }

    /*クエスト開始にてやりとりをするプロトコル*/
    public void TestStartButton()
    {
        // Reads slot 7 of forces 0 to 2 directly. It skips the EN check and the item manager save,
        // and it needs at least three sortie flags and forces.
        List<string> aceIDArray = new List<string>();
        if (GlobalDatas_V3.m_userdata.m_sortie_flag[0])
        {
            aceIDArray.Add(
                GlobalDatas_V3.m_userdata.m_force[0][7].UnitNumber);
        }

        if (GlobalDatas_V3.m_userdata.m_sortie_flag[1])
        {
            aceIDArray.Add(
                GlobalDatas_V3.m_userdata.m_force[1][7].UnitNumber);
        }

        if (GlobalDatas_V3.m_userdata.m_sortie_flag[2])
        {
            aceIDArray.Add(
                GlobalDatas_V3.m_userdata.m_force[2][7].UnitNumber);
        }
        mainCanvas.FindChild("GrayPanel").gameObject.SetActive(true);
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(createGetMasterWeaponAnimThread(aceIDArray, NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
        // Uses the test builder, which sends an EN cost of 0.
        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(Test_v3_scenario_start_Q(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));

        SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet();
    }

    public NetworkThreadObject Test_v3_scenario_start_Q(bool dummy = true)
    {
        return new NetworkThreadObject(
            () =>
            {
                v3_scenario_start_Q temp = new v3_scenario_start_Q();
                temp.ticket_id
                    = SingletonMonoBehaviour<NetworkManager_V3>.Instance.GetTicketID();
                temp.user_id = LocalSaveData.getUserID();
                // The cost is sent as 0; everything else matches createScenarioStartThread apart
                // from how the empty user id array is built.
                temp.use_en = 0;
                temp.scenario_id = ScenarioData_V3.selectedInfo.id;
                temp.now_en = (short)GlobalDatas.m_userdata.LoaclPoint;
                temp.play_mode = 1;
                
                //隊リーダー固定
                temp.force_id = GlobalDatas_V3.m_userdata.GetLeaderForceItemID();

                //ルームに紐付くものは未使用
                temp.multiplay_room_id = "0";
                temp.multiplay_room_name = string.Empty;
                temp.multiplay_host_user_id = 0;
                temp.multiplay_user_num = 0;
                temp.make_multiplay_user_ids(0);

                string log = "v3_scenario_start_Q\n";
                log += "\ntemp.ticket_id : " + temp.ticket_id;
                log += "\ntemp.user_id : " + temp.user_id;
                log += "\ntemp.use_en : " + temp.use_en;
                log += "\ntemp.scenario_id : " + temp.scenario_id;
                log += "\ntemp.now_en : " + temp.now_en;
                log += "\ntemp.play_mode : " + temp.play_mode;
                log += "\ntemp.force_id : " + temp.force_id;
                log += "\ntemp.multiplay_room_id : " + temp.multiplay_room_id;
                log += "\ntemp.multiplay_room_name : " + temp.multiplay_room_name;
                log += "\ntemp.multiplay_host_user_id : " + temp.multiplay_host_user_id;
                log += "\ntemp.multiplay_user_num : " + temp.multiplay_user_num;
                log += "\ntemp.multiplay_user_ids.Length : " + temp.multiplay_user_ids.Length;

                return temp;
            },
            SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall(
                (GssProtocolBase r) =>
                {
                    v3_scenario_start_R respons = r as v3_scenario_start_R;
                    scenario_start_Respons = respons;

                    successFlg = true;
                }),
            SingletonMonoBehaviour<NetworkManager_V3>.Instance.createErrorCall(
                () =>
                {
                }),
             false);
    }

    public NetworkThreadObject createGetV3ItemThread(bool dummy = true)
    {
        return new NetworkThreadObject(
            () =>
            {
                // The same request object is refilled and returned on every run.
                item_data_temp.user_id = LocalSaveData.getUserID();
                return item_data_temp;
            },
            SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall(
                (GssProtocolBase r) =>
                {
                    item_data = r as v3_load_all_item_list_R;

                    // All counts are zeroed first, so any id absent from the response reads as 0.
                    for (int i = 0; i < GlobalDatas_V3.m_userdata.CurrentBPItemNum.Length; i++) {
                        GlobalDatas_V3.m_userdata.CurrentBPItemNum[i] = 0;
                    }
                    // Item ids are compared as strings. A response holding only {"13000000102",
                    // num 4} gives [0, 4, 0].
                    foreach (v3_item_save_data item in item_data.item_array)
                    {
                        if(item.item_id == 13000000101L.ToString()) {
                            GlobalDatas_V3.m_userdata.CurrentBPItemNum[0] = item.num;
                        } else if(item.item_id == 13000000102L.ToString()) {
                            GlobalDatas_V3.m_userdata.CurrentBPItemNum[1] = item.num;
                        } else if(item.item_id == 13000000103L.ToString()) {
                            GlobalDatas_V3.m_userdata.CurrentBPItemNum[2] = item.num;
                        }
                    }

                    //通信が終了したフラグを立てる
                    isFirstConnectFinished = true;
                }),
            SingletonMonoBehaviour<NetworkManager_V3>.Instance.createErrorCall(
                () =>
                {
                    //通信エラー未設定
                }),
             false);
    }

    /// <summary>
    /// Closes every dialog under "Canvas/ErrorPopupPanel" by calling its OKButton, then fires the
    /// item popup's escape listener, which re-enables the dialog's close button and destroys the
    /// popup as wired in OnClickItem.
    /// </summary>
    private void RemoveItemPopup()
    {
        GameObject errorPopupPanel = GameObject.Find("Canvas/ErrorPopupPanel");
        if (errorPopupPanel != null)
        {
            foreach (Transform child in errorPopupPanel.transform)
            {
                // Each child of the panel must carry DialogPopup_V3.
                child.gameObject.GetComponent<DialogPopup_V3>().OKButton();
            }
        }
        

        GameObject itemPopup = GameObject.Find("Canvas/ItemUsePopup");
        if (itemPopup != null)
        {
            AndroidEscapeKeyAssist_V3 component = itemPopup.GetComponent<AndroidEscapeKeyAssist_V3>();
            component.RunListener();
        }
    }

    /// <summary>
    /// Static, so the flag it changes is shared. WaitForSeconds uses scaled time. If two runs
    /// overlap, one started at 0.5 s sets controlFlg back to true at 1.0 s while the later one is
    /// still waiting.
    /// </summary>
    public static IEnumerator DelaydEscapeKeyEnable()
    {
        AndroidEscapeKey_V3.controlFlg = false;
        yield return new WaitForSeconds(1.0f);
        AndroidEscapeKey_V3.controlFlg = true;
    }
}
