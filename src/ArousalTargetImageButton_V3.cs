/*
 * Drives the base-card slot of the arousal screen. Tapping the slot opens a tabbed list of ace
 * units and characters. Picking one runs SetIconItemID, which shows the card, looks up its arouse
 * recipe, builds material frames and pre-fills a reusable request object for the chosen type.
 * OnClickConfirmButton checks capital, completes that request's material lists from the recipe and
 * the selected toggles, then queues a ticket request followed by the arouse request. The success
 * callback only raises connectFlg, and Update later plays the animation, shows the post-arousal
 * card and resets the slot. selectType, arouseData and the two request objects are shared by these
 * steps, so a target must be picked before confirming.
 */
using UnityEngine;
using static PrilaLio.GameConnectProt;
using PrilaLio.GameConnect;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class ArousalTargetImageButton_V3 : MonoBehaviour, IPointerUpHandler
{
    /// <summary>
    /// Several fields below are wired in the Inspector; the code reaches each one without a null
    /// check, so each must be assigned before the matching method runs.
    /// </summary>
    [SerializeField]
    private GameObject listPopupObj;

    [SerializeField]
    private ArousalSceneManager_V3 sceneManager;

    [SerializeField]
    GameObject materialCardFramePrefab;
    [SerializeField]
    GameObject materialCoreFramePrefab;

    [SerializeField]
    GameObject arousalMaterialListFrame;
    [SerializeField]
    ArousalMaterialCheck arousalMaterialCheck;
    [SerializeField]
    GameObject arousalView;

    /// <summary>
    /// Card frames built by OnClickMaterialListButton, one per required unit or character.
    /// DestroyMaterialFrames destroys and empties them before each rebuild.
    /// </summary>
    private List<GameObject> needCard = new List<GameObject>();
    /// <summary>
    /// Core frames built by OnClickMaterialListButton, one per recipe entry whatever its count.
    /// They are cleared together with needCard.
    /// </summary>
    private List<GameObject> needCore = new List<GameObject>();

    [SerializeField]
    GameObject plus;
    [SerializeField]
    RawImage targetImage;

    [SerializeField]
    Transform UnitCharacterListPanel;
    [SerializeField]
    Transform coreListPanel;

    [SerializeField]
    Text necessityCapitalText;
    [SerializeField]
    Text m_PossessionCapital;
    [SerializeField]
    Text m_NecessityCapital;

    [SerializeField]
    private ArousalStatusController_V3 arousalStatusController;

    [SerializeField]
    private ArousalPlayAnimationController_V3 playAnimeController;

    [SerializeField]
    private MaterialListPopup_V3 materialListPopup;

    [SerializeField]
    private ArousalListScroll_V3 listSceoll;

    /// <summary>
    /// Working copies of the picked unit or character. The save data is copied in, and the id is
    /// then replaced with the recipe's after_appli_item_id so getServerData describes the
    /// post-arousal item.
    /// </summary>
    AceCharData arousalChar = new AceCharData();
    AceUnitData arousalUnit = new AceUnitData();
    v3_arouse_data arouseData;

    // 覚醒素材の条件を満たしているかをチェックする
    bool levelFlg = false;
    /// <summary>
    /// Raised only by a request's success callback and read in Update, which handles it once and
    /// clears it. Network completion therefore turns into UI work on a later frame.
    /// </summary>
    private bool connectFlg = false;
    //送信前の装備者のID
    string selectAppliID = "0";
    //送信後のアプリケーションID
    string afterAppliID = "0";
    //送信するアイテムID
    public string itemID = "0";
    /// <summary>
    /// 0 selects the unit path and 1 the character path. Every branch below compares against these
    /// two values.
    /// </summary>
    byte selectType = (byte)0;

    /// <summary>
    /// Request objects reused across selections. SetIconItemID fills the target fields, and
    /// OnClickConfirmButton adds materials and capital. The thread's request lambda adds user and
    /// ticket IDs at send time.
    /// </summary>
    v3_arouse_unit_ace_Q arouse_unit_ace_temp = new v3_arouse_unit_ace_Q();
    v3_arouse_character_ace_Q arouse_character_ace_temp = new v3_arouse_character_ace_Q();

    [SerializeField]
    private InformationPanel_V3 information;

    private bool checkBool = false;

    [SerializeField]
    private GameObject listPopup;

    [SerializeField]
    private Button comfirmButton;

    [SerializeField]
    private GameObject comfirmButtonGrayPanel;

    [SerializeField]
    private GameObject textPopup;

    [SerializeField]
    private Transform popupPanel;

    [SerializeField]
    private GameObject commonPopupPanel;

    [SerializeField]
    private GameObject confirmButtonGrayPanel;

    /// <summary>
    /// StepBackSeaquence reads this first. While true, one back press skips all step handling and
    /// then clears the flag.
    /// </summary>
    public bool isSubmitClose = false;//リストを閉じる時に1回だけリセットされるように

    public List<GameObject> NeedCard
    {
        get
        {
            return needCard;
        }
    }

    /// <summary>
    /// Results reported by the core frames through CheckCallBackDelegate. They are cleared whenever
    /// the frames are rebuilt or a target is set.
    /// </summary>
    List<bool> checkFlgs = new List<bool>();

    /// <summary>
    /// Ends up as the last card frame created in OnClickMaterialListButton. StepBackSeaquence uses
    /// it in the confirmation step.
    /// </summary>
    ArousalMaterialFrame_V3 materialFrame = null;

    public void Start()
    {
        // Lets the material list popup set isSubmitClose and the scene step through
        // SetSubmitClose.
        materialListPopup.SetDelegateFunc(SetSubmitClose);
    }

    void Update()
    {
        if (connectFlg)
        {
            // Cleared first, so the block runs once per successful response even though Update
            // runs every frame.
            connectFlg = false;

            playAnimeController.PlayAnimetion();

            string baseCardImageFilePaht = string.Empty;

            if (selectType == (byte)0)
            {
                // Uses afterAppliID saved in SetIconItemID, so the status and image shown are
                // those of the aroused item, not the base.
                arousalStatusController.SetAceUnitStatus(arousalUnit.item_id, afterAppliID);

                baseCardImageFilePaht = GameResourcesRoot.TEXTURE_PATH + "card/unit/msl_" + afterAppliID + ".png";
                targetImage.texture = IResTextureManager.getTexture(baseCardImageFilePaht);
            }
            else
            {
                arousalStatusController.SetAceCharStatus(arousalChar.item_id, afterAppliID);

                baseCardImageFilePaht = GameResourcesRoot.TEXTURE_PATH + "card/chara/cl_" + afterAppliID + ".png";
                targetImage.texture = IResTextureManager.getTexture(baseCardImageFilePaht);
            }

            arousalStatusController.ActiveCompletion();

            // TargetReset empties the slot and returns to STEP_TAP_WAIT_BASE. plus is hidden
            // afterwards so the completed card stays shown without the add marker.
            TargetReset();

            plus.SetActive(false);
        }
    }

    void OpenListPopup()
    {
        // Relies on the STEP enum order: any step at or after STEP_TAP_WAIT_MATERIAL counts as
        // having a target already, so reopening goes to the recipe-open step instead of base
        // selection.
        if (sceneManager.CurrentStep >= ArousalSceneManager_V3.STEP.STEP_TAP_WAIT_MATERIAL)
        {
            sceneManager.CurrentStep = ArousalSceneManager_V3.STEP.STEP_TAP_RECIPEOPEN_MATERIAL;
        }
        else
        {
            sceneManager.CurrentStep = ArousalSceneManager_V3.STEP.STEP_SELECT_BASE;
        }

        //タブ生成
        GameObject.Find("CommonPopupCanvas").transform.FindChild("PopupPanel").gameObject.SetActive(true);
        GameObject.Find("CommonPopupCanvas").transform.FindChild("PopupPanel/PageList").gameObject.SetActive(true);
        // Tabs are removed before being added so repeated opens do not duplicate them. The unit
        // tab is added first and set as the primary page.
        PageListTab.Instance.RemoveAllTab();
        PageListTab.Instance.SetTab(PageListTab.TABTYPE.ACEMS);
        PageListTab.Instance.SetTab(PageListTab.TABTYPE.ACECHARA);
        PageListTab.Instance.AppearList();
        PageListTab.Instance.SetPrimaryPage(PageListTab.TABTYPE.ACEMS);

    }

    public void OnPointerUp(PointerEventData ped)
    {
        // Taps are ignored while any network thread object is still queued, so the list cannot
        // open during a request.
        if (NetworkManager_V3.Instance.networkThreadObjectList.Count > 0) return;
        OpenListPopup();
        SoundManager_V3.Instance.PlaySE(SoundManager_V3.Instance.Confirm_SE);
    }

    public void CreateIconList()
    {
        // For selectType 0 the character data is passed first and the unit data last. For 1 the
        // order is reversed, so the data for the current type is always set last. ChangeTab then
        // switches to the tab matching selectType.
        Transform contentTransform = listPopup.transform.FindChild("Scroll View/Viewport/Content");

        if (selectType == (byte)0)
        {
            listSceoll.setDatas(GlobalDatas_V3.m_userdata.m_aceChars, OnPushCharIconDelegate);
            listSceoll.setDatas(GlobalDatas_V3.m_userdata.m_aceUnits, OnPushUnitIconDelegate);

        }
        else if (selectType == (byte)1)
        {
            listSceoll.setDatas(GlobalDatas_V3.m_userdata.m_aceUnits, OnPushUnitIconDelegate);
            listSceoll.setDatas(GlobalDatas_V3.m_userdata.m_aceChars, OnPushCharIconDelegate);
        }

        listSceoll.ChangeTab(selectType);
    }

    public void TargetReset()
    {
        // SetIconItemID with the default "0" takes its empty branch: it hides the card, zeroes the
        // capital texts and clears the material frames.
        arousalMaterialCheck.isLevelMax = false;
        sceneManager.CurrentStep = ArousalSceneManager_V3.STEP.STEP_TAP_WAIT_BASE;
        SetIconItemID(selectType);
        comfirmButtonGrayPanel.SetActive(true);
        // Runs after SetIconItemID, which sets isSubmitClose true and hides plus. These lines
        // override both, leaving the slot ready for a new pick.
        isSubmitClose = false;
        plus.SetActive(true);
    }

    public v3_arouse_data GetArouseData()
    {
        return this.arouseData;
    }

    public void OnPushUnitIconDelegate(string iconID = "0")
    {
        // This step can be overwritten at once. When the picked item has arouse data,
        // SetIconItemID calls OnClickMaterialListButton, which sets STEP_TAP_RECIPEOPEN_MATERIAL.
        sceneManager.CurrentStep = ArousalSceneManager_V3.STEP.STEP_TAP_WAIT_MATERIAL;
        // Toggle selections from an earlier pick are reset before the new target is set.
        PageListPageManager.Instance.ResetToggle();

        selectType = (byte)0;//ユニットは0
        SetIconItemID(selectType, iconID);//Unit
        isSubmitClose = true;

        //タブ対応
        EditPopupList_V3 targetUnit = GameObject.Find("CommonPopupCanvas/PopupPanel/PageList").GetComponent<EditPopupList_V3>();
        targetUnit.Disappear();
    }

    public void OnPushCharIconDelegate(string iconID = "0")
    {
        sceneManager.CurrentStep = ArousalSceneManager_V3.STEP.STEP_TAP_WAIT_MATERIAL;
        PageListPageManager.Instance.ResetToggle();

        // Same flow as the unit handler, with selectType 1 so the character save data and recipe
        // path are used.
        selectType = (byte)1;//キャラは1
        SetIconItemID(selectType, iconID);
        isSubmitClose = true;

        //タブ対応
        EditPopupList_V3 targetChara = GameObject.Find("CommonPopupCanvas").transform.FindChild("PopupPanel/PageList").GetComponent<EditPopupList_V3>();
        targetChara.Disappear();
    }

    /// <summary>
    /// Resets all per-target state first: flags, the plus marker, the material frames and the
    /// list's selected count. Then it branches on whether iconID names an item.
    /// </summary>
    public void SetIconItemID(byte type, string iconID = "0")
    {
        isSubmitClose = true;
        checkFlgs.Clear();
        levelFlg = false;
        plus.SetActive(false);

        DestroyMaterialFrames();
        PageListTab.Instance.ResetListSelectedNum();

        // An empty, "0" or null iconID means no target. Capital texts show 0 needed against the
        // current holding in white, and the slot's own Image is re-enabled as the empty
        // placeholder.
        if (iconID == string.Empty || iconID == "0" || iconID == null)
        {
            targetImage.gameObject.SetActive(false);
            necessityCapitalText.text = "0";
            m_PossessionCapital.text = GlobalDatas.m_userdata.m_capital.ToString();
            m_NecessityCapital.text = "0";
            necessityCapitalText.color = Color.white;
            m_NecessityCapital.color = Color.white;
            GetComponent<Image>().enabled = true;

        }
        else
        {
            targetImage.gameObject.SetActive(true);

            //対象となってるユニット、キャラのIDを求める
            string appliID = "0";        
            // Both the lookup and type must match. If neither branch matches, appliID stays "0"
            // and the ContainsKey check below is made with "0".
            if (GlobalDatas_V3.m_userdata.searchItemIDAceUnitSaveData(iconID) != null && type == 0)
            {
                appliID = GlobalDatas_V3.m_userdata.searchItemIDAceUnitSaveData(iconID).id.ToString();

                // 立ち絵画像処理
                string baseCardImageFilePaht = string.Empty;
                baseCardImageFilePaht = GameResourcesRoot.TEXTURE_PATH + "card/unit/msl_" + appliID + ".png";
                targetImage.texture = IResTextureManager.getTexture(baseCardImageFilePaht);

                // levelFlg is true only when the item's level equals its level cap.
                levelFlg = AceMSObject.createObject(iconID).getLevelcap() == AceMSObject.createObject(iconID).getLevel();
            }
            else if (GlobalDatas_V3.m_userdata.searchItemIDAceCharaSaveData(iconID) != null && type == 1)
            {
                appliID = GlobalDatas_V3.m_userdata.searchItemIDAceCharaSaveData(iconID).id.ToString();

                // 立ち絵画像処理
                string baseCardImageFilePaht = string.Empty;
                baseCardImageFilePaht = GameResourcesRoot.TEXTURE_PATH + "card/chara/cl_" + appliID + ".png";
                targetImage.texture = IResTextureManager.getTexture(baseCardImageFilePaht);

                levelFlg = AceCharaObject.createObject(iconID).getLevelcap() == AceCharaObject.createObject(iconID).getLevel();
            }

            // The slot's placeholder Image is hidden once an item is picked, even when no arouse
            // data is found below.
            this.GetComponent<Image>().enabled = false;
            // 当該ユニット、キャラに対する覚醒情報があるかどうか
            if (sceneManager.m_ArousalDataList.ContainsKey(appliID))
            {
                List<v3_arouse_data> arousalDataList = sceneManager.SearchArouseListByID(appliID);

                // Only the first entry of the list is used.
                arouseData = arousalDataList[0];//idは1対1で対応してるので必ず一つしか得られない
                // Builds the material frames and sets arouseData and the step before the request
                // object is filled from arouseData.
                OnClickMaterialListButton(arouseData);
                if (GlobalDatas_V3.m_userdata.searchItemIDAceUnitSaveData(iconID) != null && type == (byte)0)
                {
                    arouse_unit_ace_temp.ace_awaking_cookbook_id = arouseData.ace_awaking_cookbook_id;
                    arouse_unit_ace_temp.arouse_user_item_id = iconID;

                    //送るデータ作成
                    arouse_unit_ace_temp.make_unit_data(1);

                    //現時点の該当するIDの持ち物を持ってくる
                    AceUnitData aceUnit = GlobalDatas_V3.m_userdata.searchItemIDAceUnitSaveData(iconID);
                    AceUnitData.copy(ref arousalUnit, ref aceUnit);
                    // Example: a base unit whose recipe gives after_appli_item_id "12" is sent
                    // with id 12 and its other saved fields unchanged.
                    arousalUnit.id = long.Parse(arouseData.after_appli_item_id);
                    arouse_unit_ace_temp.unit_data[0] = arousalUnit.getServerData();

                    // selectAppliID being set is what lets OnClickConfirmButton go past its first
                    // guard. afterAppliID is reused by Update after success.
                    selectAppliID = appliID;
                    afterAppliID = arouseData.after_appli_item_id;
                    arousalStatusController.SetAceUnitStatus(iconID, afterAppliID);

                }
                else if (GlobalDatas_V3.m_userdata.searchItemIDAceCharaSaveData(iconID) != null && type == (byte)1)
                {
                    //送るデータ作成
                    arouse_character_ace_temp.ace_awaking_cookbook_id = arouseData.ace_awaking_cookbook_id;
                    arouse_character_ace_temp.arouse_user_item_id = iconID;

                    //送るデータ作成
                    arouse_character_ace_temp.make_character_data(1);

                    AceCharData aceChar = GlobalDatas_V3.m_userdata.searchItemIDAceCharaSaveData(iconID);
                    AceCharData.copy(ref arousalChar, ref aceChar);
                    arousalChar.id = long.Parse(arouseData.after_appli_item_id);
                    arouse_character_ace_temp.character_data[0] = arousalChar.getServerData();

                    selectAppliID = appliID;
                    afterAppliID = arouseData.after_appli_item_id;
                    arousalStatusController.SetAceCharStatus(iconID, afterAppliID);
                }

                // 必要CAPITAL
                necessityCapitalText.text = arouseData.capital.ToString();
                
                m_PossessionCapital.text = GlobalDatas.m_userdata.m_capital.ToString();
                m_NecessityCapital.text = arouseData.capital.ToString();

                // Red marks a shortfall. Example: capital 5000 against a holding of 3000 turns
                // both texts red, while 3000 against 3000 stays white because the test is strictly
                // greater.
                necessityCapitalText.color = arouseData.capital > GlobalDatas.m_userdata.m_capital ? Color.red : Color.white;
                m_NecessityCapital.color = arouseData.capital > GlobalDatas.m_userdata.m_capital ? Color.red : Color.white;
            }
            else
            {
                targetImage.gameObject.SetActive(false);
            }
        }
        // Saved on every call, including the empty case, so the scene manager always holds the
        // current card ID and type.
        itemID = iconID;
        sceneManager.cardItemID = itemID;
        sceneManager.cardType = type;
        checkBool = false;
    }

    /// <summary>
    /// Callback passed to each core frame. Results are only appended, so checkFlgs holds one entry
    /// per report until the next clear.
    /// </summary>
    public void CheckCallBackDelegate(bool checkFlg)
    {
        checkFlgs.Add(checkFlg);
    }

    /// <summary>
    /// Returns false on the first false flag. An empty list returns true.
    /// </summary>
    public bool CheckPossesionNeedCore()
    {
        foreach (bool flag in checkFlgs)
        {
            if (!flag) { return false; }
        }
        return true;
    }

    // ユニットの覚醒前情報更新
    public void OnClickConfirmButton()
    {
        // SE
        SoundManager_V3.Instance.PlaySE(SoundManager_V3.Instance.Confirm_SE);
        if (selectAppliID == null || selectAppliID == string.Empty) { return; }

        // Example: capital 5000 with 3000 held gives diff 2000. A red popup shows the shortfall
        // and no request is sent.
        if (arouseData.capital > GlobalDatas.m_userdata.m_capital)
        {
            int diff = arouseData.capital - GlobalDatas.m_userdata.m_capital;
            GameObject textPopupObj = Instantiate(textPopup);
            textPopupObj.transform.SetParent(popupPanel);
            textPopupObj.transform.localScale = Vector3.one;
            textPopupObj.GetComponent<RedTextPopup_V3>().Init("CAPITALが不足しています。", "不足CAPITAL (" + diff + ")");
            return;
        }

        if (selectType == (byte)0)
        {
            List<v3_ace_material_data> v3MaterialDataList = new List<v3_ace_material_data>();
            List<v3_v2_ace_material_data> v3v2MaterialDataList = new List<v3_v2_ace_material_data>();
            int num = 0;
            int v3v2Num = 0;
            List<string> userItemIDList = new List<string>();
            // Keys of the selected toggles are collected in enumeration order. They later replace
            // the user_item_id of each v3v2 entry by index, so there must be at least as many keys
            // as v3v2 entries.
            foreach (string userItemID in PageListTab.Instance.toggleSelectedDic.Keys)
            {
                userItemIDList.Add(userItemID);
            }

            // Type 3 recipe entries become one v3v2 entry per required item. Every other type
            // becomes a single v3 entry carrying the count. Example: entries (type 3, need 2) and
            // (other, need 5) give v3v2Num 2 and num 1 with num=5.
            for (int i = 0; i < arouseData.material_array_num; i++)
            {
                // ユニットかキャラクタだったらv3v2のデータ形式で送ります
                if (arouseData.use_material_type_array[i] == 3)
                {
                    for (int j = 0; j < arouseData.use_material_num_array[i]; j++)
                    {
                        v3_v2_ace_material_data v3v2MaterialData = new v3_v2_ace_material_data();

                        // Takes the j-th owned unit with this appli item ID, so the owned list
                        // needs at least use_material_num_array[i] items. This value is replaced
                        // by the selected toggle keys after the loop.
                        v3v2MaterialData.user_item_id = GlobalDatas_V3.m_userdata.searchAppliIDUnitListData(arouseData.material_appli_item_id_array[i])[j];
                        v3v2MaterialDataList.Add(v3v2MaterialData);
                        v3v2Num++;
                    }
                }
                else
                {
                    v3_ace_material_data v3MaterialData = new v3_ace_material_data();

                    v3MaterialData.num = (int)arouseData.use_material_num_array[i];
                    v3MaterialData.user_item_id = GlobalDatas_V3.m_userdata.searchAppliIDV3UserItemID(arouseData.material_appli_item_id_array[i]);
                    v3MaterialData.appli_item_id = arouseData.material_appli_item_id_array[i];

                    v3MaterialDataList.Add(v3MaterialData);
                    num++;
                }
                // Reassigned on each pass through the loop, so after the last pass both arrays
                // hold the complete lists.
                arouse_unit_ace_temp.ace_material_list = v3MaterialDataList.ToArray();
                arouse_unit_ace_temp.v3_v2_ace_material_data_list = v3v2MaterialDataList.ToArray();
            }

            for (int i = 0; i < arouse_unit_ace_temp.v3_v2_ace_material_data_list.Length; i++)
            {
                arouse_unit_ace_temp.v3_v2_ace_material_data_list[i].user_item_id = userItemIDList[i];
            }

            arouse_unit_ace_temp.material_num = num;
            arouse_unit_ace_temp.v3_v2_material_num = v3v2Num;
            arouse_unit_ace_temp.capital = arouseData.capital;

            // The ticket thread is queued before the arouse thread because the arouse request
            // lambda reads GetTicketID when it builds its request. StartConnet is called only
            // after both are queued.
            ConnectCanvas_V3.Instance.IntermediateConnect();
            NetworkManager_V3.Instance.networkThreadObjectList.Add(NetworkManager_V3.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP, false, string.Empty));
            NetworkManager_V3.Instance.networkThreadObjectList.Add(createArouseUnitAceThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
            sceneManager.ArousalNetworkThread(true);
            NetworkManager_V3.Instance.StartConnet();
        }
        else if (selectType == (byte)1)
        {
            // Same material build as the unit branch, except type 3 items are looked up among
            // characters and the arrays are assigned once after the loop.
            List<v3_ace_material_data> v3MaterialDataList = new List<v3_ace_material_data>();
            List<v3_v2_ace_material_data> v3v2MaterialDataList = new List<v3_v2_ace_material_data>();
            int num = 0;
            int v3v2Num = 0;

            List<string> userItemIDList = new List<string>();
            foreach (string userItemID in PageListTab.Instance.toggleSelectedDic.Keys)
            {
                userItemIDList.Add(userItemID);
            }

            for (int i = 0; i < arouseData.material_array_num; i++)
            {
                // ユニットかキャラクタだったらv3v2のデータ形式で送ります
                if (arouseData.use_material_type_array[i] == 3)
                {
                    for (int j = 0; j < arouseData.use_material_num_array[i]; j++)
                    {
                        v3_v2_ace_material_data v3v2MaterialData = new v3_v2_ace_material_data();

                        v3v2MaterialData.user_item_id = GlobalDatas_V3.m_userdata.searchAppliIDCharaListData(arouseData.material_appli_item_id_array[i])[j];
                        v3v2MaterialDataList.Add(v3v2MaterialData);
                        v3v2Num++;
                    }
                }
                else
                {
                    v3_ace_material_data v3MaterialData = new v3_ace_material_data();

                    v3MaterialData.num = (int)arouseData.use_material_num_array[i];
                    v3MaterialData.user_item_id = GlobalDatas_V3.m_userdata.searchAppliIDV3UserItemID(arouseData.material_appli_item_id_array[i]);
                    v3MaterialData.appli_item_id = arouseData.material_appli_item_id_array[i];

                    v3MaterialDataList.Add(v3MaterialData);
                    num++;
                }
            }

            arouse_character_ace_temp.ace_material_list = v3MaterialDataList.ToArray();
            arouse_character_ace_temp.v3_v2_ace_material_data_list = v3v2MaterialDataList.ToArray();

            for (int i = 0; i < arouse_character_ace_temp.v3_v2_ace_material_data_list.Length; i++)
            {
                arouse_character_ace_temp.v3_v2_ace_material_data_list[i].user_item_id = userItemIDList[i];
            }

            arouse_character_ace_temp.material_num = num;
            arouse_character_ace_temp.v3_v2_material_num = v3v2Num;
            arouse_character_ace_temp.capital = arouseData.capital;

            ConnectCanvas_V3.Instance.IntermediateConnect();
            NetworkManager_V3.Instance.networkThreadObjectList.Add(NetworkManager_V3.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP, false, string.Empty));
            NetworkManager_V3.Instance.networkThreadObjectList.Add(createArouseCharacterAceThread(NetworkSetting.IS_DUMMY_CONNECT_DEVELOP));
            sceneManager.ArousalNetworkThread(true);
            NetworkManager_V3.Instance.StartConnet();
        }
    }

    public NetworkThreadObject createArouseUnitAceThread(bool dummy = true)
    {
        // The first lambda runs when the request is sent. It stamps user and ticket IDs onto the
        // shared request object, logs its contents and returns it as the payload.
        NetworkThreadObject create = new NetworkThreadObject(
                () =>
                {
                    arouse_unit_ace_temp.user_id = LocalSaveData.getUserID();
                    arouse_unit_ace_temp.ticket_id = NetworkManager_V3.Instance.GetTicketID();

                    // リクエスト表示
                    string buffer = string.Empty;
                    buffer += "ace_awaking_cookbook_id:" + arouse_unit_ace_temp.ace_awaking_cookbook_id + "\n";          // 変更先覚醒レシピボードData_TableDBのaceinfo_tableのID
                    for (int i = 0; i < arouse_unit_ace_temp.ace_material_list.Length; i++)
                    {
                        buffer += "ace_material_list[" + i + "].appli_item_id:" + arouse_unit_ace_temp.ace_material_list[i].appli_item_id + "\n";  // 覚醒に使うアプリアイテムID
                    }    
                    buffer += arouse_unit_ace_temp.arouse_user_item_id;          // 覚醒対象ユーザアイテムID
                    for (int i = 0; i < arouse_unit_ace_temp.v3_v2_ace_material_data_list.Length; i++)
                    {
                        buffer += "v3_v2_ace_material_data_list[" + i + "].user_item_id:" + arouse_unit_ace_temp.v3_v2_ace_material_data_list[i].user_item_id + "\n";  // 覚醒に使うユーザアイテムID
                    }
                    buffer += "num:" + arouse_unit_ace_temp.v3_v2_material_num.ToString();       // 覚醒に使う素材数
                    Debug.Log("覚醒情報" + buffer);

                    return arouse_unit_ace_temp;
                },
            NetworkManager_V3.Instance.createSuccessCall((GssProtocolBase r) =>
                {
                    // A null response is dropped, leaving connectFlg false so Update does nothing.
                    // Otherwise the flag hands the completion to Update, and the step returns to
                    // waiting for a base card.
                    if (r == null) return;
                    v3_arouse_unit_ace_R ret = (v3_arouse_unit_ace_R)r;
                    connectFlg = true;
                    sceneManager.CurrentStep = ArousalSceneManager_V3.STEP.STEP_TAP_WAIT_BASE;
                    return;
                }),
            NetworkManager_V3.Instance.createErrorCall(() =>
            {
                return;
            }), dummy, 200, 0, false, string.Empty
            );

        return create;
    }

    public NetworkThreadObject createArouseCharacterAceThread(bool dummy = true)
    {
        // Mirror of createArouseUnitAceThread for characters, built around
        // arouse_character_ace_temp and v3_arouse_character_ace_R.
        NetworkThreadObject create = new NetworkThreadObject(
                () =>
                {
                    arouse_character_ace_temp.user_id = LocalSaveData.getUserID();
                    arouse_character_ace_temp.ticket_id = NetworkManager_V3.Instance.GetTicketID();

                    // リクエスト表示
                    string buffer = string.Empty;
                    buffer += "ace_awaking_cookbook_id:" + arouse_character_ace_temp.ace_awaking_cookbook_id + "\n";          // 変更先覚醒レシピボードData_TableDBのaceinfo_tableのID
                    for (int i = 0; i < arouse_character_ace_temp.ace_material_list.Length; i++)
                    {
                        buffer += "ace_material_list[" + i + "].appli_item_id:" + arouse_character_ace_temp.ace_material_list[i].appli_item_id + "\n";  // 覚醒に使うアプリアイテムID
                    }
                    buffer += arouse_character_ace_temp.arouse_user_item_id;          // 覚醒対象ユーザアイテムID
                    for (int i = 0; i < arouse_character_ace_temp.v3_v2_ace_material_data_list.Length; i++)
                    {
                        buffer += "v3_v2_ace_material_data_list[" + i + "].user_item_id:" + arouse_character_ace_temp.v3_v2_ace_material_data_list[i].user_item_id + "\n";  // 覚醒に使うユーザアイテムID
                    }
                    buffer += "num:" + arouse_character_ace_temp.v3_v2_material_num.ToString();       // 覚醒に使う素材数
                    Debug.Log("覚醒情報" + buffer);

                    return arouse_character_ace_temp;
                },
            NetworkManager_V3.Instance.createSuccessCall((GssProtocolBase r) =>
                {
                    if (r == null) return;
                    v3_arouse_character_ace_R ret = (v3_arouse_character_ace_R)r;
                    connectFlg = true;
                    sceneManager.CurrentStep = ArousalSceneManager_V3.STEP.STEP_TAP_WAIT_BASE;
                    return;
                }),
            NetworkManager_V3.Instance.createErrorCall(() =>
                {
                    return;
                }), dummy, 200, 0, false, string.Empty
            );

        return create;
    }

    
    public void UpdateInformation(bool confirmButtonActive = false)
    {
        // The stored flag chooses between the before-selection and after-selection information
        // texts.
        checkBool = confirmButtonActive;
        information.SetText(checkBool ? information.ArousalScene_Target_Select_After : information.ArousalScene_Target_Select);
    }

    public void MaterialSelectInformation()
    {
        information.SetText(information.ArousalScene_Material_Select);
    }

    public void StepBackSeaquence()
    {
        // Each step backs out one level: from waiting for a base it leaves to the home scene; from
        // base or material-wait steps it asks to reset everything; from material selection it
        // closes the list and rebuilds the recipe frames; from confirmation it re-taps the last
        // card frame.
        if (isSubmitClose == false)
        {
            switch (sceneManager.CurrentStep)
            {
                case ( ArousalSceneManager_V3.STEP.STEP_TAP_WAIT_BASE ):
                    sceneManager.MoveSceneTo( "HomeScene_V3" );
                    break;
                case ( ArousalSceneManager_V3.STEP.STEP_SELECT_BASE ):
                case ( ArousalSceneManager_V3.STEP.STEP_TAP_WAIT_MATERIAL ):
                case ( ArousalSceneManager_V3.STEP.STEP_TAP_RECIPEOPEN_MATERIAL ):
                    ResetAllData();
                    break;
                case(ArousalSceneManager_V3.STEP.STEP_SELECT_MATERIAL):
                    GameObject listPopup = arousalView.transform.FindChild("Canvas/MaterialListPopupPanel/ArousalListPopup_V3").gameObject;
                    if (listPopup != null)
                    {
                        // Set before Disappear, so any back handling triggered while the popup
                        // closes is skipped once.
                        isSubmitClose = true;
                        listPopup.GetComponent<ArousalPopupList_V3>().Disappear();
                    }
                    // Rebuilds the frames from the current arouseData. OnClickMaterialListButton
                    // sets STEP_TAP_RECIPEOPEN_MATERIAL, and the next line sets it again.
                    OnClickMaterialListButton(arouseData);
                    sceneManager.CurrentStep =  ArousalSceneManager_V3.STEP.STEP_TAP_RECIPEOPEN_MATERIAL;
                    break;
                case (ArousalSceneManager_V3.STEP.STEP_CONFIRMATION):
                    if (materialFrame != null)
                    {
                        materialFrame.CallForceTapEvent();
                    }
                    sceneManager.CurrentStep = ArousalSceneManager_V3.STEP.STEP_SELECT_MATERIAL;
                    break;
                case (ArousalSceneManager_V3.STEP.STEP_CONFIRMATION_PANEL_OPEN):
                    sceneManager.CurrentStep = ArousalSceneManager_V3.STEP.STEP_CONFIRMATION;
                    break;
                default:
                    break;
            }
        }
        // Cleared in every case, so a raised flag suppresses exactly one back press.
        isSubmitClose = false;
        AndroidEscapeKey_V3.controlFlg = true;
    }

    public void ResetAllData(Action action = null)
    {
        // The reset happens only in the confirm callback. Choosing the empty second callback
        // leaves every selection and the step untouched.
        GameObject commonPopupPanelObj = Instantiate<GameObject>(commonPopupPanel);
        commonPopupPanelObj.transform.SetParent(popupPanel);
        commonPopupPanelObj.transform.localScale = new Vector3(1f, 1f, 1f);

        popupPanel.gameObject.SetActive(true);

        commonPopupPanelObj.GetComponent<CommonPopup_V3>().Init(
            "現在、設定している内容が解除されます。\nよろしいですか？",
            new CommonPopup_V3.Callback(() =>
            {
                sceneManager.CurrentStep = ArousalSceneManager_V3.STEP.STEP_TAP_WAIT_BASE;
                TargetReset();

                //タブ対応
                PageListTab.Instance.ResetListSelectedNum();
                // The optional action runs last, after the target and the list's selected count
                // have been reset.
                if (action != null)
                {
                    action();
                }
            }),
            new CommonPopup_V3.Callback(() =>
            {
            }));
    }

    public void SetSubmitClose(bool flag, ArousalSceneManager_V3.STEP step)
    {
        isSubmitClose = flag;
        sceneManager.CurrentStep = step;
    }

    /// <summary>
    /// Destroys the material frames before their lists are cleared, so the old instances do not
    /// stay in the panels.
    /// </summary>
    private void DestroyMaterialFrames()
    {
        foreach (GameObject item in needCard)
        {
            Destroy(item);
        }
        foreach (GameObject item in needCore)
        {
            Destroy(item);
        }
        needCore.Clear();
        needCard.Clear();
    }

    public void OnClickMaterialListButton(v3_arouse_data in_data)
    {
        bool isResetTarget = true;
        // Clears old frames and flags before rebuilding, so results from a previous recipe never
        // mix with the new ones.
        sceneManager.CurrentStep = ArousalSceneManager_V3.STEP.STEP_TAP_RECIPEOPEN_MATERIAL;

        // Old frames are destroyed and old check results cleared before the lists are rebuilt.
        DestroyMaterialFrames();
        checkFlgs.Clear();

        arouseData = in_data;
        for (int i = 0; i < arouseData.material_array_num; i++)
        {
            // 素材を見て、表示する素材が、器 / ユニット / キャラ / コア それ以外
            int materialTybe = (int)ArousalMaterialFrame_V3.GroupCheck(arouseData.material_appli_item_id_array[i]);

            // Group values 1 to 4 each get one core frame showing the required count. Any other
            // value gets one card frame per required item.
            if (materialTybe == 2 || materialTybe == 1 || materialTybe == 4 || materialTybe == 3)
            {
                GameObject materialCoreFrameObj = Instantiate(materialCoreFramePrefab);
                materialCoreFrameObj.transform.SetParent(coreListPanel);
                materialCoreFrameObj.transform.localPosition = Vector3.zero;
                materialCoreFrameObj.transform.localScale = Vector3.one;
                materialCoreFrameObj.GetComponent<ArousalMaterialFrameCore_V3>().InitMaterialFrame(arouseData.material_appli_item_id_array[i], (int)arouseData.use_material_num_array[i],new ArousalMaterialFrameCore_V3.CheckDelegate(CheckCallBackDelegate));
                materialCoreFrameObj.SetActive(true);
                needCore.Add(materialCoreFrameObj);
            }
            else
            {
                
                for (int j = 0; j < arouseData.use_material_num_array[i]; j++)
                {
                    GameObject materialCardFrameObj = Instantiate(materialCardFramePrefab);
                    materialCardFrameObj.transform.SetParent(UnitCharacterListPanel);
                    materialCardFrameObj.transform.localPosition = Vector3.zero;
                    materialCardFrameObj.transform.localScale = Vector3.one;
                    materialCardFrameObj.GetComponent<RawImage>().color = Color.gray;

                    // Only the very first card frame across all recipe entries gets the selection
                    // animation, because isResetTarget is never set back to true.
                    if (isResetTarget)
                    {
                        materialCardFrameObj.transform.FindChild("CardSelectAnime").gameObject.SetActive(true);
                        isResetTarget = false;
                    }

                    // Overwritten for every card frame, so after the loops materialFrame is the
                    // last card frame built, or stays on a frame from an earlier build if this
                    // recipe has no card materials.
                    materialFrame = materialCardFrameObj.GetComponent<ArousalMaterialFrame_V3>();
                    materialFrame.sceneManager = sceneManager;
                    materialFrame.InitMaterialFrame(arouseData.material_appli_item_id_array[i], (int)arouseData.use_material_num_array[i], this.materialListPopup);
                    needCard.Add(materialCardFrameObj);
                    materialCardFrameObj.SetActive(true);
                }
                // Set per card-type entry, so with several card entries the count of the last one
                // remains. Example: entries needing 2 and then 3 cards leave needNum at 3.
                PageListTab.Instance.needNum = (int)arouseData.use_material_num_array[i];  //素材として必要な数を代入
            }
        }
    }

}
